/*
 * Requests OISR and trending OI data for the chart's active ticker and passes the replies to the
 * matching indicators on this chart. RequestOISRData stores the requested scrip, range and expiry
 * in shared fields (bab, bac, bad, bae, baf) and sends the request through MdtAdapter. The
 * GetScripListFor… methods then use bad and a percentage band around the feed's open price to pick
 * contracts from the MarketData scrip masters. SendOISRReq queues the current scrip in bag, which
 * UpdateOISRData empties after loading the received rows into OISupportResistance indicators and
 * redrawing. OnTrendingOIDataCompleted merges trending OI rows into the aws cache, saves them for
 * layout templates and redraws. LoadOISRDataForSaveChart reads a saved OISR dictionary back from a
 * binary file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Windows;
using Pelralix.TradeTiger.Ignite;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;

using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Builds a ScripData for the chart's ActiveTicker and CurrentTicker and adds it to the bag
        /// queue. OISR indicators whose last requested scrip matches this chart are marked as not
        /// reset. Any exception is logged and swallowed, so bag may be left without the new entry.
        /// </summary>
        public void SendOISRReq()
        {
            try
            {
                string symbol = this.GraphKey.CurrentTicker;
                // currTicker is only used in the log line below. The feed data itself is built
                // from the same resolved ticker, which is computed again on the next call.
                var currTicker = this.GetCurrentTicker(this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker);

                ScripData sd = QuickListHelper.GetScripData(this.GraphKey.ActiveTicker, symbol);
                QuickListHelper.CreateScripDataForFeed(sd, this.GetCurrentTicker(this.GraphKey.ActiveTicker, symbol));

                GeneralEvents.Reference.Info(this, string.Format("[{0}] SearchScrip|OnCrosshairTimeChanged {1}", currTicker, DateTime.Now.TimeOfDay));
                foreach (var obj in this.graphInstContainer.Values)
                {
                    if (obj.GraphType == WinFormChartConstant.GraphType.OISupportResistance)
                    {
                        var oisr = obj.Indicator as OISupportResistance;

                        if (oisr != null)
                        {
                            // bab and bac are written by RequestOISRData. An empty bab means no
                            // request has been made yet, so no indicator is touched. Both fields
                            // must equal the chart's current key before isResetded is cleared.
                            if (!string.IsNullOrEmpty(bab) && bab == this.GraphKey.ActiveTicker && bac == this.GraphKey.CurrentTicker)
                            {
                                oisr.isResetded = false;
                            }
                        }
                    }
                }

                // bag is created lazily here, so the Add below cannot hit a null list on the first
                // call.
                if (bag == null)
                {
                    bag = new List<ScripData>();
                }

                // This check runs before sd is appended, so it sees bag without the scrip being
                // queued now.
                this.CheckForAvailableScripInOISRScrips();

                bag.Add(sd);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, string.Format("EX={0}", ex));
            }
        }

        /// <summary>
        /// Records what was requested in the shared fields and then asks MdtAdapter for OISR data.
        /// The path taken depends on the scrip name. Every exception is logged and swallowed, so a
        /// failed lookup simply sends no request.
        /// </summary>
        public void RequestOISRData(ScripData scripData, int range = 100, string expiryDate = "")
        {
            try
            {
                // These assignments happen before any branch, so range, expiry and name are stored
                // whichever path runs or fails later.
                baf = range;
                bae = expiryDate;
                bab = scripData.ScripName;

                // The names "NF" and "BF" take a direct path. bab is rewritten to "NO" or "BO",
                // bad gets the ticker resolved from ScripCode, and the passed ScripData is sent as
                // it is, without a contract lookup.
                if (scripData.ScripName == "NF" || scripData.ScripName == "BF")
                {
                    bab = scripData.ScripName == "NF" ? "NO" : "BO";
                    bad = this.GetCurrentTicker(scripData.ScripCode);
                    Pelralix.TradeTiger.DataModel.Tick t = MdtAdapter.GetOISRData(axs, this, scripData, 100, "");
                    return;
                }
                else if (scripData.ScripName == "MCX")
                {
                    // The MCX path only continues when the lookup returns a CommScripMaster. Any
                    // other object type, or null, sends nothing.
                    object obj = WatchListNewDataAccess.GetData(scripData.ScripName, scripData.Segment);

                    if (obj != null)
                    {
                        CommScripMaster scripMaster = obj as CommScripMaster;
                        if (scripMaster != null)
                        {
                            // bad holds the master's Name, which GetScripListForComOISR later
                            // matches against the MX scrip master.
                            bad = scripMaster.Name;

                            string segment = WatchListNewDataAccess.GetInstrumentName(scripMaster.InstrumentName);
                            // Finds the current contract for the instrument segment and the symbol
                            // part of the name. When none is found, the request falls back to
                            // using scripData.Segment as the contract key.
                            string currentContract = WatchListNewDataAccess.GetCurrentContract(segment, GraphUtils.GetSymbolName(scripMaster.Name));

                            if (!string.IsNullOrEmpty(currentContract))
                            {
                                var thisMonthEpiry = MdtAdapter.GetOISRData(axs, this, QuickListHelper.GetScripData(segment, currentContract), 100, "");
                            }
                            else
                            {
                                var thisMonthEpiry = MdtAdapter.GetOISRData(axs, this, QuickListHelper.GetScripData(segment, scripData.Segment), 100, "");
                            }
                        }
                    }
                }
                else
                {
                    // All other names are looked up as derivative scrips. Only a DerScripMaster
                    // result continues, and bad is then used by GetScripListForOISR.
                    object obj = WatchListNewDataAccess.GetData(scripData.ScripName, scripData.Segment);

                    if (obj != null)
                    {
                        DerScripMaster scripMaster = obj as DerScripMaster;

                        if (scripMaster != null)
                        {
                            bad = scripMaster.Name;

                            string segment = WatchListNewDataAccess.GetInstrumentName(scripMaster.InstrumentName);
                            var currentContract = WatchListNewDataAccess.GetCurrentContract(segment, GraphUtils.GetSymbolName(scripMaster.Name));

                            // When no current contract exists, the expiry is taken from the scrip
                            // masters instead. Entries come from the NF master for NSEFUT (matched
                            // on Name) and from the BF master for BSEFUT (matched on OtherCode).
                            // Any other instrument name leaves the list empty and bac unchanged.
                            if (string.IsNullOrEmpty(currentContract))
                            {
                                List<DerScripMaster> lstScrip = new List<DerScripMaster>();

                                List<DerScripMaster> derScripMaster;

                                if (scripMaster.InstrumentName == ("NSEFUT"))
                                {
                                    foreach (var value in MarketData.NFScripmaster.Values)
                                    {
                                        if (value.Name == scripMaster.Name)
                                        {
                                            lstScrip.Add(value);
                                        }
                                    }
                                }

                                if (scripMaster.InstrumentName == ("BSEFUT"))
                                {
                                    foreach (var value in MarketData.BFScripmaster.Values)
                                    {
                                        if (value.OtherCode == scripMaster.Name)
                                        {
                                            lstScrip.Add(value);
                                        }
                                    }
                                }

                                // The match accepts either Name or OtherCode. The list keeps the
                                // order in which the master's Values were enumerated, so index 0
                                // is the first match found there.
                                derScripMaster = lstScrip.ToList().Where(x => x.Name == scripMaster.Name || x.OtherCode == scripMaster.Name).ToList();

                                if (derScripMaster != null)
                                {
                                    if (derScripMaster.Count > 0)
                                    {
                                        // bac receives that first expiry. SendOISRReq compares it
                                        // with the chart's CurrentTicker.
                                        bac = derScripMaster[0].Expiry;
                                    }
                                }
                            }

                            // A request goes out only when a current contract was found. The
                            // expiry-only branch above just updates bac.
                            if (!string.IsNullOrEmpty(currentContract))
                            {
                                var thisMonthEpiry = MdtAdapter.GetOISRData(axs, this, QuickListHelper.GetScripData(segment, currentContract), 100, "");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, string.Format("EX OccurenceTimeStamp ={0}", ex));
            }
        }

        /// <summary>
        /// Returns an empty dictionary when the file cannot be opened or deserialisation throws.
        /// The error is logged with its message and stack trace.
        /// </summary>
        public Dictionary<string, List<ResultData>> LoadOISRDataForSaveChart(string fileName)
        {
            Dictionary<string, List<ResultData>> oisrDic = new Dictionary<string, List<ResultData>>();
            try
            {
                using (Stream stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    // Types named in the stream are resolved through OISRDataBinder during
                    // Deserialize.
                    bFormatter.Binder = new OISRDataBinder();
                    oisrDic = (Dictionary<string, List<ResultData>>)bFormatter.Deserialize(stream);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, string.Concat("LoadOISRDataForSaveChart EX ", ex.Message, " ", ex.StackTrace));
            }

            return oisrDic;
        }

        /// <summary>
        /// Selects MCX scrips named bad, keeps those on the earliest MCXFUT expiry, and filters
        /// them to strikes within Range percent of the feed's open. Returns null when no scrip has
        /// that name or an error occurs. Returns an empty array when scrips exist but none pass the
        /// filter.
        /// </summary>
        public CommScripMaster[] GetScripListForComOISR(Pelralix.TradeTiger.DataModel.Tick feed, float Range, string ExpiryDate)
        {
            List<DerScripMaster> scripList = new List<DerScripMaster>();
            CommScripMaster[] scrips = null;
            try
            {
                // Clears lstOISRStudyData so study rows from an earlier selection are not mixed
                // with the new one.
                this.lstOISRStudyData.Clear();

                // Range is a percentage of the open price. For example, an open of 200 and a Range
                // of 10 give min 180 and max 220, both inclusive below.
                float min = WinFormChartUtils.GetOpen(feed) - ((WinFormChartUtils.GetOpen(feed) * Range) / 100);
                float max = WinFormChartUtils.GetOpen(feed) + ((WinFormChartUtils.GetOpen(feed) * Range) / 100);

                List<CommScripMaster> commScripMasters = new List<CommScripMaster>();

                foreach (CommScripMaster csm in MarketData.MXScripmaster.Values)
                {
                    if (csm.Name == bad)
                    {
                        commScripMasters.Add(csm);
                    }
                }

                if (commScripMasters != null)
                {
                    if (commScripMasters.Count() > 0)
                    {
                        // Collects the expiry strings of MCXFUT entries with this name. Any expiry
                        // containing "lastfetch" is skipped, compared in lower case.
                        var expScripDates = MarketData.MXScripmaster.Values.ToList().Where(w => w.Name == this.bad && w.InstrumentName == COMMON.MCXFUT_STR && !w.ExpiryDate.ToLower().Contains("lastfetch")).Select(Y => Y.ExpiryDate).ToList<string>();

                        var lstString = expScripDates.Distinct().ToList();

                        if (lstString != null && lstString.Count > 0)
                        {
                            // Expiry strings are ordered by parsed date, so lstString[0] is the
                            // nearest expiry. A string that Convert.ToDateTime cannot parse throws
                            // and ends in the catch, which returns null.
                            lstString = lstString.OrderBy(v => Convert.ToDateTime(v)).ToList();
                            string oisrExpiryDate = lstString[0];

                            // Filters by exact expiry string and by numeric strike. For example,
                            // with the band 180–220, strikes 180 and 220 are kept and 225 is
                            // dropped.
                            scrips = commScripMasters.Where(w => w.ExpiryDate == oisrExpiryDate && Convert.ToDouble(w.StrikePrice) >= min && Convert.ToDouble(w.StrikePrice) <= max).ToArray();
                        }
                    }
                    else
                    {
                        GeneralEvents.Reference.Info(this, "No OISR scrips available to send");
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, string.Format("EX={0}", ex));
            }

            return scrips;
        }

        /// <summary>
        /// Picks the scrip master by the feed's exchange, collects entries named bad, and filters
        /// them by expiry or by strike band. The result is returned sorted by strike. It starts as
        /// an empty array, so callers get an empty array rather than null when nothing matches or
        /// an error is caught.
        /// </summary>
        public DerScripMaster[] GetScripListForOISR(Pelralix.TradeTiger.DataModel.Tick feed, float Range, string ExpiryDate)
        {
            List<DerScripMaster> scripList = new List<DerScripMaster>();
            DerScripMaster[] scrips = new DerScripMaster[0];
            try
            {
                this.lstOISRStudyData.Clear();

                float min = WinFormChartUtils.GetOpen(feed) - ((WinFormChartUtils.GetOpen(feed) * Range) / 100);
                float max = WinFormChartUtils.GetOpen(feed) + ((WinFormChartUtils.GetOpen(feed) * Range) / 100);

                if (scripList.Count() == 0)
                {
                    // If no underlying name was stored by RequestOISRData, bad falls back to the
                    // symbol part of the chart's CurrentTicker.
                    if (string.IsNullOrEmpty(bad))
                    {
                        if (!string.IsNullOrEmpty(this.GraphKey.CurrentTicker))
                        {
                            bad = GraphUtils.GetSymbolName(this.GraphKey.CurrentTicker);
                        }
                    }

                    // Maps exchange codes to masters: NSE cash and F&O use NF, BSE cash and F&O
                    // use BF, NCDEX and BCD use NR, and NCRMCD uses RM. Any other code leaves the
                    // list empty, and the "not available" message is logged.
                    Pelralix.TradeTiger.Global.Constants.ExCode exchCode = OISRData.GetMarketId(feed);

                    if (exchCode == Pelralix.TradeTiger.Global.Constants.ExCode.NSECM || exchCode == Pelralix.TradeTiger.Global.Constants.ExCode.NSEFO)
                    {
                        foreach (var scrip in MarketData.NFScripmaster.Values)
                        {
                            if (scrip.Name == bad)
                            {
                                scripList.Add(scrip);
                            }
                        }
                    }
                    else if (exchCode == Pelralix.TradeTiger.Global.Constants.ExCode.NCDEX)
                    {
                        foreach (var comScrip in MarketData.NRScripmaster.Values)
                        {
                            if (comScrip.Name == bad)
                            {
                                scripList.Add(comScrip);
                            }
                        }
                    }
                    else if (exchCode == Pelralix.TradeTiger.Global.Constants.ExCode.BSECM || exchCode == Pelralix.TradeTiger.Global.Constants.ExCode.BSEFO)
                    {
                        foreach (var scrip in MarketData.BFScripmaster.Values)
                        {
                            if (scrip.Name == bad)
                            {
                                scripList.Add(scrip);
                            }
                        }
                    }
                    else if (exchCode == Pelralix.TradeTiger.Global.Constants.ExCode.BCD)
                    {
                        foreach (var scrip in MarketData.NRScripmaster.Values)
                        {
                            if (scrip.Name == bad)
                            {
                                scripList.Add(scrip);
                            }
                        }
                    }
                    else if (exchCode == Pelralix.TradeTiger.Global.Constants.ExCode.NCRMCD)
                    {
                        foreach (var scrip in MarketData.RMScripmaster.Values)
                        {
                            if (scrip.Name == bad)
                            {
                                scripList.Add(scrip);
                            }
                        }
                    }
                }

                if (scripList != null)
                {
                    if (scripList.Count() > 0)
                    {
                        string currentTicker = this.GetCurrentTicker(bad);

                        // With an explicit ExpiryDate, only the expiry is filtered and every
                        // strike is kept. Without one, every expiry is kept and only strikes
                        // inside min..max pass.
                        if (!string.IsNullOrEmpty(ExpiryDate))
                        {
                            scrips = scripList.Where(x => x.Expiry == ExpiryDate).ToArray();
                        }
                        else
                        {
                            scrips = scripList.OrderBy(x => Convert.ToDouble(x.StrikePrice)).Where(x => Convert.ToDouble(x.StrikePrice) >= min && Convert.ToDouble(x.StrikePrice) <= max).ToArray();
                        }
                    }
                    else
                    {
                        GeneralEvents.Reference.Info(this, "No OISR scrips available to send");
                    }
                }

                // ScripsForLoadLayout is replaced whenever the master had matches, even when the
                // filter left an empty array. It keeps its old value when no scrip matched.
                if (scripList != null)
                {
                    if (scripList.Count > 0)
                    {
                        this.ScripsForLoadLayout = scrips;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, string.Format("EX={0}", ex));
            }

            // This final sort also runs after a caught exception. It orders the expiry-filtered
            // branch by strike as well, since that branch does not sort.
            scrips = scrips.OrderBy(x => Convert.ToDouble(x.StrikePrice)).ToArray();
            return scrips;
        }

        /// <summary>
        /// Acts only when some graph key contains tickerOISR and at least one row's Interval equals
        /// the chart's current interval type. Otherwise the rows are ignored.
        /// </summary>
        public void UpdateOISRData(List<OISRStudyData> lstOISR)
        {
            try
            {
                if (this.graphInstContainer.Keys.Count(X => X.Contains(tickerOISR)) > 0)
                {
                    if (lstOISR.Count(x => x.Interval == WinFormChartUtils.GetIntervalType(this.IntervalText)) > 0)
                    {
                        foreach (var obj in this.graphInstContainer.Values)
                        {
                            if (obj.GraphType == WinFormChartConstant.GraphType.OISupportResistance)
                            {
                                var oisr = obj.Indicator as OISupportResistance;

                                if (oisr != null)
                                {
                                    // Loads the rows, adds them using the day/minute flag, then
                                    // resets the indicator so it rebuilds from the new data.
                                    oisr.UpdateOISRData(lstOISR);

                                    oisr.AddOISRData(this.IsDayMinuteType(false));

                                    var reset = oisr.IsValidToReset();

                                    oisr.Reset();

                                    // bag is emptied once the reply has been applied, which ends
                                    // the queue built by SendOISRReq. The chart is then redrawn.
                                    bag.Clear();
                                    GraphDesigner.GraphInstance(this).ChartControl.ForceRefreshChart(0, false);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, string.Format("EX={0}", ex));
            }
        }

        /// <summary>
        /// Applies trending OI rows only if the first row's ScripName and Segment equal the chart's
        /// ActiveTicker and CurrentTicker. When that check fails or the list is empty, each
        /// TrendingOI indicator just completes its crosshair placeholder and the layout file is
        /// updated.
        /// </summary>
        public void OnTrendingOIDataCompleted(List<TotalOIData> lstTOI)
        {
            try
            {
                if (this.graphInstContainer.Keys.Count(X => X.Contains(tickerTrendingOI)) > 0)
                {
                    if (lstTOI.Count() > 0 && lstTOI[0].ScripData.ScripName == this.GraphKey.ActiveTicker && lstTOI[0].ScripData.Segment == this.GraphKey.CurrentTicker)
                    {
                        foreach (var obj in this.graphInstContainer.Values)
                        {
                            if (obj.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                            {
                                var oisr = obj.Indicator as TrendingOI;

                                if (oisr != null)
                                {
                                    oisr.UpdateTrendingOIData(lstTOI);

                                    oisr.AddTrendingOIData(this.IsDayMinuteType(false));

                                    var reset = oisr.IsValidToReset();

                                    oisr.Reset();

                                    // The cache key joins ActiveTicker, CurrentTicker, Underlying
                                    // and Strikeprice with no separator, so each indicator's
                                    // strike has its own history list.
                                    if (aws.ContainsKey(string.Format("{0}{1}{2}{3}", this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker, oisr.Underlying, oisr.Strikeprice)))
                                    {
                                        // Rows whose TimeStamp is already cached are skipped, and
                                        // new rows are inserted at the front. For example, a cache
                                        // of 09:15, 09:20 merged with 09:20, 09:25 adds only
                                        // 09:25, and the sort below restores 09:15, 09:20, 09:25.
                                        foreach (var t in lstTOI)
                                        {
                                            if (aws[string.Format("{0}{1}{2}{3}", this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker, oisr.Underlying, oisr.Strikeprice)].Count(X => X.TimeStamp == t.TimeStamp) == 0)
                                            {
                                                aws[string.Format("{0}{1}{2}{3}", this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker, oisr.Underlying, oisr.Strikeprice)].Insert(0, t);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A copy of the incoming list is stored, so later inserts
                                        // into the cache do not change lstTOI.
                                        aws.Add(string.Format("{0}{1}{2}{3}", this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker, oisr.Underlying, oisr.Strikeprice), new List<TotalOIData>(lstTOI));
                                    }

                                    foreach (var item in aws)
                                    {
                                        // Every cached list is re-sorted, not only this key's
                                        // list. TimeStamp must parse as a TimeSpan, or the
                                        // exception ends the whole update in the catch.
                                        item.Value.Sort((x, y) => TimeSpan.Parse(x.TimeStamp).CompareTo(TimeSpan.Parse(y.TimeStamp)));
                                    }

                                    Dictionary<string, List<TotalOIData>> dicTempTotalOIForLoadSaveLayout = new Dictionary<string, List<TotalOIData>>();

                                    // For the template, the list is stored under ActiveTicker plus
                                    // CurrentTicker only, without underlying or strike.
                                    dicTempTotalOIForLoadSaveLayout.Add(string.Format("{0}{1}", this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker), aws[string.Format("{0}{1}{2}{3}", this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker, oisr.Underlying, oisr.Strikeprice)]);

                                    // Saves that snapshot as trending OI study data, then updates
                                    // the study layout file and redraws, in that order.
                                    SaveStudyDataForTemplate(string.Format("{0}{1}", this.GraphKey.ActiveTicker, this.GraphKey.CurrentTicker), Pelralix.TradeTiger.Global.Constants.GraphDataType.Other, Pelralix.TradeTiger.Global.Constants.StudyType.TrendingOIDataTableKey, dicTempTotalOIForLoadSaveLayout);
                                    this.UpdateStudyLayoutDataFilePlatform(true);
                                    GraphDesigner.GraphInstance(this).ChartControl.ForceRefreshChart(0, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Runs when the first row belongs to another scrip or the list is empty.
                        // No data is merged in this case.
                        foreach (var obj in this.graphInstContainer.Values)
                        {
                            if (obj.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                            {
                                var oisr = obj.Indicator as TrendingOI;

                                if (oisr != null)
                                {
                                    oisr.CrossHairDummyCompleted();
                                    this.UpdateStudyLayoutDataFilePlatform(true);
                                    GraphDesigner.GraphInstance(this).ChartControl.ForceRefreshChart(0, false);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, string.Format("EX={0}", ex));
            }
        }
    }
}
