/*
 * Encodes one profile's settings as a string of two-digit uppercase hex bytes for the model
 * handled here. Each setting is raised to at least zero by CheckValue. A setting that is not
 * Enabled may also get a disable bit from ProfileConvert's masks. The setting is then written as a
 * whole byte or packed with others into nibbles or two-bit fields. After the ten setting bytes
 * come the selected tab's preset byte, the tab count minus one and the monitorStatus suffix.
 */
using GamingMonitor.TabPage.Profile;
using System;
using System.Collections.ObjectModel;
using GamingMonitor.TabPage;

namespace GamingMonitor.Monitor.Remote.ValueConvert.Model
{
    class MAG270CR
    {
        /// <summary>
        /// Convert.ToByte throws OverflowException for any assembled value above 255, which
        /// GetStandardUserData catches.
        /// </summary>
        public static string ConvertValue(ProfileInfo Info, ObservableCollection<TabInfo> profiles, string monitorStatus)
        {
            string cveValue = string.Empty;

            int value = CheckValue(Info.Image.Brightness.CmdValue);
            if(!Info.Image.Brightness.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Image.Contrast.CmdValue);
            if (!Info.Image.Contrast.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            // Sharpness carries no disable bit.
            value = CheckValue(Info.Image.Sharpness.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Gaming.Nightvision.CmdValue);
            if (!Info.Gaming.Nightvision.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            // Response time fills the high nibble with its disable bit at 0x08, and contrast
            // enhance fills the low nibble: response 2 disabled with contrast enhance 3 gives (2 |
            // 8) << 4 + 3 = 0xA3.
            value = CheckValue(Info.Gaming.ResponseTime.CmdValue);
            if (!Info.Gaming.ResponseTime.Enabled)
                value |= ProfileConvert.DisableMask_Tens;
            value <<= 4;

            value += CheckValue(Info.Perfessional.ContrastEnhance.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Image.ColorTemperauter.CmdValue);
            if (!Info.Image.ColorTemperauter.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            // A game timer of 5 is sent as 0xF5.
            value = CheckValue(Info.Gaming.GameTimer.CmdValue);
            value |= ProfileConvert.ZeroFill;
            cveValue += Convert.ToByte(value).ToString("X2");

            // Four two-bit fields from high to low: HDCR, AdaptiveSync, ImageAntiBlur, EyeCare,
            // each using 0x02 as its disable bit, so each value must be 0 or 1 to stay inside its
            // field. HDCR 1 disabled, AdaptiveSync 1, ImageAntiBlur 0 disabled and EyeCare 1 give
            // 0xC0 + 0x10 + 0x08 + 0x01 = 0xD9.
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
            if (!Info.Perfessional.EyeCare.Enabled)
                tmp |= ProfileConvert.DisableMask_Units;
            value += tmp;
            cveValue += Convert.ToByte(value).ToString("X2");

            // With the crosshair switched on, its style is sent; otherwise the enable value itself
            // is sent, so 0 becomes 0xF0.
            if (Info.Gaming.CrosshairEnable.CmdValue == 1)
                value = CheckValue(Info.Gaming.Crosshair.CmdValue);
            else
                value = CheckValue(Info.Gaming.CrosshairEnable.CmdValue);
            value |= ProfileConvert.ZeroFill;
            cveValue += Convert.ToByte(value).ToString("X2");

            // FPS counter in the high nibble and screen size, with disable bit 0x08, in the low
            // nibble: FPS 1 with screen size 2 disabled gives 0x1A.
            value = CheckValue(Info.Gaming.FPSCounter.CmdValue);
            value <<= 4;
            tmp = CheckValue(Info.Image.ScreenSize.CmdValue);
            if (!Info.Image.ScreenSize.Enabled)
                tmp |= ProfileConvert.DisableMask_Tens;
            value += tmp;

            cveValue += Convert.ToByte(value).ToString("X2");

            // Tab Preset
            foreach (TabInfo profile in profiles)
            {
                // Only the first selected tab contributes. A standard tab sends its current mode's
                // value, a custom tab sends its Tag with 0x80 set (Tag 2 gives "82"), and any
                // other type adds nothing.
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
            // The tab count minus one follows as at least two hex digits, e.g. four tabs give
            // "03"; an empty collection adds nothing.
            if (profiles.Count > 0)
            {
                cveValue += (profiles.Count - 1).ToString("X2");
            }

            cveValue += monitorStatus;
            return cveValue;
        }

        /// <summary>
        /// Negative command values are sent as 0; all others pass through unchanged.
        /// </summary>
        static int CheckValue(int value)
        {
            if (value < 0)
                return 0;
            return value;
        }
    }
}
