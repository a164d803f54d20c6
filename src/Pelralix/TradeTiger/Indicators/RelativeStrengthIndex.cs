/*
 * Computes a Relative Strength Index (RSI) over a series of chart bars, plus a moving average of
 * that RSI, and stores both as result lists keyed by series name. Settings pass through the
 * property setters into the shared Parameters bag, and ValidateParamter reads them back into
 * fields and creates the inner moving-average study, which bar calculation feeds. Bars arrive in
 * two ways. A whole range can come through AddData(list) followed by Calculate(), which replays
 * every bar; single bars come through AddData(item), which appends and calculates at once, and
 * UpdateData recomputes the last bar in place. Rolling state (lastPrice, tempUps, tempDowns, the
 * averages and index) persists across calls until ClearResultData resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class RelativeStrengthIndex : IStudy
    {
        /// <summary>
        /// Serves both as the study key and as the name of the RSI series in the result
        /// dictionaries.
        /// </summary>
        private string key;
        private string displayname;
        private Parameters param;
        /// <summary>
        /// Inner moving-average study created in ValidateParamter; it receives each bar that has an
        /// RSI and produces the "MovingAverage" series.
        /// </summary>
        private IStudy MvgAvg;

        /// <summary>
        /// Result series by name: key holds RSI values and "MovingAverage" holds the average of
        /// those values, each appended in bar order.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicResultList;

        /// <summary>
        /// The same results keyed by bar index, so UpdateCalculate and callers can reach an entry
        /// by position without scanning.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicIndexResultData;

        /// <summary>
        /// Copy of dicResultList taken after a full pass or update; the dictionary is new but the
        /// lists inside it are the same list objects.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicLastResultData;

        /// <summary>
        /// Rolling windows of at most periodRSI price changes: gains here, losses as positive
        /// numbers in tempDowns, with one of the pair zero for each change.
        /// </summary>
        private List<float> tempUps;
        private List<float> tempDowns;
        private Constants.AverageType studyType;
        private uint periodRSI;
        private uint avgPeriod;
        private string input;
        /// <summary>
        /// Input value of the previous bar; zero means no bar has been seen yet, so the next bar
        /// only seeds it.
        /// </summary>
        private float lastPrice;
        private float rsi;
        private float overBought;
        private float overSold;
        private bool ischecked;
        /// <summary>
        /// Current smoothed gain and loss averages; the *Last fields keep the values from before
        /// the latest bar so UpdateCalculate can redo that bar's step.
        /// </summary>
        private float upAvg;
        private float upAvgLast;
        private float downAvg;
        private float downAvgLast;
        /// <summary>
        /// 1-based position of the bar being calculated; it starts at 1 and is advanced after each
        /// bar, so result indices match bar positions.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// True until the first full window, which uses a simple mean; after that each bar uses the
        /// smoothed update.
        /// </summary>
        private bool isAvg = true;
        [NonSerialized]
        private List<GraphDataItem> currentTimeRangeData;

        public RelativeStrengthIndex()
        {
            // Both series are created up front so calculation can lock and add to them without
            // checking for missing keys.
            Study = Constants.StudyType.RelativeStrengthIndex;
            key = "RelativeStrengthIndex";
            displayname = "Relative StrengthIndex";
            param = new Parameters();
            currentTimeRangeData = new List<GraphDataItem>();
            dicResultList = new Dictionary<string, List<ResultData>>();
            dicResultList.Add(key, new List<ResultData>());
            dicResultList.Add("MovingAverage", new List<ResultData>());
            dicIndexResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicIndexResultData[key] = new Dictionary<int, ResultData>();
            dicIndexResultData["MovingAverage"] = new Dictionary<int, ResultData>();
        }

        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicIndexResultData; }
            set { dicIndexResultData = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string StudyKey
        {
            get { return key; }
        }

        [System.ComponentModel.Browsable(false)]
        public string DisplayName
        {
            get { return displayname; }
        }

        [System.ComponentModel.Browsable(false)]
        public Parameters Parameter
        {
            get { return param; }
            set { param = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return currentTimeRangeData; }
        }

        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                // Replaces the whole range and wipes all results under the bar lock; nothing is
                // computed until Calculate() runs.
                lock (currentTimeRangeData)
                {
                    currentTimeRangeData.Clear();
                    currentTimeRangeData.AddRange(dataItems);

                    this.ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.AddData: " + ex.ToString());
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // A new dictionary is returned on each call, so callers cannot add or remove
                // series, but the lists it holds are the live lists this class appends to.
                var data = new Dictionary<string, List<ResultData>>();
                if (dicResultList != null) data = new Dictionary<string, List<ResultData>>(dicResultList);
                return data;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                var data = new Dictionary<string, List<ResultData>>();
                if (dicLastResultData != null) data = new Dictionary<string, List<ResultData>>(dicLastResultData);
                return data;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string ErrorLog { get; set; }

        [System.ComponentModel.Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.DisplayName("Study Type")]
        public Constants.AverageType StudyType
        {
            get { return studyType; }
            set
            {
                studyType = value;
                param.SetValue("StudyType", value);
            }
        }

        [System.ComponentModel.Description("Value should be Min 2 to Max 1000")]
        [System.ComponentModel.DisplayName("Avg Period")]
        [System.ComponentModel.Category("Parameters")]
        public uint AvgPeriod
        {
            get { return avgPeriod; }
            set
            {
                if (value < 2 || value > 1000)
                    value = avgPeriod;
                avgPeriod = value;
                param.SetValue("AvgPeriod", value);
            }
        }

        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.DisplayName("RSI Period")]
        [System.ComponentModel.Description("Value should be Min 2 to Max 1000")]
        public uint RSIPeriod
        {
            get { return periodRSI; }
            set
            {
                if (value < 2 || value > 1000)
                    value = periodRSI;
                periodRSI = value;
                param.SetValue("RSIPeriod", value);
            }
        }

        [System.ComponentModel.TypeConverter(typeof(PredefineMinuteConverter))]
        [System.ComponentModel.Category("Parameters")]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                param.SetValue("InputParam", value);
            }
        }

        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.DisplayName("Over Bought")]
        [System.ComponentModel.Description("Value should be Min 0 to Max 100")]
        public float OverBought
        {
            get { return overBought; }
            set
            {
                if (value < 0 || value > 100)
                    value = overBought;
                overBought = value;
                param.SetValue("OverBought", value);
            }
        }

        [System.ComponentModel.Description("Value should be Min 0 to Max 100")]
        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.DisplayName("Over Sold")]
        public float OverSold
        {
            get { return overSold; }
            set
            {
                if (value < 0 || value > 100)
                    value = overSold;
                overSold = value;
                param.SetValue("OverSold", value);
            }
        }

        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.DisplayName("IsChecked")]
        public bool IsChecked
        {
            get { return ischecked; }
            set
            {
                ischecked = value;
                param.SetValue("IsChecked", value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool HasResultData { get; private set; }


        [System.ComponentModel.Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }

        public bool IsProcessKey(string key)
        {
            // Throws if ProcessKey has never been set, because Equals is called on it.
            return ProcessKey.Equals(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                // value counts back from the newest entry: 0 gives the last, and with 20 entries
                // value 3 gives element 16. A missing key throws and is caught, returning 0 like a
                // too-short list.
                if (ResultData[key].Count > value)
                {
                    var result = ResultData[key].ElementAt(ResultData[key].Count - (value + 1));
                    return result.Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.NthPrevious: " + ex.ToString());
                return 0;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StudyName
        {
            get
            {
                var strStudyName = new StringBuilder();
                try
                {
                    // Only the first character of the average type's name is used, followed by
                    // both periods and the input name.
                    strStudyName.Append(" RelativeStrengthIndex" +
                                               studyType.ToString().Substring(0, 1) +
                                               "," + RSIPeriod + "," +
                                               AvgPeriod + "," + input + ")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.StudyName: " + ex.ToString());
                }
                return strStudyName.ToString();
            }
        }

        public float LastValue(string key)
        {
            try
            {
                // A key with no series throws KeyNotFoundException; it is caught, logged and 0 is
                // returned, the same as for an empty series.
                if (dicResultList[key].Count > 0)
                {
                    return dicResultList[key][dicResultList[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.LastValue: " + ex.ToString());
                return 0;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min and Max throw InvalidOperationException on an empty series, and these
            // getters do not catch it.
            get { return dicResultList[key].Min(t => t.Result); }
        }

        [System.ComponentModel.Browsable(false)]
        public float MaxValue
        {
            get { return dicResultList[key].Max(t => t.Result); }
        }

        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                // The bar is appended under the lock but calculated outside it. index is advanced
                // only afterwards, so Calculate records this bar under the current position.
                lock (currentTimeRangeData)
                {
                    currentTimeRangeData.Add(graphDataItem);
                }
                Calculate(graphDataItem);
                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.AddData: " + ex.ToString());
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
                // Each value goes through ToString and Convert, so numeric parameters stored as
                // another numeric type still parse. A missing entry yields null, throws on
                // ToString, and makes the method return false.
                input = (string)param.GetValue("InputParam");
                periodRSI = Convert.ToUInt32(param.GetValue("RSIPeriod").ToString());
                avgPeriod = Convert.ToUInt32(param.GetValue("AvgPeriod").ToString());
                studyType = (Constants.AverageType)param.GetValue("StudyType");
                overBought = Convert.ToSingle(param.GetValue("OverBought").ToString());
                overSold = Convert.ToSingle(param.GetValue("OverSold").ToString());
                // An absent IsChecked setting defaults to true instead of failing validation.
                if (param.GetValue("IsChecked") == null)
                {
                    ischecked = true;
                }
                else
                {
                    ischecked = Convert.ToBoolean(param.GetValue("IsChecked").ToString());
                }

                // A fresh moving average is built on every validation with the average period and
                // type, and this study's key as its input name.
                MvgAvg = new MovingAverage();
                MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), avgPeriod));
                MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), studyType));
                MvgAvg.Parameter.Add("Input", new Param(typeof(object), "RelativeStrengthIndex"));
                MvgAvg.ValidateParamter();
                // Empties both windows and restores the first-average flag, so the next full
                // window starts with a simple mean.
                tempUps = new List<float>();
                tempDowns = new List<float>();
                isAvg = true;
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.ValidateParamter: " + ex.Message + "|" + ex.StackTrace);
                return false;
            }
        }

        public void Calculate()
        {
            try
            {
                lock (currentTimeRangeData)
                {
                    // A full recompute: clears everything, then replays each bar through
                    // CalculateNext, which advances index so entries are numbered 1..n by bar
                    // position.
                    ClearResultData();
                    if (currentTimeRangeData.Count > 0)
                    {
                        currentTimeRangeData.ForEach(CalculateNext);
                        HasResultData = true;
                    }
                }
                // The snapshot is taken outside the bar lock, under a lock on the result
                // dictionary.
                if (HasResultData)
                {
                    lock (dicResultList)
                        dicLastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.Calculate: " + ex.ToString());
                HasResultData = false;
            }
        }

        private void Calculate(GraphDataItem af)
        {
            try
            {
                // A null bar records nothing, but callers still advance index past it.
                if (af == null) return;
                float currentCal = af.GetValueByName(input);
                // The first bar only seeds lastPrice, so it produces no price change.
                if (lastPrice == 0)
                {
                    lastPrice = currentCal;
                }
                else
                {
                    // The change is split into gain and loss: 101.5 after 100 adds gain 1.5 and
                    // loss 0, while 99 after 100 adds gain 0 and loss 1.
                    float price = currentCal - lastPrice;
                    if (price >= 0)
                    {
                        tempUps.Add(price);
                        tempDowns.Add(0);
                    }
                    else
                    {
                        tempUps.Add(0);
                        tempDowns.Add(price * -1);
                    }
                    lastPrice = currentCal;
                }
                // Dropping the oldest entry keeps each window at exactly periodRSI changes once it
                // is full.
                if (tempDowns.Count > periodRSI) tempDowns.RemoveAt(0);
                if (tempUps.Count > periodRSI) tempUps.RemoveAt(0);

                // Saved before this bar changes the averages, so UpdateCalculate can redo this
                // bar's step from the earlier state.
                upAvgLast = upAvg;
                downAvgLast = downAvg;

                // Since the first bar only seeds lastPrice, with periodRSI 14 the windows first
                // fill on the 15th bar, so the first RSI is stored at index 15.
                if (tempUps.Count == periodRSI)
                {
                    if (tempDowns.Count == periodRSI)
                    {
                        if (isAvg)
                        {
                            isAvg = false;
                            upAvg = tempUps.Average();
                            downAvg = tempDowns.Average();
                        }
                        else
                        {
                            // Smoothed update that keeps the weight of the past average: with
                            // periodRSI 14, upAvg 1.0 and a new gain of 2.4, upAvg becomes (13 +
                            // 2.4) / 14 = 1.1.
                            upAvg = ((upAvg * (periodRSI - 1)) + tempUps.Last()) / periodRSI;
                            downAvg = ((downAvg * (periodRSI - 1)) + tempDowns.Last()) / periodRSI;
                        }

                        // When the down average is 0, rs is taken as infinite, which makes RSI 100
                        // rather than dividing by zero. For example, upAvg 2 and downAvg 1 give rs 2 and
                        // RSI 100 - 100/3 ≈ 66.67.
                        var rs = (downAvg == 0) ? float.PositiveInfinity : (upAvg) / (downAvg);
                        rsi = 100 - (100 / (1 + rs));
                        // The RSI is stored on the bar itself before that bar is handed to the
                        // moving average.
                        af.Result = rsi;
                        // The same value goes into the ordered list and the index dictionary.
                        // Dictionary.Add throws on an index already present, and the catch below
                        // then skips the moving-average entry for that bar.
                        lock (dicResultList[key])
                            dicResultList[key].Add(new ResultData(index, af.Date.ToString() + "|" + af.Time, rsi));
                        lock (dicIndexResultData[key])
                            dicIndexResultData[key].Add(index, new ResultData(index, af.Date.ToString() + "|" + af.Time, rsi));

                        // Only bars that have an RSI reach the inner average. Its value is
                        // recorded, under the same index, only after it has produced at least one
                        // result.
                        MvgAvg.AddData(af);
                        if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                        {
                            lock (dicResultList["MovingAverage"])
                                dicResultList["MovingAverage"].Add(new ResultData(index, af.Date.ToString() + "|" + af.Time, MvgAvg.LastValue(MvgAvg.StudyKey)));
                            lock (dicIndexResultData["MovingAverage"])
                                dicIndexResultData["MovingAverage"].Add(index, new ResultData(index, af.Date.ToString() + "|" + af.Time, MvgAvg.LastValue(MvgAvg.StudyKey)));
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.Calculate: " + ex.ToString());
            }
        }

        private void UpdateCalculate(GraphDataItem af)
        {
            try
            {
                // Recomputes the last bar after UpdateData has replaced it, by changing the last
                // window entries instead of appending new ones.
                float currentCal = af.GetValueByName(input);
                if (currentTimeRangeData != null)
                {
                    if (currentTimeRangeData.Count >= 2)
                    {
                        // The previous bar is read from the list because lastPrice still holds the
                        // replaced bar's old value, not the value before it.
                        float lastcal = currentTimeRangeData[currentTimeRangeData.Count - 2].GetValueByName(input);
                        // A zero previous value leaves the windows unchanged, matching the seeding
                        // rule in Calculate.
                        if (lastcal == 0)
                        {
                            lastcal = currentCal;
                        }
                        else
                        {
                            float price = currentCal - lastcal;
                            if (price >= 0)
                            {
                                // Overwriting the last slot keeps the window length unchanged, so
                                // repeated updates of one bar do not push older changes out.
                                tempUps[tempUps.Count - 1] = price;
                                tempDowns[tempDowns.Count - 1] = 0;
                            }
                            else
                            {
                                tempUps[tempUps.Count - 1] = 0;
                                tempDowns[tempDowns.Count - 1] = price * -1;
                            }
                            lastPrice = currentCal;
                        }
                        if (tempUps.Count == periodRSI && tempDowns.Count == periodRSI)
                        {
                            if (isAvg)
                            {
                                isAvg = false;
                                upAvg = tempUps.Average();
                                downAvg = tempDowns.Average();
                            }
                            else
                            {
                                // Starts from the averages saved before this bar, so repeated
                                // updates do not compound. With upAvgLast 1.0 and periodRSI 14, a
                                // gain revised to 1.0 gives (13 + 1) / 14 = 1.0 however many times
                                // the bar updates.
                                upAvg = ((upAvgLast * (periodRSI - 1)) + tempUps.Last()) / periodRSI;
                                downAvg = ((downAvgLast * (periodRSI - 1)) + tempDowns.Last()) / periodRSI;
                            }

                            var rs = (downAvg == 0) ? float.PositiveInfinity : (upAvg) / (downAvg);
                            rsi = 100 - (100 / (1 + rs));
                            af.Result = rsi;

                            ResultData data;
                            // index was already advanced past the current bar, so the bar's entry
                            // sits at index - 1.
                            lock (dicResultList[key])
                                data = dicResultList[key].FirstOrDefault(t => t.Index == index - 1);
                            if (data != null)
                            {
                                data.Key = af.Date.ToString() + "|" + af.Time;
                                data.Result = rsi;
                            }

                            // The indexer throws KeyNotFoundException when no RSI was stored at
                            // that index; the catch below logs it.
                            var data1 = dicIndexResultData[key][index - 1];
                            if (data1 != null)
                            {
                                data1.Key = af.Date.ToString() + "|" + af.Time;
                                data1.Result = rsi;
                            }

                            // The inner average revises its own last value from the updated bar,
                            // and that value then replaces the stored moving-average entry.
                            MvgAvg.UpdateData(af);
                            if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                            {
                                ResultData data2;
                                lock (dicResultList["MovingAverage"])
                                    data2 = dicResultList["MovingAverage"].FirstOrDefault(t => t.Index == index - 1);
                                if (data2 != null)
                                {
                                    data2.Key = af.Date.ToString() + "|" + af.Time;
                                    data2.Result = MvgAvg.LastValue(MvgAvg.StudyKey);
                                }

                                var data3 = dicIndexResultData["MovingAverage"][index - 1];
                                if (data3 != null)
                                {
                                    data3.Key = af.Date.ToString() + "|" + af.Time;
                                    data3.Result = MvgAvg.LastValue(MvgAvg.StudyKey);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.UpdateCalculate: " + ex.ToString());
            }
        }

        public void Plot()
        {
        }

        public void Calculate(bool lastData)
        {
            try
            {
                // true calculates only the newest bar already in the list and advances index;
                // false recomputes the whole range.
                if (lastData)
                {
                    if (currentTimeRangeData.Count > 0)
                    {
                        GraphDataItem latestData;
                        lock (currentTimeRangeData)
                        {
                            latestData = currentTimeRangeData.Last();
                        }
                        Calculate(latestData);
                        Interlocked.Increment(ref index);
                    }
                }
                else
                    Calculate();
                // The snapshot is refreshed in both cases, even when no result was added.
                lock (dicResultList)
                    dicLastResultData = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.Calculate: " + ex.ToString());
            }
        }

        public void ClearResultData()
        {
            try
            {
                if (dicResultList != null)
                {
                    // Existing lists are emptied before new ones replace them, so any earlier
                    // ResultData or LastResultData copy that shares them is emptied too.
                    foreach (var item in dicResultList.Values)
                        item.Clear();
                    foreach (var item in dicIndexResultData.Values)
                        item.Clear();
                    // Restarting at 1 makes the next replay number bars from the first position
                    // again.
                    index = 1;
                    dicResultList[key] = new List<ResultData>();
                    dicResultList["MovingAverage"] = new List<ResultData>();
                    if (MvgAvg != null) MvgAvg.AddData((List<GraphDataItem>)null);
                    tempUps = new List<float>();
                    tempDowns = new List<float>();
                    // A zero lastPrice makes the next bar seed the price instead of producing a
                    // change.
                    lastPrice = 0;
                    rsi = 0;
                    upAvg = 0;
                    downAvg = 0;
                    isAvg = true;
                    // Periods still at the field default of 0, because settings were never
                    // applied, become 1 so window counts can be met.
                    periodRSI = (periodRSI == 0) ? 1 : periodRSI;
                    avgPeriod = (avgPeriod == 0) ? 1 : avgPeriod;
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.ClearResultData: " + ex.ToString());
            }
        }

        [System.ComponentModel.Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs stay at -9999 when there are no results or none fall in the range.
            minVal = (-9999);
            maxVal = (-9999);
            List<float> minMaxValue = new List<float>();
            var results = new Dictionary<string, List<ResultData>>();
            if (HasResultData)
            {
                // The dictionary is copied under its lock, and each list is then locked while it
                // is filtered.
                lock (dicResultList)
                    results = new Dictionary<string, List<ResultData>>(dicResultList);
            }
            foreach (var duration in results)
            {
                try
                {
                    if (duration.Value.Count > 0)
                    {
                        lock (duration.Value)
                        {
                            // The upper bound is endIndex + 1, so start 10 and end 20 include
                            // indices 10 through 21.
                            var resultData = duration.Value.ToList().Where(t => t.Index >= startIndex && t.Index <= endIndex + 1).ToList();
                            if (resultData != null)
                            {
                                if (resultData.Count() > 0)
                                {
                                    // Both the RSI and the moving-average series add their
                                    // extremes, so the final range covers both lines.
                                    minMaxValue.Add(resultData.Min(t => t.Result));
                                    minMaxValue.Add(resultData.Max(t => t.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.GetMinMaxValue: " + ex.ToString());
                }
            }

            if (minMaxValue.Count > 0)
            {
                minVal = minMaxValue.Min();
                maxVal = minMaxValue.Max();
            }
        }

        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (currentTimeRangeData)
                {
                    if (currentTimeRangeData.Count > 0)
                    {
                        // The last bar is replaced, not appended, so index stays the same; when
                        // the list is empty nothing is recalculated.
                        currentTimeRangeData[currentTimeRangeData.Count - 1] = graphDataItem;
                        UpdateCalculate(graphDataItem);
                        HasResultData = true;
                    }
                }
                if (HasResultData)
                {
                    lock (dicResultList)
                        dicLastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandler(this, "RelativeStrengthIndex.UpdateData: " + ex.ToString());
                HasResultData = false;
            }
        }

        private void CalculateNext(GraphDataItem af)
        {
            // Adapter used by List.ForEach in the full recompute: calculates one bar and then
            // advances index, as AddData(item) does.
            Calculate(af);
            Interlocked.Increment(ref index);
        }

    }
}
