/*
 * Computes Bollinger band series over a stream of chart data items. Each item feeds an inner
 * moving-average study and a rolling window of the last period input values, and once the average
 * has a value, the window's population standard deviation scaled by Deviation gives the band
 * offsets. Results go into three named series, each kept twice: once as a list for ordered access
 * and once as an index-keyed dictionary for direct lookup, both stamped with a running 1-based
 * index. ValidateParamter must run before any calculation because it loads the parameters and
 * builds the moving average. Calculate rebuilds every series from dataList, while AddData,
 * Calculate(true) and UpdateData extend or rewrite the newest point, and each pass ends by keeping
 * a cloned snapshot for LastResultData.
 */
namespace Pelralix.TradeTiger.Indicators
{
    #region --Header Files--
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using Global;
    using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;
    #endregion

    /// <summary>
    /// Bollinger band study behind the IStudy contract. It is binary-serializable, but the fields
    /// marked NonSerialized come back null after deserialization because neither the constructor
    /// nor field initializers run then; the ResultData and LastResultData getters tolerate a null
    /// store.
    /// </summary>
    [Serializable]
    public class BollingerBand : IStudy
    {
        #region --Private Members--

        /// <summary>
        /// Study key, also used as the dictionary key of the middle series in both result stores.
        /// </summary>
        private string key;
        private string displayname;
        private Parameters param;

        /// <summary>
        /// Live per-series result lists keyed by "Upper", the study key and "Lower"; callers
        /// outside receive only clones through ResultData.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// Same entries as resultData but keyed by point index, so UpdateData can reach the newest
        /// entry without scanning the list.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> indexedResultData;

        /// <summary>
        /// Clone of resultData taken at the end of every full or incremental calculation, returned
        /// by LastResultData.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> backupResultData;

        /// <summary>
        /// Inner moving-average study, created only in ValidateParamter. Until then, every
        /// calculation path hits a null reference inside its try block and only logs.
        /// </summary>
        private IStudy MvgAvg;

        private string input;

        /// <summary>
        /// Rolling window of raw input values. CalculateValues trims it back to period entries
        /// after each add, and the newest period of them feed the standard deviation.
        /// </summary>
        private List<float> temp;
        /// <summary>
        /// Moving-average values, one per point that had an average. Only its last element is read,
        /// as the mean for StandardDeviation, and it grows untrimmed until ClearResultData replaces
        /// it.
        /// </summary>
        private List<float> tempAverage;

        private Constants.AverageType studyType;
        private uint period;

        private float deviation;

        /// <summary>
        /// 1-based index stamped on the next result entries. Callers increment it after each
        /// CalculateValues call, so index - 1 is always the index of the last point processed;
        /// ClearResultData resets it to 1.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// Raw data items; every method that changes or reads it in bulk locks on this list.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> dataList = new List<GraphDataItem>();
        #endregion


        #region --Constructor--
        /// <summary>
        /// Creates the three empty series in both stores so that later code can index them by name
        /// without checking whether they exist.
        /// </summary>
        public BollingerBand()
        {
            this.Study = Constants.StudyType.BollingerBand;
            this.key = "BBAND";
            this.displayname = "Bollinger Band";
            this.param = new Parameters();
            this.dataList = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.resultData.Add("Upper", new List<ResultData>());
            this.resultData.Add(this.key, new List<ResultData>());
            this.resultData.Add("Lower", new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add("Upper", new Dictionary<int, ResultData>());
            this.dicResultData.Add("Lower", new Dictionary<int, ResultData>());
            this.dicResultData.Add(this.key, new Dictionary<int, ResultData>());
        }
        #endregion


        #region --IStudy Members--

        /// <summary>
        /// Setter exists so the index-keyed store can be swapped as a whole; ClearResultData does
        /// this through the property.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return this.indexedResultData;
            }

            set
            {
                this.indexedResultData = value;
            }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return this.key;
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return this.displayname;
            }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get
            {
                return this.param;
            }

