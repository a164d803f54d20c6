/*
 * Computes a short and a long moving average of the same input series by handing each to its own
 * MovingAverage sub-study and copying that sub-study's newest value into a result series.
 * ValidateParamter must run first: it reads the settings back from Parameter and builds the two
 * sub-studies that the calculation methods call. Bars arrive all at once through AddData, which
 * triggers Calculate to restart numbering and replay every bar, or one at a time, and UpdateData
 * revises the newest bar in place. Short results are kept under StudyKey and long results under
 * "REF", both in a list (hp) and in an index-keyed dictionary (hq), while hr holds the snapshot
 * returned by LastResultData. The bar list is the lock object taken by the methods that add or
 * replace bars.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Settings, periods, types and sub-studies are serialized; the bar list and result caches are
    /// marked NonSerialized and rebuilt after loading.
    /// </summary>
    [Serializable]
    public class MovingAverageDouble : IStudy
    {
        #region Implementation

        /// <summary>
        /// Name of the bar field both averages read; it defaults to Close and is passed to each
        /// sub-study as its Input.
        /// </summary>
        private string input;
        /// <summary>
        /// Short period, kept within 2 to 1000 by the SPeriod setter; it is 0 until the constructor
        /// sets it.
        /// </summary>
        private uint speriod;
        /// <summary>
        /// Average kinds for the short and long series; the constructor leaves them at the enum's
        /// default value.
        /// </summary>
        private Constants.AverageType stype;
        /// <summary>
        /// Long period, kept in the same 2 to 1000 range by the LPeriod setter.
        /// </summary>
        private uint lperiod;
        private Constants.AverageType ltype;
        
        /// <summary>
        /// hp, hq and hr are not serialized. After deserialization hp and hq are rebuilt empty,
        /// and hr stays null until the next calculation.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> hp;
        /// <summary>
        /// Results per series keyed by bar index, so a point can be reached directly; it holds
        /// separate ResultData objects from hp, so each step writes to both.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> hq;
        /// <summary>
        /// A new dictionary holding the same list objects as hp, so later in-place changes to those
        /// lists show through it.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> hr;
        /// <summary>
        /// Sub-studies built by ValidateParamter; every calculation and update path calls them, so
        /// they must exist before bars arrive.
        /// </summary>
        private IStudy tempMvgAvgS;
        private IStudy tempMvgAvgL;
        /// <summary>
        /// Bars received so far, also used as the lock object by the methods that add or replace
        /// bars.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> data = new List<GraphDataItem>();
        /// <summary>
        /// Index for the next bar's result points; it starts at 1 and rises by one per processed
        /// bar, so after three bars it is 4 and the newest points carry Index 3.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// Creates both result caches with empty StudyKey and "REF" entries, which
        /// CalculateSingleData and UpdateSingleData index without checking.
        /// </summary>
        public MovingAverageDouble()
        {
            Study = Constants.StudyType.MovingAverageDouble;
            DisplayName = "Double Moving Average";
            StudyKey = "Market";
            Parameter = new Parameters();
            data = new List<GraphDataItem>();
            // These defaults go through the setters, so Parameter holds the period and type entries.
            SPeriod = 10;
            LPeriod = 13;
            SType = stype;
            LType = ltype;
            Input = "Close";
            hp = new Dictionary<string, List<ResultData>>();
            hp.Add(StudyKey, new List<ResultData>());
            hp.Add("REF", new List<ResultData>());
            hq = new Dictionary<string, Dictionary<int, ResultData>>();
            hq.Add(StudyKey, new Dictionary<int, ResultData>());
            hq.Add("REF", new Dictionary<int, ResultData>());
        }

        /// <summary>
        /// Formatter-based deserialization runs neither the constructor nor field initializers, so
        /// without this the bar list and both caches would be null after loading.
        /// </summary>
        [OnDeserialized]
        private void RestoreAfterDeserialization(StreamingContext context)
        {
            data = new List<GraphDataItem>();
            hp = new Dictionary<string, List<ResultData>>();
            hp.Add(StudyKey, new List<ResultData>());
            hp.Add("REF", new List<ResultData>());
            hq = new Dictionary<string, Dictionary<int, ResultData>>();
            hq.Add(StudyKey, new Dictionary<int, ResultData>());
            hq.Add("REF", new Dictionary<int, ResultData>());
        }

        /// <summary>
        /// Set to "Market" by the constructor; it names the short series in the caches.
        /// </summary>
        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see the same bars that the lock
        /// guards.
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Replaces all bars and recalculates from the first; failures are logged, not thrown, so
        /// the caller gets no signal other than the log.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (data)
                {
                    data.Clear();
                    data.AddRange(dataItems);
                    Calculate();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "AddData"+ex);
            }
        }

        #endregion

        #region GlobalParameter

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
                // Keeps the field and Parameter in step, since ValidateParamter reads the value
                // back from Parameter.
                input = value;
                Parameter.SetValue("Input", value);
            }
        }

        #endregion

        #region MovingAverage Properties

        /// <summary>
        /// Exposes the index-keyed cache itself; assigning replaces hq, and the calculation steps
        /// expect its StudyKey and "REF" entries to exist.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return hq; }
            set { hq = value; }
        }

        /// <summary>
        /// Builds a new dictionary on every access, but its values are the same lists held in hp,
        /// so clearing or editing a list through it changes hp.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();

                if (hp != null)
                {
                    result = hp.ToDictionary(entry => entry.Key, entry => entry.Value);
                }

                return result;
            }
        }

        /// <summary>
        /// Copies the snapshot taken after the last calculation or update, or returns an empty
        /// dictionary when none has run since construction or loading.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (hr != null)
                {
                    result = hr.ToDictionary(entry => entry.Key, entry => entry.Value);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // Joins the first letter of each type name with the periods and input; with the
                // defaults 10, 13 and Close it reads Double MA (a,10,b,13,Close), where a and b
                // are those letters.
                string strName = "Double MA" +
                                 " (" +
                                 SType.ToString().Substring(0, 1) + "," +
                                 SPeriod + "," +
                                 LType.ToString().Substring(0, 1) + "," +
                                 LPeriod + "," +
                                 Input + ")";

                return strName;
            }
        }

        [Browsable(false)]
        public string DisplayName { get; private set; }

        [DisplayName("Short Period")]
        [Description("Value should be Min 2 to Max 1000")]
        [Category("Parameters")]
        public uint SPeriod
        {
            get
            {
                return speriod;
            }
            set
            {
                // Out-of-range values keep the current period instead of failing; with the period
                // at 10, setting 1 or 1001 leaves 10 and still writes 10 to Parameter.
                if (value < 2 || value > 1000)
                {
                    value = speriod;
                }
                speriod = value;
                Parameter.SetValue("SPeriod", value);
            }
        }

        [Category("Parameters")]
        [Description("Short type")]
        [DisplayName("Short Type")]
        public Constants.AverageType SType
        {
            get
            {
                return stype;
            }
            set
            {
                stype = value;
                Parameter.SetValue("SType", value);
            }
        }

        [DisplayName("Long Period")]
        [Description("Value should be Min 2 to Max 1000")]
        [Category("Parameters")]
        public uint LPeriod
        {
            get
            {
                return lperiod;
            }
            set
            {
                // Same handling as SPeriod: a rejected value is replaced by the current long
                // period.
                if (value < 2 || value > 1000)
                {
                    value = lperiod;
                }
                lperiod = value;
                Parameter.SetValue("LPeriod", value);
            }
        }

        [Description("Long type")]
        [DisplayName("Long Type")]
        [Category("Parameters")]
        public Constants.AverageType LType
        {
            get
            {
                return ltype;
            }
            set
            {
                ltype = value;
                Parameter.SetValue("LType", value);
            }
        }

        /// <summary>
        /// Pass StudyKey for the short series or "REF" for the long one; an unknown key throws
        /// inside, is logged, and gives 0, as does an empty series.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (ResultData[key].Count > 0)
                {
                    return ResultData[key][ResultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "LastValue: " + ex);
                return 0;
            }
        }

        /// <summary>
        /// Covers only the short series; Enumerable.Min and Max throw on an empty sequence, so
        /// these need at least one result point.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return ResultData[StudyKey].Min(af => af.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return ResultData[StudyKey].Max(af => af.Result);
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Set true by Calculate when bars exist and by UpdateData, and false by ClearResultData;
        /// GetMinMaxValue keeps its -9999 defaults while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }
        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OnChart;
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Plain string equality, so a null ProcessKey matches only a null key.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return (ProcessKey == key);
        }

        /// <summary>
        /// value 0 gives the last point and value 1 the one before it. When Count does not exceed
        /// value, 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (ResultData[key].Count > value)
                {
                    // With 5 points and value 1 this reads position 5 - (1 + 1) = 3, the point
                    // before the last.
                    return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "NthPrevious: " + ex);
                return 0;
            }
        }

        /// <summary>
        /// The bar is appended and calculated under lock.
        /// </summary>
        public void AddData(GraphDataItem dataItem)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(dataItem);
                    CalculateSingleData(dataItem);
                    // Runs after the bar is calculated, so its points take the current index and
                    // the next bar gets the next one; CalculateSingleData logs its own errors, so
                    // this still runs after a failure there.
                    index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "AddData"+ex);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Must run before any bars are calculated, because it creates the two sub-studies that
        /// CalculateSingleData and UpdateSingleData call.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                // Reading back through the setters reapplies the 2 to 1000 range, so an
                // out-of-range period stored in Parameter is replaced by the current field value.
                Input = (string)Parameter.GetValue("Input");
                // The value is turned to text and parsed, so a stored uint or a numeric string
                // both work; a negative or non-numeric value throws and the method returns false.
                SPeriod = Convert.ToUInt32(Parameter.GetValue("SPeriod").ToString());
                SType = (Constants.AverageType)Parameter.GetValue("SType");
                LPeriod = Convert.ToUInt32(Parameter.GetValue("LPeriod").ToString());
                LType = (Constants.AverageType)Parameter.GetValue("LType");
                // Each call builds new sub-studies, dropping their earlier results; the short one
                // gets Input plus SPeriod and SType under the keys AvgPeriod and AvgType.
                tempMvgAvgS = new MovingAverage();
                bool inputS = tempMvgAvgS.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType(Input, typeof(string))));
                bool speriodS = tempMvgAvgS.Parameter.Add("AvgPeriod", new Param(typeof(uint), Convert.ChangeType(SPeriod, typeof(uint))));
                bool stypeS = tempMvgAvgS.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), Convert.ChangeType(SType, typeof(Constants.AverageType))));
                bool valS = tempMvgAvgS.ValidateParamter();

                // Built the same way from LPeriod and LType; its values feed the "REF" series.
                tempMvgAvgL = new MovingAverage();
                bool inputL = tempMvgAvgL.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType(Input, typeof(string))));
                bool speriodL = tempMvgAvgL.Parameter.Add("AvgPeriod", new Param(typeof(uint), Convert.ChangeType(LPeriod, typeof(uint))));
                bool stypeL = tempMvgAvgL.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), Convert.ChangeType(LType, typeof(Constants.AverageType))));
                bool valL = tempMvgAvgL.ValidateParamter();
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString() ?? "");
                return false;
            }
        }
        /// <summary>
        /// Full recalculation: restarts numbering at 1, swaps in fresh result containers, then
        /// replays every stored bar in order through CalculateSingleData.
        /// </summary>
        public void Calculate()
        {
            try
            {
                index = 1;
                // New containers are assigned instead of clearing the old ones, so a snapshot
                // already in hr keeps the earlier lists.
                hp[StudyKey] = new List<ResultData>();
                hp["REF"] = new List<ResultData>();
                hq[StudyKey] = new Dictionary<int, ResultData>();
                hq["REF"] = new Dictionary<int, ResultData>();

                if (tempMvgAvgS != null)
                {
                    tempMvgAvgS.Parameter = null;
                }
                if (tempMvgAvgL != null)
                {
                    tempMvgAvgL.Parameter = null;
                }

                // Replays under the bar lock so no single-bar add interleaves; the bars get
                // indexes 1, 2, 3 and so on.
                lock (this.data)
                {
                    if (this.data.Count > 0)
                    {
                        foreach (GraphDataItem x in this.data)
                        {
                            CalculateSingleData(x);
                            index++;
                        }
                        // Left unchanged when there are no bars, so an earlier true value is not
                        // reset here.
                        HasResultData = true;
                    }
                }
                lock (hp)
                {
                    // Taken under the hp lock after all bars are processed, so LastResultData sees
                    // the finished series.
                    hr = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString() ?? "");
            }
        }

        /// <summary>
        /// With true it processes only the last stored bar as a new step; with false it clears all
        /// results without recalculating; the snapshot is refreshed in both cases.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    if (this.data.Count > 0)
                    {
                        lock (this.data)
                        {
                            // The last bar is fed to the sub-studies and its points are appended
                            // at the current index, after which index moves on, as in the
                            // single-bar AddData.
                            GraphDataItem data = this.data.Last();
                            CalculateSingleData(data);
                            index++;
                        }
                    }
                }
                else
                {
                    // Clearing empties the shared lists in place, so the snapshot in hr is emptied
                    // too while it holds the same lists.
                    ClearResultData();
                }
                lock (hp)
                {
                    hr = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Calculate"+ex);
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// A series gets a point only when its sub-study has at least one result, so its first
        /// Index can be above 1 and the two series can start at different indexes.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                // Throws a NullReferenceException, caught and logged below, when ValidateParamter
                // has not built the sub-studies yet.
                tempMvgAvgS.AddData(data);
                tempMvgAvgL.AddData(data);

                //StudyKey
                if (tempMvgAvgS.ResultData[tempMvgAvgS.StudyKey].Count > 0)
                {
                    // Each list or dictionary is locked on its own, so a reader holding one series
                    // does not block writes to another.
                    lock (hp[StudyKey]) // SR
                    {
                        hp[StudyKey].Add(new ResultData(index, data.Date + " " + data.Time, tempMvgAvgS.LastValue(tempMvgAvgS.StudyKey), false, 0));
                    }
                    lock (hq[StudyKey]) // SR
                    {
                        // Dictionary.Add throws on an index already present; the catch below logs
                        // it and skips the remaining steps, including the "REF" series, while the
                        // list entry above stays added.
                        hq[StudyKey].Add(index, new ResultData(index, data.Date + " " + data.Time, tempMvgAvgS.LastValue(tempMvgAvgS.StudyKey), false, 0));
                    }
                }

                //"REF"
                if (tempMvgAvgL.ResultData[tempMvgAvgL.StudyKey].Count > 0)
                {
                    lock (hp["REF"])
                    {
                        hp["REF"].Add(new ResultData(index, data.Date + " " + data.Time, tempMvgAvgL.LastValue(tempMvgAvgL.StudyKey), false, 0));
                    }
                    lock (hq["REF"])
                    {
                        hq["REF"].Add(index, new ResultData(index, data.Date + " " + data.Time, tempMvgAvgL.LastValue(tempMvgAvgL.StudyKey), false, 0));
                    }

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "CalculateSingleData" + ex);
            }
        }

        /// <summary>
        /// Revises the newest bar: the sub-studies recompute their last value, then the points with
        /// Index index - 1, the last one assigned, take the new time and value; no point is added.
        /// </summary>
        public void UpdateSingleData(GraphDataItem data)
        {
            try
            {
                tempMvgAvgS.UpdateData(data);
                tempMvgAvgL.UpdateData(data);

                ResultData currentItem;

                //SR
                if (tempMvgAvgS.ResultData[tempMvgAvgS.StudyKey].Count > 0)
                {
                    lock (hp[StudyKey])
                    {
                        // FirstOrDefault scans the list and gives null when no point carries that
                        // index, in which case this list is left as it is.
                        currentItem = hp[StudyKey].FirstOrDefault(x => x.Index == (index - 1));
                    }
                    if (currentItem != null)
                    {
                        // ResultData items are changed in place, so the list and the hr snapshot
                        // that shares it both see the new values.
                        currentItem.Time = data.Date + " " + data.Time;
                        currentItem.Result = tempMvgAvgS.LastValue(tempMvgAvgS.StudyKey);
                    }
                    lock (hp[StudyKey])
                    {
                        // The dictionary indexer throws KeyNotFoundException when the index is
                        // missing; the catch logs it and the long series is not updated.
                        currentItem = hq[StudyKey][index - 1];
                    }
                    if (currentItem != null)
                    {
                        currentItem.Time = data.Date + " " + data.Time;
                        currentItem.Result = tempMvgAvgS.LastValue(tempMvgAvgS.StudyKey);
                    }
                }

                //LONG PERIOD 
                if (tempMvgAvgL.ResultData[tempMvgAvgL.StudyKey].Count > 0)
                {
                    lock (hp["REF"])
                    {
                        currentItem = hp["REF"].FirstOrDefault(x => x.Index == (index - 1));
                    }
                    if (currentItem != null)
                    {
                        currentItem.Time = data.Date + " " + data.Time;
                        currentItem.Result = tempMvgAvgL.LastValue(tempMvgAvgL.StudyKey);
                    }
                    lock (hp["REF"])
                    {
                        currentItem = hq["REF"][index - 1];
                    }
                    if (currentItem != null)
                    {
                        currentItem.Time = data.Date + " " + data.Time;
                        currentItem.Result = tempMvgAvgL.LastValue(tempMvgAvgL.StudyKey);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "UpdateSingleData" + ex);
            }
        }

        /// <summary>
        /// Empties both series in both caches in place and resets HasResultData; index is not reset
        /// here, only Calculate resets it.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (ResultData != null)
                {
                    // ResultData returns a new dictionary over the same lists, so Clear empties
                    // the lists inside hp.
                    foreach (List<ResultData> results in ResultData.Values)
                    {
                        results.Clear();
                    }

                    foreach (Dictionary<int, ResultData> results in dicResultData.Values)
                    {
                        results.Clear();
                    }

                    if (tempMvgAvgS != null)
                    {
                        tempMvgAvgS.Parameter = null;
                    }
                    if (tempMvgAvgL != null)
                    {
                        tempMvgAvgL.Parameter = null;
                    }
                }
                HasResultData = false;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "ClearResultData"+ex);
            }
        }
       
        /// <summary>
        /// Finds the lowest and highest result across both series for points whose Index runs from
        /// startIndex through endIndex + 1; with 5 and 7, indexes 5 to 8 count, and both outputs
        /// stay -9999 when no point qualifies.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> minMaxValue = new List<float>();
            Dictionary<string, List<ResultData>> hpValue = new Dictionary<string, List<ResultData>>();
            if (HasResultData)
            {
                if (hp != null)
                {
                    lock (hp)
                    {
                        // The copy is made under the hp lock, so Calculate swapping in new lists
                        // cannot disturb the enumeration below; the lists themselves are still
                        // shared.
                        hpValue = hp.ToDictionary(entry => entry.Key,
                                           entry => entry.Value);
                    }
                }
                if (hpValue != null)
                {
                    if (minMaxValue == null)
                    {
                        minMaxValue = new List<float>();
                    }
                    foreach (KeyValuePair<string, List<ResultData>> hItems in hpValue)
                    {
                        try
                        {
                            if (hItems.Value != null)
                            {
                                if (hItems.Value.Count > 0)
                                {
                                    lock (hItems.Value)
                                    {
                                        // ToList under the list's lock copies the points, so
                                        // filtering does not run while CalculateSingleData appends
                                        // to the same list.
                                        var currentRes = hItems.Value.ToList().Where(af => af.Index >= startIndex && af.Index <= endIndex + 1).ToList();
                                        if (currentRes != null)
                                        {
                                            if (currentRes.Count() > 0)
                                            {
                                                // Each series adds its own min and max and the
                                                // overall result is taken from these; short values
                                                // 10 to 12 and long values 11 to 13 give 10 and 13.
                                                minMaxValue.Add(currentRes.Min(af => af.Result));
                                                minMaxValue.Add(currentRes.Max(af => af.Result));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseLogEvent(this, "GetMinMaxValue while adding: " + ex);
                        }
                    }
                }
                if (minMaxValue.Count() > 0)
                {
                    minVal = minMaxValue.Min();
                    maxVal = minMaxValue.Max();
                }
            }
        }

        /// <summary>
        /// Replaces the newest bar and updates its points; with no stored bars nothing changes
        /// apart from refreshing the snapshot.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.data)
                {
                    if (this.data.Count > 0)
                    {
                        this.data[this.data.Count - 1] = graphDataItem;
                        UpdateSingleData(graphDataItem);
                        HasResultData = true;
                    }
                }
                lock (hp)
                {
                    hr = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "UpdateData:"+ex);
            }
        }

        #endregion

    }
}
