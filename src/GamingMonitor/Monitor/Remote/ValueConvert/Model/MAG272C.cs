/*
 * Encodes a profile as the hexadecimal payload the monitor takes, in a fixed order. Each setting,
 * or group of settings packed into bit fields, becomes one byte written as two upper-case hex
 * digits. These are followed by the selected tab, the tab count and the monitor status text. Every
 * value first passes through CheckValue, and each packed byte must stay within 0 to 255 or
 * Convert.ToByte throws OverflowException.
 */
using GamingMonitor.TabPage.Profile;
using System;
using System.Collections.ObjectModel;
using GamingMonitor.TabPage;

namespace GamingMonitor.Monitor.Remote.ValueConvert.Model
{
    /// <summary>
    /// The MAG270CR byte layout for MAG272C, which takes the FHD2 rules. A setting carries its
    /// disable flag only when those rules can switch it off: brightness, contrast, colour
    /// temperature (sent without the 0xF0 fill), HDCR, adaptive sync, anti-blur and aspect ratio,
    /// which takes the screen-size nibble as on MAG271R.
    /// </summary>
    class MAG272C
    {
        public static string ConvertValue(ProfileInfo Info, ObservableCollection<TabInfo> profiles, string monitorStatus)
        {
            string cveValue = string.Empty;

            // Brightness fills the byte on its own, with the disable mask ORed in when the setting
            // is switched off.
            int value = CheckValue(Info.Image.Brightness.CmdValue);
            if (!Info.Image.Brightness.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Image.Contrast.CmdValue);
            if (!Info.Image.Contrast.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            // Sharpness and night vision carry no disable flag.
            value = CheckValue(Info.Image.Sharpness.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Gaming.Nightvision.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            // Response time goes to the high nibble and contrast enhance is added as the low one;
            // for example, 2 and 1 give 0x21, written "21".
            value = CheckValue(Info.Gaming.ResponseTime.CmdValue);
            value <<= 4;

            value += CheckValue(Info.Perfessional.ContrastEnhance.CmdValue);
            cveValue += Convert.ToByte(value).ToString("X2");

            value = CheckValue(Info.Image.ColorTemperauter.CmdValue);
            if (!Info.Image.ColorTemperauter.Enabled)
                value |= ProfileConvert.DisableMask_Hundreds;
            cveValue += Convert.ToByte(value).ToString("X2");

            // The ZeroFill bits are always set on the game-timer byte.
            value = CheckValue(Info.Gaming.GameTimer.CmdValue);
            value |= ProfileConvert.ZeroFill;
            cveValue += Convert.ToByte(value).ToString("X2");

            // Four two-bit fields share one byte: HDCR in bits 6-7, adaptive sync in 4-5,
            // anti-blur in 2-3 and eye care in 0-1. Because the fields are added, each value with
            // its flag must fit in two bits or it carries into its neighbour. With all four
            // enabled, HDCR 1, anti-blur 1 and the rest 0 give 0x40 + 0x04 = 0x44.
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

            // With the crosshair switched on, its style is sent; otherwise the enable value itself
            // is sent.
            if (Info.Gaming.CrosshairEnable.CmdValue == 1)
                value = CheckValue(Info.Gaming.Crosshair.CmdValue);
            else
                value = CheckValue(Info.Gaming.CrosshairEnable.CmdValue);
            value |= ProfileConvert.ZeroFill;
            cveValue += Convert.ToByte(value).ToString("X2");

            // The FPS counter goes in the high nibble and the aspect ratio, with its flag, in the
            // low one; FPS 1 and ratio 2 give 0x12.
            value = CheckValue(Info.Gaming.FPSCounter.CmdValue);
            value <<= 4;
            tmp = CheckValue(Info.Image.AspectRatio.CmdValue);
            if (!Info.Image.AspectRatio.Enabled)
                tmp |= ProfileConvert.DisableMask_Tens;
            value += tmp;

            cveValue += Convert.ToByte(value).ToString("X2");

            // Tab Preset
            foreach (TabInfo profile in profiles)
            {
                // Only the first selected tab is encoded; with no tab selected, or a tab of
                // another page type, no byte is added.
                if (profile.TabSelected)
                {
                    if (profile.Type == PageFactory.PageType.Standard)
                    {
                        cveValue += profile.Info.CurMode.CmdValue.ToString("X2");
                    }
                    else if (profile.Type == PageFactory.PageType.Custom)
                    {
                        // A custom tab sends its Tag number with the disable mask set on it.
                        cveValue += (Convert.ToUInt32(profile.Tag) | ProfileConvert.DisableMask_Hundreds).ToString("X2");
                    }

                    break;
                }
            }
            if (profiles.Count > 0)
            {
                // Sends the last index of the tab list, so five tabs give "04"; an empty list adds
                // nothing.
                cveValue += (profiles.Count - 1).ToString("X2");
            }

            // monitorStatus is appended unchanged after the encoded bytes.
            cveValue += monitorStatus;
            return cveValue;
        }

        /// <summary>
        /// Clamps negative command values, such as -1, to 0; all other values pass through
        /// unchanged.
        /// </summary>
        static int CheckValue(int value)
        {
            if (value < 0)
                return 0;
            return value;
        }
    }
}
