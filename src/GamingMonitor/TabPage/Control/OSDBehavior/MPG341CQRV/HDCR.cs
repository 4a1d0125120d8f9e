/*
 * Produces the follow-on rule for one related command when HDCR on this model changes, with
 * CmdValue 1 meaning on. On the switch-on path, ResponseTime is re-enabled when refresh rate and
 * HDR allow it, and Brightness gets the fixed disabling rule from the dictionary. On the
 * switch-off path, Brightness is re-enabled when neither anti-blur nor HDR is active. Every other
 * command, or one the model does not build, gets null.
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
    class HDCR : IBehaviorChanged
    {
        /// <summary>
        /// Turns Brightness off without forcing when HDCR is switched on. The same stored instance
        /// is returned on each such call.
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
            {
                    CommandType.Brightness,
                    new BaseCmdRule(
                        new BaseCmd()
                        {
                            CmdType = CommandType.Brightness,
                            Enabled = false,
                            CmdValue = 0,
                        },forceChange : false)
            }
        };
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>()
        {
        };
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version)
        {
            if(CmdValue == 1)
            {
                // Enable
                foreach (BaseCmd baseCmd in profile.BuildAllCMD(model, version))
                {
                    if(baseCmd.CmdType == relatedCmd)
                    {
                        if(relatedCmd == CommandType.ResponseTime)
                        {
                            // Needs a refresh rate above 75 and HDR status 0. For example, 144 Hz
                            // with HDR 0 passes, while 60 Hz falls through to null.
                            if(profile.RefreshRateHz.CmdValue > 75 && profile.HDRStatus.CmdValue == 0)
                            {
                                profile.Gaming.ResponseTime.Enabled = true;
                                // LatencyFree is also marked enabled only when the screen size is
                                // not 4 and PIPPBPOff is 0. The ResponseTime rule is returned
                                // either way.
                                if(profile.Image.ScreenSize.CmdValue != 4 && profile.PIPPBP.PIPPBPOff.CmdValue == 0)
                                {
                                    profile.Gaming.LatencyFree.Enabled = true;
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
                        else if(this.EnableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.EnableBehaviorDictionary[relatedCmd];}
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
                        if(relatedCmd == CommandType.Brightness)
                        {
                            // Brightness comes back only if image anti-blur and HDR status are
                            // both 0.
                            if(profile.Perfessional.ImageAntiBlur.CmdValue == 0 && profile.HDRStatus.CmdValue == 0)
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
                        else if(this.DisableBehaviorDictionary.ContainsKey(relatedCmd)){ return this.DisableBehaviorDictionary[relatedCmd];}
                        else{return null;}
                    }
                }
            }
            
            return null;
        }
    }
}
