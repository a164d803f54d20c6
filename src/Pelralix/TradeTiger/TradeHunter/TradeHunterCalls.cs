/*
 * Shows trade hunter calls in a grid in one of two modes picked by the constructor string:
 * "Status", which requests call data for a chosen date range and strategy and filters it by time
 * frame, caveat, expiry or strike, and "CallWatch", which lists calls with order, close and
 * market-watch actions. The view model in vm supplies every selection, and Gvtable1_Loding turns
 * those selections into the grid's FilterString. That filter is rebuilt from the constructor, the
 * combos, the Show buttons and the business layer's show event. In CallWatch mode each scroll
 * stop, load or subscription-completed event recomputes the rows on screen in SubUnSubRows and
 * hands them to the business layer for subscription changes. Keys typed on the grid build a search
 * text in lblInput that jumps to a call whose reference number contains it, and the context menus
 * export the grid to an XLS file or act on the selected call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Button = System.Windows.Controls.Button;
using UserControl = System.Windows.Controls.UserControl;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using System.Windows.Threading;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using System.IO;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Interaction logic for THCalls.xaml
    /// </summary>
    public partial class TradeHunterCalls : UserControl
    {
        /// <summary>
        /// View model that becomes the DataContext and the source of every selection and action;
        /// its windowtype ("Status" or "CallWatch") is what the handlers test to choose their mode,
        /// and in Status mode it holds a TradeHunterPerformanceVM, which must therefore be
        /// assignable to this declared type.
        /// </summary>
        TradeHunterCallWatchVM vm;
        /// <summary>Whether the typed-search of the grid is on, and whether it goes on past a match.</summary>
        private bool IsSearching;
        private bool IsContinueSearching;
        /// <summary>
        /// Second condition text built by Gvtable1_Loding, where the field names come from the
        /// combos' Tag values instead of grid column names.
        /// </summary>
        string whereCondStrategy;
        /// <summary>
        /// Date range last requested by btnShow_Click in Status mode.
        /// </summary>
        DateTime fromDate, toDate;
        /// <summary>
        /// Order side set by mnuPlaceOrder_Click; OpenOrderWindow takes the side it passes on from
        /// its own parameter instead.
        /// </summary>
        Constants.IgOrderType MyOrderType;
        public string MWName;
        private bool isInitialized;
        public string Caption;
        /// <summary>
        /// Rows last found on screen by SubUnSubRows; its first call fills this list, and later
        /// calls replace it only when they build a non-empty list.
        /// </summary>
        public List<MarketWatchItem> lstExistingItems = new List<MarketWatchItem>();
        /// <summary>
        /// Names of the only column-header menu items that gvDetail_ShowGridMenu leaves visible.
        /// </summary>
        public static string[] visibleMenus = { "BUY", "SELL" };
        /// <summary>
        /// Static, so every instance of the control shares it; keyed by token, and the count of
        /// each value list decides in SubUnSubRows whether a token is dropped from the new
        /// subscription or the key is removed.
        /// </summary>
        private static Dictionary<string, List<string>> symbolExchangeList = new Dictionary<string, List<string>>();

        /// <summary>
        /// pType must be "Status" or "CallWatch" to run a setup branch; the filter pass, the
        /// subscription-event hookup and the DataContext assignment after the branches run for any
        /// value.
        /// </summary>
        public TradeHunterCalls(string pType)
        {
            InitializeComponent();

            if (pType == "Status")
            {
                vm = new TradeHunterPerformanceVM(null);

                // Status mode shows the performance table, its splitter and the filter border,
                // which CallWatch leaves as set in the markup.
                gridPerformanceTable.Visibility = Visibility.Visible;

                gsSplit.Visibility = Visibility.Visible;
                Border_Filter.Visibility = Visibility.Visible;

                vm.windowtype = pType;
                // Global flag set so other code can tell this view is open.
                Constants.IsTradeHunterPerformanceOpen = true;


                // Hides the menu items, button and action column that only CallWatch uses.
                Performance_Loaded();
                // Static event handler; MskShowManually moves its work to the UI dispatcher
                // because the event may be raised from any thread.
                TradeHunterBusinessObjects.OnShowBtn += MskShowManually;
                vm.OnFilterChanged += Vm_OnFilterChanged;
                cmbTradeType.Visibility = Visibility.Visible;
                // Assigned rather than added with +=, so this replaces any handler set before.
                vm.OnSelectedStartegyTypeChanged = cmbSelectedStrategyTypeChange;
                List<ChartTimeFrames> lstChartTimeFrames = new List<ChartTimeFrames>(TradeHunterBusinessObjects.Reference.GetAllTimeFrame());

                // The "-- Select --" entry is put first and selected so that no time frame is
                // picked at start.
                lstChartTimeFrames.Insert(0, new ChartTimeFrames() { TimeFrameCaption = "-- Select --" });
                cmbTimeFrame.ItemsSource = lstChartTimeFrames;
                vm.selectedChartTimeFrame = lstChartTimeFrames[0];
                Dictionary<CeveatType, string> lstcevetaType = new Dictionary<CeveatType, string>(TradeHunterBusinessObjects.Reference.GetTHCaveatType());
                // Key 0 is the "-- Select --" entry; ordering by key puts it ahead of positive
                // keys, and Gvtable1_Loding applies a caveat only when the key is above 0.
                lstcevetaType.Add(0, "-- Select --");
                cmbCevetaType.ItemsSource = lstcevetaType.OrderBy(x => x.Key);
                vm.selectedCevetaType = lstcevetaType.First();
            }
            else if (pType == "CallWatch")
            {
                
                vm = new TradeHunterCallWatchVM(true);
                // A MaxWidth of 0 hides the button column while keeping it in the grid.
                colButton.MaxWidth = 0;
                vm.windowtype = pType;
                Constants.IsTradeHunterCallWatchOpen = true;

                // The place-order menu and the buy/sell column appear only for users with FNO
                // module access.
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.FNO))
                {
                    mnuContextPlaceOrder.Visibility = Visibility.Visible;
                    clBuySell.Visible = true;
                }
                else
                {
                    mnuContextPlaceOrder.Visibility = Visibility.Collapsed;
                    clBuySell.Visible = false;
                }
                vm.windowtype = pType;
                // CallWatch hides the market price, P/L, P/L percent, traded change and traded
                // quantity columns.
                clCMP.Visible = false;
                clPL.Visible = false;
                clPLPer.Visible = false;
                clTradedChange.Visible = false;
                clStockTradedQty.Visible = false;
                btnShowFortradehunter.Visibility = Visibility.Visible;
                cmbTradeType.Visibility = Visibility.Collapsed;


            }
            // Applied once here so the grid starts out filtered by the initial selections.
            Gvtable1_Loding();
            // Static event; each time the business layer reports a subscription sent, the visible
            // rows are recomputed.
            TradeHunterBusinessObjects.OnSendSubscriptionCompleted += TradeHunterBusinessObjects_SendSubscriptionDataEvent;
            this.DataContext = vm;
            // Two steps in this order: To first takes From's value, then From takes only the date
            // part of To, so both end on the same day with From at midnight.
            dtTo.EditValue = dtFrom.EditValue;
            dtFrom.EditValue = new DateTime?(dtTo.DateTime.Date);
        }

        private void MskShowManually()
        {
            // BeginInvoke queues the work on the WPFParent dispatcher so the grid and button are
            // touched on the UI thread; re-enabling Show lets the user request data again.
            Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
            {
                Gvtable1_Loding();
                btnShow.IsEnabled = true;
            }), new object[0]);
        }

        private void TradeHunterBusinessObjects_SendSubscriptionDataEvent()
        {
            // Queued on the UI dispatcher because view_ScrollStop reads grid layout, which must
            // happen on the UI thread.
            Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
            {
                view_ScrollStop(null, null);
            }), new object[0]);
        }

        void Performance_Loaded()
        {
            // Any failure while hiding the controls is logged and construction goes on.
            try
            {
                mnuContextPlaceOrder.Visibility = Visibility.Collapsed;
                mnuContextViewChart.Visibility = Visibility.Collapsed;
                btnShowFortradehunter.Visibility = Visibility.Collapsed;
                clAction.Visible = false;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error in Performance_Loaded", Ex);
            }
        }
        void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                // Only column-header menus are filtered; every other grid menu type is left as the
                // grid built it.
                if (e.MenuType == GridMenuType.Column)
                {
                    for (int i = 0; i < e.Items.Count; i++)
                    {
                        // An item stays visible exactly when its name is in visibleMenus, so every
                        // other column-menu item is hidden.
                        e.Items[i].IsVisible = visibleMenus.Contains(e.Items[i].Name);
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error on gvDetailTable_ShowGridMenu", Ex);
            }
        }

        private void mnuPopUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ObservableCollectionEx<THCallDetails> tempCallDetails = new ObservableCollectionEx<THCallDetails>();
                // The rows are passed in on-screen order so the chart can work through what the
                // user currently sees.
                tempCallDetails = GetObSorSalesStrategy();
                THCallDetails m_THDet = gvDetailTable.SelectedItem as THCallDetails;
                // With no selected call nothing is opened.
                if (m_THDet != null)
                {
                    vm.OpenChart(tempCallDetails, m_THDet.CallRefNo);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error on mnuPopUp_Click", Ex);
            }
        }
        private ObservableCollectionEx<THCallDetails> GetObSorSalesStrategy()
        {
            try
            {
                ObservableCollectionEx<THCallDetails> MyCallDetails = new ObservableCollectionEx<THCallDetails>();
                // Walks visible indices and converts each to a row handle so the list follows the
                // current sort and filter; on an exception it logs and returns null, which
                // mnuPopUp_Click passes on to OpenChart.
                for (int i = 0; i < gvDetailTable.VisibleRowCount; i++)
                {
                    THCallDetails row = gvDetailTable.GetRow(gvDetailTable.GetRowHandleByVisibleIndex(i)) as THCallDetails;
                    MyCallDetails.Add(row);
                }
                return MyCallDetails;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error in GetObSorSalesStrategy", Ex);
                return null;
            }
        }

        private void mnuSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var grd = gvDetailTable;
                if (grd != null)
                {
                    var tableView = grd.View as TableView;

                    string filepath = string.Empty;
                    // The report folder, the default file name and the dialog title all depend on
                    // the mode.
                    if (vm.windowtype == "Status")
                    {
                        filepath = "TradeHunter_Performance";
                    }
                    else
                    {
                        filepath = "TradeHunter_CallWatch";
                    }

                    // The folder under UserPath\Report is created if missing so the dialog can
                    // open in it.
                    DirectoryInfo importDir = new DirectoryInfo(Path.Combine(Constants.UserPath, "Report", filepath));
                    if (!importDir.Exists)
                    {
                        importDir.Create();
                    }

                    SaveFileDialog fileDialog = new SaveFileDialog();
                    fileDialog.Filter = "Excel|*.xls";
                    fileDialog.InitialDirectory = Path.Combine(Constants.UserPath, "Report", filepath);
                    fileDialog.FileName = filepath;
                    fileDialog.Title = filepath;

                    if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        var print = new PrintableControlLink((TableView)grd.View);
                        // With a non-empty file name the grid is exported through the printable
                        // link.
                        if (fileDialog.FileName.Length > 0)
                        {
                            print.ExportToXls(fileDialog.FileName);
                        }
                        else
                        {
                            // The grid layout is saved to a memory stream before the group panel
                            // is hidden and restored after the export, so the user's layout stays
                            // as it was; the finally block disposes the stream even if the export
                            // throws.
                            MemoryStream inStyle = new MemoryStream();
                            try
                            {
                                grd.SaveLayoutToStream(inStyle);
                                inStyle.Seek(0, SeekOrigin.Begin);
                                tableView.ShowGroupPanel = false;
                                tableView.ExportToXls(fileDialog.FileName, new XlsExportOptions { ShowGridLines = true });
                                MessageBox.MessageBoxResult result = MessageBox.Show("Report saved successfully", Constants.ApplicationTitle, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Information);
                                tableView.ShowGroupPanel = true;
                                grd.RestoreLayoutFromStream(inStyle);
                            }
                            finally
                            {
                                if (inStyle != null)
                                    inStyle.Dispose();
                            }
                            print.CreateReportFooterArea(fileDialog.FileName);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error on mnuSaveReport_Click", Ex);
            }
        }

        private void mnuPlaceOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sets the stored side, while OpenOrderWindow is called with its defaults, which
                // also give Buy.
                MyOrderType = Constants.IgOrderType.Buy;
                OpenOrderWindow();
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error on mnuPlaceOrder_Click", Ex);
            }
        }
        public void OpenOrderWindow(bool isShortcut = false, Constants.IgOrderType orderType = Constants.IgOrderType.Buy, bool isSAM = false)
        {
            try
            {
                // Only a selected call with CallStatus 1 or 2 opens the order window; a null
                // selection or any other status shows the refresh message instead.
                if (vm.SelectedItem != null && (vm.SelectedItem.CallStatus == 1 || vm.SelectedItem.CallStatus == 2))
                {
                    vm.OpenOrder(isShortcut, orderType, isSAM);
                }
                else
                {
                    MessageBox.MessageBoxResult result = MessageBox.Show("Do not allow to Perform operation. Kindly refresh your page again", Constants.ApplicationTitle, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Information);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error while placing trade trigger order to inform placeOrderControl", Ex);
            }
        }

        void grdDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A row handle of 0 or more means the double click hit a data row; a negative
                // handle, as for clicks outside data rows, is ignored.
                if (gvDetailTable1.CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle >= 0)
                {
                    // Only calls whose header is "OPEN" or "NOT TRADED" are added to the market
                    // watch; any other header gets the closed-order warning.
                    if (vm.SelectedItem != null && (vm.SelectedItem.header == "OPEN" || vm.SelectedItem.header == "NOT TRADED"))
                    {
                        vm.addItemInMarketWatch(vm.SelectedItem.CallRefNo, vm.windowtype);
                    }
                    else
                    {
                        MessageBox.MessageBoxResult result = MessageBox.Show("You cannot add a CLOSED order", Constants.ApplicationTitle, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error while adding trade hunter item in marketwatch added", Ex);
            }
        }

        private void mnuViewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike the double click, this has no header check; with no selection the null
                // access throws and is logged.
                vm.addItemInMarketWatch(vm.SelectedItem.CallRefNo, vm.windowtype);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error on mnuViewChart_Click", Ex);
            }
        }

        void mnuClosedForNoEntry_Click(object sender, RoutedEventArgs e)
        {
            // Same header rule as the double click: only "OPEN" or "NOT TRADED" calls can be
            // closed.
            if (vm.SelectedItem != null && (vm.SelectedItem.header == "OPEN" || vm.SelectedItem.header == "NOT TRADED"))
            {
                // The numeric id of the "Status" core type is looked up on every click and sent as
                // the fourth field.
                int isoid = TradeHunterBusinessObjects.Reference.GetTradeHunterCoreTypeIDbyName("Status", TradeHunterCoreType.Status, null);
                // Pipe-delimited request in the order
                // Exchange|Token|CallRefNo|id|CurrentMarketPrice|ClientCode; for example token
                // 123, reference 45 and id 7 give "<exchange>|123|45|7|<price>|<client>".
                var strValues = Convert.ToString(vm.SelectedItem.Exchange) + "|" +
                                    vm.SelectedItem.Token + "|" +
                                    vm.SelectedItem.CallRefNo + "|" +
                                    isoid + "|" +
                                    vm.SelectedItem.CurrentMarketPrice + "|" +
                                    Utility.ClientCode;

                // Unlike the other handlers there is no try/catch here, so a failure in the
                // request reaches the caller.
                TradeHunterBusinessObjects.Reference.RequestforTradeHunter(false, Constants.TradeRequestTranCode.DEALER_CLOSE, strValues);
            }
            else
            {
                MessageBox.MessageBoxResult result = MessageBox.Show("Only Open or Not Tarded Items are allow for Closed", Constants.ApplicationTitle, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Warning);

            }
        }

        #region [Multi Subscription]
        /// <summary>
        /// Finds the tokens of the rows currently on screen: it takes the top visible index as
        /// start, estimates the end index, then either fills lstExistingItems on the first call or
        /// builds a new list to compare with it. When the lists match and the call is not from a
        /// scroll, tokens are pruned using symbolExchangeList. It returns the stored list, or null
        /// if an outer exception occurs.
        /// </summary>
        public List<MarketWatchItem> SubUnSubRows(bool FromGridViewScroll)
        {
            try
            {
                List<MarketWatchItem> subscribe = new List<MarketWatchItem>();

                var objGrid = gvDetailTable.View as TableView;
                if (objGrid == null) return null;

                // The start is TopRowIndex and is used directly as a row handle in the loops
                // below.
                int startRowIndex = objGrid.TopRowIndex;
                int endRowIndex = 0;

                // With a content presenter the end is scroll offset plus viewport height;
                // otherwise it comes from pixel height, e.g. height 346 and row height 20 give
                // (346 - 46) / 20 = 15; with no height yet it falls back to the last visible
                // index.
                if (gvDetailTable1.ScrollElement is ScrollContentPresenter)
                {
                    endRowIndex = Convert.ToInt32(GetScrollViewer().VerticalOffset + GetScrollViewer().ViewportHeight);
                }
                else if (gvDetailTable1.ActualHeight > 0)
                {
                    endRowIndex = (int)((gvDetailTable1.ActualHeight - 46) / gvDetailTable1.ActualRowHeight);
                }
                else
                {
                    endRowIndex = gvDetailTable.VisibleRowCount - 1;
                }

                if (gvDetailTable.IsValidRowHandle(startRowIndex) == false) startRowIndex = objGrid.TopRowIndex;
                int lastRowIndex;
                // The end index is used only if it is a valid row handle; otherwise
                // VisibleRowCount serves as an exclusive bound, e.g. 10 rows and end 15 give
                // lastRowIndex 10 and a loop up to 9.
                if (gvDetailTable.IsValidRowHandle(endRowIndex)) lastRowIndex = endRowIndex;
                else lastRowIndex = gvDetailTable.VisibleRowCount;

                // First call: rows go straight into lstExistingItems, and subscribe stays empty,
                // so the comparison below is skipped.
                if (lstExistingItems == null || lstExistingItems.Count <= 0)
                {
                    // Inclusive loop when lastRowIndex is a real row; if a valid end also equals
                    // VisibleRowCount, this first branch wins.
                    if (lastRowIndex == endRowIndex)
                    {
                        for (int i = startRowIndex; i <= lastRowIndex; i++)
                        {
                            THCallDetails row = (THCallDetails)gvDetailTable.GetRow(i);
                            if (row != null)
                            {
                                // Rows without a positive token are skipped, so only subscribable
                                // instruments are listed.
                                if (row.Token > 0)
                                {
                                    lstExistingItems.Add(new MarketWatchItem
                                    {
                                        ExchangeName = Convert.ToString(row.Exchange),
                                        Token = row.Token.ToString(),
                                        InstrumentType = row.OptionType,
                                        Exchange = row.Exchange,
                                    });
                                }
                            }
                        }
                    }
                    else if (lastRowIndex == gvDetailTable.VisibleRowCount)
                    {
                        for (int i = startRowIndex; i < lastRowIndex; i++)
                        {
                            THCallDetails row = (THCallDetails)gvDetailTable.GetRow(i);
                            if (row != null)
                            {
                                if (row.Token > 0)
                                {
                                    lstExistingItems.Add(new MarketWatchItem
                                    {
                                        ExchangeName = Convert.ToString(row.Exchange),
                                        Token = row.Token.ToString(),
                                        InstrumentType = row.OptionType,
                                        Exchange = row.Exchange,
                                    });
                                }
                            }
                        }
                    }
                }

                else if (lastRowIndex == endRowIndex)
                {
                    // Later calls build subscribe with the same bounds rules, leaving
                    // lstExistingItems to compare against.
                    for (int i = startRowIndex; i <= lastRowIndex; i++)
                    {
                        THCallDetails row = (THCallDetails)gvDetailTable.GetRow(i);
                        if (row != null)
                        {
                            if (row.Token > 0)
                            {
                                subscribe.Add(new MarketWatchItem
                                {
                                    ExchangeName = Convert.ToString(row.Exchange),
                                    Token = row.Token.ToString(),
                                    InstrumentType = row.OptionType,
                                    Exchange = row.Exchange,
                                });
                            }
                        }
                    }
                }
                else if (lastRowIndex == gvDetailTable.VisibleRowCount)
                {
                    for (int i = startRowIndex; i < lastRowIndex; i++)
                    {
                        THCallDetails row = (THCallDetails)gvDetailTable.GetRow(i);
                        if (row != null)
                        {
                            if (row.Token > 0)
                            {
                                subscribe.Add(new MarketWatchItem
                                {
                                    ExchangeName = Convert.ToString(row.Exchange),
                                    Token = row.Token.ToString(),
                                    InstrumentType = row.OptionType,
                                    Exchange = row.Exchange,
                                });
                            }
                        }
                    }
                }

                // The comparison runs only when both lists have items.
                if (lstExistingItems.Count > 0 && subscribe.Count > 0)
                {
                    try
                    {
                        ItemCompare comparer = new ItemCompare();
                        // check ends true only when every existing item is in subscribe by
                        // ItemCompare and the counts are equal; existing {A, B} against subscribe
                        // {A, B, C} gives false.
                        bool check = lstExistingItems.All(item => subscribe.Contains(item, comparer));
                        if (check)
                        {
                            if (lstExistingItems.Count == subscribe.Count) check = true;
                            else if (lstExistingItems.Count != subscribe.Count) check = false;
                        }
                        // Pruning happens only when the visible set is unchanged and the call is
                        // not from a scroll; view_ScrollStop always passes true, so it skips this.
                        if (!FromGridViewScroll && check)
                        {
                            // mergedlst and copyobj are copies so that subscribe and
                            // symbolExchangeList can be changed inside the loops; removing from a
                            // collection while enumerating that same collection throws
                            // InvalidOperationException.
                            List<MarketWatchItem> mergedlst = new List<MarketWatchItem>();
                            mergedlst.AddRange(subscribe);
                            Dictionary<string, List<string>> copyobj = new Dictionary<string, List<string>>();
                            foreach (var item in symbolExchangeList)
                            {
                                copyobj.Add(item.Key, item.Value);
                            }
                            foreach (var item in copyobj)
                            {
                                foreach (var item1 in mergedlst)
                                {
                                    if (item.Key == item1.Token)
                                    {
                                        List<string> lstData = new List<string>();
                                        lstData.AddRange(item.Value);
                                        // A token whose list has more than one entry is removed
                                        // from subscribe; with one or no entries its key is
                                        // removed from the shared dictionary and the token stays
                                        // subscribed.
                                        if (lstData.Count > 1)
                                        {
                                            subscribe.Remove(item1);
                                        }
                                        else if (lstData.Count <= 1)
                                        {
                                            symbolExchangeList.Remove(item1.Token);
                                        }
                                    }
                                }
                            }
                        }
                        // Only a non-empty subscribe replaces the stored list, so an empty result
                        // keeps the previous rows, and the returned list is the stored one.
                        if (subscribe != null && subscribe.Count > 0)
                        {
                            lstExistingItems = subscribe;
                        }
                    }
                    catch (Exception Ex)
                    {
                        // An inner failure is logged and the method still returns the current
                        // lstExistingItems.
                        GeneralEvents.Reference.Instance_LogException(this, Ex.ToString());
                    }
                }
                return lstExistingItems;
            }
            catch (Exception ex)
            {
                // On an outer failure the method returns null, which view_ScrollStop stores in
                // lstSubscribe.
                GeneralEvents.Reference.Instance_LogException(this, "Error in SubUnSubRows" + ex.ToString());
                return null;
            }
        }

        private void view_ScrollStop(object sender, RoutedEventArgs e)
        {
            // Only CallWatch mode manages subscriptions; in Status mode this does nothing.
            if (vm.windowtype == "CallWatch")
            {
                // The previous lstSubscribe is copied into the cleared DashBoardSubscribeExisting
                // before it is overwritten, so ProcessSubUnsubscription sees both the old and the
                // new lists.
                TradeHunterBusinessObjects.Reference.DashBoardSubscribeExisting.Clear();
                if (TradeHunterBusinessObjects.Reference.lstSubscribe != null)
                {
                    TradeHunterBusinessObjects.Reference.DashBoardSubscribeExisting.AddRange(TradeHunterBusinessObjects.Reference.lstSubscribe);

                }
                // true marks the call as coming from a scroll, so SubUnSubRows skips its pruning
                // step.
                TradeHunterBusinessObjects.Reference.lstSubscribe = SubUnSubRows(true);
                TradeHunterBusinessObjects.Reference.ProcessSubUnsubscription(true);
            }
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Queued with BeginInvoke instead of running inside Loaded, so the visible range is
            // computed after the work already waiting on the dispatcher.
            Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
            {
                view_ScrollStop(null, null);
            }), new object[0]);
        }

        public void WindowClosed()
        {
            try
            {
                // false is passed on close; of the event handlers hooked in the constructor, only
                // OnFilterChanged is removed here.
                TradeHunterBusinessObjects.Reference.ProcessSubUnsubscription(false);
                vm.OnFilterChanged -= Vm_OnFilterChanged;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error on WindowClosed", Ex);
            }
        }

        private void grdDetail_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Typed search runs only when IsMouseHoveringOnMarketWatch is 0.
                if (Utility.IsMouseHoveringOnMarketWatch == 0)
                {
                    // Arrow keys clear the search text, so moving with the arrows is not followed
                    // by a search.
                    if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down) { lblInput.Text = string.Empty; }
                    if (e.Key == Key.Back)
                    {
                        // Backspace removes one character, and the search below then runs again
                        // with the shorter text.
                        if (!string.IsNullOrEmpty(lblInput.Text) && lblInput.Text.Length > 0)
                        {
                            lblInput.Text = lblInput.Text.Substring(0, lblInput.Text.Length - 1);
                        }
                    }
                    if (e.Key == Key.Delete)
                    {
                        // Delete clears the text and toggles IsSearching; turning it off also
                        // resets IsContinueSearching.
                        lblInput.Text = "";

                        if (!IsSearching)
                        {
                            IsSearching = true;
                        }
                        else
                        {
                            IsSearching = false;
                            IsContinueSearching = false;
                        }

                    }
                    else if (e.Key == Key.Escape)
                    {
                        // Escape clears the text, and the search below is skipped for it.
                        lblInput.Text = "";
                    }
                    else if (Convert.ToInt32(e.Key) >= 44 && Convert.ToInt32(e.Key) <= 69 || Convert.ToInt32(e.Key) >= 34 && Convert.ToInt32(e.Key) <= 43 || Convert.ToInt32(e.Key) >= 74 && Convert.ToInt32(e.Key) <= 83 || e.Key == Key.Separator || e.Key == Key.Space)
                    {
                        // Keys in the three listed Key ranges, plus Separator and Space, add one
                        // character: Space a blank, Separator a period, a digit key from either
                        // row its digit, any other key whose name is one character that name;
                        // other keys add nothing.
                        string k = e.Key.ToString();
                        if (e.Key == Key.Space)
                        { this.lblInput.Text += " "; }
                        else if (e.Key == Key.Separator)   //***** For Period Char
                        {
                            lblInput.Text += ".";
                        }
                        else if (e.Key == Key.NumPad0 || e.Key == Key.D0) //***** For Numeric Char.
                        {
                            lblInput.Text += "0";
                        }
                        else if (e.Key == Key.NumPad1 || e.Key == Key.D1) //***** For Numeric Char
                        { lblInput.Text += "1"; }
                        else if (e.Key == Key.NumPad2 || e.Key == Key.D2) //***** For Numeric Char
                        { lblInput.Text += "2"; }
                        else if (e.Key == Key.NumPad3 || e.Key == Key.D3) //***** For Numeric Char.
                        { lblInput.Text += "3"; }
                        else if (e.Key == Key.NumPad4 || e.Key == Key.D4) //***** For Numeric Char.
                        { lblInput.Text += "4"; }
                        else if (e.Key == Key.NumPad5 || e.Key == Key.D5) //***** For Numeric Char.
                        { lblInput.Text += "5"; }
                        else if (e.Key == Key.NumPad6 || e.Key == Key.D6) //***** For Numeric Char.
                        { lblInput.Text += "6"; }
                        else if (e.Key == Key.NumPad7 || e.Key == Key.D7) //***** For Numeric Char.
                        { lblInput.Text += "7"; }
                        else if (e.Key == Key.NumPad8 || e.Key == Key.D8) //***** For Numeric Char.
                        { lblInput.Text += "8"; }
                        else if (e.Key == Key.NumPad9 || e.Key == Key.D9) //***** For Numeric Char
                        { lblInput.Text += "9"; }
                        else if (k.Length == 1)
                        { lblInput.Text += e.Key.ToString(); }
                    }
                    // The count is read after the text is updated so the search uses the current
                    // grid rows.
                    int rowCnt = gvDetailTable.VisibleRowCount;
                    if (lblInput.Text.Length > 0)
                    {

                        // Searching needs non-empty text, at least one row and a key other than
                        // Escape or Delete.
                        if (e.Key != Key.Escape && e.Key != Key.Delete && rowCnt > 0)
                        {
                            bool IsFound = false;
                            // The search starts at the focused row, or at row 0 when the focus is
                            // outside 0 to rowCnt - 1.
                            int startRow = gvDetailTable1.FocusedRowHandle;
                            if (startRow < 0 || startRow >= rowCnt)
                            {
                                startRow = 0;
                            }
                            int currentRow = startRow;
                            // Visits each row once and wraps at rowCnt; with 5 rows and focus on 3
                            // it checks 3, 4, 0, 1, 2, so a focused row that still matches keeps
                            // the focus.
                            do
                            {
                                if (gvDetailTable.GetCellValue(currentRow, colCallRefNo) != null)
                                {
                                    // A match is any CallRefNo whose text contains the typed text,
                                    // not only one that starts with it.
                                    if (gvDetailTable.GetCellValue(currentRow, colCallRefNo).ToString().Contains(lblInput.Text.ToString()))
                                    {
                                        gvDetailTable1.FocusedRowHandle = currentRow;
                                        gvDetailTable1.ScrollIntoView(currentRow);
                                        IsFound = true;
                                        break;
                                    }
                                }
                                currentRow++;
                                if (currentRow == rowCnt)
                                {
                                    currentRow = 0;
                                }
                            } while (currentRow != startRow);
                            // With no match the last character is dropped, so the text stays one
                            // that matched; typing "12" with no row containing it leaves "1".
                            if (!string.IsNullOrEmpty(lblInput.Text) && IsFound == false)
                            {
                                lblInput.Text = lblInput.Text.Substring(0, lblInput.Text.Length - 1);
                            }

                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException(this, Ex.ToString());
            }
        }

        #region 
        public bool isPreDefine { set; get; }

        public bool IsEditable { set; get; }
        public bool IsAutoSave { set; get; }

        #endregion
        private void cmbTradeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only the Status mode reacts; the filter is rebuilt and the view model is told to
                // refresh.
                if (vm.windowtype == "Status")
                {
                    Gvtable1_Loding();
                    vm.NotifyChanged();
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error cmbTradeType_SelectionChanged", Ex);
            }
        }

        private void btnShowForTradeHScanner_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the grid filter from the current selections without any server request.
            Gvtable1_Loding();
        }

        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                StringBuilder sbWhereCondFilter = new StringBuilder();

                if (vm.windowtype == "Status")
                {
                    // When IsPerformValid returns true, nothing is requested and activeFilter is
                    // left unchanged, but the finally block still disables Show.
                    if (vm.IsPerformValid())
                        return;

                    // The From date starts at day start and the To date is written with 23:59:59,
                    // so the whole last day counts; this replaces the filter built by
                    // Gvtable1_Loding.
                    sbWhereCondFilter.Append((sbWhereCondFilter.Length > 0) ? " AND " : "").Append("(Timestamp >= '" + vm.selectedFromDate.ToString("dd/MMM/yyyy") + "') ");
                    sbWhereCondFilter.Append(" AND (Timestamp <= '" + vm.selectedToDate.ToString("dd/MMM/yyyy 23:59:59") + "') ");

                    gvDetailTable.FilterString = sbWhereCondFilter.ToString();
                    // Key|value pairs in the form
                    // CLIENTID|code|FROMDATE|dd/MMM/yyyy|TODATE|dd/MMM/yyyy|STRATEGYID|number, the
                    // last being the strategy enum's integer value.
                    string strRequest = "CLIENTID|" + Utility.ClientCode +
                                        "|FROMDATE|" + vm.selectedFromDate.ToString("dd/MMM/yyyy") +
                                        "|TODATE|" + vm.selectedToDate.ToString("dd/MMM/yyyy") +
                                        "|STRATEGYID|" + (int)vm.selectedStrategyID.Key;
                    GeneralEvents.Reference.Instance_LogException(null, "Requesting trade hunter performance data");
                    TradeHunterBusinessObjects.Reference.RequestforTradeHunter(false, Constants.TradeRequestTranCode.STATUS_DATA, strRequest);
                    fromDate = vm.selectedFromDate;
                    toDate = vm.selectedToDate;
                    // Lets the view model react to the range and strategy just requested.
                    vm.PerformanceFilterChanged();
                }

                // Recorded in both modes; Vm_OnFilterChanged compares the live selections with it
                // to decide when Show is enabled again.
                vm.activeFilter = new PerfFilter
                {
                    FromDate = vm.selectedFromDate,
                    ToDate = vm.selectedToDate,
                    StrategyID = vm.selectedStrategyID.Key
                };
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error in Call Show", Ex);
            }
            finally
            {
                // Show is disabled after each Status click; Vm_OnFilterChanged enables it once the
                // selection differs from activeFilter, and MskShowManually enables it on the
                // business layer's event.
                if (vm.windowtype == "Status")
                {
                    btnShow.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Builds two AND-joined conditions side by side: one with grid column names for
        /// FilterString, one with the combos' Tag values stored in whereCondStrategy.
        /// </summary>
        private void Gvtable1_Loding()
        {
            try
            {

                StringBuilder sbWhereCondFilter = new StringBuilder();
                StringBuilder sbWhereCondStrategy = new StringBuilder();
                // Caveat strategies filter by time frame and caveat type; every other strategy
                // filters by expiry and strike.
                if (vm.selectedStrategyID.Key == eStrategyType.Caveat)
                {
                    ChartTimeFrames timeFrame = cmbTimeFrame.SelectedItem as ChartTimeFrames;
                    KeyValuePair<CeveatType, string>? cevetaType = cmbCevetaType.SelectedItem as KeyValuePair<CeveatType, string>?;
                    if (timeFrame != null && !string.IsNullOrEmpty(timeFrame.TimeFrameCaption))
                    {
                        // Each clause is prefixed with " AND " only when its builder already holds
                        // text, so the first clause has no leading AND.
                        sbWhereCondFilter.Append((sbWhereCondFilter.Length > 0) ? " AND " : "").Append("ActiveTimePeriod=" + timeFrame.TimeFrameCaption + " ");
                        sbWhereCondStrategy.Append((sbWhereCondStrategy.Length > 0) ? " AND " : "").Append(Convert.ToString(cmbTimeFrame.Tag) + "=" + timeFrame.TimeFrameCaption + " ");
                    }
                    // The "-- Select --" entry with key 0 is excluded by the key check.
                    if (cevetaType.HasValue && (int)cevetaType.Value.Key > 0)
                    {
                        if (sbWhereCondFilter.Length > 0)
                            sbWhereCondFilter.Append(" AND ");

                        sbWhereCondFilter.Append("ShareModeName=" + cevetaType.Value.Value + " ");
                        sbWhereCondStrategy.Append((sbWhereCondStrategy.Length > 0) ? " AND " : "").Append(Convert.ToString(cmbCevetaType.Tag) + "=" + cevetaType.Value.Value + " ");
                    }
                }
                else
                {
                    // Expiry and strike apply only with an id above 0; with strike price 100, no
                    // expiry and Status strategy key 2 the filter becomes "StrikePrice=100  AND
                    // ShareMode=2 ".
                    if (vm.selectedExpiry.ExpiryId > 0)
                    {
                        sbWhereCondFilter.Append((sbWhereCondFilter.Length > 0) ? " AND " : "").Append("ExpiryDate=" + vm.selectedExpiry.ExpiryDate + " ");
                        sbWhereCondStrategy.Append((sbWhereCondStrategy.Length > 0) ? " AND " : "").Append(Convert.ToString(cmbExpiryList.Tag) + "=" + Convert.ToString(vm.selectedExpiry) + " ");
                    }
                    if (vm.selectedStrikePrice.StrikeId > 0)
                    {
                        sbWhereCondFilter.Append((sbWhereCondFilter.Length > 0) ? " AND " : "").Append("StrikePrice=" + vm.selectedStrikePrice.StrikePrice + " ");
                        sbWhereCondStrategy.Append((sbWhereCondStrategy.Length > 0) ? " AND " : "").Append(Convert.ToString(cmbStrikePriceType.Tag) + "=" + vm.selectedStrikePrice.StrikePrice + " ");
                    }
                    else
                    {
                        // With no strike picked, only rows with a positive strike price are shown.
                        sbWhereCondFilter.Append((sbWhereCondFilter.Length > 0) ? " AND " : "").Append("StrikePrice > 0");
                        sbWhereCondStrategy.Append((sbWhereCondStrategy.Length > 0) ? " AND " : "").Append(Convert.ToString(cmbStrikePriceType.Tag) + " > 0");
                    }
                }

                if (vm.windowtype == "Status")
                {
                    // The strategy clause is added only in Status mode and only for a key above 0.
                    if ((int)vm.selectedStrategyID.Key > 0)
                    {
                        sbWhereCondFilter.Append((sbWhereCondFilter.Length > 0) ? " AND " : "").Append("ShareMode=" + (int)vm.selectedStrategyID.Key + " ");
                        sbWhereCondStrategy.Append((sbWhereCondStrategy.Length > 0) ? " AND " : "").Append(Convert.ToString(cmbTradeType.Tag) + "=" + (int)vm.selectedStrategyID.Key + " ");
                    }
                    
                }

                // FilterString is replaced as a whole, so a date filter set earlier by
                // btnShow_Click is dropped here.
                gvDetailTable.FilterString = sbWhereCondFilter.ToString();
                whereCondStrategy = sbWhereCondStrategy.ToString();
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error in Call Show", Ex);
            }
        }
        void Vm_OnFilterChanged()
        {
            try
            {
                // activeFilter stays null until the first Show click that gets past validation, so
                // nothing is enabled before that.
                if (vm.activeFilter != null)
                {
                    if (vm.windowtype == "Status")
                    {
                        // Show is enabled when the From date, the To date or the strategy differs
                        // from the one last shown; matching again does not disable it.
                        if (vm.activeFilter.FromDate != vm.selectedFromDate || vm.activeFilter.ToDate != vm.selectedToDate || vm.activeFilter.StrategyID != vm.selectedStrategyID.Key)
                        {
                            btnShow.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Hunter", Ex);
            }
        }

        private void cmbSelectedStrategyTypeChange(eStrategyType obj)
        {
            try
            {
                // Caveat shows panelGroup1 under the "CEVETA :" heading; any other strategy shows
                // panelMain under "UNDERLYING :".
                if (obj == eStrategyType.Caveat)
                {
                    gridcolumn1.Header = "CEVETA :";
                    panelGroup1.Visibility = Visibility.Visible;
                    panelMain.Visibility = Visibility.Collapsed;
                }
                else
                {
                    gridcolumn1.Header = "UNDERLYING :";
                    panelGroup1.Visibility = Visibility.Collapsed;
                    panelMain.Visibility = Visibility.Visible;
                }

            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Instance_LogException("Error on cmbSelectedStrategyTypeChange", Ex);
            }
        }

        /// <summary>
        /// The scroll viewer of the grid's rows, where the view scrolls through a content presenter.
        /// </summary>
        private ScrollViewer GetScrollViewer()
        {
            // Returns null when the scroll element is not a presenter; SubUnSubRows calls it only
            // after checking that it is one.
            ScrollContentPresenter presenter = gvDetailTable1.ScrollElement as ScrollContentPresenter;
            return presenter == null ? null : presenter.ScrollOwner;
        }
    }
}
