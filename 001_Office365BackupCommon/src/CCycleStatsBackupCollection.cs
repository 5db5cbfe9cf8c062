/*
 * Sorts a list of per-cycle backup statistics by the column a caller selects. SortByProperty maps
 * each enum value to one dedicated method, and each of those re-sorts m_data in place with a
 * lambda that swaps its two arguments for descending order instead of negating the result. The
 * job-time column is not stored; it is derived per entry as TimeEnd minus TimeStart at comparison
 * time. Each call replaces the previous order entirely, so only the last requested column
 * determines the result.
 */
using System;
using System.Collections.Generic;
using Office365Backup.Common.Trace;

namespace Office365Backup.Common
{
	public class CCycleStatsBackupCollection : CCollectionT<CCycleStatsBackup>
	{

        public CCycleStatsBackupCollection() { }
        public CCycleStatsBackupCollection(IEnumerable<CCycleStatsBackup> items) : base(items) { }

        /// <summary>
        /// Each value is dispatched by SortByProperty; ItemsProccessed maps to
        /// SortByItemsProcessed.
        /// </summary>
        public enum EnumBackupStatsSortProperty
        {
            CycleNumber,
            TimeStart,
            TimeEnd,
            MailboxesProcessed,
            ItemsProccessed,
            ItemsCopied,
            Bytes,
            Speed,
            JobTime
        }

        public void SortByProperty(EnumBackupStatsSortProperty sortProperty, bool bAscending)
        {
            // A value missing from these cases matches nothing and leaves the current order
            // unchanged.
            switch (sortProperty)
            {
                case EnumBackupStatsSortProperty.CycleNumber:
                    SortByCycleNumber(bAscending);
                    break;
                case EnumBackupStatsSortProperty.TimeStart:
                    SortByTimeStart(bAscending);
                    break;
                case EnumBackupStatsSortProperty.TimeEnd:
                    SortByTimeEnd(bAscending);
                    break;
                case EnumBackupStatsSortProperty.MailboxesProcessed:
                    SortByMailboxesProcessed(bAscending);
                    break;
                case EnumBackupStatsSortProperty.ItemsProccessed:
                    SortByItemsProcessed(bAscending);
                    break;
                case EnumBackupStatsSortProperty.ItemsCopied:
                    SortByItemsCopied(bAscending);
                    break;
                case EnumBackupStatsSortProperty.Bytes:
                    SortByBytes(bAscending);
                    break;
                case EnumBackupStatsSortProperty.Speed:
                    SortBySpeed(bAscending);
                    break;
                case EnumBackupStatsSortProperty.JobTime:
                    SortByTime(bAscending);
                    break;
            }
        }

        public void SortByCycleNumber(bool bAscending)
        {
            // Ascending puts the lowest cycle number first; descending reverses the arguments.
            m_data.Sort((stat1, stat2) => bAscending ? stat1.CycleNumber.CompareTo(stat2.CycleNumber) : stat2.CycleNumber.CompareTo(stat1.CycleNumber));
        }

        public void SortByTimeStart(bool bAscending)
        {
            // List.Sort is not stable, so cycles with equal start times may be reordered relative
            // to each other.
            m_data.Sort((stat1, stat2) => bAscending ? stat1.TimeStart.CompareTo(stat2.TimeStart) : stat2.TimeStart.CompareTo(stat1.TimeStart));
        }

		public void SortByTimeEnd(bool bAscending)
		{
			m_data.Sort((stat1, stat2) => bAscending ? stat1.TimeEnd.CompareTo(stat2.TimeEnd) : stat2.TimeEnd.CompareTo(stat1.TimeEnd));
		}

       public void SortByMailboxesProcessed(bool bAscending)
	   {
		   m_data.Sort((stat1, stat2) => bAscending ? stat1.MailboxesProcessed.CompareTo(stat2.MailboxesProcessed) : stat2.MailboxesProcessed.CompareTo(stat1.MailboxesProcessed));
	   }
            
        public void SortByItemsProcessed(bool bAscending)
        {
			// Items processed and items copied are separate columns, so a cycle can rank
			// differently under each.
			m_data.Sort((stat1, stat2) => bAscending ? stat1.ItemsProcessed.CompareTo(stat2.ItemsProcessed) : stat2.ItemsProcessed.CompareTo(stat1.ItemsProcessed));
        }

        public void SortByItemsCopied(bool bAscending)
        {
			m_data.Sort((stat1, stat2) => bAscending ? stat1.ItemsCopied.CompareTo(stat2.ItemsCopied) : stat2.ItemsCopied.CompareTo(stat1.ItemsCopied));
        }

        public void SortByBytes(bool bAscending)
        {
			m_data.Sort((stat1, stat2) => bAscending ? stat1.BytesCopied.CompareTo(stat2.BytesCopied) : stat2.BytesCopied.CompareTo(stat1.BytesCopied));
        }

        public void SortBySpeed(bool bAscending)
        {
			// Speed is read as stored and compared with its own CompareTo.
			m_data.Sort((stat1, stat2) => bAscending ? stat1.Speed.CompareTo(stat2.Speed) : stat2.Speed.CompareTo(stat1.Speed));
        }

        public void SortByTime(bool bAscending)
        {
            // Durations are recomputed on every comparison; a cycle running from 09:00 to 09:45
            // gives 45 minutes and sorts after a 20-minute cycle when ascending.
            m_data.Sort((stat1, stat2) =>
            {
                // If TimeEnd precedes TimeStart the span is negative and sorts below every
                // zero-length cycle when ascending.
                TimeSpan span1 = stat1.TimeEnd - stat1.TimeStart;
                TimeSpan span2 = stat2.TimeEnd - stat2.TimeStart;
                return bAscending ? span1.CompareTo(span2) : span2.CompareTo(span1);
            });
        }
	}
}
