using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using OrderResponse = Pelralix.TradeTiger.TS.Equity.OrderResponse;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    public partial class TradingServerExchanges
    {
        private Boolean _isNCEnabled = false;
        private Boolean _isBCEnabled = false;
        private Boolean _isNFEnabled = false;
        private Boolean _isBFEnabled = false;
        private Boolean _isMXEnabled = false;
        private Boolean _isNXEnabled = false;
        private Boolean _isMFEnabled = false;
        private Boolean _isNseCurrEnabled = false;
        private Boolean _isMcxCurrEnabled = false;

        public Boolean IsNCEnabled
        {
            get { return _isNCEnabled; }
            // SetExchange here is reached through initialisation on either value. Because of the
            // null guard, only the first call does any work.
            set
            {
                _isNCEnabled = value;
                InitializeNCExchange();
            }
        }

        public Boolean IsBCEnabled
        {
            get { return _isBCEnabled; }
            set
            {
                _isBCEnabled = value;
                // When disabling, IsAccessable is cleared before Disconnect, so nothing treats the
                // link as usable while it closes. A link that is already inaccessible is left
                // alone.
                if (_isBCEnabled)
                {
                    InitializeBCExchange();
                }
                else if (BCTradeExchange != null && BCTradeExchange.IsAccessable)
                {
                    BCTradeExchange.IsAccessable = false;
                    BCTradeExchange.Stop();
                }
            }
        }

        public Boolean IsNFEnabled
        {
            get { return _isNFEnabled; }
            set
            {
                _isNFEnabled = value;
                InitializeNFExchange();
            }
        }

        public Boolean IsBFEnabled
        {
            get { return _isBFEnabled; }
            set
            {
                _isBFEnabled = value;
                InitializeBFExchange();
            }
        }

        public Boolean IsMXEnabled
        {
            get { return _isMXEnabled; }
            set
            {
                _isMXEnabled = value;
                if (_isMXEnabled)
                {
                    InitializeMCXExchange();
                    // The commodity app also needs the NC and NF links. Their null guards keep
                    // repeated enables from setting them up twice.
                    if (Constants.AppID == Constants.AppIDs.Commodity)
                    {
                        InitializeNCExchange();
                        InitializeNFExchange();
                    }
                }
                else if (MCXTradeExchange != null && MCXTradeExchange.IsAccessable)
                {
                    MCXTradeExchange.IsAccessable = false;
                    MCXTradeExchange.Stop();
                }
            }
        }

        public Boolean IsNXEnabled
        {
            get { return _isNXEnabled; }
            set
            {
                _isNXEnabled = value;
                if (_isNXEnabled)
                {
                    // The same commodity rule as for MCX applies, so NC and NF come up alongside
                    // NCDEX.
                    InitializeNCDEXExchange();
                    if (Constants.AppID == Constants.AppIDs.Commodity)
                    {
                        InitializeNCExchange();
                        InitializeNFExchange();
                    }
                }
                else if (NCDEXTradeExchange != null && NCDEXTradeExchange.IsAccessable)
                {
                    NCDEXTradeExchange.IsAccessable = false;
                    NCDEXTradeExchange.Stop();
                }
            }
        }

        public Boolean IsMFEnabled
        {
            get { return _isMFEnabled; }
            set
            {
                _isMFEnabled = value;
                if (_isMFEnabled)
                {
                    InitializeMFExchange();
                }
                else if (MFTExchange != null && MFTExchange.IsAccessable)
                {
                    MFTExchange.IsAccessable = false;
                    MFTExchange.Stop();
                }
            }
        }

        public Boolean IsNseCurrEnabled
        {
            get { return _isNseCurrEnabled; }
            set
            {
                _isNseCurrEnabled = value;
                if (_isNseCurrEnabled)
                {
                    InitializeNCCurrExchange();
                }
                else if (NCCurrTExchange != null && NCCurrTExchange.IsAccessable)
                {
                    NCCurrTExchange.IsAccessable = false;
                    NCCurrTExchange.Stop();
                }
            }
        }

        public Boolean IsMcxCurrEnabled
        {
            get { return _isMcxCurrEnabled; }
            set
            {
                _isMcxCurrEnabled = value;
                if (_isMcxCurrEnabled)
                {
                    InitializeMXCurrExchange();
                }
                else if (MXCurrTExchange != null && MXCurrTExchange.IsAccessable)
                {
                    MXCurrTExchange.IsAccessable = false;
                    MXCurrTExchange.Stop();
                }
            }
        }

        #region "NC"

        /// <summary>
        /// The null check means setup runs once per session. Calling this again, as the NC setter
        /// and the commodity paths do, does not attach the handlers a second time.
        /// </summary>
        private void InitializeNCExchange()
        {
            try
            {
                if (NCTradeExchange == null)
                {
                    NCTradeExchange = NCTExchange.GetInstance();
                    NCTradeExchange.Init(Constants.ExCode.NCT, ExCode.NCT, TradeTigerPath.NCTShareFilePath, true, 1);
                    NCTradeExchange.OnOrderDetail += new NCTExchange.OnOrderDetailHandler(NCTradeExchange_OnOrderDetailHandler);
                    NCTradeExchange.OnTradeReport += new NCTExchange.OnTradeReportHandler(NCTradeExchange_OnTradeReportHandler);
                    NCTradeExchange.OnObligationReport += new NCTExchange.OnObligationReportHandler(NCTradeExchange_OnObligationReportHandler);
                    NCTradeExchange.OnShareObligationReport += new NCTExchange.OnShareObligationReportHandler(NCTradeExchange_OnShareObligationReportHandler);
                    NCTradeExchange.OnDPDetail += new NCTExchange.OnDPDetailHandler(NCTradeExchange_OnDPDetailHandler);
                    NCTradeExchange.OnEMFDetail += new NCTExchange.OnEMFDetailHandler(NCTradeExchange_OnEMFDetailHandler);
                    NCTradeExchange.OnSRDetail += new NCTExchange.OnSRDetailHandler(NCTradeExchange_OnSRDetailHandler);
                    NCTradeExchange.OnStatusDetail += new NCTExchange.OnStatusDetailHandler(NCTradeExchange_OnStatusDetailHandler);
                    NCTradeExchange.OnExchangeMesssage += new TradeExchange.OnExchangeMesssageHandler(NCTradeExchange_OnExchangeMessage);
                    NCTradeExchange.OnAdminRpt += new NCTExchange.OnAdminRptDataHandler(NCTradeExchange_OnAdminRptOrderDetailDataHandler);
                    NCTradeExchange.OnAdminRptOrderDetail += new NCTExchange.OnAdminRptOrderDetailDataHandler(NCTradeExchange_OnOrderDetailHandler);
                    NCTradeExchange.OnAdminRptTradeDetail += new NCTExchange.OnAdminRptTradeDetailDataHandler(NCTradeExchange_OnAdminRptTradeDetailDataHandler);
                    NCTradeExchange.OnAdminRptFOTradeDetail += new NCTExchange.OnAdminRptFOTradeDetailDataHandler(NCTradeExchange_OnAdminRptDataHandler);
                    NCTradeExchange.OnBulkOrderReponse += new NCTExchange.OnBulkOrderResponseHanlder(NCTradeExchange_BulkOrder_OnBulkOrderResponse);
                    NCTradeExchange.OnLogger += new TradeExchange.OnLoggerHandler(NCTradeExchange_OnLogger);
                    NCTradeExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(NCTradeExchange_OnOrderTradeConfirmation);
                    NCTradeExchange.OnCCBChanged += new NCTExchange.OnCCBChangedHandler(NCTradeExchange_OnCCBChanged);
                    NCTradeExchange.OnMessengerConfirmation += new TradeExchange.OnMessengerConfirmationHandler(GenTradeExchange_OnMessengerConfirmation);
                    NCTradeExchange.OnTrailingReportUpdate += new TradeExchange.OnTrailingReportUpdateHandler(NCTradeExchange_OnTrailingReportUpdate);
                    NCTradeExchange.OnOrderResponse += new NCTExchange.OnOrderResponseHandler(NCTradeExchange_OnOrderResponse);
                    NCTradeExchange.OnOrderReport += new NCTExchange.OnOrderReportDataHandler(NCTradeExchange_OnOrderReport);
                    NCTradeExchange.OnNetPosition += new NCTExchange.OnNetPositionReportHandler(NCTradeExchange_OnNetPosition);
                    NCTradeExchange.OnMarginReport += new NCTExchange.OnMarginReportHandler(NCTradeExchange_OnMarginReport);
                    // SetExchange comes after all handlers are attached, so events raised while
                    // the link starts have a subscriber.
                    NCTradeExchange.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCTradeExchange_OnLogger(object sender, String message)
        {
            Logger.Logger.Write(message);
        }

        private void NCTradeExchange_OnOrderTradeConfirmation(String clordid, Brush color, bool playTicker)
        {
            ReportService.ReadErrorMessages(clordid, color, playTicker);
        }

        private void NCTradeExchange_OnOrderDetailHandler(String tranCode, List<OrderDetails> ordList)
        {
        }

        private void NCTradeExchange_OnAdminRptTradeDetailDataHandler(string message, List<AdminReportResponse> adminreport, Constants.TradeRequestTranCode trantype)
        {
        }

        private void NCTradeExchange_OnAdminRptDataHandler(string message, List<AdminReportResponse> adminreport, Constants.TradeRequestTranCode trantype)
        {
        }

        private void NCTradeExchange_OnAdminRptOrderDetailDataHandler(string message, List<AdminReportResponse> adminreport, OrderReportHeader aReportHeader)
        {
            try
            {
                // An invalid-session reply is parsed as a mutual fund order error according to its
                // tran code. Any other reply goes to the admin report window, but only when that
                // window is open.
                if (aReportHeader.RawDataRcvd.Contains(Constants.INVALID_SESSION_ID) == true)
                {
                    // Enum.Parse throws on an unknown tran code. The outer catch logs it and no
                    // error parsing happens.
                    switch ((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), aReportHeader.TranCode))
                    {
                        case Constants.TradeRequestTranCode.NORMALORDERPLACE:
                            // The raw reply is '^'-separated, and the third field is the error
                            // number. For example, "x^y^17" gives 17, while a reply with fewer
                            // than three fields gives 0. A non-numeric third field makes
                            // Convert.ToInt32 throw, which the outer catch logs.
                            string[] tempSdata = aReportHeader.RawDataRcvd.Split('^');

                            int tOrdErrorCode = 0;
                            if (tempSdata.Length > 2)
                            {
                                tOrdErrorCode = Convert.ToInt32(tempSdata[2]);
                            }
                            ParseOrderReport.ParseMFNormalOrderReportError(MFTExchange.GetInstance(), adminreport, tOrdErrorCode);
                            Logger.Logger.Write("MF Normal Order Error No. : " + tOrdErrorCode.ToString());
                            break;

                        case Constants.TradeRequestTranCode.SIPORDERPLACE:
                            ParseOrderReport.ParseMFSIPOrderReportError(MFTExchange.GetInstance(), adminreport);
                            Logger.Logger.Write("MF SIP Order Error");
                            break;
                        case Constants.TradeRequestTranCode.STPORDERPLACE:
                            string[] tempSdata1 = aReportHeader.RawDataRcvd.Split('^');

                            int tOrdErrorCode1 = 0;
                            if (tempSdata1.Length > 2)
                            {
                                tOrdErrorCode1 = Convert.ToInt32(tempSdata1[2]);
                            }

                            ParseOrderReport.ParseMFSTPOrderReportError(MFTExchange.GetInstance(), adminreport, tOrdErrorCode1);
                            Logger.Logger.Write("MF STP Order Error No. : " + tOrdErrorCode1.ToString());
                            break;
                        case Constants.TradeRequestTranCode.SWPORDERPLACE:
                            ParseOrderReport.ParseMFSWPOrderReportError(MFTExchange.GetInstance(), adminreport);
                            Logger.Logger.Write("MF SWP Order Error");
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    if (TradeTigerClient.Reference.AdminReportWindow != null)
                    {
                        TradeTigerClient.Reference.AdminReportWindow.UpdateAdminReport(message, adminreport, aReportHeader);
                    }
                }

            }
            catch (Exception exp)
            {
                Logger.Logger.Log(exp);
            }
        }

        private void NCTradeExchange_OnObligationReportHandler(List<ObligationReport> obligationReport)
        {
            try
            {
                RequestUtilityNew.ObjRequestUtilityNew.cashOblig.ObligatiReportResponse(obligationReport);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCTradeExchange_OnShareObligationReportHandler(List<ShareObligationReport> shareObligationReport)
        {
            try
            {
                RequestUtilityNew.ObjRequestUtilityNew.shareOblig.ObligatiReportSharResponse(shareObligationReport);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCTradeExchange_OnDPDetailHandler(List<DPDetail> dpDetail)
        {
            try
            {
                // The DP, EMF and SR detail replies are shown only with the new report layout.
                // Otherwise they are dropped.
                if (Constants.IsNewReport)
                {
                    NCTradeExchange_DP_NewOCT.ReadResponse(RequestUtilityNew.ObjRequestUtilityNew.dpDetail, dpDetail);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCTradeExchange_OnEMFDetailHandler(List<EMFDetail> eMFDetail)
        {
            try
            {
                if (Constants.IsNewReport)
                {
                    NCTradeExchange_EMF_NewOCT.ReadResponse(RequestUtilityNew.ObjRequestUtilityNew.emfDetail, eMFDetail);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCTradeExchange_OnSRDetailHandler(List<SRDetail> srDetail)
        {
            try
            {
                if (Constants.IsNewReport)
                {
                    RequestUtilityNew.ObjRequestUtilityNew.srDetail.SRDetailResponse(srDetail);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCTradeExchange_OnStatusDetailHandler(List<StatusDetail> statusDetail)
        {
        }

        private void NCTradeExchange_OnTradeReportHandler(string message, List<TS.Equity.TradeReportResponse> trdRpt)
        {
            FillTradeBook(trdRpt);
        }

        private void NCTradeExchange_OnCCBChanged()
        {
        }

        private void NCTradeExchange_OnTrailingReportUpdate(string exchangeCode, string orderId, string trailingPrice, string triggerPrice, string limitPrice, string message)
        {
            TrailingOrderService.GetInstance().UpdateTrailingReport(orderId, trailingPrice, message);
        }

        private void NCTradeExchange_BulkOrder_OnBulkOrderResponse(List<OrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    // The same bulk response is given to both the bulk order and the advanced bulk
                    // order screens, each only if it is open.
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }

                if (TradeTigerClient.Reference.AdvanceBulkOrderWindow != null)
                {
                    AdvanceBulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.AdvanceBulkOrderWindow, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCTradeExchange_OnExchangeMessage(string message, Brush color)
        {
            try
            {
                TradeTigerService.SetHeaderMessage(message, color);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion

        #region "BC"

        /// <summary>
        /// There is no null check here. Each call fetches the instance again and subscribes its
        /// handlers again, so a handler runs once for each time this method has been called. The
        /// BF, MCX, NCDEX, MF and currency initialisers behave the same way.
        /// </summary>
        private void InitializeBCExchange()
        {
            try
            {
                BCTradeExchange = BCTExchange.GetInstance();
                BCTradeExchange.OnLogger += new TradeExchange.OnLoggerHandler(BCTradeExchange_OnLogger);
                BCTradeExchange.OnBulkOrderReponse += new BCTExchange.OnBulkOrderResponseHanlder(BCTradeExchange_OnBulkOrderResponse);
                // Here SetExCode runs after the first two subscriptions. For the other segments it
                // runs before them.
                BCTradeExchange.Init(Constants.ExCode.BCT, ExCode.BCT, TradeTigerPath.BCTShareFilePath, true, 1);
                BCTradeExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(BCTradeExchange_OnOrderTradeConfirmation);
                BCTradeExchange.OnMessengerConfirmation += new TradeExchange.OnMessengerConfirmationHandler(GenTradeExchange_OnMessengerConfirmation);
                BCTradeExchange.Start();
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void BCTradeExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void BCTradeExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void BCTradeExchange_OnBulkOrderResponse(List<OrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }

                if (TradeTigerClient.Reference.AdvanceBulkOrderWindow != null)
                {
                    AdvanceBulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.AdvanceBulkOrderWindow, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion

        #region "NF"

        /// <summary>
        /// This is guarded like NC, so repeated calls from the NF setter and the commodity paths
        /// set it up only once.
        /// </summary>
        private void InitializeNFExchange()
        {
            try
            {
                if (NFTradeExchange == null)
                {
                    NFTradeExchange = NFTExchange.GetInstance();
                    NFTradeExchange.Init(Constants.ExCode.NFT, ExCode.NFT, TradeTigerPath.NFTShareFilePath, true, 1);
                    NFTradeExchange.OnExcerAssignReport += new NFTExchange.OnExcerAssignReportHanlder(NFTradeExchange_OnExcerAssignReportHanlder);
                    NFTradeExchange.OnPosAnalysisReport += new NFTExchange.OnPositionAnalysisReportHanlder(NFTradeExchange_OnPositionAnalysisReportHanlder);
                    NFTradeExchange.OnLogger += new TradeExchange.OnLoggerHandler(NFTradeExchange_OnLogger);
                    NFTradeExchange.OnReportError += new NFTExchange.OnReportErrorHanlder(NFTradeExchange_OnReportErrorHanlder);
                    NFTradeExchange.OnBulkOrderReponse += new NFTExchange.OnBulkOrderResponseHanlder(NFTradeExchange_BulkOrder_OnBulkOrderResponse);
                    NFTradeExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(NFTradeExchange_OnOrderTradeConfirmation);
                    // FNO order detail data is routed to the NC admin report handler, which shares
                    // its signature.
                    NFTradeExchange.OnAdminRptFNOOrderDetail += new NFTExchange.OnAdminRptFNOOrderDetailDataHandler(NCTradeExchange_OnAdminRptDataHandler);
                    NFTradeExchange.OnAdminRptFNOTradeDetail += new NFTExchange.OOnAdminRptFNOTradeDetailDataHandler(NFTradeExchange_OnAdminRptFNOTradeDetailDataHandler);
                    NFTradeExchange.OnMessengerConfirmation += new TradeExchange.OnMessengerConfirmationHandler(GenTradeExchange_OnMessengerConfirmation);
                    NFTradeExchange.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NFTradeExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void NFTradeExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NFTradeExchange_OnExcerAssignReportHanlder(List<ExerciseReport> tExcReport)
        {
            try
            {
                ExcerciseReport.UpadateReport(tExcReport);
            }
            catch (Exception exp)
            {
                Logger.Logger.Write(exp.ToString());
            }
        }

        private void NFTradeExchange_OnPositionAnalysisReportHanlder(List<PosAnalysisReport> tNFTPositionReport)
        {
            try
            {
                PositionAnalysis.UpadateReport(tNFTPositionReport);
            }
            catch (Exception exp)
            {
                Logger.Logger.Write(exp.ToString());
            }
        }

        private void NFTradeExchange_OnReportErrorHanlder(string sMsg)
        {
            try
            {
                // Report errors are written to the dashboard message board rather than the header.
                MessageBoardService.AppendMessageBoard(MainWindow.Reference.MessageBoard, sMsg);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NFTradeExchange_OnAdminRptFNOTradeDetailDataHandler(string message, List<AdminReportResponse> adminreport, Constants.TradeRequestTranCode trantype)
        {
        }

        private void NFTradeExchange_BulkOrder_OnBulkOrderResponse(List<TS.Derivatives.BulkOrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }

                if (TradeTigerClient.Reference.AdvanceBulkOrderWindow != null)
                {
                    AdvanceBulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.AdvanceBulkOrderWindow, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion

        #region "BF"

        private void InitializeBFExchange()
        {
            try
            {
                BFTradeExchange = BFTExchange.GetInstance();
                BFTradeExchange.Init(Constants.ExCode.BFT, ExCode.BFT, TradeTigerPath.BFTShareFilePath, true, 1);
                BFTradeExchange.OnLogger += new TradeExchange.OnLoggerHandler(BFTradeExchange_OnLogger);
                BFTradeExchange.OnReportError += new BFTExchange.OnReportErrorHanlder(BFTradeExchange_OnReportErrorHanlder);
                BFTradeExchange.OnBulkOrderReponse += new BFTExchange.OnBulkOrderResponseHanlder(BFTradeExchange_BulkOrder_OnBulkOrderResponse);
                BFTradeExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(BFTradeExchange_OnOrderTradeConfirmation);
                // BF order detail data is routed to the NC trade detail handler, which shares its
                // signature.
                BFTradeExchange.OnAdminRptFNOOrderDetail += new BFTExchange.OnAdminRptFNOOrderDetailDataHandler(NCTradeExchange_OnAdminRptTradeDetailDataHandler);
                BFTradeExchange.OnAdminRptFNOTradeDetail += new BFTExchange.OOnAdminRptFNOTradeDetailDataHandler(BFTradeExchange_OOnAdminRptFNOTradeDetailDataHandler);
                BFTradeExchange.OnMessengerConfirmation += new TradeExchange.OnMessengerConfirmationHandler(BFTradeExchange_OnMessengerConfirmation);
                BFTradeExchange.Start();
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void BFTradeExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void BFTradeExchange_OnReportErrorHanlder(string sMsg)
        {
            try
            {
                MessageBoardService.AppendMessageBoard(MainWindow.Reference.MessageBoard, sMsg);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void BFTradeExchange_OnMessengerConfirmation(string clordid, Brush color)
        {
            ReportService.ReadMessengerConfirmation(clordid, color);
        }

        private void BFTradeExchange_OOnAdminRptFNOTradeDetailDataHandler(string message, List<AdminReportResponse> adminreport, Constants.TradeRequestTranCode trantype)
        {
        }

        private void BFTradeExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        /// <summary>
        /// BF bulk responses go only to the bulk order control, not to the advanced bulk order
        /// window.
        /// </summary>
        private void BFTradeExchange_BulkOrder_OnBulkOrderResponse(List<TS.Derivatives.BulkOrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion

        #region "NCDEX"

        private void InitializeNCDEXExchange()
        {
            try
            {
                NCDEXTradeExchange = NXTExchange.GetInstance();
                NCDEXTradeExchange.Init(Constants.ExCode.GEN, TradeTigerPath.GenTStartUpPath, TradeTigerPath.GenTShareFilePath, true, 1);
                NCDEXTradeExchange.OnLogger += new TradeExchange.OnLoggerHandler(NCDEXTradeExchange_OnLogger);
                NCDEXTradeExchange.OnBulkOrderReponse += new NXTExchange.OnBulkOrderResponseHanlder(NCDEXTradeExchange_BulkOrder_OnBulkOrderResponse);
                NCDEXTradeExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(NCDEXTradeExchange_OnOrderTradeConfirmation);
                NCDEXTradeExchange.OnMessengerConfirmation += new TradeExchange.OnMessengerConfirmationHandler(GenTradeExchange_OnMessengerConfirmation);
                NCDEXTradeExchange.Start();
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCDEXTradeExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void NCDEXTradeExchange_BulkOrder_OnBulkOrderResponse(List<TS.Commodity.BulkOrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }

                if (TradeTigerClient.Reference.AdvanceBulkOrderWindow != null)
                {
                    AdvanceBulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.AdvanceBulkOrderWindow, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCDEXTradeExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion

        #region "MCX"

        private void InitializeMCXExchange()
        {
            try
            {
                MCXTradeExchange = MXTExchange.GetInstance();
                MCXTradeExchange.Init(Constants.ExCode.MXT, ExCode.MXT, TradeTigerPath.MXTShareFilePath, true, 1);
                MCXTradeExchange.OnLogger += new TradeExchange.OnLoggerHandler(MCXTradeExchange_OnLogger);
                MCXTradeExchange.OnOrderDetail += new MXTExchange.OnOrderDetailHandler(MCXTradeExchange_OnOrderDetailHandler);
                MCXTradeExchange.OnTradeReport += new MXTExchange.OnTradeReportHandler(MCXTradeExchange_OnTradeReportHandler);
                MCXTradeExchange.OnBulkOrderReponse += new MXTExchange.OnBulkOrderResponseHanlder(MCXTradeExchange_BulkOrder_OnBulkOrderResponse);
                MCXTradeExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(MCXTradeExchange_OnOrderTradeConfirmation);
                MCXTradeExchange.OnMessengerConfirmation += new TradeExchange.OnMessengerConfirmationHandler(GenTradeExchange_OnMessengerConfirmation);
                MCXTradeExchange.Start();
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MCXTradeExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void MCXTradeExchange_OnOrderDetailHandler(String tranCode, List<OrderDetails> ordList)
        {
        }

        private void MCXTradeExchange_OnTradeReportHandler(List<TS.Commodity.TradeReportResponse> trdRpt)
        {
        }

        private void MCXTradeExchange_BulkOrder_OnBulkOrderResponse(List<TS.Commodity.BulkOrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }

                if (TradeTigerClient.Reference.AdvanceBulkOrderWindow != null)
                {
                    AdvanceBulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.AdvanceBulkOrderWindow, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MCXTradeExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion

        #region "MF"

        private void InitializeMFExchange()
        {
            try
            {
                MFTExchange = MFTExchange.GetInstance();
                MFTExchange.Init(Constants.ExCode.MFT, ExCode.MFT, ExCode.MFT, true, 1);
                MFTExchange.OnOrderReportResponce += new MFTExchange.OnOrderReportResponceHandler(MFTExchange_OnOrderReportResponceHandler);
                MFTExchange.OnPortfolioResponce += new MFTExchange.OnPortfolioResponceHandler(MFTExchange_OnPortfolioResponceHandler);
                MFTExchange.OnSIPOrderReportResponce += new MFTExchange.OnSIPOrderReportResponceHandler(MFTExchange_OnSIPOrderReportResponceHandler);
                MFTExchange.OnSIPOrderhistortReportResponce += new MFTExchange.OnSIPOrderhistortReportResponceHandler(MFTExchange_OnSIPOrderhistortReportResponceHandler);
                MFTExchange.OnRepPositionReportResponce += new MFTExchange.OnRepPositionReportResponceHandler(MFTExchange_OnRepPositionReportResponceHandler);
                MFTExchange.OnRepCustomerProfileResponce += new MFTExchange.OnRepCustomerProfileResponceHandler(MFTExchange_OnRepCustomerProfileResponceHandler);
                MFTExchange.OnCashStatementResponce += new MFTExchange.OnCashStatementResponceHandler(MFTExchange_OnCashStatementResponceHandler);
                MFTExchange.OnNamineeDetailsResponce += new MFTExchange.OnNamineeDetailsResponceHandler(MFTExchange_OnNamineeDetailsResponceHandler);
                MFTExchange.OnLogger += new TradeExchange.OnLoggerHandler(MFTExchange_OnLogger);
                MFTExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(MFTExchange_OnOrderTradeConfirmation);
                MFTExchange.OnCustomerProfileResponce += new MFTExchange.OnCustomerProfileResponceHandler(MFTExchange_OnCustomerProfileResponceHandler);
                MFTExchange.OnPositionReportResponse += new MFTExchange.OnPositionReportResponseHandler(MFTExchange_OnPositionReportResponseHandler);
                MFTExchange.OnRepNamineeDetailsResponce += new MFTExchange.OnRepNamineeDetailsResponceHandler(MFTExchange_OnRepNamineeDetailsResponceHandler);
                MFTExchange.Start();
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void MFTExchange_OnRepNamineeDetailsResponceHandler(List<NamineeDetailsResponce> NamineeDetailsResponseData)
        {
            try
            {
                // There is no open-window check here. A null report control throws, and the catch
                // logs it.
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFRepNamineeDetails(NamineeDetailsResponseData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnNamineeDetailsResponceHandler(List<NamineeDetailsResponce> NamineeDetailsResponseData)
        {
            try
            {
                // There is no null check on the order window. When it is closed, the exception is
                // caught and logged.
                TradeTigerClient.Reference.oNormalOrderWindow.ParseMFNamineeOrderDetails(NamineeDetailsResponseData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnCustomerProfileResponceHandler(List<CustomerProfileResponce> CustomerProfileResponseData)
        {
            try
            {
                if (TradeTigerClient.Reference.oNormalOrderWindow != null)
                {
                    TradeTigerClient.Reference.oNormalOrderWindow.ParseMFCustomerProfileData(CustomerProfileResponseData);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnCashStatementResponceHandler(List<CashStatementResponce> CashStatementResponeData)
        {
            try
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFCashStatementResponce(CashStatementResponeData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnPositionReportResponseHandler(List<PositionReportResponse> positionreportdata)
        {
            try
            {
                if (TradeTigerClient.Reference.oNormalOrderWindow != null)
                {
                    TradeTigerClient.Reference.oNormalOrderWindow.ParseMFPositionReport(positionreportdata);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnRepCustomerProfileResponceHandler(List<CustomerProfileResponce> CustomerProfileResponseData)
        {
            try
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFRepCustomerProfileResponce(CustomerProfileResponseData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnSIPOrderhistortReportResponceHandler(List<SIPOrderHistoryResponce> SIPOrderHistortReportResponceData)
        {
            try
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFSIPOrderHistory(SIPOrderHistortReportResponceData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnRepPositionReportResponceHandler(List<PositionReportResponse> PositionReportResponceData)
        {
            try
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFRepPositionReport(PositionReportResponceData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnSIPOrderReportResponceHandler(List<SIPOrderReportResponce> SIPOrderResponceData)
        {
            try
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFSIPOrderReport(SIPOrderResponceData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnPortfolioResponceHandler(List<PortfolioResponce> PortfolioResponceData)
        {
            try
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFPortfolioReport(PortfolioResponceData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnOrderReportResponceHandler(List<OrderReportResponce> OrderReportResponceData)
        {
            try
            {
                TradeTigerClient.Reference.oMFOrderReportControl.ParseMFOrderReport(OrderReportResponceData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MFTExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion

        #region "NSE Currency"

        /// <summary>
        /// There is no try/catch here, unlike the other initialisers. A failure reaches the
        /// IsNseCurrEnabled setter and its caller.
        /// </summary>
        private void InitializeNCCurrExchange()
        {
            NCCurrTExchange = NCCurrTExchange.GetInstance();
            NCCurrTExchange.Init(Constants.ExCode.NCCURRT, ExCode.NCCURRT, ExCode.NCCURRT, true, 1);
            NCCurrTExchange.OnLogger += new TradeExchange.OnLoggerHandler(NCCurrTExchange_OnLogger);
            NCCurrTExchange.OnBulkOrderReponse += new NCCurrTExchange.OnBulkOrderResponseHanlder(NCCurrTExchange_BulkOrder_OnBulkOrderResponse);
            NCCurrTExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(NCCurrTExchange_OnOrderTradeConfirmation);
            NCCurrTExchange.Start();
        }

        private void NCCurrTExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void NCCurrTExchange_BulkOrder_OnBulkOrderResponse(List<TS.Commodity.BulkOrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void NCCurrTExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion

        #region "MCX Currency"

        /// <summary>
        /// There is no try/catch here either, so a failure reaches the IsMcxCurrEnabled setter and
        /// its caller.
        /// </summary>
        private void InitializeMXCurrExchange()
        {
            MXCurrTExchange = MXCurrTExchange.GetInstance();
            MXCurrTExchange.Init(Constants.ExCode.MXCURRT, ExCode.MXCURRT, ExCode.MXCURRT, true, 1);
            MXCurrTExchange.OnLogger += new TradeExchange.OnLoggerHandler(MXCurrTExchange_OnLogger);
            MXCurrTExchange.OnBulkOrderReponse += new MXCurrTExchange.OnBulkOrderResponseHanlder(MXCurrTExchange_BulkOrder_OnBulkOrderResponse);
            MXCurrTExchange.OnOrderTradeConfirmation += new TradeExchange.OnOrderTradeConfirmationHandler(MXCurrTExchange_OnOrderTradeConfirmation);
            MXCurrTExchange.Start();
        }

        private void MXCurrTExchange_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        private void MXCurrTExchange_BulkOrder_OnBulkOrderResponse(List<TS.Commodity.BulkOrderResponse> bulkOrderResponse, string tranType)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderResponseExtender.ReadResponse(TradeTigerClient.Reference.BulkOrderControl, bulkOrderResponse, tranType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void MXCurrTExchange_OnOrderTradeConfirmation(string clordid, Brush color, bool playTicker)
        {
            try
            {
                ReportService.ReadErrorMessages(clordid, color, playTicker);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        #endregion
    }
}
