/*
 * Computes an accumulation/distribution line over price bars. Each bar's close position within its
 * high–low range, scaled by its quantity, is added to a running total and stored as one result per
 * bar. AddData either appends one bar and computes it at once, or replaces the whole bar list
 * without computing; in the second case Calculate then replays every bar from a cleared state.
 * UpdateData overwrites the newest bar and recomputes only its result from the one before it.
 * Results are kept twice under a single key, as an ordered list and as a map by 1-based index. The
 * index and running-total fields carry state between calls, so bars must be computed in order.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Global;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;

    [Serializable]
    public partial class AccumulationDistributionVolume : IStudy
    {
        private string key;
        /// <summary>
        /// Running total after the last computed bar; each new bar adds its money flow to this
        /// value.
        /// </summary>
        private decimal prevADVal;
        private decimal adVal;
        private decimal mfVal;
        private Parameters param;
        /// <summary>
        /// Bars, results and snapshots are excluded from serialization, whereas the running total,
        /// index, key, parameters and input are serialized.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> data;
        private string input;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> outputData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastOutputData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicEmaVal;
        /// <summary>
        /// 1-based index the next computed bar will get, so the newest result has index - 1;
        /// ClearResultData sets it back to 1.
        /// </summary>
        private int index = 1;

        public AccumulationDistributionVolume()
        {
            Study = Constants.StudyType.AccumulationDistributionVolume;
            key = "AccumulationDistributionVolume.Value";
            DisplayName = "A/D Volume";
            param = new Parameters();
            data = new List<GraphDataItem>();
            outputData = new Dictionary<string, List<ResultData>>();
            outputData.Add(key, new List<ResultData>());
            // The list and the index map are both created for the single key here, because
            // PerformCalculations indexes both by key without a check.
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData.Add(key, new Dictionary<int, ResultData>());
        }

        /// <summary>
        /// Backed by dicEmaVal; ClearResultData replaces it with a fresh map rather than clearing
        /// it.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicEmaVal; }
            set { dicEmaVal = value; }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // With Input "Close" this yields "A/D Volume: Close Bar".
                var sb = new StringBuilder();
                var inputText = sb.Append(DisplayName + ": ").Append(input).Append(" Bar");

                var name = sb.ToString();
                return name;
            }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get { return key; }
        }

        [Browsable(false)]
        public string DisplayName { get; private set; }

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
        public string Input
        {
            get { return input; }
            set { input = value; }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // The returned dictionary is new, but its lists are the same list objects the
                // study keeps appending to, so callers see later results unless they copy the
                // lists.
                var outputDataCopy = new Dictionary<string, List<ResultData>>();
                if (outputData != null)
                {
                    outputDataCopy = new Dictionary<string, List<ResultData>>(outputData);
                }

                return outputDataCopy;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                var outputDataCopy = new Dictionary<string, List<ResultData>>();
                if (lastOutputData != null)
                {
                    outputDataCopy = new Dictionary<string, List<ResultData>>(lastOutputData);
                }

                return outputDataCopy;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// An unknown key throws inside the try, is logged, and 0 is returned, the same as for an
        /// empty list.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (outputData[key].Count > 0)
                {
                    return outputData[key][outputData[key].Count - 1].Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "LastValue: " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Enumerable.Min and Max throw on an empty float sequence and nothing here catches it, so
        /// read MinValue and MaxValue only after at least one result exists.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                var minValue = outputData[key].Min(af => af.Result);
                return minValue;
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                var maxValue = outputData[key].Max(af => af.Result);
                return maxValue;
            }
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        public bool IsProcessKey(string key)
        {
            return StudyKey.Equals(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                // value 0 returns the newest entry and value 1 the one before it. When Count
                // is value or less there is no such entry, and 0 is returned.
                if (outputData[key].Count > value)
                {
                    return outputData[key].ElementAt(outputData[key].Count - (value + 1)).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "NthPrevious: " + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Appends the bar and computes its result at once under the bar lock, so the result index
        /// stays in step with the bar count.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(data);
                    PerformCalculations(data);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "NthPrevious: " + exception.ToString());
            }
        }

        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    // With no bars there is nothing to overwrite and the call does nothing;
                    // otherwise the newest bar is replaced, not appended, and its existing result
                    // is rewritten.
                    if (this.data.Count > 0)
                    {
                        this.data[this.data.Count - 1] = data;
                        UpdatePerformCalculations(data);
                        HasResultData = true;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "NthPrevious: " + exception.ToString());
            }
        }

        /// <summary>
        /// Replaces all bars but computes nothing; results stay as they were until Calculate runs.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (data)
                {
                    data.Clear();
                    data.AddRange(dataItem);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "NthPrevious: " + exception.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Copies the Input parameter into input for StudyName; both paths return true, so a failed
        /// read is only logged and input keeps its prior value.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = (string)Parameter.GetValue("Input");
                return true;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "NthPrevious: " + exception.ToString());
                return true;
            }
        }

        public void Calculate()
        {
            try
            {
                lock (data)
                {
                    try
                    {
                        // Clearing resets index to 1 before the replay, so the bars get indices 1
                        // through Count in order.
                        ClearResultData();
                        data.ForEach(PerformCalculations);
                    }
                    catch (Exception exception)
                    {
                        GeneralEvents.Reference.RaiseInformationEvent(this, "NthPrevious: " + exception.ToString());
                    }
                }

                HasResultData = true;
                lock (outputData)
                {
                    // The snapshot is a new dictionary that shares the result lists with
                    // outputData.
                    lastOutputData = new Dictionary<string, List<ResultData>>(outputData);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "Calculate: " + exception.ToString());
            }
        }

        private void PerformCalculations(GraphDataItem af)
        {
            try
            {
                // Money flow is ((C - L) - (H - C)) / (H - L) times quantity. It is 0 when the
                // numerator or the range is zero, and the range check also keeps the decimal
                // division from dividing by zero. Example: H 10, L 8, C 9.5 and quantity 100 give
                // (1.5 - 0.5) / 2 * 100 = 50.
                if (((af.CPrice - af.LPrice) - (af.HPrice - af.CPrice)) != 0 && (((decimal)af.HPrice - (decimal)af.LPrice) != decimal.Zero))
                {
                    mfVal = (((((decimal)af.CPrice - (decimal)af.LPrice) - ((decimal)af.HPrice - (decimal)af.CPrice)) / ((decimal)af.HPrice - (decimal)af.LPrice)) * (decimal)af.Quantity);
                }
                else
                {
                    mfVal = 0;
                }

                // The first bar starts the total from its own money flow and ignores prevADVal,
                // which ClearResultData does not reset.
                if (index > 1)
                {
                    adVal = (mfVal + prevADVal);
                }
                else
                {
                    adVal = mfVal;
                }

                prevADVal = adVal;
                lock (outputData[key])
                {
                    // The time label is the bar's date and time joined by a colon; the same value
                    // goes into the list and into the map under the same index.
                    outputData[key].Add(new ResultData(index, (af.Date.ToString() + ":" + af.Time), (float)adVal, false, 0));
                }

                lock (dicResultData[key])
                {
                    // A duplicate index makes the map Add throw after the list entry was added;
                    // the exception is logged and index++ is skipped.
                    dicResultData[key].Add(index, new ResultData(index, (af.Date.ToString() + ":" + af.Time), (float)adVal, false, 0));
                }

                index++;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "MaxValue: " + exception.ToString());
            }
        }

        private void UpdatePerformCalculations(GraphDataItem af)
        {
            try
            {
                if (((af.CPrice - af.LPrice) - (af.HPrice - af.CPrice)) != 0 && (((decimal)af.HPrice - (decimal)af.LPrice) != decimal.Zero))
                {
                    mfVal = (((((decimal)af.CPrice - (decimal)af.LPrice) - ((decimal)af.HPrice - (decimal)af.CPrice)) / ((decimal)af.HPrice - (decimal)af.LPrice)) * (decimal)af.Quantity);
                }
                else
                {
                    mfVal = 0;
                }

                // index - 1 is the newest result and index - 2 the one before it, so index above 2
                // means a previous result exists. Example: after three bars index is 4, so result
                // 3 becomes this money flow plus stored result 2. The previous total is read back
                // from the float result.
                if (index > 2)
                {
                    adVal = (mfVal + (decimal)outputData[key].FirstOrDefault(AD).Result);
                }
                else
                {
                    adVal = mfVal;
                }

                // Storing the rewritten total makes the next appended bar add onto the updated
                // value rather than the superseded one.
                prevADVal = adVal;
                ResultData resultData;
                lock (outputData[key])
                {
                    resultData = outputData[key].FirstOrDefault(AD2);
                }

                // If no list entry has index - 1, the list is left unchanged.
                if (resultData != null)
                {
                    resultData.Time = (af.Date.ToString() + ":" + af.Time);
                    resultData.Result = (float)adVal;
                }

                // The map indexer throws when index - 1 is absent, for example before any bar was
                // computed; the exception is logged.
                resultData = dicResultData[key][index - 1];
                if (resultData != null)
                {
                    resultData.Time = (af.Date.ToString() + ":" + af.Time);
                    resultData.Result = (float)adVal;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "MaxValue: " + exception.ToString());
            }
        }

        /// <summary>
        /// A true lastData computes only the newest bar and appends one more result, so it fits a
        /// bar that has not been computed yet. An empty bar list makes Last throw, and the
        /// exception is logged. A false value runs the full replay.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData == true)
                {
                    GraphDataItem af = data.Last();
                    PerformCalculations(af);
                }
                else
                {
                    Calculate();
                }

                lock (outputData)
                {
                    lastOutputData = new Dictionary<string, List<ResultData>>(outputData);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "MaxValue: " + exception.ToString());
            }
        }

        public void Plot()
        {
        }

        public void ClearResultData()
        {
            try
            {
                if (outputData != null)
                {
                    foreach (var item in outputData.Values)
                    {
                        item.Clear();
                    }
                }

                // The old lists are emptied before new ones replace them, so any dictionary handed
                // out earlier through ResultData or LastResultData then sees empty lists.
                outputData = new Dictionary<string, List<ResultData>>();
                outputData.Add(key, new List<ResultData>());
                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                dicResultData.Add(key, new Dictionary<int, ResultData>());
                index = 1;
                HasResultData = false;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseInformationEvent(this, "MaxValue: " + exception.ToString());
            }
        }

        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs stay -9999 when HasResultData is false or when no result falls in the
            // range.
            minVal = -9999;
            maxVal = -9999;
            var minList = new List<float>();
            var resultDataDic = new Dictionary<string, List<ResultData>>();
            if (HasResultData == true)
            {
                lock (outputData)
                {
                    resultDataDic = new Dictionary<string, List<ResultData>>(outputData);
                }
            }

            foreach (var data in resultDataDic)
            {
                try
                {
                    if (data.Value.Count > 0)
                    {
                        lock (data.Value)
                        {
                            // The upper bound is endIndex + 1, so startIndex 3 and endIndex 5 take
                            // indices 3 through 6; the list is copied before filtering.
                            var data1 = data.Value.ToList().Where(i => i.Index >= startIndex && i.Index <= endIndex + 1).ToList();
                            if (data1 != null)
                            {
                                if (data1.Count() > 0)
                                {
                                    // minList collects each series' minimum and maximum, and the
                                    // overall min and max are taken from it below.
                                    minList.Add(data1.Min(i => i.Result));
                                    minList.Add(data1.Max(i => i.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.RaiseInformationEvent(this, exception.ToString());
                }
            }

            if (minList.Count > 0)
            {
                minVal = minList.Min();
                maxVal = minList.Max();
            }
        }

        /// <summary>
        /// Matches the result before the newest one, which holds the previous running total.
        /// </summary>
        private bool AD(ResultData af)
        {
            return af.Index == (index - 2);
        }

        /// <summary>
        /// Matches the newest result, the one UpdatePerformCalculations rewrites.
        /// </summary>
        private bool AD2(ResultData af)
        {
            return af.Index == (index - 1);
        }
    }
}
