/*
 * Checks the alert collection and the alert settings collection. A list with one alert of each of
 * 20 kinds is cloned through CObjectCloner.ProceedWcf and compared kind by kind. Alerts are looked
 * up and removed by ID, by group and by job. The settings collection hands out and keeps a default
 * per settings type and survives the same clone, and the e-mail settings convert intervals and
 * recipient strings. Each test builds its own objects, so the tests share no state and can run in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C2Common;
using Office365Backup.Common;
using Office365Backup.Common.Alerts;
using Office365Backup.Common.Settings;
using Xunit;

namespace Backup.Tests
{
    public class AlertCollectionTests
    {
        /// <summary>
        /// Builds 20 alerts, each of a different class, and the count check in the serializer test
        /// rests on that, so adding a kind here means raising that number. The three job-failure
        /// alerts and the indexer and retention alerts get one filled cycle or item each, so their
        /// nested types go through the clone too.
        /// </summary>
        private static List<IEngineAlert> OneOfEachKind()
        {
            var job = new CJobBackup() { DisplayName = "Daily" };
            var failed = new EngineAlertJobFailed(job);
            failed.Cycles.Add(new EngineAlertJobFailedBase.FailedCycle(1, DateTime.Now) { FailedItems = { new EngineAlertJobFailed.FailedJob("Offline", null) } });
            var messages = new EngineAlertJobFailedMessages(job);
            // One cycle holds both a FailedMessage and a FailedSyncFolder, so a list mixing two
            // item types has to come back with each item's own type.
            messages.Cycles.Add(new EngineAlertJobFailedBase.FailedCycle(1, DateTime.Now) { FailedItems = { new EngineAlertJobFailedMessages.FailedMessage("Report", "Inbox", "Too large"), new EngineAlertJobFailedMessages.FailedSyncFolder("anna", "Inbox", null, "Denied") } });
            var mailboxes = new EngineAlertJobFailedMailboxes(job);
            mailboxes.Cycles.Add(new EngineAlertJobFailedBase.FailedCycle(1, DateTime.Now) { FailedItems = { new EngineAlertJobFailedMailboxes.FailedMailbox("anna", Guid.NewGuid(), "Gone") } });
            var indexer = new EngineAlertStorageIndexerFailed();
            indexer.Update("Store A", "anna", new List<EngineAlertStorageIndexerFailed.StorageInfo.MailboxInfo.ItemInfo> { new EngineAlertStorageIndexerFailed.StorageInfo.MailboxInfo.ItemInfo("Report", "Bad", DateTime.Now) });
            var retention = new EngineAlertStorageRetentionFailed();
            retention.Update("Store A", "anna", new List<EngineAlertStorageRetentionFailed.StorageInfo.MailboxInfo.ItemInfo> { new EngineAlertStorageRetentionFailed.StorageInfo.MailboxInfo.ItemInfo("Report", "Locked", DateTime.Now) });
            var seats = new EngineAlertLicensingNoSeats("Daily", job.ID);
            seats.AddMailbox("anna@contoso.example");
            TimeSpan lasted = TimeSpan.FromMinutes(5);
            return new List<IEngineAlert>
            {
                failed, messages, mailboxes, indexer, retention, seats,
                new EngineAlertJobBlocked(job, "Weekly"),
                new EngineAlertStorageFailed(new[] { new EngineAlertStorageFailed.StorageInfo("Store A", "Gone") }),
                new EngineAlertStorageSpace(new[] { new EngineAlertStorageSpace.StorageInfo("Store A", 1024) }),
                new EngineMessageJobImportFinished(new CJobImportArchive() { DisplayName = "Import" }, "a.arc", "Store A", 1, 1, lasted),
                new EngineMessageJobPSTExportFinished(new CJobExport() { DisplayName = "PST" }, "Store A", 1, 1, lasted),
                new EngineMessageJobBackupFinished(job, 1, 1, 1, 1, lasted),
                new EngineMessageJobStarted(job),
                new EngineAlertLicenseExpired(EnumLicenseType.Trial),
                new EngineAlertLicensingDemoInfo("Daily", job.ID, EngineAlertLicensingDemoInfo.LicensingDemoInfoContext.Restore),
                new EngineMessageLicenseStateChanged(5, new DateTime(2027, 1, 1), ELicenseVersion.LicenseRegularTimeLimited),
                new EngineAlertJobOvertime(job, DateTime.Now, 3, TimeSpan.FromHours(3)),
                new EngineMessageJobContinuousStats(job, 1, 1, 1, 1, DateTime.Now, DateTime.Now),
                new EngineMessageArchiveJobFinished(new CJobArchive() { DisplayName = "Archive" }, "Store A", 1, 1, lasted),
                new EngineMessageJobRestoreFinished(new CJobRestoreFolder(), "anna", "Inbox", 1, 1, EngineMessageJobRestoreFinished.EnumRestoreType.RestoreFolder, lasted),
            };
        }

        [Fact]
        public void WholeCollectionGoesThroughTheDataContractSerializer()
        {
            var alerts = new EngineAlertCollection(OneOfEachKind());

            // ToList takes the cloned alerts in their received order, so the sequence comparisons
            // below check order as well as content.
            var received = CObjectCloner<EngineAlertCollection>.ProceedWcf(alerts).ToList();

            // Twenty distinct types after the clone shows that no kind was dropped or turned into
            // another. The checks that follow compare type, ID and both descriptions pair by pair,
            // so texts built from alert fields must come out the same after the round trip.
            Assert.Equal(20, received.Select(x => x.GetType()).Distinct().Count());
            Assert.Equal(alerts.Select(x => x.GetType()), received.Select(x => x.GetType()));
            Assert.Equal(alerts.Select(x => x.ID), received.Select(x => x.ID));
            Assert.Equal(alerts.Select(x => x.ShortDescription), received.Select(x => x.ShortDescription));
            Assert.Equal(alerts.Select(x => x.DetailedDescription), received.Select(x => x.DetailedDescription));
        }

        [Fact]
        public void AlertsAreFoundAndRemovedByIdGroupAndJob()
        {
            var job = new CJobBackup() { DisplayName = "Daily" };
            var started = new EngineMessageJobStarted(job);
            var failed = new EngineAlertJobFailed(job);
            var blocked = new EngineAlertJobBlocked(job, "Weekly");
            var storage = new EngineAlertStorageFailed(new EngineAlertStorageFailed.StorageInfo[0]);
            // Five alerts, two of them EngineAlertJobFailed for the same job; FindAlert is
            // expected to return the first of these that was added.
            var alerts = new EngineAlertCollection(new IEngineAlert[] { started, failed, blocked, storage, new EngineAlertJobFailed(job) });

            Assert.Same(failed, alerts.FindAlert(EngineAlertJobFailed.AlertID(job)));
            // The first RemoveAlert returns true, the second false, and FindAlert then gives null:
            // after one call nothing with this ID is left.
            Assert.True(alerts.RemoveAlert(EngineAlertJobFailed.AlertID(job)));
            Assert.False(alerts.RemoveAlert(EngineAlertJobFailed.AlertID(job)));
            Assert.Null(alerts.FindAlert(EngineAlertJobFailed.AlertID(job)));

            // Removing the error group for this job leaves the started message and the storage
            // alert, which has no job. Removing the whole error group then takes the storage alert
            // too, so the started message is outside that group.
            alerts.RemoveAlertsGroupForJob(EnumAlertGroup.AlertError, job.ID);
            Assert.Equal(new IEngineAlert[] { started, storage }, alerts);
            alerts.RemoveAlertsGroup(EnumAlertGroup.AlertError);
            Assert.Equal(new IEngineAlert[] { started }, alerts);

            // Both alerts get an Lmt one hour after Created. The failure alert is expected to show
            // its Lmt and the started message its Created date, so DateToDisplay differs by kind.
            failed.Lmt = failed.Created.AddHours(1);
            started.Lmt = started.Created.AddHours(1);
            Assert.Equal(failed.Lmt, failed.DateToDisplay());
            Assert.Equal(started.Created, started.DateToDisplay());
        }

        [Fact]
        public void AlertSettingsGiveADefaultPerKindAndRoundTrip()
        {
            var settings = new EngineAlertSettingsCollection();
            // GetSettings on an empty collection hands out a default. A second call returns the
            // same instance, so the default is stored in the collection.
            var overtime = settings.GetSettings<EngineAlertJobOvertime.Settings>();
            // Two settings of the same type are added, yet the clone holds three entries and
            // Active is true, so the second Add replaced the first.
            settings.Add(new EngineAlertJobFailed.Settings(false, true));
            settings.Add(new EngineAlertJobFailed.Settings(true, true));
            // Recipients are separated by semicolons: the blank entry and the trailing separator
            // are dropped, the empty Cc string gives no recipients, and the spaces around the Bcc
            // address are trimmed.
            settings.Add(new EngineAlertViaEmailSettings("conn", "anna@contoso.example; ;bob@contoso.example;", "", " carol@contoso.example ",
                TimeSpan.FromHours(2), EngineAlertViaEmailSettings.EnumTimeUnit.Hours, TimeSpan.FromDays(1), EngineAlertViaEmailSettings.EnumTimeUnit.Days, new DateTime(1, 1, 1, 8, 0, 0)));

            var received = CObjectCloner<EngineAlertSettingsCollection>.ProceedWcf(settings);

            Assert.Equal(TimeSpan.FromHours(2), overtime.TimeLimit);
            Assert.Same(overtime, settings.GetSettings<EngineAlertJobOvertime.Settings>());
            Assert.Equal(3, received.Count());
            Assert.True(received.GetSettings<EngineAlertJobFailed.Settings>().Active);
            Assert.Equal(TimeSpan.FromHours(2), received.GetSettings<EngineAlertJobOvertime.Settings>().TimeLimit);
            var email = received.GetSettings<EngineAlertViaEmailSettings>();
            Assert.Equal(new[] { "anna@contoso.example", "bob@contoso.example" }, email.Recipients.Select(x => x.EmailAddress));
            Assert.Empty(email.RecipientsCc);
            Assert.Equal(new[] { "carol@contoso.example" }, email.RecipientsBcc.Select(x => x.EmailAddress));
            // GetSettings on the clone adds an active default for StorageSpace, which lifts the
            // count from 3 to 4, so the last count check must come after it.
            Assert.True(received.GetSettings<EngineAlertStorageSpace.Settings>().Active);
            Assert.Equal(4, received.Count());
        }

        [Fact]
        public void EmailIntervalsConvertBetweenUnits()
        {
            // 90 minutes is 1.5 hours and 48 hours is 2 days. The reverse conversion reads the
            // number in the given unit, so 45 in minutes gives 45 minutes and 1.5 in hours gives
            // 90 minutes. A null recipient string throws.
            Assert.Equal(1.5, EngineAlertViaEmailSettings.ConvertTimeSpanToDouble(TimeSpan.FromMinutes(90), EngineAlertViaEmailSettings.EnumTimeUnit.Hours));
            Assert.Equal(2, EngineAlertViaEmailSettings.ConvertTimeSpanToDouble(TimeSpan.FromHours(48), EngineAlertViaEmailSettings.EnumTimeUnit.Days));
            Assert.Equal(TimeSpan.FromMinutes(45), EngineAlertViaEmailSettings.ConvertDoubleToTimeSpan(45, EngineAlertViaEmailSettings.EnumTimeUnit.Minutes));
            Assert.Equal(TimeSpan.FromMinutes(90), EngineMessageJobContinuousStats.Settings.ConvertDoubleToTimeSpan(1.5, EngineMessageJobContinuousStats.Settings.EnumTimeUnit.Hours));
            Assert.Throws<ArgumentNullException>(() => EngineAlertViaEmailSettings.ConvertRecipientsToCollection(null));
        }
    }
}
