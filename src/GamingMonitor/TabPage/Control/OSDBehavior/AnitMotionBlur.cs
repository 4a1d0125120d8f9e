/*
 * Decides how one related OSD command reacts when anti-motion-blur is switched, and returns a
 * BaseCmdRule with that command's new state, or null when it should stay as it is. ChangeValue
 * acts only if relatedCmd is among the commands the profile builds for the given model and
 * version. A value of 1 takes rules from EnableBehaviorDictionary, with fixed overrides for
 * MAG322CURV. Any other value takes rules from DisableBehaviorDictionary, after vetoes that read
 * the profile's HDCR, PIP/PBP, refresh-rate, FreeSync, adaptive-sync and FPS-counter values. The
 * profile is only read here, never written.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    using System.Collections.Generic;
    using GamingMonitor.Interface;
    using GamingMonitor.TabPage.Profile;
    using GamingMonitor.TabPage.Profile.Info;
    using MonitorControlLibrary;

    internal class AnitMotionBlur : IBehaviorChanged
    {
        /// <summary>
        /// Returns the rule for relatedCmd given the new CmdValue. If BuildAllCMD yields no command
        /// of that type, the loops find no match and the method ends with null.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {            
            // Only exactly 1 counts as on; 0 and every other value take the disable path.
            if (CmdValue == 1)
            {
                // Only an entry whose type equals relatedCmd is acted on. Under a match every
                // branch returns, except a MAG322CURV command that none of its checks handle,
                // which lets the loop continue.
                foreach (BaseCmd dattedcmd in profile.BuildAllCMD(model, version))
                {
                    if (dattedcmd.CmdType == relatedCmd)
                    {
                        // On MAG322CURV, response time, brightness, zero latency and screen size
                        // are disabled at 0 without forcing a change. Other models get the forced
                        // dictionary rules instead; for example, ScreenSize here gives 0 rather
                        // than the dictionary's 3.
                        if(model == MonitorFactory.ModelType.MAG322CURV)
                        {
                            if(relatedCmd == CommandType.ResponseTime)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = false, CmdValue = 0 }, false);
                            }
                            if(relatedCmd == CommandType.Brightness)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = false, CmdValue = 0 }, false);
                            }
                            if (relatedCmd == CommandType.ZeroLatency)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ZeroLatency, Enabled = false, CmdValue = 0 }, false);
                            }
                            if (relatedCmd == CommandType.ScreenSize)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 0 }, false); 
                            }
                            // Of the dictionary keys, only HDCR can still reach this lookup on
                            // MAG322CURV, because the other three returned above.
                            if(EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                        }
                        else
                        {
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
                // Disable path: the same match on relatedCmd, then vetoes that return null to
                // leave the command unchanged.
                foreach (BaseCmd dattedcmd in profile.BuildAllCMD(model, version))
                {
                    if (dattedcmd.CmdType == relatedCmd)
                    {
                        // At version 17 and above, the vetoes use FreeSync status and refresh
                        // rate. Below 17 they use the gaming adaptive-sync and FPS-counter values
                        // instead.
                        if (version >= 17)
                        {
                            // MPG34_1CQR skips the MAG322CURV overrides and the refresh-rate check
                            // on response time.
                            if (model != MonitorFactory.ModelType.MPG34_1CQR)
                            {
                                if(model == MonitorFactory.ModelType.MAG322CURV)
                                {
                                    if (relatedCmd == CommandType.ResponseTime)
                                    {
                                        // MAG322CURV re-enables response time at 0 without
                                        // forcing, and skips the vetoes that other models apply to
                                        // it below.
                                        return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = true, CmdValue = 0 }, false);
                                    }
                                    if(relatedCmd == CommandType.Brightness)
                                    {
                                        // Brightness stays as it is while HDCR is 1; otherwise it
                                        // is re-enabled at 0.
                                        if(profile.Perfessional.HDCR.CmdValue == 1)
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = true, CmdValue = 0 }, false);
                                        }
                                    }
                                    if (relatedCmd == CommandType.ScreenSize)
                                    {
                                        // Screen size is re-enabled only while FreeSync status is
                                        // 0; any other value leaves it alone.
                                        if (profile.FreeSyncStatus.CmdValue == 0)
                                        {
                                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 0 }, false);
                                        }
                                        return null;          
                                    }
                                }
                                // Example: HDCR 0, PIP/PBP 0, FreeSync 0 and a refresh value of 60
                                // gives null, because 60 is below 75, so response time is not
                                // restored.
                                if(dattedcmd.CmdType == CommandType.ResponseTime)
                                {
                                    if (profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue > 0 || profile.RefreshRateHz.CmdValue < 75 || profile.FreeSyncStatus.CmdValue == 1)
                                    {
                                        return null;
                                    }
                                }
                            }
                            else
                            {
                                // Same response-time vetoes as the branch above, minus the
                                // refresh-rate check.
                                if(dattedcmd.CmdType == CommandType.ResponseTime && (profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue > 0 || profile.FreeSyncStatus.CmdValue == 1))
                                {
                                    return null;
                                }
                            }
                            // Applies to every model at version 17 or above, including MAG322CURV
                            // commands that its block above did not return for.
                            if(dattedcmd.CmdType == CommandType.ScreenSize && (profile.FreeSyncStatus.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue > 0))
                            {
                                return null;
                            }
                        }
                        else
                        {
                            if (dattedcmd.CmdType == CommandType.ScreenSize)
                            {
                                // Below version 17, adaptive sync at 1 takes the place of FreeSync
                                // status in blocking screen size.
                                if (profile.Gaming.AdaptiveSync.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue > 0)
                                {
                                    return null;
                                }
                            }
                            if (dattedcmd.CmdType == CommandType.ResponseTime)
                            {
                                // Here an FPS counter of 0 also keeps response time unchanged.
                                if (profile.Perfessional.HDCR.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue > 0 || profile.Gaming.FPSCounter.CmdValue == 0 || profile.Gaming.AdaptiveSync.CmdValue == 1)
                                {
                                    return null;
                                }
                            }
                        }
                        // Zero latency stays unchanged while PIP/PBP is 1 or more, on every
                        // version and model.
                        if (dattedcmd.CmdType == CommandType.ZeroLatency)
                        {
                            if (profile.PIPPBP.PIPPBPOff.CmdValue >= 1)
                            {
                                return null;
                            }
                        }
                        // A key found here yields the instance stored in the dictionary, so
                        // repeated calls on one object return the same BaseCmdRule.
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
            // Reached when no built command matches, or when a MAG322CURV match on the enable path
            // falls through every check.
            return null;

        }
        /// <summary>
        /// when value is 1
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.ZeroLatency, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ZeroLatency, Enabled = false, CmdValue = 0 }, true)},
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 3 }, true) },
            {CommandType.ResponseTime, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = true, CmdValue = 2}, true) },
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = false, CmdValue = 0 }, true) }
        };
        /// <summary>
        /// when value is 0
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.ZeroLatency, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ZeroLatency, Enabled = true, CmdValue = 0 }, false)},
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 0 }, false) },
            {CommandType.ResponseTime, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ResponseTime, Enabled = true, CmdValue = 0 }, true) },
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = true, CmdValue = 0 }, false) }
        };
    }
}
