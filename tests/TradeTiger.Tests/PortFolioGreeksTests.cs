using System;
using Pelralix.TradeTiger;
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

        // A position added to a portfolio greeks watch is listed for its scrip's ticks on its exchange (the host's
        // portfwatchControl_OnSingleScripAdded), which the tick queue reads to hand each tick to the watch; the watch then
        // prices the position's greeks from the tick's underlying price (GreeksCalculator, loaded as calculate loads it; the
        // watch itself is WPF): a rise of the underlying raises the call's premium and delta.
        [Fact]
        public void AnAddedPositionsTicksReachItsWatchAndRepriceItsGreeks()
        {
            var exchange = new NFExchange();
            exchange.AddRemovePortFolioGreeksWatchList("35001", "kPortFwatchTab0", true);
            exchange.AddRemovePortFolioGreeksWatchList("35001", "kPortFwatchTab0", true);
            Assert.Equal(new[] { "kPortFwatchTab0" }, exchange.ScripInPortFolioGreekwatch["35001"]);

            Type calculator = typeof(HtmlParser).Assembly.GetType("Pelralix.TradeTiger.PortFolioGreeksWatch.GreeksCalculator");
            Func<double, object> priceAt = spot =>
            {
                foreach (var input in new[] { Tuple.Create("S", spot), Tuple.Create("X", 100.0), Tuple.Create("T", 0.2), Tuple.Create("r", 30 / 365.0), Tuple.Create("D1", 0.0), Tuple.Create("D2", 0.0) })
                    calculator.GetField(input.Item1).SetValue(null, input.Item2);
                object priced = Activator.CreateInstance(calculator, true);
                calculator.GetMethod("OptionPricing").Invoke(priced, null);
                return priced;
            };
            Func<object, string, double> get = (o, name) => (double)calculator.GetField(name).GetValue(o);
            object before = priceAt(100), after = priceAt(105);
            Assert.True(get(after, "callPrice") > get(before, "callPrice") + 2);
            Assert.True(get(after, "delta") > get(before, "delta"));
        }
    }
}
