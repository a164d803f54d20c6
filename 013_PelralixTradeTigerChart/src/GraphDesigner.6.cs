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
        /// Plots parent.lstNiftyData over this graph's area on a log scale when IsLineVisible() is
        /// true, otherwise on a linear scale. Errors are logged and not rethrown, so a failed paint
        /// leaves a partial line rather than breaking the form.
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
                double lx = parent.GetLinesWidth();
                double dScale;
                bool bLineVisible = IsLineVisible();
                int Line = 1;

                // The caption and cross box are drawn before the data line, so the line paints
                // over them where they overlap.
                LoadGraphSettings(g);
                if (isSelfGraph)
                {
                    DrawSelfGraph(g, parent.GetSelfYPos(), bLineVisible);
                }

                int i = graphData.StartPos;
                if (bLineVisible)
                {
                    float fValue = this.YMin;
                    // The float is turned into a double through its printed text. The double then
                    // matches the decimal value shown rather than the float's binary expansion.
                    // Log needs YMin > 0: zero gives negative infinity and a negative value gives
                    // NaN.
                    double dLogMin = Math.Log(Convert.ToDouble(fValue.ToString()));
                    fValue = this.YMax;
                    double dLogMax = Math.Log(Convert.ToDouble(fValue.ToString()));
                    // Pixels per log unit, with the caption band taken off the height. Example:
                    // Height 300, label 20, YMin 100, YMax 200 gives ln 2 ≈ 0.693, so dScale ≈ 280
                    // / 0.693 ≈ 404.
                    dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (dLogMax - dLogMin);

                    // dPreX is always 0 here, so the first point only seeds the previous position
                    // and draws nothing.
                    if (dPreX == 0)
                    {
                        // Each point sits at the centre of its slot of width lx. Example: with lx
                        // = 10, points land at X+5, X+15, X+25 and so on.
                        dPreX = this.X + Line * lx - lx / 2;
                        Line++;
                        dMin = Math.Log((float)(parent.lstNiftyData[i]));
                        // Screen Y grows downward. A value equal to YMin lands on the bottom edge,
                        // Y + Height, and larger values rise above it.
                        dPreY = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));
                        i++;
                    }

                    // The loop runs to the end of the list, not to GraphPoints as the linear
                    // branch does.
                    for (; i < parent.lstNiftyData.Count; i++)
                    {
                        X = this.X + Line * lx - lx / 2;
                        Line++;
                        dMin = Math.Log((float)(parent.lstNiftyData[i]));
                        Y = this.ClientAreaTop + this.ClientAreaHeight
                            - (((dMin - dLogMin) == 0) ? 0 : ((dMin - dLogMin) * dScale));
                        // A smaller screen Y means the value went up.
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
                            // On an unchanged value, the direction comes from looking back to the
                            // last different value.
                            CheckPoint(i, ref bUp);
                        }
                        g.DrawLine(this.PenGraph, (float)dPreX, (float)dPreY, (float)X, (float)Y);
                        dPreX = X;
                        dPreY = Y;
                    }
                }
                else
                {
                    // With YMax <= 0 there is no positive range to scale, so nothing is drawn.
                    if (this.YMax <= 0)
                    {
                        return;
                    }
                    // Linear pixels per unit. Example: Height 300, label 20, YMin 100, YMax 200
                    // gives 2.8 px per unit, so 150 maps to Y + 300 − 140.
                    dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
                    if (dPreX == 0)
                    {
                        X = this.X + Line * lx - lx / 2;
                        Line++;
                        // A zero value means no data. The first point is only used as the start
                        // when it is non-zero.
                        if (((float)(parent.lstNiftyData[i])) != 0)
                        {
                            dMin = (float)(parent.lstNiftyData[i]);
                            dPreY = this.ClientAreaTop + this.ClientAreaHeight
                                - (((dMin - this.YMin) == 0) ? 0 : (((dMin - this.YMin) * dScale)));
                            dPreX = X;
                        }
                        i++;
                    }

                    for (; i < this.graphData.GraphPoints; i++)
                    {
                        X = this.X + Line * lx - lx / 2;
                        Line++;

                        // A zero entry leaves a gap: X still advances, but no segment ends at that
                        // slot. The next segment joins across it from the last real point.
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
        /// Draws parent.lstSensexData on a linear scale only; the log setting is ignored here. Zero
        /// entries are skipped the same way as in the index line.
        /// </summary>
        private void DrawSensexpect(Graphics g)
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

                int i = graphData.StartPos;
                if (this.YMax <= 0)
                {
                    return;
                }
                dScale = (this.ClientAreaHeight - recClientAreaLabel.Height) / (this.YMax - this.YMin);
                if (dPreX == 0)
                {
                    X = this.X + Line * lx - lx / 2;
                    Line++;
                    // The list can be null. Then no start point is set and the loop below draws
                    // nothing.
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
                    // The null check repeats for every point, so a null list never throws here.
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
        /// Settles the direction for a flat step by walking back from iPos. The first earlier value
        /// that differs decides it: an earlier lower value means up, an earlier higher value means
        /// down. Index 0 is never compared. If every value back to index 1 is equal, bUp keeps its
        /// incoming value.
        /// </summary>
        void CheckPoint(int iPos, ref bool bUp)
        {
            int i = iPos;
            // Reads PriceRelVal whatever list the caller is drawing.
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
        /// Draws the graph caption in a colour picked by graph type, then draws the caption box and
        /// the close cross. Each part has its own try, so a failure in the caption still lets the
        /// cross be drawn.
        /// </summary>
        private void LoadGraphSettings(Graphics g)
        {
            SolidBrush solidbrush = null;
            try
            {
                // Starts with the graduation colour. Types not matched below, or PEBand and
                // OISupportResistance without a matching param, keep it.
                solidbrush = new System.Drawing.SolidBrush(AppSettings.ClientInfo.GraphSetting.WinFormChartColors.GraduationColor);
                if (graphType == WinFormChartConstant.GraphType.XLTZoneAnalysis ||
                    graphType == WinFormChartConstant.GraphType.TZICandle ||
                    graphType == WinFormChartConstant.GraphType.TZIPlus ||
                    graphType == WinFormChartConstant.GraphType.NewsAndEvents)
                {
                    // FromArgb(255, …) forces full opacity, whatever alpha the source colour has.
                    solidbrush.Color = Color.FromArgb(255, AppSettings.ClientInfo.GraphSetting.WinFormChartColors.YAxisText);
                }
                else if (graphType == WinFormChartConstant.GraphType.ADX)
                {
                    solidbrush.Color = Color.FromArgb(255, this.PenAdx.Color);
                }
                else if (graphType == WinFormChartConstant.GraphType.Volume)
                {
                    solidbrush.Color = Color.FromArgb(255, this.PenVolume.Color);
                }
                else if (graphType == WinFormChartConstant.GraphType.CompareChart)
                {
                    solidbrush.Color = Color.FromArgb(255, upCCColor.Color);
                }
                else if (graphType == WinFormChartConstant.GraphType.PEBand)
                {
                    // The cast with 'as' yields null for a param of another type, and then the
                    // colour is left unchanged.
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
                    // A label still at Left 0 has not been placed yet. It is moved to sit just
                    // left of the cross box, keeping its width.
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
                // The brush is created on every paint, so it is disposed here on both the normal
                // and the error path.
                if (solidbrush != null)
                {
                    solidbrush.Dispose();
                }
            }
            try
            {
                // The box and cross are skipped when their pen matches the background, because
                // they would not show.
                if (this.PenCaptionCross.Color != AppSettings.ClientInfo.GraphSetting.WinFormChartColors.BackGroundColor)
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

        #endregion
    }
}
