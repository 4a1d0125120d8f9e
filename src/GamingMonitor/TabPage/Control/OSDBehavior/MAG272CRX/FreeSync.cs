/*
 * Handles a FreeSync change on this model by adjusting the profile and returning a rule for
 * Overdrive. When CmdValue is 1, ChangeValue first writes 1 into the profile's adaptive-sync
 * value. Then, if relatedCmd is among the commands BuildAllCMD lists for the model and version, it
 * treats Overdrive in code. Both tables are empty, so any other command gets null on the value-1
 * path, and every command gets null on the path for other values. The Overdrive case reads
 * HDRStatus, HDCR and RefreshRateHz.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272CRX
{
    class FreeSync : IBehaviorChanged
    {
      

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {
            if (CmdValue == 1)
            {
                // This is written before the membership check, so it holds even when the method
                // returns null. It sets the value rather than an Enabled flag, and only when
                // CmdValue is 1.
                profile.Gaming.AdaptiveSync.CmdValue = 1;
                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        if (relatedCmd == CommandType.Overdrive)
                        {
                            // With HDRStatus not 0, nothing is changed and no rule is returned
                            // from this branch.
                            if (profile.HDRStatus.CmdValue == 0)
                            {
                                // These enables happen whenever HDRStatus is 0, even if the
                                // refresh-rate check below fails and no rule is returned.
                                profile.Perfessional.HDCR.Enabled = true;
                                profile.Gaming.ResponseTime.Enabled = true;
                                // Brightness is enabled only while the profile's HDCR value is 0.
                                if (profile.Perfessional.HDCR.CmdValue == 0) 
                                {
                                     profile.Image.Brightness.Enabled = true;
                                }
                               
                                
                                // A rate of 165 returns the enabled Overdrive rule. A rate of 60
                                // applies only the enables above, and the method ends with null.
                                if (profile.RefreshRateHz.CmdValue > 75)
                                {

                                    return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overdrive, Enabled = true, CmdValue = 0 }, true);
                                }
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
                        
                        // The table is empty, so every matched command on this path gets null.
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
            // Reached when no built command matches, or when the Overdrive branch returned
            // nothing.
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
