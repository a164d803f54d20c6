namespace Pelralix.TradeTiger.Indicators
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Threading;
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

    /// <summary>
    /// Serializable Aroon oscillator study
    /// </summary>
    [Serializable]
    public class AroonOscillator : IStudy
    {
        /// <summary>Study unique key</summary>
        private string key;

        /// <summary>Display name of the study</summary>
        private string displayname;

        /// <summary>Parameters to be displayed in Properties window</summary>
        private Parameters param;

        /// <summary>
        /// vector that needs to be analysed
        /// </summary>
        private string input;

        /// <summary>Trend period</summary>
        private int period;

        /// <summary>Average Period</summary>
        private int avgPeriod;

        /// <summary>resultData</summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> di;

        /// <summary>resultData</summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dj;

        /// <summary>resultData</summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dk;
        private IStudy MvgAvg;
        private AverageType studyType;

        [NonSerialized]
        private List<GraphDataItem> dataItems = new List<GraphDataItem>();

        private List<GraphDataItem> tempList = new List<GraphDataItem>();

        private int index = 1;
        /// <summary>
        /// Initializes a new instance of the AroonOscillator class
        /// </summary>
        public AroonOscillator()
        {
            this.Study = Pelralix.TradeTiger.Global.Constants.StudyType.AroonOscillator;
            this.key = "Aroon Oscillator12";
            this.displayname = "Aroon Oscillator";
            param = new Parameters();
            this.dataItems = new List<GraphDataItem>();
            di = new Dictionary<string, List<ResultData>>();
            di.Add(key, new List<ResultData>());
            this.dj = new Dictionary<string, Dictionary<int, ResultData>>();
            // This adds through dicResultData, which returns dj, so dj must be created on the line
            // above first.
            this.dicResultData.Add(key, new Dictionary<int, ResultData>());
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.dataItems = new List<GraphDataItem>();
            di = new Dictionary<string, List<ResultData>>();
            di.Add(key, new List<ResultData>());
            this.dj = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dj.Add(key, new Dictionary<int, ResultData>());
        }
        /// <summary>
        /// Gets or sets entire study data
        /// </summary>
        [Browsable(false)]
       public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dj; }
            set { dj = value; }
        }
        /// <summary>
        /// Gets unique key name of the study
        /// </summary>
        [Browsable(false)]
        public string StudyKey
        {
            get { return this.key; }
        }

        /// <summary>
        /// Gets study name to be displayed
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return this.displayname;
            }
        }

        /// <summary>
        /// Gets or sets parameters to be used in properties window
        /// </summary>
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

        /// <summary>
        /// Gets data points of study
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.dataItems; }
        }

        /// <summary>
        /// Add data to study
        /// </summary>
        /// <param name="dataItem">new data</param>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.dataItems)
                {
                    // The whole bar list is replaced without recalculating. Calculate must be
                    // called afterwards to produce results.
                    this.dataItems.Clear();
                    this.dataItems.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData: " + ex.ToString());
            }
        }
        /// <summary>
        /// Gets final study result
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // This is a shallow copy. Callers get a new dictionary, but the ResultData lists
                // inside are the same instances that CalculateData appends to.
                Dictionary<string, List<ResultData>> lastResult = new Dictionary<string, List<ResultData>>();
                if (di != null)
                {
                    lastResult = new Dictionary<string, List<ResultData>>(di);
                }

                return lastResult;
            }
        }

        /// <summary>
        /// Gets last result data
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> lastResult = new Dictionary<string, List<ResultData>>();
                if (dk != null)
                {
                    lastResult = new Dictionary<string, List<ResultData>>(dk);
                }

                return lastResult;
            }
        }

        /// <summary>
        /// Gets or sets study type
        /// </summary>
        [Browsable(false)]
        public Pelralix.TradeTiger.Global.Constants.StudyType Study { get; set; }

        /// <summary>
        /// Gets or sets Error logging string
        /// </summary>
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Gets or sets the process key for thi study
        /// </summary>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Gets or sets type of moving average
        /// </summary>
        [Description("Type Of Moving Average")]
        [Category("Parameters")]
        public AverageType AvgType
        {
            get
            {
                return studyType;
            }

            set
            {
                studyType = value;
                // Each parameter setter also writes to Parameter, because ValidateParamter reads
                // values back from there rather than from the fields.
                this.Parameter.SetValue("AvgType", value);
            }
        }

        /// <summary>
        /// Gets or sets Trend Period
        /// </summary>
        [Category("Parameters")]
        [Description("Trend Period")]
        public int Period
        {
            get
            {
                return period;
            }

            set
            {
                period = value;
                this.Parameter.SetValue("Period", value);
            }
        }

        /// <summary>
        /// Gets or sets period
        /// </summary>
        [Category("Parameters")]
        [Description("Average Period")]
        public int AvgPeriod
        {
            get
            {
                return avgPeriod;
            }

            set
            {
                avgPeriod = value;
                this.Parameter.SetValue("AvgPeriod", value);
            }
        }

        /// <summary>
        /// Gets or sets input field
        /// </summary>
        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Description("OHLC Input")]
        public string Input
        {
            get
            {
                return input;
            }

            set
            {
                input = value;
                this.Parameter.SetValue("Input", value);
            }
        }

        /// <summary>
        /// Gets study name
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder str2 = new StringBuilder();
                try
                {
                    // Only the first character of the average type's name is appended after the
                    // study name.
                    str2 = str2.Append("Aroon Oscillator".ToString()).Append(studyType.ToString().Substring(0, 1)).
                        Append(" ").Append(this.period).Append(" ").Append(this.avgPeriod).Append(" ").Append(input).Append(" ");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "StudyName" + ex.ToString());
                }

                return str2.ToString();
            }
        }

        /// <summary>
        /// Gets last value regardless of timestamps
        /// </summary>
        /// <param name="key">process key</param>
        /// <returns>OHLC value</returns>
        public float LastValue(string key)
        {
            try
            {
                if (this.di[key].Count > 0)
                {
                    return this.di[key].ElementAt(this.di[key].Count - 1).Result;
                }

                return 0;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString() ?? "");
                return 0;
            }
        }

        /// <summary>
        /// Gets minimum regardless of timestamp filtering
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min throws on an empty list, so this is valid only after at least one
            // full window has been calculated.
            get { return this.di[key].Min(af => af.Result); }
        }

        /// <summary>
        /// Gets maximum regardless of the timestamp filtering
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Like MinValue, this throws when no result has been produced yet.
                return this.di[key].Max(af => af.Result);
            }
        }

        /// <summary>
        /// Gets display type of the current study
        /// </summary>
        [Browsable(false)]
        public Pelralix.TradeTiger.Global.Constants.DisplayType DisplayType
        {
            get
            {
                return DisplayType.OnChart;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether result data is there
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }        

        /// <summary>
        /// To validate the process key.
        /// </summary>
        /// <param name="key">process key to be checked</param>
        /// <returns>returns true if the process key contains the given key, else false</returns>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Contains(key);
        }

        /// <summary>
        /// Provides access to the value of nth previous filtered on timestamp
        /// </summary>
        /// <param name="key">process key</param>
        /// <param name="value">value of N</param>
        /// <returns>OHLC value</returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // A value of 0 returns the last entry. When value is Count or more, 0 is
                // returned.
                if (this.di[key].Count > value)
                {
                    return this.di[key].ElementAt(di[key].Count - (value + 1)).Result;
                }

                return 0;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious:" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Add data to study
        /// </summary>
        /// <param name="data">new data</param>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.dataItems)
                {
                    this.dataItems.Add(data);
                }

                // The bar is calculated outside the dataItems lock, so only the list append is
                // serialized.
                this.CalculateNext(data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets value of result data at specific time
        /// </summary>
        /// <param name="dateTime">time stamp</param>
        /// <returns>result at the timestamp</returns>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// To validate the parameters before start of the calculation
        /// </summary>
        /// <returns>returns true if the parameters are valid, else false</returns>
        public bool ValidateParamter()
        {
            try
            {
                // These casts throw if a parameter is missing or has another type. In that case
                // the catch returns false, and the values read before the failure stay assigned.
                input = (string)this.Parameter.GetValue("Input");
                studyType = (AverageType)this.Parameter.GetValue("AvgType");
                this.period = (int)this.Parameter.GetValue("Period");
                this.avgPeriod = (int)this.Parameter.GetValue("AvgPeriod");
                // The moving-average study gets this study's Period, the default AvgType and a
                // single-space Input. Its own validation result is not used for the return value.
                MvgAvg = new MovingAverage();
                bool result = MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), this.period));
                bool result1 = MvgAvg.Parameter.Add("AvgType", new Param(typeof(AverageType), default(AverageType)));
                bool result2 = MvgAvg.Parameter.Add("Input", new Param(typeof(string), " "));
                bool proccss = MvgAvg.ValidateParamter();
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParameter:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// To calculate the study result
        /// </summary>
        public void Calculate()
        {
            // A full recalculation starts from an empty window, so bars left over from earlier
            // incremental calls do not shift the positions.
            this.tempList = new List<GraphDataItem>();
            this.index = 1;
            this.ClearResultData();
            lock (this.dataItems)
            {
                try
                {
                    this.dataItems.ForEach(af => this.CalculateNext(af));
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "Calculate" + ex.ToString());
                }
            }

            this.HasResultData = true;
            lock (this.di)
            {
                // This takes a snapshot of the results for LastResultData once the pass is
                // finished.
                this.dk = this.ResultData;
            }
        }

        private void CalculateData(GraphDataItem af)
        {
            float min = 0, max = 0, maxGap = 0, minGap = 0;
            try
            {
                this.tempList.Add(af);
                // A value is produced only when the window holds exactly period bars. RemoveAt(0)
                // below then drops the oldest bar, so the window slides one bar per call and the
                // first period - 1 bars yield no result.
                if (this.tempList.Count() == period)
                {
                    max = this.tempList.Max(af1 => af1.HPrice);
                    // On ties, IndexOf with the first match picks the earliest bar holding the
                    // extreme. That bar is the one furthest back in the window.
                    List<GraphDataItem> list = this.tempList.Where(af2 => af2.HPrice == max).ToList();
                    float lastMax = this.tempList.IndexOf(list.ElementAt(0));
                    lastMax++;
                    lastMax = period - lastMax;
                    // Float division, because lastMax is a float. With period 5 and the highest
                    // high at window position 2 (zero-based), lastMax becomes 3, then 5 - 3 = 2,
                    // so this gives (5 - 2) / 5 * 100 = 60. The newest bar scores 100 and the
                    // oldest bar scores 100 / period.
                    float greatestGap = ((period - lastMax) / period) * 100;
                    min = this.tempList.Min(af3 => af3.LPrice);
                    List<GraphDataItem> list2 = this.tempList.Where(af4 => af4.LPrice == min).ToList();
                    lastMax = this.tempList.IndexOf(list2.ElementAt(0));
                    lastMax++;
                    lastMax = period - lastMax;
                    // This uses the same scaling as greatestGap, applied to the lowest low. With
                    // period 5 and the low at position 4 (the newest bar), this is 100.
                    minGap = ((period - lastMax) / period) * 100;
                    // The oscillator value ranges from 100/period - 100 to 100 - 100/period. For
                    // example, 60 - 100 = -40 with the numbers above.
                    float finalVale = greatestGap - minGap;
                    lock (this.di[key])
                    {
                        this.di[key].Add(new ResultData(index, af.Date.ToString() + " " + af.Time, finalVale, false, 0f));
                    }

                    lock (this.dicResultData[key])
                    {
                        // The index is the dictionary key, so adding an index that is already
                        // present throws. The catch below then logs it, and the bar's entry in di
                        // is already written.
                        this.dicResultData[key].Add(index, new ResultData(this.index, af.Date.ToString() + " " + af.Time, finalVale, false, 0f));
                    }

                    // The oldest bar is removed only after both results are stored, so the same
                    // window feeds both the high and the low scans.
                    this.tempList.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate_Data" + ex.ToString());
            }
        }

        /// <summary>
        /// To calculate the study result with an option of last data
        /// </summary>
        /// <param name="lastData">bool value</param>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    // Enumerable.Last throws when dataItems is empty. That exception is caught
                    // below.
                    GraphDataItem af = this.dataItems.Last();
                    this.CalculateNext(af);
                }
                else
                {
                    this.Calculate();
                }

                lock (this.di)
                {
                    this.dk = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate" + ex.ToString());
            }
        }

        /// <summary>
        /// To plot result data
        /// </summary>
        public void Plot()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// To clear the study result
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (di != null)
                {
                    foreach (List<ResultData> temList in di.Values)
                    {
                        temList.Clear();
                    }

                    foreach (Dictionary<int, ResultData> dictResult in this.dicResultData.Values)
                    {
                        dictResult.Clear();
                    }
                }

                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData" + ex.ToString());
            }
        }

        /// <summary>
        /// Gets min max value of the indicator 
        /// from any date to any date
        /// </summary>
        /// <param name="startIndex">staring index</param>
        /// <param name="endIndex">end index</param>
        /// <param name="minVal">output: min value</param>
        /// <param name="maxVal">output: max value</param>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both outputs when there are no results or no entries fall in
            // the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> output = new List<float>();
            Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
            {
                return;
            }

            lock (di)
            {
                // The dictionary is copied under the lock so that enumerating it is not affected
                // by later changes to di. The lists themselves are locked one at a time below.
                result = new Dictionary<string, List<ResultData>>(di);
            }

            foreach (KeyValuePair<string, List<ResultData>> tempList in result)
            {
                try
                {
                    if (tempList.Value.Count > 0)
                    {
                        lock (tempList.Value)
                        {
                            // The upper bound is endIndex + 1, so one index past endIndex is
                            // included.
                            List<ResultData> returnData =
                                tempList.Value.ToList().Where(af => af.Index >= startIndex && af.Index <= endIndex + 1).ToList();

                            if (returnData != null)
                            {
                                if (returnData.Count() > 0)
                                {
                                    output.Add(returnData.Min(af => af.Result));
                                    output.Add(returnData.Max(af => af.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "GetMinMaxValue" + ex.ToString());
                }
            }

            if (output.Count() > 0)
            {
                minVal = output.Min();
                maxVal = output.Max();
            }
        }

        /// <summary>
        /// To calculate new data and update result data
        /// </summary>
        /// <param name="data">new completed data item</param>
        public void UpdateData(GraphDataItem data)
        {
            throw new NotSupportedException();
        }

        private void CalculateNext(GraphDataItem af)
        {
            this.CalculateData(af);
            // The index advances once per calculated bar, on both the full and incremental paths.
            Interlocked.Increment(ref this.index);
        }

    }




}
