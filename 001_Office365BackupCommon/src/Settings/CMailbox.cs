/*
 * Data-contract types describing a mailbox and its folders for backup settings. Each type bases
 * equality and hashing on one key: folders on UniqueId, mailboxes on EmailAddress. The public
 * folders store is modelled as a CMailbox whose EmailAddress and Name are the literal "Public
 * Folders" with an empty Guid, and IsPublicFoldersRoot detects that literal.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using C2Common;
using Office365Backup.Common.StorageModel;

namespace Office365Backup.Common.Settings
{
    [DataContract(Namespace = "http://www.vendor.example")]
    public class CMailboxFolder : IEquatable<CMailboxFolder>
    {
        public CMailboxFolder()
        {
        }

        public CMailboxFolder(string name, string uniqueId)
        {
            Name = name;
            Path = name; // root folders in user's subtree selection
            UniqueId = uniqueId;
        }

        public CMailboxFolder(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public CMailboxFolder(string name, string uniqueId, long lFolderSize)
        {
            Name = name;
            Path = name;    // root folders in user's subtree selection
            UniqueId = uniqueId;
            FolderSize = lFolderSize;
        }

        public CMailboxFolder(string name, string uniqueId, long lFolderSize, EnumMessageClass folderType, bool bIsRoot)
        {
            Name = name;
            Path = name;    // root folders in user's subtree selection
            UniqueId = uniqueId;
            FolderSize = lFolderSize;
            FolderType = folderType;
            IsRoot = bIsRoot;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string UniqueId { get; set; }

        [DataMember]
        public bool IsSynchronized { get; set; }

        [DataMember]
        public bool InlcudeSubfolders { get; set; }

        [DataMember]
        public EnumMessageClass FolderType { get; set; }

        [DataMember]
        public bool IsRoot { get; set; }

        [DataMember]
        public long FolderSize { get; set; }

        public override bool Equals(object obj)
        {
            // The type test makes a null or foreign obj return false before the typed Equals is
            // reached.
            return (obj is CMailboxFolder) && Equals(obj as CMailboxFolder);
        }

        public override int GetHashCode()
        {
            // A null UniqueId hashes to 0, and two folders with null ids are equal under
            // string.Equals, so hashing stays consistent with equality.
            if (UniqueId == null)
                return 0;

            return UniqueId.GetHashCode();
        }

        public bool Equals(CMailboxFolder other)
        {
            Ensure.ParamNotNull(other, "other");
            // Only UniqueId is compared, using ordinal case-sensitive comparison. Name, Path, size
            // and flags play no part, so a hash set keeps one entry per id.
            return string.Equals(UniqueId, other.UniqueId);
        }

        public string DisplayName
        {
            get
            {
                // FolderSize is read as kilobytes. The formatted size follows the name in
                // parentheses, for example "Inbox (…)".
                return string.Format("{0} ({1})", this.Name, Bytes.FromKB(FolderSize).ToStringOneFractionalDigit());
            }
        }
    }

    [DataContract(Namespace = "http://www.vendor.example")]
    public class CMailbox : IEquatable<CMailbox>
    {
        public CMailbox()
        {
        }

        public CMailbox(string strEmailAddress, string strName, Guid mailboxGuid)
        {
            EmailAddress = strEmailAddress;
            Name = strName;
            Guid = mailboxGuid;
        }

        public CMailbox(string strEmailAddress, string strName, Guid mailboxGuid, CMailboxFolderTreeSet folders)
        {
            EmailAddress = strEmailAddress;
            Name = strName;
            Guid = mailboxGuid;
            FolderTreeSet = folders;
        }

        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Tag is excluded from serialization, so it is lost on a save and load round trip.
        /// </summary>
        [IgnoreDataMember]
        public object Tag { get; set; }

        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public CMailboxFolderTreeSet FolderTreeSet { get; set; }

        public static CMailbox CreatePublicFoldersMailbox()
        {
            // Guid.Empty marks that this entry has no real mailbox GUID. The email literal here
            // must match the one checked by IsPublicFoldersRoot.
            return new CMailbox("Public Folders", "Public Folders", Guid.Empty);
        }

        /// <summary>
        /// Guid and FolderTreeSet are kept. Changing EmailAddress changes the hash, so do not call
        /// this while the object is stored in a hash-based collection.
        /// </summary>
        public void Update(string strEmailAddress, string strName)
        {
            EmailAddress = strEmailAddress;
            Name = strName;
        }

        public bool IsPublicFoldersRoot
        {
            // This is decided by the address alone, so any mailbox given that literal address
            // counts as the public folders root.
            get { return EmailAddress == "Public Folders"; }
        }

        public override bool Equals(object obj)
        {
            return (obj is CMailbox) && Equals(obj as CMailbox);
        }

        public override int GetHashCode()
        {
            if (EmailAddress == null)
                return 0;

            return EmailAddress.GetHashCode();
        }

        public bool Equals(CMailbox other)
        {
            Ensure.ParamNotNull(other, "other");
            // The comparison is ordinal, so addresses that differ only in letter case are treated
            // as different mailboxes.
            return string.Equals(EmailAddress, other.EmailAddress);
        }
    }
}
