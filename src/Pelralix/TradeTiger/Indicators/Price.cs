/*
 * Turns price data into a single result series, keyed "Price", by passing each data item through
 * an internal moving average and storing that average's latest value for the item. The property
 * setters copy the chosen settings into Parameter. ValidateParamter reads them back and builds a
 * fresh MovingAverage from them, so it must run before any calculation. AddData(list) replaces the
 * data and clears the results, and Calculate() then replays every item through Do. AddData(item)
 * and Calculate(true) each process one item. The running counter index tags each result with the
 * position of its item, and GetMinMaxValue filters on that tag.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using static Pelralix.TradeTiger.Global.Constants;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class Price : IStudy
    {

        #region Data Members
        private AverageType avgType;
        private UInt32 period;
        /// <summary>
        /// Created in ValidateParamter; every stored result value is read from it. While it is
        /// null, Calculate(GraphDataItem) throws and the error is reported through RiseError.
        /// </summary>
        private IStudy MvgAvg;
        [NonSerialized]
        private List<GraphDataItem> _data;
        private String input;

        [NonSerialized]
        Dictionary<String, List<ResultData>> _resultData;
        [NonSerialized]
        Dictionary<String, List<ResultData>> _lastResultData;
        [NonSerialized]
        private Dictionary<String, Dictionary<int, ResultData>> _dicResultData;

        /// <summary>
        /// The 1-based position given to the next processed item. It is raised after every item,
        /// even when the moving average yields no result, so a stored result keeps the position of
        /// its own item.
        /// </summary>
        private  int index = 1;
        
        #endregion
        /// <summary>
        /// Only the "Price" result list is created here; _lastResultData and _dicResultData stay
        /// null.
        /// </summary>
        public Price()
        {
            Study = StudyType.Price;
            DisplayName = _TT_Strings.StrPrice;
            StudyKey = "Price";

            Parameter = new Parameters();
            _data = new List<GraphDataItem>();

            _resultData = new Dictionary<String, List<ResultData>>();
            _resultData[StudyKey] = new List<ResultData>();
        }

        #region Implementation of Interface IStudy

        [Browsable(false)]
        public String StudyKey { get; private set; }
        [Browsable(false)]
        public Parameters Parameter { get; set; }
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Replaces all data under the data lock and clears the results but does not recalculate;
        /// Calculate() has to follow.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (_data)
                {
                    _data.Clear();
                    _data.AddRange(dataItems);
                    ClearResultData();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrDataError + ex);

            }
        }

        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        public String Input
        {
            get { return input; }
            set
            {
                input = value;
                Parameter.SetValue("Input", value);

            }
        }

        /// <summary>
        /// Returns a new dictionary that holds the same list objects, so callers can add keys
        /// without touching _resultData, but a change to a list is seen here.
        /// </summary>
        [Browsable(false)]
        public Dictionary<String, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<String, List<ResultData>> _tempResultData = new Dictionary<string, List<ResultData>>();
                if (_resultData != null)
                {
                    _tempResultData = new Dictionary<string, List<ResultData>>(_resultData);
                }
                return _tempResultData;
            }
        }
        [Browsable(false)]
        public Dictionary<String, List<ResultData>> LastResultData 
        {
            get
            {
                Dictionary<String, List<ResultData>> _tempResultData = new Dictionary<string, List<ResultData>>();
                if (_lastResultData != null)
                {
                    _tempResultData = new Dictionary<string, List<ResultData>>(_lastResultData);
                }
                return _tempResultData;
            }
        }

        [Browsable(false)]
        public String StudyName
        {
            // Builds the first letter of the average type name, the period and the input, e.g.
            // period 14 and input "Close" give "P(x-14-Close)", where x is that letter.
            get
            {
                StringBuilder temp = new StringBuilder();
                try
                {
                    temp.Append("P(");
                    temp.Append(avgType.ToString()[0]);
                    temp.Append("-");
                    temp.Append(period);
                    temp.Append("-");
                    temp.Append(input);
                    temp.Append(")");

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RiseError(this, _TT_Strings.StrInvalidName + ex);

                }
                return temp.ToString();
            }
        }
        [Browsable(false)]
        public String DisplayName { get; private set; }
        [Browsable(false)]
        public Boolean HasResultData { get; private set; }
        [Browsable(false)]
        public DisplayType DisplayType
        {
            get { return DisplayType.OnChart; }
        }
        [Browsable(false)]
        public StudyType Study { get; set; }
        [Browsable(false)]
        public String ErrorLog { get; set; }

        /// <summary>
        /// An empty list gives 0 with no error. An unknown key throws KeyNotFoundException, which
        /// is reported, and 0 is returned.
        /// </summary>
        public float LastValue(String key)
        {
            try
            {
                return (_resultData[key].Count > 0) ? _resultData[key][_resultData[key].Count - 1].Result : 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrLastValueError + ex);
                return 0;
            }
        }
        [Browsable(false)]
        public float MinValue
        {
            // Needs at least one stored result, because Min on an empty sequence throws
            // InvalidOperationException, which is not caught here.
            get
            {
                return _resultData[StudyKey].Min(t => t.Result);
            }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return _resultData[StudyKey].Max(t => t.Result);
            }
        }
        public float GetValueAt(String dateTime)
        {
            return 0;
        }
        [Browsable(false)]
        public String ProcessKey { get; set; }



        [Category("Parameters")]
        [DisplayName("Avg Type")]
        public AverageType AvgType
        {
            get { return avgType; }
            set
            {
                avgType = value;
                Parameter.SetValue("AvgType", value);

            }
        }

        [DisplayName("Avg Period")]
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 100000")]
        public UInt32 AvgPeriod
        {
            get { return period; }
            // Values outside 2 to 100000 keep the current period; e.g. with period 20, setting 1
            // leaves 20, and that value is still written to Parameter.
            set
            {
                if ((value < 2 || value > 100000)) 
                    value = period;
                period = value;
                Parameter.SetValue("AvgPeriod", value);

            }
        }
        /// <summary>
        /// Reloads the three settings from Parameter, then gives them to a new MovingAverage, which
        /// discards any earlier averager and its results. Returns true in every case; failures show
        /// only through RiseError.
        /// </summary>
        public Boolean ValidateParamter()
        {
            try
            {
                input = (String)Parameter.GetValue("Input");
                // Going through ToString lets a boxed number of any numeric type be converted to
                // UInt32.
                period = Convert.ToUInt32(Parameter.GetValue("AvgPeriod").ToString());
                avgType = (AverageType)Parameter.GetValue("AvgType");
                MvgAvg = new MovingAverage();

                // AvgPeriod returns the period assigned just above. The Add results and the inner
                // validation result are not checked.
                bool avgPeriod = MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(UInt32), Convert.ChangeType(AvgPeriod, typeof(UInt32))));
                bool AvgType = MvgAvg.Parameter.Add("AvgType", new Param(typeof(AverageType), Convert.ChangeType(avgType, typeof(AverageType))));
                bool Input = MvgAvg.Parameter.Add("Input", new Param(typeof(String), Convert.ChangeType(input, typeof(String))));
                bool Userinput = MvgAvg.ValidateParamter();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrValidateParameterError + ex);
            }
            return true;
        }
        /// <summary>
        /// ProcessKey must be set first, or Equals is called on null.
        /// </summary>
        public bool IsProcessKey(String key)
        {
            return ProcessKey.Equals(key);
        }
        public float NthPrevious(String key, int value)
        {
            try
            {
                // A value of 0 gives the last result; e.g. with 5 results and value 2 it returns
                // element 2, the third of five. The count must be greater than value, else 0 is
                // returned.
                return (_resultData[key].Count > value) ? _resultData[key].ElementAt(_resultData[key].Count - (value + 1)).Result : 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrNthPreviousError + ex);
                return default(float);
            }
        }
        /// <summary>
        /// Empties the lists in place rather than replacing them, so the copies returned by
        /// ResultData and the _lastResultData snapshot, which share these lists, are emptied too.
        /// Also restarts the moving average and resets index to 1.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (_resultData != null)
                {
                    foreach (var list in _resultData.Values)
                    {
                        list.Clear();
                    }
                    if (MvgAvg != null)
                    {
                        MvgAvg.ClearResultData();
                    }
                    index = 1;
                }

                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrClearResultDataError + ex);
            }
        }
        /// <summary>
        /// Appends under the data lock, then computes only this item outside it. The result takes
        /// the current index, which is raised afterwards.
        /// </summary>
        public void AddData(GraphDataItem dataItem)
        {
            try
            {
                lock (_data)
                {
                    _data.Add(dataItem);
                }

                Calculate(dataItem);
                int _tempIndex = Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrAddDataError + ex);

            }
        }


        /// <summary>
        /// Clears first so the replay starts from index 1 and an empty moving average.
        /// HasResultData becomes true only if there was at least one item.
        /// </summary>
        public void Calculate()
        {
            ClearResultData();
            try
            {
                lock (_data)
                {
                    if (_data.Count > 0)
                    {
                        // Runs under the data lock, so AddData calls from other threads wait until
                        // the whole replay is done.
                        _data.ForEach(Do);
                        HasResultData = true;
                    }
                }
                lock (_resultData)
                {
                    _lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrCalculateError + ex);
                HasResultData = false;
            }
        }

        /// <summary>
        /// MvgAvg.ResultData is a copy, so the count check reads the averager's list without
        /// changing it. Nothing is stored until the averager has produced at least one value.
        /// </summary>
        private void Calculate(GraphDataItem dataItem)
        {
            try
            {
                MvgAvg.AddData(dataItem);
                if (MvgAvg.ResultData[MvgAvg.StudyKey].Count > 0)
                {
                    lock (_resultData[StudyKey])
                    {

                        // The label is the item's date and time joined by a comma; the value is
                        // the averager's latest result.
                        _resultData[StudyKey].Add(new ResultData(index, dataItem.Date.ToString() + "," + dataItem.Time,
                            MvgAvg.LastValue(MvgAvg.StudyKey), false, 0));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrCalculateError + ex);
            }
        }

        /// <summary>
        /// true processes only the newest item in _data, which must not be empty, or Last throws
        /// and the error is reported. false runs the full recalculation. Either way _lastResultData
        /// is then refreshed.
        /// </summary>
        public void Calculate(Boolean lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem dataItem = null;
                    lock (_data)
                    {
                        dataItem = _data.Last();
                    }
                    Calculate(dataItem);
                    int _tempIndex = Interlocked.Increment(ref index);
                }
                else
                {
                    Calculate();
                }
                lock (_resultData)
                {
                    _lastResultData = ResultData;
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseError(this, _TT_Strings.StrDoError + ex);
            }

        }
        #region not in used
        public void Plot()
        {
        }
        #endregion

        /// <summary>
        /// Attribute: TC Info
        /// Possible Values: StartIndex and EndIndex of the indicator
        /// Output: Min and Max values of indicator
        /// Description: This method will be called to get the Min and Max value from start index to end index. 
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both values when there are no results or no result falls in
            // the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> _minMax = new List<float>();
            Dictionary<String, List<ResultData>> _tempResultData = ResultData;
            if (!HasResultData)
            {
                return;
            }
            // Copies the dictionary while holding the lock that Calculate takes when it stores its
            // snapshot.
            lock (_resultData)
            {
                _tempResultData = ResultData;
            }

            foreach (KeyValuePair<String, List<ResultData>> pair in _tempResultData)
            {
                try
                {
                    if (pair.Value.Count > 0)
                    {
                        lock (pair.Value)
                        {
                            // Copies the list under its lock before filtering, so results added
                            // meanwhile do not disturb the scan. The upper bound is endIndex + 1,
                            // e.g. start 10 and end 20 keep indices 10 to 21.
                            List<ResultData> list = pair.Value.ToList().Where(f => (f.Index >= startIndex) &&
                                                       (f.Index <= endIndex + 1)).ToList();

                            if (list != null)
                            {

                                if (list.Count() > 0)
                                {
                                    _minMax.Add(list.Min(t => t.Result));
                                    _minMax.Add(list.Max(t => t.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RiseError(this, _TT_Strings.StrGetMinMaxError + ex);
                }
            }
            // Folds the minimum and maximum of each key into one overall pair.
            if (_minMax.Count > 0)
            {
                minVal = _minMax.Min();
                maxVal = _minMax.Max();
            }
        }

        public void UpdateData(GraphDataItem data)
        {
        }

        /// <summary>
        /// Only stored and returned here; no calculation in this class reads it.
        /// </summary>
        [Browsable(false)]
        public Dictionary<String, Dictionary<int, ResultData>> dicResultData
        {
            get { return _dicResultData; }
            set
            {
                _dicResultData = value;

            }
        }

        #endregion

        /// <summary>
        /// The ForEach callback used by Calculate(). It works like AddData(item) without appending,
        /// because the item is already in _data.
        /// </summary>
        private void Do(GraphDataItem dataItem)
        {
            Calculate(dataItem);
            int _tempIndex = Interlocked.Increment(ref index);
        }

    }
}
