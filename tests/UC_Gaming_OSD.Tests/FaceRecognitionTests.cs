using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using DirectShowLib;
using GamingMonitor;
using GamingMonitor.Helper;
using GamingMonitor.Interface;
using GamingMonitor.Monitor;
using Microsoft.Win32;
using Xunit;
using static GamingMonitor.MicroKeyUnit;

namespace UC_Gaming_OSD.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own folder and camera
    /// list. Dispose removes the registry keys of the faces it enrolled.
    /// </summary>
    public class FaceRecognitionTests : IDisposable
    {
        // The monitor's own webcam (WebcamFactory's supported VID/PID), second in the device list as in WebcamTests.
        private const string BuiltIn = @"\\?\usb#vid_5986&pid_211c&mi_00#7#{65e8773d}";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "face-" + Guid.NewGuid().ToString("N"));
        private readonly DsDevice webcam = new DsDevice("Monitor camera", BuiltIn);
        private readonly FaceRecUnit unit = FaceRecUnit.GetInstance();
        private readonly List<Guid> enrolled = new List<Guid>();

        public FaceRecognitionTests()
        {
            // FaceRecUnit is a single shared instance, so its static path is pointed at this
            // test's folder before any shot is taken.
            FaceRecUnit.FacePath = folder;
            // The device list is static. It is cleared first, and another camera is added ahead of
            // the monitor's own so the monitor's camera sits second.
            DsDevice.VideoInputDevices.Clear();
            DsDevice.VideoInputDevices.Add(new DsDevice("Other camera", @"\\?\usb#vid_046d&pid_0825#1#{65e8773d}"));
            DsDevice.VideoInputDevices.Add(webcam);
        }

        public void Dispose()
        {
            DsDevice.VideoInputDevices.Clear();
            foreach (Guid id in enrolled)
            {
                // Passing false means a key already removed by the test, as in DeletingAFace...,
                // does not throw here.
                Registry.LocalMachine.DeleteSubKeyTree(RegistryUnit.FaceRecPath + @"\" + id, false);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A picture with a brightness ramp across it (horizontal) or down it (vertical): two different faces.
        /// </summary>
        private static Bitmap Face(bool horizontal)
        {
            Bitmap bmp = new Bitmap(64, 64);
            for (int y = 0; y < 64; y++)
            {
                for (int x = 0; x < 64; x++)
                {
                    // v runs from 0 to 252 (63 * 4), inside Color's 0..255. A factor of 5 would
                    // reach 260 at x = 52 and throw.
                    int v = (horizontal ? x : y) * 4;
                    bmp.SetPixel(x, y, Color.FromArgb(v, v, v));
                }
            }
            return bmp;
        }

        private void WaitForTask(Action start)
        {
            var finished = new ManualResetEventSlim();
            // Subscribed before start() so a task that finishes at once is still caught. Removed
            // in finally so handlers don't pile up on the shared unit.
            FaceRecUnit.dlg_onTaskFinished handler = () => finished.Set();
            unit.onTaskFinished += handler;
            try
            {
                start();
                Assert.True(finished.Wait(5000));
            }
            finally
            {
                unit.onTaskFinished -= handler;
            }
        }

        /// <summary>
        /// Enrols the face the webcam sees as a new user linked to a profile, as the capture dialog does through the
        /// view model: stream, shot, save the names under an index past the list (a new user). Returns the index the
        /// user got, as stored with it.
        /// </summary>
        private int Enrol(string user, string profile)
        {
            List<string> webcams = unit.GetWebcamDev();
            WaitForTask(() =>
            {
                // The monitor's camera is second in the device list but first in this list.
                unit.StartRecognization(webcams[0], false);
                // The same 1000 must go to ChangeFaceProfile below so the names land on the user
                // just shot.
                unit.CreateUserFile(1000);
            });
            Assert.True(unit.TaskResult());
            // The shot's file name is the Guid used for its registry key.
            Guid id = Guid.Parse(Path.GetFileName(unit.GetOnShotFilePath()));
            // Recorded before the later asserts so Dispose cleans up even when one of them fails.
            enrolled.Add(id);
            unit.ChangeFaceProfile(user, profile, 1000);
            string index;
            Assert.True(RegistryUnit.TryGetKeyValue(RegistryUnit.FaceRecPath + @"\" + id, RegistryUnit.FaceRecIndex, out index));
            return int.Parse(index);
        }

        private class ProfileKey : IMicroKey
        {
            public readonly List<string> Profiles = new List<string>();
            /// <summary>
            /// -1 means no Profile press has arrived.
            /// </summary>
            public int Pressed = -1;

            public FunctionType GetMicroKeyType()
            {
                return FunctionType.OSDFunction;
            }

            public void onMicroKeyPressed(FuncActive act, int value)
            {
                if (act == FuncActive.Profile)
                {
                    // value is an index into GetKeySubValues: "Racing night" is 1 in { "Standard",
                    // "Racing night" }.
                    Pressed = value;
                }
            }

            public List<string> GetKeySubValues(FuncActive act)
            {
                return Profiles;
            }
        }

        [Fact]
        public void AnEnrolledFaceIsStoredWithItsProfileAndRecognisedIntoItsProfile()
        {
            webcam.Frame = Face(true);
            // The random suffix keeps the name unique in the machine-wide registry across runs.
            string user = "Alice" + Guid.NewGuid().ToString("N");
            int index = Enrol(user, "Racing night");

            Guid id = enrolled[0];
            Assert.True(File.Exists(Path.Combine(folder, id + ".bmp")));
            Assert.True(File.Exists(Path.Combine(folder, id + ".dat")));
            string linked;
            Assert.True(RegistryUnit.TryGetKeyValue(RegistryUnit.FaceRecPath + @"\" + id, user, out linked));
            Assert.Equal("Racing night", linked);
            Assert.True(index > 0);

            WaitForTask(() => unit.UserRecognization());
            Assert.True(unit.TaskResult());
            Assert.Equal(user, unit.MatchUserName());

            // The view model hands the match to the macro-key dispatch, which switches to the user's profile.
            ProfileKey key = new ProfileKey();
            key.Profiles.AddRange(new[] { "Standard", "Racing night" });
            MicroKeyUnit.GetInstance().AddKeyFunction(key);
            try
            {
                // The matched user's profile name is turned into its index among the handler's
                // sub-values.
                MicroKeyUnit.GetInstance().ReceiveKey(FuncActive.Profile, unit.GetUserProfileName(unit.MatchUserName()));
                Assert.Equal(1, key.Pressed);
            }
            finally
            {
                MicroKeyUnit.GetInstance().RemoveKeyFunction(key);
            }
        }

        [Fact]
        public void AnUnknownFaceMatchesNoUser()
        {
            webcam.Frame = Face(true);
            Enrol("Bob" + Guid.NewGuid().ToString("N"), "FPS");

            webcam.Frame = Face(false);
            WaitForTask(() => unit.UserRecognization());
            Assert.True(unit.TaskResult());
            // No match gives an empty name, and an empty name gives an empty profile.
            Assert.Equal("", unit.MatchUserName());
            Assert.Equal("", unit.GetUserProfileName(unit.MatchUserName()));
        }

        [Fact]
        public void AShotWithoutAFaceIsNotKept()
        {
            Bitmap blank = new Bitmap(64, 64);
            using (Graphics g = Graphics.FromImage(blank))
            {
                g.Clear(Color.Gray);
            }
            webcam.Frame = blank;
            List<string> webcams = unit.GetWebcamDev();
            WaitForTask(() =>
            {
                unit.StartRecognization(webcams[0], false);
                unit.CreateUserFile(1000);
            });

            // The task fails because no face was found, not because of the webcam, and no file is
            // left behind.
            Assert.False(unit.TaskResult());
            Assert.False(unit.WebcamNotAvailable());
            Assert.Equal("", unit.GetOnShotFilePath());
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void DeletingAFaceRemovesItsFilesAndRegistryEntry()
        {
            webcam.Frame = Face(true);
            string user = "Carol" + Guid.NewGuid().ToString("N");
            int index = Enrol(user, "RPG");
            Guid id = enrolled[0];

            bool result = false;
            int reported = -1;
            FaceRecUnit.dlg_OnDeleteFaceFileResult handler = (ok, idx) => { result = ok; reported = idx; };
            unit.OnDeleteFaceFileResult += handler;
            try
            {
                // The result is read right after this call without waiting, so the event must be
                // raised before OnDeleteFace returns.
                unit.OnDeleteFace(index);
            }
            finally
            {
                unit.OnDeleteFaceFileResult -= handler;
            }
            Assert.True(result);
            Assert.Equal(index, reported);
            Assert.False(File.Exists(Path.Combine(folder, id + ".bmp")));
            Assert.False(File.Exists(Path.Combine(folder, id + ".dat")));
            Assert.Null(Registry.LocalMachine.OpenSubKey(RegistryUnit.FaceRecPath + @"\" + id));

            // Deleting the face leaves the user's profile link in place until DeleteUserFile
            // removes it.
            Assert.Equal("RPG", unit.GetUserProfileName(user));
            unit.DeleteUserFile(index);
            Assert.Equal("", unit.GetUserProfileName(user));
        }
    }
}
