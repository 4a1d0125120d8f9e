/*
 * Maps a changed command to the BehaviorInfo pairs that link it to related commands for this model
 * and resolution, or to null when there are none. Each list is a field created once per instance
 * and returned as is. ZeroLatency appears here both as a changed command and as a related one.
 * AdaptiveSync and FreeSync share one list, and there is no eco-friendly entry.
 */
using MonitorControlLibrary;
using System.Collections.Generic;
using GamingMonitor.Interface;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model.MonitorType.MAG270CR
{
    class FHD : IBehavior
    {
        /// <summary>
        /// Changing HDR relates to seven commands.
        /// </summary>
        List<BehaviorInfo> HDRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDR,CommandType.Brightness),
            new BehaviorInfo(CommandType.HDR,CommandType.Contrast),
            new BehaviorInfo(CommandType.HDR,CommandType.OverDrive),
            new BehaviorInfo(CommandType.HDR,CommandType.ColorTemperature),
            new BehaviorInfo(CommandType.HDR,CommandType.BlackLevel),
            new BehaviorInfo(CommandType.HDR,CommandType.HDCR),
            new BehaviorInfo(CommandType.HDR,CommandType.AntiMotionBlur)
        };

        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.AntiMotionBlur)
        };

        /// <summary>
        /// Changing anti-motion-blur relates to six commands, including ZeroLatency, which in turn
        /// lists anti-motion-blur as its only related command.
        /// </summary>
        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.MBAAdjustable),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.RespToOverdrive),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.HDCR),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Brightness),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.AdaptiveSync),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ZeroLatency)
        };

        List<BehaviorInfo> ZeroLatencybehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.ZeroLatency,CommandType.AntiMotionBlur)
        };

        /// <summary>
        /// Shared by FreeSync and AdaptiveSync, so changing either relates to AntiMotionBlur,
        /// ZeroLatency and RefreshRate.
        /// </summary>
        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.AntiMotionBlur),
            new BehaviorInfo(CommandType.FreeSync,CommandType.ZeroLatency),
            new BehaviorInfo(CommandType.FreeSync,CommandType.RefreshRate)
        };

        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.Brightness),
            new BehaviorInfo(CommandType.HDCR,CommandType.AntiMotionBlur)
        };

        public List<BehaviorInfo> GetBehavior(CommandType cmd)
        {
            switch (cmd)
            {
                case CommandType.HDR:
                    return HDRbehavior;
                case CommandType.RefreshRate:
                    return RefreshRatebehavior;
                case CommandType.AntiMotionBlur:
                    return AntiMotionBlurbehavior;
                case CommandType.ZeroLatency:
                    return ZeroLatencybehavior;
                // Both AdaptiveSync and FreeSync return this same list instance.
                case CommandType.AdaptiveSync:
                    return FreeSyncbehavior;
                case CommandType.FreeSync:
                    return FreeSyncbehavior;
                case CommandType.HDCR:
                    return HDCRbehavior;
                // EcoFriendly and any other unlisted command return null.
                default:
                    return null;
            }
        }
    }
}
