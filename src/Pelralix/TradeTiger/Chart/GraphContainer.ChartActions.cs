/*
 * Turns keyboard-triggered chart actions into calls on the chart control's own handlers, menu
 * items and helper classes, and reports whether each action was taken. PerformAction locates the
 * hosting GraphBaseContainer and refuses every action on comparison charts or while the Letter
 * tool is active. It then switches on the action, often through the same menu items a mouse user
 * would click. Most cases share the static GraphTool and SelectTool state, the isCrossHair flag
 * and the viewport kept in graphData, and redraw through RefreshGraph. The private helpers let the
 * drawing-tool shortcuts respect edit rights, block many actions while replay is running, restore
 * the pointer, and give cloned trend lines a name no other tool uses.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// This is to handle Keyboard events 
        /// </summary>
        /// <param name="ActionToPerform"></param>
        /// <returns></returns>
        public bool PerformAction(Constants.ActionName ActionToPerform)
        {
            // Returns true when an action was handled, even for cases that only return
            // (UnmapStudy, SpreadOverlay, PaintBrush) or whose guard skipped the work. Returns
            // false for unknown actions, actions blocked during replay or by a missing graph, a
            // failed clone name, and any exception caught below. Graph holds the hosting container
            // for the cases that click its menu items or call its handlers.
            GraphBaseContainer Graph;
            try
            {
                // Assumes the control sits three levels below its container. If the first or
                // second parent is null this throws, and the outer catch logs it and returns
                // false. When the third ancestor is some other type, the as cast leaves Graph
                // null, which is why later cases use Graph?. or test for null.
                Graph = Parent.Parent.Parent as GraphBaseContainer;
                // On a chart named after this control plus cComparison, the action is rewritten to
                // RightClickDelete. The switch has no case for that value, so it reaches default
                // and the method returns false.
                if (esChartType.Name == Name + cComparison)
                {
                    ActionToPerform = Constants.ActionName.RightClickDelete;
                }

                // While the Letter tool is active, every shortcut is refused before the switch and
                // the caller receives false.
                if (GraphTool.indicatorType == IndicatorType.Letter)
                { return false; }
                switch (ActionToPerform)
                {
                    case Constants.ActionName.DeleteTool:
                        // The delete handler runs only where CanUseDrawingTool agrees, but
                        // OnSwitchWindow runs and true is returned in every case.
                        if (CanUseDrawingTool())
                        {
                            OnDeleteToolClick(null, null);
                        }
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.CrossHair:
                        // The key toggles the pointer. From crosshair mode it goes back to Select;
                        // from any other mode except None it switches to crosshair; with None it
                        // only redraws. Each branch keeps isCrossHair, the indicator type stored
                        // through FormatCalendar and the two menu check marks in step.
                        if (GraphTool.indicatorType == IndicatorType.CrossHair)
                        {
                            isCrossHair = false;
                            Cursor = Cursors.Default;
                            FormatCalendar.SetIndicatorType(esChartType.Name, IndicatorType.Select);
                            trackerBallToolStripMenuItem.Checked = true;
                            trackerBallToolStripMenuItem.CheckState = CheckState.Checked;
                            crossHairToolStripMenuItem.Checked = false;
                            try
                            {
                                // The container's status text must be set on the thread that
                                // created it. From another thread the update is queued with
                                // BeginInvoke, so it may run after this method has returned.
                                GraphBaseContainer tempGraph = Parent.Parent.Parent as GraphBaseContainer;
                                if (tempGraph != null)
                                {
                                    if (InvokeRequired)
                                    {
                                        BeginInvoke(new MethodInvoker(delegate()
                                        {
                                            tempGraph.tsMousePointerMain.Text = cSelectPointer;
                                            WinFormChartHelper.UpdateMousePointer(tempGraph);
                                        }));
                                    }
                                    else
                                    {
                                        tempGraph.tsMousePointerMain.Text = cSelectPointer;
                                        WinFormChartHelper.UpdateMousePointer(tempGraph);
                                    }
                                }
                                // On success the branch returns here, so the RefreshGraph call
                                // after the if chain is skipped.
                                OnSwitchWindow(this, Cgraph);
                                return true;
                            }
                            catch (InvalidOperationException ioe)
                            {
                                // A logged exception does not end the action. Control drops past
                                // the if chain to RefreshGraph, and the method still returns true.
                                GeneralEvents.Reference.AddLog(this, string.Concat(cError, Convert.ToString(ioe)));
                            }
                            catch (Exception e)
                            {
                                GeneralEvents.Reference.AddLog(this, string.Concat(cError, Convert.ToString(e)));
                            }
                        }
                        else if (GraphTool.indicatorType != IndicatorType.None && GraphTool.indicatorType != IndicatorType.CrossHair)
                        {
                            // Entering crosshair mode mirrors the branch above, with the flag, the
                            // stored indicator type, the menu checks and the status text reversed.
                            isCrossHair = true;
                            Cursor = Cursors.Default;
                            FormatCalendar.SetIndicatorType(esChartType.Name, IndicatorType.CrossHair);
                            crossHairToolStripMenuItem.Checked = true;
                            crossHairToolStripMenuItem.CheckState = CheckState.Checked;
                            trackerBallToolStripMenuItem.Checked = false;
                            try
                            {
                                GraphBaseContainer tempGraph = Parent.Parent.Parent as GraphBaseContainer;
                                if (tempGraph != null)
                                {
                                    if (InvokeRequired)
                                    {
                                        BeginInvoke(new MethodInvoker(delegate()
                                        {
                                            tempGraph.tsMousePointerMain.Text = cCrossHairPointer;
                                            WinFormChartHelper.UpdateMousePointer(tempGraph);
                                        }));
                                    }
                                    else
                                    {
                                        tempGraph.tsMousePointerMain.Text = cCrossHairPointer;
                                        WinFormChartHelper.UpdateMousePointer(tempGraph);
                                    }
                                }
                                OnSwitchWindow(this, Cgraph);
                                return true;
                            }
                            catch (InvalidOperationException ioe)
                            {
                                // This branch catches only InvalidOperationException. Any other
                                // exception leaves through the outer catch, which logs it and
                                // returns false.
                                GeneralEvents.Reference.AddLog(this, string.Concat(cError, Convert.ToString(ioe)));
                            }
                        }
                        // Reached when the indicator type is None, or after one of the branches
                        // above logged an exception.
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.AddStudytoChart:
                        // The study dialog opens only when the chart is editable or not in ATC
                        // mode. In ATC mode without edit rights nothing happens, yet true is still
                        // returned.
                        if (_IsEditable || ChartMode != WinFormChartConstant.Mode.ATC)
                        {
                            // cShortcutKey is passed as the sender, so the handler receives it in
                            // place of a menu item.
                            OnStudyClick(cShortcutKey, null);
                        }
                        return true;
                    case Constants.ActionName.AddIndicator:
                        // Adding an indicator while replay runs returns false, so the caller can
                        // see the key was not acted on.
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        OnIndicatorClick(cShortcutKey, null);
                        return true;
                    case Constants.ActionName.ShowMapwithStudy:
                        OnAddStudyTSItem_Click(cStudyMapSender, null);
                        return true;
                    case Constants.ActionName.UnmapStudy:
                        return true;
                    case Constants.ActionName.SetbarGraphCharttype:
                        // The indexer on the next line throws when no main graph is stored under
                        // RandomSelectedInstrumentForGraph, so a bar main graph is created first.
                        // The same guard precedes the candlestick, Heikin-Ashi and enhanced cases.
                        if (!graphInstContainer.ContainsKey(RandomSelectedInstrumentForGraph))
                        {
                            GraphCommonMethod.AddMainGraph(this, cBarChart);
                        }
                        GraphCommonMethod.SetGraphType(graphInstContainer[RandomSelectedInstrumentForGraph], WinFormChartConstant.GraphType.Bar);
                        SetChartType(WinFormChartConstant.ChartType.Bar);
                        {
                            // The container's MDI graph area is updated on the container's own
                            // thread: queued with BeginInvoke off that thread, called directly on
                            // it.
                            GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                            if (graphBase != null)
                            {
                                if (InvokeRequired)
                                {
                                    BeginInvoke(new MethodInvoker(delegate()
                                        {
                                            WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                        }));
                                }
                                else
                                {
                                    WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                }
                            }
                        }
                        // After the type change, the graph is freed, the tooltip updated, the
                        // chart redrawn and the window switched, in that order.
                        WinFormChartHelper.FreeGraph(this);
                        IGraphDrawing.UpdateBoSlToolTip(this);
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.OtherChart:
                        OnOtherChartClick(cShortcutKey, null);
                        return true;
                    case Constants.ActionName.ReconnectClientData:
                        // PerformClick runs the item's Click handlers, so the shortcut takes the
                        // same path as the menu.
                        mnuReconnect.PerformClick();
                        return true;
                    case Constants.ActionName.MinuteTimeframe:
                        // When the container was not found, Graph?. skips the click and the case
                        // still returns true.
                        Graph?.toolStripMenuItem1.PerformClick();
                        return true;
                    case Constants.ActionName.HourTimeframe:
                        Graph?.toolStripMenuItem2.PerformClick();
                        return true;
                    case Constants.ActionName.INTERVAL10MINTIMEFRAME:
                        // These interval items belong to this control, not to the container, so no
                        // null check is needed.
                        mnuInterval10Min.PerformClick();
                        return true;
                    case Constants.ActionName.INTERVAL15MINTIMEFRAME:
                        mnuInterval15Min.PerformClick();
                        return true;
                    case Constants.ActionName.INTERVAL30MINTIMEFRAME:
                        mnuInterval30Min.PerformClick();
                        return true;
                    case Constants.ActionName.IntraWeek5min:
                        Graph?.tsfivedayFiveMin.PerformClick();
                        return true;
                    case Constants.ActionName.LastMonthCharttype:
                        mnuLastMonth.PerformClick();
                        return true;
                    case Constants.ActionName.MonthandYear:
                        mnuMonthAndYear.PerformClick();
                        return true;
                    case Constants.ActionName.IntradayTimeframe:
                        mnuIntradayTimeframe.PerformClick();
                        return true;
                    case Constants.ActionName.CandlestickTimeframe:
                        mnuCandlestickTimeframe.PerformClick();
                        return true;
                    case Constants.ActionName.CustomTimeframe:
                        Graph?.customIntervalToolStripMenuItemSub.PerformClick();
                        return true;
                    case Constants.ActionName.AdvOrder_BuySidebar:
                        // The sidebar order cases open order entry only when IsOrderEntryAllowed
                        // passes for "OrderEntry". Their arguments differ from the cases below in
                        // order type, side, product type and the fourth flag.
                        if (IsOrderEntryAllowed("OrderEntry"))
                        {
                            UpdateValuesFrmToolTab(AdvOrderType.Bracket, BuySellType.Buy, ProductType.Derivative, true, false, RecommendedSource.None, true);
                        }
                        return true;
                    case Constants.ActionName.AdvOrder_SellSidebar:
                        if (IsOrderEntryAllowed("OrderEntry"))
                        {
                            UpdateValuesFrmToolTab(AdvOrderType.Bracket, BuySellType.Sell, ProductType.Derivative, true, false, RecommendedSource.None, true);
                        }
                        return true;
                    case Constants.ActionName.Buy_Order:
                        // Unlike the sidebar cases, the margin and trailing order cases call
                        // UpdateValuesFrmToolTab with no permission check here.
                        UpdateValuesFrmToolTab(AdvOrderType.Bracket, BuySellType.Buy, ProductType.Margin, false, false, RecommendedSource.None, true);
                        return true;
                    case Constants.ActionName.Sell_Order:
                        UpdateValuesFrmToolTab(AdvOrderType.Bracket, BuySellType.Sell, ProductType.Margin, false, false, RecommendedSource.None, true);
                        return true;
                    case Constants.ActionName.AdvOrder_BuySidebar3:
                        UpdateValuesFrmToolTab(AdvOrderType.Trailing, BuySellType.Buy, ProductType.Cash, false, false, RecommendedSource.None, true);
                        return true;
                    case Constants.ActionName.AdvOrder_SellSidebar3:
                        UpdateValuesFrmToolTab(AdvOrderType.Trailing, BuySellType.Sell, ProductType.Cash, false, false, RecommendedSource.None, true);
                        return true;
                    case Constants.ActionName.DailyTimeFrame:
                        // Daily does not compare the current unit first. It always reprints the
                        // time category and redraws, even when the chart is already daily.
                        PrintTimeCategory(WinFormChartConstant.GraphIntervalType.DAILY, false, Cgraph);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.HalfYearlytimeFrame:
                        // Each periodic case changes the unit only when GetTimeUnit reports a
                        // different one. A repeated key press then does nothing and still returns
                        // true.
                        if (GraphCommonMethod.GetTimeUnit(this) != WinFormChartConstant.GraphIntervalType.HALFYEARLY)
                        {
                            PrintTimeCategory(WinFormChartConstant.GraphIntervalType.HALFYEARLY, false, Cgraph);
                            RefreshGraph(this);
                        }
                        return true;
                    case Constants.ActionName.Monthlytimeframe:
                        if (GraphCommonMethod.GetTimeUnit(this) != WinFormChartConstant.GraphIntervalType.MONTHLY)
                        {
                            PrintTimeCategory(WinFormChartConstant.GraphIntervalType.MONTHLY, false, Cgraph);
                            RefreshGraph(this);
                        }
                        return true;
                    case Constants.ActionName.Quarterlytimeframe:
                        if (GraphCommonMethod.GetTimeUnit(this) != WinFormChartConstant.GraphIntervalType.QUARTERLY)
                        {
                            PrintTimeCategory(WinFormChartConstant.GraphIntervalType.QUARTERLY, false, Cgraph);
                            RefreshGraph(this);
                        }
                        return true;
                    case Constants.ActionName.WeeklyTimeframe:
                        if (GraphCommonMethod.GetTimeUnit(this) != WinFormChartConstant.GraphIntervalType.WEEKLY)
                        {
                            // Like the other periodic cases, weekly calls RefreshGraph after it
                            // changes the unit.
                            PrintTimeCategory(WinFormChartConstant.GraphIntervalType.WEEKLY, false, Cgraph);
                            RefreshGraph(this);
                        }
                        return true;
                    case Constants.ActionName.Yearlytimeframe:
                        if (GraphCommonMethod.GetTimeUnit(this) != WinFormChartConstant.GraphIntervalType.YEARLY)
                        {
                            PrintTimeCategory(WinFormChartConstant.GraphIntervalType.YEARLY, false, Cgraph);
                            RefreshGraph(this);
                        }
                        return true;
                    case Constants.ActionName.Intraday1min:
                        // SetDayData runs before the interval is set. Both interval calls receive
                        // the same value, here 5.
                        SetDayData(this);
                        GraphCommonMethod.SetInterval(this, 5);
                        WinFormChartHelper.SetIntervalTime(this, 5, false, Cgraph);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.Intraday5min:
                        SetDayData(this);
                        // Same sequence as the case above, with the value 0 passed to both
                        // interval calls.
                        GraphCommonMethod.SetInterval(this, 0);
                        WinFormChartHelper.SetIntervalTime(this, 0, false, Cgraph);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.IncrementTimeFrame:
                        // Stepping the timeframe up or down is left entirely to GraphCommonMethod;
                        // neither case calls RefreshGraph here.
                        GraphCommonMethod.ModifyInterval(this);
                        return true;
                    case Constants.ActionName.DecrementTimeFrame:
                        GraphCommonMethod.ModifyinvertInterval(this);
                        return true;
                    case Constants.ActionName.ReloadChart:
                        // Reload picks a handler by data type: live data, or historical and
                        // continuous data. Any other type is a no-op that still returns true.
                        switch (CurrentGraphInfo.DataType)
                        {
                            case Constants.GraphDataType.LiveExchange:
                                OnReloadLiveData(Cgraph, null);
                                return true;
                            case Constants.GraphDataType.HistoricalExchange:
                            case Constants.GraphDataType.HistoricalContinuous:
                                OnReloadHistoricalData(Cgraph, null);
                                return true;
                            default:
                                return true;
                        }
                    case Constants.ActionName.GraphPropertiesbox:
                        OnPropertiesClick(this, null);
                        return true;
                    case Constants.ActionName.RemoveTrendLine:
                        // The selected tool is deleted only in Select mode with an active
                        // selection. Otherwise nothing changes and true is returned.
                        if (GraphTool.indicatorType == IndicatorType.Select)
                        {
                            if (SelectTool.SelectToolSelection != eSelectToolSelection.NotSelected)
                            {
                                // The tool is removed from lstTools first. Text and note tools are
                                // also removed through RemoveTextTool.
                                lstTools.Remove(SelectedTool);
                                if (SelectTool.toolType == Constants.ToolType.Text || SelectTool.toolType == Constants.ToolType.Note)
                                {
                                    GraphCommonMethod.RemoveTextTool(this, SelectedTool);
                                }
                                // Draw runs once before the selection is cleared and once after.
                                // UpdateObjectTree and OnToolsChanged then follow, so the object
                                // tree and listeners see the list without the removed tool.
                                oToolHolder.Draw(this);
                                SelectTool.SelectToolSelection = eSelectToolSelection.NotSelected;
                                SelectTool.SelectedToolName = string.Empty;
                                oToolHolder.Draw(this);
                                UpdateObjectTree();
                                OnToolsChanged(this, false);
                                RefreshGraph(this);
                            }
                        }
                        return true;
                    case Constants.ActionName.ShowDataValue:
                        // ShowDataValue and HideShowDataValue click the same toolStripDataWindow
                        // item, so both keys toggle the data window.
                        toolStripDataWindow.PerformClick();
                        return true;
                    case Constants.ActionName.Exit:
                        // Exit has three outcomes. While drawing is under way on the chart named
                        // GraphTool.GraphTWName, it only restores the cursor and redraws.
                        if (esChartType.Name == GraphTool.GraphTWName && isDrawingStarted)
                        {
                            Cursor = Cursors.Default;
                            RefreshGraph(this);
                            return true;
                        }
                        // In Select or CrossHair mode with nothing selected, it closes the Actipro
                        // docking ToolWindow that hosts the chart, when the parent window is one.
                        if (GraphTool.indicatorType == IndicatorType.Select || GraphTool.indicatorType == IndicatorType.CrossHair)
                        {
                            if (SelectTool.SelectToolSelection == eSelectToolSelection.NotSelected)
                            {
                                ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWindow = GraphCommonMethod.GetParentWindow(this) as ActiproSoftware.Windows.Controls.Docking.ToolWindow;
                                if (toolWindow != null)
                                {
                                    toolWindow.Close();
                                }
                                return true;
                            }
                        }
                        // Otherwise it cancels the current tool. The pointer mode comes back from
                        // isCrossHair, the selection is cleared and the move tool's start, end and
                        // move points collapse onto the last selected point.
                        if (isCrossHair)
                        {
                            GraphTool.indicatorType = IndicatorType.CrossHair;
                        }
                        else
                        {
                            GraphTool.indicatorType = IndicatorType.Select;
                        }
                        SelectTool.SelectToolSelection = eSelectToolSelection.NotSelected;
                        Point selectedPoint = SelectTool.SelectedPt;
                        MoveTool.PE = selectedPoint;
                        MoveTool.PS = selectedPoint;
                        MoveTool.moveToolPt = selectedPoint;
                        // Only a click count of exactly 1 is cleared; any other count is left
                        // unchanged.
                        if (SelectTool.ClickCount == 1)
                        {
                            SelectTool.ClickCount = 0;
                        }
                        Cursor = Cursors.Default;
                        // The indicator type stored for this chart is reset after
                        // GraphTool.indicatorType was set directly above.
                        FormatCalendar.ResetIndicatorType(esChartType.Name);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.FreeDrawing:
                        // The drawing-tool cases share one pattern. When CanUseDrawingTool allows
                        // it, the matching menu item or handler starts the tool; otherwise
                        // RestorePointer returns the pointer to Select or crosshair. Either way
                        // true is returned.
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_FreeLine.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.HideShowDataValue:
                        toolStripDataWindow.PerformClick();
                        return true;
                    case Constants.ActionName.SpreadOverlay:
                        return true;
                    case Constants.ActionName.HorizontalTrendLine:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_HorizontalLine.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.HideShowDotsLine:
                        // Flips showDotsLine and redraws so the change is visible at once.
                        showDotsLine = !showDotsLine;
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.FullScreenchart:
                        // Full-screen handling is left to GraphCommonMethod; no redraw is
                        // requested here.
                        GraphCommonMethod.Graph_FullScreen(this);
                        return true;
                    case Constants.ActionName.PaintBrush:
                        return true;
                    case Constants.ActionName.CandlestickCharttype:
                        if (!graphInstContainer.ContainsKey(RandomSelectedInstrumentForGraph))
                        {
                            GraphCommonMethod.AddMainGraph(this, cCandleChart);
                        }
                        // oCandleStick is fetched once and kept on the control. PatternCandle
                        // below uses and fills the same field.
                        if (oCandleStick == null)
                        {
                            oCandleStick = WinFormChartHelper.GetCandlestick(this); 
                        }
                        // IsCandleHide is cleared before the chart type is set, so the candles are
                        // not left hidden by an earlier setting.
                        IsCandleHide = false;
                        SetChartType(WinFormChartConstant.ChartType.Candle);
                        GraphCommonMethod.SetGraphType(graphInstContainer[RandomSelectedInstrumentForGraph], WinFormChartConstant.GraphType.CandleStick);
                        SetChartType(WinFormChartConstant.ChartType.Candle);
                        // Off the UI thread, the container update is queued through
                        // UpdateCandleStickCharttype. On the UI thread, the MDI graph area of the
                        // parent container is updated directly.
                        if (InvokeRequired)
                        {
                            BeginInvoke(new MethodInvoker(UpdateCandleStickCharttype));
                        }
                        else
                        {
                            GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                            if (graphBase != null)
                            {
                                WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                            }
                        }
                        WinFormChartHelper.FreeGraph(this);
                        IGraphDrawing.UpdateBoSlToolTip(this);
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.PatternCandle:
                        // The pattern study is offered only when a candle graph is present.
                        // Otherwise nothing opens and true is returned.
                        if (ContainsGraph(cCandleChart))
                        {
                            // The study combo text and isCandleStickPatternStudy are set before
                            // OnStudyClick is called.
                            ofrmStudy.cmbStudy.Text = cCandlePatternStudy;
                            isCandleStickPatternStudy = true;
                            OnStudyClick(this, null);
                            if (oCandleStick == null)
                            {
                                oCandleStick = WinFormChartHelper.GetCandlestick(this);
                            }
                            // The tree's second-level nodes are synced with the stored patterns. A
                            // child is checked exactly when its Tag parses as a Pattern held in
                            // oCandleStick.dicSelectedPattern. Children without a Tag are
                            // unchecked, and top-level nodes are left alone.
                            foreach (TreeNode node in ofrmStudy.treeCandleStick.Nodes)
                            {
                                foreach (TreeNode innerNode in node.Nodes)
                                {
                                    if (innerNode.Tag != null)
                                    {
                                        Pattern outValue = Pattern.Bearish;
                                        // Enum.TryParse writes the default Pattern value into
                                        // outValue when the tag does not parse, replacing the
                                        // Bearish starting value. An unparsable tag is then looked
                                        // up as that default.
                                        Enum.TryParse<Pattern>(Convert.ToString(innerNode.Tag), out outValue);
                                        if (oCandleStick.dicSelectedPattern.ContainsKey(outValue))
                                            innerNode.Checked = true;
                                        else
                                            innerNode.Checked = false;
                                    }
                                    else
                                        innerNode.Checked = false;
                                }
                            }
                        }
                        return true;
                    case Constants.ActionName.Heikin_AshiCharttype:
                        // Heikin-Ashi adds a candle main graph when missing, then sets
                        // GraphType.Candle and ChartType.Candle. Unlike the candlestick case,
                        // FreeGraph runs before the container update here.
                        if (!graphInstContainer.ContainsKey(RandomSelectedInstrumentForGraph))
                        {
                            GraphCommonMethod.AddMainGraph(this, cCandleChart);
                        }
                        GraphCommonMethod.SetGraphType(graphInstContainer[RandomSelectedInstrumentForGraph], WinFormChartConstant.GraphType.Candle);
                        SetChartType(WinFormChartConstant.ChartType.Candle);
                        WinFormChartHelper.FreeGraph(this);
                        {
                            GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                            if (graphBase != null)
                            {
                                if (InvokeRequired)
                                {
                                    BeginInvoke(new MethodInvoker(delegate()
                                        {
                                            WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                        }));
                                }
                                else
                                {
                                    WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                }
                            }
                        }
                        IGraphDrawing.UpdateBoSlToolTip(this);
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.EnhancedCandlestickCharttype:
                        if (!graphInstContainer.ContainsKey(RandomSelectedInstrumentForGraph))
                        {
                            // A missing main graph is created with cEnhancedCandleChart before the
                            // type is set to EnhancedCandleStick.
                            GraphCommonMethod.AddMainGraph(this, cEnhancedCandleChart);
                        }
                        GraphCommonMethod.SetGraphType(graphInstContainer[RandomSelectedInstrumentForGraph], WinFormChartConstant.GraphType.EnhancedCandleStick);
                        SetChartType(WinFormChartConstant.ChartType.EnhancedCandleStick);
                        WinFormChartHelper.FreeGraph(this);
                        {
                            GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                            if (graphBase != null)
                            {
                                if (InvokeRequired)
                                {
                                    BeginInvoke(new MethodInvoker(delegate()
                                        {
                                            WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                        }));
                                }
                                else
                                {
                                    WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                }
                            }
                        }
                        IGraphDrawing.UpdateBoSlToolTip(this);
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.LineCharttype:
                        // When the main graph exists, its type changes to Line and the container
                        // is updated. When it is missing, AddMainGraph is called with cLineChart,
                        // and no type change, FreeGraph or container update happens here.
                        if (graphInstContainer.ContainsKey(RandomSelectedInstrumentForGraph))
                        {
                            GraphCommonMethod.SetGraphType(graphInstContainer[RandomSelectedInstrumentForGraph], WinFormChartConstant.GraphType.Line);

                            SetChartType(WinFormChartConstant.ChartType.Line);
                            WinFormChartHelper.FreeGraph(this);
                            {
                                GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                                if (graphBase != null)
                                {
                                    if (InvokeRequired)
                                    {
                                        BeginInvoke(new MethodInvoker(delegate()
                                            {
                                                WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                            }));
                                    }
                                    else
                                    {
                                        WinFormChartHelper.UpdateMDIGraphArea(graphBase);
                                    }
                                }
                            }
                        }
                        else
                        {
                            GraphCommonMethod.AddMainGraph(this, cLineChart);
                        }
                        IGraphDrawing.UpdateBoSlToolTip(this);
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.ApplyMultipleStudy:
                        // Applying several studies is refused with false while replay runs. So are
                        // clearing studies, converting charts, removing all lines, layout, object
                        // tree, share, BoSl and the volume increase.
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        OnApplyMultipleStudyClick(Cgraph, null);
                        return true;
                    case Constants.ActionName.ClearStudies:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        OnClearStudiesClick(Cgraph, null);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.CoordinateRangeCalculationTooltip:
                        mnuRange.PerformClick();
                        return true;
                    case Constants.ActionName.LeftRightwithLTP:
                        mnuLtpLine.PerformClick();
                        return true;
                    case Constants.ActionName.ConvertToChart:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        // Converting follows the same editable-or-not-ATC rule as AddStudytoChart,
                        // after the replay check.
                        if (_IsEditable || ChartMode != WinFormChartConstant.Mode.ATC)
                        {
                            OnConvertToChartClick(Cgraph, null);
                        }
                        return true;
                    case Constants.ActionName.ZoomIn:
                        // Zooming in uses the minimum tick count from GraphManager. Like the move,
                        // zoom-out, start and end cases, it then frees the graph, recalculates the
                        // volume bar display and redraws.
                        GraphManager.ChartZoomIn(graphData, GraphManager.GetMinNoOfTicks(graphData));
                        WinFormChartHelper.FreeGraph(this);
                        GetVolumeBarDisplay(this, true);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.ZoomOut:
                        // Zooming out happens only when enough bars lie beyond the offset plus the
                        // minimum ticks. Example: 200 price points, offset 50 and minimum ticks
                        // 100 give 199 − 150 = 49. With MinNoofTickWhileZoom at 20 the chart zooms
                        // out; at 60 nothing changes and true is still returned.
                        if ((GetPriceData(false).Count - 1) -
                            (GraphManager.chartOffSet(graphData) + GraphManager.GetMinNoOfTicks(graphData)) >= graphData.MinNoofTickWhileZoom)
                        {
                            GraphManager.ChartZoomOut(graphData, GraphManager.GetMinNoOfTicks(graphData));
                            WinFormChartHelper.FreeGraph(this);
                            GetVolumeBarDisplay(this, true);
                            RefreshGraph(this);
                        }
                        return true;
                    case Constants.ActionName.DrawLTPBreakLine:
                        mnuLtpBreakLine.PerformClick();
                        return true;
                    case Constants.ActionName.ShowContextMenu:
                        // The context menu opens at a fixed offset of 10,10 from the control's
                        // top-left corner, not at the mouse position.
                        mnuPopUp.Show(this, new Point(10, 10));
                        return true;
                    case Constants.ActionName.DecreaseVolumeStyle:
                        // The decrease case passes false to ChangeVolumeDecrease and is not
                        // blocked during replay. The increase case below clicks mnuVolumePlus and
                        // is blocked.
                        GraphCommonMethod.ChangeVolumeDecrease(this, false);
                        return true;
                    case Constants.ActionName.RemoveAllTrendLine:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        // Removing all lines goes through the menu item, so its handler does the
                        // removal and redraw.
                        mnuGraph_RemoveLines.PerformClick();
                        return true;
                    case Constants.ActionName.ConvertToRealtimeChart:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        if (_IsEditable || ChartMode != WinFormChartConstant.Mode.ATC)
                        {
                            OnConvertToRealtimeChartClick(Cgraph, null);
                        }
                        return true;
                    case Constants.ActionName.RetracementTrendline:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_RetracementLine.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.FibonacciFan:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_FibFan.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.FibonacciArc:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_FibArc.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.MeasureTool:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_MeasureTool.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.FibonacciTime:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_FibTime.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.ABCDTrendline:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_ABCD.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.WindowLayoutSettings:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        OnLayoutClick(Cgraph, null);
                        return true;
                    case Constants.ActionName.Annotation:
                        OnAnnotationClick(Cgraph, null);
                        return true;
                    case Constants.ActionName.ChangeGraphview:
                        mnuChangeGraphView.PerformClick();
                        return true;
                    case Constants.ActionName.OpenChart:
                        OnOpenChartClick(null, null);
                        return true;
                    case Constants.ActionName.GraphOrdersShowHide:
                        mnuOrders.PerformClick();
                        return true;
                    case Constants.ActionName.Symbol:
                        if (CanUseDrawingTool())
                        {
                            mnuGraph_Symbol.PerformClick();
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.ArrowTrendline:
                        if (CanUseDrawingTool())
                        {
                            // The arrow, vertical-line and delete-tool cases call their handlers
                            // directly with null sender and arguments, instead of clicking a menu
                            // item.
                            OnArrowClick(null, null);
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.Refresh:
                        // Refresh always reloads historical data, whatever the data type.
                        // ReloadChart above is the case that chooses by type.
                        OnReloadHistoricalData(null, null);
                        return true;
                    case Constants.ActionName.UpArrow:
                        if (CanUseDrawingTool())
                        {
                            OnUpArrowClick(null, null);
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.DownArrow:
                        if (CanUseDrawingTool())
                        {
                            OnDownArrowClick(null, null);
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.BoSl:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        // BoSl is refused during replay; otherwise the handler runs with null
                        // sender and arguments.
                        OnBoSlClick(null, null);
                        return true;
                    case Constants.ActionName.IncreaseVolumeStyle:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        mnuVolumePlus.PerformClick();
                        return true;
                    case Constants.ActionName.ShowAllTrendline:
                        hideUnhideToolsToolStripMenuItem.PerformClick();
                        return true;
                    case Constants.ActionName.MoveLeft:
                        // Keyboard.Modifiers comes from WPF's System.Windows.Input. The test is
                        // equality, so the flag is true only when Control is the sole modifier
                        // held; Ctrl+Shift passes false.
                        GraphManager.MoveLeft(graphData, System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);
                        WinFormChartHelper.FreeGraph(this);
                        GetVolumeBarDisplay(this, true);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.MoveRight:
                        GraphManager.MoveRight(graphData, System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);
                        WinFormChartHelper.FreeGraph(this);
                        GetVolumeBarDisplay(this, true);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.ResetZoom:
                        // Resetting zoom sets the stored offset to 0 and zoomFactor to 1 before
                        // OnZoomResetClick runs.
                        GraphCommonMethod.SetZoomOffset(this, 0f);
                        zoomFactor = 1;
                        OnZoomResetClick(null, null);
                        return true;
                    case Constants.ActionName.ObjectTreeHideShow:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        OnObjectTreeClick(Cgraph, null);
                        return true;
                    case Constants.ActionName.MoveToStart:
                        // The last index is moved back by the offset and forward by the right
                        // space. Example: last index 300, offset 200 and right space 5 give 105.
                        GraphManager.SetLastIndex(graphData, GraphManager.GetLastIndex(graphData) - GraphManager.chartOffSet(graphData) + GraphManager.GetRightSpace(graphData));
                        // The result is clamped to the last index of base plus future bars. With
                        // 250 base bars and 10 future bars, anything from 260 up becomes 259.
                        if (GraphManager.GetLastIndex(graphData) >= ChartBaseData.Count + FutureBars.Count)
                        {
                            GraphManager.SetLastIndex(graphData, ChartBaseData.Count + FutureBars.Count - 1);
                        }
                        // The offset is zeroed after the last index is set, and the scrollbar is
                        // updated from both.
                        GraphManager.SetChartOffSet(graphData, 0);
                        GraphCommonMethod.UpdateScrollBar(this);
                        WinFormChartHelper.FreeGraph(this);
                        GetVolumeBarDisplay(this, true);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.MoveToEnd:
                        // Nothing happens when the last index already equals the last base bar.
                        // The test counts only ChartBaseData, not FutureBars.
                        if (GraphManager.GetLastIndex(graphData) == ChartBaseData.Count - 1)
                        {
                            return true;
                        }
                        // The new offset is the base bar count minus the visible span, plus the
                        // right space. Example: 250 bars, last index 105, offset 0 and right space
                        // 5 give 250 − 105 + 5 = 150. The last index then becomes 259 with 10
                        // future bars.
                        GraphManager.SetChartOffSet(graphData, ChartBaseData.Count - (GraphManager.GetLastIndex(graphData) - GraphManager.chartOffSet(graphData)) + GraphManager.GetRightSpace(graphData));
                        GraphManager.SetLastIndex(graphData, ChartBaseData.Count + FutureBars.Count - 1);
                        GraphCommonMethod.UpdateScrollBar(this);
                        WinFormChartHelper.FreeGraph(this);
                        GetVolumeBarDisplay(this, true);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.CloneTrendline:
                        // Cloning needs drawing rights, a right-clicked tool, an active selection
                        // and a selected tool of type TrendLine. If any of these fails, the case
                        // only redraws and returns true.
                        if (CanUseDrawingTool())
                        {
                            if (GraphCommonMethod.GetRightClickTool(this) != null)
                            {
                                if (SelectTool.SelectToolSelection != eSelectToolSelection.NotSelected)
                                {
                                    if (SelectTool.toolType == Constants.ToolType.TrendLine)
                                    {
                                        GraphTool.indicatorType = IndicatorType.Select;
                                        // GetRightClickTool is called again to fetch the tool
                                        // itself; the first call only tested for null.
                                        TTTrendLineNew ttTrendLine = GraphCommonMethod.GetRightClickTool(this);
                                        string strName = GetUniqueToolName(ttTrendLine);
                                        // A blank unique name is the one explicit false in this
                                        // case. It returns before the line is changed or the
                                        // counter advanced.
                                        if (strName.Trim().Length == 0)
                                        {
                                            return false;
                                        }
                                        // The source line takes the chart's current LTP as its
                                        // last price before it is copied.
                                        ttTrendLine.LastPrice = CurrentGraphInfo.LTP;
                                        if (ttTrendLine.XEndPrice == null)
                                        {
                                            // A missing XEndPrice starts from YStartLevel, so the
                                            // appends below always have a builder to work on.
                                            ttTrendLine.XEndPrice = new StringBuilder();
                                            ttTrendLine.XEndPrice.Append(ttTrendLine.YStartLevel);
                                        }
                                        else if (ttTrendLine.XEndPrice.Equals(ttTrendLine.YStartLevel))
                                        {
                                            ttTrendLine.XEndPrice.Append(ttTrendLine.YStartLevel);
                                        }
                                        // k is a tenth of the vertical range of the graph stored
                                        // under strName. Example: YMax 120 and YMin 100 give k =
                                        // 2, so a multi-bar clone is drawn 2 price units above the
                                        // source.
                                        float k = (graphInstContainer[strName].YMax - graphInstContainer[strName].YMin) / 10f;
                                        // With an empty BARSLAQToolTip, XEndPrice is replaced by
                                        // the trimmed YStartLevel alone.
                                        if (ttTrendLine.BARSLAQToolTip == string.Empty)
                                        {
                                            ttTrendLine.XEndPrice = new StringBuilder(ttTrendLine.YStartLevel.Trim());
                                        }
                                        // The override text starts from the current last traded
                                        // price when one is available, or from an empty builder
                                        // otherwise, and YStartLevel is appended. An existing
                                        // override gets the chart LTP appended instead. Each
                                        // append happens only when the Equals test reports no
                                        // match.
                                        if (ttTrendLine.Bpoverride == null && CurrentMemoryInfo.Current.LastTradedPrice != null)
                                        {
                                            ttTrendLine.Bpoverride = new StringBuilder(CurrentMemoryInfo.Current.LastTradedPrice);
                                            if (!ttTrendLine.Bpoverride.Equals(ttTrendLine.YStartLevel))
                                            {
                                                ttTrendLine.Bpoverride.Append(ttTrendLine.YStartLevel);
                                            }
                                        }
                                        else if (ttTrendLine.Bpoverride == null)
                                        {
                                            ttTrendLine.Bpoverride = new StringBuilder();
                                            if (!ttTrendLine.Bpoverride.Equals(ttTrendLine.YStartLevel))
                                            {
                                                ttTrendLine.Bpoverride.Append(ttTrendLine.YStartLevel);
                                            }
                                        }
                                        else
                                        {
                                            if (!ttTrendLine.Bpoverride.Equals(CurrentGraphInfo.LTP))
                                            {
                                                ttTrendLine.Bpoverride.Append(Convert.ToString(CurrentGraphInfo.LTP));
                                            }
                                        }
                                        if (!ttTrendLine.XEndPrice.Equals(Convert.ToString(CurrentGraphInfo.LTP)))
                                        {
                                            ttTrendLine.XEndPrice.Append(Convert.ToString(CurrentGraphInfo.LTP));
                                        }

                                        TTTrendLineNew newTrendLine = null;
                                        // The creation time is exchange time converted to local
                                        // time, formatted with the display pattern and
                                        // upper-cased.
                                        string strDate = Constants.ExchangeTime.ToLocalTime().ToString(Labels.DisplayDateTimeFormat).ToUpper();
                                        // A line whose start and end share one bar is cloned one
                                        // bar to the right at the same prices. It is not shifted
                                        // by k.
                                        if (ttTrendLine.Startindex == ttTrendLine.Endindex)
                                        {
                                            // Startindex + 1 must still index lstPriceDataFut. A
                                            // single-bar line on the last bar is therefore not
                                            // cloned.
                                            if (ttTrendLine.Startindex < lstPriceDataFut.Count - 1)
                                            {
                                                if (CurrentGraphInfo.DataType == Constants.GraphDataType.LiveExchange)
                                                {
                                                    // For live data, the start and end open values both
                                                    // come from GetIntValue on the next bar, and the
                                                    // last traded price text is passed where the other
                                                    // branches pass XEndPrice.
                                                    int calPrice = StrengthOscillator.GetIntValue(lstPriceDataFut[ttTrendLine.Startindex + 1]);
                                                    string strId = string.Concat(Labels.dvl_candleStick, IgRTBarCounter.ToString());
                                                    newTrendLine = WinFormChartHelper.CreateTrendLine(strId, strDate, CurrentGraphInfo.LTP, null, CurrentMemoryInfo.Current.Exchange, CurrentMemoryInfo.Current.Symbol, CurrentMemoryInfo.Current.LastTradedPrice, true,
                                                                                           ttTrendLine.Startindex + 1, ttTrendLine.StartPrice, ttTrendLine.Endindex + 1, ttTrendLine.EndPrice, false, ttTrendLine.isIgniteChart,
                                                                                           ttTrendLine.Bp1value, ttTrendLine.Sd1value, ttTrendLine.Sc2value, calPrice.ToString(), calPrice.ToString(), ttTrendLine.StartClose, ttTrendLine.EndClose, ttTrendLine.Bpoverride, ttTrendLine.Slsetoverride, ttTrendLine.Bull);
                                                    SetUniqueTrendLineName(newTrendLine);
                                                    AddTool(newTrendLine, false);
                                                    lstTools.Add(newTrendLine);
                                                }
                                                else if (CurrentGraphInfo.DataType == Constants.GraphDataType.HistoricalExchange || CurrentGraphInfo.DataType == Constants.GraphDataType.HistoricalContinuous)
                                                {
                                                    // For historical and continuous data, the source's
                                                    // open values are kept and the close values both
                                                    // come from StrengthIndicator on the next bar. Any
                                                    // other data type leaves newTrendLine null.
                                                    string strOpen = StrengthOscillator.StrengthIndicator(lstPriceDataFut[ttTrendLine.Startindex + 1]);
                                                    string strId = string.Concat(Labels.dvl_candleStick, IgRTBarCounter.ToString());
                                                    newTrendLine = WinFormChartHelper.CreateTrendLine(strId, strDate, CurrentGraphInfo.LTP, null, CurrentMemoryInfo.Current.Exchange, CurrentMemoryInfo.Current.Symbol, ttTrendLine.XEndPrice, true,
                                                                                           ttTrendLine.Startindex + 1, ttTrendLine.StartPrice, ttTrendLine.Endindex + 1, ttTrendLine.EndPrice, false, ttTrendLine.isIgniteChart,
                                                                                           ttTrendLine.Bp1value, ttTrendLine.Sd1value, ttTrendLine.Sc2value, ttTrendLine.StartOpen, ttTrendLine.EndOpen, strOpen, strOpen, ttTrendLine.Bpoverride, ttTrendLine.Slsetoverride, ttTrendLine.Bull);
                                                    SetUniqueTrendLineName(newTrendLine);
                                                    lstTools.Add(newTrendLine);
                                                    AddTool(newTrendLine, false);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A multi-bar line is cloned one bar right and k
                                            // higher. Its open comes from the start bar and its
                                            // close from the end bar.
                                            string Open = StrengthOscillator.StrengthIndicator(lstPriceDataFut[ttTrendLine.Startindex]);
                                            string strClose = string.Empty;
                                            // The end bar is used only when the list has more than
                                            // Endindex + 1 entries; otherwise the last entry is
                                            // used. Example: with 50 entries and Endindex 49, 50 >
                                            // 50 fails, so index 49 is read through Count − 1.
                                            // With Endindex 60, the same fallback avoids reading
                                            // past the end.
                                            if (lstPriceDataFut.Count > ttTrendLine.Endindex + 1)
                                            {
                                                strClose = StrengthOscillator.StrengthIndicator(lstPriceDataFut[ttTrendLine.Endindex]);
                                            }
                                            else
                                            {
                                                strClose = StrengthOscillator.StrengthIndicator(lstPriceDataFut[lstPriceDataFut.Count - 1]);
                                            }
                                            string strId = string.Concat(Labels.dvl_candleStick, IgRTBarCounter.ToString());
                                            newTrendLine = WinFormChartHelper.CreateTrendLine(strId, strDate, CurrentGraphInfo.LTP, null, CurrentMemoryInfo.Current.Exchange, CurrentMemoryInfo.Current.Symbol, ttTrendLine.XEndPrice, true,
                                                                                           ttTrendLine.Startindex + 1, ttTrendLine.StartPrice + k, ttTrendLine.Endindex + 1, ttTrendLine.EndPrice + k, false, ttTrendLine.isIgniteChart,
                                                                                           ttTrendLine.Bp1value, ttTrendLine.Sd1value, ttTrendLine.Sc2value, ttTrendLine.StartOpen, ttTrendLine.EndOpen, Open, strClose, ttTrendLine.Bpoverride, ttTrendLine.Slsetoverride, ttTrendLine.Bull);
                                            SetUniqueTrendLineName(newTrendLine);
                                            lstTools.Add(newTrendLine);
                                            AddTool(newTrendLine, false);
                                        }
                                        // The counter advances after every clone attempt, even
                                        // when no line was created. Each new id therefore uses a
                                        // fresh number.
                                        IgRTBarCounter = IgRTBarCounter + 1;
                                        if (newTrendLine != null)
                                        {
                                            // The clone becomes the selected tool only when one
                                            // was created. Drawing and OnToolsChanged run in
                                            // either case.
                                            SelectedTool = newTrendLine;
                                        }
                                        oToolHolder.Draw(this);
                                        OnToolsChanged(this, false);
                                    }
                                }
                            }
                        }
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.Reset:
                        // Reset clears the graph data, then recalculates the volume bar display
                        // and redraws.
                        ResetGraphData();
                        GetVolumeBarDisplay(this, true);
                        RefreshGraph(this);
                        return true;
                    case Constants.ActionName.ClearGraph:
                        OnClearGraph(null, null);
                        return true;
                    case Constants.ActionName.ShowConstantInterval:
                        OnConstantIntervalClick(null, null);
                        return true;
                    case Constants.ActionName.HideShowToolbar:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        // The study hide/show dialog is offered only in MyAnalysis and
                        // StockInvestor modes. It opens modally when indicators exist; otherwise a
                        // message box is shown. Other modes do nothing and return true.
                        if (ChartMode == WinFormChartConstant.Mode.MyAnalysis || ChartMode == WinFormChartConstant.Mode.StockInvestor)
                        {
                            if (IndicatorList.Count > 0)
                            {
                                Chart.UserControl.HideUnHideStudy objHideUnhide = new Chart.UserControl.HideUnHideStudy();
                                objHideUnhide.InitializeHUStudies(this);
                                objHideUnhide.ShowDialog();
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.Show("No positions to exit currently");
                            }
                        }
                        return true;
                    case Constants.ActionName.ShowTopToolbar:
                        // The top toolbar flag is flipped, and the menu check mark is set from it
                        // so the two stay in agreement.
                        showTopToolbar = !showTopToolbar;
                        toolStripShowToolMenu.Checked = showTopToolbar;
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.VerticalTrendLine:
                        if (CanUseDrawingTool())
                        {
                            OnVerticalLineClick(null, null);
                        }
                        else
                        {
                            RestorePointer();
                        }
                        return true;
                    case Constants.ActionName.Share:
                        if (IsReplayTimerRunning())
                        {
                            return false;
                        }
                        OnShareClick(null, null);
                        return true;
                    case Constants.ActionName.IgniteSettingsLevels:
                        // Ignite settings open only when WrAppIsOpen reports true and the chart is
                        // in IgniteLevels mode. The container's handler runs on the container's
                        // thread.
                        if (IignitechartTools.WrAppIsOpen())
                        {
                            if (ChartMode == WinFormChartConstant.Mode.IgniteLevels)
                            {
                                GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                                if (graphBase != null)
                                {
                                    if (InvokeRequired)
                                    {
                                        BeginInvoke(new MethodInvoker(delegate()
                                            {
                                                graphBase.OnIgniteSettingsClick(null, null);
                                            }));
                                    }
                                    else
                                    {
                                        graphBase.OnIgniteSettingsClick(null, null);
                                    }
                                }
                            }
                        }
                        return true;
                    case Constants.ActionName.RedrawChart:
                        // Redraw goes through GraphCommonMethod.RefreshGraphBase rather than
                        // RefreshGraph.
                        GraphCommonMethod.RefreshGraphBase(this);
                        return true;
                    case Constants.ActionName.VolumebarDisplay:
                        // Without a volume graph the action is reported as not handled by
                        // returning false. The hide-graph case below does the same when no
                        // indicator graph exists.
                        if (!ContainsGraph(cVolumeGraph))
                        {
                            return false;
                        }
                        // The volume bar is toggled, then the chart is redrawn and the window
                        // switched.
                        GraphCommonMethod.ToggleVolumeBar(this);
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.HideGraph:
                        if (!ContainsGraph(cIndicatorGraph))
                        {
                            return false;
                        }
                        // HideIndicatorGraph receives false, then the chart is redrawn and the
                        // window switched.
                        GraphCommonMethod.HideIndicatorGraph(this, false);
                        RefreshGraph(this);
                        OnSwitchWindow(this, Cgraph);
                        return true;
                    case Constants.ActionName.AutomaticSave:
                        if (Graph != null)
                        {
                            // Events are detached from the container before it closes its window.
                            // The close takes false, null and false as its arguments.
                            Graph.DetachUselessEvents();
                            Graph.CloseWindow(false, null, false);
                        }
                        return true;
                    case Constants.ActionName.ChangeSymbol:
                        if (Graph != null)
                        {
                            Graph.OnChangeSymbolClick(null, null);
                        }
                        return true;
                    case Constants.ActionName.SaveAnalysis:
                        if (ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                        {
                            // Saving an analysis works only in MyAnalysis mode, with cSaveAnalysis
                            // as the sender.
                            OnSaveAnalysisClick(cSaveAnalysis, null);
                        }
                        return true;
                    case Constants.ActionName.CompareChart:
                        if (Graph != null)
                        {
                            // Comparing charts, like changing the symbol, is the container's job,
                            // and is skipped when no container was found.
                            Graph.OnCompareClick(null, null);
                        }
                        return true;
                    case Constants.ActionName.ContractfromRightverticalaxis:
                        // Contracting the right axis is left to GraphCommonMethod; no redraw is
                        // requested here.
                        GraphCommonMethod.ContractRightAxis(this);
                        return true;
                    default:
                        // Any action without a case, including RightClickDelete from comparison
                        // charts, returns false.
                        return false;
                }
            }
            catch (ArgumentException onIntervalChange)
            {
                // ArgumentException and every other exception are handled alike. The message and
                // stack trace are logged, and false is returned.
                GeneralEvents.Reference.AddLog(this, string.Concat(cError, onIntervalChange.Message, Environment.NewLine, onIntervalChange.StackTrace));
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddLog(this, string.Concat(cError, ex.Message, Environment.NewLine, ex.StackTrace));
                return false;
            }
        }

        private bool CanUseDrawingTool()
        {
            // && binds tighter than ||. Drawing is allowed in any mode other than MyAnalysis, and
            // in MyAnalysis only when _IsEditable is true.
            return _IsEditable && ChartMode == WinFormChartConstant.Mode.MyAnalysis || ChartMode != WinFormChartConstant.Mode.MyAnalysis;
        }

        private void RestorePointer()
        {
            // The cursor is reset, and the stored indicator type follows isCrossHair. A refused
            // drawing shortcut therefore leaves the pointer in whichever of Select or crosshair
            // the user had chosen.
            Cursor = Cursors.Default;
            if (!isCrossHair)
            {
                FormatCalendar.SetIndicatorType(esChartType.Name, IndicatorType.Select);
            }
            else
            {
                FormatCalendar.SetIndicatorType(esChartType.Name, IndicatorType.CrossHair);
            }
        }

        private bool IsReplayTimerRunning()
        {
            // Replay counts as running only when the replay status equals cReplayOn and aTimer is
            // enabled. A paused timer with replay on does not block actions.
            return string.Equals(CurrentMemoryInfo.Current.ReplayStatus, cReplayOn) && aTimer.Enabled;
        }

        private string GetTrendLineName(int index, TTTrendLineNew trendLine)
        {
            // The name joins the trend line label, the number, a space and the X-axis date and
            // time of the line. The same number with a different date gives a different name.
            return string.Concat(Labels.dvl_TrendLine, index.ToString(), " ", GetDateTimeOnXAxis(trendLine));
        }

        /// <summary>
        /// The loop tries numbers from TrendLineCounter + 1 upward until no tool has the name, then
        /// sets the name from the value index holds when it stops. For example, with counter 3 and
        /// names 4 and 5 taken, it tries 4, then 5, then 6, and stops once a name is free.
        /// </summary>
        private void SetUniqueTrendLineName(TTTrendLineNew trendLine)
        {
            trendLine.Name = GetTrendLineName(TrendLineCounter + 1, trendLine);
            int index = TrendLineCounter + 1;
            // Every tool in oToolHolder is checked for an exact name match. TrendLineCounter is
            // only read here and is not advanced.
            while (oToolHolder.Count(tool => tool.Name == trendLine.Name) > 0)
            {
                trendLine.Name = GetTrendLineName(++index, trendLine);
            }
            // The name is rebuilt from the final index, the same text the loop checked last.
            trendLine.Name = GetTrendLineName(index, trendLine);
        }
    }
}
