using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using FaceRecognitionLibrary;
using GamingMonitor.Helper;
using Microsoft.Win32;

namespace GamingMonitor.Monitor
{
    /// <summary>
    /// Face recognition with the FaceRecognitionLibrary engine on a webcam. Each user's face is kept as
    /// FacePath\{guid}.bmp (the photo) and {guid}.dat (its face feature), and the registry key
    /// RegistryUnit.FaceRecPath\{guid} holds "Index" and one value user name = linked profile name. The user list
    /// starts with the add entry (ID 0), so a face's index is its ID. The shared instance comes from GetInstance.
    /// Events are raised on the capture thread.
    /// </summary>
    class FaceRecUnit
    {
        public delegate void dlg_onTaskFinished();
        public event dlg_onTaskFinished onTaskFinished;
        public delegate void dlg_onVideoCaptured(System.Drawing.Bitmap bmp);
        public event dlg_onVideoCaptured onVideoCaptured;
        public delegate void dlg_onInitFailed();
        public event dlg_onInitFailed onInitFailed;
        public delegate void dlg_OnDeleteFaceFileResult(bool result, int idx);
        public event dlg_OnDeleteFaceFileResult OnDeleteFaceFileResult;
        public delegate void dlg_OnWebcamAlarm(bool enable);
        public event dlg_OnWebcamAlarm OnWebcamAlarm;

        /// <summary>
        /// Folder of the face files, the one the face pages load the photos from.
        /// </summary>
        public static string FacePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PELRAVEL", "One Dragon Center", "Gaming_OSD", "Profile", "Gaming", "face");

        /// <summary>
        /// Pause between two webcam frames while the webcam is streamed (about 15 frames a second).
        /// </summary>
        private const int FrameInterval = 66;

        static FaceRecUnit instance;
        private ObservableCollection<UserFileInfo> userFileList = new ObservableCollection<UserFileInfo>() { new UserFileInfo() { ID = 0, AddBtnVisible = true } };
        private int runId;
        private volatile bool shotRequested;
        private int shotIdx = -1;
        private string onShotFile = string.Empty;
        private bool taskResult;
        private bool webcamNotAvailable;
        private bool initFailed;
        private string matchUserName = string.Empty;
        private bool DeviceAvalible = true;
        Helper.MonitorDetector monitorDetector;

        public static FaceRecUnit GetInstance()
        {
            if (instance == null)
            {
                instance = new FaceRecUnit();
            }
            return instance;
        }

        public FaceRecUnit()
        {
            this.Init();
        }

        private void Init()
        {
            monitorDetector = Helper.MonitorDetector.GetInstance();
            monitorDetector.OnDetected += monitorDetector_OnDetected;
        }

        void monitorDetector_OnDetected(bool isDetected)
        {
            // Losing the monitor (and its webcam) stops a running capture.
            this.DeviceAvalible = isDetected;
            if (!isDetected)
            {
                this.StopRecognization();
            }
        }

        public bool IsDeviceAvalible()
        {
            return this.DeviceAvalible;
        }

        public List<string> GetWebcamDev()
        {
            return WebcamFactory.RefreshWebcamDevices();
        }

        /// <summary>
        /// Reloads the users from the face folder, in the order of their stored Index, after the add entry.
        /// </summary>
        public ObservableCollection<UserFileInfo> GetUserFileList()
        {
            userFileList = new ObservableCollection<UserFileInfo>() { new UserFileInfo() { ID = 0, AddBtnVisible = true } };
            List<string> datFiles = Directory.Exists(FacePath) ? Directory.GetFiles(FacePath, "*.dat").ToList() : new List<string>();
            foreach (UserFileInfo user in RegistryUnit.GetFaceUserFiles(datFiles).OrderBy(x => GetStoredIndex(x.FileGuid)))
            {
                user.ID = userFileList.Count;
                userFileList.Add(user);
            }
            return userFileList;
        }

