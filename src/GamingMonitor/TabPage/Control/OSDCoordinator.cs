/*
 * Propagates a change to one OSD command through chains of dependent commands, then writes the
 * resulting enable, visibility and value changes into a profile. BehaviorInfo records one
 * dependency: a source command, a related command, and whether that related command is a key that
 * continues the chain. OSDCoordinator, reached through GetInstance, asks a model-specific
 * IBehavior for the dependencies of the current command. It also asks a per-command
 * IBehaviorChanged converter for a rule for each related command, and collects those rules. When
 * the chain ends, the collected rules are applied to the matching commands returned by the
 * profile's BuildAllCMD.
 */
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control
{
    /// <summary>
    /// The class provide the relative method or param  of behavior changed.
    /// </summary>
    public class BehaviorInfo
    {
        CommandType cmdType;
        /// <summary>
        /// The command affected when CmdType changes; when isKeyCmd is true it becomes the next
        /// command that GetDefaultSetting walks.
        /// </summary>
        CommandType relatedCmd;
        bool isKeyCmd;

        public CommandType CmdType
        {
            get
            {
                return cmdType;
            }
        }

        public CommandType RelatedCmd
        {
            get
            {
                return relatedCmd;
            }
        }

        public bool IsKeyCmd
        {
            get
            {
                return isKeyCmd;
            }
        }

        public BehaviorInfo(CommandType _cmdType, CommandType _nextRelatedCmd, bool _isKeyCmd)
        {
            cmdType = _cmdType;
            relatedCmd = _nextRelatedCmd;
            isKeyCmd = _isKeyCmd;
        }

        /// <summary>
        /// Treats the related command as a plain dependent, not a key that continues the chain.
        /// </summary>
        public BehaviorInfo(CommandType _cmdType, CommandType _nextRelatedCmd) : this(_cmdType, _nextRelatedCmd, false)
        {
        }
    }

    /// <summary>
    /// The class provide the setting behavior of all osd function.
    /// </summary>
    class OSDCoordinator
    {
        /// <summary>
        /// Created lazily by GetInstance and shared by every caller; both interface fields below
        /// are replaced on each GetDefaultSetting call.
        /// </summary>
        static OSDCoordinator instance;
        GamingMonitor.Interface.IBehaviorChanged ibehaviorchanged;
        GamingMonitor.Interface.IBehavior ibehavior;

        /// <summary>
        /// Get OSD Sington class
        /// </summary>
        /// <returns></returns>
        public static OSDCoordinator GetInstance()
        {

            if (instance == null)
            {
                instance = new OSDCoordinator();
            }
            return instance;
        }

        /// <summary>
        /// 得到預設的行為，將一些被設定的功能的數值，調整回預設值
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <param name="model"></param>
        public void GetDefaultSetting(CommandType type, int value, TabPage.Profile.ProfileInfo profile, ModelType model,int version)
        {
            CommandType currentCmd = type;
            int changedValue = value;
            // Carries the key command's value into the next round; if a round finds no key
            // command, the previous value (or 0) is reused.
            int current_changed_value = 0;


            // If no behavior exists for this model, the loop ends at once and the profile is left
            // unchanged.
            ibehavior = GamingMonitor.TabPage.Control.OSDBehavior.Model.BehaviorCoordinator.newInstance(model);


            //建立一個會改變的Rule(UI上顯示的控制項，Enable,Visible,Value)
            Dictionary<CommandType, OSDBehavior.BaseCmdRule> currentRuleChanged = new Dictionary<CommandType, OSDBehavior.BaseCmdRule>();

            // Zero is the stop marker. Each round handles one command, and its key related command
            // becomes the next round's command.
            while (currentCmd != 0)
            {
                if (ibehavior != null)
                {
                    List<BehaviorInfo> behaviorList = ibehavior.GetBehavior(currentCmd);
                    if (behaviorList != null)
                    {
                        CommandType lastCmd = currentCmd;
                        System.Console.WriteLine("Current Command:" + currentCmd);
                        // The converter depends on the command whose dependencies are being
                        // handled, so it is chosen once per round.
                        ibehaviorchanged = GamingMonitor.TabPage.Control.OSDBehavior.BehaviorConvertor.Convertor(model, currentCmd);
                        foreach (BehaviorInfo info in behaviorList)
                        {
                            if (ibehaviorchanged != null)
                            {
                                OSDBehavior.BaseCmdRule rule = ibehaviorchanged.ChangeValue(changedValue, info.RelatedCmd, profile, model,version);
                                // The first rule stored for a command wins, later rounds don't
                                // replace it, and the command that started the change never
                                // receives a rule, so its value stays as the caller set it.
                                if (!currentRuleChanged.ContainsKey(info.RelatedCmd) && info.RelatedCmd != type && rule !=null  )
                                {
                                    currentRuleChanged.Add(info.RelatedCmd, rule);
                                }
                                if (info.IsKeyCmd == true)
                                {
                                    currentCmd = info.RelatedCmd;
                                    //找到Key Cmd 更新值。
                                    foreach (TabPage.Profile.Info.BaseCmd cmd in profile.BuildAllCMD(model,version))
                                    {
                                        if (cmd.CmdType == currentCmd)
                                        {
                                            // Example: if A's key command is B and the rule sets B
                                            // to 3 with ValueChanged, the next round handles B's
                                            // dependents with value 3; otherwise B's current
                                            // profile value is used.
                                            if (rule != null && currentRuleChanged[info.RelatedCmd].ValueChanged)
                                            {
                                                current_changed_value = currentRuleChanged[info.RelatedCmd].CmdStatus.CmdValue;
                                            }
                                            else
                                            {
                                                current_changed_value = cmd.CmdValue;
                                            }
                                            //將新的值，設定到改變數值中。後續有控制項要修改時，會修改數值名，需要先替換掉
                                            break;
                                        }
                                    }

                                }
                            }

                        }
                        changedValue = current_changed_value;
                        // Stops when the round found no key command, or when its key command is
                        // the command just handled.
                        if (currentCmd == lastCmd)
                        {
                            currentCmd = 0;
                        }
                    }
                    else //跳出
                    {
                        currentCmd = 0;
                    }

                }
                else
                {
                    currentCmd = 0;
                }
            }

            //將改變的功能控制項，反應到，目前的powerprofile or 下一次的profile設定中
            foreach (KeyValuePair<CommandType, OSDBehavior.BaseCmdRule> rule  in currentRuleChanged)
            {
                // For each collected rule, the matching profile command takes Enabled and Visible
                // from the rule, and takes its value only when ValueChanged is set; the break
                // stops after the first match.
                foreach (TabPage.Profile.Info.BaseCmd cmd in profile.BuildAllCMD(model,version))
                {
                    if (rule.Value != null)
                    {
                        if (rule.Key == cmd.CmdType)
                        {
                            cmd.Enabled = rule.Value.CmdStatus.Enabled;
                            cmd.Visible = rule.Value.CmdStatus.Visible;
                            if (rule.Value.ValueChanged == true)
                            {
                                cmd.CmdValue = rule.Value.CmdStatus.CmdValue;
                            }
                            System.Console.WriteLine("Changed " + cmd.CmdType + ":" + cmd.Enabled.ToString() + ":" + cmd.CmdValue+ " Visible"+cmd.Visible.ToString());
                            break;
                        }
                    }
                }
            }

        }
    }
}
