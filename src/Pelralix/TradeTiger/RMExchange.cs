/*
 * Keeps the cash-segment scrip master for the RM feed. It holds a code-to-contract dictionary and
 * a trading-symbol-to-code reverse map, filled from downloaded text or byte batches or from a list
 * of DFT commodity schemas, and saves them to or loads them from a binary file. The two batch
 * parsers share running state: ScripMasterCompletedCount accumulates across calls, and EQ records
 * wait in private staging dictionaries. Only when the accumulated count equals the reported total
 * are the staged entries merged into the live maps, the file written and completion raised. The
 * DFT path instead deletes matching contracts first and adds rebuilt ones straight into the live
 * maps.
 */
namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ScripMasterDownloader;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;

    /// <summary>
    /// Represents RM Exchange.
    /// Inherits <see cref="FeedExchange"/>.
    /// </summary>
    public class RMExchange : FeedExchange
    {
        /// <summary>Number of ScripMaster Downloaded.</summary>
        private int scripMasterDownloadedCountInt;

        /// <summary>Dictionary of scrip master.</summary>
        public Dictionary<string, CurrencyScripMaster> DicScripMaster = new Dictionary<string, CurrencyScripMaster>();

        /// <summary>Dictionary of scrip master.</summary>
        private Dictionary<string, CurrencyScripMaster> dicScripMasterBk = new Dictionary<string, CurrencyScripMaster>();

        /// <summary>Dictionary of trading symbol to scrip code.</summary>
        private Dictionary<string, string> tempReverseScripMaster = new Dictionary<string, string>();

        /// <summary>This is local path.</summary>
        private string serializeFilePath = Path.Combine(FoldersPath.Reference.ScripMasterFolderPath, "RMScripmaster.ini");

        /// <summary>
        /// Initializes a new instance of the RMExchange class.
        /// </summary>
        public RMExchange()
        {
        }

        /// <summary>
        /// Overriden Method of <see cref="FeedExchange"/>.
        /// </summary>
        public override void ThreadProcessReserved()
        {
        }

        /// <summary>
        /// Parse scrip master data.
        /// </summary>
        /// <param name="data">content of data.</param>
        public override void ParseScripMasterData(string[] data)
        {
            // Each call handles one batch of a text download, laid out as a header followed by
            // code/detail pairs. The outer catch covers a malformed header, such as a short array
            // or non-numeric counts; it logs the error and leaves all state unchanged.
            try
            {
                // Index 9 holds this batch's record count and index 8 the total expected over the
                // whole download; both are trimmed before conversion.
                int scripCount = Convert.ToInt32(data[9].Trim());
                int newsCount = Convert.ToInt32(data[8].Trim());
                // Records start at index 10 as pairs: the code, then its space-separated details.
                // With scripCount 3, codes are read from 10, 12 and 14 and details from 11, 13 and
                // 15, and end is 16.
                int start = 10;
                int end = 10 + (scripCount * 2);
                // The batch count is added before any record is parsed, so a record that fails
                // still counts toward completion.
                ScripMasterCompletedCount += scripCount;
                for (int i = start; i < end; i += 2)
                {
                    // A failure on one record is logged and counted, and the rest of the batch is
                    // still processed.
                    try
                    {
                        string[] scripDetails = data[i + 1].Split(' ');
                        CurrencyScripMaster currentScrips = new CurrencyScripMaster(Constants.SegmentCash, data[i], scripDetails);
                        // The last space-separated word picks the action. EQ stages the contract,
                        // HOMESQ deletes it from the live dictionary at once, and any other word
                        // is only counted.
                        if (scripDetails[scripDetails.Length - 1] == "EQ")
                        {
                            try
                            {
                                // EQ entries go to the staging maps, not the live ones, so readers
                                // of DicScripMaster keep seeing the previous master until the
                                // whole download is merged.
                                lock (DicScripMaster)
                                {
                                    // Add throws when the code or the trading symbol is already
                                    // staged; the catch below then only counts the record.
                                    dicScripMasterBk.Add(data[i], currentScrips);
                                    tempReverseScripMaster.Add(currentScrips.TradingSymbol, data[i]);
                                    // The counter rises once per record on every path, failures
                                    // included, so it ends as the number of records handled and is
                                    // reported on completion.
                                    this.scripMasterDownloadedCountInt++;
                                }
                            }
                            catch (Exception)
                            {
                                this.scripMasterDownloadedCountInt++;
                            }
                        }
                        else if (scripDetails[scripDetails.Length - 1] == "HOMESQ")
                        {
                            lock (DicScripMaster)
                            {
                                // Removal takes effect immediately and returns false when the code
                                // is absent; it does not touch a staged copy or the reverse map.
                                bool isRemoved = DicScripMaster.Remove(data[i]);
                                this.scripMasterDownloadedCountInt++;
                            }
                        }
                        else
                        {
                            this.scripMasterDownloadedCountInt++;
                        }
                    }
                    catch (Exception ex)
                    {
                        this.scripMasterDownloadedCountInt++;
                        this.RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    // This is the percentage of the expected total processed so far: with 250
                    // completed of 1000 expected it is 25. When newsCount is zero or less it stays
                    // 0, so the division never sees a zero divisor.
                    int percentage = 0;
                    if (newsCount > 0)
                    {
                        percentage = (ScripMasterCompletedCount * 100) / newsCount;
                    }

                    // Completion requires the running count, summed over all calls of this
                    // download, to equal the total exactly. A count that passes the total without
                    // equalling it neither completes nor reports progress.
                    if (newsCount == ScripMasterCompletedCount)
                    {
                        // These entries get their expiry updated using the name followed by a
                        // space.
                        if (this.DicScripMaster.ContainsKey("PEMAHINDRA-I"))
                        {
                            // This runs before the merge below, so it updates the entries already
                            // live, not contracts staged in this download.
                            Util.UpdateExpiryDate(this.DicScripMaster["PEMAHINDRA-I"], this.DicScripMaster["PEMAHINDRA-I"].Name + Constants.Space);
                        }

                        if (this.DicScripMaster.ContainsKey("PSBIN-I"))
                        {
                            Util.UpdateExpiryDate(this.DicScripMaster["PSBIN-I"], this.DicScripMaster["PSBIN-I"].Name + Constants.Space);
                        }

                        if (this.DicScripMaster.ContainsKey("PTATAMOTORS-I"))
                        {
                            Util.UpdateExpiryDate(this.DicScripMaster["PTATAMOTORS-I"], this.DicScripMaster["PTATAMOTORS-I"].Name + Constants.Space);
                        }

                        if (this.DicScripMaster.ContainsKey("PTATASTEEL-I"))
                        {
                            Util.UpdateExpiryDate(this.DicScripMaster["PTATASTEEL-I"], this.DicScripMaster["PTATASTEEL-I"].Name + Constants.Space);
                        }

                        // Resetting the shared counter lets the next download start from zero;
                        // without it, later batches could never equal a new total.
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (KeyValuePair<string, CurrencyScripMaster> keyValuePair in this.dicScripMasterBk)
                            {
                                // A staged code already in DicScripMaster is replaced by the
                                // staged entry.
                                DicScripMaster[keyValuePair.Key] = keyValuePair.Value;
                            }
                        }

                        // The staging maps are emptied after the merge so the next download starts
                        // with nothing staged.
                        this.dicScripMasterBk.Clear();
                        lock (ReverseScripMaster)
                        {
                            // Symbols are trimmed on merge, so lookups use the trimmed form. When
                            // two staged symbols trim to the same text, the one enumerated later
                            // keeps its code.
                            foreach (KeyValuePair<string, string> keyValuePair in this.tempReverseScripMaster)
                            {
                                ReverseScripMaster[keyValuePair.Key.Trim()] = keyValuePair.Value;
                            }
                        }

                        this.tempReverseScripMaster.Clear();
                        MasterDownloadStatus = Constants.ScripMasterStatus.Success;
                        // The file is written only when the MCX currency trade status is not
                        // Started; see SerializeScripMasterData.
                        this.SerializeScripMasterData(this.serializeFilePath);
                        // Completion carries 'S', the live contract count and the record tally as
                        // text.
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, this.scripMasterDownloadedCountInt.ToString());
                    }
                    else
                    {
                        // Progress is raised only for values under 100.
                        if (percentage < 100)
                        {
                            this.RaiseOnMasterProgress(percentage.ToString());
                        }
                    }
                }
                catch (DivideByZeroException dive)
                {
                    this.RaiseOnLogger(dive.Message + dive.StackTrace);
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
        /// Serialize Scrip Master.
        /// </summary>
        /// <param name="serializeFilePath">Path of the scrip master file.</param>
        public override void SerializeScripMasterData(string serializeFilePath)
        {
            // Writes the live dictionary to the given path with BinaryFormatter, wrapped with the
            // download time, exchange name and version. Errors such as a missing folder or a
            // locked file are logged, not thrown.
            try
            {
                // While MCXCurrFeedTradeStatus is Started nothing is written, and the file keeps
                // its earlier contents.
                if (Constants.MCXCurrFeedTradeStatus != Constants.TradeStatus.Started)
                {
                    ScripMasterSerialize objCashMaster = new ScripMasterSerialize(DicScripMaster);
                    // The stamp is today's date at midnight, formatted by the current culture.
                    // DeSerializeScripMasterData compares it with the same expression to decide
                    // whether the copy is from today.
                    objCashMaster.LastDownloadedTime = DateTime.Today.ToString();
                    objCashMaster.Exchange = this.ExchangeName;
                    // Local and server versions are both set to this exchange's Version.
                    objCashMaster.LocalVersion = this.Version;
                    objCashMaster.ServerVersion = this.Version;
                    // FileMode.Create truncates an existing file, so each save replaces the whole
                    // master.
                    using (Stream stream = File.Open(serializeFilePath, FileMode.Create, FileAccess.Write))
                    {
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, objCashMaster);
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.ToString());
            }
        }

        /// <summary>
        /// De-Serialize Scrip Master.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns><see cref="ScripMasterSerialize"/>.</returns>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            // Loads the saved master and makes it live: the stored dictionary replaces
            // DicScripMaster and each entry is added to ReverseScripMaster. Any failure is logged
            // and null returned. A failure inside the loop leaves DicScripMaster already replaced
            // and the entries before it already in the reverse map.
            try
            {
                // The argument is overwritten, so the file read is always serializeFilePath,
                // whatever the caller passes.
                fileName = this.serializeFilePath;
                // ChangeExtension forces .ini; serializeFilePath already ends in .ini, so the path
                // is unchanged.
                using (Stream stream = File.Open(Path.ChangeExtension(fileName, ".ini"), FileMode.Open, FileAccess.Read))
                {
                    ScripMasterSerialize objCashMaster = (ScripMasterSerialize)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
                    // The stored collection must be this Dictionary type; otherwise the cast
                    // throws and the load ends with null.
                    this.DicScripMaster = (Dictionary<string, CurrencyScripMaster>)objCashMaster.DicMasterColleciton;
                    foreach (KeyValuePair<string, CurrencyScripMaster> item in this.DicScripMaster)
                    {
                        // Segment and Name are recomputed after loading rather than taken as
                        // stored.
                        item.Value.Segment = Constants.SegmentCash;
                        // Name becomes the trading symbol up to its first space, so "ABC 12X"
                        // gives "ABC". A symbol without a space makes IndexOf return -1 and
                        // Substring throw, which ends the load with null.
                        item.Value.Name = item.Value.TradingSymbol.Substring(0, item.Value.TradingSymbol.IndexOf(' '));
                        // Add throws on a trimmed symbol already present, including ones left from
                        // earlier parses, which also ends the load with null.
                        this.ReverseScripMaster.Add(item.Value.TradingSymbol.Trim(), item.Key);
                    }

                    stream.Close();

                    // A file not stamped with today's date string gets LocalVersion 0 in the
                    // returned object; the live dictionary is still loaded.
                    if (string.IsNullOrEmpty(objCashMaster.LastDownloadedTime) || (objCashMaster.LastDownloadedTime != DateTime.Today.ToString()))
                    {
                        objCashMaster.LocalVersion = 0;
                    }

                    return objCashMaster;
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Overriden method of <see cref="FeedExchange"/>.
        /// </summary>
        /// <param name="data">Content of data.</param>
        public override void ParseScripMasterDataNew(string[] data)
        {
        }

        /// <summary>
        /// Perse New masters.
        /// </summary>
        /// <param name="lstNew">List of <see cref="DFTCommodityScripMasterNew"/>.</param>
        /// <param name="ms"><see cref="MasterDownloaderControl"/>.</param>
        public void ParseDFTScripMasterDataNew(List<DFTCommodityScripMasterNew> lstNew, MasterDownloaderControl ms)
        {
            // Builds contracts from DFT schemas. For each schema, each expiry and each entry in
            // Others, the comma list of codes and quantities yields one contract per pair. Any
            // exception stops the rest and is logged; no save or completion event follows, and
            // contracts added before it stay live.
            this.RaiseOnLogger("ParseDFTScripMasterDataNew");
            try
            {
                // The status becomes Processing and a fixed progress of 3 is raised before any
                // work starts.
                MasterDownloadStatus = Constants.ScripMasterStatus.Processing;
                this.RaiseOnMasterProgress("3");
                // Live contracts with the same name, expiry and option type as the incoming ones
                // are removed first, so the rebuilt set replaces them instead of sitting beside
                // them.
                this.DeleteUpdatedScrip(lstNew);
                foreach (var schema in lstNew)
                {
                    foreach (var commExpiry in schema.CommExpiryDetails)
                    {
                        string strExpiry;
                        // ExpiryDate is a number of seconds added to DFTdtPingTime and formatted
                        // as a two-digit day, an abbreviated month name and a four-digit year.
                        // Zero means no expiry and gives an empty string. DeleteUpdatedScrip
                        // builds the string the same way, so the two compare equal.
                        DateTime tmp = Constants.DFTdtPingTime.AddSeconds(commExpiry.ExpiryDate);
                        strExpiry = tmp.ToString("ddMMMyyyy");
                        if (commExpiry.ExpiryDate == 0)
                        {
                            strExpiry = string.Empty;
                        }

                        foreach (var dftCommCfsStruct in commExpiry.Others)
                        {
                            // ScipCodesWithStrikes alternates code and quantity: "A,5,B,10" gives
                            // code A with 5 and code B with 10. An odd number of items makes
                            // strtoken[i + 1] throw on the last code.
                            string[] strtoken = dftCommCfsStruct.ScipCodesWithStrikes.Split(',');
                            // The quantity restarts at zero for each Others entry and is summed
                            // over its pairs, so for "A,5,B,10" contract A gets 5 and contract B
                            // gets 15.
                            float quantity = 0.0F;
                            for (int i = 0; i < strtoken.Length; i += 2)
                            {
                                CurrencyScripMaster objCashScrip = new CurrencyScripMaster();
                                objCashScrip.Segment = Constants.SegmentCash;
                                objCashScrip.Name = schema.ScripSymbol;
                                objCashScrip.ExpiryDate = strExpiry;
                                objCashScrip.MinQty = schema.MinlotSize;
                                objCashScrip.Token = strtoken[i];
                                objCashScrip.InstrumentType = schema.GetInstrumentType(dftCommCfsStruct.InstrumentType);
                                objCashScrip.OrderFlow = dftCommCfsStruct.OfType;
                                objCashScrip.OptionType = schema.GetOptionType(dftCommCfsStruct.OptionType);
                                // The cast to int drops any fractional part of the strike.
                                objCashScrip.StrikePrice = (int)commExpiry.StrikePrice;
                                objCashScrip.TickSize = schema.TickSize.ToString();
                                objCashScrip.Multiplier = schema.Multiplier;
                                objCashScrip.TradingUnit = schema.TradingUnit;
                                objCashScrip.PriceQuoteUnitFactor = schema.PriceQuoteUnitFactor;
                                objCashScrip.PriceQuoteQuantity = schema.PriceQuoteQuantity;
                                objCashScrip.MinLotQty = commExpiry.MinLotQty;
                                quantity += Convert.ToInt32(strtoken[i + 1]);
                                objCashScrip.CumulativeOpenInterest = quantity;
                                // With a zero running quantity the symbol is the name and expiry.
                                // Otherwise it is the name, expiry, option type and the quantity
                                // with two decimals, so 15 becomes "15.00".
                                if (objCashScrip.CumulativeOpenInterest == 0.0F)
                                {
                                    objCashScrip.TradingSymbol = objCashScrip.Name + Constants.Space + objCashScrip.ExpiryDate;
                                }
                                else
                                {
                                    objCashScrip.TradingSymbol = objCashScrip.Name + Constants.Space + strExpiry + Constants.Space + objCashScrip.OptionType + Constants.Space + objCashScrip.CumulativeOpenInterest.ToString("#######0.00");
                                }

                                // Trim drops a leading or trailing space left by an empty part;
                                // for example, a name followed by a space and an empty expiry
                                // becomes just the name.
                                objCashScrip.TradingSymbol = objCashScrip.TradingSymbol.Trim();
                                // Add throws on a code or trimmed symbol already present, which
                                // aborts the whole parse.
                                this.DicScripMaster.Add(objCashScrip.Token, objCashScrip);
                                this.ReverseScripMaster.Add(objCashScrip.TradingSymbol.Trim(), objCashScrip.Token);
                            }
                        }
                    }
                }

                // Completion is reported with 'S', the live contract count and
                // scripMasterDownloadedCountInt, which this path never increments.
                this.RaiseOnMasterProgress("Master Serilized......");
                MasterDownloadStatus = Constants.ScripMasterStatus.Success;
                SerializeScripMasterData(this.serializeFilePath);
                this.RaiseOnMasterCompleted('S', DicScripMaster.Count, this.scripMasterDownloadedCountInt.ToString());
                this.RaiseOnLogger("ParseDFTScripMasterDataNew");
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// It will parse new masters downloaded from Http Server in Byte Format.
        /// </summary>
        /// <param name="scripDetail">Comming data from server <see cref="FeedStructures.ScripDetails"/>.</param>
        public override void ParseScripMasterDataNewByte(FeedStructures.ScripDetails scripDetail)
        {
            // Byte-download counterpart of ParseScripMasterData. Records arrive in ContractDetails
            // as "code|details" strings rather than alternating array items, and the counts come
            // from ScripCount and AllSegmentCount. Staging, deletion, counting and completion
            // follow the same rules and use the same counter and staging maps.
            try
            {
                int scripCount = scripDetail.ScripCount;
                int newsCount = scripDetail.AllSegmentCount;
                // ScripCount is added, not ContractDetails.Count, so completion follows the
                // reported count even if the list length differs.
                ScripMasterCompletedCount += scripCount;
                for (int i = 0; i < scripDetail.ContractDetails.Count; i++)
                {
                    try
                    {
                        // Only the first two pipe-separated fields are used. A string without a
                        // pipe throws, and the record is logged and counted as a failure.
                        string[] scripDetails1 = scripDetail.ContractDetails[i].Split('|');
                        string instrumentToken = scripDetails1[0];
                        string[] scripDetails = scripDetails1[1].Split(' ');
                        CurrencyScripMaster currentScrips = new CurrencyScripMaster(Constants.SegmentCash, instrumentToken, scripDetails);
                        // As in the text path, EQ stages the contract, HOMESQ deletes the live one
                        // and other words are only counted.
                        if (scripDetails[scripDetails.Length - 1] == "EQ")
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    dicScripMasterBk.Add(instrumentToken, currentScrips);
                                    tempReverseScripMaster.Add(currentScrips.TradingSymbol, instrumentToken);
                                    this.scripMasterDownloadedCountInt++;
                                }
                            }
                            catch (Exception)
                            {
                                this.scripMasterDownloadedCountInt++;
                            }
                        }
                        else if (scripDetails[scripDetails.Length - 1] == "HOMESQ")
                        {
                            lock (DicScripMaster)
                            {
                                bool isRemoved = DicScripMaster.Remove(instrumentToken);
                                this.scripMasterDownloadedCountInt++;
                            }
                        }
                        else
                        {
                            this.scripMasterDownloadedCountInt++;
                        }
                    }
                    catch (Exception ex)
                    {
                        this.scripMasterDownloadedCountInt++;
                        this.RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    int percentage = 0;
                    if (newsCount > 0)
                    {
                        percentage = (ScripMasterCompletedCount * 100) / newsCount;
                    }

                    // The counter is shared with the text path, so batches of both kinds add to
                    // one running total.
                    if (newsCount == ScripMasterCompletedCount)
                    {
                        if (this.DicScripMaster.ContainsKey("PEMAHINDRA-I"))
                        {
                            Util.UpdateExpiryDate(this.DicScripMaster["PEMAHINDRA-I"], this.DicScripMaster["PEMAHINDRA-I"].Name + Constants.Space);
                        }

                        if (this.DicScripMaster.ContainsKey("PSBIN-I"))
                        {
                            Util.UpdateExpiryDate(this.DicScripMaster["PSBIN-I"], this.DicScripMaster["PSBIN-I"].Name + Constants.Space);
                        }

                        if (this.DicScripMaster.ContainsKey("PTATAMOTORS-I"))
                        {
                            Util.UpdateExpiryDate(this.DicScripMaster["PTATAMOTORS-I"], this.DicScripMaster["PTATAMOTORS-I"].Name + Constants.Space);
                        }

                        if (this.DicScripMaster.ContainsKey("PTATASTEEL-I"))
                        {
                            Util.UpdateExpiryDate(this.DicScripMaster["PTATASTEEL-I"], this.DicScripMaster["PTATASTEEL-I"].Name + Constants.Space);
                        }

                        // The counter is reset here, just as in the text path, so the next
                        // download starts from zero.
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (KeyValuePair<string, CurrencyScripMaster> keyValuePair in this.dicScripMasterBk)
                            {
                                DicScripMaster[keyValuePair.Key] = keyValuePair.Value;
                            }
                        }

                        this.dicScripMasterBk.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (KeyValuePair<string, string> keyValuePair in this.tempReverseScripMaster)
                            {
                                // As in the text path, trading symbols are added trimmed.
                                ReverseScripMaster[keyValuePair.Key.Trim()] = keyValuePair.Value;
                            }
                        }

                        this.tempReverseScripMaster.Clear();
                        MasterDownloadStatus = Constants.ScripMasterStatus.Success;
                        this.SerializeScripMasterData(this.serializeFilePath);
                        this.RaiseOnMasterCompleted('S', DicScripMaster.Count, this.scripMasterDownloadedCountInt.ToString());
                    }
                    else
                    {
                        if (percentage < 100)
                        {
                            this.RaiseOnMasterProgress(percentage.ToString());
                        }
                    }
                }
                catch (DivideByZeroException dive)
                {
                    this.RaiseOnLogger(dive.Message + dive.StackTrace);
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
        /// Delete the contracts that are replaced by the new masters.
        /// </summary>
        /// <param name="lstNew">List of <see cref="DFTCommodityScripMasterNew"/>.</param>
        public void DeleteUpdatedScrip(List<DFTCommodityScripMasterNew> lstNew)
        {
            // Collects the codes of live contracts that match an incoming contract on three
            // fields: Name equals the schema's symbol, ExpiryDate equals the expiry string built
            // as in ParseDFTScripMasterDataNew, and the option type equals that of an Others
            // entry. It then removes them.
            try
            {
                // Keys are collected first and removed afterwards because removing from a
                // Dictionary while enumerating it throws.
                List<string> strKeys = new List<string>();
                foreach (var schema in lstNew)
                {
                    foreach (var commExpiry in schema.CommExpiryDetails)
                    {
                        string strExpiry;
                        DateTime tmp = Constants.DFTdtPingTime.AddSeconds(commExpiry.ExpiryDate);
                        strExpiry = tmp.ToString("ddMMMyyyy");
                        if (commExpiry.ExpiryDate == 0)
                        {
                            strExpiry = string.Empty;
                        }

                        foreach (var dftCommCfsStruct in commExpiry.Others)
                        {
                            // The whole dictionary is scanned once per Others entry, so the cost
                            // grows with the number of entries times the number of contracts.
                            foreach (var cash in DicScripMaster)
                            {
                                if (cash.Value.Name == schema.ScripSymbol)
                                {
                                    if (cash.Value.ExpiryDate == strExpiry)
                                    {
                                        if (cash.Value.OptionType == schema.GetOptionType(dftCommCfsStruct.OptionType))
                                        {
                                            // A code can be collected more than once; its later
                                            // removals just return false.
                                            strKeys.Add(cash.Value.Token);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (var key in strKeys)
                {
                    bool isRemoved = this.DicScripMaster.Remove(key);
                }
            }
            catch (Exception ex)
            {
                // If the failure happens during the scan, none of the collected keys are removed.
                this.RaiseOnLogger(ex.ToString());
            }
        }
    }
}
