/*
 * Computes a Chande momentum oscillator over a named input value of chart data items, producing
 * one result per item once a rolling window of period price changes is full. Each item's change
 * from the item before it is split into a gain or a loss and pushed into two parallel windows. The
 * oscillator comes from the sums of those windows and is stored twice under the study key: in a
 * list, and in a dictionary keyed by item index. The counter index ties a data position to its
 * result, so items must be computed in order from index 1, either one at a time through AddData or
 * all at once through Calculate. UpdateData replaces the newest item and rewrites its result in
 * place, and the parameter setters mirror their values into Parameters, from which
 * ValidateParamter reloads period and input.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable()]
    public class CMO : IStudy
    {
        /// <summary>
        /// Parallel windows of the latest gains and losses. They are always added to, trimmed and
        /// reset together, so both have the same count. They stay null until ValidateParamter or
        /// ClearResultData runs, so one of those must come before any data is computed.
        /// </summary>
        private List<float> tempPositive;
        private List<float> tempNegative;
        private string key = Constants.StudyKey.CMO.ToString();
        private string displayname = Constants.StudyDisplayName.CMO;
        private Parameters param = new Parameters();
        /// <summary>
        /// The formatter skips NonSerialized fields, and deserialization runs neither the
        /// constructor nor the field initializers, so these come back null while period, input, the
        /// windows and index are restored.
        /// </summary>
        [NonSerialized()]
        private Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
        [NonSerialized()]
        private Dictionary<string, Dictionary<int, ResultData>> resultDictionary = null;
        private string input;
        private uint period;
        [NonSerialized()]
        private Dictionary<string, List<ResultData>> lastResultData = null;
        private float overBought;
        private float overSold;
        private bool ischecked = false;
        /// <summary>
        /// The 1-based position of the next item to compute. After item n is computed it becomes n
        /// + 1, so while in step with the data it equals data.Count + 1, which UpdateValues checks.
        /// </summary>
        int index = 1;
        [NonSerialized()]
        private List<GraphDataItem> data = new List<GraphDataItem>();

        /// <summary>
        /// Creates exactly one result list and one result dictionary, both under the study key that
        /// every lookup uses. The windows are not created here.
        /// </summary>
        public CMO()
        {
            this.Study = Constants.StudyType.CMO;
            this.param = new Parameters();
            this.data = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.key = Constants.StudyKey.CMO.ToString();
            this.displayname = Constants.StudyDisplayName.CMO;
            resultData.Add(this.key, new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add(this.key, new Dictionary<int, ResultData>());
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this.resultDictionary; }
            set { this.resultDictionary = value; }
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
            get { return data; }
        }

        [Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min and Max throw InvalidOperationException on an empty list, and nothing
            // here catches it, so MinValue and MaxValue must only be read once results exist.
            get { return resultData[key].Min(af => af.Result); }
        }


        [Browsable(false)]
        public float MaxValue
        {
            get { return resultData[key].Max(af => af.Result); }
        }


        public string Input
        {
            get { return input; }
            // The value is mirrored into Parameters under ParameterValue, where ValidateParamter
            // reads it back.
            set { this.input = value; this.param.SetValue(Constants.ParameterValue, value); }
        }


        [Browsable(false)]
        public uint Period
        {
            get { return period; }
            set
            {
                // An out-of-range value is replaced rather than rejected: setting 1 or 150000
                // stores 2, and that stored value is what goes into Parameters.
                if (value < 2 || value > 100000)
                {
                    value = 2;
                }
                this.period = value;
                this.param.SetValue(Constants.ParameterPeriod, value);
            }
        }


        [Category("Parameters"), Description("Value should be Min 0 to Max 100"), DisplayName("Over Bought")]
        public float OverBought
        {
            get { return overBought; }
            set
            {
                // An out-of-range value keeps the current one. With overBought 70, setting 120
                // leaves 70 and writes 70 back to Parameters.
                if (value < 0 || value > 100)
                {
                    value = this.overBought;
                }
                overBought = value;
                this.param.SetValue(Constants.ParameterOverBought, value);
            }
        }


        [Category("Parameters"), Description("Value should be Min 0 to Max 100 "), DisplayName("Over Sold")]
        public float OverSold
        {
            get { return overSold; }
            set
            {
                // As in OverBought, an invalid value keeps the previous one.
                if (value < 0 || value > 100)
                {
                    value = this.overSold;
                }
                this.overSold = value;
                this.param.SetValue(Constants.ParameterOverSold, value);
            }
        }


        [Category("Parameters"), DisplayName("IsChecked")]
        public bool IsChecked
        {
            get { return ischecked; }
            set
            {
                this.ischecked = value;
                this.param.SetValue(Constants.ParameterIsChecked, value);
            }
        }


        [Browsable(false)]
        public string ProcessKey { get; set; }


        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return resultData; }
        }


        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Each call returns a new dictionary, but the lists inside it are the live ones
                // this study keeps filling. Before any calculation it is empty.
                Dictionary<string, List<ResultData>> resData = new Dictionary<string, List<ResultData>>();
                if (this.lastResultData != null)
                {
                    resData = new Dictionary<string, List<ResultData>>(this.lastResultData);
                }
                return resData;
            }
        }


        public Constants.StudyType Study { get; set; }


        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        [Browsable(false)]
        public bool HasResultData {get; private set;}
                

        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                // The item is appended first because CalculateValues reads values through
                // data[index - 1] and data[index - 2]; its argument only supplies the time.
                lock (data)
                {
                    this.data.Add(graphDataItem);
                }
                CalculateValues(graphDataItem);
                // index advances even when CalculateValues stores nothing or catches an error,
                // which keeps it at data.Count + 1.
                this.index++;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> AddData(GraphDataItem)->Calculate->Error In Calculate AddData", ex.ToString()));
            }
        }


        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                // period can be 0 when ValidateParamter loaded it from Parameters without the
                // setter's range check, so 1 is used instead.
                this.period = this.period != 0 ? this.period : 1;
                lock (data)
                {
                    if (this.data.Count > 0)
                    {
                        // Only the newest item is replaced. The item count and index stay
                        // unchanged, so the result rewritten is the one whose Index equals
                        // data.Count.
                        this.data[(this.data.Count - 1)] = graphDataItem;
                        UpdateValues(graphDataItem);
                        this.HasResultData = true;              // true will be returned if the CMO contains result data. Else false
                    }
                }
                lock (this.resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> UpdateData(GraphDataItem)->Calculate->Error In Calculate UpdateData", ex.ToString()));
            }
        }


        /// <summary>
        /// Replaces all items without computing anything. Results, windows and index are untouched,
        /// so Calculate() must follow to produce results for the new items.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> AddData(List<GraphDataItem>)->Calculate->Error In Calculate AddData", ex.ToString()));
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
                // Starts both windows empty and reloads period and input, leaving index and the
                // stored results alone. Returns false only when reading or converting a parameter
                // throws, for example a period text that is not a whole number.
                this.tempNegative = new List<float>();
                this.tempPositive = new List<float>();
                // The setter's 2 to 100000 check is not applied on this path, so 0 or 1 can end up
                // in period.
                this.period = Convert.ToUInt32(this.param.GetValue(Constants.ParameterPeriod).ToString());
                this.input = (string)this.param.GetValue(Constants.ParameterValue);
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> ValidateParamter->Calculate->Error In Calculate ValidateParamter", ex.ToString()));
                return false;
            }
        }


        public void Calculate()
        {
            try
            {
                this.period = this.period != 0 ? this.period : 1;
                // Full recalculation rebuilds the list and dicResultData. index and the windows
                // are not reset here, so callers are expected to reset through Calculate(false) or
                // ClearResultData beforehand.
                this.resultData[key] = new List<ResultData>();
                this.dicResultData[key] = new Dictionary<int, ResultData>();
                lock (data)
                {
                    if (this.data.Count > 0)
                    {
                        // AddIndvalidamtValue advances index after each item, so with index
                        // starting at 1 the n-th item reads data[n - 1] and data[n - 2].
                        this.data.ForEach(new Action<GraphDataItem>(AddIndvalidamtValue));
                        this.HasResultData = true;
                    }
                }
                lock (this.resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO->Calculate->Error In Calculate", ex.ToString()));
            }
        }


        /// <summary>
        /// This method calculate CMO values, when AddData method is call.
        /// </summary>
        private void CalculateValues(GraphDataItem dataItem)
        {
            try
            {
                // The first item has no predecessor, so no change is recorded for it. With index
                // 3, the change is data[2] minus data[1].
                if (index > 1)
                {
                    float diff = Convert.ToSingle(this.data[index - 1].GetValueByName(this.input)) - Convert.ToSingle(data[index - 2].GetValueByName(input));
                    // When both windows already hold period entries, the oldest pair is dropped
                    // before the new pair is added, which keeps the sums over the last period
                    // changes.
                    if (this.tempPositive.Count == this.period)
                    {
                        if (this.tempNegative.Count == this.period)
                        {
                            this.tempNegative.RemoveAt(0);
                            this.tempPositive.RemoveAt(0);
                        }
                    }


                    // A change of exactly 0 takes the else branch and adds 0 to both windows.
                    if (diff > 0)
                    {
                        this.tempPositive.Add(diff);
                        this.tempNegative.Add(0);
                    }
                    else
                    {
                        this.tempPositive.Add(0);
                        this.tempNegative.Add(diff * -1);
                    }


                    if (this.tempPositive.Count == this.period)
                    {
                        if (this.tempNegative.Count == this.period)
                        {
                            float pos = this.tempPositive.Sum();
                            float neg = this.tempNegative.Sum();
                            // CMO = (up - down) / (up + down) * 100, with range -100 to 100.
                            // Example: period 3 with changes +2, -1, +3 gives pos 5 and neg 1, so
                            // (5 - 1) / 6 * 100 = 66.67. If both sums are zero the result is 0.
                            float calc = (pos + neg) != 0 ? (pos - neg) / (pos + neg) * 100 : 0;

                            // The list is locked on its own object, the same object GetMinMaxValue
                            // locks while reading it.
                            lock (this.resultData[key])
                            {
                                this.resultData[key].Add(new ResultData(index, dataItem.Time, calc, false, 0));
                            }
                            lock (this.dicResultData[key])
                            {
                                // Dictionary.Add throws if this index already has an entry. The
                                // catch below publishes that, and by then the list entry has
                                // already been added.
                                this.dicResultData[key].Add(index, new ResultData(index, dataItem.Time, calc, false, 0));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> CalculateValuse -> CalculateValuse", ex.ToString()));
            }
        }


        /// <summary>
        /// This method update result data list and dictionary.
        /// </summary>
        private void UpdateValues(GraphDataItem dataItem)
        {
            try
            {
                if (index > 0)
                {
                    // This runs only when every item has been computed and the replaced item is
                    // the newest. The change is then data[Count - 1] minus data[Count - 2]. With a
                    // single item, data[index - 3] is out of range and the catch below publishes
                    // it.
                    if (index == this.data.Count + 1)
                    {
                        float diff = Convert.ToSingle(this.data[index - 2].GetValueByName(this.input)) - Convert.ToSingle(data[index - 3].GetValueByName(input));
                        if (diff > 0)
                        {
                            // The newest window slot is overwritten instead of a new one being
                            // added, because the replaced item's change was already pushed when
                            // that item was first computed.
                            this.tempPositive[tempPositive.Count - 1] = diff;
                            this.tempNegative[tempNegative.Count - 1] = 0;
                        }
                        else
                        {
                            this.tempPositive[tempPositive.Count - 1] = 0;
                            this.tempNegative[tempNegative.Count - 1] = diff * -1;
                        }

                        if (this.tempPositive.Count == this.period)
                        {
                            if (this.tempNegative.Count == this.period)
                            {
                                float pos = this.tempPositive.Sum();
                                float neg = this.tempNegative.Sum();
                                float calc = (pos + neg) != 0 ? (pos - neg) / (pos + neg) * 100 : 0;

                                ResultData res;
                                lock (this.resultData[key])
                                {
                                    // Filter matches Index == index - 1, which is the newest
                                    // result. With no match, the list is left unchanged.
                                    res = this.resultData[key].FirstOrDefault(Filter);
                                }
                                if (res != null)
                                {
                                    res.Key = dataItem.Time;
                                    res.Result = calc;
                                }


                                // The indexer throws KeyNotFoundException when no result has this
                                // index; the catch publishes it after the list entry was already
                                // updated.
                                res = this.dicResultData[key][index - 1];
                                if (res != null)
                                {
                                    res.Key = dataItem.Time;
                                    res.Result = calc;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> UpdateValues -> Calculate", ex.ToString()));
            }
        }


        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem item = null;
                    lock (this.data)
                    {
                        // data.Last() only supplies the time. The values come from data[index - 1]
                        // and data[index - 2], so this matches the last item only when index
                        // equals data.Count.
                        item = this.data.Last();
                    }
                    CalculateValues(item);                
                    this.index++;
                }
                else
                {
                    // Resets only the counter and the windows. Stored results stay until
                    // Calculate() or ClearResultData replaces them.
                    this.index = 1;
                    this.tempNegative.Clear();
                    this.tempPositive.Clear();
                }

                lock (this.resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO->Calculate->Error In Calculate", ex.ToString()));
            }
        }


        public float LastValue(string key)
        {
            try
            {
                // An unknown key throws in the indexer and is answered with 0 after publishing,
                // the same value as an empty list.
                if (this.resultData[key].Count > 0)
                {
                    return this.resultData[key][this.resultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> LastValue(string key) -> Calculate", ex.ToString()));
                return 0;
            }
        }


        public void Plot()
        {
        }


        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    // Joins the display name with Period and Input between the brace and comma
                    // constants. If this throws, an empty string is returned.
                    sb.Append(displayname + Constants.BraceBegin + this.Period + Constants.Comma + this.Input + Constants.BraceEnd);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> StudyName -> StudyName(string key) -> Calculate", ex.ToString()));
                }
                return sb.ToString();
            }
        }



        public string ErrorLog { get; set; }


        public void ClearResultData()
        {
            try
            {
                this.tempNegative = new List<float>();
                this.tempPositive = new List<float>();
                // The old lists and inner dictionaries are emptied before being replaced, so
                // anything still holding them, such as lastResultData or a dictionary returned by
                // LastResultData, sees them empty.
                if (this.resultData != null)
                {
                    foreach (var rst in this.resultData.Values)
                    {
                        rst.Clear();
                    }
                    foreach (Dictionary<int, ResultData> dic in this.dicResultData.Values)
                    {
                        dic.Clear();
                    }
                }
                this.resultData = new Dictionary<string, List<ResultData>>();
                resultData.Add(this.key, new List<ResultData>());
                // Resetting index to 1 lets the next calculation start again from the first item.
                this.index = 1;
                this.HasResultData = false;
                this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                this.dicResultData.Add(this.key, new Dictionary<int, ResultData>());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> ClearResultData() -> ClearResultData", ex.ToString()));
            }
        }


        public float NthPrevious(string key, int value)
        {
            try
            {
                // value = 0 returns the newest result and value = 1 the one before it. When Count
                // is value or less there is no such result, and 0 is returned.
                if (this.ResultData[key].Count > value)
                {
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> NthPrevious(string key, int value) -> ClearResultData", ex.ToString()));
                return 0;
            }
        }


        public bool IsProcessKey(string key)
        {
            // ProcessKey has no default, so it must be set before this is called; otherwise Equals
            // runs on null and throws, and nothing here catches it.
            return this.ProcessKey.Equals(key);
        }


        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned when no results fall in the range or there is no result data yet. Callers must
            // treat it as "no value", because it is outside the -100 to 100 range.
            minVal = -9999;
            maxVal = -9999;
            List<float> tempList = new List<float>();
            Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
                return;
            lock (this.resultData)
            {
                // A shallow copy is taken under the dictionary's lock so the loop does not
                // enumerate the live dictionary. Each list is then locked while it is filtered.
                resultData = new Dictionary<string, List<ResultData>>(this.resultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> item in resultData)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // The range is widened by one at the top: startIndex 10 and endIndex
                            // 20 take results with Index 10 through 21.
                            var temp = item.Value.ToList().ToList().Where(af => af.Index >= startIndex && af.Index <= endIndex + 1).ToList();
                            if (temp != null)
                            {
                                if (temp.Count() > 0)
                                {
                                    // Each key's minimum and maximum are pooled, and the final
                                    // values are taken over all of them.
                                    tempList.Add(temp.Min(af => af.Result));
                                    tempList.Add(temp.Max(af => af.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Publish(this, string.Format("{0}:{1}", "CMO -> GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal) -> ClearResultData", ex.ToString()));
                }
            }
            if (tempList.Count() > 0)
            {
                minVal = tempList.Min();
                maxVal = tempList.Max();
            }
        }

        /// <summary>
        /// Used by Calculate() for each item so that index moves forward in step with the item
        /// being computed.
        /// </summary>
        private void AddIndvalidamtValue(GraphDataItem graphDataItem)
        {
            CalculateValues(graphDataItem);
            index++;
        }

        private bool Filter(ResultData af)
        {
            // The newest result's Index is one less than the counter, because the counter is
            // advanced after each computation.
            return af.Index == index - 1;
        }

    }
}
