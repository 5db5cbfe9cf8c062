// In-memory stand-in for an Exchange server and its organization (these machines have no Exchange):
// the EWS URL and mail domain it serves, its mailboxes and its public folder tree. Its caller fills it
// and registers it; the EWS and C2EWS replacements in stubs/ read from the registered servers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExchangeStandIn
{
    public class CExchangeServerStandIn
    {
        private static readonly List<CExchangeServerStandIn> s_servers = new List<CExchangeServerStandIn>();

        public CExchangeServerStandIn(string strEwsUrl, string strMailDomain)
        {
            this.EwsUrl = new Uri(strEwsUrl);
            this.MailDomain = strMailDomain;
            this.Mailboxes = new List<CMailboxStandIn>();
            this.PublicFoldersRoot = new CFolderStandIn("IPM_SUBTREE", null, null);
            this.FindCountLimit = 1000;
        }

        public Uri EwsUrl { get; private set; }

        public string MailDomain { get; private set; }

        public List<CMailboxStandIn> Mailboxes { get; private set; }

        public CFolderStandIn PublicFoldersRoot { get; private set; }

        /// <summary>
        /// The most items one FindFolders call returns, whatever page size the view asks for.
        /// </summary>
        public int FindCountLimit { get; set; }

        public static void Register(CExchangeServerStandIn server)
        {
            lock (s_servers)
            {
                s_servers.Add(server);
            }
        }

        public static void Unregister(CExchangeServerStandIn server)
        {
            lock (s_servers)
            {
                s_servers.Remove(server);
            }
        }

        public static CExchangeServerStandIn FindByUrl(Uri url)
        {
            lock (s_servers)
            {
                return s_servers.FirstOrDefault(x => url != null && Uri.Compare(x.EwsUrl, url, UriComponents.HttpRequestUrl, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0);
            }
        }

        public static CExchangeServerStandIn FindByHost(string strHost)
        {
            lock (s_servers)
            {
                return s_servers.FirstOrDefault(x => string.Equals(x.EwsUrl.Host, strHost, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The server that serves the domain of the address, or null.
        /// </summary>
        public static CExchangeServerStandIn FindByAddress(string strEmailAddress)
        {
            string strDomain = strEmailAddress == null ? null : strEmailAddress.Substring(strEmailAddress.IndexOf('@') + 1);
            lock (s_servers)
            {
                return s_servers.FirstOrDefault(x => string.Equals(x.MailDomain, strDomain, StringComparison.OrdinalIgnoreCase));
            }
        }

        public CFolderStandIn FindFolder(string strUniqueId)
        {
            return this.PublicFoldersRoot.Find(strUniqueId);
        }
    }
}
