/*
 * Computes a directional-movement study from a series of price bars, producing three result series
 * kept both as ordered lists and as maps keyed by bar index. Bars arrive through AddData, either
 * as a whole list that triggers a full rebuild through Calculate or one at a time, and UpdateData
 * redoes only the newest bar. For every bar after the first, the private Calculate derives true
 * range and plus/minus directional movement against the previous bar. Once period values exist it
 * seeds or smooths the running sums, turns them into two directional values and a DX value, and
 * feeds DX into an inner moving-average study. ValidateParamter must run first to load settings
 * and create that inner study, and ClearResultData creates the working buffers and resets all
 * running state.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Results, their snapshot, the index maps and the bar list are NonSerialized, so a
    /// deserialized instance has them null until they are rebuilt; settings and running sums are
    /// serialized.
    /// </summary>
    [Serializable]
    public class ADX : IStudy
    {
        private string key;
        private string displayname;
        /// <summary>
        /// Inner study that averages the DX values; it stays null until ValidateParamter creates
        /// it, and Calculate dereferences it once period true-range values have built up.
        /// </summary>
        private IStudy MvgAvg = null;
        private Constants.AverageType avgtype;
        private Parameters param;
        /// <summary>
        /// Three series under key, PDI and MDI, each a list in bar order; the private Calculate
        /// shows which value goes into each.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> resultData;
        /// <summary>
        /// Snapshot refreshed after each full calculation, each Calculate(bool) call and each
        /// update; LastResultData returns it.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> lastResultData;
        /// <summary>
        /// The same results as resultData but as separate ResultData objects keyed by bar index, so
        /// Recalculate can find the newest entry by number.
        /// </summary>
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> dicResults;
        /// <summary>
        /// Smoothing length and the number of true-range values needed before any result appears;
        /// it is also passed on as the inner average's period.
        /// </summary>
        private uint period;
        private string input;
        /// <summary>
        /// Input value of the previous bar; 0 means no previous bar yet, so the next bar only seeds
        /// state. A previous bar whose input value is 0 or below also leaves the next bar
        /// unprocessed.
        /// </summary>
        private float lastPrice;
        private GraphDataItem lastData;
        /// <summary>
        /// Per-bar true range and plus/minus movement since the last clear, one entry per processed
        /// bar after the first. Entries are only appended or overwritten in place, and only the
        /// totals at the seeding bar and the last entries are read.
        /// </summary>
        private List<float> tempTR;
        private List<float> tempPlusDM;
        private List<float> tempMinusDM;
        private float overBought;
        private float overSold;
        private bool ischecked;
        /// <summary>
        /// Smoothed running sums; each *Last field holds the sum as it stood before the newest bar,
        /// so Recalculate can redo that bar from the prior state.
        /// </summary>
        private float tempTRSum;
        private float tempTRSumLast;
        private float tempPDMSum;
        private float tempPDMSumLast;
        private float tempMDMSum;
        private float tempMDMSumLast;
        /// <summary>
        /// Latest directional values, each computed as 100 × movement sum / true-range sum.
        /// </summary>
        private float tempPDI;
        private float tempMDI;
        [NonSerialized]
        private List<GraphDataItem> data;
        /// <summary>
        /// Number given to the next bar's results; callers of the private Calculate increment it
        /// after each bar, so index - 1 is always the newest processed bar. ClearResultData resets
        /// it to 1.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Creates the empty result lists and index maps for the three keys. The working buffers
        /// are not created here; ClearResultData creates them, and the full Calculate calls it
        /// first.
        /// </summary>
        public ADX()
        {
            Study = Constants.StudyType.AverageDirectionalIndex;
            key = Global.Constants.StudyKey.ADX.ToString();
            displayname = Global.Constants.StudyKey.ADX.ToString();
            param = new Parameters();
            data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(key, new List<ResultData>());
            resultData.Add(Global.Constants.StudyKey.PDI.ToString(), new List<ResultData>());
            resultData.Add(Global.Constants.StudyKey.MDI.ToString(), new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData.Add(key, new Dictionary<int, ResultData>());
            dicResultData.Add(Global.Constants.StudyKey.PDI.ToString(), new Dictionary<int, ResultData>());
            dicResultData.Add(Global.Constants.StudyKey.MDI.ToString(), new Dictionary<int, ResultData>());
        }

        /// <summary>
        /// Exposes the index maps; the setter replaces all three at once.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get { return dicResults; } set { dicResults = value; } }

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
        public List<GraphDataItem> Data { get { return data; } }
        /// <summary>
        /// Replaces the whole bar list and rebuilds every result from scratch. The Data lock is
        /// held for the entire run, so other Data users never see a half-built list. Failures are
        /// logged, not thrown.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock(Data)
                {
                   Data.Clear();
                   Data.AddRange(dataItem);
                   Calculate();
                }
               
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData - " + ex);
            }
        }

        /// <summary>
        /// Built through StudyHelper.CloneResults over the live series; when resultData is null, as
        /// after deserialization, an empty dictionary comes back.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                {
                    dic = StudyHelper.CloneResults(resultData);
                }
                return dic;
            }
        }

        /// <summary>
        /// Same as ResultData but over the snapshot from the last calculation or update, not the
        /// live series.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                {
                    dic = StudyHelper.CloneResults(lastResultData);
                }
                return dic;
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }
        #endregion

        #region Study Settings
        [Category("Parameters")]
        [Description("Average type")]
        public Constants.AverageType AvgType
        {
            get { return avgtype; }
            set
            {
                avgtype = value;
                param.SetValue(Global.Constants.StudyParameter.AvgType.ToString(), value);
            }
        }

        /// <summary>
        /// Out-of-range values are dropped by reverting to the current period: setting 1500 while
        /// the period is 14 leaves 14. An accepted value is also written into param, where
        /// ValidateParamter reads it back.
        /// </summary>
        [Description("Value should be Min 2 to Max 1000")]
        [DisplayName("Avg Period")]
        [Category("Parameters")]
        public uint AvgPeriod
        {
            get { return period; }
            set
            {
                if (value < 2 || value > 1000)
                    value = period;
                period = value;
                param.SetValue(Global.Constants.StudyParameter.Period.ToString(), value);
            }
        }

        [Category("Parameters"), TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                param.SetValue(Global.Constants.StudyParameter.Input.ToString(), value);
            }
        }

        /// <summary>
        /// A value outside 0..100 keeps the old one; 120 leaves it unchanged.
        /// </summary>
        [DisplayName("Over Bought")]
        [Description("Value should be Min 0 to Max 100")]
        [Category("Parameters")]
        public float OverBought
        {
            get { return overBought; }
            set
            {
                if (value < 0 || value > 100)
                    value = overBought;
                overBought = value;
                param.SetValue(Global.Constants.StudyParameter.OverBought.ToString(), value);
            }
        }

        /// <summary>
        /// Same 0..100 rule as OverBought.
        /// </summary>
        [Category("Parameters")]
        [DisplayName("Over Sold")]
        [Description("Value should be Min 0 to Max 100 ")]
        public float OverSold
        {
            get { return overSold; }
            set
            {
                if (value < 0 || value > 100)
                    value = overSold;
                overSold = value;
                param.SetValue(Global.Constants.StudyParameter.OverSold.ToString(), value);
            }

        }

        /// <summary>
        /// Written into param; ValidateParamter treats a missing entry as true.
        /// </summary>
        [DisplayName("IsChecked")]
        [Category("Parameters")]
        public bool IsChecked
        {
            get { return ischecked; }
            set
            {
                ischecked = value;
                param.SetValue(Global.Constants.StudyParameter.IsChecked.ToString(), value);
            }

        }
        #endregion

        [Browsable(false)]
        public string ProcessKey { get; set; }
        /// <summary>
        /// True only for the three series keys; the check goes through the ResultData property and
        /// so runs on the cloned dictionary.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return ResultData.ContainsKey(key);
        }

        /// <summary>
        /// Counts back from the newest entry: value 0 gives the last result, 1 the one before. With
        /// 5 entries and value 1, the element at position 3 is returned. Fewer than value + 1
        /// entries gives 0, and an unknown key throws KeyNotFoundException, which is logged and
        /// also gives 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (this.resultData[key].Count > value)
                {
                    return this.resultData[key].ElementAt(this.resultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious - " + ex);
                return 0;
            }

        }

        #region IIndicator Members

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        /// <summary>
        /// Label made of the first character of the average type's enum name, the period and the
        /// input name, each followed by a space, so the text ends in a space.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    sb.Append("Average Directional Movement Index ");
                    sb.Append(this.AvgType.ToString().Substring(0, 1));
                    sb.Append(" ");
                    sb.Append(this.AvgPeriod);
                    sb.Append(" ");
                    sb.Append(input);
                    sb.Append(" ");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "StudyNae - " + ex);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Newest result of the series, or 0 when it is empty; an unknown key is logged and also
        /// gives 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.resultData[key].Count > 0)
                {
                    return this.resultData[key].ElementAt(this.resultData[key].Count - 1).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "LastData - " + ex);
                return 0;
            }
        }



        /// <summary>
        /// Reads only the series under key, with no lock and no catch. LINQ Min and Max throw
        /// InvalidOperationException on an empty sequence, so callers need at least one result
        /// first.
        /// </summary>
        [Browsable(false)]
        public float MinValue { get { return this.resultData[key].Min(a => a.Result); } }
        [Browsable(false)]
        public float MaxValue { get { return this.resultData[key].Max(a => a.Result); } }
        #endregion
        /// <summary>
        /// Only the full Calculate (when there are bars) and UpdateData set this to true;
        /// ClearResultData and their failures set it false. GetMinMaxValue returns nothing while it
        /// is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        #region ProjectData Methods
        /// <summary>
        /// Appends one bar and processes it against the running state; only the append is under the
        /// Data lock. Unlike the list overload, it neither refreshes the snapshot nor sets
        /// HasResultData. The buffers and inner average must already exist from ValidateParamter
        /// and a prior full Calculate or ClearResultData.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock(Data)
                {
                  Data.Add(graphDataItem);
                }
                
                Calculate(graphDataItem);
                // Advances the numbering so index - 1 now names this bar.
                int itemp = index++;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData - " + ex);
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Loads every setting from param back into the fields and builds a new inner moving
        /// average with the same input, period and average type. AvgType goes through its setter,
        /// which writes it back to param; the other values set fields directly and bypass the range
        /// checks. A missing or unconvertible value throws, which is logged and rethrown. Otherwise
        /// the result is true whatever the inner study's own validation returns.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = (string)param.GetValue(Global.Constants.StudyParameter.Input.ToString());
                period = Convert.ToUInt32(param.GetValue(Global.Constants.StudyParameter.Period.ToString()).ToString());
                AvgType = (Constants.AverageType)param.GetValue(Global.Constants.StudyParameter.AvgType.ToString());
                overBought = Convert.ToSingle(param.GetValue(Global.Constants.StudyParameter.OverBought.ToString()).ToString());
                overSold = Convert.ToSingle(param.GetValue(Global.Constants.StudyParameter.OverSold.ToString()).ToString());
                // A missing IsChecked entry defaults to true; a present one must parse as a
                // Boolean.
                if (param.GetValue(Global.Constants.StudyParameter.IsChecked.ToString()) == null)
                {
                    ischecked = true;
                }
                else
                {
                    ischecked = Boolean.Parse((param.GetValue(Global.Constants.StudyParameter.IsChecked.ToString())).ToString());
                }
                // Replacing the inner study throws away any values fed to the old one.
                MvgAvg = new MovingAverage();
                Boolean isSucess = MvgAvg.Parameter.Add("Input", new Param(typeof(string), input));
                isSucess = MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), period));
                isSucess = MvgAvg.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), this.AvgType));
                var isVal = MvgAvg.ValidateParamter();
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParamter - " + ex);
                throw;
            }
        }

        /// <summary>
        /// Full rebuild: clears all results and running state, then processes each bar in order and
        /// numbers them from 1. HasResultData turns true only if there was at least one bar. The
        /// snapshot is taken afterwards under the resultData lock.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (Data)
                {
                    // Must come first: besides emptying the series, it resets lastPrice to 0, so
                    // the first bar only seeds state, and it creates fresh buffers.
                    ClearResultData();
                    if (Data.Count > 0)
                    {
                        Data.ForEach(item =>
                        {
                            Calculate(item);
                            int itemp = index++;
                        });
                        HasResultData = true;
                    }

                }
                lock (this.resultData)
                {
                    lastResultData = StudyHelper.CloneResults(this.resultData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate - " + ex);
                HasResultData = false;
            }
        }

        public void Plot()
        {

        }
        #endregion ProjectData Methods

        /// <summary>
        /// Processes one new bar. The first bar after a clear only records its input value and
        /// itself as the previous bar. Later bars append true range and directional movement; once
        /// period true ranges exist, the sums are seeded or smoothed, directional values and DX are
        /// computed, and results are appended under the current index.
        /// </summary>
        private void Calculate(GraphDataItem gridata)
        {
            // Input names the bar field used as the previous price in the next bar's true range.
            float dataStream = gridata.GetValueByName(input);
            try
            {
                if (lastPrice > 0)
                {

                    // True range compares this bar's high and low with the previous bar's input
                    // value; directional movement compares them with the previous bar's high and
                    // low.
                    float trueRange = GetTrueRange(gridata.HPrice, gridata.LPrice, lastPrice);
                    tempTR.Add(trueRange);
                    float plusDM = GetPlusDirectionalIndex(gridata.HPrice, gridata.LPrice, lastData);
                    tempPlusDM.Add(plusDM);
                    float minusDM = GetMinusDirectionalIndex(gridata.HPrice, gridata.LPrice, lastData);
                    tempMinusDM.Add(minusDM);
                    // No results until period true ranges exist; with period 14, the 15th bar
                    // after a clear is the first to produce results, because the first bar adds no
                    // entries.
                    if (tempTR.Count >= period)
                    {
                        // While the inner average holds no input, as at the first bar that reaches
                        // period, the sums are plain totals of the buffers; after that, the sums
                        // are smoothed.
                        if (MvgAvg.Data.Count == 0)
                        {

                            // The previous sums are saved before being replaced, so Recalculate
                            // can rebuild the newest bar from them.
                            tempTRSumLast = tempTRSum;
                            tempPDMSumLast = tempPDMSum;
                            tempMDMSumLast = tempMDMSum;
                            tempTRSum = tempTR.Sum();
                            tempPDMSum = tempPlusDM.Sum();
                            tempMDMSum = tempMinusDM.Sum();
                        }
                        else
                        {
                            tempTRSumLast = tempTRSum;
                            tempPDMSumLast = tempPDMSum;
                            tempMDMSumLast = tempMDMSum;
                            // Smoothing in decimal: sum - sum / period + newest value. With period
                            // 14, a sum of 28 and a new true range of 3 gives 28 - 2 + 3 = 29.
                            tempTRSum = Convert.ToSingle(Convert.ToDecimal(tempTRSum) - (Convert.ToDecimal(tempTRSum) / period) + Convert.ToDecimal(tempTR[tempTR.Count - 1]));
                            tempPDMSum = Convert.ToSingle(Convert.ToDecimal(tempPDMSum) - decimal.Divide(Convert.ToDecimal(tempPDMSum), period) + Convert.ToDecimal(tempPlusDM[tempPlusDM.Count - 1]));
                            tempMDMSum = Convert.ToSingle(Convert.ToDecimal(tempMDMSum) - decimal.Divide(Convert.ToDecimal(tempMDMSum), period) + Convert.ToDecimal(tempMinusDM[tempMinusDM.Count - 1]));
                        }
                        // Directional values are percentages of the true-range sum, and 0 when
                        // that sum is 0. A plus sum of 7 over a true-range sum of 28 gives 25.
                        tempPDI = Convert.ToSingle(new decimal(100) * (tempTRSum == 0 ? decimal.Zero : (Convert.ToDecimal(tempPDMSum) / Convert.ToDecimal(tempTRSum))));
                        tempMDI = Convert.ToSingle(new decimal(100) * (tempTRSum == 0 ? decimal.Zero : (Convert.ToDecimal(tempMDMSum) / Convert.ToDecimal(tempTRSum))));

                        // The list under key receives tempPDI and the PDI list receives tempMDI.
                        // Each value is also added to the index map as a separate object keyed by
                        // index. Dictionary.Add throws on a repeated index; the catch below logs
                        // it, and the rest of the bar, including the lastData and lastPrice
                        // update, is skipped.
                        lock (this.resultData[key])
                        {
                            this.resultData[key].Add(new ResultData(index, gridata.Date + " " + gridata.Time, tempPDI, false, 0f));
                        }
                        lock (dicResultData[key])
                        {
                            dicResultData[key].Add(index, new ResultData(index, gridata.Date + " " + gridata.Time, tempPDI, false, 0f));
                        }
                        lock (this.resultData[Global.Constants.StudyKey.PDI.ToString()])
                        {
                            this.resultData[Global.Constants.StudyKey.PDI.ToString()].Add(new ResultData(index, gridata.Date + " " + gridata.Time, tempMDI, false, 0f));
                        }
                        lock (dicResultData[Global.Constants.StudyKey.PDI.ToString()])
                        {
                            dicResultData[Global.Constants.StudyKey.PDI.ToString()].Add(index, new ResultData(index, gridata.Date + " " + gridata.Time, tempMDI, false, 0f));
                        }

                        // DX = 100 × |PDI − MDI| / (PDI + MDI), and 0 when both are 0. With 25 and
                        // 15: 100 × 10 / 40 = 25.
                        decimal numa = Convert.ToDecimal(Math.Abs(tempPDI - tempMDI));
                        decimal denom = Convert.ToDecimal(tempPDI) + Convert.ToDecimal(tempMDI);

                        float dx = Convert.ToSingle(denom == decimal.Zero ? decimal.Zero : (new decimal(100) * (numa / denom)));
                        // Result is overwritten on the caller's bar object, the same instance Data
                        // holds, before the bar is passed to the inner average.
                        gridata.Result = dx;
                        MvgAvg.AddData(gridata);
                        // MDI entries are added only for bars where the inner average already
                        // reports a result, and they carry the smoothed DX under the current bar
                        // index.
                        if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                        {
                            lock (this.resultData[Global.Constants.StudyKey.MDI.ToString()])
                            {
                                this.resultData[Global.Constants.StudyKey.MDI.ToString()].Add(new ResultData(index, gridata.Date + " " + gridata.Time, MvgAvg.LastValue(MvgAvg.StudyKey), false, 0f));
                            }
                            lock (dicResultData[Global.Constants.StudyKey.MDI.ToString()])
                            {
                                dicResultData[Global.Constants.StudyKey.MDI.ToString()].Add(index, new ResultData(index, gridata.Date + " " + gridata.Time, MvgAvg.LastValue(MvgAvg.StudyKey), false, 0f));
                            }
                        }

                    }

                }
                // Reached for every bar, including the first. A bar that throws before this point
                // leaves the older bar as the reference.
                lastData = gridata;
                lastPrice = dataStream;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate1 - " + ex);
            }

        }

        /// <summary>
        /// Redoes the newest bar after its values change, overwriting results instead of appending.
        /// The previous bar comes from Data at Count - 2 rather than from lastData, because
        /// lastData already points at the bar being replaced. Results are found by index - 1 and
        /// edited in place in both the lists and the index maps.
        /// </summary>
        private void Recalculate(GraphDataItem gridata)
        {
            float dataStream = gridata.GetValueByName(input);
            try
            {
                // A single bar has no previous bar to compare with, so there is nothing to redo.
                if (Data.Count < 2)
                {
                    return;
                }
                // Count - 2 is the bar before the newest one, because UpdateData has already put
                // the revised bar in the last slot.
                float previousPrice = Data.ElementAt(Data.Count - 2).GetValueByName(input);
                GraphDataItem previousData = Data.ElementAt(Data.Count - 2);
                if (lastPrice > 0)
                {

                    // The last buffer entries are overwritten in place, so the buffers still hold
                    // one entry per processed bar.
                    tempTR[tempTR.Count - 1] = GetTrueRange(gridata.HPrice, gridata.LPrice, previousPrice);
                    tempPlusDM[tempPlusDM.Count - 1] = GetPlusDirectionalIndex(gridata.HPrice, gridata.LPrice, previousData);
                    tempMinusDM[tempMinusDM.Count - 1] = GetMinusDirectionalIndex(gridata.HPrice, gridata.LPrice, previousData);
                    if (tempTR.Count >= period)
                    {
                        // Plain totals while the inner average has no input; otherwise smoothing
                        // restarts from the saved *Last sums, which are the state before this bar.
                        if (MvgAvg.Data.Count == 0)
                        {
                            tempTRSum = tempTR.Sum();
                            tempPDMSum = tempPlusDM.Sum();
                            tempMDMSum = tempMinusDM.Sum();
                        }
                        else
                        {
                            // Float arithmetic rounded to 2 places: with period 14, a saved sum of
                            // 28 and a revised true range of 3.456 gives 28 - 2 + 3.456 = 29.456,
                            // stored as 29.46.
                            tempTRSum = (float)Math.Round(tempTRSumLast - tempTRSumLast / (float)period + tempTR[tempTR.Count - 1], 2);
                            tempPDMSum = (float)Math.Round(tempPDMSumLast - tempPDMSumLast / (float)period + tempPlusDM[tempPlusDM.Count - 1], 2);
                            tempMDMSum = (float)Math.Round(tempMDMSumLast - tempMDMSumLast / (float)period + tempMinusDM[tempMinusDM.Count - 1], 2);
                        }
                        tempPDI = Convert.ToSingle(new decimal(100) * (tempTRSum == 0 ? decimal.Zero : (Convert.ToDecimal(tempPDMSum) / Convert.ToDecimal(tempTRSum))));
                        tempMDI = Convert.ToSingle(new decimal(100) * (tempTRSum == 0 ? decimal.Zero : (Convert.ToDecimal(tempMDMSum) / Convert.ToDecimal(tempTRSum))));

                        lock (this.resultData[key])
                        {
                            // Finds the entry numbered index - 1; when none exists, as before
                            // period bars, nothing changes. The map lookup reuses r, and
                            // TryGetValue sets it to null when the index is absent.
                            ResultData r = this.resultData[key].FirstOrDefault(i => (i.Index == index - 1));
                            if (r != null)
                            {
                                r.Key = gridata.Date + " " + gridata.Time;
                                r.Result = tempPDI;
                            }
                            dicResultData[key].TryGetValue(index - 1, out r);
                            if (r != null)
                            {
                                r.Key = gridata.Date + " " + gridata.Time;
                                r.Result = tempPDI;
                            }
                        }

                        // This series holds tempMDI, matching what Calculate stored under the PDI
                        // key.
                        lock (this.resultData[Global.Constants.StudyKey.PDI.ToString()])
                        {
                            ResultData r = this.resultData[Global.Constants.StudyKey.PDI.ToString()].FirstOrDefault(c => (c.Index == index - 1));
                            if (r != null)
                            {
                                r.Key = gridata.Date + " " + gridata.Time;
                                r.Result = tempMDI;
                            }
                            dicResultData[Global.Constants.StudyKey.PDI.ToString()].TryGetValue(index - 1, out r);
                            if (r != null)
                            {
                                r.Key = gridata.Date + " " + gridata.Time;
                                r.Result = tempMDI;
                            }
                        }
                        decimal numa = Convert.ToDecimal(Math.Abs(tempPDI - tempMDI));
                        decimal denom = Convert.ToDecimal(tempPDI) + Convert.ToDecimal(tempMDI);

                        float dx = Convert.ToSingle(denom == decimal.Zero ? decimal.Zero : (new decimal(100) * (numa / denom)));
                        gridata.Result = dx;
                        // The inner average's UpdateData, not AddData, receives the revised DX for
                        // the same bar.
                        MvgAvg.UpdateData(gridata);
                        if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                        {
                            ResultData r;
                            lock (this.resultData[Global.Constants.StudyKey.MDI.ToString()])
                            {
                                // Only the list lookup is locked; the edits and the map update
                                // below run outside that lock.
                                r = this.resultData[Global.Constants.StudyKey.MDI.ToString()].FirstOrDefault(c => (c.Index == index - 1));
                            }
                            if (r != null)
                            {
                                r.Key = gridata.Date + " " + gridata.Time;
                                r.Result = MvgAvg.LastValue(MvgAvg.StudyKey);
                            }
                            dicResultData[Global.Constants.StudyKey.MDI.ToString()].TryGetValue(index - 1, out r);
                            if (r != null)
                            {
                                r.Key = gridata.Date + " " + gridata.Time;
                                r.Result = MvgAvg.LastValue(MvgAvg.StudyKey);
                            }
                        }

                    }

                }
                // The revised bar becomes the reference for the next new bar.
                lastData = gridata;
                lastPrice = dataStream;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate2 - " + ex);
            }
        }

        /// <summary>
        /// With true, processes the newest item of Data as a new bar, for callers that appended to
        /// Data without calculating it; with false, only clears the results. Either way the
        /// snapshot is refreshed, but HasResultData is not set here. The parameter shadows the
        /// lastData field.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    if (Data.Count > 0)
                    {
                        GraphDataItem gridata = null;
                        lock (Data)
                        {
                            gridata = Data.Last();
                        }
                        Calculate(gridata);
                        int itemp = index++;
                    }
                }
                else
                    ClearResultData();
                lock (this.resultData)
                {
                    lastResultData = StudyHelper.CloneResults(this.resultData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate - " + ex);
            }

        }

        /// <summary>
        /// Largest of high − low, |high − previous| and |low − previous|, computed in decimal. With
        /// high 10, low 8 and previous 11: max(2, 1, 3) = 3. A float that Convert.ToDecimal cannot
        /// take, such as NaN, throws; this is logged and gives 0.
        /// </summary>
        static float GetTrueRange(float high, float low, float lastPrice)
        {
            try
            {
                List<float> list = new List<float>();
                list.Add(Convert.ToSingle(Convert.ToDecimal(high) - Convert.ToDecimal(low)));
                list.Add(Convert.ToSingle(Math.Abs(Convert.ToDecimal(high) - Convert.ToDecimal(lastPrice))));
                list.Add(Convert.ToSingle(Math.Abs(Convert.ToDecimal(low) - Convert.ToDecimal(lastPrice))));
                return list.Max();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "GetTrueRange - " + ex);
                return 0;
            }
        }

        /// <summary>
        /// The upward move, high − previous high, counts only when it is strictly larger than the
        /// downward move, previous low − low, and never below 0. With high 12, previous high 10,
        /// previous low 8 and low 9, the up move of 2 beats the down move of −1, so the result is
        /// 2.
        /// </summary>
        static float GetPlusDirectionalIndex(float high, float low, GraphDataItem lastData)
        {
            try
            {
                if (((Convert.ToDecimal(high) - Convert.ToDecimal(lastData.HPrice)) > (Convert.ToDecimal(lastData.LPrice) - Convert.ToDecimal(low))))
                {
                    return Math.Max(Convert.ToSingle(Convert.ToDecimal(high) - Convert.ToDecimal(lastData.HPrice)), 0f);
                }
                return 0;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "GetPlusDirectionalIndex - " + ex);
                return 0;
            }
        }

        /// <summary>
        /// Mirror image of the plus side: the downward move counts only when strictly larger than
        /// the upward move. The same bars give 0 here, and equal moves give 0 on both sides.
        /// </summary>
        static float GetMinusDirectionalIndex(float high, float low, GraphDataItem lastData)
        {
            try
            {
                if (((Convert.ToDecimal(lastData.LPrice) - Convert.ToDecimal(low)) > (Convert.ToDecimal(high) - Convert.ToDecimal(lastData.HPrice))))
                {
                    return Math.Max(Convert.ToSingle(Convert.ToDecimal(lastData.LPrice) - Convert.ToDecimal(low)), 0f);
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "GetMinusDirectionalIndex GetMinusDirectionalIndex - " + ex);
                return 0;
            }
        }

        /// <summary>
        /// Resets everything the incremental path depends on: series, index maps, the inner
        /// average's results and input, running sums, previous bar and price, buffers and
        /// numbering. Period sets only the buffers' starting capacity. The old lists are emptied
        /// before new ones replace them, so anyone still holding an old list sees it empty. When
        /// resultData is null, no state changes, but HasResultData is still cleared.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    foreach (List<ResultData> item in this.resultData.Values)
                    {
                        item.Clear();
                    }
                    // Skipped until ValidateParamter has created the inner average.
                    if (MvgAvg != null)
                    {
                        MvgAvg.ClearResultData();
                        MvgAvg.Data.Clear();
                    }
                    lastPrice = 0;
                    // A blank bar stands in for the previous bar; because lastPrice is 0, it is
                    // not compared against before a real bar arrives.
                    lastData = new GraphDataItem();
                    tempTRSum = 0;
                    tempPDMSum = 0;
                    tempMDMSum = 0;
                    tempTRSumLast = 0;
                    tempPDMSumLast = 0;
                    tempMDMSumLast = 0;
                    tempPDI = 0;
                    tempMDI = 0;
                    tempPlusDM = new List<float>((int)period);
                    tempMinusDM = new List<float>((int)period);
                    tempTR = new List<float>((int)period);
                    index = 1;

                    this.resultData[key] = new List<ResultData>();
                    this.resultData[Global.Constants.StudyKey.PDI.ToString()] = new List<ResultData>();
                    this.resultData[Global.Constants.StudyKey.MDI.ToString()] = new List<ResultData>();
                    dicResultData[key] = new Dictionary<int, ResultData>();
                    dicResultData[Global.Constants.StudyKey.PDI.ToString()] = new Dictionary<int, ResultData>();
                    dicResultData[Global.Constants.StudyKey.MDI.ToString()] = new Dictionary<int, ResultData>();
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData - " + ex);
            }
        }

        /// <summary>
        /// Finds the lowest and highest result across all three series for bars numbered startIndex
        /// through endIndex + 1, inclusive, working on a clone taken under the resultData lock.
        /// Both outputs stay -9999 when HasResultData is false or no entry falls in range. Entries
        /// of 20 and 30 in one series and 10 and 15 in another give 10 and 30.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> tempValues = new List<float>();
            Dictionary<string, List<ResultData>> cloned = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
                return;
            lock (resultData)
            {
                cloned = StudyHelper.CloneResults(resultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> item in cloned)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // The upper bound includes endIndex + 1, one bar past the requested
                            // end.
                            List<ResultData> tempItems =
                                (from data in item.Value.ToList()
                                 where data.Index >= startIndex && data.Index <= endIndex + 1
                                 select data).ToList();
                            if (tempItems != null)
                            {
                                if (tempItems.Count() > 0)
                                {
                                    tempValues.Add(tempItems.Min(a => a.Result));
                                    tempValues.Add(tempItems.Max(a => a.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, " getResultMinMax1 - " + ex);
                }
            }
            if (tempValues.Count > 0)
            {
                minVal = tempValues.Min();
                maxVal = tempValues.Max();
            }
        }

        /// <summary>
        /// Replaces the newest bar, redoes its results in place and refreshes the snapshot. An
        /// empty Data list throws on the assignment; the catch logs it and clears HasResultData.
        /// The bar must already have been processed once, because Recalculate overwrites the last
        /// buffer entries.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock(Data)
                {
                Data[Data.Count - 1] = graphDataItem;
                if (Data.Count > 0)
                {
                    Recalculate(graphDataItem);
                    HasResultData = true;
                }
                }
                
                lock (this.resultData)
                {
                    lastResultData = StudyHelper.CloneResults(this.resultData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "UpdateData - " + ex);
                HasResultData = false;
            }
        }

    }
}
