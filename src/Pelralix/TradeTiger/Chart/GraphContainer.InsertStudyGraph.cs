/*
 * Adds a technical study to the chart as a new GraphDesigner and returns the key it is stored
 * under, or an empty string when nothing was added. InsertSubGraph loads the study's input data,
 * runs its calculation, builds a key from a counter shared by all containers, picks a grid row and
 * maps the study type to a sub-graph type. It then creates the designer, registers it in
 * graphInstContainer, applies colors, saves study info, refreshes the layout and writes a
 * user-activity record. PE band studies on intraday charts first fetch end-of-day data through
 * GetDailyDataForPEBand, which asks the Kernel for data under a copied key whose generation
 * interval is EOD.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Data;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {

        /// <summary>
        /// Changed only through Interlocked.Increment in the shown code; it starts at zero, so the
        /// first key any container builds ends in 1.
        /// </summary>
        private static int currentID;


        private GraphKey activeGraphKey;
        /// <summary>
        /// Pen applied as the up-side bar color of a TrendingOI designer in the first of the two
        /// TrendingOI color blocks below.
        /// </summary>
        internal Pen studypen;

        /// <summary>
        /// A Location above -1 places the study on that row instead of stacking it below the
        /// visible studies. An empty return means the study is null, the PE band date check failed,
        /// no daily data came back, or an exception was caught, and the caller cannot tell these
        /// cases apart.
        /// </summary>
        public string InsertSubGraph(IStudy study, Pen UpColor, Pen DownColor, Pen StudyColor, bool isOwnScalling, int Location = -1, string parentName = "", Pen ObUpColor = null,Pen osDownColor=null)
        {
            try
            {
                // A null study leaves before any data, counter or container is touched.
                if (study == null)
                    return string.Empty;
                
                // PE band studies take daily data rather than ChartBaseData. On a chart that is
                // not intraday this branch adds no data before Calculate runs.
                if (study.Study == Constants.StudyType.PEBand)
                {
                    if (this.GraphKey.DataType == Constants.GraphDataType.Intraday)
                    {
                        // Marks the PE band as the study being added; GetDailyDataForPEBand sets
                        // the same value again and clears it when its Kernel calls finish.
                        currentlyAddingStudy = study.Study.ToString();
                        ChartBuffer mainGraphDataItem = this.GetDailyDataForPEBand();
                        // The cutoff is two days before today, matching the message that asks for
                        // an intraday date two days prior.
                        var currentDate = DateTime.Today.AddDays(-2);
                        var tempDate = (currentDate.ToString("yyyyMMdd")).Contains("20170109") ? "20170107" : currentDate.ToString("yyyyMMdd");
                        if (mainGraphDataItem != null)
                        {
                            if (mainGraphDataItem.GraphData.LstDailyForPE.Count > 0)
                            {
                                // Both values are yyyyMMdd text, with the year first and the day
                                // last, so as Int64 numbers they compare in date order. Only the
                                // first daily record is checked; if it is later than the cutoff
                                // the study is refused.
                                if (Convert.ToInt64(mainGraphDataItem.GraphData.LstDailyForPE[0].Date) > Convert.ToInt64(tempDate))
                                {
                                    var showMsg = CustomMessageBox.CustomMessageBox.Show("This If for EOD Dates So Please Select Intraday Date 2 day(s) Prior..", CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    // Returns before Calculate and before a key is drawn from the
                                    // counter, so nothing is added.
                                    return String.Empty;
                                }
                            }
                            // An empty daily list skips the date check and is still handed to the
                            // study.
                            study.AddData(mainGraphDataItem.GraphData.LstDailyForPE);
                        }
                        else
                            return String.Empty;
                    }

                }
                else
                {
                    // Every study other than the PE band is fed the chart's base data.
                    study.AddData(ChartBaseData);
                }



                // Runs after AddData so the study computes from the data just loaded.
                study.Calculate();

                // The key is the study key followed by a counter shared by every GraphContainer.
                // Interlocked keeps each number unique, so two copies of the same study get
                // different keys, such as name+7 and name+8.
                StringBuilder keyStr = new StringBuilder().Append(study.StudyKey).Append(Interlocked.Increment(ref currentID).ToString());

                 // Row 0 is the price chart, so studies start at row 1. Each visible self-calling
                 // designer pushes the new one down by its Proportion. For example, visible
                 // designers with 1 and 2 sub-graphs place the new study at row 4.
                 int  gridRow = 1;
                // Location 0 is accepted and puts the study on row 0 together with the price
                // chart.
                if(Location>-1){
                    gridRow = Location;
                }
                else{
                    // Only a sum is built, so the order of the designers does not matter; hidden
                    // designers and those that are not self graphs add nothing.
                    foreach(GraphDesigner gd in graphInstContainer.Values)
                    {
                        if(gd.IsSelfGraph)
                        {
                            if(gd.IsVisible)
                            {
                                gridRow+=(gd.IsVisible ? gd.Proportion : 0);
                            }

                        }
                    }
                }



                // ADX is the fallback: a study type not listed in the switch, and an Average whose
                // key matches none of its branches, is drawn as ADX.
                WinFormChartConstant.GraphType subGraphType=WinFormChartConstant.GraphType.ADX;
               // Row span for automatic placement; it stays 1 because nothing below changes it.
               int parentSubGraphTotal=1;
                switch (study.Study)
                {
                    case Constants.StudyType.SRLinesCalculation:
                        subGraphType = WinFormChartConstant.GraphType.OISupportResistance;
                        break;


                    case Constants.StudyType.TrendingOICalculation:
                        subGraphType = WinFormChartConstant.GraphType.TrendingOI;
                        break;



                    case Constants.StudyType.PEBand:
                        subGraphType = WinFormChartConstant.GraphType.PEBand;
                        break;

                    case Constants.StudyType.ExhaustionCandleCalculation:
                        subGraphType = WinFormChartConstant.GraphType.ExhaustionCandle;
                        break;


                    case Constants.StudyType.Average:
                        // Average studies are told apart by their key text. The StartsWith test
                        // runs first, then the Contains tests in order, and the first match wins.
                        if (study.StudyKey.StartsWith("Pelralix.TradeTiger.Indicators.Average"))
                        {
                            subGraphType = WinFormChartConstant.GraphType.Average;
                        }
                        else if (study.StudyKey.Contains("Pelralix.TradeTiger.Indicators.DeliveryPercentage"))
                        {
                            subGraphType = WinFormChartConstant.GraphType.DeliveryPercentage;
                            // The counter key is cleared and replaced by fixed text, so every copy
                            // of this study gets the same key. The prefix checks near the end of
                            // the method see this fixed text, not the counted key.
                            keyStr.Clear().Append("Pelralix.TradeTiger.Indicators.DeliveryPercentage");

                        }
                        else if (study.StudyKey.Contains("Pelralix.TradeTiger.Indicators.DeliveryQuantity"))
                        {
                            subGraphType = WinFormChartConstant.GraphType.DeliveryQuantity;
                            keyStr.Clear().Append("Pelralix.TradeTiger.Indicators.DeliveryQuantity");
                        }
                        else if (study.StudyKey.Contains("Pelralix.TradeTiger.Indicators.OpenInterest"))
                        {
                            subGraphType = WinFormChartConstant.GraphType.OI;
                            keyStr.Clear().Append("Pelralix.TradeTiger.Indicators.OpenInterest");
                        }
                        else if (study.StudyKey.Contains("Pelralix.TradeTiger.Indicators.PutCallRatio"))
                        {
                            subGraphType = WinFormChartConstant.GraphType.PutCallRatio;
                            keyStr.Clear().Append("Pelralix.TradeTiger.Indicators.PutCallRatio");
                        }
                        else if (study.StudyKey.Contains("Pelralix.TradeTiger.Indicators.Volatility"))
                        {
                            subGraphType = WinFormChartConstant.GraphType.Volatility;
                            keyStr.Clear().Append("Pelralix.TradeTiger.Indicators.Volatility");
                        }
                        else if (study.StudyKey.Contains("Pelralix.TradeTiger.Indicators.ImpliedVolatility"))
                        {
                            // This branch keeps the counted key, which still starts with the
                            // ImpliedVolatility prefix, so the check near the end hides the new
                            // designer.
                            subGraphType = WinFormChartConstant.GraphType.IV;
                        }
                        else if (study.StudyKey.Contains(Constants.AverageType.Weighted.ToString()))
                        {
                            // Tested last, so a key that also matches one of the indicator names
                            // above takes that branch instead.
                            subGraphType = WinFormChartConstant.GraphType.Weighted;
                            keyStr.Clear().Append(Constants.AverageType.Weighted.ToString());
                        }
                        break;

                    case Constants.StudyType.DoubleAverage:
                        subGraphType = WinFormChartConstant.GraphType.DoubleAverage;
                        break;

                    case Constants.StudyType.Bollingar:
                        subGraphType = WinFormChartConstant.GraphType.Bollingar;
                        break;

                    case Constants.StudyType.Comparision:
                        subGraphType = WinFormChartConstant.GraphType.CompareChart;
                        break;

                    case Constants.StudyType.KST:
                        subGraphType = WinFormChartConstant.GraphType.KST;
                        break;

                    case Constants.StudyType.MACD:
                        subGraphType = WinFormChartConstant.GraphType.MACD;
                        break;

                    case Constants.StudyType.MACDHistogram:
                        subGraphType = WinFormChartConstant.GraphType.MACDHistogram;
                        break;

                    case Constants.StudyType.ROC:
                        subGraphType = WinFormChartConstant.GraphType.ROC;
                        break;

                    case Constants.StudyType.RSI:
                        subGraphType = WinFormChartConstant.GraphType.RSI;
                        break;

                    case Constants.StudyType.Stochastic:
                        subGraphType = WinFormChartConstant.GraphType.Stochastic;
                        break;

                    case Constants.StudyType.ADX:
                        subGraphType = WinFormChartConstant.GraphType.ADX;
                        break;

                    case Constants.StudyType.ADV:
                        subGraphType = WinFormChartConstant.GraphType.ADV;
                        break;

                    case Constants.StudyType.ATR:
                        subGraphType = WinFormChartConstant.GraphType.ATR;
                        break;

                    case Constants.StudyType.SuperTrend:
                        subGraphType = WinFormChartConstant.GraphType.SuperTrend;
                        break;


                    case Constants.StudyType.CCI:
                        subGraphType = WinFormChartConstant.GraphType.CCI;
                        break;

                    case Constants.StudyType.EOM:
                        subGraphType = WinFormChartConstant.GraphType.EOM;
                        break;

                    case Constants.StudyType.MFI:
                        subGraphType = WinFormChartConstant.GraphType.MFI;
                        break;

                    case Constants.StudyType.OBV:
                        subGraphType = WinFormChartConstant.GraphType.OBV;
                        break;

                    case Constants.StudyType.ParabolicSar:
                        subGraphType = WinFormChartConstant.GraphType.ParabolicSar;
                        break;
                    case Constants.StudyType.XLTIVAnalysis:
                        subGraphType = WinFormChartConstant.GraphType.XLTIVAnalysis;
                        break;
                    case Constants.StudyType.ThreeLevelZZSemafor:
                        subGraphType = WinFormChartConstant.GraphType.ThreeLevelZZSemafor;
                        break;
                    case Constants.StudyType.BBMACD:
                        subGraphType = WinFormChartConstant.GraphType.BBMACD;
                        break;

                    case Constants.StudyType.CMO:
                        subGraphType = WinFormChartConstant.GraphType.CMO;
                        break;
                    case Constants.StudyType.AGO:
                        subGraphType = WinFormChartConstant.GraphType.AGO;
                        break;
                    case Constants.StudyType.HLMarker:
                        subGraphType = WinFormChartConstant.GraphType.HLMarker;
                        break;

                    case Constants.StudyType.PVT:
                        subGraphType = WinFormChartConstant.GraphType.PVT;
                        break;
                    case Constants.StudyType.HeikinAshi:
                        subGraphType = WinFormChartConstant.GraphType.HeikinAshi;
                        // Heikin Ashi is drawn on row 0 with the price chart, replacing both the
                        // given Location and the stacked row.
                        gridRow = 0;
                        isOwnScalling = true;
                        break;
                    case Constants.StudyType.BoringCandle:
                        subGraphType = WinFormChartConstant.GraphType.BoringCandle;
                        break;
                    case Constants.StudyType.Trix:
                        subGraphType = WinFormChartConstant.GraphType.Trix;
                        break;
                    case Constants.StudyType.MovingAverageHighLow:
                        subGraphType = WinFormChartConstant.GraphType.MovingAverageHighLow;
                        break;
                    case Constants.StudyType.ElderRayBull:
                        subGraphType = WinFormChartConstant.GraphType.ElderRayBull;
                        break;
                    case Constants.StudyType.ElderRayBear:
                        subGraphType = WinFormChartConstant.GraphType.ElderRayBear;
                        break;

                    case Constants.StudyType.Vortex:
                        subGraphType = WinFormChartConstant.GraphType.Vortex;
                        break;

                    case Constants.StudyType.WilliamR:
                        subGraphType = WinFormChartConstant.GraphType.WilliamR;
                        break;

                    case Constants.StudyType.UltimateOscillator:
                        subGraphType = WinFormChartConstant.GraphType.UltimateOscillator;
                        break;

                    case Constants.StudyType.StochRSI:
                        subGraphType = WinFormChartConstant.GraphType.StochRSI;
                        break;

                    case Constants.StudyType.DonchianChannel:
                        subGraphType = WinFormChartConstant.GraphType.DonchianChannel;
                        break;

                    case Constants.StudyType.VWAP:
                        subGraphType = WinFormChartConstant.GraphType.VWAP;
                        break;
                    case Constants.StudyType.VWAPTraditional:
                        subGraphType = WinFormChartConstant.GraphType.VWAPTraditional;
                        break;
                    case Constants.StudyType.RohitMomentum:
                        subGraphType = WinFormChartConstant.GraphType.RohitMomentum;
                        break;
                    case Constants.StudyType.RohitLongMomentum:
                        subGraphType = WinFormChartConstant.GraphType.RohitLongMomentum;
                        break;


                    case Constants.StudyType.RohitShortMomentum:
                        subGraphType = WinFormChartConstant.GraphType.RohitShortMomentum;
                        break;

                    case Constants.StudyType.TrendIndicator:
                        subGraphType = WinFormChartConstant.GraphType.TrendIndicator;
                        break;
                }
                // The scaling flag passed in, or set by the switch, is replaced here by the value
                // frmStudy returns for the chosen sub-graph type. This is the value the designer
                // and the activity log receive.
                isOwnScalling = frmStudy.GetScalling(subGraphType);
                GraphDesigner newGraphDesigner = null;
                
                // With an explicit Location the designer spans one row and gets false in its
                // second argument; automatic placement passes true and parentSubGraphTotal.
                if (Location > -1)
                {
                    newGraphDesigner = new GraphDesigner(this, false, isOwnScalling, subGraphType, keyStr.ToString(),
                                                        graphData, gridRow, 1, parentName, study.StudyKey, study, UpColor, DownColor, true, null);
                }
                else
                {
                    newGraphDesigner = new GraphDesigner(this, true, isOwnScalling, subGraphType, keyStr.ToString(),
                                                        graphData, gridRow, parentSubGraphTotal, parentName, study.StudyKey, study, UpColor, DownColor, true, null);
                }
                // avgMode is the study key with the prefix removed. Both checks can apply, and
                // if they do, the second one wins.
                if (study.StudyKey.StartsWith(Constants.AverageMode.DTE.ToString()))
                {
                    newGraphDesigner.avgMode = study.StudyKey.Replace(Constants.AverageMode.DTE.ToString(), "");
                }

                if (study.StudyKey.StartsWith("Pelralix.TradeTiger.Indicators.Average"))
                {
                    newGraphDesigner.avgMode = study.StudyKey.Replace("Pelralix.TradeTiger.Indicators.Average", "");
                }

                // Registered under the final key, so this designer counts toward the stacked row
                // of the next insert when it is a visible self graph.
                graphInstContainer.Add(keyStr.ToString(), newGraphDesigner);

                // Keys starting with the V average type also get a horizontal line on the study's
                // row in DownColor, and a feed subscription for the chart's exchange and scrip.
                if (keyStr.ToString().StartsWith(Constants.AverageType.V.ToString()))
                {
                    AddHorizanalLine(gridRow, keyStr.ToString(), DownColor);
                    SubscribeFeed(true, this.GraphKey.Exchange, this.GraphKey.ScripCode);
                }

                // Tests the designer's own GraphType; the up-side color comes from the studypen
                // field and the down-side color from ObUpColor.
                if (newGraphDesigner.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                {
                    newGraphDesigner.SetBarUpColor(UpColor);
                    newGraphDesigner.SetBarDownColor(DownColor);
                    newGraphDesigner.SetBarUpSideColor(studypen);
                    newGraphDesigner.SetBarDownSideColor(ObUpColor);
                }
                // Every new designer gets StudyColor as its main color, including the
                // TrendIndicator and TrendingOI ones colored further below.
                newGraphDesigner.SetMainGraphColor(StudyColor);
                // Sets the five trend colors; ObUpColor and osDownColor are null when the caller
                // leaves them out.
                if (subGraphType == WinFormChartConstant.GraphType.TrendIndicator)
                {
                    newGraphDesigner.UpTrendColor = UpColor;
                    newGraphDesigner.DownTrendColor = DownColor;
                    newGraphDesigner.SideWayTrendColor = StudyColor;
                    newGraphDesigner.OverBoughtUpTrendColor = ObUpColor;
                    newGraphDesigner.OverSoldDownTrendColor = osDownColor;
                }

                // Matches the same graph type as the block above and runs after it, passing
                // StudyColor instead of studypen for the up-side bar color.
                if (subGraphType == WinFormChartConstant.GraphType.TrendingOI)
                {
                    newGraphDesigner.SetBarUpColor(UpColor);
                    newGraphDesigner.SetBarDownColor(DownColor);
                    newGraphDesigner.SetBarUpSideColor(StudyColor);
                    newGraphDesigner.SetBarDownSideColor(ObUpColor);
                }

                // Runs after the designer is registered and colored, and before the layout is
                // refreshed.
                ofrmStudy.saveStudyInfo();
                this.Select();
                this.Update();
                // The chart is configured for its exchange before UpdateLayout recomputes rows,
                // then the control is repainted and laid out again.
                this.config(this.GraphKey.Exchange);
                UpdateLayout();
                this.Refresh();
                this.Invalidate();
                this.PerformLayout();
                // An implied volatility study is added hidden, and the study layout is recomputed
                // once it is hidden.
                if (keyStr.ToString().StartsWith("Pelralix.TradeTiger.Indicators.ImpliedVolatility"))
                {
                    newGraphDesigner.IsVisible = false;
                    UpdateStudyLayout();
                }
                // BeginInvoke queues this repaint on the control's UI thread, so it runs after the
                // current call finishes and the layout work above is done.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    newGraphDesigner.Refresh();
                    this.Refresh();
                }));
                // The activity record carries the final key, the scaling flag from frmStudy and
                // the designer's visibility, which is false for an implied volatility study.
                UATStudyData studyEntryObj = new UATStudyData(10818);
                studyEntryObj.Exchange = this.GraphKey.Exchange;
                studyEntryObj.ScripName = this.GetScripCode(this.GraphKey);
                studyEntryObj.StudyType = keyStr.ToString();
                studyEntryObj.IsOwnScaling = isOwnScalling;
                studyEntryObj.IsSelfGraph = newGraphDesigner.IsSelfGraph;
                studyEntryObj.isVisible = newGraphDesigner.IsVisible;
                // The study parameter is logged only when the designer's Param is an IStudy;
                // otherwise null is logged.
                studyEntryObj.Parameter = newGraphDesigner.Param is IStudy ? ((IStudy)newGraphDesigner.Param).Parameter : null;
                Kernel.InsertUATStudLog(studyEntryObj);
                // This key is what graphInstContainer uses for the designer, so callers need it to
                // find the study later.
                return keyStr.ToString();
            }
            catch (Exception ex)
            {
                // Any exception is logged with its message and source and turned into the same
                // empty result as the early exits.
                Kernel.WriteLogInfo(GeneralEvents.Reference, this, "InsertStudy-ErrorMessage" + ex.Message + "EE" + ex.Source);
                return String.Empty;
            }
        }
        /// <summary>
        /// Fetches daily data for the PE band study through a GraphKey that copies the chart's
        /// scrip, exchange, data type, start date and scrip name, sets expiry, option and strike
        /// price to zero, and sets the generation interval to EOD. It returns the Kernel's
        /// ChartBuffer, or null when the call throws; InsertSubGraph treats null as having no data
        /// and adds nothing.
        /// </summary>
        public ChartBuffer GetDailyDataForPEBand()
        {
            ChartBuffer chrtBuffer = null;
            try
            {
                GraphKey peBandGraphKey = new GraphKey();
                peBandGraphKey.ScripCode  = this.GraphKey.ScripCode;
                peBandGraphKey.DataType = this.GraphKey.DataType;
                peBandGraphKey.Expiry = 0;
                peBandGraphKey.Exchange = this.GraphKey.Exchange;
                // Only the generation interval is forced to EOD; DataType is copied from the chart
                // unchanged.
                peBandGraphKey.GenerationInterval = Constants.GraphDataType.EOD.ToString();
                peBandGraphKey.StartDate = this.GraphKey.StartDate;
                peBandGraphKey.Option = 0;
                peBandGraphKey.ScripName = this.GraphKey.ScripName;
                peBandGraphKey.StrikePrice = 0;
                // The field is set to PE band while the two Kernel calls run and cleared after
                // them; if either call throws, the clear is skipped and the field keeps the PE
                // band value.
                this.currentlyAddingStudy = Constants.StudyType.PEBand.ToString();
                 chrtBuffer = Kernel.instance.GetGraphData(this, peBandGraphKey);
                // Called after the data has been read, with false and null as its last two
                // arguments.
                Kernel.instance.UpdateGraphData(this, peBandGraphKey, false, null);
                this.currentlyAddingStudy = string.Empty;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and chrtBuffer stays null.
                Kernel.WriteLogInfo(GeneralEvents.Reference, this, "GetDailyDataForPEBand-ErrorMessage" + ex.Message + "EE" + ex.Source);
            }
            return chrtBuffer;
        }

 
    }
}
