/*
 * Drives the EWS connector, the public folder tree resolver and its cache, and the mailbox
 * enumerator against servers that CreateServer registers for each test domain. Every test uses its
 * own domain, so servers, admin addresses and cache files do not collide between tests. Connection
 * settings come from Hosted or OnPremises. Refresh runs an enumerator, blocks until its end event
 * and records the events in order. Errors that the code reports go to CLog instead of failing the
 * call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using C2Common.LogFile;
using C2EWS;
using C2EWS.Exchange;
using ExchangeStandIn;
using Office365Backup.Common;
using Office365Backup.Common.StorageModel;
using Xunit;

namespace Backup.Tests
{
    public class ExchangeTests
    {
        /// <summary>
        /// Collects the exceptions reported through the log interface so tests can count them. The
        /// lock guards the list because the refresh ends on an event the test waits for, so reports
        /// can arrive off the test thread.
        /// </summary>
        private class CLog : IC2LogFile2
        {
            public readonly List<Exception> Exceptions = new List<Exception>();

            public void LogException(Exception ex)
            {
                lock (this.Exceptions)
                {
                    this.Exceptions.Add(ex);
                }
            }
        }

        private static CExchangeServerStandIn CreateServer(string strDomain)
        {
            // A FindCountLimit of 2 is below the three mailboxes and below the three folders at
            // each level, so complete results need more than one find request.
            var server = new CExchangeServerStandIn("https://mail." + strDomain + "/EWS/Exchange.asmx", strDomain) { FindCountLimit = 2 };
            server.Mailboxes.Add(new CMailboxStandIn("anna@" + strDomain, "Anna", Guid.NewGuid()));
            server.Mailboxes.Add(new CMailboxStandIn("bob@" + strDomain, "Bob", Guid.NewGuid()));
            server.Mailboxes.Add(new CMailboxStandIn("carol@" + strDomain, "Carol", Guid.NewGuid()));
            // Sizes are given in bytes and the resolver reports them divided by 1024: 5242880
            // becomes 5120, 3072 becomes 3 and a null size becomes 0. A null folder class is later
            // read as a mail folder.
            CFolderStandIn sales = server.PublicFoldersRoot.AddChild("Sales", "IPF.Note", 5242880);
            sales.AddChild("Meetings", "IPF.Appointment", 2048);
            sales.AddChild("Customers", "IPF.Contact", null);
            sales.AddChild("Follow-ups", "IPF.Task", 1024);
            server.PublicFoldersRoot.AddChild("Notes", "IPF.StickyNote", 0);
            server.PublicFoldersRoot.AddChild("Misc", null, 3072);
            CExchangeServerStandIn.Register(server);
            return server;
        }

        private static CSettingsExchangeConnection Hosted(string strDomain)
        {
            var settings = new CSettingsExchangeConnection();
            // A new GUID in each admin address gives every call its own admin, so a tree cache
            // keyed by that address starts empty.
            settings.AdminUserDescHosted.Email = "admin-" + Guid.NewGuid().ToString("N") + "@" + strDomain;
            return settings;
        }

        private static CSettingsExchangeConnection OnPremises(string strDomain, string strManualUrl)
        {
            var settings = new CSettingsExchangeConnection() { UseOnPremisesExchange = true };
            settings.AdminUserDescOnPremises.Email = "admin@" + strDomain;
            settings.AdminUserDescOnPremises.LogonName = "CONTOSO\\admin";
            // A null manual URL turns on autodiscover, which lets one helper cover both endpoint
            // modes.
            settings.EwsEndpointOnPremises.UseAutodiscover = strManualUrl == null;
            settings.EwsEndpointOnPremises.ManualEwsUrl = strManualUrl;
            return settings;
        }

        [Fact]
        public void PublicFolderTreeIsResolvedWithSizesTypesAndEveryPage()
        {
            CreateServer("tree.example");
            CExchangeService service = new CExchangeServiceConnector().ConnectToPublicFolders(Hosted("tree.example"));

            CMailboxFolderNode root = CExchangeFoldersTreeResolver.Resolve(service, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.PublicFoldersRoot, CancellationToken.None);

            Assert.Equal("All Public Folders", root.Value.Name);
            Assert.True(root.Value.IsRoot);
            // Children keep the order in which they were added, and the root itself is named "All
            // Public Folders".
            Assert.Equal(new[] { "Sales", "Notes", "Misc" }, root.Children.Select(x => x.Value.Name));
            Assert.Equal(new[] { "Meetings", "Customers", "Follow-ups" }, root[0].Children.Select(x => x.Value.Name));
            Assert.Equal(new long[] { 5120, 0, 3 }, root.Children.Select(x => x.Value.FolderSize));
            Assert.Equal(new long[] { 2, 0, 1 }, root[0].Children.Select(x => x.Value.FolderSize));
            Assert.Equal(new[] { EnumMessageClass.Appointment, EnumMessageClass.Contact, EnumMessageClass.Task }, root[0].Children.Select(x => x.Value.FolderType).ToArray());
            Assert.Equal(new[] { EnumMessageClass.Mail, EnumMessageClass.StickyNote, EnumMessageClass.Mail }, root.Children.Select(x => x.Value.FolderType).ToArray());
            Assert.Same(root, root[0].Parent);
            // GetFullPath joins the names below the root with slashes and leaves the root's own
            // name out.
            Assert.Equal("Sales/Customers", root.GetFullPath(root[0][1].Value));
        }

        [Fact]
        public void ResolveStopsWhenCancelled()
        {
            CreateServer("cancel.example");
            CExchangeService service = new CExchangeServiceConnector().ConnectToPublicFolders(Hosted("cancel.example"));
            var source = new CancellationTokenSource();
            // Cancelling before Resolve starts must still surface as an OperationCanceledException
            // or a subclass of it.
            source.Cancel();

            Assert.ThrowsAny<OperationCanceledException>(() => CExchangeFoldersTreeResolver.Resolve(service, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.PublicFoldersRoot, source.Token));
        }

        [Fact]
        public void TreeCacheReloadsSavesAndLoadsBackForTheSameAdmin()
        {
            CreateServer("cache.example");
            CSettingsExchangeConnection settings = Hosted("cache.example");
            var cache = new CPublicFoldersTreeCache(settings);
            Assert.Null(cache.TreeCache);

            // Reload fetches the tree with the given settings and Save writes it, so a new cache
            // built from the admin address alone must read that tree back.
            cache.Reload(settings, CancellationToken.None);
            cache.Save();
            var loaded = new CPublicFoldersTreeCache(settings.AdminUser.Email);

            // Flatten walks depth first and lists each folder before its children.
            Assert.Equal(new[] { "All Public Folders", "Sales", "Meetings", "Customers", "Follow-ups", "Notes", "Misc" }, loaded.TreeCache.Flatten().Select(x => x.Name));
            Assert.Equal(5120, loaded.TreeCache[0].Value.FolderSize);

            CExchangeService service = new CExchangeServiceConnector().ConnectToPublicFolders(settings);
            // The overload that takes a connected service must replace the loaded tree with a
            // fresh one holding three top-level folders.
            loaded.Reload(service, CancellationToken.None);
            Assert.Equal(3, loaded.TreeCache.Children.Count);
            // Removes the saved file so that a later run does not find it.
            File.Delete(cache.CacheFilePath);
        }

        private static CEwsMailboxEnumerator Refresh(CSettingsExchangeConnection settings, bool bShowPublicFolders, CLog log, List<string> events)
        {
            // The event is set by EndRefresh, so the wait returns only once the refresh has fully
            // ended; the ten-second limit stops a hang.
            var ended = new ManualResetEventSlim();
            var enumerator = new CEwsMailboxEnumerator(settings, new CEwsUrlCache(), bShowPublicFolders, log);
            enumerator.StartRefresh += () => events.Add("start");
            enumerator.ItemAdded += x => events.Add(x.EmailAddress);
            enumerator.EndRefresh += () => { events.Add("end"); ended.Set(); };

            enumerator.Refresh();

            Assert.True(ended.Wait(10000));
            Assert.True(enumerator.Loaded);
            return enumerator;
        }

        [Fact]
        public void Office365MailboxListStartsWithThePublicFolders()
        {
            CreateServer("o365.example");
            var events = new List<string>();
            var log = new CLog();

            CEwsMailboxEnumerator enumerator = Refresh(Hosted("o365.example"), true, log, events);

            // With public folders shown, a "Public Folders" entry comes before the mailboxes as
            // Mailboxes[0], which moves the second mailbox to index 2.
            Assert.Equal(new[] { "start", "Public Folders", "anna@o365.example", "bob@o365.example", "carol@o365.example", "end" }, events);
            Assert.True(enumerator.Mailboxes[0].IsPublicFoldersRoot);
            Assert.Equal("Bob", enumerator.Mailboxes[2].Name);
            Assert.Equal(0, enumerator.ErrorCount);
            Assert.Empty(log.Exceptions);
        }

        [Fact]
        public void OnPremisesMailboxListComesFromTheManualUrlOrAutodiscover()
        {
            CExchangeServerStandIn server = CreateServer("onprem.example");
            // Runs once with the server's own EWS address as the manual URL and once with null to
            // go through autodiscover; both runs must list the same three mailboxes.
            foreach (string strUrl in new[] { server.EwsUrl.AbsoluteUri, null })
            {
                var events = new List<string>();
                CEwsMailboxEnumerator enumerator = Refresh(OnPremises("onprem.example", strUrl), false, new CLog(), events);

                Assert.Equal(new[] { "start", "anna@onprem.example", "bob@onprem.example", "carol@onprem.example", "end" }, events);
                Assert.Equal(0, enumerator.ErrorCount);
            }
        }

        [Fact]
        public void UnknownServerCountsErrorsAndStillEndsTheRefresh()
        {
            var events = new List<string>();
            var log = new CLog();

            // No server is registered for this domain, so the refresh fails, yet EndRefresh still
            // fires; two errors are counted and each one is logged.
            CEwsMailboxEnumerator enumerator = Refresh(OnPremises("nowhere.example", "https://mail.nowhere.example/EWS/Exchange.asmx"), true, log, events);

            Assert.Equal(new[] { "start", "end" }, events);
            Assert.Equal(2, enumerator.ErrorCount);
            Assert.Equal(2, log.Exceptions.Count);
            Assert.Empty(enumerator.Mailboxes);
        }
    }
}
