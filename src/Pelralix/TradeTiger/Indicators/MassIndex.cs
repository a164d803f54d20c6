/*
 * Computes an off-chart study from bar data. For each bar it takes the high minus low range and
 * feeds it into one moving average. It then feeds that average's latest value into a second moving
 * average and stores the ratio of the first to the second, rounded to two places. ValidateParamter
 * must run first: it reads the four parameters back and builds the two MovingAverage instances
 * that CalculateSingleData depends on. Calculate replays every stored bar after clearing results,
 * while AddData(GraphDataItem) and Calculate(true) extend results one bar at a time. Results live
 * in a single list under StudyKey, and ResultData and LastResultData return new dictionaries that
 * share those lists.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System.ComponentModel;
using System.Drawing.Design;

#endregion

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class MassIndex : IStudy
    {
        #region UI Inputs
        /// <summary>
        /// Backing fields for the inputs; each setter also writes its value into Parameter under
        /// COL, PERIOD, AVGTYPE, HLPERIOD or HLTYPE, which ValidateParamter later reads back.
        /// </summary>
        private string input;
        private int period;
        private AverageType avgType;
        private int hlPeriod;
        private AverageType hlAvgType;
        #endregion
        //Contains result of Indicator
        [NonSerialized]
        private Dictionary<string, List<TradeTiger.Global.ResultData>> DictResultData;
        /// <summary>
        /// Snapshot taken at the end of each Calculate; it stays null until then, so LastResultData
        /// returns an empty dictionary before the first calculation.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<TradeTiger.Global.ResultData>> DicLastResultData;

        /// <summary>
        /// The first average runs over high-low ranges with Period and AvgType; the second runs
        /// over the first average's outputs with HLPeriod and HLAvgType. Both stay null until
        /// ValidateParamter runs.
        /// </summary>
        private IStudy tempMvgAvg;
        private IStudy tempMvgAvgHL;

        /// <summary>
        /// Only reached through dicResultData; nothing in this class fills it.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, TradeTiger.Global.ResultData>> dictIndexedResultData;


        /// <summary>
        /// StudyKey is set before the result dictionary is built, so the single result list is
        /// keyed by "Mass Index".
        /// </summary>
        public MassIndex()
        {
            Study = StudyType.MassIndex;
            StudyKey = "Mass Index";
            DisplayName = "MassIndex";
            Parameter = new Parameters();

            data = new List<GraphDataItem>();

            //ResultData Initlization 
            DictResultData = new Dictionary<string, List<TradeTiger.Global.ResultData>>();
            DictResultData.Add(StudyKey, new List<TradeTiger.Global.ResultData>());
        }



        #region IStudy Members

        [Browsable(false)]
        public string StudyKey { get; private set; }


        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [NonSerialized]
        private List<GraphDataItem> data = new List<GraphDataItem>();


        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Replaces the stored bars without computing anything; Calculate must follow for results
        /// to match the new data.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (data)
                {
                    Data.Clear();
                    Data.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData:" + ex.ToString());
            }
        }

        [Browsable(false)]
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                Parameter.SetValue("COL", value);
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<TradeTiger.Global.ResultData>> ResultData
        {

            get
            {
                // A fresh dictionary on every call, but its lists are the live ones, so later
                // appends and clears show through it.
                Dictionary<string, List<TradeTiger.Global.ResultData>> DictionaryOfResultData = new Dictionary<string, List<TradeTiger.Global.ResultData>>();

                if (DictResultData != null)
                {
                    DictionaryOfResultData = new Dictionary<string, List<TradeTiger.Global.ResultData>>(DictResultData);
                }
                return DictionaryOfResultData;

            }
        }
        [Browsable(false)]
        public Dictionary<string, List<TradeTiger.Global.ResultData>> LastResultData
        {

            get
            {
                Dictionary<string, List<TradeTiger.Global.ResultData>> DictionaryOfResultData = new Dictionary<string, List<TradeTiger.Global.ResultData>>();

                if (DicLastResultData != null)
                {
                    DictionaryOfResultData = new Dictionary<string, List<TradeTiger.Global.ResultData>>(DicLastResultData);
                }
                return DictionaryOfResultData;

            }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder name = new StringBuilder();
                // Uses the first letter of each average type's name, so Period 9 and HLPeriod 25
                // give "Mass Index(x,9,y,25)", with x and y those letters.
                name.Append("Mass Index").Append("(").Append(AvgType.ToString().Substring(0, 1)).Append(",").Append(Period).Append(",").Append(HLAvgType.ToString().Substring(0, 1)).Append(",").Append(HLPeriod).Append(")");
                return name.ToString();
            }
        }

        [Browsable(false)]
        public string DisplayName { get; private set; }

        [Category("Parameters")]
        [Description("Period")]
        public int Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
                Parameter.SetValue("PERIOD", value);
            }
        }

        [Category("Parameters")]
        [Description("Type")]
        public AverageType AvgType
        {
            get
            {
                return avgType;
            }
            set
            {
                avgType = value;
                Parameter.SetValue("AVGTYPE", value);
            }
        }

        [Category("Parameters")]
        [Description("High/Low period")]
        public int HLPeriod
        {
            get
            {
                return hlPeriod;
            }
            set
            {
                hlPeriod = value;
                Parameter.SetValue("HLPERIOD", value);
            }

        }

        [Category("Parameters")]
        [Description("High/Low type")]
        public AverageType HLAvgType
        {
            get
            {
                return hlAvgType;
            }
            set
            {
                hlAvgType = value;
                Parameter.SetValue("HLTYPE", value);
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
        /// A missing key throws inside the try and is logged, so 0 is returned both for an empty
        /// list and for an unknown key.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (ResultData[key].Count > 0)
                {
                    return ResultData[key][ResultData[key].Count - 1].Result;
                }
                return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "LastValue:" + ex.ToString());
                return 0.0f;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Enumerable.Min throws InvalidOperationException on an empty list, and nothing
                // here catches it, so check HasResultData first; MaxValue behaves the same way.
                return ResultData[StudyKey].Min(et => et.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return ResultData[StudyKey].Max(et => et.Result);
            }
        }

        /// <summary>
        /// Returns 0 for any input; no lookup by date is done.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0.0f;
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        public bool IsProcessKey(string key)
        {
            // Throws if ProcessKey has not been set.
            return ProcessKey.Equals(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                if (ResultData[key].Count > value)
                {
                    // With value 0 this returns the last result and with value 1 the one before
                    // it. When value is not below the count, 0 is returned below.
                    return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
                }
                return 0.0f;
            }
            catch (Exception ex)
            {
                // An unknown key lands here and yields 0 as well.
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious:" + ex.ToString());
                return 0.0f;
            }
        }
        /// <summary>
        /// One-based count of bars processed, stored as each result's Index. Bars that arrive
        /// before both averages have output still use up a number, so Index gives the bar position,
        /// not the position in the result list.
        /// </summary>
        private int index = 1;



        public void Calculate()
        {
            try
            {

                // Reset so that a full replay numbers the bars from 1 again.
                index = 1;
                lock (data)
                {
                    // Only this study's results are cleared; the two moving averages keep whatever
                    // they were fed before, and only ValidateParamter builds fresh ones.
                    ClearResultData();
                    Data.ForEach(et => CalculateSingleData(et));
                }
                // The flag is set even if the bar loop stopped early, since CalculateSingleData
                // logs its own errors and never throws.
                HasResultData = true;
                lock (DictResultData)
                {
                    DicLastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate:" + ex.ToString());
            }
        }

        /// <summary>
        /// With true, only the newest stored bar is fed again, so each call adds one more entry to
        /// both averages. An empty Data makes Last() throw, which is logged here.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {

                if (lastData)
                {

                    lock (data)
                    {

                        CalculateSingleData(Data.Last());

                    }
                }
                else
                {
                    Calculate();
                }
                lock (DictResultData)
                {
                    DicLastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate(lastData):" + ex.ToString());
            }
        }

        /// <summary>
        /// A missing key or a value of the wrong type makes a cast throw, which is logged and
        /// returns false. On success both averages are replaced, dropping their earlier input.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                Period = (int)Parameter.GetValue("PERIOD");
                AvgType = (AverageType)Parameter.GetValue("AVGTYPE");
                HLPeriod = (int)Parameter.GetValue("HLPERIOD");
                HLAvgType = (AverageType)Parameter.GetValue("HLTYPE");
                tempMvgAvg = new MovingAverage();
                tempMvgAvg.Parameter.Add("Input", new Param(typeof(string), "C2L"));
                tempMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), this.Period));
                tempMvgAvg.Parameter.Add("AvgType", new Param(typeof(AverageType), this.AvgType));
                tempMvgAvg.ValidateParamter();

                tempMvgAvgHL = new MovingAverage();
                tempMvgAvgHL.Parameter.Add("Input", new Param(typeof(string), "C2L"));
                tempMvgAvgHL.Parameter.Add("AvgPeriod", new Param(typeof(int), this.HLPeriod));
                tempMvgAvgHL.Parameter.Add("AvgType", new Param(typeof(AverageType), this.HLAvgType));
                tempMvgAvgHL.ValidateParamter();

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParamter:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Data is the same object as data, so this lock guards against the same callers as
        /// Calculate; the bar is appended and computed alone, and index carries on from its current
        /// value.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (Data)
                {
                    Data.Add(data);
                    CalculateSingleData(data);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData:" + ex.ToString());
            }
        }

        /// <summary>
        /// Plotting is not done by this class; calling it always throws.
        /// </summary>
        public void Plot()
        {
            throw new NotSupportedException();
        }

        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                // The bar's range; only Result is set on the item passed on, since the averages
                // read nothing else from it.
                float diffHL = data.HPrice - data.LPrice;

                GraphDataItem oNewGraphDataItemDiffHL = new GraphDataItem();
                oNewGraphDataItemDiffHL.Result = diffHL;

                #region UI Code
                GraphDataItem tempData = oNewGraphDataItemDiffHL;

           
                tempMvgAvg.AddData(tempData);
                
                // The second average is fed only after the first has produced a value, so it
                // starts later by the first average's warm-up.
                if (tempMvgAvg.ResultData[tempMvgAvg.ProcessKey].Count > 0)
                {
                    GraphDataItem oNewGraphDataItem = new GraphDataItem();
                    oNewGraphDataItem.Result = tempMvgAvg.LastValue(tempMvgAvg.ProcessKey);
                    GraphDataItem tempDataHL = oNewGraphDataItem;
                    tempMvgAvgHL.AddData(tempDataHL);
                    if (tempMvgAvgHL.ResultData[tempMvgAvgHL.ProcessKey].Count > 0)
                    {
                        lock (DictResultData[StudyKey])
                        {
                            // The ratio of the two latest averages; for example 12.6 over 10.5
                            // stores 1.2. A zero second average gives float infinity or NaN
                            // instead of an exception. The date is stored as dd/MM/yyyy text.
                            DictResultData[StudyKey].Add(new TradeTiger.Global.ResultData(index, data.Date.ToString("dd/MM/yyyy"), (float)Math.Round((tempMvgAvg.LastValue(tempMvgAvg.ProcessKey)) / (tempMvgAvgHL.LastValue(tempMvgAvgHL.ProcessKey)), 2), false, 0.0f));
                        }
                    }
                }
                // Incremented for every bar, including those that produce no result.
                Interlocked.Increment(ref index);
                 
                #endregion 
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "CalculateSingleData:" + ex.ToString());
            }
        }

        /// <summary>
        /// Lists are emptied but their keys are kept, so DictResultData[StudyKey] stays valid. The
        /// LastResultData snapshot shares these lists and is emptied too.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (DictResultData != null)
                {
                    foreach (var item in DictResultData.Values)
                    {
                        item.Clear();
                    }
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData:" + ex.ToString());
            }
        }

        /// <summary>
        /// Both outputs stay at -9999 when there are no results or none fall in range. The upper
        /// bound is endIndex + 1, so startIndex 10 and endIndex 20 take entries with Index 10 to
        /// 21. The minimum and maximum of each list are then combined.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999.0f;
            maxVal = -9999.0f;
            List<float> arrMinMax = new List<float>();
            Dictionary<string, List<TradeTiger.Global.ResultData>> DictOfResultData = new Dictionary<string, List<TradeTiger.Global.ResultData>>();
            if (!HasResultData) { return; }
            lock (DictResultData)
            {
                DictOfResultData = new Dictionary<string, List<TradeTiger.Global.ResultData>>(DictResultData);
            }
            foreach (KeyValuePair<string, List<TradeTiger.Global.ResultData>> resultData in DictOfResultData)
            {
                try
                {
                    if (resultData.Value.Count > 0)
                    {
                        lock (resultData.Value)
                        {
                            // ToList copies the list under its lock, so later appends do not
                            // disturb the filtering.
                            var valList = resultData.Value.ToList().Where(w => w.Index >= startIndex && w.Index <= endIndex + 1).ToList();
                            if (valList != null)
                            {
                                if (valList.Count() > 0)
                                {
                                    arrMinMax.Add(valList.Min(c => c.Result));
                                    arrMinMax.Add(valList.Max(m => m.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception oException)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "GetMinMaxValue:" + oException.ToString());
                }
            }
            if (arrMinMax.Count() > 0)
            {
                minVal = arrMinMax.Min();
                maxVal = arrMinMax.Max();
            }
        }

        /// <summary>
        /// Replacing a bar in place is not done here; calling it always throws.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// A plain get and set over dictIndexedResultData, which nothing else in this class reads
        /// or writes.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, TradeTiger.Global.ResultData>> dicResultData
        {
            get
            {
                return dictIndexedResultData;
            }
            set
            {
                dictIndexedResultData = value;
            }
        }
    }
}
