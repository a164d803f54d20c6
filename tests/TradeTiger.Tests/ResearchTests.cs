using System;
using Pelralix.TradeTiger.Research;
using Xunit;

namespace TradeTiger.Tests
{
    public class ResearchTests
    {
        private static ResearchCallBaseData Call(string side, string status, string cmp, string entry, string target1, string target2)
        {
            return new ResearchCallBaseData
            {
                OrderTradeType = side, CallStatus = status, CMP = cmp,
                BuySellRate1 = entry, Target1 = target1, Target2 = target2
            };
        }

        [Fact]
        public void AnOpenCallShowsItsReturnsFromThePriceAndIsClosedByItsCloseCode()
        {
            ResearchCallBaseData call = Call("BUY", "OP", "200", "160", "240", "250");
            call.CloseCallType = "OP";

            Assert.Equal("25", call.Returns);
            Assert.Equal("25%", call.ToDateReturn);
            Assert.Equal("OP", call.StatusForGrid);

            call.CloseCallType = "TA";
            call.CallStatus = "CL";
            call.ExitPrice = "240";

            Assert.Equal("CL", call.StatusForGrid);
            Assert.Equal("Target 1 Achieved", call.Remarks);
            Assert.Equal(" - ", call.Returns);
            Assert.Equal("50%", call.ToDateReturn);
        }

        [Fact]
        public void ASellCallGainsWhenThePriceFallsAndUsesTargetOneWithoutTargetTwo()
        {
            ResearchCallBaseData call = Call("SELL", "PC", "200", "250", "150", "0");

            Assert.Equal("25", call.Returns);
            Assert.Equal("20%", call.ToDateReturn);
        }

        [Fact]
        public void WithoutAPriceOrAnEntryRateNoReturnIsShown()
        {
            Assert.Equal(string.Empty, Call("BUY", "OP", "", "160", "240", "250").Returns);
            Assert.Equal(string.Empty, Call("BUY", "OP", "200", "0", "240", "250").ToDateReturn);
            Assert.Equal(string.Empty, Call("HOLD", "OP", "200", "160", "240", "250").Returns);
        }

        [Fact]
        public void CloseCodesGroupIntoOpenClosedAndPartlyClosed()
        {
            ResearchCallBaseData call = new ResearchCallBaseData();
            foreach (string code in new[] { "T1", "HD" }) { call.CloseCallType = code; Assert.Equal("OP", call.StatusForGrid); }
            foreach (string code in new[] { "SL", "SL1", "EX", "BP", "BL", "ES" }) { call.CloseCallType = code; Assert.Equal("CL", call.StatusForGrid); }
            foreach (string code in new[] { "PP", "PE" }) { call.CloseCallType = code; Assert.Equal("PC", call.StatusForGrid); }

            call.CloseCallType = "XX";
            Assert.Throws<ArgumentException>(() => call.StatusForGrid);
            Assert.Equal(string.Empty, call.Remarks);
        }

        [Fact]
        public void ProductsFallIntoBasicOrAdvancedAndIntoTheirWatches()
        {
            Assert.Equal("Basic", ResearchUtility.IsBasicResearchCall(ResearchUtility.ResNiftyPairTrading));
            Assert.Equal("Advanced", ResearchUtility.IsBasicResearchCall(ResearchUtility.ResIntraday));
            Assert.Equal("Advanced", ResearchUtility.IsBasicResearchCall("unknown"));
            Assert.True(ResearchUtility.IsCommWatchCall(ResearchUtility.ResInterCommSpread));
            Assert.False(ResearchUtility.IsCallWatchCall(ResearchUtility.ResIntraday));
            Assert.True(ResearchUtility.IsTodayWatchCall(ResearchUtility.ResIntraday));
        }
    }
}
