/*
 * Carries one serializable count of items that were not indexed, set from the constructor argument
 * or left at zero by the parameterless constructor.
 */
using System.Runtime.Serialization;

namespace Office365Backup.Common.Stats
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CArchiveDetailedIndexerStats
    {
        [DataMember]
        public int NotIndexedCount { get; set; }

        public CArchiveDetailedIndexerStats()
        {
            this.NotIndexedCount = 0;
        }

        public CArchiveDetailedIndexerStats(int nNotIndexedCount)
        {
            this.NotIndexedCount = nNotIndexedCount;
        }

    }
}
