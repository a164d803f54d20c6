/*
 * Computes an ADXR study by running an inner ADX study on the same bars and averaging the newest
 * ADX value with the one period - 1 positions earlier. ValidateParamter must run first: it reads
 * input, period, studyType and avgPeriod from the shared Parameters and builds the ADX study that
 * every later call relies on. Bars arrive in bulk through AddData(list) followed by Calculate(),
 * which feeds each stored bar to ADX and then computes it. They can also arrive one at a time
 * through AddData(bar), which does both steps at once, and UpdateData redoes the newest bar. Each
 * result is appended to a list per key and to a dictionary keyed by a running index, and Calculate
 * snapshots the lists for LastResultData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Threading;
using Pelralix.TradeTiger.Global;
using System.Linq;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public partial class ADXR : IStudy
    {
        /// <summary>
        /// Index given to the next result. It starts at 1 and rises by one for each computed bar,
        /// so it is also the dictionary key UpdateData uses to drop the newest result.
        /// </summary>
        int index = 1;

        #region Class variable declaration
        string key;
        string displayname;

        /// <summary>
        /// Inner ADX study, built in ValidateParamter with this study's Parameters object and null
        /// until then. It must receive every bar before Calculate(GraphDataItem) reads its ADX
        /// list.
        /// </summary>
        IStudy adx;

        Parameters param = new Parameters();
        [NonSerialized]
        List<GraphDataItem> data;
        #endregion

        #region Properties provide in funtionality
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> dicIndexedResult;
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return dicIndexedResult;
            }
            set
            {
                dicIndexedResult = value;
            }
        }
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
                return data;
            }
        }

        /// <summary>
        /// Used to add data in Indicator
        /// </summary>
        /// <param name="dataItem">Input data</param>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                // Replaces the stored bars rather than appending to them. The ADX study is not
                // given these bars here; Calculate() passes each of them to it.
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to add Data:" + ex.ToString());
            }
        }

        Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
        /// <summary>
        /// Get Result data of Indicator
        /// </summary>
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dicData = new Dictionary<string, List<ResultData>>();

                // Callers get a copy made by StudyHelper.CloneResults, so changes to the returned
                // lists do not reach the study. If the field is null, an empty dictionary comes
                // back.
                if (resultData != null)
                    dicData = StudyHelper.CloneResults(resultData);

                return dicData;
            }
        }

        [NonSerialized]
        Dictionary<string, List<ResultData>> dicResult;
        /// <summary>
        /// Get last calculated result data
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Returns a copy of the snapshot taken at the end of Calculate() or
                // Calculate(bool), not of the live lists, so it is empty before any calculation.
                Dictionary<string, List<ResultData>> dicData = new Dictionary<string, List<ResultData>>();
                if (dicResult != null)
                    dicData = StudyHelper.CloneResults(dicResult);

                return dicData;
            }
        }

        /// <summary>
        /// Used to decide which graph type will be used to plot indicator
        /// </summary>
        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }
        /// <summary>
        /// True only when key matches StudyKey, which the constructor sets to "ADXR"; a null
        /// argument gives false.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return StudyKey.Equals(key);
        }
        #endregion

        #region User defined methods
        /// <summary>
        /// Used to get the specified previous value.
        /// </summary>
        /// <param name="key">Result key</param>
        /// <param name="value">Number of element from last value</param>
        /// <returns>Requested value</returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // With value equal to Count or more, 0 comes back. Value 0 gives the last
                // element.
                if (resultData[key].Count > value)
                    return resultData[key].ElementAt(resultData[key].Count - (value + 1)).Result;

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to get previous value:" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Type Of Moving Average
        /// </summary>
        [Description("Type Of Moving Average")]
        [Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get
            {
                return studyType;
            }
            set
            {
                studyType = value;
                // Each parameter setter also writes its value into Parameters under its own key,
                // and ValidateParamter later reads it back from there.
                param.SetValue("studyType", value);
            }
        }
        Constants.AverageType studyType;

        /// <summary>
        /// Number of period used to calculate trend
        /// </summary>
        [Description("Trend Period")]
        [Category("Parameters")]
        public int Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
                param.SetValue("period", value);
            }
        }
        int period;

        /// <summary>
        /// Number of period used to calculate average.
        /// </summary>
        [Description("Average Period")]
        [Category("Parameters")]
        public int AvgPeriod
        {
            get
            {
                return avgPeriod;
            }
            set
            {
                avgPeriod = value;
                param.SetValue("avgPeriod", value);
            }
        }
        int avgPeriod;

        /// <summary>
        /// Determins which values will be used to calculate Indicator
        /// </summary>
        [Description("OHLC Input")]
        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                param.SetValue("input", value);
            }
        }

        string input;

        /// <summary>
        /// used to save instance specific data
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sbStudyName = new StringBuilder();
                try
                {
                    // Builds the form "(ADXR)" + first letter of the average type's name + "_" +
                    // period + "_" + avgPeriod + "_" + input + ")". For example, period 14 and
                    // avgPeriod 9 give "(ADXR)" + that letter + "_14_9_" + input + ")".
                    sbStudyName = sbStudyName.Append("(ADXR)")
                        .Append(studyType.ToString().Substring(0, 1)).Append("_")
                        .Append(period).Append("_")
                        .Append(avgPeriod).Append("_")
                        .Append(input).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaisedErrorLog(this, "Failed to get StudyName:" + ex.ToString());
                }
                return sbStudyName.ToString();
            }
        }

        /// <summary>
        /// Used to get last value.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                // An unknown key is logged and gives 0, and an empty list also gives 0.
                if (resultData[key].Count > 0)
                    return resultData[key].ElementAt(resultData[key].Count - 1).Result;
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to get last value:" + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Covers only the main ADXR list, warm-up zeros included. Min on an empty list
                // throws InvalidOperationException, so at least one result must exist.
                return resultData[key].Min(af => af.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Same list and same precondition as MinValue, since Max on an empty list also
                // throws.
                return resultData[key].Max(af => af.Result);
            }
        }

        /// <summary>
        /// To get indicator display type over the chart 
        /// </summary>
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

        /// <summary>
        /// Used to add new data in indicator.
        /// </summary>
        /// <param name="data">Input Data</param>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    // The bar goes to the ADX study before Calculate(data) runs, so the ADX list
                    // already includes it when the average is taken. If ValidateParamter has not
                    // run, adx is null, the bar is not stored and the exception is logged.
                    adx.AddData(data);
                    this.data.Add(data);
                }

                Calculate(data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to add Data:" + ex.ToString());
            }
        }
        #endregion

        public ADXR()
        {
            Study = Constants.StudyType.ADXR;

            // Study key and display name are both "ADXR". The "ADXR_Line" collections are created
            // empty next to the main ones.
            key = displayname = "ADXR";

            param = new Parameters();
            data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(key, new List<ResultData>());
            resultData.Add("ADXR_Line", new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData[key] = new Dictionary<int, ResultData>();
            dicResultData["ADXR_Line"] = new Dictionary<int, ResultData>();
        }

        #region IStudy members
        public bool ValidateParamter()
        {
            try
            {
                // Each GetValue result is cast directly, so a missing entry or a value of the
                // wrong type throws, is logged, and validation returns false.
                input = (string)Parameter.GetValue("input");
                period = (int)Parameter.GetValue("period");
                studyType = (Constants.AverageType)Parameter.GetValue("studyType");
                avgPeriod = (int)Parameter.GetValue("avgPeriod");

                // A fresh ADX study is built on every validation and shares this study's
                // Parameters object, so it sees the same settings; any history held by the
                // previous ADX instance is dropped.
                adx = new ADX();
                adx.Parameter = param;
                if (!adx.ValidateParamter())
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to Validate Parameter:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Used to calculate indicator result.
        /// </summary>
        public void Calculate()
        {
            lock (this.data)
            {
                try
                {
                    // Each stored bar is first handed to the ADX study and then computed, in list
                    // order. An exception stops the loop at that bar and is logged.
                    this.data.ForEach(af =>
                    C(af));
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaisedErrorLog(this, "Failed to Calculate:" + ex.ToString());
                }
            }

            // HasResultData is set even when the loop failed. The LastResultData snapshot is then
            // taken under the resultData lock.
            HasResultData = true;

            lock (resultData)
                dicResult = StudyHelper.CloneResults(resultData);
        }

        private void C(GraphDataItem af)
        {
            adx.AddData(af);
            Calculate(af);
        }

        /// <summary>
        /// Used to calculate indicator result.
        /// </summary>
        /// <param name="data">last unprocssed data</param>
        void Calculate(GraphDataItem data)
        {
            float highestHigh = 0;
            try
            {
                float lowestLow = 0;
                // During warm-up, until ADX has at least period values, a zero result is stored
                // under the current index so there is still one result per bar.
                if (adx.ResultData["ADX"].Count < period)
                {
                    lock (resultData[key])
                        resultData[key].Add(new ResultData(index, data.Date.ToString() + data.Time, 0, false, 0));
                    lock (dicResultData[key])
                        dicResultData[key].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, 0, false, 0));
                    Interlocked.Increment(ref index);
                    return;
                }

                highestHigh = adx.ResultData["ADX"].Last().Result;
                // The value at position Count - period lies period - 1 places before the newest
                // ADX value. Example: with period 14 and 20 ADX values, positions 19 and 6 are
                // read, and ADX values 30 and 20 give 25.
                lowestLow = adx.ResultData["ADX"].ElementAt(adx.ResultData["ADX"].Count - period).Result;
                // highestHigh is overwritten with the average of the two ADX values, which becomes
                // the stored result.
                highestHigh = (highestHigh + lowestLow) / 2;

                // The same value goes into the list and into the dictionary under the current
                // index, and only then does the index move on.
                lock (resultData[key])
                    resultData[key].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, highestHigh, false, 0));
                lock (dicResultData[key])
                    dicResultData[key].Add(index, new ResultData(index, data.Date.ToString() + " " + data.Time, highestHigh, false, 0));
                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to Calculate:" + ex.ToString());
            }
        }

        /// <summary>
        /// Used to calculate indicator result, incremental calculation
        /// </summary>
        /// <param name="lastData">last unprocssed data</param>
        public void Calculate(bool lastData)
        {
            try
            {
                // With true, only the newest stored bar is computed and the ADX study is not given
                // it here, so the result uses whatever ADX already holds. An empty bar list makes
                // Last() throw, which is logged. With false, every stored bar is run through
                // Calculate() again.
                if (lastData)
                {
                    GraphDataItem graphData = this.data.Last();
                    Calculate(graphData);
                }
                else
                    Calculate();

                // Refreshes the snapshot that LastResultData returns.
                lock (resultData)
                    dicResult = StudyHelper.CloneResults(resultData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to Calculate Last Data:" + ex.ToString());
            }
        }

        /// <summary>
        /// The newest bar was revised: the DMI study takes the revision, the bar replaces the last
        /// stored one and its result is computed again in place of the old one.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    // With no stored bars there is nothing to revise, so the ADX study and the
                    // results are left unchanged.
                    if (this.data.Count == 0)
                        return;
                    adx.UpdateData(data);
                    this.data[this.data.Count - 1] = data;
                }
                // The newest result is removed from the list and, under key index - 1, from the
                // dictionary; index then steps back so Calculate(data) stores the new result under
                // the same index. Example: after 10 bars index is 11, key 10 is removed, index
                // becomes 10, and the new result is stored as 10 with index back at 11.
                lock (resultData[key])
                    if (resultData[key].Count > 0)
                        resultData[key].RemoveAt(resultData[key].Count - 1);
                lock (dicResultData[key])
                    dicResultData[key].Remove(index - 1);
                Interlocked.Decrement(ref index);
                Calculate(data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to Update Data:" + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Used to plot result on different graph
        /// </summary>
        public void Plot()
        {
        }

        public void ClearResultData()
        {
            try
            {
                // Only the result collections are emptied; stored bars, the ADX study and the
                // running index keep their state. HasResultData turns false, so GetMinMaxValue
                // returns early afterwards.
                if (resultData != null)
                {
                    foreach (List<ResultData> lstResult in resultData.Values)
                        lstResult.Clear();
                    foreach (Dictionary<int, ResultData> dicResultItem in dicResultData.Values)
                        dicResultItem.Clear();
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisedErrorLog(this, "Failed to Clear ResultData:" + ex.ToString());
            }
        }

        /// <summary>
        /// To get indicator Min & Max on specified Indexs
        /// </summary>
        /// <param name="startIndex">Start Index</param>
        /// <param name="endIndex">End Index</param>
        /// <param name="minVal">Minimum Value</param>
        /// <param name="maxVal">Maximum Value</param>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 comes back for both values when there are no results or when no result falls
            // in range.
            minVal = -9999;
            maxVal = -9999;

            List<float> minMaxData = new List<float>();

            Dictionary<string, List<ResultData>> dicResultTemp = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
                return;

            // Works on a copy taken under the lock, so the filtering below does not hold the live
            // lists.
            lock (resultData)
            {
                dicResultTemp = StudyHelper.CloneResults(resultData);
            }

            foreach (KeyValuePair<string, List<ResultData>> dicKvp in dicResultTemp)
            {
                try
                {
                    if (dicKvp.Value.Count > 0)
                    {
                        lock (dicKvp.Value)
                        {
                            // The range takes Index values from startIndex up to endIndex + 1
                            // inclusive, and warm-up zeros count. Example: with results indexed 1
                            // to 20, startIndex 5 and endIndex 9 use indexes 5 to 10.
                            List<ResultData> req = dicKvp.Value.ToList().
                                Where(af => af.Index >= startIndex && af.Index <= (endIndex + 1)).ToList();

                            if (req != null && req.Count() > 0)
                            {
                                minMaxData.Add(req.Min(af => af.Result));
                                minMaxData.Add(req.Max(af => af.Result));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaisedErrorLog(this, "Failed to get MinMaxValue On Specified Index:" + ex.ToString());
                }
            }


            // The final min and max are taken over the per-key extremes, so they span every key
            // that had results in range.
            if (minMaxData.Count() > 0)
            {
                minVal = minMaxData.Min();
                maxVal = minMaxData.Max();
            }
        }

        #endregion
    }

    

}
