// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: loads the
// picture of a layout from a caller-given folder (pack URI) and file-name table.
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace SecondScreenLibrary
{
    public static class BoundsImage
    {
        /// <summary>
        /// boundsTypeName is a BoundsType name; its file is looked up in fileNames and loaded from folder.
        /// Throws for an unknown name or a missing table entry or file (callers catch).
        /// </summary>
        public static BitmapImage GetImage(string folder, string boundsTypeName, Dictionary<BoundsType, string> fileNames)
        {
            BoundsType type = (BoundsType)Enum.Parse(typeof(BoundsType), boundsTypeName);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(folder + fileNames[type]);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
