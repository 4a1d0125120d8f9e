/*
 * Declares an enumeration of shutdown event kinds and an interface with one parameterless method.
 */
using System.Windows;
using System.Xml.Serialization;

namespace UC_Dynamic
{
    public enum ShutdownEvent
    {
        Unknow = 39321,
        LogOff = 0,
        ShutdownOrReboot = 1
    }

    public interface ILinkApp
    {
        void App_Link_UI();
    }
}
