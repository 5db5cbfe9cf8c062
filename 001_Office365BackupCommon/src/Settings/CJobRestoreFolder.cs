/*
 * Holds the settings of a restore job that copies one folder from a source mailbox to a target
 * mailbox and folder.
 */
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;
using C2Common;

namespace Office365Backup.Common.Settings
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CJobRestoreFolder : CJobRestore
	{
        [DataMember]
		public FolderDesc SourceFolder { get; set;	}

		[DataMember]
		public FolderDesc TargetFolder { get; set;	}

		public CJobRestoreFolder()
		{
		}

        public CJobRestoreFolder(string strName, string strServerConnectionID, string strSourceStorageID, 
			string strSourceMailboxName, FolderDesc sourceFolder, string strTargetMailboxName, FolderDesc targetFolder)
            : base(strName, strServerConnectionID, strSourceStorageID, strSourceMailboxName, strTargetMailboxName)
        {
            SourceFolder = sourceFolder;

            // A null target leaves TargetFolder unset. Otherwise the value stored is the one
            // CObjectCloner returns, while SourceFolder is stored exactly as it was passed.
            if (targetFolder != null)
            {
                TargetFolder = CObjectCloner<FolderDesc>.ProceedWcf(targetFolder);
            }
        }

		/// <summary>
		/// Sets the target mailbox to the source mailbox and clears TargetFolder, leaving no target
		/// folder selected.
		/// </summary>
		public void SwitchTargetToOriginalLocation()
		{
			TargetMailboxName = SourceMailboxName;
			TargetFolder = null;
		}
		
		public override string TypeDisplayName
		{
			get
			{
				return Properties.Resources.IDS_JOB_TYPE_NAME_RESTORE_FOLDER;
			}
		}
	}
}
