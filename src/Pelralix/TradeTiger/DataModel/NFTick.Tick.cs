using System;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The values of the futures and options tick (NFTick ParseFeed/ParseFeedByte) that no member of Tick holds:
    /// the open position and the buy/last traded values its parsers clear, the strike text of the contract, the
    /// open interest in market lots and its change, the texts of its parse traces and the NSE licence look-up
    /// that guards the open interest fields.
    /// </summary>
    public partial class NFTick
    {
        /// <summary>The open position, the total buy value and the last traded value; the parsers set them to 0.</summary>
        public decimal FeedOPP { get; set; }

        public decimal FeedTBV { get; set; }

        public decimal FeedLTV { get; set; }

        /// <summary>The strike text of the contract; the parsers clear it.</summary>
        public string FeedNFstrike { get; set; }

        /// <summary>The open interest in market lots and its percent change (record fields 43 and 44).</summary>
        public decimal FeedOImarketLot { get; set; }

        public decimal FeedOIpctChange { get; set; }

        /// <summary>The texts the parse traces begin with and the one that names the parse.</summary>
        private static class Core
        {
            public const string ParseIndexOutOfRangeException = "NFTick Index Exception at ";
            public const string ParseInvalidCastFloatException = "NFTick InvalidCast Exception at ";
            public const string ParseInvalidCastException = "Exception in NFTick Parse Feed :: ";
            public const string ReferenceParse = ". ";
        }

        /// <summary>
        /// The NSE licence look-up that the open interest fields wait for. No licence is held here: it refuses,
        /// and fields 43 and 44 are not read.
        /// </summary>
        private static class MarketB
        {
            public static bool LicenseNSE()
            {
                return false;
            }
        }
    }
}
