using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.RawSocket;
using NC7208 = FeedStructures.NC7208;
using NF7208 = FeedStructures.NF7208;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using TradeServer;
using Xunit;
using LoginRequestNew = Pelralix.TradeTiger.Login.LoginRequestNew;

namespace TradeTiger.Tests
{
    // The feed link as the client opens it when its feed is not split at an end-of-line marker (CRawClient: the
    // program's socket engine with no EOL, raw blocks) to the stand-in server: the requests go in the feed link's layout
    // (CRawClient.CompressRequest: the request deflated by CXceed between "Request_Start|CompressedRequestFlag|" and
    // "|EOT"; the client's constants hold their own names as their texts), the answers come back as the raw packets that
    // FeedDataProcessor.ExchangeEngineConnectionStatus, PutInByteQ and SplitTick cut: the whole length, the flag 'U',
    // messages ended by EOT.
    public class MarketWatchFeedTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly RawSocketClient link = new RawSocketClient();
        private readonly List<byte> received = new List<byte>();

        public MarketWatchFeedTests()
        {
            File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE|245000", "NC|EQ|1594|INFOSYS|152000", "BC|EQ|1594|SAMECODE|99000", "NF|FUTIDX|35001|NIFTY FUT|2255000|NIFTY|30-DEC-2027|0|FUT" });
            server = new Server(Scrip.Load(scripsFile), 0) { TickInterval = 100 };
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

        // The messages of the next raw packet, each split into its fields.
        private List<string[]> NextPacket()
        {
            lock (received)
            {
                while (received.Count < 4 || received.Count < BitConverter.ToInt32(received.ToArray(), 0))
                    Assert.True(Monitor.Wait(received, Wait));
                byte[] packet = received.Take(BitConverter.ToInt32(received.ToArray(), 0)).ToArray();
                received.RemoveRange(0, packet.Length);
                Assert.Equal((byte)'U', packet[4]);
                return Encoding.Default.GetString(packet, 5, packet.Length - 5).Split(new[] { "EOT" }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.Split('|')).ToList();
            }
        }

        // A subscription as Reference_OnFeedRequest writes it (session 7). That writer is a private method of
        // FeedServerExchanges, whose fields hold WPF types, so it does not load under Mono; no class that loads writes one.
        private static string Subscription(int code, string exchange, params string[] scrips)
        {
            return "T=TRequestSplit7RequestSplit" + code + "RequestSplit" + string.Join("|", scrips) + "RequestSplitTRequestSplit" + exchange + "RequestEnd";
        }

        [Fact]
        public void FeedSignInIsAnsweredAndASubscribedNseCashScripsLastPriceChangesTickByTick()
        {
            OrderReportHeader header = new OrderReportHeader { PasswordChangeFlag = ((int)Constants.TradeRequestTranCode.LoginNew).ToString() };
            Request(new LoginRequestNew { SessionManager = header, UserID = "U1", LoginPassword = "secret" }.ToString());
            string[] signIn = NextPacket().Single();

            // FeedDataProcessor.IntegrateData: field 7 LogOn, field 8 the status, field 9 the connection id.
            Assert.Equal(new[] { "2000", "0" }, new[] { signIn[7], signIn[8] });
            Assert.True(int.Parse(signIn[9]) > 0);

            // Reference_OnFeedRequest's multi-scrip subscription of NC 1594: the first tick at once, then one a round.
            Request(Subscription((int)Constants.RequestTranCode.MultiFeedSubscribe, "NC", "1594"));
            string[] first = NextPacket().Single(), second = NextPacket().Single();

            // FeedServerExchanges.UpdateTick finds the held tick by fields 5 and 8 and has it parse each message; the NSE
            // cash tick (NCTick.ParseFeed) reads the message with the feed's NC7208 record and takes it as a quote when its
            // code is the market feed's. The last price (paise) rises by 5 a round. (The tick's own setters of the high and
            // low go through the WPF dispatcher, which Mono lacks, so the record is read here as NCTick reads it.)
            Assert.Equal(new[] { "NC", "1594" }, new[] { first[5], first[8] });
            NC7208 quote = new NC7208(), next = new NC7208();
            quote.SetValue(string.Join("|", first));
            next.SetValue(string.Join("|", second));
            Assert.Equal((int)Constants.RequestTranCode.MarketFeed, quote.TranCode);
            Assert.Equal(new[] { 1594, 152000, 152005 }, new[] { quote.ScripCode, quote.LastTradePrice, next.LastTradePrice });
            Assert.Equal(new[] { 151995, 152005 }, new[] { quote.BestBuyRate, quote.BestSellRate1 });
        }

        // An NF contract added to a watch ticks in the layout that its row's tick, NFTick (MainWindow.NewMarketWatchTick),
        // parses by position (Constants.NFTickStruct), open interest included (field 30 on). NFTick.ParseFeed reads the
        // fields through Global.Utility's extensions (ToInt32, ToLong, ToSingle), whose class does not load under Mono (its
        // fields WPFParent and baseWindow are WPF Windows); held as objects, its type initializer still throws wherever it
        // runs, since it reads the string table (A.VVD.A, the market time zone's id), whose resource the program lacks; and the
        // tick's High and Low setters go through Utility.WPFParent's dispatcher. So the record is read with the feed's
        // NF7208, which reads fields 8 to 40 where NFTick does.
        [Fact]
        public void ASubscribedNFContractTicksInTheFnoLayoutWithItsLastPriceAndOpenInterest()
        {
            Request(Subscription((int)Constants.RequestTranCode.MultiFeedSubscribe, "NF", "35001"));
            string[] first = NextPacket().Single(), second = NextPacket().Single();
            NF7208 quote = new NF7208(), next = new NF7208();
            quote.SetValue(string.Join("|", first));
            next.SetValue(string.Join("|", second));

            Assert.Equal(new[] { "NF", "35001" }, new[] { first[5], first[8] });
            Assert.Equal(new[] { 2255000, 2255005, 100000, 101000 }, new[] { quote.LastTradePrice, next.LastTradePrice, quote.OI, next.OI });
        }

        // A scrip removed from a watch (MainWindow's MarketWatch1_OnSingleScripRemoved): the feed exchange unmaps it from
        // the watch and, no other watch holding it, its unsubscription is sent; the watch's other scrip keeps ticking.
        [Fact]
        public void ARemovedScripIsUnsubscribedAndTheOtherKeepsTicking()
        {
            var exchange = new NCExchange();
            exchange.AddRemoveScrip("2885", "MarketWatch_1", true);
            exchange.AddRemoveScrip("1594", "MarketWatch_1", true);
            Request(Subscription((int)Constants.RequestTranCode.MultiFeedSubscribe, "NC", "2885", "1594"));

            Assert.True(exchange.AddRemoveScrip("2885", "MarketWatch_1", false));
            Request(Subscription((int)Constants.RequestTranCode.MultiFeedUnSubscribe, "NC", "2885"));
            SkipPastRefusedSignIn();

            Assert.Equal(new[] { "1594" }, NextPacket().Select(message => message[8]).Distinct());
            Assert.Equal(new[] { "MarketWatch_1" }, exchange.ScripInMarketWatch["1594"]);
        }

        // The market depth's request (TradeTigerClient.GetMarketDepthSnapshot: start, session, the request's code, the code
        // with the exchange, request type, exchange in the feed's code, scrip, end; the constants' texts are their names) is
        // answered with the scrip's depth record, which the feed link hands to its exchange's reader (FeedDataProcessor.
        // IntegrateData: code MarketDepth in field 7): the scrip's depth takes the five levels and goes to the exchange's
        // depth listeners (OnMarketDepth), whose handler shows it in the scrip's depth windows. A record of another scrip
        // gets a depth of its own.
        [Fact]
        public void ADepthReplyFillsTheFiveLevelsOfItsScripsDepth()
        {
            var exchange = new NCExchange();
            exchange.Connect(Constants.ExCode.NCX, "NC", "NC", 1, 1, 1, 1, 1);
            var depths = new List<MarketDepthVO>();
            exchange.OnMarketDepth += (sender, depth) => depths.Add(depth);
            Request("REQUEST_START|0|OATIGetMarketDepth|OATIGetMarketDepthNC|REQUEST_TYPE|NC|2885|REQUEST_END");
            string[] reply = NextPacket().Single();
            Assert.Equal(new[] { "NC", ((int)Constants.RequestTranCode.MarketDepth).ToString() }, new[] { reply[5], reply[7] });
            exchange.ReadMarketDepth(string.Join("|", reply));
            Request("REQUEST_START|0|OATIGetMarketDepth|OATIGetMarketDepthNC|REQUEST_TYPE|NC|1594|REQUEST_END");
            exchange.ReadMarketDepth(string.Join("|", NextPacket().Single()));

            // Round 0 prices RELIANCE at its base, 2450.00: the bids step down and the offers up by 5 paise a level.
            DepthVO reliance = Assert.IsType<DepthVO>(depths[0]);
            Assert.Equal(new[] { "NC", "2885" }, new[] { reliance.Exchange, reliance.Token });
            Assert.Equal(new[] { 2449.95, 2449.90, 2449.85, 2449.80, 2449.75 }, new[] { reliance.Buy1, reliance.Buy2, reliance.Buy3, reliance.Buy4, reliance.Buy5 });
            Assert.Equal(new[] { 2450.05, 2450.10, 2450.15, 2450.20, 2450.25 }, new[] { reliance.Sell1, reliance.Sell2, reliance.Sell3, reliance.Sell4, reliance.Sell5 });
            Assert.Equal(new long[] { 10, 20, 30, 40, 50, 20, 100 }, new[] { reliance.Buy1Qty, reliance.Buy2Qty, reliance.Buy3Qty, reliance.Buy4Qty, reliance.Buy5Qty, reliance.Sell1Qty, reliance.Sell5Qty });
            Assert.Equal(new long[] { 1, 5 }, new[] { reliance.depth.BuyOrders[0], reliance.depth.SellOrders[4] });
            Assert.Equal("1594", depths[1].Token);
            Assert.Equal(1519.95, ((DepthVO)depths[1]).Buy1);
            Assert.NotSame(reliance.depth, ((DepthVO)depths[1]).depth);
        }

        // A sign-in without user (refused) whose answer is read past the packets before it: the server answers the feed
        // link's requests in turn, and sends a round of ticks whole, so every tick after it follows the requests before it.
        private string[] SkipPastRefusedSignIn()
        {
            OrderReportHeader header = new OrderReportHeader { PasswordChangeFlag = ((int)Constants.TradeRequestTranCode.LoginNew).ToString() };
            Request(new LoginRequestNew { SessionManager = header, LoginPassword = "secret" }.ToString());
            List<string[]> packet;
            while ((packet = NextPacket())[0][7] != "2000")
            {
            }
            return packet.Single();
        }

        [Fact]
        public void SignInWithoutUserIsRefusedAndAnUnsubscribedScripStopsTicking()
        {
            string[] refused = SkipPastRefusedSignIn();
            Assert.Equal(new[] { "2000", "1", "User ID is required." }, new[] { refused[7], refused[8], refused[10] });

            // Only the exchange named in the request subscribes: BC 1594 ticks, NC 1594 does not.
            Request(Subscription((int)Constants.RequestTranCode.MultiFeedSubscribe, "BC", "1594", "999"));
            string[] tick = NextPacket().Single();
            Assert.Equal(new[] { "BC", "1594" }, new[] { tick[5], tick[8] });
            Request(Subscription((int)Constants.RequestTranCode.MultiFeedUnSubscribe, "BC", "1594"));
            SkipPastRefusedSignIn();
            Thread.Sleep(300);
            lock (received)
                Assert.Empty(received);
        }
    }
}
