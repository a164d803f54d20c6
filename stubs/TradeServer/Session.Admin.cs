// TradeServer's answers to the admin report (AdminReportRep's request: the trading header's Name=Value pairs, TranCode
// one of the admin reports, RequestNumber its id, ClientCode the client asked for or empty for all). The server books
// the text orders it answers (NewOrder); the admin order book lists them, every session's, in the layout the NSE cash
// trade link reads an admin report (NCTExchange): nine header pairs, then the column row and one row an order, their
// fields joined by '|', each closed by the record delimiter "#!", then EOT. It keeps no trade book and matches no
// order, so the other admin reports come back with their column row and no rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private static readonly TradeRequestTranCode[] AdminReports =
        {
            TradeRequestTranCode.ADMIN_ORDER_BOOK, TradeRequestTranCode.ADMIN_TRADE_BOOK, TradeRequestTranCode.ADMIN_LIMIT_STATEMENT,
            TradeRequestTranCode.ADMIN_DPSR, TradeRequestTranCode.ADMIN_POSITION, TradeRequestTranCode.ADMIN_FNO_POSITION,
            TradeRequestTranCode.ADMIN_NET_POSITION,
        };

        /// <summary>The order book's columns, in the order of each order's fields.</summary>
        private static readonly string[] OrderBookColumns = { "ClientCode", "OrderID", "Exchange", "ScripCode", "ScripName", "BuySell", "Quantity", "Price", "Status" };

        /// <summary>The orders each server answered, in the order it answered them.</summary>
        private static readonly ConditionalWeakTable<Server, List<string[]>> Books = new ConditionalWeakTable<Server, List<string[]>>();

        private static bool IsAdminReport(string code)
        {
            return AdminReports.Any(report => ((int)report).ToString() == code);
        }

        /// <summary>Books a text order as the order reply answers it (accepted when it has a quantity).</summary>
        private void Book(Dictionary<string, string> request)
        {
            Func<string, string> field = name => { string value; return request.TryGetValue(name, out value) ? value : string.Empty; };
            int quantity;
            string status = int.TryParse(field("Quantity"), out quantity) && quantity > 0 ? "Accepted" : "Rejected";
            List<string[]> book = Books.GetOrCreateValue(server);
            lock (book)
            {
                book.Add(new[] { field("ClientCode"), field("OrderID"), field("ExchangeCode"), field("ScripCode"), field("ScripName"), field("TradeType"), field("Quantity"), field("Price"), status });
            }
        }

        /// <summary>
        /// The admin report asked for: the order book's column row, then the booked orders (of the client named, or of all
        /// when none is); the other reports, the column row alone. The header carries the request's id and the count of
        /// rows, so the report knows when it is whole.
        /// </summary>
        private string AdminReport(Dictionary<string, string> request)
        {
            Func<string, string> field = name => { string value; return request.TryGetValue(name, out value) ? value : string.Empty; };
            string code = field("TranCode"), client = field("ClientCode");
            List<string[]> rows = new List<string[]>();
            if (code == ((int)TradeRequestTranCode.ADMIN_ORDER_BOOK).ToString())
            {
                List<string[]> book = Books.GetOrCreateValue(server);
                lock (book)
                {
                    rows.AddRange(book.Where(order => client.Length == 0 || order[0] == client));
                }
            }
            string[] header =
            {
                "ExCode=NCT", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + field("RequestNumber"), "TotalRecord=" + rows.Count,
                "RecordCount=" + rows.Count, "StatusCode=0", "SessionId=" + field("SessionId"), "ClientCode=" + client,
            };
            return string.Join("|", header) + "|" + string.Concat(new[] { OrderBookColumns }.Concat(rows).Select(row => string.Join("|", row) + "#!")) + "EOT";
        }
    }
}
