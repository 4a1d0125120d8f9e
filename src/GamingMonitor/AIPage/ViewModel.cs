/*
 * Backs the AI page's bindings: the user face-recognition entries, the Smart RGB settings and a
 * set of alarm and enable flags, each exposed as a property that raises PropertyChanged. The
 * constructor runs Init, which takes the face-recognition and key singletons, creates a
 * SmartRGBUtil, subscribes to their events, reads the saved Smart RGB state and loads the face
 * file list. A recognition run starts in StartFaceRecognization, which attaches three handlers to
 * the face unit. FaceRecUnit_onTaskFinished then updates the UI through the dispatcher, may retry,
 * and detaches those handlers. Several handlers also write directly into UC_Dynamic.DataCenter
 * controls, not only through bindings.
 */
using GamingMonitor.AIPage.Info;
using GamingMonitor.Monitor;
using GamingMonitor.MutilLanguage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GamingMonitor.AIPage
{
    /// <summary>
    /// Every setter raises PropertyChanged with its own name even when the value is unchanged, so
    /// bound controls refresh on each assignment.
    /// </summary>
    class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private DeviceCoordinator devCoordinator = DeviceCoordinator.GetInstance();
        private MicroKeyUnit microKeyUnit;
        private FaceRecUnit faceRecUnit;
        private SmartRGBUtil smartRGBUnit;
        public bool BackStopRec = false; // stop face rec when taking img

        private bool smartRGBAlarmEnable = false;
        /// <summary>
        /// Entry count at which the face list counts as full. At exactly 11 entries the first
        /// entry's button is hidden (see LoadFaceFiles, ChangeFaceRecInfo and DeleteFaceRecFile).
        /// </summary>
        private const int MaxFileNumber = 11;
        private bool isInitfail = false;
        private bool profileNameAlarmEnable;
        private bool userNameAlarmEnable;
        private bool duplicateUserNameAlarmEnable;
        private bool webcamAlarmEnable = false;
        private bool faceShotBtnEnabled = true;
        private bool closeEnable = true;
        private bool startFaceRecEnable = true;
        private bool faceAlarmEnable = true;
        private bool rgbTemperatureEnable;
        private bool rgbWeatherEnable;
        private bool faceSaveBtnEnable = false;
        private string faceResultText = string.Empty;
        private string selectedProfile = string.Empty;
        private string selectedUserName = string.Empty;
        private string savedFaceImage = null;
        private bool editFaceImageBtnEnable = false;
        private bool faceEditAlarmEnable = false;
        /// <summary>
        /// Index into UserFaceProfileList. FaceRecUnit_onTaskFinished treats an index at or past
        /// Count as a new entry and checks SelectedUserName and SelectedProfile instead.
        /// </summary>
        private int selectedUserIDX = 0;
        private bool smartRGBEnabled = false;
        private bool smartRGBBtnStatus = true;
        private bool loginFaceRecEnabled = false;
        private ObservableCollection<FaceProfileInfo> faceProfileInfo;
        private List<string> profileList;
        private Visibility faceImageVisible = Visibility.Collapsed;
        private ImageSource faceRecImage;
        private ObservableCollection<UserFileInfo> userFaceProfileList = null;
        private int oneKeySubSelectedIdx = 0;
        private string oneKeyFunAct = string.Empty;
        private List<string> oneKeyList;
        private List<string> oneKeySubList;
        private Visibility microKeyVisibility = Visibility.Collapsed;
        private bool microKeyEnable = false;

        /// <summary>
        /// Kept opposite to WebcamAlarmEnable by SetWebcamAlarmEnable and
        /// FaceRecUnit_OnWebcamAlarm. A failed task with no webcam also clears it.
        /// </summary>
        public bool FaceshotBtnEnabled
        {
            get
            {
                return this.faceShotBtnEnabled;
            }

            set
            {
                this.faceShotBtnEnabled = value;
                OnPropertyChanged("FaceshotBtnEnabled");
            }
        }

        /// <summary>
        /// Set true by FaceRecUnit_onInitFailed, and refreshed from the face unit by
        /// CheckFaceInitStatus.
        /// </summary>
        public bool IsInitfail
        {
            get
            {
                return isInitfail;
            }

            set
            {
                isInitfail = value;
                OnPropertyChanged("IsInitfail");
            }
        }

        public bool CloseEnable
        {
            get
            {
                return closeEnable;
            }

            set
            {
                closeEnable = value;
                OnPropertyChanged("CloseEnable");
            }
        }

        public bool ProfileNameAlarmEnable
        {
            get
            {
                return profileNameAlarmEnable;
            }

            set
            {
                profileNameAlarmEnable = value;
                OnPropertyChanged("ProfileNameAlarmEnable");
            }
        }

        public bool UserNameAlarmEnable
        {
            get
            {
                return userNameAlarmEnable;
            }

            set
            {
                userNameAlarmEnable = value;
                OnPropertyChanged("UserNameAlarmEnable");
            }
        }

        public bool DuplicateUserNameAlarmEnable
        {
            get
            {
                return duplicateUserNameAlarmEnable;
            }

            set
            {
                duplicateUserNameAlarmEnable = value;
                OnPropertyChanged("DuplicateUserNameAlarmEnable");
            }
        }

        public bool WebcamAlarmEnable
        {
            get
            {
                return webcamAlarmEnable;
            }

            set
            {
                webcamAlarmEnable = value;
                OnPropertyChanged("WebcamAlarmEnable");
            }
        }

        public bool RGBTemperatureEnable
        {
            get
            {
                return rgbTemperatureEnable;
            }

            set
            {
                rgbTemperatureEnable = value;
                OnPropertyChanged("RGBTemperatureEnable");
            }
        }

        public bool RGBWeatherEnable
        {
            get
            {
                return rgbWeatherEnable;
            }

            set
            {
                rgbWeatherEnable = value;
                OnPropertyChanged("RGBWeatherEnable");
            }
        }
        public bool SmartRGBAlarmEnable
        {
            get
            {
                return this.smartRGBAlarmEnable;
            }

            set
            {
                this.smartRGBAlarmEnable = value;
                OnPropertyChanged("SmartRGBAlarmEnable");
            }
        }

        public bool StartFaceRecEnable
        {
            get
            {
                return startFaceRecEnable;
            }

            set
            {
                startFaceRecEnable = value;
                OnPropertyChanged("StartFaceRecEnable");
            }
        }

        /// <summary>
        /// Decided in FaceRecUnit_onTaskFinished from whether a user name and profile are present,
        /// or set directly through SetFaceSaveBtnEnable.
        /// </summary>
        public bool FaceSaveBtnEnable
        {
            get
            {
                return faceSaveBtnEnable;
            }

            set
            {
                faceSaveBtnEnable = value;
                OnPropertyChanged("FaceSaveBtnEnable");
            }
        }

        public bool FaceAlarmEnable
        {
            get
            {
                return faceAlarmEnable;
            }

            set
            {
                faceAlarmEnable = value;
                OnPropertyChanged("FaceAlarmEnable");
            }
        }

        /// <summary>
        /// Holds the shot image path after a successful task, the entry's ImagePath when editing,
        /// and an empty string for a fresh capture.
        /// </summary>
        public string SavedFaceImage
        {
            get
            {
                return savedFaceImage;
            }

            set
            {
                savedFaceImage = value;
                OnPropertyChanged("SavedFaceImage");
            }
        }

        public bool EditFaceImageBtnEnable
        {
            get
            {
                return editFaceImageBtnEnable;
            }

            set
            {
                editFaceImageBtnEnable = value;
                OnPropertyChanged("EditFaceImageBtnEnable");
            }
        }

        public string FaceResultText
        {
            get
            {
                return faceResultText;
            }

            set
            {
                faceResultText = value;
                OnPropertyChanged("FaceResultText");
            }
        }

        public bool FaceEditAlarmEnable
        {
            get
            {
                return faceEditAlarmEnable;
            }

            set
            {
                faceEditAlarmEnable = value;
                OnPropertyChanged("FaceEditAlarmEnable");
            }
        }

        public string SelectedProfile
        {
            get
            {
                return selectedProfile;
            }

            set
            {
                selectedProfile = value;
                OnPropertyChanged("SelectedProfile");
            }
        }

        public string SelectedUserName
        {
            get
            {
                return selectedUserName;
            }

            set
            {
                selectedUserName = value;
                OnPropertyChanged("SelectedUserName");
            }
        }

        public int SelectedUserIDX
        {
            get
            {
                return selectedUserIDX;
            }

            set
            {
                selectedUserIDX = value;
                OnPropertyChanged("SelectedUserIDX");
            }
        }

        /// <summary>
        /// Seeded from the registry in InitStatus. Afterwards it is set by
        /// SmartRGBUnit_OnGetLocationDone, which also writes it back to the registry.
        /// </summary>
        public bool SmartRGBEnabled
        {
            get
            {
                return smartRGBEnabled;
            }

            set
            {
                smartRGBEnabled = value;
                OnPropertyChanged("SmartRGBEnabled");
            }
        }
        
        /// <summary>
        /// False while a location lookup is pending. OnCheckLocation clears it, and the
        /// location-done handler sets it back to true on every path.
        /// </summary>
        public bool SmartRGBBtnStatus
        {
            get
            {
                return smartRGBBtnStatus;
            }

            set
            {
                smartRGBBtnStatus = value;
                OnPropertyChanged("SmartRGBBtnStatus");
            }
        }

        /// <summary>
        /// Read from the face unit at the end of Init and forced false on init failure.
        /// OnSetLoginFaceRecEnable writes only to the unit and leaves this property as it is.
        /// </summary>
        public bool LoginFaceRecEnabled
        {
            get
            {
                return this.loginFaceRecEnabled;
            }

            set
            {
                this.loginFaceRecEnabled = value;
                OnPropertyChanged("LoginFaceRecEnabled");
            }
        }

        public ObservableCollection<FaceProfileInfo> FaceProfileInfo
        {
            get
            {
                return this.faceProfileInfo;
            }

            set
            {
                this.faceProfileInfo = value;
                OnPropertyChanged("FaceProfileInfo");
            }
        }

        public List<string> ProfileList
        {
            get
            {
                return this.profileList;
            }

            set
            {
                this.profileList = value;
                OnPropertyChanged("ProfileList");
            }
        }
        /// <summary>
        /// Made Visible by ShowFaceRecPanel and ShowEditFaceRecPanel. Collapsed by HideFaceRecPanel
        /// and StopFaceRecognization.
        /// </summary>
        public Visibility FaceImageVisible
        {
            get
            {
                return this.faceImageVisible;
            }

            set
            {
                this.faceImageVisible = value;
                OnPropertyChanged("FaceImageVisible");
            }
        }
        public ImageSource FaceRecImage
        {
            get
            {
                return this.faceRecImage;
            }

            set
            {
                this.faceRecImage = value;
                OnPropertyChanged("FaceRecImage");
            }
        }

        /// <summary>
        /// Replaced wholesale by LoadFaceFiles. Methods that touch item 0 need the list to be
        /// non-null and to hold at least one entry.
        /// </summary>
        public ObservableCollection<UserFileInfo> UserFaceProfileList
        {
            get
            {
                return this.userFaceProfileList;
            }

            set
            {
                this.userFaceProfileList = value;
                OnPropertyChanged("UserFaceProfileList");
            }
        }

        public int OneKeySubSelectedIdx
        {
            get
            {
                return this.oneKeySubSelectedIdx;
            }

            set
            {
                this.oneKeySubSelectedIdx = value;
                OnPropertyChanged("OneKeySubSelectedIdx");
            }
        }

        public string OneKeyFunAct
        {
            get
            {
                return this.oneKeyFunAct;
            }

            set
            {
                this.oneKeyFunAct = value;
                OnPropertyChanged("OneKeyFunAct");
            }
        }

        public List<string> OneKeyList
        {
            get
            {
                return this.oneKeyList;
            }

            set
            {
                this.oneKeyList = value;
                OnPropertyChanged("OneKeyList");
            }
        }

        public List<string> OneKeySubList
        {
            get
            {
                return this.oneKeySubList;
            }

            set
            {
                this.oneKeySubList = value;
                OnPropertyChanged("OneKeySubList");
            }
        }

        public bool MicroKeyEnable
        {
            get
            {
                return this.microKeyEnable;
            }

            set
            {
                this.microKeyEnable = value;
                OnPropertyChanged("MicroKeyEnable");
            }
        }

        public Visibility MicroKeyVisibility
        {
            get
            {
                return this.microKeyVisibility;
            }

            set
            {
                this.microKeyVisibility = value;
                OnPropertyChanged("MicroKeyVisibility");
            }
        }

        /// <summary>
        /// All setup runs in Init, so the singletons, the SmartRGBUtil and the event subscriptions
        /// exist once construction ends.
        /// </summary>
        public ViewModel()
        {
            Init();
        }

        /// <summary>
        /// smartRGBUnit must be created before InitStatus calls GetRGBType, and the handlers are
        /// attached before any state is read. Each call to Init attaches the handlers again with
        /// +=.
        /// </summary>
        public void Init()
        {
            faceRecUnit = FaceRecUnit.GetInstance();
            faceRecUnit.OnDeleteFaceFileResult += FaceRecUnit_OnDeleteFaceFileResult;
            faceRecUnit.OnWebcamAlarm += FaceRecUnit_OnWebcamAlarm;
            microKeyUnit = MicroKeyUnit.GetInstance();
            smartRGBUnit = new SmartRGBUtil();
            smartRGBUnit.OnGetLocationDone += SmartRGBUnit_OnGetLocationDone;
            InitStatus();
            LoadFaceFiles();
            LoginFaceRecEnabled = faceRecUnit.GetLoginEnabled();
        }

        /// <summary>
        /// Updates go through the application dispatcher, so the bound properties change on the UI
        /// thread whichever thread raises the event. The shot button and the webcam alarm are kept
        /// opposite.
        /// </summary>
        private void FaceRecUnit_OnWebcamAlarm(bool enable)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                FaceshotBtnEnabled = !enable;
                WebcamAlarmEnable = enable;
            });
        }

        /// <summary>
        /// Only a successful delete reaches DeleteFaceRecFile. A false result leaves the list and
        /// the button state as they are.
        /// </summary>
        private void FaceRecUnit_OnDeleteFaceFileResult(bool result, int idx)
        {
            if (result)
            {
                DeleteFaceRecFile(idx);
            }
        }

        /// <summary>
        /// GetUserFileList must return a non-null collection. With exactly 11 entries the first
        /// entry's BtnVisible is cleared; with fewer it keeps whatever the unit set.
        /// </summary>
        private void LoadFaceFiles()
        {
            UserFaceProfileList = faceRecUnit.GetUserFileList();
            if (UserFaceProfileList.Count == MaxFileNumber)
            {
                UserFaceProfileList[0].BtnVisible = false;
            }
        }

        /// <summary>
        /// Each read has its own empty catch, so a bad registry value does not stop the RGB type
        /// from being read. Failures leave the defaults: Smart RGB off and both RGB types off.
        /// </summary>
        private void InitStatus()
        {
            string tempStr = string.Empty;
            try
            {
                Helper.RegistryUnit.TryGetKeyValue(Helper.RegistryUnit.path, Helper.RegistryUnit.SmartRGBEnabled, out tempStr);
                if (!string.IsNullOrEmpty(tempStr))
                {
                    // Convert.ToBoolean accepts "True" or "False" in any case, which matches the
                    // bool.ToString() text written by SmartRGBUnit_OnGetLocationDone. Any other
                    // text throws and is ignored.
                    SmartRGBEnabled = Convert.ToBoolean(tempStr);
                }
            }
            catch
            {
            }

            try
            {
                // 0 selects temperature and 1 selects weather; any other value leaves both flags
                // false. Neither flag is cleared here.
                int result = smartRGBUnit.GetRGBType();
                if (result == 0)
                {
                    RGBTemperatureEnable = true;
                }
                else if(result == 1)
                {
                    RGBWeatherEnable = true;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// On failure, a location already saved in the registry keeps Smart RGB on and skips the
        /// registry write. Otherwise the result becomes SmartRGBEnabled and is stored as "True" or
        /// "False" for InitStatus to read on the next start. For example, a failed lookup with no
        /// saved location turns Smart RGB off and stores "False".
        /// </summary>
        private void SmartRGBUnit_OnGetLocationDone(bool result)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!result)
                {
                    string tempStr = string.Empty;
                    Helper.RegistryUnit.TryGetKeyValue(Helper.RegistryUnit.path, Helper.RegistryUnit.locationkeyName, out tempStr);
                    if (!string.IsNullOrEmpty(tempStr))
                    {
                        SmartRGBEnabled = true;
                        SmartRGBBtnStatus = true;
                        // The early return leaves the stored SmartRGBEnabled value untouched while
                        // still re-enabling the button.
                        return;
                    }
                }
                SmartRGBEnabled = result;
                Helper.RegistryUnit.SetKeyValue(Helper.RegistryUnit.path, Helper.RegistryUnit.SmartRGBEnabled, result.ToString());
                this.SmartRGBBtnStatus = true;
            });
        }

        /// <summary>
        /// Opens the panel for a fresh capture at idx. The previous preview, saved image and edit
        /// button are reset so nothing from an earlier entry shows.
        /// </summary>
        public void ShowFaceRecPanel(int idx)
        {
            SelectedUserIDX = idx;
            FaceRecImage = null;
            EditFaceImageBtnEnable = false;
            SavedFaceImage = string.Empty;
            this.FaceImageVisible = Visibility.Visible;
        }

        public void HideFaceRecPanel()
        {
            this.FaceImageVisible = Visibility.Collapsed;
        }

        public void SetBackStopRecEnable(bool enable)
        {
            this.BackStopRec = enable;
        }

        /// <summary>
        /// Fills the panel from an existing entry. idx is used without a bounds check, so it must
        /// be a valid index into UserFaceProfileList.
        /// </summary>
        public void ShowEditFaceRecPanel(int idx)
        {
            EditFaceImageBtnEnable = true;
            SavedFaceImage = UserFaceProfileList[idx].ImagePath;
            SelectedProfile = UserFaceProfileList[idx].ProfileName;
            SelectedUserName = UserFaceProfileList[idx].UserName;
            SelectedUserIDX = idx;
            this.FaceImageVisible = Visibility.Visible;
        }

        /// <summary>
        /// Indexes at or past Count are ignored; only the upper bound is checked, so callers pass
        /// non-negative values.
        /// </summary>
        public void ChangeEditFileStatus(bool status, int idx)
        {
            if (idx < UserFaceProfileList.Count())
            {
                UserFaceProfileList[idx].MouseOver = status;
            }
        }

        /// <summary>
        /// Runs when the face unit finishes a task. Unless BackStopRec is set, a successful match
        /// first switches the key unit's profile to the matched user's profile. The dispatcher
        /// block then shows the shot image and decides whether saving is allowed. A failed task
        /// shows the matching alarm and may retry. Handler removal and re-enabling the start button
        /// happen on every path.
        /// </summary>
        private void FaceRecUnit_onTaskFinished()
        {
            if (!BackStopRec)
            {
                if (faceRecUnit.TaskResult())
                {
                    if (!string.IsNullOrEmpty(faceRecUnit.MatchUserName()))
                    {
                        microKeyUnit.ReceiveKey(MicroKeyUnit.FuncActive.Profile, faceRecUnit.GetUserProfileName(faceRecUnit.MatchUserName()));
                    }
                    // The UI-bound properties and the DataCenter fields are set on the dispatcher
                    // thread, because this handler is raised by the face unit.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        EditFaceImageBtnEnable = true;
                        // The unit returns the shot path without an extension. ".bmp" is appended
                        // here, and the same path is handed to DataCenter for saving.
                        SavedFaceImage = faceRecUnit.GetOnShotFilePath() + ".bmp";
                        UC_Dynamic.DataCenter.PicPath = SavedFaceImage;
                        UC_Dynamic.DataCenter.Bcheck_Save = true;
                        // For example, with 3 entries, SelectedUserIDX 3 counts as a new entry and
                        // falls to the else branch, which checks the typed name and profile.
                        if (SelectedUserIDX < UserFaceProfileList.Count)
                        {
                            // If either field is empty, nothing is changed, so the save button and
                            // alarms keep their previous state.
                            if (!string.IsNullOrEmpty(UserFaceProfileList[SelectedUserIDX].UserName) &&
                                !string.IsNullOrEmpty(UserFaceProfileList[SelectedUserIDX].ProfileName))
                            {
                                FaceSaveBtnEnable = true;
                                FaceAlarmEnable = false;
                                UserNameAlarmEnable = false;
                                ProfileNameAlarmEnable = false;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(SelectedUserName) && !string.IsNullOrEmpty(SelectedProfile))
                            {
                                FaceSaveBtnEnable = true;
                                FaceAlarmEnable = false;
                                UserNameAlarmEnable = false;
                                ProfileNameAlarmEnable = false;
                            }
                            else
                            {
                                FaceSaveBtnEnable = false;
                                FaceAlarmEnable = true;
                                UserNameAlarmEnable = true;
                                ProfileNameAlarmEnable = true;
                            }
                        }
                    });
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // WebcamNotAvailable separates a missing webcam from other failures. Only
                        // the webcam case also disables the shot button.
                        if (!faceRecUnit.WebcamNotAvailable())
                        {
                            FaceResultText = LanguageProvider.FindString(LanguageProvider.ResourceType.FaceShotAlarm);
                            UC_Dynamic.DataCenter._FaceRecognition_Capture.msg_text.Text = (string)UC_Dynamic.DataCenter._FaceRecognition_Capture.TryFindResource("FaceShotAlarm"); 
                            UC_Dynamic.DataCenter._FaceRecognition_Capture.Grid_msg.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            FaceResultText = LanguageProvider.FindString(LanguageProvider.ResourceType.WebCamAlarm);
                            UC_Dynamic.DataCenter._FaceRecognition_Capture.msg_text.Text = (string)UC_Dynamic.DataCenter._FaceRecognition_Capture.TryFindResource("WebCamAlarm");
                            UC_Dynamic.DataCenter._FaceRecognition_Capture.Grid_msg.Visibility = Visibility.Visible;
                            FaceshotBtnEnabled = false;
                        }
                        UC_Dynamic.DataCenter._FaceRecognition_Capture.FaceRecShotBtn.Visibility = Visibility.Visible;
                        UC_Dynamic.DataCenter._FaceRecognition_Capture.FaceRecEditBtn.Visibility = Visibility.Collapsed;
                        UC_Dynamic.DataCenter.Bcheck_Save = false;
                    });
                    // After a failed run, recognition restarts in non-edit mode when either device
                    // check passes.
                    if ((faceRecUnit.IsDeviceAvalible()) || (!faceRecUnit.WebcamNotAvailable()))
                    {
                        StartFaceRecognization(false);
                    }
                }
            }
            // These removals run on every path, including when BackStopRec suppressed the result.
            // Re-enabling the start button lets another run begin.
            faceRecUnit.onVideoCaptured -= FaceRecUnit_onVideoCaptured;
            faceRecUnit.onTaskFinished -= FaceRecUnit_onTaskFinished;
            faceRecUnit.onInitFailed -= FaceRecUnit_onInitFailed;
            StartFaceRecEnable = true;
        }

        public delegate void dlg_OnInitFailed();
        public event dlg_OnInitFailed OnInitFailed;

        /// <summary>
        /// Tears down after the face unit fails to start. Temp files are cleared, the panel is
        /// hidden, and BackStopRec is set so a late task result is ignored. Capture is stopped, and
        /// face login is switched off both here and in the unit.
        /// </summary>
        private void FaceRecUnit_onInitFailed()
        {
            OnClearTempFile();
            HideFaceRecPanel();
            SetBackStopRecEnable(true);
            StopFaceRecognization();
            CloseEnable = true;
            FaceResultText = string.Empty;
            IsInitfail = true;
            LoginFaceRecEnabled = false;
            faceRecUnit.SetLoginEnabled(false);
        }

        /// <summary>
        /// Null frames are dropped. Each frame is converted and assigned through the pop-up
        /// window's dispatcher, so the Image control is updated on its own thread.
        /// </summary>
        private void FaceRecUnit_onVideoCaptured(System.Drawing.Bitmap bmp)
        {
            if (bmp == null)
                return;

            UC_Dynamic.DataCenter._W_FacePopContent.Dispatcher.Invoke(() =>
            {
                UC_Dynamic.DataCenter._FaceRecognition_Capture.CreateWebCamImage.Source = Helper.BmpHelper.CreateBitmapSourceFromBitmap(bmp);
            });
        }

        /// <summary>
        /// With no webcam the method returns before touching any state, so the start button stays
        /// enabled. Otherwise the first device is used, and the three handlers are attached before
        /// StartRecognization so no early event is lost. FaceRecUnit_onTaskFinished detaches them.
        /// </summary>
        public void StartFaceRecognization(bool edit)
        {
            var videoDevList = faceRecUnit.GetWebcamDev();
            if (videoDevList == null || videoDevList.Count <= 0)
            {
                return;
            }
            UC_Dynamic.DataCenter.DeviceOpen = true;
            this.StartFaceRecEnable = false;
            faceRecUnit.onTaskFinished += this.FaceRecUnit_onTaskFinished;
            faceRecUnit.onVideoCaptured += this.FaceRecUnit_onVideoCaptured;
            faceRecUnit.onInitFailed += this.FaceRecUnit_onInitFailed;
            faceRecUnit.StartRecognization(videoDevList.First(), edit);
        }

        /// <summary>
        /// Detaches only the frame handler. onTaskFinished and onInitFailed stay attached until a
        /// task finishes and removes them.
        /// </summary>
        public void StopFaceRecognization()
        {
            faceRecUnit.onVideoCaptured -= this.FaceRecUnit_onVideoCaptured;
            faceRecUnit.StopRecognization();
            this.FaceImageVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// Attaches only the finish handler, so the match result flows through
        /// FaceRecUnit_onTaskFinished, which also switches the profile on a match.
        /// </summary>
        public void UserFaceRecognization()
        {
            faceRecUnit.onTaskFinished += this.FaceRecUnit_onTaskFinished;
            faceRecUnit.UserRecognization();
        }

        public void ShotFaceImage(int idx)
        {
            faceRecUnit.CreateUserFile(idx);
        }

        /// <summary>
        /// Re-reads the Profile sub-values from the key unit and assigns a new list, so bindings
        /// pick up the change.
        /// </summary>
        public void UpdateProfileList()
        {
            ProfileList = microKeyUnit.GetKeySubValueList(MicroKeyUnit.FuncActive.Profile);
        }

        /// <summary>
        /// Returns true when a different entry (other ID) already uses the name. The comparison is
        /// ordinal and case-sensitive. For example, with "Ann" at ID 1, checking "Ann" for idx 1
        /// gives false and for idx 2 gives true.
        /// </summary>
        public bool CheckUserNameExisted(string _username, int idx)
        {
            foreach (var eachItem in UserFaceProfileList)
            {
                if (eachItem.UserName.Equals(_username) && eachItem.ID != idx)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// After the unit updates the entry, a full list of 11 entries hides the first entry's
        /// button, as in LoadFaceFiles.
        /// </summary>
        public void ChangeFaceRecInfo(string userName, string profileName, int index)
        {
            faceRecUnit.ChangeFaceProfile(userName, profileName, index);
            if (UserFaceProfileList.Count == MaxFileNumber)
            {
                UserFaceProfileList[0].BtnVisible = false;
            }
        }

        /// <summary>
        /// Runs after DeleteUserFile. Below 11 entries the first entry's button is shown again,
        /// which needs at least one entry in the list.
        /// </summary>
        public void DeleteFaceRecFile(int idx)
        {
            faceRecUnit.DeleteUserFile(idx);
            if (UserFaceProfileList.Count < MaxFileNumber)
            {
                UserFaceProfileList[0].BtnVisible = true;
            }
        }

        public void OnDeleteFace(int idx)
        {
            faceRecUnit.OnDeleteFace(idx);
        }

        public void BackCreateFaceFile(int idx)
        {
            faceRecUnit.UnSaveUserFile(idx);
        }

        public void OnClearTempFile()
        {
            faceRecUnit.ClearTempFile();
        }

        public void SetFaceSaveBtnEnable(bool enable)
        {
            FaceSaveBtnEnable = enable;
        }

        public void SetFaceAlarmEnable(bool enable)
        {
            FaceAlarmEnable = enable;
        }

        public void SetDuplicateUserNameAlarmEnable(bool enable)
        {
            DuplicateUserNameAlarmEnable = enable;
        }

        public void SetUserNameAlarmEnable(bool enable)
        {
            UserNameAlarmEnable = enable;
        }

        public void SetProfileNameAlarmEnable(bool enable)
        {
            ProfileNameAlarmEnable = enable;
        }

        /// <summary>
        /// Same opposite pairing as FaceRecUnit_OnWebcamAlarm, but set directly without going
        /// through the dispatcher.
        /// </summary>
        public void SetWebcamAlarmEnable(bool enable)
        {
            FaceshotBtnEnabled = !enable;
            WebcamAlarmEnable = enable;
        }

        public void OnSetLoginFaceRecEnable(bool enabled)
        {
            faceRecUnit.SetLoginEnabled(enabled);
        }

        /// <summary>
        /// True only when the list holds at least two entries. With 0 or 1 entries it reports that
        /// no profile exists.
        /// </summary>
        public bool CheckExistProfile()
        {
            if (UserFaceProfileList.Count < 2)
            {
                return false;
            }
            return true;
        }

        private bool OnGetLoginFaceRecStatus()
        {
            return faceRecUnit.GetLoginEnabled();
        }

        private void InitOnekeyList()
        {
        }

        public void OnChangeOneKeyFunction(string function)
        {
        }

        public void OnChangeOneKeyFunValue(int value)
        {
        }

        private Visibility oneKeySubVisibility = Visibility.Collapsed;
        public Visibility OneKeySubVisibility
        {
            get
            {
                return oneKeySubVisibility;
            }

            set
            {
                oneKeySubVisibility = value;
                OnPropertyChanged("OneKeySubVisibility");
            }
        }

        /// <summary>
        /// Disables the Smart RGB button until SmartRGBUnit_OnGetLocationDone turns it back on.
        /// </summary>
        public void OnCheckLocation()
        {
            SmartRGBBtnStatus = false;
            smartRGBUnit.UpdateLocation();
        }

        /// <summary>
        /// Enabling also starts a location lookup whose result decides the stored SmartRGBEnabled
        /// value. Disabling does no lookup and leaves SmartRGBEnabled unchanged here.
        /// </summary>
        public void OnEnableSmartRGB(bool enabled)
        {
            smartRGBUnit.EnableSmartRGB(enabled);
            if (enabled)
            {
                OnCheckLocation();
            }
        }

        /// <summary>
        /// The type goes straight to the unit. RGBTemperatureEnable and RGBWeatherEnable are not
        /// updated here.
        /// </summary>
        public void ChangeSmartRGBType(int type)
        {
            smartRGBUnit.ChangeSmartRGBType(type);
        }

        public void OnShowLocationPage()
        {
            SmartRGBUtil.ShowLocationPage();
        }

        public void SetCloseEnable(bool enable)
        {
            CloseEnable = enable;
        }

        public void CheckFaceInitStatus()
        {
            this.IsInitfail = faceRecUnit.GetInitFailedStatus();
        }

        /// <summary>
        /// Sends the SmartProfile action with value 0 to the key unit, with a log line before and
        /// after the call.
        /// </summary>
        public void OnUserDetect()
        {
            UC_Dynamic.Log.Print("Start User Detect");
            microKeyUnit.ReceiveKey(MicroKeyUnit.FuncActive.SmartProfile, 0);
            UC_Dynamic.Log.Print("Stop User Detect");
        }

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
