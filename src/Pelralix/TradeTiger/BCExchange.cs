/*
 * Builds and keeps the cash scrip master: a map from scrip code to CashScripMaster, the inherited
 * ReverseScripMaster from symbol to code, a map of CashIndexMaster records and a list of index
 * group names. The three packet parsers read record strings, stage additions in private temporary
 * maps and add to ScripMasterCompletedCount on each call. Only when that count equals the packet's
 * declared total do they merge the staged entries into the live maps, mark the download complete,
 * write the master to disk and raise the completion event. The two ParseDFTScripMasterData
 * overloads instead write straight into the live maps from structured arrays.
 * SerializeScripMasterData and DeSerializeScripMasterData store and restore the whole master as
 * one BinaryFormatter object in a single file.
 */
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The public maps and list are the live master; the private underscored maps are filled across
    /// the packets of one download and emptied when that download is merged.
    /// </summary>
    public class BCExchange : FeedExchange
    {
        /// <summary>
        /// Single file used for both saving and loading; DeSerializeScripMasterData ignores its
        /// argument and always reads this path.
        /// </summary>
        private string _fileFullPathScripMaster = FoldersPath.Reference.ScripMaster + "ScripMaster.dat";

        /// <summary>
        /// Live master keyed by scrip code. DeSerializeScripMasterData replaces the reference
        /// itself, and this map also serves as the lock object for most writes in this class.
        /// </summary>
        public Dictionary<string, CashScripMaster> DicScripMaster = new Dictionary<string, CashScripMaster>();
        /// <summary>
        /// Additions from the packet parsers collect here, keyed by scrip code, and are copied into
        /// DicScripMaster only when the accumulated record count reaches the total. Add throws on a
        /// code repeated within one download; the parsers catch that and count the record.
        /// </summary>
        private Dictionary<string, CashScripMaster> _tempDicScripMaster = new Dictionary<string, CashScripMaster>();
        /// <summary>
        /// Staged symbol-to-code pairs, merged into the inherited ReverseScripMaster at the same
        /// moment as _tempDicScripMaster.
        /// </summary>
        private Dictionary<string, string> _tempReverseScripMaster = new Dictionary<string, string>();
        /// <summary>
        /// Index records keyed by index code. Unlike scrip additions, the parsers add to this map
        /// directly without staging, so a download that is only partly received already shows here.
        /// </summary>
        public Dictionary<string, CashIndexMaster> DicCashIndexMaster = new Dictionary<string, CashIndexMaster>();
        /// <summary>
        /// In this class it only serves as a lock object guarding writes to DicCashIndexMaster,
        /// ListIndexgroup and the scrip maps during index parsing; nothing here adds to it.
        /// </summary>
        public Dictionary<string, CashIndexMaster> tempDicIndexMaster = new Dictionary<string, CashIndexMaster>();
        /// <summary>
        /// Distinct index group names. Each adding path checks before appending: the three-array
        /// DFT overload compares case-insensitively, and the others compare exactly.
        /// </summary>
        public List<string> ListIndexgroup = new List<string>();

        /// <summary>
        /// _downloadedSecurityCount counts handled records, including failed and duplicate ones. It
        /// is never reset in this class, so it keeps growing across downloads. _ccount is
        /// incremented once per record by the New and NewByte parsers.
        /// </summary>
        int _downloadedSecurityCount = 0, _ccount = 0;

        public BCExchange()
        {
        }

        public override void ThreadProcessReserved()
        {

        }

        /// <summary>
        /// Parses one packet in the pair layout. data[8] is the total scrip count of the whole
        /// download and data[9] the count in this packet. From data[10] on, each scrip takes two
        /// slots: its code, then a space-separated detail string whose last token is its flag.
        /// </summary>
        public override void ParseScripMasterData(string[] data)
        {
            try
            {

                // Example: data[9] = 3 gives an end offset of 10 + 3 * 2 = 16, so the loop visits
                // codes at 10, 12 and 14 with details at 11, 13 and 15.
                int cASH_SCRIPCOUNT = Convert.ToInt32(data[9]);
                int tOTAL_SCRIPCOUNT = Convert.ToInt32(data[8]);
                int cASH_SCRIPSTART_OFFSET = 10;
                int cASH_SCRIPEND_OFFSET = cASH_SCRIPSTART_OFFSET + cASH_SCRIPCOUNT * 2;

                // The packet count is added before any record is parsed, so progress counts every
                // declared record whether or not it parsed.
                ScripMasterCompletedCount += cASH_SCRIPCOUNT;

                for (int i = cASH_SCRIPSTART_OFFSET; i < cASH_SCRIPEND_OFFSET; i += 2)
                {
                    try
                    {
                        // The detail string is split on single spaces, and the constructor
                        // receives both the code and these tokens.
                        string[] innerString = data[i + 1].Split(' ');
                        CashScripMaster cashScripMaster = new CashScripMaster(Constants.BSE_CASH, data[i], innerString);

                        // Flag "k" stages an addition. A code or symbol that is already staged
                        // makes Add throw. The catch still counts the record, and if only the
                        // reverse Add failed, the forward entry stays staged.
                        if (innerString[innerString.Length - 1].Equals("k"))
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    _tempDicScripMaster.Add(data[i], cashScripMaster);
                                    _tempReverseScripMaster.Add(cashScripMaster.Symbol, data[i]);
                                    _downloadedSecurityCount++;
                                }

                            }
                            catch (Exception)
                            {
                                _downloadedSecurityCount++;
                            }


                        }
                        else if (innerString[innerString.Length - 1].Equals("d"))
                        {
                            lock (DicScripMaster)
                            {
                                // Flag "d" removes the code from the live map at once rather than
                                // staging the removal; ReverseScripMaster keeps the symbol.
                                // Removing a code that is absent changes nothing.
                                DicScripMaster.Remove(data[i]);
                                _downloadedSecurityCount++;
                            }
                        }
                        else
                        {
                            // Any other flag is counted and otherwise ignored.
                            _downloadedSecurityCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A record that fails to parse, such as one past the end of a packet
                        // shorter than its declared count, is counted and logged, and the loop
                        // carries on with the next pair.
                        _downloadedSecurityCount++;

                        RaiseOnLogger((ex.Message + ex.StackTrace));
                    }
                }

                try
                {
                    // Example: a total of 500 arrives in packets of 300 and 200. After the first,
                    // the accumulated count is 300 and progress 300 * 100 / 500 = 60 is reported.
                    // After the second it is 500, equal to the total, so the merge runs.
                    int ascripProgress = 0;
                    // A zero total leaves progress at 0 and skips the division.
                    if (tOTAL_SCRIPCOUNT > 0)
                        ascripProgress = ScripMasterCompletedCount * 100 / tOTAL_SCRIPCOUNT;

                    // The test is exact equality. If the accumulated count passes the total
                    // without meeting it, the merge does not run, and with progress at 100 or more
                    // no progress is reported either.
                    if (tOTAL_SCRIPCOUNT == ScripMasterCompletedCount)
                    {
                        // Reset before merging so the next download starts counting from zero.
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (KeyValuePair<string, CashScripMaster> entry in _tempDicScripMaster)
                            {
                                // Assignment through the indexer replaces an existing entry for
                                // the same code instead of throwing, so a scrip sent again updates
                                // the live record.
                                DicScripMaster[entry.Key] = entry.Value;
                            }
                        }
                        // The staging maps are cleared after the merge, ready for the next
                        // download.
                        _tempDicScripMaster.Clear();

                        lock (ReverseScripMaster)
                        {
                            foreach (KeyValuePair<string, string> entry in _tempReverseScripMaster)
                            {
                                ReverseScripMaster[entry.Key] = entry.Value;
                            }
                        }
                        _tempReverseScripMaster.Clear();

                        // Status is set before the save, so it reads complete even when the save
                        // is skipped or fails.
                        MasterDownloadStatus = Constants.ScripMasterStatus.COMPLETED;

                        // Writes the merged master to disk. SerializeScripMasterData itself skips
                        // the write in view mode or while either master map is empty.
                        SerializeScripMasterData(_fileFullPathScripMaster);
                        // Reports the live map size and, in this parser, the running count of
                        // handled records.
                        RaiseOnMasterCompleted('S', DicScripMaster.Count, _downloadedSecurityCount.ToString());
                    }
                    else if (ascripProgress < 100)
                    {
                        RaiseOnMasterProgress(ascripProgress.ToString());
                    }

                }
                catch (DivideByZeroException e)
                {
                    RaiseOnLogger((e.Message + e.StackTrace));

                }
                catch (Exception e)

                {
                    RaiseOnLogger((e.Message + e.StackTrace));
                }

            }
            catch (Exception e)
            {
                RaiseOnLogger((e.Message + e.StackTrace));
            }
        }

        /// <summary>
        /// Saves DicScripMaster, the index map and the group list as one ScripMasterSerialize
        /// object, recording the current time and setting both version fields to Version. Nothing
        /// is written in view mode, and an empty scrip or index map only logs the two counts. Any
        /// failure is logged rather than thrown.
        /// </summary>
        public override void SerializeScripMasterData(string serializeFilePath)
        {
            try
            {
                if (Constants.BSEFeedTradeStatus != Constants.TradeStatus.ViewMode)
                {
                    if (DicScripMaster.Count > 0 && DicCashIndexMaster.Count > 0)
                    {
                        ScripMasterSerialize sMSerializeObj = new ScripMasterSerialize(DicScripMaster);
                        sMSerializeObj.LastDownloadedTime = DateTime.Now.ToString();
                        sMSerializeObj.Exchange = ExchangeName;
                        sMSerializeObj.LocalVersion = Version;
                        sMSerializeObj.ServerVersion = Version;
                        sMSerializeObj.DicIndexMasterColl = DicCashIndexMaster;
                        sMSerializeObj.DicListIndexgroup = ListIndexgroup;

                        Stream stream = null;
                        try
                        {
                            // FileMode.Create truncates an existing file, so each save fully
                            // replaces the previous one.
                            stream = new FileStream(serializeFilePath, FileMode.Create, FileAccess.Write);
                            IFormatter converter = new BinaryFormatter();
                            converter.Serialize(stream, sMSerializeObj);
                            stream.Close();
                        }
                        finally
                        {
                            // The finally releases the file handle when Serialize throws; after a
                            // normal Close, the extra Dispose does nothing.
                            if (stream != null)
                                stream.Dispose();
                        }

                    }
                    else
                    {
                        RaiseOnLogger("Scrip Master Count : " + DicScripMaster.Count + "   Index Count : " + DicCashIndexMaster.Count);
                    }
                }
            }
            catch (Exception e)
            {
                RaiseOnLogger(e.ToString());
            }
        }


        /// <summary>
        /// Loads the saved master into this instance and returns the stored object. It returns null
        /// when the file is missing or reading fails.
        /// </summary>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                // The argument is overwritten, so the file read is always
                // _fileFullPathScripMaster, whatever the caller passes.
                fileName = _fileFullPathScripMaster;

                string filePath = fileName;

                if (File.Exists(filePath))
                {
                    using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        // BinaryFormatter restores the whole object graph written by
                        // SerializeScripMasterData. The cast throws if the file holds another
                        // type, and the catch then returns null.
                        ScripMasterSerialize getFromSerializeObj = (ScripMasterSerialize)new BinaryFormatter().Deserialize(stream);

                        // Replaces the live map reference itself rather than copying entries into
                        // the existing map.
                        DicScripMaster = (Dictionary<string, CashScripMaster>)getFromSerializeObj.DicMasterColleciton;
                        // Both fields are taken when either one is present, so if one was stored
                        // as null, the matching field here becomes null.
                        if (getFromSerializeObj.DicIndexMasterColl != null || getFromSerializeObj.DicListIndexgroup != null)
                        {
                            DicCashIndexMaster = (Dictionary<string, CashIndexMaster>)getFromSerializeObj.DicIndexMasterColl;
                            ListIndexgroup = (List<string>)getFromSerializeObj.DicListIndexgroup;
                        }

                        // Each entry is tagged with the cash exchange, and its symbol is added to
                        // ReverseScripMaster. Add throws on a symbol already present, including
                        // one left from an earlier load. The outer catch then returns null,
                        // although DicScripMaster has already been replaced.
                        foreach (KeyValuePair<string, CashScripMaster> pair in DicScripMaster)
                        {
                            pair.Value.Exchange = Constants.BSE_CASH;
                            ReverseScripMaster.Add(pair.Value.Symbol, pair.Key);
                        }

                        stream.Close();

                        // LocalVersion is set to 0 unless the stored timestamp string exactly
                        // equals the current DateTime.Now string, down to the second as formatted.
                        if (string.IsNullOrEmpty(getFromSerializeObj.LastDownloadedTime) || getFromSerializeObj.LastDownloadedTime != DateTime.Now.ToString())
                        {
                            getFromSerializeObj.LocalVersion = 0;
                        }

                        RaiseOnLogger("After DE-Serialize - Script Master Count : " + getFromSerializeObj.DicIndexMasterColl);
                        return getFromSerializeObj;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                RaiseOnLogger(e.ToString());
                return null;
            }

        }


        /// <summary>
        /// Parses one packet in the delimited layout. data[8] is the download's total and data[9]
        /// this packet's count. The slots from data[10] on are joined with "|" and re-split into
        /// records on the character of Constants.DRC_CASH. Each record is "|"-separated: field 0 is
        /// the record type, field 1 the code, and field 2 is space-separated with its third token
        /// as the flag.
        /// </summary>
        public override void ParseScripMasterDataNew(string[] data)
        {
            try
            {

                int cASH_SCRIPCOUNT = Convert.ToInt32(data[9]);
                int tOTAL_SCRIPCOUNT = Convert.ToInt32(data[8]);
                // Example: slots "a", "b" and "c" from index 10 join to "a|b|c". Trim removes "|"
                // only at the two ends, and RemoveEmptyEntries drops empty pieces from the split.
                string[] arrFullScripMaster = string.Join("|", data, 10, data.Length - 10).Trim('|').Split(new char[] { Convert.ToChar(Constants.DRC_CASH) }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < arrFullScripMaster.Length; i++)
                {
                    try
                    {
                        _ccount++;
                        // Records whose type equals Constants.CASH are scrips. Any other record
                        // longer than one character is read as an index.
                        if (arrFullScripMaster[i].Split('|')[0] == Constants.CASH)
                        {
                            CashScripMaster objCashScript = new CashScripMaster(Constants.BSE_CASH, arrFullScripMaster[i]);

                            // Example: a field 2 of "x y k" splits into three tokens, and token 2
                            // is "k". A field with fewer than three tokens throws
                            // IndexOutOfRangeException, which is caught below as a failed record.
                            if (arrFullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("k"))
                            {
                                try
                                {
                                    // Staging here locks _tempDicScripMaster, whereas
                                    // ParseScripMasterData locks DicScripMaster for the same maps.
                                    lock (_tempDicScripMaster)
                                    {
                                        _tempDicScripMaster.Add(arrFullScripMaster[i].Split('|')[1], objCashScript);
                                        _tempReverseScripMaster.Add(objCashScript.Symbol, arrFullScripMaster[i].Split('|')[1]);
                                        _downloadedSecurityCount++;
                                    }

                                }
                                catch (Exception)
                                {
                                    _downloadedSecurityCount++;
                                }


                            }
                            else if (arrFullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("d"))
                            {
                                lock (DicScripMaster)
                                {
                                    // Deletions take effect on the live map at once. They are not
                                    // counted in _downloadedSecurityCount and leave
                                    // ReverseScripMaster unchanged.
                                    bool Removed = DicScripMaster.Remove(objCashScript.ScripCode);
                                }
                            }
                            else
                            {
                                _downloadedSecurityCount++;
                            }
                        }
                        else if (arrFullScripMaster[i].Length > 1)
                        {
                            // Index flag "k" builds both an index record and a scrip record from
                            // the same string.
                            if (arrFullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("k"))
                            {
                                try
                                {
                                    CashIndexMaster cashIndexObj = new CashIndexMaster(arrFullScripMaster[i]);
                                    CashScripMaster objCashScript = new CashScripMaster(Constants.BSE_CASH, arrFullScripMaster[i]);
                                    lock (tempDicIndexMaster)
                                    {
                                        // The index goes straight into the live
                                        // DicCashIndexMaster, while its scrip record is only
                                        // staged. A duplicate index code throws here before
                                        // anything else is added, and the catch counts the record.
                                        DicCashIndexMaster.Add(arrFullScripMaster[i].Split('|')[1], cashIndexObj);
                                        if (!ListIndexgroup.Contains(cashIndexObj.IndexName))
                                        {
                                            ListIndexgroup.Add(cashIndexObj.IndexName);
                                        }

                                        _tempDicScripMaster.Add(arrFullScripMaster[i].Split('|')[1], objCashScript);
                                        _tempReverseScripMaster.Add(objCashScript.Symbol, arrFullScripMaster[i].Split('|')[1]);
                                        _downloadedSecurityCount++;
                                    }
                                }
                                catch (Exception)
                                {
                                    _downloadedSecurityCount++;
                                }
                            }
                            else if (arrFullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("d"))
                            {
                                lock (DicCashIndexMaster)
                                {
                                    // An index deletion removes only the index record; any scrip
                                    // entry for that code stays.
                                    bool rem = DicCashIndexMaster.Remove(arrFullScripMaster[i].Split('|')[1]);
                                }
                            }
                            else
                            {
                                _downloadedSecurityCount++;
                            }
                        }

                    }
                    catch (IndexOutOfRangeException ex)
                    {
                        // Short records land here. Both catches count and log the record, so one
                        // bad record does not stop the packet.
                        _downloadedSecurityCount++;
                        RaiseOnLogger((ex.Message + ex.StackTrace));
                    }
                    catch (Exception e)
                    {
                        _downloadedSecurityCount++;
                        RaiseOnLogger((e.Message + e.StackTrace));
                    }
                }

                try
                {
                    int ascripProgress = 0;
                    // Here the packet count is added after the records are parsed; the completion
                    // logic below matches ParseScripMasterData.
                    ScripMasterCompletedCount += cASH_SCRIPCOUNT;
                    if (tOTAL_SCRIPCOUNT > 0)
                        ascripProgress = ScripMasterCompletedCount * 100 / tOTAL_SCRIPCOUNT;

                    if (tOTAL_SCRIPCOUNT == ScripMasterCompletedCount)
                    {
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (KeyValuePair<string, CashScripMaster> entry in _tempDicScripMaster)
                            {
                                DicScripMaster[entry.Key] = entry.Value;
                            }
                        }
                        _tempDicScripMaster.Clear();

                        lock (ReverseScripMaster)
                        {
                            foreach (KeyValuePair<string, string> entry in _tempReverseScripMaster)
                            {
                                ReverseScripMaster[entry.Key] = entry.Value;
                            }
                        }
                        _tempReverseScripMaster.Clear();

                        MasterDownloadStatus = Constants.ScripMasterStatus.COMPLETED;

                        SerializeScripMasterData(_fileFullPathScripMaster);
                        // Unlike ParseScripMasterData, the third argument is the declared total
                        // rather than the handled-record counter.
                        RaiseOnMasterCompleted('S', DicScripMaster.Count, tOTAL_SCRIPCOUNT.ToString());
                    }
                    else if (ascripProgress < 100)
                    {
                        RaiseOnMasterProgress(ascripProgress.ToString());
                    }

                }
                catch (DivideByZeroException e)
                {
                    RaiseOnLogger((e.Message + e.StackTrace));

                }
                catch (Exception e)

                {
                    RaiseOnLogger((e.Message + e.StackTrace));
                }

            }
            catch (Exception e)
            {
                RaiseOnLogger((e.Message + e.StackTrace));
            }
        }

        /// <summary>
        /// Builds the master from three structured arrays in one call, with no staging or packet
        /// counting. It processes cash scrips first, then company names, then indices, writing all
        /// of them into the live maps while DicScripMaster is locked. The master is then saved on
        /// this thread and completion is raised with 'D'.
        /// </summary>
        public void ParseDFTScripMasterData(DFTCashScripMaster[] arrDFTCashScripMaster, DFTCompanyMaster[] arrDFTCompanyMaster, DFTIndicesMaster[] arrDFTInhdicesMaster)
        {
            try
            {
                MasterDownloadStatus = Constants.ScripMasterStatus.Downloading;
                RaiseOnMasterProgress("Custom Script Master File Downloaded.");

                lock (DicScripMaster)
                {
                    foreach (DFTCashScripMaster dft in arrDFTCashScripMaster)
                    {
                        // Cash flag 'N' adds the scrip; any other value removes it by code and by
                        // the untrimmed symbol. Add throws on a code or symbol already present.
                        // With no per-record catch, that ends the whole method in the outer catch
                        // and skips the save and the completion event.
                        if (dft.DelDeActFlag == 'N')
                        {
                            CashScripMaster csmObj = new CashScripMaster();
                            csmObj.IndexList = dft.IndexString;
                            csmObj.ScripCode = dft.ScripCode.ToString();
                            csmObj.Exchange = Constants.BSE_CASH;
                            csmObj.TickSize = Convert.ToInt64(dft.TickSize);
                            csmObj.Symbol = dft.ScripSymbol.Trim();
                            csmObj.InstType = dft.InstType;
                            csmObj.CompanyName = string.Empty;
                            csmObj.SurvIndCode = dft.SurvIndCode;

                            DicScripMaster.Add(dft.ScripCode.ToString(), csmObj);
                            ReverseScripMaster.Add(csmObj.Symbol.ToString(), dft.ScripCode.ToString());
                        }
                        else
                        {
                            bool rem = DicScripMaster.Remove(dft.ScripCode.ToString());
                            bool remr = ReverseScripMaster.Remove(dft.ScripSymbol);
                        }

                    }

                    RaiseOnMasterProgress("After Parsing Cash Scrip Master Start Time : ");


                    foreach (DFTCompanyMaster cin in arrDFTCompanyMaster)
                    {
                        // Finds the first scrip with the same symbol by scanning every value, so
                        // this loop costs scrips times companies. Companies with no matching
                        // symbol are skipped.
                        CashScripMaster cashScripMaster = DicScripMaster.Values.Where(n => n.Symbol == cin.ScripSymbol).FirstOrDefault();

                        if (cashScripMaster != null)
                        {
                            // A null or empty company name is stored as an empty string.
                            if (string.IsNullOrEmpty(cin.CompanyName))
                                DicScripMaster[cashScripMaster.ScripCode.ToString()].CompanyName = string.Empty;
                            else
                                DicScripMaster[cashScripMaster.ScripCode.ToString()].CompanyName = cin.CompanyName;
                        }
                    }

                    RaiseOnMasterProgress("After Parsing Cin End Time : ");

                    foreach (DFTIndicesMaster obj in arrDFTInhdicesMaster)
                    {
                        // For indices the flag has the opposite sense to the cash loop: 'Y'
                        // removes the index record and moves on, while any other value adds it.
                        // Removal leaves any scrip entry for the code in place.
                        if (obj.DelDeactActFlag == 'Y')
                        {
                            lock (DicCashIndexMaster)
                            {
                                bool rem = DicCashIndexMaster.Remove(obj.ScripCode.ToString());
                                continue;
                            }
                        }

                        try
                        {
                            CashIndexMaster cashIndexObj = new CashIndexMaster()
                            {
                                IndexCode = obj.ScripCode.ToString(),
                                IndexName = obj.GroupName,
                                IndexDescription = obj.ScripSymbol,
                            };

                            // Each index is also added as a scrip under the same code, so it
                            // appears in DicScripMaster and ReverseScripMaster. Its Exchange is
                            // Constants.CASH, not the Constants.BSE_CASH used for cash scrips.
                            CashScripMaster IndexScripObj = new CashScripMaster()
                            {
                                IndexList = Constants.CASH,
                                ScripCode = obj.ScripCode.ToString(),
                                Exchange = Constants.CASH,
                                TickSize = 0.00M,
                                Symbol = obj.ScripSymbol,
                                InstType = null,
                                CompanyName = string.Empty,
                            };
                            // Replaces the empty CompanyName set in the initializer just above.
                            IndexScripObj.CompanyName = Constants.INDICATOR;

                            lock (tempDicIndexMaster)
                            {
                                DicCashIndexMaster.Add(obj.ScripCode.ToString(), cashIndexObj);

                                // Group names are compared upper-cased, so names that differ only
                                // in case are kept once.
                                if (ListIndexgroup.Count(x => x.ToUpper() == cashIndexObj.IndexName.ToUpper()) == 0)
                                {
                                    ListIndexgroup.Add(cashIndexObj.IndexName);
                                }
                                // A code already used by a cash scrip throws here after the index
                                // record and group name were added. The catch counts the record
                                // without undoing those additions.
                                DicScripMaster.Add(obj.ScripCode.ToString(), IndexScripObj);
                                ReverseScripMaster.Add(obj.ScripSymbol, cashIndexObj.IndexCode);
                                _downloadedSecurityCount++;

                            }
                        }
                        catch (Exception)
                        {
                            _downloadedSecurityCount++;
                        }
                    }

                    // Unlike the other overload, the save happens on this thread before completion
                    // is raised.
                    MasterDownloadStatus = Constants.ScripMasterStatus.COMPLETED;

                    SerializeScripMasterData(_fileFullPathScripMaster);
                    RaiseOnMasterCompleted('D', DicScripMaster.Count, _downloadedSecurityCount.ToString());
                }
            }
            catch (Exception e)
            {
                RaiseOnLogger(e.ToString());
            }
        }

        /// <summary>
        /// In this overload, one cash array carries both scrips and indices, told apart by
        /// ScripType, and the company records also supply alias names. Everything is written into
        /// the live maps under the DicScripMaster lock, and the save is queued to the thread pool.
        /// </summary>
        public void ParseDFTScripMasterData(DFTCashScripMaster[] arrDFTCashScripMaster, DFTCompanyMaster[] arrDFTCompanyMaster, MasterDownloaderControl mscontrol)
        {
            try
            {
                RaiseOnLogger("---Script Master From CLR---");

                lock (DicScripMaster)
                {
                    MasterDownloadStatus = Constants.ScripMasterStatus.Downloading;
                    RaiseOnMasterProgress("Custom Script Master File Downloaded.");

                    foreach (DFTCashScripMaster dft in arrDFTCashScripMaster)
                    {
                        // ScripType 1 marks a cash scrip; every other type is treated as an index.
                        if (dft.ScripType == 1)
                        {
                            if (dft.DelDeActFlag == 'N')
                            {
                                CashScripMaster csmObj = new CashScripMaster();
                                // IndexList gets a trailing "|" here, unlike in the three-array
                                // overload.
                                csmObj.IndexList = dft.IndexString + "|";
                                csmObj.ScripCode = dft.ScripCode.ToString();
                                csmObj.Exchange = Constants.CASH;
                                csmObj.TickSize = Convert.ToInt64(dft.TickSize);
                                csmObj.Symbol = dft.ScripSymbol.Trim();
                                csmObj.InstType = dft.InstType;
                                csmObj.ScripType = dft.ScripType;
                                csmObj.CompanyName = string.Empty;
                                csmObj.Sector = dft.Sector;
                                csmObj.IndexGroup = dft.IndexGroup;
                                csmObj.SurvIndCode = dft.SurvIndCode;

                                // A duplicate code or symbol throws out of the loop to the outer
                                // catch, ending the method before the save and the completion
                                // event. The index branch below catches errors per record instead.
                                DicScripMaster.Add(csmObj.ScripCode, csmObj);
                                ReverseScripMaster.Add(csmObj.Symbol, csmObj.ScripCode);
                            }
                            else
                            {
                                bool remove = DicScripMaster.Remove(dft.ScripCode.ToString());
                                bool remr = ReverseScripMaster.Remove(dft.ScripSymbol);
                            }
                        }
                        else
                        {
                            // 'Y' removes only the index record; every other flag builds it.
                            if (dft.DelDeActFlag == 'Y')
                            {
                                lock (DicCashIndexMaster)
                                {
                                    bool rem = DicCashIndexMaster.Remove(dft.ScripCode.ToString());
                                    continue;
                                }
                            }
                            try
                            {
                                CashIndexMaster cio = new CashIndexMaster()
                                {
                                    IndexCode = dft.ScripCode.ToString(),
                                    IndexName = dft.GroupName,
                                    IndexDescription = dft.ScripSymbol.Trim(),
                                    IndexType = dft.ScripType.ToString()
                                };

                                CashScripMaster IndexScripObj = new CashScripMaster()
                                {
                                    IndexList = Constants.CASH,
                                    ScripCode = dft.ScripCode.ToString(),
                                    Exchange = Constants.CASH,
                                    TickSize = 0.00M,
                                    Symbol = dft.ScripSymbol.Trim(),
                                    InstType = dft.InstType,
                                    ScripType = dft.ScripType,
                                    SurvIndCode = dft.SurvIndCode,
                                    CompanyName = Constants.INDICATOR
                                };

                                lock (tempDicIndexMaster)
                                {
                                    // Both maps use the same code as their key. A failure here is
                                    // logged with the Constants.EXA prefix and, unlike in the
                                    // packet parsers, is not counted.
                                    DicCashIndexMaster.Add(IndexScripObj.ScripCode.ToString(), cio);

                                    if (!ListIndexgroup.Contains(cio.IndexName))
                                    {
                                        ListIndexgroup.Add(cio.IndexName);
                                    }
                                    DicScripMaster.Add(IndexScripObj.ScripCode.ToString(), IndexScripObj);
                                    ReverseScripMaster.Add(IndexScripObj.Symbol, IndexScripObj.ScripCode.ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                RaiseOnLogger(Global.Constants.EXA + ex.Message + ex.StackTrace);
                            }
                        }
                    }

                    RaiseOnMasterProgress("After Parsing Cash Scrip Master Start Time : ");


                    foreach (DFTCompanyMaster obj in arrDFTCompanyMaster)
                    {
                        try
                        {
                            CashScripMaster CsmObj = null;
                            // The symbol is trimmed on the caller's own object before the lookup,
                            // so it matches the trimmed symbols stored above.
                            obj.ScripSymbol = obj.ScripSymbol.Trim();
                            // Lookup goes from symbol to code through ReverseScripMaster, then
                            // from code to record. A symbol whose code is missing from
                            // DicScripMaster is logged, and unknown symbols are skipped without
                            // logging.
                            if (ReverseScripMaster.ContainsKey(obj.ScripSymbol))
                            {
                                if (DicScripMaster.ContainsKey(ReverseScripMaster[obj.ScripSymbol]))
                                {
                                    CsmObj = DicScripMaster[ReverseScripMaster[obj.ScripSymbol]];
                                }
                                else
                                {
                                    RaiseOnLogger(Global.Constants.ALS + obj.AliasName + Global.Constants.ALSTO + obj.ScripSymbol);
                                }
                            }
                            else
                            {
                                CsmObj = null;
                            }

                            if (CsmObj == null)
                                continue;

                            if (string.IsNullOrEmpty(obj.CompanyName))
                                CsmObj.CompanyName = string.Empty;
                            else
                                CsmObj.CompanyName = obj.CompanyName;

                            obj.AliasName = obj.AliasName.Trim();
                            // When the alias text contains Constants.SQUARE, only the
                            // comma-separated part before its first occurrence becomes AliasName.
                            if (obj.AliasName.Contains(Constants.SQUARE))
                            {
                                int ind = obj.AliasName.IndexOf(Constants.SQUARE);
                                string[] alsArr = new string[2];
                                alsArr[0] = obj.AliasName.Substring(0, ind);
                                alsArr[1] = obj.AliasName.Substring(ind + 3);

                                CsmObj.AliasName = alsArr[0].Split(',');
                                CsmObj.DisplayAliasInfo = obj.AliasName;
                            }
                            else
                            {
                                try
                                {
                                    if (ReverseScripMaster.ContainsKey(obj.ScripSymbol))
                                    {
                                        DicScripMaster[CsmObj.ScripCode].AliasName = obj.AliasName.Split(',');
                                    }
                                    else
                                    {
                                        RaiseOnLogger(Global.Constants.ALS + obj.AliasName + Global.Constants.ALSTO + obj.ScripSymbol);
                                    }
                                }
                                catch (System.Collections.Generic.KeyNotFoundException e)
                                {
                                    RaiseOnLogger(Global.Constants.ALS + obj.AliasName + Global.Constants.ALSTO + obj.ScripSymbol + e.ToString());
                                }
                                catch (Exception e)
                                {
                                    RaiseOnLogger(Global.Constants.ALS + obj.AliasName + Global.Constants.ALSTO + obj.ScripSymbol + e.ToString());
                                }
                            }
                            // DisplayAliasInfo always ends up holding the full trimmed alias text,
                            // whichever branch ran.
                            CsmObj.DisplayAliasInfo = obj.AliasName;
                        }
                        catch (System.Collections.Generic.KeyNotFoundException e)
                        {
                            RaiseOnLogger(e.ToString() + obj.AliasName + Global.Constants.ALSTO + obj.ScripSymbol);
                        }
                        catch (Exception e)
                        {
                            RaiseOnLogger(e.ToString() + obj.AliasName + Global.Constants.ALSTO + obj.ScripSymbol);
                        }
                    }

                    RaiseOnMasterProgress("After Parsing Cin End Time : ");

                    MasterDownloadStatus = Constants.ScripMasterStatus.COMPLETED;

                    // The save runs on a pool thread only when either array had entries, so it may
                    // happen after completion is raised and after the lock is released. It still
                    // skips the write if either master map is empty.
                    if (arrDFTCashScripMaster.Length > 0 || arrDFTCompanyMaster.Length > 0)
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(serializeDownload));
                    }

                    RaiseOnMasterProgress(Global.Constants.PAC);

                    // Completion is raised even when both arrays were empty. This overload never
                    // increments _downloadedSecurityCount, so the figure reported is whatever
                    // earlier calls left.
                    RaiseOnMasterCompleted('D', DicScripMaster.Count, _downloadedSecurityCount.ToString());
                }

                RaiseOnLogger(Global.Constants.PAD);
            }
            catch (Exception e)
            {
                RaiseOnLogger(e.ToString());
            }
        }

        /// <summary>
        /// WaitCallback target for the queued save; the state argument is ignored.
        /// </summary>
        private void serializeDownload(object e)
        {
            SerializeScripMasterData(_fileFullPathScripMaster);
        }

        /// <summary>
        /// Handles records the same way as ParseScripMasterDataNew, but the records arrive already
        /// split in scripDetail.Scrips. Progress adds CashRecordLength on each call and compares
        /// the sum against TotalNoOfRecords.
        /// </summary>
        public override void ParseScripMasterDataNewByte(ScripDetails scripDetail)
        {
            try
            {
                int tOTAL_MASTER_LENGTH = scripDetail.CashRecordLength;
                int tOTAL_NO_OF_RECORDS = scripDetail.TotalNoOfRecords;
                var fullScripMaster = scripDetail.Scrips;

                for (int i = 0; i < fullScripMaster.Count; i++)
                {
                    try
                    {
                        _ccount++;
                        if (fullScripMaster[i].Split('|')[0] == Constants.CASH)
                        {
                            // The record is read from scripDetail.Scrips directly, the same
                            // collection as fullScripMaster.
                            CashScripMaster objCashScript = new CashScripMaster(Constants.BSE_CASH, scripDetail.Scrips[i]);

                            if (fullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("k"))
                            {
                                try
                                {
                                    lock (_tempDicScripMaster)
                                    {
                                        _tempDicScripMaster.Add(fullScripMaster[i].Split('|')[1], objCashScript);
                                        _tempReverseScripMaster.Add(objCashScript.Symbol, fullScripMaster[i].Split('|')[1]);
                                        _downloadedSecurityCount++;
                                    }

                                }
                                catch (Exception)
                                {
                                    _downloadedSecurityCount++;
                                }


                            }
                            else if (fullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("d"))
                            {
                                lock (DicScripMaster)
                                {
                                    // As in the other packet parsers, deletions hit the live map
                                    // at once and are not counted.
                                    bool Removed = DicScripMaster.Remove(objCashScript.ScripCode);
                                }
                            }
                            else
                            {
                                _downloadedSecurityCount++;
                            }
                        }
                        else if (fullScripMaster[i].Length > 1)
                        {
                            if (fullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("k"))
                            {
                                try
                                {
                                    CashIndexMaster cashIndexObj = new CashIndexMaster(fullScripMaster[i]);
                                    CashScripMaster objCashScript = new CashScripMaster(Constants.BSE_CASH, scripDetail.Scrips[i]);
                                    lock (tempDicIndexMaster)
                                    {
                                        DicCashIndexMaster.Add(fullScripMaster[i].Split('|')[1], cashIndexObj);
                                        if (!ListIndexgroup.Contains(cashIndexObj.IndexName))
                                        {
                                            ListIndexgroup.Add(cashIndexObj.IndexName);
                                        }

                                        _tempDicScripMaster.Add(fullScripMaster[i].Split('|')[1], objCashScript);
                                        _tempReverseScripMaster.Add(objCashScript.Symbol, fullScripMaster[i].Split('|')[1]);
                                        _downloadedSecurityCount++;
                                    }
                                }
                                catch (Exception)
                                {
                                    _downloadedSecurityCount++;
                                }
                            }
                            else if (fullScripMaster[i].Split('|')[2].Split(' ')[2].Equals("d"))
                            {
                                lock (DicCashIndexMaster)
                                {
                                    bool rem = DicCashIndexMaster.Remove(fullScripMaster[i].Split('|')[1]);
                                }
                            }
                            else
                            {
                                _downloadedSecurityCount++;
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        // Every record failure, including a field 2 with fewer than three tokens,
                        // is counted and logged here.
                        _downloadedSecurityCount++;
                        RaiseOnLogger((e.Message + e.StackTrace));
                    }
                }

                try
                {
                    int ascripProgress = 0;
                    // Example: with TotalNoOfRecords 1000 and calls carrying 400 and then 600, the
                    // first call reports 40 and the second reaches 1000 and merges. The lengths
                    // must add up exactly to the total for the merge to happen.
                    ScripMasterCompletedCount += tOTAL_MASTER_LENGTH;
                    if (tOTAL_NO_OF_RECORDS > 0)
                        ascripProgress = ScripMasterCompletedCount * 100 / tOTAL_NO_OF_RECORDS;

                    if (tOTAL_NO_OF_RECORDS == ScripMasterCompletedCount)
                    {
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (KeyValuePair<string, CashScripMaster> entry in _tempDicScripMaster)
                            {
                                DicScripMaster[entry.Key] = entry.Value;
                            }
                        }
                        _tempDicScripMaster.Clear();

                        lock (ReverseScripMaster)
                        {
                            foreach (KeyValuePair<string, string> entry in _tempReverseScripMaster)
                            {
                                ReverseScripMaster[entry.Key] = entry.Value;
                            }
                        }
                        _tempReverseScripMaster.Clear();

                        MasterDownloadStatus = Constants.ScripMasterStatus.COMPLETED;

                        SerializeScripMasterData(_fileFullPathScripMaster);
                        // Reports the declared record total as the third argument.
                        RaiseOnMasterCompleted('S', DicScripMaster.Count, tOTAL_NO_OF_RECORDS.ToString());
                    }
                    else if (ascripProgress < 100)
                    {
                        RaiseOnMasterProgress(ascripProgress.ToString());
                    }
                }
                catch (DivideByZeroException e)
                {
                    RaiseOnLogger((e.Message + e.StackTrace));
                }
                catch (Exception e)
                {
                    RaiseOnLogger((e.Message + e.StackTrace));
                }
            }
            catch (Exception e)
            {
                RaiseOnLogger((e.Message + e.StackTrace));
            }
        }
    }
}
