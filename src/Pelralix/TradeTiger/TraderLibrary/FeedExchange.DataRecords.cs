/*
 * Reads raw record buffers, dispatches them by transaction code, and manages the scrip master
 * file, worker threads and per-scrip watch lists for an exchange feed. ProcessDataRecord takes
 * buffers from ah and routes them by the 16-bit code at offset 2. A successful login response has
 * its Info text scanned for each exchange keyword; the keyword/position pairs go to
 * SplitByDescriptor, and then parseFinalMessage runs for each exchange that is present.
 * DownloadMasterFromSite fetches a zipped master over HTTP, unzips it over the old file and
 * re-parses it. UpdateScripMaster chooses between a cached local master, a server-supplied entry
 * in Constants.ScripMaster_Server or a fresh parse, and removes each cached entry once it is used.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Security;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        #region Event Handlers

        /// <summary>
        /// Forwards the message array to cl only when cl is set; anything the handler throws is
        /// reported through GeneralEvents, so a failing subscriber cannot escape into the record
        /// loop that calls this.
        /// </summary>
        private void RaiseNewsEventAsynch(string[] message)
        {
            try
            {
                if (cl != null)
                    cl.Invoke(message);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ExceptionMessage());
            }
        }

        #endregion

        #region Queue Execution

        /// <summary>
        /// The loop has no exit condition, so it occupies its thread for as long as the thread
        /// lives, handling one buffer from ah per pass.
        /// </summary>
        private void ProcessDataRecord()
        {
            while (true)
            {
                byte[] buffer = ah.Dequeue();
                // The code is a signed 16-bit value read from bytes 2 and 3 in the machine's byte
                // order, so every buffer must be at least 4 bytes long; negative codes skip the
                // switch entirely.
                int tranCode = BitConverter.ToInt16(buffer, 2);
                if (tranCode > -1)
                {
                    // Codes with no case here fall through the switch and the buffer is dropped.
                    switch ((RequestTranCode)tranCode)
                    {
                        case RequestTranCode.RTMarketMessage:
                            {
                                MarketMessage msg = new MarketMessage();
                                msg.Unpack(buffer);
                                RaiseNewsEventAsynch(msg.messageString);
                                break;
                            }
                        case RequestTranCode.RTLoginResponse:
                            {
                                LoginResponse Response = new LoginResponse();
                                Response.Unpack(buffer);
                                // Success is judged by string equality with SUCCESS's text form;
                                // any other return value leads only to the popup notification.
                                if (Response.Ret == SystemConfigInfo.SUCCESS.ToString())
                                {
                                    int serverVersion = Response.ServerVersion;
                                    ServerVersion = serverVersion.ToString();
                                    // Only elements 0 to 17 are filled: one keyword and position
                                    // pair for each of nine exchanges. Each position is IndexOf's
                                    // result as text, so a keyword missing from Info gives "-1",
                                    // and a keyword at the very start gives "0".
                                    string[] ExcCodeMessage = new string[Response.Info.Length * 2];
                                    ExcCodeMessage[0] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NSE];
                                    ExcCodeMessage[1] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NSE]).ToString();
                                    ExcCodeMessage[2] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.BSE];
                                    ExcCodeMessage[3] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.BSE]).ToString();
                                    ExcCodeMessage[4] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NFO];
                                    ExcCodeMessage[5] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NFO]).ToString();
                                    ExcCodeMessage[6] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCD];
                                    ExcCodeMessage[7] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCD]).ToString();
                                    ExcCodeMessage[8] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDX];
                                    ExcCodeMessage[9] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDX]).ToString();
                                    ExcCodeMessage[10] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDM];
                                    ExcCodeMessage[11] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDM]).ToString();
                                    ExcCodeMessage[12] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCX];
                                    ExcCodeMessage[13] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCX]).ToString();
                                    ExcCodeMessage[14] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCM];
                                    ExcCodeMessage[15] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCM]).ToString();
                                    ExcCodeMessage[16] = Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCO];
                                    ExcCodeMessage[17] = Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCO]).ToString();

                                    // SplitByDescriptor gets every pair, including the "-1"
                                    // entries, before any exchange is parsed; parseFinalMessage
                                    // then runs only for exchanges whose keyword actually occurs,
                                    // in this fixed order, each with its own start offset.
                                    SplitByDescriptor(ExcCodeMessage);

                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NSE]))
                                        parseFinalMessage(ExCode.NSE, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NSE]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.BSE]))
                                        parseFinalMessage(ExCode.BSE, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.BSE]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NFO]))
                                        parseFinalMessage(ExCode.NFO, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NFO]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCD]))
                                        parseFinalMessage(ExCode.MCD, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCD]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDX]))
                                        parseFinalMessage(ExCode.NDX, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDX]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDM]))
                                        parseFinalMessage(ExCode.NDM, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NDM]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCX]))
                                        parseFinalMessage(ExCode.MCX, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.MCX]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCM]))
                                        parseFinalMessage(ExCode.NCM, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCM]));
                                    if (Response.Info.Contains(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCO]))
                                        parseFinalMessage(ExCode.NCO, Response.Info.IndexOf(Constants.ScripMaster_DeltaLotSplitKeyWords[(int)ExCode.NCO]));
                                    // The master version is updated once, after all per-exchange
                                    // parsing of this response has finished.
                                    SystemConfigInfo.Reference.UpdateMasterVersion();
                                }
                                else
                                {
                                    onPopupMessageEventNotify();
                                }
                            } break;
                        case RequestTranCode.RTMessage:
                            {
                                onMessageArrivalEventNotify(buffer);
                            } break;
                        // Feed and exchange-rate records are taken off the queue and discarded
                        // here without being unpacked.
                        case RequestTranCode.RTFeed:
                        case RequestTranCode.RTExchangeRateFeed:
                            break;
                        // Exchange messages use the same MarketMessage layout as market messages,
                        // but go to ProcessExchangeMessage wrapped in an ExchMessage instead of
                        // raising the news event.
                        case RequestTranCode.RTExchangeMessage:
                            {
                                MarketMessage msg = new MarketMessage();
                                msg.Unpack(buffer);
                                ExchMessage exchMessage = new ExchMessage();
                                exchMessage.Messages = msg.messageString;
                                ProcessExchangeMessage(exchMessage);
                            } break;
                    }
                }
            }
        }
        #endregion

        #region Public Subroute

        /// <summary>
        /// Empties the per-session scrip, subscription, depth and market watch collections;
        /// ScripInStgyMarketWatch and ScripInOptionStation are left as they are.
        /// </summary>
        public void ClearDataAfterLoggedOff()
        {
            ScripSubscriptionList.Clear();
            SubscriptionModules.Clear();
            ScripDetailDictionary.Clear();
            MarketDepthDictionary.Clear();
            bs.Clear();
            ScripInMarketWatch.Clear();
        }

        /// <summary>
        /// Builds three names: the remote file name (exchange name plus the temp extension), the
        /// final local master path srcFileName, and the download target destFileName, which carries
        /// the temp prefix. The URL is the fixed link followed by the remote file name.
        /// </summary>
        public void DownloadMasterFromSite(string destPath)
        {
            string srcFileName = string.Empty, destFileName = string.Empty, exchangename = string.Empty;
            exchangename = ExchangeName + Constants.ScripMaster_TempExtensionName;
            srcFileName = destPath + ExchangeName + Constants.ScripMaster_ExtensionName;
            destFileName = destPath + Constants.ScripMaster_TempExchangeName + exchangename;
            String strUri = WebLinks.ScripMasterHTTPLink + exchangename;
            HttpWebResponse httpWebResponse = null;
            FileStream fileStream = null;
            Stream stmWebFile = null;
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strUri);
                // Sets the process-wide default proxy to the system proxy, which affects every
                // WebRequest created after this point.
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                // FileMode.Create truncates any earlier partial download, and FileShare.None keeps
                // other readers out while the file is being written.
                fileStream = new FileStream(destFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
            }
            catch (WebException webExp)
            {
                // Cleanup targets the local-extension path, which differs from destFileName.
                // Execution does not return here: the second block still runs, and if no response
                // was obtained, its failure lands in the logging catch further down.
                httpWebResponse?.Close();
                webExp.Response?.Close();
                string destPaths = destPath + Constants.ScripMaster_LocalExtensionName + exchangename;
                if (fileStream != null) { fileStream.Close(); }
                if (File.Exists(destPaths)) { File.Delete(destPaths); }
                GeneralEvents.Reference.RaiseExceptionEvent(this, webExp.ExceptionMessage());
            }
            catch (Exception exp)
            {
                httpWebResponse?.Close();
                string destPaths = destPath + Constants.ScripMaster_LocalExtensionName + exchangename;
                if (fileStream != null) { fileStream.Close(); }
                if (File.Exists(destPaths)) { File.Delete(destPaths); }
                GeneralEvents.Reference.RaiseExceptionEvent(this, exp.ExceptionMessage());
            }
            try
            {
                // Progress is computed against the server's ContentLength. For example, with 2048
                // bytes and 1024-byte reads, the first read reports 50, and the second reaches
                // 100, which is not reported.
                long fileSize = httpWebResponse.ContentLength;
                stmWebFile = httpWebResponse.GetResponseStream();
                int bytesSize = 0;
                byte[] downBuffer = new byte[1024];
                double bytesDownloaded = 0;
                while ((bytesSize = stmWebFile.Read(downBuffer, 0, downBuffer.Length)) > 0)
                {
                    fileStream.Write(downBuffer, 0, bytesSize);
                    bytesDownloaded += bytesSize;
                    int totalDownloadPercentage = Convert.ToInt32(Math.Floor(bytesDownloaded / fileSize * 100));

                    // Only percentages below 100 go to dk, so listeners never receive 100 from
                    // this loop.
                    if (totalDownloadPercentage < 100)
                    {
                        dk.Invoke(this, totalDownloadPercentage.ToString());
                    }
                }
                stmWebFile.Close();
                fileStream.Close();

                // File.Move throws when the target exists, so the old master is deleted first,
                // but only after a successful unzip, so a failed unzip keeps the old master.
                if (UnZipFile.UnZipTheFileFromWeb(Constants.ScripMaster_END_USERFILE, exchangename, Path.GetDirectoryName(destFileName), string.Empty, ""))
                {
                    if (File.Exists(srcFileName))
                        File.Delete(srcFileName);
                    // The unzipped file sits at destFileName with the temp prefix stripped, and it
                    // is moved onto the final master path that was freed just above.
                    File.Move(destFileName.Replace(Constants.ScripMaster_TempExchangeName, ""), srcFileName);
                }
                // The master is parsed from the final path whether or not the unzip succeeded, so
                // after a failed unzip the previous master file is the one that gets parsed.
                ScripMasterSerialize parsedMaster = ParseMaster(this, srcFileName);
                // Copy is called with 'W' and the current reverse-map count here, whereas the
                // local-master path in UpdateScripMaster passes 'F'.
                Copy('W', ReverseScripMaster.Count, nameof(Constants.ScripMaster_ReverseExchange));
            }
            catch (Exception exp)
            {
                LogInfoProgrammingError(this, string.Concat(exp.Message, exp.StackTrace));
            }
            finally
            {
                // Closing again in finally is harmless for streams already closed above, and it
                // covers the paths where an exception skipped those calls.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                stmWebFile?.Close();
                httpWebResponse?.Close();
            }
        }

        /// <summary>
        /// item starts as a stopped, zero-progress report carrying ServerVer; failure paths send it
        /// unchanged with flag true, and only the success paths raise the progress values to 100.
        /// </summary>
        public void UpdateScripMaster(string fileName, TradeStatus tradeStatus, ExCode exchangeCode, long ServerVer)
        {
            MasterDateItem item = new MasterDateItem()
            {
                MasterVer = 0,
                ServerVer = ServerVer,
                ProgressVal = 0,
                IsProgressStopped = true,
                Exchange = ExchangeName,
                ProgressVal2 = 0
            };

            // && binds tighter than ||, so both caches are cleared when the LocalMaster flag is 1,
            // or whenever TickSource is 1. With the caches empty, the method falls back to parsing
            // the file, and the server-entry branches cannot be taken.
            if (Constants.ScripMaster_SwapedObject["LocalMaster"] != null && Convert.ToInt16(Constants.ScripMaster_SwapedObject["LocalMaster"]) == 1 ||
                Constants.TickSource == 1)
            {
                Constants.ScripMaster_Local.Clear();
                Constants.ScripMaster_Server.Clear();
            }//Added for Ticker as master explicitly

            // A usable local file requires a nonzero MasterVersion; otherwise only a server entry,
            // handled at the bottom, can supply the master.
            if (MasterVersion != 0 && File.Exists(fileName))
            {
                // When trading is closed, no parsing happens: the status becomes Ready and the
                // default item is reported with flag false.
                if (tradeStatus == TradeStatus.Close)
                {
                    MasterDownloadStatus = ScripMasterStatus.Ready;
                    OnMasterProgressUpdate(this, item, false);
                    return;
                }
                try
                {
                    ScripMasterSerialize parsedMaster;

                    // A cached local master is used only once; it is removed from the cache as it
                    // is taken, so the next call parses the file again.
                    if (Constants.ScripMaster_Local.ContainsKey(ExchangeName))
                    {
                        parsedMaster = (ScripMasterSerialize)Constants.ScripMaster_Local[ExchangeName];
                        bool removed = Constants.ScripMaster_Local.Remove(ExchangeName);
                    }
                    else
                    {
                        parsedMaster = ParseMaster(this, fileName);
                    }

                    if (parsedMaster == null)
                    {
                        OnMasterProgressUpdate(this, item, true);
                        return;
                    }
                    else if (parsedMaster.Exchange == Constants.ScripMaster_ExchangeName[(int)ExCode.NSE] || parsedMaster.Exchange == Constants.ScripMaster_ExchangeName[(int)ExCode.BSE])
                    {
                        // For NSE or BSE, a master with neither index collection is treated as
                        // unusable. Its main collection, which is cast to Dictionary<string,
                        // CashScripMaster>, is cleared, and the failure is reported.
                        if (parsedMaster.DicIndexMasterColl == null && parsedMaster.DicListIndexgroup == null)
                        {
                            ((Dictionary<string, CashScripMaster>)parsedMaster.DicMasterColleciton).Clear();
                            OnMasterProgressUpdate(this, item, true);
                            return;
                        }
                    }

                    // A stale local master with no server entry is rejected. For example,
                    // LocalVersion 5 against MasterVersion 7 reports MasterVer 5, raises status
                    // 'F' with -1, and returns.
                    if (parsedMaster.LocalVersion < MasterVersion && !Constants.ScripMaster_Server.ContainsKey(ExchangeName))
                    {
                        item.MasterVer = parsedMaster.LocalVersion;
                        RaiseMasterStatus('F', -1, string.Empty);
                        OnMasterProgressUpdate(this, item, true);
                        return;
                    }
                    else if (Constants.ScripMaster_Server.ContainsKey(ExchangeName))
                    {
                        MasterVersion = Constants.ScripMaster_Server[ExchangeName].Item1;
                        if (ReverseScripMaster == null) ReverseScripMaster = new Dictionary<string, string>();
                        item.MasterVer = MasterVersion;
                        item.ServerVer = MasterVersion;
                        item.ProgressVal = 100;
                        item.IsProgressStopped = true;
                        item.ProgressVal2 = 100;
                        MasterDownloadStatus = ScripMasterStatus.Ready;
                        OnMasterProgressUpdate(this, item, true);
                        Constants.ScripMasterSourceFlagForMessageBoard = ((Array)Constants.ScripMaster_Server[ExchangeName].Item2).Length > 0 ? 'A' : 'F';
                        RaiseMasterStatus(Constants.ScripMaster_Server[ExchangeName].Item2, Constants.ScripMaster_Server[Constants.ScripMaster_IndexMasterKey].Item2, ExchangeName);
                        bool removed = Constants.ScripMaster_Server.Remove(ExchangeName);
                    }
                    else
                    {
                        MasterVersion = parsedMaster.LocalVersion;
                        if (ReverseScripMaster == null) ReverseScripMaster = new Dictionary<string, string>();
                        item.MasterVer = parsedMaster.LocalVersion;
                        item.ServerVer = parsedMaster.ServerVersion;
                        item.ProgressVal = 100;
                        item.IsProgressStopped = true;
                        item.ProgressVal2 = 100;
                        MasterDownloadStatus = ScripMasterStatus.Ready;
                        OnMasterProgressUpdate(this, item, true);
                        Copy('F', ReverseScripMaster.Count, nameof(Constants.ScripMaster_ReverseExchange));
                    }
                }
                catch (Exception)
                {
                    OnMasterProgressUpdate(this, item, true);
                }
            }
            else //added for Ticker as master
                if (Constants.ScripMaster_Server.ContainsKey(ExchangeName))
            {
                Constants.ScripMasterSourceFlagForMessageBoard = 'A';
                RaiseMasterStatus(Constants.ScripMaster_Server[ExchangeName].Item2, Constants.ScripMaster_Server[Constants.ScripMaster_IndexMasterKey].Item2, ExchangeName);
                bool removed = Constants.ScripMaster_Server.Remove(ExchangeName);
            }
            else OnMasterProgressUpdate(this, item, true);
        }

        /// <summary>
        /// Keeps, for each scrip code, the list of strategy watch names that hold it. A list is
        /// created on first mention even for a removal, so removing from an unknown scrip leaves an
        /// empty list behind. Adds skip duplicates, so a removal drops the single matching name, if
        /// any.
        /// </summary>
        public void AddRemoveStgyMarketWatchList(string scripCode, string StgymarketWatchName, bool isAdded)
        {
            try
            {
                if (!ScripInStgyMarketWatch.ContainsKey(scripCode))
                    ScripInStgyMarketWatch.Add(scripCode, new List<string>());
                List<string> marketWatchNames = ScripInStgyMarketWatch[scripCode];

                if (isAdded && !marketWatchNames.Contains(StgymarketWatchName))
                {
                    marketWatchNames.Add(StgymarketWatchName);
                }
                else if (!isAdded)
                    marketWatchNames.Remove(StgymarketWatchName);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ExceptionMessage());
            }
        }

        /// <summary>
        /// Maps each queue type to its thread list and display name; the three message-dispatch
        /// types and any unknown type leave the threads unchanged.
        /// </summary>
        public void AddRemoveThread(QueueType queueType, bool isAdd)
        {
            switch (queueType)
            {
                case QueueType.Queue:
                    AddRemoveThread(h, isAdd, "Queue");
                    break;
                case QueueType.MarketWatcher:
                    AddRemoveThread(k, isAdd, "Tick Loader");
                    break;
                case QueueType.HistoryBar:
                    AddRemoveThread(i, isAdd, "History Bar");
                    break;
                case QueueType.MessageDispatchCARQueue:
                case QueueType.MessageDispatchQueue:
                case QueueType.MessageDispatchScripQueue:
                    break;
                default: return;
            }
        }

        /// <summary>
        /// Every thread added here runs ProcessDataQueue, whichever list it joins. Adding is
        /// allowed while the count is at most 10, so a list can reach 11 threads, and removal needs
        /// at least 2, so at least one thread is always kept.
        /// </summary>
        private void AddRemoveThread(List<Thread> queueThread, bool isAdd, string threadName)
        {
            try
            {
                if (isAdd && queueThread.Count() <= 10)
                {
                    Thread thread = new Thread(new ThreadStart(ProcessDataQueue));
                    thread.CurrentCulture = Constants.AppCulterInfo;
                    // The suffix is the count before the thread is added, so the first thread in a
                    // list gets suffix 0 and the eleventh gets 10.
                    thread.Name = ThreadNamePrefix + threadName + queueThread.Count();
                    thread.IsBackground = true;
                    queueThread.Add(thread);
                    thread.Start();
                }
                else if (queueThread.Count() >= 2)
                {
                    // The most recently added thread is taken off the list first, and Join then
                    // blocks the caller until that thread finishes.
                    Thread thread = queueThread.ElementAt(queueThread.Count() - 1);
                    bool threadRemoved = queueThread.Remove(thread);
                    thread.Join();
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ExceptionMessage());
            }
        }

        /// <summary>
        /// Uses the same per-scrip name-list rules as the strategy watch list, applied to
        /// ScripInOptionStation.
        /// </summary>
        public void AddRemoveOptionStationList(string scripCode, string marketWatchName, bool isAdded)
        {
            try
            {
                if (!ScripInOptionStation.ContainsKey(scripCode))
                    ScripInOptionStation.Add(scripCode, new List<string>());
                List<string> marketWatchNames = ScripInOptionStation[scripCode];

                if (isAdded && !marketWatchNames.Contains(marketWatchName))
                {
                    marketWatchNames.Add(marketWatchName);
                }
                else if (!isAdded)
                    marketWatchNames.Remove(marketWatchName);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ExceptionMessage());
            }
        }

        /// <summary>
        /// Wraps HolidayMaster with the exchange name and 0L, then writes it with BinaryFormatter,
        /// overwriting any existing file. The result is true on success and false after logging any
        /// exception. The specific argument exceptions must come before ArgumentException, or the
        /// compiler rejects the later catches as unreachable.
        /// </summary>
        public bool serializeNSaveHolidayMaster(string holidayListFileName)
        {
            try
            {
                Pelralix.TradeTiger.Global.HolidayMaster holidayMaster = new Pelralix.TradeTiger.Global.HolidayMaster(ExchangeName, HolidayMaster, 0L);
                Stream fs = new FileStream(holidayListFileName, FileMode.Create, FileAccess.Write);
                try
                {
                    new BinaryFormatter().Serialize(fs, holidayMaster);
                    fs.Close();
                }
                finally
                {
                    // Dispose after the Close above has no further effect, but it also releases
                    // the file when Serialize throws.
                    if (fs != null) { fs.Dispose(); }
                }
                return true;
            }
            catch (UnauthorizedAccessException UnAccEx) { LogInfoProgrammingError(this, "Unauthorized error: \r\n " + UnAccEx.Message); return false; }
            catch (ArgumentNullException ArgNullEx) { LogInfoProgrammingError(this, "Argument Null error : \r\n " + ArgNullEx.Message); return false; }
            catch (ArgumentOutOfRangeException ArgOutOfRangeEx) { LogInfoProgrammingError(this, "Arg OutOfRange error : \r\n " + ArgOutOfRangeEx.Message); return false; }
            catch (ArgumentException ArgEx) { LogInfoProgrammingError(this, "Arg error : \r\n " + ArgEx.Message); return false; }
            catch (IOException IOEx) { LogInfoProgrammingError(this, "IO error : \r\n " + IOEx.Message); return false; }
            catch (InvalidOperationException InValidOpEx) { LogInfoProgrammingError(this, "File not found (Invalid operation): \r\n " + InValidOpEx.Message); return false; }
            catch (System.Security.SecurityException SecurityEx) { LogInfoProgrammingError(this, "Security error: \r\n " + SecurityEx.Message); return false; }
            catch (System.Runtime.Serialization.SerializationException SerialEx) { LogInfoProgrammingError(this, "Serialization error: \r\n " + SerialEx.Message); return false; }
            catch (Exception Ex) { LogInfoProgrammingError(this, "Unexpected error: \r\n " + Ex.Message); return false; }
        }

        #endregion

        #region Private Subroute

        /// <summary>
        /// Passes each MarketWatchVO from ap to df with this instance as sender, for as long as the
        /// thread runs; every failure is reported and the loop keeps going. The runtime re-raises
        /// ThreadAbortException at the end of its catch block, so an abort still ends the loop
        /// after being reported.
        /// </summary>
        private void ProcessDataMWWindowWise()
        {
            while (true)
            {
                try
                {
                    MarketWatchVO Response = ap.Dequeue();
                    if (df != null)
                        df(this, Response);
                }
                catch (ThreadAbortException exc) { GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ExceptionMessage()); }
                catch (Exception exc) { GeneralEvents.Reference.RaiseExceptionEvent(this, exc.ExceptionMessage()); }
            }
        }

        /// <summary>
        /// Returns an empty list for an empty message array, and null if any entry fails, so
        /// partial results are never returned and callers must handle both cases.
        /// </summary>
        private List<Tick> getTickerInfo(string exCode, string[] message)
        {
            List<Tick> Ticks = new List<Tick>();

            try
            {
                foreach (string str in message)
                {
                    // Each entry is prefixed with exCode and ConstantMessages.Reference[9] before
                    // being split on '|', so the split must yield at least six fields; field 5 is
                    // the one used to choose the tick type.
                    string[] strArr = (exCode + ConstantMessages.Reference[9] + str).Split(new char[] { '|' });
                    // The GetExchange result is stored in aq and then decides which Tick instance
                    // TickField creates and fills from the split fields.
                    aq = ConstantMessages.GetExchange(strArr[5]);
                    Tick tick = TickField.GetTick(aq);
                    TickField.Parse(tick, strArr);
                    Ticks.Add(tick);
                }
                return Ticks;
            }
            catch (Exception exp)
            {
                LogInfoProgrammingError(this, "Ticker info error : \r\n " + exp.Message);
                return null;
            }
        }

        /// <summary>
        /// Starts the given thread and logs any failure instead of throwing; for example, starting
        /// a thread that was already started raises ThreadStateException, which only gets logged.
        /// An abort is reported through GeneralEvents with a null sender.
        /// </summary>
        private void StartThread(Thread queueThread)
        {
            try
            {
                queueThread.Start();
            }
            catch (ThreadStateException stExp) { LogInfoProgrammingError(this, string.Concat(stExp.Message, stExp.StackTrace)); }
            catch (InvalidOperationException invExp) { LogInfoProgrammingError(this, string.Concat(invExp.Message, invExp.StackTrace)); }
            catch (SecurityException secExp) { LogInfoProgrammingError(this, string.Concat(secExp.Message, secExp.StackTrace)); }
            catch (OutOfMemoryException outExp) { LogInfoProgrammingError(this, string.Concat(outExp.Message, outExp.StackTrace)); }
            catch (ThreadAbortException) { GeneralEvents.Reference.RaiseExceptionEvent(null, "Thread aborted"); }
            catch (Exception exp) { LogInfoProgrammingError(this, string.Concat(exp.Message, exp.StackTrace)); }
        }

        #endregion


    }
}
