/*
 * Eight fixed BehaviorInfo lists, chosen by the virtual GetBehavior's switch on the changed
 * setting, with null for any other setting, HDR included. Subclasses such as _4K override
 * GetBehavior to add a case and call base for the rest. The true flags chain: FreeSync leads to
 * AntiMotionBlur, which leads to ResponseTime, and refresh rate and PIP/PBP off lead to HDCR. No
 * chain of true flags returns to a setting already on it.
 */
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    /// <summary>
    /// Dependency table for QHD models, which take the rules of BehaviorConvertor's default
    /// branch: each list names the settings that branch's rule for the changed setting decides.
    /// </summary>
    internal class QHD : IBehavior {

        /// <summary>
        /// Only the input-source change maps to Auto_Source_Switch, and that target has no case
        /// here.
        /// </summary>
        List<BehaviorInfo> InputSourcebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.InputSource,CommandType.Auto_Source_Switch,false),
        };

        /// <summary>
        /// FreeSync resets anti-motion-blur, whose own rules then follow.
        /// </summary>
        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.PIPPBPOff,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.AntiMotionBlur,true),
            new BehaviorInfo(CommandType.FreeSync,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.OD,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.RefreshRateHz,false),
        };

        /// <summary>
        /// Refresh rate flags HDCR, so HDCR's three entries, HDR among them, come after these.
        /// </summary>
        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.Contrast,false),
            new BehaviorInfo(CommandType.RefreshRate,CommandType.HDCR,true),
            new BehaviorInfo(CommandType.RefreshRate,CommandType.PIPPBP,false),
        };

        /// <summary>
        /// Worked through: a FreeSync change gives its six entries, the flagged AntiMotionBlur adds
        /// these four, and the flagged ResponseTime adds its five, so ScreenSize is named in all
        /// three lists.
        /// </summary>
        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ZeroLatency,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ResponseTime,true),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.HDCR,false),
        };

        /// <summary>
        /// None of these entries is flagged, so a chain that reaches ResponseTime ends here.
        /// </summary>
        List<BehaviorInfo> ResponseTimebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.ResponseTime,CommandType.ImageAdjust,false),
            new BehaviorInfo(CommandType.ResponseTime,CommandType.Contrast,false),
            new BehaviorInfo(CommandType.ResponseTime,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.ResponseTime,CommandType.Super,false),
            new BehaviorInfo(CommandType.ResponseTime,CommandType.ExtremeLowLatency,false),
        };

        /// <summary>
        /// HDR is named with false. QHD itself has no HDR case, while _4K's override gives it one.
        /// </summary>
        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.HDCR,CommandType.HDR,false),
            new BehaviorInfo(CommandType.HDCR,CommandType.Instant_Game_Response,false),
        };

        /// <summary>
        /// VRRFreeSync is a separate target from FreeSync and has no case of its own here.
        /// </summary>
        List<BehaviorInfo> ScreenSizebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.ScreenSize,CommandType.ULMB,false),
            new BehaviorInfo(CommandType.ScreenSize,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.ScreenSize,CommandType.VRRFreeSync,false),
        };

        /// <summary>
        /// PIP/PBP resets HDCR, whose own rules then follow.
        /// </summary>
        List<BehaviorInfo> PIPPBPOffbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.ImageAdjust,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.HDCR,true),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.ScreenSize,false),
            new BehaviorInfo(CommandType.PIPPBPOff,CommandType.Contrast,false),
        };

        /// <summary>
        /// Returns this instance's own field, not a copy, so editing the result changes the table
        /// for later calls.
        /// </summary>
        public virtual List<BehaviorInfo> GetBehavior(CommandType cmd) {
            switch (cmd) {
                case CommandType.InputSource:
                    return InputSourcebehavior;

                case CommandType.FreeSync:
                    return FreeSyncbehavior;

                case CommandType.RefreshRate:
                    return RefreshRatebehavior;

                case CommandType.AntiMotionBlur:
                    return AntiMotionBlurbehavior;

                case CommandType.ResponseTime:
                    return ResponseTimebehavior;

                case CommandType.HDCR:
                    return HDCRbehavior;

                case CommandType.ScreenSize:
                    return ScreenSizebehavior;

                case CommandType.PIPPBPOff:
                    return PIPPBPOffbehavior;

                default:
                    return null;
            }
        }

    }
}
