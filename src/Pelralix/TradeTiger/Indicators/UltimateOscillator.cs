/*
 * Computes the Ultimate Oscillator over a list of price bars. Calculate() clears all results and
 * windows, then walks the series, passing each bar and the bar before it to CalculateSingleData.
 * That method derives buying pressure and true range, keeps six rolling windows and stores the
 * weighted value. AddData(GraphDataItem) extends that run by one bar, and UpdateData rewrites the
 * newest bar's value through UpdatePrevData. Each result is kept twice under ProcessKey: in a list
 * in bar order and in a dictionary keyed by the same 1-based index. The index field, the windows
 * and UO are shared by all three paths, so the single-bar calls line up only after a full
 * Calculate over the same series.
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
    public class UltimateOscillator : IStudy
    {
        private string input;
        /// <summary>
        /// Window lengths in bars for the three averages. A stored value needs each window to hold
        /// this many BP/TR pairs; with 7, 14 and 28 the first full value lands on the 29th bar,
        /// because the first bar only supplies a previous close.
        /// </summary>
        private int speriod; //SPeriod
        private int mperiod; //MPeriod
        private int lperiod; //LPeriod

        /// <summary>
        /// Most recent oscillator value. It is kept across calls and reused by the zero-range
        /// branches of CalculateSingleData, and ClearResultData does not reset it.
        /// </summary>
        private decimal UO;

        /// <summary>
        /// Results in bar order. The list and dicResults hold separate ResultData objects for the
        /// same bars, so an edit to one bar's value has to be made in both.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;
        /// <summary>
        /// The same results keyed by 1-based bar index, so UpdatePrevData can reach the newest
        /// bar's entry directly.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResults;
        /// <summary>
        /// Snapshot of resultData taken at the end of Calculate and UpdateData and returned through
        /// LastResultData.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;
        /// <summary>
        /// Rolling windows for the short (S), medium (M) and long (L) periods. Each BP/TR pair is
        /// appended to all six lists, and each pair of lists is trimmed from the front together, so
        /// the BP and TR lists of one period always have the same length.
        /// </summary>
        private List<decimal> tempBPS;
        private List<decimal> tempTRS;
        private List<decimal> tempBPM;
        private List<decimal> tempTRM;
        private List<decimal> tempBPL;
        private List<decimal> tempTRL;
        [NonSerialized]
        private List<GraphDataItem> graphData = new List<GraphDataItem>();
        /// <summary>
        /// 1-based index stamped on the next result: the bar at position p in Data gets p + 1, so
        /// Data[1] gets 2. It advances after each bar, so after Calculate over 30 bars it is 31.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Position in Data of the previous bar during Calculate, kept equal to index - 2.
        /// </summary>
        private int dataIndex = 1;

        public UltimateOscillator()
        {
            StudyKey = Constants.StudyType.UltimateOscillator.ToString();
            ProcessKey = "DATATIME";
            Parameter = new Parameters();

            graphData = new List<GraphDataItem>();
            // All results are filed under ProcessKey, so both stores get an empty entry for it up
            // front. MinValue, LastValue and the locks in CalculateSingleData look that entry up
            // and would throw without it.
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(ProcessKey, new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData[ProcessKey] = new Dictionary<int, ResultData>();
            tempBPS = new List<decimal>();
            tempTRS = new List<decimal>();
            tempBPM = new List<decimal>();
            tempTRM = new List<decimal>();
            tempBPL = new List<decimal>();
            tempTRL = new List<decimal>();
        }

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return graphData; }
        }

        /// <summary>
        /// Replaces the whole series under a lock on the list itself, the same lock every
        /// calculation takes. Nothing is computed here, so Calculate() must follow to build results
        /// and reset the windows.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (Data)
                {
                    Data.Clear();
                    Data.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0004 + Constants.TAB + ex));
            }
        }

        [Browsable(false)]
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
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicResults; }
            set { dicResults = value; }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            // Returns what StudyHelper.CloneResults builds from the stored results, or an empty
            // dictionary when none exist.
            get
            {
                Dictionary<string, List<ResultData>> temp = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                {
                    temp = StudyHelper.CloneResults(resultData);
                }
                return temp;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> temp = new Dictionary<string, List<ResultData>>();

                if (lastResultData != null)
                {
                    temp = StudyHelper.CloneResults(lastResultData);
                }
                return temp;
            }
        }

        [Browsable(false)]
        public string StudyName
        {
            // Joins the three periods with Constants.CONNECTOR after ULTO; sbStudyName is the same
            // builder as SN, so returning SN gives the full text.
            get
            {
                StringBuilder SN = new StringBuilder();
                StringBuilder sbStudyName = SN.Append("ULTO").Append(Constants.CONNECTOR)
                 .Append(SPeriod).Append(Constants.CONNECTOR)
                 .Append(MPeriod).Append(Constants.CONNECTOR)
                 .Append(LPeriod);
                return SN.ToString();
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get { return "Ultimate Oscillator"; }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Throws until ProcessKey has at least one result, because LINQ Min and Max on an empty
        /// float sequence throw InvalidOperationException; the same holds for MaxValue.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get { return ResultData[ProcessKey].Min(r => r.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return ResultData[ProcessKey].Max(r => r.Result); }
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Description("Short period")]
        [Category("Parameters")]
        public int SPeriod
        {
            get { return speriod; }
            set
            {
                speriod = value;
                Parameter.SetValue("SPeriod", value);
            }
        }
        [Description("Medium period")]
        [Category("Parameters")]
        public int MPeriod
        {
            get { return mperiod; }
            set
            {
                mperiod = value;
                Parameter.SetValue("MPeriod", value);
            }
        }
        [Description("Long period")]
        [Category("Parameters")]
        public int LPeriod
        {
            get { return lperiod; }
            set
            {
                lperiod = value;
                Parameter.SetValue("LPeriod", value);
            }
        }

        /// <summary>
        /// Returns the newest result for key, or 0 for an empty list. An unknown key throws
        /// KeyNotFoundException inside the try, which is reported through OnError and also returns
        /// 0. Each use of ResultData runs the getter and CloneResults again.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (ResultData[key].Count() > 0)
                {
                    return ResultData[key].ElementAt(ResultData[key].Count() - 1).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0005 + Constants.TAB + ex));
                return 0;
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Compares key with StudyKey using ordinal string equality, not with ProcessKey.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return string.Equals(StudyKey, key);
        }

        /// <summary>
        /// Value 0 gives the newest result and 1 the one before it. For example, with 5 results and
        /// value 2, the element at position 2 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // The element read is Count - (value + 1), so value must be less than Count.
                if (ResultData[key].Count() > value)
                {
                    return ResultData[key].ElementAt(ResultData[key].Count() - (value + 1)).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0006 + Constants.TAB + ex));
                return 0;
            }
        }
        /// <summary>
        /// Appends one live bar, computes it against the bar before it at the current index, then
        /// advances index. A first bar with no predecessor stores nothing but still advances index.
        /// The windows and index it extends are the ones left by an earlier Calculate.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (Data)
                {
                    Data.Add(data);
                    if (Data.Count > 1)
                        CalculateSingleData(data, Data.ElementAt(Data.Count - 2));
                    Interlocked.Increment(ref index);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0004 + Constants.TAB + ex));
            }
        }
        /// <summary>
        /// With lastData true, only the newest bar is run through CalculateSingleData against its
        /// predecessor, at the current index and without advancing it; otherwise the whole series
        /// is rebuilt. Fewer than two bars make Last or ElementAt throw, reported as ANERR0002. In
        /// both cases lastResultData is refreshed afterwards.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (Data)
                    {
                        GraphDataItem item = Data.Last();
                        CalculateSingleData(item, Data.ElementAt(Data.Count - 2));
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
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0002 + Constants.TAB + ex));
            }
        }


        public void Plot()
        {

        }

        #region IStudy Members

        /// <summary>
        /// Rebuilds from scratch: clears results and windows, then walks each bar after the first
        /// together with the bar before it.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (Data)
                {
                    ClearResultData();
                    // Index starts at 2 because Data[0] only supplies the previous close for
                    // Data[1]; dataIndex trails by 2, which is the previous bar's position.
                    index = 2;
                    dataIndex = index - 2;
                    foreach (GraphDataItem item in Data.Skip(1))
                    {
                        CalculateSingleData(item, Data.ElementAt(dataIndex));
                        Interlocked.Increment(ref index);
                        dataIndex = index - 2;
                    }
                    // Set even when no bar filled the long window, so it means a pass ran, not
                    // that values exist.
                    HasResultData = true;
                }
                // The snapshot is taken under the resultData lock, the same lock GetMinMaxValue
                // holds while copying.
                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0007 + Constants.TAB + ex));
            }
        }

        /// <summary>
        /// Reads the three periods back from Parameter through the setters, which write them into
        /// Parameter again. A value that does not unbox to int throws, so the method reports
        /// ANERR0008 and returns false. The values are not range-checked.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                SPeriod = (int)Parameter.GetValue("SPeriod");
                MPeriod = (int)Parameter.GetValue("MPeriod");
                LPeriod = (int)Parameter.GetValue("LPeriod");
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0008 + Constants.TAB + ex));
                return false;
            }
        }

        /// <summary>
        /// Turns one bar and its predecessor into a BP/TR pair and pushes it into all six windows.
        /// Once the short, medium and long windows are each full, it stores UO = 100 × (4·BPS +
        /// 2·BPM + BPL) / 7 under the current index. Exceptions go only to ErrorLog, not to
        /// GeneralEvents.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data, GraphDataItem prevData)
        {
            try
            {
                //Formula =(close - (min(low, PREVIOUSCLOSE)))/((max(high, PREVIOUSCLOSE))-(min(low, PREVIOUSCLOSE))).
                decimal BP = (decimal)data.CPrice - (decimal)(prevData.CPrice < data.LPrice ? prevData.CPrice : data.LPrice);
                // BP is close minus the lower of low and previous close; TR is the higher of high
                // and previous close minus that same lower value. With previous close 10, high 12,
                // low 9 and close 11, BP is 11 - 9 = 2 and TR is 12 - 9 = 3; with previous close 8
                // instead, BP is 3 and TR is 4.
                decimal TR = ((decimal)data.HPrice > (decimal)prevData.CPrice ? (decimal)data.HPrice : (decimal)prevData.CPrice) - ((decimal)data.LPrice < (decimal)prevData.CPrice ? (decimal)data.LPrice : (decimal)prevData.CPrice);
                tempBPS.Add(BP);
                tempTRS.Add(TR);
                tempBPM.Add(BP);
                tempTRM.Add(TR);
                tempBPL.Add(BP);
                tempTRL.Add(TR);
                // Medium and long windows are trimmed here on every bar, but the short window only
                // inside the next branch, which runs on every bar once it has reached SPeriod.
                if (tempBPM.Count > MPeriod)
                {
                    tempBPM.RemoveAt(0);
                    tempTRM.RemoveAt(0);
                }
                if (tempBPL.Count > LPeriod)
                {
                    tempBPL.RemoveAt(0);
                    tempTRL.RemoveAt(0);
                }
                if (tempBPS.Count >= SPeriod)
                {
                    if (tempBPS.Count > SPeriod)
                    {
                        tempBPS.RemoveAt(0);
                        tempTRS.RemoveAt(0);
                    }
                    // A zero true-range sum would divide by zero. Instead the previous UO is
                    // stored again, which is 0 if no full value has been computed yet, and the
                    // medium and long values are not computed for this bar.
                    if (tempTRS.Sum() == 0)
                    {
                        lock (resultData[ProcessKey])
                        {
                            resultData[ProcessKey].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                        }
                        lock (dicResultData[ProcessKey])
                        {
                            dicResultData[ProcessKey].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                        }
                        return;
                    }
                    // Ratio of summed buying pressure to summed true range over the short window;
                    // a BP sum of 6 over a TR sum of 10 gives 0.6.
                    decimal BPS = tempBPS.Sum() / tempTRS.Sum();
                    // The medium and long windows are trimmed as each value is added, so they
                    // never hold more than their own period.
                    if (tempBPM.Count >= MPeriod)
                    {
                        if (tempBPM.Count > MPeriod)
                        {
                            tempBPM.RemoveAt(0);
                            tempTRM.RemoveAt(0);
                        }
                        if (tempTRM.Sum() == 0)
                        {
                            lock (resultData[ProcessKey])
                            {
                                resultData[ProcessKey].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                            }
                            lock (dicResultData[ProcessKey])
                            {
                                dicResultData[ProcessKey].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                            }
                            return;
                        }
                        decimal BPM = tempBPM.Sum() / tempTRM.Sum();
                        if (tempBPL.Count >= LPeriod)
                        {
                            if (tempBPL.Count > LPeriod)
                            {
                                tempBPL.RemoveAt(0);
                                tempTRL.RemoveAt(0);
                            }
                            if (tempTRL.Sum() == 0)
                            {
                                lock (resultData[ProcessKey])
                                {
                                    resultData[ProcessKey].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                                }
                                lock (dicResultData[ProcessKey])
                                {
                                    dicResultData[ProcessKey].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                                }
                                return;
                            }
                            decimal BPL = tempBPL.Sum() / tempTRL.Sum();
                            // Weights the three ratios 4:2:1, divides by 7, scales by 100 and
                            // rounds to 2 places (decimal Math.Round defaults to
                            // round-half-to-even). BPS 0.6, BPM 0.5 and BPL 0.4 give 100 × 3.8 / 7
                            // = 54.2857, stored as 54.29.
                            UO = Math.Round(100 * ((4 * BPS) + (2 * BPM) + BPL) / 7, 2);
                            lock (resultData[ProcessKey])
                            {
                                resultData[ProcessKey].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                            }
                            lock (dicResultData[ProcessKey])
                            {
                                dicResultData[ProcessKey].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, (float)UO, false, 0));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog = ex.Message + Environment.NewLine + ex.StackTrace;
            }
        }

        /// <summary>
        /// Empties each result list and dictionary but keeps their keys, so ProcessKey lookups keep
        /// working, then empties the six windows. Index and UO are left as they are; Calculate()
        /// sets index itself.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    foreach (KeyValuePair<string, List<ResultData>> oKVP in resultData)
                    {
                        oKVP.Value.Clear();
                    }
                    foreach (KeyValuePair<string, Dictionary<int, ResultData>> oKVP in dicResultData)
                    {
                        oKVP.Value.Clear();
                    }
                }
                HasResultData = false;
                tempBPS.Clear();
                tempTRS.Clear();
                tempBPM.Clear();
                tempTRM.Clear();
                tempBPL.Clear();
                tempTRL.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0009 + Constants.TAB + ex));
            }
        }

        /// <summary>
        /// Both outputs stay at -9999 when no pass has run or no result falls in range. The range
        /// is inclusive and reaches one past endIndex, so startIndex 10 and endIndex 20 take
        /// indices 10 through 21. The min and max of each key are collected, then the overall
        /// extremes are chosen.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> minMax = new List<float>();
            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
                return;
            // The copy is made under the same lock the calculate paths use when taking their
            // snapshot.
            lock (resultData)
            {
                tempResultData = StudyHelper.CloneResults(resultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> oKVP in tempResultData)
            {
                try
                {
                    if (oKVP.Value.Count > 0)
                    {
                        lock (oKVP.Value)
                        {
                            List<ResultData> tempVol = oKVP.Value.ToList().Where(x => x.Index >= startIndex && x.Index <= endIndex + 1).ToList();
                            if (tempVol != null)
                                if (tempVol.Count() > 0)
                                {
                                    minMax.Add(tempVol.Min(t => t.Result));
                                    minMax.Add(tempVol.Max(t => t.Result));
                                }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnError(this, (SPError.ANERR0004 + Constants.TAB + ex));
                }
            }
            if (minMax.Count > 0)
            {
                minVal = minMax.Min(t => t);
                maxVal = minMax.Max(t => t);
            }
        }

        /// <summary>
        /// Replaces the newest bar with a revised version of it and rewrites that bar's stored
        /// value. An empty Data makes the index assignment throw, reported as ANERR0004.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (Data)
                {
                    Data[Data.Count - 1] = data;
                    if (Data.Count > 1)
                    {
                        UpdatePrevData(data, Data.ElementAt(Data.Count - 2));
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
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0004 + Constants.TAB + ex));
            }
        }
        /// <summary>
        /// Overwrites the newest BP/TR pair in all six windows instead of appending, so the windows
        /// keep their length. UO is recomputed only when each window holds exactly its period. A
        /// zero TR sum returns early and leaves the stored value as it was; empty windows throw,
        /// reported as ANERR0009.
        /// </summary>
        private void UpdatePrevData(GraphDataItem data, GraphDataItem prevData)
        {
            try
            {
                //Formula =(close - (min(low, PREVIOUSCLOSE)))/((max(high, PREVIOUSCLOSE))-(min(low, PREVIOUSCLOSE))).
                decimal BP = (decimal)data.CPrice - (decimal)(prevData.CPrice < data.LPrice ? prevData.CPrice : data.LPrice);
                decimal TR = ((decimal)data.HPrice > (decimal)prevData.CPrice ? (decimal)data.HPrice : (decimal)prevData.CPrice) - ((decimal)data.LPrice < (decimal)prevData.CPrice ? (decimal)data.LPrice : (decimal)prevData.CPrice);
                tempBPS[tempBPS.Count - 1] = BP;
                tempTRS[tempTRS.Count - 1] = TR;
                tempBPM[tempBPM.Count - 1] = BP;
                tempTRM[tempTRM.Count - 1] = TR;
                tempBPL[tempBPL.Count - 1] = BP;
                tempTRL[tempTRL.Count - 1] = TR;
                if (tempBPS.Count == SPeriod)
                {
                    if (tempTRS.Sum() == 0)
                    {
                        return;
                    }
                    decimal BPS = tempBPS.Sum() / tempTRS.Sum();
                    if (tempBPM.Count == MPeriod)
                    {
                        if (tempTRM.Sum() == 0)
                        {
                            return;
                        }
                        decimal BPM = tempBPM.Sum() / tempTRM.Sum();
                        if (tempBPL.Count == LPeriod)
                        {
                            if (tempTRL.Sum() == 0)
                            {
                                return;
                            }
                            decimal BPL = tempBPL.Sum() / tempTRL.Sum();
                            UO = Math.Round(100 * ((4 * BPS) + (2 * BPM) + BPL) / 7, 2);
                            ResultData temp;
                            lock (resultData[ProcessKey])
                            {
                                // The newest bar's result carries index - 1 because AddData
                                // advanced index after storing it. The list entry and the
                                // dictionary entry are separate objects, so each is edited in
                                // place.
                                temp = resultData[ProcessKey].FirstOrDefault(CheckIndex);
                            }
                            if (temp != null)
                            {
                                temp.Time = data.Date.ToString() + " " + data.Time;
                                temp.Result = (float)UO;
                            }
                            if (dicResultData[ProcessKey].ContainsKey(index - 1))
                            {
                                temp = dicResultData[ProcessKey][index - 1];
                                temp.Time = data.Date.ToString() + " " + data.Time;
                                temp.Result = (float)UO;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, (SPError.ANERR0009 + Constants.TAB + ex));
            }
        }
        /// <summary>
        /// Predicate for FirstOrDefault; it reads the index field at the moment of each call.
        /// </summary>
        private bool CheckIndex(ResultData x)
        {
            return x.Index == index - 1;
        }
        #endregion
    }
}
