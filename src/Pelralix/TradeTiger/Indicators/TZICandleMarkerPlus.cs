/*
 * Sorts each price bar into five 0/1 series: strong rally, sluggish rally, strong drop, sluggish
 * drop and base. The tests use an average true range study, the bar's body size, and breakouts
 * beyond rolling windows of recent highs, lows and closes. A full Calculate clears all state and
 * replays every bar in displaydp through the private AddData. It then scans a snapshot of the
 * series for leg, base run, leg patterns, which become demand or supply zones graded as strong,
 * testing and follow-through, and builds one Fibonacci retracement between the latest visible
 * demand and supply zones. The series, displaydp and the running index must stay in step, because
 * zone detection addresses bars and series entries by the same position. Every property setter
 * mirrors its value into the Parameters bag, and several getters read back from that bag rather
 * than from their fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Fields marked NonSerialized are skipped by serialization and their initializers do not run
    /// on deserialization, so after a round trip they hold no value until code such as
    /// AddData(List) or ClearResultData assigns them again.
    /// </summary>
    [Serializable]
    public class TZICandleMarkerPlus : IStudy
    {
        /// <summary>
        /// Read as the series key by MinValue and MaxValue and returned by StudyKey; the
        /// constructor does not assign it.
        /// </summary>
        string key;
        string displayname;
        /// <summary>
        /// Running bar number. Each classified bar is stored with this value as its XIndex and as
        /// its key in dicResultData, and the caller increments it afterwards. ClearResultData
        /// resets it to 0 so a full replay numbers bars 0, 1, 2 and so on.
        /// </summary>
        int index;
        /// <summary>
        /// Previous bar's close, high and low, written at the end of the private AddData. The drop
        /// tests compare the current close with lastClose and lastLow.
        /// </summary>
        float lastClose;
        float lastHigh;
        float lastLow;
        /// <summary>
        /// Three-bar rolling windows, each capped at three entries by removing the oldest. Last()
        /// gives the previous bar; Max and Min drive the sluggish-to-strong promotion.
        /// </summary>
        List<float> last3Close = new List<float>();
        List<float> last3High = new List<float>();
        List<float> last3Low = new List<float>();
        /// <summary>
        /// Ten-bar rolling windows used only by the breakout test on bars that fit no rally or drop
        /// branch; a breakout is possible only once ten bars are buffered.
        /// </summary>
        List<float> last10Low = new List<float>();
        List<float> last10High = new List<float>();
        List<float> last10Close = new List<float>();

        /// <summary>
        /// Property bag that every setter writes to; ValidateParamter reads it back and several
        /// getters unbox their values from it.
        /// </summary>
        Parameters param;
        /// <summary>
        /// Bar history. Most readers and writers lock on this list, so it also acts as the main
        /// lock object for classification and scanning.
        /// </summary>
        [NonSerialized]
        List<GraphDataItem> displaydp = new List<GraphDataItem>();

        List<float> tempList = new List<float>();
        string input;
        int avgperiod;

        /// <summary>
        /// Five series keyed by the string constants below. Each classified bar adds one row to
        /// every list, in bar order, and the zone scan in Calculate reads the lists by position.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> dicResultDataList;
        /// <summary>
        /// Snapshot refreshed after Calculate, Calculate(bool) and UpdateData, and returned by
        /// LastResultData.
        /// </summary>
        [NonSerialized]
        Dictionary<string, List<ResultData>> dicLastResultData;

        /// <summary>
        /// Backing field for AvgType; it is passed to the ATR study and its first letter appears in
        /// StudyName.
        /// </summary>
        private Constants.AverageType studyType;
        private bool isTestingZoneVisible = true;
        private bool isCurveVisible = true;
        private bool isFollowThroughVisible = true;

        /// <summary>
        /// Separate from isStrongZoneVisible below: the zone visibility filters read
        /// isStrongZoneVisible, not this field.
        /// </summary>
        private bool isStrongZoneVisile = true;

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

        /// <summary>
        /// Body-size threshold as a percent of the bar's range. At the default of 0 the body test
        /// in AddData passes for every bar, because any absolute body is at least 0.
        /// </summary>
        private float hlPercentage;


        private bool isExtension = true;


        /// <summary>
        /// Setters write these fields, but the getters for NumberOfDZ, NumberOfSZ, Multiplier,
        /// MinNoBaseCandles and MaxNoBaseCandles read from Parameter instead.
        /// </summary>
        private int numberOfDZ = 2;


        private int numberOfSZ = 2;

        /// <summary>
        /// Zone-height multiplier used to place the target a leg must reach. For example, a zone
        /// from 100 to 110 with 2 gives a demand target of 130.
        /// </summary>
        private decimal multiplier = 2;


        /// <summary>
        /// Inclusive bounds on how many consecutive base candles a zone may contain. Calculate
        /// reads them through their Parameter-backed getters for every candidate zone.
        /// </summary>
        private int minNoBaseCandles = 1;

        private int maxNoBaseCandles = 6;


        private bool isStrongRallyZone = true;


        private bool isStrongDropZone = true;


        private bool isSluggishRallyZone = true;

        private bool isSluggishDropZone = true;


        /// <summary>
        /// Read by IsVisibleDemand, IsVisibleSupply and the two follow-through filters to decide
        /// whether strong zones can feed the retracement.
        /// </summary>
        private bool isStrongZoneVisible = true;

        /// <summary>
        /// Per series, a map from bar index to that bar's row; it is the store behind dicResultData
        /// and is rebuilt by ClearResultData.
        /// </summary>
        [NonSerialized]
        Dictionary<string, Dictionary<int, ResultData>> dicResultDataIndex;
        /// <summary>
        /// The five series keys. The same strings index dicResultDataList, dicResultData and the
        /// snapshot used by the zone scan, so they must stay identical across all three.
        /// </summary>
        string isLRStrongC = "LRStrongC";
        string iLRSlugC = "LRSlugC";

        string iLDStrongC = "LDStrongC";

        string iLDSlugC = "LDSlugC";
        
        string iBaseC = "BaseC";

        /// <summary>
        /// Bar indices collected by the private AddData for each category. A sluggish bar is also
        /// recorded in the strong or base list, so one index can appear in two lists.
        /// </summary>
        public List<int> LstLegRallyStrong = new List<int>();

        public List<int> LstLegDropStrong = new List<int>();

        public List<int> LstLegRallySluggish = new List<int>();

        public List<int> LstLegDropSluggish = new List<int>();

        public List<int> LstBase = new List<int>();

        /// <summary>
        /// Fed every bar before classification; the last value of its "ATRValues" result series is
        /// what AddData reads. ValidateParamter replaces it with a newly configured instance.
        /// </summary>
        IStudy ATRStudy;

        /// <summary>
        /// Creates all five keys in both result dictionaries up front, so later code can index them
        /// directly without ContainsKey. An exception is logged and leaves the instance partly
        /// built.
        /// </summary>
        public TZICandleMarkerPlus()
        {
            try
            {
                Study = Constants.StudyType.TZICandlePlus;
                displayname = "Cnd Mkr+";
                param = new Parameters();
                displaydp = new List<GraphDataItem>();
                tempList = new List<float>();
                // Setting dicResultData assigns dicResultDataIndex through the property, so both
                // stores are ready before the ATR study is created.
                dicResultDataList = new Dictionary<string, List<ResultData>>();
                dicLastResultData = new Dictionary<string, List<ResultData>>();
                dicResultDataList[isLRStrongC] = new List<ResultData>();
                dicResultDataList[iLDStrongC] = new List<ResultData>();
                dicResultDataList[iLRSlugC] = new List<ResultData>();
                dicResultDataList[iLDSlugC] = new List<ResultData>();
                dicResultDataList[iBaseC] = new List<ResultData>();

                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                dicResultData[isLRStrongC] = new Dictionary<int, ResultData>();
                dicResultData[iLDStrongC] = new Dictionary<int, ResultData>();
                dicResultData[iLRSlugC] = new Dictionary<int, ResultData>();
                dicResultData[iLDSlugC] = new Dictionary<int, ResultData>();
                dicResultData[iBaseC] = new Dictionary<int, ResultData>();

                ATRStudy = new AverageTrueRange();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus instance constructor : " + ex.ToString());
            }
        }        
        [Browsable(false)]
        public string StudyKey
        { get { return key; } }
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

        /// <summary>
        /// Read by the visibility filters in Calculate when choosing which testing zones may feed
        /// the retracement.
        /// </summary>
        [DisplayName("IsTestingZoneVisible")]
        [Description("Is Testing Zone Visible Condition applied")]
        [Category("Parameters")]
        public bool IsTestingZoneVisible
        {
            get
            {
                return isTestingZoneVisible;
            }
            set
            {
                isTestingZoneVisible = value;
                Parameter.SetValue("IsTestingZoneVisible", value);
            }
        }

        /// <summary>
        /// Each boolean setter from here on stores the field and mirrors the value into Parameter
        /// under the property's own name, so ValidateParamter and other readers of Parameter see
        /// it.
        /// </summary>
        [DisplayName("IsCurveVisible")]
        [Description("Is Testing Zone Visible Condition applied")]
        [Category("Parameters")]
        public bool IsCurveVisible
        {
            get
            {
                return isCurveVisible;
            }
            set
            {
                isCurveVisible = value;
                Parameter.SetValue("IsCurveVisible", value);
            }
        }

        [DisplayName("IsFollowThroughVisible")]
        [Description("Is Testing Zone Visible Condition applied")]
        [Category("Parameters")]
        public bool IsFollowThroughVisible
        {
            get
            {
                return isFollowThroughVisible;
            }
            set
            {
                isFollowThroughVisible = value;
                Parameter.SetValue("IsFollowThroughVisible", value);
            }
        }
        /// <summary>
        /// The Parameter key is "IsStrongZoneVisile", which differs from the "IsStrongZoneVisible"
        /// key used further down; the two are stored separately.
        /// </summary>
        [DisplayName("IsStrongZoneVisile")]
        [Category("Parameters")]
        [Description("Is Strong Zone Visile")]
        public bool IsStrongZoneVisile
        {
            get { return isStrongZoneVisile; }
            set
            {
                isStrongZoneVisile = value;
                Parameter.SetValue("IsStrongZoneVisile", value);
            }
        }

        [DisplayName("IsLegRallyStrongCandle")]
        [Category("Parameters")]
        [Description("Is Leg Rally Strong Candle Condition applied")]
        public bool IsLegRallyStrongCandle
        {
            get { return isLegRallyStrongCandle; }
            set
            {
                isLegRallyStrongCandle = value;
                Parameter.SetValue("IsLegRallyStrongCandle", value);
            }
        }
        [DisplayName("IsLegRallySluggishCandle")]
        [Category("Parameters")]
        [Description("Is Leg Rally Sluggish Candle Condition applied")]
        public bool IsLegRallySluggishCandle
        {
            get { return isLegRallySluggishCandle; }
            set
            {
                isLegRallySluggishCandle = value;
                Parameter.SetValue("IsLegRallySluggishCandle", value);
            }
        }

        [DisplayName("IsLegDropStrongCandle")]
        [Category("Parameters")]
        [Description("Is Leg Drop Strong Candle Condition applied")]
        public bool IsLegDropStrongCandle
        {
            get { return isLegDropStrongCandle; }
            set
            {
                isLegDropStrongCandle = value;
                Parameter.SetValue("IsLegDropStrongCandle", value);
            }
        }

        [DisplayName("IsLegDropSluggishCandle")]
        [Category("Parameters")]
        [Description("Is Leg Drop Sluggish Candle Condition applied")]
        public bool IsLegDropSluggishCandle
        {
            get
            {
                return isLegDropSluggishCandle;
            }
            set
            {
                isLegDropSluggishCandle = value;
                Parameter.SetValue("IsLegDropSluggishCandle", value);
            }
        }

        [DisplayName("IsBaseCandle")]
        [Category("Parameters")]
        [Description("Is Base Candle Condition applied")]
        public bool IsBaseCandle
        {
            get { return isBaseCandle; }
            set
            {
                isBaseCandle = value;
                Parameter.SetValue("IsBaseCandle", value);
            }
        }

        [DisplayName("IsLegRallyStrongCandleVisible")]
        [Category("Parameters")]
        [Description("Is Leg Rally Strong CandleVisible Condition applied")]
        public bool IsLegRallyStrongCandleVisible
        {
            get
            {
                return isLegRallyStrongCandleVisible;
            }
            set
            {
                isLegRallyStrongCandleVisible = value;
                Parameter.SetValue("IsLegRallyStrongCandleVisible", value);
            }
        }

        [DisplayName("IsLegRallySluggishCandleVisible")]
        [Category("Parameters")]
        [Description("Is Leg Rally Sluggish CandleVisible Condition applied")]
        public bool IsLegRallySluggishCandleVisible
        {
            get { return isLegRallySluggishCandleVisible; }
            set
            {
                isLegRallySluggishCandleVisible = value;
                Parameter.SetValue("IsLegRallySluggishCandleVisible", value);
            }
        }

        [DisplayName("IsLegDropStrongCandleVisible")]
        [Category("Parameters")]
        [Description("Is Leg Drop Strong CandleVisible Condition applied")]
        public bool IsLegDropStrongCandleVisible
        {
            get { return isLegDropStrongCandleVisible; }
            set
            {
                isLegDropStrongCandleVisible = value;
                Parameter.SetValue("IsLegDropStrongCandleVisible", value);
            }
        }

        [DisplayName("IsLegDropSluggishCandleVisible")]
        [Category("Parameters")]
        [Description("Is Leg Drop Sluggish CandleVisible Condition applied")]
        public bool IsLegDropSluggishCandleVisible
        {
            get { return isLegDropSluggishCandleVisible; }
            set
            {
                isLegDropSluggishCandleVisible = value;
                Parameter.SetValue("IsLegDropSluggishCandleVisible", value);
            }
        }

        [DisplayName("IsBaseCandleVisible")]
        [Category("Parameters")]
        [Description("Is Base CandleVisible Condition applied")]
        public bool IsBaseCandleVisible
        {
            get
            {
                return isBaseCandleVisible;
            }
            set
            {
                isBaseCandleVisible = value;
                Parameter.SetValue("IsBaseCandleVisible", value);
            }
        }

        /// <summary>
        /// Feeds the body test in AddData. For example, 30 on a bar with high 120 and low 100 needs
        /// an absolute body of at least 6.
        /// </summary>
        public float HLPercentage
        {
            get
            {
                return hlPercentage;
            }
            set
            {
                // Values outside 0..100 fall back to 50.
                if (value < 0 || value > 100)
                    value = 50;
                hlPercentage = value;
                Parameter.SetValue("HLPercentage", value);
            }
        }

        /// <summary>
        /// Mirrored under the key "Extension", not "IsExtension", and read back under that key.
        /// </summary>
        [DisplayName("IsExtension")]
        [Category("Parameters")]
        [Description("Is Zone Extension applied")]
        public bool IsExtension
        {
            get
            {
                return isExtension;
            }
            set
            {
                isExtension = value;
                Parameter.SetValue("Extension", value);
            }
        }

        /// <summary>
        /// Negative input becomes 2, while zero is kept as given.
        /// </summary>
        public int NumberOfDZ
        {
            // Reads from Parameter, not the backing field, so Parameter must already hold this key
            // or the cast throws.
            get { return (int)Parameter.GetValue("NumberOfDZ"); }
            set
            {
                if (value < 0)
                    value = 2;
                numberOfDZ = value;
                Parameter.SetValue("NumberOfDZ", value);
            }
        }

        /// <summary>
        /// Same rules as NumberOfDZ: negative input becomes 2, and the getter unboxes an int from
        /// Parameter, so the key must hold an int.
        /// </summary>
        public int NumberOfSZ
        {
            get { return (int)Parameter.GetValue("NumberOfSZ"); }
            set
            {
                if (value < 0)
                    value = 2;
                numberOfSZ = value;
                Parameter.SetValue("NumberOfSZ", value);
            }
        }

        /// <summary>
        /// Only zero is replaced, by 2; a negative value is stored as given. The getter unboxes a
        /// decimal, which the setter guarantees by storing a decimal.
        /// </summary>
        public decimal Multiplier
        {
            get { return (decimal)Parameter.GetValue("Multiplier"); }
            set
            {
                // The zone target is Multiplier times the zone height away from the zone, so the
                // value is read again on every grading call.
                if (value == 0)
                    value = 2;
                multiplier = value;
                Parameter.SetValue("Multiplier", value);
            }
        }

        public int MinNoBaseCandles
        {
            get { return (int)Parameter.GetValue("MinNoBaseCandles"); }
            set
            {
                // The allowed range is 0 to 6. Out-of-range values reset to 1 for the minimum and
                // 6 for the maximum.
                if (value < 0 || value > 6)
                    value = 1;
                minNoBaseCandles = value;
                Parameter.SetValue("MinNoBaseCandles", value);
            }
        }


        /// <summary>
        /// If MinNoBaseCandles is larger than MaxNoBaseCandles, no run length passes both bounds in
        /// Calculate and no zones are built.
        /// </summary>
        public int MaxNoBaseCandles
        {
            get { return (int)Parameter.GetValue("MaxNoBaseCandles"); }
            set
            {
                if (value < 0 || value > 6)
                    value = 6;
                maxNoBaseCandles = value;
                Parameter.SetValue("MaxNoBaseCandles", value);
            }
        }

        /// <summary>
        /// These zone-type getters unbox a bool from Parameter, so the key must already be set, by
        /// the setter or elsewhere, before the first read.
        /// </summary>
        [DisplayName("IsStrongRallyZone")]
        [Category("Parameters")]
        [Description("Is Strong Rally Zone applied")]
        public bool IsStrongRallyZone
        {
            get { return (bool)Parameter.GetValue("IsStrongRallyZone"); }
            set
            {
                isStrongRallyZone = value;
                Parameter.SetValue("IsStrongRallyZone", value);
            }
        }
        [DisplayName("IsStrongDropZone")]
        [Category("Parameters")]
        [Description("Is Strong Drop Zone applied")]
        public bool IsStrongDropZone
        {
            get { return (bool)Parameter.GetValue("IsStrongDropZone"); }
            set
            {
                isStrongDropZone = value;
                Parameter.SetValue("IsStrongDropZone", value);
            }
        }
        [DisplayName("IsSluggishRallyZone")]
        [Category("Parameters")]
        [Description("Is Sluggish Rally Zone applied")]
        public bool IsSluggishRallyZone
        {
            get { return (bool)Parameter.GetValue("IsSluggishRallyZone"); }
            set
            {
                isSluggishRallyZone = value;
                Parameter.SetValue("IsSluggishRallyZone", value);
            }
        }
        [DisplayName("IsSluggishDropZone")]
        [Category("Parameters")]
        [Description("Is Sluggish Drop Zone applied")]
        public bool IsSluggishDropZone
        {
            get { return (bool)Parameter.GetValue("IsSluggishDropZone"); }
            set
            {
                isSluggishDropZone = value;
                Parameter.SetValue("IsSluggishDropZone", value);
            }
        }

        /// <summary>
        /// ValidateParamter sets this through the setter, which updates both the field read by the
        /// visibility filters and the Parameter key read by this getter.
        /// </summary>
        [DisplayName("IsStrongZoneVisible")]
        [Category("Parameters")]
        [Description("Is Strong Zone visible")]
        public bool IsStrongZoneVisible
        {
            get { return (bool)Parameter.GetValue("IsStrongZoneVisible"); }
            set
            {
                isStrongZoneVisible = value;
                Parameter.SetValue("IsStrongZoneVisible", value);
            }
        }

        /// <summary>
        /// Calculate clears the old list before replacing it with a new one, so a caller that kept
        /// a reference to the previous list finds it empty.
        /// </summary>
        public List<ZoneDetails> LstDemandZones { get; set; }
        public List<ZoneDetails> LstSupplyZones { get; set; }

        /// <summary>
        /// Holds at most one entry after a Calculate: the retracement between the chosen demand and
        /// supply zones.
        /// </summary>
        public List<RetracementDetails> LstRetracement { get; set; }


        public List<GraphDataItem> Data { get { return displaydp; } }
        /// <summary>
        /// Replaces the bar history under the displaydp lock without classifying anything, so a
        /// full Calculate is needed afterwards to rebuild the series. A null argument is ignored.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                if (dataItem != null)
                {
                    if (displaydp == null)
                    {
                        displaydp = new List<GraphDataItem>();
                    }
                    lock (displaydp)
                    {
                        displaydp.Clear();
                        displaydp.AddRange(dataItem);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus.AddData : " + ex.ToString());
            }
        }
        /// <summary>
        /// Returns the result of StudyHelper.CloneResults over the live series, or an empty
        /// dictionary when the series dictionary is null.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (dicResultDataList != null)
                {
                    result = StudyHelper.CloneResults(dicResultDataList);
                }
                return result;
            }
        }
        /// <summary>
        /// Lower-case property over dicResultDataIndex. ClearResultData and the constructor assign
        /// it, and AddData writes each bar's row into it by index.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return dicResultDataIndex;
            }
            set
            {
                dicResultDataIndex = value;
            }
        }
        /// <summary>
        /// Same pattern as ResultData, but built from the snapshot taken after the last calculation
        /// or update.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();

                if (dicLastResultData != null)
                {
                    result = StudyHelper.CloneResults(dicLastResultData);
                }
                return result;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }



        [Category("Parameters")]
        [Browsable(false)]
        [Description("Type Of Moving Average")]
        public Constants.AverageType AvgType
        {
            get { return studyType; }
            set
            {
                studyType = value;
                Parameter.SetValue(Constants.CPropAvgType, value);
            }
        }



        /// <summary>
        /// For example, setting 1 when the period is 14 keeps 14. On a fresh instance the previous
        /// value is 0, so setting 1 stores 0.
        /// </summary>
        [Description("Value should be Min 2 to Max 1000")]
        [Category("Parameters")]
        [DisplayName("Avg Period")]
        public int AvgPeriod
        {
            get { return avgperiod; }
            set
            {
                // Out-of-range input keeps the previous period.
                if (value < 2 || value > 1000)
                    value = avgperiod;
                avgperiod = value;
                Parameter.SetValue(Constants.CPropAvgPeriod, value);
            }
        }


        /// <summary>
        /// Passed on to the ATR study by ValidateParamter and included in StudyName.
        /// </summary>
        [Description("OHLC Input")]
        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                Parameter.SetValue(Constants.CPropInput, value);
            }
        }

        /// <summary>
        /// Builds Constants.ICHSTTYPE, the first letter of the average type's name, the period and
        /// the input, separated by spaces and ending with a trailing space. For an average type
        /// whose name starts with E, period 14 and input Close, the text after the prefix is "E 14
        /// Close ". An exception is logged and the partly built text is returned.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder strBuilder = new StringBuilder();
                try
                {
                    strBuilder.Append(Constants.ICHSTTYPE).Append(studyType.ToString().Substring(0, 1)).Append(" ").Append(AvgPeriod).Append(" ").Append(input).Append(" ");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.WriteLog(this, String.Concat("Error TZICandleMarkerPlus.StudyName - ", ex.ToString()));
                }

                return strBuilder.ToString();

            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Calls Equals on ProcessKey, so ProcessKey must be set first; a null ProcessKey throws
        /// NullReferenceException rather than returning false.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        /// <summary>
        /// Counts back from the newest row: value 0 gives the last row and value 1 the one before
        /// it. For example, with 5 rows and value 1 it reads position 3. A missing key throws
        /// KeyNotFoundException, which is logged, and 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // With Count not above value, 0 is returned.
                if (dicResultDataList[key].Count > value)
                {
                    return dicResultDataList[key].ElementAt(dicResultDataList[key].Count - (value + 1)).Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.NthPrevious  - Exception : ", ex.ToString()));
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 for an empty series, and also for a missing key through the logged exception.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (dicResultDataList[key].Count > 0)
                {
                    return dicResultDataList[key][dicResultDataList[key].Count - 1].Result;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.LastValue  - Exception : ", ex.ToString()));
                return 0;
            }
        }
        /// <summary>
        /// Uses the field key. These getters catch nothing, so an empty series makes Min or Max
        /// throw InvalidOperationException and a missing key throws KeyNotFoundException.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get { return dicResultDataList[key].Min(s => s.Result); }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get { return dicResultDataList[key].Max(s => s.Result); }
        }
        /// <summary>
        /// Appends the bar and classifies it in one step under the displaydp lock. The bar takes
        /// the current index and the increment comes afterwards, matching AddCalculatedData.
        /// </summary>
        [Browsable(false)]
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (displaydp)
                {
                    displaydp.Add(data);
                    AddData(data, false);
                    int x = ++index;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.AddData  - Exception : ", ex.ToString()));
            }
        }
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OnChart; }
        }
        /// <summary>
        /// Always returns 0 whatever date is passed.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }
        /// <summary>
        /// Set true by a full Calculate that had bars and by UpdateData. Set false by
        /// ClearResultData and on several error paths, and GetMinMaxValue returns sentinels while
        /// it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Reloads settings from Parameter and rebuilds the ATR study to match them. It returns
        /// true unless reading or converting a value throws, in which case the error is logged and
        /// it returns false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                // Written to the field directly, so the 0 to 100 fallback in the HLPercentage
                // setter does not apply here. A null Parameter value makes ToString throw, and the
                // method then returns false.
                if (string.IsNullOrEmpty(Parameter.GetValue("HLPercentage").ToString()) == false)
                    hlPercentage = Convert.ToSingle(Parameter.GetValue("HLPercentage").ToString());

                // input and avgperiod are also assigned directly, so the 2 to 1000 check in the
                // AvgPeriod setter does not apply.
                input = (string)Parameter.GetValue(Constants.CPropInput);
                avgperiod = Convert.ToInt32(Parameter.GetValue(Constants.CPropAvgPeriod));
                // These go through the setters, which apply their clamping and write the adjusted
                // value back into Parameter.
                NumberOfDZ = Convert.ToInt32(Parameter.GetValue("NumberOfDZ"));
                NumberOfSZ = Convert.ToInt32(Parameter.GetValue("NumberOfSZ"));

                Multiplier = Convert.ToDecimal(Parameter.GetValue("Multiplier"));
                IsTestingZoneVisible = Convert.ToBoolean(Parameter.GetValue("IsTestingZoneVisible"));
                IsFollowThroughVisible = Convert.ToBoolean(Parameter.GetValue("IsFollowThroughVisible"));

                IsStrongZoneVisible = Convert.ToBoolean(Parameter.GetValue("IsStrongZoneVisible"));
                // Unboxes straight to the enum, so Parameter must hold a Constants.AverageType
                // value under this key, not an int or a string.
                AvgType = (Constants.AverageType)Parameter.GetValue(Constants.CPropAvgType);
                ATRStudy = new AverageTrueRange();
                // A fresh ATR study is created on each validation so its period, type and input
                // match this study's settings.
                ATRStudy.Parameter.SetValue(Constants.CPropAvgPeriod, avgperiod);
                ATRStudy.Parameter.SetValue(Constants.CPropAvgType, AvgType);
                ATRStudy.Parameter.SetValue(Constants.CPropInput, input);

                // The ATR study's own validation result is stored, but this method still returns
                // true whenever no exception occurs.
                bool success = ATRStudy.ValidateParamter();

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.ValidateParamter  - Exception : ", ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Full rebuild. It empties the zone lists, replays every bar to rebuild the series,
        /// publishes a snapshot, scans a copy of the series for zones, and finally builds at most
        /// one retracement. Errors in the scan are logged and leave the zones found so far in the
        /// lists.
        /// </summary>
        public void Calculate()
        {
            try
            {
                // Clears the zone lists from the previous run first, so a scan that fails early
                // does not leave stale zones showing.
                if (LstDemandZones != null)
                    LstDemandZones.Clear();

                if (LstSupplyZones != null)
                    LstSupplyZones.Clear();

                if (LstRetracement != null)
                    LstRetracement.Clear();

                int i;
                Dictionary<string, List<ResultData>> lastCopyResultDataSet;

                // ClearResultData resets index to 0 before the replay, so AddCalculatedData
                // numbers the bars from 0 in list order.
                lock (displaydp)
                {
                    ClearResultData();
                    if (displaydp.Count > 0)
                    {
                        displaydp.ForEach(AddCalculatedData);
                        HasResultData = true;
                    }
                }

                // Publishes the rebuilt series for LastResultData before the zone scan starts.
                lock (dicLastResultData)
                {
                    dicLastResultData = ResultData;
                }

                i = 0;
                try
                {
                    lock (dicResultDataList)
                    {
                        // The scan works on this copy, so later reads in the loop do not go
                        // through the dicResultDataList lock.
                        lastCopyResultDataSet = StudyHelper.CloneResults(dicResultDataList);
                    }

                    // New lists are assigned before the loop because the zone branches lock on
                    // them and add to them.
                    LstDemandZones = new List<ZoneDetails>();
                    LstSupplyZones = new List<ZoneDetails>();
                    LstRetracement = new List<RetracementDetails>();
                    // Scans every bar looking for a leg candle at i followed by a run of base
                    // candles and then a leg candle at j. The leg types at i and j decide the zone
                    // type: a rally at j makes a demand zone, a drop at j makes a supply zone.
                    while (i < displaydp.Count)
                    {
                        // Describe the leg before and after the base run; they are copied into the
                        // zone so the chart can tell the four leg-base-leg combinations apart.
                        bool isFirstLegRallyStrong = false;
                        bool isFirstLegDropStrong = false;
                        bool isFirstLegRallySluggish = false;
                        bool isFirstLegDropSluggish = false;
                        bool isNextLegRallyStrong = false;
                        bool isNextLegDropStrong = false;
                        bool isNextLegRallySluggish = false;
                        bool isNextLegDropSluggish = false;

                        // Stops the whole scan, not just this bar, once any series is shorter than
                        // i. This is what ends the loop when the series lag displaydp.
                        if (!(lastCopyResultDataSet != null &&
                              lastCopyResultDataSet[isLRStrongC] != null &&
                              lastCopyResultDataSet[isLRStrongC].Count > 0 &&
                              lastCopyResultDataSet[isLRStrongC].Count > i &&
                              lastCopyResultDataSet[isLRStrongC][i] != null &&
                              lastCopyResultDataSet.ContainsKey(iLRSlugC) &&
                              lastCopyResultDataSet[iLRSlugC].Count > 0 &&
                              lastCopyResultDataSet[iLRSlugC].Count > i &&
                              lastCopyResultDataSet.ContainsKey(iLDStrongC) &&
                              lastCopyResultDataSet[iLDStrongC] != null &&
                              lastCopyResultDataSet[iLDStrongC].Count > i &&
                              lastCopyResultDataSet.ContainsKey(iLDSlugC) &&
                              lastCopyResultDataSet[iLDSlugC].Count > i))
                            return;

                        // An empty series also ends the scan, so no zones are produced until every
                        // category has at least one entry.
                        if (lastCopyResultDataSet[isLRStrongC].Count == 0 ||
                            lastCopyResultDataSet[iLRSlugC].Count == 0 ||
                            lastCopyResultDataSet[iLDStrongC].Count == 0 ||
                            lastCopyResultDataSet[iLDSlugC].Count == 0 ||
                            lastCopyResultDataSet[iBaseC].Count == 0)
                            return;

                        // A rally start is a strong rally at i, or a sluggish rally at i that is
                        // not also a base bar. Anything else falls through to the drop-start test
                        // in the else branch.
                        if (lastCopyResultDataSet != null &&
                            lastCopyResultDataSet[isLRStrongC].Count > 0 &&
                            lastCopyResultDataSet[iLRSlugC].Count > 0)
                        {
                            if (lastCopyResultDataSet[isLRStrongC].ElementAt(i) != null &&
                                (lastCopyResultDataSet[isLRStrongC][i].Result == 1f ||
                                 (lastCopyResultDataSet[iLRSlugC][i].Result == 1f && lastCopyResultDataSet[iBaseC][i].Result != 1f)))
                            {
                                //Zone starting with a leg rally candle.
                                if (lastCopyResultDataSet[isLRStrongC][i].Result == 1f)
                                    isFirstLegRallyStrong = true;
                                else
                                    isFirstLegRallySluggish = true;

                                // The base run begins on the bar right after the leg; noofBaseC
                                // counts how many consecutive base bars follow.
                                int j = i + 1;
                                int noofBaseC = 0;
                                List<float> arrHigh = new List<float>();
                                List<float> arrLow = new List<float>();
                                List<int> arrDateIndex = new List<int>();
                                List<int> arrTimestampIndex = new List<int>();

                                lock (displaydp)
                                {
                                    // Collects consecutive base candles after the leg. The zone
                                    // high is the maximum high and the zone low is the minimum low
                                    // across this run.
                                    while (j < displaydp.Count && lastCopyResultDataSet[iBaseC].Count > j && lastCopyResultDataSet[iBaseC][j].Result == 1f)
                                    {
                                        // A null candle does not advance j, so this loop would
                                        // spin forever on a null entry.
                                        if (displaydp[j] != null)
                                        {
                                            arrHigh.Add(displaydp[j].HPrice);
                                            arrLow.Add(displaydp[j].LPrice);
                                            arrDateIndex.Add(displaydp[j].Date);
                                            arrTimestampIndex.Add(displaydp[j].ITime);
                                            noofBaseC++;
                                            j++;
                                        }
                                    }
                                }

                                // If the run is empty, every value stays 0 and the zone checks
                                // below reject the candidate through FirstBaseCandleDateIndex > 0
                                // and BaseCandleHigh > 0. A first base bar whose Date is 0 is
                                // rejected in the same way.
                                long FirstBaseCandleDateIndex = 0;
                                long FirstBaseCandleTimestampIndex = 0;
                                long LastBaseCandleDateIndex = 0;
                                long LastBaseCandleTimestampIndex = 0;
                                float BaseCandleHigh = 0;
                                float BaseCandleLow = 0;
                                if (arrDateIndex.Count > 0)
                                    FirstBaseCandleDateIndex = arrDateIndex[0];
                                if (arrTimestampIndex.Count > 0)
                                    FirstBaseCandleTimestampIndex = arrTimestampIndex[0];
                                if (arrDateIndex.Count > 0)
                                    LastBaseCandleDateIndex = arrDateIndex.Last();
                                if (arrTimestampIndex.Count > 0)
                                    LastBaseCandleTimestampIndex = arrTimestampIndex.Last();
                                if (arrHigh.Count > 0)
                                    BaseCandleHigh = arrHigh.Max();
                                if (arrLow.Count > 0)
                                    BaseCandleLow = arrLow.Min();

                                // j must still be inside the series, so a base run that reaches
                                // the last bar produces no zone because there is no closing leg.
                                if (j < lastCopyResultDataSet[isLRStrongC].Count)
                                {
                                    // The leg after the run counts as a rally if either the strong
                                    // or the sluggish rally series is 1 at j.
                                    bool isNextRally =
                                        (lastCopyResultDataSet[isLRStrongC] != null &&
                                         lastCopyResultDataSet[isLRStrongC].Count >= j &&
                                         lastCopyResultDataSet[isLRStrongC][j] != null &&
                                         lastCopyResultDataSet[isLRStrongC][j].Result == 1f) ||
                                        (lastCopyResultDataSet[iLRSlugC] != null &&
                                         lastCopyResultDataSet[iLRSlugC].Count >= j &&
                                         lastCopyResultDataSet[iLRSlugC][j] != null &&
                                         lastCopyResultDataSet[iLRSlugC][j].Result == 1f);

                                    if (isNextRally)
                                    {
                                        //Rally - Base - Rally : Demand Zone.
                                        if (FirstBaseCandleDateIndex > 0 && BaseCandleHigh > 0 &&
                                            noofBaseC >= MinNoBaseCandles && noofBaseC <= MaxNoBaseCandles)
                                        {
                                            if (lastCopyResultDataSet[isLRStrongC][j].Result == 1f)
                                                isNextLegRallyStrong = true;
                                            else
                                                isNextLegRallySluggish = true;

                                            // Finds the next strong rally after the starting leg;
                                            // grading measures the leg end and the follow-through
                                            // from that bar.
                                            int legIndex = GetLegEndIndex(i, lastCopyResultDataSet, true);
                                            bool isStrongZone = IsStrongDemandZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                            bool isTestingZone = false;
                                            // The grades are exclusive: testing is checked only
                                            // when strong fails, and follow-through only for zones
                                            // that are strong or testing.
                                            if (!isStrongZone)
                                                isTestingZone = IsTestingDemandZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                            bool isFollowThroughZone = false;
                                            if (isStrongZone || isTestingZone)
                                                isFollowThroughZone = IsFollowThroughDemandZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);

                                            // Zones go into the list in scan order, so the list
                                            // stays ordered by starting bar; the retracement step
                                            // relies on LastOrDefault to pick the latest one.
                                            lock (LstDemandZones)
                                            {
                                                LstDemandZones.Add(CreateZoneDetails("ZoneDemand", FirstBaseCandleDateIndex, LastBaseCandleDateIndex, FirstBaseCandleTimestampIndex, LastBaseCandleTimestampIndex, BaseCandleHigh, BaseCandleLow,
                                                    isNextLegDropSluggish, isNextLegRallySluggish, isNextLegDropStrong, isNextLegRallyStrong,
                                                    isFirstLegDropSluggish, isFirstLegRallySluggish, isFirstLegDropStrong, isFirstLegRallyStrong,
                                                    isStrongZone, isTestingZone, isFollowThroughZone));
                                            }
                                        }
                                    }
                                    else if ((lastCopyResultDataSet[iLDStrongC][j].Result == 1f || lastCopyResultDataSet[iLDSlugC][j].Result == 1f) &&
                                             FirstBaseCandleDateIndex > 0 && BaseCandleHigh > 0 &&
                                             noofBaseC >= MinNoBaseCandles && noofBaseC <= MaxNoBaseCandles)
                                    {
                                        //Rally - Base - Drop : Supply Zone.
                                        if (lastCopyResultDataSet[iLDStrongC][j].Result == 1f)
                                            isNextLegDropStrong = true;
                                        else
                                            isNextLegDropSluggish = true;

                                        // For supply the leg end is the next strong drop after the
                                        // start, found with isRally set to false.
                                        int legIndex = GetLegEndIndex(i, lastCopyResultDataSet, false);
                                        bool isStrongZone = IsStrongSupplyZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                        bool isTestingZone = false;
                                        if (!isStrongZone)
                                            isTestingZone = IsTestingSupplyZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                        bool isFollowThroughZone = false;
                                        if (isStrongZone || isTestingZone)
                                            isFollowThroughZone = IsFollowThroughSupplyZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);

                                        lock (LstSupplyZones)
                                        {
                                            LstSupplyZones.Add(CreateZoneDetails("ZoneSupply", FirstBaseCandleDateIndex, LastBaseCandleDateIndex, FirstBaseCandleTimestampIndex, LastBaseCandleTimestampIndex, BaseCandleHigh, BaseCandleLow,
                                                isNextLegDropSluggish, isNextLegRallySluggish, isNextLegDropStrong, isNextLegRallyStrong,
                                                isFirstLegDropSluggish, isFirstLegRallySluggish, isFirstLegDropStrong, isFirstLegRallyStrong,
                                                isStrongZone, isTestingZone, isFollowThroughZone));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Mirrors the rally-start test: a strong drop at i, or a sluggish
                                // drop at i that is not also base. Unlike the rally test, each
                                // term checks the series length before indexing.
                                bool isDropStart =
                                    (lastCopyResultDataSet != null &&
                                     lastCopyResultDataSet.ContainsKey(iLDStrongC) &&
                                     lastCopyResultDataSet[iLDStrongC] != null &&
                                     lastCopyResultDataSet[iLDStrongC].Count > i &&
                                     lastCopyResultDataSet[iLDStrongC][i].Result == 1f) ||
                                    (lastCopyResultDataSet.ContainsKey(iLDSlugC) &&
                                     lastCopyResultDataSet[iLDSlugC].Count > i &&
                                     lastCopyResultDataSet[iLDSlugC][i].Result == 1f &&
                                     lastCopyResultDataSet[iBaseC][i].Result != 1f);

                                if (isDropStart)
                                {
                                    //Zone starting with a leg drop candle.
                                    if (lastCopyResultDataSet[iLDStrongC][i].Result == 1f)
                                        isFirstLegDropStrong = true;
                                    else
                                        isFirstLegDropSluggish = true;

                                    // Same base-run collection as the rally branch, except that
                                    // exceptions while reading a bar are caught inside the loop,
                                    // logged, and the loop continues.
                                    int j = i + 1;
                                    int noofBaseC = 0;
                                    List<float> arrHigh = new List<float>();
                                    List<float> arrLow = new List<float>();
                                    List<int> arrDateIndex = new List<int>();
                                    List<int> arrTimestampIndex = new List<int>();

                                    lock (displaydp)
                                    {
                                        while (j < displaydp.Count && lastCopyResultDataSet[iBaseC].Count > j && lastCopyResultDataSet[iBaseC][j].Result == 1f)
                                        {
                                            try
                                            {
                                                if (displaydp[j] != null)
                                                {
                                                    arrHigh.Add(displaydp[j].HPrice);
                                                    arrLow.Add(displaydp[j].LPrice);
                                                    arrDateIndex.Add(displaydp[j].Date);
                                                    arrTimestampIndex.Add(displaydp[j].ITime);
                                                    noofBaseC++;
                                                    j++;
                                                }
                                            }
                                            catch (ArgumentOutOfRangeException ex)
                                            {
                                                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.Calculate  - Exception : ", j.ToString(), ex.ToString()));
                                            }
                                            catch (Exception ex)
                                            {
                                                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.Calculate  - Exception : ", ex.ToString()));
                                            }
                                        }
                                    }

                                    long FirstBaseCandleDateIndex = 0;
                                    long FirstBaseCandleTimestampIndex = 0;
                                    long LastBaseCandleDateIndex = 0;
                                    long LastBaseCandleTimestampIndex = 0;
                                    float BaseCandleHigh = 0;
                                    float BaseCandleLow = 0;
                                    if (arrDateIndex.Count > 0)
                                        FirstBaseCandleDateIndex = arrDateIndex[0];
                                    if (arrTimestampIndex.Count > 0)
                                        FirstBaseCandleTimestampIndex = arrTimestampIndex[0];
                                    if (arrDateIndex.Count > 0)
                                        LastBaseCandleDateIndex = arrDateIndex.Last();
                                    if (arrTimestampIndex.Count > 0)
                                        LastBaseCandleTimestampIndex = arrTimestampIndex.Last();
                                    if (arrHigh.Count > 0)
                                        BaseCandleHigh = arrHigh.Max();
                                    if (arrLow.Count > 0)
                                        BaseCandleLow = arrLow.Min();

                                    if (j < lastCopyResultDataSet[isLRStrongC].Count)
                                    {
                                        // The trailing sluggish test sits outside the
                                        // parenthesized guard, so when the strong test is false it
                                        // is evaluated on its own.
                                        bool isNextRally =
                                            (lastCopyResultDataSet != null &&
                                             lastCopyResultDataSet.ContainsKey(isLRStrongC) &&
                                             lastCopyResultDataSet[isLRStrongC] != null &&
                                             lastCopyResultDataSet[isLRStrongC].Count > 0 &&
                                             lastCopyResultDataSet[isLRStrongC].Count > j &&
                                             lastCopyResultDataSet[iLRSlugC].Count > 0 &&
                                             lastCopyResultDataSet[isLRStrongC][j].Result == 1f) ||
                                            lastCopyResultDataSet[iLRSlugC][j].Result == 1f;

                                        // The rally branch is taken before the drop branch, so a
                                        // bar marked in both a rally and a drop series at j would
                                        // produce a demand zone.
                                        if (isNextRally)
                                        {
                                            //Drop - Base - Rally : Demand Zone.
                                            if (FirstBaseCandleDateIndex > 0 && BaseCandleHigh > 0 &&
                                                noofBaseC >= MinNoBaseCandles && noofBaseC <= MaxNoBaseCandles)
                                            {
                                                if (lastCopyResultDataSet[isLRStrongC][j].Result == 1f)
                                                    isNextLegRallyStrong = true;
                                                else
                                                    isNextLegRallySluggish = true;

                                                int legIndex = GetLegEndIndex(i, lastCopyResultDataSet, true);
                                                bool isStrongZone = IsStrongDemandZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                                bool isTestingZone = false;
                                                if (!isStrongZone)
                                                    isTestingZone = IsTestingDemandZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                                bool isFollowThroughZone = false;
                                                if (isStrongZone || isTestingZone)
                                                    isFollowThroughZone = IsFollowThroughDemandZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);

                                                lock (LstDemandZones)
                                                {
                                                    LstDemandZones.Add(CreateZoneDetails("ZoneDemand", FirstBaseCandleDateIndex, LastBaseCandleDateIndex, FirstBaseCandleTimestampIndex, LastBaseCandleTimestampIndex, BaseCandleHigh, BaseCandleLow,
                                                        isNextLegDropSluggish, isNextLegRallySluggish, isNextLegDropStrong, isNextLegRallyStrong,
                                                        isFirstLegDropSluggish, isFirstLegRallySluggish, isFirstLegDropStrong, isFirstLegRallyStrong,
                                                        isStrongZone, isTestingZone, isFollowThroughZone));
                                                }
                                            }
                                        }
                                        else if (lastCopyResultDataSet[iLDStrongC][j].Result == 1f || lastCopyResultDataSet[iLDSlugC][j].Result == 1f)
                                        {
                                            //Drop - Base - Drop : Supply Zone.
                                            if (FirstBaseCandleDateIndex > 0 && BaseCandleHigh > 0 &&
                                                noofBaseC >= MinNoBaseCandles && noofBaseC <= MaxNoBaseCandles)
                                            {
                                                // Same grading order as the other branches: strong
                                                // first, testing only if strong fails, and
                                                // follow-through only if one of them passed.
                                                if (lastCopyResultDataSet[iLDStrongC][j].Result == 1f)
                                                    isNextLegDropStrong = true;
                                                else
                                                    isNextLegDropSluggish = true;

                                                int legIndex = GetLegEndIndex(i, lastCopyResultDataSet, false);
                                                bool isStrongZone = IsStrongSupplyZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                                bool isTestingZone = false;
                                                if (!isStrongZone)
                                                    isTestingZone = IsTestingSupplyZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);
                                                bool isFollowThroughZone = false;
                                                if (isStrongZone || isTestingZone)
                                                    isFollowThroughZone = IsFollowThroughSupplyZone(lastCopyResultDataSet, i, BaseCandleHigh, BaseCandleLow, legIndex);

                                                lock (LstSupplyZones)
                                                {
                                                    LstSupplyZones.Add(CreateZoneDetails("ZoneSupply", FirstBaseCandleDateIndex, LastBaseCandleDateIndex, FirstBaseCandleTimestampIndex, LastBaseCandleTimestampIndex, BaseCandleHigh, BaseCandleLow,
                                                        isNextLegDropSluggish, isNextLegRallySluggish, isNextLegDropStrong, isNextLegRallyStrong,
                                                        isFirstLegDropSluggish, isFirstLegRallySluggish, isFirstLegDropStrong, isFirstLegRallyStrong,
                                                        isStrongZone, isTestingZone, isFollowThroughZone));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // i advances one bar at a time. Bars inside a base run cannot start a
                        // zone, because AddData never marks a bar as both base and strong, and a
                        // sluggish bar that is also base fails both start tests.
                        i++;
                    }

                    // The retracement uses only the latest demand and the latest supply zone that
                    // pass the visibility filters. If either is missing, no retracement is built.
                    ZoneDetails objDZ = null;
                    // Each filter below depends on the follow-through flag and the two visibility
                    // fields, so changing those settings changes which zones can anchor the
                    // retracement.
                    ZoneDetails objSZ = null;
                    lock (LstDemandZones)
                    {
                        if (LstDemandZones.Count > 0)
                        {
                            // With follow-through display on, a zone that is strong or testing but
                            // has no follow-through cannot anchor the retracement.
                            if (isFollowThroughVisible)
                            {
                                objDZ = LstDemandZones.LastOrDefault(IsVisibleFollowThroughDemand);
                            }
                            else
                                objDZ = LstDemandZones.LastOrDefault(IsVisibleDemand);
                        }
                    }
                    lock (LstSupplyZones)
                    {
                        if (LstSupplyZones.Count > 0)
                        {
                            if (isFollowThroughVisible)
                            {
                                objSZ = LstSupplyZones.LastOrDefault(IsVisibleFollowThroughSupply);
                            }
                            else
                                objSZ = LstSupplyZones.LastOrDefault(IsVisibleSupply);
                        }
                    }

                    // Both anchors are required; if either list has no zone that passes its
                    // filter, LstRetracement stays empty.
                    if (objDZ != null && objSZ != null)
                    {
                        // The demand anchor is the first base bar of that zone at the zone high,
                        // since StartPrice holds the high.
                        long DZDateIndex = objDZ.StartDate;
                        long DZTimeStampIndex = objDZ.StartTime;
                        float DZPrice = objDZ.StartPrice;
                        // The supply anchor is the last base bar of that zone at the zone low,
                        // since EndPrice holds the low.
                        long SZDateIndex = objSZ.EndDate;
                        long SZTimeStampIndex = objSZ.EndTime;
                        float SZPrice = objSZ.EndPrice;
                        // Maps each Fibonacci level to its price, stored as text.
                        Dictionary<float, string> dicFloatFibValue = new Dictionary<float, string>();
                        // Each Fibonacci level is a percent of the gap between the zones, measured
                        // back from whichever zone is later by date. Example: DZ 100, SZ 120,
                        // level 61.8, SZ later gives 120 - 12.36 = 107.64.
                        float Diff = Math.Abs(DZPrice - SZPrice);
                        // A second example: DZ 120 later than SZ 100 at level 50 gives a gap of
                        // 20, half of which is 10, and since DZ is above SZ the price is 120 - 10
                        // = 110. Equal dates take the DZ branch.
                        float hlBodyValue;

                        // The level set comes from global chart settings, so every study instance
                        // computes the same levels.
                        foreach (float item in GlobalChartSettings.SelectedFiboSeries)
                        {
                            hlBodyValue = Diff * item / 100f;
                            if (DZDateIndex < SZDateIndex)
                            {
                                if (DZPrice < SZPrice)
                                    hlBodyValue = SZPrice - hlBodyValue;
                                else
                                    hlBodyValue = SZPrice + hlBodyValue;
                            }
                            else if (DZPrice < SZPrice)
                                hlBodyValue = DZPrice + hlBodyValue;
                            else
                                hlBodyValue = DZPrice - hlBodyValue;

                            // A level listed twice keeps only its last computed price.
                            if (dicFloatFibValue.ContainsKey(item))
                                dicFloatFibValue[item] = hlBodyValue.ToString();
                            else
                                dicFloatFibValue.Add(item, hlBodyValue.ToString());
                        }
                        // Only EndPrice is set here, from the supply anchor; line colour, width,
                        // label display and the levels come from the global chart settings.
                        RetracementDetails objRetracementDetails = new RetracementDetails { EndPrice = SZPrice,
                            ToolColor = GlobalChartSettings.ChartSettingValues.FiboLineColor,
                            RetacementFibSeries = GlobalChartSettings.SelectedFiboSeries,
                            Thickness = GlobalChartSettings.ChartSettingValues.FibRetracementWidth,
                            IsNewLine = true,
                            ShowLabel = GlobalChartSettings.FibShowLabel,
                            StartDate = DZDateIndex, EndDate = SZDateIndex, StartTime = DZTimeStampIndex, EndTime = SZTimeStampIndex };
                        // The computed level prices travel with the retracement in hRTLinePrices.
                        objRetracementDetails.hRTLinePrices = dicFloatFibValue;
                        lock (LstRetracement)
                        {
                            LstRetracement.Add(objRetracementDetails);
                        }
                    }
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.Calculate  - Exception : ", ex.ToString()));
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.Calculate  - Exception : ", ex.ToString()));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.Calculate  - Exception : ", ex.ToString()));
                HasResultData = false;
            }
        }

        /// <summary>
        /// Copies the arguments into a ZoneDetails without any checks. StartPrice is always the
        /// zone high and EndPrice the zone low, for both demand and supply zones.
        /// </summary>
        private ZoneDetails CreateZoneDetails(string zoneType, long firstDateIndex, long lastDateIndex, long firstTimestampIndex, long lastTimestampIndex, float zoneHigh, float zoneLow,
            bool isNextLegDropSluggish, bool isNextLegRallySluggish, bool isNextLegDropStrong, bool isNextLegRallyStrong,
            bool isFirstLegDropSluggish, bool isFirstLegRallySluggish, bool isFirstLegDropStrong, bool isFirstLegRallyStrong,
            bool isStrongZone, bool isTestingZone, bool isFollowThroughZone)
        {
            ZoneDetails zone = new ZoneDetails();
            zone.StartDate = firstDateIndex;
            zone.EndDate = lastDateIndex;
            zone.StartTime = firstTimestampIndex;
            zone.EndTime = lastTimestampIndex;
            zone.StartPrice = zoneHigh;
            zone.EndPrice = zoneLow;
            zone.ZoneType = zoneType;
            zone.IsSluggishDropEnd = isNextLegDropSluggish;
            zone.IsSluggishRallyEnd = isNextLegRallySluggish;
            zone.IsStrongDropEnd = isNextLegDropStrong;
            zone.IsStrongRallyEnd = isNextLegRallyStrong;
            zone.IsSluggishDropStart = isFirstLegDropSluggish;
            zone.IsSluggishRallyStart = isFirstLegRallySluggish;
            zone.IsStrongDropStart = isFirstLegDropStrong;
            zone.IsStrongRallyStart = isFirstLegRallyStrong;
            zone.IsStrongZone = isStrongZone;
            zone.IsTestedZone = isTestingZone;
            zone.IsFollowThroghZone = isFollowThroughZone;
            return zone;
        }

        /// <summary>
        /// Returns the position of the next strong leg in the given direction after index. For
        /// example, with index 4 and the next strong rally at 7, the result is 7. When none is
        /// found, index is returned unchanged.
        /// </summary>
        private int GetLegEndIndex(int index, Dictionary<string, List<ResultData>> dataSet, bool isRally)
        {
            // Post-increment: legIndex keeps the start index and the search begins at the next
            // bar. If no leg candle is found inside the series, the start index is returned.
            int legIndex = index++;
            // An exception in the search is logged, sets HasResultData to false, and leaves
            // legIndex at the start index.
            try
            {
                // Only the strong series are searched, so a sluggish leg never ends the leg.
                string legKey = isLRStrongC;
                if (!isRally)
                    legKey = iLDStrongC;

                if (dataSet[legKey].Count > index)
                {
                    // Scans forward to the next strong leg of the same direction. If none exists,
                    // the index runs past the end and throws, and the catch returns the start
                    // index.
                    while (dataSet[legKey][index].Result == 0f)
                    {
                        index++;
                    }
                }
                // After the search, index is still inside the series only if a leg candle stopped
                // the loop.
                if (dataSet[legKey].Count > index)
                    legIndex = index;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.GetLegEndIndex  - Exception : ", ex.ToString()));
                HasResultData = false;
            }
            return legIndex;
        }

        /// <summary>
        /// Strong demand needs three checks to hold: the price reaches the target, closes rise
        /// until it does, and no later bar returns to the zone high. Any exception is logged and
        /// leaves the flags as they were, so a failure before CheckLegReach yields false.
        /// </summary>
        private bool IsStrongDemandZone(Dictionary<string, List<ResultData>> dataSet, int index, float zoneHigh, float zoneLow, int legIndex)
        {
            bool isLegReached = false;
            bool isNotRetested = true;
            bool isTrendIntact = true;
            try
            {
                int position = index + 1;
                // A base series that does not extend past index, or a bar list no longer than
                // index, gives false before any prices are read.
                if (!(dataSet[iBaseC].Count > position && displaydp.Count > index))
                    return isLegReached;

                // Demand target is the zone high plus Multiplier zone heights. Example: high 110,
                // low 100, Multiplier 2 gives 130.
                float target = (float)Convert.ToDouble(Multiplier) * (zoneHigh - zoneLow) + zoneHigh;
                // Stands in for previousClose until CheckTrend replaces it with the close of the
                // bar before start.
                float previousClose = displaydp[index].CPrice;
                // start is passed by reference into CheckRetest, which moves it to the first bar
                // that breaks above the zone high.
                int start = index + 1;
                // A leg end whose low reaches the zone low invalidates the zone.
                if (legIndex != -1 && displaydp[legIndex].LPrice <= zoneLow)
                    return false;

                // position is passed by reference and comes back at the bar where the target was
                // reached or where a strong drop stopped the walk.
                CheckLegReach(dataSet, ref isLegReached, ref position, target, true);
                // CheckTrend starts from start, at index + 1, because it runs before CheckRetest
                // moves start.
                CheckTrend(zoneHigh, ref isTrendIntact, ref position, target, ref previousClose, start, true);
                CheckRetest(zoneHigh, ref isNotRetested, ref start, true);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckDemandZone  - Exception : ", ex.ToString()));
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckDemandZone  - Exception : ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckDemandZone  - Exception : ", ex.ToString()));
            }
            // Strong means the price reached the target, no later candle came back to the zone
            // high, and closes rose bar by bar until the target was reached.
            return isLegReached & isNotRetested & isTrendIntact;
        }

        /// <summary>
        /// Uses the same target and leg-end rule as the strong test, but grades retests by depth.
        /// Because CheckRetestDepth runs before CheckTrend and moves start by reference, the trend
        /// here is measured from the first bar above the zone high rather than from index + 1.
        /// </summary>
        private bool IsTestingDemandZone(Dictionary<string, List<ResultData>> dataSet, int index, float zoneHigh, float zoneLow, int legIndex)
        {
            bool isLegReached = false;
            bool isNotRetested = true;
            bool isTrendIntact = true;
            try
            {
                int position = index + 1;
                if (!(dataSet[iBaseC].Count > position && displaydp.Count > index))
                    return isLegReached;

                float target = (float)Convert.ToDouble(Multiplier) * (zoneHigh - zoneLow) + zoneHigh;
                float previousClose = displaydp[index].CPrice;
                int start = index + 1;
                if (legIndex != -1 && displaydp[legIndex].LPrice <= zoneLow)
                    return false;

                CheckLegReach(dataSet, ref isLegReached, ref position, target, true);
                // Testing differs from strong only in the retest rule: touching the zone is
                // allowed, but a dip deeper than half the zone height fails.
                CheckRetestDepth(zoneHigh, ref isNotRetested, ref start, true, zoneHigh - zoneLow);
                // start has already been advanced by CheckRetestDepth at this point.
                CheckTrend(zoneHigh, ref isTrendIntact, ref position, target, ref previousClose, start, true);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckDemandZone  - Exception : ", ex.ToString()));
            }
            return isLegReached & isNotRetested & isTrendIntact;
        }

        /// <summary>
        /// Checks that closes rise bar by bar from start until a high reaches the target. position
        /// is overwritten with start and left at the bar where the walk stopped.
        /// </summary>
        private void CheckTrend(float level, ref bool isTrendIntact, ref int position, float target, ref float previousClose, int start, bool isDemand)
        {
            try
            {
                // If start or position is already at or past the end, both paths are skipped and
                // isTrendIntact keeps its incoming value.
                if (displaydp.Count > start && displaydp.Count > position)
                {
                    if (isDemand)
                    {
                        position = start;
                        // When the first bar after the zone does not break above the level, the
                        // check is skipped and the trend counts as intact.
                        if (displaydp[start].HPrice > level)
                        {
                            // The comparison begins against the close of the bar just before
                            // start. For example, closes 101, 103, 102 with the target not yet
                            // reached fail at 102.
                            previousClose = displaydp[start - 1].CPrice;
                            // The trend is broken by any close at or below the prior close before
                            // a high reaches the target. Running past the end throws, and the
                            // exception is logged.
                            while (displaydp[position].HPrice < target)
                            {
                                if (displaydp[position].CPrice <= previousClose)
                                {
                                    isTrendIntact = false;
                                    break;
                                }
                                previousClose = displaydp[position].CPrice;
                                position = position + 1;
                            }
                        }
                    }
                    else
                    {
                        // The supply path calls ElementAt before any other test, so a start past
                        // the end throws and is logged.
                        position = start;
                        if (displaydp.ElementAt(position) != null)
                        {
                            // displaydp.Count < position cannot be true after the bounds check
                            // above, so the supply trend check never clears isTrendIntact.
                            if (displaydp.Count < position)
                            {
                                if (displaydp[start].LPrice <= level)
                                {
                                    previousClose = displaydp[start - 1].CPrice;
                                    while (displaydp[position].LPrice > target)
                                    {
                                        if (displaydp[position].CPrice >= previousClose)
                                        {
                                            isTrendIntact = false;
                                            break;
                                        }
                                        previousClose = displaydp[position].CPrice;
                                        position = position + 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckTrend  - Exception : ", ex.ToString()));
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckTrend  - Exception : ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckTrend  - Exception : ", ex.ToString()));
            }
        }

        /// <summary>
        /// Clears isNotRetested when the price comes back to the level after first breaking away
        /// from it. position is passed by reference and is left at the first breakout bar. For
        /// example, with level 110, later highs of 108 and then 112 leave position at the 112 bar,
        /// and a following bar with a low of 109 counts as a retest.
        /// </summary>
        private void CheckRetest(float level, ref bool isNotRetested, ref int position, bool isDemand)
        {
            try
            {
                // ElementAt runs before the Count test, so a position past the end throws
                // ArgumentOutOfRangeException. The general catch logs it and isNotRetested keeps
                // its incoming value.
                if (displaydp.ElementAt(position) != null && displaydp != null && displaydp.Count > position)
                {
                    if (displaydp[position] == null)
                        return;

                    if (isDemand)
                    {
                        // First skips to the first candle that breaks above the level. Any later
                        // candle whose open, high, low or close is at or below the level counts as
                        // a retest.
                        while (displaydp[position].HPrice <= level)
                        {
                            position = position + 1;
                            if (displaydp.Count <= position)
                                break;
                        }
                        // Every remaining bar is checked, not only those before the target is
                        // reached, so a return to the level much later still counts.
                        for (int next = position + 1; next < displaydp.Count; next++)
                        {
                            if (displaydp.ElementAt(next) != null && displaydp[next] != null)
                            {
                                if (displaydp[next].OPrice <= level || displaydp[next].HPrice <= level ||
                                    displaydp[next].LPrice <= level || displaydp[next].CPrice <= level)
                                {
                                    isNotRetested = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Supply mirror: skip to the first bar whose low drops below the level,
                        // then count any later high at or above the level as a retest.
                        while (displaydp[position].LPrice >= level)
                        {
                            position = position + 1;
                            if (displaydp.Count <= position)
                                break;
                        }
                        // Unlike the demand path, only the high is compared here.
                        for (int next = position + 1; next < displaydp.Count; next++)
                        {
                            if (displaydp[next] != null && displaydp[next].HPrice >= level)
                            {
                                isNotRetested = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckRetest  - Exception : ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckRetest  - Exception : ", ex.ToString()));
            }
        }

        /// <summary>
        /// Retest check for testing zones: touching the level is allowed, and only a move deeper
        /// than half the range fails. Unlike CheckRetest, it always overwrites isNotRetested when
        /// it gets past its guards.
        /// </summary>
        private void CheckRetestDepth(float level, ref bool isNotRetested, ref int position, bool isDemand, float range)
        {
            try
            {
                if (displaydp.ElementAt(position) != null && displaydp != null && displaydp.Count > position)
                {
                    if (displaydp[position] == null)
                        return;

                    if (isDemand)
                    {
                        // Same breakout skip as CheckRetest; position moves by reference to the
                        // first bar whose high is above the level.
                        while (displaydp[position].HPrice <= level)
                        {
                            position = position + 1;
                            if (displaydp.Count <= position)
                                break;
                        }
                        // deepCount rises only together with isTouched, so the result amounts to
                        // whether any later low reached level - range * 0.5.
                        int deepCount = 0;
                        bool isTouched = false;
                        for (int next = position + 1; next < displaydp.Count; next++)
                        {
                            if (displaydp.ElementAt(next) != null && displaydp[next] != null)
                            {
                                if (displaydp[next].LPrice <= level)
                                {
                                    isTouched = true;
                                    // Example: level 110 and range 10 give a depth threshold of
                                    // 105; a low at or below it fails the zone.
                                    if (displaydp[next].LPrice <= level - range * 0.5)
                                    {
                                        deepCount++;
                                        break;
                                    }
                                }
                            }
                        }
                        // No touch, or only shallow touches, leaves the zone counted as not
                        // retested.
                        if (isTouched && deepCount > 0)
                            isNotRetested = false;
                        else
                            isNotRetested = true;
                    }
                    else
                    {
                        // Supply mirror, with the level at the zone low; the loop skips bars until
                        // a low drops below it.
                        while (displaydp[position].LPrice >= level)
                        {
                            position = position + 1;
                            if (displaydp.Count <= position)
                                break;
                        }
                        int deepCount = 0;
                        bool isTouched = false;
                        for (int next = position + 1; next < displaydp.Count; next++)
                        {
                            if (displaydp[next] != null)
                            {
                                if (displaydp[next].HPrice >= level)
                                {
                                    isTouched = true;
                                    // Example: level 100 and range 10 give 105; any later high at
                                    // or above 105 fails the zone.
                                    if (displaydp[next].HPrice >= level + range * 0.5)
                                    {
                                        deepCount++;
                                        break;
                                    }
                                }
                            }
                        }
                        if (isTouched && deepCount > 0)
                            isNotRetested = false;
                        else
                            isNotRetested = true;
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckRetest  - Exception : ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckRetest  - Exception : ", ex.ToString()));
            }
        }

        /// <summary>
        /// Walks forward from position looking for a bar that reaches the target. position comes
        /// back by reference at the bar where the walk stopped, and isLegReached is only ever set
        /// to true, never cleared.
        /// </summary>
        private void CheckLegReach(Dictionary<string, List<ResultData>> dataSet, ref bool isLegReached, ref int position, float target, bool isDemand)
        {
            try
            {
                // The demand walk stops at the first strong drop candle and succeeds only if that
                // candle or an earlier one reaches the target high.
                if (dataSet[iLDSlugC].Count > position)
                {
                    // The guard reads the sluggish-drop series length for both directions; the
                    // demand walk then indexes the strong-drop series and the supply walk the
                    // strong-rally series.
                    if (isDemand)
                    {
                        while (position < displaydp.Count)
                        {
                            if (dataSet[iLDStrongC][position].Result == 1f)
                            {
                                if (displaydp[position].HPrice >= target)
                                    isLegReached = true;
                                break;
                            }
                            if (displaydp[position].HPrice >= target)
                            {
                                isLegReached = true;
                                break;
                            }
                            position = position + 1;
                        }
                    }
                    else
                    {
                        // Supply walk: it stops at the first strong rally candle and succeeds if
                        // that candle or an earlier one has a low at or below the target.
                        while (position < displaydp.Count)
                        {
                            if (dataSet[isLRStrongC][position].Result == 1f)
                            {
                                lock (displaydp)
                                {
                                    if (displaydp[position].LPrice <= target)
                                        isLegReached = true;
                                }
                                break;
                            }
                            // isReached lets the loop break after the lock is released, without a
                            // break inside the locked block.
                            bool isReached = false;
                            lock (displaydp)
                            {
                                if (displaydp[position].LPrice <= target)
                                {
                                    isLegReached = true;
                                    isReached = true;
                                }
                            }
                            if (isReached)
                                break;
                            position = position + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckLegReach  - Exception : ", ex.ToString()));
            }
        }

        /// <summary>
        /// Supply counterpart of IsStrongDemandZone, using the zone low as the level and a target
        /// below it. baseIndex and position both start at index + 1, but the checks move them
        /// separately.
        /// </summary>
        private bool IsStrongSupplyZone(Dictionary<string, List<ResultData>> dataSet, int index, float zoneHigh, float zoneLow, int legIndex)
        {
            bool isLegReached = false;
            bool isNotRetested = true;
            bool isTrendIntact = true;
            // position is used by CheckRetest and then, after it has moved, as CheckTrend's start.
            int position = index + 1;
            int baseIndex = index + 1;
            try
            {
                // This guard compares with != rather than >, so baseIndex may still lie beyond the
                // base series.
                if (!(dataSet != null && dataSet[iBaseC].Count != baseIndex && displaydp.Count > position))
                    return isLegReached;

                // Example: zone high 110 and a leg-end high of 111 rejects the zone.
                if (legIndex != -1 && displaydp[legIndex].HPrice >= zoneHigh)
                    return false;

                // Supply target lies Multiplier zone heights below the zone low. Example: high
                // 110, low 100, Multiplier 2 gives 80.
                float target = zoneLow - (float)Convert.ToDouble(Multiplier) * (zoneHigh - zoneLow);
                // The close of the starting leg stands in for previousClose.
                float previousClose = displaydp[index].CPrice;
                // baseIndex comes back at the bar where the target was reached or where a strong
                // rally stopped the walk, and is then passed to CheckTrend.
                CheckLegReach(dataSet, ref isLegReached, ref baseIndex, target, false);
                // This moves position to the first bar whose low breaks below the zone low.
                CheckRetest(zoneLow, ref isNotRetested, ref position, false);
                // CheckTrend overwrites baseIndex with position before walking.
                CheckTrend(zoneLow, ref isTrendIntact, ref baseIndex, target, ref previousClose, position, false);
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckSupplyZone  - Index : ", baseIndex.ToString(), " BaseC Count : ", dataSet[iBaseC].Count.ToString(), " ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            return isLegReached & isNotRetested & isTrendIntact;
        }

        /// <summary>
        /// Searches bars after index for one that moves beyond the leg-end candle in the direction
        /// of the drop. For example, a leg end with low 90 and close 92 followed by a bar with low
        /// 88 and close 91 passes.
        /// </summary>
        private bool IsFollowThroughSupplyZone(Dictionary<string, List<ResultData>> dataSet, int index, float zoneHigh, float zoneLow, int legIndex)
        {
            bool isFollowThrough = false;
            int position = index + 1;
            try
            {
                // The guard checks that legIndex lies inside the bar list before legIndex is read
                // in the loop.
                if (!(dataSet != null && dataSet[iBaseC].Count != position && displaydp.Count > legIndex))
                    return isFollowThrough;

                // Returns false early when the leg end's high is at or above the zone high, the
                // same rule the strong and testing supply checks use.
                if (legIndex != -1 && displaydp[legIndex].HPrice >= zoneHigh)
                    return false;

                // The search starts at index + 1, so bars before the leg end are also compared
                // against it.
                while (position < displaydp.Count)
                {
                    // Follow-through means some later candle has both a lower low and a lower
                    // close than the leg-end candle. The demand check mirrors this with a higher
                    // high and a higher close.
                    if (displaydp[position].LPrice < displaydp[legIndex].LPrice &&
                        displaydp[position].CPrice < displaydp[legIndex].CPrice)
                    {
                        isFollowThrough = true;
                        break;
                    }
                    position++;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.IsFollowThroughSupplyZone  - Exception : ", ex.ToString()));
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.IsFollowThroughSupplyZone  - Index : ", position.ToString(), " BaseC Count : ", dataSet[iBaseC].Count.ToString(), " ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.IsFollowThroughSupplyZone  - Exception : ", ex.ToString()));
            }
            return isFollowThrough;
        }

        /// <summary>
        /// Supply counterpart of IsTestingDemandZone. The depth-based retest replaces the strict
        /// one, and CheckTrend runs only when CheckLegReach left baseIndex inside the bar list.
        /// </summary>
        private bool IsTestingSupplyZone(Dictionary<string, List<ResultData>> dataSet, int index, float zoneHigh, float zoneLow, int legIndex)
        {
            bool isLegReached = false;
            bool isNotRetested = true;
            bool isTrendIntact = true;
            int position = index + 1;
            int baseIndex = index + 1;
            try
            {
                if (!(dataSet != null && dataSet[iBaseC].Count != baseIndex && displaydp.Count > position))
                    return isLegReached;

                if (legIndex != -1 && displaydp[legIndex].HPrice >= zoneHigh)
                    return false;

                float target = zoneLow - (float)Convert.ToDouble(Multiplier) * (zoneHigh - zoneLow);
                float previousClose = displaydp[index].CPrice;
                // This must run first, because the baseIndex it returns decides whether the trend
                // check runs at all.
                CheckLegReach(dataSet, ref isLegReached, ref baseIndex, target, false);
                // Example: zone 100 to 110 gives a range of 10; a later high at or above 105 fails
                // the zone.
                CheckRetestDepth(zoneLow, ref isNotRetested, ref position, false, zoneHigh - zoneLow);
                if (baseIndex < displaydp.Count)
                    CheckTrend(zoneLow, ref isTrendIntact, ref baseIndex, target, ref previousClose, position, false);
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckSupplyZone  - Index : ", baseIndex.ToString(), " BaseC Count : ", dataSet[iBaseC].Count.ToString(), " ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            return isLegReached & isNotRetested & isTrendIntact;
        }

        /// <summary>
        /// Demand mirror of IsFollowThroughSupplyZone. For example, a leg end with high 130 and
        /// close 128 followed by a bar with high 131 and close 129 passes.
        /// </summary>
        private bool IsFollowThroughDemandZone(Dictionary<string, List<ResultData>> dataSet, int index, float zoneHigh, float zoneLow, int legIndex)
        {
            bool isFollowThrough = false;
            try
            {
                int position = index + 1;
                // Unlike the supply version, this guard checks index rather than legIndex against
                // the bar count; an out-of-range legIndex then throws in the loop and is logged,
                // returning false.
                if (!(dataSet[iBaseC].Count > position && displaydp.Count > index))
                    return isFollowThrough;

                if (legIndex != -1 && displaydp[legIndex].LPrice <= zoneLow)
                    return false;

                // Comparisons are strict, so the leg-end bar itself can never satisfy them.
                while (position < displaydp.Count)
                {
                    if (displaydp[position].HPrice > displaydp[legIndex].HPrice &&
                        displaydp[position].CPrice > displaydp[legIndex].CPrice)
                    {
                        isFollowThrough = true;
                        break;
                    }
                    position++;
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckZone  - Exception : ", ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, string.Concat("Error in TZICandleMarkerPlus.CheckDemandZone  - Exception : ", ex.ToString()));
            }
            return isFollowThrough;
        }

        /// <summary>
        /// Classifies one bar into the five 0/1 series, appends one row per series, then rolls the
        /// windows forward. The caller owns index and must increment it after each call so the next
        /// bar gets a new key.
        /// </summary>
        private void AddData(GraphDataItem graphDataItem, bool isNowTicking = false)
        {
            // Each category is 0 or 1 for this bar, and more than one can be 1: a sluggish bar is
            // also marked strong or base.
            int countLRStrong = 0;
            int countDLStrong = 0;
            int countLRSluggish = 0;
            int countDLSunggish = 0;
            int countBase = 0;
            // Matches the cap on the three-bar windows, so promotion needs a full window.
            int minBase = 3;

            try
            {
                // A missing ATR study, a null bar or isNowTicking set to true returns before
                // anything is recorded, so the bar adds no rows and does not update the windows.
                if (ATRStudy == null || graphDataItem == null || isNowTicking)
                {
                    return;
                }

                // The ATR study receives the bar first, so the value read below already includes
                // this bar.
                ATRStudy.AddData(graphDataItem);

                // Atr and LastAtr both read the last ATR value, so Atr > LastAtr is never true and
                // isAtrRising adds nothing to the score. Last() is called before the Count check
                // on the next line, so an empty ATR list throws here and the bar is skipped.
                float Atr = ATRStudy.ResultData["ATRValues"].Last().Result;
                float LastAtr = 0;
                // Because the first bar throws earlier, every bar that reaches this point has a
                // previous bar in the windows and in lastClose, lastHigh and lastLow.
                if (ATRStudy.ResultData["ATRValues"].Count > 0)
                {
                    LastAtr = ATRStudy.ResultData["ATRValues"].Last().Result;
                    // last3Close.Last() throws on the first bar because the rolling windows are
                    // filled only after classification. That exception is caught below, so the
                    // first bar gets no result rows in any series and the series fall one entry
                    // behind displaydp.
                    bool isUp = graphDataItem.CPrice > last3Close.Last();
                    bool isAtrRising = Atr > LastAtr;
                    // Body must be at least HLPercentage percent of the range. Example: high 110,
                    // low 100, HLPercentage 50 means a body of at least 5 is needed.
                    bool isBodyPercentageOk = Math.Abs(graphDataItem.CPrice - graphDataItem.OPrice) >= (graphDataItem.HPrice - graphDataItem.LPrice) * HLPercentage / 100f;
                    // Compared with the previous bar's high. For example, a previous bar with high
                    // 110 and a close of 111 passes.
                    bool isClosePriceGreaterThanHigh = graphDataItem.CPrice > last3High.Last();
                    int value = 0;
                    if (isAtrRising)
                        value++;
                    if (isBodyPercentageOk)
                        value++;
                    if (isClosePriceGreaterThanHigh)
                        value++;

                    // isDown compares with lastClose, which holds the same previous close that
                    // isUp reads from last3Close. A close equal to the previous close is neither
                    // up nor down and falls through to the base branch.
                    bool isDown = graphDataItem.CPrice < lastClose;
                    bool isAtrRising1 = Atr > LastAtr;
                    bool isBodyPercentageOk1 = Math.Abs(graphDataItem.CPrice - graphDataItem.OPrice) >= (graphDataItem.HPrice - graphDataItem.LPrice) * HLPercentage / 100f;
                    // Compared with the previous bar's low. For example, a previous low of 100 and
                    // a close of 99 passes.
                    bool isClosePriceLesserThanLow = graphDataItem.CPrice < lastLow;
                    int value1 = 0;
                    if (isAtrRising1)
                        value1++;
                    if (isBodyPercentageOk1)
                        value1++;
                    if (isClosePriceLesserThanLow)
                        value1++;

                    // Each indicator series is 1 or 0 per bar. A rally bar needs a close above the
                    // previous close plus all three tests (ATR rising, body large enough, close
                    // above the last high); with two of the three it is sluggish.
                    if (isUp && value == 3)//LRStrongC
                    {
                        // The strong rally branch records only the strong flag and index; it never
                        // marks the bar as base.
                        countLRStrong = 1;
                        if (LstLegRallyStrong == null)
                            LstLegRallyStrong = new List<int>();
                        LstLegRallyStrong.Add(index);
                    }
                    else if (isUp && value == 2)//LRSluggishC
                    {
                        // The sluggish rally flag is set whether or not the promotion below
                        // succeeds.
                        countLRSluggish = 1;
                        if (LstLegRallySluggish == null)
                            LstLegRallySluggish = new List<int>();
                        // A sluggish rally is promoted to strong only when three highs are
                        // buffered and the close reaches their maximum. Otherwise the bar is
                        // counted as a base and as a sluggish rally at once, which is why zone
                        // detection rejects sluggish starts that are also base.
                        if (last3High.Count == minBase && graphDataItem.CPrice >= last3High.Max())
                        {
                            LstLegRallyStrong.Add(index);
                            countLRStrong = 1;
                        }
                        else
                        {
                            countBase = 1;
                            LstBase.Add(index);
                        }
                        // The index is added to the sluggish list after the strong or base list,
                        // so the same index sits in two lists.
                        LstLegRallySluggish.Add(index);
                    }
                    else if (isDown && value1 == 3)//LDstrongC
                    {
                        // Drops are tested only after both rally branches fail; since isUp and
                        // isDown exclude each other, this order matters only for bars where
                        // neither holds.
                        countDLStrong = 1;
                        if (LstLegDropStrong == null)
                            LstLegDropStrong = new List<int>();
                        LstLegDropStrong.Add(index);
                    }
                    else if (isDown && value1 == 2)//LDSluggishC
                    {
                        countDLSunggish = 1;
                        if (LstLegDropSluggish == null)
                            LstLegDropSluggish = new List<int>();
                        // This bar is added to the sluggish list before the promotion test, the
                        // reverse of the rally branch; the resulting lists are the same.
                        LstLegDropSluggish.Add(index);

                        // Same promotion rule for drops: the close must fall below the minimum of
                        // the last three lows, otherwise the bar is base as well as sluggish drop.
                        if (last3Low.Count == minBase && graphDataItem.CPrice < last3Low.Min())
                        {
                            LstLegDropStrong.Add(index);
                            countDLStrong = 1;
                        }
                        else
                        {
                            countBase = 1;
                            LstBase.Add(index);
                        }
                    }
                    else//Base
                    {
                        // An unclassified bar becomes a strong leg only on a ten-bar breakout.
                        // Example: lows 100..109 with a close of 99 gives a strong drop. Until ten
                        // bars are buffered, every such bar is a base.
                        if (last10Low.Count == 10 && graphDataItem.CPrice < last10Low.Min())
                        {
                            LstLegDropStrong.Add(index);
                            countDLStrong = 1;
                        }
                        else if (last10High.Count == 10 && graphDataItem.CPrice > last10High.Max())
                        {
                            LstLegRallyStrong.Add(index);
                            countLRStrong = 1;
                        }
                        else
                        {
                            countBase = 1;
                            if (LstBase == null)
                                LstBase = new List<int>();
                            LstBase.Add(index);
                        }
                    }
                }
                // Returning here also skips the window updates below, so a bar that reaches this
                // point without result dictionaries does not become the previous bar for the next
                // one.
                if (dicResultDataList == null || dicResultData == null)
                    return;

                // isNowTicking is never true past the early return above, so only this append
                // branch runs; each key gains exactly one entry per bar, which keeps the series
                // index-aligned.
                if (isNowTicking == false)
                {
                    if (dicResultDataList[isLRStrongC] != null)
                    {
                        lock (dicResultDataList[isLRStrongC])
                        {
                            // Each row holds index, a "date time" label built from the bar, and
                            // the 0/1 category value, with the remaining arguments fixed as false
                            // and 0.
                            dicResultDataList[isLRStrongC].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countLRStrong, false, 0f));
                        }
                    }
                    if (dicResultData[isLRStrongC] != null)
                    {
                        lock (dicResultData[isLRStrongC])
                        {
                            // The indexed store is written by key, so a repeated index replaces
                            // the earlier row rather than adding a second one.
                            dicResultData[isLRStrongC][index] = new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countLRStrong, false, 0f);
                        }
                    }
                    if (dicResultDataList[iLDStrongC] != null)
                    {
                        lock (dicResultDataList[iLDStrongC])
                        {
                            dicResultDataList[iLDStrongC].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countDLStrong, false, 0f));
                        }
                    }
                    if (dicResultData[iLDStrongC] != null)
                    {
                        lock (dicResultData[iLDStrongC])
                        {
                            dicResultData[iLDStrongC][index] = new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countDLStrong, false, 0f);
                        }
                    }
                    if (dicResultDataList[iLRSlugC] != null)
                    {
                        lock (dicResultDataList[iLRSlugC])
                        {
                            dicResultDataList[iLRSlugC].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countLRSluggish, false, 0f));
                        }
                    }
                    if (dicResultData[iLRSlugC] != null)
                    {
                        lock (dicResultData[iLRSlugC])
                        {
                            dicResultData[iLRSlugC][index] = new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countLRSluggish, false, 0f);
                        }
                    }
                    if (dicResultDataList[iLDSlugC] != null)
                    {
                        lock (dicResultDataList[iLDSlugC])
                        {
                            dicResultDataList[iLDSlugC].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countDLSunggish, false, 0f));
                        }
                    }
                    if (dicResultData[iLDSlugC] != null)
                    {
                        lock (dicResultData[iLDSlugC])
                        {
                            dicResultData[iLDSlugC][index] = new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countDLSunggish, false, 0f);
                        }
                    }
                    if (dicResultDataList[iBaseC] != null)
                    {
                        lock (dicResultDataList[iBaseC])
                        {
                            dicResultDataList[iBaseC].Add(new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countBase, false, 0f));
                        }
                    }
                    if (dicResultData[iBaseC] != null)
                    {
                        lock (dicResultData[iBaseC])
                        {
                            dicResultData[iBaseC][index] = new ResultData(index, graphDataItem.Date.ToString() + " " + graphDataItem.Time, countBase, false, 0f);
                        }
                    }
                }
                else
                {
                    if (dicResultDataList[isLRStrongC] != null && dicResultDataList[isLRStrongC].Last() != null)
                    {
                        lock (dicResultDataList[isLRStrongC])
                        {
                            dicResultDataList[isLRStrongC].Last().Result = countLRStrong;
                        }
                    }
                    if (dicResultData[isLRStrongC] != null && dicResultData[isLRStrongC].Last().Value != null)
                    {
                        lock (dicResultData[isLRStrongC])
                        {
                            var valu = dicResultData[isLRStrongC].Last();
                            valu.Value.Result = countLRStrong;
                        }
                    }
                    if (dicResultDataList[iLDStrongC] != null && dicResultDataList[iLDStrongC].Last() != null)
                    {
                        lock (dicResultDataList[iLDStrongC])
                        {
                            dicResultDataList[iLDStrongC].Last().Result = countDLStrong;
                        }
                    }
                    if (dicResultData[iLDStrongC] != null && dicResultData[iLDStrongC].Last().Value != null)
                    {
                        lock (dicResultData[iLDStrongC])
                        {
                            var valu = dicResultData[iLDStrongC].Last();
                            valu.Value.Result = countDLStrong;
                        }
                    }

                    if (dicResultDataList[iLRSlugC] != null && dicResultDataList[iLRSlugC].Last() != null)
                    {
                        lock (dicResultDataList[iLRSlugC])
                        {
                            dicResultDataList[iLRSlugC].Last().Result = countLRSluggish;
                        }
                    }
                    if (dicResultData[iLRSlugC] != null && dicResultData[iLRSlugC].Last().Value != null)
                    {
                        lock (dicResultData[iLRSlugC])
                        {
                            var valu = dicResultData[iLRSlugC].Last();
                            valu.Value.Result = countLRSluggish;
                        }
                    }
                    if (dicResultDataList[iLDSlugC] != null && dicResultDataList[iLDSlugC].Last() != null)
                    {
                        lock (dicResultDataList[iLDSlugC])
                        {
                            dicResultDataList[iLDSlugC].Last().Result = countDLSunggish;
                        }
                    }
                    if (dicResultData[iLDSlugC] != null && dicResultData[iLDSlugC].Last().Value != null)
                    {
                        lock (dicResultData[iLDSlugC])
                        {
                            var valu = dicResultData[iLDSlugC].Last();
                            valu.Value.Result = countDLSunggish;
                        }
                    }
                    if (dicResultDataList[iBaseC] != null && dicResultDataList[iBaseC].Last() != null)
                    {
                        lock (dicResultDataList[iBaseC])
                        {
                            dicResultDataList[iBaseC].Last().Result = countBase;
                        }
                    }
                    if (dicResultData[iBaseC] != null && dicResultData[iBaseC].Last().Value != null)
                    {
                        lock (dicResultData[iBaseC])
                        {
                            var valu = dicResultData[iBaseC].Last();
                            valu.Value.Result = countBase;
                        }
                    }
                }
                // The rolling windows are updated after classification so the tests above compare
                // against prior bars only. Each list is capped by removing its oldest entry.
                last3Low.Add(graphDataItem.LPrice);
                last3High.Add(graphDataItem.HPrice);
                last3Close.Add(graphDataItem.CPrice);
                last10Low.Add(graphDataItem.LPrice);
                last10High.Add(graphDataItem.HPrice);
                last10Close.Add(graphDataItem.CPrice);
                if (last10Low.Count > 10)
                {
                    last10Low.RemoveAt(0);
                }
                if (last10High.Count > 10)
                {
                    last10High.RemoveAt(0);
                }
                if (last10Close.Count > 10)
                {
                    last10Close.RemoveAt(0);
                }
                if (last3Low.Count > 3)
                {
                    last3Low.RemoveAt(0);
                }
                if (last3High.Count > 3)
                {
                    last3High.RemoveAt(0);
                }
                if (last3Close.Count > 3)
                {
                    last3Close.RemoveAt(0);
                }

                // Written last, after classification, so the drop tests on the next bar compare
                // against this bar.
                lastClose = graphDataItem.CPrice;
                lastHigh = graphDataItem.HPrice;
                lastLow = graphDataItem.LPrice;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus.AddData : " + ex.ToString());
            }
        }

        /// <summary>
        /// Forwards the bar to the ATR study and logs, rather than rethrows, any failure.
        /// </summary>
        private void UpdateStudyData(GraphDataItem dataItem)
        {
            try
            {
                ATRStudy.UpdateData(dataItem);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus.UpdateData : " + ex.ToString());
            }
        }

        /// <summary>
        /// With lastData true, the bar already at the end of displaydp is classified and index
        /// advanced, with no zone rescan. With false a full Calculate runs. Either way the
        /// LastResultData snapshot is refreshed. An empty displaydp makes Last() throw, which is
        /// logged.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData == true)
                {
                    lock (displaydp)
                    {
                        // The bar must already have been appended to displaydp; this path only
                        // classifies it, it does not add it.
                        GraphDataItem newData = displaydp.Last();
                        AddData(newData, false);
                        int x = ++index;
                    }
                }
                else
                    Calculate();

                // Refreshes the snapshot that LastResultData returns.
                lock (dicResultDataList)
                {
                    dicLastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus.Calculate : " + ex.ToString());
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Resets every series, the ATR study and the bar index so that a full Calculate rebuilds
        /// from bar zero. index must restart at 0 because result XIndex values and dictionary keys
        /// come from it.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // Existing lists are emptied before being replaced, so a caller that kept a
                // reference from before the reset sees an empty list.
                lock (dicResultDataList)
                {
                    if (dicResultDataList != null)
                    {
                        foreach (var item in dicResultDataList.Values)
                        {
                            item.Clear();
                        }
                    }
                }
                // The ATR study is reset too, so a replay feeds it from the first bar again.
                if (ATRStudy != null)
                {
                    ATRStudy.ClearResultData();
                }
                tempList = new List<float>();
                // Both branches assign a new list, so each key ends up with an empty series
                // whether or not it already existed.
                if (!dicResultDataList.ContainsKey(isLRStrongC))
                    dicResultDataList[isLRStrongC] = new List<ResultData>();
                else
                    dicResultDataList[isLRStrongC] = new List<ResultData>();

                if (!dicResultDataList.ContainsKey(iLDStrongC))
                    dicResultDataList[iLDStrongC] = new List<ResultData>();
                else
                    dicResultDataList[iLDStrongC] = new List<ResultData>();

                if (!dicResultDataList.ContainsKey(iLRSlugC))
                    dicResultDataList[iLRSlugC] = new List<ResultData>();
                else
                    dicResultDataList[iLRSlugC] = new List<ResultData>();

                if (!dicResultDataList.ContainsKey(iLDSlugC))
                    dicResultDataList[iLDSlugC] = new List<ResultData>();
                else
                    dicResultDataList[iLDSlugC] = new List<ResultData>();


                if (!dicResultDataList.ContainsKey(iBaseC))
                    dicResultDataList[iBaseC] = new List<ResultData>();
                else
                    dicResultDataList[iBaseC] = new List<ResultData>();

                // The indexed store is replaced as a whole, so a caller holding the old dictionary
                // keeps the previous rows.
                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                dicResultData[isLRStrongC] = new Dictionary<int, ResultData>();
                dicResultData[iLDStrongC] = new Dictionary<int, ResultData>();
                dicResultData[iLRSlugC] = new Dictionary<int, ResultData>();
                dicResultData[iLDSlugC] = new Dictionary<int, ResultData>();
                dicResultData[iBaseC] = new Dictionary<int, ResultData>();

                // The category index lists restart empty together with the series, so they line up
                // with the replay.
                LstBase = new List<int>();
                LstLegDropSluggish = new List<int>();
                LstLegDropStrong = new List<int>();
                LstLegRallySluggish = new List<int>();
                LstLegRallyStrong = new List<int>();
                // Must be reset together with the series; otherwise replayed rows would carry
                // indices continuing from the previous run.
                index = 0;
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus.ClearResultData : " + ex.ToString());
            }
        }

        /// <summary>
        /// Gives the minimum and maximum result across all five series for rows whose Index is from
        /// startIndex to endIndex + 1. Since every result is 0 or 1, the outputs are 0 or 1
        /// whenever any row falls in the range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned in both outputs when HasResultData is false or no row falls in the
            // range.
            minVal = -9999f;
            maxVal = -9999f;

            List<float> lstMinMaxVal = new List<float>();
            Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
                return;

            lock (dicResultDataList)
            {
                // Works on the result of StudyHelper.CloneResults, taken under the lock, so the
                // per-series filtering below does not hold the dicResultDataList lock.
                resultData = StudyHelper.CloneResults(dicResultDataList);
            }

            foreach (KeyValuePair<string, List<ResultData>> kvPair in resultData)
            {
                try
                {
                    if (kvPair.Value.Count > 0)
                    {
                        lock (kvPair.Value)
                        {
                            // endIndex + 1 includes one bar past the requested range. When no data
                            // is present, both outputs stay at -9999.
                            var subHistory = kvPair.Value.ToList().Where(x => x.Index >= startIndex && x.Index <= endIndex + 1).ToList();
                            // Each series contributes its own minimum and maximum, and the final
                            // outputs are taken over those values.
                            if (subHistory != null && subHistory.Count() > 0)
                            {
                                lstMinMaxVal.Add(subHistory.Min(y => y.Result));
                                lstMinMaxVal.Add(subHistory.Max(y => y.Result));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus.GetMinMaxValue while fetchin subhistory : " + ex.ToString());
                }
            }

            if (lstMinMaxVal.Count > 0)
            {
                minVal = lstMinMaxVal.Min();
                maxVal = lstMinMaxVal.Max();
            }
        }

        /// <summary>
        /// Swaps in a revised last bar and updates the ATR study. With no bars, nothing is
        /// replaced, but the snapshot is still refreshed.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (displaydp)
                {
                    // The stored bar is replaced by the new object, so earlier references to the
                    // old bar are not updated.
                    if (displaydp.Count > 0)
                    {
                        // Replaces the last bar in place without reclassifying it; its category
                        // values stay as computed at the time it was added.
                        displaydp[displaydp.Count - 1] = graphDataItem;
                        ATRStudy.UpdateData(graphDataItem);
                        UpdateStudyData(graphDataItem);
                        HasResultData = true;
                    }
                }
                // Refreshes LastResultData; the series values themselves are unchanged by this
                // method.
                lock (dicResultDataList)
                {
                    dicLastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "Error in TZICandleMarkerPlus.UpdateData : " + ex.ToString());
                HasResultData = false;
            }
        }

        /// <summary>
        /// Callback for the replay in Calculate. It classifies the bar and then advances index, so
        /// the bars are numbered by their position in displaydp.
        /// </summary>
        private void AddCalculatedData(GraphDataItem graphDataItem)
        {
            AddData(graphDataItem, false);
            int x = ++index;
        }

        /// <summary>
        /// With follow-through on, a zone must be visible as strong or testing and must also have
        /// follow-through.
        /// </summary>
        private bool IsVisibleFollowThroughDemand(ZoneDetails x)
        {
            // A zone cannot be both strong and testing, because testing is computed only when the
            // strong check fails, so at most one side of this test applies.
            if ((x.IsStrongZone && isStrongZoneVisible) || (x.IsTestedZone && isTestingZoneVisible))
            {
                return x.IsFollowThroghZone;
            }
            return false;
        }

        /// <summary>
        /// A strong zone passes when strong zones are visible; otherwise the zone passes only if it
        /// is a testing zone and testing zones are visible. For example, a strong zone with strong
        /// visibility off is hidden unless it is also flagged as testing.
        /// </summary>
        private bool IsVisibleDemand(ZoneDetails x)
        {
            if (!x.IsStrongZone || !isStrongZoneVisible)
            {
                return x.IsTestedZone && isTestingZoneVisible;
            }
            return true;
        }

        /// <summary>
        /// Same rule as IsVisibleFollowThroughDemand, applied to supply zones.
        /// </summary>
        private bool IsVisibleFollowThroughSupply(ZoneDetails x)
        {
            if ((x.IsStrongZone && isStrongZoneVisible) || (x.IsTestedZone && isTestingZoneVisible))
            {
                return x.IsFollowThroghZone;
            }
            return false;
        }

        /// <summary>
        /// Same rule as IsVisibleDemand, applied to supply zones.
        /// </summary>
        private bool IsVisibleSupply(ZoneDetails x)
        {
            if (!x.IsStrongZone || !isStrongZoneVisible)
            {
                return x.IsTestedZone && isTestingZoneVisible;
            }
            return true;
        }
    }
}
