using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Pelralix.RawSocket;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TraderLibrary;
using TradeServer;
using Xunit;
using LoginRequestNew = Pelralix.TradeTiger.Login.LoginRequestNew;

namespace TradeTiger.Tests
{
    // Ignite scanner: a condition set holds named condition collections, each a list of "left operator right" conditions.
    public class IgniteScannerTests
    {
        private static Condition RsiAbove(string value)
        {
            Condition condition = new Condition { LeftOperand = new Study { DisplayName = "RSI", studyType = StudyType.Price }, Operator = ComparisionOperator.GreaterThan };
            condition.RightOperand = value;
            return condition;
        }

        [Fact]
        public void ConditionSetKeepsItsConditionsThroughACancelledEdit()
        {
            ConditionCollection collection = new ConditionCollection { Name = "Momentum", TradeType = "Intraday" };
            collection.Conditions.Add(RsiAbove("70"));
            ConditionSet set = new ConditionSet("Intraday");
            set.ConditionList.Add(collection);

            collection.BeginEdit();
            collection.Conditions.Clear();
            collection.CancelEdit();

            Condition restored = set.ConditionList.Single().Conditions.Single();
            Assert.Equal("RSI", restored.LeftOperandValue);
            Assert.Equal(ComparisionOperator.GreaterThan, restored.Operator);
            Assert.Equal("GreaterThan", restored.OperatorValue);
            Assert.Equal("70", restored.RightOperandValue);
            Assert.Equal("Intraday", set.DisplayName);
        }

        [Fact]
        public void PeBandConditionOffersOnlyThePeBandOperators()
        {
            Condition condition = RsiAbove("1");
            condition.LeftOperand.studyType = StudyType.PeBand;

            Condition.FillGridConditionOperators(condition);

            Assert.Equal(ConditionManager.ComparisionOperatorForPEBand, condition.FilteredComparisionOperator.ToList());
            condition.LeftOperand.studyType = StudyType.Price;
            Condition.FillGridConditionOperators(condition);
            Assert.Contains("CrossOver", condition.FilteredComparisionOperator);
        }

        [Fact]
        public void RightOperandTextNaIsIgnored()
        {
            Condition condition = new Condition();
            condition.RightOperand = "45";
            condition.RightOperandValue = StockShortName.NA;

            Assert.Equal("45", condition.RightOperandValue);
        }

        // A cancel with no edit begun (or a second cancel) leaves the collection's conditions as they are.
        [Fact]
        public void CancelWithNoEditBegunKeepsTheConditions()
        {
            ConditionCollection collection = new ConditionCollection { Name = "Momentum", TradeType = "Intraday" };
            collection.Conditions.Add(RsiAbove("70"));

            collection.CancelEdit();

            Assert.Equal("70", collection.Conditions.Single().RightOperandValue);
        }

        // Typing a value over a study picked from the shared general list changes this condition alone, not the list.
        [Fact]
        public void RightOperandTextLeavesTheSharedStudyItsName()
        {
            Study shared = new Study { DisplayName = "Previous Volume", studyType = StudyType.Price };
            ConditionManager.GeneralList.Add(shared);
            try
            {
                Condition condition = RsiAbove("70");
                condition.RightOperand = shared;
                condition.RightOperandValue = "50";

                Assert.Equal("50", condition.RightOperandValue);
                Assert.Equal("Previous Volume", shared.DisplayName);
            }
            finally
            {
                ConditionManager.GeneralList.Remove(shared);
            }
        }
    }

    // A scan registered and run with the scanner's requests on the trading link (TradeTigerClient's
    // ScannerCondition_OnScanRegisterRequest and ScannerCondition_OnScanRunRequest: fields split on ',' and '|', the
    // query in the place of the handler's first argument), answered by the stand-in scan server on the feed link. The
    // registration's answer goes to the scanner window (FeedServerExchanges.NCExchange_OnIgniteScannerRegResponse: field 9
    // the result, 10 the scan); a run's answer is read by the NSE cash feed exchange as IntegrateScannerReply hands it on
    // (FeedExchange.ScannerResultResponse, which raises OnIgniteScannerRunResponse with the scan's scrips or its status).
    // (The client, which builds the requests, does not load under Mono.)
    public class IgniteScanRunTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly RawSocketClient feed = new RawSocketClient();
        private readonly CRawSClient trade = new CRawSClient { EOL = "EOT" };
        private readonly List<byte> received = new List<byte>();

