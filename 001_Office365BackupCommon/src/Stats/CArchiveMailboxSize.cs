/*
 * Records per-mailbox archive sizes in a case-insensitive dictionary, keyed by the mailbox GUID
 * text or by the mailbox name when the GUID is empty. FindMailbox follows the same rule, trying
 * the GUID key first and then falling back to the name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using C2Common;
using IxroNia.SmartAssembly;

namespace Office365Backup.Common.Stats
{
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class CArchiveMailboxSize
	{
		[DataMember]
		public string MailboxName;

		[DataMember]
		public Int64 Size;

		[DataMember]
		public Guid MailboxGuid;

		public CArchiveMailboxSize()
		{
		}

		public CArchiveMailboxSize(Guid mailboxGuid, string strMailboxName, long iSize)
		{
			MailboxGuid = mailboxGuid;
			MailboxName = strMailboxName;
			Size = iSize;
		}
	}

	[CollectionDataContract(Namespace = Constants.ServiceNamespace)]
	public class CArchiveMailboxSizeCollection : Dictionary<string, CArchiveMailboxSize>
	{
		public CArchiveMailboxSizeCollection() : base(StringComparer.OrdinalIgnoreCase)
		{
		}

		public void AddMailbox(CArchiveMailboxSize item)
		{
			Ensure.ParamNotNull(item, "item");

			// The indexer overwrites, so a later item with the same key replaces the earlier one
			// instead of throwing.
			if (item.MailboxGuid != Guid.Empty)
				this[item.MailboxGuid.ToString()] = item;
			else
				this[item.MailboxName] = item;
		}

		public CArchiveMailboxSize FindMailbox(Guid guid, string strMailboxName)
		{
			CArchiveMailboxSize result = null;

			if (guid != Guid.Empty)
				this.TryGetValue(guid.ToString(), out result);

			// Also reached when a GUID was given but the entry was stored under its name, so
			// entries added without a GUID can still be found.
			if (result == null)
				this.TryGetValue(strMailboxName, out result);

			return result;
		}
	}
}
