using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    public class GraphDataTests
    {
        private static List<GraphDataItem> Bars(params int[] dates)
        {
            return dates.Select(d => new GraphDataItem(d, 10f, 11f, 9f, 10f, 100, 0m)).ToList();
        }

        // History arrives in blocks: a block older than what is held goes in front, any other block behind.
        [Fact]
        public void OlderHistoryIsPutInFrontAndNewerBehind()
        {
            var data = new GraphData();
            data.FillData(Bars(20240105, 20240106), null);
            data.FillData(Bars(20240102, 20240103), null);
            data.FillData(Bars(20240108), null);

            Assert.Equal(new[] { 20240102, 20240103, 20240105, 20240106, 20240108 }, data.Data.Select(b => b.Date));
        }

        // A later block's corporate actions add only those not yet held.
        [Fact]
        public void ALaterBlockAddsOnlyTheCorporateActionsNotYetHeld()
        {
            var split = new CorporateAction("S", "20240101", "20240104", "20240103", "0.5", "0.5");
            var bonus = new CorporateAction("B", "20240101", "20240107", "20240106", "0.5", "0.5");
            var data = new GraphData();
            data.FillData(Bars(20240105), new List<CorporateAction> { split });
            data.FillData(Bars(20240108), new List<CorporateAction> { split, bonus });

            Assert.Equal(new[] { split, bonus }, data.CorporateAction);
        }
    }
}
