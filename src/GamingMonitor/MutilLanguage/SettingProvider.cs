/*
 * Caches per-language setting strings keyed by the names of the Setting enum, read through
 * SettingResource. Init returns false and caches nothing when SettingResource merges no setting
 * dictionary for the current language, which is always the case for English.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.Concurrent;

namespace GamingMonitor.MutilLanguage
{
    class SettingProvider
    {
        /// <summary>
        /// Only None is defined, so Init caches a single entry.
        /// </summary>
        public enum Setting
        {
            None
        }

        public static bool IsDefaultSetting
        {
            get
            {
                return SettingResource.IsDefault;
            }
        }

        private static object lockObj = new object();
        private static Dictionary<string, string> SettingDictionary = new Dictionary<string, string>();

        public static bool Init()
        {
            if (!SettingResource.Init())
            {
                return false;
            }

            foreach (Setting setting in Enum.GetValues(typeof(Setting)))
            {
                Add(setting);
            }

            return true;
        }

        /// <summary>
        /// Gives an empty string when the language is English or unset, or when adding the entry
        /// throws; otherwise it caches the lookup on first use. It checks the language name
        /// directly rather than IsDefaultSetting, so even with no setting file merged it still
        /// looks the key up across all application resources.
        /// </summary>
        public static string FindString(Setting type)
        {
            string value;

            if (LanguageResource.LanguageName != "en" 
                && !string.IsNullOrEmpty(LanguageResource.LanguageName))
            {
                try
                {
                    if (!SettingDictionary.ContainsKey(type.ToString()))
                    {
                        lock (lockObj)
                        {
                            SettingDictionary.Add(type.ToString(), SettingResource.FindString(type.ToString()));
                        }
                    }
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }

            value = SettingDictionary[type.ToString()];

            return value;
        }

        /// <summary>
        /// Errors are swallowed here, which leaves the key uncached so a later FindString tries
        /// again.
        /// </summary>
        private static void Add(Setting setting)
        {
            try
            {
                if (!SettingDictionary.ContainsKey(setting.ToString()))
                {
                    lock (lockObj)
                    {
                        SettingDictionary.Add(setting.ToString(), SettingResource.FindString(setting.ToString()));
                    }
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
