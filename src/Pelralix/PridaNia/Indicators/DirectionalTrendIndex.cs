/*
 * Computes a directional trend study from price bars and keeps the results as a list of ResultData
 * keyed by study name. For each bar, a signed directional move is taken from the changes in high
 * and low against the previous bar. Two three-stage chains of MovingAverage studies then smooth
 * that move and its absolute value, using the R, S and U periods and average types. The output is
 * 100 times the ratio of the two final averages. ValidateParamter must run before any calculation
 * because it builds the six averages. Bars come in either as a full list that Calculate() walks,
 * or one at a time through AddData(GraphDataItem), with the shared index field counting bar
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Pelralix.PridaNia.Global;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.PridaNia.Indicators
{
    /// <summary>
    /// Serializable, but the bar list and the result dictionaries are NonSerialized, so after
    /// deserialization they come back null and the constructor does not run to rebuild them.
    /// </summary>
    [Serializable]
    public class DirectionalTrendIndex : IStudy
    {
        #region Declarations

        /// <summary>
        /// Holds the computed series, keyed by series name; CalculateSingleData appends only to the
        /// StudyName entry.
        /// </summary>
        [NonSerializedAttribute]
        private Dictionary<string, List<ResultData>> dicResultDataList;
        /// <summary>
        /// After each Calculate call this points at the same dictionary object as
        /// dicResultDataList, not a snapshot of it.
        /// </summary>
        [NonSerializedAttribute]
        private Dictionary<string, List<ResultData>> dicLastResultData;

        /// <summary>
        /// The six parameter fields are the ones StudyName is built from; ValidateParamter loads
        /// them from Parameter through the public setters.
        /// </summary>
        private int rPeriod;
        private Constants.AverageType rAvgType;
        private int sPeriod;
        private Constants.AverageType sAvgType;
        private int uPeriod;
        private Constants.AverageType uAvgType;


        /// <summary>
        /// Signed chain: R smooths the raw move, S smooths R's latest value, and U smooths S's
        /// latest value, giving the numerator of the ratio.
        /// </summary>
        private IStudy tempRHMLMvgAvgE;
        private IStudy tempSHMLMvgAvgE;
        private IStudy tempUHMLMvgAvgE;

        /// <summary>
        /// Absolute chain with the same periods and types as the signed chain, fed the absolute
        /// move, giving the denominator.
        /// </summary>
        private IStudy tempRAbsHMLMvgAvgE;
        private IStudy tempSAbsHMLMvgAvgE;
        private IStudy tempUAbsHMLMvgAvgE;
        /// <summary>
        /// Backing field for the dicResultData property, excluded from serialization.
        /// </summary>
        [NonSerializedAttribute]
        private Dictionary<string, Dictionary<int, ResultData>> dictResultData;


        #endregion

        #region Constructors

        /// <summary>
        /// Sets the fixed identity values and creates empty containers; parameters and moving
        /// averages are still unset until ValidateParamter runs.
        /// </summary>
        public DirectionalTrendIndex()
        {
            Study = Constants.StudyType.DirectionalTrendIndex;
            StudyKey = "DTI";
            DisplayName = "Directional Trend Index";
            Parameter = new Parameters();
            data = new List<GraphDataItem>();
            dicResultDataList = new Dictionary<string, List<ResultData>>();
            // StudyName is computed from the six parameter fields, so this key reflects their
            // values at construction time.
            dicResultDataList.Add(StudyName, new List<ResultData>());
            dicResultDataList.Add("DTINEW", new List<ResultData>());

        }

        #endregion

        #region IStudy Members

        [Browsable(false)]
        public string StudyKey { get; private set; }


        [Browsable(false)]
        public Parameters Parameter { get; set; }

        #region Data

        /// <summary>
        /// Position of the next bar in data; it starts at 1 because the first bar only serves as
        /// the previous bar for the second. Between calls it equals data.Count once Calculate() has
        /// walked the list.
        /// </summary>
        private int index = 1;

        [NonSerializedAttribute]
        private List<GraphDataItem> data = new List<GraphDataItem>();
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return data; }
        }


        /// <summary>
        /// Replaces the bar list under its lock without calculating anything and without resetting
        /// index; Calculate() resets index when it walks the new list.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - AddData()" + " : " + ex.ToString());
            }
        }


        #endregion

        #region Input

        [Browsable(false)]
        public string Input { get; set; }

        #endregion

        #region ResultData

        /// <summary>
        /// Returns the result of StudyHelper.CloneResults on the live dictionary, or an empty
        /// dictionary when the field is null, as after deserialization.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {

                Dictionary<string, List<ResultData>> dicData = new Dictionary<string, List<ResultData>>();
                if (dicResultDataList != null)
                {


                    dicData = StudyHelper.CloneResults(dicResultDataList);
                }
                return dicData;
            }
        }

        /// <summary>
        /// Same pattern as ResultData, reading dicLastResultData, which is null until the first
        /// Calculate call.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dicData = new Dictionary<string, List<ResultData>>();
                if (dicLastResultData != null)
                {

                    dicData = StudyHelper.CloneResults(dicLastResultData);
                }
                return dicData;
            }

        }

        #endregion

        #region ErrorLog

        [Browsable(false)]
        public string ErrorLog { get; set; }

        #endregion

        #region StudyName

      
        /// <summary>
        /// Builds "DTI(" followed by the first letter of each average type's enum name and each
        /// period, in R, S, U order. For periods 14, 5 and 3 this gives "DTI(a,14,b,5,c,3)", where
        /// a, b and c are those first letters.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder strStudyName = new StringBuilder();
                StringBuilder str;
                str = strStudyName.Append("DTI").Append("(")
                        .Append(RAvgType.ToString().Substring(0, 1)).Append(",")
                        .Append(RPeriod).Append(",")
                        .Append(SAvgType.ToString().Substring(0, 1)).Append(",")
                        .Append(SPeriod).Append(",")
                        .Append(UAvgType.ToString().Substring(0, 1)).Append(",")
                        .Append(UPeriod).Append(")");

                return str.ToString();
            }
        }

        #endregion

        #region DisplayName

        [Browsable(false)]
        public string DisplayName { get; private set; }



        #endregion

        #region RPeriod

        [Category("Parameters"), Description("R-Day period")]
        public int RPeriod
        {
            get
            {
                return rPeriod;
            }
            set
            {
                rPeriod = value;

                // Each setter also writes the value back into Parameter, so Parameter must be
                // non-null; the constructor guarantees that.
                Parameter.SetValue(Constants.RPeriod, value);
            }
        }

        #endregion

        #region RAvgType

        [Category("Parameters"), Description("R-Day Type")]
        public Constants.AverageType RAvgType
        {
            get { return rAvgType; }
            set
            {
                rAvgType = value;
                Parameter.SetValue(Constants.RAvgType, value);
            }
        }

        #endregion

        #region SPeriod

        [Category("Parameters"), Description("S-Day period")]
        public int SPeriod
        {
            get
            {
                return sPeriod;
            }
            set
            {
                sPeriod = value;

                Parameter.SetValue(Constants.SPeriod, value);
            }

        }

        #endregion

        #region SAvgType

        [Category("Parameters"), Description("S-Day Type")]
        public Constants.AverageType SAvgType
        {
            get { return sAvgType; }
            set
            {
                sAvgType = value;
                Parameter.SetValue(Constants.SAvgType, value);
            }
        }

        #endregion

        #region UPeriod

        [Category("Parameters"), Description("U-Day period")]
        public int UPeriod
        {
            get
            {
                return uPeriod;
            }
            set
            {
                uPeriod = value;

                Parameter.SetValue(Constants.UPeriod, value);
            }

        }

        #endregion

        #region UAvgType

        [Category("Parameters"), Description("U-Day Type")]
        public Constants.AverageType UAvgType
        {
            get { return uAvgType; }
            set
            {
                uAvgType = value;
                Parameter.SetValue(Constants.UAvgType, value);
            }
        }

        #endregion

        #region HasResultData

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        #endregion

        #region ProcessKey

        [Browsable(false)]
        public string ProcessKey { get; set; }

        #endregion

        #region DisplayType

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        #endregion

        #region StudyType

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        #endregion

        #region IStudy Members

        /// <summary>
        /// Returns the newest Result in the named series, or 0 when the series is empty; an unknown
        /// key throws KeyNotFoundException, which is logged and also yields 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (dicResultDataList[key].Count() > 0)
                {
                    return dicResultDataList[key][(dicResultDataList[key].Count()) - 1].Result;
                }
                return 0.0F;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - LastValue" + " : " + ex.ToString());
                return 0.0F;
            }
        }

        #endregion


        /// <summary>
        /// Enumerable.Min throws InvalidOperationException on an empty series, and nothing here
        /// catches it, so callers should check HasResultData first; MaxValue behaves the same way.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return dicResultDataList[StudyName].Min(m => m.Result);
            }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return dicResultDataList[StudyName].Max(m => m.Result);
            }
        }

        #region IStudy Members

        /// <summary>
        /// Always returns 0 whatever the date string.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0F;
        }

        /// <summary>
        /// ProcessKey must be set before this is called, since Equals is invoked on it.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return ProcessKey.Equals(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                // A value of 0 returns the last item and 1 the one before it. A value of Count
                // or more returns 0.
                if (dicResultDataList[key].Count() > value)
                {
                    return dicResultDataList[key].ElementAt((dicResultDataList[key].Count()) - (value + 1)).Result;
                }
                return 0.0F;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - NthPrevious" + " : " + ex.ToString());
                return 0.0F;
            }
        }

        /// <summary>
        /// Reads the six values from Parameter, where a missing entry or a failed cast lands in the
        /// catch and returns false. It then builds fresh moving averages, so calling it again
        /// discards any smoothing state from earlier bars.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                RPeriod = (int)Parameter.GetValue(Constants.RPeriod);
                RAvgType = (Constants.AverageType)(Parameter.GetValue(Constants.RAvgType));

                SPeriod = (int)Parameter.GetValue(Constants.SPeriod);
                SAvgType = (Constants.AverageType)(Parameter.GetValue(Constants.SAvgType));

                UPeriod = (int)Parameter.GetValue(Constants.UPeriod);
                UAvgType = (Constants.AverageType)(Parameter.GetValue(Constants.UAvgType));

                // Every average gets the same Input constant and its own period and type, then
                // validates its own parameters.
                tempRHMLMvgAvgE = new MovingAverage();
                tempRHMLMvgAvgE.Parameter.Add("Input", new Param(typeof(string), Constants.DEFAULT_ADED));
                tempRHMLMvgAvgE.Parameter.Add("AvgPeriod", new Param(typeof(Int32), RPeriod));
                tempRHMLMvgAvgE.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), RAvgType));
                tempRHMLMvgAvgE.ValidateParamter();

                tempSHMLMvgAvgE = new MovingAverage();
                tempSHMLMvgAvgE.Parameter.Add("Input", new Param(typeof(string), Constants.DEFAULT_ADED));
                tempSHMLMvgAvgE.Parameter.Add("AvgPeriod", new Param(typeof(Int32), SPeriod));
                tempSHMLMvgAvgE.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), SAvgType));
                tempSHMLMvgAvgE.ValidateParamter();

                tempUHMLMvgAvgE = new MovingAverage();
                tempUHMLMvgAvgE.Parameter.Add("Input", new Param(typeof(string), Constants.DEFAULT_ADED));
                tempUHMLMvgAvgE.Parameter.Add("AvgPeriod", new Param(typeof(Int32), UPeriod));
                tempUHMLMvgAvgE.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), UAvgType));
                tempUHMLMvgAvgE.ValidateParamter();

                // The absolute chain reuses the R, S and U settings so that numerator and
                // denominator are smoothed identically.
                tempRAbsHMLMvgAvgE = new MovingAverage();
                tempRAbsHMLMvgAvgE.Parameter.Add("Input", new Param(typeof(string), Constants.DEFAULT_ADED));
                tempRAbsHMLMvgAvgE.Parameter.Add("AvgPeriod", new Param(typeof(Int32), RPeriod));
                tempRAbsHMLMvgAvgE.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), RAvgType));
                tempRAbsHMLMvgAvgE.ValidateParamter();

                tempSAbsHMLMvgAvgE = new MovingAverage();
                tempSAbsHMLMvgAvgE.Parameter.Add("Input", new Param(typeof(string), Constants.DEFAULT_ADED));
                tempSAbsHMLMvgAvgE.Parameter.Add("AvgPeriod", new Param(typeof(Int32), SPeriod));
                tempSAbsHMLMvgAvgE.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), SAvgType));
                tempSAbsHMLMvgAvgE.ValidateParamter();

                tempUAbsHMLMvgAvgE = new MovingAverage();
                tempUAbsHMLMvgAvgE.Parameter.Add("Input", new Param(typeof(string), Constants.DEFAULT_ADED));
                tempUAbsHMLMvgAvgE.Parameter.Add("AvgPeriod", new Param(typeof(Int32), UPeriod));
                tempUAbsHMLMvgAvgE.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), UAvgType));
                tempUAbsHMLMvgAvgE.ValidateParamter();

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ErroandUtility.cs - ValidateParamter" + " : " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// With lastData true it processes only the newest bar against the one before it. At least
        /// two bars are needed; otherwise ElementAt throws and the exception is logged. index is
        /// not advanced, and HasResultData is not set on this path.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (this.data)
                    {
                        GraphDataItem last = this.data.Last();
                        // The result is stamped with the current index, so calling this repeatedly
                        // for the same bar appends duplicate points and feeds the averages the
                        // same move again.
                        CalculateSingleData(last, this.data.ElementAt(data.Count() - 2));
                    }
                }
                else
                    Calculate();

                // Assigns the reference, so LastResultData afterwards exposes every point, not
                // only the newest.
                lock (dicResultDataList)
                    dicLastResultData = dicResultDataList;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - Calculate(bool)" + " : " + ex.ToString());
            }
        }

        /// <summary>
        /// Appends a bar and processes it at once. ElementAt(index - 1) is the previous bar only
        /// while index equals the bar count before the add, which holds after Calculate() has
        /// walked the list.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(data);
                    CalculateSingleData(data, this.data.ElementAt(index - 1));
                    index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - AddData()" + " : " + ex.ToString());
            }
        }

        /// <summary>
        /// Walks the whole list from the second bar, pairing each bar with its predecessor.
        /// Existing results and average state are not cleared here, so use ClearResultData and
        /// ValidateParamter first when recomputing from scratch.
        /// </summary>
        public void Calculate()
        {
            try
            {
                // Reset so that each result's Index is the position of its bar in Data; after the
                // loop index equals Data.Count.
                index = 1;
                lock (Data)
                {
                    // A list with fewer than two bars produces no iterations and no results, yet
                    // HasResultData still becomes true below.
                    foreach (var current in Data.Skip(1))
                    {
                        CalculateSingleData(current, Data.ElementAt(index - 1));
                        index++;
                    }
                }
                HasResultData = true;

                lock (dicResultDataList)
                    dicLastResultData = dicResultDataList;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - Calculate()" + " : " + ex.ToString());
            }
        }

        public void Plot()
        {
        }


        #endregion

        /// <summary>
        /// Feeds one bar's directional move through both chains. A result is written only once all
        /// three stages have output, so the first bars produce nothing. Any exception, including an
        /// unbuilt average when ValidateParamter has not run, is logged and the bar is skipped.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data, GraphDataItem prevData)
        {
            try
            {


                // For example, high 105 against a previous high of 102 and low 98 against a
                // previous low of 100 gives 3 - 2 = 1, and the absolute value sent to the second
                // chain is 1.
                float HMLH = CalcH(data.HPrice, prevData.HPrice, data.LPrice, prevData.LPrice);

                GraphDataItem hml = new GraphDataItem();

                hml.CPrice = HMLH;

                tempRHMLMvgAvgE.AddData(hml);

                GraphDataItem absHMLH = new GraphDataItem();
                absHMLH.CPrice = Math.Abs(HMLH);

                tempRAbsHMLMvgAvgE.AddData(absHMLH);

                // Each later stage is fed only after the stage before it has at least one result,
                // so its warm-up begins when the previous stage first produces a value.
                if (tempRHMLMvgAvgE.ResultData[tempRHMLMvgAvgE.StudyName].Count() > 0)
                {
                    hml.CPrice = tempRHMLMvgAvgE.LastValue(tempRHMLMvgAvgE.StudyName);
                    tempSHMLMvgAvgE.AddData(hml);

                    absHMLH.CPrice = tempRAbsHMLMvgAvgE.LastValue(tempRAbsHMLMvgAvgE.StudyName);
                    tempSAbsHMLMvgAvgE.AddData(absHMLH);

                    // Same gating from S to U; the absolute chain advances in step with the signed
                    // chain, under the signed chain's checks.
                    if (tempSHMLMvgAvgE.ResultData[tempSHMLMvgAvgE.StudyName].Count() > 0)
                    {
                        hml.CPrice = tempSHMLMvgAvgE.LastValue(tempSHMLMvgAvgE.StudyName);
                        tempUHMLMvgAvgE.AddData(hml);

                        absHMLH.CPrice = tempSAbsHMLMvgAvgE.LastValue(tempSAbsHMLMvgAvgE.StudyName);
                        tempUAbsHMLMvgAvgE.AddData(absHMLH);
                        // Both final values are rounded to 2 decimals before the ratio; for up 1.5
                        // and down 3.0 the stored result is 100 * 0.5 = 50. When down rounds to 0,
                        // double division yields infinity or NaN instead of throwing.
                        if (tempUHMLMvgAvgE.ResultData[tempUHMLMvgAvgE.StudyName].Count() > 0)
                        {
                            double up = Math.Round(tempUHMLMvgAvgE.LastValue(tempUHMLMvgAvgE.StudyName), 2);
                            double down = Math.Round(tempUAbsHMLMvgAvgE.LastValue(tempUAbsHMLMvgAvgE.StudyName), 2);
                            lock (dicResultDataList[StudyName])
                            {
                                // The date text has the digits 330 appended by string
                                // concatenation, because the int is joined to the string.
                                dicResultDataList[StudyName].Add(
                                    new ResultData(index, data.Date.ToString() + 330, (float)Math.Round(100 * (up / down), 2)));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - CalculateSingleData()" + " : " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns how far the first argument exceeds the second, or 0 when it does not exceed it;
        /// 105 and 102 give 3, 100 and 102 give 0.
        /// </summary>
        private static float PDMH(float moveUp, float moveDw)
        {
            try
            {
                float plusDM = moveUp - moveDw;
                if (plusDM > 0)
                {
                    return plusDM;
                }
                else
                {
                    return 0;
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "TrueMomentumOscillator - PDMH()" + " : " + ex.ToString());
                return 0.0F;
            }
        }

        /// <summary>
        /// Returns how far the first argument falls below the second, or 0 otherwise. CalcH passes
        /// the current low first, so low 98 against a previous low of 100 gives 2.
        /// </summary>
        private static float MDMH(float moveUp, float moveDw)
        {
            try
            {
                float MinusDM = moveUp - moveDw;
                if (MinusDM < 0)
                {
                    return Math.Abs(MinusDM);
                }
                else
                {
                    return 0;
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "TrueMomentumOscillator - MDMH()" + " : " + ex.ToString());
                return 0.0F;
            }
        }

        /// <summary>
        /// Upward move in the high minus downward move in the low, so the sign tells which side
        /// moved more; a bar with a higher high of 1 and a lower low of 4 gives -3.
        /// </summary>
        private static float CalcH(float high, float prevHigh, float low, float prevLow)
        {
            return PDMH(high, prevHigh) - MDMH(low, prevLow);
        }


        #endregion

        #region IStudy Members


        /// <summary>
        /// Empties every series list but keeps the keys, and leaves the moving averages and index
        /// untouched.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.dicResultDataList != null)
                {
                    foreach (var item in this.dicResultDataList.Values)
                    {
                        item.Clear();
                    }


                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - ClearResultData()" + " : " + ex.ToString());
            }
        }

        #endregion

        #region IStudy Members

        /// <summary>
        /// Scans the cloned series for the smallest and largest Result among points whose Index
        /// falls in the range, across all non-empty series. The work is done only when
        /// HasResultData is true, and an exception in one series is logged without stopping the
        /// others.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs stay -9999 when there are no results or no point falls in the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> lstMinMaxValue = new List<float>();
            Dictionary<string, List<ResultData>> lstDicResultData = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData)
            {
                lock (dicResultDataList)
                    lstDicResultData = StudyHelper.CloneResults(dicResultDataList);

                foreach (KeyValuePair<string, List<ResultData>> dataset in lstDicResultData)
                {
                    try
                    {
                        if (dataset.Value.Count > 0)
                        {
                            lock (dataset.Value)
                            {
                                // The upper bound is endIndex + 1, inclusive; startIndex 10 and
                                // endIndex 20 take indexes 10 through 21.
                                List<ResultData> tempData = dataset.Value.ToList().Where(f => f.Index >= startIndex && f.Index <= endIndex + 1).ToList();
                                if (tempData != null)
                                {
                                    if (tempData.Count() > 0)
                                    {
                                        lstMinMaxValue.Add(tempData.Min(m => m.Result));
                                        lstMinMaxValue.Add(tempData.Max(m => m.Result));

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseOnLogger(this, "DirectionalTrendIndex - GetMinMaxValue()" + " : " + ex.ToString());
                    }
                }

                // Merges the per-series minimum and maximum into one overall pair.
                if (lstMinMaxValue.Count > 0)
                {
                    minVal = lstMinMaxValue.Min();
                    maxVal = lstMinMaxValue.Max();
                }
            }
        }

        #endregion

        #region IStudy Members

        public void UpdateData(GraphDataItem data)
        {
        }

        #endregion

        #region IRealTimeStudy Members

        /// <summary>
        /// Passes the backing field straight through, with no copying or null check.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return dictResultData;
            }
            set
            {
                dictResultData = value;
            }
        }

        #endregion
    }
}
