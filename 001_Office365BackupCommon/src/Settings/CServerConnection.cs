/*
 * Defines a named Exchange connection entry with a string ID and its connection settings. A
 * list-backed collection of these entries serializes as a plain list and finds entries by ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ER.Shared.Settings;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Microsoft.Exchange.WebServices.Data;

using Office365Backup.Common.Settings;
using Office365Backup.Common.Properties;
using C2WinUI;
using C2EWS;

namespace Office365Backup.Common.Settings
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CServerConnection
	{
        [DataMember]
		public string ID { get; set; }
		
        [DataMember]
		public string DisplayName { get; set; }
		
        [DataMember]
		public CSettingsExchangeConnection Settings { get; set; }

		/// <summary>
		/// Leaves ID null. Only the two-argument constructor assigns a new GUID string.
		/// </summary>
		public CServerConnection()
		{
			
		}

        public CServerConnection(string strDisplayName, CSettingsExchangeConnection settings)
		{
			ID = Guid.NewGuid().ToString();
		
			this.DisplayName = strDisplayName;
			this.Settings = settings;
		}

		public override string ToString()
		{
			return this.DisplayName;
		}
	}
	
    [CollectionDataContract(Namespace = "http://www.backupvendor.example")]
	public class CServerConnectionCollection : IEnumerable<CServerConnection>
	{
		private List<CServerConnection> m_data = new List<CServerConnection>();
		
		public CServerConnectionCollection()
		{
		}
		
		public int Count
		{
			get
			{
				return this.m_data.Count;
			}
		}
		
		public void Add(CServerConnection item)
		{
			this.m_data.Add(item);
		}
		
		/// <summary>
		/// Removes only the first matching entry. The class does not override Equals, so matching
		/// is by reference.
		/// </summary>
		public void Remove(CServerConnection item)
		{
			this.m_data.Remove(item);
		}
		
		/// <summary>
		/// Matches ID with a case-sensitive ordinal comparison. Returns null when nothing matches
		/// or the collection is empty.
		/// </summary>
		public CServerConnection Find(string strID)
		{
            return this.m_data.FirstOrDefault(x => 0 == string.CompareOrdinal(strID, x.ID));
		}
		
		public CServerConnection this[int iIndex]
		{
			get
			{
				return this.m_data[iIndex];
			}
		}

        public IEnumerator<CServerConnection> GetEnumerator()
        {
            return this.m_data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_data.GetEnumerator();
        }
	}
}
