/*
 * Decides how a related command reacts when FreeSync is switched on (CmdValue 1) or off. Switching
 * on first writes 1 into the profile's AdaptiveSync value, then finds relatedCmd in the model's
 * command list and handles AntiMotionBlur and ZeroLatency specially. Both lookup tables are empty,
 * so every other case, and every switch-off, returns null. Besides returning a rule, the
 * AntiMotionBlur branch changes HDCR, ResponseTime and possibly Brightness directly on the
 * profile.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272C
{
    class FreeSync: IBehaviorChanged
    {
        /// <summary>
        /// Empty, so ContainsKey is always false and this fallback always returns null.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            //Enable FreeSync
            if (CmdValue == 1)
            {
                // Written before the command list is built, so the profile already records
                // adaptive sync as on for the rest of this call.
                profile.Gaming.AdaptiveSync.CmdValue = 1;
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd== CommandType.AntiMotionBlur)
                        {
                            // The enabling side effects below happen whenever HDR is off, even if
                            // no rule is returned; the refresh-rate check gates only the returned
                            // rule.
                            if (profile.HDRStatus.CmdValue == 0)
                            {
                                profile.Perfessional.HDCR.Enabled = true;
                                profile.Gaming.ResponseTime.Enabled = true;
                                if (profile.Perfessional.HDCR.CmdValue == 0)
                                    profile.Image.Brightness.Enabled = true;
                                // For example, 144 Hz returns an enabled AntiMotionBlur rule. At
                                // 60 Hz the code falls through to the empty table and returns
                                // null, with the profile changes already made.
                                if (profile.RefreshRateHz.CmdValue > 75)
                                    return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, true);
                            }
                        }
                        if (relatedCmd == CommandType.ZeroLatency)
                        {
                            if (profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 1 }, true);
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
            else
            {
                // Switching off changes nothing on the profile, and with an empty table it returns
                // null for every related command.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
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
