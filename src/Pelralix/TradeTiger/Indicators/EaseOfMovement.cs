/*
 * Computes an Ease of Movement study over price bars. For each bar, the midpoint of its high and
 * low is compared with the previous bar's midpoint, and the change is divided by quantity per 100
 * over the bar's range. From the second bar on, that raw value is fed into an inner moving average
 * whose output forms the main series. Results are kept twice: as per-series lists in gRD and as
 * per-series bar-number-to-result maps in dicresultData, both keyed by a 1-based bar number that
 * advances once per processed bar. ValidateParamter must run first because it builds the moving
 * average. Calculate rebuilds everything from the stored bars, AddData appends and processes one
 * bar, and UpdateData rewrites the last bar's results in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Ease of Movement study. The bars and the result containers are excluded from serialization;
    /// after deserializing, the bar list starts empty and the result containers stay null until
    /// ClearResultData or Calculate rebuilds the results.
    /// </summary>
    [Serializable]
    public class EaseOfMovement : IStudy
    {

        /// <summary>
        /// Also serves as the name of the main averaged series in gRD and dicresultData, next to
        /// EOMMidPoint, EOMHigh and EOMLow.
        /// </summary>
        private string key;
        private string displayname;
        private Parameters param;
        /// <summary>
        /// 1-based number of the next bar to process. InternalCalculate increments it after each
        /// bar, so index - 1 is the last processed bar, and every result written for a bar carries
        /// this number. ClearResultData resets it to 1.
        /// </summary>
        private int index = 1;
        [NonSerialized]
        private List<GraphDataItem> gST;
        private string input;
        private uint avgperiod;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> gRD;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicresultData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> gLRD;
        /// <summary>
        /// Created by ValidateParamter and null until then; InternalAddData calls it for every bar
        /// after the first.
        /// </summary>
        private IStudy MvgAvg;
        private Constants.AverageType studyType;
        /// <summary>
        /// Most recent raw value produced by InternalAddData, reused when a bar has zero quantity
        /// or zero range; ClearResultData resets it to 0.
        /// </summary>
        private float lastEOM;

        /// <summary>
        /// Registers the four series names in both containers so that later indexer reads by name
        /// do not miss; because index starts at 1, the first bar is numbered 1.
        /// </summary>
        public EaseOfMovement()
        {
            this.Study = Constants.StudyType.EaseOfMovement;
            this.key = "Ease Of Movement";
            this.displayname = "Ease Of Movement";
            this.param = new Parameters();
            this.gST = new List<GraphDataItem>();
            this.gRD = new Dictionary<string, List<ResultData>>
            {
                {"EOMMidPoint", new List<ResultData>()},
                {"EOMHigh", new List<ResultData>()},
                {"EOMLow", new List<ResultData>()},
                {this.key, new List<ResultData>()}
            };
            this.dicresultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicresultData["EOMMidPoint"] = new Dictionary<int, ResultData>();
            this.dicresultData["EOMHigh"] = new Dictionary<int, ResultData>();
            this.dicresultData["EOMLow"] = new Dictionary<int, ResultData>();
            this.dicresultData[this.key] = new Dictionary<int, ResultData>();
        }
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // lock(this.gST) in AddData, UpdateData and Calculate would throw on a null list, so
            // the list must exist before any of them runs.
            this.gST = new List<GraphDataItem>();
        }
        #region IStudy Members
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            // Returns the live map and not a clone, so callers see later writes and in-place
            // updates.
            get { return dicresultData; }
            set { dicresultData = value; }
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
            get
            {
                // Live list that AddData and UpdateData change while holding a lock on the list
                // itself.
                return gST;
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
        public Constants.StudyType Study
        {
            get; set;
        }
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Starts empty so callers still get a dictionary when gRD is null after
                // deserialization; otherwise the result comes from StudyHelper.CloneResults.
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();
                if (gRD != null)
                {
                    dic = StudyHelper.CloneResults(gRD);
                }

                return dic;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Before the first Calculate, gLRD is null and an empty dictionary is returned.
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();
                if (gLRD != null)
                {
                    dic = StudyHelper.CloneResults(gLRD);
                }

                return dic;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string ErrorLog
        {
            get;
            set;
        }
        [System.ComponentModel.Description("Type Of Moving Average"), System.ComponentModel.Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get
            {
                return studyType;
            }
            set
            {
                // Keeps the field and the Parameter entry in step; ValidateParamter reads the type
                // back from Parameter under AvgType and overwrites the field with it.
                studyType = value;
                this.Parameter.SetValue("AvgType", value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }
        [System.ComponentModel.Description("Average Period"), System.ComponentModel.Category("Parameters")]
        public uint AvgPeriod
        {
            get
            {
                return avgperiod;
            }
            set
            {
                // ValidateParamter reads AvgPeriod back from Parameter through its string form,
                // converts it to uint and passes it to the moving average as an int.
                avgperiod = value;
                this.Parameter.SetValue("AvgPeriod", value);
            }
        }
        /// <summary>
        /// gets study name
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string StudyName
        {
            get
            {
                // Appends displayname, "(", the first letter of the average type name, ")", the
                // period, ",", Input and ")"; with a type name starting with E, period 14 and a
                // null Input, the result is "Ease Of Movement(E)14,)". On an exception, the text
                // appended so far is returned after logging.
                StringBuilder strBuilder = new StringBuilder();
                try
                {
                    StringBuilder strName = strBuilder.Append(string.Concat(this.displayname, "("))
                                              .Append(this.studyType.ToString().Substring(0, 1))
                                              .Append(")")
                                              .Append(this.AvgPeriod + "," + this.Input).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogComponentProblem(this, "ADD::StudyName::Problem::" + ex.ToString());
                }
 
                return strBuilder.ToString();
            }
        }
        /// <summary>
        /// Returns last calculated value of last result data.
        /// </summary>
        /// <param name="key">result data key</param>
        /// <returns>last calculated value for given key</returns>
        public float LastValue(string key)
        {
            try
            {

                // The parameter hides the key field. An unknown series name throws from the
                // dictionary indexer, is logged, and gives 0, the same value an empty series
                // returns, so callers cannot tell these cases from a real zero.
                if (gRD[key].Count > 0)
                {
                    return Convert.ToSingle(gRD[key][gRD[key].Count - 1].Result);
                }


                return 0.0F;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::LastValue::Problem::" + ex.ToString());
                return 0.0F;
            }
        }
        /// <summary>
        /// returns true if the study is dependant with the given key 
        /// </summary>
        /// <param name="key">process key</param>
        /// <returns>true/false</returns>
        public bool IsProcessKey(string key)
        {
            // Plain string equality, so a null ProcessKey matches only a null key.
            return this.ProcessKey == key;
        }
        /// <summary>
        /// Returns last calculated value of n th last result data.
        /// </summary>
        ///<param name="key">result data key</param>
        ///<param name="value">offset value(n)</param>
        /// <returns>last calculated value for n th</returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // With value equal to Count or more there is no such element, and 0 is
                // returned. A value of 0 returns the last element.
                if (gRD[key].Count > value)
                {
                    // Example: with 5 results and value 2, ElementAt(5 - 3) returns the third
                    // element from the end. A negative value passes the check but points past the
                    // end, which throws, is logged and returns 0.
                    return Convert.ToSingle(gRD[key].ElementAt(gRD[key].Count - (value + 1)).Result);
                }

                return 0.0F;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::NthPrevious::Problem::" + ex.ToString());
                return 0.0F;
            }
        }
        /// <summary>
        /// returns minimum value
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float MinValue
        {
            get
            {
                // Covers only the main averaged series. Linq Min and Max throw
                // InvalidOperationException on an empty list, and this getter does not catch it,
                // so it needs at least one averaged result.
                return this.gRD[key].Min(af => Convert.ToSingle(af.Result));
            }
        }
        /// <summary>
        /// returns maximum value
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Same precondition as MinValue: at least one averaged result must exist.
                return this.gRD[key].Max(af => Convert.ToSingle(af.Result));
            }
        }
        /// <summary>
        /// returns the display type of the study
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }
        /// <summary>
        /// True, if processed and can be draw
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool HasResultData { get; private set; }
        /// <summary>
        /// adds new data to study
        /// </summary>
        /// <param name="data">GraphDataItem</param>
        public void AddData(GraphDataItem data)
        {
            try
            {
                // Appends under the bar-list lock, then computes outside it. Each call consumes
                // one bar number, so bars must arrive in order and each bar only once.
                lock (this.gST)
                {
                    this.gST.Add(data);
                }
                InternalCalculate(data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::AddData::Problem::" + ex.ToString());
            }
        }
        /// <summary>
        /// updates the last data to study
        /// </summary>
        /// <param name="data">GraphDataItem</param>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.gST)
                {
                    // Does nothing when there are no bars. Otherwise it replaces the last bar and
                    // rewrites that bar's results while holding the lock, without advancing index.
                    if (this.gST.Count > 0)
                    {
                        this.gST[this.gST.Count - 1] = data;
                        InternalUpdateData(data);
                        this.HasResultData = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::UpdateData::Problem::" + ex.ToString());
            }
        }
        /// <summary>
        /// Add data to study
        /// </summary>
        /// <param name="dataItems">list of data items</param>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                // Replaces all bars but computes nothing and leaves the old results and index as
                // they are; Calculate() must follow to rebuild the results from the new list.
                lock (this.gST)
                {
                    this.gST.Clear();
                    this.gST.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::AddData::Problem::" + ex.ToString());
            }
        }

        /// <summary>
        /// gets the study value for the given time, if not return null
        /// </summary>
        /// <param name="dateTime">e.g 09-09-2009 11:05:45</param>
        /// <returns>stdudy value</returns>
        public float GetValueAt(string dateTime)
        {

            return 0.0F;
        }
        /// <summary>
        /// Validates parameters if passed
        /// </summary>
        /// <returns>result</returns>
        public bool ValidateParamter()
        {
            try
            {
                // A missing or ill-typed Parameter entry throws before MvgAvg is replaced, so the
                // call is logged, returns false, and leaves any existing moving average in place.
                this.studyType = (Constants.AverageType)this.Parameter.GetValue("AvgType");
                this.avgperiod = Convert.ToUInt32(this.Parameter.GetValue("AvgPeriod").ToString());
                // A new moving average is built on every call, so its history starts empty; it
                // gets this study's period and average type, with Input set to CLOSE.
                this.MvgAvg = new MovingAverage();

                bool pass = this.MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(object), Convert.ToInt32(this.avgperiod)));
                pass = this.MvgAvg.Parameter.Add("AvgType", new Param(typeof(object), this.studyType));
                pass = this.MvgAvg.Parameter.Add("Input", new Param(typeof(string), TRTConstants.CLOSE));
 
                bool readyToCalculate = this.MvgAvg.ValidateParamter();
                // Returns the moving average's own validation result.
                return readyToCalculate;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::ValidateParamter::Problem::" + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Calculates the study for all data items
        /// </summary>
        public void Calculate()
        {
            lock (this.gST)
            {
                try
                {
                    // Resets results, index and lastEOM first, then gives the inner moving average
                    // an empty bar list and clears its results, so replaying every bar from the
                    // first rebuilds both from scratch and does not stack on earlier values.
                    ClearResultData();
                    // MvgAvg exists only after ValidateParamter, and every bar after the first
                    // needs it, so ValidateParamter has to run before this.
                    if (this.MvgAvg != null)
                    {
                        this.MvgAvg.AddData(new List<GraphDataItem>());
                        this.MvgAvg.ClearResultData();
                    }
                    this.gST.ForEach(af => InternalCalculate(af));
                }
                catch (System.Exception ex)
                {
                    GeneralEvents.Reference.LogComponentProblem(this, "ADD::Calculate::Problem::" + ex.ToString());
                }
            }
            //update the status to HasResultData = true
            this.HasResultData = true;

            //Copy the results to LastResulData - so as the grid and  quick view don't process while calc

            lock (this.gRD)
            {
                this.gLRD = StudyHelper.CloneResults(gRD);
            }

        }
        /// <summary>
        /// Adds new Data
        /// </summary>
        /// <param name="data">GraphDataItem</param>
        private void InternalAddData(GraphDataItem data)
        {
            float atrbrackt = 0.0F;
            float move = 0.0F;
            float EOM = 0.0F;
            try
            {
                // On the first bar only the midpoint can be recorded, because the move needs a
                // previous midpoint; EOMLow, EOMMidPoint and the main series get no entry for bar
                // 1.
                if (this.gRD["EOMHigh"].Count == 0)
                {
                    // Example: high 12 and low 10 give a midpoint of 11.
                    atrbrackt = (data.HPrice + data.LPrice) / 2;

                    lock (this.gRD["EOMHigh"])
                    {
                        this.gRD["EOMHigh"].Add(new ResultData(index, data.Date.ToString(), atrbrackt)); //Since there is no previous value to find out
                    }
                    lock (this.dicresultData["EOMHigh"])
                    {
                        this.dicresultData["EOMHigh"][index] = new ResultData(index, data.Date.ToString(), atrbrackt); //Since there is no previous value to find out
                    }
                }
                else
                {
                    // Reads the previous bar's midpoint before the current one is appended; if
                    // these steps were swapped, Last() would return the current midpoint and the
                    // move would always be 0.
                    move = Convert.ToSingle(this.ResultData["EOMHigh"].Last().Result);
                    lock (this.gRD["EOMLow"])
                    {
                        this.gRD["EOMLow"].Add(new ResultData(index, data.Date.ToString(), move));
                    }
                    lock (this.dicresultData["EOMLow"])
                    {
                        this.dicresultData["EOMLow"][index] = new ResultData(index, data.Date.ToString(), move);
                    }
                    atrbrackt = (data.HPrice + data.LPrice) / 2;
                    lock (this.gRD["EOMHigh"])
                    {
                        this.gRD["EOMHigh"].Add(new ResultData(index, data.Date.ToString(), atrbrackt));
                    }
                    lock (this.dicresultData["EOMHigh"])
                    {
                        this.dicresultData["EOMHigh"][index] = new ResultData(index, data.Date.ToString(), atrbrackt);
                    }

                    //calculate Ease of Move
                    if (data.Quantity == 0 || (data.HPrice - data.LPrice) == 0)
                    {
                        // Zero quantity would make the divisor 0, and a zero range would divide
                        // quantity by 0, so the previous value is repeated; because lastEOM is 0
                        // after a reset, such a second bar yields 0.
                        EOM = lastEOM;
                    }
                    else
                    {
                        // Example: previous midpoint 11, high 14, low 12, quantity 200 give a
                        // midpoint of 13, a divisor of 200 / 100 / 2 = 1, and a result of (13 -
                        // 11) / 1 = 2. A wider range or a lower quantity shrinks the divisor and
                        // raises the value.
                        EOM = (atrbrackt - move) / (data.Quantity / 100.0F / (data.HPrice - data.LPrice));
                    }

                    lock (this.gRD["EOMMidPoint"])
                    {
                        this.gRD["EOMMidPoint"].Add(new ResultData(index, data.Date.ToString(), EOM));
                    }
                    lock (this.dicresultData["EOMMidPoint"])
                    {
                        this.dicresultData["EOMMidPoint"][index] = new ResultData(index, data.Date.ToString(), EOM);
                    }


                    lastEOM = EOM;

                    //Calculate 
                    data.Result = EOM;
                    // The raw value is written into the bar's Result before the bar goes to the
                    // moving average, which gets one AddData call per bar from the second bar on.
                    this.MvgAvg.AddData(data);

                    // The averaged series gains an entry only once the moving average has output,
                    // so it can begin later than the raw series; its entries still carry the
                    // current bar number, so list position and bar number can differ.
                    if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                    {
                        lock (this.gRD[key])
                        {
                            this.gRD[key].Add(new ResultData(index, data.Date.ToString(), this.MvgAvg.LastValue(this.MvgAvg.StudyKey)));
                        }
                        lock (this.dicresultData[key])
                        {
                            this.dicresultData[key][index] = new ResultData(index, data.Date.ToString(), this.MvgAvg.LastValue(this.MvgAvg.StudyKey));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, and InternalCalculate still advances index,
                // so the slot for this bar stays partly or fully empty.
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::InternalAddData::Problem::" + ex.ToString());
            }
        }

        /// <summary>
        /// Rewrites in place the results of the last processed bar, numbered index - 1, from the
        /// replacement bar. It repeats the formulas of InternalAddData but finds the existing
        /// entries by bar number instead of appending new ones.
        /// </summary>
        private void InternalUpdateData(GraphDataItem data)
        {
            float atrbrackt = 0.0F;
            float move = 0.0F;
            float EOM = 0.0F;
            try
            {
                // Taken only when no midpoint has been recorded yet.
                if (this.gRD["EOMHigh"].Count == 0)
                {
                    atrbrackt = (data.HPrice + data.LPrice) / 2;

                    ResultData highItem;
                    lock (this.gRD["EOMHigh"])
                    {
                        // List entries are found by bar number with FirstOrDefault, a linear scan;
                        // the map entry is then fetched directly by the same number.
                        highItem = this.gRD["EOMHigh"].FirstOrDefault(IsLastOneInEMOHigh);
                    }
                    if (highItem != null)
                    {
                        highItem.Time = data.Date.ToString();
                        highItem.Result = atrbrackt;
                    }
                    highItem = this.dicresultData["EOMHigh"][index - 1];
                    if (highItem != null)
                    {
                        highItem.Time = data.Date.ToString();
                        highItem.Result = atrbrackt;
                    }
                }
                else
                {
                    // The previous midpoint is the EOMHigh entry two back, because index - 1 is
                    // the bar being replaced; for example, after bars 1 to 3 (index 4), this reads
                    // bar 2's midpoint.
                    move = Convert.ToSingle(this.gRD["EOMHigh"].FirstOrDefault(IsLastTwoInEMOLow).Result);

                    ResultData lowItem;
                    lock (this.gRD["EOMLow"])
                    {
                        lowItem = this.gRD["EOMLow"].FirstOrDefault(IsLastOneInEMOLow);
                    }
                    if (lowItem != null)
                    {
                        lowItem.Time = data.Date.ToString();
                        lowItem.Result = move;
                    }
                    // The map holds ResultData objects separate from the list's, so each series is
                    // updated once in each container.
                    lowItem = this.dicresultData["EOMLow"][index - 1];
                    if (lowItem != null)
                    {
                        lowItem.Time = data.Date.ToString();
                        lowItem.Result = move;
                    }

                    atrbrackt = (data.HPrice + data.LPrice) / 2;

                    ResultData highItem;
                    lock (this.gRD["EOMHigh"])
                    {
                        highItem = this.gRD["EOMHigh"].FirstOrDefault(IsCurrentInEMOHigh);
                    }
                    if (highItem != null)
                    {
                        highItem.Time = data.Date.ToString();
                        highItem.Result = atrbrackt;
                    }
                    highItem = this.dicresultData["EOMHigh"][index - 1];
                    if (highItem != null)
                    {
                        highItem.Time = data.Date.ToString();
                        highItem.Result = atrbrackt;
                    }

                    //calculate Ease of Move
                    if (data.Quantity == 0 || (data.HPrice - data.LPrice) == 0)
                    {
                        // Uses the same zero guard as InternalAddData, but lastEOM is not
                        // reassigned here, so repeated updates of a zero-volume or zero-range bar
                        // fall back to the value from the most recent add.
                        EOM = lastEOM;
                    }
                    else
                    {
                        EOM = (atrbrackt - move) / (data.Quantity / 100.0F / (data.HPrice - data.LPrice));
                    }

                    ResultData midPointItem;
                    lock (this.gRD["EOMMidPoint"])
                    {
                        midPointItem = this.gRD["EOMMidPoint"].FirstOrDefault(IsLastOneInEMOMidPoint);
                    }
                    if (midPointItem != null)
                    {
                        midPointItem.Time = data.Date.ToString();
                        midPointItem.Result = EOM;
                    }
                    midPointItem = this.dicresultData["EOMMidPoint"][index - 1];
                    if (midPointItem != null)
                    {
                        midPointItem.Time = data.Date.ToString();
                        midPointItem.Result = EOM;
                    }

                    //Calculate 
                    data.Result = EOM;
                    // Passes the recomputed raw value through UpdateData instead of AddData, so
                    // the call pairs with the AddData made when this bar was first processed.
                    this.MvgAvg.UpdateData(data);

                    if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                    {
                        ResultData eomItem;
                        lock (this.gRD[key])
                        {
                            // The main-series entry for this bar is located by bar number; the
                            // null check covers a bar whose list has no averaged entry.
                            eomItem = this.gRD[key].FirstOrDefault(IsLastOneEOM);
                        }
                        if (eomItem != null)
                        {
                            eomItem.Time = data.Date.ToString();
                            eomItem.Result = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                        }
                        eomItem = this.dicresultData[key][index - 1];
                        if (eomItem != null)
                        {
                            eomItem.Time = data.Date.ToString();
                            eomItem.Result = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::InternalUpdateData::Problem::" + ex.ToString());
            }
        }

        public void Calculate(bool lastData)
        {
            try
            {
                // On an empty bar list, Last() throws; the exception is logged and the snapshot is
                // skipped.
                if (lastData)
                {
                    // Incremental path: only the newest bar is processed, and InternalCalculate
                    // advances index past it.
                    GraphDataItem data = this.gST.Last();
                    InternalCalculate(data);
                }
                else
                {
                    this.Calculate();
                }

                // The incremental path does not set HasResultData. The snapshot comes from the
                // ResultData getter, so gLRD reflects the results after the newest bar.
                lock (this.gRD)
                {
                    gLRD = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::Calculate::Problem::" + ex.ToString());
            }
        }

        public void Plot()
        {
        }

        public void ClearResultData()
        {
            try
            {
                // Existing lists are emptied before the new containers are made, so no list
                // reachable from the old dictionary keeps stale results.
                if (this.gRD != null)
                {
                    foreach (List<ResultData> item in gRD.Values)
                    {
                        item.Clear();
                    }
                }

                // Rebuilds both containers with the same four series names as the constructor;
                // this also restores them after deserialization, when they were null.
                this.gRD = new Dictionary<string, List<ResultData>>();
                this.gRD["EOMMidPoint"] = new List<ResultData>();
                this.gRD["EOMHigh"] = new List<ResultData>();
                this.gRD["EOMLow"] = new List<ResultData>();
                this.gRD[key] = new List<ResultData>();

                this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                this.dicresultData[key] = new Dictionary<int, ResultData>();
                this.dicresultData["EOMMidPoint"] = new Dictionary<int, ResultData>();
                this.dicresultData["EOMHigh"] = new Dictionary<int, ResultData>();
                this.dicresultData["EOMLow"] = new Dictionary<int, ResultData>();
                this.dicresultData[key] = new Dictionary<int, ResultData>();

                // Resets the numbering and the fallback so the next bar is treated as bar 1 with
                // no previous value; the inner moving average is not reset here, which Calculate
                // does separately.
                index = 1;
                this.lastEOM = 0.0F;

                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogComponentProblem(this, "ADD::ClearResultData::Problem::" + ex.ToString());
            }
        }

        /// <summary>
        /// gets min max value for given range
        /// </summary>
        /// <param name="startIndex">starting index</param>
        /// <param name="endIndex">ending index</param>
        /// <param name="minVal">OUT PARAM :: min value</param>
        /// <param name="maxVal">OUT PARAM :: max value</param>
        [System.ComponentModel.Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both outputs when there are no results or when no raw values
            // fall in the range.
            minVal = -9999.0f;
            maxVal = -9999.0f;

            List<float> dic = new List<float>();
            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData)
            {
                lock (this.gRD)
                {
                    tempResultData = StudyHelper.CloneResults(gRD);
                }


                foreach (KeyValuePair<string, List<ResultData>> item in tempResultData)
                {
                    try
                    {
                        // Only the raw EOMMidPoint series is scanned; EOMHigh, EOMLow and the
                        // averaged series do not affect the range.
                        if (item.Key == "EOMMidPoint")
                        {
                            if (item.Value.Count > 0)
                            {
                                lock (item.Value)
                                {
                                    // The range is inclusive and extends one bar past endIndex:
                                    // startIndex 5 and endIndex 10 take bars 5 through 11.
                                    List<ResultData> temp1 = item.Value.ToList<ResultData>().Where(af => (af.Index >= startIndex) && (af.Index <= endIndex + 1)).ToList<ResultData>();

                                    if (temp1 != null)
                                    {
                                        if (temp1.Count() > 0)
                                        {
                                            dic.Add(temp1.Min(af => Convert.ToSingle(af.Result)));
                                            dic.Add(temp1.Max(af => Convert.ToSingle(af.Result)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogComponentProblem(this, "ADD::GetMinMaxValue::Problem::" + ex.ToString());
                    }
                }
                // dic holds at most the minimum and the maximum of that one series, so these
                // simply return them.
                if (dic.Count > 0)
                {
                    minVal = dic.Min();
                    maxVal = dic.Max();
                }
            }
        }
        /// <summary>
        /// Advances index even when InternalAddData fails, so each call consumes exactly one bar
        /// number.
        /// </summary>
        private void InternalCalculate(GraphDataItem dataItem)
        {
            InternalAddData(dataItem);
            index += 1;
        }
        private bool IsLastOneInEMOHigh(ResultData resultData)
        {
            // index - 1 is the number of the last processed bar, the one the update path rewrites;
            // the other predicates with this test serve the same purpose for the other series.
            return resultData.Index == index - 1;
        }
        private bool IsLastTwoInEMOLow(ResultData point)
        {
            // Two back from index is the bar before the one being updated; its EOMHigh entry
            // supplies the previous midpoint.
            return point.Index == index - 2;
        }
        private bool IsLastOneInEMOLow(ResultData resultData)
        {
            return resultData.Index == index - 1;
        }
        private bool IsCurrentInEMOHigh(ResultData resultData)
        {
            return resultData.Index == index - 1;
        }
        private bool IsLastOneInEMOMidPoint(ResultData point)
        {
            return point.Index == index - 1;
        }
        private bool IsLastOneEOM(ResultData resultData)
        {
            return resultData.Index == index - 1;
        }
        #endregion
    }
}
