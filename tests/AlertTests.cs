/*
 * Checks single alerts: their IDs, short and detailed texts, and the 1000-item cap of the indexer
 * and retention alerts. It also checks the difference reported against an earlier alert of the
 * same kind, the licence texts and links, and the seat counts of LicensingInfo. GetAlertDifferents
 * is tried both ways: newer against earlier gives an alert with only what is new, and earlier
 * against newer gives null when nothing is new. The two using aliases shorten the nested ItemInfo
 * types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Office365Backup.Common;
using Office365Backup.Common.Alerts;
using Office365Backup.Common.Settings;
using Xunit;
using IndexerItem = Office365Backup.Common.Alerts.EngineAlertStorageIndexerFailed.StorageInfo.MailboxInfo.ItemInfo;
using RetentionItem = Office365Backup.Common.Alerts.EngineAlertStorageRetentionFailed.StorageInfo.MailboxInfo.ItemInfo;

namespace Backup.Tests
{
    public class AlertTests
    {
        [Fact]
        public void BlockedAndOvertimeAlertsCarryTheJob()
        {
            // The job ID is set to 42 so the IDs and JobID can be checked as literal strings. The
            // blocked alert joins prefix and ID with a colon, the overtime alert without one.
            var job = new CJobBackup() { ID = "42", DisplayName = "Daily" };

            var blocked = new EngineAlertJobBlocked(job, "Weekly");
            // 26.5 hours is 1 day and 2.5 hours, shown as 1.02:30:00; the 7 and the start time do
            // not appear in the checked texts.
            var overtime = new EngineAlertJobOvertime(job, DateTime.Now, 7, TimeSpan.FromHours(26.5));

            Assert.Equal("ID_JobBlocked:42", blocked.ID);
            Assert.Equal("42", blocked.JobID);
            Assert.Equal("Job 'Daily' has been temporarily blocked", blocked.ShortDescription);
            Assert.Equal("Job 'Daily' has been temporarily blocked by job 'Weekly'. Blockages might occur when multiple jobs work on the same mailbox.", blocked.DetailedDescription);
            Assert.Equal(EnumAlertType.Permanent, blocked.AlertType);
            Assert.Equal("ID_JobOvertime42", overtime.ID);
            Assert.Equal("Job 'Daily' cycle is taking too long", overtime.ShortDescription);
            Assert.Equal("Job cycle is taking too long. The cycle has been active for 1.02:30:00.", overtime.DetailedDescription);
        }

        [Fact]
        public void StorageAlertsListTheStoragesAndReportOnlyWhatIsNew()
        {
            // Store B failed now but not in the earlier alert, so the difference holds Store B
            // only, and the earlier alert checked against the newer one gives null.
            var failed = new EngineAlertStorageFailed(new[] { new EngineAlertStorageFailed.StorageInfo("Store A", "Not found"), new EngineAlertStorageFailed.StorageInfo("Store B", "Locked") });
            var earlier = new EngineAlertStorageFailed(new[] { new EngineAlertStorageFailed.StorageInfo("Store A", "Not found") });
            // 1536 MiB shows as 1.5 GB and 2048 bytes as 2.0 KB. The earlier space alert has Store
            // A with 10 more bytes, yet the test expects only Store B to be reported, so a changed
            // size alone is not a difference.
            var space = new EngineAlertStorageSpace(new[] { new EngineAlertStorageSpace.StorageInfo("Store A", 1536L * 1024 * 1024), new EngineAlertStorageSpace.StorageInfo("Store B", 2048) });
            var spaceEarlier = new EngineAlertStorageSpace(new[] { new EngineAlertStorageSpace.StorageInfo("Store A", 1536L * 1024 * 1024 + 10) });

            Assert.Equal("ID_EngineAlertStorageFailed", failed.ID);
            Assert.Equal("The following storages failed to mount. Check if the storages exist in their original locations." + Environment.NewLine
                + "Store A : Not found" + Environment.NewLine + "Store B : Locked" + Environment.NewLine, failed.DetailedDescription);
            Assert.Equal(new[] { "Store B" }, EngineAlertStorageFailed.GetAlertDifferents(failed, earlier).StorageInfos.Select(x => x.StorageName));
            Assert.Null(EngineAlertStorageFailed.GetAlertDifferents(earlier, failed));
            Assert.Equal(2, failed.StorageInfos.Length);
            Assert.Equal(string.Format("Storage 'Store A': {0:0.0} GB left.", 1.5) + Environment.NewLine + string.Format("Storage 'Store B': {0:0.0} KB left.", 2) + Environment.NewLine, space.DetailedDescription);
            Assert.Equal(new[] { "Store B" }, EngineAlertStorageSpace.GetAlertDifferents(space, spaceEarlier).StorageInfos.Select(x => x.StorageName));
            // The default size limit, 536870912 bytes, is 512 × 1024 × 1024.
            Assert.Equal(536870912, new EngineAlertStorageSpace.Settings().SizeLimit);
        }

        [Fact]
        public void IndexerAndRetentionAlertsKeepTheNewest1000ItemsAndCountTheRest()
        {
            var indexer = new EngineAlertStorageIndexerFailed();
            var retention = new EngineAlertStorageRetentionFailed();
            // Indexer: 995 items, then 20 more, 1015 in all. The 15 oldest (Item 0 to Item 14) are
            // dropped and counted in ItemsMore, so the first kept is Item 15. Retention: 990, then
            // 1030, 2020 in all, and the second batch alone is over the cap. 1020 are dropped, so
            // Item 1020 comes first.
            indexer.Update("Store A", "anna", Enumerable.Range(0, 995).Select(i => new IndexerItem("Item " + i, "Bad MIME", DateTime.Now)).ToList());
            retention.Update("Store A", "anna", Enumerable.Range(0, 990).Select(i => new RetentionItem("Item " + i, "Locked", DateTime.Now)).ToList());

            indexer.Update("Store A", "anna", Enumerable.Range(995, 20).Select(i => new IndexerItem("Item " + i, "Bad MIME", DateTime.Now)).ToList());
            retention.Update("Store A", "anna", Enumerable.Range(990, 1030).Select(i => new RetentionItem("Item " + i, "Locked", DateTime.Now)).ToList());

            var indexerMailbox = indexer.StorageInformation.FindMailboxInfoByName("anna");
            var retentionMailbox = retention.StorageInformation.FindMailboxInfoByName("anna");
            Assert.Equal(1000, indexerMailbox.FailedItems.Count);
            Assert.Equal(15, indexerMailbox.ItemsMore);
            Assert.Equal("Item 15", indexerMailbox.FailedItems.First().Subject);
            Assert.Equal(1000, retentionMailbox.FailedItems.Count);
            Assert.Equal(1020, retentionMailbox.ItemsMore);
            Assert.Equal("Item 1020", retentionMailbox.FailedItems.First().Subject);
            // These IDs end in the storage name after an underscore.
            Assert.Equal("ID_EngineAlertStorageIndexerFailed_Store A", indexer.ID);
            Assert.Equal("ID_EngineAlertStorageRetentionFailed_Store A", retention.ID);
            Assert.Contains("and 15 items more.", indexer.DetailedDescription);
            Assert.StartsWith("Errors occurred while deleting items in storage 'Store A' according to the defined retention policy.", retention.DetailedDescription);
        }

        [Fact]
        public void IndexerAlertDifferencesAndEquality()
        {
            var earlier = new EngineAlertStorageIndexerFailed();
            // Report in the later alert is dated one hour later, yet it is not reported as new. A
            // MailboxInfo with a Report dated DateTime.MinValue also equals the earlier one, so
            // items are compared without their date.
            earlier.Update("Store A", "anna", new List<IndexerItem> { new IndexerItem("Report", "Bad MIME", DateTime.Now) });
            var later = new EngineAlertStorageIndexerFailed();
            later.Update("Store A", "anna", new List<IndexerItem> { new IndexerItem("Report", "Bad MIME", DateTime.Now.AddHours(1)), new IndexerItem("Invoice", "Bad MIME", DateTime.Now) });
            later.Update("Store A", "bob", new List<IndexerItem> { new IndexerItem("Memo", "Bad MIME", DateTime.Now) });

            var diff = EngineAlertStorageIndexerFailed.GetAlertDifferents(later, earlier);

            // The difference keeps mailbox anna with only Invoice and adds bob, whom the earlier
            // alert lacked. Afterwards later still has both anna items, so building the difference
            // leaves its inputs unchanged.
            Assert.Equal(new[] { "anna", "bob" }, diff.StorageInformation.MailboxesInfo.Select(x => x.FailedMailboxName));
            Assert.Equal(new[] { "Invoice" }, diff.StorageInformation.MailboxesInfo[0].FailedItems.Select(x => x.Subject));
            Assert.Equal(2, later.StorageInformation.MailboxesInfo[0].FailedItems.Count);
            Assert.Null(EngineAlertStorageIndexerFailed.GetAlertDifferents(earlier, later));
            Assert.False(earlier.StorageInformation.Equals(later.StorageInformation));
            Assert.True(earlier.StorageInformation.MailboxesInfo[0].Equals(new EngineAlertStorageIndexerFailed.StorageInfo.MailboxInfo("anna") { FailedItems = { new IndexerItem("Report", "Bad MIME", DateTime.MinValue) } }));
        }

        [Fact]
        public void LicenceExpiredTextsComeFromTheResourcesAndTheLinkFromHelpConfig()
        {
            // The texts and the buy link differ by licence type, and the ID ends in the enum name.
            var retail = new EngineAlertLicenseExpired(EnumLicenseType.Retail);
            var trial = new EngineAlertLicenseExpired(EnumLicenseType.Trial);

            Assert.Equal("ID_LicenseExpired:Retail", retail.ID);
            Assert.Equal("Your licence has expired", retail.ShortDescription);
            Assert.Equal("Trial expired", trial.ShortDescription);
            Assert.StartsWith("With TRIAL license all backup jobs will be blocked.", trial.DetailedDescription);
            Assert.Equal("https://www.vendor.example/backup-for-exchange/renew/", retail.BuyLicenseLink);
            Assert.Equal("https://www.vendor.example/backup-for-exchange/buy/", trial.BuyLicenseLink);
        }

        [Fact]
        public void DemoAndSeatsAlertsAndLicensingInfo()
        {
            var demo = new EngineAlertLicensingDemoInfo("Daily", "42", EngineAlertLicensingDemoInfo.LicensingDemoInfoContext.PstExport);
            var seats = new EngineAlertLicensingNoSeats("Daily", "42");
            // carol is added twice and listed once. The list puts Anna before carol, the reverse
            // of the order they were added, and the public folder follows the mailboxes. The list
            // starts after a blank line, and each entry ends with a line break.
            seats.AddMailbox("carol@contoso.example");
            seats.AddMailbox("Anna@contoso.example");
            seats.AddMailbox("carol@contoso.example");
            seats.AddPublicFolder("/Sales");
            var earlier = new EngineAlertLicensingNoSeats("Daily", "42");
            earlier.AddMailbox("carol@contoso.example");

            Assert.Equal("ID_LicensingDemoInfo:42", demo.ID);
            Assert.Equal("DEMO Edition", demo.ShortDescription);
            Assert.EndsWith("No exports to PST file will be executed", demo.DetailedDescription);
            Assert.Equal(CDefsCommon.IDS_NO_SEATS_ID_PREFIX + "42", seats.ID);
            Assert.Equal("Seats limit exceeded", seats.ShortDescription);
            Assert.EndsWith(string.Join(Environment.NewLine, "", "", "Anna@contoso.example", "carol@contoso.example", "/Sales", ""), seats.DetailedDescription);
            // Only Anna is new against the earlier alert, which had carol. The public folder is
            // new too, since the earlier alert had none.
            var diff = EngineAlertLicensingNoSeats.GetAlertDifferents(seats, earlier);
            Assert.Equal(new[] { "Anna@contoso.example" }, diff.Mailboxes.Select(x => x.EmailAddress));
            Assert.Equal(1, diff.PublicFolders.Count);
            Assert.Null(EngineAlertLicensingNoSeats.GetAlertDifferents(earlier, seats));

            // A demo licence has int.MaxValue seats and counts as unlimited. The retail licence
            // takes 10, its sixth argument, as used seats and is not unlimited.
            var demoInfo = LicensingInfo.CreateDemoLicenseInfo(new DateTime(2027, 1, 1), false, 30);
            var retailInfo = LicensingInfo.CreateRetailLicenseInfo("KEY", new DateTime(2027, 1, 1), false, 30, 50, 10, ELicenseVersion.LicenseRegularTimeLimited);
            Assert.True(demoInfo.IsDemo);
            Assert.Equal(int.MaxValue, demoInfo.TotalSeatsCount);
            Assert.True(demoInfo.IsUnlimited());
            Assert.False(retailInfo.IsUnlimited());
            Assert.Equal(10, retailInfo.UsedSeatsCount);
        }
    }
}
