using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The scrip masters of the feed exchanges, written from its callers: the feed log-on (TradeTigerClient.FeedServerLoggedOn)
    /// downloads them when the scrip master file is missing and loads the saved copies otherwise; the smart search reads a
    /// scrip of them (GetScrip).
    /// </summary>
    public sealed class ScripMasterCache
    {
        public static readonly ScripMasterCache Instance = new ScripMasterCache();

        /// <summary>The feed codes of the feed exchanges (FeedServerExchanges.GetExchangeOfCode).</summary>
        private static readonly string[] FeedExchangeCodes = { "NC", "BC", "NF", "BF", "RN", "MX", "RM", "NX", "MF" };

        private ScripMasterCache()
        {
        }

        /// <summary>Asks the feed server for the scrip master of each open feed exchange.</summary>
        public void Download()
        {
            foreach (FeedExchange exchange in Exchanges)
                Request(exchange);
        }

        /// <summary>
        /// Loads each open feed exchange's saved scrip master (FeedExchange.LoadData); an exchange without a saved copy
        /// has its master downloaded.
        /// </summary>
        public void Load()
        {
            foreach (FeedExchange exchange in Exchanges)
            {
                if (!exchange.LoadData())
                    Request(exchange);
            }
        }

        /// <summary>The scrip of the code in the exchange's scrip master (MarketData.FetchScrip); null when none.</summary>
        public static object GetScrip(string exchange, string scripCode)
        {
            return MarketData.FetchScrip(exchange, scripCode);
        }

        private static IEnumerable<FeedExchange> Exchanges
        {
            get
            {
                FeedServerExchanges feed = TradeTigerClient.Reference.FeedServerExchanges;
                return FeedExchangeCodes.Select(feed.GetExchangeOfCode).Where(exchange => exchange != null).ToList();
            }
        }

        /// <summary>
        /// The scrip master request of an exchange in the layout of the feed link's requests: "T=T", the session id, the
        /// code Master, the exchange's name, "T" and its feed code, joined by RequestSplit and ended by RequestEnd. The
        /// reply (FeedDataProcessor.IntegrateData) goes to the exchange's parser (ParseScripMasterData).
        /// </summary>
        private static void Request(FeedExchange exchange)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
            buffer.Append((int)Constants.RequestTranCode.Master).Append(Constants.RequestSplit);
            buffer.Append(exchange.ExchangeName).Append(Constants.RequestSplit);
            buffer.Append("T").Append(Constants.RequestSplit);
            buffer.Append(exchange.ExchangeCode).Append(Constants.RequestEnd);
            TradeTigerClient.Reference.FeedServer.SendRawRequest(buffer.ToString());
        }
    }
}
