/*
 * Keeps nine fixed BehaviorInfo lists, one for each setting whose change touches others on this
 * model. GetBehavior picks the list by a switch over the changed setting and returns null for
 * every other setting. Each entry pairs the changed setting with an affected one and a flag. The
 * only true flag is anti-motion-blur's entry for ZeroLatency, and ZeroLatency has its own list
 * here, so that is the one place where one list leads into another.
 */
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    /// <summary>
    /// Dependency table for MPG341CQR, which takes the "2" rules of BehaviorConvertor (with
    /// ZeroLatency and HDR). Anti-motion-blur sets zero latency, whose own rules then follow.
    /// </summary>
    internal class MPG341CQR : IBehavior {

        /// <summary>
        /// Worked through: an anti-motion-blur change gives these seven settings, and the flagged
        /// ZeroLatency adds AdaptiveSync, function_HDR and ResponseTime. ResponseTime is named in
        /// both lists, so a consumer may meet it twice.
        /// </summary>
        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.PIPPBPOff,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.HDCR,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.FreeSyncStatus,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ZeroLatency,true),
        };

        /// <summary>
        /// FreeSync touches PictureMode and Black_Tuner here; none of its four targets has a list
        /// of its own, so nothing chains from it.
        /// </summary>
        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.PictureMode,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.Black_Tuner,false),
        };

        /// <summary>
        /// Neither ResponseTime nor Instant_Game_Response has a case in GetBehavior, so an HDCR
        /// change stops at these two.
        /// </summary>
        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.HDCR,CommandType.Instant_Game_Response,false),
        };

        /// <summary>
        /// RefreshRate2 answers every related setting with a Contrast rule, so only Contrast is
        /// listed.
        /// </summary>
        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.Contrast,false),
        };

        List<BehaviorInfo> ScreenSizebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.ScreenSize,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.ScreenSize,CommandType.ULMB,false),
            new BehaviorInfo(CommandType.ScreenSize,CommandType.PIPShift,false),
        };

        /// <summary>
        /// The same single entry as in the QHD table: the input source only affects
        /// Auto_Source_Switch.
        /// </summary>
        List<BehaviorInfo> InputSourcebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.InputSource,CommandType.Auto_Source_Switch,false),
        };

        /// <summary>
        /// Unlike QHD's PIP/PBP list, this one names no HDCR entry and flags nothing true.
        /// </summary>
        List<BehaviorInfo> PIPPBPOffbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.Contrast,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.Response,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.ImageAdjust,false),
        };

        List<BehaviorInfo> ZeroLatencybehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.ZeroLatency,CommandType.AdaptiveSync,false),
            new BehaviorInfo(CommandType.ZeroLatency,CommandType.function_HDR,false),
            new BehaviorInfo(CommandType.ZeroLatency,CommandType.ResponseTime,false),
        };

        /// <summary>
        /// The longest list here, with eight entries, none flagged. HDR has a case of its own here,
        /// whereas QHD's switch returns null for it.
        /// </summary>
        List<BehaviorInfo> HDRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDR,CommandType.Instant_Game_Response,false),
            new BehaviorInfo(CommandType.HDR,CommandType.HDCR,false),
            new BehaviorInfo(CommandType.HDR,CommandType.AdaptiveSync,false),
            new BehaviorInfo(CommandType.HDR,CommandType.PIPPBP,false),
            new BehaviorInfo(CommandType.HDR,CommandType.Adjust_Contrast,false),
            new BehaviorInfo(CommandType.HDR,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.HDR,CommandType.HDMI_PictureMode,false),
            new BehaviorInfo(CommandType.HDR,CommandType.ScreenSize,false),
        };

        /// <summary>
        /// Returns the stored list, not a copy. Targets without a case, such as ULMB or
        /// ImageAdjust, fall to the default and give null.
        /// </summary>
        public List<BehaviorInfo> GetBehavior(CommandType cmd) {
            switch (cmd) {
                case CommandType.AntiMotionBlur:
                    return AntiMotionBlurbehavior;

                case CommandType.FreeSync:
                    return FreeSyncbehavior;

                case CommandType.HDCR:
                    return HDCRbehavior;

                case CommandType.RefreshRate:
                    return RefreshRatebehavior;

                case CommandType.ScreenSize:
                    return ScreenSizebehavior;

                case CommandType.InputSource:
                    return InputSourcebehavior;

                case CommandType.PIPPBPOff:
                    return PIPPBPOffbehavior;

                case CommandType.ZeroLatency:
                    return ZeroLatencybehavior;

                case CommandType.HDR:
                    return HDRbehavior;

                default:
                    return null;
            }
        }

    }
}
