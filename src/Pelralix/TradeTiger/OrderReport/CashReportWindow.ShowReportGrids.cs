/*
 * Shows the report that ActiveReportType() selects by putting its grids on screen and preparing
 * their data and filters. For Cash it shows the day-limit grid, adds the two GTC grids when the
 * GTC box is checked, and focuses the first row of the view from CreateTableView. For the two
 * net-position reports it casts gvm to the matching view model, clears the shared
 * dxgrdNetPositoryReport source and filters it by the user's selections. NetPosition also reads a
 * one-shot CommonData.ActiveClosedPosition flag to copy close, profit and loss totals into its
 * view model. Any exception is logged and not rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Timer = System.Timers.Timer;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {




        void ShowReport()
        {
            try
            {
                switch (ActiveReportType())
                {
                    case ReportsName.Cash:
                        // The view is stored before the grids are shown; the null check below
                        // guards the focus step when no view is returned.
                        tblandroid = CreateTableView();
                        ShowGrid(dxgrdCashLimitForTheDay);
                        // IsChecked is nullable, so only an explicit true shows the GTC grids;
                        // null and false both show just the day grid.
                        bool? star = chkForGTC.IsChecked;

                        if (star == true)
                        {
                            ShowGrid(dxgrdCashLimitForGtcOrders);
                            ShowGrid(dxgrdCashConditionalForGtcOrders);
                        }

                        if (tblandroid != null)
                        {
                            // Row handle 0 puts focus on the grid's first data row.
                            tblandroid.FocusedRowHandle = 0;
                        }

                        break;
                    case ReportsName.NetPosition:
                        // If gvm is not a NetPositionVM, the method returns before touching the
                        // grid, so its source and filter stay as they were.
                        NetPositionVM NetPosition = gvm as NetPositionVM;
                        if (NetPosition == null)
                            return;

                        // The flag is cleared first, so the totals are copied only on the first
                        // call after it is set.
                        if (CommonData.ActiveClosedPosition)
                        {
                            CommonData.ActiveClosedPosition = false;
                            // An empty total leaves the view model's previous CloseTotal in place;
                            // profit and loss below follow the same rule.
                            string closeTotal = GetGridTotal(dxgrdNetPositoryReport, "close");
                            if (!string.IsNullOrEmpty(closeTotal))
                                NetPosition.CloseTotal = closeTotal;

                            string sdd = GetGridTotal(dxgrdNetPositoryReport, "profit");
                            if (!string.IsNullOrEmpty(sdd))
                                NetPosition.CloseProfit = sdd;

                            string cba = GetGridTotal(dxgrdNetPositoryReport, "loss");
                            if (!string.IsNullOrEmpty(cba))
                                NetPosition.CloseLoss = cba;
                        }

                        // The totals above are read while the grid still has its source; it is
                        // cleared only after that.
                        dxgrdNetPositoryReport.ItemsSource = null;
                        // Convert.ToString turns a null selection into an empty string, so no
                        // filter is set; ALL also sets none. A selection X gives "[Exchange] =
                        // 'X'".
                        if (!string.IsNullOrEmpty(Convert.ToString(NetPosition.SelectedExchange)))
                        {
                            if (Convert.ToString(NetPosition.SelectedExchange) != Constants.ALL)
                                dxgrdNetPositoryReport.FilterCriteria = CriteriaOperator.Parse("[Exchange] = '" + Convert.ToString(NetPosition.SelectedExchange) + "'", new object[0]);
                        }

                        if (!string.IsNullOrEmpty(NetPosition.SelectedAccountType))
                        {
                            if (NetPosition.SelectedAccountType != Constants.ALL)
                                dxgrdNetPositoryReport.FilterCriteria = CriteriaOperator.Parse("[AccountType] = '" + NetPosition.SelectedAccountType + "'", new object[0]);
                        }

                        if (!string.IsNullOrEmpty(NetPosition.SelectedProduct))
                        {
                            if (NetPosition.SelectedProduct != Constants.ALL)
                                dxgrdNetPositoryReport.FilterCriteria = CriteriaOperator.Parse("[ProductType] = '" + NetPosition.SelectedProduct + "'", new object[0]);
                        }

                        // RefreshData runs only once the grid has columns.
                        if (dxgrdNetPositoryReport.Columns.Count > 0)
                            dxgrdNetPositoryReport.RefreshData();
                        break;
                    case ReportsName.NetPositionCNC:
                        // Here the source is cleared before the cast, so the grid is left empty
                        // even when gvm is not a DPSRVM.
                        dxgrdNetPositoryReport.ItemsSource = null;
                        DPSRVM DPSR = gvm as DPSRVM;
                        if (DPSR == null)
                            return;
                        if (!string.IsNullOrEmpty(Convert.ToString(DPSR.SelectedDPSRExchange)))
                        {
                            // This report filters on ExchangeCode, not the Exchange column used
                            // for NetPosition.
                            if (Convert.ToString(DPSR.SelectedDPSRExchange) != Constants.ALL)
                                dxgrdNetPositoryReport.FilterCriteria = CriteriaOperator.Parse("[ExchangeCode] = '" + Convert.ToString(DPSR.SelectedDPSRExchange) + "'", new object[0]);
                        }

                        if (!string.IsNullOrEmpty(DPSR.SelectedAccountType))
                        {
                            if (DPSR.SelectedAccountType != Constants.ALL)
                                dxgrdNetPositoryReport.FilterCriteria = CriteriaOperator.Parse("[AccountType] = '" + DPSR.SelectedAccountType + "'", new object[0]);
                        }

                        if (dxgrdNetPositoryReport.Columns.Count > 0)
                            dxgrdNetPositoryReport.RefreshData();
                        break;
                    default://other report
                        // Any other report type just clears the shared grid's source.
                        dxgrdNetPositoryReport.ItemsSource = null;
                        break;
                }

            }
            catch (Exception ex)
            {
                // The log entry joins the exception message, the error-detail text and the stack
                // trace.
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference,
                    NullConverter.Helper.GetEnumDescription(Constants.eMessages.SHOW_REPORT),
                    ex.Message + NullConverter.Helper.GetEnumDescription(Constants.eMessages.ERROR_DETAIL) + ex.StackTrace);
            }
        }
    }
}
