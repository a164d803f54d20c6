/*
 * Computes a rate-of-change study over chart bars and smooths it with a moving average, keeping
 * both as two result series keyed "ROC" and "MA". The property setters store each parameter in a
 * Parameters bag, and ValidateParamter reads them back and builds the MovingAverage; it must run
 * before bars are processed. Bars arrive either as a whole list (AddData of a list, then
 * Calculate) or one at a time (AddData of an item, UpdateData for the forming bar), and every bar
 * goes through AddAndCalculate. AddAndCalculate keeps a sliding window of input values and appends
 * results tagged with a 1-based bar index. Results are held both as ordered lists and as per-index
 * dictionaries, and a snapshot taken after each calculation is served as LastResultData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// The result stores and source bars are marked NonSerialized, so a formatter that honors the
    /// attribute restores them as null; the window, the moving average and the index are not marked
    /// and are carried along with the parameters.
    /// </summary>
    [Serializable]
    public class RateOfChange : IStudy
    {
        /// <summary>
        /// Fixed to "ROC"; it names the study and is also the key of the rate-of-change series in
        /// both result stores, the other series being "MA".
        /// </summary>
        private string key;
        private string displayname;
        private Parameters param;
        /// <summary>
        /// Series name to results in the order they were produced; read directly by LastValue and
        /// the min/max members, and through ResultData by NthPrevious.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dictResultData;
        /// <summary>
        /// Series name to results keyed by bar index, so the entry for a given bar can be found and
        /// edited in place by UpdateAndCalculate.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> resultDataBarWise;
        /// <summary>
        /// Snapshot of ResultData taken at the end of a successful calculation or update; served by
        /// LastResultData.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;
        private Constants.AverageType studyType;
        /// <summary>
        /// Distance in bars between the two values compared; the window in temp holds periodROC + 1
        /// values.
        /// </summary>
        private uint periodROC;
        /// <summary>
        /// Period handed to the moving average; as a public field it can be written without the
        /// 2..1000 check that AvgPeriod applies.
        /// </summary>
        public uint avgperiod;
        private String input;
        /// <summary>
        /// Sliding window of the latest input values, oldest first, never longer than periodROC +
        /// 1; null until ValidateParamter or ClearResultData creates it.
        /// </summary>
        private List<float> temp;
        /// <summary>
        /// Moving average fed each ROC value; created in ValidateParamter and null before that.
        /// </summary>
        private IStudy MvgAvg = null;
        /// <summary>
        /// 1-based number of the bar to be processed next; it is advanced after every processed
        /// bar, whether or not that bar produced a result, so result indexes match bar positions.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Source bars; the list instance is also the lock that guards them.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> dataItems = new List<GraphDataItem>();
        /// <summary>
        /// Initializes a new instance of the <see cref="RateOfChange"/> class.
        /// </summary>
        public RateOfChange()
        {
            this.Study = Constants.StudyType.RateOfChange;
            this.key = "ROC";
            this.displayname = "ROC";
            this.param = new Parameters();
            this.dataItems = new List<GraphDataItem>();
            this.dictResultData = new Dictionary<string, List<ResultData>>();
            // Both series exist from the start, so lookups by key do not fail before the first
            // calculation.
            this.dictResultData.Add(this.key, new List<ResultData>());
            this.dictResultData.Add("MA", new List<ResultData>());
            // Goes through the dicResultData property, which writes resultDataBarWise.
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData[this.key] = new Dictionary<int, ResultData>();
            this.dicResultData["MA"] = new Dictionary<int, ResultData>();
        }

        /// <summary>
        /// Gets or sets the dic result data.
        /// </summary>
        /// <value>The dic result data.</value>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this.resultDataBarWise; }
            set { this.resultDataBarWise = value; }
        }

        /// <summary>
        /// Gets the study key.
        /// </summary>
        /// <value>The study key.</value>
        [Browsable(false)]
        public string StudyKey
        {
            get { return this.key; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        [Browsable(false)]
        public string DisplayName
        {
            get { return this.displayname; }
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        [Browsable(false)]
        public Parameters Parameter
        {
            get { return this.param; }
            set { this.param = value; }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.dataItems; }
        }

        /// <summary>
        /// Adds the data.
        /// </summary>
        /// <param name="dataItems">The data items.</param>
        public void AddData(List<GraphDataItem> dataItems)
        {
            // Replaces the whole bar list and drops every result without recalculating; Calculate
            // must run afterwards to rebuild them. A null list makes AddRange throw after the old
            // bars are already cleared, and the exception is only logged.
            try
            {
                lock (this.dataItems)
                {
                    this.dataItems.Clear();
                    this.dataItems.AddRange(dataItems);
                    this.ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the result data.
        /// </summary>
        /// <value>The result data.</value>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Returns what StudyHelper.CloneResults builds from the current results, or an
                // empty dictionary when the field is null.
                Dictionary<string, List<ResultData>> dictTemp = new Dictionary<string, List<ResultData>>();
                if (this.dictResultData != null)
                {
                    dictTemp = StudyHelper.CloneResults(this.dictResultData);
                }

                return dictTemp;
            }
        }

        /// <summary>
        /// Gets the last result data.
        /// </summary>
        /// <value>The last result data.</value>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Empty until a calculation or update has stored a snapshot.
                Dictionary<string, List<ResultData>> dictTemp = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                {
                    dictTemp = StudyHelper.CloneResults(this.lastResultData);
                }

                return dictTemp;
            }
        }

        /// <summary>
        /// Gets or sets the error log.
        /// </summary>
        /// <value>The error log.</value>
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Gets or sets the study.
        /// </summary>
        /// <value>The study.</value>
        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Gets or sets the type of the study.
        /// </summary>
        /// <value>The type of the study.</value>
        [Category("Parameters")]
        [DisplayName("Study Type")]
        public Constants.AverageType StudyType
        {
            get { return studyType; }
            set
            {
                this.studyType = value;
                // Stored in the Parameters bag under "Type", the key ValidateParamter reads back.
                this.param.SetValue("Type", value);
            }
        }

        /// <summary>
        /// Gets or sets the avg period.
        /// </summary>
        /// <value>The avg period.</value>
        [DisplayName("Avg Period")]
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 1000")]
        public uint AvgPeriod
        {
            get { return avgperiod; }
            set
            {
                // A value outside 2..1000 keeps the previous period, and that value is still
                // written to the bag. E.g. with 14 set, assigning 1 leaves 14 and stores 14 under
                // "Period". Before any valid value has been set, the previous value is 0.
                if (value > 1000 || value < 2)
                {
                    value = this.avgperiod;
                }

                avgperiod = value;
                this.param.SetValue("Period", value);
            }
        }

        /// <summary>
        /// Gets or sets the ROC period.
        /// </summary>
        /// <value>The ROC period.</value>
        [DisplayName("ROC Period")]
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 1000")]
        public uint ROCPeriod
        {
            get { return periodROC; }
            set
            {
                // Same clamp as AvgPeriod: a value outside 2..1000 keeps the current periodROC,
                // which is then stored under "PeriodROC".
                if (value > 1000 || value < 2)
                {
                    value = this.periodROC;
                }

                this.periodROC = value;
                this.param.SetValue("PeriodROC", value);
            }
        }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        /// <value>The input.</value>
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
        public String Input
        {
            get
            {
                return this.input;
            }
            set
            {
                // Name of the bar value that the window reads through GetValueByName; stored under
                // "Input".
                this.input = value;
                this.param.SetValue("Input", value);
            }
        }

        /// <summary>
        /// Gets or sets the process key.
        /// </summary>
        /// <value>The process key.</value>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Determines whether [is process key] [the specified key].
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// 	<c>true</c> if [is process key] [the specified key]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey == key;
        }

        /// <summary>
        /// Nthes the previous.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                int count;
                // The key must exist. value counts back from the newest entry, so 0 returns the
                // last entry and 1 the one before it. A value not below Count returns 0.
                if (this.ResultData[key].Count() > value)
                {
                    if (int.TryParse(value.ToString(), out count))
                    {
                        count++;
                        // Each ResultData access calls StudyHelper.CloneResults again. With Count
                        // 5 and value 2, count becomes 3 and ElementAt(2) is read. A negative
                        // value passes the Count test but points past the end, so ElementAt throws
                        // and the catch returns 0.
                        return this.ResultData[key].ElementAt(this.ResultData[key].Count() - count).Result;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Gets the type of the display.
        /// </summary>
        /// <value>The type of the display.</value>
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        /// <summary>
        /// Gets the name of the study.
        /// </summary>
        /// <value>The name of the study.</value>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    sb.Append("ROC");
                    // Builds, for an average type whose name begins with S, ROC period 14 and
                    // average period 9, "ROC_S_14_9_" followed by the input name and a closing
                    // parenthesis; only the first letter of the average type is used.
                    sb.Append("_")
                      .Append(this.studyType.ToString().Substring(0, 1))
                      .Append("_")
                      .Append(this.ROCPeriod)
                      .Append("_")
                      .Append(this.AvgPeriod)
                      .Append("_")
                      .Append(this.input)
                      .Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "StudyName " + ex.ToString());
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the Lastvalue.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float LastValue(string key)
        {
            try
            {
                // Reads the internal list directly. An empty series gives 0; an unknown key throws
                // KeyNotFoundException, which is logged and also gives 0.
                if (this.dictResultData[key].Count > 0)
                {
                    return this.dictResultData[key].ElementAt(this.dictResultData[key].Count - 1).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "LastValue " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Gets the min value of all data entries
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Only the ROC series is considered. Enumerable.Min throws
                // InvalidOperationException on an empty list and nothing here catches it, so
                // callers need at least one result.
                var lst = this.dictResultData[key];
                return lst.Min(o => o.Result);
            }
        }

        /// <summary>
        /// Gets the max value of all data entries
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Same rule as MinValue: only the ROC series is used, and at least one result is
                // required.
                var lst = this.dictResultData[key];
                return lst.Max(o => o.Result);
            }
        }

        /// <summary>
        /// Set to true by Calculate and UpdateData on success and cleared by ClearResultData;
        /// GetMinMaxValue returns its sentinel while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Adds the data.
        /// </summary>
        /// <param name="graphDataItem">The graph data item.</param>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.dataItems)
                {
                    this.dataItems.Add(graphDataItem);
                }

                // The bar is processed incrementally against the current window, and the increment
                // that follows moves index to the next bar's number. Unlike UpdateData, this path
                // changes neither HasResultData nor lastResultData.
                this.AddAndCalculate(graphDataItem);
                int i = ++this.index;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the value at the specified date time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns></returns>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Validates the paramter.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                //getting study parameter
                this.input = (String)this.param.GetValue("Input");

                //getting study paramaeter
                this.periodROC = Convert.ToUInt32(this.param.GetValue("PeriodROC").ToString());

                this.avgperiod = Convert.ToUInt32(this.param.GetValue("Period").ToString());
                // Each bag entry is converted or cast; a missing or wrongly typed entry throws,
                // which is logged and makes the method return false.
                this.studyType = (Constants.AverageType)this.param.GetValue("Type");

                //Creating study parameter
                this.MvgAvg = new MovingAverage();
                // The moving average reads its input "Value" and takes its period and type from
                // this study; these entries go into its own Parameters before its ValidateParamter
                // runs.
                bool isInput = this.MvgAvg.Parameter.Add("Input", new Param(typeof(object), new KeyValuePair<Type, object>(typeof(string), "Value")));
                bool isValidPeriod = this.MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), new KeyValuePair<Type, object>(typeof(uint), this.avgperiod)));
                bool isValidType = this.MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), new KeyValuePair<Type, object>(typeof(Constants.AverageType), this.studyType)));
                bool isValid = this.MvgAvg.ValidateParamter();

                // Creates a fresh window with capacity periodROC; AddAndCalculate grows it to
                // periodROC + 1. Existing results and index are not reset here.
                this.temp = new List<float>((int)this.periodROC);
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParamter " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (this.dataItems)
                {
                    // Full rebuild under the dataItems lock: every result is dropped, index
                    // returns to 1 and each bar runs through the window in order. With no bars,
                    // HasResultData stays false from ClearResultData.
                    this.ClearResultData();
                    if (this.dataItems.Count > 0)
                    {
                        this.dataItems.ForEach(this.AddAndCalculateNext);
                        this.HasResultData = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate " + ex.ToString());
                this.HasResultData = false;
            }

            // The snapshot is replaced only after a rebuild that had bars; otherwise
            // lastResultData keeps its previous contents.
            if (this.HasResultData)
            {
                lock (this.dictResultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
        }

        /// <summary>
        /// Plots this instance.
        /// </summary>
        public void Plot()
        {
        }

        /// <summary>
        /// Calculates the specified last data.
        /// </summary>
        /// <param name="lastData">if set to <c>true</c> [last data].</param>
        public void Calculate(bool lastData)
        {
            try
            {
                // When true, the newest bar in dataItems runs through the window as a new bar,
                // just as AddData of an item does, but without appending it to the list. When
                // false, the results are only cleared. In both cases the snapshot is refreshed
                // afterwards, so after false it holds empty series.
                if (lastData)
                {
                    if (this.dataItems.Count > 0)
                    {
                        GraphDataItem item = null;
                        lock (this.dataItems)
                        {
                            item = this.dataItems.Last();
                        }

                        {
                            this.AddAndCalculate(item);
                            int i = ++this.index;
                        }
                    }
                }
                else
                {
                    this.ClearResultData();
                }

                lock (this.dictResultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate " + ex.ToString());
            }
        }

        /// <summary>
        /// Adds the specified graph data item.
        /// </summary>
        /// <param name="graphDataItem">The graph data item.</param>
        private void AddAndCalculate(GraphDataItem graphDataItem)
        {
            try
            {
                if (this.temp != null && graphDataItem != null)
                {
                    // Null bars and bars seen before temp exists are skipped, and the caller still
                    // advances index for them.
                    temp.Add(graphDataItem.GetValueByName(this.input));

                    // Once full, the window keeps exactly periodROC + 1 values by dropping the
                    // oldest.
                    if (this.temp.Count > this.periodROC + 1)
                    {
                        this.temp.RemoveAt(0);
                    }

                    if (this.temp.Count == this.periodROC + 1)
                    {
                        // Percent change from the oldest to the newest value in the window, or 0
                        // when the oldest is 0. E.g. periodROC 2 with inputs 100, 105, 110 gives
                        // (110 - 100) / 100 * 100 = 10. A fourth input of 99 drops 100 and gives
                        // (99 - 105) / 105 * 100, about -5.71.
                        float value = (this.temp[0] == 0 ? 0 : ((this.temp[(int)this.periodROC] - this.temp[0]) / this.temp[0]) * 100);
                        // The ROC is written onto the caller's bar, the same object held in
                        // dataItems, before that bar is handed to the moving average configured
                        // with input "Value".
                        graphDataItem.Result = value;
                        this.MvgAvg.AddData(graphDataItem);
                        lock (this.dictResultData[this.key])
                        {
                            // The list and the bar-wise dictionary each get their own ResultData
                            // object with the same values. The first result belongs to bar
                            // periodROC + 1, e.g. index 3 when periodROC is 2. Adding a bar index
                            // that is already in the dictionary throws, and the catch below logs
                            // it.
                            this.dictResultData[this.key].Add(new ResultData(
                                this.index,
                                graphDataItem.Date.ToString() + " " + graphDataItem.Time,
                                value,
                                false,
                                0f));
                        }

                        lock (this.dicResultData[this.key])
                        {
                            this.dicResultData[this.key].Add(this.index, new ResultData(
                                this.index,
                                graphDataItem.Date.ToString() + " " + graphDataItem.Time,
                                value,
                                false,
                                0f));
                        }

                        // An MA entry is written only once the moving average has a value, so the
                        // MA series starts later than the ROC series and uses the same bar indexes
                        // where it exists.
                        if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                        {
                            lock (this.dictResultData["MA"])
                            {
                                this.dictResultData["MA"].Add(new ResultData(
                                    this.index,
                                    graphDataItem.Date.ToString() + " " + graphDataItem.Time,
                                    this.MvgAvg.LastValue(this.MvgAvg.StudyKey),
                                    false,
                                    0f));
                            }

                            lock (this.dicResultData["MA"])
                            {
                                this.dicResultData["MA"].Add(this.index, new ResultData(
                                    this.index,
                                    graphDataItem.Date.ToString() + " " + graphDataItem.Time,
                                    this.MvgAvg.LastValue(this.MvgAvg.StudyKey),
                                    false,
                                    0f));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. A bar that fails here still leaves its
                // value in the window, but its results may be written only in part or not at all.
                GeneralEvents.Reference.RaiseOnLogger(this, "AddAndCalculate " + ex.ToString());
            }
        }

        /// <summary>
        /// Updates the and calculate.
        /// </summary>
        /// <param name="graphDataItem">The graph data item.</param>
        private void UpdateAndCalculate(GraphDataItem graphDataItem)
        {
            try
            {
                // While the window is not yet full there is no result for the forming bar, and its
                // value is not stored either.
                if (this.temp.Count <= this.periodROC)
                {
                    return;
                }

                // The newest slot is overwritten rather than appended, because the forming bar
                // replaces the last processed bar. E.g. the window 100, 105, 110 with an updated
                // input of 112 becomes 100, 105, 112 and gives 12.
                this.temp[(int)periodROC] = graphDataItem.GetValueByName(this.input);
                if (this.temp.Count == this.periodROC + 1)
                {
                    float value = (this.temp[0] == 0 ? 0 : ((this.temp[(int)this.periodROC] - this.temp[0]) / this.temp[0]) * 100);
                    graphDataItem.Result = value;
                    this.MvgAvg.UpdateData(graphDataItem);

                    // index already points past the last processed bar, so index - 1 is that bar's
                    // entry in the bar-wise dictionary. A missing index throws
                    // KeyNotFoundException, which the catch logs.
                    var resultData = this.dicResultData[this.key][this.index - 1];
                    if (resultData != null)
                    {
                        resultData.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                        resultData.Result = value;
                    }

                    if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                    {
                        if (this.dictResultData["MA"] != null)
                        {
                            // The MA entry for the same bar is refreshed with the moving average's
                            // latest value after its UpdateData call.
                            var resultMA = this.dicResultData["MA"][this.index - 1];
                            if (resultMA != null)
                            {
                                resultMA.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                                resultMA.Result = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "UpdateAndCalculate " + ex.ToString());
            }
        }

        /// <summary>
        /// Mins the value data.
        /// </summary>
        /// <returns></returns>
        public List<ResultData> MinValueData()
        {
            try
            {
                // Returns every ROC result equal to the series minimum, so all ties come back.
                // NMin recomputes the minimum for each element, and an empty series gives an empty
                // list.
                return this.dictResultData[key].Where(NMin).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "MinValueData " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Maxes the value data.
        /// </summary>
        /// <returns></returns>
        public List<ResultData> MaxValueData()
        {
            try
            {
                // Same as MinValueData, but for the maximum, through NMax.
                return this.dictResultData[key].Where(NMax).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "MaxValueData " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Clears the result data.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.dictResultData != null)
                {
                    // The old lists are emptied before the dictionaries are replaced with fresh
                    // ones holding both series.
                    foreach (var val in this.dictResultData.Values)
                    {
                        val.Clear();
                    }

                    // Resetting index and the window makes the next bar start again as bar 1 with
                    // an empty window.
                    this.index = 1;
                    this.dictResultData = new Dictionary<string, List<ResultData>>();
                    this.dictResultData.Add(this.key, new List<ResultData>());
                    this.dictResultData.Add("MA", new List<ResultData>());
                    this.temp = new List<float>((int)this.periodROC);

                    if (this.MvgAvg != null)
                    {
                        // The moving average receives a null list through its AddData; the cast
                        // selects the list overload.
                        MvgAvg.AddData((List<GraphDataItem>)null);
                    }

                    // A zero period becomes 1 here, after the window above was already created
                    // with the old capacity.
                    this.periodROC = (this.periodROC == 0 ? 1 : this.periodROC);
                    this.avgperiod = (this.avgperiod == 0 ? 1 : this.avgperiod);

                    this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                    this.dicResultData[this.key] = new Dictionary<int, ResultData>();
                    this.dicResultData["MA"] = new Dictionary<int, ResultData>();
                }

                // Runs even when dictResultData is null, in which case nothing else is reset.
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the minimum and maximum value.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="endIndex">End index.</param>
        /// <param name="minVal">Minimum value.</param>
        /// <param name="maxVal">Maximum value.</param>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 in both outputs means there was nothing to measure: either no result data or
            // no entries in the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> lst = new List<float>();
            Dictionary<string, List<ResultData>> dictTemp = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
            {
                return;
            }

            // Works on what StudyHelper.CloneResults returns, taken while dictResultData is
            // locked.
            lock (this.dictResultData)
            {
                dictTemp = StudyHelper.CloneResults(this.dictResultData);
            }

            foreach (var keyVal in dictTemp)
            {
                try
                {
                    if (keyVal.Value.Count > 0)
                    {
                        lock (keyVal.Value)
                        {
                            // Both series are included, and the range is inclusive at both ends
                            // plus one bar past endIndex: startIndex 10 and endIndex 20 take
                            // indexes 10 to 21.
                            List<ResultData> rd = keyVal.Value.ToList().Where(o => o.Index >= startIndex && o.Index <= endIndex + 1).ToList();
                            if (rd != null)
                            {
                                if (rd.Count() > 0)
                                {
                                    lst.Add(rd.Min(o => o.Result));
                                    lst.Add(rd.Max(o => o.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "GetMinMaxValue " + ex.ToString());
                }
            }

            if (lst.Count > 0)
            {
                // The overall range is the lowest and highest of the per-series minima and maxima;
                // e.g. ROC -3..8 and MA -1..5 give -3 and 8.
                minVal = lst.Min();
                maxVal = lst.Max();
            }
        }

        /// <summary>
        /// Updates the specified graph data item.
        /// </summary>
        /// <param name="graphDataItem">The graph data item.</param>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.dataItems)
                {
                    if (this.dataItems.Count > 0)
                    {
                        {
                            // The forming bar replaces the last bar in the list, and only the
                            // newest result is recomputed. With no bars nothing happens and
                            // HasResultData keeps its value.
                            this.dataItems.RemoveAt(this.dataItems.Count - 1);
                            this.dataItems.Add(graphDataItem);
                            this.UpdateAndCalculate(graphDataItem);
                            this.HasResultData = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "UpdateData " + ex.ToString());
                this.HasResultData = false;
            }

            // The snapshot is refreshed whenever HasResultData is true, including when the bar
            // list was empty but the flag was already true.
            if (this.HasResultData)
            {
                lock (this.dictResultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
        }

        /// <summary>
        /// Adds and calculates the item, then moves to the next index.
        /// </summary>
        /// <param name="item">The item.</param>
        private void AddAndCalculateNext(GraphDataItem item)
        {
            // Used by Calculate's ForEach inside the dataItems lock. The index advance keeps each
            // bar's number equal to its 1-based position in dataItems.
            this.AddAndCalculate(item);
            int i = ++this.index;
        }

        /// <summary>
        /// Ns the min.
        /// </summary>
        /// <param name="o">The object.</param>
        private bool NMin(ResultData o)
        {
            // Scans the whole ROC series on every call, so filtering with it takes about n squared
            // comparisons for n results.
            float val = o.Result;
            var lst = this.dictResultData[key];
            return val == lst.Min(o1 => o1.Result);
        }

        /// <summary>
        /// Ns the max.
        /// </summary>
        /// <param name="o">The object.</param>
        private bool NMax(ResultData o)
        {
            // Mirror of NMin, for the maximum.
            float val = o.Result;
            var lst = this.dictResultData[key];
            return val == lst.Max(o1 => o1.Result);
        }
    }
}
