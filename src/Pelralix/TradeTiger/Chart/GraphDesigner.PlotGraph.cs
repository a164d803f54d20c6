/*
 * Draws one chart panel onto the supplied Graphics surface by choosing a drawing routine from the
 * panel's graph type. Label font and brush are re-read from the global chart settings before any
 * drawing, so every routine uses the current values. Several types combine calls, such as plain
 * candles drawn first and then recoloured by the parent chart. Some types also check parent state
 * (price-relative values, support/demand entries, comparison data type) before choosing what to
 * draw. Any exception is logged and swallowed, so the caller never sees a drawing failure.
 */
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
        /// Each call repaints only the parts that the chosen routine draws, and a graph type with
        /// no matching case draws nothing and raises no error.
        /// </summary>
        public void PlotGraph(Graphics gr)
        {
            try
            {
                // The label font and brush are re-read on every paint rather than cached once, so
                // a change to the global chart settings shows up on the next repaint.
                labelFont = GlobalChartSettings.chartSettingValues.FontLabel;
                labelBrush = GlobalChartSettings.chartSettingValues.LabelBrush;

                // Several types share a routine: Line, Average and OISupportResistance use
                // DrawLineGraph, and XLTZoneAnalysis, BoringCandle, TZICandle and TZIPlus start
                // from DrawCandle.
                switch (this.graphType)
                {
                    
                    case WinFormChartConstant.GraphType.XLTZoneAnalysis:
                        DrawCandle(gr);
                        break;
                    case WinFormChartConstant.GraphType.NewsAndEvents: // News
                        Draw(gr);
                        break;
                    // Line passes the graphData field, while Average and OISupportResistance pass
                    // the GraphData property.
                    case WinFormChartConstant.GraphType.Line:
                        DrawLineGraph(gr, graphData);
                        break;
                    case WinFormChartConstant.GraphType.Bar:
                        DrawBarGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.Candle:
                        // Only the Candle type honours ShowChart. Returning here leaves the whole
                        // method, so when ShowChart is false the panel stays blank.
                        if (this.ShowChart == false) return;
                        DrawCandleGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.Volume:
                        DrawVolumeGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.VolumePlus:
                        DrawVolumePlusGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.Nifty:
                        DrawNiftyGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.Sensex:
                        DrawSensexGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.CandleStick:
                        DrawCandleStickGraph(gr);
                        break;
                    //------------ Derivative Analytics Study Charts ----------------//
                    case WinFormChartConstant.GraphType.OI:
                        DrawGraphOI(gr);
                        break;
                    case WinFormChartConstant.GraphType.Volatility:
                        DrawGraphVolatility(gr);
                        break;
                    case WinFormChartConstant.GraphType.IV:
                        DrawGraphIV(gr);
                        break;
                    case WinFormChartConstant.GraphType.DeliveryPercentage:
                        DrawGraphDP(gr);
                        break;
                    case WinFormChartConstant.GraphType.DeliveryQuantity:
                        DrawGraphDQ(gr);
                        break;
                    case WinFormChartConstant.GraphType.PutCallRatio:
                        DrawGraphPCR(gr);
                        break;
                    case WinFormChartConstant.GraphType.Weighted:
                        DrawGraphWeighted(gr);
                        break;
                    // Every indicator type listed down to TrendIndicator falls through to one call
                    // of the shared DrawGraph routine with false as its last argument.
                    case  WinFormChartConstant.GraphType.Bollingar:
                    case WinFormChartConstant.GraphType.CompareChart:
                    case  WinFormChartConstant.GraphType.KST:
                    case WinFormChartConstant.GraphType.MACD:
                    case WinFormChartConstant.GraphType.ROC:
                    case WinFormChartConstant.GraphType.RSI:
                    case WinFormChartConstant.GraphType.Stochastic:
                    case WinFormChartConstant.GraphType.ADX:
                    case WinFormChartConstant.GraphType.DoubleAverage:
                    case WinFormChartConstant.GraphType.CCI:
                    case WinFormChartConstant.GraphType.ATR:
                    case WinFormChartConstant.GraphType.KeltnerChannel:
                    case WinFormChartConstant.GraphType.BBMACD:
                    case WinFormChartConstant.GraphType.GannHilo:
                    case WinFormChartConstant.GraphType.CMO:
                    case WinFormChartConstant.GraphType.AGO:
                    case WinFormChartConstant.GraphType.ADV:
                    case WinFormChartConstant.GraphType.OBV:
                    case WinFormChartConstant.GraphType.EOM:
                    case WinFormChartConstant.GraphType.MFI:
                    case WinFormChartConstant.GraphType.PVT:
                    case WinFormChartConstant.GraphType.ExhaustionCandle:
                    case WinFormChartConstant.GraphType.PEBand:
                    case WinFormChartConstant.GraphType.Trix:
                    case WinFormChartConstant.GraphType.MovingAverageHighLow:
                    case WinFormChartConstant.GraphType.Vortex:
                    case WinFormChartConstant.GraphType.WilliamR:
                    case WinFormChartConstant.GraphType.UltimateOscillator:
                    case WinFormChartConstant.GraphType.StochRSI:
                    case WinFormChartConstant.GraphType.VWAP:
                    case WinFormChartConstant.GraphType.VWAPTraditional:
                    case WinFormChartConstant.GraphType.RohitMomentum:
                    case WinFormChartConstant.GraphType.RohitLongMomentum:
                    case WinFormChartConstant.GraphType.RohitShortMomentum:
                    case WinFormChartConstant.GraphType.TrendIndicator:
                        #region DrawGraphForIndicators
                        this.DrawGraph(gr, this.GraphData, false);
                        #endregion 
                        break;                   
                    case WinFormChartConstant.GraphType.TZICandle:
                        #region TZI
                        // The order matters. Candles are drawn first, and the parent then paints
                        // its TZI colouring over them; reversing the calls would cover that
                        // colouring.
                        DrawCandle(gr); //Candle for TZICandle
                        parent.drawTZICandle(gr); // Candle color for TZICandle
                        break;
                    #endregion
                    case WinFormChartConstant.GraphType.TZIPlus:
                        #region TZI+
                        // TZI+ uses the same two-step order as TZICandle, with the parent's TZI+
                        // colouring drawn over the plain candles.
                        DrawCandle(gr); //Candle for TZI+
                        parent.drawTZIPlus(gr); //Candle color for TZI+
                        break;
                    #endregion
                    case WinFormChartConstant.GraphType.Note:
                        // The note is drawn using the panel's own Name together with the stored
                        // noteObj.
                        this.drawNote(gr, this.Name, noteObj);
                        break;
                    case WinFormChartConstant.GraphType.HeikinAshi:
                        DrawHeikinAshiCandleGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.RenkoChart:
                        DrawRenkoGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.ParabolicSar:
                        this.DrawParabolicSAR(gr, this.GraphData);
                        break;
                    case WinFormChartConstant.GraphType.XLTIVAnalysis:
                        DrawXLTIVGraph(gr, this.GraphData);
                        break;
                    case WinFormChartConstant.GraphType.Average:
                        DrawLineGraph(gr, this.GraphData);
                        break;
                    case WinFormChartConstant.GraphType.SuperTrend:
                        this.DrawSuperTrendGraph(gr, this.GraphData);
                        break;
                    case WinFormChartConstant.GraphType.MACDHistogram:  //MACD-V
                        drawMACD_V(gr);
                        break;
                    case WinFormChartConstant.GraphType.PR: //Price Relative                        
                        // The null test comes first so that the check short-circuits and Count is
                        // never read on a null list. With no price-relative values the case draws
                        // nothing, not even candles.
                        if (parent.PriceRelVal == null || parent.PriceRelVal.Count == 0) break;
                        // The price-relative candles are drawn before the price-relative series,
                        // so the series appears on top.
                        DrawPriceRelativeCandle(gr);
                        DrawPriceRelative(gr);
                        break;
                    // Both marker types share the volume overload that takes the graph data. Only
                    // HLMarker can add the support/resistance semafor.
                    case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
                    case WinFormChartConstant.GraphType.HLMarker:
                        DrawVolumeGraph(gr, this.GraphData);
                        // The semafor needs at least one entry in the parent's dicSupDem and must
                        // be switched on in the study parameters.
                        if (parent.dicSupDem.Count > 0 && this.graphType == WinFormChartConstant.GraphType.HLMarker)
                        {
                            // StudyProperties is cast to IStudy and the parameter value is unboxed
                            // to bool. A failed cast throws and is caught by the general handler
                            // below, which stops the HLMarker drawing after the volume graph.
                            if ((bool)((IStudy)this.StudyProperties).Parameter.GetValue("")) parent.drawSupportResistenceSemafor(gr);
                        }
                        break;
                    case WinFormChartConstant.GraphType.BoringCandle:
                        DrawCandle(gr);
                        break;
                    case WinFormChartConstant.GraphType.DATR: //DeltaATR
                        DrawGraphATRDelta(gr);
                        break;
                    case WinFormChartConstant.GraphType.PivotStudy:
                        DrawGraphPivot(gr);
                        break;
                    case WinFormChartConstant.GraphType.Ichimoku:
                        DrawIchimokuCloudGraph(gr, this.GraphData, false);
                        break;
                    case WinFormChartConstant.GraphType.ElderRayBull:
                        // The bull and bear Elder Ray types both go to DrawGraphElderRaySeries,
                        // which receives no argument to tell them apart.
                        DrawGraphElderRaySeries(gr);
                        break;
                    case WinFormChartConstant.GraphType.ElderRayBear:
                        DrawGraphElderRaySeries(gr);
                        break;                                                                
                    case WinFormChartConstant.GraphType.DonchianChannel:                        
                        // Nothing else is drawn for the Donchian channel in this method.
                        GenerateDonchianChannelSampleData(gr); // For Sample Data generation
                        break;
                    case WinFormChartConstant.GraphType.EnhancedCandleStick :
                        DrawEnhancedCandleStickGraph(gr);
                        break;
                    case WinFormChartConstant.GraphType.OISupportResistance:
                        this.DrawLineGraph(gr, this.GraphData);
                        break;
                    case WinFormChartConstant.GraphType.TrendingOI:
                        // For TrendingOI, a comparison data type of OI or Last gives a line graph
                        // of the panel data. GetComparisionType is called once for each test.
                        if (parent.GetComparisionType().DataType == Constants.GraphDataType.OI || parent.GetComparisionType().DataType == Constants.GraphDataType.Last) DrawLineGraph(gr, this.GraphData);
                        else
                        {
                            // For any other comparison type, candles are drawn and a fixed text
                            // from Constants.TR_OI_Or_Last_Vp is written over them.
                            DrawCandle(gr);
                            TextVpString(gr, Constants.TR_OI_Or_Last_Vp);
                        }
                        break;
                }

            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException is logged with its full text and then swallowed.
                // Drawing stops at the failing routine, so whatever was already drawn stays on the
                // surface.
                GeneralEvents.Reference.LogWriter(this, "Exception in DrawGraph" + e.ToString());
            }
            catch (Exception e)
            {
                // All other exceptions are handled the same way, with the same log message, so
                // PlotGraph always returns normally.
                GeneralEvents.Reference.LogWriter(this, "Exception in DrawGraph" + e.ToString());
            }

        }
    }
}
