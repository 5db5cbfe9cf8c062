// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: the MAPI types of extended properties.
namespace Microsoft.Exchange.WebServices.Data
{
    public enum MapiPropertyType
    {
        Long,
        SystemTimeArray
    }
}
