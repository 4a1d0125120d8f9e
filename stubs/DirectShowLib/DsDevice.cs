// Stand-in for DirectShowLib (webcam enumeration), which is not served here: a device list that starts empty and that a
// test fills, enumerated the way src/GamingMonitor/Monitor/DsVideoDeviceHelper.cs and WebcamFactory.cs call it. A
// device may carry the picture its camera sees (Frame), which the BrightnessDetectLibrary and FaceRecognitionLibrary
// stand-ins read in place of a capture graph.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DirectShowLib
{
    /// <summary>
    /// One capture device as an enumeration reports it: its friendly name and its device path.
    /// </summary>
    public class DsDevice : IDisposable
    {
        /// <summary>
        /// The video input devices attached, in enumeration order (the order callers count indexes in). Empty by
        /// default: the stand-in sees no hardware, so a test adds the devices it wants. Code that changes the list
        /// while other threads may enumerate should lock the list, as GetDevicesOfCat does.
        /// </summary>
        public static readonly List<DsDevice> VideoInputDevices = new List<DsDevice>();

        /// <summary>
        /// A device with the given friendly name and device path, for a test to put into VideoInputDevices.
        /// </summary>
        public DsDevice(string name, string devicePath)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (devicePath == null)
            {
                throw new ArgumentNullException("devicePath");
            }
            Name = name;
            DevicePath = devicePath;
        }

        /// <summary>The friendly name, e.g. "USB Camera".</summary>
        public string Name { get; private set; }

        /// <summary>The device path, e.g. "\\?\usb#vid_5986&amp;pid_211c&amp;mi_00#...".</summary>
        public string DevicePath { get; private set; }

        /// <summary>
        /// The picture the camera sees now, for a test to set; null means the camera delivers no frames. Copies made
        /// by GetDevicesOfCat share it.
        /// </summary>
        public Bitmap Frame { get; set; }

        /// <summary>
        /// The devices of the given filter category, in enumeration order, as new objects the caller owns (and may
        /// dispose). Only FilterCategory.VideoInputDevice has devices here; any other category gives an empty array.
        /// Never null.
        /// </summary>
        public static DsDevice[] GetDevicesOfCat(Guid filterCategory)
        {
            if (filterCategory != FilterCategory.VideoInputDevice)
            {
                return new DsDevice[0];
            }

            lock (VideoInputDevices)
            {
                DsDevice[] devices = new DsDevice[VideoInputDevices.Count];
                for (int i = 0; i < devices.Length; i++)
                {
                    devices[i] = new DsDevice(VideoInputDevices[i].Name, VideoInputDevices[i].DevicePath) { Frame = VideoInputDevices[i].Frame };
                }
                return devices;
            }
        }

        /// <summary>
        /// Releases the device object. The stand-in holds no system handle for a device, so there is nothing to free;
        /// Name and DevicePath stay readable and a second call is harmless.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
