/*
 * Backs a monitor control page with bindable properties, each of whose setters raises
 * PropertyChanged through OnPropertyChanged. Some properties keep their value in a private field;
 * others read and write through the MonitorCtrlUnit singleton and the current profile on every
 * access. The constructor only fetches three singletons, so Init must run before any member that
 * touches monitorCtrlUnit, pConvert, pageUnit or osdCoordinator. Init subscribes to events from
 * MonitorCtrlUnit, ProfileConverter and MonitorDetector, then calls UpdateUI. The handlers shown
 * relay hotkey, one-key-check and device-detect notifications to this view model's own events, or
 * copy macro-key commands into CurProfile.
 */
using GamingMonitor.Helper;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using static GamingMonitor.TabPage.Profile.Info.BaseCmd;
using static GamingMonitor.TabPage.Profile.ProfileInfo;
using System.Windows.Interop;
using BrightnessDetectLibrary;
using GamingMonitor.MutilLanguage;

namespace GamingMonitor.TabPage.Control
{
    public partial class PageCtrlViewModel : System.ComponentModel.INotifyPropertyChanged
    {

        #region property define

        /// <summary>
        /// Starts as "Adaptive Sync" from its backing field, not from freesyncNameDictionary. The
        /// setter raises a change notification even when the new text equals the old.
        /// </summary>
        public string FreeSyncText
        {
            get { return freesyncText; }
            set
            {
                freesyncText = value;
                OnPropertyChanged("FreeSyncText");
            }
        }
        /// <summary>
        /// Maps each listed model to the sync label shown for it. Most entries are "FreeSync",
        /// three are "Adaptive-Sync"-style and the two B34 models are "FreeSync Premium". A model
        /// without an entry has no key here, so reading it with the indexer throws
        /// KeyNotFoundException. This is a public mutable field, so any holder can add or replace
        /// entries.
        /// </summary>
        public Dictionary<ModelType, string> freesyncNameDictionary = new Dictionary<ModelType, string>()
        {
            { ModelType.GamingMonitor27, "FreeSync" },
            { ModelType.GamingMonitor22, "FreeSync" },
            { ModelType.GamingMonitor28, "FreeSync" },
            { ModelType.GamingMonitor27_A, "FreeSync" },
            { ModelType.GamingMonitor27_A_P, "FreeSync" },
            { ModelType.GamingMonitor27_A_G, "FreeSync" },
            { ModelType.GamingMonitor27_B, "FreeSync" },
            { ModelType.GamingMonitor24, "FreeSync" },
            { ModelType.GamingMonitor23, "FreeSync" },
            { ModelType.GamingMonitor19, "FreeSync" },
            { ModelType.GamingMonitor6, "FreeSync" },

            { ModelType.GamingMonitor_27EC20U, "Adaptive-Sync" },
            { ModelType.GamingMonitor_E27E10C1, "FreeSync" },
            { ModelType.GamingMonitor_27EC10Y, "Adaptive-Sync" },

            { ModelType.GamingMonitor_27MC12Y, "FreeSync" },

            { ModelType.GamingMonitor_27ML12C, "FreeSync" },
            { ModelType.GamingMonitor_32ML12Q, "FreeSync" },
            { ModelType.GamingMonitor_32BK12A7E, "FreeSync" },
            { ModelType.GamingMonitor_49DH12HC, "FreeSync" },
            { ModelType.GamingMonitor_49DL12HQ, "FreeSync" },
            { ModelType.GamingMonitor_32EC12C12A, "FreeSync" },
            { ModelType.GamingMonitor_B34C20, "FreeSync Premium" },
            { ModelType.GamingMonitor_B34C30, "FreeSync Premium" },
        };
        public bool OnPositionSetting
        {
            get { return onPositionSetting; }
            set
            {
                onPositionSetting = value;
                OnPropertyChanged("OnPositionSetting");
            }
        }
        /// <summary>
        /// This has no backing field. It asks monitorCtrlUnit on every read whether the current
        /// model supports a custom position for this command type. Its value therefore follows
        /// whichever model deviceCoordinator reports at that moment.
        /// </summary>
        public bool ScreenAssistancePosEnable
        { get { return monitorCtrlUnit.IsCustomPositionSupport(deviceCoordinator.GetCurrentModel(), CommandType.ScreenAssistance); } }
        /// <summary>
        /// The X and Y maxima come from monitorCtrlUnit per command type and do not depend on the
        /// current model or profile.
        /// </summary>
        public int ScreenAssistancePosXMax
        { get { return monitorCtrlUnit.IconPosXMaximum(CommandType.ScreenAssistance); } }
        public int ScreenAssistancePosYMax
        { get { return monitorCtrlUnit.IconPosYMaximum(CommandType.ScreenAssistance); } }
        /// <summary>
        /// The getter reads through monitorCtrlUnit using CurProfile, so the bound value is
        /// whatever the unit reports. The setter first pushes the value to the unit and then copies
        /// it into CurProfile.Gaming, so the profile stores the same position. A null CurProfile
        /// makes the setter throw at the profile write.
        /// </summary>
        public int ScreenAssistancePosX
        {
            get { return monitorCtrlUnit.GetIconPosX(CurProfile, CommandType.ScreenAssistance); }
            set
            {
                monitorCtrlUnit.SetIconPosX(CurProfile, CommandType.ScreenAssistance, value);
                CurProfile.Gaming.ScreenAssistancePX = value;
                OnPropertyChanged("ScreenAssistancePosX");
            }
        }
        /// <summary>
        /// Same order as the X setter. The unit is updated first, then
        /// CurProfile.Gaming.ScreenAssistancePY, then the notification is raised.
        /// </summary>
        public int ScreenAssistancePosY
        {
            get { return monitorCtrlUnit.GetIconPosY(CurProfile, CommandType.ScreenAssistance); }
            set
            {
                monitorCtrlUnit.SetIconPosY(CurProfile, CommandType.ScreenAssistance, value);
                CurProfile.Gaming.ScreenAssistancePY = value;
                OnPropertyChanged("ScreenAssistancePosY");
            }
        }
        /// <summary>
        /// Refresh-rate position members follow the screen-assistance pattern with
        /// CommandType.RefreshRate. Enable and maxima are read live, and X/Y are written to the
        /// unit and mirrored into CurProfile.Gaming.
        /// </summary>
        public bool RefreshRatePosEnable
        { get { return monitorCtrlUnit.IsCustomPositionSupport(deviceCoordinator.GetCurrentModel(), CommandType.RefreshRate); } }
        public int RefreshRatePosXMax
        { get { return monitorCtrlUnit.IconPosXMaximum(CommandType.RefreshRate); } }
        public int RefreshRatePosYMax
        { get { return monitorCtrlUnit.IconPosYMaximum(CommandType.RefreshRate); } }
        /// <summary>
        /// The write goes to monitorCtrlUnit before CurProfile.Gaming.RefreshRatePX. A failure in
        /// the unit call therefore leaves the profile unchanged.
        /// </summary>
        public int RefreshRatePosX
        {
            get { return monitorCtrlUnit.GetIconPosX(CurProfile, CommandType.RefreshRate); }
            set
            {
                monitorCtrlUnit.SetIconPosX(CurProfile, CommandType.RefreshRate, value);
                CurProfile.Gaming.RefreshRatePX = value;
                OnPropertyChanged("RefreshRatePosX");
            }
        }
        public int RefreshRatePosY
        {
            get { return monitorCtrlUnit.GetIconPosY(CurProfile, CommandType.RefreshRate); }
            set
            {
                monitorCtrlUnit.SetIconPosY(CurProfile, CommandType.RefreshRate, value);
                CurProfile.Gaming.RefreshRatePY = value;
                OnPropertyChanged("RefreshRatePosY");
            }
        }
        /// <summary>
        /// Alarm-clock position members repeat the same pattern with CommandType.AlarmClock and the
        /// AlarmClockPX/PY fields of CurProfile.Gaming.
        /// </summary>
        public bool AlarmClockPosEnable
        { get { return monitorCtrlUnit.IsCustomPositionSupport(deviceCoordinator.GetCurrentModel(), CommandType.AlarmClock); } }
        public int AlarmClockPosXMax
        { get { return monitorCtrlUnit.IconPosXMaximum(CommandType.AlarmClock); } }
        public int AlarmClockPosYMax
        { get { return monitorCtrlUnit.IconPosYMaximum(CommandType.AlarmClock); } }
        public int AlarmClockPosX
        {
            get { return monitorCtrlUnit.GetIconPosX(CurProfile, CommandType.AlarmClock); }
            set
            {
                monitorCtrlUnit.SetIconPosX(CurProfile, CommandType.AlarmClock, value);
                CurProfile.Gaming.AlarmClockPX = value;
                OnPropertyChanged("AlarmClockPosX");
            }
        }
        public int AlarmClockPosY
        {
            get { return monitorCtrlUnit.GetIconPosY(CurProfile, CommandType.AlarmClock); }
            set
            {
                monitorCtrlUnit.SetIconPosY(CurProfile, CommandType.AlarmClock, value);
                CurProfile.Gaming.AlarmClockPY = value;
                OnPropertyChanged("AlarmClockPosY");
            }
        }

