/*
 * Merges a per-language settings dictionary, Resources\Setting\<language>.xaml, into the
 * application resources when the chosen language is not English, and records whether that
 * happened. It relies on LanguageResource.Init having already set LanguageName.
 */
using System;
using System.Windows;

namespace GamingMonitor.MutilLanguage
{
    class SettingResource
    {
        /// <summary>
        /// Turns false only after the setting dictionary has been merged; every failure path leaves
        /// it true.
        /// </summary>
        private static bool IsDefaultSetting = true;

        public static bool IsDefault
        {
            get
            {
                return IsDefaultSetting;
            }
        }

        private const string FileExtention = ".xaml";
        private const string ResourceFolderPath = @"Resources\Setting\";

        /// <summary>
        /// Uses the language LanguageResource settled on, with no fallback of its own: if that was
        /// zh from a zh-TW culture, only zh.xaml is tried here. The file is loaded once to test it
        /// and again to merge it.
        /// </summary>
        public static bool Init()
        {
            if (LanguageResource.LanguageName == "en" || string.IsNullOrEmpty(LanguageResource.LanguageName))
            {
                return false;
            }
            if (!IsResourceExist(LanguageResource.LanguageName))
            {
                return false;
            }

            ResourceDictionary dict = new ResourceDictionary();
            try
            {
                dict.Source = new Uri(ResourceFolderPath + LanguageResource.LanguageName + FileExtention, UriKind.Relative);
                if (dict.Source != null)
                {
                    Application.Current.Resources.MergedDictionaries.Add(dict);
                    IsDefaultSetting = false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private static bool IsResourceExist(string filename)
        {
            bool result = true;

            try
            {
                ResourceDictionary dict = new ResourceDictionary();
                dict.Source = new Uri(SettingResource.ResourceFolderPath + filename + SettingResource.FileExtention, UriKind.Relative);
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Searches all application resources, so a key can come from the language dictionary too.
        /// Missing keys and non-string values yield an empty string.
        /// </summary>
        public static string FindString(string data)
        {
            string result = string.Empty;
            try
            {
                result = (string)Application.Current.FindResource(data);
            }
            catch (ResourceReferenceKeyNotFoundException)
            {
                //no defined language resource item.
            }
            catch (Exception)
            {
            }

            return result;
        }
    }
}
