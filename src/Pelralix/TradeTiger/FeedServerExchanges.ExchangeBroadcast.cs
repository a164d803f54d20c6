using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TS.Equity;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using System.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// On success each entry of scripData is split into fields on the same delimiters. Empty
        /// entries are kept here, so field positions stay fixed even when a field is blank. On
        /// failure sessionID is shown as the message text and taskID as the caption.
        /// </summary>
        private void ConvertDatatoList(string name, DateTime scanTime, string taskID, string sessionID, string[] scripData)
        {
            // Calling ToUpper on a null name throws NullReferenceException. This method has no
            // catch of its own, so the exception goes to the caller.
            if (name.ToUpper() == IgniteConst.SUCCESS)
            {
                List<string[]> replydata = new List<string[]>();
                foreach (string data in scripData)
                {
                    replydata.Add(data.Split(Constant.DELIMITERS.ToCharArray()));
                }

                IgniteHandler.GetScripList(TWSConnect.TWSUser, taskID, replydata);

            }
            else
            {
                MessageBox.Show(sessionID, taskID);
            }
        }

        /// <summary>
        /// Each non-empty entry is one scan-rule record. Field 13, counted after empty fields are
        /// removed, selects the state: BUTTON_1 means started and BUTTON_2 means paused. Any other
        /// value leaves the rule unchanged.
        /// </summary>
        private void InterAppMessage(List<string> lstBuilder)
        {

            for (int n = 0; n < lstBuilder.Count; n++)
            {
                // Skips empty strings only. A null entry throws NullReferenceException on ToUpper,
                // and this method has no catch.
                if (lstBuilder[n].ToUpper().Length > 0)
                {
                    Pelralix.TradeTiger.IgniteScanner.ConditionSet cs = IgniteHandler.GetScanRule(TWSConnect.TWSUser, lstBuilder[n]);
                    if (cs != null)
                    {
                        // Empty fields are removed before indexing, so a blank field earlier in
                        // the record moves the button flag to a lower index. A record with fewer
                        // than fourteen non-empty fields throws IndexOutOfRangeException.
                        if (lstBuilder[n].Split(Constant.DELIMITERS.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[13] == IgniteConst.BUTTON_1)
                        {
                            IgniteHandler.UpdateScanRuleFromBackEnd(ApplicationData.FoMainWindow, cs, Pelralix.TradeTiger.IgniteScanner.ScannerConstant.StartedStatus);
                        }
                        else if (lstBuilder[n].Split(Constant.DELIMITERS.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[13] == IgniteConst.BUTTON_2)
                        {
                            IgniteHandler.UpdateScanRuleFromBackEnd(ApplicationData.FoMainWindow, cs, Pelralix.TradeTiger.IgniteScanner.ScannerConstant.PausedStatus);
                        }
                    }
                }
            }

            // Rules are written to storage once, after the whole batch has been applied, and only
            // if something set the flag. Clearing the flag after the write keeps later batches
            // from writing again until it is set once more.
            if (Pelralix.TradeTiger.IgniteScanner.ScannerConstant.IsScannertoSerialize)
            {
                StorageHandler.SerializeRules(Pelralix.TradeTiger.IgniteScanner.ScannerConditionDetWnd.igMain);
                Pelralix.TradeTiger.IgniteScanner.ScannerConstant.IsScannertoSerialize = false;
            }
        }

        /// <summary>
        /// Only posts scanner initialisation when it is called off the UI thread. A call made on
        /// the UI thread does nothing.
        /// </summary>
        private void InitializeRules()
        {
            if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    try
                    {
                        // GetInstance is called twice. A null instance skips initialisation
                        // without logging.
                        if (OptionWindow.GetInstance() != null)
                            OptionWindow.GetInstance().InitializeScanner();
                    }
                    catch (Exception ex) { Logger.Logger.Instance.LogException(ex.StackTrace + "  " + ex.StackTrace); }
                }));
            }
        }

        /// <summary>
        /// Rebuilds the default chart booklet collection. NSE indices are added first, then BSE
        /// indices not already present. When MCX trading is enabled, booklets on the default
        /// exchange are replaced by the MCDEX predefined scrips and booklets for scrips no longer
        /// predefined are removed. When NCDEX trading is enabled inside that MCX block, NCDEX
        /// booklets are added. Any exception stops the rebuild part-way and is only logged.
        /// </summary>
        public static void InitializeChartBook()
        {
            try
            {
                if (ExchangesControl.GetInstance() == null)
                {
                    GeneralEvents.Reference.ExceptionLog("ExchangesControl is Null & So,returning from chart booklet");
                    return;
                }

                if (ExchangesControl.GetInstance().ocChartBooks == null)
                    ExchangesControl.GetInstance().ocChartBooks = new System.Collections.ObjectModel.ObservableCollection<ChartBooklet>();

                if (Constants.NCTradeStatus != Global.Constants.TradeStatus.DISABLED)
                {
                    foreach (CashIndexMaster item in MarketData.NCIndexMaster.Values)
                    {
                        // While fewer than three booklets exist, and for the NIFTY index entry, a
                        // booklet is always added with visible set to true. There is no duplicate
                        // check on this path, so repeated calls can add the same index again.
                        if ((ExchangesControl.GetInstance().ocChartBooks.Count < 3) || (item.IndexName == MarketInformation.NIFTYIDX))
                        {
                            ExchangesControl.GetInstance().ocChartBooks.Add(new ChartBooklet(Exchange.NSECM.ToString(), MarketInformation.NIFTYIDX,
                                item.IndexInfo, true));
                        }
                        else
                        {
                            // After the first three, an NSE index is added hidden, and only if no
                            // booklet with the same stock name exists yet.
                            int cbIndex = ExchangesControl.GetInstance().ocChartBooks.Count(p => (p.ChartBookName == item.IndexInfo));
                            if (cbIndex == 0)
                            {
                                ExchangesControl.GetInstance().ocChartBooks.Add(new ChartBooklet(Exchange.NSECM.ToString(), MarketInformation.NIFTYIDX,
                                item.IndexInfo, false));
                            }
                        }
                    }
                }

                if (Constants.BCTradeStatus != Global.Constants.TradeStatus.DISABLED)
                {
                    foreach (CashIndexMaster item in MarketData.BCIndexMaster.Values)
                    {
                        // Duplicate check by stock name only, so an NSE booklet with the same name
                        // also blocks the BSE one.
                        int cbIndex = ExchangesControl.GetInstance().ocChartBooks.Count(p => (p.ChartBookName == item.IndexInfo));
                        if (cbIndex == 0)
                        {
                            ExchangesControl.GetInstance().ocChartBooks.Add(new ChartBooklet(Exchange.BSECM.ToString(), MarketInformation.SENSEX,
                                item.IndexInfo, false));
                        }
                    }
                }

                if (Constants.MXTradeStatus != Global.Constants.TradeStatus.DISABLED)
                {
                    List<ChartBooklet> removeChartBookLet = new List<ChartBooklet>();
                    if (ExchangesControl.GetInstance().ocChartBooks != null && ExchangesControl.GetInstance().ocChartBooks.Count > 0)
                    {
                        if (ExchangesControl.GetInstance().ocChartBooks.Count(p => p.Exchange == Global.Constants.DefaultExchange) > 0)
                        {
                            // Iterates over a snapshot made with ToArray so that removing items
                            // from the live collection does not invalidate the enumeration.
                            foreach (var cBook in ExchangesControl.GetInstance().ocChartBooks.ToArray())
                            {
                                if (cBook.Exchange == Constants.DefaultExchange)
                                {
                                    bool remove = (ExchangesControl.GetInstance().ocChartBooks.Remove(cBook));

                                    // Booklets that were visible are remembered so the replacement
                                    // MCDEX booklet for the same stock name can keep its
                                    // visibility.
                                    if (cBook.IsBookVisible)
                                    {
                                        removeChartBookLet.Add(cBook);
                                    }
                                }
                            }
                        }
                    }

                    foreach (var mcdx in Constants.DicMCDEXPredefinedScrips.Keys)
                    {
                        bool isVisible = false;

                        if (removeChartBookLet.Count(p => p.Exchange == Global.Constants.DefaultExchange &&
                            p.ChartBookName == mcdx) > 0)
                            isVisible = true;

                        // An existing MCDEX booklet is updated in place rather than added again.
                        // Its visibility is reset, so a booklet that was visible but not among
                        // those just removed becomes hidden.
                        ChartBooklet chartBooklet = ExchangesControl.GetInstance().ocChartBooks.FirstOrDefault(p => (p.Exchange == Global.Constants.MCDEXExchange) && (p.ChartBookName == mcdx));
                        if (chartBooklet == null)
                        {
                            ExchangesControl.GetInstance().ocChartBooks.Add(new ChartBooklet(Exchange.MCDX_OPT.ToString(), MarketInformation.MCDX,
                                mcdx, isVisible));
                        }
                        else
                        {
                            chartBooklet.IsBookVisible = isVisible;
                        }
                    }


                    // This second pass uses a snapshot as well. It removes MCX option booklets
                    // whose instrument token is no longer a predefined MCDEX scrip.
                    foreach (var chartBook in ExchangesControl.GetInstance().ocChartBooks.ToArray())
                    {
                        if (chartBook.Exchange == Exchange.MCDX_OPT.ToString())
                        {
                            if (Constants.DicMCDEXPredefinedScrips.ContainsKey(CommonFunctions.GetInstrumentToken(chartBook.StockCode)) == false)
                            {
                                bool remove = (ExchangesControl.GetInstance().ocChartBooks.Remove(chartBook));
                            }
                        }
                    }
                    // This check sits inside the MCX block, so NCDEX booklets are added only when
                    // MCX is enabled too. They are added without a duplicate check, so every call
                    // adds another set.
                    if (Constants.NXTradeStatus != Global.Constants.TradeStatus.DISABLED)
                    {
                        foreach (string exchItem in Global.Constants.lstNCDEXPreDefined)
                        {
                            ExchangesControl.GetInstance().ocChartBooks.Add(new ChartBooklet(Exchange.NCDEX.ToString(), Constants.NCDEX, exchItem, false));
                        }
                    }
                }


            }
            catch (Exception ex) { GeneralEvents.Reference.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + ex.StackTrace); }
        }

        /// <summary>
        /// Sends an exchange message to the current symbol control, always on the UI thread. Calls
        /// made from other threads are queued with BeginInvoke and do not wait. Calls already on
        /// the UI thread run directly.
        /// </summary>
        private void Boardcast_OnExchMessage(object sender, string[] _data)
        {

            try
            {
                // Both branches run the same body. Only the threading differs.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            if (MainWindow.Reference.CurSymbolControl != null)
                            {
                                MainWindow.Reference.CurSymbolControl.ResponseData(_data);
                            }
                        }
                        catch (StackOverflowException SOExp) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + SOExp.Message + " " + SOExp.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + " " + ex.StackTrace); }
                    }));
                }
                else
                {
                    try
                    {
                        if (MainWindow.Reference.CurSymbolControl != null)
                        {
                            MainWindow.Reference.CurSymbolControl.ResponseData(_data);
                        }
                    }
                    catch (StackOverflowException SOExp) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + SOExp.Message + " " + SOExp.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + " " + ex.StackTrace); }
                }
            }
            catch (Exception ex) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + ex.StackTrace); }



        }

        /// <summary>
        /// Copies the instrument type and scrip name into a MarketWatchItem before any dispatch.
        /// The queued delegate then uses this copy for the watch lookup, while _data itself is
        /// replaced by UpdateADSData.
        /// </summary>
        private void Exchange_OnMarketADS(object sender, MarketADS _data)
        {
            try
            {
                MarketWatchItem item = new MarketWatchItem();
                item.InstrumentType = _data.InstrumentType;
                item.ScripName = _data.ScripName;

                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            _data = UpdateADSData(_data);
                            bool? isInWatch = MarketWatchViewModel.IsScripInWatch(item.InstrumentType, item.ScripName);
                            // A nullable result. Both null and false skip the update, so only
                            // scrips known to be in a watch update the ADS control.
                            if (isInWatch.HasValue && isInWatch.Value)
                            {
                                if (MainWindow.Reference.ADSControl != null)
                                    MainWindow.Reference.ADSControl.UpdateADS(_data);
                            }
                        }
                        catch (StackOverflowException SOExp) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + SOExp.Message + " " + SOExp.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + " " + ex.StackTrace); }
                    }));
                }
                else
                {
                    try
                    {
                        _data = UpdateADSData(_data);
                        bool? isInWatch = MarketWatchViewModel.IsScripInWatch(item.InstrumentType, item.ScripName);
                        if (isInWatch.HasValue && isInWatch.Value)
                        {
                            if (MainWindow.Reference.ADSControl != null)
                                MainWindow.Reference.ADSControl.UpdateADS(_data);
                        }
                    }
                    catch (StackOverflowException SOExp) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + SOExp.Message + " " + SOExp.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + " " + ex.StackTrace); }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.StackTrace);
            }
        }

        /// <summary>
        /// The parameter is used as a BSE scrip name. The scrip is looked up in the scrip master to
        /// get its token and is then added to the market watch. The result of AddScrip is not used.
        /// </summary>
        private void Exchange_OnActionWatchUpdate(object sender, string ActionWatcDate)
        {
            try
            {
                MarketWatchItem item = new MarketWatchItem();
                item.ExchangeID = Constant.EXCHNAGE_BSE;
                item.InstrumentType = Constant.NE_SCRIP;
                item.ScripName = ActionWatcDate;

                // The cast throws InvalidCastException if the lookup returns something that is not
                // a ScripMaster. A null result passes the cast. The exception is caught below.
                item.InstrumentToken = CommonFunctions.GetInstrumentTokenFromScripCode(
                    (ScripMaster)MarketWatchItem.GetInstrumentDetails(item.ExchangeID, item.ScripName));

                bool isadded = MarketWatchViewModel.AddScrip(this, item, true, Global.Constants.TTModules.MARKETWATCH);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Only queues the message. Processing happens in whatever drains
        /// OneSecondTimeData.msgQueue, which keeps the feed thread short.
        /// </summary>
        private void Exchange_OnBroadcast(object sender, ExchMessage etiData)
        {
            try
            {
                ApplicationData.OneSecondTimeData.msgQueue.Add(etiData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.StackTrace);
            }

        }

        /// <summary>
        /// Runs directly on the calling thread with no dispatch, so each consumer called here must
        /// handle its own threading. The order matters: if one call throws, every consumer after it
        /// misses this tick.
        /// </summary>
        private void Exchange_OnTickData(object sender, Tick _data)
        {
            try
            {


                // Only one order book gets the tick: the new one when the flag is set, otherwise
                // the old one.
                if (Constants.IsNewOrderControl)
                {
                    if (MainWindow.Reference.NOBook != null)
                    {
                        MainWindow.Reference.NOBook.UpdateDataControl(_data);
                    }
                }

                else if (MainWindow.Reference.OBook != null)
                {
                    MainWindow.Reference.OBook.UpdateDataControl(_data);
                }

                // Likewise only one F&O report queue receives the tick, chosen by the flag.
                if(Constants.IsNewFOReport)
                {
                    if (ApplicationData.MainNFOR != null)
                    {
                        ApplicationData.MainNFOR.oFeedQueue.Add(_data);
                    }
                }
                else
                {
                    if (ApplicationData.MFORW != null)
                        ApplicationData.MFORW.oFeedQueue.Add(_data);
                }

                if (MainWindow.Reference.NCMarketView != null)
                    MainWindow.Reference.NCMarketView.NCMarketWatchControl(_data);

                if (TradeTigerClient.Reference.BulkOrderControl != null)
                    TradeTigerClient.Reference.BulkOrderControl.NCMKT_OnOrderBookTouchlineUpdated(_data);

                // The shared tick queue is filled on every tick whatever UI is open. An exception
                // in any earlier consumer skips it.
                Constants.tVars.tickQueue.Add(_data);

                if (MainWindow.Reference.GTTW != null)
                {
                    MainWindow.Reference.UpdateGTTData(_data);
                }

                TradeTigerLayerMain.GetInstance().ShowMTMFordashboard(_data);

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(GlobalConstants.STR_EXCEPTION + ex.StackTrace);
            }
        }

        /// <summary>
        /// Has no null check or try/catch. A missing downloader window throws back into the feed's
        /// event raiser.
        /// </summary>
        private void Exchange_OnCollectUpDate(object sender, MasterDateItem _data, bool bStatus)
        {
            TradeTigerClient.Reference.MasterDownloaderWindow.UpdateDownloadData(_data, bStatus);
        }

        /// <summary>
        /// The scrip is removed from the NCDEX store only. Other caches are left as they are.
        /// </summary>
        private void NXExchange_OnScripDelete(object sender, Constants.ExCode exCode, long scripCode)
        {
            NXExchange.RemoveScrip(scripCode);
        }

        /// <summary>
        /// The status text in data is ignored. Every call reloads BFUpdate.csv from the reference
        /// folder and logs the deleted-scrip count only when the update reports success.
        /// </summary>
        private void Exchange_OnMasterDownloadSatus(object sender, string data)
        {
            try
            {
                string sFilePath = Path.Combine(CommonFunctions.GetFolderPath(FoldersPath.Reference) + @"\", "BFUpdate.csv");

                if (NXExchange.UpdateBFScrips(sFilePath))
                {
                    GeneralEvents.Reference.ExceptionLog(Constant.BF_DELETE + NXExchange.BFDeletedScrips.Count);
                }

            }
            catch (Exception ex) { GeneralEvents.Reference.LogException(GlobalConstants.STR_EXCEPTION + ex.StackTrace); }
        }

        private void Exchange_OnMasterDownloadMessage(object sender, string data)
        {
            try
            {
                TradeTigerClient.Reference.MasterDownloaderWindow.UpdateStatus(Constant.NE_SCRIP, data);
            }
            catch (Exception ex) { GeneralEvents.Reference.LogException(GlobalConstants.STR_EXCEPTION + ex.StackTrace); }
        }

        /// <summary>
        /// Function for  after completetion of ScripMaster file downlaod & Decompression.
        /// </summary>
        private void NXExchange_OnOtherExchScripMasterDownloadComplete(object sender, char exchangeType, int scripCount, string status)
        {
            try
            {
                bool result = MarketData.UpdateDicRelatedScripCodes(this.NXExchange.DicScripMaster, this.NXExchange.ReverseScripMaster);

                if (ApplicationData.Settings.EnableResearch)
                {
                    UpdateResearchScrips();
                }

                UpdateChartBookScrips();
                UpdateIndicesScrips();
                UpdateMarketWatchScrips();
                AfterExchangeScripMasterDownloadComplete();

                if (MainWindow.Reference.OBook != null)
                {
                    MainWindow.Reference.OBook.UpdateScripMaster(this.NXExchange.DicContractMaster, this.NXExchange.ReverseScripMaster);
                }

                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    TradeTigerClient.Reference.AddScripWindow.LoadDynamicConractAndFutExp(MarketData.GetDicOptionContract(NXExchange), NXExchange.DicScripMaster);
                }

                MarketData.NXScripmaster = this.NXExchange.DicScripMaster;
                MarketData.ReverseNXScripMaster = this.NXExchange.ReverseScripMaster;
                SerializeNXScripMaster();
            }
            catch (Exception ex) { Logger.Logger.Instance.LogException(ex); }

            try
            {
                MarketData.serializeOtherExchange(Exchange.NCDEX, Constants.NXTradeStatus, NXExchange.ReverseScripMaster);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Sends the alert list request at most once per session, after the scrip master of every
        /// trading-enabled exchange has finished downloading. An exchange counts as finished when
        /// it is disabled or its download has failed. MX and NX are treated as finished whenever
        /// the app is not TTDT. Each download-complete handler calls this method, and only the last
        /// one to finish gets past all the checks.
        /// </summary>
        internal void AfterExchangeScripMasterDownloadComplete()
        {
            if ((Constants.NCTradeStatus == Global.Constants.TradeStatus.DISABLED || NCExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE)))
            {
                if ((Constants.BCTradeStatus == Global.Constants.TradeStatus.DISABLED || BCExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE)))
                {
                    if ((Constants.NFTradeStatus == Global.Constants.TradeStatus.DISABLED || NFExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE)))
                    {
                        if ((Constants.MXTradeStatus == Global.Constants.TradeStatus.DISABLED || MXExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE) || Constants.AppID != Global.Constants.AppIDs.TTDT))
                        {
                            if ((Constants.NXTradeStatus == Global.Constants.TradeStatus.DISABLED || NXExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE) || Constants.AppID != Global.Constants.AppIDs.TTDT))
                            {
                                if ((Constants.BFTradeStatus == Global.Constants.TradeStatus.DISABLED || BFExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE)))
                                {
                                    if ((Constants.RNTradeStatus == Global.Constants.TradeStatus.DISABLED || RNExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE)))
                                    {
                                        if (Constants.RMTradeStatus == Global.Constants.TradeStatus.DISABLED || RMExchange.MasterDownloadStatus.Equals(Constants.ScripMasterStatus.DOWNLOAD_FALIURE))
                                        {
                                            // The flag is set before the request is sent, so a
                                            // later completion cannot send it a second time even
                                            // if sending throws.
                                            if (!Constants.IsAlertReqSent)
                                            {
                                                try
                                                {
                                                    if (UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.ACCESS_MODULE_ALERTTOTRADE))
                                                    {
                                                        // Repeats the ContainsKey check above and is always
                                                        // true at this point.
                                                        if (UserInfo.DicModule.Keys.Contains(Global.Constants.eAccessModule.ACCESS_MODULE_ALERTTOTRADE))
                                                        {
                                                            Constants.IsAlertReqSent = true;
                                                            AlertListViewModel.AlertListRequest(MainWindow.Reference);
                                                            // Copying the alerts first allows items to be
                                                            // removed from SerializedAlerts while the loops
                                                            // iterate over the copy.
                                                            List<AlertList> lstAlert = new List<AlertList>();
                                                            foreach (AlertList item in AlertList.SerializedAlerts)
                                                            {
                                                                lstAlert.Add(item);
                                                            }
                                                            if (Constants.AppID == Global.Constants.AppIDs.TTX)
                                                            {
                                                                foreach (AlertList item in lstAlert)
                                                                {
                                                                    // The category is the first two characters of AT. A
                                                                    // null AT, or one shorter than two characters,
                                                                    // throws; the exception is logged and ends the
                                                                    // filtering part-way. For TTX, brunell and scan
                                                                    // alerts are dropped. For TTDT, only those two
                                                                    // categories are kept.
                                                                    if ((item.AT.Substring(0, 2) == Constants.ALERT_CATEGORY_BRUNELL) || (item.AT.Substring(0, 2) == Constants.ALERT_CATEGORY_SCAN)
                                                                        )
                                                                    {

                                                                        bool IsRemove = AlertList.SerializedAlerts.Remove(item);

                                                                    }
                                                                }
                                                            }
                                                            else if (Constants.AppID == Global.Constants.AppIDs.TTDT)
                                                            {
                                                                foreach (AlertList item in lstAlert)
                                                                {
                                                                    if ((item.AT.Substring(0, 2) != Constants.ALERT_CATEGORY_BRUNELL))
                                                                    {
                                                                        if ((item.AT.Substring(0, 2) != Constants.ALERT_CATEGORY_SCAN))
                                                                        {

                                                                            bool IsRemove = AlertList.SerializedAlerts.Remove(item);

                                                                        }
                                                                    }
                                                                }

                                                            }
                                                            // Saves the alerts only if filtering removed
                                                            // something. The comparison is against the copy
                                                            // taken before filtering.
                                                            if (AlertList.SerializedAlerts.Count != lstAlert.Count)
                                                                StorageHandler.SerializeAlert();

                                                            string reqID = MainWindow.Reference.GetAlertReqID();
                                                            string strData = ApplicationData.UniqueInstance.GenerateAlertReqData(reqID);

                                                            MainWindow.Reference.LoginInfo.SendData(strData, false);
                                                            GeneralEvents.Reference.ExceptionLog(GlobalConstants.LOG_ALERT_TO_TRADE_SERIALIZED + reqID);

                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Logger.Logger.Instance.LogException(ex);
                                                }
                                                finally
                                                {
                                                    // Runs even when the alert module is missing or
                                                    // sending fails, so the critical market-index data
                                                    // is always requested once the alert step is
                                                    // reached.
                                                    CurSymbolControl.OB_CritiacalData(MainWindow.Reference, TopBarData.lstMarketIndex, true, true);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
