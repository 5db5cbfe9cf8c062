/*
 * Builds an alert that gathers, per mailbox, the items that failed indexing in one storage, and
 * can be serialized through DataContract. Update merges each new batch of failures into its
 * mailbox, keeping at most 1000 items and counting the overflow in ItemsMore. GetAlertDifferents
 * compares two alerts and keeps only the failures the second one lacks. DetailedDescription
 * renders the stored failures, listing the most recently added first. ID depends only on the
 * storage name, so alerts for the same storage share one ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using C2Common;

namespace Office365Backup.Common.Alerts
{
	#region EngineAlertStorageIndexerFailed
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class EngineAlertStorageIndexerFailed : IEngineAlert
	{
		#region Settings

		[DataContract(Namespace = "http://www.calnelia.com")]
		public class Settings : IEngineAlertSettings
		{
			/// <summary>
			/// By default the alert is active and not sent by email.
			/// </summary>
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
			public bool Active { get; set; }

			[DataMember]
			public bool SendViaEmail { get; set; }

			public EnumAlertGroup AlertGroup => EnumAlertGroup.AlertError;
		} 
		#endregion

		#region StorageInfo

		[DataContract(Namespace = "http://www.calnelia.com")]
		public class StorageInfo
		{
			[DataMember]
			public string StorageName { get; set; }

			[DataMember]
			public List<MailboxInfo> MailboxesInfo { get; set; }

			public StorageInfo()
			{
				MailboxesInfo = new List<MailboxInfo>();
			}

			public StorageInfo(string strStorageName)
			{
				StorageName = strStorageName;
				MailboxesInfo = new List<MailboxInfo>();
			}

			/// <summary>
			/// Matches the name exactly and case-sensitively with string.Equals, returning the
			/// first match or null when no mailbox has that name.
			/// </summary>
			public MailboxInfo FindMailboxInfoByName(string strNameSmpt)
			{
				return MailboxesInfo.FirstOrDefault(x => x.FailedMailboxName.Equals(strNameSmpt));
			}

			/// <summary>
			/// This is an overload, not an override of object.Equals, so ==, Contains and
			/// dictionary lookups still compare references.
			/// </summary>
			public bool Equals(StorageInfo storageInfo)
			{
				if (ReferenceEquals(storageInfo, null))
					return false;

				if (ReferenceEquals(this, storageInfo))
					return true;

				if (!StorageName.Equals(storageInfo.StorageName))
					return false;

				if (MailboxesInfo.Count != storageInfo.MailboxesInfo.Count)
					return false;

				// Mailbox names are unique, so with equal counts each mailbox here must match one there.
				foreach (MailboxInfo mailboxInfo in MailboxesInfo)
				{
					MailboxInfo otherMailboxInfo = storageInfo.FindMailboxInfoByName(mailboxInfo.FailedMailboxName);
					if (otherMailboxInfo == null)
						return false;

					if (!otherMailboxInfo.Equals(mailboxInfo))
						return false;
				}

				return true;
			}

			[DataContract(Namespace = "http://www.calnelia.com")]
			public class MailboxInfo
			{
				[DataMember]
				public List<ItemInfo> FailedItems { get; set; }

				[DataMember]
				public int ItemsMore { get; set; }

				[DataMember]
				public string FailedMailboxName { get; set; }

				public MailboxInfo()
				{
					FailedItems = new List<ItemInfo>();
				}

				public MailboxInfo(string strName)
				{
					FailedMailboxName = strName;
					FailedItems = new List<ItemInfo>();
				}

				/// <summary>
				/// Two mailboxes match when their names are equal, their item counts are equal and
				/// every item here has a Subject/Error match there; timestamps are ignored.
				/// </summary>
				public bool Equals(MailboxInfo mailboxInfo)
				{
					if (ReferenceEquals(mailboxInfo, null))
						return false;

					if (ReferenceEquals(this, mailboxInfo))
						return true;

					if (!FailedMailboxName.Equals(mailboxInfo.FailedMailboxName))
						return false;

					if (FailedItems.Count != mailboxInfo.FailedItems.Count)
						return false;

					var res = FailedItems.Except(mailboxInfo.FailedItems, new ItemInfo.ItemInfoEqualityComparer());

					if (res != null && res.Count() > 0)
						return false;

					return true;
				}

				[DataContract(Namespace = "http://www.calnelia.com")]
				public class ItemInfo
				{
					/// <summary>
					/// This is the only constructor, and the setters are private, so items are
					/// fixed once created.
					/// </summary>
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

					#region ItemInfoEqualityComparer

					public class ItemInfoEqualityComparer : IEqualityComparer<ItemInfo>
					{
						/// <summary>
						/// Only Subject and Error are compared, so the same failure recurring at a
						/// different TimeStamp counts as the same item.
						/// </summary>
						public bool Equals(ItemInfo x, ItemInfo y)
						{
							Ensure.ParamNotNull(x, "x");
							Ensure.ParamNotNull(y, "y");

							return x.Subject.Equals(y.Subject) && x.Error.Equals(y.Error);
						}

						public int GetHashCode(ItemInfo obj)
						{
							Ensure.ParamNotNull(obj, "obj");
							// Null fields hash as the empty string, and XOR keeps the hash
							// consistent with Equals, because equal items share both Subject and
							// Error.
							return (obj.Subject ?? string.Empty).GetHashCode() ^ (obj.Error ?? string.Empty).GetHashCode();
						}
					}
					#endregion
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// DateTime.MinValue marks Created as unset, so the getter falls back to Lmt.
		/// </summary>
		private DateTime m_Created = DateTime.MinValue;

		[DataMember]
		public StorageInfo StorageInformation { get; set; }

		[DataMember]
		public DateTime Lmt { get; set; }

		[DataMember]
		public DateTime Created
		{
			get
			{
				return (m_Created == DateTime.MinValue) ? Lmt : m_Created;
			}
			set
			{
				m_Created = value;
			}
		}

		#endregion

		#region Implementation of IEngineAlert

		/// <summary>
		/// Both alerts must carry a non-null StorageInformation. The work is done on the object
		/// returned by CObjectCloner.ProceedWcf. Mailboxes absent from alertToCompare are kept
		/// whole. For example, if the presented mailbox A holds x and y and the compared A holds x,
		/// the result is A with y. If the compared A holds both, A is dropped, and with nothing
		/// left the method returns null.
		/// </summary>
		public static EngineAlertStorageIndexerFailed GetAlertDifferents(EngineAlertStorageIndexerFailed presentedAlert, EngineAlertStorageIndexerFailed alertToCompare)
		{
			Ensure.ParamNotNull(presentedAlert, "presentedAlert");
			Ensure.ParamNotNull(alertToCompare, "alertToCompare");

			EngineAlertStorageIndexerFailed diffAlert = CObjectCloner<EngineAlertStorageIndexerFailed>.ProceedWcf(presentedAlert);

			// The loops run backwards so that RemoveAt never shifts an index that has not been
			// visited yet.
			for (int mailboxInfoIndex = diffAlert.StorageInformation.MailboxesInfo.Count - 1; mailboxInfoIndex >= 0; mailboxInfoIndex--)
			{
				StorageInfo.MailboxInfo comparedMailboxInfo = alertToCompare.StorageInformation.MailboxesInfo.FirstOrDefault(x => x.FailedMailboxName == diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedMailboxName);
				if (comparedMailboxInfo != null)
				{
					for (int failedItemIndex = diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems.Count - 1; failedItemIndex >= 0; failedItemIndex--)
					{
						// Items match on Error and Subject, the same rule ItemInfoEqualityComparer
						// applies.
						if (comparedMailboxInfo.FailedItems.FirstOrDefault(x => x.Error.Equals(diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems[failedItemIndex].Error) && x.Subject.Equals(diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems[failedItemIndex].Subject)) != null)
						{
							diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems.RemoveAt(failedItemIndex);
						}
					}

					if (diffAlert.StorageInformation.MailboxesInfo[mailboxInfoIndex].FailedItems.Count == 0)
						diffAlert.StorageInformation.MailboxesInfo.RemoveAt(mailboxInfoIndex);
				}
			}


			if (diffAlert.StorageInformation.MailboxesInfo.Count == 0)
				return null;

			return diffAlert;
		}

		/// <summary>
		/// Marks the alert as one that accumulates failures across Update calls.
		/// </summary>
		public bool Cumulative
		{
			get { return true; }
		}

		#endregion

		/// <summary>
		/// Lmt and Created are set by two separate reads of DateTime.Now.
		/// </summary>
		public EngineAlertStorageIndexerFailed()
		{
			Lmt = DateTime.Now;
			Created = DateTime.Now;
		}

		public EngineAlertStorageIndexerFailed(StorageInfo objStorageInfo)
			: this()
		{
			StorageInformation = objStorageInfo;
		}

		/// <summary>
		/// strStorageName is used only when no StorageInformation exists yet; after that it is
		/// ignored.
		/// </summary>
		public void Update(string strStorageName, string strMailboxName, List<StorageInfo.MailboxInfo.ItemInfo> lstFailedItems)
		{
			Ensure.ParamNotNull(strStorageName, "strStorageName");
			Ensure.ParamNotNull(strMailboxName, "strMailboxName");
			Ensure.ParamNotNull(lstFailedItems, "lstFailedItems");

			StorageInfo objStorageInfo = StorageInformation;
			if (objStorageInfo == null)
			{
				objStorageInfo = new StorageInfo(strStorageName);
				StorageInformation = objStorageInfo;
			}

			StorageInfo.MailboxInfo objmailboxInfo = objStorageInfo.FindMailboxInfoByName(strMailboxName);
			if (objmailboxInfo == null)
			{
				objmailboxInfo = new StorageInfo.MailboxInfo(strMailboxName);
				objStorageInfo.MailboxesInfo.Add(objmailboxInfo);
			}

			const int ciMaxItems = 1000;

			// For example, with 900 stored items, ItemsMore at 0 and 300 new ones, the total is
			// 1200, so ItemsMore becomes 200. The else branch then drops the oldest 200, leaving
			// 700 stored, and adding the 300 gives exactly 1000.
			int iTotalFailed = objmailboxInfo.ItemsMore + objmailboxInfo.FailedItems.Count + lstFailedItems.Count;
			objmailboxInfo.ItemsMore = (iTotalFailed > ciMaxItems) ? iTotalFailed - ciMaxItems : 0;

			// For example, with 1500 new items, more than the cap, the first 500 of them are
			// removed and all stored items are cleared, leaving the last 1000 of the batch.
			if (lstFailedItems.Count > ciMaxItems)
			{
				// This shortens the caller's list in place.
				lstFailedItems.RemoveRange(0, lstFailedItems.Count - ciMaxItems);
				
				objmailboxInfo.FailedItems.Clear();
			}
			else if (objmailboxInfo.FailedItems.Count + lstFailedItems.Count > ciMaxItems)
			{
				// The oldest stored items sit at the front, so trimming from index 0 keeps the
				// most recent failures.
				objmailboxInfo.FailedItems.RemoveRange(0, objmailboxInfo.FailedItems.Count + lstFailedItems.Count - ciMaxItems);
			}

			objmailboxInfo.FailedItems.AddRange(lstFailedItems);
		}

		#region Implementation of IEngineAlert

		/// <summary>
		/// Shows "Unknown" when no storage has been recorded yet.
		/// </summary>
		public string ShortDescription
		{
			get
			{
				return string.Format("Indexer failure occurred for some items in storage '{0}'", (StorageInformation != null) ? StorageInformation.StorageName : "Unknown");
			}
		}

		public EnumAlertType AlertType
		{
			get
			{
				return EnumAlertType.OneTime;
			}
		}

		public string DetailedDescription
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine(string.Format("Errors occurred while indexing items in storage '{0}'.", (StorageInformation != null) ? StorageInformation.StorageName : "Unknown"));
				sb.AppendLine();

				// The reverse loops list the last-added mailbox and item first.
				if (StorageInformation != null)
				for (int mailboxInfoIndex = StorageInformation.MailboxesInfo.Count - 1; mailboxInfoIndex >= 0; mailboxInfoIndex--)
				{
					StorageInfo.MailboxInfo objmailboxInfo = StorageInformation.MailboxesInfo[mailboxInfoIndex];

					sb.AppendLine(string.Format("The following items couldn't be indexed in mailbox '{0}':", objmailboxInfo.FailedMailboxName));
					sb.AppendLine("----------------------------------------------------------");

					for (int itemInfoIndex = objmailboxInfo.FailedItems.Count - 1; itemInfoIndex >= 0; itemInfoIndex--)
					{
						StorageInfo.MailboxInfo.ItemInfo itemInfo = objmailboxInfo.FailedItems[itemInfoIndex];

						sb.AppendLine(string.Format("Time of occurrence: {0}", itemInfo.TimeStamp));
						sb.AppendLine(string.Format("Item: {0}", itemInfo.Subject));
						sb.AppendLine(string.Format("Error: {0}", itemInfo.Error));
						sb.AppendLine();
					}

					// Reports the items dropped by Update's cap that are not listed above.
					if (objmailboxInfo.ItemsMore > 0)
					{
						sb.AppendLine(string.Format("and {0} items more.", objmailboxInfo.ItemsMore));
						sb.AppendLine();
					}
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// MakeID builds the same value from a storage name, so callers can look up an alert
		/// without having an instance.
		/// </summary>
		public string ID
		{
			get
			{
				return MakeID((StorageInformation != null) ? StorageInformation.StorageName : "Unknown");
			}
		}

		[DataMember]
		public string JobID { get; set; }

		/// <summary>
		/// This fixed prefix is shared by every ID of this alert type.
		/// </summary>
		public static string CommonID
		{
			get
			{
				return "ID_EngineAlertStorageIndexerFailed_";
			}
		}

		public static string MakeID(string strStorageName)
		{
			return string.Format("{0}{1}", CommonID, strStorageName);
		}

		/// <summary>
		/// Every alert of this type has sort order 0.
		/// </summary>
		public double SortOrder
		{
			get
			{
				return 0;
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
	} 
	#endregion
}
