/*
 * Computes one moving-average series over a list of chart bars, in one of six averaging modes
 * chosen by AvgType. The property setters copy AvgType, AvgPeriod and Input into the Parameters
 * object, and ValidateParamter reads them back into the fields and precomputes the smoothing
 * factors, so it must run before any calculation. A full pass loads bars with AddData(list) and
 * then calls Calculate(), which clears all state and walks every bar. After that, AddData(item)
 * appends one new bar and extends the series, while UpdateData rewrites the latest bar and
 * recomputes only the newest result. Results go both to a list per key and to a dictionary keyed
 * by bar index, and the private helpers share the rolling window, the running index and the
 * smoothing state kept in fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using System.Linq;
using System.Text;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;


namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Implements IStudy for the moving average with a single result series stored under key. Every
    /// result row carries the 1-based position of its bar in graphData, so with period 5 the Simple
    /// mode's first row has Index 5, because the first four bars only fill the window.
    /// </summary>
    [Serializable]
    public class MovingAverage : IStudy
    {
        #region Object Declaration

        /// <summary>
        /// Serves both as StudyKey and as the dictionary key of the series in plotResults and
        /// dicPlotResults; only the constructor assigns it.
        /// </summary>
        private string key;

        private string displayname = TRTConstants.MOVING_AVERAGE;

        private Parameters param;

        /// <summary>
        /// Position of the next bar to be processed, starting at 1. Callers increment it after each
        /// appending helper call, and the _Update helpers, which do not advance it, address the
        /// newest row as index - 1.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// Rolling window of input values. Simple, Weighted and ExponentialR slide it over the last
        /// period values and Triangular over tempPeriod values; Exponential clears it once seeded,
        /// and Variable trims it back to period before computing.
        /// </summary>
        private List<float> temp;

        private Constants.AverageType studyType;

        private uint period;

        /// <summary>
        /// True while the Exponential and Variable modes are still collecting their first period
        /// values; ClearResultData sets it back to true, and so does ValidateParamter for the
        /// Variable mode.
        /// </summary>
        private bool isAvg = true;

        /// <summary>
        /// Scratch list of window value times weight for the Weighted mode; it is cleared after
        /// each result so the next sum starts empty.
        /// </summary>
        private List<float> NumeratorWA = new List<float>();

        private string input;

        /// <summary>
        /// Weights 1..period for the Weighted mode, oldest value first; it is rebuilt only when it
        /// holds fewer than period entries.
        /// </summary>
        private List<float> periodSeries =new List<float>();

        /// <summary>
        /// Window length of both Triangular stages, derived from period in ValidateParamter.
        /// </summary>
        private int tempPeriod;

        /// <summary>
        /// Triangular second stage: the last tempPeriod averages of the first-stage window, whose
        /// mean is the plotted value.
        /// </summary>
        private List<float> tempAverage;

        /// <summary>
        /// Result rows in the order they were added, one list per key; excluded from serialization
        /// like the other result stores.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> plotResults;

        /// <summary>
        /// Same results keyed by bar index for direct lookup. Its rows are separate ResultData
        /// objects from those in plotResults, so every revision writes both stores.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicPlotResults;

        /// <summary>
        /// Snapshot copy of plotResults taken at the end of each Calculate call and handed out
        /// again as a copy by LastResultData.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastPlotResults;

        /// <summary>
        /// Smoothing factor 2 / (period + 1) for the Exponential, ExponentialR and Variable modes;
        /// period 9 gives 0.2.
        /// </summary>
        private float tempParam1;

        /// <summary>
        /// Complement 1 - tempParam1, the weight applied to the previous average; 0.8 when
        /// tempParam1 is 0.2.
        /// </summary>
        private float tempParam2;

        /// <summary>
        /// Running average carried from bar to bar: the seed mean after warm-up, then the latest
        /// exponential or Variable result.
        /// </summary>
        private float tempParam3;

        /// <summary>
        /// Variable mode: the latest range-to-path ratio computed from the window, used to scale
        /// the next bar's step.
        /// </summary>
        private float tempParam4;

        /// <summary>
        /// Variable mode: the ratio in force before the latest bar, kept so UpdateData can
        /// recompute the newest result with the same divisor that first produced it.
        /// </summary>
        private float tempVHFLast;

        /// <summary>
        /// Bars the series is computed from; AddData and UpdateData lock it while changing it.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> graphData;
        #endregion

        /// <summary>
        /// Sets up empty result stores for key. Period, input and the averaging type stay at their
        /// defaults until the properties are set and ValidateParamter is called.
        /// </summary>
        public MovingAverage()
        {
            Study = Constants.StudyType.MovingAverage;
            key = TRTConstants.MOVING_AVERAGE;

            param = new Parameters();
            graphData = new List<GraphDataItem>();

            plotResults = new Dictionary<string, List<ResultData>>();
            plotResults[key] = new List<ResultData>();

            dicPlotResults = new Dictionary<string, Dictionary<int, ResultData>>();
            // Goes through the dicResultData property, which returns the dicPlotResults dictionary
            // assigned just above; the key must exist before any helper indexes
            // dicResultData[key].
            dicResultData[key] = new Dictionary<int, ResultData>();
        }

        #region IStudy Properties
        /// <summary>
        /// Exposes the live dictionary, not a copy; assigning it replaces the store the helpers
        /// write to, which then needs an entry for key.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicPlotResults; }
            set { dicPlotResults = value; }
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
            get { return graphData; }
        }

        /// <summary>
        /// Replaces the stored bars with a copy of the given list and resets every result and
        /// smoothing state, but computes nothing; Calculate() has to follow.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                #region if (dataItems != null)
                if (dataItems != null)
                {
                    lock (graphData)
                    {
                        graphData.Clear();
                        graphData.AddRange(dataItems);
                        // Clearing here keeps results of earlier bars from being extended with the
                        // new bars when Calculate or AddData(item) runs next.
                        ClearResultData();
                    }
                }
                else
                    graphData = new List<GraphDataItem>();
                #endregion
            }
            catch (Exception ex)
            {
                // Failures are logged through GeneralEvents.ReferenceNothing and swallowed, as in
                // most methods of this class, so callers get no exception.
                GeneralEvents.ReferenceNothing(this, "AddData_Overloaded 10485 : " + ex.ToString());
            }
        }

        /// <summary>
        /// This returns a copy made by StudyHelper.CloneResults, so callers cannot change the live result
        /// lists through it.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> resultdata = new Dictionary<string, List<ResultData>>();
                if (this.plotResults != null)
                {
                    resultdata = StudyHelper.CloneResults(this.plotResults);
                }
                return resultdata;
            }
        }

        /// <summary>
        /// Returns a copy of the snapshot taken by the last Calculate call, or an empty dictionary
        /// before the first one.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> resultdata = new Dictionary<string, List<ResultData>>();
                if (lastPlotResults != null)
                {
                    resultdata = StudyHelper.CloneResults(lastPlotResults);
                }
                return resultdata;
            }
        }
        #endregion

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Writing through to Parameters matters because ValidateParamter reloads studyType from
        /// there, overwriting this field.
        /// </summary>
        [Category("Parameters")]
        [DisplayName("Avg Type")]
        public Constants.AverageType AvgType
        {
            get { return studyType; }
            set
            {
                studyType = value;
                param.SetValue("AvgType", value);
            }
        }

        [Category("Parameters")]
        [DisplayName("Avg Period")]
        [Description("Value should be Min 2 to Max 1000")]
        public uint AvgPeriod
        {
            get { return period; }

            set
            {
                #region check value in between 2 to 1000
                // An out-of-range value is replaced by the current period, so setting 1 while
                // period is 14 keeps 14 and writes 14 back into Parameters. Before any valid value
                // the field is still 0, which ValidateParamter then turns into 1.
                if (value < 2 || value > 1000)
                {
                    value = period;
                }
                #endregion

                period = value;
                param.SetValue("AvgPeriod", value);
            }
        }

        /// <summary>
        /// Stored in Parameters as well, since ValidateParamter reads the input name back from
        /// there.
        /// </summary>
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                param.SetValue("Input", value);
            }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OnChart; }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder studyName = new StringBuilder();
                try
                {
                    // Joins "MA_", the first letter of the averaging type's name, the period, the
                    // input name and "_0" with underscores; Simple with period 20 gives "MA_S_20_"
                    // followed by the input and "_0".
                    studyName.Append("MA_").Append(studyType.ToString().Substring(0, 1)).Append("_").Append(period).Append("_").Append(input).Append("_0");
                }
                catch (Exception ex)
                {
                    GeneralEvents.ReferenceNothing(this, ex.ToString());
                }
                return studyName.ToString();
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// The parameter hides the key field, so any series name can be asked for. Returns the
        /// Result of that series' newest row, or 0 when the series is empty; an unknown key throws
        /// KeyNotFoundException, which the general catch logs before returning 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                #region if (plotResults[key].Count > 0)
                if (plotResults[key].Count > 0)
                {
                    return plotResults[key][plotResults[key].Count - 1].Result;
                }
                else
                    return 0;
                #endregion
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.ReferenceNothing(this, "LastValue_Overloaded : " + ex.ToString());
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "LastValue_Overloaded : " + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// ProcessKey must be set first: a null ProcessKey makes Equals throw
        /// NullReferenceException, and nothing here catches it.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return ProcessKey.Equals(key);
        }

        /// <summary>
        /// value 0 gives the latest result and value 1 the one before it. When value is not below
        /// Count, 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // Each ResultData access builds a fresh copy of all results, so this check and the
                // read below work on separate copies.
                if (ResultData[key].Count > value)
                {
                    return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "NthPrevious : " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Needs at least one result: Enumerable.Min throws InvalidOperationException on an empty
        /// float sequence and nothing here catches it; MaxValue behaves the same way with Max.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return plotResults[key].Min(t => t.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return plotResults[key].Max(t => t.Result);
            }
        }

        /// <summary>
        /// Set true only by Calculate() after a pass over a non-empty bar list, and reset by
        /// ClearResultData, including through AddData(list); GetMinMaxValue reports nothing while
        /// it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// With lastData true, only the newest stored bar is run through the appending helper for
        /// the current mode and index advances by one; with false, the whole series is rebuilt by
        /// Calculate(). Either way a fresh snapshot is stored in lastPlotResults.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                GraphDataItem graphDataItem;
                if (lastData)
                {
                    #region if (graphData.Count > 0)
                    // An empty bar list leaves the results unchanged but still refreshes the
                    // snapshot below.
                    if (graphData.Count > 0)
                    {
                        graphDataItem = graphData.Last();
                        switch (studyType)
                        {
                            #region case 1
                            case Constants.AverageType.Exponential:
                                CalculateExponential(graphDataItem);
                                index++;
                                break;
                            #endregion

                            #region case 0
                            case Constants.AverageType.Simple:
                                CalculateSimple(graphDataItem);
                                index++;
                                break;
                            #endregion

                            #region case 2
                            case Constants.AverageType.Triangular:
                                CalculateTriangular(graphDataItem);
                                index++;
                                break;
                            #endregion

                            #region case 3
                            case Constants.AverageType.Variable:
                                CalculateVariable(graphDataItem);
                                index++;
                                break;
                            #endregion

                            #region case 4
                            case Constants.AverageType.Weighted:
                                CalculateWeightedAverage(graphDataItem);
                                index++;
                                break;
                            #endregion

                            #region case 5
                            case Constants.AverageType.ExponentialR:
                                CalculateWildersExponential(graphDataItem);
                                index++;
                                break;
                            #endregion

                            #region default
                            default:
                                break;
                                #endregion
                        }
                    }
                    #endregion
                }
                else
                    Calculate();

                // The snapshot is taken under the plotResults lock, the same lock GetMinMaxValue
                // holds while copying the results.
                lock (plotResults)
                {
                    lastPlotResults = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "Calculate 122127 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Appends one bar and extends the series from the state left by earlier calls, so it must
        /// follow Calculate() or earlier AddData(item) calls on the same bars. An AvgType outside
        /// the six cases adds the bar without a result and without advancing index.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (graphData)
                {
                    graphData.Add(graphDataItem);
                }

                #region switch
                switch (studyType)
                {
                    #region case 1
                    case Constants.AverageType.Exponential:
                        CalculateExponential(graphDataItem);
                        index++;
                        break;
                    #endregion

                    #region case 0
                    case Constants.AverageType.Simple:
                        CalculateSimple(graphDataItem);
                        index++;
                        break;
                    #endregion

                    #region case 2
                    case Constants.AverageType.Triangular:
                        CalculateTriangular(graphDataItem);
                        index++;
                        break;
                    #endregion

                    #region case 3
                    case Constants.AverageType.Variable:
                        CalculateVariable(graphDataItem);
                        index++;
                        break;
                    #endregion

                    #region case 4
                    case Constants.AverageType.Weighted:
                        CalculateWeightedAverage(graphDataItem);
                        index++;
                        break;
                    #endregion

                    #region case 5
                    case Constants.AverageType.ExponentialR:
                        CalculateWildersExponential(graphDataItem);
                        index++;
                        break;
                        #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "AddData_Overloaded 10485 : " + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Loads Input, AvgPeriod and AvgType from Parameters into the fields, reallocates the
        /// window and precomputes the per-mode constants. It returns false when anything in the
        /// body throws, for example an unconvertible AvgPeriod. It does not clear results, so a
        /// changed period needs a following Calculate().
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = (string)param.GetValue("Input");

                period = Convert.ToUInt32(param.GetValue("AvgPeriod").ToString());
                // A period of 0 becomes 1, so the window sizes and the divisions by period + 1
                // below stay positive.
                period = period > 0 ? period : 1;

                studyType = (Constants.AverageType)param.GetValue("AvgType");

                // The capacity only presizes the list; the window logic bounds its length, not
                // this value.
                temp = new List<float>((int)period);

                switch (studyType)
                {
                    case Constants.AverageType.Exponential:
                    case Constants.AverageType.ExponentialR:
                        // Period 9 gives tempParam1 = 2 / 10 = 0.2 and tempParam2 = 0.8;
                        // tempParam3 starts at 0 and is overwritten by the seed average.
                        tempParam1 = (float)2 / (period + 1);
                        tempParam2 = 1 - tempParam1;
                        tempParam3 = 0;
                        break;
                    case Constants.AverageType.Triangular:
                        // Odd periods are used as they are and even ones are raised by one before
                        // halving: period 9 gives 9 / 2 + 1 = 5, and period 10 gives 11 / 2 + 1 =
                        // 6.
                        tempPeriod = (int)(period % 2 == 0 ? period + 1 : period) / 2 + 1;

                        temp = new List<float>(tempPeriod);
                        tempAverage = new List<float>(tempPeriod);
                        break;
                    case Constants.AverageType.Variable:
                        // Sum_Changes reads the last two window entries, so the Variable mode
                        // needs at least two values and period 1 is raised to 2 here.
                        period = period < 2 ? 2 : period;
                        tempParam1 = (float)2 / (period + 1);
                        tempParam2 = 1 - tempParam1;
                        tempParam3 = 0;
                        isAvg = true;
                        break;
                    case Constants.AverageType.Weighted:
                        // Besides tempAverage, the Weighted mode uses periodSeries and
                        // NumeratorWA, which its helpers fill themselves.
                        tempAverage = new List<float>((int)period);
                        break;
                    case Constants.AverageType.Simple:
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "ValidateParamter : " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the whole series from graphData. State is cleared, index restarts at 1, and
        /// each bar goes through the appending helper for the current mode in order, under the
        /// graphData lock so that bars cannot change mid-pass. ValidateParamter must have run so
        /// that period, input and the smoothing factors are set.
        /// </summary>
        public void Calculate()
        {
            try
            {
                if (graphData == null)
                {
                    return;
                }

                lock (graphData)
                {
                    // Clears the window and smoothing state and resets index, then gives the
                    // series a new list, while dicResultData keeps its cleared dictionary.
                    ClearResultData();
                    index = 1;
                    plotResults[key] = new List<ResultData>();
                    if (graphData.Count > 0)
                    {
                        switch (studyType)
                        {
                            #region case 1
                            case Constants.AverageType.Exponential:
                                graphData.ForEach(t =>
                                {
                                    CalculateExponential(t);
                                    index++;
                                });
                                break;
                            #endregion

                            #region case 0
                            case Constants.AverageType.Simple:
                                foreach (var item in graphData)
                                {
                                    CalculateSimple(item);
                                    index++;
                                }
                                break;
                            #endregion

                            #region case 2
                            case Constants.AverageType.Triangular:
                                foreach (var item in graphData)
                                {
                                    CalculateTriangular(item);
                                    index++;
                                }
                                break;
                            #endregion

                            #region case 3
                            case Constants.AverageType.Variable:
                                foreach (var item in graphData)
                                {
                                    CalculateVariable(item);
                                    index++;
                                }
                                break;
                            #endregion

                            #region case 4
                            case Constants.AverageType.Weighted:
                                foreach (var item in graphData)
                                {
                                    CalculateWeightedAverage(item);
                                    index++;
                                }
                                break;
                            #endregion

                            #region case 5
                            case Constants.AverageType.ExponentialR:
                                graphData.ForEach(t =>
                                {
                                    CalculateWildersExponential(t);
                                    index++;
                                });
                                break;
                            #endregion
                        }
                        // Set even when the mode produced no rows, for example when there are
                        // fewer bars than period.
                        HasResultData = true;
                    }
                }

                // ResultData returns copies, so lastPlotResults stays fixed until the next
                // Calculate.
                lock (plotResults)
                {
                    lastPlotResults = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, ex.ToString());
            }
        }

        public void Plot()
        {

        }


        #region Private Function

        /// <summary>
        /// "Calculate Simple MA"
        /// </summary>
        private void CalculateSimple(GraphDataItem graphDataItem)
        {
            try
            {
                // A null window is recreated here, so the Simple mode also runs when
                // ValidateParamter has not allocated temp.
                if (temp == null)
                {
                    temp = new List<float>();
                }

                if (graphDataItem == null || temp == null)
                {
                    return;
                }

                // An Input equal to TRTConstants.HL2 after upper-casing reads the
                // TRTConstants.CLOSE field instead; any other input names the field read from the
                // bar. A null input throws, and the catch logs it.
                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE)));
                }
                else
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(input)));
                }

                // Dropping the oldest value keeps exactly period values, so each result averages
                // the latest period bars: period 3 with values 10, 11, 12, 13 gives 11 at the
                // third bar and 12 at the fourth.
                if (temp.Count > (int)period)
                {
                    temp.RemoveAt(0);
                }

                // Bars before the window fills add no row, so the first row's Index equals period.
                if (temp.Count == (int)period)
                {
                    float value = 1;
                    if (temp.Count > 0)
                    {
                        lock (temp)
                        {
                            value = temp.Average();
                        }

                        lock (plotResults[key])
                        {
                            // Both stores get an equal row at the same index, where UpdateData
                            // later finds them as index - 1.
                            plotResults[key].Add(new ResultData(index, (graphDataItem.Date + (" " + graphDataItem.Time)), value, false));
                        }

                        lock (dicResultData[key])
                        {
                            dicResultData[key][index] = new ResultData(index, (graphDataItem.Date + (" " + graphDataItem.Time)), value, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "Get Exponential MA : " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest Simple result after the latest bar changed. The last window value
        /// is overwritten instead of appended, so the window still covers the same bars and index
        /// is left as it is.
        /// </summary>
        private void CalculateSimple_Update(GraphDataItem graphDataItem)
        {
            try
            {
                if (temp != null && temp.Count > 0)
                {
                    #region Update Last Value In Temp List
                    if (input.ToUpper().Equals(TRTConstants.HL2))
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                    }
                    else
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(input));
                    }
                    #endregion

                    #region if (temp.Count == period)
                    // Below a full window there is no row yet for this bar, so nothing is
                    // rewritten.
                    if (temp.Count == period)
                    {
                        ResultData indicatorResultRow;

                        lock (plotResults[key])
                        {
                            // The newest row belongs to index - 1, because the AddData(item) or
                            // Calculate call for that bar already advanced index.
                            indicatorResultRow = plotResults[key].FirstOrDefault(t => t.Index == index - 1);
                        }

                        if (indicatorResultRow != null)
                        {
                            indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                            indicatorResultRow.Result = temp.Average();
                        }

                        // The dictionary indexer throws KeyNotFoundException when no row has that
                        // index; the catch logs it after the list row has already been updated.
                        indicatorResultRow = dicResultData[key][index - 1];

                        if (indicatorResultRow != null)
                        {
                            indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                            indicatorResultRow.Result = temp.Average();
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "UpdateExponentialAverage 18477 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Exponential mode: the first period values are collected and averaged to seed the running
        /// value. From the bar that completes the window onward, each bar produces one row through
        /// the two-argument overload.
        /// </summary>
        private void CalculateExponential(GraphDataItem graphDataItem)
        {
            try
            {
                if (graphDataItem == null)
                {
                    return;
                }

                float ExponentialResult = Convert.ToSingle(graphDataItem.GetValueByName(input));

                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    ExponentialResult = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                }

                // Period 3 with values 10, 11, 12: the third value seeds tempParam3 = 11, then
                // with tempParam1 = 0.5 the first row is 0.5 * 12 + 0.5 * 11 = 11.5, at index 3.
                if (isAvg)
                {
                    temp.Add(ExponentialResult);

                    if (temp.Count == (int)period)
                    {
                        isAvg = false;
                        tempParam3 = temp.Average();
                        // The window is not needed once seeded; later bars use only tempParam3.
                        temp.Clear();
                        CalculateExponential(graphDataItem, ExponentialResult);
                    }
                }
                else
                {
                    CalculateExponential(graphDataItem, ExponentialResult);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateExponential : " + ex.ToString());
            }
        }
            
        /// <summary>
        /// Recomputes the newest Exponential result after the latest bar changed, without advancing
        /// index.
        /// </summary>
        private void CalculateExponential_Update(GraphDataItem graphDataItem)
        {
            try
            {
                float ExponentialResult = Convert.ToSingle(graphDataItem.GetValueByName(input));

                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    ExponentialResult = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                }

                if (isAvg)
                {
                    // During warm-up the last collected value is replaced; with nothing collected
                    // there is nothing to revise.
                    if (temp.Count > 0)
                    {
                        temp[temp.Count - 1] = ExponentialResult;
                    }
                    else
                        return;

                    if (temp.Count == (int)period)
                    {
                        isAvg = false;
                        tempParam3 = temp.Average();
                        temp.Clear();

                        CalculateExponential(graphDataItem, ExponentialResult);
                    }
                }
                else
                {
                    // After warm-up, the overload recomputes from the row two positions back
                    // rather than from tempParam3.
                    CalculateExponential_Update(graphDataItem, ExponentialResult);
                }                                           
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateExponential_Update : " + ex.ToString());
            }
        }

        /// <summary>
        /// ExponentialR mode: the first row is the plain average of the first period values. After
        /// that, each bar is smoothed with the same 2 / (period + 1) factor as the Exponential
        /// mode, starting from that average. Whether warm-up is over is decided by the presence of
        /// a row, not by isAvg.
        /// </summary>
        private void CalculateWildersExponential(GraphDataItem graphDataItem)
        {
            try
            {
                if (graphDataItem == null)
                {
                    return;
                }

                float SimpleResult = Convert.ToSingle(graphDataItem.GetValueByName(input));

                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    SimpleResult = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                }

                // Until the first row exists, the window slides over the latest period values.
                if (plotResults[key].Count == 0)
                {
                    temp.Add(SimpleResult);

                    if (temp.Count > (int)period)
                    {
                        temp.RemoveAt(0);
                    }

                    if (temp.Count == (int)period)
                    {
                        // tempParam3 holds the seed, so the next bar's smoothing starts from it.
                        tempParam3 = temp.Average();

                        lock (plotResults[key])
                        {
                            plotResults[key].Add(new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), (float)tempParam3, false));
                        }

                        if (dicResultData.ContainsKey(key))
                        {
                            lock (dicResultData[key])
                            {
                                dicResultData[key][index] = new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), SimpleResult, false);
                            }
                        }
                    }
                }
                else
                {
                    CalculateExponential(graphDataItem, SimpleResult);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateSimple : " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest ExponentialR result after the latest bar changed. With exactly one
        /// row, the seed average is rebuilt from the window; with more rows, the exponential update
        /// is used.
        /// </summary>
        private void CalculateWildersExponential_Update(GraphDataItem graphDataItem)
        {
            try
            {
                float SimpleResult = Convert.ToSingle(graphDataItem.GetValueByName(input));

                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    SimpleResult = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                }

                // No row yet means the window has not filled, so there is nothing to revise.
                if (plotResults[key].Count <= 1)
                {
                    if (plotResults[key].Count == 0)
                    {
                        return;
                    }

                    #region if (plotResults[key].Count <= 1)
                    // This mode never clears the window, and once the first row exists no value is
                    // appended, so its last entry is the seeding bar's value and replacing it
                    // gives the revised seed.
                    temp[temp.Count - 1] = SimpleResult;

                    if (temp.Count == (int)period)
                    {
                        tempParam3 = temp.Average();

                        ResultData indicatorResultRow;

                        lock (plotResults[key])
                        {
                            indicatorResultRow = plotResults[key].FirstOrDefault(t => t.Index == index - 1);
                        }

                        if (indicatorResultRow != null)
                        {
                            indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                            indicatorResultRow.Result = (float)tempParam3;
                        }

                        indicatorResultRow = dicResultData[key][index - 1];

                        if (indicatorResultRow != null)
                        {
                            indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                            indicatorResultRow.Result = (float)tempParam3;
                        }
                    }
                    #endregion
                }
                else
                {
                    CalculateExponential_Update(graphDataItem, SimpleResult);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this,"CalculateSimple_Update : " + ex.ToString());
            }
        }

        /// <summary>
        /// Applies one smoothing step and appends the row for the current index: result = value *
        /// tempParam1 + tempParam2 * tempParam3, which then becomes the new tempParam3. With
        /// tempParam1 = 0.2, a previous value of 100 and an input of 110, the row is 22 + 80 = 102.
        /// </summary>
        private void CalculateExponential(GraphDataItem graphDataItem, float tempResult)
        {
            try
            {
                // The arithmetic runs in decimal and converts back to float; a NaN or infinite
                // float makes the decimal conversion throw OverflowException, which the catch logs
                // without adding a row.
                tempResult = (float)Convert.ToDouble((decimal)tempResult * (decimal)tempParam1 + (decimal)tempParam2 * (decimal)tempParam3);
                tempParam3 = tempResult;

                lock (plotResults[key])
                {
                    plotResults[key].Add(new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), tempResult, false));
                }

                // When dicResultData lacks the key, only the list gets the row and a warning
                // constant is logged.
                if (dicResultData.ContainsKey(key))
                {
                    lock (dicResultData[key])
                    {
                        dicResultData[key][index] = new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), tempResult, false);
                    }
                }
                else
                    GeneralEvents.ReferenceNothing(this, TRTConstants.IS_EXPONENTIAL_WARNING_KEY_304570);
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateExponential 304180 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest row from the row before it (Index == index - 2) rather than from
        /// tempParam3, which already includes the newest bar's earlier value. Calling it repeatedly
        /// for one bar therefore gives the same result each time.
        /// </summary>
        private void CalculateExponential_Update(GraphDataItem graphDataItem, float tempResult)
        {
            try
            {
                ResultData indicatorResultRow = plotResults[key].FirstOrDefault(t => t.Index == index - 2);

                // Without a previous row, as when the newest row is the seeded first one, nothing
                // is revised.
                if (indicatorResultRow == null)
                {
                    return;
                }

                float EMA_Prev_Rst = (float)indicatorResultRow.Result;

                // This step uses float arithmetic, while the appending overload computes in
                // decimal.
                tempResult = (tempResult * tempParam1 + tempParam2 * EMA_Prev_Rst);

                tempParam3 = tempResult;

                lock (plotResults[key])
                {
                    indicatorResultRow = plotResults[key].FirstOrDefault(t => t.Index == index - 1);
                }

                if (indicatorResultRow != null)
                {
                    indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                    indicatorResultRow.Result = tempResult;
                }

                indicatorResultRow = dicResultData[key][index - 1];

                if (indicatorResultRow != null)
                {
                    indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                    indicatorResultRow.Result = tempResult;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateExponential_Update 144128 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Triangular mode: averages the last tempPeriod values, then averages the last tempPeriod
        /// of those averages. With period 9 (tempPeriod 5) the first row appears at the ninth bar,
        /// and with period 10 (tempPeriod 6) at the eleventh.
        /// </summary>
        private void CalculateTriangular(GraphDataItem graphDataItem)
        {
            try
            {
                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE)));
                }
                else
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(input)));
                }

                // Slides the first-stage window.
                if (temp.Count > tempPeriod)
                {
                    temp.RemoveAt(0);
                }

                if (temp.Count == tempPeriod)
                {
                    tempAverage.Add((float)temp.Average());

                    // The second stage keeps only the newest tempPeriod averages.
                    if (tempAverage.Count > tempPeriod)
                    {
                        tempAverage.RemoveAt(0);
                    }

                    if (tempAverage.Count == tempPeriod)
                    {
                        lock (plotResults[key])
                        {
                            plotResults[key].Add(new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), (float)tempAverage.Average(), false));
                        }

                        lock (dicResultData[key])
                        {
                            dicResultData[key][index] = new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), (float)tempAverage.Average(), false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateTriangular : " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest Triangular result after the latest bar changed, by replacing the
        /// last window value and the last first-stage average without appending.
        /// </summary>
        private void CalculateTriangular_Update(GraphDataItem graphDataItem)
        {
            try
            {
                if (temp.Count > 0)
                {
                    if (input.ToUpper().Equals(TRTConstants.HL2))
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                    }
                    else
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(input));
                    }
                }
                else
                    return;

                if (temp.Count == tempPeriod)
                {
                    // Writes the last slot of tempAverage. If the second stage is not yet full,
                    // this index is out of range and the catch logs it, leaving the rows
                    // unchanged.
                    tempAverage[tempPeriod - 1] = (float)temp.Average();

                    if (tempAverage.Count == tempPeriod)
                    {
                        ResultData indicatorResultRow;

                        lock (plotResults[key])
                        {
                            indicatorResultRow = plotResults[key].FirstOrDefault(t => t.Index == index - 1);
                        }

                        if (indicatorResultRow != null)
                        {
                            indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                            indicatorResultRow.Result = (float)tempAverage.Average();
                        }

                        indicatorResultRow = dicResultData[key][index - 1];

                        if (indicatorResultRow != null)
                        {
                            indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                            indicatorResultRow.Result = (float)tempAverage.Average();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateTriangular_Update : " + ex.ToString());
            }
        }

        /// <summary>
        /// Variable mode: the first period values seed tempParam3 with their mean and tempParam4
        /// with the window's range-to-path ratio, and no row is written for that bar. Later bars go
        /// through CalculateVariable_Internal, and the new value is appended before either branch.
        /// </summary>
        private void CalculateVariable(GraphDataItem graphDataItem)
        {
            try
            {
                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE)));
                }
                else
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(input)));
                }

                if (isAvg)
                {
                    if (temp.Count == (int)period)
                    {
                        isAvg = false;
                        // Window 10, 12, 11: the mean 11 seeds tempParam3, and the range 12 - 10 =
                        // 2 over the path |10 - 12| + |12 - 11| = 3 gives tempParam4 ≈ 0.667; a
                        // path of 0 yields 0.
                        tempParam3 = (float)temp.Average();

                        float SumChanges = Sum_Changes();
                        tempParam4 = (SumChanges == 0) ? 0 : ((temp.Max() - temp.Min()) / SumChanges);
                        // Dropping the oldest value leaves period - 1 entries, so the next append
                        // makes a full window again.
                        temp.RemoveAt(0);
                    }
                }
                else
                {
                    CalculateVariable_Internal(graphDataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateVariable 17435 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest Variable result after the latest bar changed; the last window
        /// value is replaced and index is not advanced.
        /// </summary>
        private void CalculateVariable_Update(GraphDataItem graphDataItem)
        {
            try
            {
                if (temp.Count > 0)
                {
                    if (input.ToUpper().Equals(TRTConstants.HL2))
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                    }
                    else
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(input));
                    }
                }
                else
                    return;

                if (isAvg)
                {
                    if (temp.Count == (int)period)
                    {
                        isAvg = false;
                        tempParam3 = (float)temp.Average();

                        float SumChanges = Sum_Changes();
                        tempParam4 = (SumChanges == 0) ? 0 : ((temp.Max() - temp.Min()) / SumChanges);
                        // Unlike the appending path, this seeding step also copies the seed ratio
                        // into tempVHFLast.
                        tempVHFLast = tempParam4;
                    }
                }
                else
                {
                    CalculateVariable_Up_Internal(graphDataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateVariable_Update 307440 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Produces one Variable row and appends it to both stores. The smoothing step is
        /// multiplied by the current range-to-path ratio divided by the previous one, so a rising
        /// ratio enlarges both terms and a falling one shrinks them.
        /// </summary>
        private void CalculateVariable_Internal(GraphDataItem graphDataItem)
        {
            try
            {
                // The appended value can push the window one past period, so the oldest value is
                // dropped first.
                if (temp.Count > (int)period)
                {
                    temp.RemoveAt(0);
                }

                // Kept before tempParam4 moves on, so the update path can reuse this bar's
                // divisor.
                tempVHFLast = tempParam4;

                float SumChanges = Sum_Changes();

                float VHFResult = (SumChanges == 0) ? 0 : ((temp.Max() - temp.Min()) / SumChanges);

                // A previous ratio of 0 sets the scale to 0, which makes the new result 0.
                float VHFResult2 = tempParam4 == 0 ? 0 : VHFResult / tempParam4;

                string tempInput = input;

                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    tempInput = TRTConstants.CLOSE;
                }

                // With period 3 (tempParam1 = 0.5), a ratio of 0.6 against a previous 0.5 gives a
                // scale of 1.2; an input of 12 and a previous result of 11 then give 12 * 0.5 *
                // 1.2 + 0.5 * 1.2 * 11 = 7.2 + 6.6 = 13.8.
                tempParam3 = (Convert.ToSingle(graphDataItem.GetValueByName(tempInput)) * tempParam1 * VHFResult2 + tempParam2 * VHFResult2 * tempParam3);
                tempParam4 = VHFResult;

                lock (plotResults[key])
                {
                    plotResults[key].Add(new ResultData(index, (graphDataItem.Date + (" " + graphDataItem.Time)), tempParam3, false));
                }

                lock (dicResultData[key])
                {
                    dicResultData[key][index] = new ResultData(index, (graphDataItem.Date + (" " + graphDataItem.Time)), tempParam3, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateVariable_Internal : " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest Variable row from the row at index - 2 and from tempVHFLast,
        /// instead of tempParam3 and tempParam4, which already reflect the newest bar's earlier
        /// value.
        /// </summary>
        private void CalculateVariable_Up_Internal(GraphDataItem graphDataItem)
        {
            try
            {
                float SumChanges = Sum_Changes();

                float VHFResult = (SumChanges == 0) ? 0 : ((temp.Max() - temp.Min()) / SumChanges);

                float VHFResult2 = tempVHFLast == 0 ? 0 : VHFResult / tempVHFLast;

                // When no row has Index == index - 2, FirstOrDefault returns null and reading
                // Result throws; the catch logs it and no row changes.
                float preVHFResult = plotResults[key].FirstOrDefault(t => t.Index == index - 2).Result;

                string tempInput = input;

                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    tempInput = TRTConstants.CLOSE;
                }

                tempParam3 = (Convert.ToSingle(graphDataItem.GetValueByName(tempInput)) * tempParam1 * VHFResult2 + tempParam2 * VHFResult2 * preVHFResult);
                tempParam4 = VHFResult;

                ResultData indicatorResultRow;

                lock (plotResults[key])
                {
                    indicatorResultRow = plotResults[key].FirstOrDefault(t => t.Index == index - 1);
                }

                if (indicatorResultRow != null)
                {
                    indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                    indicatorResultRow.Result = tempParam3;
                }

                indicatorResultRow = dicResultData[key][index - 1];

                if (indicatorResultRow != null)
                {
                    indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                    indicatorResultRow.Result = tempParam3;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateVariable_Up_Internal 439400 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Sums the absolute differences between neighbouring window values: the loop covers the
        /// pairs up to the second-to-last value, and the line after it adds the final pair. Window
        /// 10, 12, 11 gives |10 - 12| + |12 - 11| = 3.
        /// </summary>
        private float Sum_Changes()
        {
            try
            {
                List<float> changes = new List<float>();

                for (int i = 0; i < temp.Count - 2; i++)
                {
                    changes.Add(Math.Abs(temp[i] - temp[i + 1]));
                }

                // With fewer than two values this index is negative, so the exception is caught
                // and 0 is returned, which the callers turn into a ratio of 0.
                changes.Add(Math.Abs(temp[temp.Count - 2] - temp[temp.Count - 1]));

                return changes.Sum();
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "Sum_changes : " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Weighted mode: each value in the full window is multiplied by its position weight, from
        /// 1 for the oldest up to period for the newest, and the sum is divided by 1 + 2 + ... +
        /// period.
        /// </summary>
        private void CalculateWeightedAverage(GraphDataItem graphDataItem)
        {
            try
            {
                if (input.ToUpper().Equals(TRTConstants.HL2))
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE)));
                }
                else
                {
                    temp.Add(Convert.ToSingle(graphDataItem.GetValueByName(input)));
                }

                if (temp.Count > (int)period)
                {
                    temp.RemoveAt(0);
                }

                if (periodSeries.Count < (int)period)
                {
                    periodSeries.Clear();

                    for (int i = 0; i < (int)period; i++)
                    {
                        periodSeries.Add(i + 1);
                    }
                }

                // Period 3 with window 10, 11, 12 gives (10 * 1 + 11 * 2 + 12 * 3) / 6 = 68 / 6 ≈
                // 11.33.
                if (temp.Count == (int)period)
                {
                    for (int i = 0; i < (int)period; i++)
                    {
                        NumeratorWA.Add(temp[i] * periodSeries[i]);
                    }

                    float periodSum = periodSeries.Sum();

                    double divisor = periodSum == 0 ? 0 : NumeratorWA.Sum() / periodSum;

                    lock (plotResults[key])
                    {
                        plotResults[key].Add(new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), (float)divisor, false));
                    }

                    lock (dicResultData[key])
                    {
                        dicResultData[key][index] = new ResultData(index, graphDataItem.Date + (" " + graphDataItem.Time), (float)divisor, false);
                    }

                    // Clearing the products keeps the next bar's sum from including this bar's
                    // terms.
                    NumeratorWA.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateWeightedAverage 158475 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Recomputes the newest Weighted result after the latest bar changed, using the same
        /// weights with the last window value replaced.
        /// </summary>
        private void CalculateWeightedAverage_Update(GraphDataItem graphDataItem)
        {
            try
            {
                if (temp.Count > 0)
                {
                    if (input.ToUpper().Equals(TRTConstants.HL2))
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(TRTConstants.CLOSE));
                    }
                    else
                    {
                        temp[temp.Count - 1] = Convert.ToSingle(graphDataItem.GetValueByName(input));
                    }
                }
                else
                    return;

                if (periodSeries.Count < (int)period)
                {
                    periodSeries.Clear();

                    for (int i = 0; i < (int)period; i++)
                    {
                        periodSeries.Add(i + 1);
                    }
                }

                if (temp.Count == (int)period)
                {
                    for (int i = 0; i < (int)period; i++)
                    {
                        NumeratorWA.Add(temp[i] * periodSeries[i]);
                    }

                    float periodSum = periodSeries.Sum();

                    double divisor = periodSum == 0 ? 0 : NumeratorWA.Sum() / periodSum;

                    ResultData indicatorResultRow;

                    lock (plotResults[key])
                    {
                        indicatorResultRow = plotResults[key].FirstOrDefault(t => t.Index == index - 1);
                    }

                    if (indicatorResultRow != null)
                    {
                        indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                        indicatorResultRow.Result = (float)divisor;
                    }

                    indicatorResultRow = dicResultData[key][index - 1];

                    if (indicatorResultRow != null)
                    {
                        indicatorResultRow.Time = graphDataItem.Date + (" " + graphDataItem.Time);
                        indicatorResultRow.Result = (float)divisor;
                    }

                    NumeratorWA.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "CalculateWeightedAverage_Update 233970 : " + ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// "Get the minvalue info "
        /// </summary>
        public List<ResultData> MinValueData()
        {
            try
            {
                // Returns every row whose Result equals the minimum, so all tied rows come back;
                // the minimum is recomputed for each row tested. An empty series yields an empty
                // list, and any failure is logged and gives null.
                return plotResults[key].Where(t => t.Result == plotResults[key].Min(x => x.Result)).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "MinValueData : " + ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// "Get the Maxvalue info "
        /// </summary>
        public List<ResultData> MaxValueData()
        {
            try
            {
                // Same as MinValueData, with the maximum.
                return plotResults[key].Where(t => t.Result == plotResults[key].Max(x => x.Result)).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "MaxValueData : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Resets the results in both stores, the window, the second-stage averages, the running
        /// values, the Variable ratios and isAvg, and restarts index at 1. tempParam1 and
        /// tempParam2 are kept, since they depend only on period. All of this happens only when
        /// plotResults exists, while HasResultData is cleared either way.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (plotResults != null)
                {
                    index = 1;

                    foreach (var lstResultData in plotResults.Values)
                    {
                        lstResultData.Clear();
                    }

                    foreach (var item in dicResultData.Values)
                    {
                        item.Clear();
                    }

                    if (temp != null)
                    {
                        temp.Clear();
                    }

                    if (tempAverage != null)
                    {
                        tempAverage.Clear();
                    }

                    tempParam3 = 0;
                    tempParam4 = 0;
                    tempVHFLast = 0;
                    isAvg = true;
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "ClearResultData : " + ex.ToString());
            }
        }

        /// <summary>
        /// "Get Min-Max Value"
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both values when there are no results or none fall in the
            // range.
            minVal = -9999;
            maxVal = -9999;

            List<float> tempValues = new List<float>();
            Dictionary<string, List<ResultData>> tempResult = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
            {
                return;
            }

            // Copies the results under the lock and scans the copy, so the minimum and maximum
            // come from one consistent set of rows.
            lock (plotResults)
            {
                tempResult = StudyHelper.CloneResults(plotResults);
            }

            foreach (var plots in tempResult)
            {
                try
                {
                    if (plots.Value.Count > 0)
                    {
                        lock (plots.Value)
                        {
                            // The range is inclusive and reaches one past endIndex: startIndex 10
                            // and endIndex 20 take rows with Index 10 through 21.
                            var result = plots.Value.ToList().Where(t => t.Index >= startIndex && t.Index <= endIndex + 1);

                            if (result != null)
                            {
                                lock (result)
                                {
                                    List<ResultData> dataResult = result.ToList();

                                    if (dataResult != null)
                                    {
                                        if (dataResult.Count() > 0)
                                        {
                                            tempValues.Add(dataResult.Min(t => t.Result));
                                            tempValues.Add(dataResult.Max(t => t.Result));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.ReferenceNothing(this, "GetMinMaxValue : " + ex.ToString());
                }
            }
            // With a single series, these are simply the minimum and maximum of the rows in range.
            if (tempValues.Count > 0)
            {
                minVal = tempValues.Min();
                maxVal = tempValues.Max();
            }
        }

        /// <summary>
        /// Replaces the newest bar and revises the newest result for the current mode in place.
        /// index is not advanced, so this applies only after that bar was added by AddData(item) or
        /// Calculate. With an empty bar list nothing is replaced, but the helpers still run on the
        /// given item.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (graphData)
                {
                    if (graphData.Count > 0)
                    {
                        graphData[graphData.Count - 1] = graphDataItem;
                    }
                }

                #region switch
                switch (studyType)
                {
                    #region case 1
                    case Constants.AverageType.Exponential:
                        CalculateExponential_Update(graphDataItem);
                        break;
                    #endregion

                    #region case 0
                    case Constants.AverageType.Simple:
                        CalculateSimple_Update(graphDataItem);
                        break;
                    #endregion

                    #region case 2
                    case Constants.AverageType.Triangular:
                        CalculateTriangular_Update(graphDataItem);
                        break;
                    #endregion

                    #region case 3
                    case Constants.AverageType.Variable:
                        CalculateVariable_Update(graphDataItem);
                        break;
                    #endregion

                    #region case 4
                    case Constants.AverageType.Weighted:
                        CalculateWeightedAverage_Update(graphDataItem);
                        break;
                    #endregion

                    #region case 5
                    case Constants.AverageType.ExponentialR:
                        CalculateWildersExponential_Update(graphDataItem);
                        break;
                        #endregion
                }
                #endregion
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.ReferenceNothing(this, "UpdateData 117688 : " + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "UpdateData 188065 : " + ex.ToString());
            }
        }

        /// <summary>
        ///  "To get Moving Average value by index"
        /// </summary>
        public float ResultByIndex(int idx)
        {
            try
            {
                float value = 0;

                ResultData data = null;

                // Returns the Result of the row whose Index equals idx, or 0 when there is none,
                // for example for warm-up bars that produced no row.
                data = plotResults[key].Where(t => t.Index == idx).FirstOrDefault();

                if (data != null)
                {
                    value = (float)data.Result;
                }

                return value;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReferenceNothing(this, "ResultByIndex : " + ex.ToString());
                return 0;
            }
        }
    }
}
