// Stand-in for DirectShowLib (webcam enumeration), which is not served here: the filter category that
// src/GamingMonitor/Monitor/DsVideoDeviceHelper.cs passes to DsDevice.GetDevicesOfCat.
using System;

namespace DirectShowLib
{
    /// <summary>
    /// Filter categories to enumerate devices of.
    /// </summary>
    public static class FilterCategory
    {
        /// <summary>
        /// Video capture sources such as webcams (the Windows SDK's CLSID_VideoInputDeviceCategory).
        /// </summary>
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }
}
