/*
 * Drives the advanced market summary screen from its combo boxes and grid. Picking a run condition
 * resets the result view and sets which filter, sort, expiry, index and interval controls are
 * usable. It then rebuilds the grid columns and the backing table t from that condition's column
 * list and refreshes the data. Picking an index clears the grid and re-runs the condition for that
 * index through CallRunConditionForDoubleClick. A left click or double click reads the scrip code
 * of the selected row and passes it, with selectedExchange, to au or av; a right click focuses the
 * row under the mouse and sets whether the add-scrip menu entry is enabled.
 */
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
            // The as cast gives null when nothing, or something other than a CashIndexMaster, is
            // selected, and then the handler does nothing.
            var cashIndex = cmbIndexWise.SelectedItem as CashIndexMaster;

            if (cashIndex != null)
            {
                // The grid source is cleared first, then the condition is re-run for the chosen
                // index name, the time-interval handler is called with null arguments, and a
                // second run is made with a null name and true; this order is what the handler
                // performs on every valid index pick.
                grdAdvance.ItemsSource = null;
                this.CallRunConditionForDoubleClick(cashIndex.IndexName);
                this.cmbTimeInterval_SelectionChanged(null, null);
                this.CallRunConditionForDoubleClick(null, true);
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
            // The direct cast means every entry in cmbRunCondition must be a ConditionItem; a null
            // selection just returns.
            ConditionItem selectedComboItem = (ConditionItem)cmbRunCondition.SelectedItem;

            if (selectedComboItem == null)
            {
                return;
            }

            // By operator precedence the body runs in two cases: an event with no added item, no
            // removed item, or a changed Condition between removed and added; or a selection of
            // condition 5319 or 5233, even with the same item or a null event. The Count checks
            // short-circuit before the [0] indexing, so empty lists never get indexed. With a null
            // event and any other condition nothing happens, so a direct call with null arguments
            // re-runs only those two conditions.
            if (e != null && (e.AddedItems.Count == 0 || e.RemovedItems.Count == 0 ||
                ((ConditionItem)e.RemovedItems[0]).Condition != ((ConditionItem)e.AddedItems[0]).Condition) ||
                (selectedComboItem.Condition == @"5319" || selectedComboItem.Condition == @"5233"))
            {
                List<MarketWatchItem> marketWatchItems = MarketWatchData.GetAdvanceMarketWatch();
                // When the current source is a DataView whose table has a "Sr No." column, that
                // grid column's Tag is cleared before the source is dropped, so the next condition
                // does not start with the old Tag.
                DataView sortedView = grdAdvance.ItemsSource as DataView;
                if (sortedView != null)
                {
                    if (sortedView.Table.Columns.Contains("Sr No."))
                    {
                        grdAdvance.Columns["Sr No."].Tag = null;
                    }
                }

                grdAdvance.ItemsSource = null;
                // Descending is forced on here; because WPF raises Checked only on a change, the
                // later branches call rbDescending_Checked directly when it is already checked.
                rbDescending.IsChecked = true;
                int index = 15;
                this.CallRunConditionForDoubleClick(null, true);
                lvBasicMktSummaryData.ItemsSource = null;
                // Sort, count and filter controls start visible with the data-for combo collapsed;
                // the branches below then hide or disable what each condition does not use.
                rbAscending.Visibility = Visibility.Visible;
                rbDescending.Visibility = Visibility.Visible;
                cmbSortBy.Visibility = Visibility.Visible;
                txtNumOne.Visibility = Visibility.Visible;
                cmbAdvanceDataFor.Visibility = Visibility.Collapsed;
                brdFilter.IsEnabled = true;
                // Conditions 20, 59, 98 and 113 show their results in lvBasicMktSummaryData
                // instead of the grid: the filter border is disabled, the index combo is reset to
                // its first entry and locked, the interval combo and its label are hidden, and
                // expiry stays selectable.
                if (selectedComboItem.Condition == @"20" || selectedComboItem.Condition == @"59" ||
                    selectedComboItem.Condition == @"98" || selectedComboItem.Condition == @"113")
                {
                    brdFilter.IsEnabled = false;
                    cmbIndexWise.SelectedIndex = 0;
                    cmbIndexWise.IsEnabled = false;

                    cmbTimeInterval.IsEnabled = false;
                    cmbExpiry.IsEnabled = true;
                    cmbTimeInterval.Visibility = Visibility.Hidden;
                    lblTimeInterval.Visibility = Visibility.Hidden;

                    lvBasicMktSummaryData.Visibility = Visibility.Visible;
                    grdAdvance.Visibility = Visibility.Hidden;

                }
                else
                {
                    // The index combo is re-enabled only when the exchange combo's selected item
                    // is the NSE cash or BSE cash entry; otherwise it keeps its current enabled
                    // state.
                    if (cmbExchange.SelectedItem == rbNseCash || cmbExchange.SelectedItem == rbBseCash)
                    {
                        cmbIndexWise.IsEnabled = true;
                    }

                    // Only the numeric conditions 28 and 29 lock the expiry combo to its second
                    // entry; a text condition (such as the OI build-ups) is neither.
                    if (int.TryParse(selectedComboItem.Condition, out int conditionCode) && conditionCode >= 28 &&
                        conditionCode <= 29)
                    {
                        cmbExpiry.SelectedIndex = 1;
                        cmbExpiry.IsEnabled = false;
                    }
                    else
                    {
                        cmbExpiry.IsEnabled = true;
                        cmbExpiry.SelectedIndex = 0;
                    }
                    // Every condition outside the list-view group shows the interval combo and the
                    // grid; the interval branches below may hide the combo again for conditions
                    // that use no interval.
                    cmbTimeInterval.IsEnabled = true;
                    cmbTimeInterval.Visibility = Visibility.Visible;
                    lblTimeInterval.Visibility = Visibility.Visible;

                    brdFilter.IsEnabled = true;
                    if (rbDescending.IsChecked == true)
                    {
                        rbDescending_Checked(null, null);
                    }

                    lvBasicMktSummaryData.Visibility = Visibility.Hidden;
                    grdAdvance.Visibility = Visibility.Visible;

                    // Condition 4912 swaps the sort and count controls for cmbAdvanceDataFor and
                    // locks the index combo.
                    if (selectedComboItem.Condition == @"4912")
                    {
                        cmbAdvanceDataFor.Visibility = Visibility.Visible;
                        rbDescending.Visibility = Visibility.Collapsed;
                        rbAscending.Visibility = Visibility.Collapsed;
                        cmbSortBy.Visibility = Visibility.Collapsed;
                        txtNumOne.Visibility = Visibility.Collapsed;
                        txtAnd.Visibility = Visibility.Collapsed;
                        txtNumTwo.Visibility = Visibility.Collapsed;
                        cmbIndexWise.IsEnabled = false;
                    }

                    rbDescending.IsEnabled = true;

                    // For All or Daily interval usage the interval combo is rebound to the list
                    // that fits the condition; ItemsSource is set to null first so the combo
                    // rebinds even when the same list instance is assigned again.
                    if (selectedComboItem.TimeInterValUsed.Equals(TimeIntervalType.All) ||
                        (selectedComboItem.TimeInterValUsed.Equals(TimeIntervalType.Daily)))
                    {
                        // Condition 377 uses the volume interval list, preselects its entry whose
                        // Value is "1", and fixes the sort to ascending by checking ascending and
                        // disabling descending.
                        if (selectedComboItem.Condition == "377")
                        {
                            cmbTimeInterval.ItemsSource = null;
                            cmbTimeInterval.ItemsSource = lstTimeIntervalVolume;
                            TimeInterVal first =
                                lstTimeIntervalVolume.FirstOrDefault(p => p.Value == @"1");
                            cmbTimeInterval.SelectedItem = first;
                            rbAscending.IsChecked = true;
                            rbDescending.IsEnabled = false;
                        }
                        else if ((selectedComboItem.Condition == @"5319" ||
                                  selectedComboItem.Condition == @"5233") &&
                                 (rbNseFut.IsSelected || rbNCdex.IsSelected))
                        {
                            cmbTimeInterval.ItemsSource = null;
                            cmbTimeInterval.ItemsSource = lstTimeIntervalHighest;
                            TimeInterVal first =
                                lstTimeIntervalHighest.FirstOrDefault(p => p.Value == @"1");
                            cmbTimeInterval.SelectedItem = first;
                        }
                        else
                        {
                            // The current interval choice is kept when there is one, and only a
                            // missing choice falls back to the general list's entry whose Value is
                            // "1".
                            TimeInterVal first = cmbTimeInterval.SelectedItem as TimeInterVal;
                            if (first == null)
                            {
                                first = lstTimeInterval.FirstOrDefault(p => p.Value == @"1");
                            }
                            cmbTimeInterval.ItemsSource = null;
                            cmbTimeInterval.ItemsSource = lstTimeInterval;
                            cmbTimeInterval.SelectedItem = first;
                        }

                        cmbTimeInterval.IsEnabled = true;
                        cmbTimeInterval.Visibility = Visibility.Visible;
                        lblTimeInterval.Visibility = Visibility.Visible;
                    }

                    else if (selectedComboItem.TimeInterValUsed.Equals(TimeIntervalType.None))
                    {
                        cmbTimeInterval.IsEnabled = false;
                        cmbTimeInterval.Visibility = Visibility.Hidden;
                        lblTimeInterval.Visibility = Visibility.Hidden;
                    }

                    // When no interval is selected, the first entry of the general list is used (the constructor
                    // selects its first condition before it builds the lists).
                    if (cmbTimeInterval.SelectedItem == null && lstTimeInterval != null)
                    {
                        // lstTimeInterval must hold at least one entry when this fallback runs.
                        cmbTimeInterval.SelectedItem = lstTimeInterval[0];
                    }
                    // Count values mean the condition takes a count filter. Each value builds a
                    // ComboBoxItem whose Tag is its position and whose Selected event goes to
                    // rbPer_Checked. TabIndex counts up from 15; with three values the items get
                    // 15, 16 and 17 and btnApply gets 18.
                    if (selectedComboItem.CountValues != null)
                    {
                        brdFilter.IsEnabled = true;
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

                        btnApply.TabIndex = index;
                    }

                    else if (selectedComboItem.Condition != "4912"
                             && (selectedComboItem.Condition != "Futures OI Build-up")
                             && (selectedComboItem.Condition != "Options OI Build-up")
                             || (selectedComboItem.Condition == "24" ||
                                 selectedComboItem.Condition == "25"))
                    {
                        brdFilter.IsEnabled = false;
                    }

                    // The grid columns and table t are emptied and rebuilt in step, one grid
                    // column and one table column per ColumnList entry, so each grid FieldName
                    // matches a table column name.
                    grdAdvance.Columns.Clear();
                    t.Columns.Clear();
                    t.Rows.Clear();
                    try
                    {
                        CashIndexMaster cashIndex;
                        for (int i = 0; i < selectedComboItem.ColumnList.Count; i++)
                        {
                            string headerName = selectedComboItem.ColumnList[i].Caption;
                            string sortingValue = selectedComboItem.ColumnList[i].Name;

                            GridColumn colum = new GridColumn();

                            // Double columns get a numeric mask that also serves as the display
                            // format, so 1234.5 shows with two decimals under N2.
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

                            // Each table column is typed from the ColumnList DataType, and its
                            // Caption is copied from the header text.
                            t.Columns.Add(sortingValue, selectedComboItem.ColumnList[i].DataType);
                            t.Columns[t.Columns.Count - 1].Caption = headerName;

                            grdAdvance.Columns.Add(colum);
                        }

                        // The first column is always hidden, so ColumnList must not be empty; an
                        // empty list, or one too short for the fixed indexes below, throws into
                        // the catch block.
                        grdAdvance.Columns[0].Visible = false;
                        grdAdvance.ItemsSource = null;
                        grdAdvance.ItemsSource = t.DefaultView;

                        // For condition 3, the fourth column is renamed when the second interval
                        // entry is selected.
                        if (selectedComboItem.Condition == "3")
                        {
                            if (cmbTimeInterval.SelectedIndex == 1)
                            {
                                grdAdvance.Columns[3].Header = @"Gainer & Loser";
                            }
                        }
                        if (selectedComboItem.Condition == "7")
                        {
                            grdAdvance.Columns[7].Visible = false;
                        }

                        // Conditions 5 and 6 hide the seventh and ninth columns and move the fifth
                        // column to the last visible position, so their column list needs at least
                        // nine entries.
                        if (selectedComboItem.Condition == "5" || selectedComboItem.Condition == "6")
                        {
                            grdAdvance.Columns[6].Visible = false;
                            grdAdvance.Columns[8].Visible = false;
                            grdAdvance.Columns[4].VisibleIndex = grdAdvance.Columns.Count - 1;
                        }

                        // Conditions 4, 7, 8, 9 and 14 get grid total summaries through
                        // ApplyTotalSummary.
                        if ((selectedComboItem.Condition == "8" || selectedComboItem.Condition == "9" ||
                             selectedComboItem.Condition == "4")
                            || selectedComboItem.Condition == "14" || selectedComboItem.Condition == "7")
                        {
                            ApplyTotalSummary(null);
                        }

                        // RefreshSummaryData is skipped only for conditions 5 and 6 when an
                        // interval is selected and its Caption equals the string literal tested
                        // here; every other case refreshes.
                        if ((selectedComboItem.Condition != "5" && selectedComboItem.Condition != "6") ||
                            cmbTimeInterval.SelectedItem == null || ((TimeInterVal) cmbTimeInterval.SelectedItem).Caption != "â‚¹")
                        {
                            RefreshSummaryData();
                        }

                        // When an index is chosen, the condition is re-run for that index after
                        // the grid has been rebuilt.
                        cashIndex = cmbIndexWise.SelectedItem as CashIndexMaster;
                        if (cashIndex != null)
                        {
                            this.CallRunConditionForDoubleClick(cashIndex.IndexName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building columns or refreshing is reported with its
                        // message only, and the method then goes on to set spTakeAbsoulte below.
                        GeneralEvents.Reference.ApplicationError(this, ex.Message);
                    }
                }
                // This tail also runs for the list-view conditions. spTakeAbsoulte is shown only
                // for conditions 5 and 6 when the interval's SelectedValue, as a string, equals
                // the same literal; in every other case it is collapsed.
                if (selectedComboItem.Condition == "5" || selectedComboItem.Condition == "6")
                {
                    if (Convert.ToString(cmbTimeInterval.SelectedValue) == "â‚¹")
                    {
                        spTakeAbsoulte.Visibility = Visibility.Visible;
                        return;
                    }
                }
                spTakeAbsoulte.Visibility = Visibility.Collapsed;
            }
        }



        /// <summary>
        /// used to Apply Theme for Advance Market summary Utility Approach
        /// </summary>
        /// <param name="themeData"></param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            // The merged dictionaries are cleared before the new one is added, so only the last
            // theme passed in stays merged into this control's resources.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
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

                // A negative focused row handle means no data row has focus, so clicks elsewhere
                // in the grid do nothing.
                if (grdAdvanceView.FocusedRowHandle < 0)
                {
                    return;
                }

                if (e.ChangedButton == MouseButton.Left)
                {
                    DataRowView dr = null;
                    // The check compares the run-condition combo's displayed text, not the item's
                    // Condition. For 476, a hit on a column after index 7 reads the call scrip
                    // code field, and any other column reads the summary scrip code.
                    if (cmbRunCondition.Text == "476")
                    {
                        var hitInfo = grdAdvanceView.CalcHitInfo(e.OriginalSource as DependencyObject);
                        if (hitInfo.InRow)
                        {
                            if (grdAdvanceView.Grid.Columns.IndexOf(hitInfo.Column as GridColumn) > 7)
                            {
                                // SelectedRows[0] assumes at least one row is selected; an empty
                                // selection throws into the catch block.
                                dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                                au(this, selectedExchange,
                                    Convert.ToString(dr[AppConstants.ADVANCE_CALL_SCRIP_CODE]));
                            }
                            else
                            {
                                dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                                au(this, selectedExchange,
                                    Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                            }
                        }
                    }
                    else
                    {
                        dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                        au(this, selectedExchange,
                            Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    // A right click first unselects row handle 0, then focuses and selects the row
                    // under the mouse, so the menu entry is evaluated for that row and not for the
                    // earlier selection.
                    grdAdvanceView.UnselectRow(0);
                    int selectedRow = grdAdvanceView.GetRowHandleByMouseEventArgs(e);
                    if (selectedRow >= 0)
                    {
                        grdAdvanceView.FocusedRowHandle = selectedRow;
                        grdAdvanceView.SelectRow(selectedRow);
                        // While the trade status is disconnected or not logged in, the add-scrip
                        // entry is always disabled; otherwise IsInValidScripMaster decides from
                        // the row's summary scrip code.
                        if (Globals.TS == Constants.TradeStatus.Disconnected ||
                            Globals.TS == Constants.TradeStatus.NotLoggedIn)
                        {
                            this.mnuAddScrip.IsEnabled = false;
                        }
                        else
                        {
                            DataRowView dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                            this.mnuAddScrip.IsEnabled =
                                IsInValidScripMaster(selectedExchange,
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
        /// Event occurs on Left mouse double click and diplay "Add to Market Watch" .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdAdvanceView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Right-button double clicks and double clicks with no focused data row are
                // ignored.
                if (grdAdvanceView.FocusedRowHandle < 0 ||
                    e.ChangedButton == MouseButton.Right)
                    return;
                var row = grdAdvanceView.CalcHitInfo(e.OriginalSource as DependencyObject);
                DataRowView dr = null;
                // Condition 476 needs the hit to be in a row and picks the call or summary scrip
                // code by column position, as the mouse-up handler does. Every other condition
                // needs the hit to be in a row cell before av is invoked.
                if (cmbRunCondition.Text == "476")
                {
                    if (row.InRow)
                    {
                        if (grdAdvanceView.Grid.Columns.IndexOf(row.Column as GridColumn) > 7)
                        {
                            dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                            av(this, selectedExchange,
                                Convert.ToString(dr[AppConstants.ADVANCE_CALL_SCRIP_CODE]));
                        }
                        else
                        {
                            dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                            av(this, selectedExchange,
                                Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                        }
                    }
                }
                else if (row.InRowCell)
                {
                    dr = (DataRowView)grdAdvanceView.SelectedRows[0];
                    av(this, selectedExchange,
                        Convert.ToString(dr[AppConstants.ADVANCE_SUMMARY_SCRIP_CODE]));
                }
            }
            catch (Exception ex)
            {
                // Errors are reported only as a message through ApplicationError, so a failed
                // double click leaves the grid as it was.
                GeneralEvents.Reference.ApplicationError(this, ex.Message);
            }
        }

        /// <summary>
        /// Enables the Advance summary grid view
        /// </summary>
        public void MktSummaryOpen()
        {
            // Turns the grid view back on so its rows respond to clicks again.
            grdAdvanceView.IsEnabled = true;
        }

        /// <summary>
        /// Resetting the Advance summary grid filter
        /// </summary>
        public void ResetFilterCriteria()
        {
            // Setting FilterCriteria to null removes every column filter, so all rows of the
            // current result show again.
            grdAdvance.FilterCriteria = null;
        }
    }
}
