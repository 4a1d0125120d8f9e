/*
 * Applies the effects of an HDR change on this model to one related command and to several profile
 * entries. ChangeValue checks relatedCmd against the commands BuildAllCMD lists for the model and
 * version. For value 1, Overdrive is hidden and disabled in code, and AMA, ODHUD, Sharpness,
 * DynamicContrast, FreeSync and Blacklevel are hidden and disabled through
 * EnableBehaviorDictionary. For any other value, AMA, Overdrive and Sharpness are decided in code
 * from ImageAntiBlur, HDCR and RefreshRateHz. That path also makes brightness, ImageAntiBlur or
 * HDCR visible. ODHUD, DynamicContrast, FreeSync and Blacklevel are shown and enabled again from
 * DisableBehaviorDictionary.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272CRX
{
    class HDR : IBehaviorChanged
    {
        
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        { 

            // Only exactly 1 takes this path; every other value takes the restore path.
            if (CmdValue == 1)
            {

                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        if (relatedCmd == CommandType.Overdrive)
                        {

                            // Response time is marked enabled even though the Overdrive rule
                            // itself is disabled and hidden.
                            profile.Gaming.ResponseTime.Enabled = true;
                            // This rule and the value-1 table entries assign Visible=false, while
                            // most other rules in these behaviours do not assign Visible at all.
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = false, CmdValue = 0,Visible=false }, false);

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
                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AMA)
                        {
                            // Brightness is made visible whenever AMA is matched on this path,
                            // before and regardless of the check below.
                            profile.Image.Brightness.Visible = true;
                            // AMA is enabled only if both ImageAntiBlur and HDCR are 0. Otherwise
                            // no rule comes from this branch, and the method normally ends with
                            // null.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue == 0) 
                            {
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = true, CmdValue = 0 }, false);
                            }
                           
                        }
                        else if (relatedCmd == CommandType.Overdrive)
                        {
                            // ImageAntiBlur is made visible whatever the refresh rate is.
                            profile.Perfessional.ImageAntiBlur.Visible = true;

                            // Example: 144 with HDCR 0 restores Overdrive, while 60 or HDCR 1
                            // returns nothing here.
                            if (profile.RefreshRateHz.CmdValue > 75 && profile.Perfessional.HDCR.CmdValue==0)
                            {
                                // Response time follows ImageAntiBlur: 1 disables it, 0 enables
                                // it, and any other value leaves it unchanged.
                                if (profile.Perfessional.ImageAntiBlur.CmdValue == 1) {
                                    profile.Gaming.ResponseTime.Enabled = false;
                                }
                                else if (profile.Perfessional.ImageAntiBlur.CmdValue==0)
                                {
                                    profile.Gaming.ResponseTime.Enabled = true;
                                }
                                
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = true, CmdValue = 0 }, false);
                            }
                           
                        } else if (relatedCmd == CommandType.Sharpness)
                        {
                            // Sharpness is restored unconditionally and HDCR is made visible.
                            // Sharpness has no entry in the disable table, so this branch is its
                            // only restore rule.
                            profile.Perfessional.HDCR.Visible = true;
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Sharpness, Enabled = true, CmdValue = 0 }, false);
                        } else
                        {
                            // ODHUD, DynamicContrast, FreeSync and Blacklevel are restored from
                            // the table. AMA, Overdrive and Sharpness never reach this lookup.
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
            
            // Reached when no built command matches, or when a gated branch returned nothing.
            return null;


        }



        /// <summary>
        /// Value-1 rules: each one is disabled and hidden at value 0, with the second argument
        /// false.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            { CommandType.AMA,new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = false, CmdValue = 0 ,Visible=false},false) },
            { CommandType.ODHUD,new BaseCmdRule(new BaseCmd { CmdType = CommandType.ODHUD, Enabled = false, CmdValue = 0 ,Visible=false},false) },
            { CommandType.Sharpness,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Sharpness, Enabled = false, CmdValue = 0 ,Visible=false},false) },
            { CommandType.DynamicContrast,new BaseCmdRule(new BaseCmd { CmdType = CommandType.DynamicContrast, Enabled = false, CmdValue = 0 ,Visible=false},false) },
            { CommandType.FreeSync,new BaseCmdRule(new BaseCmd { CmdType = CommandType.FreeSync, Enabled = false, CmdValue = 0 ,Visible=false},false) },
            { CommandType.Blacklevel,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Blacklevel, Enabled = false, CmdValue = 0 ,Visible=false},false) }

        };


        /// <summary>
        /// Restore rules for types not handled in code, each enabled and visible at value 0. AMA
        /// and Sharpness have no entry because the branches above handle them.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            { CommandType.ODHUD,new BaseCmdRule(new BaseCmd { CmdType = CommandType.ODHUD, Enabled = true, CmdValue = 0 ,Visible=true},false) },
            { CommandType.DynamicContrast,new BaseCmdRule(new BaseCmd { CmdType = CommandType.DynamicContrast, Enabled = true, CmdValue = 0 ,Visible=true},false) },
            { CommandType.FreeSync,new BaseCmdRule(new BaseCmd { CmdType = CommandType.FreeSync, Enabled = true, CmdValue = 0 ,Visible=true},false) },
            { CommandType.Blacklevel,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Blacklevel, Enabled = true, CmdValue = 0 ,Visible=true},false) }

        };
    }


}
