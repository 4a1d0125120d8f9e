/*
 * Decides how ResponseTime, HDR and Instant_Game_Response react when HDCR is switched. Switching
 * on hands out the enable table's rules, which disable those three commands; AGON models skip the
 * HDR rule. Switching off normally hands out the disable table's rules, which re-enable the same
 * three commands. Before that, a set of guards that depend on firmware version, model and the
 * current profile values can return null and leave a command as it is. Both tables are
 * per-instance and their rules are returned by reference, so callers share the stored objects.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class HDCR : IBehaviorChanged
    {
        /// <summary>
        /// Enable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            {
                CommandType.ResponseTime,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.ResponseTime,
                        Enabled = false,
                        CmdValue=0
                    },
                    true
                     )
                  },


            {
                CommandType.HDR,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.HDR,
                        Enabled = false,
                        CmdValue=0
                    },
                    true
                     )
              }
            ,   {
                CommandType.Instant_Game_Response,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Instant_Game_Response,
                        Enabled = false,
                        CmdValue=0
                    },
                    false
                     )
              }
        };

        /// <summary>
        /// Disable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
              {
                CommandType.ResponseTime,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.ResponseTime,
                        Enabled = true,
                        CmdValue=0
                    },
                    false
                )
              },
              {
                CommandType.HDR,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.HDR,
                        Enabled = true,
                        CmdValue=0
                    },
                    false
                )
              },
              {
                CommandType.Instant_Game_Response,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Instant_Game_Response,
                        Enabled = true,
                        CmdValue=0
                    },
                    false
                )
              }
        };

        /// <summary>
        /// Scans BuildAllCMD(model, version) for the entry whose type is relatedCmd and decides at
        /// the first match. Null means no change for the related command.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            // A value of 1 means HDCR is being enabled; every other value follows the disable
            // rules.
            if (CmdValue == 1)
            {
                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        // On AGON, HDR is never disabled by HDCR, so its table entry is bypassed.
                        if (model == MonitorFactory.ModelType.AGON)
                        {
                            if (relatedCmd == CommandType.HDR)
                            {
                                return null;
                            }
                            else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                            // Types missing from the table keep the scan going instead of
                            // breaking. With no later match the loop ends and the method returns
                            // null, which is the same outcome as a break.
                            continue;
                        }
                        else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            // Returns one of the three stored rules that set Enabled false and
                            // value 0.
                            return EnableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            // Types outside the table stop the scan, and the method returns null.
                            break;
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

                        // Version 17 and later uses per-model rules. Older versions use the single
                        // combined condition further down, which also looks at AdaptiveSync and
                        // FPSCounter.
                        if (version >= 17)
                        {
                            if (model == MonitorFactory.ModelType.AGONQHD)
                            {
                                // On AGONQHD, any of FreeSync on, PIPPBPOff at 1 or more, or
                                // ScreenSize at 1 or less keeps HDR disabled. Because item.CmdType
                                // already equals relatedCmd here, the inner test is a test on
                                // relatedCmd. For example, ScreenSize 1 with relatedCmd HDR gives
                                // null, while the same profile with ResponseTime falls through to
                                // the table.
                                if (profile.FreeSyncStatus.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1)
                                {
                                    if (item.CmdType == CommandType.HDR)
                                    {
                                        return null;
                                    }

                                }

                                // enable AMA key and HDR Reset AMA
                                if (relatedCmd == CommandType.Instant_Game_Response)
                                {
                                    // On AGONQHD, Instant_Game_Response is re-enabled only when
                                    // HDR status is 0. Either way the call returns here, so the
                                    // ResponseTime check further down never applies to this model.
                                    if (profile.HDRStatus.CmdValue == 0)
                                    {
                                        return new BaseCmdRule(
                                            new BaseCmd
                                            {
                                                CmdType = CommandType.Instant_Game_Response,
                                                Enabled = true,
                                                CmdValue = 0
                                            },
                                            false
                                        );
                                    }
                                    return null;
                                }


                            }
                            else if (model == MonitorFactory.ModelType.AGON)
                            {
                                // On AGON, HDR gets no rule when HDCR is turned off, which matches
                                // the enable path.
                                if (relatedCmd == CommandType.HDR)
                                {
                                    return null;
                                }
                                else if (relatedCmd == CommandType.ResponseTime)
                                {
                                    // On AGON, ResponseTime stays as it is if ScreenSize is 3,
                                    // PIPPBP is active, FreeSync is on, or the refresh rate value
                                    // is below 75. For example, a value of 60 gives null, while
                                    // exactly 75 passes this guard and reaches the table.
                                    if (profile.Image.ScreenSize.CmdValue == 3 || profile.PIPPBP.PIPPBPOff.CmdValue > 0 || profile.FreeSyncStatus.CmdValue == 1 || profile.RefreshRateHz.CmdValue < 75)
                                    {
                                        return null;
                                    }
                                }
                                else if (relatedCmd == CommandType.Instant_Game_Response && profile.Perfessional.ImageAntiBlur.CmdValue == 1)
                                {
                                    // On AGON, Instant_Game_Response is held back while
                                    // ImageAntiBlur is 1.
                                    return null;
                                }
                            }
                            else
                            {
                                // For other models at version 17 and later, the AGONQHD conditions
                                // plus a refresh rate value below 75 block both HDR and
                                // ResponseTime.
                                if (profile.FreeSyncStatus.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1 || profile.RefreshRateHz.CmdValue < 75)
                                {
                                    if (item.CmdType == CommandType.HDR || item.CmdType == CommandType.ResponseTime)
                                    {
                                        return null;
                                    }

                                }

                            }
                        }
                        //version<17  equal 'OR' operator, old condition
                        else if (profile.Gaming.AdaptiveSync.CmdValue == 1 || profile.PIPPBP.PIPPBPOff.CmdValue >= 1 || profile.Image.ScreenSize.CmdValue <= 1 || profile.Gaming.FPSCounter.CmdValue == 0)
                        {
                            // On versions below 17, any of these four conditions keeps HDR and
                            // ResponseTime disabled. For example, version 16 with FPSCounter 0
                            // gives null for both.
                            if (item.CmdType == CommandType.HDR || item.CmdType == CommandType.ResponseTime)
                            {
                                return null;
                            }
                        }

                        // For every model except AGONQHD, Instant_Game_Response is not re-enabled
                        // while ResponseTime holds value 2. AGONQHD is exempt.
                        if (model != MonitorFactory.ModelType.AGONQHD && item.CmdType == CommandType.Instant_Game_Response && profile.Gaming.ResponseTime.CmdValue == 2)
                        {
                            return null;
                        }

                        // Once past the guards, the type gets the stored rule that re-enables it
                        // with value 0.
                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            // Types not in the disable table stop the scan, and the method returns
                            // null.
                            break;
                        }
                    }
                }
            }
            // Reached when nothing matched or a break ended the scan.
            return null;
        }

    }
}
