/*
 * Checks the failed-job alerts: how failed items are grouped into numbered cycles, how alerts and
 * items render their descriptions, and how one alert is compared with an earlier one. Cycle builds
 * a cycle at a fixed start time, and Heading rebuilds the text expected at the top of each cycle
 * so that whole descriptions can be compared exactly.
 */
using System;
using C2Common;
using Office365Backup.Common.Alerts;
using Office365Backup.Common.Settings;
using Xunit;

namespace Backup.Tests
{
    public class FailureAlertTests
    {
        private static readonly DateTime s_start = new DateTime(2026, 3, 4, 5, 6, 7);

        private static EngineAlertJobFailedBase.FailedCycle Cycle(long iNumber, params EngineAlertJobFailedBase.FailedItem[] items)
        {
            var cycle = new EngineAlertJobFailedBase.FailedCycle(iNumber, s_start);
            cycle.FailedItems.AddRange(items);
            return cycle;
        }

        private static string Heading(long iNumber, string strErrors)
        {
            // The pairs of line breaks and the short date and long time formats must match the
            // alert's own heading text character for character.
            return string.Format("Cycle no. {0} started on {1} at {2} contains {3}:\r\n\r\n", iNumber, s_start.ToShortDateString(), s_start.ToLongTimeString(), strErrors);
        }

        [Fact]
        public void FailuresOfAJobGatherUnderOneIdAndListNewestFirst()
        {
            var job = new CJobBackup() { DisplayName = "Daily" };
            var alert = new EngineAlertJobFailedMessages(job);
            var first = new EngineAlertJobFailedMessages.FailedMessage("Report", "Inbox", "Too large");
            var second = new EngineAlertJobFailedMessages.FailedMessage("Invoice", "Inbox", "Corrupt");
            var third = new EngineAlertJobFailedMessages.FailedSyncFolder("anna@contoso.example", "Inbox/Old", null, "Access denied");
            alert.Cycles.Add(Cycle(1, first));
            alert.Cycles.Add(Cycle(2, second, third));

            // The ID depends on the job ID alone, so a second alert for the same job gets the same
            // ID and its failures gather under it.
            Assert.Equal("JobFailedMessages:" + job.ID, alert.ID);
            Assert.Equal(EngineAlertJobFailedMessages.AlertID(job), new EngineAlertJobFailedMessages(job).ID);
            Assert.Equal("Some items failed in job 'Daily'", alert.ShortDescription);
            // Cycle 2 is listed before cycle 1, and within it the third item comes before the
            // second, so both cycles and items come out newest first; the heading says "1 error"
            // but "2 errors".
            Assert.Equal("Errors have been reported in the following cycles:\r\n\r\n"
                + Heading(2, "2 errors") + third.DetailedDescription + Environment.NewLine + second.DetailedDescription + Environment.NewLine
                + Heading(1, "1 error") + first.DetailedDescription + Environment.NewLine, alert.DetailedDescription);
            Assert.True(alert.Cumulative);
        }

        [Fact]
        public void FailedItemsDescribeThemselves()
        {
            var retry = new EngineAlertJobFailedMessages.FailedMessage("Report", "Inbox", "Too large", 2, 5);
            var skipped = new EngineAlertJobFailedMessages.FailedMessage("Report", "Inbox", "Too large", 5, 5);
            var mailbox = new EngineAlertJobFailedMailboxes.FailedMailbox("anna@contoso.example", Guid.Empty, "Not found");
            var job = new EngineAlertJobFailed.FailedJob("Storage offline", "Cycle aborted") { Stacktrace = "at Engine.Run()" };

            // Attempts left are the total minus the attempts used: 5 - 2 gives 3, and 5 - 5 gives
            // 0, which also adds the note that the item is dropped.
            Assert.Contains("Information: 3 of 5 backup attempts left.", retry.DetailedDescription);
            Assert.Contains("Information: 0 of 5 backup attempts left. The item won't be processed anymore.", skipped.DetailedDescription);
            Assert.DoesNotContain("Information:", new EngineAlertJobFailedMessages.FailedMessage("Report", "Inbox", "Too large").DetailedDescription);
            // An empty GUID leaves the GUID line out of the description.
            Assert.DoesNotContain("GUID:", mailbox.DetailedDescription);
            Assert.Contains("Mailbox: anna@contoso.example\r\n", mailbox.DetailedDescription);
            Assert.EndsWith("Description: Cycle aborted\r\nError: Storage offline\r\nStacktrace:\r\nat Engine.Run()\r\n", job.DetailedDescription);
            Assert.StartsWith("Cycle started on", Cycle(0, retry).DetailedDescription);
        }

        [Fact]
        public void DifferencesKeepOnlyNewItemsAndCycles()
        {
            var job = new CJobBackup() { DisplayName = "Daily" };
            var reported = new EngineAlertJobFailed(job);
            reported.Cycles.Add(Cycle(1, new EngineAlertJobFailed.FailedJob("Storage offline", null)));
            // presented starts as a copy of reported and then gains one item in cycle 1 and a
            // whole new cycle 2.
            var presented = CObjectCloner<EngineAlertJobFailed>.ProceedWcf(reported);
            presented.Cycles[0].FailedItems.Add(new EngineAlertJobFailed.FailedJob("Disk full", null));
            presented.Cycles.Add(Cycle(2, new EngineAlertJobFailed.FailedJob("Timeout", null)));

            var diff = EngineAlertJobFailedBase.GetAlertDifferents(presented, reported);

            // The difference keeps cycle 1 with only its new item plus all of cycle 2, while
            // presented itself still holds both items of cycle 1.
            Assert.Equal(2, diff.Cycles.Count);
            Assert.Equal("Disk full", diff.Cycles[0].FailedItems[0].ErrorMessage);
            Assert.Equal(1, diff.Cycles[0].FailedItems.Count);
            Assert.Equal(2, presented.Cycles[0].FailedItems.Count);
            // When the first alert adds nothing over the second, the result is null and not an
            // empty alert.
            Assert.Null(EngineAlertJobFailedBase.GetAlertDifferents(reported, presented));
            Assert.Throws<ArgumentNullException>(() => EngineAlertJobFailedBase.GetAlertDifferents(presented, null));
        }
    }
}
