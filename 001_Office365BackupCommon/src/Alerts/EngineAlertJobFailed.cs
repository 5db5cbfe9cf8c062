/*
 * Defines the alert raised when a job fails, built on the shared failed-job alert base from which
 * JobName, CreationTime, ErrorMessage and Stacktrace are inherited. The alert ID comes from the
 * job ID, so a given job always maps to the same ID string. A nested Settings type holds the
 * on/off and email choices for this alert, defaulting to active with no email. A nested FailedJob
 * item carries the error details and renders them as multi-line text.
 */
using System.Runtime.Serialization;
using System.Text;

using C2Common;

using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Alerts
{
    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public class EngineAlertJobFailed : EngineAlertJobFailedBase
    {
        #region C'tor

        public EngineAlertJobFailed()
        {
        }

        public EngineAlertJobFailed(IJob job)
            : base(job)
        {
            // Replaces ID with the job-based value from AlertID; for example, job ID "42" gives
            // "JobFailed:42".
            ID = AlertID(job);
        }
        #endregion
        #region IEngineAlert Members

        public override string ShortDescription
        {
            get { return string.Format("Job '{0}' failed", JobName); }
        }
        #endregion

        /// <summary>
        /// Throws through Ensure.ParamNotNull when job is null; equal job IDs always yield equal
        /// alert IDs.
        /// </summary>
        public static string AlertID(IJob job)
        {
            Ensure.ParamNotNull(job, "job");
            return string.Format("JobFailed:{0}", job.ID);
        }

        [DataContract(Namespace = Constants.Name.DataContractNamespace)]
        public class Settings : IEngineAlertSettings
        {
            #region C'tor
            public Settings() { Active = true; SendViaEmail = false; }
            public Settings(bool bActive, bool bSendViaEmail) { Active = bActive; SendViaEmail = bSendViaEmail; }
            #endregion
            #region IEngineAlertSettings Memebers
            [DataMember] public bool Active { get; set; }
            [DataMember] public bool SendViaEmail { get; set; }
            public EnumAlertGroup AlertGroup { get { return EnumAlertGroup.AlertError; } }
            #endregion
        }

        [DataContract(Namespace = Constants.Name.DataContractNamespace, Name = "FailedJob")]
        public class FailedJob : EngineAlertJobFailedBase.FailedItem
        {
            [DataMember]
            public string AdditionalInfo { get; set; }

            public override string DetailedDescription
            {
                get
                {
                    // Lines end in CRLF, in this order: a header, the regional time, an optional
                    // description, the error, and an optional stack trace. Null or empty
                    // AdditionalInfo and Stacktrace are left out, but the Error line is always
                    // written.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Job failed\r\n");
                    sb.AppendFormat("Time of occurrence: {0}\r\n", CreationTime.ToRegionalDateTimeString());
                    if (!string.IsNullOrEmpty(AdditionalInfo)) sb.AppendFormat("Description: {0}\r\n", AdditionalInfo);
                    sb.AppendFormat("Error: {0}\r\n", ErrorMessage);
                    if (!string.IsNullOrEmpty(Stacktrace)) sb.AppendFormat("Stacktrace:\r\n{0}\r\n", Stacktrace);
                    return sb.ToString();
                }
            }

            public FailedJob() { }

            /// <summary>
            /// Chains to the parameterless constructor, then stores the texts that
            /// DetailedDescription prints.
            /// </summary>
            public FailedJob(string strErrorMessage, string strAdditionalInfo) : this()
            {
                ErrorMessage = strErrorMessage;
                AdditionalInfo = strAdditionalInfo;
            }
        }
    }
}
