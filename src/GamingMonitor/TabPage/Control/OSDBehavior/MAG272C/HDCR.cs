/*
 * Decides how a related command follows when HDCR is switched on (CmdValue 1) or off. ChangeValue
 * finds relatedCmd in the command list built for the model and version. It handles AntiMotionBlur
 * specially when switching on and Brightness specially when switching off, and otherwise uses the
 * lookup table for that direction. Switching on can also enable ResponseTime directly on the
 * profile.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272C
{
    class HDCR : IBehaviorChanged
    {
        /// <summary>
        /// When switching on, Brightness falls back to a disabled rule with value 0.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.Brightness,new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = false, CmdValue = 0 },false) }
        };
        /// <summary>
        /// Empty, so switching off returns null for everything except the Brightness special case.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            //Enable HDCR
            if (CmdValue == 1)
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.AntiMotionBlur)
                        {
                            // Both conditions must hold. For example, 144 Hz with HDR off enables
                            // ResponseTime and returns an AntiMotionBlur rule. At 60 Hz, or with
                            // HDR on, the code falls through to the table, which has no
                            // AntiMotionBlur entry, so the result is null.
                            if (profile.RefreshRateHz.CmdValue > 75 && profile.HDRStatus.CmdValue == 0)
                            {
                                profile.Gaming.ResponseTime.Enabled = true;
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AntiMotionBlur, Enabled = true, CmdValue = 0 }, true);
                            }
                        }
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            return EnableBehaviorDictionary[relatedCmd];
                        else
                            return null;
                    }
                }
            }
            else //disable HDCR
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.Brightness)
                        {
                            // Brightness is re-enabled only when HDR and ImageAntiBlur are both 0.
                            // Otherwise continue searches later entries and normally ends in null.
                            if (profile.HDRStatus.CmdValue == 0 && profile.Perfessional.ImageAntiBlur.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = true, CmdValue = 0 }, false);
                            else
                                continue;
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
