/*
 * Computes an On Balance Volume series from price bars. The first bar gets 0. Each later bar adds
 * its Quantity to the previous total when its CPrice is above the stored previous close, subtracts
 * it when CPrice is below, and repeats the total when they are equal. Bars live in lstalldata, and
 * every result is written twice as separate ResultData objects: once to the list in dicall and
 * once to the Index-keyed dictionary in _dicResultData. Calculate rebuilds everything from the
 * stored bars, AddData and Calculate(true) append one result and advance index, and UpdateData
 * rewrites the newest result in place. Monitor locks on the bar list and on each result container
 * keep these paths apart from readers such as GetMinMaxValue.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Only the fields without NonSerialized (key, displayname, param, input, index, pclose) and
    /// the auto-property backing fields are serialized. The bar list and result containers come
    /// back null after a binary deserialization, because neither field initializers nor the
    /// constructor run then.
    /// </summary>
    [Serializable]
    public class OnBalanceVolume : IStudy
    {
        /// <summary>
        /// Serves as the single series key in both result containers. CalculateforData and
        /// CalculateforDataAfterUpdate use the literal "OnBalanceVolume" instead, so the two must
        /// stay equal.
        /// </summary>
        private string key;
        private string displayname;
        private Parameters param;
        /// <summary>
        /// Filled by ValidateParamter from the "input" parameter and shown in StudyName. The
        /// calculation itself always reads CPrice and Quantity, whatever this holds.
        /// </summary>
        private string input;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicall;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;
        [NonSerialized]
        private List<GraphDataItem> lstalldata = new List<GraphDataItem>();
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResult;
        /// <summary>
        /// Index given to the next result, starting at 1. After n appended bars it equals n+1, so
        /// the newest result carries index-1 and the one before it index-2, which
        /// CalculateforDataAfterUpdate relies on.
        /// </summary>
        private int index = 0x1;
        /// <summary>
        /// Close that the next bar's CPrice is compared against. It is set from the bar before the
        /// one being calculated; for the very first result, CalculateforData sets it to that bar's
        /// own CPrice.
        /// </summary>
        private float pclose;

        /// <summary>
        /// Builds one empty list and one empty dictionary under key, the same layout
        /// ClearResultData rebuilds. Without these entries every lookup in CalculateforData would
        /// throw and only be logged.
        /// </summary>
        public OnBalanceVolume()
        {
            this.Study = Constants.StudyType.OnBalanceVolume;
            this.key = "OnBalanceVolume";
            this.displayname = "On Balance Volume";
            this.param = new Parameters();
            this.lstalldata = new List<GraphDataItem>();
            this.dicall = new Dictionary<string, List<ResultData>>();
            this.dicall.Add(this.key, new List<ResultData>());
            this._dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this._dicResultData[this.key] = new Dictionary<int, ResultData>();
        }

        /// <summary>
        /// Appends one bar and computes its result at once. Example: results hold 0 at Index 1 with
        /// index 2, and the stored last bar has CPrice 100. A new bar with CPrice 102 and Quantity
        /// 500 sets pclose to 100, writes 500 at Index 2, and moves index to 3. HasResultData is
        /// not changed here.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                // The local keeps the locked object so Monitor.Exit releases exactly what
                // Monitor.Enter took.
                List<GraphDataItem> lstalldata = this.lstalldata;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lstalldata, ref lockTaken);
                    // pclose must be read before the new bar is added, otherwise Last would return
                    // the new bar itself. On an empty list the bar is compared with its own
                    // CPrice.
                    if (this.lstalldata.Count > 0)
                    {
                        this.pclose = this.lstalldata.Last<GraphDataItem>().CPrice;
                    }
                    else
                    {
                        this.pclose = data.CPrice;
                    }
                    this.lstalldata.Add(data);
                    this.CalculateforData(data);
                    // The increment comes after the calculation, so the result just written keeps
                    // the old index.
                    int num = Interlocked.Increment(ref this.index);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lstalldata);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "AddData:" + exception.ToString());
            }
        }

        /// <summary>
        /// Replaces the stored bars wholesale without computing anything. Existing results remain
        /// until Calculate rebuilds them from the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                List<GraphDataItem> lstalldata = this.lstalldata;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lstalldata, ref lockTaken);
                    this.lstalldata.Clear();
                    this.lstalldata.AddRange(dataItems);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lstalldata);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "AddData:" + exception.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the whole series from the stored bars. Example: bars with CPrice 100, 102, 101
        /// and Quantity 400, 500, 300 give results 0, 500 and 200 at Index 1 to 3. index ends at 4
        /// and pclose ends at 102.
        /// </summary>
        public void Calculate()
        {
            try
            {
                List<GraphDataItem> lstalldata = this.lstalldata;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lstalldata, ref lockTaken);
                    try
                    {
                        // ClearResultData resets index to 1 and installs an empty result list, so
                        // the first bar takes the zero-result branch in CalculateforData.
                        this.ClearResultData();
                        for (int i = 0; i < this.lstalldata.Count; i++)
                        {
                            this.CalculateforData(this.lstalldata[i]);
                            int num2 = Interlocked.Increment(ref this.index);
                            // pclose is not advanced past the second-to-last bar. A later
                            // UpdateData of the last bar therefore compares it with its
                            // predecessor, as in the original pass.
                            if (i != (this.lstalldata.Count - 1))
                            {
                                this.pclose = this.lstalldata[i].CPrice;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        GeneralEvents.Reference.WriteLog(this, "Calculate :" + exception.ToString());
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lstalldata);
                    }
                }
                // Set outside the bar lock and even when the loop logged an exception, so it only
                // marks that a rebuild was attempted.
                this.HasResultData = true;
                // dicall is read again here because ClearResultData replaced it above. The local
                // makes Exit release the same dictionary that was entered.
                Dictionary<string, List<ResultData>> dicall = this.dicall;
                lockTaken = false;
                try
                {
                    Monitor.Enter(dicall, ref lockTaken);
                    this.lastResult = this.ResultData;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(dicall);
                    }
                }
            }
            catch (Exception exception2)
            {
                GeneralEvents.Reference.WriteLog(this, "Calculate :" + exception2.ToString());
            }
        }

        /// <summary>
        /// Appends the result for one bar at the current index to both containers but does not
        /// advance index; each caller increments it afterwards. The previous total is taken from
        /// the last list entry by position, not looked up by Index.
        /// </summary>
        private void CalculateforData(GraphDataItem data)
        {
            float num = 0f;
            float num2 = 0f;
            try
            {
                bool lockTaken;
                // With no results yet, the bar gets a total of 0 whatever its Quantity, and pclose
                // becomes its own CPrice.
                if (this.dicall["OnBalanceVolume"].Count == 0)
                {
                    this.pclose = data.CPrice;
                    List<ResultData> list = this.dicall["OnBalanceVolume"];
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(list, ref lockTaken);
                        this.dicall["OnBalanceVolume"].Add(new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f));
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(list);
                        }
                    }
                    Dictionary<int, ResultData> dictionary2 = this._dicResultData["OnBalanceVolume"];
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(dictionary2, ref lockTaken);
                        // The indexer assignment overwrites any existing entry with the same Index
                        // instead of throwing as Add would.
                        this._dicResultData["OnBalanceVolume"][this.index] = new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f);
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(dictionary2);
                        }
                    }
                }
                else
                {
                    num2 = this.dicall["OnBalanceVolume"].Last<ResultData>().Result;
                    // Equal prices fail both comparisons and fall through to the unchanged-total
                    // branch below.
                    if (data.CPrice > this.pclose)
                    {
                        // Example: a previous total of 500 and a bar with CPrice above pclose and
                        // Quantity 300 give 800.
                        num = num2 + data.Quantity;
                        List<ResultData> list2 = this.dicall["OnBalanceVolume"];
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(list2, ref lockTaken);
                            this.dicall["OnBalanceVolume"].Add(new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f));
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(list2);
                            }
                        }
                        Dictionary<int, ResultData> dictionary4 = this._dicResultData["OnBalanceVolume"];
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(dictionary4, ref lockTaken);
                            this._dicResultData["OnBalanceVolume"][this.index] = new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f);
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(dictionary4);
                            }
                        }
                    }
                    else if (data.CPrice < this.pclose)
                    {
                        // Example: a previous total of 500 and a bar with CPrice below pclose and
                        // Quantity 300 give 200. Totals can go below zero.
                        num = num2 - data.Quantity;
                        List<ResultData> list3 = this.dicall["OnBalanceVolume"];
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(list3, ref lockTaken);
                            this.dicall["OnBalanceVolume"].Add(new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f));
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(list3);
                            }
                        }
                        Dictionary<int, ResultData> dictionary6 = this._dicResultData["OnBalanceVolume"];
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(dictionary6, ref lockTaken);
                            this._dicResultData["OnBalanceVolume"][this.index] = new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f);
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(dictionary6);
                            }
                        }
                    }
                    else
                    {
                        num = num2;
                        List<ResultData> list4 = this.dicall["OnBalanceVolume"];
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(list4, ref lockTaken);
                            this.dicall["OnBalanceVolume"].Add(new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f));
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(list4);
                            }
                        }
                        Dictionary<int, ResultData> dictionary8 = this._dicResultData["OnBalanceVolume"];
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(dictionary8, ref lockTaken);
                            this._dicResultData["OnBalanceVolume"][this.index] = new ResultData(this.index, data.Date.ToString() + " " + data.Time, num, false, 0f);
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(dictionary8);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "Calculate :" + exception.ToString());
            }
        }

        /// <summary>
        /// With lastData true, only the newest stored bar is appended, compared against the close of
        /// the bar before it, and index is then advanced.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                // The bar must already be in lstalldata; this path does not append it. An empty
                // list makes Last throw, and the catch logs it. The previous close here is read
                // from Close, not CPrice. With a single stored bar pclose is left as it was, and
                // HasResultData is not changed on this path.
                if (lastData)
                {
                    GraphDataItem data = this.lstalldata.Last<GraphDataItem>();
                    if (this.lstalldata.Count > 1)
                    {
                        this.pclose = this.lstalldata[this.lstalldata.Count - 2].Close;
                    }
                    this.CalculateforData(data);
                    int num = Interlocked.Increment(ref this.index);
                }
                else
                {
                    this.Calculate();
                }
                // lastResult is refreshed on both paths. On the false path Calculate has already
                // done so, and this repeats it.
                Dictionary<string, List<ResultData>> dicall = this.dicall;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(dicall, ref lockTaken);
                    this.lastResult = this.ResultData;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(dicall);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "UpdateData:" + exception.ToString());
            }
        }

        /// <summary>
        /// Replaces the newest bar and recomputes only its result in place. index and pclose are
        /// left alone, so the replaced bar is compared with the same previous close it was appended
        /// against. Nothing happens when no bars are stored.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                List<GraphDataItem> lstalldata = this.lstalldata;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lstalldata, ref lockTaken);
                    if (this.lstalldata.Count > 0)
                    {
                        this.lstalldata[this.lstalldata.Count - 1] = data;
                        this.CalculateforDataAfterUpdate(data);
                        this.HasResultData = true;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lstalldata);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "UpdateData:" + exception.ToString());
            }
        }

        /// <summary>
        /// Rewrites Key and Result of the newest result, the one at Index index-1, in both
        /// containers. The base total is the entry at index-2. Example: results 0 at Index 1 and
        /// 500 at Index 2, index 3, pclose 100. An update to CPrice 99 and Quantity 600 gives 0 -
        /// 600 = -600, written over the Index 2 entry.
        /// </summary>
        private void CalculateforDataAfterUpdate(GraphDataItem data)
        {
            float num = 0f;
            float num2 = 0f;
            try
            {
                bool lockTaken;
                // With no results, no list entry matches. The dictionary indexer throws
                // KeyNotFoundException when index-1 is absent, and the catch below logs it.
                if (this.dicall["OnBalanceVolume"].Count == 0)
                {
                    this.pclose = data.CPrice;
                    List<ResultData> list = this.dicall["OnBalanceVolume"];
                    ResultData data2;
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(list, ref lockTaken);
                        data2 = this.dicall["OnBalanceVolume"].FirstOrDefault<ResultData>(x => x.Index == (this.index - 1));
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(list);
                        }
                    }
                    if (data2 != null)
                    {
                        data2.Key = data.Date.ToString() + " " + data.Time;
                        data2.Result = num;
                    }
                    ResultData data3 = this._dicResultData["OnBalanceVolume"][this.index - 1];
                    if (data3 != null)
                    {
                        data3.Key = data.Date.ToString() + " " + data.Time;
                        data3.Result = num;
                    }
                }
                else
                {
                    // If no result has Index index-2, FirstOrDefault returns null and reading
                    // Result throws. The catch logs this, and neither container changes.
                    num2 = this.dicall["OnBalanceVolume"].FirstOrDefault<ResultData>(x => x.Index == (this.index - 2)).Result;
                    if (data.CPrice > this.pclose)
                    {
                        num = num2 + data.Quantity;
                        List<ResultData> list2 = this.dicall["OnBalanceVolume"];
                        ResultData data4;
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(list2, ref lockTaken);
                            // The entry is found by its Index value rather than its position in
                            // the list.
                            data4 = this.dicall["OnBalanceVolume"].FirstOrDefault<ResultData>(x => x.Index == (this.index - 1));
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(list2);
                            }
                        }
                        if (data4 != null)
                        {
                            data4.Key = data.Date.ToString() + " " + data.Time;
                            data4.Result = num;
                        }
                        // This dictionary entry is a separate object from the list entry changed
                        // above, so it is updated on its own.
                        ResultData data5 = this._dicResultData["OnBalanceVolume"][this.index - 1];
                        if (data5 != null)
                        {
                            data5.Key = data.Date.ToString() + " " + data.Time;
                            data5.Result = num;
                        }
                    }
                    else if (data.CPrice < this.pclose)
                    {
                        num = num2 - data.Quantity;
                        List<ResultData> list3 = this.dicall["OnBalanceVolume"];
                        ResultData data6;
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(list3, ref lockTaken);
                            data6 = this.dicall["OnBalanceVolume"].FirstOrDefault<ResultData>(x => x.Index == (this.index - 1));
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(list3);
                            }
                        }
                        if (data6 != null)
                        {
                            data6.Key = data.Date.ToString() + " " + data.Time;
                            data6.Result = num;
                        }
                        ResultData data7 = this._dicResultData["OnBalanceVolume"][this.index - 1];
                        if (data7 != null)
                        {
                            data7.Key = data.Date.ToString() + " " + data.Time;
                            data7.Result = num;
                        }
                    }
                    else
                    {
                        num = num2;
                        List<ResultData> list4 = this.dicall["OnBalanceVolume"];
                        ResultData data8;
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(list4, ref lockTaken);
                            data8 = this.dicall["OnBalanceVolume"].FirstOrDefault<ResultData>(x => x.Index == (this.index - 1));
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(list4);
                            }
                        }
                        if (data8 != null)
                        {
                            data8.Key = data.Date.ToString() + " " + data.Time;
                            data8.Result = num;
                        }
                        ResultData data9 = this._dicResultData["OnBalanceVolume"][this.index - 1];
                        if (data9 != null)
                        {
                            data9.Key = data.Date.ToString() + " " + data.Time;
                            data9.Result = num;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "Calculate :" + exception.ToString());
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Empties the existing lists and dictionaries in place before replacing them. Any outside
        /// holder of those objects therefore sees them empty too, including lastResult and maps
        /// returned by ResultData or dicResultData. It then builds fresh containers under key, sets
        /// HasResultData to false and index back to 1. lastResult itself still points at the
        /// emptied lists.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // The in-place clearing is skipped when dicall is null, but fresh containers are
                // built either way.
                if (this.dicall != null)
                {
                    foreach (List<ResultData> list in this.dicall.Values)
                    {
                        list.Clear();
                    }
                    foreach (Dictionary<int, ResultData> dictionary3 in this._dicResultData.Values)
                    {
                        dictionary3.Clear();
                    }
                }
                this.HasResultData = false;
                this.dicall = new Dictionary<string, List<ResultData>>();
                this.dicall.Add(this.key, new List<ResultData>());
                this._dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                this._dicResultData[this.key] = new Dictionary<int, ResultData>();
                this.index = 1;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "ClearResultData :" + exception.ToString());
            }
        }

        /// <summary>
        /// Returns the smallest and largest total among results whose Index lies in the requested
        /// window, across all series. Both outputs stay -9999 when HasResultData is false or no
        /// result falls in range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999f;
            maxVal = -9999f;
            List<float> list = new List<float>();
            Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData)
            {
                Dictionary<string, List<ResultData>> dicall = this.dicall;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(dicall, ref lockTaken);
                    // A copy of the key-to-list map is taken under its lock. The lists inside are
                    // still shared, so each is locked separately while it is filtered.
                    dictionary = this.dicall.ToDictionary(entry => entry.Key, entry => entry.Value);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(dicall);
                    }
                }
                foreach (KeyValuePair<string, List<ResultData>> pair in dictionary)
                {
                    try
                    {
                        ResultData[] data;
                        if (pair.Value.Count > 0)
                        {
                            List<ResultData> list2 = pair.Value;
                            lockTaken = false;
                            try
                            {
                                Monitor.Enter(list2, ref lockTaken);
                                // Both ends are inclusive, and the window reaches one past
                                // endIndex. For example, startIndex 5 and endIndex 10 select Index
                                // 5 through 11.
                                data = (from x in pair.Value.ToList<ResultData>()
                                    where (x.Index >= startIndex) && (x.Index <= (endIndex + 1))
                                    select x).ToList<ResultData>().ToArray();
                                if (data != null)
                                {
                                    if (data.Count<ResultData>() > 0)
                                    {
                                        // The minimum and maximum of every series go into one
                                        // pool, so the final values span all series together.
                                        list.Add(data.Min(m => m.Result));
                                        list.Add(data.Max(m => m.Result));
                                    }
                                }
                            }
                            finally
                            {
                                if (lockTaken)
                                {
                                    Monitor.Exit(list2);
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure on one series is logged, and the remaining series are still
                        // processed.
                        GeneralEvents.Reference.WriteLog(this, "GetMinMaxValue :" + exception.ToString());
                    }
                }
                if (list.Count > 0)
                {
                    minVal = list.Min();
                    maxVal = list.Max();
                }
            }
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string equality. A null ProcessKey throws
        /// NullReferenceException here, and it is not caught.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        /// <summary>
        /// value 0 returns the newest result and value 1 the one before it. When Count does not
        /// exceed value, 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            // Each use of ResultData builds a new dictionary copy. Example: totals 0, 500, 200
            // with value 1 read ElementAt(3 - 2), which is 500; value 3 returns 0. An unknown key
            // throws, is logged, and returns 0.
            try
            {
                if (this.ResultData[key].Count > value)
                {
                    return this.ResultData[key].ElementAt<ResultData>(this.ResultData[key].Count - (value + 1)).Result;
                }
                return 0f;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "NthPrevious :" + exception.ToString());
                return 0f;
            }
        }

        /// <summary>
        /// Reads dicall directly without a lock or a copy. An empty series and an unknown key both
        /// return 0, which is indistinguishable from a real total of 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.dicall[key].Count > 0)
                {
                    return this.dicall[key][this.dicall[key].Count - 1].Result;
                }
                return 0f;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "LastValue :" + exception.ToString());
                return 0f;
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0f;
        }

        /// <summary>
        /// Copies the "input" parameter into input. Any exception, such as a value that is not a
        /// string failing the cast, is logged and gives false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.input = (string) this.Parameter.GetValue("input");
                return true;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "ValidateParamter :" + exception.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns a new dictionary on each call, holding dicall's own lists. Adding or removing
        /// keys in it does not touch this class, but changing a list does. It is empty when dicall
        /// is null.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
                if (this.dicall != null)
                {
                    dictionary = this.dicall.ToDictionary(entry => entry.Key, entry => entry.Value);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Copy of the map taken at the end of Calculate. It shares its lists with dicall at that
        /// moment, so it reflects later appends until ClearResultData empties them.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
                if (this.lastResult != null)
                {
                    dictionary = this.lastResult.ToDictionary(entry => entry.Key, entry => entry.Value);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Exposes the live dictionary, not a copy. A replacement set here must contain an entry
        /// under "OnBalanceVolume", or the calculation lookups throw and are logged.
        /// ClearResultData replaces it again.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return this._dicResultData;
            }
            set
            {
                this._dicResultData = value;
            }
        }

        /// <summary>
        /// Returns the live bar list. Changes made through it bypass the lock that AddData,
        /// Calculate and UpdateData take.
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this.lstalldata;
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return this.displayname;
            }
        }

        [Browsable(false)]
        public string Input
        {
            get
            {
                return this.input;
            }
            // Also writes the value into Parameter, so ValidateParamter reads the same value back.
            set
            {
                this.input = value;
                this.Parameter.SetValue("input", value);
            }
        }

        /// <summary>
        /// Has no lock and no empty-series guard. On an empty list, Max throws
        /// InvalidOperationException and nothing here catches it, unlike the -9999 fallback in
        /// GetMinMaxValue.
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return this.dicall[this.key].Max<ResultData>(x => x.Result);
            }
        }

        /// <summary>
        /// Behaves like MaxValue: on an empty list, Min throws InvalidOperationException, which is
        /// not caught.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return this.dicall[this.key].Min<ResultData>(x => x.Result);
            }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get
            {
                return this.param;
            }
            set
            {
                this.param = value;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Set to true by Calculate and by UpdateData when a bar exists, and set to false by
        /// ClearResultData. AddData and Calculate(true) leave it unchanged. GetMinMaxValue returns
        /// its -9999 outputs while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Returns OffChart whatever the parameters or data.
        /// </summary>
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OffChart;
            }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return this.key;
            }
        }

        /// <summary>
        /// Study's text followed by input in parentheses. A null input appends nothing, giving an
        /// empty pair of parentheses. On an exception it logs and returns whatever the builder
        /// holds so far.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                try
                {
                    builder.Append(this.Study.ToString() + "(");
                    builder.Append(this.input);
                    builder.Append(")");
                    return builder.ToString();
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.WriteLog(this, "StudyName :" + exception.ToString());
                }
                return builder.ToString();
            }
        }
    }
}
