/*
 * Describes storage locations and keeps them in a serializable list. A CStorageDesc is read-only
 * after construction except for its display name, which SetDisplayName can change.
 * CStorageDescCollection wraps a List that allows duplicates and keeps insertion order until Sort
 * is called. It offers lookup by ID, index access and enumeration, and its Add method is what the
 * collection data contract uses to rebuild it on deserialization.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Office365Backup.Common.Settings
{
   [DataContract(Namespace = Constants.ServiceNamespace, Name = "StorageDesc")]
   public class CStorageDesc
   {
      [DataMember]
      public string ID { get; private set; }
      [DataMember]
      public string DisplayName { get; private set; }
      [DataMember]
      public string ConfigData { get; private set; }
      [DataMember]
      public bool PasswordProtected { get; private set; }
      [DataMember]
      public string PasswordHash { get; private set; }
      [DataMember]
      public CStorageRetentionSettings RetentionSettings { get; private set; }

      public CStorageDesc(String strID, String strDisplayName, String strConfigData, bool bIsPasswordProtected, string strPasswordHash, CStorageRetentionSettings retentionSettings)
      {
         this.ID = strID;
         this.DisplayName = strDisplayName;
         this.ConfigData = strConfigData;
         this.PasswordProtected = bIsPasswordProtected;
         this.PasswordHash = strPasswordHash;
         this.RetentionSettings = retentionSettings;
      }

	   public void SetDisplayName(string strDisplayName)
	   {
		   DisplayName = strDisplayName;
	   }
   }

   [CollectionDataContract(Namespace = Constants.ServiceNamespace, Name = "StorageDescCollection")]
   public class CStorageDescCollection : IEnumerable<CStorageDesc>
   {
      private List<CStorageDesc> m_data = new List<CStorageDesc>();

      public CStorageDescCollection(){	   }

      public CStorageDescCollection(IEnumerable<CStorageDesc> items)
      {
         m_data.AddRange(items);
      }

      public int Count
      {
         get
         {
            return m_data.Count;
         }
      }

      public void Add(CStorageDesc item)
      {
         m_data.Add(item);
      }

      public void Remove(CStorageDesc item)
      {
         // Removes only the first match by default equality, which here is reference equality
         // because the class does not override Equals.
         m_data.Remove(item);
      }

      public CStorageDesc FindItem(String strID)
      {
         // Returns null when no ID matches, and the earliest entry wins when IDs repeat. IDs
         // compare with ordinal, case-sensitive equality.
         return m_data.FirstOrDefault(x => x.ID == strID);
      }

      public void Sort()
      {
         // Orders by display name ignoring case, so "alpha" comes before "Beta". List.Sort is
         // unstable, so entries with equal names may swap places.
         m_data.Sort((a1, a2) => { return String.Compare(a1.DisplayName, a2.DisplayName, StringComparison.OrdinalIgnoreCase); });
      }

      public CStorageDesc this[int iIndex]
      {
         get
         {
            return m_data[iIndex];
         }
      }

      public IEnumerator<CStorageDesc> GetEnumerator()
      {
         return m_data.GetEnumerator();
      }

      System.Collections.IEnumerator IEnumerable.GetEnumerator()
      {
         return m_data.GetEnumerator();
      }
   }
}
