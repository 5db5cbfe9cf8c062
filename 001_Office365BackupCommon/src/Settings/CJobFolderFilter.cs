/*
 * Flags which of seven special mailbox folders a job includes, with defaults, methods to set all
 * flags on or off, a text list of the folders that are off, and a check for folders newly turned
 * on compared with an older filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace Office365Backup.Common.Settings
{
    /// <summary>
    /// Represents the set of special folders included in a job.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com", Name = "FolderFilter")]
    public class CJobFolderFilter
    {
        #region Properties

        [DataMember]
        public bool DeletedItems
        {
            get;
            set;
        }

        [DataMember]
        public bool Drafts
        {
            get;
            set;
        }

        [DataMember]
        public bool InfectedItems
        {
            get;
            set;
        }

        [DataMember]
        public bool JunkEmail
        {
            get;
            set;
        }

        [DataMember]
        public bool Outbox
        {
            get;
            set;
        }

        [DataMember]
        public bool RssSubscriptions
        {
            get;
            set;
        }

        [DataMember]
        public bool SyncIssues
        {
            get;
            set;
        }

        public bool EnabledAllFolders
        {
            get
            {
                // True only when all seven flags are set; a filter with default values returns
                // false because four of them are off.
                return this.DeletedItems && this.Drafts && this.InfectedItems && this.JunkEmail && this.Outbox && this.RssSubscriptions && this.SyncIssues;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// By default Deleted Items, Drafts and RSS Subscriptions are on, and the other four are
        /// off.
        /// </summary>
        public CJobFolderFilter()
        {
            this.DeletedItems = true;
            this.Drafts = true;
            this.InfectedItems = false;
            this.JunkEmail = false;
            this.Outbox = false;
            this.RssSubscriptions = true;
            this.SyncIssues = false;
        }

        #endregion Constructors

        #region Methods

        public void EnableAllFolders()
        {
            this.DeletedItems = true;
            this.Drafts = true;
            this.InfectedItems = true;
            this.JunkEmail = true;
            this.Outbox = true;
            this.RssSubscriptions = true;
            this.SyncIssues = true;
        }

        public void DisableAllFolders()
        {
            this.DeletedItems = false;
            this.Drafts = false;
            this.InfectedItems = false;
            this.JunkEmail = false;
            this.Outbox = false;
            this.RssSubscriptions = false;
            this.SyncIssues = false;
        }

        /// <summary>
        /// Lists the names of the folders that are off, in a fixed order and joined by ", ". With
        /// the defaults this gives "Infected Items, Junk E-mail, Outbox, Sync Issues". With every
        /// folder on it gives an empty string.
        /// </summary>
        public string DisabledFoldersToString()
        {
            var disabledFolders = new List<string>();

            if (!this.DeletedItems)
                disabledFolders.Add("Deleted Items");

            if (!this.Drafts)
                disabledFolders.Add("Drafts");

            if (!this.InfectedItems)
                disabledFolders.Add("Infected Items");

            if (!this.JunkEmail)
                disabledFolders.Add("Junk E-mail");

            if (!this.Outbox)
                disabledFolders.Add("Outbox");

            if (!this.RssSubscriptions)
                disabledFolders.Add("RSS Subscriptions");

            if (!this.SyncIssues)
                disabledFolders.Add("Sync Issues");

            return String.Join(", ", disabledFolders);
        }

        /// <summary>
        /// Checks whether this filter enables any folder that the older filter had disabled.
        /// </summary>
        public bool HasEnabledFoldersInComparisonTo(CJobFolderFilter olderJobFolderFilter)
        {
            C2Common.Ensure.ParamNotNull(olderJobFolderFilter, "olderJobFolderFilter");

            if (this.DeletedItems && !olderJobFolderFilter.DeletedItems)
                return true;

            if (this.Drafts && !olderJobFolderFilter.Drafts)
                return true;

            if (this.InfectedItems && !olderJobFolderFilter.InfectedItems)
                return true;

            if (this.JunkEmail && !olderJobFolderFilter.JunkEmail)
                return true;

            if (this.Outbox && !olderJobFolderFilter.Outbox)
                return true;

            if (this.RssSubscriptions && !olderJobFolderFilter.RssSubscriptions)
                return true;

            if (this.SyncIssues && !olderJobFolderFilter.SyncIssues)
                return true;

            return false;
        }

        #endregion Methods
    }
}
