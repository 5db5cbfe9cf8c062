/*
 * Describes a job by its ID, storage and server connection IDs, schedule and archive flag; jobs
 * compare to each other, so they can be sorted.
 */
using ER.Shared.Settings.Scheduler;
using System;
namespace Office365Backup.Common.Settings
{
    public interface IJob : IComparable<IJob>
    {
        string ID { get; }
        string StorageID { get; set; }
        string ServerConnectionID { get; set; }
        string DisplayName { get; }
        string TypeDisplayName { get;}
        CScheduleDesc Schedule { get; set; }
        bool IsArchiveJob();
    }
}
