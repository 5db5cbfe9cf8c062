/*
 * Describes a folder chosen in settings by id, name, class, entry id and path. It can also be
 * built from a stored BackupFolder, whose name is passed through
 * CObjectCloner<FolderName>.ProceedWcf.
 */
using System;
using System.Runtime.Serialization;

using C2Common;
using C2EWS;

namespace Office365Backup.Common.Settings
{
	[DataContract(Namespace = Constants.ConstNamespace)]
	public class FolderDesc
	{
		[DataMember]
		public decimal ID { get; set; }
		[DataMember]
		public FolderName Name { get; set; }
		[DataMember]
		public string FolderClass { get; set; }
		[DataMember]
		public string EntryID { get; set; }
		[DataMember]
		public CFolderPath Path { get; set; }

		public FolderDesc()
		{
		}

		/// <summary>
		/// ID stays 0 here; only the BackupFolder constructor sets it.
		/// </summary>
		public FolderDesc( FolderName name, string strFolderClass, string strEntryID, CFolderPath folderPath )
		{
			Name = name;
			FolderClass = strFolderClass;
			EntryID = strEntryID;
			Path = folderPath;
		}

		public FolderDesc( StorageModel.BackupFolder folder, CFolderPath folderPath )
		{
			Ensure.ParamNotNull( folder, "folder" );

			ID = folder.ID;
			FolderClass = folder.FolderClass;
			Name = CObjectCloner<FolderName>.ProceedWcf( folder.Name );
			EntryID = folder.FolderEntryID;
			Path = folderPath;
		}

		public bool Empty
		{
			// Empty when the name is missing or empty, or when EntryID is null or empty. For
			// example, a named folder with no entry id still counts as empty.
			get { return ( ( Name == null || Name.Empty ) || String.IsNullOrEmpty( EntryID ) ); }
		}

		/// <summary>
		/// Falls back from the name to the entry id, then to the type name. A FolderName whose Name
		/// is null can still make this return null.
		/// </summary>
		public override string ToString()
		{
			if( Name != null )
				return Name.ToString();
			else if( !String.IsNullOrEmpty( EntryID ) )
				return EntryID;
			else
				return base.ToString();
		}
	}
}
