/*
 * Keeps mailboxes in one ordered list behind a collection data contract, so it serializes as a
 * plain list. Callers add entries, look them up or remove them by email address or index, and can
 * reorder the list in place by name or by address.
 */
using Office365Backup.Common.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Office365Backup.Common
{
    [CollectionDataContract(Namespace = "http://www.backupvendor.example")]
	public class CMailboxCollection : IEnumerable<CMailbox>
	{
		private List<CMailbox>	m_data = new List<CMailbox>();
		
		public CMailboxCollection()
		{
		}
		
		public void Add(CMailbox item)
		{
			m_data.Add(item);
		}
		
		public void AddRange(IEnumerable<CMailbox> items)
		{
			m_data.AddRange(items);
		}
		
		public CMailbox this[int iIndex]
		{
			get
			{
				return m_data[iIndex];
			}
		}
		
		public IEnumerator<CMailbox> GetEnumerator()
		{
		    return m_data.GetEnumerator();
		}

	    IEnumerator IEnumerable.GetEnumerator()
		{
		    return m_data.GetEnumerator();
		}

	    /// <summary>
	    /// Returns the first mailbox whose EmailAddress is exactly equal to the argument, comparing
	    /// case by case, or null when none matches.
	    /// </summary>
	    public CMailbox Find(string strEmailAddress)
		{
			return m_data.Find(x => 
			{
				return x.EmailAddress == strEmailAddress;
			});
		}
		
		/// <summary>
		/// Removes every entry with that exact address, not just the first one. When nothing
		/// matches, the list is left unchanged.
		/// </summary>
		public void Remove(string strEmailAddress)
		{
			m_data.RemoveAll(x => 
			{
				return x.EmailAddress == strEmailAddress;
			});
		}
		
		public void RemoveAt(int index)
		{
			m_data.RemoveAt(index);
		}
		
		/// <summary>
		/// Ordinal comparison sorts by character code, so 'Zed' comes before 'adam'. Descending
		/// order swaps the arguments. List.Sort is not stable, so mailboxes with equal names may
		/// change their relative order.
		/// </summary>
		public void SortByName(bool ascending)
		{
			m_data.Sort(delegate(CMailbox m1, CMailbox m2) 
				{
					return ascending ? 
						String.CompareOrdinal(m1.Name, m2.Name) : 
						String.CompareOrdinal(m2.Name, m1.Name); 
				});
		}
		
		public void SortByEmail(bool ascending)
		{
			m_data.Sort(delegate(CMailbox m1, CMailbox m2) 
				{
					return ascending ? 
						String.CompareOrdinal(m1.EmailAddress, m2.EmailAddress) : 
						String.CompareOrdinal(m2.EmailAddress, m1.EmailAddress); 
				});
		}
		
		public int Count
		{
			get
			{
				return m_data.Count;
			}
		}
	}
}
