using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;

namespace Libraries
{
    /// <summary>
    /// Shared helpers of the program: closing and restarting, files, numbers, displays, the web
    /// service clients and the licence type the licence server reports.
    /// </summary>
    public static class StaticMethods
    {
        private const string WebServiceKey = "YOUR_WEB_SERVICE_KEY";

        #region Application
        /// <summary>
        /// Stops the log writer thread and ends the process, so no thread keeps it alive.
        /// </summary>
        public static void CloseApp(string Source)
        {
            Logging.Log.CloseAndFinish(Source);
            Environment.Exit(0);
        }

        public static void RestartApp()
        {
            Logging.Log.Addline("Restarting application");
            Process.Start(Application.ExecutablePath);
            CloseApp("RestartApp");
        }

        public static string VersionNumber
        {
            get { return typeof(StaticMethods).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// One line per part found beside the executable: its file name and file version.
        /// </summary>
        public static string VersionDetails()
        {
            string VersionInfoStr = "";
            string[] parts = { "Spectrum.exe", "Libraries.dll", "Spectrum Loader.exe", "Licencing.dll", "Images.dll", "DataReader.dll", "DataBaseUpgrader.dll" };
            foreach (string part in parts)
            {
                string path = Path.Combine(Application.StartupPath, part);
                if (File.Exists(path))
                {
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(path);
                    VersionInfoStr += part + ": \t\t" + info.FileVersion + "\n";
                }
            }
            return VersionInfoStr;
        }
        #endregion

        #region Files
        public static string GetFileHash(string FilePath)
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    byte[] assemblyBytes = File.ReadAllBytes(FilePath);
                    MD5 checkSumAlg = MD5.Create();
                    byte[] md5Bytes = checkSumAlg.ComputeHash(assemblyBytes);
                    StringBuilder strbldr = new StringBuilder();
                    for (int i = 0; i < md5Bytes.Length; i++)
                        strbldr.Append(md5Bytes[i].ToString("X2"));
                    return strbldr.ToString();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Adds a file to the archive (made when missing); DeleteFile removes the file once it is
        /// stored.
        /// </summary>
        public static void Zip(string ZipFileName, string FileName, bool DeleteFile)
        {
            using (ZipFile zip = File.Exists(ZipFileName) ? ZipFile.Read(ZipFileName) : new ZipFile(ZipFileName))
            {
                zip.UpdateFile(FileName, "");
                zip.Save();
            }
            if (DeleteFile)
                File.Delete(FileName);
        }

        public static void Unzip(string ZipFileName, string TargetFolder, bool Overwrite)
        {
            using (ZipFile zip = ZipFile.Read(ZipFileName))
            {
                zip.ExtractAll(TargetFolder, Overwrite ? ExtractExistingFileAction.OverwriteSilently : ExtractExistingFileAction.DoNotOverwrite);
            }
        }

        /// <summary>
        /// Drops the characters a file name may not hold; the folder part is kept as given.
        /// </summary>
        public static string RemoveIllegalCharacters(string FileName)
        {
            int cut = Math.Max(FileName.LastIndexOf('\\'), FileName.LastIndexOf('/')) + 1;
            string name = FileName.Substring(cut);
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c.ToString(), "");
            foreach (char c in "\\/:*?\"<>|")
                name = name.Replace(c.ToString(), "");
            return FileName.Substring(0, cut) + name;
        }

        public static void InstallFont(string SourceFile, string FileName, string FontName)
        {
            string fontsPath = Environment.GetEnvironmentVariable("windir");
            if (fontsPath == null)
                fontsPath = @"c:\windows\fonts";
            else
                fontsPath = Path.Combine(fontsPath, "fonts");
            string target = Path.Combine(fontsPath, FileName);
            File.Copy(SourceFile, target, true);
            RegistryAccess.SetLocalMachineValueOnce(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", FontName, FileName);
            try
            {
                AddFontResource(target);
            }
            catch (Exception ex)
            {
                Logging.Log.Addline("InstallFont: " + ex.Message);
            }
        }

        [DllImport("gdi32.dll")]
        private static extern int AddFontResource(string lpszFilename);

        /// <summary>
        /// Runs the SQL Server Compact installer kept beside the program, then restarts so the
        /// database is tested again.
        /// </summary>
        public static void ReinstallSql()
        {
            ReinstallSql("sql.reinst", "SSCERuntime-ENU-x86.msi");
        }

        public static void ReinstallSql64()
        {
            ReinstallSql("sql.reinst64", "SSCERuntime-ENU-x64.msi");
        }

        private static void ReinstallSql(string Marker, string Installer)
        {
            File.Delete(Path.Combine(Application.StartupPath, Marker));
            string msi = Path.Combine(Application.StartupPath, Installer);
            if (File.Exists(msi))
                Process.Start("msiexec", "/i \"" + msi + "\" /qb").WaitForExit();
            else
                Logging.Log.Addline("Sql installer not found: " + msi);
            RestartApp();
        }
        #endregion

        #region Text and numbers
        public static string FloatToString(float Value)
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public static float ParseFloat(string Value)
        {
            return float.Parse(Value, CultureInfo.InvariantCulture);
        }

        public static bool IsEmail(string Email)
        {
            return Email != null && Regex.IsMatch(Email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// A database blob to an Image; null (or the image in FallbackFile, when one is named)
        /// when the value holds no image.
        /// </summary>
        public static Image ConvertToImage(object Source, string FallbackFile)
        {
            try
            {
                if (Source != null && Source != DBNull.Value)
                    return Image.FromStream(new MemoryStream((byte[])Source));
            }
            catch
            {
            }
            if (FallbackFile != null && FallbackFile != "" && File.Exists(FallbackFile))
                return Image.FromFile(FallbackFile);
            return null;
        }
        #endregion

        #region Displays
        /// <summary>
        /// Device names can carry trailing NULs and blanks; the name stops at the first NUL.
        /// </summary>
        public static string FixDisplayName(string DeviceName)
        {
            if (DeviceName == null)
                return "";
            int end = DeviceName.IndexOf('\0');
            if (end != -1)
                DeviceName = DeviceName.Substring(0, end);
            return DeviceName.Trim();
        }

        /// <summary>
        /// The screen with that device name, or the primary screen when none has it.
        /// </summary>
        public static Screen GetDisplayByName(string Name)
        {
            foreach (Screen s in Screen.AllScreens)
                if (FixDisplayName(s.DeviceName) == Name)
                    return s;
            return Screen.PrimaryScreen;
        }

        public static void JumpToDisplay(Form form, string Name)
        {
            MoveToScreen(form, GetDisplayByName(Name));
        }

        /// <summary>
        /// Moves the form to the first screen that is not the named one; with one screen it stays.
        /// </summary>
        public static void JumpAwayFromDisplay(Form form, string Name)
        {
            foreach (Screen s in Screen.AllScreens)
                if (FixDisplayName(s.DeviceName) != Name)
                {
                    MoveToScreen(form, s);
                    return;
                }
        }

        private static void MoveToScreen(Form form, Screen s)
        {
            FormWindowState state = form.WindowState;
            if (state == FormWindowState.Maximized)
                form.WindowState = FormWindowState.Normal;
            form.Location = s.Bounds.Location;
            form.WindowState = state;
        }

        /// <summary>
        /// Moves the top-level window of another program, found by its title.
        /// </summary>
        public static bool MoveWindow(string WindowTitle, bool Repaint, int X, int Y, int Width, int Height)
        {
            try
            {
                IntPtr hWnd = FindWindow(null, WindowTitle);
                if (hWnd == IntPtr.Zero)
                    return false;
                return MoveWindow(hWnd, X, Y, Width, Height, Repaint);
            }
            catch (Exception ex)
            {
                Logging.Log.Addline("MoveWindow " + WindowTitle + ": " + ex.Message);
                return false;
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        #endregion

        #region Web services
        private static AuthenticationServer.AuthService authService;
        private static IxvorixService.IxvorixService ixvorixWebService;
        private static bool useProxy = false;

        public static AuthenticationServer.AuthService AuthService
        {
            get
            {
                if (authService == null)
                    authService = new AuthenticationServer.AuthService();
                return authService;
            }
        }

        public static IxvorixService.IxvorixService IxvorixWebService
        {
            get
            {
                if (ixvorixWebService == null)
                    ixvorixWebService = new IxvorixService.IxvorixService();
                return ixvorixWebService;
            }
        }

        /// <summary>
        /// Setting it applies the proxy that dlgProxyConfig saved (ProxyAddress, ProxyPort,
        /// ProxyDomain, ProxyUser, ProxyPwd) to AuthService; clearing it removes the proxy.
        /// </summary>
        public static bool UseProxy
        {
            get { return useProxy; }
            set
            {
                useProxy = value;
                if (!value)
                {
                    AuthService.Proxy = null;
                    return;
                }
                string address = (string)SpectrumSettings.Settings["-1", "ProxyAddress"].Data;
                string user = (string)SpectrumSettings.Settings["-1", "ProxyUser"].Data;
                string domain = (string)SpectrumSettings.Settings["-1", "ProxyDomain"].Data;
                int port;
                WebProxy proxy;
                if (Int32.TryParse((string)SpectrumSettings.Settings["-1", "ProxyPort"].Data, out port))
                    proxy = new WebProxy(address, port);
                else
                    proxy = new WebProxy(address);
                if (user != null && user != "")
                {
                    string pwd = (string)SpectrumSettings.Settings["-1", "ProxyPwd"].Data;
                    if (domain != null && domain != "")
                        proxy.Credentials = new NetworkCredential(user, pwd, domain);
                    else
                        proxy.Credentials = new NetworkCredential(user, pwd);
                }
                AuthService.Proxy = proxy;
            }
        }

        public static AuthenticationServer.VoucherWrapper[] VoucherList = new AuthenticationServer.VoucherWrapper[0];

        public static void LoadVouchers(string Key, string Email)
        {
            VoucherList = AuthService.GetVouchers(Key, Email) ?? new AuthenticationServer.VoucherWrapper[0];
        }
        #endregion

        #region Licence
        /// <summary>
        /// The licence type the licence server last reported (setting LicenceType); null while
        /// none is known.
        /// </summary>
        public static string LicenseType
        {
            get
            {
                string type = (string)SpectrumSettings.Settings["-1", "LicenceType"].Data;
                if (type == "")
                    return null;
                return type;
            }
        }

        /// <summary>
        /// Asks the licence server for this machine's licence type and keeps it; an error answer or
        /// a failed call leaves the kept type as it was.
        /// </summary>
        public static void RefreshLicenseType()
        {
            try
            {
                string type = AuthService.GetLicenceType(WebServiceKey, SpectrumNumber.GeneratedNumber);
                if (type != null && type != "" && type.IndexOf("Error") == -1)
                {
                    SpectrumSettings.Settings["-1", "LicenceType"].Data = type;
                    SpectrumSettings.Settings["-1", "LicenceType"].Save();
                }
                else
                    Logging.Log.Addline("RefreshLicenseType: " + type);
            }
            catch (Exception ex)
            {
                Logging.Log.Addline("RefreshLicenseType Error: " + ex.Message);
            }
        }

        public static void RefreshLicenseTypeThreaded()
        {
            Thread t = new Thread(RefreshLicenseType);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Fetches the licence type in the background when none is kept yet.
        /// </summary>
        public static void GetLicenceTypeThreaded()
        {
            if (LicenseType == null)
                RefreshLicenseTypeThreaded();
        }

        /// <summary>
        /// The daily support password is the maker's own scheme and is not rebuilt here: null is
        /// returned, which no typed text (the empty text included) equals.
        /// </summary>
        public static string GetTodaysPwd()
        {
            return null;
        }
        #endregion
    }
}
