using System;
using System.Collections.Generic;
using System.Data;
using ReportServices;
using ReportRequest = ReportServices.ReportRequest;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using static Pelralix.TradeTiger.AdvanceOptionChain.ExtensionMethods;

namespace Pelralix.TradeTiger.ReportServices
{
    public class ReportsUtility
    {
        #region Event
        public static event Action<Constants.TradeRequestTranCode, string> OnOrderReportRequest;
        #endregion

        #region Static fields.

        public static event Action<ReportsName, ReportRequest> OnWCFOrderReportRequest;

        /// <summary>
        /// Plain delegate fields, not events, so any code can replace or clear the handlers as well
        /// as add to them.
        /// </summary>
        public static Action<ReportsName, object> OnReportDataCompleted;

        public static Action<ReportsName, string> OnMCastDataCompleted;

        public delegate void OnScripListCompletedHandler(ReportsName reportsName, string scripName = null);
        public static OnScripListCompletedHandler OnScripListCompleted;

        public static Action<ReportsName, int, int> OnUpdateReports;

        public static Action<string, ReportsName, bool> OnDetailsReport;

        public static Action OnChildCreationCompleted;

        public static Action<ReportsName> OnMsgConfirmation;

        public static Action OnNewsNEventsData;

        public static Action<bool, string> OnBracketUpdated;

        public static Action<object, string, string> OnInvokeGraph;

        public static Func<bool> OnPrimaryPortConnected;

        private static bool IsRptRequestLocked;

        /// <summary>
        /// Keyed by request ID. Entries are added on every request, and nothing here removes them.
        /// </summary>
        private static readonly Dictionary<String, String> RptRequestCustIdDict = new Dictionary<String, String>();

        private static readonly Dictionary<String, String> RptDetailsOrderDict = new Dictionary<String, String>();

        private static Dictionary<ReportsName, String> LastRequestedDict = new Dictionary<ReportsName, String>();

        private static Dictionary<ReportsName, String> LastRequestedAdminDict = new Dictionary<ReportsName, String>();

        public static Action<decimal, decimal> OnUpdateFNOReportMTMBPL;
        public static Action OnFetchFNOReportMTMBPL;

        private static Dictionary<String, String> RptDetailsOrderAdminDict = new Dictionary<String, String>();

        private static object _ReportsToorReqLockObj = new object();

        public static Action<ReportsName, string> OnUpdateRptInSmartSearch;

        private static bool _isNetposRptUpdateDueToDMABUY;
        private static bool _isTurnOverRptRefreshedFromLimitRpt;

        /// <summary>
        /// The setter writes only on change, so setting the same value again is a no-op.
        /// </summary>
        public static bool IsNetPosFromLimitRpt
        {
            get
            {
                return _isNetposRptUpdateDueToDMABUY;
            }
            set
            {
                if (_isNetposRptUpdateDueToDMABUY != value)
                {
                    _isNetposRptUpdateDueToDMABUY = value;
                }
            }
        }
        public static bool IsTurnOverFromLimitRpt
        {
            get
            {
                return _isTurnOverRptRefreshedFromLimitRpt;
            }
            set
            {
                if (_isTurnOverRptRefreshedFromLimitRpt != value)
                {
                    _isTurnOverRptRefreshedFromLimitRpt = value;
                }
            }
        }
        #endregion

        #region Method


        #region Sending Reportrequest Common Method


        /// <summary>
        /// Routes by app mode: the WCF app builds a ReportRequest, and any other app builds a
        /// binary request for the trading link. Nothing is sent if no handler is subscribed to the
        /// matching event.
        /// </summary>
        public static void SendReportRequest(ReportsName reportName, params string[] parameter)
        {
            if (App.IsWCFApp())
            {
                // process req required to send thru PA
                ProcessReportRequestWCF(reportName, parameter);

            }
            else
            {
                // for all other end point requests required to be sent to bow
                ProcessReportRequest(reportName, parameter);
            }
        }

        private static void ProcessReportRequestWCF(ReportsName reportName, params string[] parameter)
        {
            try
            {
                ReportRequest objReportReq = new ReportRequest();
                string strpType = GetPType(reportName);
                objReportReq.SessionId = Constants.SessionID.ToString();
                objReportReq.TranCode = ((int)Constants.TradeRequestTranCode.ReportWCF).ToString();
                // The ID is the ReportWCF tran code followed by the message-life value, so it is
                // unique only while that value changes between requests.
                objReportReq.RequestID = ((int)Constants.TradeRequestTranCode.ReportWCF).ToString() +
                                             Constants.PublishMessagingDetails.MessageLifeInSeconds;
                objReportReq.CustomerId = "9934";
                objReportReq.ServerId = Convert.ToInt16(Constants.PublishMessagingDetails.uiId);
                objReportReq.StatusId = Convert.ToInt16(Constants.PublishMessagingDetails.iRqstStatusId);
                objReportReq.Source = "REPORTS";
                objReportReq.ScripCode = "0";
                objReportReq.PORDERID = string.Empty;
                objReportReq.OrderType = string.Empty;
                // Parameter order for WCF: 0 is the scrip name, 1 is the customer ID for the admin
                // reports, and 2 is the exchange code. Missing entries become empty strings.
                objReportReq.PSCRIP = parameter.Length == 0 ? string.Empty : parameter[0];
                objReportReq.CreatedBy = string.Empty;
                objReportReq.ModifiedBy = string.Empty;
                objReportReq.PTYPE = strpType;

                objReportReq.ServerTimeStampTicks = Common.GetTimeStamp();

                objReportReq.Exchange = (parameter.Length > 2 ? parameter[2] : string.Empty);

                // In the WCF path the customer ID is parameter[1], and parameter[2] is the
                // exchange code (set above). The details entry therefore always gets parameter[1],
                // unlike the trading-link path.
                if (reportName == ReportsName.Surveillance || reportName == ReportsName.TickerTurnOver ||
                    reportName == ReportsName.NormalLimit)
                {
                    string strcustID = parameter.Length > 1 ? parameter[1] : string.Empty;
                    objReportReq.CustomerIdToRpt = strcustID;
                    AddDetailsRptId(objReportReq.RequestID, strcustID);
                    RptRequestCustIdDict[objReportReq.RequestID] = strcustID;
                }
                else
                {
                    objReportReq.CustomerIdToRpt = string.Empty;
                    RptRequestCustIdDict[objReportReq.RequestID] = string.Empty;
                }

                // The ID is recorded in the portfolio admin tracking and in LastRequestedDict
                // before the event is raised, so a fast reply can already be matched.
                RequestUtilityNew.ObjRequestUtilityNew.oReqId.AddOrUpdate(objReportReq.RequestID, reportName);

                AddLastRequestedID(objReportReq.RequestID, reportName);

                GeneralEvents.RaiseNtfn(GeneralEvents.Reference, null,
                                        "Send_to_PA_WCF_RptReq Request Id : " + objReportReq.RequestID +
                                        " |RPT PType : " + strpType);

                if (OnWCFOrderReportRequest != null)
                    OnWCFOrderReportRequest(reportName, objReportReq);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + e.Message + e.StackTrace);
            }
        }

