using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Studies
{
    /// <summary>
    /// Represents the Stochastic Study.
    /// </summary>
    public class Stochastic : IStudy
    {

        #region Variable Declaration
        private string _StudyKey;
        private Parameters _modelParam;
        private int _iLastIndex = 1;
        /// <summary>
        /// Moving average study objects; the first smooths the %K value,
        /// the second smooths the output of the first.
        /// </summary>
        private IStudy _objSMAHigh;
        /// <summary>
        /// The two moving averages are chained. The second one's input is the first one's output,
        /// not the raw %K.
        /// </summary>
        private IStudy _objSMALow;
        private List<GraphDataItem> _PriceData;
        private Dictionary<string, List<ResultData>> _dicData;
        /// <summary>
        /// These hold the highs and lows of the current stochastic window, oldest first.
        /// </summary>
        private List<float> aHighs;
        private List<float> aLows;
        private Constants.AverageType AverageType;
        private int iLookBackPeriod;
        private int iSmaPeriod;
        private int iStochPeriod;

        private string _Input;

        #endregion

        #region Constructor

        public Stochastic()
        {
            _StudyKey = Constants.Studies.StudyKeys.StochasticStudy;
            _modelParam = new Parameters();
            _PriceData = new List<GraphDataItem>();
            _dicData = new Dictionary<string, List<ResultData>>();
            _dicData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey] = new List<ResultData>();
            _dicData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[2].OutputKey] = new List<ResultData>();
            aHighs = new List<float>();
            aLows = new List<float>();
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
            get { return this._Input; }
            set { this._Input = value; }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return this._dicData; }
        }

        /// <summary>
        /// This returns the last value of the first smoothed line, or 0 when there is none yet.
        /// </summary>
        public float LastValue(string key)
        {
            {
                if (this.ResultData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey].Count > 0)
                    return this.ResultData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey][this.ResultData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey].Count - 1].Value;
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
        public Constants.StudyType Study { get; set; } = Constants.StudyType.Stochastic;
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
        /// Both give 0 until a smoothed value exists.
        /// </summary>
        public float MinValue
        {
            get { return ResultData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey].Select(objResult => objResult.Value).DefaultIfEmpty(0).Min(); }
        }

        public float MaxValue
        {
            get { return ResultData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey].Select(objResult => objResult.Value).DefaultIfEmpty(0).Max(); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add the data to the object list. This will be used to feed the study with live data.
        /// </summary>
        /// <param name="data"></param>
        public void AddData(GraphDataItem data)
        {
            lock (_PriceData)
            {
                _PriceData.Add(data);
            }
        }

        /// <summary>
        /// Returns the value of study at the specified time.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Validates the paramter and should get initialized before using this object.
        /// </summary>
        /// <returns></returns>
        public bool ValidateParamter()
        {
            this._Input = (string)_modelParam.GetValue(Constants.Parameters.SettingParameters.InputParameter.InputKey);
            this.iSmaPeriod = (int)_modelParam.GetValue(Constants.Parameters.SettingParameters.SmaPeriodKey);
            this.AverageType = (Constants.AverageType)_modelParam.GetValue(Constants.Parameters.SettingParameters.AverageTypeKey);
            this.iLookBackPeriod = (int)_modelParam.GetValue(Constants.Parameters.SettingParameters.LookBackPeriodKey);
            this.iStochPeriod = (int)_modelParam.GetValue(Constants.Parameters.SettingParameters.StochPeriodKey);

            /*
             * Initialize the Simple Moving Average Study object with the
             * necesary parameters.
             */
            _objSMAHigh = StudyFactory.GetNewStudyInstance(Constants.StudyType.MovingAverage);
            bool result1 = _objSMAHigh.Parameter.SetValue(Constants.Parameters.SettingParameters.SmaPeriodKey, new ParameterValue(typeof(int), iSmaPeriod));
            bool result2 = _objSMAHigh.Parameter.SetValue(Constants.Parameters.SettingParameters.AverageTypeKey, new ParameterValue(typeof(Constants.AverageType), AverageType));
            bool result14 = _objSMAHigh.Parameter.SetValue(Constants.Parameters.SettingParameters.InputParameter.InputKey, new ParameterValue(typeof(string), Constants.StudyValueKey));
            bool result20 = _objSMAHigh.ValidateParamter();

            /*
             * Initialize the Simple Moving Average Study object with the
             * necesary parameters.
             */
            _objSMALow = StudyFactory.GetNewStudyInstance(Constants.StudyType.MovingAverage);
            bool result5 = _objSMALow.Parameter.SetValue(Constants.Parameters.SettingParameters.SmaPeriodKey, new ParameterValue(typeof(int), iSmaPeriod));
            bool result6 = _objSMALow.Parameter.SetValue(Constants.Parameters.SettingParameters.AverageTypeKey, new ParameterValue(typeof(Constants.AverageType), AverageType));
            bool result15 = _objSMALow.Parameter.SetValue(Constants.Parameters.SettingParameters.InputParameter.InputKey, new ParameterValue(typeof(string), Constants.StudyValueKey));
            bool result21 = _objSMALow.ValidateParamter();

            aHighs = new List<float>();
            aLows = new List<float>();
            return true;
        }

        /// <summary>
        /// This method will load the object with the end of day pricing data.
        /// </summary>
        public void Calculate()
        {
            // The output lists and windows are rebuilt, so repeated calls recompute from scratch.
            // The moving-average studies are rebuilt as well, so they start empty.
            _iLastIndex = 1;
            _objSMAHigh = NewSmoothingStudy();
            _objSMALow = NewSmoothingStudy();

            _dicData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey] = new List<ResultData>();
            _dicData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[2].OutputKey] = new List<ResultData>();

            aHighs = new List<float>();
            aLows = new List<float>();

            // Each bar is processed in stored order, and the index advances even for bars that
            // produce no output.
            lock (_PriceData)
            {
                foreach (GraphDataItem objItem in _PriceData)
                {
                    CalculateValue(objItem);
                    _iLastIndex++;
                }
            }
        }

        /// <summary>
        /// Calculate the study at a specified time.
        /// </summary>
        private void CalculateValue(GraphDataItem objItem)
        {
            /*
             * Get the current input, low and high values from the price dataset.
             */
            float fltClosePrice = objItem.GetValue(_Input);
            float fltLowPrice = objItem.GetValue(Constants.LowPrice);
            float fltHighPrice = objItem.GetValue(Constants.HighPrice);

            /*
             * Add the high and low values to their lists respectively.
             */
            aHighs.Add(fltHighPrice);
            aLows.Add(fltLowPrice);

            /*
             * Proceed with the calculation only once the stochastic period
             * is filled, hence excluding the initial nan values.
             */
            if (aHighs.Count == iStochPeriod)
            {
                float num8 = fltClosePrice - aLows.Min();
                float num9 = aHighs.Max() - aLows.Min();
                // Raw %K: where the input sits in the window's range, as a percent. For example,
                // close 15, low 10, high 20 gives 50. A flat window (high equals low) has no
                // range and produces no value.
                if (num9 == 0f)
                {
                    aLows.RemoveAt(0);
                    aHighs.RemoveAt(0);
                    return;
                }
                float A2 = 100f * (num8 / num9);

                // StudyValue carries %K into the first moving average, and is then overwritten
                // with that average's output to feed the second one.
                objItem.StudyValue = A2;
                _objSMAHigh.AddData(objItem);

                if (_objSMAHigh.ResultData[_objSMAHigh.StudyKey].Count > 0)
                {
                    // Output 1 starts only once the first average has a value. Output 2 starts
                    // only once the second average has also filled, so it always lags output 1.
                    ResultData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[1].OutputKey].Add(new ResultData(_iLastIndex, objItem.DateTime + " " + objItem.Time, _objSMAHigh.LastValue));
                    objItem.StudyValue = _objSMAHigh.LastValue;
                    _objSMALow.AddData(objItem);
                    if (_objSMALow.ResultData[_objSMALow.StudyKey].Count > 0)
                        ResultData[Constants.Parameters.SettingParameters.OutputParameter.OutputParameters[2].OutputKey].Add(new ResultData(_iLastIndex, objItem.DateTime + " " + objItem.Time, _objSMALow.LastValue));
                }
                aLows.RemoveAt(0);
                aHighs.RemoveAt(0);
                return;
            }
            // Before the stochastic window fills, only the lows list is capped at iLookBackPeriod.
            // The highs list keeps growing.
            if (aLows.Count == iLookBackPeriod)
            {
                aLows.RemoveAt(0);
            }
        }

        private IStudy NewSmoothingStudy()
        {
            IStudy objStudy = StudyFactory.GetNewStudyInstance(Constants.StudyType.MovingAverage);
            objStudy.Parameter.SetValue(Constants.Parameters.SettingParameters.SmaPeriodKey, new ParameterValue(typeof(int), iSmaPeriod));
            objStudy.Parameter.SetValue(Constants.Parameters.SettingParameters.AverageTypeKey, new ParameterValue(typeof(Constants.AverageType), AverageType));
            objStudy.Parameter.SetValue(Constants.Parameters.SettingParameters.InputParameter.InputKey, new ParameterValue(typeof(string), Constants.StudyValueKey));
            objStudy.ValidateParamter();
            return objStudy;
        }

        public void Plot()
        {
           
        }

        #endregion
    }
}
