/*
 * Tracks the progress of one job cycle: counters that callers add to under a shared lock, start
 * and end times, and a throughput figure. Subclasses reuse m_syncRoot for their own counters.
 * ReportCycleEnd stamps the end time, and Tag is excluded from serialization.
 */
using System;
using System.Runtime.Serialization;
using IxroNia;
using IxroNia.SmartAssembly;

namespace Office365Backup.Common.Trace {
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class CCycleStats {
		[DataMember]
		public Int64 CycleNumber {
			get;
			set;
		}

		[DataMember]
		public String CurrentOperation {
			get;
			set;
		}

		[DataMember]
		public int MailboxesProcessed {
			get;
			set;
		}

		[DataMember]
		public Int64 ItemsProcessed {
			get;
			protected set;
		}

		[DataMember]
		public Int64 ItemsCopied {
			get;
			protected set;
		}

		[DataMember]
		public Int64 NoncriticalFailuresCount {
			get;
			protected set;
		}

		[DataMember]
		public Int64 BytesCopied {
			get;
			protected set;
		}

		[DataMember]
		public double Speed {
			get;
			protected set;
		}

		[DataMember]
		public DateTime TimeStart {
			get;
			set;
		}

		[DataMember]
		public DateTime TimeEnd {
			get;
			set;
		}

		[IgnoreDataMember]
		public Object Tag {
			get;
			set;
		}

		/// <summary>
		/// Protected so that subclasses guard their counters with the same lock, keeping related
		/// updates consistent with each other.
		/// </summary>
		protected Object m_syncRoot = new Object();

		public CCycleStats(Int64 iCycleNumber) {
			this.CycleNumber = iCycleNumber;
			this.CurrentOperation = String.Empty;
			this.TimeStart = DateTime.Now;
			this.MailboxesProcessed = 0;
			this.ItemsProcessed = 0;
			this.ItemsCopied = 0;
			this.BytesCopied = 0;
			this.Speed = 0;
		}

		public virtual void ReportCycleEnd() {
			this.TimeEnd = DateTime.Now;
		}

		/// <summary>
		/// The setters are protected, so outside code changes these counters only through these
		/// lock-guarded additions.
		/// </summary>
		public virtual void ReportItemsProcessed(Int64 iCount) {
			lock (m_syncRoot) {
				this.ItemsProcessed += iCount;
			}
		}

		public virtual void AddNoncriticalFailuresCount(Int64 iCount) {
			lock (m_syncRoot) {
				this.NoncriticalFailuresCount += iCount;
			}
		}

		public virtual void ReportItemsCopied(Int64 iCount, Int64 iSize) {
			lock (m_syncRoot) {
				this.ItemsCopied += iCount;
				this.BytesCopied += iSize;
				TimeSpan span = DateTime.Now - this.TimeStart;
				// Speed is the average bytes per second since TimeStart; for example, 10,000,000
				// bytes after 20 seconds gives 500,000.
				this.Speed = this.BytesCopied / span.TotalSeconds;
			}
		}
	}
}
