/*
 * Drives the quick tour dialogs as live Windows Forms windows, finding controls by name and
 * clicking them to check the page counter, page text and button states. Two dialog kinds are
 * covered: the one shown after installation with nine pages and the one opened from the program
 * with eight. The last test launches the tour executable twice under the mono runtime to check
 * that a second launch exits on its own while the first keeps running.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Backup.QuickTour;
using Xunit;

namespace Backup.Tests
{
    public class QuickTourTests
    {
        /// <summary>
        /// Searches nested containers too; indexing [0] throws if no control has that name.
        /// </summary>
        private static string TextOf(Form dlg, string strName)
        {
            return dlg.Controls.Find(strName, true)[0].Text;
        }

        /// <summary>
        /// PerformClick does nothing on a disabled button, which the tests use to probe buttons
        /// that should be off.
        /// </summary>
        private static void Click(Form dlg, string strName)
        {
            ((Button)dlg.Controls.Find(strName, true)[0]).PerformClick();
        }

        [Fact]
        public void FullTourShowsNinePagesWalksThemAndCloses()
        {
            using (var dlg = new CDlgQuickTourAfterInstallation())
            {
                // Show rather than ShowDialog, so the test keeps running and can click the
                // buttons.
                dlg.Show();

                Assert.Equal("CalneLia Backup - Quick Tour", dlg.Text);
                Assert.Equal("Page 1 of 9", TextOf(dlg, "m_wndLabelPageCounter"));
                Assert.StartsWith("Welcome to CalneLia Backup", TextOf(dlg, "m_wndText"));
                // Eight Next clicks move from page 1 to page 9, and the counter is checked after
                // each one.
                for (int iPage = 2; iPage <= 9; iPage++)
                {
                    Click(dlg, "m_wndButtonNext");
                    Assert.Equal(string.Format("Page {0} of 9", iPage), TextOf(dlg, "m_wndLabelPageCounter"));
                }
                Click(dlg, "m_wndButtonPrevious");
                Assert.Equal("Page 8 of 9", TextOf(dlg, "m_wndLabelPageCounter"));
                Assert.StartsWith("Alerts", TextOf(dlg, "m_wndText"));

                // Closing a modeless form disposes it, so IsDisposed turns true.
                Click(dlg, "m_wndButtonClose");
                Assert.True(dlg.IsDisposed);
            }
        }

        [Fact]
        public void TourFromInsideTheProgramStartsAtTheSecondPageOfEight()
        {
            using (var dlg = new CDlgQuickTourInsideProgramm())
            {
                dlg.Show();

                Assert.Equal("Page 1 of 8", TextOf(dlg, "m_wndLabelPageCounter"));
                Assert.StartsWith("Connect to your server", TextOf(dlg, "m_wndText"));
                dlg.Close();
            }
        }

        [Fact]
        public void PreviousStopsAtTheFirstPageAndNextAtTheLast()
        {
            using (var dlg = new CDlgQuickTourInsideProgramm())
            {
                dlg.Show();
                Assert.False(dlg.Controls.Find("m_wndButtonPrevious", true)[0].Enabled);
                // The disabled Previous button ignores the click, so the counter stays on page 1.
                Click(dlg, "m_wndButtonPrevious");
                Assert.Equal("Page 1 of 8", TextOf(dlg, "m_wndLabelPageCounter"));

                // Eight clicks against seven possible moves: the last click checks that Next stops
                // at page 8.
                for (int iPage = 2; iPage <= 9; iPage++)
                {
                    Click(dlg, "m_wndButtonNext");
                }

                Assert.Equal("Page 8 of 8", TextOf(dlg, "m_wndLabelPageCounter"));
                Assert.False(dlg.Controls.Find("m_wndButtonNext", true)[0].Enabled);
                Assert.True(dlg.Controls.Find("m_wndButtonPrevious", true)[0].Enabled);
                dlg.Close();
            }
        }

        [Fact]
        public void SecondLaunchOpensNoTourAndExits()
        {
            string strExe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Backup.QuickTour.exe");
            // The first instance gets the startup argument and must still be running after five
            // seconds.
            using (Process first = Process.Start(new ProcessStartInfo("mono", "\"" + strExe + "\" startup") { UseShellExecute = false }))
            {
                try
                {
                    first.WaitForExit(5000);
                    Assert.False(first.HasExited);

                    // Started without arguments while the first instance runs, the second must
                    // exit with code 0 within fifteen seconds and leave the first one alive.
                    using (Process second = Process.Start(new ProcessStartInfo("mono", "\"" + strExe + "\"") { UseShellExecute = false }))
                    {
                        Assert.True(second.WaitForExit(15000));
                        Assert.Equal(0, second.ExitCode);
                    }

                    Assert.False(first.HasExited);
                }
                finally
                {
                    // Kills the first instance whether or not the assertions pass, since otherwise
                    // it would keep running.
                    first.Kill();
                }
            }
        }
    }
}
