/*
 * Exposes the settings panel's state and actions. It covers a shutdown timer picked from a short
 * list, three system mouse values (move speed, wheel lines, double-click time), and buttons that
 * open system panels or send tool messages. Mouse values come from a MouseManager when the view
 * model is built and each time the manager raises its update event. An update event is ignored
 * while IsSetting is true. OnSetting and SettingDone bracket a user edit so the values being
 * edited are not replaced. Property setters raise PropertyChanged so bound views refresh.
 */
using GamingMonitor.Message;
using GamingMonitor.MutilLanguage;
using GamingOSDLiteLibrary.Helper;
using GamingOSDLiteLibrary.Mouse;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GamingMonitor.Features.Setting
{
    /// <summary>
    /// Binding source for the settings view; every public property setter notifies by its exact
    /// name.
    /// </summary>
    class SettingViewModel:INotifyPropertyChanged
    {
        public List<string> ShutdownTimes
        {
            get
            {
                return shutdowntimes;
            }
        }

        /// <summary>
        /// Filled by UpdateShutdownTimeText from the selected entry and a localized warning string.
        /// </summary>
        public string ShutdownTimeText
        {
            get { return shutdownTimeText; }
            set {
                shutdownTimeText = value;
                RaisePropertyChanged("ShutdownTimeText");
            }
        }
        private int shutdownTimeIndex = 0;
        /// <summary>
        /// Zero-based position in ShutdownTimes, read by StartShutdown and UpdateShutdownTimeText;
        /// values outside 0 to 4 make UpdateShutdownTimeText throw on the list lookup.
        /// </summary>
        public int ShutdownTimeIndex
        {
            get { return shutdownTimeIndex; }
            set {
                shutdownTimeIndex = value;
                RaisePropertyChanged("ShutdownTimeIndex");
            }
        }

        /// <summary>
        /// While true, mouseManager_OnUpdateMouseInfo skips refreshing the mouse values; written
        /// under setObj by OnSetting and SettingDone.
        /// </summary>
        public bool IsSetting = false;

        private int mouseMoveSpeed;
        private int mouseWheelLines;
        private int mouseDoubleClickSpeed;

        /// <summary>
        /// Order matters: StartShutdown turns the index into seconds by position, so entries 0 to 4
        /// must stay 1, 5, 10, 15 and 30 minutes.
        /// </summary>
        private List<string> shutdowntimes = new List<string>()
        {
            "1 " + LanguageProvider.FindString(LanguageProvider.ResourceType.minutes),
            "5 " + LanguageProvider.FindString(LanguageProvider.ResourceType.minutes),
            "10 "+ LanguageProvider.FindString(LanguageProvider.ResourceType.minutes),
            "15 "+LanguageProvider.FindString(LanguageProvider.ResourceType.minutes),
            "30 "+LanguageProvider.FindString(LanguageProvider.ResourceType.minutes)
        };
        private MouseManager mouseManager;

        private string shutdownTimeText = string.Empty;

        private object setObj = new object();
        /// <summary>
        /// Serializes UpdateMouseInfo, which can run from the constructor and from the manager's
        /// update event.
        /// </summary>
        private object mouseLock = new object();

        public SettingViewModel()
        {
            Init();
        }

        private void Init()
        {
            // Subscribe before the first read so later changes reported by the manager also reach
            // the properties.
            mouseManager = new MouseManager();
            mouseManager.OnUpdateMouseInfo += mouseManager_OnUpdateMouseInfo;

            // Loads the current system values once, so the view has data before any update event
            // arrives.
            UpdateMouseInfo();
        }

        public void WindowsDisplaySetting()
        {
            GamingOSDLiteLibrary.Helper.Win32Api.ShowWindowsDisplayPanel();
        }

        public void OnScreenKeyboard()
        {
           MsgSender.SendToolMsg(2, 0);
        }

        public void Magnifier(Win32Api.MagnifierMode mode)
        {
            Win32Api.OpenMagnifier(mode);
        }

        public void CallConnectApp()
        {
           Win32Api.ShowConnectApp();
        }

        public void ShowProjectCharmBar()
        {
           Win32Api.ShowProjectCharmBar();
        }

        /// <summary>
        /// Any exception from sending the message is swallowed, so a failed send leaves the panel
        /// unchanged.
        /// </summary>
        public void DisplayProject(int mode)
        {
            try
            {
                MsgSender.SendToolMsg(1, mode);
            }
            catch { }

        }

        public void OnSetting()
        {
            lock (setObj)
            {
                IsSetting = true;
            }
        }

        public void SettingDone()
        {
            lock (setObj)
            {
                IsSetting = false;
            }
        }

        public int MouseMoveSpeed
        {
            get { return mouseMoveSpeed; }
            set
            {
                mouseMoveSpeed = value;
                RaisePropertyChanged("MouseMoveSpeed");
            }
        }

        public int MouseWheelLines
        {
            get { return mouseWheelLines; }
            set
            {
                mouseWheelLines = value;
                RaisePropertyChanged("MouseWheelLines");
            }
        }

        public int MouseDoubleClickSpeed
        {
            get { return mouseDoubleClickSpeed; }
            set
            {
                mouseDoubleClickSpeed = value;
                RaisePropertyChanged("MouseDoubleClickSpeed");
            }
        }

        /// <summary>
        /// Converts ShutdownTimeIndex to seconds and asks the system to shut down after that delay.
        /// </summary>
        public void StartShutdown()
        {
            int second = 0;
            switch (ShutdownTimeIndex)
            {
                // Index 0 cannot use the 5-minute formula below, which would give 0 seconds.
                case 0:
                    second = 60;
                    break;
                // Index 4 is 30 minutes, which the 5-minute formula would compute as 20.
                case 4:
                    second = 30 * 60;
                    break;
                default:
                    // Index 1 gives 5*60*1 = 300 seconds, index 2 gives 600, index 3 gives 900,
                    // matching 5, 10 and 15 minutes.
                    second = 5*60 * ShutdownTimeIndex;
                    break;
            }

            GamingOSDLiteLibrary.Helper.Win32Api.ShutDownWithTime(second);
        }

        public void CancelShutdown()
        {
            GamingOSDLiteLibrary.Helper.Win32Api.StopShutdown();
        }

        /// <summary>
        /// Places the chosen time before or after the warning text according to the two-letter code
        /// of the current thread culture.
        /// </summary>
        public void UpdateShutdownTimeText()
        {
            var currCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            switch (currCulture.TwoLetterISOLanguageName)
            {
                case "zh":
                case "ko":
                case "tr":
                case "hi":
                case "ja":
                    // For these languages, the time comes first, for example "5 minutes" followed
                    // by the warning text.
                    ShutdownTimeText = ShutdownTimes[ShutdownTimeIndex].ToString() + " " + LanguageProvider.FindString(LanguageProvider.ResourceType.ShutdownWarningText);
                    break;
                case "de":
                case "en":
                case "es":
                case "th":
                case "id":
                case "it":
                case "fr":
                case "pt":
                case "ru":
                    // For these languages, the warning text comes first and the time follows.
                    ShutdownTimeText = LanguageProvider.FindString(LanguageProvider.ResourceType.ShutdownWarningText) + " " + ShutdownTimes[ShutdownTimeIndex].ToString();
                    break;
                // Any other language leaves ShutdownTimeText as it was, which starts as an empty
                // string.
                default:
                    break;
            }
        }

        public void ShowPowerAndSleep()
        {
            GamingOSDLiteLibrary.Helper.Win32Api.ShowWindowsPowerAndSleepPanel();
        }

        public void StartWatchMouseInfo()
        {
            mouseManager.Start();
        }

        public void StopWatchMouseInfo()
        {
            mouseManager.Stop();
        }

        /// <summary>
        /// The setters pass the int straight to the manager as unsigned, so callers pass
        /// non-negative values; the properties refresh only when the manager next reports an
        /// update.
        /// </summary>
        public void SetMouseMoveSpeed(int speed)
        {
            mouseManager.SetMoveSpeed((uint)speed);
        }

        public void SetMouseWheelLines(int line)
        {
            mouseManager.SetWheelScrollingNumber((uint)line);
        }

        public void SetMouseDoubleClickSpeed(int speed)
        {
            mouseManager.SetDoubleClickTime((uint)speed);
        }

        /// <summary>
        /// Refreshes from the system only when no edit is in progress, so a slider the user is
        /// dragging is not reset.
        /// </summary>
        void mouseManager_OnUpdateMouseInfo(object sender, EventArgs e)
        {
            if (!IsSetting)
            {
                UpdateMouseInfo();
            }
        }

        /// <summary>
        /// Each assignment goes through a property setter, so one call raises three PropertyChanged
        /// events.
        /// </summary>
        private void UpdateMouseInfo()
        {
            lock (mouseLock)
            {
                MouseDoubleClickSpeed = mouseManager.GetDoubleClickTime();
                MouseMoveSpeed = mouseManager.GetMoveSpeed();
                MouseWheelLines = mouseManager.GetWheelScrollingNumber();
            }
          
            
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no one is subscribed; propertyName must match the bound property's
        /// name.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion
    }
}
