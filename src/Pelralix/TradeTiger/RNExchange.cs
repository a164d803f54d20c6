/*
 * Builds and stores this exchange's scrip master, a map from scrip code to CurrencyScripMaster,
 * and a reverse map from trimmed token to code, kept in the inherited ReverseScripMaster. The two
 * string and byte parsers take the master in chunks: each chunk's BSECD rows are staged in the
 * private token maps, and the staged rows are merged into the live maps only when the running
 * count reaches the announced total. After the merge the parser saves the master to disk and
 * raises the completed event. DeSerializeScripMasterData reloads a saved master and rebuilds the
 * reverse map. ParseDFTScripMasterDataNew applies an update list, calling DeleteUpdatedScrips
 * first to remove the entries it will add again.
 */
namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ScripMasterDownloader;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.Tools;

    using FeedStructures;
    using Constants = Pelralix.TradeTiger.Global.Constants;


    public class RNExchange : FeedExchange
    {
        /// <summary>
        /// Fixed location of the saved master, built from the scrip master folder and file name;
        /// both the save calls and the load use it.
        /// </summary>
        private string filePath = FoldersPath.Reference.ScripMaster + Constants.ScripMasterFileName;
        /// <summary>
        /// Count of rows rejected across every parse call: duplicates, segments other than BSECD or
        /// BSEFUT, and rows that throw. Nothing here resets it, and it is passed as text to the
        /// completed event.
        /// </summary>
        private int invalidScripMaster;
        /// <summary>
        /// Staging map from scrip code to parsed scrip for the current download; rows are held here
        /// across chunk calls until the final chunk merges them into DicScripMaster.
        /// </summary>
        private Dictionary<string, CurrencyScripMaster> dicToken = new Dictionary<string, CurrencyScripMaster>();
        /// <summary>
        /// Staging map from token to scrip code, filled together with dicToken and merged into
        /// ReverseScripMaster at completion.
        /// </summary>
        private Dictionary<string, string> dicReverseToken = new Dictionary<string, string>();

        /// <summary>
        /// The dic scrip master.
        /// </summary>
        public Dictionary<string, CurrencyScripMaster> DicScripMaster = new Dictionary<string, CurrencyScripMaster>();

        /// <summary>
        /// The dic scrip master new.
        /// </summary>
        public Dictionary<string, CurrencyScripMaster> DicScripMasterNew = new Dictionary<string, CurrencyScripMaster>();


        /// <summary>
        /// Initializes a new instance of the <see cref="RNExchange"/> class.
        /// </summary>
        public RNExchange()
        {

        }

        #region "Override"

        /// <summary>
        /// The thread process reserved.
        /// </summary>
        public override void ThreadProcessReserved()
        {
            // No Need
        }

        /// <summary>
        /// The parse scrip master data.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public override void ParseScripMasterData(string[] data)
        {
            // Any error reading the header fields, for example a missing index or a non-numeric
            // count, is logged, and the whole chunk is dropped.
            try
            {
                // data[9] holds the number of scrips in this chunk and data[8] the total for the
                // whole download. From index 10 each scrip takes two slots, the code and then its
                // space-separated fields. With a count of 3, endIndex is 16 and the pairs sit at
                // 10/11, 12/13 and 14/15.
                var orderInfoCount = Convert.ToInt32(data[9].Trim());
                var noofRecords = Convert.ToInt32(data[8].Trim());
                var startIndex = 10;
                var endIndex = 10 + (orderInfoCount * 2);

                // The count is added before any row is parsed, so rejected rows still count toward
                // completion.
                ScripMasterCompletedCount = ScripMasterCompletedCount + orderInfoCount;

                for (var orderIndex = startIndex; orderIndex < endIndex; orderIndex = orderIndex + 2)
                {
                    try
                    {
                        // The last space-separated field names the segment, and the branches below
                        // test it.
                        var scripParam = data[orderIndex + 1].Split(' ');

                        var scrip = new CurrencyScripMaster(Constants.ScripMasterFileName, data[orderIndex], scripParam);

                        // For BSECD
                        if (scripParam[scripParam.Length - 1] == "BSECD")
                        {
                            try
                            {
                                // Staging is done under the DicScripMaster lock, so the merge at
                                // completion cannot run at the same moment. A duplicate code or
                                // token makes Add throw, and the row is counted as invalid. If the
                                // reverse Add throws after the forward Add succeeded, the forward
                                // entry stays staged.
                                lock (DicScripMaster)
                                {
                                    dicToken.Add(data[orderIndex], scrip);
                                    dicReverseToken.Add(scrip.Token, data[orderIndex]);
                                }
                            }
                            catch (Exception)
                            {

                                invalidScripMaster = invalidScripMaster + 1;
                            }

                           
                        }

                        // For BSEFUT
                        else if (scripParam[scripParam.Length - 1] == "BSEFUT")
                        {
                            lock (DicScripMaster)
                            {
                                var valf = DicScripMaster.ContainsKey(data[orderIndex]);
                            }
                        }
                        else
                        {
                            invalidScripMaster = invalidScripMaster + 1;
                        }
                    }
                    catch (Exception exp)
                    {
                        // Per-row failures, such as a short line, are logged and counted, and the
                        // loop goes on with the next pair.
                        invalidScripMaster = invalidScripMaster + 1;
                        RaiseOnLogger(exp.Message + exp.StackTrace);
                    }
                }

                try
                {
                    var per = 0;
                    if (noofRecords > 0)
                    {
                        // Percentage done, using integer division; for example, 250 completed of
                        // 1000 gives 25. The noofRecords check keeps a zero total from dividing.
                        per = (ScripMasterCompletedCount * 100) / noofRecords;
                    }

                    // Completion needs an exact match with the total. If the running count passes
                    // the total without equalling it, per is 100 or more and neither branch runs.
                    if (noofRecords == ScripMasterCompletedCount)
                    {
                        // The counter is reset before the merge so that a later download starts
                        // again from zero.
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (var scono in dicToken)
                            {
                                // A code already present is replaced by the staged entry.
                                DicScripMaster[scono.Key] = scono.Value;
                            }
                        }

                        dicToken.Clear();

                        // Reverse keys are trimmed as they are merged, so lookups must use trimmed
                        // tokens.
                        lock (ReverseScripMaster)
                        {
                            foreach (var row in dicReverseToken)
                            {
                                ReverseScripMaster[row.Key.Trim()] = row.Value;
                            }
                        }

                        dicReverseToken.Clear();

                        // The status is set before saving, and the completed event reports the
                        // live master's size together with the invalid count.
                        MasterDownloadStatus = Constants.ScripMasterStatus.LocalMasterCompleted;
                        SerializeScripMasterData(this.filePath);

                        RaiseOnMasterCompleted('S', DicScripMaster.Count, invalidScripMaster.ToString());
                    }
                    else if (per < 100)
                    {
                        RaiseOnMasterProgress(per.ToString());
                    }
                }
                catch (DivideByZeroException exp)
                {
                    RaiseOnLogger(exp.Message + exp.StackTrace);
                }
                catch (Exception exp)
                {
                    RaiseOnLogger(exp.Message + exp.StackTrace);
                }
            }
            catch (Exception exp)
            {
                RaiseOnLogger(exp.Message + exp.StackTrace);
            }
        }

        /// <summary>
        /// The serialize scrip master data.
        /// </summary>
        /// <param name="serializeFilePath">
        /// The serialize file path.
        /// </param>
        public override void SerializeScripMasterData(string serializeFilePath)
        {
            try
            {
                // Saving is skipped while the feed trade status is Nscreener; then nothing is
                // written and no error is logged.
                if (Constants.NSECurrFeedTradeStatus != Constants.TradeStatus.Nscreener)
                {
                    // The whole live master is wrapped with the file name and exchange, and both
                    // the local and server versions are set to the current Version.
                    var scripMasterSerialize = new ScripMasterSerialize(DicScripMaster);
                    scripMasterSerialize.MasterFileName = Constants.ScripMasterFileName.ToString();
                    scripMasterSerialize.Exchange = ExchangeName;
                    scripMasterSerialize.LocalVersion = Version;
                    scripMasterSerialize.ServerVersion = Version;

                    // FileMode.Create replaces any existing file, so each save writes the whole
                    // master again.
                    using (Stream fileStream = File.Open(serializeFilePath, FileMode.Create, FileAccess.Write))
                    {
                        var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        binaryFormatter.Serialize(fileStream, scripMasterSerialize);
                        fileStream.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                RaiseOnLogger(exp.ToString());
            }
        }

        /// <summary>
        /// The de serialize scrip master data.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <returns>
        /// Returns Scrip Master Serialize Object
        /// </returns>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                // The argument is ignored: the path always comes from filePath, with its extension
                // changed to ".smr".
                fileName = this.filePath;
                using (Stream fileStream = File.Open(Path.ChangeExtension(fileName, ".smr"), FileMode.Open, FileAccess.Read))
                {
                    var scripMasterSerialize = (ScripMasterSerialize)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(fileStream);
                    fileStream.Close();
                    // The loaded map replaces the live master outright, and the fields below are
                    // then rebuilt on each entry.
                    DicScripMaster = (Dictionary<string, CurrencyScripMaster>)scripMasterSerialize.DicMasterColleciton;
                    foreach (var scrip in DicScripMaster)
                    {
                        // Name is the symbol up to the first space. For example, "ABC XYZ" gives
                        // "ABC", and a symbol with no space is used whole.
                        if (scrip.Value.Token.IndexOf(' ') != -1)
                        {
                            scrip.Value.Name = scrip.Value.Token.Substring(0, scrip.Value.Token.IndexOf(' '));
                        }
                        else
                        {
                            scrip.Value.Name = scrip.Value.Token;
                        }

                        // The exchange segment is reset to this exchange's file name, and the
                        // reverse map is rebuilt from each trimmed token. Add throws if two
                        // entries share a token; the catch then returns null, although
                        // DicScripMaster has already been replaced.
                        scrip.Value.ExchangeSegment = Constants.ScripMasterFileName;
                        ReverseScripMaster.Add(scrip.Value.Token.Trim(), scrip.Key);
                    }

                    // A file saved under another master name, or under none, reports local version
                    // 0 while its entries stay loaded.
                    if (string.IsNullOrEmpty(scripMasterSerialize.MasterFileName) || scripMasterSerialize.MasterFileName != Constants.ScripMasterFileName.ToString())
                    {
                        scripMasterSerialize.LocalVersion = 0;
                    }

                    return scripMasterSerialize;
                }
            }
            catch (Exception exp)
            {
                // Any failure, such as a missing file or unreadable data, is logged and null is
                // returned.
                RaiseOnLogger(exp.ToString());
                return null;
            }
        }

        /// <summary>
        /// The parse scrip master data new.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public override void ParseScripMasterDataNew(string[] data)
        {
        }

        /// <summary>
        /// The parse scrip master data new byte.
        /// </summary>
        /// <param name="scripDetail">
        /// The scrip detail.
        /// </param>
        public override void ParseScripMasterDataNewByte(ScripDetails scripDetail)
        {
            try
            {
                // Same flow as the string parser, but each row comes as one "code|fields" string,
                // and RecordsCount gives the download total.
                var orderInfoCount = scripDetail.OrderInfoCount;
                var noofRecords = scripDetail.RecordsCount;

                // Completion is counted from OrderInfoCount, while the loop below walks every
                // entry in ScripDetailInfo, so the two can differ.
                ScripMasterCompletedCount = ScripMasterCompletedCount + orderInfoCount;

                var orderIndex = 0;
                while (orderIndex < scripDetail.ScripDetailInfo.Count)
                {
                    try
                    {
                        // A row with no '|' leaves no second part, and that throws; the row is
                        // then counted as invalid by the catch below.
                        var scripMasterValue = scripDetail.ScripDetailInfo[orderIndex].Split('|');
                        var scripCode = scripMasterValue[0];
                        scripMasterValue = scripMasterValue[1].Split(' ');
                        var scrip = new CurrencyScripMaster(Constants.ScripMasterFileName, scripCode, scripMasterValue);

                        // For BSECD
                        if (scripMasterValue[scripMasterValue.Length - 1] == "BSECD")
                        {
                            try
                            {
                                // A duplicate code or token throws here and is counted as invalid,
                                // as in the string parser.
                                lock (DicScripMaster)
                                {
                                    dicToken.Add(scripCode, scrip);
                                    dicReverseToken.Add(scrip.Token, scripCode);
                                }

                            }
                            catch (Exception)
                            {
                                invalidScripMaster = invalidScripMaster + 1;
                            }
                        }

                            // For BSEFUT
                        else if (scripMasterValue[scripMasterValue.Length - 1] == "BSEFUT")
                        {
                            lock (DicScripMaster)
                            {
                                var valf = DicScripMaster.ContainsKey(scripCode);
                            }
                        }

                        // For Others
                        else
                        {
                            invalidScripMaster = invalidScripMaster + 1;
                        }
                    }
                    catch (Exception exp)
                    {
                        invalidScripMaster = invalidScripMaster + 1;
                        RaiseOnLogger(exp.Message + exp.StackTrace);
                    }

                    orderIndex++;
                }

                try
                {
                    var per = 0;
                    if (noofRecords > 0)
                    {
                        // Integer percentage of the total, guarded against a zero total; it is
                        // reported only while the download is not complete.
                        per = (ScripMasterCompletedCount * 100) / noofRecords;
                    }

                    if (noofRecords == ScripMasterCompletedCount)
                    {
                        // On an exact match with the total, the counter is reset, the staged rows
                        // are merged and cleared, the master is saved and completion is raised, in
                        // the same order as in the string parser.
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (var scono in dicToken)
                            {
                                DicScripMaster[scono.Key] = scono.Value;
                            }
                        }

                        dicToken.Clear();

                        lock (ReverseScripMaster)
                        {
                            foreach (var row in dicReverseToken)
                            {
                                // As in the string parser, the keys here are added trimmed.
                                ReverseScripMaster[row.Key.Trim()] = row.Value;
                            }
                        }

                        dicReverseToken.Clear();

                        MasterDownloadStatus = Constants.ScripMasterStatus.LocalMasterCompleted;
                        SerializeScripMasterData(this.filePath);

                        RaiseOnMasterCompleted('S', DicScripMaster.Count, invalidScripMaster.ToString());
                    }
                    else if (per < 100)
                    {
                        RaiseOnMasterProgress(per.ToString());
                    }
                }
                catch (DivideByZeroException exp)
                {
                    RaiseOnLogger(exp.Message + exp.StackTrace);
                }
                catch (Exception exp)
                {
                    RaiseOnLogger(exp.Message + exp.StackTrace);
                }
            }
            catch (Exception exp)
            {
                RaiseOnLogger(exp.Message + exp.StackTrace);
            }
        }

        /// <summary>
        /// The parse DFT scrip master data new.
        /// </summary>
        /// <param name="lstNew">
        /// The lst new.
        /// </param>
        public void ParseDFTScripMasterDataNew(List<DFTRNScripMaster> lstNew, MasterDownloaderControl ms)
        {

            try
            {
                RaiseOnLogger("ParseDFTRNScripMasterDataNew Started..");

                // The status stays at DownloadingMaster while the update is applied, and is set to
                // LocalMasterCompleted only after every scrip has been added.
                MasterDownloadStatus = Constants.ScripMasterStatus.DownloadingMaster;
                RaiseOnMasterProgress("Deleting updated scrips..");

                // Matching entries are removed first, because the Add calls below throw on a key
                // that already exists.
                DeleteUpdatedScrips(lstNew);

                foreach (var scripMaster in lstNew)
                {
                    foreach (var ExpiryDetails in scripMaster.RNExpiryDetails)
                    {
                        string ExpiryDate;

                        // The expiry arrives as seconds added to Constants.DFTdtPingTime and is
                        // written as yyyyMMdd; a zero value means no expiry and gives an empty
                        // string.
                        DateTime dtPingTime = Constants.DFTdtPingTime.AddSeconds(ExpiryDetails.ExpiryDate);
                        ExpiryDate = dtPingTime.ToString("yyyyMMdd");

                        if (ExpiryDetails.ExpiryDate == 0)
                            ExpiryDate = string.Empty;

                        foreach (var expiryStruct in ExpiryDetails.Others)
                        {
                            // Only groups flagged 'N' are added; groups with any other flag were
                            // removed by DeleteUpdatedScrips and are not added back.
                            if (ExpiryDetails.DelDeactActFlag == 'N')
                            {
                                // The list alternates scrip code and strike: the first strike is
                                // absolute and each later one is added to the previous one. For
                                // example, "101,500,102,50,103,50" gives codes 101, 102 and 103
                                // with strikes 500, 550 and 600. A list with fewer than two items
                                // throws at this line.
                                var ArrScripCode = expiryStruct.ScipCodesWithStrikes.Split(',');
                                var tempStrike = Convert.ToSingle(ArrScripCode[1]);
                                for (var i = 0; i < ArrScripCode.Length; i = i + 2)
                                {
                                    var scrip = new CurrencyScripMaster
                                    {
                                        ExchangeSegment = Constants.ScripMasterFileName,
                                        Multiplier = scripMaster.Multiplier,
                                        Expiry = ExpiryDate,
                                        TickSize = scripMaster.TickSize.ToString(),
                                        Group = scripMaster.GetInstrumentType(expiryStruct.OfType),
                                        InstrumentName = scripMaster.GetInstrumentType(expiryStruct.InstrumentType),
                                        LotSize = ExpiryDetails.MinLotQty,
                                        UnderlyingName = ExpiryDetails.DelDeactActFlag,
                                        OptionType =
                                            scripMaster.GetOptionType(expiryStruct.OptionType),
                                        ScripToken = ArrScripCode[i],
                                        Token = scripMaster.ScripSymbol
                                    };

                                    scrip.Name = scripMaster.ScripSymbol;

                                    if (i > 0)
                                    {
                                        tempStrike = tempStrike + Convert.ToSingle(ArrScripCode[i + 1]);
                                    }

                                    // Formatting to two decimals and parsing back rounds the
                                    // strike to two places.
                                    scrip.StrikePrice = Convert.ToSingle(tempStrike.ToString("00000000.00"));
                                    // A zero strike gives the key "Name-Expiry", which is "Name-"
                                    // when there is no expiry. Other strikes give
                                    // Name-Expiry-OptionType-strike, where the strike is padded to
                                    // 8 digits and 2 decimals, for example 550 as 00000550.00.
                                    if (scrip.StrikePrice == 0.00f)
                                    {
                                        scrip.Token = scrip.Name + "-" + scrip.Expiry;
                                    }
                                    else
                                    {
                                        scrip.Token = scrip.Name + "-" + ExpiryDate + "-" + scrip.OptionType + "-" + scrip.StrikePrice.ToString("00000000.00");
                                    }

                                    scrip.Token = scrip.Token.Trim();

                                    // A code or token that is already present throws. The outer
                                    // catch then logs it and stops the whole update, so the save
                                    // and the completed event are skipped.
                                    DicScripMaster.Add(scrip.ScripToken, scrip);
                                    ReverseScripMaster.Add(scrip.Token.Trim(), scrip.ScripToken);
                                }
                            }
                        }
                    }
                }

                RaiseOnMasterProgress("Serializing updated scrips..");

                MasterDownloadStatus = Constants.ScripMasterStatus.LocalMasterCompleted;
                SerializeScripMasterData(this.filePath);

                // The completed event reports the invalid count, which this method never
                // increments.
                RaiseOnMasterCompleted('S', DicScripMaster.Count, invalidScripMaster.ToString());

                RaiseOnLogger("ParseDFTRNScripMasterDataNew Completed...");
            }
            catch (Exception exp)
            {
                RaiseOnLogger("ParseDFTRNScripMasterDataNew : " + exp.Message + exp.StackTrace);
            }
        }

        /// <summary>
        /// The delete updated scrips.
        /// </summary>
        /// <param name="lstNew">
        /// The lst new.
        /// </param>
        public void DeleteUpdatedScrips(List<DFTRNScripMaster> lstNew)
        {
            try
            {
                // Keys are gathered first and removed after the loops, because removing from
                // DicScripMaster while it is being enumerated would throw.
                var lstDelete = new List<string>();
                var lstDeleteReverse = new List<string>();

                foreach (var scripMaster in lstNew)
                {
                    foreach (var ExpiryDetails in scripMaster.RNExpiryDetails)
                    {
                        string ExpiryDate;

                        DateTime dtPingTime = Constants.DFTdtPingTime.AddSeconds(ExpiryDetails.ExpiryDate);
                        ExpiryDate = dtPingTime.ToString("yyyyMMdd");

                        if (ExpiryDetails.ExpiryDate == 0)
                            ExpiryDate = string.Empty;

                        foreach (var expiryStruct in ExpiryDetails.Others)
                        {
                            // Each update group scans the whole master. For a large master with
                            // many groups this is the costly step.
                            foreach (var scripDetails in DicScripMaster)
                            {
                                // An entry matches on symbol, expiry and option type only,
                                // whatever its strike or the group's flag, so every strike of that
                                // series is removed. The expiry is computed the same way as in the
                                // add step, so that the strings compare equal.
                                if (scripDetails.Value.Name == scripMaster.ScripSymbol &&
                                    scripDetails.Value.Expiry ==
                                    ExpiryDate &&
                                    scripDetails.Value.OptionType ==
                                    scripMaster.GetOptionType(expiryStruct.OptionType))
                                {
                                    lstDelete.Add(scripDetails.Value.ScripToken);
                                    lstDeleteReverse.Add(scripDetails.Value.Token.Trim());
                                }
                            }
                        }
                    }
                }

                foreach (var deleteToken in lstDelete)
                {
                    // Entries are removed by ScripToken, which is the key that the add step uses.
                    // Remove on a missing key returns false, so keys collected twice do no harm.
                    DicScripMaster.Remove(deleteToken);
                }

                foreach (var deletetoken in lstDeleteReverse)
                {
                    ReverseScripMaster.Remove(deletetoken);
                }
            }
            catch (Exception exp)
            {
                // An error here is logged and not passed on, so the add step still runs and may
                // then meet duplicates.
                RaiseOnLogger(exp.Message + exp.StackTrace);
            }
        }
        #endregion
    }
}
