/*
 * Supplies per-model screen-overlay data for three icon commands. It records which models and OSD
 * versions support them, the starting position of the ScreenAssistance icon, and a table of
 * maximum X/Y values per command. IsSupported checks that a model is in ModelIconPosDictionary and
 * that the given version meets the model's minimum. IsCommandSupported adds a check that the
 * command is in the model's list. GetIconPositionList builds a fresh IconPosition per listed
 * command but fills coordinates only for ScreenAssistance, using ScreenAssistanceMidPosX/Y. Both
 * static dictionaries are built once, when the type is first used, and hold the same twenty-two
 * models.
 */
using System;
using System.Collections.Generic;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;

namespace GamingMonitor.Monitor.IconOnScreen
{
    /// <summary>
    /// 螢幕小功能
    /// 置中與覺醒模式
    /// 依產品型號預定不同初始化的位置
    /// </summary>
    internal class IconPositionFactory
    {
        //更新OSD指令集版本
        private const int MPG341CQRSupportVersion = 9;
        #region 寬/高像素
        // WQHD解析度
        private const int WQHDWidth = 3440;
        /// <summary>
        /// Together with WQHDWidth, this is used only for MPG341CQR and MPG341CQRDEFV2 in the
        /// ScreenAssistance mid-position formulas.
        /// </summary>
        private const int WQHDHeight = 1440;
        // QHD解析度
        private const int QHDWidth = 2560;
        /// <summary>
        /// The QHD size drives the MAG341 group in both mid-position formulas. It also covers
        /// MAG342CQR, but for X only.
        /// </summary>
        private const int QHDHeight = 1440;
        // WFHD解析度
        private const int WFHDWidth = 2560;
        private const int WFHDHeight = 1080;
        // FHD解析度
        private const int FHDWidth = 1920;
        /// <summary>
        /// The FHD size is the fallback. Any model not matched by an earlier case in
        /// ScreenAssistanceMidPosX or ScreenAssistanceMidPosY is positioned from these values.
        /// </summary>
        private const int FHDHeight = 1080;
        // 中間準心像素大小
        private const int ScreenAssistanceWidth = 96;
        /// <summary>
        /// Half of this size is subtracted from half the screen size, so the icon box is centered
        /// rather than its corner. For example, 1920/2 - 96/2 = 912 before any per-model offset.
        /// </summary>
        private const int ScreenAssistanceHeight = 108;
        // 提示計時像素大小
        private const int AlarmClockWidth = 204;
        private const int AlarmClockHeight = 90;
        // 刷新率
        private const int RefreshRateWidth = 96;
        private const int RefreshRateHeight = 72;
        #endregion
        private const int posLevel = 36;

