using System.Runtime.Serialization;

namespace Office365Backup.Common.Stats {
	/// <summary>
	/// Archive indexer stats
	/// </summary>
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class CArchiveIndexerStats {
		/// <summary>
		/// If true, all files in the archive are indexed.
		/// </summary>
		[DataMember]
		public bool IsStorageIndexed { get; set; }

		/// <summary>
		/// A parameterless stats object reports the storage as not yet indexed.
		/// </summary>
		public CArchiveIndexerStats() {
			IsStorageIndexed = false;
		}

		public CArchiveIndexerStats(bool bIsStorageIndexed) {
			IsStorageIndexed = bIsStorageIndexed;
		}
	}
}
