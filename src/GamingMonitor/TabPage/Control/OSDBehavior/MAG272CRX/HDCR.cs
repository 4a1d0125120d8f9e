/*
 * Turns an HDCR change on this model into a rule for one related command. The only profile field
 * it changes is the response-time flag. ChangeValue first checks relatedCmd against BuildAllCMD's
 * list for the model and version. At value 1, Overdrive is enabled when the refresh rate is above
 * 75 and HDR is off; other types come from EnableBehaviorDictionary, whose single entry disables
 * AMA. At other values, AMA is re-enabled when HDRStatus and ImageAntiBlur are both 0, and the
 * disable table is empty, so other types get null.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272CRX
{
    class HDCR : IBehaviorChanged
    {
      

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {
            if (CmdValue == 1)
            {

                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        // Example: Overdrive at 144 with HDRStatus 0 matches. At 60, or with HDR
                        // on, it goes to the table, which has no Overdrive entry, so the result is
                        // null.
                        if (relatedCmd == CommandType.Overdrive && profile.RefreshRateHz.CmdValue > 75 && profile.HDRStatus.CmdValue == 0)
                        {
                            // Response time is marked enabled together with Overdrive.
                            profile.Gaming.ResponseTime.Enabled = true;
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = true, CmdValue = 0 }, true);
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
                            // If either value is not 0, the AMA branch returns nothing and the
                            // method normally ends with the final null.
                            if (profile.HDRStatus.CmdValue == 0 && profile.Perfessional.ImageAntiBlur.CmdValue==0) 
                            {
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = true, CmdValue = 0 }, false);
                            }
                        }
                        else if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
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

            // Reached when no built command matches, or when the AMA branch returned nothing.
            return null;
        }



        /// <summary>
        /// While the setting is 1, AMA is disabled at value 0. This is the only value-1 rule for a
        /// type other than Overdrive.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            { CommandType.AMA,new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = false, CmdValue = 0 },false) },
            

        };


        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
           
        };
    }


}
