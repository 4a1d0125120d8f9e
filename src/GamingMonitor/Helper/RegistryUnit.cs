/*
 * Reads and writes the app's settings as string values under HKEY_LOCAL_MACHINE subkeys.
 * TryGetKeyValue and SetKeyValue are the read and write primitives that most accessors build on.
 * Reads treat a missing key, a missing value or an empty string as absent, and writes create the
 * subkey when needed. Boolean settings are stored as text and parsed with Convert.ToBoolean, and
 * each getter picks its own default when the value is absent or cannot be parsed. GetFaceUserFiles
 * also copies face-recognition users found in the registry into DataCenter.UserInfo.
 */
using GamingMonitor.Monitor;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using UC_Dynamic;

namespace GamingMonitor.Helper
{
    class RegistryUnit
    {

        private static string devNameKey = "Device Name";
        public static string hotkeyNameKey = "Hotkey Enabled";
        public static string standardModeKey = "Standard Mode";
        public static string remoteKey = "Remote Enabled";
        public static string registerKey = "MNT Online Register Enabled";

        /// <summary>
        /// path and EDIDPath name the same key, so EDID entries sit beside the setting values
        /// there.
        /// </summary>
        public static string path = @"SOFTWARE\Wow6432Node\PELRAVEL\One Dragon Center\Component\Gaming_OSD";
        public static string EDIDPath = @"SOFTWARE\Wow6432Node\PELRAVEL\One Dragon Center\Component\Gaming_OSD";
        public static string autoStartUpKey = "Auto start up";

        public static string MysticLight3Path = @"Software\PELRAVEL\MysticLight2";
        public static string MysticLight3DirKey = "WorkDir";

        public static string DragonCenterWithMY3Path = @"Software\PELRAVEL\DragonCenter";
        public static string DragonCenterWithMY3Key = "WorkDir";

        // For Micro key: under the component key, where the pages read it (CRegistry "\MicroKey\<model>")
        public static string MicroKeyPath = path + @"\MicroKey";

        // For FaceRecognation
        public static  string FaceRecPath = @"SOFTWARE\Wow6432Node\PELRAVEL\One Dragon Center\Component\Gaming_OSD\Face";
        public static string FaceRecIndex = "Index";
        public static string FaceRecLoginKey = "Login";
        public static string FaceGDPRKey = "GDPR";

        public static string SmartRGBTypeKey = "RGBType";
        public static string SmartRGBEnabled = "SmartRGB";

        public static string locationkeyName = "Location";

        // For ECO Friendly
        public static string ECOFriendlyKey = "ECOFriendlyChecked";

        // For AllowShowOptimzedRefreshRate
        public static string ShowOptimizedRefreshRate = "AllowShowOptimzedRefreshRate";

		public static void SetAllowShowRefreshRate(bool enable)
		{
            // bool.ToString writes True or False. Convert.ToBoolean ignores case, so the getter
            // reads either one back.
            SetKeyValue(path, ShowOptimizedRefreshRate, enable.ToString());
        }

        public static bool CheckAllowShowOptimizedRefresh()
		{
            string strkeyValue = string.Empty;
            // Defaults to true, so a missing, empty or non-boolean value leaves the refresh-rate
            // display allowed.
            bool IsChecked = true;
            TryGetKeyValue(path, ShowOptimizedRefreshRate, out strkeyValue);

            if (!string.IsNullOrEmpty(strkeyValue))
            {
                try
                {
                    IsChecked = Convert.ToBoolean(strkeyValue);
                    return IsChecked;
                }
                catch { }
            }

            return IsChecked;
        }

        /// <summary>
        /// Only writes true. This class offers no way to set the flag back to false.
        /// </summary>
        public static void SetECOFriendlyChecked()
        {
            SetKeyValue(path, ECOFriendlyKey, "true");
        }

        public static bool GetECOFriendlyCheckedStatus()
        {
            string strkeyValue = string.Empty;
            // Unlike the refresh-rate flag, an absent or unparsable value here means false.
            bool IsChecked = false;
            TryGetKeyValue(path, ECOFriendlyKey, out strkeyValue);

            if (!string.IsNullOrEmpty(strkeyValue))
            {
                try
                {
                    IsChecked = Convert.ToBoolean(strkeyValue);
                    return IsChecked;
                }
                catch { }
            }

            return IsChecked;
        }
      

        public static void SetGDPRCheck()
        {
            SetKeyValue(FaceRecPath, FaceGDPRKey, "true");
        }

        public static bool GetFaceGDPRChecked()
        {
            string strkeyValue = string.Empty;
            TryGetKeyValue(FaceRecPath, FaceGDPRKey, out strkeyValue);

            if (!string.IsNullOrEmpty(strkeyValue))
            {
                try
                {
                    // Anything other than text that parses as true, including a missing value,
                    // gives false.
                    return Convert.ToBoolean(strkeyValue);
                }
                catch { }
            }

            return false;
        }

