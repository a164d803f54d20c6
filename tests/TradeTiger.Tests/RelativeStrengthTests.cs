using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.RelativeStrength;
using Xunit;

namespace TradeTiger.Tests
{
    // The relative strength analyser reads the server's replies and hands the rows to the screen.
    public class RelativeStrengthTests
    {
        private static RSIDataEventArg Process(RSIAnalyzer analyzer, string[] reply, string reqId, int reqType)
        {
            RSIDataEventArg raised = null;
            analyzer.OnRsiDataIn += (sender, e) => raised = e;
            analyzer.ProcessData(reply, reqId, reqType);
            return raised;
        }

        [Fact]
        public void AUserDefinedBasketIsMeasuredAgainstBothIndices()
        {
            SAConstants.UserDefinedType = 0;
            SAConstants.BothUdfPdfFrmServer = false;
            SAConstants.IndexCodeAll = "NIFTY";
            SAConstants.IndexCodeSelective = "SENSEX";
            DefinedIndicesDB.USER_DEFINED_INDICES.Clear();
            TradeCalc.ClearUserDefDicForRS();
            TradeCalc.LoadUserDefDicForRS("NIFTY", new List<MarketWatchItem> { new MarketWatchItem { Token = "A1", ScripExchange = "0" }, new MarketWatchItem { Token = "A2", ScripExchange = "0" } });
            TradeCalc.LoadUserDefDicForRS("SENSEX", new List<MarketWatchItem> { new MarketWatchItem { Token = "A1", ScripExchange = "0" } });

            // Records of five: basket, constituent, old value, new value, change.
            var e = Process(new RSIAnalyzer(), new[] { "H", "MYBASKET", "A1", "120", "150", "1.5", "MYBASKET", "A2", "130", "150", "2" }, "R1", 4);

            Assert.Equal(2, e.RsiType);
            Assert.Equal(new[] { "A1", "A2", "NIFTY", "SENSEX" }, e.RSIData.ConvertAll(row => row.PeriodName));
            Assert.Equal(125.00m, e.RSIData[0].RSI);
            Assert.Equal(115.38m, e.RSIData[1].RSI);
            // Against NIFTY both constituents count (300 over 250), against SENSEX only A1 (150 over 120).
            Assert.Equal(120.00m, e.RSIData[2].RSI);
            Assert.Equal(20.0, e.RSIData[2].PerChange);
            Assert.Equal(125.00m, e.RSIData[3].RSI);
            Assert.Equal(25.0, e.RSIData[3].PerChange);
            DefinedIndicesDB.USER_DEFINED_INDICES.Clear();
            TradeCalc.ClearUserDefDicForRS();
        }

        [Fact]
        public void WithSeveralRequestsTheRowsWaitForTheLastReply()
        {
            SAConstants.BothUdfPdfFrmServer = true;
            var analyzer = new RSIAnalyzer();
            analyzer.lstReqID.AddRange(new[] { "R1", "R2" });
            try
            {
                // Records of four: scrip, date, relative strength, change.
                Assert.Null(Process(analyzer, new[] { "H", "INFY", "20240131", "105.5", "2.25" }, "R1", 2));
                var e = Process(analyzer, new[] { "H", "TCS", "31-01-2024", "98", "-1.5" }, "R2", 2);

                Assert.Equal(2, e.RsiType);
                Assert.Equal(new[] { "INFY", "TCS" }, e.RSIData.ConvertAll(row => row.ScripName));
                Assert.Equal(new[] { "31 Jan 2024", "31 Jan 2024" }, e.RSIData.ConvertAll(row => row.PeriodName));
                Assert.Equal(105.5m, e.RSIData[0].RSI);
                Assert.Equal(-1.5, e.RSIData[1].PerChange);
                Assert.Empty(analyzer.lstReqID);

                // A cut record drops the reply: nothing is raised and the request stays pending.
                analyzer.lstReqID.Add("R3");
                Assert.Null(Process(analyzer, new[] { "H", "INFY", "20240131", "105.5" }, "R3", 3));
                Assert.Equal(new[] { "R3" }, analyzer.lstReqID);
            }
            finally
            {
                SAConstants.BothUdfPdfFrmServer = false;
            }
        }
    }
}
