/*
 * Caches localized UI strings keyed by the names of ResourceType. Init selects and merges the
 * language dictionary through LanguageResource, then fills the cache with a lookup for every enum
 * member. FindString reads the cache and adds any entry still missing. A key the resources do not
 * define is cached as an empty string and stays that way for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace GamingMonitor.MutilLanguage
{
    class LanguageProvider
    { 
        /// <summary>
        /// Each member's name is its resource key, so renaming a member changes which entry it
        /// reads. OFF and Off are separate keys because the dictionary comparison is
        /// case-sensitive.
        /// </summary>
        public enum ResourceType
        {
            None,
            PersonalSetting,
            InputSource,
            InputSplit,
            SystemSetting,
            FiveWayHotkey,
            DefaultTabHeader,
            OFF,
            Off,
            Weak,
            Medium,
            Strong,
            Strongest,
            Normal,
            Fast,
            Fastest,
            Cool,
            Warm,
            Customization,
            LeftTop,
            RightTop,
            LeftBottom,
            RightBottom,
            HDMI1,
            HDMI2,
            DisplayPort,
            Analog,
            Digital,
            Name,
            Standard,
            Monitor,
            Brightness,
            GamingModeSwitch,
            ProModeSwitch,            
            RefreshRate,
            AlarmClock,
            ScreenAssistance,
            DesignAssistance,
            InputSourceSwitch,
            AddBrightness,
            SubtractBrightness,
            AddBlackEqualizer,
            SubtractBlackEqualizer,
            StartAlarmClock,
            EndAlarmClock,
            GamingProfile1,
            GamingProfile2,
            GamingProfile3,
            GamingProfile4,
            GamingProfile5,
            Start,
            Stop,
            ZoomIn,
            PIPPBPMode,
            Source,
            PIPSize,
            DisplaySwitch,
            AudioSwitch,
            Open,
            Exit,
            SmallSize,
            MediumSize,
            LargeSize,
            Second,
            ShutdownWarningText,
            minutes,
            Auto,
            SmartBrightnessDetecting,
            PleaseWait,
            FaceRecognizing,
            FaceRecognizingFailed,
            DetectedUser1,
            DetectedUser2,
            DetectedUser3,
            NotFindProfile,
            WebCamAlarm,
            FaceShotAlarm,
            Window,
            Application,
            Launchapp,
            SwitchProfile,
            AutoSwitchProfile,            
            SwitchNightVision,
            SwitchScreenAssistance,
            PIPONOFF,
            PBPONOFF,
            SwitchInputSource,
            GamingOSDForWin7,
            Warning,
            Customize,
            Position,
            InformationOnScreen,
            AudioVolume,
            NormalColor,
            QuickCharger
        }

        /// <summary>
        /// Empty until Init has run LanguageResource.Init, which picks the language.
        /// </summary>
        public static string LanguageName
        {
            get
            {
                return LanguageResource.LanguageName;
            }
        }

        private static object lockObj = new object();
        private static Dictionary<string, string> LanguageDictionary = new Dictionary<string, string>();
        

        /// <summary>
        /// LanguageResource.Init must come first: the lookups read Application.Current resources,
        /// and entries fetched before the language dictionary is merged could be cached empty.
        /// </summary>
        public static void Init()
        {
            LanguageResource.Init();
            foreach (ResourceType type in Enum.GetValues(typeof(ResourceType)))
            {
                TryAddString(type);
            }

        }

        /// <summary>
        /// For example, FindString(ResourceType.Brightness) looks up the key "Brightness" and
        /// returns the text from the merged dictionary, or an empty string if the entry is missing
        /// or adding it threw.
        /// </summary>
        public static string FindString(ResourceType type)
        {
            string value;
            if (!TryAddString(type))
                return string.Empty;

            value = LanguageDictionary[type.ToString()];

            return value;
        }

        /// <summary>
        /// The key check runs outside the lock, so Add can meet a key that another thread has just
        /// added. That ArgumentException, like any other exception, is caught and reported as
        /// false.
        /// </summary>
        private static bool TryAddString(ResourceType type)
        {
            bool result = true;
            try
            {
                if (!LanguageDictionary.ContainsKey(type.ToString()))
                {
                    lock (lockObj)
                    {
                        LanguageDictionary.Add(type.ToString(), LanguageResource.FindString(type.ToString()));
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

    }
}
