/*
 * Hit-tests the drawing tools on the chart against a mouse point and holds a few small interaction
 * helpers for the container. Each Obj_Inside overload first looks up the tool's container key. It
 * then converts the tool's stored bar dates, times and prices into screen coordinates through
 * DatetoIndex, PricetoY and IndextoPrice, and tests the mouse against the anchoring line(s) and
 * then against each Fibonacci level or freehand point, returning true on the first match.
 * PericityType decides whether tick data is in use, in which case no time string is passed when
 * resolving x positions. Exceptions in the hit tests are logged and reported as a miss, so a
 * failing conversion never selects a tool.
 */
namespace Pelralix.TradeTiger.Chart
{
    #region NameSpaces

    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.Indicators;
    using System.Drawing;
    using System.Linq;

    using System.Reflection;
    using System.Windows.Forms.VisualStyles;
    using Pelralix.TradeTiger.Data;
    using System;
    using System.Windows.Forms;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using System.Windows.Input;

    #endregion

    public partial class GraphContainer
    {
        /// <summary>
        /// Container key that switches the extension-line and freehand hit tests to x positions
        /// built from a bar index plus the tool's stored active counts, instead of from date and
        /// time.
        /// </summary>
        private const string ActiveAreaKey = "ACTIVE_AREA_KEY";

        #region Methods

