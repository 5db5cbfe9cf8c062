// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: the server versions a service can ask for.
namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013
    }
}
