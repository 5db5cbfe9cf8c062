/*
 * Checks the job and settings model: every job kind surviving a ProceedWcf clone inside
 * CJobsCollection, job comparison and equality, restore jobs retargeting to their source, the
 * folder filter's defaults and rules, and lookups in the connection and storage collections.
 * AllKinds builds one job of each kind. The restore test depends on its order, with the mailbox,
 * folder and messages restores at indexes 4, 5 and 6.
 */
using System;
using System.Linq;
using C2Common;
using C2EWS;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup.Common;
using Office365Backup.Common.Settings;
using Xunit;

namespace Backup.Tests
{
    public class JobSettingsTests
    {
        private static IJob[] AllKinds()
        {
            // One Inbox description, with entry ID E1, serves as both source and target of the
            // folder and messages restores.
            var inbox = new FolderDesc(new FolderName(WellKnownFolderName.Inbox), "IPF.Note", "E1", new CFolderPath());
            return new IJob[]
            {
                new CJobBackup() { DisplayName = "Backup", Continuity = EnumBackupJobContinuity.OneTime },
                new CJobArchive() { DisplayName = "Archive", ServerConnectionID = "C1" },
                new CJobExport() { DisplayName = "Export" },
                new CJobImportArchive("Import", "/srv/a.arc", new CStorageDesc("S1", "Store", "cfg", false, null, new CStorageRetentionSettings(TimeSpan.FromDays(30))), new CCryptoDesc() { Key = "ABC" }),
                new CJobRestoreMailbox("Mailbox", "C1", "S1", "anna", "bob"),
                new CJobRestoreFolder("Folder", "C1", "S1", "anna", inbox, "bob", inbox),
                new CJobRestoreMessages("Messages", "C1", "S1", "anna", inbox, "bob", inbox, new IdsCollection(new[] { 1m, 2m })),
            };
        }

        [Fact]
        public void JobsOfEveryKindRoundTripInTheJobsList()
        {
            var jobs = new CJobsCollection(AllKinds());
            // received is the clone that the checks read back, while jobs stays the source for IDs
            // and comparison.
            CJobsCollection received = CObjectCloner<CJobsCollection>.ProceedWcf(jobs);

            Assert.Equal(jobs.Select(x => x.GetType()), received.Select(x => x.GetType()));
            Assert.Equal(new[] { "Backup", "Archive", "Export archive to PST", "Import archive", "Restore mailbox", "Restore folder", "Restore messages" }, received.Select(x => x.TypeDisplayName));
            // Only the archive and export jobs count as archive jobs.
            Assert.Equal(new[] { false, true, true, false, false, false, false }, received.Select(x => x.IsArchiveJob()));
            Assert.Equal("Messages", received.FindJob(jobs.Last().ID).DisplayName);
            Assert.Equal("C1", ((CJobArchive)received.ElementAt(1)).ServerConnectionID);
            Assert.Null(received.FindJob("no such job"));
            Assert.Equal(new[] { 1m, 2m }, ((CJobRestoreMessages)received.Last()).MessageIds);
            // A cloned job compares equal to the job it was cloned from.
            Assert.Equal(0, jobs.First().CompareTo(received.First()));
        }

        [Fact]
        public void JobsCompareAndEqualByTheirSettingsAndId()
        {
            var daily = new CJobBackup() { ID = "Job-A", DisplayName = "Daily" };
            var weekly = new CJobBackup() { ID = "Job-B", DisplayName = "Weekly" };

            // A null job sorts before any job, and two nulls compare equal.
            Assert.Equal(1, CJobComparer.Compare(daily, null));
            Assert.Equal(-1, CJobComparer.Compare(null, daily));
            Assert.Equal(0, CJobComparer.Compare(null, null));
            Assert.Equal(-weekly.CompareTo(daily), daily.CompareTo(weekly));
            Assert.NotEqual(0, daily.CompareTo(weekly));
            // Equality holds with the same ID even though the display names differ.
            Assert.True(daily.Equals((object)new CJobBackup() { ID = "Job-A" }));
            Assert.False(daily.Equals(weekly));
            Assert.False(daily.Equals(null));
            // Hash codes ignore the case of the ID but Equals does not, so IDs that differ only in
            // case share a hash yet are not equal.
            Assert.Equal(daily.GetHashCode(), new CJobBackup() { ID = "job-a" }.GetHashCode());
            Assert.False(daily.Equals(new CJobBackup() { ID = "job-a" }));
            Assert.Equal(new CJobTimeFrame() { ItemAgeFrom = 1, ItemAgeTo = 3, Unit = CJobTimeFrame.EnumTimeUnit.Weeks }, new CJobTimeFrame() { ItemAgeFrom = 1, ItemAgeTo = 3, Unit = CJobTimeFrame.EnumTimeUnit.Weeks });
            // The unit takes part in equality, so weeks and months differ even with the same
            // bounds.
            Assert.NotEqual(new CJobTimeFrame() { ItemAgeTo = 3, Unit = CJobTimeFrame.EnumTimeUnit.Weeks }, new CJobTimeFrame() { ItemAgeTo = 3, Unit = CJobTimeFrame.EnumTimeUnit.Months });
            Assert.Equal(new CJobTimeFrame() { ItemAgeTo = 3 }.GetHashCode(), new CJobTimeFrame() { ItemAgeTo = 3 }.GetHashCode());
        }

