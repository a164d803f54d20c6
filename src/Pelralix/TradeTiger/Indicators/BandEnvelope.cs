/*
 * Builds a moving-average envelope over chart bars: a centre line taken from an inner
 * MovingAverage study, plus upper and lower bands a fixed percentage above and below it. Bars come
 * in either as a whole list through AddData(List) and Calculate(), which clears all results,
 * rebuilds the inner average through ValidateParamter and replays every bar, or one at a time
 * through AddData(GraphDataItem) or Calculate(true), which feed only the new bar. Each bar goes
 * through txtCal, which adds to three result lists keyed by the study key, "upper" and "lower",
 * and also files the bands by sequence index. ValidateParamter must run before any bar is fed,
 * because it is what creates the inner average.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Fields marked NonSerialized (bar list and result dictionaries) are skipped by serialization,
    /// and so are the constructor's initial values for them; the parameters, settings and inner
    /// average are serialized.
    /// </summary>
    [Serializable]
    public class BandEnvelope : IStudy
    {
        #region Variables

        /// <summary>
        /// Serves both as StudyKey and as the results key for the centre line, next to the fixed
        /// "upper" and "lower" keys.
        /// </summary>
        private String key;
        private String displayname;
        private Parameters param;
        [NonSerialized]
        private List<GraphDataItem> dataItems;

        /// <summary>
        /// Sequence number for result entries, starting at 1. CalculateNext advances it during a
        /// full recalculation, and AddData(GraphDataItem) and Calculate(true) advance it after each
        /// bar taken one at a time.
        /// </summary>
        int index = 1;

        private string input;

        private int avgperiod;

        /// <summary>
        /// Band half width as a whole-number percentage of the average, applied in txtCal.
        /// </summary>
        private int factor;

        /// <summary>
        /// Each list holds entries in the order the bars were processed, so the last element is
        /// always the newest.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> results;

        /// <summary>
        /// Keyed by sequence index; txtCal fills only the "upper" and "lower" maps, so the
        /// study-key map stays empty.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> resultsByIndex;
        /// <summary>
        /// Set from ResultData after each calculation: a new dictionary whose values are the same
        /// list objects as in results, so later additions and clears show through it.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResults;

        /// <summary>
        /// Holds the running state of the centre-line average; it is null until ValidateParamter
        /// runs, and each call replaces it with a fresh instance.
        /// </summary>
        private IStudy MvgAvg;

        private Constants.AverageType studyType;
        #endregion

        #region Constructor

        /// <summary>
        /// The three result keys created here must match the keys txtCal, NthPrevious and
        /// GetMinMaxValue look up, or those lookups throw KeyNotFoundException.
        /// </summary>
        public BandEnvelope()
        {
            // ADD KEYS RELEATED TO VARIABLE

            this.Study = Constants.StudyType.BandEnvelope;
            key = "BandEnvelopeout";
            displayname = "BandEnvelope";
            this.param = new Parameters();
            
            this.dataItems = new List<GraphDataItem>();
            results = new Dictionary<string, List<ResultData>>();
            results.Add("lower", new List<ResultData>());
            results.Add("upper", new List<ResultData>());
            results.Add(key, new List<ResultData>());
            resultsByIndex = new Dictionary<string, Dictionary<int, ResultData>>();
            resultsByIndex[this.key] = new Dictionary<int, ResultData>();
            resultsByIndex["lower"] = new Dictionary<int, ResultData>();
            resultsByIndex["upper"] = new Dictionary<int, ResultData>();
        }

        #endregion

        #region IStudies Implementation
        /// <summary>
        /// Returns the live dictionary, not a copy; ClearResultData clears every map in whatever
        /// dictionary this holds.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return resultsByIndex; }
            set { resultsByIndex = value; }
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
            get
            {
                return this.param;
            }
            set
            {
                this.param = value;
            }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this.dataItems;
            }
        }
        /// <summary>
        /// Replaces the bar list in place under its lock but computes nothing; Calculate() must
        /// follow to rebuild results from the new bars.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.dataItems)
                {
                    this.dataItems.Clear();
                    this.dataItems.AddRange(dataItem);
                }
               
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "Bandenvelope_AddData" + ex.ToString());
            }
        }


        [Browsable(false)]
        public Dictionary<String, List<ResultData>> ResultData
        {
            get
            {
                // The new dictionary has the same keys and list objects as results, so callers can
                // add or remove keys without touching this study, but not change the lists safely.
                Dictionary<string, List<ResultData>> dicResultData = new Dictionary<string, List<ResultData>>();
                if (this.results != null)
                {
                    dicResultData = new Dictionary<string, List<ResultData>>(this.results);
                }
                return dicResultData;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                
                Dictionary<string, List<ResultData>> dicResultData = new Dictionary<string, List<ResultData>>();
                if (this.lastResults != null)
                {
                    dicResultData = new Dictionary<string, List<ResultData>>(this.lastResults);
                }
                return dicResultData;
            }
        }


        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public string ProcessKey { get; set; }




        /// <summary>
        /// Each parameter setter writes both the field and Parameters, so that ValidateParamter,
        /// which reads Parameters back into the fields, gets the same value.
        /// </summary>
        [Category("Parameters")]
        [Description("Type Of Moving Average")]
        public Constants.AverageType AvgType
        {
            get { return this.studyType; }
            set
            {
                this.studyType = value;
                this.Parameter.SetValue("AvgType", value);
            }
        }

        [Category("Parameters")]
        [Description("Average Period")]
        public int AvgPeriod
        {
            get { return this.avgperiod; }
            set
            {
                this.avgperiod = value;
                this.Parameter.SetValue("AvgPeriod", value);
            }
        }


        [Category("Parameters")]
        [Description("Band Factor")]
        public int Factor
        {
            get { return this.factor; }
            set
            {
                this.factor = value;
                this.Parameter.SetValue("Factor", value);
            }
        }


        [Category("Parameters")]
        [Description("OHLC Input")]
        [TypeConverterAttribute(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get { return this.input; }
            set
            {
                this.input = value;
                this.Parameter.SetValue("Input", value);
            }
        }


        /// <summary>
        /// Plain equality, so a null ProcessKey matches only a null argument.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey == key;
        }

        /// <summary>
        /// Counts from the newest entry, so value 0 gives the last result and value 1 the one
        /// before it. When value is Count or more there is no such entry, and 0 is returned. Keys
        /// other than "lower", "upper" and the study key throw, and the catch returns 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (this.results[key].Count > value)
                {
                    return (this.results[key]).ElementAt(this.results[key].Count - (value + 1)).Result;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_NthPrevious" + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder key = new StringBuilder();
                try
                {
                    // The average type appears as the first character of its enum name; for
                    // example period 20, factor 5 and input Close give
                    // "BAND_ENVELOPE(x,20,5,Close)", where x is that character. This string is not
                    // the results key; StudyKey is.
                    key.Append("BAND_ENVELOPE(").Append(this.studyType.ToString().Substring(0, 1)).Append(",").Append(this.AvgPeriod).Append(",").Append(this.factor).Append(",").Append(this.input).Append(")");
                }
                catch (Exception exp)
                {
                    GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_StudyName" + exp.ToString());
                }
                return key.ToString();
            }
        }

        /// <summary>
        /// Returns the newest entry's value, or 0 when the list is empty; an unknown key throws
        /// KeyNotFoundException, which is logged, and 0 is returned.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (results[key].Count > 0)
                {
                    return (results[key])[results[key].Count - 1].Result;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_LastValue" + ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// Covers only the centre line, not the bands, and has no catch: Enumerable.Min on an empty
        /// float sequence throws InvalidOperationException.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return (results[key].Min(t => t.Result));
            }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return results[key].Max(t => t.Result);
            }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                // Drawn on the price chart itself rather than in a separate pane.
                return Constants.DisplayType.OnChart;
            }

        }

        /// <summary>
        /// Only the append is under the lock; the calculation then runs on this single bar, and
        /// index advances even if txtCal logged an error, so indices keep matching bar positions.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.dataItems)
                {
                    this.dataItems.Add(data);
                }
                txtCal(data);
                System.Threading.Interlocked.Increment(ref this.index);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "Bandenvelope_AddData" + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }


        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }


        /// <summary>
        /// Each cast throws if a parameter is missing or has another type, and the catch then
        /// returns false; otherwise true is returned. The inner average gets the same type and
        /// period and is built fresh, so earlier bars fed to it are gone.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.input = (string)this.Parameter.GetValue("Input");
                this.avgperiod = (int)this.Parameter.GetValue("AvgPeriod");
                this.factor = (int)this.Parameter.GetValue("Factor");
                this.studyType = (Constants.AverageType)this.Parameter.GetValue("AvgType");

                this.MvgAvg = new MovingAverage();
                bool Check_Meth = this.MvgAvg.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), (Constants.AverageType)this.Parameter.GetValue("AvgType")));
                bool Check_Lookback = this.MvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), this.avgperiod));
                // The inner average's input is fixed to "Close" here; the Input field is read
                // above but not passed on.
                bool Check_Input = this.MvgAvg.Parameter.Add("Input", new Param(typeof(string), "Close"));
                bool Check_MinDataRequired = this.MvgAvg.ValidateParamter();
                return true;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_ValidateParamter" + exp.ToString());
                return false;
            }
        }

        public void Calculate()
        {
            try
            {
                lock (dataItems)
                {
                    try
                    {
                        // Recomputes every bar in order through CalculateNext, starting from
                        // empty result lists and a fresh moving average.
                        this.ClearResultData();
                        this.index = 1;
                        // Must run before replaying the bars, because txtCal feeds them to the
                        // MvgAvg instance created here.
                        this.ValidateParamter();
                        dataItems.ForEach(CalculateNext);

                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_Calculate" + ex.ToString());
                    }
                }
                this.HasResultData = true;
                Dictionary<string, List<ResultData>> tempresultDataData = this.results;
                ////to store previous result Data
                lock (tempresultDataData)
                {
                    // The lock is on the results dictionary captured just above, and only guards
                    // building the snapshot dictionary.
                    this.lastResults = this.ResultData;
                }
            }

            catch (Exception exp)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_Calculate" + exp.ToString());
            }
        }

        /// <summary>
        /// Shared per-bar step for both the full and the incremental paths; it reads the current
        /// index but leaves advancing it to the caller.
        /// </summary>
        private void txtCal(GraphDataItem Data)
        {
            float MvgAvgLast =  0.0f;
            float factorLast = 0.0f;
            float upperEnv = 0.0f;
            float lowerEnv = 0.0f;

            try
            {
                Data.CPrice = Data.CPrice;



                // Feeding the bar first lets the inner average include it before its last value is
                // read below.
                this.MvgAvg.AddData(Data);

                // While the inner average has no result yet, no band entry is written for this
                // bar; index still advances, so the first entry's Index can be above 1.
                if (this.MvgAvg.ResultData[this.MvgAvg.StudyName].Count > 0)
                {
                    MvgAvgLast = MvgAvg.ResultData[MvgAvg.StudyName].Last().Result;

                    // Each list is locked on its own, the same objects GetMinMaxValue locks while
                    // it reads them.
                    lock (results[key])
                    {
                        results[key].Add(new ResultData(this.index, Data.Date.ToString() + " " + Data.Time, MvgAvgLast, false, 0.0f));
                    }

                    // The half width is factor percent of the average. Factor 5 with an average
                    // of 200 gives a half width of 10, upper 210 and lower 190.
                    factorLast = MvgAvgLast * factor / 100f;

                    upperEnv = MvgAvgLast + factorLast;
                    lowerEnv = MvgAvgLast - factorLast;

                    lock (results["upper"])
                    {
                        results["upper"].Add(new ResultData(this.index, Data.Date.ToString() + " " + Data.Time, upperEnv, false, 0.0f));
                    }
                    lock (resultsByIndex["upper"])
                    {
                        // Indexed assignment, so a repeated index overwrites the earlier band
                        // entry instead of adding one.
                        resultsByIndex["upper"][this.index] = new ResultData(this.index, Data.Date.ToString() + " " + Data.Time, upperEnv, false, 0.0f);
                    }

                    lock (results["lower"])
                    {
                        results["lower"].Add(new ResultData(this.index, Data.Date.ToString() + " " + Data.Time, lowerEnv, false, 0.0f));
                    }
                    lock (resultsByIndex["lower"])
                    {
                        resultsByIndex["lower"][this.index] = new ResultData(this.index, Data.Date.ToString() + " " + Data.Time, lowerEnv, false, 0.0f);
                    }
                }
            }



            catch (Exception ex)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "Envelope_txtCal" + ex.ToString());
            }
        }



        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    // Only the newest bar is processed, and index is advanced. Last() throws on
                    // an empty list, and the catch below logs it.
                    GraphDataItem Data = this.dataItems.Last();
                    this.txtCal(Data);
                    System.Threading.Interlocked.Increment(ref this.index);
                }
                else
                {
                    this.Calculate();
                }

                // Runs on both branches, so lastResults is reset after an incremental update as
                // well as after a full recalculation.
                Dictionary<string, List<ResultData>> tempresultDataData = this.results;
                ////to store previous result Data
                lock (tempresultDataData)
                {
                    this.lastResults = this.ResultData;
                }
            }

            catch (Exception exp)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_Calculate" + exp.ToString());
            }

        }

        public void Plot()
        {
        }

        /// <summary>
        /// Lists and maps are cleared in place, not replaced, so the lists lastResults shares are
        /// emptied too.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (results != null)
                {
                    foreach (List<ResultData> tempresultDataData in results.Values)
                    {
                        tempresultDataData.Clear();
                    }

                    foreach (Dictionary<int, ResultData> tempDataRes in this.dicResultData.Values)
                    {
                        tempDataRes.Clear();
                    }
                }
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_ClearResultData" + ex.ToString());
            }
        }

        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is the value left when there are no results or no entry falls inside the
            // range.
            minVal = -9999f;
            maxVal = -9999f;

            List<float> result = new List<float>();
            Dictionary<string, List<ResultData>> tmpResultData = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
            {
                return;
            }

            lock (results)
            {
                // Copying the dictionary under its lock lets the loop below run without holding
                // that lock.
                tmpResultData = new Dictionary<string, List<ResultData>>(this.results);
            }

            foreach (KeyValuePair<string, List<ResultData>> kvp in tmpResultData)
            {
                try
                {
                    if (kvp.Value.Count > 0)
                    {
                        lock (kvp.Value)
                        {
                            // The range is inclusive and one past endIndex; startIndex 10 and
                            // endIndex 20 select indices 10 to 21.
                            List<ResultData> resultCollection = ((kvp.Value.ToList()).Where(x => x.Index >= startIndex && x.Index <= (endIndex + 1))).ToList();
                            if (resultCollection != null)
                            {
                                if (resultCollection.Count() > 0)
                                {
                                    result.Add(resultCollection.Min(t => t.Result));
                                    result.Add(resultCollection.Max(t => t.Result));
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnFireMessageWithDateTime(this, "BandEnvelope_GetMinMaxValue" + ex.ToString());
                }
            }
            if (result.Count > 0)
            {
                // The min and max are taken across the centre line and both bands together, so the
                // range covers the whole envelope.
                minVal = result.Min();
                maxVal = result.Max();
            }
        }

        public void UpdateData(GraphDataItem data)
        {
        }
        /// <summary>
        /// Used by Calculate() for each bar in order; it advances index after each bar just like
        /// the incremental paths.
        /// </summary>
        private void CalculateNext(GraphDataItem Data)
        {
            txtCal(Data);
            System.Threading.Interlocked.Increment(ref this.index);
        }
        #endregion
    }
}
