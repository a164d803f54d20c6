/*
 * Derives open-interest support and resistance levels for an option chain and serves them to a
 * charting host through the IStudy members. AddData(object) reduces a batch of OISRStudyData
 * records to two strike-to-open-interest maps, one for calls and one for puts. Calculate ranks
 * each map by open interest and writes the top three call strikes and the top three put strikes
 * under six fixed keys, stamped against the last bar in studyData. Bars arrive through the
 * GraphDataItem overloads of AddData and UpdateData, and Calculate returns early when there are no
 * bars, so option data and bars must both be loaded before any levels appear. Results are kept
 * twice: as lists in resultData, which GetMinMaxValue, LastValue and NthPrevious read, and as
 * bar-indexed maps in dicResultData. ClearResultData empties and rebuilds both stores at the start
 * of every recalculation, so each pass keeps only one set of levels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Marked Serializable, but the NonSerialized fields (bars, both result stores and
    /// lastResultData) are not restored, so a deserialized instance needs its data reloaded and
    /// recalculated.
    /// </summary>
    [Serializable]
    [Description("This is Open Interest Supoort/Resistance")]
    [DisplayName("Open Interest Supoort/Resistance")]
    public class OISupportResistance : IStudy
    {
        #region fields

        /// <summary>
        /// Guards only the classification loop in AddData(object); the other members lock the
        /// studyData list, the resultData dictionary or its individual lists instead.
        /// </summary>
        private object lockObj = new object();
        private bool isShowCall;
        private bool isShowPut;

        /// <summary>
        /// Starts at 1, is incremented by each single-bar AddData and is reset to 1 by
        /// ClearResultData; Calculate stores it as the Index of every dicResultData entry.
        /// </summary>
        private int index = 1;
        private string key;
        private String displayname;
        private Parameters param;
        private String input;
        [NonSerialized]
        private List<GraphDataItem> studyData = new List<GraphDataItem>();
        [NonSerialized]
        private Dictionary<String, List<ResultData>> resultData;
        [NonSerialized]
        Dictionary<String, Dictionary <int, ResultData>> dicResultData1;

        /// <summary>
        /// Public line objects that this class touches only in MapStudyLineValues, where they are
        /// copied by reference.
        /// </summary>
        public StudyLine Put1 = new StudyLine();
        public StudyLine Put2 = new StudyLine();
        public StudyLine Put3 = new StudyLine();

        public StudyLine Call1 = new StudyLine();
        public StudyLine Call2 = new StudyLine();
        public StudyLine Call3 = new StudyLine();

        /// <summary>
        /// Maps strike price to open interest for calls and is rebuilt by each AddData(object); the
        /// float key means records with the same strike share one slot, and Calculate reorders this
        /// map by descending open interest.
        /// </summary>
        Dictionary<float, decimal> lstCallData = new Dictionary<float, decimal>();
        Dictionary<float, decimal> lstPutData = new Dictionary<float, decimal>();


        /// <summary>
        /// After Calculate() this is the same dictionary object as resultData, and after
        /// Calculate(bool) it is a shallow copy; either way it holds the lists that the next
        /// ClearResultData empties in place.
        /// </summary>
        [NonSerialized]
        private Dictionary<String, List<ResultData>> lastResultData;
        private float pclose;
        #endregion fields

        /// <summary>
        /// Seeds both result stores with the six keys so that readers such as LastValue and
        /// ResultData find empty lists before the first Calculate; ClearResultData rebuilds the
        /// same key set, and the two must stay in step.
        /// </summary>
        public OISupportResistance()
        {
            this.Study = Constants.StudyType.OISupportResistance;
            resultData = new Dictionary<String, List<ResultData>>();
            studyData = new List<GraphDataItem>();
            resultData.Add(StudyConstants._OISR_OIC_NAME, new List<ResultData>());
            resultData.Add(StudyConstants._OISR_OIC_RESISTENCE_1, new List<ResultData>());
            resultData.Add(StudyConstants._OISR_OIC_RESISTENCE_2, new List<ResultData>());
            resultData.Add(StudyConstants._OISR_OIC_SUPPORT_1, new List<ResultData>());
            resultData.Add(StudyConstants._OISR_OIC_SUPPORT_2, new List<ResultData>());
            resultData.Add(StudyConstants._OISR_OIC_SUPPORT_3, new List<ResultData>());
            dicResultData1 = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData1[StudyConstants._OISR_OIC_NAME] = new Dictionary<int, ResultData>();
            dicResultData1[StudyConstants._OISR_OIC_RESISTENCE_1] = new Dictionary<int, ResultData>();
            dicResultData1[StudyConstants._OISR_OIC_RESISTENCE_2] = new Dictionary<int, ResultData>();
            dicResultData1[StudyConstants._OISR_OIC_SUPPORT_1] = new Dictionary<int, ResultData>();
            dicResultData1[StudyConstants._OISR_OIC_SUPPORT_2] = new Dictionary<int, ResultData>();
            dicResultData1[StudyConstants._OISR_OIC_SUPPORT_3] = new Dictionary<int, ResultData>();
        }

        /// <summary>
        /// The getter and setter go straight to dicResultData1 with no copy or lock, so callers
        /// share the live map; ClearResultData replaces the map through this setter.
        /// </summary>
        [Browsable(false)]
        public Dictionary<String, Dictionary <int, ResultData>> dicResultData
        {
            get { return dicResultData1; }
            set { dicResultData1 = value; }
        }
        #region IStudy Members

        /// <summary>
        /// Expects an IEnumerable&lt;OISRStudyData&gt;. The cast and ToList sit outside the try, so
        /// another type raises InvalidCastException and null raises ArgumentNullException to the
        /// caller.
        /// </summary>
        public void AddData(object data)
        {
            List<OISRStudyData> lst = ((IEnumerable<OISRStudyData>)data).ToList();


            try
            {
                // Both maps and the result stores are emptied before refilling, so each call
                // describes only the records passed in; the levels themselves are not recomputed
                // until Calculate runs.
                lstCallData.Clear();
                lstPutData.Clear();
                ClearResultData();
                lock (lockObj)
                {
                    foreach (var item in lst)
                    {
                        // A record counts as a call when OptionType equals the CE code or its
                        // upper-cased scrip name contains a space followed by that code. The put
                        // branch tests the PE code the same way, a record matching neither is
                        // ignored, and a record matching both is taken as a call because this test
                        // runs first.
                        if (item.OptionType == OptionTypeCode.CE.ToString() || item.ScripData.ScripName.ToUpper().Contains(" " + OptionTypeCode.CE.ToString()))
                        {
                            // On a repeated strike, every record in the batch with the same scrip
                            // name, compared both upper-cased and trimmed, is gathered, and only
                            // the first two are compared. Example: three records for one name with
                            // OI 100, 250 and 400 end at 250, since the third is not among the two
                            // compared.
                            if (lstCallData.ContainsKey(item.StrikePrice))
                            {
                                //We need to take max value for highest open interest
                                var existingData = lst.Where(t => (t.ScripData.ScripName.ToUpper() == item.ScripData.ScripName.ToUpper() && t.ScripData.ScripName.Trim() == item.ScripData.ScripName.Trim())).ToArray();
                                // When the repeated strike comes from a differently named record
                                // that has only one match, Count is 1 and the value stored first
                                // stays.
                                if (existingData.Count() > 1 && existingData[1].CurrentOI > existingData[0].CurrentOI)
                                {
                                    lstCallData[item.StrikePrice] = existingData[1].CurrentOI;
                                }
                            }
                            else
                            {
                                lstCallData.Add(item.StrikePrice, item.CurrentOI);
                            }
                        }
                        else if (item.OptionType == OptionTypeCode.PE.ToString() || item.ScripData.ScripName.ToUpper().Contains(" " + OptionTypeCode.PE.ToString()))
                        {
                            // Same repeated-strike rule as the call branch, applied to the put
                            // map.
                            if (lstPutData.ContainsKey(item.StrikePrice))
                            {
                                //We need to take max value for highest open interest
                                var existingData = lst.Where(t => (t.ScripData.ScripName.ToUpper() == item.ScripData.ScripName.ToUpper() && t.ScripData.ScripName.Trim() == item.ScripData.ScripName.Trim())).ToArray();
                                if (existingData.Count() > 1 && existingData[1].CurrentOI > existingData[0].CurrentOI)
                                {
                                    lstPutData[item.StrikePrice] = existingData[1].CurrentOI;
                                }
                            }
                            else
                            {
                                lstPutData.Add(item.StrikePrice, item.CurrentOI);
                            }
                        }

					}
				}
			}
			catch (Exception ex)
            {
                // Exceptions from the loop are only traced, and the maps keep whatever was added
                // before the failure.
                GeneralEvents.Reference.OnTrace(this,"OI Support Resistance" + ex.ToString());
            }


        }

        /// <summary>
        /// Relies on the maps filled by AddData(object) and on at least one bar in studyData; with
        /// no bars it returns right after clearing and leaves HasResultData false.
        /// </summary>
        public void Calculate()
        {

            try
            {
                ClearResultData();

                if (studyData.Count == 0)
                {
                    return;
                }

                //Sort based on open interest
                lstCallData = lstCallData.OrderByDescending(c => c.Value).ToDictionary(c => c.Key, c => c.Value);
                // Both maps are rebuilt in descending open-interest order so that ElementAt(0),
                // (1) and (2) below read the top three strikes; this relies on the rebuilt
                // Dictionary enumerating its entries in the order they were inserted.
                lstPutData = lstPutData.OrderByDescending(c => c.Value).ToDictionary(c => c.Key, c => c.Value);

                //Call assignement
                if (lstCallData.Count() > 0)
                {
                    // The highest-OI call strike goes under the NAME key, not a resistance key.
                    // Example: call OI {24000: 900, 24500: 1200, 25000: 700} sorts to 24500,
                    // 24000, 25000, so NAME gets 24500, RESISTENCE_1 gets 24000 and RESISTENCE_2
                    // gets 25000.
                    float firstStike = lstCallData.ElementAt(0).Key;
                    lock (this.dicResultData[StudyConstants._OISR_OIC_NAME])
                    {
                        // The map entry is keyed by the last bar position and carries index as its
                        // Index, while the list entry below carries the bar position itself; both
                        // are labelled with the last bar's session time and ScripCode.
                        this.dicResultData[StudyConstants._OISR_OIC_NAME][this.studyData.Count - 1] =
                            new ResultData(this.index, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0);
                    }

                    lock (this.resultData[StudyConstants._OISR_OIC_NAME])
                    {
                        this.resultData[StudyConstants._OISR_OIC_NAME].Add
                            (new ResultData(this.studyData.Count - 1, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0));
                    }

                    // ElementAt(1) and ElementAt(2) throw ArgumentOutOfRangeException when fewer
                    // than three call strikes exist. That reaches the general catch, so the put
                    // levels are skipped and HasResultData stays false, while entries already
                    // written remain.
                    firstStike = lstCallData.ElementAt(1).Key;
                    lock (this.resultData[StudyConstants._OISR_OIC_RESISTENCE_1])
                    {
                        // Resistance and support list entries are stored with Index 0 rather than
                        // the bar position, so GetMinMaxValue counts them only when its startIndex
                        // is 0 or less.
                        this.resultData[StudyConstants._OISR_OIC_RESISTENCE_1].Add
                            (new ResultData(0, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0));
                    }

                    lock (this.dicResultData[StudyConstants._OISR_OIC_RESISTENCE_1])
                    {
                        this.dicResultData[StudyConstants._OISR_OIC_RESISTENCE_1][this.studyData.Count - 1] =
                                new ResultData(this.index, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0);
                    }
                    firstStike = lstCallData.ElementAt(2).Key;
                    lock (this.resultData[StudyConstants._OISR_OIC_RESISTENCE_2])
                    {
                        this.resultData[StudyConstants._OISR_OIC_RESISTENCE_2].Add
                            (new ResultData(0, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0));
                    }

                    lock (this.dicResultData[StudyConstants._OISR_OIC_RESISTENCE_2])
                    {
                        this.dicResultData[StudyConstants._OISR_OIC_RESISTENCE_2][this.studyData.Count - 1] =
                                new ResultData(this.index, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0);
                    }
                }

                //Put assignement
                if (lstPutData.Count() > 0)
                {
                    // Puts fill SUPPORT_1 to SUPPORT_3 from the three highest put OI strikes, with
                    // the same indexing, labelling and fewer-than-three behaviour as the call
                    // block.
                    float firstStike = lstPutData.ElementAt(0).Key;
                    lock (this.resultData[StudyConstants._OISR_OIC_SUPPORT_1])
                    {
                        this.resultData[StudyConstants._OISR_OIC_SUPPORT_1].Add
                            (new ResultData(0, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0));
                    }

                    lock (this.dicResultData[StudyConstants._OISR_OIC_SUPPORT_1])
                    {
                        this.dicResultData[StudyConstants._OISR_OIC_SUPPORT_1][this.studyData.Count - 1] =
                                new ResultData(this.index, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0);
                    }
                    firstStike = lstPutData.ElementAt(1).Key;
                    lock (this.resultData[StudyConstants._OISR_OIC_SUPPORT_2])
                    {
                        this.resultData[StudyConstants._OISR_OIC_SUPPORT_2].Add
                            (new ResultData(0, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0));
                    }

                    lock (this.dicResultData[StudyConstants._OISR_OIC_SUPPORT_2])
                    {
                        this.dicResultData[StudyConstants._OISR_OIC_SUPPORT_2][this.studyData.Count - 1] =
                                new ResultData(this.index, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0);
                    }
                    firstStike = lstPutData.ElementAt(2).Key;
                    lock (this.resultData[StudyConstants._OISR_OIC_SUPPORT_3])
                    {
                        this.resultData[StudyConstants._OISR_OIC_SUPPORT_3].Add
                            (new ResultData(0, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0));
                    }

                    lock (this.dicResultData[StudyConstants._OISR_OIC_SUPPORT_3])
                    {
                        this.dicResultData[StudyConstants._OISR_OIC_SUPPORT_3][this.studyData.Count - 1] =
                                new ResultData(this.index, StudyHelper.GetSessionDateTime(this.studyData[this.studyData.Count - 1]) + " " + this.studyData[this.studyData.Count - 1].ScripCode, firstStike, false, 0);
                    }
                }

                // Reached only when both blocks finish without throwing.
                this.HasResultData = true;
                if (this.resultData != null)
                {
                    if (this.resultData.Count > 0)
                    {
                        // lastResultData becomes the same dictionary object, not a copy, so it
                        // follows these lists until the next ClearResultData empties them.
                        lastResultData = resultData;
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Neither catch rethrows, so a caller sees no error and has to check
                // HasResultData.
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the smallest and largest level among entries whose Index lies in
        /// startIndex..endIndex+1 across all six lists. Both outputs stay -9999 when HasResultData
        /// is false or nothing is in range. Example: with 50 bars the NAME entry has Index 49 and
        /// the rest 0, so a 30..60 window gives min = max = the top call strike, while 0..60 spans
        /// all six levels.
        /// </summary>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> lstOfMinMax = new List<float>();

            Dictionary<string, List<ResultData>> tempresultDataItems = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData == false)
            {
                return;
            }

            lock (this.resultData)
            {
                // A shallow copy is taken under the dictionary lock so the loop does not walk the
                // live dictionary; the lists are still shared, and each is locked in turn below.
                tempresultDataItems = new Dictionary<string, List<ResultData>>(this.resultData);
            }

            foreach (KeyValuePair<string, List<ResultData>> symbolData in tempresultDataItems)
            {
                try
                {
                    if (symbolData.Value.Count > 0)
                    {
                        List<ResultData> tempList = symbolData.Value;
                        lock (tempList)
                        {
                            // The upper bound is endIndex + 1, one past the requested end, and
                            // ToList snapshots the list before filtering.
                            var points = tempList.ToList().Where(y => y.Index >= startIndex && y.Index <= endIndex + 1).ToList();
                            if (points != null)
                            {
                                if (points.Count() > 0)
                                {
                                    lstOfMinMax.Add(points.Min(t => t.Result));
                                    lstOfMinMax.Add(points.Max(t => t.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in one list is traced, and the remaining lists are still scanned.
                    GeneralEvents.Reference.OnTrace(this,  "BollingerBands.GetMinMaxValue: " + ex.ToString());
                }
            }

            if (lstOfMinMax.Count > 0)
            {
                minVal = lstOfMinMax.Min();
                maxVal = lstOfMinMax.Max();
            }
        }

        [Browsable(false)]
        public String StudyKey
        {
            get { return key; }
        }

        [Browsable(false)]
        public String DisplayName
        {
            get
            {
                return "Open Interest Support/Resistance";
            }
        }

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

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return studyData;
            }
        }

        [Browsable(false)]
        public String Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                // param must already be set; a null Parameter makes this setter throw
                // NullReferenceException after input has been assigned.
                this.param.SetValue(StudyParameterConstants.INPUT, value);
            }
        }

        [Browsable(false)]
        public Dictionary<String, List<ResultData>> ResultData
        {
            get
            {
                // Returns a new dictionary that shares the underlying lists, so callers can
                // enumerate the keys but still see later in-place clears and adds; when resultData
                // is null, an empty dictionary comes back.
                Dictionary<string, List<ResultData>> tempResultData = new Dictionary<String, List<ResultData>>();
                if (resultData != null)
                {
                    lock (resultData)
                    {
                        tempResultData = new Dictionary<String, List<ResultData>>(resultData);
                    }
                }
                return tempResultData;
            }
        }

        [Browsable(false)]
        public Dictionary<String, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> tempResultData = new Dictionary<String, List<ResultData>>();
                if (lastResultData != null)
                {
                    // Shallow copy taken without a lock, unlike ResultData.
                    tempResultData = new Dictionary<String, List<ResultData>>(lastResultData);
                }
                return tempResultData;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }
        /// <summary>
        /// True after a complete Calculate or after any UpdateData on a non-empty series;
        /// ClearResultData resets it.
        /// </summary>
        [Browsable(false)]
        public Boolean HasResultData { get; private set; }
        [Browsable(false)]
        public String ErrorLog { get; set; }
        [Browsable(false)]
        public String ProcessKey { get; set; }
        [Browsable(false)]
        public String StudyName
        {
            get
            {
                StringBuilder studyName = new StringBuilder();
                try
                {
                    // Append(object) uses the Parameters object's ToString, and a null Parameter
                    // appends nothing, which yields an empty name.
                    studyName.Append(this.Parameter);
                    return studyName.ToString();
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
                }
                return studyName.ToString();
            }
        }

        public Boolean IsProcessKey(String key)
        {
            // ProcessKey has no default, so calling this before it is set throws
            // NullReferenceException, which is not caught here.
            return this.ProcessKey.Equals(key);
        }

        /// <summary>
        /// value 0 reads the last entry and value 1 the one before it. When Count does not exceed
        /// value, 0 is returned. Each ResultData read builds
        /// a new dictionary copy.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // Each ResultData read copies the dictionary but shares the lists. Example:
                // results [a, b, c] with value 1 give ElementAt(3 - 2), which is b; an unknown key
                // throws inside the try and yields 0.
                if (this.ResultData[key].Count > value)
                {
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
                return 0;
            }
        }

        public float LastValue(string key)
        {
            try
            {
                // Reads resultData directly with no copy or lock; an unknown key throws
                // KeyNotFoundException, which is caught and returned as 0.
                if (resultData[key].Count > 0)
                {
                    return resultData[key][resultData[key].Count - 1].Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
                return 0;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // key is tested for null before indexing; otherwise the minimum Result of that
                // list is returned, or 0 when the list is empty.
                if ((key == null) || (resultData[key].Count == 0))
                {
                    return 0;
                }
                else
                {
                    return resultData[key].Min(t => t.Result);
                }
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                if ((key == null) || (resultData[key].Count == 0))
                {
                    return 0;
                }
                else
                {
                    return resultData[key].Max(t => t.Result);
                }
            }
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OnChart;
            }
        }

        /// <summary>
        /// Appends one bar and bumps index under the studyData lock without recalculating, so
        /// Calculate must run before the levels reflect the new last bar.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this.studyData)
                {
                    this.studyData.Add(data);
                    AddStudyData(data);
                    this.index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the last bar in place and marks HasResultData true without recomputing the
        /// levels; an empty series is left untouched.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this.studyData)
                {
                    if (this.studyData.Count > 0)
                    {
                        this.studyData[this.studyData.Count - 1] = data;
                        UpdateStudyData(data);
                        this.HasResultData = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the whole series and recalculates while holding the studyData lock, so
        /// single-bar AddData and UpdateData wait until Calculate finishes.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.studyData)
                {
                    this.studyData.Clear();
                    this.studyData.AddRange(dataItems);
                    this.Calculate();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns 0 for every dateTime.
        /// </summary>
        public float GetValueAt(String dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Returns true whenever the INPUT lookup and the cast succeed, even when the stored value
        /// is null; a null param or a non-string value is traced and gives false.
        /// </summary>
        public bool ValidateParamter()
        {
            bool retstatus = false;

            try
            {
                input = (String)param.GetValue(StudyParameterConstants.INPUT);
                retstatus = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }

            return retstatus;
        }

        #endregion IStudy Members

        #region helper functions

        private void AddStudyData(GraphDataItem data)
        {

        }

        private void UpdateStudyData(GraphDataItem data)
        {

        }

        /// <summary>
        /// Both paths start from cleared result stores. With lastData true, only the last bar is
        /// passed to AddStudyData, so the levels are not rebuilt, and an empty series makes Last()
        /// throw, which is traced. lastResultData then receives a shallow copy that shares the live
        /// lists.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                ClearResultData();

                GraphDataItem data;

                if (lastData)
                {
                    data = studyData.Last();
                    AddStudyData(data);
                }
                else
                {
                    Calculate();
                }

                Dictionary<string, List<ResultData>> tempResultData = resultData;
                lock (tempResultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }
        }

        /// <summary>
        /// No plot from this function
        /// </summary>
        public void Plot()
        {

        }

        /// <summary>
        /// Lists and maps are emptied in place first, which also empties any copy obtained from
        /// ResultData or LastResultData because those share the lists. Both stores are then
        /// replaced by new ones holding the six keys, HasResultData is reset and index goes back to
        /// 1.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                #region reset
                // When resultData is null, the in-place clear is skipped and the rebuild below
                // still runs.
                if (resultData != null)
                {
                    foreach (List<ResultData> items in resultData.Values)
                    {
                        items.Clear();
                    }

                    foreach (Dictionary<int, ResultData> items in dicResultData.Values)
                    {
                        items.Clear();
                    }
                }

                this.HasResultData = false;
                resultData = new Dictionary<String, List<ResultData>>();
                // The setter replaces dicResultData1, so the keyed assignments to dicResultData1
                // below fill the new map, which has to exist before them.
                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                resultData.Add(StudyConstants._OISR_OIC_NAME, new List<ResultData>());
                resultData.Add(StudyConstants._OISR_OIC_RESISTENCE_1, new List<ResultData>());
                resultData.Add(StudyConstants._OISR_OIC_RESISTENCE_2, new List<ResultData>());
                resultData.Add(StudyConstants._OISR_OIC_SUPPORT_1, new List<ResultData>());
                resultData.Add(StudyConstants._OISR_OIC_SUPPORT_2, new List<ResultData>());
                resultData.Add(StudyConstants._OISR_OIC_SUPPORT_3, new List<ResultData>());
                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                dicResultData1[StudyConstants._OISR_OIC_NAME] = new Dictionary<int, ResultData>();
                dicResultData1[StudyConstants._OISR_OIC_RESISTENCE_1] = new Dictionary<int, ResultData>();
                dicResultData1[StudyConstants._OISR_OIC_RESISTENCE_2] = new Dictionary<int, ResultData>();
                dicResultData1[StudyConstants._OISR_OIC_SUPPORT_1] = new Dictionary<int, ResultData>();
                dicResultData1[StudyConstants._OISR_OIC_SUPPORT_2] = new Dictionary<int, ResultData>();
                dicResultData1[StudyConstants._OISR_OIC_SUPPORT_3] = new Dictionary<int, ResultData>();
                // Because this reset runs at the start of Calculate, every dicResultData entry
                // that Calculate writes carries Index 1.
                index = 1;
                #endregion reset


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this,  "OI Support Resistance" + ex.ToString());
            }
        }

        /// <summary>
        /// Copies references, so afterwards both studies share the same six StudyLine objects and a
        /// change made through either shows in both; a null argument is traced and leaves the lines
        /// unchanged.
        /// </summary>
        public void MapStudyLineValues(OISupportResistance OISRStudy)
        {
            try
            {
                this.Call1 = OISRStudy.Call1;
                this.Call2 = OISRStudy.Call2;
                this.Call3 = OISRStudy.Call3;

                this.Put1 = OISRStudy.Put1;
                this.Put2 = OISRStudy.Put2;
                this.Put3 = OISRStudy.Put3;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTrace(this, ex.ToString());
            }
        }
        #endregion helper functions
    }
}
