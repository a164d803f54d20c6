namespace Socks4Proxy
{
    #region Using Directives

    using System;
    using System.Net.Security;
    using System.Security.Authentication;
    using Pelralix.RawSocket;

    #endregion

    internal sealed partial class SocksProxyClient : SocksProxyBase
    {
        private string password;
        private byte[] request;
        public SocksProxyClient(System.Net.Sockets.Socket socket, string username, string password)
            : base(socket, username)
        {
            this.Password = password;
        }

        private static byte[] BuildRequest(string host, int port)
        {
            if (host == null)
            {
                throw NullArgumentExceptionFactory.A();
            }

            if (port <= 0 || port > 65535)
            {
                throw InvalidArgumentExceptionFactory.A();
            }

            if (StringByteCounter.A(host) > 255)
            {
                throw InvalidArgumentExceptionFactory.A();
            }

            byte[] message = new byte[7 + StringByteCounter.A(host)];
            message[0] = (byte)5;
            message[1] = (byte)1;
            message[2] = (byte)0;
            message[3] = (byte)3;
            message[4] = (byte)StringByteCounter.A(host);
            ByteArrayCopier.A(StringEncoder.A(DefaultEncodingProvider.A(), host), 0, message, 5, StringByteCounter.A(host));
            ByteArrayCopier.A(SocksProxyBase.EncodePort(port), 0, message, StringByteCounter.A(host) + 5, 2);
            return message;
        }

        private static byte[] BuildRequest(System.Net.IPEndPoint endPoint)
        {
            if (endPoint == null)
            {
                throw NullArgumentExceptionFactory.A();
            }

            byte[] message = new byte[10];
            message[0] = (byte)5;
            message[1] = (byte)1;
            message[2] = (byte)0;
            message[3] = (byte)1;
            ByteArrayCopier.A(SocksProxyBase.EncodeIPv4Address(AddressToLongConverter.A(EndPointAddressGetter.A(endPoint))), 0, message, 4, 4);
            ByteArrayCopier.A(SocksProxyBase.EncodePort(EndPointPortGetter.A(endPoint)), 0, message, 8, 2);
            return message;
        }

        public override void Connect(string host, int port)
        {
            this.SendRequest(BuildRequest(host, port));
        }

        public override void Connect(System.Net.IPEndPoint remoteEndPoint)
        {
            this.SendRequest(BuildRequest(remoteEndPoint));
        }

        private void SendRequest(byte[] message)
        {
            this.Negotiate();
            SocketSender.A(this.Socket, message);
            byte[] reply = base.ReceiveExactly(4);
            if (reply[1] != 0)
            {
                SocketCloser.A(this.Socket);
                throw SocksReplyErrorFactory.A(reply[1]);
            }

            switch (reply[3])
            {
                case 1:
                {
                    reply = base.ReceiveExactly(6);
                    return;
                }

                case 3:
                {
                    reply = base.ReceiveExactly(1);
                    reply = base.ReceiveExactly(reply[0] + 2);
                    return;
                }

                case 4:
                {
                    reply = base.ReceiveExactly(18);
                    return;
                }

                default:
                {
                    SocketCloser.A(this.Socket);
                    throw ProtocolErrorFactory.A();
                }
            }
        }

        /// <summary>
        /// The SOCKS5 greeting offers two methods: 0 (no authentication) and 2 (user name and password).
        /// </summary>
        private static readonly byte[] Greeting = new byte[] { 5, 2, 0, 2 };

        private void Negotiate()
        {
            SocketSender.A(this.Socket, Greeting);
            byte[] reply = base.ReceiveExactly(2);
            SocksAuthenticator authenticator;
            switch (reply[1])
            {
                case 0:
                {
                    authenticator = new NoAuthenticator(this.Socket);
                    break;
                }

                case 2:
                {
                    authenticator = new UsernamePasswordAuthenticator(this.Socket, this.Username, this.Password);
                    break;
                }

                default:
                {
                    SocketCloser.A(this.Socket);
                    throw ConnectionClosedExceptionFactory.A();
                }
            }

            authenticator.Authenticate();
        }

        private void OnProxyConnected(System.IAsyncResult result)
        {
            try
            {
                this.Socket.EndConnect(result);
                SocketSendStarter.A(this.Socket, Greeting, 0, Greeting.Length, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnGreetingSent), this.Socket);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
            }
        }

        public override SocketAsyncResult BeginConnect(string host, int port, ConnectCompletionHandler callback, System.Net.IPEndPoint proxyEndPoint)
        {
            connectCallback2 = callback;
            this.Request = BuildRequest(host, port);
            SocketConnectStarter.B(this.Socket, proxyEndPoint, new System.AsyncCallback(this.OnProxyConnected), this.Socket);
            this.AsyncResult = new SocketAsyncResult();
            return this.AsyncResult;
        }

        public override SocketAsyncResult BeginConnect(System.Net.IPEndPoint remoteEndPoint, ConnectCompletionHandler callback, System.Net.IPEndPoint proxyEndPoint)
        {
            connectCallback2 = callback;
            this.Request = BuildRequest(remoteEndPoint);
            SocketConnectStarter.B(this.Socket, proxyEndPoint, new System.AsyncCallback(this.OnProxyConnected), this.Socket);
            this.AsyncResult = new SocketAsyncResult();
            return this.AsyncResult;
        }

        private void OnGreetingSent(System.IAsyncResult result)
        {
            try
            {
                SocketConnectCompleter.A(this.Socket, result);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
                return;
            }

            try
            {
                this.Buffer = new byte[1024];
                this.Received = 0;
                SocketReceiveStarter.A(this.Socket, this.Buffer, 0, this.Buffer.Length, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnMethodReceived), this.Socket);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
            }
        }

        private void OnMethodReceived(System.IAsyncResult result)
        {
            try
            {
                this.Received = this.Received + SocketReceiveEnder.A(this.Socket, result);
                if (this.Received <= 0)
                {
                    throw ConnectionClosedExceptionFactory.A();
                }
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
                return;
            }

            try
            {
                if (this.Received < 2)
                {
                    SocketReceiveStarter.A(this.Socket, this.Buffer, this.Received, this.Buffer.Length - this.Received, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnMethodReceived), this.Socket);
                }
                else
                {
                    SocksAuthenticator handshake;
                    switch (this.Buffer[1])
                    {
                        case 0:
                        {
                            handshake = new NoAuthenticator(this.Socket);
                            break;
                        }

                        case 2:
                        {
                            handshake = new UsernamePasswordAuthenticator(this.Socket, this.Username, this.Password);
                            break;
                        }

                        default:
                        {
                            ErrorNotifier.A(connectCallback2, ConnectionClosedExceptionFactory.A());
                            return;
                        }
                    }

                    handshake.BeginAuthenticate(new AuthCompletionCallback(this.OnHandshakeCompleted));
                }
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
            }
        }

        private void OnHandshakeCompleted(System.Exception error)
        {
            if (error != null)
            {
                ErrorNotifier.A(connectCallback2, error);
                return;
            }

            try
            {
                SocketSendStarter.A(this.Socket, this.Request, 0, this.Request.Length, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnRequestSent), this.Socket);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
            }
        }

        private void OnRequestSent(System.IAsyncResult result)
        {
            try
            {
                SocketConnectCompleter.A(this.Socket, result);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
                return;
            }

            try
            {
                this.Buffer = new byte[5];
                this.Received = 0;
                SocketReceiveStarter.A(this.Socket, this.Buffer, 0, this.Buffer.Length, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnReplyHeaderReceived), this.Socket);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
            }
        }

        private void OnReplyHeaderReceived(System.IAsyncResult result)
        {
            try
            {
                this.Received = this.Received + SocketReceiveEnder.A(this.Socket, result);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
                return;
            }

            try
            {
                if (this.Received == this.Buffer.Length)
                {
                    this.ReceiveReplyAddress(this.Buffer);
                }
                else
                {
                    SocketReceiveStarter.A(this.Socket, this.Buffer, this.Received, this.Buffer.Length - this.Received, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnReplyHeaderReceived), this.Socket);
                }
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
            }
        }

        private void ReceiveReplyAddress(byte[] header)
        {
            if (header[1] != 0)
            {
                SocketCloser.A(this.Socket);
                throw SocksReplyErrorFactory.A(header[1]);
            }

            switch (header[3])
            {
                case 1:
                {
                    this.Buffer = new byte[5];
                    break;
                }

                case 3:
                {
                    this.Buffer = new byte[header[4] + 2];
                    break;
                }

                case 4:
                {
                    this.Buffer = new byte[17];
                    break;
                }

                default:
                {
                    throw ProtocolErrorFactory.A();
                }
            }

            this.Received = 0;
            SocketReceiveStarter.A(this.Socket, this.Buffer, 0, this.Buffer.Length, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnReplyAddressReceived), this.Socket);
        }

        private void OnReplyAddressReceived(System.IAsyncResult result)
        {
            try
            {
                this.Received = this.Received + SocketReceiveEnder.A(this.Socket, result);
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
                return;
            }

            try
            {
                if (this.Received == this.Buffer.Length)
                {
                    ErrorNotifier.A(connectCallback2, null);
                }
                else
                {
                    SocketReceiveStarter.A(this.Socket, this.Buffer, this.Received, this.Buffer.Length - this.Received, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(this.OnReplyAddressReceived), this.Socket);
                }
            }
            catch (System.Exception ex)
            {
                ErrorNotifier.A(connectCallback2, ex);
            }
        }

        private string Password
        {
            get
            {
                return password;
            }

            set
            {
                if (value == null)
                {
                    throw NullArgumentExceptionFactory.A();
                }

                password = value;
            }
        }

        private byte[] Request
        {
            get
            {
                return request;
            }

            set
            {
                request = value;
            }
        }
    }

}
