/*
 * Turns an OrderReportHeader into an outgoing request and attaches callbacks for responses,
 * failures, server messages, status and connection changes. SendTradeRequest and SendRequest read
 * the header's tran code string, convert it to an enum and pick a TransCode/SubTransCode pair;
 * SendDftRequest then uses the sub code to choose a payload builder and a send call, while home
 * positions go through SendReportRequest. Header text is either parsed by ParseKeyValues into
 * pipe-separated key=value pairs or split into parts and passed on as a list. The static
 * constructor hands the five handlers to NFU.A() and JFU.A() on first use of the class, and
 * StartSession, StopSession, IsActive and IsRegistered act on that same JFU.A() object. Most
 * methods catch exceptions, pass them to WBU.A().A with a text from ADU.A, and return false or a
 * partial result instead of throwing.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.DFT;
    internal static class DftRequestDispatcher
    {
        /// <summary>
        /// This constructor runs once, before the first use of any member, so the handlers are
        /// attached before a send or StartSession can run. A failure while attaching is caught, so
        /// type initialization does not throw; handlers attached before the failure stay attached
        /// and the later ones are skipped.
        /// </summary>
        static DftRequestDispatcher()
        {
            try
            {
                NFU.A().OnResponse = OnResponse;
                // OnRequestFailed goes with NFU.A(), the same object whose OnResponse is set
                // above. The server message, status and connection handlers go with JFU.A(), the
                // object the session methods act on.
                MFU.A(NFU.A(), OnRequestFailed);
                LFU.A(JFU.A(), OnServerMessage);
                KFU.A(JFU.A(), OnStatusChanged);
                IFU.A(JFU.A(), OnConnectionChanged);
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(2047), ex);
            }
        }

        /// <summary>
        /// The header's tran code string must first pass the RFU.A(SFU.A(...)) check, and is then
        /// converted to TradeRequestTranCode. In each matched case a request is sent only when
        /// NDU.A on the header text is false; otherwise that case returns false. A code that
        /// converts but has no case returns true without sending anything. A failed check returns
        /// false. Any exception, including one raised during the conversion, ends in the catch and
        /// returns false.
        /// </summary>
        internal static bool SendTradeRequest(OrderReportHeader header, string requestId)
        {
            try
            {
                if (RFU.A(SFU.A(QFU.A(header))))
                {
                    // This conversion targets TradeRequestTranCode, while GetTransCodes converts
                    // the same kind of string to RequestTranCode; the two enums have separate case
                    // lists here.
                    var tradeCode = (Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode)PFU.A(REU.A(typeof(Constants.TradeRequestTranCode).TypeHandle), QFU.A(header));
                    switch (tradeCode) {
                        case Constants.TradeRequestTranCode.HomeEquityPositions:
                        case Constants.TradeRequestTranCode.HomeEquityPositionTS:
                        {
                            if (!NDU.A(OFU.A(header)))
                            {
                                // Home positions go through the report path rather than
                                // SendDftRequest. The report path's own result is returned as is.
                                return SendReportRequest(header, requestId);
                            }

                            return false;
                        }

                        case Constants.TradeRequestTranCode.EquityBackUpDetails:
                        {
                            if (!NDU.A(OFU.A(header)))
                            {
                                // SendDftRequest always returns false for EquityBackUpDetails, and
                                // this branch returns that result.
                                return SendDftRequest(header, requestId, TransCode.EquityDetails, SubTransCode.EquityBackUpDetails);
                            }

                            return false;
                        }

                        case Constants.TradeRequestTranCode.DPpwithoutRq:
                        {
                            if (!NDU.A(OFU.A(header)))
                            {
                                return SendDftRequest(header, requestId, TransCode.EquityDetails, SubTransCode.DoPosPrintWithoutQuality);
                            }

                            return false;
                        }

                        case Constants.TradeRequestTranCode.ScripMarginDetail:
                        {
                            if (!NDU.A(OFU.A(header)))
                            {
                                return SendDftRequest(header, requestId, TransCode.EquityDetails, SubTransCode.ScripMarginDetails);
                            }

                            return false;
                        }

                        case Constants.TradeRequestTranCode.BigtoInvest:
                        {
                            if (!NDU.A(OFU.A(header)))
                            {
                                return SendDftRequest(header, requestId, TransCode.EquityDetails, SubTransCode.BigToInvest);
                            }

                            return false;
                        }

                        case Constants.TradeRequestTranCode.BasicToDpCollateral:
                        {
                            if (!NDU.A(OFU.A(header)))
                            {
                                return SendDftRequest(header, requestId, TransCode.EquityDetails, SubTransCode.DpCollateralDetails);
                            }

                            return false;
                        }

                        // All ten of these codes share one path. Each is sent as TransCode.Reports
                        // with SubTransCode.SpanCalculatorHistory, so SendDftRequest builds a
                        // SpanCalculatorDFTReqStruct from the header's key=value text for every
                        // one of them.
                        case Constants.TradeRequestTranCode.MarginResult:
                        case Constants.TradeRequestTranCode.SpanCalculatorHistory:
                        case Constants.TradeRequestTranCode.SpanCalculator:
                        case Constants.TradeRequestTranCode.SpanCalcFund:
                        case Constants.TradeRequestTranCode.SpanCalculatorTS:
                        case Constants.TradeRequestTranCode.SpanMarginResult:
                        case Constants.TradeRequestTranCode.SpanCalcEquity:
                        case Constants.TradeRequestTranCode.SpanCalcCommodity:
                        case Constants.TradeRequestTranCode.SpanCalcCurrency:
                        case Constants.TradeRequestTranCode.SpanCalcFutureOption:
                        {
                            if (!NDU.A(OFU.A(header)))
                            {
                                return SendDftRequest(header, requestId, TransCode.Reports, SubTransCode.SpanCalculatorHistory);
                            }

                            return false;
                        }
                    }
                    
                    // This is reached only for a converted code that has no case above. True is
                    // returned even though nothing was sent.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1133), ex);
                return false;
            }
        }

        /// <summary>
        /// Unlike SendTradeRequest, this method rejects a null header, and a tran code for which
        /// NDU.A is true, before doing anything else. After the same RFU.A(SFU.A(...)) check,
        /// GetTransCodes turns the code into a pair and SendDftRequest's result is returned. For
        /// example, a code that converts to RequestTranCode.ModifyRequestTranCode becomes
        /// (OrderDetails, ModifyOrder). That pair is sent as a ChartRequestID.Form2 request with
        /// ChartIntervalType.Day.
        /// </summary>
        internal static bool SendRequest(OrderReportHeader header, string requestId)
        {
            try
            {
                if(header == null || NDU.A(QFU.A(header))) {
                    return false;
                }

                if (RFU.A(SFU.A(QFU.A(header))))
                {
                    Tuple<TransCode, SubTransCode> codes = GetTransCodes(QFU.A(header));
                    // A null pair means the code has no mapping or its conversion threw, so
                    // nothing is sent.
                    if (codes == null) {
                        return false;
                    }

                    // UFU.A and TFU.A take the TransCode and the SubTransCode out of the pair, in
                    // the order SendDftRequest expects.
                    return SendDftRequest(header, requestId, UFU.A(codes), TFU.A(codes));
                }

                return false;
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1188), ex);
                return false;
            }
        }

        /// <summary>
        /// Maps a RequestTranCode string to the pair that SendDftRequest switches on. Several
        /// request codes share one pair: for example, the three MarginPledge codes all become
        /// (OrderDetails, MarginPledgeDoPosPrintRequest). Unlisted codes, and any exception during
        /// the conversion, end at the final return null.
        /// </summary>
        private static Tuple<TransCode, SubTransCode> GetTransCodes(string tranCode)
        {
            try
            {
                var requestCode = (Pelralix.TradeTiger.Global.Constants.RequestTranCode)PFU.A(REU.A(typeof(Constants.RequestTranCode).TypeHandle), tranCode);
                switch (requestCode) {
                    case Constants.RequestTranCode.OrderPad:
                        return VFU.A(TransCode.PlaceOrder, SubTransCode.PlaceOrder);
                    case Constants.RequestTranCode.GTTOrder:
                        return VFU.A(TransCode.GTTOrder, SubTransCode.GTTOrderPlace);
                    case Constants.RequestTranCode.LerSlpr:
                        return VFU.A(TransCode.FutureOptionSpreadplan, SubTransCode.FutureOptionLerSlpr);
                    case Constants.RequestTranCode.EquityBackUpDetails:
                    case Constants.RequestTranCode.EquityBackUpDetailsTS:
                    case Constants.RequestTranCode.ModifyLongTermMessageRequest:
                    case Constants.RequestTranCode.CancelAllLongTermMessageRequest:
                        // These four request codes, including the two long-term message codes,
                        // share the limits-and-margins pair. In SendDftRequest that pair goes to
                        // IGU.A with the header text split into parts, not to LGU.A.
                        return VFU.A(TransCode.LimitsAndMargins, SubTransCode.EquityLimitsAndMargins);
                    case Constants.RequestTranCode.ModifyRequestTranCode:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.ModifyOrder);
                    case Constants.RequestTranCode.BestFiveMessage:
                        return VFU.A(TransCode.BestFiveNTouchlineHistory, SubTransCode.BestFiveInquiry);
                    case Constants.RequestTranCode.OrderPadConfirmation:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.OrderPadOrderConfirmation);
                    case Constants.RequestTranCode.OrderUpdate:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.EquityOrderUpdate);
                    case Constants.RequestTranCode.ModifyLongTermRequest:
                    case Constants.RequestTranCode.ModifyLongTermRequestTS:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.ModifyLongTermOrder);
                    case Constants.RequestTranCode.OneCancxlsUploadRequestTranCode:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.EquityOneCxlMsgRq);
                    case Constants.RequestTranCode.HomeEquityPositions:
                    case Constants.RequestTranCode.HomeEquityPositionTS:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.HomeEquityPositions);
                    case Constants.RequestTranCode.RMSfaPanChangeEntRequest:
                        return VFU.A(TransCode.Master, SubTransCode.UCCPanAssetClassAssociationWithAPID);
                    case Constants.RequestTranCode.ExchangeMessage:
                        return VFU.A(TransCode.ExchangeMessage, SubTransCode.ExchangeMessage);
                    // This MarginResult belongs to RequestTranCode and maps to ReportqueueResult.
                    // The MarginResult in SendTradeRequest belongs to TradeRequestTranCode and is
                    // sent with SpanCalculatorHistory instead.
                    case Constants.RequestTranCode.MarginResult:
                        return VFU.A(TransCode.Reports, SubTransCode.ReportqueueResult);
                    case Constants.RequestTranCode.ExposureCVT:
                    case Constants.RequestTranCode.ExposureCOM:
                        return VFU.A(TransCode.LimitsAndMargins, SubTransCode.ExposureCommVarDetails);
                    case Constants.RequestTranCode.LongtermMessage:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.LongtermHolding);
                    case Constants.RequestTranCode.RMSPanRemarkWSFC:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.PanAssetClassAssociation);
                    case Constants.RequestTranCode.PlaceLongTermMessageRequest:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.PlaceLongTermOrderWithoutBO);
                    case Constants.RequestTranCode.MarginPledgeScripDetail:
                    case Constants.RequestTranCode.MarginPledgeScripDetailForMetroScripAvailable:
                    case Constants.RequestTranCode.MarginPledgeScripDetailForMetroScripNotAvailable:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.MarginPledgeDoPosPrintRequest);
                    case Constants.RequestTranCode.LongTermOrderStatus:
                        return VFU.A(TransCode.LongTermOrder, SubTransCode.LongTermOrderStatus);
                    case Constants.RequestTranCode.RMSPanRemarkWD:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.PanwiseDpPendingWithdrawal);
                    case Constants.RequestTranCode.CancelLongTermMessageRequest:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.CancelLongTermOrder);
                    case Constants.RequestTranCode.NonsuspendListCTCL:
                        return VFU.A(TransCode.OrderDetails, SubTransCode.NonSurveillanceScripCTCLFlagListWithAlgoId);
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1287), ex);
            }

            return null;
        }

        /// <summary>
        /// Builds a report request from the header's key=value text. The report name is read from
        /// the value under the key ADU.A(1340) and converted by FGU.A. The request structure is
        /// built from the whole dictionary, and AGU.A(header) is attached to it. The send uses
        /// TransCode.EquityDetails with XFU.A(reportName) in the position where SendDftRequest
        /// passes the sub code. True is returned as soon as WFU.A returns, without looking at any
        /// response.
        /// </summary>
        private static bool SendReportRequest(OrderReportHeader header, string requestId)
        {
            try
            {
                Dictionary<string, string> values = ParseKeyValues(OFU.A(header));
                // When HGU.A gives zero for the parsed values, no report name is read and the
                // method returns false without sending.
                if (HGU.A(values) > 0)
                {
                    // The report name and the request body come from the same dictionary, so one
                    // header text supplies both.
                    ReportsName reportName = FGU.A(GGU.A(values, ADU.A(1340)));
                    ReportReqStructure request = EGU.A(values);
                    DGU.A(request, AGU.A(header));

                    var holdingRequest = CGU.A(ReportsName.EquityBackupDetails);
                    BGU.A(holdingRequest, ADU.A(1351));
                    ZFU.A(holdingRequest, AGU.A(header));
                    WFU.A(NFU.A(), TransCode.EquityDetails, request, YFU.A(), true, requestId, XFU.A(reportName), null, null);
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1366), ex);
                return false;
            }
        }

        /// <summary>
        /// The builder and send call are chosen from subCode alone. transCode is passed on
        /// unchanged to WFU.A and QGU.A but plays no part in the choice, and the LGU.A and IGU.A
        /// calls never receive it. Cases that return true do so once their send call has returned.
        /// Chart-form cases return LGU.A's own result. Cases that break, sub codes with no case,
        /// and any caught exception all reach the final return false.
        /// </summary>
        private static bool SendDftRequest(OrderReportHeader header, string requestId, TransCode transCode, SubTransCode subCode)
        {
            try
            {
                if (header == null)
                {
                    return false;
                }

                switch (subCode)
                {
                    // Unlike DpCollateralDetails, this case does not test for an empty parse. An
                    // empty dictionary still reaches WGU.A, and a request is sent.
                    case SubTransCode.SpanCalculatorHistory:
                        {
                            SpanCalculatorDFTReqStruct spanRequest = WGU.A(ParseKeyValues(OFU.A(header)));
                            VGU.A(spanRequest, AGU.A(header));
                            WFU.A(NFU.A(), transCode, spanRequest, YFU.A(), true, requestId, subCode, null, null);
                            return true;
                        }

                    case SubTransCode.ScripMarginDetails:
                        {
                            // ScripMarginDetails takes the raw header text rather than the parsed
                            // pairs, so UGU.A receives the pipe and equals characters as they
                            // stand.
                            ScripMarginDetailsReqStructure marginRequest = UGU.A(OFU.A(header));
                            WFU.A(NFU.A(), transCode, marginRequest, YFU.A(), true, requestId, subCode, null, null);
                            return true;
                        }

                    case SubTransCode.BigToInvest:
                        {
                            BigToInvestDFTReqStructure investRequest = TGU.A(ParseKeyValues(OFU.A(header)));
                            WFU.A(NFU.A(), transCode, investRequest, YFU.A(), true, requestId, subCode, null, null);
                            return true;
                        }

                    case SubTransCode.DoPosPrintWithoutQuality:
                        {
                            // This payload is built from no header data at all. QGU.A is called
                            // with false in the position where every other WFU.A and QGU.A send
                            // passes true.
                            DpsrDpDetailsReqStructure dpRequest = SGU.A();
                            QGU.A(NFU.A(), transCode, dpRequest, YFU.A(), false, requestId, subCode, null);
                            return true;
                        }

                    case SubTransCode.DpCollateralDetails:
                        {
                            Dictionary<string, string> values = ParseKeyValues(OFU.A(header));
                            // This is the only case here that parses the header and then checks
                            // the result. A text that yields zero from HGU.A returns false without
                            // sending.
                            if (HGU.A(values) == 0)
                            {
                                return false;
                            }

                            DpToMarginDftReqStructure collateralRequest = RGU.A(values);
                            QGU.A(NFU.A(), transCode, collateralRequest, YFU.A(), true, requestId, subCode, null);
                            return true;
                        }

                    case SubTransCode.EquityBackUpDetails: return false;
                    case SubTransCode.OrderPadOrderConfirmation:
                    case SubTransCode.EquityOrderUpdate:
                        {
                            // A null header text skips the split and reaches the break, so the
                            // method returns false.
                            if (OFU.A(header) != null)
                            {
                                // The header text is split on the characters of ADU.A(1415). Only
                                // the second part may be split further; the first part is kept
                                // unchanged.
                                string[] parts = JGU.A(OFU.A(header), KGU.A(ADU.A(1415)));
                                if (parts != null && parts.Length != 0)
                                {
                                    List<string> partList = parts.ToList();
                                    if (parts.Length > 1)
                                    {
                                        // When the second part contains ADU.A(1418), it is split
                                        // on that string's characters, and its first two pieces
                                        // are written at list positions 1 and 2 through OGU.A and
                                        // NGU.A. For example, with parts p0 and q, where q splits
                                        // into q0 and q1, positions 1 and 2 receive q0 and q1
                                        // before MGU.A converts the list. The request then goes
                                        // out as Form3 with Minute intervals.
                                        if (PGU.A(parts[1], ADU.A(1418)))
                                        {
                                            string[] subParts = JGU.A(parts[1], ADU.A(1418).ToArray());
                                            OGU.A(partList, 1, subParts[0]);
                                            NGU.A(partList, 2, subParts[1]);
                                            return LGU.A(NFU.A(), ChartRequestID.Form3, MGU.A(partList), requestId, ChartIntervalType.Minute, null, AGU.A(header));
                                        }
                                    }

                                    // Otherwise the unchanged parts go out as Form1 with Tick
                                    // intervals. This covers a single part, and a second part that
                                    // does not contain ADU.A(1418).
                                    return LGU.A(NFU.A(), ChartRequestID.Form1, MGU.A(partList), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                                }
                            }

                            break;
                        }

                    // The remaining chart cases share one shape. The header text, split on
                    // ADU.A(1415), goes straight to LGU.A with a fixed ChartRequestID, and LGU.A's
                    // result is returned. EquityOrderDetails and ModifyOrder both use Form2 and
                    // differ only in interval: ModifyOrder is the only case in this group that
                    // uses Day, and the others use Tick.
                    case SubTransCode.EquityOrderDetails:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form2, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.ModifyOrder:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form2, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Day, null, AGU.A(header));
                        }

                    case SubTransCode.LongtermHolding:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form16, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.PanwiseDpPendingWithdrawal:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form14, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.PlaceLongTermOrderWithoutBO:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form7, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.CancelLongTermOrder:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form15, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.ModifyLongTermOrder:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form9, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.EquityOneCxlMsgRq:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form8, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.HomeEquityPositions:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form12, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.MarginPledgeDoPosPrintRequest:
                        {
                            return LGU.A(NFU.A(), ChartRequestID.Form18, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, ChartIntervalType.Tick, null, AGU.A(header));
                        }

                    case SubTransCode.EquityLimitsAndMargins:
                        {
                            // The codes are fixed here and the last argument is an empty string.
                            // After IGU.A, the case breaks to the final return false.
                            IGU.A(NFU.A(), TransCode.LimitsAndMargins, SubTransCode.EquityLimitsAndMargins, JGU.A(OFU.A(header), KGU.A(ADU.A(1415))), requestId, AGU.A(header), "");
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1421), ex);
            }

            return false;
        }

        /// <summary>
        /// Turns text of the form key=value|key=value into a dictionary by splitting on '|' and
        /// then on '='. A piece with no '=' is dropped. If an exception occurs, for example on a
        /// null text, the dictionary from AHU.A is returned as filled up to that point instead of
        /// the exception propagating.
        /// </summary>
        internal static Dictionary<string, string> ParseKeyValues(string text)
        {
            Dictionary<string, string> values = AHU.A();
            try
            {
                foreach (string pair in JGU.A(text, new char[] { '|' }))
                {
                    string[] keyValue = JGU.A(pair, new char[] { '=' });
                    // ZGU.A tests the raw key, so a key already stored is skipped and its first
                    // value is kept. This holds for keys that YGU.A leaves unchanged.
                    if (!ZGU.A(values, keyValue[0]))
                    {
                        if (keyValue.Length > 1)
                        {
                            XGU.A(values, YGU.A(keyValue[0]), YGU.A(keyValue[1]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1458), ex);
            }

            return values;
        }

        /// <summary>
        /// Only keys that have a tracker from DHU.A lead to any action; other keys are ignored. The
        /// tracker's OriginalRequest is passed with true to BHU.A(CHU.A()).A. The error is passed
        /// on with a text built from the tracker's TCode and SubCode, not from the transCode and
        /// subCode arguments. There is no try block, so an exception here propagates to the caller.
        /// </summary>
        private static void OnRequestFailed(TransCode transCode, SubTransCode subCode, string requestKey, Exception error)
        {
            TrackerParams tracker = DHU.A(requestKey);
            if (tracker != null)
            {
                BHU.A(CHU.A()).A(tracker.OriginalRequest, true);
                WBU.A().A(CEU.A(ADU.A(1517), tracker.TCode.ToString(), ADU.A(1582), tracker.SubCode.ToString()), error);
            }
        }

        /// <summary>
        /// A response already marked as handled is dropped. Only unhandled responses are forwarded,
        /// with their key, to EHU.A on FHU.A().
        /// </summary>
        private static void OnResponse(bool handled, string requestKey, DFTWebResponse response)
        {
            try
            {
                if (!handled)
                {
                    EHU.A(FHU.A(), requestKey, response);
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1591), ex);
            }
        }

        /// <summary>
        /// Acts on the same JFU.A() object the static constructor gave its handlers to, and only
        /// when HHU.A() is true. When HHU.A() is false nothing happens and no error is raised.
        /// </summary>
        internal static void StartSession()
        {
            try
            {
                if (HHU.A())
                {
                    GHU.A(JFU.A());
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1648), ex);
            }
        }

        /// <summary>
        /// Uses the same HHU.A() gate as StartSession, but calls IHU.A in place of GHU.A.
        /// </summary>
        internal static void StopSession()
        {
            try
            {
                if (HHU.A())
                {
                    IHU.A(JFU.A());
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1719), ex);
            }
        }

        /// <summary>
        /// Read straight from JFU.A() with no try block, so an exception here reaches the caller,
        /// unlike in the session methods. IsRegistered below works the same way.
        /// </summary>
        internal static bool IsActive
        {
            get { return JHU.A(JFU.A()); }
        }

        internal static bool IsRegistered(string key)
        {
            return KHU.A(JFU.A(), key);
        }
        /// <summary>
        /// Messages are routed by origin. TRADETIGER text goes to the object from LHU.A(CHU.A()),
        /// and RISKSERVER text goes to the object from BHU.A(CHU.A()), which is the same object
        /// used by OnRequestFailed and on disconnect. Any other server value is ignored.
        /// </summary>
        private static void OnServerMessage(Constants.Server server, string message)
        {
            try
            {
                if (server == Constants.Server.TRADETIGER)
                {
                    LHU.A(CHU.A()).D(message);
                }
                else if (server == Constants.Server.RISKSERVER)
                {
                    BHU.A(CHU.A()).C(message);
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1796), ex);
            }
        }

        /// <summary>
        /// A null brush selects the MHU.A call that takes only the status text, so a status can
        /// arrive without a brush and still be passed on.
        /// </summary>
        private static void OnStatusChanged(string status, Brush brush)
        {
            try
            {
                if (brush != null)
                {
                    NHU.A(status, brush);
                }
                else
                {
                    MHU.A(status);
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1883), ex);
            }
        }

        /// <summary>
        /// On connect, only CHU.A().EC() runs. On disconnect, CounterTSDisconnected is set to 1
        /// rather than incremented, so each disconnect writes 1 again. The primary clients held by
        /// the BHU.A and LHU.A objects are then each passed with true to PHU.A and OHU.A.
        /// </summary>
        private static void OnConnectionChanged(bool connected)
        {
            try
            {
                if (connected)
                {
                    CHU.A().EC();
                }
                else
                {
                    QHU.A().CounterTSDisconnected = 1;
                    PHU.A(BHU.A(CHU.A()).PrimSClient, true);
                    OHU.A(LHU.A(CHU.A()).PrimClient, true);
                }
            }
            catch (Exception ex)
            {
                WBU.A().A(ADU.A(1966), ex);
            }
        }
    }
}