        private static int GetStoredIndex(Guid fileGuid)
        {
            string value;
            int index;
            RegistryUnit.TryGetKeyValue(RegistryUnit.FaceRecPath + @"\" + fileGuid, RegistryUnit.FaceRecIndex, out value);
            return int.TryParse(value, out index) ? index : int.MaxValue;
        }

        public bool GetLoginEnabled()
        {
            string value;
            bool enabled;
            RegistryUnit.TryGetKeyValue(RegistryUnit.FaceRecPath, RegistryUnit.FaceRecLoginKey, out value);
            return bool.TryParse(value, out enabled) && enabled;
        }

        public void SetLoginEnabled(bool enabled)
        {
            RegistryUnit.SetKeyValue(RegistryUnit.FaceRecPath, RegistryUnit.FaceRecLoginKey, enabled.ToString());
        }

        public bool GetInitFailedStatus()
        {
            return initFailed;
        }

        /// <summary>
        /// Streams the webcam (onVideoCaptured per frame) until CreateUserFile takes the shot or StopRecognization
        /// ends it; either way the run ends with onTaskFinished. edit marks a retake of an existing user's photo.
        /// </summary>
        public void StartRecognization(string dev, bool edit)
        {
            this.StopRecognization();
            try
            {
                Directory.CreateDirectory(FacePath);
                initFailed = false;
            }
            catch (Exception)
            {
                // Without its face folder the engine cannot store a face.
                initFailed = true;
                if (this.onInitFailed != null)
                {
                    this.onInitFailed();
                }
                return;
            }
            int devIdx = WebcamFactory.GetDeviceIdx(dev);
            shotRequested = false;
            int run = Interlocked.Increment(ref runId);
            Thread thread = new Thread(() => this.CaptureRun(devIdx, run));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Ends the stream; the capture thread then reports the end without a result, unless a new stream has
        /// started by then. It does not wait for the thread, whose frame handlers may be waiting for the caller's
        /// thread.
        /// </summary>
        public void StopRecognization()
        {
            Interlocked.Increment(ref runId);
        }

        private void CaptureRun(int devIdx, int run)
        {
            bool result = false;
            bool alarmSent = false;
            bool noFrame = true;
            using (VideoCapture capture = new VideoCapture(devIdx))
            {
                while (Volatile.Read(ref runId) == run)
                {
                    System.Drawing.Bitmap frame = capture.Read();
                    // The alarm is raised for the first frame and each time the webcam starts or stops giving frames.
                    if (!alarmSent || noFrame != (frame == null))
                    {
                        alarmSent = true;
                        noFrame = frame == null;
                        if (this.OnWebcamAlarm != null)
                        {
                            this.OnWebcamAlarm(noFrame);
                        }
                    }
                    if (frame != null && this.onVideoCaptured != null)
                    {
                        this.onVideoCaptured(frame);
                    }
                    if (shotRequested)
                    {
                        result = frame != null && this.SaveShot(frame);
                        Interlocked.CompareExchange(ref runId, run + 1, run);
                        break;
                    }
                    // The frame handlers have shown the frame by now (they run on this thread).
                    if (frame != null)
                    {
                        frame.Dispose();
                    }
                    Thread.Sleep(FrameInterval);
                }
            }
            // A stream stopped for a new one leaves the report to the new one.
            if (Volatile.Read(ref runId) != run + 1)
            {
                return;
            }
            taskResult = result;
            webcamNotAvailable = noFrame;
            matchUserName = string.Empty;
            if (this.onTaskFinished != null)
            {
                this.onTaskFinished();
            }
        }

        /// <summary>
        /// Keeps the shot as a temporary {guid}.bmp/.dat pair until ChangeFaceProfile saves it; false when the frame
        /// holds no face.
        /// </summary>
        private bool SaveShot(System.Drawing.Bitmap frame)
        {
            float[] feature = FaceEngine.GetFeature(frame);
            if (feature == null)
            {
                return false;
            }
            this.ClearTempFile();
            string file = Path.Combine(FacePath, Guid.NewGuid().ToString());
            frame.Save(file + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp);
            FaceEngine.SaveFeature(file + ".dat", feature);
            onShotFile = file;
            return true;
        }

        /// <summary>
        /// Takes the shot for the user at idx (the list count for a new user) from the running stream.
        /// </summary>
        public void CreateUserFile(int idx)
        {
            shotIdx = idx;
            shotRequested = true;
        }

        /// <summary>
        /// Matches one webcam frame against the stored users; onTaskFinished tells the end, TaskResult whether the
        /// webcam gave a frame and MatchUserName whom it matched ("" for an unknown face or none). The webcam is open
        /// (DataCenter.DeviceOpen, which the face page reads) when one is listed.
        /// </summary>
        public void UserRecognization()
        {
            List<string> devList = this.GetWebcamDev();
            UC_Dynamic.DataCenter.DeviceOpen = devList.Count > 0;
            int devIdx = devList.Count > 0 ? WebcamFactory.GetDeviceIdx(devList.First()) : -1;
            Thread thread = new Thread(() => this.RecognizeRun(devIdx));
            thread.IsBackground = true;
            thread.Start();
        }

        private void RecognizeRun(int devIdx)
        {
            string match = string.Empty;
            float[] feature = null;
            System.Drawing.Bitmap frame = null;
            using (VideoCapture capture = new VideoCapture(devIdx))
            {
                frame = capture.Read();
            }
            if (frame != null)
            {
                feature = FaceEngine.GetFeature(frame);
                frame.Dispose();
            }
            if (feature != null)
            {
                double best = FaceEngine.MatchThreshold;
                foreach (UserFileInfo user in userFileList.Where(x => x.ID > 0).ToList())
                {
                    double similarity = FaceEngine.Compare(feature, FaceEngine.LoadFeature(Path.Combine(FacePath, user.FileGuid + ".dat")));
                    if (similarity >= best)
                    {
                        best = similarity;
                        match = user.UserName;
                    }
                }
            }
            webcamNotAvailable = frame == null;
            taskResult = frame != null;
            matchUserName = match;
            if (this.onTaskFinished != null)
            {
                this.onTaskFinished();
            }
        }

        public bool TaskResult()
        {
            return taskResult;
        }

        public bool WebcamNotAvailable()
        {
            return webcamNotAvailable;
        }

        public string MatchUserName()
        {
            return matchUserName;
        }

        public string GetUserProfileName(string userName)
        {
            UserFileInfo user = userFileList.FirstOrDefault(x => x.ID > 0 && x.UserName == userName);
            return user == null ? string.Empty : user.ProfileName;
        }

        /// <summary>
        /// The last shot's file path without extension; "" when there is none.
        /// </summary>
        public string GetOnShotFilePath()
        {
            return onShotFile;
        }

        /// <summary>
        /// Saves the user at idx: an index past the list adds a user from the last shot (nothing without one), an
        /// existing user takes the new names and, after a retake, the new photo.
        /// </summary>
        public void ChangeFaceProfile(string userName, string profileName, int idx)
        {
            UserFileInfo user;
            if (idx > 0 && idx < userFileList.Count)
            {
                user = userFileList[idx];
                if (!string.IsNullOrEmpty(onShotFile) && shotIdx == idx)
                {
                    string file = Path.Combine(FacePath, user.FileGuid.ToString());
                    File.Delete(file + ".bmp");
                    File.Delete(file + ".dat");
                    File.Move(onShotFile + ".bmp", file + ".bmp");
                    File.Move(onShotFile + ".dat", file + ".dat");
                    onShotFile = string.Empty;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(onShotFile))
                {
                    return;
                }
                // The shot's name becomes the user's id.
                Guid fileGuid = Guid.Parse(Path.GetFileName(onShotFile));
                user = new UserFileInfo() { FileGuid = fileGuid, ImagePath = fileGuid + ".bmp", ID = userFileList.Count };
                userFileList.Add(user);
                onShotFile = string.Empty;
            }
            user.UserName = userName;
            user.ProfileName = profileName;

            string key = RegistryUnit.FaceRecPath + @"\" + user.FileGuid;
            Registry.LocalMachine.DeleteSubKeyTree(key, false);
            RegistryUnit.SetKeyValue(key, RegistryUnit.FaceRecIndex, user.ID.ToString());
            RegistryUnit.SetKeyValue(key, userName, profileName);
        }

        /// <summary>
        /// Deletes the files and registry entry of the user at idx and reports the outcome through
        /// OnDeleteFaceFileResult; the list keeps the user until DeleteUserFile.
        /// </summary>
        public void OnDeleteFace(int idx)
        {
            bool result = false;
            if (idx > 0 && idx < userFileList.Count)
            {
                try
                {
                    string file = Path.Combine(FacePath, userFileList[idx].FileGuid.ToString());
                    File.Delete(file + ".bmp");
                    File.Delete(file + ".dat");
                    Registry.LocalMachine.DeleteSubKeyTree(RegistryUnit.FaceRecPath + @"\" + userFileList[idx].FileGuid, false);
                    result = true;
                }
                catch (Exception)
                {
                }
            }
            if (this.OnDeleteFaceFileResult != null)
            {
                this.OnDeleteFaceFileResult(result, idx);
            }
        }

        /// <summary>
        /// Takes the deleted user at idx out of the list; the users after it move up one index.
        /// </summary>
        public void DeleteUserFile(int idx)
        {
            if (idx > 0 && idx < userFileList.Count)
            {
                userFileList.RemoveAt(idx);
                for (int i = idx; i < userFileList.Count; i++)
                {
                    userFileList[i].ID = i;
                    RegistryUnit.SetKeyValue(RegistryUnit.FaceRecPath + @"\" + userFileList[i].FileGuid, RegistryUnit.FaceRecIndex, i.ToString());
                }
            }
        }

        /// <summary>
        /// Drops the unsaved shot taken for idx.
        /// </summary>
        public void UnSaveUserFile(int idx)
        {
            if (shotIdx == idx)
            {
                this.ClearTempFile();
            }
        }

        public void ClearTempFile()
        {
            if (!string.IsNullOrEmpty(onShotFile))
            {
                try
                {
                    File.Delete(onShotFile + ".bmp");
                    File.Delete(onShotFile + ".dat");
                }
                catch (Exception)
                {
                }
                onShotFile = string.Empty;
            }
        }
    }
}
