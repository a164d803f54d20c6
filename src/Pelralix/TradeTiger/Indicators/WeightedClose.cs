/*
 * Computes a weighted close value, (2 × close + high + low) / 4, for each GraphDataItem and stores
 * the results in one list under the key WGT_CLOSE. Price items arrive in two ways. AddData(List)
 * only stores them until Calculate runs over every stored item, while AddData(GraphDataItem)
 * stores an item and computes it at once. Each result gets a running index starting at 1 and a
 * date-time label. ResultData, LastResultData and GetMinMaxValue read cloned snapshots of the
 * results. When both locks are held, the data list is locked before the result dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Windows;
namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Fields marked NonSerialized are not restored by binary deserialization, which also skips the
    /// constructor, so the data list and the result dictionaries come back null.
    /// </summary>
    [Serializable()]
    public class WeightedClose : IStudy
    {
        private string key;
        private string displayname;
        private Parameters param;
        private string input;

        /// <summary>
        /// Running index stamped on each result. It starts at 1, rises by one per computed item and
        /// is not reset by ClearResultData, so indices keep growing across recalculations.
        /// </summary>
        private int index = 1;
        [NonSerialized]
        private List<GraphDataItem> data = new List<GraphDataItem>();
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicResult;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicInterval;
        /// <summary>
        /// Snapshot taken at the end of each Calculate call and exposed through LastResultData.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicLastResultData;

        public WeightedClose()
        {
            Study = Constants.StudyType.WeightedClose;
            key = "WGT_CLOSE";
            displayname = "WEIGHTED_CLOSE";
            param = new Parameters();
            data = new List<GraphDataItem>();
            dicResult = new Dictionary<string, List<ResultData>>();
            // The key entry must exist before any lookup, because LastValue, MinValue, MaxValue,
            // NthPrevious and AddDataToStudy all index dicResult[key] directly.
            dicResult.Add(key, new List<ResultData>());
        }
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicInterval; }
            set { this.dicInterval = value; }
        }
        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return key;
            }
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
        public List<GraphDataItem> Data
        {
            get
            {
                return data;
            }
        }
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (data)
                {
                    // Replaces the stored items instead of appending. No results are computed
                    // here, so Calculate must follow to produce values for them.
                    data.Clear();
                    data.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study AddData Function Exception : " + ex.ToString());
            }
        }
        [Browsable(false)]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                // Also recorded in Parameter under the name "Input", so Parameter must be non-null
                // when this setter runs.
                Parameter.SetValue("Input", value);
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> res = new Dictionary<string, List<ResultData>>();
                if (dicResult != null)
                {
                    // Callers get what StudyHelper.CloneResults builds rather than the live
                    // dictionary, or an empty dictionary when dicResult is null.
                    res = StudyHelper.CloneResults(dicResult);
                }
                return res;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> res = new Dictionary<string, List<ResultData>>();
                if (dicLastResultData != null)
                {
                    res = StudyHelper.CloneResults(dicLastResultData);
                }
                return res;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }
        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder name = new StringBuilder();
                try
                {
                    // The name is fixed and always ends with a dot, giving "WGT_CLOSE." whatever
                    // the parameters are.
                    name.Append("WGT_CLOSE").Append(".");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study ProcssKey Function Exception : " + ex.ToString());
                }
                return name.ToString();
            }
        }
        public float LastValue(string key)
        {
            float val;
            try
            {
                // A missing key throws KeyNotFoundException, which is caught below. The method
                // then returns 0, the same value it gives for an empty list.
                if (dicResult[key].Count > 0)
                {
                    val = dicResult[key][dicResult[key].Count - 1].Result;
                    return val;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study LastValue Function Exception : " + ex.ToString());
                return 0;
            }
        }
        [Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min and Max throw InvalidOperationException on an empty list, so these
            // two need at least one result. Unlike LastValue, they catch nothing.
            get { return dicResult[key].Min(s => s.Result); }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get { return dicResult[key].Max(s => s.Result); }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        /// <summary>
        /// Set true only by the parameterless Calculate and set false by ClearResultData. Results
        /// appended through AddData(GraphDataItem) alone leave it unchanged, and GetMinMaxValue
        /// reports nothing while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }


        [Browsable(false)]
        public string ProcessKey { get; set; }



        public void AddData(GraphDataItem data)
        {
            try
            {
                // The data lock is released before computing, so AddDataToStudy takes only the
                // dicResult lock on this path.
                lock (this.data)
                {
                    this.data.Add(data);
                }
                AddDataToStudy(data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study AddData Function Exception : " + ex.ToString());
            }
        }

        public bool IsProcessKey(string key)
        {
            return (ProcessKey == key);
        }



        public float NthPrevious(string key, int value)
        {
            try
            {
                if (dicResult[key].Count > value)
                {
                    // This returns the element value + 1 places back from the end, so 0 gives the
                    // last result. When Count does not exceed value, 0 is returned.
                    return dicResult[key].ElementAt(dicResult[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study NthPrevious Function Exception : " + ex.ToString());
                return 0;
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0f;
        }

        public bool ValidateParamter()
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Calculate()
        {
            // Holds the data lock for the whole pass while each AddDataToStudy takes the dicResult
            // lock inside it. Every stored item is appended as a new result, and existing results
            // are not cleared first.
            lock (data)
            {
                try
                {
                    data.ForEach(item => AddDataToStudy(item));
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study Calculate Function Exception : " + ex.ToString());
                }
            }
            HasResultData = true;
            lock (dicResult)
            {
                // ResultData returns a clone, so this snapshot does not change when later items
                // are appended.
                dicLastResultData = ResultData;
            }
        }
        private void AddDataToStudy(GraphDataItem itemdata)
        {
            try
            {
                // With close 11, high 12 and low 8 the value is (22 + 12 + 8) / 4 = 10.5. The
                // close counts twice, so it carries half the weight.
                float val = (itemdata.CPrice * 2 + itemdata.HPrice + itemdata.LPrice) / 4;
                lock (dicResult)
                {
                    // The label joins Date's ToString and Time with one space. The last two
                    // arguments are false and 0f for every result.
                    dicResult[key].Add(new ResultData(index, itemdata.Date.ToString() + " " + itemdata.Time, val, false, 0f));
                }
                // Incremented after the lock is released, using Interlocked so that the counter
                // update itself is atomic.
                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study AddDataToStudy Function Exception : " + ex.ToString());
            }
        }

        public void Calculate(bool lastData)
        {
            try
            {
                GraphDataItem item;
                if (lastData)
                {
                    // Reads the last stored item without locking data. With no items, Last throws
                    // InvalidOperationException, which the catch below logs.
                    item = data.Last();
                    AddDataToStudy(item);
                }
                else
                    Calculate();
                // Taken on both paths. When lastData is false, Calculate has already taken the
                // same snapshot once.
                lock (dicResult)
                {
                    dicLastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study Calculate with lastdata Function Exception : " + ex.ToString());
            }
        }
        public void Plot()
        {

        }

        public void ClearResultData()
        {
            try
            {
                if (dicResult != null)
                {
                    foreach (var res in dicResult.Values)
                    {
                        // Empties each result list but keeps the keys, so dicResult[key] lookups
                        // still work afterwards. The index counter is left unchanged.
                        res.Clear();
                    }
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study ClearResultData Function Exception : " + ex.ToString());
            }
        }

        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Callers receive -9999 for both values when HasResultData is false or no result falls
            // inside the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> a_ValueList = new List<float>();
            Dictionary<string, List<ResultData>> resCln = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
            {
                return;
            }
            lock (dicResult)
            {
                // Works on a clone, so the result lock is held only while copying and not while
                // filtering.
                resCln = StudyHelper.CloneResults(dicResult);
            }
            foreach (KeyValuePair<string, List<ResultData>> kp in resCln)
            {
                try
                {
                    if (kp.Value.Count > 0)
                    {
                        lock (kp.Value)
                        {
                            // The upper bound includes endIndex + 1, so startIndex 3 and endIndex
                            // 5 select results with indices 3 through 6.
                            List<ResultData> filteredval = kp.Value.ToList().Where(ad => ad.Index >= startIndex && ad.Index <= endIndex + 1).ToList();
                            if (filteredval != null)
                            {
                                if (filteredval.Count() > 0)
                                {
                                    a_ValueList.Add(filteredval.Min(x => (float)x.Result));
                                    a_ValueList.Add(filteredval.Max(x => (float)x.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "WEIGHTED_CLOSE_Study GetMinMaxValue Function Exception : " + ex.ToString());
                }
            }

            // Min and max are taken across every key's filtered range. With the single WGT_CLOSE
            // key, this is simply that list's lowest and highest result in range.
            if (a_ValueList.Count > 0)
            {
                minVal = (float)a_ValueList.Min();
                maxVal = (float)a_ValueList.Max();
            }
        }

        public void UpdateData(GraphDataItem data)
        {

        }
    }
}
