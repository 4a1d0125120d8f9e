/*
 * Works like the thumbnail converter but looks names up in BoundsPreviewImgDictionary, yielding
 * the pre_-prefixed preview images.
 */
using GamingMonitor.Properties;
using SecondScreenLibrary;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class BoundsTypeStrToPreviewImageConverter : IValueConverter
    {
        public BoundsTypeStrToPreviewImageConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Uses the Gaming folder by default; when PlatformInfo.IsPrestige is true, the
                // CreateCenter folder replaces it.
                BitmapImage ret = BoundsImage.GetImage(SplitWindowConfig.RESOURCE_BOUNDS_IMAGE_FOLDER_PATH_Gaming, value.ToString(), SplitWindowConfig.BoundsPreviewImgDictionary);

                if (UC_Dynamic.DataCenter.PlatformInfo.IsPrestige)
                {
                    ret = BoundsImage.GetImage(SplitWindowConfig.RESOURCE_BOUNDS_IMAGE_FOLDER_PATH_CreateCenter, value.ToString(), SplitWindowConfig.BoundsPreviewImgDictionary);
                }

                return ret;
            }
            catch
            {

            }
            // A null value, which throws on ToString, or any loading failure returns null instead
            // of an image.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
