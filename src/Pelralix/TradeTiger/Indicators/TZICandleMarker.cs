/*
 * Classifies each candle into one of five categories (strong rally, sluggish rally, strong drop,
 * sluggish drop or base) and uses those labels to find supply and demand zones. Each candle is
 * scored against the previous candle's close, high and low, against the size of its own body and
 * against an Average True Range study that is fed the same candles. A 0 or 1 flag for every
 * category is recorded twice: as a list in dicresultData and as an index-keyed dictionary in
 * dicResultDataCandleMarker. Calculate() clears everything and replays all history, then scans the
 * flags for a leg-in candle, a run of base candles and a leg-out candle, and grades each resulting
 * zone through ExtendZone, CheckBaseViolation and CheckLegMomentum. AddData(GraphDataItem),
 * Calculate(true) and UpdateData handle one candle at a time. They share historicalData, the
 * previous-candle prices and the running index, which must advance once per classified candle and
 * return to zero in ClearResultData.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Text;
using System.Threading;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;
namespace Pelralix.TradeTiger.Indicators
{
    //This indicator is for CandleMarker Indicator
    [Serializable()]
    public class TZICandleMarker : IStudy
    {
        #region members

        /// <summary>
        /// Used as the prefix of StudyName, returned by StudyKey, and used by MinValue and MaxValue
        /// as the category key they look up in dicresultData.
        /// </summary>
        private string key;
        private string displayname;

        /// <summary>
        /// Running candle position. GetCandleMarkerStudy uses it as the Index and dictionary key of
        /// the entries it adds, and as the value it appends to the Lst* lists. Callers increment it
        /// with Interlocked only after classification, so the first candle after a clear gets 0.
        /// </summary>
        int index;
        /// <summary>
        /// lastClose, lastHigh and lastLow hold the previous classified candle's prices. They are
        /// written at the end of GetCandleMarkerStudy and read by the next call.
        /// </summary>
        float lastClose;
        float lastHigh;
        float lastLow;

        /// <summary>
        /// Parameters bag. The property setters write into it, several getters read from it, and
        /// ValidateParamter copies values from it back into the fields.
        /// </summary>
        private Parameters param;
        private string input;
        private int avgperiod;
        /// <summary>
        /// Maps each of the five category keys to a list with one ResultData per classified candle,
        /// in order, whose Result is 1 when the candle has that category and 0 otherwise. After a
        /// full Calculate, list position i corresponds to historicalData[i], which the zone scan
        /// relies on.
        /// </summary>
        [NonSerializedAttribute]
        private Dictionary<string, List<ResultData>> dicresultData = null;
        /// <summary>
        /// Snapshot of the results, replaced by a fresh shallow copy of dicresultData after each
        /// calculation or update. LastResultData returns a copy of it.
        /// </summary>
        [NonSerializedAttribute]
        private Dictionary<string, List<ResultData>> dicStudyLastResultData = null;
        private Constants.AverageType studyType;
        private float hlPercentage;
        [NonSerializedAttribute]
        private List<GraphDataItem> historicalData = new List<GraphDataItem>();
        /// <summary>
        /// Holds the same five per-candle flags as dicresultData, but each category is keyed by the
        /// running index instead of list position. Dictionary.Add here is what rejects a repeated
        /// index.
        /// </summary>
        [NonSerializedAttribute]
        private Dictionary<string, Dictionary<int, ResultData>> dicResultDataCandleMarker;

        /// <summary>
        /// Only reset in ClearResultData.
        /// </summary>
        private List<float> tempList = new List<float>();
        /// <summary>
        /// The ATR study receives every candle before that candle is classified, and its last ATR
        /// result feeds the ATR test in GetCandleMarkerStudy. The constructor and ValidateParamter
        /// each create a fresh instance, which discards its earlier candles.
        /// </summary>
        IStudy ATRStudy;
        [Browsable(false)]
        private bool isPattern = true;
        private bool isLegRallyStrongCandle = true;
        private bool isLegRallySluggishCandle = true;
        private bool isLegDropStrongCandle = true;
        private bool isLegDropSluggishCandle = true;
        private bool isBaseCandle = true;
        private bool isLegRallyStrongCandleVisible = true;
        private bool isLegRallySluggishCandleVisible = true;
        private bool isLegDropStrongCandleVisible = true;
        private bool isLegDropSluggishCandleVisible = true;
        private bool isBaseCandleVisible = true;
        private bool isExtension = true;
        private int numberOfDZ = 2;
        private int numberOfSZ = 2;
        /// <summary>
        /// This initial value only sets the field. The Multiplier getter reads Parameters, so the
        /// zone target uses whatever was last stored through the setter or ValidateParamter, and
        /// throws if nothing was stored.
        /// </summary>
        private decimal multiplier = 2;
        private int minNoBaseCandles = 1;
        private int maxNoBaseCandles = 6;
        private bool isStrongRallyZone = true;
        private bool isStrongDropZone = true;
        private bool isSluggishRallyZone = true;
        private bool isSluggishDropZone = true;
        private bool isStrongZone = true;

        /// <summary>
        /// Each list collects the index of every candle given that category, in classification
        /// order. ClearResultData replaces all five with new empty lists.
        /// </summary>
        public List<int> LstLegRallyStrong = new List<int>();
        public List<int> LstLegDropStrong = new List<int>();
        public List<int> LstLegRallySluggish = new List<int>();
        public List<int> LstLegDropSluggish = new List<int>();
        public List<int> LstBase = new List<int>();

        /// <summary>
        /// These five strings are the keys of both result dictionaries. Every lookup in the class
        /// goes through these fields, so editing the text changes the keys consumers see in
        /// ResultData and dicResultData.
        /// </summary>
        string isLRStrongC = "IsLegRallyStrongC";
        string iLRSlugC = "IsLegRallySluggishC";
        string iLDStrongC = "IsLegDropStrongC";
        string iLDSlugC = "IsLegDropSluggishC";
        string iBaseC = "IsBaseC";

        #endregion

        #region ctors

        /// <summary>
        /// Errors here are raised through GeneralEvents rather than thrown, so a failure part-way
        /// leaves an object whose later members may meet missing dictionary keys or a null ATR
        /// study.
        /// </summary>
        public TZICandleMarker()
        {
            try
            {

                Study = Constants.StudyType.TZICandle;
                displayname = "TZI CandleMarker";
                param = new Parameters();
                this.historicalData = new List<GraphDataItem>();
                tempList = new List<float>();
                // Both result structures are filled with all five keys immediately, because later
                // code indexes them by key without checking whether the key exists.
                dicresultData = new Dictionary<string, List<ResultData>>();
                dicStudyLastResultData = new Dictionary<string, List<ResultData>>();
                
                dicresultData.Add(isLRStrongC, new List<ResultData>());
                dicresultData.Add(iLDStrongC, new List<ResultData>());
                dicresultData.Add(iLRSlugC, new List<ResultData>());
                dicresultData.Add(iLDSlugC, new List<ResultData>());
                dicresultData.Add(iBaseC, new List<ResultData>());

                this.dicResultDataCandleMarker = new Dictionary<string, Dictionary<int, ResultData>>();
                this.dicResultDataCandleMarker.Add(isLRStrongC, new Dictionary<int, ResultData>());
                this.dicResultDataCandleMarker.Add(iLDStrongC, new Dictionary<int, ResultData>());
                this.dicResultDataCandleMarker.Add(iLRSlugC, new Dictionary<int, ResultData>());
                this.dicResultDataCandleMarker.Add(iLDSlugC, new Dictionary<int, ResultData>());
                this.dicResultDataCandleMarker.Add(iBaseC, new Dictionary<int, ResultData>());

                // The ATR study is created after the dictionaries; GetCandleMarkerStudy returns
                // without classifying when this field is null.
                ATRStudy = new AverageTrueRange();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error while creating objects" + ex.ToString());
            }

        }
        #endregion

        #region IStudy Members

        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return key;
            }
        }
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return displayname;
            }
        }
        /// <summary>
        /// Assigning a new Parameters object does not refresh any backing field. The getters that
        /// read Parameters see the new values at once, while fields such as hlPercentage, avgperiod
        /// and input change only when ValidateParamter runs.
        /// </summary>
        [Browsable(false)]
        public Parameters Parameter
        {
            get
            {
                return param;
            }
            set
            {
                param = value;
            }

        }

        /// <summary>
        /// Each boolean setter from here to IsBaseCandleVisible follows one pattern: it stores the
        /// field and writes the same value into Parameters under the property's own name. The
        /// getters return the field, so the two copies match only while every change goes through
        /// the setter.
        /// </summary>
        [Category("Parameters"), Description("Is Leg Rally Sluggish Candle Condition applied"), DisplayName("IsPattern")]
        public bool IsPattern
        {
            get { return isPattern; }
            set
            {
                isPattern = value;
                this.Parameter.SetValue("IsPattern", value);
            }
        }

        [Category("Parameters"), Description("Is Leg Rally Strong Candle Condition applied"), DisplayName("IsLegRallyStrongCandle")]
        public bool IsLegRallyStrongCandle
        {
            get { return isLegRallyStrongCandle; }
            set
            {
                isLegRallyStrongCandle = value;
                this.Parameter.SetValue("IsLegRallyStrongCandle", value);
            }
        }

        [Category("Parameters"), Description("Is Leg Rally Sluggish Candle Condition applied"), DisplayName("IsLegRallySluggishCandle")]
        public bool IsLegRallySluggishCandle
        {
            get { return isLegRallySluggishCandle; }
            set
            {
                isLegRallySluggishCandle = value;
                this.Parameter.SetValue("IsLegRallySluggishCandle", value);
            }
        }
        [Category("Parameters"), Description("Is Leg Drop Strong Candle Condition applied"), DisplayName("IsLegDropStrongCandle")]
        public bool IsLegDropStrongCandle
        {
            get { return isLegDropStrongCandle; }
            set
            {
                isLegDropStrongCandle = value;
                this.Parameter.SetValue("IsLegDropStrongCandle", value);
            }
        }
        [Category("Parameters"), Description("Is Leg Drop Sluggish Candle Condition applied"), DisplayName("IsLegDropSluggishCandle")]
        public bool IsLegDropSluggishCandle
        {
            get { return isLegDropSluggishCandle; }
            set
            {
                isLegDropSluggishCandle = value;
                this.Parameter.SetValue("IsLegDropSluggishCandle", value);
            }
        }
        [Category("Parameters"), Description("Is Base Candle Condition applied"), DisplayName("IsBaseCandle")]
        public bool IsBaseCandle
        {


            get { return isBaseCandle; }
            set
            {
                isBaseCandle = value;
                this.Parameter.SetValue("IsBaseCandle", value);
            }
        }

        [Category("Parameters"), Description("Is Leg Rally Strong CandleVisible Condition applied"), DisplayName("IsLegRallyStrongCandleVisible")]
        public bool IsLegRallyStrongCandleVisible
        {

            get { return isLegRallyStrongCandleVisible; }
            set
            {
                isLegRallyStrongCandleVisible = value;
                this.Parameter.SetValue("IsLegRallyStrongCandleVisible", value);
            }
        }
        [Category("Parameters"), Description("Is Leg Rally Sluggish CandleVisible Condition applied"), DisplayName("IsLegRallySluggishCandleVisible")]
        public bool IsLegRallySluggishCandleVisible
        {

            get { return isLegRallySluggishCandleVisible; }
            set
            {
                isLegRallySluggishCandleVisible = value;
                this.Parameter.SetValue("IsLegRallySluggishCandleVisible", value);
            }
        }
        [Category("Parameters"), Description("Is Leg Drop Strong CandleVisible Condition applied"), DisplayName("IsLegDropStrongCandleVisible")]
        public bool IsLegDropStrongCandleVisible
        {

            get { return isLegDropStrongCandleVisible; }
            set
            {
                isLegDropStrongCandleVisible = value;
                this.Parameter.SetValue("IsLegDropStrongCandleVisible", value);
            }
        }
        [Category("Parameters"), Description("Is Leg Drop Sluggish CandleVisible Condition applied"), DisplayName("IsLegDropSluggishCandleVisible")]
        public bool IsLegDropSluggishCandleVisible
        {

            get { return isLegDropSluggishCandleVisible; }
            set
            {
                isLegDropSluggishCandleVisible = value;
                this.Parameter.SetValue("IsLegDropSluggishCandleVisible", value);
            }
        }
        [Category("Parameters"), Description("Is Base CandleVisible Condition applied"), DisplayName("IsBaseCandleVisible")]
        public bool IsBaseCandleVisible
        {

            get { return isBaseCandleVisible; }
            set
            {
                isBaseCandleVisible = value;
                this.Parameter.SetValue("IsBaseCandleVisible", value);
            }
        }

        /// <summary>
        /// GetCandleMarkerStudy's body test reads this getter, which returns the field.
        /// ValidateParamter assigns the field straight from Parameters, so a stored value outside
        /// 0..100 reaches the body test without the fallback below.
        /// </summary>
        public float HLPercentage
        {
            get { return hlPercentage; }
            set
            {
                // Values outside 0..100 fall back to 50.
                if (value < 0 || value > 100)
                {
                    value = 50;
                }
                hlPercentage = value;
                this.Parameter.SetValue("HLPercentage", value);
            }
        }
        [Category("Parameters"), Description("Is Zone Extension applied"), DisplayName("IsExtension")]
        public bool IsExtension
        {
            get { return isExtension; }
            set
            {
                isExtension = value;
                this.Parameter.SetValue("IsExtension", value);
            }
        }
        /// <summary>
        /// Negative counts fall back to 2, but zero is accepted. The field is written, but this
        /// getter ignores it and reads Parameters.
        /// </summary>
        public int NumberOfDZ
        {

            // The getter reads the Parameters collection, not the backing field, so it throws if
            // the key was never set.
            get { return (int)Parameter.GetValue("NumberOfDZ"); }
            set
            {
                if (value < 0)
                {
                    value = 2;
                }
                numberOfDZ = value;
                this.Parameter.SetValue("NumberOfDZ", value);
            }
        }
        /// <summary>
        /// Same rules as NumberOfDZ: negative values become 2, and the getter reads Parameters and
        /// throws if the key was never stored.
        /// </summary>
        public int NumberOfSZ
        {

            get { return (int)Parameter.GetValue("NumberOfSZ"); }
            set
            {
                if (value < 0)
                {
                    value = 2;
                }
                numberOfSZ = value;
                this.Parameter.SetValue("NumberOfSZ", value);
            }
        }

        /// <summary>
        /// The getter unboxes the stored object as decimal. It throws if the key is missing or if
        /// the value was stored as any other numeric type.
        /// </summary>
        public decimal Multiplier
        {
            get
            {
                return (decimal)Parameter.GetValue("Multiplier");
            }
            set
            {
                // Zero falls back to 2, because with a multiplier of zero the target price would
                // sit right on the base edge.
                if (value.Equals(decimal.Zero))
                {
                    value = 2;
                }
                multiplier = value;
                this.Parameter.SetValue("Multiplier", value);
            }
        }

        public int MinNoBaseCandles
        {

            get { return (int)Parameter.GetValue("MinNoBaseCandles"); }
            set
            {
                // The valid range is 0..6, and out-of-range values fall back to 1. Nothing
                // enforces Min <= Max.
                if (value < 0 || value > 6)
                {
                    value = 1;
                }
                minNoBaseCandles = value;
                this.Parameter.SetValue("MinNoBaseCandles", value);
            }
        }
        /// <summary>
        /// Out-of-range values fall back to 6 here, unlike the 1 used by MinNoBaseCandles.
        /// Calculate reads both getters for every candidate zone, so each check is a Parameters
        /// lookup.
        /// </summary>
        public int MaxNoBaseCandles
        {

            get { return (int)Parameter.GetValue("MaxNoBaseCandles"); }
            set
            {
                if (value < 0 || value > 6)
                {
                    value = 6;
                }
                maxNoBaseCandles = value;
                this.Parameter.SetValue("MaxNoBaseCandles", value);
            }
        }

        /// <summary>
        /// These zone getters unbox a bool from Parameters and throw when the key is absent, unlike
        /// the candle flag getters above, which return their fields.
        /// </summary>
        [Category("Parameters"), Description("Is Strong Rally Zone applied"), DisplayName("IsStrongRallyZone")]
        public bool IsStrongRallyZone
        {
            get { return (bool)this.Parameter.GetValue("IsStrongRallyZone"); }
            set
            {
                isStrongRallyZone = value;
                this.Parameter.SetValue("IsStrongRallyZone", value);
            }
        }

        [Category("Parameters"), Description("Is Strong Drop Zone applied"), DisplayName("IsStrongDropZone")]
        public bool IsStrongDropZone
        {
            get { return (bool)this.Parameter.GetValue("IsStrongDropZone"); }
            set
            {
                isStrongDropZone = value;
                this.Parameter.SetValue("IsStrongDropZone", value);
            }
        }

        [Category("Parameters"), Description("Is Sluggish Rally Zone applied"), DisplayName("IsSluggishRallyZone")]
        public bool IsSluggishRallyZone
        {
            get { return (bool)this.Parameter.GetValue("IsSluggishRallyZone"); }
            set
            {
                isSluggishRallyZone = value;
                this.Parameter.SetValue("IsSluggishRallyZone", value);
            }
        }

        [Category("Parameters"), Description("Is Sluggish Drop Zone applied"), DisplayName("IsSluggishDropZone")]
        public bool IsSluggishDropZone
        {
            get { return (bool)this.Parameter.GetValue("IsSluggishDropZone"); }
            set
            {
                isSluggishDropZone = value;
                this.Parameter.SetValue("IsSluggishDropZone", value);
            }
        }

        [Category("Parameters"), Description("Is Strong Zone applied"), DisplayName("IsStrongZone")]
        public bool IsStrongZone
        {
            get { return (bool)this.Parameter.GetValue("IsStrongZone"); }
            set
            {
                isStrongZone = value;
                this.Parameter.SetValue("IsStrongZone", value);
            }
        }

        /// <summary>
        /// Null until the first Calculate. Calculate clears the existing list and then assigns a
        /// new one, so a reference taken earlier ends up holding an empty list rather than the old
        /// zones.
        /// </summary>
        public List<ZoneDetails> LstDemandZones { get; set; }

        public List<ZoneDetails> LstSupplyZones { get; set; }

        /// <summary>
        /// Returns the live candle list, not a copy, so a caller iterating it should take the
        /// historicalData lock that the class uses.
        /// </summary>
        public List<GraphDataItem> Data
        {
            get
            {
                return this.historicalData;
            }
        }

        /// <summary>
        /// Replaces the candle list contents under the lock but classifies nothing and leaves the
        /// results as they were. Calculate() must follow before the results match the new data. A
        /// null argument is ignored.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                if (dataItem != null)
                {
                    if (this.historicalData == null)
                    {
                        this.historicalData = new List<GraphDataItem>();
                    }
                    lock (this.historicalData)
                    {
                        this.historicalData.Clear();
                        this.historicalData.AddRange(dataItem);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error While adding Data" + ex.ToString());
            }
        }

        /// <summary>
        /// The copy is only of the dictionary; the lists inside are the same objects as in
        /// dicresultData. Callers therefore see later appends to those lists until ClearResultData
        /// swaps in new lists.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dicLocal = new Dictionary<string, List<ResultData>>();
                if (dicresultData != null)
                {
                    dicLocal = new Dictionary<string, List<ResultData>>(this.dicresultData);
                }
                return dicLocal;
            }
        }
        /// <summary>
        /// Exposes the keyed flags directly. ClearResultData replaces the whole dictionary, so a
        /// reference read earlier keeps the old flags after a recalculation.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get { return this.dicResultDataCandleMarker; } set { this.dicResultDataCandleMarker = value; } }
        //Retrieve Last ResultData Values 
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            // Each read makes a new dictionary over the current snapshot's lists; when the
            // snapshot is null, an empty dictionary is returned.
            get
            {
                Dictionary<string, List<ResultData>> dicLocal = new Dictionary<string, List<ResultData>>();
                if (dicStudyLastResultData != null)
                {
                    dicLocal = new Dictionary<string, List<ResultData>>(this.dicStudyLastResultData);
                }
                return dicLocal;
            }
        }


        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }
        #endregion


        //MA Type as SMA or EMA.
        [Browsable(false)]
        [Category("Parameters"), Description("Type Of Moving Average")]
        public Constants.AverageType AvgType
        {
            get { return studyType; }
            set
            {
                studyType = value;
                this.Parameter.SetValue("AverageType", value);
            }
        }

        //MA Period, Range is 2 to 1000.
        [Category("Parameters")]
        [DisplayName("Avg Period")]
        [Description("Value should be Min 2 to Max 1000")]
        public int AvgPeriod
        {
            // The getter returns the field, while the setter also stores the value as
            // AverageLength, which ValidateParamter later reads back.
            get { return avgperiod; }
            set
            {
                // Out-of-range periods keep the previous period.
                if (value < 2 || value > 1000)
                    value = this.avgperiod;
                avgperiod = value;
                this.Parameter.SetValue("AverageLength", value);
            }
        }

        //Type of OHLC input used to calculate Study.
        [Category("Parameters")]
        [Description("OHLC Input")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                this.Parameter.SetValue("InputType", value);
            }
        }
        /// <summary>
        /// The first letter of the average type's name is used. For example, key K, a type whose
        /// name starts with E, period 20 and input Close give K(E,20,Close). A null key or input
        /// concatenates as empty text.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder name;
                name = new StringBuilder();
                try
                {
                    name.Append(key + "(" + studyType.ToString().Substring(0, 1) + "," + avgperiod.ToString() + "," + input + ")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseExceptionEvent(this, "Error while displaying Study Name" + ex.ToString());
                }

                return name.ToString();

            }
        }
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Plain string equality, so two nulls match.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return ProcessKey == key;
        }

        /*Returns First value of NthPrevious
        * Parameters- length, Period (input)
        */
        public float NthPrevious(string key, int value)
        {
            // An unknown key throws KeyNotFoundException, which is caught and gives 0, the same
            // value as an unset flag. A negative value asks for a position at or beyond Count,
            // which also lands in the catch and returns 0.
            try
            {
                if (dicresultData[key].Count > value)
                {
                    // With value 0 this returns the last entry, and with value 1 the one before
                    // it. If value is not below Count, 0 is returned below.
                    return (float)dicresultData[key].ElementAt(dicresultData[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in NthPrevious" + ex.ToString());
                return 0f;
            }
        }

        /*Returns Last value of Last()
        * Parameters- length
        */
        public float LastValue(string key)
        {
            // Returns the newest flag for the key, 0 for an empty series, and 0 through the catch
            // for an unknown key.
            try
            {
                if (dicresultData[key].Count > 0)
                {
                    return (float)dicresultData[key][dicresultData[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in LastValue()" + ex.ToString());
                return 0f;
            }
        }

        /// <summary>
        /// MinValue and MaxValue read the series named by the key field, and every entry in it is 0
        /// or 1.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                List<ResultData> data = dicresultData[key];
                // This throws when key is null or missing, or when the series is empty.
                return data.Min(x => (float)x.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                List<ResultData> data = dicresultData[key];
                return data.Max(x => (float)x.Result);
            }
        }

        /// <summary>
        /// Append, classify and increment happen under one lock, so a concurrent Calculate cannot
        /// replay the list while this candle is only half recorded. Use either this method or
        /// appending the candle and then calling Calculate(true), not both, because each one
        /// classifies the newest candle and advances index.
        /// </summary>
        [Browsable(false)]
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.historicalData)
                {
                    this.historicalData.Add(data);
                    // Classification happens before index increments, so the new entries are keyed
                    // by the index in effect before this call.
                    GetCandleMarkerStudy(data, false);
                    Interlocked.Increment(ref index);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in AddData(GraphDataItem data)" + ex.ToString());
            }
        }

        //Display Type of the chart (OnChart/Helper).
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            // The study always reports itself as drawn on the price chart.
            get
            {
                return Constants.DisplayType.OnChart;
            }
        }

        //Retrieves the value of study at given date/time.
        public float GetValueAt(string dateTime)
        {
            return 0f;
        }

        /// <summary>
        /// Set to true by a full Calculate over non-empty data and by UpdateData. Set to false by
        /// ClearResultData and by failures in Calculate or UpdateData. GetMinMaxValue returns its
        /// -9999 defaults while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }


        /// <summary>
        /// Copies stored parameters back into the fields and returns true only if every read and
        /// conversion succeeds. Any missing key, null value or bad conversion is raised as an event
        /// and gives false, leaving the fields read so far already changed.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {

                // Calling ToString on a missing value throws, so HLPercentage must be present even
                // though the check only looks for empty text.
                if (!string.IsNullOrEmpty(this.Parameter.GetValue("HLPercentage").ToString()))
                {

                    //Retrieve HLPercentage value from Parameter collection.
                    hlPercentage = Convert.ToSingle(this.Parameter.GetValue("HLPercentage"));
                }

                input = (string)this.Parameter.GetValue("InputType");

                // avgperiod is assigned directly, so the 2..1000 rule in the AvgPeriod setter is
                // not applied to stored values.
                avgperiod = Convert.ToInt32(this.Parameter.GetValue("AverageLength"));
                // These four go through their setters, so the fallbacks apply, and the corrected
                // value is written back into Parameters.
                this.NumberOfDZ = Convert.ToInt32(this.Parameter.GetValue("NumberOfDZ"));
                this.NumberOfSZ = Convert.ToInt32(this.Parameter.GetValue("NumberOfSZ"));
                this.Multiplier = Convert.ToDecimal(this.Parameter.GetValue("Multiplier"));
                this.AvgType = (Constants.AverageType)this.Parameter.GetValue("AverageType");
                // A new ATR study has no candles, so a full Calculate is needed afterwards before
                // incremental updates produce ATR values.
                ATRStudy = new AverageTrueRange();
                var lblAvgLen = object.Equals(this.ATRStudy.Parameter.GetValue("AverageLength"), avgperiod);
                var lblAvgType = object.Equals(this.ATRStudy.Parameter.GetValue("AverageType"), AvgType);
                var lblInptTyp = this.ATRStudy.Parameter.GetValue("InputType") == input;
                var lblStudyKey = this.ATRStudy.StudyKey == Constants.TA_ATR;



                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in validating" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs in two phases. First every candle is replayed through classification; then the
        /// flags are scanned for zones. Errors in the second phase are caught inside, so zones
        /// found before the error stay in the lists.
        /// </summary>
        public void Calculate()
        {
            try
            {
                if (LstSupplyZones != null)
                {
                    LstSupplyZones.Clear();
                }
                if (LstDemandZones != null)
                {
                    LstDemandZones.Clear();
                }

                // A full recalculation clears every result and replays all candles in order,
                // because each classification depends on the previous candle's close, high and
                // low.
                lock (this.historicalData)
                {
                    // ClearResultData resets index to 0 before the replay, so the entries added by
                    // CalculateIntraday get indexes 0 to Count-1, matching their positions in
                    // historicalData.
                    ClearResultData();
                    if (historicalData.Count() > 0)
                    {
                        this.historicalData.ForEach(CalculateIntraday);
                        HasResultData = true;
                    }
                }

                // This lock is taken on the old dictionary, but the field is then replaced with a
                // shallow copy of the current results.
                lock (this.dicStudyLastResultData)
                {
                    this.dicStudyLastResultData = (Dictionary<string, List<ResultData>>)this.ResultData;
                }

                try
                {
                    // The scan works on a shallow copy so that new keys cannot appear during
                    // iteration; the lists inside are still shared with dicresultData.
                    Dictionary<string, List<ResultData>> ourResultData;
                    lock (this.dicresultData)
                    {
                        ourResultData = new Dictionary<string, List<ResultData>>(this.dicresultData);
                    }

                    // New lists are created here, separate from the ones cleared at the top of the
                    // method.
                    LstDemandZones = new List<ZoneDetails>();
                    LstSupplyZones = new List<ZoneDetails>();
                    // Every candle is tried as a leg-in. Because i advances by one and not past
                    // the zone, base candles are passed over (none of their leg flags is 1), and a
                    // leg-out candle can start the next zone.
                    for (int i = 0; i < this.historicalData.Count; i++)
                    {
                        // The start flags come from candle i and the end flags from the leg-out
                        // candle. The rest stay false, so each zone has exactly one start flag and
                        // one end flag set.
                        bool flagLRStrong = false, flagLDStrong = false, flagLRSluggish = false, flagLDSluggish = false;
                        bool flagOutLRStrong = false, flagOutLDStrong = false, flagOutLRSluggish = false, flagOutLDSluggish = false;

                        // The scan stops entirely as soon as any category series is shorter than
                        // the candle position i. This keeps every indexed lookup below within
                        // range.
                        if (!(ourResultData != null && ourResultData[isLRStrongC] != null && ourResultData[isLRStrongC].Count > 0 &&
                            ourResultData[isLRStrongC].Count > i && ourResultData[isLRStrongC][i] != null &&
                            ourResultData.ContainsKey(iLRSlugC) && ourResultData[iLRSlugC].Count > 0 && ourResultData[iLRSlugC].Count > i &&
                            ourResultData.ContainsKey(iLDStrongC) && ourResultData[iLDStrongC] != null && ourResultData[iLDStrongC].Count > i &&
                            ourResultData.ContainsKey(iLDSlugC) && ourResultData[iLDSlugC].Count > i))
                        {
                            return;
                        }

                        // An empty base series ends the whole scan here, before the base loop
                        // indexes it.
                        if (ourResultData[isLRStrongC].Count == 0 || ourResultData[iLRSlugC].Count == 0 || ourResultData[iLDStrongC].Count == 0 ||
                            ourResultData[iLDSlugC].Count == 0 || ourResultData[iBaseC].Count == 0)
                        {
                            return;
                        }

                        if (ourResultData[isLRStrongC].Count <= 0 || ourResultData[iLRSlugC].Count <= 0)
                        {
                            continue;
                        }

                        // Worked example: candle 3 is a strong rally, candles 4 and 5 are base and
                        // candle 6 is a sluggish rally. The base run gives countBaseCandle 2 and
                        // bounds from the highest high and lowest low of candles 4 and 5. With the
                        // default range 1..6 this gives a DZ zone with StartTime 4, EndTime 5,
                        // IsStrongRallyStart and IsSluggishRallyEnd.
                        if (ourResultData[isLRStrongC][i] != null &&
                            (ourResultData[isLRStrongC][i].Result == 1 || ourResultData[iLRSlugC][i].Result == 1))//first condition LegRally
                        {
                            if (ourResultData[isLRStrongC][i].Result == 1)
                                flagLRStrong = true;
                            else
                                flagLRSluggish = true;
                            // This collects the consecutive base candles that follow leg-in candle
                            // i. Their highest high and lowest low become the zone bounds.
                            int j = i + 1;
                            int countBaseCandle = 0;
                            // These lists gather the highs, lows, dates and positions of the base
                            // run; only their first, last, maximum and minimum values are used.
                            List<float> listHigh = new List<float>(), listLow = new List<float>();
                            List<int> listBaseCandleDate = new List<int>(), listBaseCandleIndex = new List<int>();
                            lock (this.historicalData)
                            {
                                // The body only advances j when the candle is non-null, so a null
                                // candle inside a run of base candles would keep the loop on the
                                // same position.
                                while (j < this.historicalData.Count && ourResultData[iBaseC].Count > j && ourResultData[iBaseC][j].Result == 1)
                                {
                                    if (this.historicalData[j] != null)
                                    {
                                        listHigh.Add(this.historicalData[j].HPrice);
                                        listLow.Add(this.historicalData[j].LPrice);
                                        listBaseCandleDate.Add(this.historicalData[j].Date);
                                        listBaseCandleIndex.Add(j);
                                        countBaseCandle++;
                                        j = j + 1;
                                    }
                                }
                            }
                            // All of these stay 0 when the leg-in is followed directly by another
                            // leg candle. The firstBaseDate check below then rejects the zone, so
                            // a zone always has at least one base candle.
                            long firstBaseDate = 0, firstBaseIndex = 0, lastBaseDate = 0, lastBaseIndex = 0;
                            float maxBaseCandleHigh = 0f, minBaseCandleLow = 0f;
                            if (listBaseCandleDate.Count > 0)
                            {
                                firstBaseDate = listBaseCandleDate[0];
                            }
                            if (listBaseCandleIndex.Count > 0)
                            {
                                firstBaseIndex = listBaseCandleIndex[0];
                            }
                            if (listBaseCandleDate.Count > 0)
                            {
                                lastBaseDate = listBaseCandleDate.Last();
                            }
                            if (listBaseCandleIndex.Count > 0)
                            {
                                lastBaseIndex = listBaseCandleIndex.Last();
                            }
                            if (listHigh.Count > 0)
                            {
                                maxBaseCandleHigh = listHigh.Max();
                            }
                            if (listLow.Count > 0)
                            {
                                minBaseCandleLow = listLow.Min();
                            }
                            // There must be a leg-out candle after the base run; a run that
                            // reaches the end of the data forms no zone.
                            if (j >= ourResultData[isLRStrongC].Count)
                            {
                                continue;
                            }
                            // A rally out of the base makes a demand zone whatever the leg in was.
                            // A drop out makes a supply zone.
                            if ((ourResultData[isLRStrongC] != null && ourResultData[isLRStrongC].Count >= j &&
                                ourResultData[isLRStrongC][j] != null && ourResultData[isLRStrongC][j].Result == 1) ||
                                (ourResultData[iLRSlugC] != null && ourResultData[iLRSlugC].Count >= j &&
                                ourResultData[iLRSlugC][j] != null && ourResultData[iLRSlugC][j].Result == 1))
                            {
                                // Zones require a dated, positive-high base whose length lies
                                // within MinNoBaseCandles..MaxNoBaseCandles.
                                if (firstBaseDate <= 0 || !(maxBaseCandleHigh > 0) ||
                                    countBaseCandle < MinNoBaseCandles || countBaseCandle > MaxNoBaseCandles)
                                {
                                    continue;
                                }
                                // By this point the leg-out candle has one of the two rally flags
                                // set, so a value other than 1 in the strong series means it is
                                // sluggish.
                                if (ourResultData[isLRStrongC][j].Result == 1)
                                    flagOutLRStrong = true;
                                else
                                    flagOutLRSluggish = true;
                                // Strength is graded from the leg-in position i, so the extension
                                // and violation scans begin at the first base candle rather than
                                // after the base.
                                bool isExtended = ExtendZoneLegDrop(ourResultData, i, maxBaseCandleHigh, minBaseCandleLow);
                                lock (LstDemandZones)
                                {
                                    // The field pairs mix time and index: HighIndex receives the
                                    // last base date and LowTime receives the first base index.
                                    LstDemandZones.Add(new ZoneDetails
                                    {
                                        StartDate = firstBaseDate,
                                        EndDate = lastBaseDate,
                                        StartTime = firstBaseIndex,
                                        EndTime = lastBaseIndex,
                                        StartPrice = maxBaseCandleHigh,
                                        EndPrice = minBaseCandleLow,
                                        ZoneType = "DZ",
                                        IsSluggishDropEnd = flagOutLDSluggish,
                                        IsSluggishRallyEnd = flagOutLRSluggish,
                                        IsStrongDropEnd = flagOutLDStrong,
                                        IsStrongRallyEnd = flagOutLRStrong,
                                        IsSluggishDropStart = flagLDSluggish,
                                        IsSluggishRallyStart = flagLRSluggish,
                                        IsStrongDropStart = flagLDStrong,
                                        IsStrongRallyStart = flagLRStrong,
                                        IsStrongZone = isExtended
                                    });
                                }
                                // After the zone is added the scan moves to the next i, so the
                                // supply tests below are not tried for the same leg-in.
                                continue;
                            }
                            // A leg-out that is neither a rally nor a drop produces no zone; this
                            // also covers a run that ended because of a null candle or a short
                            // base series.
                            if (ourResultData[iLDStrongC][j].Result != 1 && ourResultData[iLDSlugC][j].Result != 1)
                            {
                                continue;
                            }
                            if (firstBaseDate <= 0 || !(maxBaseCandleHigh > 0) ||
                                countBaseCandle < MinNoBaseCandles || countBaseCandle > MaxNoBaseCandles)
                            {
                                continue;
                            }
                            if (ourResultData[iLDStrongC][j].Result == 1)
                                flagOutLDStrong = true;
                            else
                                flagOutLDSluggish = true;
                            // Rally-base-drop gives a supply zone, graded by the downward checks
                            // in ExtendZoneLegRally.
                            bool isSupplyExtended = ExtendZoneLegRally(ourResultData, i, maxBaseCandleHigh, minBaseCandleLow);
                            lock (LstSupplyZones)
                            {
                                LstSupplyZones.Add(new ZoneDetails
                                {
                                    StartDate = firstBaseDate,
                                    EndDate = lastBaseDate,
                                    StartTime = firstBaseIndex,
                                    EndTime = lastBaseIndex,
                                    StartPrice = maxBaseCandleHigh,
                                    EndPrice = minBaseCandleLow,
                                    ZoneType = "SZ",
                                    IsSluggishDropEnd = flagOutLDSluggish,
                                    IsSluggishRallyEnd = flagOutLRSluggish,
                                    IsStrongDropEnd = flagOutLDStrong,
                                    IsStrongRallyEnd = flagOutLRStrong,
                                    IsSluggishDropStart = flagLDSluggish,
                                    IsSluggishRallyStart = flagLRSluggish,
                                    IsStrongDropStart = flagLDStrong,
                                    IsStrongRallyStart = flagLRStrong,
                                    IsStrongZone = isSupplyExtended
                                });
                            }
                        }
                        else if ((ourResultData.ContainsKey(iLDStrongC) && ourResultData[iLDStrongC] != null &&
                            ourResultData[iLDStrongC].Count > i && ourResultData[iLDStrongC][i].Result == 1) ||
                            (ourResultData.ContainsKey(iLDSlugC) && ourResultData[iLDSlugC].Count > i &&
                            ourResultData[iLDSlugC][i].Result == 1))//second condition LegDrop
                        {
                            // Drop leg-in: the same base collection and leg-out tests as the rally
                            // branch, so drop-base-rally gives a demand zone and drop-base-drop
                            // gives a supply zone.
                            if (ourResultData[iLDStrongC][i].Result == 1)
                                flagLDStrong = true;
                            else
                                flagLDSluggish = true;

                            int k = i + 1;
                            int countBaseCandle = 0;
                            List<float> listHigh = new List<float>(), listLow = new List<float>();
                            List<int> listBaseCandleDate = new List<int>(), listBaseCandleIndex = new List<int>();
                            lock (this.historicalData)
                            {
                                while (k < this.historicalData.Count && ourResultData[iBaseC].Count > k && ourResultData[iBaseC][k].Result == 1)
                                {
                                    // This try wraps one step of the base loop. An exception is
                                    // raised as an event, and the loop then tests the same k
                                    // again.
                                    try
                                    {
                                        if (this.historicalData[k] != null)
                                        {
                                            listHigh.Add(this.historicalData[k].HPrice);
                                            listLow.Add(this.historicalData[k].LPrice);
                                            listBaseCandleDate.Add(this.historicalData[k].Date);
                                            listBaseCandleIndex.Add(k);
                                            countBaseCandle++;
                                            k = k + 1;
                                        }
                                    }
                                    catch (ArgumentOutOfRangeException ex)
                                    {
                                        GeneralEvents.Reference.RaiseExceptionEvent(this, "Index out of range while calculating base candle high and low:" + k.ToString() + ex.ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.RaiseExceptionEvent(this, "Index out of range while calculating base candle high and low:" + ex.ToString());
                                    }
                                }
                            }

                            long firstBaseDate = 0, firstBaseIndex = 0, lastBaseDate = 0, lastBaseIndex = 0;
                            float maxBaseCandleHigh = 0f, minBaseCandleLow = 0f;
                            if (listBaseCandleDate.Count > 0)
                            {
                                firstBaseDate = listBaseCandleDate[0];
                            }
                            if (listBaseCandleIndex.Count > 0)
                            {
                                firstBaseIndex = listBaseCandleIndex[0];
                            }
                            if (listBaseCandleDate.Count > 0)
                            {
                                lastBaseDate = listBaseCandleDate.Last();
                            }
                            if (listBaseCandleIndex.Count > 0)
                            {
                                lastBaseIndex = listBaseCandleIndex.Last();
                            }
                            if (listHigh.Count > 0)
                            {
                                maxBaseCandleHigh = listHigh.Max();
                            }
                            if (listLow.Count > 0)
                            {
                                minBaseCandleLow = listLow.Min();
                            }

                            if (k >= ourResultData[isLRStrongC].Count)
                            {
                                continue;
                            }
                            if ((ourResultData.ContainsKey(isLRStrongC) && ourResultData[isLRStrongC] != null &&
                                ourResultData[isLRStrongC].Count > 0 && ourResultData[isLRStrongC].Count > k &&
                                ourResultData[iLRSlugC].Count > 0 && ourResultData[isLRStrongC][k].Result == 1) ||
                                ourResultData[iLRSlugC][k].Result == 1)
                            {
                                if (firstBaseDate <= 0 || !(maxBaseCandleHigh > 0) ||
                                    countBaseCandle < MinNoBaseCandles || countBaseCandle > MaxNoBaseCandles)
                                {
                                    continue;
                                }
                                if (ourResultData[isLRStrongC][k].Result == 1)
                                    flagOutLRStrong = true;
                                else
                                    flagOutLRSluggish = true;
                                bool isExtended = ExtendZoneLegDrop(ourResultData, i, maxBaseCandleHigh, minBaseCandleLow);
                                lock (LstDemandZones)
                                {
                                    LstDemandZones.Add(new ZoneDetails
                                    {
                                        StartDate = firstBaseDate,
                                        EndDate = lastBaseDate,
                                        StartTime = firstBaseIndex,
                                        EndTime = lastBaseIndex,
                                        StartPrice = maxBaseCandleHigh,
                                        EndPrice = minBaseCandleLow,
                                        ZoneType = "DZ",
                                        IsSluggishDropEnd = flagOutLDSluggish,
                                        IsSluggishRallyEnd = flagOutLRSluggish,
                                        IsStrongDropEnd = flagOutLDStrong,
                                        IsStrongRallyEnd = flagOutLRStrong,
                                        IsSluggishDropStart = flagLDSluggish,
                                        IsSluggishRallyStart = flagLRSluggish,
                                        IsStrongDropStart = flagLDStrong,
                                        IsStrongRallyStart = flagLRStrong,
                                        IsStrongZone = isExtended
                                    });
                                }
                                continue;
                            }
                            if (ourResultData[iLDStrongC][k].Result != 1 && ourResultData[iLDSlugC][k].Result != 1)
                            {
                                continue;
                            }
                            if (firstBaseDate <= 0 || !(maxBaseCandleHigh > 0) ||
                                countBaseCandle < MinNoBaseCandles || countBaseCandle > MaxNoBaseCandles)
                            {
                                continue;
                            }
                            if (ourResultData[iLDStrongC][k].Result == 1)
                                flagOutLDStrong = true;
                            else
                                flagOutLDSluggish = true;
                            bool isSupplyExtended = ExtendZoneLegRally(ourResultData, i, maxBaseCandleHigh, minBaseCandleLow);
                            lock (LstSupplyZones)
                            {
                                LstSupplyZones.Add(new ZoneDetails
                                {
                                    StartDate = firstBaseDate,
                                    EndDate = lastBaseDate,
                                    StartTime = firstBaseIndex,
                                    EndTime = lastBaseIndex,
                                    StartPrice = maxBaseCandleHigh,
                                    EndPrice = minBaseCandleLow,
                                    ZoneType = "SZ",
                                    IsSluggishDropEnd = flagOutLDSluggish,
                                    IsSluggishRallyEnd = flagOutLRSluggish,
                                    IsStrongDropEnd = flagOutLDStrong,
                                    IsStrongRallyEnd = flagOutLRStrong,
                                    IsSluggishDropStart = flagLDSluggish,
                                    IsSluggishRallyStart = flagLRSluggish,
                                    IsStrongDropStart = flagLDStrong,
                                    IsStrongRallyStart = flagLRStrong,
                                    IsStrongZone = isSupplyExtended
                                });
                            }
                        }
                    }
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    // Both handlers end the zone scan, leaving the zones already added and
                    // HasResultData as the replay set it.
                    GeneralEvents.Reference.RaiseExceptionEvent(this, "Index out of range while calculating base candle high and low:" + ex.ToString());
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseExceptionEvent(this, "Index out of range while calculating base candle high and low:" + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the zone scan reach here and mark the results as
                // unavailable.
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in calculation" + ex.ToString());
                this.HasResultData = false;
            }
        }

        /// <summary>
        /// Grades a demand zone as strong. It returns false when there is no base entry after i or
        /// no candle at i, and otherwise combines the three checks. An exception keeps the flags as
        /// they stood when it occurred.
        /// </summary>
        private bool ExtendZoneLegDrop(Dictionary<string, List<ResultData>> ourResultData, int i, float baseMaxHigh, float baseMinLow)
        {
            bool isCandleExtend = false;
            bool isCandleVoilatedLow = true, isCandleVoilatedHigh = true;
            try
            {
                int j = i + 1;
                if (ourResultData[iBaseC].Count <= j || this.historicalData.Count <= i)
                {
                    return isCandleExtend;
                }
                // Demand target price is the base top plus Multiplier times the base height. For
                // example, a base from 100 to 104 with Multiplier 2 gives 104 + 2*4 = 112.
                float closePrice = (float)(double)Multiplier * (baseMaxHigh - baseMinLow) + baseMaxHigh; //candle extension percentage
                // Seed value only; CheckLegMomentum replaces it with the close of the candle
                // before its start whenever its main branch runs.
                float lastClosePrice = this.historicalData[i].CPrice;
                int k = i + 1;

                // ExtendZone, CheckBaseViolation and CheckLegMomentum each receive j or k by ref
                // and move it, so the order of these calls changes which candles the next check
                // scans.
                ExtendZone(ourResultData, ref isCandleExtend, ref j, closePrice, true);
                CheckBaseViolation(baseMaxHigh, ref isCandleVoilatedLow, ref k, true);
                CheckLegMomentum(baseMaxHigh, ref isCandleVoilatedHigh, ref j, closePrice, ref lastClosePrice, k, true);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendZone" + ex.ToString());
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendZone" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in " + ex.ToString());
            }
            // A zone is reported as strong only when all three checks pass: the extension reaches
            // the target, the base is not revisited and each close improves on the one before.
            return isCandleExtend & isCandleVoilatedLow & isCandleVoilatedHigh;
        }

        /// <summary>
        /// With isDemandZone the walk starts at k, where CheckBaseViolation stopped (the first
        /// candle whose high is above the base top), and runs only if that candle's high really
        /// exceeds basePrice. For example, with target 112 and closes 101, 103 and then 102 while
        /// highs stay below 112, the 102 fails and the flag is cleared. If k has reached the end of
        /// the data, nothing is checked and the flag stays true.
        /// </summary>
        private void CheckLegMomentum(float basePrice, ref bool isCandleVoilated, ref int j, float closePrice, ref float lastClosePrice, int k, bool isDemandZone)
        {
            try
            {
                if (this.historicalData.Count > k && this.historicalData.Count > j)
                {
                    if (isDemandZone)
                    {
                        j = k;
                        if (this.historicalData[k].HPrice > basePrice)
                        {
                            lastClosePrice = this.historicalData[k - 1].CPrice;
                            // The leg must make a higher close on every candle until a high
                            // reaches the target. The first close that fails to rise clears the
                            // momentum flag.
                            while (j < this.historicalData.Count && this.historicalData[j].HPrice < closePrice)
                            {
                                if (this.historicalData[j].CPrice <= lastClosePrice)
                                {
                                    isCandleVoilated = false;
                                    break;
                                }
                                lastClosePrice = this.historicalData[j].CPrice;
                                j = j + 1;
                            }
                        }
                    }
                    else
                    {
                        // Supply mirror: the start candle must have a low at or below the base
                        // bottom, and closes must fall strictly on every candle until a low
                        // reaches the target.
                        j = k;
                        if (this.historicalData.ElementAt(j) != null)
                        {
                            if (this.historicalData[k].LPrice <= basePrice)
                            {
                                lastClosePrice = this.historicalData[k - 1].CPrice;
                                while (j < this.historicalData.Count && this.historicalData[j].LPrice > closePrice)
                                {
                                    if (this.historicalData[j].CPrice >= lastClosePrice)
                                    {
                                        isCandleVoilated = false;
                                        break;
                                    }
                                    lastClosePrice = this.historicalData[j].CPrice;
                                    j = j + 1;
                                }
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // List indexing failures raise ArgumentOutOfRangeException, which this handler
                // does not take; they reach the caller's handlers, which still return the combined
                // flags.
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in CheckLegMomentum while calculation" + ex.ToString());
            }
        }

        /// <summary>
        /// basePrice is the base top for demand zones and the base bottom for supply zones. On
        /// return, j points at the first candle that traded beyond that level, or at Count when
        /// none did, and the caller then passes it to CheckLegMomentum.
        /// </summary>
        private void CheckBaseViolation(float basePrice, ref bool isCandleVoilated, ref int j, bool isDemandZone)
        {
            try
            {
                if (this.historicalData.ElementAt(j) == null || this.historicalData == null || this.historicalData.Count <= j)
                {
                    return;
                }
                if (this.historicalData[j] == null)
                {
                    return;
                }
                if (isDemandZone)
                {
                    // This skips candles that have not yet traded above the base. Any later candle
                    // whose open, high, low or close touches the base level clears the flag.
                    while (this.historicalData[j].HPrice <= basePrice)
                    {
                        j = j + 1;
                        if (this.historicalData.Count <= j)
                        {
                            break;
                        }
                    }
                    // The candle that first broke out is not tested; checking starts from the one
                    // after it. For example, with a base top of 104, a breakout high of 106 and a
                    // later candle with low 103, the flag is cleared.
                    for (int l = j + 1; l < this.historicalData.Count; l++)
                    {
                        if (this.historicalData[l] != null)
                        {
                            if (this.historicalData[l].OPrice <= basePrice || this.historicalData[l].HPrice <= basePrice
                                || this.historicalData[l].LPrice <= basePrice || this.historicalData[l].CPrice <= basePrice)
                            {
                                isCandleVoilated = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Supply mirror: candles whose low stays at or above the base bottom are
                    // skipped, and afterwards any candle whose high reaches the base bottom clears
                    // the flag.
                    while (this.historicalData[j].LPrice >= basePrice)
                    {
                        j = j + 1;
                        if (this.historicalData.Count <= j)
                        {
                            break;
                        }
                    }
                    for (int m = j + 1; m < this.historicalData.Count; m++)
                    {
                        if (this.historicalData[m] != null)
                        {
                            if (this.historicalData[m].HPrice >= basePrice)
                            {
                                isCandleVoilated = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendDz first function while calculation" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendDz first function while calculation" + ex.ToString());
            }
        }

        /// <summary>
        /// Moves j forward from its starting position and sets isCandleExtend only when a candle
        /// reaches closePrice. It returns with the flag unchanged if the data ends first, or if the
        /// start position holds no drop entry.
        /// </summary>
        private void ExtendZone(Dictionary<string, List<ResultData>> ourResultData, ref bool isCandleExtend, ref int j, float closePrice, bool isDemandZone)
        {
            try
            {
                if (ourResultData == null || ourResultData[iLDSlugC] == null || ourResultData[iLDStrongC] == null || ourResultData[iLDStrongC][j] == null)
                {
                    return;
                }
                // Only the sluggish drop series length is checked; the other three series are
                // indexed at j on the assumption that they are the same length.
                if (ourResultData[iLDSlugC].Count > j)
                {
                    if (isDemandZone)
                    {
                        while (j < this.historicalData.Count)
                        {
                            // The scan stops at the first drop candle and extends only if that
                            // candle itself reached the target. Otherwise it stops at the first
                            // candle of any kind that reaches the target.
                            if (ourResultData[iLDSlugC][j].Result == 1 || ourResultData[iLDStrongC][j].Result == 1)
                            {
                                if (this.historicalData[j].HPrice >= closePrice)
                                {
                                    isCandleExtend = true;
                                }
                                break;
                            }
                            if (this.historicalData[j].HPrice >= closePrice)
                            {
                                isCandleExtend = true;
                                break;
                            }
                            // Base and same-direction candles that stay short of the target are
                            // stepped over.
                            j = j + 1;
                        }
                    }
                    else
                    {
                        // Supply mirror: the scan stops at the first rally candle, and extension
                        // means a low at or below the target below the base.
                        while (j < this.historicalData.Count)
                        {
                            if (ourResultData[iLRSlugC][j].Result == 1 || ourResultData[isLRStrongC][j].Result == 1)
                            {
                                if (this.historicalData[j].LPrice <= closePrice)
                                {
                                    isCandleExtend = true;
                                }
                                break;
                            }
                            if (this.historicalData[j].LPrice <= closePrice)
                            {
                                isCandleExtend = true;
                                break;
                            }
                            j = j + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendZone while checking extension" + ex.ToString());
            }
        }

        /// <summary>
        /// Supply counterpart of ExtendZoneLegDrop. Here k drives ExtendZone and j drives
        /// CheckBaseViolation, the reverse of the demand version, and CheckLegMomentum starts from
        /// j after the base scan has moved it.
        /// </summary>
        private bool ExtendZoneLegRally(Dictionary<string, List<ResultData>> ourResultData, int i, float baseMaxHigh, float baseMinLow)
        {
            bool isCandleExtend = false;
            bool isCandleVoilatedLow = true, isCandleVoilatedHigh = true;
            int j = i + 1;
            int k = i + 1;
            try
            {
                // Exits with false when the base series holds exactly i + 1 entries or there is no
                // candle after i.
                if (ourResultData == null || ourResultData[iBaseC].Count == k || this.historicalData.Count <= j)
                {
                    return isCandleExtend;
                }
                // Supply target price is mirrored below the base. For example, a base from 100 to
                // 104 with Multiplier 2 gives 100 - 8 = 92.
                float closePrice = baseMinLow - (float)(double)Multiplier * (baseMaxHigh - baseMinLow); //candle extension percentage
                float lastClosePrice = this.historicalData[i].CPrice;

                ExtendZone(ourResultData, ref isCandleExtend, ref k, closePrice, false);
                CheckBaseViolation(baseMinLow, ref isCandleVoilatedLow, ref j, false);
                CheckLegMomentum(baseMinLow, ref isCandleVoilatedHigh, ref k, closePrice, ref lastClosePrice, j, false);
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendZone" + ex.ToString());
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendZone at index " + k.ToString() + " of " + ourResultData[iBaseC].Count.ToString() + " " + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in ExtendZone" + ex.ToString());
            }
            return isCandleExtend & isCandleVoilatedLow & isCandleVoilatedHigh;
        }

        private void GetCandleMarkerStudy(GraphDataItem dataItem, bool isNew = false)
        {
            // Each occurrence variable ends as 0 or 1 and is stored as that category's flag for
            // this candle; all stay 0 if the ATR block below is skipped.
            int strongRallyOccurrenceIndex = 0, sluggishRallyOccurrenceIndex = 0, strongDropOccurrenceIndex = 0, sluggishDropOccurrenceIndex = 0, baseCandleOccurrenceIndex = 0;
            int count = 0, countUp = 0;
            try
            {
                // Returning here adds no entries, but callers still increment index, so the lists
                // then fall one position behind historicalData.
                if (ATRStudy == null || dataItem == null)
                    return;

                ATRStudy.AddData(dataItem);

                // ATR is fed this candle first, so its last result already includes the current
                // bar; atrValue and atrPrevValue are both read from that same last entry.
                var atrValue = (float)this.ATRStudy.ResultData[Constants.TA_ATRStudyField].Last().Result;
                float atrPrevValue = 0;
                if (this.ATRStudy.ResultData[Constants.TA_ATRStudyField].Count > 0)
                {
                    atrPrevValue = (float)this.ATRStudy.ResultData[Constants.TA_ATRStudyField].Last().Result;
                    // A rally needs a close above the previous close and a drop a close below it,
                    // so the two can never both hold, and an unchanged close always makes a base
                    // candle.
                    bool lblLClosGtArLClos = dataItem.CPrice > lastClose;
                    bool lblATRGtArATRGt1 = atrValue > atrPrevValue;

                    // Body-size test: for example, with High 110, Low 100 and HLPercentage 60, the
                    // body |Close - Open| must be at least 6 to count.
                    bool lblCloseCondition = Math.Abs(dataItem.CPrice - dataItem.OPrice) >= ((dataItem.HPrice - dataItem.LPrice) * this.HLPercentage) / 100f;

                    bool lblCloseHighGtLHigh = dataItem.CPrice > lastHigh; // close>prev high

                    
                    // count scores a rally candle out of three tests: ATR rising, a large enough
                    // body and a close above the previous high.
                    count = 0;
                    // Worked example: previous high 105 and close 103; the candle opens at 101,
                    // reaches 110, falls to 100 and closes at 109, with HLPercentage 60. The body
                    // of 8 passes the threshold of 6 and 109 is above 105, so count is 2, plus 1
                    // if the ATR test holds. Since 109 is above 103, the candle is then a sluggish
                    // or a strong rally.
                    if (lblATRGtArATRGt1)
                    {
                        count = count + 1;
                    }
                    if (lblCloseCondition == true)
                    {
                        count = count + 1;
                    }
                    if (lblCloseHighGtLHigh)
                    {
                        count = count + 1;
                    }



                    // A drop candle needs a close below the previous close; countUp scores it with
                    // the same ATR and body tests plus a close below the previous low.
                    bool lblCloseGtRClose= dataItem.CPrice < lastClose;// close < prev close
                    bool lblCloseRCloseGtLClose = dataItem.CPrice < lastLow; 
                    countUp = 0;
                    if (lblATRGtArATRGt1)
                    {
                        countUp = countUp + 1;
                    }
                    if (lblCloseCondition)
                    {
                        countUp = countUp + 1;
                    }
                    if (lblCloseRCloseGtLClose)
                    {
                        countUp = countUp + 1;
                    }

                    // The order of these tests sets priority: strong rally, then sluggish rally,
                    // then strong drop, then sluggish drop, and anything else is a base candle.
                    // Exactly one flag is set to 1 per candle.
                    if (lblLClosGtArLClos && count == 3)
                    {
                        // A rally candle with count 1 or 0 fails the drop tests too, because its
                        // close is not below the previous close, and so becomes a base candle.
                        strongRallyOccurrenceIndex = 1;

                        if (LstLegRallyStrong == null)
                        {
                            LstLegRallyStrong = new List<int>();
                        }
                        // The index recorded is the value before the caller increments it, so it
                        // equals the candle's position after a clean replay.
                        LstLegRallyStrong.Add(index);

                    }
                    else if (lblLClosGtArLClos && count == 2)
                    {
                        sluggishRallyOccurrenceIndex = 1;

                        if (LstLegRallySluggish == null)
                        {
                            LstLegRallySluggish = new List<int>();
                        }
                        LstLegRallySluggish.Add(index);
                    }
                    else if (lblCloseGtRClose && countUp == 3)
                    {
                        strongDropOccurrenceIndex = 1;
                        if (LstLegDropStrong == null)
                        {
                            LstLegDropStrong = new List<int>();
                        }
                        LstLegDropStrong.Add(index);

                    }
                    else if (lblCloseGtRClose && countUp == 2)
                    {
                        sluggishDropOccurrenceIndex = 1;

                        if (LstLegDropSluggish == null)
                        {
                            LstLegDropSluggish = new List<int>();
                        }
                        LstLegDropSluggish.Add(index);
                    }
                    else
                    {
                        baseCandleOccurrenceIndex = 1;
                        if (LstBase == null)
                        {
                            LstBase = new List<int>();
                        }
                        LstBase.Add(index);
                    }

                }


                // Returning here also skips the update of the previous-candle prices.
                if ((dicresultData == null) || (this.dicResultDataCandleMarker == null))
                    return;

                // When isNew is false a new entry is appended for each category, keyed by the
                // running index. When it is true the last entry is overwritten, because the last
                // candle was replaced rather than added.
                if (!isNew)
                {

                    if (dicresultData[isLRStrongC] != null)
                    {
                        lock (dicresultData[isLRStrongC])
                        {
                            // The second argument is the candle's Date and Time joined by a single
                            // space. The list entry and the keyed entry are separate objects built
                            // from the same values.
                            dicresultData[isLRStrongC].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, strongRallyOccurrenceIndex, false, 0));
                        }
                    }
                    if (this.dicResultDataCandleMarker[isLRStrongC] != null)
                    {
                        lock (this.dicResultDataCandleMarker[isLRStrongC])
                        {
                            // Dictionary.Add throws on a duplicate key, so index must advance
                            // after every appended candle. The exception is caught below, after
                            // the list entries above it have already been added.
                            this.dicResultDataCandleMarker[isLRStrongC].Add(index, new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, strongRallyOccurrenceIndex, false, 0));
                        }
                    }
                    if (dicresultData[iLDStrongC] != null)
                    {
                        lock (dicresultData[iLDStrongC])
                        {
                            dicresultData[iLDStrongC].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, strongDropOccurrenceIndex, false, 0));
                        }
                    }

                    if (this.dicResultDataCandleMarker[iLDStrongC] != null)
                    {
                        lock (this.dicResultDataCandleMarker[iLDStrongC])
                        {
                            this.dicResultDataCandleMarker[iLDStrongC].Add(index, new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, strongDropOccurrenceIndex, false, 0));
                        }
                    }
                    if (dicresultData[iLRSlugC] != null)
                    {
                        lock (dicresultData[iLRSlugC])
                        {
                            dicresultData[iLRSlugC].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, sluggishRallyOccurrenceIndex, false, 0));
                        }
                    }

                    if (this.dicResultDataCandleMarker[iLRSlugC] != null)
                    {
                        lock (this.dicResultDataCandleMarker[iLRSlugC])
                        {
                            this.dicResultDataCandleMarker[iLRSlugC].Add(index, new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, sluggishRallyOccurrenceIndex, false, 0));
                        }
                    }
                    if (dicresultData[iLDSlugC] != null)
                    {
                        lock (dicresultData[iLDSlugC])
                        {
                            dicresultData[iLDSlugC].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, sluggishDropOccurrenceIndex, false, 0));
                        }
                    }

                    if (this.dicResultDataCandleMarker[iLDSlugC] != null)
                    {
                        lock (this.dicResultDataCandleMarker[iLDSlugC])
                        {
                            this.dicResultDataCandleMarker[iLDSlugC].Add(index, new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, sluggishDropOccurrenceIndex, false, 0));
                        }
                    }
                    if (dicresultData[iBaseC] != null)
                    {
                        lock (dicresultData[iBaseC])
                        {
                            dicresultData[iBaseC].Add(new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, baseCandleOccurrenceIndex, false, 0));

                        }
                    }
                    if (this.dicResultDataCandleMarker[iBaseC] != null)
                    {
                        lock (this.dicResultDataCandleMarker[iBaseC])
                        {
                            this.dicResultDataCandleMarker[iBaseC].Add(index, new ResultData(index, dataItem.Date.ToString() + " " + dataItem.Time, baseCandleOccurrenceIndex, false, 0));
                        }
                    }
                }
                else
                {
                    // Last() on an empty list throws InvalidOperationException, which the outer
                    // catch takes, so an update before any append changes nothing.
                    if (dicresultData[isLRStrongC] != null && dicresultData[isLRStrongC].Last() != null)
                    {
                        lock (dicresultData[isLRStrongC])
                        {
                            dicresultData[isLRStrongC].Last().Result = strongRallyOccurrenceIndex;
                        }
                    }
                    // The keyed dictionary's last entry is found by LINQ enumeration and updated
                    // through its Value.
                    if (this.dicResultDataCandleMarker[isLRStrongC] != null && this.dicResultDataCandleMarker[isLRStrongC].Last().Value != null)
                    {
                        lock (this.dicResultDataCandleMarker[isLRStrongC])
                        {
                            this.dicResultDataCandleMarker[isLRStrongC].Last().Value.Result = strongRallyOccurrenceIndex;
                        }
                    }

                    if (dicresultData[iLDStrongC] != null && dicresultData[iLDStrongC].Last() != null)
                    {
                        lock (dicresultData[iLDStrongC])
                        {
                            dicresultData[iLDStrongC].Last().Result = strongDropOccurrenceIndex;
                        }
                    }
                    if (this.dicResultDataCandleMarker[iLDStrongC] != null && this.dicResultDataCandleMarker[iLDStrongC].Last().Value != null)
                    {
                        lock (this.dicResultDataCandleMarker[iLDStrongC])
                        {
                            this.dicResultDataCandleMarker[iLDStrongC].Last().Value.Result = strongDropOccurrenceIndex;
                        }
                    }

                    if (dicresultData[iLRSlugC] != null && dicresultData[iLRSlugC].Last() != null)
                    {
                        lock (dicresultData[iLRSlugC])
                        {
                            dicresultData[iLRSlugC].Last().Result = sluggishRallyOccurrenceIndex;
                        }
                    }
                    if (this.dicResultDataCandleMarker[iLRSlugC] != null && this.dicResultDataCandleMarker[iLRSlugC].Last().Value != null)
                    {
                        lock (this.dicResultDataCandleMarker[iLRSlugC])
                        {
                            this.dicResultDataCandleMarker[iLRSlugC].Last().Value.Result = sluggishRallyOccurrenceIndex;
                        }
                    }

                    if (dicresultData[iLDSlugC] != null && dicresultData[iLDSlugC].Last() != null)
                    {
                        lock (dicresultData[iLDSlugC])
                        {
                            dicresultData[iLDSlugC].Last().Result = sluggishDropOccurrenceIndex;
                        }
                    }
                    if (this.dicResultDataCandleMarker[iLDSlugC] != null && this.dicResultDataCandleMarker[iLDSlugC].Last().Value != null)
                    {
                        lock (this.dicResultDataCandleMarker[iLDSlugC])
                        {
                            this.dicResultDataCandleMarker[iLDSlugC].Last().Value.Result = sluggishDropOccurrenceIndex;
                        }
                    }

                    if (dicresultData[iBaseC] != null && dicresultData[iBaseC].Last() != null)
                    {
                        lock (dicresultData[iBaseC])
                        {
                            dicresultData[iBaseC].Last().Result = baseCandleOccurrenceIndex;
                        }
                    }
                    if (this.dicResultDataCandleMarker[iBaseC] != null && this.dicResultDataCandleMarker[iBaseC].Last().Value != null)
                    {
                        lock (this.dicResultDataCandleMarker[iBaseC])
                        {
                            this.dicResultDataCandleMarker[iBaseC].Last().Value.Result = baseCandleOccurrenceIndex;
                        }
                    }
                }


                // The previous-candle values are stored only after classification, so the next
                // candle compares itself with this one. They start at zero, which affects how the
                // first candle is scored.
                lastClose = dataItem.CPrice;
                lastHigh = dataItem.HPrice;
                lastLow = dataItem.LPrice;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in calculating GetCandleMarkerStudy" + ex.ToString());
            }
        }


        /// <summary>
        /// This overload is for a replaced last candle: ATR is updated in place and the existing
        /// last results are overwritten.
        /// </summary>
        private void GetCandleMarkerStudy(GraphDataItem dataItem)
        {
            try
            {
                ATRStudy.UpdateData(dataItem);
                this.GetCandleMarkerStudy(dataItem, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in GetCandleMarkerStudy" + ex.ToString());
            }
        }
        /// <summary>
        /// With lastData true only the newest candle is classified and index advances once. With
        /// false the full replay and zone scan run. Either way the last-result snapshot is
        /// refreshed.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                // On an empty list Last() throws, and the catch raises the error event without any
                // classification.
                if (lastData)
                {
                    GraphDataItem dataItem = null;
                    lock (this.historicalData)
                    {
                        // Only the newest candle is classified, so this assumes it was already
                        // appended to historicalData without being processed.
                        dataItem = this.historicalData.Last();
                        this.GetCandleMarkerStudy(dataItem, false);
                        Interlocked.Increment(ref index);
                    }
                }
                else
                {
                    this.Calculate();
                }

                // The snapshot is a new shallow copy, so its lists are the live per-category
                // lists.
                lock (this.dicresultData)
                {
                    this.dicStudyLastResultData = (Dictionary<string, List<ResultData>>)this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error in Calculating CandleMaker indicator" + ex.ToString());
            }
        }

        public void Plot()
        {
        }

        //This method Clears the study's ResultData object.
        public void ClearResultData()
        {
            try
            {
                // The lists are cleared first, so holders of the old lists see them empty, and are
                // then replaced with new ones.
                lock (dicresultData) //This is generic form for clearing result
                {
                    if (dicresultData != null)
                    {
                        foreach (var lstLocalResultData in dicresultData.Values)
                        {
                            lstLocalResultData.Clear();
                        }
                    }
                }
                if (ATRStudy != null)
                {
                }

                tempList = new List<float>();

                // The per-key lists are replaced rather than reused, so any earlier ResultData
                // snapshot keeps its old lists.
                if (!dicresultData.ContainsKey(isLRStrongC))
                {
                    dicresultData.Add(isLRStrongC, new List<ResultData>());
                }
                else
                {
                    dicresultData[isLRStrongC] = new List<ResultData>();
                }
                if (!dicresultData.ContainsKey(iLDStrongC))
                {
                    dicresultData.Add(iLDStrongC, new List<ResultData>());
                }
                else
                {
                    dicresultData[iLDStrongC] = new List<ResultData>();
                }
                if (!dicresultData.ContainsKey(iLRSlugC))
                {
                    dicresultData.Add(iLRSlugC, new List<ResultData>());
                }
                else
                {
                    dicresultData[iLRSlugC] = new List<ResultData>();
                }
                if (!dicresultData.ContainsKey(iLDSlugC))
                {
                    dicresultData.Add(iLDSlugC, new List<ResultData>());
                }
                else
                {
                    dicresultData[iLDSlugC] = new List<ResultData>();
                }
                if (!dicresultData.ContainsKey(iBaseC))
                {
                    dicresultData.Add(iBaseC, new List<ResultData>());
                }
                else
                {
                    dicresultData[iBaseC] = new List<ResultData>();
                }

                // The keyed dictionary object is replaced, so any reference obtained earlier
                // through dicResultData keeps the old entries.
                this.dicResultDataCandleMarker = new Dictionary<string, Dictionary<int, ResultData>>();
                this.dicResultDataCandleMarker[isLRStrongC] = new Dictionary<int, ResultData>();
                this.dicResultDataCandleMarker[iLDStrongC] = new Dictionary<int, ResultData>();
                this.dicResultDataCandleMarker[iLRSlugC] = new Dictionary<int, ResultData>();
                this.dicResultDataCandleMarker[iLDSlugC] = new Dictionary<int, ResultData>();
                this.dicResultDataCandleMarker[iBaseC] = new Dictionary<int, ResultData>();

                // Fresh index lists, so references held by consumers stop receiving new indexes.
                LstBase = new List<int>();
                LstLegDropSluggish = new List<int>();
                LstLegDropStrong = new List<int>();
                LstLegRallySluggish = new List<int>();
                LstLegRallyStrong = new List<int>();
                // index restarts at zero, matching the fresh keyed dictionaries created above.
                index = 0;
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error while Clearing Study Data" + ex.ToString());
            }
        }


        /// <summary>
        /// Every Result is a 0 or 1 flag. Once the range holds entries from more than one category,
        /// the outputs are usually 0 and 1. For example, startIndex 10 and endIndex 20 take entries
        /// with Index from 10 to 21.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both outputs when there are no results or no entries in range.
            minVal = -9999;
            maxVal = -9999;
            List<float> temp = new List<float>();
            var dicInternalresult = new Dictionary<string, List<ResultData>>();

            if (!HasResultData)
            {
                return;
            }

            lock (dicresultData)
            {
                // The dictionary is copied under its lock, and each list is then locked again
                // while it is filtered.
                dicInternalresult = new Dictionary<string, List<ResultData>>(this.dicresultData);
            }

            foreach (var item in dicInternalresult)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // The range includes endIndex + 1.
                            List<ResultData> lstResult = item.Value.ToList().Where(s => s.Index >= startIndex && s.Index <= endIndex + 1).ToList();
                            if (lstResult != null)
                            {
                                if (lstResult.Count() > 0)
                                {
                                    temp.Add(lstResult.Min(x => (float)x.Result));
                                    temp.Add(lstResult.Max(x => (float)x.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseExceptionEvent(this, "Error while retreiving Min & Max value" + ex.ToString());
                    continue;
                }
            }
            // With no matching entries in any category, both outputs keep -9999.
            if (temp.Count > 0)
            {
                minVal = temp.Min();
                maxVal = temp.Max();
            }
        }


        /// <summary>
        /// Replaces the newest candle and re-classifies it, overwriting the last flag in each
        /// category instead of appending. On an empty history nothing changes except the snapshot.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.historicalData)
                {
                    if (this.historicalData.Count > 0)
                    {
                        // The last candle is replaced in place. The ATR is updated here, and the
                        // overload below updates it again before re-classifying.
                        this.historicalData[this.historicalData.Count - 1] = graphDataItem;
                        ATRStudy.UpdateData(graphDataItem);
                        this.GetCandleMarkerStudy(graphDataItem);
                        HasResultData = true;
                    }
                }

                // The snapshot is refreshed even when no candle was replaced.
                lock (this.dicresultData)
                {
                    this.dicStudyLastResultData = (Dictionary<string, List<ResultData>>)this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "Error while updating data" + ex.ToString());
                this.HasResultData = false;
            }
        }
        /// <summary>
        /// Used by Calculate's replay through ForEach; the increment after each classification
        /// keeps keys and list positions running from 0 to Count-1.
        /// </summary>
        private void CalculateIntraday(GraphDataItem graphDataItem)
        {
            this.GetCandleMarkerStudy(graphDataItem, false);
            Interlocked.Increment(ref index);
        }
    }
}
