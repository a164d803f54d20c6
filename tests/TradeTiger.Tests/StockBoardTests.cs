using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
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

        // A stock's news is replaced by its id, an insert appends even a known id, and each item gives its news type.
        [Fact]
        public void NewsViewsReplaceByIdAndInsertsAppend()
        {
            var news = new NewsViews();
            news.Update(new NewsView { NewsViewId = 1, ScripCode = 500325, NewsTypeId = 3 });
            news.Update(new NewsView { NewsViewId = 1, ScripCode = 500325, NewsTypeId = 4 });
            news.Insert(new NewsView { NewsViewId = 1, ScripCode = 500325, NewsTypeId = 4 });
            news.Update(new NewsView { NewsViewId = 2, ScripCode = 532540, NewsTypeId = 5 });

            Assert.Equal(3, news.Count);
            Assert.Equal(new[] { 4, 4 }, news.GetNewsType(500325));
            Assert.Single(news.GetNewsViewByScripCode(532540));
        }

        // The index view keeps one row per view id; an index offers its active daily trends, and
        // an inactive trend is neither offered nor found.
        [Fact]
        public void IndexViewsReplaceByIdAndOfferTheActiveDailyTrends()
        {
            var views = new IndexViews();
            views.Update(new IndexView { IndexViewId = 1, IndexCode = 17, IndexName = "NIFTY", Exchange = "NC", TrendName = "DAILY", IsActive = 1 });
            views.Update(new IndexView { IndexViewId = 2, IndexCode = 17, IndexName = "NIFTY", Exchange = "NC", TrendName = "WEEKLY", IsActive = 1 });
            views.Update(new IndexView { IndexViewId = 3, IndexCode = 17, IndexName = "NIFTY", Exchange = "NC", TrendName = "DAILY TREND", IsActive = 0 });
            var momentum = new IndexView { IndexViewId = 2, IndexCode = 17, IndexName = "NIFTY", Exchange = "NC", TrendName = "DAILY MOMENTUM", IsActive = 1 };
            views.Update(momentum);

            Assert.Equal(3, views.Count);
            Assert.Equal(new[] { "DAILY", "DAILY MOMENTUM" }, views.GetIndexViewTypes(17));
            Assert.Same(momentum, views.GetIndexViewByScripCode(17, "DAILY MOMENTUM"));
            Assert.Null(views.GetIndexViewByScripCode(17, "DAILY TREND"));
            Assert.Equal("NC", views.GetExchangeCode(17));
            Assert.All(views.GetIndexViewScrips(), scrip => Assert.Equal("NIFTY (NC)", scrip.IndexName));
        }
    }
}
