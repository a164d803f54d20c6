/*
 * Computes a price-volume trend series for a charting study: each bar adds its volume times the
 * fractional change in close price since the previous bar to a running total. Bars arrive in one
 * of three ways. A single AddData appends a bar and computes it at once, UpdateData revises the
 * last bar in place, and a bulk AddData followed by Calculate() clears the results and replays
 * every bar. Each result is stored both in an ordered list and in a map keyed by a running index,
 * and the shared index and previous close link these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System.ComponentModel;


namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Only key, displayname, param and input are part of the serialized state; the fields marked
    /// NonSerialized below are left out when the object is serialized.
    /// </summary>
    [Serializable()]   
    public class PriceVolumeTrend : IStudy
    {
        string key;
        string displayname;
        Parameters param;
        string input;

        /// <summary>
        /// Bars received so far, in arrival order. Every method that changes this list locks on it.
        /// </summary>
        [NonSerialized]
        List<GraphDataItem> data = new List<GraphDataItem>();

        /// <summary>
        /// Computed values per study key. The constructor and ClearResultData each create it with a
        /// single entry under key, and the public ResultData property copies it.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// The same computed values keyed by the running index, so UpdateStudyData can reach the
        /// newest entry directly through index - 1.
        /// </summary>
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> _dicResultData;

        /// <summary>
        /// Snapshot taken after a full or last-bar calculation. It copies the dictionary but shares
        /// its lists with resultData.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> LastresultData;

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return _dicResultData; }
            set { _dicResultData = value; }
        }

        /// <summary>
        /// Running position of the next bar to compute, starting at 1. Each new result is stored
        /// under the current value, and the value is then incremented, so the newest stored entry
        /// always sits at index - 1.
        /// </summary>
        int index = 1;

        /// <summary>
        /// Creates the key entry in both result dictionaries up front, because every calculation
        /// method indexes them by key without checking that the entry exists.
        /// </summary>
        public PriceVolumeTrend()
        {
            Study = StudyType.PriceVolumeTrend;
            key = "PRICEVOLTREND";
            displayname = "PriceVolumeTrend";
            param = new Parameters();
            data = new List<GraphDataItem>();

            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(key, new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();

            dicResultData.Add(key, new Dictionary<int, ResultData>());

            

        }

        

        #region "IStudy Members"

        [Browsable(false)]
        public string StudyKey { get { return key; } }
        [Browsable(false)]
        public string DisplayName { get { return displayname; } }
        [Browsable(false)]
        public Parameters Parameter { get { return param; } set { param = value; } }
        [Browsable(false)]
        public List<GraphDataItem> Data { get { return data; } }
        /// <summary>
        /// Writes the value into Parameter under "input" as well, so a later ValidateParamter reads
        /// the same value back.
        /// </summary>
        [Browsable(false)]
        public string Input { get { return input; } set { input = value; Parameter.SetValue("input", value); } }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<String, List<ResultData>> resultDataCollection = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                {
                    // ToDictionary builds a new dictionary but keeps the same List instances, so
                    // callers see later additions to those lists.
                    resultDataCollection = resultData.ToDictionary(entry => entry.Key, entry => entry.Value);
                }
                return resultDataCollection;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> resultDataCollection = new Dictionary<string, List<ResultData>>();
                if (LastresultData != null)
                {
                    resultDataCollection = LastresultData.ToDictionary(entry => entry.Key, entry => entry.Value);
                }
                return resultDataCollection;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }


        /// <summary>
        /// A substring test, not an equality test: a ProcessKey of "XABY" matches the argument
        /// "AB".
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Contains(key);
        }


        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    // The enum name followed by the input in parentheses. For example, Study
                    // PriceVolumeTrend with input "Close" gives "PriceVolumeTrend(Close)".
                    sb.Append((Study + "(") + input + ")");
                    return sb.ToString();
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.PublishException(this, "StudyName" + exp.ToString());
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Counts back from the newest result: value 0 returns the last entry and value 1 the one
        /// before it. With 5 entries and value 2, the element at position 5 - 3 = 2 is returned. A
        /// missing key or an out-of-range value gives 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // When value is not below Count, 0 is returned.
                if (resultData[key].Count > value)
                {
                    return Convert.ToSingle((resultData[key].ElementAt((resultData[key].Count - (value + 1)))).Result);
                }
                return 0;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "NthPrevious" + exp.ToString());
                return 0;
            }
        }

        public float LastValue(string key)
        {
            try
            {
                // An empty list returns 0 rather than throwing, so a caller cannot tell "no data"
                // from a true zero.
                if (resultData[key].Count > 0)
                {
                    return Convert.ToSingle((resultData[key][(resultData[key].Count - 1)]).Result);
                }
                return 0;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "LastValue" + exp.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return Convert.ToSingle(resultData[key].Min(f => f.Result));
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return Convert.ToSingle(resultData[key].Max(f => f.Result));
            }
        }

        [Browsable(false)]
        public DisplayType DisplayType { get { return DisplayType.OffChart; } }

        /// <summary>
        /// Appends one bar and computes its value under the current index before advancing the
        /// index. HasResultData is not set here.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(data);
                }
                Calculate(data);
                int tempindex = Interlocked.Increment(ref index);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "AddData" + exp.ToString());
            }
        }

        ///<summary>data is updated to the study list</summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    if (this.data.Count > 0)
                    {
                        this.data[this.data.Count - 1] = data;

                        UpdateStudyData(data);

                        HasResultData = true;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "UpdateData" + exp.ToString());
            }
        }

        /// <summary>
        /// Replaces the whole bar list without computing anything. Calculate() must be called
        /// afterward to rebuild results from the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItems);
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "AddData" + exp.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        public bool ValidateParamter()
        {
            try
            {
                // A failed cast or lookup makes this return false and publishes the exception.
                input = (string)Parameter.GetValue("input");
                return true;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "ValidateParamter" + exp.ToString());
                return false;
            }
        }

        public void Calculate()
        {
            // The data lock is held through the whole replay, so single-bar adds and updates on
            // other threads wait until every result is rebuilt.
            lock (data)
            {
                try
                {
                    // Resets index to 1 before the replay, so replayed bars are numbered 1, 2, 3
                    // and so on, as on the first pass.
                    ClearResultData();
                    data.ForEach(CalculateAndIncrement);
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.PublishException(this, "Calculate" + exp.ToString());
                }
            }
            HasResultData = true;
            lock (resultData)
            {
                //Set Last Result Data
                LastresultData = ResultData;
            }
        }

        /// <summary>
        /// Close price of the last bar that was computed, which is the base for the next bar's
        /// percentage change.
        /// </summary>
        Single pclose = 0;

        /// <summary>
        /// Every result goes into both the list and the index map under the same index.
        /// Dictionary.Add throws on an index that is already present, and the catch below then
        /// publishes the exception.
        /// </summary>
        void Calculate(GraphDataItem graphDataItem)
        {
            float pvt = 0;
            try
            {
                // The first bar has no previous close, so it stores a trend of 0 and only records
                // its close as the base.
                if (resultData[key].Count == 0)
                {
                    pclose = graphDataItem.CPrice;
                    lock (resultData[key])
                    {
                        resultData[key].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, pvt, false, 0));
                    }
                    lock (dicResultData[key])
                    {
                        dicResultData[key].Add(index, new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, pvt, false, 0));
                    }
                }
                else
                {
                    pvt = Convert.ToSingle(resultData[key].Last().Result);
                    // For example, a previous trend of 0, a previous close of 100, a close of 102
                    // and a quantity of 500 give 0 + 500 * (2 / 100) = 10.
                    float pvt_calc = (pvt + (graphDataItem.Quantity * ((graphDataItem.CPrice - pclose) / pclose)));
                    lock (resultData[key])
                    {
                        resultData[key].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, pvt_calc, false, 0));
                    }
                    lock (dicResultData[key])
                    {
                        dicResultData[key].Add(index, new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, pvt_calc, false, 0));
                    }
                    pclose = graphDataItem.CPrice;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "Calculate" + exp.ToString());
            }
        }

        /// <summary>
        /// Recomputes the value of the newest stored entry from the entry before it, rather than
        /// appending a new one.
        /// </summary>
        private void UpdateStudyData(GraphDataItem graphDataItem)
        {
            float pvt = 0;
            try
            {
                // With no computed results this only records the close as the base and resets any
                // matching entry to 0.
                if (resultData[key].Count == 0)
                {
                    pclose = graphDataItem.CPrice;
                    ResultData r;
                    lock (resultData[key])
                    {
                        r = resultData[key].FirstOrDefault(ValidateIndex);
                    }
                    if (r != null)
                    {
                        r.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                        r.Result = pvt;
                    }
                    ResultData r1 = dicResultData[key][index - 1];
                    if (r1 != null)
                    {
                        r1.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                        r1.Result = pvt;
                    }
                }
                else
                {
                    // The entry at index - 2 is the one before the newest, and its stored trend is
                    // the running total the revised bar builds on.
                    pvt = Convert.ToSingle(resultData[key].FirstOrDefault(ValidateStudyDataIndex).Result);
                    // Uses whatever base pclose currently holds, and the assignment below then
                    // makes this bar's close the base for the next bar.
                    float pvt_calc = (pvt + (graphDataItem.Quantity * ((graphDataItem.CPrice - pclose) / pclose)));
                    ResultData r;
                    lock (resultData[key])
                    {
                        r = resultData[key].FirstOrDefault(ValidatePlotIndex);
                    }
                    if (r != null)
                    {
                        r.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                        r.Result = pvt_calc;
                    }
                    // The index map entry for the newest bar is updated to the same time and value
                    // as the list entry, so both stores stay in step.
                    ResultData r1 = dicResultData[key][index - 1];
                    if (r1 != null)
                    {
                        r1.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                        r1.Result = pvt_calc;
                    }
                    pclose = graphDataItem.CPrice;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "Update Calculate" + exp.ToString());
            }
        }

        /// <summary>
        /// With lastData set, only the newest bar is computed, under the current index, and the
        /// index is not advanced. Otherwise all bars are replayed.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    // Last() throws on an empty bar list, and the catch below then publishes the
                    // exception.
                    GraphDataItem graphDataItem = data.Last();
                    Calculate(graphDataItem);
                }
                else
                {
                    Calculate();
                }
                //set last result data
                lock (resultData)
                {
                    LastresultData = ResultData;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "Calculate" + exp.ToString());
            }
        }

        public void Plot()
        {
        }

        

        /// <summary>
        /// Empties the lists in both stores, then gives resultData a fresh dictionary.
        /// dicResultData keeps its cleared inner dictionary, so indexes from 1 upward can be added
        /// again.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    foreach (List<ResultData> result in resultData.Values)
                    {
                        result.Clear();
                    }

                    foreach (Dictionary<int, ResultData> result in dicResultData.Values)
                    {
                        result.Clear();
                    }
                }
                HasResultData = false;
                resultData = new Dictionary<string, List<ResultData>>();
                resultData.Add(key, new List<ResultData>());
                // Restarting at 1 keeps the numbering of replayed results the same as on the first
                // pass.
                index = 1;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException(this, "ClearResultData" + exp.ToString());
            }
        }

        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 in both outputs signals that nothing was found: either no result data is
            // flagged or no entry falls in the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> minmaxValues = new List<float>();
            Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
            // Returns early until UpdateData or Calculate() sets the flag. A single-bar AddData
            // alone does not set it.
            if (!HasResultData) return;
            lock (resultData)
            {
                // The dictionary is copied under its lock, and each list is then locked on its own
                // while it is filtered.
                result = resultData.ToDictionary(entry => entry.Key,
                                           entry => entry.Value);
            }
            foreach (KeyValuePair<string, List<ResultData>> va in result)
            {
                try
                {
                    lock (va.Value)
                    {
                        if (va.Value.Count > 0)
                        {
                            // Keeps the entries whose converted value lies between startIndex and
                            // endIndex + 1, both ends included.
                            List<ResultData> lst = va.Value.ToList().Where(x => (Convert.ToInt32(x) >= startIndex && Convert.ToInt32(x) <= endIndex + 1)).ToList();
                            if (lst != null)
                            {
                                if (lst.Count() > 0)
                                {
                                    minmaxValues.Add(Convert.ToSingle(lst.Min(m => m.Result)));
                                    minmaxValues.Add(Convert.ToSingle(lst.Max(m => m.Result)));
                                }
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.PublishException(this, "GetMinMaxValue" + exp.ToString());
                }
            }
            // Combines the minimum and maximum of every key into a single overall range.
            if (minmaxValues.Count > 0)
            {
                minVal = minmaxValues.Min();
                maxVal = minmaxValues.Max();
            }
        }

        /// <summary>
        /// Used by the full replay so that each bar is stored under its own index, in the same
        /// order as the single-bar AddData.
        /// </summary>
        private void CalculateAndIncrement(GraphDataItem graphDataItem)
        {
            Calculate(graphDataItem);
            int tempindex = Interlocked.Increment(ref index);
        }

        /// <summary>
        /// Matches the newest stored entry, the one most recently added under index - 1.
        /// </summary>
        private bool ValidateIndex(ResultData x)
        {
            return Convert.ToInt32(x) == index - 1;
        }

        /// <summary>
        /// Matches the entry stored just before the newest one.
        /// </summary>
        private bool ValidateStudyDataIndex(ResultData x)
        {
            return Convert.ToInt32(x) == index - 2;
        }

        private bool ValidatePlotIndex(ResultData x)
        {
            return Convert.ToInt32(x) == index - 1;
        }

        #endregion
    }
}
