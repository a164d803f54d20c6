using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.TradeTigerLayer;
using TradeServer;
using Xunit;
using LoginRequestNew = Pelralix.TradeTiger.Login.LoginRequestNew;
using OrderReportHeader = Pelralix.TradeTiger.Global.OrderReportHeader;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeTiger.Tests
{
    // The client's requests, built with the program's message classes, go over the trading link (CRawSClient) to the
    // stand-in server of stubs/TradeServer on 127.0.0.1; its answers are read with the same classes.
    public class TradeServerTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly CRawSClient link = new CRawSClient();
        private readonly List<byte> received = new List<byte>();

        public TradeServerTests()
        {
            File.WriteAllLines(scripsFile, new[] { "# exchange|segment|code|name|price", "NC|EQ|2885|RELIANCE|245000", "NC|EQ|1594|INFOSYS|152000", "BC|EQ|500325|RELIANCE|245050" });
            server = new Server(Scrip.Load(scripsFile), 0) { TickInterval = 100 };
            server.Start();
            ManualResetEventSlim connected = new ManualResetEventSlim();
            int code = -1;
            link.OnConnected += (sender, e) => { code = e.ErrCode; connected.Set(); };
            link.OnDataIn += (sender, e) => { lock (received) { received.AddRange(e.TextA); Monitor.PulseAll(received); } };
            link.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
            Assert.True(connected.Wait(Wait));
            Assert.Equal(0, code);
        }

        public void Dispose()
        {
            link.Disconnect();
            server.Dispose();
            File.Delete(scripsFile);
        }

        // The next message on the link; its 4-byte length is big-endian for the log-in reply (Endian), else little-endian.
        private byte[] Next(bool bigEndian = false)
        {
            lock (received)
            {
                Func<int> length = () => bigEndian ? Endian.BigEndian.ToInt32(received.ToArray(), 0) : BitConverter.ToInt32(received.ToArray(), 0);
                while (received.Count < 4 || received.Count < length())
                    Assert.True(Monitor.Wait(received, Wait));
                byte[] message = received.Take(length()).ToArray();
                received.RemoveRange(0, message.Length);
                return message;
            }
        }

        [Fact]
        public void LogInIsAnsweredForTheUserItWasSent()
        {
            link.SendBytes(new Login { TransCode = (short)APIConstants.TransCode.Login, LoginId = "U1", MemberKadavusol = "", TradingKadavusol = "", IP = "" }.StructToByte());

            LoginResponse reply = new LoginResponse(Next(true));

            Assert.Equal((short)APIConstants.TransCode.Login, reply.TransCode);
            Assert.Equal(new[] { "U1" }, reply.ClientList);

            // The text sign-in that LoginNew sends (LoginRequestNew), answered in the trading link's text layout: the
            // link cuts each reply at its EOT (Constants.EOT, which TradingServer sets) and CRawSClient.TakeReply gives
            // its fields, which OrderReportHeader reads as GETExchange does.
            link.EOL = "EOT";
            List<string[]> replies = new List<string[]>();
            link.OnDataIn += (sender, e) => { string[] fields = link.TakeReply(e); if (fields != null) lock (replies) { replies.Add(fields); Monitor.PulseAll(replies); } };
            Func<string, string, OrderReportHeader> signIn = (user, password) =>
            {
                OrderReportHeader header = new OrderReportHeader { PasswordChangeFlag = ((int)TradeRequestTranCode.LoginNew).ToString() };
                link.SendBytes(Encoding.Default.GetBytes(new LoginRequestNew { SessionManager = header, UserID = user, LoginPassword = password }.ToString()));
                lock (replies)
                {
                    while (replies.Count == 0)
                        Assert.True(Monitor.Wait(replies, Wait));
                    string[] fields = replies[0];
                    replies.RemoveAt(0);
                    return OrderReportHeader.GetHeader(fields);
                }
            };

            OrderReportHeader granted = signIn("U2", "secret"), refused = signIn("U3", "");
            string loginReply = ((int)TradeRequestTranCode.FO_LoginSubResp).ToString();

            Assert.Equal(new[] { loginReply, "0", "U2", "U2" }, new[] { granted.TranCode, granted.StatusCode, granted.UserID, granted.ClientCode });
            Assert.True(int.Parse(granted.SessionId) > 0);
            Assert.Equal(new[] { loginReply, "1", "U3", "User ID and password are required." }, new[] { refused.TranCode, refused.StatusCode, refused.UserID, refused.Message });
            Assert.Null(refused.SessionId);
        }

        [Fact]
        public void ScripMasterOfAnExchangeListsItsScripsFromTheFile()
        {
            link.SendBytes(new ScripMasterReq { TransCode = (short)APIConstants.TransCode.Scripmaster, Exchange = "NC" }.StructToByte());

            byte[] bytes = Next();
            ScripMasterResponse reply = new ScripMasterResponse(bytes);
            int size = BitConverter.ToInt32(bytes, 8);
            CashScripMasterItem[] scrips = Enumerable.Range(0, reply.ScripMasterLength / size).Select(i => new CashScripMasterItem(bytes.Skip(8 + i * size).ToArray())).ToArray();

            Assert.Equal("NC", reply.ExchangeName);
            Assert.Equal(new[] { "2885 RELIANCE", "1594 INFOSYS" }, scrips.Select(s => s.ScripCode + " " + s.ScripName));
        }

        [Fact]
        public void SubscribedScripTicksFromItsPriceWithTheCounter()
        {
            link.SendBytes(new TickRequest { TransCode = (short)APIConstants.TransCode.FeedSubscription, Count = 1, scripList = APIConstants.GetPreciseArrayForString("1594", 10) }.StructToByte());

            TickResponse first = new TickResponse(Next()), second = new TickResponse(Next());

            Assert.Equal(new[] { "NC 1594", "NC 1594" }, new[] { first, second }.Select(t => t.Exchange + " " + t.ScripCode));
            Assert.Equal(new[] { 152000, 152005 }, new[] { first.LTPrice, second.LTPrice });
            Assert.Equal(new[] { 1, 2 }, new[] { first.LTQty, second.LTQty });
        }

        [Fact]
        public void OrderIsConfirmedWithTheOrderItCarried()
        {
            OrderItem order = new OrderItem { OrderID = "T7", CustomerID = "C1", ScripToken = "2885", BuySell = "B", OrderQty = 10, OrderPrice = 245000, RMSCode = "R1" };
            link.SendBytes(new OrderRequest { TransCode = (short)APIConstants.TransCode.Order, OrderCount = 1, Exchange = "NC", OrderItems = new[] { order } }.StructToByte());

            OrderResponse reply = new OrderResponse(Next());
            OrderConfirmationItem confirmation = reply.OrderConfirmaionItems.Single();

            Assert.Equal((short)APIConstants.TransCode.PelralixOrderConfirmation, reply.TransCode);
            Assert.Equal(new[] { "T7", "R1", "C1 B 10 2885 @ 245000" }, new[] { confirmation.PelralixOrderID, confirmation.RMSCode, confirmation.Message });

            // The order window's text order (OrderControl.BuildOrder: OrderReportHeader's pairs with TranCode
            // NewOrder, sent by SendOrderRequest on the primary link), answered with an order reply that the trade
            // exchange of its segment reads: nine header pairs (ExCode routes it in PutInQTrade, ReplyCode picks the
            // order case), then the order's record up to "#!", then EOT.
            link.EOL = "EOT";
            List<string[]> replies = new List<string[]>();
            link.OnDataIn += (sender, e) => { string[] fields = link.TakeReply(e); if (fields != null) lock (replies) { replies.Add(fields); Monitor.PulseAll(replies); } };
            string newOrder = ((int)TradeRequestTranCode.NewOrder).ToString();
            OrderReportHeader request = new OrderReportHeader { SessionId = "1", TranCode = newOrder, ClientCode = "C1", OrderID = "T8", ExchangeCode = "NC", ScripCode = "2885", ScripName = "RELIANCE", TradeType = "B", Quantity = "10", Price = "2450.00" };
            link.SendBytes(Encoding.Default.GetBytes(request.ToString()));
            string[] answer;
            lock (replies)
            {
                while (replies.Count == 0)
                    Assert.True(Monitor.Wait(replies, Wait));
                answer = replies[0];
            }
            OrderReportHeader header = OrderReportHeader.GetHeader(answer);

            Assert.Equal(new[] { "NCT", newOrder, "T8", "0", "1" }, new[] { header.ExCode, header.ReplyCode, header.RequestNumber, header.StatusCode, header.TotalRecord });
            Assert.Equal(new[] { "NC", "2885", "RELIANCE", "B", "10", "2450.00" }, new[] { header.ExchangeCode, header.ScripCode, header.ScripName, header.TradeType, header.Quantity, header.Price });
            Assert.Equal("SKOrderID=T8", answer[9]);
            Assert.StartsWith("Status=Accepted#!", answer.Last());
        }
    }
}
