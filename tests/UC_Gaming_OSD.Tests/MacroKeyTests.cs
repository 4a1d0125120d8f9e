using System.Collections.Generic;
using GamingMonitor;
using GamingMonitor.Interface;
using UC_Dynamic;
using Xunit;
using static GamingMonitor.MicroKeyUnit;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Gaming_OSD.Tests
{
    public class MacroKeyTests
    {
        private class Handler : IMicroKey
        {
            private readonly FunctionType type;
            public readonly List<KeyValuePair<FuncActive, int>> Presses = new List<KeyValuePair<FuncActive, int>>();

            public Handler(FunctionType type)
            {
                this.type = type;
            }

            public FunctionType GetMicroKeyType()
            {
                return type;
            }

            public void onMicroKeyPressed(FuncActive act, int value)
            {
                Presses.Add(new KeyValuePair<FuncActive, int>(act, value));
            }

            public List<string> GetKeySubValues(FuncActive act)
            {
                return new List<string> { "Race", "Office", "Night" };
            }
        }

        [Fact]
        public void AKeyPressReachesTheHandlerOfItsFunctionWithTheChosenSubValue()
        {
            // A fresh MicroKeyUnit, not GetInstance, so handlers added by other tests get no
            // press.
            var unit = new MicroKeyUnit();
            var window = new Handler(FunctionType.ShowWindow);
            var osd = new Handler(FunctionType.OSDFunction);
            unit.AddKeyFunction(window);
            unit.AddKeyFunction(osd);

            unit.ChangeOneKeyFunction(ModelType.MPG341CQR, FuncActive.Profile);
            unit.ChangeOneKeyFunValue(ModelType.MPG341CQR, "Night");
            // Profile belongs to the OSD handler only. Its value is the index of "Night" among the
            // sub-values: 2.
            unit.ReceiveKey(ModelType.MPG341CQR);

            Assert.Empty(window.Presses);
            Assert.Equal(new[] { new KeyValuePair<FuncActive, int>(FuncActive.Profile, 2) }, osd.Presses.ToArray());
        }

        [Fact]
        public void TheProfileChosenForTheKeyIsWhereThePageReadsIt()
        {
            var unit = new MicroKeyUnit();
            unit.ChangeOneKeyFunction(ModelType.MAG272C, FuncActive.Profile);
            unit.ChangeOneKeyFunValue(ModelType.MAG272C, "Office");

            // The choice is stored under \MicroKey\<model name>. SelectedFunction holds the
            // action's number as text.
            Assert.Equal(((int)FuncActive.Profile).ToString(), CRegistry.GetKeyValue("\\MicroKey\\" + ModelType.MAG272C, "SelectedFunction"));
            Assert.Equal("Office", CRegistry.GetKeyValue("\\MicroKey\\" + ModelType.MAG272C, "SetProfile"));
        }
    }
}