        public bool AudioEnable
        {
            get { return audioEnable; }
            set
            {
                audioEnable = value;
                OnPropertyChanged("AudioEnable");
            }
        }
        public int StandardBtnHeight
        {
            get { return standardBtnHeight; }
            set
            {
                standardBtnHeight = value;
                OnPropertyChanged("StandardBtnHeight");
            }
        }
        public bool HDRVisible
        {
            get { return hdrVisible; }
            set
            {
                hdrVisible = value;
                OnPropertyChanged("HDRVisible");
            }
        }
        public bool PIPEnabled
        {
            get { return pipEnabled; }
            set
            {
                pipEnabled = value;
                OnPropertyChanged("PIPEnabled");
            }
        }
        public bool PBPEnabled
        {
            get { return pbpEnabled; }
            set
            {
                pbpEnabled = value;
                OnPropertyChanged("PBPEnabled");
            }
        }
        /// <summary>
        /// This has no backing field; both directions go through monitorCtrlUnit. If the unit's
        /// value changes by another route, bindings are not told unless something raises
        /// "FreeSyncEnabled".
        /// </summary>
        public bool FreeSyncEnabled
        {
            get { return monitorCtrlUnit.GetFreeSyncEnabled();}
            set
            {
                monitorCtrlUnit.SetFreeSyncEnabled(value);
                OnPropertyChanged("FreeSyncEnabled");
            }
        }
        public bool DisableWithUser
        {
            get { return disableWithUser; }
            set
            {
                disableWithUser = value;
                OnPropertyChanged("DisableWithUser");
            }
        }
        public string CrosshairBtnText
        {
            get { return crosshairBtnText; }
            set
            {
                crosshairBtnText = value;
                OnPropertyChanged("CrosshairBtnText");
            }
        }
        public int TransparencyValue
        {
            get { return transparencyValue; }
            set
            {
                transparencyValue = value;
                OnPropertyChanged("TransparencyValue");
            }
        }
        public string OSDTimeOut_Value
        {
            get { return _osdtimeOut_value; }
            set
            {
                _osdtimeOut_value = value;
                OnPropertyChanged("OSDTimeOut_Value");
            }
        }
        public string InputSourceName
        {
            get { return inputSourceName; }
            set
            {
                inputSourceName = value;
                OnPropertyChanged("InputSourceName");
            }
        }
        public string AudioSourceName
        {
            get { return audioSourceName; }
            set
            {
                audioSourceName = value;
                OnPropertyChanged("AudioSourceName");
            }
        }
        public string ColorTemperatureName
        {
            get { return colorTemperatureName; }
            set
            {
                colorTemperatureName = value;
                OnPropertyChanged("ColorTemperatureName");
            }
        }
        public string NightVisionName
        {
            get { return nightVisionName; }
            set
            {
                nightVisionName = value;
                OnPropertyChanged("NightVisionName");
            }
        }
        public string ResponseTimeName
        {
            get { return responseTimeName; }
            set
            {
                responseTimeName = value;
                OnPropertyChanged("ResponseTimeName");
            }
        }
        public string ImageEnhancementName
        {
            get { return imageEnhancementName; }
            set
            {
                imageEnhancementName = value;
                OnPropertyChanged("ImageEnhancementName");
            }
        }
        public string ScreenSizeName
        {
            get { return screenSizeName; }
            set
            {
                screenSizeName = value;
                OnPropertyChanged("ScreenSizeName");
            }
        }
        public string AlarmClock_Value
        {
            get { return _alarmclock_value; }
            set
            {
                _alarmclock_value = value;
                OnPropertyChanged("AlarmClock_Value");
            }
        }



