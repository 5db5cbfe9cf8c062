// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: the server at Url, and FindFolders, which pages by
// the view's Offset and page size, capped by the server's find count limit.
using System;
using System.Linq;
using ExchangeStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ExchangeService
    {
        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            this.RequestedServerVersion = requestedServerVersion;
        }

        public ExchangeVersion RequestedServerVersion { get; private set; }

        public Uri Url { get; set; }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            CExchangeServerStandIn server = this.GetServer();
            CFolderStandIn parent = GetFolder(server, parentFolderId);
            int iCount = Math.Min(view.PageSize, server.FindCountLimit);
            var page = parent.Children.Skip(view.Offset).Take(iCount).Select(x => new Folder(x, view.PropertySet)).ToList();
            int iNextOffset = view.Offset + page.Count;
            bool bMoreAvailable = iNextOffset < parent.Children.Count;
            return new FindFoldersResults(page, bMoreAvailable, bMoreAvailable ? (int?)iNextOffset : null);
        }

        internal CFolderStandIn GetFolder(FolderId folderId)
        {
            return GetFolder(this.GetServer(), folderId);
        }

        private static CFolderStandIn GetFolder(CExchangeServerStandIn server, FolderId folderId)
        {
            CFolderStandIn folder = folderId.FolderName == WellKnownFolderName.PublicFoldersRoot
                ? server.PublicFoldersRoot
                : server.FindFolder(folderId.UniqueId);
            if (folder == null)
            {
                throw new ServiceResponseException("The specified folder could not be found in the store.");
            }

            return folder;
        }

        private CExchangeServerStandIn GetServer()
        {
            // The server is found from Url alone and nothing is authenticated, unlike the EWS
            // managed API, which sends the service's Credentials with each request and fails on
            // the server's refusal.
            CExchangeServerStandIn server = CExchangeServerStandIn.FindByUrl(this.Url);
            if (server == null)
            {
                throw new ServiceRequestException(string.Format("The request failed. Unable to connect to the remote server '{0}'.", this.Url));
            }

            return server;
        }
    }
}
