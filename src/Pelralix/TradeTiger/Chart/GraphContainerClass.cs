/*
 * Paints a chart user control made of several graph designers kept in graphInstContainer, keyed by
 * symbol strings. Draw renders the base-symbol designer first. It then renders every other
 * designer that is not a price chart, DATR or pivot study, and finally the pivot studies, so they
 * sit on top. XLT_ShowXLTZoneMarker paints one zone rectangle, either as a plain block or, when
 * the zone carries a comma-separated message, as a half-height block above a row of coloured,
 * optionally labelled segments. DrawAreaSpace adds the frame lines, and ApplyGraphSettingsFont
 * pushes the global font settings into the designers and repaints at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;





using Pelralix.TradeTiger.Indicators;


using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns the rectangle as actually filled: the full input on the plain-fill paths, or the
        /// top half when segments are drawn below it. After a logged exception it returns whatever
        /// the rectangle held at that point.
        /// </summary>
        private Rectangle XLT_ShowXLTZoneMarker(PaintEventArgs eGraphics, ZoneRectangleNew ttDDGIZoneRectangle, Rectangle rectEarning, SolidBrush brush)
        {

            // Rectangle is a struct, so this is a copy; halving its height later leaves the
            // caller's argument unchanged.
            Rectangle rectEarnings = rectEarning;
            SolidBrush StudyBrush = null;
            Font StudyStudyFont = null;
            Pen StudyPen = null;
            try
            {
                // These three GDI objects are local and are disposed in the finally block even
                // when drawing throws. The 8-point font is used only for measuring, and the pen
                // and brush colours are reset for each segment.
                StudyBrush = new SolidBrush(WinFormChartGlobalSettings.ChartColorSettings.NSEXLTForeColor);
                StudyStudyFont = new Font(WinFormChartConstant.ChartFontDetails.ARIAL_FONTFAMILY, 8, FontStyle.Regular);
                StudyPen = new Pen(WinFormChartGlobalSettings.ChartColorSettings.NSEXLTForeColor);

                // The first key containing the NSE marker selects the designer whose tooltip
                // settings are used; if no key matches, the whole rectangle is filled plainly.
                string strSymbol = graphInstContainer.Keys.FirstOrDefault(t => t.Contains(WinFormChartConstant.GraphInstance.NSE));
                if (!string.IsNullOrEmpty(strSymbol))
                {
                    // A positive XLTZoneHeight short-circuits to a plain fill of the full
                    // rectangle, so segments are drawn only when it is zero or less.
                    if (XLTZoneHeight(ttDDGIZoneRectangle) > 0)
                    {
                        // draw area
                        eGraphics.Graphics.FillRectangle(brush, rectEarnings);
                        return rectEarnings;
                    }
                    GraphDesigner BaseGD = graphInstContainer[strSymbol];

                    // Until this designer's settings are loaded, its XLTTooltip is not read and
                    // the zone is drawn as a plain block.
                    if (BaseGD.IsSettingsLoaded)
                    {
                        // If XLTTooltip is not an XLTZoneMarker, the cast throws before anything
                        // has been painted, and the catch below logs it.
                        XLTZoneMarker m_XLTTooltip = (XLTZoneMarker)BaseGD.XLTTooltip;

                        if (ttDDGIZoneRectangle.XLTMessage.Length > 0)
                        {
                            // Each comma-separated entry becomes one segment; for example, "T,B,R"
                            // gives three. An empty entry matches none of the letters below.
                            string[] tempstr = ttDDGIZoneRectangle.XLTMessage.Split(',');

                            int iheight = rectEarnings.Height;
                            // Integer halving: a height of 21 gives an upper block of 10 and
                            // segments of 10, so the last pixel row of the input is left
                            // unpainted.
                            rectEarnings.Height = iheight / 2;
                            eGraphics.Graphics.FillRectangle(brush, rectEarnings);
                            // Here y holds the horizontal position and x the vertical one.
                            // Segments start at the rectangle's left edge, directly below the
                            // upper half.
                            int y = rectEarnings.X;
                            int x = rectEarnings.Y + rectEarnings.Height;
                            int height = rectEarnings.Height;

                            // Integer division: a width of 100 split into 3 entries gives segments
                            // of 33 pixels, leaving 1 pixel at the right unpainted.
                            int width = rectEarnings.Width / tempstr.Length;

                            // tooltip is declared outside the loop, so an entry with none of the
                            // letters keeps the previous entry's label, or the empty string for
                            // the first entry.
                            string tooltip = string.Empty;
                            Rectangle ImpCulture = new Rectangle();

                            for (int i = 0; i < tempstr.Length; i++)
                            {
                                ImpCulture.Location = new Point(y, x);
                                ImpCulture.Size = new Size(width, height);
                                // The default colour is the zone's BrushColor with its alpha taken
                                // from TextColor. Color.FromArgb throws when that alpha is outside
                                // 0–255, which ends drawing through the catch.
                                StudyPen.Color = StudyBrush.Color = Color.FromArgb((int)ttDDGIZoneRectangle.TextColor, ttDDGIZoneRectangle.BrushColor);
                                StudyBrush.Color = StudyPen.Color;
                                // Letters are tested in the order T, B, E, R, and only the first
                                // match counts, so an entry such as "BT" is coloured as a trend.
                                // The pens come from the base-symbol designer, not from the NSE
                                // designer found above.
                                if (tempstr[i].Contains("T"))
                                {
                                    StudyPen.Color = StudyBrush.Color = Color.FromArgb((int)ttDDGIZoneRectangle.TextColor, graphInstContainer[Constants.BaseSymbol].LightPen.Color);
                                    tooltip = "          Trends        ";
                                }
                                else if (tempstr[i].Contains("B"))
                                {
                                    StudyPen.Color = StudyBrush.Color = Color.FromArgb((int)ttDDGIZoneRectangle.TextColor, graphInstContainer[Constants.BaseSymbol].DarkPen.Color);
                                    tooltip = "         Buy Zone       ";
                                }
                                else if (tempstr[i].Contains("E"))
                                {
                                    StudyPen.Color = StudyBrush.Color = Color.FromArgb((int)ttDDGIZoneRectangle.TextColor, graphInstContainer[Constants.BaseSymbol].GreenPen.Color);
                                    tooltip = "          Exit             ";
                                }
                                else if (tempstr[i].Contains("R"))
                                {
                                    StudyPen.Color = StudyBrush.Color = Color.FromArgb((int)ttDDGIZoneRectangle.TextColor, graphInstContainer[Constants.BaseSymbol].RedPen.Color);
                                    tooltip = "           Risk            ";
                                }

                                StudyBrush.Color = StudyPen.Color;

                                eGraphics.Graphics.FillRectangle(StudyBrush, ImpCulture);
                                // The text is measured with the fixed 8-point font, not the zone
                                // font used to draw it. The fit test and the centring therefore
                                // use this width even when the drawn text is larger or smaller.
                                SizeF size = eGraphics.Graphics.MeasureString(tooltip, StudyStudyFont);

                                // The ChartType of the zone's own symbol decides how
                                // GetCandleYValue maps Sell1 and Buy1 to pixel rows.
                                string ChartType = GetGraphDesigner(ttDDGIZoneRectangle.Symbol).ChartType;

                                // The value is unboxed with a cast, so an entry that is not a
                                // boxed bool throws and ends drawing through the catch. Segments
                                // are filled whether or not labels are shown.
                                if ((bool)m_XLTTooltip.Properties["ShowText"])
                                {
                                    // Display only when the text fits inside the chart area
                                    if (y + size.Width < AreaWidth)
                                    {
                                        // Sell1 and Buy1 are converted to pixel rows here only to
                                        // size the label font; the label's position does not
                                        // depend on them.
                                        int imin = (int)GetCandleYValue(ttDDGIZoneRectangle.Sell1, ChartType);
                                        int imax = (int)GetCandleYValue(ttDDGIZoneRectangle.Buy1, ChartType);

                                        // The font size is 18% of the pixel distance between the
                                        // Sell1 and Buy1 rows, truncated. For example, a gap of 40
                                        // pixels gives 7. A reversed gap gives a negative value,
                                        // which the last clamp below raises to 4.
                                        int fonth = (int)(((imax - imin) * 18) / 100);

                                        // When the segment top is more than 8 pixels above the
                                        // Buy1 row, the size is capped to 8 for any value up to 6
                                        // or above 8. Otherwise a computed 0 or less is raised to 4
                                        // so the Font constructor gets a positive size.
                                        if (fonth <= 6 && x + 8 < imax)
                                        {
                                            fonth = 8;
                                        }
                                        if (fonth > 8 && x + 8 < imax)
                                        {
                                            fonth = 8;
                                        }
                                        if (fonth <= 0)
                                        {
                                            fonth = 4;
                                        }

                                        // Labels are drawn only when the segments start below the
                                        // control's top edge, that is, at a positive vertical
                                        // coordinate.
                                        if (x > 0)
                                        {
                                            // XLTZoneFont and avw are fields that are replaced for
                                            // every label. The previous instance is disposed
                                            // before the new one is created, so only the latest of
                                            // each is kept.
                                            if (XLTZoneFont != null)
                                            {
                                                XLTZoneFont.Dispose();
                                            }
                                            XLTZoneFont = new Font(WinFormChartConstant.ChartFontDetails.ARIAL_FONTFAMILY, fonth, FontStyle.Regular);
                                            if (avw != null)
                                            {
                                                avw.Dispose();
                                            }
                                            avw = new SolidBrush(WinFormChartGlobalSettings.ChartFontSettings.FontColor);
                                            // The text is centred horizontally in its segment:
                                            // with y = 50, width = 40 and a measured width of 30,
                                            // it starts at 55. Vertically it starts at the
                                            // segment's top.
                                            eGraphics.Graphics.DrawString(tooltip, XLTZoneFont, avw, (float)(y + width / 2 - size.Width / 2), (float)ImpCulture.Y);
                                        }
                                    }
                                }
                                // Moves to the next segment's left edge.
                                y = y + width;
                            }
                        }
                        else
                        {
                            // An empty message gives a plain fill of the full rectangle, and that
                            // full rectangle is returned.
                            eGraphics.Graphics.FillRectangle(brush, rectEarnings);
                        }
                    }
                    else
                    {
                        eGraphics.Graphics.FillRectangle(brush, rectEarnings);
                        return rectEarnings;
                    }
                }
                else
                {
                    eGraphics.Graphics.FillRectangle(brush, rectEarnings);
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and falls through to return the rectangle; anything painted
                // before the failure stays on screen.
                TraceLogger.AddLog(GeneralEvents.Reference, this, ex.ToString());
            }
            finally
            {
                if (StudyBrush != null)
                {
                    StudyBrush.Dispose();
                }
                if (StudyStudyFont != null)
                {
                    StudyStudyFont.Dispose();
                }
                if (StudyPen != null)
                {
                    StudyPen.Dispose();
                }
            }
            return rectEarnings;
        }
        /// <summary>
        /// Draws all the graphs exist in this container
        /// </summary>
        /// <param name="graphics">Instance of Graphics to draw the graphs</param>
        private void Draw(Graphics graphics)
        {
            // The base-symbol designer is drawn before any other, so the later graphs paint over
            // it. Its SymbolFont is rebuilt from the global settings on every paint.
            GraphDesigner basegd = GetGraphDesigner(Constants.BaseSymbol);
            if (basegd != null)
            {
                if (basegd.IsSettingsLoaded)
                {
                    basegd.SymbolFont = new Font(WinFormChartGlobalSettings.ChartFontSettings.FontFamily, WinFormChartGlobalSettings.ChartFontSettings.FontSize, WinFormChartGlobalSettings.ChartFontSettings.FontStyle);
                    if (!basegd.IsLoaded)
                    {
                        // When the designer is not yet loaded and its label area still has a zero
                        // right edge, Invalidate queues another paint; drawing still proceeds in
                        // this pass.
                        if (basegd.recClientAreaLabel.Right == 0)
                        {
                            this.Invalidate();
                        }
                    }
                    basegd.Draw(graphics);
                    basegd.DrawLabel(graphics);
                }
            }
            // Designers are drawn in dictionary enumeration order. An exception from one is
            // logged, and the loop moves on to the next.
            foreach (GraphDesigner gd in graphInstContainer.Values)
            {
                try
                {
                    // Price-chart types, DATR and pivot studies are not drawn by this loop; pivot
                    // studies get their own pass below.
                    if (gd.GraphType == WinFormChartConstant.GraphType.HeikinAshi
                        || gd.GraphType == WinFormChartConstant.GraphType.RenkoChart
                        || gd.GraphType == WinFormChartConstant.GraphType.Candle
                         || gd.GraphType == WinFormChartConstant.GraphType.EnhancedCandleStick
                        || gd.GraphType == WinFormChartConstant.GraphType.Line
                        || gd.GraphType == WinFormChartConstant.GraphType.Bar)
                    {
                        continue;
                    }
                    if (gd.GraphType == WinFormChartConstant.GraphType.DATR)
                    {
                        continue;

                    }
                    else if (gd.GraphType == WinFormChartConstant.GraphType.PivotStudy)
                    {
                        continue;
                    }
                    if (gd.IsSettingsLoaded)
                    {
                        gd.SymbolFont = new Font(WinFormChartGlobalSettings.ChartFontSettings.FontFamily, WinFormChartGlobalSettings.ChartFontSettings.FontSize, WinFormChartGlobalSettings.ChartFontSettings.FontStyle);
                        if (!gd.IsLoaded)
                        {
                            if (gd.recClientAreaLabel.Right == 0)
                            {
                                this.Invalidate();
                            }
                        }
                        gd.Draw(graphics);
                        gd.DrawLabel(graphics);
                    }
                }

                catch (InvalidOperationException ioe)
                {
                    TraceLogger.AddLog(GeneralEvents.Reference, this, "Release caught, fix: " + ioe.Message + " " + ioe.StackTrace);
                }
                catch (Exception ex)
                {
                    TraceLogger.AddLog(GeneralEvents.Reference, this, "Release caught, fix: " + ex.Message + " " + ex.StackTrace);
                }
            }
            // Pivot studies are drawn last, so they appear above every other graph. This loop has
            // no try block, so an exception here leaves Draw.
            foreach (GraphDesigner gd in graphInstContainer.Values)
            {
                if (gd.GraphType != WinFormChartConstant.GraphType.DATR)
                {
                    if (gd.GraphType == WinFormChartConstant.GraphType.PivotStudy)
                    {
                        if (gd.IsSettingsLoaded)
                        {
                            gd.Draw(graphics); 
                            gd.DrawLabel(graphics);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the right and bottom frame lines
        /// </summary>
        /// <param name="graphics">Instance of Graphics to draw the graphs</param>
        private void DrawAreaSpace(Graphics graphics)
        {
            Pen p = new Pen(WinFormChartGlobalSettings.ChartFontSettings.FontColor);
            try
            {
                // Drawing frame
                auk = new Rectangle((int)AreaLeft, (int)AreaTop, (int)AreaWidth, (int)AreaHeight);

                // The right edge runs down to FrameBottom, not to AreaTop + AreaHeight as the
                // bottom line does.
                graphics.DrawLine(p, AreaLeft + AreaWidth, AreaTop, AreaLeft + AreaWidth, FrameBottom);/*right*/
                graphics.DrawLine(p, AreaLeft, AreaTop + AreaHeight, AreaLeft + AreaWidth, AreaTop + AreaHeight); /*bottom*/
            }
            catch (Exception gex)
            {
                TraceLogger.AddLog(GeneralEvents.Reference, this, gex.Message + " " + gex.StackTrace);
            }
            finally
            {
                if (p != null)
                {
                    p.Dispose();
                }
            }
        }

        /// <summary>
        /// Rebuilds SymbolFont for every designer with loaded settings except DATR and pivot
        /// studies, then rebuilds HeadFont and repaints. Unlike Draw's middle loop, this loop
        /// includes price-chart types.
        /// </summary>
        public void ApplyGraphSettingsFont()
        {
            try
            {
                foreach (GraphDesigner gd in graphInstContainer.Values)
                {
                    // Each designer has its own try block, so one failing designer does not stop
                    // the others from getting the new font.
                    try
                    {
                        if (gd.GraphType == WinFormChartConstant.GraphType.DATR)
                        {
                            continue;
                        }
                        else if (gd.GraphType == WinFormChartConstant.GraphType.PivotStudy)
                        {
                            continue;
                        }
                        if (gd.IsSettingsLoaded)
                        {
                            gd.SymbolFont = new Font(WinFormChartGlobalSettings.ChartFontSettings.FontFamily, WinFormChartGlobalSettings.ChartFontSettings.FontSize, WinFormChartGlobalSettings.ChartFontSettings.FontStyle);
                        }
                    }

                    catch (Exception btex)
                    {

                        TraceLogger.AddLog(GeneralEvents.Reference, this, "Release caught, fix: " + btex.Message + " " + btex.StackTrace);

                    }

                }
                HeadFont = new Font(WinFormChartGlobalSettings.ChartFontSettings.FontFamily, WinFormChartGlobalSettings.ChartFontSettings.FontSize, WinFormChartGlobalSettings.ChartFontSettings.FontStyle);
                // Invalidate marks the control for repainting, and Update then runs that paint
                // immediately, so the new fonts are visible before this method returns.
                this.Invalidate();
                this.Update();
            }
            catch (Exception Ex)
            {
                TraceLogger.AddLog(GeneralEvents.Reference, this, Ex.ToString());
            }

        }
    }
}
