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
    }
}
