// TradeServer: the stand-in's F&O reports and the cash limit statement. The client's report services ask for an F&O
// report on the trading link (PreRequest.PreRequestToServer through RequestUtilityNew.OnPreReqsend): the fetch header's
// Name=Value pairs (its RequestId among them), then the DynaPreRequestHeader fields ("KeyPKeyName), value , ("), whose
// PType names the report: 903 the F&O order book, 904 the F&O net position. That reply goes on the NSE cash trade link's
// report route (ExCode NCT, ReplyCode ADMIN_SHARE_OBLIGATIONS: NCTExchange queues it for RequestUtilityNew, which hands it
// by its RequestId to the report's reader) in the layout that reader parses: nine header pairs, then one page holding the
// column names and the rows, each row closed by its end token. The rows are this session's accepted orders
// (Session.Reports.cs) of the derivative exchanges (all but NC and BC), each filled in full at its own price (no
// matching, no book). The limit statement's margin report is asked for as the cash reports are (the trade link's
// MarginResponse request): the session's limit is a starting limit less what its orders used.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const string FnoOrders = "903", FnoNetPosition = "904";

        /// <summary>The funds each session starts with, against which its orders use the limit.</summary>
        private const decimal StartingLimit = 1000000m;

        /// <summary>The limits of the margin report (MarginReport's fields) that no order of the stand-in uses.</summary>
        private static readonly string[] UnusedLimits =
        {
            "PendingWithdrawalReqs", "NonCashLimit", "DebitFromPelralix", "FNOIntradayMTM", "FNOPremium", "DPMargin", "LimitUsedT1", "LimitUsedT2",
            "PreviousSettlementExposureInFNO", "LimitAvail4IntraDay", "Investment", "Margin", "MarginPlus",
        };

        /// <summary>Whether a text request asks for the margin (limit) report (ReportData.CashReportRequest, MarginResponse).</summary>
        private static bool IsLimitRequest(Dictionary<string, string> request)
        {
            return Field(request, "TranCode") == Code(TradeRequestTranCode.MarginResponse);
        }

        /// <summary>
        /// The margin report in the layout NCTExchange reads it (nine header pairs, ReplyCode MarginResponse, the
        /// request's number, then one record of MarginReport's key=value pairs closed by "#!"): the starting limit as the
        /// cash balance, the limit this session's orders used (bought less sold, in value) in cash (NC, BC) and in
        /// derivatives, and what is left of the limit as the total.
        /// </summary>
        private string Limits(Dictionary<string, string> request)
        {
            List<Dictionary<string, string>> kept;
            lock (orders)
            {
                kept = orders.ToList();
            }
            Func<bool, decimal> used = cash => kept.Where(order => (Field(order, "ExchangeCode") == "NC" || Field(order, "ExchangeCode") == "BC") == cash)
                .Sum(order => (IsBuy(order) ? 1 : -1) * Price(order) * Quantity(order));
            Func<decimal, string> amount = value => value.ToString("0.00", CultureInfo.InvariantCulture);
            string record = Pairs("CurrentCashBalance", amount(StartingLimit), "IntraDayUsedEQ", amount(used(true)), "IntraDayUsedFO", amount(used(false)),
                "Total", amount(StartingLimit - used(true) - used(false)), "ErrorStatus", "0", "ErrorMsg", string.Empty)
                + string.Concat(UnusedLimits.Select(limit => "|" + limit + "=0.00"));
            string code = Code(TradeRequestTranCode.MarginResponse);
            string[] header =
            {
                "ExCode=NCT", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + Field(request, "RequestNumber"), "TotalRecord=1", "RecordCount=1",
                "StatusCode=0", "SessionId=" + Field(request, "SessionId"), "ClientCode=" + Field(request, "ClientCode"),
            };
            return string.Join("|", header) + "|" + record + "#!EOT";
        }

        /// <summary>A field of a DynaPreRequestHeader's text: its value between "KeyPKeyName), " and " , ("; null if absent.</summary>
        private static string DynaField(string request, string key)
        {
            string opening = key + "PKeyName), ";
            int at = request.IndexOf(opening, StringComparison.Ordinal);
            if (at < 0)
            {
                return null;
            }
            at += opening.Length;
            int end = request.IndexOf(" , (", at, StringComparison.Ordinal);
            return end < 0 ? null : request.Substring(at, end - at);
        }

        /// <summary>Whether a text request asks for a report of the report services that this session answers.</summary>
        private static bool IsFnoReportRequest(string request)
        {
            string type = DynaField(request, "PType");
            return type == FnoOrders || type == FnoNetPosition;
        }

        /// <summary>
        /// The report the request's PType names, from this session's orders of the derivative exchanges: the order book (one
        /// row an order, its first column a row number and its key ClOrdId the order id, as NFOrders reads them; the header
        /// page opens with 13230 and each row closes with a token holding "RE") or the net position (one row a contract, as
        /// NFNetPostion reads it: the header page opens with OK, each row closes with the unit separator; bought and sold
        /// quantity and value, net quantity and the buy and sell averages).
        /// </summary>
        private string FnoReport(Dictionary<string, string> fields, string request)
        {
            List<Dictionary<string, string>> kept;
            lock (orders)
            {
                kept = orders.Where(order => Field(order, "ExchangeCode") != "NC" && Field(order, "ExchangeCode") != "BC").ToList();
            }
            string id = Field(fields, "RequestId"), code = Code(TradeRequestTranCode.ADMIN_SHARE_OBLIGATIONS);
            List<string> header = new List<string> { "ExCode=NCT", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + id, "RequestId=" + id, "Message=L" };
            List<string[]> rows;
            if (DynaField(request, "PType") == FnoOrders)
            {
                rows = kept.Select((order, i) => new[] { (i + 1).ToString(), Field(order, "OrderID"), Field(order, "ExchangeCode"), Field(order, "ScripCode"),
                    Field(order, "TradeType"), Field(order, "Quantity"), Field(order, "Quantity"), Field(order, "Price"), string.Empty, "Fully Executed", "REC" }).ToList();
                rows.Insert(0, new[] { "13230", "ClOrdId", "Exchange", "ScripCode", "TradeType", "Quantity", "TradedQty", "Price", "OrderType", "Status", "REC" });
                header.AddRange(new[] { "DataRecordCnt=" + (rows.Count - 1), "TotalRecordCnt=" + (rows.Count - 1), "SessionId=" + Field(fields, "FetchSessionId") });
            }
            else
            {
                rows = kept.GroupBy(order => Field(order, "ExchangeCode") + " " + Field(order, "ScripCode")).Select((contract, i) => NetPositionRow(contract.ToList(), i + 1)).ToList();
                rows.Insert(0, NetPositionRow(null, 0));
                header.AddRange(new[] { "RowCount=" + (rows.Count - 1), "TotalRowCount=" + (rows.Count - 1), "MsgType=1" });
            }
            return string.Join("|", header.Concat(rows.SelectMany(row => row))) + "EOT";
        }

        /// <summary>The net position's columns: 35, NFNetPostion reads 25 and 31 (the key), 32 and 33 by position.</summary>
        private static readonly string[] NetPositionColumns =
        {
            "OK", "Exchange", "ScripCode", "InstrumentName", "BuyQty", "BuyValue", "BuyAvgRate", "SellQty", "SellValue", "SellAvgRate", "NetQty",
            "CFOpenPL", "CFPL", "CFQty", "CFRate", "CFSquareOffPL", "LTP", "MTM", "Multiplier", "NetUnrealizedPL", "PositionType", "PrevClose",
            "ProductType", "RealizedPL", "StrikePrice", "ContractSymbol", "UnrealizedPL", "Column27", "Column28", "Column29", "Column30",
            "ExpiryDate", "AvgTradePrice", "Divisor", "UnitSeperator",
        };

        /// <summary>
        /// A net position row of a contract's fills, closed by the unit separator's token (Constants.UnitSeperator): bought
        /// and sold quantity, value and average, net quantity, the contract (exchange and scrip) with no expiry as the key, and the
        /// average traded price as its value over its divisor (the quantity), which the reader divides; with no fills, the
        /// column names, the page opening with OK.
        /// </summary>
        private static string[] NetPositionRow(List<Dictionary<string, string>> fills, int number)
        {
            if (fills == null)
            {
                return NetPositionColumns;
            }
            List<Dictionary<string, string>> bought = fills.Where(IsBuy).ToList(), sold = fills.Where(order => !IsBuy(order)).ToList();
            long buyQty = bought.Sum(Quantity), sellQty = sold.Sum(Quantity);
            Func<List<Dictionary<string, string>>, long, string> average = (side, quantity) =>
                quantity == 0 ? "0.00" : (side.Sum(order => Price(order) * Quantity(order)) / quantity).ToString("0.00", CultureInfo.InvariantCulture);
            string[] row = Enumerable.Repeat(string.Empty, NetPositionColumns.Length).ToArray();
            string[] values = { number.ToString(), Field(fills[0], "ExchangeCode"), Field(fills[0], "ScripCode"), string.Empty, buyQty.ToString(), Value(bought),
                average(bought, buyQty), sellQty.ToString(), Value(sold), average(sold, sellQty), (buyQty - sellQty).ToString() };
            values.CopyTo(row, 0);
            row[25] = Field(fills[0], "ExchangeCode") + " " + Field(fills[0], "ScripCode");
            row[32] = Value(fills);
            row[33] = (buyQty + sellQty).ToString();
            row[34] = "UnitSeperator";
            return row;
        }
    }
}
