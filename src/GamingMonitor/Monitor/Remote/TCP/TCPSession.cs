/*
 * Serves one accepted TcpClient. start() runs a thread that takes the client's NetworkStream,
 * reads it in chunks of up to 8192 bytes and raises OnDataReceived for each chunk. When that loop
 * ends, the thread disposes the stream, closes the client and raises OnDisconnected. Write sends
 * on the same stream under a lock, and Close disposes stream and client before aborting the
 * thread.
 */
using System;


using System.Net.Sockets;
using System.Threading;
namespace GamingMonitor.Monitor.Remote.TCP
{
    class TCPSession
    {

        public delegate void dlg_DataReceived(byte[] data, int datasize);
        public event dlg_DataReceived OnDataReceived;

        public delegate void dlg_Disconnected(TCPSession session);
        public event dlg_Disconnected OnDisconnected;
        private readonly object LockObj = new object();
        public TcpClient tcpClient;
        /// <summary>
        /// Set only by the read thread, so Write returns false until start() has run and that
        /// thread has reached GetStream.
        /// </summary>
        public NetworkStream clientStream;
        private Thread clientThread = null;

        private bool IsRunning = true;

        private static int bufferSize = 8192;

        public TCPSession(TcpClient client)
        {
            this.tcpClient = client;
        }

        public void start() {

            if (tcpClient != null) {
                clientThread = new Thread(new ParameterizedThreadStart(TrdClientRun));
                clientThread.Start(tcpClient);
            }
        }

        public bool Write(byte[] data, int offset, int size, string msg)
        {
            if (this.clientStream == null)
            {
                return false;
            }

            try
            {
                // Serializes concurrent writers so their bytes do not interleave on the stream;
                // the read thread does not take this lock.
                lock (LockObj)
                {
                    this.clientStream.Write(data, offset, size);
                }

          
                return true;
            }
            catch (ObjectDisposedException ex)
            {
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Disposing the stream first makes a Read blocked in the read thread fail; that leaves
        /// bytesRead at 0, the loop breaks and its finally block raises OnDisconnected.
        /// </summary>
        public void Close() {

            IsRunning = false;

            if (this.clientStream != null) {
                try {
                    this.clientStream.Dispose();
                }
                catch (Exception ex) {

                }
            }

            if (this.tcpClient != null) {
                try {
                    this.tcpClient.Close();
                }
                catch (Exception ex) {

                }
            }

            CloseThread();
        }

        // 執行緒
        // 使用 ParameterizedThreadStart(Object)。
        private void TrdClientRun(object client)
        {
            try
            {
                TcpClient tcpClient = (TcpClient)client;

                this.clientStream = tcpClient.GetStream();

                // One buffer is reused for every read: handlers run on this thread before the next
                // Read, but must copy the bytes if they keep them after returning.
                byte[] buffer = new byte[bufferSize];

                while (IsRunning)
                {
                    // Stays 0 when Read throws, so a failed read ends the session just as the peer
                    // closing it does.
                    int bytesRead = 0;

                    try
                    {
                        bytesRead = clientStream.Read(buffer, 0, bufferSize);  //會有 Block 的Warnning
                    }

                    catch (ObjectDisposedException ex)
                    {

                    }
                    catch (Exception ex) {
					}


                    if (bytesRead <= 0)   // 對方已經斷線，中斷這個 Thread
                    {
                        Console.WriteLine("");
                        break;
                    }

                    ReportDataReceived(buffer, bytesRead);
                   
                }
            }

            catch (ThreadAbortException ex)
            {
                // 被 Abort，正常離開
            }
            catch (SocketException ex)
            {
            }
            catch (Exception ex)
            {
            }
            finally
            {

                // The tcpClient closed below is the field, since the local of that name is scoped
                // to the try block.
                if (this.clientStream != null) this.clientStream.Dispose();

                //關閉連線
                tcpClient.Close();

                ReportDisconnected();
            }
        }

        private void CloseThread() {
            IsRunning = false;

            if (clientThread != null) {
                if (clientThread.IsAlive)
                {
                    try
                    {
                        // Reached only if the thread is still alive after Close has disposed the
                        // stream and closed the client.
                        clientThread.Abort();
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
						Console.WriteLine("TCP Session Thread Stop");

                        clientThread = null;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the read thread with the shared buffer; only the first datasize bytes come from
        /// this read.
        /// </summary>
        private void ReportDataReceived(byte [] data, int datasize)
        {
            if (OnDataReceived != null) {
                OnDataReceived(data, datasize);
            }
        }

        private void ReportDisconnected() {
            if (OnDisconnected != null) {
                OnDisconnected(this);
            }
        }





    }
}
