/*
 * Builds the rule for one related command when the value at CmdValue changes, only if relatedCmd
 * is among the commands from profile.BuildAllCMD. A value of exactly 2 applies the enable table's
 * fixed rules on models other than UC_Gaming, and most of those rules set Enabled=false. Any other
 * value takes rules from the disable table once guard checks pass. The guards read FreeSyncStatus
 * and RefreshRateHz from version 17, and Gaming.AdaptiveSync and Gaming.FPSCounter before that,
 * along with PIPPBPOff, HDCR and ImageAntiBlur.
 */
using System.Collections.Generic;

using GamingMonitor.TabPage.Profile;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using GamingMonitor.TabPage.Profile.Info;
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class ResponseTime : IBehaviorChanged
    {
        /// <summary>
        /// These rules are for value 2. ImageAdjust, ScreenSize, Super and ExtremeLowLatency get
        /// Enabled=false, while Contrast stays enabled with CmdValue 1; only Super passes false as
        /// the second argument.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            
            {CommandType.ImageAdjust, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ImageAdjust, Enabled=false, CmdValue=0}, true)
            }
            ,
            {CommandType.Contrast, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Contrast, Enabled=true, CmdValue=1}, true)
            }
            ,
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ScreenSize, Enabled=false, CmdValue=3}, true)
            }

            ,
            {CommandType.Super, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Super, Enabled=false, CmdValue=0}, false)
            }
            ,
            {CommandType.ExtremeLowLatency, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ExtremeLowLatency, Enabled=false, CmdValue=0}, true)


            }


        };
        /// <summary>
        /// These rules are for every other value. All five entries carry Enabled=true, and Contrast
        /// is the only one passing true as the second argument.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            
            {CommandType.ImageAdjust, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ImageAdjust, Enabled=true, CmdValue=0}, false)
            }
            ,
            {CommandType.Contrast, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Contrast, Enabled=true, CmdValue=0}, true)
            }
            ,
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ScreenSize, Enabled=true, CmdValue=3}, false)
            }

            ,
            {CommandType.Super, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Super, Enabled=true, CmdValue=0}, false)
            } 
            ,
            {CommandType.ExtremeLowLatency, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ExtremeLowLatency, Enabled=true, CmdValue=0}, false)


            }

        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            // Only exactly 2 takes this branch, so 0, 1 or 3 go to the re-enable branch.
            if (CmdValue == 2)
            {
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        // UC_Gaming gets no rule for value 2, because the loop runs on and the
                        // method returns null.
                        if (model != ModelType.UC_Gaming)
                        {
                            if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                            return null;
                        }

                        
                    }
                }
            }
            else
            {
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        // From version 17 on, ScreenSize is blocked by a FreeSync value of 1 or
                        // any PIPPBPOff value above 0.
                        if (version >= 17)
                        {
                            if (item.CmdType == CommandType.ScreenSize)
                            {
                                if (profile.FreeSyncStatus.CmdValue == 1
                                || profile.PIPPBP.PIPPBPOff.CmdValue > 0

                                )
                                {
                                    return null;
                                }

                            }
                            // On Gaming, any one of these conditions keeps Contrast blocked.
                            if (model == ModelType.Gaming)
                            {
                                if (item.CmdType == CommandType.Contrast
                                  && (profile.PIPPBP.PIPPBPOff.CmdValue > 0
                                  || profile.Perfessional.HDCR.CmdValue == 1
                                  || profile.FreeSyncStatus.CmdValue == 1))
                                {
                                    return null;
                                }
                               
                                
                            }
                            else if (model == ModelType.UC_Gaming)
                            {
                                // From version 17 on, UC_Gaming returns null for every command
                                // here, after the ScreenSize guard, so it never receives a
                                // re-enable rule.
                                return null;
                            }
                            else
                            {


                                if (item.CmdType == CommandType.Contrast)
                                {
                                    // Other models also need a refresh rate of at least 75 for
                                    // Contrast, so 74 returns null.
                                    if (profile.RefreshRateHz.CmdValue < 75
                                    || profile.PIPPBP.PIPPBPOff.CmdValue > 0
                                    || profile.Perfessional.HDCR.CmdValue == 1
                                    || profile.FreeSyncStatus.CmdValue == 1
                                        )
                                    {
                                        return null;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Before version 17 the model is not consulted, and UC_Gaming is
                            // treated like the other models.
                            if (item.CmdType == CommandType.ScreenSize)
                            {
                                if (profile.Gaming.AdaptiveSync.CmdValue == 1
                                || profile.PIPPBP.PIPPBPOff.CmdValue > 0

                                )
                                {
                                    return null;
                                }

                            }
                            if (item.CmdType == CommandType.Contrast)
                            {
                                // Example: an FPSCounter value of 0 blocks Contrast even when
                                // PIPPBPOff, HDCR and AdaptiveSync are all clear.
                                if (profile.Gaming.FPSCounter.CmdValue == 0
                                || profile.PIPPBP.PIPPBPOff.CmdValue > 0
                                || profile.Perfessional.HDCR.CmdValue == 1
                                || profile.Gaming.AdaptiveSync.CmdValue == 1
                                    )
                                {
                                    return null;
                                }

                            }

                        }

                        // Both version paths share this check: ImageAdjust needs PIPPBPOff at 0 or
                        // below and ImageAntiBlur not equal to 1.
                        if (item.CmdType == CommandType.ImageAdjust)
                        {
                            if (profile.PIPPBP.PIPPBPOff.CmdValue >= 1
                               || profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                )
                            {
                                return null;
                            }

                        }
                        if (item.CmdType == CommandType.Super)
                        {
                            // Super is blocked whenever HDCR or ImageAntiBlur is 1, for every
                            // model and version.
                            if (profile.Perfessional.HDCR.CmdValue == 1
                               || profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                )
                            {
                                return null;
                            }

                        }

                        // A command that passed every guard gets the table's re-enable rule; types
                        // outside the table yield null.
                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];
                        }
                        
                        return null;
                    }
                }
            }
            // This is reached when no built command matched, or for UC_Gaming with value 2.
            return null;
        }
    }
}
