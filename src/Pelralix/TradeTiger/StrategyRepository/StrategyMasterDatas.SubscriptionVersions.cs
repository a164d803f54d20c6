/*
 * Keeps in-memory strategy calls and scrip subscriptions in step with market ticks, server version
 * messages and disk files, and fills order objects from strategy calls. Ticks enter through
 * UpdateCMP, which passes the bid to every subscribed or acted call with the same code and
 * exchange. Subscription messages enter through AddSubscribeScrip and UpdateSubscribeVersion and
 * change lstSubscribeScrip. IsSubscribedScrip and the version getters read that list, and
 * AddSubscribeScrip, UpdateSubscribeVersion, IsSubscribedScrip and GetSubscribedVersion lock on
 * the list object itself. Order building runs through InitilizeOrderInfoNew into
 * GenerateOrderInfo, and SetOrderInfoParameters sets prices, bracket percentages and ticket
 * fields.
 */
namespace Pelralix.TradeTiger.StrategyRepository
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows.Threading;

    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.StrategyRepository.Models;
    using Pelralix.TradeTiger.Tools;

    using GeneralEvents = Pelralix.TradeTiger.Global.GeneralEvents;
    using Tick = Pelralix.TradeTiger.DataModel.Tick;
    using Utility = Pelralix.TradeTiger.Global.Utility;
    #endregion

    /// <summary>
    /// This is the StrategyMasterData
    /// </summary>
    public partial class StrategyMasterDatas
    {
        #region Public Methods
        /// <summary>
        /// This method is used to update the CMP to the strategy call when the tick received.
        /// </summary>
        /// <param name="tck"></param>
        public void UpdateCMP(Tick tck)
        {
            try
            {
                // The two collections are handled separately, so a null in one still lets the
                // other receive the tick.
                if (this.SubscribedStrategyCalls != null)
                {
                    // The loop walks a copy, so changes made elsewhere to SubscribedStrategyCalls
                    // during the loop do not break the enumeration.
                    List<StrategyCall> copySubscribedStrategyCall = this.SubscribedStrategyCalls.ToList();

                  
                    foreach (StrategyCall strategyCall in copySubscribedStrategyCall)
                    {

                        // A call matches only when its code equals the tick code and the name of
                        // its Exchange enum value equals the tick's exchange text; for example
                        // Exchange.NSEFO matches "NSEFO".
                        if (strategyCall.ScripCodeNSE == tck.Code && strategyCall.Exchange.ToString() == tck.Exchange)
                        {
                            strategyCall.UpdateCMP(tck.Bid);
                        }
                    }
                }

                if (this.ActedStrategyCalls != null)
                {
                    // Acted calls get the same bid as subscribed calls. One call can be in both
                    // collections, and then it receives the bid twice.
                    foreach (StrategyCall strategyCall in this.ActedStrategyCalls)
                    {
                        if ((strategyCall.ScripCodeNSE == tck.Code) && (strategyCall.Exchange.ToString() == tck.Exchange))
                        {
                            strategyCall.UpdateCMP(tck.Bid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so a failure part way through leaves
                // later calls without this tick's price.
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas UpdateCMP", ex);

            }
        }

        public void ClearSubscriptionList()
        {
            // Only LTPriceSubscription is emptied; lstSubscribeScrip and the strategy-call
            // collections are left as they are.
            this.LTPriceSubscription.Clear();
        }
        /// <summary>
        /// To check whether the  given scrip is subscribed or not.
        /// </summary>
        /// <param name="productId">Produdt id</param>
        /// <param name="strategyId">Strategy ID</param>
        /// <param name="exchangeId">Exchange Id</param>
        /// <param name="scripName">Scrip Name</param>
        /// <returns>True or False</returns>
        public bool IsSubscribedScrip(int productId, int strategyId, int exchangeId, string scripName)
        {
            try
            {
                bool blnRetVal = false;

                // This takes the same lock that AddSubscribeScrip and UpdateSubscribeVersion take,
                // so the scan never sees a half-updated group.
                lock (lstSubscribeScrip)
                {
                    for (int i = 0; i < lstSubscribeScrip.Count; i++)
                    {
                        if (lstSubscribeScrip[i].ProductID == productId)
                        {
                            if (lstSubscribeScrip[i].RelationShipID == strategyId)
                            {
                                // Entries added by AddSubscribeScrip store the name wrapped in
                                // Constants.Delimiter, so the caller must pass scripName in that
                                // wrapped form to match them. exchangeId is compared with the
                                // pattern id that AddSubscribeScrip stored as ExchangeID.
                                if (lstSubscribeScrip[i].ScripDetail.Any(
                                        s => s.ExchangeID == exchangeId && s.ScripName == scripName))
                                {
                                    // The method returns on the first matching entry, and the lock
                                    // statement releases the lock on that return.
                                    return true;
                                }
                            }
                        }
                    }
                }

                return blnRetVal;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas IsSubscribedScrip", ex);
                // An error also gives false, so a caller cannot tell a failure apart from "not
                // subscribed".
                return false;
            }
        }

        /// <summary>
        /// Method to serialize CallsRelease datas
        /// </summary>
        /// <returns>
        /// true or false
        /// </returns>
        public bool SerializeStrategyCalls(string loginId)
        {
            try
            {
                // An empty or null login writes nothing and reports failure.
                if (string.IsNullOrEmpty(loginId))
                {
                    return false;
                }

                // All three file names share this prefix; for login "ab12" the first file ends in
                // "~SV~NSEFO~ab12~StrategyCalls" under ReconfigManager.FolderPath in the
                // application folder.
                string prefix =  string.Concat(AppDomain.CurrentDomain.BaseDirectory, ReconfigManager.FolderPath + @"~SV~NSEFO~", loginId);

                // With no strategy calls the method reports success without writing any file, so
                // acted calls and order infos are not saved either, and files from an earlier save
                // stay on disk.
                if (this.StrategyCalls.Count == 0) 
                    return true;

                // All three writes run even if an earlier one fails. Each result is kept and
                // combined afterwards.
                bool bnRetStrategyCalls = Serializer.Serialize (this.StrategyCalls, prefix + @"~StrategyCalls");

                bool bnRetActedStrategyCalls = Serializer.Serialize (this.ActedStrategyCalls, prefix + @"~ActedStrategyCalls");

                bool bnRetStrategyOrderInfos = Serializer.Serialize(this.StrategyOrderInfos, prefix + @"~StrategyOrderInfos");
               
                // True is returned only when all three Serialize calls succeed.
                return bnRetStrategyCalls && bnRetActedStrategyCalls && bnRetStrategyOrderInfos;


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas SerializeStrategyCalls", ex);

                return false;
            }
        }

        /// <summary>
        /// To get the Last updated time of the Strategy Calls in the memory.
        /// </summary>
        /// <returns>datetime</returns>
        public DateTime GetLastUpdatedTimeForStrategyCalls()
        {
            // The collection reference is read once, so Max runs over one object even if the
            // property is replaced meanwhile.
            StrategyCalls copyStrategyCalls = this.StrategyCalls;
            // There is no try block here, and LINQ Max on an empty sequence of DateTime throws, so
            // callers need at least one call in memory.
            return copyStrategyCalls.Max(s => s.LastModified);
        }

        /// <summary>
        /// This method is used to add the Subscribe Scrip when user subscribed for the strategy.
        /// </summary>
        /// <param name="splData"></param>
        public void AddSubscribeScrip(string[] splData)
        {
            try
            {
                SubscribeScrip subscribeScrip;
                SubscribeScripName subscribeScripName, subscribeScrpName;
                SubscribeScrip subscribeScp;

                // splData must hold at least six fields: product id, relationship id, pattern id
                // (stored as ExchangeID), scrip name, version and a numeric duplicate flag. Fewer
                // fields throw, the exception is logged below, and nothing is added.
                int ProductId = Utility.ConvertToInt(splData[0]);
                int RelationShipId = Utility.ConvertToInt(splData[1]);
                int PatternId = Utility.ConvertToInt(splData[2]);
                // The scrip name is stored wrapped in Constants.Delimiter on both sides, and
                // IsSubscribedScrip compares against this wrapped form.
                string ScripName = Constants.Delimiter + splData[3] + Constants.Delimiter;
                int SubscribeVersion = Utility.ConvertToInt(splData[4]);
                bool SubScripDuplicateStatus = Utility.ParseBoolValue(Utility.ConvertToInt(splData[5]));
                // All reads and writes of the list happen under its lock, so the look-up and the
                // following insert act as one step for other lockers.
                lock (lstSubscribeScrip)
                {
                    subscribeScrip = new SubscribeScrip();
                    subscribeScrip.ExchangeID = PatternId;
                    subscribeScrip.ScripName = ScripName;
                    subscribeScrip.Version = SubscribeVersion;
                    subscribeScrip.SubScripDuplicateStatus = SubScripDuplicateStatus;
                    // Groups are keyed by product id plus relationship id, and this method keeps
                    // at most one group per pair.
                    subscribeScripName = lstSubscribeScrip.FirstOrDefault(s => s.ProductID == ProductId && s.RelationShipID == RelationShipId);
                    if (subscribeScripName == null)
                    {
                        subscribeScrpName = new SubscribeScripName();
                        subscribeScrpName.ProductID = ProductId;
                        subscribeScrpName.RelationShipID = RelationShipId;
                        subscribeScrpName.SubscribeScripVersion = SubscribeVersion;

                        subscribeScrpName.ScripDetail.Add(subscribeScrip);
                        lstSubscribeScrip.Add(subscribeScrpName);
                    }
                    else
                    {
                        // The group version takes the incoming value whether it is higher or lower
                        // than the stored one.
                        subscribeScripName.SubscribeScripVersion = SubscribeVersion;

                        // Inside a group, details are keyed by pattern id only. A second message
                        // with the same pattern id but another scrip name overwrites the name; for
                        // example, pattern 2 "A" followed by pattern 2 "B" leaves one detail
                        // holding the wrapped "B".
                        subscribeScp = subscribeScripName.ScripDetail.FirstOrDefault(s => s.ExchangeID == PatternId);
                        if (subscribeScp == null)
                        {
                            subscribeScp = new SubscribeScrip();
                            subscribeScp.ExchangeID = PatternId;
                            subscribeScp.ScripName = ScripName;
                            subscribeScp.Version = SubscribeVersion;
                            subscribeScp.SubScripDuplicateStatus = SubScripDuplicateStatus;
                            subscribeScripName.ScripDetail.Add(subscribeScp);
                        }
                        else
                        {
                            subscribeScp.ScripName = ScripName;
                            subscribeScp.Version = SubscribeVersion;
                            subscribeScp.SubScripDuplicateStatus = SubScripDuplicateStatus;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller is not told that the subscription
                // was not recorded.
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas AddSubscribeScrip ", ex);
            }
        }

        private string GetScripName(StrategyCall s)
        {
            try
            {
                // Futures on the NIFTY and BANKNIFTY indices get fixed display names, and every
                // other call returns its ScripCodeNSE.
                switch ((Indices)s.CompanyId)
                {
                    case Indices.NIFTY:
                        if (s.InstrumentId == (int)InstrumentType.Futures)
                        {
                            return "NIFTY FUTURES";
                        }

                        return s.ScripCodeNSE;
                    case Indices.BANKNIFTY:
                        if (s.InstrumentId == (int) InstrumentType.Futures)
                        {
                            return "BANKNIFTY FUTURES";
                        }

                        return s.ScripCodeNSE;
                    default:
                        return s.ScripCodeNSE;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas GetScripName", ex);
                // An error gives an empty name rather than an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// To initialize the OrderInfo with default parameter
        /// </summary>
        /// <param name="strategyCall"></param>
        /// <returns>Order</returns>
        public Tuple<IOrder, Tick> InitilizeOrderInfoNew(StrategyCall strategyCall)
        {

            // The behaviour type and instrument are turned into an advanced order type and product
            // type pair. The product type and buy/sell side are then taken from that pair, and the
            // market order type from the call's recommendation.
            Tuple<AdvOrderType, ProductType> advOrderInfo = OrderHelper.ConvertCallTypeToAdvOrderType((AdvOrderBehaviourType)strategyCall.AdvOrderBehaviourType, (InstrumentType)strategyCall.InstrumentId);

            // This instance and the derived values are passed to GenerateOrderInfo, which returns
            // the order together with a tick.
            return GenerateOrderInfo(this, strategyCall, OrderHelper.GetProductType(advOrderInfo), 
                OrderHelper.GetMarketOrderType(strategyCall.Recommendations),
                 OrderHelper.GetBuySellTypeFromTrigger(advOrderInfo), false, false);
        }
        /// <summary>
        /// Sets entry prices, bracket percentages and ticket fields on an existing order from a
        /// strategy call. Prices and ticket fields change only when isValidOrder is true.
        /// </summary>
        public void SetOrderInfoParameters(StrategyCall strategyCall, ref IOrder orderInfo, AdvOrderType advOrder, bool isValidOrder)
        {
            // bid is taken from the maximum entry range and ask from the minimum entry range, each
            // rounded to two places.
            decimal bid = (decimal)Math.Round(strategyCall.MaxEntryRange, 2);
            decimal ask = (decimal)Math.Round(strategyCall.MinEntryRange, 2);
            if (isValidOrder)
            {
                // For a systematic Buy call with a positive minimum range, Ask takes the maximum
                // and Bid the minimum; for example, min 101.234 and max 102.5 give Ask 102.50 and
                // Bid 101.23. With no minimum, both Ask and Bid take the maximum.
                if (strategyCall.FromSystematicSignal == 1 && strategyCall.Recommendations == (int)Recommendation.Buy)
                {
                    if (strategyCall.MinEntryRange > 0)
                    {
                       orderInfo.Ask = bid;
                       orderInfo.Bid = ask;
                    }
                    else
                    {
                        orderInfo.Ask = bid;
                       orderInfo.Bid =bid;
                    }
                }
                else
                {
                    // For all other calls only Bid is set: to the rounded minimum when it is
                    // positive, otherwise to the rounded maximum. Ask keeps whatever value the
                    // order already had.
                    if (strategyCall.MinEntryRange > 0)
                        orderInfo.Bid = ask;
                    else
                        orderInfo.Bid = bid;
                }
            }
        // To Set Target Values
        IBracketOrder orderBracket = null;
            // Only Stop and OCO orders get bracket values; Simple and Product orders pass through
            // unchanged here.
            switch (advOrder)
            {
                case AdvOrderType.Stop:
                case AdvOrderType.OCO:
                    // When the order does not implement IBracketOrder, the cast gives null and no
                    // stop-loss or target is set.
                    orderBracket = orderInfo as IBracketOrder;
                    if (isValidOrder)
                    {
                        if (orderBracket != null)
                        {
                            // Buy and Sell set the same percentages from PrimaryStoploss and
                            // PrimaryTarget, rounded to two places, and force ProductType.Normal.
                            // Any other side leaves the order as it is.
                            switch (orderInfo.BuySell)
                            {
                                case BuySellType.Buy:
                                    orderBracket.StopLossPerc = (decimal)Math.Round(strategyCall.PrimaryStoploss, 2);
                                    orderBracket.TargetPerc = (decimal)Math.Round(strategyCall.PrimaryTarget, 2);

                                    // OrderSpecification
                                    orderInfo.ProductType = ProductType.Normal;
                                    break;

                                case BuySellType.Sell:
                                    orderBracket.StopLossPerc = (decimal)Math.Round(strategyCall.PrimaryStoploss, 2);
                                    orderBracket.TargetPerc = (decimal)Math.Round(strategyCall.PrimaryTarget, 2);

                                    //OrderSpecification
                                    orderInfo.ProductType = ProductType.Normal;
                                    break;
                            }
                        }
                    }
                    break;

                case AdvOrderType.Simple:

                    break;

                case AdvOrderType.Product:
                    break;
            }

            // To Set Ticket
            if (isValidOrder)
            {
                // These ticket fields mark the order as real, mark it as entered by the logged-in
                // user, and link its recommendation id to its own UniqueId.
                orderInfo.IsRealOrder = true;
                orderInfo.RecommendationSource = RecommendedSource.ORDER_SOURCE_TEAM;
                orderInfo.RecommendedBy = Constants.LoginID;
                orderInfo.RecommendationId = orderInfo.UniqueId;
                orderInfo.RecommendationPrice = Convert.ToDecimal(orderInfo.Schemeid);
                orderInfo.Reason = Constants.Enter_Order_By_User;
                // The id joins product id, product version, recommendation and strategy type with
                // '|', then adds Constants.Delimiter and the segment type. For example, product 12
                // at version 3, recommendation 1, strategy type 4 and segment 2 give "12|3|1|4"
                // followed by the delimiter and "2". The version is 0 when the product is not
                // loaded.
                orderInfo.InternalOrderID = strategyCall.ProductId.ToString() + '|' + this.GetProductVersion(strategyCall.ProductId) + '|' + strategyCall.Recommendations + '|' + strategyCall.StrategyType + Constants.Delimiter + strategyCall.SegmentType;
            }
        }

        /// <summary>
        /// Returns the shared tick held in TickInfo for each listed exchange, and null for any
        /// other exchange value.
        /// </summary>
        private static Tick GetCurrentTick(Exchange e)
        {
            switch (e)
            {
                case Exchange.NSE:
                    return TickInfo.NseTick;
                case Exchange.NSEFO:
                    return TickInfo.NsefoTick;
                case Exchange.NSECUR:
                    return TickInfo.NsecurTick;
                case Exchange.NSEPDE:
                    return TickInfo.NsepdeTick;
                case Exchange.NSECDE:
                    return TickInfo.NsecdeTick;
                case Exchange.BSE:
                    return TickInfo.BseTick;
                case Exchange.BSEFO:
                    return TickInfo.BsefoTick;
                case Exchange.BSECDE:
                    return TickInfo.BsecdeTick;
            }

            return null;
        }

        /// <summary>
        /// To get the Product Version
        /// </summary>
        /// <returns>version</returns>
        public int GetProductVersion(int productID)
        {
            ProductMaster product;

            try
            {
                // An empty product list, an unknown product and an error all return 0, so callers
                // cannot tell these cases apart from a real version 0.
                if (this.Products.Count <= 0)
                {
                    return 0;
                }

                product = this.Products.FirstOrDefault(s => s.ProductID == productID);
                if (product == null)
                {
                    return 0;
                }
                return product.ProductVersion;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas GetProductVersion", ex);
                return 0;
            }
        }

        /// <summary>
        /// To get the StrategyMaster Version
        /// </summary>
        /// <returns>version</returns>
        public int GetStrategyVersion(int productID)
        {
            IEnumerable<StrategyMaster> resultStrategy;

            try
            {
                if (this.AllStrategy.Count <= 0)
                {
                    return 0;
                }

                // Several strategies can belong to one product, so the highest version among them
                // is returned; for example, versions 2, 5 and 3 give 5.
                resultStrategy = this.AllStrategy.Where(s => s.ProductId == productID);
                // The count check is needed because Max on an empty sequence throws. The deferred
                // query is enumerated once for Count and again for Max.
                if (resultStrategy.Count() == 0)
                {
                    return 0;
                }

                return resultStrategy.Max(s => s.StrategyVersion);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas GetStrategyVersion", ex);
                return 0;
            }
        }

        /// <summary>
        /// To Get Subscribed Strategy Version
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public int GetSubscribedStrategyVersion(int productID)
        {
            IEnumerable<SubscribeScripName> resultSubscribeScripName;

            try
            {
                // This reads lstSubscribeScrip without taking its lock. Otherwise it returns the
                // same value as GetSubscribedVersion: the highest group version for the product,
                // or 0.
                if (this.lstSubscribeScrip.Count <= 0)
                {
                    return 0;
                }

                resultSubscribeScripName = this.lstSubscribeScrip.Where(s => s.ProductID == productID);
                if (resultSubscribeScripName.Count() == 0)
                {
                    return 0;
                }

                return resultSubscribeScripName.Max(s => s.SubscribeScripVersion);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas GetSubscribedStrategyVersion", ex);
                return 0;
            }
        }
        /// <summary>
        /// To Get Subscribed Version
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public int GetSubscribedVersion(int productID)
        {
            IEnumerable<SubscribeScripName> resultSubscribeScripName;

            try
            {
                // The matching entries are copied under the same lock the writers take.
                lock (this.lstSubscribeScrip)
                {
                    // ToList runs inside the lock, so Count and Max below work on a private
                    // snapshot after the lock is released.
                    resultSubscribeScripName = this.lstSubscribeScrip.Where(s => s.ProductID == productID).ToList();
                }
                // A product with no groups reports version 0, the same value as for an error.
                if (resultSubscribeScripName.Count() == 0)
                {
                    return 0;
                }

                return resultSubscribeScripName.Max(s => s.SubscribeScripVersion);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas GetSubscribedVersion", ex);
                return 0;
            }
        }


        /// <summary>
        /// to remove the strategy done by user.
        /// </summary>
        private void RemoveUserStrategyCalls()
        {
            try
            {
                List<StrategyCall> removeLst;
                lock (this.StrategyCalls)
                {
                    // Flagged calls are first collected into a separate list, because removing
                    // from StrategyCalls while enumerating it would break the enumeration.
                    removeLst = this.StrategyCalls.Where(s => s.IsRemovedByUser).ToList();
                }
                if (removeLst != null)
                {
                    lock (this.StrategyCalls)
                    {
                        foreach (StrategyCall removeStrategyCall in removeLst)
                        {
                            // Each queued delegate captures its own call, so every delegate
                            // removes the call it was queued for.
                            StrategyCall strategyCallToRemove = removeStrategyCall;
                            try
                            {
                                // Removal is queued on the WPF dispatcher thread and runs later,
                                // outside this lock. A call leaves memory only when the repository
                                // reports it removed, so a failed repository removal keeps the
                                // call flagged, and a later run queues it again.
                                Pelralix.TradeTiger.Global.Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                                    {
                                        if (PersistentManager.Reference.RemoveStrategyCallInRepository(strategyCallToRemove.StrategyCallId))
                                        {
                                            this.StrategyCalls.Remove(strategyCallToRemove);
                                        }
                                    }));
                            }
                            catch (Exception ex)
                            {
                                // A failure to queue one removal is logged, and the loop goes on
                                // with the remaining calls.
                                GeneralEvents.Reference.GenerateErrorLogEvent(this, "RemoveUserStrategyCalls BeginInvoke Exception:   " + ex.Message + " \nStackTrace :  " + ex.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent(this, "RemoveUserStrategyCalls Exception:   " + ex.Message + " \nStackTrace :  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// to get the last updated time for acted call.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns>string</returns>
        public string GetActedCallsLastUpdatedTime(int productId)
        {
            try
            {
                // The latest LastModified among the product's acted calls is returned in
                // Constants.FILE_DATE_TIME_FORMAT. The count check avoids the exception Max throws
                // on an empty sequence.
                IEnumerable<StrategyCall> actedCall = this.ActedStrategyCalls.Where(s => s.ProductId == productId);
                if (actedCall.Count() > 0)
                {
                    DateTime lastUpdatedTime = actedCall.Max(s => s.LastModified);
                    return lastUpdatedTime.ToString(Constants.FILE_DATE_TIME_FORMAT);
                }
                else
                {
                    // Constants.NIL signals that the product has no acted calls. Errors also
                    // return it.
                    return Constants.NIL;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent(this, ex);
                return Constants.NIL;
            }
        }
        public string GetActedOrderLastUpdatedTime(int productId)
        {
            try
            {
                // Works like GetActedCallsLastUpdatedTime, but over StrategyOrderInfos, so it
                // tracks order changes rather than call changes.
                IEnumerable<StrategyOrderInfo> actedOrder = this.StrategyOrderInfos.Where(s => s.ProductId == productId);
                if (actedOrder.Count() > 0)
                {
                    DateTime lastUpdatedTime = actedOrder.Max(s => s.LastModified);
                    string strLastUpdatedActedOrder = lastUpdatedTime.ToString(Constants.FILE_DATE_TIME_FORMAT);
                    return strLastUpdatedActedOrder;
                }
                else
                {
                    return Constants.NIL;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent(this, ex);
                return Constants.NIL;
            }
        }


        public string GetSqrOffLastUpdatedTime(int productId)
        {
            try
            {
                IEnumerable<StrategyOrderInfo> actedOrder = this.StrategyOrderInfos.Where(s => s.ProductId == productId);
                if (actedOrder.Count() > 0)
                {
                    // Orders that were never squared off hold the default DateTime, which is the
                    // smallest value, so any set time wins the Max.
                    DateTime lastUpdatedTime = actedOrder.Max(s => s.SqOffOrderDateTime);
                    
                    // A default result means no order for this product has a square-off time, so
                    // NIL is returned instead of a formatted minimum date.
                    if (lastUpdatedTime == new DateTime())
                    {
                        return Constants.NIL;
                    }
                    else
                    {
                        return lastUpdatedTime.ToString(Constants.FILE_DATE_TIME_FORMAT);
                    }
                }
                else
                {
                    return Constants.NIL;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent(this, ex);
                return Constants.NIL;
            }
        }
        /// <summary>
        /// to update the subscrubed Version details
        /// </summary>
        /// <param name="data"></param>
        public void UpdateSubscribeVersion(string data)
        {
            try
            {
                // data must have the form "productId|version". Fewer than two parts throw, the
                // exception is logged, and no version changes.
                string[] updateSubscribeVersionDetail = data.Split(Constants.SplitArrayDelimiters.Pipe);

                int productId = Utility.ConvertToInt(updateSubscribeVersionDetail[0]);
                int versionNo = Utility.ConvertToInt(updateSubscribeVersionDetail[1]);

                lock (this.lstSubscribeScrip)
                {
                    // Every group of the product is updated, across all relationship ids, not just
                    // one strategy.
                    IEnumerable<SubscribeScripName> listSubscribeScripName = this.lstSubscribeScrip.Where(s => s.ProductID == productId);
                    foreach (SubscribeScripName scripName in listSubscribeScripName)
                    {
                        // The group version and each of its scrip detail versions are set to the
                        // same number, so later version look-ups agree.
                        scripName.SubscribeScripVersion = versionNo;

                        for (int i = 0; i < scripName.ScripDetail.Count; i++)
                        {
                            scripName.ScripDetail[i].Version = versionNo;
                        }

                        // The matching strategy in SubscriptionList is found by product id and by
                        // the group's RelationShipID used as strategy id, and its subscription
                        // strings are set to the same version.
                        Strategy strategy =
                            this.SubscriptionList.Where(s => s.ProductID == productId && s.StrategyId == scripName.RelationShipID).FirstOrDefault();

                        if (strategy != null)
                        {
                            for (int i = 0; i < strategy.SubscriptionStrings.Count; i++)
                            {
                                strategy.SubscriptionStrings[i].Version = versionNo;
                            }
                        }
                    }

                    // The whole list is saved while the lock is still held, so no writer changes
                    // it during the save. An empty list is not saved, and a non-empty list is
                    // saved even when no group matched the product.
                    if (this.lstSubscribeScrip.Count > 0)
                    {
                        bool bln = Serializer.Serialize(this.lstSubscribeScrip, Constants.PersistenceDataFolder + @"\lstSubscribeScrip");
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GenerateErrorLogEvent("StrategyMasterDatas UpdateSubscribeVersion", ex);
            }
        }
        #endregion
    }
}
