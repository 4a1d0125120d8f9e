/*
 * Inverse of the bool-to-visibility converter: it collapses the element when the bound value is
 * true and shows it for false or for anything that is not a bool.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GamingMonitor.AIPage.Resources.Convert
{
    class RevBoolToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            // A failed cast on null or non-bool input is swallowed and falls through to Visible,
            // so unknown input shows the element.
            try
            {
                if ((bool)value)
                {
                    return Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
