/*
 * Seven fixed BehaviorInfo lists, picked by GetBehavior's switch on the changed setting; any
 * setting outside the switch gets null. Two entries carry true, refresh rate's and screen size's,
 * and both point at AntiMotionBlur. Anti-motion-blur's seven-entry list has no true flag of its
 * own, so a chain never goes deeper than one step.
 */
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    /// <summary>
    /// Dependency table for MPG341CQRV, which takes the rules in OSDBehavior.MPG341CQRV. Where a
    /// refresh rate or screen size change resets anti-motion-blur, its own rules follow. Zero
    /// latency affects nothing on this model.
    /// </summary>
    internal class MPG341CQRV : IBehavior {

        /// <summary>
        /// HDR, like PIP/PBP off, names AntiMotionBlur with false, so from these two the
        /// anti-motion-blur list is not flagged to follow, unlike from refresh rate and screen
        /// size.
        /// </summary>
        List<BehaviorInfo> HDRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDR,CommandType.AntiMotionBlur,false),
            new BehaviorInfo(CommandType.HDR,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.HDR,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.HDR,CommandType.NightVision,false),
            new BehaviorInfo(CommandType.HDR,CommandType.GameMode,false),
            new BehaviorInfo(CommandType.HDR,CommandType.HDCR,false),
            new BehaviorInfo(CommandType.HDR,CommandType.LowBlueLight,false),
            new BehaviorInfo(CommandType.HDR,CommandType.Sharpness,false),
        };

        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.AntiMotionBlur,true),
        };

        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.AdaptiveSync,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.HDCR,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.function_HDR,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ULMB,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.VRRFreeSync,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.PIPShift,false),
        };

        /// <summary>
        /// FreeSync and anti-motion-blur both reach AdaptiveSync and function_HDR; FreeSync adds
        /// ResponseTime in place of the brightness and sync entries.
        /// </summary>
        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.AdaptiveSync,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.function_HDR,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.ResponseTime,false),
        };

        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.HDCR,CommandType.Brightness,false),
        };

        /// <summary>
        /// ZeroLatency is a target here and in the screen-size list, but GetBehavior has no case
        /// for it and so returns null.
        /// </summary>
        List<BehaviorInfo> PIPPBPOffbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.PIPPBP,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.AntiMotionBlur,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.ZeroLatency,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.AdaptiveSync,false),
        };

        /// <summary>
        /// Worked through: a screen-size change gives AntiMotionBlur (true), AdaptiveSync and
        /// ZeroLatency. The flag adds the seven anti-motion-blur entries, which name AdaptiveSync a
        /// second time.
        /// </summary>
        List<BehaviorInfo> ScreenSizebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.ScreenSize,CommandType.AntiMotionBlur,true),
            new BehaviorInfo(CommandType.ScreenSize,CommandType.AdaptiveSync,false),
            new BehaviorInfo(CommandType.ScreenSize,CommandType.ZeroLatency,false),
        };

        /// <summary>
        /// Each case returns the field itself, so a caller that edits the returned list changes the
        /// table for every later call. ResponseTime, Brightness and the other plain targets have no
        /// case and give null.
        /// </summary>
        public List<BehaviorInfo> GetBehavior(CommandType cmd) {
            switch (cmd) {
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

                case CommandType.PIPPBPOff:
                    return PIPPBPOffbehavior;

                case CommandType.ScreenSize:
                    return ScreenSizebehavior;

                default:
                    return null;
            }
        }

    }
}
