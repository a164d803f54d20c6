using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;

using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Threading;
using System;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.SpanCalculator;


namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Handles a finished master download for one exchange code. Each exchange branch runs the
        /// same three steps in order: mark the master as stale if the stored timestamp is older
        /// than TS, write TS to the master file, then choose one of three outcomes. If the master
        /// is stale and today's version is known, it downloads the versioned .lst file. If it is
        /// stale and today is NotTraded, it only moves the stored master date. If it is current, it
        /// loads the instruments from the local master.
        /// </summary>
        private void OnMasterCompletedHandler(object sender, Pelralix.TradeTiger.Global.Constants.ExCode ExCode, Int64 TS)
        {
            try
            {
                switch (ExCode)
                {
                    case Constants.ExCode.BSE:
                        {
                            // The comparison is strictly less than, so an equal timestamp keeps
                            // the current status. A master already marked NotLatest is never reset
                            // to a newer state here.
                            if (this.BCExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.BCExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            // The file is written before the status is tested below. A stale
                            // master therefore still has the new TS recorded, even when the only
                            // follow-up is a date change.
                            this.BCExchange.WriteMasterFile(TS, false);

                            // Both stale branches depend on today's version. The .lst file name is
                            // built from the version, so no download is attempted when the version
                            // is NotTraded.
                            if (this.BCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayBCMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                // The file name is Reference + "Scrip_BC_" + version + ".lst". TS
                                // and the exchange code pass through, so the download can report
                                // back against the same timestamp.
                                this.BCExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_BC_"
                                    + Constants.TodayBCMasterVersion.ToString() + ".lst", Constants.TodayBCMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.BCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                // This test always holds inside this branch, because the first
                                // branch already took every stale case whose version is not
                                // NotTraded.
                                if (Constants.TodayBCMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    // The date comes from settings, is moved for this exchange's
                                    // folder, and is then written back through the downloader
                                    // window. The last argument is false in every branch.
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderBC);

                                    // This is a second reference to the same object, not a copy.
                                    // Changes made by ChangeMasterDate above are what get written.
                                    MasterDateItem masterDateItemLocal = masterDateItem;
                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItemLocal, false);
                                }
                            }
                            else
                            {
                                // This branch runs only when the master is current. The version is
                                // forced to Trade before loading, so the load never receives
                                // NotTraded.
                                Constants.TodayBCMasterVersion = Constants.TradeStatus.Trade;
                                this.BCExchange.GetExchangeMasterStock(Constants.TodayBCMasterVersion, Exchange.BSE, this.BCExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    case Constants.ExCode.BFO:
                        {
                            // Same three-step sequence as the BSE branch, applied to the
                            // BFExchange state and today's BFO version.
                            if (this.BFExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.BFExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.BFExchange.WriteMasterFile(TS, false);

                            if (this.BFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayBFOMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                // This path uses the "Scrip_FO_" prefix, the same prefix as the
                                // NSE_FO branch. The version number is the only other part of the
                                // file name.
                                this.BFExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_FO_"
                                    + Constants.TodayBFOMasterVersion.ToString() + ".lst", Constants.TodayBFOMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.BFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayBFOMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderBF);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItem, false);
                                }
                            }
                            else
                            {
                                Constants.TodayBFOMasterVersion = Constants.TradeStatus.Trade;
                                this.BFExchange.GetExchangeMasterStock(Constants.TodayBFOMasterVersion, Exchange.BSE_FO, this.BFExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    // The MCX branch has no branch for a current master, so GetExchangeMasterStock
                    // is never called here. The instruments are reloaded through the dispatcher
                    // block further down instead.
                    case Constants.ExCode.MCX:
                        {
                            if (this.MFExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.MFExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.MFExchange.WriteMasterFile(TS, false);

                            if (this.MFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayMFOMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                this.MFExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_MF_"
                                    + Constants.TodayMFOMasterVersion.ToString() + ".lst", Constants.TodayMFOMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.MFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayMFOMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderMF);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItem, false);
                                }
                            }

                            // below method reload master
                            if (!MasterDownloadService.ConditionMasterDownload(TradeTigerClient.Reference.MasterDownloaderWindow))
                            {
                                DispatcherOperation dispatcherOpiton =
                                   System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                   (ThreadStart)delegate
                                   {
                                       // The symbol build runs first. ScripParseForMF is switched
                                       // to Special only after it, so readers of that flag never
                                       // see Special before the symbols exist.
                                       this.MFExchange.GetMFSpecificSymForMCX(
                                           this.MFExchange.ReverseScripMaster);
                                       Constants.ScripParseForMF = Constants.ScripParseType.Special;
                                   });
                            }

                            // The MCX branch always updates the master date status, whichever of
                            // the paths above ran.
                            MasterDownloadService.ChangeStatusSettingMasterDate(TradeTigerClient.Reference.MasterDownloaderWindow);
                            break;
                        }
                    case Constants.ExCode.MCX_SX:
                        {
                            // Same three-step sequence, applied to the MXExchange state and
                            // today's MX version.
                            if (this.MXExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.MXExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.MXExchange.WriteMasterFile(TS, false);

                            if (this.MXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayMXMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                this.MXExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_MX_"
                                    + Constants.TodayMXMasterVersion.ToString() + ".lst", Constants.TodayMXMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.MXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayMXMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderMX);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, masterDateItem, false);
                                }
                            }
                            else
                            {
                                Constants.TodayMXMasterVersion = Constants.TradeStatus.Trade;
                                this.MXExchange.GetExchangeMasterStock(Constants.TodayMXMasterVersion, Exchange.MCX_SX, this.MXExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    case Constants.ExCode.RM:
                        {
                            // Same three-step sequence, applied to the RMExchange state and
                            // today's RM version.
                            if (this.RMExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.RMExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.RMExchange.WriteMasterFile(TS, false);

                            if (this.RMExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayRMMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                this.RMExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_RM_"
                                    + Constants.TodayRMMasterVersion.ToString() + ".lst", Constants.TodayRMMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.RMExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayRMMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderRM);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItem, false);
                                }
                            }
                            else
                            {
                                Constants.TodayRMMasterVersion = Constants.TradeStatus.Trade;
                                this.RMExchange.GetExchangeMasterStock(Constants.TodayRMMasterVersion, Exchange.RM, this.RMExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    case Constants.ExCode.NX:
                        {
                            // Same three-step sequence, applied to the NXExchange state. The load
                            // passes Exchange.NCDEX.
                            if (this.NXExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.NXExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.NXExchange.WriteMasterFile(TS, false);

                            if (this.NXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayNXMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                this.NXExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_NX_"
                                    + Constants.TodayNXMasterVersion.ToString() + ".lst", Constants.TodayNXMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.NXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayNXMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderNX);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItem, false);
                                }
                            }
                            else
                            {
                                Constants.TodayNXMasterVersion = Constants.TradeStatus.Trade;
                                this.NXExchange.GetExchangeMasterStock(Constants.TodayNXMasterVersion, Exchange.NCDEX, this.NXExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    case Constants.ExCode.NSE:
                        {
                            // Same three-step sequence, applied to the NCExchange state. The load
                            // passes Exchange.NSE.
                            if (this.NCExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.NCExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.NCExchange.WriteMasterFile(TS, false);

                            if (this.NCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayNCMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                this.NCExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_NC_"
                                    + Constants.TodayNCMasterVersion.ToString() + ".lst", Constants.TodayNCMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.NCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayNCMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderNC);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItem, false);
                                }
                            }
                            else
                            {
                                Constants.TodayNCMasterVersion = Constants.TradeStatus.Trade;
                                this.NCExchange.GetExchangeMasterStock(Constants.TodayNCMasterVersion, Exchange.NSE, this.NCExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    case Constants.ExCode.NSE_FO:
                        {
                            // Same three-step sequence, applied to the NFExchange state and
                            // today's NFO version.
                            if (this.NFExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.NFExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.NFExchange.WriteMasterFile(TS, false);

                            if (this.NFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayNFOMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                this.NFExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_FO_"
                                    + Constants.TodayNFOMasterVersion.ToString() + ".lst", Constants.TodayNFOMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.NFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayNFOMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderNF);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItem, false);
                                }
                            }
                            else
                            {
                                Constants.TodayNFOMasterVersion = Constants.TradeStatus.Trade;
                                this.NFExchange.GetExchangeMasterStock(Constants.TodayNFOMasterVersion, Exchange.NSE_FO, this.NFExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    // CDS and NSX share one exchange object, one version and one folder. The
                    // window update below still tells the two codes apart.
                    case Constants.ExCode.CDS:
                    case Constants.ExCode.NSX:
                        {
                            if (this.RNExchange.MasterLstLastUpdatedTimeStamp < TS)
                            {
                                this.RNExchange.MasterDownloadStatus = Constants.ScripMasterStatus.NotLatest;
                            }
                            this.RNExchange.WriteMasterFile(TS, false);

                            if (this.RNExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest
                                && Constants.TodayRNMasterVersion != Constants.TradeStatus.NotTraded)
                            {
                                this.RNExchange.DownloadMaterLstFile(FoldersPath.Reference.ScripMaster + "Scrip_RN_"
                                    + Constants.TodayRNMasterVersion.ToString() + ".lst", Constants.TodayRNMasterVersion, ExCode, 
                                    TS);
                            }
                            else if (this.RNExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotLatest)
                            {
                                if (Constants.TodayRNMasterVersion == Constants.TradeStatus.NotTraded)
                                {
                                    MasterDateItem masterDateItem = MasterDownloadService.GetSettingMasterDate();
                                    MasterDownloadService.ChangeMasterDate(masterDateItem, Constants.FolderRN);

                                    MasterDownloadService.CreateMasterDateFile(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                        masterDateItem, false);
                                }
                            }
                            else
                            {
                                Constants.TodayRNMasterVersion = Constants.TradeStatus.Trade;
                                this.RNExchange.GetExchangeMasterStock(Constants.TodayRNMasterVersion, Exchange.NSE_CD, this.RNExchange.ReverseScripMaster);
                            }
                            break;
                        }
                    // CO and COM do no master work. They still fall through to the shared steps
                    // after the switch.
                    case Constants.ExCode.CO:
                        {
                            break;
                        }
                    case Constants.ExCode.COM:
                        {
                            break;
                        }
                }
                // This runs for every exchange code, including ones with no matching case.
                CheckMasterDownloadAndDeleteScripHashTableSpotFutureFiles();

                // The window entries are appended only once an app ID is assigned and the
                // downloader window exists. Otherwise the append is skipped silently.
                if (Constants.AppID != Constants.AppIDs.NotAssigned)
                {
                    if (TradeTigerClient.Reference.MasterDownloaderWindow != null)
                    {
                        if (ExCode == Constants.ExCode.CDS)
                        {
                            // A CDS completion appends two items, MCX_CD and CD. NSX appends only
                            // CD, and MCX appends only MCX_CD.
                            MasterDownloadService.AppendMasterItem(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                MasterDownloadService.MasterItemIndex.MCX_CD, MasterDownloadService.MasterItemIndex.CD);
                        }
                        else if (ExCode == Constants.ExCode.NSX)
                        {
                            MasterDownloadService.AppendMasterItem(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                MasterDownloadService.MasterItemIndex.CD);
                        }
                        else if (ExCode == Constants.ExCode.MCX)
                        {
                            MasterDownloadService.AppendMasterItem(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                MasterDownloadService.MasterItemIndex.MCX_CD);
                        }
                        else if (ExCode == Constants.ExCode.MCX_SX)
                        {
                            MasterDownloadService.AppendMasterItem(TradeTigerClient.Reference.MasterDownloaderWindow, 
                                MasterDownloadService.MasterItemIndex.MX);
                        }
                    }
                }

                // This runs for every exchange code after the switch, whether or not the append
                // above ran.
                AddInMasterWindow();
            }
            catch (Exception e)
            {
                // Any exception from any branch ends up here and is only logged. Steps that had
                // not run yet for this event are skipped.
                GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.OnMasterCompletedHandler" + e);
            }
        }

        /// <summary>
        /// Creates a new NX exchange object, which replaces any earlier one without unhooking its
        /// events.
        /// </summary>
        private void NXExchangeLoadRealTime()
        {
            try
            {
                this.NXExchange = new NXExchange();

                // For KitePlus, the exchange is initialised with today's version set to NotTraded,
                // and the method returns before any events are wired or StartExchange is called.
                // No feed events reach this class in that case.
                if (Constants.AppID == Constants.AppIDs.KitePlus)
                {
                    Constants.TodayNXMasterVersion = Constants.TradeStatus.NotTraded;
                    // The initialisation arguments match the other path exactly. Only the early
                    // return differs.
                    this.NXExchange.InitializeExchange(Constants.ExCode.NX, Constants.FolderNX, Constants.FeedNameNX, 1, 1, 1, 1, 1);
                    return;
                }
                this.NXExchange.InitializeExchange(Constants.ExCode.NX, Constants.FolderNX, Constants.FeedNameNX, 1, 1, 1, 1, 1);

                this.NXExchange.OnIndicesComplete += new FeedExchange.OnIndicesCompleteHandler(NXExchange_OnIndices);
                this.NXExchange.OnAdvIndicesComplete += new FeedExchange.OnAdvIndicesCompleteHandler(NXExchange_OnAdvIndices);
                this.NXExchange.OnLogger += new FeedExchange.OnLoggerHandler(NXExchange_OnLogger);
                this.NXExchange.OnMarketDepth += new FeedExchange.OnMarketDepthHandler(NXExchange_OnMarketDepth);
                this.NXExchange.OnMarketStatusChange += new FeedExchange.OnMarketStatusChangeHandler(NXExchange_OnMarketStatusChange);
                this.NXExchange.OnMarketSummaryCompleted += new FeedExchange.OnMarketSummaryCompletedHandler(NXExchange_OnMarketSummaryCompleted);
                this.NXExchange.OnAdvMarketSummaryCompleted += new FeedExchange.OnAdvMarketSummaryCompletedHandler(NXExchange_OnAdvMarketSummaryComplete);
                this.NXExchange.OnErrorMessage += new FeedExchange.OnErrorMessageHandler(NXExchange_OnErrorMessage);
                this.NXExchange.OnDOCFCompleted += new FeedExchange.OnDOCFCompletedHandler(NXExchange_OnDOCFCompleted);
                this.NXExchange.OnAdvMarketSummaryCompletedByte += new FeedExchange.OnAdvMarketSummaryCompletedHandlerByte(NXExchange_OnAdvMarketSummaryCompletedHandlerByte);
                this.NXExchange.OnBasicMarketSummaryCompletedByte += new FeedExchange.OnBasicMarketSummaryCompletedHandlerByte(NXExchange_OnBasicMarketSummaryCompletedHandlerByte);
                this.NXExchange.OnActionWatch += new FeedExchange.OnActionWatchdHandler(NXExchange_OnActionWatchdHandler);
                this.NXExchange.OnMarketWatch += new FeedExchange.OnMarketWatchHandler(NXExchange_OnMarketWatch);

                // The master completion, file completion and progress events are wired before
                // StartExchange. A master arriving as soon as the feed starts still reaches a
                // handler.
                this.NXExchange.OnMasterCompleted += new FeedExchange.OnMasterCompletedHandler(NXExchange_OnMasterCompleted);
                this.NXExchange.OnMasterCompletedFromFile += new FeedExchange.OnMasterCompletedFromFileHandler(NXExchange_OnMasterCompletedFromFile);
                // Progress is routed to the MCX handler, which is shared with that exchange.
                this.NXExchange.OnMasterProgress += new FeedExchange.OnMasterProgressHandler(MCXExchange_OnMasterProgress);

                this.NXExchange.OnScripMasterVersionUpdate += new FeedExchange.OnScripMasterVersionUpdateHandler(NXExchange_OnScripMasterVersionUpdate);
                this.NXExchange.OnADSComplete += new FeedExchange.OnADSCompleteHandler(NXExchange_OnADSComplete);
                this.NXExchange.OnAdvADSComplete += new FeedExchange.OnAdvADSCompleteHandler(NXExchange_OnAdvADSComplete);
                this.NXExchange.OnLMasterCompleted += new FeedExchange.OnLMasterCompletedHandler(NXExchange_OnLMasterCompleted);
                this.NXExchange.OnLMasterProgress += new FeedExchange.OnLMasterProgressHandler(NXExchange_OnLMasterProgress);
                this.NXExchange.OnAddInMasterWindow += new FeedExchange.OnAddInMasterWindowHandler(NXExchange_OnAddInMasterWindow);
                this.NXExchange.OnTickQueryData += new FeedExchange.OnTickQueryDataHandler(NXExchange_OnTickQueryData);
                this.NXExchange.OnGraphHeadData += new FeedExchange.OnGraphHeadDataHanlder(NXExchange_OnGraphHeadData);
                this.NXExchange.OnExchangeMessage += new FeedExchange.OnExchangeMessageHanlder(NXExchange_OnExchangeMessage);

                this.NXExchange.OnGraphIntradayRequest += new FeedExchange.OnGraphIntradayRequestHandler(NXExchange_OnGraphIntradayRequest);
                this.NXExchange.OnRelativeStrength += new FeedExchange.OnRelativeStrengthHandler(NXExchange_OnRelativeStrength);
                
                // Alert-to-trade events go to the NC handler.
                this.NXExchange.OnAlertToTrade += new FeedExchange.OnAlertToTradeHandler(NCExchange_OnAlertToTrade);
                this.NXExchange.OnIVTickDataUpdation += NXExchange_OnIVTickDataUpdation;
                this.NXExchange.OnHeckylDataUpdated += NXExchange_OnHeckylDataUpdated;

                // StartExchange is called last, so every subscription above is in place before
                // events can be raised.
                this.NXExchange.StartExchange();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.ExchangeLoadRealTime" + e);
            }
        }

        /// <summary>
        /// Sends an implied-volatility tick to every open chart whose symbol has the same exchange
        /// code and expiry. The chart receives the option type and the IV as a float.
        /// </summary>
        void NXExchange_OnIVTickDataUpdation(object sender, IVTickData structIVTickData)
        {
            // Called from a feed thread, the work is queued to the UI thread and the method
            // returns straight away. The queued copy runs outside this try, so its exceptions are
            // not logged here.
            if (System.Windows.Application.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dispatcherOpiton =
                               System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                               (ThreadStart)delegate
                               {
                                   foreach (KeyValuePair<string, GraphContainer> kv in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                                   {
                                       if (kv.Value.InfoSymbol.ExCode.Equals(structIVTickData.ExCode))
                                       {
                                           if (kv.Value.InfoSymbol.Expiry.Equals(structIVTickData.Expiry))
                                           {
                                               // The conversion narrows IV to a float before it is
                                               // handed to the chart.
                                               kv.Value.UpdateIVValue(new KeyValuePair<string, float>(structIVTickData.OptionType, Convert.ToSingle(structIVTickData.IVVal)));
                                           }
                                       }
                                   }
                               });
                return;
            }

            try
            {
                // The loop walks DicGraphCollection directly. It runs only on the UI thread, the
                // same thread as the queued copy above.
                foreach (KeyValuePair<string, GraphContainer> kv in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (kv.Value.InfoSymbol.ExCode.Equals(structIVTickData.ExCode))
                    {
                        if (kv.Value.InfoSymbol.Expiry.Equals(structIVTickData.Expiry))
                        {
                            kv.Value.UpdateIVValue(new KeyValuePair<string, float>(structIVTickData.OptionType, Convert.ToSingle(structIVTickData.IVVal)));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.OnADSCompleteHandler" + e);
            }
        }

        /// <summary>
        /// Sends a market-summary tick to the watch list. A null watch list makes the tick a no-op
        /// on both paths.
        /// </summary>
        void NXExchange_OnMarketSummaryCompleted(object sender, string subKey, string subValue, List<MarketSummaryData> lst)
        {
            try
            {
                // Calls from other threads are queued with BeginInvoke and not awaited. Exceptions
                // raised inside the queued delegate are not caught by the try blocks in this
                // method.
                if (System.Windows.Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    DispatcherOperation dispatcherOpiton =
                                  System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                  (ThreadStart)delegate
                                  {
                                      if (UserInformationMain.GetMarketWatch != null)
                                      {
                                          MarketWatchUpdateMarketSummary.UpdateMarketSummaryTick(UserInformationMain.GetMarketWatch, subKey, subValue, lst);
                                      }
                                  });
                }
                else
                {
                    // The inner try logs and swallows failures from the UI-thread update. The
                    // outer catch covers failures in the thread check and in queuing.
                    try
                    {
                        if (UserInformationMain.GetMarketWatch != null)
                        {
                            MarketWatchUpdateMarketSummary.UpdateMarketSummaryTick(UserInformationMain.GetMarketWatch, subKey, subValue, lst);
                        }
                    }
                    catch (StackOverflowException ex) //catch overflowexception was need for index out of range stack overflow exception
                    {
                        GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.MCXExchange_OnMarketSummaryCompleted Message:"
                            + ex.Message + " " + ex.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.MCXExchange_OnMarketSummaryCompleted Message:"
                            + ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.MCXExchange_OnMarketSummaryCompleted Message:"
                    + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same routing as the market-summary handler, but the rows arrive as object arrays and go
        /// to UpdateMarketSummaryTickBasicBytes.
        /// </summary>
        void NXExchange_OnBasicMarketSummaryCompletedHandlerByte(object sender, string subKey, string subValue, List<object[]> lst)
        {
            try
            {
                // Off the UI thread, the work is queued and not awaited. On it, the update runs in
                // place inside the inner try.
                if (System.Windows.Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    DispatcherOperation dispatcherOpiton =
                                  System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                  (ThreadStart)delegate
                                  {
                                      if (UserInformationMain.GetMarketWatch != null)
                                      {
                                          MarketWatchUpdateMarketSummary.UpdateMarketSummaryTickBasicBytes(UserInformationMain.GetMarketWatch, subKey, subValue, lst);
                                      }
                                  });
                }
                else
                {
                    try
                    {
                        if (UserInformationMain.GetMarketWatch != null)
                        {
                            MarketWatchUpdateMarketSummary.UpdateMarketSummaryTickBasicBytes(UserInformationMain.GetMarketWatch, subKey, subValue, lst);
                        }
                    }
                    catch (StackOverflowException ex) //catch overflowexception was need for index out of range stack overflow exception
                    {
                        GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.MCXExchange_OnMarketSummaryCompleted Message:"
                            + ex.Message + " " + ex.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.MCXExchange_OnMarketSummaryCompleted Message:"
                            + ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExceptionLog("FeedServerExchanges.MCXExchange_OnMarketSummaryCompleted Message:"
                    + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
