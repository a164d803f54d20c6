namespace Pelralix.TradeTiger.WpfChart
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;

    /// <summary>
    /// Placeholder study: values are supplied from outside, so AddData, Calculate and Plot do
    /// nothing.
    /// </summary>
    [Serializable]
    public class FundamentalIndicator : IStudy
    {
        /// <summary>
        /// DataBuffer for storing Indicator data points
        /// </summary>
        private Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// Initializes a new instance of the <see cref="FundamentalIndicator" /> class.
        /// </summary>
        /// <param name="studyKey">The study key.</param>
        /// <param name="studyName">Name of the study.</param>
        public FundamentalIndicator(string studyKey, string studyName)
        {
            this.StudyKey = studyKey;
            this.StudyName = studyName;

            /* Method used for instance */
            this.resultData = new Dictionary<string, List<ResultData>>();
            // Enum.Parse is case-sensitive and throws if studyKey is not a GraphType name. Any
            // other GraphType gets an empty series dictionary.
            MyConstant.GraphType graphtype = (MyConstant.GraphType)Enum.Parse(typeof(MyConstant.GraphType), studyKey);

            switch (graphtype)
            {
                case MyConstant.GraphType.FUNDAMENTAL:
                    // A fundamental study stores its series under its own study name; the buy/sell
                    // kinds use fixed series names.
                    this.resultData.Add(this.StudyName, new List<ResultData>());
                    break;
                case MyConstant.GraphType.ADRBUYSELL:
                    this.resultData.Add("RANGEHIGH", new List<ResultData>());
                    break;
                case MyConstant.GraphType.MACDBUYSELL:
                    this.resultData.Add("SBR1", new List<ResultData>());
                    break;
                case MyConstant.GraphType.SRSIBUYSELL:
                    this.resultData.Add("SRSI1", new List<ResultData>());
                    break;
                case MyConstant.GraphType.CCIBUYSELL:
                    this.resultData.Add("SSR1", new List<ResultData>());
                    this.resultData.Add("SSR2", new List<ResultData>());
                    break;
            }
        }

        #region "Properties"

        /// <summary>
        /// Study KEY
        /// </summary>
        /// <value>The study key.</value>
        public string StudyKey
        {
            get;
            private set;
        }

        /// <summary>
        /// Name of Study
        /// </summary>
        /// <value>The name of the study.</value>
        public string StudyName
        {
            get;
            private set;
        }

        /// <summary>
        /// This is a separate auto-property. It is not backed by resultData, and ResultData never
        /// returns it.
        /// </summary>
        public Dictionary<string, List<ResultData>> FundamentalResultData
        {
            get;
            set;
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Entry point for adding Fresh Data Point.
        /// </summary>
        /// <param name="data">The data.</param>
        public void AddData(GraphDataItem data)
        {
        }

        public void AddData(List<GraphDataItem> data = null)
        {
        }

        public void UpdateData(GraphDataItem data)
        {
        }

        /// <summary>
        /// The values are supplied whole, so the last results are the results.
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                return this.resultData;
            }
        }

        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get;
            set;
        }

        /// <summary>
        /// The lowest and highest value of every series between the two indexes; both are 0 when
        /// the range holds no value.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            List<float> values = this.resultData.Values.SelectMany(series => series).Where(item => item.Index >= startIndex && item.Index <= endIndex).Select(item => item.Result).ToList();
            minVal = values.Count > 0 ? values.Min() : 0;
            maxVal = values.Count > 0 ? values.Max() : 0;
        }

        /// <summary>
        /// Calculate indicator based data indicator parameters.
        /// </summary>
        /// <param name="lastData">if set to <c>true</c> [last data].</param>
        public void Calculate(bool lastData)
        {
        }

        /// <summary>
        /// Calculate Indicator based on available parameter
        /// </summary>
        public void Calculate()
        {
        }

        /// <summary>
        /// Clears the result data.
        /// </summary>
        public void ClearResultData()
        {
            // Series are emptied but their keys are kept, so LastValue and NthPrevious still find
            // the key and return 0.
            if (this.resultData != null)
            {
                // Clears the contents of the list used for storing fewer number of data points
                foreach (var item in this.resultData.Values)
                {
                    // Clear the item present in the list
                    item.Clear();
                }
            }

            // HasResultData is never set to true in this class.
            this.HasResultData = false;
        }

        /// <summary>
        /// Gets or sets the Error log.
        /// </summary>
        /// <value>The error log.</value>
        public string ErrorLog
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the value at.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns></returns>
        public float GetValueAt(string dateTime)
        {
            // Always 0, whatever the date; values are not looked up by time.
            return 0;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="FundamentalIndicator"/> has result data.
        /// </summary>
        ///
        /// <value>
        ///   <c>true</c> if [has result data]; otherwise, <c>false</c>.
        /// </value>
        public bool HasResultData
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        /// <value>The input.</value>
        public string Input
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether the specified key is process key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the specified key is process key; otherwise, <c>false</c>.
        /// </returns>
        public bool IsProcessKey(string key)
        {
            return string.Equals(this.StudyKey, key);
        }

        /// <summary>
        /// Method used for return last value for key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public float LastValue(string key)
        {
            // An unknown key throws KeyNotFoundException; an empty series gives 0.
            if (this.resultData[key].Count > 0)
            {
                return (float)this.resultData[key].ElementAt(this.resultData[key].Count - 1).Result;
            }

            return 0;
        }

        /// <summary>
        /// Gets the max value.
        /// </summary>
        /// <value>The max value.</value>
        public float MaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the min value.
        /// </summary>
        /// <value>The min value.</value>
        public float MinValue
        {
            get;
            set;
        }

        /// <summary>
        /// Method used for find the prevoius the value from current value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public float NthPrevious(string key, int value)
        {
            // The value 0 gives the last point. For example, with 5 points and value 1, the index
            // is 5 - 2 = 3. When value is not less than the count, the result is 0.
            if (this.resultData[key].Count > value)
            {
                return (float)this.resultData[key].ElementAt(this.resultData[key].Count - (value + 1)).Result;
            }

            return 0;
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public Parameters Parameter
        {
            get;
            set;
        }

        /// <summary>
        /// Plots this instance.
        /// </summary>
        public void Plot()
        {
        }

        /// <summary>
        /// Gets or sets the process Key.
        /// </summary>
        /// <value>The process key.</value>
        public string ProcessKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the result data container.
        /// </summary>
        /// <value>The result data.</value>
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                return this.resultData;
            }
        }

        /// <summary>
        /// Gets or sets the study type.
        /// </summary>
        /// <value>The study.</value>
        public Constants.StudyType Study
        {
            get;
            set;
        }

        /// <summary>
        /// Method called for check parameter.
        /// </summary>
        /// <returns></returns>
        public bool ValidateParamter()
        {
            return true;
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public List<GraphDataItem> Data
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the display.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the type of the display.
        /// </summary>
        /// <value>The type of the display.</value>
        public Constants.DisplayType DisplayType
        {
            get
            {
                // Always drawn in its own pane, whatever Study is set to.
                return Constants.DisplayType.OffChart;
            }
        }
        #endregion
    }
}
