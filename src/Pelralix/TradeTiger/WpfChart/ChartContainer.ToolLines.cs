/*
 * Places saved drawing tools (trend lines, crosses, retracements, Fibonacci extensions, vertical
 * and horizontal lines) and text and symbol labels on the chart canvases. It turns each item's
 * stored date, time and price into canvas X and Y through GetXFromDateTime and GetYFromPrice,
 * working against the main series' data items. Canvases are looked up in dicCanvasInfo by
 * indicator key, and several methods write the shared actCanvasInfo field, so it keeps pointing at
 * whichever canvas was used last. The rest is support code: cursor swaps while hovering, snapping
 * a cursor to a bar's nearest OHLC price, a chart-type factory, brush, colour and dash
 * conversions, and exchange-calendar date walks. Many methods catch every exception, report it
 * through GeneralEvents.ExceptionOccured and return a fallback value.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.WpfChart
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Globalization;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.WpfChart.Tools;
    using Grid = System.Windows.Controls.Grid;
    using Line = System.Windows.Shapes.Line;
    using MessageBox = System.Windows.MessageBox;
    using Rectangle = System.Windows.Shapes.Rectangle;
    using System.Reflection;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.WpfChart.PatternFinder;
    using Pen = System.Windows.Media.Pen;
    using Point = System.Windows.Point;
    using Pelralix.TradeTiger.WpfChart.PolyLine;
    using Pelralix.TradeTiger.WpfChart.line;
    using Pelralix.TradeTiger.WpfChart.CandleStick;
    using Pelralix.TradeTiger.WpfChart.StockBar;
    using Pelralix.TradeTiger.WpfChart.Bar;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.WpfChart.Factory;

    public partial class ChartContainer : UserControl
    {

        /// <summary>
        /// Places one tool on its canvas, recomputing pixel coordinates from the tool's stored
        /// date, time and price on every call rather than caching them. The tool's indicatorKey
        /// must already be registered in dicCanvasInfo; for an unknown key the call does nothing at
        /// all, even for vertical lines, which are then drawn on the main canvas anyway.
        /// </summary>
        private void AddSelectedTool(ITools oITools)
        {
            try
            {
                if (!dicCanvasInfo.ContainsKey(oITools.indicatorKey)) { return; }

                // Despite their names, _temp_startPrice and _temp_endPrice receive X positions
                // from GetXFromDateTime, while _temp_y1 and _temp_y2 receive Y pixel positions
                // from GetYFromPrice.
                double _temp_startPrice;
                double _temp_endPrice;
                double _temp_y1;
                double _temp_y2;

                switch (oITools.toolType)
                {
                    // These four types share one path: resolve the canvas, compute both end
                    // points, draw, then attach. AttachToCanvas is skipped when ToolCanvas is
                    // already a child of the canvas, so repeated calls do not attach the tool a
                    // second time.
                    case WPFChartConstants.ToolTypes.TrendLine:
                    case WPFChartConstants.ToolTypes.Cross:
                    case WPFChartConstants.ToolTypes.RetracementLine:
                    case WPFChartConstants.ToolTypes.FibonacciExtension:
                        if (oITools.toolType == WPFChartConstants.ToolTypes.Cross)
                        {
                            // Cross tools have their line type set from their own Gdi item before
                            // any coordinates are computed or the tool is drawn.
                            SetLineType(oITools, oITools.Gdi, 2);
                        }
                        if (oITools != null)
                        {
                            // Writes the shared actCanvasInfo field, so after this call it stays
                            // on this tool's canvas for any other code that reads it.
                            actCanvasInfo = dicCanvasInfo[oITools.indicatorKey];
                        }
                        else if (MainCanvas != null)
                        {
                            actCanvasInfo = (cCanvasInfo)MainCanvas.Tag;
                        }
                        oITools.ParentCanvas = actCanvasInfo.Canvas;
                        // X is always located in the main series' items, while Y uses the tool's
                        // own canvas scale. A tool on an indicator pane therefore follows the main
                        // time axis but that pane's price axis.
                        _temp_startPrice = GetXFromDateTime(Convert.ToString(oITools.StartDate), Convert.ToString(oITools.StartTime), chartData.MainSeries.GraphDataItems);
                        _temp_endPrice = GetXFromDateTime(Convert.ToString(oITools.EndDate), Convert.ToString(oITools.EndTime), chartData.MainSeries.GraphDataItems);
                        // Prices are narrowed to float by Convert.ToSingle before conversion, so
                        // any precision beyond float is lost in the Y position.
                        _temp_y1 = GetYFromPrice(Convert.ToSingle(oITools.StartPrice), actCanvasInfo);
                        _temp_y2 = GetYFromPrice(Convert.ToSingle(oITools.EndPrice), actCanvasInfo);
                        if (oITools.toolType == WPFChartConstants.ToolTypes.FibonacciExtension)
                        {
                            // An extension needs a third anchor. The second leg runs from the end
                            // point to the point built from thirdDate, thirdTime and thirdPrice.
                            // It is handed to DrawExtension together with the start point, before
                            // the shared DrawTool call below runs.
                            FibonacciExtension oITools1 = (FibonacciExtension)oITools;
                            oITools1.lstgdi = chartData.MainSeries.GraphDataItems;
                            // When mnuCHSwitch is set, a Fibonacci extension gets its series list assigned
                            // but is neither drawn nor attached, and the whole method returns
                            // here.
                            if (mnuCHSwitch == true) { return; }
                            double _temp_X3 = GetXFromDateTime(Convert.ToString(oITools1.thirdDate), Convert.ToString(oITools1.thirdTime), chartData.MainSeries.GraphDataItems);
                            double _temp_Y3 = GetYFromPrice(Convert.ToSingle(oITools1.thirdPrice), actCanvasInfo);
                            // This Line only carries coordinates: X1 and Y1 are the end point, and
                            // X2 and Y2 are the third point.
                            Line _temp_RezLine1 = new Line();
                            _temp_RezLine1.X1 = _temp_endPrice;
                            _temp_RezLine1.Y1 = _temp_y2;
                            _temp_RezLine1.X2 = _temp_X3;
                            _temp_RezLine1.Y2 = _temp_Y3;
                            oITools1.DrawExtension(_temp_startPrice, _temp_y1, _temp_RezLine1);
                        }
                        // Retracement lines, like Fibonacci extensions, get the main series' item
                        // list assigned before DrawTool runs.
                        if (oITools.toolType == WPFChartConstants.ToolTypes.RetracementLine)
                        {
                            ((RetracementLine)oITools).lstgdi = chartData.MainSeries.GraphDataItems;
                        }
                        oITools.DrawTool(oITools.Style, _temp_startPrice, _temp_y1, _temp_endPrice, _temp_y2);
                        if (!actCanvasInfo.Canvas.Children.Contains(oITools.ToolCanvas))
                        {
                            oITools.AttachToCanvas();
                        }
                        break;
                    // Vertical lines always go on the main canvas and are renamed to it, whatever
                    // their indicatorKey, so they share the main pane's height and scale.
                    case WPFChartConstants.ToolTypes.AddVerticalLine:

                        var vLine = (VerticalLine)oITools;

                        // The custom scale is created only on the first placement; later calls
                        // reuse the same instance.
                        if (((VerticalLine)oITools).CustomScale == null)
                        {
                            vLine.InitializeCustomScale();
                        }

                        vLine.ParentCanvas = dicCanvasInfo[LiteralsEng.MainCanvas].Canvas;
                        vLine.CanvasName = LiteralsEng.MainCanvas;
                        var vlineprice = GetXFromDateTime(Convert.ToString(vLine.startDate), Convert.ToString(vLine.startTime), chartData.MainSeries.GraphDataItems);
                        // A negative X stops the whole method before the series list, label, scale
                        // or coordinates are touched, so the line keeps whatever X1 and X2 it had
                        // before.
                        if (vlineprice < 0)
                            return;
                        vLine.lstgdi = chartData.MainSeries.GraphDataItems;
                        vLine.lblShowVLinePrice.Text = vLine.VLineValue.ToString("");
                        // The top offset is the negative of grdCenter's height plus 18; for
                        // example, a grdCenter 400 pixels tall puts the line's top at −382. The
                        // offset is applied only when it is a number.
                        double top = -(grdCenter.ActualHeight) + 18;
                        if (!double.IsNaN(top))
                            Canvas.SetTop(vLine, top);

                        // Removing before adding keeps the scale from being added to ez twice and
                        // leaves it last among ez's children.
                        ez.Children.Remove(vLine.CustomScale);


                        int Index = ez.Children.Add(vLine.CustomScale);
                        // The price label is added to the main canvas only once; later calls only
                        // refresh its text.
                        if (!vLine.ParentCanvas.Children.Contains(vLine.lblShowVLinePrice))
                            vLine.AddPriceLabel();

                        #region Set Back Manipulate value


                        // Both ends take the same X, which makes the line vertical. They are set
                        // after the label and scale work and before setText.
                        vLine.X1 = vlineprice;
                        vLine.X2 = vlineprice;
                        #endregion

                        vLine.setText();
                        break;
                    // Unlike vertical lines, horizontal lines stay on their own indicator's
                    // canvas. They span from 0 to the canvas's current ActualWidth, which is read
                    // only here, so a wider canvas needs another call to stretch the line.
                    case WPFChartConstants.ToolTypes.AddHorizontalLine:

                        if (oITools != null)
                        {
                            actCanvasInfo = dicCanvasInfo[oITools.indicatorKey];
                        }
                        else if (MainCanvas != null)
                        {
                            actCanvasInfo = (cCanvasInfo)MainCanvas.Tag;
                        }
                        var hline = (HorizontalLine)oITools;

                        hline.ParentCanvas = actCanvasInfo.Canvas;

                        // Both ends share this single Y, which makes the line horizontal at the
                        // stored price on that pane's scale.
                        var posY = GetYFromPrice(Convert.ToSingle(hline.Price), actCanvasInfo);
                        hline.Y1 = posY;
                        hline.Y2 = posY;
                        hline.X1 = 0;

                        hline.X2 = hline.ParentCanvas.ActualWidth;



                        // The label text is refreshed only when a label exists; SetLabelPosition
                        // then runs once Y1 and Y2 are set.
                        if (hline.lblShowHLinePrice != null) { hline.lblShowHLinePrice.Text = hline.Price.ToString(""); }


                        hline.SetLabelPosition();

                        hline.setText();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported and swallowed, for example a failed cast to the
                // concrete tool class. Steps already done before the throw stay in place.
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
            }
        }



        /// <summary>
        /// Re-places every text block in lstTexts and symbol in lstSymbols whose IndicatorKey is
        /// registered; items with unknown keys are skipped. Each label is added to its canvas once,
        /// then its Left and Top are recomputed from date, time and price on every call. One try
        /// wraps both loops, so an exception stops all remaining items, including every symbol.
        /// </summary>
        private void showLastTempLabel()
        {
            try
            {
                foreach (TextBlocks textBlock in lstTexts)
                {
                    if (dicCanvasInfo.ContainsKey(textBlock.IndicatorKey) == true)
                    {
                        actCanvasInfo = dicCanvasInfo[textBlock.IndicatorKey];

                        if (!(actCanvasInfo.Canvas.Children.Contains(textBlock.Label)))
                        {
                            actCanvasInfo.Canvas.Children.Add(textBlock.Label);
                        }
                        // ij is the X position used for Left, and ii is the Y position used for
                        // Top.
                        double ij = GetXFromDateTime(Convert.ToString(textBlock.Date), Convert.ToString(textBlock.Time), chartData.MainSeries.GraphDataItems);
                        double ii = GetYFromPrice(Convert.ToSingle(textBlock.Price), actCanvasInfo);
                        Canvas.SetLeft(textBlock.Label, ij);
                        Canvas.SetTop(textBlock.Label, ii);
                    }
                }
                // Each symbol also writes the shared actCanvasInfo, which ends on the last
                // registered symbol's canvas, or on the last text block's canvas if no symbol
                // matched.
                foreach (Symbols symbols in lstSymbols)
                {
                    if (dicCanvasInfo.ContainsKey(symbols.IndicatorKey) == true)
                    {
                        actCanvasInfo = dicCanvasInfo[symbols.IndicatorKey];
                        if (!(actCanvasInfo.Canvas.Children.Contains(symbols.Label)))
                        {
                            actCanvasInfo.Canvas.Children.Add(symbols.Label);
                        }
                        // _temp_setTop holds the X position and goes to Left; _temp_setHeight
                        // holds the Y position and goes to Top.
                        double _temp_setTop = GetXFromDateTime(Convert.ToString(symbols.Date), Convert.ToString(symbols.Time), chartData.MainSeries.GraphDataItems);
                        double _temp_setHeight = GetYFromPrice(Convert.ToSingle(symbols.Price), actCanvasInfo);
                        Canvas.SetTop(symbols.Label, _temp_setHeight);
                        Canvas.SetLeft(symbols.Label, _temp_setTop);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
            }
        }

        /// <summary>
        /// Acts only in Pointer mode; in any other tool mode, hovering a line leaves the cursor
        /// alone.
        /// </summary>
        private void line_MouseEnter(object sender, MouseEventArgs e)
        {
            // Saves the current cursor in myCursor before showing the line-hover cursor.
            if (CurrentToolType == WPFChartConstants.ToolTypes.Pointer)
            {
                myCursor = this.Cursor;
                this.Cursor = GetCursor(WPFChartConstants.ToolTypes.LineMouseOver);
            }
        }

        /// <summary>
        /// Acts only when CurrentToolType is LineMouseOver, and then sets the Pointer cursor rather
        /// than restoring the cursor saved in myCursor.
        /// </summary>
        private void line_MouseLeave(object sender, MouseEventArgs e)
        {
            if (CurrentToolType == WPFChartConstants.ToolTypes.LineMouseOver)
            {
                this.Cursor = GetCursor(WPFChartConstants.ToolTypes.Pointer);
            }
        }


        /// <summary>
        /// Runs clx on each tool in lstTools in list order. clx must not add to or remove from
        /// lstTools, because List.ForEach throws when the list changes during the walk.
        /// </summary>
        private void SetAsLatestObject(ITools oITools)
        {
            // This does not copy the list. Every tool in lstTools goes through the cached jb
            // action, which wraps clx and is created on first use only.
            List<ITools> ctrlLinesList = lstTools;
            if (jb == null)
            {
                jb = new Action<ITools>(clx);
            }
            ctrlLinesList.ForEach(jb);
        }

        /// <summary>
        /// Resets ChartBackground to a copy of the brush built from ChartSettings.BackColor, then
        /// opens the FormatLine dialog for this tool modally. The call blocks until the dialog
        /// closes.
        /// </summary>
        public void Line_MouseDoubleClickEvent(ITools oITools)
        {
            ChartBackground = GetBrushFromColor(ChartSettings.BackColor).Clone();
            ChartContainer container = this;
            FormatLine fLine = new FormatLine(oITools, container);
            // mnuEqual is set before ShowDialog, so it is already true while the modal format dialog is
            // open.
            mnuEqual = true;
            Nullable<bool> ret = fLine.ShowDialog();
        }

        /// <summary>
        /// Despite its name, this returns the Y pixel of the chosen open, high, low or close of gdi
        /// on the main canvas (read from MainCanvas.Tag), not a price. Any other label returns 0.
        /// </summary>
        public double GetUserPrice(string priceAt, GraphDataItem gdi)
        {
            double userPrice = 0;
            switch (priceAt)
            {
                case LiteralsEng.lbl_OHLC_O:
                    userPrice = GetYFromPrice(gdi.OpenPrice, (cCanvasInfo)MainCanvas.Tag);
                    break;
                case LiteralsEng.lbl_OHLC_H:
                    userPrice = GetYFromPrice(gdi.High, (cCanvasInfo)MainCanvas.Tag);
                    break;
                case LiteralsEng.lbl_OHLC_L:
                    userPrice = GetYFromPrice(gdi.Low, (cCanvasInfo)MainCanvas.Tag);
                    break;
                case LiteralsEng.lbl_OHLC_C:
                    userPrice = GetYFromPrice(gdi.Close, (cCanvasInfo)MainCanvas.Tag);
                    break;
            }
            return userPrice;
        }

        /// <summary>
        /// The resize cursor is shown only when the current cursor is Arrow, so a cursor set by an
        /// active drawing tool is left untouched.
        /// </summary>
        private void rectangle1_MouseEnter(object sender, MouseEventArgs e)
        {

            if (this.Cursor == Cursors.Arrow)
            {
                this.Cursor = GetCursor(WPFChartConstants.ToolTypes.ResizeLineUpDown);
            }
        }

        /// <summary>
        /// Leaving always resets to Arrow, even when entering did not change the cursor.
        /// </summary>
        private void rectangle1_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Same rule as rectangle1: the resize cursor appears only over an Arrow cursor.
        /// </summary>
        private void rectangleMiddle_MouseEnter(object sender, MouseEventArgs e)
        {

            if (this.Cursor == Cursors.Arrow)
            {
                this.Cursor = GetCursor(WPFChartConstants.ToolTypes.ResizeLineUpDown);
            }
        }

        /// <summary>
        /// Unconditionally back to Arrow, matching the other rectangles.
        /// </summary>
        private void rectangleMiddle_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Same Arrow-only rule as the other two rectangles.
        /// </summary>
        private void rectangle3_MouseEnter(object sender, MouseEventArgs e)
        {

            if (this.Cursor == Cursors.Arrow)
            {
                this.Cursor = GetCursor(WPFChartConstants.ToolTypes.ResizeLineUpDown);
            }

        }

        /// <summary>
        /// Unconditionally back to Arrow.
        /// </summary>
        private void rectangle3_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Returns { priceData, float Y, double price }, and callers must unbox with exactly these
        /// types. With snapping, it picks whichever of the bar's open, high, low and close has a Y
        /// closest to CursorPosY. Comparisons are strict, so a tie keeps the earlier candidate. For
        /// example, with CursorPosY 105 and Ys open 120, high 100, low 150, close 110, the
        /// distances are 15, 5, 45 and 5, and High is kept. Without snapping, the result is always
        /// Close.
        /// </summary>
        public object[] GetYFromNearestPrice(cCanvasInfo cc, int index, double CursorPosY, bool isSnapToPrice)
        {
            try
            {
                float tempY = 0;
                priceData _temp_priceAt;
                double userPrice = 0;

                // The bar always comes from the main series, even when cc is an indicator pane, so
                // main-series prices are placed on cc's scale.
                GraphDataItem gdi = chartData.MainSeries.GraphDataItems[index];

                float uOpen = gdi.OpenPrice;
                float uHigh = gdi.High;
                float uLow = gdi.Low;
                float uclose = gdi.Close;

                if (isSnapToPrice)
                {
                    // Distances are measured in float pixels, with CursorPosY narrowed to float
                    // first.
                    float Diff = Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uOpen, cc));
                    tempY = GetYFromPrice(uOpen, cc);
                    _temp_priceAt = priceData.Open;
                    userPrice = uOpen;
                    if (Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uHigh, cc)) < Diff)
                    {
                        Diff = Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uHigh, cc));
                        tempY = GetYFromPrice(uHigh, cc);
                        _temp_priceAt = priceData.High;
                        userPrice = uHigh;
                    }
                    if (Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uLow, cc)) < Diff)
                    {
                        Diff = Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uLow, cc));
                        tempY = GetYFromPrice(uLow, cc);
                        _temp_priceAt = priceData.Low;
                        userPrice = uLow;
                    }
                    if (Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uclose, cc)) < Diff)
                    {
                        Diff = Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uclose, cc));
                        tempY = GetYFromPrice(uclose, cc);
                        _temp_priceAt = priceData.Close;
                        userPrice = uclose;
                    }

                    if (Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uOpen, cc)) < Diff)
                    {
                        Diff = Math.Abs(Convert.ToSingle(CursorPosY) - GetYFromPrice(uOpen, cc));
                        tempY = GetYFromPrice(uOpen, cc);
                        _temp_priceAt = priceData.Open;
                        userPrice = uOpen;
                    }

                }
                else
                {
                    tempY = GetYFromPrice(uclose, cc);
                    _temp_priceAt = priceData.Close;
                    userPrice = uclose;
                }
                object[] objarr = { _temp_priceAt, tempY, userPrice };
                return objarr;
            }
            catch (Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
                // On any failure, for example an index outside the series, the fallback is Close
                // with the zeros boxed as float and double, matching the normal result types.
                object[] defaultResult = { priceData.Close, 0f, 0d };
                return defaultResult;
            }
        }


        #region SETTINGS

        /// <summary>
        /// Builds the chart object for chartType, stores it in that type's field (replacing any
        /// earlier one) and returns it. An unlisted type or an exception returns null. Only area
        /// and Bar receive _isAttachwithSymbol. Bar also gets the main canvas BarWidth truncated to
        /// int, so 7.8 becomes 7.
        /// </summary>
        private ICharts SetChartType(IStudy oIStudy, WPFChartConstants.ChartTypes chartType, Brush _PriceUpColor, Brush _PriceDownColor, Brush _PriceNoChangeColor, bool _IsVisible, bool _isAttachwithSymbol)
        {
            try
            {
                WPFChartConstants.ChartTypes _temp_chartType = chartType;
                switch (_temp_chartType)
                {
                    case WPFChartConstants.ChartTypes.area:
                        oCAreaChart = new cPolyLine(oIStudy, _PriceUpColor, _PriceDownColor, _PriceNoChangeColor,_IsVisible,_isAttachwithSymbol);
                        return oCAreaChart;
                    case WPFChartConstants.ChartTypes.line:
                        oCLineChart = new cLine(oIStudy, _PriceUpColor, _PriceDownColor, _PriceNoChangeColor, _IsVisible);
                        return oCLineChart;
                    case WPFChartConstants.ChartTypes.stockBar:
                        oCStockBarChart = new cStockBar(oIStudy, _PriceUpColor, _PriceDownColor, _PriceNoChangeColor, _IsVisible);
                        return oCStockBarChart;
                    case WPFChartConstants.ChartTypes.Bar:
                        oCBarChart = new cBar(oIStudy, _PriceUpColor, _PriceDownColor, _PriceNoChangeColor, _IsVisible, _isAttachwithSymbol, (int)dicCanvasInfo[LiteralsEng.MainCanvas].BarWidth);
                        return oCBarChart;
                    case WPFChartConstants.ChartTypes.candlestick:
                        oCCandleChart = new cCandleStick(oIStudy, _PriceUpColor, _PriceDownColor, _PriceNoChangeColor, _IsVisible);
                        return oCCandleChart;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
            }
            return null;
        }

        /// <summary>
        /// Copies all four ARGB channels, alpha included, into a new SolidColorBrush on every call.
        /// </summary>
        private static Brush GetBrushFromColor(System.Drawing.Color color)
        {
            Color mediaColor = Color.FromArgb(
                color.A,
                color.R,
                color.G,
                color.B
                );
            return new SolidColorBrush(mediaColor);
        }


        /// <summary>
        /// First gives all four OHLC boxes ForeColor text on cnvsTop's background. Then the box
        /// matching baseLegend gets UpColor text on a DownColor background. An unknown legend
        /// leaves all four in the plain style, so calling again with another legend moves the
        /// highlight.
        /// </summary>
        private void ChangeColor(string baseLegend)
        {
            try
            {

                Brush uColor = GetBrushFromColor(ChartSettings.UpColor);
                Brush dColor = GetBrushFromColor(ChartSettings.DownColor);
                txtBOpen.Foreground = txtBLow.Foreground = txtBHigh.Foreground = txtBClose.Foreground = GetBrushFromColor(ChartSettings.ForeColor);
                txtBOpen.Background = cnvsTop.Background;
                txtBHigh.Background = txtBOpen.Background;
                txtBLow.Background = txtBOpen.Background;
                txtBClose.Background = txtBOpen.Background;

                switch (baseLegend)
                {
                    case LiteralsEng.lbl_OHLC_C:
                        txtBClose.Foreground = uColor;
                        txtBClose.Background = dColor;
                        break;
                    case LiteralsEng.lbl_OHLC_H:
                        txtBHigh.Foreground = uColor;
                        txtBHigh.Background = dColor;
                        break;
                    case LiteralsEng.lbl_OHLC_L:
                        txtBLow.Foreground = uColor;
                        txtBLow.Background = dColor;
                        break;
                    case LiteralsEng.lbl_OHLC_O:
                        txtBOpen.Foreground = uColor;
                        txtBOpen.Background = dColor;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
            }
        }


        /// <summary>
        /// Matches the style by its enum name, not its value. The dotted style and any unmatched
        /// name return null, as does a failure.
        /// </summary>
        private static DoubleCollection ConvertDashStyle(WPFChartConstants.lineStyle dashStyle)
        {
            try
            {
                switch (dashStyle.ToString())
                {
                    case LiteralsEng.DASHED:
                        return new DoubleCollection(new double[] {
                            1.0,
                            1.0,
                            3
                             });
                    case LiteralsEng.BIG_DASHED:
                        return new DoubleCollection(new double[] {
                            7.0,
                            1,
                            1
                             });
                    case LiteralsEng.rhombus:
                        return new DoubleCollection(new double[] {
                            1.0,
                            0.0,
                            0
                             });
                    case LiteralsEng.circle:
                        return new DoubleCollection(new double[] {
                            3.0,
                            0.0,
                            0
                             });
                    case LiteralsEng.TRIP_DOTTED:
                        return new DoubleCollection(new double[] {
                            5.0,
                            1.0,
                            5
                             });
                    case LiteralsEng.dotted:
                        return null;
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
            }

            return null;
        }

        /// <summary>
        /// Returns the given brush itself, unchanged; no gradient is built, and null comes back as
        /// null.
        /// </summary>
        public static Brush GetLinearGradientColor(Brush color)
        {
            try
            {

                return (Brush)color;
            }
            catch (Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
            }

            return (Brush)color;
        }

        /// <summary>
        /// Works only for SolidColorBrush. Any other brush fails the cast and yields
        /// default(System.Drawing.Color). Alpha is dropped, because only R, G and B are passed on.
        /// </summary>
        private static System.Drawing.Color GetColorFromBrush(Brush brush)
        {
            try
            {
                SolidColorBrush solidBrush = (SolidColorBrush)brush;
                return ExtractData.GetSDcolorfromSwmColor(solidBrush.Color.R, solidBrush.Color.G, solidBrush.Color.B);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
                return default(System.Drawing.Color);
            }
        }

        #endregion



        #region helper methods

        /// <summary>
        /// currDate is an int in Constants.DATE_FORMAT, and exchCode must be an ExCode name, or
        /// Enum.Parse throws and default(DateTime) is returned. While the date is in that
        /// exchange's holiday list, it steps back one day. If the given day and the day before are
        /// both listed, the result is two days earlier. An exchange with no list gets the date back
        /// unchanged.
        /// </summary>
        public static DateTime GetLastWorkingDate(string exchCode, int currDate)
        {
            try
            {
                Constants.ExCode ecode =(Constants.ExCode)Enum.Parse(typeof(Constants.ExCode),exchCode);
                DateTime workingDate = DateTime.ParseExact(currDate.ToString(), Constants.DATE_FORMAT, CultureInfo.InvariantCulture);
                if (MarketData.HolidayMaster.ContainsKey(ecode) == true)
                {
                    List<int> holidays = MarketData.HolidayMaster[ecode];
                    while (holidays.Contains(currDate))
                    {
                        DateTime previousDay = workingDate.AddDays(-1.0);
                        // currDate is rebuilt in the same int form each step, because the holiday
                        // list is searched with ints.
                        currDate = Convert.ToInt32(previousDay.ToString(Constants.DATE_FORMAT));
                        workingDate = DateTime.ParseExact(currDate.ToString(), Constants.DATE_FORMAT, CultureInfo.InvariantCulture);
                    }
                    return workingDate;
                }
                else { return workingDate; }
            }
            catch (Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
                return default(DateTime);
            }
        }

        /// <summary>
        /// Starts from the day before Constants.ExchangeTime and passes it through
        /// GetNthWorkingDay. It then steps one day back from the result and calls GetNthWorkingDay
        /// again, noofDayPrev−1 more times. A noofDayPrev of 3 makes three calls, while 1, 0 or a
        /// negative value makes only the first. The date comes back as a DATE_FORMAT number, or 0
        /// on failure.
        /// </summary>
        public static long GetNthPrevDate(string ExchangeName, int noofDayPrev)
        {
            try
            {
                int i = 1;

                DateTime previousDay = Constants.ExchangeTime.AddDays(-1);
                DateTime nthPrevDate = GetNthWorkingDay(ExchangeName, Convert.ToInt32(previousDay.ToString(Constants.DATE_FORMAT)));
                for (; i < noofDayPrev; i++)
                {
                    DateTime dayBefore = nthPrevDate.AddDays(-1);
                    nthPrevDate = GetNthWorkingDay(ExchangeName, Convert.ToInt32(dayBefore.ToString(Constants.DATE_FORMAT)));
                }

                DateTime retDate = nthPrevDate;
                return Convert.ToInt64(retDate.ToString(Constants.DATE_FORMAT));
            }
            catch (Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
                return 0;
            }
        }

        /// <summary>
        /// Same walk as GetNthPrevDate but returns the DateTime. On failure it returns the last
        /// date reached, or default(DateTime) if the first step already failed.
        /// </summary>
        public static DateTime GetNthPrevDateWithDateFormat(string ExchangeName, int noofDayPrev)
        {
            DateTime nthPrevDate = new DateTime();
            try
            {
                int i = 1;

                DateTime previousDay = Constants.ExchangeTime.AddDays(-1);
                nthPrevDate = GetNthWorkingDay(ExchangeName, Convert.ToInt32(previousDay.ToString(Constants.DATE_FORMAT)));

                for (; i < noofDayPrev; i++)
                {
                    DateTime dayBefore = nthPrevDate.AddDays(-1);
                    nthPrevDate = GetNthWorkingDay(ExchangeName, Convert.ToInt32(dayBefore.ToString(Constants.DATE_FORMAT)));
                }

                return nthPrevDate;
            }
            catch (Exception ex)
            {
                GeneralEvents.ExceptionOccured(GeneralEvents.Reference, MethodInfo.GetCurrentMethod().DeclaringType, ex);
                return nthPrevDate;
            }
        }

        #endregion helper methods
    }
}
