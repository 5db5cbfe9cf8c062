// Replacement of the maker's Exchange helper library (C2EWS), called members only, working on the
// in-memory Exchange stand-in: lists the mailboxes of an organization.
using System;
using ExchangeStandIn;
using Microsoft.Exchange.WebServices.Data;

namespace C2EWS
{
    public class CEnumEwsMailboxes
    {
        private readonly Func<CExchangeServerStandIn> m_findServer;
        private readonly string m_strServerName;

        /// <summary>
        /// On-premises: the server on the given host.
        /// </summary>
        public CEnumEwsMailboxes(string strHost, string strLogonName, string strPassword)
        {
            this.m_strServerName = strHost;
            this.m_findServer = () => CExchangeServerStandIn.FindByHost(strHost);
        }

        /// <summary>
        /// Office 365: the organization of the admin's address.
        /// </summary>
        public CEnumEwsMailboxes(string strEmailAddress, string strPassword)
        {
            this.m_strServerName = strEmailAddress;
            this.m_findServer = () => CExchangeServerStandIn.FindByAddress(strEmailAddress);
        }

        /// <summary>
        /// Hands each mailbox whose address or name contains the filter (all of them for an empty
        /// filter) to the action.
        /// </summary>
        public void Proceed(Action<CMailboxStandIn> action, string strFilter)
        {
            CExchangeServerStandIn server = this.m_findServer();
            if (server == null)
            {
                throw new ServiceRequestException(string.Format("The request failed. Unable to connect to '{0}'.", this.m_strServerName));
            }

            foreach (CMailboxStandIn mailbox in server.Mailboxes.ToArray())
            {
                if (string.IsNullOrEmpty(strFilter)
                    || mailbox.EmailAddress.IndexOf(strFilter, StringComparison.OrdinalIgnoreCase) >= 0
                    || mailbox.Name.IndexOf(strFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    action(mailbox);
                }
            }
        }
    }
}
