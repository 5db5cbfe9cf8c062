// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: the folder properties a property set names.
namespace Microsoft.Exchange.WebServices.Data
{
    public static class FolderSchema
    {
        public static readonly PropertyDefinition DisplayName = new PropertyDefinition("DisplayName");
        public static readonly PropertyDefinition FolderClass = new PropertyDefinition("FolderClass");
        public static readonly PropertyDefinition ParentFolderId = new PropertyDefinition("ParentFolderId");
    }
}
