/*
 * Supports the chart container's live data. One method builds the chart pages for a predefined
 * market watch from the booklet on a menu item. Others write open interest and PCR values into the
 * matching indicator study's Result list, and for three named studies also into its AddedData
 * dictionary, padding both with zero entries so they cover the graph's bars. After an
 * open-interest update, the method compares the new value with the minimum and maximum over the
 * visible range and forces a rescale and repaint when it reaches either one. The rest add Renko
 * bricks on a close update and start pivot subscription, either on the thread pool or directly.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using System.Threading;
using Pelralix.TradeTiger.Tools;
using System.IO;
#endregion
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns the chart pages of the predefined market watch attached to the menu item.
        /// </summary>
        /// <returns></returns>
        public List<ChartPage> GetPredefinedMarketWatch(ToolStripMenuItem tb)
        {

            // The list that is returned. Any exception below is caught and logged, so callers get
            // whatever was added before the failure, often nothing.
            List<ChartPage> lstGKeys = new List<ChartPage>();
            try
            {
                // The menu item's Tag must hold a ChartBooklet. Any other value makes the cast
                // throw, and the method then returns an empty list.
                ChartBooklet t = (ChartBooklet)tb.Tag;
                string sdescrp = string.Empty;
                // Default scrip set: NC scrip master entries whose Symbol matches the page name,
                // ordered by the text of their instrument type. The NSE cash branch keeps this set
                // when the page name is not an index.
                System.Collections.Generic.IEnumerable<CashScripMaster> arrCashScripmaster = MarketData.NCScripmaster.Values.Where(string1 => string1.Symbol.Equals(t.PageName, StringComparison.OrdinalIgnoreCase)).OrderBy(string1 => Convert.ToString(string1.InstrumentType));
                // For the two cash exchanges the page name may name an index, and the index's
                // Description is then used as the symbol to look up in that exchange's scrip
                // master.
                if (t.Exchange == ExchangeType.NSECM || t.Exchange == ExchangeType.BSECM)
                {
                    switch (t.Exchange)
                    {
                        case ExchangeType.NSECM:
                            var str = MarketData.NCIndexMaster.Values.Where(x => x.Symbol.Equals(t.PageName, StringComparison.OrdinalIgnoreCase));

                            // NSE index lookup is optional. With no matching index, the default
                            // set from the NC scrip master is left unchanged.
                            if (str.Count() > 0)
                            {
                                sdescrp = (str.First() as CashIndexMaster).Description;
                                arrCashScripmaster = MarketData.NCScripmaster.Values.Where(x => x.Symbol.Equals(sdescrp, StringComparison.OrdinalIgnoreCase)).OrderBy(string1 => Convert.ToString(string1.InstrumentType));
                            }
                            break;
                        case ExchangeType.BSECM:
                            // BSE has no such fallback. First() throws when no BC index symbol
                            // matches the page name, so an unmatched BSE page returns an empty
                            // list.
                            sdescrp = (MarketData.BCIndexMaster.Values.Where(string1 => string1.Symbol.Equals(t.PageName, StringComparison.OrdinalIgnoreCase)).First() as CashIndexMaster).Description;
                            arrCashScripmaster = MarketData.BCScripmaster.Values.Where(string1 => string1.Symbol.Equals(sdescrp, StringComparison.OrdinalIgnoreCase)).OrderBy(string1 => Convert.ToString(string1.InstrumentType));
                            break;
                    }

                    if (arrCashScripmaster.Count() > 0)
                    {
                        // Declared outside the loop, so a scrip from neither cash exchange reuses
                        // the previous scrip's control name, or an empty string if it is the
                        // first.
                        string stInt = string.Empty;
                        foreach (CashScripMaster pm in arrCashScripmaster)
                        {
                            if (pm.Exchange == ExchangeType.NSECM)
                            {
                                stInt = Constants.NSECASH;
                            }
                            else if (pm.Exchange == ExchangeType.BSECM)
                            {
                                stInt = Constants.BSECASH;
                            }
                            // Each new key copies tab, row, column and span from this container's
                            // own GraphKey. Only the control name and scrip code come from the
                            // scrip.
                            GraphKey graphkey = new GraphKey();
                            graphkey.ControlName = stInt;
                            graphkey.ScripCode = pm.ExchangeCode;
                            graphkey.PageName = this.GraphKey.PageName;
                            graphkey.TabIndex = this.GraphKey.TabIndex;
                            graphkey.Row = this.GraphKey.Row;
                            graphkey.Column = this.GraphKey.Column;
                            graphkey.RowSpan = this.GraphKey.RowSpan;
                            graphkey.ColumnSpan = this.GraphKey.ColumnSpan;

                            // One page record per matching scrip, in the order given by the
                            // instrument-type sort.
                            lstGKeys.Add(StaticMethods.GetPageRecord(graphkey, pm.Symbol, false, 0L));
                        }
                    }
                }
                else
                {
                    sdescrp = Convert.ToString(t.PageName);

                    // Non-cash booklets are dispatched on the Exchange value compared with string
                    // constants. Any other value falls through and returns an empty list.
                    switch (t.Exchange)
                    {
                        case Constants.STR_EQUITIES:
                            // For each subscriber key of the page, the whole MX scrip master is
                            // scanned. Every scrip whose instrument name matches adds a page, so
                            // several scrips with one name give several pages.
                            foreach (string s in StaticMethods.GetSubscribersKeys(t.PageName))
                            {
                                foreach (CommScripMaster p in MarketData.MXScripmaster.Values)
                                {
                                    if (p._InstrumentName.Equals(s, StringComparison.OrdinalIgnoreCase))
                                    {
                                        GraphKey graphkey = new GraphKey();
                                        graphkey.ControlName = Constants.NOTIONAL_FO;
                                        graphkey.ScripCode = p.ExchangeCode;
                                        graphkey.PageName = this.GraphKey.PageName;
                                        graphkey.TabIndex = this.GraphKey.TabIndex;
                                        graphkey.Row = this.GraphKey.Row;
                                        graphkey.Column = this.GraphKey.Column;
                                        graphkey.RowSpan = this.GraphKey.RowSpan;
                                        graphkey.ColumnSpan = this.GraphKey.ColumnSpan;

                                        lstGKeys.Add(StaticMethods.GetPageRecord(graphkey, p._InstrumentName, false, 0L));
                                    }
                                }
                            }
                            break;
                        case Constants.STR_NOTIONALFAO:
                            // The symbol lists come from a binary-serialized dictionary file in
                            // the Reference folder, keyed by page name. If the file is missing,
                            // cannot be read, or has no entry for this page, the method returns an
                            // empty list.
                            string defaultsymbols = PathStore.Path(FoldersPath.Reference) + Constants.DATA_VENDORSCRIPSFILE;
                            Dictionary<string, List<string>> Settings = null;
                            using (Stream Input = MyFile.Open(defaultsymbols, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            {
                                Settings = (Dictionary<string, List<string>>)MyFile.Deserialize(ObjectSerializer.BinaryFormat, Input);
                                Input.Close();
                            }
                            foreach (string sym in Settings[t.PageName])
                            {
                                // Each listed symbol is matched case-insensitively against the NX
                                // scrip master, and every match becomes a page whose control name
                                // is ExchangeType.NSEFO.
                                foreach (CommScripMaster p in MarketData.NXScripmaster.Values)
                                {
                                    if (p._InstrumentName.Equals(sym, StringComparison.OrdinalIgnoreCase))
                                    {
                                        GraphKey graphkey = new GraphKey();
                                        graphkey.ControlName = ExchangeType.NSEFO;
                                        graphkey.ScripCode = p.ExchangeCode;
                                        graphkey.PageName = this.GraphKey.PageName;
                                        graphkey.TabIndex = this.GraphKey.TabIndex;
                                        graphkey.Row = this.GraphKey.Row;
                                        graphkey.Column = this.GraphKey.Column;
                                        graphkey.RowSpan = this.GraphKey.RowSpan;
                                        graphkey.ColumnSpan = this.GraphKey.ColumnSpan;

                                        lstGKeys.Add(StaticMethods.GetPageRecord(graphkey, p._InstrumentName, false, 0L));
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under this method's name, and the partial list below is still
                // returned.
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "GetPredefinedMarketWatch  " + SharedMethods.GetExceptionDetails(ex));
            }
            return lstGKeys;
        }
        /// <summary>
        /// Updates the OI data.
        /// </summary>
        /// <param name="val">The val.</param>
        public void UpdateOIData(OIUpdateData val)
        {
            try
            {
                // Nothing happens unless an open-interest study is registered, a real-time graph
                // exists, and the update's exchange and symbol equal this chart's control name and
                // scrip code.
                if (graphInstContainer.ContainsKey(Constants.INDICATOR_OPENINT))
                {
                    IStudy std = graphInstContainer[Constants.INDICATOR_OPENINT].graphMaster as IStudy;
                    if (RealTimeGraph != null && std != null)
                    {
                        if (this.GraphKey.ControlName == val.Exchange && (this.GraphKey.ScripCode == val.Symbol))
                        {
                            // By default the value goes to the last bar.
                            int iListLocation = this.RealTimeGraph.Graph.GraphData.Count - 1;
                            // For these three studies the target bar is found from the update's
                            // time and date instead of taking the last bar.
                            if (std.Study == Constants.INDICATOR_OHMM || std.Study == Constants.INDICATOR_OHNO || std.Study == Constants.INDICATOR_OHCO)
                            {

                                iListLocation = GetListLocation(Convert.ToInt32(val.nTime), val.nDate);
                                // A location equal to the bar count, one past the last bar, is
                                // moved back onto the last bar. For example, with 50 bars, 50
                                // becomes 49.
                                iListLocation = ((iListLocation == this.RealTimeGraph.Graph.GraphData.Count) ? (iListLocation - 1) : iListLocation);
                                // When Result is too short, zero entries are appended from its
                                // current count through the bar count inclusive. For example, 45
                                // results and 50 bars add indices 45 to 50, giving 51 entries.
                                // AddedData gets a keyed entry only where one is missing.
                                if (std.Result[std.Study].Count <= iListLocation)
                                {
                                    for (int i = std.Result[std.Study].Count; i <= this.RealTimeGraph.Graph.GraphData.Count; i++)
                                    {
                                        // Each index has its own try, so a failure at one index is
                                        // logged and the loop moves on to the next.
                                        try
                                        {
                                            if (std.AddedData.Count == 0 || !std.AddedData[std.Study].ContainsKey(i))
                                            {
                                                std.AddedData[std.Study].Add(i, new ResultData(i, Constants.INDICATOR_OPENINT, 0, false, 0));
                                            }

                                            std.Result[std.Study].Add(new ResultData(i, Constants.INDICATOR_OPENINT, 0, false, 0));

                                        }
                                        catch (Exception ex)
                                        { Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "UpdateOIData () 1 " + SharedMethods.GetExceptionDetails(ex)); }
                                    }
                                }
                                // The write happens only when the location falls inside Result.
                                // This also rejects a negative location from GetListLocation.
                                if (iListLocation >= 0 && iListLocation < std.Result[std.Study].Count)
                                {
                                    std.Result[std.Study][iListLocation].GraphLocation = iListLocation;
                                    std.Result[std.Study][iListLocation].Type = Constants.INDICATOR_OPENINT;
                                    std.Result[std.Study][iListLocation].ResultValue = Convert.ToSingle(val.iOpenInterest);

                                    // AddedData is kept in step with Result. If the key is missing
                                    // and the two sizes differ, the gaps are filled with zero
                                    // entries up to Result's count inclusive, and then the value
                                    // is set. If the key is missing but the sizes are equal,
                                    // AddedData is not touched.
                                    if (std.AddedData[std.Study].ContainsKey(iListLocation))
                                    {
                                        std.AddedData[std.Study][iListLocation].ResultValue = Convert.ToSingle(val.iOpenInterest);
                                    }
                                    else if (std.AddedData[std.Study].Count != std.Result[std.Study].Count)
                                    {
                                        for (int j = std.AddedData[std.Study].Count; j <= std.Result[std.Study].Count; j++)
                                        {
                                            try
                                            {
                                                if (!std.AddedData[std.Study].ContainsKey(j))
                                                {
                                                    std.AddedData[std.Study].Add(j, new ResultData(j, Constants.INDICATOR_OPENINT, 0, false, 0));
                                                }
                                            }
                                            catch (Exception ex)
                                            { Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "UpdateOIData () 3 " + SharedMethods.GetExceptionDetails(ex)); }
                                        }
                                        std.AddedData[std.Study][iListLocation].ResultValue = Convert.ToSingle(val.iOpenInterest);
                                    }

                                }

                            }
                            else if (iListLocation >= 0)
                            {
                                // Other studies only overwrite an existing entry at the last bar.
                                // Their Result list is never grown here.
                                if (std.Result[std.Study].Count > iListLocation)
                                {
                                    std.Result[std.Study][iListLocation].GraphLocation = iListLocation;
                                    std.Result[std.Study][iListLocation].Type = Constants.INDICATOR_OPENINT;
                                    std.Result[std.Study][iListLocation].ResultValue = Convert.ToSingle(val.iOpenInterest);
                                }
                            }
                            // Entries whose GraphLocation lies in the visible window, from
                            // StartRange.Location to StartRange.Location + Range - 1.
                            List<ResultData> Arst = std.Result[std.Study].Where(x => x.GraphLocation >= this.RealTimeGraph.Graph.GraphRange.StartRange.Location && x.GraphLocation <= (this.RealTimeGraph.Graph.GraphRange.StartRange.Location + this.RealTimeGraph.Graph.GraphRange.Range - 1)).ToList();
                            if (Arst != null)
                            {
                                if (Arst.Count > 0)
                                {
                                    // The minimum and maximum are taken over the window extended
                                    // by one location. For example, with start 100 and range 50,
                                    // Arst covers 100 to 149, but the minimum and maximum cover
                                    // 100 to 150.
                                    float stValue = std.Result[std.Study].Where(Res => Res.GraphLocation >= this.RealTimeGraph.Graph.GraphRange.StartRange.Location && Res.GraphLocation <= (this.RealTimeGraph.Graph.GraphRange.StartRange.Location + this.RealTimeGraph.Graph.GraphRange.Range)).Min(x => x.ResultValue);
                                    float Value = std.Result[std.Study].Where(Res => Res.GraphLocation >= this.RealTimeGraph.Graph.GraphRange.StartRange.Location && Res.GraphLocation <= (this.RealTimeGraph.Graph.GraphRange.StartRange.Location + this.RealTimeGraph.Graph.GraphRange.Range)).Max(x => x.ResultValue);

                                    // The new value has already been written, so when its bar is
                                    // inside the window this test is true exactly when it equals
                                    // the window's minimum or maximum. In that case the chart is
                                    // flagged for rescaling and repainted.
                                    if (Convert.ToSingle(val.iOpenInterest) <= stValue || Convert.ToSingle(val.iOpenInterest) >= Value)
                                    {
                                        this.DoRescaling = true;
                                        this.Refresh();
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the padding loop end the update here, and no repaint is
                // requested.
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "UpdateOIData () 2  " + SharedMethods.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Updates thePCR data.
        /// </summary>
        /// <param name="val">The val.</param>
        public void UpdatePCRData(float val)
        {
            try
            {
                if (graphInstContainer.ContainsKey(Constants.GDDES_INDICATOR_PCR))
                {
                    IStudy std = (IStudy)graphInstContainer[Constants.GDDES_INDICATOR_PCR].graphMaster;
                    if (std != null)
                    {
                        // Only the last bar's entry is written, with no bounds check or null check
                        // on the graph. If Result is shorter than the bar list, or no real-time
                        // graph exists, the exception is logged and nothing changes. No repaint is
                        // requested.
                        int iListLocation = this.RealTimeGraph.Graph.GraphData.Count - 1;
                        std.Result[std.Study][iListLocation].GraphLocation = iListLocation;
                        std.Result[std.Study][iListLocation].Type = Constants.GDDES_INDICATOR_PCR;
                        std.Result[std.Study][iListLocation].ResultValue = val;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "UpdatePCRData() " + SharedMethods.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Currents the oi data.
        /// </summary>
        /// <param name="std">The STD.</param>
        /// <param name="val">The val.</param>
        public void CurrentOIData(IStudy std, Tick val)
        {
            try
            {
                if (std != null)
                {
                    // Only the open-interest study with a non-null tick is updated.
                    if (std.Study == Constants.INDICATOR_OPENINT && val != null)
                    {
                        int iListLocation = 0;
                        // The current exchange time is formatted as HHMM, converted through
                        // GetExchangeDateTime for this chart's control name, and turned back into
                        // an HHMM integer so it can be compared with the bar timestamps.
                        DateTime dt = StaticMethods.GetExchangeDateTime(this.GraphKey.ControlName, int.Parse(Constants.ExchangeTime.ToString(Constants.TIME_FORMAT_HHMM)));
                        int iTime = int.Parse(dt.ToString(Constants.TIME_FORMAT_HHMM));
                        // If the last bar carries the current minute, its entry is updated.
                        // Otherwise a new entry holding the tick's open interest is appended at
                        // the bar count, one past the last bar. An empty bar list throws here, and
                        // the error is logged.
                        if (this.RealTimeGraph.Graph.GraphData[this.RealTimeGraph.Graph.GraphData.Count - 1].TimeStamp == iTime)
                        {
                            iListLocation = this.RealTimeGraph.Graph.GraphData.Count - 1;
                        }
                        else
                        {
                            iListLocation = this.RealTimeGraph.Graph.GraphData.Count;
                            if (std.Study == Constants.INDICATOR_OHMM || std.Study == Constants.INDICATOR_OHNO || std.Study == Constants.INDICATOR_OHCO)
                            {
                                std.Result[std.Study].Add(new ResultData(iListLocation, Constants.INDICATOR_OPENINT, (float)Convert.ToDouble(val.OpenInterest), false, 0));
                            }
                            else
                            {
                                std.Result[std.Study].Add(new ResultData(iListLocation, Constants.INDICATOR_OPENINT, (float)Convert.ToDouble(val.OpenInterest), false, 0));
                            }

                        }
                        if (std.Study == Constants.INDICATOR_OHMM || std.Study == Constants.INDICATOR_OHNO || std.Study == Constants.INDICATOR_OHCO)
                        {
                            DateTime dtNewTick = val.LastTradedDateTime;
                            // For the three named studies the target bar is found from the tick's
                            // last traded time and trade date. A result one past the last bar is
                            // again moved back onto the last bar.
                            iListLocation = GetListLocation(Convert.ToInt32(dtNewTick.ToString(Constants.TIME_FORMAT_HHMM)), val.tradeDate);
                            iListLocation = ((iListLocation == this.RealTimeGraph.Graph.GraphData.Count) ? (iListLocation - 1) : iListLocation);

                            if (std.Result[std.Study].Count <= iListLocation)
                            {
                                // Padding happens only while Result has fewer entries than there
                                // are bars. It then runs through the bar count inclusive, adding
                                // AddedData keys only where they are missing.
                                if (std.Result[std.Study].Count < this.RealTimeGraph.Graph.GraphData.Count)
                                {
                                    for (int init = std.Result[std.Study].Count; init <= this.RealTimeGraph.Graph.GraphData.Count; init++)
                                    {
                                        if (!std.AddedData[std.Study].ContainsKey(init))
                                        {
                                            std.AddedData[std.Study].Add(init, new ResultData(init, Constants.INDICATOR_OPENINT, 0, false, 0));
                                        }
                                        std.Result[std.Study].Add(new ResultData(init, Constants.INDICATOR_OPENINT, 0, false, 0));
                                    }
                                }
                            }
                            // This check also confirms that Result has an entry for the study. The
                            // other branches index it directly.
                            if (iListLocation >= 0 && std.Result.ContainsKey(std.Study) && iListLocation < std.Result[std.Study].Count)
                            {
                                std.Result[std.Study][iListLocation].GraphLocation = iListLocation;
                                std.Result[std.Study][iListLocation].Type = Constants.INDICATOR_OPENINT;
                                std.Result[std.Study][iListLocation].ResultValue = (float)Convert.ToDouble(val.OpenInterest);

                                // This mirrors the AddedData handling in UpdateOIData. Gaps are
                                // filled up to Result's count inclusive only when the key is
                                // missing and the sizes differ.
                                if (std.AddedData[std.Study].ContainsKey(iListLocation))
                                {
                                    std.AddedData[std.Study][iListLocation].ResultValue = (float)Convert.ToDouble(val.OpenInterest);
                                }
                                else if (std.AddedData[std.Study].Count != std.Result[std.Study].Count)
                                {
                                    for (int j = std.AddedData[std.Study].Count; j <= std.Result[std.Study].Count; j++)
                                    {
                                        try
                                        {
                                            if (!std.AddedData[std.Study].ContainsKey(j))
                                            {
                                                std.AddedData[std.Study].Add(j, new ResultData(j, Constants.INDICATOR_OPENINT, 0, false, 0));
                                            }
                                        }
                                        catch (Exception ex)
                                        { Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "UpdateOIData () 3 " + SharedMethods.GetExceptionDetails(ex)); }
                                    }
                                    std.AddedData[std.Study][iListLocation].ResultValue = (float)Convert.ToDouble(val.OpenInterest);
                                }
                            }
                        }
                        else if (iListLocation >= 0)
                        {
                            // Here iListLocation is either the last bar or the bar count from the
                            // time check above. It is written only if Result already reaches that
                            // index.
                            if (iListLocation < std.Result[std.Study].Count)
                            {
                                std.Result[std.Study][iListLocation].GraphLocation = iListLocation;
                                std.Result[std.Study][iListLocation].Type = Constants.INDICATOR_OPENINT;
                                std.Result[std.Study][iListLocation].ResultValue = (float)Convert.ToDouble(val.OpenInterest);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "CurrentOIData() " + SharedMethods.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Currents the renko data.
        /// </summary>
        /// <param name="name">The name.</param>
        public void CurrentRenkoData(string name)
        {
            try
            {
                // Bricks are built only for updates to the close column. Any other column name is
                // ignored.
                if (name == Constants.GDColumnClose)
                {
                    // The Renko entry is looked up by the key from GetIndicatorKey. If it is
                    // missing, the indexer throws and the error is logged, and a non-Renko entry
                    // gives null and is skipped.
                    RenkoChart RenkoDesigner = this.graphInstContainer[GetIndicatorKey(Constants.HKEY_RENKO).ToString()].graphMaster as RenkoChart;
                    if (RenkoDesigner != null)
                    {
                        // New bricks are added only after the Renko chart already holds at least
                        // one brick. The result of Clone() on the last bar is passed instead of
                        // the bar itself.
                        if (RenkoDesigner.lstRenkoGDI.Count > 0)
                        {
                            RenkoDesigner.CreateRenkoBricks(this.RealTimeGraph.Graph.GraphData.Last().Clone());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "CurrentRenkoData () " + SharedMethods.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Pivot data Subscription
        /// </summary>
        /// <param name="byDFT">If true default thread will be used</param>
        public void PivotDataSubscription(bool byDFT = true)
        {

            try
            {
                // Returns at once when no container entry's graphMaster has the pivots type. If
                // this check throws, for example on a null graphMaster, the outer catch subscribes
                // directly instead.
                if (this.graphInstContainer.Count(x => x.Value.graphMaster.Type == SKTerminologies.Constants.GDDES_INDICATOR_FI_PIVOTS) == 0)
                {
                    return;
                }
                if (byDFT)
                {
                    try
                    {
                        // Subscribe runs on a thread pool thread as a WaitCallback, and the queued
                        // flag is not checked.
                        bool res = ThreadPool.QueueUserWorkItem(Subscribe);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "PivotDataSubscription () 2" + SharedMethods.GetExceptionDetails(ex));
                        // If queuing throws, the subscription runs synchronously on the calling
                        // thread instead.
                        GraphPageSubscribe();
                    }
                }
                else
                {
                    // With byDFT false, subscription always runs synchronously on the calling
                    // thread.
                    GraphPageSubscribe();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, Constants.GRAPHCONTAINER + "PivotDataSubscription () 1" + SharedMethods.GetExceptionDetails(ex));
                // Any other failure in this method also falls back to the synchronous
                // subscription, after logging.
                GraphPageSubscribe();
            }
        }
    }
}
