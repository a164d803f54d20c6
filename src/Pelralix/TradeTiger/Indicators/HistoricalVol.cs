/*
 * Computes a historical volatility study from one named input of each GraphDataItem. Log returns
 * of consecutive values feed a rolling sample standard deviation over ShortPeriod, which is scaled
 * by the square root of LongPeriod and by 100. A second rolling window of LongPeriod over those
 * volatility values yields six band series: its max, its min, and its min plus 20, 40, 60 and 80
 * percent of its range. Items arrive in bulk through AddData(list), which only clears results so
 * Calculate() must rebuild them, or one at a time through AddData(item), which computes
 * incrementally; UpdateData rewrites the newest bar in place. The shared index counter numbers
 * bars from 1 and is advanced after each incremental step, so the newest bar carries index - 1
 * when ReCalculate runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Threading;


namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Marked serializable, but the result stores and source items are NonSerialized, so only
    /// parameters, period values and window state travel with it.
    /// </summary>
    [Serializable]
    public class HistoricalVol : IStudy
    {
        /// <summary>
        /// Band values per series key, keyed by bar index, so ReCalculate can reach a bar by
        /// number; the HISTVOL entry is created but only band keys are filled.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get; set; }
        /// <summary>
        /// One-based number of the next bar; while it is 1 no log return is taken because there is
        /// no previous value yet.
        /// </summary>
        int index = 1;
        /// <summary>
        /// Rolling window of the most recent ShortPeriod log returns, oldest removed from the
        /// front.
        /// </summary>
        List<float> temp;
        /// <summary>
        /// Rolling window of the most recent LongPeriod short-period volatility values, from which
        /// the band max and min are taken.
        /// </summary>
        List<float> tempHL;
        private string key;
        private string displayname;
        private Parameters param;

        /// <summary>
        /// Result lists for HISTVOL and the six band keys; Calculate() swaps in a new dictionary,
        /// so references taken from ResultData earlier keep pointing at the old lists.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _resultData;
        /// <summary>
        /// Assigned the same dictionary as ResultData after each calculation, not a copy;
        /// LastResultData copies it on read.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _lastData;
        /// <summary>
        /// Input value of the previous bar, the denominator of the next log return; reset to 0
        /// whenever results are cleared.
        /// </summary>
        private float prevVal;
        private uint shortPeriod;
        private uint longPeriod;
        private string input;
        /// <summary>
        /// Square root of longPeriod, assigned only in Calculate(); for example 200 gives about
        /// 14.142.
        /// </summary>
        private float factor;
        private string calculateKey = string.Empty;

        /// <summary>
        /// Source bars; additions, replacements and full replays take a lock on this list.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> Dataitems;


        /// <summary>
        /// Creates empty series for the main key and all six band keys in both stores, so lookups
        /// by those keys work before any calculation.
        /// </summary>
        public HistoricalVol()
        {
            Study = Constants.StudyType.Volatility;
            param = new Parameters();
            Dataitems = new List<GraphDataItem>();
            _resultData = new Dictionary<string, List<ResultData>>();
            prevVal = 0;

            key = "HISTVOL";
            displayname = "Historical Volatility";


            _resultData.Add(key, new List<ResultData>());
            _resultData.Add("HISTVOL_EQUALLN_0", new List<ResultData>());
            _resultData.Add("HISTVOL_EQUALLN_20", new List<ResultData>());
            _resultData.Add("HISTVOL_EQUALLN_40", new List<ResultData>());
            _resultData.Add("HISTVOL_EQUALLN_60", new List<ResultData>());
            _resultData.Add("HISTVOL_EQUALLN_80", new List<ResultData>());
            _resultData.Add("HISTVOL_EQUALLN_100", new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData.Add(key, new Dictionary<int, ResultData>());
            dicResultData.Add("HISTVOL_EQUALLN_0", new Dictionary<int, ResultData>());
            dicResultData.Add("HISTVOL_EQUALLN_20", new Dictionary<int, ResultData>());
            dicResultData.Add("HISTVOL_EQUALLN_40", new Dictionary<int, ResultData>());
            dicResultData.Add("HISTVOL_EQUALLN_60", new Dictionary<int, ResultData>());
            dicResultData.Add("HISTVOL_EQUALLN_80", new Dictionary<int, ResultData>());
            dicResultData.Add("HISTVOL_EQUALLN_100", new Dictionary<int, ResultData>());

        }

        #region Public Properties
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
                return Dataitems;
            }
        }
        [Browsable(false)]
        public Constants.StudyType Study
        {
            get;
            set;
        }
        /// <summary>
        /// The setter does not clamp: a value outside 20..100 becomes 20, so 150 and 10 both end up
        /// as 20; the value also goes into Parameters for ValidateParamter.
        /// </summary>
        [Category("Parameters")]
        [Description("Value should be Min 20 to Max 100")]
        [DisplayName("Short Period"),]
        public uint ShortPeriod
        {
            get
            {
                return shortPeriod;
            }
            set
            {
                if (value < 20 || value > 100)
                    value = 20;

                shortPeriod = value;
                param.SetValue("ShortPeriod", value);
            }
        }
        /// <summary>
        /// Same rule as ShortPeriod with range 200..365: 400 and 199 both become 200, and the value
        /// is mirrored into Parameters.
        /// </summary>
        [Category("Parameters")]
        [Description("Value should be Min 200 to Max 365")]
        [DisplayName("Long Period"),]
        public uint LongPeriod
        {
            get
            {
                return longPeriod;
            }
            set
            {
                if (value < 200 || value > 365)
                    value = 200;

                longPeriod = value;
                param.SetValue("LongPeriod", value);
            }
        }

        /// <summary>
        /// Name handed to GraphDataItem.GetValueByName to pick the value used from each bar.
        /// </summary>
        public string Input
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

        /// <summary>
        /// Calculate(GraphDataItem) and ClearResultData store exception text here instead of
        /// raising the logger event; each new error overwrites the previous one.
        /// </summary>
        [Browsable(false)]
        public string ErrorLog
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
        /// Builds a label from the fields, for example Historical Volatility(20,200,X) where X is
        /// the Input name.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder calculationString = new StringBuilder();
                try
                {

                    calculationString.Append(this.DisplayName + "(").Append(this.shortPeriod).Append(",").Append(this.longPeriod).Append(",").Append(this.input).Append(")");

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "StudyName-" + ex.ToString());
                }
                return calculationString.ToString();


            }
        }

        /// <summary>
        /// Returns the newest Result of the named series, 0 when it is empty; an unknown key throws
        /// KeyNotFoundException, which is logged and also returns 0, so 0 does not tell the cases
        /// apart.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (_resultData[key].Count > 0)
                    return _resultData[key][_resultData[key].Count - 1].Result;

                return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "LastValue-" + ex.ToString());
                return 0.0f;
            }
        }


        /// <summary>
        /// Covers only the main HISTVOL series and has no guard: Enumerable.Min throws on an empty
        /// list, so at least one result must exist.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get { return  _resultData[key].Min(q => q.Result); }
        }
        /// <summary>
        /// Same as MinValue for the maximum, with the same need for a non-empty HISTVOL series.
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get { return _resultData[key].Max(q => q.Result); }
        }
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                return _resultData;
            }
        }
        /// <summary>
        /// Set true by Calculate() when items exist and by UpdateData, reset by ClearResultData;
        /// GetMinMaxValue returns its sentinels while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }
        [Browsable(false)]
        public string CalculateKey
        {
            get
            {
                return calculateKey;
            }
            set
            {
                calculateKey = value;
            }
        }
        [Browsable(false)]
        public string ProcessKey
        {
            get;

            set;

        }
        /// <summary>
        /// True for HISTVOL and the six band keys created in the constructor and in Calculate().
        /// </summary>
        public bool IsProcessKey(String key)
        {
            return ResultData.ContainsKey(key);
        }

        /// <summary>
        /// Counts back from the newest result: value 0 is the last entry and 1 the one before; with
        /// 5 results and value 1 this reads ElementAt(3). Count must exceed value, otherwise 0 is
        /// returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (_resultData[key].Count > value)
                    return _resultData[key].ElementAt(_resultData[key].Count - (value + 1)).Result;

                return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious-" + ex.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// Checks a copy of _lastData, so it is false for every key until some calculation has
        /// assigned _lastData.
        /// </summary>
        public bool IsToCalculate(string calculateKey)
        {
            return LastResultData.ContainsKey(calculateKey);
        }

        /// <summary>
        /// Appends under the lock, then computes the new bar outside it, then advances index so the
        /// next bar gets the next number.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (Dataitems)
                {
                    Dataitems.Add(graphDataItem);
                }
                Calculate(graphDataItem);


                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData-" + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Reads Input and both periods straight from Parameters, so values placed there by other
        /// code bypass the range checks of the setters; a non-numeric or negative period makes
        /// uint.Parse throw and the method returns false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = (string)param.GetValue("Input");
                shortPeriod = uint.Parse(param.GetValue("ShortPeriod").ToString());
                longPeriod = uint.Parse(param.GetValue("LongPeriod").ToString());

                // Windows must exist before incremental calculation; ClearResultData also replaces
                // them.
                temp = new List<float>((int)shortPeriod);
                tempHL = new List<float>((int)longPeriod);

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParamter-" + ex.ToString());
                return false;

            }
        }

        /// <summary>
        /// true computes only the newest stored item and advances index; false just clears results
        /// without rebuilding. The factor is not recomputed here, so it keeps the value from the
        /// last Calculate(); an empty item list makes Last throw, which is logged.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem graphData = null;
                    lock (Dataitems)
                    {
                        graphData = Dataitems.Last<GraphDataItem>();
                    }
                    Calculate(graphData);
                    Interlocked.Increment(ref index);
                }
                else
                {
                    ClearResultData();
                }
                // Publishes the current result dictionary for LastResultData and IsToCalculate.
                lock (this._resultData)
                {
                    _lastData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate-" + ex.ToString());

            }
        }
        /// <summary>
        /// Full rebuild: clears state, recomputes the factor, creates fresh result stores and
        /// replays every stored item in order.
        /// </summary>
        public void Calculate()
        {
            try
            {
                ClearResultData();
                prevVal = 0f;
                
                // A zero period becomes 1 so the window count tests can be reached and the factor
                // is not 0.
                longPeriod = (longPeriod == 0) ? (uint)1 : longPeriod;
                shortPeriod = (shortPeriod == 0) ? (uint)1 : shortPeriod;

                factor = (float)Math.Sqrt(longPeriod);

                // New dictionaries replace the ones ClearResultData just emptied; rebuilding
                // dicResultData keeps index keys from an earlier pass from colliding with the
                // replay.
                _resultData = new Dictionary<string, List<ResultData>>();
                _resultData.Add(key, new List<ResultData>());
                _resultData.Add("HISTVOL_EQUALLN_0", new List<ResultData>());
                _resultData.Add("HISTVOL_EQUALLN_20", new List<ResultData>());
                _resultData.Add("HISTVOL_EQUALLN_40", new List<ResultData>());
                _resultData.Add("HISTVOL_EQUALLN_60", new List<ResultData>());
                _resultData.Add("HISTVOL_EQUALLN_80", new List<ResultData>());
                _resultData.Add("HISTVOL_EQUALLN_100", new List<ResultData>());
                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                dicResultData.Add(key, new Dictionary<int, ResultData>());
                dicResultData.Add("HISTVOL_EQUALLN_0", new Dictionary<int, ResultData>());
                dicResultData.Add("HISTVOL_EQUALLN_20", new Dictionary<int, ResultData>());
                dicResultData.Add("HISTVOL_EQUALLN_40", new Dictionary<int, ResultData>());
                dicResultData.Add("HISTVOL_EQUALLN_60", new Dictionary<int, ResultData>());
                dicResultData.Add("HISTVOL_EQUALLN_80", new Dictionary<int, ResultData>());
                dicResultData.Add("HISTVOL_EQUALLN_100", new Dictionary<int, ResultData>());


                // The replay runs under the Dataitems lock, so AddData and UpdateData wait until
                // the rebuild is finished.
                lock (Dataitems)
                {
                    if (Dataitems.Count > 0)
                    {
                        Dataitems.ForEach(item =>
                        {
                            Calculate(item);
                            Interlocked.Increment(ref index);
                        });
                        HasResultData = true;
                    }
                }
                // Locks the newly created dictionary, not the one in place before this call.
                lock (this._resultData)
                {
                    _lastData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate-" + ex.ToString());

            }
        }
        /// <summary>
        /// Incremental step for one bar: it appends a log return to temp, emits a HISTVOL value
        /// when temp is full, feeds that value into tempHL, and emits the six bands when tempHL is
        /// full. For example prevVal 100 and current 101 give ln(1.01), about 0.00995.
        /// </summary>
        void Calculate(GraphDataItem dataItem)
        {
            try
            {
                float currentval = dataItem.GetValueByName(input);
                #region ShortPeriod
                // On the first bar after a clear, only prevVal is seeded.
                if (index - 1 > 0)
                {
                    float ITEMS_LOG_RESULT = (float)Math.Log(currentval / prevVal);
                    temp.Add(ITEMS_LOG_RESULT);
                    if (temp.Count > shortPeriod)
                        temp.RemoveAt(0);
                    // With ShortPeriod 20 the first HISTVOL value appears at bar 21, since 20
                    // returns need 21 input values.
                    if (temp.Count == shortPeriod)
                    {

                        // Annualising-style scaling: a deviation of 0.01414 with LongPeriod 200
                        // gives 0.01414 * 14.142 * 100, about 20.0.
                        float STD_SHORT_PERIOD = StandardDeviation(temp) * factor * 100;
                        lock (_resultData[key])
                        {
                            _resultData[key].Add(new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, STD_SHORT_PERIOD, false, 0));
                        }

                        #region LongPeriod
                        // tempHL receives only values computed from a full short window.
                        tempHL.Add(STD_SHORT_PERIOD);
                        if (tempHL.Count > longPeriod)
                            tempHL.RemoveAt(0);
                        if (tempHL.Count > 1)
                        {
                            #region Values for HV_EQUALLN
                            float maxValueAfterRemoving_STD_SHORT_PERIOD = tempHL.Max();
                            float minValueAfterRemoving_STD_SHORT_PERIOD = tempHL.Min();
                            float spaceValueOnMaxMin_STD_SHORT_PERIOD = maxValueAfterRemoving_STD_SHORT_PERIOD - minValueAfterRemoving_STD_SHORT_PERIOD;

                            #endregion
                            // Bands start once tempHL holds LongPeriod values: with periods 20 and
                            // 200, the first band values come at bar 220 (bar 21 plus 199 more).
                            if (tempHL.Count == longPeriod)
                            {
                                // Key suffixes map to values as follows: _0 gets the max, _20 the
                                // min, and _40, _60, _80, _100 get min plus 0.2, 0.4, 0.6, 0.8 of
                                // the range. For max 30 and min 10 that is 30, 10, 14, 18, 22, 26.
                                lock (_resultData["HISTVOL_EQUALLN_0"])
                                {
                                    _resultData["HISTVOL_EQUALLN_0"].Add(new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, maxValueAfterRemoving_STD_SHORT_PERIOD, false, 0));
                                }
                                lock (_resultData["HISTVOL_EQUALLN_20"])
                                {
                                    _resultData["HISTVOL_EQUALLN_20"].Add(new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD, false, 0));
                                }
                                lock (_resultData["HISTVOL_EQUALLN_40"])
                                {
                                    _resultData["HISTVOL_EQUALLN_40"].Add(new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.2f, false, 0));
                                }
                                lock (_resultData["HISTVOL_EQUALLN_60"])
                                {
                                    _resultData["HISTVOL_EQUALLN_60"].Add(new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.4f, false, 0));
                                }
                                lock (_resultData["HISTVOL_EQUALLN_80"])
                                {
                                    _resultData["HISTVOL_EQUALLN_80"].Add(new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.6f, false, 0));
                                }
                                lock (_resultData["HISTVOL_EQUALLN_100"])
                                {
                                    _resultData["HISTVOL_EQUALLN_100"].Add(new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.8f, false, 0));
                                }


                                #region For contribution
                                // The same six values stored by bar number; Dictionary.Add throws
                                // ArgumentException if that index is already present.
                                lock (dicResultData["HISTVOL_EQUALLN_0"])
                                {
                                    dicResultData["HISTVOL_EQUALLN_0"].Add(index, new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, maxValueAfterRemoving_STD_SHORT_PERIOD, false, 0));
                                }
                                lock (dicResultData["HISTVOL_EQUALLN_20"])
                                {
                                    dicResultData["HISTVOL_EQUALLN_20"].Add(index, new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD, false, 0));
                                }
                                lock (dicResultData["HISTVOL_EQUALLN_40"])
                                {
                                    dicResultData["HISTVOL_EQUALLN_40"].Add(index, new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.2f, false, 0));
                                }
                                lock (dicResultData["HISTVOL_EQUALLN_60"])
                                {
                                    dicResultData["HISTVOL_EQUALLN_60"].Add(index, new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.4f, false, 0));
                                }
                                lock (dicResultData["HISTVOL_EQUALLN_80"])
                                {
                                    dicResultData["HISTVOL_EQUALLN_80"].Add(index, new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.6f, false, 0));
                                }
                                lock (dicResultData["HISTVOL_EQUALLN_100"])
                                {
                                    dicResultData["HISTVOL_EQUALLN_100"].Add(index, new ResultData(index, dataItem.Date.ToString() + ":" + dataItem.Time, minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.8f, false, 0));
                                }

                                #endregion
                            }
                        }
                        #endregion

                    }
                }
                // Updated whether or not a value was emitted; when an exception is caught above,
                // this line is skipped and prevVal keeps the older value.
                prevVal = currentval;
                #endregion
            }
            catch (Exception Ex)
            {
                // Errors here go to ErrorLog, not to the logger event.
                ErrorLog = Ex.Message + " - " + Ex.StackTrace;

            }
        }
        /// <summary>
        /// Rewrites the newest bar after its data changed, without adding entries or advancing
        /// index. The previous bar value is read from Dataitems because prevVal already holds the
        /// replaced bar's own earlier value.
        /// </summary>
        void ReCalculate(GraphDataItem dataItem)
        {
            try
            {
                float currentval = dataItem.GetValueByName(input);
                #region ShortPeriod
                // Needs a previous item to form the return.
                if (index - 1 > 0 && Dataitems.Count > 1)
                {
                    float lastvalue = Dataitems[Dataitems.Count - 2].GetValueByName(input);
                    float ITEMS_LOG_RESULT = (float)Math.Log(currentval / lastvalue);
                    // Overwrites the last return instead of appending, so the window length stays
                    // the same; an empty temp throws, which is caught and logged.
                    temp[temp.Count - 1] = ITEMS_LOG_RESULT;
                    if (temp.Count == shortPeriod)
                    {
                        float STD_SHORT_PERIOD = StandardDeviation(temp) * factor * 100;
                        // Finds the entry to rewrite by comparing its Result with index - 1; when
                        // none matches, the HISTVOL series is left as it is.
                        ResultData result;
                        lock (_resultData[key])
                        {
                            result = _resultData[key].FirstOrDefault(q => q.Result == index - 1);
                        }
                        if (result != null)
                        {
                            result.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                            result.Result = STD_SHORT_PERIOD;
                        }


                        {
                            // The newest tempHL value is replaced in the same way, so the band max
                            // and min reflect the rewritten bar.
                            tempHL[tempHL.Count - 1] = STD_SHORT_PERIOD;
                            if (tempHL.Count > 1)
                            {
                                float maxValueAfterRemoving_STD_SHORT_PERIOD = tempHL.Max();
                                float minValueAfterRemoving_STD_SHORT_PERIOD = tempHL.Min();

                                float spaceValueOnMaxMin_STD_SHORT_PERIOD = maxValueAfterRemoving_STD_SHORT_PERIOD - minValueAfterRemoving_STD_SHORT_PERIOD;

                                #region Values for HV_EQUALLN

                                // Uses the same suffix-to-value mapping as
                                // Calculate(GraphDataItem).
                                if (tempHL.Count == longPeriod)
                                {
                                    ResultData HISTVOLEQUALLN0;
                                    lock (_resultData["HISTVOL_EQUALLN_0"])
                                    {
                                        HISTVOLEQUALLN0 = _resultData["HISTVOL_EQUALLN_0"].FirstOrDefault(q => q.Result == index - 1);
                                    }
                                    if (HISTVOLEQUALLN0 != null)
                                    {
                                        HISTVOLEQUALLN0.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        HISTVOLEQUALLN0.Result = maxValueAfterRemoving_STD_SHORT_PERIOD;
                                    }

                                    ResultData HISTVOLEQUALLN100;
                                    lock (_resultData["HISTVOL_EQUALLN_20"])
                                    {
                                        HISTVOLEQUALLN100 = _resultData["HISTVOL_EQUALLN_20"].FirstOrDefault(q => q.Result == index - 1);
                                    }
                                    if (HISTVOLEQUALLN100 != null)
                                    {
                                        HISTVOLEQUALLN100.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        HISTVOLEQUALLN100.Result = minValueAfterRemoving_STD_SHORT_PERIOD;
                                    }

                                    ResultData HISTVOLEQUALLN80;
                                    lock (_resultData["HISTVOL_EQUALLN_40"])
                                    {
                                        HISTVOLEQUALLN80 = _resultData["HISTVOL_EQUALLN_40"].FirstOrDefault(q => q.Result == index - 1);
                                    }
                                    if (HISTVOLEQUALLN80 != null)
                                    {
                                        HISTVOLEQUALLN80.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        HISTVOLEQUALLN80.Result = minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.2f;
                                    }

                                    ResultData HISTVOLEQUALLN60;
                                    lock (_resultData["HISTVOL_EQUALLN_60"])
                                    {
                                        HISTVOLEQUALLN60 = _resultData["HISTVOL_EQUALLN_60"].FirstOrDefault(q => q.Result == index - 1);
                                    }
                                    if (HISTVOLEQUALLN60 != null)
                                    {
                                        HISTVOLEQUALLN60.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        HISTVOLEQUALLN60.Result = minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.4f;
                                    }

                                    ResultData HISTVOLEQUALLN40;
                                    lock (_resultData["HISTVOL_EQUALLN_80"])
                                    {
                                        HISTVOLEQUALLN40 = _resultData["HISTVOL_EQUALLN_80"].FirstOrDefault(q => q.Result == index - 1);
                                    }
                                    if (HISTVOLEQUALLN40 != null)
                                    {
                                        HISTVOLEQUALLN40.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        HISTVOLEQUALLN40.Result = minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.6f;
                                    }

                                    ResultData HISTVOLEQUALLN20;
                                    lock (_resultData["HISTVOL_EQUALLN_100"])
                                    {
                                        HISTVOLEQUALLN20 = _resultData["HISTVOL_EQUALLN_100"].FirstOrDefault(q => q.Result == index - 1);
                                    }
                                    if (HISTVOLEQUALLN20 != null)
                                    {
                                        HISTVOLEQUALLN20.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        HISTVOLEQUALLN20.Result = minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.8f;
                                    }

                                    #region For contribution
                                    // index - 1 is the key of the newest bar, because index was
                                    // advanced after it was added; a missing key makes the indexer
                                    // throw KeyNotFoundException, which is logged, and the
                                    // remaining bands and prevVal are then left unchanged.
                                    ResultData value0 = dicResultData["HISTVOL_EQUALLN_0"][index - 1];
                                    if (value0 != null)
                                    {
                                        value0.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        value0.Result = maxValueAfterRemoving_STD_SHORT_PERIOD;
                                    }
                                    ResultData value100 = dicResultData["HISTVOL_EQUALLN_20"][index - 1];
                                    if (value100 != null)
                                    {
                                        value100.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        value100.Result = minValueAfterRemoving_STD_SHORT_PERIOD;
                                    }
                                    ResultData value80 = dicResultData["HISTVOL_EQUALLN_40"][index - 1];
                                    if (value80 != null)
                                    {
                                        value80.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        value80.Result = (minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.2f);
                                    }
                                    ResultData value60 = dicResultData["HISTVOL_EQUALLN_60"][index - 1];
                                    if (value60 != null)
                                    {
                                        value60.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        value60.Result = (minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.4f);
                                    }
                                    ResultData value40 = dicResultData["HISTVOL_EQUALLN_80"][index - 1];
                                    if (value40 != null)
                                    {
                                        value40.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        value40.Result = (minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.6f);
                                    }
                                    ResultData value20 = dicResultData["HISTVOL_EQUALLN_100"][index - 1];
                                    if (value20 != null)
                                    {
                                        value20.Time = dataItem.Date.ToString() + ":" + dataItem.Time;
                                        value20.Result = (minValueAfterRemoving_STD_SHORT_PERIOD + spaceValueOnMaxMin_STD_SHORT_PERIOD * 0.8f);
                                    }

                                    #endregion
                                }
                                #endregion


                            }
                        }
                    }
                }

                prevVal = currentval;
                #endregion
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ReCalculate-" + Ex.ToString());

            }
        }

        /// <summary>
        /// Sample standard deviation dividing by Count - 1: for [0.01, -0.01] the mean is 0,
        /// squares sum to 0.0002, and the root of 0.0002 / 1 is about 0.01414. An empty list makes
        /// Average throw and returns 0; a single element gives 0/0, which is NaN for doubles rather
        /// than an exception.
        /// </summary>
        static float StandardDeviation(List<float> arr)
        {
            double retValue = 0;
            double average = 0;

            try
            {
                average = arr.Average();
                arr.ForEach(val => retValue += (val - average) * (val - average));

                retValue = (retValue / (arr.Count - 1));
                retValue = Math.Sqrt(retValue);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "StandardDeviation-" + Ex.ToString());
                return 0;
            }

            // Converts back to float through a string round trip.
            return float.Parse(retValue.ToString());
        }

        public void Plot()
        {
        }
        #endregion

        /// <summary>
        /// Empties the existing result lists in place, so every holder of those lists sees them
        /// cleared, and creates new windows. index returns to 1 only when _resultData exists, and
        /// dicResultData is not touched here; Calculate() rebuilds it.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                prevVal = 0;
                tempHL = new List<float>();
                temp = new List<float>();

                if (_resultData != null)
                {
                    foreach (var item in _resultData.Values)
                        item.Clear();

                    index = 1;
                }

                HasResultData = false;
            }
            catch (Exception ex)
            {
                ErrorLog = ex.Message + " - " + ex.StackTrace;
            }
        }
        /// <summary>
        /// Returns a new dictionary on each call that shares the same list objects with _lastData;
        /// it is empty before any calculation.
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> lastresult = new Dictionary<string, List<ResultData>>();
                if (_lastData != null)
                    lastresult = new Dictionary<string, List<ResultData>>(_lastData);
                return lastresult;
            }
        }
        /// <summary>
        /// Replaces all items and clears results under the lock; nothing is computed, so
        /// Calculate() must run afterwards to get results.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (Dataitems)
                {
                    Dataitems.Clear();
                    Dataitems.AddRange(dataItems);
                    ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData-" + ex.ToString());
            }
        }

        /// <summary>
        /// Both outputs stay at the sentinel -9999 when there are no results or nothing falls in
        /// range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;

            List<float> minMaxVal = new List<float>();

            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();

            if (HasResultData == false)
                return;

            // Copies the key-to-list map under the lock, then each list is locked on its own while
            // filtered, so the outer lock is not held for the whole scan.
            lock (this._resultData)
            {
                tempResultData = new Dictionary<string, List<ResultData>>(this._resultData);
            }

            var indicatorEntries = tempResultData.GetEnumerator();
            while (indicatorEntries.MoveNext())
            {
                var entry = indicatorEntries.Current;
                try
                {
                    if (entry.Value.Count > 0)
                    {
                        lock (entry.Value)
                        {
                            // Keeps entries whose Result lies between startIndex and endIndex + 1
                            // inclusive, and collects the min and max of each series.
                            var resultsEntryWithinIndex = entry.Value.ToList().Where(q => q.Result >= startIndex && q.Result <= endIndex + 1).ToList();

                            if (resultsEntryWithinIndex != null)
                            {
                                if (resultsEntryWithinIndex.Count() > 0)
                                {
                                    minMaxVal.Add(resultsEntryWithinIndex.Min(q => q.Result));
                                    minMaxVal.Add(resultsEntryWithinIndex.Max(q => q.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "GetMinMaxValue-" + Ex.ToString());
                }
            }
            // The overall min and max come from the per-series values, so one non-empty series is
            // enough.
            if (minMaxVal.Count > 0)
            {
                minVal = minMaxVal.Min();
                maxVal = minMaxVal.Max();
            }
        }

        /// <summary>
        /// Swaps in the new newest bar and rewrites its results; index is not advanced, so the bar
        /// keeps its number, and nothing happens when no items are stored.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (Dataitems)
                {
                    if (Dataitems.Count > 0)
                    {
                        Dataitems[Dataitems.Count - 1] = graphDataItem;
                        ReCalculate(graphDataItem);
                        HasResultData = true;
                    }
                }
                // Publishes the current dictionary again so LastResultData sees it.
                lock (this._resultData)
                {
                    _lastData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString() ?? "");
            }
        }
    }
}
