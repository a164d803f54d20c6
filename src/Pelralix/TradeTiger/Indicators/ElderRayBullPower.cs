/*
 * Computes Elder Ray bull power as an off-chart study: each bar's high price minus an exponential
 * moving average over the configured period. ValidateParamter must run first, because it builds
 * the inner MovingAverage that every calculation feeds bar by bar; until then the calculation
 * paths fail inside their catch blocks and only log. Bars arrive through AddData, which appends a
 * bar and computes one result, or through the list overload followed by Calculate, which rebuilds
 * all results. UpdateData revises the newest bar in place. Results are kept twice under the "ER
 * Bull Line" key: once as a list in calculation order and once as a dictionary keyed by bar index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class ElderRayBullPower : IStudy
    {

        #region DataMembers
        /// <summary>
        /// 1-based position of the next bar to be calculated. Each result is stamped with it before
        /// it is bumped, so after n bars it is n + 1 and the newest result sits at index - 1.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Default of 13, overwritten from the "Period" entry in Parameters whenever
        /// ValidateParamter runs.
        /// </summary>
        private int period = 13;
        /// <summary>
        /// Bars received so far. The list is also the lock object for every append, rewrite and
        /// replay of bars, and it is excluded from serialization, like the result stores below.
        /// </summary>
        [NonSerialized]
        List<GraphDataItem> data = new List<GraphDataItem>();
        /// <summary>
        /// Latest computed value, overwritten by each calculated or updated bar.
        /// </summary>
        decimal erBullVal = 0;

        string ERBullLine = "ER Bull Line";

        #region Inputs
        /// <summary>
        /// Inner exponential average. It stays null until ValidateParamter creates it, and each
        /// validation replaces it with a fresh instance.
        /// </summary>
        private IStudy ERAvg = null;

        private string input;
        #endregion
        /// <summary>
        /// Results in calculation order; LastValue and NthPrevious read from the tail of these
        /// lists.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// Snapshot taken after Calculate and UpdateData. It copies only the key-to-list map, so it
        /// shares the lists with resultData and sees later changes to them.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;

        /// <summary>
        /// The same results keyed by bar index for direct lookup. Its entries are separate
        /// ResultData objects from the list's, which is why UpdateSingleData edits both stores.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;
        #endregion

        #region Constructor
        /// <summary>
        /// Registers the single output key in both result stores, so lookups by that key succeed
        /// before any bar is calculated.
        /// </summary>
        public ElderRayBullPower()
        {
            Study = Constants.StudyType.ElderRayBull;
            ProcessKey = ERBullLine;
            Parameter = new Parameters();

            data = new List<GraphDataItem>();

            resultData = new Dictionary<string, List<ResultData>>();
            resultData[ERBullLine] = new List<ResultData>();

            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData[ERBullLine] = new Dictionary<int, ResultData>();

        }
        #endregion

        #region Properties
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
                // Keeps the field and the Parameters entry in step, since ValidateParamter reads
                // the period back from Parameters.
                period = value;
                this.Parameter.SetValue("Period", value);
            }
        }

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return "Elder Ray Bull Power";
            }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Elder Ray Bull Power").Append(", ").Append(period).Append(")");
                return sb.ToString();
            }
        }

        [Browsable(false)]
        public Parameters Parameter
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
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OffChart;
            }
        }

        /// <summary>
        /// ValidateParamter takes the inner average's input from the "Input" entry in Parameters,
        /// not from this property.
        /// </summary>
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

        #region Helper
        [Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }

        [Browsable(false)]
        public string ErrorLog
        {
            get;
            set;
        }
        #endregion

       
        /// <summary>
        /// Set true by Calculate and UpdateData and false by ClearResultData; the single-bar
        /// AddData leaves it as it was. GetMinMaxValue returns its sentinels while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // LINQ Min and Max throw InvalidOperationException on an empty list, and these
                // getters have no catch.
                return (from ResultData bVal in ResultData[ProcessKey] select bVal.Result).Min();
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return (from ResultData bVal in ResultData[ProcessKey] select bVal.Result).Max();
            }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return data;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Returns a new dictionary holding the same list references: callers can add or
                // remove keys without affecting the study, but they share the lists themselves. An
                // empty dictionary comes back when resultData is null.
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
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return _dicResultData;
            }
            set
            {
                _dicResultData = value;
            }
        }
        #endregion

        #region IStudy Members
        /// <summary>
        /// Rebuilds the inner average as an exponential average over Period bars of the same input.
        /// The &amp;= chain yields false if any Add or the inner validation returns false. Any
        /// exception, such as a Period value that is not a boxed int, is logged and also yields
        /// false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                Period = (int)this.Parameter.GetValue("Period");
                ERAvg = new MovingAverage();

                bool isValid = ERAvg.Parameter.Add("Input", new Param(typeof(string), this.Parameter.GetValue("Input")));
                isValid &= ERAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), this.Period));
                isValid &= ERAvg.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), Constants.AverageType.Exponential));

                isValid &= ERAvg.ValidateParamter();

                // Returns the combined isValid result when no exception occurs.
                return isValid;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while validating parameter " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Appends one bar and computes its result while holding the bar lock, so index stays
        /// aligned with the position of the bar just added. lastResultData is not refreshed here.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {

                lock (this.data)
                {
                    this.data.Add(data);
                    CalculateSingleData(data);
                    Interlocked.Increment(ref index);
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while addind data " + ex.ToString());
            }

        }

        /// <summary>
        /// Replaces the bar list without computing anything and without resetting index; Calculate
        /// must follow to rebuild the results.
        /// </summary>
        public void AddData(List<GraphDataItem> data)
        {
            try
            {

                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(data);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while addind data " + ex.ToString());
            }
        }

        /// <summary>
        /// Overwrites the newest bar with a revised version and rewrites the latest result in place
        /// instead of adding one, so index does not change.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    // On an empty bar list this indexer throws ArgumentOutOfRangeException, which
                    // the catch below logs.
                    this.data[this.data.Count - 1] = data;
                    if (this.data.Count > 0)
                    {
                        UpdateSingleData(data);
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
                GeneralEvents.Reference.LogError(this, "error occured while updating " + ex.ToString());
            }
        }

        /// <summary>
        /// Full recalculation: clears both result stores and the inner average, restarts index at
        /// 1, and replays every stored bar in order. The results therefore always match the current
        /// bar list.
        /// </summary>
        public void Calculate()
        {
            try
            {

                lock (this.data)
                {
                    this.ClearResultData();
                    index = 1;
                    this.data.ForEach((GraphDataItem data) =>
                    {
                        CalculateSingleData(data);
                        Interlocked.Increment(ref index);
                    });
                    HasResultData = true;

                }

                lock (resultData)
                {
                    lastResultData = ResultData;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while calculating " + ex.ToString());
            }
        }

        /// <summary>
        /// Both branches refresh lastResultData afterwards, so the false branch takes the snapshot
        /// twice, once inside Calculate and once here.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem data;
                    
                    lock (this.data)
                    {
                        // Calculates only the newest bar and bumps index, and Last() throws on
                        // an empty list, which is then logged.
                        data = this.data.Last();
                        CalculateSingleData(data);
                        Interlocked.Increment(ref index);
                    }
                }
                else
                {
                    Calculate();
                }

                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while calculating " + ex.ToString());
            }
        }

        /// <summary>
        /// Feeds the bar to the inner average and records the high minus the average's latest
        /// value. While the average has no output yet, no result is added, but callers still bump
        /// index, so the first result can carry an index above 1. For example, a high of 105.5
        /// against an average of 102.0 stores 3.5.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                ERAvg.AddData(data);
                if (ERAvg.ResultData[ERAvg.ProcessKey].Count > 0)
                {
                    erBullVal = (decimal)data.HPrice - (decimal)ERAvg.LastValue(ERAvg.ProcessKey);

                    lock (resultData[ERBullLine])
                    {
                        // The time text is the date, the StudyConstants.AT separator and the bar
                        // time. Both stores receive objects built from identical values.
                        resultData[ERBullLine].Add(new ResultData(index, data.Date.ToString() + StudyConstants.AT + data.Time, (float)erBullVal, false, 0));
                    }
                    lock (_dicResultData[ERBullLine])
                    {
                        // Dictionary.Add throws ArgumentException when index is already a key; the
                        // catch below then logs it after the list entry has already been added.
                        _dicResultData[ERBullLine].Add(index, new ResultData(index, data.Date.ToString() + StudyConstants.AT + data.Time, (float)erBullVal, false, 0));
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while calculating " + ex.ToString());
            }
        }

        /// <summary>
        /// Pushes the revised bar through the inner average's update path, then rewrites the result
        /// stamped index - 1, which belongs to the newest bar, in both stores. If no entry carries
        /// that index, for instance because the average had no output for that bar, nothing is
        /// changed.
        /// </summary>
        private void UpdateSingleData(GraphDataItem data)
        {
            try
            {
                ERAvg.UpdateData(data);
                if (ERAvg.ResultData[ERAvg.ProcessKey].Count > 0)
                {
                    erBullVal = (decimal)data.HPrice - (decimal)ERAvg.LastValue(ERAvg.ProcessKey);

                    ResultData temp;
                    lock (resultData[ERBullLine])
                    {
                        // Scans the whole list and returns null when no result has that index.
                        temp = resultData[ERBullLine].FirstOrDefault(x => x.Index == index - 1);
                    }
                    if (temp != null)
                    {
                        temp.Time = data.Date.ToString() + StudyConstants.AT + data.Time;
                        temp.Result = (float)erBullVal;
                    }
                    if (_dicResultData[ERBullLine].ContainsKey(index - 1))
                    {
                        temp = _dicResultData[ProcessKey][index - 1];
                        temp.Time = data.Date.ToString() + StudyConstants.AT + data.Time;
                        temp.Result = (float)erBullVal;
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while updating " + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Returns the newest result for the key, or 0 when its list is empty. An unknown key
        /// throws KeyNotFoundException, which is logged and also yields 0, so a return of 0 can
        /// mean there is no data.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (resultData[key].Count > 0)
                {
                    return resultData[key][resultData[key].Count - 1].Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while calculating LastValue" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Returns the value value + 1 places from the end, e.g. value 0 is the last result; when
        /// Count is value or less, 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // An unknown key throws inside the try as well and is logged, returning 0.
                if (resultData[key].Count > value)
                {
                    return resultData[key][resultData[key].Count - (value + 1)].Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while calculating NthPrevious" + ex.ToString());
                return 0;
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Substring test rather than equality: with the default key, "Bull" returns true because
        /// "ER Bull Line" contains it.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Contains(key);
        }

        /// <summary>
        /// Empties every result list and index map but keeps their keys, resets index and
        /// HasResultData, and clears the inner average and its Input. The bar list is kept, so
        /// Calculate can replay it.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    foreach (List<Pelralix.TradeTiger.Global.ResultData> rd in resultData.Values)
                        rd.Clear();
                }

                foreach (var item in _dicResultData.Values)
                {
                    item.Clear();
                }

                HasResultData = false;
                index = 1;
                if (ERAvg != null)
                {
                    ERAvg.ClearResultData();
                    ERAvg.Input = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "error occured while clear result" + ex.ToString());

            }
        }

        /// <summary>
        /// Reports the lowest and highest result whose index falls between startIndex and endIndex
        /// + 1, across all keys. For example, startIndex 10 and endIndex 20 cover indices 10 to 21.
        /// Both outputs stay -9999 when HasResultData is false or when no result falls in the
        /// range.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> temp = new List<float>();
            Dictionary<string, List<ResultData>> res = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
                return;
            lock (resultData)
            {
                // Copying the map under the lock lets the enumeration below run without holding
                // it; each list is then locked on its own while it is filtered.
                res = new Dictionary<string, List<ResultData>>(resultData);
            }

            using (var enumerator = res.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var key = enumerator.Current;
                    try
                    {
                        if (key.Value.Count > 0)
                        {
                            List<Pelralix.TradeTiger.Global.ResultData> data;
                            lock (key.Value)
                            {
                                // ToList copies the list before filtering, so the filter works on
                                // a stable copy.
                                data = key.Value.ToList().Where(x => (x.Index >= startIndex) && (x.Index <= endIndex +1)).ToList();

                                if (data != null)
                                {
                                    if (data.Count() > 0)
                                    {
                                        // Only each key's extremes are collected, so the final Min
                                        // and Max over temp give the overall range.
                                        temp.Add(data.Min(x => x.Result));
                                        temp.Add(data.Max(x => x.Result));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogError(this, "error occured while Getting Min and Max" + ex.ToString());
                    }
                }
            }

            if (temp.Count > 0)
            {
                minVal = temp.Min();
                maxVal = temp.Max();
            }
        }
        #endregion
    }
}
