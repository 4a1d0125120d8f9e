/*
 * Turns a change of this setting into a rule for one related control on the MPG341CQRV set, acting
 * only on a relatedCmd present in the profile's built command list. A positive value mostly
 * disables controls through the explicit cases and the first table. Zero or below re-enables
 * PIPPBP, ZeroLatency and ResponseTime only when the profile's anti-blur value is 0. The anti-blur
 * case also writes Enabled flags on the shared profile, and null is returned when no case fits.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;
using GamingMonitor.Interface;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MPG341CQRV {
    class PIPPBPOFF : IBehaviorChanged {
        /// <summary>
        /// ZeroLatency and AdaptiveSync carry true as the second argument and ResponseTime false;
        /// only AdaptiveSync stays enabled.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {
            {CommandType.ResponseTime, new BaseCmdRule(new BaseCmd { CmdType = CommandType.ResponseTime, Enabled=false, CmdValue=0}, false)},
            {CommandType.ZeroLatency, new BaseCmdRule(new BaseCmd { CmdType = CommandType.ZeroLatency, Enabled=false, CmdValue=0}, true)},
            {CommandType.AdaptiveSync, new BaseCmdRule(new BaseCmd { CmdType = CommandType.AdaptiveSync, Enabled=true, CmdValue=0}, true)},
        };

        /// <summary>
        /// Empty, so at zero or below any relatedCmd without its own branch yields null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {


        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version) {
            if (CmdValue > 0) {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        if (relatedCmd == CommandType.PIPPBP) {
                            // Value 2 disables PIPPBP with true; value 1 depends on screen size.
                            if (CmdValue == 2) {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.PIPPBP, Enabled = false, CmdValue = 0 }, true);
                            } else if (CmdValue == 1) {
                                // Size 4 matches the value-2 rule and sizes below 4 pass false
                                // instead; a size above 4, or a value of 3 or more, returns
                                // nothing here and the loop usually ends in null.
                                if (profile.Image.ScreenSize.CmdValue == 4) {
                                    return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.PIPPBP, Enabled = false, CmdValue = 0 }, true);
                                } else if (profile.Image.ScreenSize.CmdValue < 4) {
                                    return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.PIPPBP, Enabled = false, CmdValue = 0 }, false);
                                }
                            }
                        } else if (relatedCmd == CommandType.AntiMotionBlur) {
                            // Refresh of 75 Hz or lower, nonzero HDR status, screen size 4 or HDCR
                            // on skips this case; for example 144 Hz, HDR 0, size 1 and HDCR 0
                            // passes.
                            if (profile.RefreshRateHz.CmdValue <= 75 || profile.HDRStatus.CmdValue != 0 || profile.Image.ScreenSize.CmdValue == 4 || profile.Perfessional.HDCR.CmdValue != 0) {
                                continue;
                            }
                            profile.Gaming.ResponseTime.Enabled = true;
                            profile.Perfessional.HDCR.Enabled = true;
                            profile.Image.Brightness.Enabled = true;
                            // Returns a ZeroLatency rule, not an AntiMotionBlur one, after
                            // re-enabling response time, HDCR and brightness on the profile.
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ZeroLatency, Enabled = true, CmdValue = 0 }, true);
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
                        if (relatedCmd == CommandType.PIPPBP) {
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0) {

                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.PIPPBP, Enabled = true, CmdValue = 0 }, false);
                            }
                        } else if (relatedCmd == CommandType.ZeroLatency) {
                            // Zero latency also stays locked at screen size 4.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0 && profile.Image.ScreenSize.CmdValue != 4) {

                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ZeroLatency, Enabled = true, CmdValue = 0 }, false);
                            }
                        } else if (relatedCmd == CommandType.ResponseTime) {
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0) {

                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = true, CmdValue = 0 }, false);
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
