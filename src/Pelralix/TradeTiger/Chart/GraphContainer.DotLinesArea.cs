/*
 * Computes on-screen rectangles for the dotted-line area of measure and zone tools on the chart,
 * and opens order windows from chart tools. The two GetDotLinesAreaRectangleMT overloads turn a
 * tool's start and end dates and values into pixels through GetPixelData, then clip or extend the
 * rectangle against the plot area. The ForMeasureTool overloads apply the same rules to pixel
 * values their caller has already computed. setZoneToolParameters copies demand or supply zone
 * preferences from the ZonePrefWindow instance into shared static fields and selects the matching
 * tool type. OnIgniteOrderWindowOpen picks an order path from ChartMode, the parent container's
 * call or option details and the user's modules, and passes any created order to the aty callback.
 * Every method catches and logs exceptions instead of throwing, so a failure shows up as an empty
 * or unchanged rectangle, or as no order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Tools;
using System.Drawing;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Builds the MeasureTool's area in plot pixels, with x taken from the start and end dates
        /// and y from the start and end values. The left and top come from the smaller pixel of
        /// each pair, so a tool drawn in either direction gives the same box. Returns an empty
        /// rectangle when the tool has no graph key or when any step throws.
        /// </summary>
        private Rectangle GetDotLinesAreaRectangleMT(MeasureTool mdata)
        {
            try
            {
                var graphKey = GetGraphKeyOfTool(mdata);
                // The key selects which graph's value scale converts the prices; a blank or
                // whitespace-only key means nothing is drawn.
                if (graphKey.Trim().Length == 0)
                {
                    return default(Rectangle);
                }
                int first = 0, second = 0;
                // For every data type except Other, each endpoint's date is resolved against its
                // own graph key; Other passes an empty key for both.
                if (graphData.DataType != Constants.GraphDataType.Other)
                {
                    // The int casts truncate any fractional pixel toward zero, so edges can shift
                    // by less than one pixel.
                    first = (int)GetPixelData(Convert.ToDateTime(mdata.StartDate), mdata.StartGraphKey);
                    second = (int)GetPixelData(Convert.ToDateTime(mdata.EndDate), mdata.EndGraphKey);
                }
                else
                {
                    first = (int)GetPixelData(Convert.ToDateTime(mdata.StartDate), "");
                    second = (int)GetPixelData(Convert.ToDateTime(mdata.EndDate), "");

                }
                int firstvalue = 0, secondvalue = 0;
                // Vertical pixels always use the tool's graph key, even when the dates used
                // per-endpoint keys.
                firstvalue = (int)GetPixelData(mdata.StartValue, graphKey);
                secondvalue = (int)GetPixelData(mdata.EndValue, graphKey);
                // height and width are absolute differences and so are never negative, whichever
                // endpoint comes first. For example, first=120 and second=40 give width 80.
                int height = (firstvalue > secondvalue) ? firstvalue - secondvalue : secondvalue - firstvalue;
                int width = (first > second) ? first - second : second - first;
                // Clipping compares against the visible bounds and plot width of the graph named
                // by this resource, not the graph found from the tool's key.
                GraphDesigner graphOBJ = graphInstContainer[Convert.ToString(GetGraphName(StringResources.Get(1781)))];
                // first < second means left to right. Equal x goes to the else branches, where
                // second becomes the left edge, which gives the same result.
                if (first < second)
                {
                    // In screen pixels the smaller y is the top edge, so when firstvalue is
                    // larger, secondvalue becomes the rectangle's Y.
                    if (firstvalue > secondvalue)
                    {
                        // The order of the checks matters: the case where both ends leave the
                        // visible range is tested first, otherwise a one-sided check would cut
                        // only one edge. Spanning both edges gives the full plot width from x=0. A
                        // right overflow runs to the plot's right edge. A left overflow starts at
                        // 0 and keeps the right end as its width.
                        if (first < graphOBJ.VisibleLeft && second > graphOBJ.VisibleRight)
                            return new Rectangle(0, secondvalue, graphOBJ.PlotArea.Width, height);
                        if (second > graphOBJ.VisibleRight)
                            return new Rectangle(first, secondvalue, graphOBJ.PlotArea.Width - first, height);
                        if (first < graphOBJ.VisibleLeft)
                            return new Rectangle(0, secondvalue, second, height);

                        // When both ends are visible the box is exact. For example, first=40,
                        // second=120, firstvalue=300 and secondvalue=180 give Rectangle(40, 180,
                        // 80, 120).
                        return new Rectangle(first, secondvalue, width, height);
                    }
                    else
                    {
                        // Same clipping, with firstvalue as the top because it is the smaller or
                        // equal y.
                        if (first < graphOBJ.VisibleLeft && second > graphOBJ.VisibleRight)
                            return new Rectangle(0, firstvalue, graphOBJ.PlotArea.Width, height);
                        if (second > graphOBJ.VisibleRight)
                            return new Rectangle(first, firstvalue, graphOBJ.PlotArea.Width - first, height);
                        if (first < graphOBJ.VisibleLeft)
                            return new Rectangle(0, firstvalue, second, height);

                        return new Rectangle(first, firstvalue, width, height);
                    }
                }
                else if (firstvalue > secondvalue)
                {
                    // For a right-to-left tool (first >= second), second is the left edge and
                    // first the right, so the visibility checks swap their roles.
                    if (second < graphOBJ.VisibleLeft && first > graphOBJ.VisibleRight)
                        return new Rectangle(0, secondvalue, graphOBJ.PlotArea.Width, height);
                    if (first > graphOBJ.VisibleRight)
                        return new Rectangle(second, secondvalue, graphOBJ.PlotArea.Width - second, height);
                    if (second < graphOBJ.VisibleLeft)
                        return new Rectangle(0, secondvalue, first, height);

                    // For example, first=120, second=40, firstvalue=300 and secondvalue=180 give
                    // Rectangle(40, 180, 80, 120), the same box as the left-to-right case.
                    return new Rectangle(second, secondvalue, width, height);
                }
                else
                {
                    if (second < graphOBJ.VisibleLeft && first > graphOBJ.VisibleRight)
                        return new Rectangle(0, firstvalue, graphOBJ.PlotArea.Width, height);
                    if (first > graphOBJ.VisibleRight)
                        return new Rectangle(second, firstvalue, graphOBJ.PlotArea.Width - second, height);
                    if (second < graphOBJ.VisibleLeft)
                        return new Rectangle(0, firstvalue, first, height);


                    return new Rectangle(second, firstvalue, width, height);
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a date that Convert.ToDateTime cannot convert, is logged
                // with its message, and the method falls through to an empty rectangle.
                LogHandler.WriteLog(GeneralEvents.Reference, this, string.Concat(StringResources.Get(117405), e.Message));
            }
            return default(Rectangle);
        }


        /// <summary>
        /// Applies the measure-tool clipping rules to pixels the caller already computed. leftPixel
        /// and rightPixel are the horizontal ends, returnpixelvalue is the top, and width and
        /// height give the size. Float values are truncated to int when the rectangle is built.
        /// </summary>
        private Rectangle GetDotLinesAreaRectangleForMeasureToolMT(Rectangle rectangle, MeasureTool mdata, float leftPixel, int returnpixelvalue, float rightPixel, float width, int height)
        {
            try
            {
                GraphDesigner graphOBJ = graphInstContainer[Convert.ToString(GetGraphName(StringResources.Get(1781)))];
                // When the left end is off-screen, the box starts at x=0. It spans the whole plot
                // width if the right end is also off-screen, or else uses rightPixel as its width,
                // because a box from 0 to rightPixel is rightPixel wide.
                if (leftPixel < graphOBJ.VisibleLeft)
                {
                    if (rightPixel > graphOBJ.VisibleRight)
                    {
                        rectangle = new Rectangle(0, returnpixelvalue, graphOBJ.PlotArea.Width, height);

                    }
                    else
                    {
                        rectangle = new Rectangle(0, returnpixelvalue, (int)rightPixel, height);
                    }
                }
                else
                {
                    // When the left end is visible but the right end is past VisibleRight, the
                    // width is cut at the plot's right edge. For example, leftPixel=250.7 with a
                    // plot width of 600 gives x 250 and width (int)349.3=349.
                    if (rightPixel > graphOBJ.VisibleRight)
                    {
                        rectangle = new Rectangle((int)leftPixel, returnpixelvalue, (int)(graphOBJ.PlotArea.Width - leftPixel), height);

                    }
                    else
                    {
                        if (leftPixel < graphOBJ.VisibleLeft)
                        {
                            rectangle = new Rectangle(0, returnpixelvalue, (int)rightPixel, height);
                        }
                        else
                        {
                            // When both ends are visible, the passed width is used, truncated to
                            // int.
                            rectangle = new Rectangle((int)leftPixel, returnpixelvalue,(int) width, height);
                        }
                    }

                }

            }
            catch (Exception e)
            {
                LogHandler.WriteLog(GeneralEvents.Reference, this, string.Concat(StringResources.Get(117405), e.Message));
            }
            // Every normal path assigns a new rectangle; the argument comes back unchanged only if
            // an exception stops the method first.
            return rectangle;
        }

        /// <summary>
        /// For zones there is no clipping against the visible bounds. The IsExtendLeft and
        /// IsExtendRight flags decide how far the box reaches. The top is always firstvalue and the
        /// left edge is first, so the zone's start point anchors the box.
        /// </summary>
        private Rectangle GetDotLinesAreaRectangleMT(ZoneRectangleNew zDat)
        {
            try
            {
                var graphKey = GetGraphKeyOfTool(zDat);
                if (graphKey.Trim().Length == 0)
                {
                    return default(Rectangle);
                }
                int first = 0, second = 0;
                if (graphData.DataType != Constants.GraphDataType.Other)
                {
                    // Pixel positions are computed exactly as in the MeasureTool overload.
                    first = (int)GetPixelData(Convert.ToDateTime(zDat.StartDate), zDat.StartGraphKey);
                    second = (int)GetPixelData(Convert.ToDateTime(zDat.EndDate), zDat.EndGraphKey);
                }
                else
                {
                    first = (int)GetPixelData(Convert.ToDateTime(zDat.StartDate), "");
                    second = (int)GetPixelData(Convert.ToDateTime(zDat.EndDate), "");

                }
                int firstvalue = 0, secondvalue = 0;
                firstvalue = (int)GetPixelData(zDat.StartValue, graphKey);
                secondvalue = (int)GetPixelData(zDat.EndValue, graphKey);
                int height = (firstvalue > secondvalue) ? firstvalue - secondvalue : secondvalue - firstvalue;
                int width = (first > second) ? first - second : second - first;
                // Plain zones, and baseline zones whose PivotDate equals this resource value, use
                // only the extension flags. The four flag combinations cover every case, so one of
                // the returns below is always reached.
                if (!zDat.IsBaseline || (zDat.IsBaseline && zDat.PivotDate == StringResources.Get(5219)))
                {
                    if (zDat.IsExtendRight && zDat.IsExtendLeft)
                    {
                        // Extending both ways spans the plot width of the zone's own graph from
                        // x=0, whereas the measure tool used the named graph. A plot width of 800
                        // gives Rectangle(0, firstvalue, 800, height).
                        return new Rectangle(0, firstvalue, graphInstContainer[graphKey].PlotArea.Width, height);
                    }
                    if (zDat.IsExtendRight && zDat.IsExtendLeft == false)
                    {
                        // Extending right only runs from the start x to the right edge: first=150
                        // with a plot width of 800 gives width 650.
                        return new Rectangle(first, firstvalue, graphInstContainer[graphKey].PlotArea.Width - first, height);
                    }
                    if (zDat.IsExtendRight == false && zDat.IsExtendLeft == false)
                    {
                        return new Rectangle(first, firstvalue, width, height);
                    }
                    if (zDat.IsExtendRight == false && zDat.IsExtendLeft)
                    {
                        // Extending left only starts at 0 and uses the end x as the width, so the
                        // box reaches exactly to second.
                        return new Rectangle(0, firstvalue, second, height);
                    }
                }
                else if (zDat.IsBaseline)
                {
                    // For a baseline zone with a pivot, the extended width is the distance from
                    // the start x to the pivot date's pixel, but never less than the zone's own
                    // width.
                    if (zDat.PivotDate != StringResources.Get(5219))
                    {
                        int divisionwidth;
                        int currentPivotPixel = (int)GetPixelData(Convert.ToDateTime(zDat.PivotDate), zDat.PivotGraphKey);
                        // For example, first=100 and second=160 (width 60) with the pivot at 400
                        // give divisionwidth 300; a pivot at 130 gives 30, which is raised to 60.
                        divisionwidth = Math.Abs(first - currentPivotPixel);
                        if (divisionwidth < width)
                            divisionwidth = (int)width;
                        // Only the right-extended cases use divisionwidth. Without a right
                        // extension, the widths match the non-baseline rules.
                        if (zDat.IsExtendRight && zDat.IsExtendLeft)
                        {
                            return new Rectangle(0, firstvalue, divisionwidth, height);
                        }
                        if (zDat.IsExtendRight && zDat.IsExtendLeft == false)
                        {
                            return new Rectangle(first, firstvalue, divisionwidth, height);
                        }
                        if (zDat.IsExtendRight == false && zDat.IsExtendLeft == false)
                        {
                            return new Rectangle(first, firstvalue, width, height);
                        }
                        if (zDat.IsExtendRight == false && zDat.IsExtendLeft)
                        {
                            return new Rectangle(0, firstvalue, second, height);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged with a zone-specific message prefix, and an empty rectangle is
                // returned.
                LogHandler.WriteLog(GeneralEvents.Reference, this, string.Concat(StringResources.Get(90063), e.Message));
            }
            return default(Rectangle);
        }
        /// <summary>
        /// Zone version of the precomputed-pixel overload: the caller supplies leftPixel,
        /// rightPixel, width and height, and only the extension flags and the pivot decide the box.
        /// The plot width comes from the named graph here, not from the zone's graph key.
        /// </summary>
        private Rectangle GetDotLinesAreaRectangleForMeasureToolMT(Rectangle rectangle, ZoneRectangleNew z, float leftPixel, int returnpixelvalue, float rightPixel, float width, int height)
        {
            try
            {

                if (!z.IsBaseline || (z.IsBaseline && z.PivotDate == StringResources.Get(5219)))
                {
                    if (z.IsExtendRight && z.IsExtendLeft)
                    {
                        var graphRectangle = graphInstContainer[Convert.ToString(GetGraphName(StringResources.Get(1781)))].PlotArea;
                        rectangle = new Rectangle(0, returnpixelvalue, graphRectangle.Width, height);

                    }
                    else if (z.IsExtendRight && z.IsExtendLeft == false)
                    {
                        var graphRectangle = graphInstContainer[Convert.ToString(GetGraphName(StringResources.Get(1781)))].PlotArea;
                        rectangle = new Rectangle((int)leftPixel, returnpixelvalue, (int)(graphRectangle.Width - leftPixel), height);
                    }
                    else if (z.IsExtendRight == false && z.IsExtendLeft == false)
                    {
                        rectangle = new Rectangle((int)leftPixel, returnpixelvalue, (int)width, height);
                    }
                    else if (z.IsExtendRight == false && z.IsExtendLeft)
                    {
                        rectangle = new Rectangle(0, returnpixelvalue, (int)rightPixel, height);
                    }
                }
                else if (z.IsBaseline)
                {
                    // The pivot date is converted here because it is not among the passed pixel
                    // values. Its distance from leftPixel is truncated to int and then raised to
                    // at least (int)width.
                    if (z.PivotDate != StringResources.Get(5219))
                    {

                        int currentPivotPixel = (int)GetPixelData(Convert.ToDateTime(z.PivotDate), z.PivotGraphKey);
                        int divisionwidth = (int)Math.Abs(leftPixel - currentPivotPixel);
                        if (divisionwidth < (int)width)
                            divisionwidth = (int)width;
                        // These ifs are not chained, but the flag pairs exclude each other, so
                        // exactly one of them assigns.
                        if (z.IsExtendRight && z.IsExtendLeft)
                        {
                            rectangle = new Rectangle(0, returnpixelvalue, divisionwidth, height);
                        }
                        if (z.IsExtendRight && z.IsExtendLeft == false)
                        {
                            rectangle = new Rectangle((int)leftPixel, returnpixelvalue, divisionwidth, height);
                        }
                        if (z.IsExtendRight == false && z.IsExtendLeft == false)
                        {
                            rectangle = new Rectangle((int)leftPixel, returnpixelvalue, (int)width, height);
                        }
                        if (z.IsExtendRight == false && z.IsExtendLeft)
                        {
                            rectangle = new Rectangle(0, returnpixelvalue, (int)rightPixel, height);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LogHandler.WriteLog(GeneralEvents.Reference, this, string.Concat(StringResources.Get(117456), e.Message));
            }
            // The caller's rectangle comes back as passed only when an exception stops the method
            // before any assignment.
            return rectangle;
        }

        /// <summary>
        /// Works on static state. ZonePrefWindow.IndicatorType chooses whether the demand or supply
        /// preferences of ZonePrefWindow.Instance are copied into the static ZonePrefWindow fields.
        /// The fill color and selected tool type are set to match. Any type other than DemandZone
        /// takes the supply branch.
        /// </summary>
        public static void setZoneToolParameters()
        {
            try
            {
                if (ZonePrefWindow.IndicatorType == IndicatorType.DemandZone)
                {
                    ZoneDrawing.FillColor = ZonePrefWindow.Instance.HFZoneDemandColor;
                    GraphEventMX.SelectedToolType = Constants.ToolType.DemandZone;
                    ZonePrefWindow.HFZoneDemandZoneWidth = ZonePrefWindow.Instance.DemandZoneFormMT;
                    ZonePrefWindow.SFZoneDemandBorderWidth = ZonePrefWindow.Instance.DemandZoneSFBorderWidthMT;
                    ZonePrefWindow.HFZoneDemandZoneBorderWidth = ZonePrefWindow.Instance.DemandZoneHFBorderWidthMT;
                    ZonePrefWindow.HFZoneDemandZoneClass = ZonePrefWindow.Instance.DemandZoneHFClassMT;
                    ZonePrefWindow.HFZoneDemandZoneBorderColor = ZonePrefWindow.Instance.DemandZoneHFBorderColorMT;
                    ZonePrefWindow.SFZoneDemandZoneBorderColor = ZonePrefWindow.Instance.DemandZoneSFColorMT;
                    ZonePrefWindow.HFZoneDemandZoneClassColor = ZonePrefWindow.Instance.DemandZoneHFClassColorMT;
                    ZonePrefWindow.IsSFZoneDemandBorderColorDotted = ZonePrefWindow.Instance.IsDemandZoneSFColorDottedMT;
                }
                else
                {
                    // The supply values go into the same static fields named for demand, so after
                    // this call those fields hold the supply settings.
                    ZoneDrawing.FillColor = ZonePrefWindow.Instance.HFZoneSupplyColor;
                    GraphEventMX.SelectedToolType = Constants.ToolType.SupplyZone;
                    ZonePrefWindow.HFZoneDemandZoneWidth = ZonePrefWindow.Instance.SupplyZoneFormMT;
                    ZonePrefWindow.SFZoneDemandBorderWidth = ZonePrefWindow.Instance.SupplyZoneSFBorderWidthMT;
                    ZonePrefWindow.HFZoneDemandZoneBorderWidth = ZonePrefWindow.Instance.SupplyZoneHFBorderWidthMT;
                    ZonePrefWindow.HFZoneDemandZoneClass = ZonePrefWindow.Instance.SupplyZoneHFClassMT;
                    ZonePrefWindow.HFZoneDemandZoneBorderColor = ZonePrefWindow.Instance.SupplyZoneHFBorderColorMT;
                    ZonePrefWindow.SFZoneDemandZoneBorderColor = ZonePrefWindow.Instance.SupplyZoneSFColorMT;
                    ZonePrefWindow.HFZoneDemandZoneClassColor = ZonePrefWindow.Instance.SupplyZoneHFClassColorMT;
                    ZonePrefWindow.IsSFZoneDemandBorderColorDotted = ZonePrefWindow.Instance.IsSupplyZoneSFColorDottedMT;
                }
            }
            catch (Exception e)
            {
                // There is no instance in a static method, so null is passed as the log sender.
                LogHandler.WriteLog(GeneralEvents.Reference, null, string.Concat(StringResources.Get(117469), e.Message));
            }
        }
        /// <summary>
        /// Starts an order from the chart's target tools or from the parent container's call or
        /// option details, depending on ChartMode; modes not tested here do nothing.
        /// </summary>
        public void OnIgniteOrderWindowOpen(Constants.NewOrderStatus OrderStatus, Constants.OrderTradeType orderType, bool isBuy = true
            , Constants.IgOrderType odrType = Constants.IgOrderType.None)
        {
            try
            {
                // While the chart container is loading, no order window is opened.
                if (IsLoadChartContainer)
                    return;
                Target1New target1 = null, target2 = null, stopLoss = null;
                // Target tools come from lstTools, or from oToolHolder in MyAnalysis mode. The
                // ToolType test runs before the cast, so only Target tools are cast to Target1New.
                // FirstOrDefault leaves a variable null when no tool of that TargetType exists.
                if (ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                {
                    // By the filters, target1 holds the HD_TARGET tool, target2 the STOPLOSS tool
                    // and stopLoss the ENTRYLEVEL tool, and they reach GenerateOrderData in that
                    // order.
                    target1 = (Target1New)lstTools.FirstOrDefault(obj => obj.ToolType == Constants.ToolType.Target && ((Target1New)obj).TargetType == Constants.TargetType.HD_TARGET);
                    target2 = (Target1New)lstTools.FirstOrDefault(obj => obj.ToolType == Constants.ToolType.Target && ((Target1New)obj).TargetType == Constants.TargetType.STOPLOSS);
                    stopLoss = (Target1New)lstTools.FirstOrDefault(obj => obj.ToolType == Constants.ToolType.Target && ((Target1New)obj).TargetType == Constants.TargetType.ENTRYLEVEL);

                }
                else
                {
                    target1 = (Target1New)oToolHolder.FirstOrDefault(obj => obj.ToolType == Constants.ToolType.Target && ((Target1New)obj).TargetType == Constants.TargetType.HD_TARGET);
                    target2 = (Target1New)oToolHolder.FirstOrDefault(obj => obj.ToolType == Constants.ToolType.Target && ((Target1New)obj).TargetType == Constants.TargetType.STOPLOSS);
                    stopLoss = (Target1New)oToolHolder.FirstOrDefault(obj => obj.ToolType == Constants.ToolType.Target && ((Target1New)obj).TargetType == Constants.TargetType.ENTRYLEVEL);

                }
                // The target tools are looked up in every mode, but only these two modes use them.
                if (ChartMode == WinFormChartConstant.Mode.MyAnalysis || ChartMode == WinFormChartConstant.Mode.IgniteLevels)
                {
                    OrderData orderData = default(OrderData);
                    orderData = GenerateOrderData(target1, target2, stopLoss, orderData, isBuy);

                    OrderInfo oOrder = new OrderInfo();
                    // IgOrderType.None is passed on as null, so CreateIgniteOrder receives no
                    // order type rather than None.
                    if (odrType == Constants.IgOrderType.None)
                        oOrder = OrderProxy.Instance.CreateIgniteOrder(orderData, null);
                    else
                        oOrder = OrderProxy.Instance.CreateIgniteOrder(orderData, odrType);

                    // This fallback applies to users who lack both the Ignite module and Ignite
                    // WOD registration. If no order was created, an order window is opened, the
                    // order is saved with IgniteOrder status, and its status text is set. An
                    // existing order only gets the trade type.
                    if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Ignite))
                    {

                        if (!Utility.IsIgniteWODRegistered())
                        {
                            if (oOrder == null)
                            {
                                oOrder = OrderWindowOpen(Constants.OrderType.IgniteOrder, orderType);
                                SaveOrderToTable(oOrder, Constants.NewOrderStatus.IgniteOrder);
                                oOrder.OrderStatusText = Utility.GetOrderStatusText(oOrder.OrderStatus);
                            }
                            else
                            {
                                oOrder.TradeType = orderType;
                            }
                        }
                    }
                    // The aty callback is called only when one is attached and an order exists; a
                    // null order is dropped.
                    if (aty != null && oOrder != null)
                        aty(oOrder);
                }
                else if (ChartMode == WinFormChartConstant.Mode.DesktopChart  || (ChartMode == WinFormChartConstant.Mode.XLTCalls))
                {
                    OrderInfo oOrder = new OrderInfo();
                    // The owning GraphBaseContainer is three parent levels up. If that ancestor
                    // has another type, the as-cast yields null and the message is shown. If an
                    // intermediate Parent is null, the access throws and the catch logs it.
                    GraphBaseContainer graphContainerParent = Parent.Parent.Parent as GraphBaseContainer;
                    if (graphContainerParent != null)
                    {
                        // A call order is created from CallDetails only when Status is 0; any
                        // other status shows the message.
                        if (graphContainerParent.CallDetails.Status == 0)
                        {
                            if (odrType == Constants.IgOrderType.None)
                                oOrder = OrderProxy.Instance.CreateCallOrder(graphContainerParent.CallDetails.OrderData, null);
                            else
                                oOrder = OrderProxy.Instance.CreateCallOrder(graphContainerParent.CallDetails.OrderData, odrType);
                            if (aty != null && oOrder != null)
                                aty(oOrder);
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult BtnResult = Utility.ShowMsgForXLT(StringResources.Get(117482));
                        }
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult BtnResult = Utility.ShowMsgForXLT(StringResources.Get(117482));
                    }

                    // Set after every attempt in this mode, whether an order was created or the
                    // message was shown.
                    isActedOnATCCall = true;
                }
                else if (ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    GraphBaseContainer graphContainerParent = Parent.Parent.Parent as GraphBaseContainer;
                    if (graphContainerParent != null)
                    {
                        // Option orders need OptionDetails to be present with Status 0; the null
                        // check stops the Status read from throwing.
                        if (graphContainerParent.OptionDetails != null && graphContainerParent.OptionDetails.Status == 0)
                        {
                            BuySellType buysellType = BuySellType.Buy;
                            // The direction comes from the order type. The eight SELL types mean
                            // Sell, the eight others listed mean Buy, and any other value,
                            // including None, keeps the Buy default.
                            switch (odrType)
                            {
                                case Constants.IgOrderType.Call_BTST_BUY:
                                case Constants.IgOrderType.Call_Good:
                                case Constants.IgOrderType.Call_Intraday:
                                case Constants.IgOrderType.Call_Scalping:
                                case Constants.IgOrderType.Put_BTST_BUY:
                                case Constants.IgOrderType.Put_Good:
                                case Constants.IgOrderType.Put_Intraday:
                                case Constants.IgOrderType.Put_Scalping:
                                    buysellType = BuySellType.Buy;
                                    break;
                                case Constants.IgOrderType.Call_BTST_SELL:
                                case Constants.IgOrderType.Call_Good_SELL:
                                case Constants.IgOrderType.Call_Intraday_SELL:
                                case Constants.IgOrderType.Call_Scalping_SELL:
                                case Constants.IgOrderType.Put_BTST_SELL:
                                case Constants.IgOrderType.Put_Good_SELL:
                                case Constants.IgOrderType.Put_Intraday_SELL:
                                case Constants.IgOrderType.Put_Scalping_SELL:
                                    buysellType = BuySellType.Sell;
                                    break;
                                default:
                                    break;
                            }

                            PriceDetails oPriceDetails = new PriceDetails();

                            oPriceDetails.ScripCode = GraphKey.ScripCode;
                            oPriceDetails.BuySell = buysellType;

                            // The order window opens pre-filled with the last traded price of
                            // _graphKey's scrip.
                            oPriceDetails.Price = GetLastTradedPrice(_graphKey);

                            // The window opens with the same direction and order type worked out
                            // above.
                            oPriceDetails.OpenOrderWindow(buysellType, odrType, false);
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult BtnResult = Utility.ShowMsgForXLT(StringResources.Get(117482));
                        }
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult BtnResult = Utility.ShowMsgForXLT(StringResources.Get(117482));
                    }
                    // As in the call modes, the call is marked as acted on whatever the outcome.
                    isActedOnATCCall = true;
                }

            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is logged rather than just
                // the message.
                LogHandler.WriteLog(GeneralEvents.Reference, this, string.Concat(StringResources.Get(117569), ex.ToString()));
            }
        }
    }
}
