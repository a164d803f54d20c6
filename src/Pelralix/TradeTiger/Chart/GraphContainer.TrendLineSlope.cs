/*
 * Computes pixel geometry for chart lines on this control, and also handles scrip-name lookup,
 * study subscription messages and supply/demand zone drawing. The two slope helpers return a
 * negated rise over run. The two CalculateCornerPoints overloads first order a segment so X runs
 * left to right. They then move its ends onto the side, top or bottom grid edges of a
 * GraphDesigner taken from graphInstContainer, writing results back through ref parameters.
 * GetGraphkey turns a tool's ChartGraphKey into the container key that the first overload looks
 * up, and DrawZoneRectangle builds zone tools through ZR and keeps them in lstTools.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    using Pelralix.TradeTiger.Global;
    using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;
    using StudyType = Pelralix.TradeTiger.Global.Constants.StudyType;
    using ToolType = Pelralix.TradeTiger.Global.Constants.ToolType;

    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns the negated rise over run, so a segment whose Y falls as X grows (rising on
        /// screen, as WinForms Y grows downward) is positive; e.g. x1=0, x2=4, y1=10, y2=2 gives
        /// -8/4 = -2, returned as 2. Equal X values return positive infinity, unnegated, instead of
        /// dividing.
        /// </summary>
        internal float CalculateSlope(int x1, int x2, float y1, float y2)
        {
            float num = 0f;
            try
            {
                float num2 = y2 - y1;
                float num3 = (float)(x2 - x1);
                if (num3 != 0f)
                {
                    num = num2 / num3;
                }
                else
                {
                    return float.PositiveInfinity;
                }
            }
            catch (Exception arg)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, "CalculateSlope", arg.ToString());
            }
            // If the try block throws, num is still 0, so the result is -0, which compares equal
            // to 0.
            return -num;
        }
        /// <summary>
        /// Orders the segment so currentX is the left end, copies both ends into cornerPoint1 and
        /// cornerPoint2, then moves them onto grid edges. The left edge is used when the line ends
        /// before the first data X or is flagged horizontal, the right edge when it starts after
        /// the last data X or is flagged vertical, and then the top and bottom edges. Returns the
        /// GraphDesigner used, or null for a blank key or any exception, including a key missing
        /// from graphInstContainer.
        /// </summary>
        private GraphDesigner CalculateCornerPoints(ref float currentX, TTTrendLineNew c, ref PointF cornerPoint1, ref PointF cornerPoint2, ref float currentX2, ref float currentY, ref float Y2)
        {
            GraphDesigner graphDesigner = null;
            try
            {
                // The swap goes through ref, so the caller's variables are reordered too; each Y
                // moves with its X so both pairs stay points.
                if (currentX > currentX2)
                {
                    float num = currentX2;
                    currentX2 = currentX;
                    currentX = num;
                    float num2 = Y2;
                    Y2 = currentY;
                    currentY = num2;
                }
                cornerPoint1 = new PointF(currentX, currentY);
                cornerPoint2 = new PointF(currentX2, Y2);
                // A blank key returns null before any edge step, though the corners already hold
                // the ordered endpoints.
                string key = this.GetGraphkey(c);
                if (key.Trim().Length == 0)
                {
                    return graphDesigner;
                }
                graphDesigner = this.graphInstContainer[key];
                if (c.ActualX2Value < this.graphData.GetMinX() || c.IsSlopelineHorizontal)
                {
                    // num3/num4 and num5/num6 are the ends of the clipping edge, and num7 is the
                    // parameter t where the segment's line meets it. With num3 == num4, the Y
                    // terms cancel (they only need to differ) and t = (GridLeft - currentX) /
                    // (currentX2 - currentX). For example, currentX=50, currentX2=150 and
                    // GridLeft=100 give t=0.5, a point halfway between currentY and Y2.
                    float num3 = (int)graphDesigner.GridLeft;
                    float num4 = (int)graphDesigner.GridLeft;
                    float num5 = (int)graphDesigner.GridTop;
                    float num6 = (int)graphDesigner.ChartTop + (int)graphDesigner.GridHeight;
                    float num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    // t may fall outside 0..1, so this can extrapolate past either end; equal
                    // currentX and currentX2 divide by zero, which for float gives infinity or NaN
                    // rather than an exception.
                    float pXfromValue = currentX + num7 * (currentX2 - currentX);
                    float pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    // With IsSlopelineHorizontal set, the left corner is replaced even when the
                    // intersection lies outside the grid rectangle.
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.GridTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2) || c.IsSlopelineHorizontal)
                    {
                        // This overload truncates the new corner to whole pixels; the ChartLine
                        // overload keeps fractions.
                        cornerPoint1.X = (int)pXfromValue;
                        cornerPoint1.Y = (int)pXfromValue2;
                    }
                }
                if (c.ActualX1Value > this.graphData.GetMaxX() || c.IsSlopelineVertical)
                {
                    // Same intersection, now against the right grid edge at GridLeft + GridWidth,
                    // and it sets cornerPoint2.
                    float num3 = (int)graphDesigner.GridLeft + (int)graphDesigner.GridWidth;
                    float num4 = (int)graphDesigner.GridLeft + (int)graphDesigner.GridWidth;
                    float num5 = (int)graphDesigner.GridTop;
                    float num6 = (int)graphDesigner.ChartTop + (int)graphDesigner.GridHeight;
                    float num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    float pXfromValue = currentX + num7 * (currentX2 - currentX);
                    float pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.GridTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2) || c.IsSlopelineVertical)
                    {
                        // With equal X ends, t is infinite or NaN and multiplying it by the zero
                        // width gives NaN; that case puts the right corner at (0, 0) instead of
                        // storing NaN.
                        if (float.IsNaN(pXfromValue) || float.IsNaN(pXfromValue2))
                        {
                            cornerPoint2.X = 0f;
                            cornerPoint2.Y = 0f;
                        }
                        else
                        {
                            cornerPoint2.X = (int)pXfromValue;
                            cornerPoint2.Y = (int)pXfromValue2;
                        }
                    }
                }
                // Top and bottom clipping runs only when a side condition or flag applies and the
                // segment is not level (Y2 != currentY); the Y test also keeps the top/bottom
                // formula's denominator from being zero.
                if ((c.ActualX1Value > this.graphData.GetMaxX() ||
                        c.ActualX2Value < this.graphData.GetMinX() || c.IsSlopelineVertical || c.IsSlopelineHorizontal) &&
                    Y2 != currentY)
                {
                    // For the top edge num5 == num6 == GridTop, so t = (GridTop - currentY) / (Y2
                    // - currentY); e.g. currentY=20, Y2=220, GridTop=70 gives t=0.25 and an X a
                    // quarter of the way from currentX to currentX2.
                    float num3 = (int)graphDesigner.GridLeft;
                    float num4 = (int)graphDesigner.GridLeft + (int)graphDesigner.GridWidth;
                    float num5 = (int)graphDesigner.GridTop;
                    float num6 = (int)graphDesigner.GridTop;
                    float num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    float pXfromValue = currentX + num7 * (currentX2 - currentX);
                    float pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.GridTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2))
                    {
                        // A corner with Y less than GridTop lies above the grid and is pulled to
                        // the top edge, with cornerPoint1 checked first so at most one corner
                        // moves per edge. These tests see corners already moved by the side-edge
                        // steps.
                        if (cornerPoint1.Y < num5 ||
                            (c.IsSlopelineHorizontal && cornerPoint1.Y < cornerPoint2.Y))
                        {
                            cornerPoint1.X = (int)pXfromValue;
                            cornerPoint1.Y = (int)pXfromValue2;
                        }
                        else if (cornerPoint2.Y < num5 ||
                                 (c.IsSlopelineVertical && cornerPoint1.Y > cornerPoint2.Y))
                        {
                            cornerPoint2.X = (int)pXfromValue;
                            cornerPoint2.Y = (int)pXfromValue2;
                        }
                    }
                    // Bottom edge at ChartTop + GridHeight; a corner whose Y exceeds it lies below
                    // the grid and is pulled up to that edge, again at most one corner.
                    num3 = (int)graphDesigner.GridLeft;
                    num4 = (int)graphDesigner.GridLeft + (int)graphDesigner.GridWidth;
                    num5 = (int)graphDesigner.ChartTop + (int)graphDesigner.GridHeight;
                    num6 = (int)graphDesigner.ChartTop + (int)graphDesigner.GridHeight;
                    num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    pXfromValue = currentX + num7 * (currentX2 - currentX);
                    pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.GridTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2))
                    {
                        if (cornerPoint1.Y > num5 ||
                            (c.IsSlopelineHorizontal && cornerPoint1.Y > cornerPoint2.Y))
                        {
                            cornerPoint1.X = (int)pXfromValue;
                            cornerPoint1.Y = (int)pXfromValue2;
                        }
                        else if (cornerPoint2.Y > num5 ||
                                 (c.IsSlopelineVertical && cornerPoint1.Y < cornerPoint2.Y))
                        {
                            cornerPoint2.X = (int)pXfromValue;
                            cornerPoint2.Y = (int)pXfromValue2;
                        }
                    }
                }
                return graphDesigner;
            }
            catch (Exception ex)
            {
                // A failure is logged and returned as null, the same result as a blank key.
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "CalculateCornerPoints" + ex.Message + " : " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Same clipping as the overload above, but for a ChartLine with explicit extend flags and
        /// a key supplied by the caller. isextendtoleft and isextendtoright force an end onto the
        /// left or right grid edge wherever the intersection falls. The grid rectangle starts at
        /// ChartTop, and corners keep fractional values. A graphkey absent from graphInstContainer
        /// throws, which is caught and returns null.
        /// </summary>
        private GraphDesigner CalculateCornerPoints(ref float currentX, ChartLine c, ref PointF cornerPoint1, ref PointF cornerPoint2, ref float currentX2, ref float currentY, ref float Y2, bool isextendtoleft, bool isextendtoright, string graphkey)
        {
            try
            {
                if (currentX > currentX2)
                {
                    float num = currentX2;
                    currentX2 = currentX;
                    currentX = num;
                    float num2 = Y2;
                    Y2 = currentY;
                    currentY = num2;
                }
                cornerPoint1 = new PointF(currentX, currentY);
                cornerPoint2 = new PointF(currentX2, Y2);
                GraphDesigner graphDesigner = this.graphInstContainer[graphkey];
                // Inside this branch isextendtoleft is true, so the corner is replaced whatever
                // PtInRectangle returns; the same holds for isextendtoright below.
                if (isextendtoleft)
                {
                    float num3 = graphDesigner.GridLeft;
                    float num4 = graphDesigner.GridLeft;
                    float num5 = graphDesigner.ChartTop;
                    float num6 = graphDesigner.ChartTop + graphDesigner.GridHeight;
                    float num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    float pXfromValue = currentX + num7 * (currentX2 - currentX);
                    float pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.ChartTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2) || isextendtoleft)
                    {
                        cornerPoint1.X = pXfromValue;
                        cornerPoint1.Y = pXfromValue2;
                    }
                }
                if (isextendtoright)
                {
                    float num3 = graphDesigner.GridLeft + graphDesigner.GridWidth;
                    float num4 = graphDesigner.GridLeft + graphDesigner.GridWidth;
                    float num5 = graphDesigner.ChartTop;
                    float num6 = graphDesigner.ChartTop + graphDesigner.GridHeight;
                    float num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    float pXfromValue = currentX + num7 * (currentX2 - currentX);
                    float pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.ChartTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2) || isextendtoright)
                    {
                        cornerPoint2.X = pXfromValue;
                        cornerPoint2.Y = pXfromValue2;
                    }
                }
                // Either extend flag also triggers top/bottom clipping; the data-range tests still
                // use the line's own ActualX values.
                if ((c.ActualX1Value > this.graphData.GetMaxX() || c.ActualX2Value < this.graphData.GetMinX() || isextendtoright || isextendtoleft) && Y2 != currentY)
                {
                    float num3 = graphDesigner.GridLeft;
                    float num4 = graphDesigner.GridLeft + graphDesigner.GridWidth;
                    float num5 = graphDesigner.ChartTop;
                    float num6 = graphDesigner.ChartTop;
                    float num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    float pXfromValue = currentX + num7 * (currentX2 - currentX);
                    float pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.ChartTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2))
                    {
                        // Only one corner moves per edge, cornerPoint1 first; with isextendtoleft
                        // set, cornerPoint1 moves whenever it sits higher on screen than
                        // cornerPoint2.
                        if (cornerPoint1.Y < num5 || (isextendtoleft && cornerPoint1.Y < cornerPoint2.Y))
                        {
                            cornerPoint1.X = pXfromValue;
                            cornerPoint1.Y = pXfromValue2;
                        }
                        else if (cornerPoint2.Y < num5 ||
                                 (isextendtoright && cornerPoint1.Y > cornerPoint2.Y))
                        {
                            cornerPoint2.X = pXfromValue;
                            cornerPoint2.Y = pXfromValue2;
                        }
                    }
                    num3 = graphDesigner.GridLeft;
                    num4 = graphDesigner.GridLeft + graphDesigner.GridWidth;
                    num5 = graphDesigner.ChartTop + graphDesigner.GridHeight;
                    num6 = graphDesigner.ChartTop + graphDesigner.GridHeight;
                    num7 = ((num4 - num3) * (currentY - num5) - (num6 - num5) * (currentX - num3)) / ((num6 - num5) * (currentX2 - currentX) - (num4 - num3) * (Y2 - currentY));
                    pXfromValue = currentX + num7 * (currentX2 - currentX);
                    pXfromValue2 = currentY + num7 * (Y2 - currentY);
                    if (this.PtInRectangle(new Rectangle((int)graphDesigner.GridLeft, (int)graphDesigner.ChartTop, (int)graphDesigner.GridWidth, (int)graphDesigner.GridHeight), pXfromValue,
                            pXfromValue2))
                    {
                        if (cornerPoint1.Y > num5 || (isextendtoleft && cornerPoint1.Y > cornerPoint2.Y))
                        {
                            cornerPoint1.X = pXfromValue;
                            cornerPoint1.Y = pXfromValue2;
                        }
                        else if (cornerPoint2.Y > num5 ||
                                 (isextendtoright && cornerPoint1.Y < cornerPoint2.Y))
                        {
                            cornerPoint2.X = pXfromValue;
                            cornerPoint2.Y = pXfromValue2;
                        }
                    }
                }
                return graphDesigner;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "CalculateCornerPoints" + ex.Message + " : " + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Float counterpart of CalculateSlope, except that equal X values return 0 instead of
        /// infinity, so a vertical segment yields the same value as a level one. For example,
        /// (10,100) to (20,80) gives -20/10 = -2, returned as 2.
        /// </summary>
        public float GetLineSlope(float x1, float x2, float y1, float y2)
        {
            float num = 0f;
            float num2 = y2 - y1;
            float num3 = x2 - x1;
            try
            {
                if (num3 != 0f)
                {
                    num = num2 / num3;
                }
            }
            catch (Exception arg)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "GetLineSlope" + arg.Message + " : " + arg.StackTrace);
            }
            return num * -1f;
        }
        /// <summary>
        /// Projects the line through (x1, y1) to X = 0 when CheckPFOverLapping sets boolExtPFRight,
        /// otherwise to the control's Width. Y there uses the negated-slope convention: x1=100,
        /// y1=200, slope=0.5 and Width=300 give Y = 0.5 * (100 - 300) + 200 = 100. If anything
        /// throws, the partly set result, starting at (0, 0), is returned.
        /// </summary>
        public PointF GetEndPointBySlope(float x1, float y1, float slope, PointF FirstPoint, PointF SecondPoint, PointF ThirdPoint, bool PFExtension)
        {
            PointF result = new PointF(0,0);
            try
            {
                bool boolExtPFRight = false;
                bool boolExtPFLeft = false;
                // The points go in by ref but are value-type parameters of this method, so changes
                // made by CheckPFOverLapping do not reach this method's caller; only the returned
                // flag chooses the end X.
                this.CheckPFOverLapping(ref FirstPoint, ref SecondPoint, ref ThirdPoint, ref boolExtPFRight, ref boolExtPFLeft, PFExtension);
                if (boolExtPFRight)
                {
                    result.X = 0f;
                }
                else
                {
                    result.X = this.Width;
                }
                result.Y = slope * (x1 - result.X) + y1;
            }
            catch (Exception arg)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "GetEndPointBySlope" + arg.Message + " : " + arg.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// Sends one study message, Subscription or UnSubscription by isSubscribe, for the given
        /// exchange and scrip code with the other five text fields empty; a new
        /// SubscribeMessageSender is made per call and no exception is caught here.
        /// </summary>
        public static void IVSubscription(bool isSubscribe, string Exchange, string ScripCode)
        {
            if (isSubscribe)
            {
                new SubscribeMessageSender().SendStudyMessage(StudyType.Subscription, Exchange, ScripCode, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                return;
            }
            new SubscribeMessageSender().SendStudyMessage(StudyType.UnSubscription, Exchange, ScripCode, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        /// <summary>
        /// Returns the trimmed short name from the scrip master matching gkey's exchange and
        /// instrument code, or an empty string when gkey is null, no master is found, or anything
        /// throws. The master lookup runs twice, once for the null test and once for the cast.
        /// </summary>
        public string GetScripName(GraphKey gkey)
        {
            try
            {
                if (gkey == null)
                {
                    return string.Empty;
                }
                string scripShortName = CommonFunctions.GetScripMasterByScripCode(gkey.Exchange, gkey.StrInstrumentCode) != null ? CommonFunctions.GetScripShortName((ScripMaster)CommonFunctions.GetScripMasterByScripCode(gkey.Exchange, gkey.StrInstrumentCode)) : string.Empty;
                // The override checks this.GraphKey, not gkey, so it depends on the control's current
                // scrip rather than the key passed in.
                if (this.GraphKey.Exchange.Equals("NFO"))
                {
                    if (this.GraphKey.StrInstrumentCode.Equals("13376"))
                    {
                        scripShortName = "NIFTY 50";
                    }
                }
                return scripShortName.Trim();
            }
            catch (Exception arg)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "GetScripName " + arg.ToString());
                return string.Empty;
            }
        }
        /// <summary>
        /// Maps a tool's ChartGraphKey to a key of graphInstContainer. A null tool gives "0". A key
        /// with '(' resolves through a maximised designer, and a key already in the container is
        /// returned unchanged. Any other key is looked up through CommonFunctions, and exceptions
        /// give an empty string.
        /// </summary>
        private string GetGraphkey(ITool itool)
        {
            try
            {
                if (itool == null)
                {
                    return "0";
                }
                string result = string.Empty;
                string text = string.Empty;
                if (itool.ChartGraphKey == null)
                {
                    // The later checks dereference ChartGraphKey, so they rely on this call
                    // assigning it; if it stays null the exception is caught and an empty string
                    // returned.
                    CommonFunctions.SetChartGraphKey(itool, "0");
                }
                // For a key with '(', text is the prefix through the first ')', e.g. "A(1)-x"
                // gives "A(1)"; with '(' but no ')', IndexOf returns -1 and text becomes empty.
                if (itool.ChartGraphKey != null && itool.ChartGraphKey.Contains('('))
                {
                    text = itool.ChartGraphKey.Substring(0, itool.ChartGraphKey.IndexOf(')') + 1);
                }
                else
                {
                    text = itool.ChartGraphKey;
                }
                if (this.graphInstContainer.ContainsKey(itool.ChartGraphKey) || itool.ChartGraphKey.Contains('('))
                {
                    // Matches a designer whose ChartGraphKey or ChartGraphkeyOrg equals the prefix
                    // and that is maximised, and returns its ChartGraphkeyOrg. With no maximised
                    // match the result is an empty string, which CalculateCornerPoints treats as
                    // no designer.
                    if (itool.ChartGraphKey.Contains('('))
                    {
                        using (Dictionary<string, GraphDesigner>.ValueCollection.Enumerator enumerator = this.graphInstContainer.Values.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                GraphDesigner current = enumerator.Current;
                                if (current.ChartGraphKey.Equals(text) || current.ChartGraphkeyOrg.Equals(text))
                                {
                                    if (current.IsMaximised)
                                    {
                                        result = current.ChartGraphkeyOrg;
                                        break;
                                    }
                                }
                            }
                        }
                        return result;
                    }
                }
                else if (!itool.ChartGraphKey.Contains('('))
                {
                    // Key without '(' that is not in graphInstContainer: a failed lookup gives "0"
                    // for the two import reference tool types and an empty string for any other.
                    GraphDesigner graphDesigner = CommonFunctions.GetGraphDesignerByGraphKey(this, itool.ChartGraphKey);
                    if (graphDesigner == null)
                    {
                        if (itool.ToolType == ToolType.ImportReferenceIndex || itool.ToolType == ToolType.ImportReferenceSector)
                        {
                            result = "0";
                        }
                        return result;
                    }
                    result = graphDesigner.ChartGraphkeyOrg;
                    return result;
                }
                // Reached only for a key without '(' that is already in graphInstContainer; it is
                // returned unchanged.
                result = itool.ChartGraphKey;
                return result;
            }
            catch (Exception arg)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "GetGraphkey " + arg.ToString());
                return string.Empty;
            }
        }
        private void DrawSupplyAndDemandarea(int nArea = 3)
        {
            try
            {
                // nArea is passed straight to GetStockHighLowdata with a list copy of graphData,
                // and only items with both a positive SResistance and a positive DSupport are
                // kept.
                List<SupDemGraphDataItem> items = BRangbreakoutArea.GetStockHighLowdata(this, this.graphData.ToList(), nArea).Where(x => x.SResistance > 0 && x.DSupport > 0).ToList();
                // Only the three candle chart types draw zones; for any other type nothing is
                // drawn, but InvalidateDrawing still runs.
                switch (this.ChartType)
                {
                    case WinFormChartConstant.ChartType.CandleStick:
                    case WinFormChartConstant.ChartType.MemoryCande:
                    case WinFormChartConstant.ChartType.CandleOnShade:
                        // Zones failing IsZoneInRange are dropped before CreateOverlappingArea,
                        // which receives DrawSupplyDemandZone as its per-zone callback.
                        BRangbreakoutArea.CreateOverlappingArea(items.Where(new Func<SupDemGraphDataItem, bool>(this.IsZoneInRange)).ToList<SupDemGraphDataItem>(), new Action<SupDemGraphDataItem>(this.DrawSupplyDemandZone));
                        break;
                }
                this.InvalidateDrawing();
            }
            catch (Exception arg)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "DrawSupplyAndDemandarea " + arg.ToString());
            }
        }
        /// <summary>
        /// Fills ZR from a zone item, runs the window, rectangle and range steps, then builds a
        /// ZoneRectangleNew from ZR's values and the style arguments. The zone is stored in
        /// lstTools under strtootlId. An exception is logged, and lstTools keeps whatever state it
        /// had reached.
        /// </summary>
        private void DrawZoneRectangle(SupDemGraphDataItem item, string strtootlId, float GraphRange, bool istridata, Color BarColor, DashStyle lineStyle, float lineWidth, Color shadeColor, bool isFill, bool isCross, bool isBold)
        {
            try
            {
                // Y2 is the pixel for SStrikePrice at ResistanceToIndex and Y1 the pixel for
                // DStrikePrice at ResistanceFromIndex, so the zone spans those prices between
                // DateResistanceFrom and DateResistanceTo.
                ZR.X2 = item.DateResistanceTo;
                ZR.X1 = item.DateResistanceFrom;
                ZR.Y2 = this.GetPixelFromValue(item.ResistanceToIndex, item.SStrikePrice.ToString());
                ZR.Y1 = this.GetPixelFromValue(item.ResistanceFromIndex, item.DStrikePrice.ToString());
                // Only intraday and tick data set the price strings; for other types ZR keeps the
                // LastPrice and FirstPrice it already held.
                if (this.graphData.GraphType == GraphDataType.Intraday || this.graphData.GraphType == GraphDataType.Tick)
                {
                    ZR.LastPrice = item.SStrikePrice.ToString();
                    ZR.FirstPrice = item.DStrikePrice.ToString();
                }
                ZR.DivideY = item.ResistanceToIndex.ToString();
                ZR.DivideX = item.ResistanceFromIndex.ToString();
                // These three calls run after ZR is filled and before its fields are read into the
                // new zone, so any values they write into ZR reach that zone.
                this.DrawWindow();
                this.DrawZoneRectangle();
                this.DefineGraphRange(item);
                ZoneRectangleNew zone = Functions.GetZoneRectangleChartTool(ZR.DivisionsX, ZR.DivisionsY, ZR.PixelWidth, ZR.PixelHeight, strtootlId, this.graphData.GraphType.ToString(), this.graphData.Periodicity.ToString(), ZR.Y1, ZR.Y2, ZR.X1, ZR.X2, ZR.LastPrice, ZR.FirstPrice, GraphRange, istridata, BarColor, lineStyle, lineWidth, shadeColor, isFill, isCross, isBold, ZR.DivisionsX, ZR.DivisionsY, ZR.PixelWidth, ZR.PixelHeight, ZR.LastPrice, ZR.FirstPrice, ZR.X1, ZR.X2, true, item.ZoneNumber.ToString(), item.ZoneType);
                if (this.lstTools.Count > 0)
                {
                    // Candidates for replacement are supply/demand zones passing
                    // IsSupplyDemandZone whose ChartGraphKey equals strtootlId.
                    List<ZoneRectangleNew> list = this.lstTools.OfType<ZoneRectangleNew>().Where(new Func<ZoneRectangleNew, bool>(IsSupplyDemandZone)).ToList<ZoneRectangleNew>();
                    List<ZoneRectangleNew> existing = list.Where(d => d.ChartGraphKey.Equals(strtootlId)).ToList<ZoneRectangleNew>();
                    if (existing.Count == 0)
                    {
                        this.lstTools.Add(zone);
                    }
                    else
                    {
                        // This selects the last matching zone, and only that one is removed, so
                        // when several match, the earlier ones remain beside the new zone.
                        ZoneRectangleNew zoneRectangleNew = existing.Where(d => d == existing.LastOrDefault()).FirstOrDefault<ZoneRectangleNew>();
                        if (zoneRectangleNew != null)
                        {
                            bool flag = this.lstTools.Remove(zoneRectangleNew);
                        }
                        this.lstTools.Add(zone);
                    }
                }
                else
                {
                    // An empty list skips the search and the zone is added directly.
                    this.lstTools.Add(zone);
                }
            }
            catch (InvalidCastException arg)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "[ DrawZoneRectanlge " + arg.ToString());
            }
            catch (Exception arg2)
            {
                Logger.Logger.LogForTradeTigerWithClass(GeneralEvents.Reference, this, "[ DrawZoneRectanlge " + arg2.ToString());
            }
        }
    }
}
