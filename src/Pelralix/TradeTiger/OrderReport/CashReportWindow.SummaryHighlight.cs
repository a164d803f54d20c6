/*
 * Configures the report grids of the cash report window: it rebuilds the summary grid's total row
 * for two report types, unbinds the order and summary grids, and selects order rows by status.
 * Each highlight method locks on the summary grid, then clears and re-adds its total summary
 * items. Items are added only when the shared report table behind that report type has rows. Row
 * selection reads the status column of each visible pending-order row.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        #region CashReportWindow


        #endregion

        #region Grid Format

        /// <summary>
        /// Shows the net turnover totals in the summary row
        /// </summary>
        private void HighlightNetTurnover()
        {
            // Both highlight methods lock on this same grid object, so their clear-and-add
            // sequences cannot interleave with each other across threads.
            lock (gridOtherReports)
            {

                gridOtherReports.View.ShowTotalSummary = true;

                // Clearing first keeps totals from an earlier report type from staying in the row
                // when the grid switches reports.
                gridOtherReports.TotalSummary.Clear();

                // When the net turnover table is empty, the summary row stays visible but holds no
                // items.
                if (RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetTurnOverReport.Rows.Count > 0)
                {
                    // Custom items make the grid compute no value itself; the value comes from the
                    // grid's custom summary event. All four items share one display format.
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9543)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9589)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9669)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9637)).DisplayFormat = Utils.GetSafeString(3596);
                }

            }
        }

        /// <summary>
        /// Shows the derivatives totals in the summary row
        /// </summary>
        private void HighlightDerivativesSummary()
        {
            lock (gridOtherReports)
            {

                gridOtherReports.View.ShowTotalSummary = true;

                gridOtherReports.TotalSummary.Clear();

                if (RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows.Count > 0)
                {
                    // Sum items let the grid total each field over its rows itself, unlike the
                    // custom items used for net turnover.
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(2179)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(10466)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(2231)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(2269)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(66862)).DisplayFormat = Utils.GetSafeString(3596);
                }

            }
        }

        /// <summary>
        /// Clears the order grid and, when checked, the split order grids
        /// </summary>
        private void ClearOrderGrids()
        {
            grdPending.ItemsSource = null;
            // The executed and other-order grids are unbound only while the grouping box is
            // checked; otherwise they keep their current data.
            if (chkOrderGroup.IsChecked.Value)
            {
                grdExecuted.ItemsSource = null;
                grdOthers.ItemsSource = null;
            }
        }

        /// <summary>
        /// Clears the summary grid
        /// </summary>
        private void ClearSummaryGrid()
        {
            gridOtherReports.ItemsSource = null;
        }

        /// <summary>
        /// Selects the order rows whose status differs from the delivery booked status
        /// </summary>
        private void SelectDeliveryBookedOrders()
        {
            // Each index from zero up to the visible row count is passed to the grid as a row
            // handle.
            for (int i = 0; i < grdPending.VisibleRowCount; i++)
            {
                try
                {
                    string Status = Utils.GetString(grdPending.GetCellValue(i, Utils.GetSafeString(7894)));
                    if (grdPending.IsValidRowHandle(i))
                    {
                        // A row is selected when its status text differs from the compared string,
                        // so rows with an empty status are selected too.
                        if (Status != Utils.GetSafeString(218))
                        {
                            grdPending.SelectItem(i);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and the loop goes on, so one failing row does not stop
                    // the remaining rows from being checked.
                    GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(64474), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                }
            }

        }

        #endregion

        #region Cash Reports EMF Fucntionality ...

        #endregion

        #region Events Dispatcher

        #endregion
    }
}
