using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    /// <summary>
    /// Dependency table for 4K models: the QHD table, and HDR, which BehaviorConvertor's default
    /// branch decides through HDR_MAG321CURV.
    /// </summary>
    internal class _4K : QHD {

        List<BehaviorInfo> HDRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDR,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.HDR,CommandType.Instant_Game_Response,false),
            new BehaviorInfo(CommandType.HDR,CommandType.Aspect_Control,false),
        };

        public override List<BehaviorInfo> GetBehavior(CommandType cmd) {
            if (cmd == CommandType.HDR) {
                return HDRbehavior;
            }
            return base.GetBehavior(cmd);
        }

    }
}
