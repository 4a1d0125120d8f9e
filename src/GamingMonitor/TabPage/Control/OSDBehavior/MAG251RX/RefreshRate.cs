/*
 * Works out how response time reacts when the refresh rate changes. Here CmdValue is the new rate,
 * compared against 75. Above 75, response time is enabled unless HDR is active. At 75 or below,
 * response time is disabled, and it is also hidden when HDR status is exactly 1. The low path also
 * unlocks profile controls directly. Both lookup tables are empty, so commands other than
 * RESPONSE_TIME always yield null.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG251RX
{
    class RefreshRate : IBehaviorChanged
    {
        /// <summary>
        /// Empty, so on the high-rate path every command other than RESPONSE_TIME gets null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
           
        };

        /// <summary>
        /// Empty, so on the low-rate path every command other than RESPONSE_TIME gets null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,
            MonitorFactory.ModelType model, int version)
        {
            // Only rates strictly above 75 count as high. Example: 144 takes this branch, while 75
            // and 60 take the else branch.
            if (CmdValue > 75)
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.RESPONSE_TIME)
                        {
                            // With HDR active the branch continues and the call returns null.
                            // Otherwise response time is enabled at 0.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.RESPONSE_TIME,
                                    Enabled = true,
                                    CmdValue = 0,
                                }, false);
                            }
                        }


                        // Reached only for commands other than RESPONSE_TIME, and the empty table
                        // makes the result null.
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
            else
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.RESPONSE_TIME)
                        {
                            // The profile's own ResponseTime control is enabled even though the
                            // returned rule disables response time.
                            profile.Gaming.ResponseTime.Enabled = true;

                            // Brightness is unlocked only when HDR status, HDCR and ECO-friendly
                            // mode are all 0.
                            if(profile.HDRStatus.CmdValue == 0
                                && profile.Perfessional.HDCR.CmdValue == 0
                                && profile.Global.ECOFriendly.CmdValue == 0)
                            {
                                profile.Image.Brightness.Enabled = true;
                            }

                            // Only an HDRStatus of exactly 1 also hides response time. Any other
                            // value, including 0, gives a rule that is disabled but not hidden.
                            // Both rules pass true as the second argument.
                            if(profile.HDRStatus.CmdValue == 1)
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.RESPONSE_TIME,
                                    Enabled = false,
                                    CmdValue = 0,
                                    Visible = false
                                }, true);
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.RESPONSE_TIME,
                                    Enabled = false,
                                    CmdValue = 0,
                                }, true);
                            }
                        }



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
            return null;
        }
    }
}
