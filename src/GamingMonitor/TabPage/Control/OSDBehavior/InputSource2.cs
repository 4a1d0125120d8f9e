/*
 * Returns a rule that enables Auto_Source_Switch with value 0 for every input-source change,
 * ignoring all arguments and leaving the profile untouched.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    class InputSource2 : IBehaviorChanged
    {
        /// <summary>
        /// Enable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {

        };

        /// <summary>
        /// Disable時，其他Cmd的互動
        /// </summary>
        private Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
        };

        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, MonitorFactory.ModelType model, int version)
        {
            // A new BaseCmdRule is built on each call, so callers never share or mutate a common
            // instance.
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


    }
}
