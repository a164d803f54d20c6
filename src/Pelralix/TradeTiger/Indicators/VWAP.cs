/*
 * Computes a running volume-weighted average of a chosen price field over a series of bars,
 * keeping the cumulative price-times-quantity and cumulative quantity in fields between calls.
 * Bars arrive through AddData for a single bar, which appends it and calculates at once, through
 * Calculate, which clears everything and replays the stored bars, or through UpdateData, which
 * replaces the last bar and adjusts the running sums in place. Each result is stored twice: in a
 * list under the VWAP key and in a dictionary keyed by the 1-based bar index. Callers read results
 * through ResultData and LastResultData, which hand back StudyHelper.CloneResults output rather
 * than the internal lists. AddData with a list only replaces the stored bars, so Calculate must
 * follow before results exist.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class VWAP : IStudy
    {
        #region Private Variables

        /// <summary>
        /// tpVolVal is the price-times-quantity of the most recent bar, updatingTpVolVal its
        /// replacement during an update, and cumTpVolVal the running sum; UpdateSingleData depends
        /// on tpVolVal still describing the last bar so that its contribution can be taken back
        /// out.
        /// </summary>
        private decimal tpVolVal, updatingTpVolVal, cumTpVolVal;
        /// <summary>
        /// volVal is the last bar's quantity, kept so an update can swap it out of cumVolVal, the
        /// running quantity sum that acts as the divisor.
        /// </summary>
        private decimal volVal, cumVolVal;
        private decimal vwapVal;
        private string input;
        [NonSerialized] Dictionary<string, List<ResultData>> resultData;
        [NonSerialized] Dictionary<string, List<ResultData>> lastResultData;
        [NonSerialized] Dictionary<string, Dictionary<int, ResultData>> resultDataByIndex;
        /// <summary>
        /// Index that the next result will get, starting at 1; after a bar is added it points one
        /// past that bar, which is why UpdateSingleData looks up index - 1.
        /// </summary>
        private int index = 1;
        private string vWAPLine = Constants.VWAP;
        /// <summary>
        /// Holds the bars and also serves as the lock object for adding, updating and recalculating
        /// them.
        /// </summary>
        [NonSerialized] List<GraphDataItem> data = new List<GraphDataItem>();
        #endregion Private Variables

        #region Public Properties (Interface)
        [Browsable(false)]
        public string StudyKey
        {
            get;
            private set;
        }
        [Browsable(false)]
        public string DisplayName
        {
            get { return "VWAP"; }
        }
        [Browsable(false)]
        public string StudyName
        {
            get { return "VWAP"; }
        }
        [Browsable(false)]
        public Parameters Parameter
        {
            get;
            set;
        }
        [Browsable(false)]
        public Constants.StudyType Study
        {
            get;
            set;
        }
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OnChart; }
        }

        [Category("Parameters")]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
            }
        }
        [Browsable(false)]
        public string ProcessKey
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
        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        [Browsable(false)]
        public float MinValue
        {
            // Each read clones the whole result set, and LINQ Min throws when the list has no
            // results.
            get { return ResultData[this.StudyKey].Min(r => r.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return ResultData[this.StudyKey].Max(r => r.Result); }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        /// <summary>
        /// Every access builds a new dictionary through CloneResults, or an empty one when the
        /// internal store is null, so methods that read this property several times repeat that
        /// work each time.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                var tmpResultData = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                    tmpResultData = StudyHelper.CloneResults(resultData);
                return tmpResultData;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                var tmpResultData = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                    tmpResultData = StudyHelper.CloneResults(lastResultData);
                return tmpResultData;
            }
        }

        /// <summary>
        /// Unlike ResultData, this exposes the by-index store itself, and the setter can replace it
        /// outright.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this.resultDataByIndex; }
            set { this.resultDataByIndex = value; }
        }


        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Both stores are seeded with an empty entry under the VWAP key because the calculate
        /// methods index resultData[vWAPLine] directly and would otherwise throw
        /// KeyNotFoundException, which their catch blocks would only log.
        /// </summary>
        public VWAP()
        {
            this.Study = Constants.StudyType.VWAP;
            this.StudyKey = vWAPLine;
            input = "Close";
            data = new List<GraphDataItem>();
            Parameter = new Parameters();
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(vWAPLine, new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData.Add(vWAPLine, new Dictionary<int, ResultData>());
        }

        /// <summary>
        /// The non-serialized collections are null after deserialization, so they are rebuilt empty
        /// here; the running sums and index are ordinary serialized fields and keep their saved
        /// values.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add(vWAPLine, new List<ResultData>());
            resultDataByIndex = new Dictionary<string, Dictionary<int, ResultData>>();
            resultDataByIndex.Add(vWAPLine, new Dictionary<int, ResultData>());
        }

        #endregion Constructor

        #region Public Methods

        public bool ValidateParamter()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "Parameter has invalid value: " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Appends the bar, folds it into the running sums and only then advances index, so the
        /// result is recorded under the bar's own 1-based position.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(data);
                    CalculateSingleData(data);
                    index++;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "AddData Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Only replaces the stored bars; running sums and results stay as they were until
        /// Calculate runs.
        /// </summary>
        public void AddData(List<GraphDataItem> data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(data);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "AddData Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Meant for a last bar that is still changing: the bar is swapped in place and its
        /// contribution to the sums adjusted, with nothing changed when no bars are stored apart
        /// from refreshing the snapshot.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    if (this.data.Count > 0)
                    {
                        this.data[this.data.Count - 1] = data;
                        UpdateSingleData(data);
                        this.HasResultData = true;
                    }
                }
                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "UpdateData Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Full recompute in bar order. Example: price 10 with quantity 2 gives 20/2 = 10 at index
        /// 1, then price 13 with quantity 1 gives (20+13)/3 = 11 at index 2.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (this.data)
                {
                    ClearResultData();

                    index = 1;
                    data.ForEach(d =>
                    {
                        CalculateSingleData(d);
                        index++;
                    });
                    this.HasResultData = true;
                }
                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "Calculate Error: " + e.ToString());
            }
        }

        /// <summary>
        /// With lastData set, the last bar's values are added to the running sums as a new
        /// contribution and recorded at the current index without advancing it; an empty bar list
        /// makes Last throw, and the exception is logged.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (data)
                    {
                        var d = this.data.Last();
                        CalculateSingleData(d);
                    }
                }
                else
                    Calculate();
                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "Calculate Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Price comes from GetValueByName using the Input field name, converted to decimal and
        /// multiplied by Quantity, then both running sums grow by this bar's share.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                tpVolVal = ((decimal)data.GetValueByName(this.Input) * data.Quantity);
                cumTpVolVal = cumTpVolVal + tpVolVal;
                volVal = data.Quantity;
                cumVolVal = cumVolVal + (data.Quantity);

                // With no cumulative quantity there is nothing to divide by, so no result is
                // stored for this index; the callers still advance index, leaving a gap that later
                // index lookups will not find.
                if (cumVolVal == 0)
                    return;
                vwapVal = cumTpVolVal / cumVolVal;

                // The list entry is added first; Dictionary.Add below throws ArgumentException if
                // the index already exists, and that exception is caught and logged after the list
                // has already grown.
                lock (resultData[vWAPLine])
                {
                    // The time label joins Date and Time with a space, and the decimal average is
                    // narrowed to float for storage.
                    resultData[vWAPLine].Add(new ResultData(index, data.Date + " " + data.Time, (float)vwapVal, false, 0));
                }
                lock (this.dicResultData[vWAPLine])
                {
                    this.dicResultData[vWAPLine].Add(index, new ResultData(index, data.Date + " " + data.Time, (float)vwapVal, false, 0));
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "CalculateSingleData Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Same calculation, except that a change of Date from oldData's clears the running sums
        /// first, so the average restarts with each new date.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data, GraphDataItem oldData)
        {
            try
            {
                if (data.Date != oldData.Date)
                {
                    // volVal is not part of this reset, but it is overwritten two lines further
                    // down.
                    tpVolVal = updatingTpVolVal = cumTpVolVal = cumVolVal = vwapVal = 0;
                }
                tpVolVal = ((decimal)data.GetValueByName(this.Input) * data.Quantity);
                cumTpVolVal = cumTpVolVal + tpVolVal;
                volVal = data.Quantity;
                cumVolVal = cumVolVal + (data.Quantity);

                if (cumVolVal == 0)
                    return;

                vwapVal = cumTpVolVal / cumVolVal;

                lock (resultData[vWAPLine])
                {
                    resultData[vWAPLine].Add(new ResultData(index, data.Date + " " + data.Time, (float)vwapVal, false, 0));
                }
                lock (this.dicResultData[vWAPLine])
                {
                    this.dicResultData[vWAPLine].Add(index, new ResultData(index, data.Date + " " + data.Time, (float)vwapVal, false, 0));
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "CalculateSingleData Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Takes the previous version of the last bar back out of the sums. Example: sums 33 and 3
        /// with last bar 13×1; updating to price 16 and quantity 2 gives cumVolVal 3+(2−1)=4,
        /// updatingTpVolVal 32, cumTpVolVal 33+(32−13)=52, so VWAP is 13.
        /// </summary>
        private void UpdateSingleData(GraphDataItem data)
        {
            try
            {
                updatingTpVolVal = ((decimal)data.GetValueByName(this.Input) * data.Quantity);
                cumVolVal = cumVolVal + ((data.Quantity) - volVal);
                volVal = data.Quantity;

                // This return happens after the quantity sums have changed but before the
                // price-volume sums are adjusted, so tpVolVal still holds the old bar's value.
                if (cumVolVal == 0)
                    return;

                // Both branches come to cumTpVolVal + updatingTpVolVal − tpVolVal; only the sign
                // of the difference decides which one runs.
                if (tpVolVal > updatingTpVolVal)
                {
                    cumTpVolVal = cumTpVolVal - (tpVolVal - updatingTpVolVal);
                    tpVolVal = updatingTpVolVal;
                }
                else
                {
                    cumTpVolVal = cumTpVolVal + (updatingTpVolVal - tpVolVal);
                    tpVolVal = updatingTpVolVal;
                }
                vwapVal = cumTpVolVal / cumVolVal;
                lock (resultData[vWAPLine])
                {
                    // The last bar's entry sits at index - 1 because AddData advanced index after
                    // storing it; the entry is changed in place, not replaced.
                    var val = resultData[vWAPLine].FirstOrDefault(r => r.Index == (index - 1));
                    if (val != null)
                    {
                        val.Time = data.Date + " " + data.Time;
                        val.Result = (float)vwapVal;
                    }
                }

                // The dictionary holds its own ResultData object, created separately in
                // CalculateSingleData, so it needs the same changes applied.
                if (this.dicResultData[vWAPLine].ContainsKey(index - 1))
                {
                    var tmpResultData = this.dicResultData[vWAPLine][index - 1];
                    tmpResultData.Time = data.Date + " " + data.Time;
                    tmpResultData.Result = (float)vwapVal;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "UpdateSingleData Error: " + e.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 when the key has no results; an unknown key throws KeyNotFoundException, which
        /// is logged before returning 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (ResultData[key].Count > 0)
                    return (float)ResultData[key][ResultData[key].Count - 1].Result;
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, ex.ToString() ?? "");
                return 0;
            }
        }

        /// <summary>
        /// value counts back from the newest result: with 5 results, 0 gives position 4 and 2 gives
        /// position 2; results beyond the available count give 0, and a negative value makes
        /// ElementAt throw, which ends in the catch and 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (ResultData[key].Count > value)
                    return (float)ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
                return 0;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "NthPrevious Error: " + e.ToString());
                return 0;
            }
        }

        public void Plot()
        {

        }

        public bool IsProcessKey(string key)
        {
            return this.ProcessKey == key;
        }

        /// <summary>
        /// The lists and dictionaries are emptied but their keys are kept, since the calculate
        /// methods index them by the VWAP key; the running sums and index go back to their starting
        /// values.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    foreach (var list in resultData.Values)
                    {
                        list.Clear();
                    }
                }
                foreach (var x in this.dicResultData.Values)
                {
                    x.Clear();
                }
                tpVolVal = updatingTpVolVal = cumTpVolVal = cumVolVal = vwapVal = 0;
                this.HasResultData = false;
                index = 1;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseErrorLog(this, "ClearResultData Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Both outputs stay at the -9999 sentinel when there are no results or nothing falls
        /// inside the range; otherwise they are the minimum and maximum over all keys.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            var lstPrice = new List<float>();
            var tmpResultDataVal = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
                return;
            // The lock is held only while the clone is taken; the loop below then works on that
            // copy.
            lock (this.resultData)
            {
                tmpResultDataVal = ResultData;
            }
            foreach (var x in tmpResultDataVal)
            {
                try
                {
                    if (x.Value.Count > 0)
                    {
                        lock (x.Value)
                        {
                            // The upper bound is endIndex + 1, inclusive: startIndex 3 and
                            // endIndex 5 take indices 3 through 6.
                            var lstTmpResultDataVal = x.Value.ToList().Where(xx => xx.Index >= startIndex && xx.Index <= endIndex + 1).ToList();
                            if (lstTmpResultDataVal != null && lstTmpResultDataVal.Count() > 0)
                            {
                                lstPrice.Add(lstTmpResultDataVal.Min(xx => xx.Result));
                                lstPrice.Add(lstTmpResultDataVal.Max(xx => xx.Result));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseErrorLog(this, ex.ToString() ?? "");
                }
            }
            if (lstPrice.Count > 0)
            {
                minVal = lstPrice.Min();
                maxVal = lstPrice.Max();
            }
        }

        #endregion

    }
}
