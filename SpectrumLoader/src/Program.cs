using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Principal;
using System.Threading;
using System.IO;
using Libraries;

namespace Spectrum_Loader
{
    static class Program
    {
        private static bool showdebug = false;
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            try
            {
                bool runapp = true;
                foreach (string s in Args)
                {
                    if (s == "-noelevation")
                    {
                        runapp = false;
                    }
                }
                if (runapp)
                {
                    if (onlyconnect.VistaTools.IsReallyVista())
                    {
                        onlyconnect.TOKEN_ELEVATION_TYPE vistaelevation = onlyconnect.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault;
                        if (onlyconnect.VistaTools.IsElevated())
                        {
                            RunApp(Args);
                        }
                        else
                        {
                            switch (onlyconnect.VistaTools.GetElevationType())
                            {
                                case onlyconnect.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault:
                                    //no UAC
                                    //run the program
                                    RunApp(Args);            
                                    break;
                                case onlyconnect.TOKEN_ELEVATION_TYPE.TokenElevationTypeFull:
                                    //the user disabled UAC
                                    //run the program
                                    RunApp(Args);
                                    break;
                                case onlyconnect.TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited:
                                    //UAC is on
                                    //must relaunch program as admin
                                    string parameters = "";
                                    foreach (string s in Args)
                                    {
                                        if (parameters != "") parameters += " ";
                                        parameters += s;
                                    }
                                    ProcessStartInfo pinfom = new ProcessStartInfo();
                                    pinfom.Verb = "runas";
                                    pinfom.FileName = Application.ExecutablePath;
                                    pinfom.Arguments = parameters;
                                    Process.Start(pinfom);
                                    Application.Exit();
                                    break;
                            }
                        }
                    }
                    else
                    {
                        RunApp(Args);
                    }
                }
                else
                {
                    RunApp(Args);
                }
            }
            catch
            {
                RunApp(Args);
            }
           
        }
        private static void RunApp(string[] Args)
        {
            try
            {
                if (showdebug )MessageBox.Show("Start Runapp");
                if (showdebug) {
                    foreach (string s in Args)
                    {
                        MessageBox.Show("Parameter Received: " + s);
                    }
                }
                Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

                bool RunAppcompled = true;
                if (Args.Length > 0)
                {
                    RunAppcompled = false;
                    foreach (string Arg in Args)
                    {
                        if (Arg.IndexOf("UpgradeProcess") > -1)
                        {
                            try
                            {
                                if (showdebug) MessageBox.Show("Start self update");
                                int ProcessID = int.Parse(Arg.Split(new char[] { '=' })[1]);
                                Process ThisProc = Process.GetProcessById(ProcessID);
                                ThisProc.Kill();
                                Thread.Sleep(300);
                                string myLocalBackupPath = Application.StartupPath + "\\Updates\\UpdateBackup " + DateTime.Now.ToString(("dd MMMMMMMM yyyy HH mm ss"));
                                if (!Directory.Exists(myLocalBackupPath)) Directory.CreateDirectory(myLocalBackupPath);
                                File.Move("Spectrum Loader.exe", myLocalBackupPath + "\\Spectrum Loader.exe Backup " + DateTime.Now.ToString("HHmmss dd MMMMMMMM yyyy"));
                                File.Copy("Spectrum Loader.new.exe", "Spectrum Loader.exe");
                                try
                                {
                                    if (File.Exists("Spectrum Loader.new.exe.upgraderequested")) File.Delete("Spectrum Loader.new.exe.upgraderequested");
                                }
                                catch { }
                                Process.Start(Path.Combine(Application.StartupPath, "Spectrum Loader.exe"));
                                Application.Exit();
                            }
                            catch (Exception ex)
                            {
                                if (showdebug)  MessageBox.Show("Error during self upgrade:\n" + ex.ToString());
                            }
                        }
                        if (Arg.IndexOf("ReplaceProcess") > -1)
                        {
                            try
                            {
                                int ProcessID = int.Parse(Arg.Split(new char[] { '=' })[1]);
                                Process ThisProc = Process.GetProcessById(ProcessID);
                                ThisProc.Kill();
                                Thread.Sleep(300);
                            }
                            catch { }
                        }
                    }
                }
                if (showdebug)MessageBox.Show("Post Process, Pre-Launch");
                if (RunAppcompled)
                {
                    CheckWindowsVersion();

                    Process CurrentProc = Process.GetCurrentProcess();
                    Process[] processlist = Process.GetProcesses();
                    BackupLoader.CleanProcesses();
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    if (showdebug)MessageBox.Show("Before BKPLoader Run");
                    try
                    {
                        BackupLoader.Run();
                    }
                    catch (Exception e)
                    {
                        if(showdebug)MessageBox.Show("BKPLoader Run error:\n" + e.ToString());
                    }
                }
            }
            catch ( Exception error)
            {
                Application.Exit();
            }
        }
        static void Application_ApplicationExit(object sender, EventArgs e)
        {

        }
        private static void Restart()
        {
            Process CurrentProc = Process.GetCurrentProcess();
            Process.Start(Application.ExecutablePath, "ReplaceProcess= " + CurrentProc.Id);
            Application.Exit();
        }
        private static void CheckWindowsVersion()
        {
            if (OSInfo.Name == "Windows XP") //Windows XP require the program to be run as administrator
            {
                string exePath = Application.ExecutablePath;

                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers", true);
                if (key != null)
                {
                    string value = (string)key.GetValue(exePath);
                    if (value == null)
                    {
                        key.SetValue(exePath, "WINXPSP2 RUNASADMIN");
                        Restart();
                    }
                }
            }
        }
    }
}
