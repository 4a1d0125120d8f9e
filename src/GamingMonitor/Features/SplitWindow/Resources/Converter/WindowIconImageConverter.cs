/*
 * Passes a window's BitmapImage icon through to the view, and substitutes a default icon when the
 * value is null or not a BitmapImage. The default comes from a pack URI chosen by
 * PlatformInfo.IsPrestige, loaded fully with OnLoad caching and then frozen.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class WindowIconImageConverter : IValueConverter
    {
        public WindowIconImageConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The as cast turns any value that is not a BitmapImage, including other image
                // source types, into null and so into the default icon.
                BitmapImage ret = value as BitmapImage;
                if(ret==null)
                {
                    // The Gaming default is loaded first and swapped for the CreateCenter one when
                    // IsPrestige is true; a load failure returns null.
                    BitmapImage retOfRet=GetDefaultWindowIconImage(SplitWindowConfig.DEFAULT_WINDOW_ICON_PATH_Gaming);

                    if (UC_Dynamic.DataCenter.PlatformInfo.IsPrestige)
                    {
                        retOfRet = GetDefaultWindowIconImage(SplitWindowConfig.DEFAULT_WINDOW_ICON_PATH_CreateCenter);
                    }

                    return retOfRet;
                }

                return ret;
            }
            catch
            {

            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #region
        private BitmapImage GetDefaultWindowIconImage(string imgPath)
        {
            // A null path skips loading entirely and gives null.
            if (imgPath == null)
            {
                return null;
            }

            try
            {
                BitmapImage ret = getImageFromUri(new Uri(imgPath));
                // Freezing makes the loaded default read-only so it can be shared across threads.
                ret.Freeze();

                return ret;
            }
            catch (Exception)
            {

            }

            return null;
        }
        private static BitmapImage getImageFromUri(Uri uri)
        {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = uri;
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            return image;
        }
        #endregion
    }

}
