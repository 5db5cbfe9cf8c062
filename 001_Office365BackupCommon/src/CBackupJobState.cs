/*
 * Accumulates backup counters for one job: scanned and copied item totals, the set of distinct
 * affected mailboxes, and a running sum and sample count from which an average speed is derived.
 * Every counter read and update takes the lock on m_syncRoot, so several worker threads can add
 * values while a reader sees them consistently. Reset zeroes all counters and stamps a new reset
 * time. IsEmpty then reports whether anything was copied or any mailbox recorded since that point.
 */
using System;
using System.Collections.Generic;

namespace Office365Backup.Common
{
    public class CBackupJobState
    {
        private long m_scannedItems = 0;
        private long m_copiedItems = 0;
		private double m_speedSum = 0;
		/// <summary>
		/// Holds the number of speed samples added since the last reset; AverageSpeed divides
		/// m_speedSum by it.
		/// </summary>
		private double m_speedSumCount = 0;
		private DateTime m_resetTime;
		private string m_jobID;

		/// <summary>
		/// Protected so derived state types can guard their own fields with the same lock.
		/// </summary>
		protected object m_syncRoot = new object();

        /// <summary>
        /// A set, so adding the same mailbox value twice still counts it once in
        /// AffectedMailboxesCount.
        /// </summary>
        private HashSet<string> m_affectedMailboxes = new HashSet<string>();

        public CBackupJobState(string strJobID)
        {
            m_jobID = strJobID;
            m_resetTime = DateTime.Now;
        }

		public string JobID
		{
			get
			{
				return m_jobID;
			}
		}

        public int AffectedMailboxesCount
        {
            get
            {
                lock (m_syncRoot)
                {
                    return m_affectedMailboxes.Count;
                }
            }
        }

        public void AddAffectedMailboxes(string value)
        {
            lock (m_syncRoot)
            {
                m_affectedMailboxes.Add(value);
            }
        }

        public long CopiedItems
        {
            get
            {
                lock (m_syncRoot)
                {
                    return m_copiedItems;
                }
            }
        }

        public void AddCopiedItems(long value)
        {
            lock (m_syncRoot)
            {
                m_copiedItems += value;
            }
        }

        public long ScannedItems
        {
            get
            {
                lock (m_syncRoot)
                {
                    return m_scannedItems;
                }
            }
        }


        public void AddScannedItems(long items)
        {
            lock (m_syncRoot)
            {
                m_scannedItems += items;
            }
        }

        public double AverageSpeed
        {
            get
            {
                lock (m_syncRoot)
                {
                    // Floating-point division, so with no samples since the last reset this gives
                    // NaN rather than throwing; after samples of 10 and 20 it returns 30 / 2 = 15.
                    return m_speedSum / m_speedSumCount;
                }
            }
        }

        public void UpdateAverageSpeed(double value)
        {
            lock (m_syncRoot)
            {
                m_speedSum += value;
                ++m_speedSumCount;
            }
        }


		public DateTime ResetTime
		{
			get
			{
				lock (m_syncRoot)
				{
					return m_resetTime;
				}
			}
		}

		public void Reset()
		{
			lock (m_syncRoot)
			{
				m_speedSum = 0;
				m_speedSumCount = 0;
				m_scannedItems = 0;
				m_copiedItems = 0;
				m_affectedMailboxes.Clear();
				m_resetTime = DateTime.Now;
			}
		}

        public bool IsEmpty
        {
            get
            {
                lock (m_syncRoot)
                {
                    // Scanned items and speed samples are ignored here, so a job that only scanned
                    // still counts as empty.
                    return m_copiedItems == 0 && m_affectedMailboxes.Count == 0;
                }
            }
        }
        
    }
}
