using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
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
        // the total, then all are listed at once, saved beside the program (with the indices the log-on
        // hands the exchange; a master without them is not saved) and the completion reported.
        [Fact]
        public void CashScripMasterIsListedSavedAndReportedOnlyWhenItsLastBatchArrives()
        {
            var exchange = new NCExchange { ReverseScripMaster = new Dictionary<string, string>() };
            exchange.DicCashIndexMaster = new Dictionary<string, CashIndexMaster> { { "NIFTY 50", new CashIndexMaster() } };
            string completed = null;
            exchange.OnMasterCompleted += (sender, source, count, errors) => completed = source + " " + count;
            string saved = Path.Combine(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ApplicationPath, "SearchScripMasterCash");

            exchange.ParseScripMasterData(MasterBatch(3, "2885", "RELIANCE EQ 1 0", "1594", "INFY EQ 1 0"));
            Assert.Empty(exchange.DicScripMaster);
            Assert.Null(completed);

            try
            {
                exchange.ParseScripMasterData(MasterBatch(3, "11536", "TCS EQ 1 0"));
                Assert.Equal(new[] { "11536", "1594", "2885" }, exchange.DicScripMaster.Keys.OrderBy(k => k));
                Assert.Equal("2885", exchange.ReverseScripMaster["RELIANCE"]);
                Assert.Equal("EQ", exchange.DicScripMaster["1594"].Series);
                Assert.Equal("S 3", completed);
                using (var stream = File.OpenRead(saved))
                    Assert.Equal(new[] { "11536", "1594", "2885" }, ((Dictionary<string, CashScripMaster>)((Pelralix.TradeTiger.TraderLibrary.ScripMasterSerialize)
                        new BinaryFormatter().Deserialize(stream)).DicMasterColleciton).Keys.OrderBy(k => k));
            }
            finally
            {
                File.Delete(saved);
            }
        }
    }
}
