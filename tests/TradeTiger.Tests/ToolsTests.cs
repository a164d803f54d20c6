using System;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Xunit;

namespace TradeTiger.Tests
{
    public class ToolsTests
    {
        private static SearchKeyWord Keyword(string keyword, string alias, SSConstants.SS_Modules module)
        {
            return new SearchKeyWord { Keyword = keyword, AliasName = alias, Param = "x", ModuleName = module };
        }

        [Fact]
        public void SmartSearchKeywordTableKeepsOneEntryPerKeyword()
        {
            var table = new[]
            {
                Keyword("Order", "order book", SSConstants.SS_Modules.ORDER),
                Keyword(" ORDER ", "orders", SSConstants.SS_Modules.ORDERBOOK),
                Keyword("Chart", "graph", SSConstants.SS_Modules.CHART),
            }.Distinct(new SeacrhComparer()).ToList();

            Assert.Equal(new[] { "Order", "Chart" }, table.Select(k => k.Keyword));
            Assert.Equal(SSConstants.SS_Modules.ORDER, table[0].ModuleName);
            Assert.Equal("Order!!@@~~order book!!@@~~x", table[0].ToString());
        }

        [Fact]
        public void KeywordsDifferingOnlyInAliasParamOrModuleAreEqual()
        {
            var comparer = new SeacrhComparer();
            var first = Keyword("buy", "purchase", SSConstants.SS_Modules.ORDER);
            var second = new SearchKeyWord { Keyword = "Buy", AliasName = "b", Param = "y", ModuleName = SSConstants.SS_Modules.REPORT };

            Assert.True(comparer.Equals(first, second));
            Assert.Equal(comparer.GetHashCode(first), comparer.GetHashCode(second));
            Assert.False(comparer.Equals(first, Keyword("sell", "purchase", SSConstants.SS_Modules.ORDER)));
        }

        [Fact]
        public void NullKeywordsNeverMatch()
        {
            var comparer = new SeacrhComparer();

            Assert.False(comparer.Equals(null, null));
            Assert.False(comparer.Equals(Keyword("buy", "", SSConstants.SS_Modules.ORDER), null));
            Assert.Throws<NullReferenceException>(() => comparer.GetHashCode(new SearchKeyWord()));
        }
    }
}
