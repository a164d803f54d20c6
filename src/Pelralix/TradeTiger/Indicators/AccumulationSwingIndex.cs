/*
 * Computes a running sum of per-bar swing values over the price bars held in Data, in the manner
 * of an accumulation swing index. A full Calculate() clears the results and walks the bars from
 * the second one onward, pairing each bar with the one before it. For each bar,
 * CalculateSingleData fills the shared tempR fields, which CalculateR and CalculateK then read, so
 * those helpers only make sense right after it. Each result is appended to the single list stored
 * under StudyKey, and the running total lives in prevASI between calls. Readers get shallow
 * dictionary copies whose lists are the live lists, guarded by locks on Data and on those lists.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Threading;

    [Serializable]
    public partial class AccumulationSwingIndex : IStudy
    {
        [Browsable(false)]
        private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _resultData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _lastResultData;
        /// <summary>
        /// Bar ranges set by CalculateSingleData and read by CalculateR and CalculateK: R1 =
        /// |previous high - close|, R2 = |previous low - close|, R3 = current high - low, R4 =
        /// |previous close - previous open|.
        /// </summary>
        private float tempR1;
        private float tempR2;
        private float tempR3;
        private float tempR4;
        /// <summary>
        /// Running sum carried from one call to the next; only ClearResultData resets it to 0.
        /// </summary>
        private float prevASI;
        /// <summary>
        /// 1-based position of the bar being computed. It becomes each ResultData index,
        /// Calculate() uses index - 1 to find the previous bar, and the running sum only starts
        /// adding once it exceeds 1.
        /// </summary>
        private int index = 1;
        [NonSerialized]
        private List<GraphDataItem> _data = new List<GraphDataItem>();

        /// <summary>
        /// Registers StudyKey as the only key of _resultData, so every result-list lookup in this
        /// class goes through that key.
        /// </summary>
        public AccumulationSwingIndex()
        {
            this.Study = Constants.StudyType.AccumulationSwingIndex;
            this.StudyKey = EncodedStrings.Get(0x319);
            this.DisplayName = EncodedStrings.Get(0x3ac);
            this.Parameter = new Parameters();
            this._data = new List<GraphDataItem>();
            this._resultData = new Dictionary<string, List<ResultData>>();
            this._resultData.Add(this.StudyKey, new List<ResultData>());
        }

        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return this._dicResultData;
            }
            set
            {
                this._dicResultData = value;
            }
        }

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this._data;
            }
        }

        /// <summary>
        /// Replaces the bar list under its lock without recalculating, so Calculate() must follow
        /// for the results to match the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            lock (this.Data)
            {
                this.Data.Clear();
                this.Data.AddRange(dataItem);
            }
        }

        [Browsable(false)]
        public string Input { get; set; }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // The copy takes the dictionary but not its lists, so callers, including
                // ClearResultData, reach the live result lists; a null backing field yields an
                // empty dictionary.
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (this._resultData != null)
                {
                    result = new Dictionary<string, List<ResultData>>(this._resultData);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Same shallow copy as ResultData, and the snapshot taken by Calculate shares its
                // list instances with the live results.
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (this._lastResultData != null)
                {
                    result = new Dictionary<string, List<ResultData>>(this._lastResultData);
                }
                return result;
            }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(EncodedStrings.Get(0x319)).Append(EncodedStrings.Get(8));
                return builder.ToString();
            }
        }

        [Browsable(false)]
        public string DisplayName { get; private set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OffChart;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Returns 0 for an empty list. An unknown key throws, and unlike NthPrevious the exception
        /// is reported and then rethrown.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.ResultData[key].Count > 0)
                {
                    return this.ResultData[key][this.ResultData[key].Count - 1].Result;
                }
                return 0f;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x320) + exception.ToString());
                throw;
            }
        }

        /// <summary>
        /// Appends a bar and computes one more result under the Data lock, then advances index so
        /// the next result gets the following position.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.Data)
                {
                    this.Data.Add(data);
                    this.CalculateSingleData(data, this.Data.Last<GraphDataItem>());
                    Interlocked.Increment(ref this.index);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x331) + exception.ToString());
            }
        }

        /// <summary>
        /// With lastData true, appends one result for the newest bar paired with the one before it;
        /// this needs at least two bars, or ElementAt throws and the error is only reported. With
        /// false, it clears the results without resetting index. Either way the last-result
        /// snapshot is refreshed.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (this.Data)
                    {
                        GraphDataItem item = this.Data.Last<GraphDataItem>();
                        this.CalculateSingleData(item, this.Data.ElementAt<GraphDataItem>(this.Data.Count - 2));
                    }
                }
                else
                {
                    this.ClearResultData();
                }
                lock (this._resultData)
                {
                    this._lastResultData = this.ResultData;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x340) + exception.ToString());
            }
        }

        public bool ValidateParamter()
        {
            return true;
        }

        /// <summary>
        /// Enumerable.Min over an empty result list throws InvalidOperationException, so this needs
        /// at least one result; MaxValue behaves the same way.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return this.ResultData[this.StudyKey].Min<ResultData>(r => r.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return this.ResultData[this.StudyKey].Max<ResultData>(r => r.Result);
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0f;
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        public bool IsProcessKey(string key)
        {
            return string.Equals(this.ProcessKey, key);
        }

        /// <summary>
        /// Counts back from the newest result: with 10 results and value 2 it returns element 7,
        /// the third from the end, and value 0 gives the newest. Too few results, or any failure,
        /// yields 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (this.ResultData[key].Count > value)
                {
                    return this.ResultData[key].ElementAt<ResultData>((this.ResultData[key].Count - value) - 1).Result;
                }
                return 0f;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x34f) + exception.ToString());
                return 0f;
            }
        }

        /// <summary>
        /// Full recomputation: resets index and the results, then pairs bar i with bar i - 1 for i
        /// from 1. The first pass runs with index 1, so its result is the reset prevASI of 0 and
        /// accumulation starts with the second result. HasResultData becomes true only once the
        /// loop completes.
        /// </summary>
        public void Calculate()
        {
            try
            {
                this.index = 1;
                lock (this.Data)
                {
                    this.ClearResultData();
                    foreach (GraphDataItem item in this.Data.Skip<GraphDataItem>(1))
                    {
                        this.CalculateSingleData(item, this.Data.ElementAt<GraphDataItem>(this.index - 1));
                        Interlocked.Increment(ref this.index);
                    }
                }
                this.HasResultData = true;
                lock (this._resultData)
                {
                    this._lastResultData = this.ResultData;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x340) + exception.ToString());
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Builds one swing value from the current and previous bar, setting the tempR fields first
        /// because CalculateR and CalculateK read them. The squared numerator is scaled by 50, by K
        /// over R and by the limit move, then squared again. A zero R or limit gives infinity or
        /// NaN rather than an exception.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data, GraphDataItem prevData)
        {
            try
            {
                float asi = 0f;
                this.tempR1 = Math.Abs((float)(Convert.ToSingle(prevData.HPrice) - Convert.ToSingle(data.CPrice)));
                this.tempR2 = Math.Abs((float)(Convert.ToSingle(prevData.LPrice) - Convert.ToSingle(data.CPrice)));
                this.tempR3 = Convert.ToSingle(data.HPrice) - Convert.ToSingle(data.LPrice);
                this.tempR4 = Math.Abs((float)(Convert.ToSingle(prevData.CPrice) - Convert.ToSingle(prevData.OPrice)));
                float num2 = Convert.ToSingle(prevData.CPrice) - Convert.ToSingle(prevData.OPrice);
                // Example: previous close 100, close 102, previous open 98, open 101 gives (-2 +
                // 0.5 * 2 + 0.25 * 1)^2 = (-0.75)^2 = 0.5625.
                double num3 = Math.Pow((double)(((Convert.ToSingle(prevData.CPrice) - Convert.ToSingle(data.CPrice)) + (0.5 * num2)) + (0.25 * (Convert.ToSingle(data.CPrice) - Convert.ToSingle(data.OPrice)))), 2.0);
                double swing = Math.Pow((double)((50.0 * (num3 / this.CalculateR())) * (this.CalculateK() / CalculateLimitMove(Convert.ToSingle(prevData.CPrice)))), 2.0);
                float num4 = Convert.ToSingle(swing.ToString());
                // The first result of a pass (index 1) does not add its swing, so the sum grows
                // from the second result onward.
                if (this.index > 1)
                {
                    float num5 = num4 + this.prevASI;
                    asi = Convert.ToSingle(num5.ToString());
                    this.prevASI = asi;
                }
                else
                {
                    asi = this.prevASI;
                }
                // Locks only the result list, nested inside the Data lock that callers already
                // hold, so readers that lock the list see whole additions.
                lock (this._resultData[this.StudyKey])
                {
                    // The label is the bar's date and time joined with a string from
                    // EncodedStrings, and the index is the bar's position.
                    this._resultData[this.StudyKey].Add(new ResultData(this.index, data.Date.ToString() + EncodedStrings.Get(60) + data.Time, asi, false, 0f));
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x360) + exception.ToString());
            }
        }

        private float CalculateK()
        {
            return Math.Max(this.tempR1, this.tempR2);
        }

        /// <summary>
        /// Picks a term by which of R1, R2 and R3 dominates and returns it squared. With R1=4,
        /// R2=2, R3=3, R4=2, R1 wins both tests and gives (4 - 1 + 0.5)^2 = 12.25. When R1 is not
        /// above R2, the R2 term is used without comparing R3.
        /// </summary>
        private double CalculateR()
        {
            try
            {
                if (this.tempR1 > this.tempR2)
                {
                    if (this.tempR1 > this.tempR3)
                    {
                        return Math.Pow((double)((this.tempR1 - (0.5 * this.tempR2)) + (0.25 * this.tempR4)), 2.0);
                    }
                    return Math.Pow((double)(this.tempR3 + (0.25 * this.tempR4)), 2.0);
                }
                return Math.Pow((double)((this.tempR2 - (0.5 * this.tempR1)) + (0.25 * this.tempR4)), 2.0);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x373) + exception.ToString());
                return 0.0;
            }
        }

        /// <summary>
        /// Ten percent of the previous close: a close of 200 gives 200 / 100 * 10 = 20.
        /// </summary>
        private static float CalculateLimitMove(float prevClose)
        {
            return ((prevClose / 100f) * 10f);
        }

        /// <summary>
        /// Empties the shared lists through the shallow copy from ResultData and zeroes the tempR
        /// fields and the running sum, leaving index unchanged.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.ResultData != null)
                {
                    foreach (List<ResultData> list in this.ResultData.Values)
                    {
                        list.Clear();
                    }
                }
                this.tempR1 = this.tempR2 = this.tempR3 = this.tempR4 = this.prevASI = 0f;
                this.HasResultData = false;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x384) + exception.ToString());
            }
        }

        /// <summary>
        /// Scans results whose Index lies from startIndex to endIndex + 1 inclusive, so 3 and 5
        /// cover indexes 3 through 6. Both outputs stay -9999 when HasResultData is false or
        /// nothing falls in that range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999f;
            maxVal = -9999f;
            List<float> source = new List<float>();
            Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData)
            {
                lock (this._resultData)
                {
                    // The dictionary is copied under its lock, then each list is locked and copied
                    // again before filtering, so appends during the scan do not disturb
                    // enumeration.
                    dictionary = new Dictionary<string, List<ResultData>>(this._resultData);
                }
                foreach (KeyValuePair<string, List<ResultData>> pair in dictionary)
                {
                    try
                    {
                        if (pair.Value.Count > 0)
                        {
                            lock (pair.Value)
                            {
                                List<ResultData> list2 = (from s in pair.Value.ToList<ResultData>()
                                                          where (s.Index >= startIndex) && (s.Index <= (endIndex + 1))
                                                          select s).ToList<ResultData>();
                                if (list2 != null)
                                {
                                    if (list2.Count<ResultData>() > 0)
                                    {
                                        source.Add(list2.Min<ResultData>(r => r.Result));
                                        source.Add(list2.Max<ResultData>(r => r.Result));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        GeneralEvents.Reference.OnStudyException(this, EncodedStrings.Get(0x397) + exception.ToString());
                    }
                }
                // Per-key minima and maxima are pooled, and the overall extremes are taken from
                // that pool.
                if (source.Count<float>() > 0)
                {
                    minVal = source.Min();
                    maxVal = source.Max();
                }
            }
        }

        public void UpdateData(GraphDataItem data)
        {
        }
    }
}
