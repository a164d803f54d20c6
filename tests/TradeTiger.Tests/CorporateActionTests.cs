using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    public class CorporateActionTests
    {
        private static GraphDataItem Bar(int date, float close, long quantity = 100)
        {
            return new GraphDataItem(date, close, close + 1, close - 1, close, quantity, 0m);
        }

        [Fact]
        public void BarsBeforeACorporateActionTakeItsRatioOnPricesAndTheInverseOnVolume()
        {
            var source = new GraphData();
            source.SetData(new List<GraphDataItem> { Bar(20240102, 100, 1000), Bar(20240103, 110, 1000), Bar(20240104, 55, 2000) });
            var target = new GraphData();
            MethodInfo reflectRange = typeof(CorporateActionCalculation).GetMethod("ReflectRange", BindingFlags.NonPublic | BindingFlags.Static);

            reflectRange.Invoke(null, new object[] { source, target, 20240102, 20240103, 0.5f, null });

            Assert.Equal(new[] { 20240102, 20240103 }, target.Data.Select(b => b.Date));
            Assert.Equal(new[] { 50f, 55f }, target.Data.Select(b => b.CPrice));
            Assert.Equal(new[] { 50.5f, 55.5f }, target.Data.Select(b => b.HPrice));
            Assert.Equal(new[] { 2000L, 2000L }, target.Data.Select(b => b.Quantity));
        }
    }
}
