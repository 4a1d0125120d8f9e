// Stand-in for the host program's plug-in API (CS_CommonAPI), which is not to be had: C_Client.SendData, through
// which the plug-in sends byte commands to the host (src/UC_Dynamic/*, src/GamingMonitor/DeviceCoordinator.cs,
// CommandMoveWindowConverter.cs). With no host to receive them, each send is kept in Sent and raised as DataSent,
// for an example host and for tests.
using System;
using System.Collections.Generic;

namespace CS_CommonAPI
{
    /// <summary>
    /// The plug-in's channel to the host.
    /// </summary>
    public static class C_Client
    {
        /// <summary>
        /// Every send so far, in order: the sender's component id and a copy of the bytes as they were at the
        /// time of sending. Added to under a lock on the list itself; lock on it too when reading while sends
        /// may happen.
        /// </summary>
        public static readonly List<(int ComponentId, byte[] Data)> Sent = new List<(int ComponentId, byte[] Data)>();

        /// <summary>
        /// Raised after each send has been added to Sent, on the sending thread, with the same id and copy.
        /// </summary>
        public static event Action<int, byte[]> DataSent;

        /// <summary>
        /// Sends data to the host on behalf of component componentId (the id the host gave through
        /// IPlugin_UI.ComponentID).
        /// </summary>
        public static void SendData(int componentId, byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // The callers reuse and rewrite their command arrays, so what was sent is kept as a copy.
            byte[] copy = (byte[])data.Clone();
            lock (Sent)
            {
                Sent.Add((componentId, copy));
            }
            Action<int, byte[]> handler = DataSent;
            if (handler != null)
            {
                handler(componentId, copy);
            }
        }
    }
}
