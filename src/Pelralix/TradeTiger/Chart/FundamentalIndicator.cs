/*
 * Holds per-series result lists for a fundamental or rate-type chart study and answers value and
 * range queries over them. The constructor parses the study key into a study type and creates one
 * empty series, or two for the RBI plot, in both a list map and a by-index map. Results arrive in
 * the list map, and Calculate rebuilds the index map from it, keeping a reference to the lists as
 * the last results. GetMinMaxValue scans a window of data indexes across all series, under locks
 * on the map and on each list, to give the vertical range for drawing. ClearResultData empties
 * every series but keeps the keys, so the same instance can be filled again.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
    public class FundamentalIndicator : IStudy
    {


        #region variables

        /// <summary>
        /// Input items for the study; AddData(List) locks on this list through the Data property
        /// while replacing its contents.
        /// </summary>
        private List<GraphDataItem> datas = new List<GraphDataItem>();
        /// <summary>
        /// Series key to the outputs in arrival order; Calculate and GetMinMaxValue also lock on
        /// this map while they take their reference or copy.
        /// </summary>
        private Dictionary<string, List<ResultData>> resultData;
        /// <summary>
        /// Series key to outputs keyed by DataIndex, rebuilt by Calculate; it is left out of
        /// serialization, so it is null after deserialization until Calculate creates it again.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> varDicResultData;
        /// <summary>
        /// Set by Calculate to the same map object as resultData, not to a copy of its lists.
        /// </summary>
        private Dictionary<string, List<ResultData>> lastResultData;
        private Dictionary<string, List<ResultData>> varFundamentalResultData;
        private string varDisplayName;

        #endregion

        #region Ctor

        /// <summary>
        /// Enum.Parse throws when studyKey is not a StudyType name, so an unknown key fails here.
        /// Types that match no case start with no series, and then LastValue and NthPrevious throw
        /// for any key.
        /// </summary>
        public FundamentalIndicator(string studyKey,string studyName)
        {
            StudyKey = studyKey;
            StudyName = studyName;
            resultData = new Dictionary<string, List<ResultData>>();
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            switch ((Constants.StudyType)Enum.Parse(typeof(Constants.StudyType), studyKey))
            {

                // These four types key their single series by the study key itself rather than by
                // a named constant.
                case Constants.StudyType.IIndia50Plot:
                case Constants.StudyType.FundamentalFreeFloatPlot:
                case Constants.StudyType.FundamentalPBPlot:
                case Constants.StudyType.FundamentalPequityPlot:
                    resultData.Add(StudyKey,new List<ResultData>());
                    dicResultData.Add(StudyKey, new Dictionary<int, ResultData>());
                    break;

                case Constants.StudyType.RBIRepoPlot:
                    resultData.Add(StudyKey, new List<ResultData>());
                    dicResultData.Add(StudyKey, new Dictionary<int, ResultData>());
                    break;

                case Constants.StudyType.FundamentalROCEPlot:
                    resultData.Add(Constants.FundamentalROCEPlot, new List<ResultData>());
                    dicResultData.Add(Constants.FundamentalROCEPlot, new Dictionary<int, ResultData>());
                    break;
                case Constants.StudyType.HorizontalWeightPlot:
                    resultData.Add(Constants.HorizontalWeightPlot, new List<ResultData>());
                    dicResultData.Add(Constants.HorizontalWeightPlot, new Dictionary<int, ResultData>());
                    break;
                case Constants.StudyType.FundamentalROEPlot:
                    resultData.Add(Constants.FundamentalROEPlot, new List<ResultData>());
                    dicResultData.Add(Constants.FundamentalROEPlot, new Dictionary<int, ResultData>());
                    break;
                case Constants.StudyType.InterestPlot:
                    resultData.Add(Constants.InterestPlot, new List<ResultData>());
                    dicResultData.Add(Constants.InterestPlot, new Dictionary<int, ResultData>());
                    break;

                // The RBI plot keeps two series, an interest series and an RBI series, so range
                // and value queries see both keys.
                case Constants.StudyType.RBIPlot:
                    resultData.Add(Constants.InterestPlot, new List<ResultData>());
                    resultData.Add(Constants.RBIPlot, new List<ResultData>());
                    dicResultData.Add(Constants.InterestPlot, new Dictionary<int, ResultData>());
                    dicResultData.Add(Constants.RBIPlot, new Dictionary<int, ResultData>());
                    break;
            }
        }

        #endregion

        #region IStudy member

        /// <summary>
        /// Gets the study key.
        /// </summary>
        /// <value>The study key.</value>
        public string StudyKey { get; private set; }

        /// <summary>
        /// Gets the name of the study.
        /// </summary>
        /// <value>The name of the study.</value>
        public string StudyName { get; private set; }

        /// <summary>
        /// Adds the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void AddData(List<GraphDataItem> data)
        {
            // Any failure while copying is logged and not rethrown, so the caller sees no error.
            // Data may then hold only part of the new items.
            try
            {
                lock (Data)
                {
                    // Clearing first makes this a full replacement of the input, not an append.
                    Data.Clear();
                    Data.AddRange(data);                  
                }
            }
            catch (Exception ex)
            {
                GlobalServices.ClientCallbackLogger.LogError(GeneralEvents.Reference, null, ex.ToString());
            }
        }

        /// <summary>
        /// Adds the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void AddData(GraphDataItem data)
        {
            // Appends one item without clearing the items already held.
            datas.Add(data);
        }

        /// <summary>
        /// Calculates the specified last data.
        /// </summary>
        /// <param name="lastData">if set to <c>true</c> [last data].</param>
        public void Calculate(bool lastData)
        {
            // Only the reference is taken, so lastResultData and resultData name the same map and
            // later changes to the lists show through both.
            lock (resultData)
            {
                lastResultData = ResultData;
            }
            // Creates the index map again when it is null, for example after deserialization.
            if (dicResultData == null)
            {
                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            }
            try
            {
                foreach (KeyValuePair<string, List<ResultData>> res in ResultData)
                {
                    Dictionary<int, ResultData> item = new Dictionary<int, ResultData>();
                    foreach (ResultData data in res.Value)
                    {
                        // A DataIndex that occurs twice in one series makes Add throw. The catch
                        // below then logs it, that series keeps its old index map and later series
                        // are not rebuilt in this call.
                        item.Add(data.DataIndex, data);
                    }
                    // The finished map replaces the old entry for the key at once, so readers
                    // never see a half-built index for that key.
                    dicResultData[res.Key] = item;
                }
            }
            catch (Exception ex)
            {
                GlobalServices.ClientCallbackLogger.LogError(GeneralEvents.Reference, null, ex.ToString());
            }          
        }

        /// <summary>
        /// Does the same work as Calculate(bool): it takes the last-result reference and rebuilds
        /// every series' index map from the lists.
        /// </summary>
        public void Calculate()
        {
            lock (resultData)
            {
                lastResultData = ResultData;
            }
            if (dicResultData == null)
            {
                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            }
            try
            {
                foreach (KeyValuePair<string, List<ResultData>> res in ResultData)
                {
                    Dictionary<int, ResultData> item = new Dictionary<int, ResultData>();
                    foreach (ResultData data in res.Value)
                    {
                        item.Add(data.DataIndex, data);
                    }
                    dicResultData[res.Key] = item;
                }
            }
            catch (Exception ex)
            {
                GlobalServices.ClientCallbackLogger.LogError(GeneralEvents.Reference, null, ex.ToString());
            }
        }

        /// <summary>
        /// Clears the result data.
        /// </summary>
        public void ClearResultData()
        {
            // Lists and index maps are emptied in place, so the keys made by the constructor stay
            // and can be filled again.
            if (resultData != null)
            {
                foreach (List<ResultData> item in resultData.Values)
                {
                    item.Clear();
                }
            }
            if (dicResultData != null)
            {
                foreach (Dictionary<int, ResultData> item in dicResultData.Values)
                {
                    item.Clear();
                }
            }
            HasResultData = false;

        }

        /// <summary>
        /// Gets the error log.
        /// </summary>
        /// <value>The error log.</value>
        public string ErrorLog { get; set; }

        /// <summary>
        /// Gets the value at.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns></returns>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has result data.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has result data; otherwise, <c>false</c>.
        /// </value>
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        /// <value>The input.</value>
        public string Input { get; set; }

        /// <summary>
        /// Determines whether [is process key] [the specified key].
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///     <c>true</c> if [is process key] [the specified key]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsProcessKey(string key)
        {
            // Plain string equality, so a null ProcessKey matches only a null key.
            return ProcessKey == key;
        }

        /// <summary>
        /// Lasts the value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public float LastValue(string key)
        {
            // A key that is not in the map throws KeyNotFoundException. An empty series returns 0,
            // which the caller cannot tell apart from a real output of 0.
            if (resultData[key].Count > 0)
            {
                return resultData[key][resultData[key].Count - 1].Output;
            }
            return 0;
        }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        /// <value>The max value.</value>
        public float MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        /// <value>The min value.</value>
        public float MinValue { get; set; }

        /// <summary>
        /// Nthes the previous.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public float NthPrevious(string key, int value)
        {
            try
            {

                // A value of 0 gives the last output and 1 the one before it. For example, with
                // Count 5 and value 2 the index is 5 - 3 = 2, the third item. If Count is not
                // greater than value, the result is 0.
                if (resultData[key].Count > value)
                {
                    return resultData[key].ElementAt<ResultData>(resultData[key].Count - (value + 1)).Output;
                }
                return 0;
            }
            catch (ArgumentNullException)
            {
                return 0;
            }
            catch (ArgumentOutOfRangeException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public Parameters Parameter { get; set; }

        /// <summary>
        /// Plots this instance.
        /// </summary>
        public void Plot()
        {
        }

        /// <summary>
        /// Gets or sets the process key.
        /// </summary>
        /// <value>The process key.</value>
        public string ProcessKey { get; set; }

        /// <summary>
        /// Gets the result data.
        /// </summary>
        /// <value>The result data.</value>
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                return resultData;
            }
        }
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Before any Calculate call, an empty map is returned instead of null.
                Dictionary<string, List<ResultData>> result = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Global.ResultData>>();
                if (lastResultData != null)
                {
                    // The new map holds the same list objects, so callers can add or remove keys
                    // without affecting the study, but changes made inside a list are shared.
                    result = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Global.ResultData>>(lastResultData);
                }
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the study.
        /// </summary>
        /// <value>The study.</value>
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Validates the paramter.
        /// </summary>
        /// <returns></returns>
        public bool ValidateParamter()
        {
            return true;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public List<GraphDataItem> Data
        {
            get { return datas; }
        }

        /// <summary>
        /// Gets the name of the display.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName
        {
            get { return varDisplayName; }
        }

        /// <summary>
        /// Gets the display type.
        /// </summary>
        /// <value>The display type.</value>
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.SParate; }
        }

        /// <summary>
        /// Both outputs stay at -9999 when no series has a value in the window, so callers must
        /// treat -9999 as "no range". Otherwise the result is the smallest and largest of the
        /// per-series minimums and maximums. For example, series minimum and maximum pairs (3, 8)
        /// and (5, 12) give min 3 and max 12.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
           List<float> lstVal = new List<float>();
           Dictionary<string, List<ResultData>> lstResult = new Dictionary<string, List<ResultData>>();
           lock (resultData)
           {
               // Copying the map under the lock lets the loop run without holding that lock, even
               // if keys are added to resultData while it runs.
               lstResult = new Dictionary<string, List<ResultData>>(resultData);
           }
            foreach (KeyValuePair<string, List<ResultData>> item in lstResult)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        // Each series list is locked while it is filtered, so the list is not
                        // changed during the scan.
                        lock (item.Value)
                        {
                            List<ResultData> lstValueToProceed = new List<ResultData>();
                            if (item.Key == Constants.HorizontalWeightPlot)
                            {
                                // This series looks two indexes past endIndex, while the others
                                // look one past. With startIndex 10 and endIndex 20 it takes
                                // indexes 10 to 22, and the others take 10 to 21. Outputs of zero
                                // or less are dropped, so they never set the minimum.
                                lstValueToProceed = item.Value.ToList().Where(c => c.DataIndex>=startIndex && c.DataIndex <= endIndex+2).ToList();
                                int value=lstValueToProceed.RemoveAll(c => c.Output <= 0);
                            }
                            else if (item.Key == Constants.RBIRepoPlot)
                            {
                                lstValueToProceed = item.Value.ToList().Where(c => c.DataIndex >= startIndex && c.DataIndex <= endIndex + 1).ToList();
                                int value = lstValueToProceed.RemoveAll(c => c.Output <= 0);
                            }
                            else if (item.Key == Constants.IIndia50Plot || item.Key == Constants.FundamentalFreeFloatPlot || item.Key == Constants.FundamentalPBPlot || item.Key == Constants.FundamentalPequityPlot)
                            {
                                lstValueToProceed = item.Value.ToList().Where(c => c.DataIndex >= startIndex && c.DataIndex <= endIndex + 1).ToList();
                                int value = lstValueToProceed.RemoveAll(c => c.Output <= 0);
                            }
                            else
                            {
                                // Series not named above keep zero and negative outputs, so these
                                // can pull the minimum below zero.
                                lstValueToProceed = item.Value.ToList().Where(c => c.DataIndex >= startIndex && c.DataIndex <= endIndex+1).ToList();
                            }
                            if (lstValueToProceed != null)
                            {
                                if (lstValueToProceed.Count() > 0)
                                {
                                    // Each series adds its own minimum and maximum to the list,
                                    // and the final range is taken from these pairs below.
                                    lstVal.Add(lstValueToProceed.Min(c => c.Output));
                                    lstVal.Add(lstValueToProceed.Max(c => c.Output));
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // An error in one series is logged and that series is skipped. The range is
                    // still built from the other series.
                    GlobalServices.ClientCallbackLogger.LogError(GeneralEvents.Reference, this, ex.ToString());
                }
              
            }
            if (lstVal.Count > 0)
            {
                minVal = lstVal.Min();
                maxVal = lstVal.Max();
            }
        }

        /// <summary>
        /// Updates the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void UpdateData(GraphDataItem data)
        {
        }


        /// <summary>
        /// The attribute hides this property from design-time property grids, and the data sits in
        /// the field that is left out of serialization.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return varDicResultData; }
            set { varDicResultData = value; }
        }


        public Dictionary<string, List<ResultData>> FundamentalResultData
        {
            get { return varFundamentalResultData; }
        }
        #endregion
    }
}
