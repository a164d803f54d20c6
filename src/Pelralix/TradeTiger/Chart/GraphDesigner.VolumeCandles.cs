/*
 * Draws an OHLC price-bar chart and tests the visible reference-line study held in
 * parent.graphInstContainer. VLC maps each candlestick from graphData.depth through
 * graphData.loadClosings to screen Y, on a log10 or a linear scale, and draws a high–low line with
 * open and close ticks, coloured by comparing each close with the previous one.
 * IsOverReferenceLine, isIndicator and getLinePen first find the reference-line entry by a
 * case-insensitive key and act only while it is visible. isIndicator and getLinePen read its
 * "PRINCIPALPLOT" results under a lock on that list and count an entry as firing when its value at
 * its own Date is 1. drawCandleStick hands body and wick geometry to parent.oCandleStick, and
 * drawClientAreaBorder draws the bottom border, lowered by BidPanelHeight for the "EQ" graph.
 * Errors are caught and passed to RaiseDebugLog instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Returns true when the reference-line entry is visible and low lies near plValuePrev,
        /// relative to the gap between high and plValueCurr. Nearness is |low - plValuePrev| as a
        /// percentage of |high - plValueCurr|, and it passes when that percentage is at most
        /// sensitivity. Any exception is logged and gives false.
        /// </summary>
        private bool IsOverReferenceLine(float low, float high, float plValueCurr, float plValuePrev, int sensitivity)
        {
            try
            {
                // The key is matched case-insensitively, so the container's own spelling is found
                // first and then used for the indexer.
                var referenceKey = parent.graphInstContainer.Keys.FirstOrDefault(x => x.ToLower().Equals(Constants.REFERENCELINE.ToLower()));
                if (referenceKey != null)
                {
                    if(parent.graphInstContainer.ContainsKey(referenceKey))
                    if (parent.graphInstContainer[referenceKey].IsVisible)
                    {
                        float dLine = Math.Abs(low - plValuePrev);
                        // This check comes before the divisor check, so a low sitting exactly on
                        // plValuePrev counts even when high also equals plValueCurr.
                        if (dLine == 0)
                            return true;
                        float dhLowhigh = Math.Abs(high - plValueCurr);
                        if (dhLowhigh == 0)
                            return false;

                        // The divisor is taken as a distance, so the ratio is never negative.
                        // For example, a distance of 2 over a divisor of
                        // 40 gives 5%, which is selected at a sensitivity of 5 or more.
                        if (((dLine / dhLowhigh) * 100) <= sensitivity)
                            return true;
                        else
                            return false;
                    }
                }
                // Also the result when no key matches or the entry is hidden.
                return false;
            }
            catch (Exception e)
            {
                GlobalClassPool.EventEngine.RaiseDebugLog(GeneralEvents.Reference, this, "Error occured while checking for linepoint selection. Exp = " + e);
            }

            return false;
        }

        /// <summary>
        /// Reports whether the visible reference-line study has a PRINCIPALPLOT entry for
        /// indicatorType whose value at its own Date is 1. With an empty ctrlName the entry is
        /// found by its Tag text, trimmed and compared in lower case. Otherwise it is found by a
        /// MetaInfo.Name matching indicatorType + "#" + ctrlName through EqualsIgnoreCase, so "MA"
        /// with "2" looks for "MA#2". No match, a missing key, a hidden study or any exception
        /// yields false.
        /// </summary>
        private bool isIndicator(string indicatorType, string ctrlName)
        {
            ResultData p = null;
            bool success = false;
            try
            {
                var referenceKey = parent.graphInstContainer.Keys.FirstOrDefault(x => x.ToLower().Equals(Constants.REFERENCELINE.ToLower()));
                if (referenceKey != null)
                {
                    if (parent.graphInstContainer.ContainsKey(referenceKey))
                        if (parent.graphInstContainer[referenceKey].IsVisible)
                        {
                            // The entry is cast to IStudy. An entry of another type throws here,
                            // and the catch turns that into false.
                            IStudy igd = (IStudy)parent.graphInstContainer[referenceKey];
                            if (igd != null && igd.ResultsCalculated != null && igd.ResultsCalculated.Count > 0)
                            {
                                p = null;
                                if (igd.ResultsCalculated.ContainsKey("PRINCIPALPLOT"))
                                {
                                    List<ResultData> ps = igd.ResultsCalculated["PRINCIPALPLOT"];
                                    // The search runs under a lock on the result list. The value
                                    // check after the lock reads only the single entry it chose.
                                    lock (ps)
                                    {
                                        if (igd.ResultsCalculated["PRINCIPALPLOT"] != null)
                                        {
                                            if (string.IsNullOrEmpty(ctrlName))
                                            {
                                                // FirstOrDefault means that when several entries
                                                // share a Tag, the earliest one decides.
                                                p = igd.ResultsCalculated["PRINCIPALPLOT"].FirstOrDefault(xv => xv.Tag.ToString().Trim().ToLower().Equals(indicatorType.Trim().ToLower()));
                                            }
                                            else
                                            {
                                                // Null entries and entries without MetaInfo are
                                                // skipped, and the first match ends the loop.
                                                foreach (var handler in igd.ResultsCalculated["PRINCIPALPLOT"])
                                                {
                                                    if (handler != null)
                                                        if (handler.MetaInfo != null)
                                                        {
                                                            if (handler.MetaInfo.Name.EqualsIgnoreCase(indicatorType + "#" + ctrlName))
                                                            {
                                                                p = handler;
                                                                break;
                                                            }
                                                        }
                                                }
                                            }
                                        }
                                    }
                                    // The entry counts only when its value at its own Date is
                                    // exactly 1. Any other value gives false.
                                    if (p != null && p.GetValue<float>(p.Date) == 1)
                                    {
                                        success = true;
                                    }
                                    else
                                    {
                                        success = false;
                                    }
                                }
                            }
                            else
                            {
                                success = false;
                            }
                        }
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception e)
            {
                GlobalClassPool.EventEngine.RaiseDebugLog(GeneralEvents.Reference, this, "exception has occurred in isIndicator. Exp = " + e);

            }
            return success;
        }

        /// <summary>
        /// set pen to proper color depending on index
        /// </summary>
        private bool getLinePen(int index, string indicatorType, string ctrlName, out Pen p, Color pen)
        {
            // _al is never set to anything but false, so the catch path always reports no hit.
            bool _al = false;
            // Holds one result for each reference-line entry examined. The method returns true if
            // any of them is true.
            var checkU = new List<bool>();

            try
            {
                // tmpPen starts as a copy of the caller's colour, so any path that finds no firing
                // line hands back that colour through the finally block.
                tmpPen.ClonefromOther(pen);
                // A negative index returns false at once, and the pen the caller receives carries
                // the base colour.
                if (index < 0)
                {
                    p = null;
                    return false;
                }

                // Every container entry is scanned, but only those whose trimmed key matches the
                // reference-line constant case-insensitively are considered. The first one that
                // fires stops the scan.
                foreach (var keyName in parent.graphInstContainer)
                {
                    if (keyName.Key.Trim().ToLower().Equals(Constants.REFERENCELINE.Trim().ToLower()))
                    {//Line Indicator
                        if (parent.graphInstContainer[keyName.Key].IsVisible)
                        {
                            IStudy lInd = (IStudy)parent.graphInstContainer[keyName.Key];

                            // Only LINE studies are read. Other study types add nothing to checkU,
                            // so they leave the result unchanged.
                            if (lInd != null && (lInd.Study == Constants.StudyType.LINE))
                            {
                                if (lInd.ResultsCalculated != null && lInd.ResultsCalculated.Count > 0)
                                {
                                    ResultData p1 = null;
                                    if (lInd.ResultsCalculated.ContainsKey("PRINCIPALPLOT"))
                                    {
                                        List<ResultData> psti = lInd.ResultsCalculated["PRINCIPALPLOT"];
                                        lock (psti)
                                        {
                                            if (lInd.ResultsCalculated["PRINCIPALPLOT"] != null)
                                            {
                                                // An index past the end of the plot list returns
                                                // false at once, so later entries are not examined
                                                // and the pen keeps the base colour.
                                                if (index >= lInd.ResultsCalculated["PRINCIPALPLOT"].Count)
                                                {
                                                    p = null;
                                                    return false;
                                                }
                                                p1 = lInd.ResultsCalculated["PRINCIPALPLOT"][index];
                                            }
                                        }
                                        if (p1 != null)
                                        {
                                            // A value of exactly 1 at the entry's Date marks a
                                            // hit. The pen then takes this entry's LinePen colour
                                            // and the scan stops, so the first firing entry
                                            // decides the colour.
                                            if (p1.GetValue<float>(p1.Date) == 1f)
                                            {
                                                checkU.Add(true);
                                                tmpPen.ClonefromOther(keyName.Value.LinePen.CloneColor());
                                                break;
                                            }
                                        }
                                        // Reached when the entry is null or its value is not 1. It
                                        // records a miss and moves on.
                                        checkU.Add(false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            checkU.Add(false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GlobalClassPool.EventEngine.RaiseDebugLog(GeneralEvents.Reference, this, "exception has occurred in isIndicator. Exp = " + e);
                p = null;
                return _al;
            }
            finally
            {
                // The finally block always runs, so the pen handed out is always a fresh copy of
                // tmpPen's colour. It replaces the placeholder set in the try or catch block, and
                // is a new Pen for the caller to dispose.
                p = new Pen(tmpPen.CloneColor());
            }
            // An empty checkU, as when no key matches, gives false.
            return checkU.Contains(true);
        }

        /// <summary>
        /// Builds the geometry for one candlestick and passes it, along with t, i and the stock
        /// candlestick list, to parent.oCandleStick.DrawCandleStick. j is the centre X and l the
        /// half width, so the body spans j - l to j + l; j = 100 and l = 4 give X 96 and width 8. k
        /// and m become the body's Y and height, and the wick is a vertical line at j from n to o.
        /// Nothing is drawn when oCandleStick is null or not visible, and exceptions are logged.
        /// </summary>
        private void drawCandleStick(int t, int i,
                                float j,
                                float k,
                                float l,
                                float m, Graphics gr, float n, float o, Pen p)
        {
            try
            {
                if (parent.oCandleStick == null)
                {
                    return;
                }

                if (parent.oCandleStick.Visible == true)
                {

                    CandleStickDC dc = new CandleStickDC
                    {
                        Candle_X = j - l,
                        Candle_Y = k,
                        Candle_W = 2 * l,
                        Candle_H = m,
                        LineStart_X = j,
                        LineStart_Y = n,
                        LineEnd_X = j,
                        LineEnd_Y = o,
                        oPen = p,
                        X_Offset = l
                    };


                    parent.oCandleStick.DrawCandleStick(t, i,
                                                    parent.GraphDataHolder.StockData.candlesticks, dc, gr);
                }
            }
            catch (Exception e)
            {
                GlobalClassPool.EventEngine.RaiseDebugLog(GeneralEvents.Reference, this, "Exception occured @ -DrawCandleStick- In GraphDesigner.The Exception from the framework is :" + e.Message + "Stack Trace : " + e.StackTrace);
            }
        }

        /// <summary>
        /// Draws the axis and an OHLC bar chart, on a log10 price scale when IsLogScale is set and
        /// on a linear one otherwise. Each bar is a vertical high–low line at the bar's centre X,
        /// with a left tick at the open and a right tick at the close. The finally block disposes
        /// the font and brush on every path, including the early return.
        /// </summary>
        private void VLC(Graphics gr)
        {
            Font volFont = null;
            SolidBrush oBrush = null;

            try
            {
                volFont = new Font("Microsoft Sans Serif", 10);

                DrawAxis(gr);
                // When minVal and maxVal are both -9999, only the axis is drawn. Going on would
                // make maxVal - minVal zero as the divisor below.
                if (minVal == -9999 && maxVal == -9999)
                    return;
                // filled holds the log-scale flag and is passed to both label-drawing calls.
                bool filled = IsLogScale;
                if (isSelfGraph)
                {
                    UI.DisplayGraphLabel(this, gr, parent.graphWidth, filled);
                    if (graphData.dataType == Constants.GraphDataType.ONLINE)
                        DrawDepthChart(gr);
                }
                float _Xa = 0, //X axis unit
                      YVal = 0,
                      yOpen, yHigh, yLow, yClose, yPrevClose;
                float visualedge = parent.visualedge;
                // Pixels per price unit for the linear scale: the plot height minus the label
                // height, over the price range. A 400-pixel span over 100 to 200 gives 4, so a
                // price of 150 lands 200 pixels above recClientAreaLabel.Bottom.
                float value = (recClientArea.Height - recClientAreaLabel.Height) / (maxVal - minVal);

                bool fillStatus = true;
                // fillStatus is seeded at the first visible bar through fillCorrectInfo, which
                // receives it by ref.
                fillCorrectInfo(graphData.depth, ref fillStatus);
                if (filled)
                {
                    // Log10 is undefined at or below zero, so a non-positive minVal is replaced by
                    // 0.01, whose log is -2, as the scale floor.
                    double yv = 0.01;
                    if (minVal <= 0)
                        yv = 0.01;
                    else
                        yv = minVal;
                    double di = Math.Log10(yv);
                    // The double is converted to float by way of its string form.
                    float logLow = Convert.ToSingle(di.ToString());
                    di = Math.Log10(maxVal);
                    float logHigh = Convert.ToSingle(di.ToString());
                    // Pixels per factor of ten: minVal 10 and maxVal 1000 give logs 1 and 3, so a
                    // 400-pixel span gives 200 pixels per decade.
                    value = (recClientArea.Height - recClientAreaLabel.Height) / (logHigh - logLow);

                    // X + visualedge - visualedge / 2 is X plus half a slot, which centres the
                    // first bar in its slot. X 10 with visualedge 8 gives 14.
                    _Xa = recClientArea.X + visualedge - visualedge / 2f;
                    int i = graphData.depth;
                    while (i <= graphData.loadClosings)
                    {
                        di = Math.Log10(parent.GraphDataHolder.StockData.candlesticks[i].open);
                        YVal = Convert.ToSingle(di.ToString());
                        yOpen = recClientAreaLabel.Bottom - (YVal - logLow == 0 ? 0 : (YVal - logLow) * value);
                        di = Math.Log10(parent.GraphDataHolder.StockData.candlesticks[i].high);
                        YVal = Convert.ToSingle(di.ToString());
                        yHigh = recClientAreaLabel.Bottom - (YVal - logLow == 0 ? 0 : (YVal - logLow) * value);
                        di = Math.Log10(parent.GraphDataHolder.StockData.candlesticks[i].low);
                        YVal = Convert.ToSingle(di.ToString());
                        yLow = recClientAreaLabel.Bottom - (YVal - logLow == 0 ? 0 : (YVal - logLow) * value);
                        di = Math.Log10(parent.GraphDataHolder.StockData.candlesticks[i].close);
                        YVal = Convert.ToSingle(di.ToString());
                        yClose = recClientAreaLabel.Bottom - (YVal - logLow == 0 ? 0 : (YVal - logLow) * value);
                        // For the first bar (i == 0) the previous close is the bar's own close.
                        // The two Ys then match, and the colour is decided by fillCorrectInfo.
                        di = Math.Log10(parent.GraphDataHolder.StockData.candlesticks[i == 0 ? 0 : i - 1].close);
                        YVal = Convert.ToSingle(di.ToString());
                        yPrevClose = recClientAreaLabel.Bottom - (YVal - logLow == 0 ? 0 : (YVal - logLow) * value);

                        // The open and close ticks reach 40% of the slot width to each side. A
                        // 10-pixel slot gives 4-pixel ticks.
                        float zoomGap = visualedge * 40 / 100;
                        Pen p = null;
                        // Screen Y grows downward, so a previous close lower on screen than this
                        // close means the price fell. That bar uses greenPen and marks fillStatus true;
                        // a rise uses redPen.
                        if (yPrevClose > yClose)
                        {
                            p = greenPen;
                            fillStatus = true;
                        }
                        else if (yPrevClose < yClose)
                        {
                            p = redPen;
                            fillStatus = false;
                        }
                        else
                        {
                            // With an unchanged close, fillCorrectInfo gets the bar index and
                            // fillStatus by ref, and the pen follows the value it leaves.
                            fillCorrectInfo(i, ref fillStatus);
                            if (fillStatus)
                            {
                                p = greenPen;
                            }
                            else
                            {
                                p = redPen;
                            }
                        }

                        // All four Ys are pulled up to the top edge, but only high and low are
                        // pulled down to the bottom here. Open and close are clamped to the bottom
                        // just before their ticks are drawn.
                        if (yHigh < recClientArea.Top) yHigh = recClientArea.Top;
                        if (yLow < recClientArea.Top) yLow = recClientArea.Top;
                        if (yOpen < recClientArea.Top) yOpen = recClientArea.Top;
                        if (yClose < recClientArea.Top) yClose = recClientArea.Top;
                        if (yLow > recClientArea.Bottom) yLow = recClientArea.Bottom;
                        if (yHigh > recClientArea.Bottom) yHigh = recClientArea.Bottom;

                        // A bar clamped entirely to the top edge collapses to a point there, so
                        // its wick is skipped.
                        if (!(yHigh == yLow && yHigh == recClientArea.Top))
                        {
                            // Bars whose centre has passed the right edge are not drawn, but the
                            // loop still runs to loadClosings.
                            if (_Xa < recClientArea.Right)
                                gr.DrawLine(p, _Xa, yHigh, _Xa, yLow);
                        }
                        if (yOpen > recClientArea.Bottom)
                        {
                            yOpen = recClientArea.Bottom;
                        }
                        float x1 = _Xa - zoomGap;
                        // An open lying on the top edge, clamped or not, gets no tick. The close
                        // tick below follows the same rule.
                        if (yOpen != recClientArea.Top)
                        {
                            if (_Xa < recClientArea.Right)
                                gr.DrawLine(p, x1, yOpen, _Xa, yOpen);
                        }
                        if (yClose > recClientArea.Bottom)
                        {
                            yClose = recClientArea.Bottom;
                        }
                        float x2 = _Xa + zoomGap;
                        if (yClose != recClientArea.Top)
                        {
                            if (_Xa < recClientArea.Right)
                                gr.DrawLine(p, _Xa, yClose, x2, yClose);
                        }
                        // Moves one slot, so the next bar is centred visualedge pixels to the
                        // right.
                        _Xa = _Xa + visualedge;
                        i++;
                    }
                }
                else
                {
                    if (parent.GraphDataHolder == null) return;
                    _Xa = recClientArea.X + visualedge - visualedge / 2f;
                    int i = graphData.depth;
                    while (i <= graphData.loadClosings)
                    {
                        // Indices beyond the loaded candlesticks are skipped without advancing
                        // _Xa, so only existing bars take slots.
                        if (parent.GraphDataHolder.StockData.candlesticks.Count > i)
                        {
                            YVal = parent.GraphDataHolder.StockData.candlesticks[i].open;
                            // Y is the label-area bottom minus (price - minVal) × value, so minVal
                            // sits at recClientAreaLabel.Bottom and maxVal a full plot span above
                            // it.
                            yOpen = recClientAreaLabel.Bottom - (YVal - minVal == 0 ? 0 : (YVal - minVal) * value);
                            YVal = parent.GraphDataHolder.StockData.candlesticks[i].high;
                            yHigh = recClientAreaLabel.Bottom - (YVal - minVal == 0 ? 0 : (YVal - minVal) * value);
                            YVal = parent.GraphDataHolder.StockData.candlesticks[i].low;
                            yLow = recClientAreaLabel.Bottom - (YVal - minVal == 0 ? 0 : (YVal - minVal) * value);
                            YVal = parent.GraphDataHolder.StockData.candlesticks[i].close;
                            yClose = recClientAreaLabel.Bottom - (YVal - minVal == 0 ? 0 : (YVal - minVal) * value);
                            YVal = parent.GraphDataHolder.StockData.candlesticks[i == 0 ? 0 : i - 1].close;
                            yPrevClose = recClientAreaLabel.Bottom - (YVal - minVal == 0 ? 0 : (YVal - minVal) * value);

                            float height = visualedge * 40 / 100;

                            Pen p = null;
                            // A larger screen Y is lower on screen, so yPrevClose > yClose means
                            // this close is above the previous close.
                            if (yPrevClose > yClose)
                            {
                                //Going Up
                                p = greenPen;
                            }
                            else if (yPrevClose < yClose)
                            {
                                //Going Down
                                p = redPen;
                            }
                            else
                            {
                                // In this branch only the tie case updates fillStatus. The up and
                                // down cases leave it as the last fillCorrectInfo call set it.
                                fillCorrectInfo(i, ref fillStatus);
                                if (fillStatus)
                                {
                                    p = greenPen;
                                }
                                else
                                {
                                    p = redPen;
                                }
                            }

                            if (yHigh < recClientArea.Top) yHigh = recClientArea.Top;
                            if (yLow < recClientArea.Top) yLow = recClientArea.Top;
                            if (yOpen < recClientArea.Top) yOpen = recClientArea.Top;
                            if (yClose < recClientArea.Top) yClose = recClientArea.Top;
                            if (yLow > recClientArea.Bottom) yLow = recClientArea.Bottom;
                            if (yHigh > recClientArea.Bottom) yHigh = recClientArea.Bottom;

                            if (!(yHigh == yLow && yHigh == recClientArea.Top))
                            {
                                if (_Xa < recClientArea.Right)
                                    gr.DrawLine(p, _Xa, yHigh, _Xa, yLow);
                            }
                            if (yOpen > recClientArea.Bottom)
                            {
                                yOpen = recClientArea.Bottom;
                            }
                            float x1 = _Xa - height;
                            if (yOpen != recClientArea.Top)
                            {
                                if (_Xa < recClientArea.Right)
                                    gr.DrawLine(p, x1, yOpen, _Xa, yOpen);
                            }
                            if (yClose > recClientArea.Bottom)
                            {
                                yClose = recClientArea.Bottom;
                            }
                            float x2 = _Xa + height;
                            if (yClose != recClientArea.Top)
                            {
                                if (_Xa < recClientArea.Right)
                                    gr.DrawLine(p, _Xa, yClose, x2, yClose);
                            }
                            _Xa = _Xa + visualedge;
                        }
                        i++;
                    }
                }
                if (isSelfGraph)
                    UI.DisplayVolumeLabel(this, gr, filled);

                // A brush at alpha 110 of the label colour writes the CompanyName and ProductName
                // constants as translucent text, only for the "EQ" exchange. The text starts 100
                // pixels left of centre and 20 pixels above the bottom.
                oBrush = new SolidBrush(Color.FromArgb(110, Constants.GRAPHLABLE_FORECOLOR));
                if (graphData.sExchange.EqualsIgnoreCase("EQ"))
                {
                    gr.DrawString(Constants.CompanyName + "     " + Constants.ProductName, volFont, oBrush, recClientArea.Width / 2f - 100f, recClientArea.Bottom - 20);
                }

                return;
            }
            catch (Exception e)
            {
                GlobalClassPool.EventEngine.RaiseDebugLog(GeneralEvents.Reference, this, "Exception occured @ -VolumeChart- In GraphDesigner.The Exception from the framework is :" + e.Message + "Stack Trace : " + e.StackTrace);
            }
            finally
            {
                if (volFont != null)
                    volFont.Dispose();
                if (oBrush != null)
                    oBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws the horizontal line under the client area in the label colour. When the graph
        /// matches the "EQ" graph, either by sExchange or by the name parent.GetGraphName returns
        /// for its MetaInfo, the line moves down by parent.BidPanelHeight. Otherwise it sits on the
        /// client area's bottom edge. A null or empty sExchange draws nothing, and any exception
        /// from the lookups is logged.
        /// </summary>
        public void drawClientAreaBorder(Graphics gr)
        {
            // aax is reset to the label colour on every call, before any drawing.
            aax.ClonefromOther(Constants.GRAPHLABLE_FORECOLOR);
            try
            {
                if (graphData.sExchange != null)
                {
                    if (!string.IsNullOrEmpty(graphData.sExchange))
                    {
                        bool showBidPanel = graphData.sExchange.EqualsIgnoreCase(parent.GetGraph("EQ").GraphName);
                        if (!showBidPanel)
                        {
                            // With no MetaInfo or an empty name, the second comparison is skipped
                            // and the plain border is used.
                            if (MetaInfo == null || MetaInfo.Name.Length <= 0)
                                showBidPanel = false;
                            else
                                showBidPanel = parent.GetGraphName(MetaInfo).EqualsIgnoreCase(parent.GetGraph("EQ").GraphName);
                        }

                        if (showBidPanel)
                        {
                            // For example, Y 50, height 300 and BidPanelHeight 40 put the line at
                            // Y 390.
                            gr.DrawLine(aax, recClientArea.X, recClientArea.Y + recClientArea.Height + parent.BidPanelHeight,
                                recClientArea.X + recClientArea.Width,
                                recClientArea.Y + recClientArea.Height + parent.BidPanelHeight);
                        }
                        else
                        {
                            gr.DrawLine(aax, recClientArea.X, recClientArea.Y + recClientArea.Height,
                                recClientArea.X + recClientArea.Width, recClientArea.Y + recClientArea.Height);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GlobalClassPool.EventEngine.RaiseDebugLog(GeneralEvents.Reference, this, "Exception occured while drawing Border line! Exp = " + e);
            }
        }
    }
}
