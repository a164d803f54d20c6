/*
 * Recalculates and redraws a multi-panel chart, in which each panel is a cCanvasInfo held in
 * dicToolAndStudies under a study or tool name. The public entry points share one sequence: size
 * the base chart, optionally recalculate the study behind each panel, draw the panels, then add
 * splitters between them. The loops over dicToolAndStudies run inside a lock on that dictionary,
 * so panels are processed one after another in dictionary order. Calculate_Study decides whether a
 * fundamental-data study can be drawn from its cached history or must first request newer data
 * from FundamentalData. DrawAtRightSide overlays two purple dashed horizontal lines for SR1Value
 * and SR2Value on a panel. Every method catches its own exceptions and logs them through
 * ExceptionLogger, so a failure stops only the rest of that method.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.WpfChart.Bar;
using Pelralix.TradeTiger.WpfChart.CandleStick;
using Pelralix.TradeTiger.WpfChart.line;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.WpfChart.PolyLine;
using Pelralix.TradeTiger.WpfChart.StockBar;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer : UserControl
    {
        #region Methods

        #region Private

        private void DrawAtRightSide(cCanvasInfo info)
        {
            try
            {
                cDynamicCanvas canvas = info.GetCanvasObject();
                double heightMin = info.GetHMinObject();
                double heightMax = info.GetHMaxObject();
                // Converts price units to pixels for the panel's visible range. For example, a
                // bottom of 400 with a range of 100 to 200 gives 4 pixels per unit.
                double pixelPerUnit = canvas.GetBottom() / (heightMax - heightMin);
                // The line is drawn only when SR1Value lies within [heightMin, heightMax],
                // inclusive at both ends, so out-of-range levels are skipped rather than clipped.
                if (SR1Value <= heightMax)
                {
                    if (SR1Value >= heightMin)
                    {
                        // The Y axis grows downward, so the offset is subtracted from the bottom.
                        // With the numbers above, SR1Value 150 gives 400 - (50 * 4) = 200, which
                        // is mid-panel.
                        double sr1Value = canvas.GetBottom() -
                                          ((SR1Value - heightMin)*pixelPerUnit);
                        // When heightMax equals heightMin, pixelPerUnit is infinite and an
                        // in-range value gives 0 * infinity = NaN. This check and the next one
                        // keep such a line off the canvas.
                        if (!double.IsNaN(sr1Value))
                        {
                            if (!double.IsInfinity(sr1Value))
                            {
                                System.Windows.Shapes.Line graphSR1_OnPrice = new System.Windows.Shapes.Line();
                                graphSR1_OnPrice.X1 = 0;
                                graphSR1_OnPrice.Y1 = sr1Value;
                                graphSR1_OnPrice.X2 = canvas.GetRight();
                                graphSR1_OnPrice.Y2 = sr1Value;
                                // A dash length of 2 marks SR1 and 3 marks SR2; otherwise the two
                                // lines look the same, since both are purple and span the full
                                // width.
                                graphSR1_OnPrice.StrokeDashArray = new DoubleCollection {2.0};
                                graphSR1_OnPrice.Stroke = Brushes.Purple;
                                canvas.Children.Add(graphSR1_OnPrice);
                            }
                        }
                    }
                }
                if (SR2Value <= heightMax)
                {
                    if (SR2Value >= heightMin)
                    {
                        double sr2Value = canvas.GetBottom() -
                                          ((SR2Value - heightMin)*pixelPerUnit);
                        if (!double.IsNaN(sr2Value))
                        {
                            if (!double.IsInfinity(sr2Value))
                            {
                                System.Windows.Shapes.Line graphSR2_OnPrice = new System.Windows.Shapes.Line();
                                graphSR2_OnPrice.X1 = 0;
                                graphSR2_OnPrice.Y1 = sr2Value;
                                graphSR2_OnPrice.X2 = canvas.GetRight();
                                graphSR2_OnPrice.Y2 = sr2Value;
                                graphSR2_OnPrice.StrokeDashArray = new DoubleCollection {3.0};
                                graphSR2_OnPrice.Stroke = Brushes.Purple;
                                canvas.Children.Add(graphSR2_OnPrice);
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Any exception is logged and swallowed, so a line already added stays on the
                // canvas.
                ExceptionLogger.WriteLog(GeneralEvents.Reference, MethodInfo.GetCurrentMethod(), ee);
            }
        }

        #endregion

        #region Public

        /// <summary> 
        /// Clear All Canvases / Charts
        /// </summary> 
        public void ClearAllCanvases()
        {
            try
            {
                // Takes the same lock as the drawing loops, so clearing cannot interleave with a
                // redraw that holds it.
                lock (dicToolAndStudies)
                {
                    foreach (KeyValuePair<string, cCanvasInfo> canvasInfo in dicToolAndStudies)
                    {
                        cDynamicCanvas canvasObject = canvasInfo.Value.GetCanvasObject();
                        // Only the visual children are removed; the panel entries stay in
                        // dicToolAndStudies, so a later DrawFullGraph can repopulate the same
                        // canvases.
                        canvasObject.Children.Clear();
                    }
                }
            }
            catch (Exception ee)
            {
                ExceptionLogger.WriteLog(GeneralEvents.Reference, MethodInfo.GetCurrentMethod(), ee);
            }
        }

        /// <summary> 
        /// Build basement of chart on which Graph will be appeared.
        /// </summary> 
        public void BuildBasementChart(bool isBuildBasementReq, bool isReCalculate)
        {
            try
            {
                // Building the base is optional, so callers can resize and redraw on top of an
                // existing base.
                if (isBuildBasementReq)
                {
                    Build_Baisement_Chart();
                }
                // With no chart data or an empty table, the method stops after the optional base
                // build, leaving the base without any panels or splitters.
                if (chartData == null || chartData.GetDTDataProperty().Rows.Count == 0)
                {
                    return;
                }
                Set_XY_Width_For_Baisement_Chart();

                lock (dicToolAndStudies)
                {
                    // When isReCalculate is false, each panel is redrawn from its study's existing
                    // results. When it is true, each study is recalculated first.
                    if (!isReCalculate)
                    {
                        foreach (KeyValuePair<string, cCanvasInfo> kvp in dicToolAndStudies)
                        {
                            // The chart width is recomputed from each panel's height panel just
                            // before that panel is drawn, because each draw depends on it.
                            chartData.CalculateChartWidth(kvp.Value.GetHeightPanel());
                            DrawToolsAndStudyOnCanvas(kvp.Value);
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<string, cCanvasInfo> kvp in dicToolAndStudies)
                        {
                            // The dictionary indexer throws if a panel's study name is not in
                            // DicStudies. The catch below then logs the error, and the remaining
                            // panels and the splitters are skipped.
                            IStudy objIStudy = DicStudies[kvp.Value.GetStudyName()];
                            Calculate_Study(objIStudy, false);
                            chartData.CalculateChartWidth(kvp.Value.GetHeightPanel());
                            DrawToolsAndStudyOnCanvas(kvp.Value);
                        }
                    }

                    // Splitters are added only after every panel has been drawn, in dictionary
                    // order, while the lock is still held.
                    AddSplitterBetweenTwoGraph(); // according to dictionary
                }
            }
            catch (Exception ee)
            {
                ExceptionLogger.WriteLog(GeneralEvents.Reference, MethodInfo.GetCurrentMethod(), ee);
            }
        }

        /// <summary>
        /// Re-Calculate and rebuild software.
        /// </summary>
        public void CalculateAndDrawFullGraph()
        {
            try
            {
                // According to ordering
                lock (dicToolAndStudies)
                {
                    // Every study is recalculated inside the lock, but the redraw happens after
                    // the lock is released, because DrawFullGraph takes the lock itself.
                    foreach (KeyValuePair<string, cCanvasInfo> kvp in dicToolAndStudies)
                    {
                        IStudy objIStudy = DicStudies[kvp.Value.GetStudyName()];
                        Calculate_Study(objIStudy, false);
                    }
                }
                // This redraws all panels without building the base again.
                DrawFullGraph();
            }
            catch (Exception ee)
            {
                ExceptionLogger.WriteLog(GeneralEvents.Reference, MethodInfo.GetCurrentMethod(), ee);
            }
        }

        /// <summary>
        /// Calculate study, then request missing fundamental data or refresh the study panel.
        /// </summary>
        private void Calculate_Study(IStudy _objIStudy)
        {
            try
            {
                // The study is always recalculated. The fundamental-data checks below then decide
                // whether the study gets its final price data now or waits for a data request.
                _objIStudy.Calculate();
                string studyName = _objIStudy.GetName();
                if (studyName == null)
                {
                    return;
                }
                // DeliveryPercentageGraph
                if (studyName == MyConstant.GraphType.DeliveryPercentageGraph.ToString())
                {
                    // The list is emptied before the reload, so it stays empty when the cache
                    // returns null.
                    lstdpGraphMaster.Clear();
                    List<DeliveryPercentageGraphMaster> dpGraphMaster =
                        FundamentalData.Ref.GetFundamentalDeliveryPercentageGraph(
                            ExchangeSlaveSecurityMaster(GetScripmaster().ExchangeCode,
                                                        GetScripmaster().InstrumentIdentifier),
                            MyConstant.GraphDataType.Historical, MyConstant.GraphType.DeliveryPercentageGraph);

                    // If no delivery-percentage history is cached, the else branch requests
                    // everything from FundamentalStartDate up to now.
                    if (dpGraphMaster != null)
                    {
                        lstdpGraphMaster.AddRange(dpGraphMaster);
                        // The exchange time is formatted to ddMMyyHHmm00 and parsed back, which
                        // zeroes the seconds before the market end time is looked up.
                        DateTime dtTemp = CDateTime.GetMarketEndTime(
                            GetScripmaster().ExchangeCode,
                            Convert.ToDateTime(
                                MarketData.ExchangeSlaveTime.ToString(MyConstant.Date_Time_Format_ddMMyyHHmm00)));
                        // The cutoff is one minute before market close. For example, a 15:30 close
                        // gives a cutoff of 15:29.
                        string endTime =
                            dtTemp.AddMinutes(-1).ToString(MyConstant.Date_Time_Format_ddMMyyHHmm00);
                        // The cache counts as stale when its last record is older than one minute
                        // before market close; the ddMMyyHHmm00 strings are parsed as dates so
                        // they order correctly across days, months and years.
                        if (DateTime.ParseExact(dpGraphMaster.ElementAt(dpGraphMaster.Count - 1).Date,
                                                MyConstant.Date_Time_Format_ddMMyyHHmm00, CultureInfo.InvariantCulture) <
                            DateTime.ParseExact(endTime, MyConstant.Date_Time_Format_ddMMyyHHmm00, CultureInfo.InvariantCulture))
                        {
                            // The request resumes from the date of the last cached record and
                            // returns early, so the study gets no price data on this pass.
                            FundamentalData.Ref.SendFundamentalRequest(this,
                                                                       MyConstant.GraphType.DeliveryPercentageGraph,
                                                                       GetScripmaster().ExchangeCode,
                                                                       GetScripmaster().InstrumentIdentifier,
                                                                       dpGraphMaster.ElementAt(
                                                                           dpGraphMaster.Count - 1).Date,
                                                                       DateTime.Now.ToString(
                                                                           MyConstant.Date_Time_Format_ddMMyyHHmm00),
                                                                       string.Empty, string.Empty, string.Empty);
                            return;
                        }
                        // The cache is current, so the study receives the price table and its
                        // panel width is recomputed. If the cached list is empty, ElementAt above
                        // throws instead and the exception is logged.
                        _objIStudy.SetFinalPriceData(chartData.GetDTDataProperty());
                        cCanvasInfo panel = dicToolAndStudies.GetValueFromDictionary(_objIStudy.GetName());
                        CalculateChartWidth(panel);
                    }
                    else
                    {
                        FundamentalData.Ref.SendFundamentalRequest(this,
                                                                   MyConstant.GraphType.DeliveryPercentageGraph,
                                                                   GetScripmaster().ExchangeCode,
                                                                   GetScripmaster().InstrumentIdentifier,
                                                                   MyConstant.FundamentalStartDate,
                                                                   DateTime.Now.ToString(
                                                                       MyConstant.Date_Time_Format_ddMMyyHHmm00),
                                                                   string.Empty, string.Empty, string.Empty);
                        return;
                    }
                    // Delivery-percentage studies end here in every case; only volatility studies
                    // go on to the checks below.
                    return;
                }

                // Only the three volatility graph types continue. Every other study ends after
                // Calculate with no data request and no final price data.
                if (!(studyName == MyConstant.GraphType.VolatilityGraph.ToString() ||
                      studyName == MyConstant.GraphType.HistoricalVolatilityGraph.ToString() ||
                      studyName == MyConstant.GraphType.ImpliedVolatilityGraph.ToString()))
                {
                    return;
                }

                // The advanced options stored under this study are cleared first, so a null cache
                // leaves them empty.
                if (dicAdvOptions.ContainsKey(_objIStudy.GetName()))
                {
                    dicAdvOptions[_objIStudy.GetName()].Clear();
                }

                // Enum.Parse cannot fail here, because the check above already limited the name to
                // the volatility GraphType names.
                MyConstant.GraphType graphType = (MyConstant.GraphType) Enum.Parse(typeof (MyConstant.GraphType),
                                                                                   _objIStudy.GetName());
                Dictionary<string, string> options = FundamentalData.Ref.GetFundamentalGraphResolution(
                    ExchangeSlaveSecurityMaster(GetScripmaster().ExchangeCode,
                                                GetScripmaster().InstrumentIdentifier),
                    MyConstant.GraphDataType.Historical, graphType);
                // The cast throws if the scrip is not a DerScripMaster; the catch below logs that
                // case.
                DerScripMaster scripmaster =
                    (DerScripMaster) Scripmaster.GetScripInformation(GetScripmaster().ExchangeCode,
                                                                     GetScripmaster().InstrumentIdentifier);

                if (options != null)
                {
                    // Underscores are removed from the option keys, so "A_B" is stored as "AB". If
                    // two keys become identical after that, ToDictionary throws.
                    dicAdvOptions[_objIStudy.GetName()] = options.ToDictionary(o => o.Key.Replace("_", string.Empty),
                                                                               o => o.Value);
                    DateTime dtTemp = CDateTime.GetMarketEndTime(
                        GetScripmaster().ExchangeCode,
                        Convert.ToDateTime(
                            MarketData.ExchangeSlaveTime.ToString(MyConstant.Date_Time_Format_ddMMyyHHmm00)));
                    string endTime = dtTemp.AddMinutes(-1).ToString(MyConstant.Date_Time_Format_ddMMyyHHmm00);

                    // The value enumerated last is treated as the latest cached date and is
                    // compared with the same one-minute-before-close cutoff.
                    if (DateTime.ParseExact(options.Values.ElementAt(options.Count - 1),
                                            MyConstant.Date_Time_Format_ddMMyyHHmm00, CultureInfo.InvariantCulture) <
                        DateTime.ParseExact(endTime, MyConstant.Date_Time_Format_ddMMyyHHmm00, CultureInfo.InvariantCulture))
                    {
                        // Unlike the delivery-percentage request, volatility requests pass the GMT
                        // offset, the expiry date and the scrip name instead of empty strings.
                        float offset = scripmaster.GetGMTOffset();
                        FundamentalData.Ref.SendFundamentalRequest(this, graphType,
                                                                   GetScripmaster().ExchangeCode,
                                                                   GetScripmaster().InstrumentIdentifier,
                                                                   options.Values.ElementAt(options.Count - 1),
                                                                   DateTime.Now.ToString(
                                                                       MyConstant.Date_Time_Format_ddMMyyHHmm00),
                                                                   offset.ToString(),
                                                                   CDateTime.Format(scripmaster.ExpiryDate,
                                                                                    MyConstant.
                                                                                        Date_Time_Format_ddMMyyHHmm00),
                                                                   scripmaster.Name);
                    }
                    else
                    {
                        // The cache is current, so the study gets the price table and its panel
                        // width is recomputed, as in the delivery-percentage branch.
                        _objIStudy.SetFinalPriceData(chartData.GetDTDataProperty());
                        cCanvasInfo panel = dicToolAndStudies.GetValueFromDictionary(_objIStudy.GetName());
                        CalculateChartWidth(panel);
                    }
                }
                else
                {
                    // No resolution data is cached, so the full history from FundamentalStartDate
                    // is requested.
                    float offset = scripmaster.GetGMTOffset();
                    FundamentalData.Ref.SendFundamentalRequest(this, graphType,
                                                               GetScripmaster().ExchangeCode,
                                                               GetScripmaster().InstrumentIdentifier,
                                                               MyConstant.FundamentalStartDate,
                                                               DateTime.Now.ToString(
                                                                   MyConstant.Date_Time_Format_ddMMyyHHmm00),
                                                               offset.ToString(),
                                                               CDateTime.Format(scripmaster.ExpiryDate,
                                                                                MyConstant.
                                                                                    Date_Time_Format_ddMMyyHHmm00),
                                                               scripmaster.Name);
                }
            }
            catch (Exception ee)
            {
                ExceptionLogger.WriteLog(GeneralEvents.Reference, MethodInfo.GetCurrentMethod(), ee);
            }
        }

        /// <summary>
        /// Count tools and studies
        /// </summary>
        public int CountToolsAndStudies(bool flag)
        {
            int count;
            try
            {
                // When flag is true, the method counts panels whose key, compared
                // case-insensitively, is not one of the seven built-in chart names. For example,
                // keys PriceChart, VolumeInfo and two added studies give 2.
                if (flag)
                {
                    count = 0;
                    foreach (var item in dicToolAndStudies)
                    {
                        if (
                            !(item.Key.Equals(MyConstant.TXT_PRICE_CHANGE, StringComparison.OrdinalIgnoreCase) ||
                              item.Key.Equals(MyConstant.TXT_VOLUME, StringComparison.OrdinalIgnoreCase) ||
                              item.Key.Equals(MyConstant.GraphType.VolumeInfo.ToString(), StringComparison.OrdinalIgnoreCase)
                              ||
                              item.Key.Equals(MyConstant.GraphType.PriceChart.ToString(),
                                              StringComparison.OrdinalIgnoreCase) ||
                              item.Key.Equals(MyConstant.GraphType.PriceChangeChart.ToString(),
                                              StringComparison.OrdinalIgnoreCase) ||
                              item.Key.Equals(MyConstant.GraphType.DeliveryPercentageGraph.ToString(),
                                              StringComparison.OrdinalIgnoreCase) ||
                              item.Key.Equals(MyConstant.GraphType.VolatilityGraph.ToString(),
                                              StringComparison.OrdinalIgnoreCase)))
                        {
                            count = count + 1;
                        }
                    }
                    return count;
                }
                // When flag is false, the method returns the number of splitters currently placed
                // instead of counting panels.
                return splitterBetweenTwoGraph.Count;
            }
            catch (Exception ee)
            {
                ExceptionLogger.WriteLog(GeneralEvents.Reference, MethodInfo.GetCurrentMethod(), ee);
                // On an exception the method returns 0, so callers cannot tell a failure apart
                // from an empty chart.
                return 0;
            }
        }

        /// <summary>
        /// Draw Rebuild Graph
        /// </summary>
        public void DrawFullGraph()
        {
            try
            {
                // Base dimensions are set before the min and max bounds are computed, and both
                // happen before any panel is drawn.
                Set_XY_Width_For_Baisement_Chart();
                chartData.SetMinusPlusMaximum();
                // According to ordering
                lock (dicToolAndStudies)
                {
                    foreach (var item in dicToolAndStudies)
                    {
                        // Panels are redrawn from their current study results; nothing is
                        // recalculated here.
                        DrawToolsAndStudyOnCanvas(item.Value);
                    }
                }
                // The normal price graph is drawn in addition to the panels only when a volatility
                // panel is present.
                if (dicToolAndStudies.ContainsKey(MyConstant.GraphType.VolatilityGraph.ToString()))
                    DrawNormalPriceGraph();
                // Splitters come last so that they follow the final panel layout.
                AddSplitterBetweenTwoGraph(); // according to dictionary
            }
            catch (Exception ee)
            {
                ExceptionLogger.WriteLog(GeneralEvents.Reference, MethodInfo.GetCurrentMethod(), ee);
            }
        }
        #endregion
        #endregion
       
    }
}
