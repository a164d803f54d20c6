// Members of CashReportWindow that no file calls, names or wires, moved unchanged out of the handler
// pieces .10, .13 and .18 (which the window's .xaml needs) so that those pieces hold only what the
// window uses. Listed in build/Repeats.props (d): they read names no file holds (see the reason there).
using System;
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

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        // moved unchanged from CashReportWindow.10.xaml.cs
        /// <summary>
        /// Getting Transaction code from RS and MF window
        /// </summary>
        private TradeRequestTranCode GetRSMFTranCode()
        {
            // Any report other than ReportsRS, including the security report, yields ClientMF.
            if (this.ReportName == ReportsName.ReportsRS)
            {
                return TradeRequestTranCode.ClientRS;
            }
            else
            {
                return TradeRequestTranCode.ClientMF;
            }
        }

        // moved unchanged from CashReportWindow.13.xaml.cs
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

        // moved unchanged from CashReportWindow.18.xaml.cs
        private void SetAddModifyOptionVisibility(Button button, BarItem barItem)
        {
            try
            {
                if (CommonMethods.BarCodeIsEnable())
                {
                    Constants.User user = Constants.MyUser;
                    string strSource = null;
                    // For any other user type strSource stays null. Neither status then matches,
                    // so the button and bar item keep their current state.
                    if (user == Constants.User.Azure || user == Constants.User.RBI)
                    {
                        // These two paths read STATUS from different row handles: the selected row
                        // here, the focused row of gvOtherReports below.
                        strSource = CommonMethods.ObjectToStr(gridOtherReports.GetCellValue(GetSelectedRowHandle(), Columns.STATUS));
                    }
                    else if (user == Constants.User.Preferred_Broker)
                    {
                        strSource = CommonMethods.ObjectToStr(gridOtherReports.GetCellValue(gvOtherReports.FocusedRowHandle, Columns.STATUS));
                    }

                    bool? canAddOrModify = null;
                    if (strSource == "CANCELLEDW")
                    {
                        if (user == Constants.User.Azure)
                        {
                            canAddOrModify = CheckAzureUserCanAddAndModifySL();
                        }
                        else if (user == Constants.User.RBI)
                        {
                            canAddOrModify = CheckRBIUserCanAddAndModifySL();
                        }
                        else if (user == Constants.User.Preferred_Broker)
                        {
                            canAddOrModify = CheckUserCanAddAndModifySL();
                        }
                    }
                    else if (strSource == "ADVANCED")
                    {
                        if (user == Constants.User.Azure)
                        {
                            canAddOrModify = CheckAzureUserCanAdd_Modify_AdvanceOrder();
                        }
                        else if (user == Constants.User.RBI)
                        {
                            canAddOrModify = CheckRBIUserCanAdd_Modify_AdvanceOrder();
                        }
                        else if (user == Constants.User.Preferred_Broker)
                        {
                            canAddOrModify = CheckUserCanAdd_Modify_AdvanceO3Order();
                        }
                    }

                    // Visibility is only changed when a rule was actually evaluated. A null result
                    // leaves it as it is.
                    if (canAddOrModify.HasValue)
                    {
                        if (barItem != null)
                        {
                            barItem.IsEnabled = canAddOrModify.Value;
                        }
                        // The bar item is optional, but the button is always required once a rule
                        // applies.
                        button.Visibility = canAddOrModify.Value ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(SetAddModifyOptionVisibility), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }

        public void UpdateOnDynamicRptChanged(bool isDynamicRptOn)
        {
            try
            {
                if (isDynamicRptOn)
                {
                    nr.Content = Properties.Resources.Dynamic_Report;
                }
                else
                {
                    nr.Content = Properties.Resources.Switch_Dynamic_Report;
                }
                // The order status is refreshed only for the advance and SLTP reports, which use
                // their own grid.
                if (_currentReports == ReportsName.AdvanceD || _currentReports == ReportsName.SLTP)
                    OrderStatusUpdate();

                // For this user type the label follows IsDynCashRptEnablePB and overrides whatever
                // the argument set above.
                if (Constants.MyUser == User.Preferred_Broker)
                {
                    if (_global.IsDynCashRptEnablePB == true)
                    {
                        nr.Content = Properties.Resources.Dynamic_Report;
                    }
                    else
                    {
                        nr.Content = Properties.Resources.Switch_Dynamic_Report;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(UpdateOnDynamicRptChanged), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }

        /// <summary>
        /// Any other order group returns null, so callers must handle a missing grid.
        /// </summary>
        private GridControl SelectTabletoBindGird(OrderGroup orderGroup)
        {
            try
            {
                switch (orderGroup)
                {
                    case OrderGroup.ALL_ORDER:
                        return grdPending;
                    case OrderGroup.OPEN_ORDER:
                        return grdExecuted;
                    case OrderGroup.CLOSED_ORDER:
                        return grdOthers;
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(SelectTabletoBindGird), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
                // A failure is logged and reported as null, the same as an unknown group.
                return null;
            }
        }

        /// <summary>
        /// Advanced_Orders, and SLTP with AdvanceD, map to their own grids. Every other report uses
        /// the default grid.
        /// </summary>
        private GridControl GetCurrentlySelctedGridControl()
        {
            try
            {
                ReportsName currentReports = _currentReports;
                switch (currentReports)
                {
                    case ReportsName.Advanced_Orders:
                        return grdPending;
                    case ReportsName.SLTP:
                    case ReportsName.AdvanceD:
                        return gridEMFDetails;
                    default:
                        return gridOtherReports;
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(GetCurrentlySelctedGridControl), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
                // On failure this returns null rather than the default grid.
                return null;
            }
        }

        /// <summary>
        /// Filters the report by short cuts.
        /// </summary>
        /// <param name="orderStatus">The order status.</param>
        public void FilterReportByShortCuts(String orderStatus)
        {
            try
            {
                NCOrderVM vmNCOrder = this.objGeneralVM as NCOrderVM;
                if (vmNCOrder != null)
                {
                    // The filter is applied only when the view model is an NCOrderVM. The report
                    // is refreshed in either case.
                    vmNCOrder.FlterOrders(orderStatus);
                }
                RefreshReport();
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(FilterReportByShortCuts), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }

    }
}
