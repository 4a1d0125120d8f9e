/*
 * Works out how one related on-screen-display command should react when the anti-motion-blur
 * setting changes. ChangeValue treats a CmdValue of 1 as switching on and any other value as
 * switching off. It checks that relatedCmd is among the commands the profile builds for the given
 * model and version. It then returns a BaseCmdRule with that command's new enabled state and
 * value, or null when there is nothing to apply. OVERDRIVE, AMA and HDCR have their own branches,
 * all of which depend on the profile's HDR status, and any other command falls back to one of the
 * two lookup tables.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG251RX
{
    class AntiMotionBlur : IBehaviorChanged
    {
        /// <summary>
        /// Fallback rules for switching on. AUTOCONFIG is the only entry, so any other command
        /// without its own branch gets null. The stored rule object is returned as it is, so every
        /// call for AUTOCONFIG gets the same instance.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.AUTOCONFIG, new BaseCmdRule(new BaseCmd{CmdType = CommandType.AUTOCONFIG, Enabled = true, CmdValue = 0}, true) },
        };

        /// <summary>
        /// Fallback rules for switching off. HDCR is the only entry, and its rule enables HDCR with
        /// value 1.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd{CmdType = CommandType.HDCR, Enabled = true, CmdValue = 1}, false) },
        };

        /// <summary>
        /// Returns null when relatedCmd is not among the commands BuildAllCMD produces. Only
        /// entries whose type matches relatedCmd are acted on. A continue moves on to later
        /// entries, and unless another entry of the same type follows, the call ends at the final
        /// return null.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,
            MonitorFactory.ModelType model, int version)
        {
            if (CmdValue == 1)
            {
                // The command list is rebuilt on every call and is used only to confirm that
                // relatedCmd exists for this model and version.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.OVERDRIVE)
                        {
                            // Any nonzero HDRStatus leaves overdrive untouched. With HDR at 0,
                            // overdrive is enabled and reset to 0, with true as the second
                            // argument.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.OVERDRIVE,
                                    Enabled = true,
                                    CmdValue = 0,
                                }, true);
                            }

                            
                        }
                        else if (relatedCmd == CommandType.AMA)
                        {
                            // While this setting is on and HDR is off, AMA is disabled and set to
                            // 0. With HDR active, no rule is produced.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.AMA,
                                    Enabled = false,
                                    CmdValue = 0,
                                }, false);
                            }
                        }
                        else if (relatedCmd == CommandType.HDCR)
                        {
                            // HDCR is treated the same way as AMA: disabled at 0 when HDR is off,
                            // and no rule when HDR is on.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.HDCR,
                                    Enabled = false,
                                    CmdValue = 0,
                                }, false);
                            }
                        }
                        else
                        {
                            // Only AUTOCONFIG is listed in the table, so it is the only command
                            // that yields a rule here.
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
                // Every value other than 1 comes here, including 0 and out-of-range values.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AMA)
                        {
                            // AMA is re-enabled only when HDR status, HDCR and ECO-friendly mode
                            // are all 0. Example: with HDR at 0 and HDCR at 1 the condition is
                            // true, so the branch continues and the call returns null.
                            if (profile.HDRStatus.CmdValue != 0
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
                        else if (relatedCmd == CommandType.OVERDRIVE)
                        {
                            // Overdrive is re-enabled at 0 unless HDR is active. Unlike the
                            // switching-on rule, this one passes false as the second argument.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }
                            else
                            {
                                return new BaseCmdRule(new BaseCmd
                                {
                                    CmdType = CommandType.OVERDRIVE,
                                    Enabled = true,
                                    CmdValue = 0,
                                }, false);
                            }
                        }
                        else
                        {
                            // HDCR gets its table rule (enabled, value 1). Any other command gets
                            // null.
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
            // Reached when relatedCmd is not built for this model and version, or when every
            // matching entry was skipped by continue.
            return null;
        }
    }
}
