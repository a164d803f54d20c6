/*
 * Partial class members for FNOReportWindow that relay report actions to the window's events,
 * confirm order actions through CustomMessageBox, and adjust the current report's grid columns,
 * scrip filter and customer selection. Every event is checked for a subscriber before it is
 * raised, so nothing happens when none is attached. Most methods wrap their work in a try/catch
 * that passes the message and stack trace to GeneralEvents.Reference.EventOccured instead of
 * rethrowing. The active report comes from GetCurrForm, and the switches here act only on FNO,
 * TODAYTRADES and UL, leaving other report names untouched. Report state lives in xHostObject,
 * which is cast to NFOrderVM or TurnOverVM as each branch needs.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Printing;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.TS.Commodity;
    using Pelralix.TradeTiger.TS.Equity;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    
    /// <summary>
    /// Interaction logic for FNOReportWindow.xaml
    /// </summary>
    public partial class FNOReportWindow : UserControl
    {
        #region EventHandlers

         /// <summary>
        /// The add in port folio.
        /// </summary>
        /// <param name="unitIds">
        /// The unit ids.
        /// </param>
        private void AddInPortFolio(List<MarketWatchItem> unitIds)
        {
            // Forwards the items to OnAddInPortFolioGreeksWatch; an exception thrown by a
            // subscriber is caught and logged with the method name as the first tab-separated
            // field, so it never reaches the caller.
            try
            {
                if (OnAddInPortFolioGreeksWatch != null)
                {
                    this.OnAddInPortFolioGreeksWatch(unitIds);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured(this, String.Format("{0}\t{1}\t{2}", "AddInPortFolio", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// The fno reports process.
        /// </summary>
        /// <param name="order">
        /// The order.
        /// </param>
        private void OnReportsProcessing(string message, IOrder order, OrderInvoke invoke)
        {
            try
            {
                // The dialog offers OK and Cancel with the first button focused, so pressing Enter
                // right away takes the proceed path.
                CustomMessageBox.MessageBoxResult dialog = CustomMessageBox.Show(message, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
                // The test excludes only No and Cancel, so OK and any other result the dialog can
                // return lead to the order pop-up.
                if (dialog != CustomMessageBox.MessageBoxResult.No && dialog != CustomMessageBox.MessageBoxResult.Cancel)
                {
                    if (this.OnPopUpOrder != null)
                    {
                        this.OnPopUpOrder(order, invoke);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// List overload of the confirmation: after the same OK/Cancel prompt it sends all the
        /// orders on through OnProcessAllOrder, always as OrderType.SquareoffAll, while the
        /// caller's invoke value is passed through unchanged.
        /// </summary>
        private void OnReportsProcessing(string message, List<IOrder> order, OrderInvoke invoke)
        {
            try
            {
                CustomMessageBox.MessageBoxResult dialog = CustomMessageBox.Show(message, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
                if (dialog != CustomMessageBox.MessageBoxResult.No && dialog != CustomMessageBox.MessageBoxResult.Cancel)
                {
                    if (OnProcessAllOrder != null)
                    {
                       this.OnProcessAllOrder(order, OrderType.SquareoffAll, invoke);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }
        
        /// <summary>
        /// The process template.
        /// </summary>
        /// <param name="unit">
        /// The unit.
        /// </param>
        /// <param name="invoke">
        /// The invoke.
        /// </param>
        private void ProcessTemplate(List<IOrder> unit, OrderType type, OrderInvoke invoke)
        {
            // Unlike most members here there is no try/catch, so an exception from an
            // OnProcessAllOrder subscriber propagates to the caller; the caller's type is passed
            // through, unlike the fixed SquareoffAll in the list confirmation.
            if (this.OnProcessAllOrder != null)
            {
                this.OnProcessAllOrder(unit, type, invoke);
            }
        }

        /// <summary>
        /// The on action.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void OnAction(Tuple<bool, string, IOrder> result)
        {
            // Item1 picks the branch: true shows Item2 as a warning and refocuses through
            // OnDataSourceChanged, while false ignores the message and reopens Item3 through
            // OnPopUpOrder with OrderInvoke.atEngine.
            bool flag = result.Item1;
            string message = result.Item2;
            IOrder order = result.Item3;
            if (flag)
            {
                // The OK-only dialog offers no choice, so its result is not inspected and the
                // refocus below always follows it.
                CustomMessageBox.MessageBoxResult dr = CustomMessageBox.Show(message, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
                this.OnDataSourceChanged();
            }
            else
            {
                if (OnPopUpOrder != null)
                {
                    this.OnPopUpOrder(order, OrderInvoke.atEngine);
                }
            }
        }

        /// <summary>
        /// The on data source changed.
        /// </summary>
        private void OnDataSourceChanged()
        {
            try
            {
                // Focus is attempted only when lf already has a DataControl; SetFocusedOrderGrid
                // below calls Focus without this check.
                if (this.lf.DataControl != null)
                {
                    this.lf.Focus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// The set focused order grid.
        /// </summary>
        public void SetFocusedOrderGrid()
        {
            try
            {
                this.lf.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// No try/catch here, so an exception from an OnPriceAlert subscriber reaches the caller.
        /// </summary>
        private void PriceAlert(MarketWatchItem _objNSECashVM)
        {
            if (OnPriceAlert != null)
            {
                this.OnPriceAlert(_objNSECashVM);
            }
        }

        #endregion

         /// <summary>
        /// The report command.
        /// </summary>
        /// <param name="Report">
        /// The report.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void ReportsCommand(ReportsName Report, DataRow args)
        {
            try
            {
                // Passes the report name and its source row to OnDetailsReport; subscriber
                // exceptions are logged under "FNOReportWindow".
                if (this.OnDetailsReport != null)
                {
                    this.OnDetailsReport(Report, args);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        private bool IsDataAvailableOnExport()
        {
            // The warning and the false result are produced when GCFNOOrderGS.ItemsSource is
            // non-null; a null ItemsSource returns true without any prompt.
            if (this.GCFNOOrderGS.ItemsSource != null)
            {
                CustomMessageBox.MessageBoxResult ret = CustomMessageBox.Show("No data for export!", "Pelralix Trader", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The clear reports.
        /// </summary>
        public void ClearReports()
        {
            try
            {
                // GetCurrForm is called again for every comparison, so each test reads the current
                // report at that moment rather than one saved value.
                if (GetCurrForm() == ReportsName.FNO ||
                    GetCurrForm() == ReportsName.TODAYTRADES ||
                    GetCurrForm() == ReportsName.UL)
                {
                    // For all three reports the host's sync interval is set to TimeSpan.Zero and
                    // its report length to 0 before any rows are removed.
                    this.xHostObject.SyncInterval = TimeSpan.Zero;
                    this.xHostObject.ReportsLength = 0;

                    if (GetCurrForm() == ReportsName.FNO)
                    {
                        NFOrderVM objCellProperties = this.xHostObject as NFOrderVM;

                        // The table clear is queued on the control's Dispatcher at Normal
                        // priority, so it runs later on the UI thread and ClearReports returns
                        // before the rows are gone; the returned DispatcherOperation is not
                        // awaited.
                        DispatcherOperation dishUpdate = this.Dispatcher.BeginInvoke(
                            new Action(() =>
                            {
                                // The lambda captures the cast result from the enclosing branch,
                                // so it clears the table that belonged to xHostObject when
                                // ClearReports ran.
                                objCellProperties.GetDataTable().Clear();
                            }), DispatcherPriority.Normal);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        public void ClearAllRptGridControls()
        {
        }

        /// <summary>
        /// Fills the message confirmation of the current report.
        /// </summary>
        public void UpdateMsgConfirmation()
        {
            try
            {
                // Only FNO and TODAYTRADES refill the confirmation; UL and any other report fall
                // through the switch without action.
                switch (this.GetCurrForm())
                {
                    case ReportsName.FNO:
                    case ReportsName.TODAYTRADES:
                        FillMsgConfirmation();
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }
        
        private void DisableExportFiles()
        {
            try
            {
                // Each report pins a different set of columns on a different grid: FNO goes to the
                // overload for GCFNOOrderGS, while TODAYTRADES and UL change GCFNOGS directly.
                switch (this.GetCurrForm())
                {
                    case ReportsName.FNO:
                        this.DisableExportFiles(this.GCFNOOrderGS);
                        break;

                    case ReportsName.TODAYTRADES:
                        // TODAYTRADES pins the columns at indexes 0 and 12692 to the left and
                        // turns off their column filtering.
                        if (this.GCFNOGS.Columns[0] != null)
                        {
                            this.GCFNOGS.Columns[0].Fixed = FixedStyle.Left;
                            this.GCFNOGS.Columns[0].AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                        }

                        if (this.GCFNOGS.Columns[12692] != null)
                        {
                            this.GCFNOGS.Columns[12692].Fixed = FixedStyle.Left;
                            this.GCFNOGS.Columns[12692].AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                        }

                        break;

                    // UL pins nine columns to the left but leaves their filtering, moving and
                    // printing settings as they are.
                    case ReportsName.UL:
                        if (this.GCFNOGS.Columns[0] != null)
                        {
                            this.GCFNOGS.Columns[0].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[2004] != null)
                        {
                            this.GCFNOGS.Columns[2004].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[15004] != null)
                        {
                            this.GCFNOGS.Columns[15004].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[15025] != null)
                        {
                            this.GCFNOGS.Columns[15025].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[15042] != null)
                        {
                            this.GCFNOGS.Columns[15042].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[15069] != null)
                        {
                            this.GCFNOGS.Columns[15069].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[15094] != null)
                        {
                            this.GCFNOGS.Columns[15094].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[4272] != null)
                        {
                            this.GCFNOGS.Columns[4272].Fixed = FixedStyle.Left;
                        }

                        if (this.GCFNOGS.Columns[15109] != null)
                        {
                            this.GCFNOGS.Columns[15109].Fixed = FixedStyle.Left;
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        private void DisableExportFiles(GridControl gridControl)
        {
            try
            {
                // Column 0 gets the most restrictions: pinned left, no filtering, no moving by the
                // user and no printing, so it is left out of printed output.
                if (gridControl.Columns[0] != null)
                {
                    gridControl.Columns[0].Fixed = FixedStyle.Left;
                    gridControl.Columns[0].AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                    gridControl.Columns[0].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                    gridControl.Columns[0].AllowPrinting = false;
                }

                // The three further columns are only pinned left and unfiltered. An exception from
                // any column stops the remaining ones, because one catch covers them all.
                if (gridControl.Columns[12692] != null)
                {
                    gridControl.Columns[12692].Fixed = FixedStyle.Left;
                    gridControl.Columns[12692].AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                }

                if (gridControl.Columns[299] != null)
                {
                    gridControl.Columns[299].Fixed = FixedStyle.Left;
                    gridControl.Columns[299].AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                }

                if (gridControl.Columns[7369] != null)
                {
                    gridControl.Columns[7369].Fixed = FixedStyle.Left;
                    gridControl.Columns[7369].AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        public void DisplayReportFromMktwatchMenu(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                switch (this.GetCurrForm())
                {
                    // With DynamicRep off, the position report is displayed first so the filter
                    // below applies to freshly shown data.
                    case ReportsName.FNO:

                        if (!Global.UserSettings.GetInstance().DynamicRep)
                        {
                            this.DisplayReport(ReportOptions.Position);
                        }

                        NFOrderVM fnoRptData = this.xHostObject as NFOrderVM;
                        if (fnoRptData != null)
                        {
                            // The FNO view always switches to the menu's customer and to the "FUT"
                            // option type, whatever was selected before.
                            fnoRptData.CustID = orderInfo.CustomerID;
                            fnoRptData.OptType = "FUT";

                            if (orderInfo.TradingSymbol != null)
                            {
                                // Only the text before the first space becomes the scrip filter,
                                // for example "ABC XYZ" gives "ABC"; a symbol with no space is
                                // used whole.
                                string scripName = orderInfo.TradingSymbol.Split(new[] { ' ' })[0];
                                fnoRptData.SelectedScripName = scripName;
                                fnoRptData.SortRptScripName = scripName;
                            }
                            else
                            {
                                // With no trading symbol the sort filter becomes "ALL", but
                                // SelectedScripName keeps its earlier value.
                                fnoRptData.SortRptScripName = "ALL";
                            }

                            this.ApplyScripFilter();
                        }

                        break;

                    case ReportsName.TODAYTRADES:
                        // The customer is selected in ku only when it is already one of its items
                        // and the order carries a non-empty Symbol; otherwise the current
                        // selection stays.
                        if (this.ku.Items.IndexOf(orderInfo.CustomerID) >= 0)
                        {
                            if (!string.IsNullOrEmpty(orderInfo.Symbol))
                            {
                                this.ku.SelectedItem = orderInfo.CustomerID;
                            }
                        }

                        // Unlike the FNO branch, the turnover view's customer ID is not set here;
                        // only the scrip filter is updated before ApplyScripFilter.
                        TurnOverVM turnOverRptData = this.xHostObject as TurnOverVM;
                        if (turnOverRptData != null)
                        {

                            if (orderInfo.TradingSymbol != null)
                            {
                                string scripName = orderInfo.TradingSymbol.Split(new[] { ' ' })[0];
                                turnOverRptData.SelectedScripName = scripName;
                                turnOverRptData.SortRptScripName = scripName;
                            }
                            else
                            {
                                turnOverRptData.SortRptScripName = "ALL";
                            }

                            this.ApplyScripFilter();
                        }

                        break;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// The set customer list index.
        /// </summary>
        public void SetCustomerListIndex()
        {
            try
            {
                // Runs only for the admin user with advanced orders enabled; for everyone else the
                // admin combo box is left alone.
                if (Global.UserInfo.UserId == Constants.User.Admin)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                    {
                        if (UserInfo.SelectedClient == null)
                        {
                            // When no client is selected yet, the first entry of
                            // ClientListObserver becomes the selected client before its CustId is
                            // shown.
                            UserInfo.SelectedClient = UserInfo.ClientListObserver[0];
                        }

                        this.CBAdminUserInfo.SelectedItemValue = UserInfo.SelectedClient.CustId;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this logs ex.ToString(), which carries the exception
                // type, the message and the stack trace in one string.
                GeneralEvents.Reference.EventOccured("FNOReportWindow", ex.ToString());
            }
        }
        
        #region Methods
        
        /// <summary>
        /// The display report.
        /// </summary>
        public void DisplayReport(string CustID = null)
        {
            try
            {
                // A null or empty customer ID keeps the current customer selection and only
                // redisplays the position report.
                if (!string.IsNullOrEmpty(CustID))
                {
                    this.SetCustId(CustID);
                }

                this.DisplayReport(ReportOptions.Position);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// The set cust id.
        /// </summary>
        /// <param name="custId">
        /// The cust id.
        /// </param>
        private void SetCustId(string custId)
        {
            try
            {
                // Nothing is selected while the combo box is empty, so an early call before the
                // list loads is a no-op.
                if (this.CBAdminUserInfo.Items.Count > 0)
                {
                    // The index is found in ClientListObserver but applied to
                    // CBAdminUserInfo.SelectedIndex, so this relies on both lists holding the
                    // clients in the same order; when no client matches, FirstOrDefault yields
                    // null and that null is what IndexOf searches for.
                    int itemFound = UserInfo.ClientListObserver.IndexOf(UserInfo.ClientListObserver.FirstOrDefault(a => a.CustomerID == custId));
                    this.CBAdminUserInfo.SelectedIndex = itemFound;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }
        
        #endregion
    }
}
