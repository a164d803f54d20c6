/*
 * Builds an off-chart study that turns each price bar into one result entry and keeps those
 * entries for charting queries. Bars arrive through the AddData overloads into a locked list.
 * Calculate replays the whole list, or only the newest bar, through CalculateSingleData, which
 * appends to the list stored under StudyName and advances a shared sequence index. Most read
 * accessors go through StudyHelper.CloneResults instead of handing out the internal dictionary.
 * After each run, that output is also stored as LastResultData.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Global;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Threading;

    [Serializable]
    public class AdvanceDeclineLine : IStudy
    {
        /// <summary>
        /// Sequence number stamped on the next result entry; it starts at 1 for a new instance,
        /// Calculate() resets it to 0 before a replay, and each successful CalculateSingleData call
        /// raises it by one.
        /// </summary>
        int index = 1;

        /// <summary>
        /// The NonSerialized fields come back null after deserialization, which is why the
        /// ResultData and LastResultData getters test for null and then return an empty dictionary.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> resultData;
        [NonSerialized]
        Dictionary<string, List<ResultData>> LastResultDataDic;
        [NonSerialized]
        private List<GraphDataItem> data = new List<GraphDataItem>();

        public AdvanceDeclineLine()
        {
            Study = Constants.StudyType.AdvanceDeclineLine;
            this.StudyKey = 1002.STR();
            this.DisplayName = 1117.STR();
            this.Parameter = new Parameters();
            this.data = new List<GraphDataItem>();
            // Two keys are created up front, so lookups such as resultData[StudyName] in
            // CalculateSingleData find a list and do not throw KeyNotFoundException.
            resultData = new Dictionary<string, List<ResultData>>();
            resultData[StudyName] = new List<ResultData>();
            resultData[1154.STR()] = new List<ResultData>();
        }

        #region Implementation of IStudy

        [Browsable(false)]
        public Dictionary<String, Dictionary<Int32, ResultData>> dicResultData { get; set; }

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public Parameters Parameter { get; set; }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        /// <summary>
        /// Replaces the buffered bars under the data lock without calculating anything; Calculate
        /// must be called afterwards to produce results for them.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItem);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 985.STR() + exception.ToString());
            }
        }

        [Browsable(false)]
        public string Input { get; set; }

        /// <summary>
        /// Each read of this property runs StudyHelper.CloneResults on the internal dictionary, so
        /// repeated reads inside one method each go through that helper again.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                var result = new Dictionary<string, List<ResultData>>();

                if (resultData != null)
                {
                    result = StudyHelper.CloneResults(resultData);
                }

                return result;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                var result = new Dictionary<string, List<ResultData>>();

                if (LastResultDataDic != null)
                {
                    result = StudyHelper.CloneResults(LastResultDataDic);
                }

                return result;
            }
        }
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(1002.STR());
                sb.Append(8.STR());

                return sb.ToString();
            }
        }

        [Browsable(false)]
        public string DisplayName { get; private set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Returns the Result of the newest entry under key, or 0 when the list is empty; an
        /// unknown key makes the dictionary indexer throw KeyNotFoundException, which is reported
        /// and also yields 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.ResultData[key].Count > 0)
                    return Convert.ToSingle(this.ResultData[key][this.ResultData[key].Count - 1].Result);

                return 0;
            }
            catch (System.Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 1009.STR() + exception.ToString());
                return 0;
            }
        }

        public void Calculate(bool lastData)
        {
            try
            {
                // With lastData true only the newest bar is processed, which fits a bar just
                // appended to Data; on an empty list Last() throws InvalidOperationException and
                // the catch reports it.
                if (lastData)
                {
                    lock (this.Data)
                    {
                        GraphDataItem data = this.Data.Last();
                        CalculateSingleData(data);
                    }
                }
                else
                {
                    Calculate();
                }

                lock (resultData)
                {
                    // The snapshot taken here is what LastResultData later hands out.
                    LastResultDataDic = this.ResultData;
                }
            }
            catch (System.Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 1026.STR() + exception.ToString());
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return this.ResultData[StudyName].Min(cursor => Convert.ToSingle(cursor.Result));
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return this.ResultData[StudyName].Max(cursor => Convert.ToSingle(cursor.Result));
            }
        }

        /// <summary>
        /// Always returns 0 and ignores dateTime.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Compares against StudyKey and not ProcessKey.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.StudyKey == key;
        }

        /// <summary>
        /// value counts back from the newest entry: with 5 entries and value 2, the guard 5 &gt; 2
        /// passes and ElementAt(5 - 3) returns index 2, two before the last; value 0 gives the
        /// newest, and a count not greater than value gives 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (this.ResultData[key].Count > value)
                    return Convert.ToSingle(this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result);

                return 0;
            }
            catch (System.Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 1041.STR() + exception.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Appends one bar and processes it at once while the data lock is held, so bar order and
        /// index order stay the same.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.Data)
                {
                    this.Data.Add(data);
                    CalculateSingleData(data);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 985.STR() + exception.ToString());
            }
        }

        #endregion

        #region public methods

        public bool ValidateParamter()
        {
            return true;
        }

        public void Calculate()
        {
            try
            {
                // Resetting to 0 makes the replay number entries from 0 upwards.
                index = 0;
                lock (this.Data)
                {
                    this.Data.ForEach(data =>
                    {
                        CalculateSingleData(data);
                    });
                }

                // GetMinMaxValue returns its sentinel values until this flag is set.
                HasResultData = true;

                lock (resultData)
                {
                    LastResultDataDic = this.ResultData;
                }
            }
            catch (System.Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 1026.STR() + exception.ToString());
            }
        }

        public void Plot()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// CalculateSingleData
        /// </summary>
        /// <param name="data"></param>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                lock (resultData[StudyName])
                {
                    // Each entry stores the high price, a separator string from 60.STR() and the
                    // low price as one string, then passes the absolute open-close difference,
                    // false and 0f to the ResultData constructor.
                    resultData[StudyName].Add(new ResultData(index, data.HPrice.ToString() + 60.STR() + data.LPrice, Math.Abs(data.OPrice - data.CPrice), false, 0f));
                }
                // The increment sits outside the list lock and after the Add, so a failed Add
                // leaves index unchanged.
                Interlocked.Increment(ref index);
            }
            catch (System.Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 1058.STR() + exception.ToString());
            }
        }

        public void ClearResultData()
        {
            try
            {
                if (this.ResultData != null)
                {
                    foreach (var item in this.ResultData.Values)
                    {
                        item.Clear();
                    }
                }

                // Clearing the flag makes GetMinMaxValue return its sentinels until the next full
                // Calculate() call.
                this.HasResultData = false;
            }
            catch (System.Exception exception)
            {
                GeneralEvents.Reference.HandleException(this, 1077.STR() + exception.ToString());
            }
        }


        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs start at -9999 and stay there when HasResultData is false or no entry
            // falls inside the window.
            minVal = -1 * 9999;
            maxVal = -1 * 9999;

            List<float> lstMinMaxValue = new List<float>();
            var result = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
                return;

            lock (resultData)
            {
                // Taking the copy under the resultData lock allows the loop below to run while new
                // entries are being appended.
                result = StudyHelper.CloneResults(resultData);
            }

            foreach (var item in result)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // Keeps entries whose Index lies from startIndex through endIndex + 1;
                            // for startIndex 10 and endIndex 20, indexes 10 to 21 pass.
                            var data = item.Value.ToList().Where(cursor => cursor.Index >= startIndex && cursor.Index <= endIndex + 1).ToList();

                            if (data != null && data.Count() > 0)
                            {
                                // Only each list's own minimum and maximum are collected; the
                                // overall extremes are picked after the loop.
                                lstMinMaxValue.Add(data.Min(cursor => Convert.ToSingle(cursor.Result)));
                                lstMinMaxValue.Add(data.Max(cursor => Convert.ToSingle(cursor.Result)));
                            }
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    // A failure in one list is reported and the remaining lists are still scanned.
                    GeneralEvents.Reference.HandleException(this, 1096.STR() + exception.ToString());
                }
            }

            if (lstMinMaxValue.Count() > 0)
            {
                minVal = lstMinMaxValue.Min();
                maxVal = lstMinMaxValue.Max();
            }
        }

        public void UpdateData(GraphDataItem data)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
