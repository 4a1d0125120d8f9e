/*
 * Works out how response time and anti-motion blur react when FreeSync is switched on (CmdValue
 * 1). Switching on also writes state directly into the shared profile: adaptive sync, plus the
 * enabled flags of several controls. Any other CmdValue only confirms that relatedCmd exists and
 * then returns null, because the switching-off table is empty.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG251RX
{
    class FreeSync : IBehaviorChanged
    {
        /// <summary>
        /// Empty, so any switching-on command without its own branch gets null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
           
        };

        /// <summary>
        /// Empty, so the switching-off path returns null for every command.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {

        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,
            MonitorFactory.ModelType model, int version)
        {
            if (CmdValue == 1)
            {
                // This runs before the lookup, so adaptive sync is turned on even when relatedCmd
                // is not built and the call returns null. The switching-off path does not reset
                // it.
                profile.Gaming.AdaptiveSync.CmdValue = 1;

                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.RESPONSE_TIME
                            && profile.HDRStatus.CmdValue == 0)
                        {
                            // With HDR off, the HDCR and response-time controls in the profile
                            // itself are unlocked before any rule is chosen.
                            profile.Perfessional.HDCR.Enabled = true;
                            profile.Gaming.ResponseTime.Enabled = true;
                            // Brightness is unlocked only when HDCR and ECO-friendly mode are both
                            // 0.
                            if (profile.Perfessional.HDCR.CmdValue == 0
                                && profile.Global.ECOFriendly.CmdValue == 0)
                            {
                                profile.Image.Brightness.Enabled = true;
                            }
                            
                            // A rule is returned only above 75 Hz. At 75 Hz or below, control
                            // falls through to the else branch below, where the empty table gives
                            // null. Example: at 60 Hz the controls above are still unlocked, but
                            // the call returns null.
                            if (profile.RefreshRateHz.CmdValue > 75)
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = relatedCmd,
                                    Enabled = true,
                                    CmdValue = 0,
                                }, true);
                            }
                        }

                        if (relatedCmd == CommandType.ANTI_MOTION_BLUR)
                        {
                            // When image anti-blur is 0, the returned rule targets RESPONSE_TIME,
                            // enabled with value 1. When image anti-blur is nonzero, the branch
                            // continues and the call returns null.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.RESPONSE_TIME,
                                    Enabled = true,
                                    CmdValue = 1,
                                }, true);
                            }
                        }
                        else
                        {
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
                // Any value other than 1 comes here. With the table empty, a matching command
                // always gets null.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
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
