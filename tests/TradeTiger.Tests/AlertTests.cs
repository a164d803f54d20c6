using Pelralix.TradeTiger.Global;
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
    }
}