        [Fact]
        public void RestoreJobsSwitchBackToTheOriginalLocation()
        {
            var jobs = AllKinds();
            var mailbox = (CJobRestoreMailbox)jobs[4];
            var folder = (CJobRestoreFolder)jobs[5];
            var messages = (CJobRestoreMessages)jobs[6];
            // The target folder is moved away from the source first, so the switch below has a
            // change to undo.
            messages.TargetFolder = new FolderDesc(new FolderName("Restored"), "IPF.Note", "E2", null);

            mailbox.SwitchTargetToOriginalLocation();
            folder.SwitchTargetToOriginalLocation();
            messages.SwitchTargetToOriginalLocation();

            Assert.Equal("anna", mailbox.TargetMailboxName);
            Assert.Equal("anna", folder.TargetMailboxName);
            // A folder restore sent back to its origin clears the target folder, whereas a
            // messages restore gets a separate copy of the source folder with the same entry ID.
            Assert.Null(folder.TargetFolder);
            Assert.Equal("anna", messages.TargetMailboxName);
            Assert.NotSame(messages.SourceFolder, messages.TargetFolder);
            Assert.True(messages.TargetFolder.Name.Equals("Inbox"));
            Assert.Equal("E1", messages.TargetFolder.EntryID);
        }

        [Fact]
        public void FolderFilterRules()
        {
            var filter = new CJobFolderFilter();
            var older = new CJobFolderFilter();

            // By default four folders are disabled and listed by name in alphabetical order;
            // Deleted Items starts enabled.
            Assert.False(filter.EnabledAllFolders);
            Assert.Equal("Infected Items, Junk E-mail, Outbox, Sync Issues", filter.DisabledFoldersToString());
            Assert.False(filter.HasEnabledFoldersInComparisonTo(older));
            filter.DeletedItems = false;
            filter.SyncIssues = true;
            // Disabling Deleted Items does not count, but enabling Sync Issues, which the older
            // filter has off, does.
            Assert.True(filter.HasEnabledFoldersInComparisonTo(older));
            // Two filters with the same settings report no newly enabled folder, since Deleted
            // Items is already on by default.
            Assert.False(older.HasEnabledFoldersInComparisonTo(new CJobFolderFilter() { DeletedItems = true }));
            filter.EnableAllFolders();
            Assert.True(filter.EnabledAllFolders);
            Assert.Equal(string.Empty, filter.DisabledFoldersToString());
            filter.DisableAllFolders();
            // Disabling every folder gives seven names, again in alphabetical order.
            Assert.Equal("Deleted Items, Drafts, Infected Items, Junk E-mail, Outbox, RSS Subscriptions, Sync Issues", filter.DisabledFoldersToString());
            Assert.Throws<ArgumentNullException>(() => filter.HasEnabledFoldersInComparisonTo(null));
        }

        [Fact]
        public void ConnectionsStoragesAndJobStatsAreFound()
        {
            var connections = new CServerConnectionCollection();
            var office = new CServerConnection("Office 365", new CSettingsExchangeConnection());
            connections.Add(new CServerConnection("On premises", new CSettingsExchangeConnection() { UseOnPremisesExchange = true }));
            connections.Add(office);
            var storages = new CStorageDescCollection(new[] { new CStorageDesc("2", "zeta", "", false, null, null), new CStorageDesc("1", "Alpha", "", false, null, null), new CStorageDesc("3", "beta", "", false, null, null) });

            // Sort orders by display name without regard to case, giving Alpha, beta, zeta.
            storages.Sort();

            Assert.Same(office, connections.Find(office.ID));
            // An ID with an extra character on the end finds nothing.
            Assert.Null(connections.Find(office.ID.ToUpperInvariant() + "X"));
            Assert.Equal(new[] { "Alpha", "beta", "zeta" }, storages.Select(x => x.DisplayName));
            // FindItem matches on ID, not on display name.
            Assert.Equal("zeta", storages.FindItem("2").DisplayName);
            Assert.Null(storages.FindItem("9"));
            Assert.Equal("Finished", new CJobStats() { State = EnumJobState.Finished }.ToString());
        }
    }
}
