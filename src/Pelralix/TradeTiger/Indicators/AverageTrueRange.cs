/*
 * Computes an average true range over price bars. Each bar's true range is stored under
 * "TempValue" and passed to an inner simple moving average, and that average's latest value is
 * recorded under the study key. Every value is kept twice: in per-key lists and in per-key
 * dictionaries keyed by a 1-based bar index. ValidateParamter must run first because it builds the
 * inner average. Calculate() resets and replays every bar, AddData(GraphDataItem) and
 * Calculate(true) append one bar, and UpdateData rewrites the newest bar in place; most of these
 * end by storing a copy of the results in lastresultData.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Linq;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;


namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]

    public class AverageTrueRange : IStudy
    {
        /// <summary>
        /// Serves both as the public study key and as the dictionary key of the averaged series,
        /// alongside the fixed "TempValue" key for true ranges.
        /// </summary>
        private string key;
        private string displayname;

        /// <summary>
        /// Close of the most recently processed bar, read by the next CalculateBar call; the first
        /// bar never reads it because it uses high minus low only.
        /// </summary>
        private float lastClose;
        private Parameters param;

        /// <summary>
        /// The NonSerialized fields below are excluded from serialization, unlike the parameters
        /// and the inner average.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> dataList;

        private String input;
        private int avgperiod;

        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;

        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastresultData;

        /// <summary>
        /// Inner moving average over the true range values; it stays null until ValidateParamter
        /// runs, and until then every bar calculation throws inside its try block and is only
        /// logged.
        /// </summary>
        private IStudy MvgAvg;
        private Constants.AverageType studyType;

        /// <summary>
        /// Index given to the next closed bar; starts at 1, rises after each appended bar, and
        /// CalculateUnclosed uses index - 1 to reach the newest bar.
        /// </summary>
        int index = 1;

        /// <summary>
        /// Scratch list holding the three true range candidates for one bar; it is cleared right
        /// after taking their maximum.
        /// </summary>
        List<float> tempList = new List<float>();
        /// <summary>
        /// Holds the same values as resultData keyed by bar index, but as separate ResultData
        /// objects, so any in-place edit must touch both structures, as CalculateUnclosed does.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> mappedResultData;

        /// <summary>
        /// Creates both result keys in both dictionaries because the calculation methods index
        /// "TempValue" and key directly and would throw on a missing key.
        /// </summary>
        public AverageTrueRange()
        {
            Study = Constants.StudyType.AverageTrueRange;

            key = "ATR";
            displayname = "Average True Range";

            param = new Parameters();
            dataList = new List<GraphDataItem>();

            tempList = new List<float>();

            resultData = new Dictionary<string, List<ResultData>>();

            resultData.Add("TempValue", new List<ResultData>());
            resultData.Add(key, new List<ResultData>());

            mappedResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            mappedResultData.Add("TempValue", new Dictionary<int, ResultData>());
            mappedResultData.Add(key, new Dictionary<int, ResultData>());
        }

        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return key;
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return displayname;
            }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get
            {
                return param;
            }
            set
            {
                param = value;
            }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return dataList;
            }
        }

        /// <summary>
        /// Replaces the stored bars without computing anything, so Calculate() must follow; a null
        /// list leaves the current bars untouched.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                if (dataItem != null)
                {
                    lock (dataList)
                    {
                        dataList.Clear();
                        dataList.AddRange(dataItem);
                    }
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData." + ee.ToString());
            }
        }

        /// <summary>
        /// Returns StudyHelper.CloneResults of the results rather than the live dictionary, or an
        /// empty dictionary when resultData is null.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {

                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();

                if (resultData != null)
                    result = StudyHelper.CloneResults(resultData);

                return result;
            }
        }

        /// <summary>
        /// Unlike ResultData, this exposes the live index-keyed dictionary; assigning it replaces
        /// the object that later calculations and ClearResultData write into.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return mappedResultData;
            }
            set
            {
                mappedResultData = value;
            }
        }

        /// <summary>
        /// Copy taken at the end of Calculate, Calculate(bool) and UpdateData; it is empty until
        /// one of those has completed.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();

                if (lastresultData != null)
                    result = StudyHelper.CloneResults(lastresultData);

                return result;
            }
        }
        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Description("Type Of Moving Average")]
        [Category("Parameters")]
        [Browsable(false)]
        public Constants.AverageType AvgType
        {
            get
            {
                return studyType;
            }
            set
            {
                // Only StudyName reads studyType; ValidateParamter builds the inner average as
                // Simple whatever this holds.
                studyType = value;
                param.SetValue("Type", value);
            }
        }

        [DisplayName("Avg Period")]
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 1000")]
        public int AvgPeriod
        {
            get
            {
                return avgperiod;
            }
            set
            {
                // An out-of-range value keeps the previous period, e.g. setting 1 while the period
                // is 14 keeps 14 and writes 14 into the parameters; before any valid set the
                // period is 0.
                if (value < 2 || value > 1000)
                    value = avgperiod;
                avgperiod = value;
                param.SetValue("AvgPeriod", value);
            }
        }

        [Description("OHLC Input")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
        public String Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                param.SetValue("Input", value);
            }
        }
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                System.Text.StringBuilder name = new System.Text.StringBuilder();
                try
                {
                    // Produces text such as "Average True Range(S,<ProcessKey>,<input>)", using
                    // the first letter of the average type's name; on an exception the partially
                    // built text is returned.
                    name.Append(String.Concat(displayname, "(")).Append(studyType.ToString().Substring(0, 1)).Append(",").Append(ProcessKey).Append(",").Append(input).Append(")");
                }
                catch (Exception ee)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, ee.ToString());
                }
                return name.ToString();
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        public bool IsProcessKey(string key)
        {
            // Uses string.Equals, an ordinal, case-sensitive comparison.
            return ProcessKey.Equals(key);
        }
        /// <summary>
        /// Counts back from the newest entry: value 0 is the last entry and value 1 the one before
        /// it, e.g. with 5 entries value 1 reads position 3. An unknown key is logged and yields 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // When Count is value or less, 0 is returned.
                if (resultData[key].Count > value)
                    return Convert.ToSingle(resultData[key].ElementAt((resultData[key].Count) - (value + 1)).Result);
                else
                    return 0.0f;
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious." + ee.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 both for an empty series and for an unknown key, so a real 0 can't be told
        /// apart from "no value".
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (resultData[key].Count > 0)
                    return Convert.ToSingle(resultData[key][resultData[key].Count - 1].Result);
                else
                    return 0.0f;
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "LastValue." + ee.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Covers only the averaged series, not the true ranges; Enumerable.Min on an empty list
        /// throws InvalidOperationException, and nothing here catches it.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return resultData[key].Min(delegate (ResultData val) { return Convert.ToSingle(val.Result); });
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return resultData[key].Max(delegate (ResultData val) { return Convert.ToSingle(val.Result); });
            }
        }


        /// <summary>
        /// Appends and computes the bar at once under the data lock, extending the results without
        /// replaying earlier bars.
        /// </summary>
        [Browsable(false)]
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (dataList)
                {
                    dataList.Add(data);
                    CalculateBar(data);
                    index++;
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ee.ToString());
            }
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
        /// Returns 0 for any input.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0.0f;
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Reads Input and AvgPeriod straight from the parameters, which bypasses the 2 to 1000
        /// check in AvgPeriod. Each call builds a new inner average with no history, fed from the
        /// "TR" input. Returns false when reading or converting a parameter throws, e.g. a missing
        /// entry or a non-numeric period.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = (string)param.GetValue("Input");
                avgperiod = Convert.ToInt32(param.GetValue("AvgPeriod"));

                MvgAvg = new MovingAverage();
                MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), avgperiod));
                MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), Constants.AverageType.Simple));
                MvgAvg.Parameter.Add("Input", new Param(typeof(object), "TR"));

                MvgAvg.ValidateParamter();

                return true;
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParamter." + ee.ToString());
                return false;
            }
        }

        /// <summary>
        /// Full recalculation: the results and index are reset, then every bar is replayed in
        /// order, so indices run 1 to Count; HasResultData turns true only if there was at least
        /// one bar.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (dataList)
                {
                    this.ClearResultData();

                    if (dataList.Count > 0)
                    {
                        dataList.ForEach(item =>
                        {
                            CalculateBar(item);
                            index++;
                        });
                        HasResultData = true;
                    }

                }

                // ClearResultData has replaced resultData, so this locks the new dictionary while
                // taking the snapshot.
                lock (resultData)
                {
                    lastresultData = ResultData;
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ee.ToString());
                HasResultData = false;
            }
        }

        /// <summary>
        /// Appends one closed bar. Its true range is the largest of high - low, |high - previous
        /// close| and |low - previous close|. For example, with previous close 10, high 12 and low
        /// 11 the candidates are 1, 2 and 1, giving 2.
        /// </summary>
        private void CalculateBar(GraphDataItem data)
        {
            float highlow = 0;
            float highclos = 0;
            float lowclos = 0;
            float val = 0;
            float atrval = 0;
            try
            {
                // An empty true range series marks the first bar, which has no previous close, so
                // only high - low counts.
                if (resultData["TempValue"].Count == 0)
                    val = data.HPrice - data.LPrice;
                else
                {
                    highlow = data.HPrice - data.LPrice;
                    tempList.Add(highlow);
                    highclos = data.HPrice - lastClose;
                    tempList.Add((float)Math.Abs(highclos));
                    lowclos = data.LPrice - lastClose;
                    tempList.Add((float)Math.Abs(lowclos));
                    val = tempList.Max();
                    tempList.Clear();
                }

                lock (resultData["TempValue"])
                {
                    resultData["TempValue"].Add(new ResultData(index, data.Date.ToString(), val, false, 0.0f));
                }
                lock (mappedResultData["TempValue"])
                {
                    mappedResultData["TempValue"].Add(index, new ResultData(index, data.Date.ToString(), val, false, 0.0f));
                }

                // Overwrites the caller's bar Result with the true range before the bar is handed
                // to the inner average.
                data.Result = val;

                MvgAvg.AddData(data);

                // The averaged value is recorded only once the inner average has produced any
                // result, so the key series can be shorter than the true range series, though the
                // indices still match the bars.
                if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                {
                    atrval = Convert.ToSingle(MvgAvg.ResultData[MvgAvg.StudyKey].Last().Result);

                    lock (resultData[key])
                    {
                        resultData[key].Add(new ResultData(index, data.Date.ToString(), atrval, false, 0.0f));
                    }

                    lock (mappedResultData[key])
                    {
                        mappedResultData[key].Add(index, new ResultData(index, data.Date.ToString(), atrval, false, 0.0f));
                    }
                }

                // Updated last, so the following bar measures its gaps against this bar's close.
                lastClose = data.CPrice;
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData." + ee.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest bar in place instead of appending: it overwrites the entries at
        /// index - 1 in both result structures and calls the inner average's UpdateData.
        /// </summary>
        private void CalculateUnclosed(GraphDataItem data)
        {
            float highlow = 0;
            float highclos = 0;
            float lowclos = 0;
            float val = 0;
            float atrval = 0;
            try
            {
                if (resultData["TempValue"].Count == 0)
                    val = data.HPrice - data.LPrice;
                else
                {
                    // lastClose already holds the close of the bar being replaced, so the previous
                    // close is taken from the second-to-last bar; UpdateData has already put the
                    // new bar at the end. With a single bar and existing results, the -1 position
                    // throws and is only logged.
                    lastClose = dataList[(dataList.Count) - 2].CPrice;
                    highlow = data.HPrice - data.LPrice;
                    tempList.Add(highlow);
                    highclos = data.HPrice - lastClose;
                    tempList.Add((float)Math.Abs(highclos));
                    lowclos = data.LPrice - lastClose;
                    tempList.Add((float)Math.Abs(lowclos));
                    val = tempList.Max();
                    tempList.Clear();
                }

                ResultData resTR;
                lock (resultData["TempValue"])
                {
                    resTR = resultData["TempValue"].FirstOrDefault(x => x.Index == index - 1);
                    if (resTR != null)
                    {
                        resTR.Time = data.Date.ToString();
                        resTR.Result = val;
                    }

                    // The dictionary indexer throws KeyNotFoundException when no entry has index -
                    // 1; the catch below logs it and the remaining updates are skipped.
                    resTR = mappedResultData["TempValue"][index - 1];
                    if (resTR != null)
                    {
                        resTR.Time = data.Date.ToString();
                        resTR.Result = val;
                    }
                }

                data.Result = val;

                MvgAvg.UpdateData(data);

                if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                {
                    atrval = Convert.ToSingle(MvgAvg.ResultData[MvgAvg.StudyKey].Last().Result);
                    lock (resultData[key])
                    {
                        ResultData resATR = resultData[key].FirstOrDefault(x => x.Index == index - 1);
                        if (resATR != null)
                        {
                            resATR.Time = data.Date.ToString();
                            resATR.Result = atrval;
                        }

                        resATR = mappedResultData[key][index - 1];
                        if (resATR != null)
                        {
                            resATR.Time = data.Date.ToString();
                            resATR.Result = atrval;
                        }
                    }

                }
                lastClose = data.CPrice;
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ee.ToString());
            }
        }

        /// <summary>
        /// With true, processes only the final bar in dataList as a new bar with the next index; an
        /// empty list makes Last throw, which is logged. With false, it runs the full
        /// recalculation.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (dataList)
                    {
                        GraphDataItem data = dataList.Last();
                        CalculateBar(data);
                        index++;
                    }
                }
                else
                {
                    Calculate();
                }

                lock (resultData)
                {
                    lastresultData = ResultData;
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate." + ee.ToString());
            }
        }
        public void Plot()
        {
        }
        /// <summary>
        /// Empties the old result lists, resets the inner average, and then installs fresh lists
        /// and index dictionaries. Numbering restarts at 1, and mappedResultData must be non-null
        /// here because its keys are assigned directly.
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

                    if (MvgAvg != null)
                        MvgAvg.ClearResultData();

                    tempList = new List<float>();
                }

                resultData = new Dictionary<string, List<ResultData>>();
                resultData.Add("TempValue", new List<ResultData>());
                resultData.Add(key, new List<ResultData>());

                mappedResultData[key] = new Dictionary<int, ResultData>();
                mappedResultData["TempValue"] = new Dictionary<int, ResultData>();

                index = 1;
                HasResultData = false;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData" + e.ToString());
            }
        }


        [Browsable(false)]

        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both outputs when there are no results or nothing falls in the
            // range.
            minVal = -9999;
            maxVal = -9999;

            List<float> val = new List<float>();

            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
                return;

            // Works on a copy made under the lock, so later bar updates can't change the lists
            // while they are filtered.
            lock (resultData)
            {
                tempResultData = StudyHelper.CloneResults(resultData);
            }

            foreach (KeyValuePair<string, List<ResultData>> result in tempResultData)
            {
                try
                {
                    if (result.Value.Count > 0)
                    {
                        lock (result.Value)
                        {
                            // The range runs through endIndex + 1 and spans both the true range
                            // and the averaged series, e.g. start 3 and end 5 take indices 3 to 6
                            // from each series.
                            List<ResultData> tmpresult = (result.Value.ToList()).Where(x => x.Index >= startIndex && x.Index <= endIndex + 1).ToList<ResultData>();

                            if (tmpresult != null)
                            {
                                if (tmpresult.Count() > 0)
                                {
                                    val.Add(tmpresult.Min(item => Convert.ToSingle(item.Result)));
                                    val.Add(tmpresult.Max(item => Convert.ToSingle(item.Result)));
                                }
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "GetMinMaxValue." + ee.ToString());
                }
            }
            if (val.Count > 0)
            {
                minVal = val.Min();
                maxVal = val.Max();
            }
        }

        /// <summary>
        /// Replaces the newest bar with the incoming one and recomputes it without advancing the
        /// index; with no stored bars only the snapshot is refreshed.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (dataList)
                {
                    if (dataList.Count > 0)
                    {
                        dataList.RemoveAt(dataList.Count - 1);
                        dataList.Add(graphDataItem);
                        CalculateUnclosed(graphDataItem);
                        HasResultData = true;
                    }
                }

                lock (resultData)
                {
                    lastresultData = ResultData;
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ee.ToString());
                HasResultData = false;
            }
        }
    }
}
