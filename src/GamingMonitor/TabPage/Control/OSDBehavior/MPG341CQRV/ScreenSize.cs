/*
 * Adjusts related controls when screen size changes on the MPG341CQRV set, with size value 4 as
 * the only special case. At size 4, ChangeValue disables anti-blur and zero latency, keeps
 * adaptive sync enabled, and returns an enabled screen size rule only with HDR status 0. At any
 * other size, zero latency and anti-blur are offered again when the profile's other settings
 * allow. As in the sibling classes, only a relatedCmd present in the profile's built command list
 * is handled, and null means no rule applies.
 */
using System.Collections.Generic;

using GamingMonitor.Interface;

using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;

using static MonitorControlLibrary.MonitorFactory;
using MonitorControlLibrary;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MPG341CQRV {
    class ScreenSize : IBehaviorChanged {

        /// <summary>
        /// Rules for size 4: adaptive sync stays enabled and zero latency is disabled, both passing
        /// true.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {
            {CommandType.AdaptiveSync, new BaseCmdRule(new BaseCmd { CmdType = CommandType.AdaptiveSync, Enabled=true, CmdValue=0}, true)},
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd { CmdType = CommandType.ScreenSize, Enabled=true, CmdValue=0}, true)},
            {CommandType.ZeroLatency, new BaseCmdRule(new BaseCmd { CmdType = CommandType.ZeroLatency, Enabled=false, CmdValue=0}, true)},
        };

        /// <summary>
        /// Empty, so at any size other than 4 a relatedCmd without its own branch yields null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {

        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version) {
            // Only exactly 4 is special; every other value, 0 included, takes the else path.
            if (CmdValue == 4) {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        if (relatedCmd == CommandType.AntiMotionBlur) {
                            // Where anti-blur is offered (above 75 Hz, HDR off, PIP/PBP off), size 4
                            // turns it off and greys it out, and releases the controls it held.
                            if (profile.RefreshRateHz.CmdValue > 75 && profile.HDRStatus.CmdValue == 0 && profile.PIPPBP.PIPPBPOff.CmdValue == 0) {

                                profile.Gaming.ResponseTime.Enabled = true;
                                profile.Perfessional.HDCR.Enabled = true;
                                profile.Image.Brightness.Enabled = true;
                                // Anti-blur is disabled with true as the second argument, unlike
                                // the false used when re-enabling it at other sizes.
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0 }, true);
                            }
                        } else if (relatedCmd == CommandType.ScreenSize) {
                            // With nonzero HDR status no screen size rule is returned and the loop
                            // usually ends in null.
                            if (profile.HDRStatus.CmdValue == 0) {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 0 }, false);
                            }
                        } else if (EnableBehaviorDictionary.ContainsKey(relatedCmd)) {
                            return EnableBehaviorDictionary[relatedCmd];
                        } else {
                            return null;
                        }
                    }
                }
            } else {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        if (relatedCmd == CommandType.ZeroLatency) {
                            // Screen size needs no check here since this path means the size is
                            // not 4.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0 && profile.PIPPBP.PIPPBPOff.CmdValue == 0) {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ZeroLatency, Enabled = true, CmdValue = 0 }, false);
                            }
                        } else if (relatedCmd == CommandType.AntiMotionBlur) {
                            // Leaving size 4 offers anti-blur again under the same conditions.
                            if (profile.RefreshRateHz.CmdValue > 75 && profile.HDRStatus.CmdValue == 0 && profile.PIPPBP.PIPPBPOff.CmdValue == 0) {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, false);
                            }
                        } else if (DisableBehaviorDictionary.ContainsKey(relatedCmd)) {
                            return DisableBehaviorDictionary[relatedCmd];
                        } else {
                            return null;
                        }

                    }
                }
            }
            return null;
        }

    }
}
