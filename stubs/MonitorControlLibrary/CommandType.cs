// Stand-in for the outside MonitorControlLibrary (the monitor's DDC/USB control library), which is
// not to be had. CommandType names every monitor setting the program reads or writes; the values are
// this stand-in's own. 0 is no command (OSDCoordinator stops on it); Input and OsdSetting keep the
// values that the location combo boxes carry as Tags (PageControl.xaml); FreeSync, RefreshRate and HDR,
// as the OSD rule tables name them, are the settings the rule selector calls FreeSyncStatus,
// RefreshRateHz and HDRStatus, so they share their values. The detail pages send some settings under
// other names than the profile keeps them by, so each such pair shares one value too: LIGHT, CONTRAST,
// SHARPNESS, ColorTemperauter, RefleshRate, CROSSHAIR, GAME_TIMER and GAME_TIMER_PLACE take those of
// Brightness, Contrast, Sharpness, ColorTemperature, FPSCounter, Crosshair, GameTimer and
// GameTimerCounterLoc; ZeroLatency and AntiMotionBlur take
// those of LatencyFree and ImageAntiBlur, which the detail pages' toggles carry as Tags; Brightness_Value,
// Constract_Value, Sharpness_Value and Color_Temperatuer, which the gaming page's Restore Defaults sends,
// take those of Brightness, Contrast, Sharpness and ColorTemperature, and ImageEnhencement that of
// ContrastEnhance; CreatorBrightness, CreatorContrast, CreatorSharpness, CreatorGrayLevel,
// CreatorLocalDimming, CreatorLowBlueLight, CreatorContrastEnhance and CreatorScreenSize, which the
// creator page's Restore Defaults sends, take those of Brightness, Contrast, Sharpness, GrayLevel,
// LocalDimming, LowBlueLight, ContrastEnhance and ScreenSize.
namespace MonitorControlLibrary
{
    public enum CommandType
    {
        None = 0, AdaptiveSync = 1, AdaptiveSync_Mode = 2, Adjust_Contrast = 3, AlarmClock = 4, AlarmClockPos = 5,
        AlarmClockPosX = 6, AlarmClockPosY = 7, AMA = 8, AMA_OD = 9, ANTI_MOTION_BLUR = 10, AntiBlur = 11,
        AntiMotionBlur = ImageAntiBlur, AntiMotionBlurMode = 13, Arrow_Down = 14, Arrow_Left = 15, Arrow_Right = 16, Arrow_Up = 17,
        Aspect_Control = 18, AspectRatio = 19, AssistanceColor = 20, Audio = 21, audio_source = 22, Auto_Source_Switch = 23,
        AUTOCONFIG = 24, BFI = 25, Black_EQ = 26, Black_Tuner = 27, BlackLevel = 28, Blacklevel = 29,
        Brightness = 30, Brightness_Value = Brightness, Color = 32, Color_Temperatuer = ColorTemperature, ColorB_Value = 34, ColorG_Value = 35,
        ColorModeValue = 36, ColorR_Value = 37, ColorTemperature = 38, ColorTemperauter = ColorTemperature, Constract_Value = Contrast, CONTRAST = Contrast,
        Contrast = 42, ContrastEnhance = 43, CreateAssistanceSetting = 44, CreatorAlarmClockContent = 45, CreatorBrightness = Brightness, CreatorColorTemperauter = 47,
        CreatorContrast = Contrast, CreatorContrastEnhance = ContrastEnhance, CreatorGrayLevel = GrayLevel, CreatorLocalDimming = LocalDimming, CreatorLowBlueLight = LowBlueLight, CreatorRefreshRate = 53,
        CreatorScreenAssistance = 54, CreatorScreenAssistanceColor = 55, CreatorScreenAssistanceEnable = 56, CreatorScreenAssistanceSizeUnit = 57, CreatorScreenSize = ScreenSize, CreatorSharpness = Sharpness,
        CROSSHAIR = Crosshair, Crosshair = 61, CrosshairEnable = 62, CrossOverAdjust = 63, ctl_pip_hotkey = 64, DCFinalSelect = 65,
        DCR = 66, DisplayportHz = 67, DisplaySwitch = 68, DYNAMIC_CONTROL = 69, DynamicContrast = 70, EcoFriendly = 71,
        ECOfriendlyMode = 72, ENABLE_FREE_SYNC = 73, ENABLE_ZERO_LATENCY = 74, EventInfo = 75, ExtremeLowLatency = 76, EYE_CARE = 77,
        EyeCare = 78, F_W_Version = 79, FALD = 80, FHDScreenSize = 81, FPS = 82, FPS_COUNTER_LOC = 83,
        fps_counter_location = 84, FPSCounter = 85, OsdSetting = 86, Input = 87, FPSCounterPos = 88, FPSCounterPosX = 89,
        FPSCounterPosY = 90, FreeSync = FreeSyncStatus, FreeSyncLevelHz = 92, FreeSyncStatus = 93, FreeSyncSwitch = 94, Frrefrestmode = 95,
        function_HDR = 96, GAME_TIMER = GameTimer, GAME_TIMER_CLOCK_PLACEMENT = 98, GAME_TIMER_PLACE = GameTimerCounterLoc, GAME_TIMER_SET_TIME = 100, GameMode = 101,
        GameTimer = 102, GameTimerCounterLoc = 103, Gaming_AdaptiveSync = 104, Gaming_AlarmClockIconPos = 105, Gaming_RefreshRateOnScreen_Position = 106, Gaming_RefreshRateOnScreen_Switch = 107,
        Gaming_ScreenAssistanceIconPos = 108, GamingOSD_TimeOut = 109, GamingOSD_Transparency = 110, Gamma = 111, GammaMode = 112, GET_BRIGHT_FRAME_MODE = 113,
        GET_CURVE_MODE = 114, GET_HDR_MODE = 115, GET_HYPER_RACE_MODE = 116, Get_LUT_Table = 117, GET_REMOTE_CONTROL = 118, GetScreenAssistant = 119,
        GlobalHDR = 120, GrayLevel = 121, GSync = 122, HDCR = 123, HDCR_SWITCH = 124, HDMI_PictureMode = 125,
        HDR = HDRStatus, HDR_SETTING = 127, HDRStatus = 128, HP_Volume = 129, HueCMY = 130, HueRGB = 131,
        ImageAdjust = 132, ImageAntiBlur = 133, ImageAntiBlurStatus = 134, ImageEnhencement = ContrastEnhance, infoonscrn = 136, input_backlight = 137,
        InputSource = 138, inputsource = 139, Instant_Game_Response = 140, LatencyFree = 141, LIGHT = Brightness, LocalDimming = 143,
        LOW_INPUT_LATENCY = 144, LowBlueLight = 145, LowLightMode = 146, MBAAdjustable = 147, Mode = 148, MPRTMode = 149,
        NightVision = 150, Nightvision = 151, NonGPagingSize = 152, Null = 153, NVIDIAG_Sync = 154, OD = 155,
        ODHUD = 156, OffCrosshair = 157, Overclocking = 158, OVERDRIVE = 159, OverDrive = 160, Overdrive = 161,
        OverscanMode = 162, PbP = 163, picture_aspect_ratio = 164, Picture_Boost = 165, PictureMode = 166, PIPPBP = 167,
        PIPPBPOff = 168, PIPShift = 169, PipStart = 170, QC30_Power = 171, RefleshRate = FPSCounter, RefreshRate = RefreshRateHz,
        RefreshRateHz = 174, RefreshRatePos = 175, RefreshRatePosX = 176, RefreshRatePosY = 177, Response = 178, RESPONSE_TIME = 179,
        ResponseTime = 180, ResponseTimeOutOfRange = 181, RespToOverdrive = 182, RestoreFactory = 183, SaturationCMY = 184, SaturationRGB = 185,
        ScalingSwitch = 186, ScreenAssistance = 187, ScreenAssistanceColor = 188, ScreenAssistancePos = 189, ScreenAssistancePosX = 190, ScreenAssistancePosY = 191,
        ScreenAssistanceRuler = 192, ScreenSize = 193, Selector_Business_Mode = 194, Set144Hz = 195, Set180Hz = 196, Set240Hz = 197,
        SetBFI = 198, SetImageAntiBlur = 199, SetPIP_PBPMode = 200, SetPivotPosition = 201, SetRefreshRateHz = 202, SetupPosition = 203,
        SHARPNESS = Sharpness, Sharpness = 205, Sharpness_Value = Sharpness, Source = 207, Standard_Mode = 208, StretchResolution = 209,
        Super = 210, Timer = 211, TimerText = 212, UFO = 213, ULMB = 214, UltraLowBlue = 215,
        Unkown = 216, usbc_power_delivery = 217, VIVID_COLOR = 218, VRR = 219, VRR_2_1 = 220, VRRFreeSync = 221,
        Z_L_TrueColor = 222, ZeroLatency = LatencyFree, Zoom = 224, ZoomIn = 225, ZoomInLocation = 226, ZoomInState = 227,
    }
}
