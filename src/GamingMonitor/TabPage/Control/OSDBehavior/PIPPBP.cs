/*
 * Decides what happens to one related on-screen control after the value at CmdValue changes. It
 * returns a BaseCmdRule for that control, or null when no rule applies. ChangeValue first looks
 * for relatedCmd among the commands that profile.BuildAllCMD builds for the given model and
 * version, and returns null when it is absent. A value of 1 or more yields rules whose command has
 * Enabled=false, chosen per model. A lower value yields Enabled=true rules only when the profile's
 * other settings pass guard checks; these read FreeSyncStatus and RefreshRateHz from version 17
 * on, and Gaming.AdaptiveSync and Gaming.FPSCounter before that. The UC_Gaming and Gaming paths
 * also write into the profile before returning.
 */
using System.Collections.Generic;

using GamingMonitor.TabPage.Profile;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using GamingMonitor.TabPage.Profile.Info;
using static MonitorControlLibrary.MonitorFactory;
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    /// <summary>
    /// Implements IBehaviorChanged and keeps no state beyond its two fixed rule tables, so results
    /// depend only on the arguments and the profile.
    /// </summary>
    class PIPPBP : IBehaviorChanged
    {

        /// <summary>
        /// These rules are used for a value of 1 or more when no model-specific branch returned
        /// first, and every entry carries Enabled=false. For Gaming only the Contrast entry is
        /// reached, because the other three keys return earlier. For models other than Gaming and
        /// UC_Gaming, all four entries are looked up.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.ImageAdjust, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ImageAdjust, Enabled=false, CmdValue=0}, true)
            }
            ,
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.HDCR, Enabled=false, CmdValue=0}, true)
            }
            ,
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ScreenSize, Enabled=false, CmdValue=3}, false)
            }
            ,
            {CommandType.Contrast, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Contrast, Enabled=false, CmdValue=0}, true)
            }

        };
        /// <summary>
        /// These rules are used for a value below 1 once the guard checks pass; every entry carries
        /// Enabled=true and false as the second constructor argument. ScreenSize keeps CmdValue 3
        /// here.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.ImageAdjust, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ImageAdjust, Enabled=true, CmdValue=0}, false)
            }
            ,
            {CommandType.HDCR, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.HDCR, Enabled=true, CmdValue=0}, false)
            }
            ,
            {CommandType.ScreenSize, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ScreenSize, Enabled=true, CmdValue=3}, false)
            }
            ,
            {CommandType.Contrast, new BaseCmdRule(new BaseCmd(){CmdType = CommandType.Contrast, Enabled=true, CmdValue=0}, false)
            }

        };
        /// <summary>
        /// The first built command whose CmdType equals relatedCmd decides the result, and if no
        /// command matches, the method falls through to the final null.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            // Example: CmdValue 0 or any negative value takes the re-enable branch below, while 1,
            // 2 and higher all take this one.
            if (CmdValue >= 1)
            {
                // BuildAllCMD is called again on every invocation, so the command list for this
                // model and version decides which related commands can get a rule at all.
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        // UC_Gaming handles all four table keys explicitly, so the table lookup at
                        // the end of this block only runs for other command types, and those are
                        // not in the table.
                        if (model == ModelType.UC_Gaming)
                        {
                            if (relatedCmd == CommandType.ImageAdjust)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ImageAdjust, Enabled = false, CmdValue = 0 }, false);
                            }

                            else if (relatedCmd == CommandType.HDCR)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled= false, CmdValue=0 }, false);
                            }
                            else if (relatedCmd == CommandType.ScreenSize)
                            {
                                // The stored screen size is moved off 3 before returning, so later
                                // calls that test ScreenSize == 3 (such as the UC_Gaming re-enable
                                // guards below) no longer see it.
                                if (profile.Image.ScreenSize.CmdValue ==3)
                                {
                                    profile.Image.ScreenSize.CmdValue =0;
                                }
                                // Unlike the Gaming branch and the table, UC_Gaming returns
                                // ScreenSize with CmdValue 0 rather than 3.
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 0 }, false);

                            }
                            else if (relatedCmd == CommandType.Contrast)
                            {
                                // Changing Contrast also marks HDCR enabled in the profile, and
                                // Brightness as well while HDCR's value is 0. This is the only
                                // UC_Gaming rule here that passes true as the second constructor
                                // argument.
                                profile.Perfessional.HDCR.Enabled = true;
                                if (profile.Perfessional.HDCR.CmdValue == 0)
                                {
                                    profile.Image.Brightness.Enabled = true;
                                }
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = false, CmdValue = 0 }, true);

                            }
                            else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                            // Any other type moves on to the next built command; unless a later
                            // item has the same type, the loop ends and the method returns null.
                            continue;
                        }
                        else if (model == ModelType.Gaming)
                        {
                            // Gaming returns fixed rules for HDCR, ScreenSize and ImageAdjust, and
                            // its ScreenSize rule keeps CmdValue 3, where UC_Gaming uses 0.
                            if (relatedCmd == CommandType.HDCR)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = false, CmdValue = 0 }, false);
                            }
                            else if (relatedCmd == CommandType.ScreenSize)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 3 }, false);

                            }
                            else if (relatedCmd == CommandType.ImageAdjust)
                            {
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ImageAdjust, Enabled = false, CmdValue = 0 }, false);
                            }
                            else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                // Of the table keys, only Contrast gets this far for Gaming, and
                                // it yields Enabled=false, CmdValue 0 and true.
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                            return null;
                        }
                        // Models other than UC_Gaming and Gaming take the table entry as it
                        // stands; for example, ScreenSize yields Enabled=false with CmdValue 3.
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];
                        }
                        return null;
                    }
                }

            }
            else
            {
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        // From version 17 on, the guards read FreeSyncStatus and RefreshRateHz.
                        // Older versions take the branch below, which reads Gaming.AdaptiveSync
                        // and Gaming.FPSCounter instead and does not look at the model.
                        if (version >= 17)
                        {

                            // UC_Gaming answers its four command types here, and any other type
                            // falls through to the shared ImageAdjust check and the table, which
                            // lists none of them, giving null.
                            if (model == ModelType.UC_Gaming)
                            {
                                if (relatedCmd == CommandType.ImageAdjust)
                                {
                                    // ImageAdjust stays blocked while ImageAntiBlur is 1 or the
                                    // screen size is 3; otherwise it is re-enabled with value 0.
                                    if (profile.Perfessional.ImageAntiBlur.CmdValue == 1 || profile.Image.ScreenSize.CmdValue == 3)
                                    {
                                        return null;

                                    }
                                    else
                                    {
                                        return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ImageAdjust, Enabled = true, CmdValue = 0 }, false);

                                    }
                                }

                                else if (relatedCmd == CommandType.Contrast)
                                {
                                    // Example: a RefreshRateHz of 60 fails the < 75 test and
                                    // returns null. At 75 or above, Contrast comes back only if
                                    // the screen size is not 3 and neither FreeSync nor HDCR is 1.
                                    if (profile.Image.ScreenSize.CmdValue == 3
                                    || profile.RefreshRateHz.CmdValue < 75
                                    || profile.FreeSyncStatus.CmdValue == 1
                                    || profile.Perfessional.HDCR.CmdValue == 1
                                    )
                                    {
                                        return null;
                                    }
                                    return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = true, CmdValue = 0 }, false);

                                }
                                else if (relatedCmd == CommandType.ScreenSize)
                                {
                                    // ScreenSize is re-enabled with value 0 only when both
                                    // FreeSync and ImageAntiBlur are exactly 0, so any other value
                                    // blocks it, not just 1.
                                    if (profile.FreeSyncStatus.CmdValue == 0 && profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                                    {
                                        return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 0 }, false);
                                    }
                                    else
                                    {
                                        return null;
                                    }
                                }
                                else if (relatedCmd == CommandType.HDCR)
                                {

                                    // HDCR is re-enabled only while ImageAntiBlur is exactly 0.
                                    if (profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                                    {
                                        return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = true, CmdValue = 0 }, false);
                                    }
                                    return null;
                                }
                            }
                            else if (model == ModelType.Gaming)
                            {


                                // Gaming only special-cases ScreenSize, which flags LatencyFree as
                                // enabled in the profile and restores screen size 3. ImageAdjust,
                                // HDCR and Contrast fall through to the shared ImageAdjust check
                                // and the table.
                                if (relatedCmd == CommandType.ScreenSize)
                                {
                                    profile.Gaming.LatencyFree.Enabled = true;
                                    return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 3 }, false);
                                }
                            }
                            else
                            {


                                // For other models, each guard returns null as soon as any of its
                                // conditions holds, and a command that passes goes on to the
                                // ImageAdjust check and the table.
                                if (item.CmdType == CommandType.ScreenSize)
                                {
                                    if (profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                        || profile.FreeSyncStatus.CmdValue == 1
                                        )
                                    {
                                        return null;
                                    }

                                }
                                if (item.CmdType == CommandType.HDCR)
                                {
                                    // Here a screen size of 0 or 1 blocks HDCR and Contrast,
                                    // whereas UC_Gaming only tests for 3. HDCR already at 1 also
                                    // blocks its own re-enable.
                                    if (profile.Perfessional.HDCR.CmdValue == 1
                                   || profile.Image.ScreenSize.CmdValue <= 1
                                   || profile.RefreshRateHz.CmdValue < 75
                                   || profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                       || profile.FreeSyncStatus.CmdValue == 1
                                       )
                                    {
                                        return null;
                                    }

                                }

                                if (item.CmdType == CommandType.Contrast)
                                {
                                    if (profile.Perfessional.HDCR.CmdValue == 1
                                   || profile.Image.ScreenSize.CmdValue <= 1
                                   || profile.RefreshRateHz.CmdValue < 75
                                   || profile.FreeSyncStatus.CmdValue == 1
                                       )
                                    {
                                        return null;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Before version 17 the same guards apply to every model. An
                            // FPSCounter value of 0 also blocks HDCR and Contrast.
                            if (item.CmdType == CommandType.ScreenSize)
                            {
                                if (profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                    || profile.Gaming.AdaptiveSync.CmdValue == 1
                                    )
                                {
                                    return null;
                                }

                            }
                            if (item.CmdType == CommandType.HDCR)
                            {
                                if (profile.Perfessional.HDCR.CmdValue == 1
                               || profile.Image.ScreenSize.CmdValue <= 1
                               || profile.Gaming.FPSCounter.CmdValue == 0
                               || profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                   || profile.Gaming.AdaptiveSync.CmdValue == 1
                                   )
                                {
                                    return null;
                                }

                            }

                            if (item.CmdType == CommandType.Contrast)
                            {
                                if (profile.Perfessional.HDCR.CmdValue == 1
                               || profile.Image.ScreenSize.CmdValue <= 1
                               || profile.Gaming.FPSCounter.CmdValue == 0
                                   || profile.Gaming.AdaptiveSync.CmdValue == 1
                                   )
                                {
                                    return null;
                                }

                            }
                        }

                        // Every path that reaches this point shares this check: ImageAdjust needs
                        // a screen size above 1 and ImageAntiBlur not equal to 1.
                        if (item.CmdType == CommandType.ImageAdjust)
                        {
                            if (profile.Image.ScreenSize.CmdValue <= 1
                               || profile.Perfessional.ImageAntiBlur.CmdValue == 1
                                )
                            {
                                return null;
                            }

                        }

                        // A command that passed its guards gets the fixed re-enable rule; types
                        // not in the table yield null.
                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];
                        }

                        return null;
                    }
                }

            }

            // This is reached when no built command has a CmdType equal to relatedCmd, or after a
            // continue runs out of items.
            return null;
        }
    }
}
