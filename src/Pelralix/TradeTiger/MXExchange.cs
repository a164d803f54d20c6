/*
 * Keeps the MX exchange's scrip master, a dictionary from scrip code to CommScripMaster plus a
 * name-to-code reverse map, and fills it from downloaded master data in four forms: tokenised
 * string packets, '$'-joined typed records, ScripDetails byte batches and structured commodity
 * lists. The three packet parsers stage new scrips in temporary dictionaries and add each batch's
 * count to ScripMasterCompletedCount; once that total equals the announced total, they collect the
 * NSE index scrips, merge the staging maps into the live ones, clear them, save the master to disk
 * and raise the completion event. Until then each packet only raises a progress percentage.
 * Deletions go straight to the live map, not through staging. The commodity-list path writes to
 * the live maps directly after removing the symbol and expiry pairs it is about to reload, and a
 * saved master can be read back with DeSerializeScripMasterData.
 */
using FeedStructures;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ScripMasterDownloader;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Pelralix.TradeTiger.ScripMasterDownloader;

    public class MXExchange : FeedExchange
    {
        /// <summary>
        /// Live map from scrip code to master record; also the lock object for staging and deletes,
        /// and the source of the saved file.
        /// </summary>
        public Dictionary<string, CommScripMaster> DicScripMaster = new Dictionary<string, CommScripMaster>();
        /// <summary>
        /// Staging map filled across packets and merged into DicScripMaster only when the last
        /// packet arrives, so the live map is never half loaded.
        /// </summary>
        private Dictionary<string, CommScripMaster> TempDicScripMaster = new Dictionary<string, CommScripMaster>();
        /// <summary>
        /// Staging map from scrip name to code, merged into ReverseScripMaster together with
        /// TempDicScripMaster.
        /// </summary>
        private Dictionary<string, string> TempReverseScripMaster = new Dictionary<string, string>();
        /// <summary>
        /// Index masters keyed by index name; filled directly by "I" records in
        /// ParseScripMasterDataNew, not through staging.
        /// </summary>
        public Dictionary<string, CashIndexMaster> DicMXIndexMaster = new Dictionary<string, CashIndexMaster>();
        /// <summary>
        /// Used only as the lock object while index records are added.
        /// </summary>
        public Dictionary<string, CashIndexMaster> tempDicMXIndexMaster = new Dictionary<string, CashIndexMaster>();
        /// <summary>
        /// Counts every record handled, whether added, deleted, skipped or failed; it is reported
        /// with the completion event and is not reset in this class, so it grows across downloads.
        /// </summary>
        private int processedScripCount;

        /// <summary>
        /// File the completed master is written to; DeSerializeScripMasterData reads this path with
        /// ".db" added.
        /// </summary>
        string serializeScripmasterNewNameFilePath = FoldersPath.Reference.ScripMasterFolderPath + @"\SCN_Scripmaster_New";

        public MXExchange()
            : base()
        {
        }

        /// <summary>
        /// Does nothing for this exchange.
        /// </summary>
        public override void ThreadProcessReserved()
        {
        }

        /// <summary>
        /// The codes of the scrips named under the NSE index masters (NSE_EQ, NSE_FO, NSE_CUR, NSE_COM), gathered
        /// when a master download completes.
        /// </summary>
        public List<string> NSEIndexArray = new List<string>();

        /// <summary>
        /// Adds to NSEIndexArray the codes of the downloaded scrips whose names begin with the index master's
        /// prefix (its symbol and "_").
        /// </summary>
        private void AddScripsToNSEIndexArray(CommScripMaster indexMaster, string prefix)
        {
            // Scans the staging map, so this must run before TempDicScripMaster is merged and
            // cleared.
            foreach (KeyValuePair<string, CommScripMaster> scrip in TempDicScripMaster)
            {
                // Null names are skipped, and the Contains check keeps a code from being listed
                // twice when several index masters share a prefix or a download repeats.
                if (scrip.Value.ScripName != null && scrip.Value.ScripName.StartsWith(prefix) && !NSEIndexArray.Contains(scrip.Key))
                    NSEIndexArray.Add(scrip.Key);
            }
        }

        #region ScripMaster
        /// <summary>
        /// Parses one string packet of the scrip master: the announced total is in data[8], this
        /// packet's count in data[9], and from data[10] come (code, fields) pairs, the fields
        /// separated by spaces with an action flag as the last field.
        /// </summary>
        public override void ParseScripMasterData(string[] data)
        {
            try
            {
                // Convert.ToInt32 throws on a non-numeric header; the outer catch logs it and the
                // whole packet is dropped without changing the counters.
                int expectedCount = Convert.ToInt32(data[9]);
                int currentCount = Convert.ToInt32(data[8]);

                int startIndex = 10;
                // Two slots per scrip: with data[9] = 3 the loop reads the pairs at 10/11, 12/13
                // and 14/15 and stops at 16.
                int endIndex = 10 + (expectedCount * 2);
                // Adds before parsing, so a record that fails still counts towards the completion
                // total.
                ScripMasterCompletedCount += expectedCount;

                for (int index = startIndex; index < endIndex; index = index + 2)
                {
                    try
                    {
                        string[] dataArray = data[index + 1].Split(' ');
                        CommScripMaster objMaster = new CommScripMaster("MX", data[index], dataArray);

                        // A last field of "F" stages the scrip and "D" deletes it; any other flag
                        // is only counted.
                        if (dataArray[dataArray.Length - 1] == "F")
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    // A duplicate code makes Add throw; the catch below counts it
                                    // and goes on. If only the name Add throws, the code entry
                                    // stays staged without its reverse entry.
                                    TempDicScripMaster.Add(data[index], objMaster);
                                    TempReverseScripMaster.Add(objMaster.ScripName, data[index]);
                                    processedScripCount++;
                                }
                            }
                            catch (Exception)
                            {
                                processedScripCount++;
                            }

                            continue;
                        }
                        else if (dataArray[dataArray.Length - 1] == "D")
                        {
                            // Deletion hits the live map at once, while additions wait for the
                            // end, so a code deleted here and staged in the same download is
                            // present again after the merge.
                            lock (DicScripMaster)
                            {
                                bool status = DicScripMaster.Remove(data[index]);
                                processedScripCount++;
                            }

                            continue;
                        }
                        // Counted only; the record is not stored.
                        processedScripCount++;
                    }
                    catch (Exception ex)
                    {
                        processedScripCount++;
                        this.RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    int percentage = 0;
                    // Percentage is computed only with a positive total; with 500 announced and
                    // 200 done it is 40.
                    if (currentCount > 0)
                        percentage = (ScripMasterCompletedCount * 100 / currentCount);

                    // Completion requires an exact match; if the summed packet counts overshoot
                    // the total, the merge and completion event do not happen and progress is no
                    // longer raised.
                    if (currentCount == ScripMasterCompletedCount)
                    {
                        // Each NSE index master found in the live map lists the staged scrips
                        // whose names start with its Symbol and "_".
                        if (DicScripMaster.ContainsKey("NSE_EQ"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_EQ"], DicScripMaster["NSE_EQ"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_FO"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_FO"], DicScripMaster["NSE_FO"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_CUR"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_CUR"], DicScripMaster["NSE_CUR"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_COM"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_COM"], DicScripMaster["NSE_COM"].Symbol + "_");

                        ScripMasterCompletedCount = 0;

                        // The indexer overwrites existing codes, so re-sent scrips replace their
                        // old records instead of throwing.
                        lock (DicScripMaster)
                            foreach (KeyValuePair<string, CommScripMaster> keypair in TempDicScripMaster)
                            {
                                DicScripMaster[keypair.Key] = keypair.Value;
                            }

                        // Clearing resets staging for the next download; the gather above has
                        // already read it.
                        TempDicScripMaster.Clear();

                        // Merged under its own lock, so readers of ReverseScripMaster may briefly
                        // see codes in DicScripMaster that lack a reverse entry.
                        lock (ReverseScripMaster)
                            foreach (KeyValuePair<string, string> keypair in TempReverseScripMaster)
                            {
                                ReverseScripMaster[keypair.Key] = keypair.Value;
                            }

                        TempReverseScripMaster.Clear();

                        this.MasterDownloadStatus = Constants.ScripMasterStatus.Completed;
                        // Saves the full merged map before the completion event is raised.
                        SerializeScripMasterData(serializeScripmasterNewNameFilePath);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count(), processedScripCount.ToString());
                    }
                    else
                    {
                        // A value of 100 or more is not reported as progress; only the completion
                        // branch ends the download.
                        if (percentage < 100)
                            this.RaiseOnMasterProgress(percentage.ToString());
                    }
                }
                catch (DivideByZeroException ex)
                {
                    this.RaiseOnLogger(ex.Message + ex.StackTrace);
                }
                catch (Exception ex)
                {
                    this.RaiseOnLogger(ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads a structured commodity master: for each symbol it removes the existing scrips of
        /// each expiry being resent, then builds one CommScripMaster per code in each expiry's
        /// "code,strike" lists and adds it straight to the live maps. The MasterDownloaderControl
        /// argument is not read.
        /// </summary>
        public void ParseDFTScripMasterDataNew(List<DFTCommodityScripMasterNew> lstNew, MasterDownloaderControl ms)
        {
            try
            {
                this.RaiseOnLogger("Scripmaster Downloaded - MCX");
                this.MasterDownloadStatus = Constants.ScripMasterStatus.InProgress;
                // Status and 0 progress are set before the old scrips are removed and the new ones
                // added.
                this.RaiseOnMasterProgress("0");

                // delete the scrips which needs to be updated
                DeleteUpdatedScrips(lstNew);

                foreach (DFTCommodityScripMasterNew _DFTCommodityScripMasterNew in lstNew)
                {
                    foreach (DFTCommExpiryStruct _DFTCommExpiryStruct in _DFTCommodityScripMasterNew.CommExpiryDetails)
                    {
                        string strExpiry = string.Empty;

                        // An expiry of 0 or less leaves the expiry empty, so the scrip name is the
                        // bare symbol; otherwise the value is seconds after
                        // Constants.DFTdtPingTime, formatted as day, full month name and
                        // four-digit year.
                        if (_DFTCommExpiryStruct.ExpiryDate > 0)
                        {
                            DateTime dtExpiry = Constants.DFTdtPingTime.AddSeconds(_DFTCommExpiryStruct.ExpiryDate);
                            strExpiry = dtExpiry.ToString("ddMMMMyyyy");
                        }

                        foreach (DFTCommCFSStruct _DFTCommCFSStruct in _DFTCommExpiryStruct.Others)
                        {
                            // ScipCodesWithStrikes alternates code and strike, so i steps by two
                            // and reads the strike at i + 1; an odd count makes that read throw,
                            // which the outer catch logs, ending the load.
                            string[] commodityStrikes = _DFTCommCFSStruct.ScipCodesWithStrikes.Split(',');

                            // Reset for each CFS block; strikes within a block are summed as the
                            // loop goes.
                            float strikeprice = 0.0f;

                            for (int i = 0; i < commodityStrikes.Length; i = i + 2)
                            {
                                CommScripMaster CommScripMasterObj = new CommScripMaster();

                                CommScripMasterObj.Exchange = "MX";
                                CommScripMasterObj.ExpiryDate = strExpiry;

                                CommScripMasterObj.TradingUnitFactor = _DFTCommExpiryStruct.TradingUnitFactor;
                                CommScripMasterObj.TradingUnit = _DFTCommodityScripMasterNew.TradingUnit;
                                CommScripMasterObj.PriceQuoteUnitFactor = _DFTCommodityScripMasterNew.PriceQuoteUnitFactor;
                                CommScripMasterObj.PriceQuoteQuantity = _DFTCommodityScripMasterNew.PriceQuoteQuantity;
                                CommScripMasterObj.PriceTick = _DFTCommodityScripMasterNew.TickSize.ToString();
                                CommScripMasterObj.Multiplier = _DFTCommodityScripMasterNew.Multiplier;

                                CommScripMasterObj.ScripCode = commodityStrikes[i];
                                CommScripMasterObj.OptionType = _DFTCommodityScripMasterNew.GetOptionType(_DFTCommCFSStruct.OptionType);
                                // Overwrites the symbol-level tick set a few lines above, so the
                                // CFS block's tick size is the one kept.
                                CommScripMasterObj.PriceTick = _DFTCommCFSStruct.tickSize.ToString();

                                if (string.IsNullOrEmpty(CommScripMasterObj.ExpiryDate) == true)
                                    CommScripMasterObj.ScripName = _DFTCommodityScripMasterNew.ScripSymbol;
                                else
                                    CommScripMasterObj.ScripName = _DFTCommodityScripMasterNew.ScripSymbol + "_" + CommScripMasterObj.ExpiryDate;

                                CommScripMasterObj.Symbol = _DFTCommodityScripMasterNew.ScripSymbol;

                                // Cumulative: with "101,1000,102,50" code 101 gets strike 1000 and
                                // code 102 gets 1050.
                                strikeprice = strikeprice + Convert.ToSingle(commodityStrikes[i + 1]);
                                CommScripMasterObj.StrikePrice = strikeprice;
                                CommScripMasterObj.InstrumentType = GetInstrumentType(_DFTCommCFSStruct.InstrumentType);

                                // Option type 6 sets group XX only; 2 and 3 also append the strike
                                // with CE or PE to the name, e.g. SYM_expiry_1050CE; other types
                                // keep the plain name and no group.
                                if (_DFTCommCFSStruct.OptionType == 6)
                                {
                                    CommScripMasterObj.ScripGroup = "XX";
                                }
                                else
                                {
                                    if (_DFTCommCFSStruct.OptionType == 2)
                                    {
                                        CommScripMasterObj.ScripGroup = "AE";
                                        CommScripMasterObj.ScripName = CommScripMasterObj.ScripName + "_" + CommScripMasterObj.StrikePrice + "CE";
                                    }
                                    else if (_DFTCommCFSStruct.OptionType == 3)
                                    {
                                        CommScripMasterObj.ScripGroup = "AF";
                                        CommScripMasterObj.ScripName = CommScripMasterObj.ScripName + "_" + CommScripMasterObj.StrikePrice + "PE";
                                    }
                                }
                                if (CommScripMasterObj != null)
                                {
                                    // Add throws on a code or name already present; the outer
                                    // catch then logs it and skips the rest of the list, the
                                    // completion event and the save, which is why
                                    // DeleteUpdatedScrips runs first.
                                    DicScripMaster.Add(CommScripMasterObj.ScripCode, CommScripMasterObj);
                                    ReverseScripMaster.Add(CommScripMasterObj.ScripName, CommScripMasterObj.ScripCode);
                                }
                            }
                        }
                    }
                }

                // Progress carries a text message here rather than a percentage.
                this.RaiseOnMasterProgress("Scripmaster Downloading Completed");
                this.MasterDownloadStatus = Constants.ScripMasterStatus.Completed;
                SerializeScripMasterData(serializeScripmasterNewNameFilePath);
                this.RaiseOnMasterCompleted('S', DicScripMaster.Count(), processedScripCount.ToString());

                this.RaiseOnLogger("Generating indices.csv file");
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps a numeric instrument type to its two-letter code; 3 and 10 both give "OP", and any
        /// value outside 0 to 10 gives an empty string.
        /// </summary>
        public string GetInstrumentType(short val)
        {
            string strInstrumentType = string.Empty;
            try
            {
                switch (val)
                {
                    case 0:
                        strInstrumentType = "AA";
                        break;
                    case 1:
                        strInstrumentType = "FU";
                        break;
                    case 2:
                        strInstrumentType = "FS";
                        break;
                    case 3:
                        strInstrumentType = "OP";
                        break;
                    case 4:
                        strInstrumentType = "OI";
                        break;
                    case 5:
                        strInstrumentType = "OA";
                        break;
                    case 6:
                        strInstrumentType = "OC";
                        break;
                    case 7:
                        strInstrumentType = "FC";
                        break;
                    case 8:
                        strInstrumentType = "OX";
                        break;
                    case 9:
                        strInstrumentType = "FP";
                        break;
                    case 10:
                        strInstrumentType = "OP";
                        break;
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.Message + ex.StackTrace);
            }
            return strInstrumentType;
        }

        /// <summary>
        /// Removes from the live map every scrip whose Symbol and ExpiryDate equal a symbol and
        /// expiry in the incoming list, so ParseDFTScripMasterDataNew can add them again without
        /// duplicate-key errors.
        /// </summary>
        public void DeleteUpdatedScrips(List<DFTCommodityScripMasterNew> lstNew)
        {
            try
            {
                List<string> scripNameList = new List<string>();
               
                foreach (DFTCommodityScripMasterNew _DFTCommodityScripMasterNew in lstNew)
                {
                    foreach (DFTCommExpiryStruct _DFTCommExpiryStruct in _DFTCommodityScripMasterNew.CommExpiryDetails)
                    {
                        string strExpiry = string.Empty;
                        // Formatted the same way as in ParseDFTScripMasterDataNew, since the match
                        // is a plain string comparison; an expiry of 0 matches only scrips with an
                        // empty, not null, ExpiryDate.
                        if (_DFTCommExpiryStruct.ExpiryDate > 0)
                        {
                            DateTime dtExpiry = Constants.DFTdtPingTime.AddSeconds(_DFTCommExpiryStruct.ExpiryDate);
                            strExpiry = dtExpiry.ToString("ddMMMMyyyy");
                        }

                        // Codes are only collected here because removing from a dictionary while
                        // enumerating it throws InvalidOperationException.
                        foreach (var scripMaster in DicScripMaster)
                        {                                
                            if (scripMaster.Value.Symbol == _DFTCommodityScripMasterNew.ScripSymbol)
                            {
                                if ((scripMaster.Value.ExpiryDate == strExpiry))
                                {
                                    scripNameList.Add(scripMaster.Value.ScripCode);
                                }
                            }
                        }
                    }
                }

                // The reverse map is not touched here; Remove returns false for a code already
                // gone, e.g. listed twice.
                foreach (var value in scripNameList)
                {
                    bool status = DicScripMaster.Remove(value);
                }                
            }
            catch(Exception ex)
            {
                this.RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }
        #region Serialize and Deserialize
        /// <summary>
        /// Wraps the live map in a ScripMasterSerialize with a new Guid, the exchange name and the
        /// current Version as both local and server version, and writes it with BinaryFormatter;
        /// FileMode.Create replaces any existing file. Errors are logged, not thrown.
        /// </summary>
        public override void SerializeScripMasterData(string serializeFilePath)
        {
            try
            {
                ScripMasterSerialize serialize = new ScripMasterSerialize(DicScripMaster);
                serialize.Id = Guid.NewGuid().ToString();
                serialize.Exchange = this.ExchangeName;
                serialize.LocalVersion = this.Version;
                serialize.ServerVersion = this.Version;

                using (Stream stream = File.Open(serializeFilePath, FileMode.Create, FileAccess.Write))
                {
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, serialize);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the saved master back into DicScripMaster, rebuilds each entry's Exchange and
        /// Symbol, and fills ReverseScripMaster; returns null after logging on any failure.
        /// </summary>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                // The argument is replaced, so the method always reads the path in
                // serializeScripmasterNewNameFilePath with ".db" added.
                fileName = serializeScripmasterNewNameFilePath;

                using (Stream stream = File.Open(fileName + ".db", FileMode.Open, FileAccess.Read))
                {
                    ScripMasterSerialize serialize = (ScripMasterSerialize)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
                    // The live map is replaced before the loop, so a failure part way through
                    // leaves the new map in place with only some reverse entries added.
                    DicScripMaster = (Dictionary<string, CommScripMaster>)(object)serialize.DicMasterColleciton;

                    foreach (KeyValuePair<string, CommScripMaster> keypair in DicScripMaster)
                    {
                        keypair.Value.Exchange = "MX";
                        // Symbol becomes the text before the first space: a name "GOLD 05FEB"
                        // gives "GOLD"; a name without a space is used whole, and a null name
                        // stays null.
                        if (string.IsNullOrEmpty(keypair.Value.ScripName) == false && keypair.Value.ScripName.Contains(' '))
                        {
                            keypair.Value.Symbol = keypair.Value.ScripName.Substring(0, keypair.Value.ScripName.IndexOf(' '));
                        }
                        else
                        {
                            keypair.Value.Symbol = keypair.Value.ScripName;
                        }
                        // Add throws on a name already in ReverseScripMaster or on a null name,
                        // which sends control to the catch and returns null.
                        ReverseScripMaster.Add(keypair.Value.ScripName, keypair.Key);
                    }
                    stream.Close();

                    if (string.IsNullOrEmpty(serialize.Id) || serialize.Id != Guid.NewGuid().ToString())
                        serialize.LocalVersion = 0;

                    return serialize;
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.ToString());
                return null;
            }
        }

        #endregion


        public override void ParseScripMasterDataNew(string[] data)
        {
            try
            {
                int expectedCount = Convert.ToInt32(data[9]);
                int currentCount = Convert.ToInt32(data[8]);

                int startIndex = 10;
                // Only the first data[9] records are read; extra records are ignored and a
                // shortfall makes the missing reads throw, each caught, counted and logged.
                int endIndex = expectedCount;
                ScripMasterCompletedCount += expectedCount;

                // Joining with "$" and splitting again turns the slots from data[10] on into one
                // record per element, but a slot that itself contains '$' becomes several records.
                string[] scripData = string.Join("$", data.Skip(startIndex)).Split('$');

                for (int index = 0; index < endIndex; index++)
                {
                    try
                    {
                        string[] dataArray = scripData[index].Split('|');

                        // Scrip records use the fields' last value as the action flag, as in
                        // ParseScripMasterData: F stages, D deletes from the live map, anything
                        // else is counted only.
                        if (dataArray[0] == "F")
                        {
                            string[] dataContents = dataArray[2].Split(' ');
                            CommScripMaster objMaster = new CommScripMaster("MX", dataArray[1], dataContents);

                            if (dataContents[dataContents.Length - 1] == "F")
                            {
                                try
                                {
                                    lock (DicScripMaster)
                                    {
                                        TempDicScripMaster.Add(dataArray[1], objMaster);
                                        TempReverseScripMaster.Add(objMaster.ScripName, dataArray[1]);
                                        processedScripCount++;
                                    }
                                }
                                catch (Exception)
                                {
                                    processedScripCount++;
                                }
                                continue;
                            }
                            else if (dataContents[dataContents.Length - 1] == "D")
                            {
                                lock (DicScripMaster)
                                {
                                    bool status = DicScripMaster.Remove(dataArray[1]);
                                    processedScripCount++;
                                }
                                continue;
                            }
                            processedScripCount++;
                        }
                        else if (dataArray[0] == "I")
                        {
                            // An index record yields both an index master, named by the code with
                            // the first field as tick size, and a staged scrip under the same
                            // code, without a reverse-map entry.
                            CashIndexMaster objIndex = new CashIndexMaster();

                            CommScripMaster objMaster = new CommScripMaster("MX", dataArray[1], dataArray[2].Split(' '));
                            objIndex.IndexName = dataArray[1];
                            objIndex.TickSize = dataArray[2].Split(' ')[0];

                            // DicMXIndexMaster is written live at once; a repeated index name
                            // throws and is counted in the catch below, while a throw on the
                            // staging Add leaves the index entry in place.
                            lock (tempDicMXIndexMaster)
                            {
                                DicMXIndexMaster.Add(dataArray[1], objIndex);
                                TempDicScripMaster.Add(dataArray[1], objMaster);
                                processedScripCount++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        processedScripCount++;
                        this.RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                // The completion check and merge match ParseScripMasterData, so staged index
                // scrips reach DicScripMaster only when the announced total is reached.
                try
                {
                    int percentage = 0;
                    if (currentCount > 0)
                        percentage = (ScripMasterCompletedCount * 100 / currentCount);

                    if (currentCount == ScripMasterCompletedCount)
                    {
                        if (DicScripMaster.ContainsKey("NSE_EQ"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_EQ"], DicScripMaster["NSE_EQ"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_FO"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_FO"], DicScripMaster["NSE_FO"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_CUR"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_CUR"], DicScripMaster["NSE_CUR"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_COM"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_COM"], DicScripMaster["NSE_COM"].Symbol + "_");

                        ScripMasterCompletedCount = 0;

                        lock (DicScripMaster)
                            foreach (KeyValuePair<string, CommScripMaster> keypair in TempDicScripMaster)
                            {
                                DicScripMaster[keypair.Key] = keypair.Value;
                            }

                        TempDicScripMaster.Clear();

                        lock (ReverseScripMaster)
                            foreach (KeyValuePair<string, string> keypair in TempReverseScripMaster)
                            {
                                ReverseScripMaster[keypair.Key] = keypair.Value;
                            }

                        TempReverseScripMaster.Clear();

                        this.MasterDownloadStatus = Constants.ScripMasterStatus.Completed;
                        SerializeScripMasterData(serializeScripmasterNewNameFilePath);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count(), processedScripCount.ToString());
                    }
                    else
                    {
                        if (percentage < 100)
                            this.RaiseOnMasterProgress(percentage.ToString());
                    }
                }
                catch (DivideByZeroException ex)
                {
                    this.RaiseOnLogger(ex.Message + ex.StackTrace);
                }
                catch (Exception ex)
                {
                    this.RaiseOnLogger(ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Parses a ScripDetails batch: the counts come from its fields, and each record in
        /// scripData is token|fields with the fields separated by spaces and a trailing action
        /// flag.
        /// </summary>
        public override void ParseScripMasterDataNewByte(ScripDetails scripDetail)
        {
            try
            {
                int expectedCount = scripDetail.no_Of_Scrips;
                int currentCount = scripDetail.curr_Scrips;

                ScripMasterCompletedCount += expectedCount;

                // Unlike ParseScripMasterDataNew, every record in the batch is read, whatever
                // no_Of_Scrips says; that count only feeds the completion total.
                for (int index = 0; index < scripDetail.scripData.Count; index++)
                {
                    try
                    {
                        string[] dataArray = scripDetail.scripData[index].Split('|');

                        string token = dataArray[0];

                        // A record without '|' makes this index read throw; the catch counts and
                        // logs it and moves on.
                        dataArray = dataArray[1].Split(' ');

                        CommScripMaster objMaster = new CommScripMaster("MX", token, dataArray);

                        // F stages the scrip, D removes the token from the live map, other flags
                        // are counted only.
                        if (dataArray[dataArray.Length - 1] == "F")
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    TempDicScripMaster.Add(token, objMaster);
                                    TempReverseScripMaster.Add(objMaster.ScripName, token);
                                    processedScripCount++;
                                }
                            }
                            catch (Exception)
                            {
                                processedScripCount++;
                            }
                            continue;
                        }
                        else if (dataArray[dataArray.Length - 1] == "D")
                        {
                            lock (DicScripMaster)
                            {
                                bool status = DicScripMaster.Remove(token);
                                processedScripCount++;
                            }
                            continue;
                        }
                        processedScripCount++;
                    }
                    catch (Exception ex)
                    {
                        processedScripCount++;
                        this.RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    int percentage = 0;
                    if (currentCount > 0)
                        percentage = (ScripMasterCompletedCount * 100 / currentCount);

                    // Completion, merge, save and progress work as in ParseScripMasterData, with
                    // the totals coming from curr_Scrips and the summed no_Of_Scrips.
                    if (currentCount == ScripMasterCompletedCount)
                    {
                        if (DicScripMaster.ContainsKey("NSE_EQ"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_EQ"], DicScripMaster["NSE_EQ"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_FO"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_FO"], DicScripMaster["NSE_FO"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_CUR"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_CUR"], DicScripMaster["NSE_CUR"].Symbol + "_");
                        if (DicScripMaster.ContainsKey("NSE_COM"))
                            AddScripsToNSEIndexArray(DicScripMaster["NSE_COM"], DicScripMaster["NSE_COM"].Symbol + "_");

                        ScripMasterCompletedCount = 0;

                        lock (DicScripMaster)
                            foreach (KeyValuePair<string, CommScripMaster> keypair in TempDicScripMaster)
                            {
                                DicScripMaster[keypair.Key] = keypair.Value;
                            }

                        TempDicScripMaster.Clear();

                        lock (ReverseScripMaster)
                            foreach (KeyValuePair<string, string> keypair in TempReverseScripMaster)
                            {
                                ReverseScripMaster[keypair.Key] = keypair.Value;
                            }

                        TempReverseScripMaster.Clear();

                        this.MasterDownloadStatus = Constants.ScripMasterStatus.Completed;
                        SerializeScripMasterData(serializeScripmasterNewNameFilePath);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count(), processedScripCount.ToString());
                    }
                    else
                    {
                        if (percentage < 100)
                            this.RaiseOnMasterProgress(percentage.ToString());
                    }
                }
                catch (DivideByZeroException ex)
                {
                    this.RaiseOnLogger(ex.Message + ex.StackTrace);
                }
                catch (Exception ex)
                {
                    this.RaiseOnLogger(ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }
        #endregion
    }
}
