/*
 * Each class here is one group of a profile's settings, and each BaseCmd property holds the
 * monitor command for one setting, made by SettingGroup.Cmd from its CommandType.
 * SettingGroup.Commands gathers a group's BaseCmd properties by reflection.
 * ProfileInfo.BuildAllCMD joins the groups and drops every command typed None. ProfileConverter
 * writes read-back values into the profile by matching CommandType, never by property name.
 * Properties of other types, such as GamingSetting's ints, are outside Commands but are still
 * written to JSON with the profile.
 */
using MonitorControlLibrary;

namespace GamingMonitor.TabPage.Profile.Info
{
    /// <summary>
    /// Picture settings of a profile. A setting that the OSD rules know carries the command they
    /// name it by (ColorTemperature, ZeroLatency, AntiMotionBlur), so their rules reach it.
    /// </summary>
    public class ImageSetting : SettingGroup
    {
        /// <summary>
        /// Each initializer makes a new BaseCmd for each instance, so two profiles never share a
        /// command object. When ProfileEditor loads a profile, its ObjectCreationHandling.Replace
        /// setting swaps these objects for the stored ones.
        /// </summary>
        public BaseCmd Brightness { get; set; } = Cmd(CommandType.Brightness);
        public BaseCmd Contrast { get; set; } = Cmd(CommandType.Contrast);
        public BaseCmd Sharpness { get; set; } = Cmd(CommandType.Sharpness);
        /// <summary>
        /// The command type, not the property's spelling, is what BuildAllCMD, ProfileConverter and
        /// the rules match on. Renaming the property would change only the JSON key of stored
        /// profiles.
        /// </summary>
        public BaseCmd ColorTemperauter { get; set; } = Cmd(CommandType.ColorTemperature);
        public BaseCmd ColorAll { get; set; } = Cmd(CommandType.Color);
        /// <summary>
        /// The red, green and blue values are commands of their own, apart from ColorAll.
        /// </summary>
        public BaseCmd ColorR { get; set; } = Cmd(CommandType.ColorR_Value);
        public BaseCmd ColorG { get; set; } = Cmd(CommandType.ColorG_Value);
        public BaseCmd ColorB { get; set; } = Cmd(CommandType.ColorB_Value);
        public BaseCmd Gamma { get; set; } = Cmd(CommandType.Gamma);
        public BaseCmd GrayLevel { get; set; } = Cmd(CommandType.GrayLevel);
        public BaseCmd Saturation_RGB { get; set; } = Cmd(CommandType.SaturationRGB);
        public BaseCmd Saturation_CMY { get; set; } = Cmd(CommandType.SaturationCMY);
        public BaseCmd Hue_RGB { get; set; } = Cmd(CommandType.HueRGB);
        public BaseCmd Hue_CMY { get; set; } = Cmd(CommandType.HueCMY);
        public BaseCmd LowBlueLight { get; set; } = Cmd(CommandType.LowBlueLight);
        public BaseCmd LocalDimming { get; set; } = Cmd(CommandType.LocalDimming);
        public BaseCmd ScreenSize { get; set; } = Cmd(CommandType.ScreenSize);
        /// <summary>
        /// BuildAllCMD drops this command below UART version AspectRatio_FW16. If the version is
        /// one lower, it is neither sent nor read back.
        /// </summary>
        public BaseCmd AspectRatio { get; set; } = Cmd(CommandType.AspectRatio);
        public BaseCmd ZoomIn { get; set; } = Cmd(CommandType.ZoomIn);
        public BaseCmd ZoomInLocation { get; set; } = Cmd(CommandType.ZoomInLocation);
    }

