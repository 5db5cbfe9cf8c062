/*
 * Defines the WCF contracts a client uses to drive the backup engine. One request-reply contract
 * covers licensing, server connections, storages, offline archives, jobs and alerts. A second,
 * session-bound contract lets a client subscribe to one-way status callbacks from the service.
 * Several operations declare broad types such as IJob, CCycleStats or collections, so the concrete
 * classes that travel through them are registered as known types on the main contract. The
 * public-folder tree is handled by a begin call, a get call whose ref flag comes back from the
 * service, a cancel call, and a separate get that takes connection settings directly.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using C2EWS;

using Office365Backup.Common.Alerts;
using Office365Backup.Common.Settings;
using Office365Backup.Common.Stats;
using Office365Backup.Common.Trace;

namespace Office365Backup.Common
{
	/// <summary>
	/// Any concrete job or cycle-stats class sent where an operation declares a broader type must
	/// appear in this list, or WCF cannot serialize it.
	/// </summary>
	[ServiceKnownType(typeof(CJobArchive))]
	[ServiceKnownType(typeof(CJobBackup))]
	[ServiceKnownType(typeof(CJobExport))]
	[ServiceKnownType(typeof(CJobImportArchive))]
	[ServiceKnownType(typeof(CJobRestoreFolder))]
	[ServiceKnownType(typeof(CJobRestoreMailbox))]
	[ServiceKnownType(typeof(CJobRestoreMessages))]
	[ServiceKnownType(typeof(CCycleStatsArchive))]
	[ServiceKnownType(typeof(CCycleStatsBackup))]
	[ServiceKnownType(typeof(CCycleStatsImportArchive))]
	[ServiceKnownType(typeof(CCycleStatsRestore))]
	[ServiceContract]
	public interface IServiceBackupEngine
	{
		// Common.

		[OperationContract]
		string Echo();


		// Licensing

		[OperationContract]
		LicensingInfo DownloadLicensingInfo();

		[OperationContract]
		long CalculateSeatsExcess( string[] mailboxesAddresses );

		[OperationContract]
		Dictionary<string, DateTime> GetRegisteredUsers();

		[OperationContract]
		bool UnlinkUserLicense( string user );

		[OperationContract]
		long GetLicenseDays( string user );

		/// <summary>
		/// Each Object* licensing call takes an EnumLicenseObjectType, so one set of operations
		/// serves both mailbox and public-folder licenses.
		/// </summary>
		[OperationContract]
		long ObjectGetOldestLicenseDays( EnumLicenseObjectType licenseObjectType );

		[OperationContract]
		long ObjectGetPossibleToFreeLicenseCount( EnumLicenseObjectType licenseObjectType );

		[OperationContract]
		long ObjectEstimateLicenseUsage( EnumLicenseObjectType licenseObjectType, long lDataSize );

		[OperationContract]
		long ObjectGetLicensesCount( EnumLicenseObjectType licenseObjectType );

		[OperationContract]
		long ObjectGetDataUsage( EnumLicenseObjectType licenseObjectType );

		[OperationContract]
		bool ObjectUnlinkLicense( EnumLicenseObjectType licenseObjectType );
		// Server connections.

		[OperationContract]
		CServerConnectionCollection DownloadServerConnections();

		[OperationContract]
		void UploadServerConnections( CServerConnectionCollection items );


		// Storages.

		[OperationContract]
		CStorageDescCollection DownloadStorages();

		[OperationContract]
		void PublicFoldersTreeCacheBeginLoad( CSettingsExchangeConnection connectionSettings, bool bForceReload );

		/// <summary>
		/// As a ref parameter, bFinishedLoading travels both ways: the caller's value is sent and
		/// the service's value is written back into the same variable.
		/// </summary>
		[OperationContract]
		CMailboxFolderNode PublicFoldersTreeCacheGet( ref bool bFinishedLoading );

		[OperationContract]
		CMailboxFolderNode PublicFoldersTreeCacheHardGet( CSettingsExchangeConnection connectionSettings );

		[OperationContract]
		void PublicFoldersTreeCacheCancelLoad();

		[OperationContract]
		bool IsStorageValid( string strConfigData );

		[OperationContract]
		bool IsFolderNotEmpty( string strFolderPathData );

		/// <summary>
		/// The storage is created from a password hash rather than a password, together with its
		/// crypto descriptor and retention settings.
		/// </summary>
		[OperationContract]
		CStorageDesc CreateStorage( string strDisplayName, string strConfigData, bool bIsPasswordProtected, string strPasswordHash, CCryptoDesc cryptoDescriptor,
			CStorageRetentionSettings retentionSettings );
		
		[OperationContract]
		CStorageDesc EditStorage( CStorageDesc cStorage );

		[OperationContract]
		CStorageDesc MountStorage( string strDisplayName, string strConfigData );

		[OperationContract]
		void UnmountStorage( string strStorageID );

		[OperationContract]
		CCryptoDesc GetStorageCryptoDesc( string strStorageID );


		// Offline Archives (PST, Backup)

		[OperationContract]
		List<COfflineArchiveStats> GetArchives( string strRootPath );

		[OperationContract]
		bool IsArchivePasswordProtected( string strArchivePath );

		[OperationContract]
		bool IsArchivePasswordCorrect( string strArchivePath, string strPasswordHash );

		[OperationContract]
		CCryptoDesc GetArchiveCryptoDesc( string strArchivePath, string strPasswordHash );

		/// <summary>
		/// The reply carries bAccessDenied as an out value alongside the returned string.
		/// </summary>
		[OperationContract]
		string GetArchiveOwnerID( string strRootPath, out bool bAccessDenied );

		[OperationContract]
		bool IsArchivePath( string strArchivePath );

		/// <summary>
		/// The return value is one of the three EnumHasArchiveJob states, and the archive job
		/// itself comes back as an out value.
		/// </summary>
		[OperationContract]
		EnumHasArchiveJob HasStorageArchiveJob( CStorageDesc storage, out CJobArchive archiveJob );


		// Jobs.

		[OperationContract]
		CJobsCollection DownloadJobs();

		[OperationContract]
		void UploadJobs( CJobsCollection jobs );

		[OperationContract]
		void StartProcessingJob( string strJobID );

		[OperationContract]
		void StopProcessingJob( string strJobID );

		[OperationContract]
		void RestartProcessingJob( string strJobID );

		[OperationContract]
		CCycleStats GetLastCycleStats( string strJobID );

		[OperationContract]
		CCycleStatsCollection GetCyclesHistory( string strJobID );

		[OperationContract]
		LogFileContent[] GetJobLogFiles( string strJobID );

		[OperationContract]
		CJobStats GetJobRunntimeStats( string strJobID );

		/// <summary>
		/// Because the job is passed as IJob, its concrete class is resolved through the
		/// ServiceKnownType list on this contract.
		/// </summary>
		[OperationContract]
		DateTime GetJobNextStart( IJob job, bool bRestart );


		// Alerts.

		[OperationContract]
		EngineAlertCollection DownloadAlerts();

		[OperationContract]
		void DeleteAlert( string strAlertID );

		[OperationContract]
		void DeleteAlertsGroup( EnumAlertGroup alertGroup );

		[OperationContract]
		void DeleteAlertsGroupForJob( EnumAlertGroup alertGroup, string strJobId );

		[OperationContract]
		EngineAlertSettingsCollection DownloadAlertsSettings();

		[OperationContract]
		void UploadAlertsSettings( EngineAlertSettingsCollection settings );
	}

	/// <summary>
	/// SessionMode.Required ties each client to a session, which a callback contract needs so the
	/// service can reach the subscriber over the same channel. Subscribe and Unsubscribe are called
	/// within that session.
	/// </summary>
	[ServiceContract( CallbackContract = typeof( IBackupEngineStatusCallback ), SessionMode = SessionMode.Required )]
	public interface IServiceBackupEngineEvents
	{
		[OperationContract]
		void Subscribe();

		[OperationContract]
		void Unsubscribe();
	}

	/// <summary>
	/// Implemented by the client and invoked by the service. Every operation is one-way, so the
	/// service does not wait, and no reply or fault returns to it.
	/// </summary>
	public interface IBackupEngineStatusCallback
	{
		[OperationContract( IsOneWay = true )]
		void InfoReported( string strStatus );

		[OperationContract( IsOneWay = true )]
		void ErrorReported( string strError );

		[OperationContract( IsOneWay = true )]
		void ReloadStorages();

		[OperationContract( IsOneWay = true )]
		void ReloadJobInformation();

		[OperationContract( IsOneWay = true )]
		void HeartBeat();
	}
}
