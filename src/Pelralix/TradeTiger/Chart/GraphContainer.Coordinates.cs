/*
 * Converts between a chart control's pixel positions and its data space: bar indices to x
 * positions, values on a named sub-graph to y positions, and pixel positions back to bar indices
 * and values. X positions come from graphData.StartRecord and steps of atl measured from Left. Y
 * positions are scaled, linearly or on a log scale, between a sub-graph's DataLowValue and
 * DataHighValue and its client area. GetLineFromStudies and GetZoneRectangle combine these
 * conversions to turn a drawing tool's stored anchors into a pixel Line or Rectangle. Every method
 * catches exceptions, logs them through LoggerHandler and returns a neutral result (null, 0 or an
 * empty Rectangle) instead of throwing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using C = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region DrawingFrom Studies

        /// <summary>
        /// Finds the first tool in lstTools whose GraphName equals SubGraphName and turns its two
        /// anchors into a pixel Line on the study that GetStudyName reports for it. A line is
        /// returned only when all four coordinates pass the sentinel checks. Otherwise the switch
        /// breaks and the zone/target section below gets its chance, so one call may return a line
        /// built from a different tool than the one named. When nothing qualifies the result is
        /// null.
        /// </summary>
        private Line GetLineFromStudies(string SubGraphName)
        {
            try
            {
                Line _line = null;
                float x, y1, x1, y2;
                // With an empty lstTools the per-tool switch is skipped and only the zone/target
                // check below runs.
                if (lstTools.Count > 0)
                {
                    ITool tol = lstTools.FirstOrDefault(tool => tool.GraphName == SubGraphName);
                    if (tol != null)
                    {
                        switch (tol.ToolType)
                        {
                            case C.ToolType.Line:
                            case C.ToolType.TrendlineTool:
                                // This is a direct cast, so a tool whose ToolType says Line but
                                // which is not a TTTrendLineNew throws InvalidCastException, and
                                // the outer catch turns that into a null result.
                                TTTrendLineNew _trend = (TTTrendLineNew)tol;
                                string trendStudyName = GetStudyName(_trend);
                                // An empty or whitespace study name skips this tool and falls
                                // through to the zone/target section rather than returning.
                                if (trendStudyName.Trim().Length > 0)
                                {
                                    int index1 = 0;
                                    int index2 = 0;
                                    // Trendline anchors are stored as times and must be turned
                                    // into bar indices first. For non-Candle data the anchor's own
                                    // graph name is passed, and for Candle data an empty name.
                                    if (WindowGraphData.WindowGraphDataType != C.GraphDataType.Candle)
                                    {
                                        index1 = GetIndexFromActualDateTime(Convert.ToInt32(_trend.Point1Time), _trend.Point1GraphName);
                                    }
                                    else
                                    {
                                        index1 = GetIndexFromActualDateTime(Convert.ToInt32(_trend.Point1Time), "");
                                    }

                                    if (WindowGraphData.WindowGraphDataType != C.GraphDataType.Candle)
                                    {
                                        index2 = GetIndexFromActualDateTime(Convert.ToInt32(_trend.Point2Time), _trend.Point2GraphName);
                                    }
                                    else
                                    {
                                        index2 = GetIndexFromActualDateTime(Convert.ToInt32(_trend.Point2Time), "");
                                    }

                                    // Only the Pivot study shifts the indices by the tool's effect
                                    // offsets before conversion. Example: index1 = 10 with
                                    // EffectPointXValue = 2 places the first point at the x of bar
                                    // 12.
                                    if (trendStudyName == "Pivot")
                                    {
                                        x = GetXFromINDEX(index1 + _trend.EffectPointXValue);
                                        x1 = GetXFromINDEX(index2 + _trend.EffectPoint2XValue);
                                    }
                                    else
                                    {
                                        x = GetXFromINDEX(index1);
                                        x1 = GetXFromINDEX(index2);
                                    }
                                    // The y values are truncated to int before the -1 checks.
                                    // GetYFromVAL returns 0, not -1, for an unknown or unset
                                    // graph, so such a point still passes.
                                    y1 = (int)GetYFromVAL(_trend.Point1Value, trendStudyName);
                                    y2 = (int)GetYFromVAL(_trend.Point2Value, trendStudyName);


                                    // -99999 is what GetXFromINDEX returns for index -1, so an
                                    // anchor time that maps to index -1 rejects the line here. The
                                    // other tool cases below check only -1.
                                    if (x != -99999 && x1 != -99999 && x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                    {
                                        _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                        return _line;
                                    }
                                }
                                break;
                            // Retracements, like the Fibonacci and rectangle tools below, store
                            // bar indices directly, so no time-to-index step is needed.
                            case C.ToolType.ReTracement:
                                ReTracementLineNew _retracement = (ReTracementLineNew)tol;
                                string retracementStudyName = GetStudyName(_retracement);
                                if (retracementStudyName.Trim().Length > 0)
                                {
                                    x = GetXFromINDEX(_retracement.BarIndex);
                                    y1 = (int)GetYFromVAL(_retracement.Point1, retracementStudyName);
                                    x1 = GetXFromINDEX(_retracement.Point2BarIndex);
                                    y2 = (int)GetYFromVAL(_retracement.Point2, retracementStudyName);

                                    if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                    {
                                        _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                        return _line;
                                    }
                                }
                                break;
                            case C.ToolType.FibonacciFan:
                                FibonacciFan _fibFan = (FibonacciFan)tol;
                                string fibFanStudyName = GetStudyName(_fibFan);
                                if (fibFanStudyName.Trim().Length > 0)
                                {
                                    x = GetXFromINDEX(_fibFan.FirstBar);
                                    y1 = (int)GetYFromVAL(_fibFan.FirstVal, fibFanStudyName);
                                    x1 = GetXFromINDEX(_fibFan.LastBar);
                                    y2 = (int)GetYFromVAL(_fibFan.LastVal, fibFanStudyName);

                                    if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                    {
                                        _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                        return _line;
                                    }
                                }
                                break;
                            case C.ToolType.FibonacciArc:
                                FibonacciArc _fibArc = (FibonacciArc)tol;
                                string fibArcStudyName = GetStudyName(_fibArc);
                                if (fibArcStudyName.Trim().Length > 0)
                                {
                                    x = GetXFromINDEX(_fibArc.SBarIndex);
                                    y1 = (int)GetYFromVAL(_fibArc.SValue, fibArcStudyName);
                                    x1 = GetXFromINDEX(_fibArc.EBarIndex);
                                    y2 = (int)GetYFromVAL(_fibArc.EValue, fibArcStudyName);

                                    if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                    {
                                        _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                        return _line;
                                    }
                                }
                                break;
                            // Circles and extensions share one anchor layout and are both cast to
                            // FibonacciExtensionLineNew.
                            case C.ToolType.FibonacciCircle:
                            case C.ToolType.FibonacciExtension:
                                FibonacciExtensionLineNew _fibExtn = (FibonacciExtensionLineNew)tol;
                                string fibExtnStudyName = GetStudyName(_fibExtn);
                                if (fibExtnStudyName.Trim().Length > 0)
                                {
                                    x = GetXFromINDEX(_fibExtn.BarIndex1);
                                    y1 = (int)GetYFromVAL(_fibExtn.Point1, fibExtnStudyName);
                                    x1 = GetXFromINDEX(_fibExtn.BarIndex2);
                                    y2 = (int)GetYFromVAL(_fibExtn.Point2, fibExtnStudyName);

                                    if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                    {
                                        _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                        return _line;
                                    }
                                }
                                break;
                            case C.ToolType.FibonacciTimeZone:
                                // Unlike the direct casts above, a type mismatch here returns null
                                // at once and skips the zone/target section entirely.
                                FibonacciTime _fibTime = tol as FibonacciTime;
                                if (_fibTime == null)
                                {
                                    return _line;
                                }
                                string fibTimeStudyName = GetStudyName(_fibTime);
                                if (fibTimeStudyName.Trim().Length > 0)
                                {
                                    x = GetXFromINDEX(_fibTime.FirstBar);
                                    y1 = (int)GetYFromVAL(_fibTime.FirstVal, fibTimeStudyName);
                                    x1 = GetXFromINDEX(_fibTime.LastBar);
                                    y2 = (int)GetYFromVAL(_fibTime.LastVal, fibTimeStudyName);

                                    if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                    {
                                        _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                        return _line;
                                    }
                                }
                                break;
                            case C.ToolType.RectangleTool:
                                // Same pattern as the time-zone case: a mismatched type returns
                                // null immediately instead of throwing.
                                RectangleBox _rectBox = tol as RectangleBox;
                                if (_rectBox == null)
                                {
                                    return _line;
                                }
                                string rectBoxStudyName = GetStudyName(_rectBox);
                                if (rectBoxStudyName.Trim().Length > 0)
                                {
                                    x = GetXFromINDEX(_rectBox.point1BarIndex);
                                    y1 = (int)GetYFromVAL(_rectBox.point1Value, rectBoxStudyName);
                                    x1 = GetXFromINDEX(_rectBox.point2BarIndex);
                                    y2 = (int)GetYFromVAL(_rectBox.point2Value, rectBoxStudyName);

                                    if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                    {
                                        _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                        return _line;
                                    }
                                }
                                break;
                        }
                    }

                }

                // The zone/target section is entered when any ZoneRectangle, Target1 or Target2
                // tool exists. Inside, it then requires a ZoneRectangleNew and chooses its branch
                // by that zone's ToolType.
                if (lstTools.Where(tool => tool is ZoneRectangle).Count() > 0 || (lstTools.Where(tool => tool is Target1).Count() > 0 ||
                                                                                 lstTools.Where(tool => tool is Target2).Count() > 0))
                {
                    if (lstTools.Where(tool => tool is ZoneRectangleNew).Count() > 0)
                    {
                        ITool _tool = lstTools.FirstOrDefault(tool => tool is ZoneRectangleNew);
                        if (_tool != null)
                        {
                            Rectangle graphRect;
                            switch (_tool.ToolType)
                            {
                                // Every target case uses the first Target1New in lstTools. Each
                                // case draws a horizontal line at that tool's Point1 value, from
                                // its bar to the right edge of the study's DrawingRectangle, so y1
                                // and y2 are always equal.
                                case C.ToolType.TargetZone1:
                                case C.ToolType.UpTargetZone:
                                    Target1New _T1Tool = (Target1New)lstTools.FirstOrDefault(tool => tool is Target1New);
                                    string t1StudyName = GetStudyName(_T1Tool);
                                    if (t1StudyName.Trim().Length > 0)
                                    {
                                        x = GetXFromINDEX(_T1Tool.BarIndex);
                                        y1 = (int)GetYFromVAL(_T1Tool.Point1, t1StudyName);
                                        graphRect = graphInstContainer[t1StudyName].DrawingRectangle;
                                        // The end x is taken from the study rectangle's pixel
                                        // edge, not from a bar index, so the line always reaches
                                        // the right border of the drawing area.
                                        x1 = graphRect.Right;
                                        y2 = (int)GetYFromVAL(_T1Tool.Point1, t1StudyName);

                                        if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                        {
                                            _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                            return _line;
                                        }
                                    }
                                    break;
                                case C.ToolType.TargetZone2:
                                    Target1New _T2Tool = (Target1New)lstTools.FirstOrDefault(tool => tool is Target1New);
                                    string t2StudyName = GetStudyName(_T2Tool);
                                    if (t2StudyName.Trim().Length > 0)
                                    {
                                        x = GetXFromINDEX(_T2Tool.BarIndex);
                                        y1 = (int)GetYFromVAL(_T2Tool.Point1, t2StudyName);
                                        graphRect = graphInstContainer[t2StudyName].DrawingRectangle;
                                        x1 = graphRect.Right;
                                        y2 = (int)GetYFromVAL(_T2Tool.Point1, t2StudyName);

                                        if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                        {
                                            _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                            return _line;
                                        }
                                    }
                                    break;
                                case C.ToolType.DownTargetZone:
                                    Target1New _T3Tool = (Target1New)lstTools.FirstOrDefault(tool => tool is Target1New);
                                    string t3StudyName = GetStudyName(_T3Tool);
                                    if (t3StudyName.Trim().Length > 0)
                                    {
                                        x = GetXFromINDEX(_T3Tool.BarIndex);
                                        y1 = (int)GetYFromVAL(_T3Tool.Point1, t3StudyName);
                                        graphRect = graphInstContainer[t3StudyName].DrawingRectangle;
                                        x1 = graphRect.Right;
                                        y2 = (int)GetYFromVAL(_T3Tool.Point1, t3StudyName);

                                        if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                        {
                                            _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                            return _line;
                                        }
                                    }
                                    break;
                                case C.ToolType.OffMarket:
                                    Target1New _T4Tool = (Target1New)lstTools.FirstOrDefault(tool => tool is Target1New);
                                    string t4StudyName = GetStudyName(_T4Tool);
                                    if (t4StudyName.Trim().Length > 0)
                                    {
                                        x = GetXFromINDEX(_T4Tool.BarIndex);
                                        y1 = (int)GetYFromVAL(_T4Tool.Point1, t4StudyName);
                                        graphRect = graphInstContainer[t4StudyName].DrawingRectangle;
                                        x1 = graphRect.Right;
                                        y2 = (int)GetYFromVAL(_T4Tool.Point1, t4StudyName);

                                        if (x != -1 && y1 != -1 && x1 != -1 && y2 != -1)
                                        {
                                            _line = new Line(new Point((int)x, (int)y1), new Point((int)x1, (int)y2));
                                            return _line;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                return _line;
            }
            catch (ArgumentNullException ane)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this,$"{ane.Message}: {ane.InnerException}");
                return null;
            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this,$"{ex.Message}: {ex.InnerException}");
                return null;
            }
        }

        /// <summary>
        /// Builds the pixel rectangle of the selected support or resistance zone. Bar positions
        /// come through GetXFromActualDateTime on each point's graph name, and both prices are
        /// scaled on the "Candle" sub-graph. Any other selection, no selection, or an exception
        /// gives an empty Rectangle.
        /// </summary>
        private Rectangle GetZoneRectangle()
        {
            try
            {
                if (this.SelectedTool != null)
                {
                    switch (this.SelectedTool.ToolType)
                    {
                        case C.ToolType.SupportZone:
                        case C.ToolType.ResistancZone:
                            ZoneRectangleNew _zoneRectangleTool = (ZoneRectangleNew)this.SelectedTool;
                            int left = (int)this.GetXFromActualDateTime(Convert.ToInt32(_zoneRectangleTool.BarIndex), _zoneRectangleTool.Point1GraphName);
                            int right = (int)this.GetXFromActualDateTime(Convert.ToInt32(_zoneRectangleTool.BarIndex2), _zoneRectangleTool.Point2GraphName);
                            int top = (int)this.GetYFromVAL(_zoneRectangleTool.Point1, "Candle");
                            int bottom = (int)this.GetYFromVAL(_zoneRectangleTool.Point2, "Candle");

                            // The origin is always (left, top), taken from BarIndex and Point1,
                            // and the sizes are absolute differences. Example: top = 50 and bottom
                            // = 120 give a height of 70 whichever point is higher.
                            Rectangle rectangle = new Rectangle(left, top, Math.Abs(left - right), Math.Abs(top - bottom));
                            return rectangle;
                        default:
                            return new Rectangle();
                    }
                }
                return new Rectangle();
            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, null, $"{ex.Message}: {ex.InnerException}");
                return new Rectangle();
            }
        }
        #endregion

        #region GetYFromVAL
        /// <summary>
        /// Returns the x of the centre of bar index. Bars at or after StartRecord count forward
        /// from Left and earlier bars count backward, so the result is continuous. Example: Left =
        /// 0, StartRecord = 10, atl = 8 gives index 12 -&gt; 3*8 - 4 = 20, index 10 -&gt; 4, index
        /// 9 -&gt; -8 + 4 = -4 and index 7 -&gt; -20.
        /// </summary>
        public float GetXFromINDEX(int index)
        {
            try
            {
                // Index -1 returns -99999 rather than a position, and GetLineFromStudies checks
                // for that value.
                if (index == -1)
                {
                    return -99999f;
                }

                if (index < this.graphData.StartRecord)
                {
                    return this.Left - ((this.graphData.StartRecord - index) * atl) + (atl / 2);
                }
                else
                {
                    return this.Left + ((index - (this.graphData.StartRecord) + 1) * atl) - (atl / 2);
                }

            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this, $"Error:{ex.Message}: {ex.InnerException}");
                return 0;
            }
        }

        /// <summary>
        /// Converts through GetIndexFromActualDateTime and then GetXFromINDEX. A failing index
        /// lookup therefore gives 0, or -99999 when the index comes back as -1.
        /// </summary>
        internal float GetXFromActualDateTime(int dateTime, string SubGraphName)
        {
            try
            {
                return GetXFromINDEX(GetIndexFromActualDateTime(dateTime, SubGraphName));
            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, null, $"Exception : {ex.Message}: {ex.InnerException}");
                return 0;
            }
        }

        /// <summary>
        /// Maps a value to a pixel y on the named sub-graph: y = ClientAreaTop + ClientAreaHeight -
        /// (val - low) * scale, where scale = (GraphBottom - ClientRectangle.Top) / (high - low).
        /// Example: ClientAreaTop = 0, ClientAreaHeight = 200, ClientRectangle.Top = 0, GraphBottom
        /// = 200, low = 100, high = 200 and val = 175 give 200 - 75*2 = 50. A null or unknown name,
        /// a null graph, or either bound equal to -9999 returns 0.
        /// </summary>
        internal float GetYFromVAL(float val, string SubGraphName)
        {
            GraphDesigner grph;
            float lVal, hVal, lTParam, act;
            try
            {
                if (SubGraphName == null || !graphInstContainer.ContainsKey(SubGraphName))
                {
                    return 0;
                }
                grph = graphInstContainer[SubGraphName];
                if (grph != null && (grph.DataLowValue != -9999 && grph.DataHighValue != -9999))
                {
                    lVal = grph.DataLowValue;
                    hVal = grph.DataHighValue;
                    if (grph.LogScale)
                    {
                        // A negative low bound is overwritten on the graph itself with 0.01, so
                        // the change persists for later calls. A low bound of exactly 0 is left as
                        // is, and Math.Log(0) gives negative infinity. A zero or negative val
                        // gives negative infinity or NaN from Math.Log.
                        if (grph.DataLowValue < 0)
                        {
                            grph.DataLowValue = 0.01f;
                        }
                        lVal = (float)Math.Log((grph.DataLowValue));
                        hVal = (float)Math.Log((grph.DataHighValue));
                        act = (float)Math.Log((val));
                    }
                    else
                    {
                        act = val;
                    }
                    float upper = grph.ClientRectangle.Top;
                    float lower = grph.GraphBottom;


                    // When high equals low this float division gives infinity. The ternary below
                    // then makes a value equal to low map to the bottom of the client area instead
                    // of producing NaN from 0 times infinity.
                    lTParam = ((lower - upper) / (hVal - lVal));
                    return grph.ClientAreaTop + grph.ClientAreaHeight - ((act - lVal) == 0 ? 0 : (act - lVal) * lTParam);
                }
                return 0;
            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this, $"Error:{ex.Message}: {ex.InnerException}");
                return 0;
            }
        }

        /// <summary>
        /// Clamps index to the last entry of lstPriceDataFut, so with an empty list it becomes -1.
        /// For indicator values (isInd), a Line child graph replaces val with that bar's LastPrice.
        /// Other child types replace it with GetValFromHorLine, fed the y of the original val. The
        /// final y is returned as an absolute value.
        /// </summary>
        private float GetYFromVAL(int index, float val, bool isInd, string Name)
        {
            try
            {
                if (index > lstPriceDataFut.Count - 1)
                {
                    index = lstPriceDataFut.Count - 1;
                }
                GraphDesigner gra = graphInstContainer[Name];

                if (isInd)
                {
                    if (gra.GraphChildType == WinFormChartConstant.GraphType.Line)
                    {
                        val = (float)(lstPriceDataFut[index].LastPrice);
                    }
                    else
                    {
                        val = GetValFromHorLine(index, (int)GetYFromVAL(val, Name), Name, isInd);
                    }
                }
                return Math.Abs(GetYFromVAL(val, Name));
            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this, $"Error:{ex.Message}: {ex.InnerException}");
                return 0;
            }
        }

        #endregion

        #region GetActValYPoint

        /// <summary>
        /// Inverse of GetYFromVAL: turns a pixel y on the named sub-graph back into a data value. A
        /// name not in graphInstContainer is looked up through GetGraphByName, and a null name or a
        /// failed lookup gives 0.
        /// </summary>
        public float GetActVal4mPointY(int y, string SubGraphName)
        {
            try
            {
                if (SubGraphName == null)
                {
                    return 0;
                }
                float lTParam = 0;
                float act = 0;

                GraphDesigner graph;

                if (!graphInstContainer.ContainsKey(SubGraphName))
                {
                    if ((graph = GetGraphByName(SubGraphName)) == null)
                    {
                        LoggerHandler.Instance.Info(GeneralEvents.Reference, this, "subGraph null error");
                        return 0;
                    }
                }
                else
                {
                    graph = graphInstContainer[SubGraphName];
                }

                // The log branch inverts the log mapping and exponentiates. Example: client area
                // 0-200, ClientRectangle.Top = 0, GraphBottom = 200, low = 1 (log 0), high = e^2
                // (log 2) and y = 100 give scale 100, then act = 100/100 + 0 = 1 and a result of e
                // ≈ 2.718. Unlike GetYFromVAL, this branch does not clamp a negative low bound.
                if (graph.LogScale)
                {
                    float lVal = (float)Math.Log((graph.DataLowValue));
                    float hVal = (float)Math.Log((graph.DataHighValue));
                    float upper = graph.ClientRectangle.Top;
                    float lower = graph.GraphBottom;


                    lTParam = ((lower - upper) / (hVal - lVal));
                    act = ((graph.ClientAreaTop + graph.ClientAreaHeight) - y) / lTParam + lVal;

                    return (float)Math.Exp((act));
                }
                else
                {
                    // The linear branch scales by GraphBottom - ClientRectangle.Top, as GetYFromVAL
                    // does. Example: Top=0, Height=200, ClientRectangle.Top=0, GraphBottom=200,
                    // low=100, high=200, y=100 gives (200-100)/2 + 100 = 150.
                    lTParam = (graph.GraphBottom - graph.ClientRectangle.Top) / (graph.DataHighValue - graph.DataLowValue);
                    act = ((graph.ClientAreaTop + graph.ClientAreaHeight) - y) / lTParam + graph.DataLowValue;
                    return act;
                }

            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this, $"Error:{ex.Message}: {ex.InnerException}");
                return 0;
            }

        }

        #endregion

        #region GetIndexFromX

        /// <summary>
        /// Turns a pixel x into a bar index with floor((x - Left) / atl) + StartRecord, the inverse
        /// of GetXFromINDEX. Example: Left = 0, atl = 8, StartRecord = 10 and x = 20 give
        /// floor(2.5) + 10 = 12. A result of 0 or less returns 0. Larger results are clamped to the
        /// data set of the current sub-graph.
        /// </summary>
        internal int GetINDEXFromX(int x, bool isTrendPoint = false)
        {
            try
            {
                int barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                if (barIndex > 0)
                {
                    // A missing or unknown SubGraphName is replaced on the control itself with the
                    // Candle graph's name, so later calls use it too.
                    if (this.SubGraphName == null || !graphInstContainer.ContainsKey(this.SubGraphName))
                    {
                        SubGraphName = GetGraphByName("Candle").Name;
                    }
                    // The name checks come before the ChartType check, so a Candle sub-graph on a
                    // HeikinAshi chart is clamped by PriceDataItems in this branch. The upper
                    // limit is PriceDataItems.Count + ExtraBarsInFront.Count - 1, and it is
                    // applied only when graphGeneralInfo is set.
                    if (this.SubGraphName == null || this.SubGraphName == "Candle" || this.SubGraphName == "Renko" || this.SubGraphName == "Kagi")
                    {
                        barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                        barIndex = barIndex < 0 ? 0 : barIndex;

                        if (this.graphGeneralInfo != null)
                        {
                            barIndex = barIndex >= ((graphGeneralInfo.GraphData.PriceDataItems.Count) + (ExtraBarsInFront.Count)) ? ((graphGeneralInfo.GraphData.PriceDataItems.Count) + (ExtraBarsInFront.Count) - 1) : barIndex;
                        }

                        return barIndex;
                    }
                    else if (this.ChartType == WinFormChartConstant.ChartType.HeikinAshi)
                    {
                        // The Heikin-Ashi upper limit comes from the result list of the HeikinAshi
                        // object tagged on the Candle graph. When that tag is not a HeikinAshi, no
                        // upper clamp is applied.
                        HeikinAshi Ha = graphInstContainer[GetGraphByName("Candle").Name].Tag as HeikinAshi;

                        barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                        barIndex = barIndex < 0 ? 0 : barIndex;
                        if (this.graphGeneralInfo != null && Ha != null)
                        {
                            barIndex = barIndex >= (Ha.GraphInputData.HAResultItem.Count) + (ExtraBarsInFront.Count) ?
                                (Ha.GraphInputData.HAResultItem.Count) + (ExtraBarsInFront.Count) - 1 : barIndex;
                        }

                        return barIndex;
                    }
                    else if (this.SubGraphName.Contains(WinFormChartConstant.Study.TTOverlay))
                    {
                        // Overlay studies clamp to the study's own DrawableOutput. An empty output
                        // leaves the index unclamped.
                        IStudy ownStudy = (IStudy)graphInstContainer[this.SubGraphName].Tag;

                        barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                        barIndex = barIndex < 0 ? 0 : barIndex;
                        if ((ownStudy.DrawableOutput.Count) > 0)
                        {
                            barIndex = barIndex >= ownStudy.DrawableOutput.Count ? ownStudy.DrawableOutput.Count - 1 : barIndex;
                        }

                        return barIndex;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this, string.Format(" {0} ", ex));
                return 0;
            }
            // Reached when the sub-graph name matches none of the branches, which gives index 0.
            return 0;
        }

        /// <summary>
        /// Uses the same pixel formula on x as GetINDEXFromX, with the same SubGraphName fallback
        /// and a 0 result for non-positive indices. It differs in which data set limits the result.
        /// The Candle/Renko/Kagi branch clamps with lstPriceDataFut.Count + ExtraBarsInFront.Count
        /// - 1.
        /// </summary>
        internal int GetIndexFromActualDateTime(int x, bool isTrendPoint = false)
        {
            try
            {
                int barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                if (barIndex > 0)
                {
                    if (this.SubGraphName == null || !graphInstContainer.ContainsKey(this.SubGraphName))
                    {
                        SubGraphName = GetGraphByName("Candle").Name;
                    }
                    if (this.SubGraphName == null || this.SubGraphName == "Candle" || this.SubGraphName == "Renko" || this.SubGraphName == "Kagi")
                    {
                        barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                        barIndex = barIndex < 0 ? 0 : barIndex;


                        if (this.graphGeneralInfo != null)
                        {
                            barIndex = barIndex >= ((lstPriceDataFut.Count) + ExtraBarsInFront.Count) ? ((lstPriceDataFut.Count) + (ExtraBarsInFront.Count) - 1) : barIndex;
                        }

                        return barIndex;
                    }
                    else if (this.ChartType == WinFormChartConstant.ChartType.HeikinAshi)
                    {
                        // The Heikin-Ashi branch applies no upper clamp here, unlike
                        // GetINDEXFromX.
                        object HA = graphInstContainer[GetGraphByName("Candle").Name].Tag;
                        barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                        barIndex = barIndex < 0 ? 0 : barIndex;
                        return barIndex;

                    }
                    else if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
                    {
                        // Reached only when the sub-graph name is not Candle, Renko or Kagi and
                        // the chart type is RenkoChart. The index is clamped to the last
                        // RenkoChartResult entry when that list is non-empty and graphGeneralInfo
                        // is set.
                        RenkoChart renkoChart = graphInstContainer[GetGraphByName("Candle").Name].Tag as RenkoChart;
                        barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                        barIndex = barIndex < 0 ? 0 : barIndex;
                        if (renkoChart != null)
                        {
                            if (this.graphGeneralInfo != null)
                            {
                                barIndex = (barIndex >= renkoChart.GraphInputData.RenkoChartResult.Count) && (renkoChart.GraphInputData.RenkoChartResult.Count) > 0
                                    ? (renkoChart.GraphInputData.RenkoChartResult.Count) - 1
                                    : barIndex;
                            }
                            if (renkoChart.GraphInputData.RenkoChartResult.Count > 0)
                            {
                                // Unless isTrendPoint is set, an entry with no new boxes is moved
                                // back to the nearest earlier entry that has some. Example: index
                                // 7 with a count of 0 and index 5 with a count of 2 gives 5. The
                                // loop stops before index 0, so if no earlier entry qualifies the
                                // index stays where it was.
                                if (renkoChart.GraphInputData.RenkoChartResult[barIndex].NewRenkoBoxCount == 0 && !(isTrendPoint))
                                {
                                    for (int i = barIndex - 1; i > 0; i--)
                                    {
                                        if ((renkoChart.GraphInputData.RenkoChartResult[i].NewRenkoBoxCount) > 0)
                                        {
                                            barIndex = i;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        barIndex = barIndex < 0 ? 0 : barIndex;
                        return barIndex;
                    }
                    else if (this.SubGraphName.Contains(WinFormChartConstant.Study.TTOverlay))
                    {
                        // Same overlay clamp as in GetINDEXFromX: limited by DrawableOutput.Count
                        // - 1 only when that output is non-empty.
                        IStudy ownStudy = (IStudy)graphInstContainer[this.SubGraphName].Tag;

                        barIndex = (int)Math.Floor((x - (this.Left)) / (atl)) + graphData.StartRecord;
                        barIndex = barIndex < 0 ? 0 : barIndex;
                        if ((ownStudy.DrawableOutput.Count) > 0)
                        {
                            barIndex = barIndex >= ownStudy.DrawableOutput.Count ? ownStudy.DrawableOutput.Count - 1 : barIndex;
                        }

                        return barIndex;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                LoggerHandler.Instance.Error(GeneralEvents.Reference, this, string.Format(" {0} ", ex));
                return 0;
            }
            // Sub-graph names and chart types that match no branch give index 0.
            return 0;
        }

        #endregion
    }
}
