// Stand-in for the host program's plug-in API (CS_CommonAPI), which is not to be had: the handler a host gives a
// plug-in (IPlugin_UI.Transfer_ToUI) to send data to the host's UI, as src/UC_Dynamic/DataCenter.cs calls it.
namespace CS_CommonAPI
{
    /// <summary>
    /// Sends data to the host's UI part named target (DataCenter uses "MainUI").
    /// </summary>
    public delegate void CommandHandler(string target, byte[] data);
}
