using System;
namespace Office365Backup.Common.Alerts
{
    /// <summary>
    /// Interface used for defining single alert.
    /// </summary>
    public interface IEngineAlert
    {
        /// <summary>
        /// <see cref="EnumAlertType"/> defining alert type.
        /// </summary>
        EnumAlertType AlertType { get; }

        /// <summary>
        /// <see cref="EnumAlertGroup"/>alert belongs to.
        /// </summary>
        EnumAlertGroup AlertGroup { get; }

        /// <summary>
        /// Date of last occurence.
        /// </summary>
        DateTime Lmt { get; set; }

        /// <summary>
        /// Date of alert creation.
        /// </summary>
        DateTime Created { get; set; }

        /// <summary>
        /// Alert short description, will becam title for e-mail alert contents.
        /// </summary>
        string ShortDescription { get; }

        /// <summary>
        /// Alert extended description.
        /// </summary>
        string DetailedDescription { get; }
        
        /// <summary>
        /// Alert unique ID. Usually browsable file name.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Relates the job
        /// </summary>
        string JobID { get; }

        /// <summary>
        /// Used for sorting by alert group and type. Not to be confused by creation date.
        /// </summary>
        double SortOrder { get; }

        /// <summary>
        /// If set to false and alert repeats then old one should be overwritten with new date
        /// </summary>
        bool Cumulative { get; }
    }

    /// <summary>
    /// Settings for one alert group, kept apart from the alerts themselves; AlertGroup is
    /// read-only, so each settings object stays bound to one group.
    /// </summary>
    public interface IEngineAlertSettings
    {
        /// <summary>
        /// When false, alerts of this group are treated as switched off.
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Sending by e-mail is a separate switch from Active.
        /// </summary>
        bool SendViaEmail { get; set; }

        /// <summary>
        /// Matches IEngineAlert.AlertGroup, which is how alerts are paired with their settings.
        /// </summary>
        EnumAlertGroup AlertGroup { get; }
    }
}