        /// <summary>
        /// 支援清單
        /// </summary>
        private static Dictionary<ModelType, SupportPosInfo> ModelIconPosDictionary = new Dictionary<ModelType, SupportPosInfo>
        {
            // FHD
            {
                ModelType.MAG272CQR,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG271CQR,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // WQHD
            {
                ModelType.MPG341CQR,
                new SupportPosInfo(
                    MPG341CQRSupportVersion,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // WQHD
            {
                ModelType.MPG341CQRDEFV2,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG272QRDEF,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // QHD
            {
                ModelType.MAG341CQRV3,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // QHD
            {
                ModelType.MAG341CQV3,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG321CURV,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // QHD
            {
                ModelType.MAG341CQV2,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // QHD
            {
                ModelType.MAG341CQ,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG272C,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // QHD
            {
                ModelType.MAG341CQRV2,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG251RDEF2,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG322QR,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MPG341CQRL,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG251RDEF,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MPG301CRDEF,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // QHD
            {
                ModelType.MAG342CQR,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG272CQRDEF,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG271CQRV2,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // FHD
            {
                ModelType.MAG271QXDEF,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
            // Gen4
            // FHD
            {
                ModelType.MPG271CR_SA,
                new SupportPosInfo(
                    0,
                    new List<CommandType>()
                    {
                        CommandType.ScreenAssistance, CommandType.AlarmClock , CommandType.RefreshRate
                })
            },
        };

        /// <summary>
        /// Holds maximum X/Y values per command for each model. The keys are the same twenty-two
        /// models as ModelIconPosDictionary, and each list is in the same command order. A model
        /// added to only one dictionary would pass IsSupported while GetPosMaximumList returns null
        /// for it, or the reverse. In these collection initializers a repeated key throws during
        /// type initialization, which makes every member of the class fail.
        /// </summary>
        private static Dictionary<ModelType, List<PositionInfo>> PosMaximumDictionary = new Dictionary<ModelType, List<PositionInfo>>
        {
            {
                ModelType.MAG272CQR,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MAG271CQR,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MAG272QRDEF,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MPG341CQR,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,3344, 1350),
                    new PositionInfo( CommandType.AlarmClock , 3236, 1350),
                    new PositionInfo( CommandType.RefreshRate , 3308, 1350),
                }
            },
            {
                ModelType.MPG341CQRDEFV2,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,3344, 1344),
                    new PositionInfo( CommandType.AlarmClock , 89, 36),
                    new PositionInfo( CommandType.RefreshRate , 92, 37),
                }
            },
            {
                ModelType.MAG341CQV3,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,2464, 1344),
                    new PositionInfo( CommandType.AlarmClock , 65, 37),
                    new PositionInfo( CommandType.RefreshRate , 68, 38),
                }
            },
            {
                ModelType.MAG341CQRV3,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,2464, 1344),
                    new PositionInfo( CommandType.AlarmClock , 65, 37),
                    new PositionInfo( CommandType.RefreshRate , 68, 38),
                }
            },
            {
                ModelType.MAG321CURV,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MAG341CQV2,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,2464, 1344),
                    new PositionInfo( CommandType.AlarmClock , 65, 37),
                    new PositionInfo( CommandType.RefreshRate , 68, 38),
                }
            },
            {
                ModelType.MAG341CQ,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,2464, 1344),
                    new PositionInfo( CommandType.AlarmClock , 65, 37),
                    new PositionInfo( CommandType.RefreshRate , 68, 38),
                }
            },
            {
                ModelType.MAG272C,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MAG341CQRV2,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,2464, 1344),
                    new PositionInfo( CommandType.AlarmClock , 65, 37),
                    new PositionInfo( CommandType.RefreshRate , 68, 38),
                }
            },
            {
                ModelType.MAG251RDEF2,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MAG322QR,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MPG341CQRL,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 990),
                    new PositionInfo( CommandType.AlarmClock , 1716, 990),
                    new PositionInfo( CommandType.RefreshRate , 1788, 990),
                }
            },
            {
                ModelType.MAG251RDEF,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MPG301CRDEF,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 990),
                    new PositionInfo( CommandType.AlarmClock , 1716, 990),
                    new PositionInfo( CommandType.RefreshRate , 1788, 990),
                }
            },
            {
                ModelType.MAG272CQRDEF,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MAG271CQRV2,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MAG342CQR,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,2464, 984),
                    new PositionInfo( CommandType.AlarmClock , 65, 27),
                    new PositionInfo( CommandType.RefreshRate , 68, 28),
                }
            },
            {
                ModelType.MAG271QXDEF,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
            {
                ModelType.MPG271CR_SA,
                new List<PositionInfo>()
                {
                    new PositionInfo( CommandType.ScreenAssistance ,1824, 984),
                    new PositionInfo( CommandType.AlarmClock , 47, 27),
                    new PositionInfo( CommandType.RefreshRate , 50, 28),
                }
            },
        };
        /// <summary>
        /// 支援版號
        /// </summary>
        /// <param name="model">機種型號</param>
        /// <param name="version">OSD版本</param>
        public static bool IsSupported(ModelType model, int version)
        {
            // A model absent from ModelIconPosDictionary is unsupported at every version.
            if (ModelIconPosDictionary.ContainsKey(model))
            {
                // Version is a minimum. MPG341CQR needs version 9 or higher, so version 8 returns
                // false. Every other entry has 0 and passes for any version of 0 or more.
                if (ModelIconPosDictionary[model].Version <= version)
                    return true;
            }
            // Reached both for unlisted models and for listed models whose minimum version is
            // above the given one.
            return false;
        }
        /// <summary>
        /// 支援指令
        /// </summary>
        /// <param name="model">機種型號</param>
        /// <param name="version">OSD版本</param>
        /// <param name="cmdtype">指令集</param>
        public static bool IsCommandSupported(ModelType model, CommandType cmdtype, int version)
        {
            // The && short-circuits, so the dictionary indexer runs only after IsSupported has
            // confirmed the key exists. Indexing first would throw KeyNotFoundException for
            // unlisted models. Every listed model names all three commands, so this result differs
            // from IsSupported only for a command outside those three.
            return IsSupported(model, version) && ModelIconPosDictionary[model].PosType.Contains(cmdtype);
        }
        /// <summary>
        /// 依機種回覆支援清單
        /// </summary>
        /// <param name="model">型號</param>
        public static List<IconPosition> GetIconPositionList(ModelType model)
        {
            // An unlisted model yields null rather than an empty list, so callers must test for
            // null before iterating.
            if (ModelIconPosDictionary.ContainsKey(model))
            {
                // A new list and new IconPosition objects are built on every call. Callers can
                // change them without affecting later results or the dictionary.
                List<IconPosition> posList = new List<IconPosition>();
                // The output order follows PosType, which is ScreenAssistance, AlarmClock,
                // RefreshRate for every listed model. Each IconPosition therefore sits at the same
                // index as its command in PosType.
                foreach (CommandType type in ModelIconPosDictionary[model].PosType)
                {
                    IconPosition iconPos = new IconPosition(type);
                    // Only ScreenAssistance gets a computed starting point. AlarmClock and
                    // RefreshRate keep whatever PosX/PosY the IconPosition constructor assigns.
                    if (type == CommandType.ScreenAssistance)
                    {
                        // For MPG341CQR this sets (1672, 675). For MAG272C, which uses the FHD
                        // default formulas, it sets (908, 485).
                        iconPos.PosX = ScreenAssistanceMidPosX(model);
                        iconPos.PosY = ScreenAssistanceMidPosY(model);
                    }
                    posList.Add(iconPos);
                }
                return posList;
            }
            return null;
        }

        /// <summary>
        /// Returns the dictionary's own list, not a copy, so a caller's changes persist for every
        /// later call with that model. Unlisted models get null.
        /// </summary>
        public static List<PositionInfo> GetPosMaximumList(ModelType model)
        {
            if (PosMaximumDictionary.ContainsKey(model))
            {
                return PosMaximumDictionary[model];
            }
            return null;
        }

        /// <summary>
        /// Gives the X start of the ScreenAssistance icon for the model's assumed screen width.
        /// Models the switch does not name get the FHD result.
        /// </summary>
        public static int ScreenAssistanceMidPosX(MonitorFactory.ModelType model)
        {
            // Each case subtracts half of the 96-pixel icon width from half the screen width, then
            // applies a fixed per-model offset. The division is integer, but every operand is
            // even, so nothing is truncated.
            switch(model)
            {
                case ModelType.MPG341CQR:
                    // 3440/2 - 96/2 = 1720 - 48 = 1672.
                    return (WQHDWidth / 2) - (ScreenAssistanceWidth / 2);
                case ModelType.MPG341CQRDEFV2:
                    // Two less than MPG341CQR: 1670.
                    return (WQHDWidth / 2) - (ScreenAssistanceWidth / 2) - 2;
                case ModelType.MAG341CQ:
                case ModelType.MAG341CQV2:
                case ModelType.MAG341CQV3:
                case ModelType.MAG341CQRV2:
                case ModelType.MAG341CQRV3:
                case ModelType.MAG342CQR:
                    // 2560/2 - 48 - 2 = 1230.
                    return (QHDWidth / 2) - (ScreenAssistanceWidth / 2) - 2;
                case ModelType.MPG341CQRL:
                case ModelType.MPG301CRDEF:
                    // 960 - 48 = 912, with no offset.
                    return (FHDWidth / 2) - (ScreenAssistanceWidth / 2);
                // These labels reach the same statement as default. Naming a model here or leaving
                // it out gives the same 960 - 48 - 4 = 908.
                case ModelType.MPG341CQRDEF:
                case ModelType.MAG271QRDEF2:
                case ModelType.MAG251RDEF:
                case ModelType.MAG272C:
                case ModelType.MAG321CURV:
                case ModelType.MAG251RXDEF:
                case ModelType.MAG272CQR:
                case ModelType.MAG272QRDEF:
                case ModelType.MAG322CURVDEF:
                case ModelType.MAG271CQR:
                case ModelType.MAG322QR:
                case ModelType.MAG322CQR:
                case ModelType.MAG271CQRV2:
                case ModelType.MAG342CQV:
                case ModelType.MAG271QXDEF:
                case ModelType.MPG271CR_SA:
                default:
                    return (FHDWidth / 2) - (ScreenAssistanceWidth / 2) - 4;
            }
        }

        /// <summary>
        /// Gives the Y start of the ScreenAssistance icon for the model's assumed screen height.
        /// Models the switch does not name get the FHD result.
        /// </summary>
        public static int ScreenAssistanceMidPosY(MonitorFactory.ModelType model)
        {
            // Uses the same pattern on the vertical axis with the 108-pixel icon height, half of
            // which is 54.
            switch (model)
            {
                case ModelType.MPG341CQR:
                    // 720 - 54 + 9 = 675.
                    return (WQHDHeight / 2) - (ScreenAssistanceHeight / 2) + 9;
                case ModelType.MPG341CQRDEFV2:
                    // 720 - 54 - 1 = 665.
                    return (WQHDHeight / 2) - (ScreenAssistanceHeight / 2) - 1;
                case ModelType.MAG341CQ:
                case ModelType.MAG341CQV2:
                case ModelType.MAG341CQV3:
                case ModelType.MAG341CQRV2:
                case ModelType.MAG341CQRV3:
                    // QHDHeight equals WQHDHeight, so this is 720 - 54 - 7 = 659.
                    return (QHDHeight / 2) - (ScreenAssistanceHeight / 2) - 7;
                case ModelType.MPG341CQRL:
                case ModelType.MPG301CRDEF:
                    // 540 - 54 + 9 = 495.
                    return (FHDHeight / 2) - (ScreenAssistanceHeight / 2) + 9;
                // These labels reach default, which gives 540 - 54 - 1 = 485. MAG342CQR is listed
                // here, so its start point is (1230, 485), pairing the QHD X formula with the FHD
                // Y formula.
                case ModelType.MPG341CQRDEF:
                case ModelType.MAG271QRDEF2:
                case ModelType.MAG251RDEF:
                case ModelType.MAG272C:
                case ModelType.MAG321CURV:
                case ModelType.MAG251RXDEF:
                case ModelType.MAG272CQR:
                case ModelType.MAG272QRDEF:
                case ModelType.MAG322CURVDEF:
                case ModelType.MAG271CQR:
                case ModelType.MAG342CQR:
                case ModelType.MAG322CQR:
                case ModelType.MAG272CQRDEF:
                case ModelType.MAG271CQRV2:
                case ModelType.MAG342CQV:
                case ModelType.MAG271QXDEF:
                case ModelType.MPG271CR_SA:
                default:
                    return (FHDHeight / 2) - (ScreenAssistanceHeight / 2) - 1;
            }
        }
    }
    
    /// <summary>
    /// Holds one model's support record. Version is the lowest OSD version IsSupported accepts, and
    /// PosType lists the commands that IsCommandSupported and GetIconPositionList use.
    /// </summary>
    internal class SupportPosInfo
    {
        /// <summary>
        /// This is 0 for every entry except MPG341CQR, which uses MPG341CQRSupportVersion.
        /// </summary>
        public int Version { get; }
        public List<CommandType> PosType { get; }
        public SupportPosInfo(int _version, List<CommandType> _posType)
        {
            Version = _version;
            // Stores the caller's list reference. Each dictionary entry passes its own new list,
            // so no two models share one.
            PosType = _posType;
        }
    }

    /// <summary>
    /// Holds one command's maximum X and Y for a model. The setters are private and only the
    /// constructor assigns them, so an entry keeps its values once built.
    /// </summary>
    internal class PositionInfo
    {
        public CommandType Type { get; private set; }
        public int MaximumPosX { get; private set; }
        public int MaximumPosY { get; private set; }
        public PositionInfo(CommandType _type, int _mx, int _my)
        {
            Type = _type;
            MaximumPosX = _mx;
            MaximumPosY = _my;
        }
    }
}
