/*
 * Holds two IStudy implementations. CongessionIndex keeps a list of price bars and slides a window
 * of Period bars across them. For each full window it stores the spread between the highest and
 * lowest CPrice as a percentage of the lowest, in a single series under its key. A full replay
 * goes through Calculate(), incremental updates go through AddData(GraphDataItem) or
 * Calculate(true), and readers get cloned snapshots of the results. DATR pushes six parameter
 * values into Parameters from its setters and reads them back in ValidateParamter, while its
 * calculation and query members return fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Threading;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// All logic and calculation we put in ths class
    /// </summary>
    [Serializable()]
    internal class CongessionIndex : IStudy
    {
        /// <summary>
        /// Name of the only result series; it doubles as the dictionary key in ResultDatas, and
        /// LastValue, NthPrevious, MinValue and MaxValue look results up by it.
        /// </summary>
        string key;
        string displayname;
        Parameters param;

        /// <summary>
        /// Input bars; the list object itself is the lock shared by both AddData overloads and
        /// Calculate().
        /// </summary>
        [NonSerializedAttribute]
        List<GraphDataItem> data;
        string input;
        int period;
        [NonSerialized]
        Dictionary<string, List<ResultData>> ResultDatas;
        /// <summary>
        /// Snapshot refreshed after each calculation; LastResultData hands out a clone of it.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> lastResultData;
        /// <summary>
        /// Only stored and returned through dicResultData; nothing in this class fills it.
        /// </summary>
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> dicResultDatas;

        /// <summary>
        /// Running bar counter starting at 1, incremented for every bar fed to the private
        /// Calculate, including bars before the window fills, so with period 3 the first result
        /// carries index 3. Calculate() resets tempList but not this counter, so a replay continues
        /// numbering from where the previous pass stopped.
        /// </summary>
        Int32 index = 1;
        /// <summary>
        /// Sliding window of the most recent bars; between calls it holds at most period minus one
        /// items.
        /// </summary>
        List<GraphDataItem> tempList = new List<GraphDataItem>();

        public CongessionIndex()
        {
            Study = Constants.StudyType.CongessionIndex;
            key = "Congession Index";
            displayname = "Congession Index";
            param = new Parameters();
            data = new List<GraphDataItem>();
            tempList = new List<GraphDataItem>();

            // Only the key entry is created, and every lookup in the class assumes it exists.
            ResultDatas = new Dictionary<string, List<ResultData>>();
            ResultDatas.Add(key, new List<ResultData>());
        }

        #region IStudy Members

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
            get { return this.data; }
        }

        /// <summary>
        /// Replaces the bar list without calculating anything; results change only when Calculate
        /// is called afterwards.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.data)
                {
                    data.Clear();
                    data.AddRange(dataItem);
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "AddData " + exp.ToString());
            }
        }

        [Browsable(false)]
        public string Input
        {
            get { return input; }
            set { input = value; }
        }

        /// <summary>
        /// Returns a deep copy made by StudyHelper, so callers cannot alter the live lists; after
        /// deserialization the NonSerialized field is null and an empty dictionary comes back
        /// instead.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (ResultDatas != null)
                {
                    result = StudyHelper.CloneResults(ResultDatas);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                {
                    result = StudyHelper.CloneResults(lastResultData);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study
        {
            get;
            set;
        }

        [Browsable(false)]
        public string ErrorLog
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the newest result, or 0 when the series is empty; an unknown key throws
        /// KeyNotFoundException, which is logged and also yields 0, so 0 cannot be told apart from
        /// a real zero index value.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (ResultDatas[key].Count > 0)
                {
                    return ResultDatas[key][ResultDatas[key].Count - 1].Result;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "LastValue" + exp.ToString());
            }
            return 0;
        }

        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        [Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }

        /// <summary>
        /// LINQ Min and Max throw InvalidOperationException on an empty sequence, and nothing
        /// catches it here, so these getters need at least one result.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get { return ResultDatas[key].Min(a => a.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return ResultDatas[key].Max(a => a.Result); }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sbName = new StringBuilder();
                try
                {
                    sbName.Append("Congession Index(").Append(Period).Append(")");
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.OnErrorLog(this, "StudyName " + exp.ToString());
                }
                return sbName.ToString();
            }
        }

        /// <summary>
        /// The setter mirrors the value into Parameter under "IndexPeriod", the same key
        /// ValidateParamter reads back.
        /// </summary>
        [Description("Index Period")]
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
                Parameter.SetValue("IndexPeriod", value);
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

        /// <summary>
        /// A key matches only the exact StudyName text, for example "Congession Index(14)", so a
        /// different period never matches.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return StudyName.Equals(key);
        }

        /// <summary>
        /// A value of 0 means the newest result: with 5 results and value 2 it reads ElementAt(2),
        /// the third from the end. With Count not above value it returns 0, and a negative value
        /// makes ElementAt throw, which is logged and also returns 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (ResultDatas[key].Count > value)
                {
                    return ResultDatas[key].ElementAt((ResultDatas[key].Count - (value + 1))).Result;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "NthPrevious " + exp.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Appends the bar under the lock and then feeds it to the window outside the lock, so each
        /// bar added here produces at most one new result right away.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(data);
                }
                Calculate(data);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "AddData " + exp.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// The unboxing cast succeeds only if the stored value is a boxed int; any other type
        /// throws InvalidCastException, which is logged, leaves period unchanged and returns false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                period = (int)Parameter.GetValue("IndexPeriod");
                return true;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, exp.ToString() ?? "");
            }

            return false;
        }

        public void Calculate()
        {
            // A fresh window makes the replay start empty; results already stored are not removed
            // here, only ClearResultData empties them.
            tempList = new List<GraphDataItem>();
            lock (data)
            {
                try
                {
                    data.ForEach(c => Calculate(c));
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.OnErrorLog(this, "Calculate " + exp.ToString());
                }
            }

            // Set even when the replay threw or produced nothing; GetMinMaxValue relies on this
            // flag.
            HasResultData = true;
            lock (ResultDatas)
            {
                // Goes through the cloning ResultData getter, so the snapshot shares no lists with
                // ResultDatas.
                lastResultData = ResultData;
            }
        }

        /// <summary>
        /// Pushes one bar into the window and, once the window holds exactly period bars, appends
        /// one result and drops the oldest bar.
        /// </summary>
        private void Calculate(GraphDataItem temp)
        {
            float indexValue = 0;
            try
            {
                tempList.Add(temp);
                // After RemoveAt(0) the window stays at period minus one, so every later bar hits
                // this branch once; a period of 0 or less never matches and yields no results.
                if (tempList.Count == period)
                {
                    // Despite their names, maximumHighValue holds the lowest CPrice and
                    // minimumLowValue the highest.
                    float maximumHighValue = tempList.Min(a => a.CPrice);
                    float minimumLowValue = tempList.Max(a => a.CPrice);
                    // A flat window, or any non-positive extreme, keeps indexValue at 0, which
                    // also avoids dividing by zero.
                    if (minimumLowValue != maximumHighValue)
                    {
                        if (maximumHighValue > 0 && minimumLowValue > 0)
                        {
                            // For prices 10, 12 and 11 the lowest is 10 and the highest 12, giving
                            // (12 - 10) / 10 * 100 = 20.
                            indexValue = (((minimumLowValue - maximumHighValue) / maximumHighValue) * 100);
                        }
                    }
                    lock (ResultDatas[key])
                    {
                        // The label joins the bar's Date and Time with a space, and the result is
                        // tagged with the running bar index.
                        ResultDatas[key].Add(new ResultData(index, temp.Date + " " + temp.Time, indexValue, false, 0));
                    }

                    tempList.RemoveAt(0);
                }

                Interlocked.Increment(ref index);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "Calculate " + exp.ToString());
            }
        }

        /// <summary>
        /// True processes only the last bar of data, continuing the current window; false replays
        /// every bar. data.Last() on an empty list throws, which is logged. Both paths then refresh
        /// lastResultData.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    var newCalculation = data.Last();
                    Calculate(newCalculation);
                }
                else
                {
                    Calculate();
                }

                lock (ResultDatas)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "Calculate " + exp.ToString());
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Empties each series but keeps its key, so lookups by key still succeed afterwards;
        /// tempList and index are left as they are.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (ResultDatas != null)
                {
                    foreach (List<ResultData> results in ResultDatas.Values)
                    {
                        results.Clear();
                    }
                }
                HasResultData = false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "ClearResultData " + exp.ToString());
            }
        }

        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is what callers receive when there are no results or no result falls in the
            // range.
            minVal = -9999;
            maxVal = -9999;
            List<float> values = new List<float>();
            Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
            {
                // We Don't have any :(
                return;
            }

            lock (ResultDatas)
            {
                // Cloning under the lock lets the filtering below run without holding ResultDatas.
                result = StudyHelper.CloneResults(ResultDatas);
            }

            foreach (KeyValuePair<string, List<ResultData>> kvp in result)
            {
                try
                {
                    if (kvp.Value.Count > 0)
                    {
                        lock (kvp.Value)
                        {
                            // The upper bound is endIndex + 1 inclusive, so startIndex 5 and
                            // endIndex 7 take indices 5 to 8.
                            var tempList = kvp.Value.ToList().Where(a => a.Index >= startIndex && a.Index <= endIndex + 1).ToList<ResultData>();
                            if (tempList != null)
                            {
                                if (tempList.Count() > 0)
                                {
                                    values.Add(tempList.Min(a => a.Result));
                                    values.Add(tempList.Max(a => a.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.OnErrorLog(this, "GetMinMaxValue " + exp.ToString());
                }
            }

            // Each series contributed its own min and max, and these give the extremes across all
            // series.
            if (values.Count > 0)
            {
                minVal = values.Min();
                maxVal = values.Max();
            }
        }

        public void UpdateData(GraphDataItem data)
        {
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicResultDatas; }
            set { dicResultDatas = value; }
        }

        #endregion
    }

    /// <summary>
    /// Stores DATR settings in Parameters and reloads them; its IStudy calculation and query
    /// members return fixed zeros, false or empty values.
    /// </summary>
    [Serializable()]
    public class DATR : IStudy
    {
        #region Properties
        /// <summary>
        /// Defaults to 14; the other settings stay 0 until set or loaded.
        /// </summary>
        int datrPeriod = 14;
        int datrVal1;
        int datrVal2;
        int xDatr;
        int yDatr;
        float datrVal;
        string displayname;
        Parameters param;
        [NonSerialized]
        Dictionary<string, List<ResultData>> ResultDatas;
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> dicResultDatas;
        #endregion

        #region Constructor
        public DATR()
        {
            Study = Constants.StudyType.DATR;
            displayname = "DATR";
            param = new Parameters();
            data = new List<GraphDataItem>();
            ResultDatas = new Dictionary<string, List<ResultData>>();
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
        }
        #endregion

        #region Parameter
        [Description("DATR Value should be from 1 to 14")]
        [Category("Parameters")]
        [DisplayName("DATR Period")]
        public int DATRPeriod
        {
            get
            {
                return datrPeriod;
            }

            set
            {
                // Values below 1 fall back to the current value: setting 0 while the period is 14
                // keeps 14 and writes 14 to Parameter again.
                if (value < 1)
                    value = datrPeriod;

                datrPeriod = value;
                Parameter.SetValue("DATR_TimePeriod", value);
            }
        }

        [Category("Parameters")]
        [DisplayName("DATR First Value")]
        [Description("The First Value of DATR")]
        public int DATRFirstValue
        {
            get
            {
                return datrVal1;
            }

            set
            {
                if (value < 1)
                    value = datrVal1;

                datrVal1 = value;
                Parameter.SetValue("Indicator_DATR_FirstValue", value);
            }
        }

        [DisplayName("DATR Second Value")]
        [Category("Parameters")]
        [Description("The Second Value of DATR")]
        public int DATRSecondValue
        {
            get
            {
                return datrVal2;
            }

            set
            {
                if (value < 1)
                    value = datrVal2;

                datrVal2 = value;
                Parameter.SetValue("Indicator_DATR_SecondValue", value);
            }
        }

        /// <summary>
        /// Float-valued, yet the same below-1 rule applies, so 0.5 is replaced by the current
        /// value.
        /// </summary>
        public float DATRValue
        {
            get
            {
                return datrVal;
            }

            set
            {
                if (value < 1)
                    value = datrVal;

                datrVal = value;
                Parameter.SetValue("Indicator_DATR_Value", value);
            }
        }

        public int XDATR
        {
            get
            {
                return xDatr;
            }

            set
            {
                if (value < 1)
                    value = xDatr;

                xDatr = value;
                Parameter.SetValue("Indicator_DATR_XDatr", value);
            }
        }

        public int YDATR
        {
            get
            {
                return yDatr;
            }

            set
            {
                if (value < 1)
                    value = yDatr;

                yDatr = value;
                Parameter.SetValue("Indicator_DATR_YDatr", value);
            }
        }
        #endregion

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicResultDatas; }
            set { dicResultDatas = value; }
        }

        #region IStudy Members

        [Browsable(false)]
        public string StudyKey
        {
            get;
            set;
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
        public Constants.DisplayType DisplayType
        {
            get;
            set;
        }

        [NonSerialized]
        List<GraphDataItem> data;
        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        public float MinValue
        {
            get { return 0; }
        }

        public float MaxValue
        {
            get { return 0; }
        }

        public string Input
        {
            get;
            set;
        }

        public string ProcessKey
        {
            get;
            set;
        }

        /// <summary>
        /// Both getters return the live dictionary itself rather than a clone, and nothing ever
        /// adds to it.
        /// </summary>
        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return ResultDatas; }
        }

        public Dictionary<string, List<ResultData>> LastResultData
        {
            get { return ResultDatas; }
        }

        public Constants.StudyType Study
        {
            get;
            set;
        }

        /// <summary>
        /// Always false, so callers see DATR as having no output.
        /// </summary>
        public bool HasResultData
        {
            get
            {
                return false;
            }
        }

        public void AddData(GraphDataItem data)
        {
        }

        public void UpdateData(GraphDataItem data)
        {

        }

        public void AddData(List<GraphDataItem> data = null)
        {
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Convert accepts any convertible stored type, unlike the unboxing cast in
        /// CongessionIndex. The fields are assigned directly, bypassing the below-1 checks, and a
        /// failure partway leaves the earlier fields already updated.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                datrPeriod = Convert.ToInt32(Parameter.GetValue("DATR_TimePeriod"));
                datrVal1 = Convert.ToInt32(Parameter.GetValue("Indicator_DATR_FirstValue"));
                datrVal2 = Convert.ToInt32(Parameter.GetValue("Indicator_DATR_SecondValue"));
                datrVal = Convert.ToSingle(Parameter.GetValue("Indicator_DATR_Value"));
                xDatr = Convert.ToInt32(Parameter.GetValue("Indicator_DATR_XDatr"));
                yDatr = Convert.ToInt32(Parameter.GetValue("Indicator_DATR_YDatr"));

                return true;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnErrorLog(this, "StudyName " + exp.ToString());
            }

            return false;
        }

        public void Calculate()
        {
        }

        public void Calculate(bool lastData)
        {
        }

        public float LastValue(string key)
        {
            return 0;
        }

        public void Plot()
        {
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sbName = new StringBuilder();
                try
                {
                    // Produces text such as "DATR(14)" from the enum name and the period.
                    sbName.Append(Study.ToString() + "(").Append(datrPeriod).Append(")");
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.OnErrorLog(this, "StudyName " + exp.ToString());
                }

                return sbName.ToString();
            }
        }

        public string ErrorLog
        {
            get { return String.Empty; }
        }

        public void ClearResultData()
        {
        }

        public float NthPrevious(string key, int value)
        {
            return 0;
        }

        public bool IsProcessKey(string key)
        {
            return false;
        }

        /// <summary>
        /// Reports 0 and 0 rather than the -9999 used by CongessionIndex when nothing is found.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = 0;
            maxVal = 0;
        }
        #endregion
    }
}
