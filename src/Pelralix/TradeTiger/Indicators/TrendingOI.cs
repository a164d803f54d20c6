/*
 * Computes a three-series open-interest study from per-bar price data and a list of time-stamped
 * open-interest snapshots, each snapshot carrying CE and Put entries. For each bar, the latest
 * snapshot of the same scrip at or before the bar's hhmm time supplies three values: the CE
 * entry's CurrentOI goes to series Step1, the Put entry's CurrentOI goes to the main series under
 * key, and CE minus Put goes to Step2. Results are kept twice: as lists per series in the order
 * added, and as dictionaries keyed by bar position. Calculate() rebuilds everything from the bars,
 * AddData(GraphDataItem) and Calculate(true) extend it one bar at a time, and UpdateData reworks
 * the last bar. Calculate(), AddData(List) and UpdateData hold the bar list's lock while they
 * work, and snapshot additions take the same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Drawing.Design;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public partial class TrendingOI : IStudy
    {
        /// <summary>
        /// Key of the main series in both result dictionaries, alongside the fixed keys Step1 and
        /// Step2; the constructor and ClearResultData create all three entries, and a lookup by any
        /// other key throws KeyNotFoundException.
        /// </summary>
        private string key = "Trending OI";
        private string displayname = "TrendingOI";
        private Parameters param;
        private object lockObj = new object();
        /// <summary>
        /// Maps series name to results in the order they were added. The runtime serializers skip
        /// this field, and they do not run the constructor, so a deserialized instance holds null
        /// here, as in the other NonSerialized fields.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicStudyResultData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicLastStudyResultData;
        /// <summary>
        /// Maps series name to results keyed by zero-based bar position; writes by position
        /// overwrite, so recomputing a bar replaces its point instead of adding one.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicGraphResultData;
        /// <summary>
        /// Lookups take the last match in list order, so they find the latest snapshot only while
        /// the list is ordered by Index, which Calculate() enforces by sorting.
        /// </summary>
        public List<TotalOIData> lstTotalPutCallOI;
        /// <summary>
        /// Counts bars passed through the incremental paths; ClearResultData resets it to 1.
        /// </summary>
        int index = 1;
        float lastPrice = 0;
        GraphDataItem lastData;
        private string selectedStrikePiceCaption = "";
        private string selectedStrikePiceScripCode = "";
        public StudyLine TotalPutLine = new StudyLine();
        public StudyLine TotalCallLine = new StudyLine();
        public StudyLine vWapLine = new StudyLine();
        public StudyLine DiffLine = new StudyLine();

        /// <summary>
        /// Bars in chart order; this list object is also the lock taken by the rebuilding,
        /// replacing and snapshot-adding methods.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> graphData;

        /// <summary>
        /// Creates all three series in both result dictionaries so keyed lookups elsewhere find
        /// them.
        /// </summary>
        public TrendingOI()
        {
            lstTotalPutCallOI = new List<TotalOIData>();
            Study = Pelralix.TradeTiger.Global.Constants.StudyType.TrendingOI;
            key = "Trending OI";
            displayname = "TrendingOI";
            param = new Parameters();
            graphData = new List<GraphDataItem>();
            dicStudyResultData = new Dictionary<string, List<ResultData>>();
            dicStudyResultData[key] = new List<ResultData>();
            dicStudyResultData["Step1"] = new List<ResultData>();
            dicStudyResultData["Step2"] = new List<ResultData>();
            dicGraphResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicGraphResultData[key] = new Dictionary<int, ResultData>();
            dicGraphResultData["Step1"] = new Dictionary<int, ResultData>();
            dicGraphResultData["Step2"] = new Dictionary<int, ResultData>();
        }
        public string Exchange { get; set; }
        public string ScripCode { get; set; }
        public string ExpiryTOI { get; set; }
        public string IExpiryTOI { get; set; }
        public int NearATMRange { get; set; }
        public int NearATMRangeFixed { get; set; }
        public int NearATMCenterStrikeFixed { get; set; }
        public bool IsSelectedStrikes { get; set; }
        public bool IsAllStrikes { get; set; }
        public bool IsSelectedScrip { get; set; }
        public bool IsNearATMSrikeFixed { get; set; }
        public bool IsNearATM { get; set; }
        public bool IsExpiresToday { get; set; }
        public string SelectedStrikePice { get; set; }
        public List<string> lstStrikeScrips { get; set; }
        public List<StrikePriceDetails> lstFilteredStrikeScripDetails { get; set; }

        public bool ISOI { get; set; }

        public bool ISOIChange { get; set; }

        /// <summary>
        /// Hands out the per-position dictionary itself, not a copy, so callers see and can change
        /// the live results.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return dicGraphResultData;
            }
            set
            {
                dicGraphResultData = value;
            }
        }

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
                return graphData;
            }
        }
        public string SelectedStrikePiceCaption
        {
            get
            {
                return this.selectedStrikePiceCaption;
            }
            set
            {
                this.selectedStrikePiceCaption = value;
            }
        }
        public string SelectedStrikePiceScripCode
        {
            get
            {
                return this.selectedStrikePiceScripCode;
            }
            set
            {
                this.selectedStrikePiceScripCode = value;
            }
        }
        /// <summary>
        /// Rebuilds the caption and the scrip-code list from the filtered strike details only when
        /// IsSelectedStrikes is false; otherwise both keep their current values.
        /// </summary>
        public void SetSelectedStrikePiceCaption()
        {
            try
            {
                if(!IsSelectedStrikes)
                {
                    this.selectedStrikePiceCaption = "";
                    this.SelectedStrikePiceScripCode = "";
                    if (this.lstFilteredStrikeScripDetails != null)
                    {
                        foreach (var item in this.lstFilteredStrikeScripDetails)
                        {
                            // Caption entries are comma separated with no trailing comma, so the
                            // caption is wrapped in commas and the check matches whole entries
                            // only.
                            if (!("," + this.selectedStrikePiceCaption + ",").Contains("," + item.StrikePrice + ","))
                            {
                                // While the caption is still empty, a detail that adds no strike,
                                // such as a non-CE entry with IsExpiresToday false, still sets the
                                // scrip code, and later such details replace it. Details whose
                                // strike is already captioned are skipped entirely, so a Put
                                // listed after the CE of its strike adds no scrip code.
                                if (string.IsNullOrEmpty(this.selectedStrikePiceCaption))
                                {
                                    // With IsExpiresToday set, every detail can add its strike,
                                    // but the membership check above still keeps each strike only
                                    // once.
                                    if (item.FutOption == "CE" || this.IsExpiresToday)
                                        this.selectedStrikePiceCaption = item.StrikePrice.ToString();
                                    this.SelectedStrikePiceScripCode = item.ScripCode;
                                }
                                else
                                {
                                    if (item.FutOption == "CE" || this.IsExpiresToday)
                                        this.selectedStrikePiceCaption = this.selectedStrikePiceCaption + "," + item.StrikePrice;
                                    this.SelectedStrikePiceScripCode = this.SelectedStrikePiceScripCode + "," + item.ScripCode;
                                }
                            }
                        }
                        // Picks the caption entry at a quarter of the detail count: 20 details (10
                        // strikes, each as CE and Put) give index 5, which is the sixth strike. An
                        // index past the caption's entries throws, and the catch logs it, leaving
                        // IExpiryTOI as it was.
                        int index = this.lstFilteredStrikeScripDetails.Count / 4;
                        this.IExpiryTOI = this.selectedStrikePiceCaption.Split(',')[index];
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Exception in SetSelectedStrikePiceCaption" + ex.ToString());

            }

        }
        /// <summary>
        /// Replaces all bars and drops every result without recomputing; Calculate() must run
        /// afterwards before any results exist.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (this.graphData)
                {
                    ClearResultData();
                    graphData.Clear();
                    graphData.AddRange(dataItem);
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,"TradeTigerException:" + ex.ToString());
            }
        }
        /// <summary>
        /// Returns a new dictionary holding the same list objects, so callers can add or remove
        /// keys freely, but the lists themselves are shared and ClearResultData empties them in
        /// place.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();

                if (dicStudyResultData != null)
                {

                    dic = new Dictionary<string, List<ResultData>>(dicStudyResultData);
                }
                return dic;
            }
        }
        /// <summary>
        /// The captured dictionary shares lists with the live results as they were at capture time.
        /// Later appends therefore show through it until ClearResultData empties those lists and
        /// swaps in new ones. Before the first capture this returns an empty dictionary.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();

                if (dicLastStudyResultData != null)
                {
                    dic = new Dictionary<string, List<ResultData>>(dicLastStudyResultData);
                }
                return dic;
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public Pelralix.TradeTiger.Global.Constants.StudyType Study { get; set; }

        /// <summary>
        /// Must be set before IsProcessKey runs, because that method calls Equals on it.
        /// </summary>
        [DisplayName("Avg Period"), Description("Value should be Min 2 to Max 1000"), Category("Parameters"), Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public string Input { get; set; }

        /// <summary>
        /// Exact, case-sensitive comparison; a null ProcessKey throws to the caller, since nothing
        /// here catches it.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        public float NthPrevious(string key, int value)
        {
            try
            {
                // A value of 0 reads the last entry, and 1 reads the one before it. When Count
                // does not exceed value, 0 is returned.
                if (dicStudyResultData[key].Count() > value)
                    return dicStudyResultData[key].ElementAt(dicStudyResultData[key].Count() - (value + 1)).Result;
                else return 0;

            }
            catch (System.Exception ex)
            {
                // A key missing from the results lands here and yields 0, the same result as a
                // series that is too short.
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());

                return 0;
            }

        }

        [Browsable(false)]
        public Pelralix.TradeTiger.Global.Constants.DisplayType DisplayType
        {
            get
            {

                return Pelralix.TradeTiger.Global.Constants.DisplayType.OffChart;
            }
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                try
                {
                    sb.Append(displayname);
                }
                catch (System.Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Latest Result of a series: 0 when the series is empty, and 0 with a log entry when the
        /// key is unknown.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (dicStudyResultData[key].Count > 0)
                    return dicStudyResultData[key][dicStudyResultData[key].Count - 1].Result;
                else return 0;

            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());

                return 0;
            }
        }

        /// <summary>
        /// Covers the main series only; Enumerable.Min throws on an empty sequence, so the main
        /// series must hold at least one result.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                return dicStudyResultData[key].Min(O => O.Result);

            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return dicStudyResultData[key].Max(O => O.Result);
            }
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Incremental path that appends the bar, then computes just that bar. The lock covers only
        /// the append, so the computation runs outside it.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.graphData)
                {
                    this.graphData.Add(graphDataItem);
                }
                Calculate(graphDataItem);
                index = index + 1;
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,"TradeTigerException:" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns 0 for every input.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Accepts any parameters; the catch rethrows after logging.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                return true;
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,"TradeTigerException:" + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Full rebuild that clears every result, sorts the snapshots by Index and walks the bars,
        /// all under the bar list's lock. Only bars of the first snapshot's scrip produce results,
        /// and the loop stops before the final bar.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (this.graphData)
                {
                    this.ClearResultData();
                    if (this.graphData.Count() > 0)
                    {
                        float TotalPutOINumber = 0;
                        float TotalCallOINumber = 0;
                        float diffValue = 0;
                        // Sorting lets the LastOrDefault calls here and in the incremental paths
                        // return the latest snapshot at or before a bar's time. The sorted copy
                        // replaces the field, so the earlier list object is no longer the one in
                        // use.
                        this.lstTotalPutCallOI = this.lstTotalPutCallOI.OrderBy(O => O.Index).ToList();

                        // With no snapshots nothing is computed, and HasResultData stays false
                        // from the clear. This return also skips the LastResultData capture below.
                        if (this.lstTotalPutCallOI.Count == 0)
                        {
                            return;
                        }
                        for (int dataIndex = 0; dataIndex < this.graphData.Count - 1; dataIndex++)
                        {
                            try
                            {
                                // Bars of other scrips get no entry, so list position and bar
                                // position can differ, and the lists must be matched to bars
                                // through Index.
                                if (this.graphData[dataIndex].ScripCode == lstTotalPutCallOI[0].ScripData.ScripCode)
                                {
                                    string time = graphData[dataIndex].Time;

                                    int hhmm = graphData[dataIndex].ITime;

                                    // When ITime is 0, the colons are stripped from Time and the
                                    // rest is parsed: "09:15" becomes "0915" and then 915, which
                                    // is then compared with snapshot Index values. A Time that
                                    // does not parse throws, and the per-bar catch logs it and
                                    // skips that bar.
                                    if (hhmm == 0)
                                    {
                                        string[] stripes = (graphData[dataIndex].Time).Split(':');
                                        time = "";
                                        foreach (var item in stripes)
                                        {
                                            time = time + item;
                                        }
                                        hhmm = Int32.Parse(time);
                                    }

                                    TotalOIData tdata = null;
                                    // Latest snapshot of the same scrip whose Index is at or
                                    // before the bar's time, relying on the sort above.
                                    lock (this.lstTotalPutCallOI)
                                        tdata = this.lstTotalPutCallOI.LastOrDefault(w => w.ScripData.ScripCode == graphData[dataIndex].ScripCode && w.Index <= hhmm);

                                    if (tdata != null)
                                    {
                                        // A snapshot lacking a CE or Put entry makes
                                        // FirstOrDefault return null, and the member access then
                                        // throws, so the per-bar catch logs it and that bar gets
                                        // no entries.
                                        TotalPutOINumber = tdata.LstPutCallOI.FirstOrDefault(w => w.OptionType == "CE").CurrentOI;
                                        TotalCallOINumber = tdata.LstPutCallOI.FirstOrDefault(w => w.OptionType == "Put").CurrentOI;
                                        diffValue = TotalPutOINumber - TotalCallOINumber;

                                        // List entries number bars from 1 (dataIndex + 1), while
                                        // the per-position dictionary is keyed from 0. The label
                                        // joins scrip code and time, for example "<scrip>:09:15".
                                        lock (this.dicStudyResultData["Step1"])
                                            this.dicStudyResultData["Step1"].Add(new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalPutOINumber, false, 0));
                                        lock (this.dicStudyResultData[key])
                                            this.dicStudyResultData[key].Add(new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalCallOINumber, false, 0));
                                        lock (this.dicStudyResultData["Step2"])
                                            this.dicStudyResultData["Step2"].Add(new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, diffValue, false, 0));

                                        lock (this.dicGraphResultData["Step1"])
                                            this.dicGraphResultData["Step1"][dataIndex] = new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalPutOINumber, false, 0);
                                        lock (this.dicGraphResultData[key])
                                            this.dicGraphResultData[key][dataIndex] = new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalCallOINumber, false, 0);
                                        lock (this.dicGraphResultData["Step2"])
                                            this.dicGraphResultData["Step2"][dataIndex] = new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, diffValue, false, 0);
                                    }
                                    else
                                    {
                                        // No snapshot applies yet to this bar, so the values from
                                        // the previous matching bar are recorded again, or 0
                                        // before any snapshot applies; every matching bar thus
                                        // gets an entry in all three series.
                                        lock (this.dicStudyResultData["Step1"])
                                            this.dicStudyResultData["Step1"].Add(new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalPutOINumber, false, 0));
                                        lock (this.dicStudyResultData[key])
                                            this.dicStudyResultData[key].Add(new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalCallOINumber, false, 0));
                                        lock (this.dicStudyResultData["Step2"])
                                            this.dicStudyResultData["Step2"].Add(new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, diffValue, false, 0));

                                        lock (this.dicGraphResultData["Step1"])
                                            this.dicGraphResultData["Step1"][dataIndex] = new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalPutOINumber, false, 0);
                                        lock (this.dicGraphResultData[key])
                                            this.dicGraphResultData[key][dataIndex] = new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, TotalCallOINumber, false, 0);
                                        lock (this.dicGraphResultData["Step2"])
                                            this.dicGraphResultData["Step2"][dataIndex] = new ResultData(dataIndex + 1, graphData[dataIndex].ScripCode + ":" + graphData[dataIndex].Time, diffValue, false, 0);
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
                            }
                        }

                        // Set once the loop finishes, even when no bar matched and the series are
                        // empty.
                        this.HasResultData = true;
                    }
                    // Captures the dictionary for LastResultData; the copy shares the lists.
                    lock (this.dicStudyResultData)
                        this.dicLastStudyResultData = new Dictionary<string, List<ResultData>>(this.dicStudyResultData);
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
                this.HasResultData = false;
            }
        }
        public void Plot()
        {

        }
        /// <summary>
        /// Computes one bar and stores its zero-based position, taken from IndexOf as the first
        /// equal bar in the list, as Index. Unlike Calculate(), it applies no scrip filter to the
        /// bar and neither sorts nor locks the snapshot list, and a bar with no snapshot adds
        /// nothing. Each call appends, so computing the same bar twice leaves two list entries,
        /// while its dictionary entry is replaced.
        /// </summary>
        private void Calculate(GraphDataItem graphData)
        {
            try
            {
                string time = graphData.Time;
                int hhmm = graphData.ITime;

                if (hhmm == 0)
                {

                    string[] stripes = (graphData.Time).Split(':');
                    time = "";
                    foreach (var item in stripes)
                    {
                        time = time + item;
                    }
                    hhmm = Int32.Parse(time);
                }

                int position = this.graphData.IndexOf(graphData);
                TotalOIData toiData = lstTotalPutCallOI.LastOrDefault(w => w.ScripData.ScripCode == graphData.ScripCode && w.Index <= hhmm);

                if (toiData != null)
                {
                    float TotalPutOINumber = toiData.LstPutCallOI.FirstOrDefault(w => w.OptionType == "CE").CurrentOI;
                    float TotalCallOINumber = toiData.LstPutCallOI.FirstOrDefault(w => w.OptionType == "Put").CurrentOI;
                    float diffValue = TotalPutOINumber - TotalCallOINumber;

                    lock (this.dicStudyResultData["Step1"])
                        this.dicStudyResultData["Step1"].Add(new ResultData(position, graphData.ScripCode + ":" + graphData.Time, TotalPutOINumber, false, 0));
                    lock (this.dicStudyResultData[key])
                        this.dicStudyResultData[key].Add(new ResultData(position, graphData.ScripCode + ":" + graphData.Time, TotalCallOINumber, false, 0));
                    lock (this.dicStudyResultData["Step2"])
                        this.dicStudyResultData["Step2"].Add(new ResultData(position, graphData.ScripCode + ":" + graphData.Time, diffValue, false, 0));

                    lock (this.dicGraphResultData["Step1"])
                        this.dicGraphResultData["Step1"][position] = new ResultData(position, graphData.ScripCode + ":" + graphData.Time, TotalPutOINumber, false, 0);
                    lock (this.dicGraphResultData[key])
                        this.dicGraphResultData[key][position] = new ResultData(position, graphData.ScripCode + ":" + graphData.Time, TotalCallOINumber, false, 0);
                    lock (this.dicGraphResultData["Step2"])
                        this.dicGraphResultData["Step2"][position] = new ResultData(position, graphData.ScripCode + ":" + graphData.Time, diffValue, false, 0);

                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
            }
        }
        /// <summary>
        /// Recomputes the last bar for UpdateData: it finds the bar's snapshot as the other paths
        /// do, then appends to or overwrites the last entry of each series, so the newest bar keeps
        /// a single entry. Nothing changes when no snapshot applies.
        /// </summary>
        private void LastOIUpdate(GraphDataItem graphData)
        {
            try
            {
                string time = graphData.Time;
                int hhmm = graphData.ITime;

                if (hhmm == 0)
                {
                    string[] stripes = (graphData.Time).Split(':');
                    time = "";
                    foreach (var item in stripes)
                        time = time + item;

                    hhmm = Int32.Parse(time);
                }

                TotalOIData toiData = lstTotalPutCallOI.LastOrDefault(w => w.ScripData.ScripCode == graphData.ScripCode && w.Index <= hhmm);

                if (toiData != null)
                {

                    float TotalPutOINumber = toiData.LstPutCallOI.FirstOrDefault(w => w.OptionType == "CE").CurrentOI;
                    float TotalCallOINumber = toiData.LstPutCallOI.FirstOrDefault(w => w.OptionType == "Put").CurrentOI;
                    float diffValue = TotalPutOINumber - TotalCallOINumber;

                    int lastIndex = this.graphData.Count - 1;

                    // Acts only when the newest snapshot in list order belongs to the same scrip
                    // as the last bar.
                    if (lstTotalPutCallOI.Last().ScripData.ScripCode == this.graphData[lastIndex].ScripCode)
                    {
                        // If the series already holds an entry beyond the last bar, nothing
                        // changes. An empty series takes a new entry.
                        if (dicStudyResultData[key].Count == 0 || dicStudyResultData[key].Last().Index <= lastIndex)
                        {
                            // Each lock covers just the if/else that follows it. With 10 bars,
                            // lastIndex is 9: a last entry with Index 8 gets a new entry with
                            // Index 9 appended, while an entry already at 9 is overwritten.
                            // Entries from Calculate() carry the bar number plus one, so after a
                            // rebuild the last entry already has Index Count - 1 and is
                            // overwritten here.
                            lock (this.dicStudyResultData[key])
                            if (dicStudyResultData[key].Count == 0 || dicStudyResultData[key].Last().Index < lastIndex)
                            {
                                this.dicStudyResultData[key].Add(new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, TotalCallOINumber, false, 0));
                            }
                            else
                            {
                                this.dicStudyResultData[key][dicStudyResultData[key].Count - 1] = new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, TotalCallOINumber, false, 0);
                            }


                            // Step1 and Step2 test their own last entries, so a series that has
                            // fallen behind still gets an append.
                            lock (this.dicStudyResultData["Step1"])
                            if (dicStudyResultData["Step1"].Count == 0 || dicStudyResultData["Step1"].Last().Index < lastIndex)
                            {
                                this.dicStudyResultData["Step1"].Add(new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, TotalPutOINumber, false, 0));
                            }
                            else
                            {
                                this.dicStudyResultData["Step1"][dicStudyResultData["Step1"].Count - 1] = new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, TotalPutOINumber, false, 0);
                            }


                            lock (this.dicStudyResultData["Step2"])
                            if (dicStudyResultData["Step2"].Count == 0 || dicStudyResultData["Step2"].Last().Index < lastIndex)
                            {
                                this.dicStudyResultData["Step2"].Add(new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, diffValue, false, 0));
                            }
                            else
                            {
                                this.dicStudyResultData["Step2"][dicStudyResultData["Step2"].Count - 1] = new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, diffValue, false, 0);
                            }

                            // Position entries for the last bar are always replaced, keyed by
                            // zero-based position.
                            lock (this.dicGraphResultData[key])
                                this.dicGraphResultData[key][lastIndex] = new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, TotalCallOINumber, false, 0);
                            lock (this.dicGraphResultData["Step1"])
                                this.dicGraphResultData["Step1"][lastIndex] = new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, TotalPutOINumber, false, 0);
                            lock (this.dicGraphResultData["Step2"])
                                this.dicGraphResultData["Step2"][lastIndex] = new ResultData(lastIndex, this.graphData[lastIndex].ScripCode + ":" + this.graphData[lastIndex].Time, diffValue, false, 0);
                        }

                    }

                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
            }
        }
        /// <summary>
        /// Adds a snapshot unless one with the same Index already exists, whatever its scrip, so
        /// the first snapshot for a time wins. It appends in arrival order, leaves sorting to
        /// Calculate() and recomputes nothing. It takes the bar list's lock, which Calculate() also
        /// holds while it reads and replaces the snapshot list.
        /// </summary>
        public void AddDatatoTotalPutCallOI(TotalOIData toiData)
        {
            try
            {
                lock (this.graphData)
                {
                    TotalOIData tmp_data = this.lstTotalPutCallOI.FirstOrDefault(O => O.Index == toiData.Index);
                    if (tmp_data == null)
                    {
                        this.lstTotalPutCallOI.Add(toiData);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
            }
        }
        /// <summary>
        /// Replaces all snapshots with the given sequence and clears the results without
        /// recomputing; the bars stay. The cast runs before the try, so null or data that is not a
        /// sequence of TotalOIData throws to the caller.
        /// </summary>
        public void AddData(Object data)
        {
            this.lstTotalPutCallOI = ((IEnumerable<TotalOIData>)data).ToList();
            try
            {
                ClearResultData();
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
            }
        }

        /// <summary>
        /// Empties each existing list in place before swapping in new ones, so dictionaries copied
        /// earlier through ResultData or LastResultData, which share those lists, are emptied as
        /// well. The per-position dictionaries are replaced, not cleared. When the results
        /// dictionary is null, as after deserialization, only HasResultData is reset.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.dicStudyResultData != null)
                {
                    foreach (var item in this.dicStudyResultData.Values)
                    {
                        item.Clear();
                    }

                    this.lastPrice = 0;
                    this.lastData = new GraphDataItem();
                    this.index = 1;
                    this.dicStudyResultData[key] = new List<ResultData>();
                    this.dicStudyResultData["Step1"] = new List<ResultData>();
                    this.dicStudyResultData["Step2"] = new List<ResultData>();

                    this.dicGraphResultData[key] = new Dictionary<int, ResultData>();
                    this.dicGraphResultData["Step1"] = new Dictionary<int, ResultData>();
                    this.dicGraphResultData["Step2"] = new Dictionary<int, ResultData>();


                }
                this.HasResultData = false;

            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
            }
        }
        /// <summary>
        /// Finds the lowest and highest Result across all three series for bars in a range. Both
        /// outputs stay -9999 when HasResultData is false or no entry falls in the range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> rawOHLCValues = new List<float>();

            Dictionary<string, List<ResultData>> dicResults = new Dictionary<string, List<ResultData>>();

            if (!this.HasResultData) return;
            lock (this.dicStudyResultData)
            {
                // Copies the dictionary under its lock, so that key replacement by ClearResultData
                // does not break the loop below, then locks each list while filtering it.
                dicResults = new Dictionary<string, List<ResultData>>(this.dicStudyResultData);
            }
            foreach (var item in dicResults)
            {
                try
                {

                    if (item.Value.Count > 0)
                    {
                        lock (item.Value)
                        {
                            // The range runs up to endIndex + 1: startIndex 10 with endIndex 20
                            // takes entries with Index 10 through 21.
                            List<ResultData> Out = item.Value.ToList().Where(O => O.Index >= startIndex && O.Index <= endIndex + 1).ToList();
                            if (Out != null)
                            {
                                if (Out.Count() > 0)
                                {
                                    rawOHLCValues.Add(Out.Min(O => O.Result));
                                    rawOHLCValues.Add(Out.Max(O => O.Result));
                                }

                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());

                }

            }
            // Each non-empty series contributes its own min and max, and the overall extremes are
            // taken from those pairs.
            if (rawOHLCValues.Count > 0)
            {
                minVal = rawOHLCValues.Min();
                maxVal = rawOHLCValues.Max();
            }



        }
        /// <summary>
        /// Takes over the four line settings of another instance; a null argument is logged and
        /// nothing changes.
        /// </summary>
        public void MapStudyLineValues(TrendingOI TOIObj)
        {
            try
            {
                this.TotalCallLine = TOIObj.TotalCallLine;
                this.TotalPutLine = TOIObj.TotalPutLine;
                this.vWapLine = TOIObj.vWapLine;
                this.DiffLine = TOIObj.DiffLine;
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,ex.ToString());
            }
        }
        /// <summary>
        /// Replaces the last bar with a revised one and recomputes only its entries through
        /// LastOIUpdate. An empty bar list makes the assignment throw, so the catch logs it and
        /// sets HasResultData to false.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.graphData)
                {
                    this.graphData[this.graphData.Count - 1] = graphDataItem;


                    if (this.graphData.Count > 0)
                    {
                        this.LastOIUpdate(graphDataItem);
                        this.HasResultData = true;
                    }
                }
                // Refreshes the LastResultData capture after each update.
                lock (this.dicStudyResultData)
                    this.dicLastStudyResultData = new Dictionary<string, List<ResultData>>(this.dicStudyResultData);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
                this.HasResultData = false;
            }
        }
        /// <summary>
        /// With true, computes just the last bar and appends its values, as AddData(GraphDataItem)
        /// does, so repeated calls for the same bar append again. With false, only Plot runs, which
        /// does nothing. Either way the LastResultData capture is refreshed.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    if (this.graphData.Count() > 0)
                    {
                        GraphDataItem graphData = null;
                        lock (this.graphData)
                            graphData = this.graphData.Last();
                        Calculate(graphData);
                        index = index + 1;
                    }
                }
                else
                {
                    this.Plot();
                }
                lock (this.dicStudyResultData)
                    this.dicLastStudyResultData = new Dictionary<string, List<ResultData>>(this.dicStudyResultData);


            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "TradeTigerException:" + ex.ToString());
            }
        }
    }
}
