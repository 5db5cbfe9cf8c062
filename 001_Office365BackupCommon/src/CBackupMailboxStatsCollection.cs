/*
 * Holds per-mailbox backup stats and sorts them by a chosen column while keeping the
 * public-folders root entry pinned at the top. SortByProperty first swaps that entry into index 0,
 * then sorts only the remaining range with a comparer built for the requested column and
 * direction. The comparer treats entries without Stats as the lowest values: the state column
 * sorts on whether Stats is null, times and durations fall back to their minimum, and counts fall
 * back to zero.
 */
using System;
using System.Collections.Generic;
using Office365Backup.Common.Stats;

namespace Office365Backup.Common
{
	public class CBackupMailboxStatsCollection : CCollectionT<CBackupMailboxStats>
	{
        public CBackupMailboxStatsCollection() { }
        public CBackupMailboxStatsCollection(IEnumerable<CBackupMailboxStats> items) : base(items) { }
        /// <summary>
        /// Each value selects one comparison in CBackupMailboxStatsComparer.Compare.
        /// </summary>
        public enum EnumMailboxesStatsSortProperty
        {
            MailboxName,
            EmailAddress,
            State,
            LastBackupTime,
            FolderCount,
            ItemCount,
            LastBackupDuration,
            ItemsDownloaded,
            DataDownloaded
        }

		/// <summary>
		/// Descending order is produced by swapping the two arguments rather than negating a
		/// result.
		/// </summary>
		class  CBackupMailboxStatsComparer : IComparer<CBackupMailboxStats>
		{
            bool m_bAscending = true;
            EnumMailboxesStatsSortProperty m_sortProp = EnumMailboxesStatsSortProperty.MailboxName;
            public CBackupMailboxStatsComparer(bool bAscending, EnumMailboxesStatsSortProperty sortProperty)
            {
                m_bAscending = bAscending;
                m_sortProp = sortProperty;
            }

            /// <summary>
            /// Any value not listed falls back to ordering by mailbox name.
            /// </summary>
            public int Compare(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                switch (m_sortProp)
                {
                    case EnumMailboxesStatsSortProperty.MailboxName:
                        return CompareByMailboxName(x, y);
                    case EnumMailboxesStatsSortProperty.EmailAddress:
                        return CompareByEmailAddress(x, y);
                    case EnumMailboxesStatsSortProperty.State:
                        return CompareByState(x, y);
                    case EnumMailboxesStatsSortProperty.LastBackupTime:
                        return CompareByLastBackupTime(x, y);
                    case EnumMailboxesStatsSortProperty.FolderCount:
                        return CompareByFolderCount(x, y);
                    case EnumMailboxesStatsSortProperty.ItemCount:
                        return CompareByItemCount(x, y);
                    case EnumMailboxesStatsSortProperty.LastBackupDuration:
                        return CompareByLastBackupDuration(x, y);
                    case EnumMailboxesStatsSortProperty.ItemsDownloaded:
                        return CompareByItemsDownloaded(x, y);
                    case EnumMailboxesStatsSortProperty.DataDownloaded:
                        return CompareByDataDownloaded(x, y);
                    default:
                        return CompareByMailboxName(x, y);
                }
            }

            int CompareByMailboxName(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                // Ordinal comparison works on character codes, so it is case-sensitive: ascending,
                // "Zed" sorts before "adam" because 'Z' is 90 and 'a' is 97.
                return m_bAscending ? String.CompareOrdinal(x.Mailbox.Name, y.Mailbox.Name) : String.CompareOrdinal(y.Mailbox.Name, x.Mailbox.Name);
            }

            int CompareByEmailAddress(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                return m_bAscending ? String.CompareOrdinal(x.Mailbox.EmailAddress, y.Mailbox.EmailAddress) : String.CompareOrdinal(y.Mailbox.EmailAddress, x.Mailbox.EmailAddress);
            }

