using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.RawSocket;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using TradeServer;
using Xunit;
using LoginRequestNew = Pelralix.TradeTiger.Login.LoginRequestNew;
using SAConstants = Pelralix.TradeTiger.RelativeStrength.SAConstants;

namespace TradeTiger.Tests
{
    // The scrip masters, index ticks and relative strength answers of the feed link, from the stand-in server to the feed
    // exchanges that FeedDataProcessor.IntegrateData hands them to (field 5 the exchange, field 7 the code). The requests are written
    // by the exchange's MasterRequest (which ScripMasterCache sends) and as LoginNew writes them, framed by
    // CRawClient.CompressRequest: ScripMasterCache's send reads the client (TradeTigerClient.Reference), which does not
    // load under Mono.
    public class ScripMasterFeedTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly RawSocketClient link = new RawSocketClient();
        private readonly List<byte> received = new List<byte>();

        public ScripMasterFeedTests()
        {
            File.WriteAllLines(scripsFile, new[]
            {
                "NC|EQ|2885|RELIANCE INDUSTRIES LTD|245000", "NC|EQ|1594|INFOSYS LTD|152000", "NC|IDX|26017|TEST INDEX|2250000",
                "NF|FUTIDX|35001|NIFTY FUT|2255000|NIFTY|30-Dec-2027|0|XX", "NF|OPTIDX|35101|NIFTY 22500 CE|15000|NIFTY|30-Dec-2027|22500|CE",
            });
            server = new Server(Scrip.Load(scripsFile), 0) { TickInterval = 50 };
            server.Start();
            ManualResetEventSlim connected = new ManualResetEventSlim();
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

        private void Request(string request)
        {
            link.SendBytes(Encoding.Default.GetBytes(CRawClient.CompressRequest(request)));
        }

        // The next message of the code given, as the feed link cuts it (packets of length, flag and messages ended by EOT).
        private string NextMessage(int code)
        {
            lock (received)
            {
                while (true)
                {
                    while (received.Count < 4 || received.Count < BitConverter.ToInt32(received.ToArray(), 0))
                        Assert.True(Monitor.Wait(received, Wait));
                    byte[] packet = received.Take(BitConverter.ToInt32(received.ToArray(), 0)).ToArray();
                    received.RemoveRange(0, packet.Length);
                    string message = Encoding.Default.GetString(packet, 5, packet.Length - 5).Split(new[] { "EOT" }, StringSplitOptions.RemoveEmptyEntries)
                        .FirstOrDefault(m => m.Split('|')[7] == code.ToString());
                    if (message != null)
                        return message;
                }
            }
        }

        private string[] ScripMaster(Pelralix.TradeTiger.TraderLibrary.FeedExchange exchange)
        {
            Request(exchange.MasterRequest());
            return NextMessage((int)Constants.RequestTranCode.Master).Split('|');
        }

        [Fact]
        public void TheFeedLogOnsScripMasterStepFillsTheNseCashAndDerivativeMastersFromTheStandInsScrips()
        {
            NCExchange nc = new NCExchange();
            nc.Connect(Constants.ExCode.NC, "NC", "NC", 1, 1, 1, 1, 1);
            nc.ParseScripMasterData(ScripMaster(nc));

            // The cash scrips by code, the index line aside; the symbol is the name's first word.
            Assert.Equal(new[] { "1594", "2885" }, nc.DicScripMaster.Keys.OrderBy(code => code));
            Assert.Equal(new[] { "RELIANCE", "EQ" }, new[] { nc.DicScripMaster["2885"].Symbol, nc.DicScripMaster["2885"].Series });
            Assert.Equal("1594", nc.ReverseScripMaster["INFOSYS"]);

            NFExchange nf = new NFExchange();
            nf.Connect(Constants.ExCode.NF, "NF", "NF", 1, 1, 1, 1, 1);
            nf.ParseScripMasterData(ScripMaster(nf));
            DerScripMaster call = nf.DicScripMaster["35101"];
            Assert.Equal(new[] { "35001", "35101" }, nf.DicScripMaster.Keys.OrderBy(code => code));
            Assert.Equal(new object[] { "OPTIDX", "NIFTY", "30-Dec-2027", 22500f, "CE", "NF" },
                new object[] { call.InstrumentType, call.Underlying, call.ExpiryDate, call.StrikePrice, call.OptionType, call.Exchange });

            // The master is saved: the exchange's next load (the log-on's Load) lists it again, without a download.
            NFExchange next = new NFExchange();
            next.Connect(Constants.ExCode.NF, "NF", "NF", 1, 1, 1, 1, 1);
            try
            {
                Assert.True(next.LoadData());
                Assert.Equal(new[] { "NIFTY", "NF" }, new[] { next.DicScripMaster["35001"].Underlying, next.DicScripMaster["35001"].Exchange });
            }
            finally
            {
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SearchScripMasterFO"));
            }
        }

        [Fact]
        public void AnIndexTickOfTheSignedInFeedFillsIndexValuesWithTheIndexThatTheIndicesWindowLists()
        {
            OrderReportHeader header = new OrderReportHeader { PasswordChangeFlag = ((int)Constants.TradeRequestTranCode.LoginNew).ToString() };
            Request(new LoginRequestNew { SessionManager = header, UserID = "U1", LoginPassword = "secret" }.ToString());
            NCExchange nc = new NCExchange { ExchangeCode = "NC" };

            nc.UpdateMarketIndex(NextMessage((int)Constants.RequestTranCode.MarketIndex));

            // The first round's index: 0.2% above its previous close of 22500.
            MarketIndex index = MarketData.IndexValues["26017"];
            Assert.Equal(new object[] { "TEST INDEX", "NC", 22545f, 22500f, 45f, 0.2f },
                new object[] { index.IndexName, index.ExchangeName, index.LTP, index.PreviousClosePrice, index.ChangePoints, index.ChangePercent });
        }

        // The relative strength page's Go (UCRelativeStrength.btnGetData_Click, live, no rows held) sends SAConstants.Header
        // and frmOffline_Trade's fields as Request_From_MW_To_MC takes them (the page, a WPF control, does not load under
        // Mono, so they are joined here as it joins them): scrips, the kind RSIAllIndex, session, exchange, graph type. The
        // answer goes to its exchange's ReadRelativeStrength (IntegrateData: code RelativeStrength in field 7), whose rows
        // reach the page's analyser (OnRelativeStrengthByte) as RSIDataSelective.
        [Fact]
        public void ARelativeStrengthAnswerIsReadIntoTheAskedScripsRows()
        {
            NCExchange nc = new NCExchange();
            var answers = new List<Tuple<List<RSIDataSelective>, string, int>>();
            nc.OnRelativeStrengthByte += (sender, rows, exchange, kind) => answers.Add(Tuple.Create(rows, exchange, kind));
            string separator = SAConstants.RecordSeperator;
            Request(string.Concat(SAConstants.Header, "2885,1594", separator, (int)SAConstants.FeedData.RSIAllIndex, separator, "", separator, "NC",
                separator, "KE", SAConstants.Seperator, SAConstants.EndDeliMetter));

            nc.ReadRelativeStrength(NextMessage((int)Constants.RequestTranCode.RelativeStrength));

            // Round 0: each scrip at its base price; its 14 changes up to it are 13 rises of 5 paise and the cycle's fall of
            // 95 paise, an RSI of 100 x 65 / 160.
            var answer = Assert.Single(answers);
            Assert.Equal(new object[] { "NC", 1 }, new object[] { answer.Item2, answer.Item3 });
            Assert.Equal(new[] { "2885", "1594" }, answer.Item1.Select(row => row.ScripName));
            Assert.Equal(new[] { 2885, 1594 }, answer.Item1.Select(row => row.Token));
            Assert.Equal(new[] { 2450m, 1520m }, answer.Item1.Select(row => row.Close));
            Assert.Equal(new[] { 40.63m, 40.63m }, answer.Item1.Select(row => row.RSI));
            Assert.Equal(new[] { "NC", "NC" }, answer.Item1.Select(row => row.ExchangeCode));
        }

        // A part of a five-row answer whose other parts are lost leaves its rows counted; the next whole answer still
        // reaches the analyser.
        [Fact]
        public void AnAnswerAfterALostPacketStillReachesTheAnalyser()
        {
            NCExchange nc = new NCExchange();
            var answers = new List<List<RSIDataSelective>>();
            nc.OnRelativeStrengthByte += (sender, rows, exchange, kind) => answers.Add(rows);
            string separator = SAConstants.RecordSeperator;
            Request(string.Concat(SAConstants.Header, "2885,1594", separator, (int)SAConstants.FeedData.RSIAllIndex, separator, "", separator, "NC",
                separator, "KE", SAConstants.Seperator, SAConstants.EndDeliMetter));
            string whole = NextMessage((int)Constants.RequestTranCode.RelativeStrength);
            string[] part = whole.Split('|');
            part[8] = "5";

            nc.ReadRelativeStrength(string.Join("|", part));
            nc.ReadRelativeStrength(whole);

            Assert.Equal(new[] { "2885", "1594" }, Assert.Single(answers).Select(row => row.ScripName));
        }
    }
}
