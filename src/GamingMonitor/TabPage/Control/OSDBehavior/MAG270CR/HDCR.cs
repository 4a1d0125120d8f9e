/*
 * Maps a change of the HDCR setting on this model to a rule for one related command. ChangeValue
 * enables the profile's adaptive-sync entry, checks relatedCmd against the commands BuildAllCMD
 * yields for the model and version, and then handles Overdrive and AMA in code. Both tables are
 * empty, so any other command type returns null on either path. The Overdrive and AMA decisions
 * read RefreshRateHz, ImageAntiBlur and HDRStatus from the profile, and may enable response time
 * as a side effect.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG270CR
{
    class HDCR : IBehaviorChanged
    {
      

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {
            // Set on every call, before the membership check.
            profile.Gaming.AdaptiveSync.Enabled = true;
            if (CmdValue == 1)
            {

                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        // With value 1 and a refresh rate above 75, such as 144, Overdrive is
                        // enabled and response time is marked enabled. At 60 the check fails and
                        // Overdrive drops to the empty table, returning null.
                        if (relatedCmd == CommandType.Overdrive && profile.RefreshRateHz.CmdValue > 75)
                        {
                            profile.Gaming.ResponseTime.Enabled = true;
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = true, CmdValue = 0 }, true);

                        }
                        else if (relatedCmd == CommandType.AMA)
                        {
                            // AMA is disabled while the setting is 1.
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = false, CmdValue = 0 }, false);
                            
                        }
                        else
                        {

                            // The table is empty, so this yields null.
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
                        // AMA is re-enabled only when ImageAntiBlur is 0 and HDRStatus is 0. With
                        // ImageAntiBlur at 1, AMA goes to the empty table and gets null.
                        if (relatedCmd == CommandType.AMA && profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            // If HDRStatus is not 0, nothing is returned inside the loop and the
                            // method normally ends with the final null.
                            if (profile.HDRStatus.CmdValue == 0)
                            {
                                // Response time is enabled together with AMA on this path.
                                profile.Gaming.ResponseTime.Enabled = true;
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = true, CmdValue = 0 }, false);
                            }
                            
                        }
                        else
                        {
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
            // Reached when no built command matches, or when a gated AMA branch returned nothing.
            return null;


        }



        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
           
        };


        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
           
        };
    }


}
