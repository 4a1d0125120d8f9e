/*
 * Chooses a rule for one related command when the value at CmdValue is above or at most 75,
 * comparing strictly, so 75 counts as low. After relatedCmd is found in profile.BuildAllCMD, a
 * high value re-enables Contrast and HDCR only if guard checks pass; these read FreeSync, HDCR,
 * screen size, ImageAntiBlur and PIPPBPOff, with the version deciding whether FreeSyncStatus or
 * Gaming.AdaptiveSync is used. A low value returns Enabled=false rules for them instead. UC_Gaming
 * only ever gets a Contrast rule, and PIPPBP yields null on every path.
 */
using System.Collections.Generic;

using GamingMonitor.TabPage.Profile;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using GamingMonitor.TabPage.Profile.Info;
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class RefreshRate : IBehaviorChanged
    {

        /// <summary>
        /// These rules are for values above 75 after the guards pass, and Contrast and HDCR come
        /// back with Enabled=true and false. PIPPBP returns null before this table is read.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.PIPPBP, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.PIPPBP, Enabled=true, CmdValue=0}, false)
            }
            ,
            {CommandType.Contrast, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Contrast, Enabled=true, CmdValue=0}, false)
            }
            ,
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.HDCR, Enabled=true, CmdValue=0}, false)
            }

        };
        /// <summary>
        /// These rules are for values of 75 or below, and Contrast and HDCR carry Enabled=false and
        /// true.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.PIPPBP, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.PIPPBP, Enabled=true, CmdValue=0}, false)
            }
            ,
            {CommandType.Contrast, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Contrast, Enabled=false, CmdValue=0}, true)
            }
            ,
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.HDCR, Enabled=false, CmdValue=0}, true)
            }

        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            if (CmdValue > 75)
            {
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        // UC_Gaming only produces a Contrast rule; other types continue to the
                        // next built command and normally end at the final null.
                        if (model == ModelType.UC_Gaming)
                        {
                            if (relatedCmd == CommandType.Contrast)
                            {
                                // Example: with PIPPBPOff at 2, Contrast stays blocked. With
                                // FreeSync 0, HDCR 0, PIPPBPOff 0 and a screen size other than 3,
                                // it returns Enabled=true with value 0.
                                if (profile.FreeSyncStatus.CmdValue == 1
                                    || profile.Perfessional.HDCR.CmdValue == 1
                                    ||profile.PIPPBP.PIPPBPOff.CmdValue >0
                                    || profile.Image.ScreenSize.CmdValue == 3
                                    
                                    )
                                {
                                    return null;
                                }
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = true, CmdValue = 0 }, false);

                            }
                            continue;

                        }
                        else
                        {

                            // From version 17 on, FreeSyncStatus and PIPPBPOff are checked. Before
                            // that, Gaming.AdaptiveSync is read and PIPPBPOff is not.
                            if (version >= 17)
                            {
                                if (item.CmdType == CommandType.Contrast)
                                {
                                    // A screen size of 0 or 1 blocks both Contrast and HDCR here,
                                    // unlike the UC_Gaming test for 3.
                                    if (profile.FreeSyncStatus.CmdValue == 1
                                    || profile.Perfessional.HDCR.CmdValue == 1
                                    ||profile.Image.ScreenSize.CmdValue <= 1 
                                    || profile.PIPPBP.PIPPBPOff.CmdValue > 0
                                    )
                                    {
                                        return null;
                                    }

                                }
                                if (item.CmdType == CommandType.HDCR)
                                {
                                    // HDCR also requires ImageAntiBlur not to be 1, and HDCR
                                    // already at 1 blocks its own re-enable.
                                    if (profile.FreeSyncStatus.CmdValue == 1
                                  || profile.Perfessional.HDCR.CmdValue == 1
                                  || profile.Image.ScreenSize.CmdValue <= 1
                                  || profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                      || profile.PIPPBP.PIPPBPOff.CmdValue > 0
                                      )
                                    {
                                        return null;
                                    }
                                }

                            }
                            else
                            {

                                if (item.CmdType == CommandType.Contrast)
                                {
                                    if (profile.Gaming.AdaptiveSync.CmdValue == 1
                                   || profile.Perfessional.HDCR.CmdValue == 1
                                   || profile.Image.ScreenSize.CmdValue <= 1
                                       
                                       )
                                    {
                                        return null;
                                    }

                                }
                                if (item.CmdType == CommandType.HDCR)
                                {
                                    if (profile.Gaming.AdaptiveSync.CmdValue == 1
                                   || profile.Perfessional.HDCR.CmdValue == 1
                                   || profile.Image.ScreenSize.CmdValue <= 1
                                       || profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                       )
                                    {
                                        return null;
                                    }

                                }

                            }
                        }
                        // PIPPBP never gets a rule, because this check runs before the table
                        // lookup.
                        if (item.CmdType == CommandType.PIPPBP)
                        {
                            return null;
                        }


                        else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];
                        }

                        return null;
                    }
                }

            }
            else
            {
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        // For UC_Gaming a low value disables Contrast with true as the second
                        // argument; any other type continues and ends at null.
                        if (model == ModelType.UC_Gaming)
                        {
                            if (relatedCmd == CommandType.Contrast)
                            {

                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = false, CmdValue = 0 }, true);

                            }
                            continue;


                        }
                       
                        if (item.CmdType == CommandType.PIPPBP)
                        {
                            return null;
                        }


                        else if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            // Example: value 60 with relatedCmd HDCR on a Gaming model returns
                            // Enabled=false, CmdValue 0 and true.
                            return DisableBehaviorDictionary[relatedCmd];
                        }

                        return null;
                    }
                }
            }


            // This is reached when relatedCmd is not among the built commands.
            return null;
        }



    }

}
