/*
 * Decides what happens to Auto_Source_Switch when the input source changes. From version 19 on,
 * every call returns a new rule that enables it with value 0, without reading the profile. Below
 * that, CmdValue below 2 uses the enable table (Auto_Source_Switch disabled, value 1), and 2 or
 * more uses the disable table (enabled, value 0). AGON models get null in both cases.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class InputSource : IBehaviorChanged
    {
        /// <summary>
        /// Enable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            {

                CommandType.Auto_Source_Switch,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Auto_Source_Switch,
                        Enabled = false,
                        CmdValue = 1
                    },
                    true
                     )
              }


        };

        /// <summary>
        /// Disable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
                    {

                CommandType.Auto_Source_Switch,
                new BaseCmdRule(
                    new BaseCmd
                    {
                        CmdType = CommandType.Auto_Source_Switch,
                        Enabled = true,
                        CmdValue = 0
                    },
                    false
                     )
              }
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            // Returns before BuildAllCMD is called, so relatedCmd and CmdValue have no effect at
            // version 19 and above.
            if (version >= 19)
            {
                return new BaseCmdRule(
                 new BaseCmd
                 {
                     CmdType = CommandType.Auto_Source_Switch,
                     Enabled = true,
                     CmdValue = 0
                 },
                 false
                  );

            }
            // The threshold is 2, not an equality test on 1. For example, 0 or 1 takes the enable
            // table, while 2 or 3 takes the disable table.
            if (CmdValue < 2)
            {
                foreach (var item in profile.BuildAllCMD(model, version))
                {

                    if (item.CmdType == relatedCmd)
                    {

                        // AGON gets no Auto_Source_Switch change in either branch.
                        if (model == MonitorFactory.ModelType.AGON)
                        {
                            return null;
                        }
                        // If relatedCmd is not in the table, the scan continues without returning
                        // and ends with null.
                        if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return EnableBehaviorDictionary[relatedCmd];
                        }
                    }

                }

            }
            else
            {
                foreach (var item in profile.BuildAllCMD(model, version))
                {

                    if (item.CmdType == relatedCmd)
                    {

                        if (model == MonitorFactory.ModelType.AGON)
                        {
                            return null;
                        }

                        if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                        {
                            return DisableBehaviorDictionary[relatedCmd];
                        }
                        // A matching type that is missing from the disable table returns null at
                        // once.
                        return null;
                    }
                }
            }
            // Reached when relatedCmd is absent from BuildAllCMD's list, or in the enable branch
            // when no table entry matched.
            return null;
        }


    }
}
