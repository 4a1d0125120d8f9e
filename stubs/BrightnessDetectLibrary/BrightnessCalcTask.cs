// Stand-in for BrightnessDetectLibrary (ambient brightness measured from the webcam), which is not served here: the
// task that src/GamingMonitor/Monitor/AmbientLightUnit.cs runs. It looks the webcam up by index among DirectShowLib's
// video input devices and measures the mean luminance of the picture the camera sees (the DirectShowLib stand-in's
// DsDevice.Frame), as a brightness from 0 to 100; a camera that gives no frame gives no measurement (Result false).
using System;
using System.Drawing;
using System.Threading;
using DirectShowLib;

namespace BrightnessDetectLibrary
{
    /// <summary>
    /// One ambient brightness measurement from a webcam. Start runs it on a background thread, and onTaskFinished
    /// is raised on that thread when the run ends, whether it measured or not. Result says whether Brightness holds
    /// a measurement; IsWebcamNotAvailable says whether the run ended because there was no webcam at the index.
    /// </summary>
    public class BrightnessCalcTask
    {
        private readonly object sync = new object();
        private int videoDevIndex;
        private Thread worker;
        private ManualResetEvent webcamReleased;
        private bool active;
        private bool webcamNotAvailable;
        private int brightness;
        private bool result;

        /// <summary>
        /// Raised on the task's thread when a run ends. IsActive already returns false in the handlers, and Result,
        /// IsWebcamNotAvailable and Brightness hold that run's outcome.
        /// </summary>
        public event Action onTaskFinished;

        /// <summary>
        /// Picks the webcam by its zero-based position among DirectShowLib's video input devices
        /// (DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice)). Read when a run starts, so it applies to the
        /// next Start.
        /// </summary>
        public void SetVideoDevIndex(int index)
        {
            lock (sync)
            {
                videoDevIndex = index;
            }
        }

        /// <summary>
        /// Starts a run on a background thread and returns at once. Does nothing while a run is active.
        /// IsWebcamNotAvailable is cleared for the new run.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (active)
                {
                    return;
                }
                active = true;
                webcamNotAvailable = false;
                result = false;
                webcamReleased = new ManualResetEvent(false);
                worker = new Thread(Run);
                worker.IsBackground = true;
                worker.Name = "BrightnessCalcTask";
                worker.Start(new object[] { videoDevIndex, webcamReleased });
            }
        }

        /// <summary>
        /// The measured brightness, 0 (black) to 100 (white): the frame's mean luminance (0.299 R + 0.587 G +
        /// 0.114 B) scaled from 0-255. Meaningful only when Result is true; it keeps the last measurement otherwise.
        /// </summary>
        public int Brightness
        {
            get { lock (sync) { return brightness; } }
        }

        /// <summary>
        /// Whether the last finished run measured the brightness: false when there was no webcam at the index or the
        /// webcam gave no frame.
        /// </summary>
        public bool Result
        {
            get { lock (sync) { return result; } }
        }

        /// <summary>
        /// Whether the last finished run found no webcam at the index set with SetVideoDevIndex.
        /// </summary>
        public bool IsWebcamNotAvailable
        {
            get { lock (sync) { return webcamNotAvailable; } }
        }

        /// <summary>
        /// Whether a run has started and not yet finished.
        /// </summary>
        public bool IsActive()
        {
            lock (sync)
            {
                return active;
            }
        }

        /// <summary>
        /// Ends the active run and waits until its thread has let go of the webcam, so a new task may open it as
        /// soon as this returns. It does not wait for the onTaskFinished handlers, through which the run still
        /// reports its end. Does nothing when no run is active, or when called on the task's own thread.
        /// </summary>
        public void Close()
        {
            Thread running;
            ManualResetEvent released;
            lock (sync)
            {
                running = worker;
                released = webcamReleased;
            }
            if (running != null && running != Thread.CurrentThread)
            {
                released.WaitOne();
            }
        }

        private void Run(object state)
        {
            object[] args = (object[])state;
            int index = (int)args[0];
            ManualResetEvent released = (ManualResetEvent)args[1];
            bool found = false;
            int measured = -1;
            try
            {
                DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
                found = index >= 0 && index < devices.Length;
                if (found && devices[index].Frame != null)
                {
                    measured = MeanLuminance(devices[index].Frame);
                }
                foreach (DsDevice device in devices)
                {
                    device.Dispose();
                }
            }
            catch (Exception)
            {
                // An enumeration that fails finds no webcam; nothing is thrown on the task's thread, where it would
                // end the process.
                found = false;
            }
            finally
            {
                Action handler;
                lock (sync)
                {
                    webcamNotAvailable = !found;
                    if (measured >= 0)
                    {
                        brightness = measured;
                        result = true;
                    }
                    active = false;
                    worker = null;
                    handler = onTaskFinished;
                }
                released.Set();
                if (handler != null)
                {
                    handler();
                }
            }
        }

        /// <summary>
        /// Mean luminance of the frame, scaled to 0-100 and rounded. The frame is locked while read, as the device
        /// shares it with every enumeration.
        /// </summary>
        private static int MeanLuminance(Bitmap frame)
        {
            lock (frame)
            {
                double sum = 0;
                for (int y = 0; y < frame.Height; y++)
                {
                    for (int x = 0; x < frame.Width; x++)
                    {
                        Color c = frame.GetPixel(x, y);
                        sum += 0.299 * c.R + 0.587 * c.G + 0.114 * c.B;
                    }
                }
                return (int)Math.Round(sum / (frame.Width * frame.Height) * 100 / 255);
            }
        }
    }
}
