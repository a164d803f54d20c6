/*
 * Loads pipe-delimited master and trading records from text into the in-memory collections of
 * StrategyMasterDatas and writes the results to disk. AddStrategyCoredata takes the four core
 * blocks: products, trades, asset exchange details and strategy statuses. After four calls it
 * serializes them and raises OnStrategyCoreCompleted. The other public entry points do the same
 * for strategy masters, subscriptions, strategy calls, order info and square-off settings. Each
 * one either merges records by key or rebuilds its list, then raises events so listeners can
 * refresh. Most methods catch their own exceptions and report them through
 * GeneralEvents.Reference.OnErrorOccurs instead of throwing.
 */
namespace Pelralix.TradeTiger.StrategyRepository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.StrategyRepository.Models;
    
    public partial class StrategyMasterDatas
    {
        /// <summary>
        /// Rebuilds Products from records of six pipe-separated fields, with integers at positions
        /// 0, 4 and 5. A record that fails to parse ends the loop: the products already added stay
        /// and the error is reported.
        /// </summary>
        private void AddProduct(string[] splitRecords)
        {
            try
            {
                // The list is emptied first, so each call replaces the product set instead of
                // appending to it.
                if (this.Products != null)
                {
                    this.Products.Clear();
                }

                for (var iLoop = 0; iLoop < splitRecords.Length; iLoop++)
                {
                    var fields = splitRecords[iLoop].Split('|');
                    var arrFieldData = fields;

                    this.Products.Add(
                        new ProductMaster(int.Parse(arrFieldData[0]), arrFieldData[1], arrFieldData[2], arrFieldData[3], int.Parse(arrFieldData[4]),  int.Parse(arrFieldData[5])));
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(GetType().Name + Constants.ColonWithSpace + Constants.sMethodAddStrategyProduct, exception);
            }
        }

        /// <summary>
        /// Rebuilds StrategyStatuses from records of three pipe-separated fields, the first being
        /// an integer. The list is cleared first, and a failed record stops the loop after the
        /// records before it were added.
        /// </summary>
        private void AddStrategyStatus(string[] splitRecords)
        {
            try
            {
                if (this.StrategyStatuses != null)
                {
                    this.StrategyStatuses.Clear();
                }

                for (var iLoop = 0; iLoop < splitRecords.Length; iLoop++)
                {
                    var fields = splitRecords[iLoop].Split('|');
                    var arrFieldData = fields;

                    this.StrategyStatuses.Add(
                        new StrategyStatusMaster(
                            int.Parse(arrFieldData[0]), arrFieldData[1], arrFieldData[2]));
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(
                    GetType().Name + Constants.ColonWithSpace + Constants.sMethodAddStrategyStatus, exception);
            }
        }

        /// <summary>
        /// Replaces RightsProduct with the integers in a pipe-separated string. The array is
        /// allocated before parsing, so a bad entry leaves it partly filled. For example, "3|7|x"
        /// gives [3, 7, 0] and reports the error.
        /// </summary>
        public void AddRightsProduct(string data)
        {
            try
            {
                var arrData = data.Split("|".ToCharArray());
                RightsProduct = new int[arrData.Length];

                for (int i = 0; i < arrData.Length; i++)
                {
                    RightsProduct[i] = int.Parse(arrData[i]);
                }
            }
            catch(Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(GetType().Name + Constants.ColonWithSpace + "AddRightsProduct", exception);
            }
        }

        /// <summary>
        /// Returns the stored array reference itself, so a caller that changes an element changes
        /// RightsProduct. It is null until AddRightsProduct has run.
        /// </summary>
        public int[] GetRightsProduct()
        {
            try
            {
                return RightsProduct;
            }
            catch(Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(GetType().Name + Constants.ColonWithSpace + "GetRightsProduct", exception);
                return null;
            }
        }

        /// <summary>
        /// Takes one core-data block as "Kind^records". Kind is a name in Constants.eStrategyCore,
        /// and records are joined by Constants.RecordDelimiter. The block goes to the matching
        /// loader, and the calls are counted so that a full set of four can be persisted together.
        /// </summary>
        public void AddStrategyCoredata(string data)
        {
            string[] arrTemp;

            try
            {
                // A null block is a signal to finish now: the completion event is raised without
                // loading, counting or saving anything.
                if (data == null)
                {
                    OnStrategyCoreCompleted();
                    return;
                }

                // The lock serializes concurrent callers, so the shared counter and the four
                // collections are not changed by two blocks at once.
                lock (lockCore)
                {
                    var arrData = data.Split('^');
                    arrTemp = arrData;
                    // Enum.Parse throws for a name that is not in the enum, and then the outer
                    // catch skips the counter. A name that parses but matches no case still counts
                    // toward the four.
                    switch ((Constants.eStrategyCore)Enum.Parse(typeof(Constants.eStrategyCore), arrTemp[0]))
                    {
                        case Constants.eStrategyCore.TickSizeMaster:
                            // Empty entries are dropped so that a trailing delimiter does not
                            // produce an empty record that would fail parsing.
                            AddProduct(arrTemp[1].Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries));
                            break;
                        case Constants.eStrategyCore.TradeMaster:
                            AddTrades(arrTemp[1].Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries));
                            break;
                        case Constants.eStrategyCore.StrategyExchangeMap:
                            AddAssetExchangeDetail(arrTemp[1].Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries));
                            break;
                        case Constants.eStrategyCore.StrategyStatusMaster:
                            AddStrategyStatus(arrTemp[1].Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries));
                            break;
                    } 

                    // The counter goes up for every block that reaches this point, whatever its
                    // kind, and even if its loader reported an error. So four calls of any kinds
                    // trigger the save: products, products, trades and status would also trigger
                    // it.
                    iCompltedCoredata++;
                    if (iCompltedCoredata >= 4)
                    {
                        // The counter is reset before saving, so the next full set of four blocks
                        // triggers the save again.
                        iCompltedCoredata = 0;
                        bool s1 = Serializer.Serialize(Products, SerializeDateProvider.GetStrategyPath("Product"));
                        bool s2 = Serializer.Serialize(Trades, SerializeDateProvider.GetStrategyPath("Trade"));
                        bool s3 = Serializer.Serialize(AssetExchangeDetails, SerializeDateProvider.GetStrategyPath("AssetExchange"));
                        bool s4 = Serializer.Serialize(StrategyStatuses, SerializeDateProvider.GetStrategyPath("Status"));
                        bool s5 = this.Save();
                        if (OnStrategyCoreCompleted != null)
                        {
                            OnStrategyCoreCompleted();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + Constants.AddStrategyCoreData, exception);
            }
        }

        /// <summary>
        /// Appends one StrategyOrderInfo for each pipe-separated record, without checking for
        /// duplicates. It then always prunes stale acted calls, even when data is null or empty.
        /// </summary>
        public void UpdateOrderinfo(List<string> data)
        {
            try
            {
                if (data != null && data.Count > 0)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        string[] lstFieldArray = data[i].Split('|');
                        StrategyOrderInfo strategyinfo = new StrategyOrderInfo(lstFieldArray);
                        StrategyOrderInfos.Add(strategyinfo);
                    }
                }

                ResetStrategyCallsAsPerOrderinfo();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + Constants.AddStrategyMaster, exception);
            }
        }

        /// <summary>
        /// Asks every pending and acted strategy call to refresh from the current core data, then
        /// refreshes each subscribed strategy from AllStrategy. Returns true if every step
        /// finished. On the first exception it stops partway and returns false.
        /// </summary>
        public bool ResetStrategyDataByCoreData()
        {
            try
            {
                foreach (StrategyCall objstrategyCalls in StrategyCalls)
                {
                    objstrategyCalls.UpdateStrategyDataByCoreData();
                }

                foreach (StrategyCall objstrategyCalls in ActedStrategyCalls)
                {
                    objstrategyCalls.UpdateStrategyDataByCoreData();
                }

                foreach (Strategy objStrategy in SubscriptionList)
                {
                    objStrategy.UpdateFromAllStrategy();
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + Constants.AddStrategyMaster, exception);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drops acted calls that have Status 1 or Stage 0 and were last updated on a date before
        /// the exchange date. It also drops the order infos that carry the same token, order,
        /// strategy id and trade id.
        /// </summary>
        private void ResetStrategyCallsAsPerOrderinfo()
        {
            try
            {
                if (ActedStrategyCalls != null)
                {
                    // Matches are gathered first and removed after the loop, because removing
                    // items while enumerating ActedStrategyCalls would make the enumerator throw.
                    List<StrategyCall> lstobjStrategyCalls = new List<StrategyCall>();
                    foreach (StrategyCall objstrategyCalls in ActedStrategyCalls)
                    {
                        // For example, a call with Status 1 updated the day before the exchange
                        // date is removed. The same call updated on the exchange date itself is
                        // kept.
                        if (objstrategyCalls.Status == 1 || objstrategyCalls.Stage == 0)
                        {
                            if (objstrategyCalls.DateTimeOfUpdate.Date < Convert.ToDateTime(Constants.ExchangeTime).Date)
                            {
                                lstobjStrategyCalls.Add(objstrategyCalls);
                                if (StrategyOrderInfos != null)
                                    StrategyOrderInfos.RemoveAll(x => x.Token == objstrategyCalls.TokenId && x.Order == objstrategyCalls.Order && x.StrategyId == objstrategyCalls.StrategyId && x.TradeId == objstrategyCalls.TradeId);
                            }
                        }
                    }

                    ActedStrategyCalls.RemoveRange(lstobjStrategyCalls);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + "ResetStrategyCallsAsPerOrderinfo", ex);
            }
        }

        /// <summary>
        /// Adds the strategy master.
        /// </summary>
        /// <param name="data">The data.</param>
        public void AddStrategyMaster(List<string> data)
        {
            // Merges strategy-master records of 16 pipe-separated fields into AllStrategy. A
            // record is matched by trade id, product id and strategy order together, not by its
            // master id.
            try
            {
                if (data != null)
                {
                    for (var iLoop = 0; iLoop < data.Count; iLoop++)
                    {
                        var lstFieldArray = data[iLoop].Split('|');

                        var masterId = int.Parse(lstFieldArray[0]);
                        var masterName = lstFieldArray[1];
                        var masterShortName = lstFieldArray[2];
                        var tradeId = int.Parse(lstFieldArray[3]);
                        var productId = int.Parse(lstFieldArray[4]);
                        var interval = lstFieldArray[5];
                        // The flag fields arrive as integers: Convert.ToBoolean turns 0 into false
                        // and any other value into true. So "2" also means true.
                        var isGraphBase = Convert.ToBoolean(int.Parse(lstFieldArray[6]));
                        var studyParam = lstFieldArray[7];
                        var isMultiple = Convert.ToBoolean(int.Parse(lstFieldArray[8]));
                        var isGroupClosing = Convert.ToBoolean(int.Parse(lstFieldArray[9]));
                        var chanelCode = lstFieldArray[10];
                        var strategyOrder = int.Parse(lstFieldArray[11]);
                        var strategyVersion = int.Parse(lstFieldArray[12]);
                        var isActive = Convert.ToBoolean(int.Parse(lstFieldArray[13]));
                        var plotPattern = lstFieldArray[14];
                        var platNoofCandle = Convert.ToByte(lstFieldArray[15]);
                        StrategyMaster strategyMasterItem = AllStrategy.FirstOrDefault(
                            x => x.TradeId == tradeId
                                 && x.ProductId == productId && x.StrategyOrder == strategyOrder);

                        // Field 13 controls the merge. An inactive record removes the matching
                        // entry. An active record is added when there is no match, or replaces the
                        // match in the same position.
                        if (!isActive)
                        { 
                            AllStrategy.Remove(strategyMasterItem);    
                        }
                        else if (strategyMasterItem == null)
                        {
                            AllStrategy.Add(new StrategyMaster(masterId, masterName, masterShortName, tradeId, productId, interval, isGraphBase, studyParam, isMultiple, isGroupClosing, chanelCode, strategyOrder, strategyVersion, isActive, plotPattern, platNoofCandle));
                        }
                        else
                        {
                            AllStrategy[AllStrategy.IndexOf(strategyMasterItem)] = new StrategyMaster(masterId, masterName, masterShortName, tradeId, productId, interval, isGraphBase, studyParam, isMultiple, isGroupClosing, chanelCode, strategyOrder, strategyVersion, isActive, plotPattern, platNoofCandle);
                        }
                    }

                    // Saving and serializing happen once after the whole batch, and only when data
                    // was supplied.
                    bool b = this.Save();

                    bool bstr = Serializer.Serialize(AllStrategy, SerializeDateProvider.GetStrategyPath("Strategy"));
                }
                // The completion event is raised even when data is null, so listeners are told the
                // load finished without any change.
                if(OnStrategyInfoCompleted!=null)
                OnStrategyInfoCompleted();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + Constants.AddStrategyMaster, exception);
            }
        }

        /// <summary>
        /// Looks up a master by StrategyId and returns its channel code. An unknown id or an error
        /// gives an empty string, never null.
        /// </summary>
        public string GetChannalCodebyStrategyID(int strategyId)
        {
            try
            {
                var masterRow = AllStrategy.FirstOrDefault(x => x.StrategyId == strategyId);

                if (masterRow == null)
                {
                    return string.Empty;
                }

               return masterRow.ChannelCode;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + "GetChannalCodebyStrategyID", exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Finds the pending strategy call with this id, then looks up its master's channel code.
        /// Either lookup failing gives an empty string.
        /// </summary>
        public string GetChannalCodebyStrategyCallID(long strategyCallId)
        {
            try
            {
                StrategyCall strategyCallRow = null;
                strategyCallRow = StrategyCalls.FirstOrDefault(x => x.StrategyCallId == strategyCallId);

                if (strategyCallRow == null) return string.Empty;

                return GetChannalCodebyStrategyID(strategyCallRow.StrategyId);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + "GetChannalCodebyStrategyCallID", exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads subscription records, with token, strategy id, exchange and instrument in fields 0
        /// to 3. Each record creates its Strategy in SubscriptionList if needed, updates product
        /// ticks and the strategy's subscription data, and registers the scrip.
        /// </summary>
        public void AddSubscribtionScrips(List<string> data, bool isDownloadDeltaData)
        {
            string[] splitRecord;
            try
            {
                // A null list, when a delta-download listener exists, is the signal to finish: the
                // event is raised and nothing is loaded.
                if (data == null && OnStrategySendDeltaDownload != null)
                {
                    OnStrategySendDeltaDownload();
                    return;
                }
                // A delta download rebuilds the subscribed-scrip list from scratch, so it is
                // cleared first under the same lock used for serializing it.
                if (isDownloadDeltaData)
                {
                    lock (lstSubscribeScrip)
                    {
                        lstSubscribeScrip.Clear();
                    }
                }
                foreach (string record in data)
                {
                    // Each record has its own try, so one bad record is reported and skipped while
                    // the rest still load.
                    try
                    {
                        splitRecord = record.Split('|');
                        var token = int.Parse(splitRecord[0]);
                        var strategyId = int.Parse(splitRecord[1]);

                        Strategy objStrategy = SubscriptionList.FirstOrDefault(x => x.StrategyId == strategyId);
                        if (objStrategy == null)
                        {
                            // A new Strategy is built from the token, tied to the strategy id, and
                            // filled with the name, trade id and order of the master found by its
                            // trade id.
                            objStrategy = new Strategy(token);
                            objStrategy.UpdateStrategy(strategyId);
                            var strategMaster = AllStrategy.FindStrategyByTradeId(objStrategy.TradeId);
                            objStrategy.StrategyName = strategMaster.StrategyName;
                            objStrategy.TradeId = strategMaster.TradeId;
                            objStrategy.StrategyOrder = strategMaster.StrategyOrder;
                            SubscriptionList.Add(objStrategy);
                        }
                        ManageProductTick(splitRecord);
                        objStrategy.UpdateSubscriptioNList(splitRecord);

                        var exchange = int.Parse(splitRecord[2]);
                        var instrument = splitRecord[3];
                        AddSubscribeItem(token, strategyId, exchange, instrument);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnErrorOccurs(this, ex.Message);
                    }
                }

                // After a delta download, listeners are told it finished, and the rebuilt scrip
                // list is saved only if it is not empty.
                if(isDownloadDeltaData)
                {
                    if(OnStrategySendDeltaDownload != null)
                        OnStrategySendDeltaDownload();

                    lock (lstSubscribeScrip)
                    {
                        if (lstSubscribeScrip.Count > 0)
                        {
                            bool s6 = Serializer.Serialize(lstSubscribeScrip, SerializeDateProvider.GetStrategyPath("SubscribeScrip"));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + Constants.sMethodAddStrategyProduct, exception);
            }
        }

        /// <summary>
        /// Rebuilds SubscribedStrategyCalls as the subset of StrategyCalls whose token, strategy,
        /// order and trade id match a subscription. Matching uses the same check that
        /// AddStrategycall uses for each incoming call.
        /// </summary>
        public void ReloadSubscribedStrategyCalls()
        {
            SubscribedStrategyCalls.Clear();
            foreach (StrategyCall objStrategycall in StrategyCalls)
            {
                if (IsExitSubscribedStrtategyCall(objStrategycall.TokenId, objStrategycall.StrategyId, objStrategycall.Order, objStrategycall.TradeId))
                {
                    SubscribedStrategyCalls.Add(objStrategycall);
                }
            }
        }

        /// <summary>
        /// Merges strategy-call records of 27 pipe-separated fields into StrategyCalls, reusing an
        /// existing call that has the same id. On a delta download it also purges stale calls. It
        /// then reports through OnCMPrequest and OnDeltaDownloadCompleted whether any subscribed
        /// call was touched.
        /// </summary>
        public void AddStrategycall(bool isDeltaDownload, List<string> data)
        {
            bool isStrategyUpdated = false;
            try
            {
                for (var iLoop = 0; iLoop < data.Count; iLoop++)
                {
                    var lstFieldArray = data[iLoop].Split('|');
                    // The id is parsed again inside the lambda for each element compared, so a bad
                    // id field throws here, before any field is assigned.
                    StrategyCall objstrategyCalls = StrategyCalls.FirstOrDefault(x => x.StrategyCallId == long.Parse(lstFieldArray[0]));
                    if (objstrategyCalls == null)
                    {
                        objstrategyCalls = new StrategyCall();
                    }

                    objstrategyCalls.StrategyCallId = long.Parse(lstFieldArray[0]);
                    objstrategyCalls.StrategyId = int.Parse(lstFieldArray[1]);
                    objstrategyCalls.Order = int.Parse(lstFieldArray[2]);
                    objstrategyCalls.Status = int.Parse(lstFieldArray[3]);
                    objstrategyCalls.Stage = int.Parse(lstFieldArray[4]);
                    objstrategyCalls.Version = int.Parse(lstFieldArray[5]);
                    objstrategyCalls.VersionHigh = int.Parse(lstFieldArray[6]);
                    objstrategyCalls.VersionModify = int.Parse(lstFieldArray[7]);
                    objstrategyCalls.UniqueKey = lstFieldArray[8];
                    objstrategyCalls.LastModified = Convert.ToInt32(lstFieldArray[9]);
                    objstrategyCalls.AlertTime = Convert.ToDateTime(lstFieldArray[10]);
                    objstrategyCalls.AutoOrderTime = Convert.ToDateTime(lstFieldArray[11]);
                    objstrategyCalls.ProjectedOn = Convert.ToDateTime(lstFieldArray[12]);
                    objstrategyCalls.ValidUpto = Convert.ToDateTime(lstFieldArray[13]);
                    objstrategyCalls.DateTimeOfUpdate = Convert.ToDateTime(lstFieldArray[14]);
                    objstrategyCalls.ClosingOn = Convert.ToDateTime(lstFieldArray[15]);
                    objstrategyCalls.Remarks = lstFieldArray[16];
                    objstrategyCalls.DiscloseQty = Convert.ToDouble(lstFieldArray[17]);
                    objstrategyCalls.PositionSize = int.Parse(lstFieldArray[18]);
                    objstrategyCalls.FacedPrice = int.Parse(lstFieldArray[19]);
                    objstrategyCalls.ReferenceCMP = Convert.ToDouble(lstFieldArray[20]);
                    objstrategyCalls.Underlying = Convert.ToDouble(lstFieldArray[21]);
                    objstrategyCalls.BookedQty = Convert.ToDateTime(lstFieldArray[22]);
                    objstrategyCalls.RefIdSource = lstFieldArray[23];
                    objstrategyCalls.SignalRemarks = lstFieldArray[24];
                    objstrategyCalls.BookedPL = int.Parse(lstFieldArray[25]);
                    objstrategyCalls.PositionValue = int.Parse(lstFieldArray[26]);
                    
                    lock (StrategyCalls)
                    {
                        StrategyCalls.Add(objstrategyCalls);

                        // Only calls that match a subscription affect isStrategyUpdated and
                        // SubscribedStrategyCalls. All other calls are just stored.
                        if (IsExitSubscribedStrtategyCall(objstrategyCalls.TokenId, objstrategyCalls.StrategyId,
                                                          objstrategyCalls.Order, objstrategyCalls.TradeId))
                        {
                            isStrategyUpdated = true;
                            StrategyCall objOldstrategyCalls = SubscribedStrategyCalls.FirstOrDefault(x => x.StrategyCallId == objstrategyCalls.StrategyCallId);
                            // A call already subscribed is given its previous values through
                            // SetOldValue. A new one is added, and an INSERT is announced only
                            // outside a delta download, so bulk loads do not raise one event per
                            // call.
                            if (objOldstrategyCalls != null)
                            {
                                objstrategyCalls.SetOldValue(objOldstrategyCalls);
                            }
                            else
                            {
                                SubscribedStrategyCalls.Add(objstrategyCalls);
                                if (!isDeltaDownload && OnStrategyCallAddUpdate != null)
                                    OnStrategyCallAddUpdate(Constants.eCRUD.INSERT, objstrategyCalls);
                            }
                        }
                    }
                }

                if (isDeltaDownload)
                {
                    StrategyCalls objDeletedStrategCalls = new StrategyCalls();
                    foreach (StrategyCall objStratetyCall in StrategyCalls)
                    {
                        // The purge takes calls with Status 1 or Stage 1 whose last update date is
                        // before the exchange date, and removes them from both the full list and
                        // the subscribed list.
                        if (objStratetyCall.Status == 1
                            || objStratetyCall.Stage == 1)
                        {
                            if (objStratetyCall.DateTimeOfUpdate.Date < Convert.ToDateTime(Constants.ExchangeTime).Date)
                            {
                                objDeletedStrategCalls.Add(objStratetyCall);
                                StrategyCall objSubscribedItem = SubscribedStrategyCalls.FirstOrDefault(x => x.StrategyCallId == objStratetyCall.StrategyCallId);
                                if (objSubscribedItem != null)
                                    SubscribedStrategyCalls.Remove(objSubscribedItem);
                            }
                        }
                    }

                    if (objDeletedStrategCalls.Count > 0)
                    {
                        if (Constants.IsLogReqRes)
                        {
                            GeneralEvents.Reference.OnDebugMessage(
                                this, "Removing Strategy Call Order Ids = " + string.Join("|",
                                        from items in objDeletedStrategCalls
                                        select items.StrategyCallId));
                        }
                    }
                    // Removal happens after the loop so that StrategyCalls is not changed while it
                    // is being enumerated.
                    StrategyCalls.RemoveRange(objDeletedStrategCalls);
                    
                    // ToList hands listeners a copy of the subscribed calls, so a listener does
                    // not enumerate the live list.
                    if (OnCMPrequest != null)
                        OnCMPrequest(true, SubscribedStrategyCalls.ToList());
                }

                if (isDeltaDownload && OnDeltaDownloadCompleted != null)
                {
                    OnDeltaDownloadCompleted(isStrategyUpdated);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + Constants.sMethodAddStrategyProduct, exception);
            }
        }

        /// <summary>
        /// Merges square-off settings of nine pipe-separated fields into lstStrategySqOff, keyed by
        /// strategy call id, and then saves the whole list. An error in any record stops the batch
        /// and skips the save.
        /// </summary>
        public void AddSqOrderinfo(List<string> data)
        {
            try
            {
                for (int iLoop = 0; iLoop < data.Count; iLoop++)
                {
                    var lstFieldArray = data[iLoop].Split('|');
                    var callId = long.Parse(lstFieldArray[0]);
                    StrategySquareOff objSqOrderInfo = lstStrategySqOff.FirstOrDefault(x => x.StrategyCallId == callId);
                    if (objSqOrderInfo == null)
                    {
                        // A new entry is added to the list before its fields are filled, so it
                        // stays in the list with default values if a later field fails to parse.
                        objSqOrderInfo = new StrategySquareOff();
                        lstStrategySqOff.Add(objSqOrderInfo);
                    }
                    
                    objSqOrderInfo.StrategyCallId = callId;
                    objSqOrderInfo.StrategyID = int.Parse(lstFieldArray[1]);
                    objSqOrderInfo.SquareOffOrderpre = Convert.ToDecimal(lstFieldArray[2]);
                    objSqOrderInfo.SquareOffCost = Convert.ToDecimal(lstFieldArray[3]);
                    objSqOrderInfo.StopLossCost = int.Parse(lstFieldArray[4]);
                    objSqOrderInfo.TrailingCost = Convert.ToDecimal(lstFieldArray[5]);
                    objSqOrderInfo.BookedLot = Convert.ToInt32(lstFieldArray[6]);
                    objSqOrderInfo.SQToken = int.Parse(lstFieldArray[7]);
                    objSqOrderInfo.MultiCMPPrice = Convert.ToDouble(lstFieldArray[8]);
                }
                bool s7 = Serializer.Serialize(lstStrategySqOff, SerializeDateProvider.GetStrategyPath("SqOffSetting"));
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnErrorOccurs(this.GetType().Name + Constants.ColonWithSpace + Constants.sMethodAddStrategyProduct, exception);
            }
        }
    }
}
