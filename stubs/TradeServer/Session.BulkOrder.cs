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
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private int exchangeOrderCounter;

        /// <summary>Whether the text request is a bulk order request (its TranCode).</summary>
        private static bool IsBulkOrder(Dictionary<string, string> fields)
        {
            string code;
            return fields.TryGetValue("TranCode", out code) && code == Code(TradeRequestTranCode.BulkOrderRequest);
        }

        /// <summary>The bulk order reply: the orders of the request with a quantity, each taken.</summary>
        private string BulkOrderReply(string request, Dictionary<string, string> fields)
        {
            List<Dictionary<string, string>> taken = request.Split(new[] { "OrderID=\"" }, StringSplitOptions.None).Skip(1)
                .Select(order => Regex.Matches("OrderID=\"" + order, "(?:^|,)(\\w+)=\"([^\"]*)\"").Cast<Match>().GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => g.First().Groups[2].Value))
                .Where(order => int.TryParse(Field(order, "OrderQty"), out int quantity) && quantity > 0).ToList();
            string code = Code(TradeRequestTranCode.BulkOrderRequest), exchange = taken.Select(order => Field(order, "ExchangeCode")).FirstOrDefault() ?? string.Empty;
            string[] header =
            {
                "ExCode=" + exchange + "T", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + Field(fields, "RequestNumber"),
                "TotalRecord=" + taken.Count, "RecordCount=" + taken.Count, "StatusCode=0", "SessionId=" + Field(fields, "SessionId"),
                "ClientCode=" + taken.Select(order => Field(order, "CustomerID")).FirstOrDefault(),
            };
            IEnumerable<string> responses = taken.Select(order => string.Join("|", "SKOrderID=" + Field(order, "OrderID"),
                "ExchangeOrderID=" + (++exchangeOrderCounter).ToString("D8"), "ExchangeCode=" + Field(order, "ExchangeCode"), "ItemToken=" + Field(order, "Token"),
                "OrderQty=" + Field(order, "OrderQty"), "OrderPrice=" + Field(order, "OrderPrice"), "Status=Accepted") + "|");
            return string.Join("|", header) + "|N4:SUCCESS_POST_BULK:^" + string.Join("^", responses) + "#!EOT";
        }
    }
}
