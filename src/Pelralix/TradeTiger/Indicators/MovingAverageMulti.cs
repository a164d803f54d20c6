/*
 * Holds several named result series, each a string-keyed list of ResultData, and answers read
 * queries against them. Chart input arrives through AddData, which swaps the whole item list under
 * a lock. ResultData and LastResultData hand out the output of StudyHelper.CloneResults, or a new
 * empty dictionary when no series exist. NthPrevious and LastValue index from the end of one
 * series, while GetMinMaxValue scans every series over a bar-index window. Failed lookups are
 * logged through GeneralEvents.Reference.OnLogGenerated and answered with 0, so callers cannot
 * tell a stored zero from a failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Every field marked NonSerialized comes back null after binary deserialization, because field
    /// initializers do not run then. That includes m_lstGraphDataItem, so only input and the
    /// auto-property backing fields survive.
    /// </summary>
    [Serializable]
    public class MovingAverageMulti : IStudy
    {
        #region Input

        /// <summary>
        /// Backing store for Input, which the setter also writes into Parameter under the name
        /// "Input".
        /// </summary>
        private string input;

        #endregion Input

        #region ResultData

        /// <summary>
        /// Series name to ordered results, with the newest result last. NthPrevious, LastValue,
        /// ClearResultData and GetMinMaxValue all read this map.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> m_clResultData;

        /// <summary>
        /// Read only by LastResultData, which returns a cloned snapshot of it.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> m_clLastResultData;

        /// <summary>
        /// Per-series results keyed by an int. It is read and written only through the
        /// dicResultData property.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> m_dicResultData;

        #endregion ResultData

        #region Data

        /// <summary>
        /// This list instance is also the lock object in AddData, so it is cleared and refilled in
        /// place rather than replaced.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> m_lstGraphDataItem = new List<GraphDataItem>();

        #endregion Data

        #region Methods

        public MovingAverageMulti()
        {
        }

        #endregion Methods

        #region StudyKey

        public string StudyKey { get; set; }

        #endregion StudyKey

        #region Parameter

        public Parameters Parameter { get; set; }

        #endregion Parameter

        #region Data

        /// <summary>
        /// Returns the live list, not a copy, and takes no lock, so a reader can see it mid-refill
        /// while AddData runs.
        /// </summary>
        public List<GraphDataItem> Data
        {
            get
            {
                return m_lstGraphDataItem;
            }
        }
        /// <summary>
        /// Replaces the whole content rather than appending: passing an empty list leaves Data
        /// empty. The lock keeps the Clear and the AddRange together against other code that locks
        /// the same list.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            lock (m_lstGraphDataItem)
            {
                m_lstGraphDataItem.Clear();
                m_lstGraphDataItem.AddRange(dataItems);
            }
        }

        #endregion

        #region Input

        public string Input
        {
            get
            {
                return input;
            }
            set
            {
                // The field is written before Parameter.SetValue runs. If Parameter is null, the
                // setter throws after input has already changed.
                input = value;                
                Parameter.SetValue("Input", value);
            }
        }

        #endregion Input

        #region ResultData

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            // When m_clResultData is null, callers get a new empty dictionary rather than null.
            // Otherwise they get what CloneResults returns.
            get
            {
                Dictionary<string, List<ResultData>> dicTempResultData;

                dicTempResultData = new Dictionary<string, List<ResultData>>();

                if (m_clResultData != null)
                {
                    dicTempResultData = StudyHelper.CloneResults(m_clResultData);
                }

                return dicTempResultData;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            // Same null handling as ResultData, but reads m_clLastResultData.
            get
            {
                Dictionary<string, List<ResultData>> dicTempLastResultData;

                dicTempLastResultData = new Dictionary<string, List<ResultData>>();

                if (m_clLastResultData != null)
                {
                    dicTempLastResultData = StudyHelper.CloneResults(m_clLastResultData);
                }

                return dicTempLastResultData;
            }
        }

        #endregion ResultData

        #region Study

        public Constants.StudyType Study { get; set; }

        #endregion Study

        #region HasResilt

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        #endregion HasResilt

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Plain string equality, so two null keys count as a match.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return (ProcessKey == key);
        }

        public float NthPrevious(string key, int value)
        {
            // A missing key, a null map, or a negative value all land in the catch, which logs and
            // returns 0. For example, value -1 passes the Count check but asks for the index
            // Count, which ElementAt rejects.
            try
            {
                // A value equal to or larger than Count returns 0 without reading, so 0 also stands
                // for "not enough history".
                if (m_clResultData[key].Count > value)
                {
                    // The element at Count - (value + 1) is the value-th bar before the latest, so
                    // value 0 gives the last bar. Example: with 5 results and value 2, index 2 is
                    // read.
                    return (float)m_clResultData[key].ElementAt<ResultData>(m_clResultData[key].Count - (value + 1)).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerated(this, "NthPrevious() Exception :" + ex.Message);

                return 0;
            }
        }

        /// <summary>
        /// Gives the same result as NthPrevious(key, 0): the newest entry, or 0 for an empty
        /// series, a missing key or any exception.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (m_clResultData[key].Count > 0)
                {
                    return (float)m_clResultData[key].ElementAt<ResultData>((m_clResultData[key].Count) - 1).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerated(this, "LastValue() Exception :" + ex.Message);

                return 0;
            }
        }



        #region All unused variables

        #region DisplayName

        public string DisplayName
        {
            get { throw new Exception(); }
        }

        #endregion DisplayName

        #region DisplayType

        public Constants.DisplayType DisplayType
        {
            get { throw new Exception(); }
        }

        #endregion DisplayType

        #region StudyName

        public string StudyName
        {
            get { throw new Exception(); }
        }

        #endregion StudyName

        #region Parameter
        Parameters IStudy.Parameter
        {
            get
            {
                throw new Exception();
            }
            set
            {
                throw new Exception();
            }
        }

        #endregion Parameter

        #region Data
        List<GraphDataItem> IStudy.Data
        {
            get { throw new Exception(); }
        }

        public void AddData(GraphDataItem data)
        {
            throw new Exception();
        }

        #endregion Data

        #region Result
        public float MinValue
        {
            get { throw new Exception(); }
        }

        public float MaxValue
        {
            get { throw new Exception(); }
        }

        public float GetValueAt(string dateTime)
        {
            throw new Exception();
        }

        #endregion Result

        #region Validate

        public bool ValidateParamter()
        {
            throw new Exception();
        }

        #endregion Validate

        #region Calculate

        public void Calculate()
        { }

        public void Calculate(bool lastData)
        {
            throw new Exception();
        }

        #endregion Calculate

        #region Draw
        public void Plot()
        {
            throw new Exception();
        }

        #endregion Draw

        #region ResultData

        /// <summary>
        /// Empties each series but keeps its key, so later lookups of that key return 0 instead of
        /// failing. Clearing HasResultData makes GetMinMaxValue return its defaults right away.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (m_clResultData != null)
                {
                    foreach (List<ResultData> objResultDataList in m_clResultData.Values)
                    {
                        objResultDataList.Clear();
                    }
                }

                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerated(this, "Class MovingAverage Function ClearResultData() Exception :" + ex.Message);
            }
        }

        Dictionary<string, List<ResultData>> IStudy.ResultData
        {
            get { throw new Exception(); }
        }

        #endregion ResultData

        #region Study

        Constants.StudyType IStudy.Study
        {
            get
            {
                throw new Exception();
            }
            set
            {
                throw new Exception();
            }
        }

        #endregion Study


        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs stay -9999 when HasResultData is false, or when no series has a result
            // inside the window.
            minVal = -9999;
            maxVal = -9999;
            List<float> lstMinMaxVal = new List<float>();
            Dictionary<string, List<ResultData>> dicResultDataList = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
                return;

            // The map is cloned under its lock, and the scan then runs over the clone, so it does
            // not hold that lock while computing.
            lock (m_clResultData)
            {
                dicResultDataList = StudyHelper.CloneResults(m_clResultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> objItem in dicResultDataList)
            {
                try
                {
                    if (objItem.Value.Count > 0)
                    {
                        lock (objItem.Value)
                        {
                            // The upper bound is endIndex + 1, so one bar past endIndex is
                            // included. For example, startIndex 10 and endIndex 20 keep results
                            // with Index 10 through 21.
                            List<ResultData> lstobjVisibleResultData = ((List<ResultData>)objItem.Value.ToList()).Where(r => r.Index >= startIndex && r.Index <= endIndex + 1).ToList();

                            if (lstobjVisibleResultData != null)
                            {
                                if (lstobjVisibleResultData.Count() > 0)
                                {
                                    lstMinMaxVal.Add(lstobjVisibleResultData.Min(r => (float)r.Result));
                                    lstMinMaxVal.Add(lstobjVisibleResultData.Max(r => (float)r.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in one series is logged and that series is skipped, so the others
                    // still count toward the range.
                    GeneralEvents.Reference.OnLogGenerated(this, "MovingAverage GetMinMax() Exception :" + ex.Message);
                }
            }

            // Each series adds its own minimum and maximum, and the final answer is the smallest
            // and largest of those. For example, series ranges 2–5 and 3–8 give minVal 2 and
            // maxVal 8.
            if (lstMinMaxVal.Count() > 0)
            {
                minVal = lstMinMaxVal.Min();
                maxVal = lstMinMaxVal.Max();
            }
        }

        #endregion

        #region IStudy Members




        public void UpdateData(GraphDataItem data)
        {
            throw new Exception();
        }

        /// <summary>
        /// Unlike ResultData, this property returns and stores the reference itself with no
        /// cloning, so changes made by callers affect this object.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return m_dicResultData;
            }
            set
            {
                m_dicResultData = value;
            }
        }

        #endregion
    }
}
