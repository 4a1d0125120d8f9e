/*
 * Decides how other commands react when HDR is switched. Turning it on looks up an eight-entry
 * table whose rules disable Instant_Game_Response, HDCR, AdaptiveSync, PIPPBP, Adjust_Contrast,
 * ResponseTime, HDMI_PictureMode and ScreenSize. Turning it off re-enables six of those from a
 * second table, and checks profile state in code before re-enabling Instant_Game_Response or
 * ResponseTime. Table rules are shared instances, while the two conditional rules are built fresh
 * on each call. Unlike most behaviours, this class changes no flags on the profile.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class HDR : IBehaviorChanged
    {
        /// <summary>
        /// Enable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            {

                CommandType.Instant_Game_Response,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Instant_Game_Response,
                        Enabled = false,
                        CmdValue = 0
                    },
                    false
                     )
              },
              {

                CommandType.HDCR,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.HDCR,
                        Enabled = false,
                        CmdValue = 0
                    },
                    false
                     )
              },
              {

                CommandType.AdaptiveSync,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.AdaptiveSync,
                        Enabled = false,
                        CmdValue = 1
                    },
                    true
                     )
              },
              {

                CommandType.PIPPBP,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.PIPPBP,
                        Enabled = false,
                        CmdValue = 0
                    },
                    true
                     )
              },
              {

                CommandType.Adjust_Contrast,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Adjust_Contrast,
                        Enabled = false,
                        CmdValue = 0
                    },
                    true
                     )
              },
              {

                CommandType.ResponseTime,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.ResponseTime,
                        Enabled = false,
                        CmdValue = 0
                    },
                    true
                     )
              },
              {

                CommandType.HDMI_PictureMode,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.HDMI_PictureMode,
                        Enabled = false,
                        CmdValue = 0
                    },
                    true
                     )
              },
              {

                CommandType.ScreenSize,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.ScreenSize,
                        Enabled = false,
                        CmdValue = 0
                    },
                    false
                     )
              },


        };

        /// <summary>
        /// Disable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary =
        new Dictionary<CommandType, BaseCmdRule>
        {

            {

                CommandType.HDMI_PictureMode,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.HDMI_PictureMode,
                        Enabled = true,
                        CmdValue = 0
                    },
                    false
                     )
              },
              {

                CommandType.ScreenSize,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.ScreenSize,
                        Enabled = true,
                        CmdValue = 0
                    },
                    false
                     )
              },
              {

                CommandType.Adjust_Contrast,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Adjust_Contrast,
                        Enabled = true,
                        CmdValue = 0
                    },
                    false
                     )
              },
              {

                CommandType.AdaptiveSync,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.AdaptiveSync,
                        Enabled = true,
                        CmdValue = 1
                    },
                    false
                     )
              },
              {

                CommandType.PIPPBP,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.PIPPBP,
                        Enabled = true,
                        CmdValue = 0
                    },
                    false
                     )
              },
              {

                CommandType.HDCR,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.HDCR,
                        Enabled = true,
                        CmdValue = 0
                    },
                    false
                     )
              }

        };

        /// <summary>
        /// Looks only at the first BuildAllCMD entry whose type is relatedCmd. Null means no change
        /// for that command.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            // A value of 1 switches HDR on; any other value uses the disable rules.
            if (CmdValue == 1)
            {
                foreach (var item in profile.BuildAllCMD(model, version))
                {

                    if (item.CmdType == relatedCmd)
                    {
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            // Every enable-table rule sets Enabled false; AdaptiveSync alone
                            // carries value 1, and the rest carry 0.
                            return EnableBehaviorDictionary[relatedCmd];

                        }
                        // Unlisted types return at once rather than breaking, which gives the same
                        // null result.
                        return null;



                    }
                }

            }
            else
            {
                foreach (var item in profile.BuildAllCMD(model, version))
                {

                    if (item.CmdType == relatedCmd)
                    {
                        // Instant_Game_Response is missing from the disable table, so it depends
                        // entirely on this check. If ImageAntiBlur or HDCR is nonzero, no rule is
                        // returned, the scan continues, and it usually ends with null.
                        if (relatedCmd == CommandType.Instant_Game_Response)
                        {
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0 &&
                                profile.Perfessional.HDCR.CmdValue == 0)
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
                        }
                        else if (relatedCmd == CommandType.ResponseTime)
                        {
                            // All five conditions must hold. For example, refresh value 144,
                            // ScreenSize 3, FreeSync 0, HDCR 0 and PIPPBPOff 0 gives the rule;
                            // ScreenSize 4 or refresh value 75 gives null.
                            if (profile.FreeSyncStatus.CmdValue == 0
                                 && profile.Perfessional.HDCR.CmdValue == 0
                                 && profile.RefreshRateHz.CmdValue > 75
                                 && profile.Image.ScreenSize.CmdValue < 4
                                 && profile.PIPPBP.PIPPBPOff.CmdValue == 0
                                 )
                            {

                                return new BaseCmdRule(
                                new BaseCmd
                                {
                                    CmdType = CommandType.ResponseTime,
                                    Enabled = true,
                                    CmdValue = 0
                                },
                                false
                                );
                            }
                        }

                        else if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            // Restores HDMI_PictureMode, ScreenSize, Adjust_Contrast, AdaptiveSync
                            // (value 1), PIPPBP or HDCR with Enabled true.
                            return DisableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            // Types outside the table return null at once.
                            return null;
                        }
                    }
                }


            }
            // Reached when relatedCmd is not in the command list or a conditional check failed.
            return null;
        }

    }
}
