// TradeServer: the stand-in's cash reports. Each session keeps the text orders it accepted (NewOrder with a quantity)
// and answers the cash report requests of the trading link (ReportData.CashReportRequest: OrderReportHeader pairs with
// TranCode OrderReport, TradeReport or NetPositionReport) from them: every accepted order counts as filled in full at its
// own price (no matching, no book). The reply has the layout NCTExchange.ParseData reads: nine header pairs (ExCode
// routes it to the segment's trade link, ReplyCode picks the report, RequestNumber is the request's, TotalRecord the
// count of records), then one record a row, each closed by "#!", then EOT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private readonly List<Dictionary<string, string>> orders = new List<Dictionary<string, string>>();

        /// <summary>
        /// Keeps a text order of this session that OrderReply accepts (one with a quantity above zero).
        /// </summary>
        private void Keep(Dictionary<string, string> order)
        {
            int quantity;
            if (int.TryParse(Field(order, "Quantity"), out quantity) && quantity > 0)
            {
                lock (orders)
                {
                    orders.Add(order);
                }
            }
        }

        /// <summary>
        /// Whether a text request asks for a cash report this session answers.
        /// </summary>
        private static bool IsReportRequest(Dictionary<string, string> request)
        {
            string code = Field(request, "TranCode");
            return code == Code(TradeRequestTranCode.OrderReport) || code == Code(TradeRequestTranCode.TradeReport) || code == Code(TradeRequestTranCode.NetPositionReport);
        }

        /// <summary>
        /// The report the request asks for, from the orders of the request's exchange: the order book (one row an
        /// order, status Fully Executed as the report ribbon names it), the trade book (one trade an order, in the tags TradeReportResponse reads) or the
        /// net position (one row a scrip: bought and sold quantity and value, net quantity).
        /// </summary>
        private string Report(Dictionary<string, string> request)
        {
            string code = Field(request, "TranCode"), exchange = Field(request, "ExchangeCode");
            List<Dictionary<string, string>> kept;
            lock (orders)
            {
                kept = orders.Where(order => Field(order, "ExchangeCode") == exchange).ToList();
            }
            List<string> records;
            if (code == Code(TradeRequestTranCode.OrderReport))
            {
                records = kept.Select(order => Pairs("SKOrderID", Field(order, "OrderID"), "ExchangeCode", exchange, "ScripCode", Field(order, "ScripCode"),
                    "ScripName", Field(order, "ScripName"), "TradeType", Field(order, "TradeType"), "Quantity", Field(order, "Quantity"),
                    "TradedQty", Field(order, "Quantity"), "Price", Field(order, "Price"), "Status", "Fully Executed")).ToList();
            }
            else if (code == Code(TradeRequestTranCode.TradeReport))
            {
                records = kept.Select(order => Pairs("3438", Field(order, "OrderID") + "-1", "15", Field(order, "OrderID"), "111", Field(order, "TradeType"),
                    "65", exchange, "46", Field(order, "ScripCode"), "3477", Field(order, "Quantity"), "3518", Price(order).ToString("0.0000", CultureInfo.InvariantCulture),
                    "3537", (Price(order) * Quantity(order)).ToString("0.0000", CultureInfo.InvariantCulture), "3561", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"))).ToList();
            }
            else
            {
                records = kept.GroupBy(order => Field(order, "ScripCode")).Select(scrip =>
                {
                    List<Dictionary<string, string>> bought = scrip.Where(IsBuy).ToList(), sold = scrip.Where(order => !IsBuy(order)).ToList();
                    long buyQty = bought.Sum(Quantity), sellQty = sold.Sum(Quantity);
                    return Pairs("ExchangeCode", exchange, "ScripCode", scrip.Key, "ScripName", Field(scrip.First(), "ScripName"),
                        "BuyQty", buyQty.ToString(), "BuyValue", Value(bought), "SellQty", sellQty.ToString(), "SellValue", Value(sold),
                        "NetQty", (buyQty - sellQty).ToString());
                }).ToList();
            }
            string[] header =
            {
                "ExCode=" + exchange + "T", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + Field(request, "RequestNumber"),
                "TotalRecord=" + records.Count, "RecordCount=" + records.Count, "StatusCode=0", "SessionId=" + Field(request, "SessionId"),
                "ClientCode=" + Field(request, "ClientCode"),
            };
            return string.Join("|", header) + "|" + string.Concat(records.Select(record => record + "#!")) + "EOT";
        }

        private static string Code(TradeRequestTranCode code)
        {
            return ((int)code).ToString();
        }

        private static string Field(Dictionary<string, string> fields, string name)
        {
            string value;
            return fields.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static string Pairs(params string[] namesAndValues)
        {
            return string.Join("|", Enumerable.Range(0, namesAndValues.Length / 2).Select(i => namesAndValues[2 * i] + "=" + namesAndValues[2 * i + 1]));
        }

        /// <summary>
        /// A buy order: its trade type, as the order window writes it (B, BM, BUY ...), opens with B.
        /// </summary>
        private static bool IsBuy(Dictionary<string, string> order)
        {
            return Field(order, "TradeType").StartsWith("B", StringComparison.OrdinalIgnoreCase);
        }

        private static long Quantity(Dictionary<string, string> order)
        {
            return long.Parse(Field(order, "Quantity"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The order's price in rupees as the order window sends it (e.g. "2450.00"); none reads 0.
        /// </summary>
        private static decimal Price(Dictionary<string, string> order)
        {
            decimal price;
            return decimal.TryParse(Field(order, "Price"), NumberStyles.Number, CultureInfo.InvariantCulture, out price) ? price : 0m;
        }

        private static string Value(IEnumerable<Dictionary<string, string>> fills)
        {
            return fills.Sum(order => Price(order) * Quantity(order)).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
