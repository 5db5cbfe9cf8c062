/*
 * Holds a serializable retention rule for a storage: an interval, the item types and folder types
 * it covers, a start time and an on/off flag. The constructors only fill these fields and apply no
 * rules.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using C2Common;

namespace Office365Backup.Common
{
	#region CStorageRetentionSettings 
	[DataContractAttribute(
		Namespace = "http://www.vendor.example",
		Name = "CStorageRetentionSettings")]
	public class CStorageRetentionSettings
	{
		public enum EnumFolderTypes
		{
			FolderTypeJunk,
			FolderTypesDeletedItems,
			FolderTypesDrafts,
			FolderTypeInfectedItems
		}

		#region Init functions 

		/// <summary>
		/// Starts with empty sets, so callers can add to them without a null check. Enabled stays
		/// false.
		/// </summary>
		public CStorageRetentionSettings()
		{
			ItemTypes = new HashSet<StorageModel.EnumMessageClass>();
			FolderTypes = new HashSet<EnumFolderTypes>();
		}

		public CStorageRetentionSettings (TimeSpan interval)
		{
			ItemTypes = new HashSet<StorageModel.EnumMessageClass>();
			FolderTypes = new HashSet<EnumFolderTypes>();
			Interval = interval;
		}

		/// <summary>
		/// The sets are stored as passed. A null argument leaves that property null.
		/// </summary>
		public CStorageRetentionSettings (
			TimeSpan interval,
			HashSet<StorageModel.EnumMessageClass> itemTypes,
			HashSet<EnumFolderTypes> folderTypes,
			DateTime startTime)
		{
			Interval = interval;
			ItemTypes = itemTypes;
			FolderTypes = folderTypes;
			StartTime = startTime;
		}
		
		#endregion

		[DataMember]
		public TimeSpan Interval
		{
			get;
			set;
		}

		[DataMember]
		public HashSet<StorageModel.EnumMessageClass> ItemTypes
		{
			get;
			set;
		}
		
		[DataMember]
		public HashSet<EnumFolderTypes> FolderTypes
		{
			get;
			set;
		}

		[DataMember]
		public DateTime StartTime
		{
			get;
			set;
		}

		[DataMember]
		public bool Enabled
		{
			get;
			set;
		}

	}
	#endregion //CStorageRetentionSettings
}
