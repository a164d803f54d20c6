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
            try
            {
                // The event is optional; with no subscriber the unit ids are dropped without any
                // action.
                if (OnAddInPortFolioGreeksWatch != null)
                {
                    this.OnAddInPortFolioGreeksWatch(unitIds);
                }
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged with the method name and are not rethrown to the
                // caller.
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
                CustomMessageBox.MessageBoxResult dialog = CustomMessageBox.Show(message, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OK | CustomMessageBox.MessageBoxButton.Cancel, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
                // Only No or Cancel stop the order. Any other result, including one not offered by
                // these buttons, lets the order pass on to the pop-up handler.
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
        /// List overload: confirms once for the whole set and forwards every order together, not
        /// one prompt per order.
        /// </summary>
        private void OnReportsProcessing(string message, List<IOrder> order, OrderInvoke invoke)
        {
            try
            {
                CustomMessageBox.MessageBoxResult dialog = CustomMessageBox.Show(message, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OK | CustomMessageBox.MessageBoxButton.Cancel, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
                // Same acceptance rule as the single-order overload. Whatever invoke is given, the
                // list is always passed on as a square-off-all.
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
        /// The fno_ on filter click.
        /// </summary>
        private void FNo_OnFilterClick()
        {
            try
            {
                switch (this.GetCurrForm())
                {
                    case ReportsName.FNO:
                        NFOrderVM fnoRptData = this.xHostObject as NFOrderVM;
                        if (fnoRptData != null)
                        {
                            // An empty or null ix keeps whatever customer the model already holds.
                            if (!string.IsNullOrEmpty(this.ix))
                            {
                                fnoRptData.CustID = this.ix;
                            }
                            // The FNO reset also puts the scrip name and option type back to
                            // "ALL"; the UL and turnover branches only reset the selected scrip.
                            fnoRptData.ScripName = "ALL";
                            fnoRptData.OptType = "ALL";
                            // MoveCurrentToFirst returns false on an empty scrip view, so
                            // SelectedScrip is left untouched when there are no scrips.
                            if (fnoRptData.ScripView.MoveCurrentToFirst())
                            {
                                fnoRptData.SelectedScrip = fnoRptData.ScripView.CurrentItem as SortScrip;
                            }
                        }

                        // Clears the FNO grid's own filter; the turnover branch clears no grid
                        // filter, and the default branch clears lw.
                        this.GCFNOOrderGS.FilterString = null;

                        break;

                    case ReportsName.UL:
                        UlMarginVM ulRptData = this.xHostObject as UlMarginVM;
                        if (ulRptData != null)
                        {
                            if (!string.IsNullOrEmpty(this.ix))
                            {
                                ulRptData.CustID = this.ix;
                            }
                            
                            if (ulRptData.ScripView.MoveCurrentToFirst())
                            {
                                ulRptData.SelectedScrip = ulRptData.ScripView.CurrentItem as SortScrip;
                            }
                        }

                        this.GCFNOGS.FilterString = null;
                        break;

                    case ReportsName.TODAYTRADES:
                        TurnOverVM turnOverRptData = this.xHostObject as TurnOverVM;
                        if (turnOverRptData != null)
                        {
                            if (!string.IsNullOrEmpty(this.ix))
                            {
                                turnOverRptData.CustID = this.ix;
                            }
                            
                            if (turnOverRptData.ScripView.MoveCurrentToFirst())
                            {
                                turnOverRptData.SelectedScrip = turnOverRptData.ScripView.CurrentItem as SortScrip;
                            }
                        }

                        break;

                    default:
                        // Any other report falls back to clearing the lw filter.
                        this.GCFNOGS.FilterString = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                // ix is a one-shot customer id. It is cleared in finally so the next filter reset,
                // successful or not, falls back to the model's current customer.
                this.ix = null;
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
            // Unlike the other forwarders, this one has no catch, so a handler exception reaches
            // the caller.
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
            // The tuple carries a flag, a message and an order; when the flag is true only the
            // message is shown and the order is ignored. When it is false, the order is handed to
            // the pop-up handler with the engine as invoker and no message is shown.
            bool flag = result.Item1;
            string message = result.Item2;
            IOrder order = result.Item3;
            if (flag)
            {
                CustomMessageBox.MessageBoxResult dr = CustomMessageBox.Show(message, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
                // Runs after the user dismisses the box; OK is the only button, so the result is
                // never inspected and focus returns to the grid either way.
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
                // Focus is moved only when the view is attached to a data control.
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

        private void PriceAlert(MarketWatchItem _objNSECashVM)
        {
            if (OnPriceAlert != null)
            {
                this.OnPriceAlert(_objNSECashVM);
            }
        }

        /// <summary>
        /// The fno_ on report process.
        /// </summary>
        /// <param name="customMessage">
        /// The custom message.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool FNo_OnReportProcess(string customMessage, string tradingSymbolName)
        {
            CustomMessageBox.MessageBoxResult ret = CustomMessageBox.Show(customMessage, "Pelralix Trader", CustomMessageBox.MessageBoxButton.OK | CustomMessageBox.MessageBoxButton.Cancel, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.First);
            // Returns false only for No or Cancel, so any other dialog result counts as
            // confirmation. The trading symbol argument does not affect the result.
            if ((ret == CustomMessageBox.MessageBoxResult.No) || (ret == CustomMessageBox.MessageBoxResult.Cancel))
            {
                return false;
            }

            return true;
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

        /// <summary>
        /// The report header command.
        /// </summary>
        /// <param name="option">
        /// The option.
        /// </param>
        /// <param name="objTableView">
        /// The obj table view.
        /// </param>
        private void ReportHeaderCommand(ReportOptions option, bool? IsSelected, TableView objTableView)
        {
            try
            {
                // The view's grid is cast directly; a view not attached to a GridControl throws
                // here and reaches the outer catch.
                GridControl gridControl = (GridControl)objTableView.Grid;

                switch (option)
                {
                    case ReportOptions.MULTISELECT:
                        // A null selection is treated like a checked one. The first column is
                        // cleared and an expanded group row is collapsed.
                        if (!IsSelected.HasValue || IsSelected.Value)
                        {
                            try
                            {
                                // iy stays raised only while the cell is being written, so
                                // handlers that fire from SetCellValue can tell the change came
                                // from here. The finally block lowers it even if the write throws.
                                this.iy = true;
                                gridControl.SetCellValue(objTableView.FocusedRowHandle, gridControl.Columns[0], false);

                                if (gridControl.IsGroupRowExpanded(objTableView.FocusedRowHandle, null))
                                {
                                    gridControl.CollapseGroupRow(objTableView.FocusedRowHandle, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
                            }
                            finally
                            {
                                this.iy = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                // Compares with Equals(true), so a null or non-bool cell counts as
                                // unchecked and gets set. A null cell value would make the call
                                // itself throw, which the inner catch logs.
                                if (!gridControl.GetCellValue(objTableView.FocusedRowHandle, gridControl.Columns[0]).Equals(true))
                                {
                                    // iz marks the programmatic check the same way iy marks the
                                    // uncheck, and the finally block always resets it.
                                    this.iz = true;
                                    gridControl.SetCellValue(objTableView.FocusedRowHandle, gridControl.Columns[0], true);

                                    if (!gridControl.IsGroupRowExpanded(objTableView.FocusedRowHandle, null))
                                    {
                                        gridControl.ExpandGroupRow(objTableView.FocusedRowHandle, null);
                                    }
                                }
                                else if (gridControl.IsGroupRowExpanded(objTableView.FocusedRowHandle, null))
                                {
                                    gridControl.CollapseGroupRow(objTableView.FocusedRowHandle, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
                            }
                            finally
                            {
                                this.iz = false;
                            }
                        }
                        

                        break;

                    case ReportOptions.All:
                    case ReportOptions.None:

                        // All and None share one path; the Value of IsSelected decides which state
                        // is applied to the grid le.
                        this.OnAllCheckExecuted(this.GCFNOOrderGS, IsSelected.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }
        
        private bool IsDataAvailableOnExport()
        {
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
                if (GetCurrForm() == ReportsName.FNO ||
                    GetCurrForm() == ReportsName.TODAYTRADES ||
                    GetCurrForm() == ReportsName.UL)
                {
                    // Zero interval and zero length are applied to the shared model for all three
                    // reports before the FNO-only table clear.
                    this.xHostObject.SyncInterval = TimeSpan.Zero;
                    this.xHostObject.ReportsLength = 0;

                    if (GetCurrForm() == ReportsName.FNO)
                    {
                        // If hz is not an NFOrderVM this is null, and the queued clear throws
                        // later on the dispatcher, outside this try block.
                        NFOrderVM objCellProperties = this.xHostObject as NFOrderVM;

                        // The table is cleared through the dispatcher because it is bound to the
                        // grid, and so must change on the UI thread. The operation is queued, not
                        // awaited, so the table may still hold rows when this method returns.
                        DispatcherOperation dishUpdate = this.Dispatcher.BeginInvoke(
                            new Action(() =>
                            {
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
                switch (this.GetCurrForm())
                {
                    case ReportsName.FNO:
                        // For FNO, the shared overload pins and locks the columns of grid le. The
                        // other reports adjust lw inline.
                        this.DisableExportFiles(this.GCFNOOrderGS);
                        break;

                    case ReportsName.TODAYTRADES:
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
                // Columns are looked up by key and each null check skips a column missing from the
                // current layout. Only the first column also loses moving and printing.
                if (gridControl.Columns[0] != null)
                {
                    gridControl.Columns[0].Fixed = FixedStyle.Left;
                    gridControl.Columns[0].AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False;
                    gridControl.Columns[0].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                    gridControl.Columns[0].AllowPrinting = false;
                }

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
                    case ReportsName.FNO:

                        // Unless dynamic reports are on, the position report is displayed first so
                        // the model is loaded before the filters below are set.
                        if (!Global.UserSettings.GetInstance().DynamicRep)
                        {
                            this.DisplayReport(ReportOptions.Position);
                        }

                        NFOrderVM fnoRptData = this.xHostObject as NFOrderVM;
                        if (fnoRptData != null)
                        {
                            fnoRptData.CustID = orderInfo.CustId;
                            // Market-watch launches always narrow the FNO report to futures.
                            fnoRptData.OptType = "FUT";

                            if (orderInfo.TradingSymbol != null)
                            {
                                // Takes the text before the first space of the trading symbol as
                                // the scrip name. For example, "NIFTY 25JAN FUT" gives "NIFTY",
                                // and a symbol with no space is used whole.
                                string scripName = orderInfo.TradingSymbol.Split(new[] { ' ' })[0];
                                fnoRptData.SelectedScripName = scripName;
                                fnoRptData.SortRptScripName = scripName;
                            }
                            else
                            {
                                // A null trading symbol resets the sort filter to "ALL" but leaves
                                // SelectedScripName as it was.
                                fnoRptData.SortRptScripName = "ALL";
                            }

                            this.ApplyScripFilter();
                        }

                        break;

                    case ReportsName.TODAYTRADES:
                        // The customer combo is changed only when the id is already listed and the
                        // order has a symbol. Otherwise the current selection stays.
                        if (this.ku.Items.IndexOf(orderInfo.CustId) >= 0)
                        {
                            if (!string.IsNullOrEmpty(orderInfo.Symbol))
                            {
                                this.ku.SelectedItem = orderInfo.CustId;
                            }
                        }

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
        /// The fill customer list.
        /// </summary>
        private void FillCustomerList()
        {
            try
            {
                // An already filled list is not rebuilt; only the selected customer is restored.
                if (this.CBAdminUserInfo.Items.Count > 0)
                {
                    this.SetCustomerListIndex();
                    return;
                }

                // The combo must be filled on its own UI thread. From another thread the work is
                // marshalled synchronously through FillCustomerListOnDispatcher.
                if (this.CBAdminUserInfo.Dispatcher.Thread != Thread.CurrentThread)
                {
                    object op = this.CBAdminUserInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.FillCustomerListOnDispatcher));
                }
                else
                {
                    // ItemsSource is set to null first so a reassignment of the same collection is
                    // picked up again.
                    this.CBAdminUserInfo.ItemsSource = null;
                    this.CBAdminUserInfo.ItemsSource = UserInfo.ClientListObserver;
                    this.CBAdminUserInfo.DisplayMemberPath = "DisplayName";
                    this.CBAdminUserInfo.SelectedValuePath = "CustId";

                    if (UserInfo.SelectedClient == null)
                    {
                        // With no client chosen yet, the first client becomes the default. On an
                        // empty client list the index throws and the catch logs it.
                        UserInfo.SelectedClient = UserInfo.ClientListObserver[0];
                    }

                    // The selected value is the CustId, matching SelectedValuePath, not the
                    // display name.
                    this.CBAdminUserInfo.SelectedItemValue = UserInfo.SelectedClient.CustId;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", ex.ToString());
            }
        }
        
        /// <summary>
        /// The set customer list index.
        /// </summary>
        public void SetCustomerListIndex()
        {
            try
            {
                // Only an admin user with advance orders enabled gets the selection restored. For
                // anyone else the combo is left as it is.
                if (Global.UserInfo.User == Constants.User.Admin)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                    {
                        if (UserInfo.SelectedClient == null)
                        {
                            UserInfo.SelectedClient = UserInfo.ClientListObserver[0];
                        }

                        this.CBAdminUserInfo.SelectedItemValue = UserInfo.SelectedClient.CustId;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", ex.ToString());
            }
        }
        
        private void HeaderCheckReports()
	    {
		    try
		    {
			    // The selection is cleared and editing switched off before the filter refresh, so
			    // rows hidden by the new filter cannot stay selected or editable.
			    this.GCFNOGS.SelectedItems.Clear();
			    this.GCFNOGS.View.AllowEditing = false;
			    this.RefreshFilterReports();
		    }
		    catch(Exception ex)
		    {
				    GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
		    }
	    }
        
        /// <summary>
        /// The sending request to engine.
        /// </summary>
        private void SendingRequestToEngine()
        {
            try
            {
                // Nothing is serialized when no rows are visible or the report's UI status is not
                // ON.
                if (this.GCFNOGS.VisibleRowCount == 0)
                    return;

                if (MyTemplates.GetUIStatus(MyTemplates.ClassTemplate, this.GetCurrForm()) != Constants.ReportStatus.ON)
                {
                    return;
                }
                
                switch(this.GetCurrForm())
                {
                    // Only the turnover and UL reports are serialized here; FNO falls through
                    // without any action.
                    case ReportsName.TODAYTRADES:
                        if (this.GCFNOGS.ItemsSource == null)
                            return;

                        // Serialization runs synchronously on the grid's dispatcher, so this call
                        // blocks until the report is written.
                        object op = this.GCFNOGS.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.SerializeTodayTradesReport));
                        break;

	                case ReportsName.UL:
	                    if (this.GCFNOGS.ItemsSource == null)
	                        return;

	                    object dispat = this.GCFNOGS.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.SerializeUlReport));
	                    break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("MainWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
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
                if (!string.IsNullOrEmpty(CustID))
                {
                    this.SetCustId(CustID);
                }

                // Always opens the position view; an empty or null customer id keeps the current
                // selection.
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
                // Skipped while the combo is still empty, so an id given before the list is filled
                // is dropped.
                if (this.CBAdminUserInfo.Items.Count > 0)
                {
                    // An unknown id makes FirstOrDefault return null, IndexOf return -1, and the
                    // combo clear its selection.
                    int itemFound = UserInfo.ClientListObserver.IndexOf(UserInfo.ClientListObserver.FirstOrDefault(a => a.CustId == custId));
                    this.CBAdminUserInfo.SelectedIndex = itemFound;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }
        
        /// <summary>
        /// The uat new.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        private void UATNew(Constants.eUserAction request)
        {
            try
            {
                UATNewReport obj = new UATNewReport();
                // The report type is recorded under the current report's enum name.
                obj.ReportType = this.GetCurrForm().ToString();
                obj.UserAction = request;
                UserLayoutConfiguration.UaOperation(obj);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.EventOccured("FNOReportWindow", String.Format("{0}\t{1}", ex.Message, ex.StackTrace));
            }
        }
        #endregion
    }
}
