#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Constants = Pelralix.TradeTiger.Global.Constants;

#endregion

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        private void UCOptionSheet_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                //// Refresh the columns widths
                SetGridWidth(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.UCOptionSheet_SizeChanged", ex);
            }
        }

        private void SetGridWidth(object sender, EventArgs e)
        {
            try
            {
                double scrollbarsWidth = 0;
                var contentPresenter = FindVisualChild<ScrollContentPresenter>(grdViewOptionChainCall);
                if (contentPresenter == null)
                {
                    return;
                }

                // A vertical scrollbar is assumed when fewer rows fit in the viewport than the
                // grid holds; its width is then taken out of the space shared by the two resized
                // columns.
                if ((int)(contentPresenter.ActualWidth / grdViewOptionChainCall.RowMinHeight) < grdOptionChainPuts.VisibleRowCount)
                {
                    scrollbarsWidth = VerticalScrollBar.ActualWidth;
                }
                GridColumnWidth symbolColumnWidth = Strikeprice.Width;
                this.ColumnToResizeWidth = (SideGrid.ActualWidth - scrollbarsWidth - symbolColumnWidth.Value) / 2;
                this.DummyColumnWidth = SideGrid.ActualWidth - U;
                if (ScrollOwnerPuts != null)
                {
                    // This re-runs the width calculation whenever the put grid's scrollbar appears
                    // or disappears. It is registered on every call.
                    DependencyPropertyDescriptor
                        .FromProperty(ScrollViewer.ComputedVerticalScrollBarVisibilityProperty, typeof(ScrollViewer))
                        .AddValueChanged(ScrollOwnerPuts.Content, SetGridWidth);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.SetGridWidth", ex);
            }
        }

        private void grdOptionChainPuts_EndSorting(object sender, RoutedEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }

                GridSortInfoCollection sortedColumns = grid.SortInfo;
                if (sortedColumns == null || sortedColumns.Count == 0)
                {
                    return;
                }

                // The call grid is sorted the same way as the put grid, so the strike rows stay
                // aligned.
                switch (sortedColumns[0].SortOrder)
                {
                    case ListSortDirection.Ascending:
                        grdOptionChain.SortBy(Strikeprice, ColumnSortOrder.Ascending);
                        break;
                    case ListSortDirection.Descending:
                        grdOptionChain.SortBy(Strikeprice, ColumnSortOrder.Descending);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.grdOptionChainPuts_EndSorting", ex);
            }
        }

        private void grdViewOptionChain_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            try
            {
                var view = sender as TableView;
                if (view != null && view.Name.Trim().Equals("grdViewOptionChain"))
                {
                    // Only one grid may hold a selection; focusing one grid clears the other, so
                    // GetCurrentData has no ambiguity.
                    if ((this.grdOptionChainPuts != null) && (this.grdOptionChainPuts.SelectedItem != null) &&
                        (this.grdOptionChain.SelectedItem != null))
                    {
                        this.grdOptionChainPuts.SelectedItem = null;
                    }
                }
                else if (this.grdOptionChain != null && this.grdOptionChain.SelectedItem != null)
                {
                    if (this.grdOptionChainPuts.SelectedItem != null)
                    {
                        this.grdOptionChain.SelectedItem = null;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.grdViewOptionChain_FocusedColumnChanged", ex);
            }
        }
    }
}
