using DirectShowLib;
using GamingMonitor.Monitor;
using Xunit;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Gaming_OSD.Tests
{
    public class WebcamTests
    {
        [Fact]
        public void FaceRecognitionNeedsASupportedModelWithItsBuiltInWebcam()
        {
            DsDevice.VideoInputDevices.Clear();
            // A camera once recorded stays recorded for the run, so one another test recorded is forgotten.
            WebcamFactory.devIdxDictionary.Clear();
            try
            {
                Assert.False(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));

                DsDevice.VideoInputDevices.Add(new DsDevice("Other camera", @"\\?\usb#vid_046d&pid_0825#1#{65e8773d}"));
                Assert.False(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));

                const string builtIn = @"\\?\usb#vid_5986&pid_211c&mi_00#7#{65e8773d}";
                DsDevice.VideoInputDevices.Add(new DsDevice("Monitor camera", builtIn));
                Assert.True(WebcamFactory.IsSupportFaceRec(ModelType.ARZOPA_G1X_PRO));
                Assert.True(WebcamFactory.IsSupportAmbientLight(ModelType.ASUS_PA34VC));
                Assert.False(WebcamFactory.IsSupportFaceRec(ModelType.G27U_DC));
                Assert.Equal(1, WebcamFactory.GetDeviceIdx(builtIn));
            }
            finally
            {
                DsDevice.VideoInputDevices.Clear();
            }
        }
    }
}
