/*
 * Tests webcam support against the DirectShow device list, which here is a plain list the test
 * fills. The first test checks which models offer face recognition or ambient light depending on
 * the cameras present. The second checks that a frame from the built-in camera becomes the
 * monitor's brightness. The device list and WebcamFactory's index cache are shared statics, so
 * each test clears them at the start and again at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using DirectShowLib;
using GamingMonitor;
using GamingMonitor.Monitor;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using Xunit;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Gaming_OSD.Tests
{
    public class WebcamTests
    {
        /// <summary>
        /// The device path of the monitor's built-in camera, which the factory looks for among the
        /// listed devices.
        /// </summary>
        private const string BuiltIn = @"\\?\usb#vid_5986&pid_211c&mi_00#7#{65e8773d}";

        [Fact]
        public void FaceRecognitionNeedsASupportedModelWithItsBuiltInWebcam()
        {
            DsDevice.VideoInputDevices.Clear();
            // Clears cached device indexes so none from earlier tests carry over.
            WebcamFactory.devIdxDictionary.Clear();
            try
            {
                Assert.False(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));

                DsDevice.VideoInputDevices.Add(new DsDevice("Other camera", @"\\?\usb#vid_046d&pid_0825#1#{65e8773d}"));
                // Another camera alone is not enough; face recognition needs the built-in one to
                // be listed.
                Assert.False(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));

                DsDevice.VideoInputDevices.Add(new DsDevice("Monitor camera", BuiltIn));
                Assert.True(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));
                Assert.True(WebcamFactory.IsSupportAmbientLight(ModelType.ASUS_PA34VC));
                // The model detected in other tests offers no face recognition, even with the
                // camera present.
                Assert.False(WebcamFactory.IsSupportFaceRec(ModelType.G27U_DC));
                // The index is the camera's position in the list: 1, behind the other camera.
                Assert.Equal(1, WebcamFactory.GetDeviceIdx(BuiltIn));

                // Unplugging a camera moves the built-in one up, and with none left there is no face recognition.
                DsDevice.VideoInputDevices.RemoveAt(0);
                Assert.True(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));
                // After the camera at 0 is removed, the index follows it to 0 instead of keeping
                // the old cached value.
                Assert.Equal(0, WebcamFactory.GetDeviceIdx(BuiltIn));
                DsDevice.VideoInputDevices.Clear();
                Assert.False(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));
            }
            finally
            {
                DsDevice.VideoInputDevices.Clear();
            }
        }

        [Fact]
        public void TheAmbientLightTheWebcamSeesBecomesTheMonitorsBrightness()
        {
            Assert.True(Detection.Detect(new List<SimulatedMonitor> { new SimulatedMonitor(ModelType.G27U_DC, 19, "AMBIENT-1") }));
            DsDevice.VideoInputDevices.Clear();
            WebcamFactory.devIdxDictionary.Clear();
            // A room the camera sees as a flat grey of 153: a luminance of 153 / 255 = 60 %.
            Bitmap room = new Bitmap(32, 32);
            using (Graphics g = Graphics.FromImage(room))
            {
                g.Clear(Color.FromArgb(153, 153, 153));
            }
            DsDevice.VideoInputDevices.Add(new DsDevice("Other camera", @"\\?\usb#vid_046d&pid_0825#1#{65e8773d}"));
            // Only the built-in camera has a frame and it is listed second, so the frame has to be
            // found by device path, not by position.
            DsDevice.VideoInputDevices.Add(new DsDevice("Monitor camera", BuiltIn) { Frame = room });

            MonitorCtrlUnit hub = MonitorCtrlUnit.GetInstance();
            object sent = null;
            var sentDone = new ManualResetEventSlim();
            EventHandler onSent = (s, e) => { sent = s; sentDone.Set(); };
            // The hub raises this event with a BaseCmdResult as the sender once the brightness
            // command finishes; detection runs asynchronously, so the test waits for it.
            hub.OnOneSettingDone += onSent;
            try
            {
                // The ambient light button (UC_MainPage_OSD.CallAmbientLight).
                AmbientLightUnit.GetInstance().onAmbientDetection();
                Assert.True(sentDone.Wait(5000));
                Assert.True(((BaseCmdResult)sent).CmdResult);
                Assert.Equal(CommandType.Brightness, ((BaseCmdResult)sent).CmdType);
                int brightness;
                // Read back from the monitor's status, so the test checks the value applied and
                // not just that a command went out.
                MonitorUnit.GetInstance().GetMonitorStatus(CommandType.Brightness, hub.GetMonitorIndex(), out brightness);
                Assert.Equal(60, brightness);
            }
            finally
            {
                hub.OnOneSettingDone -= onSent;
                DsDevice.VideoInputDevices.Clear();
                WebcamFactory.devIdxDictionary.Clear();
            }
        }
    }
}
