using System;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Xunit;

namespace TradeTiger.Tests
{
    public class PortFolioGreeksTests
    {
        // Cells of the saved order report are read as the text left once the tags are stripped.
        [Fact]
        public void ReportCellsKeepOnlyTheTextOutsideTags()
        {
            Assert.Equal("NIFTY 25JAN", HtmlParser.StripTagsCharArray("<td class=\"grey\"><b>NIFTY</b> 25JAN</td>"));
            Assert.Equal("Qty ", HtmlParser.StripTagsCharArray("Qty <5"));
        }

        // A position's greeks are priced Black-Scholes from the statics calculate loads (spot, strike,
        // volatility, years to expiry, rate): a call and a put of one strike keep put-call parity,
        // and the call's delta is the put's plus one. GreeksCalculator is internal.
        [Fact]
        public void ACallAndAPutOfOneStrikeArePricedToPutCallParity()
        {
            Type calculator = typeof(HtmlParser).Assembly.GetType("Pelralix.TradeTiger.PortFolioGreeksWatch.GreeksCalculator");
            Action<string, double> set = (name, value) => calculator.GetField(name).SetValue(null, value);
            set("S", 100); set("X", 100); set("T", 0.2); set("r", 0.25); set("D1", 0.1); set("D2", 0);
            object call = Activator.CreateInstance(calculator, true), put = Activator.CreateInstance(calculator, true);
            calculator.GetMethod("OptionPricing").Invoke(call, null);
            calculator.GetMethod("OptionPricingPutGreeks").Invoke(put, null);
            Func<object, string, double> get = (o, name) => (double)calculator.GetField(name).GetValue(o);

            Assert.Equal(5.30, get(call, "callPrice"), 2);
            Assert.Equal(100 - 100 * Math.Exp(-0.1 * 0.25), get(call, "callPrice") - get(put, "callPrice"), 3);
            Assert.Equal(1.0, get(call, "delta") - get(put, "delta"), 6);
        }
    }
}
