/*
 * Cycle statistics for archive imports, adding mailbox and folder progress, a failed-item counter
 * and an Active flag to the base counters. Active is true from construction until ReportCycleEnd,
 * which first lets the base stamp the end time. The locked methods share the base lock with the
 * inherited counters.
 */
using System;
using System.Runtime.Serialization;
using IxroNia.SmartAssembly;

namespace Office365Backup.Common.Trace {
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class CCycleStatsImportArchive : CCycleStats {
		/// <summary>
		/// Is the operation still in progress?
		/// </summary>
		[DataMember]
		public bool Active {
			get;
			set;
		}

		[DataMember]
		public int MailboxesTotal {
			get;
			set;
		}

		[DataMember]
		public String CurrentMailboxName {
			get;
			set;
		}

		[DataMember]
		public Int64 CurrentMailboxItemsProcessed {
			get;
			protected set;
		}

		[DataMember]
		public Int64 CurrentMailboxItemsTotal {
			get;
			protected set;
		}

		[DataMember]
		public Int64 CurrentMailboxFoldersTotal {
			get;
			set;
		}

		[DataMember]
		public Int64 CurrentMailboxFoldersProcessed {
			get;
			set;
		}

		[DataMember]
		public String CurrentFolderName {
			get;
			set;
		}

		[DataMember]
		public Int64 CurrentFolderItemsProcessed {
			get;
			protected set;
		}

		[DataMember]
		public Int64 CurrentFolderItemsTotal {
			get;
			protected set;
		}

		[DataMember]
		public Int64 ItemsFailed {
			get;
			protected set;
		}


		public CCycleStatsImportArchive(Int64 iCycleNumber) : base(iCycleNumber)
		{
			this.Active = true;
		}

		public override void ReportCycleEnd()
		{
			base.ReportCycleEnd();
			this.Active = false;
		}

		/// <summary>
		/// Accumulates each call's count, so passing running totals instead of increments would
		/// double-count.
		/// </summary>
		public void ReportItemsFailed(Int64 iCount)
		{
			lock (m_syncRoot)
			{
				this.ItemsFailed += iCount;
			}
		}

		/// <summary>
		/// Replaces both values together under the lock; reporting 40 of 100 and then 60 of 100
		/// leaves 60 and 100.
		/// </summary>
		public void ReportCurrentMailboxProgress(Int64 iItemsProcessed, Int64 iItemsTotal)
		{
			lock (m_syncRoot)
			{
				this.CurrentMailboxItemsProcessed = iItemsProcessed;
				this.CurrentMailboxItemsTotal = iItemsTotal;
			}
		}

		public void ReportCurrentFolderProgress(Int64 iItemsProcessed, Int64 iItemsTotal)
		{
			lock (m_syncRoot)
			{
				this.CurrentFolderItemsProcessed = iItemsProcessed;
				this.CurrentFolderItemsTotal = iItemsTotal;
			}
		}
	}
}
