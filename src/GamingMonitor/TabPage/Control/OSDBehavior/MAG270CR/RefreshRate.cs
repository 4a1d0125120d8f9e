/*
 * Turns a new refresh-rate value on this model into a rule for a related command, with 75 as the
 * threshold. ChangeValue enables the profile's adaptive-sync entry and requires relatedCmd to
 * appear in BuildAllCMD's list for the model and version. Only Overdrive is handled in code; both
 * tables are empty, so any other type gets null. Above 75, Overdrive is enabled and response time
 * follows ImageAntiBlur. At 75 or below, Overdrive is disabled and the profile's ImageAntiBlur
 * value is reset to 0.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG270CR
{
    class RefreshRate : IBehaviorChanged
    {
       
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {

            profile.Gaming.AdaptiveSync.Enabled = true;
            // CmdValue is compared against 75: 144 takes this branch, while 75 and 60 take the
            // else branch.
            if (CmdValue > 75)
            {

                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        

                        if (relatedCmd == CommandType.Overdrive)
                        {
                            // ImageAntiBlur 1 disables response time and 0 enables it; any other
                            // value leaves it as it was.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 1)
                            {
                                profile.Gaming.ResponseTime.Enabled = false;
                            }
                            else if (profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                            {
                                profile.Gaming.ResponseTime.Enabled = true;
                            }
                            // The rule is returned whatever ImageAntiBlur holds, with the second
                            // argument false.
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = true, CmdValue = 0 }, false);

                        }
                        else
                        {
                            // The table is empty, so non-Overdrive types return null.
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

                        if (relatedCmd == CommandType.Overdrive)
                        {
                            // Response time is enabled whenever the rate drops to 75 or below.
                            profile.Gaming.ResponseTime.Enabled = true;
                            // This writes the profile directly, so any behaviour that reads
                            // ImageAntiBlur afterwards sees 0, such as the FreeSync and HDCR rules
                            // on this model.
                            profile.Perfessional.ImageAntiBlur.CmdValue = 0;
                            // Overdrive is disabled with the rule's second argument true.
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = false, CmdValue = 0 }, true);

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
            // Reached only when no built command has the type relatedCmd.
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
