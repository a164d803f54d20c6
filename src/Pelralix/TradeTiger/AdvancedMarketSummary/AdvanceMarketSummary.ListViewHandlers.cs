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
    }
}
