using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MessageBoard;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger
{
    public partial class TradingServerExchanges
    {
        /// <summary>
        /// The message board lines the segment links' report error handlers write.
        /// </summary>
        private static class MessageBoardService
        {
            /// <summary>
            /// Writes a report error text as a line of the message board's order confirmation board.
            /// </summary>
            public static void AppendMessageBoard(MessageBoardControl board, string message)
            {
                board.InsertInOrderConfirmationBoard(message);
            }
        }

        /// <summary>
        /// The depository detail reply of the NC link (NCTradeExchange_OnDPDetailHandler) into the report service's
        /// depository list (RequestUtilityNew.dpDetail), which the cash report window shows.
        /// </summary>
        private static class NCTradeExchange_DP_NewOCT
        {
            /// <summary>Fills the depository list with the reply's rows and tells the report windows.</summary>
            public static void ReadResponse(DPDetailNew holder, List<TS.Equity.DPDetail> reply)
            {
                holder.LstDPDetail.Clear();
                foreach (TS.Equity.DPDetail item in reply)
                    holder.LstDPDetail.Add(item);
                EventNotifier.DataNotifierNotify(ReportsName.DPRpt, null);
            }
        }

        /// <summary>
        /// The EMF detail reply of the NC link (NCTradeExchange_OnEMFDetailHandler) into the report service's EMF list
        /// (RequestUtilityNew.emfDetail), which the cash report window shows.
        /// </summary>
        private static class NCTradeExchange_EMF_NewOCT
        {
            /// <summary>Fills the EMF list with the reply's rows and tells the report windows.</summary>
            public static void ReadResponse(EMFDetailResponse holder, List<TS.Equity.EMFDetail> reply)
            {
                holder.LstEMFDetail.Clear();
                foreach (TS.Equity.EMFDetail item in reply)
                    holder.LstEMFDetail.Add(item);
                EventNotifier.DataNotifierNotify(ReportsName.EMFRpt, null);
            }
        }

        /// <summary>
        /// The mutual fund order errors of an admin order report reply (NCTradeExchange_OnAdminRptOrderDetailDataHandler):
        /// each is written on the message board's order confirmation board, as the segments' report errors are.
        /// </summary>
        private static class ParseOrderReport
        {
            /// <summary>A refused mutual fund normal order, with its error number.</summary>
            public static void ParseMFNormalOrderReportError(MFTExchange link, List<AdminReportResponse> reply, int errorCode)
            {
                MessageBoardService.AppendMessageBoard(MainWindow.Reference.MessageBoard, "MF Normal Order Error No. : " + errorCode);
            }

            /// <summary>A refused mutual fund SIP order.</summary>
            public static void ParseMFSIPOrderReportError(MFTExchange link, List<AdminReportResponse> reply)
            {
                MessageBoardService.AppendMessageBoard(MainWindow.Reference.MessageBoard, "MF SIP Order Error");
            }

            /// <summary>A refused mutual fund STP order, with its error number.</summary>
            public static void ParseMFSTPOrderReportError(MFTExchange link, List<AdminReportResponse> reply, int errorCode)
            {
                MessageBoardService.AppendMessageBoard(MainWindow.Reference.MessageBoard, "MF STP Order Error No. : " + errorCode);
            }

            /// <summary>A refused mutual fund SWP order.</summary>
            public static void ParseMFSWPOrderReportError(MFTExchange link, List<AdminReportResponse> reply)
            {
                MessageBoardService.AppendMessageBoard(MainWindow.Reference.MessageBoard, "MF SWP Order Error");
            }
        }

        /// <summary>
        /// The bulk order screen's side of a segment's bulk order reply (the segments' *_BulkOrder_OnBulkOrderResponse, the
        /// request number as tranType).
        /// </summary>
        private static class BulkOrderResponseExtender
        {
            /// <summary>
            /// The cash link's replies (an order response a sent row) go to the composer's reader of them
            /// (BulkOrderComposer.DispalyCashBulkOrder), on the composer's thread; the other segments' replies, which no
            /// reader of the composer takes, are written to the log with their count.
            /// </summary>
            public static void ReadResponse<T>(object screen, List<T> responses, string tranType)
            {
                BulkOrder.BulkOrderComposer composer = screen as BulkOrder.BulkOrderComposer;
                List<TS.Equity.OrderResponse> cashReplies = responses as List<TS.Equity.OrderResponse>;
                if (composer != null && cashReplies != null)
                    composer.Dispatcher.BeginInvoke(new Action(() => composer.DispalyCashBulkOrder(cashReplies, tranType)));
                else
                    Logger.Logger.Write("Bulk order response " + tranType + ": " + (responses != null ? responses.Count : 0));
            }
        }

        /// <summary>
        /// The advanced bulk order screen's side of a segment's bulk order reply, as BulkOrderResponseExtender.
        /// </summary>
        private static class AdvanceBulkOrderResponseExtender
        {
            /// <summary>Writes the count of the advanced bulk order replies of one request to the log.</summary>
            public static void ReadResponse<T>(object screen, List<T> responses, string tranType)
            {
                Logger.Logger.Write("Advance bulk order response " + tranType + ": " + (responses != null ? responses.Count : 0));
            }
        }

        /// <summary>
        /// The trailing order report's updates (NCTradeExchange_OnTrailingReportUpdate): the row of the order in the
        /// report service's trailing order table (RequestUtilityNew.oTrailDetails), as RequestUtility.UpdateTrailingReport sets it.
        /// </summary>
        private class TrailingOrderService
        {
            private static readonly TrailingOrderService instance = new TrailingOrderService();

            /// <summary>The one trailing order report service.</summary>
            public static TrailingOrderService GetInstance()
            {
                return instance;
            }

            /// <summary>Sets the order price and target of the order's row in the trailing order table, if it holds one.</summary>
            public void UpdateTrailingReport(string orderId, string orderPrice, string targetPrice)
            {
                DataTable table = RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails != null ? RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails : null;
                if (table == null || !table.Columns.Contains("TrigerKey"))
                    return;
                foreach (DataRow row in table.Select("TrigerKey = '" + orderId + "'"))
                {
                    if (table.Columns.Contains("OrderPrice")) row["OrderPrice"] = orderPrice;
                    if (table.Columns.Contains("RelOrderPrice")) row["RelOrderPrice"] = orderPrice;
                    if (table.Columns.Contains("Target1")) row["Target1"] = targetPrice;
                }
            }
        }

        /// <summary>
        /// Opens the trading links of the segments the user may trade, when the log-in is granted (MainWindow.StartSession).
        /// A segment whose status the log-in reply gives (NCStatus, BCStatus, NFStatus, BFStatus, MXStatus, NXStatus,
        /// MFStatus, NCCurrStatus, MXCurrStatus, as UserInfo reads them) is opened unless that status is Restricted or
        /// FeedOnly; when the reply gives no segment status, the segments whose feed the client checks at its start
        /// (FeedServerExchanges' *FSInitialCheck, set by TradeTigerClient.InitFeedServerExchanges) are opened. Only the segments to open are set
        /// (the NC, NF and BF setters open their link whatever they are set to).
        /// </summary>
        internal void EnableSegments(FeedServerExchanges feed)
        {
            Dictionary<string, string> info = new Dictionary<string, string>(UserInfo.dicUserInfo, StringComparer.OrdinalIgnoreCase);
            string[] keys = { "NCStatus", "BCStatus", "NFStatus", "BFStatus", "MXStatus", "NXStatus", "MFStatus", "NCCurrStatus", "MXCurrStatus" };
            bool replyGives = keys.Any(key => info.ContainsKey(key));
            if (!replyGives && feed == null)
                return;
            if (replyGives ? MayTrade(info, "NCStatus") : feed.NCFSInitialCheck) IsNCEnabled = true;
            if (replyGives ? MayTrade(info, "BCStatus") : feed.BCFSInitialCheck) IsBCEnabled = true;
            if (replyGives ? MayTrade(info, "NFStatus") : feed.NFFSInitialCheck) IsNFEnabled = true;
            if (replyGives ? MayTrade(info, "BFStatus") : feed.BFFSInitialCheck) IsBFEnabled = true;
            if (replyGives ? MayTrade(info, "MXStatus") : feed.MXFSInitialCheck) IsMXEnabled = true;
            if (replyGives ? MayTrade(info, "NXStatus") : feed.NXFSInitialCheck) IsNXEnabled = true;
            if (replyGives && MayTrade(info, "MFStatus")) IsMFEnabled = true;
            if (replyGives ? MayTrade(info, "NCCurrStatus") : feed.CDFSInitialCheck) IsNseCurrEnabled = true;
            if (replyGives && MayTrade(info, "MXCurrStatus")) IsMcxCurrEnabled = true;
        }

        /// <summary>
        /// Whether the log-in reply's status of a segment lets the user trade it: a status it gives that is neither
        /// Restricted nor FeedOnly.
        /// </summary>
        private static bool MayTrade(Dictionary<string, string> info, string key)
        {
            string value;
            int status;
            if (!info.TryGetValue(key, out value) || !int.TryParse(value, out status))
                return false;
            return status != (int)Constants.TradeStatus.Restricted && status != (int)Constants.TradeStatus.FeedOnly;
        }

        /// <summary>
        /// The NC link's order replies (NCTExchange.OnOrderResponse) into the order book: each order goes on the report
        /// utility's confirmation queue (RequestUtilityNew.oReportAckQueue) as an order confirmation, whose worker
        /// (ReportAckQueue -> RequestUtilityNew.UpdateConfirmation -> NCOrder) puts it in the order book's table
        /// (RequestUtilityNew.oNCOrder.dtOrderReport). Before the order book's confirmation columns are known (the report
        /// service has read no order book), the open order book windows ask the trade link for the order book again
        /// (TradeTigerClient.RefreshCashOrderBook), whose reply fills the table they show.
        /// </summary>
        private void NCTradeExchange_OnOrderResponse(List<TS.Equity.OrderResponse> responses)
        {
            string[] columns = ReportsColumnMapping.Instance.CmtObjConfFields;
            if (columns == null)
            {
                TradeTigerClient.Reference.RefreshCashOrderBook();
                return;
            }
            foreach (TS.Equity.OrderResponse response in responses)
            {
                RequestUtilityNew.ObjRequestUtilityNew.oReportAckQueue.RepEnqueue(OrderConfirmation(response, columns));
            }
        }

        /// <summary>
        /// The NC link's order report (NCTExchange.OnOrderReport, the whole reply to the order book's request) into the
        /// order book's table (RequestUtilityNew.oNCOrder.dtOrderReport), which the cash order windows show; they are told
        /// through the report service's completion (CashDetailReport, the order window's report in RefreshReports).
        /// </summary>
        private void NCTradeExchange_OnOrderReport(List<TS.Equity.OrderReportResponse> rows)
        {
            FillCashReport(RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport, rows.Select(row => row.ReportFlow), ReportsName.CashDetailReport);
            rows.Clear();
        }

        /// <summary>
        /// The NC link's trade report (NCTExchange.OnTradeReport) into the trade book's table
        /// (RequestUtilityNew.oNewTradeDetails.dtTradeDetail), a column for each field the trade reply gives, the orders
        /// window told as TradeReport.
        /// </summary>
        private static void FillTradeBook(List<TS.Equity.TradeReportResponse> trades)
        {
            FillCashReport(RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail, trades.Select(trade => string.Join("|",
                "TradeID=" + trade.TradeID, "OrderID=" + trade.OrderID, "TradeType=" + trade.OrderType, "Exchange=" + trade.Exchange,
                "ScripCode=" + trade.ScripCode, "TradeQty=" + trade.TradeExecQty, "TradePrice=" + trade.TradeExecPrice, "TradeValue=" + trade.TradeExecValue,
                "TradeTime=" + trade.TradeDateTime)), ReportsName.TradeReport);
            trades.Clear();
        }

        /// <summary>
        /// The NC link's net position report (NCTExchange.OnNetPosition) into the net position's table
        /// (RequestUtilityNew.oNetposition.dtNetPostionReport), the net position windows told as CashSummaryReport.
        /// </summary>
        private void NCTradeExchange_OnNetPosition(List<TS.Equity.NetPositionReport> rows)
        {
            FillCashReport(RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetPostionReport, rows.Select(row => row.ReportFlow), ReportsName.CashSummaryReport);
            rows.Clear();
        }

        /// <summary>
        /// The NC link's margin (limit) report (NCTExchange.OnMarginReport) into the limit statement's table
        /// (RequestUtilityNew.oLimitstatement.dtLimitReport), one row a limit as the limit statement shows them (its
        /// description and value), the limit windows told as LimitReport.
        /// </summary>
        private void NCTradeExchange_OnMarginReport(List<TS.Equity.MarginReport> reports)
        {
            FillCashReport(RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.dtLimitReport,
                reports.SelectMany(report => report.Data).Select(limit => "Description=" + limit.Key + "|Value=" + limit.Value), ReportsName.LimitReport);
            reports.Clear();
        }

        /// <summary>
        /// Fills a report table anew from a report reply's records ("key=value|key=value"), a column for each key, and
        /// tells the report windows that the report is complete (ReportsUtility.DataCompleted, which the client hands to
        /// RefreshReports). The reply's list is the link's own, which keeps adding to it: each handler empties it.
        /// </summary>
        private static void FillCashReport(DataTable table, IEnumerable<string> records, ReportsName report)
        {
            lock (table)
            {
                table.Rows.Clear();
                foreach (string record in records)
                {
                    string[][] pairs = record.Split('|').Where(piece => piece.Contains("=")).Select(piece => piece.Split(new[] { '=' }, 2)).ToArray();
                    foreach (string[] pair in pairs.Where(pair => !table.Columns.Contains(pair[0].Trim())))
                    {
                        table.Columns.Add(pair[0].Trim());
                    }
                    DataRow row = table.NewRow();
                    foreach (string[] pair in pairs)
                    {
                        row[pair[0].Trim()] = pair[1].Trim();
                    }
                    table.Rows.Add(row);
                }
            }
            ReportsUtility.DataCompleted(report, table);
        }

        /// <summary>
        /// An order reply as the order book's confirmation packet (RequestUtilityNew.UpdateConfirmation, NCOrder.ProcessConfirmation):
        /// the header's transaction code DynamicOrderConf, then from field 12 the order's values in the order book's
        /// confirmation columns (ReportsColumnMapping.CmtObjConfFields), each read from the reply's field of that name.
        /// </summary>
        internal static string[] OrderConfirmation(TS.Equity.OrderResponse response, string[] columns)
        {
            string[] data = new string[12 + columns.Length];
            data[0] = "TransactionCode=" + (int)Constants.TradeRequestTranCode.DynamicOrderConf;
            for (int i = 1; i < 12; i++)
            {
                data[i] = string.Empty;
            }
            for (int i = 0; i < columns.Length; i++)
            {
                data[12 + i] = response.FieldValue(columns[i]);
            }
            return data;
        }

        /// <summary>
        /// The NF link's FNO order detail reply (OnAdminRptFNOOrderDetail), wired beside the NC admin report handler of the
        /// same name: as that one, it takes the reply and does nothing more.
        /// </summary>
        private void NCTradeExchange_OnAdminRptDataHandler(string requestId, List<TS.Derivatives.OrderHistoryReport> report)
        {
        }

        /// <summary>
        /// The BF link's FNO order detail reply (OnAdminRptFNOOrderDetail), wired beside the NC trade detail handler of the
        /// same name: as that one, it takes the reply and does nothing more.
        /// </summary>
        private void NCTradeExchange_OnAdminRptTradeDetailDataHandler(string requestId, List<TS.Derivatives.OrderHistoryReport> report)
        {
        }

        /// <summary>
        /// The MCX link's order detail reply (MXTExchange.OnOrderDetail), beside the handler of the same name: as that one,
        /// it takes the reply and does nothing more.
        /// </summary>
        private void MCXTradeExchange_OnOrderDetailHandler(List<TS.Commodity.OrderHistoryResponse> report)
        {
        }
    }
}
