/*
 * Decides how ResponseTime and Instant_Game_Response react when HDCR changes. Both tables are
 * empty, so every rule here is built in code. An active HDR status forces the disable path and
 * also writes 0 into the profile's HDCR value before anything else runs. On enable, ResponseTime
 * may be reset and Instant_Game_Response is disabled. On disable, Instant_Game_Response is
 * re-enabled only when ImageAntiBlur and HDR are both off.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class HDCR2 : IBehaviorChanged
    {
        /// <summary>
        /// Enable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {

        };

        /// <summary>
        /// Disable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {

        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {

            //HDR -> HDCR off, image anti-blur off, AMA off
            if (profile.HDRStatus.CmdValue == 1)
            {
                // Overwriting the parameter sends HDR status 1 down the else branch no matter
                // which value was requested.
                CmdValue = 0;

                // Prevent from auto turning on HDCR by freesync switch, so need to off HDCR
                profile.Perfessional.HDCR.CmdValue = 0;
            }

            // The enable path is reached only when CmdValue is 1 and HDR status is not 1.
            if (CmdValue == 1)
            {
                foreach (var item in profile.BuildAllCMD(model, version))
                {

                    if (item.CmdType == relatedCmd)
                    {
                        // At a refresh rate value of 75 or less, or with HDR status nonzero,
                        // control falls through. ResponseTime is neither Instant_Game_Response nor
                        // in the empty table, so the loop breaks and the method returns null.
                        if (relatedCmd == CommandType.ResponseTime && profile.RefreshRateHz.CmdValue > 75)
                        {
                            profile.Gaming.ResponseTime.Enabled = true;

                            // HDR status 1 never gets this far, so this test only matters for
                            // other nonzero status values.
                            if (profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                new BaseCmd
                                {
                                    CmdType = CommandType.ResponseTime,
                                    Enabled = true,
                                    CmdValue = 0
                                },
                                true
                    );
                            }

                        }

                        if (relatedCmd == CommandType.Instant_Game_Response)
                        {
                            // A nonzero status other than 1 skips this entry and leaves
                            // Instant_Game_Response without a rule.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }

                            // A fresh rule that disables Instant_Game_Response; the enable path
                            // has no matching re-enable step.
                            return new BaseCmdRule(
                             new BaseCmd
                             {
                                 CmdType = CommandType.Instant_Game_Response,
                                 Enabled = false,
                                 CmdValue = 0
                             },
                             false
                             );


                        }
                        else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            // The enable table is empty, so any other related type ends here with
                            // null.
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
                        // If ImageAntiBlur is nonzero, control moves to the empty table, breaks,
                        // and returns null, so the command stays as it is.
                        if (relatedCmd == CommandType.Instant_Game_Response &&
                            profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {


                            // HDR status 1, which is forced onto this path above, lands here and
                            // keeps Instant_Game_Response disabled.
                            if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }

                            // The flag is set only on the path that returns a rule, so it is not
                            // changed while HDR is active.
                            profile.Gaming.ResponseTime.Enabled = true; // support response time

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
                        else if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            // With the disable table empty, every other related type ends here and
                            // the method returns null.
                            break;
                        }

                    }
                }

            }
            return null;
        }

    }
}
