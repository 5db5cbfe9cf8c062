/*
 * Describes an error alert for a job in which some items failed, and the failed-item records it is
 * built from. The alert class adds a per-job ID and a short text to EngineAlertJobFailedBase. The
 * static AlertID gives the same ID without an instance, so a caller can look the alert up or
 * remove it in a collection. The nested Settings class holds whether the alert is active, whether
 * it is emailed, and a message count. FailedSyncFolder and FailedMessage extend the base
 * FailedItem. Each builds a multi-line detailed description from its own fields and from the
 * base's CreationTime, ErrorMessage and Stacktrace.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

using Office365Backup.Common.Settings;
using Office365Backup.Common.Properties;


namespace Office365Backup.Common.Alerts
{
    /// <summary>
    /// Engine alert indicating that some messages failed while processing job.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class EngineAlertJobFailedMessages : EngineAlertJobFailedBase
    {
        #region Constructors

        //for ser/deser
        public EngineAlertJobFailedMessages()
        { }

        public EngineAlertJobFailedMessages( IJob job )
            : base( job)
        {
            // Sets the ID after the base constructor has run, so the final ID is always the
            // per-job value from AlertID.
            this.ID = AlertID(job);
        }
        #endregion Constructors

        public override string ShortDescription
        {
            get
            {
                return String.Format( "Some items failed in job '{0}'", this.JobName );
            }
        }

        /// <summary>
        /// identifier of JobFailed Alert for particular job
        /// </summary>
        public static string AlertID(IJob job)
        {
            C2Common.Ensure.ParamNotNull(job, "job");
            return string.Format("JobFailedMessages:{0}", job.ID);
        }

        #region Settings

        /// <summary>
        /// Represents configuration of engine alerts about some messages failing while file transfer.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com")]
        public class Settings : IEngineAlertSettings
        {
            [DataMember]
            public long MessagesCount
            {
                get;
                set;
            }

            /// <summary>
            /// Defaults are active, not emailed, and a message count of zero.
            /// </summary>
            public Settings()
            {
                this.Active = true;
                this.SendViaEmail = false;
                this.MessagesCount = 0;
            }

            public Settings(bool bActive, bool bSendViaEmail, long iMessagesCount)
            {
                this.Active = bActive;
                this.SendViaEmail = bSendViaEmail;
                this.MessagesCount = iMessagesCount;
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

        #endregion Settings

        #region FailedItemBase

        #region FailedSyncFolder

        /// <summary>
        /// The explicit Name sets the serialized contract name, so it does not depend on the
        /// default name derived from the nested type.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com", Name = "FailedSyncFolder")]
        public class FailedSyncFolder : EngineAlertJobFailedBase.FailedItem
        {
            #region Properties

            [DataMember]
            public string MailboxName
            {
                get;
                set;
            }

            [DataMember]
            public string FolderPath
            {
                get;
                set;
            }

            [DataMember]
            public string AdditionalInfo
            {
                get;
                set;
            }


            /// <summary>
            ///     Gets the detailed description of the failed item.
            /// </summary>
            /// <returns> </returns>
            public override string DetailedDescription
            {
                // Builds one line per fact, each ending in CRLF: a heading, the time, the mailbox,
                // the folder, an optional description and the error. A stack trace follows only
                // when one is present.
                get {
                    var builder = new StringBuilder();

                    builder.AppendFormat("Folder synchronization failed\r\n");
                    builder.AppendFormat("Time of occurrence: {0}\r\n", this.CreationTime.ToRegionalDateTimeString());
                    builder.AppendFormat("Mailbox: {0}\r\n", this.MailboxName);
                    builder.AppendFormat("Folder: {0}\r\n", this.FolderPath);
                    
                    // The Description line is left out when AdditionalInfo is null or empty, so
                    // there is no blank label.
                    if(!string.IsNullOrEmpty(this.AdditionalInfo))
                        builder.AppendFormat("Description: {0}\r\n", this.AdditionalInfo);

                    builder.AppendFormat("Error: {0}\r\n", this.ErrorMessage);

                    if(!string.IsNullOrEmpty(this.Stacktrace))
                        builder.AppendFormat("Stacktrace:\r\n{0}\r\n", this.Stacktrace);

                    return builder.ToString();
                }
            }
            #endregion Properties

            #region Constructors

            //for ser/deser
            public FailedSyncFolder()
            { }

            /// <summary>
            /// Initializes a new instance of the <see cref="FailedSyncFolder"/> class.
            /// </summary>
            /// <param name="strMailboxName">Name of the mailbox.</param>
            /// <param name="strFolderPath">The folder path.</param>
            /// <param name="strAdditionalInfo">Some additional information to user.</param>
            /// <param name="strErrorMessage">An error message.</param>
            public FailedSyncFolder(string strMailboxName, string strFolderPath, string strAdditionalInfo, string strErrorMessage)
                : this()
            {
                this.MailboxName = strMailboxName;
                this.FolderPath = strFolderPath;
                this.AdditionalInfo = strAdditionalInfo;
                this.ErrorMessage = strErrorMessage;
            }

            #endregion Constructors
        }
        #endregion

        #region FailedMessage

        /// <summary>
        /// The contract name is also set explicitly here, the same as for FailedSyncFolder.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com", Name = "FailedMessage")]
        public class FailedMessage : EngineAlertJobFailedBase.FailedItem
        {
            #region Properties

            [DataMember]
            public string Subject
            {
                get;
                set;
            }

            [DataMember]
            public string FolderPath
            {
                get;
                set;
            }

            [DataMember]
            public int FailureCount
            {
                get;
                set;
            }

            /// <summary>
            /// A value of zero or less means no attempt limit applies, and the detailed description
            /// then leaves out the attempts line.
            /// </summary>
            [DataMember]
            public int MaxFailureCount
            {
                get;
                set;
            }
            /// <summary>
            /// Gets the detailed description of the failed item.
            /// </summary>
            /// <returns></returns>
            public override string DetailedDescription
            {
                get
                {
                    var builder = new StringBuilder();

                    builder.AppendFormat("Item failed\r\n");
                    builder.AppendFormat("Time of occurrence: {0}\r\n", this.CreationTime.ToRegionalDateTimeString());
                    builder.AppendFormat("Folder: {0}\r\n", this.FolderPath);
                    builder.AppendFormat("Item: {0}\r\n", this.Subject);
                    builder.AppendFormat("Error: {0}\r\n", this.ErrorMessage);

                    // Adds the retry line only when a limit is set. Below the limit it reports the
                    // attempts left; at or above the limit it reports zero left and says the item
                    // will not be retried.
                    if (this.MaxFailureCount > 0)
                    {
                        if (this.FailureCount < this.MaxFailureCount)
                        {
                            // For example, FailureCount 1 and MaxFailureCount 3 give "2 of 3
                            // backup attempts left". Math.Max keeps the shown count from going
                            // below zero.
                            builder.AppendFormat("Information: {0} of {1} backup attempts left. The program will try processing the item in the next cycle again.\r\n", Math.Max( 0, this.MaxFailureCount - this.FailureCount), this.MaxFailureCount);
                        }
                        else
                        {
                            builder.AppendFormat("Information: 0 of {0} backup attempts left. The item won't be processed anymore.\r\n" ,this.MaxFailureCount);
                        }
                    }
                    
                    if(!String.IsNullOrEmpty(this.Stacktrace))
                        builder.AppendFormat("Stacktrace:\r\n{0}\r\n", this.Stacktrace);

                    return builder.ToString();
                }
            }

            #endregion Properties

            #region Constructors

            //for ser/deser
            public FailedMessage()
            { }

            /// <summary>
            /// Initializes a new instance of the <see cref="FailedMessage"/> class.
            /// </summary>
            /// <param name="strSubject">A subject.</param>
            /// <param name="strFolderPath">The folder path.</param>
            /// <param name="strErrorMessage">An error message.</param>
            public FailedMessage(string strSubject, string strFolderPath, string strErrorMessage)
                : this()
            {
                this.Subject = strSubject;
                this.FolderPath = strFolderPath;
                this.ErrorMessage = strErrorMessage;

                // Both counters start at zero, so an item built with this constructor shows no
                // attempts line.
                this.FailureCount = 0;
                this.MaxFailureCount = 0;
            }
            /// <summary>
            /// Initializes a new instance of the <see cref="FailedMessage"/> class.
            /// </summary>
            /// <param name="strSubject">A subject.</param>
            /// <param name="strFolderPath">The folder path.</param>
            /// <param name="strErrorMessage">An error message.</param>
            /// <param name="iFailureCount"></param>
            /// <param name="iMaxFailureCount"></param>
            public FailedMessage(string strSubject, string strFolderPath, string strErrorMessage, int iFailureCount, int iMaxFailureCount) : this(strSubject, strFolderPath, strErrorMessage)
            {
                this.FailureCount = iFailureCount;
                this.MaxFailureCount = iMaxFailureCount;
            }
            #endregion Constructors
        }
        #endregion
        #endregion
    }
}
