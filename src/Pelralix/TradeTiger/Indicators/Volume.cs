/*
 * Computes a volume study. Each bar's Quantity is copied into its Result and fed to an inner
 * moving-average study, and each average value that study produces is recorded under StudyKey.
 * Results are kept both in a list and in a dictionary keyed by the bar's 1-based position. Bars
 * arrive either one at a time through AddData(GraphDataItem), which calculates at once, or as a
 * whole list through AddData(List), after which Calculate() clears all results and replays every
 * bar in order. ValidateParamter must run before any calculation, because it builds the inner
 * average from the AvgPeriod and AvgType parameters. The shared counter index ties each result to
 * its bar and returns to 1 whenever results are cleared.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

    /// <summary>
    /// Fields marked NonSerialized are not restored by binary deserialization, and the constructor
    /// is not run then, so a deserialized instance has null result and data collections until they
    /// are rebuilt.
    /// </summary>
    [Serializable]
    public class Volume : IStudy
    {
        private AverageType avgType;
        private uint period;
        /// <summary>
        /// Inner moving-average study that does the real averaging; it stays null until
        /// ValidateParamter creates it, so CalculateResult fails and logs before that.
        /// </summary>
        private IStudy MvgAvg;
        private string input;
        /// <summary>
        /// 1-based position of the next bar to be calculated; it grows once per processed bar
        /// whether or not the average yields a value for it, so result indexes always match bar
        /// positions.
        /// </summary>
        private int index = 1;

        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResult;

        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;

        [NonSerialized]
        private List<GraphDataItem> graphData = new List<GraphDataItem>();

        /// <summary>
        /// StudyKey is the single key under which both result collections are created here; every
        /// lookup by StudyKey depends on these entries existing.
        /// </summary>
        public Volume()
        {
            this.Study = StudyType.Volume;
            this.StudyKey = "AddData";
            this.DisplayName = "ClearResultData";
            this.Parameter = new Parameters();
            this.graphData = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.resultData[this.StudyKey] = new List<ResultData>();
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData[this.StudyKey] = new Dictionary<int, ResultData>();
        }

        [field: NonSerialized]
        [Browsable(false)]
        public string StudyKey { get; private set; }

        [field: NonSerialized]
        [Browsable(false)]
        public Parameters Parameter { get; set; }

        /// <summary>
        /// Returns the live list rather than a copy; the methods here also use this list object as
        /// their lock, so outside code locking on it shares that monitor.
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this.graphData;
            }
        }

        /// <summary>
        /// Replaces all bars without calculating anything; Calculate() must follow to rebuild
        /// results from the new list.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.Data)
                {
                    this.Data.Clear();
                    this.Data.AddRange(dataItems);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("Add Volume Input: " + exception));
            }
        }

        /// <summary>
        /// Appends one bar and calculates its result immediately, so the caller must not also run
        /// Calculate(true) for the same bar.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.Data)
                {
                    this.Data.Add(data);
                }
                this.CalculateResult(data);
                this.index++;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("In Addata Volume Error: " + exception));
            }
        }

        /// <summary>
        /// Clears every result and the inner average first, then replays all bars so index runs
        /// from 1 upward again; HasResultData stays false when there are no bars or processing
        /// throws.
        /// </summary>
        public void Calculate()
        {
            this.ClearResultData();
            try
            {
                lock (this.Data)
                {
                    if (this.Data.Count > 0)
                    {
                        this.Data.ForEach(new Action<GraphDataItem>(this.ProcessItem));
                        this.HasResultData = true;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("In Calculate Volume Error: " + exception));
                this.HasResultData = false;
            }
            // The copied dictionary holds the same list objects as resultData, so later clears and
            // additions are visible through LastResultData as well.
            lock (this.resultData)
            {
                this.lastResultData = this.ResultData;
            }
        }

        /// <summary>
        /// Overwrites the bar's own Result with its Quantity, because the inner average reads
        /// Result as its input. A row is added only once the average has produced at least one
        /// value, and both rows carry that latest average, not the raw quantity.
        /// </summary>
        private void CalculateResult(GraphDataItem data)
        {
            try
            {
                data.Result = data.Quantity;
                this.MvgAvg.AddData(data);
                if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                {
                    lock (this.resultData[this.StudyKey])
                    {
                        this.resultData[this.StudyKey].Add(new ResultData(this.index, data.Date.ToString("ddMMM HH:mm"), this.MvgAvg.LastValue(this.MvgAvg.StudyKey), false, 0f));
                    }
                    lock (this.dicResultData[this.StudyKey])
                    {
                        // Assigning by index means a repeated index replaces the earlier entry
                        // here, while the list above would gain a second row.
                        this.dicResultData[this.StudyKey][this.index] = new ResultData(this.index, data.Date.ToString("ddMMM HH:mm"), this.MvgAvg.LastValue(this.MvgAvg.StudyKey), false, 0f);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("In CalculateResult Volume Error: " + exception));
            }
        }

        /// <summary>
        /// With lastData true only the newest bar is fed to the average again, adding at most one
        /// result. The bar is processed even if AddData(GraphDataItem) already did so, so this path
        /// fits a newest bar that has not yet been calculated. With false it does a full rebuild.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem last = null;
                    if (this.Data.Count > 0)
                    {
                        lock (this.Data)
                        {
                            last = this.Data.Last();
                        }
                        this.CalculateResult(last);
                        this.index++;
                    }
                }
                else
                {
                    this.Calculate();
                }
                lock (this.resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("Calculate Volume Error: " + exception));
            }
        }

        /// <summary>
        /// The ResultData getter copies only the dictionary, so clearing its lists empties the
        /// study's own lists. Clearing the inner average and resetting index keeps a later replay
        /// aligned to positions starting at 1.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.ResultData != null)
                {
                    foreach (List<ResultData> results in this.ResultData.Values)
                    {
                        results.Clear();
                    }
                    foreach (Dictionary<int, ResultData> results in this.dicResultData.Values)
                    {
                        results.Clear();
                    }
                    if (this.MvgAvg != null)
                    {
                        this.MvgAvg.ClearResultData();
                    }
                    this.index = 1;
                }
                this.HasResultData = false;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("Clear Result Data Volume Error: " + exception));
            }
        }

        /// <summary>
        /// Built as "Volume[Avg:" + first letter of the average type name + ":" + period + ":" +
        /// input + "]"; with period 14, input "5" and a type name starting with E this gives
        /// "Volume[Avg:E:14:5]". A null input appends nothing.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                try
                {
                    builder.Append("Volume[Avg:");
                    builder.Append(this.avgType.ToString().Substring(0, 1));
                    builder.Append(':');
                    builder.Append(this.period);
                    builder.Append(':');
                    builder.Append(this.input);
                    builder.Append(']');
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, ("Study Name of Volume Error: " + exception));
                }
                return builder.ToString();
            }
        }

        [Browsable(false)]
        public string DisplayName { get; private set; }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public DisplayType DisplayType
        {
            get
            {
                return DisplayType.OffChart;
            }
        }

        [Browsable(false)]
        public StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Returns the newest result for the key, or 0 when the list is empty; an unknown key
        /// throws inside the try, is logged, and also yields 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.ResultData[key].Count > 0)
                {
                    return this.ResultData[key][this.ResultData[key].Count - 1].Result;
                }
                return 0f;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("Last Value of Volume Error: " + exception));
                return 0f;
            }
        }

        /// <summary>
        /// LINQ Min over an empty list of floats throws InvalidOperationException, so this needs at
        /// least one result; MaxValue below behaves the same.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                List<ResultData> list = this.ResultData[this.StudyKey];
                return list.Min<ResultData>(item => item.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                List<ResultData> list = this.ResultData[this.StudyKey];
                return list.Max<ResultData>(item => item.Result);
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0f;
        }

        [field: NonSerialized]
        [Browsable(false)]
        public string ProcessKey { get; set; }

        [DisplayName("Avg Type"), Category("Parameters")]
        public AverageType AvgType
        {
            get
            {
                return this.avgType;
            }
            set
            {
                this.avgType = value;
                this.Parameter.SetValue("AvgType", value);
            }
        }

        /// <summary>
        /// Values outside 2 to 100000 (0x186a0) are discarded and the current period is kept.
        /// Setting 1 while the period is 20 leaves 20, and 20 is what gets written to Parameter.
        /// </summary>
        [DisplayName("Avg Period"), Description("Value should be Min 2 to Max 100000"), Category("Parameters")]
        public uint AvgPeriod
        {
            get
            {
                return this.period;
            }
            set
            {
                if ((value < 2) || (value > 0x186a0))
                {
                    value = this.period;
                }
                this.period = value;
                this.Parameter.SetValue("AvgPeriod", value);
            }
        }

        [Category("Parameters"), Browsable(false), TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get
            {
                return this.input;
            }
            set
            {
                this.input = value;
                this.Parameter.SetValue("Input", value);
            }
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return this.dicResult;
            }
            set
            {
                this.dicResult = value;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
                if (this.resultData != null)
                {
                    dictionary = new Dictionary<string, List<ResultData>>(this.resultData);
                }
                return dictionary;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
                if (this.lastResultData != null)
                {
                    dictionary = new Dictionary<string, List<ResultData>>(this.lastResultData);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Uses case-sensitive ordinal string equality and needs ProcessKey to have been assigned
        /// first.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                // Indexing counts back from the end: with 5 results and value 1 it reads position
                // 3, the one before the latest. When value is not below Count, 0 is returned.
                if (this.ResultData[key].Count > value)
                {
                    return Enumerable.ElementAt<ResultData>(this.ResultData[key], (this.ResultData[key].Count - (value + 1))).Result;
                }
                return 0f;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("NthPrevious Volume Error: " + exception));
                return 0f;
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Reads period and type straight from Parameter, so the range check in the AvgPeriod
        /// setter is not applied here. It then builds a fresh inner average with Input "Volume",
        /// discarding any averaging state held by the previous one. Failures are only logged, and
        /// true is returned in every case.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.period = Convert.ToUInt32(this.Parameter.GetValue("AvgPeriod").ToString());
                this.avgType = (AverageType)this.Parameter.GetValue("AvgType");
                this.MvgAvg = new MovingAverage();
                this.MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), Convert.ChangeType(this.AvgPeriod, typeof(uint))));
                this.MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), Convert.ChangeType(this.avgType, typeof(AverageType))));
                this.MvgAvg.Parameter.Add("Input", new Param(typeof(object), Convert.ChangeType("Volume", typeof(string))));
                this.MvgAvg.ValidateParamter();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ("Validate the Parameter of Volume Error: " + exception));
            }
            return true;
        }

        /// <summary>
        /// Both outputs stay -9999 when there are no results or no result falls in the range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999f;
            maxVal = -9999f;
            List<float> list = new List<float>();
            Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
            {
                return;
            }
            // The dictionary is copied under the lock so the loop below does not walk a collection
            // another thread is changing.
            lock (this.resultData)
            {
                dictionary = new Dictionary<string, List<ResultData>>(this.resultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> pair in dictionary)
            {
                try
                {
                    if (pair.Value.Count > 0)
                    {
                        lock (pair.Value)
                        {
                            // The upper bound is endIndex + 1, so one position past endIndex is
                            // included; startIndex 10 and endIndex 20 select indexes 10 through
                            // 21.
                            List<ResultData> collection = pair.Value.ToList<ResultData>().Where<ResultData>(item => (item.Index >= startIndex) && (item.Index <= (endIndex + 1))).ToList<ResultData>();
                            if (collection != null)
                            {
                                if (collection.Count<ResultData>() > 0)
                                {
                                    list.Add(collection.Min<ResultData>(item => item.Result));
                                    list.Add(collection.Max<ResultData>(item => item.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, ("In Layout MinMax Calculate: " + exception));
                }
            }
            // The per-key minima and maxima are merged here, so the outputs span every key's
            // results in the range.
            if (list.Count > 0)
            {
                minVal = list.Min<float>();
                maxVal = list.Max<float>();
            }
        }

        public void UpdateData(GraphDataItem data)
        {
        }

        /// <summary>
        /// Used by Calculate() through ForEach so that each bar is calculated and then advances
        /// index, in list order.
        /// </summary>
        private void ProcessItem(GraphDataItem item)
        {
            this.CalculateResult(item);
            this.index++;
        }
    }
}
