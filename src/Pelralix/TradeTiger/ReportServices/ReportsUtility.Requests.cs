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
    public partial class ReportsUtility
    {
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
    }
}
