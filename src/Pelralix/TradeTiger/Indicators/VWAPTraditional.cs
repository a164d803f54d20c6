/*
 * Computes a volume-weighted average of a chosen bar field (Close by default), and the average
 * restarts whenever a bar's Date differs from the previous bar's. Bars arrive in one of two ways:
 * AddData appends a bar and computes one point, or the list overload of AddData is followed by
 * Calculate, which rebuilds every point. UpdateData then revises the newest point as the live bar
 * changes. Running totals kept in fields carry state between calls, so points must be computed in
 * bar order. Each point is stored twice, in a list and in a dictionary keyed by its index, and
 * Calculate and UpdateData finish by cloning the points into lastresultData.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.Indicators {

    [Serializable]
    public partial class VWAPTraditional : IStudy {

        /// <summary>
        /// Points per series key, of which only vWAPLine is created. Like the other NonSerialized
        /// fields it is rebuilt in OnDeserialized, because formatter deserialization does not run
        /// the constructor.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;
        /// <summary>
        /// Clone of resultData taken at the end of Calculate and UpdateData. It stays null until
        /// one of those runs, and until then LastResultData returns an empty dictionary.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastresultData;
        /// <summary>
        /// Holds the same points as resultData keyed by Index, so an update can reach the live
        /// bar's point directly.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResultDataCol;
        [NonSerialized]
        private List<GraphDataItem> data = new List<GraphDataItem>();

        /// <summary>
        /// Index given to the next point. It starts at 1 and rises once per processed bar even when
        /// zero volume skips the point, so indices can have gaps.
        /// </summary>
        int index = 1;

        /// <summary>
        /// Value-times-quantity of the latest bar, which CalculateLastData swaps out of cumTpVolVal
        /// when the live bar changes.
        /// </summary>
        private decimal tpVolVal;
        /// <summary>
        /// Value-times-quantity of the live bar's newest version, set in CalculateLastData.
        /// </summary>
        private decimal updatingTpVolVal;
        /// <summary>
        /// Sums since the last Date change or clear; each point is cumTpVolVal / cumVolVal.
        /// </summary>
        private decimal cumTpVolVal;
        /// <summary>
        /// Quantity of the latest bar, kept so an update can take its old volume back out of
        /// cumVolVal.
        /// </summary>
        private decimal volVal;
        private decimal cumVolVal;
        private decimal vwapVal;

        private string input;
        private string vWAPLine = String.Intern("vWAPLine");
        private bool isFromTrendingOI = false;

        public VWAPTraditional() {
            this.Study = StudyType.Volume;

            this.StudyKey = vWAPLine;
            input = String.Intern("Close");
            this.data = new List<GraphDataItem>();
            this.Parameter = new Parameters();

            this.resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(vWAPLine, new List<ResultData>());
            this.dicResultDataCol = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultDataCol.Add(vWAPLine, new Dictionary<int, ResultData>());
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context) {
            // Restores the collections the constructor builds. The running totals and index keep
            // their serialized values while bars and points start empty, and ClearResultData or
            // Calculate resets them.
            this.data = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(vWAPLine, new List<ResultData>());
            this.dicResultDataCol = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultDataCol.Add(vWAPLine, new Dictionary<int, ResultData>());
        }

        #region Study Specifics

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public string DisplayName {
            get { return String.Intern("Open Interest"); }
        }

        [Browsable(false)]
        public string StudyName {
            get { return String.Intern("Open Interest"); }
        }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [Browsable(false)]
        public StudyType Study { get; set; }

        [Browsable(false)]
        public DisplayType DisplayType {
            get { return DisplayType.OnChart; }
        }

        [Category("Parameters")]
        public string Input {
            get { return input; }
            set { input = value; }
        }

        #endregion

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public float MinValue {
            // Enumerable.Min and Max throw on an empty sequence, so these need at least one point,
            // while GetMinMaxValue falls back to a sentinel instead.
            get { return resultData[vWAPLine].Min(p => p.Result); }
        }

        [Browsable(false)]
        public float MaxValue {
            get { return resultData[vWAPLine].Max(p => p.Result); }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data {
            get { return data; }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData {
            // Returns a copy made by StudyHelper.CloneResults. When the field is null, it returns an
            // empty dictionary instead.
            get {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (resultData != null) {
                    result = StudyHelper.CloneResults(resultData);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData {
            get {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (lastresultData != null) {
                    result = StudyHelper.CloneResults(lastresultData);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData {
            get { return dicResultDataCol; }
            set { dicResultDataCol = value; }
        }

        public Boolean IsFromTrendingOI {
            get { return this.isFromTrendingOI; }
            set { this.isFromTrendingOI = value; }
        }

        #region Function

        public Boolean ValidateParamter() {
            try {
                return true;
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("Exception : " + exp.Message));
                return false;
            }
        }

        /// <summary>
        /// The previous bar is passed so that a change of Date resets the sums, and the first bar
        /// is passed as its own predecessor so nothing resets. index rises after the point is
        /// stored, so index - 1 then names this bar's point, which UpdateData relies on.
        /// </summary>
        public void AddData(GraphDataItem data) {
            try {
                lock (this.data) {
                    this.data.Add(data);
                    if (this.data.Count > 1) {
                        CalculateSingleData(this.data[this.data.Count - 1], this.data[this.data.Count - 2]);
                    }
                    else {
                        CalculateSingleData(this.data[this.data.Count - 1], this.data[this.data.Count - 1]);
                    }
                    index++;
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("AddData() : " + exp.Message));
            }
        }

        /// <summary>
        /// Replaces the bars without computing anything, so Calculate() must follow to produce
        /// points.
        /// </summary>
        public void AddData(List<GraphDataItem> data) {
            try {
                lock (this.data) {
                    this.data.Clear();
                    this.data.AddRange(data);
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("AddData() : " + exp.Message));
            }
        }

        public void UpdateData(GraphDataItem data) {
            try {
                lock (this.data) {
                    // Replaces the live bar before its contribution is recalculated. An empty list
                    // is left as it is.
                    if (this.data.Count > 0) {
                        this.data[this.data.Count - 1] = data;
                        CalculateLastData(data);
                        HasResultData = true;
                    }
                }
                lock (resultData) {
                    // Takes the snapshot that LastResultData returns.
                    lastresultData = this.ResultData;
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("UpdateData() : " + exp.Message));
            }
        }

        /// <summary>
        /// Clears points and sums, then walks the bars in order so that each day starts its own
        /// sum.
        /// </summary>
        public void Calculate() {
            try {
                lock (this.data) {
                    ClearResultData();
                    index = 1;
                    // The loop variable shadows the field, and this.index is the one given to
                    // points, so bar i gets index i + 1.
                    for (int index = 0; index < this.data.Count; index++) {
                        if (index == 0) {
                            CalculateSingleData(this.data[index], this.data[index]);
                        }
                        else {
                            CalculateSingleData(this.data[index], this.data[index - 1]);
                        }
                        this.index++;
                    }
                    HasResultData = true;
                }
                lock (resultData) {
                    lastresultData = this.ResultData;
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("Calculate() : " + exp.Message));
            }
        }

        /// <summary>
        /// With lastData true the newest bar goes through the one-argument CalculateSingleData,
        /// which never resets on a Date change; otherwise everything is rebuilt. Last() on an empty
        /// list throws, which is caught and logged below.
        /// </summary>
        public void Calculate(bool lastData) {

            try {
                if (lastData) {
                    lock (this.data) {
                        GraphDataItem data = this.data.Last<GraphDataItem>();
                        CalculateSingleData(data);
                        index++;
                    }
                }
                else {
                    Calculate();
                }
                lock (resultData) {
                    lastresultData = this.ResultData;
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("Calculate() : " + exp.Message));
            }
        }

        /// <summary>
        /// Adds the bar's value times quantity and its quantity to the sums and stores their ratio
        /// as a point. Example: after a bar at 100 with quantity 10, a bar at 102 with quantity 30
        /// gives (1000 + 3060) / 40 = 101.5.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data) {

            try {
                tpVolVal = (Convert.ToDecimal(data.GetValueByName(this.input)) * Convert.ToDecimal(data.Quantity));
                cumTpVolVal = cumTpVolVal + tpVolVal;
                volVal = Convert.ToDecimal(data.Quantity);
                cumVolVal = cumVolVal + Convert.ToDecimal(data.Quantity);
                // While the cumulative volume is zero no point is stored, yet callers still
                // advance index.
                if (cumVolVal.Equals(0)) {
                    return;
                }
                vwapVal = cumTpVolVal / cumVolVal;

                lock (resultData[vWAPLine]) {
                    // The time key joins Date and Time with no separator, and the decimal average
                    // is narrowed to float.
                    this.resultData[vWAPLine].Add(new ResultData(index, (data.Date.ToString() + "" + data.Time), (float)(vwapVal), false, 0));
                }
                lock (dicResultDataCol[vWAPLine]) {
                    this.dicResultDataCol[vWAPLine].Add(index, new ResultData(index, (data.Date.ToString() + "" + data.Time), (float)(vwapVal), false, 0));
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("CalculateSingleData() : " + exp.Message));
            }
        }

        /// <summary>
        /// Works like the one-argument overload, except that it first zeroes the sums when Date
        /// differs from oldData's, which restarts the average each day.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data, GraphDataItem oldData) {

            try {
                if (data.Date != oldData.Date) {
                    tpVolVal = updatingTpVolVal = cumTpVolVal = cumVolVal = vwapVal = 0;
                }
                tpVolVal = (Convert.ToDecimal(data.GetValueByName(this.input)) * Convert.ToDecimal(data.Quantity));
                cumTpVolVal = cumTpVolVal + tpVolVal;
                volVal = Convert.ToDecimal(data.Quantity);
                cumVolVal = cumVolVal + Convert.ToDecimal(data.Quantity);
                if (cumVolVal.Equals(0)) {
                    return;
                }
                vwapVal = cumTpVolVal / cumVolVal;

                lock (resultData[vWAPLine]) {
                    resultData[vWAPLine].Add(new ResultData(index, (data.Date.ToString() + "" + data.Time), (float)(vwapVal), false, 0));
                }
                lock (dicResultDataCol[vWAPLine]) {
                    // Dictionary.Add needs index to be a new key; Calculate and ClearResultData
                    // reset the index and empty the dictionary together.
                    dicResultDataCol[vWAPLine].Add(index, new ResultData(index, (data.Date.ToString() + "" + data.Time), (float)(vwapVal), false, 0));
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("CalculateSingleData() : " + exp.Message));
            }
        }

        /// <summary>
        /// Swaps the live bar's old contribution for its new one instead of summing the day again.
        /// Example: the live bar was 102 x 30 with sums 4060 and 40; as 103 x 40 the volume becomes
        /// 40 + (40 - 30) = 50, the value sum 4060 + (4120 - 3060) = 5120, and the point 102.4.
        /// </summary>
        private void CalculateLastData(GraphDataItem data) {

            try {
                updatingTpVolVal = (Convert.ToDecimal(data.GetValueByName(this.input)) * Convert.ToDecimal(data.Quantity));
                cumVolVal = cumVolVal + (Convert.ToDecimal(data.Quantity) - volVal);
                volVal = Convert.ToDecimal(data.Quantity);
                // On zero volume this returns before the value sum is adjusted, so tpVolVal keeps
                // the older contribution.
                if (cumVolVal.Equals(0)) {
                    return;
                }
                // Both branches apply the same net change, cumTpVolVal += updatingTpVolVal -
                // tpVolVal, and then keep the new contribution for the next update.
                if (tpVolVal > updatingTpVolVal) {
                    cumTpVolVal = cumTpVolVal - (tpVolVal - updatingTpVolVal);
                    tpVolVal = updatingTpVolVal;
                }
                else {
                    cumTpVolVal = cumTpVolVal + (updatingTpVolVal - tpVolVal);
                    tpVolVal = updatingTpVolVal;
                }
                vwapVal = cumTpVolVal / cumVolVal;

                lock (resultData[vWAPLine]) {
                    // index - 1 is the point the last AddData or Calculate stored, and if that bar
                    // got no point nothing is changed.
                    ResultData analysisData = this.resultData[vWAPLine].FirstOrDefault(p => p.Index == index - 1);
                    if (analysisData != null) {
                        analysisData.Time = (data.Date.ToString() + "" + data.Time);
                        analysisData.Result = (float)(vwapVal);
                    }
                }
                // The dictionary holds a separate ResultData object, so it has to be updated on
                // its own.
                if (dicResultDataCol[vWAPLine].ContainsKey(index - 1)) {
                    ResultData dicanalysisData = dicResultDataCol[vWAPLine][index - 1];
                    dicanalysisData.Time = (data.Date.ToString() + "" + data.Time);
                    dicanalysisData.Result = (float)(vwapVal);
                }
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("CalculateLastData() : " + exp.Message));
            }
        }

        public float GetValueAt(string dateTime) {
            return 0;
        }

        /// <summary>
        /// Returns the newest point of the series, or 0 when the series is empty or the key is
        /// missing, since the lookup exception is caught.
        /// </summary>
        public float LastValue(string key) {

            try {
                if (this.resultData[key].Count > 0) {
                    return this.resultData[key][this.resultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, exp.Message ?? "");
                return 0;
            }
        }

        /// <summary>
        /// value counts back from the newest point, so 0 gives the last and 1 the one before; 0 is
        /// returned when fewer than value + 1 points exist.
        /// </summary>
        public float NthPrevious(string key, int value) {

            try {
                if (this.resultData[key].Count > value) {
                    return this.resultData[key].ElementAt<ResultData>(this.resultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("NthPrevious() : " + exp.Message));
                return 0;
            }
        }

        public void Plot() {

        }

        public Boolean IsProcessKey(string key) {
            return this.StudyKey.Equals(key);
        }

        /// <summary>
        /// Lists and dictionaries are emptied in place, so the same objects keep serving as lock
        /// targets.
        /// </summary>
        public void ClearResultData() {

            try {
                if (this.resultData != null) {
                    foreach (List<ResultData> result in this.resultData.Values) {
                        result.Clear();
                    }
                }
                foreach (Dictionary<int, ResultData> resultDataCol in this.dicResultDataCol.Values) {
                    resultDataCol.Clear();
                }
                tpVolVal = updatingTpVolVal = cumTpVolVal = cumVolVal = vwapVal = 0;
                HasResultData = false;
                index = 1;
            }
            catch (Exception exp) {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Intern("ClearResultData() : " + exp.Message + ""));
            }
        }

        /// <summary>
        /// Both outputs stay at the -9999 sentinel when there are no results or none fall in range.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal) {
            minVal = -9999.0f;
            maxVal = -9999.0f;
            List<float> minMaxVal = new List<float>();
            Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
            if (!HasResultData) {
                return;
            }
            // Filters a clone taken under the resultData lock. Each series contributes its own min
            // and max, and the extremes of those are returned.
            lock (resultData) {
                result = StudyHelper.CloneResults(resultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> pair in result)
                try {
                    if (pair.Value.Count > 0) {
                        lock (pair.Value) {
                            // The upper bound is endIndex + 1, so startIndex 5 and endIndex 9 take
                            // points with Index 5 through 10.
                            List<ResultData> filteredData = (((pair.Value).ToList<ResultData>().ToList<ResultData>()).Where(p => (p.Index >= startIndex) && (p.Index <= (endIndex + 1)))).ToList<ResultData>();
                            if (filteredData != null) {
                                if (filteredData.Count() > 0) {
                                    minMaxVal.Add(filteredData.Min(p => p.Result));
                                    minMaxVal.Add(filteredData.Max(p => p.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception exp) {
                    GeneralEvents.Reference.RaiseOnLogger(this, exp.Message ?? "");
                }
            if (minMaxVal.Count() > 0) {
                minVal = minMaxVal.Min();
                maxVal = minMaxVal.Max();
            }
        }

        #endregion

    }
}
