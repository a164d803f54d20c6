// Members of CashReportWindow that nothing calls, names or wires. This file is not compiled: its members read
// names that nothing declares.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Logger;
using Pelralix.TradeTiger.Tools;
using static Pelralix.TradeTiger.Global.Constants;
using DevExpress.Data;
using System.IO;
using System.Text;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using System.Collections;
using System.Windows.Controls.Primitives;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        /// <summary>
        /// Binds the order report to one grid, or split over three filtered grids when checked
        /// </summary>
        private void ShowOrderWise(bool copyTable)
        {
            if (chkOrderGroup.IsChecked == false)
            {
                // A copy detaches the grid from the shared table, so later changes to the report
                // table do not show until the grid is bound again.
                DataView dataView = new DataView(copyTable ? RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Copy() : RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport);
                grdPending.ItemsSource = dataView;
                SortDefaultColumn(grdPending);
            }
            else
            {
                // The three views share one table, copied or not, so an edit through one grid
                // shows in the others.
                DataTable orderTable = copyTable ? RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Copy() : RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport;
                DataView dataView = new DataView(orderTable);
                dataView.RowFilter = Utils.GetSafeString(74299);
                grdPending.ItemsSource = dataView;
                dataView = new DataView(orderTable);
                dataView.RowFilter = Utils.GetSafeString(74377);
                grdExecuted.ItemsSource = dataView;
                dataView = new DataView(orderTable);
                dataView.RowFilter = Utils.GetSafeString(74430);
                grdOthers.ItemsSource = dataView;

                // Only the first grid gets the default sort; the other two keep the order of their
                // views.
                SortDefaultColumn(grdPending);
            }

        }

        /// <summary>
        /// Puts the order grid back in its default order (ShowOrderWise, after binding): every sort the user set is taken
        /// off, so the rows stand in the order of the order book's table.
        /// </summary>
        private void SortDefaultColumn(GridControl grid)
        {
            grid.SortInfo.Clear();
        }

        /// <summary>
        /// Whether a changed report is the order book (RequestUtilityNew.oNCOrder.dtOrderReport, which NCOrder completes
        /// as NCOrder, the trading links ask for as OrderBook / CashOrderReport and the NC link's order report fills as
        /// CashDetailReport), whose grids GetReportType binds again.
        /// </summary>
        private static bool IsOrderBookReport(ReportsName reportType)
        {
            return reportType == ReportsName.NCOrder || reportType == ReportsName.OrderBook || reportType == ReportsName.CashOrderReport || reportType == ReportsName.CashDetailReport;
        }
    }
}
