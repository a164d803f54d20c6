/*
 * Handles mouse moves and presses on the chart's panel canvases, each of which carries its
 * cCanvasInfo in Tag. canvas_MouseMove gives each move to one operation in a fixed priority:
 * dragging red-highlighted symbol or text labels, which may cross into another panel; then moving,
 * adding points to, resizing, point-dragging or dragging a drawing tool; and finally, when
 * mnuRBand is set and the left button is held, scrolling by the bar distance since MouseDownPoint.
 * Every canvas is refreshed afterwards. canvas_MouseDown commits a pending text box, starts text
 * insertion or places a symbol label, clears highlights and tool selections, and otherwise creates
 * a tool of CurrentToolType, which checkCreationPanel restricts to the candle chart panel. The two
 * handlers share state through the mnu flags, MouseDownPoint and isTextBlockFocused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#region USING DIRECTIVES

using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.WpfChart.Factory;

#endregion

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer : UserControl
    {

    #region MOUSE MOVE
        /// <summary>
        /// Only one tool operation runs per move: each tool loop handles the first matching tool
        /// and returns. The label dragging above the tool loops is not exclusive with them, because
        /// the tool checks are separate ifs. Returns inside the inner try still run its finally, so
        /// the canvases are refreshed on those paths too.
        /// </summary>
        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Set by mouse-down when it opens a text box. While it is set, moves return before
                // the inner try, so no refresh happens either.
                if (isTextBlockFocused)
                {
                    return;
                }

                if (mnuDecrement) return;

                Canvas myCanvas;
                myCanvas = (Canvas)sender;
                // The cast assumes the sender's Tag holds a cCanvasInfo. If it does not, the
                // InvalidCastException is caught by the outer catch.
                cCanvasInfo structCanvas = (cCanvasInfo)myCanvas.Tag;

                // This inner try exists for its finally, which redraws every panel whatever branch
                // was taken or whether it threw.
                try
                {
                    // Pending symbol placement or text insertion clears mnuRBand, so the gesture
                    // does not also scroll the chart.
                    if (mnuDrawing || mnuCrsrTimeDate)
                    {
                        mnuRBand = false;
                    }

                    if (mnuLineType)
                    {
                        mnuRBand = false;

                        // `==` on a Brush is a reference comparison, so only labels whose
                        // Foreground is the Brushes.Red instance itself follow the cursor.
                        // Mouse-down resets deselected labels to a new SolidColorBrush, which
                        // never matches.
                        foreach (Symbols objSymbol in lstSymbols)
                        {
                            if (objSymbol.Label.Foreground == Brushes.Red)
                            {
                                // The label's top-left sits 8 px left of and above the cursor. The
                                // same 8 px offset feeds GetBarIndex below, so the stored bar
                                // matches the label's left edge.
                                double symbolTop = Mouse.GetPosition(myCanvas).Y - 8;

                                // The label crosses panels. It is removed from its old panel,
                                // found in structCanvasInfo by its IndicatorKey, and added to this
                                // canvas. A top under 30 is snapped to 0, while inside the same
                                // panel only negative tops are clamped. For example, entering at
                                // Y=35 gives a top of 27, which snaps to 0. Moving within the
                                // panel at Y=5 gives -3, which clamps to 0.
                                if (objSymbol.IndicatorKey != structCanvas.Name)
                                {
                                    structCanvasInfo[objSymbol.IndicatorKey].canvas.Children.Remove(objSymbol.Label);
                                    objSymbol.IndicatorKey = structCanvas.Name;
                                    structCanvas.ChartCanvas.Children.Add(objSymbol.Label);
                                    if (symbolTop < 30)
                                    {
                                        symbolTop = 0;
                                    }
                                }
                                else
                                {
                                    if (symbolTop < 0)
                                    {
                                        symbolTop = 0;
                                    }
                                }
                                // Tag and IndicatorKey now name the panel holding the label, so
                                // the next move compares against the right panel.
                                objSymbol.Label.Tag = structCanvas.ChartCanvas;
                                objSymbol.IndicatorKey = structCanvas.Name;
                                Canvas.SetLeft(objSymbol.Label, Mouse.GetPosition(myCanvas).X - 8);
                                Canvas.SetTop(objSymbol.Label, symbolTop);
                                // The stored bar index and price come from the label's offset
                                // position, not the raw cursor. The price uses the clamped top on
                                // this panel's scale. UpdateTimeValue then receives the new bar
                                // index.
                                objSymbol.MouseXPosition = GetBarIndex(Mouse.GetPosition(myCanvas).X - 8);
                                objSymbol.MouseYPosition = (float)GetPrice(symbolTop, structCanvas);

                                this.UpdateTimeValue(objSymbol, objSymbol.MouseXPosition);
                            }
                        }
                    }
                    else if (mnuSltAll)
                    {
                        // Text notes follow the same rules as symbols but with a 10 px offset.
                        // Because this branch is an else-if, text notes do not move while
                        // mnuLineType is set. For example, entering a new panel at Y=25 gives a
                        // top of 15, which snaps to 0.
                        mnuRBand = false;
                        foreach (TextBlocks objText in lstTexts)
                        {
                            if (objText.Label.Foreground == Brushes.Red)
                            {
                                double textTop = Mouse.GetPosition(myCanvas).Y - 10;

                                if (objText.IndicatorKey != structCanvas.Name)
                                {
                                    structCanvasInfo[objText.IndicatorKey].canvas.Children.Remove(objText.Label);
                                    objText.IndicatorKey = structCanvas.Name;
                                    structCanvas.ChartCanvas.Children.Add(objText.Label);
                                    if (textTop < 30)
                                    {
                                        textTop = 0;
                                    }
                                }
                                else
                                {
                                    if (textTop < 0)
                                    {
                                        textTop = 0;
                                    }
                                }

                                objText.Label.Tag = structCanvas.ChartCanvas;
                                objText.IndicatorKey = structCanvas.Name;
                                Canvas.SetLeft(objText.Label, Mouse.GetPosition(myCanvas).X - 10);
                                Canvas.SetTop(objText.Label, textTop);
                                objText.MouseXPosition = GetBarIndex(Mouse.GetPosition(myCanvas).X - 10);
                                objText.MouseYPosition = (float)GetPrice(textTop, structCanvas);

                                this.UpdateTimeValue(objText, objText.MouseXPosition);
                            }
                        }
                    }

                    // In mnuCHSwitch mode, the first moving tool is moved only if the cursor is
                    // over that tool's own panel. Over another panel the method returns without
                    // moving it. Either way, the later tool states are not checked.
                    if (mnuCHSwitch)
                    {
                        mnuRBand = false;
                        foreach (ITools movingTool in this.lstTools.Where(IsToolMoving))
                        {
                            if (movingTool.indicatorKey != structCanvas.Name)
                            {
                                return;
                            }
                            this.MoveTool(movingTool, structCanvas);
                            return;
                        }
                    }

                    // A tool still collecting points comes before resizing, point-dragging and
                    // dragging. INDICATORVERTICALLINE tools are exempt from the panel check, so
                    // they take points from any panel; other tool types ignore moves over other
                    // panels.
                    foreach (ITools addingTool in this.lstTools.Where(IsToolAdding))
                    {
                        mnuRBand = false;
                        if (addingTool.indicatorKey != structCanvas.Name)
                        {
                            if (addingTool.toolType != WPFChartConstants.ToolTypes.INDICATORVERTICALLINE)
                            {
                                return;
                            }
                        }
                        this.AddToolPoint(addingTool, structCanvas);
                        return;
                    }

                    // Resizing only follows the cursor over the tool's own panel.
                    foreach (ITools resizingTool in this.lstTools.Where(IsToolResizing))
                    {
                        mnuRBand = false;
                        if (resizingTool.indicatorKey != structCanvas.Name)
                        {
                            return;
                        }
                        this.ResizeTool(resizingTool, structCanvas);
                        return;
                    }

                    // Point-dragging of a started tool uses DragToolPoint and has the same
                    // vertical-line exemption as adding.
                    foreach (ITools startedTool in this.lstTools.Where(IsToolStarted))
                    {
                        mnuRBand = false;
                        if (startedTool.indicatorKey != structCanvas.Name)
                        {
                            if (startedTool.toolType != WPFChartConstants.ToolTypes.INDICATORVERTICALLINE)
                            {
                                return;
                            }
                        }
                        this.DragToolPoint(startedTool, structCanvas);
                        return;
                    }

                    // Whole-tool dragging comes last among tool states and, like resizing, is
                    // limited to the tool's own panel.
                    foreach (ITools draggedTool in this.lstTools.Where(IsToolDragging))
                    {
                        mnuRBand = false;
                        if (draggedTool.indicatorKey != structCanvas.Name)
                        {
                            return;
                        }
                        this.MoveTool(draggedTool, structCanvas);
                        return;
                    }

                    // Rubber-band scrolling. For example, pressing at bar 50 and moving to bar 47
                    // gives shiftBars 3, which goes to ScrollChartForward(3). Moving to bar 53
                    // gives -3, which goes to ScrollChartBackward(-3). A zero shift takes the
                    // ScrollChartBackward branch.
                    if (mnuRBand && Mouse.LeftButton == MouseButtonState.Pressed)
                    {
                        int mouseDownIndex = GetBarIndex(MouseDownPoint.X);
                        int currentIndex = GetBarIndex(Mouse.GetPosition(ChartCanvas).X);
                        // A cursor left of the first bar can yield a negative index. It is held at
                        // 0.
                        currentIndex = currentIndex < 0 ? 0 : currentIndex;
                        int shiftBars = mouseDownIndex - currentIndex;
                        chartData.ShiftBars = shiftBars;
                        if (chartData.ShiftBars > 0)
                        {
                            this.ScrollChartForward(chartData.ShiftBars);
                        }
                        else
                        {
                            this.ScrollChartBackward(chartData.ShiftBars);
                        }
                        // Moving the anchor to the current point makes each move scroll only by
                        // the bars crossed since the previous move. Without this, every move would
                        // repeat the whole distance from the original press.
                        MouseDownPoint = new Point(Mouse.GetPosition(ChartCanvas).X, Mouse.GetPosition(ChartCanvas).Y);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are reported through GeneralEvents with the current method and are
                    // not rethrown, so the mouse event ends normally.
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionHandlerEvent(MethodInfo.GetCurrentMethod(), ex);
                }
                finally
                {
                    // Every panel is refreshed, not just this one, because a label or tool may
                    // have just left another panel.
                    foreach (KeyValuePair<string, cCanvasInfo> objCanvas in structCanvasInfo)
                    {
                        RefreshCanvas(objCanvas.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers the work before the inner try, such as the Tag cast, and
                // any failure inside the finally's refresh loop.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionHandlerEvent(MethodInfo.GetCurrentMethod(), ex);
            }
        }
    #endregion MOUSE MOVE

    #region MOUSE UP
      

        /// <summary>
        /// Returns true to block creation when panelName is not the candle chart panel. In that
        /// case it first shows a warning naming CurrentToolType and resets CurrentToolType to
        /// INDICATORSELECTCURSOR, so the next press does not try again. On the candle chart panel
        /// it returns false and changes nothing.
        /// </summary>
        private bool checkCreationPanel(string panelName)
        {
            bool returnValue = false;
            if (panelName != ParentContainer.candleChartPanelName)
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(CurrentToolType.ToString() + " In This Panel!!!", CurrentToolType.ToString(), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                CurrentToolType = WPFChartConstants.ToolTypes.INDICATORSELECTCURSOR;
                returnValue = true;
            }
            return returnValue;
        }

    #endregion MOUSE UP


    #region MOUSE DOWN
        /// <summary>
        /// Order of work on a press: take focus; commit a pending text box and stop; honour
        /// mnuDecrement; record MouseDownPoint; start text insertion or place a symbol; clear
        /// highlights; then either deselect tools or create a tool and arm mnuRBand.
        /// </summary>
        private void canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Canvas myCanvas;
                myCanvas = (Canvas)sender;

                // Focusing the canvas, and making it the focused element in this control's scope,
                // moves keyboard focus off any open text box.
                myCanvas.Focus();
                FocusManager.SetFocusedElement(this, myCanvas);
                // A press on the canvas holding txtInsertText only commits the text through
                // EnterText. A text box on a different canvas is not found by this check.
                if (myCanvas.Children.Contains(txtInsertText))
                {
                    EnterText();
                    return;
                }

                // This exit comes after focus and text commit but before MouseDownPoint is
                // overwritten, so the previous scroll anchor is kept.
                if (mnuDecrement == true) return;

                // Stored relative to the pressed canvas. It is both the placement point below and
                // the anchor that mouse-move scrolling measures from.
                MouseDownPoint = new Point(Mouse.GetPosition(myCanvas).X, Mouse.GetPosition(myCanvas).Y);
              
                cCanvasInfo structCanvas = (cCanvasInfo)myCanvas.Tag;

                // A new press ends whatever state mnuCHSwitch and mnuKeyVolume held from the previous gesture.
                if (mnuCHSwitch)
                {
                    mnuKeyVolume = mnuCHSwitch = false;
                }

                // Text insertion creates a fresh TextBox with ParentContainer's font size, colour
                // and font name, at least 70 px wide. It is placed 10 px left of and above the
                // press. For example, a press at (120, 40) puts it at (110, 30), and a press above
                // the canvas, where Y is negative, gets a top of 0.
                if (mnuCrsrTimeDate)
                {
                    this.Cursor = Cursors.Arrow;

                    TextBox newTextBox = new TextBox();
                    newTextBox.FontSize = ParentContainer.TextFontSize;
                    newTextBox.MinWidth = 70;
                    newTextBox.Foreground = new SolidColorBrush(ParentContainer.TextColor);
                    txtInsertText = newTextBox;
                    txtInsertText.FontFamily = new FontFamily(ParentContainer.TextFontName);
                    // Each new box gets its own PreviewKeyDown subscription to
                    // txtInsertText_PreviewKeyDown.
                    txtInsertText.PreviewKeyDown += new KeyEventHandler(txtInsertText_PreviewKeyDown);

                    myCanvas.Children.Add(txtInsertText);

                    Canvas.SetLeft(txtInsertText, MouseDownPoint.X - 10);
                    Canvas.SetTop(txtInsertText, (MouseDownPoint.Y < 0) ? 0 : (MouseDownPoint.Y - 10));

                    txtInsertText.Focus();
                    // mnuCrsrTimeDate is cleared, so each text insertion needs its own request.
                    // isTextBlockFocused is set so that mouse moves are ignored until EnterText
                    // runs.
                    mnuCrsrTimeDate = false;
                    isTextBlockFocused = true;
                }

                // When the event reports the button as Pressed, the whole handler returns here.
                // That skips deselection, tool creation and mnuRBand for this press.
                if (mnuDrawing)
                {
                    if (e.ButtonState == MouseButtonState.Pressed)
                    {
                        return;
                    }
                    else
                    {
                        // The symbol label shows myScripName at height 20 in ParentContainer's
                        // symbol colour. It is wired to lblSymbol_MouseDown and lblSymbol_MouseUp
                        // and placed 5 px left of the press, with its top clamped like the text
                        // box. Its bar index and price come from that same offset position.
                        TextBlock sprite = new TextBlock();
                        sprite.Text = myScripName;
                        sprite.FontFamily = (FontFamily)ExMessageBox.GetSetTextInsertTextFont(ParentContainer);
                        sprite.Height = 20;
                        sprite.Foreground = new SolidColorBrush(ParentContainer.SymbolColor);
                        sprite.MouseDown += new MouseButtonEventHandler(lblSymbol_MouseDown);
                        sprite.MouseUp += new MouseButtonEventHandler(lblSymbol_MouseUp);
                        double symbolTop = (MouseDownPoint.Y < 0) ? 0 : (MouseDownPoint.Y - 10);
                        Canvas.SetLeft(sprite, MouseDownPoint.X - 5);
                        Canvas.SetTop(sprite, symbolTop);
                        int barIndex = GetBarIndex(MouseDownPoint.X - 5);
                        double Value = GetPrice(symbolTop, structCanvas);

                        // The Symbols wrapper is keyed to this panel and added to lstSymbols,
                        // which mouse-move scans for red labels. mnuDrawing is not cleared here.
                        Symbols temp_LooperVar = new Symbols(sprite);
                        temp_LooperVar.IndicatorKey = structCanvas.Name;
                        temp_LooperVar.MouseXPosition = barIndex;
                        temp_LooperVar.MouseYPosition = (float)Value;
                        UpdateTimeValue(temp_LooperVar, barIndex);
                        lstSymbols.Add(temp_LooperVar);
                        myCanvas.Children.Add(sprite);
                    }
                }

                // When mnuKeyNumber is set, existing symbol selections survive this one click. mnuKeyNumber is then
                // cleared, so the next click deselects them.
                if (!mnuKeyNumber)
                {
                    if (lstSymbols.Count > 0)
                    {
                        // Resetting to a new SolidColorBrush of the symbol colour breaks the
                        // reference match with Brushes.Red, so mouse-move stops dragging these
                        // labels.
                        for (int i = 0; i < lstSymbols.Count; i++)
                        {
                            if (lstSymbols[i].Label.Foreground == Brushes.Red)
                            {
                                lstSymbols[i].Label.Foreground = new SolidColorBrush(ParentContainer.SymbolColor);
                            }
                        }
                    }
                }

                // Cleared whether or not it was set, so the exemption lasts for exactly one press.
                mnuKeyNumber = false;

                // The same one-click exemption applies to text notes, using mnuQuantityTime.
                if (!mnuQuantityTime)
                {
                    if (lstTexts.Count > 0)
                    {
                        for (int i = 0; i < lstTexts.Count; i++)
                        {
                            if (lstTexts[i].Label.Foreground == Brushes.Red)
                            {
                                // Text notes return to ParentContainer's text colour, which
                                // likewise ends their dragging in mouse-move.
                                lstTexts[i].Label.Foreground = new SolidColorBrush(ParentContainer.TextColor);
                            }
                        }
                    }
                }

                mnuQuantityTime = false;

                // If any tools are selected, this press only deselects them and calls ResetCommand
                // on each, then returns. No new tool is created and mnuRBand is not armed. The
                // list is materialised before IsSelected is changed.
                List<ITools> selectedTools = this.lstTools.Where(o => o.IsSelected).ToList();
                if (selectedTools.Count > 0)
                {
                    foreach (ITools selectedTool in selectedTools)
                    {
                        selectedTool.IsSelected = false;
                        selectedTool.ResetCommand();
                    }
                    return;
                }
                else if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    {
                        // Only the four tool types below create anything. Any other
                        // CurrentToolType falls through to the reset and the mnuRBand check.
                        this.Cursor = Cursors.Arrow;

                        switch (CurrentToolType)
                        {
                            // Each creation case follows the same steps. It aborts off the candle
                            // chart panel, creates the tool through CreateNewTool with a null
                            // placeholder and its ToolType, then applies colour, extend flags and
                            // cap, weight and dash from ParentContainer. It then starts the tool
                            // with MouseDownToolAction and passes it to UpdateGlobalLines.
                            case WPFChartConstants.ToolTypes.INDICATORFIBBONNACCIEXTENSION:
                                {
                                    if (checkCreationPanel(structCanvas.Name)) return;
                                    FibonacciExtension fibonacciExtensionTool = null;
                                    fibonacciExtensionTool = (FibonacciExtension)CreateNewTool(fibonacciExtensionTool, ToolType.FibonacciExtension, structCanvas);

                                    fibonacciExtensionTool.LineColor = ParentContainer.FibonacciExtensionLineColor;
                                    fibonacciExtensionTool.ExtendLeft = ParentContainer.FibonacciExtensionExtendLeft;
                                    fibonacciExtensionTool.ExtendRight = ParentContainer.FibonacciExtensionExtendRight;

                                    ITools fibonacciExtensionItools = fibonacciExtensionTool;


                                    IToolStyles fibonacciExtensionIToolstyles = fibonacciExtensionTool.ToolStyles;

                                    fibonacciExtensionIToolstyles.Cap = ParentContainer.FibonacciExtensionCapStyle;
                                    fibonacciExtensionIToolstyles.LineWeight = ParentContainer.FibonacciExtensionThickness;
                                    fibonacciExtensionIToolstyles.LineStyle = ParentContainer.FibonacciExtensionDashStyle;
                                    bool fibonacciMouseDown = fibonacciExtensionTool.MouseDownToolAction(fibonacciExtensionItools, fibonacciExtensionIToolstyles);
                                    this.UpdateGlobalLines(fibonacciExtensionTool, structCanvas);
                                    break;
                                }
                            case WPFChartConstants.ToolTypes.INDICATORFREELINE:
                                {
                                    if (checkCreationPanel(structCanvas.Name)) return;
                                    FreeLine freeLine = null;
                                    freeLine = (FreeLine)CreateNewTool(freeLine, ToolType.FreeLine, structCanvas);

                                    freeLine.LineColor = ParentContainer.FreeLineColor;
                                    freeLine.ExtendLeft = ParentContainer.FreeLineExtendLeft;
                                    freeLine.ExtendRight = ParentContainer.FreeLineExtendRight;
                                    // IsLine is set only for the free line.
                                    freeLine.IsLine = true;

                                    ITools freeLineItools = freeLine;

                                    IToolStyles freeLineIToolStyles = freeLine.ToolStyles;
                                    freeLineIToolStyles.Cap = ParentContainer.FreeLineCapStyle;
                                    freeLineIToolStyles.LineWeight = ParentContainer.FreeLineThickness;
                                    freeLineIToolStyles.LineStyle = ParentContainer.FreeLineDashStyle;
                                    bool freeLineMouseDown = freeLine.MouseDownToolAction(freeLineItools, freeLineIToolStyles);
                                    this.UpdateGlobalLines(freeLine, structCanvas);
                                    break;
                                }
                            case WPFChartConstants.ToolTypes.INDICATORRETRACEMENTLINE:
                                {
                                    if (checkCreationPanel(structCanvas.Name)) return;
                                    RetracementLine retracementTool = null;
                                    retracementTool = (RetracementLine)CreateNewTool(retracementTool, ToolType.RetracementLine, structCanvas);

                                    retracementTool.LineColor = ParentContainer.RetracementLineColor;
                                    retracementTool.ExtendLeft = ParentContainer.RetracementExtendLeft;
                                    retracementTool.ExtendRight = ParentContainer.RetracementExtendRight;
                                    // Retracement lines also take ShowLevelValues from
                                    // ParentContainer.
                                    retracementTool.ShowLevelValues = ParentContainer.RetracementShowLevelValues;
                                    ITools retracementItools = retracementTool;

                                    IToolStyles retracementIToolStyles = retracementTool.ToolStyles;

                                    retracementIToolStyles.Cap = ParentContainer.RetracementCapStyle;
                                    retracementIToolStyles.LineWeight = ParentContainer.RetracementThickness;
                                    retracementIToolStyles.LineStyle = ParentContainer.RetracementDashStyle;
                                    bool retracementMouseDown = retracementTool.MouseDownToolAction(retracementItools, retracementIToolStyles);
                                    this.UpdateGlobalLines(retracementTool, structCanvas);
                                    break;
                                }
                            case WPFChartConstants.ToolTypes.INDICATORLINE:
                                {
                                    if (checkCreationPanel(structCanvas.Name)) return;
                                    TrendLine trendTool = null;
                                    trendTool = (TrendLine)CreateNewTool(trendTool, ToolType.TrendLine, structCanvas);
                                    trendTool.LineColor = ParentContainer.TrendLineColor;
                                    trendTool.ExtendLeft = ParentContainer.TrendLineExtendLeft;
                                    trendTool.ExtendRight = ParentContainer.TrendLineExtendRight;
                                    ITools trendItools = trendTool;
                                    IToolStyles trendIToolStyles = trendTool.ToolStyles;
                                    trendIToolStyles.Cap = ParentContainer.TrendLineCapStyle;
                                    trendIToolStyles.LineWeight = ParentContainer.TrendLineThickness;
                                    trendIToolStyles.LineStyle = ParentContainer.TrendLineDashStyle;
                                    bool trendMouse = trendTool.MouseDownToolAction(trendItools, trendIToolStyles);
                                    this.UpdateGlobalLines(trendTool, structCanvas);
                                    break;
                                }
                        }
                        // Reached only when no case returned. Resetting to the select cursor means
                        // one tool-type choice creates at most one tool.
                        this.CurrentToolType = WPFChartConstants.ToolTypes.INDICATORSELECTCURSOR;
                        // Every tool is redrawn after creation, not only the new one.
                        foreach (ITools selectedTool in this.lstTools)
                        {
                            selectedTool.Refresh();
                        }

                        // mnuRBand is set only when no tool is still resizing or adding. If one is, the
                        // press belongs to that tool.
                        foreach (ITools ToolMouseDownCheck in this.lstTools)
                        {
                            if (ToolMouseDownCheck.IsResizing || ToolMouseDownCheck.IsAdding)
                            {
                                return;
                            }
                        }
                        // Armed here, so mouse-move scrolls while the left button stays down,
                        // unless a later move gives the gesture to a label or tool.
                        mnuRBand = true;
                    }
                }
                else
                {
                    // A press event arriving without the left button down clears mnuDrawing.
                    if (e.ButtonState == MouseButtonState.Pressed)
                    {
                        mnuDrawing = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionHandlerEvent(MethodInfo.GetCurrentMethod(), ex);
            }
        }
    #endregion MOUSE DOWN

    }

}
