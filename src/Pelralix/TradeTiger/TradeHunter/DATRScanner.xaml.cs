/*
 * Shows Trade Hunter DATR scanner results in a DevExpress grid and keeps live price subscriptions
 * limited to the rows on screen. The constructor and the refresh button send a DATR request. When
 * the business layer reports the reply complete, the grid's RealTimeSource gets the new call list
 * and a subscription pass is queued on the UI dispatcher. Each pass in SubscribeUnSubscribe
 * rebuilds the visible rows into previousItems through ProcessVisibleScrips and subscribes or
 * unsubscribes them, and after a scroll it diffs them against the previous pass. Row menus,
 * double-click and the order method map grid row handles back to calls through GetCallRecord, and
 * UnSubscribe detaches the completion handler and releases the visible rows.
 */
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.ObjectModel;


namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Interaction logic for DATRScanner.xaml
    /// </summary>
    public partial class DATRScanner : UserControl
    {
        #region Class Level Variable
        /// <summary>
        /// Wraps the call collection for the grid. Its DataSource is replaced, not merged, on each
        /// initialize and each completed reply, and GetCallRecord finds records only while that
        /// source is an ObservableCollection of THDATRCalls.
        /// </summary>
        private RealTimeSource mTHCalls = null;
        public RealTimeSource THCalls { get { return mTHCalls; } set { mTHCalls = value; } }

        /// <summary>
        /// Filled in InitializeDATRScanner together with the calls; btnShow_Click reads the
        /// selected benchmark items as IndexCodeName to take their index names.
        /// </summary>
        private ObservableCollection<IndexCodeName> mTHCallIndexes;
        public ObservableCollection<IndexCodeName> THCallIndexes { get { return mTHCallIndexes; } set { mTHCallIndexes = value; } }

        /// <summary>
        /// Rows of the most recent subscription pass. SubscribeUnSubscribe clears it and
        /// ProcessVisibleScrips refills it from the visible rows, so between passes it holds the
        /// last set that was sent.
        /// </summary>
        List<MarketWatchItem> previousItems = new List<MarketWatchItem>();
        /// <summary>
        /// Scratch copy of the previous pass's rows, used to find rows that have left the view so
        /// they can be unsubscribed.
        /// </summary>
        List<MarketWatchItem> fromScrollSubscriber = new List<MarketWatchItem>();
        #endregion

        #region Constructor
        public DATRScanner()
        {
            // Sends the DATR result request as soon as the control is built, with the login ID and
            // client code joined by the pipe separator constant; the reply is read by
            // InitializeDATRScanner or by the completion handler it attaches.
            InitializeComponent();
            TradeHunterBusinessObjects.Reference.RequestforTradeHunter(false, TradeRequestTranCode.TradeHunterDATRResult, string.Concat(Utility.ClientLoginID, Constants.PipeSeperator, Utility.ClientCode));
        }
        #endregion

        #region Initialize
        public void InitializeDATRScanner()
        {
            try
            {
                Utility.WPFParent.SetUserControlInWaitCursor(this, this);
                // The source is created once, so later calls only swap its DataSource.
                if (THCalls == null)
                    THCalls = new RealTimeSource();

                THCalls.DataSource = TradeHunterBusinessObjects.Reference.GetTHDATRCalls();
                THCallIndexes = TradeHunterBusinessObjects.Reference.GetTHDATRCallIndexes();
                // The flag is cleared again in UnSubscribe.
                Constants.IsTHDATRScannerOpen = true;
                // Both filter combos start empty; if they stay empty, btnShow_Click sets an empty
                // filter string.
                cmbTimeFrequency.EditValue = null;
                cmbBenchmark.EditValue = null;
                // Attached here rather than in the constructor, so a reply that completes before
                // initialization reaches the grid only through the reads just above.
                TradeHunterBusinessObjects.OnTHScannerDataCompleted += TradeHunterBusinessObjects_THDATRScannerDataCompletedEvents;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Exception occured in InitializeDailyAveragesScanner function of DailyAveragesScanner.xaml.cs. Exception is : ", ex);
            }
        }

        void TradeHunterBusinessObjects_THDATRScannerDataCompletedEvents(eAccessModule arg)
        {
            try
            {
                // Completions for other module values are ignored here.
                if (arg == eAccessModule.THDATRScannerRequests)
                {
                    if (THCalls == null)
                        THCalls = new RealTimeSource();
                    THCalls.DataSource = TradeHunterBusinessObjects.Reference.GetTHDATRCalls();
                    // Queued on the main window's dispatcher because the pass reads grid rows and
                    // scroll offsets, which WPF allows only on the UI thread. Passing true for the
                    // scroll flag makes the pass diff against the previous rows and unsubscribe
                    // those no longer visible.
                    Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.SubscribeUnSubscribe(true, true);
                    }));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Exception occured in OrdersDataCompletedEvents function of DATRScanner.xaml.cs. Exception is : ", ex);
            }
        }
        #endregion

        #region Public Methods

        public void PlaceOrder(BuySellType buySell, bool isShortCut, IgOrderType orderType = IgOrderType.Market, bool isSam = false)
        {
            try
            {
                // When the new order control is off, the method does nothing.
                if (Constants.IsNewOrderControl)
                {
                    // A null result, from no focused row or a failed lookup, ends the method
                    // without placing an order.
                    THDATRCalls callDetail = GetCallRecord(gvDetail.FocusedRowHandle);
                    if (callDetail == null)
                        return;

                    PriceDetails objPriceDetail = new PriceDetails();
                    objPriceDetail.ScripName = callDetail.Ticker;
                    objPriceDetail.Exchange = callDetail.Exchange;
                    // If TotalQuantity cannot be converted to an Int32, the catch below logs the
                    // exception and no order is placed.
                    objPriceDetail.Quantity = Convert.ToInt32(callDetail.TotalQuantity);
                    OrderServices.OrderTypeRights.PlaceOrder(objPriceDetail, buySell, orderType, isSam);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Exception occurred in PlaceOrder function of THDATRScanner.xaml.cs ", ex);
            }
        }
        #endregion
        #region Private Methods
        #region Gird Events
        private void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                // Only the column-header menu is changed; other menus are left as built.
                if (e.MenuType != GridMenuType.Column)
                {
                    return;
                }

                // Hides every customization item except those named mnuModify and mnuCancel. An
                // item that is not a BarItem throws on the cast, which is logged and stops the
                // loop, so later items are left unchanged.
                for (int i = 0; i < e.Customizations.Count; i++)
                {
                    ((BarItem)e.Customizations[i]).IsVisible = (((BarItem)e.Customizations[i]).Name == "mnuModify" || ((BarItem)e.Customizations[i]).Name == "mnuCancel");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Excpetion occurred in gvDetail_ShowGridMenu fucntion of THDATRScanner.xaml.cs. ", ex);
            }
        }

        private void grdDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Hit-testing the clicked element gives the row under the mouse. Negative handles,
                // such as group rows or clicks outside data rows, are ignored.
                TableViewHitInfo hitInfo = gvDetail.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hitInfo.RowHandle >= 0)
                {
                    THDATRCalls row = GetCallRecord(hitInfo.RowHandle);
                    if (row == null)
                        return;
                    // Opens the same view as the View Chart menu, using the clicked row's
                    // exchange, security code and trimmed ticker.
                    GeneralEvents.Reference.CommonOnlineOrderShow(row.Exchange, row.SecurityCode, false, row.Ticker.Trim(), 4);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Exception occurred in grdDetail_MouseDoubleClick function of DATRScanner.xaml.cs ", ex);
            }
        }
        #endregion

        #region Menu Events
        private void mnuSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl grid = grdDetail;
                if (grid != null)
                {
                    // This is a direct cast, so a view that is not a TableView throws here and the
                    // catch aborts the save.
                    TableView tv = (TableView)grid.View;
                    string subFolderName = "TH";
                    // Makes sure the reports\TH folder under application data exists so the dialog
                    // can open in it.
                    DirectoryInfo reportFolder = new DirectoryInfo(Path.Combine(FoldersPath.Reference.ApplicationDataPath, @"reports\", subFolderName));
                    if (!reportFolder.Exists)
                    {
                        reportFolder.Create();
                    }

                    System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                    dialog.Filter = "PDF files (*.pdf)|*.pdf";
                    dialog.InitialDirectory = Path.Combine(FoldersPath.Reference.ApplicationDataPath, @"reports\", subFolderName);
                    dialog.FileName = subFolderName;
                    dialog.Title = subFolderName;
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        PrintableControlLink link = new PrintableControlLink(tv);
                        // Any name that has ".pdf" after its first character is exported as PDF;
                        // every other name takes the Excel path.
                        if (dialog.FileName.IndexOf(".pdf") > 0)// save as pdf
                            link.ExportToPdf(dialog.FileName);
                        else
                        {
                            // save as excel..
                            using (MemoryStream mem = new MemoryStream())
                            {
                                // The layout is saved before AutoWidth is switched off. The stream
                                // is rewound to its start so RestoreLayoutFromStream can read it
                                // back and return the columns to their on-screen layout after the
                                // export.
                                grid.SaveLayoutToStream(mem);
                                long position = mem.Seek(0, SeekOrigin.Begin);
                                tv.AutoWidth = false;
                                tv.ExportToXls(dialog.FileName, new XlsExportOptions { ShowGridLines = true });
                                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Records saved to excel\n" + dialog.FileName, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                tv.AutoWidth = true;
                                grid.RestoreLayoutFromStream(mem);
                            }
                            link.ExportToXlsx(dialog.FileName);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Excpetion occurred in mnuSaveReport_Click of THDATRScanner.xaml.cs", ex);
            }
        }

        private void mnuViewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the same mapping and null check as the double-click handler, driven by the
                // focused row instead of the mouse position.
                THDATRCalls callDetail = GetCallRecord(gvDetail.FocusedRowHandle);
                if (callDetail == null)
                    return;
                GeneralEvents.Reference.CommonOnlineOrderShow(callDetail.Exchange, callDetail.SecurityCode, false, callDetail.Ticker.Trim(), 4);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Excpetion occurred in mnuViewChart_Click of THDATRScanner.xaml.cs", ex);
            }
        }

        private void mnuAddToMW_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                THDATRCalls callDetail = GetCallRecord(gvDetail.FocusedRowHandle);
                if (callDetail == null)
                    return;

                // The insert call takes a list, so the single call is wrapped in a one-item list.
                // ScripCode gets the trimmed ticker, while ScripName keeps it untrimmed.
                List<MarketWatchItem> totalList = new List<MarketWatchItem>();
                MarketWatchItem scrip = null;

                scrip = new MarketWatchItem();
                scrip.ScripName = callDetail.Ticker;
                scrip.ScripCode = callDetail.Ticker.Trim();
                scrip.ExchangeName = callDetail.Exchange;
                // objMWItem refers to the same object as scrip, so setting Token here changes the
                // item that is added to the list next.
                MarketWatchItem objMWItem = scrip;
                objMWItem.Token = callDetail.SecurityCode.ToString();
                totalList.Add(scrip);
                GeneralEvents.Reference.MarketWatchItemInsert("DATRScanner_Menu", totalList);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Excpetion occurred in mnuAddToMW_Click of TrendChangerScanner.xaml.cs", ex);
            }
        }

        private void mnu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Menu items carry their action name in Tag, and items without a Tag are ignored.
                MenuItem mnu = sender as MenuItem;
                if (mnu == null || mnu.Tag == null)
                    return;
                // The Tag text is turned into an ActionName. An action other than Buy, Sell or
                // Quote matches no case, and nothing happens.
                ActionName action = Utility.ParseEnumValue<ActionName>(mnu.Tag.ToString(), true);

                switch (action)
                {
                    case ActionName.Buy:
                        // Buy and Sell pass the order types shown here rather than the Market
                        // default of PlaceOrder.
                        this.PlaceOrder(BuySellType.Buy, false, IgOrderType.M);
                        break;
                    case ActionName.Sell:
                        this.PlaceOrder(BuySellType.Sell, false, IgOrderType.L);
                        break;
                    case ActionName.Quote:
                        THDATRCalls objTH = GetCallRecord(gvDetail.FocusedRowHandle);
                        if (objTH != null)
                        {
                            // Holding Control while clicking passes true as the third argument.
                            GeneralEvents.Reference.LinkClickedForScripSummaryDetail(objTH.Ticker.Trim(), objTH.SecurityCode.ToString(), Keyboard.Modifiers == ModifierKeys.Control, Constants.TTModules.DATRScanner, false);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Excpetion occurred in mnu_Click of TrendChangerScanner.xaml.cs", ex);
            }
        }
        #endregion

        public void UnSubscribe()
        {
            try
            {
                // Cleared first, so code that checks the flag sees the scanner as closed.
                Constants.IsTHDATRScannerOpen = false;
                // Detached before the release pass, so a reply that completes later cannot start a
                // new subscription pass for this control.
                TradeHunterBusinessObjects.OnTHScannerDataCompleted -= TradeHunterBusinessObjects_THDATRScannerDataCompletedEvents;
                Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // With both flags false, the pass recomputes the visible rows and sends them
                    // as unsubscriptions in one call; if no rows are visible, nothing is sent.
                    this.SubscribeUnSubscribe(false, false);
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Exception occured in UnSubscribe function of DailyAveragesScanner.xaml.cs. Exception is : ", ex);
            }
        }
        #endregion

        #region Data Handling
        public void SubscribeUnSubscribe(bool isSubscribe, bool isFromGridViewScroll)
        {
            try
            {
                // The last pass's rows are copied aside before previousItems is cleared and
                // refilled, because ProcessVisibleScrips appends rather than replaces.
                fromScrollSubscriber.Clear();
                if (previousItems != null)
                {
                    if (previousItems.Count > 0)
                        fromScrollSubscriber.AddRange(previousItems.ToList());
                }
                previousItems.Clear();
                this.ProcessVisibleScrips();
                // A pass that is not from a scroll, or any unsubscribe, sends the current visible
                // rows in one call with the given flag. Only a subscribe after a scroll, or a
                // subscribe with no rows visible, reaches the branch below.
                if ((!isFromGridViewScroll || !isSubscribe) && previousItems != null && previousItems.Count > 0)
                {
                    GeneralEvents.Reference.SubscribeOrUnSubscribe(previousItems, isSubscribe, Constants.TTModules.DATRScanner);
                }
                else if (isSubscribe)
                {
                    if (fromScrollSubscriber != null && fromScrollSubscriber.Count > 0)
                    {
                        // Diffs by ScripCode. For example, with A, B and C from the last pass and
                        // C and D visible now, A and B are unsubscribed, then C and D are
                        // subscribed, so C is sent again with the new set.
                        var removeItems = fromScrollSubscriber.Where(x => !previousItems.Any(y => y.ScripCode == x.ScripCode)).ToList();
                        if (removeItems != null && removeItems.Count > 0)
                            GeneralEvents.Reference.SubscribeOrUnSubscribe(removeItems, false, Constants.TTModules.DATRScanner);
                        if (previousItems != null && previousItems.Count > 0)
                            GeneralEvents.Reference.SubscribeOrUnSubscribe(previousItems, true, Constants.TTModules.DATRScanner);
                    }
                    else
                    {
                        // With no previous rows to diff against, the visible rows are simply
                        // subscribed; if none are visible, nothing is sent.
                        if (previousItems != null && previousItems.Count > 0)
                        {
                            GeneralEvents.Reference.SubscribeOrUnSubscribe(previousItems, isSubscribe, Constants.TTModules.DATRScanner);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Excption occurred in SubscribeUnSubscribe function of THDATRScanner.xaml.cs ", ex);
            }
        }

        public void ProcessVisibleScrips()
        {
            try
            {
                // This starting count is overwritten below. The loop treats its indexes as row
                // handles, starting from the top visible row.
                int visibleCount = grdDetail.VisibleRowCount;
                TableView userView = grdDetail.View as TableView;
                if (userView == null)
                    return;
                // An invalid top handle falls back to 0, so the loop starts from the first row.
                int topRowIndex = userView.TopRowIndex;
                int bottomIndex = 0;
                if (!grdDetail.IsValidRowHandle(topRowIndex)) topRowIndex = 0;
                if (gvDetail.ScrollElement is ScrollContentPresenter)
                {
                    // When the rows scroll in a ScrollContentPresenter, the end is the vertical
                    // offset plus the viewport height, rounded by Convert.ToInt32.
                    bottomIndex = Convert.ToInt32(GetScrollViewer().VerticalOffset + GetScrollViewer().ViewportHeight);
                }
                else if (gvDetail.ActualHeight > 0.0)
                {
                    // Otherwise the end is estimated from the view height. For example, an
                    // ActualHeight of 506 and a RowMinHeight of 20 give (506 - 46) / 20 = 23,
                    // truncated by the cast.
                    bottomIndex = (int)((gvDetail.ActualHeight - 46) / gvDetail.RowMinHeight);
                }
                else
                {
                    // With no height yet, the end is taken from the visible row count.
                    bottomIndex = grdDetail.VisibleRowCount - 1;
                }
                // A valid bottom handle becomes the exclusive end of the loop; an out-of-range
                // estimate falls back to the full visible row count.
                if (grdDetail.IsValidRowHandle(bottomIndex))
                {
                    visibleCount = bottomIndex;
                }
                else
                {
                    visibleCount = grdDetail.VisibleRowCount;
                }

                // With a top of 5 and a valid bottom of 23, handles 5 to 22 are read.
                for (int i = topRowIndex; i < visibleCount; i++)
                {
                    THDATRCalls rec = GetCallRecord(i);
                    if (rec != null)
                    {
                        // Rows without a positive security code are skipped, so they are never
                        // subscribed.
                        if (rec.SecurityCode > 0)
                        {
                            // Items are appended to previousItems, so callers must clear it first,
                            // as SubscribeUnSubscribe does.
                            previousItems.Add(new MarketWatchItem { ScripCode = rec.Ticker.Trim(), Token = rec.SecurityCode.ToString(), ExchangeName = rec.Exchange, ScripName = rec.Ticker });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(this, " Exception Occured in ProcessVisibleScrips function" + ex.ToString());
            }
        }
        #endregion

        #region Events
        private void view_ScrollStop(object sender, RoutedEventArgs e)
        {
            // When scrolling stops, the pass diffs the old and new visible rows.
            this.SubscribeUnSubscribe(true, true);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs the first full subscription pass once the control is loaded, then clears the
            // benchmark combo.
            this.SubscribeUnSubscribe(true, false);
            cmbBenchmark.EditValue = null;
        }
        //Binding data to grid
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Descriptions of the selected time frequencies come first, then the names of the
                // selected benchmark indexes, joined with quote and comma separators. A comma is
                // added before the benchmark part only when frequencies were added.
                StringBuilder str = new StringBuilder();
                // time frequency selection
                ObservableCollection<object> cmbTimeFrequencySelection = cmbTimeFrequency.SelectedItems;
                if (cmbTimeFrequencySelection != null)
                {
                    if (cmbTimeFrequencySelection.Count > 0)
                    {
                        for (int i = 0; i < cmbTimeFrequencySelection.Count; i++)
                        {
                            EnumMemberInfo objTimeFrequency = cmbTimeFrequencySelection[i] as EnumMemberInfo;
                            // Selections that are not EnumMemberInfo items are skipped.
                            if (objTimeFrequency != null)
                                str.Append((i > 0 ? "'" : "") + (i == 0 ? "," : "") + "'" + objTimeFrequency.Description + "'" + (i == cmbTimeFrequencySelection.Count - 1 ? "'" : ""));
                        }
                    }
                }
                // benchmark Selection
                ObservableCollection<object> benchmarkSelect = cmbBenchmark.SelectedItems;
                if (benchmarkSelect != null)
                {
                    if (benchmarkSelect.Count > 0)
                    {
                        if (str.Length > 0)
                            str.Append(",");

                        for (int i = 0; i < benchmarkSelect.Count; i++)
                        {
                            // Selections that are not IndexCodeName items are skipped.
                            IndexCodeName iName = benchmarkSelect[i] as IndexCodeName;
                            if (iName != null)
                                str.Append((str.Length > 0 && i > 0 ? "'" : "") + (i == 0 ? "," : "") + "'" + iName.IndexName + "'" + (i == benchmarkSelect.Count - 1 ? "'" : ""));
                        }
                    }
                }
                // The built text replaces the grid's filter, and it is an empty string when
                // nothing was added.
                grdDetail.FilterString = str.ToString();
                // A full pass then subscribes the rows that are visible under the new filter.
                this.SubscribeUnSubscribe(true, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Exception occurred in btnShow_Click function of THDATRScanner.xaml.cs. Exception is : ", ex);
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sends the same request as the constructor. The grid updates when the completion
                // handler attached in InitializeDATRScanner receives the DATR completion.
                TradeHunterBusinessObjects.Reference.RequestforTradeHunter(false, TradeRequestTranCode.TradeHunterDATRResult, string.Concat(Utility.ClientLoginID, Constants.PipeSeperator, Utility.ClientCode));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler("Exception occured in btnRefresh_Click function of DailyAveragesScanner.xaml.cs. Exception is : ", ex);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Converts a grid row handle to an index in the underlying collection, so sorting and
        /// filtering do not return the wrong call. Negative handles return null. An index out of
        /// range throws, which is logged, and null is returned.
        /// </summary>
        /// <summary>
        /// The scroll viewer of the grid's rows, where the view scrolls through a content presenter.
        /// </summary>
        private ScrollViewer GetScrollViewer()
        {
            // Returns null when the scroll element is not a ScrollContentPresenter;
            // ProcessVisibleScrips calls this only after checking that it is one.
            ScrollContentPresenter presenter = gvDetail.ScrollElement as ScrollContentPresenter;
            return presenter == null ? null : presenter.ScrollOwner;
        }

        /// <summary>
        /// Shared by the order, menu, double-click and visible-row code. If THCalls is still null,
        /// the access throws and the catch returns null; a DataSource of any other type also
        /// returns null, without a log entry.
        /// </summary>
        private THDATRCalls GetCallRecord(int rowHandle)
        {
            try
            {
                if (rowHandle < 0)
                {
                    return null;
                }
                int finalRowHandle = grdDetail.GetListIndexByRowHandle(rowHandle);
                ObservableCollection<THDATRCalls> collection = THCalls.DataSource as ObservableCollection<THDATRCalls>;
                if (collection != null)
                    return collection.ElementAt(finalRowHandle);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(" Exception Occured in GetCallRecord function", ex);
            }
            return null;
        }

        private void cmb_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            try
            {

                if (sender == null)
                {
                    return;
                }
                ComboBoxEdit cmb = sender as ComboBoxEdit;
                if (cmb == null)
                    return;
                // When a combo closes with no value, a prompt is shown; the value stays null and
                // the filter is not changed here.
                if (cmb.EditValue == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Enter atleast one field value (TimeFrequency/Benchmark)");
                    cmb.EditValue = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler(" Exception occurred in cmb_PopupClosed function of THDATRScanner.xaml.cs", ex);
            }
        }
        #endregion
    }
}
