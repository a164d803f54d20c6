/*
 * Builds the text queries that open and close a pair-trading research call, one query string per
 * leg or per segment. Each public method first fills an OrderReportHeader, wraps it in a
 * MessengerHeader and renders that header once. It then renders one ResearchResponse body per item
 * and joins the header text to it. The new-call builder emits two queries per segment, one for
 * each leg, while the close builder emits one query per segment. Both return null when the input
 * is missing or empty, or when the outer build fails, and they log any per-item failure and skip
 * that item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research.Classes.Core;
using Pelralix.TradeTiger.Tools;


namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Exposes one shared instance through Reference, but both query builders are static, so
    /// callers can use them without it.
    /// </summary>
    public class ResearchCallUtilityPairTrading
    {
        /// <summary>
        /// The private constructor stops other code from creating instances, so the static field
        /// holds the only one.
        /// </summary>
        private ResearchCallUtilityPairTrading() { }

        /// <summary>
        /// Created when the type is first initialised and never replaced, so every read of
        /// Reference returns this same object.
        /// </summary>
        private static readonly ResearchCallUtilityPairTrading _reference = new ResearchCallUtilityPairTrading();
        public static ResearchCallUtilityPairTrading Reference
        {
            get
            {
                return _reference;
            }
        }

        /// <summary>
        /// Each code is written as the message code and the message type, and is also the start of
        /// the reference ID. For example, code 15001 with a first segment whose PairCallID is "P7"
        /// gives the ReferenceID "15001P7".
        /// </summary>
        private const int PairTradingNewCallCode = 15001;
        private const int PairTradingCloseCallCode = 15006;

        /// <summary>
        /// Fixed literals written into header and body fields, limit remarks and log text; every
        /// query from the same method gets the same values.
        /// </summary>
        private const string NoteTypeValue = "<note-type>";
        private const string NoteGenerationValue = "<note-generation>";
        private const string HeaderVersionValue = "<header-version>";
        private const string MessengerVersionValue = "<messenger-version>";
        private const string NewCallRecordTotal = "<record-total>";
        private const string FieldDefaultValue = "<field-default>";
        private const string FieldMarkerValue = "<field-marker>";
        private const string NewCallAction = "<new-call-action>";
        private const string CloseCallAction = "<close-call-action>";
        private const string FirstLegSide = "<first-leg-side>";
        private const string SecondLegSide = "<second-leg-side>";
        private const string LimitPrefix = "<limit-prefix>";
        private const string LimitSeparator = "<limit-separator>";
        private const string CloseCallRemarks = "<close-remarks>";
        private const string ErrorDetailSeparator = "<error-separator>";


        /// <summary>
        /// Returns one query per leg of every segment. All first-leg queries come first, in segment
        /// order, followed by all second-leg queries, so 3 segments give 6 queries. Each query is
        /// the shared header text followed by exactly one ResearchResponse body.
        /// </summary>
        public static ObservableCollection<string> PopulateNewResearchPairTradingCallQuery(AdvancedResearchCall objResCallInfo)
        {
            // A null call, a null segment list or an empty one returns null before anything is
            // built, because the header reads ResearchCallSegments[0].
            if (objResCallInfo == null)
                return null;

            if (objResCallInfo.ResearchCallSegments == null)
                return null;

            if (objResCallInfo.ResearchCallSegments.Count == 0)
                return null;

            // Collects the finished queries, so a leg that throws simply leaves no entry here.
            ObservableCollection<string> objQueries = new ObservableCollection<string>();

            try
            {
                int i;

                // Resolved once before the loops, and then used in both the header's
                // TransactionData and every body's ClientID.
                string strClientID = string.Empty;

                // holds the messenger header part of each query
                StringBuilder sbCreateMultipleOpenCloseQuery = new StringBuilder();

                OrderReportHeader objOrderReportHeader = new OrderReportHeader();
                objOrderReportHeader.UserID = Constants.SessionID.ToString();
                objOrderReportHeader.MessageCode = PairTradingNewCallCode.ToString();
                // The reference ID is taken from the first segment only, so every query in this
                // batch carries the same reference even when segments have different PairCallIDs.
                objOrderReportHeader.ReferenceID = PairTradingNewCallCode.ToString() + objResCallInfo.ResearchCallSegments[0].PairCallID;
                objOrderReportHeader.TradeNoteType = NoteTypeValue;
                objOrderReportHeader.NoteGenerationType = NoteGenerationValue;
                objOrderReportHeader.TotalOrderCount = NoteGenerationValue;
                objOrderReportHeader.Remarks = string.Empty;
                objOrderReportHeader.HeaderVersion = HeaderVersionValue;

                MessengerHeader objMessengerHeader = new MessengerHeader();
                objMessengerHeader.NotesData = objOrderReportHeader;
                objMessengerHeader.MsgVer = MessengerVersionValue;
                objMessengerHeader.MsgType = PairTradingNewCallCode.ToString();

                try
                {
                    // A null or empty local client ID falls back to the shared public client ID
                    // and logs the event. Otherwise the ID is trimmed, so a value with surrounding
                    // spaces is sent without them.
                    if (string.IsNullOrEmpty(Constants.LocalUserClientID))
                    {
                        strClientID = Global.Constants.SharePubClientID;

                        GeneralEvents.Reference.LogToFile(null, "erroneous clientId");
                    }
                    else
                    {
                        strClientID = Constants.LocalUserClientID.Trim();
                    }
                }
                catch (Exception)
                {
                    // Any exception while reading the local client ID also falls back to the
                    // shared public ID, so the build keeps going.
                    strClientID = Global.Constants.SharePubClientID;

                    GeneralEvents.Reference.LogToFile(null, "error in client validation");
                }

                // TransactionData is the reference ID, exchange and client ID, joined by the
                // column separator in that order.
                objMessengerHeader.TransactionData = string.Concat(new string[]
                    {
                        objOrderReportHeader.ReferenceID,
                        Constants.ColSeparator,
                        Convert.ToString(objResCallInfo.ResearchCallExchange),
                        Constants.ColSeparator,
                        strClientID
                    });

                objMessengerHeader.TransactionType = NoteTypeValue;

                objMessengerHeader.MsgHeaderParam = NoteGenerationValue;

                // The record total is a fixed literal here, no matter how many segments or queries
                // are produced.
                objMessengerHeader.TotalRecords = NewCallRecordTotal;

                objMessengerHeader.NoteProtocolVer = string.Empty;

                objMessengerHeader.UserType = FieldDefaultValue;

                // The research call ID is carried in the header as well as in each body's CallID.
                objMessengerHeader.IncrpNo = objResCallInfo.ResearchCallID;

                objMessengerHeader.MessageType = FieldDefaultValue;

                objMessengerHeader.StartMarker = FieldMarkerValue;

                objMessengerHeader.EndMarker = FieldMarkerValue;

                objMessengerHeader.ReservedField1 = string.Empty;

                objMessengerHeader.ReservedField2 = string.Empty;

                // The header is rendered once, and the same text is then used as the prefix of
                // every query in the loop below.
                sbCreateMultipleOpenCloseQuery.Append(objMessengerHeader.ToString());

                // Holds the rendered body of the current leg only, and is cleared after each query
                // is added.
                StringBuilder sbCreatedOrderOpenPart = new StringBuilder();

                // Holds the lower and upper limit text of the current leg, which becomes that
                // leg's remarks. It is cleared after each query.
                StringBuilder sbCreatedOrderClosePart = new StringBuilder();

                // Pass i = 0 walks the segments for the first leg and pass i = 1 walks them again
                // for the second leg. Each pass restarts the enumerator.
                for (i = 0; i < 2; i++)
                {
                    using (IEnumerator<ResearchCallBaseDataPairTrading> ie = objResCallInfo.ResearchCallSegments.GetEnumerator())
                    {
                        while (ie.MoveNext())
                        {
                            ResearchCallBaseDataPairTrading objResearchCallBaseDataPairTrading = ie.Current;

                            try
                            {
                                ResearchResponse objResearchResponse = new ResearchResponse();
                                // Created and updated times are both stamped with the current time
                                // for each leg separately, and no closed time is set yet.
                                objResearchResponse.CreatedOn = ResearchUtility.GetCurrentTimeStamp();
                                objResearchResponse.UpdatedOn = ResearchUtility.GetCurrentTimeStamp();
                                objResearchResponse.ClosedOn = string.Empty;
                                objResearchResponse.CallType = objResCallInfo.ResearchCallType;
                                objResearchResponse.CallID = objResCallInfo.ResearchCallID;
                                objResearchResponse.Exchange = Convert.ToString(objResCallInfo.ResearchCallExchange);
                                objResearchResponse.Segment = objResCallInfo.ResearchCallSegment;
                                objResearchResponse.ClientID = strClientID;
                                objResearchResponse.Instrument = objResCallInfo.ResearchCallInstrument;
                                objResearchResponse.Expiry = objResCallInfo.ResearchCallExpiry;
                                objResearchResponse.ExitPrice = string.Empty;
                                // The pair call ID is upper-cased in the body, while the header's
                                // reference ID uses the first segment's value as it stands.
                                objResearchResponse.PairCallID = objResearchCallBaseDataPairTrading.PairCallID.ToUpper();
                                objResearchResponse.PairName = objResearchCallBaseDataPairTrading.PairName;
                                objResearchResponse.CallAction = NewCallAction;
                                objResearchResponse.ReservedField1 = string.Empty;
                                objResearchResponse.ReservedField2 = string.Empty;
                                // Every new leg is marked with the OP close-call status.
                                objResearchResponse.CallStatus = ResearchUtility.CloseCallStatus.OP.ToString();
                                objResearchResponse.ReservedField3 = string.Empty;
                                objResearchResponse.ResponseFlag = FieldDefaultValue;

                                // The first leg takes its symbol, token, side, quantity and prices
                                // from the First* fields of the segment.
                                if (i == 0)
                                {
                                    objResearchResponse.Symbol = objResearchCallBaseDataPairTrading.FirstLegSymbol;
                                    objResearchResponse.ScripToken = objResearchCallBaseDataPairTrading.FirstLegToken;
                                    objResearchResponse.Side = FirstLegSide;
                                    objResearchResponse.Quantity = objResearchCallBaseDataPairTrading.FirstLegQuantity;
                                    objResearchResponse.EntryPrice = objResearchCallBaseDataPairTrading.FirstLegEntryPrice;
                                    objResearchResponse.TargetPrice = objResearchCallBaseDataPairTrading.FirstLegTargetPrice;

                                    // Builds the limit remark as prefix, lower limit, separator,
                                    // upper limit, using each limit's ToString form.
                                    sbCreatedOrderClosePart.Append(LimitPrefix)
                                                           .Append(objResearchCallBaseDataPairTrading.FirstLegLowerLimit.ToString())
                                                           .Append(LimitSeparator)
                                                           .Append(objResearchCallBaseDataPairTrading.FirstLegUpperLimit.ToString());

                                    objResearchResponse.RemarksFlag = FieldDefaultValue;
                                    // Remarks are the field marker followed by the limit text just
                                    // built, so each leg's remarks hold only its own two limits.
                                    objResearchResponse.Remarks = FieldMarkerValue + sbCreatedOrderClosePart.ToString();

                                    // Renders the completed body after all leg-specific fields are
                                    // set, so the order of these assignments before this line does
                                    // not matter.
                                    sbCreatedOrderOpenPart.Append(objResearchResponse.ToString());
                                }

                                // The second leg mirrors the first, using the Second* fields and
                                // the second-leg side.
                                if (i == 1)
                                {
                                    objResearchResponse.Symbol = objResearchCallBaseDataPairTrading.SecondLegSymbol;
                                    objResearchResponse.ScripToken = objResearchCallBaseDataPairTrading.SecondLegToken;
                                    objResearchResponse.Side = SecondLegSide;
                                    objResearchResponse.Quantity = objResearchCallBaseDataPairTrading.SecondLegQuantity;
                                    objResearchResponse.TargetPrice = objResearchCallBaseDataPairTrading.SecondLegTargetPrice;
                                    objResearchResponse.EntryPrice = objResearchCallBaseDataPairTrading.SecondLegEntryPrice;

                                    sbCreatedOrderClosePart.Append(LimitPrefix)
                                                           .Append(objResearchCallBaseDataPairTrading.SecondLegLowerLimit.ToString())
                                                           .Append(LimitSeparator)
                                                           .Append(objResearchCallBaseDataPairTrading.SecondLegUpperLimit.ToString());

                                    objResearchResponse.RemarksFlag = FieldDefaultValue;
                                    objResearchResponse.Remarks = FieldMarkerValue + sbCreatedOrderClosePart.ToString();

                                    sbCreatedOrderOpenPart.Append(objResearchResponse.ToString());
                                }

                                // Each query is the cached header text plus this leg's single
                                // body.
                                objQueries.Add(sbCreateMultipleOpenCloseQuery.ToString() + sbCreatedOrderOpenPart.ToString());

                                // Clearing both builders keeps the next leg's body and remarks
                                // from carrying over any text from this one.
                                sbCreatedOrderOpenPart.Remove(0, sbCreatedOrderOpenPart.Length);

                                sbCreatedOrderClosePart.Remove(0, sbCreatedOrderClosePart.Length);
                            }
                            catch (Exception exi)
                            {
                                // A failing leg is logged with its message and stack trace, and
                                // the loop moves on to the next segment.
                                GeneralEvents.Reference.LogToFile(null, string.Concat("createorderquery", exi.Message, ErrorDetailSeparator, exi.StackTrace));
                            }
                        }
                    }
                }

                // Returns null instead of an empty collection when no leg produced a query.
                if (objQueries.Count > 0)
                    return objQueries;
                return null;

            }
            catch (Exception ex)
            {
                // Any failure outside the per-leg handler is logged and the whole result is
                // discarded.
                GeneralEvents.Reference.LogToFile(null, string.Concat("createorderquery", ex.Message, ErrorDetailSeparator, ex.StackTrace));
                return null;
            }

        }


        /// <summary>
        /// Returns one close query per segment, in segment order, each made of the shared header
        /// text plus one ResearchResponse body. No leg-specific fields are set on the bodies.
        /// </summary>
        public static List<string> PopulateCloseResearchPairTradingCallQuery(AdvancedResearchCall objResCallInfo)
        {
            if (objResCallInfo == null)
                return null;

            if (objResCallInfo.ResearchCallSegments == null)
                return null;

            if (objResCallInfo.ResearchCallSegments.Count == 0)
                return null;

            // Collects one query for each segment that renders without an exception.
            List<string> objQueries = new List<string>();

            try
            {
                // Set to true at the start of each segment, before any step that can throw.
                // Because empty input has already returned null, any call that reaches the loop
                // returns the list, even if it is empty.
                bool bWillSendOrder = false;

                // holds the messenger header part of each query
                StringBuilder complete_order_string = new StringBuilder();

                OrderReportHeader square_off_order_header = new OrderReportHeader();
                square_off_order_header.UserID = Constants.SessionID.ToString();
                square_off_order_header.MessageCode = PairTradingCloseCallCode.ToString();
                // The reference uses the close code plus the first segment's PairCallID, following
                // the same pattern as the new-call reference.
                square_off_order_header.ReferenceID = PairTradingCloseCallCode.ToString() + objResCallInfo.ResearchCallSegments[0].PairCallID;
                square_off_order_header.TradeNoteType = NoteTypeValue;
                square_off_order_header.NoteGenerationType = NoteGenerationValue;
                square_off_order_header.TotalOrderCount = NoteGenerationValue;
                square_off_order_header.Remarks = string.Empty;
                square_off_order_header.HeaderVersion = HeaderVersionValue;

                MessengerHeader messenger_string = new MessengerHeader();
                messenger_string.NotesData = square_off_order_header;
                messenger_string.MsgVer = MessengerVersionValue;
                messenger_string.MsgType = PairTradingCloseCallCode.ToString();

                // In the close header, the client ID is Constants.LocalUserClientID as it stands,
                // with no fallback or trim, while the bodies use the call's own client ID.
                messenger_string.TransactionData = string.Concat(new string[]
                    {
                        square_off_order_header.ReferenceID,
                        Constants.ColSeparator,
                        Convert.ToString(objResCallInfo.ResearchCallExchange),
                        Constants.ColSeparator,
                        Constants.LocalUserClientID
                    });

                messenger_string.TransactionType = NoteTypeValue;

                messenger_string.MsgHeaderParam = NoteGenerationValue;

                // The record total is the segment count, for example 4 for four segments, even
                // though each query carries only one body.
                messenger_string.TotalRecords = objResCallInfo.ResearchCallSegments.Count.ToString();

                messenger_string.NoteProtocolVer = string.Empty;

                messenger_string.UserType = FieldDefaultValue;

                messenger_string.IncrpNo = objResCallInfo.ResearchCallID;

                messenger_string.MessageType = FieldDefaultValue;

                messenger_string.StartMarker = FieldMarkerValue;

                messenger_string.EndMarker = FieldMarkerValue;

                messenger_string.ReservedField1 = string.Empty;

                messenger_string.ReservedField2 = string.Empty;

                // The header is rendered once and then used as the prefix of every close query.
                complete_order_string.Append(messenger_string.ToString());

                StringBuilder square_off_order_string = new StringBuilder();

                // A single pass over the segments produces one query each, unlike the two passes
                // used for new calls.
                using (IEnumerator<ResearchCallBaseDataPairTrading> ie = objResCallInfo.ResearchCallSegments.GetEnumerator())
                {
                    while (ie.MoveNext())
                    {
                        ResearchCallBaseDataPairTrading common_order_string = ie.Current;

                        try
                        {
                            // Set before the body is built, so a segment that then throws still
                            // counts toward returning the list.
                            bWillSendOrder = true;

                            ResearchResponse order_each_body_string = new ResearchResponse();
                            // Created and updated times come from the stored call, while ClosedOn
                            // takes the current time.
                            order_each_body_string.CreatedOn = objResCallInfo.ResearchCallCreatedOn;
                            order_each_body_string.UpdatedOn = objResCallInfo.ResearchCallUpdatedOn;
                            order_each_body_string.ClosedOn = ResearchUtility.GetCurrentTimeStamp();
                            order_each_body_string.CallType = objResCallInfo.ResearchCallType;
                            order_each_body_string.CallID = objResCallInfo.ResearchCallID;
                            order_each_body_string.Exchange = Convert.ToString(objResCallInfo.ResearchCallExchange);
                            order_each_body_string.Segment = objResCallInfo.ResearchCallSegment;
                            // The body uses the call's recorded client ID, which can differ from
                            // the local client ID written in the header.
                            order_each_body_string.ClientID = objResCallInfo.ResearchCallClientID;
                            order_each_body_string.Instrument = objResCallInfo.ResearchCallInstrument;
                            order_each_body_string.Expiry = objResCallInfo.ResearchCallExpiry;
                            order_each_body_string.ExitPrice = common_order_string.ExitPrice;
                            order_each_body_string.PairCallID = common_order_string.PairCallID.ToUpper();
                            order_each_body_string.PairName = common_order_string.PairName;
                            order_each_body_string.Remarks = CloseCallRemarks;
                            order_each_body_string.CallAction = CloseCallAction;
                            order_each_body_string.ReservedField1 = string.Empty;
                            order_each_body_string.ReservedField2 = string.Empty;

                            // Each close body carries the segment's exit price and upper-cased
                            // pair call ID, with fixed remarks and the close action.
                            square_off_order_string.Append(order_each_body_string.ToString());

                            // Adds the cached header text plus this segment's body as one query.
                            objQueries.Add(complete_order_string.ToString() + square_off_order_string.ToString());

                            // Cleared so that the next segment's query holds only its own body.
                            square_off_order_string.Remove(0, square_off_order_string.Length);
                        }
                        catch (Exception exi)
                        {
                            // A failing segment is logged and skipped, and the other segments
                            // still produce queries.
                            GeneralEvents.Reference.LogToFile(null, string.Concat("closeorderquery", exi.Message, ErrorDetailSeparator, exi.StackTrace));
                        }
                    }
                }

                // Returns null only if the loop never set the flag.
                if (bWillSendOrder == false)
                    return null;

                return objQueries;

            }
            catch (Exception ex)
            {
                // Any failure outside the per-segment handler is logged and returns null,
                // discarding any queries already built.
                GeneralEvents.Reference.LogToFile(null, string.Concat("closeorderquery", ex.Message, ErrorDetailSeparator, ex.StackTrace));
                return null;
            }

        }



    }
}
