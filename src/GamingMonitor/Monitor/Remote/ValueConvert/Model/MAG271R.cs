/*
 * Turns one profile's settings into a run of two-digit uppercase hex bytes for the model handled
 * here. Settings are raised to at least zero by CheckValue and either written whole or packed into
 * nibbles and two-bit fields, with ProfileConvert's masks marking some settings that are not
 * Enabled. The result is ten setting bytes, then the selected tab's preset byte, the tab count
 * minus one and the monitorStatus suffix.
 */
using GamingMonitor.TabPage.Profile;
using System;
using System.Collections.ObjectModel;
using GamingMonitor.TabPage;

namespace GamingMonitor.Monitor.Remote.ValueConvert.Model
{
    public class MAG271R
    {
        /// <summary>
        /// Any assembled value above 255 makes Convert.ToByte throw, and the exception goes to
        /// GetStandardUserData's catch block.
        /// </summary>
        public static string ConvertValue(ProfileInfo Info, ObservableCollection<TabInfo> profiles, string monitorStatus)
        {
            string cveValue = string.Empty;

            // e.g. brightness 50 disabled gives 50 | 0x80 = 0xB2, written as "B2".
            int value = CheckValue(Info.Image.Brightness.CmdValue);
            if (!Info.Image.Brightness.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            // Contrast, sharpness and night vision are written without any disable bit.
            value = CheckValue(Info.Image.Contrast.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Image.Sharpness.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Gaming.Nightvision.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            // Response time, with disable bit 0x08, takes the high nibble and contrast enhance the
            // low one: response 1 enabled with contrast enhance 2 gives 0x12.
            value = CheckValue(Info.Gaming.ResponseTime.CmdValue);
            if (!Info.Gaming.ResponseTime.Enabled)
                value |= ProfileConvert.DisableMask_Tens;
            value <<= 4;

            value += CheckValue(Info.Perfessional.ContrastEnhance.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            // Color temperature shares the 0xF0 upper nibble with the game timer byte, e.g. 3
            // becomes 0xF3.
            value = CheckValue(Info.Image.ColorTemperauter.CmdValue);
            value |= ProfileConvert.ZeroFill;
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Gaming.GameTimer.CmdValue);
            value |= ProfileConvert.ZeroFill;
            cveValue += Convert.ToByte(value).ToString("X2");

            // Two-bit fields from high to low: HDCR, AdaptiveSync, ImageAntiBlur, EyeCare; EyeCare
            // gets no disable bit. HDCR 0 enabled, AdaptiveSync 1 disabled, ImageAntiBlur 1 and
            // EyeCare 1 give 0x00 + 0x30 + 0x04 + 0x01 = 0x35.
            value = CheckValue(Info.Perfessional.HDCR.CmdValue);
            if (!Info.Perfessional.HDCR.Enabled)
                value |= ProfileConvert.DisableMask_Units;
            value <<= 6;
            int tmp = CheckValue(Info.Gaming.AdaptiveSync.CmdValue);
            if (!Info.Gaming.AdaptiveSync.Enabled)
                tmp |= ProfileConvert.DisableMask_Units;
            tmp <<= 4;
            value += tmp;
            tmp = CheckValue(Info.Perfessional.ImageAntiBlur.CmdValue);
            if (!Info.Perfessional.ImageAntiBlur.Enabled)
                tmp |= ProfileConvert.DisableMask_Units;
            tmp <<= 2;
            value += tmp;
            tmp = CheckValue(Info.Perfessional.EyeCare.CmdValue);
            value += tmp;
            cveValue += Convert.ToByte(value).ToString("X2");

            // The crosshair style is sent only while the crosshair is enabled; otherwise the
            // enable value is sent.
            if (Info.Gaming.CrosshairEnable.CmdValue == 1)
                value = CheckValue(Info.Gaming.Crosshair.CmdValue);
            else
                value = CheckValue(Info.Gaming.CrosshairEnable.CmdValue);
            value |= ProfileConvert.ZeroFill;
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Gaming.FPSCounter.CmdValue);
            value <<= 4;
            // Aspect ratio takes the low nibble, with disable bit 0x08.
            tmp = CheckValue(Info.Image.AspectRatio.CmdValue);
            if (!Info.Image.AspectRatio.Enabled)
                tmp |= ProfileConvert.DisableMask_Tens;
            value += tmp;

            cveValue += Convert.ToByte(value).ToString("X2");

            // Tab Preset
            foreach (TabInfo profile in profiles)
            {
                // Stops at the first selected tab; a standard tab adds its current mode value, and
                // a custom tab adds its Tag with 0x80 set.
                if (profile.TabSelected)
                {
                    if (profile.Type == PageFactory.PageType.Standard)
                    {
                        cveValue += profile.Info.CurMode.CmdValue.ToString("X2");
                    }
                    else if (profile.Type == PageFactory.PageType.Custom)
                    {
                        cveValue += (Convert.ToUInt32(profile.Tag) | ProfileConvert.DisableMask_Hundreds).ToString("X2");
                    }

                    break;
                }
            }
            // Tab count minus one, e.g. three tabs give "02"; nothing is added when the collection
            // is empty.
            if (profiles.Count > 0)
            {
                cveValue += (profiles.Count - 1).ToString("X2");
            }

            cveValue += monitorStatus;
            return cveValue;
        }

        /// <summary>
        /// Clamps negative command values to 0.
        /// </summary>
        static int CheckValue(int value)
        {
            if (value < 0)
                return 0;
            return value;
        }
    }
}
