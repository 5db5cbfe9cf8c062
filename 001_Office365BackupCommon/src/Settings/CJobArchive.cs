using System;
using System.Runtime.Serialization;
using ER.Shared.Settings.Scheduler;
using Office365Backup.Common.Properties;

namespace Office365Backup.Common.Settings
{
	/// <summary>
	/// Archive job settings stored through the data contract. IsArchiveJob always returns true for
	/// this type.
	/// </summary>
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class CJobArchive : IJob, IComparable<IJob>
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
		public String ArchivePath {
			get;
			set;
		}

		/// <summary>
		/// Display name of the storage at the time of archiving.
		/// </summary>
		[DataMember]
		public String ArchiveDisplayName {
			get;
			set;
		}

		[DataMember]
		public CScheduleDesc Schedule {
			get;
			set;
		}

		/// <summary>
		/// How long to sleep between one archiving ends and next begins? In milliseconds.
		/// </summary>
		[DataMember]
		public int IntervalBetweenCycles { get; set; }

		[DataMember]
		public CCryptoDesc CryptoDesc { get; set; }

		/// <summary>
		/// If true, the archive is protected with a password.
		/// </summary>
		[DataMember]
		public bool IsPasswordProtected { get; set; }

		/// <summary>
		/// MD5 hash of the archive password
		/// </summary>
		[DataMember]
		public string PasswordHash { get; set; }

		/// <summary>
		/// In MiB.
		/// </summary>
		[DataMember]
		public int ArchiveBufferLength { get; set; }

		[DataMember]
		public bool DeleteOldestOnLowSpace { get; set; }

		/// <summary>
		/// A migrated server connectivity definition might be placed here.
		/// </summary>
		[DataMember]
		public string ServerConnectionID { get; set; }

		/// <summary>
		/// New jobs get a fresh GUID string and an empty schedule. A data contract deserializer
		/// skips constructors, so loaded jobs take ID and Schedule from the stored data.
		/// </summary>
		public CJobArchive()
		{
			ID = Guid.NewGuid().ToString();
			Schedule = new CScheduleDesc();
		}

		public string TypeDisplayName {
			get {
				return Resources.IDS_JOB_TYPE_NAME_ARCHIVE;
			}
		}

		public override string ToString()
		{
			return this.DisplayName;
		}

		/// <summary>
		/// Ordering goes through CJobComparer, so jobs of different types sort against each other
		/// by one rule.
		/// </summary>
		public int CompareTo(IJob other)
		{
			return CJobComparer.Compare(this, other);
		}

		public bool IsArchiveJob()
		{
			return true;
		}
	}
}
