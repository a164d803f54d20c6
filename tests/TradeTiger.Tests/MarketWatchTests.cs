using System.Collections.Generic;
using System.IO;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TradeTigerLayer;
using Xunit;

namespace TradeTiger.Tests
{
    public class MarketWatchTests
    {
        [Fact]
        public void ASavedHeatMapReopensWithItsWindowIndexSortAndScrips()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var scrips = new List<MarketWatchItem>
            {
                new MarketWatchItem { Exchange = "NC", ScripCode = "2885" },
                new MarketWatchItem { Exchange = "NC", ScripCode = "1594" }
            };
            try
            {
                WatchListMethod.SerializeObjects(new HeatMapTemplate("Nifty map", "HeatMap_2", "Cash", "NIFTY 50", "Custom", file, scrips, 30), file);

                HeatMapTemplate back = new HeatMapTemplate().Load(file);

                Assert.Equal("HeatMap_2", back.windowKey);
                Assert.Equal("Nifty map", back.GenerateLayout());
                Assert.Equal("Cash", back.exchange);
                Assert.Equal("NIFTY 50", back.Index);
                Assert.Equal("Custom", back.sortBy);
                Assert.Equal(30, back.gridLength);
                Assert.Equal(new[] { "2885", "1594" }, back.lstSerMKT.ConvertAll(s => s.ScripCode));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AHeatMapLayoutWhoseFileIsGoneFailsToLoad()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            Assert.Throws<FileNotFoundException>(() => new HeatMapTemplate().Load(file));
        }

        // A watch list holds a scrip once: two items are the same scrip when code and exchange
        // agree, and the same code on another exchange is another scrip.
        [Fact]
        public void AWatchListHoldsAScripOnceByItsCodeAndExchange()
        {
            var comparer = new MarketWatchItem();
            var list = new List<MarketWatchItem>
            {
                new MarketWatchItem { Exchange = "NC", ScripCode = "2885", ScripName = "RELIANCE" },
                new MarketWatchItem { Exchange = "NC", ScripCode = "2885" },
                new MarketWatchItem { Exchange = "BC", ScripCode = "2885" }
            };

            var kept = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(list, comparer));

            Assert.Equal(new[] { "NC-2885", "BC-2885" }, kept.ConvertAll(i => i.Exchange + "-" + i.ScripCode));
        }

        // The quote of a watch scrip comes back with its prices, each in its own field.
        [Fact]
        public void TheQuoteOfAWatchScripComesBackFieldByField()
        {
            var quote = new TickResponse { Exchange = "NC", ScripCode = "2885", LTPrice = 245010, BidPrice = 245000, OfferPrice = 245020, High = 246500, Low = 243000 };
            TickResponse back = new TickResponse(quote.StructToByte());

            Assert.Equal("NC", back.Exchange);
            Assert.Equal("2885", back.ScripCode);
            Assert.Equal(245010, back.LTPrice);
            Assert.Equal(245000, back.BidPrice);
            Assert.Equal(245020, back.OfferPrice);
            Assert.Equal(246500, back.High);
            Assert.Equal(243000, back.Low);
        }

        // The depth of one scrip is asked by its exchange and code, and its buy and sell levels
        // come back each with its price, quantity and orders.
        [Fact]
        public void TheDepthOfAScripIsAskedByExchangeAndCodeAndItsLevelsComeBack()
        {
            MarketDepthRequest asked = new MarketDepthRequest(new MarketDepthRequest { Exchange = "NF", ScripCode = "35001" }.StructToByte());

            Assert.Equal("NF", asked.Exchange);
            Assert.Equal("35001", asked.ScripCode);

            var depth = new MarketDepthResponse
            {
                ExchangeCode = "NF", ScripCode = "35001", TotBuyQty = 900, TotSellQty = 700,
                BuyPrice1 = 1825000, BuyQty1 = 50, BuyNoOfOrder1 = 2, BuyPrice5 = 1824000, BuyQty5 = 75,
                SellPrice1 = 1825500, SellQty1 = 25, SellNoOfOrder1 = 1, SellPrice5 = 1826500, SellQty5 = 100
            };
            MarketDepthResponse back = new MarketDepthResponse(depth.StructToByte());

            Assert.Equal("NF", back.ExchangeCode);
            Assert.Equal("35001", back.ScripCode);
            Assert.Equal(900, back.TotBuyQty);
            Assert.Equal(700, back.TotSellQty);
            Assert.Equal(new[] { 1825000, 50, 2, 1824000, 75 }, new[] { back.BuyPrice1, back.BuyQty1, back.BuyNoOfOrder1, back.BuyPrice5, back.BuyQty5 });
            Assert.Equal(new[] { 1825500, 25, 1, 1826500, 100 }, new[] { back.SellPrice1, back.SellQty1, back.SellNoOfOrder1, back.SellPrice5, back.SellQty5 });
        }

        // A saved list names each scrip by the segment code the list loader reads (NCO, BCO, NFO, BFO, CDX-NF, CDX-RM,
        // BMX, NMX); each code finds its scrip in the master of its exchange, as the loader looks each line up.
        [Fact]
        public void AListInTheSegmentCodesOfASavedListFindsItsScrips()
        {
            var nc = new CashScripMaster { ScripCode = "LST1" };
            var bf = new DerScripMaster { ScripCode = "LST2" };
            var rm = new CurrencyScripMaster { ScripCode = "LST3" };
            var nx = new CommScripMaster { ScripCode = "LST4" };
            MarketData.NCScripmaster["LST1"] = nc;
            MarketData.BFScripmaster["LST2"] = bf;
            MarketData.RMScripmaster["LST3"] = rm;
            MarketData.NXScripmaster["LST4"] = nx;
            try
            {
                Assert.Same(nc, MarketData.FetchScrip("NCO", "LST1"));
                Assert.Same(bf, MarketData.FetchScrip("BFO", "LST2"));
                Assert.Same(rm, MarketData.FetchScrip("CDX-RM", "LST3"));
                Assert.Same(nx, MarketData.FetchScrip("NMX", "LST4"));
                Assert.Null(MarketData.FetchScrip("BCO", "LST1"));
            }
            finally
            {
                MarketData.NCScripmaster.Remove("LST1");
                MarketData.BFScripmaster.Remove("LST2");
                MarketData.RMScripmaster.Remove("LST3");
                MarketData.NXScripmaster.Remove("LST4");
            }
        }

        // A watch's added scrip is subscribed when no other watch holds it, and its feed is given up only when the
        // last watch that holds it drops it (the feed exchange's map of scrips to watches).
        [Fact]
        public void AScripIsSubscribedForTheFirstWatchAndUnsubscribedWithTheLast()
        {
            var exchange = new NCExchange();

            Assert.True(exchange.AddRemoveScrip("2885", "MarketWatch_1", true));
            Assert.False(exchange.AddRemoveScrip("2885", "MarketWatch_2", true));
            Assert.False(exchange.AddRemoveScrip("2885", "MarketWatch_1", true));
            Assert.False(exchange.AddRemoveScrip("2885", "MarketWatch_1", false));
            Assert.Equal(new[] { "MarketWatch_2" }, exchange.ScripInMarketWatch["2885"]);
            Assert.True(exchange.AddRemoveScrip("2885", "MarketWatch_2", false));
            Assert.False(exchange.AddRemoveScrip("1594", "MarketWatch_1", false));
        }
    }
}