            set
            {
                this.param = value;
            }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this.dataList;
            }
        }

        /// <summary>
        /// Replace all Raw Data and reset the calculated data of that Study
        /// </summary>
        /// <param name="dataItem">Raw Data</param>
        public void AddData(List<GraphDataItem> dataItem)
        {
            // Replaces the raw data and empties all results under the dataList lock, but does not
            // recalculate; Calculate() has to follow for results to exist again.
            try
            {
                lock (this.dataList)
                {
                    this.dataList.Clear();
                    this.dataList.AddRange(dataItem);
                    this.ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "AddData(List<GraphDataItem> dataItem) : " + ex.ToString());
            }
        }

        /// <summary>
        /// Get Calculated Data 
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            // Returns a fresh dictionary from StudyHelper.CloneResults, or an empty one when the
            // store is null, so callers never hold the live lists.
            get
            {
                Dictionary<string, List<ResultData>> backupRes = new Dictionary<string, List<ResultData>>();
                if (this.resultData != null)
                {
                    backupRes = StudyHelper.CloneResults(this.resultData);
                }

                return backupRes;
            }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets last Calculated Data before Changing Property
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            // Same cloning as ResultData, but over the snapshot kept after the last calculation.
            get
            {
                Dictionary<string, List<ResultData>> backupRes = new Dictionary<string, List<ResultData>>();
                if (this.backupResultData != null)
                {
                    backupRes = StudyHelper.CloneResults(this.backupResultData);
                }

                return backupRes;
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

        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        [DisplayName("Avg Type")]
        [Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get
            {
                return this.studyType;
            }

            // The value is also stored in the Parameters bag; the inner moving average only sees
            // it after ValidateParamter rebuilds it.
            set
            {
                this.studyType = value;
                this.param.SetValue("AVGTYPE", value);
            }
        }

        [Category("Parameters")]
        [DisplayName("Avg Period")]
        [Description("Value should be Min 2 to Max 1000")]
        public uint AvgPeriod
        {
            get
            {
                return this.period;
            }

            // Out-of-range values fall back to the current period. For example, setting 1 while
            // the period is 20 keeps 20, and 20 is written to the Parameters bag again.
            set
            {
                if (value < 2 || value > 1000)
                {
                    value = this.period;
                }

                this.period = value;
                this.param.SetValue("PERIOD", value);
            }
        }

        [Category("Parameters")]
        [Description("Value should be Min 0.1 to Max 100")]
        public float Deviation
        {
            get
            {
                return this.deviation;
            }

            // Same fallback as AvgPeriod. Setting 0.05 while the deviation is 2 keeps 2.
            set
            {
                if (value < 0.1 || value > 100)
                {
                    value = this.deviation;
                }

                this.deviation = value;
                this.param.SetValue("DEVIATION", value);
            }
        }

        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get
            {
                return this.input;
            }

            // Name of the value read from each data item through GetValueByName, both here and in
            // the inner moving average.
            set
            {
                this.input = value;
                this.param.SetValue("INPUT", value);
            }
        }

        // <summary>
        /// To find unique Indicator required to calculate this study
        /// </summary>
        [Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OnChart; }
        }

        /// <summary>
        /// Get Value From ProcessKey
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsProcessKey(string key)
        {
            // Plain string equality, so a null ProcessKey matches only a null key.
            return this.ProcessKey == key;
        }

        /// <summary>
        /// Get Current Nth Previous Data (Not from ResultData)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public float NthPrevious(string key, int value)
        {
            // An unknown series name throws KeyNotFoundException, which is caught and logged, and
            // 0 is returned.
            try
            {
                // value 0 returns the newest entry and 1 the one before. When Count is value or
                // less, 0 is returned.
                if (this.resultData[key].Count > value)
                {
                    return (float)this.resultData[key].ElementAt(this.resultData[key].Count - (value + 1)).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, ex.ToString() ?? "");
                return 0;
            }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // Builds "BBAND", the first letter of the average type name, then period,
                // deviation and input separated by commas, and a closing parenthesis. For example,
                // a type starting with S, period 20, deviation 2 and input X give
                // "BBANDS,20,2,X)".
                StringBuilder name = new StringBuilder();

                try
                {
                    name.Append("BBAND")
                    .Append(this.studyType.ToString().Substring(0, 1))
                    .Append(',')
                    .Append(this.AvgPeriod)
                    .Append(',')
                    .Append(this.Deviation)
                    .Append(',')
                    .Append(input)
                    .Append(')');
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Add(this, "get_StudyName : " + ex.ToString());
                }

                return name.ToString();
            }
        }

        /// <summary>
        /// Get Last Current Calculated Value (Not From ResultData)
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float LastValue(string key)
        {
            try
            {
                // Returns 0 when the series is empty, or when the name is unknown after logging.
                if (this.resultData[key].Count > 0)
                {
                    return (float)this.resultData[key][this.resultData[key].Count - 1].Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "LastValue : " + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Reads only the series stored under the study key. Unlike LastValue, nothing here
                // is caught.
                return this.resultData[this.key].Min(o => (float)o.Result);
            }
        }

        [Browsable(false)]

        public float MaxValue
        {
            get
            {
                return this.resultData[this.key].Max(o => (float)o.Result);
            }
        }

        /// <summary>
        /// Add each Raw Data (Raw Data from Creator)
        /// </summary>
        /// <param name="graphDataItem">Raw Data</param>
        public void AddData(GraphDataItem graphDataItem)
        {
            // Appends the item, computes its band values at once, then advances index. The order
            // matters because CalculateValues stamps entries with the index current at call time.
            try
            {
                lock (this.dataList)
                {
                    this.dataList.Add(graphDataItem);
                }

                this.CalculateValues(graphDataItem);
                index += 1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "AddData(GraphDataItem graphDataItem) : " + ex.ToString());
            }
        }

        /// <summary>
        /// Get Calculated Data for Particular Date Time (Not from ResultData)
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// To Validate Study Parameters before calculation
        /// </summary>
        public bool ValidateParamter()
        {
            // Reloads the fields from the Parameters bag written by the property setters, so
            // values set through the properties only take effect in calculation after this call.
            try
            {
                this.temp = new List<float>((int)this.period);
                this.tempAverage = new List<float>((int)this.period);

                this.input = (string)this.param.GetValue("INPUT");
                this.period = Utility.UintTryParse(this.param.GetValue("PERIOD").ToString());
                this.studyType = (Constants.AverageType)this.param.GetValue("AVGTYPE");
                this.deviation = Utility.FloatTryParse(this.param.GetValue("DEVIATION").ToString());

                // Initalize Study
                this.MvgAvg = new MovingAverage();

                // The moving average is configured with the same period, type and input, so its
                // values are the means the bands are centred on. The Add and ValidateParamter
                // results are not checked.
                bool periodParam = this.MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), this.period));
                bool typeParam = this.MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.studyType));
                bool inputParam = this.MvgAvg.Parameter.Add("Input", new Param(typeof(object), this.input));
                bool result = this.MvgAvg.ValidateParamter();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "ValidateParamter : " + ex.ToString());
            }

            // Returns true whether or not the setup above threw; failures only reach the log.
            return true;
        }

        /// <summary>
        /// Initial Calculation of Study
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (this.dataList)
                {
                    // Clearing first resets index to 1 and restarts the window lists, so replaying
                    // dataList rebuilds every series with indices 1..N.
                    this.ClearResultData();

                    if (this.dataList.Count > 0)
                    {
                        // Each item goes through CalculateValues and then advances index, exactly
                        // as if the items had arrived one at a time.
                        this.dataList.ForEach(this.CalculateLastData);

                        this.HasResultData = true;
                    }
                }

                lock (this.resultData)
                {
                    // The ResultData getter returns a clone, so the snapshot does not change when
                    // later points are added.
                    this.backupResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "Calculate : " + ex.ToString());
                this.HasResultData = false;
            }
        }

        private void CalculateValues(GraphDataItem graph)
        {
            // Adds one new point. The moving average is fed first so that its last value already
            // includes this point when it is read below.
            try
            {
                // Feed the point to the moving average
                this.MvgAvg.AddData(graph);

                // Bring the point value in the temporary value list
                this.temp.Add(graph.GetValueByName(this.input));

                // ...if we have more values than this.period...
                if (this.temp.Count > this.period)
                {
                    // ...delete oldest value from temporary list
                    this.temp.RemoveAt(0);
                }

                // ...if moving average is calculated...
                if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                {
                    // The moving average's newest value is the centre of the band for this point.
                    float average = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                    this.tempAverage.Add(average);
                    // GetRange needs at least period values in temp. With fewer, it throws, the
                    // catch logs it and no band entry is added for this point, though tempAverage
                    // has already grown.
                    int prd = (int)this.period;
                    float temp1 = this.StandardDeviation(this.tempAverage.Last(), this.temp.GetRange(this.temp.Count - prd, prd));

                    // calculate bollinger bands
                    float bbLower = average - temp1 * this.deviation;
                    // Example: an average of 3, a deviation of about 1.633 and a Deviation of 2
                    // give bands at about 3 - 3.266 and 3 + 3.266.
                    float bbUpper = average + temp1 * this.deviation;

                    // and add them to Bollinger band lists
                    lock (this.resultData["Upper"])
                    {
                        // The list entry and the dictionary entry are built as two separate
                        // objects, which is why CalculateNew must rewrite both of them. The time
                        // label is the item's Date text, a space, then its Time.
                        this.resultData["Upper"].Add(new ResultData(this.index, graph.Date.ToString() + " " + graph.Time, bbUpper, false, 0));
                    }

                    // Dictionary.Add throws on a duplicate index, so index has to advance between
                    // calls.
                    lock (this.dicResultData["Upper"])
                    {
                        this.dicResultData["Upper"].Add(this.index, new ResultData(this.index, graph.Date.ToString() + " " + graph.Time, bbUpper, false, 0));
                    }

                    // The series under the study key receives bbLower and the "Lower" series
                    // receives the average; the Min and Max members read only the study-key
                    // series.
                    lock (this.resultData[this.key])
                    {
                        this.resultData[this.key].Add(new ResultData(this.index, graph.Date.ToString() + " " + graph.Time, bbLower, false, 0));
                    }

                    lock (this.dicResultData[this.key])
                    {
                        this.dicResultData[this.key].Add(this.index, new ResultData(this.index, graph.Date.ToString() + " " + graph.Time, bbLower, false, 0));
                    }

                    lock (this.resultData["Lower"])
                    {
                        this.resultData["Lower"].Add(new ResultData(this.index, graph.Date.ToString() + " " + graph.Time, average, false, 0));
                    }

                    lock (this.dicResultData["Lower"])
                    {
                        this.dicResultData["Lower"].Add(this.index, new ResultData(this.index, graph.Date.ToString() + " " + graph.Time, average, false, 0));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "CalculateValues : " + ex.ToString());
            }
        }

        private void CalculateNew(GraphDataItem graph)
        {
            try
            {
                // Rewrites the newest point in place instead of adding one. The moving average is
                // updated with the same item first so its last value reflects the revised data.
                this.MvgAvg.UpdateData(graph);

                // With fewer than period values in the window, no band entry can exist yet. For
                // example, period 20 with 19 values returns here.
                if (this.temp.Count <= (int)(this.period - 1))
                {
                    return;
                }

                // The revised value goes into position period - 1 of the window, and the standard
                // deviation below again takes the last period entries.
                this.temp.Insert((int)this.period - 1, graph.GetValueByName(this.input));

                if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                {
                    float average = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                    // Only the last element of tempAverage is used as the mean, and it is the one
                    // read below.
                    this.tempAverage.Insert(this.tempAverage.Count - 1, average);
                    int prd = (int)this.period;
                    float temp1 = this.StandardDeviation(this.tempAverage.Last(), this.temp.GetRange(this.temp.Count - prd, prd));

                    // calculate bollinger bands
                    float bbLower = average - temp1 * this.deviation;
                    float bbUpper = average + temp1 * this.deviation;

                    ResultData item;
                    lock (this.resultData["Upper"])
                    {
                        // Looks up the list entry stamped with index - 1, which is the last point
                        // processed; a miss leaves the list unchanged.
                        item = this.resultData["Upper"].FirstOrDefault(this.CheckValueIndex);
                    }

                    if (item != null)
                    {
                        item.Time = graph.Date.ToString() + " " + graph.Time;
                        item.Result = bbUpper;
                    }

                    // The indexer throws KeyNotFoundException when the last point produced no band
                    // entry. The catch then logs it, and the remaining series are not updated.
                    item = this.dicResultData["Upper"][this.index - 1];
                    if (item != null)
                    {
                        item.Time = graph.Date.ToString() + " " + graph.Time;
                        item.Result = bbUpper;
                    }

                    lock (this.resultData[this.key])
                    {
                        item = this.resultData[this.key].FirstOrDefault(this.CheckValueIndex2);
                    }

                    if (item != null)
                    {
                        item.Time = graph.Date.ToString() + " " + graph.Time;
                        item.Result = bbLower;
                    }

                    item = this.dicResultData[this.key][this.index - 1];
                    if (item != null)
                    {
                        item.Time = graph.Date.ToString() + " " + graph.Time;
                        item.Result = bbLower;
                    }

                    lock (this.resultData["Lower"])
                    {
                        item = this.resultData["Lower"].FirstOrDefault(this.CheckValueIndex3);
                    }

                    if (item != null)
                    {
                        item.Time = graph.Date.ToString() + " " + graph.Time;
                        item.Result = average;
                    }

                    item = this.dicResultData["Lower"][this.index - 1];
                    if (item != null)
                    {
                        item.Time = graph.Date.ToString() + " " + graph.Time;
                        item.Result = average;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "CalculateValues : " + ex.ToString());
            }
        }

        /// <summary>
        /// Population standard deviation of a around the given mean, dividing by period rather than
        /// by a.Count. The two are equal when a comes from GetRange(…, period).
        /// </summary>
        private float StandardDeviation(float average, List<float> a)
        {
            try
            {
                double sum = 0;

                // Example: a mean of 3 with values 1, 3, 5 and a period of 3 gives squares 4, 0, 4
                // summing to 8; 8 / 3 ≈ 2.667, and its square root ≈ 1.633.
                a.ForEach(o => sum += (o - average) * (o - average));

                sum = sum / this.period;

                sum = Math.Sqrt(sum);
                return float.Parse(sum.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "StandardDeviation(float average, List<float> a) : " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Final Output of All Calculation which would be shown Chart
        /// </summary>
        public void Plot()
        {
            return;
        }

        /// <summary>
        /// New Data Requested or Update Last Request
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                // true processes only the newest item already in dataList. Calling it after
                // AddData(GraphDataItem) would compute that item a second time, under the next
                // index.
                if (lastData)
                {
                    GraphDataItem lastGraph = null;

                    if (this.dataList.Count > 0)
                    {
                        lock (this.dataList)
                        {
                            // Only the read of the last item is locked; the calculation runs
                            // outside the lock.
                            lastGraph = this.dataList.Last();
                        }

                        this.CalculateValues(lastGraph);
                        index += 1;
                    }
                }
                else
                {
                    // false rebuilds everything from dataList, and that path already stores its
                    // own snapshot before the one below.
                    this.Calculate();
                }

                lock (this.resultData)
                {
                    this.backupResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "Calculate(bool lastData) : " + ex.ToString());
            }
        }

        public List<ResultData> MinValueData()
        {
            try
            {
                // Returns every entry equal to the series minimum, so ties all appear; an empty
                // series gives an empty list.
                return this.resultData[this.key].Where(this.IsMatchMinValue).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "MinValueData : " + ex.ToString());
                return null;
            }
        }

        public List<ResultData> MaxValueData()
        {
            try
            {
                return this.resultData[this.key].Where(this.IsMatchMaxValue).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "MinValueData : " + ex.ToString());
                return null;
            }
        }

        public void ClearResultData()
        {
            try
            {
                // Empties the lists first, then installs new ones, resets index and both windows,
                // and hands the moving average an empty data list through its list AddData. A
                // period of 0 is raised to 1 so StandardDeviation never divides by zero.
                if (this.resultData != null)
                {
                    foreach (List<ResultData> res in this.resultData.Values)
                    {
                        res.Clear();
                    }

                    foreach (Dictionary<int, ResultData> res in this.dicResultData.Values)
                    {
                        res.Clear();
                    }

                    this.index = 1;

                    this.resultData["Upper"] = new List<ResultData>();
                    this.resultData[this.key] = new List<ResultData>();
                    this.resultData["Lower"] = new List<ResultData>();
                    this.dicResultData["Lower"] = new Dictionary<int, ResultData>();
                    this.dicResultData["Upper"] = new Dictionary<int, ResultData>();
                    this.dicResultData[this.key] = new Dictionary<int, ResultData>();

                    if (this.MvgAvg != null)
                    {
                        this.MvgAvg.AddData(new List<GraphDataItem>());
                    }

                    this.temp = new List<float>();
                    this.tempAverage = new List<float>();

                    // Maintain Continuty as Strict
                    this.period = this.period == 0 ? 1 : this.period;
                }

                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "GetMinMaxValue(int startIndex, int endIndex) : " + ex.ToString());
            }
        }

        /// <summary>
        /// Get Min and Max value of Result Data Dictionary 
        /// </summary>
        /// <param name="startIndex">Starting Value Index (Not DateTime)</param>
        /// <param name="endIndex">Finishing Value Index(Not Datetime)</param>
        /// <returns></returns>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 for both outputs signals that there was no data or no entry in range.
            minVal = -9999;
            maxVal = -9999;

            List<float> minMaxInternalData = new List<float>();

            Dictionary<string, List<ResultData>> backupRes = new Dictionary<string, List<ResultData>>();

            if (!this.HasResultData)
            {
                return;
            }

            // The scan below works on a clone, so the live series are locked only while copying.
            lock (this.resultData)
            {
                backupRes = StudyHelper.CloneResults(this.resultData);
            }

            foreach (KeyValuePair<string, List<ResultData>> item in backupRes)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // Both bounds are inclusive and the end is widened by one. For
                            // example, a start of 10 and an end of 12 select indices 10 through
                            // 13.
                            List<ResultData> dataIndex = item.Value.ToList().Where(o => o.Index >= startIndex && o.Index <= endIndex + 1).ToList();

                            if (dataIndex != null)
                            {
                                if (dataIndex.Count() > 0)
                                {
                                    minMaxInternalData.Add(dataIndex.Min(o => (float)o.Result));
                                    minMaxInternalData.Add(dataIndex.Max(o => (float)o.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Add(this, "GetMinMaxValue(int startIndex, int endIndex) : " + ex);
                }
            }

            // Combines the per-series minima and maxima, so the result spans all three series
            // together.
            if (minMaxInternalData.Count > 0)
            {
                minVal = minMaxInternalData.Min();
                maxVal = minMaxInternalData.Max();
            }
        }

        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                // Rewrites the newest point under the dataList lock and marks results as present,
                // then refreshes the snapshot just as the other calculation paths do.
                lock (this.dataList)
                {
                    this.CalculateNew(graphDataItem);
                    this.HasResultData = true;
                }

                lock (this.resultData)
                {
                    this.backupResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Add(this, "UpdateData(GraphDataItem graphDataItem) : " + ex.ToString());
                this.HasResultData = false;
            }
        }

        /// <summary>
        /// ForEach callback for Calculate(); it pairs each computation with the index step.
        /// </summary>
        private void CalculateLastData(GraphDataItem graph)
        {
            this.CalculateValues(graph);
            index += 1;
        }

        /// <summary>
        /// Matches the entry of the last point processed; CheckValueIndex2 and CheckValueIndex3
        /// apply the same test to the other two series.
        /// </summary>
        private bool CheckValueIndex(ResultData x)
        {
            return x.Index == this.index - 1;
        }

        private bool CheckValueIndex2(ResultData x)
        {
            return x.Index == this.index - 1;
        }

        private bool CheckValueIndex3(ResultData x)
        {
            return x.Index == this.index - 1;
        }

        private bool IsMatchMinValue(ResultData x)
        {
            float val = (float)x.Result;
            // The minimum is recomputed over the study-key series for each element tested.
            return val == this.resultData[this.key].Min(o => (float)o.Result);
        }

        private bool IsMatchMaxValue(ResultData x)
        {
            float val = (float)x.Result;
            return val == this.resultData[this.key].Max(o => (float)o.Result);
        }
        #endregion
    }
}
