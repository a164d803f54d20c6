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

        // The stock view of a scrip asks the server for the scrip's details (StockViewCoreData.FetchDetailsThread: a
        // trading link request, TranCode StockViewScripDetails, ScripCode the scrip). The reply is read as the client
        // reads it (CRawSClient.TakeReply, OrderReportHeader.GetHeader, GETExchange's StockViewScripDetails case): a
        // header without ExCode, so the general trade link takes it, then the scrip's record in the layout the data
        // holder's reader (AddStockViewScripDetailsData) takes; a scrip the server does not list gets no record.
        // The stock board (its opener's InitializeStockViewData: TranCode StockViewScrips, the session and the client)
        // is answered the same way with its scrips, a record each in the layout of the board's reader
        // (AddStockViewScrips: code|ticker|exchange|exchange time), the scrips the server lists only.
        // The data holder, which writes both requests and reads both replies, cannot be made under Mono: its constructor's
        // InitializeEvents hooks ChartContainer.OnRefreshGraph, a static event of a WPF UserControl, and its board's rows
        // (StockViewDashBoard) hold a brush field; and GETExchange.ParseData, which hands the replies on, names MainWindow
        // and other WPF types, so Mono cannot compile it. So the requests are written and the records read here as the
        // data holder writes and reads them; the stock view's scrips and details have no other test.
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
                    return string.Join("|", reply.Skip(9)).Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries);
                };
                string code = ((int)TradeRequestTranCode.StockViewScripDetails).ToString();
                Func<string, string[]> details = scripCode => ask(new OrderReportHeader { TranCode = code, RequestNumber = scripCode, SessionId = "1", ClientCode = "C1", ScripCode = scripCode });

                string[] record = details("2885").Single().Split('|');
                Assert.Equal(8, record.Length);
                Assert.Equal(new[] { "2885", "RELIANCE" }, record.Take(2));
                Assert.True(double.Parse(record[3]) >= double.Parse(record[2]) && double.Parse(record[2]) >= double.Parse(record[4]));
                Assert.True(int.Parse(record[7]) > 0);
                Assert.Empty(details("999999"));

                string[] board = ask(new OrderReportHeader { TranCode = ((int)TradeRequestTranCode.StockViewScrips).ToString(), SessionId = "1", ClientCode = "C1" });
                Assert.Equal(new[] { "2885|RELIANCE|NC" }, board.Select(row => string.Join("|", row.Split('|').Take(3))));
                Assert.True(long.Parse(board[0].Split('|')[3]) > 0);
                link.Disconnect();
            }
            File.Delete(scrips);
        }
    }
}
