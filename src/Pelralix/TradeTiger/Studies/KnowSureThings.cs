/*
 * Computes a weighted sum of four rate-of-change readings of an input value, plus a moving-average
 * signal line over that sum, one bar at a time. Calculate reloads the parameters through
 * ValidateParamter, clears the results and replays every stored bar through CalculateKSTStrategy.
 * AddData(GraphDataItem) pushes a single new bar through the same path. Each bar's value goes into
 * four rolling windows. Once they are full, the weighted value is stored under the KST key,
 * written to the bar's StudyValue and fed to a moving-average study, whose latest output is stored
 * under the HighestFirstLineBreak key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Studies
{
    public class KnowSureThings : IStudy
    {
        private string _StudyKey;
        private Parameters _modelParam;
        private List<GraphDataItem> _PriceData;
        /// <summary>
        /// Result lists keyed by output name; each entry carries the 1-based bar number, a "date
        /// time" label and the value.
        /// </summary>
        private Dictionary<string, List<ResultData>> _dicData;
        private List<float> aArry208PriceRoC;
        private List<float> aKnowIceImokus;
        private List<float> aKnowSureFishDSTs;
        private List<float> aRunKNDs;
        /// <summary>
        /// 1-based number of the bar being processed, stamped on each result so entries line up
        /// with bars rather than with positions in their own lists.
        /// </summary>
        private int _iLastIndex = 1;
        /// <summary>
        /// Window lengths for the four rate-of-change readings, read in ValidateParamter; a reading
        /// spans period minus one bar steps.
        /// </summary>
        private int _iLarry208PriceRoC;
        private int _iKnowIceImoku;
        private int _iKnowSureFishDST;
        private int _iRunKND;
        private string _Input;
        /// <summary>
        /// Moving-average study that turns the KST values into the signal line; a new one is
        /// created on every ValidateParamter call.
        /// </summary>
        private IStudy _objRequiredStudy;

        #region Constructor

        public KnowSureThings()
        {
            _StudyKey = Constants.StrategyName.KnowSureThings;
            _modelParam = new Parameters();
            _PriceData = new List<GraphDataItem>();
            _dicData = new Dictionary<string, List<ResultData>>();
            _dicData[Constants.StrategyName.KnowSureThings] = new List<ResultData>();
            _dicData[Constants.StrategyName.HighestFirstLineBreak] = new List<ResultData>();
            _dicData[Constants.StrategyName.KST] = new List<ResultData>();
        }

        #endregion


        #region Public Property

        public string StudyKey
        {
            get { return _StudyKey; }
        }

        public Parameters Parameter
        {
            get { return _modelParam; }
            set { _modelParam = value; }
        }

        public List<GraphDataItem> Data
        {
            get { return _PriceData; }
            set { _PriceData = value; }
        }

        public string Input
        {
            get { return _Input; }
            set { _Input = value; }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return _dicData; }
        }

        /// <summary>
        /// Returns the last KST value whatever key is passed, or 0 before the first one exists.
        /// </summary>
        public float LastValue(string key)
        {
            {
                if (ResultData[Constants.StrategyName.KST].Count > 0)
                    return ResultData[Constants.StrategyName.KST][ResultData[Constants.StrategyName.KST].Count - 1].Value;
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
        public Constants.StudyType Study { get; set; } = Constants.StudyType.KnowSureThings;
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }
        public bool HasResultData { get { return ResultData.Values.Any(list => list.Count > 0); } }
        public Dictionary<string, List<ResultData>> LastResultData { get { return StudyHelper.CloneResults(ResultData); } }
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get; set; }
        public void AddData(List<GraphDataItem> items) { Data.Clear(); if (items != null) Data.AddRange(items); Calculate(); }
        /// <summary>
        /// Replaces the newest bar and replays all bars; with an empty Data list the index is -1
        /// and the list indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public void UpdateData(GraphDataItem item) { Data[Data.Count - 1] = item; Calculate(); }
        public void Calculate(bool lastData) { Calculate(); }
        /// <summary>
        /// Empties the lists in place, so all three keys stay registered.
        /// </summary>
        public void ClearResultData() { foreach (List<ResultData> list in ResultData.Values) list.Clear(); }
        public bool IsProcessKey(string key) { return ResultData.ContainsKey(key); }
        public float NthPrevious(string key, int value) { return StudyRange.NthPrevious(ResultData, key, value); }
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal) { StudyRange.GetMinMaxValue(ResultData, startIndex, endIndex, out minVal, out maxVal); }
        /// <summary>
        /// Both give 0 until a KST value has been stored.
        /// </summary>
        public float MinValue
        {
            get { return ResultData[Constants.StrategyName.KST].Select(objResult => objResult.Value).DefaultIfEmpty(0).Min(); }
        }

        public float MaxValue
        {
            get { return ResultData[Constants.StrategyName.KST].Select(objResult => objResult.Value).DefaultIfEmpty(0).Max(); }
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Processes only the new bar, so earlier results are kept; ValidateParamter or Calculate
        /// must have run first, otherwise the windows and the signal study are null.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            lock (_PriceData)
            {
                _PriceData.Add(data);
                CalculateValue(data);
                _iLastIndex++;
            }
        }

        public float GetValueAt(string dateTime)
        {
            // Always returns 0 regardless of the time given.
            return 0;
        }


        public bool ValidateParamter()
        {
            this._Input = (string)_modelParam.GetValue(Constants.Parameters.SettingParameters.InputParameter.InputKey);
            // These casts throw if a stored value is not a boxed int.
            this._iLarry208PriceRoC = (int)_modelParam.GetValue(Constants.Parameters.Larry208PriceRoCKey);
            this._iKnowIceImoku = (int)_modelParam.GetValue(Constants.Parameters.KnowIceImokuKey);
            this._iKnowSureFishDST = (int)_modelParam.GetValue(Constants.Parameters.KnowSureFishDSTKey);
            this._iRunKND = (int)_modelParam.GetValue(Constants.Parameters.RunKNDKey);

            // The signal study reads each bar's StudyValue through StudyValueKey, which
            // CalculateKSTStrategy sets to the KST value before feeding the bar, so it averages
            // KST rather than the input; its period and average type come from the signal
            // parameters.
            _objRequiredStudy = StudyFactory.GetNewStudyInstance(Constants.StudyType.MovingAverage);
            bool result1 = _objRequiredStudy.Parameter.SetValue(Constants.Parameters.SettingParameters.InputParameter.InputKey, new ParameterValue(typeof(string), Constants.StudyValueKey));
            bool result2 = _objRequiredStudy.Parameter.SetValue(Constants.Parameters.SettingParameters.SmaPeriodKey, new ParameterValue(typeof(int), _modelParam.GetValue(Constants.Parameters.SignalPeriodKey)));
            bool result3 = _objRequiredStudy.Parameter.SetValue(Constants.Parameters.SettingParameters.AverageTypeKey, new ParameterValue(typeof(Constants.AverageType), _modelParam.GetValue(Constants.Parameters.SignalAverageTypeKey)));
            bool result4 = _objRequiredStudy.ValidateParamter();

            // Fresh empty windows; the period argument is only the initial capacity.
            aArry208PriceRoC = new List<float>(_iLarry208PriceRoC);
            aKnowIceImokus = new List<float>(_iKnowIceImoku);
            aKnowSureFishDSTs = new List<float>(_iKnowSureFishDST);
            aRunKNDs = new List<float>(_iRunKND);

            // True only when the signal study accepted all three settings and validated; the four
            // KST periods are not checked here.
            return result1 && result2 && result3 && result4;
        }



        /// <summary>
        /// This replays every stored bar from index 1. The rolling windows, the signal study and
        /// the result lists are rebuilt first, so running it again starts from the first bar.
        /// </summary>
        public void Calculate()
        {
            ValidateParamter();
            _dicData[Constants.StrategyName.KnowSureThings] = new List<ResultData>();
            _dicData[Constants.StrategyName.HighestFirstLineBreak] = new List<ResultData>();
            _dicData[Constants.StrategyName.KST] = new List<ResultData>();
            // Restarting at 1 gives replayed results the same bar numbers as the first pass.
            _iLastIndex = 1;
            foreach (GraphDataItem objItem in _PriceData)
            {
                CalculateValue(objItem);
                _iLastIndex++;
            }
        }

        public void Plot()
        {
        }


        private void CalculateValue(GraphDataItem objItem)
        {
            #region KnowSureThings

            CalculateKSTStrategy(objItem);

            #endregion KnowSureThings
        }

        
        #endregion

        #region Private Functions
        #region KnowSureThings

        private void CalculateKSTStrategy(GraphDataItem objItem)
        {
            // Every window gets the same value, so each holds the latest values up to its own
            // period.
            float fltValue = objItem.GetValue(_Input);

            aArry208PriceRoC.Add(fltValue);
            aKnowIceImokus.Add(fltValue);
            aKnowSureFishDSTs.Add(fltValue);
            aRunKNDs.Add(fltValue);

            // Each full window yields the percent change from its oldest to its newest value, e.g.
            // period 3 with 100, 102, 110 gives (110 - 100) / 100 * 100 = 10; an oldest value of 0
            // gives an infinite or NaN float rather than an exception.
            if (aArry208PriceRoC.Count == _iLarry208PriceRoC)
            {
                float fltLarry208PriceRoC = ((aArry208PriceRoC[_iLarry208PriceRoC - 1] - aArry208PriceRoC[0]) / aArry208PriceRoC[0]) * 100;

                // Inner windows are checked and trimmed only while the ones before them are full,
                // so a window shorter than the one before it grows past its period and never
                // matches again; KST appears only when the four periods do not decrease, first at
                // the bar numbered by the last period.
                if (aKnowIceImokus.Count == _iKnowIceImoku)
                {
                    float fltKnowIceImoku = ((aKnowIceImokus[_iKnowIceImoku - 1] - aKnowIceImokus[0]) / aKnowIceImokus[0]) * 100;
                    if (aKnowSureFishDSTs.Count == _iKnowSureFishDST)
                    {
                        float fltKnowSureFishDST = ((aKnowSureFishDSTs[_iKnowSureFishDST - 1] - aKnowSureFishDSTs[0]) / aKnowSureFishDSTs[0]) * 100;
                        if (aRunKNDs.Count == _iRunKND)
                        {
                            float fltRunKND = ((aRunKNDs[_iRunKND - 1] - aRunKNDs[0]) / aRunKNDs[0]) * 100;
                            // Weights 4, 3, 2, 1 divided by their sum 10, e.g. readings 10, 5, 0
                            // and -10 give (40 + 15 + 0 - 10) / 10 = 4.5.
                            float fltKST = ((fltLarry208PriceRoC * 4) + (fltKnowIceImoku * 3) + (fltKnowSureFishDST * 2) + (fltRunKND * 1)) / 10;
                            // Must be set before the bar goes to the signal study, which reads
                            // this field.
                            objItem.StudyValue = fltKST;

                            _objRequiredStudy.AddData(objItem);

                            //Store data for KST
                            _dicData[Constants.StrategyName.KST].Add(new ResultData(_iLastIndex, objItem.DateTime + " " + objItem.Time, fltKST));
                            // The signal line is stored only once the moving average has produced
                            // output, so it starts later than KST while using the same bar
                            // numbers.
                            if (_objRequiredStudy.ResultData[_objRequiredStudy.StudyKey].Count > 0)
                                _dicData[Constants.StrategyName.HighestFirstLineBreak].Add(new ResultData(_iLastIndex, objItem.DateTime + " " + objItem.Time, _objRequiredStudy.LastValue));

                            // Dropping the oldest value after use leaves period minus one values,
                            // so the next bar fills the window again.
                            aRunKNDs.RemoveAt(0);
                        }
                        aKnowSureFishDSTs.RemoveAt(0);
                    }
                    aKnowIceImokus.RemoveAt(0);
                }
                aArry208PriceRoC.RemoveAt(0);
            }
        }

        #endregion KnowSureThings

        #endregion Private Functions
    }
}
