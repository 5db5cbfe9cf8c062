/*
 * Serializable ordered list of entry ID strings, built from a sequence or added one at a time.
 * Duplicates and null values are kept as given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Settings
{
    [CollectionDataContract(Namespace = "http://www.backupvendor.example")]
	public class EntryIDsCollection : IEnumerable<string>
	{
		private List<string> m_data = new List<string>();
		
		public EntryIDsCollection()
		{
		}
	
		public EntryIDsCollection(IEnumerable<string> listEntryIDs)
		{
			m_data.AddRange(listEntryIDs);
		}

		public void Add(string strEntryID)
		{
			m_data.Add(strEntryID);
		}
		
		/// <summary>
		/// Count can never be negative, so this is true exactly when Count is zero.
		/// </summary>
		public bool Empty
		{
			get
			{
				return m_data.Count <= 0;
			}
		}
		
		public int Count
		{
			get
			{
				return m_data.Count;
			}
		}

        public IEnumerator<string> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }
	}
}
