/*
 * Computes a relative strength index over the chosen input field, plus a signal line taken from an
 * inner study. Each bar's change from the previous value is split into a gain window and a loss
 * window. Once both hold iRSIPeriod entries, the first RSI uses plain means and later ones use
 * running smoothing. Each RSI value is written onto its bar, and the bar is then passed to the
 * inner study, whose newest value becomes a signal point. AddData only stores bars; results come
 * from Calculate, which revalidates and replays every stored bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Studies
{
    public class RelativeStrengthIndex : IStudy
    {
        string sStudyKey;
        Parameters sSpecialParameters;
        List<GraphDataItem> slGraphData;
        Dictionary<string, List<ResultData>> slResult;
        /// <summary>
        /// Gain per bar, zero on falling bars.
        /// </summary>
        List<float> slShortWindow;
        /// <summary>
        /// Loss per bar as a positive number, zero on rising bars.
        /// </summary>
        List<float> slLongWindow;

        Constants.AverageType eAverageType;
        /// <summary>
        /// iStartPeriod is the signal study's period, not the RSI period.
        /// </summary>
        int iRSIPeriod, iStartPeriod;
        string strInput;

        /// <summary>
        /// Previous input value; zero means no previous bar has been seen.
        /// </summary>
        float fLastClosingValue;
        /// <summary>
        /// Running average gain and loss carried from one RSI value to the next.
        /// </summary>
        float _AvgU, _AvgD;
        float _RSI;
        int iTemp = 1;

        /// <summary>
        /// Signal study built by the factory and configured with the input key SIGNAL.
        /// </summary>
        IStudy _SMAStudy;

        public RelativeStrengthIndex()
        {
            sStudyKey = Constants.STUDY_KEY_RSI;
            sSpecialParameters = new Parameters();
            slGraphData = new List<GraphDataItem>();
            slResult = new Dictionary<string, List<ResultData>>();
            slResult.Add(Constants.RESULT_KEY_RSI, new List<ResultData>());
            slResult.Add(Constants.RESULT_KEY_RSI_SIGNAL, new List<ResultData>());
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

        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                return slResult;
            }
        }

        /// <summary>
        /// Ignores the key and returns the newest RSI value, or 0 when none exists.
        /// </summary>
        public float LastValue(string key)
        {
            {
                if (slResult[Constants.RESULT_KEY_RSI].Count > 0)
                {
                    return (float)slResult[Constants.RESULT_KEY_RSI][slResult[Constants.RESULT_KEY_RSI].Count - 1].X2;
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
        public Constants.StudyType Study { get; set; } = Constants.StudyType.RelativeStrengthIndex;
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }
        public bool HasResultData { get { return ResultData.Values.Any(list => list.Count > 0); } }
        public Dictionary<string, List<ResultData>> LastResultData { get { return StudyHelper.CloneResults(ResultData); } }
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get; set; }
        public void AddData(List<GraphDataItem> items) { Data.Clear(); if (items != null) Data.AddRange(items); Calculate(); }
        public void UpdateData(GraphDataItem item) { Data[Data.Count - 1] = item; Calculate(); }
        public void Calculate(bool lastData) { Calculate(); }
        public void ClearResultData() { foreach (List<ResultData> list in ResultData.Values) list.Clear(); }
        public bool IsProcessKey(string key) { return ResultData.ContainsKey(key); }
        public float NthPrevious(string key, int value) { return StudyRange.NthPrevious(ResultData, key, value); }
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal) { StudyRange.GetMinMaxValue(ResultData, startIndex, endIndex, out minVal, out maxVal); }
        /// <summary>
        /// Minimum and maximum cover only the RSI series and give 0 when it is empty.
        /// </summary>
        public float MinValue
        {
            get
            {
                return slResult[Constants.RESULT_KEY_RSI].Select(M => (float)M.X2).DefaultIfEmpty(0).Min();
            }
        }
        public float MaxValue
        {
            get
            {
                return slResult[Constants.RESULT_KEY_RSI].Select(M => (float)M.X2).DefaultIfEmpty(0).Max();
            }
        }

        /// <summary>
        /// Stores the bar without computing; RSI values appear only after Calculate.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            lock (slGraphData)
            {
                slGraphData.Add(data);
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0.0f;
        }

        /// <summary>
        /// Reads the RSI period, the signal period and the signal average type, builds a new signal
        /// study from them and starts both windows empty. Because Calculate calls this, each
        /// recalculation uses a new signal study. It returns true in every case.
        /// </summary>
        public bool ValidateParamter()
        {
            strInput = (string)this.Parameter[Constants.INPUT_KEY];
            iRSIPeriod = (int)this.Parameter[Constants.SHORT_PERIOD];
            iStartPeriod = (int)this.Parameter[Constants.STARTING_PERIOD];
            eAverageType = (Constants.AverageType)this.Parameter[Constants.SIGNAL_AVERAGE_TYPE];

            _SMAStudy = StudyFactory.GetStudyClass(Constants.StudyType.I_SMA);
            _SMAStudy.Parameter.SetParameter(Constants.SHORT_PERIOD, iStartPeriod);
            _SMAStudy.Parameter.SetParameter(Constants.AVERAGE_TYPE, eAverageType);
            _SMAStudy.Parameter.SetParameter(Constants.INPUT_KEY, "SIGNAL");
            _SMAStudy.ValidateParamter();

            this.slShortWindow = new List<float>();
            this.slLongWindow = new List<float>();

            return true;
        }

        public void Calculate()
        {
            // The result lists are replaced and the windows, running averages and signal study are
            // rebuilt, so a second Calculate starts again from the first bar.
            iTemp = 1;
            // A zero previous value makes the first bar only set the baseline for the next
            // difference.
            fLastClosingValue = 0;
            _AvgU = 0;
            _AvgD = 0;
            _RSI = 0;
            this.ValidateParamter();

            this.slResult[Constants.RESULT_KEY_RSI] = new List<ResultData>();
            this.slResult[Constants.RESULT_KEY_RSI_SIGNAL] = new List<ResultData>();
            foreach (GraphDataItem gddData in slGraphData)
            {
                this.CalculateRSI(gddData);
                Interlocked.Increment(ref iTemp);
            }
        }

        public void Plot()
        {
        }

        #endregion

        /// <summary>
        /// With a period of 14 the first RSI appears on the 15th bar, since the first bar yields no
        /// difference.
        /// </summary>
        private void CalculateRSI(GraphDataItem gddData)
        {
            float fCurrentClosingValue = gddData.Value(strInput);
            // Zero also stands for no previous value, so after an input of exactly 0 the next bar
            // only sets the baseline again.
            if (fLastClosingValue == 0)
            {
                fLastClosingValue = fCurrentClosingValue;
            }
            else
            {
                float fDifference = (float)fCurrentClosingValue - fLastClosingValue;
                //only when the difference is positive that is when current close > last close
                //we have to take into account that value,because we are calculating the U i.e Up value
                if (fDifference >= 0)
                {
                    slShortWindow.Add(fDifference);
                    slLongWindow.Add(0);
                }
                //otherwise consider it as 0 and consider value only in D wich is Down value
                else
                {
                    slShortWindow.Add(0);
                    slLongWindow.Add(fDifference * -1);
                }
                fLastClosingValue = fCurrentClosingValue;
            }

            // Both windows grow together, so this fires when they reach the period. The oldest
            // entries are removed below, keeping the windows at period - 1 between bars.
            if (slShortWindow.Count == iRSIPeriod && slLongWindow.Count == iRSIPeriod)
            {
                //this is the first time and so we take simple average
                if (slResult[Constants.RESULT_KEY_RSI].Count == 0)
                {
                    //average the avg gains for the period of rsi time
                    _AvgU = slShortWindow.Average();
                    //average the avg losses for the period of rsi time
                    _AvgD = slLongWindow.Average();
                }
                //otherwise we calculate the averaga based on the formula
                // Avg. Gain = [(previous Avg. Gain) x 13 + current Gain] / 14. 
                // Avg. Loss = [(previous Avg. Loss) x 13 + current Loss] / 14.
                //generalising it, it becomes avg = [(prev Avg, Value) * (rsi-1) + (Xi (ith value) )] / n
                else
                {
                    // Index iRSIPeriod - 1 is the newest entry, so only the latest gain or loss
                    // enters the smoothing.
                    _AvgU = ((float)(_AvgU * (iRSIPeriod - 1)) + slShortWindow[iRSIPeriod - 1]) / iRSIPeriod;
                    _AvgD = ((float)(_AvgD * (iRSIPeriod - 1)) + slLongWindow[iRSIPeriod - 1]) / iRSIPeriod;
                }

                //whatecer value we get is according to the formula
                _RSI = 100 - (100 / (1 + (_AvgU / _AvgD)));

                // Example: mean gain 1 and mean loss 0.5 give a ratio of 2 and an RSI of 100 -
                // 100/3 ≈ 66.67. A zero mean loss makes the float ratio infinite and the RSI 100,
                // and zero for both gives NaN.
                gddData.RelativeStrengthIndex = _RSI;

                slResult[Constants.RESULT_KEY_RSI].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, _RSI));
                // The inner study gets the bar only after the bar's RSI field is set, and a signal
                // point is added only once the inner study has produced output.
                _SMAStudy.AddData(gddData);
                if (_SMAStudy.ResultData[_SMAStudy.StudyKey].Count > 0)
                {
                    slResult[Constants.RESULT_KEY_RSI_SIGNAL].Add(new ResultData(iTemp, gddData.DateTime + " " + gddData.Time, _SMAStudy.LastValue));
                }
                slLongWindow.RemoveAt(0);
                slShortWindow.RemoveAt(0);
            }
        }
    }
}
