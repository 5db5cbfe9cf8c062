/*
 * Keeps the engine's current alerts and messages in insertion order and lets callers remove them
 * by alert ID, by alert group, or by group and job together. It is a collection data contract, so
 * the serializer builds it through the parameterless constructor and Add and reads it back through
 * GetEnumerator. The KnownType list names the concrete alert classes that may sit behind the
 * IEngineAlert elements, so they can be serialized and restored as their real types.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace Office365Backup.Common.Alerts
{
    /// <summary>
    /// Represents a collection of engine alerts.
    /// </summary>
    [KnownType(typeof(EngineAlertJobFailedMessages))]
    [KnownType(typeof(EngineAlertJobFailedMailboxes))]
    [KnownType(typeof(EngineAlertJobFailed))]
    [KnownType(typeof(EngineAlertJobBlocked))]
    [KnownType(typeof(EngineAlertStorageFailed))]
    [KnownType(typeof(EngineMessageJobImportFinished))]
    [KnownType(typeof(EngineMessageJobPSTExportFinished))]
    [KnownType(typeof(EngineMessageJobBackupFinished))]
    [KnownType(typeof(EngineMessageJobStarted))]
    [KnownType(typeof(EngineAlertLicenseExpired))]
    [KnownType(typeof(EngineAlertLicensingDemoInfo))]
    [KnownType(typeof(EngineAlertLicensingNoSeats))]
    [KnownType(typeof(EngineMessageLicenseStateChanged))]
    [KnownType(typeof(EngineAlertJobOvertime))]
    [KnownType(typeof(EngineMessageJobContinuousStats))]
    [KnownType(typeof(EngineAlertStorageSpace))]
    [KnownType(typeof(EngineAlertStorageRetentionFailed))]
    [KnownType(typeof(EngineMessageArchiveJobFinished))]
    [KnownType(typeof(EngineAlertStorageIndexerFailed))]
    [KnownType(typeof(EngineMessageJobRestoreFinished))]
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class EngineAlertCollection : IEnumerable<IEngineAlert>
    {
        #region Fields

        /// <summary>
        /// A linked list lets the group-removal loops unlink a node in place while walking the
        /// list; Add appends, so enumeration order is insertion order.
        /// </summary>
        private LinkedList<IEngineAlert> m_data = new LinkedList<IEngineAlert>();
        #endregion Fields

        #region Constructors

        public EngineAlertCollection()
        { }

        public EngineAlertCollection(IEnumerable<IEngineAlert> items)
        {
            // Replaces the empty list from the field initializer with a copy of the given
            // sequence, keeping its order.
            m_data = new LinkedList<IEngineAlert>(items);
        }

        #endregion Constructors

        public void Clear()
        {
            m_data.Clear();
        }

        public int Count
        {
            get { return m_data.Count; }
        }

        public void Add(IEngineAlert item)
        {
            m_data.AddLast(item);
        }

        /// <summary>
        /// Removes every alert whose ID equals the given string and returns true if at least one
        /// was removed; with no match the list is unchanged and the result is false.
        /// </summary>
        public bool RemoveAlert(string strAlertID)
        {
            bool bRes = false;

            // ToArray takes the matches first, because removing from the list while Where is still
            // enumerating it would throw.
            foreach (var alert in m_data.Where(x => x.ID == strAlertID).ToArray())
            {
                if(m_data.Remove(alert))
                    bRes = true;
            }

            return bRes;
        }

        
        public void RemoveAlertsGroup(EnumAlertGroup alertGroup)
        {
            // Walks the nodes by hand instead of using foreach so that nodes can be removed during
            // the walk.
            for (var current = m_data.First; current != null; )
            {
                // Next is read before any removal, because a node that has been removed no longer
                // links to the rest of the list.
                var next = current.Next;

                if (current.Value.AlertGroup == alertGroup)
                {
                    m_data.Remove(current);
                }

                current = next;
            }
        }

        /// <summary>
        /// Same walk as RemoveAlertsGroup, but a node is removed only if both its group and its
        /// JobID match, so alerts of that group for other jobs stay.
        /// </summary>
        public void RemoveAlertsGroupForJob(EnumAlertGroup alertGroup, string strJobId)
        {
            for (var current = m_data.First; current != null; )
            {
                var next = current.Next;

                if (current.Value.AlertGroup == alertGroup &&
                    current.Value.JobID == strJobId)
                {
                    m_data.Remove(current);
                }

                current = next;
            }
        }

        /// <summary>
        /// Returns the first alert with the given ID in insertion order, or null if there is none.
        /// </summary>
        public IEngineAlert FindAlert(string strAlertID)
        {
            return m_data.FirstOrDefault(x => x.ID == strAlertID);
        }

        #region IEnumerable Members

        public IEnumerator<IEngineAlert> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion
    }
}
