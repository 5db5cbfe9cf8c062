/*
 * Covers the statistics kept for backup, archive, import and restore cycles, and the lists that
 * hold them. A backup cycle forwards what it is told to the job state collectors it was given, so
 * the test reads the numbers back from a collector rather than from the cycle. Other tests check
 * that history is truncated to the newest cycles, that stats lists sort by a chosen column, and
 * that per-mailbox stats and sizes are found by GUID with a name fallback.
 */
using System;
using System.Linq;
using Office365Backup.Common;
using Office365Backup.Common.Settings;
using Office365Backup.Common.Stats;
using Office365Backup.Common.Trace;
using Xunit;

namespace Backup.Tests
{
    public class StatsTests
    {
        [Fact]
        public void BackupCycleFeedsEveryJobStateCollector()
        {
            // Only one collector of each type is allowed; adding a second of the same type is
            // rejected with ArgumentException further down.
            var collectors = new CBackupJobStateCollectors("job");
            collectors.AddJobStateCollector(new CBackupJobStateDashboard("job"));
            collectors.AddJobStateCollector(new CBackupJobStateMail("job"));
            var cycle = new CCycleStatsBackup(3, collectors);

            cycle.ReportItemsProcessed(10);
            cycle.ReportItemsCopied(4, 4096);
            // The two speed samples average to (100 + 300) / 2 = 200.
            cycle.ReportSpeed(100);
            cycle.ReportSpeed(300);
            cycle.ReportMailboxesAffected("anna");
            // Reporting the same mailbox twice counts it once.
            cycle.ReportMailboxesAffected("anna");
            cycle.ReportFolderProcessed(7);
            // Ending the cycle clears Active.
            cycle.ReportCycleEnd();

            var mail = collectors.GetJobStateCollectorByType<CBackupJobStateMail>();
            Assert.Equal(10, mail.ScannedItems);
            Assert.Equal(4, mail.CopiedItems);
            Assert.Equal(200, mail.AverageSpeed);
            Assert.Equal(1, mail.AffectedMailboxesCount);
            Assert.Equal(7, cycle.ItemsProcessed);
            Assert.Equal(4096, cycle.BytesCopied);
            Assert.False(cycle.Active);
            // Reset empties only this collector; the dashboard collector keeps its own data.
            mail.Reset();
            Assert.True(mail.IsEmpty);
            Assert.False(collectors.GetJobStateCollectorByType<CBackupJobStateDashboard>().IsEmpty);
            Assert.Throws<ArgumentException>(() => collectors.AddJobStateCollector(new CBackupJobStateMail("job")));
        }

        [Fact]
        public void OtherCycleKindsCountTheirProgress()
        {
            var archive = new CCycleStatsArchive(1);
            var import = new CCycleStatsImportArchive(1);
            // TimeStart is ten seconds back and half of the 100 items are done, so about ten
            // seconds remain at the same rate: 50 items took 10 s and 50 are left.
            var restore = new CCycleStatsRestore(1) { ItemsToProcess = 100, TimeStart = DateTime.Now.AddSeconds(-10) };

            archive.ReportItemsFailed(2);
            archive.ReportItemsCopied(5, 500);
            // The second argument is the total for the current folder, read back below as 9.
            archive.ReportCurrentFolderProgress(3, 9);
            archive.ReportCycleEnd();
            import.ReportCurrentMailboxProgress(4, 8);
            restore.ReportItemsProcessed(50);

            Assert.Equal(2, archive.ItemsFailed);
            Assert.Equal(500, archive.BytesCopied);
            Assert.Equal(9, archive.CurrentFolderItemsTotal);
            Assert.False(archive.Active);
            // The import cycle was never ended, so it is still active.
            Assert.True(import.Active);
            Assert.Equal(8, import.CurrentMailboxItemsTotal);
            Assert.InRange(restore.EstimatedTimeLeft.TotalSeconds, 9, 11);
        }

        [Fact]
        public void HistoryKeepsTheNewestCycles()
        {
            var history = new CCycleStatsCollection();
            for (int i = 1; i <= 5; i++)
            {
                // Each add keeps at most three cycles and drops the oldest, so after 1 to 5 only
                // 3, 4 and 5 remain.
                history.AddAndTruncate(new CCycleStatsArchive(i), 3);
            }

            Assert.Equal(new long[] { 3, 4, 5 }, history.Select(x => x.CycleNumber));
            foreach (CCycleStats cycle in history)
            {
                // Each pass adds the visited number plus three, so 3, 4 and 5 yield 6, 7 and 8,
                // and the original cycles are truncated away.
                history.AddAndTruncate(new CCycleStatsArchive(cycle.CycleNumber + 3), 3);
            }
            Assert.Equal(new long[] { 6, 7, 8 }, history.Select(x => x.CycleNumber));
            Assert.Equal(8, history.FindLast().CycleNumber);
            // An empty history has no last cycle.
            Assert.Null(new CCycleStatsCollection().FindLast());
        }

