/*
 * Describes the end of a restore job as an informational, one-time message. The parameterless
 * constructor assigns a fresh GUID ID and the current time. The full constructor then copies the
 * job's display name, type and ID and stores the restore count, speed, duration and kind.
 * DetailedDescription picks a sentence by RestoreType, using the formatted duration and
 * GetAverageSpeedString. It returns an empty string for RestoreUnknown and any other unlisted
 * value.
 */
using System;
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Alerts
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class EngineMessageJobRestoreFinished : IEngineAlert
	{
		/// <summary>
		/// Alert settings that default to active and not sent by email; AlertGroup is fixed to the
		/// info group and is not serialized.
		/// </summary>
		[DataContract(Namespace = "http://www.calnelia.com")]
		public class Settings : IEngineAlertSettings
		{
			#region Interface IEngineAlertSettings

			public Settings()
			{
				Active = true;
				SendViaEmail = false;
			}

			public Settings(bool bActive, bool bSendViaEmail)
			{
				Active = bActive;
				SendViaEmail = bSendViaEmail;
			}

			[DataMember]
			public bool Active
			{
				get;
				set;
			}

			[DataMember]
			public bool SendViaEmail
			{
				get;
				set;
			}

			public EnumAlertGroup AlertGroup
			{
				get
				{
					return EnumAlertGroup.AlertInfo;
				}
			}

			#endregion
		}

		#region Constructors

		public EngineMessageJobRestoreFinished()
		{
			// A new GUID is drawn for each instance, so every restore message gets its own ID
			// whatever its content.
			ID = Guid.NewGuid().ToString();
			Lmt = DateTime.Now;
			Created = DateTime.Now;
			// Until the full constructor replaces it, RestoreUnknown makes DetailedDescription
			// empty.
			RestoreType = EnumRestoreType.RestoreUnknown;
		}

		public EngineMessageJobRestoreFinished(IJob job, string strMailboxName, string strFolderName, Int64 nRestoredItemsCount, double nAverageSpeed, EnumRestoreType restoreType, TimeSpan lasted) 
			:this()
		{
			// Only job is checked; mailbox and folder names may be null, and string.Format renders
			// null as empty text.
			C2Common.Ensure.ParamNotNull(job, "job");

			JobName = job.DisplayName;
			JobType = job.TypeDisplayName;
			JobID = job.ID;
			MailboxName = strMailboxName;
			FolderName = strFolderName;
			RestoredItemsCount = nRestoredItemsCount;
			AverageSpeed = nAverageSpeed;
			RestoreType = restoreType;
			Lasted = lasted;
		}
		#endregion

		#region Properties

		#region Interface IEngineAlert

		[DataMember]
		public string ID
		{
			get;
			set;
		}

		[DataMember]
		public string JobID
		{
			get;
			set;
		}

		public double SortOrder
		{
			get
			{
				return 0.0;
			}
		}

		[DataMember]
		public DateTime Lmt { get; set; }

		[DataMember]
		public DateTime Created { get; set; }

		[DataMember]
		public TimeSpan Lasted { get; set; }

		public EnumAlertType AlertType
		{
			get
			{
				return EnumAlertType.OneTime;
			}
		}

		public EnumAlertGroup AlertGroup
		{
			get
			{
				return EnumAlertGroup.AlertInfo;
			}
		}

		public string ShortDescription
		{
			get
			{
				return string.Format("Restore job '{0}' finished", JobName);
			}
		}

		public string DetailedDescription
		{
			get
			{
				// Lmt serves as the finish time. Mailbox and folder restores name their target,
				// while item restores omit it and state the count first.
				switch (RestoreType)
				{
					case EnumRestoreType.RestoreMailbox:
						return string.Format("{0} job '{1}' has restored mailbox '{2}'. The job finished on {3} and lasted {4}. During that time {5} items were restored with an average speed of {6}.", JobType, JobName, MailboxName, Lmt, Lasted.ToStringRoundedToSeconds(), RestoredItemsCount, GetAverageSpeedString());

					case EnumRestoreType.RestoreFolder:
						return string.Format("{0} job '{1}' has restored folder '{2}'. The job finished on {3} and lasted {4}. During that time {5} items were restored with an average speed of {6}.", JobType, JobName, FolderName, Lmt, Lasted.ToStringRoundedToSeconds(), RestoredItemsCount, GetAverageSpeedString());

					case EnumRestoreType.RestoreItems:
						return string.Format("{0} job '{1}' has restored {2} items with an average speed of {3}. The job finished on {4} and lasted {5}.", JobType, JobName, RestoredItemsCount, GetAverageSpeedString(), Lmt, Lasted.ToStringRoundedToSeconds());

					default:
						return string.Empty;
				}
			}
		}

		[DataMember]
		public string JobType
		{
			get;
			set;
		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// AverageSpeed is cast to Int64, which truncates fractions (1536.9 becomes 1536), before
		/// C2Common.Bytes.FromBytes formats the value; '/s' is then appended.
		/// </summary>
		public string GetAverageSpeedString()
		{
			return string.Format("{0}/s", C2Common.Bytes.FromBytes((Int64)AverageSpeed).ToStringOneFractionalDigit());
		}
		#endregion

		#region Interface IEngineAlert

		#region Properties

		[DataMember]
		public string JobName
		{
			get;
			set;
		}

		[DataMember]
		public string MailboxName
		{
			get;
			set;
		}

		[DataMember]
		public string FolderName
		{
			get;
			set;
		}

		[DataMember]
		public long RestoredItemsCount
		{
			get;
			set;
		}

		[DataMember]
		public double AverageSpeed
		{
			get;
			set;
		}

		[DataMember]
		public EnumRestoreType RestoreType
		{
			get;
			set;
		}
		#endregion

		public bool Cumulative
		{
			get
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// RestoreMailbox has value 0 and is the enum's default, so a field that is never assigned
		/// reads as a mailbox restore. Both constructors assign a value explicitly.
		/// </summary>
		public enum EnumRestoreType
		{
			RestoreMailbox,
			RestoreFolder,
			RestoreItems,
			RestoreUnknown
		}
	}
}
