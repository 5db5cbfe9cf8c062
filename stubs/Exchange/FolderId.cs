// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: a folder by unique ID or by well-known name.
namespace Microsoft.Exchange.WebServices.Data
{
    public class FolderId : ServiceId
    {
        public FolderId(string strUniqueId)
        {
            this.UniqueId = strUniqueId;
        }

        public FolderId(WellKnownFolderName folderName)
        {
            this.FolderName = folderName;
        }

        public WellKnownFolderName? FolderName { get; private set; }
    }
}
