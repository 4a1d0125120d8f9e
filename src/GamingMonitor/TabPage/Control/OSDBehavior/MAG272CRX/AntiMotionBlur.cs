/*
 * Decides how a related OSD command reacts when anti-motion-blur changes on this model, with most
 * rules gated on the profile's HDR or FreeSync status. ChangeValue writes no profile fields. It
 * only checks that relatedCmd is among the commands BuildAllCMD builds for the model and version,
 * then returns a rule or null. Value 1 handles Sharpness, AMA, Overclocking and Frrefrestmode in
 * code and sends other types to EnableBehaviorDictionary. Any other value handles AMA and
 * Sharpness in code and uses DisableBehaviorDictionary for the rest. A gated case whose condition
 * fails returns nothing inside the loop and usually ends in the final null.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272CRX
{
    class AntiMotionBlur : IBehaviorChanged
    {
      

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {
            // Only exactly 1 takes this path; any other value goes to the else branch.
            if (CmdValue == 1)
            {

                // The first built item whose type equals relatedCmd decides the result.
                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        if (relatedCmd == CommandType.Sharpness)
                        {
                           
                            // Sharpness stays enabled at 0 only while HDRStatus is 0. With HDR at
                            // 1 the loop continues, and the result is null unless a later built
                            // item matches.
                            if (profile.HDRStatus.CmdValue == 0)
                            {

                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Sharpness, Enabled = true, CmdValue = 0 }, true);
                            }

                        }
                        else if (relatedCmd == CommandType.AMA)
                        {
                            // AMA is disabled only while HDRStatus is 0.
                            if (profile.HDRStatus.CmdValue == 0)
                            {

                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = false, CmdValue = 0 }, false);
                            }
                        }
                        else if (relatedCmd == CommandType.Overclocking)
                        {
                            // Overclocking is handled here rather than through the table, and only
                            // when HDRStatus is 0.
                            if (profile.HDRStatus.CmdValue == 0)
                            {

                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overclocking, Enabled = false, CmdValue = 0 }, false);
                            }
                        }
                        else if (relatedCmd == CommandType.Frrefrestmode)
                        {
                            // Frrefrestmode is gated on FreeSyncStatus, not HDR. With FreeSync at
                            // 0 it is disabled with the second argument true; otherwise this
                            // branch returns no rule.
                            if (profile.FreeSyncStatus.CmdValue == 0)
                            {

                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Frrefrestmode, Enabled = false, CmdValue = 0 }, true);
                            }
                        }
                        else
                        {
                            // Only MPRTMode is listed, enabled with the second argument true.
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
                           
                            // AMA is re-enabled only when both HDRStatus and the profile's HDCR
                            // value are 0.
                            if (profile.HDRStatus.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue == 0)
                            {

                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = true, CmdValue = 0 }, false);
                            }

                        }else if (relatedCmd == CommandType.Sharpness)
                        {
                            if (profile.HDRStatus.CmdValue == 0)
                            {

                                // Sharpness is enabled again with the second argument false,
                                // unlike the true used on the value-1 path.
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Sharpness, Enabled = true, CmdValue = 0 }, false);
                            }
                        } else
                        {
                            // Only Overclocking and Frrefrestmode have entries here; any other
                            // type returns null.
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



        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
           {
           CommandType.MPRTMode,new BaseCmdRule(new BaseCmd { CmdType = CommandType.MPRTMode, Enabled = true, CmdValue = 0 },true)
           }
        };


        /// <summary>
        /// At values other than 1, Overclocking is enabled with value 1 and Frrefrestmode is
        /// enabled with value 0.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            { CommandType.Overclocking,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overclocking, Enabled = true, CmdValue = 1 },false) },
            { CommandType.Frrefrestmode,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Frrefrestmode, Enabled = true, CmdValue = 0 },false) }

        };
    }


}
