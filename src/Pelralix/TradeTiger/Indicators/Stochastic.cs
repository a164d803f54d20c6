#region References
using System;
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Text;
using System.Drawing.Design;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;
#endregion

namespace Pelralix.TradeTiger.Indicators
{

    /// <summary>
    /// The Stochastic indicator
    /// </summary>  
    [Serializable]
    public class Stochastic : IStudy
    {
        /// <summary>
        /// hashed study key
        /// </summary>
        private string key;
        /// <summary>
        /// hashed study display
        /// </summary>
        private string displayname;
        /// <summary>
        /// list of graph data item
        /// </summary>
        [NonSerialized]
        List<GraphDataItem> data = new List<GraphDataItem>();
        /// <summary>
        /// class parameter
        /// </summary>
        Parameters param;
        /// <summary>
        /// first moving average object
        /// </summary>
        IStudy MvgAvg1;
        /// <summary>
        /// second moving average object
        /// </summary>
        IStudy MvgAvg2;
        /// <summary>
        /// result data container
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> resultData;
        /// <summary>
        /// internal result Data container
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;
        /// <summary>
        /// last full result data container
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> lastResultDate;
        /// <summary>
        /// temp value low for calculation
        /// </summary>
        private List<float> tempLow;
        /// <summary>
        /// temp value high for calculation
        /// </summary>
        private List<float> tempHigh;
        /// <summary>
        /// over bought value
        /// </summary>
        private float overBought;
        /// <summary>
        /// over sold value
        /// </summary>
        private float overSold;
        /// <summary>
        /// is selected value
        /// </summary>
        private bool ischecked;
        /// <summary>
        /// average type
        /// </summary>
        private Constants.AverageType studyType;
        /// <summary>
        /// fast period value
        /// </summary>
        private uint fastPeriod;
        /// <summary>
        /// slow period value
        /// </summary>
        private uint slowPeriod;
        /// <summary>
        /// average period value
        /// </summary>
        private uint avgPeriod;
        /// <summary>
        /// input parameter
        /// </summary>
        private string input;
        /// <summary>
        /// index value 
        /// </summary>
        int index = 1;

        /// <summary>
        ///  Creates an instance of the object
        /// </summary>   
        public Stochastic()
        {
            Study = Constants.StudyType.Stochastic;
            key = "Pelralix.TradeTiger.Indicators.Stochastic";
            displayname = "Stochastic";
            param = new Parameters();
            data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            // Two series are kept. The study key holds the averaged %K, and "MvgAvg" holds the
            // average of that line. Both are indexed by bar position in _dicResultData as well.
            resultData.Add(key, new List<ResultData>());
            resultData.Add("MvgAvg", new List<ResultData>());
            _dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            _dicResultData.Add(key, new Dictionary<int, ResultData>());
            _dicResultData.Add("MvgAvg", new Dictionary<int, ResultData>());
            tempLow = new List<float>();
            tempHigh = new List<float>();
        }

