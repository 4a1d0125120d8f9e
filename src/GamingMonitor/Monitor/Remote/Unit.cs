/*
 * Serves remote control of the monitor over the network through one shared instance: a UDP client
 * answers discovery broadcasts with the app and UART versions, model, user name and pin code, and
 * a TCP server accepts one session and is then closed, so one client is served at a time. Each TCP
 * read is copied into a queue; a queue thread parses one item into Package and wakes a receive
 * thread, which reads the parsed fields back from Package, replies, runs pin-code pairing and
 * raises OnRemote. The queue thread waits for the receive thread to finish before parsing the next
 * item, so Package holds one message at a time. A ten-second timer probes the client and restarts
 * all networking if no alive reply comes. Init must run before Start, and
 * SetSystemStatus(InitDone) must be called before incoming messages are acted on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;

namespace GamingMonitor.Monitor.Remote
{
    /// <summary>
    /// Holds the state of the current remote session; its fields are shared by the dispatcher
    /// timer, the receive and queue threads, pin-code tasks and the socket callbacks.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Created on the first GetInstance call and kept for the life of the process.
        /// </summary>
        private static Unit instance = null;
        /// <summary>
        /// Created by InitUnit and set to null by Stop and UDPClose; answers discovery requests.
        /// </summary>
        private GamingMonitor.Monitor.Remote.UDP.UDPClient udpClient;
        /// <summary>
        /// Closed as soon as a client connects and recreated only when Stop and Start run after
        /// that session ends.
        /// </summary>
        private GamingMonitor.Monitor.Remote.TCP.TCPServer tcpServer;
        /// <summary>
        /// Assigned only in tcpServer_OnConnected; every reply goes through it, so sends made
        /// before a client connects throw and are caught by the sender's handler.
        /// </summary>
        private GamingMonitor.Monitor.Remote.TCP.TCPSession tcpSession;
        /// <summary>
        /// Sent as the device-name field of every outgoing message.
        /// </summary>
        private string currentUserName = Environment.UserName;
        /// <summary>
        /// Set when a paired client connects or a pin code is accepted, and cleared on disconnect;
        /// the pairing task sends no reply when it is already set.
        /// </summary>
        private bool isTCPConnected = false;
        private string LEDtype = string.Empty;
        /// <summary>
        /// Raised by alive-type messages from a paired device and read by the probe task between
        /// probes, which then resets it so each round needs new evidence.
        /// </summary>
        private bool checkLEDAlive = false;
        /// <summary>
        /// Gates both the UDP and TCP handlers and the receive thread; while false, incoming data
        /// is dropped.
        /// </summary>
        private bool isCanBeRemoted = true;
        public static bool allColorEnable = false;
        /// <summary>
        /// Field initializers run on the thread making the first GetInstance call, so Tick is
        /// raised on that thread's dispatcher.
        /// </summary>
        private DispatcherTimer DetectClientTimer = new DispatcherTimer();

        /// <summary>
        /// Loop flags for the receive and queue threads; they are checked only between iterations.
        /// </summary>
        private bool isReceiveRunning = true;
        private Thread TCPReceiveThread;
        /// <summary>
        /// Handshake between the queue thread and the receive thread: the queue thread parses one
        /// message, sets receiveResetEvent and waits on receiveDoneEvent, which the receive thread
        /// sets when it has handled that message.
        /// </summary>
        private AutoResetEvent receiveResetEvent = new AutoResetEvent(false);
        private AutoResetEvent receiveDoneEvent = new AutoResetEvent(false);
        private Package package;
        /// <summary>
        /// Serializes ChangeWriteStatus and ClearWriteStatus, including the Run_Write call made
        /// while the lock is held.
        /// </summary>
        private object writeLockObj = new object();
        private bool isWriteRunning = true;
        private Thread TCPWriteThread;
        /// <summary>
        /// Pending write values stored by ChangeWriteStatus and reset after each Run_Write.
        /// </summary>
        private Package.ConnectType curConnectType = Package.ConnectType.None;
        private MonitorControlLibrary.CommandType curCommandType = (MonitorControlLibrary.CommandType)0;
        private string curCommandValue = string.Empty;
        private object checkCmdObj = new object();
        private bool needCheckCmd = false;
        private MonitorCtrlUnit monitorCtrlUnit;
        /// <summary>
        /// Set to Check when a paired client sends a check command; Run_Write sends only while it
        /// is Check and then resets it, so one check command permits one outbound write.
        /// </summary>
        private RemoteStatus status = RemoteStatus.None;
        private DeviceCoordinator deviceCoordinator;
        /// <summary>
        /// Signalled by ChangePinCodeStatus to release the pairing task waiting for the user's
        /// decision; pincodeAccepted carries that decision.
        /// </summary>
        private AutoResetEvent pincodeResetEvent = new AutoResetEvent(false);
        private object pincodeLock = new object();
        private bool pincodeAccepted = false;
        private bool isQueueThreadRunning = true;
        private Thread WriteQueueThread;
        private Thread ReceiveQueueThread;
        private Queue<byte[]> writeQueue;
        /// <summary>
        /// Filled by the session data callback and drained only by the queue thread.
        /// </summary>
        private Queue<byte[]> receiveQueue;
        private object writequeuelock = new object();
        private object receivequeuelock = new object();
        private object sysStatusObj = new object();
        /// <summary>
        /// Starts as OnStartUp; both receive handlers return at once until
        /// SetSystemStatus(InitDone) is called.
        /// </summary>
        private SystemStatus sysStatus = SystemStatus.OnStartUp;
        private ProfileConvert profileConvert;
        private bool DCInstalled = false;
        /// <summary>
        /// Counts sends made by Run_Write in the current session; reset when a client connects and
        /// only written to the console.
        /// </summary>
        private int writeCount = 0;

        public enum RemoteStatus
        {
            None = 0,
            Send = 1,
            Check = 2,
        }

        public enum SystemStatus
        {
            InitDone = 0,
            OnStartUp = 1,
        }

        /// <summary>
        /// Cmd and value are the command type and value parsed by Package, converted with
        /// Convert.ToInt32.
        /// </summary>
        public delegate void Remote_OnRemote(int Cmd, int value);

        /// <summary>
        /// Raised on the receive thread, not the UI thread, for remote and check commands from a
        /// paired device.
        /// </summary>
        public event Remote_OnRemote OnRemote;

        /// <summary>
        /// Raised from a task with the new pin code as sender and null arguments; the pairing task
        /// then blocks until ChangePinCodeStatus is called.
        /// </summary>
        public event EventHandler ShowPinCodeEvent;

        /// <summary>
        /// Raised with null sender and arguments before a new pin code is shown, when a session
        /// ends and when the alive probe times out.
        /// </summary>
        public event EventHandler ClosePinCodeEvent;

        /// <summary>
        /// The first call also creates the DispatcherTimer, binding it to the calling thread's
        /// dispatcher; Init must still be called afterwards.
        /// </summary>
        public static Unit GetInstance()
        {
            if (instance == null)
            {
                instance = new Unit();
            }

            return instance;
        }

        /// <summary>
        /// Loads the paired list, prepares the receive queue and timer, and starts the receive and
        /// queue threads; Start needs everything set here, because the handlers use package,
        /// deviceCoordinator, profileConvert and receiveQueue.
        /// </summary>
        public void Init()
        {
            package = Package.GetInstance();
            package.LoadPairedList();
            // Must exist before the queue thread starts, since Run_Queue reads its Count on every
            // pass.
            receiveQueue = new Queue<byte[]>();
            this.LEDtype = CheckLEDType();
            // The timer is configured here but started only when a TCP session connects.
            DetectClientTimer.Interval = TimeSpan.FromSeconds(10);
            DetectClientTimer.Tick += DetectClientTimer_Tick;          
            isReceiveRunning = true;
            TCPReceiveThread = new Thread(Run_Receive);
            // Background threads, so neither keeps the process alive at exit.
            TCPReceiveThread.IsBackground = true;
            TCPReceiveThread.Start();
            isWriteRunning = true;          
            isQueueThreadRunning = true;
            ReceiveQueueThread = new Thread(Run_Queue);
            ReceiveQueueThread.IsBackground = true;
            ReceiveQueueThread.Start();
            deviceCoordinator = DeviceCoordinator.GetInstance();
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            profileConvert = ProfileConvert.GetInstance();
            profileConvert.Init();           
        }

        private void LEDReceiver_OnCommandDone(object sender, EventArgs e)
        {
        }

        private void LEDReceiver_OnSwitch(object sender, EventArgs e)
        {
        }

        private void LEDReceiver_OnRelease(object sender, EventArgs e)
        {
        }

        private void LEDReceiver_OnInitialize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ends the receive and queue threads; clearing the loop flags alone would not end the
        /// receive thread while it blocks on receiveResetEvent, so both threads are also aborted.
        /// Exceptions are swallowed and both thread fields are cleared.
        /// </summary>
        public void Close()
        {
            isReceiveRunning = false;
            isQueueThreadRunning = false;
            try
            {
                // Once disposed, ChangePinCodeStatus and any pairing task still waiting on this
                // event can no longer use it, so Close belongs at shutdown.
                pincodeResetEvent.Dispose();
                if (TCPReceiveThread != null && TCPReceiveThread.IsAlive)
                {  
                     TCPReceiveThread.Abort();
                }
                if (ReceiveQueueThread != null && ReceiveQueueThread.IsAlive)
                {
                    ReceiveQueueThread.Abort();
                }
            }
            catch
            {
            }
            finally
            {
                TCPReceiveThread = null;
                ReceiveQueueThread = null;
            }
        }

        /// <summary>
        /// DCInstalled becomes true when an executable exists under a folder read from the
        /// registry, or failing that when a second registry path is non-empty; otherwise false.
        /// </summary>
        private void CheckDCStatus()
        {
            if (!File.Exists(GamingMonitor.Helper.RegistryUnit.GetDragonCenterPath() + @"\Mystic_Light\LEDKeeper2.exe"))
            {
                if (string.IsNullOrEmpty(GamingMonitor.Helper.RegistryUnit.GetMysticLight3Path()))
                {
                    DCInstalled = false;
                }
                else
                {
                    DCInstalled = true;
                }
            }
            else
            {
                DCInstalled = true;
            }
        }

        /// <summary>
        /// Records the user's decision and releases one pairing wait; an AutoResetEvent stays set
        /// until one waiter consumes it, so a call made with no task waiting releases the next wait
        /// at once.
        /// </summary>
        public void ChangePinCodeStatus(bool accepted)
        {
            lock (pincodeLock)
            {
                pincodeAccepted = accepted;
                pincodeResetEvent.Set();
            }
        }

        /// <summary>
        /// Resets only the decision flag; it runs after the pairing reply so the next pairing
        /// starts from a rejection.
        /// </summary>
        private void ClearPinCodeStatus()
        {
            lock (pincodeLock)
            {
                pincodeAccepted = false;
            }
        }

        /// <summary>
        /// Fires after ten seconds without client activity, since every handled message restarts
        /// the timer. It stops the timer and runs a task that sends up to three ServerAliveCheck
        /// probes, ten seconds apart, carrying the current profile data. The flag is checked right
        /// after each send, so a reply to the probe sent at 0 s is first seen after the probe at 10
        /// s; if none is seen by the last check, the task sleeps once more and then restarts
        /// networking, about 30 s after the first probe. Exceptions, such as having no session, end
        /// the task silently.
        /// </summary>
        private void DetectClientTimer_Tick(object sender, EventArgs e)
        {
            DetectClientTimer.Stop();

            Task t = new Task(() =>
            {
                try
                {
                    for (int i = 0; i < 3; i++)
                    {
                        GetColorBarIndex();
                        GetColorData();
                        // Profile data for the current model, converted to the model type
                        // ProfileConvert expects, is the probe's payload.
                        string colorData = profileConvert.GetStandardUserData((MonitorControlLibrary.MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel());                        
                        byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                            package.GetCurrentUARTVersion().ToString(),
                            deviceCoordinator.GetCurrentModel().ToString(),
                            currentUserName,
                            package.CurPinCode,
                            ((int)Package.ConnectType.ServerAliveCheck).ToString(),
                            "@FF",
                            colorData
                            );
                        // The last argument repeats the connect type already placed in the
                        // message.
                        tcpSession.Write(cData, 0, cData.Length, ((int)Package.ConnectType.ServerAliveCheck).ToString());

                        if (checkLEDAlive)
                        {
                            Console.WriteLine("Stop Alive");
                            break;
                        }
                        else
                        { 
                            Thread.Sleep(10000);
                        }
                    }

                    if (!checkLEDAlive)
                    { 
                        // Restarts UDP and TCP listening so a new client can connect.
                        TimeoutDisconnect();
                    }

                    checkLEDAlive = false;
                }
                catch
                { 
                    
                }
            });

            t.Start();
        }

        /// <summary>
        /// Sets whether remote commands are accepted before starting the listeners; Start() without
        /// an argument keeps the current setting.
        /// </summary>
        public void Start(bool isRemote)
        {
            isCanBeRemoted = isRemote;
            InitUnit();
        }

        /// <summary>
        /// Creates and starts the UDP client and TCP server on a new thread, so the call returns
        /// before the listeners are up. If either throws, everything created so far is stopped and
        /// set to null, leaving the unit with no listeners.
        /// </summary>
        private void InitUnit()
        {
            Thread initThread = new Thread(() =>
            {
                try
                {
                    udpClient = new GamingMonitor.Monitor.Remote.UDP.UDPClient();
                    udpClient.OnRecievedData += udpClient_OnRecievedData;
                    udpClient.Start();

                    tcpServer = new GamingMonitor.Monitor.Remote.TCP.TCPServer();
                    tcpServer.OnConnected += tcpServer_OnConnected;
                    tcpServer.OnDisconnected += tcpServer_OnDisconnected;
                    tcpServer.Start();
                }
                catch (Exception)
                {
                    if (udpClient != null)
                    {
                        udpClient.Stop();
                        udpClient = null;
                    }
                    if (tcpSession != null)
                    {
                        Console.WriteLine("Start Exception tcpSession");
                        tcpSession.Close();
                        tcpSession = null;
                    }
                    if (tcpServer != null)
                    {
                        Console.WriteLine("Start Exception tcpServer");
                        tcpServer.Close();
                        tcpServer = null;
                    }
                }
            });
            initThread.Start();
        }

        public void Start()
        {
            InitUnit();
        }

        /// <summary>
        /// Closes the session, server and UDP client in that order, clears the connected flag, and
        /// sets all three fields to null even if a close throws.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (tcpSession != null)
                {
                    Console.WriteLine("Stop Exception tcpSession");
                    // Unsubscribing first means a disconnect event raised while closing no longer
                    // reaches tcpSession_OnDisconnected, which itself calls Stop and Start.
                    tcpSession.OnDataReceived -= tcpSession_OnDataReceived;
                    tcpSession.OnDisconnected -= tcpSession_OnDisconnected;
                    tcpSession.Close();
                }
                if (tcpServer != null)
                {
                    Console.WriteLine("Stop Exception tcpServer");
                    tcpServer.OnConnected -= tcpServer_OnConnected;
                    tcpServer.OnDisconnected -= tcpServer_OnDisconnected;
                    tcpServer.Close();
                }
                if (udpClient != null)
                {
                    udpClient.OnRecievedData -= udpClient_OnRecievedData;
                    udpClient.Stop();
                }
                isTCPConnected = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                udpClient = null;
                tcpServer = null;
                tcpSession = null;
            }
        }

        /// <summary>
        /// Creates and starts a listener only if none exists; if Start throws, the listener is
        /// closed and set to null.
        /// </summary>
        private void StartTCPServer()
        {
            try
            {
                if (tcpServer == null)
                {
                    tcpServer = new GamingMonitor.Monitor.Remote.TCP.TCPServer();
                    tcpServer.OnConnected += tcpServer_OnConnected;
                    tcpServer.OnDisconnected += tcpServer_OnDisconnected;
                    tcpServer.Start();
                }
            }
            catch
            {
                if (tcpServer != null)
                {
                    tcpServer.Close();
                    tcpServer = null;
                }
            }
        }

        /// <summary>
        /// Unhooks and closes the listener; the field is cleared even if Close throws.
        /// </summary>
        private void StopTCPServer()
        {
            try
            {
                if (tcpServer != null)
                {
                    tcpServer.OnConnected -= tcpServer_OnConnected;
                    tcpServer.OnDisconnected -= tcpServer_OnDisconnected;
                    tcpServer.Close();
                }
            }
            catch
            { 
            
            }
            finally
            {
                tcpServer = null;
            }
        }

        public void EnableRemote()
        {
            isCanBeRemoted = true;
        }

        public void DisableRemote()
        {
        }

        /// <summary>
        /// InitDone lets both receive handlers process data; OnStartUp makes them drop it.
        /// </summary>
        public void SetSystemStatus(SystemStatus status)
        {
            lock (sysStatusObj)
            {
                sysStatus = status;
            }
        }

        /// <summary>
        /// Stores the pending write and sends it at once while holding writeLockObj, so concurrent
        /// callers send one at a time; the send happens only after a client check command has set
        /// the status to Check.
        /// </summary>
        public void ChangeWriteStatus(Package.ConnectType connect, MonitorControlLibrary.CommandType command, string value)
        {
            lock (writeLockObj)
            {
                curConnectType = connect;
                curCommandType = command;                
                curCommandValue = value;
                Run_Write();
            }
        }

        /// <summary>
        /// Called from Run_Write while ChangeWriteStatus already holds writeLockObj; Monitor locks
        /// are re-entrant on one thread, so this does not block.
        /// </summary>
        private void ClearWriteStatus()
        {
            lock (writeLockObj)
            {
                curConnectType = Package.ConnectType.None;
                curCommandType = (MonitorControlLibrary.CommandType)0;
                curCommandValue = string.Empty;
            }
        }

        /// <summary>
        /// Clears the connection and alive flags; the session fields are left as they are.
        /// </summary>
        private void tcpServer_OnDisconnected(GamingMonitor.Monitor.Remote.TCP.TCPSession session)
        {
            isTCPConnected = false;
            checkLEDAlive = false;
        }

        /// <summary>
        /// Adopts the accepted session, hooks its events, starts it and arms the alive timer. The
        /// listener is then closed so no second client can connect while this session runs, and the
        /// per-session write counter is reset.
        /// </summary>
        private void tcpServer_OnConnected(GamingMonitor.Monitor.Remote.TCP.TCPSession session)
        {
            tcpSession = session;
            tcpSession.OnDataReceived += tcpSession_OnDataReceived;
            tcpSession.OnDisconnected += tcpSession_OnDisconnected;
            session.start();
            DetectClientTimer.Start();
            StopTCPServer();
            writeCount = 0;
        }

        /// <summary>
        /// Closes any pin-code prompt through the event and by closing a window named "Pincode",
        /// marks the link down, closes the session and restarts UDP and TCP listening for the next
        /// client. Exceptions are swallowed.
        /// </summary>
        private void tcpSession_OnDisconnected(GamingMonitor.Monitor.Remote.TCP.TCPSession session)
        {
            try
            {
                if (ClosePinCodeEvent != null)
                {
                    ClosePinCodeEvent(null, null);
                }
                Message.MsgSender.CheckWindowExistToClose("Pincode");
                isTCPConnected = false;
                Console.WriteLine("tcpSession_OnDisconnected Close");
                session.Close();
                session = null;
                Stop();
                Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Drops everything while remote control is off or during startup. Alive acknowledgements
        /// are handled here directly and never queued; messages of type None are dropped; every
        /// other message is copied and queued for the queue thread.
        /// </summary>
        private void tcpSession_OnDataReceived(byte[] data, int datasize)
        {
            if (isCanBeRemoted)
            {
                if (sysStatus == SystemStatus.OnStartUp)
                {
                    return;
                }

                // Only the connect type is taken here; the full message is parsed later on the
                // queue thread by AnalysisMessage_TCP.
                Package.ConnectType connectType = (Package.ConnectType)package.AnalysisCommandType_TCP(data);

                if (connectType == Package.ConnectType.ClientAliveAck)
                {
                    // Stopping and starting restarts the full ten-second interval.
                    DetectClientTimer.Stop();
                    DetectClientTimer.Start();
                    // The flag is set only for a paired device, so an unpaired client's
                    // acknowledgement still lets the probe task time out.
                    if (package.CheckDevicePaired())
                    {
                        checkLEDAlive = true;
                    }
                    return;
                }

                if (connectType == Package.ConnectType.None)
                {
                    return;
                }
                // The session reads into one shared buffer, so only this read's bytes are queued.
                byte[] received = new byte[datasize];
                Array.Copy(data, received, datasize);
                AddReceiveData(received);
            }
        }

        /// <summary>
        /// Answers discovery only while no connected session exists, so a second client searching
        /// during a session gets no reply.
        /// </summary>
        private void udpClient_OnRecievedData(byte[] data, EndPoint remoteEndpoint)
        {
            if (isCanBeRemoted)
            {
                if (sysStatus == SystemStatus.OnStartUp)
                {
                    return;
                }

                Package.ConnectType connectType = (Package.ConnectType)package.AnalysisMessage_UDP(data);

                // The reply goes to the sender's IP address on the fixed port 45210, not the port
                // the request came from; the cast assumes an IPv4 or IPv6 endpoint.
                IPEndPoint remoteInfo = new IPEndPoint(IPAddress.Parse(((IPEndPoint)remoteEndpoint).Address.ToString()), 45210);

                if (connectType == Package.ConnectType.ClientSearch)
                {
                    if (tcpSession == null || !tcpSession.tcpClient.Connected)
                    {
                        // The reply carries the current pin code and the ClientResponse connect
                        // type.
                        byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                        package.GetCurrentUARTVersion().ToString(),
                        deviceCoordinator.GetCurrentModel().ToString(),
                        currentUserName,
                        package.CurPinCode,
                        ((int)Package.ConnectType.ClientResponse).ToString(),
                        "53",
                        "@FF"
                        );
                        udpClient.Send(cData, remoteInfo);
                    }
                }
            }
        }

        private void SwitchLEDMode(int mode)
        {
        }

        private string CheckLEDType()
        {
            return string.Empty;
        }

        private string GetColorData()
        {
            return string.Empty;
        }

        /// <summary>
        /// Always returns 0: current starts at 1, is divided by 10 to 0.1, and the int cast
        /// truncates it to 0.
        /// </summary>
        private int GetColorBarIndex()
        {
            try
            {
                double current = 1;
                if (current > 0)
                {
                    current /= 10;
                }
                return (int)current;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs on the probe task's thread: closes any pin-code prompt, then stops and restarts
        /// networking while keeping the current remote setting.
        /// </summary>
        private void TimeoutDisconnect()
        {            
            try
            {
                if (ClosePinCodeEvent != null)
                {
                    ClosePinCodeEvent(null, null);
                }
                Message.MsgSender.CheckWindowExistToClose("Pincode");
                Stop();
                Start(isCanBeRemoted);
            }
            catch  
            {                 
            }
        }

        private void GetCurProfile()
        { 
        }

        /// <summary>
        /// Check allows the next Run_Write to send; Run_Write resets it to None after sending.
        /// </summary>
        public void ChangeCheckStatus(RemoteStatus _status)
        {
            lock (checkCmdObj)
            {
                status = _status;
            }
        }

        private void ClearCheckStatus()
        {
            lock (checkCmdObj)
            {
                status = RemoteStatus.None;
            }
        }

        /// <summary>
        /// OSD Unity 格式：[appver][uartver][model][devicename][pincode][Connect Type][command type][color value]
        /// </summary>
        /// <param name="AppVersion"> [appver]</param>
        /// <param name="UARTVersion"> [uartver]</param>
        /// <param name="Model"> [model]</param>
        /// <param name="DeviceName"> [devicename]</param>
        /// <param name="PinCode"> [pincode]</param>
        /// <param name="ConnectType"> [Connect Type]</param>
        /// <param name="CmdType"> [command type]</param>
        /// <param name="CmdValue"> [color value]</param>
        /// <returns></returns>
        private byte[] SendFormat(string AppVersion, string UARTVersion, string Model, string DeviceName, string PinCode, string ConnectType, string CmdType, string CmdValue)
        {
            //"\n" 為分隔線，不可任意更改！

            //[appver][uartver][model][devicename][pincode][Connect Type][command type][color value]
            return Encoding.UTF8.GetBytes(
                AppVersion + "\n" +
                UARTVersion + "\n" +
                Model + "\n" +
                DeviceName + "\n" +
                PinCode + "\n" +
                ConnectType + "\n" +
                CmdType + "\n" +
                CmdValue
                );

        }

        /// <summary>
        /// Unhooks and stops the UDP client; the field is cleared even if Stop throws.
        /// </summary>
        private void UDPClose()
        {
            try
            {
                if (udpClient != null)
                {
                    udpClient.OnRecievedData -= udpClient_OnRecievedData;
                    udpClient.Stop();
                }
            }
            catch
            {

            }
            finally
            {
                udpClient = null;
            }
        }

        /// <summary>
        /// Builds the connect type and command type as decimal strings, so a command type whose
        /// value is 12 is sent as "12". The stored value is replaced by the current model's profile
        /// data before sending. A message goes out only while status is Check; the status is then
        /// cleared and the counter raised. The pending fields are cleared on every successful pass,
        /// but when an exception occurs, for example with no session, it is only logged and they
        /// stay set.
        /// </summary>
        private void Run_Write()
        {           
            try
            {
                string cConnectType = ((int)curConnectType).ToString();
                string cCmdType = ((int)curCommandType).ToString();
                string cCmdValue = curCommandValue;

                // The payload is always the profile data for the current model, whatever value
                // ChangeWriteStatus stored.
                cCmdValue = profileConvert.GetStandardUserData((MonitorControlLibrary.MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel());

                if (status == RemoteStatus.Check)
                {
                    byte[] cData = SendFormat(
                    package.GetCurrentAppVersion().ToString(),
                    package.GetCurrentUARTVersion().ToString(),
                    deviceCoordinator.GetCurrentModel().ToString(),
                    currentUserName,
                    package.CurPinCode,
                    cConnectType,
                    cCmdType,
                    cCmdValue
                    );
                    tcpSession.Write(cData, 0, cData.Length, cConnectType);
                    Console.WriteLine("Connect Type: " + curConnectType + " " + cData.Length);
                    ClearCheckStatus();
                    writeCount++;
                    Console.WriteLine("Write count " + writeCount);
                }

                ClearWriteStatus();
            }
            catch (Exception e)
            {
                Console.WriteLine("Write" + e.Message);
            }
        }

        /// <summary>
        /// Blocks until the queue thread has parsed one message into Package, then dispatches on
        /// its connect type. Types without a case, or with an empty case, are ignored. The finally
        /// block signals completion in every case, so the queue thread can move on.
        /// </summary>
        private void Run_Receive()
        {
            while (isReceiveRunning)
            {
                try
                {
                    receiveResetEvent.WaitOne();
                    if (isCanBeRemoted)
                    {
                        // CurConnectType goes through Convert.ToInt32; a value that cannot be
                        // converted throws, is swallowed, and the message is skipped.
                        Package.ConnectType type = (Package.ConnectType)Convert.ToInt32(package.CurConnectType);
                        Console.WriteLine(type);
                        int value = package.ColorBarIndex;
                        int index = package.LEDNumber;
                        // Every handled message counts as client activity and restarts the
                        // ten-second timer.
                        DetectClientTimer.Stop();
                        DetectClientTimer.Start();
                        switch (type)
                        {
                            // A paired client is marked connected and receives
                            // ServerConnectResponse with profile data. An unpaired client is sent
                            // a newly created pin code in a ServerPairedRequest, and a task then
                            // waits for the user's decision.
                            case Package.ConnectType.ClientConnect:
                                GetColorBarIndex();
                                GetColorData();
                                if (package.CheckDevicePaired())
                                {
                                    isTCPConnected = true;
                                    string colorData = profileConvert.GetStandardUserData((MonitorControlLibrary.MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel());
                                    byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                                    package.GetCurrentUARTVersion().ToString(),
                                    deviceCoordinator.GetCurrentModel().ToString(),
                                    currentUserName,
                                    package.CurPinCode,
                                    ((int)Package.ConnectType.ServerConnectResponse).ToString(),
                                    "@FF",
                                    colorData
                                    );
                                    tcpSession.Write(cData, 0, cData.Length, ((int)Package.ConnectType.ServerConnectResponse).ToString());
                                    
                                }
                                else
                                {
                                    package.CurPinCode = package.CreatePinCode();
                                    byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                                    package.GetCurrentUARTVersion().ToString(),
                                    deviceCoordinator.GetCurrentModel().ToString(),
                                    currentUserName,
                                    package.CurPinCode,
                                    ((int)Package.ConnectType.ServerPairedRequest).ToString(),
                                    "@FF",
                                    "@FF"
                                    );
                                    tcpSession.Write(cData, 0, cData.Length, ((int)Package.ConnectType.ServerPairedRequest).ToString());

                                    // Runs as a task so the receive thread is not blocked while
                                    // the user decides. It closes any earlier prompt, raises
                                    // ShowPinCodeEvent with the pin code and waits until
                                    // ChangePinCodeStatus is called.
                                    Task t = new Task(() =>
                                        {
                                            bool allowPaired = false;
                                            if (ClosePinCodeEvent != null)
                                            {
                                                ClosePinCodeEvent(null, null);
                                            }
                                            Message.MsgSender.CheckWindowExistToClose("Pincode");
                                            if (ShowPinCodeEvent != null)
                                            {
                                                ShowPinCodeEvent(package.CurPinCode, null);
                                            }

                                            pincodeResetEvent.WaitOne();
                                            // On acceptance, any earlier entry for the device name
                                            // is replaced with the current pin code and the list
                                            // is saved; both values are read from Package at this
                                            // point, not when the request arrived.
                                            if (pincodeAccepted)
                                            {
                                                if (package.PairedList.ContainsKey(package.CurDeviceName))
                                                {
                                                    package.PairedList.Remove(package.CurDeviceName);
                                                }
                                                package.PairedList.Add(package.CurDeviceName, package.CurPinCode);
                                                package.SavePairedList();

                                                allowPaired = true;
                                                // If the link is already marked connected, the task
                                                // ends here and no reply is sent.
                                                if (isTCPConnected)
                                                {
                                                    return;
                                                }
                                                isTCPConnected = true;
                                            }
                                            // An accepted pairing is answered with response 6; a
                                            // rejected one is reported with the
                                            // ServerPairedTimeout type.
                                            int response = 0;
                                            string colorData = profileConvert.GetStandardUserData((MonitorControlLibrary.MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel());
                                            if (allowPaired)
                                            {
                                                response = 6;
                                            }
                                            else
                                            {
                                                response = (int)Package.ConnectType.ServerPairedTimeout;
                                            }

                                            // Reuses the buffer variable captured from the
                                            // enclosing branch.
                                            cData =  null;
                                            cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                                               package.GetCurrentUARTVersion().ToString(),
                                               deviceCoordinator.GetCurrentModel().ToString(),
                                               currentUserName,
                                               package.CurPinCode,
                                               response.ToString(),
                                               "@FF",
                                               colorData
                                               );
                                            // Sends through whichever session tcpSession holds
                                            // when the user answers.
                                            tcpSession.Write(cData, 0, cData.Length, response.ToString());
                                            ClearPinCodeStatus();

                                        });
                                    t.Start();
                                }
                                break;

                            // For a paired device, sends ServerReceiveResponse and then raises
                            // OnRemote with the parsed command type and value; messages from an
                            // unpaired device get no reply.
                            case Package.ConnectType.ClientRemote:
                                GetColorBarIndex();
                                GetColorData();
                                if (package.CheckDevicePaired())
                                {
                                    byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                                   package.GetCurrentUARTVersion().ToString(),
                                   deviceCoordinator.GetCurrentModel().ToString(),
                                   currentUserName,
                                   package.CurPinCode,
                                   ((int)Package.ConnectType.ServerReceiveResponse).ToString(),
                                   "@FF",
                                   "@FF"
                                   );

                                    tcpSession.Write(cData, 0, cData.Length, ((int)Package.ConnectType.ServerReceiveResponse).ToString());
                                    
                                    Console.WriteLine("Remote receive " + package.CurCommandType + " " + package.CurCommandValue);
                                    if (OnRemote != null)
                                    {
                                        OnRemote(Convert.ToInt32(package.CurCommandType), Convert.ToInt32(package.CurCommandValue));
                                    }
                                }
                                break;

                            // Sets the status to Check before raising OnRemote, so a handler that
                            // calls ChangeWriteStatus has its reply sent by Run_Write.
                            case Package.ConnectType.ClientSendCheckCommand:
                                if (package.CheckDevicePaired())
                                {
                                    byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                                   package.GetCurrentUARTVersion().ToString(),
                                   deviceCoordinator.GetCurrentModel().ToString(),
                                   currentUserName,
                                   package.CurPinCode,
                                   ((int)Package.ConnectType.ServerReceiveResponse).ToString(),
                                   "@FF",
                                   "@FF"
                                   );

                                    tcpSession.Write(cData, 0, cData.Length, ((int)Package.ConnectType.ServerReceiveResponse).ToString());
                                    ChangeCheckStatus(RemoteStatus.Check);
                                    if (OnRemote != null)
                                    {
                                        OnRemote(Convert.ToInt32(package.CurCommandType), Convert.ToInt32(package.CurCommandValue));
                                    }
                                }
                                break;

                            // Marks the client alive for the probe task and answers with
                            // ServerAliveResponse.
                            case Package.ConnectType.ClientCheckConnected:
                                GetColorBarIndex();
                                GetColorData();
                                if (package.CheckDevicePaired())
                                {
                                    checkLEDAlive = true;
                                   
                                    byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                                   package.GetCurrentUARTVersion().ToString(),
                                   deviceCoordinator.GetCurrentModel().ToString(),
                                   currentUserName,
                                   package.CurPinCode,
                                   ((int)Package.ConnectType.ServerAliveResponse).ToString(),
                                   "@FF",
                                   "@FF"
                                   );

                                    tcpSession.Write(cData, 0, cData.Length, ((int)Package.ConnectType.ServerAliveResponse).ToString());                                   
                                }
                                break;

                            case Package.ConnectType.ClientAliveAck:
                                if (package.CheckDevicePaired())
                                {
                                    checkLEDAlive = true;
                                }
                                break;
                            // Answers with ServerReceiveResponse and marks the client alive; an
                            // unpaired device gets neither.
                            case Package.ConnectType.ClientAliveCheck:
                                GetColorBarIndex();
                                if (package.CheckDevicePaired())
                                {
                                    byte[] cData = SendFormat(package.GetCurrentAppVersion().ToString(),
                                   package.GetCurrentUARTVersion().ToString(),
                                   deviceCoordinator.GetCurrentModel().ToString(),
                                   currentUserName,
                                   package.CurPinCode,
                                   ((int)Package.ConnectType.ServerReceiveResponse).ToString(),
                                   "@FF",
                                   "@FF"
                                   );

                                    tcpSession.Write(cData, 0, cData.Length, ((int)Package.ConnectType.ServerReceiveResponse).ToString());    
                                    checkLEDAlive = true;
                                }
                                break;
                            case Package.ConnectType.ClientLEDModeChange:
                                if (package.CheckDevicePaired())
                                {
                                }
                                break;
                            case Package.ConnectType.ClientStartLEDRemote:
                                if (package.CheckDevicePaired())
                                {
                                }
                                break;
                            case Package.ConnectType.ClientLEDDeviceChange:
                                if (package.CheckDevicePaired())
                                {

                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch
                {

                }
                finally
                {
                    // Set even when remote control is off or handling threw, so the queue thread
                    // waiting on this event is always released.
                    receiveDoneEvent.Set();
                }
            }
        }

        /// <summary>
        /// Called on the session's data callback; exceptions are swallowed, so a failed enqueue
        /// loses that message.
        /// </summary>
        private void AddReceiveData(byte[] data)
        {
            try
            {
                lock (receivequeuelock)
                {
                    receiveQueue.Enqueue(data);
                }
            }
            catch (Exception)
            {                
            }
        }

        /// <summary>
        /// Dequeues and parses one message while holding the queue lock, signals the receive
        /// thread, then waits outside the lock until it is handled. The socket callback can keep
        /// queueing meanwhile, and Package is not overwritten while one message is being handled.
        /// </summary>
        private void PutReceiveData()
        {
            try
            {
                lock (receivequeuelock)
                {
                    package.AnalysisMessage_TCP(receiveQueue.Dequeue());
                    receiveResetEvent.Set();
                }
                receiveDoneEvent.WaitOne();
            }
            catch 
            {
            }
            
        }

        /// <summary>
        /// Polls once per millisecond; the Count check is unlocked, but this thread is the only one
        /// that dequeues, so a positive count means Dequeue has an item to return.
        /// </summary>
        private void Run_Queue()
        {
                while (isQueueThreadRunning)
                {
                    try
                    {
                        if (receiveQueue.Count > 0)
                        {
                            PutReceiveData();
                        }
                        Thread.Sleep(1);
                    }
                    catch
                    { 
                    
                    }
                }
            
        }
#region queue test


        private void AddWriteData(byte[] data)
        { 
            try
            {   
                lock (writequeuelock)
                {
                    writeQueue.Enqueue(data);
                   
                }
            }
            catch
            { 
            
            }
        }

        private void PutWriteData()
        { 
            try
            {
                lock (writequeuelock)
                {                    
                    writeQueue.Dequeue();
                    
                }
            }
            catch 
            { 
                
            }
        }
        #endregion
    }
}
