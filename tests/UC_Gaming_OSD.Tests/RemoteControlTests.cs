/*
 * Drives the remote-control unit end to end over loopback sockets. A simulated monitor is detected
 * and the singleton unit is started. A test client then speaks the unit's newline-separated
 * message format over TCP, or a raw socket speaks it over UDP, to check discovery, PIN pairing,
 * command delivery to the hub, alive checks and shutdown. The unit, the hub and the PIN event are
 * process-wide singletons, so each test attaches and removes its own handlers and stops the unit
 * in a finally block. The last test calls one model's status converter directly on a hand-built
 * profile.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using GamingMonitor;
using GamingMonitor.Monitor.Remote;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    /// <summary>
    /// The remote unit is a singleton whose keep-alive timer is a DispatcherTimer: like the main
    /// window, it is created on a thread that runs a dispatcher. Tests that reach
    /// Remote.Unit.GetInstance (MonitorCtrlUnit.Start does) call Get first.
    /// </summary>
    public static class RemoteUnitHost
    {
        /// <summary>
        /// Guards the one-time creation below, so concurrent callers share a single unit and a
        /// single dispatcher thread.
        /// </summary>
        private static readonly object lockObj = new object();
        private static Unit unit;

        public static Unit Get()
        {
            lock (lockObj)
            {
                if (unit == null)
                {
                    // The unit is built on its own thread because its DispatcherTimer ticks only
                    // while the dispatcher of the thread that created it keeps running.
                    var ready = new ManualResetEventSlim();
                    var thread = new Thread(() =>
                    {
                        unit = Unit.GetInstance();
                        unit.Init();
                        // Signalled before Dispatcher.Run, which blocks for the life of the thread
                        // pumping the timer; a signal placed after it would never be reached.
                        ready.Set();
                        Dispatcher.Run();
                    });
                    // A background thread, so the endless dispatcher loop does not keep the test
                    // process alive.
                    thread.IsBackground = true;
                    thread.Start();
                    // The caller waits here until Init has finished, so it never gets a
                    // half-initialised unit; a concurrent caller waits at the lock and then finds
                    // unit already set.
                    ready.Wait();
                }
                return unit;
            }
        }
    }

    public class RemoteControlTests
    {
        /// <summary>
        /// Fixed ports the unit listens on; the tests only connect to them, so they have to match
        /// the unit's own.
        /// </summary>
        private const int TcpPort = 45010;
        private const int UdpPort = 45210;

        /// <summary>
        /// Starts remote control as the main window does: the unit runs once the monitors are
        /// detected (one simulated G27U_DC).
        /// </summary>
        private static Unit StartRemote()
        {
            // Get comes first, so the singleton already lives on the dispatcher thread by the time
            // Start reaches Unit.GetInstance.
            Unit unit = RemoteUnitHost.Get();
            // Detection must succeed first: the discovery reply and the status sent on connect
            // come from this monitor, and its number 19 reappears in the discovery reply.
            Assert.True(Detection.Detect(new List<SimulatedMonitor> { new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "REMOTE-1") }));
            unit.SetSystemStatus(Unit.SystemStatus.InitDone);
            unit.Start(true);
            return unit;
        }

        private static string Status()
        {
            // The expected payload of connect and ack replies, compared against everything after
            // field 7 of a reply.
            return ProfileConvert.GetInstance().GetStandardUserData(MonitorFactory.ModelType.G27U_DC);
        }

        private static byte[] Message(string device, string pinCode, Package.ConnectType type, int command, int value)
        {
            // Eight newline-separated fields: three fixed leading fields, then device (3), PIN
            // (4), connect type as an integer (5), command (6) and value (7). For example, device
            // "P", PIN "1234", type 2, command 5 and value 40 give "1\n0\n0\nP\n1234\n2\n5\n40".
            // No terminator or length prefix is added.
            return Encoding.UTF8.GetBytes("1\n0\n0\n" + device + "\n" + pinCode + "\n" + (int)type + "\n" + command + "\n" + value);
        }

        /// <summary>
        /// Speaks the Message format over one TCP connection to the unit. The device name is a
        /// fresh GUID per instance, so no two clients share it.
        /// </summary>
        private sealed class Client : IDisposable
        {
            private readonly TcpClient tcp;
            private readonly NetworkStream stream;
            public readonly string Device = "Phone-" + Guid.NewGuid().ToString("N");

            public Client()
            {
                // The listener may not be up yet right after Start. The exception filter lets
                // attempts 0 to 49 sleep 100 ms and retry, so the 51st failure, after about 5 s,
                // reaches the test.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        tcp = new TcpClient("127.0.0.1", TcpPort);
                        break;
                    }
                    catch (SocketException) when (i < 50)
                    {
                        Thread.Sleep(100);
                    }
                }
                stream = tcp.GetStream();
                // A silent server then makes Receive fail after 15 s instead of hanging the test.
                stream.ReadTimeout = 15000;
            }

            public void Send(string pinCode, Package.ConnectType type, int command = 0, int value = 0)
            {
                byte[] data = Message(Device, pinCode, type, command, value);
                stream.Write(data, 0, data.Length);
            }

            /// <summary>
            /// The fields of the next message, skipping the server's alive checks.
            /// </summary>
            public string[] Receive()
            {
                // Each Read is taken as one whole message; the loop repeats only to drop alive
                // checks, which this client never answers.
                while (true)
                {
                    byte[] buffer = new byte[8192];
                    int size = stream.Read(buffer, 0, buffer.Length);
                    // Zero bytes means the server closed the connection, and the test fails with
                    // that text.
                    Assert.True(size > 0, "the server ended the session");
                    string[] fields = Encoding.UTF8.GetString(buffer, 0, size).Split('\n');
                    // Field 5 holds the connect type, so callers only ever see the other message
                    // types.
                    if (fields[5] != ((int)Package.ConnectType.ServerAliveCheck).ToString())
                    {
                        return fields;
                    }
                }
            }

            public static string Value(string[] fields)
            {
                // Everything from field 7 on is rejoined with newlines, so a payload that itself
                // contains newlines compares whole.
                return string.Join("\n", fields.Skip(7));
            }

            /// <summary>
            /// True when the server closes the connection within the time given.
            /// </summary>
            public bool Closed(int milliseconds)
            {
                // The read timeout doubles as the wait: reads drain anything still sent, such as
                // alive checks, until the server closes.
                stream.ReadTimeout = milliseconds;
                byte[] buffer = new byte[8192];
                try
                {
                    while (stream.Read(buffer, 0, buffer.Length) > 0)
                    {
                    }
                    return true;
                }
                catch (IOException)
                {
                    // A timeout and a reset both surface as IOException; the result is then true
                    // only if the socket no longer reports a connection.
                    return !tcp.Connected;
                }
            }

            /// <summary>
            /// Pairs with the PIN the unit shows, accepting it as the PIN popup does.
            /// </summary>
            public string Pair()
            {
                // The PIN arrives through an event rather than the socket, so it is queued here
                // and awaited with a 5 s timeout.
                var shown = new BlockingCollection<string>();
                EventHandler onShow = (s, e) => shown.Add((string)s);
                // Attached before the connect request goes out, so the event cannot fire before
                // the handler is there.
                Unit.GetInstance().ShowPinCodeEvent += onShow;
                try
                {
                    // An empty PIN from a new device makes the unit answer ServerPairedRequest and
                    // raise the event with the PIN it shows.
                    Send("", Package.ConnectType.ClientConnect);
                    string[] request = Receive();
                    Assert.Equal(((int)Package.ConnectType.ServerPairedRequest).ToString(), request[5]);
                    string pinCode;
                    Assert.True(shown.TryTake(out pinCode, 5000));
                    // The unit also sends that PIN back in field 4 of the request, and the two
                    // must match.
                    Assert.Equal(request[4], pinCode);

                    // Accepting is what releases ServerConnectResponse, which carries the
                    // monitor's status as its value.
                    MonitorCtrlUnit.GetInstance().SetRemotePinCodeStatus(true);
                    string[] reply = Receive();
                    Assert.Equal(((int)Package.ConnectType.ServerConnectResponse).ToString(), reply[5]);
                    Assert.Equal(Status(), Value(reply));
                    return pinCode;
                }
                finally
                {
                    // Removed even when an assertion fails, or later tests would feed PINs into
                    // this abandoned collection.
                    Unit.GetInstance().ShowPinCodeEvent -= onShow;
                }
            }

            public void Dispose()
            {
                tcp.Close();
            }
        }

        /// <summary>
        /// A client that leaves makes the unit start over, so the test stops it first.
        /// </summary>
        private static void StopBeforeTheClientLeaves(Unit unit, Client client)
        {
            // Reversing these two steps would let the unit start over after the test is done with
            // it. The client is null when its constructor failed.
            unit.Stop();
            if (client != null)
            {
                client.Dispose();
            }
        }

        [Fact]
        public void DiscoveryDatagramGetsTheMonitorsDescription()
        {
            Unit unit = StartRemote();
            try
            {
                // A raw Socket is used so the reuse option can be set before Bind.
                using (var peer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    // The unit answers on the discovery port of the sender's address, so the peer
                    // listens there on an address of its own.
                    peer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    peer.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.2"), UdpPort));
                    // Each of up to 50 rounds resends the search after 200 ms, about 10 s in all,
                    // which covers the time the unit's listener needs to start.
                    peer.ReceiveTimeout = 200;
                    byte[] search = Message("Phone", "", Package.ConnectType.ClientSearch, 0, 0);
                    byte[] buffer = new byte[1024];
                    string[] reply = null;
                    for (int i = 0; i < 50 && reply == null; i++)
                    {
                        peer.SendTo(search, new IPEndPoint(IPAddress.Loopback, UdpPort));
                        try
                        {
                            int size = peer.Receive(buffer);
                            // Trailing NUL bytes are trimmed so no padding ends up in the last
                            // field.
                            reply = Encoding.UTF8.GetString(buffer, 0, size).TrimEnd('\0').Split('\n');
                        }
                        catch (SocketException)
                        {
                        }
                    }

                    Assert.NotNull(reply);
                    // Field 1 is the number given to the simulated monitor, field 2 its model as
                    // an integer, and field 3 the Windows user name.
                    Assert.Equal("19", reply[1]);
                    Assert.Equal(((int)MonitorFactory.ModelType.G27U_DC).ToString(), reply[2]);
                    Assert.Equal(Environment.UserName, reply[3]);
                    Assert.Equal(((int)Package.ConnectType.ClientResponse).ToString(), reply[5]);
                    Assert.Equal("53", reply[6]);
                }
            }
            finally
            {
                unit.Stop();
            }
        }

        [Fact]
        public void AClientPairsWithTheShownPinAndAWrongPinIsAskedToPairAgain()
        {
            Unit unit = StartRemote();
            var shown = new BlockingCollection<string>();
            EventHandler onShow = (s, e) => shown.Add((string)s);
            Client client = null;
            try
            {
                client = new Client();
                string pinCode = client.Pair();

                // A device that is already paired and sends the right PIN is let straight in, with
                // no new pairing request.
                client.Send(pinCode, Package.ConnectType.ClientConnect);
                Assert.Equal(((int)Package.ConnectType.ServerConnectResponse).ToString(), client.Receive()[5]);

                // Attached only now, so the event taken below comes from the wrong PIN and not
                // from the pairing above.
                unit.ShowPinCodeEvent += onShow;
                // "0001" if the real PIN is "0000", otherwise "0000", so the PIN sent is sure to
                // differ from the real one.
                client.Send(pinCode == "0000" ? "0001" : "0000", Package.ConnectType.ClientConnect);
                Assert.Equal(((int)Package.ConnectType.ServerPairedRequest).ToString(), client.Receive()[5]);
                string ignored;
                Assert.True(shown.TryTake(out ignored, 5000));
                // Declining on the popup makes the unit answer ServerPairedTimeout.
                MonitorCtrlUnit.GetInstance().SetRemotePinCodeStatus(false);
                Assert.Equal(((int)Package.ConnectType.ServerPairedTimeout).ToString(), client.Receive()[5]);
            }
            finally
            {
                unit.ShowPinCodeEvent -= onShow;
                StopBeforeTheClientLeaves(unit, client);
            }
        }

        [Fact]
        public void APairedClientsCommandReachesTheHubAndItGetsTheStatus()
        {
            Unit unit = StartRemote();
            var commands = new BlockingCollection<Tuple<int, int>>();
            // Records each (command, value) the hub raises. It is attached before failing, so it
            // runs first and still records 41 before the failing handler blocks.
            MonitorCtrlUnit.Remote_OnRemote onRemote = (cmd, value) => commands.Add(Tuple.Create(cmd, value));
            MonitorCtrlUnit.GetInstance().OnRemote += onRemote;
            var gate = new ManualResetEventSlim();
            // For value 41 it waits for the gate, at most 10 s, then throws, so commands can queue
            // behind a handler that is running and then fails.
            MonitorCtrlUnit.Remote_OnRemote failing = (cmd, value) =>
            {
                if (value == 41)
                {
                    gate.Wait(10000);
                    throw new InvalidOperationException();
                }
            };
            Client client = null;
            try
            {
                client = new Client();
                string pinCode = client.Pair();

                Tuple<int, int> command;
                client.Send(pinCode == "0000" ? "0001" : "0000", Package.ConnectType.ClientRemote, (int)CommandType.Brightness, 40);
                // A ClientRemote message with a wrong PIN must not reach the hub within 1 s.
                Assert.False(commands.TryTake(out command, 1000));

                client.Send(pinCode, Package.ConnectType.ClientSendCheckCommand, (int)CommandType.Brightness, 40);
                // With the right PIN, a checked command is first acknowledged with
                // ServerReceiveResponse and then raised on the hub as (Brightness, 40).
                Assert.Equal(((int)Package.ConnectType.ServerReceiveResponse).ToString(), client.Receive()[5]);
                Assert.True(commands.TryTake(out command, 5000));
                Assert.Equal(Tuple.Create((int)CommandType.Brightness, 40), command);

                // The page acks the applied setting with the monitor's status.
                MonitorCtrlUnit.GetInstance().SendMessageToClient(Package.ConnectType.ServerAckStatus, CommandType.Brightness, "");
                string[] ack = client.Receive();
                Assert.Equal(((int)Package.ConnectType.ServerAckStatus).ToString(), ack[5]);
                // The ack carries the command in field 6 and the monitor's status after it.
                Assert.Equal(((int)CommandType.Brightness).ToString(), ack[6]);
                Assert.Equal(Status(), Client.Value(ack));

                // A command whose handler fails, and two more that come while it runs: each is
                // handled in turn.
                MonitorCtrlUnit.GetInstance().OnRemote += failing;
                client.Send(pinCode, Package.ConnectType.ClientSendCheckCommand, (int)CommandType.Brightness, 41);
                Assert.True(commands.TryTake(out command, 5000));
                client.Send(pinCode, Package.ConnectType.ClientSendCheckCommand, (int)CommandType.Brightness, 42);
                // The pauses let 42 and 43 reach the unit while the handler for 41 is still
                // blocked.
                Thread.Sleep(300);
                client.Send(pinCode, Package.ConnectType.ClientSendCheckCommand, (int)CommandType.Brightness, 43);
                Thread.Sleep(300);
                gate.Set();
                Assert.True(commands.TryTake(out command, 5000));
                // After 41's handler throws, 42 and 43 still arrive, in the order they were sent.
                Assert.Equal(42, command.Item2);
                Assert.True(commands.TryTake(out command, 5000));
                Assert.Equal(43, command.Item2);
            }
            finally
            {
                // The gate is also opened here, so a failed assertion above does not leave the
                // handler blocked for up to 10 s.
                gate.Set();
                MonitorCtrlUnit.GetInstance().OnRemote -= failing;
                MonitorCtrlUnit.GetInstance().OnRemote -= onRemote;
                StopBeforeTheClientLeaves(unit, client);
            }
        }

        [Fact]
        public void MissedAliveChecksEndTheSession()
        {
            Unit unit = StartRemote();
            Client again = null;
            try
            {
                using (var client = new Client())
                {
                    // Closed only reads and never replies, which is what leaves the checks
                    // unanswered; 60 s gives room for three 10 s intervals.
                    client.Pair();
                    // One alive check every 10 s after the last message; three go unanswered.
                    Assert.True(client.Closed(60000));
                }
                // The unit starts over and takes a new client.
                again = new Client();
                // A second pairing shows the unit is listening again; this client is then stopped
                // before it leaves.
                again.Pair();
            }
            finally
            {
                StopBeforeTheClientLeaves(unit, again);
            }
        }

        [Fact]
        public void StopEndsTheSessionAndTheServer()
        {
            Unit unit = StartRemote();
            Client client = null;
            try
            {
                client = new Client();
                client.Pair();
                // Stop runs while the client is still open, so the test sees the session end from
                // the server's side.
                unit.Stop();
                Assert.True(client.Closed(5000));
                // Connecting afterwards is refused because Stop also closed the listener.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", TcpPort));
            }
            finally
            {
                StopBeforeTheClientLeaves(unit, client);
            }
        }

        [Fact]
        public void TheMAG272CStatusFlagsOnlyWhatItsRulesSwitchOff()
        {
            // Enabled false marks a setting as switched off, which the converter can flag in its
            // output.
            var profile = new ProfileInfo(PageFactory.ModeType.User);
            profile.Image.Brightness.CmdValue = 50;
            profile.Image.Brightness.Enabled = false;
            profile.Image.Contrast.CmdValue = 70;
            profile.Image.Sharpness.CmdValue = 3;
            profile.Gaming.Nightvision.CmdValue = 2;
            profile.Gaming.Nightvision.Enabled = false;
            profile.Gaming.ResponseTime.CmdValue = 2;
            profile.Gaming.ResponseTime.Enabled = false;
            profile.Perfessional.ContrastEnhance.CmdValue = 1;
            profile.Image.ColorTemperauter.CmdValue = 1;
            profile.Image.ColorTemperauter.Enabled = false;
            profile.Perfessional.HDCR.CmdValue = 1;
            profile.Perfessional.HDCR.Enabled = false;
            profile.Gaming.AdaptiveSync.CmdValue = 1;
            profile.Perfessional.EyeCare.CmdValue = 1;
            profile.Gaming.FPSCounter.CmdValue = 1;
            profile.Image.AspectRatio.CmdValue = 2;
            profile.Image.AspectRatio.Enabled = false;
            profile.CurMode.CmdValue = 3;
            var tabs = new ObservableCollection<TabInfo> { new TabInfo(true, PageFactory.PageType.Standard, profile, "0") };

            // Builds the status string the remote unit would send for this profile, with "0101"
            // passed as the trailing part.
            string status = GamingMonitor.Monitor.Remote.ValueConvert.Model.MAG272C.ConvertValue(profile, tabs, "0101");

            // Night vision and response time carry no flag on MAG272C (its rules never switch them
            // off); colour temperature does, and aspect ratio takes the screen-size nibble.
            Assert.Equal("B2" + "46" + "03" + "02" + "21" + "81" + "F0" + "D1" + "F0" + "1A" + "03" + "00" + "0101", status);
        }
    }
}
