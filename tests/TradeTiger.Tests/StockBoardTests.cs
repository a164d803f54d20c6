using Pelralix.TradeTiger.NewsandEventsNew;
using Pelralix.TradeTiger.StockBoard;
using Xunit;

namespace TradeTiger.Tests
{
    public class StockBoardTests
    {
        // The news list shows its items in pages of 15: the 16th item opens a second page.
        [Fact]
        public void NewsPagesHoldFifteenItemsEach()
        {
            var controller = new PagedController();
            for (int i = 0; i < 16; i++)
                controller.Add(new NewsModel());

            Assert.Equal(2, controller.PagedCollection.Count);
            Assert.Equal(15, controller.PagedCollection[0].Count);
            Assert.Single(controller.PagedCollection[1]);
        }

        // A market view is replaced by its id, and only active views of the scrip are listed.
        [Fact]
        public void MarketViewsReplaceByIdAndListOnlyActiveViews()
        {
            var views = new MarketViews();
            views.Update(new MarketView { MarketViewId = 1, ScripCode = 500325, IsActive = 1 });
            views.Update(new MarketView { MarketViewId = 2, ScripCode = 500325, IsActive = 1 });
            views.Update(new MarketView { MarketViewId = 2, ScripCode = 500325, IsActive = 0 });

            Assert.Equal(2, views.Count);
            Assert.Single(views.GetMarketViewByStock(500325));
        }

        // A filing's description keeps its first line only; a line as long as the cap is cut and gets "...".
        [Fact]
        public void FilingDescriptionsKeepTheFirstLineAndCapLongText()
        {
            var filing = new FNAModel { Description = "Rates cut today\r\nmore" };
            Assert.Equal("Rates cut today", filing.Description);

            filing.Description = new string('x', CConstants.DescribeMaxLength);
            Assert.Equal(new string('x', CConstants.DescribeMaxLength) + "...", filing.Description);
        }
    }
}
