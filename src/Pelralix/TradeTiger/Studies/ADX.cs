/*
 * Computes the average directional index for a series of bars, along with its plus and minus
 * directional lines, and keeps each line as its own list in ResultData. ValidateParamter must run
 * first: it reads the input, period and average type, and sets up a moving-average study that
 * later smooths the per-bar DX values. Calculate() clears every list and the smoothing study, then
 * replays each bar of Data through the private per-item Calculate, which carries running sums of
 * true range and directional moves from bar to bar. AddData for a single bar appends it and
 * processes only that bar, so state from earlier bars carries over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Studies
{
    public class ADX : IStudy
    {
        /// <summary>
        /// var declaration
        /// </summary>
        string _studykey = Constants.STUDY_ADX;
        /// <summary>
        /// Moving-average study created by ValidateParamter; it is fed each bar's DX through the
        /// bar's Value, and its latest output becomes the ADX line. It stays null until
        /// ValidateParamter runs.
        /// </summary>
        IStudy iStudy;
        Parameters parameter = new Parameters();
        List<GraphDataItem> data = new List<GraphDataItem>();
        Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
        Constants.AverageType _averageType;
        int _period;
        /// <summary>
        /// Input value of the prior bar; zero means there is no prior bar, so the next bar only
        /// records itself and adds no moves. A bar whose input is zero or below has the same effect
        /// on the bar after it.
        /// </summary>
        float _previousInput;
        GraphDataItem _previousItem;
        /// <summary>
        /// These per-bar lists grow by one for each bar after the first; only their first period
        /// entries are ever summed, and after that just the newest entry is read.
        /// </summary>
        List<float> _trueRanges;
        List<float> _plusMoves;
        List<float> _minusMoves;
        /// <summary>
        /// Smoothed sums carried from bar to bar once the period is reached; they feed the plus and
        /// minus lines.
        /// </summary>
        float _trueRangeSum;
        float _plusMoveSum;
        float _minusMoveSum;
        float _plusIndicator;
        float _minusIndicator;

        /// <summary>
        /// Constructor
        /// </summary>
        public ADX()
        {
            // The three result lists exist from construction, so lookups by these keys work before
            // any calculation.
            resultData.Add(Constants.STUDY_ADX_PLUS_DI, new List<ResultData>());
            resultData.Add(Constants.STUDY_ADX_MINUS_DI, new List<ResultData>());
            resultData.Add(_studykey, new List<ResultData>());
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
        /// Returns the last ADX value whatever key is passed, or 0 when no ADX value exists yet.
        /// </summary>
        public float LastValue(string key)
        {
            {
                if (ResultData[Constants.STUDY_ADX].Count > 0)
                {
                    return ResultData[Constants.STUDY_ADX][ResultData[Constants.STUDY_ADX].Count - 1].Value;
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
        public Constants.StudyType Study { get; set; } = Constants.StudyType.AverageDirectionalIndex;
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }
        public bool HasResultData { get { return ResultData.Values.Any(list => list.Count > 0); } }
        public Dictionary<string, List<ResultData>> LastResultData { get { return StudyHelper.CloneResults(ResultData); } }
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get; set; }
        /// <summary>
        /// Replaces the bar list with the given items, or empties it on null, and recomputes
        /// everything from the first bar.
        /// </summary>
        public void AddData(List<GraphDataItem> items) { Data.Clear(); if (items != null) Data.AddRange(items); Calculate(); }
        /// <summary>
        /// Overwrites the newest bar and recomputes the whole series; the bar list needs at least
        /// one item, as index Count - 1 is out of range when it is empty.
        /// </summary>
        public void UpdateData(GraphDataItem item) { Data[Data.Count - 1] = item; Calculate(); }
        public void Calculate(bool lastData) { Calculate(); }
        public void ClearResultData() { foreach (List<ResultData> list in ResultData.Values) list.Clear(); }
        public bool IsProcessKey(string key) { return ResultData.ContainsKey(key); }
        public float NthPrevious(string key, int value) { return StudyRange.NthPrevious(ResultData, key, value); }
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal) { StudyRange.GetMinMaxValue(ResultData, startIndex, endIndex, out minVal, out maxVal); }
        /// <summary>
        /// The range is taken from the ADX line only, not from the plus and minus lines, and is 0
        /// when that line is empty.
        /// </summary>
        public float MinValue
        {
            get
            {
                if (ResultData[Constants.STUDY_ADX].Count == 0)
                {
                    return 0;
                }
                return ResultData[Constants.STUDY_ADX].Min(x => x.Value);
            }
        }
        public float MaxValue
        {
            get
            {
                if (ResultData[Constants.STUDY_ADX].Count == 0)
                {
                    return 0;
                }
                return ResultData[Constants.STUDY_ADX].Max(x => x.Value);
            }
        }

        /// <summary>
        /// One-based position of the next bar, stamped on each result; Calculate() resets it to 1,
        /// and it advances after each bar.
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
                // Only the new bar is processed, relying on the running sums and previous bar left
                // by earlier calls.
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
            _averageType = (Constants.AverageType)this.Parameter.Value(Constants.PARAM_AVERAGE_TYPE);
            // The smoothing study reads the Value field that the per-item Calculate writes, and
            // uses this study's period and average type.
            iStudy = Library.GetStudy(Constants.StudyType.MOVING_AVERAGE);
            iStudy.Parameter.Add(Constants.PARAM_INPUT, new ParameterValue(typeof(string), Constants.STUDY_VALUE));
            iStudy.Parameter.Add(Constants.PARAM_PERIOD, new ParameterValue(typeof(int), _period));
            iStudy.Parameter.Add(Constants.PARAM_AVERAGE_TYPE, new ParameterValue(typeof(Constants.AverageType), _averageType));
            iStudy.ValidateParamter();
            return true;
        }

        /// <summary>
        /// Calculation
        /// </summary>
        public void Calculate()
        {
            _plusMoves = new List<float>(_period);
            _minusMoves = new List<float>(_period);
            _trueRanges = new List<float>(_period);
            ResultData[Constants.STUDY_ADX_PLUS_DI] = new List<ResultData>();
            ResultData[Constants.STUDY_ADX_MINUS_DI] = new List<ResultData>();
            ResultData[_studykey] = new List<ResultData>();
            _previousInput = 0f;
            _previousItem = null;
            // Clearing and recalculating the smoothing study empties its history, so a rebuilt
            // series does not average in DX values from an earlier run.
            if (iStudy != null)
            {
                iStudy.Data.Clear();
                iStudy.Calculate();
            }
            index = 1;
            foreach (GraphDataItem item in Data)
            {
                Calculate(item);
                index++;
            }
        }

        /// <summary>
        /// Plotting on the Pane
        /// </summary>
        public void Plot()
        {

        }

        /// <summary>
        /// Calculate the directional indicators and the index for one item
        /// </summary>
        /// <param name="item"></param>
        private void Calculate(GraphDataItem item)
        {
            float input = item.Get(Input);
            // The first bar, with no previous input, only records itself as the previous bar.
            if (_previousInput > 0f)
            {
                _trueRanges.Add(TrueRange(item.High, item.Low, _previousInput));
                _plusMoves.Add(PlusMove(item.High, item.Low, _previousItem));
                _minusMoves.Add(MinusMove(item.High, item.Low, _previousItem));
                if (_trueRanges.Count >= _period)
                {
                    // While the smoothing study has no bars yet, the sums start as plain totals of
                    // the first period entries. After that, each bar drops one period's share of
                    // the sum and adds its newest value. For example, period 14, a sum of 140 and
                    // a new true range of 12 give 140 / 14 * 13 + 12 = 142.
                    if (iStudy.Data.Count == 0)
                    {
                        _trueRangeSum = _trueRanges.Sum();
                        _plusMoveSum = _plusMoves.Sum();
                        _minusMoveSum = _minusMoves.Sum();
                    }
                    else
                    {
                        _trueRangeSum = _trueRangeSum / _period * (_period - 1) + _trueRanges[_trueRanges.Count - 1];
                        _plusMoveSum = _plusMoveSum / _period * (_period - 1) + _plusMoves[_plusMoves.Count - 1];
                        _minusMoveSum = _minusMoveSum / _period * (_period - 1) + _minusMoves[_minusMoves.Count - 1];
                    }
                    // Each line is the smoothed move as a percentage of the smoothed true range;
                    // for example, a plus sum of 30 over a true-range sum of 120 gives 25.
                    _plusIndicator = 100f * (_plusMoveSum / _trueRangeSum);
                    _minusIndicator = 100f * (_minusMoveSum / _trueRangeSum);
                    resultData[Constants.STUDY_ADX_PLUS_DI].Add(new ResultData(index, item.Time + "-" + item.Date, _plusIndicator));
                    resultData[Constants.STUDY_ADX_MINUS_DI].Add(new ResultData(index, item.Time + "-" + item.Date, _minusIndicator));
                    // Both the spread and the total are cut to whole numbers before dividing. For
                    // example, lines of 30.7 and 10.2 give 20 over 40, so 50. A total that
                    // truncates to zero gives zero.
                    float difference = (int)Math.Abs(_plusIndicator - _minusIndicator);
                    float total = (int)(_plusIndicator + _minusIndicator);
                    float value = total > 0f ? 100f * (difference / total) : 0f;
                    // The DX is written into the bar itself because the smoothing study reads its
                    // input from the bar's Value.
                    item.Value = value;
                    iStudy.AddData(item);
                    // An ADX point is added only once the smoothing study has produced output, so
                    // the ADX list can start later and be shorter than the two directional lists.
                    if (iStudy.ResultData[iStudy.StudyKey].Count > 0)
                    {
                        resultData[Constants.STUDY_ADX].Add(new ResultData(index, item.Time + "-" + item.Date, iStudy.LastValue));
                    }
                }
            }
            // The previous bar and input are kept even for bars that produce no result, so each
            // bar compares with its immediate predecessor.
            _previousItem = item;
            _previousInput = input;
        }

        /// <summary>
        /// Largest of the high-low range and the distances to the previous value
        /// </summary>
        private static float TrueRange(float high, float low, float previous)
        {
            // For example, high 10, low 8 and previous 11 give ranges of 2, 1 and 3, so the result
            // is 3. The previous value is the chosen input of the prior bar, not necessarily its
            // close.
            List<float> ranges = new List<float>();
            ranges.Add(high - low);
            ranges.Add(Math.Abs(high - previous));
            ranges.Add(Math.Abs(low - previous));
            return ranges.Max();
        }

        /// <summary>
        /// Upward directional movement
        /// </summary>
        private static float PlusMove(float high, float low, GraphDataItem previous)
        {
            // A move counts only when the rise in high beats the fall in low, and equal amounts
            // give 0 to both sides. For example, a high of 105 against 102 and a low of 99 against
            // 100 give a plus move of 3 and a minus move of 0.
            if (high - previous.High > previous.Low - low)
            {
                return Math.Max(high - previous.High, 0f);
            }
            return 0f;
        }

        /// <summary>
        /// Downward directional movement
        /// </summary>
        private static float MinusMove(float high, float low, GraphDataItem previous)
        {
            // Mirror of PlusMove: the fall in low must strictly exceed the rise in high, and a
            // negative fall is clamped to 0.
            if (previous.Low - low > high - previous.High)
            {
                return Math.Max(previous.Low - low, 0f);
            }
            return 0f;
        }
    }

}
