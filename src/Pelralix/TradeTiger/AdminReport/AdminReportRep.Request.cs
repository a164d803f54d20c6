using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The admin report's request and the reply that fills it: btnGetLatest_Click, and the show, reply and column-type
    /// members its callers read (the button, the client's OnRequest, the NSE cash trade link's reply through
    /// UpdateAdminReport).
    /// </summary>
    public partial class AdminReportRep
    {
        /// <summary>
        /// The trading server's report of each entry of the report list (bv), in the list's order: the admin reports
        /// the NSE cash trade link reads back into this window (NCTExchange), in the order it takes them.
        /// </summary>
        private static readonly Constants.TradeRequestTranCode[] ReportTranCodes =
        {
            Constants.TradeRequestTranCode.ADMIN_ORDER_BOOK, Constants.TradeRequestTranCode.ADMIN_TRADE_BOOK,
            Constants.TradeRequestTranCode.ADMIN_LIMIT_STATEMENT, Constants.TradeRequestTranCode.ADMIN_DPSR,
            Constants.TradeRequestTranCode.ADMIN_POSITION, Constants.TradeRequestTranCode.ADMIN_FNO_POSITION,
            Constants.TradeRequestTranCode.ADMIN_NET_POSITION,
        };

        #region btnGetLatest_Click

        /// <summary>
        /// Show Latest Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void btnGetLatest_Click(object sender, RoutedEventArgs args)
        {
            // Refreshing reuses the show handler with fresh event arguments.
            btnShow_Click(sender, new RoutedEventArgs());
        }
        #endregion

        /// <summary>
        /// Asks the trading server for the report chosen (the report in bv, the exchange in bx, the client in cc; the
        /// first client entry is all of them): the shown report is cleared, the reply's first row is taken as its
        /// columns (ReportData.isAdminRptColumn) and the request goes out through OnRequest under a new request id
        /// (ReportRequestID, which the trade link matches the reply against; the one before becomes PreviousRequestedID).
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            if (OnRequest == null || bv.SelectedIndex < 0 || bv.SelectedIndex >= ReportTranCodes.Length)
                return;
            ClearReportTables(true);
            dy.ItemsSource = null;
            PreviousRequestedID = ReportRequestID;
            ReportTransactionCode = ((int)ReportTranCodes[bv.SelectedIndex]).ToString();
            ReportRequestID = ReportTransactionCode + DateTime.Now.ToString("HHmmssfff");
            AdminUserInfo client = cc.SelectedIndex > 0 ? cc.SelectedItem as AdminUserInfo : null;
            OrderReportHeader header = new OrderReportHeader
            {
                TranCode = ReportTransactionCode,
                RequestNumber = ReportRequestID,
                SessionId = Constants.SessionID.ToString(),
                UserID = Constants.LoginID,
                ClientCode = client != null ? client.CustomerID : string.Empty,
            };
            AdminReportRequest request = new AdminReportRequest
            {
                AdminID = Constants.LoginID,
                LoginID = Constants.LoginID,
                CustomerID = header.ClientCode,
                ExchangeCode = Convert.ToString(bx.SelectedItem),
                Type = ReportTransactionCode,
                DateTime = Constants.ExchangeTime.ToString("dd/MM/yyyy HH:mm:ss"),
            };
            ReportData.isAdminRptColumn = true;
            ReportHandlingProcessStart = true;
            fm.Text = string.Empty;
            OnRequest(this, header + "|" + request);
        }

        /// <summary>
        /// Puts an admin report reply into the shown report (UpdateAdminReport, on the window's thread). A reply to another
        /// request is dropped. The reply's column row builds the report's columns (FillDataTable) the first time; the
        /// reply carries every record received so far, so the report's rows become its records, one row each (a record
        /// longer than the columns is cut, a shorter one leaves the rest empty), and the grid shows them with their count.
        /// Once the records reach the reply's total the report is complete.
        /// </summary>
        private void Update_Admin(string column, List<AdminReportResponse> reportData, OrderReportHeader header)
        {
            if (header != null && !string.Equals(header.RequestNumber, ReportRequestID))
                return;
            if (aa.Columns.Count == 0)
                FillDataTable(column);
            aa.Rows.Clear();
            foreach (AdminReportResponse response in reportData.ToList())
            {
                DataRow row = aa.NewRow();
                for (int i = 0; i < response.Records.Length && i < aa.Columns.Count; i++)
                    row[i] = response.Records[i];
                aa.Rows.Add(row);
            }
            if (dy.ItemsSource == null)
                dy.ItemsSource = aa;
            fm.Text = aa.Rows.Count.ToString();
            int total;
            if (header == null || !int.TryParse(header.TotalRecord, out total) || reportData.Count >= total)
            {
                ReportHandlingProcessStart = false;
                StopProgressbar();
            }
        }

        /// <summary>
        /// The type a column name gives (FillDataTable's types stand under hidden names); a name that gives no type is a
        /// text column.
        /// </summary>
        private static Type ColumnType(string typeName)
        {
            return Type.GetType(typeName) ?? typeof(string);
        }
    }
}
