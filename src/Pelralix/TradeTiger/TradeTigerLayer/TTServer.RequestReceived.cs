/*
 * Turns a raw order request from the streamer into a routed pre-request header and forwards it on
 * the order channel. OnRequestReceived decodes the bytes with OrderUtils and fills an
 * OrderReportHeader with fixed session fields. It then picks the exchange ID, target ID, Eid_500
 * and sometimes Eid_1791 from the message type, the broker's capability and the sign of the client
 * code. GetBlockedSameMsgTypeOrder rejects a second order of the same message type within ten
 * seconds, using ReqContractTimeDict as per-type last-seen state. Accepted requests are recorded
 * in AuthClients and in the oReqId map of QueryStatics, with the chosen response name, before
 * OnDataRequest is raised; invalid ones get an error message and are marked processed.
 */
using System;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using GeneralEvents = Pelralix.TradeTiger.Global.GeneralEvents;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Handles Request from Streamer..
        /// </summary>
        /// <param name="byteArray"> Byte array..</param>
        private void OnRequestReceived(byte[] byteArray)
        {
            // Any exception from decoding, the client-code conversion or sending ends in the outer
            // catch and is only logged through Constants.Logger, so this method never throws back
            // to its caller.
            try
            {
                APILogger.Instance.Info("OnRequestReceivedTrigger");
                // Every later step reads MessageType, RequestId, ClientCode and the IA address
                // fields from this decoded object.
                ReportRequest orderRequest = OrderUtils.ToOrderRequest(byteArray);

                // Created before the switch so the cases can set Eid_500 and Eid_1791 on it; its
                // other fields are filled only after the request passes validation and the
                // duplicate check.
                DynaPreRequestHeader dynaHeader = ObjectFactory.CreateDynaPreRequestHeader();

                OrderReportHeader oReqHead = ObjectFactory.CreateOrderReportHeader();
                {
                    // The surrounding braces are a plain block, not an object initializer; these
                    // values are the same for every message type, and only ExchangeID and
                    // TargetCompID are changed by the switch.
                    oReqHead.SessionId = Constants.SessionID.ToString();
                    oReqHead.ClientVersion = "140";
                    oReqHead.RecipientCompID = "Alpha";
                    oReqHead.SenderCompID = "Alpha";
                    oReqHead.IPAddress = "";
                    oReqHead.MiscInfo = "EQ";
                }

                // Holds the response name picked by the switch and is stored against the request
                // in oReqId; a message type that matches no case leaves it empty.
                var response = string.Empty;

                // A request that fails IsValidRequest skips routing and goes straight to the error
                // branch at the end.
                if (IsValidRequest(orderRequest.RequestId, orderRequest.ClientCode))
                {
                    // Each case sets ExchangeID and a TargetCompID made of the exchange ID, a
                    // segment tag, the literal 4291 and the message type, plus Eid_500 and the
                    // response name. An unlisted message type matches no case and leaves the
                    // header as built above.
                    switch (orderRequest.MessageType)
                    {
                        // For franchise users the sign of the client code chooses the route. A
                        // positive code uses exchange 1844 and Eid_500 9012; zero or below uses
                        // 1880 and 901, the same as every non-franchise user. Example: a franchise
                        // user with client code 25 gets TargetCompID "1844" + "EQ" + "4291" + "31"
                        // = 1844EQ429131.
                        case 31:
                            if (BrokersData.Reference.Capablity == Constants.User.Franchise)
                            {
                                // Convert.ToInt32 throws on a client code that is not a number,
                                // which skips the rest of processing and lands in the outer catch;
                                // the same applies to every such check below.
                                if (Convert.ToInt32(orderRequest.ClientCode) > 0)
                                {
                                    oReqHead.ExchangeID = "1844";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1844", "EQ", 31);
                                    dynaHeader.Eid_500 = "9012";
                                }
                                else
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 31);
                                    dynaHeader.Eid_500 = "901";
                                }
                            }
                            else
                            {
                                oReqHead.ExchangeID = "1880";
                                oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 31);
                                dynaHeader.Eid_500 = "901";
                            }

                            response = "RespAddEqPlaceOrder";
                            break;

                        // Same franchise and client-code split as type 31 but with the NRI tag. A
                        // positive franchise code gets ExchangeID 1853 and Eid_500 9032 with
                        // TargetCompID 1844NRI429141; every other case uses 1880, 1880NRI429141
                        // and 903.
                        case 41:
                            if (BrokersData.Reference.Capablity == Constants.User.Franchise)
                            {
                                if (Convert.ToInt32(orderRequest.ClientCode) > 0)
                                {
                                    oReqHead.ExchangeID = "1853";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1844", "NRI", 41);
                                    dynaHeader.Eid_500 = "9032";
                                }
                                else
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "NRI", 41);
                                    dynaHeader.Eid_500 = "903";
                                }
                            }
                            else
                            {
                                oReqHead.ExchangeID = "1880";
                                oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "NRI", 41);
                                dynaHeader.Eid_500 = "903";
                            }

                            response = "RespNRIEqPlaceOrder";
                            break;

                        // All three branches assign identical values, so neither capability nor
                        // client code changes the outcome for this type: ExchangeID 1880,
                        // TargetCompID 1880EQ429132, Eid_500 905.
                        case 32:
                            if (BrokersData.Reference.Capablity == Constants.User.Franchise)
                            {
                                if (Convert.ToInt32(orderRequest.ClientCode) > 0)
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 32);
                                    dynaHeader.Eid_500 = "905";
                                }
                                else
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 32);
                                    dynaHeader.Eid_500 = "905";
                                }
                            }
                            else
                            {
                                oReqHead.ExchangeID = "1880";
                                oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 32);
                                dynaHeader.Eid_500 = "905";
                            }

                            response = "RespModifyEqOrder";
                            break;

                        // Only a franchise user whose client code is zero or below is diverted
                        // here: a GeneralMessage asking for the client code is built and logged,
                        // and the break leaves the switch before the cancel values below are set.
                        case 36:
                            if (BrokersData.Reference.Capablity == Constants.User.Franchise)
                            {
                                if (Convert.ToInt32(orderRequest.ClientCode) <= 0)
                                {
                                    GeneralMessage msg = ObjectFactory.CreateGeneralMessage();
                                    msg.Category = 99;
                                    msg.InfoCode = 36;
                                    msg.Description = "Input Client Code";
                                    APILogger.Instance.Info("GeneralMessage : " + GlobalUtils.Serialize(msg));
                                    break;
                                }
                            }

                            // Reached by every non-franchise user and by franchise users with a
                            // positive client code.
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 36);
                            dynaHeader.Eid_500 = "902";
                            response = "RespCancelEqOrder";
                            break;

                        // A positive franchise code gets ExchangeID 1855 and Eid_500 9042; every
                        // other case uses ExchangeID 1880 and 904. TargetCompID starts with 1855
                        // in all three branches, giving 1855NRI429142.
                        case 42:
                            if (BrokersData.Reference.Capablity == Constants.User.Franchise)
                            {
                                if (Convert.ToInt32(orderRequest.ClientCode) > 0)
                                {
                                    oReqHead.ExchangeID = "1855";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1855", "NRI", 42);
                                    dynaHeader.Eid_500 = "9042";
                                }
                                else
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1855", "NRI", 42);
                                    dynaHeader.Eid_500 = "904";
                                }
                            }
                            else
                            {
                                oReqHead.ExchangeID = "1880";
                                oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1855", "NRI", 42);
                                dynaHeader.Eid_500 = "904";
                            }

                            response = "RespNRIEqCancelOrder";
                            break;

                        // From here through type 48 no case looks at capability or client code;
                        // all of them always route to exchange 1880.
                        case 33:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 33);
                            dynaHeader.Eid_500 = "9014";
                            response = "RespCartEqPlaceOrder";
                            break;

                        // Unlike types 33 and 34, the NRI and SW cart cases also set Eid_1791 to a
                        // tag on the pre-request header.
                        case 43:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "NRI", 43);
                            dynaHeader.Eid_500 = "9033";
                            dynaHeader.Eid_1791 = "RMS";
                            response = "RespCartNRIEqPlaceOrder";
                            break;

                        case 34:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 34);
                            dynaHeader.Eid_500 = "9015";
                            response = "RespCartModifyEqOrder";
                            break;

                        case 44:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "NRI", 44);
                            dynaHeader.Eid_500 = "9016";
                            dynaHeader.Eid_1791 = "RMS";
                            response = "RespCartNRIEqCancelOrder";
                            break;

                        // Types 50 to 53 and 45 to 48 come in pairs that share one Eid_1791 tag:
                        // the first of each pair uses Eid_500 9033 and RespCartNRIEqPlaceOrder,
                        // the second 9016 and RespCartNRIEqCancelOrder, the same pair of values as
                        // types 43 and 44.
                        case 50:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SW", 50);
                            dynaHeader.Eid_500 = "9033";
                            dynaHeader.Eid_1791 = "RMS_EID";
                            response = "RespCartNRIEqPlaceOrder";
                            break;

                        case 51:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SW", 51);
                            dynaHeader.Eid_500 = "9016";
                            dynaHeader.Eid_1791 = "RMS_EID";
                            response = "RespCartNRIEqCancelOrder";
                            break;

                        case 52:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SW", 52);
                            dynaHeader.Eid_500 = "9033";
                            dynaHeader.Eid_1791 = "BTSTDELV";
                            response = "RespCartNRIEqPlaceOrder";
                            break;

                        case 53:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SW", 53);
                            dynaHeader.Eid_500 = "9016";
                            dynaHeader.Eid_1791 = "BTSTDELV";
                            response = "RespCartNRIEqCancelOrder";
                            break;

                        case 45:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SW", 45);
                            dynaHeader.Eid_500 = "9033";
                            dynaHeader.Eid_1791 = "DEL";
                            response = "RespCartNRIEqPlaceOrder";
                            break;

                        case 46:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SW", 46);
                            dynaHeader.Eid_500 = "9016";
                            dynaHeader.Eid_1791 = "DEL";
                            response = "RespCartNRIEqCancelOrder";
                            break;

                        // Only types 47 and 48 use the SWIA segment tag, giving TargetCompID
                        // 1880SWIA429147 for this case.
                        case 47:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SWIA", 47);
                            dynaHeader.Eid_500 = "9033";
                            dynaHeader.Eid_1791 = "IA";
                            response = "RespCartNRIEqPlaceOrder";
                            break;

                        case 48:
                            oReqHead.ExchangeID = "1880";
                            oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "SWIA", 48);
                            dynaHeader.Eid_500 = "9016";
                            dynaHeader.Eid_1791 = "IA";
                            response = "RespCartNRIEqCancelOrder";
                            break;

                        // The capability test is the reverse of the order cases above: only a
                        // non-franchise user with a positive client code goes to 1880, Eid_500
                        // 9079 and RespMarginRequiredOrd. Franchise users and non-positive codes
                        // all get 1849, 9072 and RespCartEqMarMarginOrd.
                        case 35:
                            if (BrokersData.Reference.Capablity != Constants.User.Franchise)
                            {
                                if (Convert.ToInt32(orderRequest.ClientCode) > 0)
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "EQ", 35);
                                    dynaHeader.Eid_500 = "9079";
                                    response = "RespMarginRequiredOrd";
                                }
                                else
                                {
                                    oReqHead.ExchangeID = "1849";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1849", "EQ", 35);
                                    dynaHeader.Eid_500 = "9072";
                                    response = "RespCartEqMarMarginOrd";
                                }
                            }
                            else
                            {
                                oReqHead.ExchangeID = "1849";
                                oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1849", "EQ", 35);
                                dynaHeader.Eid_500 = "9072";
                                response = "RespCartEqMarMarginOrd";
                            }

                            break;

                        // Same split as type 35 with the NRI tag: a non-franchise user with a
                        // positive code gets 1880, 9073 and RespMarginRequiredOrdLimt; everyone
                        // else gets 1859, 9074 and RespCartEqMarMarginOrd.
                        case 49:
                            if (BrokersData.Reference.Capablity != Constants.User.Franchise)
                            {
                                if (Convert.ToInt32(orderRequest.ClientCode) > 0)
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "NRI", 49);
                                    dynaHeader.Eid_500 = "9073";
                                    response = "RespMarginRequiredOrdLimt";
                                }
                                else
                                {
                                    oReqHead.ExchangeID = "1859";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1859", "NRI", 49);
                                    dynaHeader.Eid_500 = "9074";
                                    response = "RespCartEqMarMarginOrd";
                                }
                            }
                            else
                            {
                                oReqHead.ExchangeID = "1859";
                                oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1859", "NRI", 49);
                                dynaHeader.Eid_500 = "9074";
                                response = "RespCartEqMarMarginOrd";
                            }

                            break;

                        // Same split again with the TOL tag. The fallback shares exchange 1859 and
                        // RespCartEqMarMarginOrd with type 49 but uses Eid_500 1012, e.g.
                        // TargetCompID 1859TOL429154; the positive non-franchise route uses 1880
                        // and 1010.
                        case 54:
                            if (BrokersData.Reference.Capablity != Constants.User.Franchise)
                            {
                                if (Convert.ToInt32(orderRequest.ClientCode) > 0)
                                {
                                    oReqHead.ExchangeID = "1880";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1880", "TOL", 54);
                                    dynaHeader.Eid_500 = "1010";
                                    response = "RespMarginRequiredOrdLimtTolerence";
                                }
                                else
                                {
                                    oReqHead.ExchangeID = "1859";
                                    oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1859", "TOL", 54);
                                    dynaHeader.Eid_500 = "1012";
                                    response = "RespCartEqMarMarginOrd";
                                }
                            }
                            else
                            {
                                oReqHead.ExchangeID = "1859";
                                oReqHead.TargetCompID = string.Format("{0}{1}4291{2}", "1859", "TOL", 54);
                                dynaHeader.Eid_500 = "1012";
                                response = "RespCartEqMarMarginOrd";
                            }

                            break;
                    }

                    // The duplicate check runs after the route is chosen but before anything is
                    // attached or recorded, so a rejected order leaves AuthClients and oReqId
                    // unchanged.
                    try
                    {
                        // A blocked order gets an error message naming its message type, and the
                        // method returns without sending it.
                        if (GetBlockedSameMsgTypeOrder(orderRequest.MessageType))
                        {
                            SendErrorMessage(orderRequest.MessageType, "Same Message Type Order Received within 10 sec : [" + orderRequest.MessageType + "] - Order Rejected.");
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // If the check throws, only an exception event is raised, and the order
                        // goes on as if it were not blocked.
                        GeneralEvents.Reference.RaiseTTBizException(this, "Exception occured on WeakOrder");
                    }

                    // Request fields are copied onto the pre-request header only now;
                    // ClientInternalID receives the same client code as ClientCode.
                    dynaHeader.OrderReportHeader = oReqHead;
                    dynaHeader.ClientCode = orderRequest.ClientCode;
                    dynaHeader.ClientInternalID = orderRequest.ClientCode;
                    dynaHeader.RequestID = orderRequest.RequestId;
                    dynaHeader.IA_SrcIP = orderRequest.IA_IP;
                    dynaHeader.IA_SrcPort = orderRequest.IA_Port;
                    dynaHeader.DataBodyHandle = orderRequest.Message;

                    // Both records are made before OnDataRequest, so they already exist when the
                    // order is handed on; the oReqId entry pairs the request key with the response
                    // name chosen in the switch.
                    AuthClients.Add(oReqHead.RequestID);
                    QueryStatics.Reference.oReqId.Add(oReqHead.RequestID, response);
                    // The whole pre-request header is turned into a string with ToString and
                    // passed on under the ORDER channel constant.
                    OnDataRequest(this, Constants.Server.ORDER, dynaHeader.ToString());
                    APILogger.Instance.Info("Sending SubscriptionMessage from Server | " + orderRequest + "_" + dynaHeader.DataString + " | " + dynaHeader.HeaderString);

                    // Tracking runs only when reporting is on and a tracker exists; the else binds
                    // to the inner if, so IsDetail chooses between the header data string and a
                    // serialized copy of the decoded request.
                    if (APISettings.Reference.IsReport && APITracker.Reference != null)
                        if (APISettings.Reference.IsDetail)
                            APITracker.Reference.SentData(orderRequest + "_" + dynaHeader.DataString);
                        else
                            APITracker.Reference.SentData(GlobalUtils.Serialize(orderRequest));
                }
                else
                {
                    // An invalid request gets an error message for its message type and an
                    // application error event, and is marked processed by its request ID.
                    SendErrorMessage(orderRequest.MessageType, "Wrong Order Request Received");

                    GeneralEvents.Reference.RaiseTTApplicationError(this, "Wrong Order Request Received");
                    SetRequestProcessed(orderRequest.RequestId);
                }
            }
            catch (Exception ex)
            {
                Constants.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Returns true when an order of the same message type was let through less than ten
        /// seconds ago. Only calls that are not blocked store the current time, so a blocked
        /// attempt does not extend the window: after an order passes at t=0, a repeat at t=7 is
        /// blocked and one at t=11 passes and becomes the new reference.
        /// </summary>
        private bool GetBlockedSameMsgTypeOrder(short messageType)
        {
            try
            {
                if (ReqContractTimeDict.ContainsKey(messageType))
                {
                    TimeSpan interval = DateTime.Now - ReqContractTimeDict[messageType];
                    if (interval.TotalSeconds < 10d)
                        return true;
                }

                // The indexer adds or overwrites the entry, so the first order of a message type
                // is recorded here and is never blocked.
                ReqContractTimeDict[messageType] = DateTime.Now;
                return false;
            }
            catch (Exception ex)
            {
                // On any error the order is reported as not blocked, so it is still sent.
                GeneralEvents.Reference.RaiseTTBizException(this, "Exception occured on Block same MessageType : " + ex);
                return false;
            }
        }
    }
}
