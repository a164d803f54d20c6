using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Sends a request of the trading link (sign-in, stay-signed-in): the primary link is opened first when it is
        /// down; the request text carries its own code.
        /// </summary>
        public void ConnectClient(Constants.TradeRequest request, string requestData)
        {
            try
            {
                TradingServer server = TradeTigerClient.Reference.TradingServer;
                if (server.PrimSClient == null || !ModelFunctions.CheckSocketConnection(server.PrimSClient))
                {
                    server.ConnectPrimary();
                }
                server.SendToPrimary(requestData);
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("ConnectClient " + request, ex);
            }
        }
    }
}
