/*
 * Draws the text labels, helper lines and level guides of a study pane onto a GDI+ surface, driven
 * by the study name passed in. The method first applies gates that return early: the
 * VWAP/TrendingOI pairing, Renko charts, non-simple close price, no results, nothing visible and
 * negative bar width. It then copies the study's result series under locks and walks each series,
 * passing every point to a per-point helper (DrawCumulativeLevel, DrawLevelLine,
 * DrawValueAreaLabel or DrawResultLabel). Those helpers get the running x/y position and start bar
 * by ref, so each call continues from where the last one left off. The shared field pens (upCCPen,
 * downCCPen, DottedPen, CloudPen) are recolored here, and those changes outlast the call. Finally,
 * for certain names it adds a dotted zero line and up to three configured level lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics;
using System.Drawing;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Data;
using DevExpress.Xpf.Grid;
using System.Xml.XPath;
using System.Data;
using Xceed.Zip;
using System.Drawing.Imaging;
using Toolkit = Pelralix.TradeTiger.Tools;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner: IDisposable
    {
      
        /// <summary>
        /// Renders the labels for one study whose name is in s; the name decides which gates,
        /// series and level lines apply. All failures are caught and logged, so a caller never sees
        /// an exception from this method.
        /// </summary>
        private void DrawString( Graphics g, String s, bool printerContext = false)
        {
            // These start as null so that the finally block disposes only what was actually
            // created; an early return or an exception before creation leaves them null.
            Font fnt = null;
            SolidBrush myBrush = null;
            Pen linePen = null;
            SolidBrush lineBrush = null;
            String tmpStr = s;

            try
            {
                // When a VWAP has been added and a TrendingOI study is on the chart whose vWapLine
                // setting converts to false, nothing is drawn for this graph. The null-conditional
                // on Value skips the test when the matched entry carries no value.
                if (this.graphType == WinFormChartConstant.GraphType.VWAPTraditional)
                {
                    VWAPTraditional vwapTraditionalObject = this.param as VWAPTraditional;
                    if (vwapTraditionalObject != null)
                    {
                        if (vwapTraditionalObject.IsVWAPAdded())
                        {
                            var graphInstItem = parent.graphInstContainer.FirstOrDefault(i => i.Value.param is TrendingOI);
                            if (graphInstItem.Value?.GraphInstance is TrendingOI toiObject && !Convert.ToBoolean(toiObject.vWapLine))
                                return;
                        }
                    }
                }

                // linePen is created before every later early return, so finally always has it to
                // dispose once this point is passed. The non-graphing branch restyles it into a
                // dashed line.
                lineBrush = new SolidBrush(ChartSettings.LineLabelColor);
                linePen = new Pen(ChartSettings.LevelLineColor);

                BasicLogForNewInstances(g);

                // For a VWAP with a TrendingOI study present, the upCCPen field is replaced by the
                // first pen GetPens returns for that study. The penlist and the dashed linePen
                // below then take its color and width. If GetPens returns no pens, First() throws
                // InvalidOperationException, which the handler below logs.
                if (this.GraphType == WinFormChartConstant.GraphType.VWAPTraditional)
                {
                    VWAPTraditional vwapObject = this.param as VWAPTraditional;
                    if (vwapObject != null)
                    {
                        if (vwapObject.IsVWAPAdded())
                        {
                            // The Count check ensures that the FirstOrDefault below finds a real
                            // entry before its Value is used.
                            if (parent.graphInstContainer.Count(i => i.Value.param is TrendingOI) > 0)
                            {
                                var trendingOIItem = parent.graphInstContainer.FirstOrDefault(i => i.Value.param is TrendingOI);
                                TrendingOI trendingOIObject = trendingOIItem.Value.param as TrendingOI;
                                if (trendingOIObject != null)
                                {
                                    upCCPen = parent.GetPens(trendingOIObject, "UNREADABLE_16885").First();
                                }
                            }
                        }
                    }
                }

                if (parent.ChartType == WinFormChartConstant.ChartType.RenkoChart)
                {
                    // The comparisons are exact and case-sensitive, so only these literal names
                    // are suppressed on Renko charts.
                    if (tmpStr.Equals("VWAP") || tmpStr.Equals("PivotPoints") || tmpStr.Equals("WildersATR") || tmpStr.Equals("BollingerBands")
                            || tmpStr.Equals("MovingAverage"))
                    {
                        // VWAP,  PP, BB, MA and ATR will not be displayed on Renko Charts.
                        return;
                    }
                }

                // The font is built from the current label settings and is disposed in finally.
                fnt = new Font(ChartSettings.Current.LabelFontFamily, ChartSettings.Current.LabelFontSize, ChartSettings.Current.LabelFontStyle);

                if (tmpStr.Equals("ClosePrice"))
                {
                    if (parent.GraphData.DataType != Constants.GraphDataType.Simple)
                    {
                        // Dont display close price for all bar types except simple.
                        return;
                    }
                }

                // This local bar width is used for x positions. It may be overwritten for a
                // TradersDynamicIndex series further down, and the new width then holds for the
                // remaining series of the loop.
                float barWidth = parent.BarWidth;
                // If graphInst does not implement IStudy, the cast throws and the general handler
                // logs the failure.
                IStudy studyItem = (IStudy)this.graphInst;
                Dictionary<string, List<ResultData>> tmpResultData;
                Dictionary<string, List<ResultData>> studyResult = studyItem.Result;
                // The dictionary is copied under its lock so that iteration below sees a stable
                // set of keys. The copy is shallow and the lists inside are still shared, which is
                // why each list is locked again before it is copied.
                lock (studyResult)
                {
                    tmpResultData = new Dictionary<string, List<ResultData>>(studyItem.Result);
                }

                float labelXLocation = 0f;
                float labelYLocation = 0f;
                myBrush = new SolidBrush(ChartSettings.Current.LabelColor);

                // With no series there is nothing to label; myBrush already exists and is released
                // in finally.
                if (tmpResultData.Count == 0)
                {
                    return;
                }

                List<ResultData> tmpResultDataList;
                // The "first" series is the first key the dictionary yields. Its list is copied
                // under its own lock so that the visibility test reads a stable snapshot.
                List<ResultData> firstResultList = tmpResultData[tmpResultData.Keys.First()];
                lock (firstResultList)
                {
                    tmpResultDataList = tmpResultData[tmpResultData.Keys.First()].ToList();
                }

                // For TradersDynamicIndex the visibility test uses the last series instead of the
                // first.
                if (studyItem.Study == Constants.StudyType.TradersDynamicIndex)
                {
                    tmpResultDataList = tmpResultData[tmpResultData.Keys.Last()];
                }

                bool isGraphing = Graphing();

                // Visible area of the chart. Only the labels corresponding to the visible area are printed.
                if (tmpResultDataList.Count > 0)
                {
                    if (tmpResultDataList.FirstOrDefault().startLevel > graphData.LastIndex || tmpResultDataList.Last().startLevel < graphData.FirstIndex)
                    {
                        if (tmpResultData.Count > 1)
                        {
                            tmpResultDataList = tmpResultData[tmpResultData.Keys.ToList().Skip(1).First()];

                            if (tmpResultDataList.Count > 0)
                            {
                                if (tmpResultDataList.First().startLevel > graphData.LastIndex || tmpResultDataList.Last().startLevel < graphData.FirstIndex)
                                {
                                    if (tmpResultData.Count > 2)
                                    {
                                        tmpResultDataList = tmpResultData[tmpResultData.Keys.ToList().Skip(2).First()];
                                        // The empty block means the third series is visible and
                                        // drawing continues; any other outcome ends the method.
                                        if (tmpResultDataList.Count > 0 && tmpResultDataList.First().startLevel <= graphData.LastIndex && tmpResultDataList.Last().startLevel >= graphData.FirstIndex) { }
                                        else
                                            return;
                                    }
                                    else return;
                                }
                            }
                        }
                    }
                }

                // A negative bar width means the bar layout is not usable, so no labels are
                // placed.
                if (barWidth < 0f)
                {
                    return;
                }

                if (this.isSelfGraph)
                {
                    // A graph with its own value scale gets a border drawn for its own YMin..YMax
                    // range before the labels.
                    DrawValueRangeBorder(g, false, false, Convert.ToSingle(this.YMax.ToString()), Convert.ToSingle(this.YMin.ToString()));
                }

                // Index order matters: 0 up, 1 down, 2 up unchanged, 3 down unchanged, 4 light
                // red. The list holds the field pens themselves, so recoloring penlist[1] recolors
                // downCCPen for every later draw too.
                List<Pen> penlist = new List<Pen>();
                penlist.Add(upCCPen);
                penlist.Add(downCCPen);
                penlist.Add(upUnChangePen);
                penlist.Add(downUnChangePen);
                penlist.Add(lightRedPen);

                // The TradersDynamicIndex and ChaikinVolatility recolorings write to shared pens,
                // so they also affect anything else drawn with these pens afterwards.
                if (studyItem.Study == Constants.StudyType.TradersDynamicIndex)
                {
                    upCCPen.Color = ChartSettings.UpColor;
                    downCCPen.Color = ChartSettings.DownColor;
                    this.CloudPen.Color = ChartSettings.LevelLineColor;
                }

                if (studyItem.Study == Constants.StudyType.ChaikinVolatility)
                {
                    upCCPen.Color = this.UpCCColor.Color;
                    downCCPen.Color = downCCColor.Color;
                }

                if (tmpStr.Equals("PercentVolumeOscillator"))
                {
                    // When the percent volume oscillator's enable setting converts to false, the
                    // study gets no labels at all.
                    if (!Convert.ToBoolean(((IStudy)this.graphInst).AdvanceSettings["D_POVOEnable"]))
                    {
                        return;
                    }
                    penlist[1].Color = ChartSettings.DownColor;
                }

                // This is a new list, but it holds the same Pen objects, so the helpers can still
                // change the shared pens through it.
                List<Pen> penListCopy = penlist.ToList();

                // labelColumn counts the series that reach the generic label branch and is capped
                // at 2, so it takes the values 0, 1 or 2. It is passed to the helpers by value.
                int labelColumn = 0;
                float minValueRounded = 0f;
                float maxValueRounded = 0f;
                // The values are rounded to whole numbers through double and string; for example,
                // YMin 12.6 becomes 13. These rounded values are used only in the graphing branch
                // below.
                minValueRounded = Convert.ToSingle(Math.Round(Convert.ToDouble(this.YMin)).ToString());
                maxValueRounded = Convert.ToSingle(Math.Round(Convert.ToDouble(this.YMax)).ToString());
                // This is the pixel count per value unit. For example, a height of 220 with a
                // label strip of 20, YMax 150 and YMin 50 gives 200/100 = 2. A value of 80 then
                // sits at top + 220 - (80 - 50) * 2 = top + 160. When YMax equals YMin the
                // division gives an infinite or NaN scale, which the NaN and infinity checks
                // further down catch.
                float yAsPerMaxValueForGraph = (this.ClientAreaHeight - this.recClientAreaLabel.Height) / float.Parse((this.YMax - this.YMin).ToString());

                #region " Lables "

                // This branch applies only when Graphing() is true, CheckBoxEditValueGraph() is
                // false and the bar type name matches. It scales to a rounded range whose lower
                // bound is clamped.
                if (isGraphing && CheckBoxEditValueGraph() == false && this.BarTypeName == "UNREADABLE_1781")
                {
                    // A non-positive YMin is raised to 0.01, which rounds to 0, so the lower bound
                    // of this scale is never negative. For example, YMin -5 and YMax 99.6 give a
                    // range of 0..100, and with 200 usable pixels that is 2 pixels per unit.
                    float minValue = this.YMin;
                    if (minValue <= 0f)
                    {
                        minValue = 0.01f;
                    }
                    minValueRounded = Convert.ToSingle(Math.Round(Convert.ToDouble(minValue)).ToString());
                    maxValueRounded = Convert.ToSingle(Math.Round(Convert.ToDouble(this.YMax)).ToString());
                    yAsPerMaxValueForGraph = (this.ClientAreaHeight - this.recClientAreaLabel.Height) / float.Parse((maxValueRounded - minValueRounded).ToString());

                    foreach (string graphName in tmpResultData.Keys)
                    {
                        List<ResultData> graphResultList = tmpResultData[graphName];
                        List<ResultData> allData;
                        lock (graphResultList)
                        {
                            // The series is copied under its own lock. Points outside graphData's
                            // minValue..maxValue (both inclusive) are dropped, so the index-based
                            // work below uses only in-range points.
                            allData = graphResultList.ToList();
                        }
                        List<ResultData> data = allData.Where(k => k.value <= graphData.maxValue && k.value >= graphData.minValue).ToList();

                        // The "OI" series is drawn as a cumulative level only when the
                        // D_Cumulative setting is on. When that setting is off, this branch draws
                        // nothing, and it does not advance labelColumn.
                        if (graphName == "OI")
                        {
                            if ((bool)studyItem.AdvanceSettings["D_Cumulative"])
                            {
                                if (data.Count() > 0)
                                {
                                    // DottedPen is shared, so its color and dash are set again
                                    // before every use instead of relying on an earlier caller.
                                    DottedPen.Color = ChartSettings.Current.LabelColor;
                                    DottedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    DottedPen.DashPattern = new float[] { 3, 3 };
                                    float yLocation = 0;
                                    // When the range spans zero, a dotted line marks zero. For
                                    // example, with YMin -50, scale 2, top 10 and height 220: 10 +
                                    // 220 - 50 * 2 = 130. Otherwise yLocation is the bottom edge
                                    // (YMax positive) or the y of YMax (YMax not positive).
                                    if (this.YMax > 0 && this.YMin < 0)
                                    {
                                        yLocation = this.GraphAreaTop + this.ClientAreaHeight - (0 - this.YMin) * yAsPerMaxValueForGraph;
                                        g.DrawLine(DottedPen,
                                                    0, yLocation,
                                                    this.recClientArea.Width, yLocation);
                                        g.DrawString("0", fnt, myBrush,
                                                0, yLocation - 2);
                                    }
                                    else if (this.YMax > 0)
                                    {
                                        yLocation = this.GraphAreaTop + this.ClientAreaHeight - (this.YMin - this.YMin) * yAsPerMaxValueForGraph;
                                    }
                                    else
                                    {
                                        yLocation = this.GraphAreaTop + this.ClientAreaHeight - (this.YMax - this.YMin) * yAsPerMaxValueForGraph;
                                    }

                                    // graphDataLine starts at the first in-range value, and
                                    // labelYLocation is that value's y position. When the value
                                    // equals YMin, the ternary uses an offset of exactly 0 so that
                                    // the scale is not multiplied.
                                    float graphDataLine = data.First().value;
                                    labelYLocation = this.GraphAreaTop + this.ClientAreaHeight - (graphDataLine - this.YMin == 0 ? 0 : (graphDataLine - this.YMin) * yAsPerMaxValueForGraph);
                                    bool yLocationGreater = true;

                                    // When the series starts before the visible window, the code
                                    // scans backward from the last point at or before LastIndex,
                                    // skipping values equal to the first value. The first
                                    // differing value decides the direction: lower gives true,
                                    // higher gives false. For example, with first value 5, a later
                                    // 7 gives false. The scan never examines index 0, and it does
                                    // not run when no point qualifies (FindLastIndex returns -1).
                                    // Otherwise the sign of the first value decides.
                                    if (graphData.FirstIndex > data.First().startLevel)
                                    {
                                        int index = data.FindLastIndex(k => k.startLevel <= graphData.LastIndex);
                                        while (index > 0)
                                        {
                                            // data is indexed by position here, starting from the
                                            // last point at or before LastIndex.
                                            float currentData = data[index].value;
                                            if (currentData == graphDataLine)
                                            {
                                                index--;
                                            }
                                            else
                                            {
                                                if (currentData < graphDataLine)
                                                {
                                                    yLocationGreater = true;
                                                    break;
                                                }
                                                yLocationGreater = false;
                                                break;
                                            }
                                        }
                                    }
                                    else if (data.First().value >= 0)
                                    {
                                        yLocationGreater = true;
                                    }
                                    else
                                    {
                                        yLocationGreater = false;
                                    }

                                    //Find Starting Point and Draw Line
                                    int startingPoint = data[0].startLevel;
                                    // The first point's absolute bar index is turned into a
                                    // position within the visible window. For example, with
                                    // FirstIndex 100, a startLevel of 130 becomes 30. A startLevel
                                    // at or before FirstIndex becomes 0. When FirstIndex is 0, the
                                    // absolute index is used as it is.
                                    if (graphData.FirstIndex == 0)
                                    {
                                        startingPoint = data[0].startLevel;
                                    }
                                    else if (graphData.FirstIndex < startingPoint)
                                    {
                                        startingPoint = startingPoint - graphData.FirstIndex;
                                    }
                                    else
                                    {
                                        startingPoint = 0;
                                    }

                                    // Every point, including the first, goes to
                                    // DrawCumulativeLevel. The ref arguments let each call work
                                    // from the position, value, direction and bar left by the
                                    // previous call.
                                    data.ToList().ForEach(new Action<ResultData>((k) =>
                                        DrawCumulativeLevel(g, fnt, myBrush, k, yAsPerMaxValueForGraph, ref yLocation, ref graphDataLine, ref yLocationGreater, ref startingPoint, ref labelYLocation)));
                                }
                            }
                        }
                        else
                        {
                            if (data.Count() > 0)
                            {
                                int startingPoint = data[0].startLevel;
                                if (graphData.FirstIndex == 0)
                                {
                                    startingPoint = data[0].startLevel;
                                }
                                else if (graphData.FirstIndex < startingPoint)
                                {
                                    startingPoint = startingPoint - graphData.FirstIndex;
                                }
                                else
                                {
                                    startingPoint = 0;
                                }

                                // This one named series is placed one bar further right than the
                                // others.
                                if (graphName == "UNREADABLE_42621")
                                {
                                    startingPoint = startingPoint + 1;
                                }

                                // The first value is rounded to match the rounded scale. For
                                // example, 41.7 becomes 42; with a minimum of 0, a scale of 2, top
                                // 10 and height 220, it sits at 10 + 220 - 84 = 146.
                                float firstValue = Convert.ToSingle(Math.Round(Convert.ToDouble(data.First().value)).ToString());
                                labelYLocation = this.GraphAreaTop + this.ClientAreaHeight - (firstValue - float.Parse(minValueRounded.ToString()) != 0 ? (firstValue - float.Parse(minValueRounded.ToString())) * yAsPerMaxValueForGraph : 0);
                                // A NaN position, which a degenerate scale can produce, skips this
                                // series. The continue also skips the labelColumn increment below.
                                if (float.IsNaN(labelYLocation))
                                {
                                    continue;
                                }

                                // The x position is the center of the bar: left + bar * width -
                                // width / 2. For example, 40 + 30 * 6 - 3 = 217. The first point
                                // is used up here, which is why startingPoint advances and the
                                // helper receives the points from the second one on.
                                labelXLocation = this.GraphAreaLeft + startingPoint * barWidth - barWidth / 2f;
                                startingPoint++;

                                data.Skip(1).ToList().ForEach(new Action<ResultData>((k) =>
                                    DrawValueAreaLabel(g, fnt, myBrush, k, graphName, penListCopy, yAsPerMaxValueForGraph, barWidth, labelColumn, ref startingPoint, ref labelXLocation, ref labelYLocation)));
                            }

                            // The column advances once per labeled series, up to 2, so the fourth
                            // and later series share the third column.
                            if (labelColumn < 2)
                            {
                                labelColumn++;
                            }
                        }
                    }
                }
                else
                {
                    // The dashed line takes the color and width of upCCPen, which may be the
                    // TrendingOI pen set earlier. The pattern draws 5 units and leaves 17 blank,
                    // in multiples of the pen width.
                    linePen.Color = upCCPen.Color;
                    linePen.Width = upCCPen.Width;
                    linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    linePen.DashPattern = new float[] { 5, 17 };

                    foreach (string graphName in tmpResultData.Keys)
                    {
                        // These named series get no labels in this branch.
                        if (graphName == "UNREADABLE_42836" || graphName == "UNREADABLE_42841" || graphName == "UNREADABLE_45424" ||
                            graphName == "UNREADABLE_45713" || graphName == "UNREADABLE_45730")
                        {
                            continue;
                        }

                        List<ResultData> graphResultList = tmpResultData[graphName];
                        List<ResultData> allData;
                        lock (graphResultList)
                        {
                            allData = tmpResultData[graphName].ToList();
                        }
                        List<ResultData> data = allData.Where(k => k.value <= graphData.maxValue && k.value >= graphData.minValue).ToList();

                        // For TradersDynamicIndex on this node name, the min/max filter is undone
                        // and every point of the series is kept.
                        if (studyItem.Study == Constants.StudyType.TradersDynamicIndex)
                        {
                            if (string.Equals(parent.GraphData.NodeName, "UNREADABLE_39977"))
                            {
                                data = allData.ToList();
                            }
                        }

                        // This branch handles "OI" and one other series. "OI" is drawn only as a
                        // cumulative level. The other series is drawn as a plain level line
                        // without the direction scan. Neither advances labelColumn.
                        if (graphName == "OI" || graphName == "UNREADABLE_42634")
                        {
                            if (graphName == "OI")
                            {
                                if ((bool)studyItem.AdvanceSettings["D_Cumulative"] && data.Count() > 0)
                                {
                                    DottedPen.Color = ChartSettings.Current.LabelColor;
                                    DottedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    DottedPen.DashPattern = new float[] { 3, 3 };
                                    float yLocation = 0;
                                    if (this.YMax > 0 && this.YMin < 0)
                                    {
                                        yLocation = this.GraphAreaTop + this.ClientAreaHeight - (0 - this.YMin) * yAsPerMaxValueForGraph;
                                        g.DrawLine(DottedPen,
                                                    0, yLocation,
                                                    this.recClientArea.Width, yLocation);
                                        g.DrawString("0", fnt, myBrush,
                                                0, yLocation - 2);
                                    }
                                    else if (this.YMax > 0)
                                    {
                                        yLocation = this.GraphAreaTop + this.ClientAreaHeight - (this.YMin - this.YMin) * yAsPerMaxValueForGraph;
                                    }
                                    else
                                    {
                                        yLocation = this.GraphAreaTop + this.ClientAreaHeight - (this.YMax - this.YMin) * yAsPerMaxValueForGraph;
                                    }

                                    float graphDataLine = data.First().value;
                                    labelYLocation = this.GraphAreaTop + this.ClientAreaHeight - (graphDataLine - this.YMin == 0 ? 0 : (graphDataLine - this.YMin) * yAsPerMaxValueForGraph);
                                    bool yLocationGreater = true;

                                    // This is the same backward scan as in the graphing branch: it
                                    // stops at the first value that differs from the starting
                                    // value, and it never reads index 0.
                                    if (graphData.FirstIndex > data.First().startLevel)
                                    {
                                        int index = data.FindLastIndex(k => k.startLevel <= graphData.LastIndex);
                                        while (index > 0)
                                        {
                                            float currentData = data[index].value;
                                            if (currentData == graphDataLine)
                                            {
                                                index--;
                                            }
                                            else
                                            {
                                                if (currentData < graphDataLine)
                                                {
                                                    yLocationGreater = true;
                                                    break;
                                                }
                                                yLocationGreater = false;
                                                break;
                                            }
                                        }
                                    }
                                    else if (data.First().value >= 0)
                                    {
                                        yLocationGreater = true;
                                    }
                                    else
                                    {
                                        yLocationGreater = false;
                                    }

                                    int startingPoint = data[0].startLevel;
                                    if (graphData.FirstIndex == 0)
                                    {
                                        startingPoint = data[0].startLevel;
                                    }
                                    else if (graphData.FirstIndex < startingPoint)
                                    {
                                        startingPoint = startingPoint - graphData.FirstIndex;
                                    }
                                    else
                                    {
                                        startingPoint = 0;
                                    }

                                    data.ToList().ForEach(new Action<ResultData>((k) =>
                                        DrawCumulativeLevel(g, fnt, myBrush, k, yAsPerMaxValueForGraph, ref yLocation, ref graphDataLine, ref yLocationGreater, ref startingPoint, ref labelYLocation)));
                                }
                            }
                            else if (data.Count() > 0)
                            {
                                // The non-cumulative level uses the same zero baseline and
                                // starting position. It passes every point, including the first,
                                // to DrawLevelLine.
                                DottedPen.Color = ChartSettings.Current.LabelColor;
                                DottedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                DottedPen.DashPattern = new float[] { 3, 3 };
                                float yLocation = 0;
                                if (this.YMax > 0 && this.YMin < 0)
                                {
                                    yLocation = this.GraphAreaTop + this.ClientAreaHeight - (0 - this.YMin) * yAsPerMaxValueForGraph;
                                    g.DrawLine(DottedPen,
                                                0, yLocation,
                                                this.recClientArea.Width, yLocation);
                                    g.DrawString("0", fnt, myBrush,
                                            0, yLocation - 2);
                                }
                                else if (this.YMax > 0)
                                {
                                    yLocation = this.GraphAreaTop + this.ClientAreaHeight - (this.YMin - this.YMin) * yAsPerMaxValueForGraph;
                                }
                                else
                                {
                                    yLocation = this.GraphAreaTop + this.ClientAreaHeight - (this.YMax - this.YMin) * yAsPerMaxValueForGraph;
                                }

                                float graphDataLine = data.First().value;
                                labelYLocation = this.GraphAreaTop + this.ClientAreaHeight - (graphDataLine - this.YMin == 0 ? 0 : (graphDataLine - this.YMin) * yAsPerMaxValueForGraph);

                                int startingPoint = data[0].startLevel;
                                if (graphData.FirstIndex == 0)
                                {
                                    startingPoint = data[0].startLevel;
                                }
                                else if (graphData.FirstIndex < startingPoint)
                                {
                                    startingPoint = startingPoint - graphData.FirstIndex;
                                }
                                else
                                {
                                    startingPoint = 0;
                                }

                                // As with the shifts elsewhere, this series starts one bar to the
                                // right.
                                if (graphName == "UNREADABLE_42634")
                                {
                                    startingPoint = startingPoint + 1;
                                }

                                data.ToList().ForEach(new Action<ResultData>((k) =>
                                    DrawLevelLine(g, fnt, myBrush, k, yAsPerMaxValueForGraph, ref yLocation, ref graphDataLine, ref startingPoint, ref labelYLocation)));
                            }
                        }
                        else
                        {
                            if (data.Count() > 0)
                            {
                                int startingPoint = data[0].startLevel;
                                if (graphData.FirstIndex == 0)
                                {
                                    startingPoint = data[0].startLevel;
                                }
                                else if (graphData.FirstIndex < startingPoint)
                                {
                                    startingPoint = startingPoint - graphData.FirstIndex;
                                }
                                else
                                {
                                    startingPoint = 0;
                                }

                                if (graphName == "UNREADABLE_42621")
                                {
                                    startingPoint = startingPoint + 1;
                                }

                                // These two series are shifted one bar to the right. A name that
                                // matched the earlier test as well would be shifted twice.
                                if (graphName == "UNREADABLE_42296" || graphName == "UNREADABLE_42313")
                                {
                                    startingPoint = startingPoint + 1;
                                }

                                // The last bar index is passed on unchanged to every
                                // DrawResultLabel call.
                                int lastStartLevel = data.Last().startLevel;
                                float firstValue = data.First().value;
                                // This branch maps with the unrounded YMin. For example, with
                                // first value 75, YMin 50, scale 2, top 10 and height 220: 10 +
                                // 220 - 50 = 180.
                                labelYLocation = this.GraphAreaTop + this.ClientAreaHeight - (firstValue - float.Parse(this.YMin.ToString()) != 0 ? (firstValue - float.Parse(this.YMin.ToString())) * yAsPerMaxValueForGraph : 0);
                                // A NaN or infinite position, from a zero or degenerate value
                                // range, skips the series without advancing labelColumn.
                                if (float.IsNaN(labelYLocation) || float.IsInfinity(labelYLocation))
                                {
                                    continue;
                                }

                                labelXLocation = this.GraphAreaLeft + startingPoint * barWidth - barWidth / 2f;
                                startingPoint++;

                                // For TradersDynamicIndex on this node, the points are spread
                                // evenly over the client width minus 5, starting again at bar 0.
                                // For example, width 505 with 100 points gives 5 pixels each.
                                // labelXLocation has already been set from the old width.
                                if (studyItem.Study == Constants.StudyType.TradersDynamicIndex)
                                {
                                    if (string.Equals(parent.GraphData.NodeName, "UNREADABLE_39977"))
                                    {
                                        barWidth = (this.RecClientArea.Width - 5f) / data.Count;
                                        startingPoint = 0;
                                    }
                                }

                                // Each remaining point goes to DrawResultLabel together with the
                                // dashed linePen and the shared ref position.
                                data.Skip(1).ToList().ForEach(new Action<ResultData>((k) =>
                                    DrawResultLabel(g, fnt, myBrush, linePen, k, graphName, yAsPerMaxValueForGraph, barWidth, labelColumn, lastStartLevel, ref startingPoint, ref labelXLocation, ref labelYLocation)));
                            }

                            if (labelColumn < 2)
                            {
                                labelColumn++;
                            }
                        }
                    }
                }
                #endregion

                // The name is lowercased before these substring tests. When the range spans zero,
                // a dotted zero line and a "0" label are drawn. An infinite position returns at
                // once, which also skips the level lines below.
                if (tmpStr.ToLower().Contains("UNREADABLE_30896") || tmpStr.ToLower().Contains("UNREADABLE_36863") ||
                    tmpStr.ToLower().Contains("UNREADABLE_2893") || tmpStr.ToLower().Contains("UNREADABLE_45763"))
                {
                    DottedPen.Color = ChartSettings.Current.LabelColor;
                    DottedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    DottedPen.DashPattern = new float[] { 3, 3 };
                    if (this.YMax > 0 && this.YMin < 0)
                    {
                        float zeroLineYLocation = this.GraphAreaTop + this.ClientAreaHeight - (0 - this.YMin) * yAsPerMaxValueForGraph;
                        if (float.IsInfinity(zeroLineYLocation))
                        {
                            return;
                        }
                        g.DrawLine(DottedPen, 0, zeroLineYLocation, this.recClientArea.Width, zeroLineYLocation);
                        g.DrawString("0", fnt, myBrush, 0, zeroLineYLocation - 2);
                    }
                }

                // For these names, three level values and four display flags are read from the
                // study's advanced settings. The conversions throw if a value cannot be converted,
                // and the handlers below log that.
                if (tmpStr.ToLower().Contains("UNREADABLE_33670") || tmpStr.ToLower().Contains("UNREADABLE_2977") ||
                    tmpStr.ToLower().Contains("UNREADABLE_36870") || tmpStr.ToLower().Contains("UNREADABLE_38219") ||
                    tmpStr.ToLower().Contains("UNREADABLE_3185") || tmpStr.ToLower().Contains("UNREADABLE_45792") ||
                    tmpStr.ToLower().Contains("UNREADABLE_39822".ToLowerInvariant()))
                {
                    float firstLevel = Convert.ToSingle(((IStudy)this.graphInst).AdvanceSettings["UNREADABLE_34016"]);
                    float secondLevel = Convert.ToSingle(((IStudy)this.graphInst).AdvanceSettings["UNREADABLE_34037"]);
                    float thirdLevel = Convert.ToSingle(((IStudy)this.graphInst).AdvanceSettings["UNREADABLE_30159"]);
                    bool showLevels = Convert.ToBoolean(((IStudy)this.graphInst).AdvanceSettings["UNREADABLE_34054"]);
                    bool showFirstLevel = Convert.ToBoolean(((IStudy)this.graphInst).AdvanceSettings["UNREADABLE_34073"]);
                    bool showSecondLevel = Convert.ToBoolean(((IStudy)this.graphInst).AdvanceSettings["UNREADABLE_34096"]);
                    bool showThirdLevel = Convert.ToBoolean(((IStudy)this.graphInst).AdvanceSettings["UNREADABLE_34119"]);

                    // showLevels is the master switch; when it is false, none of the three levels
                    // are drawn, whatever their own flags say.
                    if (showLevels)
                    {
                        // Because && binds tighter than ||, the first level is drawn when its flag
                        // is set or when the name matches none of the listed names. Names outside
                        // that list always get it.
                        if (showFirstLevel || !tmpStr.ToLower().Contains("UNREADABLE_36870") && !tmpStr.ToLower().Contains("UNREADABLE_2977") &&
                            !tmpStr.ToLower().Contains("UNREADABLE_33670") && !tmpStr.Contains("UNREADABLE_39822") &&
                            !tmpStr.ToLower().Contains("UNREADABLE_3185") && !tmpStr.ToLower().Contains("UNREADABLE_45792") &&
                            !tmpStr.ToLower().Contains("UNREADABLE_38219"))
                        {
                            // A level is drawn only when it lies strictly between YMin and YMax; a
                            // level exactly on either bound is left out.
                            if (firstLevel < this.YMax)
                            {
                                if (firstLevel > this.YMin)
                                {
                                    // Level lines are measured from ClientAreaTop. For example,
                                    // level 70 with YMin 0, scale 2, top 10 and height 220 sits at
                                    // 10 + 220 - 140 = 90.
                                    float yLocation = this.ClientAreaTop + this.ClientAreaHeight - (firstLevel - this.YMin) * yAsPerMaxValueForGraph;
                                    DottedPen.Color = ChartSettings.Current.LabelColor;
                                    DottedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    DottedPen.DashPattern = new float[] { 3, 3 };
                                    // An infinite position ends the method here, so the second and
                                    // third levels are not drawn either.
                                    if (float.IsInfinity(yLocation))
                                    {
                                        return;
                                    }
                                    g.DrawLine(DottedPen, 0, yLocation, this.ClientAreaWidth, yLocation);
                                    g.DrawString(firstLevel.ToString(), fnt, myBrush, 0, yLocation - 2);
                                }
                            }
                        }

                        // The second level uses the same rule as the first: its own flag, or a
                        // name outside the listed set.
                        if (showSecondLevel || !tmpStr.ToLower().Contains("UNREADABLE_36870") && !tmpStr.ToLower().Contains("UNREADABLE_2977") &&
                            !tmpStr.ToLower().Contains("UNREADABLE_33670") && !tmpStr.Contains("UNREADABLE_39822") &&
                            !tmpStr.ToLower().Contains("UNREADABLE_3185") && !tmpStr.ToLower().Contains("UNREADABLE_45792") &&
                            !tmpStr.ToLower().Contains("UNREADABLE_38219"))
                        {
                            if (secondLevel < this.YMax)
                            {
                                if (secondLevel > this.YMin)
                                {
                                    float yLocation = this.ClientAreaTop + this.ClientAreaHeight - (secondLevel - this.YMin) * yAsPerMaxValueForGraph;
                                    DottedPen.Color = ChartSettings.Current.LabelColor;
                                    DottedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    DottedPen.DashPattern = new float[] { 3, 3 };
                                    g.DrawLine(DottedPen, 0, yLocation, this.ClientAreaWidth, yLocation);
                                    // The line is always drawn, but its text appears only when the
                                    // level is more than 8 units above YMin or the name equals the
                                    // given literal. This keeps the text away from the bottom
                                    // edge.
                                    if (secondLevel > this.YMin + 8f || tmpStr.Equals("UNREADABLE_39831"))
                                    {
                                        g.DrawString(secondLevel.ToString(), fnt, myBrush, 0, yLocation - 3);
                                    }
                                }
                            }
                        }

                        // The third level depends only on its own flag; there is no fallback based
                        // on the name.
                        if (showThirdLevel)
                        {
                            if (thirdLevel < this.YMax)
                            {
                                if (thirdLevel > this.YMin)
                                {
                                    float yLocation = this.ClientAreaTop + this.ClientAreaHeight - (thirdLevel - this.YMin) * yAsPerMaxValueForGraph;
                                    DottedPen.Color = ChartSettings.Current.LabelColor;
                                    DottedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    DottedPen.DashPattern = new float[] { 3, 3 };
                                    g.DrawLine(DottedPen, 0, yLocation, this.ClientAreaWidth, yLocation);
                                    // The third level's text follows the same 8-unit margin rule
                                    // as the second level's.
                                    if (thirdLevel > this.YMin + 8f || tmpStr.Equals("UNREADABLE_39831"))
                                    {
                                        g.DrawString(thirdLevel.ToString(), fnt, myBrush, 0, yLocation - 3);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException aoorEx)
            {
                // The three handlers log in the same way: the exception text and trace are set
                // into a message template together with the study name.
                // ArgumentOutOfRangeException can come from indexing a series, and
                // InvalidOperationException from First() or Last() on an empty sequence.
                GeneralEvents.Reference.lg(this, logs.ReplaceString(logs.ReplaceString(aoorEx), "UNREADABLE_45811", s, logs.Trace(aoorEx)));
            }
            catch (InvalidOperationException ioEx)
            {
                GeneralEvents.Reference.lg(this, logs.ReplaceString(logs.ReplaceString(ioEx), "UNREADABLE_45811", s, logs.Trace(ioEx)));
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.lg(this, logs.ReplaceString(logs.ReplaceString(exc), "UNREADABLE_45811", s, logs.Trace(exc)));
            }
            finally
            {
                // Only the objects this method created are disposed here. The field pens in
                // penlist, DottedPen and CloudPen stay alive for later draws.
                if (fnt != null)
                {
                    fnt.Dispose();
                }
                if (myBrush != null)
                {
                    myBrush.Dispose();
                }
                if (linePen != null)
                {
                    linePen.Dispose();
                }
                if (lineBrush != null)
                {
                    lineBrush.Dispose();
                }
            }
        }
    }
}
