/*
 * Shows an element when the bound value is true and collapses it otherwise. ConvertBack throws, so
 * only one-way bindings can use it.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GamingMonitor.AIPage.Resources.Convert
{
    class BoolToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value makes the cast throw. The empty catch turns that into
            // Collapsed, so only a boxed true gives Visible.
            try
            {
                if ((bool)value)
                {
                    return Visibility.Visible;
                }
            }
            catch (Exception)
            {
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
