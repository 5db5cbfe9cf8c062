// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: connects to the server of a connection's settings.
using ExchangeStandIn;
using Microsoft.Exchange.WebServices.Data;

namespace C2EWS.Exchange
{
    public class CExchangeServiceConnector
    {
        private readonly ExchangeVersion m_version;

        public CExchangeServiceConnector()
            : this(ExchangeVersion.Exchange2010_SP1)
        {
        }

        public CExchangeServiceConnector(ExchangeVersion version)
        {
            this.m_version = version;
            this.UrlCache = new CEwsUrlCache();
        }

        public CEwsUrlCache UrlCache { get; set; }

        /// <summary>
        /// Office 365: the server of the hosted admin's organization; on-premises: the manual EWS
        /// URL or the one autodiscover finds.
        /// </summary>
        public CExchangeService ConnectToPublicFolders(CSettingsExchangeConnection settings)
        {
            string strUrl;
            if (!settings.UseOnPremisesExchange)
            {
                CExchangeServerStandIn server = CExchangeServerStandIn.FindByAddress(settings.AdminUserDescHosted.Email);
                if (server == null)
                {
                    throw new ServiceRequestException(string.Format("The request failed. No organization serves '{0}'.", settings.AdminUserDescHosted.Email));
                }

                strUrl = server.EwsUrl.AbsoluteUri;
            }
            else if (!settings.EwsEndpointOnPremises.UseAutodiscover)
            {
                strUrl = settings.EwsEndpointOnPremises.ManualEwsUrl;
            }
            else
            {
                strUrl = this.UrlCache.GetUrlOnPremises(settings.AdminUserDescOnPremises.Email, null);
            }

            var service = new ExchangeService(this.m_version) { Url = new System.Uri(strUrl) };
            return new CExchangeService(service);
        }
    }
}
