/*
 * Computes a bear-power series, each bar's LPrice minus an exponential moving average of the same
 * input over Period, using a MovingAverage study that ValidateParamter builds and that must exist
 * before any calculation. Bars arrive through AddData: a single bar is calculated at once, while a
 * whole list is only stored until Calculate replays it. UpdateData rewrites the newest bar's value
 * in place. Results live in two parallel stores under one line key, an ordered list in es and an
 * index-keyed dictionary in dicResultData, and both are written together. A shared 1-based index
 * counter numbers entries by bar position; ClearResultData and Calculate reset it, and each
 * calculated bar advances it.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class ElderRayBearPower : IStudy
    {
        #region fields
        /// <summary>
        /// Holds only the most recently computed value; each calculation overwrites it before it is
        /// stored.
        /// </summary>
        private decimal erBearVal;
        /// <summary>
        /// The EMA study stays null until ValidateParamter runs, so calculations before that throw
        /// inside CalculateSingleData, are logged, and add nothing.
        /// </summary>
        private IStudy ERAvg;
        /// <summary>
        /// 1-based position of the next bar to be calculated; it is incremented after each
        /// calculated bar, so the newest written entry sits at index - 1, which UpdateResultData
        /// depends on.
        /// </summary>
        private int index = 1;
        private int period = 13;
        private string input;
        /// <summary>
        /// Key of the single output line in es and dicResultData; the constructor also makes it
        /// StudyKey, so the two name the same entries.
        /// </summary>
        private string ERBearLine = "ElderRayBearPower";


        /// <summary>
        /// Input bars; also the lock object for calculation, so calculating paths take this lock
        /// first and the per-line locks second.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> A = new List<GraphDataItem>();

        [NonSerialized]
        private Dictionary<string, List<ResultData>> es;

        /// <summary>
        /// Stays null until Calculate, Calculate(bool) or UpdateData runs, so LastResultData is
        /// empty before then.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> et;

        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> eu;

        #endregion

        #region constructor
        /// <summary>
        /// Both result stores are created with an entry for the line key, so the indexers in
        /// CalculateSingleData and UpdateResultData find them; ERAvg is left null.
        /// </summary>
        public ElderRayBearPower()
        {
            Study = StudyType.ElderRayBear;
            StudyKey = ERBearLine;
            Parameter = new Parameters();
            A = new List<GraphDataItem>();
            es = new Dictionary<string, List<ResultData>>();
            es[ERBearLine] = new List<ResultData>();
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData[ERBearLine] = new Dictionary<int, ResultData>();
        }
        #endregion

        #region public

        #region Properties

        #region Parameters

        [DisplayName("Period"), Description("Period"), Category("Parameters")]
        public int Period
        {
            get { return period; }
            // The value is mirrored into Parameter, which is where ValidateParamter reads it back
            // from.
            set 
            { 
                period = value;
                this.Parameter.SetValue("Period", value);
            }
        }

        #endregion

        [Browsable(false)]public string StudyKey { get; private set; }

        [Browsable(false)]
        public string DisplayName { get { return "BearPower"; } }

        [Browsable(false)]
        public string StudyName { get { return "BearPower(" + period + ")"; } }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [Browsable(false)]
        public StudyType Study { get; set; }

        [Browsable(false)]
        public DisplayType DisplayType { get { return DisplayType.OffChart; } }

        [Category("Parameters")]
        public string Input
        {
            get { return input; }
            set { input = value; }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]public string ErrorLog { get; set; }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// On an empty result list LINQ's Min and Max throw InvalidOperationException, so these
        /// need at least one entry.
        /// </summary>
        [Browsable(false)] 
        public float MinValue
        {
            get { return ResultData[StudyKey].Min(r => r.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return ResultData[StudyKey].Max(r => r.Result); }
        }

        /// <summary>
        /// Graph Data for the calculation.
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.A; }
        }

        /// <summary>
        /// ResultData. Collection of ResultData for each Line.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            // Only the key-to-list map is copied; the lists themselves are shared with es, so
            // changes callers make to them, as ClearResultData does, reach the stored data.
            get
            {
                Dictionary<string, List<ResultData>> ret = new Dictionary<string, List<ResultData>>();
                if (es != null)
                    ret = es.ToDictionary(e => e.Key, e => e.Value);
                return ret;
            }
        }

        /// <summary>
        /// Last ResultData. Collection of ResultData for each Line.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> ret = new Dictionary<string, List<ResultData>>();
                if (et != null)
                    ret = et.ToDictionary(e => e.Key, e => e.Value);
                return ret;
            }
        }

        /// <summary>
        /// Result Data for each range.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return eu; }
            set { eu = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads Period from the parameter fields and builds a fresh EMA study over the same input
        /// and period. It returns whether the EMA took its parameters and passed its own validation,
        /// or false when an exception is thrown.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                // The cast throws if the Period parameter is absent or not an int, which lands in
                // the catch and returns false.
                Period = (int)Parameter.GetValue("Period");

                // Each call replaces the EMA and loses its accumulated state, while the bear-power
                // results are not cleared here.
                this.ERAvg = new MovingAverage();
                bool inputSet = this.ERAvg.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType(this.Parameter.GetValue("Input"), typeof(string))));

                bool periodSet = this.ERAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), Convert.ChangeType(this.Period, typeof(int))));

                // The average type is fixed to exponential; only input and period come from this
                // study's parameters.
                bool averageTypeSet = this.ERAvg.Parameter.Add("AvgType", new Param(typeof(AverageType), Convert.ChangeType(AverageType.Exponential, typeof(AverageType))));

                bool validated = this.ERAvg.ValidateParamter();

                return inputSet && periodSet && averageTypeSet && validated;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while ValidateParamter" + ex.ToString());
                return false;
            }
        }

        public void AddData(GraphDataItem data)
        {
            try
            {
                // The bar is calculated with the current index before index advances, keeping
                // entry indexes equal to 1-based bar positions.
                lock (this.Data)
                {
                    this.Data.Add(data);
                    CalculateSingleData(data);
                    index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while AddData" + ex.ToString());
            }
        }

        /// <summary>
        /// The stored bars are replaced without calculating anything; Calculate must run afterwards
        /// to build results from them.
        /// </summary>
        public void AddData(List<GraphDataItem> data)
        {
            try
            {
                lock (this.Data)
                {
                    this.Data.Clear();
                    this.Data.AddRange(data);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while AddData" + ex.ToString());
            }
        }

        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.Data)
                {
                    // The newest bar is replaced rather than a new one added, and its result is
                    // then rewritten in place.
                    this.Data[this.Data.Count - 1] = data;
                    if (this.Data.Count > 0)
                    {
                        UpdateResultData(data);
                        this.HasResultData = true;
                    }
                }
                // et becomes a new key map over the same live lists.
                lock (this.es)
                    this.et = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while UpdateData" + ex.ToString());
            }
        }

        public void Calculate()
        {
            try
            {
                lock (this.Data)
                {
                    // Clearing also resets the EMA, so replaying every bar from index 1 rebuilds
                    // both series from the start.
                    ClearResultData();
                    index = 1;
                    Data.ForEach(d =>
                    {
                        CalculateSingleData(d);
                        index++;
                    });
                    this.HasResultData = true;
                }
                lock (this.es)
                    this.et = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while Calculate" + ex.ToString());
            }
        }

        /// <summary>
        /// When lastData is true, only the newest bar is calculated and appended, and index is
        /// advanced. When it is false, everything is recalculated.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                // Only the last bar is calculated, which fits a bar already in Data but not yet
                // calculated; a bar added through the single-item AddData was already calculated
                // and would get a second entry. HasResultData is not set on this path.
                if (lastData)
                {
                    lock (this.Data)
                    {
                        GraphDataItem _data = this.Data.Last();
                        CalculateSingleData(_data);
                        index++;
                    }
                }
                else
                    Calculate();

                lock (this.es)
                    this.et = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while Calculate" + ex.ToString());
            }
        }

        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                ERAvg.AddData(data);
  
                // Bars before the EMA has any result get no entry, yet the caller still advances
                // index, so later entries keep their bar positions and the early ones are absent
                // rather than zero.
                if (ERAvg.ResultData[ERAvg.StudyKey].Count > 0)
                {
                    // For example, LPrice 98.50 with an EMA of 100.00 gives -1.50. If a value
                    // cannot be converted to decimal, the exception is logged and nothing is
                    // written for this bar.
                    erBearVal = (decimal)data.LPrice - ((decimal)ERAvg.LastValue(ERAvg.StudyKey));
                    lock (es[ERBearLine])
                    {
                        // The list and the dictionary each get their own ResultData object, so an
                        // update has to change both; an existing dictionary entry at the same
                        // index is overwritten.
                        es[ERBearLine].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)erBearVal, false, 0));
                    }
                    lock (dicResultData[ERBearLine])
                    {
                        dicResultData[ERBearLine][index] = new ResultData(index, data.Date.ToString() + " " + data.Time, (float)erBearVal, false, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while CalculateSingleData" + ex.ToString());
            }
        }

        private void UpdateResultData(GraphDataItem data)
        {
            try
            {
                // The EMA revises its own newest value first, so the difference below uses the
                // updated average.
                ERAvg.UpdateData(data);
                if (ERAvg.ResultData[ERAvg.StudyKey].Count > 0)
                {
                    erBearVal = (decimal)data.LPrice - ((decimal)ERAvg.LastValue(ERAvg.StudyKey));
                    ResultData ll;
                    lock (es[ERBearLine])
                    {
                        // index was advanced past the newest bar, so index - 1 is that bar's
                        // entry; if that bar had no entry, nothing in the list changes.
                        ll = es[ERBearLine].FirstOrDefault(l => l.Index == index - 1);
                    }
                    if (ll != null)
                    {
                        ll.Time = data.Date.ToString() + " " + data.Time;
                        ll.Result = (float)erBearVal;
                    }
                    if (dicResultData[ERBearLine].ContainsKey(index - 1))
                    {
                        // StudyKey equals ERBearLine, so this is the dictionary just checked.
                        ll = dicResultData[this.StudyKey][index - 1];
                        ll.Time = data.Date.ToString() + " " + data.Time;
                        ll.Result = (float)erBearVal;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while Updating Result data " + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            float retValue = 0;
            return retValue;
        }

        /// <summary>
        /// An empty list returns 0, and a missing key throws inside the try and also yields 0, so a
        /// real zero cannot be told apart from no data.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.ResultData[key].Count > 0)
                {
                    return this.ResultData[key][this.ResultData[key].Count - 1].Result;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString() ?? "");
                return 0;
            }
        }

        /// <summary>
        /// A value of 0 returns the last entry and 1 returns the one before it. When the count is
        /// value or less, 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (this.ResultData[key].Count > value)
                {
                    // For example, with 5 entries and value 1, ElementAt(3) returns the fourth
                    // entry, one before the last.
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error in NthPrevious" + ex.ToString());
                return 0;
            }
        }

        public void Plot()
        {

        }

        /// <summary>
        /// This is a substring test on the ProcessKey string, so a key matching any part of it
        /// counts; a null ProcessKey throws and is not caught.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Contains(key);
        }
        #region Internal Methods
        public void ClearResultData()
        {
            try
            {
                // ResultData returns a new map over the same lists as es, so clearing these lists
                // empties es itself; the keys remain, so later Add calls still find their list.
                if (this.ResultData != null)
                {
                    foreach (List<ResultData> l in this.ResultData.Values)
                    {
                        l.Clear();
                    }
                }
                foreach (Dictionary<int, ResultData> d in this.dicResultData.Values)
                {
                    d.Clear();
                }
                this.HasResultData = false;
                index = 1;
                #region Implement if Use EMA
                if (this.ERAvg != null)
                {
                    // The cast holds because ValidateParamter only assigns a MovingAverage to
                    // ERAvg.
                    this.ERAvg.ClearResultData();
                    ((MovingAverage)this.ERAvg).ErrorLog = null;
                }
                #endregion
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Error while ClearResultData" + ex.ToString());
            }
        }

        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs stay at -9999 when there is no result data or no entry falls in the
            // range.
            minVal = -9999;
            maxVal = -9999;
            List<float> mMinMaxVals = new List<float>();

            Dictionary<string, List<ResultData>> plotablePoints = new Dictionary<string, List<ResultData>>();

            if (this.HasResultData)
            {
                lock (this.es)
                {
                    plotablePoints = this.ResultData.ToDictionary(d => d.Key, d => d.Value);
                }
                foreach (KeyValuePair<string, List<ResultData>> pair in plotablePoints)
                {
                    try
                    {
                        if (pair.Value.Count > 0)
                        {
                            lock (pair.Value)
                            {
                                // The range is inclusive and reaches one index past endIndex, so
                                // startIndex 10 and endIndex 20 take entries 10 through 21. The
                                // list is copied under its lock before filtering.
                                var mMinMax = pair.Value.ToList()
                                    .Where(v => v.Index >= startIndex && v.Index <= endIndex + 1)
                                    .ToList();

                                if (mMinMax != null)
                                {
                                    if (mMinMax.Count() > 0)
                                    {
                                        // Each line contributes its own minimum and maximum, and
                                        // the overall extremes come from these; a line that throws
                                        // is logged and skipped.
                                        mMinMaxVals.Add(mMinMax.Min(z => z.Result));
                                        mMinMaxVals.Add(mMinMax.Max(z => z.Result));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteToLog(this, ex.ToString() ?? "");
                    }

                }
            }
            if (mMinMaxVals.Count > 0)
            {
                minVal = mMinMaxVals.Min();
                maxVal = mMinMaxVals.Max();
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