        /// <summary>
        /// This is get-only and returns the same list instance every time. Its five entries are
        /// fixed literals rather than LanguageProvider lookups, so they do not follow the UI
        /// language.
        /// </summary>
        public List<string> NightvisionList
        {
            get
            {
                return nightvisionList;
            }
        }
        public List<string> ContrastEnhanceList
        {
            get
            {
                return contrastEnhanceList;
            }
        }
        /// <summary>
        /// Only replacing the whole list raises "ResponseTimeList". Adding to or removing from the
        /// current List&lt;string&gt; in place raises nothing, because List&lt;T&gt; has no change
        /// notification.
        /// </summary>
        public List<string> ResponseTimeList
        {
            get
            {
                return responseTimeList;
            }
            set
            {
                responseTimeList = value;
                OnPropertyChanged("ResponseTimeList");
            }
        }
        public List<string> ScreenSizeList
        {
            get
            {
                return screenSizeList;
            }
            set
            {
                screenSizeList = value;
                OnPropertyChanged("ScreenSizeList");
            }
        }
        public List<string> AspectRatioList
        {
            get
            {
                return aspectRatioList;
            }
            set
            {
                aspectRatioList = value;
                OnPropertyChanged("AspectRatioList");
            }
        }

        public List<string> OSDShowLocList
        {
            get
            {
                return osdShowLocList;
            }
            set
            {
                osdShowLocList = value;
                OnPropertyChanged("OSDShowLocList");
            }
        }
        public List<string> PIPShowLocList
        {
            get
            {
                return pipShowLocList;
            }
            set
            {
                pipShowLocList = value;
                OnPropertyChanged("PIPShowLocList");
            }
        }
        public List<string> InputSourceList
        {
            get
            {
                return inputSourceList;
            }
            set
            {
                inputSourceList = value;
                OnPropertyChanged("InputSourceList");
            }
        }
        /// <summary>
        /// This is an ObservableCollection, unlike the plain lists above. Adding or removing
        /// crosshair buttons updates bound views without replacing the collection.
        /// </summary>
        public ObservableCollection<BaseRadioBtn> CrosshairList
        {
            get
            {
                return crosshairList;
            }
            set
            {
                crosshairList = value;
                OnPropertyChanged("CrosshairList");
            }
        }

