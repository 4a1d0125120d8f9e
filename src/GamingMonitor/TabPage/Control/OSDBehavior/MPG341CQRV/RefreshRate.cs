/*
 * Gates the anti-blur control on the refresh rate passed as CmdValue for the MPG341CQRV set. Above
 * 75 Hz anti-blur is offered again when HDR status is 0. At 75 Hz or below it is turned off, and
 * response time, latency and brightness are re-enabled on the profile as far as PIPPBP, screen
 * size, HDR and HDCR allow. Both tables are empty, so any other relatedCmd, or one missing from
 * the built command list, yields null.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;
using GamingMonitor.Interface;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MPG341CQRV {
    class RefreshRate : IBehaviorChanged {
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {

        };

        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {

        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version) {
            // Strictly above: 76 takes this path, 75 the other.
            if (CmdValue > 75) {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        if (relatedCmd == CommandType.AntiMotionBlur) {
                            // With nonzero HDR status nothing is returned here and the loop
                            // usually ends in null.
                            if (profile.HDRStatus.CmdValue == 0) {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, false);
                            }
                        } else if (EnableBehaviorDictionary.ContainsKey(relatedCmd)) {
                            return EnableBehaviorDictionary[relatedCmd];
                        } else {
                            return null;
                        }
                    }
                }
            } else if (CmdValue <= 75) {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        if (relatedCmd == CommandType.AntiMotionBlur) {
                            // Response time needs PIPPBPOff at 0, latency also needs a size other
                            // than 4, and brightness needs HDR and HDCR at 0.
                            if (profile.PIPPBP.PIPPBPOff.CmdValue == 0) {
                                profile.Gaming.ResponseTime.Enabled = true;
                            }
                            if (profile.PIPPBP.PIPPBPOff.CmdValue == 0 && profile.Image.ScreenSize.CmdValue != 4) {
                                profile.Gaming.LatencyFree.Enabled = true;
                            }
                            if (profile.HDRStatus.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue == 0) {
                                profile.Image.Brightness.Enabled = true;
                            }
                            // HDR status 1 also hides anti-blur; other values only disable it.
                            if (profile.HDRStatus.CmdValue == 1) {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0, Visible = false }, true);
                            }
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0 }, true);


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