        public IgniteScanRunTests()
        {
            File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE|245000", "NC|EQ|1594|INFY|152000", "NC|EQ|11536|TCS|391000", "BC|EQ|500325|RELIANCE|245000" });
            server = new Server(Scrip.Load(scripsFile), 0);
            server.Start();
            CountdownEvent connected = new CountdownEvent(2);
            feed.OnConnected += (sender, e) => connected.Signal();
            trade.OnConnected += (sender, e) => connected.Signal();
            feed.OnDataIn += (sender, e) => { lock (received) { received.AddRange(e.TextA); Monitor.PulseAll(received); } };
            feed.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
            trade.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
            Assert.True(connected.Wait(Wait));
            // The feed sign-in, in the feed link's layout (CRawClient.CompressRequest), makes it the client's feed link.
            OrderReportHeader header = new OrderReportHeader { PasswordChangeFlag = ((int)Constants.TradeRequestTranCode.LoginNew).ToString() };
            feed.SendBytes(Encoding.Default.GetBytes(CRawClient.CompressRequest(new LoginRequestNew { SessionManager = header, UserID = "U1", LoginPassword = "secret" }.ToString())));
            Assert.Equal("2000", NextMessage()[7]);
        }

        public void Dispose()
        {
            feed.Disconnect();
            trade.Disconnect();
            server.Dispose();
            File.Delete(scripsFile);
        }

        // The next message of the feed link (a raw packet: its length, 'U', the message ended by EOT), split into its fields.
        private string[] NextMessage()
        {
            lock (received)
            {
                while (received.Count < 4 || received.Count < BitConverter.ToInt32(received.ToArray(), 0))
                    Assert.True(Monitor.Wait(received, Wait));
                byte[] packet = received.Take(BitConverter.ToInt32(received.ToArray(), 0)).ToArray();
                received.RemoveRange(0, packet.Length);
                return Encoding.Default.GetString(packet, 5, packet.Length - 5).Replace("EOT", string.Empty).Split('|');
            }
        }

        private string[] Register(string name, string query)
        {
            trade.SendBytes(Encoding.Default.GetBytes("CustomerLogin,1,3059,3059|,NEW_ORDER_ID_LABEL,9441|U1|1|U1|26294||" + query + "|11418D14180|" + name + "|Intraday|1,13993"));
            return NextMessage();
        }

        // The status, the scan's id and its scrips (or the message of a status without them), as the exchange raises them.
        private string[] Run(string id, string name)
        {
            trade.SendBytes(Encoding.Default.GetBytes("CustomerLogin,1,3028,3028|,NEW_ORDER_ID_LABEL,9441|U1|" + id + "|" + name + "|Intraday|1,13993"));
            string[] result = null;
            NCExchange exchange = new NCExchange();
            exchange.OnIgniteScannerRunResponse += (status, time, scanID, message, items) => result = new[] { status, scanID }.Concat(items ?? new[] { message }).ToArray();
            typeof(FeedExchange).GetMethod("ScannerResultResponse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exchange, new object[] { NextMessage() });
            return result;
        }

        [Fact]
        public void RegisteredScanRunsOverTheNseCashScripsCurrentValues()
        {
            // The window's query: "_operator_left_right__" joined by " AND" (or " OR "), studies and operators by name.
            string[] registered = Register("Breakout", "_GreaterThan_NULL_LTP_2000__ AND_LessThan_NULL_LTP_3000__ AND_GreaterThan_NULL_HGP_NULL_LTP__");
            Assert.Equal(new[] { "3059", "1", "SUCCESS" }, registered.Skip(7).Take(3));
            string[] scan = registered[10].Split('$');
            Assert.Equal(new[] { "Breakout", "Intraday" }, scan.Skip(1).Take(2));

            // Last price 2450.00, 1520.00 and 3910.00; each high 0.95 above: only RELIANCE meets all three conditions.
            Assert.Equal(new[] { "PARAM_MAXREC", scan[0], "2885" }, Run(scan[0], "Breakout"));
            string either = Register("Either", "_LessThan_NULL_LTP_1600__ OR _GreaterThan_NULL_OPN_3000__")[10].Split('$')[0];
            Assert.Equal(new[] { "1594", "11536" }, Run(either, "Either").Skip(2));

            // A deleted scan is not run: the status FAILURE, its id and the reason instead of scrips.
            trade.SendBytes(Encoding.Default.GetBytes("CustomerLogin,1,3059,3059|,NEW_ORDER_ID_LABEL,9441|U1|2|26294|" + scan[0] + "|Breakout|TT|1,13993"));
            Assert.Equal(new[] { "2", "SUCCESS" }, NextMessage().Skip(8).Take(2));
            Assert.Equal(new[] { "FAILURE", scan[0] }, Run(scan[0], "Breakout").Take(2));
        }
    }
}
