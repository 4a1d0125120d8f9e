/*
 * Turns a source and a target ActionInfo from a multi-binding into a dictionary that maps each
 * action to the paths of its enabled processes.
 */
using SecondScreenLibrary.SplitWindowAction;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class ActionToActionDictionaryConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Dictionary<ActionInfo, List<string>> actionDictionary = new Dictionary<ActionInfo, List<string>>();

            // A values[0] or values[1] that is not an ActionInfo becomes null and is skipped, so
            // the result holds zero, one or two entries.
            ActionInfo sourceAction = values[0] as ActionInfo;
            CreatePathList(actionDictionary, sourceAction);

            ActionInfo targetAction = values[1] as ActionInfo;
            CreatePathList(actionDictionary, targetAction);

            return actionDictionary;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        private static void CreatePathList(Dictionary<ActionInfo, List<string>> actionDictionary, ActionInfo action)
        {

            if (action != null)
            {
                // Only processes whose Enabled flag is set contribute a path; an action with none
                // still gets an entry with an empty list.
                List<string> pathList = new List<string>();

                foreach (ProcessInfo processInfo in action.ProcessPath)
                {
                    if (processInfo.Enabled)
                    {
                        pathList.Add(processInfo.ProcessPath);
                    }
                }

                // When source and target are the same action under ActionInfo's equality, the
                // source's entry is kept and the target's list is dropped.
                if (!actionDictionary.ContainsKey(action))
                {
                    actionDictionary.Add(action, pathList);
                }

            }
        }
    }

}
