using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Libraries
{
    /// <summary>
    /// The machine's number, made from its processor and disk identity, so it stays the same on
    /// every run of the same machine.
    /// </summary>
    public static class SpectrumNumber
    {
        private static string generatedNumber;

        /// <summary>
        /// Processor identity: WMI's ProcessorId on Windows, the fixed fields of /proc/cpuinfo
        /// elsewhere.
        /// </summary>
        public static string CPUID
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    return ReadWmi("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
                StringBuilder sb = new StringBuilder();
                if (File.Exists("/proc/cpuinfo"))
                    foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                    {
                        if (line.Trim() == "")
                            break;
                        string key = line.Split(':')[0].Trim();
                        if (key == "vendor_id" || key == "cpu family" || key == "model" || key == "model name" || key == "stepping" ||
                            key == "CPU implementer" || key == "CPU architecture" || key == "CPU variant" || key == "CPU part" || key == "CPU revision")
                            sb.Append(line.Trim()).Append(';');
                    }
                return Hash(sb.ToString()).Substring(0, 16);
            }
        }

        /// <summary>
        /// Disk identity: the system volume's serial number on Windows, the machine id elsewhere.
        /// </summary>
        public static string HDDSignature
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    return ReadWmi("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID = 'C:'", "VolumeSerialNumber");
                foreach (string file in new string[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                    if (File.Exists(file))
                        return File.ReadAllText(file).Trim().ToUpperInvariant();
                return "";
            }
        }

        /// <summary>
        /// Four groups of four characters from the hash of CPUID and HDDSignature.
        /// </summary>
        public static string GeneratedNumber
        {
            get
            {
                if (generatedNumber == null)
                {
                    string h = Hash(CPUID + "|" + HDDSignature);
                    generatedNumber = h.Substring(0, 4) + "-" + h.Substring(4, 4) + "-" + h.Substring(8, 4) + "-" + h.Substring(12, 4);
                }
                return generatedNumber;
            }
        }

        private static string ReadWmi(string Query, string Property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(Query))
                    foreach (ManagementObject mo in searcher.Get())
                        return Convert.ToString(mo[Property]).Trim();
            }
            catch (Exception ex)
            {
                Logging.Log.Addline("SpectrumNumber: " + ex.Message);
            }
            return "";
        }

        private static string Hash(string Text)
        {
            byte[] md5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Text));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in md5)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }
    }
}
