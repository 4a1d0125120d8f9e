/*
 * Tests the two transports under the remote unit on their own. A TCPServer accepts a loopback
 * client and passes each session's bytes to a handler, and a session whose stream never opens
 * still reports its end. A UDPClient delivers a datagram together with the sender's end point.
 * Each listener binds a fixed port and is closed in finally.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GamingMonitor.Monitor.Remote.TCP;
using GamingMonitor.Monitor.Remote.UDP;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class RemoteTransportTests
    {
        [Fact]
        public void TcpServerAcceptsALoopbackClientAndHandsItsDataOn()
        {
            var received = new BlockingCollection<string>();
            var server = new TCPServer();
            // The data handler is attached and the session started inside OnConnected, so nothing
            // can arrive before someone listens. Only the reported size is decoded, not the whole
            // buffer.
            server.OnConnected += session =>
            {
                session.OnDataReceived += (data, size) => received.Add(Encoding.UTF8.GetString(data, 0, size));
                session.start();
            };
            // Start takes no port; 45010 below is the port the server listens on.
            server.Start();
            try
            {
                using (var client = Connect(45010))
                {
                    byte[] hello = Encoding.UTF8.GetBytes("hello");
                    client.GetStream().Write(hello, 0, hello.Length);
                    Assert.True(received.TryTake(out string got, 5000));
                    Assert.Equal("hello", got);
                }
            }
            finally
            {
                server.Close();
            }

            // A session whose stream never opens still reports its end.
            var gone = new ManualResetEventSlim();
            // This TcpClient never connected and has no stream, yet starting the session must
            // still raise OnDisconnected within 5 s.
            var lone = new TCPSession(new TcpClient());
            lone.OnDisconnected += session => gone.Set();
            lone.start();
            Assert.True(gone.Wait(5000));
        }

        [Fact]
        public void UdpClientReceivesADatagramWithItsSender()
        {
            var received = new BlockingCollection<string>();
            EndPoint sender = null;
            var udp = new UDPClient();
            udp.OnRecievedData += (data, remote) =>
            {
                sender = remote;
                // NUL padding is trimmed off before the text is compared.
                received.Add(Encoding.UTF8.GetString(data).TrimEnd('\0'));
            };
            // A port the remote-control tests do not bind.
            udp.Start(45211);
            try
            {
                // Port 0 lets the system pick a free port, which the sender assertion later
                // compares against.
                using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    byte[] ping = Encoding.UTF8.GetBytes("ping");
                    string got = null;
                    // Resends every 100 ms, up to 50 times, because the listener may not be
                    // receiving yet when the first datagram goes out.
                    for (int i = 0; i < 50 && got == null; i++)
                    {
                        peer.Send(ping, ping.Length, new IPEndPoint(IPAddress.Loopback, 45211));
                        received.TryTake(out got, 100);
                    }
                    Assert.Equal("ping", got);
                    Assert.Equal(((IPEndPoint)peer.Client.LocalEndPoint).Port, ((IPEndPoint)sender).Port);
                }
            }
            finally
            {
                udp.Stop();
            }
        }

        private static TcpClient Connect(int port)
        {
            // Attempts 0 to 49 sleep 100 ms after a refusal; the 51st failure is thrown.
            for (int i = 0; ; i++)
            {
                try
                {
                    return new TcpClient("127.0.0.1", port);
                }
                catch (SocketException) when (i < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
