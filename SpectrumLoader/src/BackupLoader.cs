using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Spectrum_Loader
{
    /// <summary>
    /// Runs the licence check window in this process, after ending stale instances of the loader.
    /// </summary>
    static class BackupLoader
    {
        /// <summary>
        /// Ends every other running instance of this program, matched by its executable's path.
        /// </summary>
        public static void CleanProcesses()
        {
            Process CurrentProc = Process.GetCurrentProcess();
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    if (p.Id != CurrentProc.Id && String.Compare(p.MainModule.FileName, Application.ExecutablePath, true) == 0)
                        p.Kill();
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs frmStart's message loop; frmStart hands this process's id to the loader's self-upgrade.
        /// When that window closes and its check thread has finished (after a failed component
        /// check, that thread mails the log first), the program ends as its other exits do.
        /// </summary>
        public static void Run()
        {
            Licencing.frmStart start = new Licencing.frmStart();
            Application.Run(start);
            if (start.CheckThread != null)
                start.CheckThread.Join();
            Libraries.StaticMethods.CloseApp("BackupLoader.Run");
        }
    }
}
