/*
 * Supply and demand zones for the chart are stored and drawn here, and a thirty second study is
 * handed off to its own plot routine. AddSupDem turns an incoming SupDemDataItem into a
 * ZoneRectangleNew through a set of shared supDem fields and keeps one zone per instrument key in
 * dicSupDem. AdvanceIndicatorSupDem later walks dicSupDem during painting and draws a shaded box,
 * a border and two price labels for each zone, clipped to the main intraday graph.
 * AdvanceIndicatorTZISupDem finds the first graph whose key contains "TZ" and calls plot30Sec when
 * that study's ShowIndicator flag is set. Every method logs errors through TTTracer and does not
 * rethrow them, so a failing zone or study leaves the chart painted without it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The container for all graphs
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Add Sup Dem

        /// <summary>
        /// Builds a zone from the data item and the trade journal display options, then stores it
        /// under a fresh key in dicSupDem, replacing an earlier zone for the same svInstKey. The
        /// supDem fields act as shared scratch state: they are filled in from the item first, then
        /// CalculateSupDemZone and getYAxisMinMaxValue run, and only then are the box, zone, text
        /// and date fields read into the new rectangle, so this order of steps must be kept.
        /// </summary>
        private void AddSupDem(Pelralix.TradeTiger.Indicators.SupDemDataItem supDemDataItem, string svInstKey, float indValueOne, bool plotTJLine, System.Drawing.Color throTradeJrlLineClr, System.Drawing.Drawing2D.DashStyle throTradeJrLineStyle, float throTradeJrlineWidth, System.Drawing.Color exeTradeJrlLineClr, bool plotTradJrlTextAhead, bool ShowBuyExecTradeIcon, bool ShowSellExecTradeIcon)
        {
            // Any exception is logged and the zone is simply not added.
            try
            {
                // Moves idDem forward until the prefixed key is unused, so a new zone never
                // overwrites an unrelated entry; idDem keeps its value between calls, so later
                // keys keep counting up from here.
                while (dicSupDem.ContainsKey(SupDemKeyPrefix + idDem.ToString()))
                    idDem++;

                supDemLowPrice = supDemDataItem.Low;
                supDemHighPrice = supDemDataItem.High;
                // Start and end indexes are both taken from Time0, so the zone begins and ends at
                // the same candle at this point.
                supDemStartIndex = GetCandleIndex((int)supDemDataItem.Time0, supDemDataItem.GraphType);
                supDemEndIndex = GetCandleIndex((int)supDemDataItem.Time0, supDemDataItem.GraphType);
                // The graph types are copied only for Tick or Normal data; for other data types
                // the two fields keep whatever values an earlier call left in them.
                if (stChartType.GraphDataType == Global.Constants.GraphDataType.Tick || stChartType.GraphDataType == Global.Constants.GraphDataType.Normal)
                {
                    supDemStartGraphType = supDemDataItem.GraphType;
                    supDemEndGraphType = supDemDataItem.GraphType;
                }
                // Start and end times are likewise the same Time0 converted through GetFromADate.
                supDemStartTime = supDemDataItem.Time0.GetFromADate();
                supDemEndTime = supDemDataItem.Time0.GetFromADate();
                CalculateSupDemZone();
                getYAxisMinMaxValue(supDemDataItem);

                // The box geometry, dates and texts are passed twice, once as the current values
                // and once more after the ShowRBL flag position, together with the zone's Time0
                // and graph type, which AdvanceIndicatorSupDem later reads back as Time0 and
                // GraphType.
                ZoneRectangleNew supDemData = new ZoneRectangleNew(supDemBoxX, supDemBoxY, supDemBoxWidth, supDemBoxHeight,
                                                               svInstKey,
                                                               stChartType.GraphDataType.ToString(),
                                                               stChartType.ChartMode.ToString(),
                                                               supDemZoneHigh, supDemZoneLow,
                                                               supDemStartText, supDemEndText, supDemStartDate, supDemEndDate,
                                                               indValueOne, plotTJLine,
                                                               throTradeJrlLineClr, throTradeJrLineStyle, throTradeJrlineWidth,
                                                               exeTradeJrlLineClr, plotTradJrlTextAhead, ShowBuyExecTradeIcon,
                                                               ShowSellExecTradeIcon,
                                                               supDemBoxX, supDemBoxY, supDemBoxWidth, supDemBoxHeight,
                                                               supDemStartDate, supDemEndDate, supDemStartText, supDemEndText,
                                                               false, supDemDataItem.Time0.GetFromADate(), supDemDataItem.GraphType);

                // On an empty dictionary the zone is added straight away without searching.
                if (dicSupDem.Count > 0)
                {
                    // Collects every stored zone for this instrument key; an empty list means this
                    // is the instrument's first zone.
                    List<ZoneRectangleNew> searchTest = dicSupDem.Values.Where(x => x.SvInstKey == svInstKey).ToList();
                    if (searchTest.Count == 0)
                        dicSupDem[SupDemKeyPrefix + idDem.ToString()] = supDemData;
                    else
                    {
                        // Finds the key of the first entry whose zone belongs to this instrument,
                        // so only that one entry is removed before the new zone is stored; if
                        // several entries share the key, the others stay.
                        string keyValue = dicSupDem.Where(c => searchTest.Contains(c.Value)).Select(c => c.Key).FirstOrDefault();
                        if (keyValue.Length > 0)
                            dicSupDem.Remove(keyValue);
                        dicSupDem[SupDemKeyPrefix + idDem.ToString()] = supDemData;
                    }
                }
                else
                    dicSupDem[SupDemKeyPrefix + idDem.ToString()] = supDemData;
            }
            catch (Exception est)
            {
                // The message starts with the method name so the trace shows which step failed.
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AddSupDem " + est.ToString());
            }

        }

        /// <summary>
        /// Sets supDemPriceHeight and supDemTimeWidth as absolute differences between values
        /// returned by getYValentine. High and Low are passed with the intraday graph type; for
        /// example results of 120 and 180 give a price height of 60 whichever of the two is larger.
        /// Both time values come from the same Time0 and graph type.
        /// </summary>
        private void getYAxisMinMaxValue(Pelralix.TradeTiger.Indicators.SupDemDataItem supDemDataItem)
        {
            try
            {

                // The results of getYValentine are truncated to int before the differences are
                // taken.
                int supdemH = (int)getYValentine(supDemDataItem.Time0.GetFromADate().ToOADate(), supDemDataItem.GraphType);
                int supdemL = (int)getYValentine(supDemDataItem.Time0.GetFromADate().ToOADate(), supDemDataItem.GraphType);
                int supdemHighWithZone = (int)getYValentine((supDemDataItem.High), Global.Constants.GraphTypes.IntraDay);
                int supdemLowWithZone = (int)getYValentine((supDemDataItem.Low), Global.Constants.GraphTypes.IntraDay);
                int OldMin;
                // The branch keeps the difference non negative whichever way round the two values
                // fall.
                if (supdemHighWithZone <= supdemLowWithZone)
                {
                    OldMin = supdemLowWithZone - supdemHighWithZone;
                }
                else
                {
                    OldMin = supdemHighWithZone - supdemLowWithZone;
                }

                // The same absolute difference for the two time based values, written as a
                // conditional.
                int OldMax = supdemH > supdemL ? supdemH - supdemL : supdemL - supdemH;

                supDemPriceHeight = OldMin;

                supDemTimeWidth = OldMax;

            }
            catch (Exception ex)
            {
                // Failures are logged and the two fields keep their previous values.
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, " getYAxisMinMaxValue" + ex.ToString());

            }
        }

        #endregion Add Sup Dem
        #region Advance Studies Code
        /// <summary>
        /// To Advance Indicator Supply Demand
        /// </summary>
        /// <param name="dc">Graphics Context</param>
        public void AdvanceIndicatorSupDem(Graphics dc)
        {
            // The drawing objects are declared outside the try so the finally block can dispose
            // whichever of them were created before an exception.
            SolidBrush fontColor = null;
            Pen threDottedLinePen = null;
            Pen solidPen = null;
            Font font9 = null;
            SolidBrush colorTreade = null;
            try
            {
                // The enumerator walks the keys of dicSupDem, and each key is looked up again to
                // get its zone.
                IEnumerator svInstKeyEnum = dicSupDem.Keys.GetEnumerator();
                // One pen, one brush and one font are created for the whole paint and then
                // recoloured for each zone, so no drawing object is created inside the loop.
                threDottedLinePen = new Pen(Color.Black);
                solidPen = new Pen(Color.Black);
                font9 = new Font(AppearanceDataManager.GetAppearanceDataManager().FontFamily, AppearanceDataManager.GetAppearanceDataManager().FontSize);
                colorTreade = new SolidBrush(Color.Black);
                fontColor = new SolidBrush(AppearanceDataManager.GetAppearanceDataManager().FontColor);


                // Zones are drawn only for users with full access or with the SupplyAndDemandGDI
                // module; otherwise the method draws nothing but still disposes its objects.
                if (Global.UserInfo.IsFullAccess || Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.SupplyAndDemandGDI))
                {
                    while (svInstKeyEnum.MoveNext())
                    {
                        // A key whose lookup yields null is skipped.
                        ZoneRectangleNew supdemDataItem = dicSupDem.GetValue(svInstKeyEnum.Current.ToString());
                        if (null != supdemDataItem)
                        {
                            Rectangle supdm = new Rectangle();
                            int supdemH = 0;
                            int supdemL = 0;
                            // For Range data getYValentine is called with an empty graph type
                            // string instead of the zone's own graph type.
                            if (stChartType.GraphDataType != Global.Constants.GraphDataType.Range)
                            {
                                supdemH = (int)getYValentine(supdemDataItem.Time0.ToOADate(), supdemDataItem.GraphType);
                                supdemL = (int)getYValentine(supdemDataItem.Time0.ToOADate(), supdemDataItem.GraphType);
                            }
                            else
                            {
                                supdemH = (int)getYValentine(supdemDataItem.Time0.ToOADate(), "");
                                supdemL = (int)getYValentine(supdemDataItem.Time0.ToOADate(), "");
                            }
                            int oldMax = 0;
                            int oldMin = 0;
                            // oldMax is taken from the zone's PLDVL value and oldMin from PLDVH,
                            // both with the intraday graph type; further down oldMax is treated as
                            // the top edge of the box and oldMin as its bottom edge.
                            oldMax = (int)getYValentine(supdemDataItem.PLDVL, Global.Constants.GraphTypes.IntraDay);
                            oldMin = (int)getYValentine(supdemDataItem.PLDVH, Global.Constants.GraphTypes.IntraDay);
                            float topLimit;
                            int OldMin;
                            int OldMax;
                            // OldMin becomes the absolute pixel distance between the two price
                            // values, whichever is larger.
                            if (oldMin <= oldMax)
                            {

                                OldMin = oldMax - oldMin;
                            }
                            else
                            {
                                OldMin = oldMin - oldMax;
                            }
                            // OldMax becomes the absolute distance between the two time based
                            // values.
                            if (supdemH > supdemL)
                            {
                                OldMax = supdemH - supdemL;
                            }
                            else
                            {
                                OldMax = supdemL - supdemH;
                            }



                            // PlotRectangle builds the zone rectangle from these positions and
                            // sizes; the code below only clips and draws it.
                            supdm = PlotRectangle(supdm, supdemDataItem, supdemH, oldMax, supdemL, OldMax, OldMin);


                            // With ShowBox set the border pen takes the zone's colour, width and
                            // dash pattern.
                            if (supdemDataItem.ShowBox)
                            {
                                solidPen.Color = supdemDataItem.BorderColor;
                                solidPen.Width = supdemDataItem.BorderWidth;
                                solidPen.DashStyle = supdemDataItem.BorderPattern;
                                solidPen.Color = supdemDataItem.BorderColor;
                            }
                            else
                            {
                                // Alpha 0 makes the border fully transparent, so DrawRectangle
                                // below leaves no visible border.
                                solidPen.Color = Color.FromArgb(0, supdemDataItem.BoxColor);
                            }
                            // BoxTransparency is used as the alpha of the fill colour;
                            // Color.FromArgb throws ArgumentException for a value outside 0 to
                            // 255, which the general catch below logs, ending the paint for all
                            // remaining zones.
                            threDottedLinePen.Color = Color.FromArgb((int)supdemDataItem.BoxTransparency, supdemDataItem.BoxColor);
                            colorTreade.Color = threDottedLinePen.Color;
                            string strText = string.Empty;
                            SizeF sizeF = new SizeF();
                            // Clipping always uses the intraday graph's bounds, whatever graph the
                            // zone was made on.
                            GraphDesigner mainGraph = graphInstContainer.GetValue(Global.Constants.GraphTypes.IntraDay);

                            // With a single panel the box may not start above 20 pixels below the
                            // chart top; with more panels it may not start above the title area.
                            // topLimit records the matching upper bound for the high price label.
                            if (mainGraph.PanelCount == 1)
                            {
                                topLimit = mainGraph.ChartBounds.Top + 20;
                                // When the top edge lies above the limit, the box is moved down to
                                // the limit and its height is recomputed from the bottom edge
                                // oldMin, so the bottom stays in place.
                                if (oldMax < mainGraph.ChartBounds.Top + 20)
                                {
                                    supdm.Y = mainGraph.ChartBounds.Top + 20;
                                    supdm.Height = oldMin - supdm.Y;
                                }
                            }
                            else
                            {
                                topLimit = mainGraph.ChartBounds.Top;
                                if (oldMax < mainGraph.ChartBounds.Top + mainGraph.TitleBounds.Height)
                                {
                                    supdm.Y = mainGraph.ChartBounds.Top + mainGraph.TitleBounds.Height;
                                    supdm.Height = oldMin - supdm.Y;
                                }
                            }

                            // Three cases for the fill: the box lies fully above the chart bottom
                            // and supdemL is left of getYAxisMaxValue, so it is filled as is; the
                            // top is above the bottom but the bottom edge is below it, so the
                            // height is cut to end at the chart bottom; or supdemL reaches past
                            // getYAxisMaxValue while supdemH does not, so the width is cut to end
                            // there. Example: with a chart bottom of 500, Y of 450 and oldMin of
                            // 530, the height becomes 50. A box matching none of these is not
                            // filled.
                            if (oldMin < mainGraph.ChartBounds.Bottom && supdemL < getYAxisMaxValue)
                            {
                                dc.FillRectangle(colorTreade, supdm);
                            }
                            else if (oldMax < mainGraph.ChartBounds.Bottom && supdemL < getYAxisMaxValue && oldMin > mainGraph.ChartBounds.Bottom)
                            {
                                supdm.Height = mainGraph.ChartBounds.Bottom - supdm.Y;
                                dc.FillRectangle(colorTreade, supdm);
                            }
                            else if (oldMax < mainGraph.ChartBounds.Bottom && supdemL > getYAxisMaxValue && supdemH < getYAxisMaxValue)
                            {
                                supdm.Width = (int)(getYAxisMaxValue - supdm.X);
                                dc.FillRectangle(colorTreade, supdm);
                            }

                            // Currency instruments use two decimal fixed point formatting; other
                            // instruments use PriceFormatString.
                            if (iscurrency)
                            {
                                strText = supdemDataItem.PLDVL.ToString("F");
                            }
                            else
                            {
                                strText = supdemDataItem.PLDVL.ToString(PriceFormatString);
                            }


                            // The low price label is measured once here and its width is used both
                            // for the right alignment and for the fit checks below.
                            sizeF = dc.MeasureString(strText, font9);
                            // The border uses the same three clipping cases as the fill, so border
                            // and fill line up.
                            if (oldMin < mainGraph.ChartBounds.Bottom && supdemL < getYAxisMaxValue)
                            {
                                dc.DrawRectangle(solidPen, supdm);
                            }
                            else if (oldMax < mainGraph.ChartBounds.Bottom && supdemL < getYAxisMaxValue && oldMin > mainGraph.ChartBounds.Bottom)
                            {
                                supdm.Height = mainGraph.ChartBounds.Bottom - supdm.Y;
                                dc.DrawRectangle(solidPen, supdm);
                            }
                            else if (oldMax < mainGraph.ChartBounds.Bottom && supdemL > getYAxisMaxValue && supdemH < getYAxisMaxValue)
                            {
                                supdm.Width = (int)(getYAxisMaxValue - supdm.X);
                                dc.DrawRectangle(solidPen, supdm);
                            }
                            else if (supdm.Height - (supdm.Bottom - mainGraph.ChartBounds.Height) > 0)
                            {
                                supdm.Height = supdm.Height - Math.Abs(supdm.Bottom - mainGraph.ChartBounds.Height);
                                if ((float)(supdm.Height - Math.Abs(supdm.Bottom - mainGraph.ChartBounds.Height)) < (float)supdm.Height)
                                {
                                    supdm.Height = supdm.Height - Math.Abs(supdm.Bottom - mainGraph.ChartBounds.Height);
                                }
                                else
                                {
                                    supdm.Height = supdm.Height;
                                }
                                if (oldMin < mainGraph.ChartBounds.Bottom && supdemL < getYAxisMaxValue && supdemL > 0)
                                {
                                    dc.DrawRectangle(solidPen, supdm);
                                }
                            }

                            // Without ShowRBL the price labels are drawn for every zone; with
                            // ShowRBL they are drawn only when the zone's Mode equals ModeKey.
                            if (!supdemDataItem.ShowRBL)
                            {
                                // The low price label is drawn only while the top edge is above
                                // the chart bottom and supdemH plus the label width stays left of
                                // getYAxisMaxValue.
                                if (oldMax < mainGraph.ChartBounds.Bottom)
                                {
                                    if (supdemH + sizeF.Width < getYAxisMaxValue)
                                    {
                                        if (supdemH < 0)
                                        {
                                            // A label needs either the TJ flag or a positive
                                            // supdemL.
                                            if (supdemDataItem.TJ || supdemL > 0)
                                            {
                                                // The label is right aligned so it ends at
                                                // getYAxisMaxValue. When the top edge is more than
                                                // 40 pixels down it sits 15 pixels above it, so
                                                // oldMax of 100 puts it at y 85; otherwise it is
                                                // pinned at y 38.
                                                if (oldMax > 40)
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMax - 15));
                                                else if (oldMax > 0)
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), 38));
                                            }
                                        }
                                        else if ((supdemH - (sizeF.Width + 5)) < 0)
                                        {
                                            // Unlike the other two branches, this branch also
                                            // draws at y 38 when oldMax is zero or negative.
                                            if (supdemDataItem.TJ || supdemL > 0)
                                            {
                                                if (oldMax > 40)
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMax - 15));
                                                else
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), 38));



                                            }
                                        }
                                        else if (supdemDataItem.TJ || supdemL > 0)
                                        {
                                            if (oldMax > 40)
                                                dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMax - 15));

                                            else if (oldMax > 0)

                                                dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), 38));

                                        }
                                    }
                                }



                                // The same text and size variables are reused for the high price
                                // label, formatted the same way as the low one.
                                if (iscurrency)
                                {
                                    strText = supdemDataItem.PLDVH.ToString("F");
                                }
                                else
                                {
                                    strText = supdemDataItem.PLDVH.ToString(PriceFormatString);
                                }


                                sizeF = dc.MeasureString(strText, font9);
                                // The high price label is drawn 5 pixels below the bottom edge,
                                // and only if there are at least 10 pixels left above the chart
                                // bottom and the bottom edge lies below topLimit.
                                if (oldMin + 10 < mainGraph.ChartBounds.Bottom)
                                {
                                    if (supdemH + sizeF.Width < getYAxisMaxValue && oldMin > topLimit)
                                    {
                                        if (supdemH < 0)
                                        {
                                            if (supdemDataItem.TJ || supdemL > 0)
                                            {
                                                dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMin + 5));
                                                // The continue moves straight to the next zone;
                                                // without it the unconditional draw at the end would
                                                // draw the same label a second time.
                                                continue;
                                            }

                                        }

                                        if ((supdemH - (sizeF.Width + 5)) < 0)
                                        {
                                            if (supdemDataItem.TJ || supdemL > 0)
                                            {
                                                dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMin + 5));
                                                continue;
                                            }

                                        }

                                        // Reached when supdemH is zero or more and leaves room for
                                        // the label plus 5 pixels, or when neither TJ nor a
                                        // positive supdemL holds.
                                        dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMin + 5));

                                    }

                                }

                            }
                            else if (supdemDataItem.ShowRBL)
                            {
                                // In RBL mode the same low and high label rules apply, but only to
                                // zones whose Mode equals ModeKey; other zones get their box but
                                // no labels.
                                if (supdemDataItem.Mode.Equals(ModeKey))
                                {
                                    if (oldMax < mainGraph.ChartBounds.Bottom)
                                    {
                                        if (supdemH + sizeF.Width < getYAxisMaxValue)
                                        {
                                            if (supdemH < 0)
                                            {
                                                if (supdemDataItem.TJ || supdemL > 0)
                                                {
                                                    if (oldMax > 40)
                                                        dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMax - 15));
                                                    else if (oldMax > 0)
                                                        dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), 38));
                                                }

                                            }
                                            else if ((supdemH - (sizeF.Width + 5)) < 0)
                                            {
                                                if (supdemDataItem.TJ || supdemL > 0)
                                                {
                                                    if (oldMax > 40)
                                                        dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMax - 15));
                                                    else
                                                        dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), 38));
                                                }
                                            }
                                            else if (supdemDataItem.TJ || supdemL > 0)
                                            {
                                                if (oldMax > 40)
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMax - 15));
                                                else if (oldMax > 0)
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), 38));
                                            }

                                        }
                                    }

                                    if (iscurrency)
                                    {
                                        strText = supdemDataItem.PLDVH.ToString("F");
                                    }
                                    else
                                    {
                                        strText = supdemDataItem.PLDVH.ToString(PriceFormatString);
                                    }


                                    // The high price label is measured again here for the fit
                                    // checks and the right alignment.
                                    sizeF = dc.MeasureString(strText, font9);
                                    if (oldMin + 10 < mainGraph.ChartBounds.Bottom)
                                    {
                                        if (supdemH + sizeF.Width < getYAxisMaxValue && oldMin > topLimit)
                                        {
                                            if (supdemH < 0)
                                            {
                                                if (supdemDataItem.TJ || supdemL > 0)
                                                {
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMin + 5));
                                                    // As above, the continue stops the draw at the end
                                                    // from repeating this label.
                                                    continue;
                                                }

                                            }

                                            if ((supdemH - (sizeF.Width + 5)) < 0)
                                            {
                                                if (supdemDataItem.TJ || supdemL > 0)
                                                {
                                                    dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMin + 5));
                                                    continue;
                                                }

                                            }

                                            dc.DrawString(strText, font9, fontColor, new Point((int)(getYAxisMaxValue - sizeF.Width), oldMin + 5));

                                        }

                                    }
                                }

                            }
                        }
                    }
                }

                // The finally block still runs after this return, so the drawing objects are
                // disposed on every path.
                return;
            }

            catch (System.ArgumentNullException amm)
            {
                // Each exception type is logged the same way, and the zones not yet drawn are
                // skipped for this paint.
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + amm.ToString());
            }
            catch (System.FormatException bio)
            {
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + bio.ToString());
            }
            catch (System.InvalidCastException cpi)
            {
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + cpi.ToString());
            }
            catch (System.Exception dsm)
            {
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + dsm.ToString());
            }
            finally
            {
                // Each drawing object is disposed only if it was created, since an exception may
                // have stopped creation part way.
                if (fontColor != null) fontColor.Dispose();
                if (threDottedLinePen != null) threDottedLinePen.Dispose();
                if (solidPen != null) solidPen.Dispose();
                if (font9 != null) font9.Dispose();
                if (colorTreade != null) colorTreade.Dispose();
            }

        }
        /// <summary>
        /// To Advance Thirty Second Indicator
        /// </summary>
        /// <param name="dc"></param>
        public void AdvanceIndicatorTZISupDem(Graphics dc)
        {
            // Exceptions here are logged under the AdvanceIndicatorSupDem name, so trace entries
            // from both methods carry that label.
            try
            {
                // Nothing is drawn when the chart mode equals ModeKey.
                if (stChartType.ChartMode.Equals(ModeKey))
                {
                    return;
                }
                else
                {
                    Pelralix.TradeTiger.Indicators.IStudy svInstance;

                    // Only the first graph key containing "TZ" is used; further matching graphs
                    // are ignored.
                    string svInstKey = graphInstContainer.Keys.Where(x => x.Contains("TZ")).FirstOrDefault();

                    // The cast throws InvalidCastException, which is logged below, when the Study
                    // is not an IStudy.
                    svInstance = (Pelralix.TradeTiger.Indicators.IStudy)graphInstContainer.GetValue(svInstKey).Study;


                    if (null != svInstance)
                    {
                        if (null != svInstance.InputValues)
                        {
                            // The study must be a TZICandleMarker; any other study type is
                            // silently ignored.
                            TZICandleMarker tziControl = svInstance as TZICandleMarker;
                            if (null != tziControl)
                            {
                                // Unboxing to bool throws InvalidCastException for a non bool
                                // value and NullReferenceException for a missing one; both end in
                                // the catch blocks below.
                                bool showIndicator = (bool)tziControl.DisplayParameters.GetValue("ShowIndicator");
                                bool showPreviousClose = (bool)tziControl.DisplayParameters.GetValue("PreviousClosePrice");
                                if (showIndicator)
                                {

                                    // The actual drawing of the thirty second study is left to
                                    // plot30Sec with this graphics context.
                                    plot30Sec(dc, tziControl);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.ArgumentNullException ama)
            {
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + ama.ToString());
            }
            catch (System.FormatException bip)
            {
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + bip.ToString());
            }
            catch (System.InvalidCastException cps)
            {
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + cps.ToString());
            }
            catch (System.Exception dsi)
            {
                TTTracer.WriteTrace(Global.GeneralEvents.Reference, this, "AdvanceIndicatorSupDem " + dsi.ToString());
            }

        }

        #endregion Advance Studies Code
    }
}