        public static string GetDragonCenterPath()
        {
            try
            {
                string DirValue = string.Empty;
                // Returns the WorkDir text, or an empty string when the key or the value is
                // absent.
                if (TryGetKeyValue(DragonCenterWithMY3Path, DragonCenterWithMY3Key, out DirValue))
                {
                    return DirValue;
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string GetMysticLight3Path()
        {
            try
            {
                string DirValue = string.Empty;
                if (TryGetKeyValue(MysticLight3Path, MysticLight3DirKey, out DirValue))
                {
                    return DirValue;
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// For each path, the file name without its extension is used both as the subkey name under
        /// FaceRecPath and as the GUID. For a path ending in name.dat, the subkey FaceRecPath\name
        /// is read and the image path becomes name.bmp. Paths with no matching subkey are skipped.
        /// </summary>
        public static List<UserFileInfo> GetFaceUserFiles(List<string> datfiles)
        {
            List<UserFileInfo> recUsers = new List<UserFileInfo>();
            string guidString = string.Empty;
            foreach (string s in datfiles)
            {
                guidString = Path.GetFileNameWithoutExtension(s);

                using (var key = Registry.LocalMachine.OpenSubKey(FaceRecPath + @"\" + guidString))
                {
                    if (key != null)
                    {
                        try
                        {
                            string pName = string.Empty;
                            string uName = string.Empty;
                            string[] sName = key.GetValueNames();
                            // Every value other than Index is treated as a user name, with its
                            // data as the profile name. If there are several such values, the last
                            // one enumerated wins.
                            for (int i = 0; i < sName.Count(); i++)
                            {
                                if (!sName[i].Equals(FaceRecIndex))
                                {
                                    uName = sName[i];
                                    pName = key.GetValue(sName[i]).ToString();
                                }
                            }

                            string imagepath = guidString + ".bmp";
                            // Guid.Parse throws for a file name that is not a GUID. The catch then
                            // skips that file for both the returned list and DataCenter.UserInfo.
                            recUsers.Add(new UserFileInfo()
                            {
                                FileGuid = Guid.Parse(guidString),
                                UserName =uName,
                                ProfileName = pName,
                                ImagePath = guidString + ".bmp"
                            });

                            // Find gives null when no entry has this image path. Contains(null) is
                            // then false, so the user is added. An existing entry with the same
                            // image path is left as it is.
                            if (!DataCenter.UserInfo.Contains(DataCenter.UserInfo.Find(x => x.ImagePath.Equals(imagepath))))
                            {
                                DataCenter.UserInfo.Add(new UserFileInfo() { FileGuid = Guid.Parse(guidString), UserName = uName, ProfileName = pName, ImagePath = guidString + ".bmp" });
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }

            return recUsers;
        }


        /// <summary>
        /// Returns true only when the key exists and the value has non-empty text. A missing value
        /// makes GetValue return null and ToString throw, and the catch turns that into false. A
        /// missing key leaves keyValue empty, which also gives false.
        /// </summary>
        public static bool TryGetKeyValue(string subKeyName, string keyName, out string keyValue)
        {
            bool bRes = true;
            keyValue = string.Empty;
            using (var key = Registry.LocalMachine.OpenSubKey(subKeyName))
            {
                if (key != null)
                {
                    try
                    {
                        keyValue = key.GetValue(keyName).ToString();
                    }
                    catch
                    {
                        bRes = false;
                    }
                }
            }

            if (keyValue == string.Empty)
            {
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// CreateSubKey opens the key for writing and creates it if absent. Any exception, for
        /// example from lacking rights to write under HKLM, returns false.
        /// </summary>
        public static bool SetKeyValue(string subKeyName, string keyName, string value)
        {
            bool Res = true;
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(subKeyName))
                {
                    if (key != null)
                    {
                        key.SetValue(keyName, value);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Res = false;
            }
            return Res;
        }

        public static bool SetRegisterEnabled()
        {
            return SetKeyValue(path, registerKey, "true");
        }

        public static bool GetRegisterEnabled()
        {
            try
            {
                string strkeyValue = string.Empty;
                if (TryGetKeyValue(path, registerKey, out strkeyValue))
                {
                    // Convert.ToBoolean throws on text other than true or false, and the catch
                    // turns that into false.
                    return Convert.ToBoolean(strkeyValue);
                }

                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// The EDID itself is stored as the value name with empty data, so TryGetKeyValue would
        /// report it as absent. GetEDIDReg therefore checks value names instead.
        /// </summary>
        public static bool SetEDIDReg(string EDID)
        {
            return SetKeyValue(EDIDPath, EDID, "");
        }

        public static bool GetEDIDReg(string EDID)
        {

            using (var key = Registry.LocalMachine.OpenSubKey(EDIDPath))
            {
                if (key != null)
                {
                    try
                    {
                        var values = key.GetValueNames();
                        foreach (string v in values)
                        {
                            // The match ignores case, so EDIDs that differ only in letter case
                            // count as the same.
                            if (v.ToLower().Equals(EDID.ToLower()))
                            {
                                return true;
                            }
                        }

                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return false;
        }



        public static string GetDeviceName()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(path))
            {
                if (key != null)
                {
                    try
                    {
                        // Returns an empty string when the key or the Device Name value is
                        // missing.
                        return key.GetValue(devNameKey).ToString();
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
            }

            return string.Empty;
        }
    }
}
