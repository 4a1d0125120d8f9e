/*
 * Maps a monitor model and a changed command type to the IBehaviorChanged object that works out
 * rules for related commands, or to null when the pair has no behavior. Models are grouped:
 * MPG341CQRV, a large MAG group sharing the MAG272C classes, MAG270CR/MAG270CRV, MPG341CQR with
 * numbered classes such as AntiMotionBlur2, and every other model through the default classes.
 * Each call creates a new instance.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    using GamingMonitor.Interface;
    using MonitorControlLibrary;
    using GamingMonitor.TabPage.Control.OSDBehavior.MAG272C;
    using GamingMonitor.TabPage.Control.OSDBehavior.MAG270CR;
    using GamingMonitor.TabPage.Control.OSDBehavior.MPG341CQRV;

    public class BehaviorConvertor
    {
        /// <summary>
        /// Each inner switch without a case for type breaks out to the final return null; for
        /// example, MAG270CR with ScreenSize gives null.
        /// </summary>
        public static IBehaviorChanged Convertor(MonitorFactory.ModelType model, CommandType type)
        {
            switch (model)
            {
                case MonitorFactory.ModelType.MPG341CQRV:
                    switch (type)
                    {
                        case CommandType.HDCR:
                            return new MPG341CQRV.HDCR();
                        case CommandType.ZeroLatency:
                            return new MPG341CQRV.ZeroLatency();
                        case CommandType.ScreenSize:
                            return new MPG341CQRV.ScreenSize();
                        // FreeSyncStatus and FreeSyncLevelHz share one FreeSync behavior in every
                        // group that handles them.
                        case CommandType.FreeSyncStatus:
                        case CommandType.FreeSyncLevelHz:
                            return new MPG341CQRV.FreeSync();
                        case CommandType.PIPPBPOff:
                            return new MPG341CQRV.PIPPBPOFF();
                        case CommandType.RefreshRateHz:
                            return new MPG341CQRV.RefreshRate();
                        case CommandType.AntiMotionBlur:
                            return new MPG341CQRV.AntiMotionBlur();
                        case CommandType.HDRStatus:
                            return new MPG341CQRV.HDR();
                    }
                    break;
                // These models all share the MAG272C behaviors. Those cover only HDCR,
                // anti-motion-blur, refresh rate, FreeSync and HDR, so screen size, zero latency,
                // PIP/PBP, response time and input source give null for them.
                case MonitorFactory.ModelType.MAG322CQRV:
                case MonitorFactory.ModelType.MAG321CQRV:
                case MonitorFactory.ModelType.MAG322QRFV:
                case MonitorFactory.ModelType.MAG322QRF:
                case MonitorFactory.ModelType.MAG342CQR:
                case MonitorFactory.ModelType.MAG342CQRV:
                case MonitorFactory.ModelType.MAG3412CQR:
                case MonitorFactory.ModelType.MAG301RFV:
                case MonitorFactory.ModelType.MAG301RF:
                case MonitorFactory.ModelType.MAG281URF:
                case MonitorFactory.ModelType.MAG281URV:
                case MonitorFactory.ModelType.MAG322UVT480G:
                case MonitorFactory.ModelType.MAG322CQRV_GS:
                case MonitorFactory.ModelType.MAG321CQXV672:
                case MonitorFactory.ModelType.MAG271URF:
                case MonitorFactory.ModelType.MAG271URV:
                case MonitorFactory.ModelType.MAG272C:
                case MonitorFactory.ModelType.MAG272CQR:
                    switch (type)
                    {
                        case CommandType.HDCR:
                            return new MAG272C.HDCR();
                        case CommandType.AntiMotionBlur:
                            return new MAG272C.AntiMotionBlur();
                        case CommandType.RefreshRateHz:
                            return new MAG272C.RefreshRate();
                        case CommandType.FreeSyncStatus:
                        case CommandType.FreeSyncLevelHz:
                            return new MAG272C.FreeSync();
                        case CommandType.HDRStatus:
                            return new MAG272C.HDR();
                    }
                    break;

                // Both MAG270CR variants get the same five behaviors. They have no screen-size,
                // PIP/PBP or HDR entry.
                case MonitorFactory.ModelType.MAG270CR:
                case MonitorFactory.ModelType.MAG270CRV:
                    switch (type)
                    {
                        case CommandType.FreeSyncStatus:
                        case CommandType.FreeSyncLevelHz:
                            return new MAG270CR.FreeSync();
                        case CommandType.AntiMotionBlur:
                            return new MAG270CR.AntiMotionBlur();
                        case CommandType.HDCR:
                            return new MAG270CR.HDCR();
                        case CommandType.RefreshRateHz:
                            return new MAG270CR.RefreshRate();
                        case CommandType.ZeroLatency:
                            return new MAG270CR.ZeroLatency();
                    }
                    break;
                // Covers every model not listed, including MAG322CURV, which the default behaviors
                // handle as a special case. Placing it before the MPG341CQR case changes nothing,
                // because C# matches case labels regardless of their order.
                default:
                    switch (type)
                    {
                        case CommandType.AntiMotionBlur:
                            return new AnitMotionBlur();
                        case CommandType.FreeSyncStatus:
                        case CommandType.FreeSyncLevelHz:
                            return new FreeSync();
                        case CommandType.HDCR:
                            return new HDCR();
                        case CommandType.RefreshRateHz:
                            return new RefreshRate();
                        // Only this default group maps ResponseTime to a behavior.
                        case CommandType.ResponseTime:
                            return new ResponseTime();
                        case CommandType.ScreenSize:
                            return new ScreenSize();
                        case CommandType.PIPPBPOff:
                            return new PIPPBP();
                        // InputSource has a behavior only here and for MPG341CQR.
                        case CommandType.InputSource:
                            return new InputSource();
                        case CommandType.HDRStatus:
                            return new HDR_MAG321CURV();
                    }
                    break;
                // MPG341CQR uses its own variants, for example AntiMotionBlur2, which turns
                // anti-motion-blur off under HDR or a refresh value below 75.
                case MonitorFactory.ModelType.MPG341CQR:
                    switch (type)
                    {
                        case CommandType.AntiMotionBlur:
                            return new AntiMotionBlur2();
                        case CommandType.FreeSyncStatus:
                        case CommandType.FreeSyncLevelHz:
                            return new FreeSync2();
                        case CommandType.HDCR:
                            return new HDCR2();
                        case CommandType.RefreshRateHz:
                            return new RefreshRate2();
                        case CommandType.ScreenSize:
                            return new ScreenSize2();
                        case CommandType.InputSource:
                            return new InputSource2();
                        case CommandType.PIPPBPOff:
                            return new PIPPBP2();
                        case CommandType.ZeroLatency:
                            return new ZeroLatency();
                        case CommandType.HDRStatus:
                            return new HDR();
                    }
                    break;
            }
            // Reached after any inner switch breaks without returning.
            return null;
        }
    }
}
