using System;
using System.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Sends a request of the trading link (sign-in, stay-signed-in): the primary link is opened first when it is
        /// down, to the program's server host; the request text carries its own code.
        /// </summary>
        public void ConnectClient(Constants.TradeRequest request, string requestData)
        {
            try
            {
                TradingServer server = TradeTigerClient.Reference.TradingServer;
                if (server.PrimSClient == null || !ModelFunctions.CheckSocketConnection(server.PrimSClient))
                {
                    server.Connect(Constants.ServerHost);
                    // The link opens in the background (RawSocketClient.Connect): the request waits for it, 5 seconds at most.
                    SpinWait.SpinUntil(() => ModelFunctions.CheckSocketConnection(server.PrimSClient), TimeSpan.FromSeconds(5));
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
