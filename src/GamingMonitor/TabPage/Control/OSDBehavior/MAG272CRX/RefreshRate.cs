/*
 * Translates a refresh-rate change on this model into a rule for Overdrive, with 75 as the
 * threshold. ChangeValue checks relatedCmd against the commands BuildAllCMD lists for the model
 * and version and handles only Overdrive in code. Both tables are empty, so other command types
 * return null. Above 75, Overdrive is enabled while HDR is off. At 75 or below, a matched
 * Overdrive is disabled, response time is enabled, brightness may be enabled, and with HDRStatus 1
 * the rule also hides Overdrive.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272CRX
{
    class RefreshRate : IBehaviorChanged
    {
       
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {
            // Example: 144 takes this branch, while 75 and 60 take the other. The profile is not
            // touched on this path.
            if (CmdValue > 75)
            {

                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        if (relatedCmd == CommandType.Overdrive)
                        {
                            // With HDR on, no rule is returned and the method normally ends with
                            // the final null.
                            if (profile.HDRStatus.CmdValue == 0)
                            {

                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = true, CmdValue = 0 }, false);
                            }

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
                            // Set for every matched Overdrive change at 75 or less, before any HDR
                            // check.
                            profile.Gaming.ResponseTime.Enabled = true;
                            // Brightness is enabled only when both HDRStatus and HDCR are 0.
                            if (profile.HDRStatus.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue == 0) 
                            {
                                profile.Image.Brightness.Enabled = true;
                            }
                            // HDRStatus 1 adds Visible=false; any other HDR value gets the plain
                            // disabled rule below.
                            if (profile.HDRStatus.CmdValue == 1)
                            {
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = false, CmdValue = 0,Visible=false }, true);
                            }
                            
                            // Overdrive is disabled with the second argument true, the same as the
                            // hidden variant above.
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = false, CmdValue = 0 }, true);
                        }
                        else
                        {
                            // The table is empty, so non-Overdrive types return null.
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
            // Reached when no built command matches, or when the above-75 Overdrive branch
            // returned nothing.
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
