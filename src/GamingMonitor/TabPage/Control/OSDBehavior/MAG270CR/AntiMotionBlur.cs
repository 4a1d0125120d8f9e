/*
 * Decides how one related OSD command should change when the anti-motion-blur setting on this
 * model takes a new value. ChangeValue first marks the profile's adaptive-sync entry enabled. It
 * then checks that relatedCmd appears in the list BuildAllCMD produces for the given model and
 * version, and returns null if it does not. For value 1 it answers Sharpness and AMA with fixed
 * rules and looks up any other type in EnableBehaviorDictionary. For any other value it answers
 * AMA directly and uses DisableBehaviorDictionary. Both tables are per-instance fields filled at
 * construction and not modified in this class.
 */
using GamingMonitor.Interface;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.MAG270CR
{
    class AntiMotionBlur : IBehaviorChanged
    {
      

        /// <summary>
        /// Returns the rule for relatedCmd. It returns null when the command is not built for this
        /// model and version, or when no branch or table entry covers it.
        /// </summary>
        public BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile,MonitorFactory.ModelType model,int version)
        {
            // Runs on every call before any check, so the adaptive-sync entry ends up enabled even
            // when the method returns null.
            profile.Gaming.AdaptiveSync.Enabled = true;
            // Only exactly 1 takes the enable path; 0, 2 or a negative value all go to the else
            // branch.
            if (CmdValue == 1)
            {

                // BuildAllCMD is used only as a membership test. The first item whose type equals
                // relatedCmd decides the result, and every branch inside returns there.
                foreach (var item in profile.BuildAllCMD(model, version))
                {
                    if (item.CmdType == relatedCmd)
                    {

                        if (relatedCmd == CommandType.Sharpness)
                        {
                           
                                // Sharpness is kept enabled at value 0, with the rule's second
                                // argument true, unlike the AMA rule below.
                                return new BaseCmdRule(new BaseCmd { CmdType = CommandType.Sharpness, Enabled = true, CmdValue = 0 }, true);
                            
                        }
                        else if (relatedCmd == CommandType.AMA)
                        {
                           
                            // AMA is disabled at value 0 while the setting is 1.
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = false, CmdValue = 0 }, false);
                            
                        }
                        else
                        {
                            // Only Overclocking, MPRTMode and Frrefrestmode are listed, so any
                            // other type returns null.
                            if (EnableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return EnableBehaviorDictionary[relatedCmd];
                            }
                            else
                            {
                                return null;
                            }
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
                       
                        // At other values AMA is re-enabled. Sharpness has no branch here and no
                        // table entry, so on this path it yields null.
                        if (relatedCmd == CommandType.AMA)
                        {
                           
                            return new BaseCmdRule(new BaseCmd { CmdType = CommandType.AMA, Enabled = true, CmdValue = 0 }, false);
                            
                        }
                        else
                        {
                            // Overclocking is the only entry, so it is the single other type that
                            // gets a rule on this path.
                            if (DisableBehaviorDictionary.ContainsKey(relatedCmd))
                            {
                                return DisableBehaviorDictionary[relatedCmd];
                            }
                            else
                            {
                                return null;
                            }
                        }


                    }
                }
            }
            // Reached only when no built command has the type relatedCmd.
            return null;


        }



        /// <summary>
        /// Rules for value 1: Overclocking is disabled with value 1, while MPRTMode and
        /// Frrefrestmode are enabled with the second argument true.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> EnableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
           {
           CommandType.Overclocking,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overclocking, Enabled = false, CmdValue = 1 },false)
           },
           { CommandType.MPRTMode,new BaseCmdRule(new BaseCmd { CmdType = CommandType.MPRTMode, Enabled = true, CmdValue = 0 },true) },
           { CommandType.Frrefrestmode,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Frrefrestmode, Enabled = true, CmdValue = 1 },true) }

        };


        /// <summary>
        /// Rules for values other than 1: Overclocking is enabled again with value 1.
        /// </summary>
        Dictionary<CommandType, BaseCmdRule> DisableBehaviorDictionary = new Dictionary<CommandType, BaseCmdRule>
        {
            { CommandType.Overclocking,new BaseCmdRule(new BaseCmd { CmdType = CommandType.Overclocking, Enabled = true, CmdValue = 1 },false) },
            
        };
    }


}
