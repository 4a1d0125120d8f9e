/*
 * Gives the follow-on rule for one related command when zero-latency changes, with CmdValue 1
 * meaning on. Switching on can force AdaptiveSync on at screen size 4, and force function_HDR on
 * when HDR status is 0. Switching off can force ResponseTime back on above 75 Hz when HDR is off.
 * Several branches mark profile items enabled directly, and both dictionaries are empty, so any
 * command without an explicit branch gets null.
 */
using GamingMonitor.Interface;
using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class ZeroLatency : IBehaviorChanged
    {
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            if(CmdValue == 1)
            {
                // enable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        // Screen size is part of the branch test. AdaptiveSync at any other size
                        // skips to the empty dictionary and gets null.
                        if(relatedCmd == CommandType.AdaptiveSync && profile.Image.ScreenSize.CmdValue == 4)
                        {
                            return new BaseCmdRule(
                                new BaseCmd()
                                {
                                    CmdType = CommandType.AdaptiveSync,
                                    Enabled = true,
                                    CmdValue = 0,
                                },forceChange : true);
                        }
                        else if(relatedCmd == CommandType.function_HDR)
                        {
                            // Runs before the HDR test, so screen size is marked enabled on the
                            // profile even when the call ends with null.
                            profile.Image.ScreenSize.Enabled = true;
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                    new BaseCmd()
                                    {
                                        CmdType = CommandType.function_HDR,
                                        Enabled = true,
                                        CmdValue = 0,
                                    },forceChange : true);
                            }
                        }
                        else if(this.EnableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.EnableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            else
            {
                // Disable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        if(relatedCmd == CommandType.ResponseTime)
                        {
                            // ResponseTime is marked enabled at any refresh rate above 75, for
                            // example 144 Hz. Brightness is enabled and the rule returned only
                            // when HDR status is also 0.
                            if(profile.RefreshRateHz.CmdValue > 75)
                            {
                                profile.Gaming.ResponseTime.Enabled = true;
                                if(profile.HDRStatus.CmdValue == 0)
                                {
                                    profile.Image.Brightness.Enabled = true;
                                    return new BaseCmdRule(
                                        new BaseCmd()
                                        {
                                            CmdType = CommandType.ResponseTime,
                                            Enabled = true,
                                            CmdValue = 0,
                                        },forceChange : true);
                                }
                            }
                        }
                        else if(this.DisableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.DisableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            
            return null;
        }
    }
}
