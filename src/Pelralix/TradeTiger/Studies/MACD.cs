/*
 * Builds a MACD line and a signal line from two inner studies supplied through the parameters.
 * Each bar goes to both inner studies, and once the long one has output, the short study's last
 * value minus the long study's last value becomes a MACD point. The signal line smooths those
 * points with the method picked by the average type: plain moving average, exponential seeded by a
 * simple average, double (triangular) average, volatility-adaptive exponential, or linearly
 * weighted average. ValidateParamter must run first; bars then arrive one at a time through
 * AddData, or Calculate replays all stored bars. A shared one-based counter stamps every point and
 * also serves as the MMA weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Studies
{
    public class MACD : IStudy
    {
        string sStudyKey;
        Parameters sSpecialParameters;
        List<GraphDataItem> slGraphData;
        Dictionary<string, List<ResultData>> slResult;
        /// <summary>
        /// Rolling window of recent MACD points; under MMA it holds each point multiplied by its
        /// weight instead.
        /// </summary>
        List<float> slShortWindow;

        Constants.AverageType eAverageType;
        /// <summary>
        /// iEnvelopePeriod is used only by VMA, as the length of both of its windows.
        /// </summary>
        int iShortPeriod, iEnvelopePeriod;
        string strInput;
        /// <summary>
        /// Second window: under VMA it holds the moving averages of the first window, under MMA the
        /// weights matching the first window's entries.
        /// </summary>
        List<float> slEnvelopeWindow;
        /// <summary>
        /// Smoothing factor 2 / (period + 1); a period of 9 gives 0.2.
        /// </summary>
        float fAvgQty;
        /// <summary>
        /// Complement of the smoothing factor, 0.8 for a period of 9.
        /// </summary>
        float fAvgGain;
        /// <summary>
        /// Running signal value for EMA and WMA; zero means the signal has not yet been seeded from
        /// a first simple average.
        /// </summary>
        float fAvgLoss;
        /// <summary>
        /// Volatility ratio of the previous window, the base against which WMA scales its smoothing
        /// factor.
        /// </summary>
        float fVolatility;
        /// <summary>
        /// One-based counter written as the X position of every result point and used as the MMA
        /// weight.
        /// </summary>
        int iTemp = 1;
        /// <summary>
        /// Short and long inner studies taken from the parameters; a MACD point is the short one's
        /// last value minus the long one's.
        /// </summary>
        IStudy sMACD, _EMAStudy;

        /// <summary>
        /// Only the two result series are created here; the inner studies and windows stay unset
        /// until ValidateParamter runs.
        /// </summary>
        public MACD()
        {
            sStudyKey = Constants.STUDY_KEY_MACD;
            sSpecialParameters = new Parameters();
            slGraphData = new List<GraphDataItem>();
            slResult = new Dictionary<string, List<ResultData>>();
            slResult.Add(Constants.RESULT_KEY_MACD_SIGNAL, new List<ResultData>());
            slResult.Add(Constants.RESULT_KEY_MACD, new List<ResultData>());
        }

        #region IStudy Members


        public string StudyKey
        {
            get
            {
                return sStudyKey;
            }
        }

        public Parameters Parameter
        {
            get
            {
                return sSpecialParameters;
            }
            set
            {
                sSpecialParameters = value;
            }
        }

        public List<GraphDataItem> Data
        {
            get
            {
                return slGraphData;
            }
            set
            {
                slGraphData = value;
            }
        }

        public string Input
        {
            get
            {
                return strInput;
            }
            set
            {
                strInput = value;
            }
        }

        /// <summary>
        /// Ignores the key and returns the newest MACD-line value, or 0 while no point exists.
        /// </summary>
        public float LastValue(string key)
        {
            {
                if (slResult[Constants.RESULT_KEY_MACD].Count > 0)
                {
                    return (float)slResult[Constants.RESULT_KEY_MACD][slResult[Constants.RESULT_KEY_MACD].Count - 1].X2;
                }
                else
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
        public Constants.StudyType Study { get; set; } = Constants.StudyType.MACD;
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }
        /// <summary>
        /// True as soon as either series holds a point.
        /// </summary>
        public bool HasResultData { get { return ResultData.Values.Any(list => list.Count > 0); } }
        public Dictionary<string, List<ResultData>> LastResultData { get { return StudyHelper.CloneResults(ResultData); } }
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get; set; }
        /// <summary>
        /// Replaces the stored bars with the given list, treating null as empty, and then
        /// recomputes.
        /// </summary>
        public void AddData(List<GraphDataItem> items) { Data.Clear(); if (items != null) Data.AddRange(items); Calculate(); }
        /// <summary>
        /// Overwrites the newest bar and recomputes; with no stored bars the index is -1 and the
        /// list throws.
        /// </summary>
        public void UpdateData(GraphDataItem item) { Data[Data.Count - 1] = item; Calculate(); }
        public void Calculate(bool lastData) { Calculate(); }
        public void ClearResultData() { foreach (List<ResultData> list in ResultData.Values) list.Clear(); }
        public bool IsProcessKey(string key) { return ResultData.ContainsKey(key); }
        public float NthPrevious(string key, int value) { return StudyRange.NthPrevious(ResultData, key, value); }
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal) { StudyRange.GetMinMaxValue(ResultData, startIndex, endIndex, out minVal, out maxVal); }
        /// <summary>
        /// Minimum and maximum cover the MACD line only, not the signal, and fall back to 0 when it
        /// is empty.
        /// </summary>
        public float MinValue
        {
            get
            {
                return slResult[Constants.RESULT_KEY_MACD].Select(M => (float)M.X2).DefaultIfEmpty(0).Min();
            }
        }
        public float MaxValue
        {
            get
            {
                return slResult[Constants.RESULT_KEY_MACD].Select(M => (float)M.X2).DefaultIfEmpty(0).Max();
            }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                return slResult;
            }
        }

        /// <summary>
        /// Incremental path: the bar goes to both inner studies first so their last values include
        /// it, and then one signal step runs for the chosen method. The MMA branch leaves the
        /// counter alone because CalculateMMA advances it itself. The lock on the bar list
        /// serializes concurrent callers of this method.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            lock (slGraphData)
            {
                sMACD.AddData(data);
                _EMAStudy.AddData(data);
                slGraphData.Add(data);

                switch (this.eAverageType)
                {
                    case Constants.AverageType.SMA:
                        this.CalculateSMA(data);
                        Interlocked.Increment(ref iTemp);
                        break;
                    case Constants.AverageType.EMA:
                        this.CalculateEMA(data);
                        Interlocked.Increment(ref iTemp);
                        break;
                    case Constants.AverageType.MMA:
                        this.CalculateMMA(data);
                        break;
                    case Constants.AverageType.WMA:
                        this.CalculateWMA(data);
                        Interlocked.Increment(ref iTemp);
                        break;
                    case Constants.AverageType.VMA:
                        this.CalculateVMA(data);
                        Interlocked.Increment(ref iTemp);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns 0 for any argument.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0.0f;
        }

        /// <summary>
        /// Must run before AddData or Calculate, because it fetches the inner studies and allocates
        /// the windows. Both inner studies are given this study's input key and are then validated.
        /// It returns true in every case.
        /// </summary>
        public bool ValidateParamter()
        {
            strInput = (string)this.Parameter[Constants.INPUT_KEY];
            iShortPeriod = (int)this.Parameter[Constants.SHORT_PERIOD];
            this.eAverageType = (Constants.AverageType)this.Parameter[Constants.AVERAGE_TYPE];

            sMACD = (IStudy)this.Parameter[Constants.MACD_SHORT_STUDY];
            sMACD.Parameter.SetParameter(Constants.INPUT_KEY, strInput);
            sMACD.ValidateParamter();

            _EMAStudy = (IStudy)this.Parameter[Constants.MACD_LONG_STUDY];
            _EMAStudy.Parameter.SetParameter(Constants.INPUT_KEY, strInput);
            _EMAStudy.ValidateParamter();

            slShortWindow = new List<float>(iShortPeriod);
            switch (this.eAverageType)
            {
                case Constants.AverageType.EMA:
                    // With a period of 9 the factor is 0.2 and the complement 0.8; a zero running
                    // value marks the signal as unseeded.
                    fAvgQty = (float)2 / (iShortPeriod + 1);
                    fAvgGain = 1 - fAvgQty;
                    fAvgLoss = 0;
                    break;
                case Constants.AverageType.VMA:
                    int iCount;
                    // VMA averages twice: the period is rounded up to odd, halved and increased by
                    // one, so a period of 9 gives windows of 5 and a period of 10 gives windows of
                    // 6.
                    if (iShortPeriod % 2 != 0)
                        iCount = iShortPeriod;
                    else
                        iCount = iShortPeriod + 1;
                    iEnvelopePeriod = iCount / 2 + 1;
                    slShortWindow = new List<float>(iEnvelopePeriod);
                    slEnvelopeWindow = new List<float>(iEnvelopePeriod);
                    break;
                case Constants.AverageType.WMA:
                    // Same base factor as EMA; WMA later scales it by the change in volatility.
                    fAvgQty = (float)2 / (iShortPeriod + 1);
                    fAvgGain = 1 - fAvgQty;
                    fAvgLoss = 0;
                    break;
                case Constants.AverageType.MMA:
                    slEnvelopeWindow = new List<float>(iShortPeriod);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Batch path: resets the first window and the counter, then feeds every stored bar to both
        /// inner studies and runs one signal step per bar, as AddData does for a single bar.
        /// </summary>
        public void Calculate()
        {
            slShortWindow = new List<float>(iShortPeriod);
            //reset the counter
            iTemp = 1;

            switch (this.eAverageType)
            {
                case Constants.AverageType.SMA:
                    foreach (GraphDataItem o in slGraphData)
                    {
                        sMACD.AddData(o);
                        _EMAStudy.AddData(o);
                        this.CalculateSMA(o);
                        Interlocked.Increment(ref iTemp);
                    }
                    break;
                case Constants.AverageType.EMA:
                    foreach (GraphDataItem o in slGraphData)
                    {
                        sMACD.AddData(o);
                        _EMAStudy.AddData(o);
                        this.CalculateEMA(o);
                        Interlocked.Increment(ref iTemp);
                    }
                    break;
                case Constants.AverageType.VMA:
                    // VMA needs a fresh second window, sized as in ValidateParamter.
                    slShortWindow = new List<float>(iEnvelopePeriod);
                    slEnvelopeWindow = new List<float>(iEnvelopePeriod);
                    foreach (GraphDataItem o in slGraphData)
                    {
                        sMACD.AddData(o);
                        _EMAStudy.AddData(o);
                        this.CalculateVMA(o);
                        Interlocked.Increment(ref iTemp);
                    }
                    break;
                case Constants.AverageType.WMA:
                    foreach (GraphDataItem o in slGraphData)
                    {
                        sMACD.AddData(o);
                        _EMAStudy.AddData(o);
                        this.CalculateWMA(o);
                        Interlocked.Increment(ref iTemp);
                    }
                    break;
                case Constants.AverageType.MMA:
                    // MMA needs a fresh weight window; the counter is advanced inside CalculateMMA
                    // rather than in this loop.
                    slEnvelopeWindow = new List<float>(iShortPeriod);
                    foreach (GraphDataItem o in slGraphData)
                    {
                        sMACD.AddData(o);
                        _EMAStudy.AddData(o);
                        this.CalculateMMA(o);
                    }
                    break;
            }
        }

        public void Plot()
        {
        }

        #endregion

        /// <summary>
        /// Simple-average signal: each MACD point enters the window, and once it holds iShortPeriod
        /// points their mean becomes a signal point and the oldest is dropped. With a period of 9
        /// the first signal comes with the ninth MACD point.
        /// </summary>
        private void CalculateSMA(GraphDataItem gddData)
        {
            // No MACD point is made until the long study has output, so the counter can run ahead
            // of the points.
            if (_EMAStudy.ResultData[_EMAStudy.StudyKey].Count > 0)
            {
                float fLastValue = sMACD.LastValue - _EMAStudy.LastValue;
                slShortWindow.Add(fLastValue);

                slResult[Constants.RESULT_KEY_MACD].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fLastValue));

                if (slShortWindow.Count == iShortPeriod)
                {
                    slResult[Constants.RESULT_KEY_MACD_SIGNAL].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, slShortWindow.Average()));
                    slShortWindow.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Exponential signal seeded by a simple average: the first iShortPeriod MACD points are
        /// averaged into the seed, which is smoothed with the current point on that same bar. After
        /// that, every point goes straight to AddEMASignal.
        /// </summary>
        private void CalculateEMA(GraphDataItem gddData)
        {
            if (_EMAStudy.ResultData[_EMAStudy.StudyKey].Count > 0)
            {
                float fLastValue = sMACD.LastValue - _EMAStudy.LastValue;
                slResult[Constants.RESULT_KEY_MACD].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fLastValue));

                if (fAvgLoss == 0)
                {
                    slShortWindow.Add(fLastValue);
                    if (slShortWindow.Count == iShortPeriod)
                    {
                        fAvgLoss = slShortWindow.Average();
                        slShortWindow.Clear();
                        this.AddEMASignal(gddData, fLastValue);
                    }
                }
                else
                {
                    this.AddEMASignal(gddData, fLastValue);
                }
            }
        }

        /// <summary>
        /// Exponential step, new = value × factor + complement × previous. With factor 0.2,
        /// previous 1.0 and value 2.0 the result is 1.2, which becomes the next previous value.
        /// </summary>
        private void AddEMASignal(GraphDataItem gddData, float fValue)
        {
            fValue = fValue * fAvgQty + fAvgGain * fAvgLoss;
            fAvgLoss = fValue;
            slResult[Constants.RESULT_KEY_MACD_SIGNAL].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fValue));
        }

        /// <summary>
        /// Double-average signal: the first window's mean feeds the second window, and the mean of
        /// that window is the signal point. With windows of 5 the first signal arrives with the
        /// ninth MACD point.
        /// </summary>
        private void CalculateVMA(GraphDataItem gddData)
        {
            // This checks the long study's StudyKey as the other methods do.
            if (_EMAStudy.ResultData[_EMAStudy.StudyKey].Count > 0)
            {
                float fLastValue = sMACD.LastValue - _EMAStudy.LastValue;
                slResult[Constants.RESULT_KEY_MACD].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fLastValue));
                slShortWindow.Add(fLastValue);

                if (slShortWindow.Count == iEnvelopePeriod)
                {
                    slEnvelopeWindow.Add(slShortWindow.Average());
                    slShortWindow.RemoveAt(0);

                    if (slEnvelopeWindow.Count == iEnvelopePeriod)
                    {
                        slResult[Constants.RESULT_KEY_MACD_SIGNAL].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, slEnvelopeWindow.Average()));
                        slEnvelopeWindow.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Adaptive exponential signal: the first full window seeds the signal with its mean and
        /// records its volatility ratio. Later points use a smoothing factor scaled by how that
        /// ratio has changed.
        /// </summary>
        private void CalculateWMA(GraphDataItem gddData)
        {
            if (_EMAStudy.ResultData[_EMAStudy.StudyKey].Count > 0)
            {
                float fLastValue = sMACD.LastValue - _EMAStudy.LastValue;
                slResult[Constants.RESULT_KEY_MACD].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fLastValue));

                slShortWindow.Add(fLastValue);

                if (fAvgLoss == 0)
                {
                    if (slShortWindow.Count == iShortPeriod)
                    {
                        fAvgLoss = slShortWindow.Average();
                        // The volatility ratio is the window's range over the sum of absolute
                        // steps between neighbours; for [1, 3, 2] that is 2 / 3.
                        fVolatility = (slShortWindow.Max() - slShortWindow.Min()) / this.SumOfDifferences();
                        slResult[Constants.RESULT_KEY_MACD_SIGNAL].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fAvgLoss));
                        slShortWindow.RemoveAt(0);
                    }
                }
                else
                {
                    this.AddWMASignal(gddData, fLastValue);
                }
            }
        }

        /// <summary>
        /// Scales the base factor by current over previous volatility, so a ratio rising from 0.5
        /// to 1.0 doubles it, then applies an exponential step. The window is trimmed afterwards so
        /// it holds iShortPeriod - 1 entries between bars.
        /// </summary>
        private void AddWMASignal(GraphDataItem gddData, float fValue)
        {
            float fCurrentVolatility = (slShortWindow.Max() - slShortWindow.Min()) / this.SumOfDifferences();
            float fAdaptiveQty = fAvgQty * (fCurrentVolatility / fVolatility);
            fAvgLoss = fValue * fAdaptiveQty + (1 - fAdaptiveQty) * fAvgLoss;
            fVolatility = fCurrentVolatility;
            slResult[Constants.RESULT_KEY_MACD_SIGNAL].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fAvgLoss));
            slShortWindow.RemoveAt(0);
        }

        /// <summary>
        /// Adds the absolute differences of all adjacent pairs in the first window. The loop covers
        /// pairs starting up to the third-to-last index and the final add covers the last pair, so
        /// n entries give n - 1 terms. Needs at least two entries.
        /// </summary>
        private float SumOfDifferences()
        {
            List<float> slDifferences = new List<float>();
            int i = 0;
            while (i < slShortWindow.Count - 2)
            {
                slDifferences.Add(Math.Abs(slShortWindow[i] - slShortWindow[i + 1]));
                i++;
            }
            slDifferences.Add(Math.Abs(slShortWindow[slShortWindow.Count - 2] - slShortWindow[slShortWindow.Count - 1]));
            return slDifferences.Sum();
        }

        /// <summary>
        /// Linearly weighted signal: each point is stored multiplied by its counter value, and the
        /// counter itself goes into the second window. The signal is the product sum over the
        /// weight sum, so values a, b, c at weights 1, 2, 3 give (a + 2b + 3c) / 6.
        /// </summary>
        private void CalculateMMA(GraphDataItem gddData)
        {
            if (_EMAStudy.ResultData[_EMAStudy.StudyKey].Count > 0)
            {
                float fLastValue = sMACD.LastValue - _EMAStudy.LastValue;
                slResult[Constants.RESULT_KEY_MACD].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fLastValue));

                slShortWindow.Add(fLastValue * iTemp);
                slEnvelopeWindow.Add(iTemp);

                if (slShortWindow.Count == iShortPeriod)
                {
                    float fWeightedValue = slShortWindow.Sum() / slEnvelopeWindow.Sum();
                    slResult[Constants.RESULT_KEY_MACD_SIGNAL].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, fWeightedValue));
                    slShortWindow.RemoveAt(0);
                    slEnvelopeWindow.RemoveAt(0);
                }
                // The counter advances only for bars that produced a point, so the weights follow
                // points rather than bars.
                Interlocked.Increment(ref iTemp);
            }
        }
    }
}
