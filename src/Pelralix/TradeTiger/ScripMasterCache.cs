using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The scrip masters of the feed exchanges: the feed log-on (TradeTigerClient.FeedServerLoggedOn)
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
        /// Sends the exchange's scrip master request (FeedExchange.MasterRequest) on the feed link; the reply
        /// (FeedDataProcessor.IntegrateData) goes to the exchange's parser (ParseScripMasterData).
        /// </summary>
        private static void Request(FeedExchange exchange)
        {
            TradeTigerClient.Reference.FeedServer.SendRawRequest(exchange.MasterRequest());
        }
    }
}
