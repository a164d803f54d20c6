/*
 * Computes a Know Sure Thing oscillator over a series of OHLCV bars and keeps it, together with a
 * moving average of it, for charting off the price panel. Each bar's input value is pushed into
 * four rolling windows, one per rate-of-change period. The four percent changes are combined with
 * weights 4, 3, 2 and 1 into one value per bar, and that value is fed to a MovingAverage study.
 * Results go to both an ordered list and an index-keyed dictionary under the keys "KST" and
 * "MinMaxValue". ValidateParamter must run before bars are processed, because it builds the
 * windows, the moving average and the start index that AddData, Calculate, UpdateData and Replace
 * rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Threading;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;


namespace Pelralix.TradeTiger.Indicators
{
    #region Chart Studies Class
    /// <summary>
    /// Chart study that implements IStudy; fields marked NonSerialized are skipped by binary
    /// serialization, so only the key, names, parameters, periods and windows are written.
    /// </summary>
    [Serializable]
    public class KnowSureThings : IStudy
    {
        #region Variable

        private string key;
        private string displayname;
        private Parameters param;

        /// <summary>
        /// Result series in arrival order: "KST" holds the oscillator and "MinMaxValue" holds the
        /// moving average's latest value for each bar that produced one.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicResultsLocal;

        /// <summary>
        /// Same two series keyed by bar index, so one bar's entry can be looked up or overwritten
        /// without scanning the list.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResultDataLocal;

        /// <summary>
        /// Snapshot of ResultData taken at the end of Calculate and UpdateData, served by
        /// LastResultData.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicResultDataLastLocal;

        /// <summary>
        /// 1-based index of the next bar to process; it is raised after each bar, so after a bar is
        /// handled the newest result carries index - 1.
        /// </summary>
        private int index = 1;
        private Constants.AverageType studyType;
        private uint period;
        private string input;
        private uint period01;
        private uint period02;
        private uint period03;
        private uint period04;
        /// <summary>
        /// Largest of the four ROC periods; no result is stored until index reaches it, which is
        /// the first bar where every window can be full.
        /// </summary>
        private int startIndex;
        /// <summary>
        /// Rolling windows of input values, one per ROC period; Roc trims each to its period.
        /// </summary>
        private List<float> temp01;
        private List<float> temp02;
        private List<float> temp03;
        private List<float> temp04;
        /// <summary>
        /// Built anew by every ValidateParamter call, so its results restart whenever parameters
        /// are revalidated.
        /// </summary>
        private IStudy MvgAvg;
        #endregion Variable

        #region Constructor
        /// <summary>
        /// Only the key, the name, an empty parameter set and empty result containers are created
        /// here; periods, windows and the moving average stay unset until ValidateParamter runs.
        /// </summary>
        public KnowSureThings()
        {
            this.Study = Constants.StudyType.KnowSureThings;
            this.key = "KST";
            this.displayname = "KnowSureThings";
            this.param = new Parameters();
            this.data = new List<GraphDataItem>();

            // Both series keys are created up front so AddData, ClearResultData and the min and
            // max readers can index them without a presence check.
            this.dicResultsLocal = new Dictionary<string, List<ResultData>>();
            this.dicResultsLocal.Add(this.key, new List<ResultData>());
            this.dicResultsLocal.Add("MinMaxValue", new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData[this.key] = new Dictionary<int, ResultData>();
            this.dicResultData["MinMaxValue"] = new Dictionary<int, ResultData>();
        }

        #endregion Constructor

        #region Properties
        /// <summary>
        /// Setter replaces the whole index-keyed container, so AddData and Replace then expect
        /// "KST" and "MinMaxValue" entries in the new value.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this.dicResultDataLocal; }
            set { this.dicResultDataLocal = value; }
        }

        /// <summary>
        /// key is used for the Unique Study key
        /// </summary>
        [Browsable(false)]
        public string StudyKey
        {
            get { return this.key; }
        }
        /// <summary>
        /// key is used to Display Study Name
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get { return this.displayname; }
        }
        /// <summary>
        /// key is used to set various study params
        /// </summary>
        [Browsable(false)]
        public Parameters Parameter
        {
            get { return this.param; }
            set { this.param = value; }
        }

        [NonSerialized]
        List<GraphDataItem> data;
        /// <summary>
        /// Temp Holding OHLCV Data for Calculation
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        /// <summary>
        /// add ohlcv data to "Data" for calculation
        /// </summary>
        /// <param name="dataItems"></param>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                // A null list is ignored and keeps the current bars; any other list replaces them,
                // and parameters are revalidated under the same lock, which renews the windows and
                // the moving average.
                if (dataItems != null)
                    lock (this.data)
                    {
                        this.data.Clear();
                        this.data.AddRange(dataItems);
                        this.ValidateParamter();
                    }
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.AddData " + ex.ToString());
            }
        }

        /// <summary>
        /// after Calculate Get ResultData List
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Returns a new dictionary built by StudyHelper.CloneResults on each access, or an
                // empty one when there are no local results.
                Dictionary<string, List<ResultData>> dicTemp = new Dictionary<string, List<ResultData>>();

                if (this.dicResultsLocal != null)
                    dicTemp = StudyHelper.CloneResults(this.dicResultsLocal);
                return dicTemp;
            }
        }

        /// <summary>
        /// List Of Previous Data
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Empty dictionary until Calculate or UpdateData has stored a snapshot.
                Dictionary<string, List<ResultData>> dicTemp = new Dictionary<string, List<ResultData>>();

                if (this.dicResultDataLastLocal != null)
                    dicTemp = StudyHelper.CloneResults(this.dicResultDataLastLocal);
                return dicTemp;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Stores the field and the parameter entry; ValidateParamter later reads the type back
        /// from the parameters and uses it for the moving average.
        /// </summary>
        [Category("Parameters"), DisplayName("Avg Type")]
        public Constants.AverageType AvgType
        {
            get { return this.studyType; }
            set
            {
                this.studyType = value;
                this.param.SetValue("AvgType", value);
            }
        }

        [Category("Parameters"), DisplayName("Avg Period"), Description("Value should be Min 2 to Max 1000")]
        public uint Period
        {
            get { return this.period; }
            set
            {
                // Values outside 2 to 1000 are replaced by the current value, so setting 1 or 1500
                // leaves the period as it was, and the parameter entry is rewritten with that
                // unchanged value.
                if (value < 2 || value > 1000)
                    value = this.period;
                this.period = value;
                this.param.SetValue("Period", value);
            }
        }

        [Category("Parameters"), DisplayName("Roc Period 1"), Description("Value should be Min 2 to Max 1000")]
        public uint Period1
        {
            get { return this.period01; }
            set
            {
                // Same range rule as Period: an out-of-range value keeps the previous ROC period.
                if (value < 2 || value > 1000)
                    value = this.period01;
                this.period01 = value;
                this.param.SetValue("Period1", value);
            }
        }

        [Category("Parameters"), DisplayName("Roc Period 2"), Description("Value should be Min 2 to Max 1000")]
        public uint Period2
        {
            get { return this.period02; }
            set
            {
                if (value < 2 || value > 1000)
                    value = this.period02;
                this.period02 = value;
                this.param.SetValue("Period2", value);
            }
        }

        [Category("Parameters"), DisplayName("Roc Period 3"), Description("Value should be Min 2 to Max 1000")]
        public uint Period3
        {
            get { return this.period03; }
            set
            {
                if (value < 2 || value > 1000)
                    value = this.period03;
                this.period03 = value;
                this.param.SetValue("Period3", value);
            }
        }

        [Category("Parameters"), DisplayName("Roc Period 4"), Description("Value should be Min 2 to Max 1000")]
        public uint Period4
        {
            get { return this.period04; }
            set
            {
                if (value < 2 || value > 1000)
                    value = this.period04;
                this.period04 = value;
                this.param.SetValue("Period4", value);
            }
        }

        /// <summary>
        /// Name of the bar field read through GetValueByName for each bar; it is also given to the
        /// moving average as its input.
        /// </summary>
        [Category("Parameters"), TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get { return this.input; }
            set
            {
                this.input = value;
                this.param.SetValue("Input", value);
            }
        }
        /// <summary>
        /// After run Calculation error write "ErrorLog"
        /// </summary>
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// get DipslayType as Overlay, Grid, Study
        /// </summary>
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            // Always off chart: the oscillator is drawn in its own panel, not over price.
            get { return Constants.DisplayType.OffChart; }
        }

        /// <summary>
        /// give key that required for Intermediate interact 
        /// </summary>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// check the ProcessKey is available or not
        /// return true/false
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsProcessKey(string key)
        {
            // Tests the keys of the dictionary built by ResultData, which the constructor seeds
            // with "KST" and "MinMaxValue".
            return this.ResultData.ContainsKey(key);
        }

        /// <summary>
        /// get the result data by index and key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // `value` counts back from the last entry, where 0 is the newest. When `value`
                // is not below Count, 0 is returned.
                if (this.ResultData[key].Count > value)
                {
                    // Every ResultData access builds a fresh dictionary, so this line obtains it
                    // three times; with five entries and value 1, it returns the element at
                    // position 3, the second newest.
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.NthPrevious " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// get Study Name 
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sbName = new StringBuilder();
                try
                {
                    // Only the first letter of the average type's name is shown, followed by the
                    // average period, the four ROC periods and the input, giving the form
                    // "KST(<letter> 9 10 15 20 30 <input>)" for period 9 and ROC periods 10, 15,
                    // 20 and 30.
                    sbName = sbName.Append("KST(").Append(this.studyType.ToString().Substring(0, 1))
                        .Append(" ").Append(this.period).Append(" ").Append(this.period01)
                        .Append(" ").Append(this.period02).Append(" ").Append(this.period03)
                        .Append(" ").Append(this.period04).Append(" ").Append(this.input).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.OnGeneralException(this, "KnowSureThings.StudyName " + ex.ToString());
                }
                return sbName.ToString();
            }
        }

        /// <summary>
        /// Get the Last Calculated value with index key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float LastValue(string key)
        {
            try
            {
                // Reads the local list directly, not a copy; an empty series gives 0, and an
                // unknown key is caught and also gives 0.
                if (this.dicResultsLocal[key].Count() > 0)
                {
                    return this.dicResultsLocal[key].ElementAt(this.dicResultsLocal[key].Count - 1).Result;
                }
                else
                {
                    return 0;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.LastValue " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Return the Minimum Value
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            // Minimum over the "MinMaxValue" series, which holds moving average values rather than
            // the raw oscillator.
            get { return this.dicResultsLocal["MinMaxValue"].Min(x => x.Result); }
        }

        /// <summary>
        /// Return the Maximum Value
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get { return this.dicResultsLocal["MinMaxValue"].Max(x => x.Result); }
        }

        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        /// <summary>
        /// Incremental path for a newly closed bar: the bar is appended to the held data, processed
        /// once and the index advanced, without revalidating parameters.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            lock (this.data)
            {
                this.data.Add(graphDataItem);
            }
            this.AddData(graphDataItem, false);
            int tempIndex = Interlocked.Increment(ref this.index);
        }

        /// <summary>
        /// Lookup by date and time is not done; the method returns 0 for any input.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        public bool ValidateParamter()
        {
            try
            {
                // Parameters must hold Input, Period, Period1 to Period4 and AvgType; a missing
                // entry or a value that does not convert to an unsigned number is caught below and
                // makes the method return false.
                this.input = (string)this.param.GetValue("Input");
                this.period = Convert.ToUInt32(this.param.GetValue("Period").ToString());
                // The average period is raised to at least 2, so 0 or 1 from the parameters
                // becomes 2.
                this.period = this.period >= 2 ? this.period : 2;
                this.period01 = Convert.ToUInt32(this.param.GetValue("Period1").ToString());
                this.period02 = Convert.ToUInt32(this.param.GetValue("Period2").ToString());
                this.period03 = Convert.ToUInt32(this.param.GetValue("Period3").ToString());
                this.period04 = Convert.ToUInt32(this.param.GetValue("Period4").ToString());

                this.startIndex = Convert.ToInt32(Math.Max(this.period01, this.period02));
                this.startIndex = Convert.ToInt32(Math.Max(this.startIndex, this.period03));
                this.startIndex = Convert.ToInt32(Math.Max(this.startIndex, this.period04));
                this.studyType = (Constants.AverageType)this.param.GetValue("AvgType");
                // A new moving average replaces any earlier one, and its inputs are copied from
                // this study's input, period and type.
                this.MvgAvg = new MovingAverage();
                this.MvgAvg.Parameter.Add("Input", new Param(typeof(object), this.input));
                this.MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), this.period));
                this.MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.studyType));
                this.MvgAvg.ValidateParamter();

                // New, empty windows replace the old ones on every call, so any window history is
                // dropped and ROC values restart at 0 until each window fills again.
                this.temp01 = new List<float>((int)this.period01);
                this.temp02 = new List<float>((int)this.period02);
                this.temp03 = new List<float>((int)this.period03);
                this.temp04 = new List<float>((int)this.period04);
                // ROC periods are raised to at least 2 and the start index is taken again from the
                // raised values; with periods 10, 15, 20 and 30 the start index is 30.
                this.period01 = this.period01 < 2 ? 2 : this.period01;
                this.period02 = this.period02 < 2 ? 2 : this.period02;
                this.period03 = this.period03 < 2 ? 2 : this.period03;
                this.period04 = this.period04 < 2 ? 2 : this.period04;
                this.startIndex = Convert.ToInt32(Math.Max(this.period01, this.period02));
                this.startIndex = Convert.ToInt32(Math.Max(this.startIndex, this.period03));
                this.startIndex = Convert.ToInt32(Math.Max(this.startIndex, this.period04));

                return true;

            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.ValidateParamter " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Full recalculation: parameters are revalidated and every held bar is processed in order
        /// while the data lock is held, so AddData and UpdateData wait for the whole pass.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (this.data)
                {

                    this.ValidateParamter();
                    if (this.data.Count > 0)
                    {
                        // index and the stored result lists carry on from earlier calls; only
                        // ClearResultData resets them, while ValidateParamter renews the windows
                        // and the moving average.
                        this.data.ForEach(x =>
                        {
                            this.AddData(x, true);
                            Interlocked.Increment(ref this.index);
                        });
                        this.HasResultData = true;
                    }

                }
                // The snapshot is taken after the pass so LastResultData reflects all bars just
                // processed.
                lock (this.dicResultsLocal)
                    this.dicResultDataLastLocal = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.Calculate " + ex.ToString());
                this.HasResultData = false;
            }

        }

        public void Plot()
        {

        }

        /// <summary>
        /// With lastData true the newest held bar is processed as one more bar; with false
        /// parameters are only revalidated, which resets the windows and the moving average without
        /// computing anything.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    if (this.data.Count > 0)
                    {
                        GraphDataItem lastItem = null;
                        lock (this.data)
                        {
                            // The lock covers only reading the last bar; processing runs outside
                            // it.
                            lastItem = this.data.Last();
                        }
                        this.AddData(lastItem, true);
                        int tempIndex = Interlocked.Increment(ref this.index);

                    }
                }
                else
                {
                    this.ValidateParamter();
                }
                lock (this.dicResultsLocal)
                    this.dicResultDataLastLocal = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.Calculate " + ex.ToString());
            }
        }

        /// <summary>
        /// Core per-bar step: push the input value into each window, compute four ROC values and,
        /// once the start index is reached, store the weighted oscillator and the moving average
        /// value under the current index. The replace flag is not read here.
        /// </summary>
        private void AddData(GraphDataItem graphDataItem, bool replace)
        {
            try
            {
                // Any failure, including windows that were never built because ValidateParamter
                // has not run, is caught below and the bar yields no result.
                float sourceValue = graphDataItem.GetValueByName(this.input);
                this.temp01.Add(sourceValue);
                this.temp02.Add(sourceValue);
                this.temp03.Add(sourceValue);
                this.temp04.Add(sourceValue);

                // Each Roc call also trims its window to the period, so windows never grow past
                // their period.
                float roc1 = Roc(this.temp01, this.period01);
                float roc2 = Roc(this.temp02, this.period02);
                float roc3 = Roc(this.temp03, this.period03);
                float roc4 = Roc(this.temp04, this.period04);

                if (this.index >= this.startIndex)
                {
                    // Weighted sum divided by the total weight of 10; ROC values 2, 1, 0 and -1
                    // give (8 + 3 + 0 - 1) / 10 = 1.
                    float value = ((roc1 * 4) + (roc2 * 3) + (roc3 * 2) + (roc4 * 1)) / 10;

                    // The bar's Result is overwritten with the oscillator value before it is
                    // handed to the moving average, so the caller's item is changed too.
                    graphDataItem.Result = value;
                    this.MvgAvg.AddData(graphDataItem);
                    lock (this.dicResultsLocal[key])
                    {
                        this.dicResultsLocal[key].Add(new ResultData(this.index, graphDataItem.Date + " " + graphDataItem.Time, value, false, 0));
                    }
                    lock (this.dicResultData[key])
                    {
                        this.dicResultData[key][this.index] = new ResultData(this.index, graphDataItem.Date + " " + graphDataItem.Time, value, false, 0);
                    }

                    // The "MinMaxValue" entry is written only once the moving average has at least
                    // one result, so in the early bars that series can start at a later index than
                    // "KST".
                    if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count() > 0)
                    {
                        lock (this.dicResultsLocal["MinMaxValue"])
                        {
                            this.dicResultsLocal["MinMaxValue"].Add(new ResultData(this.index, graphDataItem.Date + " " + graphDataItem.Time, this.MvgAvg.LastValue(this.MvgAvg.StudyKey), false, 0));
                        }
                        lock (this.dicResultData["MinMaxValue"])
                        {

                            this.dicResultData["MinMaxValue"][this.index] = new ResultData(this.index, graphDataItem.Date + " " + graphDataItem.Time, this.MvgAvg.LastValue(this.MvgAvg.StudyKey), false, 0);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.calculate " + ex.ToString());
            }
        }


        /// <summary>
        /// Recomputes the newest bar in place after it changed, for example a forming candle: the
        /// last value in each window is overwritten instead of appended, and entries with index - 1
        /// are updated in place.
        /// </summary>
        private void Replace(GraphDataItem graphDataItem)
        {
            try
            {
                float sourceValue = graphDataItem.GetValueByName(this.input);
                // A window that is still empty throws here, and the exception is caught below so
                // no result changes.
                this.temp01[this.temp01.Count - 1] = sourceValue;
                this.temp02[this.temp02.Count - 1] = sourceValue;
                this.temp03[this.temp03.Count - 1] = sourceValue;
                this.temp04[this.temp04.Count - 1] = sourceValue;

                float roc1 = Roc(this.temp01, this.period01);
                float roc2 = Roc(this.temp02, this.period02);
                float roc3 = Roc(this.temp03, this.period03);
                float roc4 = Roc(this.temp04, this.period04);


                // Uses the same start index test as AddData, so a bar that produced no result when
                // added produces none when replaced.
                if (this.index >= this.startIndex)
                {
                    float value = ((roc1 * 4) + (roc2 * 3) + (roc3 * 2) + (roc4 * 1)) / 10;

                    graphDataItem.Result = value;
                    // The moving average is told to replace its newest bar, so LastValue below
                    // returns the recomputed average.
                    this.MvgAvg.UpdateData(graphDataItem);

                    ResultData data;
                    lock (this.dicResultsLocal[this.key])
                    {
                        // The newest stored entry has index - 1 because index was raised after
                        // that bar was added; the list is scanned for it by index.
                        data = this.dicResultsLocal[this.key].FirstOrDefault(x => x.Index == this.index - 1);
                    }

                    if (data != null)
                    {
                        data.Time = graphDataItem.Date + " " + graphDataItem.Time;
                        data.Result = value;
                    }


                    ResultData resultData;
                    // The dictionary lookup finds the same bar; if none is there, nothing is
                    // written to that series.
                    this.dicResultData[this.key].TryGetValue(this.index - 1, out resultData);

                    if (resultData != null)
                    {
                        resultData.Time = graphDataItem.Date + " " + graphDataItem.Time;
                        resultData.Result = value;

                    }
                    // The moving average entry is updated in place only when one exists for index
                    // - 1; no new entry is added here.
                    if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count() > 0)
                    {
                        lock (this.dicResultsLocal["MinMaxValue"])
                        {
                            data = this.dicResultsLocal["MinMaxValue"].FirstOrDefault(x => x.Index == this.index - 1);
                        }
                        if (data != null)
                        {
                            data.Time = graphDataItem.Date + " " + graphDataItem.Time;
                            data.Result = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                        }


                        this.dicResultData["MinMaxValue"].TryGetValue(this.index - 1, out resultData);

                        if (resultData != null)
                        {
                            resultData.Time = graphDataItem.Date + " " + graphDataItem.Time;
                            resultData.Result = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                        }


                    }
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.Replace " + ex.ToString());
            }
        }

        /// <summary>
        /// Percent change across a window of exactly period values: the oldest value is dropped
        /// once the count exceeds the period, then the change from the first to the last value is
        /// returned.
        /// </summary>
        private static float Roc(List<float> temp, uint period)
        {
            try
            {
                float value = 0;

                // Only one value is removed per call, which holds the window at period as long as
                // values are added one at a time.
                if (temp.Count() > period)
                {
                    temp.RemoveAt(0);
                }
                if (temp.Count() == period)
                {
                    // With period 3 and window 10, 11, 12 the result is (12 - 10) / 10 * 100 = 20;
                    // a zero first value gives 0 instead of a division by zero, and a window not
                    // yet full gives 0.
                    value = (temp[0] == 0) ? 0 : ((temp[(int)period - 1] - temp[0]) / temp[0]) * 100;
                }

                return value;
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(null, "KnowSureThings.Roc " + ex.ToString());
                return 0;
            }
        }


        /// <summary>
        /// get all Minimum Value Data 
        /// </summary>
        /// <returns></returns>
        public List<ResultData> MinValueData()
        {
            try
            {
                // Returns every "KST" entry equal to the minimum, so ties yield several entries;
                // on an error the result is null rather than an empty list.
                return this.dicResultsLocal[this.key].Where(x => x.Result == this.dicResultsLocal[this.key].Min(y => y.Result)).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(null, "KnowSureThings.MinValueData " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// get all Maximum value Data
        /// </summary>
        /// <returns></returns>
        public List<ResultData> MaxValueData()
        {
            try
            {
                // Same as MinValueData but for the maximum of the "KST" series.
                return this.dicResultsLocal[this.key].Where(x => x.Result == this.dicResultsLocal[this.key].Max(y => y.Result)).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(null, "KnowSureThings.MaxValueData " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Empties the current lists first, so any caller still holding them sees them cleared,
        /// then installs fresh containers, restarts index at 1, renews the windows and clears the
        /// moving average.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.dicResultsLocal != null)
                {
                    foreach (List<ResultData> item in this.dicResultsLocal.Values)
                    {
                        item.Clear();
                    }

                    foreach (Dictionary<int, ResultData> item in this.dicResultData.Values)
                    {
                        item.Clear();
                    }
                    this.index = 1;

                    this.dicResultsLocal[key] = new List<ResultData>();
                    this.dicResultsLocal["MinMaxValue"] = new List<ResultData>();
                    this.dicResultData[key] = new Dictionary<int, ResultData>();
                    this.dicResultData["MinMaxValue"] = new Dictionary<int, ResultData>();
                    temp01 =new List<float>();
                    temp02 = new List<float>();
                    temp03 = new List<float>();
                    temp04 = new List<float>();
                    if (this.MvgAvg != null)
                        this.MvgAvg.ClearResultData();

                }
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(null, "KnowSureThings.ClearResultData Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Range minimum and maximum for axis scaling, taken across both the "KST" and
        /// "MinMaxValue" series so the oscillator and its average fit together.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both when no result exists yet or no entry falls in the range.
            minVal = -9999f;
            maxVal = -9999f;

            List<float> values = new List<float>();

            if (!HasResultData) return;

            Dictionary<string, List<ResultData>> resultData;
            lock (this.dicResultsLocal)
            {
                // The scan runs on the dictionary returned by CloneResults while the local results
                // are locked.
                resultData = StudyHelper.CloneResults(this.dicResultsLocal);
            }

            foreach (KeyValuePair<string, List<ResultData>> item in resultData)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // The upper bound is endIndex + 1, so a range of 10 to 20 includes
                            // entries indexed 10 through 21.
                            List<ResultData> resultDatatem = item.Value.ToList().Where(x => x.Index >= startIndex && x.Index <= endIndex + 1).ToList();

                            if (resultDatatem != null)
                            {
                                if (resultDatatem.Count() > 0)
                                {
                                    values.Add(resultDatatem.Min(x => x.Result));
                                    values.Add(resultDatatem.Max(x => x.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.OnGeneralException(null, "KnowSureThings.GetMinMaxValue " + ex.ToString());
                }
            }

            // The per-series minima and maxima are reduced to one overall minimum and maximum.
            if (values.Count > 0)
            {
                minVal = values.Min();
                maxVal = values.Max();
            }
        }

        /// <summary>
        /// Replaces the newest held bar and recomputes its results in place; when no bar is held
        /// yet, nothing changes and only the snapshot is refreshed.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.data)
                {
                    if (this.data.Count > 0)
                    {
                        this.data[this.data.Count - 1] = graphDataItem;
                        this.Replace(graphDataItem);
                        this.HasResultData = true;
                    }
                }

                // The snapshot is refreshed after the replacement so LastResultData shows the
                // updated newest values.
                lock (this.dicResultsLocal)
                    this.dicResultDataLastLocal = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralException(this, "KnowSureThings.ReplaceData " + ex.ToString());
                this.HasResultData = false;
            }
        }



        #endregion Logical Function
    }
    #endregion
}
