/*
 * Defines a one-time error alert for a job cycle that has run longer than allowed. It carries the
 * job name, start time, elapsed span and cycle number as data contract members. The parameterless
 * constructor stamps a random ID, a time-based sort key and the current time. The job constructor
 * chains to it and then overwrites the ID with one derived from the job. Created falls back to Lmt
 * when unset, and the nested Settings holds the time limit, which defaults to two hours.
 */
using System;
using System.Text;

using System.Runtime.Serialization;

using C2Common;
using Office365Backup.Common.Settings;

namespace Office365Backup.Common.Alerts
{
    [DataContract(Namespace = Constants.Name.DataContractNamespace)]
    public class EngineAlertJobOvertime : IEngineAlert
    {
        #region Public Properties
        [DataMember] public TimeSpan JobTimeSpan { get; set; }
        [DataMember] private DateTime JobStartTime { get; set; }
        [DataMember] public string JobName { get; set; }
        #endregion
        #region IEngineAlert Members

        [DataMember] public string ID { get; set; }
        [DataMember] public string JobID { get; set; }

        /// <summary>
        /// Backing field for Created; DateTime.MinValue means no creation time was set. That is the
        /// case after data contract deserialization of data without Created, since that serializer
        /// does not run constructors.
        /// </summary>
        private DateTime m_Created;
        [DataMember] public DateTime Lmt { get; set; }
        [DataMember] public DateTime Created 
        {
            get
            {
                // Falls back to the last modification time, so callers never see DateTime.MinValue
                // while Lmt is set.
                if (m_Created == DateTime.MinValue)
                    return Lmt;

                return m_Created;
            }
            set
            {
                m_Created = value;
            }
        }
        [DataMember] public double SortOrder { get; set; }
        [DataMember] public long CycleNumber { get; set; }
        #endregion

        #region C'tor
        public EngineAlertJobOvertime()
            : base()
        {
            ID = Guid.NewGuid().ToString();
            // The sort key is the number of seconds since DateTime.MinValue, so later alerts sort
            // higher, and each extra second of clock time adds exactly 1.
            TimeSpan datetimeFromBegining = DateTime.Now - DateTime.MinValue;
            SortOrder = datetimeFromBegining.TotalSeconds;
            Lmt = DateTime.Now;
            Created = DateTime.Now;
        }

        public EngineAlertJobOvertime(IJob job, DateTime timeJobStart, long iCycleNumber, TimeSpan jobTimeSpan)
        : this()
        {
            Ensure.ParamNotNull(job, "job");
            // Overwrites the random ID set by this(), so there is one ID per job. Job ID "7" gives
            // "ID_JobOvertime7", with no separator.
            ID = "ID_JobOvertime" + job.ID;
            JobName = job.DisplayName;
            JobStartTime = timeJobStart;
            JobTimeSpan = jobTimeSpan;
            CycleNumber = iCycleNumber;
        }
        #endregion

        #region IEngineAlert Memebers
        public string ShortDescription
        {
            get { return string.Format("Job '{0}' cycle is taking too long", JobName); }
        }

        public EnumAlertType AlertType
        {
            get { return EnumAlertType.OneTime; }
        }

        public EnumAlertGroup AlertGroup
        {
            get { return EnumAlertGroup.AlertError; }
        }

        public string DetailedDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The custom format prints days, then hours, minutes and seconds with literal
                // separators. For example, 1 day 2 h 3 min 4 s renders as "1.02:03:04", and a span
                // under a day starts with "0.".
                sb.AppendFormat("Job cycle is taking too long. The cycle has been active for {0}.", JobTimeSpan.ToString("d'.'hh':'mm':'ss"));
                return sb.ToString();
            }
        }

        public bool Cumulative
        {
            get { return false; }
        }

        #endregion

        [DataContract(Namespace = Constants.Name.DataContractNamespace)]
        public class Settings : IEngineAlertSettings
        {
            [DataMember]
            public TimeSpan TimeLimit { get; set; }
            #region C'tors
            /// <summary>
            /// TimeLimit defaults to two hours. The other constructor takes hours as a double, so
            /// 1.5 gives 90 minutes.
            /// </summary>
            public Settings() { Active = true; SendViaEmail = false; TimeLimit = TimeSpan.FromHours(2); }
            public Settings(bool bActive, bool bSendViaEmail, double iHours) { Active = bActive; SendViaEmail = bSendViaEmail; TimeLimit = TimeSpan.FromHours(iHours); }
            #endregion
            #region IEngineAlertSettings Memebers
            [DataMember] public bool Active { get; set; }
            [DataMember] public bool SendViaEmail { get; set; }
            public EnumAlertGroup AlertGroup { get { return EnumAlertGroup.AlertError; } }
            #endregion
        }
    }
}
