/*
 * Computes the Commodity Channel Index and a moving average of it over a series of price bars, one
 * bar at a time. Each bar passes through CalculateMethod, which keeps a rolling window of typical
 * prices and a second rolling window of CCI values, and appends results to two series, "CCI" and
 * "AvgCCI". Each series is stored both as an ordered list and as a dictionary keyed by a 1-based
 * bar index. A full Calculate clears all state and replays every stored bar,
 * AddData(GraphDataItem) appends and calculates a single bar, and UpdateData rewrites the newest
 * bar in place through OnLastTickRecalculation. The index counter, the two windows and the result
 * containers are shared by all these paths, so the bar index must stay in step with the bars
 * already calculated.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Implements IStudy as an off-chart study whose results are read per series key, "CCI" for the
    /// index and "AvgCCI" for its average.
    /// </summary>
    [Serializable]
    public class CommodityChannelIndex : IStudy
    {
        /// <summary>
        /// Dictionary key of the CCI series, set to "CCI" in the constructor; the average series
        /// always uses the literal key "AvgCCI".
        /// </summary>
        private string key;
        private string displayname;
        private Parameters param;
        /// <summary>
        /// The bar list and the three result containers are marked NonSerialized, so they are not
        /// restored with the object; ClearResultData recreates the two result dictionaries.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> dataItemList;
        private string input;
        private int period;
        private int avgPeriod;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> indexedResultData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;
        /// <summary>
        /// Index the next calculated bar receives; it is incremented after each CalculateMethod
        /// call, so the newest result carries index - 1, and ClearResultData resets it to 1.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Rolling window of the most recent typical prices, trimmed to at most period entries.
        /// </summary>
        private List<float> tempList = new List<float>();
        /// <summary>
        /// Rolling window of the most recent CCI values, trimmed to avgPeriod entries and averaged
        /// into AvgCCI; its last entry also stands in for CCI when the mean deviation is zero.
        /// </summary>
        private List<float> tempList2 = new List<float>();

        /// <summary>
        /// Creates both series keys in both containers up front, so the calculation methods can
        /// index resultData and dicResultData by "CCI" and "AvgCCI" without checking; period and
        /// avgPeriod stay 0 until set or read by ValidateParamter.
        /// </summary>
        public CommodityChannelIndex()
        {
            this.Study = Constants.StudyType.CommodityChannelIndex;
            this.key = "CCI";
            this.displayname = "Commodity Channel Index";
            param = new Parameters();
            dataItemList = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            this.resultData.Add(key, new List<ResultData>());
            this.resultData.Add("AvgCCI", new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add(key, new Dictionary<int, ResultData>());
            this.dicResultData.Add("AvgCCI", new Dictionary<int, ResultData>());
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return indexedResultData;
            }
            set
            {
                indexedResultData = value;
            }
        }

        #region IStudy Members

        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return key;
            }
        }
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return displayname;
            }
        }
        [Browsable(false)]
        public Parameters Parameter
        {
            get
            {
                return param;
            }
            set
            {
                param = value;
            }
        }
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return dataItemList; }
        }

        /// <summary>
        /// Replaces the bar list without calculating anything; Calculate must follow to produce
        /// results for the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (dataItemList)
                {
                    //Clear the Datalist
                    dataItemList.Clear();
                    dataItemList.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "AddData()" + ex.ToString());
            }
        }

        /// <summary>
        /// To get the input of this plugin
        /// </summary>
        [Browsable(false)]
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

        /// <summary>
        /// To get the result of this plugin for one step
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // The returned dictionary is new, and empty when resultData is null, but its
                // values are the same List instances, so callers see later appends and in-place
                // clears.
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                {
                    result = new Dictionary<string, List<ResultData>>(resultData);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();

                if (lastResultData != null)
                {
                    result = new Dictionary<string, List<ResultData>>(lastResultData);
                }

                return result;
            }
        }
        [Browsable(false)]
        public string ErrorLog
        {
            get;
            set;
        }

        [Browsable(false)]
        public Constants.StudyType Study
        {
            get;
            set;
        }

        /// <summary>
        /// To get last value
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                // An unknown key throws from the indexer and ends in the catch block, which
                // returns 0, the same value as an empty series.
                if (this.resultData[key].Count > 0)
                {
                    return this.resultData[key][this.resultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "LastValue()" + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Only the CCI series is considered, not AvgCCI; Enumerable.Min and Max on an
                // empty float sequence throw InvalidOperationException, so these need at least one
                // CCI result.
                return resultData[key].Min(d => d.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return resultData[key].Max(d => d.Result);
            }
        }

        [Category("Parameters"), Description("Value should be Min 2 to Max 1000")]
        public int Period
        {
            get
            {
                return period;
            }
            set
            {
                // An out-of-range value is replaced by the current period, which is 0 before any
                // valid assignment, and that value is still written to Parameter; for example,
                // setting 1 while period is 14 keeps 14.
                if (value < 2 || value > 1000)
                {
                    value = period;
                }
                period = value;
                Parameter.SetValue("Period", value);
            }
        }
        [Category("Parameters"), Description("Value should be Min 2 to Max 1000"), DisplayName("Avg Period")]
        public int AvgPeriod
        {
            get
            {
                return avgPeriod;
            }
            set
            {
                // Same fallback as Period: a value outside 2..1000 keeps the current avgPeriod,
                // which is still written to Parameter under "AvgPeriod".
                if (value < 2 || value > 1000)
                {
                    value = avgPeriod;
                }
                avgPeriod = value;
                Parameter.SetValue("AvgPeriod", value);
            }
        }

        /// <summary>
        /// To indicate result data is available or not
        /// </summary>
        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        /// <summary>
        /// To indicate which key's value to recalculate using LastData
        /// </summary>
        [Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }

        /// <summary>
        /// To indicate which key's value to recalculate using LastData
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return (ProcessKey == key);
        }

        /// <summary>
        /// To get n-th previous value
        /// </summary>
        /// <param name="value">Steps to go Previous</param>
        /// <returns>Value</returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (resultData[key].Count > value)
                {
                    // Returns the value that many steps before the last one; value 0 gives the
                    // last entry. When Count is value or less, 0 is returned.
                    return resultData[key].ElementAt((resultData[key].Count - (value + 1))).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "NthPrevious()" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// this property is used to get full name of plugin
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                System.Text.StringBuilder name = new System.Text.StringBuilder();
                try
                {
                    // Produces, for example, "Commodity Channel Index(5,14)" for avgPeriod 5 and
                    // period 14; the average period is written first.
                    name.Append(displayname + "(").Append(avgPeriod).Append(",").Append(period).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnException(this, "get_StudyName" + ex.ToString());
                }
                return name.ToString();
            }
        }
        /// <summary>
        /// Plugin DisplayType
        /// </summary>
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OffChart;
            }
        }
        /// <summary>
        /// To add Single Row of Data
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (dataItemList)
                {
                    // The bar is appended and calculated at once, so Calculate(true) must not
                    // follow for the same bar, since that would add it to the windows a second
                    // time.
                    dataItemList.Add(data);
                    CalculateMethod(data);
                    index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "AddData()" + ex.ToString());
            }
        }

        /// <summary>
        /// To get data at the point
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Validate the Parameter
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                period = (int)Convert.ToDouble(Parameter.GetValue("Period"));
                avgPeriod = (int)Convert.ToDouble(Parameter.GetValue("AvgPeriod"));
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "ValidateParameters()" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// To calculate the value depending on the parameters and input values
        /// Used to calculate entire values
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (dataItemList)
                {
                    // Resets index to 1, empties both windows and recreates the result containers,
                    // so replaying the bars rebuilds every series from the first bar.
                    ClearResultData();
                    if (dataItemList.Count > 0)
                    {
                        // Each bar gets the next index, so the n-th stored bar receives index n,
                        // the same numbers incremental AddData calls would assign.
                        this.dataItemList.ForEach(x => { CalculateMethod(x); index++; });
                        HasResultData = true;
                    }
                }
                lock (resultData)
                {
                    // ClearResultData replaced resultData, so this locks the new dictionary before
                    // taking the snapshot.
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "Calculate()" + ex.ToString());
                HasResultData = false;
            }
        }

        /// <summary>
        /// To calculate the value depending on the parameters and input values
        /// </summary>
        private void CalculateMethod(GraphDataItem item)
        {
            float typicalPrice = 0;
            float meanTypicalPrice = 0;
            float meanDeviation = 0;
            float cci = 0;
            float avgcci = 0;
            try
            {
                // Typical price is (high + low + close) / 3; it is also written back to
                // item.Result, so the caller's bar object is modified.
                typicalPrice = (item.HPrice + item.LPrice + item.CPrice) / 3;
                tempList.Add(typicalPrice);
                // Until period bars have arrived no CCI is produced and no result entry exists for
                // those indexes, so after a full Calculate the first CCI entry has index period.
                if (tempList.Count > period) tempList.RemoveAt(0);
                item.Result = typicalPrice;
                // With period 3 and typical prices 10, 12, 14: the mean is 12, the absolute
                // deviations 2, 0, 2 average 4/3, so CCI = (14 - 12) / (0.015 × 4/3) = 2 / 0.02 =
                // 100.
                if (tempList.Count == period)
                {
                    meanTypicalPrice = tempList.Average();
                    meanDeviation = tempList.Select(x => (float)(Math.Abs(meanTypicalPrice - x))).ToList().Average();
                    // A zero mean deviation, as when every price in the window is equal, would
                    // divide by zero, so the previous CCI is repeated instead, or 0 when no CCI
                    // exists yet.
                    cci = meanDeviation == 0 ? tempList2.LastOrDefault() : (float)((typicalPrice - meanTypicalPrice) / (0.015 * meanDeviation));
                    lock (this.resultData[key])
                    {
                        // The list and the dictionary receive separate ResultData objects carrying
                        // the same values.
                        resultData[key].Add(new ResultData(index, item.Time.ToString() + " " + item.Time, cci, false, 0));
                    }
                    lock (dicResultData[key])
                    {
                        // Dictionary.Add throws when the index already exists; the catch below
                        // logs it and the AvgCCI steps for this bar are then skipped.
                        dicResultData[key].Add(index, new ResultData(index, item.Time.ToString() + " " + item.Time, cci, false, 0));
                    }
                    tempList2.Add(cci);
                    if (tempList2.Count > avgPeriod) tempList2.RemoveAt(0);
                    // AvgCCI starts once avgPeriod CCI values exist: with period 14 and avgPeriod
                    // 5 the first average comes at bar 18, and for CCI values 100 and 50 with
                    // avgPeriod 2 it is 75.
                    if (tempList2.Count == avgPeriod)
                    {
                        avgcci = tempList2.Average();
                        lock (this.resultData["AvgCCI"])
                        {
                            resultData["AvgCCI"].Add(new ResultData(index, item.Time.ToString() + " " + item.Time, avgcci, false, 0));
                        }
                        lock (dicResultData["AvgCCI"])
                        {
                            dicResultData["AvgCCI"].Add(index, new ResultData(index, item.Time.ToString() + " " + item.Time, avgcci, false, 0));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "CalculateMethod()" + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest bar in place instead of adding one: the last entries of both
        /// windows are overwritten and the results stored under index - 1, the index the last
        /// calculated bar received, are updated. It relies on that bar having been calculated
        /// before; an empty tempList makes the overwrite throw, which the catch block logs.
        /// </summary>
        private void OnLastTickRecalculation(GraphDataItem item)
        {
            float typicalPrice = 0;
            float meanTypicalPrice = 0;
            float meanDeviation = 0;
            float cci = 0;
            float avgcci = 0;
            try
            {
                typicalPrice = (item.HPrice + item.LPrice + item.CPrice) / 3;
                tempList[tempList.Count - 1] = typicalPrice;
                item.Result = typicalPrice;
                // When the window holds fewer than period prices, no CCI was stored for this bar,
                // so nothing is updated.
                if (tempList.Count == period)
                {
                    meanTypicalPrice = tempList.Average();
                    meanDeviation = tempList.Select(x => (float)(Math.Abs(meanTypicalPrice - x))).ToList().Average();
                    cci = meanDeviation == 0 ? tempList2.LastOrDefault() : (float)((typicalPrice - meanTypicalPrice) / (0.015 * meanDeviation));
                    ResultData resultdata;
                    lock (resultData[key])
                    {
                        // FirstOrDefault scans the whole list; a missing entry yields null and is
                        // skipped below.
                        resultdata = resultData[key].FirstOrDefault(x => x.Index == index - 1);
                    }
                    if (resultdata != null)
                    {
                        resultdata.Time = item.Time.ToString() + " " + item.Time;
                        resultdata.Result = cci;
                    }
                    // Unlike the list search, the dictionary indexer throws KeyNotFoundException
                    // when no entry has this index, which ends the method in the catch block
                    // before AvgCCI is updated.
                    resultdata = dicResultData[key][index - 1];
                    if (resultdata != null)
                    {
                        resultdata.Time = item.Time.ToString() + " " + item.Time;
                        resultdata.Result = cci;
                    }
                    // Overwriting the last CCI keeps the average window aligned with the replaced
                    // bar instead of growing it.
                    tempList2[tempList2.Count - 1] = cci;
                    if (tempList2.Count == avgPeriod)
                    {
                        avgcci = tempList2.Average();
                        lock (resultData["AvgCCI"])
                        {
                            resultdata = resultData["AvgCCI"].FirstOrDefault(x => x.Index == index - 1);
                        }
                        if (resultdata != null)
                        {
                            resultdata.Time = item.Time.ToString() + " " + item.Time;
                            resultdata.Result = avgcci;
                        }
                        resultdata = dicResultData["AvgCCI"][index - 1];
                        if (resultdata != null)
                        {
                            resultdata.Time = item.Time.ToString() + " " + item.Time;
                            resultdata.Result = avgcci;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "OnLastTickRecalculation()" + ex.ToString());
            }
        }

        /// <summary>
        /// To calculate the value depending on the parameters and input values
        /// Used to calculate the last value or, otherwise, entire values
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem item = null;
                    lock (dataItemList)
                    {
                        // Treats the last stored bar as a new step: it enters both windows and
                        // advances index, so this suits a bar appended without calculation; Last
                        // throws on an empty list, which ends in the catch block without
                        // refreshing the snapshot.
                        item = dataItemList.Last();
                        CalculateMethod(item);
                        index++;
                    }
                }
                else
                    Calculate();

                // The snapshot is refreshed on both branches; after the full Calculate it is taken
                // a second time.
                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "Calculate(lastData)" + ex.ToString());
            }
        }

        public void Plot()
        {
        }
        /// <summary>
        /// Clears Result Data
        /// </summary>

        public void ClearResultData()
        {
            try
            {
                // The old lists are cleared in place before new ones replace them, which also
                // empties any ResultData or LastResultData snapshot still holding them; the
                // windows are reset only when resultData exists.
                if (resultData != null)
                {
                    foreach (List<ResultData> item in resultData.Values)
                    {
                        item.Clear();
                    }
                    tempList = new List<float>();
                    tempList2 = new List<float>();
                }
                resultData = new Dictionary<string, List<ResultData>>();
                this.resultData.Add(key, new List<ResultData>());
                this.resultData.Add("AvgCCI", new List<ResultData>());
                this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                this.dicResultData.Add(key, new Dictionary<int, ResultData>());
                this.dicResultData.Add("AvgCCI", new Dictionary<int, ResultData>());
                this.index = 1;
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "ClearResultData()" + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the Min and Max value for the range
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 in both outputs means that no result data exists or that no result falls in
            // the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> values = new List<float>();

            Dictionary<string, List<ResultData>> FilterValues = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
            {
                return;
            }
            // The dictionary is copied under lock so the loop walks a fixed set of series; each
            // list is also locked while it is copied and filtered.
            lock (resultData) { FilterValues = new Dictionary<string, List<ResultData>>(resultData); }
            foreach (KeyValuePair<string, List<ResultData>> item in FilterValues)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // Both series are filtered by bar index with the end widened by one,
                            // so startIndex 5 and endIndex 10 take indexes 5 through 11; the
                            // outputs span the lowest and highest values across CCI and AvgCCI
                            // together.
                            List<ResultData> filter = item.Value.ToList().Where(x => x.Index >= startIndex && x.Index <= (endIndex + 1)).ToList();
                            if (filter != null)
                            {
                                if (filter.Count() > 0)
                                {
                                    values.Add(filter.Min(x => x.Result));
                                    values.Add(filter.Max(x => x.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnException(this, "GetMinMaxValue()" + ex.ToString());
                }
            }
            if (values.Count > 0)
            {
                minVal = values.Min();
                maxVal = values.Max();
            }
        }

        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                // Replaces the newest bar and recalculates it in place; with an empty bar list
                // nothing changes, though the snapshot below is still refreshed.
                lock (dataItemList)
                {
                    if (dataItemList.Count > 0)
                    {
                        dataItemList[dataItemList.Count - 1] = graphDataItem;
                        OnLastTickRecalculation(graphDataItem);
                        HasResultData = true;
                    }
                }
                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, "UpdateData()" + ex.ToString());
                HasResultData = false;
            }
        }
        #endregion
    }
}
