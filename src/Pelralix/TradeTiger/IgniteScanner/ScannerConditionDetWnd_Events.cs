/*
 * Handles the events of the scanner condition panel. Cancelling an edit restores the condition
 * grid and the And/Or choice from scanBackup. Starting a scan asks the scan handler to run it,
 * logs an analytics record and starts scanWorker. ScanResultView then parses the scan output into
 * market watch items and binds them to the result list. Choosing a saved strategy refills that
 * list from the per-strategy cache in lstRegisterWatchScrip, and the list's context menu shows
 * order and view items according to the exchange of the selected scrip.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using Xceed.FileSystem;
using Xceed.Zip;

namespace Pelralix.TradeTiger.IgniteScanner
{
    using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
    using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
    using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;

    public partial class ScannerConditionDetWnd : UserControl
    {
        #region button events
        /// <summary>
        /// Only an explicit Yes goes on, so No or a dismissed dialog (None) leaves everything
        /// unchanged. After that the toolbar returns to its non-editing state: add and save are
        /// enabled, and edit, rename, trigger, delete, trash, cancel, scan and the scan list are
        /// disabled. The grid rows are then restored from scanBackup and the condition list from
        /// the enabled condition set.
        /// </summary>
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CustomMessageBox.MessageBoxResult resultWarning = CustomMessageBox.Show("IgniteCancelMessage", GeneralEvents.Reference, MessageBoxButton.YesNo, MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.First);

                if (resultWarning == CustomMessageBox.MessageBoxResult.No || resultWarning == CustomMessageBox.MessageBoxResult.None)
                    return;

                btnEdit.IsEnabled = false;
                btnRename.IsEnabled = false;
                btnTrigger.Visibility = Visibility.Visible;
                btnTrigger.IsEnabled = false;
                btnDel.IsEnabled = false;
                btnAdd.IsEnabled = true;
                btnSave.IsEnabled = true;
                btnTrash.IsEnabled = false;
                btnCancel.IsEnabled = false;
                chknearBy.IsEnabled = false;
                btnScan.IsEnabled = false;
                cmbScanList.IsDropDownOpen = false;
                cmbScanList.IsEnabled = false;
                // ToList gives the grid its own new list, so the grid does not hold the backupData
                // list object that scanBackup.Clear is called on next.
                dxgTableView.ItemsSource = scanBackup.backupData.ToList();
                scanBackup.Clear();

                // The first enabled set is used. If no set is enabled, conditionSet is null,
                // reading Conditions throws, and the catch below shows the error.
                var conditionSet = igMain.Where(x => x.IsEnabled == true).FirstOrDefault();
                ScannerHelper.SetDataGridItemSource(lstConditions, conditionSet.Conditions);
                chknearBy.IsChecked = scanBackup.nearBy;

                // The value of the assignment to rdbAnd is negated for rdbOr, so the Or button
                // always gets the opposite state of the And button.
                rdbOr.IsChecked = !(rdbAnd.IsChecked = scanBackup.isAnd);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, GlobalConstants.ExceptionDetails + "btnCancel_Click " + ex.Message + " | " + ex.StackTrace);
            }
        }
        /// <summary>
        /// All the work runs inside Dispatcher.Invoke on the UI thread, so a caller on the scan
        /// worker thread blocks until the list is rebuilt. Each array in lstMi describes one
        /// instrument. Element 0 is the symbol, the last element goes to the parser as the
        /// instrument length, and every element after the first is gathered into the comma-joined
        /// columns of lstCol.
        /// </summary>
        public void ScanResultView(string scanData, List<string[]> lstMi)
        {
            try
            {
                var result = Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                {
                    this.ScanMemoryUsage();
                    this.lstSymbol.Clear();
                    this.lstInstrumentlength.Clear();
                    this.lstCol.Clear();

                    lstSymbol = lstMi.Select(c => c[0]).ToList();
                    lstInstrumentlength = lstMi.Select(c => c.Last()).ToList();
                    // This transposes rows into columns. For rows {"A","1","9"} and {"B","2","7"},
                    // Skip(1) gives index 0 → "1,2" and index 1 → "9,7". Shorter rows just add
                    // nothing to the higher indexes.
                    var res = lstMi.SelectMany(lstCol => lstCol.Skip(1).Select((x, i) => new { Index = i, Value = x })).GroupBy(x => x.Index, x => x.Value).Select(g1 => string.Join(",", g1)).ToList();
                    // A joined column is empty only when it holds a single empty value. With two
                    // or more rows it holds at least one comma, so it is kept even if every value
                    // was empty.
                    lstCol = res.Where(item => item.Length != 0).ToList();
                    res.Clear();
                    // An empty or null result is treated as no matches, and only the working lists
                    // are cleared. The bound list is still replaced afterwards, with whatever
                    // lstMarketWatchItems holds at that point.
                    strResult = ScanResultParser.ScanResult(scanData, 1, lstInstrumentlength);
                    if (string.IsNullOrEmpty(strResult))
                    {
                        this.lstSymbol.Clear();
                        this.lstInstrumentlength.Clear();
                        this.lstCol.Clear();
                    }
                    else
                    {
                        // All trailing commas are trimmed before the split, so an output of
                        // "11,12," gives ["11","12"] with no empty last entry.
                        List<string> list = strResult.TrimEnd(Constants.chrComma).Split(Constants.chrComma).ToList();
                        stringsDic.Clear();
                        // Entries are trimmed and de-duplicated before items are formed. The
                        // difference on the next line compares the untrimmed full list against
                        // those items.
                        lstMarketWatchItems = ScannerHelper.FormMarketWatchItems(list.Select(item => item.Trim()).Distinct().ToList());
                        List<string> diff = ScannerHelper.GetListDifference(list, lstMarketWatchItems);

                        // Codes in the difference are first passed to ScannerHelper.ReadCSVFile,
                        // then formed into items again and appended, so they reach the cache and
                        // the bound list too.
                        if (diff.Count > 0)
                        {
                            ScannerHelper.ReadCSVFile(diff);
                            lstMarketWatchItems.AddRange(ScannerHelper.FormMarketWatchItems(diff));
                        }
                        this.lstSymbol.Clear();
                        this.lstInstrumentlength.Clear();
                        this.lstCol.Clear();

                        ScannerHelper.SetInCacheList(lstMarketWatchItems);
                        // The total is the number of comma-separated values in the first column,
                        // so "11,12,13" gives Constants.strTotal followed by 3. With no columns it
                        // is "-".
                        string strTotalmatches = lstCol.Count() > 0 ? Constants.strTotal + lstCol[0].Split(Constants.chrComma).Length.ToString() : "-";
                        // The cast requires the control's Parent to be an IGN_TabItem, or it
                        // throws into the catch. The header reads as display name, item count and
                        // total, for example "Gainers - (12/-)".
                        Dispatcher.Invoke(delegate { this.InvoiceDisplay.Content = ((IGN_TabItem)this.Parent).DisplayName + " - (" + lstMarketWatchItems.Count + "/" + strTotalmatches + ")"; }, DispatcherPriority.ContextIdle);

                    }
                    this.listBind.ReplaceAll<long>(lstMarketWatchItems);
                    listScan.ItemsSource = this.listBind;
                }));
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, GlobalConstants.ExceptionDetails + "ScanResultView " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Turns a comma-separated list of scrip codes into comma-joined market watch item strings,
        /// and keeps only codes found in lstIndices. It returns "-1" when none match. On any
        /// exception it shows the error and returns an empty string, so "101,abc" gives an empty
        /// string even if 101 matched.
        /// </summary>
        string ScripMasterBatchFile(string strTemp)
        {
            try
            {
                string[] arrTempData = strTemp.Split(',');
                StringBuilder strInstrument = new StringBuilder();
                for (int i = 0; i < arrTempData.Length; i++)
                {
                    // Convert.ToInt32 runs inside the predicate, so a code is converted again for
                    // each index it is compared with. A non-numeric code throws only if lstIndices
                    // has entries, because an empty list never runs the predicate.
                    IndexCode indexcode = lstIndices.FirstOrDefault(item => item.ScripCode == Convert.ToInt32(arrTempData[i]));
                    if (indexcode != null)
                    {
                        strInstrument.Append(MarketWatchExtensions.FormMarketWatchItem(indexcode));
                        strInstrument.Append(Constants.chrComma);
                    }
                }
                // Trimming the trailing comma before counting makes "no match" mean nothing at all
                // was appended.
                if (strInstrument.ToString().TrimEnd(Constants.chrComma).Count() > 0)
                {
                    return strInstrument.ToString().TrimEnd(Constants.chrComma);
                }
                else
                {
                    return "-1";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, ex.ToString());

            }
            return string.Empty;
        }
        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException on a busy BackgroundWorker. A call
        /// during a running scan is therefore dropped, not queued, and the result view stays as it
        /// is.
        /// </summary>
        public void RestartWorkerThread()
        {
            if (!scanWorker.IsBusy)
            {
                scanWorker.RunWorkerAsync();
                listViewResult.Visibility = Visibility.Visible;
            }
        }

        private void dxgTableView_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
        }
        private void dxgTableView_InitNewRow(object sender, InitNewRowEventArgs e)
        {

        }
        /// <summary>
        /// The progress bar and trigger button change before the scan request goes out. The
        /// analytics record carries Status "Cancel" and marks the scan as predefined when its first
        /// two characters equal Constants.PREDEFINED_SCAN. Substring(0, 2) throws on an ID shorter
        /// than two characters, and nothing here catches it.
        /// </summary>
        void btnScan_Click(object sender, RoutedEventArgs e)
        {
            prgScan.IsIndeterminate = true;
            btnTrigger.IsEnabled = false;

            if (scanHandler != null)
                scanHandler.Scan(currentScanID, isIGScanner, currentScanSource);

            var uatScan = new UATScanner_Data { ScanID = this.currentScanID, Predefined = currentScanID.Substring(0, 2) == Constants.PREDEFINED_SCAN ? Constants.YES : Constants.NO, Status = "Cancel", IsIgniteUser = UserInfo.IsBasicModuleIncluded || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Scanner) };
            UserAnlyticsTrack.AddUserAnalytics(uatScan);

            #region Reset Controls

            // The same idle guard as in RestartWorkerThread keeps a second click during a scan
            // from throwing.
            if (!scanWorker.IsBusy)
            {
                scanWorker.RunWorkerAsync();
                listViewResult.Visibility = Visibility.Visible;
            }

            #endregion Reset Controls
        }

        #endregion end button events

        #region corelation with mw Framework events
        /// <summary>
        /// The selected strategy's text is the key for quote broadcasting and for the cached scrip
        /// list in lstRegisterWatchScrip. listBind is emptied first, so a missing key or a null
        /// cached list leaves the result list empty, not stale. When both a condition and a rule
        /// are selected, the right operand of the enabled set's collection whose Condition is
        /// "Condition" is opened.
        /// </summary>
        void listScan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.lastSelectedStrategy == null) return;
                if (this.lastSelectedStrategy.SelectedItem == null) return;

                this.BroadCastQuotes(this.lastSelectedStrategy.SelectedItem.ToString());
                CompatiblityChangesInIgnite.HandleAddConditionWindow(this, this, null);
                // listBind is created on first use and otherwise emptied in place, so any view
                // already bound to it sees the change.
                if (listBind == null) listBind = new ObservableCollection<MarketWatchItem>();
                else this.listBind.AttemptClearList();

                if (this.lastSelectedStrategy.SelectedItem != null)
                {
                    if (lstRegisterWatchScrip.ContainsKey(this.lastSelectedStrategy.SelectedItem.ToString()))
                    {
                        if (lstRegisterWatchScrip[this.lastSelectedStrategy.SelectedItem.ToString()] != null)
                        {
                            foreach (MarketWatchItem item in this.lstRegisterWatchScrip[this.lastSelectedStrategy.SelectedItem.ToString()])
                                this.listBind.Add(item);

                            this.listScan.ItemsSource = this.listBind;
                            // For five cached scrips the label reads "- 5 Scrip(s) in the list".
                            this.lblSearchResultCount.Content = "- " + this.listBind.Count + " Scrip(s) in the list";

                            this.fillCondSet.UnselectAll();
                            this.fillCondSet.UpdateLayout();

                            if (lstConditions.SelectedItem != null)
                            {
                                var conditionSet = igMain.Where(x => x.IsEnabled == true).FirstOrDefault();
                                ConditionCollection cd = null;
                                
                                if (lstRules.SelectedItem != null)
                                {
                                    cd = conditionSet.ConditionCollections.FirstOrDefault(item => item.Condition == "Condition");
                                    if (cd != null)
                                        fillLeftView_MouseDoubleClick(cd.NewRightOp);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, GlobalConstants.ExceptionDetails + "listScan_SelectionChanged " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only a current row that is a Condition refreshes leftOperations. With no row, or a row
        /// of another type, the previous operations stay.
        /// </summary>
        void dxgTableView_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                Condition condition = dxgTableView.CurrentItem as Condition;
                if (condition == null) return;
                leftOperations = CompatiblityChangesInIgnite.GetFields(condition);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, GlobalConstants.ExceptionDetails + "dxgTableView_SelectionChanged " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// isFormLoaded marks a change that came from a single scrip checkbox. Unchecking one scrip
        /// sets the flag and unchecks this box, so UnselectAll is skipped and the other scrips stay
        /// selected, and the flag is then reset. With an empty list this returns before resetting,
        /// so the flag stays set.
        /// </summary>
        void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (listScan.Items.Count == 0) return;
            if (!isFormLoaded) listScan.UnselectAll();
            isFormLoaded = false;
        }

        /// <summary>
        /// There is no flag check here, so checking the box always selects every item when the list
        /// has any. When a scrip checkbox caused it, every item is already selected, and the flag
        /// is reset.
        /// </summary>
        void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            if (listScan.Items.Count == 0) return;
            listScan.SelectAll();
            isFormLoaded = false;
        }

        /// <summary>
        /// The flag is set only when this check makes every item selected, just before the
        /// select-all box is checked. For example, checking the last of four scrips gives 4 == 4.
        /// </summary>
        void chkScrip_Checked(object sender, RoutedEventArgs e)
        {
            if (listScan.Items.Count == listScan.SelectedItems.Count)
            {
                isFormLoaded = true;
                chkSelectAll.IsChecked = true;
            }
        }

        void chkScrip_Unchecked(object sender, RoutedEventArgs e)
        {
            isFormLoaded = true;
            if (chkSelectAll != null)
                chkSelectAll.IsChecked = false;
        }

        /// <summary>
        /// chkSelectAll stays null until this Loaded handler runs, which is why chkScrip_Unchecked
        /// tests it before use.
        /// </summary>
        void chkSelectAll_Loaded(object sender, RoutedEventArgs e)
        {
            chkSelectAll = sender as CheckBox;
        }

        /// <summary>
        /// Checks the right-operand text when focus leaves the combo's inner TextBox. Blank combo
        /// text is reset to Constants.optionConditionForNew first. On each rejection it shows a
        /// message, resets the text, refocuses the combo and marks the event handled.
        /// </summary>
        void cmbNewRightOp_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {

                if (string.IsNullOrWhiteSpace(cmbNewRightOp.Text))
                {
                    cmbNewRightOp.Text = Constants.optionConditionForNew;
                }

                if (e.OriginalSource is TextBox)
                {
                    if (!string.IsNullOrWhiteSpace(cmbNewRightOp.Text))
                    {
                        if (!string.IsNullOrWhiteSpace(((TextBox)(e.OriginalSource)).Text))
                        {
                            if (((TextBox)(e.OriginalSource)).Text != ScannerConstant.DefaultRightOp)
                            {
                                // For a Value left operand the text must parse as a double no
                                // greater than 1000000000, so 1000000000 passes and 1000000001 is
                                // rejected. Any other operand must parse and be no greater than
                                // 100000, so 100001 is rejected.
                                if (cmbLeftOp.Text == ScannerConstant.ValueOperand)
                                {
                                    double tempValueForConversion;
                                    if (!double.TryParse(((TextBox)(e.OriginalSource)).Text, out tempValueForConversion))
                                    {
                                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Enter Valid Numeric Value", GeneralEvents.Reference, MessageBoxButton.OK, MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.Second);
                                        cmbNewRightOp.Text = Constants.optionConditionForNew;
                                        bool focused = cmbNewRightOp.Focus();
                                        e.Handled = true;
                                        return;
                                    }
                                    if (tempValueForConversion > 1000000000)
                                    {
                                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Value should be less than 10 digits", GeneralEvents.Reference, MessageBoxButton.OK, MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.Second);
                                        cmbNewRightOp.Text = Constants.optionConditionForNew;
                                        bool focused = cmbNewRightOp.Focus();
                                        e.Handled = true;
                                    }
                                    return;
                                }
                                double dblAvgVol;
                                if (!double.TryParse(((TextBox)(e.OriginalSource)).Text, out dblAvgVol))
                                {
                                    CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Enter Valid Numeric Value", GeneralEvents.Reference, MessageBoxButton.OK, MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.Second);
                                    cmbNewRightOp.Text = Constants.optionConditionForNew;
                                    bool focused = cmbNewRightOp.Focus();
                                    e.Handled = true;
                                    return;
                                }

                                if (dblAvgVol > 100000)
                                {
                                    CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Average Volume exceeds 1000000", GeneralEvents.Reference, MessageBoxButton.OK, MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.Second);
                                    cmbNewRightOp.Text = Constants.optionConditionForNew;
                                    bool focused = cmbNewRightOp.Focus();
                                    e.Handled = true;
                                }
                                return;
                            }
                        }
                        // Reached only when the edited text is empty or equals
                        // ScannerConstant.DefaultRightOp. If no general study with code 13 exists,
                        // and the combo still shows the default text containing avgVolumeInfo, the
                        // user is told to add watchlist or short-list scrips first.
                        if (ConditionManager.GeneralList.FirstOrDefault(item => item.studyCode == 13) == null)
                        {
                            if (cmbNewRightOp.Text.Contains(avgVolumeInfo))
                            {
                                if (cmbNewRightOp.Text == ScannerConstant.DefaultRightOp)
                                {
                                    CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Add Watchlist/Short List scrip to set average volume condition", GeneralEvents.Reference, MessageBoxButton.OK, MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.Second);
                                    cmbNewRightOp.Text = Constants.optionConditionForNew;
                                    bool focused = cmbNewRightOp.Focus();
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, GlobalConstants.ExceptionDetails + "cmbNewRightOp_LostFocus " + ex.Message + " | " + ex.StackTrace);
            }
        }

        #endregion corelation with mw Framework events

        #region methods

        /// <summary>
        /// The condition sets, cached scrip lists, bound results and strings are cleared only when
        /// igMain exists. The count label is reset either way.
        /// </summary>
        public void RemoveAllReferences()
        {
            if (igMain != null)
            {
                igMain.AttemptClearList();
                this.lstRegisterWatchScrip.Clear();
                this.listBind.AttemptClearList();
                strings.AttemptClearList();
            }
            lblSearchResultCount.Content = "- 0 Scrip(s) in the list";
        }

        #endregion methods

        #region MW Menu Related

        /// <summary>
        /// Sends the selected scrips, sorted by ScripCode through the default view of
        /// SelectedItems, to a new market watch. The strategy name is the source only when every
        /// listed scrip is selected, with ':' replaced, so "Gap:Up" becomes "Gap_Up". A partial
        /// selection passes null.
        /// </summary>
        void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                List<MarketWatchItem> lstMWI = new List<MarketWatchItem>();

                CollectionView cv = (CollectionView)CollectionViewSource.GetDefaultView(listScan.SelectedItems);
                cv.SortDescriptions.Add(new SortDescription("ScripCode", ListSortDirection.Ascending));

                // With nothing selected the view is empty, so the user gets an error and no market
                // watch is created.
                if (cv.Count == 0)
                {
                    CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("No Scrips In ListView", GeneralEvents.Reference, MessageBoxButton.OK, MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.Second);
                    return;
                }

                foreach (MarketWatchItem item in cv)
                {
                    lstMWI.Add(item);
                }

                string strSource = lstMWI.Count == listScan.Items.Count ? this.lastSelectedStrategy.SelectedItem.ToString() : null;
                if (strSource != null)
                {
                    if (strSource.Contains(':'))
                        strSource = strSource.Replace(':', '_');
                }
                DisplayWatchContainer.AddMarketWatch(lstMWI, strSource);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, GlobalConstants.ExceptionDetails + "MenuItem_Click_1 " + ex.Message + " | " + ex.StackTrace);

            }
        }
        /// <summary>
        /// Shows or hides order menu items using the CompatiblityChangesInIgnite checks for the
        /// exchange. The bracket and max-quantity items are updated only when the trigger item is
        /// shown, so otherwise they keep their earlier visibility. The fix-order and trailing
        /// stop-loss items are set independently.
        /// </summary>
        public void OrderMenuVisibility(string exchangeName, string scripName)
        {
            bool allowTrigger = CompatiblityChangesInIgnite.EnableTSL(exchangeName, scripName);
            bool optionSegment = CompatiblityChangesInIgnite.EnableMaxQty(exchangeName);

            if (CompatiblityChangesInIgnite.ShowMarketWatchMenu(exchangeName))
            {
                this.mnuMarketOrder.Visibility = Visibility.Visible;
                this.mnuLimitOrder.Visibility = Visibility.Visible;
            }
            else
            {
                this.mnuMarketOrder.Visibility = Visibility.Collapsed;
                this.mnuLimitOrder.Visibility = Visibility.Collapsed;
            }

            if (optionSegment || allowTrigger)
            {
                this.mnuTrigger.Visibility = Visibility.Visible;

                if (allowTrigger)
                {
                    this.mnuBracketOrderSell.Visibility = Visibility.Visible;
                    this.mnuBracketOrder.Visibility = Visibility.Visible;
                }
                else
                {
                    this.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                    this.mnuBracketOrder.Visibility = Visibility.Collapsed;
                }

                if (optionSegment)
                {
                    mnuBuyMax.Visibility = Visibility.Visible;
                    mnuSellMax.Visibility = Visibility.Visible;
                }
                else
                {
                    mnuBuyMax.Visibility = Visibility.Collapsed;
                    mnuSellMax.Visibility = Visibility.Collapsed;
                }

            }
            else
            {
                this.mnuTrigger.Visibility = Visibility.Collapsed;
            }

            if (CompatiblityChangesInIgnite.ShowFixOrder(exchangeName))
                this.mnuFixOrder.Visibility = Visibility.Visible;
            else
                this.mnuFixOrder.Visibility = Visibility.Collapsed;

            if (CompatiblityChangesInIgnite.EnableTrailingSL(exchangeName))
            {
                mnuBracketOrderBuyTsl.Visibility = Visibility.Visible;
                mnuBracketOrderSellTsl.Visibility = Visibility.Visible;
            }
            else
            {
                mnuBracketOrderBuyTsl.Visibility = Visibility.Collapsed;
                mnuBracketOrderSellTsl.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// With a selection, the order menus are first reset through DisableOrderMenu and then
        /// rebuilt from the primary selected item's exchange, with its InstrumentType passed as the
        /// scrip name. Buy, sell, trigger and fix order are enabled only for a single selection.
        /// </summary>
        void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (listScan.SelectedItems.Count >= 1)
            {
                DisableOrderMenu();

                string exchangeName = (((MarketWatchItem)listScan.SelectedItem)).ExchangeName;
                string instrumentType = (((MarketWatchItem)listScan.SelectedItem)).InstrumentType;

                mnuBuy.Visibility = Visibility.Visible;
                mnuSell.Visibility = Visibility.Visible;

                if (listScan.SelectedItems.Count <= 1)
                {
                    mnuBuy.IsEnabled = true;
                    mnuSell.IsEnabled = true;
                    mnuTrigger.IsEnabled = true;
                    mnuFixOrder.IsEnabled = true;
                }
                else
                {
                    mnuBuy.IsEnabled = false;
                    mnuSell.IsEnabled = false;
                    mnuTrigger.IsEnabled = false;
                    mnuFixOrder.IsEnabled = false;
                }

                OrderMenuVisibility(exchangeName, instrumentType);
            }

            // View items depend on the selection count. One scrip shows chart, depth and price
            // alert. Several show only the chart and the separator. None hides them all and
            // disables the order items.
            if (listScan.SelectedItems.Count == 1)
            {
                this.mnuViewPriceAlert.Visibility = System.Windows.Visibility.Visible;
                this.mnuWatchlistSeperator.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuViewmktDepth.Visibility = System.Windows.Visibility.Visible;
                this.mnuViewChart.Visibility = System.Windows.Visibility.Visible;
            }
            else if (listScan.SelectedItems.Count > 1)
            {
                this.mnuViewChart.Visibility = System.Windows.Visibility.Visible;
                this.mnuViewmktDepth.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuViewPriceAlert.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuWatchlistSeperator.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.mnuViewChart.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuViewmktDepth.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuViewPriceAlert.Visibility = System.Windows.Visibility.Collapsed;
                this.mnuWatchlistSeperator.Visibility = System.Windows.Visibility.Collapsed;
                mnuBuy.IsEnabled = false;
                mnuSell.IsEnabled = false;
                mnuTrigger.IsEnabled = false;
                mnuFixOrder.IsEnabled = false;
            }
        }

        /// <summary>
        /// The chart key joins the primary selected item's symbol with "_daily" through
        /// Constants.strAppend, and every selected scrip is passed along as the list.
        /// </summary>
        void mnuViewChart_Click(object sender, RoutedEventArgs e)
        {
            string symbol = ((MarketWatchItem)this.listScan.SelectedItem).Symbol;
            GraphKey gKey = new GraphKey(string.Format(Constants.strAppend, symbol, "_daily"));

            List<MarketWatchItem> lstMarketWatchItem = new List<MarketWatchItem>();

            foreach (object item in listScan.SelectedItems)
                lstMarketWatchItem.Add((MarketWatchItem)item);

            ChartObject.PrepareBroadCast((MarketWatchItem)listScan.SelectedItem, gKey, "", lstMarketWatchItem);
        }

        void mnuViewmktDepth_Click(object sender, RoutedEventArgs e)
        {
            MarketDepthObject.OpenMarketDepthWindow((MarketWatchItem)listScan.SelectedItem);
        }

        void mnuPriceAlert_Click(object sender, RoutedEventArgs e)
        {
            AlertObject.OpenAlertConfig((MarketWatchItem)listScan.SelectedItem);
        }
        #endregion

        #region Save Store Load
        /// <summary>
        /// After confirmation, finds the first collection flagged scanWasSavedAndNotRemoved across
        /// all condition sets. It removes that scan's quote subscription through scanResultWindow,
        /// with Enhanced user type for mentors and Default otherwise, and logs a "Modified"
        /// analytics record. The break means only one saved scan is handled per click.
        /// </summary>
        void btnDel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CustomMessageBox.MessageBoxResult resultWarning = CustomMessageBox.Show("DelCondMessage", GeneralEvents.Reference, MessageBoxButton.YesNo, MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.First);

                if (resultWarning == CustomMessageBox.MessageBoxResult.No || resultWarning == CustomMessageBox.MessageBoxResult.None)
                    return;

                btnAppendOrNew.IsEnabled = false;
                foreach (ConditionSet item in igMain)
                {
                    ConditionCollection conditionCollection = item.ConditionList.Where(x => x.scanWasSavedAndNotRemoved == true).FirstOrDefault();
                    if (conditionCollection != null)
                    {
                        isUpdate = false;
                        if (scanResultWindow != null)
                            scanResultWindow.RemoveFromQuote(conditionCollection.ScanId, conditionCollection.Conditions, conditionCollection.socketScanDataID, IsMentor ? Constants.ScanUserType.Enhanced : Constants.ScanUserType.Default);


                        UATScanner_Data uatScan = new UATScanner_Data { ScanID = conditionCollection.ScanId, Predefined = conditionCollection.ScanId.Substring(0, 2) == Constants.PREDEFINED_SCAN ? Constants.YES : Constants.NO, Status = "Modified", IsIgniteUser = UserInfo.IsBasicModuleIncluded || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Scanner) };
                        UserAnlyticsTrack.AddUserAnalytics(uatScan);

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowError(this, GlobalConstants.ExceptionDetails + "btnDel_Click " + ex.Message + " | " + ex.StackTrace);
            }

        }
        #endregion
    }
}
