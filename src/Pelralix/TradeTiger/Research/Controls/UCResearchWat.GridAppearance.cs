/*
 * Shapes and drives a research-call grid: column visibility, order and headers are set per product
 * type, the "gridStyle" resource is reapplied on the UI thread, and market-depth, chart, close and
 * update requests are forwarded to whichever handlers subscribe to the control's events. A row
 * double-click ties these together: it hit-tests the clicked row, builds a ResearchCallBaseData
 * from it, raises the chart request, validates the subscription for Cash rows and then reformats
 * the summary grid. Column layout and expected row type both depend on the shared
 * currentProductType field at the moment of the call. Failures are caught inside the methods and
 * reported through GeneralEvents.Reference.NotifyError rather than thrown to callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Interaction logic for UCResearchWat.xaml
    /// </summary>
    public partial class UCResearchWat : UserControl
    {
        #region Private Functions
        /// <summary>
        /// Rearranges the columns of the given grid for the current product type. Only "Intraday
        /// Call" and "Trend Call" change anything; each shows a fixed set of columns at fixed
        /// visible indexes and hides the rest from both the grid and the column chooser.
        /// </summary>
        private void FormatSummaryGrid(GridControl grid)
        {
            try
            {
                // The match is exact and case-sensitive. A product type not listed below, such as
                // "Cash", matches no case, so the grid keeps whatever layout it was last given.
                switch (currentProductType)
                {
                    // Resulting order: SeqNumber 0, CallSent 1, BasketName 2, Symbol 3, Category
                    // 4, BuySell 5, CallPrice 6, the three target prices 7 to 9, StopLoss 10,
                    // ExpiryDate 11.
                    case "Intraday Call":
                        // Columns are looked up by field name, and a name the grid lacks returns
                        // null, so that column is skipped rather than throwing.
                        if (grid.Columns["SeqNumber"] != null)
                        {
                            grid.Columns["SeqNumber"].Visible = true;
                            grid.Columns["SeqNumber"].ShowInColumnChooser = true;
                            grid.Columns["SeqNumber"].VisibleIndex = 0;
                        }
                        if (grid.Columns["CallSent"] != null)
                        {
                            grid.Columns["CallSent"].Visible = true;
                            grid.Columns["CallSent"].ShowInColumnChooser = true;
                            grid.Columns["CallSent"].VisibleIndex = 1;
                        }
                        if (grid.Columns["Symbol"] != null)
                        {
                            grid.Columns["Symbol"].Visible = true;
                            grid.Columns["Symbol"].ShowInColumnChooser = true;
                            grid.Columns["Symbol"].VisibleIndex = 3;
                        }
                        if (grid.Columns["Category"] != null)
                        {
                            grid.Columns["Category"].Visible = true;
                            grid.Columns["Category"].ShowInColumnChooser = true;
                            grid.Columns["Category"].VisibleIndex = 4;
                        }
                        if (grid.Columns["BuySell"] != null)
                        {
                            grid.Columns["BuySell"].Visible = true;
                            grid.Columns["BuySell"].ShowInColumnChooser = true;
                            grid.Columns["BuySell"].VisibleIndex = 5;
                        }
                        if (grid.Columns["CallPrice"] != null)
                        {
                            grid.Columns["CallPrice"].Visible = true;
                            grid.Columns["CallPrice"].ShowInColumnChooser = true;
                            grid.Columns["CallPrice"].VisibleIndex = 6;
                        }
                        if (grid.Columns["TargetPrice1"] != null)
                        {
                            grid.Columns["TargetPrice1"].Visible = true;
                            grid.Columns["TargetPrice1"].ShowInColumnChooser = true;
                            grid.Columns["TargetPrice1"].VisibleIndex = 7;
                        }
                        if (grid.Columns["TargetPrice2"] != null)
                        {
                            // The TargetPrice2 header is set in both layouts because the Trend
                            // layout relabels it "Target Price"; without this reset, switching
                            // back to Intraday would keep the Trend label.
                            grid.Columns["TargetPrice2"].Header = "TargetPrice2";
                            grid.Columns["TargetPrice2"].Visible = true;
                            grid.Columns["TargetPrice2"].ShowInColumnChooser = true;
                            grid.Columns["TargetPrice2"].VisibleIndex = 8;
                        }
                        if (grid.Columns["TargetPrice3"] != null)
                        {
                            grid.Columns["TargetPrice3"].Visible = true;
                            grid.Columns["TargetPrice3"].ShowInColumnChooser = true;
                            grid.Columns["TargetPrice3"].VisibleIndex = 9;
                        }
                        if (grid.Columns["StopLoss"] != null)
                        {
                            grid.Columns["StopLoss"].Visible = true;
                            grid.Columns["StopLoss"].ShowInColumnChooser = true;
                            grid.Columns["StopLoss"].VisibleIndex = 10;
                        }
                        if (grid.Columns["BasketName"] != null)
                        {
                            grid.Columns["BasketName"].Visible = true;
                            grid.Columns["BasketName"].ShowInColumnChooser = true;
                            grid.Columns["BasketName"].VisibleIndex = 2;
                        }
                        if (grid.Columns["ExpiryDate"] != null)
                        {
                            grid.Columns["ExpiryDate"].Visible = true;
                            grid.Columns["ExpiryDate"].ShowInColumnChooser = true;
                            grid.Columns["ExpiryDate"].VisibleIndex = 11;
                        }
                        // Hidden columns also get ShowInColumnChooser false, so the user cannot
                        // bring them back through the column chooser.
                        if (grid.Columns["SchemeName"] != null)
                        {
                            grid.Columns["SchemeName"].Visible = false;
                            grid.Columns["SchemeName"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["SubRecommendationRemarks"] != null)
                        {
                            grid.Columns["SubRecommendationRemarks"].Visible = false;
                            grid.Columns["SubRecommendationRemarks"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["TrailAfterTP1"] != null)
                        {
                            grid.Columns["TrailAfterTP1"].Visible = false;
                            grid.Columns["TrailAfterTP1"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["Exchange"] != null)
                        {
                            grid.Columns["Exchange"].Visible = false;
                            grid.Columns["Exchange"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["InstrumentType"] != null)
                        {
                            grid.Columns["InstrumentType"].Visible = false;
                            grid.Columns["InstrumentType"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["RecommendationID"] != null)
                        {
                            grid.Columns["RecommendationID"].Visible = false;
                            grid.Columns["RecommendationID"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["CompanyCode"] != null)
                        {
                            grid.Columns["CompanyCode"].Visible = false;
                            grid.Columns["CompanyCode"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["ResearchPartner"] != null)
                        {
                            grid.Columns["ResearchPartner"].Visible = false;
                            grid.Columns["ResearchPartner"].ShowInColumnChooser = false;
                        }
                        break;
                    // Resulting order: SeqNumber 0, CallSent 1, Symbol 2, Category 3, BasketName
                    // 4, CallPrice 5, TargetPrice1 6, TargetPrice2 7, SchemeName 8,
                    // SubRecommendationRemarks 9, TrailAfterTP1 10, TargetPrice3 12, StopLoss 13,
                    // ExpiryDate 14.
                    case "Trend Call":
                        if (grid.Columns["SeqNumber"] != null)
                        {
                            grid.Columns["SeqNumber"].Visible = true;
                            grid.Columns["SeqNumber"].ShowInColumnChooser = true;
                            grid.Columns["SeqNumber"].VisibleIndex = 0;
                        }
                        if (grid.Columns["CallSent"] != null)
                        {
                            grid.Columns["CallSent"].Visible = true;
                            grid.Columns["CallSent"].ShowInColumnChooser = true;
                            grid.Columns["CallSent"].VisibleIndex = 1;
                        }
                        if (grid.Columns["Symbol"] != null)
                        {
                            grid.Columns["Symbol"].Visible = true;
                            grid.Columns["Symbol"].ShowInColumnChooser = true;
                            grid.Columns["Symbol"].VisibleIndex = 2;
                        }
                        if (grid.Columns["Category"] != null)
                        {
                            grid.Columns["Category"].Visible = true;
                            grid.Columns["Category"].ShowInColumnChooser = true;
                            grid.Columns["Category"].VisibleIndex = 3;
                        }
                        if (grid.Columns["CallPrice"] != null)
                        {
                            grid.Columns["CallPrice"].Visible = true;
                            grid.Columns["CallPrice"].ShowInColumnChooser = true;
                            grid.Columns["CallPrice"].VisibleIndex = 5;
                        }
                        if (grid.Columns["TargetPrice1"] != null)
                        {
                            grid.Columns["TargetPrice1"].Visible = true;
                            grid.Columns["TargetPrice1"].ShowInColumnChooser = true;
                            grid.Columns["TargetPrice1"].VisibleIndex = 6;
                        }
                        if (grid.Columns["TargetPrice2"] != null)
                        {
                            // In this layout TargetPrice2 is labelled "Target Price"; the Intraday
                            // branch restores its own header.
                            grid.Columns["TargetPrice2"].Header = "Target Price";
                            grid.Columns["TargetPrice2"].Visible = true;
                            grid.Columns["TargetPrice2"].ShowInColumnChooser = true;
                            grid.Columns["TargetPrice2"].VisibleIndex = 7;
                        }
                        // SchemeName, SubRecommendationRemarks and TrailAfterTP1 are shown only in
                        // the Trend layout; the Intraday branch hides them.
                        if (grid.Columns["SchemeName"] != null)
                        {
                            grid.Columns["SchemeName"].Visible = true;
                            grid.Columns["SchemeName"].ShowInColumnChooser = true;
                            grid.Columns["SchemeName"].VisibleIndex = 8;
                        }
                        if (grid.Columns["SubRecommendationRemarks"] != null)
                        {
                            grid.Columns["SubRecommendationRemarks"].Visible = true;
                            grid.Columns["SubRecommendationRemarks"].ShowInColumnChooser = true;
                            grid.Columns["SubRecommendationRemarks"].VisibleIndex = 9;
                        }
                        if (grid.Columns["TrailAfterTP1"] != null)
                        {
                            grid.Columns["TrailAfterTP1"].Visible = true;
                            grid.Columns["TrailAfterTP1"].ShowInColumnChooser = true;
                            grid.Columns["TrailAfterTP1"].VisibleIndex = 10;
                        }
                        if (grid.Columns["TargetPrice3"] != null)
                        {
                            grid.Columns["TargetPrice3"].Visible = true;
                            grid.Columns["TargetPrice3"].ShowInColumnChooser = true;
                            grid.Columns["TargetPrice3"].VisibleIndex = 12;
                        }
                        if (grid.Columns["StopLoss"] != null)
                        {
                            grid.Columns["StopLoss"].Visible = true;
                            grid.Columns["StopLoss"].ShowInColumnChooser = true;
                            grid.Columns["StopLoss"].VisibleIndex = 13;
                        }
                        if (grid.Columns["BasketName"] != null)
                        {
                            grid.Columns["BasketName"].Visible = true;
                            grid.Columns["BasketName"].ShowInColumnChooser = true;
                            grid.Columns["BasketName"].VisibleIndex = 4;
                        }
                        if (grid.Columns["ExpiryDate"] != null)
                        {
                            grid.Columns["ExpiryDate"].Visible = true;
                            grid.Columns["ExpiryDate"].ShowInColumnChooser = true;
                            grid.Columns["ExpiryDate"].VisibleIndex = 14;
                        }
                        // BuySell is the one column shown for Intraday but hidden here.
                        if (grid.Columns["BuySell"] != null)
                        {
                            grid.Columns["BuySell"].Visible = false;
                            grid.Columns["BuySell"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["Exchange"] != null)
                        {
                            grid.Columns["Exchange"].Visible = false;
                            grid.Columns["Exchange"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["InstrumentType"] != null)
                        {
                            grid.Columns["InstrumentType"].Visible = false;
                            grid.Columns["InstrumentType"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["RecommendationID"] != null)
                        {
                            grid.Columns["RecommendationID"].Visible = false;
                            grid.Columns["RecommendationID"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["CompanyCode"] != null)
                        {
                            grid.Columns["CompanyCode"].Visible = false;
                            grid.Columns["CompanyCode"].ShowInColumnChooser = false;
                        }
                        if (grid.Columns["ResearchPartner"] != null)
                        {
                            grid.Columns["ResearchPartner"].Visible = false;
                            grid.Columns["ResearchPartner"].ShowInColumnChooser = false;
                        }
                        break;
                    // These product types are recognised but need no column changes, so the grid
                    // keeps its previous layout.
                    case "News Events":
                    case "IPO":
                    case "Pick Of The Stock":
                    case "Companies To Watch":
                    case "Daily Watch":
                    case "3 Point Action":
                    case "Morning View":
                    case "Weekly Watch":
                    case "Monthly Watch":
                    case "Momentum Charts":
                    case "Technical Charts":
                        break;
                }
            }
            catch (Exception Ex)
            {
                // Errors are reported under the method's tag rather than rethrown, so a failed
                // layout leaves the columns partly set.
                GeneralEvents.Reference.NotifyError("[FormatSummaryGrid]", Ex);
            }
        }
        /// <summary>
        /// Reapplies the "gridStyle" resource to the given view and, when ss is set, to ss as well.
        /// The call may come from any thread.
        /// </summary>
        private void SetResearchGridAppearanceSettings(TableView grid)
        {
            try
            {
                // Style is a dependency property and may be set only on the thread that owns the
                // control, so calls from other threads are marshalled.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    // Invoke blocks until the UI thread runs the delegate. The recursive call then
                    // finds itself on the dispatcher thread and takes the else branch.
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        // The re-entered call has its own try/catch, so errors there are reported
                        // on the UI thread rather than surfacing from Invoke.
                        SetResearchGridAppearanceSettings(grid);
                    }));
                }
                else
                {
                    #region Format Grid

                    // Clearing first forces WPF to reapply the style even when TryFindResource
                    // returns the same Style instance; assigning an equal value would not raise a
                    // change.
                    grid.Style = null;
                    // TryFindResource returns null when the key is not found, and the as-cast
                    // gives null for a non-Style resource, so either case leaves the view with no
                    // style.
                    grid.Style = TryFindResource("gridStyle") as Style;

                    // ss gets the same clear-then-set treatment, for the same reason.
                    if (ss != null)
                    {
                        ss.Style = null;
                        ss.Style = TryFindResource("gridStyle") as Style;
                    }

                    #endregion Format Grid
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.NotifyError("[SetResearchGridAppearanceSettings()]", Ex);
            }
        }
        /// <summary>
        /// Public entry point that styles gridView; the marshalling inside lets callers invoke it
        /// from any thread.
        /// </summary>
        public void SetGridAppearanceSettings()
        {
            SetResearchGridAppearanceSettings(gridView);
        }
        /// <summary>
        /// Raises OnMarketDepth with the symbol and category, always as a Buy request. Nothing is
        /// raised for an empty symbol or a null or empty category.
        /// </summary>
        private void RaiseMarketDepthData(string symbol, string category)
        {
            try
            {
                // A null symbol throws here, and the catch below reports it instead of raising the
                // event.
                if (symbol.Length > 0)
                {
                    if (category != null)
                    {
                        if (category.Length > 0)
                        {
                            // The direction is fixed to Buy; the request does not depend on any
                            // side of the clicked call.
                            OrderEventArgs orderArgument = new OrderEventArgs(symbol, category, BuySellType.Buy.ToString());

                            // With no subscribers nothing happens and no error is reported.
                            if (OnMarketDepth != null) OnMarketDepth(this, orderArgument);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.NotifyError(Utility.GetCurrentMethodName(), Ex);
            }
        }
        /// <summary>
        /// Same guards as the market-depth request, but raised through OnGraphView. In this file the
        /// category argument is the row's UpdatedToken.
        /// </summary>
        private void RaiseGraphViewDetailsData(string symbol, string category)
        {
            try
            {
                // As in the market-depth path, a null symbol throws and is reported by the catch
                // rather than raised.
                if (symbol.Length > 0)
                {
                    if (category != null)
                    {
                        if (category.Length > 0)
                        {
                            // Same Buy direction as the market-depth request.
                            OrderEventArgs orderArgument = new OrderEventArgs(symbol, category, BuySellType.Buy.ToString());

                            // For the double-click path, symbol carries the exchange and category
                            // the scrip code.
                            if (OnGraphView != null) OnGraphView(this, orderArgument);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.NotifyError(Utility.GetCurrentMethodName(), Ex);
            }
        }
        /// <summary>
        /// Invoked whenever OnCloseCall is set. There is no check on researchCall or the click list, so any
        /// handler receives them as given.
        /// </summary>
        private void RaiseCloseCall(AdvancedResearchCall researchCall, List<string> researchCallsclick)
        {
            try
            {
                if (OnCloseCall != null)
                {
                    // Any exception thrown by a handler is caught below and reported, so the
                    // caller carries on.
                    OnCloseCall(researchCall, researchCallsclick);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.NotifyError(Utility.GetCurrentMethodName(), Ex);
            }
        }
        /// <summary>
        /// The update is raised only for a call that has at least one entry in ResearchDataList (the call's legs). A
        /// null call, a null list or an empty list returns quietly.
        /// </summary>
        private void RaiseUpdateCall(AdvancedResearchCall researchCall)
        {
            try
            {
                if (researchCall == null) return;

                if (researchCall.ResearchDataList == null) return;

                if (researchCall.ResearchDataList.Count < 1) return;

                // Handler exceptions are caught and reported here as well, so an update failure
                // never reaches the caller.
                if (OnUpdateCall != null) OnUpdateCall(researchCall);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.NotifyError(Utility.GetCurrentMethodName(), Ex);
            }
        }
        /// <summary>
        /// Handles a double-click on a grid row. It focuses and selects the row, raises a chart
        /// request for it, validates the subscription when the product is Cash, and finally
        /// reformats the summary grid.
        /// </summary>
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // May be null when the sender is not a GridControl; only the non-Cash branch uses
                // it.
                GridControl gr = sender as GridControl;

                // Hit-testing uses the element under the pointer, so clicks on headers or empty
                // space give no data row.
                TableViewHitInfo hitInfo = gridView.CalcHitInfo(e.OriginalSource as DependencyObject);
                // DevExpress gives data rows handles of zero or more; group rows and invalid
                // positions are negative, so only a real data row proceeds.
                if (hitInfo.RowHandle >= 0)
                {
                    // The clicked row is focused and selected before its data is read, so later
                    // reads and visual state agree on the same row.
                    gridView.FocusedRowHandle = hitInfo.RowHandle;
                    gridView.SelectRow(hitInfo.RowHandle);

                    // This block and the subscription block are separate, so a failure building
                    // the chart request does not stop subscription validation.
                    try
                    {
                        ResearchCallBaseData objDispResearchSharedGridItem = null;

                        // Both sides are upper-cased, so "cash" or "CASH" also match. A null
                        // currentProductType throws here and is reported by this block's catch.
                        if (currentProductType.ToUpper() == "Cash".ToUpper())
                        {
                            // The hard cast throws InvalidCastException if ti holds another row
                            // type at that handle; the catch below reports it and no chart request
                            // is raised.
                            SimpleResearchCall researchCallData = (SimpleResearchCall)ti.GetRow(hitInfo.RowHandle);
                            // Only the four fields the chart request and later steps need are
                            // copied into a fresh base object.
                            objDispResearchSharedGridItem = new ResearchCallBaseData();
                            objDispResearchSharedGridItem.ScripCode = researchCallData.ScripCode;
                            objDispResearchSharedGridItem.ScripName = researchCallData.ScripName;
                            objDispResearchSharedGridItem.Instrument = researchCallData.Instrument;
                            objDispResearchSharedGridItem.Exchange = researchCallData.Exchange;
                        }
                        else
                        {
                            // For non-Cash products the row is read only from a grid named
                            // "ResearchCallBaseData"; any other sender leaves the object null and
                            // no request is raised.
                            if (gr != null)
                            {
                                if (gr.Name == "ResearchCallBaseData")
                                {
                                    // The as-cast gives null for a row of another type, which also
                                    // suppresses the request.
                                    objDispResearchSharedGridItem = gr.GetRow(hitInfo.RowHandle) as ResearchCallBaseData;
                                }
                            }
                        }
                        if (objDispResearchSharedGridItem != null)
                        {
                            // The chart request takes the row's exchange and scrip code, as the other
                            // research watches send them (OrderEventArgs(exchangeName, scripCode, …)).
                            string strSymbol = objDispResearchSharedGridItem.Exchange;
                            // ScripCode is passed in the category slot, so an empty scrip code
                            // suppresses the request.
                            RaiseGraphViewDetailsData(strSymbol, objDispResearchSharedGridItem.ScripCode);
                        }
                    }
                    catch (Exception exGridRowDoubleClickEvent)
                    {
                        // Errors are reported with the handler's tag, message and stack trace, and
                        // the outer flow continues.
                        GeneralEvents.Reference.NotifyError(this, "[gridControl_MouseDoubleClick] Error : " + exGridRowDoubleClickEvent.Message + " : " + exGridRowDoubleClickEvent.StackTrace);
                    }

                    // Subscription validation applies only to Cash rows; for other product types
                    // this block does nothing.
                    try
                    {
                        if (currentProductType.ToUpper() == "Cash".ToUpper())
                        {
                            // The row is read again from ti rather than reused from the block
                            // above, so this step works even if that block failed.
                            SimpleResearchCall researchCallData = (SimpleResearchCall)ti.GetRow(hitInfo.RowHandle);
                            ResearchCode.Reference.ValidateSubscription(researchCallData);
                        }
                    }
                    catch (Exception exMethodCalled)
                    {
                        GeneralEvents.Reference.NotifyError(this, "[gridControl_MouseDoubleClick] ValidateSubscription Error : " + exMethodCalled.Message + " : " + exMethodCalled.StackTrace);
                    }
                }
                // Runs after every double-click, including clicks outside a data row. For "Cash"
                // it changes nothing, because FormatSummaryGrid has no case for that product type.
                FormatSummaryGrid(ti);
            }
            catch (Exception Ex)
            {
                // Catches failures outside the two inner blocks, such as in the hit test or the
                // final formatting.
                GeneralEvents.Reference.NotifyError("[gridControl_MouseDoubleClick]", Ex);
            }
        }
        #endregion
    }
}
