/*
 * Decides how anti-motion-blur follows a refresh-rate change, treating rates above 75 Hz as one
 * case and 75 Hz or less as the other. Only AntiMotionBlur has special handling. Both lookup
 * tables are empty, so any other related command returns null. The low-rate branch also enables
 * ResponseTime, and possibly Brightness, directly on the profile.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272C
{
    class RefreshRate: IBehaviorChanged
    {
        /// <summary>
        /// Empty, so any relatedCmd other than AntiMotionBlur yields null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            //>75Hz
            if (CmdValue > 75)
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AntiMotionBlur)
                        {
                            // With HDR on, continue searches later entries and the method normally
                            // ends with null.
                            if (profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, false);
                            else
                                continue;
                        }
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            return EnableBehaviorDictionary[relatedCmd];
                        else
                            return null;
                    }
                }
            }
            else //<=75Hz
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AntiMotionBlur)
                        {
                            // These profile changes happen before the rule is returned, whatever
                            // the HDR status.
                            profile.Gaming.ResponseTime.Enabled = true;
                            if (profile.HDRStatus.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue == 0)
                                profile.Image.Brightness.Enabled = true;
                            // With HDR on, the returned rule also hides the control; otherwise it
                            // only disables it.
                            if (profile.HDRStatus.CmdValue == 1)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0, Visible = false }, true);

                            return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = false, CmdValue = 0 }, true);
                        }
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
