/*
 * Fans each counter update out to every registered CBackupJobState, so separate views such as a
 * dashboard and a mail state can accumulate the same numbers but be reset independently.
 * Collectors are looked up by type, and registration refuses a second collector that matches an
 * already registered type. The list itself is not locked; each collector guards its own counters.
 */
using System;
using System.Collections.Generic;

namespace Office365Backup.Common
{
    public class CBackupJobStateCollectors
    {
        String m_strJobID;
        List<CBackupJobState> m_jobStateCollectors = new List<CBackupJobState>();

        /// <summary>
        /// Leaves JobID null.
        /// </summary>
        public CBackupJobStateCollectors() { }
        public CBackupJobStateCollectors(String strJobID)
        {
            m_strJobID = strJobID;
        }

        public String JobID
        {
            get
            {
                return m_strJobID;
            }
        }

        public void AddCopiedItems(long value)
        {
            m_jobStateCollectors.ForEach(x => x.AddCopiedItems(value));
        }
        public void AddAffectedMailboxes(string value)
        {
            m_jobStateCollectors.ForEach(x => x.AddAffectedMailboxes(value));
        }
        public void AddScannedItems(long items)
        {
            m_jobStateCollectors.ForEach(x => x.AddScannedItems(items));
        }
        public void UpdateAverageSpeed(double value)
        {
            m_jobStateCollectors.ForEach(x => x.UpdateAverageSpeed(value));
        }
        

        public T GetJobStateCollectorByType<T>() where T: CBackupJobState
        {
            foreach (var v in m_jobStateCollectors)
                if (v is T)
                    return v as T;
            // No registered collector of type T or a derived type.
            return null;
        }
        public void AddJobStateCollector<T>(T collector) where T : CBackupJobState
        {
            // The check uses the compile-time T, so calling this with T inferred as
            // CBackupJobState throws if any collector at all is already registered.
            if (GetJobStateCollectorByType<T>() != null)
                throw new ArgumentException("An element with the same type already exists in the job state collectors.");
            m_jobStateCollectors.Add(collector);
        }
    }

    /// <summary>
    /// Adds no members; exists as a distinct type so it can be registered and fetched alongside
    /// CBackupJobStateMail.
    /// </summary>
    public class CBackupJobStateDashboard : CBackupJobState
    {
        public CBackupJobStateDashboard(String strJobID) : base(strJobID) { }
    }

    public class CBackupJobStateMail : CBackupJobState
    {
        public CBackupJobStateMail(String strJobID) : base(strJobID) { }
    }
}
