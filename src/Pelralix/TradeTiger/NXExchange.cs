/*
 * Keeps the NX exchange's scrip master, a dictionary from scrip code to CommScripMaster, which is
 * filled from feed batches, from a list of commodity structures, or from an XML file saved on
 * disk. The three batch parsers put new entries in private staging dictionaries and apply removals
 * at once. Each also adds its batch's announced scrip count to the inherited
 * ScripMasterCompletedCount. When that total equals the expected count, they merge the staged
 * entries into DicScripMaster and ReverseScripMaster, mark the download COMPLETED, write the file
 * and raise the completed event. ParseDFTScripMasterDataNew first removes matching entries through
 * DeleteUpdatedScrips and then adds entries directly. Failures are logged through RaiseOnLogger
 * and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The dictionaries are public fields, so other code may read them while a parser writes. The
    /// batch parsers lock DicScripMaster or ReverseScripMaster around their writes, but
    /// ParseDFTScripMasterDataNew and DeleteUpdatedScrips take no lock.
    /// </summary>
    public class NXExchange : FeedExchange
    {
        /// <summary>
        /// The live master, keyed by scrip code, and the set that SerializeScripMasterData writes.
        /// DeSerializeScripMasterData replaces this reference outright. Any reference taken
        /// earlier, including one used as a lock, keeps pointing at the old dictionary.
        /// </summary>
        public Dictionary<string, CommScripMaster> DicScripMaster = new Dictionary<string, CommScripMaster>();

        // <summary>
        /// The _dic scrip master temporary
        /// </summary>
        private Dictionary<string, CommScripMaster> _dicScripMasterTemp = new Dictionary<string, CommScripMaster>();

        // <summary>
        /// The _dic symbol temporary
        /// </summary>
        private Dictionary<string, string> _dicSymbolTemp = new Dictionary<string, string>();

        // <summary>
        /// The _scrip master cnt
        /// </summary>
        private int _scripMasterCnt;

        // <summary>
        /// The dic nx index master
        /// </summary>
        public Dictionary<string, CashIndexMaster> DicNXIndexMaster = new Dictionary<string, CashIndexMaster>();

        /// <summary>
        /// The temporary dic nx index master
        /// </summary>
        public Dictionary<string, CashIndexMaster> tempDicNXIndexMaster = new Dictionary<string, CashIndexMaster>();

        // <summary>
        /// The _scrip master download file location
        /// </summary>
        private string _scripMasterDownloadFileLocation = Convert.ToString(FoldersPath.Reference.ScripMaster) + "NXScripMaster.bin";

        public override void ThreadProcessReserved()
        {

        }


        // <summary>
        /// Parses the scrip master data.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void ParseScripMasterData(string[] data)
        {
            try
            {
                // Header layout: data[9] is the number of scrips in this batch, and data[8] is the
                // total expected across all batches. Entries follow from index 10 as pairs of
                // scrip code and space-separated detail.
                int TotalScrips = Convert.ToInt32(data[9]);
                int CompletedCount = Convert.ToInt32(data[8]);
                const int Hsoc1Start = 10;
                // Exclusive end of the pairs. For example, TotalScrips 3 gives 16, so the pairs
                // are read at 10/11, 12/13 and 14/15.
                int Hsoc1End = 10 + TotalScrips * 2;

                // The running total is raised before any entry is parsed, so it counts announced
                // scrips, not successfully parsed ones. It is set back to zero only when the
                // series completes.
                ScripMasterCompletedCount = ScripMasterCompletedCount + TotalScrips;

                for (int cnt = Hsoc1Start; cnt < Hsoc1End; cnt = cnt + 2)
                {
                    try
                    {
                        string[] splitScripDetail = data[cnt + 1].Split(' ');

                        CommScripMaster scrpMaster = new CommScripMaster("NX", data[cnt], splitScripDetail);

                        // The last space-separated token of the detail chooses the action: "CE"
                        // stages the entry, "XX" removes the code, and anything else is only
                        // counted.
                        if (splitScripDetail[splitScripDetail.Length - 1].Equals("CE"))
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    // Entries are staged rather than added live, so readers of
                                    // DicScripMaster see the previous set until the whole series
                                    // completes. A code or underlying symbol that is already
                                    // staged makes Add throw, and the catch below still counts the
                                    // entry. If the code Add succeeds and the symbol Add throws,
                                    // the entry stays staged without a reverse mapping.
                                    _dicScripMasterTemp.Add(data[cnt], scrpMaster);
                                    _dicSymbolTemp.Add(scrpMaster.UnderLyingSymbol, data[cnt]);
                                    _scripMasterCnt++;
                                }
                            }
                            catch (Exception ex)
                            {
                                
                                _scripMasterCnt++;
                            }
                        }
                        else if (splitScripDetail[splitScripDetail.Length - 1].Equals("XX"))
                        {
                            lock (DicScripMaster)
                            {
                                // The removal hits the live dictionary at once and is not staged.
                                // A code already staged earlier in the same series stays in
                                // _dicScripMasterTemp and is put back by the merge.
                                // ReverseScripMaster is not touched here.
                                bool res = DicScripMaster.Remove(data[cnt]);
                                _scripMasterCnt++;
                            }
                        }
                        else
                        {
                            _scripMasterCnt++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each entry adds exactly one to _scripMasterCnt, whichever branch or
                        // failure it takes. The counter is never reset here, so across downloads
                        // it keeps growing.
                        _scripMasterCnt++;
                        RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    int percentageIncrease = 0;

                    // Progress is the running total as a percentage of the expected count. For
                    // example, 2000 of 5000 gives 40. The CompletedCount check keeps the division
                    // from running on zero.
                    if (CompletedCount > 0)
                        percentageIncrease = ((ScripMasterCompletedCount * 100) / CompletedCount);


                    // Only exact equality triggers the merge. If the running total passes
                    // CompletedCount instead, the percentage is 100 or more, so this call neither
                    // merges nor reports progress.
                    if (CompletedCount == ScripMasterCompletedCount)
                    {
                        // This runs before the merge, so it only affects an entry already live
                        // under Constants.EmptyStrikePrice, not one staged in this series. That
                        // entry's Ignore becomes its Symbol followed by a space.
                        if (DicScripMaster.ContainsKey(Constants.EmptyStrikePrice))
                            DicScripMaster[Constants.EmptyStrikePrice].Ignore = DicScripMaster[Constants.EmptyStrikePrice].Symbol + " ";

                        ScripMasterCompletedCount = 0;

                        lock (DicScripMaster)
                        {
                            foreach (var keyValuePair in _dicScripMasterTemp)
                            {
                                // A queued code already in DicScripMaster is replaced by the
                                // queued entry.
                                DicScripMaster[keyValuePair.Key] = keyValuePair.Value;
                            }
                        }
                        _dicScripMasterTemp.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (var item in _dicSymbolTemp)
                            {
                                // _dicSymbolTemp maps underlying symbol to code, so here
                                // ReverseScripMaster gets the scrip code as key and the symbol as
                                // value. The indexer overwrites any existing key instead of
                                // throwing.
                                ReverseScripMaster[item.Value] = item.Key;
                            }
                        }
                        _dicSymbolTemp.Clear();

                        // The status is set before the file is written and the event is raised, so
                        // handlers see COMPLETED. SerializeScripMasterData logs its own failures,
                        // so the event still fires if saving fails.
                        MasterDownloadStatus = Global.Constants.ScripMasterStatus.COMPLETED;
                        SerializeScripMasterData(_scripMasterDownloadFileLocation);
                        // Passes the live entry count and, as text, the lifetime entry counter.
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, _scripMasterCnt.ToString());

                    }
                    else
                    {
                        // Progress is reported only while below 100 percent.
                        if (percentageIncrease < 100)
                        {
                            this.RaiseOnMasterProgress(percentageIncrease.ToString());
                        }

                    }
                }
                catch (DivideByZeroException ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                    return;
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                    return;
                }
            }
            catch (Exception ex)
            {
                // A bad header, such as a missing index or non-numeric counts, lands here and
                // skips the whole batch without changing the running total.
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        // <summary>
        /// Parses the SCRP master data new.
        /// </summary>
        /// <param name="lstNew">The LST new.</param>
        public void ParseDFTScripMasterDataNew(List<DFTCommodityScripMasterNew> lstNew)
        {
            try
            {
                RaiseOnLogger("Scrip download start");
                // If anything below throws, the catch ends the method with the status still
                // INPROGRESS and no completed event.
                MasterDownloadStatus = Global.Constants.ScripMasterStatus.INPROGRESS;

                // Existing entries whose Symbol equals an item's ScripSymbol and whose ExpiryDate
                // equals its formatted expiry are removed before new ones are added.
                this.DeleteUpdatedScrips(lstNew);
                foreach (DFTCommodityScripMasterNew item in lstNew)
                {
                    foreach (DFTCommExpiryStruct objExpiry in item.CommExpiryDetails)
                    {
                        string sExpiryDate = string.Empty;
                        if (objExpiry.ExpiryDate > 0)
                        {
                            DateTime dt;
                            // ExpiryDate is a count of seconds after Constants.DFTdtPingTime. Zero
                            // or negative leaves the expiry empty. The dd-MM-yyyy text is
                            // formatted the same way in DeleteUpdatedScrips, so the two compare
                            // equal strings.
                            dt = Constants.DFTdtPingTime.AddSeconds(objExpiry.ExpiryDate);
                            sExpiryDate = dt.ToString("dd-MM-yyyy");
                        }

                        foreach (DFTCommCFSStruct objCFS in objExpiry.Others)
                        {
                            // ScipCodesWithStrikes alternates code and strike. An odd number of
                            // fields makes strike[strikeCnt + 1] go out of range, and the catch
                            // then ends the whole download.
                            string[] strike = objCFS.ScipCodesWithStrikes.Split(',');
                            // The strike is a running sum that restarts for each objCFS. For
                            // example, "101,500,102,50" gives code 101 at 500 and code 102 at 550.
                            float LTPclose = 0.0f;
                            for (int strikeCnt = 0; strikeCnt < strike.Length; strikeCnt = strikeCnt + 2)
                            {

                                CommScripMaster scripMaster = new CommScripMaster();
                                scripMaster.Exchange = "NX";
                                scripMaster.ExpiryDate = sExpiryDate;
                                scripMaster.TradingUnitFactor = item.TradingUnitFactor;
                                scripMaster.TradingUnit = item.TradingUnit;
                                scripMaster.PriceQuoteUnitFactor = item.PriceQuoteUnitFactor;
                                scripMaster.PriceQuoteQuantity = item.PriceQuoteQuantity;
                                // This item-level tick is replaced by objCFS.tickSize a few lines
                                // below, so the stored PriceTick comes from objCFS.
                                scripMaster.PriceTick = item.TickSize.ToString();
                                scripMaster.LotSize = (long)item.Multiplier;
                                scripMaster.ScripCode = strike[strikeCnt];
                                // Symbol comes from InstrumentID, while UnderLyingSymbol and the
                                // name come from item.ScripSymbol.
                                scripMaster.Symbol = Convert.ToString(objExpiry.InstrumentID);
                                scripMaster.PriceTick = objCFS.tickSize.ToString();
                                // With an expiry the name reads "SYMBOL dd-MM-yyyy"; without one
                                // it is the symbol alone. Option types overwrite it below.
                                if (string.IsNullOrEmpty(scripMaster.ExpiryDate))
                                {
                                    scripMaster.ScripName = item.ScripSymbol;
                                }
                                else
                                {
                                    scripMaster.ScripName = item.ScripSymbol + " " + scripMaster.ExpiryDate;
                                }

                                scripMaster.UnderLyingSymbol = item.ScripSymbol;
                                LTPclose += Convert.ToSingle(strike[strikeCnt + 1]);
                                scripMaster.StrikePrice = LTPclose;
                                scripMaster.GenExcInstType = scripMaster.ScripType;

                                // OptionType 6 is marked FUTCOM, and 2 and 3 are marked OPTCOM
                                // with a CE or PE name. For example, symbol "GOLD" at strike 550
                                // becomes "GOLDCE 550". Any other value leaves InstrumentType
                                // unset and keeps the name from above.
                                if (objCFS.OptionType == 6)
                                {
                                    scripMaster.InstrumentType = "FUTCOM";
                                }
                                else
                                {
                                    if (objCFS.OptionType == 2)
                                    {
                                        scripMaster.InstrumentType = "OPTCOM";
                                        scripMaster.ScripName = scripMaster.UnderLyingSymbol + "CE " + scripMaster.StrikePrice.ToString();
                                    }
                                    else if (objCFS.OptionType == 3)
                                    {
                                        scripMaster.InstrumentType = "OPTCOM";
                                        scripMaster.ScripName = scripMaster.UnderLyingSymbol + "PE " + scripMaster.StrikePrice.ToString();
                                    }
                                }
                                if (scripMaster != null)
                                {
                                    // Both calls use Add, which throws on a key already present.
                                    // The catch then ends the download with the earlier entries
                                    // kept. Here ReverseScripMaster is keyed by underlying symbol,
                                    // with the code as value.
                                    DicScripMaster.Add(scripMaster.ScripCode, scripMaster);
                                    ReverseScripMaster.Add(scripMaster.UnderLyingSymbol, scripMaster.ScripCode);
                                }

                            }
                        }
                    }
                }

                // Once every list is processed, the status is set, the file saved and the
                // completed event raised. _scripMasterCnt is not changed on this path, so it
                // reports what the batch parsers left.
                MasterDownloadStatus = Global.Constants.ScripMasterStatus.COMPLETED;
                SerializeScripMasterData(_scripMasterDownloadFileLocation);
                RaiseOnMasterCompleted('S', DicScripMaster.Count, _scripMasterCnt.ToString());
                RaiseOnLogger("Scrip download close");
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        // <summary>
        /// Deletes the updated scrips.
        /// </summary>
        /// <param name="lstNew">The LST new.</param>
        public void DeleteUpdatedScrips(List<DFTCommodityScripMasterNew> lstNew)
        {
            try
            {
                // Keys are collected first and removed after the loops, because removing from a
                // Dictionary while enumerating it throws.
                List<string> tempDelKey = new List<string>();
                foreach (DFTCommodityScripMasterNew item in lstNew)
                {
                    foreach (DFTCommExpiryStruct objExpiry in item.CommExpiryDetails)
                    {
                        string sExpiryDate = string.Empty;
                        if (objExpiry.ExpiryDate > 0)
                        {
                            DateTime dt;
                            dt = Constants.DFTdtPingTime.AddSeconds(objExpiry.ExpiryDate);
                            sExpiryDate = dt.ToString("dd-MM-yyyy");
                        }

                        foreach (var ScripMasterScrip in DicScripMaster)
                        {
                            // An item with no expiry matches only entries whose ExpiryDate is the
                            // empty string, not null.
                            if (ScripMasterScrip.Value.Symbol == item.ScripSymbol && ScripMasterScrip.Value.ExpiryDate == sExpiryDate)
                            {
                                tempDelKey.Add(ScripMasterScrip.Value.ScripCode);
                            }
                        }
                    }
                }
                foreach (string scripCode in tempDelKey)
                {
                    // A code collected twice is harmless, because the second Remove simply returns
                    // false.
                    bool res = DicScripMaster.Remove(scripCode);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        // <summary>
        /// Serializes the scrip master data.
        /// </summary>
        /// <param name="serializeFilePath">The serialize file path.</param>
        public override void SerializeScripMasterData(string serializeFilePath)
        {
            try
            {
                // The wrapper is built over the live dictionary. LastDownloadedTime is
                // DateTime.Now in the current culture's text form, to the second, and both
                // versions are set to the current Version.
                ScripMasterSerialize scripMasterSerialize = new ScripMasterSerialize(DicScripMaster);
                scripMasterSerialize.LastDownloadedTime = DateTime.Now.ToString();
                scripMasterSerialize.Exchange = ExchangeName;
                scripMasterSerialize.LocalVersion = Version;
                scripMasterSerialize.ServerVersion = Version;
                // FileMode.Create truncates an existing file. If writing fails, the error is
                // logged and whatever was written stays on disk.
                using (Stream stream = File.Open(serializeFilePath, FileMode.Create, FileAccess.Write))
                {
                    // DataContractSerializer writes XML, whatever the file extension.
                    XmlObjectSerializer formatter = new DataContractSerializer(typeof(ScripMasterSerialize));
                    formatter.WriteObject(stream, scripMasterSerialize);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.ToString());
            }
        }

        // <summary>
        /// De serialize scrip master data.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>ScripMasterSerialize.</returns>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                // The argument is ignored; the file at _scripMasterDownloadFileLocation is always
                // read.
                fileName = _scripMasterDownloadFileLocation;
                using (Stream stream = new FileStream(Path.Combine(Path.GetDirectoryName(fileName) + @"\", Path.GetFileName(fileName)), FileMode.Open, FileAccess.Read))
                {
                    XmlObjectSerializer formatter = new DataContractSerializer(typeof(ScripMasterSerialize));
                    ScripMasterSerialize scripMasterSerialize = (ScripMasterSerialize)formatter.ReadObject(stream);                
                    // The deserialized collection replaces DicScripMaster. If it is not a
                    // Dictionary, the cast throws and the catch returns null.
                    DicScripMaster = (Dictionary<string, CommScripMaster>)scripMasterSerialize.DicMasterColleciton;

                    foreach (KeyValuePair<string, CommScripMaster> scripMaster in DicScripMaster)
                    {
                        // Every loaded entry is forced to the NX exchange.
                        scripMaster.Value.Exchange = "NX";
                        if (!string.IsNullOrEmpty(scripMaster.Value.UnderLyingSymbol))
                        {
                            // Only the text before the first space is kept as UnderLyingSymbol, e.g.
                            // "ABC 31-01-2025" becomes "ABC"; that trimmed code is the key added
                            // to ReverseScripMaster.
                            if (scripMaster.Value.UnderLyingSymbol.Contains(' '))
                            {
                                scripMaster.Value.UnderLyingSymbol = scripMaster.Value.UnderLyingSymbol.Substring(0, scripMaster.Value.UnderLyingSymbol.IndexOf(' '));
                            }
                            else
                            {
                                scripMaster.Value.UnderLyingSymbol = scripMaster.Value.UnderLyingSymbol;
                            }
                        }
                        // Add throws on an underlying symbol that is already present. The catch
                        // then returns null, after DicScripMaster has been replaced and
                        // ReverseScripMaster partly filled.
                        ReverseScripMaster.Add(scripMaster.Value.UnderLyingSymbol, scripMaster.Key);
                    }

                    stream.Close();

                    //if date changed marked file as nor present
                    if (string.IsNullOrEmpty(scripMasterSerialize.LastDownloadedTime) || scripMasterSerialize.LastDownloadedTime != DateTime.Now.ToString())
                    {
                        // If scrip master not present set local version to zero for download full
                        scripMasterSerialize.LocalVersion = 0;
                    }
                    // LocalVersion is kept only if the stored LastDownloadedTime text equals
                    // DateTime.Now.ToString() at this moment. That compares the full timestamp to
                    // the second, not just the date.
                    return scripMasterSerialize;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.ToString());
                // A missing file, bad XML or any failure above yields null, and the error is
                // logged.
                return null;
            }
        }

        // <summary>
        /// Parses the scrip master data new.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void ParseScripMasterDataNew(string[] data)
        {
            try
            {
                // The header is the same as in ParseScripMasterData, but entries start at index 10
                // as single pipe-separated strings, not pairs.
                int TotalScrips = Convert.ToInt32(data[9]);
                int CompletedCount = Convert.ToInt32(data[8]);
                int Hsoc1Start = 10;

                ScripMasterCompletedCount = ScripMasterCompletedCount + TotalScrips;

                // The remaining elements are joined with "$" and split again, so an element
                // holding "$" yields several entries. For example, "SYM|101|A B CE$IND|X|0.05 y"
                // becomes two entries. Only the first TotalScrips entries are read; a shorter list
                // throws for each missing one, and that entry is counted.
                string[] instrumentsInBatch = string.Join("$", data.Skip(Hsoc1Start)).Split('$');

                for (int cnt = 0; cnt < TotalScrips; cnt++)
                {
                    try
                    {
                        // Each entry has the form type|code|details.
                        string[] data1 = instrumentsInBatch[cnt].Split('|');

                        switch (data1[0].ToString())
                        {
                            case "SYM":
                                {
                                    string[] splitScripDetail = data1[2].Split(' ');

                                    CommScripMaster scrpMaster = new CommScripMaster("NX", data1[1], splitScripDetail);

                                    // The action rule is the same as in ParseScripMasterData: CE
                                    // stages, XX removes live, and anything else is only counted.
                                    if (splitScripDetail[splitScripDetail.Length - 1].Equals("CE"))
                                    {
                                        try
                                        {
                                            lock (DicScripMaster)
                                            {
                                                // Staging follows the same rules as
                                                // ParseScripMasterData: a duplicate code or symbol
                                                // throws into the catch, which still counts the
                                                // entry.
                                                _dicScripMasterTemp.Add(data1[1], scrpMaster);
                                                _dicSymbolTemp.Add(scrpMaster.UnderLyingSymbol, data1[1]);
                                                _scripMasterCnt++;
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                            _scripMasterCnt++;
                                        }
                                    }
                                    else if (splitScripDetail[splitScripDetail.Length - 1].Equals("XX"))
                                    {
                                        lock (DicScripMaster)
                                        {
                                            bool res = DicScripMaster.Remove(data1[1]);
                                            _scripMasterCnt++;
                                        }
                                    }
                                    else
                                    {
                                        _scripMasterCnt++;
                                    }
                                }
                                break;
                            // Index entries go into DicNXIndexMaster at once with Add, with
                            // TickSize taken as the first detail token. A CommScripMaster is also
                            // staged, so the merge adds it to DicScripMaster. Nothing is put in
                            // _dicSymbolTemp, so the merge makes no reverse mapping for indexes. A
                            // repeated index name throws before staging, and the outer catch
                            // counts and logs it.
                            case "IND":
                                {
                                    CashIndexMaster cashIndexMaster = new CashIndexMaster();
                                    CommScripMaster scrpMaster = new CommScripMaster("NX", data1[1], data1[2].Split(' '));
                                    cashIndexMaster.IndexName = data1[1];
                                    cashIndexMaster.TickSize = data1[2].Split(' ')[0];
                                    lock (tempDicNXIndexMaster)
                                    {
                                        DicNXIndexMaster.Add(data1[1], cashIndexMaster);
                                        _dicScripMasterTemp.Add(data1[1], scrpMaster);
                                        _scripMasterCnt++;
                                    }
                                }
                                break;

                            // Unknown entry types add nothing to _scripMasterCnt, though
                            // ScripMasterCompletedCount already counted them through TotalScrips.
                            default:
                                break;
                        }

                    }
                    catch (Exception ex)
                    {
                        _scripMasterCnt++;
                        RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    int percentageIncrease = 0;

                    if (CompletedCount > 0)
                        percentageIncrease = ((ScripMasterCompletedCount * 100) / CompletedCount);

                    // Completion uses the same exact-equality rule: the staged entries are merged,
                    // the EmptyStrikePrice entry is adjusted first, and then the file is saved and
                    // the event raised.
                    if (CompletedCount == ScripMasterCompletedCount)
                    {
                        if (DicScripMaster.ContainsKey(Constants.EmptyStrikePrice))
                            DicScripMaster[Constants.EmptyStrikePrice].Ignore = DicScripMaster[Constants.EmptyStrikePrice].Symbol + " ";

                        ScripMasterCompletedCount = 0;

                        lock (DicScripMaster)
                        {
                            foreach (var keyValuePair in _dicScripMasterTemp)
                            {
                                DicScripMaster[keyValuePair.Key] = keyValuePair.Value;
                            }
                        }
                        _dicScripMasterTemp.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (var item in _dicSymbolTemp)
                            {
                                // ReverseScripMaster is keyed by scrip code with the underlying
                                // symbol as value, and existing keys are overwritten.
                                ReverseScripMaster[item.Value] = item.Key;
                            }
                        }
                        _dicSymbolTemp.Clear();

                        MasterDownloadStatus = Global.Constants.ScripMasterStatus.COMPLETED;
                        SerializeScripMasterData(_scripMasterDownloadFileLocation);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, _scripMasterCnt.ToString());

                    }
                    else
                    {
                        if (percentageIncrease < 100)
                        {
                            // Progress is reported only below 100 percent; a total that passes the
                            // expected count raises nothing.
                            this.RaiseOnMasterProgress(percentageIncrease.ToString());
                        }

                    }
                }
                catch (DivideByZeroException ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                    return;
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                    return;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }


        // <summary>
        /// Parses the scrip master data new.
        /// </summary>
        /// <param name="scripDetail">The scrip detail.</param>
        public override void ParseScripMasterDataNewByte(FeedStructures.ScripDetails scripDetail)
        {
            try
            {
                // TotalScrips feeds the running total, and TotalPacket is used as the expected
                // total it must reach.
                int TotalScrips = scripDetail.TotalScrips;
                int CompletedCount = scripDetail.TotalPacket;

                ScripMasterCompletedCount = ScripMasterCompletedCount + TotalScrips;

                // Every buffer entry is parsed, whatever TotalScrips says. The running total still
                // grows by TotalScrips, not by the buffer size.
                for (int cnt = 0; cnt < scripDetail.ScripDetailBuffer.Count; cnt++)
                {
                    try
                    {
                        // Each buffer entry has the form code|details, with no type prefix.
                        string[] data1 = scripDetail.ScripDetailBuffer[cnt].Split('|');

                        string[] splitScripDetail = data1[1].Split(' ');

                        CommScripMaster scrpMaster = new CommScripMaster("NX", data1[0], splitScripDetail);

                        // The action rule is the same as in the other batch parsers: CE stages, XX
                        // removes live, and anything else is only counted, once per entry.
                        if (splitScripDetail[splitScripDetail.Length - 1].Equals("CE"))
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    _dicScripMasterTemp.Add(data1[0], scrpMaster);
                                    _dicSymbolTemp.Add(scrpMaster.UnderLyingSymbol, data1[0]);
                                    _scripMasterCnt++;
                                }
                            }
                            catch (Exception ex)
                            {

                                _scripMasterCnt++;
                            }
                        }
                        else if (splitScripDetail[splitScripDetail.Length - 1].Equals("XX"))
                        {
                            lock (DicScripMaster)
                            {
                                // The removal applies to the live dictionary only, and a code
                                // already staged is added back at the merge.
                                bool res = DicScripMaster.Remove(data1[0]);
                                _scripMasterCnt++;
                            }
                        }
                        else
                        {
                            _scripMasterCnt++;
                        }
                    }
                    catch (Exception ex)
                    {
                        _scripMasterCnt++;
                        RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    int percentageIncrease = 0;

                    if (CompletedCount > 0)
                        percentageIncrease = ((ScripMasterCompletedCount * 100) / CompletedCount);

                    // The merge happens only when the running total equals TotalPacket exactly.
                    if (CompletedCount == ScripMasterCompletedCount)
                    {
                        if (DicScripMaster.ContainsKey(Constants.EmptyStrikePrice))
                            DicScripMaster[Constants.EmptyStrikePrice].Ignore = DicScripMaster[Constants.EmptyStrikePrice].Symbol + " ";

                        ScripMasterCompletedCount = 0;

                        lock (DicScripMaster)
                        {
                            foreach (var keyValuePair in _dicScripMasterTemp)
                            {
                                DicScripMaster[keyValuePair.Key] = keyValuePair.Value;
                            }
                        }
                        _dicScripMasterTemp.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (var item in _dicSymbolTemp)
                            {
                                // Staged symbol-to-code pairs go into ReverseScripMaster keyed by
                                // scrip code.
                                ReverseScripMaster[item.Value] = item.Key;
                            }
                        }
                        _dicSymbolTemp.Clear();

                        MasterDownloadStatus = Global.Constants.ScripMasterStatus.COMPLETED;
                        SerializeScripMasterData(_scripMasterDownloadFileLocation);
                        // The completed event reports the live count and the lifetime entry
                        // counter, after the status and file are updated.
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, _scripMasterCnt.ToString());

                    }
                    else
                    {
                        if (percentageIncrease < 100)
                        {
                            this.RaiseOnMasterProgress(percentageIncrease.ToString());
                        }

                    }
                }
                catch (DivideByZeroException ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                    return;
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                    return;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }
    }
}
