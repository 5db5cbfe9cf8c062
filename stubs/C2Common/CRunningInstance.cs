// Replacement of the maker's common library (C2Common): CRunningInstance, the one running copy of a
// program. Mono has no call that raises another process's window, so the running copy does it
// itself: it watches for a request file named after its process id and activates its open forms.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace C2Common
{
    public static class CRunningInstance
    {
        private static System.Threading.Timer s_requestWatcher;

        /// <summary>
        /// Another running process of the program, or null; with none, this process starts answering
        /// requests to come to the front.
        /// </summary>
        public static Process GetRunningInstance(Assembly assembly)
        {
            Process current = Process.GetCurrentProcess();
            Process running = Process.GetProcesses().FirstOrDefault(x => x.Id != current.Id && IsInstanceOf(x, assembly));
            if (running == null)
            {
                string strRequestPath = GetRequestPath(current.Id);
                s_requestWatcher = new System.Threading.Timer(state => ActivateOnRequest(strRequestPath), null, 250, 250);
            }

            return running;
        }

        public static void BringInstanceToFront(Process instance)
        {
            File.WriteAllText(GetRequestPath(instance.Id), string.Empty);
        }

        /// <summary>
        /// Under Mono another program's process is named after the runtime, so its command line,
        /// mono and the program's file, tells.
        /// </summary>
        private static bool IsInstanceOf(Process process, Assembly assembly)
        {
            try
            {
                if (process.ProcessName == assembly.GetName().Name)
                {
                    return true;
                }

                string strCommandLinePath = string.Format("/proc/{0}/cmdline", process.Id);
                string[] args = File.Exists(strCommandLinePath) ? File.ReadAllText(strCommandLinePath).Split('\0') : new string[0];
                return args.Length > 1 && Path.GetFileName(args[0]).StartsWith("mono") && args.Skip(1).Any(x => Path.GetFileName(x) == Path.GetFileName(assembly.Location));
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string GetRequestPath(int iProcessId)
        {
            return Path.Combine(Path.GetTempPath(), string.Format("C2RunningInstance-{0}.front", iProcessId));
        }

        private static void ActivateOnRequest(string strRequestPath)
        {
            if (!File.Exists(strRequestPath))
            {
                return;
            }

            File.Delete(strRequestPath);
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.BeginInvoke(new Action(() =>
                {
                    if (form.WindowState == FormWindowState.Minimized)
                    {
                        form.WindowState = FormWindowState.Normal;
                    }

                    form.BringToFront();
                    form.Activate();
                }));
            }
        }
    }
}
