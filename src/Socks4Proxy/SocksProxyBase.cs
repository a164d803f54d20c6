namespace Socks4Proxy {
    #region Using Directives

    using System;
    using System.Net;
    using System.Net.Sockets;
    using Pelralix.RawSocket;
    using global::Socks4Proxy;
    using Pelralix.MCastRawSocket;

    #endregion

    internal abstract class SocksProxyBase {
        private System.Net.Sockets.Socket socket;
        private string username;
        private SocketAsyncResult asyncResult;
        private byte[] buffer;
        private int received;
        protected ConnectCompletionHandler connectCallback2;
        public abstract void Connect(string host, int port);

        public abstract void Connect(System.Net.IPEndPoint remoteEndPoint);

        public abstract SocketAsyncResult BeginConnect(System.Net.IPEndPoint remoteEndPoint, ConnectCompletionHandler callback, System.Net.IPEndPoint proxyEndPoint);

        public abstract SocketAsyncResult BeginConnect(string host, int port, ConnectCompletionHandler callback, System.Net.IPEndPoint proxyEndPoint);

        public SocksProxyBase(System.Net.Sockets.Socket socket, string username)
        {
            this.Socket = socket;
            this.Username = username;
        }

        protected static byte[] EncodePort(int port)
        {
            return new byte[] { (byte)(port / 256), (byte)(port % 256) };
        }

        protected static byte[] EncodeIPv4Address(long address)
        {
            return new byte[] { (byte)((address % (long)256)), (byte)((address / (long)256) % (long)256), (byte)(((address / ((long)256 * (long)256)) % (long)256)), (byte)(address / ((long)256 * (long)256 * (long)256)) };
        }

        protected byte[] ReceiveExactly(int count)
        {
            if (count <= 0)
            {
                throw InvalidArgumentExceptionFactory.A();
            }

            byte[] data = new byte[count];
            int read = 0;
            while (read != count)
            {
                read = read + SocketReceiver.A(this.Socket, data, read, count - read, SocketFlags.None);
            }

            return data;
        }

        protected System.Net.Sockets.Socket Socket
        {
            get
            {
                return socket;
            }

            set
            {
                if (value == null)
                {
                    throw NullArgumentExceptionFactory.A();
                }

                socket = value;
            }
        }

        protected string Username
        {
            get
            {
                return username;
            }

            set
            {
                if (value == null)
                {
                    throw NullArgumentExceptionFactory.A();
                }

                username = value;
            }
        }

        protected SocketAsyncResult AsyncResult
        {
            get
            {
                return asyncResult;
            }

            set
            {
                asyncResult = value;
            }
        }

        protected byte[] Buffer
        {
            get
            {
                return buffer;
            }

            set
            {
                buffer = value;
            }
        }

        protected int Received
        {
            get
            {
                return received;
            }

            set
            {
                received = value;
            }
        }
    }
}
