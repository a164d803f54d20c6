/*
 * Event handlers for a chart control: mode switches, focus and mouse-leave, resize, clicks, drag
 * and drop of market watch items, keyboard shortcuts, mouse-wheel zoom and scroll, and incoming
 * data buffers. Most handlers change shared state first, such as GraphTool.indicatorType, the
 * designers in graphInstContainer, graphData or zoomFactor, and then repaint, usually by calling
 * GraphHelper.ReverseReload before GraphHelper.DrawGraph. Data arrives through
 * GetEventDataForEachScrip_DataAvailable and GetDataForPanels, and both ignore buffers whose scrip
 * information does not match this chart. Work that touches parent controls from another thread is
 * passed to the UI thread with BeginInvoke. Every handler except Resize and the empty KeyUp
 * catches its exceptions and writes them through GeneralEvents.Write, so a failure is logged and
 * not passed to the caller.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Switches the chart into algo mode and redraws it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ChangeModeToAlgo(object sender, EventArgs e)
        {
            try
            {
                // auh is set to false before the redraw, as ChangeModeToIndicator and the
                // mouse-wheel handler also do before they draw.
                auh = false;
                GraphHelper.DrawGraph(this);
                DrawBoldedLines();
                ath = false;
                // Drawings are restored from ChartData.GetDrawings here, whereas the Escape key
                // path in the KeyDown handler redraws from IndicatorManager.IndicatorData.
                GraphData.RedrawDrawings(this, ChartData.GetDrawings());
                // The tool is only re-chosen when it is already Select or CrossHair, and
                // isCrossHair then decides between the two; a drawing tool in use is left
                // unchanged by the mode switch.
                if (GraphTool.indicatorType == IndicatorType.Select || GraphTool.indicatorType == IndicatorType.CrossHair)
                {
                    if (isCrossHair)
                        GraphTool.indicatorType = IndicatorType.CrossHair;
                    else
                        GraphTool.indicatorType = IndicatorType.Select;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Logger.Logger.GetExceptionDetails(ex));
            }
        }

        /// <summary>
        /// Hides the tooltip and hands the focus back to the parent when the mouse leaves the chart.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GraphContainerMouseLeave(object sender, EventArgs e)
        {
            try
            {
                DrawBoldedLines();
                ath = false;
                // The tooltip is hidden whether or not this control had focus.
                toolA.Hide(this);
                // Focus moves to Parent only when this control holds it; if Parent is null the
                // exception is caught and logged.
                if (Focused)
                {
                    Parent.Focus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Logger.Logger.GetExceptionDetails(ex));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GraphContainerResize(object sender, EventArgs e)
        {
            // This handler has no try block, so an exception from DrawGraph during a resize
            // reaches the caller of the Resize event.
            GraphHelper.DrawGraph(this);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GraphContainerEventClick(object sender, EventArgs e)
        {
            try
            {
                // Both calls receive the same control from ComponentHelper.GetPadreGraphControl;
                // the focus order is set before the indicator manager is told which graph is
                // active.
                GraphHelper.FocusOrderForThisGraph(ComponentHelper.GetPadreGraphControl(this));
                IndicatorManager.SetActiveGraph(ComponentHelper.GetPadreGraphControl(this));
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Logger.Logger.GetExceptionDetails(ex));
            }
        }

        /// <summary>
        /// This method is used to do the Drag & Drop Behaviour for dragging the MarketWatchData onto Chart
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        void DragEnterControl(object sender, DragEventArgs e)
        {
            try
            {
                // Copy is offered for any data that enters, without checking its format, and
                // taking focus lets later key events reach this control.
                e.Effect = DragDropEffects.Copy;
                Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, this, Logger.Exceptions.GetMessage(ex));
            }
        }

        void DragDropControl(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // The payload of the first offered format is cast to an object array: index 1 must
                // hold the item list and index 2 is turned into a string for OpenGraph. A payload
                // of another shape throws, and the exception is logged.
                object[] mwItem = (object[]) e.Data.GetData(e.Data.GetFormats()[0]);
                // The as cast gives null when index 1 is not a List<MarketWatchItem>, and the drop
                // is then ignored.
                List<MarketWatchItem> marketWatchItem = mwItem[1] as List<MarketWatchItem>;

                if (marketWatchItem != null)
                {
                    // A single item replaces the instrument in this chart through onSingleScripDraged. Several
                    // items open a new graph through the GraphBaseContainer three parents up. An
                    // empty list does nothing.
                    if (marketWatchItem.Count() == 1)
                    {
                        if (onSingleScripDraged != null)
                        {
                            ToolWindow window = ChartHelper.GetToolWindow(this) as ToolWindow;
                            if (window != null)
                            {
                                // The window title is recorded before onSingleScripDraged runs, so the chart can
                                // be identified while the instrument is being switched.
                                Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph = new List<string> { window.Title };
                            }
                            // Only the first item's SymbolName and Token are passed on; when no
                            // handler is attached to onSingleScripDraged, a single-item drop does
                            // nothing.
                            onSingleScripDraged(marketWatchItem[0].SymbolName, marketWatchItem[0].Token);
                        }
                    }
                    else if (marketWatchItem.Count() > 1)
                    {
                        // Off the UI thread, OpenGraph is queued with BeginInvoke and this handler
                        // returns without waiting for it.
                        if(InvokeRequired)
                        {
                            BeginInvoke(new MethodInvoker(() =>
                            {
                                // If the control three parents up is not a GraphBaseContainer, or
                                // it has no ChartBookControl, the drop is dropped silently.
                                GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                                if (graphBase != null && graphBase.ChartBookControl != null)
                                {
                                    graphBase.OpenGraph(Convert.ToString(mwItem[2]), marketWatchItem);
                                }
                            }));
                        }
                        else
                        {
                            var gr = Parent.Parent.Parent as GraphBaseContainer;
                            if (gr != null && gr.ChartBookControl != null)
                            {
                                gr.OpenGraph(Convert.ToString(mwItem[2]), marketWatchItem);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, this, Logger.Exceptions.GetMessage(ex));
            }
        }

        void ChangeModeToIndicator(object sender, EventArgs e)
        {
            try
            {
                // Select is forced only when the current tool is neither CrossHair nor Tracker, so
                // those two tools survive the mode switch while any other tool is reset and the
                // select tool is marked not selected.
                if (GraphTool.indicatorType != IndicatorType.CrossHair)
                {
                    if (GraphTool.indicatorType != IndicatorType.Tracker)
                    {
                        IndicatorManager.SetIndicatorData(IndicatorManager.IndicatorData());
                        GraphTool.indicatorType = IndicatorType.Select;
                        SelectToolSelector.IndicatorSelection(eSelectToolSelection.NotSelected);
                    }
                }
                // The order matters: indicator data is rebuilt for this scrip's token, bad
                // indicators are removed, the draw range is fitted for auto-scale, and only then
                // is the chart reloaded and drawn.
                MarketWatchAssistant.GraphForIndicator(this, ChartHelper.GetScripInformation(this).Token);
                TimeButtonCrosshairData();
                CleanUpBadIndicators.EvaluateBadIndicators(this);
                GraphHelper.ManageDrawStEnForAutoScale(this);
                GraphHelper.ReverseReload(this);
                auh = false;
                GraphHelper.DrawGraph(this);
                DrawBoldedLines();
                if (ChartHelper.GetToolWindow(this) != null)
                {
                    ToolWindow window = ChartHelper.GetToolWindow(this) as ToolWindow;
                    if (window != null)
                    {
                        ToolWindow tw = window;
                        string title;
                        // The name from GetParamsAsName is computed once and used for both the
                        // window Title and its TabText.
                        window.Title = title = GetParamsAsName();
                        tw.TabText = title;
                    }
                }
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Logger.Logger.GetExceptionDetails(ex));
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Logger.Logger.GetExceptionDetails(ex));
            }
        }

        void GraphContainerEventClickNormal(object sender, EventArgs e)
        {
            try
            {
                
                // A click on the chart area clears per-tool state for Tracker and CrossHair only.
                // The listed drawing and editing tools need nothing here, and any other tool is
                // written to the log.
                switch(GraphTool.indicatorType)
                {
                    case IndicatorType.Tracker:   
                        // Every designer loses its FirstPoint and ToolToDimension, so a Tracker
                        // measurement starts again from nothing on the next point.
                        foreach (GraphDesigner objPlacedGraphDesigner in graphInstContainer.Values)
                        {
                            objPlacedGraphDesigner.FirstPoint = null;
                            objPlacedGraphDesigner.ToolToDimension = string.Empty;
                        }
                        break;
                    case IndicatorType.CrossHair:
                        // aud, auc, aue, auf and aug are all set to null on a CrossHair click.
                        aud = null;
                        auc = null;
                        aue = null;
                        auf = null;
                        aug = null;
                        break;
                    case IndicatorType.TrendLine:
                    case IndicatorType.RetracementLine:
                    case IndicatorType.FiboExtensionLine:
                    case IndicatorType.VerticalLine:
                    case IndicatorType.HorizontalLine:
                    case IndicatorType.Select:
                        break;
                    case IndicatorType.Drag:
                    case IndicatorType.Move:
                    case IndicatorType.Zoom:
                    case IndicatorType.Letter:
                    case IndicatorType.Symbol:
                    case IndicatorType.Buy:
                    case IndicatorType.Sell:
                    case IndicatorType.DemandZone:
                    case IndicatorType.SupplyZone:
                    case IndicatorType.Target1:
                    case IndicatorType.Target2:
                    case IndicatorType.Entry:
                    case IndicatorType.Stoploss:
                    case IndicatorType.AreaResize:
                    case IndicatorType.ZoneResize:
                        break;
                    default:
                        GeneralEvents.Write(GeneralEvents.Reference, this, "Please use to be " + GraphTool.indicatorType.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Logger.Logger.GetExceptionDetails(ex));
            }
        }
        

        void GraphContainerEventClickGrid(object sender, EventArgs e)
        {
            try
            {
                // The grid click handles only Tracker, CrossHair and Select. Unlike the normal
                // click, every drawing tool goes to the default branch and is logged.
                switch (GraphTool.indicatorType)
                {
                    case IndicatorType.Tracker:
                        foreach (GraphDesigner objPlacedGraphDesigner in graphInstContainer.Values)
                        {
                            objPlacedGraphDesigner.FirstPoint = null;
                            objPlacedGraphDesigner.ToolToDimension = string.Empty;
                        }
                        break;
                    case IndicatorType.CrossHair:
                        aud = null;
                        auc = null;
                        aue = null;
                        auf = null;
                        aug = null;
                        break;
                    case IndicatorType.Select:
                        break;
                    default:
                        GeneralEvents.Write(GeneralEvents.Reference, this, "This not a valid stmt.. " + GraphTool.indicatorType.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Logger.Logger.GetExceptionDetails(ex));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        void GraphContainerEventKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Keys are ignored when the parent form's name contains SCANWORKBENCHFORM,
                // compared in upper case so the case of the name does not matter.
                if (this.GetPadre().Name.ToUpper().Contains("SCANWORKBENCHFORM"))
                {
                    return;
                }

                // While the Letter tool is active this handler returns at once, so none of the
                // shortcuts below run.
                if (GraphTool.indicatorType == IndicatorType.Letter)
                {
                    return;

                }

                // Alt+P pauses without returning, so the key still goes on to the checks below,
                // where P matches no case.
                if (e.Alt && e.KeyCode == Keys.P)
                {
                    EventBuilder.Pause(this, null);

                }
                int keyCode = (int)e.KeyCode;
                // Key codes 48 through 57 are Keys.D0 to Keys.D9; any of them opens the indicator
                // context menu at the control's top-left corner.
                if (keyCode.IsAnyOfThings(48, 49, 50, 51, 52, 53, 54, 55, 56, 57))
                {
                    // The only case that blocks the menu is enableWatch returning "CI" (any case)
                    // while the chart is not paused and is in MyAnalysis mode.
                    if (MarketWatchHandler.enableWatch().IsCaseInsensitiveEqualTo("CI") && !IsPaused)
                    {
                        if (ChartHelper.GetMode(this) == WinFormChartConstant.Mode.MyAnalysis)
                            return;
                    }
                    GeneralContextMenu.ShowIndicatorContextMenu(mnuPopUp, this, new Point(0, 0));
                    return;
                }
                switch (e.KeyCode)
                {
                    case Keys.R:
                        {
                            // R with Shift or Control held does nothing.
                            if (e.Shift || e.Control) break;
                            // The first plain R press only sets avx to true. A later press, with
                            // avx still true and a "GRAPH" graph present, switches the chart to
                            // candlesticks and returns; without that graph, avx is set again and
                            // nothing else happens.
                            if (avx)
                            {
                                if (ChartHelper.ContainsGraph(this, "GRAPH"))
                                {
                                    // If there is no "CANDLE" designer, a "GRAPH" graph is added
                                    // first, so the lookup through GetGraphKey on the next line
                                    // can find one.
                                    if (!graphInstContainer.ContainsKey("CANDLE"))
                                    {
                                        GraphHelper.AddGraph(this, "GRAPH");
                                    }
                                    GraphHelper.SetGraphType(graphInstContainer[ChartHelper.GetGraphKey(this, "CANDLE").ToString()], WinFormChartConstant.GraphType.CandleStick);
                                    ChartType = WinFormChartConstant.ChartType.Candle;
                                    IsCandleHide = true;
                                    GraphHelper.ReverseReload(this);
                                    GraphHelper.DrawGraph(this);
                                    return;
                                }
                            }
                            avx = true;

                            break;
                        }
                        
                    case Keys.Add:
                    case Keys.Oemplus:
                    {
                        
                        // The Ctrl state is read from the WPF Keyboard.Modifiers rather than from
                        // e, and it must be Control alone to count. The returned flag is not used,
                        // and the preference is saved before the chart is reloaded and drawn.
                        bool normalized = ChartHelper.NormalizeCandles(graphData, System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);
                        this.GraphPreferenceSave(true);
                        GraphHelper.ReverseReload(this);
                        GraphHelper.DrawGraph(this);
                        return;
                    }
                    case Keys.Subtract:
                    case Keys.OemMinus:
                    {
                        // Minus does the same as plus with CompressCandles, but it breaks instead
                        // of returning; the result is the same because nothing follows the switch.
                        bool compressed = ChartHelper.CompressCandles(graphData, System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);
                        this.GraphPreferenceSave(true);
                        GraphHelper.ReverseReload(this);
                        GraphHelper.DrawGraph(this);
                        break;
                    }
                    case Keys.Escape:
                    {
                        // Escape is ignored unless this graph is the selected one.
                        if (!ChartHelper.IsSelectedGraph(this))
                            break;
                        switch (GraphTool.indicatorType)
                        {
                            case IndicatorType.TrendLine:
                            case IndicatorType.RetracementLine:
                            case IndicatorType.FiboExtensionLine:
                            case IndicatorType.VerticalLine:
                            case IndicatorType.HorizontalLine:
                            case IndicatorType.Zoom:
                            case IndicatorType.AreaResize:
                            case IndicatorType.ZoneResize:
                                // With gridlines off, Escape leaves the Zoom tool active.
                                if(IndicatorType.Zoom == GraphTool.indicatorType && DrawGridLines.Mode == Gridline.Off)
                                {
                                    break;
                                }
                                // Every other listed tool is ended: the tool goes back to Select,
                                // the selector is cleared, and the drawings are redrawn from
                                // IndicatorManager.IndicatorData before the chart is drawn.
                                GraphTool.indicatorType = IndicatorType.Select;
                                SelectToolSelector.IndicatorSelection(eSelectToolSelection.NotSelected);
                                GraphData.RedrawDrawings(this, IndicatorManager.IndicatorData());
                                GraphHelper.DrawGraph(this);
                                break;
                            default:
                                GeneralEvents.Write(GeneralEvents.Reference, this, "Please Check IndicatorManager.IndicatorType() = " + GraphTool.indicatorType.ToString());
                                break;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry joins the exception message and stack trace with two spaces.
                GeneralEvents.Write(GeneralEvents.Reference, this, string.Concat(ex.Message, "  ", ex.StackTrace));
            }
        }

        void GraphContainerEventKeyUp(object sender, KeyEventArgs e)
        {
        }
        
        /// <summary>
        /// 
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>

        void GraphContainerEventMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // A positive delta (wheel up) always normalizes candles, and with Ctrl it also
                // lowers zoomFactor first; for example 3 becomes 2, and 1 stays 1.
                if (e.Delta > 0)
                {
                    if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
                    {
                        // Ctrl+wheel keeps zoomFactor between 1 and 9. Scrolling up lowers it,
                        // scrolling down raises it, and at either limit it stays where it is.
                        if (zoomFactor > 1)
                        {
                            zoomFactor--;
                        }
                            
                        // The custom frequency is reset to 1 on every Ctrl+wheel step, including
                        // steps where zoomFactor is already at its limit.
                        GraphAssistant.SetCustomFrequency(this, 1f);
                    }
                    bool scrollStatus = ChartHelper.NormalizeCandles(graphData, System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);
                }
                else if (e.Delta != 0)
                {
                    if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
                    {
                        if (zoomFactor < 9)
                        {
                            zoomFactor++;
                        }
                        GraphAssistant.SetCustomFrequency(this, 1f);
                        
                    }
                    // Wheel down compresses only while the draw start index is more than ten below
                    // the count. With 500 candles, a start of 489 still compresses, but a start of
                    // 490 does not.
                    if (GraphAssistant.DrawStartIndex(graphData) < ChartBaseData.Count - 10)
                    {
                        bool scrollStatus = ChartHelper.CompressCandles(graphData, System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control);
                    }
                }
                DrawBoldedLines();
                auh = false;
                GraphHelper.ReverseReload(this);
                // Any real wheel step clears Movelst and saves the preferences. A zero delta
                // instead moves the price range of the panes under the mouse.
                if (e.Delta != 0)
                {
                    Movelst.Clear();
                    this.GraphPreferenceSave(true);
                }
                else
                {
                    Movelst.Clear();
                    foreach (GraphDesigner g in graphInstContainer.Values)
                    {
                        // Only designers whose GraphArea contains mouseclick are moved, and their
                        // Alias is recorded in Movelst.
                        Rectangle range = g.GraphArea;
                        if (range.Contains(mouseclick))
                        {
                            Movelst.Add(g.Alias);
                            float value = g.YMax - g.YMin;    // by adding the max z pixel price we get the current max price value.
                            // Both bounds move by one percent of the span, so the span stays the
                            // same. For example, YMin 100 and YMax 200 give a value of 100 and
                            // become 101 and 201 when mouseclick.Y is above e.Y, or 99 and 199
                            // otherwise.
                            if (mouseclick.Y < e.Y)
                            {
                                g.YMin = g.YMin + (value/100f);
                                g.YMax = g.YMax + (value/100f);
                            }
                            else
                            {
                                g.YMin = g.YMin - (value/100f);
                                g.YMax = g.YMax - (value/100f);
                            }
                        }
                        
                    }
                }
                
                GraphHelper.DrawGraph(this);
                // ate is set to true only after the chart has been drawn.
                ate = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, this, ex.Message + "  " + ex.StackTrace);
            }
        }

        private void GetEventDataForEachScrip_DataAvailable(ChartBuffer mBuffer, string e)
        {
            try
            {
                // Buffers are matched by the string form of their scrip information, so a buffer
                // for another scrip is ignored.
                if (Convert.ToString(ChartHelper.GetScripInformation(this)) == Convert.ToString(mBuffer.ScripInformation))
                {
                    ChartHelper.UpDateScripColourInGraphPanel(this);
                    // The event name is shown as the data location first; for tick data it is then
                    // replaced by "No data available" or an empty string.
                    this.SetDataLocation(e);

                    if (e == MarketDataEvents.TickData)
                    {
                        // The buffer is stored before the empty check, so an empty tick buffer
                        // still replaces ChartBuffer even though nothing is forwarded.
                        this.ChartBuffer = mBuffer;
                        if (ChartBuffer.BufferData.ChartBaseData.Count == 0)
                        {
                            this.SetDataLocation("No data available");
                            return;
                        }
                        this.SetDataLocation(string.Empty);
                        // Tick data is only forwarded to ChartBookControl.GetDataFromDownStream;
                        // this branch does not redraw the chart.
                        if (InvokeRequired)
                        {
                            BeginInvoke(new MethodInvoker(() =>
                            {
                                GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                                if (graphBase != null && graphBase.ChartBookControl != null)
                                {
                                    graphBase.ChartBookControl.GetDataFromDownStream(graphBase, this, e);
                                }
                            }));
                        }
                        else
                        {
                            GraphBaseContainer ctrl = Parent.Parent.Parent as GraphBaseContainer;
                            if (ctrl != null && ctrl.ChartBookControl != null)
                            {
                                ctrl.ChartBookControl.GetDataFromDownStream(ctrl, this, e);
                            }
                        }
                    }
                    else
                    {
                        if (InvokeRequired)
                        {
                            // On the UI thread path the forward and the auto-scale, reload and
                            // draw all run inside the queued call, in that order.
                            BeginInvoke(new MethodInvoker(() =>
                            {
                                GraphBaseContainer graphBase = Parent.Parent.Parent as GraphBaseContainer;
                                // As in the tick branch, this branch checks the container and
                                // ChartBookControl before using it.
                                if (graphBase != null && graphBase.ChartBookControl != null)
                                {
                                    graphBase.ChartBookControl.GetDataFromDownStream(graphBase, this, e);
                                }
                                GraphHelper.ManageDrawStEnForAutoScale(this);
                                GraphHelper.ReverseReload(this);
                                GraphHelper.DrawGraph(this);
                            }));
                        }
                        else
                        {
                            GraphBaseContainer ctrl = Parent.Parent.Parent as GraphBaseContainer;
                            if (ctrl != null)
                            {
                                ctrl.ChartBookControl.GetDataFromDownStream(ctrl, this, e);
                            }
                        }
                        // When already on the UI thread, the redraw runs directly after the
                        // forward; when not, it has already been queued above.
                        if (!InvokeRequired)
                        {
                            GraphHelper.ManageDrawStEnForAutoScale(this);
                            GraphHelper.ReverseReload(this);
                            GraphHelper.DrawGraph(this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, this, Logger.Exceptions.GetMessage(ex));
            }
        }

        private void GetDataForPanels(ChartBuffer e)
        {
            try
            {
                // An update is skipped when the buffer is empty, or when its scrip differs both by
                // string form and by ChartHelper.IsSameScrip; the reason is logged only when
                // IsDataLogEnabled is set.
                if (e.BufferData.ChartBaseData.Count == 0
                    || (Convert.ToString(e.ScripInformation) != Convert.ToString(ChartHelper.GetScripInformation(this))
                        && !ChartHelper.IsSameScrip(ChartHelper.GetScripInformation(this), e.ScripInformation)))
                {
                    if (Pelralix.TradeTiger.Global.Constants.IsDataLogEnabled)
                    {
                        GeneralEvents.Write(GeneralEvents.Reference, this, string.Concat(new string[] { "Data skipped for ", Convert.ToString(ChartHelper.GetScripInformation(this)), " received ", Convert.ToString(e.ScripInformation), string.Empty }));
                    }
                    return;
                }

                // The last candle is updated only when at least one designer's runtime type is not
                // named "Grid".
                if (graphInstContainer.Count( m => m.Value.GetType().Name != "Grid") > 0)
                {
                    UpdateLastCandle(e.BufferData.ChartBaseData[e.BufferData.ChartBaseData.Count - 1], e.ScripInformation.Token, e.ScripInformation.Exchange);
                }
                // The empty check above ensures that Last has an item to return.
                GraphDataItem lastItem = e.BufferData.ChartBaseData.Last();
                // Only Intraday, Daily and Weekly data redraw the panels; other data types stop
                // after the last-candle update.
                switch (e.ScripInformation.DataType)
                {
                    case Pelralix.TradeTiger.Global.Constants.GraphDataType.Intraday:
                    case Pelralix.TradeTiger.Global.Constants.GraphDataType.Daily:
                    case Pelralix.TradeTiger.Global.Constants.GraphDataType.Weekly:
                        int startIndex = GraphAssistant.DrawStartIndex(graphData);
                        int visibleCount = ChartBaseData.Count - startIndex;
                        // shift is the number of drawing units not filled by visible candles. With
                        // 100 units, 500 candles and a start index of 420, visibleCount is 80 and
                        // shift is 20; the instance ChartBaseData is used here, not the buffer's.
                        int shift = ChartHelper.NoOfDrawingUnit(this) - visibleCount;
                        // avh.DataPoints is cleared and refilled by GetVisibleData, the new item
                        // is appended, the points are shifted, and the visible data is read again
                        // so that RefreshIndicators sees the shifted set.
                        avh.DataPoints.Clear();
                        GetVisibleData();
                        this.AppendData(lastItem);
                        avh.ShiftPoints(shift);
                        GetVisibleData();
                        RefreshIndicators();
                        GraphHelper.ReverseReload(this);
                        // Renko bricks are updated only for a Renko chart with a TICK time frame,
                        // after the reload and before the final draw.
                        if (ChartType == WinFormChartConstant.ChartType.RenkoChart)
                        {
                            if (e.ScripInformation.TimeFrame == "TICK")
                            {
                                this.UpdateRenkoBrick(lastItem);
                            }
                        }
                        GraphHelper.DrawGraph(this);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Write(GeneralEvents.Reference, this, ex.Message + "  " + ex.StackTrace);
            }
        }
    }
}
