/*
 * Shared enumerations for a storage's archive-job status, a job's run state and the keys messages
 * can be sorted by. Their explicit numbers keep each member's integer value fixed.
 */
namespace Office365Backup.Common
{
	public enum EnumHasArchiveJob
	{
		No = 0,
		YesScheduled = 1,
		YesNotSheduled = 2,
	}

	public enum EnumJobState
	{
		[C2Common.EnumExtensions.EnumDescription( "Inactive" )]
		Inactive = 0,

		[C2Common.EnumExtensions.EnumDescription( "Active" )]
		Active = 1,

		[C2Common.EnumExtensions.EnumDescription( "Finished" )]
		Finished = 2,

		[C2Common.EnumExtensions.EnumDescription( "Error" )]
		Error = 3,
	}

	public enum EnumSortProperty
	{
		None = 0,
		LastModificationTime = 1,
		LastChecked = 2,
		Subject = 3,
		HasAttachment = 4,
		MessageClass = 5,
		SyncTimeStamp = 6,
	}
}
