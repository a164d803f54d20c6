/*
 * Computes a Donchian channel from each bar's high and low prices and keeps three result series:
 * the highest high and lowest low over the last Period bars, and their midpoint. Bars come in
 * through AddData and UpdateData; CalculateSingleData pushes each bar into two rolling windows
 * and, once the windows hold Period values, appends one point per series to resultData and
 * dicResultData under the current 1-based bar index. The private Calculate(GraphDataItem)
 * overwrites the newest window entry and rewrites the newest points in resultData, while
 * Calculate() clears everything and replays all bars. After each pass, lastResultData is replaced
 * with a fresh copy of the result dictionary, which shares the same series lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Indicators
{
    #region class DonchianChannel
    [Serializable]
    public class DonchianChannel : IStudy
    {
        #region Properties

        #region Public
        #region Study Parameters
        /// <summary>
        /// Window length in bars. A result point appears only once this many bars have been seen.
        /// </summary>
        private int period;
        [Category("Parameters")]
        [Description("Period")]
        [DisplayName("Period")]
        public int Period
        {
            get
            {
                return period;
            }
            set
            {
                // The value is also written into Parameter under the period key, so
                // ValidateParamter reads back what was set here.
                period = value; Parameter.SetValue(Resource.General.STRING_PERIOD, value);
                             
            }
        }

        #endregion
        #region Line Related

        #region Center Line
        /// <summary>
        /// These three names are the keys of resultData and dicResultData, and the center-line name
        /// is also used as StudyKey, so the series looked up by MinValue and MaxValue is the
        /// midpoint line.
        /// </summary>
        private string centerline = Resource.DonchianChannel.STRING_CENTERLINE;

        public StudyLine CenterlineProp;
        public string Centerline
        {
            get
            {
                return centerline;
            }
        }
        #endregion

        #region Upper Line

        private string upperline = Resource.DonchianChannel.STRING_UPPERLINE;
        public StudyLine UpperlineProp;
        public string Upperline
        {
            get
            {
                return upperline;
            }
        }
        #endregion

        #region Lower Line
        public StudyLine LowerlineProp;

        private string lowerline = Resource.DonchianChannel.STRING_LOWERLINE;
        public string Lowerline
        {
            get
            {
                return lowerline;
            }
        }
        #endregion

        public StudyLine Shadding;

        #endregion

        #region IStudy Members

        #region
        [Browsable(false)]
        public string StudyKey { get; private set; }
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return Resource.DonchianChannel.STRING_DISPLAY_NAME;
            }
        }
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // The display name is the study name, the current period and the closing-bracket
                // resource, for example the name followed by "20" when Period is 20.
                return Resource.DonchianChannel.STRING_STUDY_NAME + Convert.ToString(period) + Resource.General.STRING_CLOSEBRACKET;
            }
        }
        [Browsable(false)]
        public Parameters Parameter { get; set; }
        [Browsable(false)]
        public StudyType Study { get; set; }
        [Browsable(false)]
        public DisplayType DisplayType
        {
            get
            {
                return DisplayType.OnChart;
            }
        }

        private string input;
        [Category("Parameters")]
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
            }
        }
        [Browsable(false)]
        public string ProcessKey { get; set; }
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// The result stores are not serialized. ResultData and LastResultData return an empty
        /// dictionary while their backing field is null.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResultDataVar;
        [Browsable(false)]
        public bool HasResultData { private set; get; }
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Uses only the center-line series. Enumerable.Min over an empty float sequence
                // throws, so this needs at least one computed point. MaxValue below works the same
                // way.
                return ResultData[StudyKey].Min(f => f.Result);
            }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return ResultData[StudyKey].Max(f => f.Result);
            }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return lstGraphData;
            }
        }
        [Browsable(false)]
        public Dictionary<String, List<ResultData>> ResultData
        {
            get
            {
                // Returns a new dictionary holding the same list instances. Callers cannot add or
                // remove keys in the study's store, but clearing or editing a returned list
                // changes the study's data.
                Dictionary<string, List<ResultData>> val = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                {
                    val = new Dictionary<string, List<ResultData>>(resultData);
                }
                return val;
            }
        }
        [Browsable(false)]
        public Dictionary<String, List<ResultData>> LastResultData
        {
            get
            {
                var val = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                {
                    val = new Dictionary<string, List<ResultData>>(lastResultData);

                }
                return val;
            }
        }
        /// <summary>
        /// A per-series map from bar index to result. Assigning by index means a recomputed bar
        /// replaces its entry rather than adding a duplicate.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            set
            {
                dicResultDataVar = value;
            }
            get
            {
                return dicResultDataVar;
            }
        }
        #endregion

        #region Private

        private decimal maxVal;
        private decimal minVal;
        private decimal donCVal;
        /// <summary>
        /// The 1-based number of the next bar to be processed. After n bars have been calculated it
        /// equals n + 1, so index - 1 is the newest bar.
        /// </summary>
        int index = 1;
        /// <summary>
        /// Rolling windows of bar highs and lows, trimmed to at most Period entries by
        /// CalculateSingleData.
        /// </summary>
        List<Decimal> lstHigh = new List<Decimal>();
        List<Decimal> lstLow = new List<Decimal>();
        private List<GraphDataItem> lstGraphData = new List<GraphDataItem>();
        #endregion

        #region IStudy Header
        /// <summary>
        /// Pulls the period out of Parameter through the Period setter. If reading or casting the
        /// value throws, the error is logged and false is returned.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                Period = (int)(Parameter.GetValue(Resource.General.STRING_PERIOD));
                return true;
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_VALIFATLERROR_EXCEPTION + err.ToString());
                return false;
            }
        }
        public void AddData(GraphDataItem data)
        {
            try
            {
                // Data returns lstGraphData itself, so this locks the bar list that the other data
                // methods also lock.
                lock (Data)
                {
                    lstGraphData.Add(data);
                    // Each appended bar is calculated right away and the bar counter advances,
                    // keeping index one past the bars processed.
                    CalculateSingleData(data); index++;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_ADDDATA_EXCEPTION + err.ToString());
            }
        }
        public void AddData(List<GraphDataItem> data)
        {
            try
            {
                lock (Data)
                {
                    // Clearing and refilling keeps the same list instance, so locks taken on Data
                    // stay on one object. No results are computed here; Calculate() must run to
                    // rebuild them from the new bars.
                    lstGraphData.Clear();
                    lstGraphData.AddRange(data);
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_ADDDATA_EXCEPTION + err.ToString());
            }
        }


        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (Data)
                {
                    // With no bars, nothing is replaced. Otherwise the newest bar is swapped for
                    // the revised one and only its window and result points are recomputed.
                    if (lstGraphData.Count > 0)
                    {
                        lstGraphData[lstGraphData.Count - 1] = data;
                        Calculate(data);
                        HasResultData = true;
                    }
                }

                // Stores a new dictionary copy that refers to the current series lists.
                lock (resultData)
                    lastResultData = ResultData;
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_UPDATEDATA_EXCEPTION + err.ToString());
            }
        }
        /// <summary>
        /// Recalculate the study for the entire data
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (Data)
                {
                    // ClearResultData also resets index and the windows, so the replay below
                    // renumbers bars from 1 exactly as if they had arrived one by one.
                    ClearResultData();
                    index = 1;
                    Data.ForEach(f => { CalculateSingleData(f); index++; });
                    HasResultData = true;
                }

                lock (resultData)
                    lastResultData = ResultData;
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_CALCULATE_EXCEPTION + err.ToString());
            }
        }

        /// <summary>
        /// Calculate the study for the last data or for the entire data
        /// </summary>
        /// <param name="lastData">Calculate for last data</param>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData == true)
                {

                    lock (Data)
                    {
                        var data = Data.Last();
                        // If every bar in Data has already been processed, the last bar is a
                        // revision of the current one. For example, after 5 bars index is 6, and
                        // with Data.Count 5 the check 5 >= 5 selects an update. Once a sixth bar
                        // is in Data, Count 6 selects a new calculation. Data.Last() throws on an
                        // empty list, which is caught and logged below.
                        if (index - 1 >= Data.Count)
                            Calculate(data);
                        else
                        {
                            CalculateSingleData(data); index++;
                        }
                    }
                }
                else
                {
                    Calculate();
                }
                lock (resultData)
                    lastResultData = ResultData;
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_CALCULATE_EXCEPTION + err.ToString());
            }
        }

        /// <summary>
        /// Calculate the study for a particular data
        /// </summary>
        /// <param name="data">Graph data for calculation</param>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                lstHigh.Add(Convert.ToDecimal(data.HPrice));
                lstLow.Add(Convert.ToDecimal(data.LPrice));
                // No output until the window is full. For a period of 3, bars 1 and 2 only fill
                // the windows and bar 3 produces the first points with index 3.
                if (lstHigh.Count >= period)
                {
                    // Because a window grows by one per call, it can be at most one over Period
                    // here, so dropping the oldest entry restores the length.
                    if (lstHigh.Count > period)
                    {
                        lstHigh.RemoveAt(0);
                        lstLow.RemoveAt(0);

                    }
                    maxVal = lstHigh.Max();
                    minVal = lstLow.Min();
                    // Example with a period of 3, highs 10, 12 and 11, and lows 8, 9 and 7: the
                    // upper value is 12, the lower value is 7 and the center is (12 + 7) / 2 =
                    // 9.5. The decimals are cast to float when stored.
                    donCVal = ((maxVal + minVal) / 2);

                    // Each point is stamped with the bar index and a time string made of the bar's
                    // date, a space and its time.
                    lock (resultData[centerline])
                        resultData[centerline].Add(new ResultData((int)index, data.Date.ToString() + Resource.General.STRING_SPACE + data.Time, (float)(donCVal)));
                    lock (resultData[upperline])
                        resultData[upperline].Add(new ResultData((int)index, data.Date.ToString() + Resource.General.STRING_SPACE + data.Time, (float)(maxVal)));
                    lock (resultData[lowerline])
                        resultData[lowerline].Add(new ResultData((int)index, data.Date.ToString() + Resource.General.STRING_SPACE + data.Time, (float)(minVal)));

                    lock (dicResultData[centerline])
                        dicResultData[centerline][index] = new ResultData((int)index, data.Date.ToString() + Resource.General.STRING_SPACE + data.Time, (float)(donCVal));
                    lock (dicResultData[upperline])
                        dicResultData[upperline][index] = new ResultData((int)index, data.Date.ToString() + Resource.General.STRING_SPACE + data.Time, (float)(maxVal));
                    lock (dicResultData[lowerline])
                        dicResultData[lowerline][index] = new ResultData((int)index, data.Date.ToString() + Resource.General.STRING_SPACE + data.Time, (float)(minVal));
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_CALCULATESINGLEDATA_EXCEPTION + err.ToString());
            }
        }
        private void Calculate(GraphDataItem data)
        {
            try
            {
                // The newest window slot belongs to the latest bar, so overwriting it recomputes
                // that bar's channel without shifting the windows.
                if (lstHigh.Count > 0)
                {
                    lstHigh[lstHigh.Count - 1] = Convert.ToDecimal(data.HPrice);
                    lstLow[lstLow.Count - 1] = Convert.ToDecimal(data.LPrice);
                    // Only a full window has result points to revise. When the windows are still
                    // shorter than Period, the new prices are stored but nothing is recalculated.
                    if (lstHigh.Count == period)
                    {
                        maxVal = lstHigh.Max();
                        minVal = lstLow.Min();
                        donCVal = ((maxVal + minVal) / 2);

                        // All three series are looked up and changed while holding the lock on the
                        // center-line list. Only resultData is rewritten here; dicResultData keeps
                        // its earlier entries.
                        lock (resultData[centerline])
                        {
                            // After processing, index has already moved past the newest bar, so
                            // index - 1 is the bar being revised. If no point has that index, the
                            // series is left unchanged.
                            var resultval = resultData[centerline].FirstOrDefault(f => f.Index == index - 1);
                            if (resultval != null)
                            {
                                resultval.Time = data.Date.ToString() + Resource.General.STRING_SPACE + data.Time;
                                resultval.Result = (float)(donCVal);
                            }

                            resultval = resultData[upperline].FirstOrDefault(f => f.Index == index - 1);
                            if (resultval != null)
                            {
                                resultval.Time = data.Date.ToString() + Resource.General.STRING_SPACE + data.Time;
                                resultval.Result = (float)maxVal;
                            }

                            resultval = resultData[lowerline].FirstOrDefault(f => f.Index == index - 1);
                            if (resultval != null)
                            {
                                resultval.Time = data.Date.ToString() + Resource.General.STRING_SPACE + data.Time;
                                resultval.Result = (float)(minVal);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_CALCULATELASTDATA_EXCEPTION + err.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }
        /// <summary>
        /// Function to get the last value for the result
        /// </summary>        
        public float LastValue(string key)
        {
            try
            {
                // Returns the newest point of the named series, or 0 when it is empty. An unknown
                // key throws inside the try, so it is logged and 0 is returned.
                if ((ResultData[key]).Count > 0)
                {
                    return ResultData[key][(ResultData[key]).Count - 1].Result;
                }
                return 0.0f;
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, err.ToString() ?? "");
                return 0.0f;
            }
        }
        /// <summary>
        /// Function to get the nth previous for the result
        /// </summary>        
        public float NthPrevious(string key, int value)
        {
            try
            {
                // A value of 0 gives the newest point and 1 the one before it. For example, with 5
                // points and a value of 2, the element at position 5 - 3 = 2 is returned. When
                // there are not enough points, the result is 0.
                if ((ResultData[key]).Count > value)
                {
                    return (ResultData[key][ResultData[key].Count - (value + 1)].Result);
                }
                return 0.0f;
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_NTHPREVIOUS_EXCEPTION + err.ToString());
                return 0.0f;
            }
        }
        public void Plot()
        {

        }
        public bool IsProcessKey(string key)
        {
            return ProcessKey.Equals(key);
        }
        public void ClearResultData()
        {
            try
            {
                // ResultData hands back the live lists, so clearing them here empties the study's
                // own series.
                if (ResultData != null)
                {
                    foreach (var resultdata in ResultData.Values)
                    {
                        resultdata.Clear();
                    }
                }
                foreach (var dicResultData in dicResultData.Values)
                {
                    dicResultData.Clear();
                }
                HasResultData = false;
                // Resetting the counter and windows together means the next bar starts again at
                // index 1 with empty windows.
                index = 1;
                lstHigh.Clear();
                lstLow.Clear();

            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Resource.Log.STRING_CLEARRESULTDATA_EXCEPTION + err.ToString());
            }
        }
        /// <summary>
        /// Function to get min and max value for the given range
        /// </summary>
        /// <param name="startIndex">start index value</param>
        /// <param name="endIndex">end index value</param>        
        public void GetMinMaxValue(Int32 startIndex, Int32 endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both values when there are no results or no point falls in the
            // range.
            minVal = -9999.00f;
            maxVal = -9999.00f;

            var maxMin = new List<float>();
            var resultDataCopy = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
                return;

            // The key set is copied under the lock, and each list is then locked while it is
            // scanned.
            lock (this.resultData)
                resultDataCopy = new Dictionary<string, List<ResultData>>(this.resultData);

            foreach (var lstr in resultDataCopy)
            {
                try
                {
                    if ((lstr.Value).Count > 0)
                    {
                        lock (lstr.Value)
                        {
                            // Filters to indices from startIndex through endIndex + 1. For
                            // example, a start of 10 and an end of 20 include points 10 to 21. The
                            // filter is applied to a ToList snapshot of the series.
                            var tempResultData = lstr.Value.ToList().Where(p => p.Index >= startIndex && p.Index <= endIndex + 1).ToList();
                            if (tempResultData != null)
                            {
                                if (tempResultData.Count() > 0)
                                {
                                    maxMin.Add(tempResultData.Min(p => p.Result));
                                    maxMin.Add(tempResultData.Max(p => p.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    // A failure in one series is logged, and the other series are still scanned.
                    GeneralEvents.Reference.RaiseOnLogger(this, err.ToString() ?? "");
                }
            }
            // The minimum and maximum of each series were collected above, so the overall extremes
            // across the channel come from this combined list.
            if (maxMin.Count > 0)
            {
                minVal = maxMin.Min();
                maxVal = maxMin.Max();
            }
        }
        #endregion

        #endregion

        #endregion

        #endregion

        #region Constructor
        public DonchianChannel()
        {
            Study = StudyType.DonchianChannel;
            // The field initializers have already set the three line names, so they are available
            // here as dictionary keys and as StudyKey.
            StudyKey = centerline;

            lstGraphData = new List<GraphDataItem>();
            Parameter = new Parameters();
            // All three series keys must exist before any calculation, because CalculateSingleData
            // and the private Calculate index resultData and dicResultData by these names
            // directly.
            resultData = new Dictionary<string, List<ResultData>>();
            resultData[upperline] = new List<ResultData>();
            resultData[centerline] = new List<ResultData>();
            resultData[lowerline] = new List<ResultData>();

            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData[upperline] = new Dictionary<int, ResultData>();
            dicResultData[centerline] = new Dictionary<int, ResultData>();
            dicResultData[lowerline] = new Dictionary<int, ResultData>();

            CenterlineProp = new StudyLine();
            UpperlineProp = new StudyLine();
            LowerlineProp = new StudyLine();
            Shadding = new StudyLine();

        }
        #endregion
    }
    #endregion

}