        /// <summary>
        /// Returns true when the mouse is on the fan's trend line or on one of its level rays.
        /// Those rays start at the left anchor and are extended by GetFibLinePerpendicular.
        /// </summary>
        private bool Obj_Inside(FibonacciFan objExtentionLine, Point Mousepoint)
        {
            try
            {
                // An empty key, or one with no GraphDesigner in graphInstContainer, means the fan
                // has no pane to be measured against, so it can never be hit.
                string tpls = GetContainerKey(objExtentionLine);
                if (tpls == null || tpls.Trim().Length == 0) return false;
                if (!graphInstContainer.ContainsKey(tpls)) return false;
                // The smaller of the two trend-line values is the leftmost anchor; any mouse
                // position left of it is rejected before any further coordinate work.
                int mindate = (objExtentionLine.TrendLineStartPrice > objExtentionLine.TrendLineEndPrice) ? objExtentionLine.TrendLineEndPrice : objExtentionLine.TrendLineStartPrice;
                float x1 = DatetoIndex(mindate);
                if (Mousepoint.X < x1) return false;
                float x2 = DatetoIndex(objExtentionLine.TrendLineStartPrice);
                float y1 = PricetoY(objExtentionLine.StartPrice, tpls);
                float x3 = DatetoIndex(objExtentionLine.TrendLineEndPrice);
                float y2 = PricetoY(objExtentionLine.EndPrice, tpls);

                // Checked before the flat-line test so a horizontal trend line can still be
                // selected by its own line.
                if (Is_Line_between_Left_Right(new Point((int)x2, (int)y1), new Point((int)x3, (int)y2), Mousepoint, false, false))
                    return true;

                // Equal start and end Y means zero height, so every level would collapse onto the
                // trend line and there is nothing more to test.
                if (Math.Abs(y1 - y2) == 0) return false;

                float xz1, xz2;
                // The two-argument PricetoY call is used here to produce x positions for the start
                // and end dates; tick data resolves them without a time string.
                if (GetGraphDataType(PericityType) != Global.Constants.GraphDataType.Tick)
                {
                    xz1 = PricetoY(IndextoPrice(objExtentionLine.StartDate), objExtentionLine.StartTime);
                    xz2 = PricetoY(IndextoPrice(objExtentionLine.EndDate), objExtentionLine.EndTime);

                }
                else
                {
                    xz1 = PricetoY(IndextoPrice(objExtentionLine.StartDate), "");
                    xz2 = PricetoY(IndextoPrice(objExtentionLine.EndDate), "");
                }

                int ytemp1 = (int)PricetoY(objExtentionLine.StartPrice, tpls);
                int ytemp2 = (int)PricetoY(objExtentionLine.EndPrice, tpls);
                // Takes the anchor with the smaller x, paired with its own price Y, as the origin
                // for the fan rays.
                Point IndexDate = xz1 <= xz2 ? new Point((int)xz1, ytemp1) : new Point((int)xz2, ytemp2);
                if (Mousepoint.X < IndexDate.X) return false;

                float Heightpricedif = Math.Abs(objExtentionLine.StartPrice - objExtentionLine.EndPrice);
                GraphDesigner objGraph = graphInstContainer[tpls];

                foreach (float fibonacciValue in objExtentionLine.RetacementFibSeries)
                {
                    // Level price is measured from StartPrice toward EndPrice, e.g. start 100, end
                    // 120, level 61.8 gives 20 * 61.8 / 100 = 12.36, so the level sits at 112.36.
                    float PriceDif = Heightpricedif * fibonacciValue / 100;
                    if (objExtentionLine.StartPrice < objExtentionLine.EndPrice)
                        PriceDif = objExtentionLine.StartPrice + PriceDif;
                    else
                        PriceDif = objExtentionLine.StartPrice - PriceDif;

                    float Price = PricetoY(PriceDif, tpls);

                    if (!float.IsInfinity(Price) && !float.IsNaN(Price))
                    {
                        // Within 4 pixels vertically of the level and strictly between the two
                        // anchor x positions counts as a hit; outside that span the ray test below
                        // still runs.
                        if ((Math.Abs(Price - Mousepoint.Y)) <= 4)
                        {
                            if (Mousepoint.X > Math.Min(xz1, xz2))
                            {
                                if (Mousepoint.X < Math.Max(xz1, xz2))
                                {
                                    return true;
                                }
                            }
                        }

                        // Levels whose Y falls below the bottom of the volume area or above the
                        // client area top are skipped, so their rays are not tested.
                        if (Price >= objGraph.VolumeTop + objGraph.VolumeHeight)
                            continue;
                        if (Price <= objGraph.ClientAreaTop)
                            continue;

                        PointF p2 = PointF.Empty;
                        // The ray end is only computed while the origin is left of the graph's
                        // right edge; the slope and the two flags depend on which anchor lies
                        // further left.
                        if (IndexDate.X < objGraph.GraphRight)
                        {
                            if (xz1 < xz2)
                                p2 = GetFibLinePerpendicular(objGraph, new PointF(xz1, ytemp1), new PointF(xz2, Price), GetSlope(xz1, xz2, ytemp1, Price), true, false);
                            else
                                p2 = GetFibLinePerpendicular(objGraph, new PointF(xz1, ytemp1), new PointF(xz2, Price), GetSlope(xz1, xz2, ytemp1, Price), false, true);
                        }
                        // Tests the ray from the start anchor to the computed end point with the
                        // same line test used for the trend line.
                        if (Is_Line_between_Left_Right(new Point((int)xz1, ytemp1), new Point((int)p2.X, (int)p2.Y), Mousepoint, false, false))
                            return true;
                    }
                }


                return false;
            }
            catch (Exception ex)
            {
                // Any exception during conversion is logged and treated as no hit.
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Obj_Inside(FibonacciFan objExtentionLine, Point Mousepoint) , Exception Details  " + ex.Message + ",StackTrace:" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the mouse is on the retracement's trend line or within 4 pixels
        /// vertically of any level line that lies right of the leftmost anchor.
        /// </summary>
        private bool Obj_Inside(ReTracementLineNew tracementLineNew, Point Mousepoint)
        {
            try
            {
                string tps = GetContainerKey(tracementLineNew);
                if (tps == null || tps.Trim().Length == 0) return false;
                if (!graphInstContainer.ContainsKey(tps)) return false;
                int mindate = (tracementLineNew.TrendLineStartPrice > tracementLineNew.TrendLineEndPrice) ? tracementLineNew.TrendLineEndPrice : tracementLineNew.TrendLineStartPrice;
                float x1 = DatetoIndex(mindate);
                if (Mousepoint.X < x1) return false;
                float x2 = DatetoIndex(tracementLineNew.TrendLineStartPrice);
                float y1 = PricetoY(tracementLineNew.StartPrice, tps);
                float x3 = DatetoIndex(tracementLineNew.TrendLineEndPrice);
                float y2 = PricetoY(tracementLineNew.EndPrice, tps);

                if (Is_Line_between_Left_Right(new Point((int)x2, (int)y1), new Point((int)x3, (int)y2), Mousepoint, false, false))
                    return true;

                if (Math.Abs(y1 - y2) == 0) return false;
                float xz1, xz2;
                if (GetGraphDataType(PericityType) != Global.Constants.GraphDataType.Tick)
                {
                    xz1 = PricetoY(IndextoPrice(tracementLineNew.StartDate), tracementLineNew.StartTime);
                    xz2 = PricetoY(IndextoPrice(tracementLineNew.EndDate), tracementLineNew.EndTime);

                }
                else
                {
                    xz1 = PricetoY(IndextoPrice(tracementLineNew.StartDate), "");
                    xz2 = PricetoY(IndextoPrice(tracementLineNew.EndDate), "");
                }


                int ytemp1 = (int)PricetoY(tracementLineNew.StartPrice, tps);
                int ytemp2 = (int)PricetoY(tracementLineNew.EndPrice, tps);
                Point IndexDate = xz1 <= xz2 ? new Point((int)xz1, ytemp1) : new Point((int)xz2, ytemp2);
                if (Mousepoint.X < IndexDate.X) return false;

                foreach (float fibonacciValue in tracementLineNew.RetacementFibSeries)
                {
                    // Level prices come from hRTLinePrices looked up by the level value itself, so
                    // every entry in RetacementFibSeries must have a matching key there.
                    float Price = PricetoY(Convert.ToSingle(tracementLineNew.hRTLinePrices[fibonacciValue]), tps);

                    // Unlike the fan, only the vertical distance is compared; the horizontal limit
                    // is the earlier check against the leftmost anchor.
                    if (!float.IsInfinity(Price) && !float.IsNaN(Price) && (Math.Abs(Price - Mousepoint.Y)) <= 4)
                    {
                        return true;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {

                Logger.Logger.LogError(GeneralEvents.Reference, this, "Obj_Inside(FibonacciFan objExtentionLine, Point Mousepoint) , Exception Details  " + ex.Message + ",StackTrace:" + ex.StackTrace);
                return false;

            }
        }
        /// <summary>
        /// Returns true when the mouse is on the start-to-end trend line, on the segment from the
        /// end point to the Fib point, or on a level line right of the Fib point.
        /// </summary>
        private bool Obj_Inside(FibonacciExtensionLineNew objExtentionLine, Point Mousepoint)
        {
            try
            {
                string tpls = GetContainerKey(objExtentionLine);
                if (tpls == null || tpls.Trim().Length == 0) return false;
                int mindate = (objExtentionLine.TrendLineStartPrice > objExtentionLine.TrendLineEndPrice) ? objExtentionLine.TrendLineEndPrice : objExtentionLine.TrendLineStartPrice;
                // EndFibPrice is included in the minimum so the leftmost point of all three
                // anchors bounds the hit area.
                mindate = mindate > objExtentionLine.EndFibPrice ? objExtentionLine.EndFibPrice : mindate;
                float x1 = DatetoIndex(mindate);
                if (Mousepoint.X < x1) return false;
                float x21 = DatetoIndex(objExtentionLine.TrendLineStartPrice);
                // In the active area the anchors are shifted right by their stored active counts,
                // e.g. a start value of 50 with StartActiveCount 3 is placed at DatetoIndex(53).
                if (tpls == ActiveAreaKey)
                    x21 = DatetoIndex(objExtentionLine.TrendLineStartPrice + objExtentionLine.StartActiveCount);
                float y1 = PricetoY(objExtentionLine.StartPrice, tpls);
                float x3 = DatetoIndex(objExtentionLine.TrendLineEndPrice);
                if (tpls == ActiveAreaKey)
                    x3 = DatetoIndex(objExtentionLine.TrendLineEndPrice + objExtentionLine.EndActiveCount);
                // The end Y uses the four-argument PricetoY overload with EndPointActiveCount,
                // unlike the start Y, which uses only the price and key.
                float y2 = PricetoY(objExtentionLine.TrendLineEndPrice, objExtentionLine.EndPrice, objExtentionLine.EndPointActiveCount, tpls);
                if (Is_Line_between_Left_Right(new Point((int)x21, (int)y1), new Point((int)x3, (int)y2), Mousepoint, false, false))
                    return true;

                // The third anchor's x comes from FibDate and FibTime; in the active area it is
                // the bar index of that date and time plus FibActiveCount.
                float x2 = PricetoY(IndextoPrice(objExtentionLine.FibDate), objExtentionLine.FibTime);
                if (tpls == ActiveAreaKey)
                    x2 = DatetoIndex(GetBarIndex(IndextoPrice(objExtentionLine.FibDate), objExtentionLine.FibTime) + objExtentionLine.FibActiveCount);

                int z2 = (int)PricetoY(objExtentionLine.FibPrice, tpls);
                // Second leg of the drawing, from the trend-line end point to the Fib point.
                if (Is_Line_between_Left_Right(new Point((int)x3, (int)y2), new Point((int)x2, z2), Mousepoint, false, false))
                    return true;

                // Checked after both leg tests, so a flat trend line can still be selected by its
                // legs but has no level lines.
                if (Math.Abs(y1 - y2) == 0) return false;

                float Heightpricedif = Math.Abs(objExtentionLine.StartPrice - objExtentionLine.EndPrice);

                foreach (float fibonacciValue in objExtentionLine.RetacementFibSeries)
                {
                    // Levels are spaced from StartPrice by the start-to-end height, the same
                    // formula the fan uses.
                    float PriceDif = Heightpricedif * fibonacciValue / 100;
                    if (objExtentionLine.StartPrice < objExtentionLine.EndPrice)
                        PriceDif = objExtentionLine.StartPrice + PriceDif;
                    else
                        PriceDif = objExtentionLine.StartPrice - PriceDif;


                    float Price = PricetoY(PriceDif, tpls);
                    if (!float.IsInfinity(Price) && !float.IsNaN(Price) && (Math.Abs(Price - Mousepoint.Y)) <= 4)
                    {
                        // Level lines only extend to the right of the Fib point, so a vertical
                        // match left of it is not a hit.
                        if (Mousepoint.X > x2)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Obj_Inside(FibonacciExtensionLine objExtentionLine, Point Mousepoint) , Exception Details  " + ex.Message + ",StackTrace:" + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Returns true when the mouse lies within 15 pixels vertically and 10 pixels horizontally
        /// of any stored freehand point.
        /// </summary>
        private bool Obj_Inside(FreeHandNew objFreeHand, Point Mousepoint)
        {
            try
            {
                string tpls = GetContainerKey(objFreeHand);
                if (tpls == null || tpls.Trim().Length == 0) return false;
                float x1, x2;
                int y1;

                if (GetGraphDataType(PericityType) != Global.Constants.GraphDataType.Tick)
                {
                    x1 = PricetoY(IndextoPrice(objFreeHand.Startindex), objFreeHand.StartTime);

                    x2 = PricetoY(IndextoPrice(objFreeHand.Endindex), objFreeHand.EndTime);
                }
                else
                {
                    x1 = PricetoY(IndextoPrice(objFreeHand.Startindex), "");
                    x2 = PricetoY(IndextoPrice(objFreeHand.Endindex), "");
                }

                // The hit test also writes the start and end bar indexes back onto the freehand
                // object.
                objFreeHand.Start_Index1 = XIndexToBarIndex((int)x1, false);
                objFreeHand.End_Index1 = XIndexToBarIndex((int)x2, false);

                int i = 0;
                while (i < objFreeHand.LstPoint.Count())
                {
                    int x = 0;

                    y1 = (int)PricetoY(objFreeHand.LstPoint[i].Price, tpls);

                    // The bar index x is only used by the active-area branch below; the other
                    // branch recomputes x1 from the point's date and time.
                    if (GetGraphDataType(PericityType) != Global.Constants.GraphDataType.Tick)
                    {
                        x = GetBarIndex(IndextoPrice(objFreeHand.LstPoint[i].FHPStartDate), objFreeHand.LstPoint[i].FHPStartTime);
                    }
                    else
                    {
                        x = GetBarIndex(IndextoPrice(objFreeHand.LstPoint[i].FHPStartDate), "");
                    }
                    if (tpls == ActiveAreaKey)
                    {

                        // Bar count for the point's date minus one is the last valid offset; e.g.
                        // FreeHandBarIndex 7 with a count of 5 is clamped to 4, so the point stays
                        // on that date's bars.
                        int barindex = GetBarCount(Convert.ToString(objFreeHand.LstPoint[i].FHPStartDate));
                        barindex--;
                        if (objFreeHand.LstPoint[i].FreeHandBarIndex <= barindex)
                        {
                            x1 = DatetoIndex(x + objFreeHand.LstPoint[i].FreeHandBarIndex);
                        }
                        else
                        {
                            x1 = DatetoIndex(x + barindex);
                        }
                    }
                    else
                    {
                        if (GetGraphDataType(PericityType) != Global.Constants.GraphDataType.Tick)
                        {
                            x1 = PricetoY(IndextoPrice(objFreeHand.LstPoint[i].FHPStartDate), objFreeHand.LstPoint[i].FHPStartTime);
                        }
                        else
                        {
                            x1 = PricetoY(IndextoPrice(objFreeHand.LstPoint[i].FHPStartDate), "");
                        }
                    }

                    // The vertical tolerance is wider than the horizontal one, so the point is
                    // matched inside a 30 by 20 pixel box around it.
                    if (Math.Abs(y1 - Mousepoint.Y) <= 15)
                    {
                        if (Math.Abs(Mousepoint.X - x1) <= 10)
                        {
                            return true;
                        }
                    }
                    i = i + 1;
                }
                return false;

            }
            catch (Exception ex)
            {


                Logger.Logger.LogError(GeneralEvents.Reference, this, "Obj_Inside(FibonacciExtensionLine objExtentionLine, Point Mousepoint) , Exception Details  " + ex.Message + ",StackTrace:" + ex.StackTrace);
                return false;

            }
        }

        /// <summary>
        /// Reports whether Control is held. Off the UI thread it queues UpdateControlKeyState and
        /// returns the cached flag without waiting, so that value reflects the last update rather
        /// than this call.
        /// </summary>
        public bool Iscontrolpressed()
        {
            try
            {

                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(UpdateControlKeyState));
                    return iscontrolpressed;
                }
                else
                {
                    // Equality with ModifierKeys.Control means the result is false when Control is
                    // combined with another modifier such as Shift.
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        iscontrolpressed = true;
                        return true;
                    }
                    iscontrolpressed = false;
                    return false;
                }


            }
            catch (Exception ex)
            {

                Logger.Logger.LogError(GeneralEvents.Reference, null, "IsControlKeyPressed() , Exception Details  " + ex.Message + ",StackTrace:" + ex.StackTrace);
                return false;

            }
        }

        /// <summary>
        /// Clears per-tool state for the tool returned by GetSwitchItems; only the selection tools
        /// and the crosshair have anything to reset.
        /// </summary>
        private void ResetValues()
        {
            try
            {
                IndicatorType type = GetSwitchItems();

                switch (type)
                {
                    // Both selection modes clear the selected item and tree node name on every
                    // designer in the container.
                    case IndicatorType.Tracker:
                    case IndicatorType.Select:
                        foreach (GraphDesigner objGraph in graphInstContainer.Values)
                        {
                            { objGraph.treeNodeName = string.Empty; objGraph.selectedItem = null; }
                        }
                        break;
                    // Crosshair mode drops the five cached crosshair fields.
                    case IndicatorType.CrossHair:
                        auc = null;
                        aud = null;
                        aue = null;
                        auf = null;
                        aug = null;
                        break;
                    case IndicatorType.TrendLine:
                        break;
                    case IndicatorType.RetracementLine:
                        break;
                    case IndicatorType.FiboExtensionLine:
                        break;
                    case IndicatorType.VerticalLine:
                        break;
                    case IndicatorType.HorizontalLine:
                        break;
                    case IndicatorType.Drag:
                        break;
                    case IndicatorType.Move:
                        break;
                    case IndicatorType.Zoom:
                        break;
                    case IndicatorType.Letter:
                        break;
                    case IndicatorType.Symbol:
                        break;
                    case IndicatorType.Buy:
                        break;
                    case IndicatorType.Sell:
                        break;
                    case IndicatorType.DemandZone:
                        break;
                    case IndicatorType.SupplyZone:
                        break;
                    case IndicatorType.Target1:
                        break;
                    case IndicatorType.Target2:
                        break;
                    case IndicatorType.Entry:
                        break;
                    case IndicatorType.Stoploss:
                        break;
                    case IndicatorType.AreaResize:
                        break;
                    case IndicatorType.ZoneResize:
                        break;
                    case IndicatorType.PitchFork:
                        break;
                    case IndicatorType.FreeHand:
                        break;
                    case IndicatorType.FibFan:
                        break;
                    case IndicatorType.FibArc:
                        break;
                    case IndicatorType.MeasureTool:
                        break;
                    case IndicatorType.FibTime:
                        break;

                    // Tool types not listed above are only logged; GetSwitchItems is called again
                    // here to build the message.
                    default:
                        Logger.Logger.LogInfo(GeneralEvents.Reference, this, "No reset values assigned with the graph type:" + GetSwitchItems().ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Exception" + ",Msg:" + ex.Message + ",StackTrace:" + ex.StackTrace);
            }
        }

        private void Designer_DoubleClick()
        {
            try
            {
                // Any mode other than 'L' switches to 'L', and 'L' switches back to 'N', so
                // repeated double clicks alternate between the two.
                this.ViewMode = (ViewMode != 'L') ? 'L' : 'N';
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Exception" + ",Msg:" + ex.ToString());
            }
        }

        /// <summary>
        /// Puts avt and avu back at the origin and restores zoom to no offset with a factor of 1.
        /// </summary>
        private void CloseDesigner_Click()
        {
            try
            {
                avt.X = 0;
                avt.Y = 0;
                avu.X = 0;
                avu.Y = 0;
                this.ZoomOffset = 0f;
                this.zoomfactor = 1;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Exception" + ",Msg:" + ex.Message + ",StackTrace:" + ex.StackTrace);
            }
        }
        #endregion
    }
}
