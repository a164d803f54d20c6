using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.TS.MutualFund;
using Xunit;

namespace TradeTiger.Tests
{
    // The mutual fund report window fills its grids with the reply rows the trading server sends,
    // one "key=value|" row per order, SIP history entry or cash statement entry.
    public class MutualFundTests
    {
        [Fact]
        public void AnOrderReportRowIsReadFromItsFields()
        {
            var row = new OrderReportResponce("OrderId=MF1001|SchCode=HDFC01G|SchName=HDFC Top 100|TranType=P|Amount=5000|Units=12.5|RequestStatus=Pending|");

            Assert.True(row.IsOrderAvailable);
            Assert.Equal("MF1001", row.OrderId);
            // The scheme filter of the report lists each row's scheme code.
            Assert.Equal("HDFC01G", row.SchCode);
            Assert.Equal("Pending", row.RequestStatus);
            Assert.Equal(5000d, row.Amount);
            Assert.Equal(12.5, row.Units);
        }

        [Fact]
        public void ARepeatedFieldEndsTheRowAndTheRowIsNotAnOrder()
        {
            var row = new OrderReportResponce("OrderId=MF1001|SchCode=HDFC01G|OrderId=MF1002|RequestStatus=Pending|");

            Assert.False(row.IsOrderAvailable);
            // Fields before the repeat are kept; the first value stays.
            Assert.Equal("MF1001", row.OrderId);
            // A field the row did not reach reads as the empty row's default.
            Assert.Equal(string.Empty, row.RequestStatus);
        }

        [Fact]
        public void AnOrderReportRemarkHoldingAnEqualsSignIsKeptWhole()
        {
            var row = new OrderReportResponce("OrderId=MF1001|Remarks=Switch ref=AB12|RequestStatus=Rejected|");

            Assert.Equal("Switch ref=AB12", row.Remarks);
        }

        [Fact]
        public void ACashStatementAmountReadsTheSameUnderACommaDecimalLocale()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(250.75, new CashStatementResponce("CustomerId=C77|Amount=250.75|").Amount);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AHistoryRowWithoutFieldsHoldsNoOrder()
        {
            var row = new SIPOrderHistoryResponce("no records|");

            Assert.False(row.IsOrdersAvailable);
        }

        [Fact]
        public void ACashStatementRowKeepsTheLastValueOfARepeatedField()
        {
            var row = new CashStatementResponce("CustomerId=C77|Description=Redemption credit|Amount=250.75|Description=Purchase debit|");

            Assert.True(row.IsCashStatementAvailable);
            Assert.Equal("C77", row.customerId);
            Assert.Equal("Purchase debit", row.Description);
            Assert.Equal(250.75, row.Amount);
        }
            [Fact]
        public void ASipOrderGoesOutWithEveryFieldInItsSeededOrderThenASemicolon()
        {
            var order = new SIPOrder { Header = new Pelralix.TradeTiger.Global.OrderReportHeader(), CustomerID = "C1001", MutCode = "HDFC", SchCode = "HDFC01G", TranType = "P", SipFrequency = "M" };

            string text = order.ToString();

            Assert.StartsWith("CUSTOMERID=C1001|MUTCODE=HDFC|SCHCODE=HDFC01G|SCHTYPE=|FOLIONO=|TRANTYPE=P|ORDER_AMOUNT=|", text);
            Assert.Contains("|SIPTYPE=|SIPFREQUENCY=M|", text);
            Assert.EndsWith("|REASONCODE=|;", text);
            Assert.Equal(string.Empty, new SIPOrder { CustomerID = "C1001" }.ToString());
        }
    }

    // The MF scheme master asked of the stand-in server (stubs/TradeServer) over the feed link as the MF exchange asks it
    // (MFExchange.MasterRequest, framed by CRawClient.CompressRequest) and read by the exchange (ParseScripMasterData into
    // MFMaster records): the MF add-scheme pane lists the master's schemes by their fund house (MFAddScripControl: MFCode).
    public class MutualFundMasterTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly TradeServer.Server server;
        private readonly Pelralix.TradeTiger.CRawSClient link = new Pelralix.TradeTiger.CRawSClient();
        private readonly List<byte> received = new List<byte>();

