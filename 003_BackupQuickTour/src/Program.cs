/*
 * Runs the quick tour as a single instance. If an instance of this assembly is already running, it
 * is brought to the front. Otherwise one of two tour dialogs runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C2Common;
using System.Diagnostics;
using System.Reflection;

namespace Backup.QuickTour
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Process runningInstance = CRunningInstance.GetRunningInstance(Assembly.GetExecutingAssembly());
            if (runningInstance != null)
            {
                CRunningInstance.BringInstanceToFront(runningInstance);
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // This is a case-insensitive substring check on the whole command line, including
                // the executable's path, so any text containing startup picks the nine-page
                // dialog.
                if (Environment.CommandLine.ToLower().Contains("startup"))
                    Application.Run(new CDlgQuickTourAfterInstallation());
                else
                    Application.Run(new CDlgQuickTourInsideProgramm());
            }
            
        }
    }
}
