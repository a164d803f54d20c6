/*
 * Holds the mutual-fund scrip master in memory and saves it to disk. Records arrive as
 * '$'-separated value lists whose ninth value selects the action: "1" adds, "4" removes, and
 * anything else is only counted. ParseDFTScripMasterDataNew applies a full response straight to
 * DicScripMaster and ReverseScripMaster, while ParseScripMasterData and
 * ParseScripMasterDataNewByte stage additions in lstTemp and lstTempFeed until the running
 * ScripMasterCompletedCount equals the consignment total, then merge them. Each completed load
 * calls SerializeScripMasterData and raises the completion event, and DeSerializeScripMasterData
 * rebuilds both dictionaries from a saved file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class MFExchange : FeedExchange
    {
        /// <summary>
        /// Tally of records handled by the parse methods, whether added, removed, ignored or
        /// failed; each record raises it by exactly one, and it is reported as text in the
        /// completion event.
        /// </summary>
        private int _scripMasterCount = 0;
        /// <summary>
        /// Live master keyed by scrip key; the parse methods lock on this instance while changing
        /// it, and DeSerializeScripMasterData replaces the instance.
        /// </summary>
        public Dictionary<string, MFMaster> DicScripMaster = new Dictionary<string, MFMaster>();
        /// <summary>
        /// Additions from the current consignment, held back until the consignment is complete and
        /// then copied into DicScripMaster.
        /// </summary>
        private Dictionary<string, MFMaster> lstTemp = new Dictionary<string, MFMaster>();
        /// <summary>
        /// Staged pairs of a record's ToString text and its key, which become ReverseScripMaster
        /// entries when the consignment completes.
        /// </summary>
        private Dictionary<string, string> lstTempFeed = new Dictionary<string, string>();
        /// <summary>
        /// Path used for saving and, with ".dat" turned into "_D.dat", for loading.
        /// </summary>
        private string _serializeFileName = FoldersPath.Reference.ScripMaster +
                                            Constants.REFERANCE_FILENAME_MF;

        public MFExchange()
            : base()
        {
        }

        public override void ThreadProcessReserved()
        {
        }

        public static void LoadUsrDefinedSchemeList()
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(FoldersPath.Reference.MFScripListFolderPath);
                if (directory.Exists)
                {
                    foreach (var file in directory.GetFiles())
                    {
                        var fileNameWithoutExt = Path.GetFileNameWithoutExtension(file.FullName);
                        bool isUserScheme = fileNameWithoutExt.Equals("MFUserScheme");
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Applies a full downloaded master in one pass, with no staging: each add or remove goes
        /// straight into DicScripMaster and ReverseScripMaster under the DicScripMaster lock, then
        /// the status becomes Completed, the file is saved and completion is raised.
        /// </summary>
        public void ParseDFTScripMasterDataNew(DFTMFMasterResponse[] data,
            MasterDownloaderControl ms)
        {
            try
            {
                RaiseOnLogger("Adding MF Script Master to Repositroy");
                // Status stays RetryProcessing while records are applied; an exception that
                // escapes outside the loop leaves it there instead of reaching Completed.
                MasterDownloadStatus = Constants.ScripMasterStatus.RetryProcessing;
                RaiseOnMasterProgress("Script Master Write Lock Aquired for MF");
                // Set rather than added to, because this response carries the whole master instead
                // of one consignment.
                ScripMasterCompletedCount = data.Length;
                for (int i = 0; i < data.Length; i++)
                {
                    try
                    {
                        // The key is the text before the first '|', but the values are split from
                        // the whole string, so the first value still carries the key and the pipe:
                        // "K1|a$b" gives key "K1" and values "K1|a" and "b".
                        var key = data[i].MFString.Split(new char[] { '|' })[0];
                        string[] values = data[i].MFString.ToString().Split(new char[] { '$' });
                        MFMaster objScrp = new MFMaster(key, values);
                        if (values[8].Equals("1"))
                        {
                            try
                            {
                                // A key already present makes Add throw; the catch below still
                                // counts the record so the tally covers it.
                                lock (DicScripMaster)
                                {
                                    DicScripMaster.Add(key, objScrp);
                                    ReverseScripMaster.Add(objScrp.ToString(), key);
                                    _scripMasterCount++;
                                }
                            }
                            catch (Exception) { _scripMasterCount++;}
                        }
                        else if (values[8].Equals("4"))
                        {
                            lock (DicScripMaster)
                            {
                                // A removal also takes the entry out of ReverseScripMaster.
                                MFMaster removed;
                                if (DicScripMaster.TryGetValue(key, out removed))
                                {
                                    ReverseScripMaster.Remove(removed.ToString());
                                }
                                bool result = DicScripMaster.Remove(key);
                                _scripMasterCount++;
                            }
                        }
                        else
                        {
                            _scripMasterCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        _scripMasterCount++;
                        RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                RaiseOnMasterProgress("Adding Script Master Records To In Memeory Dicitionary Completed");
                lstTempFeed.Clear();
                MasterDownloadStatus = Constants.ScripMasterStatus.Completed;
                // Saving happens only after the status is Completed and every record is applied,
                // so the file holds the finished master.
                SerializeScripMasterData(_serializeFileName);
                // Passes 'S' with the number of live entries and the number of records handled;
                // these differ when records were removed, ignored or failed.
                RaiseOnMasterCompleted('S', DicScripMaster.Count, _scripMasterCount.ToString());
                RaiseOnLogger("Processing Script Master Completed");
            }
            catch (DivideByZeroException de)
            {
                RaiseOnLogger(de.Message + de.StackTrace);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles one consignment message: data[8] is the consignment total, data[9] the number of
        /// records in this message, and records follow from index 10 as key/value pairs. With 3
        /// records endIndex is 16, so pairs (10,11), (12,13) and (14,15) are read.
        /// </summary>
        public override void ParseScripMasterData(string[] data)
        {
            try
            {
                int scripMasterMessageCount = Convert.ToInt32(data[9]);
                int consignmentTotalCount = Convert.ToInt32(data[8]);
                int startIndex = 10;
                int endIndex = 10 + (scripMasterMessageCount * 2);
                // Accumulates across messages; the consignment counts as complete only when this
                // sum equals the total.
                ScripMasterCompletedCount += scripMasterMessageCount;
                for (int i = startIndex; i < endIndex; i += 2)
                {
                    try
                    {
                        string[] values = data[i + 1].Split(new char[] { '$' });
                        MFMaster objScrp = new MFMaster(data[i], values);
                        if (values[8].Equals("1"))
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    // A key repeated within the consignment makes Add throw, so
                                    // the first staged record for that key is the one kept, and
                                    // the catch still counts it.
                                    lstTemp.Add(data[i], objScrp);
                                    lstTempFeed.Add(objScrp.ToString(), data[i]);
                                    _scripMasterCount++;
                                }
                            }
                            catch (Exception) { _scripMasterCount++;}
                        }
                        else if (values[8].Equals("4"))
                        {
                            lock (DicScripMaster)
                            {
                                // Removals apply to the live dictionaries at once, even though
                                // additions wait for the whole consignment.
                                MFMaster removed;
                                if (DicScripMaster.TryGetValue(data[i], out removed))
                                {
                                    ReverseScripMaster.Remove(removed.ToString());
                                }
                                bool result = DicScripMaster.Remove(data[i]);
                                _scripMasterCount++;
                            }
                        }
                        else
                        {
                            _scripMasterCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        _scripMasterCount++;
                        RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                }

                try
                {
                    int percentage = 0;
                    if (consignmentTotalCount > 0)
                    {
                        // Integer division: 200 of 500 gives 40. A zero total leaves percentage at
                        // 0 and avoids dividing.
                        percentage = ScripMasterCompletedCount * 100 / consignmentTotalCount;
                    }
                    // Equality triggers the merge; if the sum passes a positive total it cannot
                    // match, percentage is then 100 or more, and neither branch runs.
                    if (consignmentTotalCount == ScripMasterCompletedCount)
                    {
                        // Reset before merging so the next consignment starts counting from zero.
                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (KeyValuePair<string, MFMaster> eachMFscrip in lstTemp)
                            {
                                // A staged key that already exists in DicScripMaster is replaced
                                // by the staged record.
                                DicScripMaster[eachMFscrip.Key] = eachMFscrip.Value;
                            }
                        }
                        lstTemp.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (KeyValuePair<string, string> eachMFscrip in lstTempFeed)
                            {
                                // Indexer assignment does not throw on text already present in
                                // ReverseScripMaster; the staged key replaces the old one.
                                ReverseScripMaster[eachMFscrip.Key] = eachMFscrip.Value;
                            }
                        }
                        lstTempFeed.Clear();

                        MasterDownloadStatus = Constants.ScripMasterStatus.Completed;
                        // Saved only once the consignment completes, so this method does not write
                        // a partial consignment.
                        SerializeScripMasterData(_serializeFileName);
                        RaiseOnMasterCompleted('S', DicScripMaster.Count, _scripMasterCount.ToString());
                    }
                    else if (percentage < 100)
                    {
                        // The progress text is the bare number, such as "40".
                        RaiseOnMasterProgress(percentage.ToString());
                    }
                }
                catch (DivideByZeroException de)
                {
                    RaiseOnLogger(de.Message + de.StackTrace);
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes DicScripMaster with BinaryFormatter, but only when Constants.Trade_MF is past
        /// NotStarted; FileMode.Create replaces any earlier file, both LocalVersion and
        /// ServerVersion get this exchange's Version, and failures are logged, not rethrown.
        /// </summary>
        public override void SerializeScripMasterData(string serializeFilePath)
        {
            try
            {
                if (Constants.Trade_MF != Constants.TradeStatus.NotStarted)
                {
                    ScripMasterSerialize data = new ScripMasterSerialize(DicScripMaster);
                    data.TTVersion = Constants.ProductVersion.ToString();
                    data.Exchange = ExchangeName;
                    data.LocalVersion = Version;
                    data.ServerVersion = Version;
                    using (Stream stream = new FileStream(serializeFilePath, FileMode.Create, FileAccess.Write))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(stream, data);
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.ToString());
            }
        }

        /// <summary>
        /// Loads the saved master from _serializeFileName with ".dat" replaced by "_D.dat",
        /// replaces DicScripMaster with the stored collection, and adds each entry's ToString text
        /// to ReverseScripMaster as the key of its scrip key.
        /// </summary>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                fileName = _serializeFileName;
                using (Stream stream = new FileStream(fileName.Replace(".dat", "_D.dat"), FileMode.Open, FileAccess.Read))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    var data = (ScripMasterSerialize)formatter.Deserialize(stream);
                    DicScripMaster = (Dictionary<string, MFMaster>)data.DicMasterColleciton;
                    foreach (var kvp in DicScripMaster)
                    {
                        // Add throws if ReverseScripMaster already holds that text; the catch then
                        // logs and returns null, while DicScripMaster has already been replaced.
                        ReverseScripMaster.Add(kvp.Value.ToString(), kvp.Key);
                    }
                    stream.Close();
                    return data;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.ToString());
                // Null stands for any read or cast failure, including a missing file.
                return null;
            }
        }

        public override void ParseScripMasterDataNew(string[] data)
        {
            
        }

        /// <summary>
        /// Uses the same staging and completion logic as ParseScripMasterData, but records come
        /// from scripDetail.DataRow, each as "key|v0$v1$...": field 0 is the key and field 1 is
        /// split on '$'.
        /// </summary>
        public override void ParseScripMasterDataNewByte(ScripDetails scripDetail)
        {
            try
            {
                int scripMasterMessageCount = scripDetail.NoofRecords;
                int consignmentTotalCount = scripDetail.ConsignmentCount;
                // Grows by the announced NoofRecords, not by the rows present in DataRow, so
                // completion depends on the header counts agreeing with the total.
                ScripMasterCompletedCount += scripMasterMessageCount;
                int startIndex = 0;

                while (startIndex < scripDetail.DataRow.Count)
                {
                    try
                    {
                        // Only the first two '|' fields are read; any further fields are ignored.
                        string[] feedFrameData = scripDetail.DataRow[startIndex].Split(new char[] { '|' });
                        string[] values = feedFrameData[1].Split(new char[] {'$'});
                        var key = feedFrameData[0];
                        MFMaster objScrp = new MFMaster(key, values);
                        if (values[8].Equals("1"))
                        {
                            try
                            {
                                lock (DicScripMaster)
                                {
                                    lstTemp.Add(key, objScrp);
                                    lstTempFeed.Add(objScrp.ToString(), key);
                                    _scripMasterCount++;
                                }
                            }
                            catch (Exception) { _scripMasterCount++;}
                        }
                        else if (values[8].Equals("4"))
                        {
                            lock (DicScripMaster)
                            {
                                MFMaster removed;
                                if (DicScripMaster.TryGetValue(key, out removed))
                                {
                                    ReverseScripMaster.Remove(removed.ToString());
                                }
                                bool result = DicScripMaster.Remove(key);
                                _scripMasterCount++;
                            }
                        }
                        else
                        {
                            _scripMasterCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        _scripMasterCount++;
                        RaiseOnLogger(ex.Message + ex.StackTrace);
                    }
                    // Advanced outside the try so a failing row is skipped rather than retried.
                    startIndex++;
                }

                try
                {
                    int percentage = 0;
                    if (consignmentTotalCount > 0)
                    {
                        percentage = ScripMasterCompletedCount*100/consignmentTotalCount;
                    }
                    // Merge, reset, save and completion event run only when the accumulated count
                    // reaches the consignment total exactly.
                    if (consignmentTotalCount == ScripMasterCompletedCount)
                    {

                        ScripMasterCompletedCount = 0;
                        lock (DicScripMaster)
                        {
                            foreach (KeyValuePair<string, MFMaster> eachMFscrip in lstTemp)
                            {
                                DicScripMaster[eachMFscrip.Key] = eachMFscrip.Value;
                            }
                        }
                        lstTemp.Clear();
                        lock (ReverseScripMaster)
                        {
                            foreach (KeyValuePair<string, string> eachMFscrip in lstTempFeed)
                            {
                                ReverseScripMaster[eachMFscrip.Key] = eachMFscrip.Value;
                            }
                        }
                        lstTempFeed.Clear();

                        MasterDownloadStatus = Constants.ScripMasterStatus.Completed;
                        SerializeScripMasterData(_serializeFileName);
                        RaiseOnMasterCompleted('S', DicScripMaster.Count, _scripMasterCount.ToString());
                    }
                    else if (percentage < 100)
                    {
                        RaiseOnMasterProgress(percentage.ToString());
                    }
                }
                catch (DivideByZeroException de)
                {
                    RaiseOnLogger(de.Message + de.StackTrace);
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message + ex.StackTrace);
            }
        } 
    }
}
