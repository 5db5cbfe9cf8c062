/*
 * Describes a one-time, non-cumulative error alert that gives a demo-licensing notice about a
 * job's restore or PST export. The three-argument constructor records the job name, builds the ID
 * from the job ID and stores which operation raised the notice. ShortDescription and
 * DetailedDescription format resource texts with the job name, and DetailedDescription chooses its
 * text from the stored context. Created falls back to Lmt when no creation time is stored.
 */
using System;
using C2Common;
using System.Runtime.Serialization;
using C2Common.EnumExtensions;
using Office365Backup.Common.Properties;

namespace Office365Backup.Common.Alerts
{
    [DataContract(Namespace = "http://www.vendor.example")]
    public class EngineAlertLicensingDemoInfo : IEngineAlert
    {
        /// <summary>
        /// Settings default to active with email off; the bool constructor changes only
        /// SendViaEmail.
        /// </summary>
        [DataContract(Namespace = "http://www.vendor.example")]
        public class Settings : IEngineAlertSettings
        {
            public Settings()
            {
                Active = true;
                SendViaEmail = false;
            }

            public Settings(Boolean bSendViaEmail)
            {
                Active = true;
                SendViaEmail = bSendViaEmail;
            }

            [DataMember]
            public Boolean Active
            {
                get;
                set;
            }

            [DataMember]
            public Boolean SendViaEmail
            {
                get;
                set;
            }

            public EnumAlertGroup AlertGroup
            {
                get { return EnumAlertGroup.AlertError; }
            }
        }

        /// <summary>
        /// DateTime.MinValue here means no creation time was stored; Created then reports Lmt.
        /// </summary>
        private DateTime m_Created;

        [DataMember]
        public string ID
        {
            get;
            set;
        }

        [DataMember]
        public LicensingDemoInfoContext InfoContext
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

        [DataMember]
        public DateTime Created
        {
            get
            {
                if (m_Created == System.DateTime.MinValue)
                    return Lmt;
                else
                    return m_Created;
            }
            set
            {
                m_Created = value;
            }
        }

        /// <summary>
        /// Set only by the three-argument constructor here, or by deserialization. If the
        /// parameterless constructor is used it stays null, and the descriptions format it as empty
        /// text.
        /// </summary>
        [DataMember]
        public string JobName
        {
            get;
            private set;
        }

        #region ctors

        public EngineAlertLicensingDemoInfo()
            : base()
        {
            Lmt = DateTime.Now;
            Created = DateTime.Now;
        }

        public EngineAlertLicensingDemoInfo(String strJobName, String strJobID, LicensingDemoInfoContext infoContext)
            : this()
        {
            JobName = strJobName;
            // The ID is built from the job ID, so two notices for the same job share an ID even
            // when their contexts differ; the job ID itself is not stored in JobID.
            ID = "ID_LicensingDemoInfo:" + strJobID;
            InfoContext = infoContext;
        }

        #endregion

        #region IEngineAlert Members

        [DataMember]
        public double SortOrder
        {
            get
            {
                // Always 0; assignments, including deserialized ones, are dropped.
                return 0;
            }
            set 
            {
            }
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertError; }
        }

        public EnumAlertType AlertType
        {
            get { return EnumAlertType.OneTime; }
        }

        public string ShortDescription
        {
            get
            {
                return String.Format(Resources.IDS_DEMO_ALERT_TITLE, JobName);
            }
        }

        public string DetailedDescription
        {
            get
            {
                // Restore and PstExport each have their own resource text. Any other value, such
                // as an out-of-range cast, gives an empty string rather than null.
                switch (InfoContext)
                {
                    case LicensingDemoInfoContext.Restore:
                        return String.Format(Resources.IDS_DEMO_ALERT_DESCRIPTION, JobName);

                    case LicensingDemoInfoContext.PstExport:
                        return String.Format(Resources.IDS_DEMO_ALERT_DESCRIPTION_PST_EXPORT, JobName);

                    default:
                        return String.Empty;
                }
                
            }
        }

        public Boolean Cumulative
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region enums

        /// <summary>
        /// Names the operation that raised the notice; its value selects the detailed text.
        /// </summary>
        public enum LicensingDemoInfoContext
        {
            Restore,
            PstExport
        }
        #endregion
    }
}
