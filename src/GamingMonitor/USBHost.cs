/*
 * Listens on a local named pipe for messages from a detection service and hands each one to
 * MonitorCtrlUnit's profile check. NamedPipeClient is one shared instance. Its background thread
 * polls for the service every five seconds, connects, and then reads one message every 800 ms
 * while ChangeStatus has set it Running. StreamString frames each message as a two-byte big-endian
 * length followed by that many bytes of UTF-16 text. It raises OnDisconnect when a read or write
 * fails, and NamedPipeClient passes that event on.
 */
namespace GamingMonitor
{
    using System;
    using System.Threading;
    using System.IO.Pipes;
    using UC_Dynamic;

    public class NamedPipeClient
    {
        private System.IO.Pipes.NamedPipeClientStream pipeClient;
        private StreamString clientStream;
        private Thread pipeThread;
        private State CurState;
        private string receiveString;
        private MonitorCtrlUnit monitorCtrlUnit;
        private bool IsTrdRunning = true;
        private object LockObj = new object();
        private object LockStateObj = new object();

        private static NamedPipeClient instance;
        public event EventHandler OnDisconnect;
        public event EventHandler OnReceiveMessage;
         
        public static NamedPipeClient GetInstance()
        {
            if (instance == null)
            {
                instance = new NamedPipeClient();
            }
            return instance;
        }
        
        /// <summary>
        /// The MonitorCtrlUnit instance is fetched once here and used for every received message.
        /// </summary>
        private NamedPipeClient()
        {
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
        }

        public void Start()
        {
            try
            {
                pipeThread = new Thread(new ThreadStart(Run));
                pipeThread.IsBackground = true;
                pipeThread.Start();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clearing the flag lets Run leave its loops at the next check. The abort is for a thread
        /// that does not reach that check, and Run's finally disposes the pipe.
        /// </summary>
        public void Close()
        {
            IsTrdRunning = false;

            if (pipeThread != null && pipeThread.IsAlive)
            {
                try
                {
                    pipeThread.Abort();
                }
                catch (Exception)
                {
                }
                finally
                {
                    pipeThread = null;
                }
            }
        }

        public void ChangeStatus(bool isRunning)
        {
            lock (LockStateObj)
            {
                if (isRunning)
                {
                    CurState = State.Running;
                }
                else
                {
                    CurState = State.Idle;
                }
            }
        }

        private void Run()
        {
            try
            {
                // A pipe that the detection service closes is dropped, and the client waits for
                // the service and connects again.
                while (IsTrdRunning)
                {
                    while (true)
                    {
                        if (GamingMonitor.Message.MsgSender.FindDetector())
                        {
                            break;
                        }

                        Thread.Sleep(5000); // wait for 5s and retry conneting namepipe server
                    } // end of while (true)

                    pipeClient = new NamedPipeClientStream(".", "msidcgamingmonitorpipe", PipeDirection.InOut);
                    // Connect with no timeout waits until the server accepts the connection.
                    pipeClient.Connect();

                    clientStream = new StreamString(pipeClient);
                    clientStream.OnDisconnect += new EventHandler(clientStream_OnDisconnect);

                    while (IsTrdRunning)
                    {
                        // While the state is Idle, this loop only sleeps, so no message is read
                        // and the pipe stays open.
                        Thread.Sleep(800);

                        if (CurState == State.Running)
                        {
                            // After the pipe breaks, ReadString returns "Connect lost"; that text is
                            // not passed on, and the client connects again.
                            string receivedMessage = clientStream.ReadString();

                            if (!pipeClient.IsConnected)
                            {
                                break;
                            }

                            if (OnReceiveMessage != null)
                            {
                                // Subscribers receive the message text as sender and null event
                                // args.
                                OnReceiveMessage(receivedMessage, null);
                            }

                            monitorCtrlUnit.CheckAppNameInProfile(receivedMessage);
                        }
                    }

                    pipeClient.Dispose();
                }
            }
            catch (System.ObjectDisposedException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                if (pipeClient != null)
                {
                    pipeClient.Dispose();
                }
            }
        }

        private void clientStream_OnDisconnect(object sender, EventArgs e)
        {
            if (OnDisconnect != null)
            {
                OnDisconnect(null, null);
            }
        }

        private enum State
        {
            Running
            , Idle
        }
    }

    public class StreamString
    {
        private System.IO.Stream ioStream;
        private System.Text.UnicodeEncoding streamEncoding;

        public event EventHandler OnDisconnect;
        public StreamString(System.IO.Stream ioStream)
        {
            try
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads a two-byte big-endian length and then the payload: bytes 0x01 0x2C mean 300 bytes,
        /// or 150 UTF-16 characters. At end of stream ReadByte returns -1, so the length becomes
        /// -257 and creating the buffer throws. The catch then raises OnDisconnect and returns
        /// "Connect lost".
        /// </summary>
        public string ReadString()
        {
            try
            {
                int len = 0;

                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                ioStream.Read(inBuffer, 0, len);

                if (len >= 0 && inBuffer != null)
                {
                    return streamEncoding.GetString(inBuffer);
                }

                return string.Empty;
            }
            catch
            {
                if (OnDisconnect != null)
                {
                    OnDisconnect(null, null);
                }

                return "Connect lost";
            }
        }

        /// <summary>
        /// Writes the same framing, so 300 bytes are sent as 0x01, 0x2C and then the bytes. A
        /// payload over 65535 bytes is cut to 65535. The result is the full encoded length plus the
        /// two header bytes, or 0 after a failure that raised OnDisconnect.
        /// </summary>
        public int WriteString(string outString)
        {
            try
            {
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                ioStream.Flush();

                return outBuffer.Length + 2;
            }
            catch
            {
                if (OnDisconnect != null)
                {
                    OnDisconnect(null, null);
                }

                return 0;
            }
        }

        /// <summary>
        /// Disposes the wrapped stream, which in this code is the pipe.
        /// </summary>
        public void close()
        {
            ioStream.Dispose();
        }
    }
}
