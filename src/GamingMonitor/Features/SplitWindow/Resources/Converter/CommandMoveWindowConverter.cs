/*
 * Builds the device-name and layout-type pair for a move-window command. As a side effect, each
 * time the binding is evaluated it also sends the same pair to another component over IPC.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

using UC_Dynamic;
using CS_CommonAPI;

namespace GamingMonitor.Features.SplitWindow.Resources.Converter
{
    class CommandMoveWindowConverter : IMultiValueConverter
    {
        public CommandMoveWindowConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Null device or layout values become empty strings in both the message and the
            // returned tuple.
            string devName = values[0] == null ? "" : (values[0] as SecondScreenLibrary.DeviceInfo).DeviceName;
            string bondsType = values[1] == null ? "" : values[1].ToString();

            byte[] uiIPCHeader = { 0x09, 0x01, 0x02, 0x08, 0x07, 0x01, 0x00, 0x01 };
            // The IPC argument is the device name and the layout name joined by a comma, sent as
            // UTF-8.
            string iPCArg = devName + "," + bondsType;
            byte[] iPCArgByte = System.Text.Encoding.UTF8.GetBytes(string.Format("{0}", iPCArg));
            // Example: "dev1,quad" is 9 UTF-8 bytes, so the array grows from 8 to 17 bytes and the
            // argument is copied in right after the fixed 8-byte header.
            Array.Resize(ref uiIPCHeader, 8 + iPCArgByte.Length);
            Array.Copy(iPCArgByte, 0, uiIPCHeader, 8, iPCArgByte.Length);

            C_Client.SendData(DataCenter.ComponentID, uiIPCHeader);


            return new Tuple<string, string>(values[0] == null ? "" : (values[0] as SecondScreenLibrary.DeviceInfo).DeviceName, values[1] == null ? "" : values[1].ToString());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

}
