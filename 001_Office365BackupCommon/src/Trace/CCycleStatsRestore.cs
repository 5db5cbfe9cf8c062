using System;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Trace
{
    [DataContract(Namespace = "http://www.backupvendor.example")]
	public class CCycleStatsRestore : CCycleStats
	{
        [DataMember]
        public string CurrentFolderName { get; set; }

        [DataMember]
        public long ItemsToProcess { get; set; }

        [DataMember]
		public TimeSpan EstimatedTimeLeft { get; set; }

        public CCycleStatsRestore(			
			long iCycleNumber) : base(iCycleNumber)
		{
		}

		/// <summary>
		/// Estimates the remaining time as the remaining items divided by the average rate.
		/// Example: 100 items in 50 s gives 2 items/s, so 400 remaining items take 200 s. With zero
		/// items processed there is no rate yet and the estimate is left as it is.
		/// </summary>
		private void CalculateTimeLeft()
		{
			lock (m_syncRoot)
			{
				if (ItemsProcessed == 0)
					return;

			    var timeDiff = DateTime.Now - TimeStart;
			    double dSeconds = timeDiff.TotalSeconds;
				double dAvgItemsPerSecond = ItemsProcessed / dSeconds;
				double dSecondsLeft = (ItemsToProcess - ItemsProcessed) / dAvgItemsPerSecond;
				EstimatedTimeLeft = TimeSpan.FromMilliseconds(dSecondsLeft * 1000);
			}
		}

		public override void ReportItemsProcessed(long iCount)
		{
			// The lock is taken again inside CalculateTimeLeft; Monitor allows the same thread to
			// re-enter, so this does not deadlock.
			lock (m_syncRoot)
			{
				base.ReportItemsProcessed(iCount);				
				CalculateTimeLeft();
			}
		}
	}
}
