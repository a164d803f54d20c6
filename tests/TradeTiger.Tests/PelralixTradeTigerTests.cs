using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger;
using Xunit;

namespace TradeTiger.Tests
{
    public class PelralixTradeTigerTests
    {
        // The derivative contract list request: F&O exchanges ask for 60 third-level columns,
        // currency and commodity exchanges for 63; an unknown code leaves the request unset.
        [Fact]
        public void DerivativeScripMasterRequestChoosesColumnsByExchange()
        {
            var nseFo = new DFTDerivativeScripMasterRequest((short)exchangeCodes.NFO, 7);
            var ncdex = new DFTDerivativeScripMasterRequest((short)exchangeCodes.NCO, 7);
            var unknown = new DFTDerivativeScripMasterRequest(99, 7);

            Assert.Equal(60, nseFo.treq);
            Assert.Equal(2047, nseFo.req);
            Assert.Equal(7, nseFo.Version);
            Assert.Equal(63, ncdex.treq);
            Assert.Equal(0, unknown.treq);
            Assert.Equal(0, unknown.Version);
            Assert.Equal(11, unknown.digits);
        }

        // A cash scrip master batch as the feed sends it: eight header fields, the download's total,
        // the batch's count, then code and "symbol series ... flag" pairs (flag 0 adds the scrip).
        private static string[] MasterBatch(int total, params string[] pairs)
        {
            return new string[8].Concat(new[] { total.ToString(), (pairs.Length / 2).ToString() }).Concat(pairs).ToArray();
        }

        // The scrip master downloads in batches: scrips are held back until the batch that completes
        // the total, then all are listed at once. (The save and the completion report after it read
        // Global Constants, whose WPF fields do not load under Mono.)
        [Fact]
        public void CashScripMasterIsListedOnlyWhenItsLastBatchArrives()
        {
            var exchange = new NCExchange { ReverseScripMaster = new Dictionary<string, string>() };

            exchange.ParseScripMasterData(MasterBatch(3, "2885", "RELIANCE EQ 1 0", "1594", "INFY EQ 1 0"));
            Assert.Empty(exchange.DicScripMaster);

            exchange.ParseScripMasterData(MasterBatch(3, "11536", "TCS EQ 1 0"));
            Assert.Equal(new[] { "11536", "1594", "2885" }, exchange.DicScripMaster.Keys.OrderBy(k => k));
            Assert.Equal("2885", exchange.ReverseScripMaster["RELIANCE"]);
            Assert.Equal("EQ", exchange.DicScripMaster["1594"].Series);
        }
    }
}
