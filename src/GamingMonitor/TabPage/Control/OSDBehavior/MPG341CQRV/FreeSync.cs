/*
 * Gives the follow-on rule for one related command when FreeSync on this model changes, with
 * CmdValue 1 meaning on. The switch-on path can force AdaptiveSync, function_HDR or ResponseTime
 * on, depending on screen size, HDR status, refresh rate and HDCR. It also marks related profile
 * items enabled along the way. The switch-off path has no explicit cases and both dictionaries are
 * empty, so it yields null for every command.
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
    class FreeSync : IBehaviorChanged
    {
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        /// <summary>
        /// Only an entry from the built command list whose type equals relatedCmd is examined. A
        /// command the model and version do not build gets null.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            if(CmdValue == 1)
            {
                // enable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        if(relatedCmd == CommandType.AdaptiveSync)
                        {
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
                        else if(relatedCmd == CommandType.function_HDR)
                        {
                            // With HDR status 0, marks ResponseTime and screen size enabled on the
                            // profile, then returns a forced function_HDR rule.
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                profile.Gaming.ResponseTime.Enabled = true;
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
                        else if(relatedCmd == CommandType.ResponseTime)
                        {
                            // All four must hold: refresh above 75, HDR 0, screen size not 4 and
                            // HDCR 0. At exactly 75 Hz the test fails, and the call ends with
                            // null.
                            if(profile.RefreshRateHz.CmdValue > 75 && profile.HDRStatus.CmdValue == 0 && profile.Image.ScreenSize.CmdValue != 4 && profile.Perfessional.HDCR.CmdValue == 0)
                            {
                                // Marks ResponseTime, HDCR and Brightness enabled on the profile
                                // before returning the forced ResponseTime rule.
                                profile.Gaming.ResponseTime.Enabled = true;
                                if(profile.HDRStatus.CmdValue == 0)
                                {
                                    profile.Perfessional.HDCR.Enabled = true;
                                    profile.Image.Brightness.Enabled = true;
                                }
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.ResponseTime,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : true);
                            }
                        }
                        // This is a plain if, not an else-if. Any matched command whose branch did
                        // not return reaches this lookup, and because the dictionary is empty the
                        // answer is null.
                        if(this.EnableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.EnableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            else
            {
                // disable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        if(this.DisableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.DisableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            
            return null;
        }
    }
}
