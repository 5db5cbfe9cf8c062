/*
 * Builds a one-time, non-cumulative error alert for a job that lists affected mailboxes by email
 * address and public folders by path. Entries are added through AddMailbox and AddPublicFolder,
 * which skip exact duplicates. DetailedDescription orders both lists and renders them under a
 * formatted header. GetAlertDifferents compares two such alerts and keeps only the entries the
 * second does not already contain, returning null when nothing is left. The public-folder
 * collection may be null, for example after deserialization, so code that reads it checks for null
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using C2Common;
using System.Runtime.Serialization;
using Office365Backup.Common.Properties;

namespace Office365Backup.Common.Alerts
{
    [DataContract(Namespace = "http://www.vendor.example")]
    public class EngineAlertLicensingNoSeats : IEngineAlert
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
        /// One affected mailbox, identified only by its email address; the parameterless
        /// constructor leaves the address null.
        /// </summary>
        [DataContract(Namespace = "http://www.vendor.example")]
        public class Mailbox
        {
            [DataMember]
            public string EmailAddress
            {
                get;
                set;
            }

            public Mailbox()
            {

            }

            public Mailbox(string strEmailAddress)
            {
                EmailAddress = strEmailAddress;
            }
        }

        /// <summary>
        /// One affected public folder, identified only by its path; the parameterless constructor
        /// leaves the path null.
        /// </summary>
        [DataContract(Namespace = "http://www.vendor.example")]
        public class PublicFolder
        {
            [DataMember]
            public string Path
            {
                get;
                set;
            }

            public PublicFolder()
            {

            }

            public PublicFolder(string strPath)
            {
                Path = strPath;
            }
        }

        /// <summary>
        /// Data-contract collection type for the mailbox list; PublicFoldersCollection below does
        /// the same for folders.
        /// </summary>
        [CollectionDataContract(Namespace = "http://www.vendor.example")]
        public class MailboxCollection : CCollectionT<Mailbox>
        {
            public MailboxCollection()
            {
            }

            public MailboxCollection(IEnumerable<Mailbox> items)
                : base(items)
            {
            }
        }

        [CollectionDataContract(Namespace = "http://www.vendor.example")]
        public class PublicFoldersCollection : CCollectionT<PublicFolder>
        {
            public PublicFoldersCollection()
            {
            }

            public PublicFoldersCollection(IEnumerable<PublicFolder> items)
                : base(items)
            {
            }
        }

        [DataMember]
        public MailboxCollection Mailboxes
        {
            get;
            set;
        }

        [DataMember]
        public PublicFoldersCollection PublicFolders
        {
            get;
            set;
        }
        
        /// <summary>
        /// DateTime.MinValue here means no creation time was stored, which makes Created report
        /// Lmt.
        /// </summary>
        private DateTime m_Created;

        #region ctors

        public EngineAlertLicensingNoSeats()
            : base()
        {
            // Both collections start empty here, so AddMailbox and DetailedDescription can use
            // Mailboxes directly on alerts built through this constructor.
            Mailboxes = new MailboxCollection();
            PublicFolders = new PublicFoldersCollection();
            Lmt = DateTime.Now;
            Created = DateTime.Now;
        }

        public EngineAlertLicensingNoSeats(String strJobName, String strJobID)
            : this()
        {
            JobName = strJobName;
            // The ID comes from the job ID, giving one no-seats alert ID per job; the JobID
            // property is left unset.
            ID = "ID_LicensingNoSeats:" + strJobID;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the address only if no entry already has exactly the same string. The comparison is
        /// case-sensitive, so two addresses that differ only in case are both kept.
        /// </summary>
        public void AddMailbox(String strMailboxEmailAddress)
        {
            if (Mailboxes.FirstOrDefault(x => x.EmailAddress == strMailboxEmailAddress) == null)
                Mailboxes.Add(new Mailbox(strMailboxEmailAddress));
        }

        public void AddPublicFolder(String strPath)
        {
            // The folder collection can be null, for instance on an alert whose serialized data
            // carried none, so it is recreated before the duplicate check.
            if (PublicFolders == null)
                PublicFolders = new PublicFoldersCollection();

            // Same exact, case-sensitive duplicate check as AddMailbox, applied to the path.
            if(PublicFolders.FirstOrDefault(x => x.Path == strPath)==null)
                PublicFolders.Add(new PublicFolder(strPath));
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
        public string JobName
        {
            get;
            private set;
        }
        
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

        public EnumAlertType AlertType
        {
            get { return EnumAlertType.OneTime; }
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertError; }
        }

        public string ShortDescription
        {
            get 
            {
                return String.Format(Resources.IDS_NO_SEATS_ALERT_TITLE, JobName);
            }
        }

        public string DetailedDescription
        {
            get
            {
                // Both lists are passed comparisons that order entries by address or path with
                // ordinal comparison ignoring case, so the text lists them alphabetically whatever
                // order they were added in.
                Mailboxes.Sort(delegate(Mailbox x, Mailbox y)
                {
                    return String.Compare(x.EmailAddress, y.EmailAddress, StringComparison.OrdinalIgnoreCase);
                });

                if (PublicFolders != null)
                    PublicFolders.Sort(delegate(PublicFolder x, PublicFolder y)
                    {
                        return String.Compare(x.Path, y.Path, StringComparison.OrdinalIgnoreCase);
                    });

                StringBuilder stb = new StringBuilder();

                // The result is the formatted header line, an empty line, then one line per
                // mailbox followed by one line per folder. For example, two mailboxes and one
                // folder give the header, a blank line and three entry lines, each ending in a
                // newline.
                stb.Append(String.Format(Resources.IDS_NO_SEATS_ALERT_DESCRIPTION, JobName));
                stb.AppendLine();
                stb.AppendLine();
                foreach(Mailbox item in Mailboxes)
                {
                    stb.AppendLine(item.EmailAddress);
                }
                if (PublicFolders != null)
                    foreach (PublicFolder item in PublicFolders)
                    {
                        stb.AppendLine(item.Path);
                    }

                return stb.ToString();
            }
        }

        /// <summary>
        /// Returns the entries of presentedAlert that alertToCompare does not already list, or null
        /// when there are none; both arguments must be non-null. Removals are made on the object
        /// ProceedWcf returns for presentedAlert, and matching uses exact string equality.
        /// </summary>
        public static EngineAlertLicensingNoSeats GetAlertDifferents(EngineAlertLicensingNoSeats presentedAlert, EngineAlertLicensingNoSeats alertToCompare)
        {
            C2Common.Ensure.ParamNotNull(presentedAlert, "presentedAlert");
            C2Common.Ensure.ParamNotNull(alertToCompare, "alertToCompare");

            EngineAlertLicensingNoSeats diffAlert = CObjectCloner<EngineAlertLicensingNoSeats>.ProceedWcf(presentedAlert);

            // Walks backwards so that RemoveAt only shifts entries already visited; a forward loop
            // would skip the entry after each removal.
            for (int mailboxesIndex = diffAlert.Mailboxes.Count - 1; mailboxesIndex >= 0; mailboxesIndex--)
            {
                // Example: presented mailboxes {a, b, c} checked against {b, d} leave {a, c} in
                // diffAlert.
                if (alertToCompare.Mailboxes.FirstOrDefault(x => x.EmailAddress == diffAlert.Mailboxes[mailboxesIndex].EmailAddress) != null)
                {
                    diffAlert.Mailboxes.RemoveAt(mailboxesIndex);
                }
            }

            if (diffAlert.PublicFolders != null)
            {
                for (int foldersIndex = diffAlert.PublicFolders.Count - 1; foldersIndex >= 0; foldersIndex--)
                {
                    // When the compared alert has no folder collection, no folder is removed and
                    // all of presentedAlert's folders count as new.
                    if (alertToCompare.PublicFolders != null &&
                        alertToCompare.PublicFolders.FirstOrDefault(x => x.Path == diffAlert.PublicFolders[foldersIndex].Path) != null)
                    {
                        diffAlert.PublicFolders.RemoveAt(foldersIndex);
                    }
                }
            }

            // An alert left with no mailboxes and no folders, or with a null folder collection, is
            // returned as null rather than as an empty alert. For example, presented mailboxes {a}
            // checked against {a}, with no folders, return null.
            if (diffAlert.Mailboxes.Count == 0 && 
                (diffAlert.PublicFolders == null || diffAlert.PublicFolders.Count == 0)
                )
                    return null;
            else
                return diffAlert;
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
