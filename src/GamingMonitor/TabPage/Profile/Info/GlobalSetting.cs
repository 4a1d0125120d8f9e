using MonitorControlLibrary;

namespace GamingMonitor.TabPage.Profile.Info
{
    /// <summary>
    /// The monitor-wide settings a profile carries: OSD time-out and transparency, input source,
    /// audio, ECO mode and the four 5-way key directions.
    /// </summary>
    public class GlobalSetting : SettingGroup
    {
        /// <summary>
        /// What a 5-way key direction opens; the value is the index of the page's combo box.
        /// </summary>
        public enum FiveWayHotkeyCmd
        {
            Brightness,
            DisplayMode,
            GameModeOff,
            InputSource,
        }

        public enum AudioCmd
        {
            Digital,
            Analog,
        }

        /// <summary>
        /// The monitor's input source values, as the quick-setting page reads and sends them.
        /// </summary>
        public enum InputSourceCmd
        {
            HDMI1,
            HDMI2,
            DP,
            Type_C,
        }

        public enum GlobalHDR
        {
            OFF,
        }

        public BaseCmd OSDTimerOut { get; set; } = Cmd(CommandType.GamingOSD_TimeOut);
        public BaseCmd Transparency { get; set; } = Cmd(CommandType.GamingOSD_Transparency);
        public BaseCmd InputSource { get; set; } = Cmd(CommandType.InputSource);
        public BaseCmd AudioSelect { get; set; } = Cmd(CommandType.Audio);
        public BaseCmd ECOFriendly { get; set; } = Cmd(CommandType.ECOfriendlyMode);
        public BaseCmd FiveWayHotkeyUp { get; set; } = Cmd(CommandType.Arrow_Up);
        public BaseCmd FiveWayHotkeyDown { get; set; } = Cmd(CommandType.Arrow_Down);
        public BaseCmd FiveWayHotkeyLeft { get; set; } = Cmd(CommandType.Arrow_Left);
        public BaseCmd FiveWayHotkeyRight { get; set; } = Cmd(CommandType.Arrow_Right);
    }
}
