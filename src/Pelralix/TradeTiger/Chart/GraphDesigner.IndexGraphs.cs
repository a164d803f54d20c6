/*
 * Draws two index overlay series, read from parent.lstNiftyData and parent.lstSensexData, as
 * connected line segments on a GDI+ chart panel, together with the panel's caption. Each draw
 * method first calls LoadGraphSettings to paint the caption text and its boxes, then draws the
 * self graph if requested. It then maps each value from graphData.StartRecord onward to a pixel
 * point in a fixed-width horizontal slot and joins each point to the one before it. The Nifty path
 * maps values through the natural log when IsLineVisible returns true, and CheckPoint settles the
 * direction when two neighbouring points are level. Exceptions are reported through
 * GeneralEvents.Reference.OnErrorOccurred instead of being rethrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        #region Method

        /// <summary>
        /// Plots the Nifty values using one of two vertical scales: logarithmic when IsLineVisible
        /// returns true, linear otherwise. Every point after the first is joined to the previous
        /// one with a single DrawLine call.
        /// </summary>
        private void DrawNiftyGraph(Graphics g)
        {
            try
            {
                bool bUp = true;
                double X, Y;
                double dPreX = 0;
                double dPreY = 0;
                double dMin = 0;
                // lx is the width of one data slot, and point number Line (counted from 1) is
                // centred at X + Line*lx - lx/2; with X=50 and lx=10 the first two points sit at
                // 55 and 65.
                double lx = parent.GetLinesWidth();
                double dScale;
                bool bLineVisible = IsLineVisible();
                int Line = 1;

                LoadGraphSettings(g);
                if (isSelfGraph)
                {
                    DrawSelfGraph(g, parent.GetSelfYPos(), bLineVisible);
                }

                // Drawing starts at StartRecord, so records before it are never read and the first
                // visible record takes the first slot.
                int i = graphData.StartRecord;
                if (bLineVisible)
                {
                    float fValue = this.YMin;
                    // YMin is formatted and parsed back, so the double is built from the float's
                    // printed decimal value rather than its binary widening. A zero or negative
                    // bound gives an infinite or NaN logarithm.
                    double dLogMin = Math.Log(Convert.ToDouble(fValue.ToString()));
                    fValue = this.YMax;
                    double dLogMax = Math.Log(Convert.ToDouble(fValue.ToString()));
                    // dScale is pixels per log unit over the height left after the label. With
                    // height 220, label 20, YMin 100 and YMax 200, the log range is about 0.693
                    // and dScale is about 288.5.
                    dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (dLogMax - dLogMin);

                    // dPreX is still 0 at this point, so the first record only seeds the previous
                    // point and no segment is drawn for it.
                    if (dPreX == 0)
                    {
                        dPreX = this.X + Line * lx - lx / 2;
                        Line++;
                        dMin = Math.Log((float)(parent.lstNiftyData[i]));
                        // Screen Y grows downward, so YMin lands on the bottom edge of the client
                        // area and larger values move up. A value equal to the minimum gets an
                        // offset of exactly 0.
                        dPreY = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));
                        i++;
                    }

                    for (; i < parent.lstNiftyData.Count; i++)
                    {
                        X = this.X + Line * lx - lx / 2;
                        Line++;
                        dMin = Math.Log((float)(parent.lstNiftyData[i]));
                        Y = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));
                        // A smaller Y is a higher value, so bUp marks a rising segment and a
                        // falling one clears it.
                        if (Y < dPreY)
                        {
                            bUp = true;
                        }
                        else if (Y > dPreY)
                        {
                            bUp = false;
                        }
                        else
                        {
                            // When the two points are at the same pixel height, the direction is
                            // taken from earlier values by CheckPoint.
                            CheckPoint(i, ref bUp);
                        }
                        // This branch draws with PenGraph, while the linear branch below uses
                        // PenIndexLine.
                        g.DrawLine(this.PenGraph, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                        dPreX = X;
                        dPreY = Y;
                    }
                }
                else
                {
                    // A non-positive maximum leaves nothing to plot; the caption has already been
                    // drawn at this point.
                    if (this.YMax <= 0)
                    {
                        return;
                    }
                    // Linear pixels per unit. With height 220, label 20, YMin 100 and YMax 200,
                    // dScale is 2, so a value of 150 lands 100 pixels above the bottom edge.
                    dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
                    if (dPreX == 0)
                    {
                        X = this.X + Line * lx - lx / 2;
                        Line++;
                        // A zero value is treated as missing, so the previous point is not seeded
                        // from it. Its slot is still used up.
                        if (((float)(parent.lstNiftyData[i])) != 0)
                        {
                            dMin = (float)(parent.lstNiftyData[i]);
                            dPreY = this.ClientAreaTop + this.ClientAreaHeight
                                - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));
                            dPreX = X;
                        }
                        i++;
                    }

                    // The loop is bounded by graphData.GraphPoints rather than by the list length,
                    // so the list must hold at least that many entries.
                    for (; i < this.graphData.GraphPoints; i++)
                    {
                        X = this.X + Line * lx - lx / 2;
                        Line++;

                        // Line has already advanced, so a skipped zero leaves its slot empty. The
                        // next segment then runs straight from the last non-zero point across the
                        // gap.
                        if (((float)(parent.lstNiftyData[i])) == 0)
                        {
                            continue;
                        }
                        dMin = (float)(parent.lstNiftyData[i]);
                        Y = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));
                        g.DrawLine(this.PenIndexLine, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                        dPreX = X;
                        dPreY = Y;
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Each catch logs the error and ends the drawing early; segments drawn before the
                // failure stay on screen.
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawNiftyGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawNiftyGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (OverflowException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawNiftyGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawNiftyGraph : [params & error : " + exception.Message + "] " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Plots the Sensex values on the same linear scale as the non-log Nifty branch. The one
        /// difference is that a null list draws nothing instead of throwing.
        /// </summary>
        private void DrawSensexGraph(Graphics g)
        {
            try
            {
                double X, Y;
                double dPreX = 0;
                double dPreY = 0;
                double dMin = 0;
                double lx = parent.GetLinesWidth();
                double dScale;
                bool bLineVisible = IsLineVisible();
                int Line = 1;
                LoadGraphSettings(g);
                if (isSelfGraph)
                {
                    DrawSelfGraph(g, parent.GetSelfYPos(), bLineVisible);
                }

                int i = graphData.StartRecord;
                // This check comes after LoadGraphSettings, so the caption is drawn even when no
                // line is.
                if (this.YMax <= 0)
                {
                    return;
                }
                dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
                if (dPreX == 0)
                {
                    X = this.X + Line * lx - lx / 2;
                    Line++;
                    // With a null list, the first slot and record are still consumed and the loop
                    // below draws nothing.
                    if (parent.lstSensexData != null)
                    {
                        if (((float)(parent.lstSensexData[i])) != 0)
                        {
                            dMin = (float)(parent.lstSensexData[i]);
                            Y = this.ClientAreaTop + this.ClientAreaHeight
                                - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));
                            dPreX = X;
                            dPreY = Y;
                        }
                    }
                    i++;
                }

                for (; i < this.graphData.GraphPoints; i++)
                {
                    X = this.X + Line * lx - lx / 2;
                    Line++;
                    if (parent.lstSensexData != null && ((float)(parent.lstSensexData[i])) != 0)
                    {
                        dMin = (float)(parent.lstSensexData[i]);
                        Y = this.ClientAreaTop + this.ClientAreaHeight
                        - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));
                        g.DrawLine(this.PenIndexLine, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                        dPreX = X;
                        dPreY = Y;
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSensexpect : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSensexpect : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (OverflowException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSensexpect : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSensexpect : [params & error : " + exception.Message + "] " + exception.StackTrace);
            }
        }


        /// <summary>
        /// Sets bUp by walking backward from iPos through parent.PriceRelVal and skipping values
        /// equal to the one at iPos, until it finds an earlier value that differs. If that value is
        /// lower, the series is rising. For values [5,3,4,4] and iPos 3, indexes 3 and 2 are
        /// skipped and index 1 (3 &lt; 4) sets bUp to true. Index 0 is never compared, and if every
        /// value is equal, bUp keeps its incoming value.
        /// </summary>
        void CheckPoint(int iPos, ref bool bUp)
        {
            int i = iPos;
            double dMin = (float)(parent.PriceRelVal[iPos]);

            try
            {
                while (i > 0)
                {
                    double dMin1 = 0;
                    dMin1 = (float)(parent.PriceRelVal[i]);
                    if (dMin1 == dMin)
                    {
                        i--;
                        continue;
                    }
                    if (dMin1 < dMin)
                    {
                        bUp = true;
                        break;
                    }
                    bUp = false;
                    break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "CheckPoint :" + ex.ToString());
            }
        }

        /// <summary>
        /// Draws the caption text sGCaption in a colour chosen by graphType. It then outlines the
        /// label and the caption cross box and draws a "-" in the box.
        /// </summary>
        private void LoadGraphSettings(Graphics g)
        {
            SolidBrush solidbrush = null;
            try
            {
                solidbrush = new System.Drawing.SolidBrush(ChartSettings.ForeColor);
                if (graphType == WinFormChartConstant.GraphType.XLTZoneAnalysis ||
                    graphType == WinFormChartConstant.GraphType.TZICandle ||
                    graphType == WinFormChartConstant.GraphType.TZIPlus ||
                    graphType == WinFormChartConstant.GraphType.NewsAndEvents)
                {
                    // Alpha 255 makes the chosen colour fully opaque whatever alpha the source
                    // colour had.
                    solidbrush.Color = Color.FromArgb(255, ChartSettings.ForeColor);
                }
                else if (graphType == WinFormChartConstant.GraphType.ADX)
                {
                    solidbrush.Color = Color.FromArgb(255, this.AdxPen.Color);
                }
                else if (graphType == WinFormChartConstant.GraphType.Volume)
                {
                    solidbrush.Color = Color.FromArgb(255, this.VolPen.Color);
                }
                else if (graphType == WinFormChartConstant.GraphType.CompareChart)
                {
                    solidbrush.Color = Color.FromArgb(255, upCCColor.Color);
                }
                else if (graphType == WinFormChartConstant.GraphType.PEBand)
                {
                    // If param is not a PEBand, the brush keeps ChartSettings.ForeColor.
                    Pelralix.TradeTiger.Indicators.PEBand pebandObj = this.param as Pelralix.TradeTiger.Indicators.PEBand;
                    if(!ReferenceEquals(pebandObj,null))
                    {
                        solidbrush.Color = Pelralix.TradeTiger.Indicators.PEBand.GetColorForId(pebandObj.FWPELine);
                    }
                }
                else if (graphType == WinFormChartConstant.GraphType.OISupportResistance)
                {
                    Pelralix.TradeTiger.Indicators.OISupportResistance supressObj = this.param as Pelralix.TradeTiger.Indicators.OISupportResistance;
                    if (!ReferenceEquals(supressObj, null))
                    {
                        solidbrush.Color = Pelralix.TradeTiger.Indicators.PEBand.GetColorForId(supressObj.Put3);
                    }
                }
                else
                {
                    solidbrush.Color = Color.FromArgb(255, this.PenGraph.Color);
                }

                if (!(this.IsDesignDrive()))
                {
                    // Outside design mode, a label still at Left 0 is moved so its right edge
                    // meets the caption cross box.
                    if (this.recClientAreaLabel.Left == 0)
                    {
                        this.recClientAreaLabel = new Rectangle(this.recCaptionCross.Left - this.recClientAreaLabel.Width, this.recClientAreaLabel.Top, this.recClientAreaLabel.Width, this.recClientAreaLabel.Height);
                    }
                }

                if (solidbrush != null)
                {

                    g.DrawString(sGCaption, fontLabel, solidbrush, this.recClientAreaLabel.Left,
                                 this.recClientAreaLabel.Top);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "LoadGraphSettings : [params & error : " + exception.Message + "] " + exception.StackTrace);
            }
            finally
            {
                if (solidbrush != null)
                {
                    // The brush is created on every call and disposed here, even when drawing the
                    // caption failed.
                    solidbrush.Dispose();
                }
            }
            // This is a separate try so the boxes are still attempted after a failure in the
            // caption block.
            try
            {
                // The boxes are skipped when the pen colour equals the chart background, since
                // they would not be visible.
                if (this.PenCaptionCross.Color != ChartSettings.BackColor)
                {
                    g.DrawRectangle(PenCaptionCross, this.recClientAreaLabel);
                    g.DrawString("-", fontLabel, BrCaptionCross, this.recCaptionCross.Left, this.recCaptionCross.Top);
                    g.DrawRectangle(PenCaptionCross, this.recCaptionCross);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "LoadGraphSettings : [params & error : " + exception.ToString());
            }
        }


        #endregion
    }
}
