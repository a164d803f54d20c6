/*
 * Builds the peer-comparison table for a scrip, keeps the peer list up to date from feed records,
 * and sends two RM limit-report requests. GetPeersView reads the peer list in LstPeerStocks and
 * the rows of ff, then rebuilds the shared table fg under its lock, with one row per scrip and a
 * pair of NSE/BSE columns for each active entry of ex. AddPeersViewData is the feed side: it adds
 * and removes entries in LstPeerStocks, records the latest feed stamp in eh, and writes both to
 * XML files under the Cache folder. The two RM methods build an RmCustselectReq and pass its text
 * to dv; the second does so only when fs holds the given name. The remaining methods are small
 * lookups over locked collections and forwarding calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Shapes;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
	#region IStockBoardCore
	public partial class StockViewCoreData : Notifier, IDisposable
    {
        /// <summary>
        /// Returns fg refilled for scripCode, or null in any of these cases: scripCode is 0, ff has
        /// no row whose ParentScripCode is scripCode, the derived column number is not positive, no
        /// source row matches, or anything throws. The returned object is the shared fg itself, so
        /// a later call clears and refills what an earlier caller holds.
        /// </summary>
        public DataTable GetPeersView(int scripCode)
        {
            try
            {
                if (scripCode == 0)
                {
                    return null;
                }
                // The table is cleared before the checks below, so every null return after this
                // point leaves fg empty rather than still showing the previous scrip's peers.
                lock (this.fg)
                {
                    this.fg.Rows.Clear();
                    this.fg.Columns.Clear();
                }
                // Peers are matched by their stored parent code; StockViewPeers.ScripCode is a
                // string, which is why the later lookups compare codes as text.
                var peers = LstPeerStocks.Where(scripMaster => scripMaster.ParentScripCode == scripCode).ToList();
                if (peers == null)
                    return null;
                int colnoNSE = 0, colnoBSE = 0;
                // Both sides are compared as text, and the ScripCode values of the matching rows
                // become the candidates for the column number.
                IEnumerable<int> matchingScripCodes = this.ff.AsEnumerable()
                    .Where(dr => dr["ParentScripCode"].ToString() == scripCode.ToString())
                    .Select(dr => Convert.ToInt32(dr["ScripCode"].ToString()));
                if (matchingScripCodes == null || matchingScripCodes.Count() == 0)
                {
                    return null;
                }
                // The largest matching ScripCode becomes the NSE column number and the next
                // integer the BSE one; for example, matches 5 and 7 give colnoNSE 7 and colnoBSE
                // 8.
                colnoNSE = matchingScripCodes.Max();
                if (colnoNSE > 0)
                {
                    colnoBSE = colnoNSE + 1;
                }
                else
                    return null;
                // ssv is looked up for SelectedScripCode, not for scripCode. Its code is added to
                // the filter so that the selected scrip's own rows are fetched along with the
                // peers.
                StockViewScripDetail ssv = GetScripDetails(SelectedScripCode);
                var lstscripcodes = peers.Select(x => x.ScripCode).ToList();
                if (ssv != null)
                {
                    lstscripcodes.Add(ssv.ScripCode);
                }

                StringBuilder strs = new StringBuilder();
                // For colnoNSE 7 and codes 202, 203 and 101, the filter reads "ColNo in (7,8) and
                // ScripCode in (202,203,101)"; the codes go in unquoted, and the result is sorted
                // by ScripCode.
                strs.Append("ColNo in (" + colnoNSE.ToString() + "," + colnoBSE.ToString() + ") and ");
                strs.Append("ScripCode in (" + string.Join(",", lstscripcodes) + ")");
                var rowtoCopy = ff.Select(strs.ToString(), "ScripCode");
                if (rowtoCopy.Count() == 0)
                    return null;

                // The table is locked while it is cleared and filled, so a concurrent call cannot
                // clear or mix into a fill in progress.
                lock (this.fg)
                {
                    this.fg.Rows.Clear();
                    this.fg.Columns.Clear();
                    // The fills below write NSE values to even column indices from 4 and BSE
                    // values to odd indices from 5, which matches the order in which the loop
                    // after I() appends each pair.
                    I();
                    foreach (var fDt in ex)
                    {
                        if (fDt.IsActive)
                        {
                            // Each active entry adds its NSE column and then its BSE column, so
                            // the two alternate; caption "Price" with colnoNSE 7 gives
                            // "Price_7$NSE" and "Price_8$BSE". The Contains checks stop a repeated
                            // caption from adding a second column of the same name.
                            string colName = fDt.ColumnCaption + "_" + colnoNSE.ToString() + "$NSE";
                            string colNameBSE = fDt.ColumnCaption + "_" + colnoBSE.ToString() + "$BSE";

                            if (!fg.Columns.Contains(colName))
                            {
                                fg.Columns.Add(colName, typeof(string));
                            }
                            if (!fg.Columns.Contains(colNameBSE))
                            {
                                fg.Columns.Add(colNameBSE, typeof(string));
                            }
                        }
                    }

                    DataRow peerRow = null;
                    // The first pass handles the rows of scripCode itself, so its row is inserted
                    // into fg before any peer row.
                    var parentRows = rowtoCopy.Where(dr => Convert.ToInt32(dr["ScripCode"].ToString()) == scripCode).ToList();
                    if (parentRows != null)
                    {
                        for (int rowIndex = 0; rowIndex < parentRows.Count(); rowIndex++)
                        {
                            DataRow row = parentRows[rowIndex];
                            // A second source row for the same scrip, such as its row for the
                            // other ColNo, reuses the row created by the first instead of adding
                            // another.
                            if (fg.AsEnumerable().Any(r => r["ScripCode"].ToString() == parentRows[rowIndex]["ScripCode"].ToString()))
                            {
                                string existingCode = Convert.ToString(row["ScripCode"].ToString());
                                int existingIndex = fg.Rows.IndexOf(fg.Select("ScripCode = '" + existingCode + "'").FirstOrDefault());
                                peerRow = fg.Rows[existingIndex];
                            }
                            else
                            {
                                peerRow = fg.NewRow();
                                peerRow["ScripCode"] = Convert.ToInt32(row["ScripCode"]);
                                peerRow["ScripName"] = row["ScripName"].ToString();
                                // SegmentName holds ssv.OPTION formatted with "#.0", so 12.34
                                // becomes "12.3" and 0 becomes ".0"; ssv here still belongs to
                                // SelectedScripCode.
                                float a = ssv == null ? 0 : ssv.OPTION;
                                peerRow["SegmentName"] = a.ToString("#.0");
                                peerRow["Exchange"] = row["Exchange"].ToString();
                                fg.Rows.Add(peerRow);
                            }

                            // A row flagged IsParent with the NSE column number fills the
                            // even-index NSE columns, and a row not flagged IsParent with the BSE
                            // number fills the odd-index BSE columns. Any other combination leaves
                            // the row's values unset.
                            if ((bool)row["IsParent"] && Convert.ToInt32(row["ColNo"].ToString()) == colnoNSE)
                            {
                                for (int i = 4; i < fg.Columns.Count; i += 2)
                                {
                                    // The source column is the target name up to '$', so
                                    // "Price_7$NSE" takes ff's "Price_7" value.
                                    peerRow[i] = row[fg.Columns[i].ToString().Split('$')[0]];
                                }
                                continue;
                            }
                            if (!(bool)row["IsParent"] && Convert.ToInt32(row["ColNo"].ToString()) == colnoBSE)
                            {
                                for (int i = 5; i < fg.Columns.Count; i += 2)
                                {
                                    peerRow[i] = row[fg.Columns[i].ToString().Split('$')[0]];
                                }
                            }
                        }
                    }

                    // The second pass covers peer rows. Rows whose ScripCode is not in the peer
                    // list are skipped, which includes scripCode's own rows unless it is listed as
                    // its own peer.
                    for (int rowIndex = 0; rowIndex < rowtoCopy.Count(); rowIndex++)
                    {
                        DataRow row = rowtoCopy[rowIndex];
                        if (!peers.Any(p => p.ScripCode == rowtoCopy[rowIndex]["ScripCode"].ToString()))
                        {
                            continue;
                        }
                        // This new row is thrown away when an existing row for the same scrip is
                        // found below.
                        peerRow = fg.NewRow();
                        if (fg.AsEnumerable().Any(r => r["ScripCode"].ToString() == rowtoCopy[rowIndex]["ScripCode"].ToString()))
                        {
                            int existingCode = Convert.ToInt32(row["ScripCode"]);
                            int existingIndex = fg.Rows.IndexOf(fg.Select("ScripCode = '" + existingCode.ToString() + "'").FirstOrDefault());
                            peerRow = fg.Rows[existingIndex];
                            // For an existing row, only the matching NSE or BSE half is written.
                            // The BSE check comes first here, the reverse of the first pass, with
                            // the same effect because the two conditions exclude each other.
                            if (!(bool)row["IsParent"] && Convert.ToInt32(row["ColNo"].ToString()) == colnoBSE)
                            {
                                for (int i = 5; i < fg.Columns.Count; i += 2)
                                {
                                    peerRow[i] = row[fg.Columns[i].ToString().Split('$')[0]];
                                }
                                continue;
                            }
                            if ((bool)row["IsParent"] && Convert.ToInt32(row["ColNo"].ToString()) == colnoNSE)
                            {
                                for (int i = 4; i < fg.Columns.Count; i += 2)
                                {
                                    peerRow[i] = row[fg.Columns[i].ToString().Split('$')[0]];
                                }
                            }
                        }
                        else
                        {
                            int scpcode = Convert.ToInt32(row["ScripCode"]);
                            peerRow["ScripCode"] = scpcode;
                            peerRow["ScripName"] = row["ScripName"].ToString();
                            // ssv is reassigned to each peer's own details, so each new peer row's
                            // SegmentName shows that peer's OPTION.
                            ssv = GetScripDetails(scpcode);
                            float b = ssv == null ? 0 : ssv.OPTION;
                            peerRow["SegmentName"] = b.ToString("#.0");
                            peerRow["Exchange"] = row["Exchange"].ToString();

                            // The new row is added to fg only when one of these two conditions
                            // matches; a new peer row meeting neither is dropped.
                            if ((bool)row["IsParent"] && Convert.ToInt32(row["ColNo"].ToString()) == colnoNSE)
                            {
                                for (int i = 4; i < fg.Columns.Count; i += 2)
                                {
                                    peerRow[i] = row[fg.Columns[i].ToString().Split('$')[0]];
                                }
                                fg.Rows.Add(peerRow);
                                continue;
                            }
                            if (!(bool)row["IsParent"] && Convert.ToInt32(row["ColNo"].ToString()) == colnoBSE)
                            {
                                for (int i = 5; i < fg.Columns.Count; i += 2)
                                {
                                    peerRow[i] = row[fg.Columns[i].ToString().Split('$')[0]];
                                }
                                fg.Rows.Add(peerRow);
                            }
                        }
                    }
                }
                // Listeners are notified after the lock is released, once the table is complete.
                RaiseSendPropertyChanged(eStockViewFeed.PeerComparison, true);
                return this.fg;
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the method then falls through to return null.
                GeneralEvents.Reference.OnLogMessage("StockViewCoreData; GetPeersView Failed; Detailed Error - ", ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// Applies a batch of peer-feed records to LstPeerStocks, then saves the feed stamp and the
        /// whole list. Each record is an optional "stamp^" prefix followed by "parent|name|add
        /// list|remove list". For example, "17^101|ABC|202,203|204" adds peers 202 and 203 under
        /// parent 101, both named "ABC", and removes peer 204 of 101.
        /// </summary>
        public void AddPeersViewData(List<string> dataTemp)
        {

            try
            {
                // A batch rejected by IsInvalidFeedData changes nothing and is not saved.
                if (IsInvalidFeedData(Constants.TradeRequestTranCode.StockPeers, dataTemp))
                {
                    return;
                }
                bool isSelectedStockData = false;
                // Holds the stamp of the last record that carried one, or 0 if none did; only this
                // single value is stored.
                long _updatedStamp = 0;
                for (int j = 0; j < dataTemp.Count; j++)
                {
                    StockViewPeers stockData = null;
                    string dataRecord = null;
                    if (dataTemp[j].Contains("^"))
                    {
                        string[] data = dataTemp[j].Split('^');
                        _updatedStamp = Convert.ToInt64(data[0]);
                        dataRecord = data[1];
                    }
                    else
                    {
                        dataRecord = dataTemp[j];
                    }
                    string[] dataFields = dataRecord.Split('|');

                    // A record whose first field is not an integer throws. The catch then skips
                    // the rest of the batch and the saving, so records already applied stay in
                    // memory but are not written to the files.
                    int recScripCode = Convert.ToInt32(dataFields[0]);

                    string ssCode = dataFields[1];
                    // Set once any record's parent is the selected scrip; this is the only case in
                    // which G() runs at the end.
                    if (!isSelectedStockData && recScripCode == SelectedScripCode)
                    {
                        isSelectedStockData = true;
                    }
                    if (dataFields.Length >= 3)
                    {
                        var peers = dataFields[2].Split(',');
                        if (peers.Length > 0)
                        {
                            foreach (var peer in peers)
                            {
                                var elem = peer;
                                // Empty items, such as those from "202,,203" or a trailing comma,
                                // are skipped.
                                if (string.IsNullOrEmpty(elem))
                                    continue;
                                // A (code, parent) pair that is already present is not added
                                // again, so replaying the same record leaves the list unchanged.
                                stockData = LstPeerStocks.FirstOrDefault(s => s.ScripCode == elem && s.ParentScripCode == recScripCode);
                                if (stockData == null)
                                {
                                    stockData = new StockViewPeers();
                                    stockData.ParentScripCode = recScripCode;
                                    // Every new peer takes the record's second field as its
                                    // ScripName, so all peers added by one record carry the same
                                    // text.
                                    stockData.ScripName = ssCode;
                                    stockData.ScripCode = elem;
                                    LstPeerStocks.Add(stockData);
                                }
                            }
                        }
                    }
                    // Removals run after additions within a record, so a code that appears in both
                    // lists ends up absent. Only the first match is removed; the check above
                    // already keeps each pair unique.
                    if (dataFields.Length >= 4)
                    {
                        var ParentScripCode = dataFields[3].Split(',');

                        if (ParentScripCode.Length != 0)
                        {
                            foreach (var parScrip in ParentScripCode)
                            {
                                var elem = parScrip;
                                stockData = LstPeerStocks.FirstOrDefault(s => s.ScripCode == elem && s.ParentScripCode == recScripCode);
                                if (stockData != null)
                                {
                                    LstPeerStocks.Remove(stockData);
                                }
                            }
                        }
                    }
                }
                if (eh.ContainsKey(Constants.TradeRequestTranCode.StockPeers))
                {
                    // The stamp is written even when no record carried one, and in that case it
                    // becomes 0.
                    eh[Constants.TradeRequestTranCode.StockPeers] = _updatedStamp;
                }
                else
                {
                    eh.Add(Constants.TradeRequestTranCode.StockPeers, _updatedStamp);
                }
                // Both files are rewritten in full on every accepted batch, at paths relative to
                // the application's startup folder.
                Serializer.Serialize<Dictionary<Constants.TradeRequestTranCode, long>>(eh, System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Cache/LastTimeStamps.xml"));
                Serializer.Serialize<List<StockViewPeers>>(LstPeerStocks, System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Cache/PeerStocks.xml"));

                if (isSelectedStockData)
                {
                    G();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("StockViewCoreData; AddPeersViewData Failed; Detailed Error - ", ex.ToString());
            }
        }
        /// <summary>
        /// Returns a new list of the non-empty ScripCode values in _scripmaster, taken under its
        /// lock so callers get a snapshot they can use without locking.
        /// </summary>
        public List<string> FetchScripDetails()
        {
            lock (this._scripmaster)
            {
                return this._scripmaster.Where(s => !string.IsNullOrEmpty(s.ScripCode)).Select(s => s.ScripCode).ToList();
            }

        }
        /// <summary>
        /// Returns true only when some entry in _scripdetails has exactly this ScripCode, using
        /// case-sensitive string equality; an exception is logged and gives false.
        /// </summary>
        internal bool DoesScripExists(string ScripCode)
        {
            try
            {
                lock (this._scripdetails)
                {
                    return this._scripdetails.Any(s => s.ScripCode == ScripCode);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(this, ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Calls dx only when it is set; an exception thrown inside it is logged and not passed to
        /// the caller.
        /// </summary>
        public void RaiseStockBoard()
        {
            try
            {
                if (dx != null)
                {
                    dx();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, ex.ToString());                
            }
        }

        /// <summary>
        /// Forwards the item's code and headline, with the News tab, to RaiseDetailScrip; a null
        /// item throws inside the try and is only logged.
        /// </summary>
        public void GetSelectedNews(NewsView s)
        {
            try
            {
                int scripCode = s.ScripCode;
                string headLine = s.Headline;
                RaiseDetailScrip(scripCode, headLine, eCompanyTab.News);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("NewsListing; GetSelectedNews Failed; Detailed Error - ", ex.ToString());
            }
        }

        /// <summary>
        /// Sends the default request with SelectedTab "MON" and a trailing code of 0, clearing fs
        /// before sending.
        /// </summary>
        public void ProcessRmCustselectionreq()
        {
            try
            {
                            Pelralix.TradeTiger.Global.OrderReportHeader MsgHeader = new Pelralix.TradeTiger.Global.OrderReportHeader();
                            MsgHeader.CustID = Convert.ToString(Pelralix.TradeTiger.Global.Constants.SessionID);
                            MsgHeader.TransactionCode = "1152";
                            // MessageLength is built by joining text, not by measuring the
                            // message: "1152" + "2696" + "0" gives "115226960".
                            MsgHeader.MessageLength = Convert.ToString(MsgHeader.TransactionCode) + "2696" + "0";
                            MsgHeader.Filler1 = "";
                            MsgHeader.Filler2 = "0";
                            MsgHeader.ErrorCode = "0";
                            MsgHeader.MessageDescription = "";
                            MsgHeader.Filler3 = "2";

                            RmCustselectReq cOrder = new RmCustselectReq();

                            cOrder.Header = MsgHeader;
                            cOrder.UniqueID = Convert.ToString(TimeStamp.Now);
                            cOrder.BalanceDiplayType = "MON";
                            cOrder.ClientID = "";
                            cOrder.FilterDetails = "";
                            cOrder.SelectedTab = "MON";

                // Once fs is cleared, ProcessRMSelectedCustDPRequest finds no key for any name and
                // only clears the grid until fs is filled again.
                fs.Clear();
                if (dv != null)
                {
                    dv(Constants.TradeRequestTranCode.RMLimitReport, cOrder.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, "ProcessRmCustselectionreq Failed; Detailed Error: " + ex.Message + " " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Sends a request for scripName only when it is a key of fs; otherwise it only clears the
        /// grid on the UI thread and sends nothing. Nothing at all happens while
        /// Constants.IsTerminalLocked is set.
        /// </summary>
        public void ProcessRMSelectedCustDPRequest(int scripCode, string scripName, bool isClear = true)
        {
            try
            {
                if(Constants.IsTerminalLocked)
                {
                    return;
                }
                if (!string.IsNullOrEmpty(scripName) && fs.ContainsKey(scripName.ToString()))
                {
                        if (isClear)
                        {
                            bool isToContinue = true;
                            // Dispatcher.Invoke runs the delegate on the UI thread and waits for
                            // it to finish, so isToContinue is set before it is read; a false
                            // result aborts without sending.
                            Utility.WPFParent.Dispatcher.Invoke(new Action(() =>
                            {
                                isToContinue = UCBaseViewer.DataGridClear();
                            }));


                            if (!isToContinue)
                            {
                                return;
                            }
                        }

                        Pelralix.TradeTiger.Global.OrderReportHeader MsgHeader = new Pelralix.TradeTiger.Global.OrderReportHeader();
                        MsgHeader.CustID = Convert.ToString(Pelralix.TradeTiger.Global.Constants.SessionID);
                        MsgHeader.TransactionCode = "1152";
                        if (string.IsNullOrEmpty(scripName))
                        {
                            MsgHeader.MessageLength = Convert.ToString(MsgHeader.TransactionCode) + "2696" + scripCode;
                        }
                        else 
                        {
                            // scripCode is used only here, appended as text to MessageLength:
                            // scripCode 5 gives "115226965".
                            MsgHeader.MessageLength = Convert.ToString(MsgHeader.TransactionCode) + "2696" + scripCode;
                        }

                        MsgHeader.Filler1 = "";
                        MsgHeader.Filler2 = "0";
                        MsgHeader.ErrorCode = "0";
                        MsgHeader.MessageDescription = "";
                        MsgHeader.Filler3 = "2";

                        RmCustselectReq cOrder = new RmCustselectReq();

                        cOrder.Header = MsgHeader;
                        cOrder.UniqueID = Convert.ToString(TimeStamp.Now);
                        cOrder.BalanceDiplayType = "MON";
                        cOrder.ClientID = "";
                        cOrder.FilterDetails = "";

                        if (!String.IsNullOrEmpty(scripName) && fs.ContainsKey(scripName.ToString()))
                        {
                            // SelectedTab is the value stored in fs under scripName, so fs decides
                            // which tab the request asks for.
                            cOrder.SelectedTab = fs[scripName.ToString()];
                        }
                        else
                        {
                            cOrder.SelectedTab = "MON";
                        }

                        if (dv != null)
                        {
                            dv(Constants.TradeRequestTranCode.RMLimitReport, cOrder.ToString());
                        }
                        return;
                }
                // DataGridClear's result is ignored here, since no request follows.
                Utility.WPFParent.Dispatcher.Invoke(new Action(() =>
                 {
                     UCBaseViewer.DataGridClear();
                 }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, "ProcessRMSelectedCustDPRequest Failed; Detailed Error: " + ex.Message + " " + ex.StackTrace);
            }
        }

    }
	#endregion
}
