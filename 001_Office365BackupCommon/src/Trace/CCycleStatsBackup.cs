/*
 * Tracks the progress of a backup cycle on top of the base cycle statistics. Copied item counts,
 * speed, scanned items and affected mailboxes are also passed on to a shared state-collector
 * object. Counter updates take the base class's m_syncRoot lock. A new object starts Active, and
 * ReportCycleEnd clears that flag after the base method has run.
 */
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Trace
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CCycleStatsBackup : CCycleStats
	{
        [DataMember]
		public bool Active { get; set; }

        [DataMember]
		public int MailboxesTotal { get; set; }

        [DataMember]
		public long ItemsProcessedByFolder { get; set; }

        [DataMember]
		public string CurrentMailboxName { get; set; }

		[DataMember]
		public long CurrentMailboxItemsProcessed { get; set; }

		[DataMember]
		public long CurrentMailboxItemsTotal { get; set; }
        
		/// <summary>
		/// Every forwarding method calls this object, so it has to be non-null.
		/// </summary>
		private CBackupJobStateCollectors m_stateCollectors;

		public CCycleStatsBackup(long iCycleNumber, CBackupJobStateCollectors stateCollectors) : base(iCycleNumber)
		{
			Active = true;
			m_stateCollectors = stateCollectors;
		} 

		public override void ReportCycleEnd()
		{
			base.ReportCycleEnd();
			Active = false;
		}


		/// <summary>
		/// Adds to the totals instead of replacing them. Only the item count, not the size, goes to
		/// the collectors, inside the same lock.
		/// </summary>
		public override void ReportItemsCopied(long iCount, long iSize)
		{
			lock (m_syncRoot)
			{
				ItemsCopied += iCount;
				BytesCopied += iSize;

				m_stateCollectors.AddCopiedItems(iCount);
			}
		}

		public void ReportSpeed(double dSpeed)
		{
			lock (m_syncRoot)
			{
				Speed = dSpeed;

				m_stateCollectors.UpdateAverageSpeed(dSpeed);

			}
		}

		public void ReportCurrentMailboxProgress(long iItemsProcessed, long iItemsTotal)
		{
			lock (m_syncRoot)
			{
				CurrentMailboxItemsProcessed = iItemsProcessed;
				CurrentMailboxItemsTotal = iItemsTotal;
			}
		}

		/// <summary>
		/// ItemsProcessed is overwritten with the running per-folder sum, so folders with 30 and 12
		/// items give 42.
		/// </summary>
		public void ReportFolderProcessed(long iFolderTotalItems)
		{
			lock (m_syncRoot)
			{
                ItemsProcessedByFolder += iFolderTotalItems;
				ItemsProcessed = ItemsProcessedByFolder;
			}
		}

		/// <summary>
		/// Runs without taking m_syncRoot, unlike the other report methods.
		/// </summary>
		public void ReportMailboxesAffected(string strMailboxName)
		{
			m_stateCollectors.AddAffectedMailboxes(strMailboxName);
		}

		public override void ReportItemsProcessed(long iCount)
		{
			// The base method updates the counters first, and then the same count goes to the
			// collectors as scanned items.
			base.ReportItemsProcessed(iCount);
			m_stateCollectors.AddScannedItems(iCount);
		}
	}
}
