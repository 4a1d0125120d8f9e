/*
 * Reports whether a list item's device name matches the currently selected device name.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class DeviceNameToBooleanTypeConverter : IMultiValueConverter
    {
        public DeviceNameToBooleanTypeConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string devNameSelectItem = values[0] == null ? string.Empty : values[0].ToString();
            string devNameSelectedItem = values[1] == null ? string.Empty : values[1].ToString();

            // Null values turn into empty strings. An empty selection never matches, so two empty
            // names give false rather than true.
            if (!string.IsNullOrEmpty(devNameSelectedItem) && devNameSelectedItem == devNameSelectItem)
            {
                return true;
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
