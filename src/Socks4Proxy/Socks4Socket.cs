/*
 * Builds SOCKS4 connect requests and negotiates them with a proxy over the socket held by the base
 * class, either in one blocking call or through a chain of asynchronous callbacks. Connect builds
 * the request, sends it and checks the second byte of the 8-byte reply for 90, which grants the
 * request. The asynchronous path runs BeginConnect, OnConnect, OnSent and then OnReceive, passing
 * the request and then the reply through the shared base.Buffer and base.Received, so one instance
 * handles one negotiation at a time. That chain reports through connectCallback2: null once the
 * reply grants, an exception otherwise.
 */
namespace Socks4Proxy
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    internal sealed partial class Socks4Socket : SocksProxyBase
    {
        public Socks4Socket(Socket server, string user) : base(server, user)
        {
        }

        private byte[] GetRequestBytes(string host, int port)
        {
            if (host == null)
            {
                throw new ArgumentNullException();
            }
            // The port must fit in the two-byte field, so it must be 1 to 65535.
            if ((port <= 0) || (port > 0xffff))
            {
                throw new ArgumentException();
            }
            // Eight header bytes, the user id, its zero terminator, the host and its terminator.
            // For example, user "ab" and host "x.org" give 17 bytes: the user at 8-9, a zero at
            // 10, the host at 11-15 and a zero at 16.
            byte[] buffer = new byte[10 + base.Username.Length + host.Length];
            buffer[0] = 4;
            buffer[1] = 1;
            Array.Copy(SocksProxyBase.EncodePort(port), 0, buffer, 2, 2);
            buffer[4] = buffer[5] = buffer[6] = 0;
            buffer[7] = 1;
            Array.Copy(Encoding.ASCII.GetBytes(base.Username), 0, buffer, 8, base.Username.Length);
            buffer[8 + base.Username.Length] = 0;
            Array.Copy(Encoding.ASCII.GetBytes(host), 0, buffer, 9 + base.Username.Length, host.Length);
            buffer[9 + base.Username.Length + host.Length] = 0;
            return buffer;
        }

        private byte[] GetRequestBytes(IPEndPoint remoteEP)
        {
            if (remoteEP == null)
            {
                throw new ArgumentNullException();
            }
            // Eight header bytes, the user id and one zero terminator, with the real IPv4 address
            // in bytes 4-7.
            byte[] buffer = new byte[9 + base.Username.Length];
            buffer[0] = 4;
            buffer[1] = 1;
            Array.Copy(SocksProxyBase.EncodePort(remoteEP.Port), 0, buffer, 2, 2);
            Array.Copy(SocksProxyBase.EncodeIPv4Address(remoteEP.Address.Address), 0, buffer, 4, 4);
            Array.Copy(Encoding.ASCII.GetBytes(base.Username), 0, buffer, 8, base.Username.Length);
            buffer[8 + base.Username.Length] = 0;
            return buffer;
        }

        public override void Connect(string host, int port)
        {
            this.Negotiate(this.GetRequestBytes(host, port));
        }

        public override void Connect(IPEndPoint remoteEP)
        {
            this.Negotiate(this.GetRequestBytes(remoteEP));
        }

        private void Negotiate(byte[] request)
        {
            if (request == null)
            {
                throw new ArgumentNullException();
            }
            if (request.Length < 2)
            {
                throw new ArgumentException();
            }
            int sent = base.Socket.Send(request);
            // Only the second reply byte is checked; any other code closes the socket before
            // throwing.
            if (base.ReceiveExactly(8)[1] != 90)
            {
                base.Socket.Close();
                throw ProxyExceptionFactory.A(StringTable.ReadString(1850));
            }
        }

        public override SocketAsyncResult BeginConnect(string host, int port, ConnectCompletionHandler callback, IPEndPoint proxyEndPoint)
        {
            this.connectCallback2 = callback;
            base.Buffer = this.GetRequestBytes(host, port);
            // The request waits in base.Buffer until OnConnect sends it once the connection to the
            // proxy completes.
            base.Socket.BeginConnect(proxyEndPoint, new AsyncCallback(this.OnConnect), base.Socket);
            base.AsyncResult = new SocketAsyncResult();
            return base.AsyncResult;
        }

        public override SocketAsyncResult BeginConnect(IPEndPoint remoteEP, ConnectCompletionHandler callback, IPEndPoint proxyEndPoint)
        {
            this.connectCallback2 = callback;
            base.Buffer = this.GetRequestBytes(remoteEP);
            base.Socket.BeginConnect(proxyEndPoint, new AsyncCallback(this.OnConnect), base.Socket);
            base.AsyncResult = new SocketAsyncResult();
            return base.AsyncResult;
        }

        private void OnConnect(IAsyncResult ar)
        {
            try
            {
                base.Socket.EndConnect(ar);
            }
            catch (Exception exception)
            {
                this.connectCallback2(exception);
                return;
            }
            try
            {
                base.Socket.BeginSend(base.Buffer, 0, base.Buffer.Length, SocketFlags.None, new AsyncCallback(this.OnSent), base.Socket);
            }
            catch (Exception exception2)
            {
                this.connectCallback2(exception2);
            }
        }

        private void OnSent(IAsyncResult ar)
        {
            try
            {
                // A send that writes fewer bytes than the request is reported as a closed
                // connection, and the rest is not resent.
                if (base.Socket.EndSend(ar) < base.Buffer.Length)
                {
                    this.connectCallback2(ConnectionClosedExceptionFactory.A());
                    return;
                }
            }
            catch (Exception exception)
            {
                this.connectCallback2(exception);
                return;
            }
            try
            {
                // The request buffer is replaced by the 8-byte reply buffer, and Received is reset
                // so that OnReceive counts from zero.
                base.Buffer = new byte[8];
                base.Received = 0;
                base.Socket.BeginReceive(base.Buffer, 0, base.Buffer.Length, SocketFlags.None, new AsyncCallback(this.OnReceive), base.Socket);
            }
            catch (Exception exception2)
            {
                this.connectCallback2(exception2);
            }
        }

        private void OnReceive(IAsyncResult ar)
        {
            try
            {
                int num = base.Socket.EndReceive(ar);
                // Zero bytes means the proxy closed the connection before the full reply arrived.
                if (num <= 0)
                {
                    this.connectCallback2(ConnectionClosedExceptionFactory.A());
                }
                else
                {
                    base.Received = base.Received + num;
                    // Received cannot pass 8, because each receive asks only for the bytes still
                    // missing.
                    if (base.Received == 8)
                    {
                        if (base.Buffer[1] == 90)
                        {
                            this.connectCallback2(null);
                        }
                        else
                        {
                            base.Socket.Close();
                            this.connectCallback2(ProxyExceptionFactory.A(StringTable.ReadString(1850)));
                        }
                    }
                    else
                    {
                        // Continues after a partial reply. With 3 bytes in, it reads up to 5 more
                        // into Buffer[3..7].
                        base.Socket.BeginReceive(base.Buffer, base.Received, base.Buffer.Length - base.Received, SocketFlags.None, new AsyncCallback(this.OnReceive), base.Socket);
                    }
                }
            }
            catch (Exception exception)
            {
                this.connectCallback2(exception);
            }
        }
    }
}
