using DirectShowLib;
using System.Threading;

namespace GamingMonitor.Monitor
{
    class DsVideoDeviceHelper
    {
        private DsVideoDeviceHelper()
        {

        }

        /// <summary>
        /// Returns null instead of throwing when DirectShow enumeration fails.
        /// </summary>
        public static DsDevice[] getWebcamDevices()
        {
            try
            {
                return DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Gives the zero-based enumeration position of the first device named devName. Gives -1
        /// when enumeration fails, yields no devices or has no device of that name.
        /// </summary>
        public static int getWebcamDeviceIndex(string devName)
        {
            int idx = -1;
            try
            {
                foreach (DsDevice dd in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice))
                {
                    idx++;
                    if (dd.Name == devName)
                    {
                        return idx;
                    }
                    dd.Dispose();
                }
            }
            catch
            {

            }
            return -1;
        }
    }
}
