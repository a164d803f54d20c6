/*
 * Computes a money-flow oscillator bar by bar and keeps its results as time-stamped series keyed
 * by bar index. Each bar's typical price (H+L+C)/3 and raw money flow (typical price times
 * quantity) are stored. The price change against the previous bar, times the raw flow, goes as an
 * up value to one moving average and as a down value to another. The index value is 100 - 100 / (1
 * + up average / down average). ValidateParamter must run before a second bar is processed,
 * because it builds both averages from the AvgPeriod and StudyType parameters. AddData appends and
 * computes one bar, UpdateData recomputes the last bar in place, and Calculate() rebuilds
 * everything from the stored bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public partial class MoneyFlowIndex : IStudy
    {

        private string key;
        private string displayname;
        private Parameters param;
        private string input;
        /// <summary>
        /// Index given to the next bar's result entries. It starts at 1, advances after each bar is
        /// added or replayed, and ClearResultData resets it to 1. After AddData the newest bar
        /// therefore sits at index - 1 and its predecessor at index - 2, which UpdateCalculate
        /// relies on.
        /// </summary>
        int index = 1;
        private uint avgperiod;
        /// <summary>
        /// Marked NonSerialized, so binary deserialization leaves this list and the result stores
        /// below null. ClearResultData recreates the result dictionaries but not this list.
        /// </summary>
        [NonSerializedAttribute]
        private List<GraphDataItem> data = new List<GraphDataItem>();
        [NonSerializedAttribute]
        private Dictionary<string, List<ResultData>> resultData;
        [NonSerializedAttribute]
        private Dictionary<string, Dictionary<int, ResultData>> dicresultdata;
        [NonSerializedAttribute]
        private Dictionary<string, List<ResultData>> lastresultdata;
        /// <summary>
        /// Averages the up values: price change times raw flow when the typical price did not fall,
        /// otherwise 0. It is created only by ValidateParamter and is null until then.
        /// </summary>
        private IStudy MvgAvgA;
        /// <summary>
        /// Averages the down magnitudes and is fed 0 on bars whose typical price did not fall. It
        /// is also created only by ValidateParamter.
        /// </summary>
        private IStudy MvgAvgD;

        private Constants.AverageType studyType;
        private float overBought;
        private float overSold;

        private bool ischecked;


        /// <summary>
        /// Builds empty result stores with the same three keys that ClearResultData uses. The
        /// averages are not created here, so ValidateParamter is still required before a second
        /// bar.
        /// </summary>
        public MoneyFlowIndex()
        {
            this.Study = Constants.StudyType.MoneyFlow;
            key = Constants.MoneyFlowIndex;
            displayname = Constants.MoneyFlowIndexDisplayName;
            param = new Parameters();
            this.data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(Constants.PostivieMoneyFlow, new List<ResultData>());
            resultData.Add(Constants.NegativeMoneyFlow, new List<ResultData>());
            resultData.Add(key, new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData[key] = new Dictionary<int, ResultData>();
            dicResultData[Constants.PostivieMoneyFlow] = new Dictionary<int, ResultData>();
            dicResultData[Constants.NegativeMoneyFlow] = new Dictionary<int, ResultData>();

        }
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this.dicresultdata; }
            set { dicresultdata = value; }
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
        [Category("Parameters")]
        [DisplayName("Over Bought")]
        [Description("Value should be Min 0 to Max 100")]
        public float OverBought
        {
            get
            {
                return overBought;
            }
            set
            {
                // Out-of-range input is replaced by the current level, and that level is still
                // written to Parameter. For example, with 80 stored, setting 150 leaves 80 and
                // writes 80 under OverBoughtLevel.
                if (value < 0 || value > 100)
                {
                    value = overBought;

                }
                overBought = value;
                this.Parameter.SetValue("OverBoughtLevel", value);
            }
        }
        [Category("Parameters")]
        [Description("Value should be Min 0 to Max 100 ")]
        [DisplayName("Over Sold")]
        public float OverSold
        {
            get
            {
                return overSold;
            }
            set
            {
                // Same clamping rule as OverBought: a value outside 0 to 100 keeps the current
                // level, which is written under OverSoldLevel.
                if (value < 0 || value > 100)
                {
                    value = overSold;
                }
                overSold = value;
                this.Parameter.SetValue("OverSoldLevel", value);
            }
        }

        [Category("Parameters")]
        [DisplayName("IsChecked")]
        public bool IsChecked
        {
            get
            {
                return ischecked;
            }
            set
            {
                ischecked = value;
                this.Parameter.SetValue("IsChecked", value);
            }
        }
        [Browsable(false)]
        public List<GraphDataItem> Data { get { return this.data; } }
        [Browsable(false)]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                this.Parameter.SetValue(Constants.INPUT, value);

            }
        }
        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Builds a new dictionary through StudyHelper.CloneResults on every read, or
                // returns an empty one when resultData is null. Code that reads it several times
                // in a row pays for each clone.
                Dictionary<string, List<ResultData>> newDict = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                {
                    newDict = StudyHelper.CloneResults(this.resultData);
                }
                return newDict;
            }
        }
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> newDict = new Dictionary<string, List<ResultData>>();
                if (lastresultdata != null)
                {
                    newDict = StudyHelper.CloneResults(lastresultdata);
                }
                return newDict;
            }
        }
        [Browsable(false)]
        public Constants.StudyType Study { get; set; }
        [Description("Type Of Moving Average")]
        [Category("Parameters")]
        public Constants.AverageType StudyType
        {
            get { return studyType; }
            set
            {
                studyType = value;
                this.Parameter.SetValue("StudyType", value);
            }
        }
        [Description("Average Period")]
        [Category("Parameters")]
        public uint AvgPeriod
        {
            get
            {
                return avgperiod;
            }
            set
            {
                avgperiod = value;
                this.Parameter.SetValue("AvgPeriod", value);
            }
        }
        [Browsable(false)]
        public string StudyName
        {
            get
            {

                var sb = new StringBuilder();

                try
                {
                    // Produces Study(first letter of the average type name,AvgPeriod), for example
                    // MoneyFlow(X,14) with period 14, where X is the average type's first letter.
                    // If anything throws, the text appended so far is logged and returned.
                    sb.Append(this.Study.ToString() + "(").Append(studyType.ToString().Substring(0, 1)).Append(",").Append(this.AvgPeriod).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "Error  While executing MoneyFlowIndex.StudyName => " + ex.ToString());
                }

                return sb.ToString();
            }

        }
        [Browsable(false)]
        public string ProcessKey { get; set; }
        public bool IsProcessKey(string key)
        {
            return (this.StudyKey == key);
        }
        public float NthPrevious(string key, int value)
        {
            try
            {
                // value counts back from the newest entry: 0 gives the last entry, and 2 with five
                // entries gives the element at position 2. Too few entries, an unknown key, or a
                // negative value (ElementAt out of range, caught) each give 0. Every ResultData
                // access here builds a fresh clone.
                if (ResultData[key].Count() > value)
                    return (ResultData[key]).ElementAt(ResultData[key].Count() - (value + 1)).Result;
                else
                    return 0;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.NthPrevious => " + ex.ToString());
                return 0;

            }
        }
        public float LastValue(string key)
        {
            try
            {
                // Reads the live list rather than a clone. An empty series gives 0, and so does a
                // missing key, whose KeyNotFoundException is caught.
                if (resultData[key].Count() > 0)
                    return resultData[key][resultData[key].Count() - 1].Result;

                else return 0;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.LastValue => " + ex.ToString());
                return 0;
            }
        }
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Enumerable.Min over an empty float sequence throws InvalidOperationException.
                // That happens whenever no index value has been computed yet, and nothing here
                // catches it.
                return this.resultData[this.key].Min(s => s.Result);
            }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Like MinValue, this throws InvalidOperationException while the index series is
                // empty.
                return this.resultData[this.key].Max(s => s.Result);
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
        [Browsable(false)]
        public bool HasResultData { get; private set; }
        public void AddData(GraphDataItem data)
        {
            try
            {
                // The lock on the bar list serializes this method with UpdateData and Calculate().
                lock (this.data)
                {
                    this.data.Add(data);

                    // CalculateItem uses the current index, and only afterwards is index advanced,
                    // so this bar's entries carry the pre-increment value. CalculateItem also
                    // overwrites the stored bar's Result with its up value. HasResultData is left
                    // as it was.
                    CalculateItem(data);
                    int j = index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.AddData => " + ex.ToString());
            }

        }
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    // An empty bar list is ignored. Otherwise the last bar is replaced and
                    // recomputed in place, and index is not advanced.
                    if (this.data.Count() > 0)
                    {

                        this.data[this.data.Count() - 1] = data;
                        UpdateCalculate(data);
                        this.HasResultData = true;
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.UpdateData => " + ex.ToString());
            }
        }
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.data)
                {
                    // Replaces the bars and empties the results without computing anything.
                    // Calculate() has to follow to rebuild them.
                    this.data.Clear();
                    this.data.AddRange(dataItems);
                    this.ClearResultData();
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.AddData => " + ex.ToString());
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
                // AvgPeriod is read through its string form and StudyType by a direct cast, so a
                // missing or mistyped value throws and the method logs and returns false. Both
                // averages are rebuilt from nothing with the same period and type. The results of
                // Add and of their ValidateParamter are ignored, so true only means nothing threw.
                avgperiod = Convert.ToUInt32(this.Parameter.GetValue("AvgPeriod").ToString());
                studyType = (Constants.AverageType)this.Parameter.GetValue("StudyType");
                MvgAvgA = new MovingAverage();
                bool input1 = MvgAvgA.Parameter.Add("AvgPeriod", new Param(typeof(object), Convert.ToUInt32(avgperiod)));
                bool input2 = MvgAvgA.Parameter.Add("AvgType", new Param(typeof(object), studyType));
                bool input3 = MvgAvgA.Parameter.Add("Input", new Param(typeof(object), Constants.CUSTOMINSTRUMENTKEY));
                bool input4 = MvgAvgA.ValidateParamter();
                MvgAvgD = new MovingAverage();
                bool inputD1 = MvgAvgD.Parameter.Add("AvgPeriod", new Param(typeof(object), Convert.ToUInt32(avgperiod)));
                bool inputD2 = MvgAvgD.Parameter.Add("AvgType", new Param(typeof(object), studyType));
                bool inputD3 = MvgAvgD.Parameter.Add("Input", new Param(typeof(object), Constants.CUSTOMINSTRUMENTKEY));
                bool inputD4 = MvgAvgD.ValidateParamter();
                return true;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.ValidateParamter => " + ex.ToString());
                return false;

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
                        // ClearResultData resets index to 1, so the replayed bars are numbered 1,
                        // 2, 3 and so on in list order. Calculate(d) advances index after each
                        // bar.
                        ClearResultData();
                        data.ForEach(d => Calculate(d));
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.Calculate => " + ex.ToString());
                    }
                }
                // HasResultData is set even if the replay stopped part way. The snapshot then
                // holds whatever had been computed.
                HasResultData = true;
                lock (resultData)
                    lastresultdata = this.ResultData;


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.Calculate => " + ex.ToString());
            }
        }
        private void CalculateItem(GraphDataItem dataItem)
        {
            // Processes one bar at the current index and never advances index itself; its callers
            // do that.
            Single CurTP = 0;
            Single PrevTP = 0;
            Single TempMF = 0;
            Single Difference = 0;
            Single PosMF = 0;
            Single NegMF = 0;
            float ratio = 0;
            float mfi = 0;
            // Built from dataItem before Result is assigned below. It carries the down value to
            // MvgAvgD, while dataItem carries the up value to MvgAvgA.
            GraphDataItem dataItem1 = new GraphDataItem(dataItem);
            try
            {
                // Calculate a typical price ( (H + L + C) / 3 )
                CurTP = (dataItem.HPrice + dataItem.LPrice + dataItem.CPrice) / 3;

                // Calculate raw money flow (typical Price * Volume)
                TempMF = CurTP * dataItem.Quantity;

                // The first bar has no previous typical price, so it only records its typical
                // price and raw flow and feeds neither average. The check looks at the
                // NegativeMoneyFlow list, but both money-flow lists always grow together.
                if (resultData[Constants.NegativeMoneyFlow].Count == 0)
                {
                    //Store the calculated value
                    lock (resultData[Constants.PostivieMoneyFlow])
                        resultData[Constants.PostivieMoneyFlow].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, CurTP, false, 0));
                    lock (dicResultData[Constants.PostivieMoneyFlow])
                        dicResultData[Constants.PostivieMoneyFlow][index] = new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, CurTP, false, 0);

                    lock (resultData[Constants.NegativeMoneyFlow])
                        resultData[Constants.NegativeMoneyFlow].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, TempMF, false, 0));
                    lock (dicResultData[Constants.NegativeMoneyFlow])
                        dicResultData[Constants.NegativeMoneyFlow][index] = new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, TempMF, false, 0);

                    return;
                }

                //Previous typical price
                PrevTP = ResultData[Constants.PostivieMoneyFlow].Last().Result;

                //Store the calculated value
                lock (resultData[Constants.PostivieMoneyFlow])
                    resultData[Constants.PostivieMoneyFlow].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, CurTP, false, 0));
                // The previous typical price was read before the append just above, so Last()
                // returned the prior bar's value rather than this one.
                lock (dicResultData[Constants.PostivieMoneyFlow])
                    dicResultData[Constants.PostivieMoneyFlow][index] = new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, CurTP, false, 0);

                lock (resultData[Constants.NegativeMoneyFlow])
                    resultData[Constants.NegativeMoneyFlow].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, TempMF, false, 0));
                lock (dicResultData[Constants.NegativeMoneyFlow])
                    dicResultData[Constants.NegativeMoneyFlow][index] = new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, TempMF, false, 0);

                // If current typical price >= prev typical, money flow is positive
                Difference = CurTP - PrevTP;
                // The value passed on is the price change times raw flow. Take a typical price
                // rising from 10 to 12 with raw flow 1200: the up value is 2 * 1200 = 2400 and the
                // down value is 0. A fall from 12 to 10 with raw flow 1200 gives a down value of
                // 2400. An unchanged price counts as up, with value 0.
                if (Difference < 0)
                {
                    //Calculate a negative money flow
                    NegMF = Difference * TempMF;

                    //Store the raw calculated data
                    dataItem.Result = 0;
                    dataItem1.Result = Math.Abs(NegMF);
                }
                else
                {
                    //Calculate a positive money flow
                    PosMF = Difference * TempMF;

                    //Store the raw calculated data
                    dataItem.Result = PosMF;
                    dataItem1.Result = 0;
                }
                // Both averages receive every bar after the first, one with the up value and one
                // with the down value, so their inputs stay aligned.
                MvgAvgA.AddData(dataItem);
                MvgAvgD.AddData(dataItem1);
                // An index value is appended only once both averages report a result. The study
                // series can therefore start at a later index than the money-flow lists and have
                // fewer entries.
                if (MvgAvgA.LastResultData[MvgAvgA.StudyKey].Count() > 0 && MvgAvgD.LastResultData[MvgAvgD.StudyKey].Count() > 0)
                {

                    var differenceA = MvgAvgA.LastResultData[MvgAvgA.StudyKey].Last().Result;
                    var differenceD = MvgAvgD.LastResultData[MvgAvgD.StudyKey].Last().Result;

                    // A down average of 0 or less sets ratio to 0, which makes the index 0.
                    // Example: up average 30 and down average 10 give ratio 3 and 100 - 100 / 4 =
                    // 75.
                    if (differenceD > 0)
                        ratio = differenceA / differenceD;
                    else ratio = 0;
                    mfi = (100 - 100 / (1 + ratio));
                    lock (resultData[key])
                        resultData[key].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, mfi, false, 0));
                    lock (dicResultData[key])
                        dicResultData[key][index] = new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, mfi, false, 0);

                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.CalculateItem => " + ex.ToString());
            }

        }

        /// <summary>
        /// Step of the full replay: it leaves the bar list alone, computes the bar and then
        /// advances index.
        /// </summary>
        private void Calculate(GraphDataItem dataItem)
        {
            CalculateItem(dataItem);
            index++;
        }

        /// <summary>
        /// Recomputes the newest bar, whose entries sit at index - 1 with its predecessor at index
        /// - 2. It overwrites the stored ResultData objects instead of appending new ones.
        /// </summary>
        private void UpdateCalculate(GraphDataItem dataItem)
        {
            Single CurTP = 0;
            Single PrevTP = 0;
            Single TempMF = 0;
            Single Difference = 0;
            Single PosMF = 0;
            Single NegMF = 0;
            float ratio = 0;
            float mfi = 0;
            GraphDataItem dataItem1 = new GraphDataItem(dataItem);
            try
            {
                // Calculate a typical price ( (H + L + C) / 3 )
                CurTP = (dataItem.HPrice + dataItem.LPrice + dataItem.CPrice) / 3;

                // Calculate raw money flow (typical Price * Volume)
                TempMF = CurTP * dataItem.Quantity;

                // Taken only when no bar has been recorded in the money-flow lists yet.
                if (resultData[Constants.NegativeMoneyFlow].Count == 0)
                {

                    ResultData resPosValue;
                    lock (resultData[Constants.PostivieMoneyFlow])
                        resPosValue = resultData[Constants.PostivieMoneyFlow].FirstOrDefault(r => r.Index == index - 1);
                    if (resPosValue != null)
                    {
                        resPosValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        resPosValue.Result = CurTP;
                    }

                    ResultData posValue = dicResultData[Constants.PostivieMoneyFlow][index - 1];
                    if (posValue != null)
                    {
                        posValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        posValue.Result = CurTP;
                    }

                    ResultData ResNegValue;
                    lock (resultData[Constants.NegativeMoneyFlow])
                        ResNegValue = resultData[Constants.NegativeMoneyFlow].FirstOrDefault(r => r.Index == index - 1);
                    if (ResNegValue != null)
                    {
                        ResNegValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        ResNegValue.Result = TempMF;
                    }

                    ResultData NegValue = dicResultData[Constants.NegativeMoneyFlow][index - 1];
                    if (NegValue != null)
                    {
                        NegValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        NegValue.Result = TempMF;
                    }

                }
                else
                {

                    //Previous typical price
                    PrevTP = resultData[Constants.PostivieMoneyFlow].FirstOrDefault(r => r.Index == index - 2).Result;

                    //Store the calculated value
                    ResultData resPosValue;
                    // PrevTP above comes from the entry at index - 2. With only one bar recorded
                    // that entry is missing, and the null dereference is caught and logged. For
                    // the last bar, both the list entry and the dictionary entry are updated,
                    // because they are distinct objects.
                    lock (resultData[Constants.PostivieMoneyFlow])
                        resPosValue = resultData[Constants.PostivieMoneyFlow].FirstOrDefault(r => r.Index == index - 1);
                    if (resPosValue != null)
                    {
                        resPosValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        resPosValue.Result = CurTP;
                    }

                    // The dictionary indexer throws KeyNotFoundException when index - 1 has no
                    // entry. The catch at the end then logs it, and every later update in this
                    // call is skipped.
                    ResultData posValue = dicResultData[Constants.PostivieMoneyFlow][index - 1];
                    if (posValue != null)
                    {
                        posValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        posValue.Result = CurTP;
                    }

                    ResultData ResNegValue;
                    lock (resultData[Constants.NegativeMoneyFlow])
                        ResNegValue = resultData[Constants.NegativeMoneyFlow].FirstOrDefault(r => r.Index == index - 1);
                    if (ResNegValue != null)
                    {
                        ResNegValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        ResNegValue.Result = TempMF;
                    }

                    ResultData NegValue = dicResultData[Constants.NegativeMoneyFlow][index - 1];
                    if (NegValue != null)
                    {
                        NegValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                        NegValue.Result = TempMF;
                    }

                    // If current typical price >= prev typical, money flow is positive
                    Difference = CurTP - PrevTP;
                    // Same up/down split as CalculateItem: a falling typical price sends the
                    // magnitude to the down side and 0 to the up side.
                    if (Difference < 0)
                    {
                        //Calculate a negative money flow
                        NegMF = Difference * TempMF;

                        //Store the raw calculated data
                        dataItem.Result = 0;
                        dataItem1.Result = Math.Abs(NegMF);
                    }
                    else
                    {
                        //Calculate a positive money flow
                        PosMF = Difference * TempMF;

                        //Store the raw calculated data
                        dataItem.Result = PosMF;
                        dataItem1.Result = 0;
                    }
                    // The corrected values reach the averages through UpdateData, matching the
                    // in-place replacement of the last bar.
                    MvgAvgA.UpdateData(dataItem);
                    MvgAvgD.UpdateData(dataItem1);
                    if (MvgAvgA.LastResultData[MvgAvgA.StudyKey].Count() > 0 && MvgAvgD.LastResultData[MvgAvgD.StudyKey].Count() > 0)
                    {
                        // The averages' results are looked up at index - 2, not index - 1. If
                        // either is missing, the method returns early: the typical price and raw
                        // flow above are already updated, but the stored index value keeps its
                        // earlier value.
                        var resDifferenceA = MvgAvgA.LastResultData[MvgAvgA.StudyKey].FirstOrDefault(a => a.Index == index - 2);
                        if (resDifferenceA == null)
                            return;
                        var differenceA = resDifferenceA.Result;
                        var resDifferenceD = MvgAvgD.LastResultData[MvgAvgA.StudyKey].FirstOrDefault(a => a.Index == index - 2);
                        if (resDifferenceD == null)
                            return;
                        var differenceD = resDifferenceD.Result;
                        if (differenceD > 0)
                            ratio = differenceA / differenceD;
                        else ratio = 0;
                        mfi = (100 - 100 / (1 + ratio));

                        ResultData resMMIValue;
                        // Only an index value that already exists for this bar is rewritten. When
                        // none was recorded, the list lookup yields null and is skipped, while the
                        // dictionary indexer just below throws and the error is logged.
                        lock (resultData[key])
                            resMMIValue = resultData[key].FirstOrDefault(r => r.Index == index - 1);
                        if (resMMIValue != null)
                        {
                            resMMIValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                            resMMIValue.Result = mfi;
                        }

                        ResultData resMFIValue = dicResultData[key][index - 1];
                        if (resMFIValue != null)
                        {
                            resMFIValue.Time = dataItem.Date.ToString() + " " + dataItem.Time;
                            resMFIValue.Result = mfi;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.UpdateCalculate => " + ex.ToString());
            }

        }
        public void Calculate(bool lastData)
        {
            try
            {
                // With lastData true, only the last stored bar goes to CalculateItem, at the
                // current index, and index is not advanced afterwards. An empty bar list makes
                // Last() throw, which is logged.
                if (lastData)
                {
                    GraphDataItem item = this.data.Last();
                    CalculateItem(item);

                }
                else this.Calculate();
                // The snapshot is refreshed after either path. After a full replay this repeats
                // the snapshot that Calculate() already took.
                lock (resultData)
                    lastresultdata = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.Calculate => " + ex.ToString());
            }
        }
        public void Plot()
        {
            throw new NotSupportedException();
        }
        public void ClearResultData()
        {
            try
            {
                // The old lists are emptied first and then replaced by new dictionaries holding
                // the same three keys.
                if (resultData != null)
                {
                    foreach (var item in resultData.Values)
                    {
                        item.Clear();
                    }
                }
                // Resets index to 1 and HasResultData to false. lastresultdata is left alone, so
                // LastResultData keeps returning the previous snapshot until Calculate runs.
                this.HasResultData = false;
                index = 1;
                resultData = new Dictionary<string, List<ResultData>>();
                resultData.Add(Constants.PostivieMoneyFlow, new List<ResultData>());
                resultData.Add(Constants.NegativeMoneyFlow, new List<ResultData>());
                resultData.Add(key, new List<ResultData>());

                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                dicResultData[Constants.PostivieMoneyFlow] = new Dictionary<int, ResultData>();
                dicResultData[Constants.NegativeMoneyFlow] = new Dictionary<int, ResultData>();
                dicResultData[key] = new Dictionary<int, ResultData>();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.ClearResultData => " + ex.ToString());
            }

        }
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 in both outputs means no range was found. That covers HasResultData being
            // false, no index values in the window, or a caught failure.
            minVal = -9999;
            maxVal = -9999;
            List<float> tempData = new List<float>();
            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
            // HasResultData is set only by Calculate() and UpdateData. Bars added singly through
            // AddData are not ranged until one of those runs.
            if (!HasResultData)
                return;
            lock (resultData)
                tempResultData = ResultData;
            foreach (KeyValuePair<string, List<ResultData>> item in tempResultData)
            {
                try
                {
                    // Only the index series is ranged. The typical-price and raw-flow series are
                    // skipped because their values are on a different scale.
                    if (item.Key.Equals(Constants.MoneyFlowIndex))
                    {
                        if (item.Value.Count > 0)
                        {
                            lock (item.Value)
                            {
                                // The window is inclusive and reaches one index past endIndex. For
                                // example, startIndex 10 and endIndex 20 take the entries whose
                                // Index runs from 10 to 21.
                                List<ResultData> temp = item.Value.ToList().Where(i => i.Index >= startIndex && i.Index <= endIndex + 1).ToList();
                                if (temp != null)
                                {
                                    if (temp.Count() > 0)
                                    {
                                        tempData.Add(temp.Min(r => r.Result));
                                        tempData.Add(temp.Max(r => r.Result));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "Error while Executing MoneyFlowIndex.GetMinMaxValue => " + ex.ToString());
                }
            }
            // tempData holds at most one min/max pair, since dictionary keys are unique and only
            // one key can match.
            if (tempData.Count > 0)
            {
                minVal = tempData.Min();
                maxVal = tempData.Max();
            }
        }
    }
}
