/*
 * Maintains the cash-segment scrip master and index master for one feed exchange, building them
 * from four kinds of downloads: paired code/parameter string packets, "^&"-separated record
 * strings, structured scrip-detail objects and arrays of DFT cash, company and index records. The
 * three packet parsers stage new scrips in private temporary maps and fold them into the live maps
 * only when the running packet count reaches the announced total, while removals and index
 * additions act on the live maps at once. Each DFT overload writes straight into the live maps
 * while holding the scrip-map lock. Each completed load is written to a binary file, and the
 * loader reads it back from a ".Bak" path, restoring the forward, reverse and index maps.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Cash exchange built on FeedExchange; the reverse symbol map, the completed-record counter
    /// and the download status it uses are inherited members that are updated here.
    /// </summary>
    public class NCExchange : TraderLibrary.FeedExchange
    {
        /// <summary>
        /// Incremented on most record outcomes in the parsers and reported as the third argument of
        /// each completion event.
        /// </summary>
        private int errorCount;
        /// <summary>
        /// Running number of records looked at across calls; only the first DFT overload resets it
        /// to zero.
        /// </summary>
        private int count;
        /// <summary>
        /// Live map from scrip code to scrip; readers and writers in this class lock on the
        /// dictionary itself, except where a whole DFT load holds the lock.
        /// </summary>
        public Dictionary<string, CashScripMaster> DicScripMaster = new Dictionary<string, CashScripMaster>();
        /// <summary>
        /// Target of every serialization; the loader derives its ".Bak" read path from this same
        /// value.
        /// </summary>
        private string serializeFilePath = Tools.FoldersPath.Reference.ApplicationPath + "\\SearchScripMasterCash";
        /// <summary>
        /// Staging map for additions from the packet parsers, keyed by scrip code; merged into the
        /// live map and cleared once the announced total has arrived.
        /// </summary>
        private Dictionary<string, CashScripMaster> Temp_DicScripMaster = new Dictionary<string, CashScripMaster>();
        /// <summary>
        /// Staging map from symbol to scrip code that mirrors the staging scrip map and is merged
        /// into the inherited reverse map at completion.
        /// </summary>
        private Dictionary<string, string> Temp_ReverseScripMaster = new Dictionary<string, string>();
        /// <summary>
        /// Live map from index code to index details; index records change it directly rather than
        /// through staging.
        /// </summary>
        public Dictionary<string, CashIndexMaster> DicCashIndexMaster = new Dictionary<string, CashIndexMaster>();
        /// <summary>
        /// Never filled in this class; it serves as the lock object around the combined index,
        /// group and scrip additions.
        /// </summary>
        public Dictionary<string, CashIndexMaster> tempDicIndexMaster = new Dictionary<string, CashIndexMaster>();
        public Dictionary<string, string> DicIndexgroupMaster = new Dictionary<string, string>();
        /// <summary>
        /// Distinct index group names in the order first seen; written to the serialized file and
        /// restored by the loader.
        /// </summary>
        public List<string> ListIndexgroup = new List<string>();
        public NCExchange()
        {
        }
        public override void ThreadProcessReserved()
        {
        }

        #region Parse Scripmaster
        /// <summary>
        /// Parses one packet in which data[8] holds the total record count, data[9] the count in
        /// this packet and data[10] onward holds code/parameter pairs. Each call adds its count to
        /// the inherited completed counter, so the caller must deliver every packet of one download
        /// before starting another.
        /// </summary>
        public override void ParseScripMasterData(string[] data)
        {
            try
            {
                // A non-numeric count or total throws here and is caught by the outermost handler,
                // so the whole packet is logged and skipped without touching the counter.
                var count = int.Parse(data[9]);
                var totalCount = int.Parse(data[8]);
                // Pairs start at index 10 and take two slots each; for count 3 the loop visits i =
                // 10, 12 and 14 and stops at total 16.
                var j = 10;
                var total = 10 + count * 2;
                ScripMasterCompletedCount += count;
                for (var i = j; i < total; i += 2)
                {
                    try
                    {
                        this.count++;
                        // The parameter string is split on single spaces, and its last token is
                        // the action flag tested below.
                        var parameter = data[i + 1].Split(' ');
                        var scripMaster = new CashScripMaster(ExchangeName, data[i], parameter);
                        // Flag "0" stages an addition and flag "3" removes the code from the live
                        // map immediately; any other flag leaves the maps unchanged.
                        if (parameter[parameter.Length - 1] == "0")
                        {
                            try
                            {
                                // A code or symbol already staged makes Add throw; the catch below
                                // skips the record, but when only the reverse Add fails, the
                                // forward staging entry stays.
                                lock (Temp_DicScripMaster)
                                {
                                    Temp_DicScripMaster.Add(data[i], scripMaster);
                                    Temp_ReverseScripMaster.Add(scripMaster.Symbol, data[i]);
                                    errorCount++;

                                }
                            }
                            catch (Exception)
                            {
                                errorCount++;
                            }
                        }
                        else if (parameter[parameter.Length - 1] == "3")
                        {
                            // Removals bypass staging, so a code removed here can still be written
                            // back at completion if an earlier packet of the same download staged
                            // it.
                            lock (DicScripMaster)
                                DicScripMaster.Remove(data[i]);
                        }
                        else
                            errorCount++;
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        this.RaiseOnLogger(ex.StackTrace + ex.Message);
                    }
                }
                // Progress is the integer percentage of records received; 250 of 1000 gives 25,
                // and a total of zero leaves it at 0.
                try
                {
                    var progress = 0;
                    if (totalCount > 0)
                        progress = (ScripMasterCompletedCount * 100) / totalCount;
                    // Completion needs an exact match, so a running sum that skips past the total
                    // never triggers the merge; otherwise a progress event is raised only while
                    // below 100.
                    if (totalCount == ScripMasterCompletedCount)
                    {
                        // Resetting the counter first lets the next download start counting from
                        // zero.
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            // A code already present in the live map is replaced by the staged
                            // entry.
                            foreach (var item in Temp_DicScripMaster)
                                DicScripMaster[item.Key] = item.Value;
                        }
                        // Clearing the staging map after the merge keeps entries from one download
                        // out of the next.
                        Temp_DicScripMaster.Clear();
                        // Reverse entries use the indexer as well, so a symbol already mapped now
                        // points to the newly staged code.
                        lock (ReverseScripMaster)
                        {
                            foreach (var item in Temp_ReverseScripMaster)
                                ReverseScripMaster[item.Key] = item.Value;
                        }
                        Temp_ReverseScripMaster.Clear();
                        // The status is set before serializing, so listeners see Downloaded before
                        // the file is written and before the completion event.
                        MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloaded;
                        SerializeScripMasterData(serializeFilePath);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, errorCount.ToString());
                    }
                    else if (progress < 100)
                        this.RaiseOnMasterProgress(progress.ToString());
                }
                catch (DivideByZeroException ex)
                {
                    this.RaiseOnLogger(ex.StackTrace + ex.Message);
                }
                catch (Exception ex)
                {
                    this.RaiseOnLogger(ex.StackTrace + ex.Message);
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Writes the live scrip map, index map and group list to the given path with
        /// BinaryFormatter, replacing any existing file.
        /// </summary>
        public override void SerializeScripMasterData(string serializeFilePath)
        {
            try
            {
                // Nothing is written while the NSE feed trade status is Disable, and no log entry
                // records the skip.
                if (Constants.NSEFeedTradeStatus != Constants.TradeStatus.Disable)
                {
                    // Both the scrip map and the index map must be non-empty; a load with scrips
                    // but no indices is logged and not written.
                    if (DicScripMaster.Count > 0 && DicCashIndexMaster.Count > 0)
                    {
                        var scripMasterSerialize = new TraderLibrary.ScripMasterSerialize(DicScripMaster);
                        // A fresh identifier is stamped on every write, and the local and server
                        // versions both take the exchange's current version.
                        scripMasterSerialize.Id = Guid.NewGuid().ToString();
                        scripMasterSerialize.Exchange = this.ExchangeName;
                        scripMasterSerialize.LocalVersion = this.Version;
                        scripMasterSerialize.ServerVersion = this.Version;
                        scripMasterSerialize.DicIndexMasterColl = DicCashIndexMaster;
                        scripMasterSerialize.DicListIndexgroup = ListIndexgroup;
                        // FileMode.Create truncates an existing file, so a failure partway through
                        // serialization can leave a partial file; the catch below only logs it.
                        using (var stream = new FileStream(serializeFilePath, FileMode.Create, FileAccess.Write))
                        {
                            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, scripMasterSerialize);
                            stream.Flush();
                        }
                    }
                    else
                        RaiseOnLogger("Cash Scripmaster not able to serialize correctly... DicScripMaster Count : [" + DicScripMaster.Count.ToString() + "]   DicCashIndexMaster : [" + DicCashIndexMaster.Count.ToString());
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.ToString());
            }
        }

        /// <summary>
        /// Restores the scrip master from disk and returns the deserialized container, or null when
        /// no file exists or any step throws.
        /// </summary>
        public override TraderLibrary.ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                // The argument is overwritten, so the read path always comes from this instance's
                // configured path.
                fileName = serializeFilePath;
                // The configured path has no extension, so ChangeExtension appends one and the
                // file read is the same name ending in ".Bak".
                var scripDataBak = Path.ChangeExtension(fileName, ".Bak");
                if (File.Exists(scripDataBak))
                {
                    using (var stream = new FileStream(scripDataBak, FileMode.Open, FileAccess.Read))
                    {
                        var p_scripMasterSerialize = (TraderLibrary.ScripMasterSerialize)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
                        stream.Flush();
                        // The live map is replaced by the stored collection rather than merged
                        // into it, so entries from before the load are dropped.
                        DicScripMaster = (Dictionary<string, CashScripMaster>)p_scripMasterSerialize.DicMasterColleciton;
                        // When either stored index part is non-null, both live fields are
                        // replaced, so the other one can become null.
                        if (p_scripMasterSerialize.DicIndexMasterColl != null || p_scripMasterSerialize.DicListIndexgroup != null)
                        {
                            DicCashIndexMaster = (Dictionary<string, CashIndexMaster>)p_scripMasterSerialize.DicIndexMasterColl;
                            ListIndexgroup = (List<string>)p_scripMasterSerialize.DicListIndexgroup;
                        }
                        foreach (var item in DicScripMaster)
                        {
                            // The scrip type code is reset to CASH on every loaded entry, so the cached
                            // value of this field is never trusted.
                            item.Value.ScripTypeCode = Constants.CASH;
                            // The reverse map is added to, not replaced; a symbol already present
                            // makes Add throw, sending control to the catch that returns null
                            // after the scrip map has already been swapped.
                            ReverseScripMaster.Add(item.Value.Symbol, item.Key);
                        }
                        if (string.IsNullOrEmpty(p_scripMasterSerialize.Id)
                                ||
                               p_scripMasterSerialize.Id
                               !=
                               Guid.NewGuid().ToString())
                            p_scripMasterSerialize.LocalVersion = 0;
                        // The returned object still holds the stored Id and versions, apart from
                        // the LocalVersion reset just above.
                        return p_scripMasterSerialize;
                    }
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                // Any read or cast failure is only logged, and callers get null just as they do
                // when the file is missing.
                this.RaiseOnLogger(ex.ToString());
                return null;
            }
        }
        #endregion

        #region DotNetInstantMasterDownloder
        /// <summary>
        /// Parses one packet whose fields from index 10 onward are joined back with "|" and then
        /// split into records on "^&amp;". Counts come from data[8] and data[9] as in the older
        /// format, and additions go through the same staging and merge.
        /// </summary>
        public override void ParseScripMasterDataNew(string[] data)
        {
            try
            {
                #region DataConversion
                // The status becomes Downloading on every packet, not only the first, and stays so
                // until the completion branch runs.
                MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloading;
                var count = int.Parse(data[9]);
                var totalCount = int.Parse(data[8]);
                // Joining from index 10 rebuilds the record text; a data array shorter than ten
                // fields makes Join throw, and the outer catch logs it.
                string dataSet = string.Join("|", data, 10, data.Length - 10);
                dataSet = dataSet.TrimStart('|');
                // Any occurrence of the text null anywhere in the joined packet rejects the whole
                // packet before its count is added, so the download cannot reach its total.
                if (dataSet.Contains("null"))
                {
                    RaiseOnLogger("MasterFail:Return a null value from Service");
                    return;
                }
                // Empty pieces between consecutive separators are dropped, so "^&^&" yields no
                // blank record.
                string[] setBoxes = dataSet.Split(new string[] { "^&" }, StringSplitOptions.RemoveEmptyEntries);
                #endregion
                for (var i = 0; i < setBoxes.Length; i++)
                {
                    try
                    {
                        this.count++;
                        // Within a record, field 0 tells the kind, field 1 holds the code and
                        // field 2 holds space-separated attributes whose third token is the action
                        // flag.
                        if (setBoxes[i].Split('|')[0] == "MASTER")
                        {
                            #region FutureMaster
                            var scripMaster = new CashScripMaster(ExchangeName, setBoxes[i]);
                            // The flag is read from the third space-separated token of field 2; a
                            // record with fewer fields or tokens throws IndexOutOfRangeException,
                            // which the handler below logs.
                            if ((setBoxes[i].Split('|')[2].Split(' '))[2] == "0")
                            {
                                try
                                {
                                    lock (Temp_DicScripMaster)
                                    {
                                        // Scrip records are keyed by the code that the constructed
                                        // CashScripMaster reports, not by re-reading field 1.
                                        Temp_DicScripMaster.Add(scripMaster.ScripCode, scripMaster);
                                        Temp_ReverseScripMaster.Add(scripMaster.Symbol, scripMaster.ScripCode);
                                        errorCount++;
                                    }
                                }
                                catch (Exception)
                                {
                                    errorCount++;
                                }
                            }
                            else if ((setBoxes[i].Split('|')[2].Split(' '))[2] == "3")
                            {
                                lock (DicScripMaster)
                                    DicScripMaster.Remove(scripMaster.ScripCode);
                            }
                            else
                                errorCount++;
                            #endregion
                        }

                        else
                        {
                            #region IndexMaster
                            // Any record not tagged MASTER is treated as an index, using the same
                            // flag position.
                            if ((setBoxes[i].Split('|')[2].Split(' '))[2] == "0")
                            {
                                try
                                {

                                    // Both objects are built before the lock, so a record that
                                    // fails to parse changes no map.
                                    var indexMaster = new CashIndexMaster(setBoxes[i]);
                                    var scripMaster = new CashScripMaster(ExchangeName, setBoxes[i]);
                                    lock (tempDicIndexMaster)
                                    {
                                        // The index map is written live while the scrip side is
                                        // staged; a duplicate index code throws here before the
                                        // group and staging updates, so none of them happen.
                                        DicCashIndexMaster.Add(indexMaster.IndexCode, indexMaster);
                                        if (!ListIndexgroup.Contains(indexMaster.IndexGroup))
                                            ListIndexgroup.Add(indexMaster.IndexGroup);
                                        Temp_DicScripMaster.Add(scripMaster.ScripCode, scripMaster);
                                        Temp_ReverseScripMaster.Add(scripMaster.Symbol, scripMaster.ScripCode);
                                        errorCount++;
                                    }
                                }
                                catch (Exception)
                                {
                                    errorCount++;
                                }
                            }
                            else if ((setBoxes[i].Split('|')[2].Split(' '))[2] == "3")
                            {

                                // Index removal uses field 1 of the raw record and touches only
                                // the index map, leaving any scrip entry for that code in place.
                                lock (DicCashIndexMaster)
                                    DicCashIndexMaster.Remove(setBoxes[i].Split('|')[1]);
                            }
                            else
                                errorCount++;
                            #endregion
                        }
                    }
                    catch (IndexOutOfRangeException ex)
                    {
                        errorCount++;
                        this.RaiseOnLogger(ex.StackTrace + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        this.RaiseOnLogger(ex.StackTrace + ex.Message);
                    }
                }
                try
                {
                    var progress = 0;
                    // Unlike the older parser, the count is added after the loop, so a packet
                    // rejected for null text or failing before this point never counts.
                    ScripMasterCompletedCount += count;
                    if (totalCount > 0)
                        progress = (ScripMasterCompletedCount * 100) / totalCount;
                    // Same exact-match completion rule as the older parser; the merge, status
                    // change, serialization and event run once per download.
                    if (totalCount == ScripMasterCompletedCount)
                    {
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (var item in Temp_DicScripMaster)
                                DicScripMaster[item.Key] = item.Value;
                        }
                        Temp_DicScripMaster.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (var item in Temp_ReverseScripMaster)
                                ReverseScripMaster[item.Key] = item.Value;
                        }
                        Temp_ReverseScripMaster.Clear();
                        MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloaded;
                        SerializeScripMasterData(serializeFilePath);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, errorCount.ToString());
                    }
                    else if (progress < 100)
                        this.RaiseOnMasterProgress(progress.ToString());
                }
                catch (DivideByZeroException ex)
                {
                    this.RaiseOnLogger(ex.StackTrace + ex.Message);
                }
                catch (Exception ex)
                {
                    this.RaiseOnLogger(ex.StackTrace + ex.Message);
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Loads a full DFT download in one call: cash scrips first, then company details matched
        /// by symbol, then indices, all while holding the scrip-map lock, followed by a synchronous
        /// write to disk and the completion event.
        /// </summary>
        public void ParseDFTScripMasterData(DFTCashScripMaster[] arrDFTCashScripMaster, DFTCompanyMaster[] arrDFTCompanyMaster, DFTIndicesMaster[] arrDFTInhdicesMaster)
        {
            try
            {
                // Resets the running record count; the error count is not reset here and keeps
                // growing across loads.
                count = 0;
                MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloading;
                // Holding the lock across all three passes keeps readers that also lock on the map
                // from seeing a half-built master.
                lock (DicScripMaster)
                {
                    foreach (DFTCashScripMaster obj in arrDFTCashScripMaster)
                    {
                        // Flag 'N' adds the scrip and any other flag removes it.
                        if (obj.DelDeActFlag == 'N')
                        {
                            CashScripMaster scripMaster = new CashScripMaster();
                            scripMaster.IndexList = obj.IndexString;
                            scripMaster.ScripCode = obj.ScripCode.ToString();
                            scripMaster.ScripTypeCode = Constants.CASH;
                            scripMaster.TickSize = Convert.ToDecimal(obj.TickSize);
                            scripMaster.Symbol = obj.ScripSymbol.Trim();
                            scripMaster.InstType = obj.InstType;
                            scripMaster.CompanyName = string.Empty;
                            scripMaster.SurvIndCode = obj.SurvIndCode;
                            CashScripMaster tempCash = scripMaster;
                            // Additions go straight into the live maps with Add, so a code or
                            // symbol already present throws to the outer catch, which logs it and
                            // skips the rest of the load, serialization and the completion event
                            // included.
                            DicScripMaster.Add(obj.ScripCode.ToString(), tempCash);
                            ReverseScripMaster.Add(obj.ScripSymbol, tempCash.ScripCode.ToString());
                        }
                        else
                        {
                            // Removing a missing code or symbol is harmless, since
                            // Dictionary.Remove just returns false.
                            DicScripMaster.Remove(obj.ScripCode.ToString());
                            ReverseScripMaster.Remove(obj.ScripSymbol);
                        }
                    }

                    // Company details are applied only to scrips that exist after the cash pass;
                    // companies with no matching symbol are ignored silently.
                    foreach (DFTCompanyMaster obj in arrDFTCompanyMaster)
                    {
                        // The match scans every scrip value for each company, comparing trimmed
                        // symbols, so this pass grows with companies times scrips.
                        CashScripMaster cashSriMaster = DicScripMaster.Values.FirstOrDefault<CashScripMaster>(e => e.Symbol == obj.ScripSymbol.Trim());
                        if (cashSriMaster != null)
                        {
                            if (string.IsNullOrEmpty(obj.CompanyName))
                                DicScripMaster[cashSriMaster.ScripCode].CompanyName = string.Empty;
                            else
                                DicScripMaster[cashSriMaster.ScripCode].CompanyName = obj.CompanyName;
                            // Aliases are stored as the comma-separated pieces of the alias text;
                            // a null alias throws and aborts the load through the outer catch.
                            DicScripMaster[cashSriMaster.ScripCode].AliasName = obj.AliasName.Split(',');
                            DicScripMaster[cashSriMaster.ScripCode].AliasName = obj.AliasName.Split(',');
                        }
                    }

                    // Index records use a different flag convention than cash scrips: 'Y' removes
                    // and everything else adds.
                    foreach (DFTIndicesMaster obj in arrDFTInhdicesMaster)
                    {
                        // Removal touches only the index map; a scrip entry added for the same
                        // code stays in the scrip map.
                        if (obj.DelDeactActFlag == 'Y')
                        {
                            lock (DicCashIndexMaster)
                                DicCashIndexMaster.Remove(obj.ScripCode.ToString());
                        }
                        else
                        {
                            #region Index ADD
                            // Each index addition has its own handler, so a duplicate index or
                            // scrip code is logged and the loop moves on to the next index.
                            try
                            {
                                CashIndexMaster indexMaster = new CashIndexMaster();
                                indexMaster.IndexCode = obj.ScripCode.ToString();
                                indexMaster.IndexGroup = obj.GroupName;
                                indexMaster.IndexName = obj.ScripSymbol;
                                CashScripMaster scripMaster = new CashScripMaster();
                                scripMaster.IndexList = Constants.CASH;
                                scripMaster.ScripCode = obj.ScripCode.ToString();
                                scripMaster.ScripTypeCode = Constants.CASH;
                                scripMaster.TickSize = 0;
                                scripMaster.Symbol = obj.ScripSymbol.Trim();
                                scripMaster.InstType = null;
                                scripMaster.CompanyName = string.Empty;
                                // The index entry is added before the scrip entry; if the scrip
                                // code already exists, the index and group stay added while the
                                // scrip Add throws.
                                lock (tempDicIndexMaster)
                                {
                                    DicCashIndexMaster.Add(obj.ScripCode.ToString(), indexMaster);
                                    // Groups are compared case-insensitively here, so "Broad" and
                                    // "BROAD" count as one group.
                                    if (ListIndexgroup.Count(e => e.ToUpper() == indexMaster.IndexGroup.ToUpper()) == 0)
                                        ListIndexgroup.Add(indexMaster.IndexGroup);
                                    DicScripMaster.Add(obj.ScripCode.ToString(), scripMaster);
                                }
                            }
                            catch (Exception ex)
                            {
                                this.RaiseOnLogger("Error In Cash Index ..." + ex.ToString());
                            }
                            #endregion
                        }
                    }
                    // Serialization runs on the calling thread while the lock is still held, so no
                    // other locking writer can change the map during the write.
                    MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloaded;
                    SerializeScripMasterData(serializeFilePath);
                    this.RaiseOnMasterCompleted('S', DicScripMaster.Count, errorCount.ToString());
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.ToString());
            }
        }

        /// <summary>
        /// Loads a DFT download in which cash scrips and indices arrive in one array, told apart by
        /// ScripType. Company details are then applied through the reverse symbol map, and the
        /// write to disk is queued to the thread pool after the lock has done its work. Fixed
        /// progress strings are raised between stages.
        /// </summary>
        public void ParseDFTScripMasterData(DFTCashScripMaster[] arrDFTCashScripMaster, DFTCompanyMaster[] arrDFTCompanyMaster, MasterDownloaderControl downloader)
        {
            try
            {
                this.RaiseOnLogger("Beginning Master Downloading.. .. .. .. .. .. .. .. .. .. ..");
                lock (DicScripMaster)
                {
                    #region Master File Download by DFT's 

                    // The status and the first progress event come before any record is processed,
                    // so listeners see the load start even when the arrays are empty.
                    MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloading;
                    this.RaiseOnMasterProgress("150|0|0");
                    foreach (DFTCashScripMaster obj in arrDFTCashScripMaster)
                    {
                        // ScripType 1 marks a cash scrip, and every other value is handled as an
                        // index record.
                        if (obj.ScripType == 1)
                        {
                            #region Cash ScripMaster

                            if (obj.DelDeActFlag == 'N')
                            {
                                CashScripMaster scripMaster = new CashScripMaster();
                                // A trailing comma is appended to the index string, so "A,B"
                                // becomes "A,B,".
                                scripMaster.IndexList = obj.IndexString + ",";
                                scripMaster.ScripCode = obj.ScripCode.ToString();
                                scripMaster.ScripTypeCode = Constants.CASH;
                                scripMaster.TickSize = Convert.ToDecimal(obj.TickSize);
                                scripMaster.Symbol = obj.ScripSymbol.Trim();
                                scripMaster.InstType = obj.InstType;
                                scripMaster.ScripType = obj.ScripType;
                                scripMaster.CompanyName = string.Empty;
                                scripMaster.Sector = obj.Sector;
                                scripMaster.IndexGroup = obj.IndexGroup;
                                scripMaster.SurvIndCode = obj.SurvIndCode;
                                CashScripMaster tempCash = scripMaster;

                                // As in the other DFT overload, a duplicate code or symbol throws
                                // out of the loop to the outer catch, which ends the whole load
                                // without any later stage or completion event.
                                DicScripMaster.Add(tempCash.ScripCode, tempCash);

                                ReverseScripMaster.Add(scripMaster.Symbol, tempCash.ScripCode);
                            }
                            else
                            {
                                DicScripMaster.Remove(obj.ScripCode.ToString());
                                ReverseScripMaster.Remove(obj.ScripSymbol.Trim());
                            }

                            #endregion
                        }
                        else
                        {
                            // A deactivated index is removed from the index map only, and continue
                            // skips the addition block.
                            if (obj.DelDeActFlag == 'Y')
                            {
                                lock (DicCashIndexMaster)
                                    DicCashIndexMaster.Remove(obj.ScripCode.ToString());
                                continue;
                            }
                            #region Cash Index ADD

                            // Index additions are guarded one at a time, so a duplicate index is
                            // logged without its exception details and the loop continues.
                            try
                            {
                                CashIndexMaster indexMaster = new CashIndexMaster();
                                indexMaster.IndexCode = obj.ScripCode.ToString();
                                indexMaster.IndexGroup = obj.GroupName;
                                indexMaster.IndexName = obj.ScripSymbol.Trim();
                                indexMaster.IndexType = obj.ScripType.ToString();

                                CashScripMaster scripMaster = new CashScripMaster();
                                scripMaster.IndexList = Constants.CASH;
                                scripMaster.ScripCode = obj.ScripCode.ToString();
                                scripMaster.ScripTypeCode = Constants.CASH;
                                scripMaster.TickSize = 0;
                                scripMaster.Symbol = obj.ScripSymbol.Trim();
                                scripMaster.InstType = obj.InstType;
                                scripMaster.ScripType = obj.ScripType;
                                scripMaster.SurvIndCode = obj.SurvIndCode;
                                // Index entries get the default index text as their company name
                                // instead of the empty string used for shares.
                                scripMaster.CompanyName = Global.Constants.DefaultIndex;

                                lock (tempDicIndexMaster)
                                {
                                    // Index entries are keyed by the same code string in both the
                                    // index map and the scrip map, and group names are compared
                                    // case-sensitively here, unlike the other overload.
                                    DicCashIndexMaster.Add(scripMaster.ScripCode, indexMaster);
                                    if (!ListIndexgroup.Contains(indexMaster.IndexGroup))
                                        ListIndexgroup.Add(indexMaster.IndexGroup);

                                    DicScripMaster.Add(scripMaster.ScripCode, scripMaster);
                                    ReverseScripMaster.Add(scripMaster.Symbol, scripMaster.ScripCode);
                                }

                            }
                            catch (Exception)
                            {
                                RaiseOnLogger("Error In Cash Index ...");
                            }
                            #endregion
                        }
                    }
                    this.RaiseOnLogger("Indices are modify completely ..... Total Count : " + DicCashIndexMaster.Count.ToString());
                    // Progress events between stages carry fixed strings instead of computed
                    // percentages.
                    this.RaiseOnMasterProgress("250|0|0");
                    // Each company record is handled in its own try block, so one bad record is
                    // logged and the rest still apply.
                    foreach (DFTCompanyMaster obj in arrDFTCompanyMaster)
                    {
                        try
                        {
                            #region Company Details

                            CashScripMaster cashSriMaster = null;
                            // The company symbol is trimmed in place, because shares were stored
                            // with trimmed symbols.
                            obj.ScripSymbol = obj.ScripSymbol.Trim();
                            // A symbol found in the reverse map whose code is missing from the
                            // forward map is logged, while a symbol absent from the reverse map is
                            // skipped without logging.
                            if (ReverseScripMaster.ContainsKey(obj.ScripSymbol))
                                if (DicScripMaster.ContainsKey(ReverseScripMaster[obj.ScripSymbol]))
                                    cashSriMaster = DicScripMaster[ReverseScripMaster[obj.ScripSymbol]];
                                else
                                    RaiseOnLogger("Unable to find ScripSymbol.. . . Details are..... " + obj.AliasName + ",  scripCode .   " + obj.ScripSymbol);
                            else
                                cashSriMaster = null;

                            #endregion

                            // Every later lookup reuses the reverse map to find the scrip, so a
                            // symbol and its code must still agree in both maps.
                            if (cashSriMaster != null)
                            {
                                if (string.IsNullOrEmpty(obj.CompanyName))
                                    DicScripMaster[ReverseScripMaster[obj.ScripSymbol]].CompanyName = string.Empty;
                                else
                                    DicScripMaster[ReverseScripMaster[obj.ScripSymbol]].CompanyName = obj.CompanyName;

                                obj.AliasName = obj.AliasName.Trim();

                                // An alias containing "_IND" keeps only the text before its first
                                // "_IND" for the alias list; for "ABC,XYZ_IND" the position is 7
                                // and AliasName becomes ["ABC","XYZ"].
                                if (obj.AliasName.Contains("_IND"))
                                {
                                    int pos = obj.AliasName.IndexOf("_IND");
                                    string[] AliasNamen = { obj.AliasName.Substring(0, pos), obj.AliasName.Substring(pos + 3) };
                                    DicScripMaster[ReverseScripMaster[obj.ScripSymbol]].AliasName = AliasNamen[0].Split(',');
                                    DicScripMaster[ReverseScripMaster[obj.ScripSymbol]].DisplayAliasInfo = obj.AliasName;
                                }
                                else
                                {
                                    try
                                    {
                                        if (ReverseScripMaster.ContainsKey(obj.ScripSymbol))
                                            DicScripMaster[cashSriMaster.ScripCode].AliasName = obj.AliasName.Split(',');
                                        else
                                            RaiseOnLogger("Unable to find ScripSymbol.. . . Details are..... " + obj.AliasName + ",  scripCode .   " + obj.ScripSymbol);
                                    }
                                    catch (KeyNotFoundException ex)
                                    {
                                        RaiseOnLogger("Unable to find ScripSymbol.. . . Details are..... " + obj.AliasName + ",  scripCode .   " + obj.ScripSymbol + ex.ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        RaiseOnLogger("Unable to find ScripSymbol.. . . Details are..... " + obj.AliasName + ",  scripCode .   " + obj.ScripSymbol + ex.ToString());
                                    }
                                }
                                // The display text always receives the full trimmed alias,
                                // including any "_IND" part, whichever branch ran.
                                DicScripMaster[ReverseScripMaster[obj.ScripSymbol]].DisplayAliasInfo = obj.AliasName;
                            }
                        }
                        catch (KeyNotFoundException ex)
                        {
                            RaiseOnLogger(ex.ToString() +
                                obj.AliasName + ",  scripCode .   " + obj.ScripSymbol);
                        }
                        catch (Exception ex)
                        {
                            RaiseOnLogger(ex.ToString() +
                                obj.AliasName + ",  scripCode .   " + obj.ScripSymbol);
                        }
                    }

                    #endregion
                    // The status becomes Downloaded before the file is written, because
                    // serialization now runs later on another thread.
                    this.RaiseOnMasterProgress("350|0|0");


                    MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloaded;
                    // The write is skipped only when both arrays are empty; otherwise it is queued
                    // and the completion event fires without waiting for it, so the file may not
                    // exist yet when listeners react.
                    if (arrDFTCashScripMaster.Length != 0 || arrDFTCompanyMaster.Length != 0)
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ParseDFTCompanyMaster));
                    this.RaiseOnMasterProgress("450|0|0");
                    this.RaiseOnMasterCompleted('S', DicScripMaster.Count, errorCount.ToString());
                }

                this.RaiseOnLogger("ScripMaster Deserialized Successfully, DicScripMaster count :");
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.ToString());
            }

        }

        /// <summary>
        /// Thread-pool callback that ignores its state argument and writes the current maps to the
        /// configured path.
        /// </summary>
        private void ParseDFTCompanyMaster(object e)
        {
            SerializeScripMasterData(serializeFilePath);
        }

        /// <summary>
        /// Same flow as the "^&amp;" parser, but records come already split in scripDetail.AllData
        /// and the counts come from SrScpDetails and TotalScpDetails. There is no null-text check,
        /// and the status is not set to Downloading here.
        /// </summary>
        public override void ParseScripMasterDataNewByte(FeedStructures.ScripDetails scripDetail)
        {
            try
            {
                #region DataConversion

                // The packet count is added to the running total after the loop, even when
                // individual records fail.
                int count = scripDetail.SrScpDetails;
                int totalCount = scripDetail.TotalScpDetails;

                #endregion
                // Each record uses the same layout: kind in field 0, code in field 1 and the
                // action flag as the third space-separated token of field 2.
                for (var i = 0; i < scripDetail.AllData.Count; i++)
                {
                    try
                    {
                        this.count++;
                        if (scripDetail.AllData[i].Split('|')[0] == "MASTER")
                        {
                            #region FutureMaster
                            var scripMaster = new CashScripMaster(ExchangeName, scripDetail.AllData[i]);
                            if ((scripDetail.AllData[i].Split('|')[2].Split(' '))[2] == "0")
                            {
                                try
                                {
                                    lock (Temp_DicScripMaster)
                                    {
                                        // Staged scrips are keyed by field 1 of the raw record
                                        // rather than by the constructed object's code.
                                        Temp_DicScripMaster.Add(scripDetail.AllData[i].Split('|')[1], scripMaster);
                                        Temp_ReverseScripMaster.Add(scripMaster.Symbol, scripDetail.AllData[i].Split('|')[1]);
                                        errorCount++;
                                    }
                                }
                                catch (Exception)
                                {
                                    errorCount++;
                                }
                            }
                            else if ((scripDetail.AllData[i].Split('|')[2].Split(' '))[2] == "3")
                            {
                                lock (DicScripMaster)
                                {
                                    // Removal uses the constructed object's code, so it matches
                                    // the addition key only when that code equals field 1.
                                    DicScripMaster.Remove(scripMaster.ScripCode);
                                }
                            }
                            else
                                errorCount++;
                            #endregion
                        }
                        else
                        {
                            #region IndexMaster
                            // Index records stage a scrip entry but add no reverse symbol entry,
                            // so their symbols cannot be looked up through the reverse map after
                            // the merge.
                            if ((scripDetail.AllData[i].Split('|')[2].Split(' '))[2] == "0")
                            {
                                try
                                {

                                    var indexMaster = new CashIndexMaster(scripDetail.AllData[i]);
                                    var scripMaster = new CashScripMaster(ExchangeName, scripDetail.AllData[i]);
                                    lock (tempDicIndexMaster)
                                    {
                                        // A duplicate index code throws before the group and
                                        // staging updates, and the catch skips the record.
                                        DicCashIndexMaster.Add(scripDetail.AllData[i].Split('|')[1], indexMaster);
                                        if (!ListIndexgroup.Contains(indexMaster.IndexGroup))
                                            ListIndexgroup.Add(indexMaster.IndexGroup);

                                        Temp_DicScripMaster.Add(scripDetail.AllData[i].Split('|')[1], scripMaster);
                                        errorCount++;
                                    }
                                }
                                catch (Exception)
                                {
                                    errorCount++;
                                }
                            }
                            else if ((scripDetail.AllData[i].Split('|')[2].Split(' '))[2] == "3")
                            {
                                lock (DicCashIndexMaster)
                                {
                                    DicCashIndexMaster.Remove(scripDetail.AllData[i].Split('|')[1]);
                                }
                            }
                            else
                                errorCount++;
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        this.RaiseOnLogger(ex.StackTrace + ex.Message);
                    }
                }
                try
                {
                    var progress = 0;
                    ScripMasterCompletedCount += count;
                    if (totalCount > 0)
                        progress = (ScripMasterCompletedCount * 100) / totalCount;
                    // Completion again needs the running sum to equal the total exactly, after
                    // which staging is merged, cleared, written to disk and announced.
                    if (totalCount == ScripMasterCompletedCount)
                    {
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (var item in Temp_DicScripMaster)
                                DicScripMaster[item.Key] = item.Value;
                        }
                        Temp_DicScripMaster.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (var item in Temp_ReverseScripMaster)
                                ReverseScripMaster[item.Key] = item.Value;
                        }
                        Temp_ReverseScripMaster.Clear();
                        MasterDownloadStatus = Global.Constants.ScripMasterStatus.Downloaded;
                        SerializeScripMasterData(serializeFilePath);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, errorCount.ToString());
                    }
                    else if (progress < 100)
                        this.RaiseOnMasterProgress(progress.ToString());
                }
                catch (DivideByZeroException ex)
                {
                    this.RaiseOnLogger(ex.StackTrace + ex.Message);
                }
                catch (Exception ex)
                {
                    this.RaiseOnLogger(ex.StackTrace + ex.Message);
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.StackTrace + ex.Message);
            }
        }
        #endregion
    }
}
