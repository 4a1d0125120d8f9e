/*
 * Maps a change of the value at CmdValue to a rule for one related command, or to null, after
 * confirming that relatedCmd is among the commands profile.BuildAllCMD builds. Value 1 and values
 * above 1 treat ScreenSize differently but share the same Contrast handling, which also writes
 * Enabled flags into the profile. A value of 0 or below only consults the table, which covers
 * ScreenSize alone.
 */
using System.Collections.Generic;

using GamingMonitor.TabPage.Profile;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using GamingMonitor.TabPage.Profile.Info;
using static MonitorControlLibrary.MonitorFactory;
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class PIPPBP2 : IBehaviorChanged
    {

        
        /// <summary>
        /// These rules apply for values of 1 or more when relatedCmd is neither ScreenSize nor
        /// Contrast. Both entries carry Enabled=true and true.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.Response, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.Response, Enabled=true, CmdValue=0}, true)
            }
            ,
            {CommandType.ImageAdjust, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ImageAdjust, Enabled=true, CmdValue=0}, true)
            }

        };
        /// <summary>
        /// Only ScreenSize has an entry, so for a value below 1 every other command yields null.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.ScreenSize, new BaseCmdRule(new BaseCmd(){ CmdType = CommandType.ScreenSize, Enabled=true, CmdValue=0}, false)
            }

        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            if (CmdValue == 1)
            {
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        // At value 1, ScreenSize gets a rule only when the stored screen size is
                        // 4. Any other size falls out of the chain to the null return below.
                        if (relatedCmd == CommandType.ScreenSize)
                        {
                            if (profile.Image.ScreenSize.CmdValue == 4)
                            {
                               
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = true, CmdValue = 0 }, true);

                            }
                            
                        }
                        else if (relatedCmd == CommandType.Contrast)
                        {
                            // Contrast needs a refresh rate strictly above 75, so 75 itself
                            // returns null. ResponseTime is flagged enabled before the HDR check,
                            // so the flag stays set even when HDR is on and no rule comes back.
                            if (profile.RefreshRateHz.CmdValue > 75)
                            {
                                profile.Gaming.ResponseTime.Enabled = true;
                              
                                if (profile.HDRStatus.CmdValue == 0)
                                {
                                    profile.Image.Brightness.Enabled = true;

                                    return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = true, CmdValue = 0 }, true);
                                }

                                // When HDR is not 0 the loop moves on and normally ends at the
                                // null return at the end of the method.
                                continue;

                            }

                        }
                        
                       
                        else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];
                        }

                        return null;
                    }
                }

            }
            else if (CmdValue > 1)
            { 

                // Above 1, ScreenSize always gets Enabled=false with value 0 whatever the stored
                // size is, while Contrast behaves exactly as it does for value 1.
                foreach (BaseCmd item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.ScreenSize)
                        {

                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ScreenSize, Enabled = false, CmdValue = 0 }, true);
                        }
                        else if (relatedCmd == CommandType.Contrast)
                        {
                            if (profile.RefreshRateHz.CmdValue > 75)
                            {
                                profile.Gaming.ResponseTime.Enabled = true;

                                if (profile.HDRStatus.CmdValue == 0)
                                {
                                    profile.Image.Brightness.Enabled = true;

                                    return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = true, CmdValue = 0 }, true);
                                }

                                continue;

                            }

                        }
                       
                        else if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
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

                        // Example: value 0 with relatedCmd ScreenSize returns Enabled=true,
                        // CmdValue 0 and false, while Contrast returns null.
                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];
                        }

                        return null;
                    }
                }
            }

            return null;
        }
    }
}
