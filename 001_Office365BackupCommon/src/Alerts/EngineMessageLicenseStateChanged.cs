/*
 * A one-time information message reporting that the program's license has been activated. It
 * records the seat count, expiration date and license version. Like the job-start message, it gets
 * a new GUID ID and current-time timestamps from its parameterless constructor, which the value
 * constructor runs first. The detailed text depends on the license version. The nested Settings
 * class holds whether these messages are active and whether they are emailed.
 */
using System;
using System.Runtime.Serialization;


namespace Office365Backup.Common.Alerts
{
    /// <summary>
    /// Represents message about license state change.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class EngineMessageLicenseStateChanged : IEngineAlert
    {
        #region Constructors

        public EngineMessageLicenseStateChanged()
            : base()
        {
            // A new GUID for each message, so each license change produces its own message.
            this.ID = Guid.NewGuid().ToString();

            this.Lmt = DateTime.Now;
            this.Created = DateTime.Now;
        }

        public EngineMessageLicenseStateChanged(uint nSeatsCount, DateTime expirationDate, ELicenseVersion licenseVersion)
            : this()
        {
            // No constructor sets JobID, so it stays null unless a caller assigns it.
            this.SeatsCount = nSeatsCount;
            this.ExpirationDate = expirationDate;
            this.LicenseVersion = licenseVersion;
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public uint SeatsCount
        {
            get;
            set;
        }

        [DataMember]
        public DateTime ExpirationDate
        {
            get;
            set;
        }

        [DataMember]
        public ELicenseVersion LicenseVersion
        {
            get;
            set;
        }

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

        public double SortOrder
        {
            get { return 0; }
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

        public EnumAlertType AlertType
        {
            get { return EnumAlertType.OneTime; }
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertInfo; }
        }

        public string ShortDescription
        {
            get
            {
                return String.Format("Program activated successfully");
            }
        }

        public string DetailedDescription
        {
            get
            {
                // For demo and time-limited licenses the text says the mailbox count is unlimited
                // and leaves out SeatsCount. For every other version it gives the seat count, for
                // example "covers 50 mailboxes". Both texts end with the expiration date in short
                // form for the current culture.
                string s = string.Empty;

                if (LicenseVersion == ELicenseVersion.LicenseDemo || LicenseVersion == ELicenseVersion.LicenseTimeLimited)
                    s = string.Format("CalneLia Backup has been successfully activated. Your subscription covers unlimited number of mailboxes and is valid until {0}.", ExpirationDate.ToShortDateString());
                else
                    s = string.Format("CalneLia Backup has been successfully activated. Your subscription covers {0} mailboxes and is valid until {1}.", SeatsCount, ExpirationDate.ToShortDateString());

                return s;
            }
        }

        #endregion

        #region Cumulative

        public bool Cumulative
        {
            get { return false;  }
        }

        #endregion  Cumulative

        /// <summary>
        /// Represents configuration of messages about license state changes.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com")]
        public class Settings : IEngineAlertSettings
        {
            /// <summary>
            /// By default the message is shown but not sent by email.
            /// </summary>
            public Settings()
            {
                this.Active = true;
                this.SendViaEmail = false;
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
                get { return EnumAlertGroup.AlertInfo; }
            }

            #endregion
        }
    }
}
