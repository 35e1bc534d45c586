using System;
using Microsoft.Win32;

namespace Libraries
{
    /// <summary>
    /// The running operating system, read from the system itself.
    /// </summary>
    public static class OSInfo
    {
        /// <summary>
        /// "Windows XP", "Windows 7", ... on Windows; the platform name elsewhere.
        /// </summary>
        public static string Name
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform != PlatformID.Win32NT)
                    return os.Platform.ToString();
                Version v = os.Version;
                if (v.Major == 5 && v.Minor == 0) return "Windows 2000";
                if (v.Major == 5) return "Windows XP";
                if (v.Major == 6 && v.Minor == 0) return "Windows Vista";
                if (v.Major == 6 && v.Minor == 1) return "Windows 7";
                if (v.Major == 6 && v.Minor == 2) return "Windows 8";
                if (v.Major == 6 && v.Minor == 3) return "Windows 8.1";
                return "Windows " + v.Major;
            }
        }

        /// <summary>
        /// The Windows edition (EditionID) from the registry; empty where there is none.
        /// </summary>
        public static string Edition
        {
            get
            {
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                        if (key != null)
                            return (string)key.GetValue("EditionID") ?? "";
                }
                catch
                {
                }
                return "";
            }
        }

        public static string Version
        {
            get { return Environment.OSVersion.Version.ToString(); }
        }

        public static string ServicePack
        {
            get { return Environment.OSVersion.ServicePack; }
        }

        /// <summary>
        /// "64-bit" or "32-bit", as Windows reports it.
        /// </summary>
        public static string OSArchitecture
        {
            get { return Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit"; }
        }
    }
}
