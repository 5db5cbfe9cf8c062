// Replacement of the EWS managed API (Microsoft.Exchange.WebServices.Data), called members only,
// reading from the in-memory Exchange stand-in: the folders that have a name of their own.
namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName
    {
        Inbox,
        SentItems,
        DeletedItems,
        PublicFoldersRoot
    }
}
