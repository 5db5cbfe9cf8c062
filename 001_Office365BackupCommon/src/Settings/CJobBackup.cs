/*
 * Settings of one backup job: its identity, storage and server connection IDs, mailbox selection,
 * filters, schedule and cycle interval, all serialized as a data contract. Two instances are the
 * same job when their IDs are equal, and the hash code is derived only from the ID, so edits to
 * other settings do not change identity. The type name shown to users depends on Continuity.
 * Sorting is handed to CJobComparer.
 */
using System;
using System.Runtime.Serialization;

using Office365Backup.Common;
using Office365Backup.Common.Properties;
using ER.Shared.Settings.Scheduler;


namespace Office365Backup.Common.Settings
{
    #region CJobBackup

    /// <summary>
    /// Represents a connection backup job.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CJobBackup : IJob, IComparable<IJob>, IEquatable<CJobBackup>
    {
        #region Properties

        [DataMember]
        public string ID
        {
            get;
            set;
        }

        [DataMember]
        public string DisplayName
        {
            get;
            set;
        }

        [DataMember]
        public EnumBackupJobContinuity Continuity
        {
            get;
            set;
        }

        [DataMember]
        public string StorageID
        {
            get;
            set;
        }

        [DataMember]
        public string ServerConnectionID
        {
            get;
            set;
        }

        [DataMember]
        public CJobTimeFrame TimeFrameFilter
        {
            get;
            set;
        }

        [DataMember]
        public CJobFolderFilter FolderFilter
        {
            get;
            set;
        }

        [DataMember]
        public CMailboxCollection Mailboxes
        {
            get;
            set;
        }

        [DataMember]
        public CMailbox PublicFolders
        {
            get;
            set;
        }

        [DataMember]
        public CMailboxCollection MailboxesFromServer
        {
            get;
            set;
        }

        /// <summary>
        /// When true, the selected mailboxes are the ones to skip rather than the ones to back up;
        /// this is read only by callers.
        /// </summary>
        [DataMember]
        public bool UseAllMailboxesExceptSelected
        {
            get;
            set;
        }

        [DataMember]
        public CScheduleDesc Schedule
        {
            get;
            set;
        }

        [DataMember]
        public int IntervalBetweenCycles
        {
            get;
            set;
        }

        /// <summary>
        /// If null, it means that this option is not applicable to job.
        /// </summary>
        [DataMember]
        public bool? OverrideTimeFilterForContacts
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Each new job gets a fresh GUID as its ID, empty mailbox collections, a default schedule
        /// and the default folder filter. TimeFrameFilter and PublicFolders stay null, and so does
        /// OverrideTimeFilterForContacts, which per its own comment marks the option as not
        /// applicable.
        /// </summary>
        public CJobBackup()
        {
            this.ID = Guid.NewGuid().ToString();
            this.Mailboxes = new CMailboxCollection();
            this.MailboxesFromServer = new CMailboxCollection();
            this.Schedule = new CScheduleDesc();
            this.FolderFilter = new CJobFolderFilter();
        }
        #endregion Constructors
        #region IJob members

        /// <summary>
        /// Gets the display name of job type.
        /// </summary>
        /// <value>The display name of job type.</value>
        public string TypeDisplayName
        {
            get
            {
                // Only Continuous maps to the continuous name; every other value, including any
                // unlisted one, gets the one-time name.
                switch (this.Continuity)
                {
                    case EnumBackupJobContinuity.Continuous:
                        return Resources.IDS_JOB_TYPE_NAME_BACKUP_CONTINUOUS;

                    case EnumBackupJobContinuity.OneTime:
                    default:
                        return Resources.IDS_JOB_TYPE_NAME_BACKUP_ONE_TIME;
                }
            }
        }

        #endregion IJob members

        #region Methods

        /// <summary>
        /// String conversion gives the display name, or null if none is set.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }

        #endregion Methods

        #region IComparable<IJob> members

        public int CompareTo(IJob other)
        {
            return CJobComparer.Compare(this, other);
        }
        #endregion IComparable<IJob> members

        #region IJob implementation
        /// <summary>
        /// CJobBackup is not archive JOB so it always return false
        /// </summary>
        /// <returns>false</returns>
        public bool IsArchiveJob()
        {
            return false;
        }
        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(CJobBackup other)
        {
            // Null is never equal, the same reference is always equal, and otherwise the IDs are
            // compared with the case-sensitive, ordinal String.Equals.
            if (Object.ReferenceEquals(null, other))
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ID.Equals(other.ID);
        }


        ///<inheritdoc/>
        public override bool Equals(object obj)
        {
            // The type test also rejects null, so Equals(null) returns false.
            if (!(obj is CJobBackup))
                return false;

            return this.Equals((CJobBackup)obj);
        }


        ///<inheritdoc/>
        public override int GetHashCode()
        {
            // see: http://stackoverflow.com/questions/263400/what-is-the-best-algorithm-for-an-overridden-system-object-gethashcode
            int hash = 683;
            // The result is 683 * 397 = 271151 plus the hash of the lowercased ID, with int
            // overflow wrapping. Lowercasing gives equal IDs equal hashes.
            int multiplier = 397;

            hash = (hash * multiplier) + ID.ToLower().GetHashCode();

            return hash;
        }
        #endregion IEquatable implementation
    }

    #endregion CJobBackup
}
