// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: which page of subfolders FindFolders returns.
namespace Microsoft.Exchange.WebServices.Data
{
    public class FolderView
    {
        public FolderView(int iPageSize)
        {
            this.PageSize = iPageSize;
            this.PropertySet = PropertySet.IdOnly;
        }

        public int PageSize { get; set; }

        public int Offset { get; set; }

        public PropertySet PropertySet { get; set; }
    }
}
