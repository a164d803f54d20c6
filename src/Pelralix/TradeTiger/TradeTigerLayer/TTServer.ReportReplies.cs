/*
 * Collects the paged replies to a pending report request and, once every expected entry has
 * arrived, sends the whole report on. Each call to C adds the entries carried in one message to a
 * per-owner list in reportRecords, and compares the running count with the total given in the
 * message. When the total is reached, the first entry is used as a header of column names and the
 * rest are parsed into report items of a type chosen by the message type in the owner key. Rows
 * the current user may not see are dropped, and the items are serialized and sent to the first
 * entry of ServerListener.ConnList, or SendEmptyReport is called when no row survives. The request
 * must already be in pendingReportRequests before its replies arrive, and a completed report
 * clears both the owner's records and its pending entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;

using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.OrderServices;

using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Handles one reply message already split into fields. e[3] is the owner key, e[6] the
        /// expected total of entries and e[9] onward the payload. Nothing is returned, and every
        /// exception is caught and logged inside the method, so a bad message never reaches the
        /// caller.
        /// </summary>
        private void C(string[] e)
        {
            // This outer try catches failures that no inner handler covers, such as a short e
            // array, a malformed owner key, or a count check that runs outside a case-level try.
            try
            {
                // The owner key is used as it stands as the dictionary key, and it is split on '$'
                // further down. Its second part must be a whole number that selects the report
                // type.
                string requestOwner = e[3];

                // A reply whose owner is not pending is dropped without any log entry. This
                // includes late pages that arrive after the report was completed and removed.
                if (pendingReportRequests.Contains(requestOwner))
                {
                    // The payload fields are joined back from index 9 to the end with
                    // Strings.Get(251) and then split on Constants.RecordDelimiter, with empty
                    // pieces removed. With exactly nine fields the count is 0 and no entries are
                    // added. With fewer than nine, the negative count makes string.Join throw, and
                    // the outer catch logs it.
                    string[] clients = string.Join(Strings.Get(251), e, 9, e.Length - 9).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                    List<string> registeredClients = null;

                    // Pages are accumulated per owner, so entries from earlier calls stay in the
                    // same list. The first entry ever stored for an owner is the one later read as
                    // the header row.
                    if (reportRecords.TryGetValue(requestOwner, out registeredClients))
                    {
                        // The new entries go onto the end of the existing list. Storing that list
                        // back under the same key keeps the dictionary and the local variable
                        // pointing at one list, and later steps read through the local variable.
                        registeredClients.AddRange(clients);
                        reportRecords[requestOwner] = registeredClients;
                    }
                    else
                    {
                        // This is the first page for this owner. A new list is created, and its
                        // first entry becomes the header that names the columns for every later
                        // row.
                        registeredClients = new List<string>();
                        registeredClients.AddRange(clients);
                        reportRecords.Add(requestOwner, registeredClients);
                    }
                    #region Report Reqest
                    // The owner key is split on '$'. The second part, reqOwner[1], serves as the
                    // log text, the timer key source and the report type. A key without '$' makes
                    // reqOwner[1] throw, and by then the entries have already been stored.
                    string[] reqOwner = requestOwner.Split('$');
                    APILogger logger = APILogger.Instance;
                    string[] logParts = new string[6];
                    logParts[0] = Strings.Get(31673);
                    logParts[1] = reqOwner[1];
                    logParts[2] = Strings.Get(31756);
                    // The count covers every stored entry, including the header, so it is the same
                    // figure that the completion test compares with e[6].
                    int recordCount = reportRecords[requestOwner].Count();
                    logParts[3] = recordCount.ToString();
                    logParts[4] = Strings.Get(31793);
                    logParts[5] = e[6];
                    // Logs the owner's type part, the number of entries held so far and the
                    // expected total from e[6], all joined with fixed texts. This runs before any
                    // parsing, so each page leaves one log line.
                    APILogger.Instance.Info(string.Concat(logParts));
                    // Convert.ToInt32 throws on a non-numeric type part. That goes to the outer
                    // catch, and the stored entries and the pending request stay as they are.
                    int mtype = Convert.ToInt32(reqOwner[1]);
                    #endregion
                    // A type that matches no case does nothing. Its entries keep accumulating, its
                    // timer is not stopped here, and the request stays pending.
                    switch (mtype)
                    {
                        #region Equity
                        // Types 31 and 41 share one body. The output format is then picked from
                        // the exchange value in the first data row, not from which of the two
                        // types arrived.
                        case 31:
                        case 41:
                            #region
                            // An exception anywhere in this block is only logged. The records and
                            // the pending entry are not cleared, so later pages for the owner keep
                            // adding to the same list.
                            try
                            {
                                // The report is complete once the stored count reaches the number
                                // in e[6]. For example, with e[6] of "5" and pages of 3 and 2
                                // entries, the first call sees 3 and waits, and the second sees 5
                                // and goes on. int.Parse throws on a non-numeric total, which is
                                // caught below.
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    // The timer for this type is stopped as soon as the count is
                                    // reached, before any row is parsed. Even if parsing later
                                    // fails, the timer is not running any more.
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    string[] paramName;

                                    // At least a header and one data row are needed. With one
                                    // entry or none, nothing is sent, and only the cleanup after
                                    // this block runs.
                                    if (registeredClients.Count > 1)
                                    {
                                        // Every field after this point is found by its column
                                        // name's position in the header. If a name is missing,
                                        // Array.IndexOf gives -1, and indexing the row with -1
                                        // throws.
                                        paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        // Only the first data row is read here. Its trimmed
                                        // exchange value decides which item type every row of this
                                        // report is parsed into.
                                        string exchange = registeredClients[1].Split('|')[Array.IndexOf(paramName, Strings.Get(31800))].Trim();
                                        // Either of these two exchange values gives
                                        // CashOrderReportResponse items sent with TransCode 31,
                                        // whether the message type was 31 or 41.
                                        if (exchange == Strings.Get(15646) || exchange == Strings.Get(15651))
                                        {
                                            // Holds only the rows that pass the user filter and
                                            // parse without error, so its size can be smaller than
                                            // the number of data rows received.
                                            List<CashOrderReportResponse> responseColl = new List<CashOrderReportResponse>();
                                            // The owner's records are released before the rows are
                                            // parsed. The loop keeps reading through the
                                            // registeredClients reference it already holds.
                                            RemoveReportRecords(requestOwner);
                                            // The loop starts at 1 because entry 0 is the header.
                                            for (int j = 1; j < registeredClients.Count; j++)
                                            {
                                                try
                                                {
                                                    // Fields are split on '|' just like the header, so a
                                                    // field's position in the row must match its name's
                                                    // position in the header. A row with fewer fields
                                                    // throws once a needed index passes its end.
                                                    string[] val = registeredClients[j].Split('|');
                                                    #region ENTRY CONDITION
                                                    // The row is skipped unless one of two things holds.
                                                    // Either the user type is BRANCH, branchClientMap is
                                                    // not null, and the row's client code is in some map
                                                    // value or matches a UserId in UserInfo.ClientList.
                                                    // Or branchClientMap is not null and the user type
                                                    // is ADMIN. So a null map, or any other user type,
                                                    // drops every row. Because the || operator stops
                                                    // early, the map and ClientList lookups run only for
                                                    // BRANCH users with a map.
                                                    if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                        || branchClientMap == null
                                                        || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                            && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                        && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                    {
                                                        // Skipped rows are not counted or logged. If every
                                                        // row is skipped, the empty-report path below is
                                                        // taken.
                                                        continue;
                                                    }
                                                    #endregion
                                                    CashOrderReportResponse item = new CashOrderReportResponse();
                                                    // Update ClientCode
                                                    item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(31817))];
                                                    // Text fields are copied as they are. Only the
                                                    // exchange field is trimmed here.
                                                    item.OrderID = val[Array.IndexOf(paramName, Strings.Get(31838))];
                                                    // The trimmed exchange is stored before ScripCode is
                                                    // built, because ScripCode is formed from it.
                                                    item.Exchange = val[Array.IndexOf(paramName, Strings.Get(31800))].Trim();
                                                    item.OrderDate = val[Array.IndexOf(paramName, Strings.Get(31853))];
                                                    // ScripCode puts the trimmed exchange in front of
                                                    // the raw code field. For example, an exchange of
                                                    // "AB" and a code of "500" give "AB500".
                                                    item.ScripCode = string.Concat(item.Exchange, val[Array.IndexOf(paramName, Strings.Get(31864))]);
                                                    item.OrderStatus = val[Array.IndexOf(paramName, Strings.Get(31883))];
                                                    // Convert.ToDecimal throws on an empty or
                                                    // non-numeric field, which drops the whole row
                                                    // through the row catch. The Utility.ToDecimal
                                                    // fields are passed 2 as their second argument.
                                                    item.OrderQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31902))]);
                                                    item.OrderPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31919))], 2);
                                                    item.ExecutedQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31940))]);
                                                    item.ExecutedPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31955))], 2);
                                                    item.PendingQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31974))]);
                                                    item.TriggerPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31999))], 2);
                                                    // Every field read without a Contains check is
                                                    // required: if the header lacks its name, the row is
                                                    // dropped by the catch below.
                                                    item.BuySell = val[Array.IndexOf(paramName, Strings.Get(32018))];
                                                    item.Order_Type = val[Array.IndexOf(paramName, Strings.Get(32041))];
                                                    item.ProductType = val[Array.IndexOf(paramName, Strings.Get(32068))];
                                                    item.Validity = val[Array.IndexOf(paramName, Strings.Get(32095))];
                                                    item.ExchangeOrderID = val[Array.IndexOf(paramName, Strings.Get(32118))];
                                                    item.OrderTime = val[Array.IndexOf(paramName, Strings.Get(32143))];
                                                    item.ScripName = val[Array.IndexOf(paramName, Strings.Get(32162))];
                                                    item.Symbol = val[Array.IndexOf(paramName, Strings.Get(32177))];
                                                    item.Series = val[Array.IndexOf(paramName, Strings.Get(32200))];
                                                    item.DisclosedQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32223))], 2);
                                                    item.AvgPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32264))], 2);
                                                    item.CancelledQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32301))], 2);
                                                    item.RejectedQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32324))], 2);
                                                    item.LimitPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32347))], 2);
                                                    item.TerminalId = val[Array.IndexOf(paramName, Strings.Get(32380))];
                                                    item.BranchId = val[Array.IndexOf(paramName, Strings.Get(32401))];
                                                    item.UserId = val[Array.IndexOf(paramName, Strings.Get(32432))];
                                                    item.ModifiedTime = val[Array.IndexOf(paramName, Strings.Get(32467))];
                                                    item.ModifiedBy = val[Array.IndexOf(paramName, Strings.Get(32484))];
                                                    item.ErrorMessage = val[Array.IndexOf(paramName, Strings.Get(32509))];
                                                    // Remarks is optional. It is read only when the
                                                    // header names that column, so headers with and
                                                    // without it both parse, and without it Remarks
                                                    // keeps its default.
                                                    if (paramName.Contains(Strings.Get(32532)))
                                                    {
                                                        item.Remarks = val[Array.IndexOf(paramName, Strings.Get(32532))];
                                                    }
                                                    // Add to Collecation
                                                    responseColl.Add(item);
                                                }
                                                catch (Exception err)
                                                {
                                                    // A row that fails to parse is logged and left out.
                                                    // The other rows still go into the report.
                                                    APILogger.Instance.Error(err.ToString());
                                                }
                                            }
                                            // The report is sent only when at least one row passed
                                            // the filter and parsed. Otherwise the empty-report
                                            // call below runs.
                                            if (responseColl.Count > 0)
                                            {
                                                // The parent object wraps the items with a
                                                // transaction code and a count, and ReportSerializer
                                                // turns the parent into the bytes that are sent.
                                                CashOrderRptResponseParent parentObj = new CashOrderRptResponseParent();

                                                // The code is fixed at 31 for this exchange group,
                                                // even when the request type was 41.
                                                parentObj.TransCode = 31;

                                                // RecordCount is the number of items actually
                                                // included, which can be fewer than the data rows
                                                // received.
                                                parentObj.RecordCount = responseColl.Count;
                                                parentObj.cashOrderReportResponseItems = responseColl.ToArray();
                                                //Sending Response
                                                byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                                // The report goes to the first entry that ConnList
                                                // gives. If ConnList is empty, FirstOrDefault
                                                // returns the default pair, whose Key is 0.
                                                KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                                // Sends the serialized buffer to that connection's
                                                // key. The send happens before logging and tracker
                                                // mirroring, so a throw here skips both and lands in
                                                // the case-level catch.
                                                ServerListener.SendDataToID(connection.Key, reportBuffer);

                                                // Logs a fixed prefix followed by the parent's
                                                // GetStructInfo text.
                                                APILogger.Instance.Info(Strings.Get(32557) + parentObj.GetStructInfo());
                                                // The report is also passed to APITracker only when
                                                // the tracker and the settings both exist and
                                                // IsReport is set.
                                                if (APITracker.Reference != null)
                                                {
                                                    if (APISettings.Reference != null)
                                                    {
                                                        if (APISettings.Reference.IsReport)
                                                        {
                                                            // IsSimple decides what the tracker gets:
                                                            // GetStructInfo text when it is set, and the
                                                            // parent's ToString otherwise.
                                                            if (APISettings.Reference.IsSimple)
                                                            {
                                                                APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                            }
                                                            else
                                                            {
                                                                APITracker.Reference.ReceivedData(parentObj.ToString());
                                                            }
                                                        }
                                                    }
                                                }
                                                // Only the local reference is cleared. The buffer
                                                // has already been sent.
                                                parentObj = null;
                                            }
                                            else
                                            {
                                                // Reached when every row was filtered out or failed
                                                // to parse. It passes type 31 and the fixed message
                                                // Strings.Get(21584).
                                                SendEmptyReport(31, Strings.Get(21584));
                                            }
                                        }
                                        else if (exchange == Strings.Get(15656) || exchange == Strings.Get(15661) || exchange == Strings.Get(15666)
                                            || exchange == Strings.Get(15676) || exchange == Strings.Get(15671))
                                        {
                                            // Any of these five exchange values gives
                                            // DerivativeOrdrRptResponse items sent with TransCode
                                            // 41. If the first row's exchange matches neither
                                            // group, nothing is sent, and the cleanup below still
                                            // runs.
                                            List<DerivativeOrdrRptResponse> responseColl = new List<DerivativeOrdrRptResponse>();
                                            // As in the branch above, the records are released
                                            // before the loop, and the rows are read through the
                                            // local list.
                                            RemoveReportRecords(requestOwner);
                                            for (int j = 1; j < registeredClients.Count; j++)
                                            {
                                                try
                                                {
                                                    string[] val = registeredClients[j].Split('|');
                                                    #region ENTRY CONDITION
                                                    // Same visibility rule as the other branch, keyed on
                                                    // the client code column named by
                                                    // Strings.Get(31817).
                                                    if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                        || branchClientMap == null
                                                        || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                            && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                        && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                    {
                                                        continue;
                                                    }
                                                    #endregion
                                                    DerivativeOrdrRptResponse item = new DerivativeOrdrRptResponse();
                                                    // Update ClientCode
                                                    item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(31817))];
                                                    item.OrderID = val[Array.IndexOf(paramName, Strings.Get(31838))];
                                                    item.Exchange = val[Array.IndexOf(paramName, Strings.Get(31800))].Trim();
                                                    // This format reads a combined date and time column
                                                    // into OrderDateTime, and it also reads OrderDate
                                                    // from its own column further down.
                                                    item.OrderDateTime = val[Array.IndexOf(paramName, Strings.Get(32656))];
                                                    item.OrderQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31902))]);
                                                    item.OrderPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31919))], 2);
                                                    item.ExecutedQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31940))]);
                                                    item.OrderStatus = val[Array.IndexOf(paramName, Strings.Get(31883))];
                                                    // StrikePrice and the other price fields go through
                                                    // Utility.ToDecimal. The quantities and LotSize use
                                                    // Convert.ToDecimal, which throws on empty fields.
                                                    item.StrikePrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32671))], 2);
                                                    item.BuySell = val[Array.IndexOf(paramName, Strings.Get(32018))];
                                                    item.ProductType = val[Array.IndexOf(paramName, Strings.Get(32068))];
                                                    item.OrderType = val[Array.IndexOf(paramName, Strings.Get(32041))];
                                                    // When the symbol field equals Strings.Get(19054),
                                                    // it becomes the description, and ScripName is left
                                                    // empty.
                                                    if (val[Array.IndexOf(paramName, Strings.Get(32177))] == Strings.Get(19054) || val[Array.IndexOf(paramName, Strings.Get(32177))] == Strings.Get(19054))
                                                    {
                                                        item.ScripDescription = val[Array.IndexOf(paramName, Strings.Get(32177))];
                                                        item.ScripName = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        // Otherwise Strings.Get(19054) is used as the
                                                        // description, and the symbol field becomes
                                                        // ScripName. So ScripDescription ends up with that
                                                        // same value in both branches.
                                                        item.ScripDescription = Strings.Get(19054);
                                                        item.ScripName = val[Array.IndexOf(paramName, Strings.Get(32177))];
                                                    }
                                                    item.ExpiryDate = val[Array.IndexOf(paramName, Strings.Get(32688))];
                                                    item.OrderDate = val[Array.IndexOf(paramName, Strings.Get(31853))];
                                                    item.ExchangeOrderID = val[Array.IndexOf(paramName, Strings.Get(32719))];
                                                    // LotSize must be numeric. An empty or text value
                                                    // throws and drops the row.
                                                    item.LotSize = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32742))]);
                                                    item.OptionType = val[Array.IndexOf(paramName, Strings.Get(32757))];
                                                    item.PendingQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(31974))]);
                                                    item.Segment = val[Array.IndexOf(paramName, Strings.Get(32764))];
                                                    item.LimitPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32771))], 2);
                                                    item.Validity = val[Array.IndexOf(paramName, Strings.Get(32806))];
                                                    item.OrderTime = val[Array.IndexOf(paramName, Strings.Get(32143))];
                                                    item.ModifiedTime = val[Array.IndexOf(paramName, Strings.Get(32467))];
                                                    item.ModifiedBy = val[Array.IndexOf(paramName, Strings.Get(32484))];
                                                    item.TerminalId = val[Array.IndexOf(paramName, Strings.Get(32819))];
                                                    item.BranchId = val[Array.IndexOf(paramName, Strings.Get(32836))];
                                                    item.UserId = val[Array.IndexOf(paramName, Strings.Get(32857))];
                                                    item.AfterHour = val[Array.IndexOf(paramName, Strings.Get(32878))];
                                                    item.Symbol = val[Array.IndexOf(paramName, Strings.Get(32893))];
                                                    item.Series = val[Array.IndexOf(paramName, Strings.Get(32900))];
                                                    item.ErrorMessage = val[Array.IndexOf(paramName, Strings.Get(32909))];
                                                    item.Channel = val[Array.IndexOf(paramName, Strings.Get(32934))];
                                                    // Remarks is optional here too and is read only when
                                                    // the header names it.
                                                    if (paramName.Contains(Strings.Get(32532)))
                                                    {
                                                        item.Remarks = val[Array.IndexOf(paramName, Strings.Get(32532))];
                                                    }
                                                    // Add to Collecation
                                                    responseColl.Add(item);
                                                }
                                                catch (Exception err)
                                                {
                                                    APILogger.Instance.Error(err.ToString());
                                                }
                                            }
                                            // If no item survived, the empty report below is sent
                                            // for type 41.
                                            if (responseColl.Count > 0)
                                            {
                                                DerivativeOrdrRptParent parentObj = new DerivativeOrdrRptParent();

                                                // The code is fixed at 41 for this exchange group,
                                                // even when the request type was 31.
                                                parentObj.TransCode = 41;

                                                parentObj.RecordCount = responseColl.Count;
                                                parentObj.derivativeOrdrRptResponseItems = responseColl.ToArray();
                                                //Sending Response
                                                byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                                // Same routing as the other branch: the first entry
                                                // of ConnList, or key 0 when it is empty.
                                                KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                                ServerListener.SendDataToID(connection.Key, reportBuffer);

                                                // The log prefix for this format differs from the
                                                // other branch's, so the two outputs can be told
                                                // apart in the log.
                                                APILogger.Instance.Info(Strings.Get(32953) + parentObj.GetStructInfo());
                                                if (APITracker.Reference != null)
                                                {
                                                    if (APISettings.Reference != null)
                                                    {
                                                        if (APISettings.Reference.IsReport)
                                                        {
                                                            if (APISettings.Reference.IsSimple)
                                                            {
                                                                APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                            }
                                                            else
                                                            {
                                                                APITracker.Reference.ReceivedData(parentObj.ToString());
                                                            }
                                                        }
                                                    }
                                                }
                                                parentObj = null;
                                            }
                                            else
                                            {
                                                // Reached when no row of this format passed the
                                                // filter and parsed.
                                                SendEmptyReport(41, Strings.Get(21584));
                                            }
                                        }
                                    }
                                    // Cleanup runs whether or not anything was sent. The list is
                                    // emptied, the records are removed, and the owner leaves the
                                    // pending set, so any later reply for it is ignored at the
                                    // gate.
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    // This runs only after a complete report. An incomplete one
                                    // leaves the owner pending and its records in place.
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception err)
                            {
                                // A failure at report level, such as a bad total in e[6] or a
                                // missing exchange column, only logs. The request stays pending
                                // with its records.
                                APILogger.Instance.Error(err.ToString());
                            }
                            #endregion
                            break;
                        // Type 32 builds DPSRReport rows. There is no exchange switch, so every
                        // row uses this one format.
                        case 32:
                            #region
                            try
                            {
                                // Same completion rule as the other types: the stored entries,
                                // header included, must reach the total in e[6].
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    string[] paramName;

                                    // With one entry or none, nothing is sent, but the cleanup
                                    // below still runs.
                                    if (registeredClients.Count > 1)
                                    {
                                        // The header gives the column positions for every row of
                                        // this report.
                                        paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        // Collects only the rows that pass the filter and parse.
                                        List<DPSRReport> responseColl = new List<DPSRReport>();
                                        // The records are released before the loop, and the rows
                                        // are read through the local list.
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                // The filter is keyed on the client code column,
                                                // with the same rule as the order reports: a BRANCH
                                                // user with a map and a known client, or an ADMIN
                                                // user with a map.
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                DPSRReport item = new DPSRReport();
                                                // Update ClientCode
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(31817))];
                                                // ReportDate is read from the same header name that
                                                // the order report uses for OrderDate.
                                                item.ReportDate = val[Array.IndexOf(paramName, Strings.Get(31853))];
                                                item.Exchange = val[Array.IndexOf(paramName, Strings.Get(31800))].Trim();
                                                // ScripCode again puts the trimmed exchange in front
                                                // of the code field.
                                                item.ScripCode = string.Concat(item.Exchange, val[Array.IndexOf(paramName, Strings.Get(31864))]);
                                                // The quantities and values mix Utility.ToDecimal
                                                // with Convert.ToDecimal. For the Convert.ToDecimal
                                                // fields, an empty value drops the row.
                                                item.OpeningQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33080))], 2);
                                                // PurchasedQty, SoldQty, DpQty and PoolQty use
                                                // Convert.ToDecimal and must be numeric.
                                                item.PurchasedQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33101))]);
                                                item.SoldQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33124))]);
                                                item.ClosingQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33129))], 2);
                                                item.PledgedQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(23220))], 2);
                                                item.FreeQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33138))], 2);
                                                item.DpQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33151))]);
                                                item.PoolQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33168))]);
                                                item.ClosingPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33187))], 2);
                                                item.HoldingValue = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33196))], 2);
                                                item.MarginQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33215))], 2);
                                                item.CollateralValue = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33232))], 2);
                                                item.HaircutValue = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33249))], 2);
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        // An empty result is passed on as an empty report for type
                                        // 32.
                                        if (responseColl.Count > 0)
                                        {
                                            DpsrReportParent parentObj = new DpsrReportParent();

                                            // This type's code is written as a literal, matching
                                            // the case label.
                                            parentObj.TransCode = 32;

                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.DPSRReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            // Sent to the first ConnList entry, like the other
                                            // reports.
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);
                                            APILogger.Instance.Info(Strings.Get(33276) + parentObj.GetStructInfo());
                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            // Passes type 32 and the fixed message
                                            // Strings.Get(21584).
                                            SendEmptyReport(32, Strings.Get(21584));
                                        }
                                    }
                                    // Resets the owner's state so a new request can start over.
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception err)
                            {
                                // Report-level failures are logged, and the owner stays pending
                                // with its records.
                                APILogger.Instance.Error(err.ToString());
                            }
                            #endregion
                            break;
                        // Type 36 builds CashNetPositionReport rows. The scrip name is looked up
                        // through ScripMaster rather than read from the row.
                        case 36:
                            #region
                            try
                            {
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    string[] paramName;

                                    if (registeredClients.Count > 1)
                                    {
                                        paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        // Holds only the position rows that were kept.
                                        List<CashNetPositionReport> responseColl = new List<CashNetPositionReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                CashNetPositionReport item = new CashNetPositionReport();
                                                // The exchange is trimmed before it is used for the
                                                // key and the ScripMaster lookup.
                                                item.Exchange = val[Array.IndexOf(paramName, Strings.Get(31800))].ToString().Trim();

                                                // Update ScripCode
                                                item.ScripCode = val[Array.IndexOf(paramName, Strings.Get(31864))].ToString();

                                                // ScripKey joins the exchange and the code with no
                                                // separator. For example, "AB" and "500" give
                                                // "AB500", and that key is then passed to GetScrip
                                                // together with the exchange.
                                                item.ScripKey = string.Concat(item.Exchange, item.ScripCode);

                                                // The test fails only when both the exchange and
                                                // ScripKey are empty. Since ScripKey already
                                                // contains the exchange, that means both fields were
                                                // empty.
                                                if (!string.IsNullOrEmpty(string.Concat(item.Exchange, item.ScripKey)))
                                                {
                                                    // The cast to CashScripMaster throws if GetScrip
                                                    // returns another type. A null result throws on
                                                    // .ScripName. Either way the exception goes to the
                                                    // row catch below.
                                                    if (!string.IsNullOrEmpty(((CashScripMaster)ScripMaster.GetScrip(item.Exchange, item.ScripKey)).ScripName))
                                                    {
                                                        // GetScrip is called a second time to read the name,
                                                        // after the first call has checked that it is not
                                                        // empty.
                                                        item.ScripName = ((CashScripMaster)ScripMaster.GetScrip(item.Exchange, item.ScripKey)).ScripName;
                                                    }
                                                    else
                                                    {
                                                        // When the looked-up name is empty, the fixed text
                                                        // Strings.Get(33363) is used as the name.
                                                        item.ScripName = Strings.Get(33363);
                                                    }
                                                }
                                                else
                                                {
                                                    // The same fixed name is used when there is no key
                                                    // to look up.
                                                    item.ScripName = Strings.Get(33363);
                                                }

                                                // ProductType is a fixed text for every position row
                                                // and is not read from the row.
                                                item.ProductType = Strings.Get(33368);
                                                item.OpeningPrice = Convert.ToDouble(val[Array.IndexOf(paramName, Strings.Get(33389))]);
                                                item.NetBuyQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33402))], 2);
                                                item.NetSellQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33417))], 2);
                                                // BuyRate is parsed as a double, while the
                                                // neighbouring SellRate goes through
                                                // Utility.ToDecimal.
                                                item.BuyRate = Convert.ToDouble(val[Array.IndexOf(paramName, Strings.Get(33434))]);
                                                item.SellRate = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33449))], 2);
                                                item.NetPositionQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33466))], 2);
                                                item.BodPositionQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33485))], 2);
                                                item.NetAvgRate = Convert.ToDouble(val[Array.IndexOf(paramName, Strings.Get(33500))]);
                                                item.MarkToMarket = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33519))], 2);
                                                item.MarketBuyQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33215))], 2);
                                                item.MarketSellQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33532))], 2);
                                                item.NetBodAmount = Convert.ToDouble(val[Array.IndexOf(paramName, Strings.Get(33539))]);
                                                // A row is added only after every field, including
                                                // the name lookup, has been set without error.
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                // As in other reports, a failing row is logged and
                                                // skipped, and the remaining rows are still reported.
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        // An empty result is passed on as an empty report for type
                                        // 36.
                                        if (responseColl.Count > 0)
                                        {
                                            CashNetPositionReportParent parentObj = new CashNetPositionReportParent();

                                            // The net position report is sent with TransCode 36.
                                            parentObj.TransCode = 36;

                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.netPositionReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);

                                            APILogger.Instance.Info(Strings.Get(33550) + parentObj.GetStructInfo());

                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            // Passes type 36 and the fixed message
                                            // Strings.Get(21584).
                                            SendEmptyReport(36, Strings.Get(21584));
                                        }
                                    }
                                    // Resets the owner's state once the report has been handled.
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception err)
                            {
                                // Reached when the report as a whole fails. Only the fixed message
                                // and exception are logged, and the request stays pending.
                                APILogger.Instance.LogException(Strings.Get(33653), err);
                            }
                            #endregion
                            break;
                        // Type 42 builds TurnOverReport rows. Unlike most types, its catch block
                        // also clears the owner's state.
                        case 42:
                            #region
                            try
                            {
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    string[] paramName;

                                    if (registeredClients.Count > 1)
                                    {
                                        paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        // Holds only the turnover rows that were kept.
                                        List<TurnOverReport> responseColl = new List<TurnOverReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                TurnOverReport item = new TurnOverReport();
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(31817))];
                                                // MarketType is read from the column named by
                                                // Strings.Get(33702).
                                                item.MarketType = val[Array.IndexOf(paramName, Strings.Get(33702))];
                                                item.ReportDate = val[Array.IndexOf(paramName, Strings.Get(31853))];
                                                // BuyQty, SellQty, BuyRate and SellRate use
                                                // Convert.ToDecimal, so each must hold numeric text
                                                // or the row is dropped.
                                                item.BuyQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32742))]);
                                                item.SellQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33389))]);
                                                item.BuyRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33434))]);
                                                item.SellRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33713))]);
                                                item.BuyValue = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33726))], 2);
                                                item.NetBuyQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33402))], 2);
                                                item.SellValue = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33749))], 2);
                                                item.BodPositionQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33485))], 2);
                                                item.NetValue = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33766))], 2);
                                                item.CarryForwardQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33791))]);
                                                item.DeliveryQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33814))]);
                                                item.TurnOver = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33831))], 2);
                                                item.MarginQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33215))], 2);
                                                item.OtherMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33532))], 2);
                                                item.AmountBlocked = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33850))], 2);
                                                item.Exchange = val[Array.IndexOf(paramName, Strings.Get(31800))].Trim();
                                                item.Segment = val[Array.IndexOf(paramName, Strings.Get(33857))];
                                                // ExposureMargin can come from either of two column
                                                // names, and the first one is preferred. If the
                                                // header has neither, the field stays at its
                                                // default.
                                                if (paramName.Contains(Strings.Get(33884)))
                                                {
                                                    item.ExposureMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33884))], 2);
                                                }
                                                else if (paramName.Contains(Strings.Get(33911)))
                                                {
                                                    item.ExposureMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33911))], 2);
                                                }
                                                // SpanMargin is chosen from two possible column
                                                // names in the same way.
                                                if (paramName.Contains(Strings.Get(33938)))
                                                {
                                                    item.SpanMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33938))], 2);
                                                }
                                                else if (paramName.Contains(Strings.Get(33969)))
                                                {
                                                    item.SpanMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33969))], 2);
                                                }
                                                // TotalMargin, Brokerage and NetAmount are required,
                                                // and a header without any of them drops every row.
                                                item.TotalMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34000))], 2);
                                                item.Brokerage = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34037))], 2);
                                                item.NetAmount = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34054))], 2);
                                                // Remarks is required in this format, unlike in the
                                                // order reports.
                                                item.Remarks = val[Array.IndexOf(paramName, Strings.Get(34071))];

                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        if (responseColl.Count > 0)
                                        {
                                            TurnOverReportParent parentObj = new TurnOverReportParent();

                                            // The turnover report is sent with TransCode 42.
                                            parentObj.TransCode = 42;

                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.TurnOverReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);
                                            APILogger.Instance.Info(Strings.Get(34092) + parentObj.GetStructInfo());
                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            SendEmptyReport(42, Strings.Get(21584));
                                        }
                                    }
                                    // After a complete report, the state is cleared just as in the
                                    // other types.
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception e1)
                            {
                                // Unlike most types, a failure here also clears the list, the
                                // records and the pending entry, so the owner starts over instead
                                // of staying pending.
                                APILogger.Instance.Error(e1.ToString());
                                // Clearing the list here empties it even when the failure came
                                // after the records were already released.
                                registeredClients.Clear();
                                RemoveReportRecords(requestOwner);
                                pendingReportRequests.Remove(requestOwner);
                            }
                            #endregion
                            break;
                        #endregion
                        #region Equity History
                        // Type 33 builds CashOrderDetailsReport rows with no user filter, so every
                        // data row that parses is included.
                        case 33:
                            #region
                            try
                            {
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    // As elsewhere, a header plus at least one data row is needed
                                    // before any row is parsed.
                                    if (registeredClients.Count > 1)
                                    {
                                        string[] paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        List<CashOrderDetailsReport> responseColl = new List<CashOrderDetailsReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                // No visibility check runs here, so an ADMIN user, a
                                                // BRANCH user and any other user type all get the
                                                // same rows.
                                                CashOrderDetailsReport item = new CashOrderDetailsReport();
                                                // This format uses its own column names, such as
                                                // Strings.Get(34236) and Strings.Get(34265), which
                                                // the history and derivative-details types also use.
                                                item.OrderNumber = val[Array.IndexOf(paramName, Strings.Get(34236))];
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(34265))];
                                                item.CpCode = val[Array.IndexOf(paramName, Strings.Get(34302))];
                                                item.OrderRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34343))]);
                                                item.TradeRate = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34362))], 2);
                                                item.OrderQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34385))], 2);
                                                item.DisclosedQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32223))], 2);
                                                item.AvgPrice = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32264))], 2);
                                                item.CancelledQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32301))], 2);
                                                item.FilledQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34424))], 2);
                                                item.RejectedQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(32324))], 2);

                                                item.DealerId = val[Array.IndexOf(paramName, Strings.Get(34453))];
                                                // Text is read only when the row has exactly as many
                                                // fields as the header. A shorter or longer row
                                                // keeps the default Text but is still added.
                                                if (val.Length == paramName.Length)
                                                {
                                                    item.Text = val[Array.IndexOf(paramName, Strings.Get(34470))];
                                                }
                                                // The row is added once its required fields have
                                                // parsed.
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        if (responseColl.Count > 0)
                                        {
                                            CashOrderDetailsRptParent parentObj = new CashOrderDetailsRptParent();

                                            parentObj.TransCode = 33;

                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.CashOrderDetailsReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);

                                            APILogger.Instance.Info(Strings.Get(34489) + parentObj.GetStructInfo());

                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            SendEmptyReport(33, Strings.Get(21584));
                                        }
                                    }
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception e1)
                            {
                                // Logs the exception message and stack trace joined with fixed
                                // texts. The owner stays pending with its records.
                                APILogger.Instance.Error(string.Concat(Strings.Get(34592), e1.Message, Strings.Get(34687), e1.StackTrace));
                            }
                            #endregion
                            break;
                        // Type 34 builds CashTradeDetailsReport rows. Its filter checks the value
                        // in the column named by Strings.Get(34236).
                        case 34:
                            #region
                            try
                            {
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    if (registeredClients.Count > 1)
                                    {
                                        string[] paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        List<CashTradeDetailsReport> responseColl = new List<CashTradeDetailsReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');

                                                #region ENTRY CONDITION
                                                // Same visibility rule as the order reports, but the
                                                // code looked up in the map and ClientList comes
                                                // from the column named by Strings.Get(34236).
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(34236))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(34236))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                CashTradeDetailsReport item = new CashTradeDetailsReport();
                                                // OrderNumber is read from the column named by
                                                // Strings.Get(34714), and the exchange from the one
                                                // named by Strings.Get(34749).
                                                item.OrderNumber = val[Array.IndexOf(paramName, Strings.Get(34714))];
                                                item.Exchange = val[Array.IndexOf(paramName, Strings.Get(34749))].Trim();
                                                item.TradeNumber = val[Array.IndexOf(paramName, Strings.Get(34776))];
                                                item.Symbol = val[Array.IndexOf(paramName, Strings.Get(34793))];
                                                item.DealerId = val[Array.IndexOf(paramName, Strings.Get(34453))];
                                                item.Series = val[Array.IndexOf(paramName, Strings.Get(34818))];
                                                item.InstrumentType = val[Array.IndexOf(paramName, Strings.Get(34841))];
                                                item.SettlementType = val[Array.IndexOf(paramName, Strings.Get(34858))];
                                                // ScripCode puts the trimmed exchange in front of
                                                // the code field, as in the other cash reports.
                                                item.ScripCode = string.Concat(item.Exchange, val[Array.IndexOf(paramName, Strings.Get(34907))]);
                                                // TradeRate, TradeValue and BrokerageAmount use
                                                // Convert.ToDecimal and must be numeric. TradeQty
                                                // goes through Utility.ToDecimal.
                                                item.TradeRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34948))]);
                                                item.TradeQty = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34967))], 2);
                                                item.TradeTime = val[Array.IndexOf(paramName, Strings.Get(34990))];
                                                // A row with an empty trade value throws here and is
                                                // dropped through the row catch.
                                                item.TradeValue = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35021))]);
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(34265))];
                                                item.BrokerageAmount = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35046))]);
                                                item.BuySell = val[Array.IndexOf(paramName, Strings.Get(35083))];
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        if (responseColl.Count > 0)
                                        {
                                            CashTradeDetailsRptParent parentObj = new CashTradeDetailsRptParent();

                                            parentObj.TransCode = 34;

                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.CashTradeDetailsReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);

                                            APILogger.Instance.Info(Strings.Get(35110) + parentObj.GetStructInfo());

                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            // Passes type 34 and the fixed message
                                            // Strings.Get(21584).
                                            SendEmptyReport(34, Strings.Get(21584));
                                        }
                                    }
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception e1)
                            {
                                // A report-level failure leaves the owner pending with its
                                // records.
                                APILogger.Instance.Error(e1.ToString());
                            }
                            #endregion
                            break;

                        #endregion
                        #region Derivative Order Details
                        // These five types share one body of DerivativeOrderDetailsReport parsing.
                        // The transaction code and log prefix are then chosen from the type.
                        case 43:
                        case 45:
                        case 47:
                        case 50:
                        case 52:
                            #region
                            try
                            {
                                // Uses the same completion test as the other types, and stops the
                                // timer under the key built from reqOwner[1].
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    if (registeredClients.Count > 1)
                                    {
                                        string[] paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        List<DerivativeOrderDetailsReport> responseColl = new List<DerivativeOrderDetailsReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                // The filter uses the column named by
                                                // Strings.Get(34236), which is also the column read
                                                // into OrderNumber below.
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(34236))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(34236))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                // Each row fills a DerivativeOrderDetailsReport.
                                                // Most text fields are copied as they are, and
                                                // several numeric-looking fields stay strings.
                                                DerivativeOrderDetailsReport item = new DerivativeOrderDetailsReport();
                                                item.DealerId = val[Array.IndexOf(paramName, Strings.Get(34453))];
                                                item.ExchangeOrderNumber = val[Array.IndexOf(paramName, Strings.Get(35209))];

                                                item.Exchange = val[Array.IndexOf(paramName, Strings.Get(34749))].Trim();
                                                item.BuyRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34343))]);
                                                item.SellRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34362))]);
                                                item.OrderType = val[Array.IndexOf(paramName, Strings.Get(35220))];
                                                item.SettlementType = val[Array.IndexOf(paramName, Strings.Get(34858))];
                                                // The symbol field decides ScripDescription and
                                                // ScripName, as in the derivative order report
                                                // above. ScripDescription ends up as
                                                // Strings.Get(19054) in both branches.
                                                if (val[Array.IndexOf(paramName, Strings.Get(34793))] == Strings.Get(19054) || val[Array.IndexOf(paramName, Strings.Get(34793))] == Strings.Get(19054))
                                                {
                                                    item.ScripDescription = val[Array.IndexOf(paramName, Strings.Get(34793))];
                                                    item.ScripName = string.Empty;
                                                }
                                                else
                                                {
                                                    item.ScripDescription = Strings.Get(19054);
                                                    item.ScripName = val[Array.IndexOf(paramName, Strings.Get(34793))];
                                                }
                                                item.ExpiryDate = val[Array.IndexOf(paramName, Strings.Get(35245))];
                                                item.BuySell = val[Array.IndexOf(paramName, Strings.Get(35083))];
                                                item.OrderStatus = val[Array.IndexOf(paramName, Strings.Get(35270))];
                                                item.ProductType = val[Array.IndexOf(paramName, Strings.Get(35301))];
                                                item.ClientName = val[Array.IndexOf(paramName, Strings.Get(35320))];
                                                item.Series = val[Array.IndexOf(paramName, Strings.Get(34818))];
                                                item.UserTerminal = val[Array.IndexOf(paramName, Strings.Get(32380))];
                                                item.InstrumentType = val[Array.IndexOf(paramName, Strings.Get(34841))];
                                                item.OrderValidity = val[Array.IndexOf(paramName, Strings.Get(35349))];
                                                // OpenInterest, OpenInterestChange, PremiumValue,
                                                // the average rates, OrderQty and ModifyQty all use
                                                // Convert.ToDecimal, so any of them being empty
                                                // drops the row.
                                                item.OpenInterest = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35386))]);
                                                item.OpenInterestChange = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35405))]);
                                                // StrikePrice is stored as text here, whereas the
                                                // derivative order report parses it as a decimal.
                                                item.StrikePrice = val[Array.IndexOf(paramName, Strings.Get(35422))];
                                                item.PremiumValue = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35447))]);
                                                item.BuyAvgRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35474))]);
                                                item.SellAvgRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35513))]);
                                                item.TotalBuyAvg = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35540))]);
                                                item.OrderQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34385))]);

                                                item.OriginalDate = val[Array.IndexOf(paramName, Strings.Get(35569))];
                                                item.OriginalTime = val[Array.IndexOf(paramName, Strings.Get(35602))];
                                                item.OriginalType = val[Array.IndexOf(paramName, Strings.Get(35617))];
                                                item.ScripStatus = val[Array.IndexOf(paramName, Strings.Get(35646))];
                                                item.OrderNumber = val[Array.IndexOf(paramName, Strings.Get(34236))];
                                                item.Status = val[Array.IndexOf(paramName, Strings.Get(35671))];
                                                // DisclosedQty, ValidDays, TriggerPrice and
                                                // PendingQty are copied as text, with no parsing.
                                                item.DisclosedQty = val[Array.IndexOf(paramName, Strings.Get(35692))];
                                                item.ValidDays = val[Array.IndexOf(paramName, Strings.Get(35729))];
                                                item.TriggerPrice = val[Array.IndexOf(paramName, Strings.Get(35764))];
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(34265))];
                                                item.ModifyQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35801))]);
                                                item.ErrorMessage = val[Array.IndexOf(paramName, Strings.Get(35820))];
                                                item.PendingQty = val[Array.IndexOf(paramName, Strings.Get(35845))];
                                                item.BrokerId = val[Array.IndexOf(paramName, Strings.Get(35878))];
                                                item.TerminalId = val[Array.IndexOf(paramName, Strings.Get(35901))];
                                                item.TimeStamp = val[Array.IndexOf(paramName, Strings.Get(35924))];
                                                item.Text = val[Array.IndexOf(paramName, Strings.Get(35941))];
                                                item.FutureName = val[Array.IndexOf(paramName, Strings.Get(35964))];
                                                item.OptionType = val[Array.IndexOf(paramName, Strings.Get(35991))];
                                                item.TradeTime = val[Array.IndexOf(paramName, Strings.Get(36020))];
                                                item.Remarks = val[Array.IndexOf(paramName, Strings.Get(32532))];
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        if (responseColl.Count > 0)
                                        {
                                            DerivativeOrderDetailsRptParent parentObj = new DerivativeOrderDetailsRptParent();
                                            // The log prefix starts with the type-43 text and is
                                            // replaced by the switch below.
                                            string strOB = Strings.Get(36047);
                                            // Matches the message type to its own code and log
                                            // prefix. Each of the five types that reach this block
                                            // sets both.
                                            switch (mtype)
                                            {
                                                case 43:
                                                    parentObj.TransCode = 43;
                                                    strOB = Strings.Get(36047);
                                                    break;
                                                case 45:
                                                    parentObj.TransCode = 45;
                                                    strOB = Strings.Get(36160);
                                                    break;
                                                case 47:
                                                    parentObj.TransCode = 47;
                                                    strOB = Strings.Get(36279);
                                                    break;
                                                case 50:
                                                    parentObj.TransCode = 50;
                                                    strOB = Strings.Get(36402);
                                                    break;
                                                case 52:
                                                    parentObj.TransCode = 52;
                                                    strOB = Strings.Get(36517);
                                                    break;
                                                case 44:
                                                    break;
                                                case 46:
                                                    break;
                                            }

                                            // RecordCount is the number of items kept after
                                            // filtering and parsing.
                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.DerivativeOrderDetailsReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);

                                            // The log line uses the prefix chosen for this type.
                                            APILogger.Instance.Info(strOB + parentObj.GetStructInfo());
                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            // Starts at -1 and is set to the message type by the
                                            // switch, so the empty report carries the same code as
                                            // the request.
                                            short strTT = -1;
                                            switch (mtype)
                                            {
                                                case 43:
                                                    strTT = 43;
                                                    break;
                                                case 45:
                                                    strTT = 45;
                                                    break;
                                                case 47:
                                                    strTT = 47;
                                                    break;
                                                case 50:
                                                    strTT = 50;
                                                    break;
                                                case 52:
                                                    strTT = 52;
                                                    break;
                                                case 44:
                                                    break;
                                                case 46:
                                                    break;
                                            }
                                            // Passes the chosen type code and the fixed message
                                            // Strings.Get(21584).
                                            SendEmptyReport(strTT, Strings.Get(21584));
                                        }
                                    }
                                    // Cleanup after a completed report, as in the other types.
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception err)
                            {
                                // Logs the failure, and the owner stays pending with its records.
                                APILogger.Instance.Error(err.ToString());
                            }
                            #endregion
                            break;

                        #endregion
                        #region Derivative Trade Details
                        // These five types share DerivativeTradeDetailsReport parsing. Here the
                        // count check and timer stop sit outside the try.
                        case 44:
                        case 46:
                        case 48:
                        case 51:
                        case 53:
                            #region
                            // This test is not inside a case-level try, so a non-numeric total in
                            // e[6] throws to the outer catch at the end of the method.
                            if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                            {
                                // Stops the timer before the try, so it is stopped even if the
                                // parsing below fails.
                                StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                // From here on, a failure is logged, and the owner stays pending
                                // with its records.
                                try
                                {
                                    if (registeredClients.Count > 1)
                                    {
                                        string[] paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        List<DerivativeTradeDetailsReport> responseColl = new List<DerivativeTradeDetailsReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(34236))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(34236))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                DerivativeTradeDetailsReport item = new DerivativeTradeDetailsReport();
                                                item.Exchange = val[Array.IndexOf(paramName, Strings.Get(34749))].Trim();
                                                item.OrderNumber = val[Array.IndexOf(paramName, Strings.Get(34714))];
                                                item.TradeNumber = val[Array.IndexOf(paramName, Strings.Get(34776))];
                                                // The symbol handling matches the order-details
                                                // branch: ScripDescription takes the value of
                                                // Strings.Get(19054) either way.
                                                if (val[Array.IndexOf(paramName, Strings.Get(34793))] == Strings.Get(19054) || val[Array.IndexOf(paramName, Strings.Get(34793))] == Strings.Get(19054))
                                                {
                                                    item.ScripDescription = val[Array.IndexOf(paramName, Strings.Get(34793))];
                                                    item.ScripName = string.Empty;
                                                }
                                                else
                                                {
                                                    item.ScripDescription = Strings.Get(19054);
                                                    item.ScripName = val[Array.IndexOf(paramName, Strings.Get(34793))];
                                                }
                                                item.DealerId = val[Array.IndexOf(paramName, Strings.Get(34453))];
                                                item.Series = val[Array.IndexOf(paramName, Strings.Get(34818))];
                                                item.InstrumentType = val[Array.IndexOf(paramName, Strings.Get(34841))];
                                                item.SettlementType = val[Array.IndexOf(paramName, Strings.Get(34858))];
                                                item.MarketType = val[Array.IndexOf(paramName, Strings.Get(33702))];
                                                // TradeRate, TradeQty, TradeValue and
                                                // BrokerageAmount use Convert.ToDecimal, so an empty
                                                // value drops the row.
                                                item.TradeRate = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34948))]);
                                                item.TradeQty = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(34967))]);
                                                item.TradeTime = val[Array.IndexOf(paramName, Strings.Get(34990))];
                                                item.TradeValue = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35021))]);
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(34265))];
                                                // ModifyQty is copied as text here, while the
                                                // order-details format parses it as a decimal.
                                                item.ModifyQty = val[Array.IndexOf(paramName, Strings.Get(35801))];
                                                item.BrokerageAmount = Convert.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(35046))]);
                                                item.BrokerId = val[Array.IndexOf(paramName, Strings.Get(35878))];
                                                item.TerminalId = val[Array.IndexOf(paramName, Strings.Get(35901))];
                                                item.TimeStamp = val[Array.IndexOf(paramName, Strings.Get(35924))];
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        if (responseColl.Count > 0)
                                        {
                                            DerivativeTradeDetailsRptParent parentObj = new DerivativeTradeDetailsRptParent();
                                            // The prefix is empty until the switch below assigns
                                            // the one for this type.
                                            string strOB = string.Empty;
                                            // Sets the code and log prefix for each of the five
                                            // trade-details types that reach this block.
                                            switch (mtype)
                                            {
                                                case 44:
                                                    parentObj.TransCode = 44;
                                                    strOB = Strings.Get(36634);
                                                    break;
                                                case 46:
                                                    parentObj.TransCode = 46;
                                                    strOB = Strings.Get(36749);
                                                    break;
                                                case 48:
                                                    parentObj.TransCode = 48;
                                                    strOB = Strings.Get(36870);
                                                    break;
                                                case 51:
                                                    parentObj.TransCode = 51;
                                                    strOB = Strings.Get(36995);
                                                    break;
                                                case 53:
                                                    parentObj.TransCode = 53;
                                                    strOB = Strings.Get(37110);
                                                    break;
                                                default:
                                                    strOB = Strings.Get(36634);
                                                    break;
                                            }
                                            // RecordCount counts only the kept trade rows.
                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.DerivativeTradeDetailsReportResponseItems = responseColl.ToArray();
                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);
                                            APILogger.Instance.Info(strOB + parentObj.GetStructInfo());

                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            // Starts at -1, and the switch sets it to the message
                                            // type for the empty report.
                                            short strTT = -1;
                                            switch (mtype)
                                            {
                                                case 44:
                                                    strTT = 44;
                                                    break;
                                                case 46:
                                                    strTT = 46;
                                                    break;
                                                case 48:
                                                    strTT = 48;
                                                    break;
                                                case 51:
                                                    strTT = 51;
                                                    break;
                                                case 53:
                                                    strTT = 53;
                                                    break;
                                                case 45:
                                                    break;
                                                case 47:
                                                    break;
                                            }
                                            // Passes the chosen type code and the fixed message
                                            // Strings.Get(21584).
                                            SendEmptyReport(strTT, Strings.Get(21584));
                                        }
                                    }
                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                                catch (Exception err)
                                {
                                    // This catch covers parsing and sending, but not the count
                                    // check above it.
                                    APILogger.Instance.Error(err.ToString());
                                }
                            }
                            #endregion
                            break;
                        #endregion
                        #region Limit Detail
                        // Type 35 builds CashLimitReport rows, and several of its fields are
                        // optional.
                        case 35:
                            #region
                            try
                            {
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    if (registeredClients.Count > 1)
                                    {
                                        // The header gives the positions of the limit columns.
                                        string[] paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        List<CashLimitReport> responseColl = new List<CashLimitReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                CashLimitReport item = new CashLimitReport();
                                                // Update ClientCode
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(31817))];
                                                // The limit amounts go through Utility.ToDecimal
                                                // with 2 as the second argument.
                                                item.AmountLimit = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37227))], 2);
                                                item.AmountUtilized = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37264))], 2);
                                                item.OrderAmount = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37313))], 2);
                                                item.AvailableLimit = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37338))], 2);
                                                // PremiumPosition is read only when the header has
                                                // that column. Otherwise the field keeps its
                                                // default.
                                                if (paramName.Contains(Strings.Get(37353)))
                                                {
                                                    item.PremiumPosition = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37353))], 2);
                                                }
                                                item.MarginPercent = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37368))], 2);
                                                item.ScripwiseMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37405))], 2);
                                                item.LedgerBalance = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37466))], 2);
                                                // OtherMargin is optional in the same way.
                                                if (paramName.Contains(Strings.Get(37503)))
                                                {
                                                    item.OtherMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37503))], 2);
                                                }
                                                item.NetLedgerBalance = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37516))], 2);
                                                item.AdditionalMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37537))], 2);
                                                item.ExposureMargin = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37550))], 2);
                                                // PremiumReceived is optional in the same way.
                                                if (paramName.Contains(Strings.Get(37585)))
                                                {
                                                    item.PremiumReceived = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37585))], 2);
                                                }
                                                // NetFundsAvailable is required, and a header
                                                // without it drops every row.
                                                item.NetFundsAvailable = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37622))], 2);
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        if (responseColl.Count > 0)
                                        {
                                            CashLimitReportParent parentObj = new CashLimitReportParent();

                                            // The limit report is sent with TransCode 35.
                                            parentObj.TransCode = 35;

                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.CashLimitReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);

                                            APILogger.Instance.Info(Strings.Get(37643) + parentObj.GetStructInfo());
                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            SendEmptyReport(35, Strings.Get(21584));
                                        }
                                    }

                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception err)
                            {
                                // A report-level failure leaves the owner pending with its
                                // records.
                                APILogger.Instance.Error(err.ToString());
                            }
                            #endregion
                            break;
                        #endregion
                        #region Commodity Limit EOD
                        // Type 49 builds CommodityLimitReport rows, and two of its fields are
                        // optional.
                        case 49:
                            #region
                            try
                            {
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    if (registeredClients.Count > 1)
                                    {
                                        string[] paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        List<CommodityLimitReport> responseColl = new List<CommodityLimitReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                CommodityLimitReport item = new CommodityLimitReport();
                                                // Update ClientCode
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(31817))];
                                                // OpeningBalance, AdditionalLimits, TotalLimit and
                                                // AmountUtilized are required columns.
                                                item.OpeningBalance = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37730))], 2);
                                                item.AdditionalLimits = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37737))], 2);
                                                item.TotalLimit = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37756))], 2);
                                                item.AmountUtilized = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37763))], 2);
                                                // OrderAmount takes the column named by
                                                // Strings.Get(37790) when the header has it, and the
                                                // one named by Strings.Get(33532) otherwise. With
                                                // neither, it stays at its default.
                                                if (paramName.Contains(Strings.Get(37790)))
                                                {
                                                    item.OrderAmount = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37790))], 2);
                                                }
                                                else if (paramName.Contains(Strings.Get(33532)))
                                                {
                                                    item.OrderAmount = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33532))], 2);
                                                }
                                                item.AmountBlocked = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33850))], 2);
                                                item.AvailableLimit = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37807))], 2);
                                                // MarginUtilized is read only when the header has
                                                // that column.
                                                if (paramName.Contains(Strings.Get(37826)))
                                                {
                                                    item.MarginUtilized = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37826))], 2);
                                                }
                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        // An empty result is passed on as an empty report for type
                                        // 49.
                                        if (responseColl.Count > 0)
                                        {
                                            CommodityLimitReportParent parentObj = new CommodityLimitReportParent();

                                            // Both branches set the same code, so this header
                                            // check does not change the output.
                                            if (paramName.Contains(Strings.Get(37826)))
                                            {
                                                parentObj.TransCode = 49;
                                            }
                                            else
                                            {
                                                parentObj.TransCode = 49;
                                            }

                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.CommodityLimitReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);

                                            APILogger.Instance.Info(Strings.Get(37859) + parentObj.GetStructInfo());
                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            SendEmptyReport(49, Strings.Get(21584));
                                        }
                                    }

                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception err)
                            {
                                APILogger.Instance.Error(err.ToString());
                            }
                            #endregion
                            break;
                        // Type 54 also builds CommodityLimitReport rows, but with alternative
                        // column names and a computed fallback for AvailableLimit.
                        case 54:
                            #region
                            try
                            {
                                if (reportRecords[requestOwner].Count() >= int.Parse(e[6]))
                                {
                                    StopReportTimer(GetReportTimerKey(reqOwner[1]));
                                    if (registeredClients.Count > 1)
                                    {
                                        string[] paramName = registeredClients[0].Split('|');      // Get Parameter Name
                                        // This type reuses the CommodityLimitReport item type from
                                        // type 49.
                                        List<CommodityLimitReport> responseColl = new List<CommodityLimitReport>();
                                        RemoveReportRecords(requestOwner);
                                        for (int j = 1; j < registeredClients.Count; j++)
                                        {
                                            try
                                            {
                                                string[] val = registeredClients[j].Split('|');
                                                #region ENTRY CONDITION
                                                if ((UserInfo.UserType != Constants.UserType.BRANCH
                                                    || branchClientMap == null
                                                    || (branchClientMap.Where(pair => pair.Value.Contains(val[Array.IndexOf(paramName, Strings.Get(31817))])).Count() <= 0
                                                        && UserInfo.ClientList.FirstOrDefault(client => client.UserId == val[Array.IndexOf(paramName, Strings.Get(31817))]) == null))
                                                    && (branchClientMap == null || UserInfo.UserType != Constants.UserType.ADMIN))
                                                {
                                                    continue;
                                                }
                                                #endregion
                                                CommodityLimitReport item = new CommodityLimitReport();
                                                // Update ClientCode
                                                item.ClientCode = val[Array.IndexOf(paramName, Strings.Get(31817))];

                                                item.OpeningBalance = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37730))], 2);
                                                item.AdditionalLimits = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37737))], 2);
                                                item.TotalLimit = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37756))], 2);

                                                // AmountUtilized prefers the column named by
                                                // Strings.Get(37763) and falls back to the one named
                                                // by Strings.Get(37956).
                                                if (paramName.Contains(Strings.Get(37763)))
                                                {
                                                    item.AmountUtilized = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37763))], 2);
                                                }
                                                else if (paramName.Contains(Strings.Get(37956)))
                                                {
                                                    item.AmountUtilized = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37956))], 2);
                                                }

                                                // The OrderAmount columns are checked in the
                                                // opposite order from type 49, so the one named by
                                                // Strings.Get(33532) wins when both are present.
                                                if (paramName.Contains(Strings.Get(33532)))
                                                {
                                                    item.OrderAmount = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33532))], 2);
                                                }
                                                else if (paramName.Contains(Strings.Get(37790)))
                                                {
                                                    item.OrderAmount = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37790))], 2);
                                                }

                                                item.AmountBlocked = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(33850))], 2);

                                                // CollateralAmount is optional, and it is part of
                                                // the computed AvailableLimit below.
                                                if (paramName.Contains(Strings.Get(37983)))
                                                {
                                                    item.CollateralAmount = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37983))], 2);
                                                }

                                                // AvailableLimit is read from the column named by
                                                // Strings.Get(37807) when the header has it.
                                                // Otherwise the alternative column below is used.
                                                if (paramName.Contains(Strings.Get(37807)))
                                                {
                                                    item.AvailableLimit = Utility.ToDecimal(val[Array.IndexOf(paramName, Strings.Get(37807))], 2);
                                                }
                                                else if (paramName.Contains(Strings.Get(38016)))
                                                {
                                                    // With the alternative column, its position is
                                                    // checked against the row's length first, because
                                                    // the row may be shorter than the header.
                                                    int ind = Array.IndexOf(paramName, Strings.Get(38016));
                                                    // A row that is too short does not throw here. The
                                                    // value is computed instead.
                                                    if (val.Length > ind)
                                                    {
                                                        item.AvailableLimit = Utility.ToDecimal(val[ind], 2);
                                                    }
                                                    else
                                                    {
                                                        // The computed limit is the sum of six fields
                                                        // already set for this row. For example, 1000 + 200
                                                        // + 50 + 30 + 20 + 0 gives 1300. A field left unset
                                                        // adds its initial value.
                                                        item.AvailableLimit = item.OpeningBalance + item.AdditionalLimits + item.AmountUtilized + item.OrderAmount + item.AmountBlocked + item.CollateralAmount;
                                                    }
                                                }

                                                responseColl.Add(item);
                                            }
                                            catch (Exception err)
                                            {
                                                APILogger.Instance.Error(err.ToString());
                                            }
                                        }
                                        if (responseColl.Count > 0)
                                        {
                                            CommodityLimitReportParent parentObj = new CommodityLimitReportParent();
                                            // This report is sent with TransCode 54 and the same
                                            // parent type as type 49.
                                            parentObj.TransCode = 54;
                                            parentObj.RecordCount = responseColl.Count;
                                            parentObj.CommodityLimitReportResponseItems = responseColl.ToArray();

                                            //Sending Response
                                            byte[] reportBuffer = ReportSerializer.Serialize(parentObj);

                                            KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();
                                            ServerListener.SendDataToID(connection.Key, reportBuffer);

                                            APILogger.Instance.Info(Strings.Get(38027) + parentObj.GetStructInfo());

                                            if (APITracker.Reference != null)
                                            {
                                                if (APISettings.Reference != null)
                                                {
                                                    if (APISettings.Reference.IsReport)
                                                    {
                                                        if (APISettings.Reference.IsSimple)
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.GetStructInfo());
                                                        }
                                                        else
                                                        {
                                                            APITracker.Reference.ReceivedData(parentObj.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                            parentObj = null;
                                        }
                                        else
                                        {
                                            SendEmptyReport(54, Strings.Get(21584));
                                        }
                                    }

                                    registeredClients.Clear();
                                    RemoveReportRecords(requestOwner);
                                    pendingReportRequests.Remove(requestOwner);
                                }
                            }
                            catch (Exception err)
                            {
                                // A report-level failure leaves the owner pending with its
                                // records.
                                APILogger.Instance.Error(err.ToString());
                            }
                            #endregion
                            break;
                            #endregion
                    }
                }
            }
            catch (Exception err)
            {
                // Logs any exception that the inner handlers did not catch. The method then
                // returns, and whatever state was already changed stays as it is.
                APILogger.Instance.Error(err.ToString());
            }
        }
    }
}
