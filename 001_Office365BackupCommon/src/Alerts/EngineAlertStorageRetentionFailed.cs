/*
 * Builds a one-time error alert that records, per mailbox of one storage, the items whose deletion
 * under the retention policy failed. Update merges each new batch of failed items into the nested
 * StorageInfo, MailboxInfo and ItemInfo tree. It creates nodes on first use, keeps at most 1000
 * items per mailbox and counts the overflow in ItemsMore. GetAlertDifferents keeps only the
 * mailboxes and items of one alert that another alert lacks, matching items by subject and error.
 * The description properties render the tree as text, and the ID is derived from the storage name,
 * so alerts for one storage share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Office365Backup.Common.Alerts
{
	/// <summary>
	/// Class is used to notify user that some items in storage couldn't deleted according to the defined retention policy.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class EngineAlertStorageRetentionFailed : IEngineAlert
	{
		/// <summary>
		/// Per-alert-type switches: the parameterless constructor defaults to active and not sent
		/// by email, and AlertGroup is fixed rather than stored, since it carries no DataMember.
		/// </summary>
		[DataContract(Namespace = "http://www.calnelia.com")]
		public class Settings : IEngineAlertSettings
		{
			#region Interface IEngineAlertSettings

			public Settings()
			{
				Active = true;
				SendViaEmail = false;
			}

			public Settings(bool bActive, bool bSendViaEmail)
			{
				Active = bActive;
				SendViaEmail = bSendViaEmail;
			}

			[DataMember]
			public bool Active
			{
				get;
				set;
			}

			[DataMember]
			public bool SendViaEmail
			{
				get;
				set;
			}

			public EnumAlertGroup AlertGroup
			{
				get
				{
					return EnumAlertGroup.AlertError;
				}
			}

			#endregion
		}

		#region Interface IEngineAlert

		/// <summary>
		/// Derived on every read from the storage name, so two alerts for the same storage get the
		/// same ID; with no StorageInformation it falls back to 'Unknown'.
		/// </summary>
		public string ID
		{
			get
			{
				return MakeID(StorageInformation != null ? StorageInformation.StorageName : "Unknown");
			}
		}

		[DataMember]
		public string JobID 
		{
			get;
			set;
		}

		
		public static string CommonID
		{
			get
			{
				return "ID_EngineAlertStorageRetentionFailed_";
			}
		}

		
		/// <summary>
		/// Prefixes the storage name with CommonID: for storage 'S1' the result is
		/// 'ID_EngineAlertStorageRetentionFailed_S1'. Being static, it builds the same ID as the
		/// instance property from a name alone.
		/// </summary>
		public static string MakeID(string strStorageName)
		{
			return string.Format("{0}{1}", CommonID, strStorageName);
		}

		public double SortOrder
		{
			get
			{
				return 0.0;
			}
		}

		public EnumAlertGroup AlertGroup
		{
			get
			{
				return EnumAlertGroup.AlertError;
			}
		}
		#endregion

		#region Storage info
		/// <summary>
		/// Root of the failure tree: one storage holding a list of per-mailbox records. Both
		/// constructors create the list, so lookups and Update can add to it without a null check;
		/// the parameterless one leaves StorageName null.
		/// </summary>
		[DataContract(Namespace = "http://www.calnelia.com")]
		public class StorageInfo
		{
			[DataMember]
			public string StorageName { get; set; }

			[DataMember]
			public List<MailboxInfo> MailboxesInfo { get; set; }

			#region Constructors

			public StorageInfo()
			{
				MailboxesInfo = new List<MailboxInfo>();
			}

			public StorageInfo(string strStorageName)
			{
				StorageName = strStorageName;
				MailboxesInfo = new List<MailboxInfo>();
			}
			#endregion

			#region Methods

			/// <summary>
			/// Returns the first mailbox whose name equals the argument by case-sensitive ordinal
			/// comparison, or null when none matches.
			/// </summary>
			public MailboxInfo FindMailboxInfoByName(string strNameSmpt)
			{
				return MailboxesInfo.FirstOrDefault(x => x.FailedMailboxName.Equals(strNameSmpt));
			}

			/// <summary>
			/// Compare two StorageInfo objects.
			/// </summary>
			/// <param name="storageInfo">Compared object</param>
			/// <returns>True if objects are equal, otherwise returns false.</returns>
			public bool Equals(StorageInfo storageInfo)
			{
				if (Object.ReferenceEquals(storageInfo, null))
				{
					return false;
				}

				if (Object.ReferenceEquals(this, storageInfo))
				{
					return true;
				}

				// StorageName is dereferenced here, so this comparison needs it to be non-null on
				// this instance.
				if (!this.StorageName.Equals(storageInfo.StorageName))
				{
					return false;
				}

				if (this.MailboxesInfo.Count != storageInfo.MailboxesInfo.Count)
				{
					return false;
				}

				// Mailbox names are unique, so with equal counts each mailbox here must match one there.
				foreach (var itemMailboxInfo in this.MailboxesInfo)
				{
					var mailboxInfo = storageInfo.FindMailboxInfoByName(itemMailboxInfo.FailedMailboxName);
					if (mailboxInfo == null || !mailboxInfo.Equals(itemMailboxInfo))
					{
						return false;
					}
				}

				return true;
			}
			#endregion

			#region Mailbox info
			/// <summary>
			/// Failures recorded for one mailbox: up to 1000 ItemInfo entries kept by Update in
			/// arrival order, oldest first, plus ItemsMore, the number of failures dropped beyond
			/// that limit.
			/// </summary>
			[DataContract(Namespace = "http://www.calnelia.com")]
			public class MailboxInfo
			{
				[DataMember]
				public List<ItemInfo> FailedItems { get; set; }

				[DataMember]
				public int ItemsMore { get; set; }

				[DataMember]
				public string FailedMailboxName { get; set; }

				#region Constructors

				public MailboxInfo()
				{
					FailedItems = new List<ItemInfo>();
				}

				public MailboxInfo(string strName)
				{
					FailedMailboxName = strName;
					FailedItems = new List<ItemInfo>();
				}
				#endregion

				#region Methods

				/// <summary>
				/// Compare two MailboxInfo objects.
				/// </summary>
				/// <param name="mailboxInfo">Compared object</param>
				/// <returns>True if objects are equal, otherwise returns false.</returns>
				public bool Equals(MailboxInfo mailboxInfo)
				{
					if (Object.ReferenceEquals(mailboxInfo, null))
					{
						return false;
					}

					if (Object.ReferenceEquals(this, mailboxInfo))
					{
						return true;
					}

					// Mailbox names must match exactly; ItemsMore takes no part in the comparison.
					if (!this.FailedMailboxName.Equals(mailboxInfo.FailedMailboxName))
					{
						return false;
					}
					
					if (this.FailedItems.Count != mailboxInfo.FailedItems.Count)
					{
						return false;
					}
					         
					// With equal counts, the items are compared as sets by subject and error only,
					// and any item Except yields means a difference. Because Except collapses
					// duplicates, lists such as [A, A, B] and [A, B, B] compare equal.
					var differents = (this.FailedItems.Except(mailboxInfo.FailedItems, new ItemInfo.ItemInfoEqualityComparer()));
					if(differents != null && differents.Count() > 0)
					{
						return false;
					}

					return true;
				}
				#endregion

				#region Item info
				/// <summary>
				/// One failed item with its subject, error text and time. The setters are private,
				/// so values come only from the constructor or from deserialization.
				/// </summary>
				[DataContract(Namespace = "http://www.calnelia.com")]
				public class ItemInfo
				{
					public ItemInfo(string strSubject, string strError, DateTime dtTimeStamp)
					{
						Subject = strSubject;
						Error = strError;
						TimeStamp = dtTimeStamp;
					}

					[DataMember]
					public string Subject { get; private set; }

					[DataMember]
					public string Error { get; private set; }

					[DataMember]
					public DateTime TimeStamp { get; private set; }

					#region Item info equality comparer

					/// <summary>
					/// Treats two items as equal when Subject and Error match and ignores
					/// TimeStamp, so the same failure recorded at different times counts once.
					/// </summary>
					public class ItemInfoEqualityComparer : IEqualityComparer<ItemInfo>
					{
						/// <summary>
						/// Compare two ItemInfo objects.
						/// </summary>
						/// <param name="x">Compared object</param>
						/// <param name="y">Compared object</param>
						/// <returns>True if objects are equal, otherwise returns false.</returns>
						public bool Equals(ItemInfo x, ItemInfo y)
						{
							C2Common.Ensure.ParamNotNull(x, "x");
							C2Common.Ensure.ParamNotNull(y, "y");

							return x.Subject.Equals(y.Subject) && x.Error.Equals(y.Error);
						}

						/// <summary>
						/// Get hash from ItemInfo object.
						/// </summary>
						/// <param name="obj">Object to get hash from</param>
						/// <returns>Returns gathered hash</returns>
						public int GetHashCode(ItemInfo obj)
						{
							C2Common.Ensure.ParamNotNull(obj, "obj");

							// XOR of the two string hashes, with null treated as empty; items that
							// are equal under Equals share Subject and Error and so share this
							// hash.
							return (obj.Subject ?? string.Empty).GetHashCode() ^ (obj.Error ?? string.Empty).GetHashCode();
						}
					}
					#endregion
				}
				#endregion
			}
			#endregion
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Lmt and Created both start at the current local time, read in two separate calls.
		/// </summary>
		public EngineAlertStorageRetentionFailed()
		{
			Lmt = DateTime.Now;
			Created = DateTime.Now;
		}

		public EngineAlertStorageRetentionFailed(StorageInfo objStorageInfo)
			: this()
		{
			// The given StorageInfo is held by reference, so later Update calls change the
			// caller's object too.
			StorageInformation = objStorageInfo;
		}
		#endregion

		#region Properties

		[DataMember]
		public StorageInfo StorageInformation { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Update description about whats failed on mailbox.
		/// </summary>
		/// <param name="strStorageName">Name of the storage</param>
		/// <param name="strMailboxName">Name of the mailbox</param>
		/// <param name="lstFailedItems">List of failed items</param>
		public void Update(string strStorageName, string strMailboxName, List<StorageInfo.MailboxInfo.ItemInfo> lstFailedItems)
		{
			C2Common.Ensure.ParamNotNull(strStorageName, "strStorageName");
			C2Common.Ensure.ParamNotNull(strMailboxName, "strMailboxName");
			C2Common.Ensure.ParamNotNull(lstFailedItems, "lstFailedItems");

			// The first call with no StorageInformation creates it from strStorageName; later
			// calls do not check strStorageName against the existing StorageName.
			StorageInfo objStorageInfo = StorageInformation;
			if (objStorageInfo == null)
			{
				objStorageInfo = new StorageInfo(strStorageName);
				StorageInformation = objStorageInfo;
			}

			// A mailbox seen for the first time gets an empty record appended to the list.
			var objMailboxInfo = objStorageInfo.FindMailboxInfoByName(strMailboxName);
			if(objMailboxInfo == null)
			{
				objMailboxInfo = new StorageInfo.MailboxInfo(strMailboxName);
				objStorageInfo.MailboxesInfo.Add(objMailboxInfo);
			}

			// Only last 1000 items with errors are  stored.
			int nMaxErrorsCount = 1000;
			// Counts every failure seen for this mailbox so far, both stored and dropped, plus the
			// new batch, so ItemsMore is this total minus the 1000 kept. Example: ItemsMore 0, 900
			// stored and 300 new give a total of 1200 and ItemsMore 200. The 200 oldest stored
			// items are then removed, and 700 + 300 = 1000 remain.
			int nTotalFailed = objMailboxInfo.ItemsMore + objMailboxInfo.FailedItems.Count + lstFailedItems.Count;

			objMailboxInfo.ItemsMore = nTotalFailed > nMaxErrorsCount ? nTotalFailed - nMaxErrorsCount : 0;
			
			// A batch larger than the limit replaces everything by itself. Its own oldest entries
			// are cut in place from the caller's list, leaving its last 1000, and all stored items
			// are cleared.
			if (lstFailedItems.Count > nMaxErrorsCount)
			{
				lstFailedItems.RemoveRange(0, lstFailedItems.Count - nMaxErrorsCount);
				objMailboxInfo.FailedItems.Clear();
			}
			else if (objMailboxInfo.FailedItems.Count + lstFailedItems.Count > nMaxErrorsCount)
			{
				// Otherwise just enough of the oldest stored items are dropped to make room for
				// the whole batch.
				objMailboxInfo.FailedItems.RemoveRange(0, objMailboxInfo.FailedItems.Count + lstFailedItems.Count - nMaxErrorsCount);
			}

			// New items go to the end, so the list stays oldest first and the front is what the
			// next trim removes.
			objMailboxInfo.FailedItems.AddRange(lstFailedItems);
		}

		/// <summary>
		/// Returns the difference between two alert objects.
		/// </summary>
		/// <param name="presentedAlert">First alert object</param>
		/// <param name="alertToCompare">Second alert object</param>
		/// <returns>New object with different properties.</returns>
		public static EngineAlertStorageRetentionFailed GetAlertDifferents(EngineAlertStorageRetentionFailed presentedAlert, EngineAlertStorageRetentionFailed alertToCompare)
		{
			C2Common.Ensure.ParamNotNull(presentedAlert, "presentedAlert");
			C2Common.Ensure.ParamNotNull(alertToCompare, "alertToCompare");

			// The loops below remove entries from diffAlert, the object the cloner returns.
			var diffAlert = C2Common.CObjectCloner<EngineAlertStorageRetentionFailed>.ProceedWcf(presentedAlert);
			
			// Walks backwards so that RemoveAt does not shift the mailboxes not yet visited. A
			// mailbox with no namesake in alertToCompare is kept whole, with all its items.
			for (int mailboxInfoIndex = diffAlert.StorageInformation.MailboxesInfo.Count - 1; mailboxInfoIndex >= 0; mailboxInfoIndex--)
			{
				var matchedMailboxInfo = alertToCompare.StorageInformation.MailboxesInfo.FirstOrDefault(x =>
					x.FailedMailboxName == diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedMailboxName);
				if (matchedMailboxInfo != null)
				{
					// Walks backwards for the same reason; an item is dropped when the other
					// mailbox holds one with equal Error and Subject, with TimeStamp ignored.
					for (int failedItemIndex = diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems.Count - 1; failedItemIndex >= 0; failedItemIndex-- )
					{
						if (matchedMailboxInfo.FailedItems.FirstOrDefault(x => 
							x.Error.Equals(diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems[failedItemIndex].Error)
							&& x.Subject.Equals(diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems[failedItemIndex].Subject))
							!= null)
						{
							diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems.RemoveAt(failedItemIndex);
						}
					}

					// A matched mailbox left with no items is removed; an unmatched mailbox is
					// never removed, even when it is empty.
					if (diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems.Count == 0)
					{
						diffAlert.StorageInformation.MailboxesInfo.RemoveAt(mailboxInfoIndex);
					}
				}	
			}

			// Null signals that presentedAlert holds nothing absent from alertToCompare. Example:
			// if both hold mailbox M with items A and B, everything is removed and null is
			// returned; if alertToCompare has only A, the result holds M with B.
			if (diffAlert.StorageInformation.MailboxesInfo.Count == 0)
			{
				return null;
			}

			return diffAlert;
		}
		#endregion

		#region Interface IEngineAlert

		[DataMember]
		public DateTime Lmt { get; set; }

		DateTime m_Created;
		[DataMember]
		public DateTime Created
		{
			get
			{
				// DateTime.MinValue means Created was never set, as when the data contract
				// serializer, which runs no constructor, reads data without a Created value; Lmt
				// is returned instead.
				if (m_Created == DateTime.MinValue)
				{
					return Lmt;
				}
				return m_Created;
			}
			set
			{
				m_Created = value;
			}
		}

		#region Short description

		public string ShortDescription
		{
			get
			{
				return string.Format("Retention failed for some items in storage '{0}'", StorageInformation != null ? StorageInformation.StorageName : "Unknown");
			}
		}
		#endregion

		public EnumAlertType AlertType
		{
			get
			{
				return EnumAlertType.OneTime;
			}
		}

		#region Detailed description

		/// <summary>
		/// Writes a header naming the storage, then one block per mailbox listing each item's time,
		/// subject and error. An 'and N items more.' line follows a block when ItemsMore is above
		/// zero. Timestamps use DateTime.ToString with the current culture.
		/// </summary>
		public string DetailedDescription
		{
			get
			{
				var sb = new StringBuilder();

				sb.AppendLine(string.Format("Errors occurred while deleting items in storage '{0}' according to the defined retention policy.", StorageInformation != null ? StorageInformation.StorageName : "Unknown"));
				sb.AppendLine();

				// Mailboxes and their items are listed newest first.
				if (StorageInformation != null)
				for (int mailboxInfoIndex = StorageInformation.MailboxesInfo.Count - 1; mailboxInfoIndex >= 0; mailboxInfoIndex--)
				{
					var mailboxInfo = StorageInformation.MailboxesInfo[mailboxInfoIndex];

					sb.AppendLine(string.Format("The following items couldn't be deleted from mailbox '{0}':", mailboxInfo.FailedMailboxName));
					sb.AppendLine("----------------------------------------------------------");
					for (int failedItemIndex = mailboxInfo.FailedItems.Count - 1; failedItemIndex >= 0; failedItemIndex--)
					{
						var objErrorDetails = mailboxInfo.FailedItems[failedItemIndex];

						sb.AppendLine(string.Format("Time of occurrence: {0}", objErrorDetails.TimeStamp.ToString()));
						sb.AppendLine(string.Format("Item: {0}", objErrorDetails.Subject));
						sb.AppendLine(string.Format("Error: {0}", objErrorDetails.Error));
						sb.AppendLine();
					}

					if(mailboxInfo.ItemsMore > 0)
					{
						sb.AppendLine(string.Format("and {0} items more.", mailboxInfo.ItemsMore));
						sb.AppendLine();
					}
				}

				return sb.ToString();
			}
		}
		#endregion

		public bool Cumulative
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
}
