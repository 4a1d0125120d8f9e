/*
 * Holds the plugin's shared state in one static class and exposes it to a host through an
 * IPlugin_UI implementation. That implementation creates the two OSD pages, places them into host
 * grids and answers incoming byte commands. MapToContent inserts the pages that MainEntry creates,
 * and Transfer_Command uses the ID and callback stored by ComponentID and Transfer_ToUI, so those
 * setters and MainEntry need to run first. The command byte arrays are ordinary mutable fields:
 * Transfer_Command resizes several of them in place, appending a payload after their fixed prefix
 * before sending. Most fields come in pairs, one plain and one with a _Creator suffix, for the
 * gaming and creator variants of the same state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using CS_CommonAPI;
using GamingMonitor;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.SettingPage.Control;
using MonitorControlLibrary;
using GamingMonitor.AIPage;
using GamingMonitor.AIPage.Control;
using GamingMonitor.Features.ScenarioActions.Control;
using GamingMonitor.Features.OneKey.Control;
using GamingMonitor.Features.Setting.Control;
using GamingMonitor.TabPage.Control;
using GamingMonitor.Features.SplitWindow.Control;
using GamingMonitor.Monitor;
namespace UC_Dynamic
{
    /// <summary>
    /// Static store read and written directly by the plugin code; no member here takes a lock, so
    /// every reader and writer shares one copy of each field.
    /// </summary>
    static class DataCenter
    {
        /// <summary>
        /// Set by PluginClass.ComponentID and passed as the first argument of each
        /// C_Client.SendData call in Transfer_Command. Until that setter runs it holds the default
        /// 0, and 0 would be sent as the sender.
        /// </summary>
        internal static int ComponentID;
        internal static string ComponentName = "Gaming_OSD";
        /// <summary>
        /// Returned to the host by FeatureName. MapToContent matches its DisplayName argument
        /// against these same two underscore strings, not against the spaced entries of DisplayName
        /// below.
        /// </summary>
        internal static string[] FeatureName = new string[] { "Gaming_OSD", "Creator_OSD" };
        internal static string[] DisplayName = new string[] { "Gaming OSD", "Creator OSD" };
        internal static Struct_PlatformInfo PlatformInfo;
        internal static CommandHandler Transfer_ToUI = null;
        /// <summary>
        /// These three 8-byte headers share their first seven bytes and differ only in the last
        /// one. Transfer_Command identifies incoming commands by passing offset 0 and length 8 to
        /// CompareBytes, so bytes appended after index 8 do not change which header a command
        /// matches.
        /// </summary>
        internal static byte[] CMD_Show_GamingOSD = new byte[] { 0x02, 0x00, 0x00, 0x01, 0xFF, 0xFF, 0xFF, 0x08 };
        internal static byte[] CMD_GamingOSD_MicroKey = new byte[] { 0x02, 0x00, 0x00, 0x01, 0xFF, 0xFF, 0xFF, 0x10 };
        internal static byte[] CMD_CreatorOSD_MicroKey = new byte[] { 0x02, 0x00, 0x00, 0x01, 0xFF, 0xFF, 0xFF, 0x13 };
        /// <summary>
        /// Three-byte prefixes. Transfer_Command appends an ASCII payload at index 3 to the two
        /// entrance commands, so after its first call their length is 4 rather than 3.
        /// </summary>
        internal static byte[] CMD_Gaming_Standard_Mode = new byte[] { 0x47, 0x48, 0x00 };
        internal static byte[] CMD_Creator_Standard_Mode = new byte[] { 0x47, 0x48, 0x01 };
        internal static byte[] CMD_Gaming_OSD_Entrance = new byte[] { 0x47, 0x48, 0x10 };
        internal static byte[] CMD_Creator_OSD_Entrance = new byte[] { 0x47, 0x48, 0x11 };
        internal const int SC_KEYMENU = 0xF100;
        internal const int WM_SYSCOMMAND = 0x112;
        internal static Grid Grid_Content = null;
        internal static Grid Grid_Content_Creator = null;
        internal static int UserSelectMode;
        internal static int UserSelectMode_Creator;
        internal static StandardPageControl StandardPageControl = null;
        internal static UC_MainPage UC_MainPage = null;
        internal static UC_MainPage_Creator UC_MainPage_Creator = null;
        internal static UC_MainPage_OSD UC_MainPage_OSD = null;
        internal static UC_MainPage_OSD_Creator UC_MainPage_OSD_Creator = null;
        internal static CtrlSplitWindow CtrlSplitWindow = null;
        internal static CtrlScenarioAction CtrlScenarioAction = null;
        internal static CtrlOneKey CtrlOneKey = null;
        internal static CtrlSetting CtrlSetting = null;
        internal static MainPage SmartProfile = null;
        internal static SettingControl SettingControl = null;
        internal static W_OSDPopContent _W_OSDPopContent = null;
        internal static W_PopWarnning _W_PopWarnning = null;
        internal static System.Collections.Generic.Stack<UserControl> _PopWindow_Stack = null;
        internal static UC_Add_Profile _Add_Profile = null;
        internal static UC_Mode_Detail_Setting _Mode_Detail_Setting = null;
        internal static UC_Mode_Detail_Setting_Creator _Mode_Detail_Setting_Creator = null;
        internal static int AlarmClock_Slider_X, AlarmClock_Slider_Y, Assistance_Slider_X,Assistance_Slider_Y;
        internal static int Slider_RefreshRate_X, Slider_RefreshRate_Y;
        internal static int AlarmClock_Slider_Creator_X, AlarmClock_Slider_Creator_Y, Assistance_Slider_Creator_X, Assistance_Slider_Creator_Y;
        internal static int Slider_RefreshRate_Creator_X, Slider_RefreshRate_Creator_Y;
        internal static int Saturation_Slider_R, Saturation_Slider_G, Saturation_Slider_B, Saturation_Slider_C, Saturation_Slider_M, Saturation_Slider_Y,
            Hue_Slider_R, Hue_Slider_G, Hue_Slider_B, Hue_Slider_C, Hue_Slider_M, Hue_Slider_Y;
        internal static int PelravelMonitorNumber = 0; //by default there is no ms monitor
        internal static int PelravelCurrentSelectedIndex = 0;
        internal static MonitorFactory.ModelType PelravelCurrentModelName;
        internal static int MainMenuGapWidth;
        internal static ProfileInfo CurProfile;
        internal static ProfileInfo CurProfile_Creator;

        internal static bool IsNightvisionSupport;
        internal static bool IsNightvisionSupport_Creator;
        internal static bool IsAdaptiveSyncSupport;
        internal static bool IsAdaptiveSyncSupport_Creator;
        internal static bool IsLatencyFreeSupport;
        internal static bool IsLatencyFreeSupport_Creator;
        internal static bool IsScreenSizeCmdSupport;
        internal static int StandardNumber;
        internal static int CustomNumber;
        internal static int StandardNumber_Creator;
        internal static int CustomNumber_Creator;
        internal static bool TypeCStatus = false;     // Checking whether USBC is connected or not
        internal static string OldMainMenuSelected = "";
        /// <summary>
        /// Created empty at startup, one list per variant, so entries can be added without first
        /// assigning a list.
        /// </summary>
        internal static List<string> App_Link_List = new List<string>();
        internal static List<string> App_Link_List_Creator = new List<string>();
        internal static W_HWQuickSetting _W_HWQuickSetting = null;
        internal static bool ZeroLatencyPanel = false;
        internal static bool IsAddProfile = false;
        internal static bool iSPIPPBPEnable;
        internal static bool iSPIPPBPEnable_Creator;
        internal static bool iSSupportSmartBrightness;
        internal static bool iSSupportSmartBrightness_Creator;
        internal static bool iSSupportSmartProfile;
        internal static bool iSSupportSmartProfile_Creator;
        internal static bool iSSupportMacroKey;
        internal static bool iSSupportMacroKey_Creator;
        internal static bool iSSupportAssistanceCustom;
        internal static bool iSSupportAssistanceCustom_Creator;
        internal static int AspectRatioCob_SelectIndex;
        internal static bool isUSBPlug;
        internal static int rightShiftTimes;
        internal static bool iSCustomProfileRename;
        internal static bool iSCustomProfileRename_Creator;
        internal static bool iSSupportCustomReflashRateLocation;
        internal static bool iSSupportCustomReflashRateLocation_Creator;
        internal static bool iSSupportAntiMotionBlur;
        internal static bool iSSupportAntiMotionBlur_Creator;
        /// <summary>
        /// MapToContent sets this to false when it maps the gaming page and to true when it maps
        /// the creator page, so it reflects whichever page was mapped last.
        /// </summary>
        internal static bool MonitorOSDType = false;
        internal static bool SelectMonitorOSDType = false;
        /// <summary>
        /// Starts empty; the two dictionaries map integer keys to strings, one dictionary per
        /// variant.
        /// </summary>
        internal static List<int> MonitorModelList = new System.Collections.Generic.List<int>();
        internal static Dictionary<int, string> GamingMonitorModelList = new System.Collections.Generic.Dictionary<int, string>();
        internal static Dictionary<int, string> CreatorMonitorModelList = new System.Collections.Generic.Dictionary<int, string>();
        internal static string strCurrentMonitorList;
        internal static bool EnableTrueColor = false;
        internal static bool IsCustomizedProfileDeleted = false;
        internal static bool IsCustomizedProfileDeleted_Creator = false;
        internal static bool IsChangeSelectedMonitorModel = false;
        internal static bool IsChangeSelectedMonitorModel_Creator = false;
        internal static bool IsNewRayTracing = false;
        internal static bool IsMonitorCheckInUse_Gaming = false;
        internal static bool IsMonitorCheckInUse_Creator = false;
        internal static string QueryMonitorModelName;
        /// <summary>
        /// Transfer_Command sets this to an empty string in its no-detection branch. In the
        /// detection branch it holds the full model list with its trailing semicolon, e.g. "A;B;"
        /// for two models A and B.
        /// </summary>
        internal static string ResponseDC2 = null;
        internal static int link_app_id = 1;
        internal static string CurrentFileName;
        internal static string CurrentFileName_Creator;
        internal static bool IsApplink_Status = false;
        internal static bool IsApplink_Status_Creator = false;

        internal static int Gaming_ComboxSelectedID;
        internal static int Creator_ComboxSelectedID;
        internal static ViewModel viewModel;
        internal static ViewModel viewModel_Creator;
        /// <summary>
        /// Chooses the branch in Transfer_Command. With false, the show command is answered with an
        /// empty payload. With true, the device coordinator is queried for the connected models.
        /// </summary>
        internal static bool PELRAVELMonitorDetect = false;
        internal static W_PopContent _W_PopContent = null;
        internal static W_PopMask _W_PopMask = null;
        internal static W_PopMessage W_PopMessage = null;
        internal static List<string> AllPELRAVELMonitorName = null;
        // ***For FR Part
        internal static string PicPath = "";
        internal static UC_SplitWindowSetting _UC_SplitWindowSetting = null;
        internal static UC_SplitWindowSetting_Creator _UC_SplitWindowSetting_Creator = null;
        internal static CtrlScenarioAction _CtrlScenarioAction = null;
        //reg scenario
        internal static byte[] CMD_OpenEXE = new byte[] { 0x47, 0x49, 0x00 };
        //gaming to SW-apply button
        internal static byte[] CMD_SplitWindowApply = new byte[] { 0x47, 0x49, 0x01 };
        //SW to scenario
        internal static byte[] CMD_Reg_Window_Index = new byte[] { 0x47, 0x49, 0x02 };
        //SW to scenario
        internal static byte[] CMD_Reg_Window_Hwnd = new byte[] { 0x47, 0x49, 0x03 };
        //SW to scenario
        internal static byte[] CMD_Reg_Window_Type = new byte[] { 0x47, 0x49, 0x04 };
        //SW to scenario
        internal static byte[] CMD_Reg_Window_DevName = new byte[] { 0x47, 0x49, 0x05 };
        //gaming to scenario Apply
        internal static byte[] CMD_SplitActionApply = new byte[] { 0x47, 0x49, 0x06 };
        //Action Path
        internal static byte[] CMD_Reg_Action_Path = new byte[] { 0x47, 0x49, 0x07 };
        //Action Type
        internal static byte[] CMD_Reg_Action_Type = new byte[] { 0x47, 0x49, 0x08 };
        //Action dev name
        internal static byte[] CMD_Reg_Action_DevName = new byte[] { 0x47, 0x49, 0x09 };
        //Action dev friendly name
        internal static byte[] CMD_Reg_Action_DevFriName = new byte[] { 0x47, 0x49, 0x0a };
        //Set Action file
        internal static byte[] CMD_WriteActionFile = new byte[] { 0x47, 0x49, 0x0b };
        //scenario action select
        internal static byte[] CMD_ActionComboBox = new byte[] { 0x47, 0x49, 0x0c };
        //request DC2 run
        internal static byte[] CMD_LaunchDC = new byte[] { 0x47, 0x49, 0x0d };
        internal static string Match_Profilename = "";
        internal static string Match_UserName = "";
        internal static UC_FaceRecognition _UC_FaceRecognition = null;
        internal static UC_FaceRecognition_Creator _UC_FaceRecognition_Creator = null;
        internal static UC_FaceRecognition_Capture _FaceRecognition_Capture = null;
        internal static UC_FaceRecognition_Capture_Creator _FaceRecognition_Capture_Creator = null;
        internal static List<string> _Face_Profile_List = new List<string>();
        internal static string temp_data = "";
        internal static List<UserFileInfo> UserInfo = new List<UserFileInfo>();
        internal static List<UserFileInfo> UserInfo_Creator = new List<UserFileInfo>();
        internal static int Recognition = 0;
        internal static W_GDPR_PopContent _W_GDPR_PopContent = null;
        internal static W_GDPR_PopContent_Creator _W_GDPR_PopContent_Creator = null;
        internal static W_PopMsg_Mask _W_PopMsg_Mask = null;
        internal static W_PopMask_SplitWindow _W_PopMask_SplitWindow = null;
        internal static W_FacePopContent _W_FacePopContent = null;
        internal static string Stop_BrightnessorProfile = "";
        internal static bool Btest = false;
        internal static bool Autodetect = false;
        internal static bool Bcheck_Save = false;
        internal static bool DetectMicrokey = false;
        internal static bool CameraFlag = false;
        internal static bool DeviceOpen = false;
        /// <summary>
        /// Per-variant folders for face data; both strings end with a backslash separator.
        /// </summary>
        internal static string filePath = "C:\\ProgramData\\PELRAVEL\\One Dragon Center\\Gaming_OSD\\Profile\\Gaming\\face\\";
        internal static string filePath_Creator = "C:\\ProgramData\\PELRAVEL\\One Dragon Center\\Gaming_OSD\\Profile\\Creator\\face\\";
        internal static bool Bdetect = false;
        //reg faceID
        internal static byte[] CMD_Reg_FaceID = new byte[] { 0x47, 0x50, 0x00 };
        //reg GDPR
        internal static byte[] CMD_Reg_FACE_GDPR = new byte[] { 0x47, 0x50, 0x01 };
        //FAC auto detect-ON
        internal static byte[] CMD_Reg_FACE_autodetect_ON = new byte[] { 0x47, 0x50, 0x02 };
        //FAC auto detect-OFF
        internal static byte[] CMD_Reg_FACE_autodetect_OFF = new byte[] { 0x47, 0x50, 0x03 };
        //FAC add root face
        internal static byte[] CMD_Reg_FACE_Addroot_face = new byte[] { 0x47, 0x50, 0x04 };
        //FAC delete
        internal static byte[] CMD_Reg_FACE_Delete = new byte[] { 0x47, 0x50, 0x05 };
        internal static Stack<UserControl> _FacePopWindow_Stack = null;
        // ***For FR Part
        // ***For Gemini Lake System
        //clone screen
        internal static byte[] CMD_PIP = new byte[] { 0x47, 0x5A, 0x00 };

        //extend screen
        internal static byte[] CMD_PBP = new byte[] { 0x47, 0x5A, 0x01 };
        // ***For Gemini Lake System
        // ***For Whitney System
        //mictokey
        internal static byte[] CMD_MicroKey = new byte[] { 0x47, 0x5B, 0x00 };

        internal static byte[] CMD_MicroKeyWaitDC = new byte[] { 0x47, 0x5B, 0x01 };

        internal static byte[] CMD_Micro_Action = new byte[] { 0x47, 0x5B, 0x02 };
        // ***For Whitney System
        //start
        internal static byte[] CMD_TrueColorSyncDetectedMonitorList = new byte[] { 0x47, 0x48, 0x0A };
        internal static byte[] CMD_TrueColorSyncRegClear = new byte[] { 0x47, 0x48, 0x0B };
        internal static byte[] CMD_WinDetectCreate = new byte[] { 0x47, 0x48, 0x03 };
        internal static byte[] CMD_WinDetectKill = new byte[] { 0x47, 0x48, 0x04 };
        internal static byte[] CMD_WinDetectRestart = new byte[] { 0x47, 0x48, 0x05 };
        internal static byte[] CMD_SetMonitorBarCode = new byte[] { 0x47, 0x48, 0x21 };
        internal static byte[] CMD_ResetMonitorBarCode = new byte[] { 0x47, 0x48, 0x22 };
        /// <summary>
        /// The sender of a page's OnCheckMonitor: the periodic monitor check pauses.
        /// </summary>
        internal enum CheckMonitorStatus
        {
            DisableOnCheck = 2,
        }
        internal static void LogCommon(string text)
        {
            Log.Print(text);
        }
        /// <summary>
        /// These are static events, so a handler added to any of them stays attached for the life
        /// of the process unless it is removed explicitly.
        /// </summary>
        internal static event EventHandler OnFadeComplete;
        internal static event EventHandler OnDeviceChangeHandler;
        internal static event EventHandler OnOSDBlending;
        internal static event EventHandler OnModeChangeBegin;
        internal static event EventHandler OnScalingChange;
    }
    /// <summary>
    /// Adapter the host calls into. Every method reads or writes DataCenter rather than instance
    /// fields, so all PluginClass instances share the same state.
    /// </summary>
    public class PluginClass : IPlugin_UI
    {
        public void ComponentID(int ID)
        {
            DataCenter.ComponentID = ID;
        }

        public string ComponentName()
        {
            return DataCenter.ComponentName;
        }
        public string[] FeatureName()
        {
            return DataCenter.FeatureName;
        }
        public string[] DisplayName()// for ui
        {
            return DataCenter.DisplayName;
        }
        /// <summary>
        /// Creates both OSD pages at once so that MapToContent can insert them later. A second call
        /// replaces the stored instances, but a grid that already holds the old pages keeps them.
        /// </summary>
        public int MainEntry()
        {
            DataCenter.UC_MainPage_OSD = new UC_MainPage_OSD();
            DataCenter.UC_MainPage_OSD_Creator = new UC_MainPage_OSD_Creator();
            return 3;
        }
        /// <summary>
        /// The name is compared with the FeatureName values, so a spaced display string such as
        /// "Gaming OSD" matches neither branch and the call does nothing.
        /// </summary>
        public void MapToContent(string DisplayName, Grid Grid_Content)
        {
            if (DisplayName == "Gaming_OSD")
            {
                DataCenter.MonitorOSDType = false;
                DataCenter.Grid_Content = Grid_Content;
                // Adds the page created by MainEntry; before MainEntry runs, this field is still
                // null. Adding the same page to a second grid without removing it from the first
                // makes WPF throw, because an element can have only one logical parent.
                Grid_Content.Children.Add(DataCenter.UC_MainPage_OSD);
            }
            else if (DisplayName == "Creator_OSD")
            {
                DataCenter.MonitorOSDType = true;
                DataCenter.Grid_Content_Creator = Grid_Content;
                Grid_Content.Children.Add(DataCenter.UC_MainPage_OSD_Creator);
            }
        }
        public void Release()
        {
            //Nothing Need to Release
        }
        /// <summary>
        /// Stores the host's platform info where the rest of the plugin can read it.
        /// </summary>
        public void Transfer_StructData(Struct_PlatformInfo PlatformInfo)
        {
            DataCenter.PlatformInfo = PlatformInfo;
        }
        /// <summary>
        /// Dispatches a host command by comparing its first 8 bytes with the stored headers. It
        /// forwards results to the main UI through the saved callback and to other components
        /// through C_Client. Any exception raised inside is logged and swallowed, and the method
        /// returns null in every case.
        /// </summary>
        public byte[] Transfer_Command(byte[] SourceData)
        {
            if (SourceData!=null)// MUST add this condition
            {
                // Both start empty. In the no-detection branch data is never changed, so the show
                // command is resent with no payload.
                byte[] ByteData = new byte[0];
                string data = "";

                try
                {
                    if (!DataCenter.PELRAVELMonitorDetect)
                    {
                        DataCenter.ResponseDC2 = data;
                        // Still matches after earlier calls have grown CMD_Show_GamingOSD, because
                        // only the first 8 bytes take part in the comparison.
                        if (C_API.CompareBytes(SourceData, DataCenter.CMD_Show_GamingOSD, 0, 8) == 0)
                        {
                            ByteData = System.Text.Encoding.ASCII.GetBytes(data);
                            // Array.Resize replaces the field with a new array of length 8 plus
                            // the payload length. Here the payload is empty, so any monitor list
                            // appended earlier by the other branch is dropped and the command is
                            // back to its 8-byte header.
                            Array.Resize<byte>(ref DataCenter.CMD_Show_GamingOSD, 8 + ByteData.Length);
                            Array.Copy(ByteData, 0, DataCenter.CMD_Show_GamingOSD, 8, ByteData.Length);
                            // Throws NullReferenceException if Transfer_ToUI has not been called
                            // yet, because the callback field is still null. The catch below then
                            // logs it, and the two entrance commands are not sent.
                            DataCenter.Transfer_ToUI("MainUI", DataCenter.CMD_Show_GamingOSD);
                            Log.Print("MainUI: Transfer_Command: " + data);

                            // Appends the single ASCII character "0" after the 3-byte prefix,
                            // giving a 4-byte command; the creator entrance below gets the same
                            // treatment. Repeated calls keep the length at 4, because each call
                            // resizes to 3 plus the payload length.
                            ByteData = System.Text.Encoding.ASCII.GetBytes("0");
                            Array.Resize<byte>(ref DataCenter.CMD_Gaming_OSD_Entrance, 3 + ByteData.Length);
                            Array.Copy(ByteData, 0, DataCenter.CMD_Gaming_OSD_Entrance, 3, ByteData.Length);
                            C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Gaming_OSD_Entrance);

                            ByteData = System.Text.Encoding.ASCII.GetBytes("0");
                            Array.Resize<byte>(ref DataCenter.CMD_Creator_OSD_Entrance, 3 + ByteData.Length);
                            Array.Copy(ByteData, 0, DataCenter.CMD_Creator_OSD_Entrance, 3, ByteData.Length);
                            C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Creator_OSD_Entrance);
                        }
                    }
                    else
                    {
                        // Builds two strings in one pass over the model IDs: a list of model names
                        // in which each name ends with a semicolon, and a comma-separated port
                        // list numbered from 0 in list order. An ID with no named ModelType member
                        // prints as its number.
                        List<int> modeList = DeviceCoordinator.GetInstance().GetModeList();
                        string strPort = string.Empty;
                        int cnt = 0;
                        string strAllMonitorList = string.Empty;
                        foreach (int model in modeList)
                        {
                            strAllMonitorList += ((MonitorFactory.ModelType)model).ToString() + ";";
                            string modname = ((MonitorFactory.ModelType)model).ToString();
                            strPort += "PELRAVEL " + modname + "-" + cnt.ToString();
                            // The comma goes only between entries, so the port string has no
                            // trailing separator, unlike the model list.
                            if (cnt < modeList.Count - 1)
                            {
                                strPort += ",";
                            }
                            cnt++;
                        }

                        if (C_API.CompareBytes(SourceData, DataCenter.CMD_Show_GamingOSD, 0, 8) == 0)
                        {
                            // For models A and B, "A;B;" becomes "A;B". With an empty mode list
                            // the string has length 0, Substring(0, -1) throws
                            // ArgumentOutOfRangeException, and the catch logs it before anything
                            // is sent.
                            DataCenter.strCurrentMonitorList = strAllMonitorList.Substring(0, strAllMonitorList.Length - 1); //remove last character
                            ByteData = System.Text.Encoding.ASCII.GetBytes(DataCenter.strCurrentMonitorList);
                            Array.Resize<byte>(ref DataCenter.CMD_Show_GamingOSD, 8 + ByteData.Length);
                            Array.Copy(ByteData, 0, DataCenter.CMD_Show_GamingOSD, 8, ByteData.Length);
                            DataCenter.Transfer_ToUI("MainUI", DataCenter.CMD_Show_GamingOSD);
                            // ResponseDC2 keeps the version with the trailing semicolon, while the
                            // UI and the log get the trimmed one.
                            DataCenter.ResponseDC2 = strAllMonitorList;
                            Log.Print("MainUI: Transfer_Command: " + DataCenter.strCurrentMonitorList);
                            ByteData = System.Text.Encoding.ASCII.GetBytes(strPort);
                            // The payload goes after the 3-byte prefix. For two models A and B,
                            // strPort reads "PELRAVEL A-0,PELRAVEL B-1".
                            Array.Resize<byte>(ref DataCenter.CMD_TrueColorSyncDetectedMonitorList, 3 + ByteData.Length);
                            Array.Copy(ByteData, 0, DataCenter.CMD_TrueColorSyncDetectedMonitorList, 3, ByteData.Length);
                            C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_TrueColorSyncDetectedMonitorList);
                        }
                        // Checked separately from the show command and only in the detection
                        // branch, so macro-key commands get no handling while the detection flag
                        // is false.
                        if (C_API.CompareBytes(SourceData, DataCenter.CMD_GamingOSD_MicroKey, 0, 8) == 0)
                        {
                            // UC_MainPage starts null and MainEntry does not create it. If it is
                            // still null here, the call throws and the catch logs the exception.
                            DataCenter.UC_MainPage.RunGamingOSDMacroKey();
                        }
                        else if (C_API.CompareBytes(SourceData, DataCenter.CMD_CreatorOSD_MicroKey, 0, 8) == 0)
                        {
                            // The creator header runs the same-named method, but on the creator
                            // main page, which likewise starts null.
                            DataCenter.UC_MainPage_Creator.RunGamingOSDMacroKey();
                        }
                    }
                }
                catch (Exception rex)
                {
                    // Logs the full exception text, including its stack trace, and then falls
                    // through to the null return.
                    Log.Print("MainUI: Transfer_Command exception: " + rex.ToString());
                }

            }
            return null;//MUST be null
        }
        /// <summary>
        /// Stores the host's callback. Transfer_Command invokes it with "MainUI" and the show
        /// command, along with any monitor-list payload appended to that command.
        /// </summary>
        public void Transfer_ToUI(CommandHandler FeedBackHandler)
        {
            DataCenter.Transfer_ToUI = FeedBackHandler;//MUST save this handler
        }
    }
    internal class Grid_DeleteUserProfil
    {
        public Grid_DeleteUserProfil()
        {
        }
    }
}