        /// <summary>
        /// Every position property reads and writes through this profile. Assigning a new profile
        /// raises only "CurProfile", so bound position values re-read only when their own
        /// notifications are raised.
        /// </summary>
        public ProfileInfo CurProfile
        {
            get
            {
                return curProfile;
            }
            set
            {
                curProfile = value;
                OnPropertyChanged("CurProfile");
            }
        }
        /// <summary>
        /// This is a separate List&lt;BaseRadioBtn&gt; from CrosshairList. It starts null, because
        /// its backing field has no initializer.
        /// </summary>
        public List<BaseRadioBtn> Crosshairs
        {
            get
            {
                return crosshairs;
            }
            set
            {
                crosshairs = value;
                OnPropertyChanged("Crosshairs");
            }
        }
        public List<string> PIPSizeList
        {
            get
            {
                return pipSizeList;
            }
            set
            {
                pipSizeList = value;
                OnPropertyChanged("PIPSizeList");
            }
        }

        #endregion property define

        #region CONST
        int BaseColorValue = 1000;
        int BaseTimerValue = 100;
        int ModeCount = 8;
        int GamingModeCount = 4;
        #endregion

        private bool onPositionSetting;
        public int PreScreenAssistancePosX;
        public int PreScreenAssistancePosY;
        public int PreRefreshRatePosX;
        public int PreRefreshRatePosY;
        public int PreAlarmClockPosX;
        public int PreAlarmClockPosY;
        /// <summary>
        /// This text is the value FreeSyncText returns until something assigns it.
        /// </summary>
        private string freesyncText = "Adaptive Sync";