            int CompareByState(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                bool t1, t2;
                t1 = x.Stats == null;
                t2 = y.Stats == null;
                // false sorts before true, so ascending places mailboxes that have Stats first and
                // those without Stats last.
                return m_bAscending ? t1.CompareTo(t2) : t2.CompareTo(t1);
            }

            int CompareByLastBackupTime(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                DateTime t1, t2;
                // A missing Stats counts as the earliest possible time, so such mailboxes come
                // first when ascending.
                t1 = x.Stats == null ? DateTime.MinValue : x.Stats.LastBackupTime;
                t2 = y.Stats == null ? DateTime.MinValue : y.Stats.LastBackupTime;
                return m_bAscending ? t1.CompareTo(t2) : t2.CompareTo(t1);
            }

            int CompareByFolderCount(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                int t1, t2;
                t1 = x.Stats == null ? 0 : x.Stats.FolderCount;
                t2 = y.Stats == null ? 0 : y.Stats.FolderCount;
                return m_bAscending ? t1.CompareTo(t2) : t2.CompareTo(t1);
            }

            int CompareByItemCount(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                int t1, t2;
                t1 = x.Stats == null ? 0 : x.Stats.ItemCount;
                t2 = y.Stats == null ? 0 : y.Stats.ItemCount;
                return m_bAscending ? t1.CompareTo(t2) : t2.CompareTo(t1);
            }

            int CompareByLastBackupDuration(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                TimeSpan t1, t2;
                // TimeSpan.MinValue is below every real duration, including zero, so entries
                // without Stats sort below a zero-length backup.
                t1 = x.Stats == null ? TimeSpan.MinValue : x.Stats.LastBackupDuration;
                t2 = y.Stats == null ? TimeSpan.MinValue : y.Stats.LastBackupDuration;
                return m_bAscending ? t1.CompareTo(t2) : t2.CompareTo(t1);
            }

            int CompareByItemsDownloaded(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                long t1, t2;
                // The items-downloaded column orders by the item total of the last backup.
                t1 = x.Stats == null ? 0 : x.Stats.LastBackupTotalItems;
                t2 = y.Stats == null ? 0 : y.Stats.LastBackupTotalItems;
                return m_bAscending ? t1.CompareTo(t2) : t2.CompareTo(t1);
            }

            int CompareByDataDownloaded(CBackupMailboxStats x, CBackupMailboxStats y)
            {
                long t1, t2;
                // The data-downloaded column orders by the byte total of the last backup.
                t1 = x.Stats == null ? 0 : x.Stats.LastBackupTotalBytes;
                t2 = y.Stats == null ? 0 : y.Stats.LastBackupTotalBytes;
                return m_bAscending ? t1.CompareTo(t2) : t2.CompareTo(t1);
            }
        }


        public void SortByProperty(EnumMailboxesStatsSortProperty sortProperty, bool bAscending)
        {
            int index = 0;
            //we don't want to sort public folders
            int pfsIndex = m_data.FindIndex(x => x.Mailbox.IsPublicFoldersRoot);
            // FindIndex returns -1 when no entry is the root, in which case the whole list is
            // sorted from index 0.
            if (pfsIndex > -1)
            {
                index = 1;
                // Example: with the root at index 3, entries 0 and 3 swap; the former first entry
                // then takes part in the sort of positions 1 onward. Only the first root found is
                // pinned.
                if (pfsIndex > 0)
                {
                    CBackupMailboxStats tmp = m_data[pfsIndex];
                    m_data[pfsIndex] = m_data[0];
                    m_data[0] = tmp;
                }
            }
            // Sorts Count - index entries starting at index; on an empty list this is Sort(0, 0,
            // ...) and does nothing. List.Sort is not stable, so entries that compare equal may
            // change relative order.
            m_data.Sort(index, m_data.Count - index, new CBackupMailboxStatsComparer(bAscending, sortProperty));
        }
	}
}
