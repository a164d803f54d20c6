using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the voice logger's menu handlers (MainWindow.RbnMnuItmNSEBSE_Click, RbnmnuItmVoiceLogger*_Click,
    /// RbnmnuItmNSEFO_Click ... RbnmnuItmMCXCURR_Click, which the ribbon names) read. The voice log's rows come back
    /// as admin report packets of the trading server
    /// (NCTExchange: while IsVoiceLoggerClick is set they go to the voice logger's writer).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>A new, empty report request header, which each voice logger handler fills.</summary>
        private OrderReportHeader GetOrderReportHeader()
        {
            return new OrderReportHeader();
        }

        /// <summary>A new, empty request envelope, which each voice logger handler fills and sends as text.</summary>
        private DynaPreRequestHeader GetdynaPreRequestHeader()
        {
            return new DynaPreRequestHeader();
        }

        /// <summary>The token the request envelope carries: the access token the program keeps for its service requests.</summary>
        private static class Connector
        {
            internal static string GetToken()
            {
                return Utility.AccessToken;
            }
        }

        /// <summary>
        /// The voice logger's request sender over the client: the request text goes out on the client's trading link
        /// (primary), as the client's other trading requests do (A.LHU).
        /// </summary>
        private sealed class Decoder
        {
            private readonly TradeTigerClient client;

            internal Decoder(TradeTigerClient client)
            {
                this.client = client;
            }

            internal void FetchVoiceLogger(string request, bool flag)
            {
                client.TradingServer.SendToPrimary(request, flag);
            }
        }
    }
}
