/*
 * Describes the alert raised when a job finishes creating a PST archive from a storage. The job
 * constructor captures the job's names and ID, the storage name, the archived size, the average
 * speed and the run duration. The description properties turn these into text, with sizes and
 * speeds formatted through C2Common.Bytes. The nested Settings type holds only the active and
 * email flags, and its alert group is fixed.
 */
using C2Common;
using System;
using System.Runtime.Serialization;

namespace Office365Backup.Common.Alerts
{
  [DataContract(Namespace = "http://www.calnelia.com")]
  public class EngineMessageJobPSTExportFinished : IEngineAlert
  {
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Settings : IEngineAlertSettings
    {
      /// <summary>
      /// New settings default to an active alert that is not sent by email.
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
      public bool Active { get; set; }
      [DataMember]
      public bool SendViaEmail { get; set; }

      public EnumAlertGroup AlertGroup
      {
        get { return EnumAlertGroup.AlertInfo; }
      }
    }

    /// <summary>
    /// Every instance gets a fresh GUID string as ID, and both time stamps are set to the local
    /// time of construction.
    /// </summary>
    public EngineMessageJobPSTExportFinished()
    {
      this.ID = Guid.NewGuid().ToString();
      this.Lmt = DateTime.Now;
      this.Created = DateTime.Now;
    }

    /// <summary>
    /// Ensure.ParamNotNull rejects a null job. Lmt is already set by the chained constructor and is
    /// later reported as the finish time.
    /// </summary>
    public EngineMessageJobPSTExportFinished(Office365Backup.Common.Settings.IJob job, string strStorageName, long nSizeOfArchivedData, double nAverageSpeed, TimeSpan lasted)
      : this()
    {
      C2Common.Ensure.ParamNotNull(job, "job");
      this.JobName = job.DisplayName;
      this.JobType = job.TypeDisplayName;
      this.JobID = job.ID;
      this.StorageName = strStorageName;
      this.SizeOfArchivedData = nSizeOfArchivedData;
      this.AverageSpeed = nAverageSpeed;
      this.Lasted = lasted;
    }

    [DataMember]
    public string JobName { get; set; }
    [DataMember]
    public string JobID { get; set; }
    [DataMember]
    public string StorageName { get; set; }
    [DataMember]
    public long SizeOfArchivedData { get; set; }
    [DataMember]
    public double AverageSpeed { get; set; }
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
    [DataMember]
    public TimeSpan Lasted { get; set; }
    public EnumAlertType AlertType { get { return EnumAlertType.OneTime; } }
    public EnumAlertGroup AlertGroup { get { return EnumAlertGroup.AlertInfo; } }

    public string ShortDescription
    {
      get
      {
        return string.Format("{0} job '{1}' finished creating a PST archive",JobType, JobName);
      }
    }

    public string DetailedDescription
    {
      get
      {
        // Lmt fills the finish-time slot, so the text shows the construction moment unless Lmt is
        // changed afterwards. Lasted is rendered through ToStringRoundedToSeconds.
        return string.Format("{0} job '{1}' has created a new PST archive from storage '{2}'. The job finished on {3} and lasted {4}. During that time {5} of data were archived with an average speed of {6}.",
          JobType, JobName, StorageName, Lmt, this.Lasted.ToStringRoundedToSeconds(), 
          this.GetSizeOfArchivedDataString(), this.GetAverageSpeedString());
      }
    }

    public double SortOrder
    {
      get { return 0; }
    }

    # region Ext

    [DataMember]
    public string ID { get; set; }
    [DataMember]
    public string JobType { get; set; }

    /// <summary>
    /// Formats the stored archived size through C2Common.Bytes with one fractional digit.
    /// </summary>
    public string GetSizeOfArchivedDataString()
    {
      return Bytes.FromBytes(this.SizeOfArchivedData).ToStringOneFractionalDigit();
    }

    /// <summary>
    /// The speed is cast to long first, so fractional bytes per second are dropped before
    /// formatting.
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
