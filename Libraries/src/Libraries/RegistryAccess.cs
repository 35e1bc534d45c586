/*
 * Keeps one static registry key at Software\GalvaLia\Ver4, opened or created on first read of
 * myKey: first under LocalMachine with write access, and under CurrentUser if that attempt throws.
 * GetValue, SetValue and DeleteValue call OpenRegistry first, which sets the RegistryOpen flag
 * once the key exists. CloseRegistry closes and clears the key but leaves the flag set, so the
 * next myKey read opens it again. Most failures are caught and reported as null or false.
 */
using System;
using Microsoft.Win32;

namespace Libraries
{
    public class RegistryAccess
    {
        /// <summary>
        /// Once true, nothing here sets it back to false; it only makes the methods skip calling
        /// OpenRegistry.
        /// </summary>
        private static bool RegistryOpen = false;

        private static RegistryKey mykey;
        public static RegistryKey myKey
        {
            get
            {
                if (mykey == null)
                {
                    RegistryKey regkey;
                    // Opening or creating under LocalMachine throws when the process lacks write
                    // rights there, and any such exception falls through to the same path under
                    // CurrentUser; an exception from the CurrentUser calls leaves the getter.
                    try
                    {
                        regkey = Registry.LocalMachine.OpenSubKey("Software\\GalvaLia\\Ver4", true);
                        if (regkey == null)
                            mykey = Registry.LocalMachine.CreateSubKey("Software\\GalvaLia\\Ver4", RegistryKeyPermissionCheck.ReadWriteSubTree);
                        else mykey = regkey;
                    }
                    catch
                    {
                        regkey = Registry.CurrentUser.OpenSubKey("Software\\GalvaLia\\Ver4", true);
                        if (regkey == null)
                            mykey = Registry.CurrentUser.CreateSubKey("Software\\GalvaLia\\Ver4", RegistryKeyPermissionCheck.ReadWriteSubTree);
                        else mykey = regkey;
                    }
                }
                return mykey;
            }
            // Setting null makes the next read open or create the key again.
            set { mykey = value; }
        }

        public static void OpenRegistry()
        {
            if (myKey != null) RegistryOpen = true;
        }

        public static string GetValue(string ValueName)
        {
            try
            {
                if (!RegistryOpen) OpenRegistry();
                // A missing value gives null; a value that is not a string, such as a DWORD, fails
                // the cast and the outer catch also returns null.
                if (RegistryOpen) return (string)myKey.GetValue(ValueName);
                else return GetValueOnce(ValueName);
            }
            catch { return null; }
        }

        public static bool SetValue(string ValueName, string Value)
        {
            try
            {
                if (!RegistryOpen) OpenRegistry();
                if (RegistryOpen) myKey.SetValue(ValueName, Value);
                else return SetValueOnce(ValueName, Value);
                return true;
            }
            catch { return false; }
        }

        public static bool DeleteValue(string ValueName)
        {
            try
            {
                if (!RegistryOpen) OpenRegistry();
                // Deleting a value that does not exist throws, so that case returns false.
                if (RegistryOpen) { try { myKey.DeleteValue(ValueName); } catch { return false; } }
                return true;
            }
            catch { return false; }
        }

        public static void CloseRegistry()
        {
            try
            {
                myKey.Close();
                myKey = null;
                GC.Collect();
            }
            catch { }
        }

        public static string GetValueOnce(string ValueName)
        {
            try
            {
                if (myKey != null)
                    return (string)myKey.GetValue(ValueName);
                else
                    return "NO-1";
            }
            catch { return null; }
        }

        public static bool SetValueOnce(string ValueName, string Value)
        {
            try
            {
                if (myKey != null) myKey.SetValue(ValueName, Value);
                else return false;
                return true;
            }
            catch { return false; }
        }

        public static bool SetLocalMachineValueOnce(string KeyPath, string ValueName, string Value)
        {
            try
            {
                // A missing KeyPath gives false here, because the key is only opened, never
                // created.
                RegistryKey tKey = Registry.LocalMachine.OpenSubKey(KeyPath, true); // true = writing is allowed
                if (tKey != null) tKey.SetValue(ValueName, Value);
                else return false;
                return true;
            }
            catch { return false; }
        }
    }
}
