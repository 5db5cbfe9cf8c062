/*
 * Defines a permanent error alert for storages low on free space, listing each storage's name and
 * remaining bytes. The remaining bytes are displayed through Bytes formatting with one fractional
 * digit. GetAlertDifferents compares using that same formatted text, so byte counts that display
 * alike are treated as unchanged. Every instance reports one fixed ID and a sort key of 1. The
 * nested Settings carries a size limit as well as the on/off and email flags.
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
    public class EngineAlertStorageSpace : IEngineAlert
    {
        #region IEngineAlert Members
        [DataMember]
        public EngineAlertStorageSpace.StorageInfo[] StorageInfos { get; set; }

        [DataContract(Namespace = Constants.Name.DataContractNamespace)]
        public class StorageInfo
        {
            #region C'tor
            public StorageInfo() { }
            public StorageInfo(string strStorageName, long iBytesLeft)
                : this()
            {
                StorageName = strStorageName;
                BytesLeft = iBytesLeft;
            }
            #endregion
            [DataMember]
            public string StorageName { get; set; }
            [DataMember]
            public long BytesLeft { get; set; }
            /// <summary>
            /// Display text for BytesLeft, using one fractional digit. GetAlertDifferents compares
            /// entries by this rounded form, not by the raw count.
            /// </summary>
            public string BytesLeftFormated { get { return Bytes.FromBytes(BytesLeft).ToStringOneFractionalDigit(); } }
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
        public EngineAlertStorageSpace()
            : this(new EngineAlertStorageSpace.StorageInfo[] { })
        {
        }

        public EngineAlertStorageSpace(IEnumerable<EngineAlertStorageSpace.StorageInfo> items)
        {
            // ToArray stores a separate array from the items sequence; a null sequence makes
            // ToArray throw.
            StorageInfos = items.ToArray();
            Lmt = DateTime.Now;
            Created = DateTime.Now;
        }
        #endregion
        #region IEngineAlert Memebers
        public EnumAlertType AlertType
        {
            get { return EnumAlertType.Permanent; }
        }

        public string ShortDescription
        {
            get { return "Storage space is running out"; }
        }

        public string DetailedDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // A null StorageInfos, possible after deserialization, yields an empty description
                // instead of a line per storage.
                if (StorageInfos != null)
                    foreach (var storageInfo in StorageInfos)
                    {
                        // Each storage gives one line of the form "Storage 'name': <formatted
                        // size> left.".
                        sb.Append("Storage '");
                        sb.Append(storageInfo.StorageName);
                        sb.Append("': ");
                        sb.Append(storageInfo.BytesLeftFormated);
                        sb.Append(" left.");
                        sb.AppendLine();
                    }

                return sb.ToString();
            }
        }

        /// <summary>
        /// The constant ID means all storage-space alerts share one identity, whatever storages
        /// they list.
        /// </summary>
        public string ID
        {
            get { return "ID_EngineAlertStorageSpace"; }
        }

        [DataMember] public string JobID { get; set; }

        /// <summary>
        /// A fixed key of 1 sorts just above the storage-failed alert's 0.
        /// </summary>
        public double SortOrder
        {
            get { return 1; }
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertError; }
        }

        /// <summary>
        /// Both arguments must be non-null. The result keeps only the entries of presentedAlert
        /// that have no match in alertToCompare.
        /// </summary>
        public static EngineAlertStorageSpace GetAlertDifferents(EngineAlertStorageSpace presentedAlert, EngineAlertStorageSpace alertToCompare)
        {
            Ensure.ParamNotNull(presentedAlert, "presentedAlert");
            Ensure.ParamNotNull(alertToCompare, "alertToCompare");
            // The result is built from the ProceedWcf output for presentedAlert, and its
            // StorageInfos array is narrowed below.
            EngineAlertStorageSpace difference = CObjectCloner<EngineAlertStorageSpace>.ProceedWcf(presentedAlert);
            List<StorageInfo> diffList = new List<StorageInfo>();
            for (int infoIndex = 0; infoIndex < difference.StorageInfos.Length; ++infoIndex)
            {
                if (alertToCompare.StorageInfos.FirstOrDefault((x) =>
                {
                    // Entries match on name plus formatted size, so a change in BytesLeft counts
                    // as new only when the one-digit display changes too. With no separator, the
                    // name and size text are simply joined.
                    return x.StorageName + Bytes.FromBytes(x.BytesLeft).ToStringOneFractionalDigit() == difference.StorageInfos[infoIndex].StorageName + Bytes.FromBytes(difference.StorageInfos[infoIndex].BytesLeft).ToStringOneFractionalDigit();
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
            [DataMember]
            public double SizeLimit { get; set; }
            #region C'tors
            /// <summary>
            /// 512 * 1024 * 1024 evaluates to 536,870,912 as an int constant before being stored in
            /// the double SizeLimit. The other constructor takes the limit as given.
            /// </summary>
            public Settings() { Active = true; SendViaEmail = false; SizeLimit = 512 * 1024 * 1024; }
            public Settings(bool bActive, bool bSendViaEmail, double iSizeLimit) { Active = bActive; SendViaEmail = bSendViaEmail; SizeLimit = iSizeLimit; }
            #endregion
            #region IEngineAlertSettings Memebers
            [DataMember] public bool Active { get; set; }
            [DataMember] public bool SendViaEmail { get; set; }
            public EnumAlertGroup AlertGroup { get { return EnumAlertGroup.AlertError; } }
            #endregion
        }
    }
}
