/*
 * Five fixed BehaviorInfo lists, one for each changed feature (HDR, refresh rate,
 * anti-motion-blur, FreeSync, HDCR); GetBehavior returns the matching list, or null for any other
 * feature. Entries here use the two-argument BehaviorInfo constructor, so unlike the other tables
 * they pass no flag. The class has no access modifier, so it is internal to the assembly.
 */
using MonitorControlLibrary;
using System.Collections.Generic;
using GamingMonitor.Interface;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model.MonitorType.MAG272CRX
{
    /// <summary>
    /// Maps a changed display feature to the settings it affects on this model, as the rules in
    /// OSDBehavior.MAG272CRX decide them.
    /// </summary>
    class FHD : IBehavior
    {
        /// <summary>
        /// HDR has the widest effect, seven settings with FreeSync among them, while FreeSync's own
        /// list names only Overdrive.
        /// </summary>
        List<BehaviorInfo> HDRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDR,CommandType.Overdrive),
            new BehaviorInfo(CommandType.HDR,CommandType.AMA),
            new BehaviorInfo(CommandType.HDR,CommandType.ODHUD),
            new BehaviorInfo(CommandType.HDR,CommandType.Sharpness),
            new BehaviorInfo(CommandType.HDR,CommandType.DynamicContrast),
            new BehaviorInfo(CommandType.HDR,CommandType.FreeSync),
            new BehaviorInfo(CommandType.HDR,CommandType.Blacklevel)
        };

        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.Overdrive)
        };

        /// <summary>
        /// Anti-motion-blur's is the only list here without Overdrive; it names five other settings
        /// instead.
        /// </summary>
        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Sharpness),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.AMA),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Overclocking),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.Frrefrestmode),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.MPRTMode)
        };

        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.Overdrive)
        };

        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.Overdrive),
            new BehaviorInfo(CommandType.HDCR,CommandType.AMA)
        };

        /// <summary>
        /// Returns the stored list itself. For example, GetBehavior(RefreshRate) gives the one
        /// Overdrive entry, and Overdrive, which has no case, gives null.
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
                default:
                    return null;
            }
        }
    }
}
