/*
 * Works out how a related command should change when anti-motion-blur is switched on (CmdValue 1)
 * or off (any other value, such as 0 or 2). ChangeValue scans the profile's full command list for
 * the first entry whose type matches relatedCmd. On a match it applies special cases that depend
 * on HDR status, and also on HDCR for Brightness when switching off. Any other command falls back
 * to the lookup table for that direction. The result is a BaseCmdRule for the related command, or
 * null when the command is not in the list or no rule applies.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG272C
{
    class AntiMotionBlur : IBehaviorChanged
    {
        /// <summary>
        /// Fallback rules for switching on when relatedCmd has no special case below. Only
        /// AdaptiveSync is listed, with value 0.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.AdaptiveSync,new BaseCmdRule(new BaseCmd() { CmdType = CommandType.AdaptiveSync, Enabled = true, CmdValue = 0 },true) }
        };

        /// <summary>
        /// Fallback rules for switching off when relatedCmd has no special case. Only MBAAdjustable
        /// is listed, with value 1.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            { CommandType.MBAAdjustable, new BaseCmdRule(new BaseCmd() { CmdType = CommandType.MBAAdjustable, Enabled = true, CmdValue = 1 }, false) }
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            //Enable AMB
            if (CmdValue==1)
            {
                // The list is built from model and version, so a relatedCmd the model lacks never
                // matches and the method ends with the final null.
                foreach (BaseCmd cmd in profile.BuildAllCMD(model,version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.HDCR)
                        {
                            // With HDR on (HDRStatus not 0), continue moves on to later entries.
                            // If no later entry has this type, the loop ends and the method
                            // returns null.
                            if (profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = true, CmdValue = 0 }, true);
                            else
                                continue;
                        }
                        if (relatedCmd == CommandType.Brightness)
                        {
                            if (profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = false, CmdValue = 0 }, false);
                            else
                                continue;
                        }
                        if (relatedCmd == CommandType.MBAAdjustable)
                        {
                            if (profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.MBAAdjustable, Enabled = false, CmdValue = 0 }, false);
                            else
                                continue;
                        }
                        // Reached for any related command without a special case. For example,
                        // AdaptiveSync yields its table rule, while RespToOverdrive yields null.
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            return EnableBehaviorDictionary[relatedCmd];
                        else
                            return null;
                    }
                }
            }
            else //disable AMB
            {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version))
                {
                    if (cmd.CmdType == relatedCmd)
                    {
                        if (relatedCmd == CommandType.Brightness)
                        {
                            // Brightness is re-enabled only when HDR and HDCR are both off. For
                            // example, HDR 0 with HDCR 1 continues the loop and normally ends in
                            // null.
                            if (profile.HDRStatus.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue==0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.Brightness, Enabled = true, CmdValue = 0 }, false);
                            else
                                continue;
                        }
                        if (relatedCmd == CommandType.HDCR)
                        {
                            if (profile.HDRStatus.CmdValue == 0)
                                return new BaseCmdRule(new BaseCmd() { CmdType = CommandType.HDCR, Enabled = true, CmdValue = 0 }, false);
                            else
                                continue;
                        }

                        // Reached only for commands other than Brightness and HDCR. MBAAdjustable
                        // gets the table rule and everything else gets null.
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
