/*
 * Handles the chart's drawing tools, symbols and text notes: it wires and unwires their mouse
 * events, finishes a line when it is clicked, switches to the eraser, and loads, saves and removes
 * them in persistent collections. Every load, save and remove builds the same storage key from
 * oIntervalType and the graph key's symbol, data feed, data type and value. A time suffix is added
 * only for non-DAY data, and the entry is filed under a store named by symbol plus data feed.
 * CreateTools and GetAllToolsFromFile fill lstTools, lstSymbols and lstTexts from those
 * collections, SaveAllToolsToFile writes them back, and RedrawTools repaints the tools that ask
 * for it. Each method catches any exception, logs it with the current method, and returns without
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DevExpress.Xpf.Core;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.WpfChart.StockBar;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer : UserControl
    {
        /// <summary>
        /// where the coordinates of line clicked
        /// </summary>
        /// <param name="iTools"></param>
        /// <param name="cordinate"></param>
        private void line_MouseClickEvent(ITools iTools, cCanvasInfo cordinate)
        {
            // Order matters: colour and visibility are set first, then the start and end
            // locations, and only then does FinishTool commit the tool to the trendline canvas
            // before it is appended to lstTools. The append has no duplicate check, so a tool
            // clicked again is listed again.
            try
            {
                iTools.Color = WPFCommonFunctions.ParseColorFromStringColor(iTools.toolType, WPFChartConstants.colorSelected, GetBackgroundColor());
                iTools.SetVisibility = true;
                iTools.DrawBackground = WPFChartConstants.colorTransparent;
                iTools.MouseClickedPoint = cordinate.MouseClickedPoint;

                // StartLocation comes from the pointer's vertical position on the main
                // ChartCanvas, while the end location below uses the clicked tool's own canvas.
                Point mousePoint = Mouse.GetPosition(ChartCanvas);
                iTools.StartLocation = GetPointXY(mousePoint.Y);

                // Only when CheckHorizontalLineMove returns false does this method set
                // EndLocation; otherwise it leaves EndLocation alone.
                if (!CheckHorizontalLineMove(iTools, 1, iTools.GetHorizontalMoveCheck()))
                {
                    // For horizontal-move tools the end X is the centre of the clicked handle
                    // rectangle, so the end snaps to the handle rather than to the pointer; for
                    // example left 100 and width 8 give 100 + 8 / 2 = 104.
                    if (true == iTools.GetHorizontalMoveCheck())
                        iTools.EndLocation = GetPointXY(Canvas.GetLeft(cordinate.Rectangle) + (cordinate.Rectangle.Width / 2d), cordinate);
                    else
                    {
                        // Other tools take the end X straight from the pointer over the clicked
                        // tool's canvas.
                        Point endPoint = Mouse.GetPosition(cordinate.ChartCanvas);
                        iTools.EndLocation = GetPointXY(endPoint.X, cordinate);
                    }
                }

                FinishTool(iTools, iTools.TrendlineCanvasInfo, CanvasToModify.Trendline);
                lstTools.Add(iTools);
                iTools.IsMouseEntered = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// where to set color mouse to entered, left
        /// </summary>
        /// <param name="iTools"></param>
        private void setEventClick(ITools iTools)
        {
            try
            {
                // Every subscription here has a matching removal in ReSetEventClick. C# adds a
                // handler again each time += runs, so calling this twice on a tool without
                // resetting makes each handler fire twice.
                iTools.MouseClickEvent += new ClassForDelegate.MouseClickEventHandler(line_MouseClickEvent);
                iTools.MouseDoubleClickEvent += new ClassForDelegate.MouseDoubleClickEventHandler(Line_MouseDoubleClickEvent);

                // The line body and both end handles share the same enter and leave handlers, so
                // hovering over any of them is handled alike.
                iTools.Trendline.MouseEnter += new MouseEventHandler(line_MouseEnter);
                iTools.Trendline.MouseLeave += new MouseEventHandler(line_MouseLeave);
                iTools.EndPoint.MouseLeave += new MouseEventHandler(line_MouseLeave);
                iTools.EndPoint.MouseEnter += new MouseEventHandler(line_MouseEnter);
                iTools.BeginPoint.MouseEnter += new MouseEventHandler(line_MouseEnter);
                iTools.BeginPoint.MouseLeave += new MouseEventHandler(line_MouseLeave);

                switch (iTools.toolType)
                {
                    // Rectangles and ellipses get hover handlers only on their middle handle;
                    // rectangle1 and rectangle3 are not wired for these types.
                    case WPFChartConstants.ToolTypes.Rectangle:
                    case WPFChartConstants.ToolTypes.Ellipse:
                        iTools.rectangleMiddle.MouseEnter += new MouseEventHandler(rectangleMiddle_MouseEnter);
                        iTools.rectangleMiddle.MouseLeave += new MouseEventHandler(rectangleMiddle_MouseLeave);
                        break;
                    case WPFChartConstants.ToolTypes.Trendline:
                    case WPFChartConstants.ToolTypes.StraightLine:
                    case WPFChartConstants.ToolTypes.Retracement:
                    case WPFChartConstants.ToolTypes.RetracementLine:
                        // A RetracementLine tool is cast to FibonacciExtension to reach its extra
                        // lines. If the object is not of that type the cast throws, the remaining
                        // handlers in this method are skipped, and the error is logged.
                        if (iTools.toolType == WPFChartConstants.ToolTypes.RetracementLine)
                        {
                            System.Windows.Shapes.Line line;
                            var itemsToCheck = ((FibonacciExtension)iTools).lstFibonacciLines;
                            for (var count = default(int); count < itemsToCheck.Count; count++)
                            {
                                line = itemsToCheck[count];
                                line.MouseEnter += new MouseEventHandler(line_MouseEnter);
                                line.MouseLeave += new MouseEventHandler(line_MouseLeave);
                            }
                        }
                        
                        // A Retracement tool is cast to the RetracementLine class, and each of its
                        // lstRetracementLines gets the same hover handlers as the main line.
                        if (iTools.toolType == WPFChartConstants.ToolTypes.Retracement)
                        {
                            System.Windows.Shapes.Line line;
                            var itemsToCheck = ((Pelralix.TradeTiger.WpfChart.Tools.RetracementLine)iTools).lstRetracementLines;
                            for (var count = default(int); count < itemsToCheck.Count; count++)
                            {
                                line = itemsToCheck[count];
                                line.MouseEnter += new MouseEventHandler(line_MouseEnter);
                                line.MouseLeave += new MouseEventHandler(line_MouseLeave);
                            }
                        }
                        // All four line-like types then get hover handlers on the three handle
                        // rectangles: rectangle1, rectangleMiddle and rectangle3.
                        iTools.rectangle1.MouseEnter += new MouseEventHandler(rectangle1_MouseEnter);
                        iTools.rectangle1.MouseLeave += new MouseEventHandler(rectangle1_MouseLeave);
                        iTools.rectangleMiddle.MouseEnter += new MouseEventHandler(rectangleMiddle_MouseEnter);
                        iTools.rectangleMiddle.MouseLeave += new MouseEventHandler(rectangleMiddle_MouseLeave);
                        iTools.rectangle3.MouseEnter += new MouseEventHandler(rectangle3_MouseEnter);
                        iTools.rectangle3.MouseLeave += new MouseEventHandler(rectangle3_MouseLeave);
                        break;

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// remove all event added to the iTools
        /// </summary>
        /// <param name="iTools"></param>
        private void ReSetEventClick(ITools iTools)
        {
            try
            {
                // Removing with -= and a new delegate works because delegates with the same target
                // and method compare equal. Each line here must mirror setEventClick, or the tool
                // keeps a handler that points back into this container.
                iTools.MouseClickEvent -= new ClassForDelegate.MouseClickEventHandler(line_MouseClickEvent);
                iTools.MouseDoubleClickEvent -= new ClassForDelegate.MouseDoubleClickEventHandler(Line_MouseDoubleClickEvent);

                iTools.Trendline.MouseEnter -= new MouseEventHandler(line_MouseEnter);
                iTools.Trendline.MouseLeave -= new MouseEventHandler(line_MouseLeave);
                iTools.EndPoint.MouseLeave -= new MouseEventHandler(line_MouseLeave);
                iTools.EndPoint.MouseEnter -= new MouseEventHandler(line_MouseEnter);
                iTools.BeginPoint.MouseEnter -= new MouseEventHandler(line_MouseEnter);
                iTools.BeginPoint.MouseLeave -= new MouseEventHandler(line_MouseLeave);

                switch (iTools.toolType)
                {
                    case WPFChartConstants.ToolTypes.Rectangle:
                    case WPFChartConstants.ToolTypes.Ellipse:
                        iTools.rectangleMiddle.MouseEnter -= new MouseEventHandler(rectangleMiddle_MouseEnter);
                        iTools.rectangleMiddle.MouseLeave -= new MouseEventHandler(rectangleMiddle_MouseLeave);
                        break;

                    case WPFChartConstants.ToolTypes.Trendline:
                    case WPFChartConstants.ToolTypes.StraightLine:
                    case WPFChartConstants.ToolTypes.Retracement:
                    case WPFChartConstants.ToolTypes.RetracementLine:
                        // The same casts as in setEventClick are used, so the per-line handlers
                        // added there are found and removed for both retracement kinds.
                        if (iTools.toolType == WPFChartConstants.ToolTypes.RetracementLine)
                        {
                            System.Windows.Shapes.Line line;
                            var itemsToCheck = ((FibonacciExtension)iTools).lstFibonacciLines;
                            for (var count = default(int); count < itemsToCheck.Count; count++)
                            {
                                line = itemsToCheck[count];
                                line.MouseEnter -= new MouseEventHandler(line_MouseEnter);
                                line.MouseLeave -= new MouseEventHandler(line_MouseLeave);
                            }
                        }

                        if (iTools.toolType == WPFChartConstants.ToolTypes.Retracement)
                        {
                            System.Windows.Shapes.Line line;
                            var itemsToCheck = ((Pelralix.TradeTiger.WpfChart.Tools.RetracementLine)iTools).lstRetracementLines;
                            for (var count = default(int); count < itemsToCheck.Count; count++)
                            {
                                line = itemsToCheck[count];
                                line.MouseEnter -= new MouseEventHandler(line_MouseEnter);
                                line.MouseLeave -= new MouseEventHandler(line_MouseLeave);
                            }
                        }
                        iTools.rectangle1.MouseEnter -= new MouseEventHandler(rectangle1_MouseEnter);
                        iTools.rectangle1.MouseLeave -= new MouseEventHandler(rectangle1_MouseLeave);
                        iTools.rectangleMiddle.MouseEnter -= new MouseEventHandler(rectangleMiddle_MouseEnter);
                        iTools.rectangleMiddle.MouseLeave -= new MouseEventHandler(rectangleMiddle_MouseLeave);
                        iTools.rectangle3.MouseEnter -= new MouseEventHandler(rectangle3_MouseEnter);
                        iTools.rectangle3.MouseLeave -= new MouseEventHandler(rectangle3_MouseLeave);
                        break;

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        #region Eraser
        private void ERASER()
        {
            try
            {
                // The method returns before doing anything while mnuCHSwitch is set, so the tool type and
                // cursor stay unchanged.
                if (mnuCHSwitch) return;

                CurrentToolType = WPFChartConstants.ToolTypes.Eraser;

                // The eraser cursor is applied only when drawing mode is off and the current
                // cursor is none of the arrow, hand, magnifier or text cursors. Otherwise the
                // cursor is left as it is, while the tool type still switches to Eraser.
                if (this.CursorType != PredefinedCursors.ArrowRight && this.CursorType != PredefinedCursors.HandyPoint &&
                      this.CursorType != PredefinedCursors.MagnifyingGlass && this.CursorType != PredefinedCursors.TextCursor && mnuDrawing == false)
                {
                    this.CursorType = PredefinedCursors.EraserCursor;
                }

                // Every tool is deselected and its red, yellow and blue calculation flags are
                // turned off, so no tool stays highlighted while erasing.
                foreach (ITools iTools in lstTools)
                {
                    iTools.IsMouseEntered = false;
                    iTools.IsSelected = false;
                    iTools.SetRedCalculation = false;
                    iTools.SetYellowCalculation = false;
                    iTools.SetBlueCalculation = false;
                }

                // In simulation mode with all the listed menu modes off, any cursor other than the
                // pointer tool's cursor or the crosshairs is reset to the default, which can
                // replace the cursor set above.
                if (mnuSimulation && mnuDrawing == false && mnuCrsrTimeDate == false && mnuQuantityTime == false && mnuKeyNumber == false && mnuLineType == false)
                {
                    if (this.CursorType != GetToolCursor(WPFChartConstants.ToolTypes.Pointer) && this.CursorType != PredefinedCursors.CrossHairs)
                        SetDefaultCursor(null, null);
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion

        #region GetAllToolsFromFile
        /// <summary>
        /// get all tools from file and process again
        /// </summary>
        /// <param name="graphKey"></param>
        public void GetAllToolsFromFile(GraphKey graphKey)
        {
            try
            {
                // The key must be built exactly as in SaveAllToolsToFile and CreateTools, or tools
                // saved under one key are not found by the others; here the parts come from the
                // graphKey argument rather than the GraphKey property.
                string key = oIntervalType + graphKey.Symbol + graphKey.DataFeedType + graphKey.GraphDataType + graphKey.m_GraphDataValue;

                // Only non-DAY data types get the time suffix; DAY data uses the bare key.
                if (graphKey.GraphDataType != Constants.GraphDataType.DAY)
                    key = key + Constants.ExchangeTime.Date.ToString("hhmmss");

                // This reads DicTools and DicSymbols as they are held in memory and does not call
                // LoadData, so it depends on an earlier load.
                if (this.objToolsCollection.DicTools.ContainsKey(key))
                    ProcessToolsCollection(this.objToolsCollection.DicTools[key]);

                if (this.objSymbolCollection.DicSymbols.ContainsKey(key))
                {
                    List<object> symbols = objSymbolCollection.DicSymbols[key];

                    // The lists are cleared only when the key exists; with no stored entry, the
                    // current symbols and texts stay.
                    lstSymbols.Clear();
                    lstTexts.Clear();
                    foreach (object obj in symbols)
                    {
                        // Entries that are not Symbols go to lstTexts through an as-cast, so an
                        // entry of any other type is added as null.
                        if (obj is Symbols)
                            lstSymbols.Add(obj as Symbols);
                        else
                            lstTexts.Add(obj as TextBlocks);
                    }
                }

                // A redraw happens when any of the three lists has items, which also covers items
                // kept from before when no key was found.
                if (lstTools.Count > 0 || lstSymbols.Count > 0 || lstTexts.Count > 0)
                {
                    RedrawTools();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion

        #region SaveAllToolsToFile
        /// <summary>
        /// save all tools to file
        /// </summary>
        public void SaveAllToolsToFile()
        {
            try
            {
                string key = oIntervalType + GraphKey.Symbol + GraphKey.DataFeedType + GraphKey.GraphDataType + GraphKey.m_GraphDataValue;
                // localKey names the store for one symbol and data feed; that store holds entries
                // for every interval and data type under their full keys.
                string localKey = GraphKey.Symbol + GraphKey.DataFeedType;
                      
                if (GraphKey.GraphDataType != Constants.GraphDataType.DAY)
                    key = key + Constants.ExchangeTime.Date.ToString("hhmmss");

                // Symbols are placed before texts in one combined list, which GetAllToolsFromFile
                // and CreateTools later split again by type.
                var lstObj = new List<Object>();
                lstObj.AddRange(lstSymbols.Cast<object>().Select(Symbol => Symbol));
                lstObj.AddRange(lstTexts.Cast<object>().Select(text => text));

                if (lstObj.Count > 0)
                {
                    // ToList stores a new list, so later changes to lstSymbols or lstTexts do not
                    // alter the saved entry until the next save, though the items themselves are
                    // shared.
                    objSymbolCollection.DicSymbols[key] = lstObj.ToList();
                    objSymbolCollection.SaveData(localKey);
                }
                else
                {
                    // With nothing to save, the key is removed from the stored file instead of an
                    // empty list being written.
                    RemoveSymbolKeyFromFile(key, localKey);
                }

                if (lstTools.Count > 0)
                {
                    // lstTools is copied the same way before saving, and an empty tool list
                    // removes the key instead.
                    objToolsCollection.DicTools[key] = lstTools.ToList();
                    objToolsCollection.SaveData(localKey);
                }
                else
                {
                    RemoveToolKeyFromFile(key, localKey);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion SaveAllToolsToFile

        #region RemoveToolKeyFromFile
        public void RemoveSymbolKeyFromFile(string toolKey, string param)
        {
            try
            {
                if (objSymbolCollection != null)
                {
                    // The dictionary is first replaced by a fresh load of the store, so the
                    // removal applies to what is saved rather than to unsaved in-memory entries.
                    objSymbolCollection.DicSymbols = objSymbolCollection.LoadData(param);
                    if (this.objSymbolCollection.DicSymbols.ContainsKey(toolKey))
                    {
                        // The in-memory symbol and text lists are cleared only when the key was
                        // present in the store.
                        lstSymbols.Clear();
                        lstTexts.Clear();
                        bool retVal = this.objSymbolCollection.DicSymbols.Remove(toolKey);
                        this.objSymbolCollection.SaveData(param);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        public void RemoveToolKeyFromFile(string toolKey, string param)
        {
            try
            {
                // As with symbols, the dictionary is replaced by a fresh load of the store named
                // by param before the key is looked up.
                this.objToolsCollection.DicTools = objToolsCollection.LoadData(param);

                if (this.objToolsCollection.DicTools.ContainsKey(toolKey))
                {
                    // The stored tools are passed to ProcessToolsCollection before lstTools is
                    // cleared and the key is removed. The store is saved only when the key was
                    // found.
                    ProcessToolsCollection(this.objToolsCollection.DicTools[toolKey]);
                    lstTools.Clear(); // clear collection
                    bool retVal = this.objToolsCollection.DicTools.Remove(toolKey);
                    this.objToolsCollection.SaveData(param);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion RemoveToolKeyFromFile

        #region Create Symbols and Tools Collection
        private void CreateTools()
        {
            try
            {
                string key = oIntervalType + GraphKey.Symbol + GraphKey.DataFeedType + GraphKey.GraphDataType + GraphKey.m_GraphDataValue;
                string localKey = GraphKey.Symbol + GraphKey.DataFeedType;
                if (GraphKey.GraphDataType != Constants.GraphDataType.DAY)
                    key = key + Constants.ExchangeTime.Date.ToString("hhmmss");

                if (this.objToolsCollection != null)
                {
                    // Unlike GetAllToolsFromFile, this reloads the store first, so any unsaved
                    // tool entries in DicTools are discarded.
                    this.objToolsCollection.DicTools = objToolsCollection.LoadData(localKey);

                    if (this.objToolsCollection.DicTools.ContainsKey(key))
                    {
                        lstTools.Clear(); // clear old collection

                        List<ITools> tools = this.objToolsCollection.DicTools[key];


                        // Each tool is placed on the canvas of its own panel, then recalculated
                        // and updated, before it joins lstTools and gets its mouse handlers. After
                        // the loop, currentCanvasInfo holds the canvas info of the last tool
                        // processed.
                        foreach (ITools iTool in tools)
                        {
                            currentCanvasInfo = PanelContainer.GetCanvasInfo(iTool.PanelIndex);
                            iTool.ToolLocation(PanelContainer.GetCanvasInfo(iTool.PanelIndex).Canvas);
                            iTool.SetAllCalculation();
                            iTool.UpdateTool();
                            lstTools.Add(iTool);
                            
                            setEventClick(iTool);
                        }
                    }
                    else
                        ProcessToolsCollection(new List<ITools>());
                }

                if (this.objSymbolCollection != null)
                {
                    this.objSymbolCollection.DicSymbols = objSymbolCollection.LoadData(localKey);

                    if (this.objSymbolCollection.DicSymbols.ContainsKey(key))
                    {
                        List<object> symbols = objSymbolCollection.DicSymbols[key];

                        lstSymbols.Clear();
                        lstTexts.Clear();
                        foreach (object obj in symbols)
                        {
                            if (obj is Symbols)
                            {
                                var symbol = obj as Symbols;
                                // A label and its mouse handlers are created only when the symbol
                                // has none, so symbols that already carry a label are not wired a
                                // second time.
                                if (symbol.Label == null)
                                {
                                    symbol.SetupSymbolLabel();
                                    symbol.Label.MouseDown += new System.Windows.Input.MouseButtonEventHandler(lblSymbol_MouseDown);
                                    symbol.Label.MouseUp += new System.Windows.Input.MouseButtonEventHandler(lblSymbol_MouseUp);
                                }
                                lstSymbols.Add(symbol);
                            }
                            else
                            {
                                var textBlock = obj as TextBlocks;
                                // Same rule for text notes: the label and its handlers are created
                                // only when Label is missing. The shared txtInsertText box is
                                // rebuilt each time this happens, so only the last one created
                                // keeps the reference.
                                if (textBlock.Label == null)
                                {
                                    textBlock.SetupTextBlockLabel();
                                    textBlock.Label.MouseDown += new System.Windows.Input.MouseButtonEventHandler(lbl_MouseDown);
                                    textBlock.Label.MouseUp += new System.Windows.Input.MouseButtonEventHandler(lbl_MouseUp);
                                    txtInsertText = new TextBox()
                                            {
                                                Text = GlobalVariable.m_Text,
                                                Width = GlobalVariable.m_txtWidth,
                                                FontSize = 12,
                                                Height = 70,

                                            };
                                    txtInsertText.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtInsertText_PreviewKeyDown);
                                }
                                lstTexts.Add(textBlock);
                            }
                        }
                    }
                    else
                    {
                        // With no stored entry, new empty lists replace the old ones instead of
                        // the old ones being cleared, so any other holder of the old lists keeps
                        // their contents.
                        lstTexts = new List<TextBlocks>();
                        lstSymbols = new List<Symbols>();
                    }
                }
            }


            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion Create Symbols and Tools Collection

        #region RetracementLine
        private void RetracementLine(ITools iTools)
        {
            try
            {
                // Rectangle tools are skipped; every other type is finished on its R2 canvas.
                if (iTools.toolType == WPFChartConstants.ToolTypes.Rectangle)
                    return;

                // dummyTool refers to the same tool object, so FinishTool changes iTools itself.
                ITools dummyTool = iTools;
                FinishTool(dummyTool, dummyTool.R2CanvasInfo,
                                                                                    CanvasToModify.R2);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion

        /// <summary>
        /// redraw the tools
        /// </summary>
        public void RedrawTools()
        {
            try
            {
                foreach (var obj in lstTools)
                {
                    // Only tools with RedrawRequest set are repainted, through the single-tool
                    // overload.
                    if (obj.RedrawRequest)
                    {
                        RedrawTools(obj);
                    }
                }
                // ProcessPointerTool runs after the loop even when no tool needed redrawing. It is
                // skipped if a redraw throws, since the exception jumps straight to the catch.
                ProcessPointerTool();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
