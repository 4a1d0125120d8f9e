/*
 * Produces the data string sent for the standard profile of a given monitor model.
 * GetStandardUserData takes the first standard profile from ProfileEditor and picks a
 * model-specific converter by ModelType. It passes that converter the profile, the current tab
 * collection from MonitorCtrlUnit and a status suffix that ConvertMonitorNumbers builds from the
 * DeviceCoordinator device index, then appends reservedValue. If anything on that path throws, the
 * same dispatch runs again with a template profile from PageFactory. The class is a lazily created
 * singleton whose collaborators are set only by Init, so Init has to run before any conversion;
 * the static masks are shared with the converters.
 */
using GamingMonitor.MutilLanguage;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.Monitor.Remote.ValueConvert.Model;
using Microsoft.Win32;
using MonitorControlLibrary;
using System;
using System.Collections.Generic;
using static MonitorControlLibrary.MonitorFactory;

namespace GamingMonitor.Monitor.Remote
{
    public class ProfileConvert
    {
        /// <summary>
        /// Sets bit 7 of a whole byte; converters OR it into a field whose setting is not Enabled,
        /// e.g. brightness 70 (0x46) becomes 0xC6.
        /// </summary>
        public static int DisableMask_Hundreds = 0x80;
        /// <summary>
        /// Bit 3 of a low nibble; after a converter shifts that nibble left by 4 it lands on bit 7
        /// of the byte, e.g. 2 | 0x08 = 0x0A, which becomes 0xA0 after the shift.
        /// </summary>
        public static int DisableMask_Tens = 0x08;
        /// <summary>
        /// Upper bit of a two-bit field; converters OR it in before shifting the field into place,
        /// e.g. 1 | 0x02 = 3, which becomes 0xC0 after a shift by 6.
        /// </summary>
        public static int DisableMask_Units = 0x02;
        /// <summary>
        /// Forces the upper nibble to all ones, so a value of 0 to 15 is sent as 0xF0 to 0xFF.
        /// </summary>
        public static int ZeroFill = 0xF0;
        /// <summary>
        /// Appended after the converted string on both the normal and the fallback path, even when
        /// no model case matched.
        /// </summary>
        public static String reservedValue = "FFFFF\n";
        private ProfileEditor profileEditor;
        private MonitorCtrlUnit monitorCtrlUnit;
        /// <summary>
        /// Created on the first GetInstance call and returned by every later one.
        /// </summary>
        private static ProfileConvert instance;
        private DeviceCoordinator devCoordinator;

        /// <summary>
        /// The returned object has null collaborators until Init is called on it.
        /// </summary>
        public static ProfileConvert GetInstance()
		{
			if (instance == null)
			{
                instance = new ProfileConvert();
			}
			return instance;
		}
        /// <summary>
        /// Binds the singletons read by GetStandardUserData and ConvertMonitorNumbers; until this
        /// runs those fields are null.
        /// </summary>
        public void Init()
        {
            profileEditor = ProfileEditor.GetInstance();
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            devCoordinator = DeviceCoordinator.GetInstance();
        }

