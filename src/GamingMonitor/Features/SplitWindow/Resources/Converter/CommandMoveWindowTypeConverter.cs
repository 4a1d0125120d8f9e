/*
 * Combines a string and the text of a second value into a Tuple of two strings for a command
 * parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class CommandMoveWindowTypeConverter : IMultiValueConverter
    {
        public CommandMoveWindowTypeConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] must already be a string or null; a null values[1] becomes an empty
            // string.
            return new Tuple<string, string>((string)values[0], values[1] == null ? "" : values[1].ToString());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
