/*
 * Turns a file path into the icon Windows associates with that file, as a WPF BitmapImage. Convert
 * first tries GetPathIcon, which extracts the icon, renders it to PNG in memory and loads that
 * into a BitmapImage. If that yields null or throws, a default icon is loaded from a pack URI and
 * frozen instead. Every image Convert returns is also written to UC_MainPage.Icon_Temp.
 */
using GamingMonitor.Properties;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class PathToImageConverter : IValueConverter
    {
        public PathToImageConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A non-string value fails this cast and, like an unreadable path, lands in the
                // catch, which returns the default icon.
                string fileName = (string)value;

                BitmapImage ret = GetPathIcon(fileName);
                if (ret == null)
                {
                    // The Gaming default is loaded first and is replaced by the CreateCenter
                    // default when PlatformInfo.IsPrestige is true.
                    BitmapImage retOfRet = GetDefaultWindowIconImage(SplitWindowConfig.DEFAULT_WINDOW_ICON_PATH_Gaming);

                    if (UC_Dynamic.DataCenter.PlatformInfo.IsPrestige)
                    {
                        retOfRet = GetDefaultWindowIconImage(SplitWindowConfig.DEFAULT_WINDOW_ICON_PATH_CreateCenter);
                    }

                    UC_Dynamic.UC_MainPage.Icon_Temp = retOfRet;
                    return retOfRet;
                }

                UC_Dynamic.UC_MainPage.Icon_Temp = ret;
                return ret;
            }
            catch
            {
                BitmapImage imageRet = GetDefaultWindowIconImage(SplitWindowConfig.DEFAULT_WINDOW_ICON_PATH_Gaming);

                if (UC_Dynamic.DataCenter.PlatformInfo.IsPrestige)
                {
                    imageRet = GetDefaultWindowIconImage(SplitWindowConfig.DEFAULT_WINDOW_ICON_PATH_CreateCenter);
                }

                UC_Dynamic.UC_MainPage.Icon_Temp = imageRet;
                return imageRet;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #region
        private BitmapImage GetPathIcon(string FileName)
        {
            // This call sits outside the try, so a path to a file that does not exist throws here
            // and is handled by Convert's catch rather than by this method.
            Icon iconOriginal = System.Drawing.Icon.ExtractAssociatedIcon(FileName);

            BitmapImage ret = null;

            try
            {
                ret = BitmapToBitmapImage(iconOriginal.ToBitmap());
            }
            catch
            {

            }

            return ret;
        }
        private BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Png);
                    // Rewinds the stream after Save so the decoder reads the PNG from its start.
                    ms.Position = 0;
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = ms;
                    // OnLoad decodes the whole image during EndInit, which lets the using block
                    // dispose the stream right afterwards.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                }

            }
            catch (Exception ex)
            {

            }
            return bitmapImage;
        }
        private BitmapImage GetDefaultWindowIconImage(string imgPath)
        {
            if (imgPath == null)
            {
                return null;
            }

            try
            {
                BitmapImage ret = getImageFromUri(new Uri(imgPath));
                // Freezing makes the image read-only and usable from threads other than the one
                // that loaded it.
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
