/*
 * Represents one folder of a backed-up mailbox as a serializable tree node. It carries its ID,
 * name, class, entry ID, deletion time, message count, search result IDs and retention flag, and
 * holds its child folders in Children. The two recursive properties walk the whole subtree to
 * total messages and count folders.
 */
using System;
using System.Linq.Expressions;
using C2Common;
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common.StorageModel
{
  [DataContract(Namespace = "http://www.calnelia.com")]
  public class BackupFolder
  {
    [DataMember]
    public decimal ID { get; set; }
    
    [DataMember]
    public FolderName Name { get; set; }

    [DataMember]
    public string FolderClass { get; set; }
    
    /// <summary>
    /// Created has no DataMember, so it is not serialized and holds DateTime's default value after
    /// deserialization.
    /// </summary>
    public DateTime Created { get; set; }
    
    [DataMember]
    public DateTime? Deleted { get; set; }

    [DataMember]
    public string FolderEntryID { get; set; }
    
    [DataMember]
    public BackupFolderCollection Children { get; set; }

    [DataMember]
    public BackupMessageVersionIdsCollection SearchResults { get; set; }

    [DataMember]
    public bool RetentionApplied { get; set; }

    [DataMember]
    public int MessagesCount { get; set; }

    /// <summary>
    /// Adds this folder's MessagesCount to each child's recursive total. For example, a folder with
    /// 5 messages and two leaf children holding 3 and 2 gives 10.
    /// </summary>
    public int MessagesCountRecurrency
    {
      get
      {
        int counter = this.MessagesCount;
        foreach (BackupFolder folder in this.Children)
          counter += folder.MessagesCountRecurrency;
        return counter;
      }
    }

    public int FoldersCountRecurrency
    {
      get
      {
        // Starts at 1 to count this folder itself, so a leaf gives 1 and a folder with two leaf
        // children gives 3.
        int counter = 1;
        foreach (BackupFolder folder in this.Children)
          counter += folder.FoldersCountRecurrency;
        return counter;
      }
    }

    /// <summary>
    /// Children starts empty, so new instances can be walked by the recursive counters straight
    /// away.
    /// </summary>
    public BackupFolder() 
    {
      this.Children = new BackupFolderCollection();
    }

    public BackupFolder(decimal iID, FolderName folderName, string strFolderEntryID, string strFolderClass, DateTime dateTimeCreated, DateTime? dateTimeDeleted, int messagesCount, bool bRetentionApplied) 
      :this()
    {
      this.ID = iID;
      this.Name = folderName;
      this.FolderEntryID = strFolderEntryID;
      this.FolderClass = strFolderClass;
      this.Created = dateTimeCreated;
      this.Deleted = dateTimeDeleted;
      this.MessagesCount = messagesCount;
      this.RetentionApplied = bRetentionApplied;
    }

    public override string ToString()
    {
      // Delegates to FolderName's ToString, so Name must be set before this is called.
      return Name.ToString();
    }
  }
}
