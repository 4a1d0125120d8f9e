/*
 * Picks the UI language from the current culture, merges the matching XAML resource dictionary
 * into the application's resources, then looks strings up by key from them.
 */
using System;
using System.Globalization;
using System.Windows;

namespace GamingMonitor.MutilLanguage
{
    class LanguageResource
    {
        public const string DefaultLanguageName = "en";
        private const string FileExtention = ".xaml";
        private const string ResourcePath = @"Resources\Language\";

        public static string LanguageName { get; private set; }

        /// <summary>
        /// Tries the full culture name, then its two-letter language, then "en": for zh-TW it tries
        /// Resources\Language\zh-TW.xaml, then zh.xaml, then en.xaml. If loading the chosen file
        /// fails, nothing is merged and the error is ignored.
        /// </summary>
        public static void Init()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;

            LanguageName = culture.Name;
            if (!IsResourceExist(LanguageName))
            {
                LanguageName = culture.TwoLetterISOLanguageName;
                if (!IsResourceExist(LanguageName))
                {
                    LanguageName = DefaultLanguageName;
                }
            }

            ResourceDictionary dict = new ResourceDictionary();
            try
            {
                dict.Source = new Uri(ResourcePath + LanguageName + FileExtention, UriKind.Relative);
                if (dict.Source != null)
                {
                    Application.Current.Resources.MergedDictionaries.Add(dict);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks by actually loading the dictionary, so any load failure, not only a missing file,
        /// counts as absent.
        /// </summary>
        private static bool IsResourceExist(string filename)
        {
            bool result = true;

            try
            {
                ResourceDictionary dict = new ResourceDictionary();
                dict.Source = new Uri(LanguageResource.ResourcePath + filename + LanguageResource.FileExtention, UriKind.Relative);
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string when the key is missing or the resource is not a string.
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
