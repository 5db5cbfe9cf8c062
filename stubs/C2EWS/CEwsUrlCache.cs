// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: autodiscover, the EWS URL of the server that serves an address.
using System.Net;
using ExchangeStandIn;
using Microsoft.Exchange.WebServices.Data;

namespace C2EWS
{
    public class CEwsUrlCache
    {
        public string GetUrlOnPremises(string strEmailAddress, ICredentials credentials)
        {
            CExchangeServerStandIn server = CExchangeServerStandIn.FindByAddress(strEmailAddress);
            if (server == null)
            {
                throw new ServiceRequestException(string.Format("The Autodiscover service couldn't be located for '{0}'.", strEmailAddress));
            }

            return server.EwsUrl.AbsoluteUri;
        }
    }
}
