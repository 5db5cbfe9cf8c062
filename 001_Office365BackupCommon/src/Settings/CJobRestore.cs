/*
 * Describes restore jobs as data contracts. An abstract base holds the job ID, name, storage,
 * server connection, source and target mailbox, collision and time options, and schedule. The
 * mailbox job adds a target folder. The messages job adds source and target folders plus the IDs
 * of the messages to restore. Both jobs can point their target back at the source mailbox. The
 * messages job also resets its target folder from the source folder through CObjectCloner.
 */
using System;
using System.Runtime.Serialization;

using C2Common;

using ER.Shared.Settings.Scheduler;

namespace Office365Backup.Common.Settings
{
    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public abstract class CJobRestore : IJob
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string DisplayName { get; set; }

        [DataMember] public string StorageID { get; set; }

        [DataMember]
        public string ServerConnectionID { get; set; }

        [DataMember]
        public string SourceMailboxName { get; set; }
        [DataMember]
        public Guid MailboxGuid { get; set; }
        [DataMember]
        public string TargetMailboxName { get; set; }

        [DataMember]
        public CRestoreCollisionOptions CollisionOptions { get; set; }

        [DataMember]
        public CRestoreTimeOptions TimeOptions { get; set; }

        [DataMember]
        public CScheduleDesc Schedule { get; set; }

        #region C'tors
        /// <summary>
        /// Each new job gets a random GUID as its ID and fresh default collision and time options.
        /// Schedule stays null until it is assigned.
        /// </summary>
        protected CJobRestore()
        {
            ID = Guid.NewGuid().ToString();
            CollisionOptions = new CRestoreCollisionOptions();
            TimeOptions = new CRestoreTimeOptions();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so ID and options are set before the
        /// names are stored. Note that strSourceStorageID lands in StorageID.
        /// </summary>
        protected CJobRestore(string strName, string strServerConnectionID, string strSourceStorageID, string strSourceMailboxName, string strTargetMailboxName)
            : this()
        {
            DisplayName = strName;
            ServerConnectionID = strServerConnectionID;
            StorageID = strSourceStorageID;
            SourceMailboxName = strSourceMailboxName;
            TargetMailboxName = strTargetMailboxName;
        }
        #endregion

        #region IComparable<IJob> Members

        public int CompareTo(IJob other)
        {
            return CJobComparer.Compare(this, other);
        }        
        #endregion

        public bool IsArchiveJob()
        {
            return false;
        }

        public abstract string TypeDisplayName { get; }
    }

    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public class CJobRestoreMailbox : CJobRestore
    {
        [DataMember]
        public FolderDesc TargetFolder { get; set; }

        #region C'tors
        public CJobRestoreMailbox() : base() { }
        public CJobRestoreMailbox(string strName, string strServerConnectionID, string strSourceStorageID, string strSourceMailboxName, string strTargetMailboxName)
            : base(strName, strServerConnectionID, strSourceStorageID, strSourceMailboxName, strTargetMailboxName)
        {
        }
        #endregion

        /// <summary>
        /// Only the mailbox name changes; TargetFolder keeps whatever it held.
        /// </summary>
        public void SwitchTargetToOriginalLocation()
        {
            this.TargetMailboxName = this.SourceMailboxName;
        }

        public override string TypeDisplayName
        {
            get
            {
                return Properties.Resources.IDS_JOB_TYPE_NAME_RESTORE_MAILBOX;
            }
        }
    }

    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public class CJobRestoreMessages : CJobRestore
    {
        #region Public Propeties

        [DataMember]
        public FolderDesc SourceFolder { get; set; }

        [DataMember]
        public FolderDesc TargetFolder { get; set; }

        [DataMember]
        public IdsCollection MessageIds { get; set; }

        #endregion
        #region C'tors

        /// <summary>
        /// Starts with an empty IdsCollection; the full constructor then replaces it with ids as
        /// passed, which may be null.
        /// </summary>
        public CJobRestoreMessages()
            : base()
        {
            MessageIds = new IdsCollection();
        }

        public CJobRestoreMessages(string strName, string strServerConnectionID, string strSourceStorageID, string strSourceMailboxName,
            FolderDesc sourceFolder, string strTargetMailboxName, FolderDesc targetFolder, IdsCollection ids)
            : base(strName, strServerConnectionID, strSourceStorageID, strSourceMailboxName, strTargetMailboxName)
        {
            SourceFolder = sourceFolder;
            // A null targetFolder leaves TargetFolder null. Otherwise TargetFolder gets the
            // ProceedWcf result, while sourceFolder is stored as passed.
            if (targetFolder != null)
                TargetFolder = CObjectCloner<FolderDesc>.ProceedWcf(targetFolder);
            MessageIds = ids;
        }
        #endregion

        /// <summary>
        /// Unlike the mailbox job, this also resets TargetFolder, via ProceedWcf on SourceFolder.
        /// </summary>
        public void SwitchTargetToOriginalLocation()
        {
            this.TargetMailboxName = this.SourceMailboxName;
            this.TargetFolder = CObjectCloner<FolderDesc>.ProceedWcf(SourceFolder);
        }

        public override string TypeDisplayName
        {
            get
            {
                return Properties.Resources.IDS_JOB_TYPE_NAME_RESTORE_MESSAGES;
            }
        }
    }
}
