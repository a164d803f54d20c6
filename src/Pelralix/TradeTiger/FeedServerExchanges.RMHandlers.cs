using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Pelralix.TradeTiger.Global;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Tools;
using FeedExchange = Pelralix.TradeTiger.TraderLibrary.FeedExchange;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        void RMExchangeMasterCompleted(object sender, char messageDataIndicator, int noOfMessagesRecived, string marketType)
        {
            try
            {
                Constants.LoadCurrencyStaticMaster(RMExchange.DicScripMaster, RMExchange.ScripMasterVersion.ToString(), Constants.CurrencyMasterFilePath, RMExchange.ReverseScripMaster);

                PopulateSymboldata();
                PopulateFuturesData();

                if (TradeTigerClient.Reference.CurrencyOptionChainWindow != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.CurrencyOptionChainWindow, FeedServerExchangeHelper.GetCurrencyMasterSymbolName(RMExchange), RMExchange.ReverseScripMaster);

                if (TradeTigerClient.Reference.AddScripWindow != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.AddScripWindow, FeedServerExchangeHelper.GetCurrencyMasterOptionName(RMExchange), RMExchange.DicScripMaster);
                
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.BulkOrderControl, Constants.CURRENCY, RMExchange.ReverseScripMaster);
                
                if(TradeTigerClient.Reference.AdminReportWindow != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.AdminReportWindow, Constants.CURRENCY, RMExchange.ReverseScripMaster);

                Global.MarketData.RMScripmaster = RMExchange.DicScripMaster;
                Global.MarketData.ReverseRMScripMaster = RMExchange.ReverseScripMaster;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowMessageBox(ex);
            }
            try
            {
                ProfileController.GetProfile(Global.Exchange.NATIONALCURRENCY, Constants.BFAccessInfo.ClientId, RMExchange.ReverseScripMaster);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ShowMessageBox(ex);
            }
        }

        void RMExchange_OnMarketStatusChange(object sender, Pelralix.TradeTiger.Global.ExchMessage exchangeMessage)
        {
            FeedServerExchangeHelper.ProcessAndAddMessages(DataBank.GetInstance().MessageBoard.msgQueue, exchangeMessage);            
        }  

        void RMExchange_OnIVTickDataUpdation(object sender, IVTickData ivTickData)
        {
            ThreadStart threadStart = delegate
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> dataGraphContainer in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (dataGraphContainer.Value.GData.SymToken == ivTickData.ScripCode)
                        {
                            if (dataGraphContainer.Value.GData.ExchangeType == ivTickData.Exchange)
                            {
                                dataGraphContainer.Value.RefreshGraph(new KeyValuePair<string, float>(ivTickData.Date, Convert.ToSingle(ivTickData.IVVal)));
                            }
                        }
                    }
                }
                catch (Exception gEx)
                {
                    Logger.Logger.Instance.WriteLog("RMExchange_OnIVTickDataUpdation : " + gEx?.ToString());
                }
            };

            Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
            if (dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, threadStart);
                return;
            }
            try
            {
                foreach (KeyValuePair<string, GraphContainer> dataGraphContainer in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (dataGraphContainer.Value.GData.SymToken == ivTickData.ScripCode)
                    {
                        if (dataGraphContainer.Value.GData.ExchangeType == ivTickData.Exchange)
                        {
                            dataGraphContainer.Value.RefreshGraph(new KeyValuePair<string, float>(ivTickData.Date, Convert.ToSingle(ivTickData.IVVal)));
                        }
                    }
                }
            }
            catch (Exception gEx)
            {
                Logger.Logger.Instance.WriteLog("RMExchange_OnIVTickDataUpdation : " + gEx?.ToString());
            }
        }

        void RMExchange_OnMasterCompleted(object sender, char messageDataIndicator, int noOfMessagesRecived, string marketType)
        {
            try
            {
                
                if (messageDataIndicator != 'F')
                {
                    messageDataIndicator = Constants.ScripMasterSourceFlagForMessageBoard;
                }
                if (Constants.AppID == Constants.AppIDs.Tiger)
                    return;

                TraderHelper.MessageFromThreads("Date Of Download Master : (" + messageDataIndicator.ToString() + ") No.of Instruments Download :" + noOfMessagesRecived.ToString() + ".");
                GeneralEvents.Reference.ShowMessageBox((object)("Date Of Download Master : (" + messageDataIndicator.ToString() + ") No.of Instruments Download :" + noOfMessagesRecived.ToString() + "."));
                TradeTigerClient.Reference.MasterDownloaderWindow.MessageLog(StringConstants.DATE_OF_DOWNLOAD_MASTER_MSG, Constants.SUCCESSFULLY);

                Constants.LoadCurrencyStaticMaster(RMExchange.DicScripMaster, RMExchange.ScripMasterVersion.ToString(), Constants.CurrencyMasterFilePath, RMExchange.ReverseScripMaster);
                
                if (WindowsConfig.GetInstance().EnableResearch)
                    //load Data Stores based on contract expiry downloads
                    LoadResearchDataStores();

                //for display LTP of scrip in scriptip
                SetCurrentPrice();

                PopulateSymboldata();
                PopulateFuturesData();
                PopulateCallsData();

                if (TradeTigerClient.Reference.CurrencyOptionChainWindow != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.CurrencyOptionChainWindow, FeedServerExchangeHelper.GetCurrencyMasterSymbolName(RMExchange), RMExchange.ReverseScripMaster);

                if(TradeTigerClient.Reference.AddScripWindow != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.AddScripWindow, FeedServerExchangeHelper.GetCurrencyMasterOptionName(RMExchange), RMExchange.DicScripMaster);

                if (TradeTigerClient.Reference.BulkOrderControl != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.BulkOrderControl, Constants.CURRENCY, RMExchange.ReverseScripMaster);

                if (TradeTigerClient.Reference.AdminReportWindow != null)
                    TraderHelper.PopulateOptions(TradeTigerClient.Reference.AdminReportWindow, Constants.CURRENCY, RMExchange.ReverseScripMaster);

                Global.MarketData.RMScripmaster = RMExchange.DicScripMaster;
                Global.MarketData.ReverseRMScripMaster = RMExchange.ReverseScripMaster;

            }
            catch (Exception ex)
            {                                
                Logger.Logger.Instance.WriteLog("RMExchange_OnMasterCompleted : " + ex?.ToString());
            }

            try
            {
                ProfileController.GetProfile(Global.Exchange.NATIONALCURRENCY, Constants.BFAccessInfo.ClientId, RMExchange.ReverseScripMaster);              
            }
            catch (Exception ex)
            {                
                GeneralEvents.Reference.ShowMessageBox(ex);
            }
        }

        void RMExchange_OnMasterDownloadComplete(object sender, MasterDateItem masterDateItem, bool isAll)
        {
            TradeTigerClient.Reference.MasterDownloaderWindow.AddCSMDateInGrid(masterDateItem, isAll);
        }

        void RMExchange_OnScripMasterVersionUpdate(object sender, string symbol)
        {
            try
            {
                string tempPath = Path.Combine(FilePath.GetModuleFolder(FoldersPath.Reference) + StringConstants.CURRENCY_MASTER_FILE_NAME, ".zip");
                if (FilePath.RemoveReferenceFiles(RMExchange, tempPath))
                {
                    int versionNumber = Convert.ToInt32(RMExchange.ServerSideVersionNumber);
                    GeneralEvents.Reference.ShowMessageBox((object)("Updated scrip master files for microcache version:" + versionNumber.ToString()));
                }
            }
            catch (Exception ex) {
                Logger.Logger.Instance.WriteLog("RMExchange_OnScripMasterVersionUpdate : " + ex?.ToString());
            }
        }

        void RMExchange_OnMasterDownloadProgess(object sender, string numberOfScrip)
        {
            TradeTigerClient.Reference.MasterDownloaderWindow.MessageLog(StringConstants.DATE_OF_DOWNLOAD_MASTER_MSG, numberOfScrip);
        }

        void RMExchange_OnTickQueryData(object sender, MarketWatchVO marketWatchVO)
        {
            RefreshMarketDepth(marketWatchVO, StringConstants.MASTER_DATA_TYPE_EQ);
        }

        void RMExchange_OnActionWatch(object sender, Pelralix.TradeTiger.Global.Constants.ExCode ex, string message)
        {
            ThreadStart threadStart = delegate
            {
                try
                {
                    if (TradeTigerClient.Reference.ActionWatchObj != null)
                        DataBank.GetInstance().RefreshActionWatch(ex, message);
                }
                catch (StackOverflowException SOexception)
                {
                    Logger.Logger.Instance.WriteLog("StackOverflowException : " + SOexception.Message + "\n" + SOexception.StackTrace);
                }
                catch (Exception exception)
                {                    
                    Logger.Logger.Instance.WriteLog("Exception : " + exception.Message + "\n" + exception.StackTrace);
                }
            };

            if (Constants.AppID == Constants.AppIDs.Tiger)
                return;

            Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
            if (dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, threadStart);
                return;
            }
            try
            {
                if (TradeTigerClient.Reference.ActionWatchObj != null)
                    DataBank.GetInstance().RefreshActionWatch(ex, message);
            }
            catch (StackOverflowException SOexception)
            {
                Logger.Logger.Instance.WriteLog("StackOverflowException : " + SOexception.Message + "\n" + SOexception.StackTrace);
            }
            catch (Exception exception)
            {
                Logger.Logger.Instance.WriteLog("Exception : " + exception.Message + "\n" + exception.StackTrace);
            }
        }

        void RMExchange_OnOIDataUpdate(object sender, Pelralix.TradeTiger.Global.OIUpdateData OIUpdateData)
        {
            ThreadStart ts = delegate
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> dataGraphContainer in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (OIUpdateData != null)
                        {
                            if (dataGraphContainer.Value.GData.SymToken == OIUpdateData.token)
                            {
                                if (dataGraphContainer.Value.GData.ExchangeType == OIUpdateData.exc)
                                {
                                    dataGraphContainer.Value.RefreshOIGraph(OIUpdateData);
                                }
                            }
                        }
                    }
                }
                catch (Exception gEx)
                {                    
                    Logger.Logger.Instance.WriteLog("RMExchange_OnOIDataUpdate : " + gEx?.ToString());
                }
            };
            Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
            if (dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, ts);
                return;
            }
            try
            {
                foreach (KeyValuePair<string, GraphContainer> dataGraphContainer in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (OIUpdateData != null)
                    {
                        if (dataGraphContainer.Value.GData.SymToken == OIUpdateData.token)
                        {
                            if (dataGraphContainer.Value.GData.ExchangeType == OIUpdateData.exc)
                            {
                                dataGraphContainer.Value.RefreshOIGraph(OIUpdateData);
                            }
                        }
                    }
                }
            }
            catch (Exception gEx)
            {                    
                Logger.Logger.Instance.WriteLog("RMExchange_OnOIDataUpdate : " + gEx?.ToString());
            }
        }

        void InitializeExchange()
        {
            BFExchange = NSExchange.GetSingleExchange();
            if (Constants.AppID == Constants.AppIDs.Tiger)
            {
                NSExchange.SetTradeStatus(Constants.TradeStatus.CannotOpen);
                NSExchange.AddExchange(BFExchange, Constants.ExCode.NSEOPT, StringConstants.TIGER_BFEXCHANGE_OPTION_MSG, StringConstants.TIGER_BFEXCHANGE_HEADER_MSG, 1, 1, 1, 1, 1);
                return;
            }
            else
            {
                NSExchange.AddExchange(BFExchange, Constants.ExCode.NSEOPT, StringConstants.TIGER_BFEXCHANGE_OPTION_MSG, StringConstants.TIGER_BFEXCHANGE_HEADER_MSG, 1, 1, 1, 1, 1);
            }
            BFExchange.OnLogger += new FeedExchange.OnLoggerHandler(LogMessage);
            BFExchange.OnMarketDepth += new FeedExchange.OnMarketDepthHandler(RMExchange_OnMarketDepth);
            BFExchange.OnMarketStatusChange += new FeedExchange.OnMarketStatusChangeHandler(RMExchange_OnMarketStatusChange);
            BFExchange.OnAdvMarketSummaryCompleted += new FeedExchange.OnAdvMarketSummaryCompletedHandler(RMExchangeMasterCompleted);
            BFExchange.OnIVTickDataUpdation += new FeedExchange.OnIVTickDataUpdationHandler(RMExchange_OnIVTickDataUpdation);
            BFExchange.OnAdvMarketSummaryCompletedByte += new FeedExchange.OnAdvMarketSummaryCompletedHandlerByte(BFExchange_OnAdvMarketSummaryCompletedByte);
            BFExchange.OnBasicMarketSummaryCompletedByte += new FeedExchange.OnBasicMarketSummaryCompletedHandlerByte(BFExchange_OnAdvMarketSummaryCompletedByte);
            BFExchange.OnErrorMessage += new FeedExchange.OnErrorMessageHandler(ErrorMessage);
            BFExchange.OnMarketWatch += new FeedExchange.OnMarketWatchHandler(RMExchange_OnMarketWatch);
            BFExchange.OnMasterCompleted += new FeedExchange.OnMasterCompletedHandler(DisplayAndUpdateDetails);
            BFExchange.OnMasterCompletedFromFile += new FeedExchange.OnMasterCompletedFromFileHandler(DisplayAndUpdateDetailsFromFile);
            BFExchange.OnMasterProgress += new FeedExchange.OnMasterProgressHandler(RMExchange_OnMasterProgress);
            BFExchange.OnScripMasterVersionUpdate += new FeedExchange.OnScripMasterVersionUpdateHandler(RMExchangeMasterCompleted);
            BFExchange.OnADSComplete += new FeedExchange.OnADSCompleteHandler(RMExchangeMasterCompleted);
            BFExchange.OnLMasterCompleted += new FeedExchange.OnLMasterCompletedHandler(BFExchange_OnLMasterCompleted);
            BFExchange.OnLMasterProgress += new FeedExchange.OnLMasterProgressHandler(BFExchange_OnLMasterProgress);
            BFExchange.OnAddInMasterWindow += new FeedExchange.OnAddInMasterWindowHandler(RMExchange_OnMasterStatus);
            BFExchange.OnTickQueryData += new FeedExchange.OnTickQueryDataHandler(RMExchange_OnTickQueryData);
            BFExchange.OnActionWatch += new FeedExchange.OnActionWatchdHandler(RMExchange_OnActionWatch);
            BFExchange.OnGraphHeadData += new FeedExchange.OnGraphHeadDataHanlder(RMExchange_OnGraphHeadData);
            BFExchange.OnExchangeMessage += new FeedExchange.OnExchangeMessageHanlder(RMExchangeMasterCompleted);
            BFExchange.OnRelativeStrength += new FeedExchange.OnRelativeStrengthHandler(RMExchange_OnAdvMarketSummaryCompletedByte);
            BFExchange.OnAlertToTrade += new FeedExchange.OnAlertToTradeHandler(NCExchange_OnAlertToTrade);
            BFExchange.OnHeckylDataUpdated += new FeedExchange.OnHeckylDataUpdatedHandler(RMExchangeMasterCompleted);
            BFExchange.OnDOCFCompleted += new FeedExchange.OnDOCFCompletedHandler(RMExchange_OnTickQueryData);
            BFExchange.OnAllDFTServerResponseCompleted += new FeedExchange.OnAllDFTServerResponseCompletedHandler(RMExchangeMasterCompleted);
            BFExchange.OnOIDataUpdate += new FeedExchange.OnOIDataUpdateHandler(RMExchange_OnOIDataUpdate);
            BFExchange.OnOISRDataCompleted += new FeedExchange.OnOISRDataCompletedHandler(RMExchange_OnOIDataUpdate);
            BFExchange.OnTotalOIDataCompleted += new FeedExchange.OnTotalOIDataCompletedHandler(RMExchange_OnOIDataUpdate);
            BFExchange.OnTotalOIForFilterCompleted += new FeedExchange.OnTotalOIDataCompletedHandler(BFExchange_OnTotalOIForFilterCompleted);
            BFExchange.Start();
        }

        void RMExchangeMasterCompleted(object sender, object bfDto, string id)
        {
            TradeTigerClient.Reference.PopulateScripsToDetails((DFTBFDerivativeScripMaster[])sender);            
        }

        void BFExchange_OnAdvMarketSummaryCompletedByte(object sender, Pelralix.TradeTiger.DataModel.MarketDepthVO marketdepthVO)
        {
            try
            {
                string depthKey = marketdepthVO.exc + marketdepthVO.token;
                Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart threadStart = delegate
                    {
                        try
                        {
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(depthKey))
                                GetMarketDepthControl(marketdepthVO.exc, marketdepthVO.token, depthKey).PaneNumner1 = marketdepthVO;

                            if (TradeTigerClient.Reference.StrategyScripToken.Equals(marketdepthVO.token))
                                DicStgyMarketDepthCollection[marketdepthVO.token].PaneNumner1 = marketdepthVO;
                        }
                        catch (StackOverflowException SOexception)
                        {
                            Logger.Logger.Instance.WriteLog("StackOverflowException : " + SOexception.Message + "\n" + SOexception.StackTrace);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Instance.WriteLog("Exception : " + ex.Message + "\n" + ex.StackTrace);
                        }
                    };
                    DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, threadStart);
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(depthKey))
                            GetMarketDepthControl(marketdepthVO.exc, marketdepthVO.token, depthKey).PaneNumner1 = marketdepthVO;

                        if (TradeTigerClient.Reference.StrategyScripToken.Equals(marketdepthVO.token))
                            DicStgyMarketDepthCollection[marketdepthVO.token].PaneNumner1 = marketdepthVO;
                    }
                    catch (StackOverflowException SOexception)
                    {
                        Logger.Logger.Instance.WriteLog("StackOverflowException : " + SOexception.Message + "\n" + SOexception.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.WriteLog("Exception : " + ex.Message + "\n" + ex.StackTrace);
                    }
                }

                try
                {
                    foreach (KeyValuePair<string, GraphContainer> dataGraphContainer in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (dataGraphContainer.Value.GData.SymToken == marketdepthVO.token)
                        {
                            if (dataGraphContainer.Value.GData.ExchangeType == marketdepthVO.exc)
                            {
                                dataGraphContainer.Value.RefreshLiveGraph(marketdepthVO);
                            }
                        }
                    }
                }
                catch (Exception gEx)
                {
                    GeneralEvents.Reference.ShowMessageBox(gEx);
                }

                PriceAlertHelper.GetInstance().CheckPriceAlert(marketdepthVO);
                TickerHelper.GetInstance().RefreshTicker(marketdepthVO);
            }
            catch (Exception advmSummExp)
            {
                Logger.Logger.Instance.WriteLog("BFExchange_OnAdvMarketSummaryCompletedByte : " + advmSummExp.Message + advmSummExp.StackTrace);
            }
        }

        void ErrorMessageFromNCServer()
        {
            try
            {
                Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart ts = delegate
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    };
                    DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, ts);
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    }
                    catch (StackOverflowException SOexception)
                    {                        
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServer StackOverflow : " + SOexception.Message + "\n" + SOexception.StackTrace);
                    }
                    catch (Exception ex)
                    {                        
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServer Inner : " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServer : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        void ErrorMessageFromNCServerUI()
        {
            try
            {
                Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart ts = delegate
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    };
                    DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, ts);
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    }
                    catch (StackOverflowException SOexception)
                    {                        
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServerUI StackOverflow : " + SOexception.Message + "\n" + SOexception.StackTrace);
                    }
                    catch (Exception ex)
                    {                        
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServerUI Inner : " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServerUI : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        void ErrorMessageFromNCServerForeDealer()
        {
            try
            {
                Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart ts = delegate
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    };
                    DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, ts);
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    }
                    catch (StackOverflowException SOexception)
                    {
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServerForeDealer StackOverflow : " + SOexception.Message + "\n" + SOexception.StackTrace);
                    }
                    catch (Exception ex)
                    {                        
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServerForeDealer Inner : " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("ErrorMessageFromNCServerForeDealer : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// This code is to close Login Window and Display error list.
        /// </summary>
        void CloseLoginAndDisplayErrorListFrmServer()
        {
            try
            {
                Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart ts = delegate
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    };
                    DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, ts);
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    }
                    catch (StackOverflowException SOexception)
                    {
                        Logger.Logger.Instance.WriteLog("CloseLoginAndDisplayErrorListFrmServer StackOverflow : " + SOexception.Message + "\n" + SOexception.StackTrace);
                    }
                    catch (Exception ex)
                    {                        
                        Logger.Logger.Instance.WriteLog("CloseLoginAndDisplayErrorListFrmServer Inner : " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("CloseLoginAndDisplayErrorListFrmServer : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        void ErrorMessageFromBFServer()
        {
            try
            {
                Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart ts = delegate
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    };
                    DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, ts);
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    }
                    catch (StackOverflowException SOexception)
                    {
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromBFServer StackOverflow : " + SOexception.Message + "\n" + SOexception.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromBFServer Inner : " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("ErrorMessageFromBFServer : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        void ErrorMessageFromRMServer()
        {
            try
            {
                Dispatcher dispatcher = DataBank.GetInstance().Dispatcher;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart ts = delegate
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    };
                    DispatcherOperation dOperation = dispatcher.BeginInvoke(DispatcherPriority.Normal, ts);
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.LoginErrorWindow != null)
                            TraderHelper.CloseLoginAndDisplayErrorList(TradeTigerClient.Reference.LoginErrorWindow);
                    }
                    catch (StackOverflowException SOexception)
                    {
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromRMServer StackOverflow : " + SOexception.Message + "\n" + SOexception.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.WriteLog("ErrorMessageFromRMServer Inner : " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("ErrorMessageFromRMServer : " + ex.Message + "\n" + ex.StackTrace);
            }
        }
    }
}
