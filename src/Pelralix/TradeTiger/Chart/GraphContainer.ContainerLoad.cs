/*
 * Feeds the chart's bar data into the main chart-type study and into each other study held in
 * graphInstContainer, either as a full reload or as an update with only the newest bar.
 * LoadChartContainer picks the bar list (the caller's, else ChartBuffer's) and handles the main
 * study first. It then walks the designers except "GraphType" and "Volume", applying per-study
 * rules: PE band eligibility checks, pivot level lookups, open-interest loading, Heikin Ashi and
 * Renko bar substitution, compare-chart resyncing and VWAP data-type limits.
 * GetGraphScripNameForPEBand trims the scrip name used for PE band and trending OI lookups, and
 * LoadSupplyDemand copies zones from an HLMarker study into dicSupDem. Exceptions are reported
 * through _General.ReportException instead of being rethrown.
 */
#region Using

using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Timers;
#endregion Using
namespace Pelralix.TradeTiger.Chart
{
    #region GraphContainer

    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region Public Member Functions

        /// <summary>
        /// Returns false when a PE band study was rejected and unloaded in this call, and true
        /// otherwise, including the early returns. fromLoadChart true takes the incremental path:
        /// only studies that already hold lastDateItem entries and report
        /// IsEligibleForRecalculation get UpdateIndicator with the last bar. fromLoadChart false
        /// reloads each study in full through LoadStudy, RefreshIndicator and
        /// EnableHandlerForCalculation. isStart true keeps open-interest and trending-OI studies
        /// out of their own branches, so they fall through to the later branches.
        /// </summary>
        private bool LoadChartContainer(bool fromLoadChart, List<GraphDataItem> containerGDI = null, bool isReloadPivot = false, bool isReloadData = false, bool isStart = false)
        {
            // Only the PE band rejection paths set this to false, and each of them continues with
            // the next designer straight afterwards.
            bool result = true;
            try
            {
                // With neither a caller list nor a ChartBuffer there is nothing to load, so the
                // method returns true without touching any study and without calling
                // ViewPortDisplay.
                if (this.ChartBuffer == null && containerGDI == null)
                {
                    return result;
                }
                // A caller-supplied list takes priority and ChartBuffer is only the fallback.
                // containerGDI is reassigned to ChartBuffer's bars after a PE band loads, so
                // designers later in the loop may see that list instead of the caller's.
                if (containerGDI == null && this.ChartBuffer != null)
                {
                    containerGDI = this.ChartBuffer.ChartData.GraphDataItems;
                }

                // The main designer's Name is the key of the main study in graphInstContainer.
                // When the Name is the literal "GraphType", the main-study step is skipped and
                // only the loop below runs.
                string graphType = this.GetGraphDesigner("GraphType").Name;

                if (graphType != "GraphType")
                {
                    Pelralix.TradeTiger.Indicators.IStudy mainStudy = graphInstContainer[graphType].gInstance as Pelralix.TradeTiger.Indicators.IStudy;

                    // A main instance that does not implement IStudy is left untouched here.
                    if (mainStudy != null)
                    {
                        // Full reload: LoadStudy receives the whole list and RefreshIndicator runs
                        // before EnableHandlerForCalculation, so the handler is switched on only
                        // after the data is in place.
                        if (!fromLoadChart)
                        {
                            mainStudy.LoadStudy(containerGDI);
                            mainStudy.RefreshIndicator();
                            mainStudy.EnableHandlerForCalculation();
                        }
                        else
                        {
                            // Incremental update: the main study gets only the newest bar, and
                            // only if it has been fed before (non-empty lastDateItem) and reports
                            // IsEligibleForRecalculation.
                            try
                            {
                                if (mainStudy.lastDateItem != null)
                                {
                                    if (mainStudy.lastDateItem.Count > 0)
                                    {
                                        if (mainStudy.IsEligibleForRecalculation)
                                        {
                                            // Last() throws InvalidOperationException on an empty
                                            // containerGDI. That exception is caught just below
                                            // and reported as the empty-collection case, so the
                                            // designer loop still runs.
                                            mainStudy.UpdateIndicator(containerGDI.Last());
                                        }
                                    }
                                }
                            }
                            catch (System.InvalidOperationException e)
                            {
                                _General.ReportException(GeneralEvents.Reference, this, String.Concat("While container collection is empty ", e.Message, " ", e.StackTrace));
                            }
                            catch (Exception e)
                            {
                                _General.ReportException(GeneralEvents.Reference, this, String.Concat("While container is in unknown at ", e.Message, " ", e.StackTrace));
                            }
                        }
                    }
                }

                // Designers named "GraphType" (already handled above) and "Volume" are skipped,
                // and only instances implementing IStudy are processed. A continue in the branches
                // below moves to the next designer and also skips the Weighted sync at the end of
                // the body.
                foreach (string designerKey in graphInstContainer.Keys)
                {
                    if (designerKey != "GraphType")
                    {
                        if (designerKey != "Volume")
                        {
                            GraphDesigner designer = graphInstContainer[designerKey];
                            if (designer.gInstance is Pelralix.TradeTiger.Indicators.IStudy)
                            {
                                Pelralix.TradeTiger.Indicators.IStudy study = (Pelralix.TradeTiger.Indicators.IStudy)designer.gInstance;

                                // PE band handling runs in order: refill the PE values, check
                                // timeframe history, check the exchange, check the scrip type,
                                // then load. Each failed check unloads the study, sets result to
                                // false and continues.
                                if (study.Study == Constants.StudyType.PE_Band)
                                {
                                    Pelralix.TradeTiger.Indicators.PEBand peBand = study as Pelralix.TradeTiger.Indicators.PEBand;

                                    if (peBand != null)
                                    {
                                        // dicStudyPEValues is cleared first so values from an
                                        // earlier scrip do not remain. It is then refilled from
                                        // Constants.dicDFTPEBands for the current scrip code, and
                                        // the ContainsKey check skips duplicate keys.
                                        peBand.dicStudyPEValues.Clear();
                                        string scripCode = this.GetScripCode(this.GraphKey);

                                        if (!String.IsNullOrEmpty(scripCode))
                                        {
                                            if (Constants.dicDFTPEBands.ContainsKey(scripCode))
                                            {
                                                // Params is read from the entry keyed by
                                                // GetGraphScripNameForPEBand(), while the check
                                                // above and the values below use scripCode. Both
                                                // keys must therefore be present in dicDFTPEBands,
                                                // or the indexer throws and the outer catch ends the
                                                // load.
                                                study.Properties["Params"] = Constants.dicDFTPEBands[this.GetGraphScripNameForPEBand()].PEMapping;

                                                foreach (KeyValuePair<int, float> peValue in Constants.dicDFTPEBands[scripCode].dicPEValues)
                                                {
                                                    if (!peBand.dicStudyPEValues.ContainsKey(peValue.Key))
                                                    {
                                                        peBand.dicStudyPEValues.Add(peValue.Key, peValue.Value);
                                                    }
                                                }

                                            }
                                        }
                                    }

                                    // For timeframe charts, the first bar of the buffer from
                                    // GetChartBuffer() is compared with a date parsed from
                                    // startDate. If that bar is later, the warning is shown, the
                                    // indicator is removed and unloaded, and result becomes false.
                                    if (GraphKey.DataType == Constants.GraphDataType.TimeFrame)
                                    {
                                        ChartBuffer dailyBuffer = this.GetChartBuffer();
                                        DateTime today = DateTime.Now;
                                        int startYear = today.Year - 2;
                                        string monthPart = "";
                                        string dayPart = "IsPEMappingCustom";

                                        if (study.Properties["Params"].ToString() == "IsPEMappingCustom")
                                        {
                                            monthPart = "The stock is new, not eligible for PE Bands";
                                        }
                                        else
                                        {
                                            monthPart = "The stock has no earnings in Non-consolidated report for the last ";
                                        }

                                        string startDate = String.Concat(startYear.ToString(), monthPart, dayPart);

                                        if (dailyBuffer != null)
                                        {
                                            if (dailyBuffer.ChartData.GraphDataItems.Count > 0)
                                            {
                                                // bfi gates the warning: the box is shown only while
                                                // bfi is false, and this method sets bfi to true and
                                                // never clears it. A null or empty buffer skips this
                                                // check entirely.
                                                if (dailyBuffer.ChartData.GraphDataItems[0].Date > Convert.ToDateTime(startDate) && !bfi)
                                                {
                                                    bfi = true;
                                                    CustomMessageBox.CustomMessageBox.Show("Invalid Script", _General.GetMessageTitle(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                    this.RemoveIndicator(designer.Name);
                                                    study.UnloadIndicator();
                                                    result = false;
                                                    continue;
                                                }
                                            }
                                        }
                                    }

                                    // The PE band is kept only when the exchange is "#XF#" or
                                    // "#XF#-F-". Any other exchange unloads the study and marks
                                    // result false.
                                    if (GraphKey.Exchange != "#XF#")
                                    {
                                        if (GraphKey.Exchange != "#XF#-F-")
                                        {
                                            study.UnloadIndicator();
                                            result = false;
                                            continue;
                                        }
                                    }

                                    // The value from GetGraphScripType() must also be a key of
                                    // dicDFTPEBands. This is the only rejection path that also
                                    // closes ofrmStudy.
                                    string scripType = this.GetGraphScripType();

                                    if (!Constants.dicDFTPEBands.ContainsKey(scripType))
                                    {
                                        this.ofrmStudy.Close();
                                        result = false;
                                        study.UnloadIndicator();
                                        result = false;
                                        continue;
                                    }

                                    // On timeframe charts the PE band is loaded from the bars of
                                    // the buffer returned by GetChartBuffer(), not from the
                                    // caller's list.
                                    if (GraphKey.DataType == Constants.GraphDataType.TimeFrame)
                                    {
                                        containerGDI = this.GetChartBuffer().ChartData.GraphDataItems;
                                    }

                                    // result can be false here only if an earlier PE band in this
                                    // loop was rejected, because every rejection path continues
                                    // before reaching this line. In that case this PE band is not
                                    // loaded here.
                                    if (result)
                                    {
                                        if (IsLoadChartContainer && study != null)
                                        {
                                            if (study.Study == Constants.StudyType.PE_Band)
                                            {
                                                // A PE band with no lastDateItem entries has never
                                                // been fed. In that case the data is re-read from
                                                // ChartBuffer, and the result of GetScripCode(_graphKey)
                                                // is discarded.
                                                if (study.lastDateItem.Count == 0)
                                                {
                                                    this.GetScripCode(_graphKey);
                                                    containerGDI = this.ChartBuffer.ChartData.GraphDataItems;
                                                }
                                            }
                                        }

                                        // After loading, containerGDI is switched to ChartBuffer's
                                        // bars, so designers later in the loop do not receive the
                                        // list chosen for the PE band.
                                        study.LoadStudy(containerGDI);
                                        study.RefreshIndicator();
                                        study.EnableHandlerForCalculation();
                                        containerGDI = this.ChartBuffer.ChartData.GraphDataItems;
                                    }
                                }
                                // Full reload for this designer. A null ChartBuffer returns result
                                // at once, which leaves later designers unprocessed and skips
                                // ViewPortDisplay.
                                if (!fromLoadChart)
                                {
                                    try
                                    {
                                        if (this.ChartBuffer == null)
                                        {
                                            return result;
                                        }

                                        // PR and AveragePR studies are synced through SyncGraph
                                        // instead of LoadStudy. The empty branches below do
                                        // nothing for those chart types, but they keep them out of
                                        // every later branch, including the final else that calls
                                        // LoadStudy.
                                        if (designer.GraphType == WinFormChartConstant.GraphType.AveragePR || designer.GraphType == WinFormChartConstant.GraphType.PR)
                                        {
                                            this.SyncGraph(study, false);
                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.DeliveryPercentage)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.DeliveryQuantity)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.OI)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.PutCallRatio)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.Volatility)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.IV)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.RenkoChart)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.HeikinAshi)
                                        {

                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.ThreeLevelZZSemafor || designer.GraphType == WinFormChartConstant.GraphType.HLMarker)
                                        {
                                            // Three-level ZZ semafor and HL marker studies load
                                            // only on intervals other than "DAY_1", and
                                            // LoadSupplyDemand then reads their zones. On "DAY_1"
                                            // such a study is left as it is.
                                            if (this.GraphKey.Interval != "DAY_1")
                                            {
                                                study.LoadStudy(containerGDI);
                                                study.RefreshIndicator();
                                                study.EnableHandlerForCalculation();
                                                LoadSupplyDemand(study);
                                            }
                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.DATR && designer.IsLoaded)
                                        {
                                            // A loaded DATR study is synced with the graph key of
                                            // its own designer's model rather than this chart's
                                            // key. The continue skips the Weighted sync.
                                            SyncDATRGraph(designer.GraphContainerModel.GraphKey, (Pelralix.TradeTiger.Indicators.DATR)study);
                                            continue;
                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.PivotStudy && designer.IsLoaded)
                                        {
                                            // pivotInterval starts as "CPR" and is replaced
                                            // according to piv_Levels. For example, "Fibonacci"
                                            // gives "SR_LEVEL", so dicChartPivotData is searched.
                                            // "CPR" itself maps to "DAY_1,DAY,ALL,PL", so only a
                                            // failed cast or an unlisted piv_Levels keeps "CPR"
                                            // and uses PivotLevels.DicPivotValues.
                                            string pivotInterval = "CPR";
                                            Pelralix.TradeTiger.Indicators.PivotStudy pivotStudy = study as Pelralix.TradeTiger.Indicators.PivotStudy;
                                            GraphDataItem pivotItem = new GraphDataItem();

                                            if (pivotStudy != null)
                                            {
                                                if (pivotStudy.piv_Levels == "CPR")
                                                {
                                                    pivotInterval = "DAY_1,DAY,ALL,PL";
                                                }
                                                else if (pivotStudy.piv_Levels == "Fibonacci")
                                                {
                                                    pivotInterval = "SR_LEVEL";
                                                }
                                                else if (pivotStudy.piv_Levels == "CamarillaBasic")
                                                {
                                                    pivotInterval = "SR_LEVEL_02";
                                                }
                                                else if (pivotStudy.piv_Levels == "CamarillaExtreme")
                                                {
                                                    pivotInterval = "SR_LEVEL_03";
                                                }
                                                else if (pivotStudy.piv_Levels == "Camarilla")
                                                {
                                                    pivotInterval = "SR_LEVEL_04";
                                                }
                                            }

                                            GraphKey pivotKey = new GraphKey();
                                            // The CPR lookup key is the exchange followed by the
                                            // scrip code. Pivelevel1 to Pivelevel4 go into High,
                                            // Low, Open and Close of a fresh GraphDataItem, and a
                                            // missing key skips the study.
                                            if (pivotInterval == "CPR")
                                            {
                                                string pivotSymbol = String.Concat(this.GraphKey.Exchange, this.GraphKey.ScripCode);
                                                if (pivotSymbol != null && PivotLevels.DicPivotValues.ContainsKey(pivotSymbol))
                                                {
                                                    pivotItem.High = PivotLevels.DicPivotValues[pivotSymbol].Pivelevel1;
                                                    pivotItem.Low = PivotLevels.DicPivotValues[pivotSymbol].Pivelevel2;
                                                    pivotItem.Open = PivotLevels.DicPivotValues[pivotSymbol].Pivelevel3;
                                                    pivotItem.Close = PivotLevels.DicPivotValues[pivotSymbol].Pivelevel4;
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // Picks the first pivot key with the chart's market
                                                // type and the mapped interval whose symbol part
                                                // after the first '#' equals the chart symbol part
                                                // before its first '#'. For example, a key symbol
                                                // "X#ABC" matches a chart symbol "ABC#Y". A key
                                                // symbol without '#' makes Split('#')[1] throw, and
                                                // the catch below reports it for this designer.
                                                pivotKey = Constants.dicChartPivotData.Keys.FirstOrDefault(pivotDataKey => pivotDataKey.MarketType == GraphKey.MarketType && pivotDataKey.Symbol.Split('#')[1] == GraphKey.Symbol.Split('#')[0] && pivotDataKey.Interval == pivotInterval);
                                                if (pivotKey != null)
                                                {
                                                    pivotItem = Constants.dicChartPivotData[pivotKey];

                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            // Pivot studies are fed one synthetic bar through
                                            // UpdateIndicator, not a list. The continue then skips
                                            // the Weighted sync.
                                            study.UpdateIndicator(pivotItem);
                                            study.RefreshIndicator();
                                            study.EnableHandlerForCalculation();
                                            continue;
                                        }
                                        else if (study.Study == Constants.StudyType.OpenInterest && isStart == false)
                                        {
                                            // Open-interest studies are unloaded and then reloaded
                                            // through LoadOIData. OIDataTimer is enabled only if
                                            // it is not already running.
                                            study.UnloadIndicator();
                                            this.LoadOIData();
                                            if (!OIDataTimer.Enabled)
                                            {
                                                OIDataTimer.Enabled = true;
                                            }
                                        }
                                        else if (study.Study == Constants.StudyType.Trending_OI && isStart == false)
                                        {
                                            // When IsLoadChartContainer is set, the method returns
                                            // true at once. This skips the remaining designers,
                                            // the Weighted sync and ViewPortDisplay, and drops any
                                            // false result set earlier.
                                            if (this.IsLoadChartContainer == true)
                                            {
                                                return true;
                                            }

                                            // Trending OI is loaded only for real-time and replay
                                            // data; every other data type unloads it.
                                            if (GraphKey.DataType == Constants.GraphDataType.RealTime || GraphKey.DataType == Constants.GraphDataType.ReplayData)
                                            {
                                                Pelralix.TradeTiger.Indicators.TrendingOI trendingOI = study as Pelralix.TradeTiger.Indicators.TrendingOI;
                                                string oiScripCode = this.GetScripCode(_graphKey).Trim();
                                                string oiInterval = GraphKey.Interval;

                                                // The interval is mapped before the OI lookup:
                                                // "MIN_5" becomes "DAY_1", "MIN_15" becomes "DAY_2",
                                                // and any other interval passes unchanged. Only the
                                                // first space-separated word of the trimmed scrip
                                                // code is used, so "ABC EQ" becomes "ABC".
                                                if (oiInterval == "MIN_5")
                                                {
                                                    oiInterval = "DAY_1";
                                                }
                                                else if (oiInterval == "MIN_15")
                                                {
                                                    oiInterval = "DAY_2";
                                                }

                                                List<string> oiList = _General.GetTrendingOIList(oiInterval, oiScripCode.Split(' ')[0]);

                                                // With a non-empty OI list, lastDateItem is cleared
                                                // and OIRequestKey is built from the mapped
                                                // interval, the first word of the scrip name, the
                                                // study's daily and average OI data, and AverageOI
                                                // as text. The study is reloaded from LoadOI(true)
                                                // only when OIData is not null.
                                                if (oiList != null && oiList.Count > 0)
                                                {
                                                    study.lastDateItem.Clear();
                                                    string scripName = this.GetGraphScripNameForPEBand().Trim();
                                                    float averageOI = this.AverageOI;
                                                    trendingOI.OIRequestKey = _General.GetTrendingOIKey(oiInterval, scripName.Split(' ')[0], trendingOI.DailyOIData, averageOI.ToString(), trendingOI.AvgOIData);

                                                    if (trendingOI.OIData != null)
                                                    {
                                                        trendingOI.DefineIndicator();
                                                        study.LoadStudy(this.LoadOI(true));
                                                        study.EnableHandlerForCalculation();
                                                    }
                                                }
                                                else
                                                {
                                                    // An empty or null OI list unloads the study and
                                                    // resyncs the trending resistance and support lines.
                                                    study.UnloadIndicator();
                                                    this.SyncTrendingResistanceSupport();
                                                }
                                            }
                                            else
                                            {
                                                study.UnloadIndicator();
                                            }
                                        }
                                        else if (designer.GraphType != WinFormChartConstant.GraphType.HeikinAshi && this.ChartType == WinFormChartConstant.ChartType.HeikinAshi)
                                        {
                                            Pelralix.TradeTiger.Indicators.HeikinAshi heikinAshi = graphInstContainer["CandleStick"].gInstance as Pelralix.TradeTiger.Indicators.HeikinAshi;
                                            if (heikinAshi != null && heikinAshi.lstHeiknGDI.Count > 0)
                                            {
                                                study.LoadStudy(heikinAshi.lstHeiknGDI);
                                                study.RefreshIndicator();
                                                // Ichimoku has its handler enabled only off "DAY_1".
                                                // On "DAY_1", _General.RemoveIndicator(this) is
                                                // called instead and the handler stays off.
                                                if (designer.GraphType == WinFormChartConstant.GraphType.Ichimoku)
                                                {
                                                    Pelralix.TradeTiger.Indicators.Ichimoku ichimoku = study as Pelralix.TradeTiger.Indicators.Ichimoku;
                                                    if (this.GraphKey.Interval != "DAY_1")
                                                    {
                                                        if (ichimoku != null)
                                                        {
                                                            ichimoku.GraphKey = _graphKey;
                                                        }
                                                        study.EnableHandlerForCalculation();
                                                    }
                                                    else if (this.GraphKey.Interval == "DAY_1")
                                                    {
                                                        _General.RemoveIndicator(this);
                                                    }
                                                }
                                                else
                                                {
                                                    study.EnableHandlerForCalculation();
                                                }
                                            }
                                        }
                                        else if (designer.GraphType != WinFormChartConstant.GraphType.RenkoChart && this.GetGraphDesigner("GraphType").Name == "RenkoChart")
                                        {
                                            Pelralix.TradeTiger.Indicators.RenkoChart renkoChart = graphInstContainer["RenkoChart"].gInstance as Pelralix.TradeTiger.Indicators.RenkoChart;
                                            if (renkoChart != null && renkoChart.lstRenkoGDI.Count > 0)
                                            {
                                                if (designer.GraphType == WinFormChartConstant.GraphType.Ichimoku)
                                                {
                                                    Pelralix.TradeTiger.Indicators.Ichimoku ichimoku = study as Pelralix.TradeTiger.Indicators.Ichimoku;
                                                    if (ichimoku != null && this.GraphKey.Interval != "DAY_1")
                                                    {
                                                        ichimoku.GraphKey = _graphKey;
                                                        ichimoku.ChartBaseData = ChartBaseData;
                                                        study.EnableHandlerForCalculation();
                                                    }
                                                    else if (this.GraphKey.Interval == "DAY_1")
                                                    {
                                                        _General.RemoveIndicator(this);
                                                    }
                                                }
                                                else
                                                {
                                                    study.LoadStudy(renkoChart.lstRenkoGDI);
                                                    study.RefreshIndicator();
                                                    study.EnableHandlerForCalculation();
                                                }
                                            }
                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.VWAPTraditional)
                                        {
                                            // VWAPTraditional is kept only for real-time and
                                            // replay data. Other data types unload it and skip the
                                            // Weighted sync.
                                            if (this.GraphKey.DataType != Constants.GraphDataType.RealTime && this.GraphKey.DataType != Constants.GraphDataType.ReplayData)
                                            {
                                                study.UnloadIndicator();
                                                continue;
                                            }

                                            study.LoadStudy(containerGDI);
                                            study.RefreshIndicator();
                                            study.EnableHandlerForCalculation();
                                        }
                                        else if (designer.GraphType == WinFormChartConstant.GraphType.VWAP)
                                        {
                                            // Unlike VWAPTraditional, VWAP loads on every data
                                            // type.
                                            study.LoadStudy(containerGDI);
                                            study.RefreshIndicator();
                                            study.EnableHandlerForCalculation();
                                        }
                                        else
                                        {
                                            // compareKey copies this chart's key through its
                                            // string form and then takes the compare chart's
                                            // market type and symbol. When exchange and scrip code
                                            // still match this chart, the loaded compare chart is
                                            // rebuilt in place.
                                            if (designer.GraphType == WinFormChartConstant.GraphType.CompareChart)
                                            {
                                                Pelralix.TradeTiger.Indicators.CompareChart compareChart = designer.gInstance as Pelralix.TradeTiger.Indicators.CompareChart;
                                                GraphKey compareKey = new GraphKey(GraphKey.ToString());
                                                compareKey.MarketType = compareChart.GraphKey.MarketType;
                                                compareKey.Symbol = compareChart.GraphKey.Symbol;
                                                if (compareKey.Exchange == GraphKey.Exchange && compareKey.ScripCode == GraphKey.ScripCode)
                                                {
                                                    Pelralix.TradeTiger.Indicators.CompareChart loadedChart = compareChart;
                                                    if (loadedChart != null && loadedChart.GraphKey.Symbol == this.GraphKey.ScripCode && loadedChart.GraphKey.MarketType.ToString() == this.GraphKey.Exchange)
                                                    {
                                                        loadedChart.ClearPreviousInterval();
                                                        // ClearPreviousInterval runs first, so only the
                                                        // intervals built from ChartBuffer's current bars
                                                        // remain. LoadInterval and LoadDayInterval both
                                                        // receive hash tables made from those same bars.
                                                        loadedChart.LoadInterval(GraphHelper.GetGraphHashTable(this.ChartBuffer.ChartData.GraphDataItems));
                                                        loadedChart.LoadDayInterval(GraphHelper.GetGraphHashTable(this.ChartBuffer.ChartData.GraphDataItems));
                                                        loadedChart.LoadChart();
                                                        ViewPortDisplay(true);
                                                        this.SyncLineGraphs();
                                                        this.SyncTrendingResistanceSupport();
                                                        this.SyncSuperMATrend();
                                                        this.SyncSuperZoneSupportResistance();
                                                    }
                                                }
                                                else
                                                {
                                                    // A compare key that differs from this chart fetches
                                                    // its own buffer. Only a daily buffer, or one
                                                    // compressed by "DAY", is passed to the
                                                    // LoadChartContainer overload that takes a
                                                    // ChartBuffer.
                                                    ChartBuffer compareBuffer = _Container.GetInstance().GetChartBufferForCompare(this, compareKey);

                                                    if (compareBuffer.IsDaily || compareBuffer.Compress == "DAY")
                                                    {
                                                        this.LoadChartContainer(compareBuffer, false);
                                                    }
                                                }
                                            }
                                            // Every study reaching the default branch, a compare
                                            // chart included, is then loaded from containerGDI and
                                            // refreshed, and its zoom control is set.
                                            study.LoadStudy(containerGDI);
                                            study.RefreshIndicator();

                                            this.SetZoomControl(designer);
                                            if (designer.GraphType == WinFormChartConstant.GraphType.Ichimoku)
                                            {
                                                Pelralix.TradeTiger.Indicators.Ichimoku ichimoku = study as Pelralix.TradeTiger.Indicators.Ichimoku;
                                                if (this.GraphKey.Interval != "DAY_1")
                                                {
                                                    if (ichimoku != null)
                                                    {
                                                        ichimoku.GraphKey = _graphKey;
                                                    }
                                                    study.EnableHandlerForCalculation();
                                                }
                                                else if (this.GraphKey.Interval == "DAY_1")
                                                {
                                                    _General.RemoveIndicator(this);
                                                }
                                            }
                                            else
                                            {
                                                // PE band studies are kept out of
                                                // EnableHandlerForCalculation here; the PE band
                                                // branch above calls it when it loads the study.
                                                if (study.Study != Constants.StudyType.PE_Band)
                                                {
                                                    study.EnableHandlerForCalculation();
                                                }
                                            }
                                        }
                                    }
                                    catch (System.InvalidOperationException e)
                                    {
                                        _General.ReportException(GeneralEvents.Reference, this, String.Concat("While container collection is empty ", e.Message, " ", e.StackTrace));
                                    }
                                    catch (Exception e)
                                    {
                                        _General.ReportException(GeneralEvents.Reference, this, String.Concat("While container is in unknown at ", e.Message, " ", e.StackTrace));
                                    }
                                }
                                else
                                {
                                    // Incremental path for this designer, using the same rule as
                                    // the main study: only the last bar, and only when the study
                                    // has been fed before and reports IsEligibleForRecalculation.
                                    try
                                    {
                                        if (study.lastDateItem != null)
                                        {
                                            if (study.lastDateItem.Count > 0)
                                            {
                                                if (study.IsEligibleForRecalculation)
                                                {
                                                    study.UpdateIndicator(containerGDI.Last());
                                                }
                                            }
                                        }
                                    }
                                    catch (System.InvalidOperationException e)
                                    {
                                        _General.ReportException(GeneralEvents.Reference, this, String.Concat("While container collection is empty ", e.Message, " ", e.StackTrace));
                                    }
                                    catch (Exception e)
                                    {
                                        _General.ReportException(GeneralEvents.Reference, this, String.Concat("While container is in unknown at ", e.Message, " ", e.StackTrace));
                                    }
                                }
                                // Weighted designers are synced after either path, unless a
                                // continue or return skipped this point.
                                if (designer.GraphType == WinFormChartConstant.GraphType.Weighted)
                                {
                                    this.SyncWeightGraph(designer.gInstance);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception that escapes the per-designer catches ends the loop. Examples are a
                // failure in the PE band checks or a missing main-study key. It is reported with a
                // null sender, and ViewPortDisplay below still runs.
                _General.ReportException(GeneralEvents.Reference, null, String.Concat("While container is loading ", e.Message, " ", e.StackTrace));
            }

            // Reached after a normal finish or an outer exception, but not after the early
            // returns.
            ViewPortDisplay(true);
            return result;
        }

        /// <summary>
        /// When the scrip name contains "__", everything from the first '[' onward is dropped, so
        /// "XYZ__1[ABC]" becomes "XYZ__1". A name without "__" is returned unchanged even if it
        /// contains '['. A null name makes Contains throw; the exception is reported and null is
        /// returned.
        /// </summary>
        public string GetGraphScripNameForPEBand()
        {
            string scripName = this.GetGraphScripName();
            try
            {
                if (scripName.Contains("__"))
                {
                    scripName = scripName.Split('[')[0];
                }
            }
            catch (Exception e)
            {
                _General.ReportException(GeneralEvents.Reference, this, String.Concat(e.Message, " ", e.StackTrace));
            }
            return scripName;
        }

        /// <summary>
        /// Acts only for a study named "Supply and Demand" whose "HLMarker" property is true. The
        /// study is cast to HLMarker, and entries whose SupDemData.Id is 0 are left out. A non-bool
        /// property value makes the unboxing cast throw, which is reported.
        /// </summary>
        private void LoadSupplyDemand(Indicators.IStudy study)
        {
            try
            {
                if (study.StudyName == "Supply and Demand")
                {
                    if ((bool)study.Properties["HLMarker"])
                    {
                        List<SupDemDataItem> mList = ((Pelralix.TradeTiger.Indicators.HLMarker)study).supdemDatas.Where(x => x.SupDemData.Id != 0).ToList();

                        // dicSupDem is cleared before the count check, so an empty filtered list
                        // still removes the zones stored earlier and loads none.
                        this.dicSupDem.Clear();
                        if (mList.Count > 0)
                        {
                            this.LoadSuppyAndDemandZonesNew(mList);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _General.ReportException(GeneralEvents.Reference, this, String.Concat("While loading SupplyDemand ", e.ToString()));
            }
        }

        #endregion  Public Member Functions
    }

    #endregion
}
