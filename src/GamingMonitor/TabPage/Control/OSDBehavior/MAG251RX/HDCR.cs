/*
 * Works out how response time and AMA react when HDCR is switched on (CmdValue 1) or off (any
 * other value). ChangeValue first checks that relatedCmd is among the commands the profile builds
 * for the given model and version. Switching on unlocks response time under some conditions and
 * disables AMA through the table. Switching off re-enables AMA only when no other blocking setting
 * is on.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG251RX
{
    class HDCR : IBehaviorChanged
    {
        /// <summary>
        /// While HDCR is on, AMA is disabled and set to 0.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.AMA, new BaseCmdRule(new BaseCmd{CmdType = CommandType.AMA, Enabled = false, CmdValue = 0}, false) },
        };

        /// <summary>
        /// Empty, so switching off yields null for everything except AMA.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {

        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,
            MonitorFactory.ModelType model, int version)
        {
            if (CmdValue == 1)
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        // Response time is unlocked only above 75 Hz with HDR off, and the
                        // profile's own ResponseTime control is enabled as well. Example: at 144
                        // Hz with HDR 0 the rule is returned. At 60 Hz, RESPONSE_TIME falls to the
                        // table, which has no entry for it, so the result is null.
                        if (relatedCmd == CommandType.RESPONSE_TIME
                            && profile.RefreshRateHz.CmdValue > 75
                            && profile.HDRStatus.CmdValue == 0)
                        {
                            profile.Gaming.ResponseTime.Enabled = true;
                            return new BaseCmdRule(new BaseCmd
                            {
                                CmdType = CommandType.RESPONSE_TIME,
                                Enabled = true,
                                CmdValue = 0,
                            }, true);
                        }
                        else
                        {
                            // Only AMA is listed in the table, so it is the only command that gets
                            // a rule here.
                            if (this.EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return this.EnableBehaviorDictionary[relatedCmd];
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
                // Every value other than 1 comes here, including 0.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AMA)
                        {
                            // AMA is re-enabled only when HDR status, image anti-blur and
                            // ECO-friendly mode are all 0. If any of them is on, the branch
                            // continues and the call returns null.
                            if (profile.HDRStatus.CmdValue != 0
                                || profile.Perfessional.ImageAntiBlur.CmdValue != 0
                                || profile.Global.ECOFriendly.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.AMA,
                                    Enabled = true,
                                    CmdValue = 0,
                                }, false);
                            }
                        }
                        else
                        {
                            // The table is empty, so this always ends in null.
                            if (this.DisableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return this.DisableBehaviorDictionary[relatedCmd];
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
