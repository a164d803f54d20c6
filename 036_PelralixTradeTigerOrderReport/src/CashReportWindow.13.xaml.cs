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
        /// <summary>
        /// Returns true only when the quantity typed in txtAmount passes every check for the given
        /// report; each failed check shows its own warning and returns false.
        /// </summary>
        bool ValidateCSPnL(DataRow drReportData, ReportOptions reportName)
{
            try
            {
                double quantity, amount;

                // Both cases return from inside the switch, so the checks after it run only for
                // report options other than CSPnLExp and CSPnLTax.
                switch (reportName)
                {
                    case ReportOptions.CSPnLExp:
                    {
                        // For CSPnLExp the ceiling is the earmarked quantity, not the plain
                        // quantity used for other reports.
                        quantity = NullConverter.Helper.ObjToDoubleNull(drReportData[NullConverter.Helper.GetEnumDescription(Headings.EarmarkQuantity)]);//'CSPnLExp
                        if (string.IsNullOrEmpty(txtAmount.Text))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox(NullConverter.Helper.GetEnumDescription(Constants.eMessages.ENTER_AMOUNT), NullConverter.Helper.GetEnumDescription(Constants.eMessages.PROMPT), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        amount = Utility.Helper.StrToDbl(txtAmount.Text);
                        // A value below 1 is rejected, so zero, negative numbers and fractions
                        // such as 0.5 never pass.
                        if (amount < 1D)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox(NullConverter.Helper.GetEnumDescription(Constants.eMessages.QUANITY_GREATER_ZERO), NullConverter.Helper.GetEnumDescription(Constants.eMessages.PROMPT), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        // The entered value may equal the earmarked quantity but not exceed it.
                        // With 40 earmarked, 40 passes and 41 fails.
                        if (amount > quantity)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox(NullConverter.Helper.GetEnumDescription(Constants.eMessages.QUANTITY_GREATER), NullConverter.Helper.GetEnumDescription(Constants.eMessages.PROMPT), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        return true;
                    }
                    // These checks run in a fixed order and stop at the first one that fails. The
                    // product is checked first, then the net quantity, the negative-position rule,
                    // the entered quantity, pending orders and finally the ceiling.
                    case ReportOptions.CSPnLTax:
                    {
                        // Only rows whose product and account type resolve to a Margin product can
                        // go on to the conversion checks.
                        if (Utility.Helper.GetProductType(drReportData[NullConverter.Helper.GetEnumDescription(Headings.Product)].ToString(), Utility.Helper.GetAccountType(drReportData[NullConverter.Helper.GetEnumDescription(Headings.AccountType)].ToString()), false) != ProductType.Margin)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox("Selected product type is not allowed for this action.", "Warning", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        long netQuantity = Convert.ToInt64(NullConverter.Helper.ObjToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.NetQuantity)]));
                        // A flat position, with net quantity zero, has nothing to convert.
                        if (netQuantity == 0L)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox("No quantity is available for this scrip.", "Warning", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        // The negative-position rule applies only under the PelraLix broker
                        // configuration. Other configurations skip it.
                        if (MyParser.Helper.BROKER_CONFIGURATION() == User.PelraLix)
                        {
                            if (NullConverter.Helper.ObjToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.NetQuantity)]) < 0L)
                            {
                                // A short (negative) margin position is blocked unless
                                // CommonData.AllowNegativeConversion is set.
                                if (!CommonData.AllowNegativeConversion)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox(string.Concat(new string[] { "Negative ", NullConverter.Helper.GetEnumDescription(ProductType.Margin), " position cannot be converted to ", NullConverter.Helper.GetEnumDescription(ProductType.Cash), "." }), "Warning", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                            }
                        }
                        // An empty box and a value that converts to zero are both treated as no
                        // quantity entered.
                        if (string.IsNullOrEmpty(txtAmount.Text) || Utility.Helper.StrToInt(txtAmount.Text) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox("Please enter the quantity.", "Warning", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        // Any pending quantity on the row blocks the action, whatever the entered
                        // amount.
                        if (Utility.Helper.StrToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.PendingQuantity)].ToString()) > 0L)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox("Pending orders exist for this scrip.", "Warning", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        // The entered quantity may equal the net quantity but not exceed it. With
                        // a net of 100, 100 passes and 101 fails.
                        if (Utility.Helper.StrToLong(txtAmount.Text) > netQuantity)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox("Quantity cannot be greater than the net quantity.", "Warning", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        return true;
                    }
                }
                // All other report options check the entered value against the row's plain
                // Quantity column.
                quantity = NullConverter.Helper.ObjToDoubleNull(drReportData[NullConverter.Helper.GetEnumDescription(Headings.Quantity)]);
                if (string.IsNullOrEmpty(txtAmount.Text))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox(NullConverter.Helper.GetEnumDescription(Constants.eMessages.ENTER_AMOUNT), "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                amount = Utility.Helper.StrToDbl(txtAmount.Text);
                if (amount < 1D)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox(NullConverter.Helper.GetEnumDescription(Constants.eMessages.QUANITY_GREATER_ZERO), "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                if (amount > quantity)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = ShowMessageBox.Helper.MessageBox("Quantity cannot be greater than the available quantity.", "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception during validation is logged and treated as a failed check, so the
                // action does not go ahead.
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference, NullConverter.Helper.GetEnumDescription(Constants.eMessages.FORM_FRMCSPNL__VALIDATE), ex.ToString());
                return false;
               
            }
        }

        /// <summary>
        /// Binds the grid that belongs to the active report and then re-validates the report
        /// options for an initial load.
        /// </summary>
        void loadCustomerList()
        {
            try
            {
                DevExpress.Xpf.Grid.GridControl dxgridControl = null;
                ReportsName activeReportName = ActiveReportType();
                switch (activeReportName)
                {
                    case ReportsName.Cash:
                        dxgridControl = dxgrdCashLimitForTheDay;
                        break;
                    // DutyAndTaxes and Brokerage have no grid here, so neither the binding nor the
                    // option validation runs for them.
                    case ReportsName.DutyAndTaxes:
                    case ReportsName.Brokerage:
                        dxgridControl = null;
                        break;
                    default:
                        // Every report not listed above shares the net position grid.
                        dxgridControl = dxgrdNetPositoryReport;
                        break;
                }
                if ((dxgridControl != null))
                {
                    dxgridControl.BindGrid(ActiveReportType());
                    ValidateReportOptions(Constants.eUserAction.INIT_LOAD);
                }
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference, NullConverter.Helper.GetEnumDescription(Constants.eMessages.FORMGENERATEREPORT_LOADCUSTOMERLIST) + ex.Message + NullConverter.Helper.GetEnumDescription(Constants.eMessages.ERROR_DETAIL), ex.StackTrace);
            }
        }

        void BindGridControl(DevExpress.Xpf.Grid.GridControl gc)
        {
            try
            {
                gc.BindGrid(ActiveReportType());
                ValidateReportOptions(Constants.eUserAction.INIT_LOAD);
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference ,
                    NullConverter.Helper.GetEnumDescription(Constants.eMessages.FORMGENERATEREPORT_BINDGRIDCONTROL) +
                    ex.Message + NullConverter.Helper.GetEnumDescription(Constants.eMessages.ERROR_DETAIL), ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when the exchange is NSE or BSE and its reverse scrip master has
        /// scripName as a key.
        /// </summary>
        public static bool IsAval(string exchange, string scripName)
        {
            try
            {
                // A null exchange, or any exchange other than NSE and BSE, returns false without
                // showing a message.
                if (exchange != null)
                    switch (exchange)
                    {
                        case "NSE":
                            if (MarketData.ReverseNCScripMaster.ContainsKey(scripName))
                            {
                                return true;
                            }
                            else
                            {
                                // The message is shown first, then the break falls through to the
                                // false return below.
                                var messageBoxResult2 = ShowMessageBox.Helper.MessageBox("Script not Available in NC Scripmaster!");
                                break;
                            }
                        case "BSE":
                            if (MarketData.ReverseBCScripMaster.ContainsKey(scripName))
                            {
                                return true;
                            }
                            else
                            {
                                var messageBoxResult2 = ShowMessageBox.Helper.MessageBox("Script not Available in BC Scripmaster!");
                                break;
                            }
                    }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference, "Form_IsAval" , ex);
                return false;
            }
        }

        /// <summary>
        /// Opens the DP transfer dialog with the quantity free to move. If the user confirms, it
        /// fills in the exchange transfer and refreshes the report options.
        /// </summary>
        void ProcessExchangeTransfer(DataRow drReportData, IExecute exchangeTransfer)
        {
            try
            {
                DpTransfer frmDPTransfer = new DpTransfer();
                bool status = false;
                // The match is exact and case-sensitive, so only an account type of exactly "CASH"
                // sets the flag passed to the dialog.
                if (drReportData[Headings.AccountType.GetDescription()].ObjToStr().Equals("CASH"))
                {
                    status = true;
                }
                // The quantity offered is the free quantity less any pledged and earmarked
                // quantity. Only positive pledged and earmarked values are subtracted.
                string quantityLessPledge = "0";
                var quantityPledged = Utility.Helper.StrToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.PledgeQuantity)].ToString());
                if (quantityPledged > 0)
                {
                    // For example, 100 free with 20 pledged gives 80.
                    quantityLessPledge = NullConverter.Helper.IntToStr(Utility.Helper.StrToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.FreeQuantity)].ToString()) - Convert.ToInt64(quantityPledged));
                }
                else
                {
                    quantityLessPledge = drReportData[NullConverter.Helper.GetEnumDescription(Headings.FreeQuantity)].ToString();
                }

                var earmarkedQuantity = Utility.Helper.StrToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.EarmarkQuantity)].ToString());
                if (earmarkedQuantity > 0)
                {
                    if (quantityPledged > 0)
                    {
                        // For example, 100 free with 30 earmarked and 20 pledged gives 50.
                        quantityLessPledge = NullConverter.Helper.IntToStr(Utility.Helper.StrToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.FreeQuantity)].ToString()) - Convert.ToInt64(earmarkedQuantity) - Convert.ToInt64(quantityPledged));
                    }
                    else
                    {
                        quantityLessPledge = NullConverter.Helper.IntToStr(Utility.Helper.StrToLong(drReportData[NullConverter.Helper.GetEnumDescription(Headings.FreeQuantity)].ToString()) - Convert.ToInt64(earmarkedQuantity));
                    }
                }

                // The earmarked quantity goes to the dialog separately from the reduced free
                // quantity.
                frmDPTransfer.PopulateFields(status, drReportData[Headings.ScripCode.GetDescription()].ToString(), quantityLessPledge, earmarkedQuantity.ToString());
                frmDPTransfer.txtDp.Focus();

                try
                {
                    try
                    {
                        bool? result = frmDPTransfer.ShowDialog();
                        bool flag = true;
                        // Only an explicit OK (true) goes ahead. A false or null dialog result
                        // leaves everything unchanged.
                        if (result == flag)
                        {

                            ExchangeTransfer object2 = exchangeTransfer as ExchangeTransfer;

                            // If the passed executor is not an ExchangeTransfer, the method
                            // returns without filling fields or refreshing the options.
                            if (object2 == null)
                            {
                                return;
                            }

                            // The transfer receives the row's own Quantity and EarmarkQuantity
                            // columns, not the reduced figure shown in the dialog, together with
                            // the margin and DP values typed into the dialog.
                            object2.PopulateFields(drReportData[Headings.Quantity.GetDescription().ToString()].ToString(), drReportData[Headings.EarmarkQuantity.GetDescription().ToString()].ToString(),
                                drReportData[Headings.ScripCode.GetDescription().ToString()].ToString(), drReportData[Headings.AccountType.GetDescription().ToString()].ToString(),
                                frmDPTransfer.txtDPMargin.Text, frmDPTransfer.txtDp.Text);
                            object2.EnableOrDisable = GetUserPermissons;
                            object2.OnPopUpOrder += new ExchangeTransfer.OnPopUpOrderHandler(btnPopUpOrder_Event);
                            // Runs the same re-validation as a date change, so the report reflects
                            // the transfer.
                            ValidateReportOptions(Constants.eUserAction.DATE_CHANGED);
                        }
                    }
                    catch (Exception exDialog)
                    {
                        GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference, "FormGenerateReport_DpTransferDialog", exDialog.Message + ", " + exDialog.StackTrace);
                    }
                }
                finally
                {
                    frmDPTransfer = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference, NullConverter.Helper.GetEnumDescription(Constants.eMessages.FORMGENERATEREPORT_EXCHANGETRANS) , ex.ToString());
            }
        }

        /// <summary>
        /// Clears the combo box's typed key, so type-ahead starts fresh after a click.
        /// </summary>
        private void cmbCustomerList_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cmbCustomerList.PressedKey = string.Empty;
        }

        /// <summary>
        /// Clears the typed key when focus leaves, so a later visit does not carry on an old
        /// search.
        /// </summary>
        private void cmbCustomerList_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbCustomerList.PressedKey = string.Empty;
        }

        private void cmbCustomerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A cleared selection does nothing, so neither the report view nor the DP ids
                // change.
                if (cmbCustomerList.SelectedItem != null)
                {
                    // The setting decides whether the report opens as its own control or the
                    // existing category is told to change.
                    if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
                    {
                        SelectedReportView.Helper.AddReportControl(View.Common.Constants.GvmReport, ActiveReportType());
                    }
                    else
                    {
                        SelectedReportView.Helper.RaiseCategoryChanged(View.Common.Constants.GvmReport);
                    }
                    // The DP ids are refreshed after the report view is updated for the new
                    // customer.
                    UpdateDpID();
                }
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference,
                    NullConverter.Helper.GetEnumDescription(Constants.eMessages.CMBCUSTOMERLIST_SELECTIONCHANGED),
                    ex.Message + NullConverter.Helper.GetEnumDescription(Constants.eMessages.ERROR_DETAIL) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reloads the DP id list for the current customer and selects the first entry when there
        /// is one.
        /// </summary>
        public void UpdateDpID()
        {
            try
            {
                {
                    // Under the PelraLix broker configuration the DP list is never refreshed.
                    if (MyParser.Helper.BROKER_CONFIGURATION() == User.PelraLix)
                        return;

                    // Only a DPSRVM view model carries a DP list. Any other view model leaves the
                    // list as it is.
                    if (gvm is DPSRVM drm)
                    {
                        drm.UpdateDpIdList();
                        // With an empty list the previous SelectedBranchDp is kept, but the combo
                        // box is still updated with the empty list.
                        if (drm.SelectedBranchDps.Count > 0)
                            drm.SelectedBranchDp = drm.SelectedBranchDps[0];
                        cmbBranchDpList.UpdateAccTypeDp(drm.SelectedBranchDps);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference,
                        NullConverter.Helper.GetEnumDescription(Constants.eMessages.UPDATEDPID),
                        ex.Message + NullConverter.Helper.GetEnumDescription(Constants.eMessages.ERROR_DETAIL) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the grids for the active report and applies any exchange, account type or product
        /// filters chosen in the view model.
        /// </summary>
        void ShowReport()
        {
            try
            {
                switch (ActiveReportType())
                {
                    case ReportsName.Cash:
                        tblandroid = CreateTableView();
                        ShowGrid(dxgrdCashLimitForTheDay);
                        // The GTC grids are shown only when the box is checked. A null
                        // (indeterminate) state counts as unchecked.
                        bool? star = chkForGTC.IsChecked;

                        if (star == true)
                        {
                            ShowGrid(dxgrdCashLimitForGtcOrders);
                            ShowGrid(dxgrdCashConditionalForGtcOrders);
                        }

                        // Places focus on the first row when a table view was created.
                        if (tblandroid != null)
                        {
                            tblandroid.FocusedRowHandle = 0;
                        }

                        break;
                    case ReportsName.NetPosition:
                        NetPositionVM NetPosition = gvm as NetPositionVM;
                        if (NetPosition == null)
                            return;

                        // The flag is cleared before the totals are read, so the closed-position
                        // totals are taken only once per time it is set.
                        if (CommonData.ActiveClosedPosition)
                        {
                            CommonData.ActiveClosedPosition = false;
                            string closeTotal = GetGridTotal(dxgrdNetPositoryReport, "close");
                            // An empty total leaves the value already shown in the view model
                            // unchanged. The same applies to profit and loss below.
                            if (!string.IsNullOrEmpty(closeTotal))
                                NetPosition.CloseTotal = closeTotal;

                            string sdd = GetGridTotal(dxgrdNetPositoryReport, "profit");
                            if (!string.IsNullOrEmpty(sdd))
                                NetPosition.CloseProfit = sdd;

                            string cba = GetGridTotal(dxgrdNetPositoryReport, "loss");
                            if (!string.IsNullOrEmpty(cba))
                                NetPosition.CloseLoss = cba;
                        }

                        dxgrdNetPositoryReport.ItemsSource = null;
                        // A blank value or ALL adds no exchange filter. The account type and
                        // product filters below follow the same rule.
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

                        // Data is refreshed only once the grid has columns.
                        if (dxgrdNetPositoryReport.Columns.Count > 0)
                            dxgrdNetPositoryReport.RefreshData();
                        break;
                    case ReportsName.NetPositionCNC:
                        // The items source is cleared before the view model is checked, so the
                        // grid is left empty even when the view model is not a DPSRVM.
                        dxgrdNetPositoryReport.ItemsSource = null;
                        DPSRVM DPSR = gvm as DPSRVM;
                        if (DPSR == null)
                            return;
                        if (!string.IsNullOrEmpty(Convert.ToString(DPSR.SelectedExchange)))
                        {
                            // Filters on the ExchangeCode column, unlike the NetPosition report,
                            // which filters on Exchange.
                            if (Convert.ToString(DPSR.SelectedExchange) != Constants.ALL)
                                dxgrdNetPositoryReport.FilterCriteria = CriteriaOperator.Parse("[ExchangeCode] = '" + Convert.ToString(DPSR.SelectedExchange) + "'", new object[0]);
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
                        // Any other report leaves the net position grid empty.
                        dxgrdNetPositoryReport.ItemsSource = null;
                        break;
                }

            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference,
                    NullConverter.Helper.GetEnumDescription(Constants.eMessages.SHOW_REPORT),
                    ex.Message + NullConverter.Helper.GetEnumDescription(Constants.eMessages.ERROR_DETAIL) + ex.StackTrace);
            }
        }
    }
}
