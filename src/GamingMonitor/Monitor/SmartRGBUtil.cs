using System;
using System.Device.Location;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using GamingMonitor.Helper;

namespace GamingMonitor.Monitor
{
    /// <summary>
    /// Smart RGB settings: on/off, the kind of data the lighting follows (0 temperature, 1
    /// weather) and the PC's location that data is looked up for, all kept in the registry.
    /// </summary>
    public class SmartRGBUtil
    {
        public delegate void dlg_GetLocationDone(bool result);

        public event dlg_GetLocationDone OnGetLocationDone;

        /// <summary>
        /// How long Windows' location service gets to report a position.
        /// </summary>
        private static readonly TimeSpan LocationTimeout = TimeSpan.FromSeconds(10);

        public int GetRGBType()
        {
            string value;
            RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.SmartRGBTypeKey, out value);
            return Convert.ToInt32(value);
        }

        public void ChangeSmartRGBType(int type)
        {
            RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.SmartRGBTypeKey, type.ToString());
        }

        public void EnableSmartRGB(bool enabled)
        {
            RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.SmartRGBEnabled, enabled.ToString());
        }

        /// <summary>
        /// Asks Windows' location service for the PC's position in the background and keeps it as
        /// "latitude,longitude"; OnGetLocationDone tells whether a position was found.
        /// </summary>
        public void UpdateLocation()
        {
            Task.Run(() =>
            {
                bool result = false;
                try
                {
                    using (GeoCoordinateWatcher watcher = new GeoCoordinateWatcher(GeoPositionAccuracy.Default))
                    {
                        if (watcher.TryStart(false, LocationTimeout) && !watcher.Position.Location.IsUnknown)
                        {
                            GeoCoordinate location = watcher.Position.Location;
                            result = RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.locationkeyName,
                                location.Latitude.ToString(CultureInfo.InvariantCulture) + "," + location.Longitude.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }
                catch (Exception)
                {
                    result = false;
                }

                if (OnGetLocationDone != null)
                {
                    OnGetLocationDone(result);
                }
            });
        }

        /// <summary>
        /// Opens Windows' location privacy settings, where the location service is switched on.
        /// </summary>
        public static void ShowLocationPage()
        {
            Process.Start(new ProcessStartInfo("ms-settings:privacy-location") { UseShellExecute = true });
        }
    }
}
