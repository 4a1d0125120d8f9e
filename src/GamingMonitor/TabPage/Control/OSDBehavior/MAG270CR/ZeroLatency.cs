/*
 * Works out how response time reacts when zero latency is switched on (CmdValue 1) or off (any
 * other value). Every call first enables adaptive sync in the profile. Switching on returns null
 * for every command, because the table is empty. Switching off unlocks response time and
 * brightness only above 75 Hz.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG270CR
{
    // this class is for MAG270CR1 OSD command behavior
    class ZeroLatency : IBehaviorChanged
    {
        /// <summary>
        /// Empty, so switching on never produces a rule.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            
        };

        /// <summary>
        /// Empty, so switching off yields null for every command except RESPONSE_TIME.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,
            MonitorFactory.ModelType model, int version)
        {
            // This runs first on every call, whatever CmdValue is and whether or not relatedCmd is
            // built.
            profile.Gaming.AdaptiveSync.Enabled = true;

            // With the table empty, this path returns null for every command.
            if (CmdValue == 1)
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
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
            else
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.RESPONSE_TIME)
                        {
                            // At 75 Hz or below the branch continues and the call returns null.
                            // Example: 144 Hz goes on to the else branch.
                            if (profile.RefreshRateHz.CmdValue <= 75)
                            {
                                continue;
                            }
                            else
                            {
                                // Response time and brightness are unlocked in the profile itself
                                // before the enabled rule is returned.
                                profile.Gaming.ResponseTime.Enabled = true;
                                profile.Image.Brightness.Enabled = true;
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.RESPONSE_TIME,
                                    Enabled = true,
                                    CmdValue = 0,
                                }, true);
                            }
                        }

                        // The table is empty, so any command other than RESPONSE_TIME gets null.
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

            // Reached when relatedCmd is not built, or when a matching entry was skipped by
            // continue.
            return null;
        }
    }
}
