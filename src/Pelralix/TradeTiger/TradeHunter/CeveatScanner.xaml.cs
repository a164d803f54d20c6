/*
 * Shows a grid of caveat-scanner strategy calls, filters it from three multi-select combos, and
 * keeps live price subscriptions only for the rows on screen. The constructor and the refresh
 * button send the same scanner request. InitializeCeveatScanner then binds the grid and combos on
 * the UI dispatcher and attaches the data-completed handler, which rebinds the grid when
 * caveat-scanner data arrives. Loading, scroll stop and fresh data with nothing held call
 * SubscribeUnSubscribe, which rebuilds visibleMarketWatchItems from the visible rows and sends
 * only the change from the last set. UnSubscribe detaches the handler and releases whatever is
 * still held.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Interaction logic for CeveatScanner.xaml
    /// </summary>
    public partial class CeveatScanner : UserControl
    {
        /// <summary>
        /// Backing store for THCallTimeFrame; nothing in this class assigns it except that
        /// property's setter.
        /// </summary>
        private ObservableCollection<ChartTimeFrames> thCallTimeFrame;

        /// <summary>
        /// Scrips this control has most recently sent for subscription, one per visible row with a
        /// positive scrip code; it is cleared whenever its contents are handed back for subscribe
        /// or unsubscribe.
        /// </summary>
        private List<MarketWatchItem> visibleMarketWatchItems = new List<MarketWatchItem>();
        /// <summary>
        /// Snapshot of the previous visible set, taken during one subscribe pass so the new set can
        /// be compared against it; it is cleared at the start of every SubscribeUnSubscribe call.
        /// </summary>
        private List<MarketWatchItem> cachedScripsToUnsubscribe = new List<MarketWatchItem>();

        public CeveatScanner() : base()
        {
            this.InitializeComponent();
            // Asks for caveat-scanner data as soon as the control is built, keyed by the login ID
            // and the Caveat strategy type joined by the pipe separator. The answer is only shown
            // once InitializeCeveatScanner has attached the completion handler.
            TradeHunterBusinessObjects.Reference.RequestforTradeHunter(false, Constants.TradeRequestTranCode.TH_CAVEAT_SCANNER, string.Concat(Utility.ClientLoginID, Constants.PipeSeperator, eStrategyType.Caveat));
        }

        public ObservableCollection<ChartTimeFrames> THCallTimeFrame { get => thCallTimeFrame; set => thCallTimeFrame = value; }

        public void InitializeCeveatScanner()
        {
            try
            {
                // Set before the dispatcher work runs, so other code sees the scanner as open even
                // while binding is still queued.
                Constants.IsTHCaveatScannerOpen = true;
                // Binding is posted to the UI dispatcher rather than run inline, so a call from
                // another thread still touches the controls on the UI thread. Each call attaches
                // one more data-completed handler, so calling this twice without UnSubscribe makes
                // the handler run twice per event.
                Global.Utility.WPFParent.Dispatcher.BeginInvoke(new Action(InitializeCVR));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void TradeHunterCore_TradeHunterDataCompleted(Constants.eAccessModule eModuleType)
        {
            try
            {
                // The completion event is shared by several Trade Hunter modules; only
                // caveat-scanner completions rebind this grid.
                if (eModuleType == Constants.eAccessModule.TRADE_HUNTER_CAVEAT_SCANNER)
                {
                    Global.Utility.WPFParent.Dispatcher.BeginInvoke(new Action(DetailsCompleteEventArgs));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        public void PlaceOrder(BuySellType buySell, bool isShortCut, Constants.IgOrderType orderType = Constants.IgOrderType.NONE, bool isSam = false)
        {
            try
            {
                // When the new order control is off, nothing is placed and no error is shown.
                if (Constants.IsNewOrderControl)
                {
                    THStrategyCallDetails tHStrategyCallDetails = grdDetail.CurrentItem as THStrategyCallDetails;
                    if (tHStrategyCallDetails == null) return;

                    PriceDetails pricedetails = new PriceDetails();
                    pricedetails.Exchange = tHStrategyCallDetails.Exchange;
                    pricedetails.ScripName = tHStrategyCallDetails.ScripName;
                    // Convert.ToInt32 throws if PriceDivisor cannot be converted; the catch below
                    // reports it and no order is sent.
                    pricedetails.IntigerPipUnit = Convert.ToInt32(tHStrategyCallDetails.PriceDivisor);

                    OrderServices.OrderTypeRights.PlaceOrder(pricedetails, buySell, orderType, isSam);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #region Click Events
        private void btnShowForCaveatScanner_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Builds a grid filter expression from the three combos. Each combo adds a
                // parenthesised group, and the groups are joined with AND. For example, one time
                // frame 15, one caveat type named X and one group named Y give "(TimeFrame IN
                // (15)) AND (CeveatType IN (X)) AND (SegmentName='Y')". With nothing selected, the
                // filter is empty and every row shows.
                StringBuilder filterString = new StringBuilder();

                ObservableCollection<object> tfs = cmbTeam.SelectedItems;
                ObservableCollection<object> actions = cmbOperator.SelectedItems;
                ObservableCollection<object> groupNames = cmbGroupName.SelectedItems;
                if (tfs != null)
                {
                    if (tfs.Count > 0)
                    {
                        for (int i = 0; i < tfs.Count; i++)
                        {
                            ChartTimeFrames ctf = tfs[i] as ChartTimeFrames;
                            // The opening bracket comes only with the first item and the closing
                            // bracket only with the last. Any item after the first is also
                            // preceded by " AND ", because the builder is then non-empty.
                            if (ctf != null)
                                filterString.AppendFormat("{0}{1}TimeFrame IN ({2}){3}", filterString.Length > 0 ? " AND " : "", i == 0 ? "(" : "", ctf.TimeFrameValue, i == tfs.Count - 1 ? ")" : "");
                        }
                    }
                }

                if (actions != null)
                {
                    if (actions.Count > 0)
                    {
                        // The separator between groups is added here, so the first caveat item
                        // needs no leading AND of its own; the i > 0 test stops it doubling up.
                        if (filterString.Length > 0)
                            filterString.Append(" AND ");

                        for (int i = 0; i < actions.Count; i++)
                        {
                            // Selected items are read as nullable key/value pairs, so any item of
                            // another type is skipped. The pair's string value, not the enum key,
                            // goes into the filter.
                            KeyValuePair<CeveatType, string>? ceveatVal = actions[i] as KeyValuePair<CeveatType, string>?;
                            if (ceveatVal.HasValue)
                                filterString.AppendFormat("{0}{1}CeveatType IN ({2}){3}", filterString.Length > 0 && i > 0 ? " AND " : "", i == 0 ? "(" : "", ceveatVal.Value.Value, i == actions.Count - 1 ? ")" : "");
                        }
                    }
                }

                if (groupNames != null)
                {
                    if (groupNames.Count > 0)
                    {
                        if (filterString.Length > 0)
                            filterString.Append(" AND ");

                        for (int i = 0; i < groupNames.Count; i++)
                        {
                            IndexCodeName indexCode = groupNames[i] as IndexCodeName;
                            // The index name is placed between single quotes without escaping, so
                            // a quote inside a name ends up inside the filter text as written.
                            if (indexCode != null)
                                filterString.AppendFormat("{0}{1}SegmentName='{2}'{3}", filterString.Length > 0 && i > 0 ? " AND " : "", i == 0 ? "(" : "", indexCode.IndexName, i == groupNames.Count - 1 ? ")" : "");
                        }
                    }
                }

                grdDetail.FilterString = filterString.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        private void btnRefreshForCaveatScanner_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sends the same request as the constructor; the grid only refreshes once the
                // completion event for this module arrives.
                TradeHunterBusinessObjects.Reference.RequestforTradeHunter(false, Constants.TradeRequestTranCode.TH_CAVEAT_SCANNER, string.Concat(Utility.ClientLoginID, Constants.PipeSeperator, eStrategyType.Caveat));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        #region Mouse Events


        private void gvDetail_ShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
        {
            try
            {
                // Only the column-header menu is trimmed, leaving the Group By Box and filter
                // editor items visible; other grid menus show their usual items.
                if (e.MenuType == DevExpress.Xpf.Grid.GridMenuType.Column)
                {
                    for (int i = 0; i < e.Items.Count; i++)
                        e.Items[i].IsVisible = (e.Items[i].Name.Equals("Group By Box") || e.Items[i].Name.Equals("Show Filter Editor"));

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void grdDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.TableViewHitInfo info = this.gvDetail.CalcHitInfo(e.OriginalSource as DependencyObject);
                // Negative handles mean the click hit no data row, for example a group row or an
                // empty area, so nothing opens.
                if (info.RowHandle >= 0)
                {
                    var callDetail = this.grdDetail.GetRow(info.RowHandle) as THStrategyCallDetails;
                    if (callDetail == null) return;
                    // Trim throws if the scrip name is null; the catch reports it instead of
                    // opening the window.
                    GeneralEvents.Reference.CommonOnlineOrderShow(callDetail.Exchange, callDetail.ScripCode, false, callDetail.ScripName.Trim(), 4);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        #region Context Menu Click Events
        /// <summary>
        /// Context Menu Save Grid to Report
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var grid = grdDetail;
                if (grid != null)
                {
                    var view = (TableView)grid.View;
                    string fileFullName = "CaveatScanner";
                    // The report folder is created before the dialog opens, so the dialog's
                    // initial directory exists on first use.
                    var configPath = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", fileFullName));

                    if (!configPath.Exists)
                        configPath.Create();
                    var dlg = new System.Windows.Forms.SaveFileDialog();

                    dlg.Filter = "Text File (.xls)|*.xls";
                    dlg.InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", fileFullName);
                    dlg.FileName = fileFullName;
                    dlg.DefaultExt = "xls";
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        PrintableControlLink link = new PrintableControlLink(grdDetail.View as TableView);
                        // A chosen name containing ".xls" after its first character goes to the
                        // Xlsx export. Any other name takes the Xls branch.
                        if (dlg.FileName.IndexOf(".xls") > 0)
                        {
                            link.ExportToXlsx(dlg.FileName);
                        }
                        else
                        {
                            using (MemoryStream stream = new MemoryStream())
                            {
                                // The layout is saved before the summary footer is hidden and
                                // restored after the export, so hiding the footer for the export
                                // does not change what the user sees. The stream is rewound first
                                // so the restore reads from the start.
                                grid.SaveLayoutToStream(stream);
                                stream.Seek(0, SeekOrigin.Begin);

                                view.ShowFixedTotalSummary = false;

                                view.ExportToXls(dlg.FileName, new DevExpress.XtraPrinting.XlsExportOptions { ShowTotalSummaries = true });

                                // The success box is modal, so the layout restore and the link
                                // export below run only after the user closes it.
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.ExportToExcelSuccessfull, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                view.ShowFixedTotalSummary = true;
                                grid.RestoreLayoutFromStream(stream);
                            }
                            // Runs after the view export in this branch and writes to the same
                            // file name.
                            link.ExportToXls(dlg.FileName);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }

        }
        /// <summary>
        /// Context Menu View Chart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuViewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var callDetail = this.grdDetail.CurrentItem as THStrategyCallDetails;
                if (callDetail == null)
                {
                    return;
                }
                else
                    GeneralEvents.Reference.CommonOnlineOrderShow(callDetail.Exchange, callDetail.ScripCode, false, callDetail.ScripName.Trim(), 4);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void mnuAddToMW_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Acts on the focused row, not on the row under the mouse; with no focused call,
                // nothing is added.
                var callDetail = this.grdDetail.CurrentItem as THStrategyCallDetails;
                if (callDetail == null)
                {
                    return;
                }

                List<MarketWatchItem> mwItems = new List<MarketWatchItem>();
                MarketWatchItem mwItem = null;
                mwItem = new MarketWatchItem();
                mwItem.ExchangeName = callDetail.Exchange;
                mwItem.Exchange = callDetail.Exchange;
                mwItem.ScripName = callDetail.ScripName;
                int scripCode = callDetail.ScripCode;
                // The market watch item is keyed by the scrip code as a string, the same token
                // form used for subscriptions below.
                mwItem.Token = scripCode.ToString();
                mwItems.Add(mwItem);
                GeneralEvents.Reference.MarketWatchItemInsert("CeveatScanner_Menu", mwItems);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void mnu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menu = sender as MenuItem;
                if (menu == null || menu.Tag == null)
                    return;

                // The menu item's Tag carries the action name, so one handler serves several menu
                // entries; entries with no Tag are ignored.
                Constants.ActionName mnu = Global.Utility.ParseEnumValue<Constants.ActionName>(menu.Tag.ToString(), true);
                switch (mnu)
                {
                    case Constants.ActionName.Buy:
                        // Buy goes out as a regular limit order and Sell as a stop-loss limit
                        // order.
                        PlaceOrder(BuySellType.Buy, false, Constants.IgOrderType.REGULARLIMIT);
                        break;
                    case Constants.ActionName.Sell:
                        PlaceOrder(BuySellType.Sell, false, Constants.IgOrderType.SLLIMIT);
                        break;
                    case Constants.ActionName.MarketView:
                        THStrategyCallDetails callDetail = grdDetail.CurrentItem as THStrategyCallDetails;
                        if (callDetail != null)
                        {
                            int scripCode = callDetail.ScripCode;
                            // Holding Ctrl while choosing the entry passes true to the summary
                            // request.
                            GeneralEvents.Reference.LinkClickedForScripSummaryDetail(callDetail.ScripName.Trim(), scripCode.ToString(), Keyboard.Modifiers == ModifierKeys.Control, Constants.TTModules.TradeHunterCvrScanner, false);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        public void UnSubscribe()
        {
            try
            {
                // The flag is cleared and the handler detached at once, so no further data events
                // rebind the grid. The release of held scrips is posted to the dispatcher and runs
                // later.
                Constants.IsTHCaveatScannerOpen = false;
                TradeHunterBusinessObjects.OnTHScannerDataCompleted -= new TradeHunterBusinessObjects.OnTHScannerDataCompletedArgs(TradeHunterCore_TradeHunterDataCompleted);
                Global.Utility.WPFParent.Dispatcher.BeginInvoke(new Action(UnSubscribeTradeHunter));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// On unsubscribe, or on a non-scroll subscribe while items are held, the held list is sent
        /// with that flag and cleared, and the method stops. On a scroll-stop subscribe, the held
        /// set is moved to the cache and rebuilt from the rows now in view, and only the difference
        /// is sent. For example, held tokens 1, 2 and 3 and now visible 2, 3 and 4 unsubscribe 1
        /// and subscribe 4. An unsubscribe with nothing held does nothing.
        /// </summary>
        public void SubscribeUnSubscribe(bool isSubscribe, bool isFromGridViewScroll)
        {
            try
            {
                cachedScripsToUnsubscribe.Clear();

                // This covers both unsubscribing and a load or data-completed subscribe that finds
                // items already held.
                if (!(isFromGridViewScroll && isSubscribe) && visibleMarketWatchItems != null && visibleMarketWatchItems.Count > 0)
                {
                    GeneralEvents.Reference.SubscribeOrUnSubscribe(visibleMarketWatchItems, isSubscribe, Constants.TTModules.TradeHunterCaveatScanner);
                    visibleMarketWatchItems.Clear();
                    return;
                }

                if (isSubscribe)
                {
                    if (visibleMarketWatchItems != null && visibleMarketWatchItems.Count > 0)
                    {
                        cachedScripsToUnsubscribe.AddRange(visibleMarketWatchItems);
                    }
                    visibleMarketWatchItems.Clear();
                    ProcessVisibleScrips(isFromGridViewScroll);
                    // If no rows are in view, the method returns and the cached previous set is
                    // neither subscribed nor released.
                    if (visibleMarketWatchItems == null || visibleMarketWatchItems.Count == 0)
                        return;
                    if (isSubscribe && cachedScripsToUnsubscribe != null && cachedScripsToUnsubscribe.Count > 0)
                    {
                        // Tokens that were held before but are no longer visible.
                        var removeNew = cachedScripsToUnsubscribe.Where(x => !visibleMarketWatchItems.Any(k => k.Token == x.Token)).ToList();
                        if (removeNew != null && removeNew.Count > 0)
                        {
                            GeneralEvents.Reference.SubscribeOrUnSubscribe(removeNew, false, Constants.TTModules.TradeHunterCaveatScanner);
                        }
                        List<MarketWatchItem> subscribedItems = new List<MarketWatchItem>();
                        subscribedItems.AddRange(visibleMarketWatchItems);

                        foreach (var mwItem in cachedScripsToUnsubscribe)
                        {
                            if (mwItem != null)
                            {
                                // Tokens already held before are dropped here, so rows that stay
                                // in view are not subscribed a second time.
                                subscribedItems.RemoveAll(x => x.Token == mwItem.Token);
                            }
                        }
                        if (subscribedItems != null && subscribedItems.Count > 0)
                        {
                            GeneralEvents.Reference.SubscribeOrUnSubscribe(subscribedItems, true, Constants.TTModules.TradeHunterCaveatScanner);
                        }
                    }
                    else
                    {
                        // With no previous set, every visible scrip is subscribed.
                        if (visibleMarketWatchItems != null && visibleMarketWatchItems.Count > 0)
                        {
                            GeneralEvents.Reference.SubscribeOrUnSubscribe(visibleMarketWatchItems, isSubscribe, Constants.TTModules.TradeHunterCaveatScanner);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Appends one market watch item for each visible row with a positive scrip code; it does
        /// not clear the list, so callers clear it first. The loop runs from the top visible row up
        /// to, but not including, the end index worked out below.
        /// </summary>
        public void ProcessVisibleScrips(bool FromGridViewScroll)
        {
            try
            {
                int tillExistingIndex = this.grdDetail.VisibleRowCount;

                DevExpress.Xpf.Grid.TableView sample = this.grdDetail.View as DevExpress.Xpf.Grid.TableView;
                if (sample == null) return;
                int fromExistingIndex = sample.TopRowIndex;
                int recentvisibleRow = 0;
                // A top row index that is not a valid handle, such as one on an empty grid, falls
                // back to the first row.
                if (!this.grdDetail.IsValidRowHandle(fromExistingIndex))
                    fromExistingIndex = 0;
                // The end index comes from the scroll viewer's viewport height plus offset when
                // the view scrolls through a content presenter. Otherwise it comes from the
                // control height: 246 pixels with a 20-pixel minimum row gives (246 - 46) / 20 =
                // 10. Before layout it falls back to the last visible row.
                if (this.gvDetail.ScrollContentPresenter is ScrollContentPresenter)
                    recentvisibleRow = Convert.ToInt32(GetScrollViewer().ViewportHeight + GetScrollViewer().VerticalOffset);
                else if (gvDetail.ActualHeight > 0)
                    recentvisibleRow = (int)((gvDetail.ActualHeight - 46) / gvDetail.RowMinHeight);
                else
                    recentvisibleRow = this.grdDetail.VisibleRowCount - 1;
                // An end index past the grid is replaced by the visible row count, so the loop
                // never reads beyond the last row.
                if (this.grdDetail.IsValidRowHandle(recentvisibleRow))
                    tillExistingIndex = recentvisibleRow;
                else
                    tillExistingIndex = this.grdDetail.VisibleRowCount;

                for (int i = fromExistingIndex; i < tillExistingIndex; i++)
                {
                    // The direct cast throws if a row is of another type; the catch below logs the
                    // error and keeps the items added so far.
                    THStrategyCallDetails tsc = (THStrategyCallDetails)this.grdDetail.GetRow(i);
                    if (tsc != null)
                    {
                        if (tsc.ScripCode > 0)
                        {
                            int scripCode = tsc.ScripCode;
                            visibleMarketWatchItems.Add(new MarketWatchItem()
                            {
                                Exchange = tsc.Exchange,
                                Token = scripCode.ToString(),
                                ScripName = tsc.ScripName,
                                ExchangeName = tsc.Exchange
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(this, string.Concat("Error while processing visible scrips scrollviewer: ", ex.ToString()));
            }
        }

        private void view_ScrollStop(object sender, RoutedEventArgs e)
        {
            try
            {
                // Scroll stop is the one case that diffs against the held set instead of resending
                // it.
                SubscribeUnSubscribe(true, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes the rows visible at first layout; the handler has no try block of its
            // own.
            SubscribeUnSubscribe(true, false);
        }

        private void cmb_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
        {
            try
            {
                if (sender == null) return;
                DevExpress.Xpf.Editors.ComboBoxEdit comboboxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
                if (comboboxEdit == null) return;
                // A combo with no items source means no choices were loaded; the user is told so
                // and any edit value is cleared.
                if (comboboxEdit.ItemsSource == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(StringConstants.NoTHAlertOrCeveatActionsAvailableMessage);
                    comboboxEdit.EditValue = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void InitializeCVR()
        {
            try
            {
                // Binding the control to itself lets the XAML reach THCallTimeFrame.
                this.DataContext = this;
                grdDetail.ItemsSource = TradeHunterBusinessObjects.Reference.GetTHStrategyCalls();
                cmbOperator.ItemsSource = TradeHunterBusinessObjects.Reference.GetTHCaveatType();
                cmbOperator.EditValue = null;
                cmbTeam.ItemsSource = TradeHunterBusinessObjects.Reference.GetAllTimeFrame();
                cmbTeam.EditValue = null;
                // The handler is attached only after the grid and the first two combos are bound.
                TradeHunterBusinessObjects.OnTHScannerDataCompleted += new TradeHunterBusinessObjects.OnTHScannerDataCompletedArgs(TradeHunterCore_TradeHunterDataCompleted);
                cmbGroupName.ItemsSource = TradeHunterBusinessObjects.Reference.GetTHDATRCallIndexes();
                cmbGroupName.EditValue = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void DetailsCompleteEventArgs()
        {
            try
            {
                grdDetail.ItemsSource = TradeHunterBusinessObjects.Reference.GetTHStrategyCalls();
                // Subscribes only when nothing is held, so repeated data events do not resend
                // subscriptions for rows already held.
                if (visibleMarketWatchItems.Count == 0)
                    SubscribeUnSubscribe(true, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// The scroll viewer of the grid's rows, where the view scrolls through a content presenter.
        /// </summary>
        private ScrollViewer GetScrollViewer()
        {
            // Returns null when the view does not scroll through a content presenter or the
            // presenter has no owner.
            ScrollContentPresenter presenter = gvDetail.ScrollContentPresenter as ScrollContentPresenter;
            return presenter == null ? null : presenter.ScrollOwner;
        }

        private void UnSubscribeTradeHunter()
        {
            // Releases every held scrip without reading the grid again.
            SubscribeUnSubscribe(false, false);
        }
    }
}
