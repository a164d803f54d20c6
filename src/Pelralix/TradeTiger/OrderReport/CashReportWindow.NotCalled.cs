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
    public partial class CashReportWindow : UserControl
    {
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

        /// <summary>
        /// Routes an expand or collapse request to the handler for the report currently shown,
        /// chosen by ReportName. Any report name not listed does nothing, and any exception is
        /// logged rather than rethrown.
        /// </summary>
        private void ExpandCollapseAllrow(GridControl gridControl, bool expand = false)
        {
            try
            {
                switch (this.ReportName)
                {
                    case ReportsName.ORDERREPORT:
                        this.C(gridControl, expand);
                        break;

                    case ReportsName.CASHREPORT:
                        G(gridControl, expand);
                        break;

                    case ReportsName.DERIVATIVEREPORT:
                        F(gridControl, expand);
                        break;

                    case ReportsName.CURRENCYREPORT:
                        D(gridControl, expand);
                        break;

                    case ReportsName.COMMODITYREPORT:
                        E(gridControl, expand);
                        break;

                    case ReportsName.MFREPORT:
                        M(gridControl, expand);
                        break;

                    // The IPO report and the IPO bid report share one handler.
                    case ReportsName.IPOREPORT:
                    case ReportsName.IPOBIDREPORT:
                        H(gridControl, expand);
                        break;

                    case ReportsName.BONDREPORT:
                        I(gridControl, expand);
                        break;

                    case ReportsName.NCDREPORT:
                        J(gridControl, expand);
                        break;

                    case ReportsName.SLBMREPORT:
                        K(gridControl, expand);
                        break;

                    case ReportsName.GOLDBONDREPORT:
                        L(gridControl, expand);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "ExpandCollapseAllrow( )", (ex.Message + " || On: " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Returns true when the cash report has no rows whose Status is Open or PartialFilled, or
        /// when the user answers Yes to the prompt. An answer of No, a Cancel, or any exception
        /// keeps the user on the current report.
        /// </summary>
        private bool CanProceedToOtherReport()
        {
            try
            {
                if (Pelralix.TradeTiger.ReportServices.PreRequest.Reference.GetReportTable(ReportsName.CASHREPORT).Select("Status = 'Open' OR Status = 'PartialFilled'").Length != 0)
                {
                    MessageBoxResult result = CustomMessage.Show("You are having open Orders. \r\nDo you want to close these orders and proceed to other reports", Constants.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxIcon.Hand, SetButtonFocus.First);
                    if (result == MessageBoxResult.No || result == MessageBoxResult.Cancel)
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "", "Message: " + ex.Message + " || On: " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the trade status for the action's market is not STOP and the
        /// trimmed scrip name is in that market's reverse scrip master. BUY, SELL, BUYMF,
        /// LIQUIDATION, ACCEPTBUY and ACCEPTSELL use the NC status and master. The RENEGO,
        /// COUNTEROFFER and BSE actions use the BC status and master.
        /// </summary>
        public static bool ValidateExchange(string scripName, ReportOptions act)
        {
            bool flag = false;
            try
            {
                switch (act)
                {
                    case ReportOptions.BUY:
                    case ReportOptions.SELL:
                    case ReportOptions.BUYMF:
                    case ReportOptions.LIQUIDATION:
                    case ReportOptions.ACCEPTBUY:
                    case ReportOptions.ACCEPTSELL:
                        if (MarketData.NCTradeStatus == Constants.TradeStatus.STOP)
                        {
                            // A closed market returns early with its own message, so the "not
                            // tradable" message is not shown as well.
                            CustomMessage.Show("Market is closed.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                            return false;
                        }
                        if (MarketData.ReverseNCScripMaster.ContainsKey(scripName.Trim()))
                            flag = true;
                        break;

                    case ReportOptions.RENEGOBUY:
                    case ReportOptions.RENEGOSELL:
                    case ReportOptions.COUNTEROFFER:
                    case ReportOptions.BSEBUY:
                    case ReportOptions.BSESELL:
                    case ReportOptions.BSELIQUIDATION:
                        if (MarketData.BCTradeStatus == Constants.TradeStatus.STOP)
                        {
                            CustomMessage.Show("Market is closed.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                            return false;
                        }
                        if (MarketData.ReverseBCScripMaster.ContainsKey(scripName.Trim()))
                            flag = true;
                        break;

                    // Any other action leaves flag false, so the "not tradable" message is shown
                    // and false is returned.
                    default:
                        break;
                }
                if (!flag)
                    CustomMessage.Show("Scrip is not tradable in current market.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
            }
            catch (Exception ex)
            {
                // After an exception the method returns whatever flag held when the exception was
                // thrown.
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "", ("Message: " + ex.Message + " || On: " + ex.StackTrace));
            }
            return flag;
        }

        /// <summary>
        /// Blocks order entry for the listed index exchanges. For MCDINDEX it blocks only when
        /// scripCode is 0. A null exchange throws inside the try, is logged, and returns false.
        /// </summary>
        private bool CanMoveToOrderWindow(string exchange, long scripCode)
        {
            try
            {
                if (exchange.Trim() == "BSE_INDEX" || exchange.Trim() == "NSE_INDEX" || exchange.Trim() == "NDXCASH" || exchange.Trim() == "INDIAVIX" || exchange.Trim() == "BFO_INDEX" || (exchange.Trim() == "MCDINDEX" && scripCode == 0L))
                {
                    CustomMessage.Show(exchange + " - 3", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                    X();
                    return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "CanMoveToOrderWindow (exchange)", (ex.Message + " || On: " + ex.StackTrace));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides from StatusFlag, OptionType, Segment, ClientType and StopLossPrice whether the
        /// selected row may open the order window. Any StatusFlag other than BSE, MCD or INITIAL is
        /// allowed.
        /// </summary>
        private bool CanMoveToOrderWindow(DataRowView drv)
        {
            decimal result = 0M;
            try
            {
                // Trim never returns null, so the null check below always passes. A null cell
                // gives an empty string, which then falls through to true.
                string actingExchange = Convert.ToString(drv["StatusFlag"]).Trim();
                if (actingExchange != null)
                {
                    if (actingExchange == "BSE" || actingExchange == "MCD")
                    {
                        if (string.Compare(Convert.ToString(drv["StatusFlag"]).Trim(), "BSE", true) == 0 || string.Compare(Convert.ToString(drv["StatusFlag"]).Trim(), "MCD", true) == 0)
                        {
                            CustomMessage.Show("BSE/MCD Orders can be traded from EDIS.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                        }
                        X();
                        return false;
                    }
                    if (actingExchange == "INITIAL")
                    {
                        // An OptionType of XX or PA is allowed before the segment and client type
                        // checks are made.
                        if (Convert.ToString(drv["OptionType"]) == "XX" || Convert.ToString(drv["OptionType"]) == "PA")
                            return true;
                        // The FUTSTK segment requires a PRO client type. Any other client type is
                        // refused.
                        if (Convert.ToString(drv["Segment"]).Trim() == "FUTSTK".ToUpper())
                        {
                            if (!(Convert.ToString(drv["ClientType"]).Trim() == "PRO"))
                            {
                                CustomMessage.Show("Client Type must be 'PRO' for Futrue Stock Order.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                return false;
                            }
                        }
                        else
                        {
                            // OPTSTK with a PRO client type is allowed only when StopLossPrice
                            // parses to zero. A value that does not parse also leaves result at
                            // zero. A non-zero value, and every segment other than FUTSTK and
                            // OPTSTK, ends at the refusal below.
                            if (Convert.ToString(drv["Segment"]).Contains("OPTSTK"))
                            {
                                if (Convert.ToString(drv["ClientType"]).Trim() != "PRO")
                                {
                                    CustomMessage.Show("Client Type must be 'PRO' for Futrue Stock Order.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                    X();
                                    return false;
                                }
                                bool flag = decimal.TryParse(Convert.ToString(drv["StopLossPrice"]), out result);
                                if (result == decimal.Zero)
                                    return true;
                            }
                            CustomMessage.Show("Client Type must be 'PRO' for Option Stock Order.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                            X();
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "CanMoveToOrderWindow (row)", (ex.Message + " || On: " + ex.StackTrace));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false and shows a bracket or cover message when the order status derived from
        /// ClientType is not Open, HoldWaitAck, WaitModifyAck or PartialFilled. The status is
        /// checked in the first branch for orders that are not GTCGTD or that are tracked or
        /// squared off, and in the second branch for GTCGTD orders whose advanced type is
        /// DayOrGTCGTD or Regular.
        /// </summary>
        private bool CanPlaceAdvanceOrder(OrderType placeBracketSingle, DataRow selectedRow, OrderInvoke orderInvoke = OrderInvoke.PerformAction)
        {
            OrderCurrentStatus orderCurrentStatus = OrderCurrentStatus.Open;
            AdvOrderType advOrderType = AdvOrderType.Regular;
            OrderTrackStatus orderTrackStatus = OrderTrackStatus.None;
            // Any other orderInvoke skips every check and returns true.
            if (orderInvoke == OrderInvoke.PerformAction)
            {
                orderCurrentStatus = OrderHelper.GetOrderCurrentStatus(Convert.ToString(selectedRow["ClientType"]));
                advOrderType = OrderHelper.GetAdvOrderType(selectedRow, true);
                orderTrackStatus = OrderHelper.GetOrderTrackStatus(Convert.ToString(selectedRow["TrackerFlag"]).Trim());
                if (orderCurrentStatus != OrderCurrentStatus.GTCGTD || orderTrackStatus == OrderTrackStatus.Track || orderTrackStatus == OrderTrackStatus.SquareOff)
                {
                    if (orderCurrentStatus != OrderCurrentStatus.Open && orderCurrentStatus != OrderCurrentStatus.HoldWaitAck && orderCurrentStatus != OrderCurrentStatus.WaitModifyAck && orderCurrentStatus != OrderCurrentStatus.PartialFilled)
                    {
                        // For order types other than BO and CO no message is shown, but the method
                        // still returns false.
                        switch (placeBracketSingle)
                        {
                            case OrderType.BO:
                                CustomMessage.Show("Bracket order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                            case OrderType.CO:
                                CustomMessage.Show("Cover order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                        }
                        return false;
                    }
                }
                else if (advOrderType == AdvOrderType.DayOrGTCGTD || advOrderType == AdvOrderType.Regular)
                {
                    if (orderCurrentStatus != OrderCurrentStatus.Open && orderCurrentStatus != OrderCurrentStatus.HoldWaitAck && orderCurrentStatus != OrderCurrentStatus.WaitModifyAck && orderCurrentStatus != OrderCurrentStatus.PartialFilled)
                    {
                        switch (placeBracketSingle)
                        {
                            case OrderType.BO:
                                CustomMessage.Show("Bracket order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                            case OrderType.CO:
                                CustomMessage.Show("Cover order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Narrows the grid to rows matching the fields of the order view model. Existing filters
        /// are cleared first, so filters from an earlier order never stack with the new ones. Any
        /// failure is logged and leaves the grid with whatever filters were merged before it.
        /// </summary>
        private void ApplyColumnFilters(GridControl e)
        {
            try
            {
                e.FilterCriteria = null;
                // If the data context is not an NCOrderVM, the grid stays unfiltered, because the
                // criteria were already cleared above.
                NCOrderVM p = (object) this.objGeneralVM as NCOrderVM;
                if (p == null)
                {
                    return;
                }
                // Trim() never returns null, so this test always passes; a null ExitOrderDetail1
                // throws here and lands in the catch before any filter is applied.
                if (p.ExitOrderDetail1.Trim() != null)
                {
                    // "NA" means the field is unset, so no filter is added for it. The same
                    // sentinel is used for Action, ExitLimit1, Exch and Series below.
                    if (p.ExitOrderDetail1.Trim() != "NA")
                    {
                        e.MergeColumnFilters(CriteriaOperator.Parse("[ExitOrderDetail1] = ?", p.ExitOrderDetail1.Trim()));
                    }
                }
                if (p.Action != "NA")
                {
                    string valueToBind = string.Empty;
                    // Single-letter action codes are expanded to the display text the Action
                    // column holds, e.g. "c" becomes "C-Confirmed". Unknown codes are compared as
                    // given, without changing case.
                    switch (p.Action.ToUpper())
                    {
                        case "P":
                            valueToBind = "P-Unconfirmed";
                            break;

                        case "C":
                            valueToBind = "C-Confirmed";
                            break;

                        case "D":
                            valueToBind = "D-Denied";
                            break;

                        case "@":
                            valueToBind = "@-Uploaded";
                            break;

                        case "E":
                            valueToBind = "E-Excessive Volume";
                            break;

                        case "Q":
                            valueToBind = "Q-Queried Order";
                            break;

                        case "S":
                            valueToBind = "S-Order Suspended";
                            break;

                        default:
                            valueToBind = p.Action;
                            break;
                    }
                    // Skips an empty code, which would otherwise filter the grid down to rows with
                    // an empty Action.
                    if (!string.IsNullOrEmpty(valueToBind))
                    {
                        e.MergeColumnFilters(CriteriaOperator.Parse("[Action] = ?", valueToBind));
                    }
                }
                if (p.ExitLimit1 != "NA")
                {
                    e.MergeColumnFilters(CriteriaOperator.Parse("[ExitLimit1] = ?", p.ExitLimit1));
                }
                if (p.Exch != "NA")
                {
                    string str2 = string.Empty;
                    // Exchange names are compared case-sensitively. Only "BFO" is renamed, to
                    // "N2"; every other value, including the listed ones, passes through
                    // unchanged.
                    switch (p.Exch)
                    {
                        case "NSE":
                            str2 = "NSE";
                            break;

                        case "BSE":
                            str2 = "BSE";
                            break;

                        case "MCX":
                            str2 = "MCX";
                            break;

                        case "BFO":
                            str2 = "N2";
                            break;

                        case "NCDEX":
                            str2 = "NCDEX";
                            break;

                        default:
                            str2 = p.Exch;
                            break;
                    }
                    e.MergeColumnFilters(CriteriaOperator.Parse("[Exch] = ?", str2));
                }
                if (p.Series != "NA")
                {
                    string str3 = string.Empty;
                    // Instrument series are mapped to the short codes stored in the Series column,
                    // e.g. "OPTSTK" becomes "F2" and "EQ" becomes "E". Unlisted series are
                    // compared in their original case.
                    switch (p.Series.ToUpper())
                    {
                        case "FUTSTK":
                        case "FUTIDX":
                            str3 = "F";
                            break;

                        case "FUTCUR":
                            str3 = "F1";
                            break;

                        case "OPTSTK":
                            str3 = "F2";
                            break;

                        case "OPTFUT":
                        case "OPTFUTCOM":
                            str3 = "F4";
                            break;

                        case "FUTCOM":
                        case "FUTENR":
                            str3 = "F3";
                            break;

                        case "OPTIDX":
                            str3 = "O3";
                            break;

                        case "OPTCUR":
                            str3 = "O1";
                            break;

                        case "OPTCOM":
                            str3 = "O4";
                            break;

                        case "EQ":
                            str3 = "E";
                            break;

                        case "BE":
                            str3 = "B";
                            break;

                        default:
                            str3 = p.Series;
                            break;
                    }
                    if (!string.IsNullOrEmpty(str3))
                    {
                        e.MergeColumnFilters(CriteriaOperator.Parse("[Series] = ?", str3));
                    }
                }
                // BranchCode does not use the "NA" sentinel; only a null or empty value skips this
                // filter.
                if (p.BranchCode != null)
                {
                    if (!string.IsNullOrEmpty(p.BranchCode))
                    {
                        e.MergeColumnFilters(CriteriaOperator.Parse("[BranchCode] = ?", p.BranchCode));
                    }
                }
            }
            catch (Exception exception)
            {
                // The log tag does not match this method's name; search the log for
                // "UpdateColumnWidths" to find these failures.
                GeneralEvents.Reference.WriteLog("UpdateColumnWidths", exception.Message + " " + exception.StackTrace);
            }
        }

        private void UpdateSelectedClient()
        {
            try
            {
                // Only branch users with advance orders enabled and a listener attached push the
                // list selection into the stored client preference.
                if (LoginDetails.GetLoginUserType() == Constants.User.Branch)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled && (this.OnInsideRptCustChanged != null))
                    {
                        if (this.cmbCustomerList.SelectedItem != null)
                        {
                            // Compares by reference, so choosing the same client object again
                            // neither rewrites the preference nor raises the event.
                            if (!ReferenceEquals(LoginDetails.GetClientPref(), this.cmbCustomerList.SelectedItem))
                            {
                                LoginDetails.SetClientPref(this.cmbCustomerList.SelectedItem as AdminUserInfo);
                                this.OnInsideRptCustChanged(this.ReportName);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("ViewModel_OnOutsideClientInsideCloseOrderChangedByCustomer", exception.ToString());
            }
        }

        /// <summary>
        /// Re-applies the expand state of master rows in one grid. Rows expanded earlier are
        /// collapsed, then rows whose scrip code is in the order-report list, and whose segment is
        /// not excluded, are expanded and flagged. Errors on a single row are logged and the loop
        /// carries on with the next row.
        /// </summary>
        private void StartScripDataRequests(GridControl targetGridControl)
        {
            bool? canContain = null;
            try
            {
                // These are the scrip codes of order-report rows whose exchange segment is 7. Only
                // rows whose scrip code appears in this list get expanded below. Field<int> throws
                // if that column holds DBNull, and the outer catch then logs the error and skips
                // the whole grid.
                List<string> boScripNames = (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.AsEnumerable().Where
                    (x => x.Field<int>(Constants.ReportColumns.ExchangeSegment) == 7)).Select(x =>
                     x.Field<string>(Constants.ReportColumns.Scripcode)).ToList();
                // Locks on the grid instance so two passes over the same grid cannot interleave
                // their collapse and expand steps. This only guards against callers that lock on
                // the same grid object.
                lock (targetGridControl)
                {
                    // VisibleRowCount is read again on every iteration, so rows that become
                    // visible or hidden during expand or collapse change how far the loop runs.
                    for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                    {
                        try
                        {
                            // A row flagged as modified was expanded by an earlier pass. It is
                            // collapsed and unflagged first, so each pass starts from a collapsed
                            // state and re-expands only the rows that still qualify.
                            canContain = Convert.ToBoolean(targetGridControl.GetCellValue(i, Constants.ReportColumns.IsModified));
                            if (canContain.HasValue)
                            {
                                if (canContain.Value)
                                {
                                    // The flag is raised before CollapseMasterRow so that code
                                    // reacting to the collapse during this call can see it is part
                                    // of a bulk pass.
                                    IsBulkActualRequestSent = true;
                                    targetGridControl.CollapseMasterRow(i);
                                    targetGridControl.SetCellValue(i, Constants.ReportColumns.IsModified, false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartScripDataRequests-Error in setting Modified flag for MarketWatchItem-In targetGridControl",
                                ex.Message + "] - [" + ex.StackTrace);
                        }
                        // The flag is cleared after every row, not only after a collapse, so
                        // IsBulkActualRequestSent is true only while that one row is being
                        // collapsed and unmarked.
                        IsBulkActualRequestSent = false;
                        try
                        {
                            // Rows in the excluded segment keep the collapsed, unflagged state set
                            // above and are never expanded. A null segment also skips expansion,
                            // because both checks require a non-null value.
                            if (targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment) != null &&
                                Convert.ToString(targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment)) == ExcludedSegment)
                            {
                                continue;
                            }
                            if (targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment) != null &&
                                Convert.ToString(targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment)) != ExcludedSegment)
                            {
                                // The cell value is compared as an object against strings. Only a
                                // cell that holds a string equal to a listed code will match; a
                                // numeric cell never matches.
                                if (Enumerable.Contains<object>(boScripNames,
                                    targetGridControl.GetCellValue(i, Constants.ReportColumns.Scripcode)))
                                {
                                    IsBulkFundamentalRequestSent = true;
                                    targetGridControl.ExpandMasterRow(i);
                                    // The row is marked modified so the next pass knows to
                                    // collapse it before deciding again.
                                    targetGridControl.SetCellValue(i, Constants.ReportColumns.IsModified, true);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartScripDataRequests-Error in setting Modified flag for MarketWatchItem-In targetGridControl",
                                ex.Message + "] - [" + ex.StackTrace);
                        }
                        // The flag is cleared after every row so IsBulkFundamentalRequestSent is
                        // true only while that one row is being expanded and marked. The finally
                        // block clears both flags again if the loop exits through an exception.
                        IsBulkFundamentalRequestSent = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartScripDataRequests-Error in preparing BOScripNames List",
                    ex.Message + "] - [" + ex.StackTrace);
            }
            finally
            {
                IsBulkActualRequestSent = false;
                IsBulkFundamentalRequestSent = false;
            }

        }

        /// <summary>
        /// Runs the expand pass on the order grid, and also on both child grids when child orders
        /// are shown. Each grid is handled separately, so an error in one grid does not stop the
        /// others.
        /// </summary>
        private void StartRequests()
        {
            try
            {
                StartScripDataRequests(gridOrder);
                if (chkChild.IsChecked == true)
                {
                    StartScripDataRequests(gridoChild);
                    StartScripDataRequests(gridChild);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartRequests-Error in StartScripDataRequests",
                  ex.Message + "] - [" + ex.StackTrace);
            }
        }

        private void CheckReportsName()
        {
            try
            {
                switch (this.ReportName)
                {
                    case ReportsName.NetPosition:
                    case ReportsName.DPSR:
                    case ReportsName.Holding:
                        RequestScripData();
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-CheckReportsName-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Picks the grid to print. When the order book shows child orders, the visible grid is not
        /// printed. Instead, a temporary flat grid is built with parent rows first, then BT rows,
        /// then CO rows, each group sorted by creation date.
        /// </summary>
        void GridPrint()
        {
            GridControl objGridControl;
            switch (this.ReportName)
            {
                case ReportsName.OrderBook:
                    // The cast throws if IsChecked is null, which happens for a three-state
                    // checkbox.
                    if ((bool)chkChild.IsChecked)
                    {
                        DataTable dtOrderBook = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport;

                        DataTable dtUpdatedOrderReport;
                        // Clone copies only the schema, so the merges below fill it in filter
                        // order and the grouping is kept in the printout.
                        dtUpdatedOrderReport = dtOrderBook.Clone();

                        DataView boxColumnViewsetter = null;

                        objGridControl = new GridControl();
                        objGridControl.View = new TableView();
                        boxColumnViewsetter = new DataView(dtOrderBook);
                        boxColumnViewsetter.RowFilter = Constants.PARENTORDER;
                        boxColumnViewsetter.Sort = Constants.ReportColumns.CreatedDate;
                        dtUpdatedOrderReport.Merge(boxColumnViewsetter.ToTable());
                        boxColumnViewsetter = new DataView(dtOrderBook);
                        boxColumnViewsetter.RowFilter = Constants.BTORDER;
                        boxColumnViewsetter.Sort = Constants.ReportColumns.CreatedDate;
                        dtUpdatedOrderReport.Merge(boxColumnViewsetter.ToTable());
                        boxColumnViewsetter = new DataView(dtOrderBook);
                        boxColumnViewsetter.RowFilter = Constants.COORDER;
                        boxColumnViewsetter.Sort = Constants.ReportColumns.CreatedDate;
                        dtUpdatedOrderReport.Merge(boxColumnViewsetter.ToTable());
                        objGridControl.ItemsSource = dtUpdatedOrderReport;
                        objGridControl.RefreshData();

                        SetChildRow(objGridControl, false);
                        ShowGridLinesinGridControl(objGridControl);
                    }
                    else
                    {
                        objGridControl = gridOrder;
                    }
                    break;
                case ReportsName.EMF:
                case ReportsName.eMFUnitReport:
                    objGridControl = gridEMF;
                    break;
                default:
                    objGridControl = gridReport;
                    break;
            }
            Common.PrintGrid(objGridControl, this.ReportName);
        }

        /// <summary>
        /// Collects the scrips shown in the current report as market-watch items for live quotes.
        /// Each report reads its own grid and column layout. An error anywhere is logged and
        /// returns the items gathered up to that point.
        /// </summary>
        List<MarketWatchItem> GetGridControlItems(ReportsName reportType)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                switch (reportType)
                {
                    case ReportsName.OrderBook:
                        if ((bool)chkChild.IsChecked)
                        {
                            if (gridOrder.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridOrder));
                            }
                            if (gridoChild.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridoChild));
                            }
                            if (gridChild.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridChild));
                            }
                        }
                        else
                        {
                            if (gridOrder.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridOrder));
                            }
                        }
                        break;
                    case ReportsName.NetPosition:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetLstMarketWatchItem(gridReport));
                        }
                        break;
                    case ReportsName.DPSR:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(DPSRInfo(gridReport));
                        }
                        break;
                    case ReportsName.BOSOSAck:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetSOSOAckInfo(gridReport));
                        }
                        break;
                    case ReportsName.BOBillSummary:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetBillSummaryInfo(gridReport));
                        }
                        break;
                    case ReportsName.ShareOblig:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            // These reports read from the cached lists rather than the grid rows,
                            // so a grid filter does not narrow the items; the row count only
                            // decides whether to read at all.
                            lstNewItems.AddRange(GetMarketWatchItems<ShareObligationReport>(Constants.Clone.shareOblig.lstShareObligation));
                        }
                        break;
                    case ReportsName.DPDetail:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetMarketWatchItems<DPDetail>(Constants.Clone.dpDetail.LstDPDetail));
                        }
                        break;
                    case ReportsName.EMF:
                        if (gridEMF.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetMarketWatchItems<EMFDetail>(RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail));
                        }
                        break;
                    case ReportsName.eMFUnitReport:
                        if (gridEMF.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetMarketWatchItems<EMFToDPDetail>(RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetGridControlItems-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }

        /// <summary>
        /// Order grids carry the segment at position 2 and the scrip at position 4 of the data row.
        /// This positional layout must match the order report table.
        /// </summary>
        List<MarketWatchItem> GetBoxLstMarketWatchItem(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[2]);
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.ScripName = Convert.ToString(dataRow[4]);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }

        /// <summary>
        /// Net position rows hold the scrip at 0 and the segment at 1. A scrip that fails
        /// IsValidScrip is forced into the BSECASH segment before the unique key is built.
        /// </summary>
        List<MarketWatchItem> GetLstMarketWatchItem(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.ScripName = Convert.ToString(dataRow[0]);
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[1]);
                    string segmentName;
                    if (!Common.IsValidScrip(item.ScripName))
                    {
                        segmentName = "BSECASH";
                    }
                    else
                    {
                        segmentName = item.SegmentName;
                    }
                    item.SegmentName = segmentName;
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }

        /// <summary>
        /// Same as the net position mapping, but the DPSR layout puts the scrip at 2 and the
        /// segment at 3.
        /// </summary>
        List<MarketWatchItem> DPSRInfo(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.ScripName = Convert.ToString(dataRow[2]);
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[3]);
                    string segmentName;
                    if (!Common.IsValidScrip(item.ScripName))
                    {
                        segmentName = "BSECASH";
                    }
                    else
                    {
                        segmentName = item.SegmentName;
                    }
                    item.SegmentName = segmentName;
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }

        /// <summary>
        /// Returns the data rows for the selected handles. Handles are resolved through gridReport
        /// whatever grid is passed in. Null is returned on error and an empty list when nothing is
        /// selected, so callers must handle both.
        /// </summary>
        List<DataRow> GetSelectedRows(GridControl targetGridControl)
        {
            List<DataRow> ltsSelectedRows = new List<DataRow>();
            DataRow pr;
            try
            {
                pr = null;
                foreach (int rowHandle in targetGridControl.GetSelectedRowHandles())
                {
                    pr = (gridReport.GetRow(rowHandle) as DataRowView).Row;
                    if (pr != null)
                    {
                        ltsSelectedRows.Add(pr);
                    }
                }
                return ltsSelectedRows;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetSelectedRows-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Bill summary rows hold the scrip at 0 and the segment at 1, and the segment is used as
        /// it is, with no scrip check.
        /// </summary>
        List<MarketWatchItem> GetBillSummaryInfo(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[1]);
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.ScripName = Convert.ToString(dataRow[0]);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }

        /// <summary>
        /// record status items source
        /// </summary>
        /// <typeparam name="T"> parameter passing to the list item</typeparam>
        /// <param name="marketWatch">parameter passing to items property</param>
        /// <returns>returning to the list</returns>
        private List<MarketWatchItem> Get<T>(BindingList<T> marketWatch)
        {
            var items = new List<MarketWatchItem>();
            try
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));

                foreach (T item in marketWatch)
                {
                    MarketWatchItem wi = new MarketWatchItem();

                    foreach (PropertyDescriptor prob in props)
                    {
                        string st = prob.Name;

                        // Either spelling of the description property is accepted, letting types
                        // with different naming feed the same list.
                        if (st == "CompanyDescription" || st == "Company_Description")
                        {
                            wi.CompanyDescription = Convert.ToString(prob.GetValue(item));
                        }
                        else if (st == "CompanyName")
                        {
                            wi.CompanyName = Convert.ToString(prob.GetValue(item));
                            wi.CompanyCodeWithSegment = CompanyCodeWithSegment(wi.CompanyName);
                        }

                        // Both checks run after every property, not only after the name pair, so
                        // the item is added as soon as the later of the two name properties has
                        // been read.
                        if (string.IsNullOrEmpty(wi.CompanyDescription)) continue;

                        if (string.IsNullOrEmpty(wi.CompanyName)) continue;

                        wi.Instrument = GetCommodityInstrument(wi.CompanyName, wi.CompanyDescription);
                        items.Add(wi);
                        // The first property pass that has both description and name filled adds
                        // the item and stops, so each source item yields at most one entry and one
                        // with either value empty is skipped entirely.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure ends the whole scan; the items gathered before the failing one are
                // still returned.
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [Get]", e.Message + " " + e.StackTrace);
            }

            return items;
        }

        /// <summary>
        /// record status items source
        /// </summary>
        /// <param name="order">passing order details from GridControl to the list</param>
        /// <returns>returning to the list</returns>
        private List<MarketWatchItem> Get(GridControl order)
        {
            var items = new List<MarketWatchItem>();
            try
            {
                // Only rows the grid currently shows are read, so filtered-out or collapsed rows
                // are left out of the list.
                for (var i = 0; i < order.VisibleRowCount; i++)
                {
                    // Every visible row is expected to be a DataRowView; a group row or another
                    // item type throws, and the rows already read are returned.
                    var row = ((DataRowView)order.GetRow(i)).Row;
                    var wi = new MarketWatchItem();
                    // Columns are taken by position: index 4 is used as the company name and index
                    // 3 as the description, so reordering the bound table's columns changes what
                    // is read here.
                    wi.CompanyName = row.ItemArray[4].ToString();
                    wi.CompanyCodeWithSegment = CompanyCodeWithSegment(wi.CompanyName);
                    wi.CompanyDescription = row[3].ToString();
                    wi.Instrument = GetCommodityInstrument(wi.CompanyName, wi.CompanyDescription);
                    items.Add(wi);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [Get]", e.Message + " " + e.StackTrace);
            }

            return items;
        }

        /// <summary>
        /// Raises the option selected action
        /// </summary>
        /// <param name="option">selected report option</param>
        /// <param name="key">key passed with the option</param>
        private void RaiseOptionSelected(ReportOptions option, string key)
        {
            if (nb != null)
            {
                nb(option, key);
            }
        }

        /// <summary>
        /// Applies the layout of the configured workspace
        /// </summary>
        private void AutoApplyConfigurationBudle()
        {
            try
            {
                // The configured workspace key is used only when it is non-null and its text is
                // non-empty; otherwise the restore runs only once the control is loaded, under the
                // current key.
                if (FoldersPath.Reference.AppConfigStatus)
                {
                    if (mo != null)
                    {
                        if (!string.IsNullOrEmpty(mo.ToString()))
                        {
                            WorkspaceKey = mo;
                            AutoRestoreLayout();
                            return;
                        }
                    }
                }

                if (IsLoaded) AutoRestoreLayout();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashReportWindow] [AutoSaveConfigurationBudle]", e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Layout Auto restore for Filter and cash report
        /// </summary>
        private void AutoRestoreLayout()
        {
            try
            {
                // The window stays disabled while layouts are restored; it is enabled again from
                // the column width change handler once the grids resize.
                IsEnabled = false;

                if (ReportName == ReportsName.Position)
                {
                    RestoreLayout(grdPending, false);

                    bool? allColumns = chkOrderGroup.IsChecked;
                    // The value is read with .Value, so an indeterminate check box throws here and
                    // the rest of the restore is skipped.
                    if (allColumns.Value)
                    {
                        // With all columns shown, the two lower position grids get their layouts
                        // too and are then synced so the three stacked grids line up.
                        RestoreLayout(grdExecuted, false);
                        RestoreLayout(grdOthers, false);
                        SyncAllColumnsLayout();
                    }

                    PositionFilterConditional();
                }
                else if (ReportName == ReportsName.Trade)
                {
                    // The trade report only expands its groups here; its saved layout is not
                    // restored on this path.
                    gridOtherReports.ExpandAllGroups();
                }
                else
                {
                    RestoreLayout(gridOtherReports, false);
                    // Column change watchers are attached after the restore so the restore's own
                    // width changes go through the same handler that enables the window again.
                    ActualWidthColumns(gridOtherReports);
                }

                WriteBudleXmlParser();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [AutoRestoreLayout]", e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Restores the layout of the grid of the current report
        /// </summary>
        private void RestoreReportLayout()
        {
            GridControl grid;
            if (ReportName == ReportsName.Position)
            {
                grid = grdPending;
            }
            else
            {
                grid = gridOtherReports;
            }

            RestoreLayout(grid, false);
        }

        private void HideBottomProductTabStrip()
        {
            try
            {
                // The main view shows its own horizontal scrollbar while the child area is hidden.
                // ShowBottomProductTabStrip hides it again.
                this.gvPending.HorizontalScrollbarVisibility = ScrollBarVisibility.Auto;
                this.sw.Visibility = Visibility.Collapsed;
                this.tp.Visibility = Visibility.Collapsed;
                // MinHeight is zeroed as well, because a non-zero MinHeight would keep the row
                // visible even with Height at 0.
                ry.Height = new GridLength(0);
                rz.Height = new GridLength(0);
                ry.MinHeight = 0;
                rz.MinHeight = 0;
                sa.Width = new GridLength(0);
                this.rr.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        private void ShowBottomProductTabStrip()
        {
            try
            {
                // Clearing the local value lets the height fall back to the style or the layout
                // instead of a fixed size.
                this.sb.ClearValue(HeightProperty);
                this.sw.Visibility = Visibility.Visible;
                this.tp.Visibility = Visibility.Visible;
                // The star values share the available height in the ratio 170:140:140. For
                // example, 450 px of space gives 170, 140 and 140 px. The minimum heights keep
                // each row usable when the window is small.
                rx.Height = new GridLength(170, GridUnitType.Star);
                ry.Height = new GridLength(140, GridUnitType.Star);
                rz.Height = new GridLength(140, GridUnitType.Star);
                rx.MinHeight = 40;
                ry.MinHeight = 22;
                rz.MinHeight = 35;
                // This restores the width that HideBottomProductTabStrip set to 0.
                sa.Width = new GridLength(22);
                this.sc.Text = "";
                this.gvPending.HorizontalScrollbarVisibility = ScrollBarVisibility.Hidden;
                this.rr.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

		private void ShowScripForFocusedRow(DevExpress.Xpf.Grid.GridControl e)
		{
			try
			{
				if (e.View is DevExpress.Xpf.Grid.TableView p)
				{

					// Negative handles, meaning no focused row or a group row, are ignored.
					if (p.FocusedRowHandle >= 0)
					{
						if (p.Grid != null)
						{
							string s = string.Empty;
							string x = string.Empty;

							s = System.Convert.ToString(e.GetCellValue(p.FocusedRowHandle, "ScripCode")).Trim();

							string y = System.Convert.ToString(e.GetCellValue(p.FocusedRowHandle, "TradeXTradeId"));

							// DealerBook and MCasting resolve a token from the scrip and trade id.
							// Cross trade uses the trade id itself, and other reports pass an
							// empty token.
							switch (this.ReportsType)
							{
								case ReportsName.DealerBook:
								case ReportsName.MCasting:
									x = PelralixBusinessLogic.GetToken(s /*scripCode*/, y /*TradeID*/);
									break;

								case ReportsName.MCastingCrossTrade:
									x = y; // TradeID;
									break;

								default:
									break;
							}

							this.B(s /*scripCode*/, x /*Token*/);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.ShowScripForFocusedRow", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		private void SetReportOptionState(Pelralix.TradeTiger.Global.ReportOptions e, bool p)
		{
			try
			{
				switch (e)
				{
					case ReportOptions.rptOptNSECashToBSE:

						this.sq.IsEnabled = p;

						// The companion controls follow the new state only while oe is checked.
						// Otherwise they keep their current state.
						if (this.chkOrderGroup.IsChecked == true)
						{
							this.tk.IsEnabled = p;
							this.ud.IsEnabled = p;
						}

						break;

					case ReportOptions.rptOptBSECashToNSE:

						// This option toggles visibility, where the others toggle IsEnabled.
						this.st.IsVisible = p;

						if (this.chkOrderGroup.IsChecked == true)
						{
							this.tn.IsVisible = p;
							this.ug.IsVisible = p;
						}

						break;


					case ReportOptions.rptOptChange_Token:

						this.sr.IsEnabled = p;

						if (this.chkOrderGroup.IsChecked == true)
						{
							this.tl.IsEnabled = p;
							this.ue.IsEnabled = p;
						}
						break;

					case ReportOptions.rptOptNewOrderNotification:
						{

							this.ss.IsEnabled = p;

							if (this.chkOrderGroup.IsChecked == true)
							{
								this.tm.IsEnabled = p;
								this.uf.IsEnabled = p;
							}

							break;
						}
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.SetReportOptionState", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		public void ClearReportsGrid()
		{
			try
			{
				switch (this.ReportsType)
				{
					case ReportsName.DealerBook:

						// BeginInvoke queues the clear on the grid's UI thread and returns at
						// once, so the grid may still hold rows when this method ends.
						this.grdPending.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(LC)/*clearCashReport*/);
						break;

					// Both MCast modify/cancel and exercise reports clear the um grid.
					case ReportsName.MCastingModifyCancel:
					case ReportsName.MCastingExercise:
						this.gridEMFDetails.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(MC)/*clearMCastReport*/);
						break;

					default:
						// Every report type not listed clears the ui grid.
						this.gridOtherReports.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(NC)/*clearOtherReport*/);
						break;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.ClearReportsGrid", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		public void ExpandDefaultRowOnMCast(System.Data.DataRow dr, string orderId, Pelralix.TradeTiger.Global.OrderGroup group)
		{

			try
			{
				// Queued on the dispatcher, so ScrollIntoView runs after pending layout work. CB
				// below runs first, synchronously.
				this.grdPending.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(
					delegate
					{
						// Only the se view is scrolled. The other bracket views are not touched
						// here.
						this.gvPending.ScrollIntoView(dr);

						System.Windows.RoutedEventArgs re = new System.Windows.RoutedEventArgs();
						this.gridOrderReport_EndSorting(this.grdPending, re);
					}));

				this.CB();
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.ExpandDefaultRowOnMCast", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		public void StartReqTimer()
		{
			try
			{

				// Nothing starts when mn is null. Only DealerBook, MCasting and cross trade use
				// the timer.
				if (this.mn != null)
				{
					switch (this.ReportsType)
					{
						case ReportsName.DealerBook:
						case ReportsName.MCasting:
						case ReportsName.MCastingCrossTrade:
							// mk.A is given a zero span before mn starts.
							this.objGeneralVM.A(System.TimeSpan.Zero);
							this.mn.Start();
							break;
					}
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.StartReqTimer", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		public void StopReqTimer()
		{
			try
			{
				switch (this.ReportsType)
				{
					case ReportsName.DealerBook:
					case ReportsName.MCasting:
					case ReportsName.MCastingCrossTrade:
						// Stopping is skipped when mn is null, so calling this before the timer
						// exists does nothing.
						if (this.mn != null)
							this.mn.Stop();
						break;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.StopReqTimer", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		private bool IsOtherReport()
		{
			try
			{
				switch (this.ReportsType)
				{
					case ReportsName.DealerBook:
					case ReportsName.MCastingCrossTrade:
					case ReportsName.MCasting:
						return false;
					default:
						return true;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.IsOtherReport", ex.ToString() + ": " + ex.StackTrace);
				// An exception is treated as a non-other report.
				return false;
			}
		}

        /// <summary>
        /// Switches between the customer picker np and op. With advance orders enabled, a customer
        /// is chosen and, unless isReqToSend is false, advance order data is requested.
        /// </summary>
        public void OnCustSelectionVisibiliyChanged(bool isReqToSend = true)
        {
            try
            {
                if (UserInfo.IsAdvanceOrderEnabled)
                {
                    np.Visibility = Visibility.Visible;
                    op.Visibility = Visibility.Collapsed;
                    PopulateCustName();

                    // The first client in ClientListObserver becomes the default only when no
                    // customer is selected yet. An empty list throws here, so nothing is selected
                    // or requested, and the exception is only logged.
                    if (GlobalMethod.GetInstance().SelectedCustomerCode == null)
                        GlobalMethod.GetInstance().SelectedCustomerCode = UserInfo.ClientListObserver[0];
                    // Assigning the selection can raise the picker's own change handlers before
                    // the request below is sent.
                    cmbCustomerList.SelectedItem = GlobalMethod.GetInstance().SelectedCustomerCode;
                    if (isReqToSend)
                        this.RequestForData(ReportOptions.AdvanceOrder);
                }
                else
                {
                    np.Visibility = Visibility.Collapsed;
                    op.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogEvent(GeneralEvents.Reference, "CashReportWindow_OnCustSelectionVisibiliyChanged_E002", ex.Message + "\t" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when the row's status alone settles the decision, and false when the caller
        /// must decide or the lookup threw. A true result does not mean the grid was changed.
        /// </summary>
        private bool CheckStatus(DataRow row, GridControl grid)
        {
            try
            {
                // Trim so padded status values still match the fixed status strings below.
                string status = Convert.ToString(row[global::A.NEGB.A(276)]).Trim();
                // Any of these five statuses always disables the grid through N before returning.
                if (status == global::A.NEGB.A(38730) || status == global::A.NEGB.A(421) || status == global::A.NEGB.A(450) || status == global::A.NEGB.A(389) || status == global::A.NEGB.A(55567))
                {
                    N(grid, false, false);
                    return true;
                }
                // For this status the outcome depends on the matching child row. The method
                // returns true whether or not the grid is disabled, so the caller stops checking
                // either way.
                if (status == global::A.NEGB.A(1368))
                {
                    string childKey = Convert.ToString(row[global::A.NEGB.A(8114)]);
                    // The filter is built by joining the row's key between two fixed fragments. A
                    // key containing filter syntax would change the expression, and Select would
                    // throw, landing in the catch.
                    DataRow[] array = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtReportChildTemp.Select(global::A.NEGB.A(7824) + childKey + global::A.NEGB.A(273));
                    // Only the first match is read. If there is no child row the grid is left as
                    // it is, and it is disabled only when that value is zero or negative.
                    if (array.Length > 0 && Convert.ToDecimal(Convert.ToString(array[0][global::A.NEGB.A(7429)])) <= 0m)
                    {
                        N(grid, false, false);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Errors are logged and treated as "not handled" (false), so a bad row never stops
                // the caller.
                GeneralEvents.Reference.LogError(global::A.NEGB.A(79138), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
                return false;
            }
        }

        private void UpdateReportsWindowState()
        {
            // This only reads IsLoaded and discards it, so the method has no visible effect.
            if (!Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
            {
                bool isLoaded = no.IsLoaded;
            }
        }

        /// <summary>
        /// Returns true only when KYC is already complete. Otherwise the message goes to
        /// subscribers, if any, and the action should be blocked. With no subscriber the block is
        /// silent.
        /// </summary>
        private bool IsKYCCompleted(string message)
        {
            bool result;
            if (!ReqManager.CheckKYC(message, false, null).IsKYCAlreadyCompleted)
            {
                if (this.OnShowKYCMsg != null)
                {
                    this.OnShowKYCMsg(message);
                }
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Refreshes the scrip list of the view model for the current report. A call for any other
        /// report type is ignored. A null or empty scripName rebuilds the whole list; any other
        /// value updates just that scrip. If generalVM is not the view model type for the report,
        /// the call does nothing.
        /// </summary>
        public void UpdateScripList(ReportsName reportType, string scripName = null)
        {
            try
            {
                if (reportType != this.ReportName)
                {
                    return;
                }
                switch (this.ReportName)
                {
                    case ReportsName.OrderBook:
                        NCOrderVM objOrderBook;
                        objOrderBook = generalVM as NCOrderVM;
                        if (objOrderBook == null)
                        {
                            return;
                        }
                        if (string.IsNullOrEmpty(scripName))
                        {
                            // Clearing the list before it is rebuilt means that when no scrip
                            // string can be found, the list stays empty and only the last sort is
                            // re-applied.
                            objOrderBook.Clear();
                            string scripString = BuildScripString(gridOrder, Constants.ReportColumns.Scripcode);
                            if (!string.IsNullOrEmpty(scripString))
                            {
                                objOrderBook.SetScrip(scripString);
                            }
                            else
                            {
                                // SortScrip is a weak reference. The sort is re-applied only while
                                // its target is still alive; otherwise the list is left unsorted.
                                if (objOrderBook.SortScrip.IsAlive)
                                {
                                    objOrderBook.Sort(objOrderBook.SortScrip.Target as SortScrip);
                                }
                            }
                        }
                        else
                        {
                            objOrderBook.UpdateScrip(scripName);
                        }
                        break;
                    case ReportsName.NetPosition:
                        NetPositionVM objNetPosition;
                        objNetPosition = generalVM as NetPositionVM;
                        if (objNetPosition == null)
                        {
                            return;
                        }
                        if (string.IsNullOrEmpty(scripName))
                        {
                            objNetPosition.Clear();
                            // Net position does not rebuild from the grid filter. It restarts the
                            // market watch for the previous scrip window once, then drops that
                            // window so later calls go to the sort branch.
                            if (PreviousScripWindow != null && !string.IsNullOrEmpty(PreviousScripWindow.ScripName))
                            {
                                StartMarketWatch(PreviousScripWindow, Constants.MarketWatchAction.EvtStartMarketWatch);
                                PreviousScripWindow = null;
                            }
                            else
                            {
                                if (objNetPosition.SortScrip.IsAlive)
                                {
                                    objNetPosition.Sort(objNetPosition.SortScrip.Target as SortScrip);
                                }
                            }
                        }
                        else
                        {
                            objNetPosition.UpdateScrip(scripName);
                        }
                        break;
                    case ReportsName.DPSR:
                        DPSRVM objDPSR;
                        objDPSR = generalVM as DPSRVM;
                        if (objDPSR == null)
                        {
                            return;
                        }
                        if (string.IsNullOrEmpty(scripName))
                        {
                            objDPSR.Clear();
                            string scripString = BuildScripString(gridReport, Constants.ReportColumns.Scripcode);
                            if (!string.IsNullOrEmpty(scripString))
                            {
                                objDPSR.SetScrip(scripString);
                            }
                            else
                            {
                                if (objDPSR.SortScrip.IsAlive)
                                {
                                    objDPSR.Sort(objDPSR.SortScrip.Target as SortScrip);
                                }
                            }
                        }
                        else
                        {
                            objDPSR.UpdateScrip(scripName);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateScripList-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Pulls the first run of digits from the part of the grid's filter text that mentions
        /// nameColumn. The filter text is first split on the UNIQUEKEY marker. An empty string is
        /// returned when there is no filter, when no part names the column, or when there is an
        /// error, and callers treat an empty result as "nothing to set".
        /// </summary>
        string BuildScripString(GridControl targetGridControl, string nameColumn)
        {
            string scripString = string.Empty;
            try
            {
                if (targetGridControl.FilterCriteria != null)
                {
                    if (targetGridControl.FilterCriteria.ToString().Contains(nameColumn))
                    {
                        List<string> boScrips = new List<string>();
                        // Splitting with StringSplitOptions.None keeps empty pieces. They are
                        // harmless because only the first piece that contains nameColumn is used.
                        foreach (string scrip in targetGridControl.FilterCriteria.ToString().Split(new string[] { Constants.ReportColumns.UNIQUEKEY }, StringSplitOptions.None))
                        {
                            boScrips.Add(scrip);
                        }
                        string relCompleteOrderValue = boScrips.Where(x => x.Contains(nameColumn)).FirstOrDefault();
                        if (relCompleteOrderValue != null)
                        {
                            System.Text.RegularExpressions.Match relOrderValue = System.Text.RegularExpressions.Regex.Match(
                                relCompleteOrderValue, @"\d+");
                            if (relOrderValue.Success)
                            {
                                scripString = relOrderValue.Groups[1].ToString();
                            }
                        }
                    }
                }
                return scripString;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)BuildScripString-Error in finding column on Grid",
                        ex.Message + "] - [" + ex.StackTrace);
                return scripString;
            }
        }

        /// <summary>
        /// Pushes smart-search terms into the view model of the active report, then reapplies the
        /// grid filter. Order reads five parameters, NetPosition three and DPSR two, so parameter
        /// must hold at least that many entries for the active report or the index throws and is
        /// only logged. Any other report sets nothing but still calls ApplyFilter.
        /// </summary>
        public void FilterFromSmartSearch(bool isModuleSearch, params string[] parameter)
        {
            //SMART - Search
            try
            {
                string date = string.Empty, symbol = string.Empty, token = string.Empty, orderno = string.Empty, phyupi = string.Empty;
                string quantity = string.Empty;
                switch (XJSessionReportName)
                {
                    case ReportsName.Order:
                        // mk may hold a different view model than the selected report expects; the
                        // cast then yields null and the case sets no filter fields.
                        NCOrderVM objOrder = objGeneralVM as NCOrderVM;
                        if (objOrder == null)
                            break;

                        // In module search an empty term becomes gridViewGenericDate, and a symbol
                        // the view model rejects is also replaced by that value. Outside module
                        // search the terms are passed through as given, empty strings included.
                        if (isModuleSearch)
                        {
                            if (parameter[0] == string.Empty) date = gridViewGenericDate; else date = parameter[0];
                            if (parameter[1] == string.Empty) symbol = gridViewGenericDate; else symbol = parameter[1];
                            if (parameter[2] == string.Empty) orderno = gridViewGenericDate; else orderno = parameter[2];
                            if (parameter[3] == string.Empty) phyupi = gridViewGenericDate; else phyupi = parameter[3];
                            if (parameter[4] == string.Empty) quantity = gridViewGenericDate; else quantity = parameter[4];
                            // Validation is skipped when the symbol already holds
                            // gridViewGenericDate, so that value never goes through IsSymbolValid.
                            if (symbol != gridViewGenericDate)
                            {
                                if (!objOrder.IsSymbolValid(symbol))
                                    symbol = gridViewGenericDate;
                            }
                        }
                        else
                        {
                            date = parameter[0];
                            symbol = parameter[1];
                            orderno = parameter[2];
                            phyupi = parameter[3];
                            quantity = parameter[4];
                        }
                        objOrder.Date = date;
                        objOrder.Symbol = symbol;
                        objOrder.OrderNo = orderno;
                        objOrder.PhyorUPI = phyupi;
                        objOrder.QTY = quantity;

                        break;
                    case ReportsName.NetPosition:
                        NetPositionVM objNetPosition = objGeneralVM as NetPositionVM;
                        if (objNetPosition == null)
                            break;
                        if (isModuleSearch)
                        {
                            if (parameter[0] == string.Empty) date = gridViewGenericDate; else date = parameter[0];
                            if (parameter[1] == string.Empty) symbol = gridViewGenericDate; else symbol = parameter[1];
                            if (parameter[2] == string.Empty) token = gridViewGenericDate; else token = parameter[2];
                            if (symbol != gridViewGenericDate)
                            {
                                if (!objNetPosition.IsSymbolValid(symbol))
                                    symbol = gridViewGenericDate;
                            }
                        }
                        else
                        {
                            date = parameter[0];
                            symbol = parameter[1];
                            token = parameter[2];
                        }
                        objNetPosition.Date = date;
                        objNetPosition.Symbol = symbol;
                        objNetPosition.TokenNO = token;
                        break;
                    case ReportsName.DPSR:
                        DPSRVM objDPSR = objGeneralVM as DPSRVM;
                        if (objDPSR == null)
                            break;
                        if (isModuleSearch)
                        {
                            if (parameter[0] == string.Empty) date = gridViewGenericDate; else date = parameter[0];
                            if (parameter[1] == string.Empty) symbol = gridViewGenericDate; else symbol = parameter[1];
                            if (symbol != gridViewGenericDate)
                            {
                                if (!objDPSR.IsSymbolValid(symbol))
                                    symbol = gridViewGenericDate;
                            }
                        }
                        else
                        {
                            date = parameter[0];
                            symbol = parameter[1];
                        }
                        objDPSR.Symbol = symbol;
                        objDPSR.Date = date;
                        break;
                }
                // Runs for every report, including when the cast failed, so the filter is
                // refreshed even if no field changed.
                ApplyFilter();
            }
            catch (Exception ex)
            {
                EventLogger.LogEvent(GeneralEvents.Reference, "CashReportWindow_FilterFromSmartSearch_E001", ex.Message + "\t" + ex.StackTrace);
            }
        }

        private void InitToolTip()
        {
            try
            {
                //-------------Other Report ToolBar-------------------
                cmbTradeBook.Items.Clear();
                // Entries are added in display order, and the returned indexes follow that order.
                // Any code that selects by position depends on this exact sequence, including the
                // conditional pledge entries below.
                int tbSharewise = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBookSharewise));
                int tbNet = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBookNet));
                int tradeBook = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBook));
                int tbDetailed = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBookDetailed));
                //----------------------------Other Report ToolBar----------------------
                if (Pelralix.TradeTiger.Global.Constants.IsNewDpToPledge)
                {
                    // The RMS host never gets the pledge summary or DP summary entries when the
                    // new DP-to-pledge flow is on. Outside RMS, DP summary also requires Fysad
                    // mode.
                    if (UserInfo.UserId != Constants.User.RMS)
                    {
                        int pledgeSummaryNew = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.PledgeSummaryNew));
                        if (Helpers.IsFysadmode())
                        {
                            int dpSummary = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.DpSummary));
                        }
                    }
                }
                else if (Helpers.IsFysadmode())
                {
                    int pledgeSummaryNew = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.PledgeSummaryNew));
                    int dpSummary = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.DpSummary));
                }
                //-------------Other Report ToolBar-------------------
                int holding = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.Holding));
                int marginSold = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.MarginSold));
                int pledgeDepositHistory = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.PledgeDepositHistory));
                int marginSummary = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.MarginSummary));
                int ledger = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.Ledger));
                int collateral = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.Collateral));
            }
            catch (Exception ex)
            {
                // A failure leaves the picker only partly filled, because Clear has already run
                // and items are added one by one. The failure is logged, not rethrown.
                GeneralEvents.Reference.Log("Initializing tool tip failed while configuration of Order Report.", ex.Message + " [Error: " + ex.StackTrace);
            }
        }


        private void LoadClientList()
        {
            try
            {
                // Once the combo has items it is only re-selected, never rebound, so the list is
                // bound once per control.
                if (cmbCustomerList.Items.Count > 0)
                {
                    SetCustomerListIndex();
                    return;
                }

                // ItemsSource may only be set on the combo's own dispatcher thread; calls from
                // other threads are handed to BindClientList there.
                if (cmbCustomerList.Dispatcher.Thread != Thread.CurrentThread)
                {
                    cmbCustomerList.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(BindClientList));
                }
                else
                {
                    // Clearing ItemsSource first forces the combo to rebind even if the same
                    // collection instance is assigned again.
                    cmbCustomerList.ItemsSource = null;
                    cmbCustomerList.ItemsSource = UserInfo.ClientListObserver;
                    cmbCustomerList.DisplayMemberPath = Constants.ClientListDisplayMember;
                    cmbCustomerList.SelectedValuePath = Constants.ClientListValueMember;
                    // With no client chosen yet the first client in the list becomes the default.
                    // An empty ClientListObserver throws here and the exception is only logged.
                    if (UserInfo.SelectedClientInfo == null)
                    {
                        UserInfo.SelectedClientInfo = UserInfo.ClientListObserver[0];
                    }

                    cmbCustomerList.SelectedValue = UserInfo.SelectedClientInfo.CustId;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("LoadClientList", ex.ToString());
            }
        }

        public void SetCustomerListIndex()
        {
            try
            {
                // Selection is only pushed to the combo for admin users with advance order
                // enabled; for everyone else the combo is left as it is.
                if (currentlyLoggedInUserTag == User.AdminUser)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                    {
                        // Same default-to-first rule as LoadClientList; an empty client list
                        // throws and is only logged.
                        if (UserInfo.SelectedClientInfo == null)
                        {
                            UserInfo.SelectedClientInfo = UserInfo.ClientListObserver[0];
                        }

                        cmbCustomerList.SelectedValue = UserInfo.SelectedClientInfo.CustId;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("SetCustomerListIndex", ex.ToString());
            }
        }

        private void ResetTotalSummary()
        {
            try
            {
                // Existing summary items are cleared and the footer hidden before
                // UpdateTotalSummary runs, so no stale totals remain if it adds nothing.
                gridOtherReports.TotalSummary.Clear();
                gridOtherReports.View.ShowTotalSummary = false;
                UpdateTotalSummary();
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " ResetTotalSummary", exp.Message + " " + exp.StackTrace);
            }
        }

        private void SetTotalSummary()
        {
            try
            {
                // Position margin totals live on the um grid, so its row count is checked; every
                // other report checks ui instead.
                if (ReportName == ReportsName.PositionMargin)
                {
                    if (gridEMFDetails.VisibleRowCount == 0)
                    {
                        return;
                    }
                }

                if (gridOtherReports.VisibleRowCount == 0 && ReportName != ReportsName.PositionMargin)
                {
                    return;
                }

                // Totals are only built once the report has finished loading, so partial data is
                // never summed.
                if (ReportWrapper.Reference.GetReportStatus(ReportName) != ReportStatus.Completed)
                {
                    return;
                }

                switch (ReportName)
                {
                    case ReportsName.TradeBook:
                        if (gridOtherReports.ItemsSource == null)
                        {
                            return;
                        }

                        // Trade and order book summaries are added on the grid's dispatcher thread
                        // because this method can be called from other threads.
                        gridOtherReports.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(AddTradeBookSummary));
                        break;

                    case ReportsName.OrderBook:
                        if (gridOtherReports.ItemsSource == null)
                        {
                            return;
                        }

                        gridOtherReports.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(AddOrderBookSummary));
                        break;

                    case ReportsName.Limits:
                        // The footer is shown and cleared even when the limit table is empty, so
                        // an empty report shows a blank footer rather than old totals.
                        gridOtherReports.View.ShowTotalSummary = true;
                        gridOtherReports.TotalSummary.Clear();
                        // Empty source tables get no sum item, leaving the footer empty instead of
                        // showing a total of zero.
                        if (((PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCIntradayLimit).dtIntradayLimitDetails.Rows.Count == 0)
                        {
                            break;
                        }

                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColIntradayLimit).DisplayFormat = Constants.SummarySumFormat;
                        break;

                    case ReportsName.UnSettledPos:
                        gridOtherReports.View.ShowTotalSummary = true;
                        gridOtherReports.TotalSummary.Clear();
                        if (((PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oUnsettledPos).dtUnSettledPos.Rows.Count == 0)
                        {
                            break;
                        }

                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColUnSettledValue).DisplayFormat = Constants.SummarySumFormat;
                        break;

                    // Both net position views share one summary of buy and sell value.
                    case ReportsName.NetPosition:
                    case ReportsName.NetPositionDetail:
                        gridOtherReports.View.ShowTotalSummary = true;
                        gridOtherReports.TotalSummary.Clear();
                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColBuyValue).DisplayFormat = Constants.SummarySumFormat;
                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColSellValue).DisplayFormat = Constants.SummarySumFormat;
                        break;

                    // Position margin uses amount and quantity formats on the um grid and sums
                    // every value, quantity, P and L and margin column.
                    case ReportsName.PositionMargin:
                        gridEMFDetails.View.ShowTotalSummary = true;
                        gridEMFDetails.TotalSummary.Clear();
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColBuyValue).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColSellValue).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColNetValue).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColBuyQty).DisplayFormat = Constants.SummaryQtyFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColSellQty).DisplayFormat = Constants.SummaryQtyFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMtm).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColRealizedPL).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColUnrealizedPL).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMarginRequired).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMarginAvailable).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMarginShortfall).DisplayFormat = Constants.SummaryAmountFormat;
                        break;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " SetTotalSummary", exp.Message + " " + exp.StackTrace);
            }
        }

        public void DisplayReport(string CustID = null)
        {
            try
            {
                // A null or empty id leaves the current client selection unchanged.
                if (!string.IsNullOrEmpty(CustID))
                {
                    SetClientListRowIndex(CustID);
                }

                LogEvents(ReportOptions.ReportVisable);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("DisplayReport", ex.Message + " : " + ex.StackTrace);
            }
        }

        private void SetClientListRowIndex(string CustID)
        {
            try
            {
                // Nothing is selected until the combo has been filled with clients.
                if (cmbCustomerList.Items.Count <= 0)
                {
                    return;
                }

                // If no client matches, FirstOrDefault yields null, IndexOf returns -1, and
                // setting SelectedIndex to -1 clears the selection.
                int selectedClientRowIndex = UserInfo.ClientListObserver.IndexOf(UserInfo.ClientListObserver.FirstOrDefault(client => client.CustId == CustID));
                cmbCustomerList.SelectedIndex = selectedClientRowIndex;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("SetClientListRowIndex", ex.Message + " : " + ex.StackTrace);
            }
        }

        private void CheckReportAction(Constants.eUserAction reportActions)
        {
            try
            {
                UATNewReport UserAction = new UATNewReport();

                // The report enum value is logged as its integer value.
                UserAction.ReportType = Convert.ToInt32(ReportName);

                UserAction.UserAction = reportActions;

                HelperWrap.UserActionLog(UserAction);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog("Pelralix.ART.CashReport, CheckReportAction ", exp.Message + " StackTrace : " + exp.StackTrace);
            }
        }

        /// <summary>
        /// Returns the client picked in the combo only for admin users who pass admin validation
        /// and have advance order enabled; every other case returns null, including on error.
        /// </summary>
        public AdminUserInfo getSelectedAdminUserInfo()
        {
            try
            {
                if (currentlyLoggedInUserTag == User.AdminUser)
                {
                    if (userValidationForAdmin())
                    {
                        if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                        {
                            return cmbCustomerList.SelectedItem as AdminUserInfo;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        public string getSelectedCustid()
        {
            try
            {
                // A client id already held in Constants takes priority over the combo selection.
                string selCuid = Constants.SelectedCustID;
                if (!string.IsNullOrEmpty(selCuid))
                {
                    return selCuid;
                }
                else
                {
                    if (currentlyLoggedInUserTag == User.AdminUser)
                    {
                        if (userValidationForAdmin())
                        {
                            // Admins without advance order enabled, or failing validation, fall
                            // back to the logged-in client's own id; non-admin users get null.
                            if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                            {
                                AdminUserInfo info = cmbCustomerList.SelectedItem as AdminUserInfo;
                                // An empty combo selection yields null rather than falling back to
                                // the logged-in client.
                                if (info == null)
                                {
                                    return null;
                                }

                                return info.CustId;
                            }
                            else
                            {
                                return UserInfo.ClientCustId;
                            }
                        }
                        else
                        {
                            return UserInfo.ClientCustId;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        private string GetSelectedClientName()
        {
            try
            {
                // Follows the same precedence as getSelectedCustid, returning the client name
                // instead of the id.
                string selCuid = Constants.SelectedCustName;
                if (!string.IsNullOrEmpty(selCuid))
                {
                    return selCuid;
                }
                else
                {
                    if (currentlyLoggedInUserTag == User.AdminUser)
                    {
                        if (userValidationForAdmin())
                        {
                            if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                            {
                                AdminUserInfo info = cmbCustomerList.SelectedItem as AdminUserInfo;
                                if (info == null)
                                {
                                    return null;
                                }

                                return info.CustName;
                            }
                            else
                            {
                                return UserInfo.ClientCustName;
                            }
                        }
                        else
                        {
                            return UserInfo.ClientCustName;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        private string GetSelectedClientGroupName()
        {
            try
            {
                // Unlike the id and name lookups, branch users get the logged-in client's group
                // and other non-admin users get the stored group name, not null.
                User loggedInUser = currentlyLoggedInUserTag;
                if (loggedInUser == User.AdminUser)
                {
                    if (userValidationForAdmin())
                    {
                        if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                        {
                            AdminUserInfo info = cmbCustomerList.SelectedItem as AdminUserInfo;
                            return info == null ? null : info.CustGrpName;
                        }
                        else
                        {
                            return UserInfo.ClientCustClientGroup;
                        }
                    }
                    else
                    {
                        return UserInfo.ClientCustClientGroup;
                    }
                }
                else if (loggedInUser == User.BranchUser)
                {
                    return UserInfo.ClientCustClientGroup;
                }
                else
                {
                    return Constants.SelectedClientGroupName;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        private void OnChangeNoteInMarketWatch(string selectedMarketWatch)
        {
            if (nc != null)
            {
                nc(selectedMarketWatch);
            }
        }

        //To Check if Terminal is locked, Show Message
        internal static bool IsTerminalLocked(bool ShowMessage = true)
        {
            // Any exception is treated as locked (returns true), so callers stop rather than act
            // on an unknown lock state.
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    // The lock message is suppressed while a layout is loading, but the call still
                    // reports the terminal as locked.
                    if (ShowMessage && !IsLayoutLoading)
                        GeneralEvents.Reference.IsTerminalLocked(TTModules.ExchangeConnect);

                    return true;
                }
                else
                    return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog("", exp.ToString());
                return true;
            }
        }

        /// <summary>
        /// Returns true when the square-off must not go ahead and false when it may. Any exception,
        /// such as an unparsable price or a missing column, also returns true, so a failure never
        /// lets the action through.
        /// </summary>
        private bool SquareOffShowMessage(DataRow selectedRow, bool IgnoreMessage = false, string ProcessName = "Square off")
        {
            try
            {
                // Trade book rows with a BO product type are always refused, before any price
                // check. With IgnoreMessage set the refusal is silent but still returns true.
                if (ReportName == ReportsName.TradeBook)
                {
                    Exchange exch = XTSWrapper.Exchange(selectedRow[TradeBook.ExchCol].ToString());
                    if (XTSWrapper.ConvertProductType(selectedRow[TradeBook.ProductTypeCol].ToString(), exch, false) == ProductType.BO)
                    {
                        if (IgnoreMessage)
                            return true;

                        MessageBox.Show(Constants.MsgSquareOffNotAllowedForBO, Constants.CaptionTWS, ShowClientMsgSendButton: SetButtonFocus.None);
                        return true;
                    }
                }

                // A row whose price parses to zero is refused; Math.Sign of 0m is 0, so 0.00 and
                // -0 are both caught. The price column depends on the report, trade book or order
                // book.
                if (Math.Sign(ReportName == ReportsName.TradeBook ? Convert.ToDecimal(selectedRow[TradeBook.PriceCol].ToString()) : Convert.ToDecimal(selectedRow[OrderBook.PriceCol].ToString())) == 0)
                {
                    if (!IgnoreMessage)
                        MessageBox.Show(Constants.MsgPriceIsZero + ProcessName + " ", Constants.CaptionTWS, ShowClientMsgSendButton: SetButtonFocus.None);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return true;
            }
        }

        /// <summary>
        /// To restore layout from file and bind to grid
        /// </summary>
        /// <param name="ReportLayout">File Name</param>
        public void RestoreLayout(string ReportLayout)
        {
            try
            {
                // A request for the default Market layout is mapped to the file name built from
                // the Market folder name.
                string view = Constants.DefaultString + ReportsName.Market.ToString() + Constants.LayoutStr;
                if (ReportLayout == view)
                {
                    ReportLayout = Constants.DefaultString + FoldersPath.GetFolderName(ReportsName.Market) + Constants.LayoutStr;
                }

                StringBuilder sbLayOutFilePath = new StringBuilder(GeneralMethod.ApplicationData()).Append(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ReportLayoutPath).Append(ReportLayout);
                // A missing layout file is skipped quietly and the grid keeps its current layout.
                if (File.Exists(sbLayOutFilePath.ToString()))
                    gridOtherReports.RestoreLayoutFromXml(sbLayOutFilePath.ToString());
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " RestoreLayout", exp.Message + " : " + exp.StackTrace);
            }
        }

        /// <summary>
        /// Clears the order grid
        /// </summary>
        private void RefreshTotalSumarry()
        {
            grdPending.ItemsSource = null;
            ApplySyncAndLazyScrolling(false);
        }

        /// <summary>
        /// Selects the first row for branch users, otherwise clears the selection
        /// </summary>
        private void KeepEMFSelected()
        {
            // Branch users keep the first row selected and focused; an empty grid leaves the
            // selection as it is.
            if (UserInfo.CRMid == Constants.User.Branch)
            {
                if (grdPending.VisibleRowCount > 0)
                {
                    gvPending.SelectGridRow(0);
                    gvPending.FocusedRowHandle = 0;
                }
            }
            else
            {
                ClearEMF();
            }
        }

        private void PINOrder(IExecute ValidPin, string BankAccount, List<EMFDetail> EMFBranchDetails)
        {
            string[] user;
            try
            {
                foreach (EMFDetail item in EMFBranchDetails)
                {
                    try
                    {
                        // Holdings whose EMF value is zero are skipped and raise no request; they
                        // still get the 25 ms pause in finally.
                        if (((EMFDetail)item).EMF == 0)
                        {
                            continue;
                        }
                        else
                        {
                            // When the PIN object is not a DPtoMargin, the method returns at once
                            // and no holding in the list gets a transfer.
                            DPtoMargin emfwindow1 = ValidPin as DPtoMargin;
                            if (emfwindow1 == null)
                                return;
                            else
                            {
                                string UserName = Utils.GetString(((EMFDetail)item).ClientCode);
                                string EMFBranchNo = Utils.GetString(((EMFDetail)item).EMF);
                                string MaturityDate = Utils.GetString(((EMFDetail)item).StlDate);
                                // The message order is client code, EMF value, then settlement
                                // date.
                                user = new string[3] { UserName, EMFBranchNo, MaturityDate };
                                emfwindow1.UserID = BankAccount;
                                emfwindow1.Message = user;
                                // A new SaveOrVerify handler is added on each pass and none is
                                // removed, so later transfers on the same window call it once for
                                // each holding sent before.
                                emfwindow1.OnTransfer += new DPtoMargin.OnTransferHandler(SaveOrVerify);
                                if (ValidPin != null)
                                {
                                    ValidPin.Execute();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(52865), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                    }
                    finally
                    {
                        // The finally block pauses 25 ms after every holding, so a list of 40
                        // holdings adds about one second of blocking on the calling thread.
                        Thread.Sleep(25);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(88973), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
            }
        }

        private void TransferOrder(IExecute ValidPin, string BankAccount, List<EMFToDPDetail> EMFBranchDetails)
        {
            string[] user;
            try
            {
                foreach (EMFToDPDetail item in EMFBranchDetails)
                {
                    try
                    {
                        // When the PIN object is not a MargintoDP, the method returns at once and
                        // no holding in the list gets a transfer.
                        MargintoDP emfwindow = ValidPin as MargintoDP;
                        if (emfwindow == null)
                            return;
                        else
                        {
                            string UserName = Utils.GetString(((EMFToDPDetail)item).CltCode);
                            string EMFBranchNo = Utils.GetString(((EMFToDPDetail)item).EMF);
                            string MaturityDate = Utils.GetString(((EMFToDPDetail)item).Date);
                            user = new string[3] { UserName, EMFBranchNo, MaturityDate };
                            // The window is reused for every holding, so UserID and Message must
                            // be set before Execute reads them for this item.
                            emfwindow.UserID = BankAccount;
                            emfwindow.Message = user;
                            // A new SaveOrVerify handler is added on each pass and none is
                            // removed, so a window reused across N holdings raises SaveOrVerify N
                            // times when it next fires.
                            emfwindow.OnTransfer += new MargintoDP.OnTransferHandler(SaveOrVerify);
                            if (ValidPin != null)
                            {
                                ValidPin.Execute();
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(52865), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                    }
                    finally
                    {
                        Thread.Sleep(25);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(89046), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Resets the selection of every row and marks the matching straddle orders as selected
        /// </summary>
        private void CheckAll(GridControl grid)
        {
            bool IsAllChecked;
            for (int i = 0; i < grid.VisibleRowCount; i++)
            {
                try
                {
                    // The isSelecting flag stays true for SelectItem and SetCellValue, so handlers
                    // can tell these are programmatic changes. It is reset after the try block, so
                    // an exception cannot leave it set.
                    isSelecting = true;
                    grid.SelectItem(i);
                    // Every visible row is selected and its flag column is cleared before the
                    // straddle check below.
                    grid.SetCellValue(i, Utils.GetSafeString(7963), false);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(58233), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                }
                isSelecting = false;

                // A null status also passes this test, but only rows whose status matches exactly
                // are changed below.
                if (grid.GetCellValue(i, Utils.GetSafeString(7894)) == null || Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(7894))) == Utils.GetSafeString(218))
                {
                    IsAllChecked = Utils.IsStraddleOrder(Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(276))), Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(7915))));

                    if (IsAllChecked == true)
                    {
                        if (Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(7894))) == Utils.GetSafeString(218))
                        {
                            try
                            {
                                // The isProcessing flag stays true for the unselect and the row
                                // edit, so handlers can ignore these changes. It is reset after
                                // the catch block.
                                isProcessing = true;
                                grid.UnselectItem(i);
                                string orderID = Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(8114)));
                                // The filter is built from the order ID between two fixed strings.
                                // Only the first matching row is flagged, and nothing happens when
                                // there is no match.
                                DataRow[] Rows = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Select(string.Concat(Utils.GetSafeString(225), orderID, Utils.GetSafeString(273)));
                                if (Rows.Length > 0)
                                {
                                    // BeginEdit and EndEdit wrap the change, so bound views get
                                    // one update for the row.
                                    Rows[0].BeginEdit();

                                    Rows[0][Utils.GetSafeString(7963)] = true;

                                    Rows[0].EndEdit();
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(58288), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                            }
                            isProcessing = false;
                        }
                    }
                }
            }
        }

        // Function for Editing Row
        public void RowChangeEditing(DataRow dtr, string mtfCategory, OrderGroup orderGroup)
        {
            // Runs synchronously on the UI thread because the grid is read and changed throughout;
            // the caller blocks until the whole pass finishes.
            Dispatcher.Invoke(new Action(() =>
            {
                // A group row's change (componentCode1 equal to Constants.RecordCount) collapses
                // every such group row and stops here, leaving the status handling below to detail
                // rows.
                if (Convert.ToString(dtr[@"componentCode1"]) == Constants.RecordCount)
                {
                    for (var i = 0; i < OrderReportGrid.VisibleRowCount; i++)
                    {
                        try
                        {
                            if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                            {
                                if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")) == Constants.RecordCount)
                                {
                                    // The selection flag is read before collapsing so it can be
                                    // written back once the row has closed.
                                    var text = Convert.ToString(OrderReportGrid.GetCellValue(i, @"isSelect"));
                                    // IsRowDeleting is held true only around the collapse, so the
                                    // grid's collapse handling can tell this programmatic collapse
                                    // apart.
                                    IsRowDeleting = true;
                                    if (OrderReportGrid.IsMasterRowExpanded(i))
                                        OrderReportGrid.CollapseMasterRow(i);
                                    IsRowDeleting = false;
                                    // Only an empty or "False" flag is forced to false; a row
                                    // already marked true keeps its mark after the collapse.
                                    if (string.IsNullOrEmpty(text) || text == "False")
                                        OrderReportGrid.SetCellValue(i, @"isSelect", false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // One failing row is logged and skipped so the remaining rows are
                            // still processed.
                            DisplayErrorLogs.LogErrors(GeneralEvents.Reference, @"CashReportWindow - RefreshMarginData - 8", ex.Message + @" | " + ex.StackTrace);
                        }
                        finally
                        {
                            // Resets the flag even when the collapse throws, so a failure cannot
                            // leave it stuck true.
                            IsRowDeleting = false;
                        }
                    }

                    // Reset Summary
                    CountSummary();
                    return;
                }

                // Read from the changed DataRow before the grid loop, which may change the grid's
                // isSelect cells.
                var isNewColumn = ConvertDataType.ToBoolean(dtr[@"isSelect"]);
                // Enum.Parse throws when strReqStatus is null or not a ReqStatus name; there is no
                // try here, so the whole update stops.
                var repStatus = (ReqStatus) Enum.Parse(typeof (ReqStatus), Convert.ToString(dtr[@"strReqStatus"]));
                // Stays -1 when no group row matches mtfCategory, and every status branch below
                // then leaves the grid untouched.
                var currRowIndex = -1;

                for (var i = 0; i < OrderReportGrid.VisibleRowCount; i++)
                {
                    try
                    {
                        // The matching group row is found by scripDecName1 or scripCode1; if
                        // several match, the last one wins.
                        if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                            if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")).Equals(Constants.RecordCount))
                                if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"scripDecName1")).Equals(mtfCategory))
                                {
                                    currRowIndex = i;
                                    // Skips the collapse below so the target row keeps its
                                    // expanded state until the status branches decide.
                                    continue;
                                }

                        if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                            if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")).Equals(Constants.RecordCount))
                                if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"scripCode1")).Equals(mtfCategory))
                                {
                                    currRowIndex = i;
                                    continue;
                                }

                        // Every other group row is collapsed, so at most the target row stays open
                        // after this loop.
                        if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                        {
                            if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")) == Constants.RecordCount)
                            {
                                var text = Convert.ToString(OrderReportGrid.GetCellValue(i, @"isSelect"));
                                IsRowDeleting = true;
                                if (OrderReportGrid.IsMasterRowExpanded(i))
                                    OrderReportGrid.CollapseMasterRow(i);
                                IsRowDeleting = false;
                                if (string.IsNullOrEmpty(text) || text == "False")
                                    OrderReportGrid.SetCellValue(i, @"isSelect", false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        DisplayErrorLogs.LogErrors(GeneralEvents.Reference, @"CashReportWindow - RowChangeEditing", ex.Message + @" | " + ex.StackTrace);
                    }
                    finally
                    {
                        IsRowDeleting = false;
                    }
                }

                if (repStatus == ReqStatus.Releasing && currRowIndex > -1)
                {
                    if (Datalogic.GetInstance().GetUserConfig() == Constants.User.Test)
                        OrderReportView.FocusedRowHandle = currRowIndex;

                    // An already selected and expanded row only needs its totals refreshed.
                    if (isNewColumn)
                    {
                        if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        {
                            CountSummary();
                            return;
                        }
                    }

                    var boardLotRate = Convert.ToString(OrderReportGrid.GetCellValue(currRowIndex, @"boardLotRate"));
                    var insreferenceid = Convert.ToString(OrderReportGrid.GetCellValue(currRowIndex, @"insreferenceid"));
                    // The row is expanded only when it has a nonzero boardLotRate, a nonzero
                    // insreferenceid and is a group row; otherwise it falls through to the
                    // collapse below.
                    if (!(string.IsNullOrEmpty(boardLotRate) || boardLotRate == @"0.0000"))
                        if (!(string.IsNullOrEmpty(insreferenceid) || insreferenceid == @"0"))
                            if (Convert.ToString(OrderReportGrid.GetCellValue(currRowIndex, @"componentCode1")).Equals(Constants.RecordCount))
                            {
                                // IsCellEditing marks the expand as programmatic in the same way
                                // IsRowDeleting marks collapses.
                                IsCellEditing = true;
                                OrderReportGrid.ExpandMasterRow(currRowIndex);
                                IsCellEditing = false;
                                if (!isNewColumn)
                                {
                                    // Detached and deleted rows are skipped because they cannot be
                                    // edited.
                                    if (dtr.RowState == DataRowState.Added || dtr.RowState == DataRowState.Modified || dtr.RowState == DataRowState.Unchanged)
                                    {
                                        dtr.BeginEdit();
                                        dtr[@"isSelect"] = true;
                                        dtr.EndEdit();
                                    }
                                }
                                OrderReportGrid.RefreshData();
                                // Returns so the Released and Rejected blocks are not evaluated
                                // for this call.
                                return;
                            }

                    IsRowDeleting = true;
                    if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        OrderReportGrid.CollapseMasterRow(currRowIndex);
                    IsRowDeleting = false;
                    if (isNewColumn)
                    {
                        if (dtr.RowState == DataRowState.Added || dtr.RowState == DataRowState.Modified || dtr.RowState == DataRowState.Unchanged)
                        {
                            dtr.BeginEdit();
                            dtr[@"isSelect"] = false;
                            dtr.EndEdit();
                        }
                    }
                    OrderReportGrid.RefreshData();
                }

                // The margin update runs even when no matching row was found.
                if (repStatus == ReqStatus.Released)
                {
                    if (currRowIndex > -1)
                    {
                        if (isNewColumn)
                        {
                            if (!OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                            {
                                IsCellEditing = true;
                                OrderReportGrid.ExpandMasterRow(currRowIndex);
                                IsCellEditing = false;
                            }
                        }
                        else
                        {
                            IsRowDeleting = true;
                            if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                                OrderReportGrid.CollapseMasterRow(currRowIndex);
                            IsRowDeleting = false;
                        }
                    }

                    if (orderGroup == OrderGroup.Equity)
                    {
                        if (Datalogic.GetInstance().GetUserConfig() == Constants.User.Test)
                        {
                            UpdateMargin(OrderReportView, diffAvailMargin);
                            if (AvailableMarginView != null)
                                AvailableMarginView.FocusedRowHandle = Convert.ToInt32(AvailableMarginView.FocusedRowHandle);

                            // Cleared after being applied so the same margin difference is not
                            // added a second time.
                            diffAvailMargin = 0;
                        }
                    }
                }

                // For a selected Rejected row, an expanded row gets only a summary refresh and a
                // collapsed one is expanded; an unselected row is collapsed.
                if (repStatus == ReqStatus.Rejected && currRowIndex > -1)
                {
                    if (isNewColumn)
                    {
                        if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        {
                            CountSummary();
                            return;
                        }
                        IsCellEditing = true;
                        OrderReportGrid.ExpandMasterRow(currRowIndex);
                        IsCellEditing = false;
                        return;
                    }

                    IsRowDeleting = true;
                    if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        OrderReportGrid.CollapseMasterRow(currRowIndex);
                    IsRowDeleting = false;
                }
            }));
        }

        /// <summary>
        /// Sets visibility, sort order and grouping of the report grid's columns for the chosen
        /// report type. SortIndex and GroupIndex follow the order of the steps inside each case,
        /// starting at 0. A column that is not in the grid is skipped, and the next column still
        /// takes the next fixed index, so the indexes can have gaps.
        /// </summary>
        private void ApplyColumnOnReport(ReportOptions reportOption)
        {
            try
            {
                // This runs before the switch so that the per-report settings below replace
                // whatever it sets.
                EnableDisableColunOnReport();

                switch (reportOption)
                {
                    case ReportOptions.AllOrders_Detailed:
                        this.rj.Visibility = Visibility.Collapsed;
                        // Fixed widths and column filtering are turned off for every column before
                        // grouping is applied.
                        this.gridEMFDetails.Columns.ToList().ForEach(column => { column.FixedWidth = false; });
                        this.gridEMFDetails.Columns.ToList().ForEach(column => { column.AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False; });
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).SortIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).GroupIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).SortIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).GroupIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).SortIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).GroupIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name).SortIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name).GroupIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name).SortIndex = 4;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name).GroupIndex = 4;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeReason.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeReason.Name).SortIndex = 5;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeReason.Name).GroupIndex = 5;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeReason.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).SortIndex = 6;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).GroupIndex = 6;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).Visible = true;
                        }
                        // This call has no null check, unlike the grouping steps above. If the
                        // grid lacks this column, it throws, and the error is logged by the catch
                        // below after the grouping has already been applied.
                        this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).Visible = false;
                        break;
                    case ReportOptions.AllOrders_Record:
                        this.rj.Visibility = Visibility.Collapsed;
                        this.gridEMFDetails.Columns.ToList().ForEach(column => { column.FixedWidth = false; });
                        this.gridEMFDetails.Columns.ToList().ForEach(column => { column.AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False; });
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).SortIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).GroupIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).SortIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).GroupIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).SortIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).GroupIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name).SortIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name).GroupIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldings.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name).SortIndex = 4;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name).GroupIndex = 4;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeLender.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeLender.Name).SortIndex = 5;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeLender.Name).GroupIndex = 5;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colPledgeLender.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).SortIndex = 6;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).GroupIndex = 6;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).Visible = true;
                        }
                        this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).Visible = false;
                        break;
                    // Here the uo column is the first group level, ahead of the nine levels below
                    // it, and rj is shown. The earlier two cases hide both.
                    case ReportOptions.AllOrders_Detailed_WithoutCompanyName:
                        this.rj.Visibility = Visibility.Visible;
                        this.gridEMFDetails.Columns.ToList().ForEach(column => { column.FixedWidth = false; });
                        this.gridEMFDetails.Columns.ToList().ForEach(column => { column.AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False; });
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).SortIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).GroupIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).Visible = true;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                            // The "CompanyName" templates are only assigned when the uo column
                            // exists. If "CompanyName" is not a field in the grid, this throws,
                            // because the lookup result is used without a check.
                            this.gridEMFDetails.Columns.GetColumnByFieldName("CompanyName").GroupValueTemplate = this.gridEMFDetails.TryFindResource("CompanyGroupValueTemplate") as DataTemplate;
                            this.gridEMFDetails.Columns.GetColumnByFieldName("CompanyName").CellTemplate = this.gridEMFDetails.TryFindResource("CompanyCellTemplate") as DataTemplate;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).SortIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).GroupIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).SortIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).GroupIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDateTime.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).SortIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).GroupIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colTransactionID.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colISIN.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colISIN.Name).SortIndex = 4;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colISIN.Name).GroupIndex = 4;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colISIN.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name).SortIndex = 5;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name).GroupIndex = 5;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colAllotmentMode.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colQuantity.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colQuantity.Name).SortIndex = 6;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colQuantity.Name).GroupIndex = 6;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colQuantity.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name).SortIndex = 7;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name).GroupIndex = 7;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colSecurityStatus.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colMarginCustomerCode.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colMarginCustomerCode.Name).SortIndex = 8;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colMarginCustomerCode.Name).GroupIndex = 8;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colMarginCustomerCode.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).SortIndex = 9;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).GroupIndex = 9;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colHoldingValue.Name).Visible = true;
                        }
                        break;
                    // This case leaves rj, FixedWidth and filtering as they were. It only sets
                    // grouping on four columns.
                    case ReportOptions.NotAllowedOrder:
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).SortIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).GroupIndex = 0;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).Visible = true;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colDPID.Name).AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                            this.gridEMFDetails.Columns.GetColumnByFieldName("CompanyName").GroupValueTemplate = this.gridEMFDetails.TryFindResource("CompanyGroupValueTemplate") as DataTemplate;
                            this.gridEMFDetails.Columns.GetColumnByFieldName("CompanyName").CellTemplate = this.gridEMFDetails.TryFindResource("CompanyCellTemplate") as DataTemplate;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).SortIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).GroupIndex = 1;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colImEmEmf.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra1.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra1.Name).SortIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra1.Name).GroupIndex = 2;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra1.Name).Visible = true;
                        }
                        if (this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra2.Name) != null)
                        {
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra2.Name).SortIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra2.Name).GroupIndex = 3;
                            this.gridEMFDetails.Columns.GetColumnByFieldName(this.colEmfExtra2.Name).Visible = true;
                        }
                        break;
                    // Any other report type keeps the column layout left by
                    // EnableDisableColunOnReport.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeEvent(GeneralEvents.Reference, (this.Reference() + "ApplyColumnOnReport"), ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when the connection check passes. A non-empty heartbeat message that
        /// differs from the unique flag means no connection. The flag itself means the
        /// report-service heartbeat messages must also be empty. Any exception is logged and yields
        /// false, so the action is blocked.
        /// </summary>
        private bool ValidateInternetConnection()
        {
            try
            {
                // An empty or null result is treated as connected, and the method returns true
                // without looking at the report-service messages.
                string msgInternet = NCConnection.Instance.IsHeartBeat(objGeneralVM as NCOrderVM);
                if (!string.IsNullOrEmpty(msgInternet))
                {
                    if (msgInternet != Constants.UniqueFlagToCheckInternetStatus)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(Constants.NoInternetMsg, Constants.appName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                        return false;
                    }
                    else
                    {
                        // Both constants are checked in order, and the first non-empty one shows
                        // the no-internet box and stops. Only when both are empty does the method
                        // return true.
                        string[] reportServicesMandatoryResults = new string[] {Constants.BOHeartBeatMsg, Constants.ServerHeartBeatMsg};
                        foreach (string msgReportServices in reportServicesMandatoryResults)
                        {
                            if (!string.IsNullOrEmpty(msgReportServices))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(Constants.NoInternetMsg, Constants.appName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return false;
                            }
                        }
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, this, e.ToString());
            }
            return false;
        }

        /// <summary>
        /// With selection true, this raises Limit and logs CashOrderLimit. With selection false, it
        /// raises BasketFile and logs BasketOrderLimit. The event is raised before the user action
        /// is recorded.
        /// </summary>
        private void StatusBeforeExecCommand(bool selection = true)
        {
            try
            {
                OnLimitMouseUp?.Invoke(selection ? ReportsName.Limit : ReportsName.BasketFile, null);
                OnUserActionPerformed(selection ? Constants.eUserAction.CashOrderLimit : Constants.eUserAction.BasketOrderLimit);
            }
            catch (Exception ex)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.StatusBeforeExecCommand]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Single-row variant. It does nothing unless the header is a Sell. The row is copied into
        /// UpdateItemData as a dictionary, and both the pop-up and error callbacks route to
        /// OnErrorPopUpWindow.
        /// </summary>
        private void AttachContactPerson(DataRowView drv,IExecute selectedHeader,ProductType prdType,ReportOptions rptOption)
        {
            try
            {
                var selectedViewReg = selectedHeader as Sell;

                if ( selectedViewReg == null )
                    return;
                selectedViewReg.RptOptions = rptOption;
                selectedViewReg.oReportName = prdType;
                selectedViewReg.UpdateItemData = drv.ToDictionary();

                selectedViewReg.OnPopUpOrder = OnErrorPopUpWindow;
                selectedViewReg.OnErrorOrder =OnErrorPopUpWindow;
            }
            catch (Exception ex)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.AttachContactPerson]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Bulk variant. It converts the single-order option into its bulk form before handing the
        /// rows to the Sell header. Any option other than the two "All" options is treated as a
        /// plain modify or cancel.
        /// </summary>
        private void AttachContactPerson(List<DataRow> drv,IExecute selectedHeader,ProductType prdType,ReportOptions rptOption)
        {
            try
            {
                var selectedViewReg = selectedHeader as Sell;

                if ( selectedViewReg == null )
                    return;
                switch ( rptOption )
                {
                    case ReportOptions.ModifyAllOrder:
                    case ReportOptions.CancelAllOrder:
                        // ModifyAllOrder becomes BulkModifyAll, and CancelAllOrder becomes
                        // BulkCancelAll.
                        selectedViewReg.RptOptions = rptOption == ReportOptions.ModifyAllOrder ? ReportOptions.BulkModifyAll : ReportOptions.BulkCancelAll;
                        break;
                    case ReportOptions.ModifyOrder:
                    case ReportOptions.CancelOrder:
                    default:
                        // Because of the default branch, every unlisted option that is not
                        // ModifyOrder maps to BulkCancel, not BulkModify.
                        selectedViewReg.RptOptions = rptOption == ReportOptions.ModifyOrder ? ReportOptions.BulkModify : ReportOptions.BulkCancel;
                        break;
                }

                selectedViewReg.oReportName = prdType;
                selectedViewReg.UpdateBulkData = drv;

                // Successful bulk items go through OnPopUpWindow, which opens the order pop-up.
                // Errors go through OnErrorPopUpWindow.
                selectedViewReg.AddToBulkOrder = OnPopUpWindow;
                selectedViewReg.OnErrorOrder = OnErrorPopUpWindow;
            }
            catch (Exception ex)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.AttachContactPerson]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Finds the first child row for the given number whose status is still open: New,
        /// Received, Sent or ExchangeSuccess. It returns null when none is found, when the lookup
        /// throws, or when a TradeConfirmed row is met first.
        /// </summary>
        private static DataRow FetchActiveRow(string nBuyorderno)
        {
            DataRow drrow = null;
            try
            {
                // Single quotes are doubled so the value stays a literal inside the
                // DataTable.Select filter. For example, O'1 becomes 'O''1'. A null number is
                // treated as an empty string.
                foreach (DataRow drow in ((Pelralix.TradeTiger.ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtReportChild.Select(Constants.eQty+ " = '" + (nBuyorderno ?? string.Empty).Replace("'", "''") + "'"))
                {
                    var iStatus = Constants.GetOrderStatusCode(drow[Constants.orderCurrentStatus].ToString());
                    // Scanning stops at the first TradeConfirmed row. Open rows that come after it
                    // in Select order are never returned.
                    if ( iStatus == OrderCurrentStatus.TradeConfirmed )
                        break;
                    if ( iStatus == OrderCurrentStatus.New
                            || iStatus == OrderCurrentStatus.Received
                            || iStatus == OrderCurrentStatus.Sent
                            || iStatus == OrderCurrentStatus.ExchangeSuccess
                       )
                    {
                        drrow = drow;
                        break;
                    }
                }
            }
            catch ( Exception e )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CreateReport.FormatOrderDataForReport]", e.GetType() + Constants.exMessage + e.Message);
            }
            return drrow;
        }

        /// <summary>
        /// Puts the filters for the current report type back to their defaults and clears the grid
        /// sources, so stale rows are not shown under reset filters.
        /// </summary>
        public void ResetFilterList()
        {
            try
            {
                switch (GetReportType(this))
                {
                    case ReportsName.SingleOrderCash:

                        var concVM = objGeneralVM as NCOrderVM;
                        if ( concVM != null )
                        {
                            concVM.ExchStrValue = Constants.ALL;
                            concVM.ProductTypeValue = Constants.ALL;
                            concVM.ScripStrValue = Constants.ALL;
                            concVM.OrderQtyValue = Constants.ALL;

                            // The client code is restored only when a helper exists, its branch
                            // code is valid, and a branch is selected. Otherwise the current
                            // client code is kept.
                            if ( concVM.ClientHelper != null )
                                if ( concVM.ClientHelper.IsValidBranchCode )
                                    if ( concVM.ClientHelper.selectedBranchCode != null )
                                        concVM.ClientCode = concVM.ClientHelper.selectedBranchCode as SortScrip;
                        }

                        grdPending.ItemsSource = null;


                        // The secondary grids are cleared only when oe is checked, which matches
                        // ReArrangeColumn, where they are only touched in that state.
                        var isAllHideShowOrderSelected = chkOrderGroup.IsChecked;
                        if ( isAllHideShowOrderSelected.GetValueOrDefault() )
                        {
                            grdExecuted.ItemsSource = null;
                            grdOthers.ItemsSource = null;
                        }
                        break;
                    case ReportsName.NetPosition:

                        var npVM = objGeneralVM as NetPositionVM;
                        if ( npVM != null )
                        {
                            // Index 0 of each list is used as the default entry, so these lists
                            // must be non-empty. An empty list throws and is logged, and the grid
                            // is then left uncleared.
                            npVM.AllBuySell = npVM.lstBuySell[0];
                            npVM.ProductType = npVM.lstProductType[0];
                            if ( npVM.ClientHelper != null )
                                if ( npVM.ClientHelper.IsValidBranchCode )
                                    npVM.ClientCode = npVM.ClientHelper.selectedBranchCode as SortScrip;
                        }

                        gridOtherReports.ItemsSource = null;
                        break;
                    case ReportsName.DPHoldings:

                        var dpVM = objGeneralVM as DPSRVM;
                        if ( dpVM != null )
                        {
                            dpVM.AllExch = dpVM.lstExch[0];

                            if ( dpVM.ClientHelper != null )
                                if ( dpVM.ClientHelper.IsValidBranchCode )
                                    if ( dpVM.ClientHelper.selectedBranchCode != null )
                                        dpVM.ClientCode = dpVM.ClientHelper.selectedBranchCode as SortScrip;
                        }

                        gridOtherReports.ItemsSource = null;

                        break;
                    default:
                        gridOtherReports.ItemsSource = null;
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.ResetFilterList]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Item1 true means the call failed. The message is shown and focus goes back to the grid
        /// row. Otherwise the order is passed on for modify or cancel with no invoke source.
        /// </summary>
        private void OnErrorPopUpWindow(Tuple<bool, string, IOrder> tuple)
        {
            bool isExceptionerror = tuple.Item1;
            string strMsg = tuple.Item2;
            IOrder iOrder = tuple.Item3;
            if ( isExceptionerror )
            {
               CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(strMsg, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                SetFocusedOrderAfterPopingPopUp();
            }
            else
            {
                OnModifyCancelOrder?.Invoke(iOrder, OrderInvoke.None);
            }
        }

        /// <summary>
        /// After a message box, focus is restored to every grid that currently has a Grid bound.
        /// The single cash report has three such grids, and the other reports share one.
        /// </summary>
        private void SetFocusedOrderAfterPopingPopUp()
        {
            try
            {
                if ( GetReportType(this) == ReportsName.SingleOrderCash )
                {
                    if ( gvPending.Grid != null )
                        gvPending.SetFocusedRow();
                    if ( gvExecuted.Grid != null )
                        gvExecuted.SetFocusedRow();
                    if ( gvOthers.Grid != null )
                        gvOthers.SetFocusedRow();
                }
                else
                    if ( gvOtherReports.Grid != null )
                        gvOtherReports.SetFocusedRow();
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.SetFocusedOrderAfterPopingPopUp]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        public void SetFocusedOrderGrid()
        {
            try
            {
                gvPending.SetFocusedRow();
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.SetFocusedOrderGrid]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Same split as OnErrorPopUpWindow, but a success opens the order pop-up. CD orders open
        /// as Currency, and every other product opens as CD_OrderSM.
        /// </summary>
        private void OnPopUpWindow(Tuple<bool, string, IOrder> tuple)
        {
            try
            {
                bool isExceptionerror = tuple.Item1;
                string strMsg = tuple.Item2;
                IOrder iOrder = tuple.Item3;
                if ( isExceptionerror )
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(strMsg, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    SetFocusedOrderAfterPopingPopUp();
                }
                else
                {
                    OnPopUpOrder?.Invoke(iOrder, iOrder.nProdCode == ProductType.CD ? OrderInvoke.Currency : OrderInvoke.CD_OrderSM);
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.OnPopUpWindow]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// For ChildOrders, a true or null check state hides the children. The flag nj is raised
        /// around the cell write, and the row is collapsed. A false state shows the children only
        /// when Norent is "1". The flag nk is raised, DynamicRep is set true, and the row is
        /// expanded. Otherwise an open row is collapsed. The flags are always cleared in finally,
        /// even on failure.
        /// </summary>
        private void CheckBoxCheckedChange(ReportOptions rptOption, bool? isChecked, TableView tview)
        {
            try
            {
                GridControl gc = (GridControl) tview.DataControl;
                switch ( rptOption )
                {
                    case ReportOptions.ChildOrders:
                        if ( isChecked != false )
                        {
                            try
                            {
                                nj = true;
                                gc.SetCellValue(tview.FocusedRowHandle, "DynamicRep", false);
                                if ( gc.IsMasterRowExpanded(tview.FocusedRowHandle, null) )
                                    gc.CollapseMasterRow(tview.FocusedRowHandle, null);
                            }
                            catch ( Exception ex )
                            {
                                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.CheckBoxCheckedChange]", ex.GetType() + Constants.exMessage + ex.Message);
                            }
                            finally
                            {
                                nj = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                // GetCellValue on an empty focused row returns null, so ToString
                                // throws. The inner catch logs it and nk stays false.
                                if ( gc.GetCellValue(tview.FocusedRowHandle, "Norent").ToString() == "1" )
                                {
                                    nk = true;
                                    gc.SetCellValue(tview.FocusedRowHandle, "DynamicRep", true);
                                    if ( !gc.IsMasterRowExpanded(tview.FocusedRowHandle, null) )
                                        gc.ExpandMasterRow(tview.FocusedRowHandle, null);
                                }
                                else if ( gc.IsMasterRowExpanded(tview.FocusedRowHandle, null) )
                                {
                                    gc.CollapseMasterRow(tview.FocusedRowHandle, null);
                                }
                            }
                            catch ( Exception ex )
                            {
                                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.CheckBoxCheckedChange]", ex.GetType() + Constants.exMessage + ex.Message);
                            }
                            finally
                            {
                                nk = false;
                            }
                        }

                        break;

                    case ReportOptions.BulkOrderModification:
                    case ReportOptions.BulkOrderCancellation:
                        // A null check state turns bulk selection off.
                        EnableBulkSelection(isChecked.GetValueOrDefault());
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.CheckBoxCheckedChange]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Only the single cash, net position and DP holdings reports reset the timer and
        /// outstanding count. The cash order view-model clear is queued on the dispatcher rather
        /// than run inline.
        /// </summary>
        public void ClearReports()
        {
            try
            {
                if ( GetReportType(this) == ReportsName.SingleOrderCash || GetReportType(this) == ReportsName.NetPosition || GetReportType(this) == ReportsName.DPHoldings )
                {
                    objGeneralVM.TimerTemp = TimeSpan.Zero;
                    objGeneralVM.OutstandingOrd = 0;
                    if ( GetReportType(this) == ReportsName.SingleOrderCash )
                    {
                        var concVm = objGeneralVM as NCOrderVM;
                        // If mk is not an NCOrderVM, concVm is null, and the queued action throws
                        // later on the dispatcher, outside this try block.
                        Dispatcher.BeginInvoke(new Action(() => concVm.ClearReport()));
                    }
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.ClearReports]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// The three report types listed all call the same method. Every other type does nothing.
        /// </summary>
        public void UpdateMsgConfirmation()
        {
            try
            {
                switch ( GetReportType(this) )
                {
                    case ReportsName.DPHoldings:
                        UpdateConfirmationMessage();
                        break;
                    case ReportsName.NetPosition:
                        UpdateConfirmationMessage();
                        break;
                    case ReportsName.SingleOrderCash:
                        UpdateConfirmationMessage();
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.UpdateMsgConfirmation]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Pins the action columns to the left and blocks sorting on them. Columns missing from a
        /// grid are skipped.
        /// </summary>
        private void DisableSort(GridControl grid)
        {
            try
            {
                if ( grid.Columns["Open"] != null )
                {
                    grid.Columns["Open"].Fixed = FixedStyle.Left;
                    grid.Columns["Open"].AllowSorting = DefaultBoolean.False;
                }
                if ( grid.Columns["ReverseOrder"] != null )
                {
                    grid.Columns["ReverseOrder"].Fixed = FixedStyle.Left;
                    grid.Columns["ReverseOrder"].AllowSorting = DefaultBoolean.False;
                }
                if ( grid.Columns["WaitvsOrderPlaced"] != null )
                {
                    grid.Columns["WaitvsOrderPlaced"].Fixed = FixedStyle.Left;
                    grid.Columns["WaitvsOrderPlaced"].AllowSorting = DefaultBoolean.False;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.DisableSort]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        private void ReArrangeColumn()
        {
            try
            {
                switch ( GetReportType(this) )
                {
                    case ReportsName.SingleOrderCash:
                        DisableSort(grdPending);
                        var isAllHideShowOrderSelected = chkOrderGroup.IsChecked;
                        if ( isAllHideShowOrderSelected.GetValueOrDefault() )
                        {
                            DisableSort(grdExecuted);
                            DisableSort(grdOthers);
                        }
                        break;
                    case ReportsName.NetPosition:
                        if ( gridOtherReports.Columns["Open"] != null )
                        {
                            gridOtherReports.Columns["Open"].Fixed = FixedStyle.Left;
                            gridOtherReports.Columns["Open"].AllowSorting = DefaultBoolean.False;
                        }
                        if ( gridOtherReports.Columns["RsDeliveryAlertSqOffDetail"] != null )
                        {
                            gridOtherReports.Columns["RsDeliveryAlertSqOffDetail"].Fixed = FixedStyle.Left;
                            gridOtherReports.Columns["RsDeliveryAlertSqOffDetail"].AllowSorting = DefaultBoolean.False;
                        }
                        break;
                    case ReportsName.DPHoldings:
                    case ReportsName.MultipleOrderCash:
                    case ReportsName.CFSingleOrder:

                        if ( gridOtherReports.Columns["Open"] != null )
                        {
                            gridOtherReports.Columns["Open"].Fixed = FixedStyle.Left;
                            gridOtherReports.Columns["Open"].AllowSorting = DefaultBoolean.False;
                        }
                        if ( gridOtherReports.Columns["ReverseOrder"] != null )
                        {
                            gridOtherReports.Columns["ReverseOrder"].Fixed = FixedStyle.Left;
                            // The reverse order column is also fixed at 120 units wide for these
                            // report types.
                            gridOtherReports.Columns["ReverseOrder"].Width = new GridColumnWidth(120);
                            gridOtherReports.Columns["ReverseOrder"].AllowSorting = DefaultBoolean.False;
                        }
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.ReArrangeColumn]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Applies a market-watch selection as the report filter and runs the search. For the
        /// single cash report, dynamic reporting is switched on first if the global setting is off.
        /// A null scrip code means all scrips. Other report types ignore the call.
        /// </summary>
        public void DisplayReportFromMktwatchMenu(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                switch ( GetReportType(this) )
                {
                    case ReportsName.SingleOrderCash:
                        if ( !Global.UserSettings.GetInstance().DynamicRep )
                            this._CheckDynamicRepOnViewStateChanged(ReportOptions.DynamicReport);
                        var concVM = objGeneralVM as NCOrderVM;
                        if ( concVM != null )
                        {
                            concVM.ExchStrValue = orderInfo.ExchangeCode;
                            concVM.ScripStrValue = Constants.eScripName;
                            if ( orderInfo.ScripCode != null )
                            {
                                concVM.InstrumentTypeValue = orderInfo.ScripCode;
                                concVM.ScripCodeStr = orderInfo.ScripCode;
                            }
                            else
                                concVM.ScripCodeStr = Constants.ALL;
                            ShowDetailsAfterSearch();
                        }
                        break;
                    case ReportsName.NetPosition:
                        var npVM = objGeneralVM as NetPositionVM;
                        if ( npVM != null )
                        {
                            if ( orderInfo.ScripCode != null )
                            {
                                npVM.InstrumentTypeValue = orderInfo.ScripCode;
                                npVM.AllScrip = orderInfo.ScripCode;
                            }
                            else
                                npVM.AllScrip = Constants.ALL;
                            ShowDetailsAfterSearch();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.DisplayReportFromMktwatchMenu]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        private void ApplyPermission(bool programmaticLoad = false)
        {
            try
            {
                // dcl(false) returning true stops the whole method, and no grid gets filled.
                if (this.dcl(false))
                {
                    return;
                }

                ReportsName reportType = this.SelectedReport;

                switch (reportType)
                {
                    case ReportsName.Trading:

                        this.F(false);

                        break;

                    case ReportsName.Ledger:
                    case ReportsName.MarginLedger:

                        gridOtherReports.Columns.Clear();

                        // For a programmatic load, a Copy() of the selected item is bound, so the
                        // grid works on its own table rather than the shared cached one.
                        // User-driven loads bind the shared item directly.
                        gridOtherReports.FillGridWithEntity(programmaticLoad ? ReportRequest.GetReferences().GetSelectedItem(this.SelectedReport).Copy() : ReportRequest.GetReferences().GetSelectedItem(this.SelectedReport));

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.RunningLedger:
                    case ReportsName.Security:
                    case ReportsName.MarginPosition:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().GetSelectedItem(this.SelectedReport));

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.ShareObligation:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().shareOblig.lstShareObligation);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.CashObligationDate:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().cashOblig.lstObligation);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.SRDetails:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().srDetail.lstSRDetail);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.DPDetails:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().dpDetail.LstDPDetail);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.DPReceivable:

                        // The DPReceivable and DpToPledge reports use the um grid, not ui.
                        gridEMFDetails.Columns.Clear();

                        gridEMFDetails.FillGridWithEntity(RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail);

                        gridEMFDetails.FillSummaryFooter();

                        this.BB();

                        // All rows start checked, and the select-all flag is set first to match
                        // them.
                        this.IsAllChecked = true;

                        foreach (EMFDetail obj in RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail)
                        {
                            obj.IsChecked = true;
                        }

                        break;

                    case ReportsName.DpToPledge:

                        // Unlike the other cases, um's columns are not cleared here. The columns
                        // from an earlier fill stay until FillGridWithEntity rebuilds them.
                        gridEMFDetails.FillGridWithEntity(RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail);

                        gridEMFDetails.FillSummaryFooter();

                        this.IsAllChecked = true;

                        foreach (EMFToDPDetail obj2 in RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail)
                        {
                            obj2.IsChecked = true;
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.ProgramFaultedInvalidOperation), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        private void SetGridView()
        {
            try
            {
                if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
                {
                    nn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    nn.Visibility = Visibility.Visible;
                }

                if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                {
                    np.Visibility = Visibility.Visible;
                }
                else
                {
                    np.Visibility = Visibility.Collapsed;
                }

                if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                {
                    if (Global.UserSettings.GetInstance().DynamicRep)
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDynamic);
                    }
                    else
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDefault);
                    }
                }
                else if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice)
                {
                    if (Settings.GetReferences().IsDynCashRptEnablePB == true)
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDynamic);
                    }
                    else
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDefault);
                    }
                }
                else
                {
                    nr.Content = Strings.Get(Labels.ReportButtonDefault);
                }

                // Every report-specific panel is collapsed first. Each case below then shows only
                // its own panels, so nothing carries over from the previously selected report.
                rn.Visibility = Visibility.Collapsed;
                ns.Visibility = Visibility.Collapsed;
                qg.Visibility = Visibility.Collapsed;
                of.Visibility = Visibility.Collapsed;
                qo.Visibility = Visibility.Collapsed;
                oo.Visibility = Visibility.Collapsed;
                qt.Visibility = Visibility.Collapsed;
                rd.Visibility = Visibility.Collapsed;
                rl.Visibility = Visibility.Collapsed;
                rt.Visibility = Visibility.Collapsed;
                grdPending.Visibility = Visibility.Collapsed;
                gridOtherReports.Visibility = Visibility.Collapsed;
                grdExecuted.Visibility = Visibility.Collapsed;
                grdOthers.Visibility = Visibility.Collapsed;
                qw.Visibility = Visibility.Collapsed;
                qc.Visibility = Visibility.Collapsed;
                oz.Visibility = Visibility.Collapsed;
                rg.Visibility = Visibility.Collapsed;
                rh.Visibility = Visibility.Collapsed;
                ri.Visibility = Visibility.Collapsed;
                pe.Visibility = Visibility.Collapsed;
                pj.Visibility = Visibility.Collapsed;
                py.Visibility = Visibility.Collapsed;

                // The total summary is turned back on here because MarginPosition switches it off.
                // Without this line, the reports loaded after it would lose their totals.
                gridOtherReports.View.ShowTotalSummary = true;

                pv.Visibility = Visibility.Collapsed;
                rp.Visibility = Visibility.Collapsed;
                op.Visibility = Visibility.Collapsed;
                oa.Visibility = Visibility.Collapsed;
                rr.Visibility = Visibility.Collapsed;
                gridEMFDetails.Visibility = Visibility.Collapsed;
                pr.Visibility = Visibility.Collapsed;
                pn.Visibility = Visibility.Collapsed;
                rj.Visibility = Visibility.Collapsed;

                this.ZB();

                rw.Visibility = Visibility.Collapsed;

                this.VB();

                // The checkbox column and multi-row selection are off by default. Only Ledger and
                // MarginLedger turn them back on below.
                gvOtherReports.ShowCheckBoxSelectorColumn = false;

                gridOtherReports.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.None;

                // This unhooks the Ledger-only summary handler before the switch. Ledger then
                // hooks it again with +=. Because -= runs on every reset, repeated Ledger loads
                // keep only one subscription and never sum twice.
                gridOtherReports.CustomSummary -= new DevExpress.Data.CustomSummaryEventHandler(gridOtherReports_CustomSummary);

                gvOtherReports.Visibility = Visibility.Collapsed;
                ro.Visibility = Visibility.Collapsed;

                switch (this.SelectedReport)
                {
                    case ReportsName.Trading:

                        rw.Visibility = Visibility.Visible;
                        ns.Visibility = Visibility.Visible;
                        qg.Visibility = Visibility.Visible;
                        grdPending.Visibility = Visibility.Visible;
                        grdExecuted.Visibility = Visibility.Visible;
                        grdOthers.Visibility = Visibility.Visible;
                        rp.Visibility = Visibility.Visible;

                        if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                        {
                            nw.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            nw.Visibility = Visibility.Collapsed;
                        }

                        if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice && LogInDetail.GetAdvanceOrderCount() > 0)
                        {
                            oa.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            oa.Visibility = Visibility.Collapsed;
                        }

                        if (chkOrderGroup.IsChecked == true)
                        {
                            this.UB();
                        }

                        break;

                    case ReportsName.Ledger:

                        of.Visibility = Visibility.Visible;
                        qo.Visibility = Visibility.Visible;
                        rd.Visibility = Visibility.Visible;
                        ri.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;
                        rp.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;
                        gvOtherReports.ShowCheckBoxSelectorColumn = true;

                        gridOtherReports.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.MultipleRow;

                        gridOtherReports.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(gridOtherReports_CustomSummary);

                        gvOtherReports.Visibility = Visibility.Visible;

                        break;

                    case ReportsName.MarginLedger:

                        oo.Visibility = Visibility.Visible;
                        qt.Visibility = Visibility.Visible;

                        // The new-ledger setting swaps rd for the qx, qy, ot and ou group. Both
                        // branches set all five controls, so switching the setting and reloading
                        // leaves no stale state.
                        if (LogInDetail.IsNewLedgerEnabled())
                        {
                            rd.Visibility = Visibility.Collapsed;
                            qx.Visibility = Visibility.Visible;
                            qy.Visibility = Visibility.Visible;
                            ot.Visibility = Visibility.Visible;
                            ou.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            rd.Visibility = Visibility.Visible;
                            qx.Visibility = Visibility.Collapsed;
                            qy.Visibility = Visibility.Collapsed;
                            ot.Visibility = Visibility.Collapsed;
                            ou.Visibility = Visibility.Collapsed;
                        }

                        rl.Visibility = Visibility.Visible;
                        rg.Visibility = Visibility.Visible;
                        rh.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;
                        rp.Visibility = Visibility.Visible;

                        // op shows for BackOffice only when advance orders are disabled, and it
                        // always shows for Dealer. No branch collapses it here; the reset above
                        // does that.
                        if ((LogInDetail.GetLoginUserType() == Constants.User.BackOffice && !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) || LogInDetail.GetLoginUserType() == Constants.User.Dealer)
                        {
                            op.Visibility = Visibility.Visible;
                        }

                        if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                        {
                            qw.Visibility = Visibility.Visible;
                        }

                        gvOtherReports.ShowFixedTotalSummary = true;
                        gvOtherReports.ShowCheckBoxSelectorColumn = true;

                        gridOtherReports.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.MultipleRow;

                        break;

                    case ReportsName.Security:

                        py.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;

                    case ReportsName.MarginPosition:

                        oz.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;
                        rn.Visibility = Visibility.Visible;
                        rd.Visibility = Visibility.Collapsed;

                        gvOtherReports.ShowFixedTotalSummary = false;

                        gridOtherReports.View.ShowTotalSummary = false;

                        if (LogInDetail.GetLoginUserType() == Constants.User.Remisier && Constants.IsShowSellCreditMsg)
                        {
                            ro.Visibility = Visibility.Visible;
                        }

                        break;

                    case ReportsName.DPDetails:

                        pj.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;

                    case ReportsName.DPReceivable:

                        // For a Remisier with the new DP-to-pledge flow, DPReceivable shows none
                        // of its panels. They stay collapsed from the reset.
                        if (LogInDetail.GetLoginUserType() != Constants.User.Remisier || !Constants.IsNewDpToPledge)
                        {
                            pn.Visibility = Visibility.Visible;

                            gvEMFDetails.ShowFixedTotalSummary = true;

                            rj.Visibility = Visibility.Visible;
                            gridEMFDetails.Visibility = Visibility.Visible;
                            pr.Visibility = Visibility.Visible;

                            // Only the first checked option among PayIn, PayOut and All is
                            // applied. If none is checked, D is not called.
                            if (ps.IsChecked == true)
                            {
                                this.D(ReportOptions.PayIn);
                            }
                            else if (pt.IsChecked == true)
                            {
                                this.D(ReportOptions.PayOut);
                            }
                            else if (pu.IsChecked == true)
                            {
                                this.D(ReportOptions.All);
                            }

                            rt.Visibility = Visibility.Visible;

                            ru.Text = Strings.Get(Labels.AmountPayableReceivable);

                            // This overrides the Dynamic/Default caption chosen above, so
                            // DPReceivable always shows the default button text.
                            nr.Content = Strings.Get(Labels.ReportButtonDefault);
                        }
                        break;

                    case ReportsName.DpToPledge:

                        pj.Visibility = Visibility.Visible;
                        pn.Visibility = Visibility.Collapsed;

                        gvEMFDetails.ShowFixedTotalSummary = false;

                        rj.Visibility = Visibility.Visible;
                        gridEMFDetails.Visibility = Visibility.Visible;
                        pr.Visibility = Visibility.Collapsed;

                        this.D(ReportOptions.DpToPledge);

                        rt.Visibility = Visibility.Visible;

                        ru.Text = Strings.Get(Labels.TotalReceivable);

                        this.O();

                        break;

                    case ReportsName.ShareObligation:

                        gridOtherReports.Visibility = Visibility.Visible;
                        pe.Visibility = Visibility.Visible;
                        pf.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = false;

                        break;

                    case ReportsName.CashObligationDate:

                        pe.Visibility = Visibility.Visible;
                        pf.Visibility = Visibility.Collapsed;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = false;

                        break;

                    case ReportsName.RunningLedger:

                        qc.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;

                    case ReportsName.SRDetails:

                        pv.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.FetchFailedUnsuccessful), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        private void LoadReportView()
        {
            try
            {
                // mx stays true for the whole view rebuild and is cleared in finally even when
                // something throws. Handlers that check it can tell a programmatic change from a
                // user one.
                this.mx = true;

                this.SetGridView();

                this.D();

                // BackOffice users get Z() when advance orders are enabled. Otherwise the combo
                // goes back to its first item.
                if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled == true)
                    {
                        this.Z();
                    }
                    else
                    {
                        this.ResetComboBox();
                    }
                }

                if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                {
                    // Remisier users get the default option applied for every report except
                    // DPReceivable. DPReceivable picks its option from the PayIn/PayOut/All radios
                    // in SetGridView.
                    if (this.SelectedReport != ReportsName.DPReceivable)
                    {
                        this.C(ReportOptions.Default);
                    }
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.FetchFailedUnsuccessful), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
            finally
            {
                this.mx = false;
            }
        }

        public void Initialize(ReportsName report)
        {
            try
            {
                // Permissions are applied against the report that was selected before this call,
                // since SelectedReport is assigned only afterwards.
                this.ApplyPermission();

                this.ni = this.SelectedReport = report;

                // When the combo already holds a different report, the selection-changed handler
                // is called directly with synthesized event args and a null sender. The combo's
                // SelectedItem is not changed in that branch.
                if (no.SelectedItem != null && !no.SelectedItem.ToString().Equals(report.ToNString()))
                {
                    List<string> newItems = new List<string>();

                    newItems.Add(this.ni.ToNString());

                    SelectionChangedEventArgs e = new SelectionChangedEventArgs(Selector.SelectedEvent, new List<string>(), newItems);

                    cmbCashReportName_SelectionChanged((object)null, e);
                }
                else
                {
                    // When nothing is selected, or the same report is already shown, only
                    // SelectedItem is set. Any load then comes from the combo's own
                    // SelectionChanged event, which does not fire when the value is the same as
                    // before.
                    no.SelectedItem = report.ToNString();
                }

            }
            catch (Exception ex)
            {
                General.LogException(GeneralEvents.Reference, Strings.Get(Labels.FetchFailedUnsuccessful), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        private void ResetComboBox()
        {
            try
            {
                // With an empty combo, setting SelectedIndex is skipped, so the current selection
                // is left untouched.
                if (cmbCustomerList.Items.Count > 0)
                {
                    cmbCustomerList.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.NotApplicable), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        private void ScrollGridsToTop()
        {
            try
            {
                if (this.ReportName == ReportsName.TradeList)
                {
                    // Trade list grids are scrolled to the top. The two extra grids are scrolled
                    // only while that option is checked; calling .Value on an unset check box
                    // would throw.
                    this.C(this.gvPending, 0.0);
                    if (this.chkOrderGroup.IsChecked.Value)
                    {
                        this.C(this.gvExecuted, 0.0);
                        this.C(this.gvOthers, 0.0);
                    }
                }
                else
                {
                    this.C(this.gvOtherReports, 0.0);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("OnOutstandingRowHandleChanged.ScrollToRowHandle", exception.Message + " " + exception.StackTrace);
            }
        }

        private void ReloadReport()
        {
            try
            {
                // The IsNullOrWhiteSpace test already covers null; the separate null check adds
                // nothing.
                if (this.mo != null && !string.IsNullOrWhiteSpace(this.mo))
                {
                    // Delivery slip reports use a separate grid from the other reports, so the
                    // matching grid is passed.
                    if ((this.ReportName == ReportsName.EDIS2Details) || (this.ReportName == ReportsName.EDISDetails))
                    {
                        this.N(this.gridEMFDetails, false);
                    }
                    else
                    {
                        this.N(this.gridOtherReports, false);
                    }
                    this.Y();
                    this.J(this.dcc());
                    this.RB();
                    this.CB();
                    this.BB();
                }
                else
                {
                    this.E();
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("ShowConfirmationMessageEDISDetails", exception.Message + " " + exception.StackTrace);
            }
        }

        public void RefreshOrderGrid(OrderGroup orderGroup = OrderGroup.All)
        {
            try
            {
                switch (this.ReportName)
                {
                    case ReportsName.TradeList:
                    {
                        // Only client logins reset the trade list rows. For NetPosition,
                        // ResetTradeListRows does nothing because it only acts on TradeList.
                        if (LoginDetails.GetLoginUserType() == Constants.User.Client)
                        {
                            this.ResetTradeListRows();
                        }
                        break;
                    }
                    case ReportsName.NetPosition:
                    {
                        if (LoginDetails.GetLoginUserType() == Constants.User.Client)
                        {
                            this.ResetTradeListRows();
                        }
                        break;
                    }
                    case ReportsName.CPnLSummary:
                        break;

                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("RefreshOrderGrid", exception.Message + " " + exception.StackTrace);
            }
        }

        private void ResetTradeListRows()
        {
            try
            {
                TableView tableView = null;
                if (this.ReportName == ReportsName.TradeList)
                {
                    tableView = this.gvPending;
                }
                if (tableView != null)
                {
                    // Pending cell edits are committed before moving, so they are kept rather than
                    // lost when the focus jumps to row 0.
                    if (AppConstants.GetInstance().isRptActive == true)
                    {
                        tableView.CommitEditing();
                    }
                    tableView.TopRowIndex = 0;
                    tableView.FocusedRowHandle = 0;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("UpdateTradeList.IsNewOrderAvailable", exception.Message + " " + exception.StackTrace);
            }
        }

        public void ExpandDefaultRows()
        {
            try
            {
                this.ExpandRows(this.grdPending);
                // The two extra grids are expanded only while the option is checked, matching
                // ScrollGridsToTop.
                if (this.chkOrderGroup.IsChecked.Value)
                {
                    this.ExpandRows(this.grdExecuted);
                    this.ExpandRows(this.grdOthers);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("ExpandRows", exception.Message + " " + exception.StackTrace);
            }
        }

        public void ExpandRows(GridControl grid)
        {
            try
            {
                bool isExpanded = false;
                // Expansion is queued on the grid's dispatcher so it runs after the grid has laid
                // out its rows. isExpanded is captured by the lambda, and a value set by ref is
                // not read here.
                grid.Dispatcher.BeginInvoke(new Action(() => this.ExpandGroupRows(grid, ref isExpanded)));
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("ExpandRows", exception.Message + " " + exception.StackTrace);
            }
        }
    }
}
