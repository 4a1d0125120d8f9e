/*
 * Reads, writes and deletes values under HKEY_LOCAL_MACHINE. The public methods work below two
 * fixed paths, and the internal ones work below any key the caller passes as a base. The public
 * readers open their key in a using block and return an empty string or false when the key or
 * value is absent. Most internal helpers catch every exception and return a fallback such as
 * false, 0 or null. All internal helpers store the key they open in one static field, so each call
 * replaces the previous key and concurrent callers share it. Every string read is cut at its first
 * NUL character.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace UC_Dynamic
{
    public static class CRegistry
    {
        /// <summary>
        /// Shared by all internal helpers: each one overwrites it with the key it just opened, and
        /// it is not disposed here.
        /// </summary>
        private static RegistryKey Registry_Path = null;
        private static string Project_Name = "Gaming_OSD";
        public static string PELRAVEL_Project_Path
        {
            get
            {
                // Public project methods append a backslash plus their KeyPath, so
                // GetKeyValue("Sub", "X") opens this path followed by "\Sub".
                return @"SOFTWARE\Wow6432Node\PELRAVEL\One Dragon Center\Component\" + Project_Name;
            }
        }
        public static string PELRAVEL_Monitor_Path
        {
            get
            {
                return @"SOFTWARE\Wow6432Node\PELRAVEL\GamingMonitor\";
            }
        }
        /// <summary>
        /// The base for the public methods only; the internal overloads take a parameter of the
        /// same name that shadows this field.
        /// </summary>
        private static RegistryKey Registry_Base = Registry.LocalMachine;
        /// <summary>
        /// The product's own key for GetKeyValue: the project root itself.
        /// </summary>
        public static string RegProduct
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Returns true only when KeyPath opens for reading below the given base; any exception,
        /// such as denied access, also gives false.
        /// </summary>
        internal static bool IsKeyExist(RegistryKey Registry_Base, string KeyPath)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(KeyPath);
                if (Registry_Path == null) { return false; }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsKeyNameExist(string KeyPath, string KeyName)
        {
            // The local variable shadows the shared static field, so this read leaves that field
            // untouched and disposes its key on exit.
            using (RegistryKey Registry_Path = Registry_Base.OpenSubKey(PELRAVEL_Project_Path + @"\" + KeyPath))
            {
                if (Registry_Path != null)
                {
                    // A value of any kind counts as present, including an empty string.
                    if (Registry_Path.GetValue(KeyName) != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same check as IsKeyNameExist, but below the monitor path instead of the project path.
        /// </summary>
        public static bool IsMonitorKeyNameExist(string KeyPath, string KeyName)
        {
            using (RegistryKey Registry_Path = Registry_Base.OpenSubKey(PELRAVEL_Monitor_Path + @"\" + KeyPath))
            {
                if (Registry_Path != null)
                {
                    if (Registry_Path.GetValue(KeyName) != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns only plain String (REG_SZ) values; a DWORD or an expandable string falls through
        /// to the empty string at the end.
        /// </summary>
        public static string GetKeyValue(string KeyPath, string KeyName)
        {
            using (RegistryKey Registry_Path = Registry_Base.OpenSubKey(PELRAVEL_Project_Path + @"\" + KeyPath))
            {
                if (Registry_Path == null)
                {
                    return "";
                }

                object registryKeyValue = Registry_Path.GetValue(KeyName);

                if (null == registryKeyValue)
                {
                    return "";
                }

                if (Registry_Path.GetValueKind(KeyName).Equals(RegistryValueKind.String))
                {
                    //避免資料尾端有'\0'的字元
                    if (registryKeyValue.ToString().IndexOf('\0') > -1)
                    {
                        // For example, "ABC\0\0" is returned as "ABC".
                        return registryKeyValue.ToString().Remove(registryKeyValue.ToString().IndexOf('\0'));
                    }
                    return registryKeyValue.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Mirrors GetKeyValue below the monitor path, with the same String-only rule and NUL
        /// trimming.
        /// </summary>
        public static string GetMonitorKeyValue(string KeyPath, string KeyName)
        {
            using (RegistryKey Registry_Path = Registry_Base.OpenSubKey(PELRAVEL_Monitor_Path + @"\" + KeyPath))
            {
                if (Registry_Path == null)
                {
                    return "";
                }

                object registryKeyValue = Registry_Path.GetValue(KeyName);

                if (null == registryKeyValue)
                {
                    return "";
                }

                if (Registry_Path.GetValueKind(KeyName).Equals(RegistryValueKind.String))
                {
                    //避免資料尾端有'\0'的字元
                    if (registryKeyValue.ToString().IndexOf('\0') > -1)
                    {
                        return registryKeyValue.ToString().Remove(registryKeyValue.ToString().IndexOf('\0'));
                    }
                    return registryKeyValue.ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// Unlike the public overload, this accepts any value kind and converts it with
        /// Convert.ToString, so a DWORD 5 comes back as "5".
        /// </summary>
        internal static string GetKeyValue(RegistryKey Registry_Base, string KeyPath, string KeyName)
        {
            try
            {
                // This is the only internal helper that checks its base for null; the others reach
                // the catch and return their fallback.
                if (Registry_Base == null) return "";
                string value = "";
                Registry_Path = Registry_Base.OpenSubKey(KeyPath);
                if (Registry_Path == null) { return ""; }
                // A missing value makes GetValue return null, which gives an empty string.
                value = Convert.ToString(Registry_Path.GetValue(KeyName));
                if (value == null) { return ""; }
                //避免資料尾端有'\0'的字元
                if (value.IndexOf('\0') > -1)
                {
                    // Keeps only the text before the first NUL, so "AB\0C" becomes "AB".
                    value = value.Remove(value.IndexOf('\0'));
                }
                return value;
            }
            catch(Exception Ex)
            {
                return Ex.ToString();
            }
        }

        /// <summary>
        /// Reads a value as an int, but maps the raw values -1 and -2 to 0 as well as a missing
        /// key.
        /// </summary>
        internal static int GetExternKeyValue_DWord(RegistryKey Registry_Base, string KeyPath, string KeyName)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(KeyPath);
                if (Registry_Path == null) { return 0; }
                // A missing value converts to 0, and a string value is parsed as a number, with a
                // failed parse caught below. GetBytes always yields four bytes in machine order.
                byte[] byet = BitConverter.GetBytes(Convert.ToInt32(Registry_Path.GetValue(KeyName)));
                if (byet == null) { return 0; }
                // On a little-endian machine, FF FF FF FF is -1 and the next pattern, FE FF FF FF,
                // is -2; both give 0.
                if (byet[0] == 255 && byet[1] == 255 && byet[2] == 255 && byet[3] == 255) { return 0; }
                if (byet[0] == 254 && byet[1] == 255 && byet[2] == 255 && byet[3] == 255) { return 0; }
                return BitConverter.ToInt32(byet, 0);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same conversion without the -1/-2 filter: a missing value gives 0, and a non-numeric
        /// value throws and gives 0.
        /// </summary>
        internal static int GetKeyValue_DWord(RegistryKey Registry_Base, string KeyPath, string KeyName)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(KeyPath);
                if (Registry_Path == null) { return 0; }
                return Convert.ToInt32(Registry_Path.GetValue(KeyName));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Opens the key writable. DeleteValue throws when the value is missing, so true means the
        /// value existed and was removed.
        /// </summary>
        internal static bool DeleteKeyValue(RegistryKey Registry_Base, string KeyPath, string KeyName)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(KeyPath, true);
                if (Registry_Path == null) { return false; }
                Registry_Path.DeleteValue(KeyName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// DeleteSubKey throws when the subkey is missing or still has subkeys of its own, so both
        /// cases return false.
        /// </summary>
        internal static bool DeleteKeyName(RegistryKey Registry_Base, string KeyPath, string KeyName)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(KeyPath, true);
                if (Registry_Path == null) { return false; }
                Registry_Path.DeleteSubKey(KeyName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A missing or unreadable key gives null, while an existing key with no subkeys gives an
        /// empty list; callers must tell these apart.
        /// </summary>
        internal static List<string> GetSubKeyNames(RegistryKey Registry_Base, string KeyPath)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(KeyPath);
                if (Registry_Path == null)
                {
                    return null;
                }
                else
                {
                    return new List<string>(Registry_Path.GetSubKeyNames());
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Kind must fit the type of KeyValue, for example an int for DWord; a mismatch or missing
        /// write access throws and returns false.
        /// </summary>
        internal static bool SetKeyValue(RegistryKey Registry_Base, string KeyPath, string KeyName, object KeyValue, RegistryValueKind Kind)
        {

            try
            {
                Registry_Path = Registry_Base.OpenSubKey(KeyPath, true);
                if (Registry_Path == null)
                {
                    // CreateSubKey builds every missing level of KeyPath, not only the last one.
                    Registry_Path = Registry_Base.CreateSubKey(KeyPath);
                    if (Registry_Path == null)
                    {
                        return false;
                    }
                    else
                    {
                        Registry_Path.SetValue(KeyName, KeyValue, Kind);
                    }
                }
                else
                {
                    Registry_Path.SetValue(KeyName, KeyValue, Kind);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
