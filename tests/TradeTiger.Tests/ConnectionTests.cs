using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using CyneDor;
using Pelralix.RawSocket;
using PrivoLin;
using Xunit;

namespace TradeTiger.Tests
{
    public class ConnectionTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        // A SOCKS4 peer on 127.0.0.1: takes one request, hands it to the test, answers with the
        // reply code the test gives and, once granted, plays the destination by sending text.
        private sealed class Socks4Peer : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly ManualResetEventSlim Closed = new ManualResetEventSlim();
            public byte[] Request;

            public Socks4Peer(byte replyCode, string sendAfterGrant)
            {
                listener.Start();
                new Thread(() =>
                {
                    using (Socket peer = listener.AcceptSocket())
                    {
                        List<byte> request = new List<byte>();
                        byte[] one = new byte[1];
                        // The request ends at the NUL after the user ID, or after the host name
                        // that SOCKS4a puts behind it (address 0.0.0.x).
                        int nulsToRead = 1;
                        while (nulsToRead > 0 && peer.Receive(one) == 1)
                        {
                            request.Add(one[0]);
                            if (request.Count == 8 && request[4] == 0 && request[5] == 0 && request[6] == 0 && request[7] != 0)
                                nulsToRead = 2;
                            if (request.Count > 8 && one[0] == 0)
                                nulsToRead--;
                        }
                        Request = request.ToArray();
                        peer.Send(new byte[] { 0, replyCode, 0, 0, 0, 0, 0, 0 });
                        if (replyCode == 90)
                            peer.Send(Encoding.ASCII.GetBytes(sendAfterGrant));
                        try
                        {
                            while (peer.Receive(one) > 0)
                            {
                            }
                        }
                        catch (SocketException)
                        {
                        }
                        Closed.Set();
                    }
                }) { IsBackground = true }.Start();
            }

            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public void Dispose() { listener.Stop(); }
        }

        private static RawSocketClient Client(int proxyPort, List<DataInEventArgs> data, ManualResetEventSlim connected, List<ConnectedEventArgs> results)
        {
            RawSocketClient client = new RawSocketClient { ProxyType = ProxyTypes.prSocks4, ProxyHost = "127.0.0.1", ProxyPort = proxyPort, ProxyUserID = "tt", EOL = "\u0004" };
            client.OnConnected += (sender, e) => { results.Add(e); connected.Set(); };
            client.OnDataIn += (sender, e) => { lock (data) { data.Add(e); Monitor.PulseAll(data); } };
            return client;
        }

        [Fact]
        public void Socks4ConnectGoesThroughTheProxyAndTextIsCutAtEol()
        {
            using (Socks4Peer proxy = new Socks4Peer(90, "A1|B\u0004C2\u0004tail"))
            {
                List<DataInEventArgs> data = new List<DataInEventArgs>();
                List<ConnectedEventArgs> results = new List<ConnectedEventArgs>();
                ManualResetEventSlim connected = new ManualResetEventSlim();
                RawSocketClient client = Client(proxy.Port, data, connected, results);

                client.Connect("127.0.0.1", 19345);

                Assert.True(connected.Wait(Wait));
                Assert.Equal(0, results.Single().ErrCode);
                Assert.True(client.Connected);
                // Version 4, CONNECT, port 19345, 127.0.0.1, user "tt", NUL.
                Assert.Equal(new byte[] { 4, 1, 0x4B, 0x91, 127, 0, 0, 1, (byte)'t', (byte)'t', 0 }, proxy.Request);
                lock (data)
                {
                    while (data.Count < 3)
                        Assert.True(Monitor.Wait(data, Wait));
                }
                Assert.Equal(new[] { "A1|B", "C2", "tail" }, data.Select(e => e.Text));
                Assert.Equal(new[] { true, true, false }, data.Select(e => e.EOL));
                Assert.Equal(Encoding.Default.GetBytes("C2"), data[1].TextA);
                client.Disconnect();
                Assert.False(client.Connected);
            }
        }

        [Fact]
        public void HostNameTravelsAsSocks4a()
        {
            using (Socks4Peer proxy = new Socks4Peer(90, string.Empty))
            {
                ManualResetEventSlim connected = new ManualResetEventSlim();
                List<ConnectedEventArgs> results = new List<ConnectedEventArgs>();
                RawSocketClient client = Client(proxy.Port, new List<DataInEventArgs>(), connected, results);

                client.Connect("feed.local", 80);

                Assert.True(connected.Wait(Wait));
                Assert.Equal(0, results.Single().ErrCode);
                Assert.Equal(new byte[] { 4, 1, 0, 80, 0, 0, 0, 1, (byte)'t', (byte)'t', 0 }.Concat(Encoding.ASCII.GetBytes("feed.local\0")), proxy.Request);
                client.Disconnect();
            }
        }

        [Fact]
        public void RequestTheProxyRejectsEndsInAFailedConnectAndAClosedSocket()
        {
            using (Socks4Peer proxy = new Socks4Peer(91, string.Empty))
            {
                ManualResetEventSlim connected = new ManualResetEventSlim();
                List<ConnectedEventArgs> results = new List<ConnectedEventArgs>();
                RawSocketClient client = Client(proxy.Port, new List<DataInEventArgs>(), connected, results);

                client.Connect("127.0.0.1", 19346);

                Assert.True(connected.Wait(Wait));
                Assert.NotEqual(0, results.Single().ErrCode);
                Assert.False(client.Connected);
                Assert.True(proxy.Closed.Wait(Wait));
            }
        }

        [Fact]
        public void ProxyThatRefusesTheConnectionIsReportedWithTheSocketCode()
        {
            TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            int port = ((IPEndPoint)unused.LocalEndpoint).Port;
            unused.Stop();
            ManualResetEventSlim connected = new ManualResetEventSlim();
            List<ConnectedEventArgs> results = new List<ConnectedEventArgs>();
            RawSocketClient client = Client(port, new List<DataInEventArgs>(), connected, results);

            client.Connect("127.0.0.1", 19345);

            Assert.True(connected.Wait(Wait));
            Assert.Equal((int)SocketError.ConnectionRefused, results.Single().ErrCode);
            Assert.False(client.Connected);
        }

        [Fact]
        public void ServerThatClosesTheLinkIsReportedAsADisconnectWithoutError()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                RawSocketClient client = new RawSocketClient();
                List<string> log = new List<string>();
                ManualResetEventSlim disconnected = new ManualResetEventSlim();
                int code = -1;
                byte[] block = null;
                client.OnLog += message => log.Add(message);
                client.OnDataIn += (sender, e) => block = e.TextA;
                client.OnDisconnected += (sender, e) => { code = e.ErrCode; disconnected.Set(); };

                client.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
                using (Socket accepted = server.AcceptSocket())
                {
                    accepted.Send(new byte[] { 1, 2, 3 });
                }

                Assert.True(disconnected.Wait(Wait));
                Assert.Equal(0, code);
                Assert.Equal(new byte[] { 1, 2, 3 }, block);
                Assert.Contains("ServerDisconn", log);
                Assert.False(client.Connected);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void BufferSizesAreSetByNameAndUnknownNamesAreRefused()
        {
            RawSocketClient client = new RawSocketClient();
            client.SetProperties("InBufferSize=65535");
            client.SetProperties("OutBufferSize=32767");
            Assert.Throws<ArgumentException>(() => client.SetProperties("Linger=1"));
        }

        [Fact]
        public void ReportRequestCarriesItsFiltersInAFixedOrder()
        {
            ReportServices.ReportRequest request = new ReportServices.ReportRequest { PADMIN_ID = "A1", PSCRIP = "500325" };

            Assert.Equal("PADMIN_ID=A1|PLOGIN_ID=|PCUST_ID=|PEXCHANGE_CODE=|PDATETIME=|PSCRIP=500325|PTYPE=|PORDERID=|", request.ActualData);
        }

        [Fact]
        public void LoadBalancerRequestAndReplyTravelAsJson()
        {
            string request = JsonParser.GetJsonString(new ServerRequest { ISPType = "BB", LoginId = "U1" });
            string envelope = JsonParser.GetJsonString(new LoadBalancerRequest("ZW5j", true));
            LoadBalancerResponse reply = JsonParser.GetJsonObject<LoadBalancerResponse>("{\"Data\":\"[{\\\"ServerType\\\":\\\"T\\\"}]\",\"ErrorCode\":121,\"Iscompressed\":false}");
            LoadBalancerResponse fromStream = JsonParser.GetJsonObject<LoadBalancerResponse>(new MemoryStream(Encoding.UTF8.GetBytes("{\"ErrorCode\":7}")));

            Assert.Equal("{\"ISPType\":\"BB\",\"LoginId\":\"U1\"}", request);
            Assert.Equal("{\"Data\":\"ZW5j\",\"Iscompressed\":true}", envelope);
            Assert.Equal(121, reply.ErrorCode);
            Assert.Equal("[{\"ServerType\":\"T\"}]", reply.Data);
            Assert.False(reply.Iscompressed);
            Assert.Equal(7, fromStream.ErrorCode);
            Assert.Null(fromStream.Data);
        }

        [Fact]
        public void MalformedReplyIsRefused()
        {
            Assert.ThrowsAny<SerializationException>(() => JsonParser.GetJsonObject<LoadBalancerResponse>("{\"Data\":"));
        }
    }
}
