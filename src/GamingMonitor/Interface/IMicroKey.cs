/*
 * Contract that reports a function type, handles key presses with an action and value, and lists
 * sub-values per action.
 */
using System.Collections.Generic;
using static GamingMonitor.MicroKeyUnit;

namespace GamingMonitor.Interface {
    public interface IMicroKey {
        FunctionType GetMicroKeyType();
        void onMicroKeyPressed(FuncActive act, int value);
        List<string> GetKeySubValues(FuncActive act);
    }
}
