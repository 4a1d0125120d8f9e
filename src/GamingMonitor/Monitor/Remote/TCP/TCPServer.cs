/*
 * Accepts TCP clients on port 45010 across all local addresses on a background thread, wraps each
 * one in a TCPSession and raises OnConnected with it. The session is handed out unstarted, so its
 * reading begins only when its start() is called. Each session's disconnect comes back through
 * ReportDisconnected and is raised again as OnDisconnected. Start launches the accept thread, and
 * Close stops the listener, clears the loop flag and aborts that thread.
 */
using System;

using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GamingMonitor.Monitor.Remote.TCP
{
    class TCPServer
    {
        public delegate void dlg_Connected(TCPSession session);
        public event dlg_Connected OnConnected;

        public delegate void dlg_Disconnected(TCPSession session);
        public event dlg_Disconnected OnDisconnected;

        private TcpListener tcpListener = null;
        private Thread listenThread = null;

        private bool IsListening = true;
        private readonly object LockObj = new object();

        /// <summary>
        /// Only read in the constructor, so changing it afterwards does not move the listener.
        /// </summary>
        private int Port = 45010;

        private bool isConnected = false;


        public TCPServer()
        {
            tcpListener = new TcpListener(IPAddress.Any, Port);
            // Created here but not started; a Thread can be started only once, so Start works once
            // per instance.
            listenThread = new Thread(new ThreadStart(TrdListen));

        }

        public void Start() {

            listenThread.Start();
        }

        public void Close() {

            StopListener();
            CloseListenThread();
        }

        private void TrdListen() {

            try {
                tcpListener.Start();

                while (IsListening) {
                    try {
                        TcpClient client = tcpListener.AcceptTcpClient();  //這是阻塞函數
                        TCPSession clientHandle = new TCPSession(client);
                        // Subscribed before the session is handed to OnConnected, so a disconnect
                        // raised at any point afterwards reaches this server.
                        clientHandle.OnDisconnected += new TCPSession.dlg_Disconnected(ReportDisconnected);

                        if (OnConnected != null)
                        {
                             OnConnected(clientHandle);
                        }
                    }
                    catch (ThreadAbortException ex)
                    {

                    }
                    catch (SocketException ex) {

                    }
                    catch (Exception ex) {

                    }
                }

            }catch(Exception ex) {

            }
        }

        private void StopListener() {
            try {
                if (tcpListener != null) {
                    tcpListener.Stop();
                }
            }catch(Exception ex) {
            }
        }

        private void CloseListenThread()
        {
            // Cleared before the abort so the accept loop has no reason to go round again.
            IsListening = false;
            if (listenThread != null)
            {
                if (listenThread.IsAlive)
                {
                    try
                    {
                        listenThread.Abort();
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        Console.WriteLine("TCP Server Thread Stop");
                        listenThread = null;
                    }
                }
            }
        }

        private void ReportDisconnected(TCPSession session)
        {
            if (OnDisconnected != null) {
                isConnected = false;
                OnDisconnected(session);
            }
        }

       



    }
}
