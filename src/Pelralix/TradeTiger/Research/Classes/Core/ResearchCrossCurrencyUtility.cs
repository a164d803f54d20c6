/*
 * Builds the request strings sent for a cross-currency advanced research call, one method for
 * opening the call and one for closing it. Each method first serialises a header (an
 * OrderReportHeader wrapped in a MessengerHeader) into text once. Then, for each research order,
 * it serialises a ResearchResponse and adds header text plus that single response as one string in
 * the result. The open method walks the orders twice, first with overall figures and then with Mtm
 * figures, so it yields up to twice as many strings as there are orders; the close method yields
 * one per order. Null or empty input, and any failure outside the per-order loop, are logged
 * through GeneralEvents and give null.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research.Classes.Core
{
    /// <summary>
    /// class process all the Query request related to CrossCurrency Advanced Research
    /// </summary>
    public class ResearchCrossCurrencyUtility
    {
        /// <summary>
        /// The private constructor stops other code from creating instances, so the static field
        /// below is the only one; both query methods are static and use no instance state.
        /// </summary>
        private ResearchCrossCurrencyUtility()
        { }

        /// <summary>
        /// Created once when the type is initialised and exposed through Reference; it has no
        /// fields, so callers share nothing through it.
        /// </summary>
        private static readonly ResearchCrossCurrencyUtility Instance = new ResearchCrossCurrencyUtility();

        /// <summary>
        /// return class Instance
        /// </summary>
        public static ResearchCrossCurrencyUtility Reference
        {
            get { return Instance; }
        }

        /// <summary>
        /// It will populate query to be executed at open .
        /// </summary>
        public static ObservableCollection<string> PopulateNewResearchCrossCurrencyCallQuery(AdvancedResearchCall objResCallInfo)
        {
            // A null call, a null order list or an empty order list each return null rather than
            // an empty collection; the empty check also keeps ResearchOrders[0] below in range.
            if (objResCallInfo == null) return null;
            if (objResCallInfo.ResearchOrders == null) return null;

            if (objResCallInfo.ResearchOrders.Count == 0) return null;

            var objList = new ObservableCollection<string>();

            try
            {
                // strRMSCode is resolved once below and used both in the header's Parameter1 and
                // as every response's CallbackStatus.
                int intCntr;
                string strRMSCode;
                var objReqQuery = new StringBuilder();
                var objRRequest = new OrderReportHeader();
                objRRequest.SessionID = Constants.SessionID.ToString();
                objRRequest.RequestType = ((int)ResearchRequestType.ODMIS).ToString();
                // Only the first order's account code is appended, so with several orders the
                // header RequestID names the first account alone.
                objRRequest.RequestID = ((int)ResearchRequestType.ODMIS).ToString() + objResCallInfo.ResearchOrders[0].AccountCode;
                objRRequest.Parameter1 = Constants.API_USERID;
                objRRequest.Parameter2 = Constants.API_USERNAME;
                objRRequest.Parameter3 = Constants.API_USERNAME;
                objRRequest.Parameter4 = string.Empty;
                objRRequest.Parameter5 = Constants.API_PASSWORD;
                var objRMessage = new MessengerHeader();
                objRMessage.OrderReportHeader = objRRequest;
                objRMessage.EventLog = Constants.ORDER_EVENT_LOG;

                // The message-level RequestID is the bare request type number, without the account
                // code suffix the inner header carries.
                objRMessage.RequestID = ((int)ResearchRequestType.ODMIS).ToString();

                try
                {
                    // When this check returns true, NO_BAN is used and a missing-date event is
                    // logged; otherwise the RMS code is derived from the same upgrade date. Any
                    // exception in either branch falls into the catch, which also uses NO_BAN, so
                    // strRMSCode is always set before the loop reads it.
                    if (APIVersion.CheckVersionUpgradeDateAvailability(APIVersion.GetVersionUpgradeDate()))
                    {
                        strRMSCode = Constants.NO_BAN;
                        GeneralEvents.Reference.AddUnprocessNewExceptionEvent(null, "No ASM information available. (Version Upgrade Date Missing)");
                    }
                    else
                    {
                        strRMSCode = APIVersion.GetCurrentRMSCode(APIVersion.GetVersionUpgradeDate());
                    }
                }
                catch (Exception)
                {
                    strRMSCode = Constants.NO_BAN;
                    GeneralEvents.Reference.AddUnprocessNewExceptionEvent(null, "No ASM information available.");
                }

                // Joins three values with COLUMN_DELIMETER. For example, session S, segment X and
                // code C give S, delimiter, X, delimiter, C.
                objRMessage.Parameter1 = string.Concat(objRRequest.SessionID, Constants.COLUMN_DELIMETER, objResCallInfo.ExchangeSegment.ToString(), Constants.COLUMN_DELIMETER,
                    strRMSCode);

                objRMessage.Parameter2 = Constants.API_USERID;
                objRMessage.Parameter3 = Constants.API_USERNAME;
                objRMessage.Parameter4 = Constants.EMPTY_COUNT;
                objRMessage.Parameter5 = string.Empty;
                objRMessage.Parameter6 = Constants.IS_BINARY_FALSE;
                objRMessage.Parameter7 = objResCallInfo.ScripCode;
                objRMessage.Parameter8 = Constants.IS_BINARY_FALSE;
                objRMessage.Parameter9 = Constants.API_PROCESS_TYPE;
                objRMessage.Parameter10 = Constants.API_PROCESS_TYPE;
                objRMessage.Parameter11 = string.Empty;
                objRMessage.Parameter12 = string.Empty;

                // The header is turned into text here, once. Each query below reads objReqQuery,
                // so changing objRMessage after this line would not reach the output.
                objReqQuery.Append(objRMessage.ToString());

                var objStringBuilder1 = new StringBuilder();
                var objStringBuilder2 = new StringBuilder();

                //loop for Overall and Mtm
                for (intCntr = 0; intCntr < 2; intCntr++)
                {
                    // Orders are visited in list order within each pass, so for orders A and B the
                    // result is A overall, B overall, A Mtm, B Mtm.
                    foreach (var objRBase in objResCallInfo.ResearchOrders)
                    {
                        try
                        {
                            var objRResponse = new ResearchResponse();

                            // These fields are the same in both passes. CallbackStatus takes the
                            // RMS code resolved above, not the call's own CallbackStatus, which
                            // the close method uses.
                            objRResponse.PurchaseDate = Constants.GetDefaultValue();
                            objRResponse.PurchaseTime = Constants.GetDefaultValue();
                            objRResponse.LocationCode1 = string.Empty;
                            objRResponse.ScripToken = objResCallInfo.ScripToken;
                            objRResponse.ScripCode = objResCallInfo.ScripCode;
                            objRResponse.ExchangeSegment = objResCallInfo.ExchangeSegment.ToString();
                            objRResponse.CallQueryID = objResCallInfo.CallQueryID;
                            objRResponse.CallbackStatus = strRMSCode;
                            objRResponse.CallbackErrorNumber = objResCallInfo.CallbackErrorNumber;
                            objRResponse.ResearchResponseType = objResCallInfo.ResearchResponseType;
                            objRResponse.Description = string.Empty;
                            objRResponse.AccountCode = Convert.ToString(objRBase.AccountCode);
                            objRResponse.ParticipantType = objRBase.ParticipantType;
                            objRResponse.PositionType = Constants.POSITION_TYPE_OPEN;
                            objRResponse.LocationCode2 = string.Empty;
                            objRResponse.LocationDescription = string.Empty;
                            objRResponse.CloseCallStatus = ResearchUtility.CloseCallStatus.OP.ToString();
                            objRResponse.SelectionText = string.Empty;
                            objRResponse.IsPositionSquareOff = Constants.IS_BINARY_FALSE;

                            // The first pass copies the order's overall quantities, rates and
                            // values. BuyTradeValue is set to EMPTY_POSITION_VALUE instead of a
                            // value from the order.
                            if (intCntr == 0)
                            {
                                objRResponse.BuyOrderQuantity = objRBase.BuyOrderQuantity;
                                objRResponse.BuyTradeQuantity = objRBase.BuyTradeQuantity;
                                objRResponse.BuyTradeValue = Constants.EMPTY_POSITION_VALUE;
                                objRResponse.BuyAvgRate = objRBase.BuyAvgRate;
                                objRResponse.SellOrderQuantity = objRBase.SellOrderQuantity;
                                objRResponse.SellTradeQuantity = objRBase.SellTradeQuantity;
                                objRResponse.SellTradeValue = objRBase.SellTradeValue;
                                objRResponse.SellAvgRate = objRBase.SellAvgRate;
                                objRResponse.MtMValue = objRBase.MtMValue;
                                objRResponse.IsShortSellingStatus = Constants.IS_BINARY_FALSE;
                                objRResponse.PositionCategory = Constants.API_PROCESS_TYPE + objStringBuilder2.ToString();
                                objStringBuilder1.Append(objRResponse.ToString());
                            }
                            // The second pass fills the same response fields from the Mtm-prefixed
                            // order fields, with BuyTradeValue set to EMPTY_MTM_POSITION_VALUE.
                            if (intCntr == 1)
                            {
                                objRResponse.BuyOrderQuantity = objRBase.MtmBuyOrderQuantity;
                                objRResponse.BuyTradeQuantity = objRBase.MtmBuyTradeQuantity;
                                objRResponse.BuyTradeValue = Constants.EMPTY_MTM_POSITION_VALUE;
                                objRResponse.BuyAvgRate = objRBase.MtmBuyAvgRate;
                                objRResponse.SellOrderQuantity = objRBase.MtmSellOrderQuantity;
                                objRResponse.SellTradeQuantity = objRBase.MtmSellTradeQuantity;
                                objRResponse.SellTradeValue = objRBase.MtmSellTradeValue;
                                objRResponse.SellAvgRate = objRBase.MtmSellAvgRate;
                                objRResponse.MtMValue = objRBase.MtmMtmValue;
                                objRResponse.IsShortSellingStatus = Constants.IS_BINARY_FALSE;
                                objRResponse.PositionCategory = Constants.API_PROCESS_TYPE + objStringBuilder2.ToString();
                                objStringBuilder1.Append(objRResponse.ToString());
                            }

                            // Each string is the whole header text followed by exactly one
                            // serialised response.
                            objList.Add(objReqQuery.ToString() + objStringBuilder1.ToString());

                            // Clearing the builders means the next string carries only its own
                            // response; without this, responses from earlier orders would pile up
                            // in later strings.
                            objStringBuilder1.Remove(0, objStringBuilder1.Length);
                            objStringBuilder2.Remove(0, objStringBuilder2.Length);
                        }
                        catch (Exception objQueryException)
                        {
                            // A failing order is logged and skipped for this pass only, so the
                            // loop goes on with the next order and the other pass can still
                            // produce an entry for it.
                            GeneralEvents.Reference.AddUnprocessNewExceptionEvent(null, string.Concat("ResearchCrossCurrencyUtility.PopulateNewResearchCrossCurrencyCallQuery(Inner)",
                                objQueryException.Message, " : ", objQueryException.StackTrace));
                        }
                    }
                }

                // If every entry failed, null is returned instead of an empty collection.
                if (objList.Count > 0) return objList;

                return null;
            }
            catch (Exception objException)
            {
                // Failures outside the per-order catch, such as while building the header, are
                // logged here, and any strings already gathered are discarded.
                GeneralEvents.Reference.AddUnprocessNewExceptionEvent(null, string.Concat("ResearchCrossCurrencyUtility.PopulateNewResearchCrossCurrencyCallQuery",
                                                    objException.Message, " : ", objException.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// It will populate query to be executed at close .
        /// </summary>
        public static List<string> PopulateCloseResearchCrossCurrencyCallQuery(AdvancedResearchCall objResCallInfo)
        {
            // Same guards as the open method: null call, null list or empty list gives null, and
            // the empty check keeps ResearchOrders[0] in range.
            if (objResCallInfo == null) return null;
            if (objResCallInfo.ResearchOrders == null) return null;

            if (objResCallInfo.ResearchOrders.Count == 0) return null;

            var objList = new List<string>();
            try
            {
                bool blnHitAPI = false;
                var objReqQuery = new StringBuilder();

                var objRRequest = new OrderReportHeader();
                objRRequest.SessionID = Constants.SessionID.ToString();
                // The close path uses RTCLOSEADVRESEARCH for both request IDs. As in the open
                // method, only the first order's account code is appended to the header RequestID.
                objRRequest.RequestType = ((int)ResearchRequestType.RTCLOSEADVRESEARCH).ToString();
                objRRequest.RequestID = ((int)ResearchRequestType.RTCLOSEADVRESEARCH).ToString() + objResCallInfo.ResearchOrders[0].AccountCode;
                objRRequest.Parameter1 = Constants.API_USERID;
                objRRequest.Parameter2 = Constants.API_USERNAME;
                objRRequest.Parameter3 = Constants.API_USERNAME;
                objRRequest.Parameter4 = string.Empty;
                objRRequest.Parameter5 = Constants.API_PASSWORD;
                var objRMessage = new MessengerHeader();
                objRMessage.OrderReportHeader = objRRequest;
                objRMessage.EventLog = Constants.ORDER_EVENT_LOG;

                objRMessage.RequestID = ((int)ResearchRequestType.RTCLOSEADVRESEARCH).ToString();

                // The third part here is the raw version upgrade date, not an RMS code. There is
                // no try around it, so an exception there reaches the outer catch and the method
                // returns null.
                objRMessage.Parameter1 = string.Concat(objRRequest.SessionID, Constants.COLUMN_DELIMETER, objResCallInfo.ExchangeSegment.ToString(), Constants.COLUMN_DELIMETER,
                    APIVersion.GetVersionUpgradeDate());

                objRMessage.Parameter2 = Constants.API_USERID;
                objRMessage.Parameter3 = Constants.API_USERNAME;
                // Parameter4 carries the order count as text; for example, three orders give "3",
                // where the open method sends EMPTY_COUNT.
                objRMessage.Parameter4 = objResCallInfo.ResearchOrders.Count.ToString();
                objRMessage.Parameter5 = string.Empty;
                objRMessage.Parameter6 = Constants.IS_BINARY_FALSE;
                objRMessage.Parameter7 = objResCallInfo.ScripCode;
                objRMessage.Parameter8 = Constants.IS_BINARY_FALSE;
                objRMessage.Parameter9 = Constants.API_PROCESS_TYPE;
                objRMessage.Parameter10 = Constants.API_PROCESS_TYPE;
                objRMessage.Parameter11 = string.Empty;
                objRMessage.Parameter12 = string.Empty;

                objReqQuery.Append(objRMessage.ToString());

                var objStringBuilder = new StringBuilder();

                foreach (var objRBase in objResCallInfo.ResearchOrders)
                {
                    try
                    {
                        blnHitAPI = true;
                        var objRResponse = new ResearchResponse();

                        // Purchase date and time come from the call itself, LocationCode1 takes
                        // the default value, and CallbackStatus is the call's own status.
                        objRResponse.PurchaseDate = objResCallInfo.PurchaseDate;
                        objRResponse.PurchaseTime = objResCallInfo.PurchaseTime;
                        objRResponse.LocationCode1 = Constants.GetDefaultValue();
                        objRResponse.ScripToken = objResCallInfo.ScripToken;
                        objRResponse.ScripCode = objResCallInfo.ScripCode;
                        objRResponse.ExchangeSegment = objResCallInfo.ExchangeSegment.ToString();
                        objRResponse.CallQueryID = objResCallInfo.CallQueryID;
                        objRResponse.CallbackStatus = objResCallInfo.CallbackStatus;
                        objRResponse.CallbackErrorNumber = objResCallInfo.CallbackErrorNumber;
                        objRResponse.ResearchResponseType = objResCallInfo.ResearchResponseType;
                        // Description and account are taken per order. Each order still gets the
                        // same call-level scrip and segment.
                        objRResponse.Description = objRBase.Description;
                        objRResponse.AccountCode = Convert.ToString(objRBase.AccountCode);
                        objRResponse.ParticipantType = objRBase.ParticipantType;
                        // Close entries set no quantity, rate or value fields. They are marked by
                        // IS_BINARY_TRUE as category and the close position type.
                        objRResponse.PositionCategory = Constants.IS_BINARY_TRUE;
                        objRResponse.PositionType = Constants.POSITION_TYPE_CLOSE;
                        objRResponse.LocationCode2 = string.Empty;
                        objRResponse.LocationDescription = string.Empty;

                        objStringBuilder.Append(objRResponse.ToString());

                        // One string per order: the header text followed by that order's response,
                        // after which the builder is emptied for the next order.
                        objList.Add(objReqQuery.ToString()+objStringBuilder.ToString());
                        objStringBuilder.Remove(0, objStringBuilder.Length);
                    }
                    catch (Exception objQueryException)
                    {
                        // A failing order is logged, and the loop continues with the remaining
                        // orders.
                        GeneralEvents.Reference.AddUnprocessNewExceptionEvent(null, string.Concat("ResearchCrossCurrencyUtility.PopulateCloseResearchCrossCurrencyCallQuery(Inner)",
                            objQueryException.Message, " : ", objQueryException.StackTrace));
                    }
                }

                if (!blnHitAPI) return null;

                // Unlike the open method, the list is returned even when every per-order attempt
                // failed and it holds no strings.
                return objList;
            }
            catch (Exception objException)
            {
                // Covers failures while building the header, including the upgrade-date lookup; it
                // logs and returns null, discarding partial results.
                GeneralEvents.Reference.AddUnprocessNewExceptionEvent(null, string.Concat("ResearchCrossCurrencyUtility.PopulateCloseResearchCrossCurrencyCallQuery",
                                                    objException.Message, " : ", objException.StackTrace));
                return null;
            }
        }
    }
}
