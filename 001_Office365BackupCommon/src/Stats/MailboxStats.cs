/*
 * Per-mailbox backup statistics, held in a dictionary keyed by either the mailbox Guid's string
 * form or the mailbox name.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using Microsoft.Exchange.WebServices.Data;

using C2Common;

using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Stats
{
	[CollectionDataContract(Namespace = Constants.ConstNamespace)]
	public class MailboxStatsCollection : Dictionary<string, MailboxStats>
	{
		/// <summary>
		/// Tries the Guid key first, skipping it for Guid.Empty, then tries the name. For example,
		/// an empty Guid with name "a" looks up only "a". A null name makes TryGetValue throw
		/// ArgumentNullException whenever that second lookup runs.
		/// </summary>
		public MailboxStats FindItem( Guid mailboxGuid, string strMailboxName )
		{
			MailboxStats item = null;

			if( mailboxGuid != Guid.Empty )
				TryGetValue( mailboxGuid.ToString(), out item );

			if( item == null )
				TryGetValue( strMailboxName, out item );

			return item;
		}
	}

	[DataContract(Namespace = Constants.ConstNamespace)]
	public class MailboxStats
	{
		[DataMember]
		public bool BackedUp { get; set; }

		[DataMember]
		public DateTime LastBackupTime { get; set; }

		[DataMember]
		public TimeSpan LastBackupDuration { get; set; }

		[DataMember]
		public string LastBackupJobName { get; set; }

		[DataMember]
		public Int64 LastBackupTotalBytes { get; set; }

		[DataMember]
		public Int64 LastBackupTotalItems { get; set; }

		[DataMember]
		public Int32 FolderCount { get; set; }

		[DataMember]
		public Int32 ItemCount { get; set; }

		/// <summary>
		/// -1 marks both counts as unknown, so a 0 always means a real, empty count.
		/// </summary>
		public MailboxStats()
		{
			FolderCount = -1; // unknown
			ItemCount = -1; // unknown
		}
	}
}