        #region IStudy Members
        /// <summary>
        /// Gets or sets the study result data - key being a unique id for a result data
        /// One study can generate many series of data from the same data input 
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return _dicResultData;
            }
            set
            {
                _dicResultData = value;
            }
        }

        /// <summary>
        /// Gets the study unique identifier
        /// </summary>
        [Browsable(false)]
        public string StudyKey
        {
            get { return key; }
        }

        /// <summary>
        /// Gets  the user interface display name
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get { return displayname; }
        }

        /// <summary>
        ///  Gets or sets the study parameters
        /// </summary>
        [Browsable(false)]
        public Parameters Parameter
        {
            get { return param; }
            set { param = value; }
        }

        /// <summary>
        /// Gets the study's input data
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return data; }
        }

        /// <summary>
        ///    Replaces the study's data items with the given collection and clears the calculated results
        /// </summary>
        /// <param name="dataItems">
        /// collection of data items
        /// </param>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (data)
                {
                    // Replaces the whole input and clears the results but computes nothing.
                    // Calculate must run before results exist again.
                    data.Clear();
                    data.AddRange(dataItems);
                    ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "AddData : " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the study result data
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> data = new Dictionary<string, List<ResultData>>();
                if (this.resultData != null)
                {
                    // Returns a clone, so callers cannot alter the stored series through it.
                    data = StudyHelper.CloneResults(this.resultData);
                }
                return data;
            }
        }

        /// <summary>
        /// get the last result data
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> data = new Dictionary<string, List<ResultData>>();
                if (this.lastResultDate != null)
                {
                    data = StudyHelper.CloneResults(this.lastResultDate);
                }
                return data;
            }
        }
        /// <summary>
        /// study type
        /// </summary>
        [Browsable(false)]
        public Constants.StudyType Study
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the study error message 
        /// </summary>
        [Browsable(false)]
        public string ErrorLog
        {
            get;
            set;
        }

        /// <summary>
        /// Property for average type
        /// </summary>
        [DisplayName("Study Type")]
        [Category("Parameters")]
        public Constants.AverageType StudyType
        {
            get
            {
                return studyType;
            }
            set
            {
                studyType = value;
                this.Parameter.SetValue("studytype", value);
            }
        }

        /// <summary>
        /// Property for avg period
        /// </summary>
        [Description("Value should be Min 2 to Max 1000")]
        [DisplayName("Avg Period")]
        [Category("Parameters")]
        public uint AvgPeriod
        {
            get
            {
                return avgPeriod;
            }
            set
            {
                // Values outside 2 to 1000 inclusive are ignored. The previous value is kept and
                // still written back to Parameter.
                if (value < 2 || value > 1000)
                {
                    value = this.avgPeriod;
                }
                this.avgPeriod = value;
                this.Parameter.SetValue("averageperiod", value);
            }
        }

        /// <summary>
        /// property for fast period
        /// </summary>
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 1000")]
        [DisplayName("Fast Period")]
        public uint FastPeriod
        {
            get
            {
                return fastPeriod;
            }
            set
            {
                if (value < 2 || value > 1000)
                {
                    value = this.fastPeriod;
                }
                this.fastPeriod = value;
                this.Parameter.SetValue("fastperiod", value);
            }
        }

        /// <summary>
        /// property for slow period
        /// </summary>
        [DisplayName("Slow Period")]
        [Description("Value should be Min 2 to Max 1000")]
        [Category("Parameters")]
        public uint SlowPeriod
        {
            get
            {
                return slowPeriod;
            }
            set
            {
                if (value < 2 || value > 1000)
                {
                    value = this.slowPeriod;
                }
                this.slowPeriod = value;
                this.Parameter.SetValue("slowperiod", value);
            }
        }

        /// <summary>
        /// property for input
        /// </summary>
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                this.Parameter.SetValue("input", value);
            }
        }

        /// <summary>
        /// property for over bought
        /// </summary>
        [DisplayName("Over Bought")]
        [Category("Parameters")]
        [Description("Value should be Min 0 to Max 100")]
        public float OverBought
        {
            get
            {
                return overBought;
            }
            set
            {
                // Values outside 0 to 100 inclusive keep the previous setting, and that setting is
                // still written back to Parameter.
                if (value < 0 || value > 100)
                {
                    value = this.overBought;
                }
                overBought = value;
                this.Parameter.SetValue("overbought", value);
            }
        }

        /// <summary>
        /// property for over sold
        /// </summary>
        [Category("Parameters")]
        [Description("Value should be Min 0 to Max 100")]
        [DisplayName("Over Sold")]
        public float OverSold
        {
            get
            {
                return overSold;
            }
            set
            {
                if (value < 0 || value > 100)
                {
                    value = this.overSold;
                }
                overSold = value;
                this.Parameter.SetValue("oversold", value);
            }
        }

        /// <summary>
        /// property for selected or not
        /// </summary>
        [DisplayName("IsChecked")]
        [Category("Parameters")]
        public bool IsChecked
        {
            get
            {
                return ischecked;
            }
            set
            {
                ischecked = value;
                this.Parameter.SetValue("ischecked", value);
            }
        }

        /// <summary>
        /// display type
        /// </summary>
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OffChart;
            }
        }

        /// <summary>
        /// return has result data
        /// </summary>
        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        /// <summary>
        /// save process key
        /// </summary>
        [Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }

        /// <summary>
        ///   Gets the study name based on the current property settings
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sbKey = new StringBuilder();
                try
                {
                    // Only the first letter of the average type name is used in the study name.
                    sbKey.Append("STOCH(").Append(
                        this.studyType.ToString().Substring(0, 1)).Append(StudyHelper.UnderScore).Append(
                        this.FastPeriod).Append(StudyHelper.UnderScore).Append(
                        this.AvgPeriod).Append(StudyHelper.UnderScore).Append(input).Append(StudyHelper.Bracket);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Fire(this, "StudyName :" + ex.ToString());
                }
                return sbKey.ToString();
            }
        }


        /// <summary>
        /// Gets the last result value in the .
        ///    <see cref="Dictionary">Dictionary</see>
        ///    object
        /// </summary>
        /// <param name="key">
        /// key of the calculated record in the Dictionary object 
        /// </param>
        /// <returns>
        /// a result value
        /// </returns>
        public float LastValue(string key)
        {
            try
            {
                if (resultData[key].Count > 0)
                {
                    // An unknown key is reported through GeneralEvents, and
                    // 0 is returned.
                    return Convert.ToSingle(resultData[key][resultData[key].Count - 1].Result);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "LastValue :" + ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Gets the Min value 
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Min and Max from LINQ throw on an empty sequence, so these properties need at
                // least one result. They cover only the key series, not "MvgAvg".
                return resultData[key].Min(f => Convert.ToSingle(f.Result));
            }
        }

        /// <summary>
        /// Gets the Max value
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return resultData[key].Max(f => Convert.ToSingle(f.Result));
            }
        }

        /// <summary>
        /// returns is process key
        /// </summary>
        /// <param name="key">input key</param>
        /// <returns>boolean value</returns>
        public bool IsProcessKey(string key)
        {
            // ProcessKey must be set before this call. A null ProcessKey throws here.
            return ProcessKey.Equals(key);
        }

        /// <summary>
        /// Gets the nth previous calculated result value in the .
        ///    <see cref="Dictionary">Dictionary</see>
        ///    object
        /// </summary>
        /// <param name="key">
        /// key of the calculated record in the Dictionary object 
        /// </param>
        /// <param name="value">
        /// the nth previous (or at a previous index) to the last record
        /// </param>
        /// <returns>
        /// a result value
        /// </returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // value counts back from the last entry: 0 returns the last entry and 1 the one
                // before it. An out-of-range position is reported through GeneralEvents, and 0 is
                // returned.
                if (ResultData[key].Count > value)
                {
                    return Convert.ToSingle(ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "NthPrevious :" + ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// add new graph data item to the data list
        /// </summary>
        /// <param name="graphDataItem"></param>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (data)
                {
                    data.Add(graphDataItem);
                }

                // The new bar is processed straight away, and index advances only after processing
                // so the bar's entries are tagged with its own position.
                addMinuteData(graphDataItem);
                index++;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "AddData : " + ex.ToString());
            }
        }

        /// <summary>
        /// get value at the given date time
        /// </summary>
        /// <param name="dateTime">input dateTime</param>
        /// <returns>return result value</returns>
        public float GetValueAt(string dateTime)
        {
            // Always returns 0, whatever the argument.
            return 0;
        }

        /// <summary>
        ///    Sets and validates the given paramters - containing the necessary paramters for the study. If an error
        ///    occurs then false is returned.
        ///    Otherwise, true is returned.
        /// </summary>
        /// <remarks>
        /// Calculate must be called to execute the paramterised calculation.
        /// </remarks>
        public bool ValidateParamter()
        {
            // Reading input, AvgPeriod , from parameterised list
            try
            {
                // Reads the settings back from param. A missing or unconvertible value throws, and
                // the method then reports it and returns false. slowPeriod is not read here.
                input = (string)param.GetValue("input");
                avgPeriod = Convert.ToUInt32(param.GetValue("averageperiod").ToString());
                studyType = (Constants.AverageType)param.GetValue("studytype");
                fastPeriod = Convert.ToUInt32(param.GetValue("fastperiod").ToString());
                overBought = Convert.ToSingle(param.GetValue("overbought").ToString());
                overSold = Convert.ToSingle(param.GetValue("oversold").ToString());
                // A missing "ischecked" parameter defaults to true.
                if (param.GetValue("ischecked") == null)
                {
                    ischecked = true;
                }
                else
                {
                    ischecked = Convert.ToBoolean(param.GetValue("ischecked").ToString());
                }
                // Both averages are rebuilt from scratch, discarding any state they held. Both use
                // avgPeriod and read the "K" value that addMinuteData places on each item, so
                // Calculate must follow before results exist again.
                MvgAvg1 = new Pelralix.TradeTiger.Indicators.MovingAverage();
                bool dataset = MvgAvg1.Parameter.Add("averageperiod", new Param(typeof(object), avgPeriod));
                dataset = MvgAvg1.Parameter.Add("studytype", new Param(typeof(object), studyType));
                dataset = MvgAvg1.Parameter.Add("input", new Param(typeof(object), "K"));
                bool validate = MvgAvg1.ValidateParamter();
                MvgAvg2 = new Pelralix.TradeTiger.Indicators.MovingAverage();
                dataset = MvgAvg2.Parameter.Add("averageperiod", new Param(typeof(object), avgPeriod));
                dataset = MvgAvg2.Parameter.Add("studytype", new Param(typeof(object), studyType));
                dataset = MvgAvg2.Parameter.Add("input", new Param(typeof(object), "K"));
                validate = MvgAvg2.ValidateParamter();

                // The windows are reset together with the averages so raw %K and its smoothing
                // restart in step.
                tempHigh = new List<float>();
                tempLow = new List<float>();
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "invalidateParameter :" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        ///    Calculates the corresponding study result data. Calculate should ALWAYS be called after a 
        ///    call is made to ValidateParameter for calculating the study with the correct parameters
        /// </summary>
        public void Calculate()
        {

            try
            {
                lock (data)
                {
                    ClearResultData();
                    if (data.Count > 0)
                    {
                        // Replays every bar in order through addMinuteData, rebuilding the
                        // windows, the averages and the index numbering from the first bar.
                        data.ForEach(UpdateMVG);
                        HasResultData = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "Calculate :" + ex.ToString());
                HasResultData = false;
            }

            if (HasResultData)
            {
                // update last result data
                lock (resultData)
                {
                    // lastResultDate holds a cloned copy, so later changes to resultData do not
                    // show through LastResultData.
                    lastResultDate = this.ResultData;
                }
            }
        }

        /// <summary>
        ///  add minute data 
        /// </summary>
        /// <param name="graphDataItem">grpah data item</param>
        private void addMinuteData(GraphDataItem graphDataItem)
        {
            try
            {
                float currInput = graphDataItem.GetValueByName(input);
                float low = graphDataItem.GetValueByName("Low");
                float high = graphDataItem.GetValueByName("High");
                tempHigh.Add(high);
                tempLow.Add(low);
                // Keeps tempLow and tempHigh as rolling windows of at most fastPeriod bars. The
                // oldest bar is dropped once a new one pushes the count past fastPeriod.
                if (tempLow.Count > fastPeriod)
                {
                    tempLow.RemoveAt(0);
                }
                if (tempHigh.Count > fastPeriod)
                {
                    tempHigh.RemoveAt(0);
                }
                // Nothing is produced until fastPeriod bars have been seen, so the first
                // fastPeriod - 1 bars have no result entry and their index numbers are skipped in
                // both result series.
                if (tempHigh.Count == fastPeriod)
                {
                    float temp1 = currInput - tempLow.Min();
                    float temp2 = tempHigh.Max() - tempLow.Min();
                    // Raw %K for the window: 100 * (input - lowest low) / (highest high - lowest
                    // low). For example, input 105, lowest low 100 and highest high 110 give 100 *
                    // 5 / 10 = 50. A flat window, where the range is zero, gives 0 rather than
                    // dividing by zero.
                    float finalValue = (temp2 == 0) ? 0 : 100 * (temp1 / temp2);
                    // The bar item doubles as the carrier of the value fed to the averages. It is
                    // set to raw %K before MvgAvg1 sees it and then to the smoothed %K before
                    // MvgAvg2 sees it, so after this method the item holds the first average, not
                    // its original reading.
                    graphDataItem.Result = (finalValue);
                    MvgAvg1.AddData(graphDataItem);
                    // Entries are recorded only once the first average has output, so the key
                    // series starts later than raw %K by the averaging period.
                    if (MvgAvg1.ResultData[MvgAvg1.StudyKey].Count > 0)
                    {
                        lock (resultData[key])
                        {
                            // Results are tagged with the current index, which is 1-based and
                            // matches the bar's position in data. This lets GetMinMaxValue select
                            // by chart index and lets updates find the last entry through index -
                            // 1.
                            resultData[key].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, MvgAvg1.LastValue(MvgAvg1.StudyKey), false, 0));
                        }
                        lock (_dicResultData[key])
                        {
                            _dicResultData[key][index] = new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, MvgAvg1.LastValue(MvgAvg1.StudyKey), false, 0);
                        }
                        graphDataItem.Result = (MvgAvg1.LastValue(MvgAvg1.StudyKey));
                        MvgAvg2.AddData(graphDataItem);
                        // The second series, stored under "MvgAvg", is an average of the first
                        // average and so starts later again.
                        if (MvgAvg2.ResultData[MvgAvg2.StudyKey].Count > 0)
                        {
                            lock (resultData["MvgAvg"])
                            {
                                resultData["MvgAvg"].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, MvgAvg2.LastValue(MvgAvg2.StudyKey), false, 0));
                            }
                            lock (_dicResultData["MvgAvg"])
                            {
                                _dicResultData["MvgAvg"][index] = new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, MvgAvg2.LastValue(MvgAvg2.StudyKey), false, 0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "addMinuteData :" + ex.ToString());
            }
        }

        /// <summary>
        ///  update minutes data i.e. when new tick come then it last record get update
        /// </summary>
        /// <param name="graphDataItem">grpah data item</param>
        private void updateMinuteData(GraphDataItem graphDataItem)
        {
            try
            {
                float currInput = graphDataItem.GetValueByName(input);
                float low = graphDataItem.GetValueByName("Low");
                float high = graphDataItem.GetValueByName("High");
                // Overwrites the newest slot in place instead of adding one, because a live tick
                // revises the current bar rather than opening a new one. It needs at least one
                // earlier addMinuteData call. With empty windows the indexing throws, and the
                // error is reported through GeneralEvents.
                tempHigh[tempHigh.Count - 1] = high;
                tempLow[tempLow.Count - 1] = low;
                if (tempHigh.Count == fastPeriod)
                {
                    float temp1 = currInput - tempLow.Min();
                    float temp2 = tempHigh.Max() - tempLow.Min();
                    float finalValue = (temp2 == 0) ? 0 : 100 * (temp1 / temp2);
                    graphDataItem.Result = (finalValue);
                    // UpdateData on the averages replaces their last input, so the averaged values
                    // are revised without advancing either series.
                    MvgAvg1.UpdateData(graphDataItem);
                    if (MvgAvg1.ResultData[MvgAvg1.StudyKey].Count > 0)
                    {
                        ResultData resultDate;
                        lock (resultData[key])
                        {
                            // index has already moved past the last added bar, so index - 1
                            // identifies the entry to revise in place.
                            resultDate = resultData[key].FirstOrDefault(removing);
                        }
                        if (resultDate != null)
                        {
                            resultDate.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                            resultDate.Result = MvgAvg1.LastValue(MvgAvg1.StudyKey);
                        }
                        // This lookup throws when bar index - 1 produced no entry, for example
                        // while the window is still filling. The catch below reports it, and the
                        // second series is then not revised.
                        resultDate = _dicResultData[key][index - 1];
                        if (resultDate != null)
                        {
                            resultDate.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                            resultDate.Result = MvgAvg1.LastValue(MvgAvg1.StudyKey);
                        }
                        graphDataItem.Result = (MvgAvg1.LastValue(MvgAvg1.StudyKey));
                        MvgAvg2.UpdateData(graphDataItem);
                        if (MvgAvg2.ResultData[MvgAvg2.StudyKey].Count > 0)
                        {
                            lock (resultData["MvgAvg"])
                            {
                                resultDate = resultData["MvgAvg"].FirstOrDefault(matching);
                            }
                            if (resultDate != null)
                            {
                                resultDate.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                                resultDate.Result = MvgAvg2.LastValue(MvgAvg2.StudyKey);
                            }
                            resultDate = _dicResultData["MvgAvg"][index - 1];
                            if (resultDate != null)
                            {
                                resultDate.Time = graphDataItem.Date.ToString() + " " + graphDataItem.Time;
                                resultDate.Result = MvgAvg2.LastValue(MvgAvg2.StudyKey);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "updateMinuteData :" + ex.ToString());
            }
        }

        /// <summary>
        ///  Plot the study
        /// </summary>
        public void Plot()
        {
            //This method is not used at this time.
        }

        /// <summary>
        ///    Calculates the corresponding study result data. Calculate should ALWAYS be called after a 
        ///    call is made to ValidateParameter for calculating the study with the correct parameters
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                // When true, only the last item in data is processed, as a newly added bar.
                // AddData(GraphDataItem) already runs addMinuteData itself, so this path applies
                // to items that reached data without it. Otherwise the same bar would enter the
                // windows twice.
                if (lastData)
                {
                    if (data.Count > 0)
                    {
                        GraphDataItem graphDataItem = null;
                        lock (data)
                        {
                            graphDataItem = data.Last();
                        }
                        addMinuteData(graphDataItem);
                        index++;
                    }
                }
                else
                {
                    Calculate();
                }
                // Takes a snapshot for LastResultData in both branches, even when no new entry was
                // produced.
                lock (resultData)
                {
                    lastResultDate = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "Calculate (LastData) :" + ex.ToString());
            }
        }

        /// <summary>
        /// Clears the calculated result data
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    // The existing lists and dictionaries are emptied before being replaced.
                    // Callers still holding the old references therefore see them empty, not
                    // stale.
                    foreach (var val in resultData.Values)
                    {
                        val.Clear();
                    }
                    foreach (var ind in _dicResultData.Values)
                    {
                        ind.Clear();
                    }
                    // Index numbering restarts at 1 so a full recalculation tags bars by their
                    // position in data again.
                    index = 1;
                    resultData[key] = new List<ResultData>();
                    resultData["MvgAvg"] = new List<ResultData>();
                    _dicResultData[key] = new Dictionary<int, ResultData>();
                    _dicResultData["MvgAvg"] = new Dictionary<int, ResultData>();
                    tempLow = new List<float>();
                    tempHigh = new List<float>();

                    // Forces both periods to be at least 1 so a zero period is never used as a
                    // window or averaging size.
                    fastPeriod = fastPeriod == 0 ? (uint)1 : fastPeriod;

                    avgPeriod = avgPeriod == 0 ? (uint)1 : avgPeriod;

                    if (MvgAvg1 != null)

                        MvgAvg1.ClearResultData();

                    if (MvgAvg2 != null)

                        MvgAvg2.ClearResultData();


                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "ClearResultData :" + ex.ToString());
            }
        }


        /// <summary>
        /// Return Min and Max Data In range
        /// </summary>
        /// <param name="startIndex"> start Index</param>
        /// <param name="endIndex"> end index</param>
        /// <param name="minVal"> min value</param>
        /// <param name="maxVal"> max value</param>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both outputs when there are no results or no entries fall in
            // the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> output = new List<float>();
            Dictionary<string, List<ResultData>> res = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
                return;

            lock (resultData)
            {
                // Works on a cloned copy so the filtering does not hold resultData while it runs.
                res = this.ResultData;
            }

            foreach (KeyValuePair<string, List<ResultData>> v in res)
            {
                try
                {
                    if (v.Value.Count > 0)
                    {
                        lock (v.Value)
                        {
                            // The range is inclusive and reaches one past endIndex. For example,
                            // startIndex 10 and endIndex 20 take entries with index 10 through 21
                            // from both series.
                            List<ResultData> targetValue = v.Value.ToList().Where(d => d.Index >= startIndex && d.Index <= endIndex + 1).ToList();
                            if (targetValue != null)
                            {
                                if (targetValue.Count() > 0)
                                {
                                    // The minimum and maximum of each series are collected, so the
                                    // final bounds cover both the key line and the "MvgAvg" line.
                                    output.Add(targetValue.Min(f => Convert.ToSingle(f.Result)));
                                    output.Add(targetValue.Max(f => Convert.ToSingle(f.Result)));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Fire(this, "GetMinMaxValue :" + ex.ToString());
                }
            }
            if (output.Count > 0)
            {
                minVal = output.Min();
                maxVal = output.Max();
            }
        }

        #region Non Interface Members------

        /// <summary>
        ///    Updates the study - the study recalculates the result set by replacing the last item in its calculation.
        /// </summary>
        /// <param name="graphDataItem">
        /// the new data item the study is updated with 
        /// </param>
        /// <remarks>
        /// The study keeps the results calculated because this call replaces the last item in the data list,
        ///    passed through <see cref="AddData"/>, with a new last item - passed through
        ///    the function parameter. In this way, the caller may have one item in a list updated without a lot 
        ///    of calculations being done. Otherwise, the caller would have to resubmit to AddData the copied data passed 
        ///    to it.
        /// </remarks>
        public void UpdateData(GraphDataItem graphDataItem)
        {

            try
            {
                lock (data)
                {
                    if (data.Count > 0)
                    {
                        // Replaces only the last bar and revises its results. On an empty data
                        // list nothing changes and HasResultData is left as it was.
                        data[data.Count - 1] = graphDataItem;
                        updateMinuteData(graphDataItem);
                        HasResultData = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(this, "UpdateData 1 :" + ex.ToString());
                HasResultData = false;
            }

            if (HasResultData)
            {
                // update last result data
                lock (resultData)
                {
                    lastResultDate = this.ResultData;
                }
            }
        }
        /// <summary>
        /// update MVG
        /// </summary>
        /// <param name="af">grpah data item </param>
        private void UpdateMVG(GraphDataItem af)
        {
            // index advances after each bar, just as in AddData, so full recalculation and
            // incremental adds number entries the same way.
            addMinuteData(af);
            index++;
        }

        /// <summary>
        /// remove  
        /// </summary>
        /// <param name="af"> result data </param>
        /// <returns>bool value</returns>
        private bool removing(ResultData af)
        {
            // Selects the entry of the most recently added bar. index is one past it at this
            // point.
            return af.Index == index - 1;
        }
        /// <summary>
        /// matching
        /// </summary>
        /// <param name="af"> rsult data</param>
        /// <returns> bool value</returns>
        private bool matching(ResultData af)
        {
            return af.Index == index - 1;
        }
        #endregion

        #endregion

    }
}
