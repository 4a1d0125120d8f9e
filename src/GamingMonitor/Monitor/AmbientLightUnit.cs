/*
 * Measures ambient brightness through a webcam and applies it to the monitor. onAmbientDetection
 * picks the first webcam found, and StartBrightnessCalc runs a BrightnessCalcTask on it. When the
 * task reports its end, a successful result is sent to MonitorCtrlUnit as a brightness command and
 * this class's own onTaskFinished is raised. The shared instance also follows
 * Helper.MonitorDetector and stops a running task when detection reports false. OnUsing is true
 * from a start until the task's end is handled or CloseBrightnessCalc runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrightnessDetectLibrary;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;

namespace GamingMonitor.Monitor
{
    class AmbientLightUnit
    {
        public delegate void dlg_onTaskFinished();
        /// <summary>
        /// Raised after each finish the current task reports, whether or not it produced a
        /// brightness, and before OnUsing is cleared.
        /// </summary>
        public event dlg_onTaskFinished onTaskFinished;

        static AmbientLightUnit instance;
        private BrightnessCalcTask brightnessCalcTask;
        private bool OnUsing;
        /// <summary>
        /// Assumed true until the monitor detector first reports otherwise.
        /// </summary>
        private bool DeviceAvalible = true;
        Helper.MonitorDetector monitorDetector;

        /// <summary>
        /// Creates the shared instance on the first call. The public constructor still allows
        /// separate instances, and each of them subscribes to the detector.
        /// </summary>
        public static AmbientLightUnit GetInstance()
        {
            if (instance == null)
            {
                instance = new AmbientLightUnit();
            }
            return instance;
        }

        public AmbientLightUnit()
        {
            this.Init();
        }

        private void Init()
        {
            monitorDetector = Helper.MonitorDetector.GetInstance();
            monitorDetector.OnDetected += monitorDetector_OnDetected;
        }

        /// <summary>
        /// Losing the device only stops the task. Unlike in CloseBrightnessCalc, the finish handler
        /// stays attached.
        /// </summary>
        void monitorDetector_OnDetected(bool isDetected)
        {
            this.DeviceAvalible = isDetected;
            if (!isDetected)
            {
                this.StopBrightnessCalc();
            }
        }

        public bool IsDeviceAvalible()
        {
            return this.DeviceAvalible;
        }

        public bool GetAmbientLightUsingStatus()
        {
            return OnUsing;
        }

        public void StartBrightnessCalc(string path)
        {
            // Any earlier task is closed first, so it has released the camera before the new task
            // opens it. Its handler is detached before that, as a closed task still reports its end.
            if (null != brightnessCalcTask)
            {
                brightnessCalcTask.onTaskFinished -= brightnessCalcTask_onTaskFinished;
            }
            this.StopBrightnessCalc();

            brightnessCalcTask = new BrightnessCalcTask();
            brightnessCalcTask.onTaskFinished += brightnessCalcTask_onTaskFinished;
            brightnessCalcTask.SetVideoDevIndex(WebcamFactory.GetDeviceIdx(path));
            brightnessCalcTask.Start();
            OnUsing = true;
            int br = brightnessCalcTask.Brightness;
        }

        void brightnessCalcTask_onTaskFinished()
        {
            // A measured ambient brightness becomes the brightness of the selected monitor.
            if (brightnessCalcTask.Result)
            {
                CMDs cmds = new CMDs();
                cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.Brightness, CmdValue = brightnessCalcTask.Brightness });
                MonitorCtrlUnit.GetInstance().SendCMD(cmds, MonitorCtrlUnit.GetInstance().GetMonitorIndex());
            }
            // Listeners run while OnUsing is still true, so GetAmbientLightUsingStatus reads true
            // inside their handlers.
            if (this.onTaskFinished != null)
            {
                this.onTaskFinished();
            }
            OnUsing = false;
        }

        /// <summary>
        /// Closes the task only while it is active. It neither detaches the finish handler nor
        /// clears OnUsing, so those are left to its callers and to the finish handler.
        /// </summary>
        public void StopBrightnessCalc()
        {
            if (null != brightnessCalcTask)
            {
                int br = brightnessCalcTask.Brightness;

                if (brightnessCalcTask.IsActive())
                {
                    brightnessCalcTask.Close();
                }
            }
        }

        public void CloseBrightnessCalc()
        {
            if (null != brightnessCalcTask)
            {
                // Detaching first means a finish reported after this no longer reaches
                // onTaskFinished listeners, so OnUsing is cleared here.
                brightnessCalcTask.onTaskFinished -= brightnessCalcTask_onTaskFinished;
            }

            this.StopBrightnessCalc();
            OnUsing = false;
        }

        /// <summary>
        /// With no webcam found, nothing starts and DataCenter.DeviceOpen is left as it was;
        /// otherwise only the first device in the refreshed list is used.
        /// </summary>
        public void onAmbientDetection()
        {
            List<string> devlist = this.GetWebcamDev();
            if (0 != devlist.Count)
            {
                UC_Dynamic.DataCenter.DeviceOpen = true;
                this.StartBrightnessCalc(devlist.First());
            }
        }

        /// <summary>
        /// This method and the getters below read the current task, so StartBrightnessCalc must
        /// have run at least once. After a stop, they still report the last task's values.
        /// </summary>
        public bool TaskResult()
        {
            bool result;

            int br = brightnessCalcTask.Brightness;

            result = brightnessCalcTask.Result;

            return result;
        }

        public int GetBrightness()
        {
            return brightnessCalcTask.Brightness;
        }

        public bool RecognizationResult()
        {
            return brightnessCalcTask.Result;
        }

        public bool GetWebcamNotAvailable()
        {
            return brightnessCalcTask.IsWebcamNotAvailable;
        }

        public List<string> GetWebcamDev()
        {
            return WebcamFactory.RefreshWebcamDevices();
        }
    }
}
