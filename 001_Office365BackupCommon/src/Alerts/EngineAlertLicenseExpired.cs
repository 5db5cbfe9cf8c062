/*
 * Describes a permanent, non-cumulative error alert for an expired license, serialized through
 * data contracts. The constructor that takes a license type stores it and derives the alert ID
 * from it. ShortDescription, DetailedDescription and BuyLicenseLink all branch on that stored type
 * each time they are read, so it must be set before they are used. Created falls back to Lmt when
 * no creation time has been stored.
 */
using System;
using C2Common;
using C2Common.EnumExtensions;
using System.Runtime.Serialization;
using C2WinUI;
using Office365Backup.Common.Properties;
using Backup.Configuration;

namespace Office365Backup.Common.Alerts
{
    [DataContract(Namespace = "http://www.vendor.example")]
    public class EngineAlertLicenseExpired : IEngineAlert
    {
        /// <summary>
        /// Per-alert settings: active by default, with email off unless the second constructor is
        /// given true; the group is fixed to error.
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
        /// Backing field for Created; DateTime.MinValue here means no creation time was stored,
        /// which makes Created report Lmt.
        /// </summary>
        private DateTime m_Created;

        [DataMember]
        public EnumLicenseType LicenseType;

        #region Constructors

        public EngineAlertLicenseExpired()
            : base()
        {
            // Lmt and Created each read the clock separately, so the two values can differ
            // slightly.
            Lmt = DateTime.Now;
            Created = DateTime.Now;
        }

        public EngineAlertLicenseExpired(EnumLicenseType licenseType)
            : this()
        {
            Ensure.ParamNotNull(licenseType, "licenceType");
            LicenseType = licenseType;
            // The ID is a fixed prefix plus the license type's description, so every alert of this
            // kind for the same license type gets the same ID, while a Trial alert and a Retail
            // alert get different ones.
            ID = "ID_LicenseExpired:" + licenseType.ToDescription();
        }

        #endregion

        #region IEngineAlert Members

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

        [DataMember]
        public DateTime Created
        {
            get
            {
                // Example: an alert whose stored creation time is MinValue but whose Lmt is set
                // reports that Lmt as its creation time.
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

        [DataMember]
        public double SortOrder
        {
            // Always reads 0 and ignores assignments, so every alert of this kind has the same
            // sort order and a deserialized value has no effect.
            get
            {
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
            get { return EnumAlertType.Permanent; }
        }

        public string ShortDescription
        {
            get
            {
                // Only Retail and Trial have texts; any other license type yields null, and
                // DetailedDescription below does the same.
                switch (LicenseType)
                {
                    case EnumLicenseType.Retail:
                        return Resources.IDS_LICENSE_RETAIL_EXPIRED_TITLE;

                    case EnumLicenseType.Trial:
                        return Resources.IDS_LICENSE_TRIAL_EXPIRED_TITLE;

                    default:
                        return null;
                }
            }
        }

        public string DetailedDescription
        {
            get
            {
                switch (LicenseType)
                {
                    case EnumLicenseType.Retail:
                        return Resources.IDS_LICENSE_RETAIL_EXPIRED_DESCRIPTION;

                    case EnumLicenseType.Trial:
                        return Resources.IDS_LICENSE_TRIAL_EXPIRED_DESCRIPTION;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Reloads the help configuration on every read. Retail gets the renewal link and every
        /// other license type gets the full-version purchase link. Any exception while loading or
        /// reading the configuration falls back to a fixed address.
        /// </summary>
        public string BuyLicenseLink
        {
            get
            {
                try
                {
                    if (LicenseType == EnumLicenseType.Retail)
                        return CHelpConfigLoader<HelpConfig>.Load().UrlRetailExpiredRenewSubscription;
                    else return CHelpConfigLoader<HelpConfig>.Load().UrlBuyFullVersion;
                }
                catch { return "www.vendor.example/backup-for-exchange/"; }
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
    }
}
