/*
 * Decides how one related OSD control responds when this setting changes on the MPG341CQRV set.
 * ChangeValue handles relatedCmd only if it appears in the profile's built command list. It then
 * either returns a stored rule from one of two tables or builds one after reading and writing
 * flags on the shared ProfileInfo. A value of 1 disables and hides controls, any other value
 * restores them where the profile allows, and null means no rule applies.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;
using GamingMonitor.Interface;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MPG341CQRV {
    class HDR : IBehaviorChanged {

        /// <summary>
        /// Rules for value 1. Each lookup returns the same stored object, not a new one.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {
            {CommandType.Brightness, new BaseCmdRule( new BaseCmd { CmdType = CommandType.Brightness, Enabled =false, CmdValue=0,Visible=false } ,false)},
            {CommandType.NightVision, new BaseCmdRule(new BaseCmd { CmdType = CommandType.NightVision, Enabled =false, CmdValue=0,Visible=false},false)},
            {CommandType.GameMode, new BaseCmdRule(new BaseCmd { CmdType = CommandType.GameMode, Enabled =false, CmdValue=0,Visible=false},false)},
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd { CmdType = CommandType.HDCR, Enabled =false, CmdValue=0,Visible=false},false)},
            {CommandType.LowBlueLight, new BaseCmdRule( new BaseCmd { CmdType = CommandType.LowBlueLight, Enabled=false, CmdValue=0,Visible=false},false)},
            {CommandType.Sharpness, new BaseCmdRule(new BaseCmd { CmdType = CommandType.Sharpness, Enabled= false, CmdValue=0,Visible=false},false)}
        };

        /// <summary>
        /// Rules for any other value. Brightness, HDCR and AntiMotionBlur are absent because
        /// earlier branches handle them, and the ScreenSize entry sets no Visible value.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {
            {CommandType.NightVision, new BaseCmdRule(new BaseCmd { CmdType = CommandType.NightVision, Enabled=true, CmdValue=0, Visible=true}, false)},
            {CommandType.GameMode, new BaseCmdRule( new BaseCmd { CmdType = CommandType.GameMode, Enabled=true, CmdValue=0, Visible=true}, false)},
            {CommandType.LowBlueLight, new BaseCmdRule( new BaseCmd { CmdType = CommandType.LowBlueLight, Enabled=true, CmdValue=0, Visible=true}, false)},
            {CommandType.Sharpness, new BaseCmdRule( new BaseCmd { CmdType = CommandType.Sharpness, Enabled=true, CmdValue=0, Visible=true}, false)},
            {CommandType.ScreenSize, new BaseCmdRule( new BaseCmd { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 0}, false) }
        };

        /// <summary>
        /// Several branches write Enabled, Visible or CmdValue on the profile directly, so those
        /// changes stay even when the method returns null.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version) {
            if (CmdValue == 1) {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        // Anti-blur goes off and hidden, and the response time and latency
                        // controls that the anti-blur case below can lock are re-enabled.
                        if (relatedCmd == CommandType.AntiMotionBlur) {
                            profile.Gaming.ResponseTime.Enabled = true;
                            profile.Gaming.LatencyFree.Enabled = true;
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0, Visible = false }, false);
                        } else if (relatedCmd == CommandType.ScreenSize) {
                            profile.Image.ScreenSize.Enabled = true;
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 0, Visible = false }, false);
                        } else if (EnableBehaviorDictionary.ContainsKey(relatedCmd)) {
                            return EnableBehaviorDictionary[relatedCmd];

                        } else {
                            return null;
                        }
                    }
                }
            } else {
                // Any value other than 1, including 0, 2 or a negative, takes this path.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        // Brightness is always made visible but is re-enabled only while anti-blur
                        // and HDCR are both 0.
                        if (relatedCmd == CommandType.Brightness) {
                            profile.Image.Brightness.Visible = true;
                            if (profile.Perfessional.ImageAntiBlur.CmdValue != 0 || profile.Perfessional.HDCR.CmdValue != 0) {
                                // continue looks for a later entry of the same type; with none the
                                // method returns null, leaving Brightness visible and its Enabled
                                // flag as it was.
                                continue;
                            }
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = true, CmdValue = 0 }, false);
                        } else if (relatedCmd == CommandType.HDCR) {
                            profile.Perfessional.HDCR.Visible = true;
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = true, CmdValue = 0 }, false);
                        } else if (relatedCmd == CommandType.AntiMotionBlur) {
                            profile.Perfessional.ImageAntiBlur.Visible = true;
                            // Anti-blur stays unavailable at 75 Hz or below, at screen size 4 or
                            // with HDCR on; for example 75 Hz ends in null, while 144 Hz at size 2
                            // with HDCR 0 goes on.
                            if (profile.RefreshRateHz.CmdValue <= 75 || profile.Image.ScreenSize.CmdValue == 4 || profile.Perfessional.HDCR.CmdValue != 0) {
                                continue;
                            }
                            // The stored anti-blur value sets the dependent controls: 0 unlocks
                            // response time, HDCR, brightness and latency, 1 locks them and zeroes
                            // latency, and other values leave them alone.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0) {
                                profile.Gaming.ResponseTime.Enabled = true;
                                profile.Perfessional.HDCR.Enabled = true;
                                profile.Image.Brightness.Enabled = true;
                                profile.Gaming.LatencyFree.Enabled = true;
                            } else if (profile.Perfessional.ImageAntiBlur.CmdValue == 1) {
                                profile.Gaming.ResponseTime.Enabled = false;
                                profile.Perfessional.HDCR.Enabled = false;
                                profile.Image.Brightness.Enabled = false;
                                profile.Gaming.LatencyFree.CmdValue = 0;
                                profile.Gaming.LatencyFree.Enabled = false;

                            }

                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, false);
                        } else if (DisableBehaviorDictionary.ContainsKey(relatedCmd)) {
                            return DisableBehaviorDictionary[relatedCmd];

                        } else {
                            return null;
                        }
                    }
                }
            }
            // Reached when no entry matched relatedCmd or a matched case used continue.
            return null;
        }

    }
}
