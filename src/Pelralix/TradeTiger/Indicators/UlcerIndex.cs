/*
 * Computes a rolling Ulcer Index over chart bars and keeps the results in named lists for a chart
 * to read. Bars come in two ways. AddData(list) followed by Calculate rebuilds every result from
 * scratch, and AddData(GraphDataItem) appends one bar and extends the results. AddDataAndCalculate
 * carries the shared state between calls: the running peak of the chosen input sits in the
 * HighestPriceKey list, and the recent squared percentage drawdowns sit in DDSList. GetMinMaxValue
 * reports a range only after a full Calculate has run and before ClearResultData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using System.Linq;
using System.Text;
using System.Threading;
using Constants=Pelralix.TradeTiger.Global.Constants;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Fields marked NonSerialized come back null after deserialization, because the constructor
    /// does not run then.
    /// </summary>
    [Serializable]
    public class UlcerIndex : IStudy
    {
        string key, displayname;
        Parameters param;
        [NonSerialized]
        private List<GraphDataItem> data;
        string input;
        int period;
        Constants.AverageType studyType;
        [NonSerialized()]
        private Dictionary<string, List<ResultData>> dicResults;
        [NonSerialized()]
        private Dictionary<string, Dictionary<int, ResultData>> dicResultDataItems;
        [NonSerialized()]
        private Dictionary<string, List<ResultData>> dicLastResults;
        /// <summary>
        /// Bar counter starting at 1 and stamped on each result as its Index; GetMinMaxValue
        /// filters on it.
        /// </summary>
        private int index = 1;
        private bool isStudyDisplayeAsOverlay;
        /// <summary>
        /// Sliding window of squared drawdowns; between bars it holds at most period minus one
        /// entries once it has filled.
        /// </summary>
        List<float> DDSList = new List<float>();

        /// <summary>
        /// The three result lists are created here so AddDataAndCalculate can index them by key
        /// even before any Calculate.
        /// </summary>
        public UlcerIndex()
        {
            Study = Constants.StudyType.UlcerIndex;
            key = "Ulcer Index";
            displayname = "Ulcer Index";
            param = new Parameters();
            data = new List<GraphDataItem>();
            DDSList = new List<float>();
            dicResults = new Dictionary<string, List<ResultData>>();
            dicResults.Add(key, new List<ResultData>());

            dicResults.Add("HighestPriceKey", new List<ResultData>());
            dicResults.Add("LowPriceKey", new List<ResultData>());
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return this.dicResultDataItems; }
            set { this.dicResultDataItems = value; }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get { return key; }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get { return displayname; }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get { return param; }
            set { param = value; }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return data; }
        }

        /// <summary>
        /// Replaces the stored bars without computing anything; Calculate must follow to rebuild
        /// results. A null list makes AddRange throw after Clear has already emptied the bars, and
        /// the error is only logged.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Clear();
                    this.data.AddRange(dataItems);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : AddData()" + ex.ToString());
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Returns a new dictionary over the same list objects, so callers can't change the
                // caller-visible key set but do see later appends to the lists.
                Dictionary<string, List<ResultData>> dicData= new Dictionary<string,List<ResultData>>();
                if (dicResults != null)
                {
                    dicData = dicResults.ToDictionary(entry => entry.Key,
                                               entry => entry.Value);
                }
                return dicData;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dicData = new Dictionary<string, List<ResultData>>();
                if (dicLastResults != null)
                {
                    dicData = dicLastResults.ToDictionary(entry => entry.Key,
                                               entry => entry.Value);
                }
                return dicData;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study
        {
            get;
            set;
        }

        [Browsable(false)]
        public Constants.AverageType Studytype
        {
            get { return studyType; }
            // Mirrored into Parameter under the name Studytype.
            set { studyType = value; this.Parameter.SetValue("Studytype", value); }
        }

        [Description("Index Period")]
        [Category("Parameters")]
        public int Period
        {
            get { return period; }
            // The window count starts at 1 and is compared for equality with period, so a period
            // below 1 produces no index values.
            set
            {
                period = value;
                this.Parameter.SetValue("Period", value);
            }
        }

        [Description("OHLC Input")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                this.Parameter.SetValue("Input", value);
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        public bool IsProcessKey(string key)
        {
            // Checks a copy of dicResults, so only the study key, HighestPriceKey and LowPriceKey
            // match.
            return this.ResultData.ContainsKey(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                if (ResultData[key].Count > value)
                {
                    // This returns the element value positions before the last, with 0 meaning the
                    // last. When Count does not exceed value, 0 is returned.
                    return Convert.ToSingle(ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result);
                }
                else return 0F;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : NthPrevious()" + ex.ToString());
                return 0F;
            }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sbAttribute = new StringBuilder();
                try
                {
                    // The average type is appended with no separator after the name, followed by
                    // the input in parentheses.
                    sbAttribute.Append("Ulcer Index").Append(this.Studytype).Append("(").Append(this.input).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "Error : StudyName()" + ex.ToString());
                }
                return sbAttribute.ToString();
            }
        }

        /// <summary>
        /// An unknown key throws KeyNotFoundException, which is logged, and 0 is returned; an empty
        /// list also gives 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (dicResults[key].Count > 0)
                {
                    return Convert.ToSingle(dicResults[key][dicResults[key].Count - 1].Result);
                }
                else return 0F;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : LastValue()" + ex.ToString());
                return 0F;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Needs at least one index value: Min over an empty float sequence throws
                // InvalidOperationException, and it isn't caught here.
                var results = dicResults[key];
                return results.Min(result => Convert.ToSingle(result.Result));
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get {
                var results = dicResults[key];
                return results.Max(result => Convert.ToSingle(result.Result));
            }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OffChart;
            }
        }

        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        /// <summary>
        /// The bar is computed with the current index, then index advances, so incremental bars
        /// continue the numbering a full Calculate left off at.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.data)
                {
                    this.data.Add(data);
                }
                AddDataAndCalculate(data);
                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : AddData" + ex.ToString());
            }


        }

        /// <summary>
        /// Returns 0 for every argument.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0F;
        }

        /// <summary>
        /// Period goes straight into the field, while Input goes through its setter and is written
        /// back to Parameter. A missing value or a wrong type makes the cast throw, which is
        /// logged, and false is returned.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                period = (int)this.Parameter.GetValue("Period");
                this.Input = (string)this.Parameter.GetValue("Input");
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : ValidateParamter" + ex.ToString());
                return false;
            }
        }

        public void Calculate()
        {
            // A full pass starts from empty state: a new window, index back to 1 and fresh result
            // lists.
            this.DDSList = new List<float>();
            this.index = 1;
            this.dicResults = new Dictionary<string, List<ResultData>>();
            this.dicResults.Add(key, new List<ResultData>());
            this.dicResults.Add("HighestPriceKey", new List<ResultData>());
            this.dicResults.Add("LowPriceKey", new List<ResultData>());
          
            lock (this.data)
            {
                try
                {
                    this.data.ForEach(data =>
                    {
                        AddDataAndCalculate(data);
                        // The index is advanced after each item and stamped on every result as its
                        // Index. It is reset at the start of each full pass.
                        Interlocked.Increment(ref index);
                    });
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "Error : Calculate(GraphDataItem)" + ex.ToString());
                }
            }
            // Enables GetMinMaxValue; ClearResultData turns it off again.
            this.isStudyDisplayeAsOverlay = true; 
            lock (this.dicResults)
            {
                this.dicLastResults = this.ResultData;
            }
        }

        void AddDataAndCalculate(GraphDataItem graphItem)
        {
            float lowestprice = 0f, highestprice = 0f, ReturnDD = 0f, AvgDD = 0f;
            try
            {
     
                // input names the bar field read for every value in this method.
                float intClose = graphItem.GetValueByName(input);

                // The first bar only seeds the peak and returns before anything enters DDSList.
                // Its drawdown therefore never counts, and the first index value appears at bar
                // period + 1; with period 3, bars 2 to 4 fill the window and bar 4 gives the first
                // value.
                if (this.dicResults["HighestPriceKey"].Count == 0)
                {
                    highestprice = graphItem.GetValueByName(input);
                    lock (this.dicResults["HighestPriceKey"]) this.dicResults["HighestPriceKey"].Add(new ResultData(index, graphItem.Date.ToString() + ":" + graphItem.Time, highestprice, false, 0F));
                    ReturnDD = 100 * ((intClose / highestprice) - 1);
                    ReturnDD = ReturnDD * ReturnDD;

                    lock (this.dicResults["LowPriceKey"]) this.dicResults["LowPriceKey"].Add(new ResultData(index, graphItem.Date.ToString() + ":" + graphItem.Time, highestprice, false, 0F));
                    return;
                }
                else
                {
                    // lowestprice holds the previous bar's peak here.
                    lowestprice = Convert.ToSingle(this.dicResults["HighestPriceKey"].Last().Result);

                    // The peak is the larger of the previous peak and the current value. With a
                    // previous peak of 50 and a close of 45, the peak stays 50 and the drawdown is
                    // 100 * (45 / 50 - 1) = -10, squared to 100; a close of 55 raises the peak to
                    // 55 and gives 0.
                    if (intClose > lowestprice) highestprice = intClose;
                    else highestprice = lowestprice;
                    lock (this.dicResults["HighestPriceKey"]) this.dicResults["HighestPriceKey"].Add(new ResultData(index, graphItem.Date.ToString() + ":" + graphItem.Time, highestprice, false, 0F));
                    ReturnDD = 100 * ((intClose / highestprice) - 1);
                    ReturnDD = ReturnDD * ReturnDD;

                    lock (this.dicResults["LowPriceKey"]) this.dicResults["LowPriceKey"].Add(new ResultData(index, graphItem.Date.ToString() + ":" + graphItem.Time, highestprice, false, 0F));
                }

                this.DDSList.Add(ReturnDD);

                // Once the window holds period entries, a value is produced and the oldest entry
                // is dropped, so each later bar yields exactly one value.
                if (this.DDSList.Count() == period)
                {
                    // This is the square root of the mean of the squared drawdowns.
                    // For example, squared drawdowns 0, 100 and 25 give sqrt(125 / 3), about 6.45.
                    AvgDD = Convert.ToSingle(Math.Pow(this.DDSList.Average(), 0.5));
                    lock (this.dicResults[key]) this.dicResults[key].Add(new ResultData(index, graphItem.Date.ToString() + ":" + graphItem.Time, AvgDD, false, 0F));
                    this.DDSList.RemoveAt(0);
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as a missing result key, is logged and the bar adds nothing
                // more; callers still advance index.
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : AddDataAndCalculate(GraphDataItem)" + ex.ToString());
            }
        }

        /// <summary>
        /// With lastData true, only the newest stored bar goes through AddDataAndCalculate, and
        /// index is not advanced. Otherwise everything is rebuilt. An empty bar list makes Last
        /// throw, which is logged before the snapshot step.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    GraphDataItem graphItem = this.data.Last();
                    this.AddDataAndCalculate(graphItem);
                }
                else
                {
                    this.Calculate();
                }
               
                // Refreshes the snapshot in both cases so LastResultData reflects the lists just
                // updated.
                lock (this.dicResults)
                {
                    this.dicLastResults = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : Calculate(lastData)" + ex.ToString());
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Lists are emptied in place, so dicLastResults and any dictionary copied from ResultData
        /// see them empty too; DDSList and index keep their values.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.dicResults != null)
                {
                    foreach (List<ResultData> list in this.dicResults.Values)
                    {
                        list.Clear();
                    }
                }
                this.isStudyDisplayeAsOverlay = false; 
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error : ClearResultData()" + ex.ToString());
            }

        }

        /// <summary>
        /// Scans every result list, the peak lists included, for items whose Index runs from
        /// startIndex to endIndex + 1 inclusive. It takes each list's min and max, then returns the
        /// overall min and max. With no matching item, both outputs stay at -9999.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999F;
            maxVal = -9999F;
            List<float> objResult = new List<float>();
            Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
            // While isStudyDisplayeAsOverlay is false, the -9999 sentinels are returned unchanged to the
            // caller.
            if (isStudyDisplayeAsOverlay == false) return;
            lock (this.dicResults)
            {

                // The key set is copied under the lock so the loop below is unaffected by later
                // changes to dicResults.
                result = this.dicResults.ToDictionary(entry => entry.Key,
                                               entry => entry.Value);
            }


            foreach (KeyValuePair<string, List<ResultData>> pair in result)
            {
                try
                {
                    if (pair.Value.Count > 0)
                    {
                        lock (pair.Value)
                        {
                            // Each list is copied with ToList while locked, then filtered; a
                            // failure in one list is logged, and the other lists are still
                            // scanned.
                            List<ResultData> objResultData = pair.Value.ToList().Where(j => j.Index >= startIndex && j.Index <= (endIndex + 1)).ToList();

                            if (objResultData != null)
                            {
                                if (objResultData.Count() > 0)
                                {
                                    objResult.Add(objResultData.Min(result1 => Convert.ToSingle(result1)));
                                    objResult.Add(objResultData.Max(result2 => Convert.ToSingle(result2)));

                                }
                            }
                        
                        }

                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "Error : GetMinMaxValue()" + ex.ToString());
                }
            }

            if (objResult.Count > 0)
            {
                minVal = objResult.Min();
                maxVal = objResult.Max();
            }
        }
        /// <summary>
        /// Does nothing, so a changed bar appears in the results only after Calculate runs again.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            
        }

    }
}