    /// <summary>
    /// Gaming settings of a profile, and the positions and times of its on-screen overlays.
    /// </summary>
    public class GamingSetting : SettingGroup
    {
        /// <summary>
        /// This is GameMode, a different command from PerfessionalSetting.Mode (CommandType.Mode),
        /// although both properties are named Mode.
        /// </summary>
        public BaseCmd Mode { get; set; } = Cmd(CommandType.GameMode);
        public BaseCmd ResponseTime { get; set; } = Cmd(CommandType.ResponseTime);
        public BaseCmd AdaptiveSync { get; set; } = Cmd(CommandType.AdaptiveSync);
        public BaseCmd LatencyFree { get; set; } = Cmd(CommandType.ZeroLatency);
        public BaseCmd Nightvision { get; set; } = Cmd(CommandType.Nightvision);
        public BaseCmd BlackEqualizer { get; set; } = Cmd(CommandType.Black_EQ);
        public BaseCmd Crosshair { get; set; } = Cmd(CommandType.Crosshair);
        /// <summary>
        /// The on/off switch is a separate command from Crosshair, so both must be carried for the
        /// overlay to change.
        /// </summary>
        public BaseCmd CrosshairEnable { get; set; } = Cmd(CommandType.CrosshairEnable);
        public BaseCmd ScreenAssistanceColor { get; set; } = Cmd(CommandType.ScreenAssistanceColor);
        public BaseCmd CreatorScreenAssistance { get; set; } = Cmd(CommandType.CreatorScreenAssistance);
        public BaseCmd CreatorScreenAssistanceEnable { get; set; } = Cmd(CommandType.CreatorScreenAssistanceEnable);
        public BaseCmd FPSCounter { get; set; } = Cmd(CommandType.FPSCounter);
        public BaseCmd FPSCounterLoc { get; set; } = Cmd(CommandType.FPS_COUNTER_LOC);
        public BaseCmd GameTimer { get; set; } = Cmd(CommandType.GameTimer);
        public BaseCmd GameTimerCounterLoc { get; set; } = Cmd(CommandType.GameTimerCounterLoc);

        /// <summary>
        /// Holds the name of the picture mode read from the monitor (CommandName); it is no
        /// command of its own.
        /// </summary>
        public BaseCmd HDCR { get; set; } = Cmd(CommandType.None);

        /// <summary>
        /// These ints are not BaseCmd, so Commands skips them. They are kept only in the profile's
        /// JSON and never go out through BuildAllCMD.
        /// </summary>
        public int ScreenAssistancePX { get; set; }
        public int ScreenAssistancePY { get; set; }
        public int ScreenAssistance_RulerUnit { get; set; }
        public int AlarmClockPX { get; set; }
        public int AlarmClockPY { get; set; }
        public int RefreshRatePX { get; set; }
        public int RefreshRatePY { get; set; }
        public int GameTimerEnabled { get; set; }
        public int GameTimerSelectedIndex { get; set; }
        /// <summary>
        /// These are the minutes and seconds of four timer presets, stored as separate ints.
        /// </summary>
        public int GameMinTime1 { get; set; }
        public int GameSecTime1 { get; set; }
        public int GameMinTime2 { get; set; }
        public int GameSecTime2 { get; set; }
        public int GameMinTime3 { get; set; }
        public int GameSecTime3 { get; set; }
        public int GameMinTime4 { get; set; }
        public int GameSecTime4 { get; set; }
    }

    /// <summary>
    /// Professional settings of a profile.
    /// </summary>
    public class PerfessionalSetting : SettingGroup
    {
        public BaseCmd Mode { get; set; } = Cmd(CommandType.Mode);
        /// <summary>
        /// This HDCR carries CommandType.HDCR and is sent. GamingSetting.HDCR has type None, so a
        /// read-back HDCR value reaches only this property.
        /// </summary>
        public BaseCmd HDCR { get; set; } = Cmd(CommandType.HDCR);
        public BaseCmd ImageAntiBlur { get; set; } = Cmd(CommandType.AntiMotionBlur);
        public BaseCmd ContrastEnhance { get; set; } = Cmd(CommandType.ContrastEnhance);
        public BaseCmd EyeCare { get; set; } = Cmd(CommandType.EyeCare);
    }

    /// <summary>
    /// Picture-in-picture and picture-by-picture settings of a profile. Only PIPPBPOff is a monitor
    /// command; the others go to the host, as the pages build them.
    /// </summary>
    public class PIPPBPSetting : SettingGroup
    {
        public BaseCmd PIPPBPOff { get; set; } = Cmd(CommandType.PIPPBPOff);
        /// <summary>
        /// BuildAllCMD filters out every command typed None. This property and the rest down to
        /// DisplaySwitch are therefore never sent and never filled by ProfileConverter.
        /// </summary>
        public BaseCmd PIPSize { get; set; } = Cmd(CommandType.None);
        public BaseCmd PIPLoc { get; set; } = Cmd(CommandType.None);
        public BaseCmd PIPSource { get; set; } = Cmd(CommandType.None);
        public BaseCmd PBPSource { get; set; } = Cmd(CommandType.None);
        public BaseCmd P1Source { get; set; } = Cmd(CommandType.None);
        public BaseCmd P2Source { get; set; } = Cmd(CommandType.None);
        public BaseCmd P3Source { get; set; } = Cmd(CommandType.None);
        public BaseCmd P4Source { get; set; } = Cmd(CommandType.None);
        public BaseCmd AudioSwitch { get; set; } = Cmd(CommandType.None);
        public BaseCmd DisplaySwitch { get; set; } = Cmd(CommandType.None);
    }
}
