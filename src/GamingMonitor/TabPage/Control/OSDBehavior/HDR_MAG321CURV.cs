/*
 * Decides how ScreenSize, Instant_Game_Response and Aspect_Control react when HDR changes on this
 * model variant. Turning HDR on returns stored table rules that disable all three. Turning it off
 * builds fresh rules in code that re-enable them; Instant_Game_Response is re-enabled only while
 * HDCR is 0. The disable path can also set the profile's ResponseTime Enabled flag.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class HDR_MAG321CURV : IBehaviorChanged
    {
        /// <summary>
        /// Enable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            {

                CommandType.ScreenSize,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.ScreenSize,
                        Enabled = false,
                        CmdValue=0
                    },
                    true
                )
            },
            {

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
              },
              {

                CommandType.Aspect_Control,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Aspect_Control,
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
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary =
        new Dictionary<CommandType, BaseCmdRule>
        {

        };

        /// <summary>
        /// Acts at the first BuildAllCMD entry whose type equals relatedCmd. Null leaves the
        /// related command unchanged.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            // A value of 1 turns HDR on; any other value follows the disable path.
            if (CmdValue == 1)
            {
                foreach (var item in profile.BuildAllCMD(model, version))
                {

                    if (item.CmdType == relatedCmd)
                    {

                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];

                        }
                        // Types missing from the enable table return null without scanning
                        // further.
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
                        // ScreenSize is always re-enabled. ResponseTime support is switched on in
                        // the profile only while PIPPBPOff is 0, and the ScreenSize rule is
                        // returned either way.
                        if (relatedCmd == CommandType.ScreenSize)
                        {
                            if (profile.PIPPBP.PIPPBPOff.CmdValue == 0)
                            {
                                profile.Gaming.ResponseTime.Enabled = true; // support response time
                            }

                            return new BaseCmdRule(
                                new BaseCmd
                                {
                                    CmdType = CommandType.ScreenSize,
                                    Enabled = true,
                                    CmdValue = 0
                                },
                                false
                                );
                        }
                        else if (relatedCmd == CommandType.Instant_Game_Response)
                        {
                            // A nonzero HDCR keeps Instant_Game_Response disabled. The continue
                            // skips to later entries, and the method normally ends with null.
                            if (profile.Perfessional.HDCR.CmdValue != 0)
                            {
                                continue;
                            }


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
                        else if (relatedCmd == CommandType.Aspect_Control)
                        {


                            // Aspect_Control is restored with value 0 and no conditions.
                            return new BaseCmdRule(
                             new BaseCmd
                             {
                                 CmdType = CommandType.Aspect_Control,
                                 Enabled = true,
                                 CmdValue = 0
                             },
                             false
                             );

                        }
                        else if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            // Any other related type stops the scan, and the method returns null.
                            break;
                        }

                    }
                }

            }
            return null;
        }

    }
}
