/*
 * Checks host helpers against the local platform: drive space compared with DriveInfo, date and
 * duration formatting, path classification, and reading a log file while a writer holds it open.
 */
using System;
using System.Globalization;
using System.IO;
using Office365Backup.Common;
using Office365Backup.Common.Trace;
using Xunit;

namespace Backup.Tests
{
    public class HostTests
    {
        [Fact]
        public void FreeSpaceOfTheRootMatchesDriveInfo()
        {
            long lTotal = 0;
            long lFree = CDriveInfoEx.GetDriveFreeSpace("/", ref lTotal);

            var drive = new DriveInfo("/");
            Assert.Equal(drive.TotalSize, lTotal);
            // Free space can change between the two reads, so 64 MiB either way is allowed, while
            // the total size must match exactly.
            Assert.InRange(lFree, drive.AvailableFreeSpace - 64 * 1024 * 1024, drive.AvailableFreeSpace + 64 * 1024 * 1024);
        }

        [Fact]
        public void FreeSpaceOfAMissingPathComesFromDriveInfo()
        {
            long lTotal = 0;
            CDriveInfoEx.GetDriveFreeSpace("/no/such/folder", ref lTotal);

            // For a path that does not exist, the total must equal what DriveInfo reports for that
            // same path.
            Assert.Equal(new DriveInfo("/no/such/folder").TotalSize, lTotal);
        }

        [Fact]
        public void DatesAndDurationsAreFormatted()
        {
            // Year 1 reads as "None" and DateTime.MaxValue as "Never"; a day before the maximum is
            // formatted with the plain ToString.
            Assert.Equal("None", new DateTime(1, 6, 1).ToShortDateTimeStringOrNone());
            Assert.Equal("Never", DateTime.MaxValue.ToRegionalDateTimeStringOrNever());
            Assert.Equal(DateTime.MaxValue.AddDays(-1).ToString(), DateTime.MaxValue.AddDays(-1).ToRegionalDateTimeStringOrNever());
            Assert.DoesNotContain("2024", new DateTime(2024, 3, 5, 14, 7, 9).ToTinyDateTimeString());
            // The 567 milliseconds are dropped, not rounded up to 05.
            Assert.Equal("1.02:03:04", new TimeSpan(1, 2, 3, 4, 567).ToStringRoundedToSeconds());
        }

        [Fact]
        public void PathsAreClassifiedOnThisPlatform()
        {
            string strFolder = Path.GetTempPath();

            Assert.False(strFolder.PathIsNetworkFolder());
            Assert.False(strFolder.PathIsMappedNetworkDrive());
            Assert.False("/no/such/folder".PathIsNetworkFolder());
            // On this platform a UNC-style string does not count as a network folder.
            Assert.False(@"\\server\share".PathIsNetworkFolder());
            // The root path is invalid as a folder, while an ordinary path below it is not.
            Assert.True("/".PathIsInvalid());
            Assert.False("/srv/backup".PathIsInvalid());
            Assert.Throws<ArgumentNullException>(() => ((string)null).PathIsInvalid());
        }

        [Fact]
        public void LogFileIsReadWhileItIsOpenForWriting()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "HostTests-" + Guid.NewGuid().ToString("N") + ".log");
            // The writer shares the file for reading only, so the read below succeeds only if
            // LogFileContent opens the file in a mode that tolerates an open writer.
            using (var writer = new StreamWriter(new FileStream(strPath, FileMode.Create, FileAccess.Write, FileShare.Read)))
            {
                writer.Write("cycle 1 started\ncycle 1 finished\n");
                writer.Flush();

                var content = new LogFileContent(strPath);

                Assert.Equal(strPath, content.FileName);
                Assert.Equal("cycle 1 started\ncycle 1 finished\n", content.Payload);
            }

            File.Delete(strPath);
        }
    }
}
