// Stand-in for FaceRecognitionLibrary (the face engine), which is not served here: the webcam capture that
// src/GamingMonitor/Monitor/FaceRecUnit.cs reads frames from. It opens the webcam by index among DirectShowLib's video
// input devices and hands out copies of the picture that device sees (the DirectShowLib stand-in's DsDevice.Frame).
using System;
using System.Drawing;
using DirectShowLib;

namespace FaceRecognitionLibrary
{
    /// <summary>
    /// One open webcam. Read gives the current frame as a new Bitmap the caller owns.
    /// </summary>
    public class VideoCapture : IDisposable
    {
        private DsDevice device;

        /// <summary>
        /// Opens the webcam at the zero-based position among DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice).
        /// IsOpened tells whether there was one.
        /// </summary>
        public VideoCapture(int videoDevIndex)
        {
            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            if (videoDevIndex >= 0 && videoDevIndex < devices.Length)
            {
                device = devices[videoDevIndex];
            }
        }

        public bool IsOpened()
        {
            return device != null;
        }

        /// <summary>
        /// A copy of the frame the webcam sees now, or null when it is not open or gives no frame.
        /// </summary>
        public Bitmap Read()
        {
            if (device == null)
            {
                return null;
            }
            Bitmap frame = device.Frame;
            if (frame == null)
            {
                return null;
            }
            lock (frame)
            {
                return new Bitmap(frame);
            }
        }

        public void Dispose()
        {
            device = null;
        }
    }
}
