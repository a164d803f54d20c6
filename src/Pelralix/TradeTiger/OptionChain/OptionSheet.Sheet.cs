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

        private void PopulateDerivativeOptionChainCollection(List<DerScripMaster> derScripMasterList)
        {
            try
            {
                if (derScripMasterList == null)
                    return;

                foreach (DerScripMaster derScripMaster in derScripMasterList)
                {
                    // Scrips with a zero or negative strike have no place in a strike-keyed chain
                    // and are skipped.
                    if (derScripMaster.StrikePrice > 0)
                    {
                        DerivativeOptionChain derivativeOptionChain = null;
                        bool status = false;

                        #region Retrieving DerivativeOptionChain based on StrikePrice

                        // Rows are keyed by exact strike price, so a call and a put at the same
                        // strike share one row. A second call or put at that strike replaces the
                        // first.
                        derivativeOptionChain = es.FirstOrDefault(derChain => derChain.StrikePrice == derScripMaster.StrikePrice);

                        #endregion

                        #region Creating DerivativeOptionChain object and Adding in Collection

                        if (derivativeOptionChain == null)
                        {
                            status = true;
                            derivativeOptionChain = new DerivativeOptionChain();
                            // The description is the strike's default string form, so the row
                            // label follows current culture number formatting.
                            derivativeOptionChain.Description = Convert.ToString(derScripMaster.StrikePrice);
                            derivativeOptionChain.StrikePrice = derScripMaster.StrikePrice;
                        }

                        #endregion

                        #region CallsNPuts Object Initialization

                        CallsNPuts callsNPuts = new CallsNPuts();
                        // The series is stored in the OptionType field of the row.
                        callsNPuts.OptionType = Convert.ToString(derScripMaster.Series);
                        callsNPuts.Name = derScripMaster.Name;
                        callsNPuts.ScripCode = derScripMaster.ScripCode;
                        callsNPuts.Token = Utility.ToInteger(derScripMaster.Token ?? derScripMaster.ScripCode);

                        // Only CE and PE are placed. A scrip of any other option type still
                        // creates and adds an empty row for its strike if none exists yet.
                        switch (derScripMaster.OptionType.ToUpper())
                        {
                            case "CE":
                                derivativeOptionChain.Calls = callsNPuts;
                                break;
                            case "PE":
                                derivativeOptionChain.Puts = callsNPuts;
                                break;
                        }

                        // The new row is added only after its call or put is set, so the
                        // collection never shows a row before its first leg is attached.
                        if (status)
                            es.Add(derivativeOptionChain);

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogReceived(this, ("PopulateDerivativeOptionChainCollection : " + ex.Message + "    " + ex.StackTrace));
            }
        }
    }
}
