// TradeServer: a stand-in for TradeTiger's feed and trading servers, the hosts that are not rebuilt. A console
// program that listens on 127.0.0.1 at the client's ports (feed 19345 and 19346, as FeedServer sets them; trading
// 20345 and 20346, or 21345 and 21346 when the UseSSL setting is 1, as TradingServer sets them), reads what the
// client writes in the layout of the program's own message classes (Pelralix.TradeTiger.TradeTigerLayer, codes of
// APIConstants.TransCode) and answers in that layout: the log-in reply for the user it was sent, the scrip master of
// an exchange from the file of scrips beside it, ticks for each subscribed scrip computed from the scrip and a
// counter, and for an order a confirmation that carries the order it was sent. It checks no password and matches no
// order (the cash reports of the text orders it accepted: Session.Reports.cs; their F&O reports and limits:
// Session.FnoReports.cs). The text sign-in of the trading link (LoginNew's LoginRequestNew: Name=Value pairs
// joined by '|') is answered in the text layout the client's trading link reads (OrderReportHeader's Name=Value pairs,
// ending with EOT): the log-in reply for the user it names, refused when its user ID or password is empty, and the
// order window's text order (NewOrder) with an order reply carrying that order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace TradeServer
{
    /// <summary>
    /// One line of the scrips file: exchange|segment|scrip code|scrip name|base price (paise), then for an F&amp;O contract
    /// |underlying|expiry|strike|option type; the segment IDX marks an index (its base price is its previous close).
    /// '#' opens a comment.
    /// </summary>
    public sealed class Scrip
    {
        public string Exchange, Segment, Code, Name, Underlying, Expiry, Strike, OptionType;
        public int Price;

        public bool IsIndex
        {
            get { return Segment == "IDX"; }
        }

        public static Scrip[] Load(string path)
        {
            return File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split('|'))
                .Select(f => new Scrip
                {
                    Exchange = f[0], Segment = f[1], Code = f[2], Name = f[3], Price = int.Parse(f[4]),
                    Underlying = f.ElementAtOrDefault(5), Expiry = f.ElementAtOrDefault(6), Strike = f.ElementAtOrDefault(7), OptionType = f.ElementAtOrDefault(8),
                }).ToArray();
        }
    }

    /// <summary>
    /// The listeners on 127.0.0.1, one session for each client that connects.
    /// </summary>
    public sealed class Server : IDisposable
    {
        public static readonly int[] ClientPorts = { 19345, 19346, 20345, 20346, 21345, 21346 };

        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<Session> sessions = new List<Session>();
        private int lastSessionId;
        internal readonly Scrip[] Scrips;

        /// <summary>
        /// Milliseconds between two rounds of ticks.
        /// </summary>
        public int TickInterval = 1000;

        public Server(Scrip[] scrips, params int[] ports)
        {
            Scrips = scrips;
            foreach (int port in ports)
            {
                listeners.Add(new TcpListener(IPAddress.Loopback, port));
            }
        }

        public int[] Ports
        {
            get { return listeners.Select(listener => ((IPEndPoint)listener.LocalEndpoint).Port).ToArray(); }
        }

        public void Start()
        {
            foreach (TcpListener listener in listeners)
            {
                listener.Start();
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
        }

        private void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    Session session = new Session(this, listener.AcceptTcpClient());
                    lock (sessions)
                    {
                        sessions.Add(session);
                    }
                    new Thread(session.Run) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// A new session number for a granted log-in: 1, 2, ... in the order of the log-ins.
        /// </summary>
        internal int NewSessionId()
        {
            return Interlocked.Increment(ref lastSessionId);
        }

        public void Dispose()
        {
            foreach (TcpListener listener in listeners)
            {
                listener.Stop();
            }
            lock (sessions)
            {
                sessions.ForEach(session => session.Close());
            }
        }

        /// <summary>
        /// TradeServer [scrips file [port ...]]: the scrips file defaults to scrips.txt beside the program, the ports
        /// to the client's feed and trading ports. Runs until it is stopped (Ctrl+C).
        /// </summary>
        public static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scrips.txt");
            int[] ports = args.Length > 1 ? args.Skip(1).Select(int.Parse).ToArray() : ClientPorts;
            Server server = new Server(Scrip.Load(file), ports);
            server.Start();
            Console.WriteLine("TradeServer: " + server.Scrips.Length + " scrips, listening on 127.0.0.1 at " + string.Join(", ", server.Ports));
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// One client's link: reads its messages, answers each, and sends the ticks of the scrips it subscribed.
    /// </summary>
    internal sealed partial class Session
    {
        // TickRequest writes each scrip in a slot of Constants.TT_SCRIP_LEN bytes.
        private const int ScripSlot = 10;

        private readonly Server server;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly List<Scrip> subscribed = new List<Scrip>();
        private readonly Timer ticker;
        private int counter;

        public Session(Server server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            stream = client.GetStream();
            ticker = new Timer(state => SendTicks(), null, server.TickInterval, server.TickInterval);
        }

        public void Run()
        {
            try
            {
                bool bigEndian, text;
                byte[] message;
                while ((message = Read(out bigEndian, out text)) != null)
                {
                    if (text)
                    {
                        AnswerText(Encoding.Default.GetString(message));
                    }
                    else
                    {
                        Answer(message, bigEndian);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception ex)
            {
                Console.WriteLine("TradeServer: " + ex);
            }
            Close();
        }

        public void Close()
        {
            ticker.Dispose();
            client.Close();
        }

        /// <summary>
        /// A message opens with its 4-byte length. Login and LoginResponse write their numbers big-endian (Endian), the
        /// other messages little-endian (BitConverter): a length under 64 KB read in the wrong order is 64 KB or more,
        /// so the smaller reading is the length, and its order is the order of the code behind it. A text request opens
        /// with 4 printable characters instead (a length under 64 KB has two zero bytes): see ReadText.
        /// </summary>
        private byte[] Read(out bool bigEndian, out bool text)
        {
            bigEndian = false;
            byte[] head = new byte[4];
            if (!ReadFully(head, 0))
            {
                text = false;
                return null;
            }
            text = head.All(b => b >= 0x20 && b < 0x7F);
            if (text)
            {
                return ReadText(head);
            }
            int little = BitConverter.ToInt32(head, 0), big = IPAddress.NetworkToHostOrder(little);
            bigEndian = (uint)big < (uint)little;
            int length = bigEndian ? big : little;
            if (length < 6 || length > 65535)
            {
                throw new InvalidDataException("not a message of the TradeTigerLayer layout (length " + length + ")");
            }
            byte[] message = new byte[length];
            Buffer.BlockCopy(head, 0, message, 0, 4);
            return ReadFully(message, 4) ? message : null;
        }

        /// <summary>
        /// A text request of the trading link (TradingServer.SendToPrimary) carries no length and no end mark: it is
        /// what the client wrote in one go, read to the end of what has come.
        /// </summary>
        private byte[] ReadText(byte[] head)
        {
            List<byte> text = new List<byte>(head);
            byte[] buffer = new byte[4096];
            while (stream.DataAvailable)
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read == 0)
                {
                    break;
                }
                text.AddRange(buffer.Take(read));
            }
            return text.ToArray();
        }

        private bool ReadFully(byte[] buffer, int offset)
        {
            while (offset < buffer.Length)
            {
                int read = stream.Read(buffer, offset, buffer.Length - offset);
                if (read == 0)
                {
                    return false;
                }
                offset += read;
            }
            return true;
        }

        private void Answer(byte[] message, bool bigEndian)
        {
            short code = bigEndian ? Endian.ToInt16(message, 4) : BitConverter.ToInt16(message, 4);
            switch ((APIConstants.TransCode)code)
            {
                case APIConstants.TransCode.Login:
                    Send(LogIn(new Login(message)));
                    break;
                case APIConstants.TransCode.LogOff:
                    Close();
                    break;
                case APIConstants.TransCode.Scripmaster:
                    Send(ScripMaster(new ScripMasterReq(message)));
                    break;
                case APIConstants.TransCode.FeedSubscription:
                    Subscribe(new TickRequest(message), true);
                    break;
                case APIConstants.TransCode.FeedUnSubscription:
                    Subscribe(new TickRequest(message), false);
                    break;
                case APIConstants.TransCode.Order:
                    Send(Confirm(message));
                    break;
                default:
                    Console.WriteLine("TradeServer: no answer for message code " + code);
                    break;
            }
        }

        /// <summary>
        /// A text request: a request of the feed link goes to AnswerFeed; else its Name=Value pairs: the sign-in
        /// (LoginNew's code in PasswordChangeFlag, as LoginNew writes it) is answered, anything else is only logged.
        /// </summary>
        private void AnswerText(string request)
        {
            if (AnswerScanner(request) || AnswerFeed(request))
            {
                return;
            }
            Dictionary<string, string> fields = request.Split('|').Select(field => field.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2)
                .GroupBy(pair => pair[0]).ToDictionary(pairs => pairs.Key, pairs => pairs.First()[1]);
            string code;
            if (fields.TryGetValue("PasswordChangeFlag", out code) && code == ((int)Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.LoginNew).ToString())
            {
                Send(Encoding.Default.GetBytes(SignIn(fields)));
            }
            else if (fields.TryGetValue("TranCode", out code) && code == ((int)Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.NewOrder).ToString())
            {
                Book(fields);
                Send(Encoding.Default.GetBytes(OrderReply(fields)));
                Keep(fields);
            }
            else if (IsBulkOrder(fields))
            {
                Send(Encoding.Default.GetBytes(BulkOrderReply(request, fields)));
            }
            else if (IsReportRequest(fields))
            {
                Send(Encoding.Default.GetBytes(Report(fields)));
            }
            else if (fields.TryGetValue("TranCode", out code) && IsAdminReport(code))
            {
                Send(Encoding.Default.GetBytes(AdminReport(fields)));
            }
            else if (IsLimitRequest(fields))
            {
                Send(Encoding.Default.GetBytes(Limits(fields)));
            }
            else if (IsFnoReportRequest(request))
            {
                Send(Encoding.Default.GetBytes(FnoReport(fields, request)));
            }
            else if (IsResearchRequest(request))
            {
                Send(Encoding.Default.GetBytes(Research(request)));
            }
            else if (IsStockViewRequest(fields))
            {
                Send(Encoding.Default.GetBytes(StockView(fields)));
            }
            else if (IsSpanRequest(fields))
            {
                Send(Encoding.Default.GetBytes(Span(request, fields)));
            }
            else if (IsPortfolioRequest(request))
            {
                Send(Encoding.Default.GetBytes(Portfolio()));
            }
            else if (!AnswerIgnite(request, fields) && !AnswerHitList(fields))
            {
                Console.WriteLine("TradeServer: no answer for text request " + request.Split('|')[0]);
            }
        }

        /// <summary>
        /// The log-in reply in the layout of the trading link's replies, as the client's GETExchange reads it: the
        /// header's Name=Value pairs (OrderReportHeader) ending with EOT (Constants.EOT), TranCode FO_LoginSubResp. A
        /// sign-in with a user ID and a password gets StatusCode 0, a new session and the user as its own client; one
        /// whose user ID or password is empty is refused (StatusCode 1) with its message.
        /// </summary>
        private string SignIn(Dictionary<string, string> request)
        {
            string user, password;
            request.TryGetValue("UserID", out user);
            request.TryGetValue("LoginPassword", out password);
            Pelralix.TradeTiger.Global.OrderReportHeader reply = new Pelralix.TradeTiger.Global.OrderReportHeader
            {
                TranCode = ((int)Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.FO_LoginSubResp).ToString(),
                UserID = user,
            };
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
            {
                reply.StatusCode = "1";
                reply.Message = "User ID and password are required.";
            }
            else
            {
                reply.StatusCode = "0";
                reply.SessionId = server.NewSessionId().ToString();
                reply.ClientCode = user;
                reply.Message = "Log-in of " + user + " accepted.";
            }
            return reply + "EOT";
        }

        /// <summary>
        /// The reply to a text order (the order window's NewOrder request: OrderReportHeader's Name=Value pairs), in
        /// the layout the client's trade exchanges read an order reply (NCTExchange and its siblings): nine header
        /// pairs (the segment's link code ExCode, the exchange code with "T" as TradingServerExchanges.PutInQTrade
        /// routes it; ReplyCode NewOrder; the request's order id as RequestNumber; one record), then the order's
        /// record of Name=Value pairs (its order id as SKOrderID, exchange, scrip, trade type, quantity, price, status
        /// Accepted) closed by the record delimiter "#!", then EOT. An order without a quantity is Rejected.
        /// </summary>
        private static string OrderReply(Dictionary<string, string> request)
        {
            Func<string, string> field = name => { string value; return request.TryGetValue(name, out value) ? value : string.Empty; };
            string code = ((int)Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.NewOrder).ToString();
            int quantity;
            bool accepted = int.TryParse(field("Quantity"), out quantity) && quantity > 0;
            string[] header =
            {
                "ExCode=" + field("ExchangeCode") + "T", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + field("OrderID"),
                "TotalRecord=1", "RecordCount=1", "StatusCode=" + (accepted ? "0" : "1"), "SessionId=" + field("SessionId"),
                "ClientCode=" + field("ClientCode"),
            };
            string[] order =
            {
                "SKOrderID=" + field("OrderID"), "ExchangeCode=" + field("ExchangeCode"), "ScripCode=" + field("ScripCode"),
                "ScripName=" + field("ScripName"), "TradeType=" + field("TradeType"), "Quantity=" + field("Quantity"),
                "Price=" + field("Price"), "Status=" + (accepted ? "Accepted" : "Rejected"),
            };
            return string.Join("|", header) + "|" + string.Join("|", order) + "#!EOT";
        }

        private void Send(byte[] reply)
        {
            lock (stream)
            {
                stream.Write(reply, 0, reply.Length);
            }
        }

        /// <summary>
        /// The reply names the user of the log-in as its one client.
        /// </summary>
        private static byte[] LogIn(Login login)
        {
            LoginResponse reply = new LoginResponse { TransCode = (short)APIConstants.TransCode.Login, StatusCode = 0, ClientList = new[] { login.LoginId } };
            return reply.StructToByte();
        }

        /// <summary>
        /// The scrips of the file for the exchange asked, one cash scrip master record each.
        /// </summary>
        private byte[] ScripMaster(ScripMasterReq request)
        {
            ScripMasterResponse reply = new ScripMasterResponse { TransCode = (short)APIConstants.TransCode.Scripmaster, ExchangeName = request.Exchange };
            reply.ScripMasterList = server.Scrips.Where(scrip => scrip.Exchange == request.Exchange)
                .Select(scrip => new CashScripMasterItem { Segment = scrip.Segment, ScripCode = scrip.Code, ScripName = scrip.Name }).ToArray();
            return reply.StructToByte();
        }

        /// <summary>
        /// Adds or drops the file's scrips that the request names; a new scrip gets its first tick at once.
        /// </summary>
        private void Subscribe(TickRequest request, bool add)
        {
            for (int slot = 0; slot + ScripSlot <= request.scripList.Length; slot += ScripSlot)
            {
                string code = Encoding.ASCII.GetString(request.scripList, slot, ScripSlot).Trim('\0');
                Scrip scrip = server.Scrips.FirstOrDefault(s => s.Code == code);
                if (scrip == null)
                {
                    continue;
                }
                lock (subscribed)
                {
                    if (!add)
                    {
                        subscribed.Remove(scrip);
                    }
                    else if (!subscribed.Contains(scrip))
                    {
                        subscribed.Add(scrip);
                        Send(Tick(scrip, counter));
                    }
                }
            }
        }

        private void SendTicks()
        {
            try
            {
                lock (subscribed)
                {
                    if (subscribed.Count > 0)
                    {
                        counter++;
                        subscribed.ForEach(scrip => Send(Tick(scrip, counter)));
                    }
                }
                SendFeedTicks();
                SendIndexTicks();
            }
            catch (IOException)
            {
                Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// A tick of the scrip at the counter (the rounds sent while scrips are subscribed): the price steps up by
        /// 5 paise a round from the base price for 20 rounds and starts again; the quantity runs 1 to 10.
        /// </summary>
        private static byte[] Tick(Scrip scrip, int round)
        {
            int price = scrip.Price + 5 * (round % 20), quantity = 1 + round % 10;
            TickResponse tick = new TickResponse
            {
                TransCode = (short)APIConstants.TransCode.FeedSubscription,
                Exchange = scrip.Exchange,
                ScripCode = scrip.Code,
                LTPrice = price,
                LTQty = quantity,
                TotalTradedQty = 5 * round + quantity,
                BidPrice = price - 5,
                BidQty = quantity,
                OfferPrice = price + 5,
                OfferQty = quantity,
                Open = scrip.Price,
                Close = scrip.Price,
                High = scrip.Price + 95,
                Low = scrip.Price,
                LTDate = DateTime.Now.ToString("dd/MM/yyyy"),
            };
            return tick.StructToByte();
        }

        /// <summary>
        /// One confirmation for each order of the request: its order id, RMS code and, as the message, what it asks.
        /// The request is read as OrderRequest.ByteToStruct reads it, with the widths of the class (length, code,
        /// request id, count, exchange, order type, then the orders, each opening with its own length): that method
        /// shows a WPF message box on a bad request, so it does not load where WPF is missing.
        /// </summary>
        private static byte[] Confirm(byte[] message)
        {
            OrderRequest layout = new OrderRequest();
            int at = layout.DataLengthsLength + 2;
            string requestId = Encoding.ASCII.GetString(message, at, layout.RequestIdLength);
            at += layout.RequestIdLength;
            short count = BitConverter.ToInt16(message, at);
            at += layout.OrderCountLength;
            string exchange = Encoding.ASCII.GetString(message, at, layout.ExchangeLength).TrimEnd('\0');
            at += layout.ExchangeLength + layout.OrderType1Length;
            List<OrderItem> orders = new List<OrderItem>();
            for (int i = 0; i < count; i++)
            {
                int size = BitConverter.ToInt32(message, at);
                orders.Add(new OrderItem(message.Skip(at).Take(size).ToArray()));
                at += size;
            }
            OrderResponse reply = new OrderResponse { TransCode = (short)APIConstants.TransCode.PelralixOrderConfirmation, RequestId = requestId, ExchangeName = exchange };
            reply.OrderConfirmaionItems = orders.Select(order => new OrderConfirmationItem
            {
                PelralixOrderID = order.OrderID,
                RMSCode = order.RMSCode,
                ExchangeDateTime = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"),
                Message = string.Join(" ", order.CustomerID, order.BuySell, order.OrderQty, order.ScripToken, "@", order.OrderPrice),
            }).ToArray();
            return reply.StructToByte();
        }
    }
}
