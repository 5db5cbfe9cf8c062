/*
 * Checks the storage model used for backed-up folders and message versions, plus search criteria.
 * Folder trees are counted and searched recursively, search results are merged or intersected per
 * message id, MIME content is decoded with its named charset and encoded back, and folder names
 * keep well-known folders apart from named ones. The last test round-trips search criteria through
 * the object cloner and sorts search properties and message classes with their comparers.
 */
using System;
using System.Linq;
using C2Common;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup.Common.Search;
using Office365Backup.Common.Settings;
using Office365Backup.Common.StorageModel;
using Xunit;

namespace Backup.Tests
{
    public class StorageModelTests
    {
        [Fact]
        public void FolderHierarchyCountsAndFindsFolders()
        {
            // The argument after null is the message count: 3 here, 2 for Work, 5 for Home and 1
            // for Old.
            var root = new BackupFolder(1, new FolderName(WellKnownFolderName.Inbox), "E1", "IPF.Note", DateTime.Now, null, 3, false);
            var work = new BackupFolder(2, new FolderName("Work"), "E2", "IPF.Note", DateTime.Now, null, 2, false);
            root.Children.Add(work);
            root.Children.Add(new BackupFolder(3, new FolderName("Home"), "E3", "IPF.Note", DateTime.Now, null, 5, false));
            work.Children.Add(new BackupFolder(4, new FolderName("Old"), "E4", "IPF.Note", DateTime.Now, null, 1, false));
            var top = new BackupFolderCollection() { root };

            // Counts include the folder itself and all its descendants: 3 + 2 + 5 + 1 = 11
            // messages in 4 folders.
            Assert.Equal(11, root.MessagesCountRecurrency);
            Assert.Equal(4, root.FoldersCountRecurrency);
            // Find and ForEach on the top collection reach nested folders such as Old; when
            // nothing matches, Find gives null.
            Assert.Equal("Old", top.Find(x => x.ID == 4).ToString());
            Assert.Null(top.Find(x => x.ID == 9));
            int iCount = 0;
            top.ForEach(x => iCount++);
            Assert.Equal(4, iCount);
            // The descriptor takes Work's id and a separate name instance that prints the same
            // text.
            var desc = new FolderDesc(work, null);
            Assert.Equal(2, desc.ID);
            Assert.NotSame(work.Name, desc.Name);
            Assert.Equal("Work", desc.ToString());
            Assert.False(desc.Empty);
            // An empty folder name makes the descriptor empty.
            Assert.True(new FolderDesc(new FolderName(""), null, "E5", null).Empty);
            Assert.Equal("Inbox", root.Name.ToString());
        }

        [Fact]
        public void SearchResultsIntersectAndUnite()
        {
            var first = new BackupMessageVersionIdsCollection() { new BackupMessageVersionIds(1, new[] { 10m, 11m }), new BackupMessageVersionIds(2, 20m) };
            var second = new BackupMessageVersionIdsCollection() { new BackupMessageVersionIds(1, 11m), new BackupMessageVersionIds(3, 30m) };

            // Intersection keeps only ids present in both lists, with the versions they share: id
            // 1 with 11, since ids 2 and 3 appear on one side only.
            var both = first.ResultsIntersection(second);
            // Union keeps ids from either side, merges the versions for each id, and lists the
            // results by id.
            var all = first.ResultsUnion(second);

            Assert.Equal(new[] { "1 : 11" }, both.Select(x => x.ToString()));
            Assert.Equal(new[] { "1 : 10;11", "2 : 20", "3 : 30" }, all.Select(x => x.ToString()));
            // Equality ignores the order of versions but requires the same set of versions.
            Assert.True(all[0].Equals(new BackupMessageVersionIds(1, new[] { 11m, 10m })));
            Assert.False(all[0].Equals(new BackupMessageVersionIds(1, 10m)));
            Assert.Throws<ArgumentNullException>(() => first.ResultsUnion(null));
        }

        [Fact]
        public void MimePayloadAndFolderNames()
        {
            byte[] latin = { 0x5A, 0xE9, 0x72, 0xF3 };
            var mime = new MimeContent("iso-8859-1", latin);

            // The payload is decoded with the named charset, and PayloadAsByteArray encodes it
            // back to the same bytes.
            Assert.Equal("Z\u00e9r\u00f3", mime.Payload);
            Assert.Equal(latin, mime.PayloadAsByteArray);
            // An empty payload gives null rather than an empty array.
            Assert.Null(new MimeContent("utf-8", "").PayloadAsByteArray);
            Assert.True(new FolderName(WellKnownFolderName.Inbox).Equals("Inbox"));
            // A well-known Inbox equals the string Inbox but not a name built from that text, so
            // the two kinds stay distinct.
            Assert.False(new FolderName("Inbox").Equals(new FolderName(WellKnownFolderName.Inbox)));
            Assert.True(new FolderName("Work").Equals(new FolderName("Work")));
            Assert.False(new FolderName(WellKnownFolderName.Inbox).Empty);
            Assert.True(new FolderName("").Empty);
        }

        [Fact]
        public void SearchCriteriaRoundTripAndSortByDescription()
        {
            var criteria = new SearchCriterionCollection(new[]
            {
                new SearchCriterion(EnumSearchProperty.Subject, new SearchValueString("invoice")),
                new SearchCriterion(EnumSearchProperty.Received, new SearchValueDateRange(new DateTime(2026, 1, 1), new DateTime(2026, 2, 1))),
                new SearchCriterion(EnumSearchProperty.Size, new SearchValueDecimalRange(1, 5)),
                new SearchCriterion(EnumSearchProperty.Attachments, new SearchValueBool(true)),
            });
            // Cloning must keep each value kind intact: string, date range, decimal range and
            // bool.
            SearchCriterionCollection received = CObjectCloner<SearchCriterionCollection>.ProceedWcf(criteria);
            var properties = new[] { EnumSearchProperty.Subject, EnumSearchProperty.Body, EnumSearchProperty.Attachments, EnumSearchProperty.Created };
            // The expected order below is alphabetical by name, and the message classes sort the
            // same way with their shared comparer instance.
            Array.Sort(properties, new CSearchPropertyComparer());
            var classes = new[] { EnumMessageClass.Task, EnumMessageClass.Appointment, EnumMessageClass.Mail };
            Array.Sort(classes, EnumMessageClassComparer.Comparer);

            Assert.Equal("invoice", ((SearchValueString)received[0].Value).Value);
            Assert.Equal(new DateTime(2026, 2, 1), ((SearchValueDateRange)received[1].Value).DateTo);
            Assert.Equal(5, ((SearchValueDecimalRange)received[2].Value).DecimalTo);
            Assert.True(((SearchValueBool)received[3].Value).Value);
            Assert.Equal(new[] { EnumSearchProperty.Attachments, EnumSearchProperty.Body, EnumSearchProperty.Created, EnumSearchProperty.Subject }, properties);
            Assert.Equal(new[] { EnumMessageClass.Appointment, EnumMessageClass.Mail, EnumMessageClass.Task }, classes);
        }
    }
}
