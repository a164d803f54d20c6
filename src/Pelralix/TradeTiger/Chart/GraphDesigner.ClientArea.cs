using System;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Writes the selected bar's close, high, low and open as four stacked rows at the left
        /// edge of the bid panel (ChartWidth - BidPanelWidth). Each row is drawn only if the pane
        /// is tall enough for it, so a short pane shows the first rows and drops the rest.
        /// </summary>
        private void DataWindowOHLC(Graphics dc, int index)
        {
            try
            {
                int noOfOHLCLines = 2;
                float xhl;
                // When position is 1, the rows start noOfOHLCLines (2) font lines below Top, which
                // leaves the top lines free. DrawDataWindowPRLine writes its value at Top, on the
                // first of those lines. For a 12 px font the rows sit at Top+24, +36, +48 and +60.
                if (this.position == 1)
                {
                    #region Close
                    // Row k is drawn only while k * fontLabel.Height + 8 < Height. For a 12 px
                    // font and a 40 px pane, Close (20 < 40) and High (32 < 40) are drawn, and Low
                    // (44) and Open (56) are not. Each row is tested on its own.
                    if ((fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        // The row takes CloseLineColor only while a trend or retracement line is
                        // being drawn and this field is flagged in indOHLC. Otherwise it uses the
                        // label text color. indOHLC is read by key, so a missing key throws. The
                        // catch below logs it, and the rows after it are not drawn.
                        if (parent.indOHLC["Close"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        else
                        DataWndOHLCbr = GlobalBrushColors.GetColorBy(GlobalChartSettings.labelSettingValues.TopBoxesTextColor);
                        // With no bar collection in this layout, nothing is drawn at all.
                        if (parent.ChartBaseData == null)
                        return;
                        // An index past the last bar draws a placeholder at the row's position
                        // instead of a value, so the row keeps its place.
                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + noOfOHLCLines * fontLabel.Height);
                            }
                            else
                            {
                                // Returning here with an empty collection skips all the later
                                // rows, not only this one.
                                return;
                            }
                        }
                        else
                        {
                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            // The value is converted to float for display, which keeps about seven
                            // significant digits.
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].Close);
                            if (parent.iscurrency)
                                dc.DrawString("C" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + noOfOHLCLines * fontLabel.Height);
                            else
                                dc.DrawString("C" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + noOfOHLCLines * fontLabel.Height);
                        }

                    }
                    #endregion
                    #region High
                    // This row is one font line below Close and needs room for two lines plus the
                    // 8 px margin.
                    if ((2 * fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        if (parent.indOHLC["High"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                        {
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        }
                        else
                        {
                            // The non-highlighted color comes from greenPen here. This differs from the
                            // Close and Open rows, which use the label text color.
                            DataWndOHLCbr = GlobalBrushColors.GetColorBy(greenPen.Color);
                        }

                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {                                
                            
                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].HighValue);
                            if (parent.iscurrency)
                                dc.DrawString("H" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                            else
                                dc.DrawString("H" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                        }

                    }
                    #endregion
                    #region Low
                    // This row needs room for three lines plus the margin.
                    if ((3 * fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        if (parent.indOHLC["Low"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                        {
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        }
                        else
                        {
                            // The non-highlighted color comes from redPen, as in the other layout.
                            DataWndOHLCbr = GlobalBrushColors.GetColorBy(redPen.Color);
                        }

                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 2 * fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {

                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].LowValue);
                            if (parent.iscurrency)
                                dc.DrawString("L" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 2 * fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                            else
                                dc.DrawString("L" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 2 * fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                        }

                    }
                    #endregion
                    #region Open
                    // Open is the last row. The empty-data case has no return here, because
                    // nothing follows it.
                    if ((4 * fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        if (parent.indOHLC["Open"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                        {
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        }
                        else
                        {
                            DataWndOHLCbr = GlobalBrushColors.GetColorBy(GlobalChartSettings.labelSettingValues.TopBoxesTextColor);
                        }

                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 3 * fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                            }
                        }
                        else
                        {
                            
                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].OpenPrice);
                            if (parent.iscurrency)
                                dc.DrawString("O" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 3 * fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                            else
                                dc.DrawString("O" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 3 * fontLabel.Height + noOfOHLCLines * fontLabel.Height);
                        }

                    }
                    #endregion
                }
                else
                {
                    #region Close
                    // In this layout the rows start 8 px below Top with no reserved lines. For a
                    // 12 px font they sit at Top+8, +20, +32 and +44. The height tests match the
                    // other layout, so both show the same number of rows for a given pane.
                    if ((fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        if (parent.indOHLC["Close"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        else
                        DataWndOHLCbr = GlobalBrushColors.GetColorBy(GlobalChartSettings.labelSettingValues.TopBoxesTextColor);
                        // The same placeholder rule applies here. An index past the last bar keeps
                        // the row position.
                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {                                
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8);
                            }
                            else
                            {
                                // Returning with no bars stops all the remaining rows.
                                return;
                            }
                        }
                        else
                        {
                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].Close);
                            if (parent.iscurrency)
                                dc.DrawString("C" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8);
                            else
                                dc.DrawString("C" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8);
                        }

                    }
                    #endregion

                    #region High
                    // One font line below Close.
                    if ((2 * fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        if (parent.indOHLC["High"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                        {
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        }
                        else
                        {
                            DataWndOHLCbr = GlobalBrushColors.GetColorBy(greenPen.Color);
                        }

                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + fontLabel.Height);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            
                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].HighValue);
                            if (parent.iscurrency)
                                dc.DrawString("H" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + fontLabel.Height);
                            else
                                dc.DrawString("H" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + fontLabel.Height);
                        }

                    }
                    #endregion
                    
                    #region Low
                    // Two font lines below Close.
                    if ((3 * fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        if (parent.indOHLC["Low"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                        {
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        }
                        else
                        {
                            DataWndOHLCbr = GlobalBrushColors.GetColorBy(redPen.Color);
                        }

                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + 2 * fontLabel.Height);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            
                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].LowValue);
                            if (parent.iscurrency)
                                dc.DrawString("L" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + 2 * fontLabel.Height);
                            else
                                dc.DrawString("L" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + 2 * fontLabel.Height);
                        }

                    } 
                    #endregion

                    #region Open
                    // Three font lines below Close. This is the last row, so it has no early
                    // return when there is no data.
                    if ((4 * fontLabel.Height) + 8 < this.ClientAreaHeight)
                    {
                        if (parent.indOHLC["Open"] == true && (FigureDesignerController.getFigureType() == IndicatorType.TrendLine || FigureDesignerController.getFigureType() == IndicatorType.RetracementLine))
                        {
                            DataWndOHLCbr = FigureDesignerController.CloseLineColor;
                        }
                        else
                        {
                            DataWndOHLCbr = GlobalBrushColors.GetColorBy(GlobalChartSettings.labelSettingValues.TopBoxesTextColor);
                        }

                        if (index > parent.ChartBaseData.Count - 1) //Indicates that we are going to print last OHLC and also chart time to sync
                        {
                            if (parent.ChartBaseData.Count > 0)
                            {                                
                                dc.DrawString("", fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + 3 * fontLabel.Height);
                            }
                        }
                        else
                        {
                            
                            if (index >= parent.ChartBaseData.Count)
                            { return; }
                            xhl = Convert.ToSingle(parent.ChartBaseData[index].OpenPrice);
                            if (parent.iscurrency)
                                dc.DrawString("O" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + 3 * fontLabel.Height);
                            else
                                dc.DrawString("O" + ": " + xhl.ToString(""), fontLabel, DataWndOHLCbr, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop + 8 + 3 * fontLabel.Height);
                        }

                    }
                    #endregion
                }


            }
            catch (FormatException en)
            {
                // Errors are logged and swallowed so that a bad value cannot abort the paint of
                // the whole chart.
                GeneralEvents.Reference.LogWriter(this, "Exception in DataWindow :" + en.ToString());
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogWriter(this, "Exception in DataWindow :" + e.ToString());
            }
        }

        // Draws the price relative value in the data window
        public void DrawDataWindowPRLine(Graphics dc, int index)
        {
            // Declared outside the try so the finally block can release it even if DrawString
            // throws.
            Brush DataWindowIndicatorValueBrush = null;
            try
            {
                float xhl = 0;                
                // An index at or past the end of PriceRelVal draws nothing, for example index 10
                // with 10 values. The finally block still runs.
                if (parent.PriceRelVal.Count <= index) // here I am ensuring the index is absolutelly within proper range.
                {
                    return;
                }
                else
                {
                    // The price-relative value is read from OpenPrice of the entry and converted
                    // to float for display.
                    xhl = Convert.ToSingle(parent.PriceRelVal[index].OpenPrice);
                }
                
                // The value is drawn only if the pane can hold one line plus 2 px. It is written
                // at Top, which is the line left free above the OHLC rows when position is 1.
                if ((fontLabel.Height + 2) < this.ClientAreaHeight)
                {
                    // The brush follows the study pen color and is handed back through
                    // GlobalBrushColors.Dispose in finally.
                    DataWindowIndicatorValueBrush = GlobalBrushColors.GetColorBy(this.StudyPen.Color);
                    dc.DrawString("PRL :" + xhl.ToString(""), fontLabel, DataWindowIndicatorValueBrush, parent.ChartWidth - parent.BidPanelWidth, this.ClientAreaTop);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogWriter(this, "Exception in DataWindow function for PR :" + e.ToString());
            }
            finally
            {
                if (DataWindowIndicatorValueBrush != null)
                    GlobalBrushColors.Dispose(DataWindowIndicatorValueBrush);
            }
        }
            
        /// <summary>
        /// Sizes and places this pane as a share of the parent. The pane occupies noOfProp of
        /// totalNoProp equal slots, starting at slot placeOfProp (1-based). For a 600 px parent,
        /// totalNoProp 3, noOfProp 2 and placeOfProp 2, the pane is 400 high and its top is
        /// parent.Top + 200, before the adjustments below. The stored totalProp must be set here
        /// before ResizeClientArea can reuse it.
        /// </summary>
        public void setClientArea(int totalNoProp, int placeOfProp, int noOfProp)
        {
            try
            {
                //For width we take the parent width
                this.Width = parent.Width;
                // This first height is the base for the percentage change on the next line.
                this.ClientAreaHeight = parent.Height * noOfProp / totalNoProp;
                // changeInHeight is a percentage of the slot height, taken before the bid panel is
                // subtracted. A 400 px slot with changeInHeight 10 gains 40 px.
                float currentChangeInHeight = (float)((double)this.ClientAreaHeight * changeInHeight / 100);

                string strIndCurrent;
                strIndCurrent = parent.getStrIndicator(this.Position);

                #region Resize for BidPanel
                if (this.Name != null)
                {
                    if (!string.IsNullOrEmpty(this.Name))
                    {
                        // The chart-view pane, or a pane whose indicator string names it, gives up
                        // BidPanelHeight so the bid panel fits below it. Every other pane keeps
                        // its full share.
                        if (this.Name == parent.getGraphDesigner(Pelralix.TradeTiger.Global.Constants.CHARVIEW).Name || strIndCurrent == parent.getGraphDesigner(Pelralix.TradeTiger.Global.Constants.CHARVIEW).Name) //For CHARVIEW
                        {
                            this.ClientAreaHeight = parent.Height * noOfProp / totalNoProp - parent.BidPanelHeight;
                        }
                        else
                        {
                            this.ClientAreaHeight = parent.Height * noOfProp / totalNoProp;
                        }
                    }
                }
                #endregion
                // The user's percentage adjustment is added after the bid panel deduction. The
                // deduction therefore does not shrink the adjustment.
                this.ClientAreaHeight += currentChangeInHeight;
                // When any pane has been resized by hand, a non-main pane takes the height already
                // stored for its indicator. This overrides everything computed above.
                if (!this.IsMainPane && parent.anyAreaAdjustment)
                {
                    this.ClientAreaHeight = parent.graphInstContainer[strIndCurrent].ClientAreaHeight;
                }
                // The slot top is computed in float so that fractional slot heights do not
                // accumulate rounding.
                this.ClientAreaTop = parent.Top + (float)(parent.Height * (placeOfProp - 1)) / totalNoProp;
                totalProp = totalNoProp;
                // After a manual height change, the even-slot top no longer holds, so the parent
                // supplies the top based on the panes above this one.
                if (changeInHeight != 0 || parent.anyAreaAdjustment)
                { //Add Some mainPanel height to be appended if the user is trying to change height of any charts
                    this.ClientAreaTop = parent.getTopMostTPBasedOnCurrentPane(this.position);
                }
                // Only the pane whose place equals its slot count is clipped to the parent's
                // bottom edge. Other panes may still extend past it.
                if (this.ClientAreaTop + this.ClientAreaHeight > parent.Height)
                    if (placeOfProp == noOfProp) this.ClientAreaHeight = parent.Top + parent.Height - this.ClientAreaTop;
                this.Right = parent.getRight;
                // The client rectangle truncates Top and Height to int. A top of 200.6 becomes
                // 200.
                recClientArea = new Rectangle((int)this.ClientAreaLeft, (int)this.ClientAreaTop, (int)this.ClientAreaWidth, (int)this.ClientAreaHeight); //-set clientarea width
                // The label and caption rectangles move to the new top but keep their sizes from
                // the last layout.
                recClientAreaLabel = new Rectangle((int)this.ClientAreaLeft, (int)this.ClientAreaTop, recClientAreaLabel.Width, recClientAreaLabel.Height);
                recCaptionCross = new Rectangle(recCaptionCross.Left, (int)this.ClientAreaTop, recCaptionCross.Width, recCaptionCross.Height);
                // The label area is the part of the pane below the label strip.
                this.labelAreaHeight = this.ClientAreaHeight - recClientAreaLabel.Height;
                this.labelAreaTop = this.ClientAreaTop + recClientAreaLabel.Height;

                if (this.Name == "" || this.Name == "")
                {
                    this.CaptionCrossLocation = this.ClientAreaLabel.Location;
                    this.CaptionCrossSize = this.ClientAreaLabel.Size;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogWriter(this, "Error setClientArea :" + e.ToString());
            }
        }
        /// <summary>
        /// Reapplies the layout with the slot counts from the last setClientArea call, for example
        /// after the parent is resized.
        /// </summary>
        public void ResizeClientArea()
        {
            setClientArea(totalProp, this.PlaceOfProp, this.NoOfProp);
        }
    }
}