        public static void ProcessFOTurnOver()
        {
            try
            {
                OrderReportHeader rptHeader = new OrderReportHeader();
                rptHeader.SessionID = Constants.SessionID.ToString();
                rptHeader.TransCode = ((int)Constants.TradeRequestTranCode.FoTurnOver).ToString();
                rptHeader.RequestId = ((int)Constants.TradeRequestTranCode.FoTurnOver).ToString() +
                                            Constants.PublishMessagingDetails.MessageLifeInSeconds;
                rptHeader.CustomerId = "9934";
                rptHeader.ServerId = Constants.PublishMessagingDetails.uiId;
                rptHeader.StatusId = Constants.PublishMessagingDetails.iRqstStatusId;
                rptHeader.ScripName = string.Empty;
                rptHeader.ScripCode = "0";
                FOTurnOverHeader FORptReq = new FOTurnOverHeader();
                FORptReq.ORptHeader = rptHeader;
                // The report date is the timestamp in upper case. RequestLiveTurnOverData sends
                // "LIVE" in this field instead.
                FORptReq.ReportDate = Common.GetTimeStamp().ToUpper();
                GeneralEvents.RaiseNtfn(GeneralEvents.Reference, null, "Object Send to PA" + rptHeader.RequestId);
                if (OnOrderReportRequest != null)
                    OnOrderReportRequest(Constants.TradeRequestTranCode.FoTurnOver, FORptReq.ToByteArray());
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + e.Message + e.StackTrace);
            }
        }

        private static void ProcessTurnOvertRequest(ReportsName reportName, params string[] parameter)
        {
            try
            {
                OrderReportHeader rptHeader = new OrderReportHeader();
                rptHeader.SessionID = Constants.SessionID.ToString();
                rptHeader.CustomerId = "9934";
                rptHeader.ServerId = Constants.PublishMessagingDetails.uiId;
                rptHeader.StatusId = Constants.PublishMessagingDetails.iRqstStatusId;
                rptHeader.ScripName = string.Empty;
                rptHeader.ScripCode = "0";
                if (reportName == ReportsName.TICKER_TURNOVER)
                {
                    TradeTiger.TS.Derivatives.TurnOverReport ObjTurnOVerReq = new TradeTiger.TS.Derivatives.TurnOverReport();
                    ObjTurnOVerReq.ORptHeader = rptHeader;

                    //Rpt:1231 TICKER_TURNOVER
                    ObjTurnOVerReq.ORptHeader.TransCode = ((int)Constants.TradeRequestTranCode.SecurityTurnOver).ToString(); //1227
                    // The request ID uses the Report code even though the TransCode is
                    // SecurityTurnOver.
                    ObjTurnOVerReq.ORptHeader.RequestId = ((int)Constants.TradeRequestTranCode.Report).ToString() +
                                               Constants.PublishMessagingDetails.MessageLifeInSeconds;

                    // parameter[0] is required here. An empty array throws, and the catch below
                    // only raises a notification.
                    ObjTurnOVerReq.TurnOverType = parameter[0];
                    AddLastRequestedID(ObjTurnOVerReq.ORptHeader.RequestId, reportName);
                    if (OnOrderReportRequest != null)
                    {
                        OnOrderReportRequest(Constants.TradeRequestTranCode.SecurityTurnOver, ObjTurnOVerReq.ToByteArray());
                    }
                }
                else if (reportName == ReportsName.TICKER_TURNOVERNF)
                {
                    TradeTiger.TS.Derivatives.TurnOverReport ObjTurnOVerReq = new TradeTiger.TS.Derivatives.TurnOverReport();
                    ObjTurnOVerReq.ORptHeader = rptHeader;

                    //Rpt:1233 TICKER_TURNOVERNF
                    ObjTurnOVerReq.ORptHeader.TransCode = ((int)Constants.TradeRequestTranCode.FOTurnOver).ToString(); //1225
                    // The request ID uses the Report code, while the TransCode is FOTurnOver.
                    ObjTurnOVerReq.ORptHeader.RequestId = ((int)Constants.TradeRequestTranCode.Report).ToString() +
                                               Constants.PublishMessagingDetails.MessageLifeInSeconds;

                    ObjTurnOVerReq.TurnOverType = parameter[0];
                    AddLastRequestedID(ObjTurnOVerReq.ORptHeader.RequestId, reportName);
                    if (OnOrderReportRequest != null)
                    {
                        OnOrderReportRequest(Constants.TradeRequestTranCode.FOTurnOver, ObjTurnOVerReq.ToByteArray());
                    }
                }
            }
            catch (Exception)
            {
                GeneralEvents.RaiseNtfn(GeneralEvents.Reference, null, "Error" + reportName.ToString());
            }
        }


        private static void ProcessReportRequest(ReportsName reportName, params string[] parameter)
        {
            try
            {
                // Turnover reports use their own message type and never reach the shared
                // DynaPreRequestHeader path below.
                if (reportName == ReportsName.TICKER_TURNOVERNF || reportName == ReportsName.TICKER_TURNOVER)
                {
                    ProcessTurnOvertRequest(reportName, parameter);
                    return;
                }

                // These reports are sent by ObligationRptRequest or DPSRDetailRptRequest, so this
                // generic path sends nothing for them.
                if (reportName == ReportsName.NC_SETTLEMENT_OBLIGATION ||
                    reportName == ReportsName.FO_SETTLEMENT_OBLIGATION ||
                    reportName == ReportsName.FO_TRADEDETAILS ||
                    reportName == ReportsName.NC_TRADEDETAILS ||
                    reportName == ReportsName.MF_TRADEDETAILS)
                {
                    return;
                }

                TradeTiger.Global.OrderReportHeader rptHeader = new TradeTiger.Global.OrderReportHeader();

                // The ID is the Report tran code followed by the message-life value. Two requests
                // made while that value does not change get the same ID and overwrite each other's
                // entries in the ID-keyed dictionaries.
                string strTrxCode = ((int)Constants.TradeRequestTranCode.Report).ToString() +
                                    Constants.PublishMessagingDetails.MessageLifeInSeconds;

                // The requested report name is kept in the request ID after "|", so a reply to the
                // DPSR request sent next can still be traced back to MF_NETPOSITION. The ID and
                // PType below are then recorded under DPSR.
                if (reportName == Pelralix.TradeTiger.Global.ReportsName.MF_NETPOSITION)
                {
                    strTrxCode = strTrxCode = strTrxCode + "|" + reportName.ToString();
                    // Reassigned before GetPType, so the PType, status and tracking below all use
                    // DPSR.
                    reportName = ReportsName.DPSR;
                }
                else if (reportName == Pelralix.TradeTiger.Global.ReportsName.NC_COMMODITYCLOSEDPOS)
                {
                    // The ID suffix is the second parameter when one is given, otherwise the
                    // report name. Example: with the parameters "A", "X" the ID ends in "|X".
                    strTrxCode = strTrxCode = strTrxCode + "|" + (parameter.Length > 1 ? parameter[1] : reportName.ToString());
                }

                string strpType = GetPType(reportName);

                rptHeader.SessionID = Constants.SessionID.ToString();
                rptHeader.TransCode = ((int)Constants.TradeRequestTranCode.Report).ToString();
                rptHeader.RequestId = strTrxCode;
                rptHeader.CustomerId = "9934";
                rptHeader.ServerId = Constants.PublishMessagingDetails.uiId;
                rptHeader.StatusId = Constants.PublishMessagingDetails.iRqstStatusId;
                rptHeader.ScripName = string.Empty;
                rptHeader.ScripCode = "0";

                DynaPreRequestHeader DynaRequest = new DynaPreRequestHeader();
                DynaRequest.ORptHeader = rptHeader;
                DynaRequest.InvokingUser = string.Empty;
                DynaRequest.InvokingApp = string.Empty;
                DynaRequest.RequestedBy = parameter.Length != 0 ? parameter[0] : string.Empty;
                DynaRequest.RqstDth = string.Empty;
                DynaRequest.RespDth = string.Empty;
                DynaRequest.NewClientId = strpType;

                string strDetailsCustId = string.Empty;

                // For the three admin reports, the third parameter is the details customer ID. For
                // every other report it is sent as the scrip code.
                switch (reportName)
                {
                    case ReportsName.Surveillance:
                    case ReportsName.TickerTurnOver:
                    case ReportsName.NormalLimit:
                        // parameter[2] takes priority over parameter[1] as the value recorded for
                        // details lookup, but only when it is not empty.
                        strDetailsCustId = parameter.Length > 2 ? parameter[2] : string.Empty;
                        break;
                    default:
                        DynaRequest.ScripCode = parameter.Length > 2 ? parameter[2] : string.Empty;
                        break;
                }

                // Besides the three admin reports, CLIENTCODEMASTER and MULTIPLEUSER send the
                // customer ID in ScripName, while the other reports send an empty ScripName.
                switch (reportName)
                {
                    case ReportsName.Surveillance:
                    case ReportsName.TickerTurnOver:
                    case ReportsName.NormalLimit:
                    case ReportsName.CLIENTCODEMASTER:
                    case ReportsName.MULTIPLEUSER:
                        {
                            string strcustID = parameter.Length > 1 ? parameter[1] : string.Empty;
                            DynaRequest.ScripName = strcustID;
                            RptRequestCustIdDict[rptHeader.RequestId] = strcustID;
                            // The details entry falls back to the customer ID when no separate
                            // details ID was passed.
                            AddDetailsRptId(rptHeader.RequestId, string.IsNullOrEmpty(strDetailsCustId) ? strcustID : strDetailsCustId);
                            break;
                        }
                    default:
                        DynaRequest.ScripName = string.Empty;
                        RptRequestCustIdDict[rptHeader.RequestId] = string.Empty;
                        // Only reports that are not keyed by customer are marked Requested in the
                        // portfolio status.
                        RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(reportName, Constants.ReportStatus.Requested);
                        break;
                }

                RequestUtilityNew.ObjRequestUtilityNew.oReqId.AddOrUpdate(rptHeader.RequestId, reportName);

                // Tracking is recorded before the request is raised, so the reply cannot arrive
                // ahead of its ID.
                AddLastRequestedID(rptHeader.RequestId, reportName);

                GeneralEvents.RaiseNtfn(GeneralEvents.Reference, null, "Send_NC FO BSE MF _TS" + rptHeader.RequestId + " |RPT PType : " + strpType);

                if (OnOrderReportRequest != null)
                    OnOrderReportRequest(Constants.TradeRequestTranCode.Report, DynaRequest.ToByteArray());
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + e.Message + e.StackTrace);
            }
        }
        #endregion

        public static void RequestLiveTurnOverData()
        {
            try
            {
                OrderReportHeader rptHeader = new OrderReportHeader();
                rptHeader.SessionID = Constants.SessionID.ToString();
                rptHeader.TransCode = ((int)Constants.TradeRequestTranCode.FoTurnOver).ToString();
                rptHeader.RequestId = ((int)Constants.TradeRequestTranCode.FoTurnOver).ToString() +
                                            Constants.PublishMessagingDetails.MessageLifeInSeconds;
                rptHeader.CustomerId = "9934";
                rptHeader.ServerId = Constants.PublishMessagingDetails.uiId;
                rptHeader.StatusId = Constants.PublishMessagingDetails.iRqstStatusId;
                rptHeader.ScripName = string.Empty;
                rptHeader.ScripCode = "0";
                FOTurnOverHeader FORptReq = new FOTurnOverHeader();
                FORptReq.ORptHeader = rptHeader;
                // "LIVE" in the date field takes the place of the timestamp that ProcessFOTurnOver
                // sends.
                FORptReq.ReportDate = "LIVE";
                GeneralEvents.RaiseNtfn(GeneralEvents.Reference, null, "Object Send to PA" + rptHeader.RequestId);
                if (OnOrderReportRequest != null)
                    OnOrderReportRequest(Constants.TradeRequestTranCode.FoTurnOver, FORptReq.ToByteArray());
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// To Obligation Rpts Request
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="custIdDateTime"></param>
        public static void ObligationRptRequest(ReportsName reportName, params string[] custIdDateTime)
        {
            try
            {
                Constants.TradeRequestTranCode tradeRequestTranCode;
                // Every report other than NC_SETTLEMENT_OBLIGATION is sent as an FO obligation.
                if (reportName == Pelralix.TradeTiger.Global.ReportsName.NC_SETTLEMENT_OBLIGATION)
                {
                    tradeRequestTranCode = Constants.TradeRequestTranCode.NcSetlObligation;
                }
                else
                {
                    tradeRequestTranCode = Constants.TradeRequestTranCode.FoSetlObligation;
                }
                OrderReportHeader orderrptHeader = new OrderReportHeader();
                orderrptHeader.SessionID = Constants.SessionID.ToString();
                orderrptHeader.TransCode = ((int)tradeRequestTranCode).ToString();
                // The request ID is the tran code of this request followed by the message-life
                // value.
                orderrptHeader.RequestId = orderrptHeader.TransCode +
                                            Constants.PublishMessagingDetails.MessageLifeInSeconds;
                orderrptHeader.CustomerId = "9934";
                orderrptHeader.ServerId = Constants.PublishMessagingDetails.uiId;
                orderrptHeader.StatusId = Constants.PublishMessagingDetails.iRqstStatusId;
                orderrptHeader.ScripName = string.Empty;
                orderrptHeader.ScripCode = "0";

                Pelralix.TradeTiger.TS.Equity.OrderReportRequest obligationReq = new Pelralix.TradeTiger.TS.Equity.OrderReportRequest();
                obligationReq.ORptHeader = orderrptHeader;
                // custIdDateTime must hold the customer ID, the from date and the to date in that
                // order. A shorter array throws, and the catch reports the error.
                obligationReq.CustomerId = custIdDateTime[0];
                obligationReq.ScripName = string.Empty;
                obligationReq.OrderId = string.Empty;
                obligationReq.OrderType = string.Empty;
                obligationReq.Isin = string.Empty;
                obligationReq.Status = string.Empty;
                obligationReq.Remarks = string.Empty;

                obligationReq.FromDate = custIdDateTime[1];
                obligationReq.ToDate = custIdDateTime[2];

                obligationReq.Flag = string.Empty;
                obligationReq.Nooftimes = string.Empty;
                obligationReq.Cancelby = string.Empty;
                obligationReq.ExpMaturityDate = string.Empty;

                AddLastRequestedID(orderrptHeader.RequestId, reportName);

                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(tradeRequestTranCode, obligationReq.ToByteArray());
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + exception.Message + exception.StackTrace);
            }
        }
        private static Constants.TradeRequestTranCode GetTLTradeRequestTranCode(ReportsName reportsName)
        {
            // NC and FO trade details use the DPSR detail code; every other report, such as MF
            // trade details, uses NcfoMfDetRpt.
            if (reportsName == Pelralix.TradeTiger.Global.ReportsName.NC_TRADEDETAILS ||
                reportsName == Pelralix.TradeTiger.Global.ReportsName.FO_TRADEDETAILS)
            {
                return Constants.TradeRequestTranCode.DpsrDetailRptRequestTL;
            }
            return Constants.TradeRequestTranCode.NcfoMfDetRpt;
        }
        public static void DPSRDetailRptRequest(ReportsName reportName, params string[] parameter)
        {
            try
            {
                Constants.TradeRequestTranCode tradeRequestTranCode = GetTLTradeRequestTranCode(reportName);
                OrderReportHeader orderrptHeader = new OrderReportHeader();
                orderrptHeader.SessionID = Constants.SessionID.ToString();
                orderrptHeader.TransCode = ((int)tradeRequestTranCode).ToString();
                orderrptHeader.RequestId = orderrptHeader.TransCode +
                                            Constants.PublishMessagingDetails.MessageLifeInSeconds;
                orderrptHeader.CustomerId = "9934";
                orderrptHeader.ServerId = Constants.PublishMessagingDetails.uiId;
                orderrptHeader.StatusId = Constants.PublishMessagingDetails.iRqstStatusId;
                orderrptHeader.ScripName = string.Empty;
                orderrptHeader.ScripCode = "0";
                if (reportName == Pelralix.TradeTiger.Global.ReportsName.FO_TRADEDETAILS)
                {
                    // FO trade details share a tran code with NC trade details, so the "|7|"
                    // suffix on the ID is what tells the two requests apart.
                    orderrptHeader.RequestId = string.Concat(orderrptHeader.RequestId, "|7|");
                }
                Pelralix.TradeTiger.TS.Equity.OrderReportRequest orderReportReq = new Pelralix.TradeTiger.TS.Equity.OrderReportRequest();
                orderReportReq.ORptHeader = orderrptHeader;
                // parameter[0], the customer ID, is required.
                orderReportReq.CustomerId = parameter[0];
                orderReportReq.ScripName = string.Empty;
                orderReportReq.OrderId = string.Empty;
                orderReportReq.OrderType = string.Empty;
                orderReportReq.Isin = string.Empty;
                orderReportReq.Status = string.Empty;
                orderReportReq.Remarks = string.Empty;

                orderReportReq.FromDate = string.Empty;
                orderReportReq.ToDate = string.Empty;

                orderReportReq.Flag = string.Empty;
                orderReportReq.Nooftimes = string.Empty;
                orderReportReq.Cancelby = string.Empty;
                orderReportReq.ExpMaturityDate = string.Empty;

                AddLastRequestedID(orderrptHeader.RequestId, reportName);

                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(tradeRequestTranCode, orderReportReq.ToByteArray());
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Get PType For Reports.
        /// </summary>
        public static string GetPType(ReportsName ReportName)
        {
            string strpType = String.Empty;
            switch (ReportName)
            {
                case ReportsName.NetPosition:
                    //Rpt:901 NetPosition  
                    strpType = ((int)Constants.TradeRequestTranCode.NetPosition).ToString();
                    break;
                case ReportsName.Surveillance:
                    //Rpt:9014, - Surveillance
                    strpType = ((int)Constants.TradeRequestTranCode.SurveillanceAdmin).ToString();
                    break;
                case ReportsName.TickerTurnOver:
                    //Rpt:9015, - Ticker Turnover
                    strpType = ((int)Constants.TradeRequestTranCode.SecurityTurnOverAdmin).ToString();
                    break;
                case ReportsName.NormalLimit:
                    //Rpt:9013, - NormalLimit
                    strpType = ((int)Constants.TradeRequestTranCode.NormalLimit).ToString();
                    break;
                case ReportsName.BCNetPosition:
                    //Rpt:902, 'BC Net position 
                    strpType = ((int)Constants.TradeRequestTranCode.BCNetPosition).ToString();
                    break;
                case ReportsName.DPSR:
                    //Rpt:905, 'DPSR 
                    strpType = ((int)Constants.TradeRequestTranCode.DpSrPopulation).ToString();
                    break;
                case ReportsName.DER:
                    //Rpt:906, 'DER
                    strpType = ((int)Constants.TradeRequestTranCode.DerDataPopulation).ToString();
                    break;
                case ReportsName.DeliveryInstruction:
                    //Rpt:908, 'DeliveryInstruction
                    strpType = ((int)Constants.TradeRequestTranCode.DeliveryInstructionReport).ToString();
                    break;
                case ReportsName.LimitUtilized:
                    //Rpt:907, 'Limit Utilized / 9079'Limit Utilized MF
                    if (App.IsMFModule())
                    {
                        strpType = ((int)Constants.TradeRequestTranCode.LimitUtilzedMF).ToString();
                    }
                    else
                    {
                        strpType = ((int)Constants.TradeRequestTranCode.LimitUtilized).ToString();
                    }
                    break;
                case ReportsName.DematHolding:
                    //Rpt:903, 'Demat Holding
                    strpType = ((int)Constants.TradeRequestTranCode.DematHolding).ToString();
                    break;
                case ReportsName.RMSHolding:
                    //Rpt:904, 'RMS Holding
                    strpType = ((int)Constants.TradeRequestTranCode.RMSHolding).ToString();
                    break;
                case ReportsName.OrderValueSummary:
                    //Rpt:909, 'Order Value Summary
                    strpType = ((int)Constants.TradeRequestTranCode.OrderValueSummaryRpt).ToString();
                    break;
                case ReportsName.AuditTrailHistory:
                    //Rpt:9073, 'Audit Trail History
                    strpType = ((int)Constants.TradeRequestTranCode.AuditTrailHistory).ToString();
                    break;
                case ReportsName.AuditTrailRealtime:
                    //Rpt:1010, 'Audit Trail RealTime
                    strpType = ((int)Constants.TradeRequestTranCode.AuditTrailTradeInqRq).ToString();
                    break;
                case ReportsName.NC_COMMODITYCLOSEDPOS:
                    strpType = Pelralix.TradeTiger.Global.Constants.DefaultReportScripCode;
                    break;
                case ReportsName.CLIENTCODEMASTER:
                    //Rpt:9033 - BC NC FO MF Customer Report - System Master Report
                    strpType = ((int)Constants.TradeRequestTranCode.BcNcFoMfServReq).ToString();
                    break;
                case ReportsName.MULTIPLEUSER:
                    //Rpt:9016, - All Scrip Master - System Master Report
                    strpType = ((int)Constants.TradeRequestTranCode.AllScripMasters).ToString();
                    break;
                case ReportsName.NETWORTH:
                    //Rpt:9078, - Net Worth
                    strpType = ((int)Constants.TradeRequestTranCode.GetNetWorthDetails).ToString();
                    break;
                default:
                    strpType = string.Empty;
                    break;
            }
            return strpType;
        }

        /// <summary>
        /// Get Customer id from user name
        /// </summary>
        /// <returns></returns>
        public static string GetCustomerId()
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        return Constants.CustomerId;

                    case Constants.User.BranchManager:
                        return UserInfo.ClientCustId;

                    case Constants.User.DealerRole:
                        {
                            if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                {
                                    if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                    {
                                        return null;
                                    }
                                }
                            }
                            return Constants.CustomerId;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + ex.Message + ex.StackTrace);
            }
            return string.Empty;
        }
        /// <summary>
        /// Get S2KID from user name
        /// </summary>
        /// <returns></returns>
        public static string GetS2KID()
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        return Constants.Client_S2KID;

                    case Constants.User.BranchManager:
                        return UserInfo.LoginId;

                    case Constants.User.DealerRole:
                        {
                            if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                {
                                    if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                    {
                                        return null;
                                    }
                                }
                            }
                            return Constants.Client_S2KID;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + ex.Message + ex.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// get marketwatch datatable
        /// </summary>
        public static DataTable GetMarketWatchItems(ReportsName reportname)
        {
            try
            {
                switch (reportname)
                {
                    case ReportsName.NetPosition:// ncorderwatch
                        return RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.GetReport(reportname);
                    case ReportsName.BCNetPosition: // nconlinetrading -> netpos
                        return RequestUtilityNew.ObjRequestUtilityNew.oNetposition.GetReport(reportname);
                    case ReportsName.DPSR:// session -> Dpsr
                        return RequestUtilityNew.ObjRequestUtilityNew.oDPSR.GetReport(reportname);
                    default:// empty datatable
                        return new DataTable();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError("GetMarketWatchItems", "Error" + ex.Message + ex.StackTrace);
            }
            return null;
        }
        #endregion

        #region events raiing methods

        public static void DataCompleted(ReportsName reportType, object state = null)
        {
            if (OnReportDataCompleted != null)
            {
                OnReportDataCompleted(reportType, state);
            }
        }

        public static void MultiCastDataCompleted(ReportsName reportType, string orderId = "")
        {
            if (OnMCastDataCompleted != null)
                OnMCastDataCompleted(reportType, orderId);
        }

        public static void ScriptListComplted(ReportsName reportType, string scripName = null)
        {
            if (OnScripListCompleted != null)
                OnScripListCompleted(reportType, scripName);
        }

        public static void UpdateReports(ReportsName reportType, int CurrRecords, int TotalRecords)
        {
            if (OnUpdateReports != null)
            {
                OnUpdateReports(reportType, CurrRecords, TotalRecords);
            }
        }


        public static void ChildCreationCompleted()
        {
            if (OnChildCreationCompleted != null)
                OnChildCreationCompleted();
        }

        public static void GetTNewsNEventsData()
        {
            if (OnNewsNEventsData != null)
                OnNewsNEventsData();
        }

        #endregion

        #region public methods.

        #region Normal Report Request with Req and Ids

        public static void AddLastRequestedID(string requestID, ReportsName reportType)
        {
            lock (LastRequestedDict)
            {
                // Keeps one ID per report: a newer request for the same report replaces the older
                // ID, and replies carrying the older ID then fail IsRptReqIDMatching.
                LastRequestedDict[reportType] = requestID;
            }

        }

        public static void RemoveLastReportReq(ReportsName reportsName)
        {
            lock (LastRequestedDict)
            {
                if (LastRequestedDict.ContainsKey(reportsName))
                {
                    LastRequestedDict.Remove(reportsName);
                }
            }
        }

        public static void RemoveLastReportReq(string requestID)
        {
            lock (LastRequestedDict)
            {
                // The inner overload takes the same lock again, which a Monitor allows on the same
                // thread. Returning right after the removal keeps the enumeration from going on
                // over a dictionary that has changed.
                foreach (var item in LastRequestedDict)
                {
                    if (item.Value == requestID)
                    {
                        RemoveLastReportReq(item.Key);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The column names that the header packet of the derivative order and trade details
        /// reports carries; DerOrderDetails and DerTradeDetails size each row by them. Null until
        /// a header has come.
        /// </summary>
        public static string[] DerivativeOrderDetailFormat { get; private set; }

        public static string[] DerivativeTradeDetailFormat { get; private set; }

        public static void SetDerivativeOrderDetailFormat(List<string> columns)
        {
            DerivativeOrderDetailFormat = columns.ToArray();
        }

        public static void SetDerivativeTradeDetailFormat(List<string> columns)
        {
            DerivativeTradeDetailFormat = columns.ToArray();
        }

        /// <summary>
        /// The details reports (order and trailing order details) requested for a span export, by
        /// report with the request id; a reply is taken as the export's when its id is the one
        /// held, and the entry goes once that download ends.
        /// </summary>
        private static Dictionary<ReportsName, String> SpanExportDict = new Dictionary<ReportsName, String>();

        public static bool IsSpanExportReport(ReportsName reportsName, string requestID)
        {
            lock (SpanExportDict)
            {
                return SpanExportDict.ContainsKey(reportsName) && SpanExportDict[reportsName] == requestID;
            }
        }

        public static void ExportSpanResetDownloadingStatus(ReportsName reportsName)
        {
            lock (SpanExportDict)
            {
                SpanExportDict.Remove(reportsName);
            }
        }

        /// <summary>
        /// A linear scan over the values, which is fine because there is at most one entry per
        /// report.
        /// </summary>
        public static bool IsReportReqExist(string requestID)
        {
            lock (LastRequestedDict)
            {
                foreach (var item in LastRequestedDict)
                {
                    if (item.Value == requestID)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Used to drop replies to requests that have been superseded.
        /// </summary>
        public static bool IsRptReqIDMatching(ReportsName reportsName, string requestID)
        {
            lock (LastRequestedDict)
            {

                // An empty table answers true for any report and ID, so a reply that arrives after
                // ClearLastReqDictionary is still accepted. Once any request is tracked, only the
                // latest ID stored for that report matches.
                if (LastRequestedDict.Count == 0)
                {
                    return true;
                }
                else if (LastRequestedDict.ContainsKey(reportsName))
                {
                    return LastRequestedDict[reportsName] == requestID;
                }
                return false;
            }
        }

        public static ReportsName GetReportName(string requestID)
        {
            lock (LastRequestedDict)
            {
                foreach (var item in LastRequestedDict)
                {
                    if (item.Value == requestID)
                    {
                        return item.Key;
                    }
                }
                // An unknown request ID falls back to NETPOSITION, so a caller cannot tell "not
                // found" from a real NETPOSITION request; check IsReportReqExist first if that
                // matters.
                return ReportsName.NETPOSITION;
            }
        }

        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="orderId"></param>
        public static void AddDetailsRptId(string requestID, string orderId)
        {
            lock (RptDetailsOrderDict)
            {
                RptDetailsOrderDict[requestID] = orderId;
            }

        }
        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        public static void RemoveDetailsRptId(string requestID)
        {
            lock (RptDetailsOrderDict)
            {
                if (RptDetailsOrderDict.ContainsKey(requestID))
                {
                    RptDetailsOrderDict.Remove(requestID);
                }
            }
        }
        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        public static string GetRptDetailsOrderId(string requestID)
        {
            string orderid = string.Empty;
            bool valueFOund = RptDetailsOrderDict.TryGetValue(requestID, out orderid);
            return orderid;
        }

        public static bool IsReportExist(ReportsName reportsName)
        {
            try
            {
                lock (LastRequestedDict)
                {
                    return LastRequestedDict.ContainsKey(reportsName);
                }

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("IsReportExist", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        public static bool IsContainsAnyReq()
        {
            lock (LastRequestedDict)
            {
                if (LastRequestedDict.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        public static void ClearLastReqDictionary()
        {
            try
            {
                lock (LastRequestedDict)
                {
                    LastRequestedDict.Clear();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("ClearLastReqDictionary", "Error" + e.Message + e.StackTrace);
            }
        }

        public static bool GetVisiblility(string orderStatus, string childStatus)
        {
            try
            {
                switch (orderStatus)
                {
                    case "STATUS_02":
                    case "STATUS_10":
                    case "STATUS_06":
                    case "STATUS_11":
                    case "STATUS_12":
                    case "STATUS_03":
                    case "STATUS_08":
                        return false;
                    case "STATUS_01":
                    case "STATUS_09":
                        return true;
                    case "STATUS_05":
                    case "STATUS_04":
                        switch (childStatus)
                        {
                            case "STATUS_01":
                            case "STATUS_02":
                            case "STATUS_10":
                            case "STATUS_09":
                            case "STATUS_08":
                            case "STATUS_07":
                            case "STATUS_13":
                                return true;
                            default:
                                return false;
                        }
                    default:
                        return true;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("GetVisiblility", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Reports without a tool window, including NC_COMMODITYCLOSEDPOS, return an empty key.
        /// </summary>
        public static string GetToolWindowKey(ReportsName rptType)
        {
            try
            {
                switch (rptType)
                {
                    case ReportsName.NetPosition:
                        return "netPositionToolWindowKey";
                    case ReportsName.BCNetPosition:
                        return "bcNetPositionToolWindowKey";
                    case ReportsName.DPSR:
                        return "dpsrToolWindowKey";
                    case ReportsName.DER:
                        return "derToolWindowKey";
                    case ReportsName.DeliveryInstruction:
                        return "deliveryInstructionToolWindowKey";
                    case ReportsName.LimitUtilized:
                        return "limitUtilizedToolWindowKey";
                    case ReportsName.NC_COMMODITYCLOSEDPOS:
                        return string.Empty;
                    case ReportsName.NC_SETTLEMENT_OBLIGATION:
                        return "ncSettlementObligationToolWindowKey";
                    case ReportsName.FO_SETTLEMENT_OBLIGATION:
                        return "foSettlementObligationToolWindowKey";
                    case ReportsName.MF_TRADEDETAILS:
                        return "mfTradeDetailsToolWindowKey";
                    case ReportsName.NC_TRADEDETAILS:
                        return "ncTradeDetailsToolWindowKey";
                    case ReportsName.FO_TRADEDETAILS:
                        return "foTradeDetailsToolWindowKey";
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("GetToolWindowKey", "Error" + e.Message + e.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Exact, case-sensitive names only; any other string falls back to NetPosition.
        /// </summary>
        public static ReportsName GetReportTypeEnum(string reportName)
        {
            switch (reportName)
            {
                case "NetPosition":
                    return ReportsName.NetPosition;
                case "BCNetPosition":
                    return ReportsName.BCNetPosition;
                case "DPSR":
                    return ReportsName.DPSR;
                case "LimitUtilized":
                    return ReportsName.LimitUtilized;
                case "NC_SETTLEMENT_OBLIGATION":
                    return ReportsName.NC_SETTLEMENT_OBLIGATION;
                case "FO_SETTLEMENT_OBLIGATION":
                    return ReportsName.FO_SETTLEMENT_OBLIGATION;
                case "NC_TRADEDETAILS":
                    return ReportsName.NC_TRADEDETAILS;
                case "MF_TRADEDETAILS":
                    return ReportsName.MF_TRADEDETAILS;
                case "DeliveryInstruction":
                    return ReportsName.DeliveryInstruction;
                case "DER":
                    return ReportsName.DER;
                case "FO_TRADEDETAILS":
                    return ReportsName.FO_TRADEDETAILS;
            }
            return ReportsName.NetPosition;
        }

        public static void RaiseOnGraphInvoke(object sender, string exchangeName, string scripCode)
        {
            try
            {
                // exchangeName must not be null or the length check throws; the catch then logs
                // the error and the graph is not raised.
                if (exchangeName.Length > 0 && scripCode != null && scripCode.Length > 0 && OnInvokeGraph != null)
                {
                    OnInvokeGraph(sender, exchangeName, scripCode);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("RaiseOnGraphInvoke", "Error" + e.Message + e.StackTrace);
            }
        }

        public static bool IsReportExistForCust(ReportsName reportType, string custId)
        {
            try
            {
                DataRow[] rows = null;
                if (reportType == ReportsName.NetPosition)
                {
                    if (RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Count > 0)
                    {
                        // Single quotes are doubled so the ID stays one literal in the DataTable
                        // filter expression. A null ID is treated as empty.
                        rows = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("CustomerId = '" + (custId ?? string.Empty).Replace("'", "''") + "'");
                    }
                }
                else if (reportType == ReportsName.DematHolding)
                {
                    if (RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Rows.Count > 0)
                    {
                        rows = RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Select("CustomerId = '" + (custId ?? string.Empty).Replace("'", "''") + "'");
                    }
                }
                else
                {
                    return false;
                }
                // An empty source table leaves rows null, which gives false.
                return rows != null && rows.Length != 0;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("IsReportExistForCust", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// To set and TO get the status of Report request Lock Status
        /// </summary>
        /// <param name="LockStatus"></param>
        public static void SetRptReqStatus(bool LockStatus)
        {
            try
            {
                lock (_ReportsToorReqLockObj)
                {
                    IsRptRequestLocked = LockStatus;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("SetRptReqStatus", "Error" + e.Message + e.StackTrace);
            }

        }

        /// <summary>
        /// To set and TO get the status of Report request Lock Status
        /// </summary>
        /// <returns></returns>
        public static bool IsRptRequestSend()
        {
            lock (_ReportsToorReqLockObj)
            {
                return IsRptRequestLocked;
            }
        }

        public static void GetFNOMTM_BPL(decimal mtm, decimal bpl)
        {
            if (OnUpdateFNOReportMTMBPL != null)
                OnUpdateFNOReportMTMBPL(mtm, bpl);
        }
        #endregion

        #region Administration report methods

        public static void ProcessGetLatestAdminDetails(ReportsName reportName, params string[] parameter)
        {
            try
            {
                // As in ProcessReportRequest, obligation and trade-detail reports are left to
                // their own request methods.
                if (reportName == Pelralix.TradeTiger.Global.ReportsName.NC_SETTLEMENT_OBLIGATION ||
                    reportName == Pelralix.TradeTiger.Global.ReportsName.FO_SETTLEMENT_OBLIGATION ||
                    reportName == Pelralix.TradeTiger.Global.ReportsName.FO_TRADEDETAILS ||
                    reportName == Pelralix.TradeTiger.Global.ReportsName.NC_TRADEDETAILS ||
                    reportName == Pelralix.TradeTiger.Global.ReportsName.MF_TRADEDETAILS)
                {
                    return;
                }
                else
                {
                    OrderReportHeader rptHeader = new OrderReportHeader();
                    string strRequestId = ((int)Constants.TradeRequestTranCode.Report).ToString() +
                                          Constants.PublishMessagingDetails.MessageLifeInSeconds;
                    string strpType = GetPType(reportName);
                    rptHeader.SessionID = Constants.SessionID.ToString();
                    rptHeader.TransCode = ((int)Constants.TradeRequestTranCode.Report).ToString();
                    rptHeader.RequestId = strRequestId;
                    rptHeader.CustomerId = "9934";
                    rptHeader.ServerId = Constants.PublishMessagingDetails.uiId;
                    rptHeader.StatusId = Constants.PublishMessagingDetails.iRqstStatusId;
                    rptHeader.ScripName = string.Empty;
                    rptHeader.ScripCode = "0";
                    DynaPreRequestHeader DynaRequest = new DynaPreRequestHeader();
                    DynaRequest.ORptHeader = rptHeader;
                    DynaRequest.InvokingUser = string.Empty;
                    DynaRequest.InvokingApp = string.Empty;
                    DynaRequest.RequestedBy = parameter.Length == 0 ? string.Empty : parameter[0];
                    DynaRequest.RqstDth = string.Empty;
                    DynaRequest.RespDth = string.Empty;
                    DynaRequest.NewClientId = strpType;

                    string strDetailsCustId = string.Empty;

                    switch (reportName)
                    {
                        case ReportsName.Surveillance:
                        case ReportsName.TickerTurnOver:
                        case ReportsName.NormalLimit:
                            strDetailsCustId = parameter.Length > 2 ? parameter[2] : string.Empty;
                            break;

                        default:
                            DynaRequest.ScripCode = parameter.Length > 2 ? parameter[2] : string.Empty;
                            break;
                    }

                    switch (reportName)
                    {
                        case ReportsName.Surveillance:
                        case ReportsName.TickerTurnOver:
                        case ReportsName.NormalLimit:
                        case ReportsName.CLIENTCODEMASTER:
                        case ReportsName.MULTIPLEUSER:
                            {
                                string strcustID = parameter.Length > 1 ? parameter[1] : string.Empty;
                                DynaRequest.ScripName = strcustID;
                                RptRequestCustIdDict[rptHeader.RequestId] = strcustID;
                                AddDetailsRptIdAdmin(rptHeader.RequestId, string.IsNullOrEmpty(strDetailsCustId) ? strcustID : strDetailsCustId);
                                break;
                            }

                        default:
                            DynaRequest.ScripName = string.Empty;
                            RptRequestCustIdDict[rptHeader.RequestId] = string.Empty;
                            RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(reportName, Constants.ReportStatus.Requested);
                            break;
                    }

                    RequestUtilityNew.ObjRequestUtilityNew.oAdminReqId.AddOrUpdate(rptHeader.RequestId, reportName);

                    // Admin requests go into LastRequestedAdminDict and oAdminReqId rather than
                    // the normal tracking, so their replies are matched by the admin checks only.
                    AddLastRequestedIDAdmin(rptHeader.RequestId, reportName);

                    GeneralEvents.RaiseNtfn(GeneralEvents.Reference, null,
                                            "Latest_Admin_Details RequestId :" + rptHeader.RequestId +
                                            " |RPT PType : " + strpType);

                    if (OnOrderReportRequest != null)
                        OnOrderReportRequest(Constants.TradeRequestTranCode.Report, DynaRequest.ToByteArray());
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + e.Message + e.StackTrace);
            }
        }

        #region Admin report request with req and Ids

        public static void AddLastRequestedIDAdmin(string requestID, ReportsName reportType)
        {
            lock (LastRequestedAdminDict)
            {
                // One ID per report, as in AddLastRequestedID; a repeat request for the same
                // report replaces the earlier admin ID.
                LastRequestedAdminDict[reportType] = requestID;
            }
        }

        public static void RemoveLastReportReqAdmin(ReportsName reportsName)
        {
            lock (LastRequestedAdminDict)
            {
                if (LastRequestedAdminDict.ContainsKey(reportsName))
                {
                    LastRequestedAdminDict.Remove(reportsName);
                }
            }
        }
        public static bool IsRptReqIDMatchingAdmin(ReportsName reportsName, string requestID)
        {
            lock (LastRequestedAdminDict)
            {

                // Unlike IsRptReqIDMatching, an empty admin table matches nothing, so admin
                // replies are accepted only while their request is still tracked.
                if (LastRequestedAdminDict.Count == 0)
                {
                    return false;
                }
                else if (LastRequestedAdminDict.ContainsKey(reportsName))
                {
                    return LastRequestedAdminDict[reportsName] == requestID;
                }
                return false;
            }

        }

        public static void RemoveLastReportReqAdmin(string requestID)
        {
            lock (LastRequestedAdminDict)
            {
                // Same pattern as the non-admin overload: remove the first matching entry, then
                // return at once so the changed dictionary is not enumerated further.
                foreach (var item in LastRequestedAdminDict)
                {
                    if (item.Value == requestID)
                    {
                        RemoveLastReportReqAdmin(item.Key);
                        return;
                    }
                }
            }
        }

        public static bool IsReportReqExistAdmin(string requestID)
        {
            lock (LastRequestedAdminDict)
            {
                foreach (var item in LastRequestedAdminDict)
                {
                    if (item.Value == requestID)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public static ReportsName GetReportNameAdmin(string requestID)
        {
            lock (LastRequestedAdminDict)
            {
                foreach (var item in LastRequestedAdminDict)
                {
                    if (item.Value == requestID)
                    {
                        return item.Key;
                    }
                }
                // Falls back to NETPOSITION when the ID is not tracked, just as GetReportName
                // does.
                return ReportsName.NETPOSITION;
            }
        }
        public static bool IsReportExistAdmin(ReportsName reportsName)
        {
            try
            {
                lock (LastRequestedAdminDict)
                {
                    return LastRequestedAdminDict.ContainsKey(reportsName);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("IsReportExist", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }
        #endregion

        #region Admin report detail id
        public static void AddDetailsRptIdAdmin(string requestID, string orderId)
        {
            lock (RptDetailsOrderAdminDict)
            {
                RptDetailsOrderAdminDict[requestID] = orderId;
            }

        }

        public static void RemoveDetailsRptIdAdmin(string requestID)
        {
            lock (RptDetailsOrderAdminDict)
            {
                if (RptDetailsOrderAdminDict.ContainsKey(requestID))
                {
                    RptDetailsOrderAdminDict.Remove(requestID);
                }

            }
        }
        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        public static string GetRptDetailsOrderIdAdmin(string requestID)
        {
            string orderid = string.Empty;
            bool valueFOund = RptDetailsOrderAdminDict.TryGetValue(requestID, out orderid);
            return orderid;
        }

        public static bool IsScripExistinNC(string scripName)
        {
            try
            {
                // Returns false while NC trading is off, without looking at the master. A null
                // name throws, and the catch returns false.
                return UserInfo.NCStatus != Constants.TradeStatus.Off ?
                    MarketData.ReverseNCScripMaster.ContainsKey(scripName.ToUpper())
                    : false;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        public static bool IsScripExistinBC(string scripName)
        {
            try
            {
                // Returns false while BC trading is off. A null name is caught and also gives
                // false.
                return UserInfo.BCStatus != Constants.TradeStatus.Off ?
                    MarketData.ReverseBCScripMaster.ContainsKey(scripName.ToUpper())
                    : false;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
