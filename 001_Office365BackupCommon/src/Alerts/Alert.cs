/*
 * Defines the alert objects the backup engine produces when a job finishes an archive, a backup or
 * an import, or when mailboxes fail. All of them are WCF data contracts, and each has a nested
 * Settings contract that carries its Active and SendViaEmail switches. The finished-job messages
 * are built once from an IJob plus its run figures and turn those fields into text on demand. The
 * failure alerts share EngineAlertJobFailedBase, where an alert holds cycles and each cycle holds
 * failed items. GetAlertDifferents strips from one such alert every item already present in
 * another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Runtime.Serialization;

using C2Common;

namespace Office365Backup.Common.Alerts
{
	/// <summary>
	/// One-time informational alert raised after a job has built an archive from a storage. Its
	/// figures are fixed at construction, and the text properties format them each time they are
	/// read.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example")]
	public class EngineMessageArchiveJobFinished: IEngineAlert
	{
		#region Settings

		[DataContract(Namespace = "http://www.vendor.example")]
		public class Settings : IEngineAlertSettings
		{
			/// <summary>
			/// Defaults leave the alert switched on but not e-mailed.
			/// </summary>
			public Settings()
			{
				this.Active = true;
				this.SendViaEmail = false;
			}

			public Settings(bool bActive, bool bSendViaEmail)
			{
				this.Active = bActive;
				this.SendViaEmail = bSendViaEmail;
			}
			[DataMember]
			public bool Active { get; set; }

			[DataMember]
			public bool SendViaEmail { get; set; }

			#region IEngineAlertSettings Members

			/// <summary>
			/// Reports the same group as the alert's own AlertGroup, so the settings and the alert
			/// they govern fall in one group.
			/// </summary>
			public EnumAlertGroup AlertGroup
			{
				get
				{
					return EnumAlertGroup.AlertInfo;
				}
			}

			#endregion
		}

		#endregion

		/// <summary>
		/// A fresh random GUID becomes the ID, so two alerts of this type never share one. Lmt and
		/// Created both take the local time of construction.
		/// </summary>
		public EngineMessageArchiveJobFinished()
		{
			this.ID = Guid.NewGuid().ToString();
			this.Lmt = DateTime.Now;
			this.Created = DateTime.Now;
		}

		/// <summary>
		/// Chains to the parameterless constructor for ID and timestamps, then copies names and the
		/// ID from the job. A null job is passed to Ensure.ParamNotNull before it is dereferenced.
		/// </summary>
		public EngineMessageArchiveJobFinished(Office365Backup.Common.Settings.IJob job,
			string strStorageName,
			long nSizeOfArchivedData,
			double nAverageSpeed,
			TimeSpan lasted)
			: this()
		{
			C2Common.Ensure.ParamNotNull(job, "job");

			this.JobName = job.DisplayName;
			this.JobType = job.TypeDisplayName;
			this.JobID = job.ID;
			this.StorageName = strStorageName;
			this.SizeOfArchivedData = nSizeOfArchivedData;
			this.AverageSpeed = nAverageSpeed;
			this.Lasted = lasted;
		}

		#region Serializable members

		/// <summary>
		/// name of the job
		/// </summary>
		[DataMember]
		public string JobName { get; set; }
		/// <summary>
		/// name of the storage to which files have been archived
		/// </summary>
		[DataMember]
		public string StorageName { get; set; }
		/// <summary>
		/// amount of archived data in bytes
		/// </summary>
		[DataMember]
		public long SizeOfArchivedData { get; set; }
		/// <summary>
		/// Average speed
		/// </summary>
		[DataMember]
		public double AverageSpeed { get; set; }
		/// <summary>
		/// needed for alert views to be able to sort the messages
		/// </summary>
		public double SortOrder
		{
			// A constant 0 gives every alert of this type the same sort key. The failure alerts
			// instead compute a key from their creation time.
			get { return 0; }
		}
		[DataMember]
		public DateTime Lmt { get; set; }
		[DataMember]
		public DateTime Created { get; set; }
		[DataMember]
		public TimeSpan Lasted { get; set; }

		#endregion

		#region IEngineAlert Members

		public EnumAlertType AlertType
		{
			get { return EnumAlertType.OneTime; }
		}

		public EnumAlertGroup AlertGroup
		{
			get { return EnumAlertGroup.AlertInfo; }
		}

		public string ShortDescription
		{
			get
			{
				return string.Format("{0} job '{1}' finished creating an archive",
					this.JobType,
					this.JobName);
			}
		}

		public string DetailedDescription
		{
			get
			{
				// Lmt is reported as the finish time, which is the construction time unless a
				// caller changes it. Lasted uses the d.hh:mm:ss pattern, so 90 minutes prints as
				// 0.01:30:00.
				return string.Format(
					"{0} job '{1}' has created a new archive from storage '{2}'. The job finished on {3} and lasted {4}. During that time {5} of data were archived with an average speed of {6}.",
					this.JobType,
					this.JobName,
					this.StorageName,
					this.Lmt,
					DateTimeExt.ToStringRoundedToSeconds(this.Lasted),
					this.GetSizeOfArchivedDataString(),
					this.GetAverageSpeedString());
			}
		}

		[DataMember]
		public string ID { get; set; }

		[DataMember]
		public string JobID { get; set; }

		[DataMember]
		public string JobType { get; set; }

		#endregion

		public string GetSizeOfArchivedDataString()
		{
			// SizeOfArchivedData is taken as a byte count and handed to C2Common.Bytes for
			// formatting with one fractional digit.
			return C2Common.Bytes.FromBytes(this.SizeOfArchivedData).ToStringOneFractionalDigit();
		}

		public string GetAverageSpeedString()
		{
			// The cast to long truncates the fractional bytes per second (1536.9 becomes 1536)
			// before formatting, and "/s" is appended.
			return string.Format("{0}/s", C2Common.Bytes.FromBytes((long)this.AverageSpeed).ToStringOneFractionalDigit());
		}

		/// <summary>
		/// false marks each alert as standalone, unlike the failure alerts, which report true.
		/// </summary>
		public bool Cumulative
		{
			get { return false; }
		}
	}

	/// <summary>
	/// One-time informational alert for a finished backup run, carrying scanned and backed-up item
	/// counts, the mailbox count, the speed and the duration.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example")]
	public class EngineMessageJobBackupFinished : IEngineAlert
	{
		#region Settings

		[DataContract(Namespace = "http://www.vendor.example")]
		public class Settings : IEngineAlertSettings
		{
			public Settings()
			{
				this.Active = true;
				this.SendViaEmail = false;
			}

			public Settings(bool bActive, bool bSendViaEmail)
			{
				this.Active = bActive;
				this.SendViaEmail = bSendViaEmail;
			}
			[DataMember]
			public bool Active { get; set; }

			[DataMember]
			public bool SendViaEmail { get; set; }

			#region IEngineAlertSettings Members

			public EnumAlertGroup AlertGroup
			{
				get
				{
					return EnumAlertGroup.AlertInfo;
				}
			}

			#endregion
		}

		#endregion

		public EngineMessageJobBackupFinished()
		{
			this.ID = Guid.NewGuid().ToString();
			this.Lmt = DateTime.Now;
			this.Created = DateTime.Now;
		}

		/// <summary>
		/// The counts are copied as given, with no check that backed-up items do not exceed scanned
		/// items and no check for negatives.
		/// </summary>
		public EngineMessageJobBackupFinished(Office365Backup.Common.Settings.IJob job,
			long nScannedItemsCount,
			long nBackedupItemsCount,
			double nAverageSpeed,
			int nMailboxesCount,
			TimeSpan lasted)
			: this()
		{
			C2Common.Ensure.ParamNotNull(job, "job");

			this.JobName = job.DisplayName;
			this.JobType = job.TypeDisplayName;
			this.JobID = job.ID;
			this.ScannedItemsCount = nScannedItemsCount;
			this.BackedupItemsCount = nBackedupItemsCount;
			this.AverageSpeed = nAverageSpeed;
			this.MailboxesCount = nMailboxesCount;
			this.Lasted = lasted;
		}

		#region Serializable members

		/// <summary>
		/// name of the job
		/// </summary>
		[DataMember]
		public string JobName{ get; set; }
		[DataMember]
		public string JobID{ get; set; }
		/// <summary>
		/// scanned items count
		/// </summary>
		[DataMember]
		public long ScannedItemsCount{ get; set; }
		/// <summary>
		/// backed up items count
		/// </summary>
		[DataMember]
		public long BackedupItemsCount{ get; set; }
		/// <summary>
		/// Average speed
		/// </summary>
		[DataMember]
		public double AverageSpeed{ get; set; }
		/// <summary>
		/// backed up user archives count
		/// </summary>
		[DataMember]
		public int MailboxesCount{ get; set; }

		[DataMember]
		public DateTime Lmt{ get; set; }

		[DataMember]
		public TimeSpan Lasted{ get; set; }

		[DataMember]
		public DateTime Created { get; set; }

		#endregion

		#region IEngineAlert Members

		public EnumAlertType AlertType
		{
			get { return EnumAlertType.OneTime; }
		}

		public EnumAlertGroup AlertGroup
		{
			get { return EnumAlertGroup.AlertInfo; }
		}

		public string ShortDescription
		{
			get
			{
				return string.Format("{0} job '{1}' finished",
					this.JobType,
					this.JobName);
			}
		}

		public string DetailedDescription
		{
			get
			{
				// Built each time it is read from the stored fields. The average speed goes
				// through GetAverageSpeedString, so any fractional bytes per second are dropped.
				return string.Format("{0} job '{1}' finished on {2}. The job lasted {3}. During that time {4} items were scanned in {5} mailboxes. {6} items were backed up in {7} mailboxes with an average speed of {8}.",
					this.JobType,
					this.JobName,
					this.Lmt,
					DateTimeExt.ToStringRoundedToSeconds(this.Lasted),
					this.ScannedItemsCount,
					this.MailboxesCount,
					this.BackedupItemsCount,
					this.MailboxesCount,
					this.GetAverageSpeedString());
			}
		}

		/// <summary>
		/// needed for alert views to be able to sort the messages
		/// </summary>
		public double SortOrder
		{
			get { return 0; }
		}

		[DataMember]
		public string ID { get; set; }

        [DataMember]
        public string JobType { get; set; }
        #endregion

		public string GetAverageSpeedString()
		{
			return string.Format("{0}/s", C2Common.Bytes.FromBytes((long)this.AverageSpeed).ToStringOneFractionalDigit());
		}

		public bool Cumulative
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Common base of the cumulative error alerts. An alert holds a collection of failed cycles,
	/// each cycle holds failed items, and the description text is assembled from these three
	/// levels.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example")]
	public abstract class EngineAlertJobFailedBase: IEngineAlert
	{
		#region Serializable structures

		/// <summary>
		/// failed item description
		/// </summary>
		[DataContract(Namespace = "http://www.vendor.example", Name = "FailedItem")]
		public abstract class FailedItem
		{
			[DataMember]
			public string ErrorMessage { get; set; }
			[DataMember]
			public string Stacktrace { get; set; }
			[DataMember]
			public DateTime CreationTime { get; set; }

			/// <summary>
			/// Stamps each item with the local time at which it is created. That time appears in
			/// the subclasses' descriptions.
			/// </summary>
			protected FailedItem()
			{
				this.CreationTime = DateTime.Now;
			}			

			public abstract string DetailedDescription { get; }
		}

		/// <summary>
		/// cycle description
		/// </summary>
		[DataContract(Namespace = "http://www.vendor.example", Name = "FailedCycle")]
		public class FailedCycle
		{
			[DataMember]
			public long CycleNumber { get; set; }
			[DataMember]
			public DateTime TimeStart { get; set; }
			[DataMember]
			public FailedItemCollection FailedItems { get; set; }			

			public FailedCycle()
			{
				this.FailedItems = new FailedItemCollection();
				this.TimeStart = DateTime.Now;
			}
			/// <summary>
			/// Chains to the parameterless constructor so FailedItems is never null, then
			/// overwrites the start time with the given one.
			/// </summary>
			public FailedCycle(long iCycleNumber, DateTime timeStart): this()
			{
				this.CycleNumber = iCycleNumber;
				this.TimeStart = timeStart;
			}			

			public string DetailedDescription
			{
				get
				{
					StringBuilder sb = new StringBuilder();

					// A cycle number of 0 or less means no number is known, and the header then
					// omits "Cycle no." The singular or plural wording follows the item count, so
					// 0 items reads "0 errors".
					if (this.CycleNumber > 0)
					{
						if (this.FailedItems.Count == 1)
						{
							sb.AppendFormat("Cycle no. {0} started on {1} at {2} contains 1 error:\r\n\r\n",
								this.CycleNumber,
								this.TimeStart.ToShortDateString(),
								this.TimeStart.ToLongTimeString());
						}
						else
						{
							sb.AppendFormat("Cycle no. {0} started on {1} at {2} contains {3} errors:\r\n\r\n",
								this.CycleNumber,
								this.TimeStart.ToShortDateString(),
								this.TimeStart.ToLongTimeString(),
								this.FailedItems.Count);
						}
					}
					else
					{
						if (this.FailedItems.Count == 1)
						{
							sb.AppendFormat("Cycle started on {0} at {1} contains 1 error:\r\n\r\n",
								this.TimeStart.ToShortDateString(),
								this.TimeStart.ToLongTimeString());
						}
						else
						{
							sb.AppendFormat("Cycle started on {0} at {1} contains {2} errors:\r\n\r\n",
								this.TimeStart.ToShortDateString(),
								this.TimeStart.ToLongTimeString(),
								this.FailedItems.Count);
						}
					}

					// Items are listed from the last index down to index 0.
					for (int i = this.FailedItems.Count -1; i >= 0; i--)
					{
						sb.Append(this.FailedItems[i].DetailedDescription);
						sb.AppendLine();
					}

					return sb.ToString();
				}
			}
		}

		#region Collections

		/// <summary>
		/// DataContractSerializer has to be told which concrete FailedItem subtypes may appear
		/// behind the abstract element type. Without these entries, serializing or deserializing a
		/// collection that holds such items fails.
		/// </summary>
		[KnownType(typeof(EngineAlertJobFailedMailboxes.FailedMailbox))]
		[KnownType(typeof(EngineAlertJobFailedMessages.FailedMessage))]
		[KnownType(typeof(EngineAlertJobFailedMessages.FailedSyncFolder))]
		[KnownType(typeof(EngineAlertJobFailed.FailedJob))]		
		[CollectionDataContract(Namespace = "http://www.vendor.example",
			Name = "FailedItemCollection")]
		public class FailedItemCollection : CCollectionT<EngineAlertJobFailedBase.FailedItem>
		{
			public FailedItemCollection() { }

			public FailedItemCollection(System.Collections.Generic.IEnumerable<EngineAlertJobFailedBase.FailedItem> items)
				: base(items) { }
		}
		
		[CollectionDataContract(Namespace = "http://www.vendor.example")]
		public class CycleCollection : CCollectionT<EngineAlertJobFailedBase.FailedCycle>
		{
			public CycleCollection() { }

			public CycleCollection(System.Collections.Generic.IEnumerable<EngineAlertJobFailedBase.FailedCycle> items)
				: base(items) { }
		}

		#endregion Collections

		#endregion Serializable structures

		/// <summary>
		/// standard description of what the alert represents
		/// </summary>
		public abstract string ShortDescription { get; }

		/// <summary>
		/// returns different parts of the alerts (what parts are in presentedAlert, but are not in alertToCompare)
		/// </summary>
		public static T GetAlertDifferents<T>(T presentedAlert, T alertToCompare) where T: EngineAlertJobFailedBase
		{
			// Returns the part of presentedAlert that alertToCompare does not already contain, or
			// null if nothing is left. For example, if cycle 5 has items A and B and the compare
			// alert's cycle 5 has A, the result keeps cycle 5 with only B. If the compare cycle
			// has both, cycle 5 is dropped.
			C2Common.Ensure.ParamNotNull(presentedAlert, "presentedAlert");
			C2Common.Ensure.ParamNotNull(alertToCompare, "alertToCompare");

			// The removals below are made on the object that CObjectCloner returns, not by calling
			// methods on presentedAlert.
			T diffAlert = C2Common.CObjectCloner<T>.ProceedWcf(presentedAlert);

			// Walks backwards so that RemoveAt on the current cycle does not shift the cycles
			// still to be visited.
			for (int iCycle = diffAlert.Cycles.Count - 1; iCycle >= 0; iCycle-- )
			{
				// Cycles are paired by CycleNumber alone. A cycle with no counterpart in
				// alertToCompare stays in the result untouched.
				FailedCycle compareCycle = alertToCompare.Cycles.FirstOrDefault(delegate(FailedCycle x)
					{ return x.CycleNumber == diffAlert.Cycles[iCycle].CycleNumber; });
				if (compareCycle != null)
				{
					// get the hash set of detailed descriptions of failed items in the matching cycle of alertToCompare
					HashSet<string> compareFailedItems = new HashSet<string>();
					for (int iItem = 0; iItem < compareCycle.FailedItems.Count; iItem++)
					{
						compareFailedItems.Add(compareCycle.FailedItems[iItem].DetailedDescription);
					}

					// remove failed items with equivalent description from the alert.Cycles
					for (int iItem = diffAlert.Cycles[iCycle].FailedItems.Count -1 ; iItem >= 0; iItem-- )
					{
						// Items match only when their whole description text is equal. That text
						// includes the creation time, so the same error recorded at a different
						// moment counts as new.
						if (compareFailedItems.Contains(diffAlert.Cycles[iCycle].FailedItems[iItem].DetailedDescription))
						{
							diffAlert.Cycles[iCycle].FailedItems.RemoveAt(iItem);
						}
					}

					// if no items left, remove the corresponding cycle as well
					if (diffAlert.Cycles[iCycle].FailedItems.Count == 0)
					{
						// Safe inside the backwards loop, because only indexes below iCycle remain
						// to be visited.
						diffAlert.Cycles.RemoveAt(iCycle);
					}
				}
			}

			// if no cycles left, return null
			if (diffAlert.Cycles.Count == 0)
			{
				// A null result means every failed item in presentedAlert was already present in
				// alertToCompare.
				return null;
			}

			return diffAlert;
		}

		#region IEngineAlert Members

		public EnumAlertType AlertType
		{
			get { return EnumAlertType.OneTime; }
		}

		/// <summary>
		/// DateTime.MinValue serves as the "not set" marker for the getter below.
		/// </summary>
		private DateTime m_Created = DateTime.MinValue;

		[DataMember]
		public DateTime Lmt { get; set; }
		[DataMember]
		public DateTime Created
		{
			get
			{
				// Until a Created value other than MinValue is stored, Lmt stands in as the
				// creation time.
				if (m_Created == DateTime.MinValue)
				{
					return this.Lmt;
				}
				else
				{
					return m_Created;
				}
			}
			set { m_Created = value; }
		}
		public string DetailedDescription
		{
			get 
			{
				StringBuilder sb = new StringBuilder();

				// An empty Cycles collection falls into the plural branch and yields only the
				// header.
				if (this.Cycles.Count == 1)
				{
					sb.Append("Errors have been reported in the following cycle:\r\n\r\n");
				}
				else
				{
					sb.Append("Errors have been reported in the following cycles:\r\n\r\n");
				}

				// Cycles are written from the last index to the first, each followed by its own
				// items.
				for (int iCycle = this.Cycles.Count - 1; iCycle >= 0; iCycle--)
				{
					sb.Append(this.Cycles[iCycle].DetailedDescription);
				}

				return sb.ToString();
			}
		}

		[DataMember]
		public string ID { get; protected set; }

		[DataMember]
		public string JobID { get; set; }

		/// <summary>
		/// Holds the total seconds from DateTime.MinValue to construction, so an alert created one
		/// second later sorts about 1 higher.
		/// </summary>
		[DataMember]
		public double SortOrder { get; private set; }

		public EnumAlertGroup AlertGroup
		{
			get { return EnumAlertGroup.AlertError; }
		}
		#endregion

		#region Serializable members

		/// <summary>
		/// name of the job
		/// </summary>
		[DataMember]
		public string JobName { get; protected set; }

		[DataMember]
		public CycleCollection Cycles { get; private set; }

		#endregion

		protected EngineAlertJobFailedBase()
		{
			this.ID = Guid.NewGuid().ToString();

			// the difference (in seconds) between DateTime.MinValue and DateTime.Now
			TimeSpan diff = (DateTime.Now - DateTime.MinValue);
			this.SortOrder = diff.TotalSeconds;

			// Cycles starts empty and has a private setter. Callers therefore add cycles to this
			// collection and never replace it.
			this.Cycles = new CycleCollection();

			this.Lmt = DateTime.Now;
			this.Created = DateTime.Now;
		}

		protected EngineAlertJobFailedBase(Settings.IJob job)
			: this()
		{
			C2Common.Ensure.ParamNotNull(job, "job");

			this.JobName = job.DisplayName;

			// Replaces the random GUID with an ID built from the job, so every failure alert for
			// one job shares it. Subclasses may overwrite it with their own prefix.
			this.ID = string.Format("JobFailedBase:{0}", job.ID);
		}

		#region IMergeable Members

		/// <summary>
		/// true, in contrast to the one-time finished messages, which report false.
		/// </summary>
		public bool Cumulative
		{
			get { return true; }
		}

		#endregion
	}

	/// <summary>
	/// Error alert listing the mailboxes that failed in one job, grouped into cycles through the
	/// base class.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example")]
	public class EngineAlertJobFailedMailboxes : EngineAlertJobFailedBase
	{
		#region Settings

		[DataContract(Namespace = "http://www.vendor.example")]
		public class Settings: IEngineAlertSettings
		{
			public Settings()
			{
				this.Active = true;
				this.SendViaEmail = false;
			}

			public Settings(bool bActive, bool bSendViaEmail)
			{
				this.Active = bActive;
				this.SendViaEmail = bSendViaEmail;
			}
			[DataMember]
			public bool Active { get; set; }

			[DataMember]
			public bool SendViaEmail { get; set; }

			#region IEngineAlertSettings Members

			public EnumAlertGroup AlertGroup
			{
				get
				{
					return EnumAlertGroup.AlertError;
				}
			}

			#endregion
		}
		#endregion

		#region Serializable structures

		/// <summary>
		/// mailbox description
		/// </summary>
		[DataContract(Namespace = "http://www.vendor.example", Name = "FailedMailbox")]
		public class FailedMailbox: FailedItem
		{
			[DataMember]
			public string MailboxSmtp { get; set; }
			[DataMember]
			public Guid MailboxGuid { get; set; }
			
			public FailedMailbox()
			{ }
			public FailedMailbox(string strMailboxSmtp, Guid mailboxGuid, string strErrorMessage )
				: this()
			{
				this.MailboxSmtp = strMailboxSmtp;
				this.MailboxGuid = mailboxGuid;
				this.ErrorMessage = strErrorMessage;
			}
		
			/// <summary>
			/// Each field is written on its own line. The GUID and stack trace lines are left out
			/// when those values are empty.
			/// </summary>
			public override string DetailedDescription
			{
				get
				{
					StringBuilder sb = new StringBuilder();

					sb.AppendFormat("Mailbox failed\r\n");
					sb.AppendFormat("Time of occurrence: {0}\r\n", DateTimeExt.ToRegionalDateTimeString(this.CreationTime));
					sb.AppendFormat("Mailbox: {0}\r\n", this.MailboxSmtp);

					if (this.MailboxGuid != Guid.Empty)
					{
						// do not evaluate if the string is empty,
						// when we use the validation the guid will be always empty
						sb.AppendFormat("GUID: {0}\r\n", this.MailboxGuid.ToString());
					}

					sb.AppendFormat("Error: {0}\r\n", this.ErrorMessage);

					if (string.IsNullOrEmpty(this.Stacktrace) == false)
					{
						// do not evaluate if the string is empty,
						// when we use the validation the stack will be always empty
						sb.AppendFormat("Stacktrace:\r\n{0}\r\n", this.Stacktrace);
					}

					return sb.ToString();
				}
			}
		}

		#endregion Serializable structures

		/// <summary>
		/// standard description of what the alert represents
		/// </summary>
		public override string ShortDescription
		{
			get
			{
				return string.Format("Some mailboxes failed in job '{0}'",
					this.JobName);
			}
		}

		public EngineAlertJobFailedMailboxes()
		{ }
		/// <summary>
		/// After the base constructor sets the JobFailedBase ID, this one overwrites it, so the
		/// final ID carries the JobFailedMailboxes prefix.
		/// </summary>
		public EngineAlertJobFailedMailboxes(Office365Backup.Common.Settings.IJob job)
			: base(job)
		{
			this.ID = EngineAlertJobFailedMailboxes.AlertID(job);
		}

		/// <summary>
		/// Derives the ID from the job alone, so code holding a job can compute the ID without
		/// creating an alert. A null job is passed to Ensure.ParamNotNull first.
		/// </summary>
		public static string AlertID(Office365Backup.Common.Settings.IJob job)
		{
			C2Common.Ensure.ParamNotNull(job, "job");

			return string.Format("JobFailedMailboxes:{0}", job.ID);
		}
	}
	
	/// <summary>
	/// One-time informational alert for a job that imported an archive into a new storage. It
	/// follows the same pattern as the archive-finished message and adds the archive name.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example")]
	public class EngineMessageJobImportFinished : IEngineAlert
	{
		#region Settings

		[DataContract(Namespace = "http://www.vendor.example")]
		public class Settings : IEngineAlertSettings
		{
			public Settings()
			{
				this.Active = true;
				this.SendViaEmail = false;
			}

			public Settings(bool bActive, bool bSendViaEmail)
			{
				this.Active = bActive;
				this.SendViaEmail = bSendViaEmail;
			}
			[DataMember]
			public bool Active { get; set; }

			[DataMember]
			public bool SendViaEmail { get; set; }

			#region IEngineAlertSettings Members

			public EnumAlertGroup AlertGroup
			{
				get
				{
					return EnumAlertGroup.AlertInfo;
				}
			}

			#endregion
		}

		#endregion

		public EngineMessageJobImportFinished()
		{
			this.ID = Guid.NewGuid().ToString();
			this.Lmt = DateTime.Now;
			this.Created = DateTime.Now;
		}

		/// <summary>
		/// Argument order matters: the archive name comes before the storage name, and both are
		/// strings, so a swap would still compile.
		/// </summary>
		public EngineMessageJobImportFinished(Office365Backup.Common.Settings.IJob job,
			string strArchiveName,
			string strStorageName,
			long nSizeOfImportedData,
			double nAverageSpeed,
			TimeSpan lasted)
			: this()
		{
			C2Common.Ensure.ParamNotNull(job, "job");

			this.JobName = job.DisplayName;
			this.JobType = job.TypeDisplayName;
			this.JobID = job.ID;
			this.ArchiveName = strArchiveName;
			this.StorageName = strStorageName;
			this.SizeOfImportedData = nSizeOfImportedData;
			this.AverageSpeed = nAverageSpeed;
			this.Lasted = lasted;
		}

		#region Serializable members

		/// <summary>
		/// name of the job
		/// </summary>
		[DataMember]
		public string JobName { get; set; }
		[DataMember]
		public string JobID { get; set; }

		/// <summary>
		/// name of the archive from which data have been imported
		/// </summary>
		[DataMember]
		public string ArchiveName { get; set; }
		/// <summary>
		/// name of the storage to which files have been imported
		/// </summary>
		[DataMember]
		public string StorageName { get; set; }
		/// <summary>
		/// amount of imported data in bytes
		/// </summary>
		[DataMember]
		public long SizeOfImportedData { get; set; }
		/// <summary>
		/// Average speed
		/// </summary>
		[DataMember]
		public double AverageSpeed { get; set; }

		[DataMember]
		public DateTime Lmt { get; set; }

		[DataMember]
		public DateTime Created { get; set; }

		[DataMember]
		public TimeSpan Lasted { get; set; }

		#endregion

		#region IEngineAlert Members

		public EnumAlertType AlertType
		{
			get { return EnumAlertType.OneTime; }
		}

		public EnumAlertGroup AlertGroup
		{
			get { return EnumAlertGroup.AlertInfo; }
		}

		public string ShortDescription
		{
			get
			{
				return string.Format("{0} job '{1}' finished importing an archive",
					this.JobType,
					this.JobName);
			}
		}

		public string DetailedDescription
		{
			get
			{
				return string.Format(
					"{0} job '{1}' has imported archive '{2}' into the new storage '{3}'. The job finished on {4} and lasted {5}. During that time {6} of data were imported with an average speed of {7}.",
					this.JobType,
					this.JobName,
					this.ArchiveName,
					this.StorageName,
					this.Lmt,
					DateTimeExt.ToStringRoundedToSeconds(this.Lasted),
					this.GetSizeOfArchivedDataString(),
					this.GetAverageSpeedString());
			}
		}

		[DataMember]
		public string ID { get; set; }

		[DataMember]
		public string JobType { get; set; }

		#endregion

		public string GetSizeOfArchivedDataString()
		{
			// Formats SizeOfImportedData. This type stores no archived-data size of its own.
			return C2Common.Bytes.FromBytes(this.SizeOfImportedData).ToStringOneFractionalDigit();
		}

		public string GetAverageSpeedString()
		{
			return string.Format("{0}/s", C2Common.Bytes.FromBytes((long)this.AverageSpeed).ToStringOneFractionalDigit());
		}

		public bool Cumulative
		{
			get { return false; }
		}
		
		/// <summary>
		/// needed for alert views to be able to sort the messages
		/// </summary>
		public double SortOrder
		{
			// Constant 0, as in the other finished messages.
			get { return 0; }
		}
	}
}
