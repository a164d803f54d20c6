/*
 * Computes an off-chart study from a Bollinger Band: for each price bar, once the inner band has
 * both a lower and an upper value, it records where the close sits within the band as a
 * percentage, and it records the band width relative to the band's midpoint in a second series
 * keyed "sma". The parameter properties write into a Parameters object, and ValidateParamter reads
 * them back and builds the band from that same object, so it must run before AddData(item) or
 * Calculate. Calculate replays every stored bar, and AddData(item) handles one new bar; both
 * append results, and Calculate also takes a snapshot that LastResultData returns. Locks on the
 * bar list and on the result lists guard feeding and reading from different threads, and
 * GetMinMaxValue gives the range of both series over an index window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;



namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class AccumulationDistributionPrice : IStudy
    {
        #region Variables
        string key;
        /// <summary>
        /// Index given to the next result pair, starting at 1; both series share it and
        /// ClearResultData does not reset it.
        /// </summary>
        private int index = 1;
        [Browsable(false)]
        private readonly Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
        private string displayname;
        private IStudy bollingerBand;
        private Parameters param;

        /// <summary>
        /// Exposed through dicResultData, but nothing in this class fills it.
        /// </summary>
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> resultDataLookup;

        private string input;
        [NonSerialized]
        Dictionary<string, List<ResultData>> lastResultData;
        private int avgperiod;
        private int standardDeviation;
        private Constants.AverageType studyType;
        [NonSerialized]
        private List<GraphDataItem> data = new List<GraphDataItem>();
        #endregion Variables

        #region Constructor
        public AccumulationDistributionPrice()
        {
            try
            {
                Study = Constants.StudyType.AccumulationDistributionPrice;
                key = "AccumulationDistributionPrice";
                displayname = "AccumulationDistributionPrice";
                param = new Parameters();
                data = new List<GraphDataItem>();
                // Replaces the dictionary from the field initializer and registers the only two
                // series this study writes: the position series under key and the width series
                // under "sma".
                resultData = new Dictionary<string, List<ResultData>>();
                resultData.Add(key, new List<ResultData>());
                resultData.Add("sma", new List<ResultData>());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "AccumulationDistributionPrice Constructor" + ex.Message);
            }
        }
        #endregion Constructor

        #region Properties
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return resultDataLookup; }
            set { resultDataLookup = value; }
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
            get { return data; }
        }

        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                // Swaps the whole bar list under its lock so that Calculate never replays a list
                // that is half replaced; the band is not fed here.
                lock (data)
                {
                    data.Clear();
                    data.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "AddData" + ex.Message);
            }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
                if (this.resultData != null)
                {
                    // A shallow copy: callers can add or remove keys freely, but the lists inside
                    // are the live result lists.
                    resultData = new Dictionary<string, List<ResultData>>(this.resultData);
                }
                return resultData;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Returns an empty dictionary when no calculation has run yet, or after
                // deserialization, since the field is not serialized.
                Dictionary<string, List<ResultData>> lastResultData = new Dictionary<string, List<ResultData>>();
                if (this.lastResultData != null)
                {
                    lastResultData = new Dictionary<string, List<ResultData>>(this.lastResultData);
                }
                return lastResultData;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }
        #region Parameters

        [DescriptionAttribute("Type Of Moving Average")]
        [Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get { return studyType; }
            set
            {
                studyType = value;
                // Each parameter setter mirrors its value into Parameter under the name that
                // ValidateParamter later reads, so the property grid and the band stay in step.
                this.Parameter.SetValue("AvgType", value);
            }
        }
        [DescriptionAttribute("Average Period")]
        [Category("Parameters")]
        public int AvgPeriod
        {
            get { return avgperiod; }
            set
            {
                avgperiod = value;
                this.Parameter.SetValue("Period", value);
            }
        }
        [DescriptionAttribute("Standard Deviation")]
        [Category("Parameters")]
        public int Deviation
        {
            get { return standardDeviation; }
            set
            {
                standardDeviation = value;
                this.Parameter.SetValue("StdDev", value);
            }
        }
        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [DescriptionAttribute("OHLC Input")]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                this.Parameter.SetValue("InputOHLC", value);
            }
        }
        #endregion Parameters

        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }
        [Browsable(false)]
        public string ErrorLog { get; set; }
        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    // Example: with an average type whose name starts with "S", period 20,
                    // deviation 2 and input "Close", this gives
                    // "AccumulationDistributionPrice(S_20_2_Close)".
                    sb.Append(StudyKey).Append("(")
                        .Append(this.studyType.ToString().Substring(0, 1)).Append("_")
                        .Append(this.AvgPeriod).Append("_")
                        .Append(this.Deviation).Append("_")
                        .Append(input).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this,
                        "StudyName" + ex.Message);
                }
                return sb.ToString();
            }
        }

        public bool IsProcessKey(string key)
        {
            return (this.ProcessKey == key);
        }

        #endregion Properties

        #region Methods

        public float NthPrevious(string key, int value)
        {
            try
            {
                // Returns the element value + 1 from the end, so 0 is the latest. When Count is
                // value or less, 0 is returned.
                if (this.resultData[key].Count > value)
                {
                    return this.resultData[key].ElementAt((this.resultData[key].Count - (value + 1))).Result;
                }
                return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "NthPrevious" + ex.Message);
                return 0f;
            }
        }
        public float LastValue(string key)
        {
            try
            {
                // An unknown key throws inside the try, which is logged and treated like an empty
                // series, so 0 comes back.
                if (this.resultData[key].Count > 0)
                {
                    return this.resultData[key][this.resultData[key].Count - 1].Result;
                }
                return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "LastValue" + ex.Message);
                return 0f;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min and Max throw on an empty float sequence, so these need at least one
            // result in the main series.
            get { return this.resultData[this.key].Min(a => a.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return this.resultData[this.key].Max(a => a.Result); }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    // The band must see the bar before its last Lower and Upper values can
                    // describe it; bollingerBand is null until ValidateParamter runs, and then
                    // this throws and is logged.
                    this.bollingerBand.AddData(data);
                    this.data.Add(data);
                }
                // During warm-up the band has no output yet, so the bar is stored but no result is
                // made and index does not advance.
                if ((this.bollingerBand.LastResultData["Lower"]).Count > 0)
                {
                    if ((this.bollingerBand.LastResultData["Upper"]).Count > 0)
                    {
                        this.CalculateValue(data);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "AddData" + ex.Message);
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
                // Pulls the values back out of Parameter with direct casts, so a missing or
                // mistyped entry throws and the method returns false.
                this.input = (string)this.Parameter.GetValue("InputOHLC");
                this.avgperiod = (int)this.Parameter.GetValue("Period");
                this.studyType = (Constants.AverageType)this.Parameter.GetValue("AvgType");
                // Assigned through the property, so "StdDev" is written back into Parameter as
                // well.
                this.Deviation = (int)this.Parameter.GetValue("StdDev");
                // Every call builds a new band that shares this study's Parameters object, which
                // drops any state the old band had built up.
                bollingerBand = new BollingerBand();
                this.bollingerBand.Parameter = param;
                if (!this.bollingerBand.ValidateParamter())
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "ValidateParamter" + ex.Message);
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
                        // Replays every stored bar through the band in order; results are appended
                        // to what the series already hold, so ClearResultData is what empties them
                        // before a full recompute.
                        data.ForEach(item =>
                        {
                            this.bollingerBand.AddData(item);
                            if ((this.bollingerBand.LastResultData["Lower"]).Count > 0)
                            {
                                if ((this.bollingerBand.LastResultData["Upper"]).Count > 0)
                                {
                                    this.CalculateValue(item);
                                }
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseOnLogger(this,
                            "Calculate" + ex.Message);
                    }
                }

                // Set even when the replay threw part way, so GetMinMaxValue will read whatever
                // results were made.
                this.HasResultData = true;

                lock (resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "Calculate" + ex.Message);
            }
        }

        private void CalculateValue(GraphDataItem item)
        {
            float lowerValue = 0;
            float percentB = 0;
            try
            {
                // Uses the band's latest values, which belong to the bar the band saw most
                // recently.
                float lowerBand = this.bollingerBand.LastResultData["Lower"].Last().Result; ;
                float upperBand = this.bollingerBand.LastResultData["Upper"].Last().Result;

                // Position of the close within the band as a percentage: with lower 90, upper 110
                // and close 105 it gives 100 * 15 / 20 = 75, and a close outside the band gives a
                // value below 0 or above 100.
                lowerValue = 100 * ((item.CPrice - lowerBand) / (upperBand - lowerBand));
                // Band width as a percentage of the band midpoint: with lower 90 and upper 110 it
                // gives 100 * 20 / 100 = 20; when upper equals lower, float division on the line
                // above gives Infinity or NaN rather than throwing.
                percentB = 100 * ((upperBand - lowerBand) / ((upperBand + lowerBand) / 2));


                lock (resultData[key])
                {
                    // The timestamp is the bar's Date and Time joined by a space, and the same
                    // index ties this entry to its twin in "sma".
                    resultData[key].Add(new ResultData(this.index, item.Date + " " + item.Time, lowerValue, false, 00f));
                }
                lock (resultData["sma"])
                {
                    resultData["sma"].Add(new ResultData(this.index, item.Date + " " + item.Time, percentB, false, 00f));
                }
                // Incremented only after both adds succeed, so both series stay aligned by index.
                this.index++;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "CalculateValue" + ex.Message);
            }
        }

        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    // Takes the newest stored bar and scores it against the band's current values
                    // without feeding it to the band, so the band must already have seen this bar;
                    // an empty list throws here, and the exception is logged.
                    var item = this.data.Last();
                    this.CalculateValue(item);
                }
                else
                {
                    this.Calculate();
                }
                // Refreshes the snapshot in both branches; the lastData branch leaves
                // HasResultData as it was.
                lock (resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "Calculate" + ex.Message);
            }
        }
        public void Plot()
        {
        }

        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    // Empties the lists but keeps both keys, so later calculations can append
                    // without registering the series again.
                    foreach (var list in resultData.Values)
                    {
                        list.Clear();
                    }
                }
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    "ClearResultData" + ex.Message);
            }
        }

        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both values when there is no result data, or when no entry
            // falls in the window.
            minVal = -9999;
            maxVal = -9999;
            List<float> lstMinMaxVal = new List<float>();
            Dictionary<string, List<ResultData>> dicResultData = new Dictionary<string, List<ResultData>>();

            if (!this.HasResultData)
            {
                return;
            }

            lock (this.resultData)
            {
                // Copies the key set under the dictionary lock, then locks each list on its own
                // while it is read.
                dicResultData = new Dictionary<string, List<ResultData>>(this.resultData);
            }

            foreach (KeyValuePair<string, List<ResultData>> kpResult in dicResultData)
            {
                try
                {
                    if (kpResult.Value.Count > 0)
                    {
                        lock (kpResult.Value)
                        {
                            // The window includes both ends and one index past endIndex:
                            // startIndex 5 and endIndex 10 take indices 5 through 11.
                            var info = kpResult.Value.ToList().Where(x => x.Index >= (startIndex) && x.Index <= (endIndex + 1)).ToList();

                            if (info != null)
                            {
                                if (info.Count() > 0)
                                {
                                    // Each series that has entries in the window adds its own
                                    // minimum and maximum, so the final pair spans both series
                                    // together.
                                    lstMinMaxVal.Add(info.Min(a => a.Result));
                                    lstMinMaxVal.Add(info.Max(a => a.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this,
                        "GetMinMaxValue" + ex.Message);
                }
            }
            if (lstMinMaxVal.Count() > 0)
            {
                minVal = lstMinMaxVal.Min();
                maxVal = lstMinMaxVal.Max();
            }
        }
        public void UpdateData(GraphDataItem data)
        {
        }
        #endregion Methods
    }
}
