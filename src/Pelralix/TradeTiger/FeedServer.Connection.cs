using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// FeedServer's fields, its connection settings, the connect of its primary and secondary clients and their close
    /// (FeedServer's constructor, ping and log-out members, in another file, are not compiled).
    /// </summary>
    public partial class FeedServer
    {
        private int _clientID;
        private int _pwd;
        private string _checkSum = String.Empty;
        private int _primaryPort, _secondaryPort;
        public int primaryServerConnId;
        public CRawClient PrimClient;
        public CRawClient SecClient;
        public bool IsSecondaryConnectionProcess;

        public int ConnId
        {
            get { return _clientID; }
            set { _clientID = value; }
        }

        public int Session
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        /// <summary>
        /// ServerIP reads and writes the _checkSum field, which is the host handed to
        /// CRawClient.Connect.
        /// </summary>
        public string ServerIP
        {
            get { return _checkSum; }
            set { _checkSum = value; }
        }

        public int PrimaryPort
        {
            get { return _primaryPort; }
            set { _primaryPort = value; }
        }

        public int SecondaryPort
        {
            get { return _secondaryPort; }
            set { _secondaryPort = value; }
        }

        internal void Initialize()
        {
            try
            {
                // Relies on ServerIP already being set; if it is not, the connect uses the
                // empty-string default of _checkSum.
                var result = PrimClient.ReconnectRequest(_checkSum, _primaryPort);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }

        internal void Initialize(string serverIP)
        {
            try
            {
                // Must be set before Initialize(), which reads the field directly.
                ServerIP = serverIP;
                Initialize();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Has no try/catch, so any failure in Connect reaches the caller, after the flag
        /// has already been set to true.
        /// </summary>
        internal void SecondarySocketInitialize()
        {
            IsSecondaryConnectionProcess = true;
            var result = SecClient.ReconnectRequest(_checkSum, _secondaryPort);
        }

        /// <summary>
        /// Both closes share one try block, so if closing the primary throws, the secondary is
        /// never closed.
        /// </summary>
        internal void CloseConnections()
        {
            try
            {
                PrimClient.Disconnect(false);
                SecClient.Disconnect(false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }
    }
}
