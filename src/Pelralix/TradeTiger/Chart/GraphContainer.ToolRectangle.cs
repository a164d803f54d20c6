/*
 * Paints each ZoneRectangleNew drawing tool on the chart. For each tool it turns the stored start
 * and end times into X pixels and the top and bottom prices into Y pixels, clips the resulting
 * rectangle against the chart area and the control width, fills it, and draws the price levels and
 * a caption. For tools whose prices are not placed on the right, it also marks matching serialized
 * trigger alerts with a symbol at the alert time and trigger price, and shows a tooltip when
 * MouseMovePoint lies over a symbol or over the pending-count box. It reads brushes, fonts and
 * MouseMovePoint held by the partial class, and writes tool state such as decimalvalue,
 * RectwidthPrice, Pricefieldupdate and recZoneCaption, plus each matched alert's drawarea. Any
 * exception is logged and ends painting for the remaining tools, because the try block wraps the
 * whole loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// All drawing goes through pea.Graphics, so this runs inside a paint pass and draws onto
        /// that pass's surface.
        /// </summary>
        private void DrawToolRectangle(PaintEventArgs pea)
        {
            // Top-left corner of the current tool's clipped rectangle, used as the anchor of the
            // pending-count hover box.
            Point LtoolInvalidRectXY       = new Point();
            // Hover box for the pending-count text; whether MouseMovePoint falls inside it decides
            // if the alert list tooltip is shown.
            Rectangle investmentMsgPopUpRect = new Rectangle();
            // Set once a trigger-symbol tooltip is shown in this paint, so later misses, for this
            // tool or later tools, do not hide the tooltip that was just shown.
            bool isToolTipShown = false;

            try
            {
                // Key of the first graph for this instance, used both to find the graph and for
                // every price-to-Y conversion below.
                var str_Inst_values = GraphKey.GetGraphOne(this.InstSerialNumber);

                GraphDesigner gd = (GraphDesigner)this.graphInstContainer.FindGraph(str_Inst_values);

                // Nothing is drawn when the graph is missing or its mid value is -9999 or 0; all
                // the Y conversions below are made against this graph.
                if (gd == null || (gd.GetMidValue() == -9999 || gd.GetMidValue() == 0))
                {
                    return;
                }

                // OfType skips every other kind of tool held in lstTools, so only ZoneRectangleNew
                // tools are painted here.
                foreach (ZoneRectangleNew tools in this.lstTools.OfType<ZoneRectangleNew>())
                {
                    // In mode 0 and the three listed modes, the cached start bar is refreshed from
                    // the start time; when it has changed, the end bar is recomputed as well and
                    // the control invalidated so the next paint uses the new positions.
                    if (this.ChartMode == 0 || this.ChartMode == WinFormChartConstant.Mode.IgniteLevels || this.ChartMode == WinFormChartConstant.Mode.XLTCalls || this.ChartMode == WinFormChartConstant.Mode.XLTOption)
                    {
                        int tempY = this.ConvertDateTimeToBar(changeScaleTo10Power(tools.StartTime), tools.StartTimeKey);
                        // Comparing before assigning keeps Invalidate from firing on every paint;
                        // an unconditional Invalidate inside a paint handler would queue paints
                        // without end.
                        if (tempY != tools.decimalvalue)
                        {
                            tools.decimalvalue = tempY;
                            tools.RectwidthPrice = this.ConvertDateTimeToBar(changeScaleTo10Power(tools.EndTime), tools.EndTimeKey);
                            this.Invalidate();
                        }
                    }

                    // Rectangle to fill, built by GetInvaildToolRect and then clipped by the cases
                    // below.
                    var z1InvaildToolRect = new Rectangle();
                    // z1 and z2 are the X pixels of the tool's start and end.
                    int z1 = 0;
                    int z2 = 0;
                    string topPriceLevel = string.Empty;
                    string bottomPriceLevel;
                    SizeF textSize = pea.Graphics.MeasureString(topPriceLevel, toolCaptionFont);

                    // Currency instruments show four decimals and others two; for example a top
                    // price of 1.23456 prints as 1.2346 or as 1.23.
                    if (this.iscurrency == true)
                    {
                        topPriceLevel = tools.TopPrice.ToString("F4");
                        bottomPriceLevel = tools.BottomPrice.ToString("F4");
                    }
                    else
                    { 
                        topPriceLevel = tools.TopPrice.ToString("F2");
                        bottomPriceLevel = tools.BottomPrice.ToString("F2");
                    }
                    textSize = pea.Graphics.MeasureString(bottomPriceLevel, toolCaptionFont);

                    // For the tick graph, times are first turned into bar indexes and the tool's
                    // RectwidthDay and RectheightDay are added as bar offsets before mapping to X;
                    // other graphs map the time straight to X.
                    if (str_Inst_values == GraphKey.GetGraphOne((int)Constants.TickType.Tick))
                    {
                        if (this.GraphKey.GraphDataType != Constants.GraphDataType.TimeBased)
                        {
                            z1 = this.ConvertBarToX(this.ConvertDateTimeToBar(changeScaleTo10Power(tools.StartTime), tools.StartTimeKey) + tools.RectwidthDay);
                            z2 = this.ConvertBarToX(this.ConvertDateTimeToBar(changeScaleTo10Power(tools.EndTime), tools.EndTimeKey) + tools.RectheightDay);
                        }
                        else
                        {
                            // Time-based data passes an empty key instead of the tool's stored
                            // start and end keys.
                            z1 = this.ConvertBarToX(this.ConvertDateTimeToBar(changeScaleTo10Power(tools.StartTime), string.Empty) + tools.RectwidthDay);
                            z2 = this.ConvertBarToX(this.ConvertDateTimeToBar(changeScaleTo10Power(tools.EndTime), string.Empty) + tools.RectheightDay);
                        }
                    }
                    else
                    {
                        if (this.GraphKey.GraphDataType != Constants.GraphDataType.TimeBased)
                        {
                            // The float result of ConvertBarToX is truncated toward zero by the
                            // int cast.
                            z1 = (int)this.ConvertBarToX(changeScaleTo10Power(tools.StartTime), tools.StartTimeKey);
                            z2 = (int)this.ConvertBarToX(changeScaleTo10Power(tools.EndTime), tools.EndTimeKey);
                        }
                        else
                        {
                            z1 = (int)this.ConvertBarToX(changeScaleTo10Power(tools.StartTime), string.Empty);
                            z2 = (int)this.ConvertBarToX(changeScaleTo10Power(tools.EndTime), string.Empty);
                        }
                    }
                    int topY = 0;
                    int bottomY = 0;
                    // Pixel rows for the two price edges, converted against the same graph key
                    // used for the lookup.
                    topY = (int)this.ConvertValueToY(tools.TopPrice, str_Inst_values);
                    bottomY = (int)this.ConvertValueToY(tools.BottomPrice, str_Inst_values);
                    // Absolute pixel height and width, so the direction in which the tool was
                    // drawn does not matter; for example topY 120 and bottomY 80 give a height of
                    // 40.
                    int z4_z3_X2 = (topY > bottomY ? topY - bottomY : bottomY - topY);
                    int z2_z1_X1 = ((z1) > z2 ? (z1) - z2 : z2 - z1);

                    // Builds the rectangle from z1, topY and the two sizes above.
                    z1InvaildToolRect = this.GetInvaildToolRect(z1InvaildToolRect, tools, z1, topY, z2, z2_z1_X1, z4_z3_X2);

                    // A frozen tool reuses its stored colors and style for the fill brush; any
                    // other tool gets alpha 0, so the fills below leave no visible color.
                    if (tools.PrevRectFreezed == true)
                    {
                        toolInvlRectFrozen.Color = tools.PrevRectFreezedBkColor;
                        toolInvlRectFrozen.ForeColor = tools.PrevRectFreezedForeColor;
                        toolInvlRectFrozen.Style = tools.PrevRectFreezedStyle;
                        toolInvlRectFrozen.Color = tools.PrevRectFreezedBkColor;
                    }
                    else
                    {
                        toolInvlRectFrozen.Color = Color.FromArgb(0, tools.RectColor);
                    }
                    // Transparency is used as the alpha channel and must lie in 0 to 255, or
                    // Color.FromArgb throws an ArgumentException that the final catch logs; the
                    // symbol brush copies this color and is handed to GetTrigInvaildToolRect.
                    toolRectFill.Color = Color.FromArgb((int)tools.Transparency, tools.RectColor);
                    toolSymbolBrush.Color = toolRectFill.Color;
                    // Price and caption text use the text color from the current chart settings.
                    bgRetbk.Color = ChartSettings.Current.TextColor;

                    // The chart area of this graph gives the Top, Bottom, Width and Height bounds
                    // for clipping and for placing text.
                    Rectangle chartarea = PX.Graphics.Utils.GetChartArea(this.graphInstContainer.FindGraph(str_Inst_values));
                    int tabbackchartHeight = chartarea.Top;

                    // For chart style 1 the top limit is 20 pixels below the chart area's top; a
                    // rectangle that starts above the limit is moved down to it and its height
                    // recomputed so its bottom stays at bottomY, for example limit 60 and bottomY
                    // 200 give Y 60 and height 140.
                    if (this.graphInstContainer.FindGraph(str_Inst_values).getChartStyle() == 1)
                    {
                        tabbackchartHeight = tabbackchartHeight + 20;
                        if (topY < tabbackchartHeight)
                        {
                            z1InvaildToolRect.Y = tabbackchartHeight;
                            z1InvaildToolRect.Height = bottomY - z1InvaildToolRect.Y;
                        }
                    }
                    else
                    {
                        // Here the limit is the chart top plus the chart panel height, while
                        // tabbackchartHeight itself stays at the chart top, so the later label
                        // checks use the chart top as their bound.
                        if (topY < tabbackchartHeight + this.graphInstContainer.FindGraph(str_Inst_values).getChartPanel().Height)
                        {
                            z1InvaildToolRect.Y = tabbackchartHeight + this.graphInstContainer.FindGraph(str_Inst_values).getChartPanel().Height;
                            z1InvaildToolRect.Height = bottomY - z1InvaildToolRect.Y;
                        }
                    }

                    textSize = pea.Graphics.MeasureString(topPriceLevel, toolCaptionFont);

                    // Trims the part that hangs below the chart area; for example bottomY 520 with
                    // a chart bottom of 500 cuts 20 pixels from the height.
                    if (bottomY > chartarea.Bottom)
                    {
                        int overflowHeight = bottomY - chartarea.Bottom;
                        z1InvaildToolRect.Height = z1InvaildToolRect.Height - overflowHeight;
                    }

                    // The branches are tried in order: the bottom inside the chart with the end
                    // left of the control's right edge, then a bottom that runs past the chart,
                    // then an end past the right edge, and last a start above row 0 or a height
                    // test against chartarea.Height; GetTrigInvaildToolRect is called before each
                    // fill.
                    if (bottomY < chartarea.Bottom && z2 < this.Width)
                    {
                        Rectangle rectTrigInvaildToolSymbol = this.GetTrigInvaildToolRect(pea, tools, z1InvaildToolRect, toolSymbolBrush);
                        pea.Graphics.FillRectangle(toolInvlRectFrozen, z1InvaildToolRect);
                    }
                    else if (topY < chartarea.Bottom && z2 < this.Width && bottomY > chartarea.Bottom)
                    {
                        if (bottomY > chartarea.Bottom)
                        {
                            bottomY = chartarea.Bottom;
                        }
                        // Cut at the chart bottom; for example Y 420 with a chart bottom of 500
                        // leaves a height of 80.
                        z1InvaildToolRect.Height = chartarea.Bottom - z1InvaildToolRect.Y;
                        Rectangle rectangle2 = this.GetTrigInvaildToolRect(pea, tools, z1InvaildToolRect, toolSymbolBrush);
                        pea.Graphics.FillRectangle(toolInvlRectFrozen, z1InvaildToolRect);
                    }
                    else if (topY < chartarea.Bottom && z2 >= this.Width && z1 < this.Width)
                    {
                        // Cut at the control width; for example X 700 in an 800-pixel control
                        // leaves a width of 100.
                        z1InvaildToolRect.Width = this.Width - z1InvaildToolRect.X;
                        Rectangle rectangle5 = this.GetTrigInvaildToolRect(pea, tools, z1InvaildToolRect, toolSymbolBrush);
                        pea.Graphics.FillRectangle(toolInvlRectFrozen, z1InvaildToolRect);
                    }
                    else if (topY < 0 || z1InvaildToolRect.Height - (z1InvaildToolRect.Bottom - chartarea.Height) > 0)
                    {
                        if (bottomY > chartarea.Bottom)
                        {
                            bottomY = chartarea.Bottom;
                        }

                        Rectangle rectangle6 = this.GetTrigInvaildToolRect(pea, tools, z1InvaildToolRect, toolSymbolBrush);
                        if (z1InvaildToolRect.Height - (z1InvaildToolRect.Bottom - chartarea.Height) > 0)
                        {
                            // Subtracts the distance between the rectangle's bottom and
                            // chartarea.Height, then repeats the subtraction using the bottom that
                            // results.
                            z1InvaildToolRect.Height = z1InvaildToolRect.Height - Math.Abs(z1InvaildToolRect.Bottom - chartarea.Height);
                            if (z1InvaildToolRect.Height - Math.Abs(z1InvaildToolRect.Bottom - chartarea.Height) <= z1InvaildToolRect.Height)
                            {
                                z1InvaildToolRect.Height = z1InvaildToolRect.Height - Math.Abs(z1InvaildToolRect.Bottom - chartarea.Height);
                            }
                            else
                            {
                                z1InvaildToolRect.Height = z1InvaildToolRect.Height;
                            }

                            // Filled only when the bottom stays inside the chart and the end X
                            // lies strictly between 0 and the control width.
                            if (bottomY <= chartarea.Bottom)
                            {
                                if (z2 < this.Width && z2 > 0)
                                {
                                    pea.Graphics.FillRectangle(toolInvlRectFrozen, z1InvaildToolRect);
                                }
                            }
                        }
                    }

                    // Left-placed prices: the top level is drawn 15 pixels above topY, or on row
                    // 38 when topY is 40 or less, and the bottom level 5 pixels below bottomY; a
                    // tool that starts left of the control, with z1 below 0, has its text pinned
                    // at X 5.
                    if (!tools.IsPriceOnRight)
                    {
                        if (topY < chartarea.Bottom)
                        {
                            // textSize at this point holds the size of the top level, measured
                            // just before the clipping checks.
                            if (z1 + textSize.Width < this.Width)
                            {
                                if (z1 < 0)
                                {
                                    // Each price is drawn only in test mode or while the tool's
                                    // end X is right of 0, so a tool scrolled fully off the left
                                    // shows no levels.
                                    if (tools.IsTestMode || z2 > 0)
                                    {
                                        if (topY > 40)
                                        {
                                            pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point(5, topY - 15));
                                        }
                                        else if (topY > 0)
                                        {
                                            pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point(5, 38));
                                        }
                                    }
                                }
                                else if (z1 - (textSize.Width + 5) < 0)
                                {
                                    if (tools.IsTestMode || z2 > 0)
                                    {
                                        if (topY > 40)
                                        {
                                            pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point(z1, topY - 15));
                                        }
                                        else
                                        {
                                            pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point(z1, 38));
                                        }
                                    }
                                }
                                else if (tools.IsTestMode || z2 > 0)
                                {
                                    if (topY > 40)
                                    {
                                        pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point(z1, topY - 15));
                                    }
                                    else if (topY > 0)
                                    {
                                        pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point(z1, 38));
                                    }
                                }
                            }
                        }

                        // The bottom level needs 10 pixels of room above the chart bottom and must
                        // lie below tabbackchartHeight.
                        textSize = pea.Graphics.MeasureString(bottomPriceLevel, toolCaptionFont);
                        if (bottomY + 10 < chartarea.Bottom)
                        {
                            if (z1 + textSize.Width < this.Width && bottomY > tabbackchartHeight)
                            {
                                if (z1 < 0 && (tools.IsTestMode || z2 > 0))
                                {
                                    pea.Graphics.DrawString(bottomPriceLevel, toolCaptionFont, bgRetbk, new Point(5, bottomY + 5));
                                }
                                else if (z1 - (textSize.Width + 5) < 0 && (tools.IsTestMode || z2 > 0))
                                {
                                    int tempX = z1 + 5;
                                    pea.Graphics.DrawString(bottomPriceLevel, toolCaptionFont, bgRetbk, new Point(tempX, bottomY + 5));
                                }
                                else
                                {
                                    pea.Graphics.DrawString(bottomPriceLevel, toolCaptionFont, bgRetbk, new Point(z1, bottomY + 5));
                                }
                            }
                        }
                    }
                    else if (tools.IsPriceOnRight)
                    {
                        // Right-placed prices are drawn only when Selecteditem is the text "None",
                        // and every case puts the text at the control width minus its measured
                        // width; the branch tests mirror the left-placed ones, so they only decide
                        // whether a level is drawn.
                        if (tools.Selecteditem == "None")
                        {
                            if (topY < chartarea.Bottom)
                            {
                                if (z1 + textSize.Width < this.Width)
                                {
                                    if (z1 < 0)
                                    {
                                        if (tools.IsTestMode || z2 > 0)
                                        {
                                            if (topY > 40)
                                            {
                                                pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), topY - 15));
                                            }
                                            else if (topY > 0)
                                            {
                                                pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), 38));
                                            }
                                        }
                                    }
                                    else if (z1 - (textSize.Width + 5) < 0)
                                    {
                                        if (tools.IsTestMode || z2 > 0)
                                        {
                                            if (topY > 40)
                                            {
                                                pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), topY - 15));
                                            }
                                            else
                                            {
                                                pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), 38));
                                            }
                                        }
                                    }
                                    else if (tools.IsTestMode || z2 > 0)
                                    {
                                        if (topY > 40)
                                        {
                                            pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), topY - 15));
                                        }
                                        else if (topY > 0)
                                        {
                                            pea.Graphics.DrawString(topPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), 38));
                                        }
                                    }
                                }
                            }

                            // Re-measured so the right alignment of the bottom level uses its own
                            // width.
                            textSize = pea.Graphics.MeasureString(bottomPriceLevel, toolCaptionFont);
                            if (bottomY + 10 < chartarea.Bottom)
                            {
                                if (z1 + textSize.Width < this.Width && bottomY > tabbackchartHeight)
                                {
                                    if (z1 < 0 && (tools.IsTestMode || z2 > 0))
                                    {
                                        pea.Graphics.DrawString(bottomPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), bottomY + 5));
                                    }
                                    else if (z1 - (textSize.Width + 5) < 0 && (tools.IsTestMode || z2 > 0))
                                    {
                                        pea.Graphics.DrawString(bottomPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), bottomY + 5));
                                    }
                                    else
                                    {
                                        pea.Graphics.DrawString(bottomPriceLevel, toolCaptionFont, bgRetbk, new Point((int)(this.Width - textSize.Width), bottomY + 5));
                                    }
                                }
                            }
                        }
                    }

                    /*Trigger Message Related Active*/
                    if (!tools.IsPriceOnRight)
                    {
                        // Trigger markers, the pending-count tooltip and the caption are handled
                        // only for left-placed tools.
                        int countpendingtraderalert = 0;
                        LtoolInvalidRectXY = new Point(z1InvaildToolRect.X, z1InvaildToolRect.Y);

                        float tempY = 0;
                        SizeF symbolSize;
                        string triggerMessage = string.Empty;
                        string resetTriggerAlertMsg = string.Empty;
                        // Filtered with IsTriggerToolAlert and copied by ToList for every such
                        // tool, even when ShowTriggerAlerts is off.
                        List<AlertList> serializedAlerts = AlertList.SerializedAlerts.Where(IsTriggerToolAlert).ToList();
                        string labelName;

                        if (ChartSettings.Current.ShowTriggerAlerts == true)
                        {
                            foreach (AlertList data in serializedAlerts)
                            {
                                GraphKey gkey = GraphKey.DeSerialize(data.GraphKey);
                                // The alert's UniqueID is split on '$': field 0 must be T1 or T2
                                // and field 15 must equal this instance's serial number; an ID
                                // with fewer than 16 fields throws IndexOutOfRangeException, which
                                // the final catch logs, ending the paint.
                                if (((data.UniqueID.Split('$')[0] == "T1") || (data.UniqueID.Split('$')[0] == "T2")) && (this.InstSerialNumber.ToString() == data.UniqueID.Split('$')[15].ToString()))
                                {
                                    // The alert's deserialized graph key must match this chart's
                                    // instrument type, token and chart period.
                                    if (gkey.InstType == this.GraphKey.InstType)
                                    {
                                        if (gkey.Token == this.GraphKey.Token)
                                        {
                                            if (gkey.ChartPeriod == this.GraphKey.ChartPeriod)
                                            {
                                                List<ZoneRectangleNew> triggerlist = new List<ZoneRectangleNew>();
                                                string[] uniqueIdParts = data.UniqueID.Split('$');
                                                // Fields 3 and 6 are compared as text with the
                                                // tool's start and end times.
                                                if (Convert.ToString(tools.StartTime) == uniqueIdParts[3])
                                                {
                                                    if (Convert.ToString(tools.EndTime) == uniqueIdParts[6])
                                                    {
                                                        float toolPrice = tools.TopPrice;
                                                        double roundedPrice = Math.Round(Convert.ToDouble(toolPrice.ToString()), 2);
                                                        string toolTopPrice = roundedPrice.ToString();
                                                        roundedPrice = Math.Round(Convert.ToDouble(uniqueIdParts[5]), 2);
                                                        if (toolTopPrice == roundedPrice.ToString())
                                                        {
                                                            toolPrice = tools.BottomPrice;
                                                            roundedPrice = Math.Round(Convert.ToDouble(toolPrice.ToString()), 2);
                                                            string toolBottomPrice = roundedPrice.ToString();
                                                            roundedPrice = Math.Round(Convert.ToDouble(uniqueIdParts[8]), 2);
                                                            if (toolBottomPrice == roundedPrice.ToString())
                                                            {
                                                                // The tool must also carry this instance's serial
                                                                // number and be of its own trigger tool type.
                                                                if (tools.InstSerialNumber == this.InstSerialNumber.ToString())
                                                                {
                                                                    if (tools.toolType == tools.TriggerToolType)
                                                                    {
                                                                        triggerlist.Add(tools);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // triggerlist holds at most the current tool, so a
                                                // non-empty list means this alert matched it.
                                                if (triggerlist != null)
                                                {
                                                    if (triggerlist.Count > 0)
                                                    {
                                                        int slice = 0;
                                                        string sliceOposition;
                                                        // The alert date, formatted as eight yyyyMMdd
                                                        // digits, is the bar argument; time-based graphs
                                                        // pass " : " as the key and others pass the alert's
                                                        // HHmm time, and tempY here holds an X pixel.
                                                        if (int.TryParse(data.AlertDateTime.Value.ToString("yyyyMMdd"), out slice))
                                                        {
                                                            slice = Convert.ToInt32(data.AlertDateTime.Value.ToString("yyyyMMdd"));
                                                        }
                                                        sliceOposition = data.AlertDateTime.Value.ToString("HHmm");

                                                        if (this.GraphKey.GraphDataType == Constants.GraphDataType.TimeBased)
                                                        {
                                                            tempY = this.ConvertBarToX(slice, " : ");
                                                        }
                                                        else
                                                        {
                                                            tempY = this.ConvertBarToX(slice, sliceOposition);
                                                        }
                                                        // Pricefieldupdate takes this graph's key the first
                                                        // time and is then kept on the tool, so later paints
                                                        // convert the trigger price against the stored key.
                                                        if (tools.Pricefieldupdate == null)
                                                        {
                                                            tools.Pricefieldupdate = str_Inst_values;
                                                        }
                                                        float LConvertToYvalue = this.ConvertValueToY((float)Convert.ToDouble(data.TriggerPrice.Value), tools.Pricefieldupdate);
                                                        char triggerSymbol = '☼';
                                                        triggerMessage = triggerSymbol.ToString();
                                                        symbolSize = pea.Graphics.MeasureString(triggerMessage, HeadFont);
                                                        // The symbol box is centred on the alert's X and the
                                                        // trigger price's Y; a symbol measuring 12 by 16 at
                                                        // (300, 150) gives a box at (294, 142).
                                                        rectTrigSymbol = new Rectangle((int)tempY - Convert.ToInt32(symbolSize.Width) / 2, (int)LConvertToYvalue - Convert.ToInt32(symbolSize.Height) / 2, (int)symbolSize.Width, (int)symbolSize.Height);
                                                        pea.Graphics.FillRectangle(symbolRectTempfill, rectTrigSymbol);
                                                        // The X works out to about the box's left edge; the
                                                        // size is measured with HeadFont while the text is
                                                        // drawn with symbolFont.
                                                        pea.Graphics.DrawString(triggerMessage, symbolFont, bgRetbk, rectTrigSymbol.Left +
                                                            (rectTrigSymbol.Width) / 2 - (int)((symbolSize.Width) / 2), rectTrigSymbol.Top);
                                                        // The alert keeps the box it was drawn in, and the
                                                        // hover test uses it at once.
                                                        data.drawarea = rectTrigSymbol;

                                                        // The tooltip joins AlertAfterExecution, '#',
                                                        // AlertTime and AlertMsg, adds a '#' when SchemeName
                                                        // is "None" and another when field 17 is 11177 with
                                                        // trigger type 7, 8 or 9, and ends with a newline;
                                                        // field 17 needs at least 18 fields in the ID.
                                                        if (data.drawarea.Contains(MouseMovePoint))
                                                        {
                                                            StringBuilder originalTriggerMessageList = BasicUtilMethods.GetStringBuilderObject();
                                                            StringBuilder tempAlertString = originalTriggerMessageList.Append(Convert.ToString(data.AlertAfterExecution));
                                                            tempAlertString = originalTriggerMessageList.Append("#");
                                                            StringBuilder originalTriggerMessageList1 = originalTriggerMessageList.Append(Convert.ToString(data.AlertTime)).Append(data.AlertMsg);

                                                            if (data.SchemeName == "None")
                                                            {
                                                                StringBuilder originalTriggerMessageList3 = originalTriggerMessageList.Append("#");
                                                            }

                                                            if (data.UniqueID.Split('$')[17] == "11177")
                                                            {
                                                                if (data.TriggerType == 7 || data.TriggerType == 8 || data.TriggerType == 9)
                                                                {
                                                                    StringBuilder orgTriggerMessage = originalTriggerMessageList.Append("#");
                                                                }
                                                            }
                                                            StringBuilder originalTriggerMessageList4 = originalTriggerMessageList.Append(Environment.NewLine);
                                                            toolA.Show(BasicUtilMethods.ChangeCharArrayToString(originalTriggerMessageList.ToString(), Environment.NewLine.ToArray()), this, MouseMovePoint);
                                                            isToolTipShown = true;
                                                        }
                                                        else if (!isToolTipShown)
                                                        {
                                                            BasicUtilMethods.HideInfoWindow(toolA, this, string.Empty);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Pending alerts are those not matched by IsExecutedTriggerAlert; 5 alerts
                        // with 3 executed give 2 and the text " [ Pending Tools : 2 ]".
                        if (tools.TriggerAlerts.Count > 0)
                        {
                            var traderalert = tools.TriggerAlerts.Where(IsExecutedTriggerAlert);
                            countpendingtraderalert = tools.TriggerAlerts.Count - traderalert.Count();

                            string pendingToolsText = string.Empty;
                            if (countpendingtraderalert > 0)
                            {
                                resetTriggerAlertMsg = string.Concat(" [ Pending Tools : ", countpendingtraderalert.ToString(), " ]");
                                pendingToolsText = resetTriggerAlertMsg;
                            }
                            // The hover box is measured from pendingToolsText, which holds the
                            // pending count text.
                            SizeF tempSize = pea.Graphics.MeasureString(pendingToolsText, HeaderFont);
                            // The hover box starts at the clipped rectangle's top-left corner and
                            // takes the measured size of the pending text.
                            investmentMsgPopUpRect = new Rectangle(LtoolInvalidRectXY.X, LtoolInvalidRectXY.Y, (int)tempSize.Width, (int)tempSize.Height);
                            if (investmentMsgPopUpRect.Contains(MouseMovePoint))
                            {
                                if (tools.TriggerAlerts != null)
                                {
                                    if (tools.TriggerAlerts.Count > 0)
                                    {
                                        StringBuilder TraderAlertList = BasicUtilMethods.GetStringBuilderObject();
                                        // Each alert adds a line with the same fields as the
                                        // symbol tooltip, without the field-17 check.
                                        foreach (AlertList TraderAlert in tools.TriggerAlerts)
                                        {
                                            StringBuilder originalTriggerMessageList = TraderAlertList.Append(Convert.ToString(TraderAlert.AlertAfterExecution));
                                            StringBuilder originalTriggerMessageList3 = TraderAlertList.Append("#");
                                            StringBuilder originalTriggerMessageList1 = TraderAlertList.Append(Convert.ToString(TraderAlert.AlertTime)).Append(TraderAlert.AlertMsg);

                                            if (TraderAlert.SchemeName == "None")
                                            {
                                                StringBuilder originalTriggerMessageList5 = TraderAlertList.Append("#");
                                            }
                                            StringBuilder originalTriggerMessageList4 = TraderAlertList.Append(Environment.NewLine);
                                        }
                                        toolA.Show(BasicUtilMethods.ChangeCharArrayToString(TraderAlertList.ToString(), Environment.NewLine.ToArray()), this, MouseMovePoint);
                                    }
                                    else
                                    {
                                        BasicUtilMethods.HideInfoWindow(toolA, this, string.Empty);
                                    }
                                }
                                else
                                {
                                    BasicUtilMethods.HideInfoWindow(toolA, this, string.Empty);
                                }
                            }
                            else if (!isToolTipShown)
                            {
                                BasicUtilMethods.HideInfoWindow(toolA, this, string.Empty);
                            }
                        }

                        // The caption is the pending text, " : " and the label, prefixed with
                        // "[Live] " when trigger orders are not allowed; label Zone A with 2
                        // pending gives " [ Pending Tools : 2 ] : Zone A", and
                        // resetTriggerAlertMsg is declared per tool, so no count carries over from
                        // an earlier tool.
                        labelName = tools.Label;
                        labelName = string.Concat(resetTriggerAlertMsg, " : ", labelName);
                        if (!tools.IsAllowTriggerOrder)
                        {
                            labelName = string.Concat("[Live] ", labelName);
                        }

                        textSize = pea.Graphics.MeasureString(labelName, toolCaptionFont);

                        // The caption sits at the rectangle's vertical middle, topY plus half the
                        // height in integer pixels, and is drawn only when that row is above the
                        // chart bottom less 20 and below tabbackchartHeight, and z1 is left of the
                        // chart area's width.
                        if (topY + (z4_z3_X2 / 2) < chartarea.Bottom - 20 && (topY + z4_z3_X2 / 2) > tabbackchartHeight)
                        {
                            if (z1 < chartarea.Width)
                            {
                                if (z1 < 0)
                                {
                                    if (tools.IsTestMode || z2 > 0)
                                    {
                                        pea.Graphics.DrawString(labelName, toolCaptionFont, bgRetbk, 5f, topY + z4_z3_X2 / 2);
                                        // recZoneCaption records where the caption was drawn; it
                                        // is not cleared when the caption is skipped, so it keeps
                                        // the last drawn position.
                                        tools.recZoneCaption = new Rectangle(5, topY + z4_z3_X2 / 2, (int)textSize.Width, (int)textSize.Height);
                                    }
                                }
                                else if (z1 - (textSize.Width + 5) < 0 && (tools.IsTestMode || z2 > 0))
                                {
                                    // The caption ends exactly at z1 here; z1 30 with a text width
                                    // of 50 puts it at X -20.
                                    int tempX = z1 + 5;
                                    pea.Graphics.DrawString(labelName, toolCaptionFont, bgRetbk, tempX - (textSize.Width + 5), topY + z4_z3_X2 / 2);
                                    tools.recZoneCaption = new Rectangle((int)(tempX - (textSize.Width + 5)), topY + z4_z3_X2 / 2, (int)textSize.Width, (int)textSize.Height);
                                }
                                else
                                {
                                    // The caption ends 5 pixels left of z1; z1 200 with a text
                                    // width of 50 puts it at X 145.
                                    pea.Graphics.DrawString(labelName, toolCaptionFont, bgRetbk, z1 - (textSize.Width + 5), topY + z4_z3_X2 / 2);
                                    tools.recZoneCaption = new Rectangle((int)(z1 - (textSize.Width + 5)), topY + z4_z3_X2 / 2, (int)textSize.Width, (int)textSize.Height);
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException anex)
            {
                // Each catch only logs the exception; painting stops for the remaining tools and
                // the paint pass continues.
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, "Exception:" + anex.ToString());
            }
            catch (FormatException fex)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, "Exception:" + fex.ToString());
            }
            catch (InvalidCastException ice)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, "Exception:" + ice.ToString());
            }
            catch (OverflowException oex)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, "Exception:" + oex.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, "Exception:" + ex.ToString());
            }
        }
    }
}
