using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.PriceAlert;
using Xunit;

namespace TradeTiger.Tests
{
    // A tool alert the message board shows sounds again after the interval its text gives.
    public class AlertTests
    {
        [Fact]
        public void AnAlertSoundsAgainAfterTheIntervalItsTextGives()
        {
            Assert.Equal(10000, new MessageAlertTrade { DisplayInterval = "10 Sec(s)" }.Interval);
            Assert.Equal(300000, new MessageAlertTrade { DisplayInterval = "5 Min(s)" }.Interval);
            Assert.Equal(3600000, new MessageAlertTrade { DisplayInterval = "1 Hr(s)" }.Interval);
        }

        [Fact]
        public void AnIntervalWithoutAKnownUnitOrWithoutTextIsNone()
        {
            Assert.Equal(0, new MessageAlertTrade { DisplayInterval = "5 min(s)" }.Interval);
            Assert.Equal(0, new MessageAlertTrade { DisplayInterval = "5 Days" }.Interval);
            Assert.Equal(0, new MessageAlertTrade().Interval);
        }

        // The message board's alert row reads the alert's condition, its tool condition and the
        // tool it was set on; a part the alert lacks leaves only its space.
        [Fact]
        public void TheBoardShowsAnAlertAsItsConditionToolConditionAndTool()
        {
            var alert = new MessageAlertTrade { Condition = "Price", ToolCondition = "Above The Tool", Toolkey = "TrendLine_1" };
            Assert.Equal("Price Above The Tool TrendLine_1", alert.DisplayCondition);

            Assert.Equal("Price  TrendLine_1", new MessageAlertTrade { Condition = "Price", Toolkey = "TrendLine_1" }.DisplayCondition);
        }

        // A condition of the alert list keeps the time it triggered only once it has triggered.
        [Fact]
        public void AnAlertConditionHoldsItsTriggerTimeOnlyOnceTriggered()
        {
            var at = new System.DateTime(2026, 12, 18, 10, 15, 0);

            Assert.Equal(at, new MappedAlertList("Above The Tool", "1 Min", "245.10", true, at).TriggeredDate);
            Assert.Null(new MappedAlertList("Above The Tool", "1 Min", "245.10", false, at).TriggeredDate);
        }

        // A price alert set on a watch's scrip (the row as the watch menu's Add Alert hands it: its exchange, the feed's
        // code, and its token) fires on the first tick of that scrip that reaches its price from its side, not on the same
        // code of another exchange nor on another scrip; its pop-up names the scrip, the price and the condition.
        [Fact]
        public void APriceAlertSetOnAWatchsScripFiresOnATickPastItsPriceFromItsSide()
        {
            var row = new NCTick { ExchangeName = "NC", ScripCode = "2885", ScripName = "RELIANCE", LTP = 2445f };
            var above = new PriceAlertItem { Exchange = row.ExchangeName, Token = row.Token, ScripName = row.ScripName, IsAbove = true, Price = 2450f };
            var below = new PriceAlertItem { Exchange = "NC", Token = "2885", IsAbove = false, Price = 2400f };

            Assert.False(above.IsHitBy(row));
            Assert.False(above.IsHitBy(new NCTick { ExchangeName = "NC", ScripCode = "2885", LTP = 2449.95f }));
            Assert.True(above.IsHitBy(new NCTick { ExchangeName = "NC", ScripCode = "2885", LTP = 2450f }));
            Assert.False(above.IsHitBy(new NCTick { ExchangeName = "BC", ScripCode = "2885", LTP = 2455.5f }));
            Assert.False(above.IsHitBy(new NCTick { ExchangeName = "NC", ScripCode = "1594", LTP = 2455.5f }));
            Assert.False(below.IsHitBy(new NCTick { ExchangeName = "NC", ScripCode = "2885", LTP = 2400.05f }));
            Assert.True(below.IsHitBy(new NCTick { ExchangeName = "NC", ScripCode = "2885", LTP = 2399f }));
            Assert.Equal("RELIANCE NC: LTP 2455.50 is above 2450.00", above.Message(2455.5f));
            Assert.Equal("2885 NC: LTP 2399.00 is below 2400.00", below.Message(2399f));
        }

        // An alert of the user alert list (saved on a chart: the chart's key as its token, its level as its trigger value,
        // the tool condition) fires on the first tick of its scrip that meets the condition, takes that tick's price and
        // time, and does not fire again.
        [Fact]
        public void AnAlertOfTheUserAlertListFiresOnATickPastItsLevelOnce()
        {
            var alert = new AlertList { Token = "NC$2885$1$1$0", TriggerValue = 2450.10m, ToolConditionValue = (int)Constants.ToolsCondition.PriceAbove };
            Assert.True(alert.IsOfScrip("NC", "2885"));
            Assert.False(alert.IsOfScrip("BC", "2885"));
            Assert.False(alert.IsOfScrip("NC", "1594"));

            Assert.False(alert.IsHitBy(2450.05f));
            Assert.True(alert.IsHitBy(2450.15f));
            var time = new System.DateTime(2024, 1, 2, 10, 15, 0);
            alert.Fire(2450.15f, time);
            Assert.Equal(time, alert.TriggerTime);
            Assert.Equal(2450.15m, alert.TriggeredPrice);
            Assert.True(alert.IsTriggered);
            Assert.False(alert.IsHitBy(2460f));
        }

        // Below fires at or under the level, in the tool's range within the alert's band either side of it.
        [Fact]
        public void AnAlertBelowOrInTheToolsRangeFiresOnItsSideOnly()
        {
            var below = new AlertList { TriggerValue = 2400m, ToolConditionValue = (int)Constants.ToolsCondition.PriceBelow };
            Assert.False(below.IsHitBy(2400.05f));
            Assert.True(below.IsHitBy(2400f));
            var inRange = new AlertList { TriggerValue = 2400m, AlertTriggerValue = 2m, ToolConditionValue = (int)Constants.ToolsCondition.PriceinTools };
            Assert.False(inRange.IsHitBy(2397.5f));
            Assert.True(inRange.IsHitBy(2398.5f));
            Assert.True(inRange.IsHitBy(2401.5f));
            Assert.False(inRange.IsHitBy(2402.5f));
            // A tick without a price fires nothing.
            Assert.False(below.IsHitBy(0f));
        }
    }
}
