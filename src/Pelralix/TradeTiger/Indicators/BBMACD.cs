/*
 * Computes a MACD line and a pair of bands around it for display below the price chart. Each bar
 * goes to a short and a long moving average, and their difference is the MACD value. That value
 * goes to a ten-period simple signal average and into a window of recent MACD values, and the
 * bands sit at the signal value plus and minus a multiple of the window's spread. Results are kept
 * twice, as per-series lists and as per-series dictionaries keyed by bar index, under the keys
 * "BM", "BandHigh" and "BandLow". ValidateParamter must run first because it builds the three
 * averages and the window. After that, Calculate() rebuilds everything from the stored bars,
 * AddData appends one bar, and UpdateData recomputes the newest bar in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Study that holds the input bars, three child moving averages and the MACD and band series
    /// derived from them, all sharing one running bar index.
    /// </summary>
    [Serializable]
    public class BBMACD : IStudy
    {
        #region Constructor
        /// <summary>
        /// Sets up the three empty series both as lists and as index-keyed dictionaries, so later
        /// code can look up any series by key without checking that it exists first.
        /// </summary>
        public BBMACD()
        {
            this.Study = Constants.StudyType.BBMACD;
            this.param = new Parameters();
            this.dataList = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();

            this.key = "BM";
            this.displayname = "BB MACD";
            this.resultData.Add("BandHigh", new List<ResultData>());
            this.resultData.Add("BandLow", new List<ResultData>());
            this.resultData.Add(this.key, new List<ResultData>());

            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData[this.key] = new Dictionary<int, ResultData>();
            this.dicResultData["BandHigh"] = new Dictionary<int, ResultData>();
            this.dicResultData["BandLow"] = new Dictionary<int, ResultData>();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, except that the study type comes from the
        /// caller.
        /// </summary>
        public BBMACD(Constants.StudyType study)
        {
            this.Study = study;
            this.param = new Parameters();
            this.dataList = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();

            this.key = "BM";
            this.displayname = "BB MACD";
            this.resultData.Add("BandHigh", new List<ResultData>());
            this.resultData.Add("BandLow", new List<ResultData>());
            this.resultData.Add(this.key, new List<ResultData>());

            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData[this.key] = new Dictionary<int, ResultData>();
            this.dicResultData["BandHigh"] = new Dictionary<int, ResultData>();
            this.dicResultData["BandLow"] = new Dictionary<int, ResultData>();
        }
        #endregion

        /// <summary>
        /// Second view of the results, keyed by series and then by bar index, so UpdateData can
        /// reach the newest entry directly instead of searching the lists.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get { return this.resultDataByIndex; } set { this.resultDataByIndex = value; } }

        /// <summary>
        /// Add Graph Datailtem in Study list and calculate Study value
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            // Appends the bar, computes its values and then advances index. The increment must
            // follow the calculation, because the new entries are stored under the current index
            // and UpdateData later finds them at index - 1. Unlike Calculate, this does not
            // refresh lastData.
            try
            {
                lock (this.dataList)
                {
                    this.dataList.Add(graphDataItem);
                }

                this.CalculateStudyData(graphDataItem);
                this.index++;
                this.HasResultData = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD Add Data - " + ex.ToString());
            }
        }

        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                // A zero period is raised to 1 before any recalculation; the period field is the
                // divisor in StdDev.
                this.longPeriod = this.longPeriod == 0 ? 1 : this.longPeriod;
                this.shortPeriod = this.shortPeriod == 0 ? 1 : this.shortPeriod;
                this.period = this.period == 0 ? 1 : this.period;

                lock (this.dataList)
                {
                    // With no stored bars there is nothing to replace, so the call does nothing
                    // apart from the snapshot below.
                    if (this.dataList.Count > 0)
                    {
                        // Replaces the newest bar rather than appending one, so index stays the
                        // same and the newest results are overwritten in place.
                        this.dataList[this.dataList.Count - 1] = graphDataItem;
                        this.CalculateStudyData1(graphDataItem);
                        this.HasResultData = true;
                    }
                }

                lock (this.resultData)
                {
                    // lastData refers to the same dictionary as resultData, so LastResultData
                    // reflects later changes to these lists.
                    this.lastData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD: Update Data - " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the values for the newest bar in place. The child averages are given
        /// UpdateData rather than AddData, so they replace their newest value, and the entries
        /// stored under index - 1 are overwritten instead of new ones being added.
        /// </summary>
        private void CalculateStudyData1(GraphDataItem graphDataItem)
        {
            try
            {
                this.SMvgAvg.UpdateData(graphDataItem);
                this.LMvgAvg.UpdateData(graphDataItem);

                // MACD exists only once both averages have at least one value; before that,
                // nothing is changed for this bar.
                if (this.SMvgAvg.LastResultData[this.SMvgAvg.StudyKey].Count > 0)
                {
                    if (this.LMvgAvg.LastResultData[this.LMvgAvg.StudyKey].Count > 0)
                    {
                        // MACD is the short average minus the long average; for example, a short
                        // value of 105.2 and a long value of 103.7 give 1.5.
                        float MACD = this.SMvgAvg.LastValue(this.SMvgAvg.StudyKey) - this.LMvgAvg.LastValue(this.LMvgAvg.StudyKey);
                        ResultData tempResult;

                        lock (this.resultData[this.key])
                        {
                            // FirstOrDefault yields null when this bar never received a MACD
                            // entry, and then the list is left alone.
                            tempResult = this.resultData[this.key].FirstOrDefault(this.getDataIndex);
                        }
                        if (tempResult != null)
                        {
                            tempResult.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                            tempResult.Result = MACD;
                        }

                        // The dictionary indexer needs an entry for index - 1; if it is missing,
                        // the lookup throws and the catch below reports the error.
                        tempResult = this.dicResultData[this.key][this.index - 1];
                        if (tempResult != null)
                        {
                            tempResult.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                            tempResult.Result = MACD;
                        }

                        // The MACD value is written onto the bar before it goes to the signal
                        // average, which is set up with input "MACD".
                        graphDataItem.Result = MACD;
                        this.MvgAvg.UpdateData(graphDataItem);
                        // Swaps the newest window value for the recomputed MACD, so the window
                        // keeps its length and holds the latest figure for this bar.
                        this.temp.RemoveAt(this.temp.Count - 1);
                        this.temp.Add(MACD);
                        if (this.MvgAvg.LastResultData[this.MvgAvg.StudyKey].Count > 0)
                        {
                            float e = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                            // The spread is measured around the current signal value, not around
                            // the plain mean of the window.
                            float SD = this.StdDev(e, this.temp);
                            // Each band is the signal value plus or minus spread times deviation;
                            // for example, a signal of 2.0, a spread of 0.5 and a deviation of 2
                            // give bands of 1.0 and 3.0.
                            float lowBand = e - SD * (float)this.deviation;
                            float highBand = e + SD * (float)this.deviation;

                            // getShortDataIndex and getLongDataIndex apply the same test as
                            // getDataIndex, so each of these searches finds the entry for index -
                            // 1.
                            lock (this.resultData["BandHigh"])
                            {
                                tempResult = this.resultData["BandHigh"].FirstOrDefault(this.getShortDataIndex);
                            }
                            if (tempResult != null)
                            {
                                tempResult.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                                tempResult.Result = highBand;
                            }

                            // As for the MACD series, the band dictionaries need an entry at index
                            // - 1 for this lookup to succeed.
                            tempResult = this.dicResultData["BandHigh"][this.index - 1];
                            if (tempResult != null)
                            {
                                tempResult.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                                tempResult.Result = highBand;
                            }


                            lock (this.resultData["BandLow"])
                            {
                                tempResult = this.resultData["BandLow"].FirstOrDefault(this.getLongDataIndex);
                            }
                            if (tempResult != null)
                            {
                                tempResult.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                                tempResult.Result = lowBand;
                            }

                            tempResult = this.dicResultData["BandLow"][this.index - 1];
                            if (tempResult != null)
                            {
                                tempResult.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                                tempResult.Result = lowBand;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD CalculateStudyData1 - " + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the stored bars without calculating anything. Calculate must follow before any
        /// results reflect the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.dataList)
                {
                    this.dataList.Clear();
                    this.dataList.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD Add Data - " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns 0 for any argument; dateTime is not read.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Reads the parameters and builds the three child averages. It must run before any
        /// calculation, because CalculateStudyData and StdDev depend on SMvgAvg, LMvgAvg, MvgAvg,
        /// temp and period. It returns false and reports the error if a parameter is missing or
        /// cannot be converted.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                // period sets only the starting capacity here; on the first call it is still 0, so
                // the list starts empty with no capacity.
                temp = new List<float>((int)this.period);
                this.input = (string)this.param.GetValue("Input");

                #region Period
                // period is fixed at 10 here, regardless of the Period property or the "Period"
                // parameter.
                this.period = 10;
                #endregion

                #region deviation
                // Read through ToString so that a value stored as any numeric type or as text
                // converts to double; a null parameter throws and ends in the catch.
                this.deviation = Convert.ToDouble(this.param.GetValue("StdDevBands").ToString());
                #endregion

                #region ShortIndicator
                this.shortType = (Constants.AverageType)this.param.GetValue("ShortType");
                this.shortPeriod = Convert.ToUInt32(this.param.GetValue("ShortPeriod").ToString());

                // Each call builds new averages, so any results held by earlier ones are dropped
                // and a full Calculate is needed afterwards.
                this.SMvgAvg = new MovingAverage();
                this.SMvgAvg.Parameter.Add("Input", new Param(typeof(object), this.input));
                this.SMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), this.shortPeriod));
                this.SMvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.shortType));
                this.SMvgAvg.ValidateParamter();
                #endregion

                #region LongIndicator
                this.longType = (Constants.AverageType)this.param.GetValue("LongType");
                this.longPeriod = Convert.ToUInt32(this.param.GetValue("LongPeriod").ToString());

                this.LMvgAvg = new MovingAverage();
                this.LMvgAvg.Parameter.Add("Input", new Param(typeof(object), this.input));
                this.LMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), this.longPeriod));
                this.LMvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.longType));
                this.LMvgAvg.ValidateParamter();
                #endregion

                #region SingalIndicator
                // The signal average always uses a simple average over 10 values. These
                // assignments also go through the AvgType setter, which writes "AverageType" back
                // into the parameters.
                this.AvgType = Constants.AverageType.Simple;
                this.period = 10;
                this.MvgAvg = new MovingAverage();
                this.MvgAvg.Parameter.Add("Input", new Param(typeof(object), "MACD"));
                this.MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), this.period));
                this.MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.AvgType));
                this.MvgAvg.ValidateParamter();
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD Validate Parameter - " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// With lastData true, only the newest stored bar is calculated, which suits bars appended
        /// after a full run. With lastData false, everything is rebuilt from scratch. Last() throws
        /// on an empty bar list, and the catch reports it.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem graphDataItem = null;
                    lock (this.dataList)
                        graphDataItem = this.dataList.Last();
                    CalculateStudyData(graphDataItem);
                    this.index++;
                }
                else
                {
                    this.Calculate();

                }

                // Taken after either path, so LastResultData sees the results of this run.
                lock (this.resultData)
                {
                    this.lastData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD Calculate - " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the newest value of the named series, or 0 when the series is empty. An unknown
        /// key throws inside the try, so it also yields 0 after the error is reported.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.resultData[key].Count > 0)
                    return this.resultData[key].ElementAt<ResultData>(this.resultData[key].Count - 1).Result;
                else
                    return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD LastValue - " + ex.ToString());
                return (float)0.0;
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Builds the label from the display name, both periods, the deviation and the input; for
        /// example, periods 12 and 26, deviation 2 and input Close give "BB MACD 12,26,2,Close)".
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                try
                {
                    sb.Append(this.displayname + " " + this.shortPeriod.ToString() + "," + this.longPeriod.ToString() + "," + this.deviation.ToString() + "," + this.input + ")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnError(this, "MACD GetStudyName - " + ex.ToString());
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// to get the last error report
        /// </summary>
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// value 0 gives the newest entry and value 1 the one before it. value entries or fewer
        /// give 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            // Counts from the end of the list: with five entries, value 0 reads element 4 and
            // value 4 reads element 0. An unknown key is reported as an error and yields 0.
            try
            {
                if (this.ResultData[key].Count > value)
                    return this.ResultData[key].ElementAt<ResultData>(this.ResultData[key].Count - (value + 1)).Result;
                else
                    return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, ex.ToString() ?? "");
                return 0f;
            }
        }

        public string ProcessKey { get; set; }

        /// <summary>
        /// ProcessKey has no default value, so it must be set before this is called or Equals is
        /// called on null.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        /// <summary>
        /// Finds the lowest and highest value over every series, the bands included, for bars in a
        /// range of indexes. The range includes endIndex + 1, so startIndex 5 and endIndex 10 take
        /// in indexes 5 through 11.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is left in both outputs when there are no results or no entry falls in the
            // range.
            minVal = -9999;
            maxVal = -9999;
            List<float> minMaxVal = new List<float>();
            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();

            if (!this.HasResultData) return;

            lock (this.resultData)
            {
                // The dictionary is copied under its lock, so the loop does not run over
                // resultData itself while other code replaces its lists; each list is then locked
                // on its own while it is read.
                tempResultData = new Dictionary<string, List<ResultData>>(this.resultData);
            }

            foreach (KeyValuePair<string, List<ResultData>> item in tempResultData)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            List<ResultData> tempResult = item.Value.ToList().Where(p => p.Index >= startIndex && p.Index <= endIndex + 1).ToList();
                            if (tempResult != null)
                            {
                                if (tempResult.Count() > 0)
                                {
                                    minMaxVal.Add(tempResult.Min(p => p.Result));
                                    minMaxVal.Add(tempResult.Max(p => p.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnError(this, "BBMACD GetMinMaxValue - " + ex.ToString());
                }
            }

            // Only the per-series minimums and maximums go into minMaxVal, so its overall minimum
            // and maximum are the minimum and maximum across every series.
            if (minMaxVal.Count > 0)
            {
                minVal = minMaxVal.Min();
                maxVal = minMaxVal.Max();
            }
        }

        #region IStudy Member

        [Browsable(false)]
        public string StudyKey { get { return this.key; } }

        [Browsable(false)]
        public string DisplayName { get { return this.displayname; } }

        [Browsable(false)]
        public Parameters Parameter { get { return this.param; } set { this.param = value; } }

        [Browsable(false)]
        public List<GraphDataItem> Data { get { return this.dataList; } }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData { get { return this.resultData; } }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Covers only the MACD series. Enumerable.Min and Max throw on an empty list, so these
        /// properties need at least one result.
        /// </summary>
        public float MinValue { get { return this.resultData[key].Min(p => p.Result); } }

        [Browsable(false)]
        public float MaxValue { get { return this.resultData[key].Max(p => p.Result); } }

        /// <summary>
        /// The setter also writes "AverageType" into the parameters, but ValidateParamter sets this
        /// back to Simple for the signal average.
        /// </summary>
        [DisplayName("Avg Type")]
        [Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get
            {
                return this.avgType;
            }
            set
            {
                this.avgType = value;
                this.param.SetValue("AverageType", value);
            }
        }

        /// <summary>
        /// Unlike the period setters, this stores the value as given. The new value takes effect at
        /// the next band calculation and is also written to "StdDevBands", which ValidateParamter
        /// reads.
        /// </summary>
        [DisplayName("Deviation")]
        [Category("Parameters")]
        [Description("Value should be Min 1.1 to Max 100000")]
        public double Deviation
        {
            get
            {
                return this.deviation;
            }
            set
            {
                this.deviation = value;
                this.param.SetValue("StdDevBands", value);
            }
        }

        /// <summary>
        /// A value outside 2 to 100000 becomes 2 rather than the nearest limit, so both 1 and
        /// 200000 end up as 2. ValidateParamter later sets period to 10 in any case.
        /// </summary>
        [Description("Value should be Min 2 to Max 100000")]
        [DisplayName("Avg Period")]
        [Category("Parameters")]
        public uint Period
        {
            get
            {
                return this.period;
            }
            set
            {
                if (value < 2 || value > 100000)
                {
                    value = 2;
                }
                this.period = value;
                this.param.SetValue("Period", value);
            }
        }

        [DisplayName("Short Type")]
        [Category("Parameters")]
        public Constants.AverageType ShortType
        {
            get
            {
                return this.shortType;
            }
            set
            {
                this.shortType = value;
                this.param.SetValue("ShortType", value);
            }
        }

        /// <summary>
        /// The same range rule as Period applies. The stored value reaches the short average only
        /// when ValidateParamter runs again.
        /// </summary>
        [Description("Value should be Min 2 to Max 100000")]
        [Category("Parameters")]
        [DisplayName("Short Period")]
        public uint ShortPeriod
        {
            get
            {
                return this.shortPeriod;
            }
            set
            {
                // Out-of-range input, such as 0 or 150000, is replaced by 2.
                if (value < 2 || value > 100000)
                {
                    value = 2;
                }
                this.shortPeriod = value;
                this.param.SetValue("ShortPeriod", value);
            }
        }

        [Category("Parameters")]
        [DisplayName("Long Type")]
        public Constants.AverageType LongType
        {
            get
            {
                return this.longType;
            }
            set
            {
                this.longType = value;
                this.param.SetValue("LongType", value);
            }
        }

        /// <summary>
        /// The same range rule applies. Like the short period, it is passed to the long average
        /// only by ValidateParamter.
        /// </summary>
        [DisplayName("Long Period")]
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 100000")]
        public uint LongPeriod
        {
            get
            {
                return this.longPeriod;
            }
            set
            {
                if (value < 2 || value > 100000)
                {
                    value = 2;
                }
                this.longPeriod = value;
                this.param.SetValue("LongPeriod", value);
            }
        }

        /// <summary>
        /// Stored and written to "Input"; ValidateParamter passes it to both the short and the long
        /// average, but not to the signal average, which always uses "MACD".
        /// </summary>
        [Browsable(false)]
        public string Input
        {
            get
            {
                return this.input;
            }
            set
            {
                this.input = value;
                this.param.SetValue("Input", value);
            }
        }

        #region Scale to Data member

        [Browsable(false)]
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }

        /// <summary>
        /// Returns a new dictionary on each call, or an empty one before the first snapshot. The
        /// new dictionary holds the same list objects as lastData, so callers can add or remove
        /// keys but see changes made inside the lists.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
                if (this.lastData != null)
                {
                    tempResultData = new Dictionary<string, List<ResultData>>(this.lastData);
                }

                return tempResultData;
            }
        }

        [Browsable(false)]
        public bool HasResultData { private set; get; }

        /// <summary>
        /// Defaults to an empty string, so IsToCalculate works without this being set first.
        /// </summary>
        [Browsable(false)]
        public string CalculateKey { get { return this.calculateKey; } set { this.calculateKey = value; } }

        /// <summary>
        /// check a study for calculation on sum of all the studies
        /// </summary>
        public bool IsToCalculate(string calculateKey)
        {
            // Plain string equality, so the match is case-sensitive.
            return this.CalculateKey.Equals(calculateKey);
        }

        #endregion

        /// <summary>
        /// Full rebuild. It clears all results and resets index to 1, then recalculates every
        /// stored bar in order, each under its own index.
        /// </summary>
        public void Calculate()
        {
            try
            {
                this.ClearResultData();
                // A zero period is raised to 1, so the division in StdDev never uses 0.
                this.longPeriod = this.longPeriod == 0 ? 1 : this.longPeriod;
                this.shortPeriod = this.shortPeriod == 0 ? 1 : this.shortPeriod;
                this.period = this.period == 0 ? 1 : this.period;

                // New list objects replace the ones just cleared, while the index-keyed
                // dictionaries are only cleared. Because lastData refers to this same dictionary,
                // it picks up the new lists.
                this.resultData["BandHigh"] = new List<ResultData>();
                this.resultData["BandLow"] = new List<ResultData>();
                this.resultData[this.key] = new List<ResultData>();

                lock (this.dataList)
                {
                    if (this.dataList.Count > 0)
                    {
                        // The bar list stays locked for the whole run, so bars cannot be added or
                        // replaced in the middle of the rebuild.
                        this.dataList.ForEach(this.CalculateStudyDataAndIncrement);
                        this.HasResultData = true;
                    }
                }

                lock (this.resultData)
                {
                    this.lastData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD Calculate Data - " + ex.ToString());
            }
        }
        /// <summary>
        /// Adds the values for one new bar at the current index. It does not advance index; its
        /// callers do that afterwards. Dictionary.Add throws on a repeated index, so every call
        /// must be followed by an increment, or by a reset through ClearResultData.
        /// </summary>
        private void CalculateStudyData(GraphDataItem graphDataItem)
        {
            try
            {
                // Both averages receive the bar before either is read, so the MACD value comes
                // from the same bar on both sides.
                this.SMvgAvg.AddData(graphDataItem);
                this.LMvgAvg.AddData(graphDataItem);
                // Until both averages have produced a value, no MACD value exists and nothing is
                // added to the window or the results for this bar.
                if (this.SMvgAvg.LastResultData[this.SMvgAvg.StudyKey].Count > 0)
                {
                    if (this.LMvgAvg.LastResultData[this.LMvgAvg.StudyKey].Count > 0)
                    {
                        float MACD = this.SMvgAvg.LastValue(this.SMvgAvg.StudyKey) - this.LMvgAvg.LastValue(this.LMvgAvg.StudyKey);

                        lock (this.resultData[this.key])
                        {
                            // MACD entries start at the first bar where both averages have a
                            // value, so the indexes in this list can start above 1.
                            this.resultData[this.key].Add(new ResultData(this.index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, MACD, false, 0f));
                        }

                        lock (this.dicResultData[this.key])
                        {
                            this.dicResultData[this.key].Add(this.index,
                                new ResultData(this.index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, MACD, false, 0f));
                        }

                        // The signal average, whose input is "MACD", receives the bar carrying
                        // this value.
                        graphDataItem.Result = MACD;
                        this.MvgAvg.AddData(graphDataItem);
                        // The window takes every MACD value, starting before the signal average
                        // has a value, so it already holds earlier values when the first band is
                        // drawn.
                        // Once bands have been produced, each new value is matched by the removal
                        // of the oldest one, so the window length stays fixed from then on.
                        if (this.resultData["BandHigh"].Count > 0)
                            this.temp.RemoveAt(0);
                        this.temp.Add(MACD);
                        // Bands begin only once the signal average has a value, which happens
                        // later than the first MACD value.
                        if (this.MvgAvg.LastResultData[this.MvgAvg.StudyKey].Count > 0)
                        {
                            float e = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                            // The window holds MACD values, and their spread is measured around
                            // the signal value e.
                            float SD = this.StdDev(e, this.temp);
                            // With deviation 1.1 (the default), a signal of 0.5 and a spread of
                            // 0.2 give bands of 0.28 and 0.72.
                            float lowBand = e - SD * (float)this.deviation;
                            float highBand = e + SD * (float)this.deviation;

                            // The low band is added before the high band, but both are added under
                            // the same index in one call, so the two band series always have equal
                            // counts.
                            lock (this.resultData["BandLow"])
                            {
                                this.resultData["BandLow"].Add(new ResultData(this.index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, lowBand, false, 0f));
                            }
                            lock (this.dicResultData["BandLow"])
                            {
                                this.dicResultData["BandLow"].Add(this.index,
                                    new ResultData(this.index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, lowBand, false, 0f));
                            }

                            lock (this.resultData["BandHigh"])
                            {
                                this.resultData["BandHigh"].Add(new ResultData(this.index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, highBand, false, 0f));
                            }
                            lock (this.dicResultData["BandHigh"])
                            {
                                this.dicResultData["BandHigh"].Add(this.index,
                                    new ResultData(this.index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, highBand, false, 0f));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD Calculate StudyData - " + ex.ToString());
            }
        }

        /// <summary>
        /// Sums the squared distance of each window value from e, divides by period rather than by
        /// the number of values and takes the square root. For example, values 1 and 3 with e = 2
        /// give a sum of 2; with period 10 that is sqrt(0.2), about 0.447.
        /// </summary>
        private float StdDev(float e, List<float> vals)
        {
            try
            {
                double temp = 0.0;

                // An empty window leaves the sum at 0, so the result is 0.
                vals.ForEach(x => temp += (x - e) * (x - e));

                // Because period is raised from 0 to 1 before recalculation and set to 10 by
                // ValidateParamter, the divisor is not 0 on those paths.
                temp /= period;
                temp = Math.Sqrt(temp);
                // The double is converted to float through its string form; a NaN or infinite
                // value also goes this way.
                return Convert.ToSingle(temp.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD StdDev - " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Returns every MACD entry equal to the lowest value, so equal lows all come back. It
        /// returns an empty list when there are no entries, and null if the key lookup throws.
        /// </summary>
        public List<ResultData> MinValueData()
        {
            try
            {
                return this.resultData[key].Where(p => p.Result == this.resultData[key].Min(q => q.Result)).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD MinValue - " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Same as MinValueData, but for the highest MACD value.
        /// </summary>
        public List<ResultData> MaxValueData()
        {
            try
            {
                return this.resultData[key].Where(p => p.Result == this.resultData[key].Max(q => q.Result)).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD MinValue - " + ex.ToString());
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Resets the study to its state before any calculation. It must run before a full rebuild,
        /// because the index-keyed dictionaries reject a second entry under the same index.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // A fresh window is needed because band calculation assumes the window holds only
                // values from the current run.
                this.temp = new List<float>();
                if (this.resultData != null)
                {
                    foreach (List<ResultData> item in this.resultData.Values)
                    {
                        item.Clear();
                    }

                    foreach (Dictionary<int, ResultData> item in this.dicResultData.Values)
                    {
                        item.Clear();
                    }

                    // index starts again at 1, matching the constructor's starting value, so a
                    // rebuild reuses the same indexes.
                    this.index = 1;
                    // The child averages may not exist yet if ValidateParamter has not run; each
                    // one that exists is cleared so its next value starts from an empty history.
                    if (this.SMvgAvg != null)
                    {
                        this.SMvgAvg.ClearResultData();
                    }

                    if (this.LMvgAvg != null)
                    {
                        this.LMvgAvg.ClearResultData();
                    }

                    if (this.MvgAvg != null)
                    {
                        this.MvgAvg.ClearResultData();
                    }
                }

                // Also cleared when resultData is null, so GetMinMaxValue returns the -9999
                // defaults instead of reading results.
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "BBMACD Clear Result Data - " + ex.ToString());
            }
        }

        /// <summary>
        /// index has already been advanced past the newest bar, so index - 1 is the newest bar's
        /// index.
        /// </summary>
        private bool getDataIndex(ResultData resultData)
        {
            return resultData.Index == this.index - 1;
        }

        private bool getLongDataIndex(ResultData resultData)
        {
            return resultData.Index == this.index - 1;
        }

        private bool getShortDataIndex(ResultData resultData)
        {
            return resultData.Index == this.index - 1;
        }

        /// <summary>
        /// Lets List.ForEach compute each bar and then move index on, just as the single-bar
        /// AddData does.
        /// </summary>
        private void CalculateStudyDataAndIncrement(GraphDataItem graphDataItem)
        {
            this.CalculateStudyData(graphDataItem);
            this.index++;
        }

        #region Variable

        /// <summary>
        /// Window of recent MACD values used for the band spread. It grows until bands start and
        /// then keeps a fixed length; UpdateData swaps only its newest value.
        /// </summary>
        private List<float> temp;

        private string key;

        private string displayname;

        /// <summary>
        /// Short average of the input; set by ValidateParamter.
        /// </summary>
        private IStudy SMvgAvg;

        private IStudy LMvgAvg;

        /// <summary>
        /// Signal average over the MACD values; its current value is the middle of the bands.
        /// </summary>
        private IStudy MvgAvg;

        private Parameters param;

        /// <summary>
        /// Excluded from serialization, so a deserialized instance has no result dictionary;
        /// ClearResultData checks it for null.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// Band width multiplier; it stays 1.1 until the setter or ValidateParamter changes it.
        /// </summary>
        private double deviation = 1.1;

        private Constants.AverageType avgType;

        private Constants.AverageType shortType;

        private Constants.AverageType longType;

        /// <summary>
        /// Divisor in StdDev and period of the signal average; ValidateParamter sets it to 10.
        /// </summary>
        private uint period;

        private uint shortPeriod;

        private uint longPeriod;

        private string input;

        /// <summary>
        /// Set here and again in each constructor. It is also used as the lock object for every
        /// read and write of the stored bars.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> dataList = new List<GraphDataItem>();

        /// <summary>
        /// Index given to the next new bar's results. It starts at 1, rises after each added bar
        /// and goes back to 1 in ClearResultData.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// Reference to the result dictionary taken after each calculation; LastResultData copies
        /// its keys from it.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastData;

        /// <summary>
        /// Storage behind dicResultData: series key, then bar index, then entry.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> resultDataByIndex;

        private string calculateKey = string.Empty;
        #endregion
    }
}
