/*
 * Computes the percentage change of the chosen input over a sliding window of period values, and
 * smooths that series with a moving-average study into a signal line; both go into ResultData
 * under their own keys. ValidateParamter reads the period, builds an empty window and gets a fresh
 * moving-average study set up from the signal period and signal average type. Calculate() calls
 * ValidateParamter itself, clears both lists and replays all bars. AddData for one bar extends the
 * existing window and signal study without a rebuild.
 */
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Studies
{
    public class RateOfChange : IStudy
    {
        /// <summary>
        /// var declaration
        /// </summary>
        string _studykey = Constants.STUDY_RATE_OF_CHANGE;
        Parameters parameter = new Parameters();
        List<GraphDataItem> data = new List<GraphDataItem>();
        Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
        /// <summary>
        /// Sliding window of input values; between bars it holds at most period - 1 values, since a
        /// full window drops its oldest entry right after each calculation.
        /// </summary>
        List<float> _values;
        int _period;
        /// <summary>
        /// Signal study; it reads each bar's Value, where the rate of change is written.
        /// </summary>
        IStudy iStudy;

        /// <summary>
        /// Constructor
        /// </summary>
        public RateOfChange()
        {
            resultData.Add(Constants.STUDY_RATE_OF_CHANGE, new List<ResultData>());
            resultData.Add(Constants.STUDY_RATE_OF_CHANGE_SIGNAL, new List<ResultData>());
        }

        /// <summary>
        /// Property Declaration
        /// </summary>
        public string StudyKey
        {
            get { return _studykey; }
        }
        public Parameters Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
        public List<GraphDataItem> Data
        {
            get { return data; }
            set { data = value; }
        }
        public string Input
        {
            get;
            set;
        }
        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return resultData; }
        }
        /// <summary>
        /// Returns the last rate-of-change value regardless of key, or 0 when there is none.
        /// </summary>
        public float LastValue(string key)
        {
            {
                if (ResultData[Constants.STUDY_RATE_OF_CHANGE].Count > 0)
                {
                    return ResultData[Constants.STUDY_RATE_OF_CHANGE][ResultData[Constants.STUDY_RATE_OF_CHANGE].Count - 1].Value;
                }
                return 0;
            }
        }
        /// <summary>
        /// The other members of IStudy, as the program's IStudy declares them.
        /// </summary>
        public string DisplayName { get { return StudyKey; } }
        public string StudyName { get { return StudyKey; } }
        public string ErrorLog { get; set; }
        public string ProcessKey { get; set; }
        public Constants.StudyType Study { get; set; } = Constants.StudyType.RateOfChange;
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }
        public bool HasResultData { get { return ResultData.Values.Any(list => list.Count > 0); } }
        public Dictionary<string, List<ResultData>> LastResultData { get { return StudyHelper.CloneResults(ResultData); } }
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get; set; }
        /// <summary>
        /// Replaces the bar list with the given items, or empties it on null, and recomputes the
        /// whole series.
        /// </summary>
        public void AddData(List<GraphDataItem> items) { Data.Clear(); if (items != null) Data.AddRange(items); Calculate(); }
        public void UpdateData(GraphDataItem item) { Data[Data.Count - 1] = item; Calculate(); }
        public void Calculate(bool lastData) { Calculate(); }
        public void ClearResultData() { foreach (List<ResultData> list in ResultData.Values) list.Clear(); }
        public bool IsProcessKey(string key) { return ResultData.ContainsKey(key); }
        public float NthPrevious(string key, int value) { return StudyRange.NthPrevious(ResultData, key, value); }
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal) { StudyRange.GetMinMaxValue(ResultData, startIndex, endIndex, out minVal, out maxVal); }
        /// <summary>
        /// DefaultIfEmpty makes an empty list give 0 instead of throwing.
        /// </summary>
        public float MinValue
        {
            get
            {
                return ResultData[Constants.STUDY_RATE_OF_CHANGE].Select(x => x.Value).DefaultIfEmpty(0).Min();
            }
        }
        public float MaxValue
        {
            get
            {
                return ResultData[Constants.STUDY_RATE_OF_CHANGE].Select(x => x.Value).DefaultIfEmpty(0).Max();
            }
        }

        /// <summary>
        /// One-based position of the next bar, stamped on each result; Calculate() resets it to 1.
        /// </summary>
        int index = 1;
        /// <summary>
        /// Add Data
        /// </summary>
        /// <param name="data"></param>
        public void AddData(GraphDataItem data)
        {
            lock (Data)
            {
                Data.Add(data);
                // Only the new bar is processed, so ValidateParamter or Calculate() must already
                // have run to create the window and the signal study.
                Calculate(data);
                index++;
            }
        }

        /// <summary>
        /// Getting Data At particular time
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Validating Parameter
        /// </summary>
        /// <returns>bool </returns>
        public bool ValidateParamter()
        {
            Input = (string)this.Parameter.Value(Constants.PARAM_INPUT);
            _period = (int)this.Parameter.Value(Constants.PARAM_PERIOD);
            iStudy = Library.GetStudy(Constants.StudyType.MOVING_AVERAGE);
            iStudy.Parameter.Add(Constants.PARAM_INPUT, new ParameterValue(typeof(string), Constants.STUDY_VALUE));
            // The signal takes its own period and average type, separate from the window period.
            iStudy.Parameter.Add(Constants.PARAM_PERIOD, new ParameterValue(typeof(int), parameter.Value(Constants.PARAM_SIGNAL_PERIOD)));
            iStudy.Parameter.Add(Constants.PARAM_AVERAGE_TYPE, new ParameterValue(typeof(Constants.AverageType), parameter.Value(Constants.PARAM_SIGNAL_AVERAGE_TYPE)));
            iStudy.ValidateParamter();
            // A new empty window with room for one full period.
            _values = new List<float>(_period);
            return true;
        }

        /// <summary>
        /// Calculation
        /// </summary>
        public void Calculate()
        {
            // The window and the signal study are rebuilt here, so no values from earlier bars
            // remain in them.
            ValidateParamter();
            index = 1;
            ResultData[Constants.STUDY_RATE_OF_CHANGE] = new List<ResultData>();
            ResultData[Constants.STUDY_RATE_OF_CHANGE_SIGNAL] = new List<ResultData>();
            foreach (GraphDataItem item in Data)
            {
                Calculate(item);
                index++;
            }
        }

        /// <summary>
        /// Calculate the rate of change and its signal for one item
        /// </summary>
        /// <param name="item"></param>
        private void Calculate(GraphDataItem item)
        {
            _values.Add(item.Get(Input));
            // No value is produced until the window fills, so the first period - 1 bars give none.
            if (_values.Count == _period)
            {
                // This is the change from the oldest to the newest value in the window, as a
                // percentage. With period 3 and values 50, 52 and 55, it is (55 - 50) / 50 * 100 =
                // 10, covering period - 1 steps.
                float value = (_values[_period - 1] - _values[0]) / _values[0] * 100f;
                item.Value = value;
                iStudy.AddData(item);
                // Dropping the oldest value leaves the window one short, so each later bar refills
                // it and yields a value.
                _values.RemoveAt(0);
                resultData[Constants.STUDY_RATE_OF_CHANGE].Add(new ResultData(index, item.Time + "-" + item.Date, value));
                // A signal point is added only once the moving average has output, so the signal
                // list may start later than the rate list.
                if (iStudy.ResultData[iStudy.StudyKey].Count > 0)
                {
                    resultData[Constants.STUDY_RATE_OF_CHANGE_SIGNAL].Add(new ResultData(index, item.Time + "-" + item.Date, iStudy.LastValue));
                }
            }
        }

        /// <summary>
        /// Plotting on the Pane
        /// </summary>
        public void Plot()
        {

        }
    }

}
