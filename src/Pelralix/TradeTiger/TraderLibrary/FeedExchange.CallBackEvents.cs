/*
 * Consumes incoming feed messages one at a time from FeedsDataQueue, works out a transaction code
 * for each, and dispatches on it. The handlers parse exchange status, world indices, exchange and
 * alert messages, margin results, news, secondary feeds and multi-scrip snapshot quotes. Replies
 * that arrive in several packets are joined in shared state (MGETCount, data1, lstScripList2,
 * ExchangeSpanMarginInfo and a loop-local tick list). Results go out through callbacks and events
 * only once a packet's declared total is reached. Segments stored by the exchange status reply are
 * reused later, when the news-by-sequence reply subscribes secondary feeds. The loop is left on a
 * negative or None transaction code, and any other exception is reported before the next message
 * is taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Runs as an endless loop, and each pass handles exactly one dequeued message. Inside the
        /// switch, break leaves only the switch and moves on to the next message. The break
        /// statements before the switch leave the while loop and end the method.
        /// </summary>
        private void StartCallBackEvents()
        {
            // Separates the nine fields packed inside field 7 of a world index reply.
            const char FEED_SEPARATOR = '^';
            string[] Value;
            // Declared outside the loop so the out argument has storage; it is overwritten for
            // every message.
            int iTransactionCode = 0;
            // Lives across loop passes, collecting chart ticks from several MULTIPLESNAPQUOTE
            // packets until their count reaches the declared total.
            List<Tick> lstRealtimeMultipleScripReq = new List<Tick>();
            while (true)
            {
                try
                {
                    // Each queued item is an already split message, and its fields are addressed
                    // by fixed positions throughout the switch.
                    Value = FeedsDataQueue.Dequeue();
                    // Field 7 is tried first. When it is not a number, or it is zero, the code is
                    // taken from field 2 instead; the caret-packed payload of a world index reply
                    // is one case where field 7 is not a number.
                    bool isParsed = int.TryParse(Value[7].Trim(), out iTransactionCode);
                    if (iTransactionCode == 0 || !isParsed)
                    {
                        isParsed = int.TryParse(Value[2].Trim(), out iTransactionCode);
                        if (!isParsed)
                        {
                            // A message whose code cannot be read from either field is skipped
                            // rather than ending the loop.
                            continue;
                        }
                    }
                    // A negative code ends the loop and with it the method.
                    if (iTransactionCode < 0)
                    {
                        break;
                    }
                    // The cast accepts any integer, so a code with no matching handler falls to
                    // the default case and is ignored.
                    Constants.RequestTranCode reqTranCode = (Constants.RequestTranCode)iTransactionCode;
                    // Reaching None also ends the loop rather than skipping the message.
                    if (reqTranCode == Constants.RequestTranCode.None)
                    {
                        break;
                    }
                    switch (reqTranCode)
                    {
                        case Constants.RequestTranCode.EXCHSTATUS:
                            {
                                // The status reply is accepted only when field 8 equals this
                                // application's AppId and field 1 is a positive number. Otherwise
                                // the exchange error handler runs and nothing below changes. A
                                // non-numeric field 1 makes int.Parse throw, which the outer catch
                                // reports.
                                if (Value[8].Trim() != SystemConfigInfo.AppId || int.Parse(Value[1]) <= 0)
                                {
                                    OnExchangeError();
                                    break;
                                }
                                // ********* geting the Exchange Info and Market Timming **********
                                ExchangeSegmentList.Clear();
                                // Field 9 gives the number of segments. The segment list was
                                // emptied first, so each status reply rebuilds it completely, and
                                // data gets two slots per segment: a code followed by its status.
                                int totalSegment = int.Parse(Value[9]);
                                int lastIndex = 10;
                                // Reassigned for every code/status pair in the loop below.
                                Constants.ExCode exchangeId = Constants.ExCode.None;
                                string[] data = new string[totalSegment * 2];
                                List<string> tempData = new List<string>();

                                // Up to the first twelve entries (six code/status pairs) are copied
                                // straight from field 10 onward. Any segments beyond six are read
                                // from field 23, which leaves fields 22 and onward for the token
                                // and other data. With eight segments, data holds 16 slots: 12
                                // from the first block plus 4 from the second.
                                Array.Copy(Value, lastIndex, data, 0, Math.Min(data.Length, 3 * 4));

                                // With seven segments the second block adds one pair and the order
                                // stays as copied. From eight segments on, pairs are moved around.
                                // With eight, the copied order d0..d15 becomes d0 d1 d2 d3 d14 d15
                                // d4 d5 d12 d13 d6 d7 d8 d9 d10 d11, so the pairs from fields
                                // 25-26 and 23-24 land in the third and fifth pair slots.
                                if (totalSegment > 6)
                                {
                                    int totalSuffleSeg = totalSegment - 6;
                                    Array.Copy(Value, 13 + 10, data, 3 * 4, totalSuffleSeg * 2);
                                    tempData = data.ToList();
                                    if (totalSegment >= 8)
                                    {
                                        // Offsets count back from the end of the original data
                                        // array, not from tempData, so the trailing (totalSegment
                                        // - 8) pairs are never picked. With nine segments the
                                        // picks are data[14], data[15], data[12] and data[13].
                                        tempData.Insert(4, data[data.Length - ((totalSegment - 8) * 2 + 2)]);
                                        tempData.Insert(5, data[data.Length - ((totalSegment - 8) * 2 + 1)]);
                                        tempData.Insert(8, data[data.Length - ((totalSegment - 8) * 2 + 4)]);
                                        tempData.Insert(9, data[data.Length - ((totalSegment - 8) * 2 + 3)]);
                                        for (int i = 0; i < 4; i++)
                                        {
                                            // Removing four times at the same distance from the
                                            // end drops the four duplicated entries while keeping
                                            // the trailing (totalSegment - 8) pairs in place. With
                                            // eight segments it simply trims the last four items.
                                            tempData.RemoveAt(tempData.Count - ((totalSegment - 8) * 2 + 1));
                                        }
                                        // The pair whose code is the literal "2347698-20" is
                                        // forced to be the last pair. When that code is not
                                        // already at Count - 2, the code and its status are
                                        // appended and then removed from their old place. If the
                                        // literal is absent, IndexOf returns -1 and ElementAt
                                        // throws into the outer catch.
                                        if (tempData.IndexOf("2347698-20") != tempData.Count - 2)
                                        {
                                            int indexValue = tempData.IndexOf("2347698-20");
                                            tempData.Insert(tempData.Count, tempData.ElementAt(indexValue));
                                            tempData.Insert(tempData.Count, tempData.ElementAt(indexValue + 1));
                                            // Both removals use the same index because the first
                                            // one shifts the status entry into that position.
                                            tempData.RemoveAt(indexValue);
                                            tempData.RemoveAt(indexValue);
                                        }
                                    }
                                    // data is replaced by the reordered list only when more than
                                    // six segments arrive.
                                    data = tempData.ToArray();
                                }
                                // SetExchangesStatus sees the reordered code/status pairs before
                                // the segment list is rebuilt from them.
                                SetExchangesStatus(data);
                                // Walks the pairs two slots at a time, reading data[i] as the code
                                // and data[i + 1] as its status. With three segments j is 5 and i
                                // takes 0, 2 and 4.
                                for (int j = totalSegment * 2 - 1, i = 0; i < j;)
                                {
                                    // The status must parse as a long. A bad value throws and ends
                                    // the handling of this reply through the outer catch, leaving
                                    // the segment list partly filled.
                                    SegmentStatus = long.Parse(data[i + 1]);
                                    switch (data[i].Trim())
                                    {
                                        case "CM":
                                            exchangeId = Constants.ExCode.NSECM;
                                            break;
                                        case "FO":
                                            exchangeId = Constants.ExCode.NSEFO;
                                            break;
                                        case "NSX":
                                            exchangeId = Constants.ExCode.NSX;
                                            break;
                                        case "MCXOPT":
                                            exchangeId = Constants.ExCode.MCXOPT;
                                            break;
                                        case "MCXFUT":
                                            exchangeId = Constants.ExCode.MCXFUT;
                                            break;
                                        case "BSE":
                                            exchangeId = Constants.ExCode.BSE;
                                            break;
                                        case "NCDEX":
                                            exchangeId = Constants.ExCode.NCDEX;
                                            break;
                                        case "MFILL":
                                            exchangeId = Constants.ExCode.MFILL;
                                            break;
                                        // This literal is matched as it stands and recorded under
                                        // Others.
                                        case "2347698-20":
                                            exchangeId = Constants.ExCode.Others;
                                            break;
                                        default:
                                            exchangeId = Constants.ExCode.None;
                                            break;
                                    }
                                    // Codes not in the table are dropped, so the list can hold
                                    // fewer entries than totalSegment.
                                    if (exchangeId != Constants.ExCode.None)
                                    {
                                        ExchangeSegmentList.Add(exchangeId, SegmentStatus);
                                    }
                                    i += 2;
                                }
                                // Field 22 sits between the first copied block (fields 10 to 21)
                                // and the second (from field 23), and is stored as the segment
                                // token.
                                SegmentTocken = Value[22];
                                SystemConfigInfo.Reference.UpdateAdaptersWatchSProperty();
                                // The info callback runs last, after the segment list and token
                                // are in place.
                                UpdateInfoCallback(true);
                                break;
                            }
                        case Constants.RequestTranCode.EXCHSTATUS_DisconnectxID:
                            // Only a disconnect addressed to this application's AppId is acted on;
                            // others are ignored.
                            if (Value[8].Trim() == SystemConfigInfo.AppId)
                            {
                                DisconnectDataUpdate();
                            }
                            break;
                        case Constants.RequestTranCode.WORLDINDEXRESPONSE:
                            string[] indexDataInfo = Value[7].Split(FEED_SEPARATOR);
                            // Parts 0 to 3 and 8 are passed as text and parts 4 to 7 are parsed as
                            // doubles. Fewer than nine parts, or a non-numeric value, throws into
                            // the outer catch.
                            WorldIndice indexTemp = new WorldIndice(indexDataInfo[0], indexDataInfo[1], indexDataInfo[2], indexDataInfo[3], double.Parse(indexDataInfo[4]), double.Parse(indexDataInfo[5]), double.Parse(indexDataInfo[6]), double.Parse(indexDataInfo[7]), indexDataInfo[8]);
                            UpdatWorldIndex(indexTemp);
                            break;
                        case Constants.RequestTranCode.EXCH_MESSAGERESPONSE:
                            {
                                // The parser supplies a new message object, which is filled from
                                // the field array before it is handed to the callback.
                                ExchMessage exchmsz = MessageDataParser.parse();
                                MessageDataParser.AssignValuesToObject(exchmsz, Value);
                                CallBackNetGetMessagesInfo(exchmsz);
                                break;
                            }
                        case Constants.RequestTranCode.ALERTMESSAGERESPONSE:
                            {
                                // The alert text is field 6, passed on as received.
                                string AlertMessage = Value[6];
                                CallbackNetAlertMessages(AlertMessage);
                                break;
                            }
                        case Constants.RequestTranCode.SPANMARGINRESPONSE:
                        case Constants.RequestTranCode.PEAKMARGINRESPONSE:
                            {
                                // Field 8 equal to 3 marks the peak margin form of the reply. The
                                // same case also serves span margin codes, which are told apart by
                                // field 3 further down.
                                int peakMarginType = 3;
                                if (Value[8].Trim() == peakMarginType.ToString())
                                {
                                    if (Value[9] == Constants.PARAM_MAXREC)
                                    {
                                        // Field 11 is the entry count and entries start at field
                                        // 13. With a count of 2, fields 13 and 14 are collected.
                                        int segments = Convert.ToInt32(Value[11]);
                                        int ri = 13;

                                        List<string> _sPeakMargin = new List<string>();
                                        for (int i = 1; i <= segments; i++)
                                        {
                                            _sPeakMargin.Add(Value[ri]);
                                            ri++;
                                        }
                                        if (_sPeakMargin.Count > 0)
                                        {
                                            CallbackNetPeakMargin(_sPeakMargin);
                                        }
                                    }
                                    // The link-leg handler runs for every peak margin reply,
                                    // whether or not field 9 matched PARAM_MAXREC.
                                    OnPeakMarginLinkLegQty();
                                }
                                // Field 3 is the request id. Ids with one of these prefixes are
                                // span margin replies handled here, and every other reply goes to
                                // UpdateSpanMargin at the end of the case.
                                if (Value[3].StartsWith("SPANMARGIN") || Value[3].StartsWith("BULKSPANMARGIN") || Value[3].StartsWith("BASKETSPANMARGIN"))
                                {
                                    // A literal "null" in field 10 marks a failed request. Field
                                    // 11 carries comma-separated error info whose second item is
                                    // the code. Codes 1 to 4 map to the texts below, and any other
                                    // code leaves the message empty. Info with no comma makes the
                                    // index throw into the outer catch.
                                    if (Value[10] == "null")
                                    {
                                        string errorInfo = Value[11].ToString();
                                        SpanMarginCalculator.Reference.OnSpanMarginError(errorInfo);
                                        string errorCode = errorInfo.Split(',')[1];
                                        string errorMessage = "";
                                        switch (errorCode)
                                        {
                                            case "1":
                                                errorMessage = "Span margin service is not available.";
                                                break;
                                            case "2":
                                                errorMessage = "Invalid span margin request.";
                                                break;
                                            case "3":
                                                errorMessage = "Span margin data not found.";
                                                break;
                                            case "4":
                                                errorMessage = "Span margin request timed out.";
                                                break;
                                        }
                                        GeneralEvents.OnError(GeneralEvents.Reference, this, "====> SPANMARGIN Error response received: " + errorMessage);
                                        // Leaves the switch, so a failed reply never reaches
                                        // UpdateSpanMargin.
                                        break;
                                    }
                                    if (Value[10] == "ERROR")
                                    {
                                        GeneralEvents.OnError(GeneralEvents.Reference, this, "====> SPANMARGIN Error response received");
                                        break;
                                    }
                                    // Field 9 is the total number of records for the request and
                                    // field 10 the count in this packet; the entries start at
                                    // field 12.
                                    int totalRecord = Convert.ToInt32(Value[9]);
                                    int currentCount = Convert.ToInt32(Value[10]);
                                    int dataIndex = 12;
                                    string requestId = Value[3];
                                    // Counts are summed per request id under the lock. For 5
                                    // records sent as 3 and then 2, the stored total is 3 after
                                    // the first packet and 5 after the second.
                                    lock (ExchangeSpanMarginInfo)
                                    {
                                        if (ExchangeSpanMarginInfo.ContainsKey(requestId))
                                        {
                                            ExchangeSpanMarginInfo[requestId] = ExchangeSpanMarginInfo[requestId] + currentCount;
                                        }
                                        else
                                        {
                                            ExchangeSpanMarginInfo[requestId] = currentCount;
                                        }
                                        totalRecords = ExchangeSpanMarginInfo[requestId];
                                    }
                                    // Only the request currently awaited collects entries into the
                                    // shared list.
                                    if (CurrentRSreqId == requestId)
                                    {
                                        for (int i = 1; i <= currentCount; i++)
                                        {
                                            lstScripList2.Add(Value[dataIndex]);
                                            dataIndex++;
                                        }
                                        // Until the summed count equals the declared total,
                                        // entries stay in lstScripList2 and the method waits for
                                        // more packets.
                                        if (totalRecord != totalRecords)
                                        {
                                            break;
                                        }
                                        GeneralEvents.OnError(GeneralEvents.Reference, this, "====> SPANMARGINRESPONSE Received! Records: " + totalRecord.ToString() + " Count: " + lstScripList2.Count.ToString() + " ReqId: " + requestId);
                                        // The same list instance is cleared right after this call,
                                        // so the calculator must copy anything it keeps.
                                        SpanMarginCalculator.Reference.OnSpanMarginResponse(lstScripList2);
                                        // Resetting the count, the list and the dictionary entry
                                        // prepares the state for the next request.
                                        totalRecords = 0;
                                        lstScripList2.Clear();
                                        lock (ExchangeSpanMarginInfo)
                                        {
                                            ExchangeSpanMarginInfo.Remove(requestId);
                                        }
                                        break;
                                    }
                                    // A reply for any other request id is logged and its running
                                    // count removed; its entries are never added to lstScripList2.
                                    GeneralEvents.OnError(GeneralEvents.Reference, this, "====> SPANMARGINRESPONSE Received with Invalid ReqId: " + requestId);
                                    if (ExchangeSpanMarginInfo.ContainsKey(requestId))
                                    {
                                        ExchangeSpanMarginInfo.Remove(requestId);
                                    }
                                    break;
                                }
                                // Reached by every margin reply whose field 3 has none of the span
                                // prefixes.
                                UpdateSpanMargin(Value);
                                break;
                            }
                        case Constants.RequestTranCode.SCANNERRESULTRESPONSE:
                            ScannerResultResponse(Value);
                            break;
                        case Constants.RequestTranCode.BULKSPANMARGINRESPONSE:
                            // Only the request id in field 3 and the value in field 10 are passed
                            // on.
                            UpdateBulkSpanMargin(Value[3], Value[10]);
                            break;
                        case Constants.RequestTranCode.ADAPTERS_GTDISCONNECT:
                            GeneralEvents.OnError(GeneralEvents.Reference, this, "===>  SnapQuoteResponse Disconnect with Token Received");
                            // Field 6 is handed to the disconnect message board handler after the
                            // log line.
                            GetDisconnectMessageBoardResponse(Value[6]);
                            break;
                        case Constants.RequestTranCode.EXPORTOMMONSPEEDLIST:
                            ProcessExportMM(Value);
                            break;
                        case Constants.RequestTranCode.TERMINALNEWSID:
                            UpdateNewsResponse(Value);
                            break;
                        case Constants.RequestTranCode.NEWSINFO_DATA:
                            {
                                // A news reply needs at least 17 fields and a field 12 other than
                                // "null" before it is parsed.
                                if (Value.Length < 17 || Value[12] == "null")
                                {
                                    break;
                                }
                                // Field 8 holds the condition code that selects how the parser
                                // reads the fields, and the same value decides the pools below.
                                List<NewsDataStore> lstNewsData = DataParsingUtilz.ParseNewsDataStore(DataParsingUtilz.GetNewsResponseType((Constants.HeckylConditionCode)Convert.ToInt32(Value[8])), Value);
                                if (lstNewsData.Count <= 0)
                                {
                                    break;
                                }
                                // Codes 11 and 13 are kept out of NewsStorePool. Every other code
                                // stores its valid items grouped by ScriptCode, and a collection
                                // is created the first time a code appears.
                                if (Convert.ToInt32(Value[8]) != 11 && Convert.ToInt32(Value[8]) != 13)
                                {
                                    lock (NewsStorePool)
                                    {
                                        for (int i = 0; i < lstNewsData.Count; i++)
                                        {
                                            if (lstNewsData[i].IsValid)
                                            {
                                                if (NewsStorePool.ContainsKey(lstNewsData[i].ScriptCode))
                                                {
                                                    NewsStorePool[lstNewsData[i].ScriptCode].Add(lstNewsData[i]);
                                                }
                                                else
                                                {
                                                    ObservableCollection<NewsDataStore> newsStoreList = new ObservableCollection<NewsDataStore>();
                                                    newsStoreList.Add(lstNewsData[i]);
                                                    NewsStorePool.Add(lstNewsData[i].ScriptCode, newsStoreList);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Code 13 fills EarningStorePool in the same way. Each item is
                                // cast with as, which gives null for an item that is not
                                // EarningData.
                                if (Convert.ToInt32(Value[8]) == 13)
                                {
                                    lock (EarningStorePool)
                                    {
                                        for (int i = 0; i < lstNewsData.Count; i++)
                                        {
                                            if (lstNewsData[i].IsValid)
                                            {
                                                if (EarningStorePool.ContainsKey(lstNewsData[i].ScriptCode))
                                                {
                                                    EarningStorePool[lstNewsData[i].ScriptCode].Add(lstNewsData[i] as EarningData);
                                                }
                                                else
                                                {
                                                    ObservableCollection<EarningData> earningList = new ObservableCollection<EarningData>();
                                                    earningList.Add(lstNewsData[i] as EarningData);
                                                    EarningStorePool.Add(lstNewsData[i].ScriptCode, earningList);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Listeners get the full parsed list, including items that failed
                                // IsValid and were not pooled.
                                OnNewsDataReceived(lstNewsData);
                                break;
                            }
                        case Constants.RequestTranCode.ADAPTERS_BTDISCONNECT:
                            RemoveMessageBoardResponse(Value);
                            break;
                        case Constants.RequestTranCode.GETNEWS_BY_SEQ:
                            // Logs fields 8 and 9, then subscribes a secondary feed for every
                            // segment recorded by the last exchange status reply. If no such reply
                            // has arrived yet, the list is empty and nothing is subscribed.
                            GeneralEvents.OnError(GeneralEvents.Reference, this, "---- The total news request sent with value  :  (PutNews) " + Value[8] + " (ExcCode) " + Value[9]);
                            foreach (KeyValuePair<Constants.ExCode, long> segment in ExchangeSegmentList)
                            {
                                SubscribeSecondaryFeed(segment.Key, segment.Value);
                            }
                            // The map event is raised only when a handler is attached, and only
                            // after all subscriptions are sent.
                            if (OnSecondaryFeedMap != null)
                            {
                                OnSecondaryFeedMap(this);
                            }
                            break;
                        case Constants.RequestTranCode.SECONDARYFEED:
                            UpdateSecondaryData(Value);
                            break;
                        case Constants.RequestTranCode.EXPORTTOEXCELFEEDINFO:
                            UpdateExportToExcelFeedInfo(Value);
                            break;
                        case Constants.RequestTranCode.MULTIPLESNAPQUOTE:
                            {
                                // Field 3 is the key under which the request was stored in
                                // dicMultipleScripReq, and it names the module that asked.
                                string strExchange = Value[3].Trim();
                                TTModules ttm = TTModules.MarketWatch;
                                // On a miss, TryGetValue writes the enum's default value into ttm,
                                // so the MarketWatch initializer does not survive a missing key.
                                Constants.dicMultipleScripReq.TryGetValue(strExchange, out ttm);
                                // A literal "null" in field 11 means there is no scrip data. The
                                // market watch flushes whatever data1 holds, other modules get a
                                // null list, and the request key is dropped.
                                if (Value[11] == "null")
                                {
                                    if (ttm == TTModules.MarketWatch)
                                    {
                                        SetBulkData(data1, true);
                                        UpdateMultipleScripTickData(data1);
                                        if (ISProcessPending(data1))
                                        {
                                            ProcessMgetDataWithChart(data1);
                                        }
                                    }
                                    else if (OnMultipleScripsTickResponse != null)
                                    {
                                        OnMultipleScripsTickResponse(null, ttm);
                                    }
                                    Constants.dicMultipleScripReq.Remove(strExchange);
                                    break;
                                }
                                // Field 8 is the total number of scrips for the request and field
                                // 9 the count in this packet. If either is zero or negative, the
                                // packet is dropped without touching state.
                                int totalScript = int.Parse(Value[8].Trim());
                                int packLn = int.Parse(Value[9].Trim());
                                if (totalScript <= 0 || packLn <= 0)
                                {
                                    break;
                                }
                                // MGETCount sums packet counts across messages. For a market watch
                                // request of 50 scrips in packets of 20, 20 and 10, it reads 20,
                                // 40 and 50, and only the last packet triggers the flush below.
                                MGETCount += packLn;
                                // Fields from 11 onward are rejoined and split on '$' into one
                                // record per scrip. Fields 0 to 4 form a header that is prefixed
                                // to each record before the record is split on '|'.
                                string data_Packet1 = string.Join(Constants.MEMBERIDFOLLOWSplitter, Value, 11, Value.Length - 11);
                                string MemberID = string.Join(Constants.MEMBERIDFOLLOWSplitter, Value, 0, 5);
                                string[] DataSc = data_Packet1.Split(new char[] { '$' });
                                if (ttm == TTModules.MarketWatch)
                                {
                                    lock (data1)
                                    {
                                        foreach (string sData in DataSc)
                                        {
                                            string[] NewArray = (MemberID + Constants.MEMBERIDFOLLOWSplitter + sData).Split(new char[] { '|' });
                                            // Field 5 of the combined record is read as the token
                                            // and also kept in currentToken, which the minimal and
                                            // depth cases later pass to their Tick constructors.
                                            currentToken = Convert.ToInt32(NewArray[5]);
                                            Tick tick = new Tick(currentToken);
                                            tick.ParseData(NewArray);
                                            // Rows in data1 are matched by token. A new token adds
                                            // a row, while a known token reparses the existing
                                            // tick, so the row object stays the same.
                                            MarketWatchVO marketWatch = data1.FirstOrDefault(p => p.Tick.Token == tick.Token);
                                            if (marketWatch == null)
                                            {
                                                marketWatch = new MarketWatchVO();
                                                marketWatch.Tick = tick;
                                                data1.Add(marketWatch);
                                            }
                                            else
                                            {
                                                marketWatch.Tick.ParseData(NewArray);
                                            }
                                            // Invalid ticks stay in data1, but only valid ones
                                            // update the local tick store; an invalid one is
                                            // reported along with the whole message.
                                            if (marketWatch.Tick.IsDataValid)
                                            {
                                                UpdateMultipleScripLocalTickData(marketWatch.Tick);
                                            }
                                            else
                                            {
                                                OnError(ToString() + " Invalid tick data: " + string.Join(Constants.MEMBERIDFOLLOWSplitter, Value));
                                            }
                                        }
                                    }
                                    // Waits for further packets until the summed count matches the
                                    // total.
                                    if (MGETCount != totalScript)
                                    {
                                        break;
                                    }
                                    SetBulkData(data1, true);
                                    UpdateMultipleScripTickData(data1);
                                    // Reset before the chart check, so the next request starts
                                    // counting from zero.
                                    MGETCount = 0;
                                    if (ISProcessPending(data1))
                                    {
                                        ProcessMgetDataWithChart(data1);
                                    }
                                    Constants.dicMultipleScripReq.Remove(strExchange);
                                    break;
                                }
                                if (ttm == TTModules.Chart)
                                {
                                    // Chart ticks from every packet are gathered in the loop-level
                                    // list.
                                    List<Tick> lstRealtimeChart = ParseRealTime(MemberID, DataSc);
                                    lstRealtimeMultipleScripReq.AddRange(lstRealtimeChart);
                                    // When the gathered count equals the total, the list is sent
                                    // and then cleared. Handlers receive that same instance, so
                                    // they must copy it to keep the ticks.
                                    if (totalScript == lstRealtimeMultipleScripReq.Count)
                                    {
                                        if (OnMultipleScripsTickResponse != null)
                                        {
                                            OnMultipleScripsTickResponse(lstRealtimeMultipleScripReq, ttm);
                                        }
                                        Constants.dicMultipleScripReq.Remove(strExchange);
                                        lstRealtimeChart.Clear();
                                        lstRealtimeMultipleScripReq.Clear();
                                    }
                                    // Fewer ticks than the total means more packets are expected.
                                    // More than the total clears the list without sending it.
                                    if (totalScript > lstRealtimeMultipleScripReq.Count)
                                    {
                                        break;
                                    }
                                    lstRealtimeMultipleScripReq.Clear();
                                    break;
                                }
                                // Any other module must receive every scrip in a single packet. A
                                // partial packet is dropped, and the request key stays in the
                                // dictionary.
                                List<Tick> lstRealtimeTicks = ParseRealTime(MemberID, DataSc);
                                if (totalScript != lstRealtimeTicks.Count)
                                {
                                    break;
                                }
                                if (OnMultipleScripsTickResponse != null)
                                {
                                    OnMultipleScripsTickResponse(lstRealtimeTicks, ttm);
                                }
                                Constants.dicMultipleScripReq.Remove(strExchange);
                                break;
                            }
                        case Constants.RequestTranCode.MINIMUM_MULTIPLESNAPQUOTE:
                            {
                                // This variant always works on data1 for the market watch and has
                                // no request key to remove; a "null" field 11 flushes the minimal
                                // bulk data at once.
                                if (Value[11] == "null")
                                {
                                    SetMinimalBulkData(data1, true);
                                    UpdateMultipleScripTickData(data1);
                                    if (ISProcessPending(data1))
                                    {
                                        ProcessMgetDataWithChart(data1);
                                    }
                                    break;
                                }
                                // Counting and record splitting follow the full snapshot case and
                                // share the same MGETCount.
                                int totalScript = int.Parse(Value[8].Trim());
                                int packLn = int.Parse(Value[9].Trim());
                                if (totalScript <= 0 || packLn <= 0)
                                {
                                    break;
                                }
                                MGETCount += packLn;
                                string data_Packet1 = string.Join(Constants.MEMBERIDFOLLOWSplitter, Value, 11, Value.Length - 11);
                                string MemberID = string.Join(Constants.MEMBERIDFOLLOWSplitter, Value, 0, 5);
                                string[] DataSc = data_Packet1.Split(new char[] { '$' });
                                lock (data1)
                                {
                                    foreach (string sData in DataSc)
                                    {
                                        string[] array = (MemberID + Constants.MEMBERIDFOLLOWSplitter + sData).Split(new char[] { '|' });
                                        // The tick is built with the token left in currentToken by
                                        // earlier parsing, and fields 5 and 8 are copied into
                                        // ScripCode and Exchange before ParseMinimalData runs.
                                        // Rows in data1 are matched on the resulting Token.
                                        Tick miniTick = new Tick(currentToken);
                                        miniTick.ScripCode = array[5];
                                        miniTick.Exchange = array[8];
                                        miniTick.ParseMinimalData(array, true);
                                        MarketWatchVO marketWatch = data1.FirstOrDefault(p => p.Tick.Token == miniTick.Token);
                                        if (marketWatch == null)
                                        {
                                            marketWatch = new MarketWatchVO();
                                            marketWatch.Tick = miniTick;
                                            data1.Add(marketWatch);
                                        }
                                        else
                                        {
                                            marketWatch.Tick.ParseMinimalData(array, true);
                                        }
                                    }
                                }
                                // As in the full case, the bulk update waits until the packets add
                                // up to the total, and then MGETCount is reset.
                                if (MGETCount != totalScript)
                                {
                                    break;
                                }
                                SetMinimalBulkData(data1, true);
                                UpdateMultipleScripTickData(data1);
                                MGETCount = 0;
                                if (ISProcessPending(data1))
                                {
                                    ProcessMgetDataWithChart(data1);
                                }
                                break;
                            }
                        case Constants.RequestTranCode.DEPTH_MULTIPLESNAPQUOTE:
                            {
                                // Depth replies follow the same steps as the minimal form, using
                                // SetDepthBulkData and ParseDepthData.
                                if (Value[11] == "null")
                                {
                                    SetDepthBulkData(data1, true);
                                    UpdateMultipleScripTickData(data1);
                                    if (ISProcessPending(data1))
                                    {
                                        ProcessMgetDataWithChart(data1);
                                    }
                                    break;
                                }
                                int totalScript = int.Parse(Value[8].Trim());
                                int packLn = int.Parse(Value[9].Trim());
                                if (totalScript <= 0 || packLn <= 0)
                                {
                                    break;
                                }
                                MGETCount += packLn;
                                string data_Packet1 = string.Join(Constants.MEMBERIDFOLLOWSplitter, Value, 11, Value.Length - 11);
                                string MemberID = string.Join(Constants.MEMBERIDFOLLOWSplitter, Value, 0, 5);
                                string[] DataSc = data_Packet1.Split(new char[] { '$' });
                                lock (data1)
                                {
                                    foreach (string sData in DataSc)
                                    {
                                        string[] array = (MemberID + Constants.MEMBERIDFOLLOWSplitter + sData).Split(new char[] { '|' });
                                        // Constructed the same way as the minimal tick: from
                                        // currentToken, with fields 5 and 8 copied in.
                                        Tick depthTick = new Tick(currentToken);
                                        depthTick.ScripCode = array[5];
                                        depthTick.Exchange = array[8];
                                        depthTick.ParseDepthData(array);
                                        MarketWatchVO marketWatch = data1.FirstOrDefault(p => p.Tick.Token == depthTick.Token);
                                        if (marketWatch == null)
                                        {
                                            marketWatch = new MarketWatchVO();
                                            marketWatch.Tick = depthTick;
                                            data1.Add(marketWatch);
                                        }
                                        else
                                        {
                                            marketWatch.Tick.ParseDepthData(array);
                                        }
                                    }
                                }
                                // Flushes once the summed packet counts match the total.
                                if (MGETCount != totalScript)
                                {
                                    break;
                                }
                                SetDepthBulkData(data1, true);
                                UpdateMultipleScripTickData(data1);
                                MGETCount = 0;
                                if (ISProcessPending(data1))
                                {
                                    ProcessMgetDataWithChart(data1);
                                }
                                break;
                            }
                        // Codes with no handler are ignored, and the loop moves on.
                        default:
                            break;
                    }
                }
                catch (ThreadAbortException)
                {
                    // On .NET Framework the runtime raises ThreadAbortException again at the end
                    // of this block, so an abort is logged and still ends the thread.
                    GeneralEvents.OnError(GeneralEvents.Reference, null, "Thread caught the Exception!");
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a short field array or a bad number, is reported
                    // with its stack trace, and the loop goes on with the next message.
                    OnError(ex.Message + Constants.FEEDS_THREAD_INNEREXCEPTION + ex.StackTrace);
                }
            }
        }
    }
}