        private int standardBtnHeight = 63;

        private bool audioEnable;
        private bool hdrVisible;
        /// <summary>
        /// PIP and PBP start enabled. HDR, audio and DisableWithUser start false by default.
        /// </summary>
        private bool pipEnabled = true;
        private bool pbpEnabled = true;
        private bool disableWithUser;

        private int transparencyValue;

        /// <summary>
        /// The label is resolved once, at construction, through LanguageProvider. A later language
        /// change does not alter it unless CrosshairBtnText is set again.
        /// </summary>
        private string crosshairBtnText = LanguageProvider.FindString(LanguageProvider.ResourceType.Start); 

        private string _osdtimeOut_value;

        private string inputSourceName;
        private string audioSourceName;
        private string colorTemperatureName;
        private string nightVisionName;
        private string responseTimeName;
        private string imageEnhancementName;
        private string screenSizeName;

        private string _alarmclock_value;


        private ProfileInfo curProfile;

        /// <summary>
        /// Index order matters to anything that maps a selected index to a value. "OFF" is index 0
        /// and "A.I." is index 4.
        /// </summary>
        private List<string> nightvisionList =
            new List<string>() {
                    "OFF", "Normal" ,"Strong", "Strongest", "A.I."
                };
        /// <summary>
        /// All five entries are looked up from LanguageProvider when the view model is created, so
        /// the text is fixed in that moment's language.
        /// </summary>
        private List<string> contrastEnhanceList =
            new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.OFF),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Weak),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Medium),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Strong),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Strongest),
                };
        private List<string> responseTimeList =
             new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Normal),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Fast),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Fastest)
                };

        
        /// <summary>
        /// The 34 list has five entries and the 32 list four; the 32 list drops "21:9". Index 3
        /// therefore means "21:9" in screenSize34List but "1:1" in screenSize32List. In both lists,
        /// index 0 is the localized Auto entry.
        /// </summary>
        private List<string> screenSize34List =
            new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Auto),
                    "4:3",
                    "16:9",
                    "21:9",
                    "1:1"
                };
        private List<string> screenSize32List = new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.Auto),
                    "4:3",
                    "16:9",
                    "1:1"
                };
        /// <summary>
        /// This default list mixes diagonal sizes with ratios. Index 0 is "19\"" and index 3 is
        /// "16:9". It can be replaced through the ScreenSizeList setter.
        /// </summary>
        private List<string> screenSizeList =
          new List<string>() {
                    "19\"",
                    "24\"",
                    "4:3",
                    "16:9"
                };
        /// <summary>
        /// Gives the position of each ratio string in aspectRatioList: "16:9" is 0 and "4:3" is 1.
        /// Both collections must keep the same order for text and index to agree.
        /// </summary>
        private Dictionary<string, int> AspectRatioDictionary = new Dictionary<string, int>() {
            { "16:9", 0 },
            { "4:3", 1 },
        };
        private List<string> aspectRatioList = new List<string>() {
                    "16:9",
                    "4:3"
                };
        /// <summary>
        /// The OSD and PIP location lists are separate instances with the same four localized
        /// corners. Replacing one through its setter leaves the other untouched.
        /// </summary>
        private List<string> osdShowLocList = new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.LeftTop),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.RightTop),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.LeftBottom),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.RightBottom),
                };
        private List<string> pipShowLocList = new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.LeftTop),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.RightTop),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.LeftBottom),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.RightBottom),
                };
        /// <summary>
        /// Three localized source names, in the order HDMI1, HDMI2, DisplayPort.
        /// </summary>
        private List<string> inputSourceList =
                new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI1),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.HDMI2),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.DisplayPort) };
        private ObservableCollection<BaseRadioBtn> crosshairList = new ObservableCollection<BaseRadioBtn>();

        private List<string> pipSizeList =
            new List<string>() {
                    LanguageProvider.FindString(LanguageProvider.ResourceType.SmallSize),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.MediumSize),
                    LanguageProvider.FindString(LanguageProvider.ResourceType.LargeSize)
                };

        private List<BaseRadioBtn> crosshairs;

        /// <summary>
        /// This stays null until Init assigns it. Every property that calls monitorCtrlUnit before
        /// then throws NullReferenceException.
        /// </summary>
        MonitorCtrlUnit monitorCtrlUnit;
        ProfileConverter pConvert;
        bool IsApplying;
        DeviceCoordinator deviceCoordinator;
        PageUnit pageUnit;

        OSDCoordinator osdCoordinator;

        ChangeCmdType CurCmdsType;
        CMDs CurCmds;
        ChangeCmdType RemoteCmdsType;
        CMDs RemoteCmds;

        /// <summary>
        /// Local and remote command state each have their own lock object. Work holding the local
        /// lock does not block remote command work, and the reverse holds too.
        /// </summary>
        private object CMDlock = new object();
        private object RemoteCMDlock = new object();
        CMDs preCMD;
        CMDs preRemoteCMD;

        /// <summary>
        /// The previous-command snapshots, preCMD and preRemoteCMD, have their own locks, separate
        /// from the current-command locks above.
        /// </summary>
        private object preCMDLock = new object();
        private object preRemoteCMDLock = new object();

        MonitorDetector monitorDetector;

        /// <summary>
        /// These public events share their names with the MonitorCtrlUnit events that Init
        /// subscribes to, with parallel Remote variants for the remote path.
        /// </summary>
        public event EventHandler OnApplySettingDone;
        public event EventHandler OnGetMonitorStatus;
        public event EventHandler OnOneSettingDone;
        public event EventHandler OnHotkeySwitchMode;
        public event EventHandler OnHotkeyCrosshair;
        public event EventHandler OnCheckMonitorStatus;
        public event EventHandler OnCheckInputSource;
        public event EventHandler OnSendAdaptiveSync;
        public event EventHandler OnCheckFreeSycnStatus;
        public event EventHandler OnRemoteApplySettingDone;
        public event EventHandler OnRemoteCheckMonitorStatus;
        public event EventHandler OnRemoteCheckInputSource;
        public event EventHandler OnRemoteSendAdaptiveSync;
        public event EventHandler OnRemoteCheckFreeSyncStatus;
        public event EventHandler OnCommandSent;
        public event EventHandler OnDisplayFrequencyChange;
        public event EventHandler OnAfterCheckingProfileSetting;
        public event EventHandler OnAfterCheckingCommandSetting;
        public event EventHandler OnRemoteAfterCheckingProfileSetting;
        public event EventHandler OnRemoteAfterCheckingCommandSetting;


        /// <summary>
        /// EditorHandle is fetched at field initialization and pEditor in the constructor. Both
        /// come from ProfileEditor.GetInstance().
        /// </summary>
        ProfileEditor EditorHandle = ProfileEditor.GetInstance();
        protected ProfileEditor pEditor;


        /// <summary>
        /// Only the device coordinator, monitor detector and profile editor are fetched here. Event
        /// wiring and the remaining singletons wait for Init.
        /// </summary>
        public PageCtrlViewModel()
        {
            deviceCoordinator = DeviceCoordinator.GetInstance();
            monitorDetector = MonitorDetector.GetInstance();
            pEditor = ProfileEditor.GetInstance();
        }

        /// <summary>
        /// These four events use custom delegate types. The relay handlers below raise them after a
        /// null check, so with no subscriber the notification is dropped.
        /// </summary>
        public event dlg_OneKeyChecking OnOneKeyChecking;
        public event Remote_OnRemote OnRemote;
        public event dlg_OnHotkeySendCMD OnHotkeySendCMD;
        public event dlg_OnDeviceDetect OnDeviceDetect;

        /// <summary>
        /// Each call adds a fresh set of handlers, because += does not check for an existing
        /// subscription. Calling Init twice makes every handler run twice per event.
        /// monitorCtrlUnit is assigned before it is subscribed to.
        /// </summary>
        public void Init()
        {
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            monitorCtrlUnit.OnApplySettingDone += new System.EventHandler(monitorCtrlUnit_OnApplySettingDone);
            monitorCtrlUnit.OnGetMonitorStatus += new System.EventHandler(monitorCtrlUnit_OnGetMonitorStatus);
            monitorCtrlUnit.OnOneSettingDone += new System.EventHandler(monitorCtrlUnit_OnOneSettingDone);
            monitorCtrlUnit.OnCheckMonitorStatus += new System.EventHandler(monitorCtrlUnit_OnCheckMonitorStatus);
            monitorCtrlUnit.OnCheckInputSource += new System.EventHandler(monitorCtrlUnit_OnCheckInputSource);
            monitorCtrlUnit.OnSendAdaptiveSync += new System.EventHandler(monitorCtrlUnit_OnSendAdaptiveSync);
            monitorCtrlUnit.OnCheckFreeSyncStatus += new System.EventHandler(monitorCtrlUnit_OnCheckFreeSyncStatus);
            monitorCtrlUnit.OnRemoteApplySettingDone += new System.EventHandler(monitorCtrlUnit_OnRemoteApplySettingDone);
            monitorCtrlUnit.OnRemoteCheckInputSource += new System.EventHandler(monitorCtrlUnit_OnRemoteCheckInputSource);
            monitorCtrlUnit.OnRemoteCheckMonitorStatus += new System.EventHandler(monitorCtrlUnit_OnRemoteCheckMonitorStatus);
            monitorCtrlUnit.OnRemoteSendAdaptiveSync += new System.EventHandler(monitorCtrlUnit_OnRemoteSendAdaptiveSync);
            monitorCtrlUnit.OnRemoteCheckFreeSyncStatus += new System.EventHandler(monitorCtrlUnit_OnRemoteCheckFreeSyncStatus);
            monitorCtrlUnit.OnRemote += new MonitorCtrlUnit.Remote_OnRemote(monitorCtrlUnit_OnRemote);
            monitorCtrlUnit.OnCommandSent += new System.EventHandler(monitorCtrlUnit_OnCommandSent);
            monitorCtrlUnit.OnAfterCheckingCommandSetting += new System.EventHandler(monitorCtrlUnit_OnAfterCheckingCommandSetting);
            monitorCtrlUnit.OnAfterCheckingProfileSetting += new System.EventHandler(monitorCtrlUnit_OnAfterCheckingProfileSetting);
            monitorCtrlUnit.OnRemoteAfterCheckingCommandSetting += new System.EventHandler(monitorCtrlUnit_OnRemoteAfterCheckingCommandSetting);
            monitorCtrlUnit.OnRemoteAfterCheckingProfileSetting += new System.EventHandler(monitorCtrlUnit_OnRemoteAfterCheckingProfileSetting);
            monitorCtrlUnit.OnCheckAudioDipslayStatus += new System.EventHandler(monitorCtrlUnit_OnCheckAudioDipslayStatus);
            monitorCtrlUnit.OnMacroKeySetPIPPBPMode += new System.EventHandler(MonitorCtrlUnit_OnMacroKeySetPIPPBPMode);
            monitorCtrlUnit.OnOneKeyChecking += new MonitorCtrlUnit.dlg_OneKeyChecking(MonitorCtrlUnit_OnOneKeyChecking);
            monitorCtrlUnit.OnHotkeySendCMD += new MonitorCtrlUnit.dlg_OnHotkeySendCMD(MonitorCtrlUnit_OnHotkeySendCMD);
            monitorCtrlUnit.OnDisplayFrequencyChange += new EventHandler(monitorCtrlUnit_OnDisplayFrequencyChange);
            // ProfileConverter is fetched here rather than in the constructor, alongside the other
            // event sources.
            pConvert = ProfileConverter.GetInstance();
            pConvert.OnConvertDone += new System.EventHandler(pConvert_OnConvertDone);
            monitorDetector.OnDetected += new MonitorDetector.dlg_Detected(MonitorDetector_OnDetected);

            // UpdateUI runs last, after every singleton field of this class has been assigned.
            pageUnit = PageUnit.GetInstance();
            osdCoordinator = OSDCoordinator.GetInstance();

            UpdateUI();
        }



        /// <summary>
        /// Builds the full command list from CurProfile for the current model and UART version,
        /// then keeps the commands whose type matches the hotkey. If none match, the handler does
        /// nothing. For example, a matching command holding 2 with hotkey value 5 gives
        /// ChangePreCMD((int)type, 2), sets the command to 5, then raises OnHotkeySendCMD(type, 5).
        /// </summary>
        private void MonitorCtrlUnit_OnHotkeySendCMD(CommandType type, int value)
        {
            // BuildAllCMD runs once here. Each later First() re-runs only the Where filter over
            // that result. Because the filter tests CmdType, not CmdValue, every First() call
            // returns the same command object.
            var tmpCmd = CurProfile.BuildAllCMD((ModelType)deviceCoordinator.GetCurrentModel(),deviceCoordinator.GetUARTVersion()).Where(c => c.CmdType == type);
            if(tmpCmd!=null && tmpCmd.Count() != 0)
            {
                // The old value is recorded before it is overwritten. Swapping these two lines
                // would store the hotkey value as the previous one.
                ChangePreCMD((int)tmpCmd.First().CmdType, tmpCmd.First().CmdValue);
                tmpCmd.First().CmdValue = value;
                if (OnHotkeySendCMD != null)
                {
                    // The event carries the value just written, not the previous one recorded by
                    // ChangePreCMD.
                    OnHotkeySendCMD(tmpCmd.First().CmdType, tmpCmd.First().CmdValue);
                }
            }
        }

        /// <summary>
        /// Passes the detector's result straight on to OnDeviceDetect subscribers.
        /// </summary>
        private void MonitorDetector_OnDetected(bool isDetected)
        {
            if (OnDeviceDetect != null)
            {
                OnDeviceDetect(isDetected);
            }
        }

        /// <summary>
        /// Relays the one-key check state unchanged to this view model's subscribers.
        /// </summary>
        private void MonitorCtrlUnit_OnOneKeyChecking(bool isDone)
        {
            if(OnOneKeyChecking!=null)
            {
                OnOneKeyChecking(isDone);
            }
        }

        /// <summary>
        /// The sender must be a List&lt;BaseCmd&gt;; any other sender type throws
        /// InvalidCastException at the cast. A Source command updates the profile and the unit's
        /// input-source status. An HDR command updates only the profile. If a type appears more
        /// than once, the last occurrence wins.
        /// </summary>
        private void MonitorCtrlUnit_OnMacroKeySetPIPPBPMode(object sender, EventArgs e)
        {
            List<BaseCmd> cmdList = (List<BaseCmd>)sender;
            foreach(var c in cmdList)
            {
                if(c.CmdType == CommandType.Source)
                {
                    CurProfile.Global.InputSource.CmdValue = c.CmdValue;
                    monitorCtrlUnit.SetInputSourceStatus(c.CmdValue);
                }
                if(c.CmdType == CommandType.HDR)
                {
                    CurProfile.HDRStatus.CmdValue = c.CmdValue;
                }
            }
            // Only the two GamingMonitor27_A variants listed here take the HDR path; every other
            // model goes straight to AudioAndDisplayEnable.
            ModelType mType= (ModelType)deviceCoordinator.GetCurrentModel();
            if(mType == ModelType.GamingMonitor27_A ||
                mType == ModelType.GamingMonitor27_A_G)
            {
                // The HDR behaviour is applied from the profile value just copied from the macro
                // list, before PIP/PBP is adjusted. For example, the list [Source=2, HDR=1] on
                // GamingMonitor27_A gives InputSource 2, HDRStatus 1, UpdateBehavior(HDR, 1), then
                // PIPPBPOff 0.
                UpdateBehavior(CurProfile.HDRStatus.CmdType, CurProfile.HDRStatus.CmdValue);
                if (CurProfile.HDRStatus.CmdValue == 1) //HDR on
                {
                    // With HDR on (1), the profile's PIPPBPOff value is forced to 0 before the
                    // audio and display state is refreshed.
                    CurProfile.PIPPBP.PIPPBPOff.CmdValue = 0;
                    AudioAndDisplayEnable();
                }
                else
                {
                    // All three paths end in AudioAndDisplayEnable, so the audio and display state
                    // is refreshed after every macro-key change.
                    AudioAndDisplayEnable();
                }
            }
            else
            {
                AudioAndDisplayEnable();
            }
        }
    }
}
