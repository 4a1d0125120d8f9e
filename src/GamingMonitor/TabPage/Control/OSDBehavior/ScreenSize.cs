/*
 * Works out, for one related command, what should follow a change to the screen-size setting.
 * ChangeValue first splits on model. ModelInfo.D.PDGL271 has its own inline logic, where value 3
 * turns ULMB and ResponseTime off and any other value may turn them back on. Every other model
 * turns ULMB, ResponseTime and VRRFreeSync off for values up to 1, and tries to restore them for
 * larger values. The restore path weighs version, MPG271CR, HDCR, refresh rate, anti-blur,
 * FreeSync, FPS counter, AdaptiveSync and PIP/PBP state before falling back to the dictionary
 * rules. Only a command that profile.BuildAllCMD yields can get a rule; null means no rule.
 */
using GamingMonitor.Interface;
using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class ScreenSize : IBehaviorChanged
    {
        /// <summary>
        /// Entries turn ULMB, ResponseTime and VRRFreeSync off with forceChange true. This
        /// dictionary is consulted only on non-PDGL271 models for values of 1 or less.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {
                CommandType.ULMB,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.ULMB,
                        Enabled = false,
                        CmdValue = 0,
                    },forceChange:true)
            },
            {
                CommandType.ResponseTime,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.ResponseTime,
                        Enabled = false,
                        CmdValue = 0,
                    },forceChange : true)
            },
            {
                CommandType.VRRFreeSync,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.VRRFreeSync,
                        Enabled = false,
                        CmdValue = 0,
                    },forceChange : true)
            },
        };
        /// <summary>
        /// The reverse rules, switching the same three commands back on without forcing. They are
        /// reached on non-PDGL271 models for values above 1, and only after the blocking checks in
        /// ChangeValue have passed.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {
                CommandType.ULMB,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.ULMB,
                        Enabled = true,
                        CmdValue = 0,
                    },forceChange : false)
            },
            {
                CommandType.ResponseTime,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.ResponseTime,
                        Enabled = true,
                        CmdValue = 0,
                    },forceChange : false)
            },
            {
                CommandType.VRRFreeSync,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.VRRFreeSync,
                        Enabled = true,
                        CmdValue = 0,
                    },forceChange : false)
            }
        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            // PDGL271 bypasses both dictionaries; every outcome on this path is built inline.
            if(model == ModelInfo.D.PDGL271)
            {
                // Value 3 disables ULMB and ResponseTime outright, without forcing; any other
                // command gets null.
                if(CmdValue == 3)
                {
                    // disable
                    foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                    {
                        if(baseCmd.CmdType == relatedCmd)
                        {
                            if(relatedCmd == CommandType.ULMB){ return new BaseCmdRule(
                            new BaseCmd()
                            {
                                CmdType = CommandType.ULMB,
                                Enabled = false,
                                CmdValue = 0,
                            },forceChange : false);}
                            else if(relatedCmd == CommandType.ResponseTime){return new BaseCmdRule(
                            new BaseCmd()
                            {
                                CmdType = CommandType.ResponseTime,
                                Enabled = false,
                                CmdValue = 0,
                            },forceChange : false);}
                            else{return null;}
                        }
                    }
                }
                else
                {
                    // Enable
                    foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                    {
                        if(baseCmd.CmdType == relatedCmd)
                        {
                            if(relatedCmd == CommandType.ULMB){
                                // ULMB is re-enabled only while image anti-blur is 0.
                                if(profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                                {
                                    return new BaseCmdRule(
                                        new BaseCmd()
                                        {
                                            CmdType = CommandType.ULMB,
                                            Enabled = true,
                                            CmdValue = 0,
                                        },forceChange : false);
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            
                            else if(relatedCmd == CommandType.ResponseTime){
                                // All four conditions must hold. The refresh test is inclusive
                                // here, so 75 Hz passes, whereas the other behaviors require above
                                // 75. PIPPBPOff must also be below 1.
                                if(profile.FreeSyncStatus.CmdValue != 1 && profile.Perfessional.HDCR.CmdValue != 1 && profile.RefreshRateHz.CmdValue >= 75 && profile.PIPPBP.PIPPBPOff.CmdValue < 1)
                                {
                                    return new BaseCmdRule(
                                        new BaseCmd()
                                        {
                                            CmdType = CommandType.ResponseTime,
                                            Enabled = true,
                                            CmdValue = 0,
                                        },forceChange : false);
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            else{return null;}
                        }
                    }
                }
            }
            else
            {
                // Any value of 1 or less, including 0 and negatives, takes this path; 2 and above
                // take the restore path.
                if(CmdValue <= 1)
                {
                    // enable
                    foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                    {
                        if(baseCmd.CmdType == relatedCmd)
                        {
                            // ULMB gets its own inline rule with forceChange false, checked before
                            // the dictionary lookup.
                            if(relatedCmd == CommandType.ULMB){ return new BaseCmdRule(
                                new BaseCmd()
                                {
                                    CmdType = CommandType.ULMB,
                                    Enabled = false,
                                    CmdValue = 0,
                                },forceChange : false);}
                            else if(this.EnableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.EnableBehaviorDictionary[relatedCmd];}
                            else{return null;}
                        }
                    }
                }
                else
                {
                    //Disable
                    foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                    {
                        
                        if(baseCmd.CmdType == relatedCmd)
                        {
                            // From version 17 on, the blocking checks use FreeSync status and the
                            // refresh rate. Older versions use the FPS counter and AdaptiveSync
                            // instead.
                            if(version >= 17)
                            {
                                // Check The Special KEY for MPG271CR
                                if(model == ModelInfo.D.MPG271CR)
                                {
                                    // disable    
                                    if(profile.PIPPBP.PIPPBPOff.CmdValue > 0)
                                    {
                                        // For MPG271CR the decision ends inside this block. A
                                        // PIP/PBP value above 0 gives null; otherwise the
                                        // dictionary rule is returned. None of the later checks
                                        // run for this model.
                                        return null;
                                    }
                                    else
                                    {
                                        if(this.DisableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.DisableBehaviorDictionary[relatedCmd];}
                                        else{return null;}
                                    }
                                }
                                
                                // Any one of these conditions blocks VRRFreeSync. For example,
                                // with HDCR, anti-blur, FreeSync and PIP/PBP all 0, 60 Hz still
                                // gives null because it is below 75, while 144 Hz reaches the
                                // dictionary's enabling rule.
                                if(baseCmd.CmdType == CommandType.VRRFreeSync)
                                {
                                    if(
                                        (profile.Perfessional.HDCR.CmdValue == 1) ||
                                        (profile.RefreshRateHz.CmdValue < 75) ||
                                        (profile.Perfessional.ImageAntiBlur.CmdValue == 1) ||
                                        (profile.FreeSyncStatus.CmdValue == 1) ||
                                        (profile.PIPPBP.PIPPBPOff.CmdValue > 0)
                                    )
                                    {
                                        return null;
                                    }
                                }
                                // ResponseTime uses the same tests as VRRFreeSync, except that
                                // anti-blur is not checked.
                                if(baseCmd.CmdType == CommandType.ResponseTime)
                                {
                                    if(
                                        (profile.Perfessional.HDCR.CmdValue == 1) ||
                                        (profile.RefreshRateHz.CmdValue < 75) || 
                                        (profile.FreeSyncStatus.CmdValue == 1) ||
                                        (profile.PIPPBP.PIPPBPOff.CmdValue > 0)
                                    )
                                    {
                                        return null;
                                    }
                                }
                            }
                            else
                            {
                                if(baseCmd.CmdType == CommandType.VRRFreeSync)
                                {
                                    // Before version 17, an FPS counter value of 0 is enough on
                                    // its own to block.
                                    if(
                                        (profile.Perfessional.HDCR.CmdValue == 1) ||
                                        (profile.Gaming.FPSCounter.CmdValue == 0) ||
                                        (profile.Perfessional.ImageAntiBlur.CmdValue == 1) ||
                                        (profile.Gaming.AdaptiveSync.CmdValue == 1) || 
                                        (profile.PIPPBP.PIPPBPOff.CmdValue > 0) 
                                    )
                                    {
                                        return null;
                                    }
                                }
                                if(baseCmd.CmdType == CommandType.ResponseTime)
                                {
                                    if(
                                        (profile.Perfessional.HDCR.CmdValue == 1) ||
                                        (profile.Gaming.FPSCounter.CmdValue == 0) ||
                                        (profile.Gaming.AdaptiveSync.CmdValue == 1) || 
                                        (profile.PIPPBP.PIPPBPOff.CmdValue > 0) 
                                    )
                                    {
                                        return null;
                                    }
                                }
                            }
                            // On either version path, ULMB is blocked by any PIP/PBP value of 1 or
                            // more, or by anti-blur 1.
                            if(baseCmd.CmdType == CommandType.ULMB)
                            {
                                if(profile.PIPPBP.PIPPBPOff.CmdValue >= 1 
                                    || profile.Perfessional.ImageAntiBlur.CmdValue == 1 
                                )
                                {
                                    return null;
                                }
                            }
                            // Reached only when no blocking check returned. A command with no
                            // entry in the dictionary gets null.
                            if(this.DisableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.DisableBehaviorDictionary[relatedCmd];}
                            else{return null;}
                        }
                    }
                }
            }
            
            return null;
        }
    }
}
