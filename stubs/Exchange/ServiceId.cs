// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: the ID of an item or folder on the server.
namespace Microsoft.Exchange.WebServices.Data
{
    public abstract class ServiceId
    {
        public string UniqueId { get; protected set; }
    }
}
