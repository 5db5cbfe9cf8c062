/*
 * Checks the texts of the messages sent when a job starts, finishes or reports. Names come from
 * the job, sizes are scaled to B, KB, MB or GB, speeds to B/s or KB/s with one decimal, and
 * durations appear as d.hh:mm:ss. Restore texts, licence-state texts and argument checks follow.
 * Expected numbers are formatted with string.Format in the current culture, so the messages are
 * expected to use the same decimal separator.
 */
using System;
using Office365Backup.Common;
using Office365Backup.Common.Alerts;
using Office365Backup.Common.Settings;
using Xunit;

namespace Backup.Tests
{
    public class AlertMessageTests
    {
        /// <summary>
        /// 1 hour, 2 minutes, 3 seconds and 600 milliseconds; the messages are expected to show it
        /// as 0.01:02:03, with the milliseconds dropped.
        /// </summary>
        private static readonly TimeSpan s_lasted = new TimeSpan(0, 1, 2, 3, 600);

        [Fact]
        public void InfoMessagesAreBuiltFromTheJobWithFormattedSizesSpeedsAndDurations()
        {
            // Continuous continuity is what puts ('live') after Backup in the texts for this job.
            var backup = new CJobBackup() { DisplayName = "Daily", Continuity = EnumBackupJobContinuity.Continuous };
            var archive = new CJobArchive() { DisplayName = "Monthly" };
            var export = new CJobExport() { DisplayName = "To PST" };
            var import = new CJobImportArchive() { DisplayName = "Import" };

            var started = new EngineMessageJobStarted(backup);
            // In order: 120 scanned, 40 backed up, a speed of 1536.9 bytes per second, and 3
            // mailboxes. 1536.9 / 1024 is about 1.50, shown as 1.5 KB/s.
            var finished = new EngineMessageJobBackupFinished(backup, 120, 40, 1536.9, 3, s_lasted);
            // 5 MiB shows as 5.0 MB and a speed of 2048 as 2.0 KB/s. Next, 3 GiB is written 3.0 GB
            // while a speed of 512 stays in bytes as 512.0 B/s, and 1024 imported bytes give 1.0
            // KB.
            var archived = new EngineMessageArchiveJobFinished(archive, "Store A", 5 * 1024 * 1024, 2048, s_lasted);
            var exported = new EngineMessageJobPSTExportFinished(export, "Store A", 3 * 1024 * 1024 * 1024L, 512, s_lasted);
            var imported = new EngineMessageJobImportFinished(import, "old.arc", "Store B", 1024, 100, s_lasted);
            // 10 scanned, 5 backed up and 2 mailboxes appear in the checked text; the 1024 and the
            // two dates are not checked.
            var stats = new EngineMessageJobContinuousStats(backup, 10, 5, 2, 1024, new DateTime(2026, 1, 1), new DateTime(2026, 1, 2));

            Assert.Equal("Backup ('live') job 'Daily' started", started.ShortDescription);
            Assert.Equal(backup.ID, started.JobID);
            // The finish time in the text is the message's own Lmt, so the expected string reads
            // it back rather than fixing a date.
            Assert.Equal(string.Format("Backup ('live') job 'Daily' finished on {0}. The job lasted 0.01:02:03. During that time 120 items were scanned in 3 mailboxes. 40 items were backed up in 3 mailboxes with an average speed of {1:0.0} KB/s.", finished.Lmt, 1.5), finished.DetailedDescription);
            Assert.Equal("Archive job 'Monthly' finished creating an archive", archived.ShortDescription);
            Assert.Contains(string.Format("{0:0.0} MB of data were archived with an average speed of {1:0.0} KB/s", 5, 2), archived.DetailedDescription);
            Assert.Equal("Export archive to PST job 'To PST' finished creating a PST archive", exported.ShortDescription);
            Assert.Contains(string.Format("{0:0.0} GB of data were archived with an average speed of {1:0.0} B/s", 3, 512), exported.DetailedDescription);
            Assert.Contains("has imported archive 'old.arc' into the new storage 'Store B'", imported.DetailedDescription);
            Assert.Contains(string.Format("{0:0.0} KB of data were imported", 1), imported.DetailedDescription);
            Assert.Equal("Backup ('live') job 'Daily' status report", stats.ShortDescription);
            Assert.Contains("10 items where scanned and 5 items were backed up from 2 mailboxes", stats.DetailedDescription);
        }

        [Fact]
        public void RestoreMessageDescribesWhatWasRestored()
        {
            var job = new CJobRestoreMailbox("Bring back", "conn", "store", "anna@contoso.example", "anna@contoso.example");

            // Builds the restore message for one restore type, with 7 items and a speed of 2048,
            // which shows as 2.0 KB/s. RestoreUnknown gives an empty detailed description.
            string Describe(EngineMessageJobRestoreFinished.EnumRestoreType type)
            {
                return new EngineMessageJobRestoreFinished(job, "anna@contoso.example", "Inbox", 7, 2048, type, s_lasted).DetailedDescription;
            }

            Assert.StartsWith("Restore mailbox job 'Bring back' has restored mailbox 'anna@contoso.example'.", Describe(EngineMessageJobRestoreFinished.EnumRestoreType.RestoreMailbox));
            Assert.StartsWith("Restore mailbox job 'Bring back' has restored folder 'Inbox'.", Describe(EngineMessageJobRestoreFinished.EnumRestoreType.RestoreFolder));
            Assert.StartsWith(string.Format("Restore mailbox job 'Bring back' has restored 7 items with an average speed of {0:0.0} KB/s.", 2), Describe(EngineMessageJobRestoreFinished.EnumRestoreType.RestoreItems));
            Assert.Equal(string.Empty, Describe(EngineMessageJobRestoreFinished.EnumRestoreType.RestoreUnknown));
        }

        [Fact]
        public void LicenseStateMessageGivesSeatsOnlyForRegularLicenses()
        {
            var validTill = new DateTime(2027, 6, 30);

            // Demo and time-limited licences are described as unlimited whatever seat count is
            // passed. Only the regular time-limited licence names its 10 mailboxes and its end
            // date in short date form.
            Assert.Contains("covers unlimited number of mailboxes", new EngineMessageLicenseStateChanged(10, validTill, ELicenseVersion.LicenseDemo).DetailedDescription);
            Assert.Contains("covers unlimited number of mailboxes", new EngineMessageLicenseStateChanged(10, validTill, ELicenseVersion.LicenseTimeLimited).DetailedDescription);
            Assert.Equal(string.Format("CalneLia Backup has been successfully activated. Your subscription covers 10 mailboxes and is valid until {0}.", validTill.ToShortDateString()),
                new EngineMessageLicenseStateChanged(10, validTill, ELicenseVersion.LicenseRegularTimeLimited).DetailedDescription);
        }

        [Fact]
        public void MessagesRejectAMissingJob()
        {
            // Both constructors must throw with ParamName set to job.
            Assert.Equal("job", Assert.Throws<ArgumentNullException>(() => new EngineMessageJobStarted(null)).ParamName);
            Assert.Equal("job", Assert.Throws<ArgumentNullException>(() => new EngineMessageJobBackupFinished(null, 0, 0, 0, 0, s_lasted)).ParamName);
        }
    }
}
