using Pelralix.TradeTiger.SpanCalculator;
using Xunit;

namespace TradeTiger.Tests
{
    // The span calculator sends its positions as one record each (string.Join of the positions).
    public class SpanCalculatorTests
    {
        // A position's record names exchange, segment, scrip code, security and side, each closed by '|'.
        [Fact]
        public void APositionGoesOutAsItsKeyFieldsBetweenSeparators()
        {
            var position = new SpanCalcProp("NSEFO", "NIFTY", "OPTIDX", "NIFTY 25JAN 21500 CE", "35001", "B", "75", "120.5", "25JAN2024", 21500f, 75, "CE");
            Assert.Equal("NSEFO|OPTIDX|35001|NIFTY 25JAN 21500 CE|B|", position.ToString());
        }

        // The calculator's scrip list of an exchange: the calculator asks again for any list it is handed without scrips
        // (SpanCalculatorControl.LoadScrip), so its handler (TradeTigerClient's OnLoadScripForSpanCalc) hands it the feed
        // exchange's list (FeedExchange.ScripNamesByCode) only while the master holds scrips. Neither the calculator nor the
        // client loads under Mono (WPF fields), so the test goes through the feed exchange's list.
        [Fact]
        public void AnExchangeWhoseMasterIsEmptyHandsTheCalculatorNoListAndOneWithScripsItsNamesByCode()
        {
            var mcx = new Pelralix.TradeTiger.MXExchange();
            mcx.Connect(Pelralix.TradeTiger.Global.Constants.ExCode.MX, "MX", "MX", 1, 1, 1, 1, 1);
            Assert.Null(mcx.ScripNamesByCode());

            mcx.ReverseScripMaster["GOLD 05FEB2027"] = "234567";
            Assert.Equal("GOLD 05FEB2027", Assert.Single(mcx.ScripNamesByCode()).Value);
            Assert.Equal("234567", Assert.Single(mcx.ScripNamesByCode()).Key);
        }
    }
}
