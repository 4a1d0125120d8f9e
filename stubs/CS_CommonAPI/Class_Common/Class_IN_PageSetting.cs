// Stand-in for the host program's plug-in API (CS_CommonAPI), which is not to be had: the type of the field
// InSettingValue that src/UC_Dynamic/UC_Mode_Detail_Setting_Creator.xaml.cs declares (with
// using CS_CommonAPI.Class_Common) and never reads or writes, so it has no members.
namespace CS_CommonAPI.Class_Common
{
    /// <summary>
    /// A page's incoming settings; src only declares a field of this type.
    /// </summary>
    public class Class_IN_PageSetting
    {
    }
}
