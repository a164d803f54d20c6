/*
 * Computes a price oscillator by feeding each price bar to two child moving averages built on the
 * same input. One child uses the absolute period and type, the other the percentage period and
 * type. Once the percentage average has a value, each bar stores two points. Under
 * "PriceOscillator" it stores the difference of the two averages, rounded to two places. Under
 * "Signal" it stores that difference as a percent of the percentage average. Results are kept both
 * as ordered lists and as dictionaries keyed by a 1-based bar index; ValidateParamter loads the
 * parameters and builds the children that CalculateSingleData feeds, so Calculate runs it before
 * replaying the bars, while AddData with a single bar extends results incrementally.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using static Pelralix.TradeTiger.Global.Constants;
using System.Linq;
using System.Text;
using System.Threading;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Only fields without NonSerialized are written; under formatter serialization no constructor
    /// or field initializer runs on load, so the bar list and result stores come back null until
    /// reassigned.
    /// </summary>
    [Serializable]
    public class PriceOscillator : IStudy
    {
        /// <summary>
        /// Backing fields for the five parameters; each property setter also writes its value into
        /// Parameter, and ValidateParamter reads all five back from there.
        /// </summary>
        private string input;
        private int aperiod;
        private AverageType atype;
        private int pperiod;
        private AverageType ptype;
        /// <summary>
        /// Position of the next bar to process, counted from 1 since the last reset; it advances
        /// for every bar whether or not a point is stored, so a point's Index is its bar's
        /// position.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// Per-series results in processing order under the keys "PriceOscillator" and "Signal";
        /// ResultData and GetMinMaxValue work from clones of it.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dataA;

        /// <summary>
        /// The same points keyed by bar index and exposed through dicResultData; each index may
        /// appear once per series, which holds because index moves on after every bar and is reset
        /// only together with a clear in Calculate.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dataB;

        /// <summary>
        /// Snapshot of ResultData taken at the end of each Calculate; it stays null, and
        /// LastResultData stays empty, until the first one.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dataC;

        /// <summary>
        /// The bars to process; it also serves as the lock object, through Data, for adding and
        /// replaying bars.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> grData = new List<GraphDataItem>();

        /// <summary>
        /// Child averages on Input: A uses APeriod and AType, P uses PPeriod and PType.
        /// ValidateParamter replaces both with new instances, which drops any bars already fed to
        /// them.
        /// </summary>
        private IStudy tempMvgAvgA = null;
        private IStudy tempMvgAvgP = null;

        /// <summary>
        /// Both series keys are created in each result store up front because CalculateSingleData
        /// indexes them without checking; the closing ValidateParamter reads from a new Parameters,
        /// and any exception it meets is caught and logged inside it.
        /// </summary>
        public PriceOscillator()
        {
            this.Study = StudyType.PriceOscillator;
            this.StudyKey = "PriceOscillator";
            this.DisplayName = "PriceOscillator";
            this.Parameter = new Parameters();
            this.grData = new List<GraphDataItem>();
            this.dataA = new Dictionary<string, List<ResultData>>();
            this.dataA.Add("PriceOscillator", new List<ResultData>());
            this.dataA.Add("Signal", new List<ResultData>());
            this.dataB = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dataB["PriceOscillator"] = new Dictionary<int, ResultData>();
            this.dataB["Signal"] = new Dictionary<int, ResultData>();
            this.ValidateParamter();
        }

        #region IStudy Members

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this.grData;
            }
        }

        /// <summary>
        /// Replaces all bars and empties the results but leaves index and the child averages
        /// untouched; results stay empty until Calculate replays the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.grData)
                {
                    this.grData.Clear();
                    this.grData.AddRange(dataItems);
                    this.ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "AddData | " + ex.ToString());
            }
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return this.dataB;
            }
            set
            {
                this.dataB = value;
            }
        }

        /// <summary>
        /// Each read calls StudyHelper.CloneResults on dataA, so every access, including each one
        /// inside LastValue and NthPrevious, repeats that work; an empty dictionary is returned
        /// while dataA is null.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> res = new Dictionary<string, List<ResultData>>();
                if (this.dataA != null)
                {
                    res = StudyHelper.CloneResults(this.dataA);
                }
                return res;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (this.dataC != null)
                {
                    result = StudyHelper.CloneResults(this.dataC);
                }
                return result;
            }
        }

        /// <summary>
        /// Builds a label of the form PriceOscillator(x,12,y,26,input), where x and y are the first
        /// letters of the AType and PType names and 12 and 26 stand for APeriod and PPeriod.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder name = new StringBuilder();
                name.Append("PriceOscillator").Append("(").Append(this.AType.ToString().Substring(0, 1)).Append(",")
                    .Append(this.APeriod).Append(",").Append(this.PType.ToString().Substring(0, 1)).Append(",")
                    .Append(this.PPeriod).Append(",").Append(this.Input).Append(")");
                return name.ToString();
            }
        }

        [Browsable(false)]
        public string DisplayName { get; private set; }

        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Description("Price variables")]
        public string Input
        {
            get
            {
                return this.input;
            }
            // Storing the value in Parameter as well lets it survive the next ValidateParamter,
            // which reloads every parameter property from Parameter.
            set
            {
                this.input = value;
                this.Parameter.SetValue("Input", value);
            }
        }

        [Category("Parameters")]
        [Description("Absolute period")]
        public int APeriod
        {
            get
            {
                return this.aperiod;
            }
            set
            {
                this.aperiod = value;
                this.Parameter.SetValue("APeriod", value);
            }
        }

        [Category("Parameters")]
        [Description("Absolute type")]
        public AverageType AType
        {
            get
            {
                return this.atype;
            }
            set
            {
                this.atype = value;
                this.Parameter.SetValue("AType", value);
            }
        }

        [Category("Parameters")]
        [Description("Percentage period")]
        public int PPeriod
        {
            get
            {
                return this.pperiod;
            }
            set
            {
                this.pperiod = value;
                this.Parameter.SetValue("PPeriod", value);
            }
        }

        [Category("Parameters")]
        [Description("Percentage type")]
        public AverageType PType
        {
            get
            {
                return this.ptype;
            }
            set
            {
                this.ptype = value;
                this.Parameter.SetValue("PType", value);
            }
        }

        [Browsable(false)]
        public DisplayType DisplayType
        {
            get
            {
                return DisplayType.OffChart;
            }
        }

        [Browsable(false)]
        public StudyType Study { get; set; }

        /// <summary>
        /// Returns the newest Result of the series, or 0 when the series is empty or the key is
        /// unknown, since the KeyNotFoundException is caught and logged; a returned 0 therefore
        /// cannot be told from a real zero.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.ResultData[key].Count > 0)
                {
                    return this.ResultData[key][this.ResultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "LastValue: " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Reads the series named by ProcessKey; the dictionary throws when that key is absent and
        /// Enumerable.Min throws on an empty series, and neither exception is caught here.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return this.ResultData[this.ProcessKey].Min(m => m.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return this.ResultData[this.ProcessKey].Max(m => m.Result);
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        public bool IsProcessKey(string key)
        {
            return this.ProcessKey == key;
        }

        /// <summary>
        /// A value of 0 gives the newest point; any value not smaller than the series count returns
        /// 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                //Nth previous
                if (this.ResultData[key].Count > value)
                {
                    // Example: Count 5, value 2 gives position 2.
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "NthPrevious: " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Appends the bar and computes its points at once, without setting HasResultData or
        /// refreshing the LastResultData snapshot.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.Data)
                {
                    this.Data.Add(data);
                    this.CalculateSingleData(data);
                    // CalculateSingleData has already incremented index for this bar, so a bar
                    // added here advances index by one.
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "AddData | " + ex.ToString());
            }
        }

        /// <summary>
        /// HasResultData becomes true only in this method, which is what lets GetMinMaxValue report
        /// anything; the snapshot for LastResultData is stored in dataC under the dataA lock.
        /// </summary>
        public void Calculate()
        {
            try
            {
                // Index restarts at 1, the existing result lists are cleared and the child
                // averages are created afresh, so a second full run starts from empty results.
                this.index = 1;
                this.ClearResultData();
                this.ValidateParamter();
                lock (this.Data)
                {
                    // Bars are replayed in list order, so point indices follow Data order starting
                    // from 1.
                    this.Data.ForEach(f => this.CalculateSingleData(f));
                }
                this.HasResultData = true;
                lock (this.dataA)
                {
                    this.dataC = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "Csalculate | " + ex.ToString());
            }
        }

        /// <summary>
        /// With lastData true only the final bar of Data is processed, and an empty Data makes Last
        /// throw, which is logged; with false it runs the full Calculate, and either way the
        /// snapshot is refreshed afterwards.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (this.Data)
                    {
                        GraphDataItem item = this.Data.Last();
                        this.CalculateSingleData(item);
                    }
                }
                else
                {
                    this.Calculate();
                }
                lock (this.dataA)
                {
                    this.dataC = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "Calculate | " + ex.ToString());
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Reloads the five parameters from Parameter through the property setters, then builds two
        /// new children, giving A the input with APeriod and AType and P the input with PPeriod and
        /// PType as AvgPeriod and AvgType. A failed lookup or cast stops at that point, is logged
        /// and returns false, leaving the children partly or not at all rebuilt.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.Input = (string)this.Parameter.GetValue("Input");
                this.APeriod = (int)this.Parameter.GetValue("APeriod");
                this.AType = (AverageType)this.Parameter.GetValue("AType");
                this.PPeriod = (int)this.Parameter.GetValue("PPeriod");
                this.PType = (AverageType)this.Parameter.GetValue("PType");

                //validate child study
                this.tempMvgAvgA = new MovingAverage();
                this.tempMvgAvgA.Parameter.Add("Input", new Param(typeof(object), Convert.ChangeType(this.Input, typeof(string))));
                this.tempMvgAvgA.Parameter.Add("AvgPeriod", new Param(typeof(object), Convert.ChangeType(this.APeriod, typeof(int))));
                this.tempMvgAvgA.Parameter.Add("AvgType", new Param(typeof(object), Convert.ChangeType(this.AType, typeof(AverageType))));
                this.tempMvgAvgA.ValidateParamter();

                this.tempMvgAvgP = new MovingAverage();
                this.tempMvgAvgP.Parameter.Add("Input", new Param(typeof(object), Convert.ChangeType(this.Input, typeof(string))));
                this.tempMvgAvgP.Parameter.Add("AvgPeriod", new Param(typeof(object), Convert.ChangeType(this.PPeriod, typeof(int))));
                this.tempMvgAvgP.Parameter.Add("AvgType", new Param(typeof(object), Convert.ChangeType(this.PType, typeof(AverageType))));
                this.tempMvgAvgP.ValidateParamter();

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "ValidateParamter:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Feeds the bar to both children, then stores one point per series only once P has
        /// produced a result; earlier bars store nothing but still advance index, so the first
        /// stored point carries the index of the bar that gave P its first value.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                this.tempMvgAvgA.AddData(data);
                this.tempMvgAvgP.AddData(data);
                if (this.tempMvgAvgP.ResultData[this.tempMvgAvgP.ProcessKey].Count() > 0)
                {
                    // Example: A at 102.347 and P at 100.1 differ by 2.247, which is stored as
                    // 2.25.
                    float resA = (float)Math.Round(this.tempMvgAvgA.LastValue(this.tempMvgAvgA.ProcessKey) - this.tempMvgAvgP.LastValue(this.tempMvgAvgP.ProcessKey), 2);
                    // Signal uses the rounded difference: 100 * 2.25 / 100.1 is about 2.248. This
                    // is float division, so a P value of 0 yields infinity or NaN rather than an
                    // exception.
                    float buffer = 100 * resA / this.tempMvgAvgP.LastValue(this.tempMvgAvgP.ProcessKey);

                    //for PriceOscillator
                    lock (this.dataA["PriceOscillator"])
                    {
                        // Each point's label joins the bar's Date and Time with a space, and the
                        // same index goes into both the list and the dictionary for the series.
                        this.dataA["PriceOscillator"].Add(new ResultData(this.index, data.Date.ToString() + " " + data.Time, resA, false, 0f));
                    }
                    lock (this.dicResultData["PriceOscillator"])
                    {
                        this.dicResultData["PriceOscillator"].Add(this.index, new ResultData(this.index, data.Date.ToString() + " " + data.Time, resA, false, 0f));
                    }

                    //for Signal
                    lock (this.dataA["Signal"])
                    {
                        this.dataA["Signal"].Add(new ResultData(this.index, data.Date.ToString() + " " + data.Time, buffer, false, 0f));
                    }
                    lock (this.dicResultData["Signal"])
                    {
                        this.dicResultData["Signal"].Add(this.index, new ResultData(this.index, data.Date.ToString() + " " + data.Time, buffer, false, 0f));
                    }
                }
                // Reached for every bar that gets this far, stored or not; an exception from an
                // Add above skips this increment.
                Interlocked.Increment(ref this.index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "CalculateSingleData:" + ex.ToString());
            }
        }

        /// <summary>
        /// Because the collections are emptied rather than replaced, anyone holding the dictionary
        /// from dicResultData sees the clear too; index is not reset here.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.ResultData != null)
                {
                    // Clears the dataA lists and the dicResultData lists below in place.
                    foreach (var item in this.dataA.Values)
                    {
                        item.Clear();
                    }
                    foreach (var item in this.dicResultData.Values)
                    {
                        item.Clear();
                    }
                }
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLogOccured(this, "ClearResultData | " + ex.ToString());
            }
        }

        /// <summary>
        /// Both outputs stay -9999 when no full Calculate has run or when no point of either series
        /// falls in range; otherwise they are the minimum and maximum over both series together.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> minMaxList = new List<float>();

            Dictionary<string, List<ResultData>> dicPlotData = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
            {
                return;
            }
            lock (this.dataA)
            {
                dicPlotData = StudyHelper.CloneResults(this.dataA);
            }

            foreach (var item in dicPlotData)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // The range is inclusive and reaches one past endIndex: startIndex 3
                            // and endIndex 5 keep indices 3 to 6.
                            List<ResultData> res = item.Value.ToList().Where(r => r.Index >= startIndex && r.Index <= (endIndex + 1)).ToList();
                            if (res != null)
                            {
                                if (res.Count() > 0)
                                {
                                    minMaxList.Add(res.Min(r => r.Result));
                                    minMaxList.Add(res.Max(r => r.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.ExceptionLogOccured(this, "GetMinMaxValue | " + ex.ToString());
                }
            }
            if (minMaxList.Count() > 0)
            {
                minVal = minMaxList.Min();
                maxVal = minMaxList.Max();
            }
        }

        public void UpdateData(GraphDataItem data)
        {
        }

        #endregion IStudy Members
    }
}
