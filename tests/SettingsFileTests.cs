/*
 * Checks the staged XML settings loader against real files in the shared application data folder,
 * using a fresh GUID-based file name per test so runs do not collide. One test stores jobs twice
 * and reloads them, one removes the main file to force a read from the .bak copy, and one loads a
 * name that was never stored.
 */
using System;
using System.IO;
using System.Linq;
using Office365Backup.Common;
using Office365Backup.Common.Settings;
using Xunit;

namespace Backup.Tests
{
    public class SettingsFileTests
    {
        /// <summary>
        /// The folder where the loader is expected to put its files; the tests check for and delete
        /// files there by name.
        /// </summary>
        private static readonly string s_strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Backup");

        [Fact]
        public void JobsAreStoredThroughTheTmpFileAndLoadedBack()
        {
            string strName = "SettingsFileTests-" + Guid.NewGuid().ToString("N") + ".xml";
            var jobs = new CJobsCollection();
            jobs.Add(new CJobBackup() { DisplayName = "Daily", Continuity = EnumBackupJobContinuity.Continuous });
            jobs.Add(new CJobArchive() { DisplayName = "Monthly archive", ArchivePath = "/srv/archives" });
            var loader = new CXmlSettingsLoaderStaged(strName);

            loader.Store(jobs);
            // Storing twice makes the second store replace an existing file; afterwards neither
            // the .tmp nor the .bak file may remain.
            loader.Store(jobs);
            // A new loader instance reads the file, so nothing cached in the first instance is
            // involved.
            var loaded = new CXmlSettingsLoaderStaged(strName).Load<CJobsCollection>();

            Assert.True(File.Exists(Path.Combine(s_strFolder, strName)));
            Assert.False(File.Exists(Path.Combine(s_strFolder, strName + ".tmp")));
            Assert.False(File.Exists(Path.Combine(s_strFolder, strName + ".bak")));
            Assert.Equal(new[] { "Daily", "Monthly archive" }, loaded.Select(x => x.DisplayName));
            Assert.Equal(jobs.First().ID, loaded.FindJob(jobs.First().ID).ID);
            File.Delete(Path.Combine(s_strFolder, strName));
        }

        [Fact]
        public void LoadReadsTheBakFileWhenTheSettingsFileIsMissing()
        {
            string strName = "SettingsFileTests-" + Guid.NewGuid().ToString("N") + ".xml";
            var root = new CMailboxFolderNode(new CMailboxFolder("Root", "r"));
            root.AddChild(new CMailboxFolder("Inbox", "i")).AddChild(new CMailboxFolder("Work", "w"));
            var loader = new CXmlSettingsLoaderStaged(strName);
            loader.Store(root);
            // Only the .bak file is left, so the load below must fall back to it.
            File.Move(Path.Combine(s_strFolder, strName), Path.Combine(s_strFolder, strName + ".bak"));

            var loaded = loader.Load<CMailboxFolderNode>();

            Assert.Equal("Inbox/Work", loaded.GetFullPath(new CMailboxFolder("w")));
            // Parent links are rebuilt on load, not just the folder values.
            Assert.Same(loaded, loaded.Children[0].Parent);
            File.Delete(Path.Combine(s_strFolder, strName + ".bak"));
        }

        [Fact]
        public void LoadGivesNullWhenNothingWasStored()
        {
            // Relies on no file with this fixed name existing.
            Assert.Null(new CXmlSettingsLoaderStaged("SettingsFileTests-none.xml").Load<CJobsCollection>());
        }
    }
}
