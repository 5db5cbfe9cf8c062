/*
 * An alert raised when one job is held up by another job, naming both jobs in its text. It has a
 * fixed per-job ID, so a later alert for the same job gets the same ID and can be found or removed
 * by it. It is Permanent, in the error group and not cumulative. The nested Settings class holds
 * whether this kind of alert is active and whether it is emailed, and reports the same group as
 * the alert.
 */
using System;
using Office365Backup.Common.Properties;
using Office365Backup.Common.Settings;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Alerts
{
    /// <summary>
    /// Engine alert indicating that the job has been temporarily blocked by another job.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class EngineAlertJobBlocked : IEngineAlert
    {
        #region Properties

        [DataMember]
        public string ID
        {
            get;
            set;
        }

        [DataMember]
        public string JobID
        {
            get;
            set;
        }

        [DataMember]
        public DateTime Lmt
        {
            get;
            set;
        }         

        /// <summary>
        /// Holds the assigned creation time; it stays at default(DateTime) if it is never set, for
        /// example when serialized data has no value for it.
        /// </summary>
        private DateTime m_Created;

        [DataMember]
        public DateTime Created
        {
            // Falls back to Lmt while no creation time has been set, so Created is never reported
            // as the default minimum date if Lmt is set.
            get  { return (m_Created != default(DateTime)) ? m_Created : Lmt; }
            set  { m_Created = value;  }
        }

        [DataMember]
        public string JobName
        {
            get;
            set;
        }

        [DataMember]
        public string BlockerName
        {
            get;
            set;
        }

        #endregion Properties

        #region Constructors

        //for ser/deser
        public EngineAlertJobBlocked()
        { }

        public EngineAlertJobBlocked(IJob job)
        {
            C2Common.Ensure.ParamNotNull(job, "job");

            // Builds the ID only from the job ID, for example job "7" gives "ID_JobBlocked:7", so
            // at most one such alert per job can be told apart by ID.
            this.ID = "ID_JobBlocked:" + job.ID;
            this.JobID = job.ID;
            this.JobName = job.DisplayName;
            this.Lmt = DateTime.Now;
            this.Created = DateTime.Now;
        }

        /// <summary>
        /// Runs the single-job constructor first and then records which job caused the block;
        /// without a blocker name, the detailed text shows an empty name.
        /// </summary>
        public EngineAlertJobBlocked(IJob job, string strBlockerName) : this (job)
        {
            this.BlockerName = strBlockerName;
        }

        #endregion Constructors

        #region CEngineAlert Members

        public string ShortDescription
        {
            get
            {
                return String.Format( "Job '{0}' has been temporarily blocked", this.JobName );
            }
        }

        public EnumAlertType AlertType
        {
            get { return EnumAlertType.Permanent; }
        }


        public string DetailedDescription
        {
            get
            {
                return String.Format( "Job '{0}' has been temporarily blocked by job '{1}'. Blockages might occur when multiple jobs work on the same mailbox.", this.JobName, this.BlockerName);
            }
        }

        public double SortOrder
        {
            get { return 100; }
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertError; }
        }

        #endregion

        #region Cumulative

        public bool Cumulative
        {
            get { return false;  }
        }

        #endregion  Cumulative

        /// <summary>
        /// Represents configuration of alert about blocked job.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com")]
        public class Settings : IEngineAlertSettings
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Settings"/> class with default values.
            /// </summary>
            public Settings()
            {
                // By default the alert is shown but not sent by email.
                this.Active = true;
                this.SendViaEmail=false;
            }

            public Settings(bool bActive, bool bSendViaEmail)
            {   
                this.Active = bActive;
                this.SendViaEmail = bSendViaEmail;
            }

            [DataMember]
            public bool Active
            {
                get;
                set;
            }

            [DataMember]
            public bool SendViaEmail
            {
                get;
                set;
            }

            #region IEngineAlertSettings Members

            public EnumAlertGroup AlertGroup
            {
                get { return EnumAlertGroup.AlertError; }
            }

            #endregion
        }

    }
}
