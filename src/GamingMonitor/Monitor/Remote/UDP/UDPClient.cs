/*
 * Listens for UDP datagrams on a background thread, on all local addresses at the port given to
 * Start or 45210 by default, and raises OnRecievedData with each datagram and its sender. The
 * thread itself creates and binds the socket with broadcast and address reuse enabled. Send and
 * Broadcast use that same socket, so they do nothing until the thread has created it, and they
 * swallow any error. Stop closes the socket and then aborts the thread.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GamingMonitor.Monitor.Remote.UDP
{
    class UDPClient
    {
  
        public delegate void dlg_OnRecievedData(byte[] data, EndPoint remoteEndpoint);
        public event dlg_OnRecievedData OnRecievedData;

        public string Ip
        {
            get;
            private set;
        }

        public int Port
        {
            get;
            private set;
        }

        private const int DefaultLocalPort = 45210;

        /// <summary>
        /// Read each time a receive buffer is allocated, so a change takes effect from the next
        /// datagram.
        /// </summary>
        private int mRecieveBuffer = 1024 ;
        public int RecieveBuffer
        {
            set { mRecieveBuffer = value; }
            get { return mRecieveBuffer; }
        }


        private Thread mListenThread;

        private Socket mSocket = null;

        private bool IsListening = true;

        public void Start(int port)
        {
            Port = port;
            StartListening();
        }

        public void Start()
        {
            Port = DefaultLocalPort;
            StartListening();
        }

        public void Stop()
        {
     
            // The socket is closed first so a ReceiveFrom blocked in the listen thread returns
            // before that thread is aborted. The thread may not have created it yet.
            if (mSocket != null) mSocket.Close();
            StopListening();
        }



        public void Send(byte[] data, IPEndPoint ipEndPoint)
        {
            try
            {

                EndPoint remote = new IPEndPoint(ipEndPoint.Address, ipEndPoint.Port);

                // Null until the listen thread has built the socket; the send is then skipped
                // without notice.
                if (mSocket != null)
                {
                    mSocket.SendTo(data, remote);
                }
            }
            catch (Exception exp)
            {
            }
        }


        public void Broadcast(byte[] data, int port)
        {
            try
            {
                // IPAddress.Broadcast is the limited broadcast address; sending to it needs the
                // Broadcast option that the listen thread sets on the socket.
                EndPoint remote = new IPEndPoint(IPAddress.Broadcast, port);

                if (mSocket != null)
                {
                    mSocket.SendTo(data, remote);
                }

            }
            catch (Exception exp)
            {
            }
        }



        private void TrdRecieveDataFunc(object sender)
        {
            IPEndPoint ipEnd = new IPEndPoint(IPAddress.Any, Port);

            mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            mSocket.EnableBroadcast = true;
           
            mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
            // Set before Bind, as address reuse must be, so another socket can bind the same port.
            mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            mSocket.Bind(ipEnd);
            
            // Placeholder that ReceiveFrom replaces with each datagram's sender.
            EndPoint epSender = new IPEndPoint(IPAddress.Any, 0);

            while (IsListening)
            {
                try
                {
                    // A new array per datagram lets handlers keep it; ReceiveFrom's byte count is
                    // not kept, so handlers get the full buffer, zero past the datagram's end.
                    byte[] buffer = new byte[mRecieveBuffer];

                    mSocket.ReceiveFrom(buffer, ref epSender);

                    if (OnRecievedData != null)
                    {
                        OnRecievedData(buffer, epSender);
                    }
                }
                catch (ThreadAbortException ex)
                {
                    // Clears the flag so the loop ends after an abort.
                    IsListening = false;
                }
                catch (SocketException ex)
                {

                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                }
            }
        }



        private void StartListening()
        {
            // A running listen thread is stopped before a new one replaces it.
            if (mListenThread != null)
            {
                StopListening();
            }
            mListenThread = new Thread(new ParameterizedThreadStart(TrdRecieveDataFunc));
            mListenThread.Start();
        }

        private void StopListening()
        {
            IsListening = false;
            try
            { 
                if (mListenThread != null)
                {
                    if (mListenThread.IsAlive == true)
                    {
                        mListenThread.Abort();
                    }
                }
            }catch(Exception eee)
            {
            }finally{
                // Cleared even if Abort throws.
                mListenThread = null;
            }
        }








    }
}
