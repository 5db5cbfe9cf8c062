/*
 * Serializable list of jobs seen through IJob. The data contract serializer can read and write
 * only the concrete job classes named in KnownType, so each new job class has to be listed there.
 * Jobs are looked up by exact ID.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Settings
{
    [CollectionDataContract(Namespace = "http://www.backupvendor.example")]
	[KnownType(typeof(CJobBackup))]
	[KnownType(typeof(CJobArchive))]
	[KnownType(typeof(CJobImportArchive))]
	[KnownType(typeof(CJobExport))]
	[KnownType(typeof(CJobRestoreFolder))]
	[KnownType(typeof(CJobRestoreMailbox))]
	[KnownType(typeof(CJobRestoreMessages))]
    public class CJobsCollection : IEnumerable<IJob>
    {
		[DataMember]
		public List<IJob> Jobs
		{
			get;
			private set;
		}

		public CJobsCollection() 
		{
			Jobs = new List<IJob>();
		}

		/// <summary>
		/// Copies the sequence into a new list. A null jobs argument throws ArgumentNullException.
		/// </summary>
		public CJobsCollection(IEnumerable<IJob> jobs)
		{
			Jobs = new List<IJob>(jobs);
		}

		public void Add(IJob job)
		{
			Jobs.Add(job);
		}

		/// <summary>
		/// Returns the first job whose ID is equal to strID in an ordinal, case-sensitive
		/// comparison, or null.
		/// </summary>
		public IJob FindJob(string strID)
		{
			return Jobs.Find(x => x.ID == strID);
		}

		public int Count
		{
			get
			{
				return Jobs.Count;
			}
		}

        public IEnumerator<IJob> GetEnumerator()
        {
            return Jobs.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
        {
            return Jobs.GetEnumerator();
        }
    }
}
