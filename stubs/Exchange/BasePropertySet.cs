// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only:
// the properties a property set starts from.
namespace Microsoft.Exchange.WebServices.Data
{
    public enum BasePropertySet
    {
        FirstClassProperties
    }
}
