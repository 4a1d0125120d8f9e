/*
 * Holds five fixed BehaviorInfo lists, one for each setting whose change affects others here: HDR,
 * refresh rate, anti-motion-blur, FreeSync and HDCR. GetBehavior hands out the list for a changed
 * setting, or null for any other setting. Each entry pairs the changed setting with an affected
 * one and a flag. Every true flag in this file points at AntiMotionBlur.
 */
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    /// <summary>
    /// Dependency table for the models that take the MAG272C rules in BehaviorConvertor. Where a
    /// rule resets anti-motion-blur, its own rules follow.
    /// </summary>
    internal class FHD2 : IBehavior {

        /// <summary>
        /// HDR's anti-motion-blur entry carries false, unlike the entries for refresh rate,
        /// FreeSync and HDCR, so from HDR it is not flagged to lead on to anti-motion-blur's own
        /// list.
        /// </summary>
        List<BehaviorInfo> HDRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDR,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.HDR,CommandType.ColorTemperature,false),
            new BehaviorInfo(CommandType.HDR,CommandType.BlackLevel,false),
            new BehaviorInfo(CommandType.HDR,CommandType.HDCR,false),
            new BehaviorInfo(CommandType.HDR,CommandType.Contrast,false),
            new BehaviorInfo(CommandType.HDR,CommandType.OverDrive,false),
            new BehaviorInfo(CommandType.HDR,CommandType.AntiMotionBlur,false),
        };

        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.AntiMotionBlur,true),
        };

        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.HDCR,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.MBAAdjustable,false),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.AdaptiveSync,false),
        };

        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.AntiMotionBlur,true),
            new BehaviorInfo(CommandType.FreeSync,CommandType.ZeroLatency,false),
        };

        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.HDCR,CommandType.AntiMotionBlur,true),
        };

        /// <summary>
        /// Returns the field itself, not a copy, so a caller that edits the list changes the table
        /// for later calls. For example, GetBehavior(FreeSync) gives AntiMotionBlur (true) and
        /// ZeroLatency (false), and Brightness gives null.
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

                default:
                    return null;
            }
        }

    }
}
