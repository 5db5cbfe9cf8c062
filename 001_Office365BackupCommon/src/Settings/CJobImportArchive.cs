/*
 * Serializable job settings for importing an archive, implementing IJob. The full constructor
 * fills in the name, path, storage description and crypto description, while the parameterless one
 * only assigns a fresh GUID identifier. Ordering is delegated to CJobComparer, and IsArchiveJob
 * reports false.
 */
using System;
using System.Runtime.Serialization;
using ER.Shared.Settings.Scheduler;
using Office365Backup.Common.Properties;

namespace Office365Backup.Common.Settings
{
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class CJobImportArchive : IJob, IComparable<IJob>
	{
		[DataMember]
		public string ID {
			get;
			set;
		}

		[DataMember]
		public string DisplayName {
			get;
			set;
		}

		[DataMember]
		public String StorageID {
			get;
			set;
		}

		[DataMember]
		public string ServerConnectionID {
			get;
			set;
		}
		
		[DataMember]
		public CScheduleDesc Schedule {
			get;
			set;
		}

		[DataMember]
		public CCryptoDesc CryptoDesc { get; set; }

		public string TypeDisplayName {
			get {
				return Resources.IDS_JOB_TYPE_NAME_IMPORT_ARCHIVE;
			}
		}

		[DataMember]
		public String ArchivePath {
			get;
			set;
		}

		[DataMember]
		public CStorageDesc StorageDesc {
			get; set;
		}

		public CJobImportArchive()
		{
			ID = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so ID becomes a new GUID, while Schedule,
		/// StorageID and ServerConnectionID stay null.
		/// </summary>
		public CJobImportArchive(string strName, string strArchivePath, CStorageDesc storageDesc, CCryptoDesc cryptoDesc) : this()
		{
			DisplayName = strName;
			ArchivePath = strArchivePath;
			StorageDesc = storageDesc;
			CryptoDesc = cryptoDesc;
		}

		public int CompareTo(IJob other)
		{
			return CJobComparer.Compare(this, other);
		}

		public bool IsArchiveJob()
		{
			return false;
		}
	}
}
