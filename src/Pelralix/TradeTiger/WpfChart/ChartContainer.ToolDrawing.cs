/*
 * Places chart drawing tools at the mouse position and runs the chart canvas mouse handling for
 * the crosshair, the zoom box and the tracker window. DrawTool and DrawLine turn the mouse
 * position into bar indices and prices, store those on the tool, and pass the matching pixel
 * coordinates to the tool's SetUpLines; DrawHorizontalLine and DrawVertLine handle the two
 * single-axis lines. The mouse handlers share state through oCursorType, mnuIndicator, mnuRBand,
 * rectBack, ZoomMouseDownPoint and hitTestElement. A left press starts the crosshair or the zoom
 * box, and mouse moves update them. The release either applies the zoom range to chartData and
 * reprocesses the data, or clears the crosshair. ShowLines and UpdateTracker fill the floating
 * tracker list with the price under the mouse for the hovered canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Threading;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer
    {
        /// <summary>
        /// Moves or places a tool to follow the mouse on objChart, choosing the steps by toolType;
        /// tool types not listed here pass through unchanged, and any exception goes to
        /// HandleError.
        /// </summary>
        private void DrawTool(ITools objTrendLine, cCanvasInfo objChart)
        {
            try
            {
                switch (objTrendLine.toolType)
                {
                    case WPFChartConstants.ToolTypes.HorizontalLine:
                        DrawHorizontalLine(objTrendLine as HorizontalLine);
                        break;

                    case WPFChartConstants.ToolTypes.VerticalLine:
                        DrawVertLine(objTrendLine as VerticalLine);
                        break;

                    case WPFChartConstants.ToolTypes.TrendLine:
                    case WPFChartConstants.ToolTypes.Line:
                    case WPFChartConstants.ToolTypes.RetracementLine:

                        // Retracement lines get their own list copy of the bar data on every call,
                        // so their levels see the current bars.
                        if (objTrendLine.toolType == WPFChartConstants.ToolTypes.RetracementLine)
                        {
                            ((RetracementLine) objTrendLine).lstgdi = m_dtaChartData.List_DataHolder.ToList();
                        }

                        Point p1 = new Point(objTrendLine.line.X1, objTrendLine.line.Y1);
                        Point p2 = new Point(objTrendLine.line.X2, objTrendLine.line.Y2);
                        // pmid is half the line's width and height in pixels, without sign; the
                        // line keeps this size and is recentred on the mouse.
                        Point pmid = new Point(Math.Abs(p2.X - p1.X)/2, Math.Abs(p2.Y - p1.Y)/2);
                        Point pm = new Point(Mouse.GetPosition(objChart.Meta_ChartBody).X, Mouse.GetPosition(objChart.Meta_ChartBody).Y);
                        double x1, y1, x2, y2;

                        // Each endpoint is placed half the size away from the mouse, on the same
                        // side it held before, so direction and slope are kept. Example: p1
                        // (10,80), p2 (110,20), mouse (300,100) give pmid (50,30); since p2.X >=
                        // p1.X and p1.Y >= p2.Y, the new ends are (250,130) and (350,70).
                        x1 = p2.X >= p1.X ? (pm.X - pmid.X) : (pm.X + pmid.X);
                        y1 = p1.Y >= p2.Y ? (pm.Y + pmid.Y) : (pm.Y - pmid.Y);
                        x2 = p2.X >= p1.X ? (pm.X + pmid.X) : (pm.X - pmid.X);
                        y2 = p1.Y >= p2.Y ? (pm.Y - pmid.Y) : (pm.Y + pmid.Y);

                        // The new ends are snapped to bar indices and prices and then turned back
                        // into pixels, so the drawn line sits on the bar grid and the price scale.
                        int iIndex1 = GetIndexValue(x1);
                        int iIndex2 = GetIndexValue(x2);

                        double oy1 = GetPriceValue(y1, objChart);
                        double oy2 = GetPriceValue(y2, objChart);

                        double dist1 = GetDateDistance(iIndex1);
                        double yPos1 = GetYValue(Convert.ToDecimal(oy1), objChart);
                        double dist2 = GetDateDistance(iIndex2);
                        double yPos2 = GetYValue(Convert.ToDecimal(oy2), objChart);

                        // oHalf is the half size after snapping, and diff adds up how far it
                        // differs from pmid on both axes.
                        Point oHalf = new Point(Math.Abs(dist1 - dist2)/2, Math.Abs(yPos1 - yPos2)/2);

                        double diff = Math.Abs(pmid.X - oHalf.X) + Math.Abs(pmid.Y - oHalf.Y);

                        // When snapping would change the line's size by more than 0.0001 pixels in
                        // total, the move is dropped and the tool keeps its stored indices and
                        // prices, so a drag never stretches or shrinks the line; the next mouse
                        // move tries again.
                        if (diff > 0.0001)
                        {
                            return;
                        }

                        // Indices and prices are written only after the size check, so a rejected
                        // move leaves the stored data in step with the drawn line.
                        objTrendLine.IndexX1 = iIndex1;
                        objTrendLine.IndexX2 = iIndex2;
                        objTrendLine.Price1 = oy1;
                        objTrendLine.Price2 = oy2;
                        // EnhanceLine runs for point 1 and then point 2 with the new indices,
                        // before SetUpLines draws the figure at the snapped pixel positions.
                        EnhanceLine(objTrendLine, objTrendLine.IndexX1, 1);
                        EnhanceLine(objTrendLine, objTrendLine.IndexX2, 2);
                        objTrendLine.SetUpLines(objTrendLine.ToolFigure, dist1, yPos1, dist2, yPos2);
                        break;

                    case WPFChartConstants.ToolTypes.FibonacciExtension:
                        // For a Fibonacci extension only the second point moves: the start stays
                        // at ToolLine's first end, and the x used is the raw mouse x, not snapped
                        // to a bar.
                        FibonacciExtension objFibExt = objTrendLine as FibonacciExtension;
                        double X1 = objFibExt.ToolLine.X1;
                        double Y1 = objFibExt.ToolLine.Y1;
                        double pmX = Mouse.GetPosition(objChart.Meta_ChartBody).X;
                        double Y2 = 0;
                        // When EnableYAxisDateline returns true for point 2, the stored price Y is
                        // kept and only mapped to pixels. Otherwise Y is first taken from the
                        // vertical centre of Meta_Drawing_Second when EnableYAxis is set, or from
                        // the mouse y when it is not.
                        bool YAxisConditons = EnableYAxisDateline(objFibExt, 2, objFibExt.EnableYAxis);
                        if (YAxisConditons)
                        {
                            Y2 = GetYValue(Convert.ToDecimal(objFibExt.Y), objChart);
                        }
                        else
                        {
                            if (objFibExt.EnableYAxis)
                            {
                                objFibExt.Y = GetPriceValue(Canvas.GetTop(objChart.Meta_Drawing_Second) + objChart.Meta_Drawing_Second.ActualHeight/2, objChart);
                            }
                            else
                            {
                                objFibExt.Y = GetPriceValue(Mouse.GetPosition(objChart.Meta_ChartBody).Y, objChart);
                            }
                            Y2 = GetYValue(Convert.ToDecimal(objFibExt.Y), objChart);
                        }

                        // The bar index stored in X comes from the same mouse x that is drawn.
                        objFibExt.X = GetIndexValue(pmX);
                        EnhanceLine(objFibExt, objFibExt.X, 2);
                        objFibExt.SetUpLines(objFibExt.ToolFigure, X1, Y1, pmX, Y2);
                        // The new end is also passed to the char overload of SetUpLines with 'M',
                        // after the figure itself is set up; DrawLine uses the same overload with
                        // 'L' for the third point.
                        objFibExt.SetUpLines(pmX, Y2, 'M');
                        break;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Moves the second point of a two-point tool, or the third point of a Fibonacci extension,
        /// to the mouse on objChart, while the first point stays at the tool's line start.
        /// </summary>
        private void DrawLine(ITools objFibExtension, cCanvasInfo objChart)
        {
            try
            {
                if (objFibExtension.toolType != WPFChartConstants.ToolTypes.FibonacciExtension)
                {
                    double mouseX = Mouse.GetPosition(objChart.Meta_ChartBody).X;
                    double Y = 0;

                    // The price for point 2 follows the same rule as in DrawTool: it is kept when
                    // EnableYAxisDateline allows, otherwise read from Meta_Drawing_Second's centre
                    // or from the mouse, and stored in Price2.
                    bool YAxisConditons = EnableYAxisDateline(objFibExtension, 2, objFibExtension.EnableYAxis);
                    if (YAxisConditons)
                    {
                        Y = GetYValue(Convert.ToDecimal(objFibExtension.Price2), objChart);
                    }
                    else
                    {
                        if (objFibExtension.EnableYAxis)
                        {
                            objFibExtension.Price2 = GetPriceValue(Canvas.GetTop(objChart.Meta_Drawing_Second) + objChart.Meta_Drawing_Second.ActualHeight/2, objChart);
                        }
                        else
                        {
                            objFibExtension.Price2 = GetPriceValue(Mouse.GetPosition(objChart.Meta_ChartBody).Y, objChart);
                        }
                        Y = GetYValue(Convert.ToDecimal(objFibExtension.Price2), objChart);
                    }

                    // The bar index comes from the horizontal centre of BarFigure2, not from the
                    // mouse x that is drawn below.
                    var Left = Canvas.GetLeft(objFibExtension.BarFigure2) + objFibExtension.BarFigure2.ActualWidth/2;
                    var Index = GetIndexValue(Left);
                    // An index past TicksCount ends the call with no redraw, although Price2 may
                    // already have been updated above.
                    if (Index > chartData.TicksCount)
                    {
                        return;
                    }
                    else
                    {
                        objFibExtension.IndexX2 = Index;
                    }

                    double X1 = objFibExtension.line.X1;
                    double Y1 = objFibExtension.line.Y1;

                    // EnhanceLine runs for point 2 before the line is drawn from its unchanged
                    // start to the mouse x and the chosen y.
                    EnhanceLine(objFibExtension, objFibExtension.IndexX2, 2);
                    objFibExtension.SetUpLines(objFibExtension.ToolFigure, X1, Y1, mouseX, Y);
                }

                else
                {
                    // For a Fibonacci extension the third point is dragged, with its price held in
                    // DragYValue and code 3 passed to EnableYAxisDateline and EnhanceLine; oPrice1
                    // holds the mouse x.
                    FibonacciExtension objFibExt = objFibExtension as FibonacciExtension;
                    double oPrice1 = Mouse.GetPosition(objChart.Meta_ChartBody).X;
                    double Y1 = 0;
                    bool YAxisConditons = EnableYAxisDateline(objFibExt, 3, objFibExt.EnableYAxis);
                    if (YAxisConditons)
                    {
                        Y1 = GetYValue(Convert.ToDecimal(objFibExt.DragYValue), objChart);
                    }
                    else
                    {
                        if (objFibExt.EnableYAxis)
                        {
                            objFibExt.DragYValue = GetPriceValue(Canvas.GetTop(objChart.Meta_Drawing_Second) +
                                                                 objChart.Meta_Drawing_Second.ActualHeight/2, objChart);
                        }
                        else
                        {
                            objFibExt.DragYValue = GetPriceValue(Mouse.GetPosition(objChart.Meta_ChartBody).Y, objChart);
                        }
                        Y1 = GetYValue(Convert.ToDecimal(objFibExt.DragYValue), objChart);
                    }

                    // Index2 is the bar under the mouse x, while the pixel x passed to SetUpLines
                    // is the raw mouse x.
                    objFibExt.Index2 = GetIndexValue(oPrice1);
                    EnhanceLine(objFibExt, objFibExt.Index2, 3);
                    objFibExt.SetUpLines(oPrice1, Y1, 'L');
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Places a horizontal line across the full width of the chart body at the mouse y and
        /// shows its price. It also sets CurrentChart, the field DrawVertLine reads, from the Tag
        /// of _objCurrentObjectRef.
        /// </summary>
        private void DrawHorizontalLine(HorizontalLine oHorizontalLine)
        {
            try
            {
                CurrentChart = (cCanvasInfo) _objCurrentObjectRef.Tag;
                Point startPosition = Mouse.GetPosition(CurrentChart.Meta_ChartBody);
                // Both ends take the same mouse y, so the line is level.
                oHorizontalLine.Y1 = startPosition.Y;
                Point endPosition = Mouse.GetPosition(CurrentChart.Meta_ChartBody);
                oHorizontalLine.Y2 = endPosition.Y;
                oHorizontalLine.X1 = 0;
                oHorizontalLine.X2 = CurrentChart.Meta_ChartBody.ActualWidth;
                // The price is rounded to two decimals and the label shows two decimals as well,
                // so 101.456 becomes 101.46.
                oHorizontalLine.Yvalue = Math.Round(GetPriceValue(oHorizontalLine.Y1, (cCanvasInfo) _objCurrentObjectRef.Tag), 2);
                oHorizontalLine.lblShowHLinePrice.Text = oHorizontalLine.Yvalue.ToString("F2");

                oHorizontalLine.SetHorLinePrice();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Places a vertical line at the mouse x on CurrentChart as last assigned, snaps it to a
        /// bar index and shows that bar's close price.
        /// </summary>
        private void DrawVertLine(VerticalLine objVLine)
        {
            try
            {
                Point startPosition = Mouse.GetPosition(CurrentChart.Meta_ChartBody);
                objVLine.X1 = startPosition.X;
                Point endPosition = Mouse.GetPosition(CurrentChart.Meta_ChartBody);
                objVLine.X2 = endPosition.X;
                objVLine.IndexX = GetIndexValue(objVLine.X1);
                EnhanceLine(objVLine, objVLine.IndexX, 0);
                // Xvalue keeps the pixel x rounded to a whole number, not the bar index.
                objVLine.Xvalue = Math.Round(Math.Abs(objVLine.X2));
                // The close comes from a new list copy of the bar data at IndexX; an index outside
                // that list throws, and the catch passes the error to HandleError before the label
                // is set.
                objVLine.Yvalue = m_dtaChartData.List_DataHolder.ToList()[objVLine.IndexX].Close;
                objVLine.lblShowVLinePrice.Text = objVLine.Yvalue.ToString("F2");
                objVLine.SetVertLinePrice();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Starts the crosshair or zoom interaction on a left press with the middle button up. Any
        /// other press with the middle button up clears the crosshair overlay, and a press with the
        /// middle button down changes nothing here.
        /// </summary>
        private void generalCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (e.MiddleButton != MouseButtonState.Pressed)
                    {
                        // In crosshair mode a left press draws the vertical line horizontalLine over the full
                        // canvas height and the horizontal line horizontalLineLower over the centre width, both
                        // through the mouse, then opens the tracker window.
                        if (oCursorType == WPFChartConstants.CursorTypes.CrossHair)
                        {
                            Cursor = Cursors.Cross;
                            Point curPos = Mouse.GetPosition(CrossHairCanvas);
                            horizontalLine.X1 = curPos.X;
                            horizontalLine.X2 = horizontalLine.X1;
                            horizontalLine.Y1 = 0;
                            horizontalLine.Y2 = CrossHairCanvas.ActualHeight;
                            horizontalLine.Style = ResourceFinder.CrossHairLine;

                            horizontalLineLower.X1 = 0;
                            horizontalLineLower.X2 = spCenter.ActualWidth;
                            Point curPosY = Mouse.GetPosition(CrossHairCanvas);
                            horizontalLineLower.Y1 = curPosY.Y;
                            horizontalLineLower.Y2 = horizontalLineLower.Y1;
                            horizontalLineLower.Style = ResourceFinder.CrossHairLine;

                            // The overlay is cleared before the two lines are added again, so each
                            // press leaves one pair of lines; a zoom box started by the same press
                            // is added after them.
                            CrossHairCanvas.Children.Clear();
                            CrossHairCanvas.Children.Add(horizontalLine);
                            CrossHairCanvas.Children.Add(horizontalLineLower);
                            OpenTrackerWindow();
                        }
                        // While mnuIndicator is set, a press starts the zoom box at the mouse with zero
                        // size; mouse moves then grow it.
                        if (e.LeftButton == MouseButtonState.Pressed && mnuIndicator)
                        {
                            Cursor = Cursors.Arrow;
                            LinearGradientBrush zoomBrush = new LinearGradientBrush();
                            zoomBrush.StartPoint = new Point(0, 0);
                            zoomBrush.EndPoint = new Point(0, 1);
                            zoomBrush.GradientStops.Add(new GradientStop(Colors.White, 0));
                            // The stop at offset 1.7 lies past the rectangle's bottom edge, so the
                            // fill fades from white only partway toward sky blue.
                            zoomBrush.GradientStops.Add(new GradientStop(Colors.SkyBlue, 1.7));
                            Rectangle zoomArea = new Rectangle();
                            zoomArea.Style = ResourceFinder.CrossHairLine;
                            zoomArea.Fill = zoomBrush;
                            rectBack = zoomArea;
                            var sp = CrossHairCanvas.Children.Add(rectBack);
                            var sendercanvas = sender as Canvas;
                            // ZoomMouseDownPoint is the fixed corner from which MouseMove measures
                            // the box.
                            ZoomMouseDownPoint = new Point(Mouse.GetPosition(sendercanvas).X, Mouse.GetPosition(sendercanvas).Y);
                            Canvas.SetLeft(rectBack, ZoomMouseDownPoint.X);
                            Canvas.SetTop(rectBack, ZoomMouseDownPoint.Y);

                            mnuIndicator = true;
                        }

                        // mnuRBand marks that a left press without a middle press is active; the release
                        // handlers set it back to false.
                        mnuRBand = true;
                        return;
                    }
                }
                if (e.MiddleButton != MouseButtonState.Pressed)
                {
                    CrossHairCanvas.Children.Clear();
                    mnuRBand = false;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// On every move the cursor is transformed on all canvases. Then a left drag with the
        /// middle button up moves the crosshair lines and the tracker, and a left drag while
        /// mnuIndicator is set resizes the zoom box.
        /// </summary>
        private void generalCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                foreach (KeyValuePair<string, cCanvasInfo> item in m_dctFormGlobalVar)
                    TransformCursor(item.Value);
                if (oCursorType == WPFChartConstants.CursorTypes.CrossHair)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        if (e.MiddleButton != MouseButtonState.Pressed)
                        {
                            horizontalLine.X1 = Mouse.GetPosition(CrossHairCanvas).X;
                            horizontalLine.X2 = horizontalLine.X1;
                            horizontalLine.Y1 = 0;
                            horizontalLine.Y2 = CrossHairCanvas.ActualHeight;

                            horizontalLineLower.X1 = 0;
                            horizontalLineLower.X2 = spCenter.ActualWidth;
                            horizontalLineLower.Y1 = Mouse.GetPosition(CrossHairCanvas).Y;
                            horizontalLineLower.Y2 = horizontalLineLower.Y1;

                            // The tracker is moved and made visible before ShowLines refreshes the
                            // values it lists.
                            MoveTrackerWindow();
                            crosshairFloating.Visibility = Visibility.Visible;
                            ShowLines();
                        }
                    }
                }
                if (mnuIndicator)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        var newMousePoint = new Point(Mouse.GetPosition(CrossHairCanvas).X, Mouse.GetPosition(CrossHairCanvas).Y);

                        // The size is the absolute distance from the anchor, and the top-left
                        // corner takes the smaller coordinate, so dragging in any direction works.
                        // Example: anchor (100,50) and mouse (60,80) give width 40, height 30,
                        // left 60 and top 50.
                        var width = Math.Abs(newMousePoint.X - ZoomMouseDownPoint.X);
                        var hegiht = Math.Abs(newMousePoint.Y - ZoomMouseDownPoint.Y);
                        rectBack.Width = width;
                        rectBack.Height = hegiht;
                        Canvas.SetLeft(rectBack, newMousePoint.X < ZoomMouseDownPoint.X ? newMousePoint.X : ZoomMouseDownPoint.X);
                        Canvas.SetTop(rectBack, newMousePoint.Y < ZoomMouseDownPoint.Y ? newMousePoint.Y : ZoomMouseDownPoint.Y);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Wheel input on any canvas zooms through ScrollBar.ShiftZoom, always using the body of
        /// the canvas stored under the key Upper.
        /// </summary>
        private void generalCanvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                cCanvasInfo objChart = m_dctFormGlobalVar.GetValueOrDefault("Upper");
                ScrollBar.ShiftZoom(this, objChart.Meta_ChartBody, e);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Ends the interaction started in MouseDown: it applies the zoom box when mnuIndicator is
        /// set, and otherwise clears the crosshair overlay.
        /// </summary>
        private void generalCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A right-button release only closes the context menu, hides the crosshair and
                // raises OnWPFChartMouseUpEvent if one is attached; zoom state is left untouched.
                if (e.ChangedButton == MouseButton.Right)
                {
                    CloseContextMenu();
                    CrossHairCanvas.Visibility = Visibility.Collapsed;

                    if (OnWPFChartMouseUpEvent != null)
                        OnWPFChartMouseUpEvent();
                    return;
                }
                if (mnuIndicator)
                {
                    Canvas canvas = sender as Canvas;
                    // The box edges become tick numbers by dividing by TickSpace, truncating
                    // toward zero and adding iTopRemovedEmpty.
                    int start = (int) (Canvas.GetLeft(rectBack)/TickSpace) + chartData.iTopRemovedEmpty;
                    int end = (int) ((Canvas.GetLeft(rectBack) + rectBack.ActualWidth)/TickSpace) +
                              chartData.iTopRemovedEmpty;
                    // end is capped at TicksCount, and a start at or past TicksCount falls back to
                    // iTopRemovedEmpty.
                    if (end >= chartData.TicksCount)
                    {
                        end = chartData.TicksCount;
                    }
                    if (start >= chartData.TicksCount)
                    {
                        start = chartData.iTopRemovedEmpty;
                    }

                    // A box that spans fewer than four ticks is treated as a click: it is removed
                    // and zoom mode ends with no change to the range. Example: TickSpace 10, left
                    // 35, width 28 and iTopRemovedEmpty 20 give start 23 and end 26, a span of 3,
                    // so nothing zooms.
                    if (Math.Abs(start - end) < 4)
                    {
                        canvas.Children.Remove(rectBack);
                        mnuIndicator = false;
                        mnuRBand = false;
                        return;
                    }
                    chartData.StartRecord = start;
                    chartData.EndRecord = end;
                    canvas.Children.Remove(rectBack);
                    mnuIndicator = false;
                    // The range is stored in StartRecord and EndRecord before the data is processed
                    // again, so the reprocess uses the new zoom range.
                    CallDataProcessUsingReference(false, false);
                    mnuRBand = false;
                    CrossHairCanvas.Visibility = Visibility.Collapsed;
                    return;
                }
                // Outside zoom mode the release clears the crosshair lines.
                CrossHairCanvas.Children.Clear();
                // hitTestElement is reset so the next crosshair move reloads the study values even over the
                // same canvas.
                hitTestElement = null;
                mnuRBand = false;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Finds the chart canvas under the mouse, puts the price at the mouse y for its connected
        /// study into dicCrossHairData, then refreshes the tracker. Hovering anything but a canvas
        /// or a polyline clears the values.
        /// </summary>
        private void ShowLines()
        {
            try
            {
                Point mousePosition = Mouse.GetPosition(grdCenter);
                Canvas canvasType = new Canvas();
                // The crosshair overlay is collapsed during the hit test so that the test reaches
                // the chart underneath instead of the overlay; it is shown again right after.
                CrossHairCanvas.Visibility = Visibility.Collapsed;
                IInputElement elementInMouse = grdCenter.InputHitTest(mousePosition);
                CrossHairCanvas.Visibility = Visibility.Visible;
                UIElement sender = (UIElement) elementInMouse;

                if (sender is Canvas || sender is Polyline)
                {
                    DependencyObject item = sender;
                    // Walks up the visual tree to the first element whose type name is exactly
                    // Canvas, so a polyline resolves to the canvas that holds it; classes derived
                    // from Canvas under other names are passed over.
                    while (item.GetType().Name != canvasType.GetType().Name)
                    {
                        item = VisualTreeHelper.GetParent(item);
                    }

                    // Nothing is recomputed while the mouse stays over the same canvas as in the
                    // last call, so the value refreshes only when the hovered canvas changes.
                    if (hitTestElement == item) return;

                    hitTestElement = item;

                    // Every entry that has a value goes to RemoveCrossHairValue before the new
                    // canvas's entry is added.
                    List<string> allKeys = dicCrossHairData.Where(obj => obj.Value != null).Select(obj => obj.Key).ToList();
                    allKeys.ForEach(this.RemoveCrossHairValue);
                    if (item != null)
                    {
                        var itemCanvas = (cCanvasInfo) ((Canvas) item).Tag;
                        IStudy study = DicStudies.GetValueOrDefault(itemCanvas.ConnectedIndicator);
                        ICharts charts = DicICharts.GetValueOrDefault(itemCanvas.ConnectedIndicator);
                        var chartPosition = Mouse.GetPosition(itemCanvas.Meta_ChartBody);
                        // The mouse y is inverted against the body height, divided by areaPerPoint
                        // and added to dataMin. Example: height 200, y 50, areaPerPoint 2 and
                        // dataMin 100 give 100 + 150/2 = 175.
                        double Price = charts.dataMin + (itemCanvas.Meta_ChartBody.ActualHeight - chartPosition.Y)/charts.areaPerPoint;
                        // PF_OPRateofChangeBubble and PF_OPRateofChangeSphere studies label their
                        // row with the study type name, and other studies use their unique key as
                        // the label; either way each study keeps one row, keyed by
                        // StoreStudyUniqueKey.
                        if (study.Study == Constants.StudyType.PF_OPRateofChangeBubble || study.Study == Constants.StudyType.PF_OPRateofChangeSphere)
                        {
                            dicCrossHairData[study.StoreStudyUniqueKey] = new CrossHairData()
                            {
                                Field = study.Study.ToString(),
                                Value = (Price.ToString("F2"))
                            };
                        }
                        else
                        {
                            dicCrossHairData[study.StoreStudyUniqueKey] = new CrossHairData()
                            {
                                Field = study.StoreStudyUniqueKey,
                                Value = (Price.ToString("F2"))
                            };
                        }

                        UpdateTracker();
                    }
                }
                else
                {
                    // Leaving all canvases resets hitTestElement, so entering the same canvas
                    // again recomputes its value. The entries that have values go to
                    // ClearCrossHairValue instead of being removed.
                    hitTestElement = null;
                    List<string> allKeys = dicCrossHairData.Where(obj => obj.Value != null).Select(obj => obj.Key).ToList();
                    allKeys.ForEach(this.ClearCrossHairValue);
                    UpdateTracker();
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        private void UpdateTracker()
        {
            try
            {
                // Setting the source to null first forces the list to rebuild even though the same
                // collection is assigned again. Each of the first two GridView columns is then set
                // to width 1 and then to NaN; the change makes WPF size the column to its content
                // again, which setting NaN a second time alone would not do.
                crosshairFloating.lvCrossHair.ItemsSource = null;
                crosshairFloating.lvCrossHair.ItemsSource = dicCrossHairData.Values;
                ((GridView) crosshairFloating.lvCrossHair.View).Columns[0].Width = 1;
                ((GridView) crosshairFloating.lvCrossHair.View).Columns[0].Width = Double.NaN;
                ((GridView) crosshairFloating.lvCrossHair.View).Columns[1].Width = 1;
                ((GridView) crosshairFloating.lvCrossHair.View).Columns[1].Width = Double.NaN;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        /// <summary>
        /// Switches from crosshair to trackball mode, updating the PB and QB toggles, hiding the
        /// crosshair overlay and restoring the arrow cursor; in any other mode it does nothing.
        /// </summary>
        public void SetTrackerBallMode()
        {
            try
            {
                if (oCursorType == WPFChartConstants.CursorTypes.CrossHair)
                {
                    PB.IsChecked = false;
                    QB.IsChecked = true;
                    oCursorType = WPFChartConstants.CursorTypes.Trackball;
                    CrossHairCanvas.Visibility = Visibility.Collapsed;
                    Cursor = Cursors.Arrow;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleError(GeneralEvents.Reference, MethodBase.GetCurrentMethod().Name, exception);
            }
        }
    }
}
