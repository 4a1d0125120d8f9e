using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GamingMonitor.TabPage.Profile
{
    /// <summary>
    /// One profile: its name, picture mode and version, and its settings, each a BaseCmd carrying
    /// the command that sets it on the monitor. The pages send a profile through BuildAllCMD.
    /// </summary>
    public class ProfileInfo : SettingGroup
    {
        /// <summary>
        /// The night vision values the 5-way key menu sends, from off (Normal) to A.I. (MostHigh).
        /// </summary>
        public enum NightVisionKeyCmd
        {
            Normal,
            Low,
            Medium,
            High,
            MostHigh,
        }

        public ProfileInfo(PageFactory.ModeType type)
        {
            Type = type;
        }

        public PageFactory.ModeType Type { get; set; }
        public string FileName { get; set; }
        public string Version { get; set; }
        public int PreFix { get; set; }

        public BaseCmd CurMode { get; set; } = Cmd(CommandType.PictureMode);
        public BaseCmd HDRStatus { get; set; } = Cmd(CommandType.HDRStatus);
        public BaseCmd RefreshRateHz { get; set; } = Cmd(CommandType.RefreshRateHz);
        public BaseCmd FreeSyncStatus { get; set; } = Cmd(CommandType.FreeSyncStatus);

        public ImageSetting Image { get; set; } = new ImageSetting();
        public GamingSetting Gaming { get; set; } = new GamingSetting();
        public PerfessionalSetting Perfessional { get; set; } = new PerfessionalSetting();
        public PIPPBPSetting PIPPBP { get; set; } = new PIPPBPSetting();
        public GlobalSetting Global { get; set; } = new GlobalSetting();

        /// <summary>
        /// Entry 0 is the page's "add" tile; the linked applications follow it.
        /// </summary>
        public ObservableCollection<LinkAppInfo> LinkAppList { get; set; } = new ObservableCollection<LinkAppInfo>() { new LinkAppInfo() };

        /// <summary>
        /// The profile's own commands (not copies: a change to one changes the profile) that the
        /// monitor's firmware takes: aspect ratio from UART version 16, FreeSync status and refresh
        /// rate from 17 (DeviceCoordinator.UARTVersionType).
        /// </summary>
        public IEnumerable<BaseCmd> BuildAllCMD(MonitorFactory.ModelType model, int version)
        {
            return Commands().Concat(Image.Commands()).Concat(Gaming.Commands()).Concat(Perfessional.Commands())
                .Concat(PIPPBP.Commands()).Concat(Global.Commands())
                .Where(c => c.CmdType != CommandType.None && IsSupported(c.CmdType, version))
                .ToList();
        }

        public IEnumerable<BaseCmd> BuildAllCMD_Creator(MonitorFactory.ModelType model, int version)
        {
            return BuildAllCMD(model, version);
        }

        public IEnumerable<BaseCmd> BuildSpecialCMD(MonitorFactory.ModelType model, int version)
        {
            return BuildAllCMD(model, version);
        }

        /// <summary>
        /// The commands whose values are read back from the monitor into the profile.
        /// </summary>
        public IEnumerable<BaseCmd> BuildGetCommand(MonitorFactory.ModelType model, int version)
        {
            return BuildAllCMD(model, version);
        }

        public IEnumerable<BaseCmd> BuildScreenAssistancePositionCMD(int x, int y)
        {
            return BuildPositionCMD(CommandType.ScreenAssistancePosX, CommandType.ScreenAssistancePosY, x, y);
        }

        public IEnumerable<BaseCmd> BuildAlarmClockPositionCMD(int x, int y)
        {
            return BuildPositionCMD(CommandType.AlarmClockPosX, CommandType.AlarmClockPosY, x, y);
        }

        public IEnumerable<BaseCmd> BuildRefreshRatePositionCMD(int x, int y)
        {
            return BuildPositionCMD(CommandType.RefreshRatePosX, CommandType.RefreshRatePosY, x, y);
        }

        private static bool IsSupported(CommandType type, int version)
        {
            switch (type)
            {
                case CommandType.AspectRatio:
                    return version >= (int)DeviceCoordinator.UARTVersionType.AspectRatio_FW16;
                case CommandType.FreeSyncStatus:
                case CommandType.RefreshRateHz:
                    return version >= (int)DeviceCoordinator.UARTVersionType.FreeSyncStatus_RefreshRate_FW17;
                default:
                    return true;
            }
        }

        /// <summary>
        /// An overlay position goes out as eight values, the four decimal digits of X and then of
        /// Y (a panel is at most 3440 pixels wide), which the overlay frames of the pages take one
        /// by one.
        /// </summary>
        private static List<BaseCmd> BuildPositionCMD(CommandType typeX, CommandType typeY, int x, int y)
        {
            var cmds = new List<BaseCmd>();
            foreach (int divisor in new[] { 1000, 100, 10, 1 })
            {
                cmds.Add(new BaseCmd() { CmdType = typeX, CmdValue = x / divisor % 10 });
            }
            foreach (int divisor in new[] { 1000, 100, 10, 1 })
            {
                cmds.Add(new BaseCmd() { CmdType = typeY, CmdValue = y / divisor % 10 });
            }
            return cmds;
        }
    }
}
