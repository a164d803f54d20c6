/*
 * Draws one study onto the canvas described by a cCanvasInfo and keeps the chart state in step
 * with it. DrawGraph clears the shared canvases, looks up the study in DicStudies by its
 * chartStudy name and branches on the study's StudyType. The three modifier branches build an
 * ICharts through GetStudyObject, draw it, store it in DicICharts and copy the chart's data, time,
 * highest and lowest back into the canvas info. Fundamental indicators open a popup or the admin
 * filter instead, and min/max marker polylines get a MouseUp handler. Any exception is logged and
 * not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Data;
using System.Windows.Media;
using Pelralix.TradeTiger.WpfChart;
using Pelralix.TradeTiger.WpfChart.Bar;
using Pelralix.TradeTiger.WpfChart.CandleStick;
using Pelralix.TradeTiger.WpfChart.line;
using Pelralix.TradeTiger.WpfChart.StockBar;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.Tools;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer : UserControl
    {
        #region Executation Method

        public void DrawGraph(cCanvasInfo ocCanvasInfo)
        {

            try
            {

                // The study canvas is cleared when chartStudy equals any one of the three
                // volume names.
                if (ocCanvasInfo.chartStudy == MyConstant.GraphType.Volume.ToString()
                    || ocCanvasInfo.chartStudy == MyConstant.GraphType.VolumePlus.ToString()
                    || ocCanvasInfo.chartStudy == MyConstant.GraphType.VolumeforPlus.ToString())
                {
                    ocCanvasInfo.oCanvas.Children.Clear();
                }
                // ez and fa are emptied on every call, before the study lookup and the null-data
                // check, so they stay empty if the method returns early or throws.
                ez.Children.Clear();
                fa.Children.Clear();
                int idx = fa.Children.IndexOf(fb);
                RemoveAllStudyChildInTopcanvas();
                // The dictionary indexer throws KeyNotFoundException for an unknown study name;
                // the catch below logs it, and nothing is drawn after the clearing above.
                IStudy p = DicStudies[ocCanvasInfo.chartStudy];

                // The interval type is written before the null-data check, so the canvas info
                // carries it even when there is nothing to draw.
                ocCanvasInfo.oIntervalType = oIntervalType.ToString();
                if (ocCanvasInfo.oData == null)
                {
                    // Returning here also skips RemoveCrossHairLines at the end.
                    return;
                }

                switch (p.Study)
                {
                    case StudyType.DataModifier:
                        // Only the three chart-building branches store the canvas info in the
                        // instance field; the fundamental and default paths leave the field as it
                        // was.
                        this.ocCanvasInfo = ocCanvasInfo;
                        ICharts DataModifier;
                        DataModifier = GetStudyObject(p, ocCanvasInfo.ChartType, ocCanvasInfo.oData, ocCanvasInfo.Time, ocCanvasInfo.ForeColor, true, false);
                        // Historical data takes its closed flag from ed; any other data type
                        // always gets false.
                        if(ocCanvasInfo.ChartDataType == GraphDataType.Historical)
                        {
                            DataModifier.isStockClosed = ed;
                        }
                        else
                        {
                            DataModifier.isStockClosed = false;
                        }

                        // Only this branch sets oChartType, and only to LINE. The as-cast passes
                        // null to DrawLineChart if the built object is not a cLine.
                        if (ocCanvasInfo.ChartType == WPFChartConstants.ChartTypes.LINE)
                        {
                            oChartType = WPFChartConstants.ChartTypes.LINE;
                            cPolyLine.DrawLineChart(DataModifier as cLine, null, chartDataHolder, p, ocCanvasInfo, TickSpace, chartData.TickSpace, chartData.BarInfo.BarCount);

                        }
                        else
                        {
                            cBaseChart.DrawBarChartGraph(DataModifier, p, ocCanvasInfo, TickSpace, chartData.TickSpace, chartData.BarInfo.BarCount);
                        }
                        cBaseChart.RemoveCanvasAndShowModifier(DataModifier, p, cnvsLeft, cnvsRight, cnvsTop, ocCanvasInfo, chartData.TickSpace, chartData.BarInfo.BarCount);
                        // The new chart replaces any earlier chart stored under the same study
                        // name.
                        DicICharts[ocCanvasInfo.chartStudy] = DataModifier;
                        oChartTypePrev = ocCanvasInfo.ChartType;
                        // Copying the chart's series and extremes back lets later uses of this
                        // canvas info work on the modified data rather than the input.
                        ocCanvasInfo.oData = DataModifier.oData;
                        ocCanvasInfo.Time = DataModifier.OTime;
                        ocCanvasInfo.oHighest = DataModifier.OHighest;
                        ocCanvasInfo.oLowest = DataModifier.OLowest;
                        // Mouse hover and the Y axis are redrawn only in this branch, after the
                        // canvas info has been updated.
                        DrawMousehover();
                        DrawYaxis();

                        // Only a MIX chart needs extra drawing; the other chart types fall through
                        // as no-ops.
                        switch (cBaseChart.GetChartType(DataModifier))
                        {
                            case WPFChartConstants.ChartTypes.MIX:
                                DrawModifierMixChart(ocCanvasInfo.oCanvas);
                                break;
                            case WPFChartConstants.ChartTypes.LINE:
                                break;
                            case WPFChartConstants.ChartTypes.BAR:
                                break;
                            case WPFChartConstants.ChartTypes.CANDLESTICK:
                                break;
                            case WPFChartConstants.ChartTypes.STOCKBAR:
                                break;
                        }
                        ShowMixModifierMinMaxMarker(ocCanvasInfo);
                        ShowModifierMinMaxMarker(ocCanvasInfo);
                        if (DataModifier.ShowMineMax != null)
                        {
                            if (DataModifier.ShowMineMax.Count > 0)
                            {
                                // Here only the polylines of the first dictionary entry get
                                // handlers, while the other branches take the first element of
                                // every entry.
                                foreach (Polyline pl in DataModifier.ShowMineMax.Values.First())
                                {
                                    pl.MouseUp += new MouseButtonEventHandler(Value_MouseUp);
                                }
                            }
                        }
                        break;
                    case StudyType.DoubleDataModifier:
                        this.ocCanvasInfo = ocCanvasInfo;
                        ICharts DoubleDataModifier;
                        // Unlike the single-modifier branch, this passes the chart's fore color
                        // and the isVolumePlus flag into GetStudyObject.
                        DoubleDataModifier = GetStudyObject(p, ocCanvasInfo.ChartType, ocCanvasInfo.oData, ocCanvasInfo.Time, ocCanvasInfo.ForeColor, true, isVolumePlus);
                        cBaseChart.DrawBarChartGraph(DoubleDataModifier, p, ocCanvasInfo, TickSpace, chartData.TickSpace, chartData.BarInfo.BarCount);

                        // The match ignores case, so "dowjones"-style spellings of the two index
                        // columns are accepted; SetMAxValue runs only for non-historical data.
                        if (string.Equals(ocCanvasInfo.GraphColumn, MyConstant.DowJonesIndex, StringComparison.OrdinalIgnoreCase) || string.Equals(ocCanvasInfo.GraphColumn, MyConstant.NasDaqindex, StringComparison.OrdinalIgnoreCase))
                        {
                            if (ocCanvasInfo.ChartDataType != GraphDataType.Historical)
                            {
                                cBar.SetMAxValue(DoubleDataModifier as cBar, true);
                            }
                        }
                        cBaseChart.RemoveCanvasAndShowModifier(DoubleDataModifier, p, cnvsLeft, cnvsRight, cnvsTop, ocCanvasInfo, chartData.TickSpace, chartData.BarInfo.BarCount);
                        DicICharts[ocCanvasInfo.chartStudy] = DoubleDataModifier;
                        ocCanvasInfo.oData = DoubleDataModifier.oData;
                        ocCanvasInfo.Time = DoubleDataModifier.OTime;
                        ocCanvasInfo.oHighest = DoubleDataModifier.OHighest;
                        ocCanvasInfo.oLowest = DoubleDataModifier.OLowest;
                        if (DoubleDataModifier.ShowMineMax != null)
                        {
                            if (DoubleDataModifier.ShowMineMax.Count > 0)
                            {
                                foreach (KeyValuePair<string, List<object>> Kv in DoubleDataModifier.ShowMineMax)
                                {
                                    // Each entry's first object is cast to Polyline. An empty list
                                    // makes First throw InvalidOperationException and a
                                    // non-Polyline makes the cast throw InvalidCastException; both
                                    // end in the log below.
                                    Polyline pl = (Polyline)((Kv).Value.First<Object>());

                                    pl.MouseUp += new MouseButtonEventHandler(Value_MouseUp);
                                }
                            }
                        }
                        break;
                    case StudyType.SingleDataFundamentalDataModifier:
                    case StudyType.SingleDataModifier:
                        #region ForSingleDataFundamentalDataModifier
                        // Both case labels reach this check, so fundamental indicators never build
                        // a chart object.
                        if (p is FundamentalIndicator)
                        {
                            // IndexOf returns -1 when the heading is absent and 0 when it is the
                            // first menu item; both lead to the popup. For example, a heading
                            // found at index 2 goes to the admin filter.
                            if (string.Equals(((FundamentalIndicator)p).lstsHeading.First(), "Administrator By:", StringComparison.OrdinalIgnoreCase) || ((FundamentalIndicator)p).lstsMenu.IndexOf(((FundamentalIndicator)p).lstsHeading.First()) > 0)
                            {
                                drawFundFilterAdmin(ocCanvasInfo);
                            }
                            else
                            {
                                DrawFundamentalPopup(p);
                            }
                            RemoveCrossHairLines(ocCanvasInfo);
                            // Crosshair lines are removed just above, so returning here skips only
                            // the final call at the end of the method.
                            return;
                        }
                        #endregion

                        #region ForSingleDataModifier
                        this.ocCanvasInfo = ocCanvasInfo;
                        ICharts bar;
                        // No brush is given and both flags are false, unlike the other two
                        // modifier branches.
                        bar = GetStudyObject(p, ocCanvasInfo.ChartType, ocCanvasInfo.oData, ocCanvasInfo.Time, (Brush)null, false, false);
                        cBaseChart.DrawBarChartGraph(bar, p, ocCanvasInfo, TickSpace, chartData.TickSpace, chartData.BarInfo.BarCount);
                        cBaseChart.RemoveCanvasAndShowModifier(bar, p, cnvsLeft, cnvsRight, cnvsTop, ocCanvasInfo, chartData.TickSpace, chartData.BarInfo.BarCount);
                        DicICharts[ocCanvasInfo.chartStudy] = bar;
                        ocCanvasInfo.oData = bar.oData;
                        ocCanvasInfo.Time = bar.OTime;
                        ocCanvasInfo.oHighest = bar.OHighest;
                        ocCanvasInfo.oLowest = bar.OLowest;
                        if (bar.ShowMineMax != null)
                        {
                            if (bar.ShowMineMax.Count > 0)
                            {
                                foreach (KeyValuePair<string, List<object>> Kv in bar.ShowMineMax)
                                {
                                    Polyline pl = (Polyline)((Kv).Value.First<Object>());
                                    pl.MouseUp += new MouseButtonEventHandler(Value_MouseUp);
                                }
                            }
                        }
                        #endregion
                        break;
                    default:
                        // Any other study type goes straight to the admin filter without building
                        // or storing a chart.
                        drawFundFilterAdmin(ocCanvasInfo);
                        break;
                }

                // Runs for every branch that falls through the switch; the null-data and
                // fundamental paths have already returned.
                RemoveCrossHairLines(ocCanvasInfo);
            }


            catch (Exception exc)
            {
                // The exception is swallowed after logging, so canvases already cleared above may
                // stay empty.
                GeneralEvents.Reference.WriteExceptionLog(MethodBase.GetCurrentMethod(), exc);
            }
        }
        #endregion

    }
}
