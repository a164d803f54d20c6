using System;
using Pelralix.TradeTiger.OrderServices;
using Xunit;

namespace TradeTiger.Tests
{
    public class OrderTests
    {
        [Fact]
        public void AnIgnitePlanRecordBecomesTheUserPlanAnOrderCarries()
        {
            IPlan plan = new RiskData(new[] { "25000", "Intraday", "7", "2", "500", "True" });
            var risk = (RiskData)plan;

            Assert.Equal("Intraday", plan.TradingStyle);
            Assert.Equal("2", plan.RiskPerTradePercenrage);
            Assert.Equal("500", plan.RiskPerTradeRupees);
            Assert.Equal("25000", risk.CCBalance);
            Assert.Equal(7, risk.UserPlanID);
            Assert.True(risk.UserIsActive);
            Assert.True(risk.ExchIsActive);
        }

        [Theory]
        [InlineData(typeof(IndexOutOfRangeException), new[] { "25000", "Intraday", "7", "2", "500" })]
        [InlineData(typeof(FormatException), new[] { "25000", "Intraday", "seven", "2", "500", "True" })]
        [InlineData(typeof(FormatException), new[] { "25000", "Intraday", "7", "2", "500", "Y" })]
        public void AShortOrMalformedPlanRecordIsRefused(Type expected, string[] record)
        {
            Assert.Throws(expected, () => new RiskData(record));
        }
    }
}
