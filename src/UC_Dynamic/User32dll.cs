/*
 * Static wrappers for two parameterless, void native functions in a DLL loaded from a relative
 * folder path, called with the stdcall convention.
 */
namespace UC_Dynamic
{
    using System.Runtime.InteropServices;

    public static class User32dll
    {
		internal const string DLL_FileName = "Gaming_OSD\\API_Gaming_OSD.dll";

		[DllImport("Gaming_OSD\\API_Gaming_OSD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		public static extern void OSD_ON();

		[DllImport("Gaming_OSD\\API_Gaming_OSD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		public static extern void OSD_OFF();
	}
}
