/*
 * Computes a stochastic RSI. Each bar goes to an inner RSI study, whose values are kept in a
 * rolling window of period entries, and every bar after the window fills yields (latest − lowest)
 * / (highest − lowest), a value from 0 to 1. The parameter setters copy each value into Parameter,
 * and ValidateParamter reads them back and builds a fresh inner RSI study with the same period,
 * dropping any bars the old one held. AddData with one bar, both Calculate overloads and
 * UpdateData all work through the same shared index, window and inner study, which ClearResultData
 * resets. Results are stored twice: as a list, and in a dictionary keyed by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Point = System.Drawing.Point;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class StochRSI : IStudy
    {
        #region Study Parameters
        /// <summary>
        /// Index given to the next calculated bar. It starts at 1, rises after each bar is
        /// calculated and goes back to 1 in ClearResultData, so index - 1 is always the most
        /// recently calculated bar.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Length of the rolling RSI window. ValidateParamter also passes the Period parameter to
        /// the inner RSI study.
        /// </summary>
        private int period = 14;
        /// <summary>
        /// The defaults 0.80, 0.50 and 0.20 lie inside the 0 to 1 range of the computed values.
        /// </summary>
        private decimal overBought = 0.80m;
        private decimal oversold = 0.20m;
        private decimal middle = 0.50m;
        /// <summary>
        /// Name of the one output line. It is the study key and the only key in both result
        /// dictionaries.
        /// </summary>
        private string StochRSIlLine = @"Fast-k";
        private bool ischecked = false;
        readonly string key;
        private string input;
        private Constants.AverageType avgType = Constants.AverageType.Simple;
        /// <summary>
        /// Last computed value. When the window's high equals its low, no new value is computed, so
        /// this value is reused for that bar.
        /// </summary>
        private decimal stockRVal =0;
        /// <summary>
        /// Highest and lowest RSI values in the current window, recomputed on each calculated or
        /// updated bar.
        /// </summary>
        private decimal rsiHigh = 0;
        private decimal rsiLow = 0;
        
        #endregion
         
        #region Private Memebers
        /// <summary>
        /// Results per line name, in calculation order. The field is not serialized.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _resultData;
        /// <summary>
        /// Snapshot taken by UpdateData after each update and exposed through LastResultData.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;

        /// <summary>
        /// Inner RSI study whose values feed the window. ValidateParamter replaces it with a newly
        /// configured instance.
        /// </summary>
        private IStudy rsiStudy;
        /// <summary>
        /// Rolling window of up to period RSI values, oldest first.
        /// </summary>
        private List<decimal> lstRsiVal = new List<decimal>();
        /// <summary>
        /// Same results as _resultData but keyed by index, so UpdateStudy can find the current bar
        /// without a search. Each entry is a separate ResultData object from its twin in the list.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;
        [NonSerialized]
        private List<GraphDataItem> _data;
        
        #endregion
        /// <summary>
        /// Seeds both result dictionaries with an empty entry for the single line. The inner RSI
        /// study created here has no parameters until ValidateParamter runs.
        /// </summary>
        public StochRSI()
        {
            Study = Constants.StudyType.StockRSI;
            key = StochRSIlLine;
            _data = new List<GraphDataItem>();
            this.Parameter = new Parameters();
            _resultData = new Dictionary<string, List<ResultData>>();
            _resultData.Add(StochRSIlLine, new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData.Add(StochRSIlLine, new Dictionary<int, ResultData>());
            rsiStudy = new RelativeStrengthIndex();
            
        }

        #region Parameters
        /// <summary>
        /// The setter copies the value into Parameter under "TimeFrames" so that ValidateParamter
        /// can read it back.
        /// </summary>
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
                Parameter.SetValue("TimeFrames", value);
            }
        }
        [DisplayName("Study Type")]
        [Category("Parameters")]
        [Browsable(false)]
        public Constants.AverageType AvgType
        {
            get
            {
                return avgType;
            }
            set
            {
                avgType = value;
                Parameter.SetValue("StudyType", value);
            }
        }
        /// <summary>
        /// Setting this changes only the window length. The inner RSI study keeps its old period
        /// until ValidateParamter rebuilds it.
        /// </summary>
        [Description("WillRPeriod Period")]
        [DisplayName("Period")]
        [Category("Parameters")]
        public int StockRSIPeriod
        {
            get { return period; }
            set
            {
                period = value;
                Parameter.SetValue("Period", value);
            }
        }

        [Description("Over sold")]
        [DisplayName("Over sold")]
        [Category("Parameters")]
        public decimal OverSold { get { return oversold; } set
        {
            oversold = value;
            Parameter.SetValue("OverSold", value);
        }
        }
        [Description("Middle")]
        [DisplayName("Middle")]
        [Category("Parameters")]
        public decimal Middle
        {
            get { return middle; }
            set
            {
                middle = value;
                Parameter.SetValue("Middle", value);
            }
        }
        [Description("Over Bought")]
        [DisplayName("Over Bought")]
        [Category("Parameters")]
        public decimal OverBought { get { return overBought; } set
        {
            overBought = value;
            Parameter.SetValue("OverBought", value);
        } }
        /// <summary>
        /// The setter also writes "IsChecked" into Parameter. ValidateParamter sets the field
        /// directly and skips this write.
        /// </summary>
        [DisplayName("IsChecked")]
        [Category("Parameters")]
        public bool IsChecked
        {
            get { return ischecked; }
            set
            {
                ischecked = value;
                Parameter.SetValue("IsChecked", value);
            }
        }
        #endregion
        #region Properties

        [Browsable(false)]
        public string StudyKey => key;
        /// <summary>
        /// With the default period this gives "StochRSI 14".
        /// </summary>
        [Browsable(false)]
        public string  StudyName => @"StochRSI " + period;

        [Browsable(false)]
        public string DisplayName => @"StochRSI";

        [Browsable(false)]
        public Parameters Parameter { get; set; }
        
        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType => Constants.DisplayType.OffChart;

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public  bool HasResultData { get; private set; }

        /// <summary>
        /// Enumerable.Min and Max throw InvalidOperationException on an empty sequence, so these
        /// two need at least one result.
        /// </summary>
        [Browsable(false)]
        public  float MinValue => ResultData[StochRSIlLine].Min(x => x.Result);
        [Browsable(false)]
        public float MaxValue => ResultData[StochRSIlLine].Max(x => x.Result);
        [Browsable(false)]
        public List<GraphDataItem> Data => _data;
        /// <summary>
        /// Returns a new dictionary holding the same list instances. Adding to or clearing those
        /// lists changes the study's own results. When _resultData is null, an empty dictionary is
        /// returned.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
                if (_resultData != null)
                    resultData = new Dictionary<string, List<ResultData>>(_resultData);
                return resultData;
            }
        }
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                    resultData = new Dictionary<string, List<ResultData>>(lastResultData);
                return resultData;
            }
        }
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this._dicResultData; }
            set { _dicResultData = value; }
        }

        #endregion
        #region  Methods
        public bool ValidateParamter()
        {
            try
            {

                // Each assignment goes through its property setter, which writes the value back
                // into Parameter. A missing key makes ToString throw; the exception is caught
                // below and the method returns false.
                Input = (string)Parameter.GetValue("TimeFrames");
                StockRSIPeriod = Convert.ToInt32(Parameter.GetValue("Period").ToString());
                AvgType = (Constants.AverageType)Parameter.GetValue("StudyType");
                OverBought = Convert.ToDecimal(Parameter.GetValue("OverBought").ToString());
                OverSold = Convert.ToDecimal(Parameter.GetValue("OverSold").ToString());
                Middle = Convert.ToDecimal(Parameter.GetValue("Middle").ToString());
                
                // A missing IsChecked parameter defaults to true.
                if (Parameter.GetValue("IsChecked") != null)
                {
                    ischecked = Convert.ToBoolean(Parameter.GetValue("IsChecked").ToString());
                }
                else
                {
                    ischecked = true;
                }
                #region RSI Properties
                // Builds a new inner study, so any RSI history is lost. Its validation result
                // becomes this method's result.
                rsiStudy = new RelativeStrengthIndex();
                bool success = rsiStudy.Parameter.Add("Period", new Param(typeof(object), Convert.ToInt32(Parameter.GetValue("Period"))));
                success = rsiStudy.Parameter.Add("OVERSOLD", new Param(typeof(object), 9));
                success = rsiStudy.Parameter.Add("StudyType", new Param(typeof(object), avgType));
                success = rsiStudy.Parameter.Add("TimeFrames", new Param(typeof(object), input));
                success = rsiStudy.Parameter.Add("OverBought", new Param(typeof(object), (float)overBought));
                success = rsiStudy.Parameter.Add("OverSold", new Param(typeof(object), (float)oversold));
                success = rsiStudy.Parameter.Add("Middle", new Param(typeof(object), (float)middle));
                success = rsiStudy.Parameter.Add("IsChecked", new Param(typeof(object), ischecked));
                return rsiStudy.ValidateParamter();
                #endregion

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Validate Parameter Excepiton " + ex.Message + " " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Appends a new bar, pushes it through the window and advances index, all under the Data
        /// lock, so indices follow the order of arrival.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (Data)
                {
                    Data.Add(graphDataItem);
                    CalculateSingleData(graphDataItem);
                    Interlocked.Increment(ref index);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise AddData Excepion" + ex.ToString());
            }

        }
        /// <summary>
        /// Replaces the whole series and clears all results, including the inner study's. Nothing
        /// is recalculated here, so results stay empty until Calculate runs. A null list leaves
        /// everything unchanged.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems = null)
        {
            try
            {
                if (dataItems == null )
                    return;
                lock (Data)
                {
                    Data.Clear();
                    Data.AddRange(dataItems);
                    ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise AddData Excepion" + ex.ToString());
            }
        }

        /// <summary>
        /// Handles a revision of the still-forming last bar. The window's newest RSI value and the
        /// result at index - 1 are overwritten, and no new index is used.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (Data)
                {
                    // The last bar is overwritten only when there is one; an empty Data is left
                    // as it is.
                    if (Data.Count > 0)
                    {
                        Data[Data.Count - 1] = (GraphDataItem)data;
                        UpdateStudy(data);
                        HasResultData = true;
                    }
                }

                // Stores a new dictionary over the same lists. Later changes to the results also
                // show up through LastResultData.
                lock (_resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise UpdateData Excepion" + ex.ToString());
            }
        }

        public void Calculate()
        {
            try
            {
                lock (Data)
                {
                    // Results are cleared before the full pass so the index restarts at 1 and no
                    // duplicate dictionary keys occur. The RSI study is reset as well so it starts
                    // again from no bars.
                    ClearResultData();
                    // Bars are pushed in order, so the bar at position n gets index n + 1, whether
                    // or not it produces a result.
                    Data.ForEach(x =>
                    {
                        CalculateSingleData(x);
                        Interlocked.Increment(ref index);
                    });
                    HasResultData = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise Calculate Excepion" + ex.ToString());
            }
        }
        /// <summary>
        /// With lastData true, the last bar in Data is treated as a new bar: it goes into the RSI
        /// study and takes the next index. If Data is empty, Last throws and the error is logged.
        /// Otherwise a full recalculation runs.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (Data)
                    {
                        GraphDataItem graphDataItem = Data.Last();
                        CalculateSingleData(graphDataItem);
                        Interlocked.Increment(ref index);
                    }
                }
                else
                {
                    Calculate();
                }
                
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise Calculate Excepion" + ex.ToString());
            }
        }
        /// <summary>
        /// Feeds one bar to the RSI study, adds the RSI value to the window and, once the window
        /// holds period values, records the stochastic value under the current index. Bars before
        /// that still use up an index but produce no result.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                rsiStudy.AddData(data);
                // The window starts filling only after the RSI study has its first result, so the
                // first stochastic value appears some bars after the first bar.
                if (rsiStudy.ResultData[rsiStudy.StudyKey].Count > 0)
                {
                    lstRsiVal.Add((decimal)rsiStudy.GetValueAt(rsiStudy.StudyKey));
                    if (lstRsiVal.Count >= period)
                    {
                        // The window grows to period + 1 only for a moment, and the oldest value
                        // is dropped at once.
                        if (lstRsiVal.Count > period)
                        {
                            lstRsiVal.RemoveAt(0);
                        }
                        rsiHigh = lstRsiVal.Max();
                        rsiLow = lstRsiVal.Min();
                        // With period 3 and RSI values 40, 60 and 50, the high is 60, the low is
                        // 40 and the value is (50 - 40) / 20 = 0.5. If 70 arrives next, the window
                        // becomes 60, 50, 70 and the value is (70 - 50) / 20 = 1.0.
                        if ((rsiHigh - rsiLow) != 0)
                        {
                            stockRVal = (lstRsiVal.Last() - rsiLow) / (rsiHigh - rsiLow);
                        }
                        // The list entry is added first. If the index is already a key in the
                        // dictionary, Add throws ArgumentException, which is logged, and the list
                        // keeps its new entry.
                        lock (_resultData[StochRSIlLine])
                            _resultData[StochRSIlLine].Add(new ResultData(index, data.Date + " " + data.Time, (float)stockRVal, false, 0f));
                        lock (dicResultData[StochRSIlLine])
                            dicResultData[StochRSIlLine].Add(index, new ResultData(index, data.Date + " " + data.Time, (float)stockRVal, false, 0f));
                    }
                }
            }
            catch (DivideByZeroException div)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise CalculateSingleData Excepion" + div.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise CalculateSingleData Excepion" + ex.ToString());
            }

        }

        /// <summary>
        /// Recomputes the newest result after the last bar changed, replacing the window's newest
        /// value instead of appending one.
        /// </summary>
        private void UpdateStudy(GraphDataItem data)
        {
            try
            {
                rsiStudy.UpdateData(data);
                if (rsiStudy.ResultData[rsiStudy.StudyKey].Count > 0)
                {
                    if (lstRsiVal.Count>0)
                    {
                        lstRsiVal[lstRsiVal.Count - 1] = (decimal)rsiStudy.GetValueAt(rsiStudy.StudyKey);
                        // Count equals period only once the window is full. Earlier updates still
                        // replace the window value, but no result exists to change.
                        if (lstRsiVal.Count == period)
                        {
                            rsiHigh = lstRsiVal.Max();
                            rsiLow = lstRsiVal.Min();
                            if ((rsiHigh - rsiLow) != 0)
                            {
                                stockRVal = (lstRsiVal.Last() - rsiLow) / (rsiHigh - rsiLow);
                            }
                            ResultData resultData;
                            lock (_resultData[StochRSIlLine])
                                resultData = _resultData[StochRSIlLine].FirstOrDefault(i => i.Index == index - 1);
                            if (resultData != null)
                            {
                                resultData.Time = data.Date + " " + data.Time;
                                resultData.Result = (float)stockRVal;
                            }
                            if (dicResultData[StochRSIlLine].ContainsKey(index - 1))
                            {
                                resultData = dicResultData[StochRSIlLine][index - 1];
                                resultData.Time = data.Date + " " + data.Time;
                                resultData.Result = (float)stockRVal;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise UpdateStudy Excepion" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns 0 for any argument.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
                return 0f;
        }
        /// <summary>
        /// Returns the newest result for key, or 0 when there are none. An unknown key throws
        /// KeyNotFoundException, which is logged, and 0 is returned.
        /// </summary>
        public float LastValue(string key)
        {

            try
            {
                if (ResultData[key].Count > 0)
                    return ResultData[key][ResultData[key].Count - 1].Result;
                else
                    return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, ex.ToString() ?? "");
                return 0f;
            }
        }

        /// <summary>
        /// value counts back from the newest result. With 5 results and value 2, the element at
        /// position 5 - 3 = 2 is returned. The method returns 0 when there are not more than value
        /// results.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (ResultData[key].Count > value)
                    return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
                else
                    return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise NthPrevious Excepion" + ex.ToString());
                return 0f;
            }
        }


        public void Plot() { }
        /// <summary>
        /// ProcessKey must be set before this call; a null ProcessKey throws here.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return ProcessKey.Equals(key);
        }
        /// <summary>
        /// Resets everything a full recalculation depends on: both result stores, the window, the
        /// inner study's bars and results, high and low, HasResultData, and index back to 1.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // The ResultData getter never returns null and hands back the internal lists, so
                // clearing its values empties _resultData itself.
                if (ResultData != null)
                {
                    foreach (var resultData in ResultData.Values)
                    {
                        resultData.Clear();
                    }
                    foreach (var dicresult in dicResultData.Values)
                    {
                        dicresult.Clear();
                    }
                }
                lstRsiVal.Clear();
                // Locks on the inner study's Data while its bars and results are cleared.
                lock (rsiStudy.Data)
                {
                    rsiStudy.Data.Clear();
                    rsiStudy.ClearResultData();
                }
                rsiHigh = 0;
                rsiLow = 0;
                HasResultData = false;
                index = 1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, "Raise ClearResultData Excepion" + ex.ToString());
            }
        }

        /// <summary>
        /// Finds the lowest and highest results whose index lies in a range, across all lines. Both
        /// outputs stay -9999 when there are no results or nothing falls in the range.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> tempList = new List<float>();
            Dictionary<string, List<ResultData>> data = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
                return;
            lock (_resultData)
            {
                // Copies the dictionary under its lock and then locks each list while it is
                // filtered, so a list is read only while no other code holds its lock.
                data = new Dictionary<string, List<ResultData>>(_resultData);
            }
            foreach (var kvp in data)
            {
                try
                {
                    if (kvp.Value.Count > 0)
                    {
                        lock (kvp.Value)
                        {
                            // The upper bound is endIndex + 1, inclusive. With startIndex 10 and
                            // endIndex 20, indices 10 to 21 are used.
                            List<ResultData> temp = 
                                kvp.Value.ToList().Where(z => z.Index >= startIndex && z.Index <= endIndex + 1).ToList();
                            {
                                if (temp != null)
                                {
                                    if (temp.Count() > 0)
                                    {
                                        tempList.Add(temp.Min(x => x.Result));
                                        tempList.Add(temp.Max(x => x.Result));
                                    }
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FireLogEvent(this, "Raise GetMinMaxValue Excepion" + ex.ToString());
                }
            }
            // Each line adds its own min and max to tempList, so the overall min and max come from
            // those pairs.
            if(tempList.Count > 0)
            {
                minVal = tempList.Min();
                maxVal = tempList.Max();
            }
        }
        #endregion
    }
}
