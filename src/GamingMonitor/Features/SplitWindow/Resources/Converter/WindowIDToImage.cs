/*
 * Maps a window number to its badge image. The value's text is parsed as an integer; numbers 1
 * through 9 pick a matching numbered PNG and anything else picks zero.png. The folder depends on
 * PlatformInfo.IsPrestige, and the image is loaded from a pack URI with OnLoad caching, then
 * frozen. A null value or any failure yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
	class WindowIDToImage : IValueConverter
	{
		public WindowIDToImage()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				if (value == null)
				{

					return null;
				}

				string wndIDValue = (value).ToString();
				if (string.IsNullOrEmpty(wndIDValue))
				{
					// Empty text counts as window 0 and so gets the zero.png image.
					wndIDValue = "0";
				}

				int wndID = 0;
				// Non-numeric text, or a number outside the Int32 range, throws here and the
				// converter returns null.
				wndID = System.Convert.ToInt32(wndIDValue);

                string imageFile = "";
                // Builds the same SplitWindow folder path as SplitWindowConfig's
                // RESOURCE_IMAGE_FOLDER_PATH constants, switching between the CreateCenter and
                // Gaming sets.
                if(UC_Dynamic.DataCenter.PlatformInfo.IsPrestige)
                {
                    imageFile = "CreateCenter";
                }
                else
                {
                    imageFile = "Gaming";
                }

                // This is the default for 0, negative numbers and numbers above 9. Example: "12"
                // parses to 12, matches no case and keeps zero.png.
                string imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/"+ imageFile +"/SplitWindow/zero.png";
				switch (wndID)
				{
					case 1:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/one.png";
						break;
					case 2:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/two.png";
						break;
					case 3:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/three.png";
						break;
					case 4:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/four.png";
						break;
					case 5:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/five.png";
						break;
					case 6:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/six.png";
						break;
					case 7:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/seven.png";
						break;
					case 8:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/eight.png";
						break;
					case 9:
                        imgPath = "pack://application:,,,/UC_Gaming_OSD;Component/Images/" + imageFile + "/SplitWindow/night.png";
						break;
				}

				BitmapImage ret = GetDefaultWindowIconImage(imgPath);

				return ret;

			}
			catch (Exception ex)
			{

			}
			return null;

		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Returns true whatever the incoming value is.
			return true;
		}

		#region
		private BitmapImage GetDefaultWindowIconImage(string imgPath)
		{
			if (imgPath == null)
			{
				return null;
			}

			try
			{
				BitmapImage ret = getImageFromUri(new Uri(imgPath));
				// Frozen so the image is read-only and can be used across threads.
				ret.Freeze();

				return ret;
			}
			catch 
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
