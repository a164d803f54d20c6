using System;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        private void UpdateNCIndexChange(object sender, string message)
        {
            try
            {
                string strFilePath = Path.Combine(FoldersPath.Reference.ScripMasterFolderPath, Constants.fileNameScrip_IndexChange_NC);
                // Logs only when the file loads; a failed load is silent unless it throws.
                if (this.NCExchange.LoadIndexChange(strFilePath))
                {
                    // The logged value is the scrip-master load flag, not the index-change result.
                    GeneralEvents.Reference.Log(string.Format("NC Index Change File Loaded-{0}", this.NCExchange.ScripMasterFileLoaded));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("UpdateNCIndexChange-" + ex);
            }
        }

        private void UpdateScripMaster(object sender, MarketADS e)
        {
            ThreadStart threadStart = delegate
            {
                try
                {
                    // The processed message replaces the event argument, so the market data
                    // handler always receives the result of ProcessADS, not the raw feed message.
                    e = ProcessADS(e);
                    if (Application.MasterShell.MarketData != null)
                    {
                        MarketData.OnMarketDataADS(Application.MasterShell.MarketData, e);
                    }
                }
                catch (StackOverflowException ex)
                {
                    GeneralEvents.Reference.ExceptionLog("StackOverflowException caused in the getting MarketADS data." + ex.Message + " UpdateScripMaster " + ex.StackTrace);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.ExceptionLog("Exception caused in the getting MarketADS data." + ex.Message + " UpdateScripMaster " + ex.StackTrace);
                }
            };
            // The feed event can arrive on a worker thread, but the handlers touch UI-bound data,
            // so the work is posted to the dispatcher thread; when already on that thread it runs
            // inline so the update is applied at once rather than queued.
            if (Global.AppDispatcher.Dispatcher.Thread != Thread.CurrentThread)
            {
                Global.AppDispatcher.Dispatcher.BeginInvoke(DispatcherPriority.Normal, threadStart);
            }
            else {  threadStart();}
        }

        private void SpanFileDownloadStatus(object sender, Constants.ExCode exchange, long filesize)
        {
        }

        private void MasterDownloaderCloseStatus(object sender, string Exchange)
        {
            Application.UIHandler.ButtonTextOfDownload(TradeTigerClient.Reference.MasterDownloaderWindow, Constants.ExCodeNSECM, Exchange);
        }

        private void UpdateScripMasterDownloadFileSize(object sender, char filetype, int filesize, string fileSizeInUnit)
        {
            try
            {
                // Any file type other than 'F' is replaced by the message-board source flag before
                // it is logged.
                if (filetype != 'F')
                    filetype = Constants.ScripMasterSourceFlagForMessageBoard;
                    
                // In the UAT build nothing after this point runs: no dependent refresh, no
                // lookup-table assignment and no subscription completion, though the search-scrip
                // update below still runs.
                if (Constants.AppID == Constants.AppIDs.TradeTigerUAT)
                    return;


                GeneralEvents.Reference.PrintDebugLog("FeedServerExchanges::UpdateScripMasterDownloadFileSize" +  "filetype:" + filetype + "filesize:" + filesize + "fileSizeInUnit:");
                GeneralEvents.Reference.Log("FeedServerExchanges::UpdateScripMasterDownloadFileSize" + "filetype:" + filetype + "filesize:" + filesize + "fileSizeInUnit:");
                Application.UIHandler.ButtonTextOfDownload(TradeTigerClient.Reference.MasterDownloaderWindow, Constants.ExCodeNSECM, "Scipmaster files has been downloaded Successfully");
                if (Global.TradeTigerConfigServerResObj.EnableResearch)
                { 
                    UpdateDefaultMarginFile();
                }
                UpdateNCHolidayFile();
                UpdateNseIdx();
                UpdateNCURLdata();
                UpdateStocklistUrl();
                // Each open screen is refilled only if its window exists; closed screens are
                // skipped.
                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    Application.ExtAddScrip_IdtControl.LoadScripMasterToAddScripNC(TradeTigerClient.Reference.AddScripWindow, this.NCExchange.AddScripSegmentInstrument, this.NCExchange.DicScripMaster);
                }
                if(Application.MasterShell.OptionChain!=null)
                {
                    Application.UIHandler.FillScripGrid(Application.MasterShell.OptionChain, "NC", this.NCExchange.ReverseScripMaster);
                }
                if(TradeTigerClient.Reference.BulkOrderControl!=null)
                {
                    Application.UIHandler.FillScripGrid(TradeTigerClient.Reference.BulkOrderControl, "NC", this.NCExchange.ReverseScripMaster);
                }
                // These assignments publish the freshly loaded NC tables to the shared market data
                // lookups; they follow the screen refreshes above, so those screens are filled
                // from the exchange object directly.
                MarketData.NCScripmaster = NCExchange.DicScripMaster;
                MarketData.ReverseNCScripMaster = this.NCExchange.ReverseScripMaster; 
                MarketData.NCIndexMaster = this.NCExchange.DicCashIndexMaster;
                MarketData.ListIndexgroup = this.NCExchange.ListIndexgroup;
                // Off the dispatcher thread only the NC setup is queued at background priority and
                // LoadNCFuturesList is not called; on the dispatcher thread both run synchronously
                // and completion is logged.
                if (Global.AppDispatcher.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Global.AppDispatcher.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(delegate
                    {
                        try
                        {
                            GeneralEvents.Reference.PrintDebugLog("Receiving  file start AddScripinitialsetup_file" + Constants.NCEODFuturesListJsonFile);
                            GeneralEvents.Reference.Log("Receiving  file start AddScripinitialsetup_file" + Constants.NCEODFuturesListJsonFile);
                            GeneralEvents.Reference.PrintDebugLog("file list for AddscripinitalsetupNC" + Constants.NCEODFuturesListJsonFile);
                            AddScripinitialsetup.AddscripinitalsetupNC(Global.AppDispatcher);
                            GeneralEvents.Reference.PrintDebugLog(" end AddscripinitialsetupNC");
                        }

                        catch { }
                    }));
                }
                else {
                    AddScripinitialsetup.AddscripinitalsetupNC(Global.AppDispatcher);
                    AddScripinitialsetup.LoadNCFuturesList();
                    GeneralEvents.Reference.Log("AddscripinitialsetupNC completed");
                }
                // Runs after the setup call is either queued or finished, so pending subscriptions
                // may be completed before a queued setup has run.
                CompleteSubscriptionInvokation();
            }
            catch (Exception ex)
            { GeneralEvents.Reference.ExceptionLog("Exception caused in the UpdateScripMasterDownloadFileSize." + ex); }
            // Kept in its own try block so the search list is refreshed even when the steps above
            // throw or return early.
            try
            {
                MarketData.UpdateSearchScrips(Exchange.NC, MarketData.SearchScripList, this.NCExchange.ReverseScripMaster);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("Exception caused in the UpdateSearchScrips." + ex);
            }
        }

        private void OnNCMarketData(object sender, MarketWatchVO message)
        {
            this.UpdateMarketData(message, Constants.ExCodeNSECM);
        }
        /// <summary>
        /// This method is used to handle the message.
        /// </summary>
        /// <param name="message">Market watch server responce object.</param>
        private void UpdateMarketData(MarketWatchVO message)
        {
            try
            {
                // Messages for scrips absent from the scrip master are ignored.
                object objScripMaster = MarketData.GetScripDetail(message.FeedData.Exchange, message.FeedData.ScripCode);
                if (objScripMaster != null)
                {
                    // An existing high/low colour is kept; it is only set once when missing, and
                    // only for the NSE cash and NCCD segments.
                    if (message.FeedData.HighLowColour == null)
                    {
                        if (message.FeedData.Segment == Constants.ExCodeNSECM || message.FeedData.Segment == Constants.ExCodeNCCD)
                        {
                            // The colour is derived from the exchange and the scrip's series in
                            // the master record.
                            message.FeedData.HighLowColour = MarketWatchHelper.IdentifyHighLowColour(message.FeedData.Exchange, ((ScripMaster)objScripMaster).Series);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("Exception caused in the UpdateMarketData." + ex);
            }
        }
    }
}