        /// <summary>
        /// A ModelType with no case leaves the string empty, so the result is reservedValue alone.
        /// </summary>
        public string GetStandardUserData(ModelType model)
        {
            string userdataStr = string.Empty;
            try
            {
                // Only the first entry is used; an empty list throws on the index below and sends
                // control to the catch block.
                List<ProfileInfo> standardProfiles = profileEditor.GetStandardProfiles();
                string monitorStatus = ConvertMonitorNumbers();

                switch (model)
                {
                    case ModelType.MPG27C:
                        userdataStr = MPG27C.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MPG27CQ:
                    // These five models share the MPG27CQ encoding.
                    case ModelType.GEN4:
                    case ModelType.GEN8_MAG:
                    case ModelType.GEN8_MPG:
                    case ModelType.G271CV:
                        userdataStr = MPG27CQ.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    // These models use the same MPG27C converter as MPG27C itself.
                    case ModelType.C:
                    case ModelType.CV:
                    case ModelType.MPGC:
                    case ModelType.MPGCV:
                        userdataStr = MPG27C.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG271R:
                    case ModelType.G271R:
                        userdataStr = MAG271R.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG321CUR:
                        userdataStr = MAG321CUR.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MPG341CQR:
                        userdataStr = MPG341CQR.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MPG341CQRV :
                        userdataStr = MPG341CQRV.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG322CQRV:
                        userdataStr = MAG322CQRV.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG272C:
                    case ModelType.MAG272C24:
                    case ModelType.MAG271C20:
                    case ModelType.MAG272C28:
                    case ModelType.MAG272C25:
                    case ModelType.MAG272C23:
                    case ModelType.MAG272C21:
                    case ModelType.MAG272C24MR:
                    case ModelType.MAG272C21MR:
                    case ModelType.MAG272C25MR:
                    case ModelType.MAG272C24V:
                    case ModelType.MAG272C24VV:
                    case ModelType.MAG272C24VF:
                    case ModelType.MAG272C27V:
                    case ModelType.MAG272C27VW:
                    case ModelType.MAG272C27VE:
                    case ModelType.MAG272C22V:
                        userdataStr = MAG272C.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG270CR:
                    case ModelType.G270CR:
                        userdataStr = MAG270CR.ConvertValue(standardProfiles[0], monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                }

                userdataStr += reservedValue;
            }
            catch
            {
                // Any exception from the try block, including an OverflowException from
                // Convert.ToByte inside a converter, discards the partial string and starts again
                // from empty.
                userdataStr = string.Empty;
                // Falls back to a user-mode template profile built for this model and named with
                // the localized Standard string; the switch below repeats the try block's dispatch
                // with it.
                ProfileInfo proInfo = PageFactory.GetModeTemplate(PageFactory.ModeType.User, LanguageProvider.FindString(LanguageProvider.ResourceType.Standard), model);
                string monitorStatus = ConvertMonitorNumbers();
                // An exception raised inside this block is not caught here and reaches the caller.
                switch (model)
                {
                    case ModelType.MPG27C:
                        userdataStr = MPG27C.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MPG27CQ:
                    case ModelType.GEN4:
                    case ModelType.GEN8_MAG:
                    case ModelType.GEN8_MPG:
                    case ModelType.G271CV:
                        userdataStr = MPG27CQ.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.C:
                    case ModelType.CV:
                    case ModelType.MPGC:
                    case ModelType.MPGCV:
                        userdataStr = MPG27C.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG271R:
                    case ModelType.G271R:
                        userdataStr = MAG271R.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG321CUR:
                        userdataStr = MAG321CUR.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MPG341CQR:
                        userdataStr = MPG341CQR.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MPG341CQRV:
                        userdataStr = MPG341CQRV.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG322CQRV:
                        userdataStr = MAG322CQRV.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG272C:
                    case ModelType.MAG272C24:
                    case ModelType.MAG271C20:
                    case ModelType.MAG272C28:
                    case ModelType.MAG272C25:
                    case ModelType.MAG272C23:
                    case ModelType.MAG272C21:
                    case ModelType.MAG272C24MR:
                    case ModelType.MAG272C21MR:
                    case ModelType.MAG272C25MR:
                    case ModelType.MAG272C24V:
                    case ModelType.MAG272C24VV:
                    case ModelType.MAG272C24VF:
                    case ModelType.MAG272C27V:
                    case ModelType.MAG272C27VW:
                    case ModelType.MAG272C27VE:
                    case ModelType.MAG272C22V:
                        userdataStr = MAG272C.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                    case ModelType.MAG270CR:
                    case ModelType.G270CR:
                        userdataStr = MAG270CR.ConvertValue(proInfo, monitorCtrlUnit.GetCurProfiles(), monitorStatus);
                        break;
                }
                userdataStr += reservedValue;
            }

            return userdataStr;
        }

        /// <summary>
        /// Yields four hex characters: two bytes, each the value returned by GetRealDeviceIndex,
        /// e.g. index 1 gives "0101". Convert.ToByte throws OverflowException for an index below 0
        /// or above 255.
        /// </summary>
        private string ConvertMonitorNumbers()
        {
            string status =  string.Empty;

            int id = devCoordinator.GetRealDeviceIndex();
            status += Convert.ToByte(id).ToString("X2");

            // The index is read again for the second byte, so the two bytes differ only if the
            // index changes between the calls.
            id = devCoordinator.GetRealDeviceIndex();
            status += Convert.ToByte(id).ToString("X2");

            return status;
        }
    }
}
