/*
 * Decides whether a monitor model can use face recognition or ambient-light features. It checks
 * the model against fixed lists and requires at least one attached video input device whose path
 * contains a listed hardware ID string. RefreshWebcamDevices enumerates DirectShow video inputs
 * and rebuilds the shared devIdxDictionary, which maps each matching device path to its position
 * in the full enumeration. GetDeviceIdx reads that map, so a refresh must run before it. Both
 * capability checks run a refresh as a side effect.
 */
using System;
using System.Collections.Generic;
using MonitorControlLibrary;
using System.Threading;
using DirectShowLib;

namespace GamingMonitor.Monitor
{
    class WebcamFactory
    {
        /// <summary>
        /// Models listed here qualify for face recognition; CheckSupprtModel reads this list too.
        /// </summary>
        private static List<MonitorFactory.ModelType> supportFaceList = new List<MonitorFactory.ModelType>{
                                                                                                            MonitorFactory.ModelType.ARZOPA_G1X_PRO,
                                                                                                            MonitorFactory.ModelType.ASUS_PA34VC
                                                                                                           };
        /// <summary>
        /// Holds the same two models as the face list but is checked only by IsSupportAmbientLight.
        /// </summary>
        private static List<MonitorFactory.ModelType> supportAmbientLightList = new List<MonitorFactory.ModelType>{
                                                                                                                      MonitorFactory.ModelType.ARZOPA_G1X_PRO,
                                                                                                                      MonitorFactory.ModelType.ASUS_PA34VC
                                                                                                                     };
        /// <summary>
        /// Keyed by device path. Rebuilt on each refresh, so lists hold only the paths found by the
        /// latest enumeration.
        /// </summary>
        public static Dictionary<string, int> devIdxDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Path fragments, compared case-insensitively against each enumerated device path.
        /// </summary>
        private static List<string> supportDevList = new List<string>{
                                                                       "VID_5986&PID_211C"
                                                                     };

        /// <summary>
        /// Checks list membership only, with no device enumeration, so unlike IsSupportFaceRec it
        /// can return true with no webcam attached.
        /// </summary>
        public static bool CheckSupprtModel(MonitorFactory.ModelType model)
        {
            foreach (MonitorFactory.ModelType type in supportFaceList)
            {
                if ( type == model)
                {
                    return true;
                }
            }

            return false;
        }

        public static List<string> RefreshWebcamDevices()
        {
            List<string>  list = new List<string>();
            // Clearing first drops paths from earlier refreshes, so GetDeviceIdx cannot return an
            // index for a device no longer found.
            devIdxDictionary.Clear();

            DsDevice[] videoInputDevices = DsVideoDeviceHelper.getWebcamDevices();
            // idx advances for every enumerated device, matching or not, so the stored value is
            // the device's position in the whole DirectShow list; with devices [A, B] where only B
            // matches, B maps to 1.
            int idx = 0;
            foreach (DsDevice dd in videoInputDevices)
            {
                foreach (string s in supportDevList)
                {
                    // Matches when the fragment appears after the path's first character; the
                    // ContainsKey test stops a path matched by several fragments from being added
                    // twice, which would make Add throw.
                    if (dd.DevicePath.ToUpperInvariant().IndexOf(s.ToUpperInvariant()) > 0 && !devIdxDictionary.ContainsKey(dd.DevicePath))
                    {
                        devIdxDictionary.Add(dd.DevicePath, idx);   
                    }
                }

                idx++;
            }

            // The returned list holds the matching paths, the dictionary's keys, without their
            // indexes.
            foreach (KeyValuePair<string, int> kvp in devIdxDictionary)
            {
                list.Add(kvp.Key);
            }

            return list;
        }

        public static int GetDeviceIdx(string path)
        {
            // Throws KeyNotFoundException for a path not found by the latest refresh.
            return devIdxDictionary[path];
        }

        #region Interface Func

        public static bool IsSupportFaceRec(MonitorFactory.ModelType model)
        {
            foreach (MonitorFactory.ModelType type in supportFaceList)
            {
                if (type == model)
                {
                    // Refreshing here rebuilds devIdxDictionary, so indexes saved from earlier
                    // calls may no longer match.
                    List<string> lstWebcam = RefreshWebcamDevices();
                    if (null != lstWebcam && lstWebcam.Count != 0)
                    {
                        return true;
                    }
                }
            }
       
            return false;
        }

        public static bool IsSupportAmbientLight(MonitorFactory.ModelType model)
        {
            foreach (MonitorFactory.ModelType type in supportAmbientLightList)
            {
                if (type == model)
                {
                    // Returns true only when the model is listed and the refresh finds at least
                    // one matching device.
                    List<string> lstWebcam = RefreshWebcamDevices();
                    if (null != lstWebcam && lstWebcam.Count != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
