/*
 * Runs an endless receive loop that takes one tokenised message at a time from objCachedData,
 * reads its transaction code, request key, scrip and record counts from fixed header positions,
 * and dispatches on the code. Chart responses (speed, volume, intraday pivot) can arrive over
 * several packets. Their record counts are summed per request key in dicMessageFullSizeSnap, the
 * records are appended to the list held in GraphDataHolder, and DataManager gets a progress
 * percentage until the running total equals the expected total. Study responses collect pairs in
 * dictionaries and counters that live outside the loop and survive across messages, and go to
 * PushStudyData once their packet counts add up. Open-interest and total buy/sell responses are
 * split into '$' records and '|' fields and raised through events. A negative transaction code
 * ends the loop, and exceptions from one message are logged before the next message is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        #region Methods

        // Private Methods

        private void OnMessageReceived()
        {
            // Fields of the current message. The header positions read right after unpacking are
            // used for every code: st[3] is the request key for GraphDataHolder and
            // dicMessageFullSizeSnap, st[7] the transaction code, st[8] the expected total, st[9]
            // the number of records in this packet and st[11] the scrip. The chart and study cases
            // also use st[8] and st[9] this way.
            string[] st;
            string strTemp = string.Empty;
            string strScrip = string.Empty;
            int iMessageFullSize;

            // The counters and collections declared here sit outside the while loop, so they keep
            // partial study responses from one message to the next. Each counter adds up the
            // per-packet record counts (st[9]) of one study type until the sum equals the total in
            // st[8]. Its dictionary or list then goes to PushStudyData and is cleared, ready for
            // the next response of that type.
            int iTranCode = 0;
            int iTurnOverCounter = 0;
            int iUpVolumeCounter = 0;
            int iTotalOICounter = 0;
            int iDeliveryQtyCounter = 0;
            int iTrendCounter = 0;
            int iForeignInvestorsParticipationCounter = 0;
            int iDeliveryPercentageCounter = 0;

            // Set only by the speed case and passed on with the completed speed data. It keeps its
            // last value between messages, but it is always reassigned before it is read.
            bool bSnapShot = false;
            // Filled by the delivery-percentage case across packets and cleared only after a
            // completed response is pushed.
            List<DeliveryPercentageGraphMaster> lstTempDeliveryPercentageGraph = new List<DeliveryPercentageGraphMaster>();
            Dictionary<string, string> dicTurnOver = new Dictionary<string, string>();
            Dictionary<string, string> dicTrend = new Dictionary<string, string>();
            Dictionary<string, string> dicDeliveryQty = new Dictionary<string, string>();
            Dictionary<string, string> dicForeignInvestors = new Dictionary<string, string>();
            Dictionary<string, string> dicUpDownVolume = new Dictionary<string, string>();
            Dictionary<string, string> dicTotalOI = new Dictionary<string, string>();
            // Leaves only through the break on a negative transaction code or through an exception
            // that escapes both catch blocks. Every break inside the switch below leaves only the
            // switch, so the loop goes on to the next message.
            while (true)
            {
                try
                {
                    // Each pass unpacks the next message. Any exception here or further down is
                    // caught per message at the end of the loop, so one bad message does not stop
                    // the loop.
                    st = UnPackToken(objCachedData);
                    strTemp = st[3];

                    // The code field is cleaned with RemoveSpecialChar before parsing. If parsing
                    // fails, iTranCode is 0, so the open-interest test below cannot match and the
                    // message is dropped by the validity check a few lines down.
                    bool bTrandCode = int.TryParse(RemoveSpecialChar(st[7]), out iTranCode);
                    // An open-interest support/resistance response with the BSECD marker in st[8]
                    // is only logged and skipped. This test runs before st[11] and st[9] are read,
                    // so such a message never reaches those conversions.
                    if (iTranCode == (int)Constants.RequestTranCode.O_1_STUDY_OISR_DATA_RESPONSE)
                    {
                        if (st[8] == "BSECD")
                        {
                            GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat("Response for the ", strTemp));
                            continue;
                        }
                    }
                    // Scrip and packet size are read before the code is checked. A non-numeric
                    // st[9] makes Convert.ToInt32 throw, and the outer catch logs it and drops the
                    // message without touching any accumulated state.
                    strScrip = RemoveSpecialChar(st[11]);
                    iMessageFullSize = Convert.ToInt32(RemoveSpecialChar(st[9]));

                    // A code that did not parse skips to the next message.
                    if (!bTrandCode) continue;
                    // This break is outside the switch, so it ends the while loop and the method.
                    // A negative code therefore works as the stop signal for the receive loop.
                    if (iTranCode < 0) break;

                    // The cast does no range check. Values with no matching case fall to the
                    // default branch and are ignored.
                    Constants.RequestTranCode eTranCode = (Constants.RequestTranCode)iTranCode;
                    switch (eTranCode)
                    {
                        #region Speed Data
                        // The two speed codes share one handler, and the snapshot code only
                        // differs in the flag passed with the final push. Records are appended to
                        // the list already registered in GraphDataHolder under the request key
                        // st[3].
                        case Constants.RequestTranCode.O_1_TREND_RESPONSE:
                        case Constants.RequestTranCode.O_1_TREND_SNAPSHOT_RESPONSE:
                            {
                                if (eTranCode == Constants.RequestTranCode.O_1_TREND_SNAPSHOT_RESPONSE)
                                {
                                    bSnapShot = true;
                                }
                                else
                                {
                                    bSnapShot = false;
                                }
                                // Speed records are 8 fields wide and start at index 12. For
                                // example, a packet with st[9] = 3 reads records at 12, 20 and 28
                                // and stops at the end pointer 36.
                                int iStartPointer = 12;
                                int iEndPointer = 12 + (iMessageFullSize * 8);
                                GraphKey objTempIG = new GraphKey();
                                objTempIG.GDataType = Constants.GraphDataType.speed;
                                objTempIG.Key = GetExchangeIdentifierForMessage();
                                objTempIG.Scrip = strScrip;
                                objTempIG.StudyType = "Close";

                                // The running total for this request key is updated under the
                                // dicMessageFullSizeSnap lock and copied into iMessageCount. The
                                // completion test later in this case compares against that copy. A
                                // key seen for the first time starts at this packet's size.
                                int iMessageCount = 0;
                                lock (dicMessageFullSizeSnap)
                                {
                                    if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                    {
                                        dicMessageFullSizeSnap[strTemp] = dicMessageFullSizeSnap[strTemp] + iMessageFullSize;
                                    }
                                    else
                                    {
                                        dicMessageFullSizeSnap[strTemp] = iMessageFullSize;
                                    }
                                    iMessageCount = dicMessageFullSizeSnap[strTemp];
                                }
                                // Only request keys already present in GraphDataHolder collect
                                // records. For any other key the branch at the end of this case
                                // discards the running count.
                                if (GraphDataHolder.ContainsKey(strTemp))
                                {
                                    List<GraphDataItem> lstTempGD = new List<GraphDataItem>();
                                    // A record that throws while parsing is logged and skipped,
                                    // and the rest of the packet is still read. A record that
                                    // fails IsValid is dropped silently.
                                    for (int iCounter = iStartPointer; iCounter < iEndPointer; iCounter = iCounter + 8)
                                    {
                                        try
                                        {
                                            GraphDataItem objTempGD = new GraphDataItem();
                                            // The fields go to ParseMessage in the order 0, 1, 2,
                                            // 6, 7, 2, 3, 4, 5 of the 8-field record, so the
                                            // parameter order of ParseMessage does not follow the
                                            // wire order.
                                            objTempGD = GraphDataItem.ParseMessage(st[iCounter], st[iCounter + 1], st[iCounter + 2], st[iCounter + 6], st[iCounter + 7], st[iCounter + 2], st[iCounter + 3], st[iCounter + 4], st[iCounter + 5]);
                                            if (objTempGD.IsValid())
                                            {
                                                lstTempGD.Add(objTempGD);
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            OnError(ex2.Message + ex2.StackTrace);
                                        }
                                    }
                                    // The key is looked up again before AddRange, so the packet's
                                    // records are added only if the request key is still
                                    // registered.
                                    if (GraphDataHolder.ContainsKey(strTemp))
                                    {
                                        GraphDataHolder[strTemp].AddRange(lstTempGD);
                                    }
                                    // Completion is reached when the expected total in st[8]
                                    // equals the running sum of packet sizes, not the number of
                                    // valid items stored. For example, expected 300 with packets
                                    // of 100, 100 and 100 completes on the third packet even if
                                    // some records were dropped as invalid.
                                    if (Convert.ToInt32(RemoveSpecialChar(st[8])) == iMessageCount)
                                    {
                                        // Removing the running count lets a later request that
                                        // reuses the same key start again from zero.
                                        lock (dicMessageFullSizeSnap)
                                        {
                                            dicMessageFullSizeSnap.Remove(strTemp);
                                        }
                                        // The scrip is recorded in lstScripBarGraph once, under
                                        // its own lock, however many times its speed data
                                        // completes.
                                        lock (lstScripBarGraph)
                                        {
                                            if (!lstScripBarGraph.Contains(strScrip)) lstScripBarGraph.Add(strScrip);
                                        }
                                        // lstDPGD stays null if the key is no longer in
                                        // GraphDataHolder. The log line then reports a count of 0,
                                        // and null is what is pushed.
                                        List<GraphDataItem> lstDPGD = null;
                                        if (GraphDataHolder.ContainsKey(strTemp))
                                        {
                                            GraphDataHolder.TryGetValue(strTemp, out lstDPGD);
                                        }

                                        int iExpectedCount = Convert.ToInt32(RemoveSpecialChar(st[8]));
                                        int iSizeVal = lstDPGD == null ? 0 : lstDPGD.Count;
                                        // The log line shows the expected total next to the number
                                        // of items actually held, which can be lower when records
                                        // were invalid or failed to parse.
                                        GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat(new string[] { GetExchangeIdentifierForMessage(), strScrip, " SPEED DATA CACHE COMPLETE", " TIME:", Constants.ExchangeTime.ToString(), " Expected", iExpectedCount.ToString(), " COUNT:", iSizeVal.ToString() }));
                                        // A failure in either push is logged here so that it
                                        // cannot stop the loop. The trend notice is sent before
                                        // the graph data.
                                        try
                                        {
                                            DataManager.Instance.PushChartTrendData(objTempIG, "DATA CACHE COMPLETE");
                                            DataManager.Instance.PushChartGraphData(Constants.GraphDataType.speed, GetExchangeIdentifierForMessage(), strScrip, lstDPGD, new List<CorporateAction>(), bSnapShot);
                                        }
                                        catch (Exception ex1)
                                        {
                                            OnError(ex1.Message + ex1.StackTrace);
                                        }
                                    }
                                    else
                                    {
                                        // Packets before the last one only report progress, as a
                                        // whole-number percentage of items held against the
                                        // expected total.
                                        try
                                        {
                                            int iExpectedCount = Convert.ToInt32(RemoveSpecialChar(st[8]));
                                            if (GraphDataHolder.ContainsKey(strTemp))
                                            {
                                                // Integer arithmetic. For example, 250 items held
                                                // against an expected 1000 gives 250 * 100 / 1000 =
                                                // 25. An expected total of 0 throws
                                                // DivideByZeroException, which the general catch
                                                // below logs.
                                                int iMaxVal = GraphDataHolder[strTemp].Count * 100 / iExpectedCount;
                                                GraphPercentage(strScrip, Constants.GraphDataType.speed, iMaxVal.ToString());
                                                DataManager.Instance.PushChartTrendData(objTempIG, iMaxVal.ToString());
                                            }
                                        }
                                        catch (KeyNotFoundException exKey)
                                        {
                                            OnError(string.Concat(strTemp, exKey.Message, exKey.StackTrace));
                                        }
                                        catch (Exception ex1)
                                        {
                                            OnError(ex1.Message + ex1.StackTrace);
                                        }
                                    }
                                }
                                else
                                {
                                    // Data for an unregistered request key is logged and its
                                    // running count is removed, so nothing builds up for it.
                                    GeneralEvents.OnDebug(GeneralEvents.Reference, this, "Datapackes Received for scrip " + strTemp);
                                    if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                    {
                                        dicMessageFullSizeSnap.Remove(strTemp);
                                    }
                                }
                                break;
                            }
                        #endregion
                        #region Volume Data
                        // The two volume codes share this handler. The layout depends on the
                        // exchange identifier test below: two-field line records in one branch,
                        // 7-field records with a trailing corporate-action section in the other.
                        case Constants.RequestTranCode.O_1_TREND_RESPONSE1:
                        case Constants.RequestTranCode.O_1_TREND_RESPONSE2:
                            {
                                // Default layout: 7-field records starting at index 18. The
                                // line-data branch overrides both pointers.
                                int iStartPointer11 = 18;
                                int iEndPointer11 = 18 + (iMessageFullSize * 7);
                                int iMessageCount1 = 0;

                                lock (dicMessageFullSizeSnap)
                                {
                                    if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                    {
                                        dicMessageFullSizeSnap[strTemp] = dicMessageFullSizeSnap[strTemp] + iMessageFullSize;
                                    }
                                    else
                                    {
                                        dicMessageFullSizeSnap[strTemp] = iMessageFullSize;
                                    }
                                    iMessageCount1 = dicMessageFullSizeSnap[strTemp];
                                }
                                // Only registered request keys collect data. The unregistered case
                                // at the end of this handler drops the running count.
                                if (GraphDataHolder.ContainsKey(strTemp))
                                {
                                    // In this branch each record is a date and a close, starting
                                    // at index 12.
                                    if (GetExchangeIdentifierForMessage() == "")
                                    {
                                        List<GraphDataItem> lstTempGD = new List<GraphDataItem>();
                                        // For example, st[9] = 4 reads pairs at 12, 14, 16 and 18
                                        // and stops at 20.
                                        iStartPointer11 = 12;
                                        iEndPointer11 = iStartPointer11 + (iMessageFullSize * 2);
                                        for (int iCounter = iStartPointer11; iCounter < iEndPointer11; iCounter = iCounter + 2)
                                        {
                                            try
                                            {
                                                GraphDataItem objTempGD = new GraphDataItem();
                                                // Both conversions throw on non-numeric text. The
                                                // catch below logs the error and skips just that
                                                // pair.
                                                objTempGD.Date = Convert.ToInt32(st[iCounter]);
                                                objTempGD.Close = Convert.ToInt64(st[iCounter + 1]);
                                                // A line point sets open, high and low equal to the
                                                // close, with volume 0 and IsLineData set, so it
                                                // draws as a single value per date.
                                                objTempGD.Open = objTempGD.Close;
                                                objTempGD.High = objTempGD.Close;
                                                objTempGD.Low = objTempGD.Close;
                                                objTempGD.Volume = 0L;
                                                objTempGD.IsLineData = true;
                                                if (objTempGD.IsValid())
                                                {
                                                    // Contains goes by GraphDataItem's equality and
                                                    // looks only at this packet's list. Items already in
                                                    // GraphDataHolder from earlier packets are not
                                                    // checked.
                                                    if (!lstTempGD.Contains(objTempGD)) lstTempGD.Add(objTempGD);
                                                }
                                            }
                                            catch (Exception ex2)
                                            {
                                                OnError(ex2.Message + ex2.StackTrace);
                                            }
                                        }
                                        // The indexer is used here without the second key check
                                        // that the 7-field branch makes.
                                        GraphDataHolder[strTemp].AddRange(lstTempGD);
                                        // Complete when the summed packet sizes equal st[8], the
                                        // same rule as in the speed case.
                                        if (Convert.ToInt32(RemoveSpecialChar(st[8])) == iMessageCount1)
                                        {
                                            lock (dicMessageFullSizeSnap)
                                            {
                                                if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                                {
                                                    dicMessageFullSizeSnap.Remove(strTemp);
                                                }
                                            }
                                            GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat(GetExchangeIdentifierForMessage(), strScrip, " SERVERTIME ", Constants.ExchangeTime.ToString()));

                                            // No corporate-action section is read in this branch,
                                            // so this list stays empty when it is pushed.
                                            List<CorporateAction> lstCorpActionForVol = new List<CorporateAction>();
                                            // The scrip is queued once in lstCorpNeedFetch, under
                                            // its lock, even though no corporate actions were read
                                            // here.
                                            lock (lstCorpNeedFetch)
                                            {
                                                if (!lstCorpNeedFetch.Contains(strScrip))
                                                {
                                                    lstCorpNeedFetch.Add(strScrip);
                                                }
                                            }
                                            try
                                            {
                                                GraphKey objGKtv = new GraphKey();
                                                objGKtv.GDataType = Constants.GraphDataType.volume;
                                                objGKtv.Key = GetExchangeIdentifierForMessage();
                                                objGKtv.Scrip = strScrip;
                                                objGKtv.StudyType = "Volume";
                                                List<GraphDataItem> lstSFinalList = null;
                                                if (GraphDataHolder.ContainsKey(strTemp))
                                                {
                                                    GraphDataHolder.TryGetValue(strTemp, out lstSFinalList);
                                                }
                                                // The trend notice and the graph data both use a key
                                                // with StudyType "Volume". The graph push gets a
                                                // copy of the empty corporate-action list.
                                                DataManager.Instance.PushChartTrendData(objGKtv, "DATA CACHE COMPLETE");
                                                DataManager.Instance.PushChartGraphData(Constants.GraphDataType.volume, GetExchangeIdentifierForMessage(), strScrip, lstSFinalList, new List<CorporateAction>(lstCorpActionForVol), false);

                                                // Averages are pushed only when the scrip's tick
                                                // says its averages are valid and AverageTV,
                                                // AverageVolume and AverageValue are all above zero.
                                                // The pushed values are AverageTradedValue and
                                                // AverageTradedQuantity.
                                                if (DicScripAverage.ContainsKey(strScrip))
                                                {
                                                    if (DicScripAverage[strScrip].Tick.IsAverageValid)
                                                    {
                                                        if (DicScripAverage[strScrip].Tick.AverageTV > 0f)
                                                        {
                                                            if (DicScripAverage[strScrip].Tick.AverageVolume > 0f)
                                                            {
                                                                if (DicScripAverage[strScrip].Tick.AverageValue > 0f)
                                                                {
                                                                    DataManager.Instance.PushAverageTVDataVolume(objGKtv, DicScripAverage[strScrip].Tick.AverageTradedValue, DicScripAverage[strScrip].Tick.AverageTradedQuantity);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A scrip with no entry in DicScripAverage triggers
                                                    // a request for its averages instead of a push.
                                                    RequestAverageData(strScrip);
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                OnError(ex1.Message + ex1.StackTrace);
                                            }
                                        }
                                        else
                                        {
                                            // Progress for the line-data branch: whole-number
                                            // percentage of items held. A zero total throws and is
                                            // logged by the catch below.
                                            try
                                            {
                                                int iExpectedCount = Convert.ToInt32(RemoveSpecialChar(st[8]));
                                                int iMaxVal = GraphDataHolder[strTemp].Count * 100 / iExpectedCount;
                                                GraphPercentage(strScrip, Constants.GraphDataType.volume, iMaxVal.ToString());
                                                GraphKey objGDKTv = new GraphKey();
                                                objGDKTv.GDataType = Constants.GraphDataType.volume;
                                                objGDKTv.Key = GetExchangeIdentifierForMessage();
                                                objGDKTv.Scrip = strScrip;
                                                objGDKTv.StudyType = "Close";
                                                DataManager.Instance.PushChartTrendData(objGDKTv, iMaxVal.ToString());
                                            }
                                            catch (Exception ex1)
                                            {
                                                OnError(ex1.Message + ex1.StackTrace);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The 7-field branch parses each record, drops invalid
                                        // ones and skips duplicates within the packet, as the
                                        // line-data branch does.
                                        List<GraphDataItem> lstTempGD = new List<GraphDataItem>();
                                        // For example, st[9] = 2 reads records at 18 and 25 and
                                        // stops at 32. The same end pointer later marks where the
                                        // corporate-action blocks begin.
                                        for (int iCounter = iStartPointer11; iCounter < iEndPointer11; iCounter = iCounter + 7)
                                        {
                                            try
                                            {
                                                GraphDataItem objTempGD = new GraphDataItem();
                                                // All seven fields are passed in wire order, unlike
                                                // the speed case.
                                                objTempGD = GraphDataItem.ParseMessage(st[iCounter], st[iCounter + 1], st[iCounter + 2], st[iCounter + 3], st[iCounter + 4], st[iCounter + 5], st[iCounter + 6]);
                                                if (objTempGD.IsValid())
                                                {
                                                    if (!lstTempGD.Contains(objTempGD)) lstTempGD.Add(objTempGD);
                                                }
                                            }
                                            catch (Exception ex2)
                                            {
                                                OnError(ex2.Message + ex2.StackTrace);
                                            }
                                        }
                                        if (GraphDataHolder.ContainsKey(strTemp))
                                        {
                                            GraphDataHolder[strTemp].AddRange(lstTempGD);
                                        }
                                        // Completion test: summed packet sizes equal the expected
                                        // total in st[8].
                                        if (Convert.ToInt32(RemoveSpecialChar(st[8])) == iMessageCount1)
                                        {
                                            lock (dicMessageFullSizeSnap)
                                            {
                                                if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                                {
                                                    dicMessageFullSizeSnap.Remove(strTemp);
                                                }
                                            }

                                            // The last date stored for this exchange and scrip is
                                            // taken from the final item in the list, or 0 when the
                                            // list is empty.
                                            DataManager.Instance.UpdateLastDate(GetExchangeIdentifierForMessage(), strScrip, GraphDataHolder[strTemp].Count > 0 ? GraphDataHolder[strTemp].Last().Date : 0);
                                            GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat("", st[6]));
                                            // st[6] holds the message time. Convert.ToDateTime
                                            // throws on text it cannot read, and the outer catch
                                            // then logs it and skips the rest of the completion,
                                            // including the push.
                                            DateTime dtMessage = Convert.ToDateTime(st[6]);
                                            int iMessageDate = int.Parse(dtMessage.ToString(""));
                                            dtMessage = GetLastTradingDate("", iMessageDate);
                                            int iTradingDate = int.Parse(dtMessage.ToString(""));
                                            // An extra item is appended only when the message date
                                            // equals the last trading date worked out from it.
                                            if (iMessageDate == iTradingDate)
                                            {
                                                if (GetExchangeIdentifierForMessage() == "")
                                                {
                                                    // The extra item also needs the identifier test to
                                                    // pass, a non-zero value in st[15], and st[18] not
                                                    // equal to the BSECD marker.
                                                    if (Convert.ToSingle(st[15]) != 0f)
                                                    {
                                                        if (st[18] != "BSECD")
                                                        {
                                                            GraphDataItem objLastGD = new GraphDataItem();
                                                            dtMessage = Convert.ToDateTime(st[6]);
                                                            // The extra item is built from header fields st[12]
                                                            // to st[16], which come before the first record at
                                                            // index 18, with the message date as its date.
                                                            objLastGD = new GraphDataItem(int.Parse(dtMessage.ToString("")), Convert.ToSingle(st[12]), Convert.ToSingle(st[13]), Convert.ToSingle(st[14]), Convert.ToSingle(st[15]), Convert.ToInt64(st[16]), decimal.Zero, 0f);
                                                            // It is added under the GraphDataHolder lock and
                                                            // only if an equal item is not already in the list.
                                                            lock (GraphDataHolder)
                                                            {
                                                                if (GraphDataHolder.ContainsKey(strTemp))
                                                                {
                                                                    if (!GraphDataHolder[strTemp].Contains(objLastGD))
                                                                    {
                                                                        GraphDataHolder[strTemp].Add(objLastGD);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // The log line shows expected against received, where
                                            // received includes any extra item added above.
                                            int iExpectedCount = Convert.ToInt32(RemoveSpecialChar(st[8]));
                                            int iReceivedCount = GraphDataHolder[strTemp].Count;
                                            GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat(new string[] { GetExchangeIdentifierForMessage(), strScrip, " SERVERTIME ", Constants.ExchangeTime.ToString(), " Expected", iExpectedCount.ToString(), " COUNT:", iReceivedCount.ToString() }));
                                            // A mismatch is only reported and does not stop the
                                            // push. For example, expected 100 with 97 items held
                                            // reports 3. An extra item can make the difference
                                            // negative.
                                            if (GraphDataHolder[strTemp].Count != Convert.ToInt32(RemoveSpecialChar(st[8])))
                                            {
                                                int iDifference = Convert.ToInt32(RemoveSpecialChar(st[8])) - GraphDataHolder[strTemp].Count;
                                                GeneralEvents.OnError(GeneralEvents.Reference, this, string.Concat("", iDifference.ToString()));
                                            }

                                            List<CorporateAction> lstCorpAction = new List<CorporateAction>();
                                            // Corporate actions follow the volume records in
                                            // blocks of 6 fields. A block is read only while a
                                            // full block remains. Example: 58 fields with end 46
                                            // read blocks at 46 and 52, then stop at 58.
                                            for (int iCounter = iEndPointer11; iCounter < st.Length && st.Length >= iCounter + 6; iCounter = iCounter + 6)
                                            {
                                                try
                                                {
                                                    // A block that fails IsValid is left out. A block
                                                    // that throws is logged, and the blocks after it are
                                                    // still read.
                                                    CorporateAction objTempCA = new CorporateAction();
                                                    objTempCA = CorporateAction.ParseMessage(st[iCounter], st[iCounter + 1], st[iCounter + 2], st[iCounter + 3], st[iCounter + 4], st[iCounter + 5]);
                                                    if (objTempCA.IsValid())
                                                    {
                                                        lstCorpAction.Add(objTempCA);
                                                    }
                                                }
                                                catch (IndexOutOfRangeException ex)
                                                {
                                                    OnError(ex.Message + ex.StackTrace);
                                                }
                                                catch (Exception ex2)
                                                {
                                                    OnError(ex2.Message + ex2.StackTrace);
                                                }
                                            }
                                            // As in the line-data branch, the scrip is queued once
                                            // in lstCorpNeedFetch under its lock.
                                            lock (lstCorpNeedFetch)
                                            {
                                                if (!lstCorpNeedFetch.Contains(strScrip))
                                                {
                                                    lstCorpNeedFetch.Add(strScrip);
                                                }
                                            }

                                            try
                                            {
                                                // The key built here serves the trend notice, the
                                                // graph push, the pivot lookup and the average push
                                                // that follow.
                                                GraphKey objGKtv = new GraphKey();
                                                objGKtv.GDataType = Constants.GraphDataType.volume;
                                                objGKtv.Key = GetExchangeIdentifierForMessage();
                                                objGKtv.Scrip = strScrip;
                                                objGKtv.StudyType = "Volume";
                                                List<GraphDataItem> lstSFinalList = null;
                                                if (GraphDataHolder.ContainsKey(strTemp))
                                                {
                                                    GraphDataHolder.TryGetValue(strTemp, out lstSFinalList);
                                                }
                                                DataManager.Instance.PushChartTrendData(objGKtv, "DATA CACHE COMPLETE");
                                                // The graph push receives a new list holding the
                                                // parsed corporate actions.
                                                DataManager.Instance.PushChartGraphData(Constants.GraphDataType.volume, GetExchangeIdentifierForMessage(), strScrip, lstSFinalList, new List<CorporateAction>(lstCorpAction), false);
                                                try
                                                {
                                                    // An existing pivot entry is matched on Key and
                                                    // Scrip only, so the first entry with the same
                                                    // exchange and scrip is reused whatever its data
                                                    // type or study type.
                                                    GraphKey objPivotKey = Constants.dicChartPivotData.Keys.FirstOrDefault(key => key.Key == objGKtv.Key && key.Scrip == objGKtv.Scrip);
                                                    // Pivot data is updated only when at least one item
                                                    // was received.
                                                    if (lstSFinalList != null)
                                                    {
                                                        if (lstSFinalList.Count > 0)
                                                        {
                                                            if (objPivotKey != null)
                                                            {
                                                                // PivotLevels values are looked up by the exchange
                                                                // identifier joined directly to the scrip.
                                                                string strPivotTime = objGKtv.Key + objGKtv.Scrip;
                                                                if (objGKtv.StudyType == "Volume")
                                                                {
                                                                    if (PivotLevels.DicPivotValues.Count > 0)
                                                                    {
                                                                        // When PivotLevels has values for this exchange and
                                                                        // scrip, a new item is stored carrying only their
                                                                        // open, high, low and close. In every other case the
                                                                        // last received item is stored.
                                                                        if (PivotLevels.DicPivotValues.ContainsKey(strPivotTime))
                                                                        {
                                                                            GraphDataItem objGDI = new GraphDataItem();
                                                                            objGDI.Close = PivotLevels.DicPivotValues[strPivotTime].Close;
                                                                            objGDI.High = PivotLevels.DicPivotValues[strPivotTime].High;
                                                                            objGDI.Low = PivotLevels.DicPivotValues[strPivotTime].Low;
                                                                            objGDI.Open = PivotLevels.DicPivotValues[strPivotTime].Open;
                                                                            Constants.dicChartPivotData[objPivotKey] = objGDI;
                                                                        }
                                                                        else
                                                                        {
                                                                            Constants.dicChartPivotData[objPivotKey] = lstSFinalList.Last();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        Constants.dicChartPivotData[objPivotKey] = lstSFinalList.Last();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    Constants.dicChartPivotData[objPivotKey] = lstSFinalList.Last();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // With no matching entry, a new one is added under
                                                                // the volume key, holding the last received item.
                                                                Constants.dicChartPivotData[objGKtv] = lstSFinalList.Last();
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    GeneralEvents.OnError(GeneralEvents.Reference, this, "Error in getting timewise prioday : " + e.ToString());
                                                }
                                                // With an averages entry, the tick decides whether
                                                // averages are pushed. Without one, averages are
                                                // requested.
                                                if (DicScripAverage.ContainsKey(strScrip))
                                                {
                                                    Tick objTick = DicScripAverage[strScrip].Tick;
                                                    DateTime dtTick = objTick.TradeDate;
                                                    int iTickDate = Convert.ToInt32(dtTick.ToString(""));
                                                    if (iTickDate != 10101)
                                                    {
                                                        if (objTick.LastTradeTime != null)
                                                        {
                                                            // A LastTradeTime of at most 8 characters is
                                                            // rewritten in place on the tick, with text built
                                                            // from TradeDate placed in front of it.
                                                            if (objTick.LastTradeTime.Length <= 8)
                                                            {
                                                                dtTick = objTick.TradeDate;
                                                                objTick.LastTradeTime = string.Concat(dtTick.ToString(""), "", objTick.LastTradeTime.ToString());
                                                                dtTick = objTick.TradeDate;
                                                                GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat("", dtTick.ToString("")));
                                                            }
                                                        }
                                                        // The averages are considered only when the tick's
                                                        // trade date matches the last trading date worked
                                                        // out from that date.
                                                        DateTime dtTrading = GetLastTradingDate(GetExchangeIdentifierForMessage(), iTickDate);
                                                        string strTradingDate = dtTrading.ToString("");
                                                        dtTick = objTick.TradeDate;
                                                        if (strTradingDate == dtTick.ToString(""))
                                                        {
                                                            // Because && binds tighter than ||, this reads as:
                                                            // the tick's last trade time is later than the
                                                            // message time st[6], OR (the list is non-empty AND
                                                            // the tick date is after the last item's date).
                                                            // Convert.ToDateTime throws on LastTradeTime text it
                                                            // cannot read, and the catch below logs it.
                                                            if (Convert.ToDateTime(objTick.LastTradeTime) > Convert.ToDateTime(st[6]) || lstSFinalList != null && lstSFinalList.Count > 0 && iTickDate > lstSFinalList.Last().Date)
                                                            {
                                                                // The same four gates as in the line-data branch
                                                                // guard the average push.
                                                                if (objTick.IsAverageValid)
                                                                {
                                                                    if (objTick.AverageTV > 0f)
                                                                    {
                                                                        if (objTick.AverageVolume > 0f)
                                                                        {
                                                                            if (objTick.AverageValue > 0f)
                                                                            {
                                                                                DataManager.Instance.PushAverageTVDataVolume(objGKtv, objTick.AverageTradedValue, objTick.AverageTradedQuantity);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // No averages entry for the scrip, so they are
                                                    // requested and nothing is pushed this time.
                                                    RequestAverageData(strScrip);
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                OnError(ex1.Message + ex1.StackTrace);
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Progress for the 7-field branch. The trend key
                                                // uses the GraphKey's DefaultStudyType rather than a
                                                // fixed study type.
                                                lock (strTemp)
                                                {
                                                    int iExpectedCount = Convert.ToInt32(RemoveSpecialChar(st[8]));
                                                    int iMaxVal1 = GraphDataHolder[strTemp].Count * 100 / iExpectedCount;
                                                    GraphPercentage(strScrip, Constants.GraphDataType.volume, iMaxVal1.ToString());
                                                    GraphKey objGKv = new GraphKey();
                                                    objGKv.GDataType = Constants.GraphDataType.volume;
                                                    objGKv.Key = GetExchangeIdentifierForMessage();
                                                    objGKv.Scrip = strScrip;
                                                    objGKv.StudyType = objGKv.DefaultStudyType;
                                                    DataManager.Instance.PushChartTrendData(objGKv, iMaxVal1.ToString());
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                OnError(ex1.Message + ex1.StackTrace);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Data for an unregistered request key is logged and its
                                    // running count removed.
                                    GeneralEvents.OnDebug(GeneralEvents.Reference, this, "Datapackes Received for scrip " + strTemp);
                                    if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                    {
                                        dicMessageFullSizeSnap.Remove(strTemp);
                                    }
                                }
                                break;
                            }
                        #endregion
                        #region Pivot Intraday
                        // Intraday pivot data: 8-field records from index 12 are accumulated like
                        // the speed data, and completion queues the scrip in
                        // lstPivotNeedFetchIntraday.
                        case Constants.RequestTranCode.O_1_TREND_RESPONSE4:
                        case Constants.RequestTranCode.O_1_TREND_RESPONSE5:
                            {
                                // For example, st[9] = 2 reads records at 12 and 20 and stops at
                                // 28. All eight fields go to ParseMessage in wire order, with 0f
                                // as the last argument.
                                int iStartPointer12 = 12;
                                int iEndPointer12 = 12 + (iMessageFullSize * 8);
                                int iMessageCount2 = 0;
                                lock (dicMessageFullSizeSnap)
                                {
                                    if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                    {
                                        dicMessageFullSizeSnap[strTemp] = dicMessageFullSizeSnap[strTemp] + iMessageFullSize;
                                    }
                                    else
                                    {
                                        dicMessageFullSizeSnap[strTemp] = iMessageFullSize;
                                    }
                                    iMessageCount2 = dicMessageFullSizeSnap[strTemp];
                                }
                                // Only registered request keys collect data. Others are logged and
                                // their running count removed.
                                if (GraphDataHolder.ContainsKey(strTemp))
                                {
                                    List<GraphDataItem> lstTempGD = new List<GraphDataItem>();
                                    for (int iCounter = iStartPointer12; iCounter < iEndPointer12; iCounter = iCounter + 8)
                                    {
                                        try
                                        {
                                            GraphDataItem objTempGD = new GraphDataItem();
                                            objTempGD = GraphDataItem.ParseMessage(st[iCounter], st[iCounter + 1], st[iCounter + 2], st[iCounter + 3], st[iCounter + 4], st[iCounter + 5], st[iCounter + 6], st[iCounter + 7], 0f);
                                            if (objTempGD.IsValid())
                                            {
                                                if (!lstTempGD.Contains(objTempGD)) lstTempGD.Add(objTempGD);
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            OnError(ex2.Message + ex2.StackTrace);
                                        }
                                    }
                                    if (GraphDataHolder.ContainsKey(strTemp))
                                    {
                                        GraphDataHolder[strTemp].AddRange(lstTempGD);
                                    }
                                    // One key serves both the completion push and the progress
                                    // push.
                                    GraphKey objGKpi = new GraphKey();
                                    objGKpi.GDataType = Constants.GraphDataType.pivotintraday;
                                    objGKpi.Key = GetExchangeIdentifierForMessage();
                                    objGKpi.Scrip = strScrip;
                                    objGKpi.StudyType = "Close";
                                    // Complete when summed packet sizes equal st[8].
                                    if (Convert.ToInt32(RemoveSpecialChar(st[8])) == iMessageCount2)
                                    {
                                        lock (dicMessageFullSizeSnap)
                                        {
                                            if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                            {
                                                dicMessageFullSizeSnap.Remove(strTemp);
                                            }
                                        }
                                        int iExpectedCount = Convert.ToInt32(RemoveSpecialChar(st[8]));
                                        int iReceivedCount = GraphDataHolder[strTemp].Count;
                                        GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat(new string[] { GetExchangeIdentifierForMessage(), strScrip, " SERVERTIME ", Constants.ExchangeTime.ToString(), " Expected", iExpectedCount.ToString(), " COUNT:", iReceivedCount.ToString() }));
                                        // The scrip is queued once in lstPivotNeedFetchIntraday
                                        // under its lock.
                                        lock (lstPivotNeedFetchIntraday)
                                        {
                                            if (!lstPivotNeedFetchIntraday.Contains(strScrip))
                                            {
                                                lstPivotNeedFetchIntraday.Add(strScrip);
                                            }
                                        }
                                        List<GraphDataItem> lstSFinalList = null;
                                        if (GraphDataHolder.ContainsKey(strTemp))
                                        {
                                            GraphDataHolder.TryGetValue(strTemp, out lstSFinalList);
                                        }
                                        try
                                        {
                                            DataManager.Instance.PushChartTrendData(objGKpi, "DATA CACHE COMPLETE");
                                            // At completion iMessageCount2 equals st[8]. An
                                            // expected total of 0 therefore completes on the first
                                            // packet and sends a no-data notice instead of graph
                                            // data.
                                            if (iMessageCount2 > 0)
                                            {
                                                DataManager.Instance.PushChartGraphData(Constants.GraphDataType.pivotintraday, GetExchangeIdentifierForMessage(), strScrip, lstSFinalList, new List<CorporateAction>(), false);
                                            }
                                            else
                                            {
                                                DataManager.Instance.PushChartNoData(objGKpi, "Close");
                                            }
                                        }
                                        catch (Exception ex1)
                                        {
                                            GeneralEvents.OnException(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex1);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Progress as a whole-number percentage of items held.
                                            // A zero total throws and is logged.
                                            int iExpectedCount = Convert.ToInt32(RemoveSpecialChar(st[8]));
                                            int iMaxVal2 = GraphDataHolder[strTemp].Count * 100 / iExpectedCount;
                                            GraphPercentage(strScrip, Constants.GraphDataType.pivotintraday, iMaxVal2.ToString());
                                            DataManager.Instance.PushChartTrendData(objGKpi, iMaxVal2.ToString());
                                        }
                                        catch (Exception ex1)
                                        {
                                            OnError(string.Concat(new string[] { "", strTemp, "", ex1.Message, ex1.StackTrace }));
                                        }
                                    }
                                }
                                else
                                {
                                    GeneralEvents.OnDebug(GeneralEvents.Reference, this, "Datapackes Received for scrip " + strTemp);
                                    if (dicMessageFullSizeSnap.ContainsKey(strTemp))
                                    {
                                        dicMessageFullSizeSnap.Remove(strTemp);
                                    }
                                }
                                break;
                            }
                        #endregion
                        #region TurnOver
                        // Turnover arrives as date/value-style pairs. Anything except the BSECD
                        // marker in st[12] accumulates in dicTurnOver. The marker instead pushes
                        // whatever dicTurnOver holds at that moment.
                        case Constants.RequestTranCode.O_1_STUDY_TURNOVER_DATA_RESPONSE:
                            {
                                GraphKey objGKTurnOver = new GraphKey();
                                if (st[12] != "BSECD")
                                {
                                    int iTurnOverStartPointer = 12;
                                    int iTurnOverEndPointer = 12 + (iMessageFullSize * 2);
                                    Constants.StudyType studyTurnOver = Constants.StudyType.TurnOver;
                                    objGKTurnOver.GDataType = Constants.GraphDataType.volume;
                                    objGKTurnOver.Key = GetExchangeIdentifierForMessage();
                                    objGKTurnOver.Scrip = strScrip;
                                    objGKTurnOver.StudyType = "Close";
                                    // An unregistered request key is dropped before the counter
                                    // moves, so its packets never count toward a total.
                                    if (!GraphDataHolder.ContainsKey(strTemp)) break;

                                    // A counter already above the expected total is reset before
                                    // this packet is added. For example, with total 10 and a
                                    // counter of 12 after an overshoot, the next packet starts
                                    // again from 0. dicTurnOver is not cleared by this reset.
                                    if (iTurnOverCounter > int.Parse(st[8]))
                                    {
                                        iTurnOverCounter = 0;
                                    }
                                    iTurnOverCounter += int.Parse(st[9]);
                                    // Pairs are 2 fields wide from index 12. Dictionary.Add throws
                                    // on a repeated key, so the first value is kept and each
                                    // repeat is logged.
                                    for (int iCounter = iTurnOverStartPointer; iCounter < iTurnOverEndPointer; iCounter = iCounter + 2)
                                    {
                                        try
                                        {
                                            dicTurnOver.Add(st[iCounter], st[iCounter + 1]);
                                        }
                                        catch (Exception ex2)
                                        {
                                            OnError(ex2.Message + ex2.StackTrace);
                                        }
                                    }
                                    // Only an exact match pushes. Fewer records wait for the next
                                    // packet, and an overshoot waits for the reset on the next
                                    // packet.
                                    if (iTurnOverCounter != int.Parse(st[8])) break;
                                    // A copy is pushed, then the counter and dictionary are
                                    // cleared for the next response.
                                    PushStudyData(objGKTurnOver, studyTurnOver, new Dictionary<string, string>(dicTurnOver), null);
                                    iTurnOverCounter = 0;
                                    dicTurnOver.Clear();
                                    break;
                                }
                                // The BSECD path pushes a copy of dicTurnOver under a
                                // pivotintraday key and leaves the dictionary and counter
                                // untouched. The copy may be empty or hold pairs from earlier
                                // packets.
                                objGKTurnOver.GDataType = Constants.GraphDataType.pivotintraday;
                                objGKTurnOver.Key = GetExchangeIdentifierForMessage();
                                objGKTurnOver.Scrip = strScrip;
                                objGKTurnOver.StudyType = "Close";
                                PushStudyData(objGKTurnOver, Constants.StudyType.TurnOver, new Dictionary<string, string>(dicTurnOver), null);
                                break;
                            }
                        #endregion
                        #region UpDown
                        // Up and down volume share one handler, one counter and one dictionary.
                        // Only the study type passed to PushStudyData differs.
                        case Constants.RequestTranCode.O_1_STUDY_UPVOLUME_DATA_RESPONSE:
                        case Constants.RequestTranCode.O_1_STUDY_DOWNVOLUME_DATA_RESPONSE:
                            {
                                GraphKey objGKUpDownRes = new GraphKey();
                                if (st[12] != "BSECD")
                                {
                                    int iUpDownStartPointer = 12;
                                    // Records are 3 fields wide from index 12. For example, st[9]
                                    // = 2 reads records at 12 and 15 and stops at 18.
                                    int iUpDownEndPointer = 12 + (iMessageFullSize * 3);
                                    Constants.StudyType studyUpDown;
                                    // Both codes use the pivotintraday data type. Only the study
                                    // type tells them apart.
                                    if (eTranCode == Constants.RequestTranCode.O_1_STUDY_DOWNVOLUME_DATA_RESPONSE)
                                    {
                                        objGKUpDownRes.GDataType = Constants.GraphDataType.pivotintraday;
                                        studyUpDown = Constants.StudyType.DownVolume;
                                    }
                                    else
                                    {
                                        objGKUpDownRes.GDataType = Constants.GraphDataType.pivotintraday;
                                        studyUpDown = Constants.StudyType.UpVolume;
                                    }
                                    objGKUpDownRes.Key = GetExchangeIdentifierForMessage();
                                    objGKUpDownRes.Scrip = strScrip;
                                    objGKUpDownRes.StudyType = "Close";
                                    if (!GraphDataHolder.ContainsKey(strTemp)) break;

                                    // Because the counter is shared, up and down packets add to
                                    // the same sum. The total in st[8] of the packet that
                                    // completes it decides when the push happens.
                                    if (iUpVolumeCounter > int.Parse(st[8]))
                                    {
                                        iUpVolumeCounter = 0;
                                    }
                                    iUpVolumeCounter += int.Parse(st[9]);
                                    for (int iCounter = iUpDownStartPointer; iCounter < iUpDownEndPointer; iCounter = iCounter + 3)
                                    {
                                        try
                                        {
                                            // The key joins the first field, the literal
                                            // "UpVolume" and the second field, for both codes. The
                                            // third field is the value, and repeated keys are
                                            // logged and keep their first value.
                                            dicUpDownVolume.Add(string.Concat(st[iCounter], "UpVolume", st[iCounter + 1]), st[iCounter + 2]);
                                        }
                                        catch (Exception ex2)
                                        {
                                            OnError(ex2.Message + ex2.StackTrace);
                                        }
                                    }
                                    if (iUpVolumeCounter != int.Parse(st[8])) break;
                                    PushStudyData(objGKUpDownRes, studyUpDown, new Dictionary<string, string>(dicUpDownVolume), null);
                                    iUpVolumeCounter = 0;
                                    dicUpDownVolume.Clear();
                                    break;
                                }
                                objGKUpDownRes.GDataType = Constants.GraphDataType.pivotintraday;
                                objGKUpDownRes.Key = GetExchangeIdentifierForMessage();
                                objGKUpDownRes.Scrip = strScrip;
                                objGKUpDownRes.StudyType = "Close";
                                // With the BSECD marker, whatever the shared dictionary holds is
                                // pushed under the study type of the current code, without
                                // clearing it.
                                if (eTranCode == Constants.RequestTranCode.O_1_STUDY_DOWNVOLUME_DATA_RESPONSE)
                                {
                                    PushStudyData(objGKUpDownRes, Constants.StudyType.DownVolume, new Dictionary<string, string>(dicUpDownVolume), null);
                                    break;
                                }
                                PushStudyData(objGKUpDownRes, Constants.StudyType.UpVolume, new Dictionary<string, string>(dicUpDownVolume), null);
                                break;
                            }
                        #endregion
                        #region Total OI
                        // Total open interest accumulates in dicTotalOI under a speed-type key,
                        // with the same counter rules as the other studies.
                        case Constants.RequestTranCode.O_1_TOTALOI_RESPONSE:
                            {
                                GraphKey objGKTotalOI = new GraphKey();
                                if (st[12] != "BSECD")
                                {
                                    int iTotalOIStartPointer11 = 12;
                                    int iTotalOIEndPointer11 = 12 + (iMessageFullSize * 3);
                                    objGKTotalOI.GDataType = Constants.GraphDataType.speed;
                                    Constants.StudyType studyTotalOI = Constants.StudyType.Total_OI;
                                    objGKTotalOI.Key = GetExchangeIdentifierForMessage();
                                    objGKTotalOI.Scrip = strScrip;
                                    objGKTotalOI.StudyType = "Close";
                                    if (!GraphDataHolder.ContainsKey(strTemp)) break;

                                    if (iTotalOICounter > int.Parse(st[8]))
                                    {
                                        iTotalOICounter = 0;
                                    }
                                    iTotalOICounter += int.Parse(st[9]);
                                    // The trading date comes from the current exchange time, not
                                    // from the records, so every key in the packet carries the
                                    // same date prefix.
                                    DateTime dtTradingDate = GetLastTradingDate(GetExchangeIdentifierForMessage(), int.Parse(Constants.ExchangeTime.ToString("")));
                                    string strTradingDate = dtTradingDate.ToString("");
                                    for (int iCounter = iTotalOIStartPointer11; iCounter < iTotalOIEndPointer11; iCounter = iCounter + 3)
                                    {
                                        try
                                        {
                                            // Keys are the trading date, "UpVolume" and the
                                            // record's second field. The first field is not read,
                                            // so records that share a second field collide, and
                                            // the repeat is logged.
                                            dicTotalOI.Add(string.Concat(strTradingDate, "UpVolume", st[iCounter + 1]), st[iCounter + 2]);
                                        }
                                        catch (Exception ex2)
                                        {
                                            OnError(ex2.Message + ex2.StackTrace);
                                        }
                                    }
                                    if (iTotalOICounter != int.Parse(st[8])) break;
                                    iTotalOICounter = 0;
                                    PushStudyData(objGKTotalOI, studyTotalOI, new Dictionary<string, string>(dicTotalOI), null);
                                    dicTotalOI.Clear();
                                    break;
                                }
                                objGKTotalOI.GDataType = Constants.GraphDataType.speed;
                                objGKTotalOI.Key = GetExchangeIdentifierForMessage();
                                objGKTotalOI.Scrip = strScrip;
                                objGKTotalOI.StudyType = "Close";
                                PushStudyData(objGKTotalOI, Constants.StudyType.Total_OI, new Dictionary<string, string>(dicTotalOI), null);
                                break;
                            }
                        #endregion
                        #region Delivery QTY & Traded QTY
                        // Delivery and traded quantity: the BSECD marker ends the case with no
                        // push. Otherwise 4-field records accumulate under a volume-type key.
                        case Constants.RequestTranCode.O_1_DELIVERYQTY_RESPONSE:
                            {
                                if (st[12] == "BSECD") break;
                                int iMessageStartPointer = 12;
                                int iMessageEndPointer = 12 + (iMessageFullSize * 4);
                                GraphKey objGKDeliveryQty = new GraphKey();
                                Constants.StudyType studyDeliveryQty = Constants.StudyType.DeliveryQtyTradedQty;
                                objGKDeliveryQty.GDataType = Constants.GraphDataType.volume;
                                objGKDeliveryQty.Key = GetExchangeIdentifierForMessage();
                                objGKDeliveryQty.Scrip = strScrip;
                                objGKDeliveryQty.StudyType = "Close";
                                if (!GraphDataHolder.ContainsKey(strTemp)) break;

                                if (iDeliveryQtyCounter > int.Parse(st[8]))
                                {
                                    iDeliveryQtyCounter = 0;
                                }
                                iDeliveryQtyCounter += int.Parse(st[9]);
                                // Each record maps its first field to its fourth. The two fields
                                // in between are not read.
                                for (int iCounter = iMessageStartPointer; iCounter < iMessageEndPointer; iCounter = iCounter + 4)
                                {
                                    try
                                    {
                                        dicDeliveryQty.Add(st[iCounter], st[iCounter + 3]);
                                    }
                                    catch (Exception ex2)
                                    {
                                        OnError(ex2.Message + ex2.StackTrace);
                                    }
                                }
                                if (iDeliveryQtyCounter != int.Parse(st[8])) break;
                                iDeliveryQtyCounter = 0;
                                PushStudyData(objGKDeliveryQty, studyDeliveryQty, new Dictionary<string, string>(dicDeliveryQty), null);
                                dicDeliveryQty.Clear();
                                break;
                            }
                        #endregion
                        #region Trend data
                        // Trend study pairs accumulate in dicTrend, with the same counting rules
                        // plus a reset whenever the scrip changes.
                        case Constants.RequestTranCode.O_1_STUDY_TREND_DATA_RESPONSE:
                            {
                                if (st[12] == "BSECD") break;
                                int iTrendStartPointer11 = 12;
                                int iTrendEndPointer11 = 12 + (iMessageFullSize * 2);
                                GraphKey objGKTrend = new GraphKey();
                                Constants.StudyType StudyIndicatorTrend = Constants.StudyType.Trend;
                                objGKTrend.GDataType = Constants.GraphDataType.volume;
                                objGKTrend.Key = GetExchangeIdentifierForMessage();
                                objGKTrend.Scrip = strScrip;
                                objGKTrend.StudyType = "Close";
                                if (!GraphDataHolder.ContainsKey(strTemp)) break;

                                // strTrendScripName is kept between messages, so a packet for a
                                // different scrip resets the counter. dicTrend is not cleared by
                                // this reset and may still hold pairs from the previous scrip.
                                if (strTrendScripName != strScrip || iTrendCounter > int.Parse(st[8]))
                                {
                                    iTrendCounter = 0;
                                }
                                strTrendScripName = strScrip;
                                iTrendCounter += int.Parse(st[9]);
                                for (int iCounter = iTrendStartPointer11; iCounter < iTrendEndPointer11; iCounter = iCounter + 2)
                                {
                                    try
                                    {
                                        // 2-field pairs from index 12. A repeated key is logged,
                                        // and the first value stays.
                                        dicTrend.Add(st[iCounter], st[iCounter + 1]);
                                    }
                                    catch (Exception ex2)
                                    {
                                        OnError(ex2.Message + ex2.StackTrace);
                                    }
                                }
                                if (iTrendCounter != int.Parse(st[8])) break;
                                // The log line records the scrip, the counter reached and the
                                // expected total before the push.
                                GeneralEvents.OnDebug(GeneralEvents.Reference, this, string.Concat(new string[] { "", strScrip, "", iTrendCounter.ToString(), "", st[8] }));
                                iTrendCounter = 0;
                                // Unlike the other studies, dicTrend itself is passed rather than
                                // a new dictionary, and it is cleared right after the call
                                // returns.
                                PushStudyData(objGKTrend, StudyIndicatorTrend, dicTrend, null);
                                dicTrend.Clear();
                                break;
                            }
                        #endregion
                        #region Foreign Investors Participation
                        // Foreign investor participation: 4-field records accumulate in
                        // dicForeignInvestors under a volume-type key.
                        case Constants.RequestTranCode.O_1_STUDY_FOREIGNINVESTORSSHAREHOLDING_DATA_RESPONSE:
                            {
                                if (st[12] == "BSECD") break;
                                int iForeignInvestorsParticStartPointer11 = 12;
                                int iForeignInvestorsParticipationEndPointer11 = 12 + (iMessageFullSize * 4);
                                GraphKey objGKForeign = new GraphKey();
                                Constants.StudyType studyForeignInvestorParticipation = Constants.StudyType.ForeignInvestorsParticipation;
                                objGKForeign.GDataType = Constants.GraphDataType.volume;
                                objGKForeign.Key = GetExchangeIdentifierForMessage();
                                objGKForeign.Scrip = strScrip;
                                objGKForeign.StudyType = "Close";
                                if (!GraphDataHolder.ContainsKey(strTemp)) break;

                                if (iForeignInvestorsParticipationCounter > int.Parse(st[8]))
                                {
                                    iForeignInvestorsParticipationCounter = 0;
                                }
                                iForeignInvestorsParticipationCounter += int.Parse(st[9]);
                                for (int iCounter = iForeignInvestorsParticStartPointer11; iCounter < iForeignInvestorsParticipationEndPointer11; iCounter = iCounter + 4)
                                {
                                    try
                                    {
                                        // The key is the record's fourth field and the value its
                                        // third. The first two fields are not read.
                                        dicForeignInvestors.Add(st[iCounter + 3], st[iCounter + 2]);
                                    }
                                    catch (Exception ex2)
                                    {
                                        OnError(ex2.Message + ex2.StackTrace);
                                    }
                                }
                                if (iForeignInvestorsParticipationCounter != int.Parse(st[8])) break;
                                PushStudyData(objGKForeign, studyForeignInvestorParticipation, new Dictionary<string, string>(dicForeignInvestors), null);
                                iForeignInvestorsParticipationCounter = 0;
                                dicForeignInvestors.Clear();
                                break;
                            }
                        #endregion
                        #region Delivery Percentage
                        // Delivery percentage builds objects rather than pairs, so repeated dates
                        // are all kept.
                        case Constants.RequestTranCode.O_1_STUDY_DELIVERYPERCENTAGE_DATA_RESPONSE:
                            {
                                if (st[12] == "BSECD") break;
                                int iDeliveryPercentageStartPointer11 = 12;
                                int iDeliveryPercentageEndPointer11 = 12 + (iMessageFullSize * 4);
                                GraphKey objGKDeliveryPercentage = new GraphKey();
                                Constants.StudyType studyDeliveryPercentage = Constants.StudyType.Delivery_Percentage;
                                objGKDeliveryPercentage.GDataType = Constants.GraphDataType.volume;
                                objGKDeliveryPercentage.Key = GetExchangeIdentifierForMessage();
                                objGKDeliveryPercentage.Scrip = strScrip;
                                objGKDeliveryPercentage.StudyType = "Close";
                                if (!GraphDataHolder.ContainsKey(strTemp)) break;

                                if (iDeliveryPercentageCounter > int.Parse(st[8]))
                                {
                                    iDeliveryPercentageCounter = 0;
                                }
                                iDeliveryPercentageCounter += int.Parse(st[9]);
                                // Each 4-field record gives DeliveryQuantity from field 0,
                                // DeliveryPercentage from field 2 and Date from field 3. Field 1
                                // is not read.
                                for (int iCounter = iDeliveryPercentageStartPointer11; iCounter < iDeliveryPercentageEndPointer11; iCounter = iCounter + 4)
                                {
                                    try
                                    {
                                        DeliveryPercentageGraphMaster objDeliveryPercentage = new DeliveryPercentageGraphMaster();
                                        objDeliveryPercentage.DeliveryQuantity = st[iCounter].ToString();
                                        objDeliveryPercentage.Date = st[iCounter + 3].ToString();
                                        objDeliveryPercentage.DeliveryPercentage = st[iCounter + 2].ToString();
                                        lstTempDeliveryPercentageGraph.Add(objDeliveryPercentage);
                                    }
                                    catch (Exception ex2)
                                    {
                                        OnError(ex2.Message + ex2.StackTrace);
                                    }
                                }
                                // This case pushes once the counter reaches or passes the total,
                                // where the other studies need an exact match.
                                if (iDeliveryPercentageCounter < int.Parse(st[8])) break;
                                iDeliveryPercentageCounter = 0;
                                // A copy of the list is pushed, then the shared list is cleared.
                                PushStudyData(objGKDeliveryPercentage, studyDeliveryPercentage, null, lstTempDeliveryPercentageGraph.ToList());
                                lstTempDeliveryPercentageGraph.Clear();
                                break;
                            }
                        #endregion
                        #region OI Support Resistance
                        // The open-interest support/resistance response is treated as
                        // '$'-separated records of '|'-separated fields. The first record also
                        // carries the header.
                        case Constants.RequestTranCode.O_1_STUDY_OISR_DATA_RESPONSE:
                            try
                            {
                                GeneralEvents.OnDebug(GeneralEvents.Reference, null, "");
                                // The tokens are joined back into one string before splitting, so
                                // the record layout does not depend on how UnPackToken split the
                                // message.
                                string[] strRecords = string.Join("", st).Split(new char[] { '$' });
                                string[] strRow1 = strRecords[0].Split(new char[] { '|' });
                                string strExchange = "";
                                string strScripCode = "";
                                // Header field 3 is split on '_', and its second and third parts
                                // become the exchange and scrip code. Fewer than three parts
                                // throws, and the catch for this case logs it.
                                string strParaA2 = strRow1[3];
                                if (!string.IsNullOrEmpty(strParaA2))
                                {
                                    if (strParaA2.Contains(""))
                                    {
                                        string[] scripTime = strParaA2.Split(new char[] { '_' });
                                        if (scripTime != null && scripTime.Length != 0)
                                        {
                                            strExchange = scripTime[1];
                                            strScripCode = scripTime[2];
                                        }
                                    }
                                }
                                // The header's field 8 is the record total. The marker values
                                // "Close" and "BSECD" there skip the case.
                                if (strRow1[8] != "Close")
                                {
                                    if (strRow1[8] != "BSECD")
                                    {
                                        int iTotalRecords = DataHelper.GetInt(strRow1[8]);
                                        List<OISRStudyData> lstOISRStudyData = new List<OISRStudyData>();
                                        foreach (string strRecord in strRecords)
                                        {
                                            if (!strRecord.StartsWith(""))
                                            {
                                                // Per record: field 0 is the scrip name, field 1 the
                                                // value, field 2 the type and field 4 the open
                                                // interest. The conversion of field 4 throws on bad
                                                // text, which ends this message.
                                                string[] strRows = strRecord.Split(new char[] { '|' });
                                                float fValue = DataHelper.GetFloat(strRows[1]);
                                                string strType = strRows[2];
                                                ScripData objScripData = new ScripData();
                                                objScripData.Exchange = strExchange;
                                                objScripData.ScripCode = strScripCode;
                                                objScripData.ScripName = strRows[0];
                                                OISRStudyData objOISRStudyData = new OISRStudyData(objScripData, strType, fValue);
                                                objOISRStudyData.OpenInterest = Convert.ToDouble(strRows[4]);
                                                lstOISRStudyData.Add(objOISRStudyData);
                                            }
                                        }
                                        // The list is local to this message, so all records must
                                        // arrive in one message for their count to equal the
                                        // total. Nothing is raised otherwise.
                                        if (lstOISRStudyData.Count == iTotalRecords)
                                        {
                                            GeneralEvents.OnDebug(GeneralEvents.Reference, null, string.Concat("", iTotalRecords.ToString()));
                                            // The event fires only when it has a subscriber. The
                                            // list is cleared after the handlers return.
                                            if (OISRStudyDataReceived != null)
                                            {
                                                OISRStudyDataReceived(lstOISRStudyData);
                                            }
                                            lstOISRStudyData.Clear();
                                        }
                                    }
                                }
                            }
                            catch (Exception exOISR)
                            {
                                OnError(string.Concat(exOISR.Message, "", exOISR.StackTrace));
                            }
                            break;
                        #endregion
                        #region TotalBuyOrderListResponse
                        // Total buy responses and TR_CK share this handler. Each record becomes
                        // one TotalOIData with a BUY and a SELL entry, and the whole batch is
                        // raised at once.
                        case Constants.RequestTranCode.O_1_TOTALBUY_RESPONSE:
                        case Constants.RequestTranCode.TR_CK:
                            try
                            {
                                string[] strTempRes = string.Join("", st).Split(new char[] { '$' });
                                string[] strRow1 = strTempRes[0].Split(new char[] { '|' });
                                string strIndex = "";
                                string strScripCode = "";
                                string strParaA2 = strRow1[3];
                                // The order id passed with the event comes from header field 8.
                                string strOrderID = strRow1[8];
                                int hour;
                                DateTime schedule;
                                if (!string.IsNullOrEmpty(strParaA2))
                                {
                                    if (strParaA2.Contains(""))
                                    {
                                        string[] scripTime = strParaA2.Split(new char[] { '_' });
                                        if (scripTime != null && scripTime.Length != 0)
                                        {
                                            strIndex = scripTime[1];
                                            strScripCode = scripTime[2];
                                        }
                                    }
                                }
                                // strIndex is replaced by header field 5, so only the scrip code
                                // from the split above is kept.
                                strIndex = strRow1[5];
                                // Time is taken from the last trading date worked out from the
                                // current exchange time, and every record in the batch gets it.
                                hour = DataHelper.GetInt(Constants.ExchangeTime.ToString(""));
                                schedule = GetLastTradingDate(strIndex, hour);
                                hour = DataHelper.GetInt(schedule.ToString(""));
                                // Every record with a non-empty first field is added, including
                                // the header record.
                                foreach (string strRecord in strTempRes)
                                {
                                    string[] strRows = strRecord.Split(new char[] { '|' });
                                    if (!string.IsNullOrEmpty(strRows[0]))
                                    {
                                        List<TotalOI> totalBuySellData = new List<TotalOI>();
                                        TotalOIData tbsTempData;
                                        // If parsing the prices throws, the error is logged and
                                        // the record is still added, with whatever entries were
                                        // built before the failure.
                                        try
                                        {
                                            strRows[11] = strRows[11].Replace("", "");
                                            float buyPrice = DataHelper.GetFloat(strRows[10]);
                                            float sellPrice = DataHelper.GetFloat(strRows[11]);
                                            TotalOI objBuy = new TotalOI();
                                            objBuy.QuantityValue = buyPrice;
                                            objBuy.DirectionName = "BUY";
                                            totalBuySellData.Add(objBuy);
                                            TotalOI objSell = new TotalOI();
                                            objSell.QuantityValue = sellPrice;
                                            objSell.DirectionName = "SELL";
                                            totalBuySellData.Add(objSell);
                                        }
                                        catch (Exception ex)
                                        {
                                            OnError(string.Concat(ex.Message, "", ex.StackTrace));
                                        }
                                        TotalOIData objTotalOIData = new TotalOIData();
                                        objTotalOIData.Time = hour;
                                        objTotalOIData.ScripData = new ScripData(strIndex, strScripCode);
                                        // SerialNo comes from field 9 of the record. The exchange
                                        // is then set from header field 5 on the ScripData just
                                        // created.
                                        objTotalOIData.SerialNo = DataHelper.GetInt(strRows[9]);
                                        objTotalOIData.BuySellData = totalBuySellData;
                                        tbsTempData = objTotalOIData;
                                        tbsTempData.ScripData.Exchange = strRow1[5];
                                        lstTotalOIData.Add(tbsTempData);
                                    }
                                }
                                // Handlers receive the shared lstTotalOIData, which is cleared
                                // right after they return, together with the record count.
                                if (TotalBuyDataReceived != null)
                                {
                                    TotalBuyDataReceived(lstTotalOIData, strOrderID);
                                }
                                lstTotalOIData.Clear();
                                iTotalOIRecordCount = 0;
                            }
                            catch (Exception dextraordinaryEx)
                            {
                                OnError(string.Concat(dextraordinaryEx.Message, "", dextraordinaryEx.StackTrace));
                            }
                            break;
                        #endregion
                        #region TotalSellListResponse
                        // Total sell responses can span several messages: records and counts build
                        // up in lstTotalOIData and iTotalOIRecordCount until the count matches the
                        // header total.
                        case Constants.RequestTranCode.O_1_TOTALSELL_RESPONSE:
                            try
                            {
                                string[] strTempRes = string.Join("", st).Split(new char[] { '$' });
                                string[] strRow1 = strTempRes[0].Split(new char[] { '|' });
                                string strIndex = "";
                                string strScripCode = "";
                                string strParaA2 = strRow1[3];
                                // For sell responses the order id comes from header field 11.
                                string StrOrderID = strRow1[11];
                                int iTotalRecords;
                                int hour;
                                DateTime schedule;
                                if (!string.IsNullOrEmpty(strParaA2))
                                {
                                    if (strParaA2.Contains(""))
                                    {
                                        string[] scripTime = strParaA2.Split(new char[] { '_' });
                                        if (scripTime != null && scripTime.Length != 0)
                                        {
                                            strIndex = scripTime[1];
                                            strScripCode = scripTime[2];
                                        }
                                    }
                                }
                                // A second record starting with the BSECD marker clears everything
                                // built so far and raises the event with the empty list. A message
                                // with only one record throws here and is logged.
                                if (strTempRes[1].StartsWith("BSECD"))
                                {
                                    lstTotalOIData.Clear();
                                    iTotalOIRecordCount = 0;
                                    if (TotalSellDataReceived != null)
                                    {
                                        TotalSellDataReceived(lstTotalOIData, StrOrderID);
                                    }
                                    GeneralEvents.OnDebug(GeneralEvents.Reference, null, string.Concat("", strIndex, "", strScripCode));
                                    break;
                                }
                                // The header's total and this packet's count (fields 8 and 9) feed
                                // the completion test below. The count adds up across messages.
                                iTotalRecords = DataHelper.GetInt(strRow1[8]);
                                iTotalOIRecordCount += DataHelper.GetInt(strRow1[9]);
                                // Header field 6 must convert to a date. Reading Value on a null
                                // result throws InvalidOperationException, which the catch below
                                // logs, dropping the message before its records are added.
                                DateTime? scheduleData = DataHelper.GetNullableDateTime(strRow1[6]);
                                DateTime scheduleDataValue = scheduleData.Value;
                                hour = DataHelper.GetInt(Constants.ExchangeTime.ToString(""));
                                schedule = GetLastTradingDate(strIndex, hour);
                                hour = DataHelper.GetInt(schedule.ToString(""));
                                foreach (string strRecord in strTempRes)
                                {
                                    if (!strRecord.StartsWith(""))
                                    {
                                        if (!strRecord.StartsWith(""))
                                        {
                                            string[] strRows = strRecord.Split(new char[] { '|' });
                                            List<TotalOI> totalBuySellData = new List<TotalOI>();
                                            TotalOIData tbsTempData;
                                            try
                                            {
                                                // Field 1 becomes the BUY entry and field 2 the SELL
                                                // entry. If parsing throws, the record is still
                                                // added with whatever entries were built.
                                                float key = DataHelper.GetFloat(strRows[1]);
                                                float value = DataHelper.GetFloat(strRows[2]);
                                                TotalOI objBuy = new TotalOI();
                                                objBuy.QuantityValue = key;
                                                objBuy.DirectionName = "BUY";
                                                totalBuySellData.Add(objBuy);
                                                TotalOI objSell = new TotalOI();
                                                objSell.QuantityValue = value;
                                                objSell.DirectionName = "SELL";
                                                totalBuySellData.Add(objSell);
                                            }
                                            catch (Exception ex)
                                            {
                                                OnError(string.Concat(ex.Message, "", ex.StackTrace));
                                            }
                                            TotalOIData objTotalOIData = new TotalOIData();
                                            objTotalOIData.Time = hour;
                                            objTotalOIData.ScripData = new ScripData(strIndex, strScripCode);
                                            // SerialNo comes from field 0 of the record. These
                                            // items are appended to the shared list and stay there
                                            // until the batch is raised or reset.
                                            objTotalOIData.SerialNo = DataHelper.GetInt(strRows[0]);
                                            objTotalOIData.BuySellData = totalBuySellData;
                                            tbsTempData = objTotalOIData;
                                            lstTotalOIData.Add(tbsTempData);
                                        }
                                    }
                                }
                                // Raised and reset only on an exact match. An overshoot is logged,
                                // and the buffer and count are reset without raising the event.
                                if (iTotalOIRecordCount == iTotalRecords)
                                {
                                    if (TotalSellDataReceived != null)
                                    {
                                        TotalSellDataReceived(lstTotalOIData, StrOrderID);
                                    }
                                    lstTotalOIData.Clear();
                                    iTotalOIRecordCount = 0;
                                }
                                else if (iTotalOIRecordCount > iTotalRecords)
                                {
                                    GeneralEvents.OnDebug(GeneralEvents.Reference, null, "Error Data split count mismatch dot status");
                                    lstTotalOIData.Clear();
                                    iTotalOIRecordCount = 0;
                                }
                            }
                            catch (Exception dextraordinaryEx)
                            {
                                OnError(string.Concat(dextraordinaryEx.Message, "", dextraordinaryEx.StackTrace));
                            }
                            break;
                        #endregion
                        // Codes without a handler are ignored.
                        default:
                            break;
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // On the .NET Framework a ThreadAbortException is raised again when this catch
                    // block ends, so the log line is written and then the thread stops.
                    GeneralEvents.OnError(GeneralEvents.Reference, null, "On message received has aborted because run method has ended");
                }
                catch (Exception ex)
                {
                    // Any other failure is logged with its stack trace, and the loop goes on with
                    // the next message. State built up from earlier packets is kept.
                    OnError(string.Concat(ex.Message, " Error On Message received ", ex.StackTrace));
                }
            }
        }

        #endregion Methods
    }
}