        public MutualFundMasterTests()
        {
            File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE|245000", "MF|HDFC Mutual Fund$Equity$Growth$Open Ended$01-Jan-2020$31-Dec-2099$N|HDFC01G|HDFC Top 100 Fund, Regular, Growth|75012" });
            server = new TradeServer.Server(TradeServer.Scrip.Load(scripsFile), 0);
            server.Start();
            var connected = new ManualResetEventSlim();
            link.OnConnected += (sender, e) => connected.Set();
            link.OnDataIn += (sender, e) => { lock (received) { received.AddRange(e.TextA); Monitor.PulseAll(received); } };
            link.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
            Assert.True(connected.Wait(Wait));
        }

        public void Dispose()
        {
            link.Disconnect();
            server.Dispose();
            File.Delete(scripsFile);
        }

        [Fact]
        public void TheStandInsSchemeIsListedUnderItsFundHouse()
        {
            var exchange = new Pelralix.TradeTiger.MFExchange();
            exchange.Connect(Pelralix.TradeTiger.Global.Constants.ExCode.MF, "MF", "MF", 1, 1, 1, 1, 1);
            exchange.ParseScripMasterData(Answer(exchange.MasterRequest()).Split('|'));

            Pelralix.TradeTiger.Global.MFMaster scheme = exchange.DicScripMaster.Values.Single();
            Assert.Equal(new[] { "HDFC01G", "HDFC Top 100 Fund, Regular, Growth", "HDFC Mutual Fund", "Equity" }, new[] { scheme.SchemeCode, scheme.SchemeName, scheme.MFCode, scheme.Type });
        }

        // A second download of the master (its schemes already in the exchange's master) merges and completes again.
        [Fact]
        public void ASecondDownloadOfTheSchemeMasterCompletes()
        {
            var exchange = new Pelralix.TradeTiger.MFExchange();
            exchange.Connect(Pelralix.TradeTiger.Global.Constants.ExCode.MF, "MF", "MF", 1, 1, 1, 1, 1);
            int completed = 0;
            exchange.OnMasterCompleted += (sender, source, count, errors) => completed++;
            string[] master = Answer(exchange.MasterRequest()).Split('|');
            exchange.ParseScripMasterData(master);
            exchange.ParseScripMasterData(master);

            Assert.Equal(2, completed);
        }

        // A scheme added to an MF watch is subscribed by the watch's code of it (the master's MFCode) under the exchange
        // SCRIPS (TTApplicationService.SubscribeMFScrips, in Reference_OnFeedRequest's layout); the stand-in's NAV tick goes
        // to the MF exchange's tick reader (FeedDataProcessor.IntegrateData: the MF exchange's code 7208), which files it and
        // raises it as the MF watch's tick (OnMFMarketWatch, whose handler shows it in the watches that list the scheme).
        [Fact]
        public void ASubscribedSchemesNavTickIsRaisedAsTheMFWatchsTick()
        {
            var exchange = new Pelralix.TradeTiger.MFExchange();
            exchange.Connect(Pelralix.TradeTiger.Global.Constants.ExCode.MF, "MF", "MF", 1, 1, 1, 1, 1);
            var ticks = new List<Pelralix.TradeTiger.DataModel.MFTick>();
            exchange.OnMFMarketWatch += (sender, tick) => ticks.Add(tick);

            exchange.ReadMFTick(Answer("T=TRequestSplit0RequestSplit3006RequestSplitHDFC Mutual FundRequestSplitTRequestSplitSCRIPSRequestEnd"));

            Pelralix.TradeTiger.DataModel.MFTick nav = ticks.Single();
            Assert.Equal(new[] { "HDFC Mutual Fund", "HDFC01G", "HDFC Top 100 Fund, Regular, Growth" }, new[] { nav.ExchTypeName, nav.Scrip, nav.SchemeName });
            Assert.Equal(750.12m, nav.NAV);
            Assert.Same(nav, exchange.AddedMFMarketWatch["HDFC Mutual Fund"]);
        }

        // The request sent on the feed link (framed by CRawClient.CompressRequest) and the message of the raw packet answering it.
        private string Answer(string request)
        {
            link.SendBytes(Encoding.Default.GetBytes(Pelralix.TradeTiger.CRawClient.CompressRequest(request)));
            lock (received)
            {
                while (received.Count < 4 || received.Count < BitConverter.ToInt32(received.ToArray(), 0))
                    Assert.True(Monitor.Wait(received, Wait));
                string message = Encoding.Default.GetString(received.ToArray(), 5, received.Count - 5).Replace("EOT", string.Empty);
                received.Clear();
                return message;
            }
        }
    }
}
