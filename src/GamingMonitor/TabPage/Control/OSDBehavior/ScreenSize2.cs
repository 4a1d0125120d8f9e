/*
 * Decides the follow-on rule for one related command, treating screen-size value 4 as the enabling
 * case and any other value as disabling. With 4, ResponseTime may be forced on, subject to refresh
 * rate and HDR, while ULMB and PIPShift are forced on from the dictionary. Any other value returns
 * null for every command, because the disable dictionary is empty.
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
    class ScreenSize2 : IBehaviorChanged
    {
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {
                CommandType.ULMB,
                new BaseCmdRule(
                    new BaseCmd()
                    {
                        CmdType = CommandType.ULMB,
                        Enabled = true,
                        CmdValue = 0,
                    },forceChange : true)
            },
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
        };
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            if(CmdValue == 4)
            {
                // enable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        // The refresh check is part of the branch test. At 75 Hz or below,
                        // ResponseTime skips this branch and reaches the dictionary lookup, which
                        // has no ResponseTime entry, so the result is null.
                        if(relatedCmd == CommandType.ResponseTime && profile.RefreshRateHz.CmdValue > 75)
                        {
                            // This is set before the HDR test, so the profile's ResponseTime is
                            // marked enabled even when HDR is nonzero and the call returns null.
                            profile.Gaming.ResponseTime.Enabled = true;
                            
                            if(profile.HDRStatus.CmdValue == 0)
                            {
                                return new BaseCmdRule(
                                new BaseCmd()
                                {
                                    CmdType = CommandType.ResponseTime,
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
                        if(this.DisableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.DisableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            
            return null;
        }
    }
}
