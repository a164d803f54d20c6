namespace Socks4Proxy {
    #region Using Directives

    using System;
    using System.Threading;
    using Pelralix.RawSocket;

    #endregion

    internal abstract class SocksAuthenticator
    {
        private byte[] buffer;
        private System.Net.Sockets.Socket socket;
        protected AuthCompletionCallback authCallback;
        private int received;

        public abstract void Authenticate();

        public abstract void BeginAuthenticate(AuthCompletionCallback callback);

        public SocksAuthenticator(System.Net.Sockets.Socket socket)
        {
            this.Socket = socket;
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

    internal class SocketAsyncResult : System.IAsyncResult
    {
        private object asyncState;
        private System.Threading.ManualResetEvent waitHandle;
        internal bool isCompleted = true;
        public SocketAsyncResult()
        {
        }
        internal void Complete()
        {
            asyncState = null;
            isCompleted = true;
            if (waitHandle != null)
            {
                EventSignaler.A(waitHandle);
            }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public object AsyncState
        {
            get { return asyncState; }
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get
            {
                if (waitHandle == null)
                {
                    waitHandle = WaitHandleFactory.A(false);
                }

                return waitHandle;
            }
        }
    }
}
