// TradeServer: the stand-in's portfolio summary. The portfolio summary page (PortfolioSummaryView.GetReport) asks,
// on the trading link, for a portfolio's summary with the JSON of GetEquityMFSummary (its tradeReportCode
// GetEquityMFSummary). The stand-in keeps no portfolios of its own: every portfolio is answered with the holdings of this
// session's accepted orders (Session.Reports.cs) of the cash exchanges (NC, BC), each filled in full at its own price: a
// scrip bought more than sold is held at the bought less the sold quantity, at the average price it was bought at. The
// reply has nine header pairs and no ExCode, so the client's general trade link (GETExchange) hands it to the portfolio
// reader (PortfolioCustomData), then the JSON list of the holdings, one object a scrip under the names of the program's
// holding row (EquityTabAllPosition's data members), then EOT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private static bool IsPortfolioRequest(string request)
        {
            return request.TrimStart().StartsWith("{") && request.Contains("\"tradeReportCode\":" + Code(TradeRequestTranCode.GetEquityMFSummary));
        }

        /// <summary>The summary of the session's holdings, one JSON object a scrip held.</summary>
        private string Portfolio()
        {
            List<Dictionary<string, string>> kept;
            lock (orders)
            {
                kept = orders.Where(order => Field(order, "ExchangeCode") == "NC" || Field(order, "ExchangeCode") == "BC").ToList();
            }
            Func<string, string> text = value => "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            Func<decimal, string> amount = value => value.ToString("0.00", CultureInfo.InvariantCulture);
            List<string> holdings = kept.GroupBy(order => Field(order, "ExchangeCode") + " " + Field(order, "ScripCode")).Select(scrip =>
            {
                List<Dictionary<string, string>> bought = scrip.Where(IsBuy).ToList();
                long boughtQty = bought.Sum(Quantity), quantity = boughtQty - scrip.Where(order => !IsBuy(order)).Sum(Quantity);
                decimal price = boughtQty == 0 ? 0m : Math.Round(bought.Sum(order => Price(order) * Quantity(order)) / boughtQty, 2);
                Dictionary<string, string> first = scrip.First();
                return quantity <= 0 ? null : "{\"CustomerId\":" + text(Field(first, "ClientCode")) + ",\"SKScripCode\":" + text(Field(first, "ScripCode"))
                    + ",\"Stock Name\":" + text(Field(first, "ScripName")) + ",\"Quantity\":" + quantity + ",\"Avg Buy Price\":" + amount(price)
                    + ",\"Holding Cost\":" + amount(price * quantity) + "}";
            }).Where(holding => holding != null).ToList();
            string code = Code(TradeRequestTranCode.GetEquityMFSummary);
            string[] header =
            {
                "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=", "TotalRecord=" + holdings.Count, "RecordCount=" + holdings.Count, "StatusCode=0",
                "SessionId=" + (kept.Count == 0 ? string.Empty : Field(kept[0], "SessionId")), "ClientCode=" + (kept.Count == 0 ? string.Empty : Field(kept[0], "ClientCode")),
                "MessageCount=1",
            };
            return string.Join("|", header) + "|[" + string.Join(",", holdings) + "]EOT";
        }
    }
}
