/*
 * Builds an in-memory tree of Exchange folders over EWS by depth-first recursion. The overloads
 * narrow toward the Folder version: a well-known name becomes a FolderId, and a FolderId is bound
 * to a Folder. The Folder version creates a node, pages through FindFolders results and recurses
 * into every child folder. GetFolderType maps the folder class to a message class and flags the
 * IPM_SUBTREE root, which is shown as "All Public Folders". The cancellation token is checked
 * before each page request at every level of the recursion.
 */
using Microsoft.Exchange.WebServices.Data;
using C2EWS.Exchange;
using System;
using System.Threading;
using Office365Backup.Common.StorageModel;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common
{
  public class CExchangeFoldersTreeResolver
  {
    /// <summary>
    /// Resolve folder node and its subfolders
    /// </summary>
    public static CMailboxFolderNode Resolve(CExchangeService connectedService, Folder parentFolder, CancellationToken token)
    {
      // Reads the same extended property that the code later names PidTagMessageSize. Only
      // positive values are divided, and integer division truncates, so 5000 becomes 4.
      long itemSize = 0;
      parentFolder.TryGetProperty<long>(new ExtendedPropertyDefinition(0x0E08, MapiPropertyType.Long), out itemSize);
      if (itemSize > 0)
      {
        itemSize /= 1024;
      }

      bool isRootFolder = false;
      var folderType = GetFolderType(parentFolder, ref isRootFolder);
      // When GetFolderType returns null (the root case), the node's class falls back to Mail.
      CMailboxFolderNode rootNode = new CMailboxFolderNode(new CMailboxFolder(isRootFolder ? "All Public Folders" : parentFolder.DisplayName, ((ServiceId)parentFolder.Id).UniqueId, itemSize, folderType.HasValue ? folderType.Value : EnumMessageClass.Mail, isRootFolder));

      // The page size of int.MaxValue asks for every child at once. The loop still follows
      // MoreAvailable and NextPageOffset when results come back in pages.
      FolderView folderView = new FolderView(int.MaxValue);
      FindFoldersResults findFolderResults = null;
      // Child folders come back with only these properties, so the recursive call on each child
      // depends on DisplayName, FolderClass and the size property being requested here.
      PropertySet propSet = new PropertySet(PropertySet.IdOnly);
      propSet.Add(FolderSchema.DisplayName);
      propSet.Add(FolderSchema.FolderClass);
      propSet.Add(FolderSchema.ParentFolderId);
      var PidTagCreationTime = new ExtendedPropertyDefinition(0x3007, MapiPropertyType.SystemTimeArray);
      propSet.Add(PidTagCreationTime);
      var PidTagMessageSize = new ExtendedPropertyDefinition(0x0E08, MapiPropertyType.Long);
      propSet.Add(PidTagMessageSize);
      folderView.PropertySet = propSet;

      do
      {
        // Throws OperationCanceledException when cancellation is requested, which unwinds the
        // whole recursion.
        token.ThrowIfCancellationRequested();

        // The results are assigned inside the lambda, so if the call does not complete that
        // assignment findFolderResults stays null and the while condition repeats the request.
        connectedService.SafeCall(() =>
        {
          findFolderResults = connectedService.Service.FindFolders(parentFolder.Id, folderView);
        });

        if (findFolderResults != null)
        {
          // Each child is resolved fully, including its own subfolders, before the next sibling,
          // so recursion depth equals folder depth.
          foreach (Folder folder in findFolderResults)
          {
            // Add child address to tree
            rootNode.AddChild(Resolve(connectedService, folder, token), rootNode);
          }

          // Move to next page if necessary
          if (findFolderResults.MoreAvailable) 
            if (findFolderResults.NextPageOffset != null) 
              folderView.Offset = (int)findFolderResults.NextPageOffset;
        }
      } while (findFolderResults == null || findFolderResults.MoreAvailable);

      return rootNode;
    }
    
    /// <summary>
    /// Binding loads first-class properties plus the size property, so the Folder version can read
    /// DisplayName, FolderClass and the size of the top folder as well.
    /// </summary>
    public static CMailboxFolderNode Resolve(CExchangeService connectedService, FolderId parentFolder, CancellationToken token)
    {
      var folder = Folder.Bind(connectedService.Service, parentFolder, new PropertySet(BasePropertySet.FirstClassProperties, new ExtendedPropertyDefinition(0x0E08, MapiPropertyType.Long)));
      return Resolve(connectedService, folder, token);
    }

    public static CMailboxFolderNode Resolve(CExchangeService connectedService, WellKnownFolderName parentFolder, CancellationToken token)
    {
      return Resolve(connectedService, new FolderId(parentFolder), token);
    }

    /// <summary>
    /// bIsRoot is only ever set to true, so callers pass it in as false. Class names are compared
    /// in lower case: "IPF.Contact" gives Contact, while "IPF.Contact.Custom" matches no case and
    /// becomes Mail.
    /// </summary>
    private static EnumMessageClass? GetFolderType(Folder folder, ref bool bIsRoot)
    {
      // A folder counts as the root only when its upper-cased name is IPM_SUBTREE and it has no
      // folder class.
      if (folder.DisplayName.ToUpper().Equals("IPM_SUBTREE") && folder.FolderClass == null)
      {
        bIsRoot = true;
        return null;
      }

      if (folder.FolderClass == null)
      {
        return EnumMessageClass.Mail;
      }

      switch (folder.FolderClass.ToLower())
      {
        case "ipf.appointment":
          return EnumMessageClass.Appointment;

        case "ipf.contact":
          return EnumMessageClass.Contact;

        case "ipf.task":
          return EnumMessageClass.Task;

        case "ipf.note":
          return EnumMessageClass.Mail;

        case "ipf.journal":
          return EnumMessageClass.Journal;

        case "ipf.stickynote":
          return EnumMessageClass.StickyNote;

        default:
          return EnumMessageClass.Mail;
      }
    }
  }
}
