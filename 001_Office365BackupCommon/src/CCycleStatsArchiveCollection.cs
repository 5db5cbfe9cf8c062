/*
 * Sorts a list of archive cycle statistics by the column a caller selects. SortByProperty maps
 * each enum value to one dedicated method, and each of those re-sorts m_data in place with a
 * lambda that swaps its two arguments to get descending order. The job-time column has no stored
 * field; it is computed per entry as TimeEnd minus TimeStart. Paths compare ordinally and the
 * remaining columns use their types' own CompareTo.
 */
using System;
using System.Collections.Generic;
using Office365Backup.Common.Trace;

namespace Office365Backup.Common
{
	public class CCycleStatsArchiveCollection : CCollectionT<CCycleStatsArchive>
	{

        public CCycleStatsArchiveCollection() { }
        public CCycleStatsArchiveCollection(IEnumerable<CCycleStatsArchive> items) : base(items) { }

        public enum EnumArchiveStatsSortProperty
        {
            ArchivePath,
            TimeStart,
            TimeEnd,
            JobTime,
            MailboxesProcessed,
            ItemsCopied,
            Bytes,
            Speed
        }

        public void SortByProperty(EnumArchiveStatsSortProperty sortProperty, bool bAscending)
        {
            // A value missing from these cases matches nothing and leaves the current order
            // unchanged.
            switch (sortProperty)
            {
                case EnumArchiveStatsSortProperty.ArchivePath:
                    SortByArchivePatch(bAscending);
                    break;
                case EnumArchiveStatsSortProperty.TimeStart:
                    SortByTimeStart(bAscending);
                    break;
                case EnumArchiveStatsSortProperty.TimeEnd:
                    SortByTimeEnd(bAscending);
                    break;
                case EnumArchiveStatsSortProperty.JobTime:
                    SortByTime(bAscending);
                    break;
                case EnumArchiveStatsSortProperty.MailboxesProcessed:
                    SortByMailboxesProcessed(bAscending);
                    break;
                case EnumArchiveStatsSortProperty.ItemsCopied:
                    SortByItemsCopied(bAscending);
                    break;
                case EnumArchiveStatsSortProperty.Bytes:
                    SortByBytes(bAscending);
                    break;
                case EnumArchiveStatsSortProperty.Speed:
                    SortBySpeed(bAscending);
                    break;
            }
        }

        public void SortByArchivePatch(bool bAscending)
        {
			// Ordinal comparison is case-sensitive by character code, so "Z" paths come before "a"
			// paths when ascending.
			m_data.Sort((stat1, stat2) => bAscending ? String.CompareOrdinal(stat1.ArchivePath, stat2.ArchivePath) : String.CompareOrdinal(stat2.ArchivePath, stat1.ArchivePath));
        }

        public void SortByTimeStart(bool bAscending)
        {
			// List.Sort is not stable, so entries with equal start times may end up in any
			// relative order.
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
			m_data.Sort((stat1, stat2) => bAscending ? stat1.Speed.CompareTo(stat2.Speed) : stat2.Speed.CompareTo(stat1.Speed));
        }

        public void SortByTime(bool bAscending)
        {
            // Durations are recomputed on every comparison; an entry running from 10:00 to 10:30
            // gives 30 minutes and sorts before a one-hour entry when ascending.
            m_data.Sort((stat1, stat2) =>
            {
                // If TimeEnd precedes TimeStart the span is negative and sorts below every
                // zero-length entry when ascending.
                TimeSpan span1 = stat1.TimeEnd - stat1.TimeStart;
                TimeSpan span2 = stat2.TimeEnd - stat2.TimeStart;
                return bAscending ? span1.CompareTo(span2) : span2.CompareTo(span1);
            });
        }
	}
}
