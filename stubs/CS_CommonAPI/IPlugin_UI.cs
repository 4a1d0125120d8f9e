// Stand-in for the host program's plug-in API (CS_CommonAPI), which is not to be had: the interface a host loads a
// UI plug-in through, as src/UC_Dynamic/DataCenter.cs (UC_Dynamic.PluginClass) implements it.
using System.Windows.Controls;

namespace CS_CommonAPI
{
    /// <summary>
    /// A plug-in that puts its pages into the host's window. The host calls ComponentID, MainEntry,
    /// Transfer_ToUI and then MapToContent before it sends any command through Transfer_Command;
    /// Transfer_StructData hands over the platform information, Release is called when the host lets go.
    /// </summary>
    public interface IPlugin_UI
    {
        /// <summary>The id the host gives the plug-in; the plug-in names itself with it in C_Client.SendData.</summary>
        void ComponentID(int ID);

        /// <summary>The plug-in's name.</summary>
        string ComponentName();

        /// <summary>The plug-in's features; the host passes one of these to MapToContent.</summary>
        string[] FeatureName();

        /// <summary>The features' names as the host's UI shows them, index-aligned with FeatureName.</summary>
        string[] DisplayName();

        /// <summary>Lets the plug-in create its pages; the value returned is passed to the host as is.</summary>
        int MainEntry();

        /// <summary>Asks the plug-in to put the page of feature DisplayName (a FeatureName entry) into Grid_Content.</summary>
        void MapToContent(string DisplayName, Grid Grid_Content);

        /// <summary>Tells the plug-in that the host lets go of it.</summary>
        void Release();

        /// <summary>Hands the plug-in the host's platform information.</summary>
        void Transfer_StructData(Struct_PlatformInfo PlatformInfo);

        /// <summary>Hands the plug-in a command (may be null); the plug-in answers through the CommandHandler and C_Client.</summary>
        byte[] Transfer_Command(byte[] SourceData);

        /// <summary>Hands the plug-in the handler through which it sends data back to the host's UI.</summary>
        void Transfer_ToUI(CommandHandler FeedBackHandler);
    }
}
