/*
 * Computes the Williams %R oscillator over a sliding window of bar highs and lows, and keeps the
 * results for an off-chart study. Bars arrive through AddData, which either appends one bar and
 * computes its value at once, or replaces the whole bar list, after which Calculate must rebuild
 * every result from the start. CalculateSingleData fills the window and, once it holds Period
 * bars, emits a value keyed by the 1-based bar counter index and drops the oldest bar.
 * UpdateSingleData rewrites the newest result in place when the last bar changes. Each result is
 * stored twice, in a list per line and in a dictionary keyed by bar index, and both are kept in
 * step.
 */
#region USING DIRECTIVES...
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Pelralix.TradeTiger.Global;

#endregion...

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Only the period, bar counter, last value, price windows and input are serialized; the result
    /// stores and the bar list are marked NonSerialized and are created only by the constructor.
    /// </summary>
    [Serializable]
    public class WilliamR : IStudy
    {
        #region DECLERATIONS...//

        private int period;
        /// <summary>
        /// The 1-based number of the next bar to be processed; a value emitted for a bar carries
        /// this number, so results line up with bar positions in Data.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Kept between calls so that a bar whose window range is zero repeats the previous value,
        /// or 0 if no value was computed yet.
        /// </summary>
        private decimal willRVal;
        /// <summary>
        /// Sliding windows of the most recent highs and lows; after each emitted value they hold
        /// Period - 1 entries.
        /// </summary>
        List<decimal> lstHigh = new List<decimal>();
        List<decimal> lstLow = new List<decimal>();
        /// <summary>
        /// The single line key, also assigned to StudyKey, so ResultData[StudyKey] reads this line.
        /// </summary>
        string williRLine = "WilliamR Line";
        private string input;

        [NonSerialized]
        private Dictionary<String, List<ResultData>> resultLines;

        /// <summary>
        /// A snapshot of the results taken after each calculation or update; it is null until the
        /// first one, so LastResultData returns an empty dictionary before then.
        /// </summary>
        [NonSerialized]
        private Dictionary<String, List<ResultData>> lastResultLines;

        /// <summary>
        /// Holds the same results keyed by bar index; its objects are separate from those in
        /// resultLines, so a change must be made in both.
        /// </summary>
        [NonSerialized]
        private Dictionary<String, Dictionary<int, ResultData>> resultLinesByIndex;

        [NonSerialized]
        private List<GraphDataItem> dataItems = new List<GraphDataItem>();

        #endregion...//

        #region CONSTRUCTOR/DESRUCTOR...//

        public WilliamR()
        {
            // Both result stores start with one empty line under williRLine; period stays 0 until
            // it is set directly or read back by ValidateParamter.
            Study = Constants.StudyType.WilliamsR;
            StudyKey = williRLine;

            this.dataItems = new List<GraphDataItem>();
            Parameter = new Parameters();
            resultLines = new Dictionary<String, List<ResultData>>();
            resultLines.Add(williRLine, new List<ResultData>());
            dicResultData = new Dictionary<String, Dictionary<int, ResultData>>();
            dicResultData.Add(williRLine, new Dictionary<int, ResultData>());

        }
        #endregion...//


        #region INTERFACE MEMBERS...//

        [System.ComponentModel.Description("Period")]
        [System.ComponentModel.DisplayName("Period")]
        [System.ComponentModel.Category("Parameters")]
        public int Period
        {
            get
            {
                return this.period;
            }
            set
            {
                // The value is mirrored into Parameter so that ValidateParamter, which reads it
                // back from there, sees the same period.
                this.period = value;
                this.Parameter.SetValue("Period", value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public String StudyKey { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public String DisplayName
        { get { return "WilliamR"; } }//

        [System.ComponentModel.Browsable(false)]
        public String StudyName
        {
            get
            {
                StringBuilder study = new StringBuilder();
                // For a period of 14 this builds WilliamR(14).
                StringBuilder sb = study.Append("WilliamR").Append("(").Append(period).Append(")");
                return study.ToString();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Parameters Parameter { get; set; }
        [System.ComponentModel.Browsable(false)]
        public Constants.StudyType Study { get; set; }
        [System.ComponentModel.Browsable(false)]
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }

        [System.ComponentModel.Category("Parameters")]
        public String Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public String ProcessKey { get; set; }
        [System.ComponentModel.Browsable(false)]
        public String ErrorLog { get; set; }
        /// <summary>
        /// Set only by a full Calculate or a last-bar update and cleared by ClearResultData; adding
        /// a single bar does not set it, and GetMinMaxValue returns its defaults while it is false.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool HasResultData { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public float MinValue
        {
            get
            {
                // LINQ Min throws InvalidOperationException when the line has no results yet, for
                // example before Period bars have been processed; MaxValue below behaves the same.
                return this.ResultData[this.StudyKey].Min(I => I.Result);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public float MaxValue
        {
            get
            {
                return this.ResultData[this.StudyKey].Max(I => I.Result);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public List<GraphDataItem> Data { get { return this.dataItems; } }
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<String, List<ResultData>> lrd = new Dictionary<string, List<ResultData>>();
                if (resultLines != null)
                {
                    // If resultLines is null an empty dictionary is returned instead of the result
                    // of StudyHelper.CloneResults.
                    lrd = StudyHelper.CloneResults(resultLines);
                }
                return lrd;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public Dictionary<String, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<String, List<ResultData>> llrd = new Dictionary<string, List<ResultData>>();
                if (lastResultLines != null)
                {
                    llrd = StudyHelper.CloneResults(lastResultLines);
                }
                return llrd;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Dictionary<String, Dictionary<int, ResultData>> dicResultData
        {
            get { return resultLinesByIndex; }
            set { resultLinesByIndex = value; }
        }

        /// <summary>
        /// To Validate the parameters
        /// </summary>
        /// <returns></returns>
        public bool ValidateParamter()
        {
            bool isValid = false;
            try
            {
                // The stored parameter is unboxed straight to int, so a missing value or one of
                // another type throws, is reported, and the method returns false.
                this.Period = (int)this.Parameter.GetValue("Period");
                isValid = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "Else =" + ex.ToString());
            }
            return isValid;
        }
        /// <summary>
        /// To Add the data
        /// </summary>
        /// <param name="data"></param>
        public void AddData(GraphDataItem data)
        {
            try
            {
                // Data returns dataItems itself, so this lock and every other lock on Data share
                // one lock object.
                lock (Data)
                {
                    dataItems.Add(data);
                    this.CalculateSingleData(data);
                    // The counter moves on only after the bar is computed, so the result just
                    // added carries this bar's 1-based number.
                    Interlocked.Increment(ref index);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR AddData Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// To Add the range of the data
        /// </summary>
        /// <param name="data"></param>
        public void AddData(List<GraphDataItem> data)
        {
            try
            {
                lock (Data)
                {
                    // The list is cleared and refilled in place so the lock object stays the same;
                    // nothing is computed here, so Calculate has to follow.
                    this.dataItems.Clear();
                    this.dataItems.AddRange(data);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR AddData Error:" + ex.ToString());
            }
        }


        /// <summary>
        /// To Update the values
        /// </summary>
        /// <param name="data"></param>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (Data)
                {
                    // The last bar is replaced only when there is one; an empty list is left as
                    // it is.
                    if (this.dataItems.Count > 0)
                    {
                        dataItems[this.dataItems.Count - 1] = data;
                        // UpdateSingleData finds the result to rewrite at index - 1, which is this
                        // last bar's number because index was advanced after the bar was added.
                        this.UpdateSingleData(data);
                        this.HasResultData = true;
                    }

                }
                lock (resultLines)
                {
                    // Taking the snapshot after the update lets LastResultData reflect the
                    // replaced bar.
                    lastResultLines = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR UpdateData Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// To calculate the data
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (Data)
                {
                    // Clearing also empties the windows and resets index, so every bar is run
                    // again from the first; with Period 3 and five bars, results come out at
                    // indices 3, 4 and 5.
                    this.ClearResultData();
                    index = 1;
                    this.Data.ForEach(data =>
                    {
                        this.CalculateSingleData(data);
                        Interlocked.Increment(ref index);
                    });
                    this.HasResultData = true;
                }
                lock (resultLines)
                {
                    lastResultLines = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR Calculate Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// To calculate the last data
        /// </summary>
        /// <param name="lastData"></param>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (Data)
                    {
                        // Last throws on an empty bar list, which is caught and reported below;
                        // the counter is not advanced on this path.
                        GraphDataItem gi = this.Data.Last();
                        this.CalculateSingleData(gi);
                    }
                }
                else
                {
                    this.Calculate();
                }
                lock (resultLines)
                {
                    lastResultLines = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR Calculate Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// To calculate single data
        /// </summary>
        /// <param name="data"></param>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                lstHigh.Add(Convert.ToDecimal(data.HPrice));
                lstLow.Add(Convert.ToDecimal(data.LPrice));
                // With Period 3, highs 10, 12, 11, lows 8, 9, 7 and a close of 9 on the third bar,
                // the range is 12 - 7 = 5 and the value is (12 - 9) / 5 * -100 = -60, stored at
                // index 3.
                if (lstHigh.Count == period)
                {
                    // A zero range would divide by zero, so in that case willRVal keeps its
                    // previous value and that value is stored.
                    if ((((lstHigh.Max() - lstLow.Min()) * -100) != 0))
                    {
                        willRVal = ((lstHigh.Max() - Convert.ToDecimal(data.CPrice)) /
                                     (lstHigh.Max() - lstLow.Min())) * -100;
                    }
                    lock (resultLines[williRLine])
                    {
                        resultLines[williRLine].Add(new ResultData(this.index, data.Date.ToString() + " " + data.Time, (float)willRVal, false, 0f));
                        // The dictionary throws when the index already has an entry, after the
                        // list entry has been added; the exception is caught below, so each index
                        // should be emitted only once.
                        dicResultData[williRLine].Add(this.index, new ResultData(this.index, data.Date.ToString() + " " + data.Time, (float)willRVal, false, 0f));
                    }
                    // Dropping the oldest entry leaves Period - 1 bars, so the next bar fills the
                    // window again and every later bar emits one value.
                    lstHigh.RemoveAt(0);
                    lstLow.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR CalculateSingleData Error:" + ex.ToString());
            }
        }

        private void UpdateSingleData(GraphDataItem data)
        {
            try
            {
                if (lstHigh.Count > 0)
                {
                    // The newest window entry belongs to the last bar, so it is overwritten rather
                    // than appended.
                    lstHigh[lstHigh.Count - 1] = Convert.ToDecimal(data.HPrice);
                    lstLow[lstLow.Count - 1] = Convert.ToDecimal(data.LPrice);
                    // Count + 1 == Period holds right after a value was emitted, since the oldest
                    // bar was dropped then; before the first value the window is shorter and no
                    // result is rewritten.
                    if (lstHigh.Count + 1 == period)
                    {
                        ResultData resultDateTime;
                        if ((((lstHigh.Max() - lstLow.Min()) * -100) != 0))
                        {
                            willRVal = ((lstHigh.Max() - Convert.ToDecimal(data.CPrice)) /
                                         (lstHigh.Max() - lstLow.Min())) * -100;

                            lock (resultLines[williRLine])
                            {
                                resultDateTime = this.resultLines[williRLine].FirstOrDefault(l => l.Index == (index - 1));
                            }
                        }
                        else
                        {
                            // With a zero range the last list entry is used instead; Last throws
                            // on an empty line, which is caught and reported below.
                            resultDateTime = this.resultLines[williRLine].Last();
                        }

                        if (resultDateTime != null)
                        {

                            resultDateTime.Time = data.Date.ToString() + " " + data.Time;
                            resultDateTime.Result = (float)willRVal;
                        }


                        // The dictionary entry for the same bar is a separate object, so it is
                        // given the same time and value here.
                        if (dicResultData[williRLine].ContainsKey(index - 1))
                        {
                            resultDateTime = dicResultData[williRLine][index - 1];

                            resultDateTime.Time = data.Date.ToString() + " " + data.Time;
                            resultDateTime.Result = (float)willRVal;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR UpdateSingleData Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// To get the value at
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public float GetValueAt(String dateTime)
         {
           return 0;
        }

        /// <summary>
        /// To get the last value of the series
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float LastValue(string key)
        {
            try
            {
                // Each read of ResultData goes through the property getter; a key not in the
                // results throws, and the catch returns 0.
                if (ResultData[key].Count > 0)
                {
                    return ResultData[key][ResultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, ex.ToString() ?? "");
                return 0;
            }
        }

        /// <summary>
        /// To get the nth previous
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // With value not below Count, 0 is returned. A value of 0 gives the last point.
                if (ResultData[key].Count > value)
                {
                    return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR NthPrevious Error:" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// To Plot the Indicator
        /// </summary>
        public void Plot()
        {
        }

          /// <summary>
          /// To check whether process key contains the required key
          /// </summary>
          /// <param name="key"></param>
          /// <returns></returns>
        public bool IsProcessKey(string key)
        {
            // String.Contains matches substrings, so a key that is part of a longer process key
            // also matches; ProcessKey must be set before this is called.
            return ProcessKey.Contains(key);
        }
        /// <summary>
        /// To clear the result data
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // The result lines, the keyed results, the window and the index are reset here.
                if (resultLines != null)
                {
                    foreach (var item in resultLines.Values)
                    {
                        item.Clear();
                    }
                }
                foreach (var item in dicResultData.Values)
                {
                    item.Clear();
                }
                HasResultData = false;
                index = 1;
                lstHigh.Clear();
                lstLow.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.ReportProblem(GeneralEvents.Reference, this, "WilliamR ClearResultData Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// To get minimum and maximum value
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="minVal"></param>
        /// <param name="maxVal"></param>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs stay at -9999 when nothing is found, including before any calculation
            // has set HasResultData.
            minVal = -9999;
            maxVal = -9999;
            List<float> temPValues = new List<float>();
            Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
            {
                return;
            }
            lock (resultLines)
            {
                tempResultData = StudyHelper.CloneResults(resultLines);
            }
            foreach (var resultListP in tempResultData)
            {
                try
                {
                    if (resultListP.Value.Count > 0)
                    {
                        lock (resultListP.Value)
                        {
                            // The upper bound is endIndex + 1, so with results at 3 to 10, a
                            // startIndex of 5 and an endIndex of 7, the points 5 to 8 are used.
                            List<ResultData> plotValues = resultListP.Value.ToList().Where(data => data.Index >= startIndex && data.Index <= endIndex + 1).ToList();
                            if (plotValues != null)
                            {
                                if (plotValues.Count() > 0)
                                {
                                    // The minimum and maximum of each line go into one list, and
                                    // the overall extremes are taken from that list below.
                                    temPValues.Add(plotValues.Min(i => i.Result));
                                    temPValues.Add(plotValues.Max(i => i.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.ReportProblem(GeneralEvents.Reference, this, ex.ToString() ?? "");
                }
            }
            if (temPValues.Count > 0)
            {
                minVal = temPValues.Min();
                maxVal = temPValues.Max();
            }
        }
        #endregion...//
    }
}
