/*
 * Computes the Vortex indicator (+VI and -VI) plus a constant horizontal reference line from a
 * list of price bars. Each result is stored twice, in a per-line list and in a per-line dictionary
 * keyed by 1-based bar position. Bars enter through AddData(GraphDataItem), or through a bulk load
 * followed by Calculate, which replays every bar through CalculateSingleData; UpdateData replaces
 * the newest bar and recomputes its values in place through CalculateLastData. These paths share
 * the bar counter index and rolling windows of plus movement, minus movement and true range, so
 * bars must be fed in order and the state must be reset by ClearResultData before a replay.
 * LastValue, NthPrevious and GetMinMaxValue read copies of the result dictionaries.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Indicators
{
    #region Vortex

    /// <summary>
    /// This indicator signifies the beginning of trends.
    /// </summary>
    [Serializable]
    public class Vortex : IStudy
    {
        /// <summary>
        /// Field initializers have already run here, so the three line keys hold their strings;
        /// each key gets an empty list and an empty index dictionary, which later code indexes
        /// without checking.
        /// </summary>
        public Vortex()
        {
            Study = Constants.StudyType.Vortex;
            // The +VI line is the study key, so MinValue and MaxValue look only at that line.
            StudyKey = PVILine;
            this.chartData = new List<GraphDataItem>();
            Parameter = new Parameters();            
            resultLines = new Dictionary<string, List<ResultData>>();
            resultLines.Add(PVILine, new List<ResultData>());
            resultLines.Add(NVILine, new List<ResultData>());
            resultLines.Add(HrzLine, new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData.Add(PVILine, new Dictionary<int, ResultData>());
            dicResultData.Add(NVILine, new Dictionary<int, ResultData>());
            dicResultData.Add(HrzLine, new Dictionary<int, ResultData>());
        }

        /// <summary>
        /// 1-based position of the bar being processed. CalculateSingleData expects chartData[index
        /// - 1] to be the current bar and chartData[index - 2] the previous one; after a full pass
        /// it equals the bar count plus one.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Default window length; ValidateParamter or the Period setter replace it.
        /// </summary>
        private int period = 13;
        private int hrzVal = 1;
        /// <summary>
        /// Rolling windows of plus movement, minus movement and true range, with one entry per bar
        /// after the first, trimmed to at most Period entries.
        /// </summary>
        private List<decimal> lstPVM = new List<decimal>();
        private List<decimal> lstNVM = new List<decimal>();
        /// <summary>
        /// Window sums, with one entry appended per output bar; these lists are never trimmed,
        /// which is why CalculateSingleData finds the newest sum by position rather than by Last.
        /// </summary>
        private List<decimal> lstPVMSum = new List<decimal>();
        private List<decimal> lstNVMSum = new List<decimal>();
        /// <summary>
        /// Scratch list for the three true-range candidates of one bar, cleared after each use.
        /// </summary>
        private List<decimal> lstTRTemp = new List<decimal>();
        private List<decimal> lstTR = new List<decimal>();
        private List<decimal> lstTRSum = new List<decimal>();
        private decimal vortPVal;
        private decimal vortNVal;
        /// <summary>
        /// Keys of the three output lines; callers pass these to LastValue and NthPrevious.
        /// </summary>
        private string PVILine = "+VI";
        private string NVILine = "-VI";
        private string HrzLine = "HrzLine";
        private string input;

        /// <summary>
        /// Excluded from serialization, like the three result fields below, so bars and results are
        /// not written with the study.
        /// </summary>
        [System.NonSerialized]
        private List<GraphDataItem> chartData = new List<GraphDataItem>();

        /// <summary>
        /// Gets or sets Period
        /// </summary>
        [System.ComponentModel.Description("Period")]
        [System.ComponentModel.DisplayName("Period")]
        [System.ComponentModel.Category("Parameters")]
        public int Period
        {
            get { return period; }
            set
            {
                // Keeps the field used in calculations and the "Periods" entry that
                // ValidateParamter reads back in step.
                this.period = value;
                this.Parameter.SetValue("Periods", value);
            }
        }

        /// <summary>
        /// Gets or sets HrzVal.
        /// </summary>
        [System.ComponentModel.Description("Horizontal Line")]
        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.DisplayName("Horizontal Line")]
        public int HrzVal
        {
            get { return hrzVal; }
            set
            {
                // Only horizontal points produced after this change carry the new value; stored
                // points keep the old one.
                this.hrzVal = value;
                this.Parameter.SetValue("HrzLine", value);
            }
        }

        /// <summary>
        /// Gets StudyKey.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string StudyKey { get; private set; }

        /// <summary>
        /// Gets DisplayName.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string DisplayName
        {
            get
            {
                return "Vortex";
            }
        }

        /// <summary>
        /// Gets StudyName.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(" Vortex ");
                // With the default period this yields " Vortex (13)", with a space on each side of
                // the name.
                builder.Append("(").Append(period).Append(")");
                return builder.ToString();
            }
        }

        /// <summary>
        /// Gets or sets Parameter.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Parameters Parameter { get; set; }

        /// <summary>
        /// Gets or sets Study.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Gets DisplayType.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        /// <summary>
        /// Gets or sets Input.
        /// </summary>
        [System.ComponentModel.Category("Parameters")]
        public string Input
        {
            get { return this.input; }
            set { this.input = value; }
        }

        /// <summary>
        /// Gets or sets ProcessKey.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Gets or sets ErrorLog.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Gets whether any internal result data
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Gets MinValue.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min throws on an empty sequence, so this fails until the +VI line has at
            // least one point.
            get { return this.ResultData[this.StudyKey].Min(v => v.Result); }
        }

        /// <summary>
        /// Gets MaxVale.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float MaxValue
        {
            // Like MinValue, this throws while the +VI line is empty.
            get { return this.ResultData[this.StudyKey].Max(v => v.Result); }
        }

        /// <summary>
        /// Gets chart data
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return chartData; }
        }

        /// <summary>
        /// Gets ResultData.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> returnValue = new Dictionary<string, List<ResultData>>();

                // The new dictionary holds the same List instances, so callers see later appends
                // and clears; a null resultLines yields an empty dictionary.
                if (this.resultLines != null)
                    returnValue = new Dictionary<string, List<ResultData>>(resultLines);

                return returnValue;
            }
        }

        /// <summary>
        /// Returns the Last Results
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> returnValue = new Dictionary<string, List<ResultData>>();

                // Empty until a Calculate or UpdateData pass has stored a snapshot; the snapshot
                // shares its lists with resultLines.
                if (this.lastResultLines != null) returnValue = new Dictionary<string, List<ResultData>>(this.lastResultLines);

                return returnValue;
            }
        }

        /// <summary>
        /// Gets or sets ResultData.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            // Each dictionary maps bar position to a ResultData object that is separate from the
            // one in the matching list, so an update must touch both.
            get { return resultLinesByIndex; }
            set { resultLinesByIndex = value; }
        }

        [System.NonSerialized]
        private Dictionary<string, List<ResultData>> resultLines;

        [System.NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultLines;

        [System.NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> resultLinesByIndex;

        public bool ValidateParamter()
        {
            try
            {
                // Only the period is reloaded. A missing or non-int "Periods" value makes the cast
                // throw, which is logged and reported as false.
                this.period = (int)this.Parameter.GetValue("Periods");
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParamter_Vortex" + ex.ToString());

                return false;
            }
        }

        /// <summary>
        /// Adds chart data.
        /// </summary>
        /// <param name="data"></param>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.chartData)
                {
                    this.chartData.Add(data);
                    // Must run after the Add and before ++index, because the previous bar is found
                    // at chartData[index - 2], which is the prior bar only while index equals the
                    // new bar's 1-based position.
                    this.CalculateSingleData(data);
                    ++index;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData_Vortex " + ex.ToString());
            }
        }

        /// <summary>
        /// Adding list of datas to the List. Used to minimize the PF time.
        /// </summary>
        /// <param name="data"></param>
        public void AddData(List<GraphDataItem> data)
        {
            try
            {
                lock (this.chartData)
                {
                    // Replaces all bars without computing anything and without resetting index or
                    // the windows; Calculate has to be called afterwards to rebuild the results.
                    this.chartData.Clear();
                    this.chartData.AddRange(data);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData_Vortex " + ex.ToString());
            }
        }

        /// <summary>
        /// Updates the last chart data.
        /// </summary>
        /// <param name="data"></param>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.chartData)
                {
                    // Overwrites the newest bar; on an empty list this indexer throws, and the
                    // catch below logs it.
                    this.chartData[this.chartData.Count - 1] = data;

                    if (this.chartData.Count > 0)
                    {
                        // Recomputes the newest values in place instead of appending, so index
                        // stays unchanged.
                        this.CalculateLastData(data);
                        this.HasResultData = true;
                    }
                }

                // Stores a snapshot for LastResultData that shares its lists with resultLines.
                lock (this.resultLines) { this.lastResultLines = this.ResultData; }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "UpdateData_Vortex " + ex.ToString());
            }
        }

        /// <summary>
        /// This function calculates the studies with the fetched OHLC data.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (this.chartData)
                {
                    // Clears results and windows and resets index so the replay starts from the
                    // first bar.
                    this.ClearResultData();
                    this.index = 1;

                    // Replays the bars in order; the first bar only advances index, because
                    // movement needs a previous bar.
                    this.chartData.ForEach(data =>
                    {
                        this.CalculateSingleData(data);
                        ++index;
                    });

                    this.HasResultData = true;
                }

                lock (this.resultLines) { this.lastResultLines = this.ResultData; }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyCalculate_Vortex " + ex.ToString());
            }
        }

        /// <summary>
        /// This function calculates the last data.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                // false means a full recalculation. true processes only the newest bar and assumes
                // it was placed in chartData without AddData(GraphDataItem), which would already
                // have computed it.
                if (lastData == false)
                {
                    this.Calculate();
                }
                else
                {
                    lock (this.chartData)
                    {
                        // Last throws on an empty list, and the outer catch logs it.
                        var lastOhlcData = this.chartData.Last();
                        this.CalculateSingleData(lastOhlcData);
                        ++this.index;                        
                    }
                }

                lock (this.resultLines) { this.lastResultLines = this.ResultData; }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyCalculate_Vortex " + ex.ToString());
            }
        }

        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                // Nothing is produced until at least two bars exist and the current bar is not the
                // first.
                if (chartData.Count > 1)
                {
                    if (index > 1)
                    {
                        // Plus movement is |current high − previous low| and minus movement is
                        // |current low − previous high|, with the previous bar taken from
                        // chartData.
                        lstPVM.Add(Math.Abs((decimal)data.HPrice - (decimal)this.chartData[index - 2].LPrice));
                        lstNVM.Add(Math.Abs((decimal)data.LPrice - (decimal)this.chartData[index - 2].HPrice));
                        // True range is the largest of high − low, |high − previous close| and
                        // |low − previous close|; e.g. H 12, L 10 and previous C 9 give max(2, 3,
                        // 1) = 3.
                        lstTRTemp.Add((decimal)data.HPrice - (decimal)data.LPrice);
                        lstTRTemp.Add(Math.Abs((decimal)data.HPrice - (decimal)this.chartData[index - 2].CPrice));
                        lstTRTemp.Add(Math.Abs((decimal)data.LPrice - (decimal)this.chartData[index - 2].CPrice));
                        lstTR.Add(lstTRTemp.Max());
                        lstTRTemp.Clear();
                        // Output starts once Period movements exist. With Period 13 the first
                        // movement comes at index 2, so the first point is at index 14.
                        if (lstPVM.Count >= this.Period)
                        {
                            // The oldest entry is dropped from all three windows together, so they
                            // stay aligned and each holds exactly Period values.
                            if (lstPVM.Count > this.Period)
                            {
                                lstPVM.RemoveAt(0);
                                lstNVM.RemoveAt(0);
                                lstTR.RemoveAt(0);
                            }
                            lstPVMSum.Add(lstPVM.Sum());
                            lstNVMSum.Add(lstNVM.Sum());
                            lstTRSum.Add(lstTR.Sum());
                            // The sum lists gain one entry per output bar from index Period + 1,
                            // so index - 1 - Period picks the entry just appended: with Period 13,
                            // index 14 reads element 0 and index 15 reads element 1. A zero
                            // true-range sum makes the decimal division throw; the catch logs it
                            // and that bar gets no point.
                            vortPVal = lstPVMSum.ElementAt(index - 1 - this.Period) / lstTRSum.ElementAt(index - 1 - this.Period);
                            vortNVal = lstNVMSum.ElementAt(index - 1 - this.Period) / lstTRSum.ElementAt(index - 1 - this.Period);

                            // Each line receives two separate ResultData objects, one appended to
                            // the list and one stored in the dictionary under index; the time
                            // label is the bar date, a space, and the bar time.
                            lock (this.resultLines[PVILine])
                            {
                                resultLines[PVILine].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)Convert.ToDouble(vortPVal), false, 0f));
                            }
                            lock (this.dicResultData[PVILine])
                            {
                                dicResultData[PVILine][index] = new ResultData(index, data.Date.ToString() + " " + data.Time, (float)Convert.ToDouble(vortPVal), false, 0f);
                            }
                            lock (this.resultLines[NVILine])
                            {
                                resultLines[NVILine].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)Convert.ToDouble(vortNVal), false, 0f));
                            }
                            lock (this.dicResultData[NVILine])
                            {
                                dicResultData[NVILine][index] = new ResultData(index, data.Date.ToString() + " " + data.Time, (float)Convert.ToDouble(vortNVal), false, 0f);
                            }
                            lock (this.resultLines[HrzLine])
                            {
                                // The horizontal line repeats HrzVal at every output bar, so it
                                // covers the same positions as the Vortex lines.
                                resultLines[HrzLine].Add(new ResultData(index, data.Date.ToString() + " " + data.Time, (float)this.HrzVal, false, 0f));
                            }
                            lock (this.dicResultData[HrzLine])
                            {
                                dicResultData[HrzLine][index] = new ResultData(index, data.Date.ToString() + " " + data.Time, (float)this.HrzVal, false, 0f);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "CalculateSingleData_Vortex " + ex.ToString());
            }
        }

        /// <summary>
        /// Called by UpdateData after the newest bar was replaced; index is then one past that bar,
        /// so the bar's points are stored under index - 1.
        /// </summary>
        private void CalculateLastData(GraphDataItem data)
        {
            try
            {
                if (chartData.Count > 1)
                {
                    // Overwrites the newest movement entries, using chartData[Count - 2] as the
                    // previous bar; while the windows are empty, the -1 position throws and the
                    // exception is logged.
                    lstPVM[lstPVM.Count - 1] = Math.Abs((decimal)data.HPrice - (decimal)this.chartData[this.chartData.Count - 2].LPrice);
                    lstNVM[lstNVM.Count - 1] = Math.Abs((decimal)data.LPrice - (decimal)this.chartData[this.chartData.Count - 2].HPrice);
                    // Sums, true range and ratios are refreshed only when the window is full,
                    // which is the case whenever output points exist, because CalculateSingleData
                    // trims the windows to Period.
                    if (lstPVM.Count == this.Period)
                    {
                        lstPVMSum[lstPVMSum.Count - 1] = lstPVM.Sum();
                        lstNVMSum[lstNVMSum.Count - 1] = lstNVM.Sum();
                        lstTRTemp.Clear();
                        lstTRTemp.Add((decimal)data.HPrice - (decimal)data.LPrice);
                        lstTRTemp.Add(Math.Abs((decimal)data.HPrice - (decimal)this.chartData[this.chartData.Count - 2].CPrice));
                        lstTRTemp.Add(Math.Abs((decimal)data.LPrice - (decimal)this.chartData[this.chartData.Count - 2].CPrice));
                        lstTR[lstTR.Count - 1] = lstTRTemp.Max();
                        lstTRSum[lstTRSum.Count - 1] = lstTR.Sum();
                        
                        // The newest sums are read with Last here, because the entries just
                        // overwritten are the last ones.
                        vortPVal = lstPVMSum.Last() / lstTRSum.Last();
                        vortNVal = lstNVMSum.Last() / lstTRSum.Last();

                        ResultData result, results;
                        lock (this.resultLines[PVILine])
                        {
                            // Linear search for the newest bar's stored point; the result is null
                            // when that bar produced no point.
                            result = this.resultLines[PVILine].FirstOrDefault(x => x.Index == index - 1);
                        }
                        if (result != null)
                        {
                            result.Time = data.Date.ToString() + " " + data.Time;
                            // The point is changed through its reference, so the list entry
                            // updates without being replaced.
                            result.Result = (float)Convert.ToDouble(vortPVal);
                        }
                        if (this.dicResultData[PVILine].ContainsKey(index - 1)) {
                            // The dictionary holds a separate object, so it is updated as well;
                            // this lookup takes no lock.
                            result = this.dicResultData[PVILine][index - 1];
                            result.Time = data.Date.ToString() + " " + data.Time;
                            result.Result = (float)Convert.ToDouble(vortPVal);
                        }

                        lock (this.resultLines[NVILine])
                        {
                            results = this.resultLines[NVILine].FirstOrDefault(x => x.Index == index - 1);
                        }
                        if (results != null)
                        {
                            results.Time = data.Date.ToString() + " " + data.Time;
                            results.Result = (float)Convert.ToDouble(vortNVal);
                        }
                        if (this.dicResultData[NVILine].ContainsKey(index - 1)) {
                            results = this.dicResultData[NVILine][index - 1];
                            results.Time = data.Date.ToString() + " " + data.Time;
                            results.Result = (float)Convert.ToDouble(vortNVal);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "CalculateLastData_Vortex " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the value of the indicator at the specified time period.
        /// </summary>
        /// <param name="dateTime">date format = "mm/dd/yyyy hh:mm:ss"</param>
        /// <returns>value</returns>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Gets the last value available at the List result
        /// </summary>
        /// <param name="key">key of the value being asked</param>
        /// <returns>value</returns>
        public float LastValue(string key)
        {
            try
            {
                // Each ResultData access builds a new dictionary copy. An unknown key throws and
                // ends in the catch returning 0, the same value an empty line gives.
                if (this.ResultData[key].Count > 0)
                    return this.ResultData[key][this.ResultData[key].Count - 1].Result;
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString() ?? "");
                return 0;
            }
        }

        /// <summary>
        /// Gets the Nth previous value of the result.
        /// </summary>
        /// <param name="key">key of the result</param>
        /// <param name="value">Nth previous</param>
        /// <returns>value</returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // A value of 0 returns the newest point; with 5 points and value 2 this returns
                // element 2, the third newest. With fewer than value + 1 points the result is 0.
                if (this.ResultData[key].Count > value)
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious_Vortex " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// This function is used to do the mapping process of the study.
        /// Need not be implemented for all the indicators.
        /// </summary>
        public void Plot()
        {
        }

        /// <summary>
        /// Returns whether the key has been processed altogther
        /// </summary>
        /// <param name="key">key of the result</param>
        /// <returns></returns>
        public bool IsProcessKey(string key)
        {
            // This is a substring match, so a key contained in a longer ProcessKey also counts; a
            // null ProcessKey throws here, and nothing catches it.
            return this.ProcessKey.Contains(key);
        }

        /// <summary>
        /// Clear result data
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.resultLines != null)
                {
                    foreach (var data in this.resultLines.Values)
                    {
                        // The lists are cleared in place, so copies obtained from ResultData and
                        // lastResultLines, which share these lists, also become empty.
                        data.Clear();
                    }
                }

                foreach (var dicResult in this.dicResultData.Values)
                {
                    dicResult.Clear();
                }

                this.HasResultData = false;
                // Resetting index together with every window and sum list keeps the index - 1 -
                // Period lookup aligned with the sum lists on the next pass.
                this.index = 1;
                this.lstPVM.Clear();
                this.lstNVM.Clear();
                this.lstPVMSum.Clear();
                this.lstNVMSum.Clear();
                this.lstTRTemp.Clear();
                this.lstTR.Clear();
                this.lstTRSum.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData_Vortex " + ex.ToString());
            }
        }
        
        /// <summary>
        /// Get minimum and maximum value from start to end
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="minVal"></param>
        /// <param name="maxVal"></param>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 in both outputs means no results exist yet or no point fell within the range.
            minVal = -9999;
            maxVal = -9999;
            var minMaxTemp = new List<float>();
            Dictionary<string, List<ResultData>> dicResultData = new Dictionary<string, List<ResultData>>();

            if (!this.HasResultData)
                return;

            // The local dicResultData hides the property of the same name; it gets a copy of
            // resultLines taken under the lock.
            lock (this.resultLines) { dicResultData = new Dictionary<string, List<ResultData>>(this.resultLines); }
            // The horizontal line is included, so the range covers HrzVal whenever that line has a
            // point in range.
            foreach (var keyResult in dicResultData)
            {
                try
                {
                    if (keyResult.Value.Count > 0)
                    {
                        lock (keyResult.Value)
                        {
                            // The range is inclusive and reaches endIndex + 1; e.g. 10 to 20 takes
                            // points with Index 10 through 21. ToList copies the list while it is
                            // locked.
                            var results = keyResult.Value.ToList().Where(x => x.Index >= startIndex && x.Index <= endIndex + 1).ToList();

                            if (results != null)
                            {
                                if (results.Count() > 0)
                                {
                                    minMaxTemp.Add(results.Min(x => x.Result));
                                    minMaxTemp.Add(results.Max(x => x.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one line is logged, and the remaining lines are still
                    // processed.
                    GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString() ?? "");
                }
            }

            // Example: +VI from 0.9 to 1.1, -VI from 0.8 to 1.05 and HrzVal 1 give a min of 0.8
            // and a max of 1.1.
            if (minMaxTemp.Count > 0)
            {
                minVal = minMaxTemp.Min();
                maxVal = minMaxTemp.Max();
            }
        }
    }
    #endregion
}
