// TradeServer's answer to the bulk order composer's request (part of the stand-in for the trading server): the text request
// that BulkOrderComposer.btnSend_Click sends (BulkOrderRequestCommodity: the header's Name=Value pairs, TranCode
// BulkOrderRequest, then each order's Key="Value" fields from its OrderID on, the orders parted by <FS>) is answered in the layout the cash
// trade link reads a bulk order reply (NCTExchange.ParseData, BulkOrderRequest): nine header pairs (ExCode the orders'
// exchange with "T", which routes it; ReplyCode BulkOrderRequest; the request's RequestNumber; the count of the orders
// taken as TotalRecord), then one record, the bulk success marker N4:SUCCESS_POST_BULK: and an order response a taken
// order after '^' (its OrderID as SKOrderID, an exchange order id, exchange, token, quantity, price, Status Accepted),
// closed by "#!", then EOT. An order without a quantity is not taken, and gets no response. No book, no matching.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const int BulkOrderRequest = 20191;
        private int exchangeOrderCounter;

        /// <summary>Whether the text request is a bulk order request (its TranCode).</summary>
        private static bool IsBulkOrder(Dictionary<string, string> fields)
        {
            string code;
            return fields.TryGetValue("TranCode", out code) && code == BulkOrderRequest.ToString();
        }

        /// <summary>The bulk order reply: the orders of the request with a quantity, each taken.</summary>
        private string BulkOrderReply(string request, Dictionary<string, string> fields)
        {
            Func<Dictionary<string, string>, string, string> value = (pairs, name) => { string v; return pairs.TryGetValue(name, out v) ? v : string.Empty; };
            List<Dictionary<string, string>> taken = request.Split(new[] { "OrderID=\"" }, StringSplitOptions.None).Skip(1)
                .Select(order => Regex.Matches("OrderID=\"" + order, "(?:^|,)(\\w+)=\"([^\"]*)\"").Cast<Match>().GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => g.First().Groups[2].Value))
                .Where(order => int.TryParse(value(order, "OrderQty"), out int quantity) && quantity > 0).ToList();
            string code = BulkOrderRequest.ToString(), exchange = taken.Select(order => value(order, "ExchangeCode")).FirstOrDefault() ?? string.Empty;
            string[] header =
            {
                "ExCode=" + exchange + "T", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + value(fields, "RequestNumber"),
                "TotalRecord=" + taken.Count, "RecordCount=" + taken.Count, "StatusCode=0", "SessionId=" + value(fields, "SessionId"),
                "ClientCode=" + taken.Select(order => value(order, "CustomerID")).FirstOrDefault(),
            };
            IEnumerable<string> responses = taken.Select(order => string.Join("|", "SKOrderID=" + value(order, "OrderID"),
                "ExchangeOrderID=" + (++exchangeOrderCounter).ToString("D8"), "ExchangeCode=" + value(order, "ExchangeCode"), "ItemToken=" + value(order, "Token"),
                "OrderQty=" + value(order, "OrderQty"), "OrderPrice=" + value(order, "OrderPrice"), "Status=Accepted") + "|");
            return string.Join("|", header) + "|N4:SUCCESS_POST_BULK:^" + string.Join("^", responses) + "#!EOT";
        }
    }
}
