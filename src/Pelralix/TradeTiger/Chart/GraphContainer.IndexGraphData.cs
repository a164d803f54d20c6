/*
 * Builds merged bar lists that pair the main chart's bars with NIFTY or SENSEX index bars at the
 * same epoch time, and sends indicator study-data requests. Each merge method locks the index
 * chart's plot list, inner-joins a ToList snapshot of the main chart's bars to the index bars by
 * integer epoch, and replaces lstNiftyData or lstSensexData with the result. GetStudyData uses the
 * awo dictionary to record requests already sent, keyed by study type, token and interval, so a
 * combination already in awo is not requested again. Every method logs exceptions instead of
 * rethrowing, so on failure the previous merged list stays in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        private void MergeOrCreateNiftyGraphData()
        {
            try
            {
                // Only the index list is locked; the main chart's list is copied with ToList
                // before the join runs.
                lock (IndexCharts["NIFTY"].ChartData.GraphPlotData)
                {
                    // An index open price equal to zero is treated as missing, and the main
                    // chart's open is used in its place.
                    float fDefaultPrice = 0f;
                    if (IndexCharts["NIFTY"].ChartData.GraphPlotData.Count > 0)
                    {
                        if (MainChart != null)
                        {
                            if (MainChart.ChartData.GraphPlotData.Count > 0)
                            {
                                // GroupJoin followed by SelectMany over each group acts as an
                                // inner join. Main bars with no index bar at the same epoch are
                                // dropped, and a main bar matching two index bars produces two
                                // items. Output order follows the main chart. High is the larger
                                // of the two highs and Low the smaller of the two lows, while
                                // close, volume and instrument fields come from the main bar. For
                                // example, main O=100 H=105 L=98 with index O=0 H=103 L=97 gives
                                // O=100 H=105 L=97. An epoch outside Int32 range makes
                                // Convert.ToInt32 throw, and the error is logged.
                                lstNiftyData = MainChart.ChartData.GraphPlotData.ToList().GroupJoin(IndexCharts["NIFTY"].ChartData.GraphPlotData, x => Convert.ToInt32(x.epochdatetime), t => Convert.ToInt32(t.epochdatetime), (x, bToken) => new { GraphPlotVal = x, BToken = bToken }).SelectMany(t => t.BToken, (t, items) => new GraphDataItem
                                {
                                    epochdatetime = t.GraphPlotVal.epochdatetime,
                                    OpenPrice = items.OpenPrice == fDefaultPrice ? t.GraphPlotVal.OpenPrice : items.OpenPrice,
                                    High = t.GraphPlotVal.High > items.High ? t.GraphPlotVal.High : items.High,
                                    Low = t.GraphPlotVal.Low < items.Low ? t.GraphPlotVal.Low : items.Low,
                                    ClosePrice = t.GraphPlotVal.ClosePrice,
                                    Volume = t.GraphPlotVal.Volume,
                                    DecimalPlaces = t.GraphPlotVal.DecimalPlaces,
                                    PelralixCode = t.GraphPlotVal.PelralixCode,
                                    Exchange = t.GraphPlotVal.Exchange,
                                    Expiry = t.GraphPlotVal.Expiry,
                                    OptionType = t.GraphPlotVal.OptionType,
                                    StrikePrice = t.GraphPlotVal.StrikePrice,
                                    Underlying = t.GraphPlotVal.Underlying
                                }).ToList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Log(GeneralEvents.Reference, this, "Error in GraphContainer :: MergeOrCreateNiftyGraphData function: " + ex.ToString());
            }
        }

        private void MergeOrCreateSensexGraphData()
        {
            try
            {
                // Same join and field rules as the NIFTY merge, applied to the SENSEX chart and
                // stored in lstSensexData.
                lock (IndexCharts["SENSEX"].ChartData.GraphPlotData)
                {
                    float fDefaultPrice = 0f;
                    if (IndexCharts["SENSEX"].ChartData.GraphPlotData.Count > 0)
                    {
                        if (MainChart != null)
                        {
                            if (MainChart.ChartData.GraphPlotData.Count > 0)
                            {

                                lstSensexData = MainChart.ChartData.GraphPlotData.ToList().GroupJoin(IndexCharts["SENSEX"].ChartData.GraphPlotData, x => Convert.ToInt32(x.epochdatetime), t => Convert.ToInt32(t.epochdatetime), (x, bToken) => new { GraphPlotVal = x, BToken = bToken }).SelectMany(t => t.BToken, (t, items) => new GraphDataItem
                                {
                                    epochdatetime = t.GraphPlotVal.epochdatetime,
                                    OpenPrice = items.OpenPrice == fDefaultPrice ? t.GraphPlotVal.OpenPrice : items.OpenPrice,
                                    High = t.GraphPlotVal.High > items.High ? t.GraphPlotVal.High : items.High,
                                    Low = t.GraphPlotVal.Low < items.Low ? t.GraphPlotVal.Low : items.Low,
                                    ClosePrice = t.GraphPlotVal.ClosePrice,
                                    Volume = t.GraphPlotVal.Volume,
                                    DecimalPlaces = t.GraphPlotVal.DecimalPlaces,
                                    PelralixCode = t.GraphPlotVal.PelralixCode,
                                    Exchange = t.GraphPlotVal.Exchange,
                                    Expiry = t.GraphPlotVal.Expiry,
                                    OptionType = t.GraphPlotVal.OptionType,
                                    StrikePrice = t.GraphPlotVal.StrikePrice,
                                    Underlying = t.GraphPlotVal.Underlying
                                }).ToList();

                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Log(GeneralEvents.Reference, this, "Error in GraphContainer :: MergeOrCreateSensexGraphData function: " + ex.ToString());
            }
        }

        private void GetStudyData(Dictionary<string, string> StudyData, Constants.StudyType studyType, string sPeriodicity, string sPeriod, string sCalculationPeriod)
        {
            try
            {
                // The key concatenates study type, token and interval with no separator.
                if (!awo.ContainsKey(studyType.ToString() + Chart.Token + Chart.ChartInterval))
                {
                    // When there is no study data yet, the key is recorded first and then a full
                    // request is sent from "0" up to the exchange start time.
                    if (StudyData == null || StudyData.Count == 0)
                    {
                        awo.Add(studyType.ToString() + Chart.Token + Chart.ChartInterval, studyType.ToString());
                        IndicatorData.StudyDataRequest(studyType, Chart.Token, Chart.ChartInterval, "0", Constants.ExchangeTime["ExchangeStarttimeKey"], sPeriodicity, Format.ConvertToInt(sPeriod, "0"), sCalculationPeriod);
                        // Mutual-fund studies also trigger a fetch of historical mutual data.
                        if (studyType == Constants.StudyType.MUTUALF)
                        {
                            IndicatorData.GetMutualHistoricalData(Constants.GraphDataType.Historical);
                        }
                    }
                    else if (StudyData != null && StudyData.Count > 0)
                    {
                        int LastEpochTime, Miliseconds;
                        // Takes the last key in enumeration order and parses the part after its
                        // first '-' as a time. A key without '-' throws, and the error is logged.
                        TimeSpan tsTime = TimeSpan.Parse(StudyData.Keys.ToList()[StudyData.Count - 1].Split('-')[1]);
                        tsTime = tsTime.Subtract(TimeSpan.FromSeconds(1));
                        // One second is subtracted, and the time is read back as an hhmmss
                        // integer. For example, 09:15:30 becomes 09:15:29, which gives 91529. The
                        // hh specifier formats only the hours component, so whole days are left
                        // out.
                        LastEpochTime = Format.ConvertToInt(tsTime.ToString("hhmmss"));
                        // The token is read as a number of seconds and formatted as hhmmss in the
                        // same way, so the two values can be compared.
                        tsTime = TimeSpan.FromSeconds(Convert.ToDouble(Chart.Token));
                        Miliseconds = Format.ConvertToInt(tsTime.ToString("hhmmss"));
                        // A request is sent only when the last time is earlier than both the
                        // exchange start time and the token-derived value. If it is not, nothing
                        // is added to awo, so a later call can check again.
                        if (LastEpochTime < Format.ConvertToInt(Constants.ExchangeTime["ExchangeStarttimeKey"]) && LastEpochTime < Miliseconds)
                        {
                            awo.Add(studyType.ToString() + Chart.Token + Chart.ChartInterval, studyType.ToString());
                            // This incremental request starts from the adjusted last time instead
                            // of "0".
                            IndicatorData.StudyDataRequest(studyType, Chart.Token, Chart.ChartInterval, LastEpochTime.ToString(), Constants.ExchangeTime["ExchangeStarttimeKey"], sPeriodicity, Format.ConvertToInt(sPeriod, "0"), sCalculationPeriod);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Log(GeneralEvents.Reference, this, "Error in GraphContainer :: GetStudyData function: " + ex.ToString());
            }
        }
    }
}
