/*
 * Decides how a related command reacts when anti-motion-blur changes on MPG341CQR, and returns a
 * BaseCmdRule or null for no change. Before choosing, ChangeValue treats the request as off and
 * clears the profile's ImageAntiBlur whenever HDR is on or the refresh value is below 75. Turning
 * on then applies fixed rules for screen size, PIP/PBP, HDCR and brightness, and
 * EnableBehaviorDictionary for everything else. Turning off handles brightness directly and uses
 * DisableBehaviorDictionary otherwise.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    using System.Collections.Generic;
    using GamingMonitor.Interface;
    using GamingMonitor.TabPage.Profile;
    using GamingMonitor.TabPage.Profile.Info;
    using MonitorControlLibrary;

    internal class AntiMotionBlur2 : IBehaviorChanged
    {
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            // This writes into the caller's profile, so ImageAntiBlur reads 0 after the call.
            // Example: a refresh value of 60 with CmdValue 1 takes the off path.
            if (profile.HDRStatus.CmdValue == 1 || profile.RefreshRateHz.CmdValue < 75)
            {
                CmdValue = 0;
                profile.Perfessional.ImageAntiBlur.CmdValue = 0;
            }

            if (CmdValue == 1)
            {
                foreach (BaseCmd dattedcmd in profile.BuildAllCMD(model, version))
                {
                    if (dattedcmd.CmdType == relatedCmd)
                    {
                        // Screen size is reset to 0 and forced only while it holds 4. Any other
                        // screen-size value falls through to the dictionary, which has no
                        // ScreenSize key, so the result is null.
                        if (relatedCmd == CommandType.ScreenSize && profile.Image.ScreenSize.CmdValue == 4)
                        {
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 0 }, true);
                        }
                        else if (relatedCmd == CommandType.PIPPBPOff)
                        {
                            // Turning on also marks the profile's screen size as enabled, before
                            // the PIP/PBP rule is chosen.
                            profile.Image.ScreenSize.Enabled = true;
                            if(profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.PIPPBPOff, Enabled = true, CmdValue = 0 }, true);
                        }
                        else if (relatedCmd == CommandType.HDCR)
                        {
                            if(profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = true, CmdValue = 0 }, true);
                        }
                        else if (relatedCmd == CommandType.Brightness)
                        {
                            // Brightness is disabled at 0 without a forced change.
                            if (profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = false, CmdValue = 0 }, false);
                        }
                        else
                        {
                            // Response time is disabled at 1, and FreeSync status (0) and zero
                            // latency (1) are both forced.
                            if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                            else
                            {
                                return null;
                            }
                        }

                    }

                }
            }
            else
            {
                foreach (BaseCmd dattedcmd in profile.BuildAllCMD(model, version))
                {
                    if (dattedcmd.CmdType == relatedCmd)
                    {
                        // On the off path brightness is re-enabled at 0, unforced, when HDR status
                        // is 0.
                        if (relatedCmd == CommandType.Brightness)
                        {
                            if (profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = true, CmdValue = 0 }, false);
                        }
                        else
                        {
                            // Only ResponseTime has an off rule: it is re-enabled at 1. Every
                            // other type gives null.
                            if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return DisableBehaviorDictionary[relatedCmd];
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            // Reached when no built command matches relatedCmd, or when a command matched but an
            // HDR check skipped its return.
            return null;
        }
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.ResponseTime, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = false, CmdValue = 1 }, false)},
            {CommandType.FreeSyncStatus, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.FreeSyncStatus, Enabled = true, CmdValue = 0 }, true) },
            {CommandType.ZeroLatency, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ZeroLatency, Enabled = true, CmdValue = 1 }, true) }
        };
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {          
            {CommandType.ResponseTime, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = true, CmdValue = 1 }, false)}
        };
    }
}
