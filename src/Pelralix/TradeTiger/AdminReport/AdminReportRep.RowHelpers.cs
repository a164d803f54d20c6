using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Members of AdminReportRep that its other members and the report's row code call.
    /// </summary>
    public partial class AdminReportRep
    {
        /// <summary>
        /// Puts the logon user of a report row's client into the row (the bracket-order menu and
        /// UpdateBktRow call it on each row they refresh), as the report's row adders do for a new
        /// row: the client id column is looked up in the client list and the first match's login id
        /// is written to the logon-user column; a table without that column is left as it is.
        /// </summary>
        private void SetOrderIDandNUserID(DataRow row)
        {
            if (row.Table.Columns[global::A.ZHB.A(1328)] == null || row.Table.Columns[global::A.ZHB.A(5762)] == null)
                return;
            string clientId = row[global::A.ZHB.A(5762)].ToString();
            string logonUser = string.Empty;
            List<AdminUserInfo> clientList = UserInfo.ClientList;
            lock (clientList)
            {
                foreach (AdminUserInfo current in clientList)
                {
                    if (clientId == current.CustomerID)
                    {
                        logonUser = current.LoginID;
                        break;
                    }
                }
            }
            row[global::A.ZHB.A(1328)] = logonUser;
        }

        /// <summary>
        /// Fills the empty text cells of a refreshed report row with the report's blank text, as the
        /// report's row adders do for the records of a new row.
        /// </summary>
        private void FormatCell(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (column.DataType == typeof(string) && !column.ReadOnly && string.IsNullOrWhiteSpace(Convert.ToString(row[column])))
                    row[column] = global::A.ZHB.A(4908);
            }
        }

        /// <summary>
        /// The bank name column of the order grid, which ApplyGrouping hides when the grid has it; it
        /// holds its own name, as EngineConstants' column names do.
        /// </summary>
        private const string fcBankName = "fcBankName";

        /// <summary>
        /// Queued by gridOrderReport_MasterRowExpanded once the expanded row is laid out: takes the
        /// snapshot of the report (LoadReportDetails) that the details grid shows.
        /// </summary>
        private void ShowDetailsGrid()
        {
            LoadReportDetails();
        }

        /// <summary>
        /// Whether the front end may view a row's historical order report (OnDetailActionClick stops the report when it
        /// refuses): the row's account must be the signed-in user's own or one of the clients the session holds
        /// (UserInfo.ClientList); a row without an account is refused.
        /// </summary>
        private bool CheckViewFromFrontEnd(DataRow row)
        {
            string account = StringTools.GetString(row, EngineConstants.fcRDMAccountID);
            if (string.IsNullOrEmpty(account))
                return false;
            if (account == Constants.LoginID || account == UserInfo.CustomerID)
                return true;
            lock (UserInfo.ClientList)
            {
                return UserInfo.ClientList.Exists(client => client.CustomerID == account || client.LoginID == account);
            }
        }

        /// <summary>
        /// The name of the report the window shows, which the bracket checks (grdBracket_ItemsSourceChanged)
        /// and RefreshGrid read; null until a report names it.
        /// </summary>
        private string bt;

        /// <summary>
        /// Shows (or hides) the grid's child columns, those that the child order table holds (RefreshGrid
        /// shows them after reloading a bracket report).
        /// </summary>
        private void ShowHideChildColumns(GridControl grid, bool show)
        {
            foreach (GridColumn column in grid.Columns)
            {
                if (!string.IsNullOrEmpty(column.FieldName) && dtReportChild.Columns.Contains(column.FieldName))
                    column.Visible = show;
            }
        }

        /// <summary>
        /// Puts back each row's expanded state from its visibility cell after a reload (RefreshGrid): a
        /// row whose cell reads visible is expanded, any other row collapsed, as SetAllRowsExpanded reads
        /// the cell.
        /// </summary>
        private void ExpandCollapseAllCard(GridControl grid)
        {
            for (int rowHandle = 0; rowHandle < grid.VisibleRowCount; rowHandle++)
            {
                string visibility = Convert.ToString(grid.GetCellValue(rowHandle, Constants.VISIBILITY_COLUMN));
                if (string.IsNullOrEmpty(visibility))
                    visibility = Constants.COLLAPSED;
                if (GeneralMethodsEvents.IsVisible(GeneralMethodsEvents.GetVisibility(visibility)))
                {
                    if (!grid.IsMasterRowExpanded(rowHandle, null))
                        grid.ExpandMasterRow(rowHandle, null);
                }
                else if (grid.IsMasterRowExpanded(rowHandle, null))
                {
                    grid.CollapseMasterRow(rowHandle, null);
                }
            }
        }
    }
}
