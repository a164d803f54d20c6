using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.NewsandEventsNew;
using Pelralix.TradeTiger.StockBoard;
using TradeServer;
using Xunit;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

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

        // The stock view asks the server for a scrip's details and the stock board for its scrips. The data holder writes
        // each as a trading link request (StockViewCoreData.FetchDetailsThread, RequestSelectedScripData: TranCode
        // StockViewScripDetails, RequestNumber and ScripCode the scrip; InitializeStockViewData: TranCode StockViewScrips);
        // the reply has no ExCode, so the general trade link takes it (CRawSClient.TakeReply, OrderReportHeader.GetHeader),
        // and GETExchange.ParseData hands its records (from field 9, cut at Constants.RecordDelimiter) to the data holder's
        // readers: AddStockViewScripDetailsData (code|ticker|price|high|low|close|exchange time|indicator, kept while the
        // indicator is above 0) and AddStockViewScrips (code|ticker|exchange|exchange time, kept while the time is above 0).
        // Only the link and the header reader run here. The test writes the requests and cuts the records as those steps
        // do, and checks the stand-in's answer in the readers' layout, because none of those steps runs under Mono:
        // - the data holder is made only by its constructor (Reference), which fails at its board list
        //   (StockViewDashBoard.cmpColor is a SolidColorBrush) and, with that field held as an object, at InitializeEvents'
        //   hook of ChartContainer.OnRefreshGraph (047's ChartContainer is a UserControl, so neither it nor its
        //   OnRefreshGraphHandler loads);
        // - the details reader reads Global.Utility, whose static initializer reads the string table (VVD.A), so it throws
        //   wherever the program runs; here its Window fields (WPFParent, baseWindow) keep it from loading at all;
        // - GETExchange does not load (XltOptCall.CMPrice, a brush, in its _lstCall), and with that field held as an
        //   object ParseData still does not compile (its body names MainWindow).
        // The stock view's scrips and details have no other test.
        [Fact]
        public void AStockViewAsksTheServerForTheScripsDetailsAndTheBoardForItsScrips()
        {
            string scrips = Path.GetTempFileName();
            File.WriteAllLines(scrips, new[] { "NC|EQ|2885|RELIANCE|245000" });
            using (Server server = new Server(Scrip.Load(scrips), 0))
            {
                server.Start();
                CRawSClient link = new CRawSClient { EOL = "EOT" };
                List<string[]> replies = new List<string[]>();
                ManualResetEventSlim connected = new ManualResetEventSlim();
                link.OnConnected += (sender, e) => connected.Set();
                link.OnDataIn += (sender, e) => { string[] fields = link.TakeReply(e); if (fields != null) lock (replies) { replies.Add(fields); Monitor.PulseAll(replies); } };
                link.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
                Assert.True(connected.Wait(TimeSpan.FromSeconds(10)));
                Func<OrderReportHeader, string[]> ask = request =>
                {
                    link.SendBytes(Encoding.Default.GetBytes(request.ToString()));
                    string[] reply;
                    lock (replies)
                    {
                        while (replies.Count == 0)
                            Assert.True(Monitor.Wait(replies, TimeSpan.FromSeconds(10)));
                        reply = replies[0];
                        replies.RemoveAt(0);
                    }
                    OrderReportHeader header = OrderReportHeader.GetHeader(reply);
                    Assert.True(string.IsNullOrEmpty(header.ExCode));
                    Assert.Equal(new[] { request.TranCode, request.RequestNumber ?? "" }, new[] { header.TranCode, header.RequestNumber ?? "" });
                    return string.Join("|", reply.Skip(9)).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                };
                string[] record = ask(new OrderReportHeader { TranCode = ((int)TradeRequestTranCode.StockViewScripDetails).ToString(), RequestNumber = "2885",
                    SessionId = "1", ClientCode = "C1", ScripCode = "2885" }).Single().Split('|');
                Assert.Equal(8, record.Length);
                Assert.Equal(new[] { "2885", "RELIANCE" }, record.Take(2));
                Assert.True(int.Parse(record[7]) > 0);

                string[] board = ask(new OrderReportHeader { TranCode = ((int)TradeRequestTranCode.StockViewScrips).ToString(), SessionId = "1", ClientCode = "C1" });
                Assert.Equal(new[] { "2885|RELIANCE|NC" }, board.Select(row => string.Join("|", row.Split('|').Take(3))));
                Assert.True(long.Parse(board[0].Split('|')[3]) > 0);
                link.Disconnect();
            }
            File.Delete(scrips);
        }
    }
}
