using System;
using System.Linq;
using Pelralix.TradeTiger.SheruAmibroker;
using Xunit;

namespace TradeTiger.Tests
{
    public class SheruAmibrokerTests
    {
        // The pair strategy line of the AmiBroker strategy log: every field between separators, the name before the scrips.
        [Fact]
        public void StrategyLineHoldsTheFieldsInOrderBetweenSeparators()
        {
            var details = new CAmiStrategyDetails { StgyId = 7, Token1 = 101, Token2 = 102, StgyName = "Pair", ScripName1 = "NIFTY", ScripName2 = "BANKNIFTY", OrderType = "L", isActive = true };

            string[] fields = details.ToString().Split(new[] { CAmiStrategyDetails.sep }, StringSplitOptions.None);

            Assert.Equal(new[] { "", "7", "101", "102", "Pair", "NIFTY", "BANKNIFTY", "L" }, fields.Take(8));
            Assert.Equal(29, fields.Length);
            Assert.Equal("True", fields[25]);
            Assert.Equal("", fields.Last());
        }
    }
}
