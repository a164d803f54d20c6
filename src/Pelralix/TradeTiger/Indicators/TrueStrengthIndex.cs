/*
 * Computes a double-smoothed momentum ratio over a price series. Each bar's change from the
 * previous bar, and the absolute size of that change, pass through two chained MovingAverage
 * instances. 100 times the ratio of the two smoothed values, rounded to two places, is stored
 * under StudyKey. ValidateParamter must run first: it reads the periods and types from Parameter
 * and builds the four averages, the first stage using AvgPCPeriod and AvgPCType and the second
 * PCPeriod and PCType. Calculate() walks Data in consecutive pairs and AddData(GraphDataItem)
 * extends it one bar at a time, both through CalculateSingleData, with the shared counter index
 * becoming each result's Index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class TrueStrengthIndex : IStudy
    {
        #region Private Fields

        /// <summary>
        /// The Input setter also mirrors this into Parameter under "Input"; the calculation itself
        /// always reads Result from each bar.
        /// </summary>
        string input;


        /// <summary>
        /// Second-stage period and type, applied by tempMvgAvgST and tempAbsMvgAvgST to the
        /// first-stage outputs.
        /// </summary>
        int pcperiod;
        AverageType pctype;
        /// <summary>
        /// First-stage period and type, applied by tempMvgAvgLT and tempAbsMvgAvgLT to the raw
        /// signed and absolute changes.
        /// </summary>
        int avgpcperiod;
        AverageType avgpctype;

        /// <summary>
        /// These fields are skipped by formatter-based serialization, and since that does not run
        /// the constructor they are null after deserialization until reassigned.
        /// </summary>
        [NonSerialized]
        List<GraphDataItem> data;
        [NonSerialized]
        Dictionary<string, List<ResultData>> resultData;
        /// <summary>
        /// Snapshot taken from ResultData at the end of each Calculate call, and returned through
        /// LastResultData after a further CloneResults call.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> lastResultData;

        /// <summary>
        /// Built by ValidateParamter and null until then; unlike the result fields they are
        /// serialized with the instance, carrying their accumulated state.
        /// </summary>
        IStudy tempMvgAvgLT;
        IStudy tempMvgAvgST;
        IStudy tempAbsMvgAvgLT;
        IStudy tempAbsMvgAvgST;



        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> previousResults;


        /// <summary>
        /// Position in data of the bar being processed. Example: after Calculate() over 5 bars
        /// index is 5, so AddData appends the sixth bar at position 5, pairs it with position 4 and
        /// sets index to 6.
        /// </summary>
        int index = 1;
        #endregion

        /// <summary>
        /// Parameter starts empty, so the four keys ValidateParamter reads must be supplied before
        /// it is called. Result lists exist for StudyKey and for the empty key; only StudyKey is
        /// filled, but ClearResultData and GetMinMaxValue visit both.
        /// </summary>
        public TrueStrengthIndex()
        {
            this.Study = StudyType.TrueStrengthIndex;
            this.StudyKey = "TrueStrengthIndex";
            this.DisplayName = "";
            this.Parameter = new Parameters();
            this.data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(StudyKey, new List<ResultData>());
            resultData.Add("", new List<ResultData>());
        }

        #region Public Properties

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [Browsable(false)]
        public List<GraphDataItem> Data { get { return data; } }

        /// <summary>
        /// Replaces the whole series under a lock on the list but computes nothing and leaves index
        /// untouched, so Calculate() is needed afterwards.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - AddData : " + ex.ToString());
            }
        }

        [Browsable(false)]
        public string Input { get { return input; } set { input = value; Parameter.SetValue("Input", value); } }

        /// <summary>
        /// Each read calls StudyHelper.CloneResults on the internal dictionary, so members that
        /// read ResultData several times repeat that call; a null internal dictionary yields an
        /// empty one.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData { get { Dictionary<string, List<ResultData>> sd = new Dictionary<string, List<ResultData>>(); if (this.resultData != null) { sd = StudyHelper.CloneResults(resultData); } return sd; } }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData { get { Dictionary<string, List<ResultData>> sd = new Dictionary<string, List<ResultData>>(); if (this.lastResultData != null) { sd = StudyHelper.CloneResults(lastResultData); } return sd; } }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Built from the first character of each average type's enum name plus both periods.
        /// </summary>
        [Browsable(false)]
        public string StudyName { get { return "TrueStrengthIndex" + "(" + PCType.ToString().Substring(0, 1) + "," + PCPeriod + "," + AvgPCType.ToString().Substring(0, 1) + "," + AvgPCPeriod + ")"; } }

        [Browsable(false)]
        public string DisplayName { get; private set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Each of these four setters also writes the value into Parameter under the same name, and
        /// ValidateParamter assigns through them again after reading.
        /// </summary>
        [Description("Price change period"), Category("Parameters")]
        public int PCPeriod { get { return pcperiod; } set { pcperiod = value; Parameter.SetValue("PCPeriod", value); } }

        [Description("Price change type"), Category("Parameters")]
        public AverageType PCType { get { return pctype; } set { pctype = value; Parameter.SetValue("PCType", value); } }

        [Category("Parameters"), Description("Moving average of price change period")]
        public int AvgPCPeriod { get { return avgpcperiod; } set { avgpcperiod = value; Parameter.SetValue("AvgPCPeriod", value); } }

        [Description("Moving average of price change type"), Category("Parameters")]
        public AverageType AvgPCType { get { return avgpctype; } set { avgpctype = value; Parameter.SetValue("AvgPCType", value); } }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get { return previousResults; } set { previousResults = value; } }
        #endregion

        public bool IsProcessKey(string key)
        {
            return ProcessKey == key;
        }

        /// <summary>
        /// A key missing from ResultData throws KeyNotFoundException, which is logged and yields 0;
        /// a negative value passes the Count check, fails in ElementAt and also gives 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // value 0 returns the last result, and value n returns the result n bars back.
                // When value is not below Count, 0 is returned.
                if (this.ResultData[key].Count > value) { return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result; }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - NthPrevious : " + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public DisplayType DisplayType { get { return DisplayType.OnChart; } }

        /// <summary>
        /// A missing key or a value of the wrong type makes a lookup or cast throw, so the method
        /// logs and returns false; it returns true whenever no exception is raised. Calling it
        /// again replaces all four averages, discarding their state.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.PCPeriod = (int)this.Parameter.GetValue("PCPeriod");
                this.PCType = (AverageType)this.Parameter.GetValue("PCType");
                this.AvgPCPeriod = (int)this.Parameter.GetValue("AvgPCPeriod");
                this.AvgPCType = (AverageType)this.Parameter.GetValue("AvgPCType");
                // First stage: both the signed and the absolute averages take AvgPCPeriod and
                // AvgPCType.
                this.tempMvgAvgLT = new MovingAverage();
                bool secondMAInput = this.tempMvgAvgLT.Parameter.Add("Input", new Param(typeof(string), ""));
                bool secondMAPeriod = this.tempMvgAvgLT.Parameter.Add("AvgPeriod", new Param(typeof(int), this.AvgPCPeriod));
                bool secondMAType = this.tempMvgAvgLT.Parameter.Add("AvgType", new Param(typeof(AverageType), this.AvgPCType));
                bool secondMAValidity = this.tempMvgAvgLT.ValidateParamter();


                this.tempAbsMvgAvgLT = new MovingAverage();

                bool firstMAInput = this.tempAbsMvgAvgLT.Parameter.Add("Input", new Param(typeof(string), ""));
                bool firstMAPeriod = this.tempAbsMvgAvgLT.Parameter.Add("AvgPeriod", new Param(typeof(int), this.AvgPCPeriod));
                bool firstMAType = this.tempAbsMvgAvgLT.Parameter.Add("AvgType", new Param(typeof(AverageType), this.AvgPCType));
                bool firstMAValidity = this.tempAbsMvgAvgLT.ValidateParamter();


                // Second stage: both averages take PCPeriod and PCType and are fed the latest
                // first-stage values.
                this.tempMvgAvgST = new MovingAverage();


                bool tempMvgAvgSTInput = this.tempMvgAvgST.Parameter.Add("Input", new Param(typeof(string), ""));
                bool tempMvgAvgSTPeriod = this.tempMvgAvgST.Parameter.Add("AvgPeriod", new Param(typeof(int), this.PCPeriod));
                bool tempMvgAvgSTType = this.tempMvgAvgST.Parameter.Add("AvgType", new Param(typeof(AverageType), this.PCType));
                bool tempMvgAvgSTValidity = this.tempMvgAvgST.ValidateParamter();
                 

                this.tempAbsMvgAvgST = new MovingAverage();

                bool tempAbsMvgAvgSTInput = this.tempAbsMvgAvgST.Parameter.Add("Input", new Param(typeof(string), ""));
                bool tempAbsMvgAvgSTPeriod = this.tempAbsMvgAvgST.Parameter.Add("AvgPeriod", new Param(typeof(int), this.PCPeriod));
                bool tempAbsMvgAvgSTType = this.tempAbsMvgAvgST.Parameter.Add("AvgType", new Param(typeof(AverageType), this.PCType));
                bool tempAbsMvgAvgSTValidity = this.tempAbsMvgAvgST.ValidateParamter();

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - ValidateParamter : " + ex.ToString());
                return false;
            }

        }

        [Browsable(false)]
        public StudyType Study { get; set; }


        public float LastValue(string key)
        {
            try
            {
                // Same fallbacks as NthPrevious: an empty list gives 0, and a missing key is
                // logged and gives 0.
                if (this.ResultData[key].Count > 0) { return this.ResultData[key][this.ResultData[key].Count - 1].Result; }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - LastValue : " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Enumerable.Min and Max throw on an empty sequence and these properties do not catch it,
        /// so they need at least one stored result.
        /// </summary>
        [Browsable(false)]
        public float MinValue { get { return this.ResultData[StudyKey].Min(res => res.Result); } }

        [Browsable(false)]
        public float MaxValue { get { return this.ResultData[StudyKey].Max(res => res.Result); } }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// With lastData true the final bar is reprocessed against the one before it, using the
        /// current index; with only one bar ElementAt(Count - 2) throws and the error is logged.
        /// With false, results are cleared without recalculating. Both paths refresh
        /// lastResultData.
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
                            GraphDataItem lastItem = this.data.Last();
                            CalculateSingleData(lastItem, this.data.ElementAt(this.data.Count - 2));
                        }
                    }
                }
                else { this.ClearResultData(); }
                lock (this.resultData) { this.lastResultData = this.ResultData; }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - Calculate : Last : " + ex.ToString());
            }
        }

        /// <summary>
        /// Results are appended to whatever resultData already holds and the averages keep their
        /// earlier state; bar 0 only serves as the first previous bar and gets no result of its
        /// own.
        /// </summary>
        public void Calculate()
        {
            try
            {
                index = 1;
                foreach (GraphDataItem data in this.data.Skip(1))
                {
                    // index equals the position of data at this point, so ElementAt(index - 1) is
                    // its predecessor and the stored result records that position.
                    CalculateSingleData(data, this.data.ElementAt(index - 1)); index++;
                }
                HasResultData = true;
                lock (this.resultData) { this.lastResultData = this.ResultData; }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - Calculate : " + ex.ToString());
            }
        }

        /// <summary>
        /// Pairing relies on index matching the new bar's position. On a fresh instance index is 1,
        /// so the first bar added to an empty list is paired with itself, giving a change of 0.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(data);
                    CalculateSingleData(data, this.data.ElementAt(index - 1));
                    index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - AddData : " + ex.ToString());
            }
        }

        public void Plot()
        {
            return;
        }

        /// <summary>
        /// The signed first-stage average must report a result before both first-stage values move
        /// on, and the signed second-stage average must report one before a value is stored.
        /// Example: a smoothed change of 1.5 over a smoothed absolute change of 2.0 stores 75.00. A
        /// zero denominator makes the float division give infinity or NaN, stored as is. Null
        /// averages raise an exception that is logged.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data, GraphDataItem prevData)
        {
            try
            {
                float diff = data.Result - prevData.Result;
                float absDiff = Math.Abs(diff);

                GraphDataItem grapAddDiff = new GraphDataItem() { Result = diff };
                this.tempMvgAvgLT.AddData(grapAddDiff);
                GraphDataItem grpAbsDiff = new GraphDataItem() { Result = absDiff };
                this.tempAbsMvgAvgLT.AddData(grpAbsDiff);
                if (this.tempMvgAvgLT.ResultData[this.tempMvgAvgLT.StudyKey].Count > 0)
                {
                    GraphDataItem grpDiff = new GraphDataItem() { Result = this.tempMvgAvgLT.LastValue(this.tempMvgAvgLT.StudyKey) };
                    this.tempMvgAvgST.AddData(grpDiff);
                    GraphDataItem grpAbsDiff1 = new GraphDataItem() { Result = this.tempAbsMvgAvgLT.LastValue(this.tempMvgAvgLT.StudyKey) };
                    this.tempAbsMvgAvgST.AddData(grpAbsDiff1);
                    if (this.tempMvgAvgST.ResultData[this.tempMvgAvgST.StudyKey].Count > 0)
                    {
                        // The label joins the bar's Date and Time with a hyphen, and the add is
                        // made under a lock on that list.
                        lock (this.resultData[StudyKey]) { this.resultData[StudyKey].Add(new ResultData(index, data.Date + "-" + data.Time, (float)Math.Round(100 * (this.tempMvgAvgST.LastValue(this.tempMvgAvgST.StudyKey) / this.tempAbsMvgAvgST.LastValue(this.tempAbsMvgAvgST.StudyKey)), 2), false, 0f)); }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - CalculateSingleData : " + ex.ToString());
            }
        }

        /// <summary>
        /// Lists are emptied but both keys stay; the moving averages and index are left as they
        /// are, so their state carries into the next calculation.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.resultData != null)
                {
                    foreach (List<ResultData> results in this.resultData.Values)
                    {
                        results.Clear();
                    }
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - ClearResultData : " + ex.ToString());
            }
        }

        /// <summary>
        /// Both outputs stay -9999 when HasResultData is false or no result falls in range.
        /// Otherwise each key contributes the min and max of results whose Index lies from
        /// startIndex to endIndex + 1 inclusive, so a range of 10 to 20 covers Index 10 through 21.
        /// An error in one key is logged and that key skipped.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999; maxVal = -9999;
            List<float> diffVal = new List<float>();
            Dictionary<string, List<ResultData>> baseValues = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData) { return; }
            lock (resultData) { baseValues = this.ResultData; }
            foreach (KeyValuePair<string, List<ResultData>> pair in baseValues)
            {
                try
                {
                    if (pair.Value.Count > 0)
                    {
                        lock (pair.Value)
                        {
                            List<ResultData> fe = pair.Value.ToList().Where(result => (result.Index >= startIndex && result.Index <= endIndex + 1)).ToList();
                            if (fe != null)
                            {
                                if (fe.Count() > 0) { diffVal.Add(fe.Min(res => res.Result)); diffVal.Add(fe.Max(res => res.Result)); }
                            }
                        }
                    }
                }
                catch (Exception ex) { GeneralEvents.Reference.OnWriteToErrorLog(this, "TrueStrengthIndex - GetMinMaxValue : " + ex.ToString()); }
            }
            // The final values are the smallest and largest of the per-key extremes gathered
            // above.
            if (diffVal.Count > 0) { minVal = diffVal.Min(); maxVal = diffVal.Max(); }
        }

        public void UpdateData(GraphDataItem data)
        {
            return;
        }
    }
}
