/*
 * Handles sorting and row checking for a market watch grid whose rows are Tick items. One
 * header-click path lets the grid sort, copies the visible row order back into marketWatchItems,
 * clears the grid's own sort and remembers it in defaultSortInfo. The other path splits grouped
 * items into pinned and unpinned sets and hands derived field names to BindTheMWItems. Both paths
 * do nothing while a filter is active, work under a lock on marketWatchItems and then focus the
 * first row. CheckedList changes drive a three-state header checkbox, and head_ClickCorrect
 * reorders CheckedList by the named property.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System.Linq;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Bars;
using Pelralix.TradeTiger.DataModel;
using System.ComponentModel;
using System.Collections.Concurrent;
using Microsoft.Win32;
using DevExpress.Data.Filtering;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
    {
        #region Events
        public event OnKeyPressedOnMarketWatchHandler OnKeyPressedOnMarketWatch;
        public event OnScripListSavedHandler OnScripListSaved;
        public event OnMarketWatchBuySellHanlder OnMarketWatchAction;
        public event EnableDisableOnMarketWatch OnEnableDisableOnMarketWatch;

        public event OnSaveScripListShortCutHandler OnSaveScriplistShortcut;
        public event OnMarketWatchBuySellHanlderNew OnMarketWatchActionNew;
        public event OnScripAddedAfterSortingHanlder OnScripAddedAfterSorting;
        public event OnRemoveInvisibleMarketWatchScripsHandler OnRemoveInvisibleMarketWatchScrips;
        public event OnNECClickHandler OnNECClick;
        public event Action<Constants.NewsNeventsModuleType, MarketWatchItem> OnOpenNewsWindow;
        #endregion

        #region Properties
        /// <summary>
        /// True when the grid shows at least one row after filtering.
        /// </summary>
        public bool IsRowExists
        {
            get
            {
                if ( gridControl.VisibleRowCount > 0)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Each time the checkbox's IsEnabled flips, in either direction, its value is reset to
        /// unchecked.
        /// </summary>
        private void chkColumn_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var chk = sender as CheckEdit;
            if(chk != null)
            {
                chk.EditValue = false;
            }
        }

        private void CheckedList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Item property changes are ignored, since only adds, removes and resets can change
            // the count compared below.
            if (e.ListChangedType == ListChangedType.ItemChanged)
                return;

            if (I)
                return;           
            I = true;
            try
            {
                // With 5 visible rows, 5 checked gives true, 0 gives false, and 2 gives null for
                // the indeterminate state.
                if (CheckedList.Count == gridControl.VisibleRowCount)
                {
                    IsHeaderChecked = true;
                }
                else if (CheckedList.Count == 0)
                {
                    IsHeaderChecked = false;
                }
                else
                {
                    IsHeaderChecked = null;
                }
            }
            finally
            {
                I = false;
            }

        }

        private void gridControl_StartSorting(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        #region Sorting
        private void head_Click(GridColumn col, bool forceAscending=false)
        {  
            // Sorting is skipped while an enabled, non-empty filter is applied.
            if (!string.IsNullOrEmpty(gridControl.FilterString) && gridControl.IsFilterEnabled)
            {
                return;
            }

            lock (marketWatchItems)
            {
                // Clicking the column already sorted ascending flips it to descending, and any
                // other column sorts ascending. For example, with defaultSortInfo at Price
                // ascending, a Price click sorts descending and a Volume click sorts ascending.
                // forceAscending always yields ascending.
                if (!forceAscending && (defaultSortInfo.FieldName == col.FieldName && defaultSortInfo.SortOrder == ListSortDirection.Ascending))
                {
                    gridControl.SortBy(col, ColumnSortOrder.Descending);
                }
                else
                {
                    gridControl.SortBy(col, ColumnSortOrder.Ascending);
                }

                // The grid's sorted display order is captured row by row so the underlying
                // collection can be rebuilt in that order.
                List<Tick> ticks = new List<Tick>();
                for (int i = 0; i < gridControl.VisibleRowCount; i++)
                {
                    var tick = gridControl.GetRow(i) as Tick;
                    ticks.Add(tick);
                }

                marketWatchItems.Clear();
                // The applied sort is saved in defaultSortInfo before the grid's sort is cleared. The next
                // click compares against defaultSortInfo, because the grid no longer holds a sort of its own.
                defaultSortInfo = gridControl.SortInfo[0];
                gridControl.SortInfo.Clear();

                // Re-adding in captured order makes marketWatchItems itself hold the sorted
                // sequence once the grid no longer sorts.
                foreach (Tick tick in ticks)
                {
                    marketWatchItems.Add(tick);
                }
            }

            // Focus moves to the top row only when there is one, since handle 0 would not refer to
            // a row in an empty grid.
            if (gridControl.VisibleRowCount > 0)
            {   
                grdView.FocusedRowHandle = 0;
            }
        }

        private void head_Click(GridColumn col)
        {
            try
            {
                if (currentSortInfo == null)
                {
                    currentSortInfo = new GridSortInfo();
                }

                // Set before the filter check, so an early return leaves it true. It is cleared
                // only after BindTheMWItems has run with a non-empty field.
                isSortRequestRequired = true;
                if (!string.IsNullOrEmpty(gridControl.FilterString) && gridControl.IsFilterEnabled)
                {
                    return;
                }

                lock (marketWatchItems)
                {
                    // The toggle rule matches the other overload, but only currentSortInfo is
                    // updated here, and defaultSortInfo is left unchanged.
                    if (defaultSortInfo.FieldName == col.FieldName && defaultSortInfo.SortOrder == ListSortDirection.Ascending)
                    {
                        currentSortInfo.SortOrder = ListSortDirection.Descending;
                    }
                    else
                    {
                        // On a descending flip only the order changes, and currentSortInfo keeps the field it
                        // already holds.
                        currentSortInfo.FieldName = col.FieldName;
                        currentSortInfo.SortOrder = ListSortDirection.Ascending;
                    }
                    // gb and gc are refilled from scratch on every click.
                    gb.Clear();
                    gc.Clear();

                    foreach (Tick item in marketWatchItems)
                    {
                        // Items with an empty GroupName go into neither set and take no part in
                        // the rebinding below.
                        if (item.GroupName.Length > 0)
                        {
                            if (string.IsNullOrEmpty(item.GroupUniqueName))
                            {
                                // Falls back to the numeric GroupId as text so the pinned-group
                                // lookup always has a key.
                                item.GroupUniqueName = Convert.ToString(item.GroupId);
                            }
                            bool? isGroupPinnedToTop = GeneralFunctions.IsGroupPinnedToTop(item.GroupUniqueName, item.GroupName);
                            // A null result counts as not pinned, so the item goes to gc.
                            if (isGroupPinnedToTop != null && (bool)isGroupPinnedToTop)
                            {
                                gb.Add(item);
                            }
                            else
                            {
                                gc.Add(item);
                            }
                        }
                    }
                    var colName = GetColumnNameForSortingList(col.FieldName);
                    string sortingField = string.Empty;

                    if (gc.Count > 0)
                    {
                        // Unpinned items use the ordinary sort-order field name, and pinned items
                        // below use the pinned variant. When both sets are non-empty,
                        // BindTheMWItems runs twice, and the pinned call runs last.
                        sortingField = GetFinalColumnNameForSortOrder(colName);
                        if (!string.IsNullOrEmpty(sortingField))
                        {
                            BindTheMWItems(sortingField);

                            isSortRequestRequired = false;
                        }
                    }

                    //update all other listview items
                    if (gb.Count > 0)
                    {
                        sortingField = GetFinalColumnNameForPinnedSortOrder(colName);
                        if (!string.IsNullOrEmpty(sortingField))
                        {
                            BindTheMWItems(sortingField);

                            isSortRequestRequired = false;
                        }
                    }
                }


                if (gridControl.VisibleRowCount > 0)
                {
                    this.grdView.FocusedRowHandle = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception during sorting is shown to the user through DisplayMessage and is
                // not rethrown.
                GeneralFunctions.DisplayMessage(GeneralEvents.Reference, this, ex.ToFullString());
            }
        }

        private void head_ClickCorrect(string fieldName, System.ComponentModel.ListSortDirection direction)
        {
            try
            {
                // An empty CheckedList or an empty fieldName leaves the list as it is.
                if (CheckedList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        if (direction == ListSortDirection.Ascending)
                        {
                            // The sort key is read by reflection from the public property named
                            // fieldName on each item's runtime type. A new BindingList replaces
                            // the old one instead of the old one being reordered in place.
                            CheckedList =
                                new BindingList<Tick>(CheckedList.OrderBy(e => e.GetType()
                                        .GetProperty(fieldName).GetValue(e)).ToList());
                        }
                        else
                        {
                            CheckedList =
                                new BindingList<Tick>(CheckedList.OrderByDescending(e => e.GetType().GetProperty(fieldName)
                                        .GetValue(e)).ToList());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as one from a fieldName that matches no property, are reported
                // through DisplayMessage.
                GeneralFunctions.DisplayMessage(GeneralEvents.Reference, this, ex.ToFullString());
            }
        }

        #endregion
    }
}
