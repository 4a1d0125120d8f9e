/*
 * Holds the dependency table for the models that derive from FHD: for each command that can
 * trigger changes, a list of BehaviorInfo entries naming a source command, an affected command and
 * a flag. GetBehavior returns the stored list for seven commands and null for any other. The lists
 * are per-instance fields and the same object is returned on every call, so a caller's changes to
 * a list persist for that instance.
 */
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class FHD : IBehavior {

        /// <summary>
        /// Input source changes affect only adaptive sync.
        /// </summary>
        List<BehaviorInfo> InputSourcebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.InputSource,CommandType.AdaptiveSync,false),
        };

        List<BehaviorInfo> AdaptiveSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AdaptiveSync,CommandType.AntiMotionBlur,false),
            new BehaviorInfo(CommandType.AdaptiveSync,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.AdaptiveSync,CommandType.OverscanMode,true),
        };

        /// <summary>
        /// Same shape as adaptive sync, with refresh rate in place of overscan mode as the entry
        /// flagged true.
        /// </summary>
        List<BehaviorInfo> FreeSyncbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.FreeSync,CommandType.AntiMotionBlur,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.ResponseTime,false),
            new BehaviorInfo(CommandType.FreeSync,CommandType.RefreshRate,true),
        };

        List<BehaviorInfo> RefreshRatebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.RefreshRate,CommandType.AntiMotionBlur,true),
            new BehaviorInfo(CommandType.RefreshRate,CommandType.ResponseTime,false),
        };

        List<BehaviorInfo> AntiMotionBlurbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.ResponseTime,true),
            new BehaviorInfo(CommandType.AntiMotionBlur,CommandType.HDCR,false),
        };

        List<BehaviorInfo> ResponseTimebehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.ResponseTime,CommandType.AntiMotionBlur,false),
            new BehaviorInfo(CommandType.ResponseTime,CommandType.HDCR,true),
        };

        /// <summary>
        /// HDCR affects brightness, anti-blur and response time, all flagged false.
        /// </summary>
        List<BehaviorInfo> HDCRbehavior = new List<BehaviorInfo>() {
            new BehaviorInfo(CommandType.HDCR,CommandType.Brightness,false),
            new BehaviorInfo(CommandType.HDCR,CommandType.AntiMotionBlur,false),
            new BehaviorInfo(CommandType.HDCR,CommandType.ResponseTime,false),
        };

        public List<BehaviorInfo> GetBehavior(CommandType cmd) {
            switch (cmd) {
                case CommandType.InputSource:
                    return InputSourcebehavior;

                case CommandType.AdaptiveSync:
                    return AdaptiveSyncbehavior;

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

                // Any command without a list here yields null, so callers must check before
                // iterating.
                default:
                    return null;
            }
        }

    }
}
