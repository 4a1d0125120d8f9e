/*
 * Packs a layout type name and a list of windows into one Tuple that serves as a command
 * parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class CommandApplyBoundsTypeConverter : IMultiValueConverter
    {
        public CommandApplyBoundsTypeConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts empty, so a missing, null or wrongly typed window list still yields a valid
            // tuple with an empty list.
            List<SecondScreenLibrary.WindowInfo> wndList = new List<SecondScreenLibrary.WindowInfo>();
            try
            {
                wndList = ((IList)values[1]).Cast<SecondScreenLibrary.WindowInfo>().ToList();       //when the command start, the parameter is reset to null,it cause convert exception.
            }
            catch
            {
            }

            // values[0] is cast directly, so it must be a string or null.
            return new Tuple<string, List<SecondScreenLibrary.WindowInfo>>((string)values[0], wndList);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
