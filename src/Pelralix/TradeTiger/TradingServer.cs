/*
 * Holds the two raw socket links to a trading server, a primary and a secondary, together with the
 * host and port pair they connect to. The constructor picks the port pair and sets
 * Constants.IsSSLRequired from a registry value. Connect applies the server address through
 * ModelFunctions and then opens the primary link. Each connect call builds a fresh socket,
 * stopping and destroying any previous one first. Replies on the primary are framed by EOT and
 * passed on through PrimSClient_OnDataIn, messages go out through SendToPrimary, SendToSecondary
 * or SendTradingData, and Shutdown closes both links.
 */
using Pelralix.RawSocket;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;

namespace Pelralix.TradeTiger
{
    public class TradingServer
    {
        /// <summary>
        /// Replaced by each ConnectPrimary call and null until the first one; SendToPrimary and
        /// StopPrimaryQueue check for that.
        /// </summary>
        public CRawSClient PrimSClient;

        /// <summary>
        /// Replaced by each ConnectSecondary call and null until the first one.
        /// </summary>
        public CRawSClient SecSClient;

        private int connId;

        private string serverIP;

        private int primaryPort;

        private int secondaryPort;

        public int ConnId
        {
            get
            {
                return this.connId;
            }
            set
            {
                this.connId = value;
            }
        }

        public string ServerIP
        {
            get
            {
                return this.serverIP;
            }
            set
            {
                this.serverIP = value;
            }
        }

        public int PrimaryPort
        {
            get
            {
                return this.primaryPort;
            }
            set
            {
                this.primaryPort = value;
            }
        }

        public int SecondaryPort
        {
            get
            {
                return this.secondaryPort;
            }
            set
            {
                this.secondaryPort = value;
            }
        }

        public TradingServer()
        {
            int num = 0;
            // Reads UseSSL under the path from GetWowKeyPath: a value of exactly 1 selects ports
            // 21345 and 21346, and any other value or a failed read selects 20345 and 20346.
            if (ConfigurationModel.ReadLocalMachineRegistryKeyStringValue(string.Concat(ConfigurationModel.GetWowKeyPath(), "UseSSL"), ref num) && num == 1)
            {
                Constants.IsSSLRequired = false;
                this.PrimaryPort = 21345;
                this.SecondaryPort = 21346;
            }
            else
            {
                Constants.IsSSLRequired = true;
                this.PrimaryPort = 20345;
                this.SecondaryPort = 20346;
            }
        }

        internal void ConnectPrimary()
        {
            try
            {
                // An existing link has its queue stopped and is destroyed first, so a reconnect
                // replaces the old socket rather than adding a second one.
                if (this.PrimSClient != null)
                {
                    ModelFunctions.Stop_OthersQueue(this.PrimSClient, false);
                    TraderGeneralEvents.DestroyClient(this.PrimSClient);
                }
                this.PrimSClient = ModelFunctions.AddRawSocket("Prim");
                // EOT is set as the end-of-line marker before the reply handler is attached and
                // the socket connects.
                this.PrimSClient.EOL = Constants.EOT;
                this.PrimSClient.OnDataIn += this.PrimSClient_OnDataIn;
                this.PrimSClient.RemoteHost = this.ServerIP;
                this.PrimSClient.RemotePort = this.PrimaryPort;
                ModelFunctions.ConnectSocket(this.PrimSClient);
            }
            catch (Exception ex)
            {
                // A failure while replacing or connecting is logged, and PrimSClient keeps
                // whatever was assigned before the throw.
                ExceptionUtility.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// A reply of the primary link (one text up to its EOT, as the feed link's messages): its fields, with the header
        /// they carry, go to TradingServerExchanges.PutInQTrade, which queues them on the link of the header's segment.
        /// </summary>
        private void PrimSClient_OnDataIn(object sender, DataInEventArgs e)
        {
            string[] reply = ((CRawSClient)sender).TakeReply(e);
            if (reply != null)
            {
                TradeTigerClient.Reference.TradingServerExchanges.PutInQTrade(OrderReportHeader.GetHeader(reply), reply);
            }
        }

        internal void Connect(string serverAddress)
        {
            ModelFunctions.Connect_TradingServer(this, serverAddress);
            // Only the primary link is opened here; the secondary needs its own ConnectSecondary
            // call.
            this.ConnectPrimary();
        }

        internal void ConnectSecondary()
        {
            if (this.SecSClient != null)
            {
                ModelFunctions.Stop_OthersQueue(this.SecSClient, false);
                TraderGeneralEvents.DestroyClient(this.SecSClient);
            }
            // The secondary gets no EOL and no OnDataIn handler, so its replies do not pass
            // through PrimSClient_OnDataIn. There is no try here either, so exceptions reach the
            // caller.
            this.SecSClient = ModelFunctions.AddRawSocket("Sec");
            this.SecSClient.RemoteHost = this.ServerIP;
            this.SecSClient.RemotePort = this.SecondaryPort;
            ModelFunctions.ConnectSocket(this.SecSClient);
        }

        internal void SendToPrimary(string message, bool flag = false)
        {
            // The header is built from the message before the null check, and the write event
            // fires only after the data has been handed to the socket.
            OrderReportHeader orderRpt = GlobalFunctions.AssignOrderReportHeaderValues(message, Constants.Server.Primary);
            if (this.PrimSClient != null)
            {
                ModelFunctions.SendData(this.PrimSClient, message);
                TraderGeneralEvents.OnServerWrite(GeneralEvents.Reference, Constants.Server.Primary, orderRpt, message);
            }
            else
            {
                ExceptionUtility.LogError("Primary socket not created to send data");
            }
        }

        internal void SendToSecondary(string message)
        {
            if (this.SecSClient != null)
            {
                ModelFunctions.SendData(this.SecSClient, message);
            }
            else
            {
                ExceptionUtility.LogError("Secondary socket not created to send data");
            }
        }

        internal void StopPrimaryQueue(bool stop)
        {
            if (this.PrimSClient != null)
            {
                ModelFunctions.Stop_OthersQueue(this.PrimSClient, stop);
            }
        }

        internal void StopSecondaryQueue()
        {
            // Only a connected secondary is stopped, and always with true, while the primary's
            // stop flag comes from the caller.
            if (this.SecSClient != null && ModelFunctions.CheckSocketConnection(this.SecSClient))
            {
                ModelFunctions.Stop_OthersQueue(this.SecSClient, true);
            }
        }

        /// <summary>
        /// Each link is shut down in its own try, so an exception on the primary does not skip the secondary.
        /// </summary>
        internal void Shutdown()
        {
            try
            {
                if (this.PrimSClient != null)
                {
                    TraderFunctions.Shutdown(this.PrimSClient);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.WriteLog(ex);
            }
            try
            {
                if (this.SecSClient != null)
                {
                    TraderFunctions.Shutdown(this.SecSClient);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.WriteLog(ex);
            }
        }

        internal void SendTradingData(string message)
        {
            // Unlike SendToPrimary, this goes through TradingServerFunctions, checks PrimSClient
            // for null nowhere in this method and raises no OnServerWrite event.
            TradingServerFunctions.SendData(this.PrimSClient, message);
        }
    }
}
