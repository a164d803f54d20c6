using System;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        /// <summary>
        /// Draws parent.PriceRelVal, the relative-price line, on a log or linear scale. The loops
        /// run up to and including GraphPoints, so the list needs GraphPoints + 1 entries.
        /// </summary>
        private void DrawComparisionChart(Graphics g)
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
                    DrwHorizontalLineBorder(g, parent.GetSelfYPos(), bLineVisible);
                }
                int i = graphData.StartPos;
                if (bLineVisible)
                {
                    float fValue = this.YMin;
                    double dLogMin = Math.Log(Convert.ToDouble(fValue.ToString()));
                    fValue = this.YMax;
                    double dLogMax = Math.Log(Convert.ToDouble(fValue.ToString()));
                    dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (dLogMax - dLogMin);

                    if (dPreX == 0)
                    {
                        dPreX = this.X + Line * lx - lx / 2;
                        Line++;
                        dMin = Math.Log((float)(parent.PriceRelVal[i]));
                        dPreY = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));
                        i++;
                    }

                    for (; i <= this.graphData.GraphPoints; i++)
                    {
                        X = this.X + Line * lx - lx / 2;
                        Line++;
                        dMin = Math.Log((float)(parent.PriceRelVal[i]));
                        Y = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));
                        // Points beyond the right edge of the client area still move the previous
                        // position, but they are not drawn.
                        if (X < this.RecClientArea.Right)
                        {
                            g.DrawLine(this.PenGraph, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                        }
                        dPreX = X;
                        dPreY = Y;
                    }
                }
                else
                {
                    if (this.YMax <= 0)
                    {
                        return;
                    }
                    dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
                    if (dPreX == 0)
                    {
                        dPreX = this.X + Line * lx - lx / 2;
                        Line++;
                        dMin = (float)(parent.PriceRelVal[i]);
                        dPreY = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));
                        i++;
                    }
                    for (; i <= this.graphData.GraphPoints; i++)
                    {
                        // Stops quietly when the list is shorter than GraphPoints + 1, instead of
                        // throwing.
                        if (parent.PriceRelVal.Count <= i)
                        {
                            return;
                        }
                        X = this.X + Line * lx - lx / 2;
                        Line++;

                        if (((float)(parent.PriceRelVal[i])) == 0)
                        {
                            continue;
                        }

                        dMin = (float)(parent.PriceRelVal[i]);
                        Y = this.ClientAreaTop + this.ClientAreaHeight
                        - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));

                        if (X < this.RecClientArea.Right)
                        {
                            g.DrawLine(this.PenGraph, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                        }
                        dPreX = X;
                        dPreY = Y;
                    }
                    // The self-graph is drawn after the comparison line, so it sits on top of it.
                    // This happens in the linear branch only.
                    if (isSelfGraph)
                    {
                        DrawSelfGraph(g, bLineVisible);
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawComparisionChart : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawComparisionChart : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (OverflowException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawComparisionChart : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawComparisionChart : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows "L" in log mode and "N" otherwise. The text goes at the top right of this graph,
        /// in a box 3 × font size wide.
        /// </summary>
        private void DrawLogLinerButton(Graphics g)
        {
            String sCaption;
            Rectangle myRec = new Rectangle();
            try
            {
                if (parent.GetLogMode() == 'L')
                {
                    sCaption = "L";
                }
                else
                {
                    sCaption = "N";
                }

                // This rectangle must match the one in ContainsInLogLnrLabel, or clicks will miss
                // the drawn label.
                myRec.Height = fontLabel.Height;
                myRec.Width = 3 * ((int)fontLabel.Size);
                myRec.Y = (int)this.ClientAreaTop;
                myRec.X = (int)parent.Width - 3 * ((int)fontLabel.Size);

                g.DrawString(sCaption, fontLabel, aay, myRec.Left,
                                                               myRec.Top);

            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawLogLinerButton : [params & error : " + exception.ToString());

            }

        }

        /// <summary>
        /// Hit test for the log/linear label. It is only live for downloaded data, and never for
        /// the graph named "CandleStick".
        /// </summary>
        public Boolean ContainsInLogLnrLabel(System.Drawing.Point point)
        {
            Rectangle myRec = new Rectangle();
            try
            {
                if (parent.GraphData.GraphMode != Pelralix.TradeTiger.Global.Constants.GraphDataType.DownLoadedData)
                {
                    return false;
                }

                // GetGraphByName must find "CandleStick". If it returns null, the error is logged
                // and false is returned.
                if (this.name.Equals(this.parent.GetGraphByName("CandleStick").name))
                {
                    return false;
                }
                myRec.Height = fontLabel.Height;
                myRec.Width = 3 * ((int)fontLabel.Size);
                myRec.Y = (int)this.ClientAreaTop;
                myRec.X = (int)parent.Width - 3 * ((int)fontLabel.Size);

                return myRec.Contains(point);

            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "ContainsInLogLnrLabel : [params & error : " + exception.ToString());
                return false;
            }
        }

        /// <summary>
        /// True only for downloaded data in log mode, and only when this graph is CandleStick
        /// itself or an overlay drawn inside CandleStick: not self, not separate, and with
        /// CandleStick as its parent. Everything else, including errors, gives false.
        /// </summary>
        public bool IsLogScaleReq()
        {
            try
            {
                if (parent.GraphData.GraphMode == Pelralix.TradeTiger.Global.Constants.GraphDataType.DownLoadedData)
                {
                    if (parent.GetLogMode() == 'L')
                    {
                        if (this.Name.Equals(this.parent.GetGraphByName("CandleStick").name))
                        {
                            return true;
                        }
                        if (!this.isSelfGraph)
                        {
                            if (!this.IsSeparateGraph)
                            {
                                if (this.ParentGraphName.Equals("CandleStick"))
                                {
                                    if (parent.GetLogMode() == 'L')
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "IsLogScaleReq : [params & error : " + exception.ToString());
            }
            return false;
        }

        /// <summary>
        /// Draws the self-graph from lstPriceRel starting at iStartPos. Each segment is coloured by
        /// direction: greenPen when rising, redPen when falling. Nothing is drawn when there is no
        /// self-graph or its list is empty.
        /// </summary>
        private void DrawSelfGraph(Graphics g, int iStartPos)
        {
            SolidBrush solidbrush = null;
            Font somefont = null;
            try
            {
                solidbrush = new System.Drawing.SolidBrush(AppSettings.ClientInfo.GraphSetting.WinFormChartColors.GraduationColor);
                somefont = new System.Drawing.Font("Tahoma", 10);
                if (parent.GetSelfGraph() != null)
                {
                    if (parent.GetSelfGraph().DataHolder.lstPriceRel.Count > 0)
                    {
                        bool bUp = true;
                        double X, Y, dPreX = 0, dPreY = 0, dMin = 0;
                        double lx = parent.GetLinesWidth();
                        double dScale;
                        bool bLineVisible = IsLineVisible();
                        int Line = 1;
                        LoadGraphSettings(g);
                        if (parent.GraphData.GraphMode == Pelralix.TradeTiger.Global.Constants.GraphDataType.DownLoadedData)
                        {
                            DrawLogLinerButton(g);
                        }
                        if (isSelfGraph)
                        {
                            DrawSelfGraph(g, parent.GetSelfYPos(), bLineVisible);
                        }
                        int i = iStartPos;
                        // Sets the starting direction before the first segment, so a flat opening
                        // step still gets a colour.
                        CheckSelfPoint(iStartPos, ref bUp);

                        if (bLineVisible)
                        {
                            // Log needs a positive floor. A YMin of zero or below is replaced by
                            // 0.01, so ln gives about −4.6 instead of negative infinity.
                            double dLow = 0.01;
                            if (this.YMin > 0)
                            {
                                dLow = this.YMin;
                            }
                            double dLogMin = Math.Log(dLow);
                            float fMax = this.YMax;
                            double dLogMax = Math.Log(Convert.ToDouble(fMax.ToString()));
                            dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (dLogMax - dLogMin);

                            if (dPreX == 0)
                            {
                                dPreX = this.X + Line * lx - lx / 2;
                                Line++;
                                dMin = Math.Log((float)(parent.GetSelfGraph().DataHolder.lstPriceRel[i]));
                                dPreY = this.ClientAreaTop + this.ClientAreaHeight
                                    - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));
                                i++;
                            }

                            for (; i <= this.graphData.GraphPoints; i++)
                            {
                                X = this.X + Line * lx - lx / 2;
                                Line++;

                                dMin = Math.Log((float)(parent.GetSelfGraph().DataHolder.lstPriceRel[i]));
                                Y = this.ClientAreaTop + this.ClientAreaHeight
                                    - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));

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
                                    CheckSelfPoint(i, ref bUp);
                                }
                                // Y is clamped to the graph's vertical bounds, so an out-of-range
                                // value draws along the edge.
                                if (Y > this.RecClientArea.Bottom)
                                {
                                    Y = recClientArea.Bottom;
                                }
                                if (Y < this.ClientAreaTop)
                                {
                                    Y = this.ClientAreaTop;
                                }
                                // This is true unless both ends sit exactly on the top edge. A
                                // segment running along the top border is therefore not drawn.
                                if (dPreY != Y || dPreY != this.ClientAreaTop)
                                {
                                    if (X < this.RecClientArea.Right)
                                    {
                                        g.DrawLine(bUp ? greenPen : redPen, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                                    }
                                }
                                dPreX = X;
                                dPreY = Y;
                            }
                            if (isSelfGraph)
                            {
                                DrawSelfGraph(g, bLineVisible);
                            }
                        }
                        else
                        {
                            dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
                            // When YMax equals YMin, the division gives infinity and drawing stops
                            // before any point is placed.
                            if (double.IsInfinity(dScale))
                            {
                                return;
                            }
                            if (dPreX == 0)
                            {
                                // The first point is only taken when it exists. Otherwise dPreX
                                // stays 0 and the loop finds no points either.
                                if (parent.GetSelfGraph().DataHolder.lstPriceRel.Count > i)
                                {
                                    dPreX = this.X + Line * lx - lx / 2;
                                    Line++;
                                    dMin = (float)(parent.GetSelfGraph().DataHolder.lstPriceRel[i]);
                                    dPreY = this.ClientAreaTop + this.ClientAreaHeight
                                        - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));
                                    i++;
                                }
                            }

                            for (; i <= this.graphData.GraphPoints; i++)
                            {
                                // The self-graph is fetched again on each pass, and drawing stops
                                // if it has gone.
                                if (parent.GetSelfGraph() == null)
                                {
                                    return;
                                }
                                if (parent.GetSelfGraph().DataHolder.lstPriceRel.Count > i)
                                {
                                    X = this.X + Line * lx - lx / 2;
                                    Line++;

                                    dMin = (float)(parent.GetSelfGraph().DataHolder.lstPriceRel[i]);
                                    Y = this.ClientAreaTop + this.ClientAreaHeight
                                    - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));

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
                                        CheckSelfPoint(i, ref bUp);
                                    }
                                    if (Y > this.RecClientArea.Bottom)
                                    {
                                        Y = recClientArea.Bottom;
                                    }
                                    if (Y < this.ClientAreaTop)
                                    {
                                        Y = this.ClientAreaTop;
                                    }
                                    if (dPreY != Y || dPreY != this.ClientAreaTop)
                                    {
                                        if (X < this.RecClientArea.Right)
                                        {
                                            g.DrawLine(bUp ? greenPen : redPen, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                                        }
                                    }
                                    dPreX = X;
                                    dPreY = Y;
                                }
                            }
                            if (isSelfGraph)
                            {
                                DrawSelfGraph(g, bLineVisible);
                            }
                            // Alpha 110 makes the text translucent over the chart.
                            solidbrush.Color = Color.FromArgb(110, AppSettings.ClientInfo.GraphSetting.WinFormChartColors.YAxisText);
                            // The product name is only stamped on the CandleStick graph, about 100
                            // px left of centre and 17 px above the bottom.
                            if (this.Name.Equals("CandleStick"))
                            {
                                g.DrawString(Pelralix.TradeTiger.Global.Constants.CompanyName + " " + Pelralix.TradeTiger.Global.Constants.ProductName,
                                             somefont, solidbrush, this.Width / 2f - 100f, recClientArea.Bottom - 17);
                            }
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSelfGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSelfGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSelfGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (OverflowException ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSelfGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccurred(this, "DrawSelfGraph : [params & error : " + ex.Message + "] " + ex.StackTrace);
            }
            finally
            {
                // The brush and font are made on every call, so both are disposed even when
                // drawing fails or returns early.
                if (solidbrush != null)
                {
                    solidbrush.Dispose();
                }
                if (somefont != null)
                {
                    somefont.Dispose();
                }
            }
        }
    }
}
