/*
 * Turns a bound file name into a BitmapImage read from a fixed folder. An empty name or any
 * failure gives null, so the bound image shows nothing. ConvertBack throws, so bindings must be
 * one-way.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.IO;
namespace GamingMonitor.AIPage.Resources.Convert
{
    class PathToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws on ToString, and a missing or unreadable file throws inside
            // PathToBitmap. Both end in the empty catch and return null.
            try
            {
                if (!string.IsNullOrEmpty(value.ToString()))
                {
                    return PathToBitmap(value.ToString());
                }
                return null;
            }
            catch (Exception)
            {
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The name is appended as-is to the fixed folder path, so callers pass a bare file name
        /// such as "a.bmp" rather than a full path.
        /// </summary>
        private BitmapImage PathToBitmap(string path)
        {
            using (var stream = File.OpenRead("C:\\Program Files\\GamingOSD\\faces\\" + path))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;
                // OnLoad decodes the whole image during EndInit, so the bitmap stays usable after
                // the using block closes the stream, and the file is not held open.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                return image;
            }
        }
    }
}
