/*
 * Decides how one related OSD setting should react when anti-motion-blur on this model is
 * switched. CmdValue 1 means on, and any other value means off. ChangeValue first looks for
 * relatedCmd among the commands profile.BuildAllCMD produces for the model and version; if it is
 * not there, the result is null. For a command that is there, it either builds a BaseCmdRule from
 * the profile's current HDR, screen-size, HDCR and PIP/PBP values, or falls back to a fixed rule
 * from one of the two per-instance dictionaries. One branch also sets a profile flag directly, so
 * calling this can change the profile.
 */
using GamingMonitor.Interface;
using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MPG341CQRV
{
    class AntiMotionBlur : IBehaviorChanged
    {
        /// <summary>
        /// Fixed rules for the switch-on path that enable their command with forceChange true.
        /// ChangeValue returns the stored instance itself rather than a new object, so every
        /// matching call on this instance gets the same BaseCmdRule.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {
                CommandType.PIPShift,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.PIPShift,
                        Enabled = true,
                        CmdValue = 0,
                    },forceChange : true)
            },
            {
                CommandType.function_HDR,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.function_HDR,
                        Enabled = true,
                        CmdValue = 0,
                    },forceChange : true)
            }
        };
        /// <summary>
        /// Empty, so on the switch-off path any command without an explicit branch gets null.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        /// <summary>
        /// Scans the built command list and acts only on an entry whose type equals relatedCmd. If
        /// a branch's condition fails, nothing is returned and the loop carries on, so the call
        /// normally ends at the final null rather than trying another rule.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            // Only exactly 1 counts as switching on; 0, 2 or a negative value all take the
            // switch-off path.
            if(CmdValue == 1)
            {
                // enable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        if(relatedCmd == CommandType.AdaptiveSync)
                        {
                            // AdaptiveSync is forced on only when the screen-size value is 4. With
                            // any other size, for example 2, no rule is produced and the call
                            // returns null.
                            if(profile.Image.ScreenSize.CmdValue == 4)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.AdaptiveSync,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : true);
                            }
                        }
                        else if(relatedCmd == CommandType.HDCR)
                        {
                            // HDCR, function_HDR, Brightness, ULMB and VRRFreeSync each hinge on
                            // HDRStatus being 0. With a nonzero HDR status, none of them gets a
                            // rule here.
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.HDCR,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : true);
                            }
                        }
                        else if(relatedCmd == CommandType.function_HDR)
                        {
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                // Marks the profile's screen-size item enabled as a side effect,
                                // just before the forced function_HDR rule is returned.
                                profile.Image.ScreenSize.Enabled = true;
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.function_HDR,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : true);
                            }
                        }
                        else if(relatedCmd == CommandType.Brightness)
                        {
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                // Brightness and VRRFreeSync are turned off without forcing, while
                                // ULMB below is turned off with forceChange true.
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.Brightness,
                                        Enabled = false,
                                        CmdValue = 0,
                                    },forceChange : false);
                            }
                        }
                        else if(relatedCmd == CommandType.ULMB)
                        {
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.ULMB,
                                        Enabled = false,
                                        CmdValue = 0,
                                    },forceChange : true);
                            }
                        }
                        else if(relatedCmd == CommandType.VRRFreeSync)
                        {
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.VRRFreeSync,
                                        Enabled = false,
                                        CmdValue = 0,
                                    },forceChange : false);
                            }
                        }
                        else if(this.EnableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.EnableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            else
            {
                //Disable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        if(relatedCmd == CommandType.Brightness)
                        {
                            // Brightness is re-enabled only when HDR status and HDCR are both 0.
                            // For example, HDR 0 with HDCR 1 leaves it without a rule.
                            if(profile.HDRStatus.CmdValue == 0 && profile.Perfessional.HDCR.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.Brightness,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : false);
                            }
                        }
                        else if(relatedCmd == CommandType.ULMB)
                        {
                            // ULMB comes back only if the screen size is not 4 and PIPPBPOff is 0.
                            // A screen size of 4 always yields null here.
                            if(profile.Image.ScreenSize.CmdValue != 4 && profile.PIPPBP.PIPPBPOff.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.ULMB,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : false);
                            }
                        }
                        else if(relatedCmd == CommandType.VRRFreeSync)
                        {
                            // VRRFreeSync depends only on PIPPBPOff being 0, unlike ULMB, which
                            // also checks screen size.
                            if(profile.PIPPBP.PIPPBPOff.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.VRRFreeSync,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : false);
                            }
                        }
                        else if(this.DisableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.DisableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            
            // Reached when relatedCmd is not among the built commands, or when a matched branch's
            // condition was not met.
            return null;
        }
    }
}
