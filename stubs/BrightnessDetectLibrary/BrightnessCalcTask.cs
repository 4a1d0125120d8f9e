// Stand-in for BrightnessDetectLibrary (ambient brightness measured from the webcam), which is not served here: the
// task that src/GamingMonitor/Monitor/AmbientLightUnit.cs runs. It looks the webcam up by index among DirectShowLib's
// video input devices; the DirectShowLib stand-in gives names and paths only, no frames, so no brightness can be
// measured and every run finishes with Result false.
using System;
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
                webcamReleased = new ManualResetEvent(false);
                worker = new Thread(Run);
                worker.IsBackground = true;
                worker.Name = "BrightnessCalcTask";
                worker.Start(new object[] { videoDevIndex, webcamReleased });
            }
        }

        /// <summary>
        /// The measured brightness, meaningful only when Result is true. No run measures one in the stand-in (there
        /// are no frames to measure), so Result is always false and this stays at its unmeasured value, 0.
        /// </summary>
        public int Brightness
        {
            get { return 0; }
        }

        /// <summary>
        /// Whether the last finished run measured the brightness. No run measures in the stand-in (the DirectShowLib
        /// stand-in gives no frames), so this is false, with or without a webcam at the index.
        /// </summary>
        public bool Result
        {
            get { return false; }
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
            try
            {
                DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
                found = index >= 0 && index < devices.Length;
                foreach (DsDevice device in devices)
                {
                    device.Dispose();
                }
                // A webcam at the index would be opened here and its frames averaged into Brightness, but the
                // DirectShowLib stand-in has no frames to give, so the run ends without a measurement.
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
    }
}
