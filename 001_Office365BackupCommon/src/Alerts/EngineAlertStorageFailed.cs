/*
 * Defines a permanent error alert that lists storages which failed to mount, each with its name
 * and error message. Every instance reports the same fixed ID and a sort key of 0.
 * GetAlertDifferents compares a presented alert with another one. It returns an alert holding just
 * the storages of the first that the second lacks, or null when there are none. Created falls back
 * to Lmt when unset, and the nested Settings holds the on/off and email flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using C2Common;

namespace Office365Backup.Common.Alerts
{
    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public class EngineAlertStorageFailed : IEngineAlert
    {
        #region IEngineAlert Members
        /// <summary>
        /// The constructors always set this to an array, which is empty by default;
        /// DetailedDescription prints one line per entry.
        /// </summary>
        [DataMember]
        public EngineAlertStorageFailed.StorageInfo[] StorageInfos { get; set; }

        [DataContract(Namespace = Constants.Name.DataContractNamespace)]
        public class StorageInfo
        {
            #region C'tor
            public StorageInfo() { }
            public StorageInfo(string strStorageName, string strErrorMessage)
                : this()
            {
                StorageName = strStorageName;
                ErrorMesssage = strErrorMessage;
            }
            #endregion
            [DataMember] 
            public string StorageName { get; set; }
            [DataMember] 
            public string ErrorMesssage { get; set; }
        }

        /// <summary>
        /// Backing field for Created; DateTime.MinValue means unset, for example after
        /// deserialization of data without Created.
        /// </summary>
        private DateTime m_Created;
        [DataMember] public DateTime Lmt { get; set; }
        [DataMember]
        public DateTime Created
        {
            get
            {
                // Falls back to Lmt so an unset creation time never shows as DateTime.MinValue.
                if (m_Created == DateTime.MinValue)
                    return Lmt;

                return m_Created;
            }
            set
            {
                m_Created = value;
            }
        }
        #endregion
        #region C'tor
        /// <summary>
        /// Starts with an empty list rather than null.
        /// </summary>
        public EngineAlertStorageFailed()
        : this(new EngineAlertStorageFailed.StorageInfo[] {})
        {
        }

        public EngineAlertStorageFailed(IEnumerable<EngineAlertStorageFailed.StorageInfo> items)
        {
            // ToArray stores a separate array, so later changes to the source sequence do not
            // alter the alert. A null items argument makes ToArray throw.
            StorageInfos = items.ToArray();
            Lmt = DateTime.Now;
            Created = DateTime.Now;
        }
        #endregion
        #region IEngineAlert Memebers
        public string ShortDescription
        {
            get 
            { 
                return "Storage failed to mount"; 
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
                StringBuilder sb = new StringBuilder();
                // A header line is followed by one "name : error" line per storage, for example
                // "Disk1 : Access denied".
                sb.AppendLine("The following storages failed to mount. " + 
                              "Check if the storages exist in their original locations.");
                foreach (var storageInfo in StorageInfos)
                {
                    sb.Append(storageInfo.StorageName);
                    sb.Append(" : ");
                    sb.AppendLine(storageInfo.ErrorMesssage);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The constant ID means any two storage-failed alerts share one identity, whatever
        /// storages they list.
        /// </summary>
        public string ID
        {
            get { return "ID_EngineAlertStorageFailed"; }
        }

        [DataMember] public string JobID { get; set; }

        /// <summary>
        /// A fixed key of 0 sorts below the storage-space alert's 1 and far below time-based keys
        /// such as the job overtime alert's.
        /// </summary>
        public double SortOrder
        {
            get { return 0; }
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertError; }
        }

        /// <summary>
        /// Both arguments must be non-null. The result keeps only the entries of presentedAlert
        /// that have no match in alertToCompare.
        /// </summary>
        public static EngineAlertStorageFailed GetAlertDifferents(EngineAlertStorageFailed presentedAlert, EngineAlertStorageFailed alertToCompare)
        {
            Ensure.ParamNotNull(presentedAlert, "presentedAlert");
            Ensure.ParamNotNull(alertToCompare, "alertToCompare");
            // The result is built from the ProceedWcf output for presentedAlert, and the loop
            // reads entries from that result.
            EngineAlertStorageFailed difference = CObjectCloner<EngineAlertStorageFailed>.ProceedWcf(presentedAlert);
            List<StorageInfo> diffList = new List<StorageInfo>();
            for (int infoIndex = 0; infoIndex < difference.StorageInfos.Length; ++infoIndex)
            {
                if (alertToCompare.StorageInfos.FirstOrDefault((x) =>
                {
                    // Two entries match when StorageName + ErrorMesssage gives the same string.
                    // For example, "Disk1" with "Access denied" matches any entry that also joins
                    // to "Disk1Access denied".
                    return x.StorageName + x.ErrorMesssage == difference.StorageInfos[infoIndex].StorageName + difference.StorageInfos[infoIndex].ErrorMesssage;
                }) == null)
                    diffList.Add(difference.StorageInfos[infoIndex]);
            }
            // Null means nothing new: every listed storage already appears in alertToCompare, or
            // presentedAlert lists none.
            if (diffList.Count == 0)
                return null;

            // Only the unmatched entries remain in the returned alert.
            difference.StorageInfos = diffList.ToArray();
            return difference;
        }

        #endregion

        public bool Cumulative
        {
            get { return false; }
        }

        [DataContract(Namespace = Constants.Name.DataContractNamespace)]
        public class Settings : IEngineAlertSettings
        {
            #region C'tor
            /// <summary>
            /// Defaults to active, with no email.
            /// </summary>
            public Settings() { Active = true; SendViaEmail = false; }
            public Settings(bool bActive, bool bSendViaEmail) { Active = bActive; SendViaEmail = bSendViaEmail; }
            #endregion
            #region IEngineAlertSettings Memebers
            [DataMember] public bool Active { get; set; }
            [DataMember] public bool SendViaEmail { get; set; }
            public EnumAlertGroup AlertGroup { get { return EnumAlertGroup.AlertError; } }
            #endregion
        }
    }
}
