/*
 * Carries a periodic job statistics report as a serializable alert. The job constructor copies the
 * job's display name, type name and ID, along with item, mailbox and speed figures and the
 * reporting window. The description properties then format those values into text. The nested
 * Settings type holds the active and email flags and the send interval. The interval is stored as
 * a TimeSpan, and SendIntervalUnit only chooses the unit in which it is expressed as a number.
 * ConvertTimeSpanToDouble and ConvertDoubleToTimeSpan translate between the two forms for that
 * unit.
 */
using System;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Alerts
{
  [DataContract(Namespace = "http://www.calnelia.com")]
  public class EngineMessageJobContinuousStats : IEngineAlert
  {
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Settings : IEngineAlertSettings
    {
      [DataContract]
      public enum EnumTimeUnit
      {
        [EnumMember]
        Minutes = 0,
        [EnumMember]
        Hours = 1
      }

      [DataMember]
      public TimeSpan SendInterval { get; set; }
      [DataMember]
      public EnumTimeUnit SendIntervalUnit { get; set; }
      [DataMember]
      public bool Active { get; set; }
      [DataMember]
      public bool SendViaEmail { get; set; }

      /// <summary>
      /// Has no DataMember attribute, so the group is not part of the serialized contract and
      /// always comes from this getter.
      /// </summary>
      public EnumAlertGroup AlertGroup
      {
        get { return EnumAlertGroup.AlertInfo; }
      }

      /// <summary>
      /// Defaults are an active alert that is not emailed and is sent every 30 minutes, with the
      /// interval expressed in minutes.
      /// </summary>
      public Settings()
      {
        this.Active = true;
        this.SendViaEmail = false;
        this.SendInterval = TimeSpan.FromMinutes(30);
        this.SendIntervalUnit = EnumTimeUnit.Minutes;
      }

      public Settings(bool bActive, bool bSendViaEmail, TimeSpan sendInterval, EnumTimeUnit sendIntervalUnit)
      {
        this.Active = bActive;
        this.SendViaEmail = bSendViaEmail;
        this.SendInterval = sendInterval;
        this.SendIntervalUnit = sendIntervalUnit;
      }

      /// <summary>
      /// Reads the span as a fractional count of the chosen unit. For example, a 90-minute span
      /// gives 90 with Minutes and 1.5 with Hours. A unit value outside the two cases falls through
      /// the switch and yields 0.
      /// </summary>
      public static double ConvertTimeSpanToDouble(TimeSpan timeSpan, EnumTimeUnit timeUnit)
      {
        double nTime = 0;

        switch (timeUnit)
        {
          case EnumTimeUnit.Minutes:
            nTime = timeSpan.TotalMinutes;
            break;
          case EnumTimeUnit.Hours:
            nTime = timeSpan.TotalHours;
            break;
        }

        return nTime;
      }

      /// <summary>
      /// Inverse of ConvertTimeSpanToDouble. For example, 2.5 with Hours gives 2 h 30 min, and 2.5
      /// with Minutes gives 2 min 30 s. A unit outside the two cases returns the zero span from the
      /// default constructor.
      /// </summary>
      public static TimeSpan ConvertDoubleToTimeSpan(double timeValue, EnumTimeUnit timeUnit)
      {
        TimeSpan timeSpan = new TimeSpan();

        switch (timeUnit)
        {
          case EnumTimeUnit.Minutes:
            timeSpan = TimeSpan.FromMinutes(timeValue);
            break;
          case EnumTimeUnit.Hours:
            timeSpan = TimeSpan.FromHours(timeValue);
            break;
        }

        return timeSpan;
      }

    }

    /// <summary>
    /// Every instance gets a new GUID string as ID and stamps Lmt and Created with local time. The
    /// job constructor chains here, so these are set before the job fields.
    /// </summary>
    public EngineMessageJobContinuousStats()
    {
      this.ID = Guid.NewGuid().ToString();
      this.Lmt = DateTime.Now;
      this.Created = DateTime.Now;
    }

    /// <summary>
    /// Ensure.ParamNotNull rejects a null job. The counts, speed and period bounds are stored as
    /// given, without range or order checks.
    /// </summary>
    public EngineMessageJobContinuousStats(Office365Backup.Common.Settings.IJob job, long lItemsScanned, long lItemsBackedup, long nMailboxesCount, double nAverageSpeed, DateTime reportPeriodBegin, DateTime reportPeriodEnd)
      : this()
    {
      C2Common.Ensure.ParamNotNull(job, "job");
      this.JobName = job.DisplayName;
      this.JobType = job.TypeDisplayName;
      this.JobID = job.ID;
      this.ItemsScanned = lItemsScanned;
      this.ItemsBackedup = lItemsBackedup;
      this.MailboxesCount = nMailboxesCount;
      this.AverageSpeed = nAverageSpeed;
      this.ReportPeriodBegin = reportPeriodBegin;
      this.ReportPeriodEnd = reportPeriodEnd;
    }

    [DataMember]
    public string JobName { get; set; }
    [DataMember]
    public string JobID { get; set; }
    [DataMember]
    public long ItemsScanned { get; set; }
    [DataMember]
    public long ItemsBackedup { get; set; }
    [DataMember]
    public long MailboxesCount { get; set; }
    [DataMember]
    public double AverageSpeed { get; set; }
    [DataMember]
    public DateTime ReportPeriodBegin { get; set; }
    [DataMember]
    public DateTime ReportPeriodEnd { get; set; }

    public double SortOrder
    {
      get { return 0; } 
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
      get;
      set;
    }
    /// <summary>
    /// These getter-only values are not data members, so deserialized alerts take them from the
    /// type rather than from the stored data.
    /// </summary>
    public EnumAlertType AlertType { get { return EnumAlertType.OneTime; } }
    public EnumAlertGroup AlertGroup { get { return EnumAlertGroup.AlertInfo; } }

    public string ShortDescription
    {
      get
      {
        return string.Format("{0} job '{1}' status report", JobType, JobName);
      }
    }

    public string DetailedDescription
    {
      get
      {
        // The eighth argument is the formatted speed string rather than the raw double. The period
        // bounds use the current culture's default DateTime format.
        return string.Format("{0} job '{1}' reported the following statistics for the time period from {2} to {3}: {4} items where scanned and {5} items were backed up from {6} mailboxes with an average speed of {7}.",
                                    JobType, 
                                    JobName,
                                    this.ReportPeriodBegin, 
                                    this.ReportPeriodEnd,
                                    this.ItemsScanned,
                                    this.ItemsBackedup,
                                    this.MailboxesCount,
                                    this.GetAverageSpeedString());
      }
    }

    # region Ext

    [DataMember]
    public string ID { get; set; }
    [DataMember]
    public string JobType { get; set; }

    /// <summary>
    /// Casts AverageSpeed to long before C2Common.Bytes formats it, so the fraction is dropped
    /// (1536.9 becomes 1536). The text "/s" is then appended.
    /// </summary>
    public string GetAverageSpeedString()
    {
      return string.Format("{0}/s", C2Common.Bytes.FromBytes((long)this.AverageSpeed).ToStringOneFractionalDigit());
    }

    #endregion
    
    public bool Cumulative
    {
      get { return false; }
    }
  }
}
