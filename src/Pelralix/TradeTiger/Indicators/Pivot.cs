/*
 * Computes classic floor pivot levels for each price bar: a pivot point from high, low and close,
 * plus three resistance and three support levels derived from it. Each bar's seven values go into
 * two parallel stores. One is per-key lists (_dictionaryResultdatas), read through ResultData. The
 * other is per-key dictionaries indexed by a running counter (dicResultData). A full pass is
 * AddData with a list, which replaces the bars and empties both stores, followed by Calculate().
 * Single bars can then be appended with AddData(GraphDataItem), and each call computes only that
 * bar. After each Calculate call, a snapshot of the lists is kept in lastResultData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class Pivot : IStudy
    {
        /// <summary>
        /// Fills both stores with one empty container per output key (pivot, R1 to R3, S1 to S3),
        /// so CalculateSingleData can index them without checking whether a key exists.
        /// </summary>
        public Pivot()
        {
            Study = Constants.StudyType.Pivot;
            DisplayName = Constants.Pivot;
            ProcessKey = Constants.PivotPoint;
            Parameter = new Parameters();
            _dataItems = new List<GraphDataItem>();
            _dictionaryResultdatas = new Dictionary<string, List<ResultData>> {
                {  ProcessKey, new List<ResultData>() },
                {  Constants.R1, new List<ResultData>()},
                {  Constants.S1, new List<ResultData>() },
                {  Constants.R2, new List<ResultData>()  },
                {  Constants.S2, new List<ResultData>()},
                {  Constants.R3, new List<ResultData>() },
                {  Constants.S3, new List<ResultData>()  }
            };
            
            dicResultData =
                new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData[ProcessKey] = new  Dictionary<int, ResultData>();
            dicResultData[Constants.R1] = new Dictionary<int, ResultData>();
            dicResultData[Constants.S1] = new Dictionary<int, ResultData>();
            dicResultData[Constants.R2] = new Dictionary<int, ResultData>();
            dicResultData[Constants.S2] = new Dictionary<int, ResultData>();
            dicResultData[Constants.R3] = new Dictionary<int, ResultData>();
            dicResultData[Constants.S3] = new Dictionary<int, ResultData>();
          }

        #region IStudy Interface

        [Browsable(false)]
        public string StudyKey { get; private set; }

        [Browsable(false)]
        public Parameters Parameter
        {
            get; set;
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return _dataItems;
            }
        }

    
        /// <summary>
        /// Replaces all bars with the given list and clears both result stores, but computes
        /// nothing; Calculate() must follow before any values exist. Any exception is logged rather
        /// than rethrown.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
           try
            {

                // Locks the list instance returned by Data, the same object locked by
                // AddData(GraphDataItem) and Calculate.
                lock (Data)
                {

                    Data.Clear();
                    Data.AddRange(dataItems);
                    ClearResultData();

                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.RaiseOnLogger(this, "StudyAddData: " + ex.ToString());
            }
        }
        [Browsable(false)]
        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                // Mirrors the value into Parameter under Constants.Input, relying on the
                // constructor having created Parameter.
                Parameter.SetValue(Constants.Input, value);
            }
        }
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return _dictionaryDateResults;
            }
            set
            {
                _dictionaryDateResults = value;
            }
        }

        /// <summary>
        /// The three fields below are NonSerialized. After binary deserialization they are null,
        /// because neither the constructor nor the field initializer runs; the ResultData getter
        /// checks for that case.
        /// </summary>
        string input;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _dictionaryResultdatas;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> _dictionaryDateResults;
        [NonSerialized]
        private List<GraphDataItem> _dataItems = new List<GraphDataItem>();

        /// <summary>
        /// Each read calls StudyHelper.CloneResults on the stored lists and returns what it gives.
        /// If the lists are null, it returns a fresh dictionary from
        /// Constants.CreateResultDictionary instead. Callers that read this several times in a row
        /// make that call each time.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                var spiltResultData = Constants.CreateResultDictionary();
                if (_dictionaryResultdatas != null)
                {
                    spiltResultData = StudyHelper.CloneResults(_dictionaryResultdatas);
                }
                return spiltResultData;
            }
        }

        /// <summary>
        /// Snapshot of ResultData, taken after each Calculate call under a lock on the stored
        /// lists. It is never cleared by ClearResultData, so it keeps the previous values until the
        /// next Calculate.
        /// </summary>
        private Dictionary<string, List<ResultData>> lastResultData;
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                var spiltResultData = Constants.CreateResultDictionary();
                if (lastResultData != null)
                {
                    spiltResultData = StudyHelper.CloneResults(lastResultData);
                }
                return spiltResultData;
            }
        }
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // Holds no parameter values: the name is Constants.Pivot followed by an
                // underscore.
                var parameters = new System.Text.StringBuilder();
                parameters.Append(Constants.Pivot).Append("_");
                return parameters.ToString();
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get; private set;
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }
        [Browsable(false)]
        public Constants.StudyType Study
        {
            get; set;
        }

        /// <summary>
        /// Returns the newest value for the key, or 0 when that series is empty. A key missing from
        /// the returned dictionary throws KeyNotFoundException, which is logged and also gives 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (ResultData[key].Count > 0)
                {
                    return ResultData[key][ResultData[key].Count - 1].Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyLastValue: " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Enumerable.Min on an empty float sequence throws InvalidOperationException, so this and
        /// MaxValue need at least one calculated bar. Neither property catches the exception.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return ResultData[ProcessKey].Min(T => T.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return ResultData[ProcessKey].Max(T => T.Result);
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }
        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }
        
        [Browsable(false)]
        public string ErrorLog
        {
            get;
            set;
        }

        [Browsable(false)]
        public string ProcessKey
        {
            get;
            set;
        }

        /// <summary>
        /// Checks against the snapshot's keys. Before any Calculate call, that means the keys of
        /// the dictionary from Constants.CreateResultDictionary.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return LastResultData.ContainsKey(key);
        }


        /// <summary>
        /// Counts back from the end of the series: value 0 gives the newest entry, 1 the one
        /// before. For example, with 5 entries and value 1, ElementAt(3) is read. If there are not
        /// more entries than value, it returns 0. Nothing here catches an unknown key.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            if (ResultData[key].Count > value)
            {
                return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
            }
            else
            {
                return 0;
            }
        }

        public bool ValidateParamter()
        {
            return true;
        }
        
        #endregion
        /// <summary>
        /// Appends one bar and computes its levels at once, under the same lock used for the bar
        /// list. HasResultData is not changed here.
        /// </summary>
        public void AddData(GraphDataItem dataItem)
        {
            try
            {
                lock (Data)
                {
                    Data.Add(dataItem);
                    CalculateSingleData(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyAddData: " + ex.ToString());
            }
        }
        /// <summary>
        /// With lastData true, it recomputes only the final bar, using the current counter value.
        /// Data.Last() throws on an empty list; that exception is logged. With false, it does the
        /// full pass, which already refreshes the snapshot, so the refresh below repeats it.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (Data)
                    {
                        var lastDataItem = Data.Last();
                          CalculateSingleData(lastDataItem);
                    }
                }
                else
                {
                    Calculate();
                }
                lock (_dictionaryResultdatas)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyCaluclateLast: " + ex.ToString());
            }
        }
        public void Calculate()
        {
            try
            {
                // Restarting the counter at 0 makes a full pass number bars 0 to n-1. The field's
                // initial value of 1 only applies to bars computed before any full pass.
                index = 0;
                lock (Data)
                {
                    // The results are not cleared here. The pass adds to what is stored, so
                    // callers clear first, through AddData with a list or through ClearResultData.
                    Data.ForEach((data) => { CalculateSingleData(data); });
                }
                HasResultData = true;
                lock (_dictionaryResultdatas)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyCalculate: " + ex.ToString());
            }
        }
        public void Plot()
        {
           
        }
         
        /// <summary>
        /// Running index stamped on every result and used as the key in dicResultData. It advances
        /// once per computed bar, and ClearResultData does not reset it.
        /// </summary>
        private int index = 1;
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                // Worked example with H=110, L=90, C=100: P=100, R1=2P-L=110, S1=2P-H=90,
                // R2=P+(R1-S1)=120, S2=P-(R1-S1)=80, R3=H+2(P-L)=130, S3=L-2(H-P)=70. The division
                // is float division, since the prices are summed as floats.
                float pivotValue = (data.HPrice + data.LPrice + data.CPrice) / 3;
                lock (_dictionaryResultdatas[ProcessKey])
                {
                    // Each result gets the current index and a label made of the bar's date text,
                    // Constants.Separator, then the date text again.
                    _dictionaryResultdatas[ProcessKey].Add(new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, pivotValue, false, 0));
                }
                lock (dicResultData[ProcessKey])
                {
                    // Dictionary.Add needs a new index in each inner dictionary. A repeated index
                    // throws ArgumentException, and the catch below logs it. The list entries
                    // already added for this bar stay in place, and index is not advanced.
                    dicResultData[ProcessKey].Add(index, new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, pivotValue, false, 0));
                }
                
                //1st res
                float r1Level = (2 * pivotValue) - data.LPrice;
                lock (_dictionaryResultdatas[Constants.R1])
                {
                    _dictionaryResultdatas[Constants.R1].Add(new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, r1Level, false, 0));
                }
                lock (dicResultData[Constants.R1])
                {
                    dicResultData[Constants.R1].Add(index, new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, r1Level, false, 0));
                }

                //1st suppport
                float s1Level = (2 * pivotValue) - data.HPrice;
                lock (_dictionaryResultdatas[Constants.S1])
                {
                    _dictionaryResultdatas[Constants.S1].Add(new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, s1Level, false, 0));
                }
                lock (dicResultData[Constants.R1])
                {
                    dicResultData[Constants.S1].Add(index, new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, s1Level, false, 0));
                }
                
                //2nd res
                float r2Level = pivotValue + (r1Level - s1Level);
                lock (_dictionaryResultdatas[Constants.R2])
                {
                    _dictionaryResultdatas[Constants.R2].Add(new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, r2Level, false, 0));
                }
                lock (dicResultData[Constants.R2])
                {
                    dicResultData[Constants.R2].Add(index, new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, r2Level, false, 0));
                }

                //For 2nd Support
                float s2Level = pivotValue - (r1Level - s1Level);
                lock (_dictionaryResultdatas[Constants.S2])
                {
                    _dictionaryResultdatas[Constants.S2].Add(new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, s2Level, false, 0));
                }
                lock (dicResultData[Constants.S2])
                {
                    dicResultData[Constants.S2].Add(index, new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, s2Level, false, 0));
                }

                //3rd Resistance
                float r3Level = data.HPrice + 2.0f * (pivotValue - data.LPrice);
                lock (_dictionaryResultdatas[Constants.R3])
                {
                    _dictionaryResultdatas[Constants.R3].Add(new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, r3Level, false, 0));
                }
                lock (dicResultData[Constants.R3])
                {
                    dicResultData[Constants.R3].Add(index, new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, r3Level, false, 0));
                }

                //3rd Support
                float s3Level = data.LPrice - 2.0f * (data.HPrice - pivotValue);
                lock (_dictionaryResultdatas[Constants.S3])
                {
                    _dictionaryResultdatas[Constants.S3].Add(new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, s3Level, false, 0));
                }
                lock (dicResultData[Constants.S3])
                {
                    dicResultData[Constants.S3].Add(index, new ResultData(index, data.Date.ToString() + Constants.Separator + data.Date, s3Level, false, 0));
                }
                // Advances the counter only after all seven levels were stored, so every key
                // shares the same index for a given bar.
                index++;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyCalculateSingleData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Empties every list and every indexed dictionary, while keeping the key entries
        /// themselves. The indexed dictionaries are cleared only when the lists are non-null.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // The stored plot lists and the keyed dictionaries are cleared directly.
                if (_dictionaryResultdatas != null)
                {
                    foreach (var result in _dictionaryResultdatas.Values)
                    {
                        result.Clear();
                    }
                    foreach (var result in dicResultData.Values)
                    {
                        result.Clear();
                    }
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "StudyClearResultData: " + ex.ToString());
            }
        }
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is the result when nothing can be measured: either no full Calculate pass has
            // run since the last clear, or no point falls in the range.
            minVal = -9999f;
            maxVal = -9999f;
            var maxList = new List<float>();
            var localResult = new Dictionary<string, List<ResultData>>();
            // HasResultData becomes true only in Calculate(). Bars computed only through
            // AddData(GraphDataItem) therefore leave this method returning the sentinel.
            if (!HasResultData)
            {
                return;
            }
            lock (_dictionaryResultdatas)
            {
                // Works on what CloneResults returns, so the stored lists are locked only for that
                // call and not during the scan.
                localResult = StudyHelper.CloneResults(_dictionaryResultdatas);
            }
            foreach (var N in localResult)
            {
                try
                {
                    // The filter includes one index past endIndex: startIndex 10 and endIndex 20
                    // take indices 10 to 21. Each non-empty series adds its own min and max to
                    // maxList. An exception in one series is logged, and the loop moves on to the
                    // next.
                    if (N.Value.Count > 0)
                    {
                        lock (N.Value)
                        {
                            //Fetch the custom resultdata which are within the visible range
                            var innerList = N.Value.ToList().Where(k => k.Index >= startIndex && k.Index <= (endIndex + 1)).ToList();

                            //Compute Min and Max.
                            if (innerList!=null)
                            {
                                if (innerList.Count() > 0)
                                {
                                    maxList.Add(innerList.Min(M => M.Result));
                                    maxList.Add(innerList.Max(M => M.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "StudyGetMinMax: " + ex.ToString());
                }
            }

            //Initialize the Actual MinMax value
            if (maxList.Count > 0)
            {
                // The overall range is the lowest and highest of the per-series extremes gathered
                // above, across all seven keys together.
                minVal = maxList.Min();
                maxVal = maxList.Max();
            }

        }

        public void UpdateData(GraphDataItem data)
        {

        }
    }
}
