/*
 * Picks which stored version a restore uses. The default is the last version, with the time point
 * set to today's local date at midnight and SpecificVersionID left at 0.
 */
using System;
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Settings
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CRestoreTimeOptions
	{
        [DataMember]
		public EnumRestoreVersionSelectionMode VersionSelectionMode { get; set; }

		[DataMember]
		public DateTime SpecificVersionTimePoint { get; set; }

		[DataMember]
		public decimal SpecificVersionID { get; set; }

		public CRestoreTimeOptions()
		{
			VersionSelectionMode = EnumRestoreVersionSelectionMode.lastVersion;
			SpecificVersionTimePoint = DateTime.Now.Date;
		}
	}
}
