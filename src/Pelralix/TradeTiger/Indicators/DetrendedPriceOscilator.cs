/*
 * Computes a detrended price oscillator as an off-chart study. ValidateParamter must run first: it
 * reads the average type, input name, period and average period from Parameter, derives the lag
 * factor and builds an inner simple moving average of the close. Bars then pass one at a time
 * through ProcessData, either through AddData(GraphDataItem) and Calculate(true) or through
 * Calculate(), which replays every stored bar. ProcessData feeds each bar to the inner average,
 * subtracts a lagged average value from the bar's input value and appends a smoothed difference to
 * the "DPO" list. Calculate publishes a snapshot to lastResult, while LastValue, MinValue,
 * MaxValue and GetMinMaxValue read the live lists.
 */
using System;
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class DetrendedPriceOscilator : IStudy
    {
        private string key;
        private string displayname;
        private Parameters param;
        /// <summary>
        /// Fields marked NonSerialized are null after binary deserialization, because the
        /// constructor does not run then; ResultData and LastResultData fall back to an empty
        /// dictionary, and the other members report the failure through their catch blocks.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> data;
        private string input;
        private int period;
        private int avgPeriod;
        /// <summary>
        /// Lag length period / 2 + 1, set in ValidateParamter; a period of 20 gives 11.
        /// </summary>
        private int factor;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> result;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResult;
        /// <summary>
        /// Sliding window of inner moving-average values; once it holds factor entries, its oldest
        /// entry is the lagged average and is then removed.
        /// </summary>
        List<float> tempList = new List<float>();
        /// <summary>
        /// Sliding window of differences between price and lagged average; at avgPeriod entries
        /// their mean becomes one DPO value and the oldest is dropped.
        /// </summary>
        List<float> tempList1 = new List<float>();
        /// <summary>
        /// 1-based position of the next bar to process. It advances after every bar, whether or not
        /// a result was written, and is never reset, so a later Calculate continues counting.
        /// </summary>
        int index = 1;
        /// <summary>
        /// Created in ValidateParamter; until then ProcessData fails on it and only reports the
        /// error.
        /// </summary>
        private IStudy MvgAvg;
        private Constants.AverageType studyType;
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> m_dictResult;


        /// <summary>
        /// Sets the key and creates empty result lists; period, avgPeriod, input, factor and the
        /// inner average stay unset until ValidateParamter reads them from Parameter.
        /// </summary>
        public DetrendedPriceOscilator()
        {
            Study = Constants.StudyType.DetrendedPriceOscilator;
            key = "DPO";
            displayname = "Detrended Price Oscilator";
            param = new Parameters();
            data = new List<GraphDataItem>();
            result = new Dictionary<string, List<ResultData>>();
            result.Add(key, new List<ResultData>());
            result.Add("MVG", new List<ResultData>());
        }

        [System.ComponentModel.Browsable(false)]
        public string StudyKey
        {
            get
            {
                return key;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string DisplayName
        {
            get
            {
                return displayname;
            }
        }

        [System.ComponentModel.Browsable(false)]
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

        [System.ComponentModel.Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        /// <summary>
        /// Replaces the stored bars without computing anything; a Calculate call turns them into
        /// results.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "AddData: " + ex.ToString());
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {

                // Returns an empty dictionary when result is null, otherwise whatever
                // StudyHelper.CloneResults returns for it.
                Dictionary<string, List<ResultData>> temp = new Dictionary<string, List<ResultData>>();

                if (this.result != null)
                    temp = StudyHelper.CloneResults(result);

                return temp;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {

                // lastResult stays null until a Calculate call assigns it, so callers get an empty
                // dictionary before then.
                Dictionary<string, List<ResultData>> temp = new Dictionary<string, List<ResultData>>();

                if (this.lastResult != null)
                    temp = StudyHelper.CloneResults(lastResult);

                return temp;
            }

        }

        [System.ComponentModel.Browsable(false)]
        public Constants.StudyType Study
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public string ErrorLog
        {
            get;
            set;
        }

        /// <summary>
        /// Each parameter setter writes both the field and the matching Parameter entry, so
        /// ValidateParamter reads back the same value. The type chosen here appears in StudyName,
        /// but the inner average is built as Simple.
        /// </summary>
        [System.ComponentModel.Description("Type Of Moving Average")]
        [System.ComponentModel.Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get
            {
                return this.studyType;
            }
            set
            {
                this.studyType = value;
                this.Parameter.SetValue("AverageType", value);
            }
        }
        [System.ComponentModel.Description("Trend Period")]
        [System.ComponentModel.Category("Parameters")]
        public int Period
        {
            get
            {
                return this.period;
            }
            set
            {
                this.period = value;
                this.Parameter.SetValue("Period", value);
            }
        }
        [System.ComponentModel.Description("Average Period")]
        [System.ComponentModel.Category("Parameters")]
        public int AvgPeriod
        {
            get
            {
                return this.avgPeriod;
            }
            set
            {
                this.avgPeriod = value;
                this.Parameter.SetValue("AvgPeriod", value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool HasResultData { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public string ProcessKey { get; set; }

        [System.ComponentModel.Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder value = new StringBuilder();
                try
                {
                    // Joins Constants.STUDY, the first letter of the average type's name, and
                    // Period and AvgPeriod separated by Constants.COMMA, then
                    // Constants.CLOSE_BRACKET.
                    value.Append(Constants.STUDY).Append(this.studyType.ToString().Substring(0, 1)).Append(Constants.COMMA).Append(this.Period).Append(Constants.COMMA).Append(this.AvgPeriod).Append(Constants.CLOSE_BRACKET);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.NotifyError(this, "StudyName: " + ex.ToString());
                }
                return value.ToString();
            }
        }

        /// <summary>
        /// Returns the Result of the newest entry for key and 0 when the list is empty; a key
        /// missing from result is reported, and 0 is returned.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.result[key].Count > 0)
                {
                    return this.result[key][this.result[key].Count - 1].Result;
                }
                else
                    return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "LastValue: " + ex.ToString());
                return 0.0f;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public float MinValue
        {
            get
            {
                // Reads the live "DPO" list through the field key; with no entries, Min throws
                // InvalidOperationException, and no catch here handles it.
                return this.result[key].Min(data => data.Result);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public float MaxValue
        {
            get
            {
                return this.result[key].Max(data => data.Result);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OffChart;
            }
        }

        /// <summary>
        /// Appends one bar and processes it at once, so results grow without Calculate; the lock
        /// covers only the append, not ProcessData.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                    this.data.Add(item: data);

                ProcessData(data);
                // The pre-incremented value is assigned back, so the net effect is index + 1.
                index = ++index;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "AddData: " + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            // Returns 0 for every argument; dateTime is not looked up.
            return 0.0f;
        }

        public bool IsProcessKey(string key)
        {
            // Substring test against StudyKey, so with "DPO" a key such as "DP" also matches.
            return this.StudyKey.Contains(value: key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                // value counts back from the latest entry: 0 is the last item and 1 the one
                // before. When Count is value or less there is no such entry, and 0 is
                // returned.
                if (this.result[key].Count > value)
                {
                    return this.result[key].ElementAt((this.result[key].Count - (value + 1))).Result;
                }
                else
                    return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "NthPrevious: " + ex.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// An int or enum parameter that is missing or of another type makes its cast throw; the
        /// error is then reported and false returned, and the fields read before the failure keep
        /// their new values.
        /// </summary>
        public bool ValidateParamter()
        {

            try
            {
                this.studyType = (Constants.AverageType)this.Parameter.GetValue("AverageType");
                this.input = (string)this.Parameter.GetValue("Input");
                this.period = (int)this.Parameter.GetValue("Period");
                this.avgPeriod = (int)this.Parameter.GetValue("AvgPeriod");
                this.factor = this.period / 2 + 1;

                // A new inner average replaces any earlier one, so its history restarts; tempList,
                // tempList1, index and result are not reset here.
                this.MvgAvg = new MovingAverage();
                MvgAvg.Parameter.SetValue("Period", this.period);
                MvgAvg.Parameter.SetValue("AverageType", Constants.AverageType.Simple);
                // The inner average always reads the close, while ProcessData subtracts from the
                // value named by input.
                MvgAvg.Parameter.SetValue("Input", "close");
                MvgAvg.ValidateParamter();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, ex.ToString() ?? string.Empty);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both windows restart, but new results are appended to whatever the lists already hold;
        /// index and the inner average keep their state, and ClearResultData empties only the
        /// lists.
        /// </summary>
        public void Calculate()
        {
            try
            {
                tempList = new List<float>();
                tempList1 = new List<float>();

                lock (this.data)
                {
                    try
                    {
                        this.data.ForEach(action: data =>
                        {
                            ProcessData(data);
                            index = ++index;
                        });
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.NotifyError(this, "ProceesData foreach: " + ex.ToString());
                    }
                }

                // Set even when the loop reported an error, so GetMinMaxValue will read whatever
                // the lists hold.
                HasResultData = true;
                lock (this.result)
                    this.lastResult = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "Calculate: " + ex.ToString());
            }
        }

        void ProcessData(GraphDataItem gdata)
        {
            try
            {

                // Overwrites Result on the caller's bar object with the input value before the bar
                // reaches the inner average.
                gdata.Result = gdata.GetValueByName(this.input);
                MvgAvg.AddData(gdata);

                // Until the inner average has a value, the bar adds nothing to either window.
                if (this.MvgAvg.LastResultData[this.MvgAvg.StudyKey].Count > 0)
                {
                    tempList.Add(this.MvgAvg.LastResultData[this.MvgAvg.StudyKey].Last().Result);
                    // Example with period 20 and avgPeriod 3: factor is 11, so the first
                    // difference comes at the 11th averaged bar and uses the average from 10
                    // entries earlier; the first DPO value comes two differences later as the mean
                    // of three.
                    if (tempList.Count == this.factor)
                    {
                        tempList1.Add(gdata.GetValueByName(this.input) - tempList.ElementAt(0));
                        tempList.RemoveAt(0);
                        // With avgPeriod at 0 or below, the count never matches, so no result is
                        // written and tempList1 keeps growing.
                        if (tempList1.Count == avgPeriod)
                        {
                            // The entry carries the current index, a date, Constants.SPACE and
                            // time label, and the mean of exactly avgPeriod differences.
                            lock (this.result["DPO"])
                                this.result["DPO"].Add(new ResultData(index, gdata.Date.ToString() + Constants.SPACE + gdata.Time, tempList1.Average(), false, 0.0f));
                            tempList1.RemoveAt(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "ProcessData: " + ex.ToString());
            }
        }

        /// <summary>
        /// true runs ProcessData on data.Last() only, whether or not that bar was processed before;
        /// with no stored bars, Last throws and the error is reported. false replays every bar
        /// through Calculate().
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {

                if (lastData)
                {
                    GraphDataItem data = this.data.Last();
                    ProcessData(data);
                    index = ++index;
                }
                else
                    this.Calculate();

                // Both branches refresh lastResult; after false it is assigned twice, once inside
                // Calculate().
                lock (this.result)
                    this.lastResult = this.ResultData;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "Calculate: " + ex.ToString());
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Empties every result list but keeps the keys; the windows, index and inner average keep
        /// their state.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.result != null)
                {
                    foreach (List<ResultData> list in this.result.Values)
                    {
                        list.Clear();
                    }
                }

                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "ClearResultData: " + ex.ToString());
            }
        }

        [System.ComponentModel.Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 stays in both outputs when there are no results or none fall in range.
            minVal = -9999.0f;
            maxVal = -9999.0f;


            List<float> Values = new List<float>();

            Dictionary<string, List<ResultData>> lastResult = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
                return;

            lock (this.result)
                lastResult = StudyHelper.CloneResults(this.result);

            foreach (KeyValuePair<string, List<ResultData>> objKVP in lastResult)
            {
                try
                {
                    if (objKVP.Value.Count() > 0)
                    {
                        lock (objKVP.Value)
                        {
                            // Keeps entries from startIndex through endIndex + 1, one past
                            // endIndex; min and max are pooled across every key's list.
                            List<ResultData> objvalue = objKVP.Value.ToList().Where(obj => obj.Index >= startIndex && obj.Index <= endIndex + 1).ToList();
                            if (objvalue != null)
                                if (objvalue.Count > 0)
                                {
                                    Values.Add(objvalue.Min(data => data.Result));
                                    Values.Add(objvalue.Max(data => data.Result));
                                }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.NotifyError(this, "GetMinMaxValue: " + ex.ToString());
                }
            }

            if (Values.Count() > 0)
            {
                minVal = Values.Min();
                maxVal = Values.Max();
            }
        }

        /// <summary>
        /// Does nothing, so a changed bar is not reprocessed.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
        }

        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return m_dictResult; }
            set { m_dictResult = value; }
        }
    }
}
