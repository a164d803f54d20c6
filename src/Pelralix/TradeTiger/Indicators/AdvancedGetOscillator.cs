/*
 * Computes a three-series oscillator from a fast and a slow exponential moving average of the same
 * input, either over a whole bar list or one bar at a time. Calculate rebuilds both MovingAverage
 * instances and replays every stored bar through CalculateSingle, which appends one entry per bar
 * to the main, SVALUE and SMA series. AddData(GraphDataItem) appends and computes a single bar,
 * and UpdateData rewrites the newest bar in place through updateSingleData. Results are kept
 * twice: as ordered lists in resultData and as index-keyed maps in dicResultData, which
 * ClearResultData empties at the start of AddData, Calculate and Calculate(bool). Calculate has to
 * run before any single-bar call, because only Calculate creates the two averages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Serializable study. The data and dicResult fields are excluded from serialization, so a
    /// deserialized instance holds null in them until something assigns them again; ClearResultData
    /// reassigns only dicResult.
    /// </summary>
    [Serializable]
    public class AdvancedGetOscillator : IStudy
    {
        /// <summary>
        /// ValidateParamter sets these fields to 34 and 5 directly, without going through the
        /// property setters.
        /// </summary>
        private uint slowPeriod;
        private uint fastPeriod;
        /// <summary>
        /// Raw input bars in arrival order. Every read and write is made under a lock on this list.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> data;
        /// <summary>
        /// Three series keyed by the study key, "SVALUE" and "SMA". CalculateSingle appends exactly
        /// one entry per bar to each list, so a list position equals the entry's Index, and
        /// ResultByIndex relies on that.
        /// </summary>
        private Dictionary<string, List<ResultData>> resultData;
        /// <summary>
        /// The same three series as index-to-entry maps. They hold only the entries added since the
        /// last ClearResultData, so after a single-bar AddData they contain just that bar.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResult;
        /// <summary>
        /// Snapshot that UpdateData and both Calculate overloads store by reading LastResultData.
        /// It is null until the first of those calls.
        /// </summary>
        private Dictionary<string, List<ResultData>> lastResultData;
        private MovingAverage fastAvg;
        private MovingAverage slowAvg;
        /// <summary>
        /// Number of bars computed since the last Calculate, and therefore the Index given to the
        /// next bar. It is advanced with Interlocked.Increment after each CalculateSingle call.
        /// </summary>
        private int index;
        /// <summary>
        /// Smoothing weight for the SVALUE and SMA series. Calculate recomputes it as 2 /
        /// (slowPeriod + fastPeriod); with 5 and 34 that gives 2/39 ≈ 0.0513, the same as this
        /// initial value.
        /// </summary>
        private double pr = 2f / 39f;
        private uint period;
        private string key;
        private string displayname;
        private Parameters param;
        private string input;

        /// <summary>
        /// Creates empty bar storage and registers all three series keys in both result stores, so
        /// that lookups by key succeed before any calculation. A failure is logged rather than
        /// thrown.
        /// </summary>
        public AdvancedGetOscillator()
        {
            try
            {
                this.Study = Constants.StudyType.AGO;
                param = new Parameters();
                data = new List<GraphDataItem>();
                resultData = new Dictionary<string, List<ResultData>>();
                key = "Advanced Get Oscillator";
                displayname = "Advanced Get Oscillator";
                resultData.Add(key, new List<ResultData>());
                resultData.Add("SVALUE", new List<ResultData>());
                resultData.Add("SMA", new List<ResultData>());
                this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                this.dicResultData.Add(key, new Dictionary<int, ResultData>());

                this.dicResultData.Add("SVALUE", new Dictionary<int, ResultData>());
                this.dicResultData.Add("SMA", new Dictionary<int, ResultData>());
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator constructor" + Environment.NewLine + ex.ToString());
            }
        }

        #region Long Term param

        /// <summary>
        /// Both period setters pass the incoming value through Common.SetWithInLimit before storing
        /// it. Neither setter updates Parameter.
        /// </summary>
        public uint SlowPeriod
        {
            get { return slowPeriod; }
            set { slowPeriod = Common.SetWithInLimit(5, value); }
        }

        public uint FastPeriod
        {
            get { return fastPeriod; }
            set { fastPeriod = Common.SetWithInLimit(2, value); }
        }

        /// <summary>
        /// Hidden from property grids through Browsable(false). The setter lets ClearResultData
        /// swap in fresh maps.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get => dicResult; set => dicResult = value; }

        #endregion

        /// <summary>
        /// Reads a series entry by list position, not by the entry's Index field; the two match
        /// because each bar appends one entry to every list. An out-of-range position, for example
        /// -1, throws inside ElementAt, and the catch logs it and returns 0.
        /// </summary>
        public float ResultByIndex(int idx, int idex)
        {
            try
            {
                float result = 0;
                ResultData rd = null;
                // 1 selects SVALUE, 2 selects SMA, and any other number selects the main series.
                switch (idex)
                {
                    case 1:
                        rd = this.resultData["SVALUE"].ElementAt(idx);
                        break;
                    case 2:
                        rd = this.resultData["SMA"].ElementAt(idx);
                        break;
                    default:
                        rd = this.resultData[key].ElementAt(idx);
                        break;
                }
                if (rd != null)
                {
                    result = rd.Result;
                }
                return result;
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator ResultByIndex" + Environment.NewLine + ex.ToString());
                return 0;
            }
        }

        #region IStudy Members

        /// <summary>
        /// Values below 2 or above 100000 are replaced by 2 rather than clamped: 1 becomes 2 and so
        /// does 100001. The stored value is mirrored into Parameter under "Period".
        /// </summary>
        [Browsable(false)]
        public uint Period
        {
            get { return period; }
            set
            {
                if (value < 2 || value > 100000)
                    value = 2;
                period = value;
                param.SetValue("Period", value);
            }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get { return key; }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get { return displayname; }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get { return param; }
            set { param = value; }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        /// <summary>
        /// Covers the main series only. LINQ Min and Max throw InvalidOperationException on an
        /// empty list of floats, so these two getters throw until at least one bar has been
        /// computed.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get { return resultData[key].Min(p => p.Result); }

        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return resultData[key].Max(p => p.Result); }
        }

        /// <summary>
        /// Also records the value in Parameter under "Input". Calculate passes it to both moving
        /// averages.
        /// </summary>
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                Parameter.SetValue("Input", value);
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return resultData; }
        }

        /// <summary>
        /// Builds a new dictionary on every access: the StudyHelper.CloneResults result of
        /// lastResultData, or an empty dictionary while lastResultData is null.
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dicLastResult = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                    dicLastResult = StudyHelper.CloneResults(lastResultData);
                return dicLastResult;
            }
        }

        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType => Constants.DisplayType.OnChart;

        /// <summary>
        /// Calculate sets this to false at its start and to true after replaying a non-empty bar
        /// list; UpdateData also sets it to true. GetMinMaxValue returns its sentinels while it is
        /// false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Appends one live bar and computes only that bar, reusing the averages built by the last
        /// Calculate. Before any Calculate, slowAvg is null, so CalculateSingle throws and its
        /// catch logs the error.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                // Empties dicResultData, so afterwards it holds only this bar's entries, while the
                // resultData lists keep their history.
                ClearResultData();
                lock (this.data)
                {
                    this.data.Add(graphDataItem);
                }

                // CalculateSingle uses index as the new bar's position, so the increment must come
                // after it; reversing the two would shift every Index by one.
                this.CalculateSingle(graphDataItem);
                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator AddData" + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the newest bar and recomputes it in place, without appending to any series. It
        /// expects that an earlier AddData or Calculate has already produced the entry at index -
        /// 1.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.data)
                {
                    // The last bar is overwritten rather than appended, which keeps the bar count
                    // equal to index.
                    this.data[this.data.Count - 1] = graphDataItem;
                    if (this.data.Count > 0)
                    {
                        this.updateSingleData(graphDataItem);
                        this.HasResultData = true;
                    }
                }
                lock (resultData)
                {
                    lastResultData = LastResultData;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator UpdateData" + Environment.NewLine + exp.ToString());
            }
        }

        /// <summary>
        /// In-place version of CalculateSingle for the newest bar. It uses the same branches and
        /// formulas, but finds existing entries at index - 1 and reads the previous values from
        /// index - 2, because index was already advanced when the bar was first added.
        /// </summary>
        private void updateSingleData(GraphDataItem gd)
        {
            try
            {
                // Both averages are told to revise their own last entry before their values at
                // index - 1 are read.
                slowAvg.UpdateData(gd);
                fastAvg.UpdateData(gd);
                float val;
                // Same warm-up threshold as CalculateSingle, applied to the bar at index - 1. For
                // example, with slowPeriod 34 and 40 bars, index is 40 and bar 39 passes because
                // 39 > 32. Warm-up bars are not rewritten, so they keep their zero value and the
                // date they were added with.
                if (index - 1 > slowPeriod - 2)
                {
                    float fastValue = this.fastAvg.ResultData[this.fastAvg.StudyKey][index - 1].Result;
                    float slowValue = this.slowAvg.ResultData[this.slowAvg.StudyKey][index - 1].Result;
                    val = fastValue - slowValue;
                    ResultData rd;
                    // As in CalculateSingle, a non-positive slow average stores 0 in the main
                    // series, but the raw difference val is still used for SVALUE and SMA below.
                    if (this.slowAvg.ResultData[this.slowAvg.StudyKey][index - 1].Result > 0)
                    {
                        lock (resultData[key])
                        {
                            // The list entry is found by its Index field. If no entry matches, the
                            // list is left unchanged.
                            rd = resultData[key].FirstOrDefault(p => p.Index == index - 1);
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = val;
                            }
                        }
                        lock (this.dicResultData[key])
                        {
                            // The dictionary indexer needs the key to exist. It does after an
                            // AddData or Calculate that produced this index; if the key is
                            // missing, the exception goes to the outer catch, which logs it and
                            // skips the remaining series.
                            rd = this.dicResultData[key][index - 1];
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = val;
                            }
                        }
                    }
                    else
                    {
                        lock (resultData[key])
                        {
                            rd = resultData[key].FirstOrDefault(p => p.Index == index - 1);
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = 0;
                            }
                        }

                        lock (this.dicResultData[key])
                        {
                            rd = this.dicResultData[key][index - 1];
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = 0;
                            }
                        }
                    }

                    // Seed step, mirroring CalculateSingle: at index fastPeriod - 1 the weighted
                    // difference starts only one of the two series, and the other is set to 0.
                    if (index - 1 == fastPeriod - 1)
                    {
                        float svalue = (float)(val * pr);
                        if (val > 0)
                        {
                            lock (resultData["SVALUE"])
                            {
                                rd = resultData["SVALUE"].FirstOrDefault(p => p.Index == index - 1);
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = svalue;
                                }
                            }

                            lock (this.dicResultData["SVALUE"])
                            {
                                rd = this.dicResultData["SVALUE"][index - 1];
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = svalue;
                                }
                            }

                            lock (resultData["SMA"])
                            {
                                rd = resultData["SMA"].FirstOrDefault(p => p.Index == index - 1);
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = 0;
                                }
                            }

                            lock (this.dicResultData["SMA"])
                            {
                                rd = this.dicResultData["SMA"][index - 1];
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = 0;
                                }
                            }
                        }
                        else
                        {
                            lock (resultData["SVALUE"])
                            {
                                rd = resultData["SVALUE"].FirstOrDefault(p => p.Index == index - 1);
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = 0;
                                }
                            }
                            lock (this.dicResultData["SVALUE"])
                            {
                                rd = this.dicResultData["SVALUE"][index - 1];
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = 0;
                                }
                            }

                            lock (resultData["SMA"])
                            {
                                rd = resultData["SMA"].FirstOrDefault(p => p.Index == index - 1);
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = svalue;
                                }
                            }
                            lock (this.dicResultData["SMA"])
                            {
                                rd = this.dicResultData["SMA"][index - 1];
                                if (rd != null)
                                {
                                    rd.Time = gd.Date;
                                    rd.Result = svalue;
                                }
                            }
                        }
                    }
                    else if (val > 0)
                    {
                        // Positive difference: SVALUE is smoothed with weight pr against the
                        // previous bar's SVALUE. For example, with pr ≈ 0.0513, val 2.0 and a
                        // previous SVALUE of 1.0, the result is 0.1026 + 0.9487 = 1.0513.
                        float svalue = (float)(val * pr) + (float)((1 - pr) * ResultByIndex(index - 2, 1));
                        lock (resultData["SVALUE"])
                        {
                            rd = resultData["SVALUE"].FirstOrDefault(p => p.Index == index - 1);
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = svalue;
                            }
                        }
                        lock (this.dicResultData["SVALUE"])
                        {
                            rd = this.dicResultData["SVALUE"][index - 1];
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = svalue;
                            }
                        }

                        // SMA carries the previous bar's value forward unchanged while the
                        // difference is positive.
                        svalue = ResultByIndex(index - 2, 2);
                        lock (resultData["SMA"])
                        {
                            rd = resultData["SMA"].FirstOrDefault(p => p.Index == index - 1);
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = svalue;
                            }
                        }
                        lock (this.dicResultData["SMA"])
                        {
                            rd = this.dicResultData["SMA"][index - 1];
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = svalue;
                            }
                        }
                    }
                    else
                    {
                        // Non-positive difference: SVALUE is held at the previous bar's value, and
                        // only SMA is smoothed below.
                        float nthPrevious = ResultByIndex(index - 2, 1);
                        lock (resultData["SVALUE"])
                        {
                            rd = resultData["SVALUE"].FirstOrDefault(p => p.Index == index - 1);
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = nthPrevious;
                            }
                        }
                        lock (this.dicResultData["SVALUE"])
                        {
                            rd = this.dicResultData["SVALUE"][index - 1];
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = nthPrevious;
                            }
                        }

                        // SMA is smoothed with weight pr against the previous bar's SMA. For
                        // example, with val -1.0 and a previous SMA of -0.5, the result is -0.0513
                        // - 0.4744 = -0.5257.
                        nthPrevious = (float)(val * pr) + (float)((1 - pr) * ResultByIndex(index - 2, 2));
                        lock (resultData["SMA"])
                        {
                            rd = resultData["SMA"].FirstOrDefault(p => p.Index == index - 1);
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = nthPrevious;
                            }
                        }
                        lock (this.dicResultData["SMA"])
                        {
                            rd = this.dicResultData["SMA"][index - 1];
                            if (rd != null)
                            {
                                rd.Time = gd.Date;
                                rd.Result = nthPrevious;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator updateSingleData" + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the stored bars but computes nothing and leaves index and the results
        /// untouched. Calculate must follow before the results match the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator AddData" + Environment.NewLine + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Resets input to "Close", fastPeriod to 5 and slowPeriod to 34 by writing the fields
        /// directly. Any values set earlier through the properties are overwritten, and Parameter
        /// is not updated.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = "Close";
                fastPeriod = 5;
                slowPeriod = 34;
                return true;
            }
            catch (Exception exp)
            {
                GeneralEvents.CallOnLogCalculationCritical(this, exp.Message + Environment.NewLine + exp.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Full recomputation. It first sets pr from the current periods, rebuilds both exponential
        /// averages with fresh state, replaces resultData with empty series, resets index to 0, and
        /// then replays every stored bar in order under the data lock. With no stored bars,
        /// HasResultData stays false.
        /// </summary>
        public void Calculate()
        {
            try
            {
                // Set up the multiplier
                pr = 2.0 / (slowPeriod + fastPeriod);

                HasResultData = false;

                // New instances are needed so that the averages restart at position 0 together
                // with index. CalculateSingle reads their results at the same positions.
                fastAvg = new MovingAverage
                {
                    Input = this.input,
                    Period = this.fastPeriod,
                    AverageType = Constants.AverageType.Exponential
                };
                fastAvg.ValidateParamter();

                slowAvg = new MovingAverage
                {
                    Input = this.input,
                    Period = this.slowPeriod,
                    AverageType = Constants.AverageType.Exponential
                };
                slowAvg.ValidateParamter();

                // A new dictionary replaces the old one, so references taken earlier through
                // ResultData keep pointing at the previous results.
                resultData = new Dictionary<string, List<ResultData>>();
                resultData.Add(key, new List<ResultData>());
                resultData.Add("SVALUE", new List<ResultData>());
                resultData.Add("SMA", new List<ResultData>());
                index = 0;
                lock (this.data)
                {
                    try
                    {
                        // Called inside the data lock so that dicResultData is emptied just before
                        // the replay repopulates it.
                        ClearResultData();

                        if (data.Count > 0)
                        {
                            // Bars are processed strictly in list order, because each bar's SVALUE
                            // and SMA depend on the entry at the previous position.
                            this.data.ForEach(w =>
                            {
                                this.CalculateSingle(w);
                                Interlocked.Increment(ref index);
                            });
                            this.HasResultData = true;
                        }
                    }
                    catch (Exception exp)
                    {
                        GeneralEvents.CallOnLogCalculationCritical(this,
                            "AdvancedGetOscillator calculate" + Environment.NewLine + exp.ToString());
                        HasResultData = false;
                    }
                }
                // The lock is taken on the dictionary created above, not on the one that other
                // threads may have read earlier.
                lock (resultData)
                {
                    lastResultData = LastResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator calculate" + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Feeds one bar to both averages and appends one entry for index to each of the three
        /// series, in both resultData and dicResultData. If an exception interrupts this partway,
        /// the lists can end up with different lengths, and position no longer matches Index.
        /// </summary>
        protected void CalculateSingle(GraphDataItem gd)
        {
            try
            {
                // This expects each average to hold an entry at position index after its AddData,
                // because those entries are read by position below.
                slowAvg.AddData(gd);
                fastAvg.AddData(gd);
                float val;
                // Warm-up test. With slowPeriod 34, slowPeriod - 2 is 32, so bars 0 to 32 get
                // zeros in every series and bar 33, the 34th bar, is the first one computed.
                if (index > slowPeriod - 2)
                {
                    // The oscillator value is the fast average minus the slow average at the same
                    // position.
                    val = this.fastAvg.ResultData[this.fastAvg.StudyKey][index].Result - this.slowAvg.ResultData[this.slowAvg.StudyKey][index].Result;
                    // When the slow average is 0 or negative, the main series records 0 instead of
                    // the difference.
                    if (this.slowAvg.ResultData[this.slowAvg.StudyKey][index].Result > 0)
                    {
                        lock (resultData[key])
                        {
                            resultData[key].Add(new ResultData(index, gd.Date, val, false, 0));
                        }
                        lock (this.dicResultData[key])
                        {
                            this.dicResultData[key].Add(index, new ResultData(index, gd.Date, val, false, 0));
                        }
                    }
                    else
                    {
                        lock (resultData[key])
                        {
                            resultData[key].Add(new ResultData(index, gd.Date, 0, false, 0));
                        }
                        lock (this.dicResultData[key])
                        {
                            this.dicResultData[key].Add(index, new ResultData(index, gd.Date, 0, false, 0));
                        }
                    }

                    // Seed branch. With the defaults (fast 5, slow 34), index 4 falls inside the
                    // warm-up, so this branch runs only when fastPeriod - 1 exceeds slowPeriod -
                    // 2, that is when fastPeriod ≥ slowPeriod. A positive val seeds SVALUE with
                    // val × pr and sets SMA to 0; otherwise the roles are swapped.
                    if (index == fastPeriod - 1)
                    {
                        float svalue = (float)(val * pr);
                        if (val > 0)
                        {
                            lock (resultData["SVALUE"])
                            {
                                resultData["SVALUE"].Add(new ResultData(index, gd.Date, svalue, false, 0));
                            }
                            lock (this.dicResultData["SVALUE"])
                            {
                                this.dicResultData["SVALUE"].Add(index, new ResultData(index, gd.Date, svalue, false, 0));
                            }

                            lock (resultData["SMA"])
                            {
                                resultData["SMA"].Add(new ResultData(index, gd.Date, 0, false, 0));
                            }
                            lock (this.dicResultData["SMA"])
                            {
                                this.dicResultData["SMA"].Add(index, new ResultData(index, gd.Date, 0, false, 0));
                            }
                        }
                        else
                        {
                            lock (resultData["SVALUE"])
                            {
                                resultData["SVALUE"].Add(new ResultData(index, gd.Date, 0, false, 0));
                            }
                            lock (this.dicResultData["SVALUE"])
                            {
                                this.dicResultData["SVALUE"].Add(index, new ResultData(index, gd.Date, 0, false, 0));
                            }

                            lock (resultData["SMA"])
                            {
                                resultData["SMA"].Add(new ResultData(index, gd.Date, svalue, false, 0));
                            }
                            lock (this.dicResultData["SMA"])
                            {
                                this.dicResultData["SMA"].Add(index, new ResultData(index, gd.Date, svalue, false, 0));
                            }
                        }
                    }
                    else if (val > 0)
                    {
                        // Positive difference: SVALUE becomes val × pr + (1 − pr) × the previous
                        // SVALUE, read by position index - 1.
                        float svalue = (float)(val * pr) + (float)((1 - pr) * ResultByIndex(index - 1, 1));
                        lock (resultData["SVALUE"])
                        {
                            resultData["SVALUE"].Add(new ResultData(index, gd.Date, svalue, false, 0));
                        }
                        lock (this.dicResultData["SVALUE"])
                        {
                            this.dicResultData["SVALUE"].Add(index, new ResultData(index, gd.Date, svalue, false, 0));
                        }

                        // SMA repeats the previous bar's SMA while the difference is positive.
                        svalue = ResultByIndex(index - 1, 2);
                        lock (resultData["SMA"])
                        {
                            resultData["SMA"].Add(new ResultData(index, gd.Date, svalue, false, 0));
                        }
                        lock (this.dicResultData["SMA"])
                        {
                            this.dicResultData["SMA"].Add(index, new ResultData(index, gd.Date, svalue, false, 0));
                        }
                    }
                    else
                    {
                        // Zero or negative difference: SVALUE repeats its previous value.
                        float nthPrevious = ResultByIndex(index - 1, 1);
                        lock (resultData["SVALUE"])
                        {
                            resultData["SVALUE"].Add(new ResultData(index, gd.Date, nthPrevious, false, 0));
                        }
                        lock (this.dicResultData["SVALUE"])
                        {
                            this.dicResultData["SVALUE"].Add(index, new ResultData(index, gd.Date, nthPrevious, false, 0));
                        }

                        // SMA becomes val × pr + (1 − pr) × the previous SMA. For example, with pr
                        // ≈ 0.0513, val −2 and a previous SMA of 0, the result is about −0.1026.
                        nthPrevious = (float)(val * pr) + (float)((1 - pr) * ResultByIndex(index - 1, 2));
                        lock (resultData["SMA"])
                        {
                            resultData["SMA"].Add(new ResultData(index, gd.Date, nthPrevious, false, 0));
                        }
                        lock (this.dicResultData["SMA"])
                        {
                            this.dicResultData["SMA"].Add(index, new ResultData(index, gd.Date, nthPrevious, false, 0));
                        }
                    }
                }
                else
                {
                    // The warm-up still appends a zero entry to every series, which keeps each
                    // series as long as the bar list.
                    lock (resultData[key])
                    {
                        resultData[key].Add(new ResultData(index, gd.Date, 0, false, 0));
                    }
                    lock (this.dicResultData[key])
                    {
                        this.dicResultData[key].Add(index, new ResultData(index, gd.Date, 0, false, 0));
                    }

                    lock (resultData["SVALUE"])
                    {
                        resultData["SVALUE"].Add(new ResultData(index, gd.Date, 0, false, 0));
                    }
                    lock (this.dicResultData["SVALUE"])
                    {
                        this.dicResultData["SVALUE"].Add(index, new ResultData(index, gd.Date, 0, false, 0));
                    }

                    lock (resultData["SMA"])
                    {
                        resultData["SMA"].Add(new ResultData(index, gd.Date, 0, false, 0));
                    }
                    lock (this.dicResultData["SMA"])
                    {
                        this.dicResultData["SMA"].Add(index, new ResultData(index, gd.Date, 0, false, 0));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator CalculateSingle" + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// With lastData set, this computes only the newest stored bar and appends it as a new
        /// index; otherwise it performs a full Calculate. Last() throws on an empty bar list, and
        /// the catch logs that.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                ClearResultData();
                GraphDataItem gdi;
                if (lastData)
                {
                    gdi = null;
                    lock (this.data)
                    {
                        // The newest bar is read under the lock, but it is computed outside the
                        // lock.
                        gdi = this.data.Last();
                    }
                    this.CalculateSingle(gdi);
                    Interlocked.Increment(ref index);
                }
                else
                {
                    this.Calculate();
                }
                lock (resultData)
                {
                    lastResultData = LastResultData;

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator Calculate(" + lastData + ")" + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// The parameter hides the key field, so any of the three series names can be asked for. An
        /// empty series returns 0; an unknown name throws inside the try, is logged, and returns 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {


                if (resultData[key].Count > 0)
                    return resultData[key][resultData[key].Count - 1].Result;
                else
                    return 0;
            }
            catch (Exception exp)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator LastValue" + Environment.NewLine + exp.ToString());
                return 0;
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Returns the display name. The builder and the catch only protect the read.
        /// </summary>
        public string StudyName
        {
            get
            {
                StringBuilder strBuilder = new StringBuilder();
                try
                {
                    strBuilder.Append(displayname);
                }
                catch (Exception exp)
                {
                    GeneralEvents.CallOnLogCalculationCritical(this,
                        "AdvancedGetOscillator StudyName" + Environment.NewLine + exp.ToString());
                }
                return strBuilder.ToString();
            }
        }

        public string ErrorLog { get; set; }

        /// <summary>
        /// Replaces only the index-keyed maps with empty ones for the three keys. The resultData
        /// lists are not touched.
        /// </summary>
        public void ClearResultData()
        {
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add(key, new Dictionary<int, ResultData>());

            this.dicResultData.Add("SVALUE", new Dictionary<int, ResultData>());
            this.dicResultData.Add("SMA", new Dictionary<int, ResultData>());
        }


        #endregion

        #region IStudy Members

        /// <summary>
        /// Counts back from the end of the LastResultData snapshot: value 0 is the newest entry,
        /// and value 2 with 10 entries reads position 7. A series that is too short returns 0, and
        /// a key missing from the snapshot throws inside the try, is logged, and returns 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // Each reference to LastResultData builds a new copy, so this line clones the
                // snapshot up to three times.
                if (LastResultData[key].Count > value)
                    return LastResultData[key].ElementAt(LastResultData[key].Count - (value + 1)).Result;
                else
                    return 0;
            }
            catch (Exception ex)
            { 
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator NthPrevious" + Environment.NewLine + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// True for the study key, "SVALUE" and "SMA", as long as the current resultData holds
        /// them.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            try
            {
                return ResultData.ContainsKey(key);
            }
            catch (Exception ex)
            {
                GeneralEvents.CallOnLogCalculationCritical(this,
                    "AdvancedGetOscillator IsProcessKey" + Environment.NewLine + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Finds the lowest and highest value across all three series for entries whose Index lies
        /// between startIndex and endIndex + 1. It works on a clone taken under the resultData
        /// lock, so that concurrent appends don't disturb the scan.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 for both outputs marks that there was no data: HasResultData is false, or no
            // entry fell in the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> lstMinMaxValue = new List<float>();
            Dictionary<string, List<ResultData>> tempResult = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
                return;
            lock (resultData)
            {
                // The clone is made under the lock, and the filtering then runs on the copy
                // without holding the lock.
                tempResult = StudyHelper.CloneResults(resultData);
            }
            foreach (var res in tempResult)
            {
                try
                {
                    if (res.Value.Count > 0)
                    {
                        lock (res.Value)
                        {
                            // The upper bound is inclusive and extends one past endIndex: for
                            // startIndex 10 and endIndex 20, indices 10 through 21 are used.
                            var tempList = res.Value.ToList().Where(p => p.Index >= startIndex && p.Index <= endIndex + 1).ToList();
                            if (tempList != null)
                            {
                                if (tempList.Count() > 0)
                                {
                                    lstMinMaxValue.Add(tempList.Min(m => m.Result));
                                    lstMinMaxValue.Add(tempList.Max(m => m.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.CallOnLogCalculationCritical(this,
                        "AdvancedGetOscillator GetMinMaxValue" + Environment.NewLine + ex.ToString());
                }
            }
            // The overall minimum and maximum are taken over the per-series extremes, so the three
            // series share a single value range.
            if (lstMinMaxValue.Count > 0)
            {
                minVal = lstMinMaxValue.Min();
                maxVal = lstMinMaxValue.Max();
            }
        }

        #endregion
    }
}
