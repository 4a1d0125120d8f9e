/*
 * Shares the shape of the other MPG341CQRV behavior classes, but both tables are empty, so
 * ChangeValue returns null for every input. Value 1 and any other value each end in a failed table
 * lookup, as does a relatedCmd absent from the profile's built command list. It writes nothing to
 * the profile.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;
using GamingMonitor.Interface;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MPG341CQRV {
    class ZeroLatency : IBehaviorChanged {

        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {

        };

        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>() {

        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version) {
            // Value 1 consults the enable table; every other value, 0 included, consults the
            // disable table.
            if (CmdValue == 1) {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd)) {
                            return EnableBehaviorDictionary[relatedCmd];
                        } else {
                            return null;
                        }
                    }
                }
            } else {
                foreach (BaseCmd cmd in profile.BuildAllCMD(model, version)) {
                    if (cmd.CmdType == relatedCmd) {
                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd)) {
                            return DisableBehaviorDictionary[relatedCmd];
                        } else {
                            return null;
                        }
                    }
                }
            }
            return null;
        }
    }
}
