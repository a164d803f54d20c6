/*
 * Builds the text messages that send research calls to the database server for inserting new
 * calls, updating them, closing them and running the advanced update or close. All four public
 * methods follow the same path: they check the input, build one header from an OrderReportHeader
 * wrapped in a MessengerHeader, and turn it into text once. Then they build a ResearchResponse for
 * each entry in CallList and add one string per entry: the header text followed by that entry's
 * text. The methods differ in their source id, in where row ids, dates, status and comments come
 * from, and in how they choose entries. Each method reads the shared ResearchUtility.TriggerDate
 * when it is called, and each logs failures through GeneralEvents instead of throwing them.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Holds only static query builders; the single instance exposed through Reference carries no
    /// state of its own.
    /// </summary>
    public class ResearchCallUtility
    {
        /// <summary>
        /// Private so that no other code can create an instance; the only instance is the static
        /// field below.
        /// </summary>
        private ResearchCallUtility()
        { }

        /// <summary>
        /// Returns the one instance created when the type is first initialised; the builder methods
        /// are static and do not need it.
        /// </summary>
        public static ResearchCallUtility Reference
        { get { return _objRCU; } }

        /// <summary>
        /// Created eagerly by the static field initialiser, so Reference never returns null.
        /// </summary>
        private static ResearchCallUtility _objRCU = new ResearchCallUtility();

        /// <summary>
        /// This method forms new RDFC call query, that needs to be inserted in the database server
        /// </summary>
        /// <param name="objResCallInfo"></param>
        /// <returns></returns>
        public static ObservableCollection<string> PopulateNewResearchCallQuery(AdvancedResearchCall objResCallInfo)
        {
            // A null call, a null CallList or an empty CallList returns null instead of an empty
            // collection, so callers must check for null before using the result.
            if (null == objResCallInfo) { return null; }
            if (null == objResCallInfo.CallList) { return null; }
            if (0 >= objResCallInfo.CallList.Count) { return null; }

            // Each item in this collection is one complete message: the shared header text plus
            // the text of one call entry.
            ObservableCollection<string> lstQry = new ObservableCollection<string>();
            try
            {
                // Holds the header text, built once and reused as the prefix of every message in
                // this call.
                StringBuilder objCommand = new StringBuilder();
                // Each builder sets its own fixed source id; the value is written as text into
                // both headers and into MsgSendToServer.
                int iSourceID = 15001;

                #region CREATE FIRST HEADER
                // The inner header is filled first because the MessengerHeader below holds it and
                // reads its CommandText.
                OrderReportHeader objOrderReportHeader = new OrderReportHeader();
                // Tags the message with the current session id, so the header changes with the
                // session and not with the call.
                objOrderReportHeader.tag = Constants.SessionID.ToString();
                objOrderReportHeader.SourceID = iSourceID.ToString();
                // Only the first entry's EditType is used here, in raw form: with source id 15001
                // and a first EditType of "X", this becomes "15001X" even if later entries have
                // other edit types.
                objOrderReportHeader.MsgSendToServer = iSourceID.ToString() + objResCallInfo.CallList[0].EditType;
                objOrderReportHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objOrderReportHeader.Action = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ALIAS_NAME = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ClientCode = string.Empty;
                objOrderReportHeader.IResult = MessengerConstants.DBExecute;

                // The outer header wraps the order header and carries the fields that describe the
                // whole batch of entries.
                MessengerHeader objMessengerHeader = new MessengerHeader();
                objMessengerHeader.OrderHeader = objOrderReportHeader;
                objMessengerHeader.MessageType = MessengerConstants.LocalhostToStr;
                objMessengerHeader.SourceID = iSourceID.ToString();
                // Joins the order header's CommandText, the demat text from GetDematInfo and the
                // shared ResearchUtility.TriggerDate, with CloseBrace between each pair;
                // CommandText is read here but never set in this method, so its value comes from
                // OrderReportHeader.
                objMessengerHeader.ResearchUniqueId = string.Concat(new string[] { objOrderReportHeader.CommandText, MessengerConstants.CloseBrace, ResearchUtility.GetDematInfo(objResCallInfo.DematOption), MessengerConstants.CloseBrace, ResearchUtility.TriggerDate });
                objMessengerHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objMessengerHeader.Action = MessengerConstants.UpdateQueryStr;
                // Counter is the number of entries in CallList, which matches the number of
                // messages built only when no entry fails in the loop below.
                objMessengerHeader.Counter = objResCallInfo.CallList.Count.ToString();
                objMessengerHeader.ClientCode = string.Empty;
                objMessengerHeader._DateTimeStatus = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._PortFolioType = objResCallInfo.PFOption;
                objMessengerHeader._UpdateBy = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._UpDateTime = MessengerConstants.ZeroStr;
                objMessengerHeader._UpdateTimeStr = MessengerConstants.ZeroStr;
                objMessengerHeader._Filler = string.Empty;
                objMessengerHeader._DependOn = string.Empty;

                // The header is turned into text only once, so changes to objMessengerHeader after
                // this line would not reach any message.
                objCommand.Append(objMessengerHeader.ToString());
                #endregion

                #region FORM THE RDFC RECOMMENDATION DETAILS
                // One builder is reused for the text of each entry and cleared after each use.
                StringBuilder objSubData = new StringBuilder();
                foreach (ResearchCallBaseData objDetails in objResCallInfo.CallList)
                {
                    // Each entry has its own try block, so an entry that throws is logged and
                    // skipped while the others are still built.
                    try
                    {
                        ResearchResponse objCallData = new ResearchResponse();
                        // InsertRowID is called twice, once for the row id and once for the unique
                        // id, so this method takes both from ResearchUtility and not from
                        // objResCallInfo; the segment is left empty.
                        objCallData._ResRowID = ResearchUtility.InsertRowID();
                        objCallData._ResearchUniqueID = ResearchUtility.InsertRowID();
                        objCallData._ResSegment = string.Empty;
                        objCallData._ResMarket = objResCallInfo.Market;
                        objCallData._ResPortFolioType = objResCallInfo.PFOption;
                        objCallData._ResDemat = ResearchUtility.GetDematInfo(objResCallInfo.DematOption);
                        objCallData._ResScripCode = objResCallInfo.ScripCode;
                        try
                        {
                            // The trigger date comes from the shared ResearchUtility.TriggerDate,
                            // not from objResCallInfo; an empty or null value is replaced by
                            // IsClosurePreviewStr and logged as invalid.
                            if (string.IsNullOrEmpty(ResearchUtility.TriggerDate))
                            {
                                objCallData._ResTriggerDate = MessengerConstants.IsClosurePreviewStr;
                                GeneralEvents.Reference.ExportDailyLogs(null, MessengerConstants.InValidTriggerDateMsg);
                            }
                            else
                            {
                                // Convert24Hour may throw on a value it cannot parse, and that is
                                // why this branch has its own try block.
                                objCallData._ResTriggerDate = ResearchUtility.Convert24Hour(ResearchUtility.TriggerDate);
                            }
                        }
                        catch (Exception)
                        {
                            // If the conversion fails, the same fallback value is used as for an
                            // empty date and a different message is logged, so the entry is still
                            // built.
                            objCallData._ResTriggerDate = MessengerConstants.IsClosurePreviewStr;
                            GeneralEvents.Reference.ExportDailyLogs(null, MessengerConstants.ExceptionRecordErrorMessage1);
                        }
                        // The trigger prices come from the call as a whole, so every entry in this
                        // batch carries the same new and old trigger price.
                        objCallData._ResEditNewVal = objResCallInfo.NewTriggerPrice;
                        objCallData._ResEditOldVal = objResCallInfo.OldTriggerPrice;
                        objCallData._ResResearchUniqueID = string.Empty;
                        // The entry's EditType is passed through EncodingTypeToStr here, while the
                        // header above uses the raw EditType of the first entry.
                        objCallData._ResEditType = ResearchUtility.EncodingTypeToStr(objDetails.EditType);
                        objCallData._ResCallNewVal = objDetails.NewVal;
                        objCallData._ResCallOldVal = objDetails.OldVal;
                        objCallData._ResEditType1 = objDetails.EditType1;
                        objCallData._ResCallNewVal1 = objDetails.NewVal1;
                        objCallData._ResCallOldVal1 = objDetails.OldVal1;
                        objCallData._ResEditType2 = objDetails.EditType2;
                        objCallData._ResCallNewVal2 = objDetails.NewVal2;
                        objCallData._ResCallOldVal2 = objDetails.OldVal2;
                        objCallData._ResEditType3 = objDetails.EditType3;
                        objCallData._ResCallNewVal3 = objDetails.NewVal3;
                        objCallData._ResCallOldVal3 = objDetails.OldVal3;
                        objCallData._ResEditType4 = objDetails.EditType4;
                        objCallData._ResCallNewVal4 = objDetails.NewVal4;
                        objCallData._ResCallOldVal4 = objDetails.OldVal4;
                        objCallData._ResEditType5 = objDetails.EditType5;
                        objCallData._ResCallNewVal5 = objDetails.NewVal5;
                        objCallData._ResCallOldVal5 = objDetails.OldVal5;
                        objCallData._ResEditType6 = objDetails.EditType6;
                        objCallData._ResCallNewVal6 = objDetails.NewVal6;
                        objCallData._ResCallOldVal6 = objDetails.OldVal6;
                        objCallData._ResEditCatIDNewVal = objDetails.EditCatID;
                        // A new call has no close date yet, so it gets the ClosurePreviewStr
                        // constant instead of a real date.
                        objCallData._ResCloseCallDate = MessengerConstants.ClosurePreviewStr;
                        objCallData._ResDealerName = string.Empty;
                        objCallData._ResEditByUser = string.Empty;
                        // Every new entry starts with status OP, whatever CallStatus the input
                        // entry holds; the comment fields are filled with fixed constants and not
                        // taken from the entry.
                        objCallData._ResCallStatus = ResearchUtility.CloseCallStatus.OP.ToString();
                        objCallData._ResCallComment1 = MessengerConstants.IsCommentStrZero;
                        objCallData._ResCallComment2 = MessengerConstants.IsCommentStrZero;
                        objCallData._ResCallComment3 = MessengerConstants.IsCommentStrZero;
                        objCallData._ResCallComment4 = MessengerConstants.ZeroStr;

                        objSubData.Append(objCallData.ToString());
                        // The header text comes before each entry's text, so three valid entries
                        // give three strings that share the same prefix.
                        lstQry.Add(objCommand.ToString() + objSubData.ToString());

                        // Clearing the builder stops this entry's text from being included in the
                        // next entry's message.
                        objSubData.Remove(0, objSubData.Length);
                    }
                    catch (Exception objEx)
                    {
                        // The error is logged with its stack trace and the loop moves on to the
                        // next entry, so the result may have fewer items than CallList.
                        GeneralEvents.Reference.ExportDailyLogs(null, "PopulateNewResearchCallQuery detail: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                    }
                }
                #endregion

                // If every entry failed, the collection is empty and the method returns null
                // instead.
                if (0 < lstQry.Count)
                {
                    return (lstQry);
                }

                return (null);
            }
            catch (Exception objEx)
            {
                // An exception while building the header ends the whole method; messages built so
                // far are discarded and null is returned.
                GeneralEvents.Reference.ExportDailyLogs(null, "PopulateNewResearchCallQuery: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                return (null);
            }
        }

        /// <summary>
        ///  This method forms update RDFC call query, that needs to be updated in the database server
        /// </summary>
        /// <param name="objResCallInfo"></param>
        /// <param name="lstResUnqId"></param>
        /// <returns></returns>
        public static List<string> PopulateUpdateResearchCallQuery(AdvancedResearchCall objResCallInfo, List<string> lstResUnqId)
        {
            // Besides the call checks, a null or empty id list also returns null, because no entry
            // could match.
            if (null == objResCallInfo) { return null; }
            if (null == objResCallInfo.CallList) { return null; }
            if (0 >= objResCallInfo.CallList.Count) { return null; }
            if (null == lstResUnqId) { return null; }
            if (0 >= lstResUnqId.Count) { return null; }

            // Returns a List instead of the ObservableCollection used for new calls.
            List<string> lstQry = new List<string>();
            try
            {
                // Becomes true only once an entry's id is found in lstResUnqId; it decides below
                // whether the result is null.
                bool isOperation = false;

                StringBuilder objCommand = new StringBuilder();
                // Same header layout as for new calls, but with this builder's own source id.
                int iSourceID = 15002;

                #region CREATE FIRST HEADER
                OrderReportHeader objOrderReportHeader = new OrderReportHeader();
                objOrderReportHeader.tag = Constants.SessionID.ToString();
                objOrderReportHeader.SourceID = iSourceID.ToString();
                objOrderReportHeader.MsgSendToServer = iSourceID.ToString() + objResCallInfo.CallList[0].EditType;
                objOrderReportHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objOrderReportHeader.Action = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ALIAS_NAME = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ClientCode = string.Empty;
                objOrderReportHeader.IResult = MessengerConstants.DBExecute;

                MessengerHeader objMessengerHeader = new MessengerHeader();
                objMessengerHeader.OrderHeader = objOrderReportHeader;
                objMessengerHeader.MessageType = MessengerConstants.LocalhostToStr;
                objMessengerHeader.SourceID = iSourceID.ToString();
                objMessengerHeader.ResearchUniqueId = string.Concat(new string[] { objOrderReportHeader.CommandText, MessengerConstants.CloseBrace, ResearchUtility.GetDematInfo(objResCallInfo.DematOption), MessengerConstants.CloseBrace, ResearchUtility.TriggerDate });
                objMessengerHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objMessengerHeader.Action = MessengerConstants.UpdateQueryStr;
                // Counter is the number of ids asked for, not the number of matched entries: with
                // three ids of which two match, Counter is "3" and two messages are built.
                objMessengerHeader.Counter = lstResUnqId.Count.ToString();
                objMessengerHeader.ClientCode = string.Empty;
                objMessengerHeader._DateTimeStatus = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._PortFolioType = objResCallInfo.PFOption;
                objMessengerHeader._UpdateBy = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._UpDateTime = MessengerConstants.ZeroStr;
                objMessengerHeader._UpdateTimeStr = MessengerConstants.ZeroStr;
                objMessengerHeader._Filler = string.Empty;
                objMessengerHeader._DependOn = string.Empty;

                objCommand.Append(objMessengerHeader.ToString());
                #endregion

                #region FORM THE RDFC RECOMMENDATION DETAILS
                StringBuilder objSubData = new StringBuilder();
                foreach (ResearchCallBaseData objDetails in objResCallInfo.CallList)
                {
                    try
                    {
                        // RemoveNull is applied to the entry's id before an exact, case-sensitive
                        // List.Contains check; entries whose id is not in the list produce no
                        // message.
                        if (lstResUnqId.Contains(ResearchUtility.RemoveNull(objDetails.ResearchUniqueId)))
                        {
                            isOperation = true;

                            ResearchResponse objCallData = new ResearchResponse();
                            // Unlike new calls, the row id and unique id come from objResCallInfo
                            // and InsertRowID fills the segment field.
                            objCallData._ResRowID = objResCallInfo.ResRowID;
                            objCallData._ResearchUniqueID = objResCallInfo.ResUniqueId;
                            objCallData._ResSegment = ResearchUtility.InsertRowID();
                            objCallData._ResMarket = objResCallInfo.Market;
                            objCallData._ResPortFolioType = objResCallInfo.PFOption;
                            objCallData._ResDemat = ResearchUtility.GetDematInfo(objResCallInfo.DematOption);
                            objCallData._ResScripCode = objResCallInfo.ScripCode;
                            // The trigger date is taken as it stands from objResCallInfo, with no
                            // 24-hour conversion or empty check, although the header still uses
                            // ResearchUtility.TriggerDate.
                            objCallData._ResTriggerDate = objResCallInfo.TriggerDate;
                            objCallData._ResEditNewVal = objResCallInfo.NewTriggerPrice;
                            objCallData._ResEditOldVal = objResCallInfo.OldTriggerPrice;
                            objCallData._ResResearchUniqueID = objDetails.ResearchUniqueId;
                            objCallData._ResEditType = ResearchUtility.EncodingTypeToStr(objDetails.EditType);
                            objCallData._ResCallNewVal = objDetails.NewVal;
                            objCallData._ResCallOldVal = objDetails.OldVal;
                            objCallData._ResEditType1 = objDetails.EditType1;
                            objCallData._ResCallNewVal1 = objDetails.NewVal1;
                            objCallData._ResCallOldVal1 = objDetails.OldVal1;
                            objCallData._ResEditType2 = objDetails.EditType2;
                            objCallData._ResCallNewVal2 = objDetails.NewVal2;
                            objCallData._ResCallOldVal2 = objDetails.OldVal2;
                            objCallData._ResEditType3 = objDetails.EditType3;
                            objCallData._ResCallNewVal3 = objDetails.NewVal3;
                            objCallData._ResCallOldVal3 = objDetails.OldVal3;
                            objCallData._ResEditType4 = objDetails.EditType4;
                            objCallData._ResCallNewVal4 = objDetails.NewVal4;
                            objCallData._ResCallOldVal4 = objDetails.OldVal4;
                            objCallData._ResEditType5 = objDetails.EditType5;
                            objCallData._ResCallNewVal5 = objDetails.NewVal5;
                            objCallData._ResCallOldVal5 = objDetails.OldVal5;
                            objCallData._ResEditType6 = objDetails.EditType6;
                            objCallData._ResCallNewVal6 = objDetails.NewVal6;
                            objCallData._ResCallOldVal6 = objDetails.OldVal6;
                            // An update keeps the ClosurePreviewStr close date, the same as a new
                            // call, so the call stays open.
                            objCallData._ResCloseCallDate = MessengerConstants.ClosurePreviewStr;
                            objCallData._ResEditCatIDNewVal = objDetails.EditCatID;
                            objCallData._ResDealerName = objResCallInfo.DealerName;
                            // The editing user is taken from the entry's Constructed value, and
                            // the dealer comes from the call as a whole.
                            objCallData._ResEditByUser = objDetails.Constructed;
                            objCallData._ResCallStatus = objDetails.CallStatus;
                            objCallData._ResCallComment1 = objDetails.Comment1;
                            objCallData._ResCallComment3 = objDetails.Comment3;
                            objCallData._ResCallComment2 = objDetails.Comment2;
                            // The first three comments are taken from the entry in the order 1, 3,
                            // 2; the fourth is always the fixed UpdateCommentStr.
                            objCallData._ResCallComment4 = MessengerConstants.UpdateCommentStr;

                            objSubData.Append(objCallData.ToString());
                            lstQry.Add(objCommand.ToString() + objSubData.ToString());

                            // Clearing the builder stops this entry's text from being included in
                            // the next matched entry's message.
                            objSubData.Remove(0, objSubData.Length);
                        }
                    }
                    catch (Exception objEx)
                    {
                        // A failed entry is logged and skipped, and the other matched entries are
                        // still built.
                        GeneralEvents.Reference.ExportDailyLogs(null, "PopulateUpdateResearchCallQuery detail: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                    }
                }
                #endregion

                // Returns null when no entry's id matched any id in lstResUnqId.
                if (!isOperation) { return null; }

                return (lstQry);
            }
            catch (Exception objEx)
            {
                GeneralEvents.Reference.ExportDailyLogs(null, "PopulateUpdateResearchCallQuery: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                // A failure outside the entry loop discards any messages already built.
                return (null);
            }
        }

        /// <summary>
        /// This method forms close RDFC call query, that needs to be updated in the database server
        /// </summary>
        /// <param name="objResCallInfo"></param>
        /// <returns></returns>
        public static List<string> PopulateCloseResearchCallQuery(AdvancedResearchCall objResCallInfo)
        {
            // Close needs no id list: every entry in CallList is turned into a close message.
            if (null == objResCallInfo) { return null; }
            if (null == objResCallInfo.CallList) { return null; }
            if (0 >= objResCallInfo.CallList.Count) { return null; }

            List<string> lstQry = new List<string>();
            try
            {
                bool isOperation = false;

                StringBuilder objCommand = new StringBuilder();
                // This builder's own source id; it goes into the header and into MsgSendToServer
                // together with the first entry's EditType.
                int iSourceID = 15006;

                #region CREATE FIRST HEADER
                OrderReportHeader objOrderReportHeader = new OrderReportHeader();
                objOrderReportHeader.tag = Constants.SessionID.ToString();
                objOrderReportHeader.SourceID = iSourceID.ToString();
                objOrderReportHeader.MsgSendToServer = iSourceID.ToString() + objResCallInfo.CallList[0].EditType;
                objOrderReportHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objOrderReportHeader.Action = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ALIAS_NAME = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ClientCode = string.Empty;
                objOrderReportHeader.IResult = MessengerConstants.DBExecute;

                MessengerHeader objMessengerHeader = new MessengerHeader();
                objMessengerHeader.OrderHeader = objOrderReportHeader;
                objMessengerHeader.MessageType = MessengerConstants.LocalhostToStr;
                objMessengerHeader.SourceID = iSourceID.ToString();
                objMessengerHeader.ResearchUniqueId = string.Concat(new string[] { objOrderReportHeader.CommandText, MessengerConstants.CloseBrace, ResearchUtility.GetDematInfo(objResCallInfo.DematOption), MessengerConstants.CloseBrace, ResearchUtility.TriggerDate });
                objMessengerHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objMessengerHeader.Action = MessengerConstants.UpdateQueryStr;
                // Counter is the number of entries in CallList, since no entries are filtered out
                // here.
                objMessengerHeader.Counter = objResCallInfo.CallList.Count.ToString();
                objMessengerHeader.ClientCode = string.Empty;
                objMessengerHeader._DateTimeStatus = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._PortFolioType = objResCallInfo.PFOption;
                objMessengerHeader._UpdateBy = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._UpDateTime = MessengerConstants.ZeroStr;
                objMessengerHeader._UpdateTimeStr = MessengerConstants.ZeroStr;
                objMessengerHeader._Filler = string.Empty;
                objMessengerHeader._DependOn = string.Empty;

                objCommand.Append(objMessengerHeader.ToString());
                #endregion

                #region FORM THE RDFC RECOMMENDATION DETAILS
                StringBuilder objSubData = new StringBuilder();
                foreach (ResearchCallBaseData objDetails in objResCallInfo.CallList)
                {
                    try
                    {
                        // Set at the start of each entry, before the entry is built, so it is true
                        // after the first entry even if that entry then fails.
                        isOperation = true;

                        ResearchResponse objCallData = new ResearchResponse();
                        objCallData._ResRowID = objResCallInfo.ResRowID;
                        objCallData._ResearchUniqueID = objResCallInfo.ResUniqueId;
                        objCallData._ResSegment = ResearchUtility.InsertRowID();
                        objCallData._ResMarket = objResCallInfo.Market;
                        objCallData._ResPortFolioType = objResCallInfo.PFOption;
                        objCallData._ResDemat = ResearchUtility.GetDematInfo(objResCallInfo.DematOption);
                        objCallData._ResScripCode = objResCallInfo.ScripCode;
                        objCallData._ResTriggerDate = objResCallInfo.TriggerDate;
                        objCallData._ResEditNewVal = objResCallInfo.NewTriggerPrice;
                        objCallData._ResEditOldVal = objResCallInfo.OldTriggerPrice;
                        objCallData._ResResearchUniqueID = objDetails.ResearchUniqueId;
                        objCallData._ResEditType = ResearchUtility.EncodingTypeToStr(objDetails.EditType);
                        objCallData._ResCallNewVal = objDetails.NewVal;
                        objCallData._ResCallOldVal = objDetails.OldVal;
                        objCallData._ResEditType1 = objDetails.EditType1;
                        objCallData._ResCallNewVal1 = objDetails.NewVal1;
                        objCallData._ResCallOldVal1 = objDetails.OldVal1;
                        objCallData._ResEditType2 = objDetails.EditType2;
                        objCallData._ResCallNewVal2 = objDetails.NewVal2;
                        objCallData._ResCallOldVal2 = objDetails.OldVal2;
                        objCallData._ResEditType3 = objDetails.EditType3;
                        objCallData._ResCallNewVal3 = objDetails.NewVal3;
                        objCallData._ResCallOldVal3 = objDetails.OldVal3;
                        objCallData._ResEditType4 = objDetails.EditType4;
                        objCallData._ResCallNewVal4 = objDetails.NewVal4;
                        objCallData._ResCallOldVal4 = objDetails.OldVal4;
                        objCallData._ResEditType5 = objDetails.EditType5;
                        objCallData._ResCallNewVal5 = objDetails.NewVal5;
                        objCallData._ResCallOldVal5 = objDetails.OldVal5;
                        objCallData._ResEditType6 = objDetails.EditType6;
                        objCallData._ResCallNewVal6 = objDetails.NewVal6;
                        objCallData._ResCallOldVal6 = objDetails.OldVal6;
                        // The close date field gets the CloseHeaderStr constant, not a real date
                        // from the entry; this is what separates a close message from an update
                        // message.
                        objCallData._ResCloseCallDate = MessengerConstants.CloseHeaderStr;
                        objCallData._ResEditCatIDNewVal = objDetails.EditCatID;
                        objCallData._ResDealerName = objResCallInfo.DealerName;
                        objCallData._ResEditByUser = objDetails.Constructed;
                        objCallData._ResCallStatus = objDetails.CallStatus;
                        // If the entry's _ClosedStatus is null or empty, the call status is used
                        // instead: with CallStatus "OP" and an empty _ClosedStatus,
                        // _ResClosedStatus becomes "OP".
                        objCallData._ResClosedStatus = string.IsNullOrEmpty(objDetails._ClosedStatus) ? objCallData._ResCallStatus : objDetails._ClosedStatus;
                        objCallData._ResCallComment1 = objDetails.Comment1;
                        objCallData._ResCallComment3 = objDetails.Comment3;
                        objCallData._ResCallComment2 = objDetails.Comment2;
                        // As with updates, the fourth comment is the fixed UpdateCommentStr and
                        // the first three come from the entry.
                        objCallData._ResCallComment4 = MessengerConstants.UpdateCommentStr;

                        objSubData.Append(objCallData.ToString());
                        lstQry.Add(objCommand.ToString() + objSubData.ToString());

                        objSubData.Remove(0, objSubData.Length);
                    }
                    catch (Exception objEx)
                    {
                        // A failed entry is logged and skipped, and the remaining entries are
                        // still closed.
                        GeneralEvents.Reference.ExportDailyLogs(null, "PopulateCloseResearchCallQuery detail: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                    }
                }
                #endregion


                // Returns null only when isOperation was never set during the loop.
                if (!isOperation) { return null; }

                return (lstQry);
            }
            catch (Exception objEx)
            {
                GeneralEvents.Reference.ExportDailyLogs(null, "PopulateCloseResearchCallQuery: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                return (null);
            }
        }


        /// <summary>
        /// This method forms advanced update / close RDFC call query, that needs to be updated in the database server
        /// </summary>
        /// <param name="objResCallInfo"></param>
        /// <param name="isCompleteClosure"></param>
        /// <returns></returns>
        public static List<string> PopulateAdvancedUpdateCloseResearchCallQuery(AdvancedResearchCall objResCallInfo, bool isCompleteClosure)
        {
            // The same entry checks as for close; isCompleteClosure only changes the header text.
            if (null == objResCallInfo) { return null; }
            if (null == objResCallInfo.CallList) { return null; }
            if (0 >= objResCallInfo.CallList.Count) { return null; }

            List<string> lstQry = new List<string>();
            try
            {
                bool isOperation = false;

                StringBuilder objCommand = new StringBuilder();
                // This builder's own source id, used in both headers and in MsgSendToServer.
                int iSourceID = 15013;

                #region CREATE FIRST HEADER
                OrderReportHeader objOrderReportHeader = new OrderReportHeader();
                objOrderReportHeader.tag = Constants.SessionID.ToString();
                objOrderReportHeader.SourceID = iSourceID.ToString();
                objOrderReportHeader.MsgSendToServer = iSourceID.ToString() + objResCallInfo.CallList[0].EditType;
                objOrderReportHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objOrderReportHeader.Action = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ALIAS_NAME = MessengerConstants.UpdateQueryStr;
                objOrderReportHeader.ClientCode = string.Empty;
                objOrderReportHeader.IResult = MessengerConstants.DBExecute;

                MessengerHeader objMessengerHeader = new MessengerHeader();
                objMessengerHeader.OrderHeader = objOrderReportHeader;
                objMessengerHeader.MessageType = MessengerConstants.LocalhostToStr;
                objMessengerHeader.SourceID = iSourceID.ToString();
                // Adds a fourth part to the header's unique id: the closure flag as "1" for true
                // or "0" for false, because Convert.ToInt32 of a bool gives 1 or 0.
                objMessengerHeader.ResearchUniqueId = string.Concat(new string[] { objOrderReportHeader.CommandText, MessengerConstants.CloseBrace, ResearchUtility.GetDematInfo(objResCallInfo.DematOption), MessengerConstants.CloseBrace, ResearchUtility.TriggerDate, MessengerConstants.CloseBrace, Convert.ToInt32(isCompleteClosure).ToString() });
                objMessengerHeader.FunctionName = MessengerConstants.ResearchShortStr;
                objMessengerHeader.Action = MessengerConstants.UpdateQueryStr;
                // Counter is the number of entries in CallList, as every entry is sent.
                objMessengerHeader.Counter = objResCallInfo.CallList.Count.ToString();
                objMessengerHeader.ClientCode = string.Empty;
                objMessengerHeader._DateTimeStatus = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._PortFolioType = objResCallInfo.PFOption;
                objMessengerHeader._UpdateBy = MessengerConstants.IsCommentStrZero;
                objMessengerHeader._UpDateTime = MessengerConstants.ZeroStr;
                objMessengerHeader._UpdateTimeStr = MessengerConstants.ZeroStr;
                objMessengerHeader._Filler = string.Empty;
                objMessengerHeader._DependOn = string.Empty;

                objCommand.Append(objMessengerHeader.ToString());
                #endregion

                #region FORM THE RDFC RECOMMENDATION DETAILS
                StringBuilder objSubData = new StringBuilder();
                foreach (ResearchCallBaseData objDetails in objResCallInfo.CallList)
                {
                    try
                    {
                        // As in the close builder, this is set for every entry before it is built.
                        isOperation = true;

                        ResearchResponse objCallData = new ResearchResponse();
                        objCallData._ResRowID = objResCallInfo.ResRowID;
                        objCallData._ResearchUniqueID = objResCallInfo.ResUniqueId;
                        objCallData._ResSegment = ResearchUtility.InsertRowID();
                        objCallData._ResMarket = objResCallInfo.Market;
                        objCallData._ResPortFolioType = objResCallInfo.PFOption;
                        objCallData._ResDemat = ResearchUtility.GetDematInfo(objResCallInfo.DematOption);
                        objCallData._ResScripCode = objResCallInfo.ScripCode;
                        objCallData._ResTriggerDate = objResCallInfo.TriggerDate;
                        objCallData._ResEditNewVal = objResCallInfo.NewTriggerPrice;
                        objCallData._ResEditOldVal = objResCallInfo.OldTriggerPrice;
                        objCallData._ResResearchUniqueID = objDetails.ResearchUniqueId;
                        objCallData._ResEditType = ResearchUtility.EncodingTypeToStr(objDetails.EditType);
                        objCallData._ResCallNewVal = objDetails.NewVal;
                        objCallData._ResCallOldVal = objDetails.OldVal;
                        objCallData._ResEditType1 = objDetails.EditType1;
                        objCallData._ResCallNewVal1 = objDetails.NewVal1;
                        objCallData._ResCallOldVal1 = objDetails.OldVal1;
                        objCallData._ResEditType2 = objDetails.EditType2;
                        objCallData._ResCallNewVal2 = objDetails.NewVal2;
                        objCallData._ResCallOldVal2 = objDetails.OldVal2;
                        objCallData._ResEditType3 = objDetails.EditType3;
                        objCallData._ResCallNewVal3 = objDetails.NewVal3;
                        objCallData._ResCallOldVal3 = objDetails.OldVal3;
                        objCallData._ResEditType4 = objDetails.EditType4;
                        objCallData._ResCallNewVal4 = objDetails.NewVal4;
                        objCallData._ResCallOldVal4 = objDetails.OldVal4;
                        objCallData._ResEditType5 = objDetails.EditType5;
                        objCallData._ResCallNewVal5 = objDetails.NewVal5;
                        objCallData._ResCallOldVal5 = objDetails.OldVal5;
                        objCallData._ResEditType6 = objDetails.EditType6;
                        objCallData._ResCallNewVal6 = objDetails.NewVal6;
                        objCallData._ResCallOldVal6 = objDetails.OldVal6;
                        // Here the close date is the entry's own CloseCallDate, not a constant, so
                        // the caller decides each entry's date.
                        objCallData._ResCloseCallDate = objDetails.CloseCallDate;
                        objCallData._ResEditCatIDNewVal = objDetails.EditCatID;
                        objCallData._ResDealerName = objResCallInfo.DealerName;
                        objCallData._ResEditByUser = objDetails.Constructed;
                        objCallData._ResCallStatus = objDetails.CallStatus;
                        // Same fallback as for close: an empty _ClosedStatus falls back to the
                        // entry's CallStatus.
                        objCallData._ResClosedStatus = string.IsNullOrEmpty(objDetails._ClosedStatus) ? objCallData._ResCallStatus : objDetails._ClosedStatus;
                        objCallData._ResCallComment1 = objDetails.Comment1;
                        objCallData._ResCallComment3 = objDetails.Comment3;
                        objCallData._ResCallComment2 = objDetails.Comment2;
                        // All four comments, including the fourth, come from the entry; this
                        // differs from the plain update and close builders.
                        objCallData._ResCallComment4 = objDetails.Comment4;

                        objSubData.Append(objCallData.ToString());
                        // One message per entry, each prefixed by the header that holds the
                        // closure flag.
                        lstQry.Add(objCommand.ToString() + objSubData.ToString());

                        objSubData.Remove(0, objSubData.Length);
                    }
                    catch (Exception objEx)
                    {
                        // A failed entry is logged and skipped without stopping the remaining
                        // entries.
                        GeneralEvents.Reference.ExportDailyLogs(null, "PopulateAdvancedUpdateCloseResearchCallQuery detail: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                    }
                }
                #endregion


                // Returns null only when isOperation was never set during the loop.
                if (!isOperation) { return null; }

                return (lstQry);
            }
            catch (Exception objEx)
            {
                // A failure while building the header is logged with its stack trace, and null is
                // returned instead of a partial list.
                GeneralEvents.Reference.ExportDailyLogs(null, "PopulateAdvancedUpdateCloseResearchCallQuery: " + objEx.Message + MessengerConstants.SelBuilderExpEncty + objEx.StackTrace);
                return (null);
            }
        }
    }
}
