/*
 * Works out how AMA and dynamic control react when ECO-friendly mode is switched on (CmdValue 1)
 * or off (any other value). ChangeValue first checks that relatedCmd is among the commands the
 * profile builds for the given model and version. Switching on disables those two commands.
 * Switching off re-enables them only when the profile's other blocking settings are all 0. Both
 * lookup tables are empty, so any other command always yields null.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG251RX
{
    class ECOFriendly : IBehaviorChanged
    {
        /// <summary>
        /// Empty, so on the switching-on path any command other than AMA and DYNAMIC_CONTROL gets
        /// null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {

        };

        /// <summary>
        /// Empty, so on the switching-off path any command other than AMA and DYNAMIC_CONTROL gets
        /// null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {

        };

        /// <summary>
        /// Returns null when relatedCmd is not built for this model and version. On the
        /// switching-on path, every matching command gets an answer straight away, because no
        /// branch uses continue there.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,
            MonitorFactory.ModelType model, int version)
        {
            if (CmdValue == 1)
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AMA)
                        {
                            // AMA is disabled at 0 whatever the HDR status is. When HDR is active,
                            // the rule also sets Visible to false.
                            if (profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.AMA,
                                    Enabled = false,
                                    CmdValue = 0,
                                }, false);
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.AMA,
                                    Enabled = false,
                                    CmdValue = 0,
                                    Visible = false,
                                }, false);
                            }
                        }
                        else if (relatedCmd == CommandType.DYNAMIC_CONTROL)
                        {
                            // With HDR at 0, dynamic control is disabled and set to 0.
                            if (profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.DYNAMIC_CONTROL,
                                    Enabled = false,
                                    CmdValue = 0,
                                }, false);
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.AMA,
                                    Enabled = false,
                                    CmdValue = 0,
                                    Visible = false,
                                }, false);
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
                // Every value other than 1 comes here, including 0.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AMA)
                        {
                            // AMA comes back only when HDR status, image anti-blur and HDCR are
                            // all 0. Example: with ECO mode off and ImageAntiBlur still at 1, the
                            // branch continues and the call returns null.
                            if (profile.HDRStatus.CmdValue != 0
                                || profile.Perfessional.ImageAntiBlur.CmdValue != 0
                                || profile.Perfessional.HDCR.CmdValue != 0)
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
                        else if (relatedCmd == CommandType.DYNAMIC_CONTROL)
                        {
                            // Dynamic control is re-enabled at 0 unless HDR is active.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.DYNAMIC_CONTROL,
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

            // Reached when relatedCmd is not built, or when a matching entry was skipped by
            // continue.
            return null;
        }
    }
}
