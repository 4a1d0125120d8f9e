/*
 * Works out how a wide set of commands react when HDR is switched on (CmdValue 1) or off (any
 * other value). Switching on disables and hides six commands through the table, and also disables
 * and hides response time. Switching off restores AMA, response time, overdrive and dynamic
 * control through explicit branches, each with its own conditions, and restores three more
 * commands through the table. Several branches also write Visible or Enabled flags directly on the
 * shared profile, in some cases before checking whether a rule will be returned.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG251RX
{
    class HDR : IBehaviorChanged
    {
        /// <summary>
        /// While HDR is on, each of these commands is disabled, set to 0 and hidden.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.AMA, new BaseCmdRule(new BaseCmd{CmdType = CommandType.AMA, Enabled = false, CmdValue = 0, Visible = false}, false) },
            {CommandType.VIVID_COLOR, new BaseCmdRule(new BaseCmd{CmdType = CommandType.VIVID_COLOR, Enabled = false, CmdValue = 0, Visible = false}, false) },
            {CommandType.LOW_INPUT_LATENCY, new BaseCmdRule(new BaseCmd{CmdType = CommandType.LOW_INPUT_LATENCY, Enabled = false, CmdValue = 0, Visible = false}, false) },
            {CommandType.OVERDRIVE, new BaseCmdRule(new BaseCmd{CmdType = CommandType.OVERDRIVE, Enabled = false, CmdValue = 0, Visible = false}, false) },
            {CommandType.DYNAMIC_CONTROL, new BaseCmdRule(new BaseCmd{CmdType = CommandType.DYNAMIC_CONTROL, Enabled = false, CmdValue = 0, Visible = false}, false) },
            {CommandType.HDR_SETTING, new BaseCmdRule(new BaseCmd{CmdType = CommandType.HDR_SETTING, Enabled = false, CmdValue = 0, Visible = false}, false) },
        };

        /// <summary>
        /// Switching off restores only these three through the table. AMA, overdrive and dynamic
        /// control have explicit branches because they depend on other settings.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {

            {CommandType.VIVID_COLOR, new BaseCmdRule(new BaseCmd{CmdType = CommandType.VIVID_COLOR, Enabled = true, CmdValue = 0, Visible = true}, false) },
            {CommandType.LOW_INPUT_LATENCY, new BaseCmdRule(new BaseCmd{CmdType = CommandType.LOW_INPUT_LATENCY, Enabled = true, CmdValue = 0, Visible = true}, false) },
            {CommandType.HDR_SETTING, new BaseCmdRule(new BaseCmd{CmdType = CommandType.HDR_SETTING, Enabled = true, CmdValue = 0, Visible = true}, false) },

        };

        /// <summary>
        /// Returns null when relatedCmd is not built for this model and version. The switching-on
        /// path always answers the first matching entry, because it never uses continue.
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
                        if (relatedCmd == CommandType.RESPONSE_TIME)
                        {
                            // The profile's own ResponseTime control is marked enabled, while the
                            // returned rule disables and hides response time.
                            profile.Gaming.ResponseTime.Enabled = true;
                            return new BaseCmdRule(new BaseCmd
                            {
                                CmdType = CommandType.RESPONSE_TIME,
                                Enabled = false,
                                CmdValue = 0,
                                Visible = false,
                            }, false);
                        }
                        else
                        {
                            // Any command in the table gets its disabled, hidden rule. Commands
                            // not in the table get null.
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
                            // Brightness is made visible before the check, so this happens even
                            // when AMA stays blocked.
                            profile.Image.Brightness.Visible = true;

                            // AMA comes back only when image anti-blur, HDCR and ECO-friendly mode
                            // are all 0.
                            if (profile.Perfessional.ImageAntiBlur.CmdValue != 0
                                || profile.Perfessional.HDCR.CmdValue != 0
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
                        else if (relatedCmd == CommandType.RESPONSE_TIME)
                        {
                            // Image anti-blur is made visible whether or not the condition below
                            // lets response time through.
                            profile.Perfessional.ImageAntiBlur.Visible = true;

                            // At 75 Hz or below, or with HDCR on, no rule is produced. Example: at
                            // 144 Hz with HDCR 0, control goes on to the else branch.
                            if (profile.RefreshRateHz.CmdValue <= 75
                                || profile.Perfessional.HDCR.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                // An image anti-blur value of 1 locks the profile's ResponseTime
                                // control and 0 unlocks it. Any other value leaves the control as
                                // it is. The returned rule is enabled in every case.
                                if(profile.Perfessional.ImageAntiBlur.CmdValue == 1)
                                {
                                    profile.Gaming.ResponseTime.Enabled = false;
                                }
                                else if (profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                                {
                                    profile.Gaming.ResponseTime.Enabled = true;
                                }

                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.RESPONSE_TIME,
                                    Enabled = true,
                                    CmdValue = 0,
                                }, false);
                                
                            }
                        }
                        else if (relatedCmd == CommandType.OVERDRIVE)
                        {
                            // HDCR is made visible, and overdrive is re-enabled whatever the other
                            // settings are.
                            profile.Perfessional.HDCR.Visible = true;
                            return new BaseCmdRule(new BaseCmd
                            {
                                CmdType = CommandType.OVERDRIVE,
                                Enabled = true,
                                CmdValue = 0,
                            }, false);
                        }
                        else if(relatedCmd == CommandType.DYNAMIC_CONTROL)
                        {
                            // Dynamic control is re-enabled at 0 unless ECO-friendly mode is on.
                            if (profile.Global.ECOFriendly.CmdValue != 0)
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
                            // VIVID_COLOR, LOW_INPUT_LATENCY and HDR_SETTING come back enabled and
                            // visible. Any other command gets null.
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
