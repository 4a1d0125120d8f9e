/*
 * Yields true when an ObservableCollection<ActionInfo> holds at least one item, and false when it
 * is empty.
 */
using SecondScreenLibrary.SplitWindowAction;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class ItemCountToBoolConverter : IValueConverter
    {
        public ItemCountToBoolConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast directly to ObservableCollection<ActionInfo>; an empty collection
            // gives false.
            if (((ObservableCollection<ActionInfo>)value).Count > 0)
            {
                return true;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
