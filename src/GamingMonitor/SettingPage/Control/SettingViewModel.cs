/*
 * View model for the settings page, exposing dropdown lists, hotkey entries and global monitor
 * settings to XAML bindings, and turning user choices into monitor commands. At construction it
 * takes the shared monitor-control, hotkey and profile-converter units, subscribes to their
 * completion events, and builds the model-specific lists from the model reported by
 * DeviceCoordinator. Global settings are reloaded whenever the profile converter reports a
 * conversion, and UpdateUI then marks the matching dropdown entries as checked. Command results
 * come back through monitor-control events and are re-raised as OnOneSettingDone. Hotkeys are kept
 * in HotkeyList, registered or unregistered through HotkeyUnit, and their on/off state is stored
 * in the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using BrightnessDetectLibrary;
using GamingMonitor.Helper;
using GamingMonitor.Interface;
using GamingMonitor.MutilLanguage;
using GamingMonitor.SettingPage.TaskScheduler;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;

namespace GamingMonitor.SettingPage.Control
{
    class SettingViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised with a null sender and null arguments both when the monitor unit reports one
        /// finished setting and when it reports a sent command, so subscribers cannot tell the two
        /// cases apart.
        /// </summary>
        public event EventHandler OnOneSettingDone;
        
        private MicroKeyUnit microKeyUnit;
        private HotkeyUnit hotkeyUnit;
        private MonitorCtrlUnit monitorCtrlUnit;
        bool IsSettingDone = true;
        /// <summary>
        /// Singleton queried each time a model-dependent list or layout is chosen; the current
        /// model is cast to MonitorFactory.ModelType in every switch below.
        /// </summary>
        DeviceCoordinator devCoordinator = DeviceCoordinator.GetInstance();
        /// <summary>
        /// Profile converter singleton; its OnConvertDone event drives LoadGlobalSetting, which is
        /// how SystemSetting gets filled.
        /// </summary>
        private ProfileConverter pConvert;
        private Visibility _AudioSelectVisible;
        /// <summary>
        /// Input source value recorded by SelectInputSource just before a change is sent, so a
        /// failed InputSource command can re-check the earlier entry in
        /// monitorCtrlUnit_OnOneSettingDone.
        /// </summary>
        private int PreInputSource;
        /// <summary>
        /// Bound visibility of the audio source selector; CheckModelLayout sets it per model, and
        /// models it does not list keep the enum default, Visibility.Visible.
        /// </summary>
        public Visibility AudioSelectVisible
        {
            get { return _AudioSelectVisible; }
            set { _AudioSelectVisible = value;
                OnPropertyChanged("AudioSelectVisible"); }
        }
        /// <summary>
        /// Five-way navigation assignments, copied from the FiveWayHotkey commands in
        /// LoadGlobalSetting and reset to 2 to 5 by RestoreDefaultNaviKey; they are plain fields
        /// and raise no change notification.
        /// </summary>
        public int naviup;
        public int navidown;
        public int navileft;
        public int naviright;
        private GlobalSetting _SystemSetting = new GlobalSetting();
        private bool _HotkeyEnabled;
        private IProfileCMDSending iProfileCMDSending;
        /// <summary>
        /// Bound toggle for hotkeys; loaded from the registry by GetHotkeyStatus during Init, while
        /// SetHotkeyStatus writes the registry separately, so the two are kept in step only by
        /// callers.
        /// </summary>
        public bool HotkeyEnabled { get { return _HotkeyEnabled; } set { _HotkeyEnabled = value; OnPropertyChanged("HotkeyEnabled"); } }
        /// <summary>
        /// Global section of the source profile; replaced wholesale in LoadGlobalSetting, and the
        /// command values inside it drive which dropdown entries UpdateUI checks.
        /// </summary>
        public GamingMonitor.TabPage.Profile.Info.GlobalSetting SystemSetting { get { return _SystemSetting; } set { _SystemSetting = value; OnPropertyChanged("SystemSetting"); } }

        #region -- drowdown list properties for XAML --
        /// <summary>
        /// Candidate five-way menus for groups of models, selected in InitNaviKeyList; each string
        /// is looked up through LanguageProvider once, when the view model is constructed.
        /// </summary>
        private List<string> MPG341CQRList = new List<string> { LanguageProvider.FindString(LanguageProvider.ResourceType.OFF),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.Brightness),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.GamingModeSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.ScreenAssistance),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AlarmClock),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InputSourceSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.PIPPBPMode),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.RefreshRate),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AudioVolume)
        };

        /// <summary>
        /// Same entries as MPG341CQRList with InformationOnScreen inserted before AudioVolume,
        /// giving ten items; used only for PD34BQ_P.
        /// </summary>
        private List<string> MPG341CQRVList = new List<string> { LanguageProvider.FindString(LanguageProvider.ResourceType.OFF),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.Brightness),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.GamingModeSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.ScreenAssistance),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AlarmClock),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InputSourceSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.PIPPBPMode),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.RefreshRate),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InformationOnScreen),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AudioVolume)
        };

        private List<string> MAG272CList = new List<string> { LanguageProvider.FindString(LanguageProvider.ResourceType.OFF),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.Brightness),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.GamingModeSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.ScreenAssistance),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AlarmClock),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InputSourceSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.RefreshRate),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InformationOnScreen)
        };

        private List<string> MPG27CList = new List<string> { LanguageProvider.FindString(LanguageProvider.ResourceType.OFF),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.Brightness),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.GamingModeSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.ScreenAssistance),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AlarmClock),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InputSourceSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.RefreshRate)
        };

        private List<string> MPG27CQList = new List<string> { LanguageProvider.FindString(LanguageProvider.ResourceType.OFF),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.Brightness),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.GamingModeSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.ScreenAssistance),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AlarmClock),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InputSourceSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.PIPPBPMode),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.RefreshRate)};

        /// <summary>
        /// Default five-way menu, kept for any model InitNaviKeyList does not list; it holds the
        /// same seven entries as MPG27CList.
        /// </summary>
        List<string> _FivewayList = new List<string> { LanguageProvider.FindString(LanguageProvider.ResourceType.OFF),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.Brightness),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.GamingModeSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.ScreenAssistance),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.AlarmClock),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.InputSourceSwitch),
                                                                LanguageProvider.FindString(LanguageProvider.ResourceType.RefreshRate)};
        /// <summary>
        /// Bound to the five-way dropdown; InitNaviKeyList assigns one of the private lists above,
        /// so the bound object is shared with that list rather than rebuilt.
        /// </summary>
        public List<string> FivewayList { get { return _FivewayList; } set { _FivewayList = value; OnPropertyChanged("FivewayList"); } }

        #region - languagelist -
        private List<string> languageList = new List<string> { "繁體中文", "English",  "Français", "Deutsch", "Italiano", "Español", "한국어", "日本語", "Русский", "Português" };
        public List<string> LanguageList { get { return languageList; } set { languageList = value; OnPropertyChanged("LanguageList"); } }
        #endregion

        #region - powerbtnList -
            /// <summary>
            /// Power button choices; the Tag holds the value as text, and the second entry's
            /// content is a fixed string rather than a LanguageProvider lookup.
            /// </summary>
            private List<BaseSetting> powerbtnList = new List<BaseSetting> 
        {
            new BaseSetting {Tag = "0", Content = LanguageProvider.FindString(LanguageProvider.ResourceType.OFF)},
            new BaseSetting {Tag = "1", Content = "Standby"}
        };
        public List<BaseSetting> PowerBtnList { get { return powerbtnList; } set { powerbtnList = value; OnPropertyChanged("PowerBtnList"); } }
        #endregion

        #region -- DisplayPanelList --


        /// <summary>
        /// Default three-entry input source list; UpdateInputSource replaces it during Init, and
        /// UpdateUI and the failure handler index it directly by command value, so position must
        /// equal the Tag value.
        /// </summary>
        private List<BaseSetting> inputSourceList = new List<BaseSetting> 
        {
            new BaseSetting {Tag = "0", Content = LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI1)},
            new BaseSetting {Tag = "1",
                Content = LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI2)},
            new BaseSetting {Tag = "2",
                Content = LanguageProvider.FindString(LanguageProvider.ResourceType.DisplayPort)}
        };
        public List<BaseSetting> InputSourceList { get { return inputSourceList; } set { inputSourceList = value; OnPropertyChanged("InputSourceList"); } }

        #endregion

        #region -- TransparentList --
        /// <summary>
        /// Entries are stored in reverse order of Tag, so UpdateUI converts a command value to a
        /// position with Count - value - 1; with six entries, value 0 gives position 5 (Tag "0",
        /// 100%) and value 5 gives position 0 (Tag "5", 10%).
        /// </summary>
        private List<BaseSetting> transparencyList = new List<BaseSetting> 
        {            
            new BaseSetting {Tag = "5", Content = "10%"},
            new BaseSetting {Tag = "4",
                Content = "20%"},
            new BaseSetting {Tag = "3",
                Content = "40%"},
            new BaseSetting {Tag = "2", Content = "60%"},
            new BaseSetting {Tag = "1", Content = "80%"},
            new BaseSetting {Tag = "0",
                Content = "100%"}
        };
        public List<BaseSetting> TransparencyList { get { return transparencyList; } set { transparencyList = value; OnPropertyChanged("TransparencyList"); } }

        #endregion

        #region -- audioSourceList --
        /// <summary>
        /// Audio source choices indexed directly by the AudioSelect command value in UpdateUI: 0 is
        /// Analog, 1 is Digital.
        /// </summary>
        private List<BaseSetting> audioSourceList = new List<BaseSetting> 
        {
            new BaseSetting {Tag = "0", Content = LanguageProvider.FindString(LanguageProvider.ResourceType.Analog)},
            new BaseSetting {Tag = "1",
                Content = LanguageProvider.FindString(LanguageProvider.ResourceType.Digital)}
        };
        public List<BaseSetting> AudioSourceList { get { return audioSourceList; } set { audioSourceList = value; OnPropertyChanged("AudioSourceList"); } }

        #endregion

        #endregion -- drowdown list properties for XAML --

        #region -- Hotkey --
        /// <summary>
        /// Hotkey entries obtained from HotkeyUnit.GetFunctionList; the position in this list is
        /// the index every SetHotkey, ClearHotkeySetting and ChangeSetting call uses.
        /// </summary>
        private List<BaseHotkeySetting> _HotkeyList;
        public List<BaseHotkeySetting> HotkeyList { get { return _HotkeyList; } set { _HotkeyList = value; OnPropertyChanged("HotkeyList"); } }
        #endregion

        public SettingViewModel()
        {
            Init();
        }

        /// <summary>
        /// Order matters here: the hotkey table must be initialised for the current model before
        /// LoadHotkeySetting reads the function list, and the event handlers are attached before
        /// any command can be sent. SystemSetting is not loaded here; it is filled when the
        /// converter raises OnConvertDone or a caller invokes LoadGlobalSetting.
        /// </summary>
        private void Init()
        {
            microKeyUnit = MicroKeyUnit.GetInstance();
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            monitorCtrlUnit.OnApplySettingDone += monitorCtrlUnit_OnApplySettingDone;
            monitorCtrlUnit.OnOneSettingDone += monitorCtrlUnit_OnOneSettingDone;
            monitorCtrlUnit.OnCommandSent += MonitorCtrlUnit_OnCommandSent;
            hotkeyUnit = HotkeyUnit.newInstance();
            hotkeyUnit.InitTable((MonitorFactory.ModelType)devCoordinator.GetCurrentModel());
            pConvert = ProfileConverter.GetInstance();
            pConvert.OnConvertDone += pConvert_OnConvertDone;
            InitNaviKeyList();
            LoadHotkeySetting();

            UpdateInputSource();
        }

        /// <summary>
        /// Forwards the monitor unit's command-sent notification under the same event used for
        /// finished settings.
        /// </summary>
        private void MonitorCtrlUnit_OnCommandSent(object sender, EventArgs e)
        {
            if (OnOneSettingDone != null)
                OnOneSettingDone(null, null);
        }

        /// <summary>
        /// Chooses the input source list by model: the listed models get a fourth entry, Tag "3"
        /// for Type-C, and all others get the three-entry list. Assigning the property raises
        /// PropertyChanged, so a bound dropdown picks up the new list.
        /// </summary>
        private void UpdateInputSource()
        {
            switch ((MonitorFactory.ModelType)devCoordinator.GetCurrentModel())
            {
                case MonitorFactory.ModelType.PD271CQ:
                case MonitorFactory.ModelType.PD271CQP:
                case MonitorFactory.ModelType.PD271U:
                case MonitorFactory.ModelType.PD271UP:
                case MonitorFactory.ModelType.MPG_321URX:
                case MonitorFactory.ModelType.MPG_341CQ_P:
                case MonitorFactory.ModelType.PD34BQ_P:
                case MonitorFactory.ModelType.MAG251RX:
                case MonitorFactory.ModelType.PD32_P:
                case MonitorFactory.ModelType.PD32:
                case MonitorFactory.ModelType.MAG272_S1:
                case MonitorFactory.ModelType.MAG272_S2:
                case MonitorFactory.ModelType.MAG272_S3:
                case MonitorFactory.ModelType.MAG272_S4:
                case MonitorFactory.ModelType.MAG273_P:
                case MonitorFactory.ModelType.MAG273_P1:
                case MonitorFactory.ModelType.PD25W:
                case MonitorFactory.ModelType.MPG343_P:
                case MonitorFactory.ModelType.MPG343_P1R:
                    InputSourceList = new List<BaseSetting> 
                    {
                        new BaseSetting {Tag = "0", Content = LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI1)},
                        new BaseSetting {Tag = "1",
                            Content = LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI2)},
                        new BaseSetting {Tag = "2",
                            Content = LanguageProvider.FindString(LanguageProvider.ResourceType.DisplayPort)},
                        new BaseSetting {Tag = "3", Content = "Type-C"}
                    };
                    break;
                default:
                    InputSourceList = new List<BaseSetting> 
                    {
                        new BaseSetting {Tag = "0", Content = LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI1)},
                        new BaseSetting {Tag = "1",
                            Content = LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI2)},
                        new BaseSetting {Tag = "2",
                            Content = LanguageProvider.FindString(LanguageProvider.ResourceType.DisplayPort)}
                    };
                    break;
            }
        }

        /// <summary>
        /// Marks the batch apply as finished by resetting IsSettingDone.
        /// </summary>
        void monitorCtrlUnit_OnApplySettingDone(object sender, EventArgs e)
        {
            IsSettingDone = true;
        }
        /// <summary>
        /// The sender is cast to BaseCmdResult. When an InputSource command reports failure, the
        /// entry at PreInputSource is checked again so the dropdown returns to the source that was
        /// active before the attempt; for example, switching from 0 to 2 and failing re-checks
        /// position 0.
        /// </summary>
        void monitorCtrlUnit_OnOneSettingDone(object sender, EventArgs e)
        {
            BaseCmdResult result = sender as BaseCmdResult;
            if (!result.CmdResult && result.CmdType == CommandType.InputSource)
            {
                InputSourceList[PreInputSource].IsChecked = true;
            }
                IsSettingDone = true;
            if (OnOneSettingDone != null)
                OnOneSettingDone(null, null);
        }
        /// <summary>
        /// Each completed profile conversion reloads the global settings and refreshes the dropdown
        /// selections.
        /// </summary>
        void pConvert_OnConvertDone(object sender, EventArgs e)
        {
            LoadGlobalSetting();
        }

        /// <summary>
        /// Marks the entries that match the current command values. Input source and audio source
        /// values are used directly as list positions, and transparency is mapped through the
        /// reversed list order. An out-of-range value or a missing setting throws, and the catch
        /// discards it, so the remaining selections in the block are then skipped too.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                InputSourceList[SystemSetting.InputSource.CmdValue].IsChecked = true;
                TransparencyList[TransparencyList.Count - (int)(SystemSetting.Transparency.CmdValue) - 1].IsChecked = true;
                AudioSourceList[_SystemSetting.AudioSelect.CmdValue].IsChecked = true;
            }
            catch (Exception e)
            { }
        }

        /// <summary>
        /// Replaces the hotkey entries with a fresh function list and reads the enabled flag from
        /// the registry.
        /// </summary>
        private void LoadHotkeySetting()
        {
            HotkeyList = hotkeyUnit.GetFunctionList();
            HotkeyEnabled = GetHotkeyStatus();
        }
        public void ChangeHotkeySetting(int index)
        {
            
        }

        /// <summary>
        /// Ignores indices outside HotkeyList. When the entry already has a virtual key, its
        /// registration is removed by HotkeyID before ChangeSetting applies the entry's new values,
        /// so the old combination does not stay registered.
        /// </summary>
        public void SetHotkey(int index)
        {
            if (index < 0 || index >= HotkeyList.Count)
                return;
            if (HotkeyList[index].VirtualKey.KeyValue != 0)
            {
                hotkeyUnit.RemoveHotkey(HotkeyList[index].HotkeyID);
            }
            

            hotkeyUnit.ChangeSetting(index, HotkeyList);
              
        }

        /// <summary>
        /// Same bounds check and unregister-first order as the single-argument overload, then hands
        /// the modifier keys, key and system key to HotkeyUnit together with the index and the
        /// whole list.
        /// </summary>
        public void SetHotkey(int index, System.Windows.Input.ModifierKeys mKeys, System.Windows.Input.Key key, System.Windows.Input.Key sysKey)
        {
            if (index < 0 || index >= HotkeyList.Count)
                return;

            if (HotkeyList[index].VirtualKey.KeyValue != 0)
                hotkeyUnit.RemoveHotkey(HotkeyList[index].HotkeyID);

            hotkeyUnit.SetHotkey(mKeys, key, sysKey, index, HotkeyList);
        }

        /// <summary>
        /// Takes the Global block of the source profile and copies the four five-way command values
        /// into the public navi fields. Any exception while reading, such as a profile without a
        /// Global block, is swallowed, and UpdateUI still runs against whatever SystemSetting then
        /// holds.
        /// </summary>
        public void LoadGlobalSetting()
        {
            try
            {
                SystemSetting = pConvert.GetSourceProfile().Global;
                naviup = SystemSetting.FiveWayHotkeyUp.CmdValue;
                navidown = SystemSetting.FiveWayHotkeyDown.CmdValue;
                navileft = SystemSetting.FiveWayHotkeyLeft.CmdValue;
                naviright = SystemSetting.FiveWayHotkeyRight.CmdValue;
            }
            catch (Exception e)
            { }   

            UpdateUI(); 
        }

        /// <summary>
        /// Wraps a single command of the given type and value in a CMDs batch and sends it to the
        /// monitor index currently held by monitorCtrlUnit; the outcome arrives later through
        /// OnOneSettingDone.
        /// </summary>
        public void SendCMD(CommandType type, int value)
        {
            CMDs cmd = new CMDs();
            cmd.SetCMDs(new BaseCmd { CmdType = type, CmdValue = value });
            monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Records the active input source before sending, because the failure handler needs the
        /// previous value after SystemSetting may have changed.
        /// </summary>
        public void SelectInputSource(CommandType type, int value)
        {
            PreInputSource = SystemSetting.InputSource.CmdValue;
            SendCMD(type, value);
        }

        /// <summary>
        /// Does nothing while hotkeys are disabled. Each entry lacking a virtual key, lacking a
        /// modifier key, or whose Combination equals "None" is reset to an empty state with the
        /// localized None label; every other entry is registered with its ID, modifier value and
        /// key value.
        /// </summary>
        public void AddHotkey()
        {
            if (!HotkeyEnabled)
                return;
            foreach (var hk in HotkeyList)
            {
                if (hk.VirtualKey.KeyValue == 0 || hk.ModifierKey.KeyValue == 0 || hk.Combination.Equals("None"))
                {
                    hk.AltSelected = false;
                    hk.CtrlSelected = false;
                    hk.ShiftSelected = false;
                    hk.VirtualKey.KeyValue = 0;
                    hk.VirtualKey.KeyName = string.Empty;
                    hk.ModifierKey.KeyValue = 0;
                    hk.ModifierKey.KeyName = string.Empty;
                    hk.Combination = LanguageProvider.FindString(LanguageProvider.ResourceType.None);
                }
                else if (hk.VirtualKey.KeyValue != 0 && hk.ModifierKey.KeyValue != 0)
                    hotkeyUnit.AddHotkey(hk.HotkeyID, hk.ModifierKey.KeyValue, hk.VirtualKey.KeyValue);
            }
        }

        /// <summary>
        /// Runs regardless of HotkeyEnabled. Incomplete entries are reset the same way as in
        /// AddHotkey, and then every entry, reset or not, is unregistered by its ID, so the list
        /// keeps its complete combinations while none stay registered.
        /// </summary>
        public void RemoveHotkey()
        {
            foreach (var hk in HotkeyList)
            {
                if (hk.VirtualKey.KeyValue == 0 || hk.ModifierKey.KeyValue == 0 || hk.Combination.Equals("None"))
                {
                    hk.AltSelected = false;
                    hk.CtrlSelected = false;
                    hk.ShiftSelected = false;
                    hk.VirtualKey.KeyValue = 0;
                    hk.VirtualKey.KeyName = string.Empty;
                    hk.ModifierKey.KeyValue = 0;
                    hk.ModifierKey.KeyName = string.Empty;
                    hk.Combination = LanguageProvider.FindString(LanguageProvider.ResourceType.None);
                }
                hotkeyUnit.RemoveHotkey(hk.HotkeyID);
            }
            
        }

        /// <summary>
        /// The id is cast straight to HotkeyUnit.HotkeyFunction, so callers must pass a value of
        /// that enum.
        /// </summary>
        public void SendHotKeyFunction(int id)
        {
            monitorCtrlUnit.SendHotkeyFunction((HotkeyUnit.HotkeyFunction)id);
        }

        /// <summary>
        /// Persists the whole hotkey list through HotkeyUnit.
        /// </summary>
        public void SaveHotkeyList()
        {

            hotkeyUnit.SaveHotkey(HotkeyList);
        }

        /// <summary>
        /// Unregisters every entry, then clears entries up to the count of a newly fetched function
        /// list; ClearHotkeySetting indexes HotkeyList, so that list must hold at least as many
        /// entries as the function list.
        /// </summary>
        public void RestoreHotkey()
        {
            foreach (var hk in HotkeyList)
            {
                hotkeyUnit.RemoveHotkey(hk.HotkeyID);
                
            }
            for (int i = 0; i < hotkeyUnit.GetFunctionList().Count; i++)
                ClearHotkeySetting(i);
        }

        /// <summary>
        /// Resets one entry to the unassigned state: no modifier flags, empty key names, zero key
        /// values and the localized None label. The index is not bounds-checked.
        /// </summary>
        public void ClearHotkeySetting(int index)
        {
            HotkeyList[index].ShiftSelected = false;
            HotkeyList[index].AltSelected = false;
            HotkeyList[index].Combination = LanguageProvider.FindString(LanguageProvider.ResourceType.None);
            HotkeyList[index].CtrlSelected = false;
            HotkeyList[index].ModifierKey.KeyName = string.Empty;
            HotkeyList[index].ModifierKey.KeyValue = 0;
            HotkeyList[index].VirtualKey.KeyName = string.Empty;
            HotkeyList[index].VirtualKey.KeyValue = 0;
        }

        /// <summary>
        /// Stores the flag as bool.ToString(), "True" or "False", which GetHotkeyStatus reads back.
        /// </summary>
        public void SetHotkeyStatus(bool enabled)
        {
            var strVal = enabled.ToString();
            RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.hotkeyNameKey, strVal);
        }

        /// <summary>
        /// A missing or empty registry value yields false. Otherwise Convert.ToBoolean parses it,
        /// accepting "True" or "False" in any letter case and throwing FormatException for other
        /// text.
        /// </summary>
        public bool GetHotkeyStatus()
        {
            var strVal = string.Empty;
            RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.hotkeyNameKey, out strVal);
            
            return !string.IsNullOrEmpty(strVal) ? Convert.ToBoolean(strVal) : false;
        }

        /// <summary>
        /// Sets the four navigation fields and the matching SystemSetting commands to 2, 3, 4 and
        /// 5, then sends all four commands in one CMDs batch to the current monitor; the batch
        /// reuses the BaseCmd objects inside SystemSetting, so both show the same values.
        /// </summary>
        public void RestoreDefaultNaviKey()
        {
            naviup = 2;
            navidown = 3;
            navileft = 4;
            naviright = 5;

            SystemSetting.FiveWayHotkeyUp.CmdValue = 2;
            SystemSetting.FiveWayHotkeyDown.CmdValue = 3;
            SystemSetting.FiveWayHotkeyLeft.CmdValue = 4;
            SystemSetting.FiveWayHotkeyRight.CmdValue = 5;
            var cmdList = new List<GamingMonitor.TabPage.Profile.Info.BaseCmd>();
            cmdList.Add(SystemSetting.FiveWayHotkeyUp);
            cmdList.Add(SystemSetting.FiveWayHotkeyDown);
            cmdList.Add(SystemSetting.FiveWayHotkeyLeft);
            cmdList.Add(SystemSetting.FiveWayHotkeyRight);
            var cmd = new CMDs();
            cmd.SetCMDs(cmdList);
            monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Picks the five-way menu by model; a model listed in no case keeps the previous
        /// FivewayList, which is the default seven-entry list on first call.
        /// </summary>
        void InitNaviKeyList()
        {
            switch ((MonitorFactory.ModelType)devCoordinator.GetCurrentModel())
            {
                case MonitorFactory.ModelType.PD271CQ:
                case MonitorFactory.ModelType.PD325U:
                case MonitorFactory.ModelType.MPG_273URX:
                case MonitorFactory.ModelType.MPG322URXADSP:
                case MonitorFactory.ModelType.MAG272S_PRO:
                case MonitorFactory.ModelType.PD31:
                case MonitorFactory.ModelType.MAG272_QR:
                    FivewayList = MPG27CQList;
                    break;
                case MonitorFactory.ModelType.PD27:
                case MonitorFactory.ModelType.PD27CQ:
                case MonitorFactory.ModelType.MPG341CQ:
                case MonitorFactory.ModelType.MPG342C:
                case MonitorFactory.ModelType.MPG341C:
                case MonitorFactory.ModelType.PD274BQ:
                case MonitorFactory.ModelType.PD34BQ:
                    FivewayList = MPG27CList;
                    break;
                case MonitorFactory.ModelType.MPG_341CQ_P:
                    FivewayList = MPG341CQRList;
                    break;
                case MonitorFactory.ModelType.MAG251RX:
                case MonitorFactory.ModelType.MAG272_S:
                case MonitorFactory.ModelType.MAG272_S1:
                case MonitorFactory.ModelType.MAG272_S2:
                case MonitorFactory.ModelType.MAG272_S3:
                case MonitorFactory.ModelType.MAG272_S4:
                case MonitorFactory.ModelType.MPG273_P:
                case MonitorFactory.ModelType.PD25W:
                case MonitorFactory.ModelType.PD24_P:
                case MonitorFactory.ModelType.MPG274QR_P:
                case MonitorFactory.ModelType.PD271CQP:
                case MonitorFactory.ModelType.PD271U:
                case MonitorFactory.ModelType.PD271UP:
                case MonitorFactory.ModelType.PD32_P:
                case MonitorFactory.ModelType.PD32:
                case MonitorFactory.ModelType.MAG273_P:
                case MonitorFactory.ModelType.MPG_321URX:
                case MonitorFactory.ModelType.MAG273_P1:
                case MonitorFactory.ModelType.MPG343_P:
                case MonitorFactory.ModelType.MPG343_P1R:
                    FivewayList = MAG272CList;
                    break;
                case MonitorFactory.ModelType.PD34BQ_P:
                    FivewayList = MPG341CQRVList;
                    break;
            }
        }

        /// <summary>
        /// Tries to update an existing scheduled task; when that reports false, creates the task
        /// with the same enabled flag.
        /// </summary>
        public void SetAutoStartUp(Boolean enabled)
        {
            
            if (!Unit.UpdateTaskEnabled(enabled))
                Unit.CreateScheduleTask(enabled);
        }

        /// <summary>
        /// Hides the audio source selector for the first group of models and shows it for the
        /// second; any other model leaves the current visibility unchanged.
        /// </summary>
        public void CheckModelLayout()
        {
            switch ((MonitorFactory.ModelType)devCoordinator.GetCurrentModel())
            {
                case MonitorFactory.ModelType.PD27:
                case MonitorFactory.ModelType.PD271CQ:
                case MonitorFactory.ModelType.MPG_321URX:
                case MonitorFactory.ModelType.PD271CQP:
                case MonitorFactory.ModelType.PD271U:
                case MonitorFactory.ModelType.PD27CQ:
                case MonitorFactory.ModelType.PD274BQ:
                case MonitorFactory.ModelType.PD271UP:
                case MonitorFactory.ModelType.MAG251RX:
                case MonitorFactory.ModelType.PD325U:
                case MonitorFactory.ModelType.PD32_P:
                case MonitorFactory.ModelType.PD32:
                case MonitorFactory.ModelType.MAG272_S:
                case MonitorFactory.ModelType.MAG272_S1:
                case MonitorFactory.ModelType.MAG272_S2:
                case MonitorFactory.ModelType.MAG272_S3:
                case MonitorFactory.ModelType.MAG272_S4:
                case MonitorFactory.ModelType.MPG273_P:
                case MonitorFactory.ModelType.MAG273_P:
                case MonitorFactory.ModelType.MAG273_P1:
                case MonitorFactory.ModelType.MPG322URXADSP:
                case MonitorFactory.ModelType.PD25W:
                case MonitorFactory.ModelType.PD24_P:
                case MonitorFactory.ModelType.MPG274QR_P:
                case MonitorFactory.ModelType.MPG343_P:
                case MonitorFactory.ModelType.MPG343_P1R:
                case MonitorFactory.ModelType.MAG272S_PRO:
                case MonitorFactory.ModelType.MPG341CQ:
                case MonitorFactory.ModelType.MPG342C:
                case MonitorFactory.ModelType.MPG341C:
                case MonitorFactory.ModelType.MPG_273URX:
                    AudioSelectVisible = Visibility.Collapsed;
                    break;
                case MonitorFactory.ModelType.PD34BQ:
                case MonitorFactory.ModelType.PD31:
                case MonitorFactory.ModelType.MAG272_QR:
                case MonitorFactory.ModelType.MPG_341CQ_P:
                case MonitorFactory.ModelType.PD34BQ_P:
                    AudioSelectVisible = Visibility.Visible;
                    break;
            }
        }
        
        void UpdateUI_QuickCharger(MonitorFactory.ModelType model)
        {
            
        }
        void UpdateUI_AudioVolume(MonitorFactory.ModelType model)
        {
            
        }
        void UpdateUI_ECOFriendly(MonitorFactory.ModelType model)
        { }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name; every bound property setter passes its own
        /// name here.
        /// </summary>
        void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Supplies the profile command sender used by SendECOFriendlyCMD; until this is called the
        /// ECO command is silently dropped.
        /// </summary>
        public void SetProfileInterface(IProfileCMDSending instance)
        {
            iProfileCMDSending = instance;
        }

        /// <summary>
        /// Sends the ECO-friendly value as a single behavior command through the profile interface
        /// rather than through monitorCtrlUnit, so its result is not reported through
        /// OnOneSettingDone by this class.
        /// </summary>
        public void SendECOFriendlyCMD(int Enabled)
        {
            if (iProfileCMDSending != null)
            {
                var baseCmd = new BaseCmd { CmdType = CommandType.ECOfriendlyMode, CmdValue = Enabled };
                iProfileCMDSending.SendBehaviorCMD(baseCmd);
            }
        }
    }
}
