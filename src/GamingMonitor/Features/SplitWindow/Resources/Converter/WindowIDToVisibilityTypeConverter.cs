/*
 * Shows an element only when its window number is positive. A missing, empty or non-numeric value,
 * zero or a negative number collapses it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class WindowIDToVisibilityTypeConverter : IValueConverter
    {
        public WindowIDToVisibilityTypeConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null)
                {
                    return Visibility.Collapsed;
                }

                string wndIDValue = (value).ToString();
                if (string.IsNullOrEmpty(wndIDValue))
                {
                    return Visibility.Collapsed;
                }

                // Example: "3" gives Visible, "0" and "-1" fall through to Collapsed, and "x"
                // throws and is caught, also giving Collapsed.
                if (System.Convert.ToInt32(wndIDValue) > 0)
                {
                    return Visibility.Visible;
                }


            }
            catch
            {

            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed as Visibility; Hidden and Collapsed both map back to false.
            if ((Visibility)value == Visibility.Visible)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
