using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.ObjectModel;


using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.OrderServices;

using Pelralix.TradeTiger.Indices;
using System.Threading;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.CustomMessageBox;
using System.ServiceModel;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void ShowFatcaMsgNow()
        {
            try
            {
                if (UserData.UserType == Constants.User.Retail
                    && UserData.IsMFRevEnabled
                    && !UserData.IsFATCAUpdated)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxButton mButtons = CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo;
                    if (CustomMessageBox.CustomMessageBox.MessageBoxResult.No == CustomMessageBox.CustomMessageBox.Show(MessageInfo.IncomeExpMsg, MessageInfo.AppTitle + MessageInfo.IncomeExpTitle, mButtons))
                    {
                        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        long dateNow = Convert.ToInt64((DateTime.Now.ToUniversalTime() - epoch).TotalMilliseconds);
                        string strUrl = WebLinks.GetAuthenticatedUrl(General.EncodeUrl(WebLinks.UpdateFATCA + "?GPhone=" + UserData.AppLoginId + "&HostType=" + Constants.TelnetApp + "&DateNow=" + dateNow));
                        WebLinks.OpenUrl(MainWindow.Reference, strUrl, "Update FATCA", WebLinks.OpenNewWindow);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at ShowFatcaMsgNow=" + ex);
            }
        }

        public void ShowFatcaMsg()
        {
            try
            {
                Dispatcher appDispatcher = MainWindow.Reference.Dispatcher;
                _ = appDispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => Reference.ShowFatcaMsgNow()));
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at ShowFatcaMsg= " + ex);
            }
        }

        public void ShowDDPILink()
        {
            try
            {
                _ = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(ShowDDPILinkNow));
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at ShowFatcaMsg= " + ex);
            }
        }

        public void FeedServerSecondaryLogon(object sender)
        {
            MainWindow.Reference.Terminal_Disconnect();
            MainWindow.Reference.ResetLogin();
        }

        public void TradingServerLoggedOn()
        {
            try
            {
                IsTradingLogon = true;
                Constants.IsOneTimeLogin = true;

                SDKResendCount = 0;

                MainWindow.Reference.TimerTSHeartBeat.Enabled = true;
                MainWindow.Reference.TimerTSHeartBeat.Start();

                Constants.IgniteReq = false;
                EnableDisableControls();

                SendIndexRequests();

                IgniteDataBaseConnection.IgniteOrderUpdate += IgniteOrderReply;
                IgniteDataBaseConnection.IgniteOrderUpdateBTConnect += IgniteOrderReply;
                IgniteDataBaseConnection.IgniteUpdate += FetchIgniteScrips;
                IgniteDataBaseConnection.IgniteLevelUpdates += IgniteLevelUpdate;
                IgniteDataBaseConnection.FetchIgniteScripsBTConnect += FetchIgniteScrips;
                IgniteDataBaseConnection.IgniteLevelUpdatesBTConnect += IgniteLevelUpdate;
                if (UserData.UserType == Constants.User.IBT || UserData.UserType == Constants.User.NBFC)
                {
                    ScripMaster.CopyCustomScrips(FoldersPath.Reference.DataFolder);
                    if (UserData.UserType == Constants.User.IBT)
                    {
                        ScripMaster.LoadIBTScrips(UserData.CustomScripsPath);
                    }
                }

                List<Module> lstmodule = GetModuleList();

                ModuleManager.Reference.LoadModules(lstmodule);
                foreach (ModuleParam modprm in ModuleManager.Reference.moduleParams)
                {
                    ModuleManager.Reference.SaveModule(modprm);
                }

                UploadBackupData();
                GetWatchlistData();

                XltOptCore.InitXlt(Pelralix.TradeTiger.Links.WebLinks.BaseFolder);
                XltOptCore.LogonResp = new XltOptCallUpdate(LogonResp_Reply);
                XltOptCore.LogonRespBTConnect = new XltOptCallUpdate(LogonResp_Reply);

            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at TradeTigerClient:TradingServerLoggedOn" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        public void TradingServerReconnect(Constants.TradeRequestTranCode transCode = Constants.TradeRequestTranCode.AccountLogon)
        {
            try
            {
                if (transCode != Constants.TradeRequestTranCode.OrderBook)
                {
                    if (transCode == Constants.TradeRequestTranCode.AccountLogon)
                    {
                        HSLib.GlobalMethods.Reference.SetRequestorType();
                    }
                }
                Constants.IsDynaReq = true;
                Constants.IsLoginReconncet = true;
                if (!Constants.IsTerminalLocked)
                {
                    if (Constants.IsNewReport)
                    {
                        if (UserData.UserType == Constants.User.Retail)
                        {
                            QueueReports.AddUrlToQueue(QueueReports.TSRequestForOrderBook());

                            if (!Constants.IsNewFOReport)
                            {
                                QueueReports.AddUrlToQueue(QueueReports.RequestForMFOrderBook());
                            }
                        }
                    }
                    else if (Constants.IsNewReport == false)
                    {
                        QueueReports.AddUrlToQueue(QueueReports.RequestForMFOrderBook());
                    }
                }
                QueueReports.ProcessNextRequest(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at TradeTigerClient:Re Connect" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        public void DisplaySmartSearchWnd()
        {
            try
            {
                MainWindow mainWindow = MainWindow.Reference;

                if (mainWindow.Dispatcher.CheckAccess() == true)
                {
                    mainWindow.Activate();
                    SmartSearchControl.Reference.IsOpen = true;
                    SmartSearchControl.Reference.StaysOpen = true;
                }
                else
                {
                    mainWindow.Dispatcher.Invoke(
                      new System.Action(() => Reference.DisplaySmartSearchWnd()),
                      DispatcherPriority.Normal);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at MainWindow:DisplaySmartSearchWnd" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Function to close all child windows used in
        /// Stock Board
        /// </summary>
        internal void CloseViewCompanyWindows()
        {
            try
            {

                if (UCStockViewCompanyDetails != null)
                {
                    HSLib.GlobalMethods.Reference.CloseOpenedWindow();
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.Log(ex);
            }
        }

        public void DftCommTradingReq()
        {
            try
            {
                string url = Constants.CheckOptionTradeURL;

                //Set Values
                MCXOptionConsentMsgReq strcOptReq = new MCXOptionConsentMsgReq();
                strcOptReq.CustId = ClientCore.Reference.ClientId;

                byte[] OptionTransCode = DFTNetwork.GetTranscodeBytes(Constants.OptTrade);
                DFTNetwork.ReverseByteArray(OptionTransCode);
                string strOptTransCode = DFTNetwork.BytesToHexString(OptionTransCode);

                Pelralix.TradeTiger.Global.TTWebRequest wbReq = new Pelralix.TradeTiger.Global.TTWebRequest();
                string requestData = DFTNetwork.BytesToHexString(BSConverter.ConvertToByte(strcOptReq, true, true, true));
                wbReq.AppRequest = new Pelralix.TradeTiger.Global.AppRequest()
                {
                    transCode = strOptTransCode,
                    apiKey = "",
                    reqData = requestData
                };

                string jsonRequest = JsonParser.ConvertToJsonObject(wbReq);

                Pelralix.TradeTiger.Global.TTWebResponse response = JsonParser.ConverToObject<Pelralix.TradeTiger.Global.TTWebResponse>(Http.Reference.HttpPost(url, HttpMethod.POST, "application/json", jsonRequest));
                if (response == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult =
                    CustomMessageBox.CustomMessageBox.Show("Download", "Unable to download file contact to support.",
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.None,
                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                            CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);

                    return;
                }

                byte[] _culResults = DFTNetwork.HexStringToBytes(DFTNetwork.BytesToHexString(response.ResData));
                LZMAcompression lzma = new LZMAcompression();
                response.ResData = _culResults;

                int decodeIndex = 0;
                MCXOptionConsentMsgRes[] _cOptTstMsg = BSConverter.ConvertToStruct<MCXOptionConsentMsgRes[]>(response.ResData, ref decodeIndex);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
            }
            catch (System.ServiceModel.CommunicationObjectAbortedException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
            }
            catch (System.TimeoutException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.Log(ex);
            }

        }

        /// <summary>
        /// Deserialize Last Viewed 4 Timeframes
        /// </summary>
        public static void DeSerializeLast4TimeFrames()
        {
            try
            {
                string UserSettingPath = FoldersPath.Reference.DataFolder + "\\" + Pelralix.TradeTiger.Global.Constants.BinDeSerSettingXmlFile;

                if (File.Exists(UserSettingPath) == true)
                {
                    Stream Path = File.Open(UserSettingPath, FileMode.Open);
                    BinaryFormatter BinDeSerialize = new BinaryFormatter();
                    if (UserData.Reference.ocLastViewed4TimeFrames == null)
                    {
                        UserData.Reference.ocLastViewed4TimeFrames = new ObservableCollection<ChartTimeFrames>();
                    }
                    UserData.Reference.ocLastViewed4TimeFrames = (ObservableCollection<ChartTimeFrames>)BinDeSerialize.Deserialize(Path);
                    Path.Close();

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at TradeTigerClient:DeSerializeLast4TimeFrames()" + ex.ToString());
            }
        }

        void IndexRequestLogOn()
        {
            try
            {
                _ = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(CreateIndicesRequests));

                StringBuilder reqId2XM = new StringBuilder();
                StringBuilder reqId2BN = new StringBuilder();

                string buildReqForXM = General.BuildRequestId(Constants.RequestTranCode.ExchangeIndices);
                int basicTranCode = 3052;
                string tranCodeBN = General.TranCodeIS(ref basicTranCode);

                for (int i = 0; i < TopBarData.lstMarketIndex.Count; i++)
                {
                    IIndices oIndices = TopBarData.lstMarketIndex[i];
                    if (oIndices.IsCurrencyIndex)
                    {
                        reqId2BN.Append(oIndices.ScripCode + oIndices.IndexName + "|");
                        foreach (CurrencyChildIndices currChildIndices in ((CurrencyIndex)oIndices).LstCurrChildIndices)
                        {
                            StringBuilder key = reqId2BN.Append(currChildIndices.ScripCode + currChildIndices.IndexName + "|");
                        }
                        continue;
                    }

                    if (oIndices.IsNse9Index)
                    {
                        StringBuilder key = reqId2BN.Append(oIndices.ScripCode + oIndices.IndexName + "|");
                    }
                    else
                    {
                        StringBuilder key = reqId2XM.Append(oIndices.ScripCode + oIndices.IndexName + "|");
                    }
                }
                if (reqId2XM.Length > 0)
                {
                    FeedServerExchanges.SendQueueCommands(
                        true,
                        Constants.TTModules.ExchangeIndices,
                        reqId2XM,
                        buildReqForXM);
                }
                if (reqId2BN.Length > 0)
                {
                    FeedServerExchanges.SendQueueCommands(
                        true,
                        Constants.TTModules.ExchangeIndices,
                        reqId2BN,
                        tranCodeBN);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogInfo("Error at TradeTigerClient:IndexRequestLogOn()" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        private void SendIndexRequest1(bool updateBtn = false)
        {
            _ = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(() =>
            {
                UpdateIndicesGUI(updateBtn: updateBtn);
            }));
        }

        void DisplayRecentMW()
        {
            if (UserData.dicRecentlyOpenedMW != null)
            {
                bool _ReqCount = UserData.dicRecentlyOpenedMW.ContainsKey(Constants.RecentWatchlistSlotKey);
                if (_ReqCount == true)
                {
                    AddUserData _ExchangeSgments = UserData.dicRecentlyOpenedMW[Constants.RecentWatchlistSlotKey] as AddUserData;
                    if (AddScripWindow == null || _ExchangeSgments == null)
                        return;
                    string strSlot = General.GetExchangeSegmentName_CheckBoxExch(_ExchangeSgments);
                    if (strSlot != null)
                    {
                        switch (strSlot)
                        {
                            case Constants.NSECMSlotName:
                                UserInterface.CheckRadioButton(AddScripWindow.ncExch, true);
                                break;

                            case Constants.BSECMSlotName:
                                UserInterface.CheckRadioButton(AddScripWindow.bcExch, true);
                                break;

                            case Constants.BSENSESlotName:
                                UserInterface.CheckRadioButton(AddScripWindow.bothExch, true);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        private void IgniteOrderReply(IOrder order, bool isValid, string message)
        {
            if (!isValid)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult =
                CustomMessageBox.CustomMessageBox.Show(message, MessageInfo.AppTitle,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.None,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                return;
            }
            PlaceOrder(order, null, OrderInvoke.Normal, 0);
        }

        public int GetLoadScripListCount(MarketWatchControl mkt = null)
        {
            try
            {
                string url = Constants.RetrieveMarketWatchURL;

                RetMarketWatch mwReq = new RetMarketWatch();
                mwReq.LoginId = UserData.AppLoginId;
                mwReq.MktWatchName = "";

                mwReq.Channelcode = 1001; //mw Channelcode Hard Coded
                mwReq.Req = 0xF1;
                mwReq.Digits = 8; // mw Digits Hardcoded

                int mwTranscode = Constants.mwTranscode;
                byte[] mwTransCode = DFTNetwork.GetTranscodeBytes(mwTranscode);
                DFTNetwork.ReverseByteArray(mwTransCode);
                string strMWTransCode = DFTNetwork.BytesToHexString(mwTransCode);

                strMWTransCode = General.TranCodeIS(ref mwTranscode);

                string requestData = DFTNetwork.BytesToHexString(BSConverter.ConvertToByte(mwReq, true, true, true));

                long reqTime = General.GetEpochTime(DateTime.Now);
                string[] reqID = new string[] { WebServiceRequest.DftApikey, "0808", UserData.AppLoginId, "MW", reqTime.ToString() };
                string reqIDStr = string.Concat(reqID);

                Pelralix.TradeTiger.Global.AppRequest appRequest = new Pelralix.TradeTiger.Global.AppRequest()
                {
                    transCode = strMWTransCode,
                    apiKey = "",
                    reqData = requestData,
                    reqID = reqIDStr
                };
                string strClientReq = JsonParser.ConvertToJsonObject(appRequest);


                string strSkReq = RSAAlgorthm.Encrypt(WebServiceRequest.DftAES, strClientReq);

                DFTRequestParent mwReqIDParent = new DFTRequestParent()
                {
                    DFTRequest = new DFTRequest()
                    {
                        skReq = strSkReq
                    }

                };
                string strKeyJson = JsonParser.ConvertToJsonObject(mwReqIDParent);
                string str = Http.Reference.HttpPost(url, HttpMethod.POST, "application/json", strKeyJson);
                if (str == null)
                {
                    return 0;
                }
                DFTResponse TblValue = JsonParser.ConverToObject<DFTResponse>(str);
                if (TblValue.skRes == null)
                    return 0;

                var data = RSAAlgorthm.Decrypt(WebServiceRequest.DftAES, TblValue.skRes);
                DFTWebResponse res = JsonParser.ConverToObject<DFTWebResponse>(data);
                if (res.ResData == null || res.ResData.Length == 0)
                    return 0;
                int decodeindex = 0;
                ResRetMarketWatch[] ResRetMarketWatchList = BSConverter.ConvertToStruct<ResRetMarketWatch[]>(res.ResData, ref decodeindex);

                if (mkt != null)
                {
                    for (int imwcount = 0; imwcount < ResRetMarketWatchList.Length; imwcount++)
                    {
                        if (mkt.Caption == ResRetMarketWatchList[imwcount].MktName)
                        {
                            if (mkt.isLoaded)
                                mkt.LoadMktWatch(true);
                            else
                                mkt.LoadMktWatch(false);
                        }

                    }
                }

                return ResRetMarketWatchList.Length;
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
                return 0;
            }
            catch (System.ServiceModel.CommunicationObjectAbortedException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
                return 0;
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
                return 0;
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
                return 0;
            }
            catch (System.TimeoutException ex)
            {
                Logger.Logger.Reference.LogInfo("Service error: " + ex.Message);
                return 0;
            }
            catch (Exception exp)
            {
                Logger.Logger.Reference.Log(exp);
                return 0;
            }
        }

        void CreateNewPrikRespond(Constants.TradeRequestTranCode m_TranCode,
            ReportServices.ResponseAddNewPortfolio newPrikPortfolio)
        {
            if (m_TranCode == Constants.TradeRequestTranCode.AddPortfolio || m_TranCode == Constants.TradeRequestTranCode.PortFolioRespond)
            {
                int rowChange = MarketWatchHelper.AddNewPortfolio(newPrikPortfolio);
            }
        }

        void DeletePortfolioRespond(Constants.TradeRequestTranCode m_TranCode,
            ReportServices.ResponseDelPortfolio deletePortfolio)
        {
            switch (m_TranCode)
            {
                case Constants.TradeRequestTranCode.DeletePortfolio:
                    int rowChange = MarketWatchHelper.DeletePortfolio(deletePortfolio);
                    break;

                case Constants.TradeRequestTranCode.DeletePortfolioList:
                    rowChange = MarketWatchHelper.DeletePortfolio(deletePortfolio);
                    break;

                case Constants.TradeRequestTranCode.DeletePortfolioScripList:
                    rowChange = MarketWatchHelper.DeletePortfolio(deletePortfolio);
                    break;

                case Constants.TradeRequestTranCode.DeletePortfolioScrip:
                    rowChange = MarketWatchHelper.DeletePortfolio(deletePortfolio);
                    break;

                case Constants.TradeRequestTranCode.DelPortfolioScrip2Req:
                    rowChange = MarketWatchHelper.DeletePortfolio(deletePortfolio);
                    break;
            }
        }

        internal void SendDefaultIndexRequest()
        {
            string indexRequest = Constants.DefaultIndexRequest;
            if (Constants.AppID == Constants.AppIDs.Equity)
            {
                indexRequest = Constants.DefaultIndexRequest;
            }
            else if (Constants.AppID == Constants.AppIDs.Commodity)
            {
                indexRequest = Constants.CommodityIndexRequest;
            }
            FeedServerExchanges feedExchanges = FeedServerExchanges;
            int basicTranCode = 3052;
            feedExchanges.SendQueueCommands(true, Constants.TTModules.ExchangeIndices, new StringBuilder(indexRequest), General.TranCodeIS(ref basicTranCode));
        }

    }
}
