/*
 * Serializable snapshot of an archive storage: bytes used and available, device size, per-mailbox
 * sizes and job names. SwitchToFailedState records a failure by setting Failed and the message,
 * leaving the other figures as they were.
 */
using System.Runtime.Serialization;
using IxroNia;
using IxroNia.SmartAssembly;

namespace Office365Backup.Common.Stats {
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class CArchiveStats {
		[DataMember]
		public long BytesInStorage {
			get;
			set;
		}

		[DataMember]
		public long BytesAvailable {
			get;
			set;
		}

		[DataMember]
		public long DeviceSize {
			get;
			set;
		}

		[DataMember]
		public CArchiveMailboxSizeCollection MailboxSizes {
			get;
			set;
		}

		[DataMember]
		public string[] JobNames {
			get;
			set;
		}

		[DataMember]
		public bool Failed {
			get;
			set;
		}

		[DataMember]
		public string ErrorMessage {
			get;
			set;
		}
		

		public CArchiveStats() {
			Failed = false;
			MailboxSizes = new CArchiveMailboxSizeCollection();
		}

		/// <summary>
		/// Unlike the parameterless constructor, this stores mailboxSizes as given, so MailboxSizes
		/// is null if null is passed.
		/// </summary>
		public CArchiveStats(long iBytesInStorage, long iBytesAvailable, long iDeviceSize, CArchiveMailboxSizeCollection mailboxSizes, string[] jobNames) {
			Failed = false;
			BytesInStorage = iBytesInStorage;
			BytesAvailable = iBytesAvailable;
			DeviceSize = iDeviceSize;
			MailboxSizes = mailboxSizes;
			JobNames = jobNames;
		}

		public void SwitchToFailedState(string strErrorMessage)
		{
			Failed = true;
			ErrorMessage = strErrorMessage;
		}
	}
}
