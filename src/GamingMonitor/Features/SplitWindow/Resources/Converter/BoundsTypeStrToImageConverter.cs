/*
 * Converts a layout type name into its thumbnail image by passing the name, an image folder and
 * BoundsImgDictionary to BoundsImage.GetImage.
 */
using GamingMonitor.Properties;
using SecondScreenLibrary;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class BoundsTypeStrToImageConverter : IValueConverter
    {
        public BoundsTypeStrToImageConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The Gaming folder is used unless PlatformInfo.IsPrestige is set; in that case
                // the image is fetched again from the CreateCenter folder.
                BitmapImage ret = BoundsImage.GetImage(SplitWindowConfig.RESOURCE_BOUNDS_IMAGE_FOLDER_PATH_Gaming, value.ToString(), SplitWindowConfig.BoundsImgDictionary);
                
                if(UC_Dynamic.DataCenter.PlatformInfo.IsPrestige)
                {
                    ret = BoundsImage.GetImage(SplitWindowConfig.RESOURCE_BOUNDS_IMAGE_FOLDER_PATH_CreateCenter, value.ToString(), SplitWindowConfig.BoundsImgDictionary);
                }

                return ret;
            }
            catch
            {

            }
            // A null value, which throws on ToString, or any other failure while loading ends up
            // here and binds null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
