using System.Collections.Generic;
using System.Data;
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
        /// The bulk order screen's side of a segment's bulk order reply (the segments' *_BulkOrder_OnBulkOrderResponse): the
        /// screen holds no built view of the replies, so each reply is written to the log with its request.
        /// </summary>
        private static class BulkOrderResponseExtender
        {
            /// <summary>Writes the count of the bulk order replies of one request to the log.</summary>
            public static void ReadResponse<T>(object screen, List<T> responses, string tranType)
            {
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
        /// report service's trailing order table (RequestUtilityNew.oTrailDetails), as 036 RequestUtility.UpdateTrailingReport sets it.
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
