using NC7207 = FeedStructures.NC7207;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.ActionWatch;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    // The index, advance-decline and action watch data the indices, exchange indices, ticker,
    // tick query and action watch screens show (the screens themselves are WPF).
    public class IndicesTests
    {
        private static MarketIndex Index(string value)
        {
            return new MarketIndex("26000", "NIFTY 50", value, "22550.5", "22300", "22400", "22512.25", "0.4", "23000", "19000",
                "31", "19", "15234.5", "+", "NSE", "15:30:00", "0.52", "100.5");
        }

        [Fact]
        public void AnIndexRecordIsReadWithItsChangeFromTheNewFieldsAndNetChangeFromOpenToClose()
        {
            MarketIndex index = Index("22512.25");

            Assert.True(index.IsParsed);
            Assert.Equal("NIFTY 50", index.IndexName);
            Assert.Equal(22512.25f, index.LTP);
            Assert.Equal(0.52f, index.ChangePercent);
            Assert.Equal(100.5f, index.ChangePoints);
            Assert.Equal(112.25f, index.NetChange);
            Assert.Equal(31L, index.NoOfUpMove);
            Assert.Equal(Exchange.NSE, index.Exchange);
        }

        [Fact]
        public void AnIndexRecordWithAValueThatIsNoNumberIsNotParsed()
        {
            Assert.False(Index("22,51x").IsParsed);
        }

        // The indices window (AllIndicesControl, WPF) lists the indices of MarketData.IndexValues that rose on all four
        // figures or whose Product is "IN". An index of the feed that fell (its record as the feed's NC7207 writes it, as
        // the feed link hands it to the exchange) is filed with that product.
        [Fact]
        public void AFallingIndexOfTheFeedIsFiledAsAnIndexThatTheIndicesWindowLists()
        {
            var record = new NC7207 { Exchange = "NC", TranCode = (int)Constants.RequestTranCode.MarketIndex, NoRecs = 1, IndexCode = 26099,
                IndexName = "FALLING INDEX", CurrentValue = 2240000, ClosingIndex = 2250000, PercentChange = -44, NetChangeIndicator = "-" };
            new NCExchange { ExchangeCode = "NC" }.UpdateMarketIndex(record.ToString());

            MarketIndex index = MarketData.IndexValues["26099"];
            Assert.Equal(new object[] { 22400f, 22500f, "IN" }, new object[] { index.LTP, index.PreviousClosePrice, index.Product });
        }

        [Fact]
        public void AdvanceDeclineIsFiledUnderItsMarketAndAnUnknownMarketStaysUnknown()
        {
            var fno = new MarketADS("EX_MARKET_NSEFO", "1250.5", "120", "80", "5", "26000");
            var other = new MarketADS("EX_MARKET_XYZ", "10", "1", "2", "3", "1");
            var broken = new MarketADS("EX_MARKET_MCX", "n/a", "1", "2", "3", "1");

            Assert.True(fno.IsParsed);
            Assert.Equal(Constants.ExCode.NseFNO, fno.ExCode);
            Assert.Equal("120", fno.Advance);
            Assert.True(other.IsParsed);
            Assert.Equal(Constants.ExCode.UnKnown, other.ExCode);
            Assert.False(broken.IsParsed);
            Assert.Equal(Constants.ExCode.MCX, broken.ExCode);
        }

        [Fact]
        public void TheActionWatchAsksForEachFeedUnderItsCompanyId()
        {
            Assert.Equal("FUT_OPT", CommonAppSettings.ConvertNameToCompanyID("NSE_FUT_OPT"));
            Assert.Equal("Indices", CommonAppSettings.ConvertNameToCompanyID("BSE_INDICES"));
            Assert.Equal("NCDX", CommonAppSettings.ConvertNameToCompanyID("NCDE"));
            Assert.Equal("UCX", CommonAppSettings.ConvertNameToCompanyID("UCX"));
        }
    }
}
