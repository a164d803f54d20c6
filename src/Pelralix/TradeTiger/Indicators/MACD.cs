/*
 * Computes a MACD-style study from a series of chart bars. A short and a long moving average are
 * fed each bar, and their difference becomes the main line. A third moving average of that
 * difference gives a second line, and the difference minus that average gives a third. Results are
 * kept per output key, both as ordered lists and as dictionaries keyed by a running bar index.
 * ValidateParamter must run first because it builds the three averages from Parameter;
 * AddData(item) and Calculate then append results, UpdateData rewrites the last bar's results in
 * place, and ClearResultData resets everything for a full recalculation.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

#endregion

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Implements IStudy by combining three nested averages; which outputs it fills depends on the
    /// Study value passed to the constructor.
    /// </summary>
    [Serializable]
    public class MACD : IStudy
    {
        #region Declaration
        private string key;
        private string displayname;
        /// <summary>
        /// Average of the Input series over ShortPeriod, rebuilt on every ValidateParamter call.
        /// </summary>
        private IStudy SMvgAvg;
        /// <summary>
        /// Average of the Input series over LongPeriod, rebuilt on every ValidateParamter call.
        /// </summary>
        private IStudy LMvgAvg;
        /// <summary>
        /// Average over Period of the short-minus-long difference, which reaches it through each
        /// bar's CPrice.
        /// </summary>
        private IStudy MvgAvg;

        private Parameters param;
        /// <summary>
        /// One-based number of the next bar to process. Every processed bar increments it whether
        /// or not a result was produced, so result Index values match bar positions counted since
        /// the last ClearResultData.
        /// </summary>
        private int index = 1;
        [NonSerialized]
        private readonly Dictionary<string, List<ResultData>> dicOutputData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dictResultData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastOutputData;
        [NonSerialized]
        private List<GraphDataItem> dataItems = new List<GraphDataItem>();

        private Constants.AverageType avgType;
        private Constants.AverageType shortType;
        private Constants.AverageType longType;
        private uint period;
        private uint shortPeriod;
        private uint longPeriod;
        private string input;
        private bool isHistoEmbedded;
        #endregion

        #region Constructor
        /// <summary>
        /// For MACD, three outputs are registered: the main line under Key_Cross, the averaged line
        /// under Key_High and their difference under Key_Low. Any other study type registers only
        /// Key_Low and makes it the primary key, so StudyKey, MinValue, MaxValue and the min/max
        /// lists then refer to that line.
        /// </summary>
        public MACD(Constants.StudyType study)
        {
            Study = study;
            param = new Parameters();
            dataItems = new List<GraphDataItem>();
            dicOutputData = new Dictionary<string, List<ResultData>>();
            dictResultData = new Dictionary<string, Dictionary<int, ResultData>>();

            if (Study == Constants.StudyType.MACD)
            {
                key = Constants.Key_Cross;
                displayname = Constants.DisplayName_Cross;
                dicOutputData.Add(key, new List<ResultData>());
                dicOutputData.Add(Constants.Key_High, new List<ResultData>());
                dicOutputData.Add(Constants.Key_Low, new List<ResultData>());
                dictResultData.Add(key, new Dictionary<int, ResultData>());
                dictResultData.Add(Constants.Key_High, new Dictionary<int, ResultData>());
                dictResultData.Add(Constants.Key_Low, new Dictionary<int, ResultData>());
            }
            else
            {
                key = Constants.Key_Low;
                displayname = Constants.DisplayName_Low;
                dicOutputData.Add(key, new List<ResultData>());
                dictResultData.Add(key, new Dictionary<int, ResultData>());
            }
        }
        #endregion

        #region Properties

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dictResultData; }
            set { dictResultData = value; }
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
            get { return dataItems; }
        }

        /// <summary>
        /// Replaces the stored bars with the given list without computing any results; Calculate()
        /// then runs them through the averages. Holding the lock on the stored list keeps Calculate
        /// and UpdateData from seeing a half-replaced list.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.dataItems)
                {
                    this.dataItems.Clear(); // Clear the existing Data
                    this.dataItems.AddRange(dataItems); // Add to Study
                    Plot();
                }
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:AddData(): " + Exception.ToString());
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [DisplayName("Avg Type")]
        [Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get { return avgType; }
            set
            {
                avgType = value;
                // Each setter also writes the value into Parameter, which is where
                // ValidateParamter reads it back from.
                Parameter.SetValue("AverageType", value);
            }
        }

        [Description("Value should be Min 2 to Max 1000")]
        [DisplayName("Avg Period")]
        [Category("Parameters")]
        public uint Period
        {
            get { return period; }
            set
            {
                // An out-of-range value is dropped and the current period kept and written back to
                // Parameter. For example, with period 12, setting 1 or 1001 leaves 12; before any
                // valid assignment the field is 0 and stays 0.
                if (value < 2 || value > 1000)
                {
                    value = period;
                }
                period = value;
                Parameter.SetValue("AveragePeriod", value);
            }
        }

        [DisplayName("Short Type")]
        [Category("Parameters")]
        public Constants.AverageType ShortType
        {
            get { return shortType; }
            set
            {
                shortType = value;
                Parameter.SetValue("ShortType", value);
            }
        }

        [Description("Value should be Min 2 to Max 1000")]
        [DisplayName("Short Period")]
        [Category("Parameters")]
        public uint ShortPeriod
        {
            get { return shortPeriod; }
            set
            {
                // Same rule as Period: an out-of-range value keeps the current short period.
                if (value < 2 || value > 1000)
                {
                    value = shortPeriod;
                }
                shortPeriod = value;
                Parameter.SetValue("ShortPeriod", value);
            }
        }
        [DisplayName("Long Type")]
        [Category("Parameters")]
        public Constants.AverageType LongType
        {
            get { return longType; }
            set
            {
                longType = value;
                Parameter.SetValue("LongType", value);
            }
        }

        [Description("Value should be Min 2 to Max 1000")]
        [DisplayName("Long Period")]
        [Category("Parameters")]
        public uint LongPeriod
        {
            get { return longPeriod; }
            set
            {
                // Same rule as Period: an out-of-range value keeps the current long period.
                if (value < 2 || value > 1000)
                {
                    value = longPeriod;
                }
                longPeriod = value;
                Parameter.SetValue("LongPeriod", value);
            }
        }

        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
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
        public bool IsHistoEmbedded
        {
            get
            {
                return isHistoEmbedded;
            }
            set
            {
                isHistoEmbedded = value;
                Parameter.SetValue("IsHistoEmbedded", value);
            }
        }
        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            // Always drawn in its own panel rather than over the price chart.
            get { return Constants.DisplayType.OffChart; }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sbName = new StringBuilder();

                try
                {
                    // Builds a label of the form
                    // Study(type,Period,type,shortPeriod,type,longPeriod,input), where each
                    // average type is shortened to the first character of its enum name. A failure
                    // is reported and whatever was appended so far is returned.
                    sbName.Append(Study.ToString() + Constants.OpenBracket)
                        .Append(avgType.ToString().Substring(0, 1)).Append(Constants.Comma)
                        .Append(Period).Append(Constants.Comma)
                        .Append(shortType.ToString().Substring(0, 1)).Append(Constants.Comma)
                        .Append(shortPeriod).Append(Constants.Comma)
                        .Append(longType.ToString().Substring(0, 1)).Append(Constants.Comma)
                        .Append(longPeriod).Append(Constants.Comma)
                        .Append(input).Append(Constants.CloseBracket);

                }
                catch (Exception Exception)
                {
                    GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:StudyName: " + Exception.ToString());
                }
                return sbName.ToString();
            }
        }

        #region Template
        public float LastValue(string key)
        {
            try
            {
                // Returns the newest result under the key, or 0 when that list is empty; an
                // unknown key throws inside the try, is reported, and also yields 0.
                return dicOutputData[key].Count > 0 ? dicOutputData[key][dicOutputData[key].Count - 1].Result : 0;
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:LastValue: " + Exception.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            // Only the primary key's output counts: the main line for MACD, the difference line
            // otherwise.
            get { return dicOutputData[key].Min(m => m.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return dicOutputData[key].Max(m => m.Result); }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // A new dictionary is returned each time, but it holds the live lists, so clearing
                // or appending to them changes the study's own results.
                Dictionary<string, List<ResultData>> dicTemp = new Dictionary<string, List<ResultData>>();
                if (dicOutputData != null)
                {
                    dicTemp = new Dictionary<string, List<ResultData>>(dicOutputData);
                }
                return dicTemp;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dicTemp = new Dictionary<string, List<ResultData>>();
                if (lastOutputData != null)
                {
                    dicTemp = new Dictionary<string, List<ResultData>>(lastOutputData);
                }
                return dicTemp;
            }
        }

        [Browsable(false)]
        public Boolean HasResultData { get; private set; }

        [Browsable(false)]
        public string CalculateKey
        {
            get { return calculateKey; }
            set { calculateKey = value; }
        }
        private string calculateKey = string.Empty;
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Exact, case-sensitive comparison with ProcessKey.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                // Counts back from the newest entry: 0 gives the last result and 1 the one before.
                // For example, with 5 results and value 2 it reads position 2, the third from the
                // end; with value 5 or more it returns 0.
                return dicOutputData[key].Count > value ? dicOutputData[key].ElementAt(dicOutputData[key].Count - (value + 1)).Result : 0;
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:NthPrevious: " + Exception.ToString());
                return 0;
            }
        }

        public bool IsToCalculate(string calculateKey)
        {
            // Substring match against CalculateKey, which starts empty, so until it is set only an
            // empty argument matches.
            return CalculateKey.Contains(calculateKey);
        }

        /// <summary>
        /// Appends one bar and computes its results at once. index is incremented only after the
        /// calculation, so the entries created for this bar carry the pre-increment number.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.dataItems)
                {
                    this.dataItems.Add(graphDataItem);
                }
                DoCalculationWithHistData(graphDataItem);
                index++;
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:AddData(): " + Exception.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0.0f;
        }

        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Reads every parameter from Parameter and rebuilds the three nested averages, discarding
        /// any state they held. Returns false only when reading, converting or building throws.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = (string)Parameter.GetValue("Input");
                period = Convert.ToUInt32(Parameter.GetValue("AveragePeriod").ToString());
                avgType = (Constants.AverageType)Parameter.GetValue("AverageType");

                //Short
                shortType = (Constants.AverageType)Parameter.GetValue("ShortType");
                shortPeriod = Convert.ToUInt32(Parameter.GetValue("ShortPeriod").ToString());
                // The short and long averages both read the configured Input series.
                SMvgAvg = new MovingAverage();
                bool ss = SMvgAvg.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType(input, typeof(string))));
                bool s = SMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(uint), Convert.ChangeType(shortPeriod, typeof(uint))));
                bool s1 = SMvgAvg.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), Convert.ChangeType(shortType, typeof(Constants.AverageType))));
                bool s2 = SMvgAvg.ValidateParamter();

                //Long
                longType = (Constants.AverageType)Parameter.GetValue("LongType");
                longPeriod = Convert.ToUInt32(Parameter.GetValue("LongPeriod").ToString());
                LMvgAvg = new MovingAverage();
                bool sl = LMvgAvg.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType(input, typeof(string))));
                bool s2l = LMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(uint), Convert.ChangeType(longPeriod, typeof(uint))));
                bool s1l = LMvgAvg.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), Convert.ChangeType(longType, typeof(Constants.AverageType))));
                bool s2s = LMvgAvg.ValidateParamter();

                //MACD
                AvgType = (Constants.AverageType)Parameter.GetValue("AverageType");
                period = Convert.ToUInt32(Parameter.GetValue("AveragePeriod").ToString());
                // Its input is Constants.Close, while the calculation methods pass it bars whose
                // CPrice has been replaced by the short-minus-long value.
                MvgAvg = new MovingAverage();
                bool s3 = MvgAvg.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType(Constants.Close, typeof(string))));
                bool s4 = MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(uint), Convert.ChangeType(period, typeof(uint))));
                bool s5 = MvgAvg.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), Convert.ChangeType(this.AvgType, typeof(Constants.AverageType))));
                bool s6 = MvgAvg.ValidateParamter();

                return true;
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:ValidateParamter(): " + Exception.ToString());
                return false;
            }
        }

        /// <summary>
        /// With lastData true, only the newest stored bar is run through the calculation and index
        /// advances; with false, no new results are produced here. In both cases lastOutputData is
        /// refreshed afterwards.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    if (dataItems.Count > 0)
                    {
                        GraphDataItem data = null;

                        lock (dataItems)
                            data = dataItems.Last();

                        DoCalculationWithHistData(data);
                        index++;
                    }
                }
                else
                {
                    Plot();
                }

                // The snapshot is taken under the output lock so it never sees keys being replaced
                // mid-copy.
                lock (dicOutputData)
                {
                    this.lastOutputData = new Dictionary<string, List<ResultData>>(dicOutputData);
                }
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:Calculate(bool): " + Exception.ToString());
            }
        }

        /// <summary>
        /// Runs every stored bar, in order, through DoCalculationWithHistData while holding the
        /// data lock. It does not clear previous outputs or reset index, so ClearResultData must
        /// come first for a full recalculation, otherwise a second set of results is appended with
        /// higher indexes.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (dataItems)
                {
                    Plot();
                    if (dataItems.Count > 0)
                    {
                        dataItems.ForEach(CalculateHistDataItem);
                        // Becomes true only when at least one bar was processed; GetMinMaxValue
                        // returns its defaults until then.
                        HasResultData = true;
                    }
                }

                lock (dicOutputData)
                {
                    this.lastOutputData = new Dictionary<string, List<ResultData>>(dicOutputData);
                }
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:Calculate(): " + Exception.ToString());
                HasResultData = false;
            }
        }

        private void CalculateHistDataItem(GraphDataItem dataItem)
        {
            DoCalculationWithHistData(dataItem);
            index++;
        }

        /// <summary>
        /// Order matters: each average receives the bar while CPrice still holds the bar's own
        /// price, then CPrice is overwritten with short minus long and the same bar goes to the
        /// signal average. Outputs appear only once both averages have results, and the second and
        /// third lines only once the signal average has results too. For example, short 10.5 and
        /// long 10.0 give 0.5 on the main line; a signal value of 0.3 then gives Key_High 0.3 and
        /// Key_Low 0.2.
        /// </summary>
        private void DoCalculationWithHistData(GraphDataItem dataItem)
        {
            try
            {
                SMvgAvg.AddData(dataItem);
                LMvgAvg.AddData(dataItem);
                if (SMvgAvg.ResultData[SMvgAvg.StudyKey].Count > 0)
                {
                    if (LMvgAvg.ResultData[LMvgAvg.StudyKey].Count > 0)
                    {
                        float outputData = SMvgAvg.LastValue(SMvgAvg.StudyKey) - LMvgAvg.LastValue(LMvgAvg.StudyKey);
                        if (Study == Constants.StudyType.MACD)
                        {
                            lock (dicOutputData[key])
                            {
                                // The label is the bar's time, the separator constant, then its
                                // date, and the list and dictionary each get their own ResultData
                                // object with the same values.
                                dicOutputData[key].Add(new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, outputData, false, 0f));
                            }
                            lock (dictResultData[key])
                            {
                                dictResultData[key].Add(index, new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, outputData, false, 0f));
                            }
                        }
                        // This changes the caller's bar, which is also the object stored in
                        // dataItems, so after the call its CPrice holds the main-line value.
                        dataItem.CPrice = outputData;
                        MvgAvg.AddData(dataItem);
                        if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                        {
                            if (Study == Constants.StudyType.MACD)
                            {
                                lock (dicOutputData[Constants.Key_High])
                                {
                                    dicOutputData[Constants.Key_High].Add(new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, MvgAvg.LastValue(MvgAvg.StudyKey), false, 0f));
                                }
                                lock (dictResultData[Constants.Key_High])
                                {
                                    dictResultData[Constants.Key_High].Add(index, new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, MvgAvg.LastValue(MvgAvg.StudyKey), false, 0f));
                                }

                                lock (dicOutputData[Constants.Key_Low])
                                {
                                    dicOutputData[Constants.Key_Low].Add(new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, (outputData - MvgAvg.LastValue(MvgAvg.StudyKey)), false, 0f));
                                }
                                lock (dictResultData[Constants.Key_Low])
                                {
                                    dictResultData[Constants.Key_Low].Add(index, new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, (outputData - MvgAvg.LastValue(MvgAvg.StudyKey)), false, 0f));
                                }
                            }
                            else
                            {
                                lock (dicOutputData[Constants.Key_Low])
                                {
                                    dicOutputData[Constants.Key_Low].Add(new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, (outputData - MvgAvg.LastValue(MvgAvg.StudyKey)), false, 0f));
                                }
                                lock (dictResultData[Constants.Key_Low])
                                {
                                    dictResultData[Constants.Key_Low].Add(index, new ResultData(index, dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date, (outputData - MvgAvg.LastValue(MvgAvg.StudyKey)), false, 0f));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:DoCalculationWithHistData(): " + Exception.ToString());
            }
        }
        /// <summary>
        /// Recomputes the last bar's results after UpdateData replaced it. Both averages update
        /// their latest value, and the entries whose Index is index - 1, the most recently numbered
        /// bar, get the new label and values instead of new entries being added.
        /// </summary>
        private void DoCalculationWithNewTick(GraphDataItem dataItem)
        {
            try
            {
                SMvgAvg.UpdateData(dataItem);
                LMvgAvg.UpdateData(dataItem);
                if (SMvgAvg.ResultData[SMvgAvg.StudyKey].Count > 0)
                {
                    if (LMvgAvg.ResultData[LMvgAvg.StudyKey].Count > 0)
                    {
                        float outputData = SMvgAvg.LastValue(SMvgAvg.StudyKey) - LMvgAvg.LastValue(LMvgAvg.StudyKey);
                        if (Study == Constants.StudyType.MACD)
                        {
                            ResultData obj;
                            lock (dicOutputData[key])
                            {
                                obj = (dicOutputData[key].FirstOrDefault(s => s.Index == index - 1));
                                if (obj != null)
                                {
                                    obj.Time = dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date;
                                    obj.Result = outputData;
                                }
                            }
                        }
                        dataItem.CPrice = outputData;
                        MvgAvg.UpdateData(dataItem);
                        if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                        {
                            ResultData obj;
                            if (Study == Constants.StudyType.MACD)
                            {
                                lock (dicOutputData[Constants.Key_Low])
                                {
                                    obj = (dicOutputData[Constants.Key_High].FirstOrDefault(s => s.Index == index - 1));
                                }
                                if (obj != null)
                                {
                                    obj.Time = dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date;
                                    obj.Result = MvgAvg.LastValue(MvgAvg.StudyKey);
                                }
                                // The dictionary indexer throws KeyNotFoundException when no entry
                                // exists for index - 1; the catch below reports it and the
                                // remaining updates are skipped.
                                obj = dictResultData[Constants.Key_High][index - 1];
                                if (obj != null)
                                {
                                    obj.Time = dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date;
                                    obj.Result = MvgAvg.LastValue(MvgAvg.StudyKey);
                                }
                            }
                            lock (dicOutputData[Constants.Key_Low])
                            {
                                obj = (dicOutputData[Constants.Key_Low].FirstOrDefault(s => s.Index == index - 1));
                            }
                            if (obj != null)
                            {
                                obj.Time = dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date;
                                obj.Result = (outputData - MvgAvg.LastValue(MvgAvg.StudyKey));
                            }
                            obj = dictResultData[Constants.Key_Low][index - 1];
                            if (obj != null)
                            {
                                obj.Time = dataItem.Time.ToString() + Constants.StudyValueLabelSeperator + dataItem.Date;
                                obj.Result = (outputData - MvgAvg.LastValue(MvgAvg.StudyKey));
                            }
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:DoCalculationWithNewTick(): " + Exception.ToString());
            }
        }
        public void Plot()
        {
        }

        /// <summary>
        /// Returns every entry of the primary output equal to its minimum, so ties give several
        /// entries. An empty list returns an empty list because the predicate is never evaluated;
        /// null comes back only if something throws.
        /// </summary>
        public List<ResultData> MinValueData()
        {
            try
            {
                return dicOutputData[key].Where(m => m.Result == dicOutputData[key].Min(n => n.Result)).ToList();
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:MinValueData(): " + Exception.ToString());
                return null;
            }
        }

        /// <summary>
        /// Same as MinValueData but for the maximum, including ties and the empty-list case.
        /// </summary>
        public List<ResultData> MaxValueData()
        {
            try
            {
                return dicOutputData[key].Where(m => m.Result == dicOutputData[key].Max(n => n.Result)).ToList();
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:MaxValueData(): " + Exception.ToString());
                return null;
            }
        }

        /// <summary>
        /// Clears each live output list, which also empties lastOutputData's lists since they are
        /// the same objects. It then resets index to 1, replaces the per-index dictionaries and
        /// clears the nested averages. Periods of 0 are raised to 1.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (ResultData != null)
                {
                    foreach (var pair in ResultData.Values)
                    {
                        pair.Clear();
                    }

                    index = 1;
                    longPeriod = (longPeriod == 0) ? 1 : longPeriod;
                    shortPeriod = (shortPeriod == 0) ? 1 : shortPeriod;
                    period = (period == 0) ? 1 : period;
                    if (Study == Constants.StudyType.MACD)
                    {
                        ResultData[key] = new List<ResultData>();
                        ResultData[Constants.Key_High] = new List<ResultData>();
                        ResultData[Constants.Key_Low] = new List<ResultData>();
                        dictResultData[key] = new Dictionary<int, ResultData>();
                        dictResultData[Constants.Key_High] = new Dictionary<int, ResultData>();
                        dictResultData[Constants.Key_Low] = new Dictionary<int, ResultData>();
                    }
                    else
                    {
                        ResultData[key] = new List<ResultData>();
                        dictResultData[key] = new Dictionary<int, ResultData>();
                    }

                    if (SMvgAvg != null)
                    {
                        // Each nested average has its per-index dictionary set to null before its
                        // own ClearResultData runs.
                        SMvgAvg.dicResultData = null;
                        SMvgAvg.ClearResultData();
                    }
                    if (LMvgAvg != null)
                    {
                        LMvgAvg.dicResultData = null;
                        LMvgAvg.ClearResultData();
                    }
                    if (MvgAvg != null)
                    {
                        MvgAvg.dicResultData = null;
                        MvgAvg.ClearResultData();
                    }
                }
                // Set false even when the clear fails partway, because a failure skips to the
                // catch before this line only on an exception.
                HasResultData = false;
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:ClearResultData(): " + Exception.ToString());
            }
        }

        /// <summary>
        /// Gives the smallest and largest value across all output lists, for entries whose Index
        /// runs from startIndex to endIndex + 1 inclusive. For example, 10 and 20 take indexes 10
        /// to 21. Both outputs stay -9999 when HasResultData is false or no entry falls in the
        /// range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999; maxVal = -9999;
            var listMinMax = new List<float>();
            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData)
            {
                lock (this.dicOutputData)
                {
                    // The dictionary is copied under lock so iteration can proceed while keys are
                    // replaced elsewhere; each list is then locked and copied before filtering.
                    tempResultData = new Dictionary<string, List<ResultData>>(this.dicOutputData);
                }
                foreach (KeyValuePair<string, List<ResultData>> pair in tempResultData)
                {
                    // A failure in one list is reported and the remaining lists still contribute.
                    try
                    {
                        if (pair.Value.Count > 0)
                        {
                            lock (pair.Value)
                            {
                                var requiredResultData = new List<ResultData>(pair.Value).Where(m => (m.Index >= startIndex && m.Index <= (endIndex + 1))).ToList();
                                if (requiredResultData != null)
                                {
                                    if (requiredResultData.Count() > 0)
                                    {
                                        listMinMax.Add(requiredResultData.Min(n => n.Result));
                                        listMinMax.Add(requiredResultData.Max(n => n.Result));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception Exception)
                    {
                        GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:GetMinMaxValue(): " + Exception.ToString());
                    }
                }
            }
            if (listMinMax.Count > 0)
            {
                minVal = listMinMax.Min();
                maxVal = listMinMax.Max();
            }
        }

        /// <summary>
        /// Replaces the newest bar with a tick update and recomputes that bar's results in place.
        /// With no stored bars, only lastOutputData is refreshed. HasResultData turns true after a
        /// recalculation, and false only if this method itself throws, since
        /// DoCalculationWithNewTick catches its own exceptions.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.dataItems)
                {
                    if (dataItems.Count > 0)
                    {
                        this.dataItems.RemoveAt(dataItems.Count - 1);
                        this.dataItems.Add(graphDataItem);
                        DoCalculationWithNewTick(graphDataItem);
                        HasResultData = true;
                    }
                }

                lock (dicOutputData)
                {
                    this.lastOutputData = new Dictionary<string, List<ResultData>>(dicOutputData);
                }
            }
            catch (Exception Exception)
            {
                GeneralEvents.NotifyException(GeneralEvents.Reference, this, "MACD:UpdateData(): " + Exception.ToString());
                HasResultData = false;
            }
        }
        #endregion
    }
}
