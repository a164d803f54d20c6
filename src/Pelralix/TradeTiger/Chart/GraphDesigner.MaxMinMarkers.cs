/*
 * Draws two kinds of chart decoration: max/min markers with a dashed pivot line, and a stacked
 * band of open, close, high, low and volume rows, each with a separator, a label and a coloured
 * bar. Both methods take the brush by ref, so the caller gets back the brush chosen here, and the
 * first also returns the text y position through pointdata. Exceptions are caught and written to
 * the shared log along with the key ID rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// The "top" case takes pens[0]'s colour and sets pointdata to top without any text, while
        /// "bottom" takes pens[1]'s colour and labels "MIN". Any other position draws a line with
        /// pens[listIndex] from (height, pointdata) to (left, top), using the pointdata left by an
        /// earlier call.
        /// </summary>
        private void DrawMaximumMinimum(Graphics graphics, string keyID, ref SolidBrush brush, float left, float top, float height, ref float pointdata, List<Pen> pens, int listIndex, string colPosition, ResultData data, int posTrue)
        {
            try
            {

                string drawText = "";

                if (colPosition == "top")
                {
                    if (data.Point != 0)
                    {
                        drawText = "";
                        brush = new SolidBrush(pens[0].Color);
                        pointdata = top;
                    }
                }
                else if (colPosition == "bottom")
                {
                    if (data.Point != 0)
                    {
                        brush = new SolidBrush(pens[1].Color);
                        drawText = "MIN";
                        // The label is lifted by its measured height so it ends at top: if "MIN"
                        // measures 14 px and top is 200, pointdata becomes 186.
                        SizeF size = graphics.MeasureString(drawText, (drawFont));
                        pointdata = top - size.Height;
                    }

                }
                else
                {
                    graphics.DrawLine(pens[listIndex], height, pointdata, left, top);
                }

                if (parent.ChartSettings != null)
                {
                    // This override runs after the position branch, so on day-based periodicity
                    // the candle whose Index equals posTrue draws its text in WhiteSmoke instead
                    // of the pen colour.
                    if (parent.ChartSettings.PeriodicityType.Contains("Day") == true)
                    {
                        if (data.Index == posTrue)
                        {
                            if (data.Point != 0)
                            {
                                brush = new SolidBrush(Color.WhiteSmoke);
                            }
                        }
                    }
                }
                // Only the "bottom" case sets text, so only it draws a string, at x = height and y
                // = pointdata.
                if (drawText != "")
                {
                    graphics.DrawString(drawText, (drawFont), brush, height, pointdata);
                }
                // The inner try lets a pivot failure be logged under its own "pivot" tag. The
                // dashed line spans the full width at the y returned by GetPivotLine, and is drawn
                // only when pens has an entry at listIndex.
                try
                {
                    if (parent != null)
                    {
                        if (pens.Count > listIndex)
                        {
                            float pivotLine = parent.GetPivotLine(0f, this.ClientAreaHeight);

                            using (Pen levelPivotPen = new Pen(Font.Color))
                            {
                                levelPivotPen.DashStyle = DashStyle.Dash;

                                graphics.DrawLine(levelPivotPen, 0, pivotLine, this.Bounds.Width, pivotLine);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.WriteLog(this, ex.Message + " DrawMaximumMinimum pivot : " + keyID + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, ex.Message + " DrawMaximumMinimum : " + keyID + ex.StackTrace);
            }
        }

        /// <summary>
        /// Lays out five rows, each one fifth of CandelWidth tall, starting at DrawPointTop in the
        /// order open, close, high, low, volume. It draws the row's lower separator and its label,
        /// and when Point is nonzero it fills a bar at x = left in that row's pen colour.
        /// </summary>
        private void PlotColorCandelStickLine(Graphics graphics, string keyID, ref SolidBrush brush, float left, float top, float height, ref float pointdata, List<Pen> pens, int listIndex, string colPosition, ResultData data)
        {
            Font drawFont = null;
            try
            {
                string drawText = "";
                // With CandelWidth 50 each row is 10; with DrawPointTop 100 the "high" row has
                // top1 120 and its separator at 130.
                float width = this.CandelWidth / 5f;
                float width1 = 0;
                float height1 = parent.CandelStickTopAxisHeight / 2f;
                // Returning here happens before the font is created, so the finally block finds
                // drawFont null and disposes nothing.
                if (this.OpenPen == null)
                    return;
                // A private copy of Font is made so it can be disposed in finally on every path.
                drawFont = new Font(Font.FontFamily, Font.Size, Font.Style);
                float top1 = this.DrawPointTop;
                if (colPosition == "open")
                {
                    drawText = "O: ";
                    brush = new SolidBrush(this.OpenPen.Color);
                    width1 = this.DrawPointTop + width;
                }
                else if (colPosition == "close")
                {
                    brush = new SolidBrush(this.ClosePen.Color);
                    drawText = "C: ";
                    width1 = this.DrawPointTop + width * 2;
                    top1 = this.DrawPointTop + width;
                }
                else if (colPosition == "high")
                {
                    brush = new SolidBrush(this.HighPen.Color);
                    drawText = "H: ";
                    width1 = this.DrawPointTop + width * 3;
                    top1 = this.DrawPointTop + width * 2;
                }
                else if (colPosition == "low")
                {
                    brush = new SolidBrush(this.LowPen.Color);
                    drawText = "L: ";
                    width1 = this.DrawPointTop + width * 4;
                    top1 = this.DrawPointTop + width * 3;
                }
                else if (colPosition == "volume")
                {
                    brush = new SolidBrush(this.VolumePen.Color);
                    drawText = "V: ";
                    width1 = this.DrawPointTop + width * 5;
                    top1 = this.DrawPointTop + width * 4;
                }

                // The bar is 70% of the row height, e.g. 7 for a 10-unit row.
                float heightData = width * 0.7f;
                if (colPosition == "open")
                {
                    top = top1;
                }
                else
                {
                    // Rows other than open start 20% of a row below their top, e.g. 2 units for a
                    // 10-unit row.
                    top = top1 + width * 0.2f;
                }

                // An unknown colPosition leaves the text empty, so nothing is drawn for it.
                if (!string.IsNullOrEmpty(drawText))
                {
                    // Convert.ToInt32 rounds to the nearest whole pixel, and sends ties to the
                    // even value.
                    int y = Convert.ToInt32(width1);
                    using (Pen linePen = new Pen(brush))
                    {
                        graphics.DrawLine(linePen, 0, y, this.Bounds.Width, y);
                    }

                    // The label's x is the control's full width, Bounds.Width.
                    graphics.DrawString(drawText, drawFont, brush, this.Bounds.Width, top);

                    if (data.Point != 0)
                    {
                        float barTop = top;
                        if (barTop < top1)
                        {
                            barTop = top1 + width * 0.2f;
                        }
                        if (barTop + height1 > y)
                        {
                            height1 = (float)Math.Ceiling(y - barTop);
                        }
                        graphics.FillRectangle(brush, left, barTop, height1, heightData);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, ex.Message + " PlotColorCandelStickLine : " + keyID + ex.StackTrace);
            }
            finally
            {
                if (drawFont != null)
                    drawFont.Dispose();
            }
        }
    }
}
