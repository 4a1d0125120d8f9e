/*
 * Works out how one related OSD command should change when the FreeSync 2 setting changes.
 * ChangeValue first marks the profile's AdaptiveSync as enabled, then walks the command list that
 * profile.BuildAllCMD builds for the given model and version, and acts only on entries whose type
 * equals relatedCmd. Special cases for ResponseTime, ScreenSize and PictureMode may build a fresh
 * BaseCmdRule or return null; otherwise the enable or disable table is looked up. Table entries
 * are returned by reference, so every caller gets the same stored rule object for a given type.
 * Besides returning a rule, the method also sets Enabled flags on the shared profile.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class FreeSync2 : IBehaviorChanged
    {
        /// <summary>
        /// Enable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            {

                CommandType.Black_Tuner,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Black_Tuner,
                        Enabled = true,
                        CmdValue = 1
                    },
                    true
                     )
              }

            ,
   
        };

        /// <summary>
        /// Disable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
        };

        /// <summary>
        /// Returns null whenever relatedCmd does not occur in the BuildAllCMD list, because no loop
        /// body then runs and control reaches the final return.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            //因為這個規格本身只有 Enable 沒有 Disable，因此行為會有點差異

            profile.Gaming.AdaptiveSync.Enabled = true;

            // Only the exact value 1 takes this branch; 0, 2 or any other value goes to the else
            // branch below.
            if (CmdValue == 1)
            {
                // The list is rebuilt on every call, so a change to the profile's model or version
                // is reflected here.
                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        // The special case needs a refresh rate value strictly above 75. At
                        // exactly 75 control skips to the table lookup below, which has no
                        // ResponseTime entry, so the loop breaks and the method returns null.
                        if (relatedCmd == CommandType.ResponseTime && profile.RefreshRateHz.CmdValue > 75)
                        {
                            // The flag is set before HDR is checked, so ResponseTime stays enabled
                            // on the profile even when this call then returns null.
                            profile.Gaming.ResponseTime.Enabled = true;

                            if (profile.HDRStatus.CmdValue == 0)
                            {
                                // With HDR status 0 and ImageAntiBlur value 1, a new rule resets
                                // ResponseTime to 0. With any other ImageAntiBlur value the
                                // continue moves on to later list entries; if none match, the
                                // result is null.
                                if (profile.Perfessional.ImageAntiBlur.CmdValue == 1)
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
                                continue;

                            }
                            // Any nonzero HDR status ends the call with no rule for ResponseTime.
                            return null;

                        }
                        else if (relatedCmd == CommandType.ScreenSize)
                        {
                            // ScreenSize is marked enabled on the profile whatever the HDR status
                            // is.
                            profile.Image.ScreenSize.Enabled = true;

                        // A nonzero HDR status skips the reset, so no ScreenSize rule is produced
                        // for this entry.
                        if (profile.HDRStatus.CmdValue != 0)
                            {
                                continue;
                            }

                            return new BaseCmdRule(
                                new BaseCmd
                                {
                                    CmdType = CommandType.ScreenSize,
                                    Enabled = true,
                                    CmdValue = 0
                                },
                                true
                                );
                        }
                        else if (relatedCmd == CommandType.PictureMode)
                        {
                            //scenario: screen size = auto -> picture mode = auto

                            if (profile.Image.ScreenSize.CmdValue == 4)
                            {
                                // Only a ScreenSize value of exactly 4 produces this rule. For any
                                // other value, control falls to the table lookup, which has no
                                // PictureMode entry, so the method returns null.
                                return new BaseCmdRule(
                                   new BaseCmd
                                   {
                                       CmdType = CommandType.PictureMode,
                                       Enabled = true,
                                       CmdValue = 0
                                   },
                                   true
                                   );
                            }

                        }

                        // Black_Tuner is the only type in the enable table. It gets the stored
                        // rule that sets it to value 1; every other type that reaches this point
                        // breaks out and ends with null.
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            // Stops at the first matching entry, so later duplicates of the same
                            // type are never examined.
                            break;
                        }

                    }
                }
            }
            else
            {
                //因為這個規格本身只有 Enable 沒有 Disable，因此並不會有disable進來

                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    // The disable path does no special-case handling and goes straight to the
                    // table.
                    if (item.CmdType == relatedCmd)
                    {
                        // The disable table has no entries, so every matching type breaks out here
                        // and the method returns null.
                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];

                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // This is reached after a break, a finished scan or a non-matching relatedCmd; it
            // means the caller should leave the related command as it is.
            return null;
        }

    }
}
