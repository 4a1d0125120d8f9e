/*
 * Maps each CtrlType value to the UserControl shown for that tab. FeaturesViewModel calls
 * newInstance once per listed tab type while it builds its control cache.
 */
using GamingMonitor.Features.OneKey.Control;
using GamingMonitor.Features.ScenarioActions.Control;
using GamingMonitor.Features.Setting.Control;
using GamingMonitor.Features.SplitWindow.Control;
using System.Windows.Controls;
using UC_Dynamic;

namespace GamingMonitor.Features
{
    public class CtrlFactory
    {
        public enum CtrlType
        {
            SplitWindow,
            Setting,
            SplitWindowAction,
            OneKey,
        }

        public static UserControl newInstance(CtrlType type)
        {
            switch (type)
            {
                case CtrlType.SplitWindow:
                    return new CtrlSplitWindow();
                case CtrlType.Setting:
                    return new CtrlSetting();
                case CtrlType.SplitWindowAction:
                    // Returns the instance held in DataCenter._CtrlScenarioAction instead of
                    // building a new one, so every caller gets that same object.
                    return DataCenter._CtrlScenarioAction;
                case CtrlType.OneKey:
                    return new CtrlOneKey();
                default:
                    // A null result makes FeaturesViewModel.AddControl skip the type, so it gets
                    // no cached control.
                    return null;
            }
        }
    }
}
