using System.Collections.Generic;
using GamingMonitor;
using GamingMonitor.Helper;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class OneKeyTests
    {
        [Fact]
        public void TheOneKeyChoiceIsStoredWhereTheKeyUnitReadsItAndAKeyPressRunsIt()
        {
            MonitorFactory.ModelType model = MonitorFactory.ModelType.MPG341CQR;
            var unit = new MicroKeyUnit();
            var scenarioActions = new SavedActions("Game", "Work");
            unit.AddKeyFunction(scenarioActions);

            // The One Key panel: "Split window - Action" is chosen, its values are the saved actions, and
            // "Work" is picked (OneKeyViewModel.UpdateOneKeyList, then UpdateOneKeyFuncValue).
            unit.ChangeOneKeyFunction(model, MicroKeyUnit.FuncActive.SplitAction);
            Assert.Equal(new List<string> { "Game", "Work" }, unit.GetKeySubValueList(model));
            unit.ChangeOneKeyFunValue(model, "Work");

            string function, value;
            RegistryUnit.TryGetKeyValue(RegistryUnit.MicroKeyPath + "\\" + model, "SelectedFunction", out function);
            RegistryUnit.TryGetKeyValue(RegistryUnit.MicroKeyPath + "\\" + model, "SplitAction", out value);
            Assert.Equal(((int)MicroKeyUnit.FuncActive.SplitAction).ToString(), function);
            Assert.Equal("Work", value);

            // The hardware key runs the chosen action: its position among the saved actions.
            unit.ReceiveKey(model);
            Assert.Equal(new List<string> { "SplitAction 1" }, scenarioActions.Pressed);
        }

        /// <summary>
        /// The key's split-action handler, as the Split Window Action panel registers itself: it offers the
        /// saved actions' names and is told which one to apply.
        /// </summary>
        private class SavedActions : IMicroKey
        {
            private readonly List<string> names;
            public readonly List<string> Pressed = new List<string>();

            public SavedActions(params string[] names)
            {
                this.names = new List<string>(names);
            }

            public MicroKeyUnit.FunctionType GetMicroKeyType()
            {
                return MicroKeyUnit.FunctionType.SplitAction;
            }

            public void onMicroKeyPressed(MicroKeyUnit.FuncActive act, int value)
            {
                Pressed.Add(act + " " + value);
            }

            public List<string> GetKeySubValues(MicroKeyUnit.FuncActive act)
            {
                return new List<string>(names);
            }
        }
    }
}
