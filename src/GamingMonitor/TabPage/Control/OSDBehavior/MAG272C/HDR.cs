/*
 * Decides how each related command should look when HDR is switched on (CmdValue 1) or off.
 * Switching on hides and disables the related controls through the enable table, with
 * AntiMotionBlur handled separately. Switching off restores them: the disable table re-enables
 * color temperature, black level, contrast and overdrive. Brightness, AntiMotionBlur and HDCR get
 * special cases that also set Visible or ResponseTime.Enabled directly on the profile. The result
 * is a BaseCmdRule for the related command, or null when the command is absent from the model's
 * list or has no rule.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272C
{
    class HDR: IBehaviorChanged
    {
        /// <summary>
        /// Rules for switching on: each listed control becomes hidden and disabled with value 0.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.Brightness,new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = false, CmdValue = 0, Visible = false },false) },
            { CommandType.ColorTemperature, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ColorTemperature, Enabled = false, CmdValue = 0, Visible = false }, false) },
            { CommandType.BlackLevel , new BaseCmdRule(new BaseCmd() { CmdType = CommandType.BlackLevel, Enabled = false, CmdValue = 0, Visible = false }, false) },
            { CommandType.HDCR, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = false, CmdValue = 0, Visible = false }, false) },
            { CommandType.Contrast, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = false, CmdValue = 0, Visible = false }, false) },
            { CommandType.OverDrive, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.OverDrive, Enabled = false, CmdValue = 0, Visible = false }, false) }
        };
        /// <summary>
        /// Rules for switching off, used when no special case applies. Brightness and HDCR are not
        /// listed; their branches below return or continue before this lookup is reached.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.ColorTemperature,new BaseCmdRule(new BaseCmd() { CmdType = CommandType.ColorTemperature, Enabled = true, CmdValue = 0, Visible = true },false) },
            { CommandType.BlackLevel, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.BlackLevel, Enabled = true, CmdValue = 0, Visible = true }, false) },
            { CommandType.Contrast, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Contrast, Enabled = true, CmdValue = 0, Visible = true }, false) },
            { CommandType.OverDrive, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.OverDrive, Enabled = true, CmdValue = 0, Visible = true }, false) }
        };


        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            //Enable HDR
            if (CmdValue == 1)
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AntiMotionBlur)
                        {
                            // Switching HDR on enables ResponseTime on the profile as a side
                            // effect, while the returned rule hides and disables anti-motion-blur.
                            profile.Gaming.ResponseTime.Enabled = true;
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0, Visible = false }, false);
                        }
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            return EnableBehaviorDictionary[relatedCmd];
                        else
                            return null;
                    }
                }
            }
            else //disable HDR
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.Brightness)
                        {
                            // Visibility is restored on the profile before the check, so
                            // Brightness becomes visible even when the loop continues without
                            // returning a rule.
                            profile.Image.Brightness.Visible = true;
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = true, CmdValue = 0 }, false);
                            else
                                continue;
                        }

                        if (relatedCmd == CommandType.AntiMotionBlur)
                        {
                            profile.Perfessional.ImageAntiBlur.Visible = true;
                            // For example, 144 Hz with HDCR 0 and ImageAntiBlur 1 disables
                            // ResponseTime and returns an enabled AntiMotionBlur rule.
                            // ImageAntiBlur 0 enables ResponseTime instead, and any other
                            // ImageAntiBlur value leaves it unchanged. At 60 Hz the loop
                            // continues, but the Visible change made above still stands.
                            if (profile.RefreshRateHz.CmdValue > 75 && profile.Perfessional.HDCR.CmdValue == 0)
                            {
                                if (profile.Perfessional.ImageAntiBlur.CmdValue == 1)
                                    profile.Gaming.ResponseTime.Enabled = false;
                                else if(profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                                    profile.Gaming.ResponseTime.Enabled = true;
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, false);
                            }
                            else
                                continue;
                        }
                        if (relatedCmd == CommandType.HDCR)
                        {
                            // Switching HDR off always makes HDCR visible and returns an enabled
                            // HDCR rule, with no further condition.
                            profile.Perfessional.HDCR.Visible = true;
                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = true, CmdValue = 0 }, false);
                        }

                        // Used for ColorTemperature, BlackLevel, Contrast and OverDrive; any other
                        // related command gets null.
                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                            return DisableBehaviorDictionary[relatedCmd];
                        else
                            return null;
                    }
                }
            }
            return null;
        }

    }
}
