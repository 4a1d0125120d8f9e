/*
 * Decides how a related command reacts when FreeSync is switched for models in the default group,
 * and returns a BaseCmdRule or null for no change. Unlike AnitMotionBlur, ChangeValue writes to
 * the profile. Turning on sets gaming adaptive sync to 1, and turning off clears it for input
 * source 2 below version 19. A matching built command then passes through MAG322CURV overrides and
 * version-dependent vetoes on HDCR, PIP/PBP, screen size, refresh rate, image anti-blur and FPS
 * counter. Finally it is resolved from EnableBehaviorDictionary or DisableBehaviorDictionary.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    using System.Collections.Generic;
    using GamingMonitor.Interface;
    using GamingMonitor.TabPage.Profile;
    using GamingMonitor.TabPage.Profile.Info;
    using MonitorControlLibrary;

    internal class FreeSync : IBehaviorChanged
    {
        /// <summary>
        /// Profile writes happen before any rule is chosen, so they persist even when the method
        /// returns null.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {            
            if (CmdValue == 1)
            {
                // Set before the loop, so later reads of the profile see adaptive sync at 1.
                profile.Gaming.AdaptiveSync.CmdValue = 1;
                foreach (BaseCmd dattedcmd in profile.BuildAllCMD(model, version))
                {                    
                    if (dattedcmd.CmdType == relatedCmd)
                    {
                        // On MAG322CURV, turning on marks adaptive sync as enabled, forces
                        // anti-motion-blur off at 0, leaves response time alone and disables
                        // screen size at 3 without forcing. PIP/PBP, OD and refresh rate still
                        // come from the dictionary.
                        if(model == MonitorFactory.ModelType.MAG322CURV)
                        {
                            profile.Gaming.AdaptiveSync.Enabled = true;
                            if(relatedCmd == CommandType.AntiMotionBlur)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0 }, true);
                            }
                            else if(relatedCmd == CommandType.ResponseTime)
                            {
                                return null;
                            }
                            else if (relatedCmd == CommandType.ScreenSize)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 3 }, false);
                            }
                            if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                        }
                        else
                        {
                            // Other models take the forced dictionary rules: PIP/PBP,
                            // anti-motion-blur and response time are disabled, and screen size is
                            // set to 3.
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
                // Below version 19, turning FreeSync off while input source is 2 also clears
                // adaptive sync; version 19 and above leave it set.
                if(version < 19)
                {
                    if(profile.Global.InputSource.CmdValue == 2)
                    {
                        profile.Gaming.AdaptiveSync.CmdValue = 0;
                    }
                }

                foreach (BaseCmd dattedcmd in profile.BuildAllCMD(model, version))
                {
                    if (dattedcmd.CmdType == relatedCmd)
                    {
                        // At version 17 and above the vetoes check refresh rate; below 17 they
                        // check the FPS counter instead.
                        if (version >= 17)
                        {
                            if (model != MonitorFactory.ModelType.MPG34_1CQR)
                            {
                                if(model == MonitorFactory.ModelType.MAG322CURV)
                                {
                                    profile.Gaming.AdaptiveSync.Enabled = true;
                                    if (relatedCmd == CommandType.AntiMotionBlur)
                                    {
                                        // Example: screen size 3 with HDCR 0, refresh 144 and
                                        // PIP/PBP 0 still gives null, because screen size 3 alone
                                        // keeps anti-motion-blur off.
                                        if(profile.Image.ScreenSize.CmdValue == 3 || profile.Perfessional.HDCR.CmdValue == 1 || profile.RefreshRateHz.CmdValue < 75 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1)
                                        {
                                            return null;
                                        }
                                        return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, false);
                                    }
                                    else if(relatedCmd == CommandType.ResponseTime)
                                    {
                                        // On MAG322CURV this behavior never changes response time,
                                        // whether FreeSync is turned on or off.
                                        return null;
                                    }
                                }

                                if(dattedcmd.CmdType == CommandType.ResponseTime)
                                {
                                    // A screen-size value at or below 1 blocks response time, and
                                    // so does image anti-blur at 1.
                                    if (profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1 || profile.RefreshRateHz.CmdValue < 75 || profile.Perfessional.ImageAntiBlur.CmdValue == 1)
                                    {
                                        return null;
                                    }
                                }
                            }
                            else
                            {
                                // MPG34_1CQR skips the refresh-rate and image anti-blur checks on
                                // response time.
                                if (dattedcmd.CmdType == CommandType.ResponseTime && (profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1))
                                {
                                    return null;
                                }                                
                            }

                            // At version 17 and above, anti-motion-blur stays unchanged under any
                            // of these four conditions. MAG322CURV already returned for this
                            // command above.
                            if(dattedcmd.CmdType == CommandType.AntiMotionBlur && ((profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1 || profile.RefreshRateHz.CmdValue < 75)))
                            {
                                return null;
                            }
                        }
                        else
                        {
                            if (dattedcmd.CmdType == CommandType.ResponseTime)
                            {
                                // Below version 17, an FPS counter of 0 takes the place of the
                                // refresh-rate check.
                                if (profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1 || profile.Gaming.FPSCounter.CmdValue == 0 || profile.Perfessional.ImageAntiBlur.CmdValue == 1)
                                {
                                    return null;
                                }
                            }

                            if(dattedcmd.CmdType == CommandType.AntiMotionBlur)
                            {
                                if (profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1 || profile.Gaming.FPSCounter.CmdValue == 0)
                                {
                                    return null;
                                }
                            }

                        }

                        // Screen size stays as it is while PIP/PBP is active or image anti-blur is
                        // 1, on every version.
                        if (dattedcmd.CmdType == CommandType.ScreenSize)
                        {
                            if (profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Perfessional.ImageAntiBlur.CmdValue == 1)
                            {
                                return null;
                            }
                        }

                        // The off rules use the same keys as the on rules but re-enable each
                        // command without forcing; ScreenSize keeps 3. The OD and RefreshRateHz
                        // rules are identical in both dictionaries.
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
            // Reached when no built command matches, or when a MAG322CURV match on the on path
            // falls through every check.
            return null;

        }
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.PIPPBPOff, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.PIPPBPOff, Enabled = false, CmdValue = 0 }, true)},
            {CommandType.AntiMotionBlur, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0 }, true) },
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 3 }, true) },
            {CommandType.ResponseTime, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = false, CmdValue = 0 }, true) },
            {CommandType.OD, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.OD, Enabled = true, CmdValue = 0}, false) },
            {CommandType.RefreshRateHz, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.RefreshRateHz, Enabled = true, CmdValue = 0}, false) }
        };
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.PIPPBPOff, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.PIPPBPOff, Enabled = true, CmdValue = 0 }, false)},
            {CommandType.AntiMotionBlur, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, false) },
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 3 }, false) },
            {CommandType.ResponseTime, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = true, CmdValue = 0 }, false) },
            {CommandType.OD, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.OD, Enabled = true, CmdValue = 0}, false) },
            {CommandType.RefreshRateHz, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.RefreshRateHz, Enabled = true, CmdValue = 0}, false) }
        };
    }
}
