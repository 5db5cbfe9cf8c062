/*
 * Defines the WCF contract for reading a backup storage. A caller lists mailboxes, gets a
 * mailbox's folder tree, gets the message ids in a folder, then fetches stubs or full messages by
 * id; search and statistics calls are also offered. Every operation names the storage by
 * strStorageID. Mailbox-level calls also take a Guid and an SMTP address, and folders and messages
 * are identified by decimal ids.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Microsoft.Exchange.WebServices.Data;

using Office365Backup.Common.Search;
using Office365Backup.Common.StorageModel;
using Office365Backup.Common.Stats;
using Office365Backup.Common.Trace;

namespace Office365Backup.Common
{
	[ServiceContract]
	public interface IServiceBackupStorage
	{
		// Methods for getting data structure.
		[OperationContract]
		BackupMailbox[] GetMailboxes( string strStorageID );

		[OperationContract]
		BackupFolder GetFolderHierarchy( string strStorageID, Guid guid, string smtpAddress );

		// Methods for getting data itself.
		[OperationContract]
		decimal[] GetMessages( string strStorageID, Guid guid, string smtpAddress, decimal iFolderID, EnumSortProperty sortProperty, bool bAscending );

		[OperationContract]
		BackupMessageDatasetStub[] GetMessageStubs( string strStorageID, Guid guid, string smtpAddress, decimal iFolderID, IEnumerable<BackupMessageVersionIds> aMessageIds,
			EnumSortProperty sortProperty, bool bAscending );

		[OperationContract]
		BackupMessageDataset OpenMessage( string strStorageID, Guid guid, string smtpAddress, decimal iFolderID, decimal iMessageID );

		/// <summary>
		/// aVersions selects which stored versions of the one message are returned, all in a single
		/// dataset.
		/// </summary>
		[OperationContract]
		BackupMessageDataset OpenMessageVersions( string strStorageID, Guid guid, string smtpAddress, decimal iFolderID, decimal iMessageID, decimal[] aVersions );


		/// <summary>
		/// Search results come back shaped as a BackupFolder rather than as an id list.
		/// </summary>
		[OperationContract]
		BackupFolder FindMessages( string strStorageID, Guid guid, string smtpAddress, SearchCriterionCollection criteria, EnumSortProperty sortProperty, bool bAscending );


		// Methods for getting storage statistics.
		[OperationContract]
		CArchiveStats GetStorageStats( string strStorageID );

		[OperationContract]
		MailboxStatsCollection GetMailboxStats( string strStorageID, string[] aMailboxNames, Guid[] guids );

		[OperationContract]
		MailboxStatsCollection GetAllMailboxStats( string strStorageID );

		[OperationContract]
		MailboxStats GetOneMailboxStats( string strStorageID, string strMailboxName, Guid guid );

		[OperationContract]
		CArchiveIndexerStats GetMailboxIndexerStats( string strStorageID, string strMailboxName, Guid guid );

		[OperationContract]
		CArchiveDetailedIndexerStats GetMailboxDetailedIndexerStats( string strStorageID, string strMailboxName, Guid guid );


		[OperationContract]
		CCycleStatsCollection GetArchiveHistory( string strStorageID );

		[OperationContract]
		CCycleStatsCollection GetExportHistory( string strStorageID );
	}
}
