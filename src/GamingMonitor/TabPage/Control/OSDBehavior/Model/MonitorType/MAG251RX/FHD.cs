/*
 * Maps a changed command to the list of command pairs for this model and resolution. Each
 * BehaviorInfo pairs the changed command with one related command. GetBehavior picks the list
 * through a switch and returns null for commands with no related entries. The lists are fields
 * created once per instance, so every call on that instance returns the same list objects.
 */
using MonitorControlLibrary;
using System.Collections.Generic;
using GamingMonitor.Interface;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model.MonitorType.MAG251RX
{
    class FHD : IBehavior
    {
        /// <summary>
        /// Changing HDR relates to eight commands, Gamma among them.
        /// </summary>
        List<BehaviorInfo> HDRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDR,CommandType.Brightness),
            new BehaviorInfo(CommandType.HDR,CommandType.Gamma),
            new BehaviorInfo(CommandType.HDR,CommandType.ColorTemperature),
            new BehaviorInfo(CommandType.HDR,CommandType.BlackLevel),
            new BehaviorInfo(CommandType.HDR,CommandType.Contrast),
            new BehaviorInfo(CommandType.HDR,CommandType.OverDrive),
            new BehaviorInfo(CommandType.HDR,CommandType.AntiMotionBlur),
            new BehaviorInfo(CommandType.HDR,CommandType.HDCR)
        };

        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.AntiMotionBlur)
        };

        /// <summary>
        /// Changing anti-motion-blur relates to MBAAdjustable, RespToOverdrive, HDCR, Brightness
        /// and AdaptiveSync.
        /// </summary>
        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.MBAAdjustable),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.RespToOverdrive),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.HDCR),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Brightness),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.AdaptiveSync)
        };

        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.AntiMotionBlur)
        };

        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.Brightness),
            new BehaviorInfo(CommandType.HDCR,CommandType.AntiMotionBlur)
        };

        /// <summary>
        /// Changing eco-friendly mode relates to Brightness and Contrast.
        /// </summary>
        List<BehaviorInfo> ECOFriendlybehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.EcoFriendly,CommandType.Brightness),
            new BehaviorInfo(CommandType.EcoFriendly,CommandType.Contrast)
        };

        /// <summary>
        /// Returns the field itself, so a caller that adds to or removes from the list changes it
        /// for later calls on this instance.
        /// </summary>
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
                case CommandType.FreeSync:
                    return FreeSyncbehavior;
                case CommandType.HDCR:
                    return HDCRbehavior;
                case CommandType.EcoFriendly:
                    return ECOFriendlybehavior;
                // Any command not handled above, such as AdaptiveSync or ZeroLatency, gets null
                // rather than an empty list.
                default:
                    return null;
            }
        }
    }
}
