using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for UserControlAdvanceMarketSummary.xaml
    /// </summary>
    public partial class AdvanceMarketSummary : UserControl
    {
        #region Index

        /// <summary>
        /// This fuction is used to Run condition on cmbIndexWise Selection Changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbIndexWise_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selections that are CashIndexMaster items run anything; any other item is
            // ignored.
            var cashIndex = cmbIndexWise.SelectedItem as CashIndexMaster;

            if (cashIndex != null)
            {
                // The old results are cleared before the index condition runs.
                grdAdvanceControl.ItemsSource = null;
                // Order matters here. The index condition runs first, the time interval is then
                // re-applied, and finally the double-click state is reset.
                this.CallRunConditionForDoubleClick(cashIndex.ConditionName);
                this.cmbTimeWise_SelectionChanged(null, null);
                this.CallRunConditionForDoubleClick(null, true);
            }
        }

        public void CallRunCondition(string conditionName)
        {
            // A null or empty name leaves the current selection untouched.
            if (!conditionName.IsNullOrEmpty())
            {
                cmbRunCondition.SelectedItem =
                    _conditionData.Where(p => p.Description == conditionName).FirstOrDefault();
                // Removing the handler before adding it keeps exactly one subscription, however
                // many times this runs. Removing a handler that was never attached does nothing.
                cmbRunCondition.SelectionChanged -= this.cmbRunCondition_SelectionChanged;
                cmbRunCondition.SelectionChanged += this.cmbRunCondition_SelectionChanged;
                btnRunCondition_Click(this, null);
            }
        }

        public void CallRunConditionForDOCF(string conditionName, string exhcange)
        {
            string executeDocFCMon = String.Empty;

            // Several exchanges share one segment. Cash, NSE equity F&O and SLBM all map to the
            // NSE equity F&O entry.
            switch (exhcange)
            {
                case AppConstants.CASH_MARKET:
                case AppConstants.NSEEQ_FO_MARKET:
                case AppConstants.NSESLBM_MARKET:
                    executeDocFCMon = AppConstants.NSEEQ_FO_MARKET;
                    break;
                case AppConstants.NSEFO_MARKET:
                case AppConstants.NSECD_FO_MARKET:
                case AppConstants.NSECD_MARKET:
                    executeDocFCMon = AppConstants.NSECD_FO_MARKET;
                    break;
                case AppConstants.NCDEX_MARKET:
                case AppConstants.MCX_MARKET:
                    executeDocFCMon = @"Commodity Index";
                    break;
                case AppConstants.AMEX_MARKET:
                case @"Comex Index":
                    executeDocFCMon = @"Index";
                    break;
            }

            // Without a condition name, neither the segment nor the condition changes.
            if (!conditionName.IsNullOrEmpty())
            {
                if (!executeDocFCMon.IsNullOrEmpty())
                {
                    // The loop does not stop at the first match, so the last item whose text
                    // matches after removing spaces and ignoring case is the one selected.
                    foreach (ComboBoxItem item in cmbWise.Items)
                    {
                        if (Convert.ToString(item.Content).RemoveAllSpace().ToUpper() == executeDocFCMon.ToUpper())
                        {
                            cmbWise.SelectedItem = item;
                        }
                    }
                }
                else
                {
                    // When the exchange maps to no known segment, the selection falls back to rb.
                    cmbWise.SelectedValue = rb;
                }

                cmbRunCondition.SelectedItem =
                    _conditionData.Where(p => p.Description == conditionName).FirstOrDefault();
                cmbRunCondition.SelectionChanged -= this.cmbRunCondition_SelectionChanged;
                cmbRunCondition.SelectionChanged += this.cmbRunCondition_SelectionChanged;
                btnRunCondition_Click(this, null);
            }
        }

        public void ReloadConditions(string exchangeName)
        {
        }

        #endregion

        /// <summary>
        /// On Run condition selection changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbRunCondition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ConditionItem selectedComboItem = (ConditionItem)cmbRunCondition.SelectedItem;

            // Nothing is done when the condition combo has no selection.
            if (selectedComboItem == null)
            {
                return;
            }

            // Because && binds tighter than ||, a null e (a call from code) rebuilds the grid only
            // for conditions 5319 and 5233. A real selection change rebuilds it when either item
            // list is empty or when the condition value differs between the removed and added
            // items.
            if (e != null && (e.AddedItems.Count == 0 || e.RemovedItems.Count == 0 ||
                ((ConditionItem)e.RemovedItems[0]).Condition != ((ConditionItem)e.AddedItems[0]).Condition) ||
                (selectedComboItem.Condition == @"5319" || selectedComboItem.Condition == @"5233"))
            {
                List<MarketWatchItem> marketWatchItems = MarketWatchData.GetAdvanceMarketWatch();
                DataView sortedView = grdAdvanceControl.ItemsSource as DataView;
                if (sortedView != null)
                {
                    if (sortedView.Table.Columns.Contains("Sr No."))
                    {
                        grdAdvanceControl.Columns["Sr No."].Tag = null;
                    }
                }

                grdAdvanceControl.ItemsSource = null;
                // Each new condition starts in descending order.
                rbDescending.IsChecked = true;
                // Tab indexes for the count items start at 15, and the save button takes the next
                // free value.
                int index = 15;
                this.CallRunConditionForDoubleClick(null, true);
                dgMktSummarySluggers.ItemsSource = null;
                rbAscending.Visibility = Visibility.Visible;
                rbDescending.Visibility = Visibility.Visible;
                cmbSortBy.Visibility = Visibility.Visible;
                txtCount.Visibility = Visibility.Visible;
                cmbAdvanceDataFor.Visibility = Visibility.Collapsed;
                borderSorting.IsEnabled = true;
                // Conditions 20, 59, 98 and 113 are shown in the sluggers grid rather than the
                // main grid, with index, time and sorting choices turned off.
                if (selectedComboItem.Condition == @"20" || selectedComboItem.Condition == @"59" ||
                    selectedComboItem.Condition == @"98" || selectedComboItem.Condition == @"113")
                {
                    borderSorting.IsEnabled = false;
                    cmbIndexWise.SelectedIndex = 0;
                    cmbIndexWise.IsEnabled = false;

                    cmbTimeWise.IsEnabled = false;
                    cmbCountExchSeg.IsEnabled = true;
                    cmbTimeWise.Visibility = Visibility.Hidden;
                    labelCmbTimeWise.Visibility = Visibility.Hidden;

                    dgMktSummarySluggers.Visibility = Visibility.Visible;
                    grdAdvanceControl.Visibility = Visibility.Hidden;

                }
                else
                {
                    if (cmbWise.SelectedItem == rb || cmbWise.SelectedItem == rb1)
                    {
                        cmbIndexWise.IsEnabled = true;
                    }

                    // The condition must parse as an integer here. Only 28 and 29 lock the segment
                    // combo to its second entry.
                    if (Convert.ToInt32(selectedComboItem.Condition) >= 28 &&
                        Convert.ToInt32(selectedComboItem.Condition) <= 29)
                    {
                        cmbCountExchSeg.SelectedIndex = 1;
                        cmbCountExchSeg.IsEnabled = false;
                    }
                    else
                    {
                        cmbCountExchSeg.IsEnabled = true;
                        cmbCountExchSeg.SelectedIndex = 0;
                    }
                    cmbTimeWise.IsEnabled = true;
                    cmbTimeWise.Visibility = Visibility.Visible;
                    labelCmbTimeWise.Visibility = Visibility.Visible;

                    borderSorting.IsEnabled = true;
                    if (rbDescending.IsChecked == true)
                    {
                        rbDescending_Checked(null, null);
                    }

                    dgMktSummarySluggers.Visibility = Visibility.Hidden;
                    grdAdvanceControl.Visibility = Visibility.Visible;

                    // Condition 4912 uses the data-for combo instead of the sort controls and
                    // count boxes.
                    if (selectedComboItem.Condition == @"4912")
                    {
                        cmbAdvanceDataFor.Visibility = Visibility.Visible;
                        rbDescending.Visibility = Visibility.Collapsed;
                        rbAscending.Visibility = Visibility.Collapsed;
                        cmbSortBy.Visibility = Visibility.Collapsed;
                        txtCount.Visibility = Visibility.Collapsed;
                        tbkCountTo.Visibility = Visibility.Collapsed;
                        txtCountTo.Visibility = Visibility.Collapsed;
                        cmbIndexWise.IsEnabled = false;
                    }

                    rbDescending.IsEnabled = true;

                    // The interval list is chosen only for conditions whose default interval is
                    // All or Daily. With None, the interval choice is hidden.
                    if (selectedComboItem.DefautTimeInterval.Equals(TimeIntervalType.All) ||
                        (selectedComboItem.DefautTimeInterval.Equals(TimeIntervalType.Daily)))
                    {
                        // Condition 377 uses the volume interval list and forces ascending order,
                        // with descending turned off.
                        if (selectedComboItem.Condition == "377")
                        {
                            cmbTimeWise.ItemsSource = null;
                            cmbTimeWise.ItemsSource = lstTimeIntervalVolume;
                            TimeInterVal first =
                                lstTimeIntervalVolume.FirstOrDefault(p => p.Value == @"1");
                            cmbTimeWise.SelectedItem = first;
                            rbAscending.IsChecked = true;
                            rbDescending.IsEnabled = false;
                        }
                        else if ((selectedComboItem.Condition == @"5319" ||
                                  selectedComboItem.Condition == @"5233") &&
                                 (rb2.IsSelected || rb5.IsSelected))
                        {
                            cmbTimeWise.ItemsSource = null;
                            cmbTimeWise.ItemsSource = lstTimeIntervalHighest;
                            TimeInterVal first =
                                lstTimeIntervalHighest.FirstOrDefault(p => p.Value == @"1");
                            cmbTimeWise.SelectedItem = first;
                        }
                        else
                        {
                            // Setting ItemsSource clears the selection, so the current interval is
                            // kept first and restored afterwards. If there is none, the interval
                            // with value 1 is used.
                            TimeInterVal first = cmbTimeWise.SelectedItem as TimeInterVal;
                            if (first == null)
                            {
                                first = lstTimeInterval.FirstOrDefault(p => p.Value == @"1");
                            }
                            cmbTimeWise.ItemsSource = null;
                            cmbTimeWise.ItemsSource = lstTimeInterval;
                            cmbTimeWise.SelectedItem = first;
                        }

                        cmbTimeWise.IsEnabled = true;
                        cmbTimeWise.Visibility = Visibility.Visible;
                        labelCmbTimeWise.Visibility = Visibility.Visible;
                    }

                    else if (selectedComboItem.DefautTimeInterval.Equals(TimeIntervalType.None))
                    {
                        cmbTimeWise.IsEnabled = false;
                        cmbTimeWise.Visibility = Visibility.Hidden;
                        labelCmbTimeWise.Visibility = Visibility.Hidden;
                    }

                    // When no interval is selected, the first entry of the general list is used.
                    if (cmbTimeWise.SelectedItem == null)
                    {
                        cmbTimeWise.SelectedItem = lstTimeInterval[0];
                    }
                    // Count values keep sorting enabled and give each count item a tab index and
                    // its position as its tag.
                    if (selectedComboItem.CountValues != null)
                    {
                        borderSorting.IsEnabled = true;
                        if (rbDescending.IsChecked == true)
                        {
                            rbDescending_Checked(null, null);
                        }

                        for (int i = 0; i < selectedComboItem.CountValues.Count; i++)
                        {
                            ComboBoxItem countItem = new ComboBoxItem();
                            countItem.Content = selectedComboItem.CountValues[i];
                            countItem.TabIndex = index++;
                            countItem.Padding = new Thickness(5);
                            countItem.VerticalAlignment = VerticalAlignment.Center;
                            countItem.Tag = i;
                            countItem.Selected += this.rbPer_Checked;
                        }

                        btnCmbSaveFileStore.TabIndex = index;
                    }

                    else if (selectedComboItem.Condition != "4912"
                             && (selectedComboItem.Condition != "Futures OI Build-up")
                             && (selectedComboItem.Condition != "Options OI Build-up")
                             || (selectedComboItem.Condition == "24" ||
                                 selectedComboItem.Condition == "25"))
                    {
                        borderSorting.IsEnabled = false;
                    }

                    // Grid columns and table columns are rebuilt together, so the column at
                    // position i in the grid matches column i in the table.
                    grdAdvanceControl.Columns.Clear();
                    _dataTable.Columns.Clear();
                    _dataTable.Rows.Clear();
                    try
                    {
                        CashIndexMaster cashIndex;
                        for (int i = 0; i < selectedComboItem.ColumnList.Count; i++)
                        {
                            string headerName = selectedComboItem.ColumnList[i].Caption;
                            string sortingValue = selectedComboItem.ColumnList[i].Name;

                            GridColumn colum = new GridColumn();

                            // Double columns show two decimals through a numeric mask.
                            if (selectedComboItem.ColumnList[i].DataType == typeof(double))
                            {
                                colum.EditSettings = new TextEditSettings
                                {
                                    MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
                                    DisplayFormat = @"N2",
                                    MaskUseAsDisplayFormat = true
                                };
                            }

                            colum.Header = headerName;
                            colum.FieldName = sortingValue;

                            // Headers shorter than 13 characters get a narrower column.
                            if (headerName.Length < 13)
                            {
                                colum.Width = 100;
                            }
                            else
                            {
                                colum.Width = 140;
                            }

                            if (colum.FieldName.Equals("Sector"))
                            {
                                colum.Width = 160;
                            }
                            else
                            {
                                colum.Width = 100;
                            }

                            // The table column is named after the field name and shows the
                            // caption, matching the grid column.
                            _dataTable.Columns.Add(sortingValue, selectedComboItem.ColumnList[i].DataType);
                            _dataTable.Columns[_dataTable.Columns.Count - 1].Caption = headerName;

                            grdAdvanceControl.Columns.Add(colum);
                        }

                        // The first column of the set stays in the table but is hidden in the
                        // grid.
                        grdAdvanceControl.Columns[0].Visible = false;
                        grdAdvanceControl.ItemsSource = null;
                        grdAdvanceControl.ItemsSource = _dataTable.DefaultView;

                        // For condition 3, the second interval renames column 3.
                        if (selectedComboItem.Condition == "3")
                        {
                            if (cmbTimeWise.SelectedIndex == 1)
                            {
                                grdAdvanceControl.Columns[3].Header = @"Gainer & Loser";
                            }
                        }
                        if (selectedComboItem.Condition == "7")
                        {
                            grdAdvanceControl.Columns[7].Visible = false;
                        }

                        if (selectedComboItem.Condition == "5" || selectedComboItem.Condition == "6")
                        {
                            grdAdvanceControl.Columns[6].Visible = false;
                            grdAdvanceControl.Columns[8].Visible = false;
                            // Column 4 is moved to the last visible position.
                            grdAdvanceControl.Columns[4].VisibleIndex = grdAdvanceControl.Columns.Count - 1;
                        }

                        // Conditions 4, 7, 8, 9 and 14 show total summaries.
                        if ((selectedComboItem.Condition == "8" || selectedComboItem.Condition == "9" ||
                             selectedComboItem.Condition == "4")
                            || selectedComboItem.Condition == "14" || selectedComboItem.Condition == "7")
                        {
                            ApplyTotalSummary(null);
                        }

                        // Summary data is refreshed for every case except conditions 5 and 6 when
                        // the selected interval has that display text.
                        if ((selectedComboItem.Condition != "5" && selectedComboItem.Condition != "6") ||
                            cmbTimeWise.SelectedItem == null || ((TimeInterVal) cmbTimeWise.SelectedItem).Caption != "â‚¹")
                        {
                            RefreshSummaryData();
                        }

                        // The chosen index condition is applied again after the grid has been
                        // rebuilt.
                        cashIndex = cmbIndexWise.SelectedItem as CashIndexMaster;
                        if (cashIndex != null)
                        {
                            this.CallRunConditionForDoubleClick(cashIndex.ConditionName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors while building the grid are reported rather than thrown, so the
                        // panel stays open.
                        GeneralEvents.Reference.ApplicationError(this, ex.Message);
                    }
                }
                // The absolute-value panel is shown only for conditions 5 and 6 with that
                // interval; in every other case it is collapsed.
                if (selectedComboItem.Condition == "5" || selectedComboItem.Condition == "6")
                {
                    if (Convert.ToString(cmbTimeWise.SelectedValue) == "â‚¹")
                    {
                        spTakeAbsoulte.Visibility = Visibility.Visible;
                        return;
                    }
                }
                spTakeAbsoulte.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Left button double click event for Advance market summary window 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvMktSummaryData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement source = e.OriginalSource as FrameworkElement;
            FrameworkElement parent = source != null ? source.Parent as FrameworkElement : null;
            if (parent != null)
            {
                if (Convert.ToString(parent.Name) == "DGMKTSUMMARYSLUGGERS")
                {
                    // A negative handle is not a data row, and right clicks are left to the
                    // context menu.
                    if (grdAdvanceView.FocusedRowHandle < 0 ||
                        e.ChangedButton == MouseButton.Right)
                        return;
                    DataRowView dr = (DataRowView)grdAdvanceView.SelectedRows[grdAdvanceView.FocusedRowHandle];
                    _onMarketSummaryLeftClick(this, KeywordUCname,
                        Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                }
            }
        }

        /// <summary>
        /// Mouse up event for Advance market summary window 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvMktSummaryData_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A negative handle means no data row is focused, and right clicks are handled
                // elsewhere.
                if (grdAdvanceView.FocusedRowHandle < 0 ||
                    e.ChangedButton == MouseButton.Right)
                    return;
                DataRowView dr = (DataRowView)grdAdvanceView.SelectedRows[grdAdvanceView.FocusedRowHandle];
                _onMarketSummaryRightClick(this, KeywordUCname,
                    Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ApplicationError(this, ex.Message);
            }
        }

        /// <summary>
        /// used to Apply Theme for Advance Market summary Utility Approach
        /// </summary>
        /// <param name="themeData"></param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing before adding keeps a single theme dictionary, so an old theme's keys
            // cannot outlive the new one.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }

        /// <summary>
        /// Used to Open Advance Market summary Utility Approach
        /// </summary>
        private void MktsummaryOpen(string FilterString)
        {
            // Nothing happens when no listener is attached.
            if (_onAdvance != null)
            {
                _onAdvance(KeywordUCname, FilterString);
            }
        }

        /// <summary>
        /// Event occurs on Mouse up and diplay "Add to Market Watch" .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdAdvanceView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {

                // Without a focused data row there is nothing to open or add.
                if (grdAdvanceView.FocusedRowHandle < 0)
                {
                    return;
                }

                if (e.ChangedButton == MouseButton.Left)
                {
                    DataRowView dr = null;
                    if (cmbRunCondition.Text == "476")
                    {
                        var hitInfo = grdAdvanceView.CalcHitInfo(e.OriginalSource as DependencyObject);
                        if (hitInfo.InRow)
                        {
                            // For condition 476, a click in any column after the eighth opens the
                            // instrument with the call scrip code. Clicks in earlier columns use
                            // the summary scrip code.
                            if (grdAdvanceView.Grid.Columns.IndexOf(hitInfo.Column as GridColumn) > 7)
                            {
                                dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                                _onMarketSummaryRightClick(this, KeywordUCname,
                                    Convert.ToString(dr[AppConstants.ADVANCE_CALL_SCRIP_CODE]));
                            }
                            else
                            {
                                dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                                _onMarketSummaryRightClick(this, KeywordUCname,
                                    Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                            }
                        }
                    }
                    else
                    {
                        dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                        _onMarketSummaryRightClick(this, KeywordUCname,
                            Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    // Row 0 is unselected and the row under the mouse is selected, so
                    // SelectedRows[0] below refers to the row that was right-clicked.
                    grdAdvanceView.UnselectRow(0);
                    int selectedRow = grdAdvanceView.GetRowHandleByMouseEventArgs(e);
                    if (selectedRow >= 0)
                    {
                        grdAdvanceView.FocusedRowHandle = selectedRow;
                        grdAdvanceView.SelectRow(selectedRow);
                        // Adding to the market watch is offered only when the trade connection is
                        // neither disconnected nor unauthorised.
                        if (AppGlobal.FilterCondition.TradeConnectionStatus == TradeStatus.DISCONNECTED ||
                            AppGlobal.FilterCondition.TradeConnectionStatus == TradeStatus.NOTAUTHORIZED)
                        {
                            this.mniAddMarketWatch.IsEnabled = false;
                        }
                        else
                        {
                            DataRowView dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                            this.mniAddMarketWatch.IsEnabled =
                                AddMenuToMarketWatch(KeywordUCname,
                                    Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ApplicationError(this, ex.Message);
            }
        }

        /// <summary>
        /// Used for sorting in Advance filter /adin sorting 
        /// </summary>
        /// <param name="e"></param>
        private void SortFieldChanged(GridColumn e)
        {
            try
            {
                string sortingOrder = null;

                if (e != null)
                {
                    // Sorting is skipped while a filter string exists and filtering is on, so the
                    // rebuilt table never replaces a filtered view.
                    if (!grdAdvanceControl.FilterString.IsNullOrEmpty())
                    {
                        if (grdAdvanceControl.IsFilterEnabled)
                            return;
                    }

                    // A second click on the same field while it is ascending turns it descending;
                    // any other click sorts the clicked field ascending. For example, clicking
                    // Price three times gives ASC, DESC, then ASC again.
                    if (_lastSortInfo.FieldName == e.FieldName &&
                        _lastSortInfo.SortOrder == ListSortDirection.Ascending)
                    {
                        //set to out to descending sorting
                        _lastSortInfo.SortOrder = ListSortDirection.Descending;
                        sortingOrder = "DESC";
                    }
                    else //new sorting
                    {
                        _lastSortInfo.SortOrder = ListSortDirection.Ascending;
                        _lastSortInfo.FieldName = e.FieldName;
                        sortingOrder = "ASC";
                    }

                    this.SortInMemory(sortingOrder, e.FieldName.Trim());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ApplicationError(this, ex.Message);
            }
        }

        /// <summary>
        /// This function is use to Sort the grid in memory 
        /// </summary>
        /// <param name="sortOrder">sort order</param>
        /// <param name="sortingColumn">Column needs to sorted</param>
        private void SortInMemory(string sortOrder, string sortingColumn)
        {
            try
            {
                DataTable dtTemp = _dataTable;
                // ToTable copies the rows in sorted order, so the row order of the table itself
                // changes, not just the view's. The sorted copy then becomes _dataTable.
                dtTemp.DefaultView.Sort = sortingColumn + @" " + sortOrder;
                dtTemp = dtTemp.DefaultView.ToTable();
                _dataTable = dtTemp;
                // The table itself, not its default view, becomes the source.
                grdAdvanceControl.ItemsSource = _dataTable;
                // Rows are renumbered from 1 after the reorder so that the serial numbers follow
                // the new order.
                this.RepairRowIndex(1, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ApplicationError(this, ex.Message);
            }
        }

        /// <summary>
        /// Event occurs on Left mouse double click and diplay "Add to Market Watch" .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdAdvanceView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (grdAdvanceView.FocusedRowHandle < 0 ||
                    e.ChangedButton == MouseButton.Right)
                    return;
                var row = grdAdvanceView.CalcHitInfo(e.OriginalSource as DependencyObject);
                DataRowView dr = null;
                if (cmbRunCondition.Text == "476")
                {
                    if (row.InRow)
                    {
                        // Same column split as on mouse up: columns after the eighth use the call
                        // scrip code.
                        if (grdAdvanceView.Grid.Columns.IndexOf(row.Column as GridColumn) > 7)
                        {
                            dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                            _onMarketSummaryLeftClick(this, KeywordUCname,
                                Convert.ToString(dr[AppConstants.ADVANCE_CALL_SCRIP_CODE]));
                        }
                        else
                        {
                            dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                            _onMarketSummaryLeftClick(this, KeywordUCname,
                                Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                        }
                    }
                }
                else if (row.InRowCell)
                {
                    dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                    _onMarketSummaryLeftClick(this, KeywordUCname,
                        Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ApplicationError(this, ex.Message);
            }
        }

        /// <summary>
        /// Enables the Advance summary grid view
        /// </summary>
        public void MktSummaryOpen()
        {
            grdAdvanceView.IsEnabled = true;
        }

        /// <summary>
        /// Resetting the Advance summary grid filter
        /// </summary>
        public void ResetFilterCriteria()
        {
            // A null criteria removes every grid filter.
            grdAdvanceControl.FilterCriteria = null;
        }
    }
}