        [Fact]
        public void StatsListsSortByTheChosenColumn()
        {
            var now = DateTime.Now;
            // Cycle i runs 10 × (4 − i) minutes: cycle 1 takes 30, cycle 2 takes 20 and cycle 3
            // takes 10, so ascending job time gives 3, 2, 1.
            var backups = new CCycleStatsBackupCollection(new[] { 2, 1, 3 }.Select(i => new CCycleStatsBackup(i, new CBackupJobStateCollectors()) { TimeStart = now, TimeEnd = now.AddMinutes(10 * (4 - i)) }));
            var archives = new CCycleStatsArchiveCollection(new[] { "b", "C", "a" }.Select(x => new CCycleStatsArchive(1) { ArchivePath = x }));
            var mailboxes = new CBackupMailboxStatsCollection(new[]
            {
                new CBackupMailboxStats() { Mailbox = new CMailbox("b@x", "b", Guid.Empty), Stats = new MailboxStats() { ItemCount = 5 } },
                new CBackupMailboxStats() { Mailbox = new CMailbox("a@x", "a", Guid.Empty) },
                new CBackupMailboxStats() { Mailbox = CMailbox.CreatePublicFoldersMailbox(), Stats = new MailboxStats() { ItemCount = 1 } },
                new CBackupMailboxStats() { Mailbox = new CMailbox("c@x", "c", Guid.Empty), Stats = new MailboxStats() { ItemCount = 9 } },
            });

            backups.SortByProperty(CCycleStatsBackupCollection.EnumBackupStatsSortProperty.CycleNumber, false);
            Assert.Equal(new long[] { 3, 2, 1 }, backups.Select(x => x.CycleNumber));
            backups.SortByProperty(CCycleStatsBackupCollection.EnumBackupStatsSortProperty.JobTime, true);
            Assert.Equal(new long[] { 3, 2, 1 }, backups.Select(x => x.CycleNumber));
            archives.SortByProperty(CCycleStatsArchiveCollection.EnumArchiveStatsSortProperty.ArchivePath, true);
            // Path sorting is case-sensitive: uppercase C comes before lowercase a.
            Assert.Equal(new[] { "C", "a", "b" }, archives.Select(x => x.ArchivePath));
            mailboxes.SortByProperty(CBackupMailboxStatsCollection.EnumMailboxesStatsSortProperty.ItemCount, false);
            // Public Folders stays first even though its count is the lowest, and a, which has no
            // stats, sorts last in descending order.
            Assert.Equal(new[] { "Public Folders", "c", "b", "a" }, mailboxes.Select(x => x.Mailbox.Name));
            mailboxes.SortByProperty(CBackupMailboxStatsCollection.EnumMailboxesStatsSortProperty.MailboxName, true);
            Assert.Equal(new[] { "Public Folders", "a", "b", "c" }, mailboxes.Select(x => x.Mailbox.Name));
        }

        [Fact]
        public void MailboxStatsAreFoundByGuidOrName()
        {
            var guid = Guid.NewGuid();
            var stats = new MailboxStatsCollection { { guid.ToString(), new MailboxStats() { ItemCount = 1 } }, { "bob", new MailboxStats() { ItemCount = 2 } } };
            var sizes = new CArchiveMailboxSizeCollection();
            sizes.AddMailbox(new CArchiveMailboxSize(guid, "anna", 10));
            sizes.AddMailbox(new CArchiveMailboxSize(Guid.Empty, "Bob", 20));
            var archive = new CArchiveStats(30, 70, 100, sizes, new[] { "Daily" });

            // Entries are keyed by the GUID string or by name; an unknown GUID falls back to the
            // name.
            Assert.Equal(1, stats.FindItem(guid, "anna").ItemCount);
            Assert.Equal(2, stats.FindItem(Guid.NewGuid(), "bob").ItemCount);
            Assert.Equal(-1, new MailboxStats().FolderCount);
            Assert.Equal(10, sizes.FindMailbox(guid, "x").Size);
            // Sizes are matched by GUID first, even when the name differs; otherwise they are
            // matched by name without regard to case.
            Assert.Equal(20, sizes.FindMailbox(Guid.Empty, "BOB").Size);
            Assert.Null(sizes.FindMailbox(Guid.Empty, "carol"));
            // Switching to the failed state sets Failed.
            archive.SwitchToFailedState("Store offline");
            Assert.True(archive.Failed);
        }
    }
}
