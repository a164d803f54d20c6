/*
 * Computes two moving averages of incoming price bars, one over the high and one over the low, and
 * keeps their results for charting. Bars arrive through AddData, one at a time or as a whole list.
 * Each bar is passed on to two child MovingAverage studies. Whenever a child has a value, that
 * value is recorded under the "HMA" or "LMA" key, both in a list and in a dictionary keyed by a
 * running bar index. UpdateData and Calculate(true) revise the latest bar in place instead of
 * appending, while Calculate() clears everything and replays all stored bars. ValidateParamter is
 * the step that gives the child averages their input field, period and type, and after each
 * calculation a shallow copy of the results is kept as LastResultData.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Pelralix.TradeTiger.Global;
    using System.Text;
    using static Pelralix.TradeTiger.Global.Constants;

    /// <summary>
    /// The field index is the number given to the next bar's results. It starts at 1 and rises by
    /// one for every bar added or replayed, so the newest bar's entries carry index - 1. A bar that
    /// gives a child no value yet still advances index, so entry numbers follow bar positions
    /// rather than counting entries: if the HMA child first yields a value on the fourth bar, the
    /// first HMA entry has Index 4. The bar list and result collections are marked NonSerialized
    /// and are not part of serialized state.
    /// </summary>
    [Serializable]
    public class MovingAverageHighLow : IStudy
    {
        #region Fields

        /// <summary>
        /// The _avg type.
        /// </summary>
        private AverageType avgtype;

        /// <summary>
        /// The _hma mvg avg.
        /// </summary>
        private IStudy HMAMvgAvg;

        /// <summary>
        /// The _lma mvg avg.
        /// </summary>
        private IStudy LMAMvgAvg;

        /// <summary>
        /// The _index.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// The _hma period.
        /// </summary>
        private int hmaPeriod = 10;

        /// <summary>
        /// The _lma period.
        /// </summary>
        private int lmaPeriod = 8;

        /// <summary>
        /// "HMA"  key- name of the HMA value, for result diplay
        /// </summary>
        private string HMAKeyName = "HMA";

        /// <summary>
        /// "LMA" key- name of the LMA value, for result diplay
        /// </summary>
        private string LMAKeyName = "LMA";

        /// <summary>
        /// The input.
        /// </summary>
        private string input = string.Empty;

        /// <summary>
        /// The result data.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// The _last result data
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;

        /// <summary>
        /// The data collector will collect all the result and will be used for Data View Purpose.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;

        /// <summary>
        /// The data list
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> data = new List<GraphDataItem>();
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MovingAverageHighLow"/> class.
        /// </summary>
        public MovingAverageHighLow()
        {
            // Both result collections get an empty entry for each key up front, so later lookups
            // by "HMA" or "LMA" find a list or dictionary before any bar arrives. StudyKey is
            // fixed to the HMA key, which MinValue and MaxValue use. The default periods live only
            // in the fields; nothing is written into Parameter here, and ValidateParamter reads
            // the values from Parameter, not from the fields.
            this.Study = StudyType.MovingAverageHighLow;
            this.Parameter = new Parameters();
            this.data = new List<GraphDataItem>();
            this.StudyKey = this.HMAKeyName;
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.resultData.Add(this.HMAKeyName, new List<ResultData>());
            this.resultData.Add(this.LMAKeyName, new List<ResultData>());
            this.HMAMvgAvg = new MovingAverage();
            this.LMAMvgAvg = new MovingAverage();
            this._dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this._dicResultData.Add(this.HMAKeyName, new Dictionary<int, ResultData>());
            this._dicResultData.Add(this.LMAKeyName, new Dictionary<int, ResultData>());
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets/sets the HMA periods
        /// </summary>
        [Category("Parameters")]
        [Description("HMA Period")]
        [DisplayName("HMA Period")]
        public int HMAPeriod
        {
            get
            {
                return this.hmaPeriod;
            }

            set
            {
                // Writing to both the field and the Parameter bag keeps them in step, because
                // ValidateParamter reads the period back from the bag and assigns it through this
                // setter again.
                this.hmaPeriod = value;
                this.Parameter.SetValue("HMAPeriod", value);
            }
        }

        /// <summary>
        /// Gets/sets the LMA periods
        /// </summary>
        [Category("Parameters")]
        [Description("HMA Period")]
        [DisplayName("LMA Period")]
        public int LMAPeriod
        {
            get
            {
                return this.lmaPeriod;
            }

            set
            {
                // Same pairing as HMAPeriod: the bag entry "LMAPeriod" is what ValidateParamter
                // later reads.
                this.lmaPeriod = value;
                this.Parameter.SetValue("LMAPeriod", value);
            }
        }

        /// <summary>
        /// Gets or sets AvgType.
        /// </summary>
        [Category("Parameters")]
        [Description("Average type")]
        [DisplayName("Average type")]
        public AverageType AvgType
        {
            get
            {
                return this.avgtype;
            }

            set
            {
                // Stored in the bag as the enum value itself; ValidateParamter casts it straight
                // back to AverageType and hands the same bag value on to both child averages.
                this.avgtype = value;
                this.Parameter.SetValue("AvgType", value);
            }
        }

        #endregion Properties

        #region IStudy Implementation

        #region Properties

        /// <summary>
        /// Gets DisplayName.
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return "High Minus Low";
            }
        }

        /// <summary>
        /// Gets StudyName.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // For periods 10 and 8 this yields "Moving Average of High Low [10 , 8 , X]",
                // where X is the first character of the AvgType name.
                StringBuilder val = new StringBuilder();
              
                val.Append("Moving Average of High Low");
                val.Append(" [");
                val.Append(this.HMAPeriod);
                val.Append(" , ");
                val.Append(this.LMAPeriod);
                val.Append(" , ");
                val.Append(this.AvgType.ToString().Substring(0, 1));
                val.Append("]");

                return val.ToString();
            }
        }

        /// <summary>
        /// Gets StudyKey.
        /// </summary>
        [Browsable(false)]
        public string StudyKey { get; private set; }

        /// <summary>
        /// Gets MinValue.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Looks only at the HMA list, since StudyKey is the HMA key; Enumerable.Min over
                // an empty float sequence throws InvalidOperationException, so this needs at least
                // one HMA entry.
                return this.resultData[this.StudyKey].Min(c => c.Result);
            }
        }

        /// <summary>
        /// Gets MaxValue.
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Like MinValue, this reads only the HMA list and throws when that list is empty.
                return this.resultData[this.StudyKey].Max(c => c.Result);
            }
        }

        /// <summary>
        /// Gets or sets Parameter.
        /// </summary>
        [Browsable(false)]
        public Parameters Parameter { get; set; }

        /// <summary>
        /// Gets or sets Study.
        /// </summary>
        [Browsable(false)]
        public StudyType Study { get; set; }

        /// <summary>
        /// Gets DisplayType.
        /// </summary>
        [Browsable(false)]
        public DisplayType DisplayType
        {
            get
            {
                return DisplayType.OnChart;
            }
        }

        /// <summary>
        /// Gets or sets input.
        /// </summary>
        [Category("Parameters")]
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
            }
        }

        /// <summary>
        /// Gets or sets ProcessKey.
        /// </summary>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Gets or sets ErrorLog.
        /// </summary>
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Gets a value indicating whether result data is available.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Gets Data.
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this.data;
            }
        }

        /// <summary>
        /// Gets ResultData.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Returns a new dictionary holding the same list objects, so callers can add or
                // remove keys without touching this study, but changes made inside a list show up
                // here. When the results are null an empty dictionary is returned.
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (this.resultData != null)
                {
                    result = this.resultData.ToDictionary(entry => entry.Key, entry => entry.Value);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets LastResultData.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Built the same way as ResultData, but from the snapshot stored after the last
                // calculation rather than from the live results.
                Dictionary<string, List<ResultData>> newData = new Dictionary<string, List<ResultData>>();
                if (this.lastResultData != null)
                {
                    newData = this.lastResultData.ToDictionary(entry => entry.Key, entry => entry.Value);
                }

                return newData;
            }
        }

        /// <summary>
        /// Gets dicResultData.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                // The live dictionary is handed out, not a copy. Later calls index it by "HMA" and
                // "LMA", so a replacement without those keys makes them throw, and their catch
                // blocks only log it.
                return this._dicResultData;
            }

            set
            {
                this._dicResultData = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The validate paramter.
        /// </summary>
        /// <returns>
        /// True if all parameter are valid.
        /// </returns>
        public bool ValidateParamter()
        {
            try
            {
                // Assigning through the properties also writes each value back into the bag.
                // Convert.ToInt32 throws on text that is not an integer, and the cast throws if
                // the stored value is not an AverageType; either way the catch logs the exception
                // and returns false.
                this.HMAPeriod = Convert.ToInt32(this.Parameter.GetValue("HMAPeriod").ToString());
                this.LMAPeriod = Convert.ToInt32(this.Parameter.GetValue("LMAPeriod").ToString());
                this.AvgType = (AverageType)this.Parameter.GetValue("AvgType");
                // Each call builds fresh child averages, so any results the old children held are
                // dropped. The HMA child reads the "high" field with HMAPeriod and the LMA child
                // reads "low" with LMAPeriod, both with the same average type.
                this.HMAMvgAvg = new MovingAverage();
                this.HMAMvgAvg.Parameter.Add("Input", new Param(typeof(object), "high"));
                this.HMAMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), this.HMAPeriod));
                this.HMAMvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.Parameter.GetValue("AvgType")));
                this.HMAMvgAvg.ValidateParamter();
                this.LMAMvgAvg = new MovingAverage();
                this.LMAMvgAvg.Parameter.Add("Input", new Param(typeof(object), "low"));
                this.LMAMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), this.LMAPeriod));
                this.LMAMvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.Parameter.GetValue("AvgType")));
                this.LMAMvgAvg.ValidateParamter();
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParamter Exception = " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Adds data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void AddData(GraphDataItem data)
        {
            try
            {
                // Data returns the same list object as data, so this lock is shared with the list
                // overload, UpdateData and Calculate.
                lock (this.Data)
                {
                    this.data.Add(data);
                    // The bar's entries are numbered with index as it stands before the increment
                    // below.
                    this.CalculateSingleData(data);
                    ++this.index;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData Exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// Adds data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void AddData(List<GraphDataItem> data)
        {
            try
            {
                lock (this.Data)
                {
                    // Replaces the stored bars and empties all results but calculates nothing. The
                    // results stay empty until Calculate() rebuilds them, and only Calculate()
                    // resets index, which this method leaves as it is.
                    this.data.Clear();
                    this.data.AddRange(data);
                    this.ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData Exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// Update Last previous value when new factor comes in.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.Data)
                {
                    // With no bars there is nothing to replace, and the call only refreshes the
                    // snapshot. Otherwise the last bar is swapped for the new one, and
                    // CalculateFirstLast rewrites the entries numbered index - 1, the latest bar,
                    // instead of adding new ones.
                    if (this.data.Count > 0)
                    {
                        this.data[this.data.Count - 1] = data;
                        this.CalculateFirstLast(data);
                        this.HasResultData = true;
                    }
                }

                // The snapshot is taken under the resultData lock and kept as LastResultData; like
                // ResultData it is a new dictionary over the same lists.
                Dictionary<string, List<ResultData>> temp;
                lock (this.resultData)
                {
                    temp = this.ResultData;
                }

                this.lastResultData = temp;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "UpdateData Exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// Calculates the  average of high and low.
        /// </summary>
        public void Calculate()
        {
            lock (this.Data)
            {
                // Resetting index before the replay numbers the bars 1, 2, 3 again. After
                // replaying five bars index is 6, and the last entries carry 5.
                this.index = 1;
                this.ClearResultData();
                // Each stored bar goes through the private per-bar Calculate, which feeds both
                // children and advances index, so the results are rebuilt from the first bar on.
                this.data.ForEach(c => this.Calculate(c));
                this.HasResultData = true;
            }

            Dictionary<string, List<ResultData>> temp;
            lock (this.resultData)
            {
                temp = this.ResultData;
            }

            this.lastResultData = temp;
        }

        /// <summary>
        /// Calculates  the  average of high and low.
        /// </summary>
        /// <param name="lastData">
        /// The last data.
        /// </param>
        public void Calculate(bool lastData)
        {
            try
            {
                // true revises only the newest bar through CalculateFirstLast, and false
                // recalculates everything. With no bars Last() throws InvalidOperationException,
                // which is caught and logged.
                if (lastData)
                {
                    lock (this.Data)
                    {
                        var dataItem = this.Data.Last();
                        this.CalculateFirstLast(dataItem);
                    }
                }
                else
                {
                    this.Calculate();
                }

                Dictionary<string, List<ResultData>> temp;
                lock (this.resultData)
                {
                    temp = this.ResultData;
                }

                this.lastResultData = temp;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate exception =" + ex.ToString());
            }
        }

        /// <summary>
        /// Calculates  the  average of high and low.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                // Both children get every bar, but an entry is only recorded once a child holds at
                // least one result.
                this.HMAMvgAvg.AddData(data);
                this.LMAMvgAvg.AddData(data);
                if (this.HMAMvgAvg.ResultData[this.HMAMvgAvg.StudyKey].Count > 0)
                {
                    lock (this.resultData[HMAKeyName])
                    {
                        // The same value goes into the list and into the dictionary under key
                        // index, and its time text is the date's ToString, a space, then the time.
                        // Dictionary.Add throws ArgumentException if that index is already
                        // present; the catch then skips the rest of this bar, including the LMA
                        // entries.
                        this.resultData[HMAKeyName].Add(
                            new ResultData(index, data.Date.ToString() + " " + data.Time, this.HMAMvgAvg.LastValue(this.HMAMvgAvg.StudyKey), false, 0f));
                    }

                    lock (this._dicResultData[HMAKeyName])
                    {
                        _dicResultData[HMAKeyName].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, this.HMAMvgAvg.LastValue(this.HMAMvgAvg.StudyKey), false, 0f));
                    }
                }

                if (this.LMAMvgAvg.ResultData[this.LMAMvgAvg.StudyKey].Count > 0)
                {
                    lock (this.resultData[LMAKeyName])
                    {
                        this.resultData[LMAKeyName].Add(
                            new ResultData(index, data.Date.ToString() + " " + data.Time, this.LMAMvgAvg.LastValue(this.LMAMvgAvg.StudyKey), false, 0f));
                    }

                    lock (this._dicResultData[LMAKeyName])
                    {
                        _dicResultData[LMAKeyName].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, this.LMAMvgAvg.LastValue(this.LMAMvgAvg.StudyKey), false, 0f));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "CalculateSingleData Exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// The calculate.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        private void CalculateFirstLast(GraphDataItem data)
        {
            try
            {
                // The children revise their own latest value through UpdateData, and the entries
                // at index - 1 are then overwritten with the new time and value. If a child
                // produced no entry for that bar, the lookups find nothing and nothing changes.
                this.HMAMvgAvg.UpdateData(data);
                this.LMAMvgAvg.UpdateData(data);
                if (this.HMAMvgAvg.ResultData[this.HMAMvgAvg.StudyKey].Count > 0)
                {
                    ResultData dt;
                    lock (this.resultData[HMAKeyName])
                    {
                        dt = this.resultData[HMAKeyName].FirstOrDefault(c => c.Index == index - 1);
                    }

                    if (dt != null)
                    {
                        dt.Time = data.Date.ToString() + " " + data.Time;
                        dt.Result = this.HMAMvgAvg.LastValue(this.HMAMvgAvg.StudyKey);
                    }

                    if (this._dicResultData[HMAKeyName].ContainsKey(index - 1))
                    {
                        // StudyKey is the HMA key, so this reads the same dictionary that the
                        // ContainsKey check above looked in.
                        ResultData resultData = this._dicResultData[StudyKey][index - 1];
                        resultData.Time = data.Date.ToString() + " " + data.Time;
                        resultData.Result = this.HMAMvgAvg.LastValue(this.HMAMvgAvg.StudyKey);
                    }
                }

                if (this.LMAMvgAvg.ResultData[this.LMAMvgAvg.StudyKey].Count > 0)
                {
                    lock (this.resultData[LMAKeyName])
                    {
                        ResultData lmaResult = this.resultData[LMAKeyName].FirstOrDefault(c => c.Index == index - 1);
                        if (lmaResult != null)
                        {
                            lmaResult.Time = data.Date.ToString() + " " + data.Time;
                            lmaResult.Result = this.LMAMvgAvg.LastValue(this.LMAMvgAvg.StudyKey);
                        }
                    }

                    lock (this._dicResultData[LMAKeyName])
                    {
                        if (_dicResultData[LMAKeyName].ContainsKey(index - 1))
                        {
                            ResultData resultData = this._dicResultData[LMAKeyName][index - 1];
                            resultData.Time = data.Date.ToString() + " " + data.Time;
                            resultData.Result = this.LMAMvgAvg.LastValue(this.LMAMvgAvg.StudyKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "CalculateFirstLast Exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// Value at a given datetime is not supported by this study.
        /// </summary>
        /// <param name="dateTime">Date and time.</param>
        /// <returns>Always 0.</returns>
        public float GetValueAt(string dateTime)
        {
            // Returns 0 whatever dateTime holds, so the result cannot tell a real value from no
            // value.
            return 0;
        }

        /// <summary>
        /// The last value.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// Returns the last generated value.
        /// </returns>
        public float LastValue(string key)
        {
            try
            {
                // Returns 0 both for an empty list and, through the catch, for a key that is not
                // present, so 0 does not set missing data apart from a real zero.
                if (this.resultData[key].Count() > 0)
                {
                    return this.resultData[key].Last().Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString() ?? string.Empty);
                return 0;
            }
        }

        /// <summary>
        /// The nth previous.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// Returns the nth value.
        /// </returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // value 0 gives the last entry. With five entries and value 2, the element at 5 -
                // 3 = 2 is read, two before the last. A negative value passes the check, but
                // ElementAt then throws, and the catch turns that into 0.
                if (this.resultData[key].Count() > value)
                {
                    return this.resultData[key].ElementAt(this.resultData[key].Count() - (value + 1)).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious Exception = " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// The plot.
        /// </summary>
        public void Plot()
        {
        }

        /// <summary>
        /// Checks whether the process key contains the given key.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// True if the key is found.
        /// </returns>
        public bool IsProcessKey(string key)
        {
            // string.Contains does an ordinal, case-sensitive substring test, so a key matches
            // anywhere inside ProcessKey; a null ProcessKey throws NullReferenceException here,
            // and nothing catches it.
            return this.ProcessKey.Contains(key);
        }

        /// <summary>
        /// Clears result data.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // The lists and dictionaries are emptied in place rather than replaced, so lists
                // already handed out through ResultData or LastResultData become empty as well.
                foreach (var result in this.resultData.Values)
                {
                    result.Clear();
                }

                foreach (var result in this._dicResultData.Values)
                {
                    result.Clear();
                }

                this.HasResultData = false;
                // The children are cleared as well, so their next values start from fresh results
                // in step with this study's own.
                if (this.HMAMvgAvg != null)
                {
                    this.HMAMvgAvg.ClearResultData();
                    this.HMAMvgAvg.Parameter = null;
                }

                if (this.LMAMvgAvg != null)
                {
                    this.LMAMvgAvg.ClearResultData();
                    this.LMAMvgAvg.Parameter = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData Exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the minimum and maximum value of given range.
        /// </summary>
        /// <param name="startIndex">
        /// The start index.
        /// </param>
        /// <param name="endIndex">
        /// The end index.
        /// </param>
        /// <param name="minVal">
        /// The min val.
        /// </param>
        /// <param name="maxVal">
        /// The max val.
        /// </param>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 for both is what callers get when HasResultData is false or no entry falls in
            // the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> range = new List<float>();
            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData)
            {
                lock (this.resultData)
                {
                    tempResultData = this.resultData.ToDictionary(entry => entry.Key, entry => entry.Value);
                }

                foreach (var data in tempResultData)
                {
                    try
                    {
                        if (data.Value.Count > 0)
                        {
                            lock (data.Value)
                            {
                                // Takes entries from startIndex through endIndex + 1, one index
                                // past endIndex, so 3 and 5 select indexes 3 to 6. The list is
                                // copied with ToList under its own lock before filtering.
                                var tempResult = data.Value.ToList().Where(c => c.Index >= startIndex && c.Index <= endIndex + 1).ToList();
                                if (tempResult != null)
                                {
                                    if (tempResult.Count() > 0)
                                    {
                                        range.Add(tempResult.Min(c => c.Result));
                                        range.Add(tempResult.Max(c => c.Result));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString() ?? string.Empty);
                    }
                }
            }

            // Min and max are taken across both keys, so the range covers the HMA and LMA lines
            // together.
            if (range.Count > 0)
            {
                minVal = range.Min();
                maxVal = range.Max();
            }
        }
        #endregion Methods

        #endregion IStudy Implementation

        #region Other Member

        /// <summary>
        /// The calculate.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        private void Calculate(GraphDataItem data)
        {
            // This is the per-bar step of a full recalculation: like the single-bar AddData, but
            // the bar is already in the list and is not appended again.
            this.CalculateSingleData(data);
            ++this.index;
        }

        /// <summary>
        /// Checks whether the index is last previous.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// True or false.
        /// </returns>
        private bool CalculateFirstLast(ResultData data)
        {
            // True when the entry belongs to the newest bar, whose number is index - 1.
            return data.Index == this.index - 1;
        }

        /// <summary>
        /// Checks whether the index is last previous.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// True or false.
        /// </returns>
        private bool IsFirsLast(ResultData data)
        {
            // Same test as CalculateFirstLast(ResultData): true only for the entry numbered index
            // - 1.
            return data.Index == this.index - 1;
        }
        #endregion Other Member
    }
}
