/*
 * Handles mouse release, leave and wheel events on the chart canvases, and keeps each canvas's
 * crosshair tracker marker over the bar under the mouse. A release re-anchors drawing tools that
 * are in Normal or Selection mode, then refreshes the chart and replots all tools. The wheel zooms
 * one step per event. PlotCrossHair turns the mouse X into a bar index and, by study type, works
 * out the tracker's pixel Y from the close price, the volume or each plot's value, writing
 * formatted readouts into the crosshair and data-window dictionaries along the way. RevaluateTool
 * and ResumeTool rewrite a tool's second or first anchor from the mouse or tracker position and
 * hand both anchors' pixel positions to the tool's PlotFinish. The mnuRBand flag is shared state:
 * release and leave clear it, and PlotCrossHair reads it to decide whether to write
 * permanent-cursor Y readouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.WpfChart.Bar;
using Pelralix.TradeTiger.WpfChart.CandleStick;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.line;
using Pelralix.TradeTiger.WpfChart.PolyLine;
using Pelralix.TradeTiger.WpfChart.StockBar;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer
    {
        #region "DS events"

        /// <summary>
        /// Does nothing while mnuDecrement is set. The sender must be a Canvas whose Tag is a
        /// cCanvasInfo, or the cast throws and is logged. The steps run in a fixed order: re-anchor
        /// tools, RefreshChart, clear mnuRBand, raise the callback, then RePlotAllTool, so tools
        /// are drawn after the chart refresh.
        /// </summary>
        private void canvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (mnuDecrement) return;
                Canvas currentObj = (Canvas)sender;
                cCanvasInfo canvasinfo = (cCanvasInfo)currentObj.Tag;
                List<ITools> collection = UIHelper.GetScalingToolsCollection(this);
                // Only tools in Normal or Selection mode are re-anchored on release. Tools in any
                // other mode keep their current anchor values.
                IEnumerable<ITools> tools = collection.Where(x => x.CurrentMode == WPFChartConstants.ToolModeType.Normal || x.CurrentMode == WPFChartConstants.ToolModeType.Selection);
                foreach (var tool in tools)
                {
                    // With mnuKeyVolume set, every Normal or Selection tool is treated as a
                    // FibonacciExtension. Any other tool type gives a null fibtool, and the
                    // resulting exception is logged. Both the zero/one points and the extended
                    // point are taken from the same end point.
                    if (mnuKeyVolume)
                    {
                        // mnuCHSwitch is set on every pass of this branch and is not reset
                        // anywhere in this method, so it stays true after the release.
                        mnuCHSwitch = true;
                        FibonacciExtension fibtool = tool as FibonacciExtension;
                        double xzero = tool.EndPoint.X;
                        double yone = tool.EndPoint.Y;
                        // The zero/one pair is stored and finished with 'M' before the extended
                        // pair is stored and finished with 'L'. Because both pairs come from
                        // EndPoint, they start with equal values.
                        fibtool.ZeroXValue = UIHelper.FindBarByXValue(this, xzero);
                        fibtool.OneYValue = UIHelper.GetListValueByY(this, yone, canvasinfo);
                        ResumeTool(tool, fibtool.ZeroXValue, 2);
                        fibtool.ResumeFinishExtension(xzero, yone, 'M');
                        fibtool.ExtendedXValue = UIHelper.FindBarByXValue(this, xzero);
                        fibtool.ExtendedMovedValue = UIHelper.GetListValueByY(this, yone, canvasinfo);
                        ResumeTool(tool, fibtool.ExtendedXValue, 3);
                        fibtool.ResumeFinishExtension(xzero, yone, 'L');
                    }
                    else
                    {
                        RevalueTool(tool);
                    }
                }
                // The chart is redrawn once, after every tool has been updated, not once per tool.
                RefreshChart();

                // Clearing mnuRBand stops PlotCrossHair from writing mouse-derived Y values into
                // dicCrossHairData under the PERMANENT cursor until the flag is set again.
                mnuRBand = false;
                if (OnWPFChartMouseUpEvent != null)
                {
                    // The callback OnWPFChartMouseUpEvent runs only on a right-button release.
                    if (e.ChangedButton == MouseButton.Right)
                    {
                        OnWPFChartMouseUpEvent();
                    }
                }
                // Tools are replotted last, so they appear over the refreshed chart.
                UIHelper.RePlotAllTool(this);

            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. A failure on one tool skips the remaining
                // tools, the refresh, the callback and the replot for this release.
                GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Leaving the canvas ends the permanent-cursor readout in the same way a button
                // release does.
                mnuRBand = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void canvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // A negative Delta (wheel turned toward the user) zooms out, and any other value,
                // zero included, zooms in. Each event zooms one step whatever the size of Delta.
                if (e.Delta < 0)
                {
                    ZoomOut(null, null);
                }
                else
                {
                    ZoomIn(null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        #region "DS Functions"

        /// <summary>
        /// Moves s.Tracker and updates readouts for the bar under the mouse. It returns early when
        /// the connected indicator has no entry in DicICharts or the bar index is out of range. A
        /// missing DicStudies entry throws and is logged. Each study case has its own try block, so
        /// a failure inside a case is logged there and the tracker keeps any position already set.
        /// </summary>
        private void PlotCrossHair(cCanvasInfo s)
        {
            try
            {
                Canvas currentObj = s.ChartCanvas;
                // The PERMANENT cursor hides the tracker, but the code below still positions it
                // and fills the readouts.
                if (oCursorType == WPFChartConstants.CursorTypes.PERMANENT)
                {
                    s.Tracker.Visibility = Visibility.Hidden;
                }
                else
                {
                    s.Tracker.Visibility = Visibility.Visible;
                }

                if (!DicICharts.ContainsKey(s.ConnectedIndicator)) return;
                // dataMin and areaPerPoint map values to pixels as height - (value - dataMin) *
                // areaPerPoint. The reverse mapping, dataMin + (height - mouseY) / areaPerPoint,
                // turns a mouse Y back into a value.
                double Barsize = DicICharts[s.ConnectedIndicator].dataMin;
                double Yratio = DicICharts[s.ConnectedIndicator].areaPerPoint;
                Point pnt = Mouse.GetPosition(currentObj);
                Point Data_Y1 = default(Point);

                int index = UIHelper.FindBarByXValue(this, pnt.X);

                // trackerBallIndex is stored before the bounds check, so it can hold a negative or
                // past-the-end index when the method returns on the next line.
                trackerBallIndex = index;
                GraphDataItem r = null;
                ResultData rd = null;
                // An index outside DataHolder leaves the tracker where it was. Visibility has
                // already been updated at this point.
                if (index >= UIHelper.GetChartDataHolder(this).Data.DataHolder.Count || index < 0) return;
                Constants.StudyType type = DicStudies[s.ConnectedIndicator].Study;
                IStudy curStudy = DicStudies[s.ConnectedIndicator];
                r = UIHelper.GetChartDataHolder(this).Data.DataHolder[index];
                // CandleStick positions the tracker from the canvas price range and the close.
                // Volume uses the bar quantity. The long list of study types uses each plot's
                // values. Any other type gets only the visibility change and trackerBallIndex.
                switch (type)
                {
                    case Constants.StudyType.CandleStick:
                        try
                        {
                            // The lambda only ever sets snapToData. It is true when at least one
                            // scaling tool is in Selection mode.
                            Action<ITools> ColorAssigner = null;
                            bool snapToData = false;

                            SetDataWindowData(r);
                            float _close = mnuDataType ? (float)Math.Log10(r.Close) : r.Close;
                            double _min = mnuDataType ? Math.Log10(s.CanvasLeftWidthStartPos) : s.CanvasLeftWidthStartPos;
                            double _max = mnuDataType ? Math.Log10(s.CanvasLeftEndPos) : s.CanvasLeftEndPos;
                            // If the start and end positions are equal, _v is zero and _g is
                            // infinite. Log10 of a non-positive value gives NaN or negative
                            // infinity. Either case can produce a NaN or infinite Y, which the
                            // checks before Canvas.SetTop filter out.
                            double _v = Convert.ToDouble(_max - _min);
                            double _g = Convert.ToDouble(s.ChartCanvas.ActualHeight) / _v;
                            // Pixel Y is measured from the top of the canvas, so the close's
                            // offset above the minimum is subtracted from the height. Example: min
                            // 100, max 200, height 400 gives 4 px per unit, and close 150 lands at
                            // 400 - 50*4 = 200. When mnuDataType is set, close, min and max are all taken
                            // as Log10 first, so the scale is logarithmic.
                            Data_Y1 = new Point(pnt.X, currentObj.ActualHeight - (_close - _min) * _g);

                            // The data window is only filled while a floating data window exists.
                            if (dataWindowFloating != null)
                            {
                                GetData(ref dicDataWindow, r);
                                UIHelper.SetData1(dataWindowFloating.CurrentCrossHairData);
                            }

                            if (oCursorType == WPFChartConstants.CursorTypes.PERMANENT && mnuRBand)
                            {
                                // Example: dataMin 0, areaPerPoint 2, canvas height 300 and mouse
                                // Y 100 give 0 + (300 - 100) / 2 = 100.00 as the readout.
                                double ypos = Barsize + ((s.ChartCanvas.ActualHeight - pnt.Y) / Yratio);
                                if (dicCrossHairData.ContainsKey(curStudy.InstanceId))
                                    dicCrossHairData[curStudy.InstanceId].Value = ypos.ToString("0.00");
                                GetData(ref dicCrossHairData, r);
                            }

                            double yso = 0;
                            snapToData = false;
                            string strVal = string.Empty;
                            if (oChartType == WPFChartConstants.ChartTypes.LINE || oChartType == WPFChartConstants.ChartTypes.CANDLESTICK)
                            {
                                // Element 0 of the result is used as the X label text and element
                                // 1 as a pixel Y. The call is made even when snapping turns out to
                                // be off.
                                object[] used_data = UIHelper.CrosshairYvalueSpecial(this, s, index, pnt.Y, true);
                                // Snapping is always on for the cursor, line and timing-line
                                // tools. For other tools it depends on a scaling tool being in
                                // Selection mode.
                                if (CurrentToolType == WPFChartConstants.ToolTypes.CURSOR || CurrentToolType == WPFChartConstants.ToolTypes.LINE || CurrentToolType == WPFChartConstants.ToolTypes.TIMINGLINE)
                                {
                                    snapToData = true;
                                }
                                else if (UIHelper.GetScalingToolsCollection(this).Count > 0)
                                {
                                    List<ITools> collection = UIHelper.GetScalingToolsCollection(this);
                                    if (ColorAssigner == null)
                                    {
                                        ColorAssigner = tool =>
                                        {
                                            if (tool.CurrentMode == WPFChartConstants.ToolModeType.Selection)
                                            {
                                                snapToData = true;
                                            }
                                        };
                                    }
                                    collection.ForEach(ColorAssigner);
                                }
                                if (snapToData)
                                {
                                    // Subtracting 2.5 moves the tracker's top-left corner so that
                                    // a 5-pixel marker is centred on the snapped point. The same
                                    // offset is used for every Top and Left set in this method.
                                    yso = Convert.ToDouble(used_data[1]) - 2.5;
                                    strVal = Convert.ToString(used_data[0]);
                                }
                                else
                                {
                                    // Without snapping, the tracker follows the bar's close price
                                    // rather than the mouse Y, and the X label stays empty.
                                    yso = Data_Y1.Y - 2.5;
                                }
                            }
                            else
                            {
                                yso = Data_Y1.Y - 2.5;
                            }
                            // When mnuIndicator is set, the X label is always cleared, even if snapping
                            // supplied a value.
                            if (mnuIndicator)
                            {
                                strVal = string.Empty;
                            }
                            SetXValue(strVal);
                            // A NaN or infinite Y leaves the tracker's previous Top unchanged,
                            // while Left is still updated to the mouse X.
                            if (!double.IsNaN(yso))
                            {
                                if (!double.IsInfinity(yso))
                                {
                                    Canvas.SetTop(s.Tracker, yso);
                                }
                            }

                            Canvas.SetLeft(s.Tracker, Data_Y1.X - 2.5);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                        }

                        break;
                    case Constants.StudyType.Volume:
                        try
                        {
                            // The Volume case places the tracker at the bar's quantity, using the
                            // same dataMin/areaPerPoint mapping.
                            Data_Y1 = new Point(pnt.X, currentObj.ActualHeight - (r.Quantity - Barsize) * Yratio);

                            // Unlike the candlestick case, this readout is written under every
                            // cursor type, whether or not mnuRBand is set.
                            double delta = Barsize + ((s.ChartCanvas.ActualHeight - pnt.Y) / Yratio);
                            if (dicCrossHairData.ContainsKey(curStudy.InstanceId))
                                dicCrossHairData[curStudy.InstanceId].Value = delta.ToString("0.00");

                            // First() throws when the study has no plots, and the case's catch
                            // logs it. Only the first plot's name is used to build the volume
                            // readout key.
                            KeyValuePair<string, List<ResultData>> firstPlot = curStudy.Data.First();
                            string plotName = firstPlot.Key;
                            if (s.ShowCrossHair)
                            {
                                // Readout keys are the plot name followed by the connected
                                // indicator id.
                                if (dicCrossHairDataUpper.ContainsKey(plotName + s.ConnectedIndicator))
                                {
                                    CrossHairData volumeData = dicCrossHairDataUpper[plotName + s.ConnectedIndicator];
                                    long quantity = r.Quantity;
                                    volumeData.Value = quantity.ToString();
                                    // On candlestick charts, colour follows the bar's own
                                    // direction, and a tie counts as down. On other charts it
                                    // compares with the previous close. An unchanged close reuses
                                    // the last colour stored in _bgfocusedhairs, and the first bar gets white.
                                    if (oChartType == WPFChartConstants.ChartTypes.CANDLESTICK)
                                    {
                                        if (r.Close > r.Open)
                                        {
                                            dicCrossHairDataUpper[plotName + s.ConnectedIndicator].ForeColor = s.UpColor;
                                            _blurFocusStroke = s.UpColor;
                                        }
                                        else
                                        {
                                            dicCrossHairDataUpper[plotName + s.ConnectedIndicator].ForeColor = s.DownColor;
                                            _blurFocusStroke = s.DownColor;
                                        }
                                    }
                                    else if (index > 0)
                                    {
                                        // On non-candlestick charts the colour compares this bar's
                                        // close with the previous bar's close. This is why bar 0
                                        // gets its own branch.
                                        if (r.Close < UIHelper.GetChartDataHolder(this).Data.DataHolder[index - 1].Close)
                                        {
                                            dicCrossHairDataUpper[plotName + s.ConnectedIndicator].ForeColor = s.DownColor;
                                            _bgfocusedhairs = s.DownColor;
                                        }
                                        else if (r.Close > UIHelper.GetChartDataHolder(this).Data.DataHolder[index - 1].Close)
                                        {
                                            dicCrossHairDataUpper[plotName + s.ConnectedIndicator].ForeColor = s.UpColor;
                                            _bgfocusedhairs = s.UpColor;
                                        }
                                        else
                                        {
                                            dicCrossHairDataUpper[plotName + s.ConnectedIndicator].ForeColor = _bgfocusedhairs;
                                        }
                                    }
                                    else
                                    {
                                        dicCrossHairDataUpper[plotName + s.ConnectedIndicator].ForeColor = Brushes.White;
                                    }
                                }
                            }

                            if (!double.IsNaN(Data_Y1.Y))
                            {
                                if (!double.IsInfinity(Data_Y1.Y))
                                {
                                    Canvas.SetTop(s.Tracker, Data_Y1.Y - 2.5);
                                }
                            }

                            Canvas.SetLeft(s.Tracker, Data_Y1.X - 2.5);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                        }
                        break;
                    case Constants.StudyType.OverLayAverage:
                    case Constants.StudyType.BAR:
                    case Constants.StudyType.StockBar:
                    case Constants.StudyType.ClusterBars:
                    case Constants.StudyType.Index:
                    case Constants.StudyType.Range:
                    case Constants.StudyType.CustomInput:
                    case Constants.StudyType.PatternFinder:
                    case Constants.StudyType.BEARISHENGULFING:
                    case Constants.StudyType.BULLISHENGULFING:
                    case Constants.StudyType.Fundamental:
                    case Constants.StudyType.MovingAverage:
                    case Constants.StudyType.RSI:
                    case Constants.StudyType.MACD:
                    case Constants.StudyType.Stochastic:
                    case Constants.StudyType.BollingerBands:
                    case Constants.StudyType.Momentum:
                        // Every non-empty plot moves the tracker in turn, so it ends at the value
                        // of the last non-empty plot in curStudy.Data.
                        try
                        {
                            // i counts only non-empty plots and indexes s.PlotColors. PlotColors
                            // therefore needs an entry for each non-empty plot, or the index
                            // throws and ends the loop.
                            int i = 0;
                            foreach (KeyValuePair<string, List<ResultData>> pair in curStudy.Data)
                            {
                                List<ResultData> data = pair.Value;
                                if (data.Count >= 1)
                                {
                                    try
                                    {
                                        // A plot's list starts at the bar given by its first
                                        // item's PlottedAt. Example: with PlottedAt 10, the
                                        // default mapping reads bar 9 from position 0 and gives
                                        // bar 8 a zero placeholder. Earning, Dividend and Split
                                        // instead read bar 10 from position 0.
                                        if (DicStudies[s.ConnectedIndicator] is FundamentalIndicator)
                                        {
                                            switch (pair.Key)
                                            {
                                                case "Earning":
                                                case "Dividend":
                                                case "Split":
                                                    rd = index < data.First().PlottedAt ? new ResultData(index, string.Empty, 0) : pair.Value[index - data.First().PlottedAt];
                                                    break;
                                                case "News":
                                                    rd = index < data.First().PlottedAt - 1 ? new ResultData(index, string.Empty, 0) : pair.Value[index - (data.First().PlottedAt - 1)];
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            rd = index < data.First().PlottedAt - 1 ? new ResultData(index, string.Empty, 0) : pair.Value[index - (data.First().PlottedAt - 1)];
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // An index past the end of a plot's list throws here, and
                                        // the plot then shows a zero placeholder instead of ending
                                        // the loop.
                                        rd = new ResultData(index, string.Empty, 0);
                                    }
                                    // The tracker Y is computed from rd at this point. The
                                    // earnings re-read below changes the displayed values but not
                                    // the tracker position.
                                    Data_Y1 = new Point(pnt.X, currentObj.ActualHeight - (rd.Result - Barsize) * Yratio);
                                    if (DicStudies[s.ConnectedIndicator] is FundamentalIndicator)
                                    {
                                        if (pair.Key.Equals(Constants.PLOT_NAME_OF_EARNINGS))
                                        {
                                            try
                                            {
                                                rd = index < data.First().PlottedAt ? new ResultData(index, string.Empty, 0) : pair.Value[index - data.First().PlottedAt];
                                            }
                                            catch (Exception)
                                            {
                                                rd = new ResultData(index, string.Empty, 0);
                                            }
                                        }
                                    }
                                    // nKeyTemp combines the indicator id with its last data series
                                    // index and is used as the suffix for data-window keys.
                                    string nKeyTemp = UIHelper.GetComparisonIdentifier(s.ConnectedIndicator, UIHelper.GetDataSeriesCount(s.ConnectedIndicator) - 1, 1);
                                    if (oCursorType == WPFChartConstants.CursorTypes.PERMANENT && mnuRBand)
                                    {
                                        double ypos = Barsize + ((s.ChartCanvas.ActualHeight - pnt.Y) / Yratio);
                                        if (dicCrossHairData.ContainsKey(curStudy.InstanceId))
                                            dicCrossHairData[curStudy.InstanceId].Value = ypos.ToString("0.00");
                                    }

                                    if (s.ShowCrossHair)
                                    {
                                        if (dicCrossHairDataUpper.ContainsKey(pair.Key + s.ConnectedIndicator))
                                        {
                                            float plotValue = rd.Result;
                                            string strValue = plotValue.ToString("0.00");
                                            if (pair.Key.Equals(Constants.PLOT_NAME_OF_EARNINGS))
                                            {
                                                float earningValue = rd.Result;
                                                strValue = earningValue.ToString("0.00") + "%";
                                            }
                                            dicCrossHairDataUpper[pair.Key + s.ConnectedIndicator].Value = strValue;
                                            dicCrossHairDataUpper[pair.Key + s.ConnectedIndicator].ForeColor = s.PlotColors[i];
                                        }
                                    }

                                    // Data-window keys are tried in order: plot name plus
                                    // nKeyTemp, then the volume plot name, then the bare plot
                                    // name. Only the first key that is found is updated.
                                    if (dataWindowFloating != null)
                                    {
                                        if (dicDataWindow.ContainsKey(pair.Key + nKeyTemp))
                                        {
                                            CrossHairData tmp = dicDataWindow[pair.Key + nKeyTemp];
                                            tmp.Value = rd.Result.ToString("0.00");
                                        }
                                        else if (dicDataWindow.ContainsKey(Constants.PLOT_NAME_OF_VOLUME))
                                        {
                                            // When the first key is missing and a volume entry
                                            // exists, every such plot overwrites that entry, so it
                                            // ends with the last plot's value.
                                            CrossHairData tmp = dicDataWindow[Constants.PLOT_NAME_OF_VOLUME];
                                            tmp.Value = rd.Result.ToString("0.00");
                                        }
                                        else if (dicDataWindow.ContainsKey(pair.Key))
                                        {
                                            if (string.Equals(pair.Key, "Earning"))
                                            {
                                                CrossHairData tmp = dicDataWindow[pair.Key];
                                                // Earning values show no decimals in the data
                                                // window, while all other values show two.
                                                tmp.Value = rd.Result.ToString("0");
                                            }
                                            else
                                            {
                                                CrossHairData tmp = dicDataWindow[pair.Key];
                                                tmp.Value = rd.Result.ToString("0.00");
                                            }
                                        }
                                    }

                                    if (!double.IsNaN(Data_Y1.Y))
                                    {
                                        if (!double.IsInfinity(Data_Y1.Y))
                                        {
                                            Canvas.SetTop(s.Tracker, Data_Y1.Y - 2.5);
                                        }
                                    }
                                    Canvas.SetLeft(s.Tracker, Data_Y1.X - 2.5);

                                    i++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Fills the side data-window labels with the bar's OHLC to two decimals, its quantity and
        /// its date. The date format uses the current culture's month abbreviations.
        /// </summary>
        private void SetDataWindowData(GraphDataItem r)
        {
            try
            {
                txtBOpen.Text = "OPEN : " + r.Open.ToString("0.00");
                txtBHigh.Text = "HIGH : " + r.High.ToString("0.00");
                txtBLow.Text = "LOW : " + r.Low.ToString("0.00");
                txtBClose.Text = "CLOSE : " + r.Close.ToString("0.00");
                txtBQty.Text = "QTY : " + r.Quantity.ToString();
                txtBDate.Text = string.Concat("DATE:", r.DateTime.ToString("dd MMM yy"), " ");

                // When r.Time is null or empty, txtBTime keeps the text from an earlier bar.
                if (!string.IsNullOrEmpty(r.Time))
                {
                    txtBTime.Text = string.Concat("DATE:", r.Time, " ");
                }
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Re-anchors the second point of cursor, text, timing-line and line tools at the bar under
        /// the mouse. Horizontal and vertical lines are handed to their own methods, and the casts
        /// throw if toolType does not match the object's class. Any other tool type is left
        /// unchanged.
        /// </summary>
        private void RevaluateTool(ITools tool, cCanvasInfo s)
        {
            try
            {
                switch (tool.toolType)
                {
                    case WPFChartConstants.ToolTypes.CURSOR:
                    case WPFChartConstants.ToolTypes.TEXT:
                    case WPFChartConstants.ToolTypes.TIMINGLINE:
                    case WPFChartConstants.ToolTypes.LINE:
                        // _y1 holds the pixel X of bar X1 and _y2 the pixel Y of value Y1.
                        // Together they are the first anchor's position passed to PlotFinish.
                        double _y1 = UIHelper.GetXByBar(this, tool.X1);
                        double _y2 = UIHelper.GetValidY(this, Convert.ToDouble(tool.Y1), s);
                        double _x, _y;
                        bool _isExtended;

                        Point mPosValidate = Mouse.GetPosition(s.ChartCanvas);
                        _x = mPosValidate.X;
                        tool.X2 = UIHelper.FindBarByXValue(this, _x);

                        _y = 0;
                        // IsToolExtended is asked about anchor 2 here. ResumeTool asks about
                        // anchor 1.
                        _isExtended = IsToolExtended(tool, 2, tool.Revalue);

                        if (_isExtended)
                        {
                            // An extended tool keeps its stored Y2, and only its pixel position is
                            // recomputed.
                            _y = UIHelper.GetValidY(this, Convert.ToDouble(tool.Y2), s);
                        }
                        else
                        {
                            if (tool.Revalue)
                            {
                                // With Revalue set, Y2 comes from the tracker's vertical centre
                                // (Top plus half its height), so it follows the snapped tracker
                                // instead of the raw mouse Y.
                                tool.Y2 = UIHelper.GetListValueByY(this, Canvas.GetTop(s.Tracker) + s.Tracker.ActualHeight / 2d, s);
                            }
                            else
                            {
                                Point mPosValidate1 = Mouse.GetPosition(s.ChartCanvas);
                                tool.Y2 = UIHelper.GetListValueByY(this, mPosValidate1.Y, s);
                            }
                            _y = UIHelper.GetValidY(this, Convert.ToDouble(tool.Y2), s);
                        }
                        ResumeTool(tool, tool.X2, 2);
                        // PlotFinish receives the first anchor's pixel position followed by the
                        // second's (mouse X and resolved Y).
                        tool.PlotFinish(tool.PlotCount, _y1, _y2, _x, _y);
                        break;
                    case WPFChartConstants.ToolTypes.HORIZONTALLINE:
                        RevalueHorizontalLineTool((HorizontalLine)tool);
                        break;
                    case WPFChartConstants.ToolTypes.VERTICALLINE:
                        RevalueVerticalLineTool((VerticalLine)tool);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Re-anchors a tool's first point. Y1 is recomputed from the tracker or mouse unless the
        /// tool is extended. X1 is taken from the centre of FirstHandle, not from the mouse. The
        /// second anchor's pixels come from EndPoint. PlotFinish then receives the mouse X as the
        /// first pixel X.
        /// </summary>
        private void ResumeTool(ITools gtool, cCanvasInfo s)
        {
            try
            {
                double _y1;
                double _y2;
                bool _isExtended;
                double _y;
                int _x;
                double b1, b2;

                // The variable names do not match their contents: _y1 holds the mouse X pixel, _y
                // holds the handle's X pixel and _x holds a bar index.
                Point mPosValidate = Mouse.GetPosition(s.ChartCanvas);
                _y1 = mPosValidate.X;
                _y2 = 0;
                _isExtended = IsToolExtended(gtool, 1, gtool.Revalue);

                if (_isExtended)
                {
                    _y2 = UIHelper.GetValidY(this, Convert.ToDouble(gtool.Y1), s);
                }
                else
                {
                    if (gtool.Revalue)
                    {
                        gtool.Y1 = UIHelper.GetListValueByY(this, Canvas.GetTop(s.Tracker) + s.Tracker.ActualHeight / 2d, s);
                    }
                    else
                    {
                        Point mPosValidate1 = Mouse.GetPosition(s.ChartCanvas);
                        gtool.Y1 = UIHelper.GetListValueByY(this, mPosValidate1.Y, s);
                    }
                    _y2 = UIHelper.GetValidY(this, Convert.ToDouble(gtool.Y1), s);
                }
                // The handle's horizontal centre is Left plus half its width.
                _y = Canvas.GetLeft(gtool.FirstHandle) + gtool.FirstHandle.ActualWidth / 2d;
                _x = UIHelper.FindBarByXValue(this, _y);
                // A bar beyond chartData.MaxIndex stops the update. By then Y1 has already been
                // rewritten, while X1 and the plot stay unchanged.
                if (_x > chartData.MaxIndex) return;
                gtool.X1 = _x;
                b1 = gtool.EndPoint.X;
                b2 = gtool.EndPoint.Y;
                ResumeTool(gtool, gtool.X1, 1);
                gtool.PlotFinish(gtool.PlotCount, _y1, _y2, b1, b2);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.BACKEND_ErrorLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion
    }
}
