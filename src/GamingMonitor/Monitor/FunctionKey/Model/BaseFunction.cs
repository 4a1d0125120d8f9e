/*
 * Defines which function-key actions each monitor family offers. A base class holds a default
 * seven-entry list, and subclasses override GetFunctionList to return either a shorter list or the
 * base entries followed by extra actions. ModelFactory.GetModelFunctionList chooses the subclass
 * for each model.
 */
using System.Collections.Generic;
using MonitorControlLibrary;

namespace GamingMonitor.Monitor.FunctionKey.Model
{
    public class BaseFunction
    {
        /// <summary>
        /// This is an instance field, so each object gets its own seven-entry list. Subclasses that
        /// extend it copy it before appending, which leaves this list unchanged.
        /// </summary>
        protected List<MicroKeyUnit.FuncActive> FunctionList = new List<MicroKeyUnit.FuncActive>
        {
            MicroKeyUnit.FuncActive.Foreground,
            MicroKeyUnit.FuncActive.Profile,
            MicroKeyUnit.FuncActive.ProfileSwitch,
            MicroKeyUnit.FuncActive.Crosshair,
            MicroKeyUnit.FuncActive.SwitchSplitWindow,
            MicroKeyUnit.FuncActive.SplitAction,
            MicroKeyUnit.FuncActive.InputSource
        };

        public virtual List<MicroKeyUnit.FuncActive> GetFunctionList()
        {
            // Returns the field itself rather than a copy. A caller that adds or removes entries
            // changes what later calls on the same object return.
            return FunctionList;
        }
    }

    public class MAG271R : BaseFunction
    {
        public override List<MicroKeyUnit.FuncActive> GetFunctionList()
        {
            return new List<MicroKeyUnit.FuncActive>
            {
                    MicroKeyUnit.FuncActive.Foreground,
            };
        }
    }

    class MAG272C : BaseFunction
    {
        public override List<MicroKeyUnit.FuncActive> GetFunctionList()
        {
            // Copying the base entries into a new list lets NightVision be appended without
            // touching FunctionList. The result is the seven base actions followed by NightVision,
            // eight in all.
            List<MicroKeyUnit.FuncActive> list = new List<MicroKeyUnit.FuncActive>();
            list.AddRange(FunctionList);
            list.Add(MicroKeyUnit.FuncActive.NightVision);
            return list;
        }
    }

    public class MPG341CQR : BaseFunction
    {
        public override List<MicroKeyUnit.FuncActive> GetFunctionList()
        {
            // This uses the same copy-then-append steps and gives twelve entries: the seven base
            // actions, then NightVision, PIP, PBP, AmbientLight and SmartProfile, in that order.
            List<MicroKeyUnit.FuncActive> list = new List<MicroKeyUnit.FuncActive>();
            list.AddRange(FunctionList);
            list.Add(MicroKeyUnit.FuncActive.NightVision);
            list.Add(MicroKeyUnit.FuncActive.PIP);
            list.Add(MicroKeyUnit.FuncActive.PBP);
            list.Add(MicroKeyUnit.FuncActive.AmbientLight);
            list.Add(MicroKeyUnit.FuncActive.SmartProfile);
            return list;
        }
    }
}
