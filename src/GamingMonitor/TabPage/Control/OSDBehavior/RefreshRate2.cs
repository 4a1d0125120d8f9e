/*
 * Returns the rule for one related command after the value at CmdValue changes, using 75 as a
 * strict threshold, but only when relatedCmd is among the commands from profile.BuildAllCMD. Both
 * rule tables are empty, so every result is either one of the two explicit Contrast rules or null.
 */
using System.Collections.Generic;

using GamingMonitor.TabPage.Profile;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using GamingMonitor.TabPage.Profile.Info;
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class RefreshRate2 : IBehaviorChanged
    {

        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
          
        };
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
           
        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            if (CmdValue > 75)
            {
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        if (profile.HDRStatus.CmdValue == 0)//if it'not HDR mode
                        {
                            // Above 75 with HDR value 0, the returned rule names Contrast whatever
                            // relatedCmd is. Any other HDR value misses the empty table and
                            // returns null.
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = true, CmdValue = 0 }, false);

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
                        // At 75 or below, changing Contrast also resets ImageAntiBlur to 0 in the
                        // profile, then returns Enabled=false with true; every other type returns
                        // null.
                        if (relatedCmd == CommandType.Contrast)
                        {
                            //show overdrive option
                            profile.Gaming.ResponseTime.Enabled = true;
                            profile.Perfessional.ImageAntiBlur.CmdValue = 0;
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = false, CmdValue = 0 }, true);
                        }
                        else if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];
                        }

                        return null;
                    }
                }

            }

            // This is reached when no built command matched relatedCmd.
            return null;
        }
    }
}
