/*
 * Works out the change to a related OSD command when FreeSync on this model is switched.
 * ChangeValue enables the profile's adaptive-sync entry, then accepts relatedCmd only if
 * BuildAllCMD lists it for the model and version. For value 1, the Overdrive case reads the
 * profile's refresh rate and ImageAntiBlur value and may enable response time and brightness.
 * Other commands come from EnableBehaviorDictionary. Any other value consults only
 * DisableBehaviorDictionary, which is empty, so that path ends in null.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG270CR
{
    class FreeSync : IBehaviorChanged
    {
      

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {
            profile.Gaming.AdaptiveSync.Enabled = true;
            if (CmdValue == 1)
            {

                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        // Example: Overdrive with RefreshRateHz 144 enters here. At 75 or below it
                        // falls to the table, which has no Overdrive entry, giving null.
                        if (relatedCmd == CommandType.Overdrive && profile.RefreshRateHz.CmdValue > 75)
                        {
                            // This is set before the ImageAntiBlur check, so response time is
                            // enabled even when no rule is returned.
                            profile.Gaming.ResponseTime.Enabled = true;
                            // When ImageAntiBlur is not 1 nothing is returned. The loop moves on
                            // and, unless another built item has the same type, the method ends
                            // with null.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 1) 
                            {
                                profile.Image.Brightness.Enabled = true;
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = true, CmdValue = 0 }, true);
                            }
                            
                        }
                        else
                        {
                            // Only Frrefrestmode is listed, so every other non-Overdrive type
                            // returns null.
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
                       
                        // The table is empty, so every matched command gets null here.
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
            return null;


        }



        /// <summary>
        /// Value 1 enables Frrefrestmode with value 1 and the rule's second argument true.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            { CommandType.Frrefrestmode,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Frrefrestmode, Enabled = true, CmdValue = 1 },true) }

        };


        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
           
        };
    }


}
