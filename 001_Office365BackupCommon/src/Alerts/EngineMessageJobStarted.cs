/*
 * A one-time information message saying that a job has started, holding the job's name, type name
 * and ID. The parameterless constructor gives each instance a new GUID as its ID and sets both
 * timestamps to the current local time. The job constructor runs that constructor first and then
 * copies the job fields. Both description texts are built on demand from the stored fields. The
 * nested Settings class holds whether these messages are active and whether they are emailed.
 */
using System;
using System.Runtime.Serialization;

using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Alerts
{
    /// <summary>
    /// Represents message about job start.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class EngineMessageJobStarted : IEngineAlert
    {
        #region Constructors

        public EngineMessageJobStarted()
            : base()
        {
            // A new GUID for each message, so two start messages for the same job have different
            // IDs and neither replaces the other.
            this.ID = Guid.NewGuid().ToString();

            this.Lmt = DateTime.Now;
            this.Created = DateTime.Now;
        }

        /// <summary>
        /// Initializes new instance of EngineMessageJobStarted.
        /// </summary>
        public EngineMessageJobStarted(IJob job)
            : this()
        {
            // The base initialization has already run, so ID and timestamps are set before the job
            // fields are copied.
            C2Common.Ensure.ParamNotNull(job, "job");

            this.JobName = job.DisplayName;
            // Stores the job's type display name, which appears before the word "job" in both
            // texts.
            this.JobType = job.TypeDisplayName;
            this.JobID = job.ID;
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public string JobName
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
        public string JobType
        {
            get;
            set;
        }

        public double SortOrder
        {
            get { return 0; }
        }

        public EnumAlertType AlertType
        {
            get { return EnumAlertType.OneTime; }
        }

        #endregion Properties

        #region IEngineAlert Members

        [DataMember]
        public DateTime Lmt
        {
            get;
            set;
        }

        [DataMember]
        public DateTime Created
        {
            get;
            set;
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertInfo; }
        }

        public string ShortDescription
        {
            get
            {
              return String.Format( "{0} job '{1}' started", this.JobType, this.JobName );

            }
        }

        public string DetailedDescription
        {
            get
            {
                // Created is formatted with the default DateTime conversion for the current
                // culture.
                return String.Format("{0} job '{1}' started on {2}.", this.JobType, this.JobName, this.Created );
            }
        }

        [DataMember]
        public string ID
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses reflection to find the enum field that has the value's name and returns the text of
        /// its first DescriptionAttribute. If the field has no such attribute, it returns the name
        /// itself.
        /// </summary>
        private string GetEnumDescription(Enum value)
        {
            var fi = value.GetType().GetField(value.ToString());

            var attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;

            return value.ToString();
        }

        #endregion Methods

        #region Cumulative

        public bool Cumulative
        {
            get { return false;  }
        }

        #endregion  Cumulative


        /// <summary>
        /// Represents configuration of messages about started jobs.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com")]
        public class Settings : IEngineAlertSettings
        {
            public Settings(bool bActive, bool bSendViaEmail)
            {
                this.Active = bActive;
                this.SendViaEmail = bSendViaEmail;
            }

            /// <summary>
            /// By default the message is shown but not sent by email.
            /// </summary>
            public Settings()
            {
                this.Active = true;
                this.SendViaEmail = false;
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
                get { return EnumAlertGroup.AlertInfo; }
            }

            #endregion
        }
    }
}
