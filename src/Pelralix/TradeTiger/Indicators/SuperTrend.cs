/*
 * Computes a SuperTrend line, a trailing band placed a multiple of the average true range away
 * from each bar's midpoint, from chart bars. Each bar's true range is fed to an internal simple
 * moving average, whose latest value sets the band distance. The band only ratchets toward price
 * until a close crosses it, which flips the trend and restarts the band on the other side. Bars
 * arrive three ways: a bulk load followed by Calculate, incremental AddData calls, or UpdateData
 * to revise the newest bar. ValidateParamter must run first, because it builds the moving average
 * that every calculation uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;

using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Implements IStudy. Fields marked NonSerialized are skipped by binary serialization, so they
    /// are null after deserialization until the constructor or ClearResultData recreates them.
    /// </summary>
    [Serializable]
    public class SuperTrend : IStudy
    {
        /// <summary>
        /// Direction of the current band: 1 while trailing below price, -1 while trailing above
        /// price.
        /// </summary>
        private int Trend;
        /// <summary>
        /// Trend, low and high are copied into these *Last fields before each new bar is processed,
        /// so RecalculateST can redo the newest bar from the previous bar's state instead of from
        /// its own earlier result.
        /// </summary>
        private int TrendLast;
        private float high;
        private float highLast;
        private float low;
        private float lowLast;
        /// <summary>
        /// Most recent SuperTrend output, which is either the low band or the high band depending
        /// on Trend.
        /// </summary>
        private float ST;
        private float multiplier;
        /// <summary>
        /// Scratch list for the three true-range candidates; it is cleared after each use.
        /// </summary>
        private List<float> tempList = new List<float>();
        private string key;
        private string displayname;
        private Parameters param;
        [NonSerialized]
        List<GraphDataItem> _Data;
        string input;
        int atrperiod;
        /// <summary>
        /// Bar number stamped on each result; it starts at 1 and callers increment it after every
        /// CalculateST call.
        /// </summary>
        private int index = 1;
        [NonSerialized]
        Dictionary<string, List<ResultData>> _dicResultData;
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> _dicResultDataWithIndex;
        [NonSerialized]
        Dictionary<string, List<ResultData>> _dicLastResultData;
        IStudy MvgAvg;
        Constants.AverageType studyType;
        /// <summary>
        /// Close price of every processed bar, including bars that produced no output yet, used as
        /// the previous close in the true range.
        /// </summary>
        List<ResultData> lstprevVal;
        /// <summary>
        /// Sets up empty result containers under the "ST" key so that lookups by key work before
        /// any data arrives.
        /// </summary>
        public SuperTrend()
        {
            this.Study = Constants.StudyType.SuperTrend;
            key = "ST";
            displayname = "Super Trend";
            param = new Parameters();
            _Data = new List<GraphDataItem>();
            tempList = new List<float>();
            _dicResultData = new Dictionary<string, List<ResultData>>();
            lstprevVal = new List<ResultData>();
            _dicResultData[key] = new List<ResultData>();
            _dicResultDataWithIndex = new Dictionary<string, Dictionary<int, ResultData>>();
            _dicResultDataWithIndex[key] = new Dictionary<int, ResultData>();
        }
        /// <summary>
        /// Exposes the bar-number-keyed results, not the list form returned by ResultData.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return _dicResultDataWithIndex;
            }
            set
            {
                _dicResultDataWithIndex = value;
            }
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
                return _Data;
            }
        }
        /// <summary>
        /// Replaces the stored bars without computing anything; Calculate must be called afterwards
        /// to produce results.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (_Data)
                {
                    _Data.Clear();
                    _Data.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] AddData() >> " + ex.ToString());
            }
        }
        /// <summary>
        /// Returns a new dictionary, but its lists are the same instances the study keeps appending
        /// to.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> output = new Dictionary<string, List<ResultData>>();

                if (_dicResultData != null)
                {
                    output = new Dictionary<string, List<ResultData>>(_dicResultData);
                }
                return output;
            }
        }
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> output = new Dictionary<string, List<ResultData>>();

                if (_dicLastResultData != null)
                {
                    output = new Dictionary<string, List<ResultData>>(_dicLastResultData);
                }
                return output;
            }
        }
        [Browsable(false)]
        public Constants.StudyType Study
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
        [Description("Type Of Moving Average"), Category("Parameters"), Browsable(false)]
        public Constants.AverageType AvgType
        {
            get
            {
                return studyType;
            }
            set
            {
                studyType = value;
                this.param.SetValue("AvgType", value);
            }
        }

        /// <summary>
        /// Values outside 2..1000 are replaced by the current value, which is still written back to
        /// the parameter set.
        /// </summary>
        [Description("Value should be Min 2 to Max 1000"), DisplayName("ATR Period"), Category("Parameters")]
        public int ATRPeriod
        {
            get
            {
                return atrperiod;
            }
            set
            {
                if (value < 2 || value > 1000)
                    value = atrperiod;
                atrperiod = value;
                this.param.SetValue("ATRPeriod", value);
            }
        }
        /// <summary>
        /// Uses the same 2..1000 rule as ATRPeriod, keeping the old value when the new one is out
        /// of range.
        /// </summary>
        [Description("Value should be Min 2 to Max 1000"), DisplayName("Multiplier"), Category("Parameters")]
        public float Multiplier
        {
            get
            {
                return multiplier;
            }
            set
            {
                if (value < 2 || value > 1000)
                    value = multiplier;
                multiplier = value;
                this.param.SetValue("Multiplier", value);
            }
        }
        [TypeConverter(typeof(PredefineMinuteConverter)), Category("Parameters"), Description("OHLC Input")]
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                this.param.SetValue("Input", value);
            }
        }
        /// <summary>
        /// Builds a label such as "Super Trend(10,3.00)" for an ATR period of 10 and a multiplier
        /// of 3.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    sb.Append(displayname + "(");
                    sb.Append(this.ATRPeriod);
                    sb.Append(",");
                    float fmultiplier = this.Multiplier;
                     sb.Append(fmultiplier.ToString("#,#0.00"));
                    sb.Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] StudyName() >> " + ex.ToString());
                }
                return sb.ToString();
            }
        }
        [Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        /// <summary>
        /// Counts back from the newest result: value 0 is the last one. With 5 results and value 1,
        /// element 3 is returned. It returns 0 when there are too few results or the key is
        /// unknown.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (_dicResultData[key].Count > value)
                {
                    return _dicResultData[key].ElementAt(_dicResultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + this.key + " ] NthPrevious() >> " + ex.ToString());
                return 0;
            }
        }

        public float LastValue(string key)
        {
            try
            {
                if (_dicResultData[key].Count > 0)
                {
                    return _dicResultData[key][_dicResultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + this.key + " ] LastValue() >> " + ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// Expects at least one result, because Enumerable.Min throws on an empty sequence.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return _dicResultData[key].Min(delegate(ResultData item)
                {
                    return item.Result;
                });
            }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return _dicResultData[key].Max(delegate(ResultData item)
                {
                    return item.Result;
                });
            }
        }
        /// <summary>
        /// Incremental path: it appends the bar, computes its value at once, then advances the bar
        /// number.
        /// </summary>
        [Browsable(false)]
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (_Data)
                {
                    _Data.Add(data);
                    CalculateST(data);
                    index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] AddData() >> " + ex.ToString());
            }
        }
        [Browsable(false)]
        public DisplayType DisplayType
        {
            get
            {
                return DisplayType.OnChart;
            }
        }
        public float GetValueAt(string dateTime)
        {
            return 0; 
        }
        [Browsable(false)]
        public bool HasResultData { get; private set; }
        /// <summary>
        /// Loads the parameters and builds a new simple moving average over the ATR period. A
        /// missing or wrongly typed parameter makes a cast throw, which is logged and returns
        /// false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.input = (string)this.param.GetValue("Input");
                this.atrperiod = (int)this.param.GetValue("ATRPeriod");
                this.multiplier = (float)this.param.GetValue("Multiplier");
                MvgAvg = new MovingAverage();
                MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), atrperiod));
                MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), Constants.AverageType.Simple));
                MvgAvg.Parameter.Add("Input", new Param(typeof(object), "CandleStick"));

                bool flag = MvgAvg.ValidateParamter();
                return flag;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] ValidateParamter() >> " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Full rebuild: it clears all state and replays every stored bar in order through Update,
        /// so the bar numbers restart at 1.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (_Data)
                {
                    ClearResultData();
                    if (_Data.Count > 0)
                    {
                        _Data.ForEach(d => Update(d));
                        this.HasResultData = true;
                    }
                }
                // The snapshot copies only the dictionary, so it shares the result lists.
                lock (_dicResultData)
                {
                    _dicLastResultData = new Dictionary<string, List<ResultData>>(_dicResultData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] Calculate() >> " + ex.ToString());
                this.HasResultData = false;
            }
        }
        /// <summary>
        /// Processes one new bar and appends a result once the average has at least two values.
        /// </summary>
        void CalculateST(GraphDataItem data)
        {
            float fCurrentTr = 0, fH, fL;
            try
            {
                // With no earlier bar, the true range is just high minus low.
                if (MvgAvg.Data.Count == 0)
                {
                    fCurrentTr = data.HPrice - data.LPrice;
                }
                else
                {

                    // Otherwise it takes the largest of high-low, |high-prevClose| and
                    // |low-prevClose|. For H=105, L=101 and a previous close of 108, the
                    // candidates are 4, 3 and 7, so the true range is 7.
                    fCurrentTr = data.HPrice - data.LPrice;
                    tempList.Add(fCurrentTr);
                    fH = data.HPrice - lstprevVal.Last().Result;
                    tempList.Add(Math.Abs(fH));
                    fL = (data.LPrice - lstprevVal.Last().Result);
                    tempList.Add(Math.Abs(fL));
                    fCurrentTr = tempList.Max();
                    tempList.Clear();
                }
                // The true range is stored in the bar's Result before the bar is passed to the
                // moving average, so the caller's item is changed.
                data.Result = fCurrentTr;
                MvgAvg.AddData(data);
                TrendLast = Trend;
                lowLast = low;
                highLast = high;

                // No output is produced until the average has a value; the first value only seeds
                // the bands and sets an uptrend.
                if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                {
                    float aRange = MvgAvg.ResultData[MvgAvg.StudyKey].Last().Result;

                    if (MvgAvg.ResultData[MvgAvg.StudyKey].Count < 2)
                    {
                        Trend = 1;
                        low = data.LPrice;
                        high = data.HPrice;
                    }
                    else
                    {
                        // Uptrend with low band 95, bar H=104, L=100, C=102, ATR 2 and multiplier
                        // 3: the midpoint is 102 and the candidate is 96, so low becomes max(95,
                        // 96) = 96. A close of 94 instead would flip to a high band of 102 + 6 =
                        // 108.
                        if (Trend == 1)
                        {
                            if (data.CPrice > low)
                            {
                                low = Math.Max(lowLast, ((data.HPrice + data.LPrice) / 2) - (multiplier * aRange));
                                ST = low;
                            }
                            else
                            {
                                high = ((data.HPrice + data.LPrice) / 2) + (multiplier * aRange);
                                ST = high;
                                Trend = -1;
                            }
                        }
                        else if (data.CPrice < high)
                        {
                            high = Math.Min(highLast, ((data.HPrice + data.LPrice) / 2) + (multiplier * aRange));
                            ST = high;
                        }
                        else
                        {
                            low = ((data.HPrice + data.LPrice) / 2) - (multiplier * aRange);
                            ST = low;
                            Trend =  1;
                        }
                        lock (_dicResultData[key])
                        {
                            _dicResultData[key].Add(new ResultData(index, data.Date + " " + data.Time, ST, false));
                        }
                        lock (dicResultData[key])
                        {
                            dicResultData[key][index] = new ResultData(index, data.Date + " " + data.Time, ST, false);
                        }
                    }
                }
                // The close is recorded for every bar, so lstprevVal.Last() is this bar's close
                // when the next bar arrives.
                lstprevVal.Add(new ResultData(index, data.Date + " " + data.Time, data.CPrice, false));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] CalculateST() >> " + ex.ToString());
            }
        }

        /// <summary>
        /// Redoes the newest bar after its prices change. It does not append anything; it
        /// overwrites the entries made when the bar was first processed.
        /// </summary>
        private void RecalculateST(GraphDataItem data)
        {
            float fCurrentTr = 0, fH, fL;
            float aRange = 0;
            try
            {
                // This bar's own close is already last in lstprevVal, so the previous close is at
                // Count - 2.
                if (MvgAvg.Data.Count < 2)
                {
                    fCurrentTr = data.HPrice - data.LPrice;
                }
                else
                {

                    fCurrentTr = data.HPrice - data.LPrice;
                    tempList.Add(fCurrentTr);
                    fH = data.HPrice - lstprevVal[lstprevVal.Count - 2].Result;
                    tempList.Add(Math.Abs(fH));
                    fL = (data.LPrice - lstprevVal[lstprevVal.Count - 2].Result);
                    tempList.Add(Math.Abs(fL));
                    fCurrentTr = tempList.Max();
                    tempList.Clear();
                }
                data.Result = fCurrentTr;
                // Updates the average's last entry rather than adding one.
                MvgAvg.UpdateData(data);

                var lstMovingAvg = MvgAvg.ResultData[MvgAvg.StudyKey];
                if (lstMovingAvg.Count > 0)
                {
                    aRange = lstMovingAvg.Last().Result;

                    if (lstMovingAvg.Count < 2)
                    {
                        Trend = 1;
                        low = data.LPrice;
                        high = data.HPrice;
                    }
                    else
                    {

                        // It branches on TrendLast, lowLast and highLast so that the earlier
                        // result for this bar does not feed into its own recalculation.
                        if (TrendLast == 1)
                        {
                            if (data.CPrice > lowLast)
                            {
                                low = Math.Max(lowLast, ((data.HPrice + data.LPrice) / 2) - (multiplier * aRange));
                                ST = low;
                                Trend = TrendLast;
                            }
                            else
                            {
                                high = ((data.HPrice + data.LPrice) / 2) + (multiplier * aRange);
                                ST = high;
                                Trend = -1;
                            }
                        }
                        else if (data.CPrice < highLast)
                        {
                            high = Math.Min(highLast, ((data.HPrice + data.LPrice) / 2) + (multiplier * aRange));
                            ST = high;
                            Trend = TrendLast;
                        }
                        else
                        {
                            low = ((data.HPrice + data.LPrice) / 2) - (multiplier * aRange);
                            ST = low;
                            Trend = 1;
                        }

                        // The newest result carries index - 1, because index was advanced after
                        // the bar's first calculation. Both stored copies are updated.
                        ResultData variable = null;
                        lock (_dicResultData[key])
                        {
                            variable = _dicResultData[key].FirstOrDefault(StPredicate);
                        }
                        if (variable != null)
                        {
                            variable.Time = data.Date + " " + data.Time;
                            variable.Result = ST;
                        }
                        variable = dicResultData[key][index - 1];
                        if (variable != null)
                        {
                            variable.Time = data.Date + " " + data.Time;
                            variable.Result = ST;
                        }
                    }
                }
                // Refreshes the stored close of the revised bar so the next bar's true range uses
                // the final close.
                lock (lstprevVal)
                {
                    var LastPrevValue = lstprevVal.FirstOrDefault(prePredicated);
                    if (LastPrevValue != null)
                    {
                        LastPrevValue.Time = data.Date + " " + data.Time;
                        LastPrevValue.Result = data.CPrice;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] CalculateST() >> " + ex.ToString());
            }

        }
        /// <summary>
        /// True processes only the last stored bar incrementally; false rebuilds from every stored
        /// bar. An empty store makes Last throw, which is logged.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem data = null;
                    lock (_Data)
                    {
                        data = _Data.Last();
                        CalculateST(data);
                        index++;
                    }
                }
                else
                {
                    Calculate();
                }
                lock (_dicResultData)
                {
                    _dicLastResultData = new Dictionary<string, List<ResultData>>(_dicResultData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] Calculate() >> " + ex.ToString());
            }
        }

        public void Plot()
        {

        }
        /// <summary>
        /// Resets results, the stored closes and the bar number to 1, and clears the moving
        /// average's results. Trend and band values are left unchanged and are reseeded by the next
        /// bars.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (_dicResultData != null)
                {
                    foreach (var item in _dicResultData.Values)
                    {
                        item.Clear();
                    }
                    if (MvgAvg != null)
                        MvgAvg.ClearResultData();
                    tempList = new List<float>();
                }
                _dicResultData = new Dictionary<string, List<ResultData>>();
                lstprevVal = new List<ResultData>();
                _dicResultData[key] = new List<ResultData>();
                _dicResultDataWithIndex = new Dictionary<string, Dictionary<int, ResultData>>();
                _dicResultDataWithIndex[key] = new Dictionary<int, ResultData>();
                index = 1;
                this.HasResultData = false;


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] ClearResultData() >> " + ex.ToString());
            }
        }

        /// <summary>
        /// Both outputs stay -9999 when there are no results or none fall in the range. The upper
        /// bound is inclusive of endIndex + 1, so 10..20 covers bar numbers 10 through 21.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(Int32 startIndex, Int32 endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> lstValue = new List<float>();
            Dictionary<string, List<ResultData>> dicResultData = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
                return;
            lock (_dicResultData)
            {
                dicResultData = new Dictionary<string, List<ResultData>>(_dicResultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> keyValue in dicResultData)
            {
                try
                {
                    if (keyValue.Value.Count > 0)
                    {
                        lock (keyValue.Value)
                        {
                            // Copies the list before filtering so the query is not affected by
                            // later appends.
                            var newRes = keyValue.Value.ToList().Where(t => t.Index >= startIndex && t.Index <= (endIndex + 1)).ToList();
                            if (newRes != null && newRes.Count() > 0)
                            {
                                lstValue.Add(newRes.Min(x => x.Result));
                                lstValue.Add(newRes.Max(x => x.Result));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] GetMinMaxValue() >> " + ex.ToString());
                }

            };
            if (lstValue.Count > 0)
            {
                minVal = lstValue.Min();
                maxVal = lstValue.Max();
            }
        }

        /// <summary>
        /// Replaces the newest stored bar and recalculates it in place; it does nothing when no
        /// bars are stored.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (_Data)
                {
                    if (_Data.Count > 0)
                    {
                        _Data[_Data.Count - 1] = graphDataItem;
                        RecalculateST(graphDataItem);
                        this.HasResultData = true;
                    }

                }
                lock (_dicResultData)
                {
                    _dicLastResultData = new Dictionary<string, List<ResultData>>(_dicResultData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "[ " + key + " ] UpdateData() >> " + ex.ToString());
                this.HasResultData = false;
            }
        }
        private void Update(GraphDataItem item)
        {
            CalculateST(item);
            index++;
        }
        /// <summary>
        /// Matches the result of the most recently processed bar. prePredicated applies the same
        /// test to the stored closes.
        /// </summary>
        private bool StPredicate(ResultData rs)
        {
            return rs.Index == index - 1;
        }
        private bool prePredicated(ResultData rs)
        {
            return rs.Index == index - 1;
        }
    }
}
