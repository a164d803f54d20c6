/*
 * Turns research calls, single-leg or multi-leg, into order objects and hands them to subscribers
 * through three static events: OnOrder for the classic OrderInfo screen, OnOrderNew for the IOrder
 * window, and OnBulkOrder for placing a call's legs together. The Place… entry points check
 * blocked scrips, market-watch availability or segment status, build OrderInfo or IOrder objects
 * from the call's status and prices, reverse sides for SAM calls, and finish in MarketWatchAction,
 * RaiseOrderForTrader, FinalizeOrder or PlaceResearchOrders. Constants.CurrentUser (Classic or
 * Ignite) chooses which kind of order is built, and Constants.CurrentUserType (Viewer, Dealer,
 * Trader) decides which event, if any, is raised. The shortcut path runs validateExchange, then
 * InitilizeOrderInfoNew with initilializeOrder to build a typed IOrder, then FinalizeOrder. Most
 * methods catch and log their own exceptions, so a failure shows up as a skipped order or a null
 * result rather than an exception at the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel; 
using Pelralix.TradeTiger.Tools;
using AdvOrderType = Pelralix.TradeTiger.Global.AdvOrderType;
using Constants = Pelralix.TradeTiger.Global.Constants;
using AdvMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// This Class is Implemented to Track Order Status of Research Orders that Placed from Research Modules.
    /// </summary>
    public sealed partial class ResearchOrder : IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Backing delegate for OnOrderNew, invoked by FinalizeOrder and RaiseOrderForTrader. It is
        /// static, so every ResearchOrder instance raises to the same subscribers. It is null while
        /// nobody is subscribed, which is why each raise site tests it first.
        /// </summary>
        private static OnOrderHandlerNew m_OnOrderNew;
        /// <summary>
        /// Backing delegate for OnOrder, invoked by MarketWatchAction and RaiseOnOrder with an
        /// OrderInfo and the MarketWatchAction that says which side's entry was started. It is null
        /// when the last handler is removed.
        /// </summary>
        private static OnOrderHandler m_OnOrder;
        /// <summary>
        /// Backing delegate for OnBulkOrder, invoked by PlaceResearchOrders with call-level info
        /// and its legs, and by MarketWatchAction for dealers with a one-item list. It is shared
        /// across instances like the other two fields.
        /// </summary>
        private static OnBulkOrderHandler m_OnBulkOrder;
        #endregion

        #region Private Properties


        #endregion

        #region Public Delegates & Events

        /// <summary>
        /// Handler shape for the IOrder window. Within this class the tick argument is always null:
        /// FinalizeOrder gets either null or the Item2 of InitilizeOrderInfoNew's result, which
        /// that method always creates as null, and RaiseOrderForTrader passes null directly.
        /// </summary>
        public delegate void OnOrderHandlerNew(IOrder orderInfo, Tick tick);
        /// <summary>
        /// Handler shape for the classic order screen. The action value tells the subscriber
        /// whether a buy, sell or short-sell entry was started. A SAMBUY or SAMSELL order still
        /// arrives with BuyStarted or SellStarted.
        /// </summary>
        public delegate void OnOrderHandler(OrderInfo orderInfo, Constants.MarketWatchAction mktAction);

        /// <summary>
        /// Delegate.Combine does not check for duplicates, so subscribing the same handler twice
        /// makes it run twice per raise. Each add needs a matching remove to stop it.
        /// </summary>
        public static event OnOrderHandlerNew OnOrderNew
        {
            add
            {
                // Each add and remove swaps the delegate with compare-and-exchange, retrying until
                // no other thread changed the field in between, so subscriptions made concurrently
                // are not lost.
                OnOrderHandlerNew handler = m_OnOrderNew;
                OnOrderHandlerNew currentHandler;

                do
                {
                    // currentHandler is the snapshot that newHandler is built from. The loop stops
                    // only when CompareExchange finds that same snapshot still in the field, which
                    // shows that no other add or remove ran in between.
                    currentHandler = handler;
                    OnOrderHandlerNew newHandler = (OnOrderHandlerNew)Delegate.Combine(currentHandler, value);
                    // CompareExchange returns the value it found in the field. If another thread
                    // has just replaced the field, that value differs from currentHandler, so it
                    // becomes the next snapshot and the combine is redone on top of it.
                    handler = System.Threading.Interlocked.CompareExchange(ref m_OnOrderNew, newHandler, currentHandler);
                }
                while (handler != currentHandler);
            }

            remove
            {
                OnOrderHandlerNew handler = m_OnOrderNew;
                OnOrderHandlerNew currentHandler;

                do
                {
                    currentHandler = handler;
                    // Removing a handler that was never added leaves the list as it was. Removing
                    // the last handler yields null, so the field can return to null and every
                    // raise site must test it before invoking.
                    OnOrderHandlerNew newHandler = (OnOrderHandlerNew)Delegate.Remove(currentHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_OnOrderNew, newHandler, currentHandler);
                }
                while (handler != currentHandler);
            }
        }

        /// <summary>
        /// Same compare-and-exchange accessors as OnOrderNew, here guarding m_OnOrder. This is the
        /// event MarketWatchAction raises for non-dealer users.
        /// </summary>
        public static event OnOrderHandler OnOrder
        {
            add
            {
                OnOrderHandler handler = m_OnOrder;
                OnOrderHandler currentHandler;

                do
                {
                    currentHandler = handler;
                    OnOrderHandler newHandler = (OnOrderHandler)Delegate.Combine(currentHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_OnOrder, newHandler, currentHandler);
                }
                while (handler != currentHandler);
            }

            remove
            {
                OnOrderHandler handler = m_OnOrder;
                OnOrderHandler currentHandler;

                do
                {
                    currentHandler = handler;
                    // Delegate.Remove takes out the last matching occurrence, so with a handler
                    // added twice, one remove still leaves one subscription.
                    OnOrderHandler newHandler = (OnOrderHandler)Delegate.Remove(currentHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_OnOrder, newHandler, currentHandler);
                }
                while (handler != currentHandler);
            }
        }

        /// <summary>
        /// Handler shape for bulk placement. researchCallInfo carries call-level fields such as
        /// Remarks and RecommendedRequestID, and the list holds one OrderInfo per leg to be placed.
        /// </summary>
        public delegate void OnBulkOrderHandler(OrderInfo researchCallInfo, List<OrderInfo> orderInfo);
        /// <summary>
        /// Third event with the same retrying accessors, guarding m_OnBulkOrder.
        /// PlaceResearchOrders and the dealer branch of MarketWatchAction are its two raise points.
        /// </summary>
        public static event OnBulkOrderHandler OnBulkOrder
        {
            add
            {
                OnBulkOrderHandler handler = m_OnBulkOrder;
                OnBulkOrderHandler currentHandler;

                do
                {
                    currentHandler = handler;
                    OnBulkOrderHandler newHandler = (OnBulkOrderHandler)Delegate.Combine(currentHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_OnBulkOrder, newHandler, currentHandler);
                }
                while (handler != currentHandler);
            }

            remove
            {
                OnBulkOrderHandler handler = m_OnBulkOrder;
                OnBulkOrderHandler currentHandler;

                do
                {
                    currentHandler = handler;
                    OnBulkOrderHandler newHandler = (OnBulkOrderHandler)Delegate.Remove(currentHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_OnBulkOrder, newHandler, currentHandler);
                }
                while (handler != currentHandler);
            }
        }

        #endregion

        #region Single Call Order

        /// <summary>
        /// Routes a single-leg call to the classic order screen. A blocked scrip stops it with a
        /// message. For a BUY or SELL call, an N transaction is built with getResearchOrderObject,
        /// and an M transaction is built with getResearchOrderObject when it has a SAM id or with
        /// getModifyOrderObject after the user confirms otherwise. A non-empty SamCallId reverses
        /// the built side before MarketWatchAction. Any other side only brings up a prompt to
        /// change the market-watch option.
        /// </summary>
        internal void PlaceSimpleCallOrder(SimpleResearchCall resCall)
        {
            try
            {
                // This check comes before any field of the call is parsed, so a blocked scrip
                // shows the message even when the call's other fields are malformed.
                if (IsScriptBlocked(resCall.Exchange, resCall.ScripCode))
                {
                    var confirmation = AdvMessageBox.Show("SameScript", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    return;
                }
                // The side is compared after ToUpper and Trim, so " buy " matches. A null BuySell
                // throws here and ends in the catch, which only logs.
                if (resCall.BuySell.ToUpper().Trim() == "BUY" || resCall.BuySell.ToUpper().Trim() == "SELL")
                {
                    // N is a new order and M, handled below, is a modification. Any other
                    // transaction type with a BUY or SELL side falls out of the method without
                    // showing or raising anything.
                    if (resCall.TransactionType.ToUpper().Trim() == "N")//Normal Transaction
                    {
                        // If CallStatus fails to parse, the builder logs it and returns the object
                        // filled so far. TradeType is set before that parse, so the switch below
                        // still sees the call's side, with Market pricing.
                        OrderInfo orderInfo = getResearchOrderObject(resCall);
                        switch (orderInfo.TradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                                // A SAM id marks this call as a square-off, so a BUY call opens a
                                // SELL order. LastTradeType is updated together with TradeType so
                                // both report the side actually opened.
                                if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                {
                                    orderInfo.TradeType = Constants.OrderTradeType.SELL;
                                    orderInfo.LastTradeType = Constants.OrderTradeType.SELL;
                                    MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                                }
                                else
                                    MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                                break;
                            case Constants.OrderTradeType.SELL:
                                if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                {
                                    orderInfo.TradeType = Constants.OrderTradeType.BUY;
                                    orderInfo.LastTradeType = Constants.OrderTradeType.BUY;
                                    MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                                }
                                else
                                    MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                                break;
                            // Short sells keep their side even for SAM calls. Trade types not
                            // listed in this switch raise nothing.
                            case Constants.OrderTradeType.SHORTSELL:
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.ShortSellStarted);
                                break;
                        }
                    }
                    else if (resCall.TransactionType.ToUpper().Trim() == "M")
                    {
                        OrderInfo modifyOrder = null;
                        // result starts as Yes, so SAM modifications go ahead without the
                        // confirmation dialog that plain modifications get.
                        var result = AdvMessageBox.MessageBoxResult.Yes;
                        if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                        {
                            // SAM modifications use the fully priced builder and are tagged SAM in
                            // Remarks. Plain ones use getModifyOrderObject, which sets only
                            // exchange, scrip, segment, order type and side, with no quantity or
                            // price.
                            modifyOrder = getResearchOrderObject(resCall);
                            modifyOrder.Remarks = "SAM";
                        }
                        else
                        {
                            modifyOrder = getModifyOrderObject(resCall);
                            result = AdvMessageBox.Show("Are you sure to modify all the orders", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        }

                        // With result left at Yes by the SAM path, this test only stops a plain
                        // modification that the user declined.
                        if (result == AdvMessageBox.MessageBoxResult.Yes)
                        {
                            switch (modifyOrder.TradeType)
                            {
                                case Constants.OrderTradeType.BUY:
                                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                    {
                                        modifyOrder.TradeType = Constants.OrderTradeType.SELL;
                                        modifyOrder.LastTradeType = Constants.OrderTradeType.SELL;
                                        // In this M path, RecommendedOrderTradeType is rewritten
                                        // to the reversed side. The N path above leaves it holding
                                        // the call's original side.
                                        modifyOrder.RecommendedOrderTradeType = modifyOrder.TradeType.ToString();
                                        MarketWatchAction(modifyOrder, Constants.MarketWatchAction.SellStarted);
                                    }
                                    else
                                        MarketWatchAction(modifyOrder, Constants.MarketWatchAction.BuyStarted);
                                    break;
                                case Constants.OrderTradeType.SELL:
                                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                    {
                                        modifyOrder.TradeType = Constants.OrderTradeType.BUY;
                                        modifyOrder.LastTradeType = Constants.OrderTradeType.BUY;
                                        modifyOrder.RecommendedOrderTradeType = modifyOrder.TradeType.ToString();
                                        MarketWatchAction(modifyOrder, Constants.MarketWatchAction.BuyStarted);
                                    }
                                    else
                                        MarketWatchAction(modifyOrder, Constants.MarketWatchAction.SellStarted);
                                    break;
                                // As in the N path, a short sell goes through without reversal.
                                // The SAM test is not applied to it.
                                case Constants.OrderTradeType.SHORTSELL:
                                    MarketWatchAction(modifyOrder, Constants.MarketWatchAction.ShortSellStarted);
                                    break;
                            }
                        }
                    }
                }
                else if (AdvMessageBox.Show("This Call is " + resCall.BuySell.ToUpper() + ", Please Change the Market Watch Option", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                {
                    if (resCall.BuySell.ToUpper() == "BUY")
                    {
                        AddMarketWatch(resCall, Constants.OrderTradeType.BUY);
                    }
                    else if (resCall.BuySell.ToUpper() == "SELL")
                    {
                        AddMarketWatch(resCall, Constants.OrderTradeType.SELL);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here. The catch only logs, so the call is
                // dropped without a message from this method.
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("PlaceSimpleResearchCall", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Places one leg of a research call through the bulk event. For the IGNITE market the
        /// scrip must not be blocked and the segment of the exchange code must be Active, and then
        /// the call's own transaction type and SAM id are used. Other markets keep N and an empty
        /// SAM id. The leg comes from getResearchLegOrder and is reversed and tagged for SAM,
        /// refused for a non-SAM modification, and otherwise sent with getResearchOrderInfo's
        /// call-level info to PlaceResearchOrders.
        /// </summary>
        internal void PlaceSimpleCallOrder(ResearchCallBaseData resCall, string market)
        {
            try
            {
                string transactionType = "N";
                string samCallId = "";
                // The market name is compared exactly, so case matters, and every other value,
                // "Ignite" included, takes the else branch.
                if (market == "IGNITE")
                {
                    if (IsScriptBlocked(resCall.Exchange, resCall.ScripCode))
                    {
                        var confirmation = AdvMessageBox.Show("SameScript", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }

                    // Exchange codes outside the six listed keep NotSpecified and fail the Active
                    // test below. BF, BR and BCD are among them here, while PlaceSamOrder maps
                    // those three.
                    Constants.TradeStatus segmentStatus = Constants.TradeStatus.NotSpecified;
                    switch (resCall.Exchange)
                    {
                        case "NC":
                            segmentStatus = Constants.NseCashStatus;
                            break;
                        case "BC":
                            segmentStatus = Constants.BseCashStatus;
                            break;
                        case "RN":
                            segmentStatus = Constants.CurrencyStatus;
                            break;
                        case "NF":
                            segmentStatus = Constants.NseFoStatus;
                            break;
                        case "MX":
                            segmentStatus = Constants.McxStatus;
                            break;
                        case "NX":
                            segmentStatus = Constants.NcdexStatus;
                            break;
                    }

                    // The same authorisation text is shown for an inactive segment and for an
                    // exchange code that has no mapping.
                    if (segmentStatus != Constants.TradeStatus.Active)
                    {
                        AdvMessageBox.Show("Call Detected, however the logged in user is not Authorized to trade Research Calls in this Segment.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }
                    // These replace the defaults only after every IGNITE check has passed, so a
                    // refused call never reads the call's own transaction type.
                    transactionType = resCall.TransactionType;
                    samCallId = resCall.SamCallId;
                }
                else
                {
                    transactionType = "N";
                }

                // The call-level info is built before the SAM test. Its RecommendedRequestID is
                // the SAM id cut at its first dash.
                OrderInfo researchCallInfo = getResearchOrderInfo(resCall);
                // The prefix before the first '-' differs from the whole id only when the id
                // contains a dash past position zero; with no dash IndexOf returns -1 and
                // Substring throws, which the catch below logs and the call is dropped. An empty
                // samCallId, as left for non-IGNITE markets, throws the same way.
                bool isSam = samCallId.Substring(0, samCallId.IndexOf('-')) != samCallId;
                // This overload always places exactly one leg, so the list never holds more than
                // one item.
                List<OrderInfo> resOrders = new List<OrderInfo>();
                OrderInfo legOrder = getResearchLegOrder(resCall);
                if (legOrder != null)
                {
                    if (isSam)
                    {
                        // SAM reverses the leg: BUY or SAMBUY becomes SELL, SELL or SAMSELL
                        // becomes BUY, and any other type, SHORTSELL included, becomes BUY.
                        switch (legOrder.TradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                            case Constants.OrderTradeType.SAMBUY:
                                legOrder.TradeType = Constants.OrderTradeType.SELL;
                                break;
                            case Constants.OrderTradeType.SELL:
                            case Constants.OrderTradeType.SAMSELL:
                                legOrder.TradeType = Constants.OrderTradeType.BUY;
                                break;
                            default:
                                legOrder.TradeType = Constants.OrderTradeType.BUY;
                                break;
                        }
                        // In this single-leg path the SAM remark goes on the leg itself. The
                        // advanced paths put it on the call-level info instead.
                        legOrder.Remarks = "SAM";
                    }
                    else if (transactionType.ToUpper().Trim() == "M")
                    {
                        // Only non-SAM modifications are refused. SAM calls took the branch above
                        // and are placed whatever their transaction type.
                        AdvMessageBox.Show("Modification is not allowed for this Call.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }
                    resOrders.Add(legOrder);
                    // PlaceResearchOrders raises nothing for viewers or when no bulk handler is
                    // attached, so a call can pass every check here and still go nowhere.
                    PlaceResearchOrders(researchCallInfo, resOrders);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("PlaceResearchCall", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Places a multi-leg research call through the bulk event. Every leg's exchange must map
        /// to an Active segment, or the whole call is refused at the first failing leg. For a SAM
        /// call, legs whose SamCallId differs from the parent's have their side flipped before the
        /// legs are built. getResearchOrdersList then builds the eligible legs. An empty list shows
        /// a message, a SAM call is placed at once, and a plain modification is refused.
        /// </summary>
        internal void PlaceAdvanceCallOrder(AdvancedResearchCall resCall)
        {
            try
            {
                // resCall is already typed AdvancedResearchCall, so this cast yields null only
                // when the argument itself is null, which leads to the message in the else branch.
                var rCall = resCall as AdvancedResearchCall;
                if (rCall != null)
                {
                    // The loop only validates and flips sides; no leg is built here. One inactive
                    // segment anywhere stops the call before any leg is placed.
                    foreach (ResearchCallBaseData item in rCall.ResearchDataList)
                    {
                        // Six exchange codes are mapped here. BF, BR and BCD legs stay
                        // NotSpecified and are refused, whereas PlaceAdvSamOrder maps them.
                        Constants.TradeStatus segmentStatus = Constants.TradeStatus.NotSpecified;
                        switch (item.Exchange)
                        {
                            case "NC":
                                segmentStatus = Constants.NseCashStatus;
                                break;
                            case "BC":
                                segmentStatus = Constants.BseCashStatus;
                                break;
                            case "RN":
                                segmentStatus = Constants.CurrencyStatus;
                                break;
                            case "NF":
                                segmentStatus = Constants.NseFoStatus;
                                break;
                            case "MX":
                                segmentStatus = Constants.McxStatus;
                                break;
                            case "NX":
                                segmentStatus = Constants.NcdexStatus;
                                break;
                        }

                        if (segmentStatus == Constants.TradeStatus.Active)
                        {
                            if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                            {
                                // Legs whose SamCallId differs from the parent call's are flipped
                                // to the opposite side, so the parent leg keeps its direction and
                                // the others square it off.
                                if (rCall.SamCallId != item.SamCallId)
                                {
                                    // The new side is written into the call's own leg objects, so
                                    // anything that reads the call afterwards sees it.
                                    // GetReverseBuySell recognises only B and S: B gives SELL, and
                                    // a leg already holding BUY or SELL comes back as BUY.
                                    item.BuySell = GetReverseBuySell(item.BuySell);
                                }
                            }
                        }
                        else
                        {
                            AdvMessageBox.Show("Call Detected, however the logged in user is not Authorized to trade Research Calls in this Segment.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }

                    // This overload copies the whole SamCallId, without the cut at the first dash
                    // that the single-leg overload makes.
                    OrderInfo researchCallInfo = getResearchOrderInfo(rCall);

                    // The list can be shorter than ResearchDataList. A leg that throws while being
                    // built is dropped on its own, without a log, and the other legs are still
                    // built.
                    List<OrderInfo> resOrders = getResearchOrdersList(rCall);

                    // An empty list means no leg was eligible. The same message key as for a
                    // blocked scrip is shown.
                    if (resOrders.Count == 0)
                    {
                        AdvMessageBox.Show("SameScript", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }

                    // The parent info carries the "SAM" remark, and a SAM call goes out before the
                    // modification check, so SAM modifications are always allowed.
                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                        researchCallInfo.Remarks = "SAM";

                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                    {
                        PlaceResearchOrders(researchCallInfo, resOrders);
                        return;
                    }

                    // Only the parent's transaction type is tested here. Legs that are not N were
                    // already left out by getResearchOrdersList.
                    if (resCall.TransactionType.ToUpper().Trim() == "M")
                    {
                        AdvMessageBox.Show("Modification is not allowed for this Call.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }
                    PlaceResearchOrders(researchCallInfo, resOrders);
                }
                else
                {
                    // Reached only for a null argument, given the cast above.
                    AdvMessageBox.Show("Unable to Convert into Advance Research Call", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                // Logged under the same method label as PlaceAdvSamOrder's catch, so the log alone
                // does not tell the two apart.
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("PlaceAdvanceResearchCall", ex.Source, "994", ex.StackTrace));
            }
        }

        #endregion

        /// <summary>
        /// Picks the message text for a blocked scrip or inactive segment from the exchange code.
        /// Currency, commodity and BSE-derivative code groups give a segment-blocked text when any
        /// status tested for that group is not Active. In every other case, unknown codes included,
        /// the SameScript key is returned. It only reads the static status fields and shows nothing
        /// itself.
        /// </summary>
        internal string ProcessValidationMessages(string exchange)
        {
            switch (exchange)
            {
                case "RN":
                case "CDS":
                    // RN and CDS both read CurrencyStatus, so either spelling of the currency code
                    // gives the same result.
                    if (Constants.CurrencyStatus != Constants.TradeStatus.Active)
                        return "Currency Segment is Blocked for Trade. Please Contact Customer Care.";
                    return "SameScript";

                case "MX":
                case "MCX":
                case "MCXSX":
                case "NX":
                case "NCDEX":
                case "NCDEXCOMM":
                    // Commodity is reported blocked when either MCX or NCDEX is inactive,
                    // whichever of the two the exchange code names; the BSE group below likewise
                    // needs both BSE derivative and BSE currency active.
                    if (Constants.McxStatus != Constants.TradeStatus.Active || Constants.NcdexStatus != Constants.TradeStatus.Active)
                        return "Commodity Segment is Blocked for Trade. Please Contact Customer Care.";
                    return "SameScript";

                case "BSEFO":
                case "BFO":
                case "BF":
                case "BR":
                case "BCD":
                    // Worked case: with BseFoStatus Active and BseCurrencyStatus not Active, "BF"
                    // still returns the blocked text, because either status failing is enough.
                    if (Constants.BseFoStatus != Constants.TradeStatus.Active || Constants.BseCurrencyStatus != Constants.TradeStatus.Active)
                        return "BSE Derivative Segment is Blocked for Trade. Please Contact Customer Care.";
                    return "SameScript";
            }
            // Every path returns "SameScript", never empty, so the empty-message checks in callers
            // always show a box.
            return "SameScript";
        }

        #region SAM

        /// <summary>
        /// Handles a single-leg call for both user kinds. It stops when the scrip is already in
        /// market watch or is blocked. It then builds the order with GetResearchOrder and gives
        /// Ignite users the IOrder through RaiseOrderForTrader and Classic users the OrderInfo
        /// through MarketWatchAction. Modifications ask for confirmation unless the call has a SAM
        /// id, in which case the order is tagged SAM and its side reversed. A side other than BUY
        /// or SELL shows a prompt to change the market-watch option.
        /// </summary>
        internal void PlaceSimpleSamOrder(SimpleResearchCall resCall)
        {
            try
            {
                // Only a definite true stops the call; a null availability is treated as not
                // present in market watch.
                bool? isAvail = MarketWatchHelper.GetScriptAvailability(Helpers.GetExchangeId(resCall.Exchange), resCall.ScripName);
                if (isAvail == true)
                {
                    AdvMessageBox.Show("Script is already available in Market Watch.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    return;
                }

                // The blocked test runs after the availability test, so a scrip that is both in
                // market watch and blocked gets the market-watch message.
                if (IsScriptBlocked(resCall.Exchange, resCall.ScripCode))
                {
                    var messagetitle = ProcessValidationMessages(resCall.Exchange);
                    if (!Utility.IsNullOrEmpty(messagetitle))
                    {
                        AdvMessageBox.Show(messagetitle, Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    }
                    return;
                }

                if (resCall.BuySell.ToUpper().Trim() == "BUY" || resCall.BuySell.ToUpper().Trim() == "SELL")
                {
                    if (resCall.TransactionType.ToUpper().Trim() == "N")//Normal Transaction
                    {
                        // Only the item that matches CurrentUser is read: Item2 for Ignite and
                        // Item1 for Classic. Other user kinds match neither case, so nothing is
                        // raised.
                        Tuple<OrderInfo, IOrder> researchOrder = GetResearchOrder(resCall);
                        switch (Constants.CurrentUser)
                        {
                            case Constants.User.Ignite:
                                // RaiseOrderForTrader passes the order on only for traders. On
                                // this N path the side is not reversed for a SAM id.
                                RaiseOrderForTrader(researchOrder.Item2);
                                break;
                            case Constants.User.Classic:
                                // Unlike PlaceSimpleCallOrder, the N path here keeps the call's
                                // side even when a SAM id is present.
                                switch (researchOrder.Item1.TradeType)
                                {
                                    case Constants.OrderTradeType.BUY:
                                        MarketWatchAction(researchOrder.Item1, Constants.MarketWatchAction.BuyStarted);
                                        break;
                                    case Constants.OrderTradeType.SELL:
                                        MarketWatchAction(researchOrder.Item1, Constants.MarketWatchAction.SellStarted);
                                        break;
                                    case Constants.OrderTradeType.SHORTSELL:
                                        // A classic short-sell call opens the buy side here,
                                        // unlike the normal path which starts a short sell.
                                        MarketWatchAction(researchOrder.Item1, Constants.MarketWatchAction.BuyStarted);
                                        break;
                                }
                                break;
                        }
                        // Returning here keeps the modify handling below for M transactions only.
                        return;
                    }

                    // Transaction types other than N and M stop here with no message.
                    if (resCall.TransactionType.ToUpper().Trim() != "M")
                        return;

                    Tuple<OrderInfo, IOrder> modifyOrder = null;
                    var result = AdvMessageBox.MessageBoxResult.Yes;
                    // isSam only chooses the builder and the tag. The reversal steps below test
                    // SamCallId again with the same check.
                    bool isSam = Utility.IsNotNullOrEmpty(resCall.SamCallId);
                    if (isSam)
                    {
                        // SAM modifications use the priced builder, and the SAM remark goes on
                        // whichever item the current user kind fills.
                        modifyOrder = GetResearchOrder(resCall);
                        switch (Constants.CurrentUser)
                        {
                            case Constants.User.Ignite:
                                modifyOrder.Item2.Remarks = "SAM";
                                break;
                            case Constants.User.Classic:
                                modifyOrder.Item1.Remarks = "SAM";
                                break;
                        }
                    }
                    else
                    {
                        // GetModifyOrder returns a bare order holding exchange, scrip and side,
                        // built by GetModifyIOrder for Ignite users. Neither kind carries a
                        // quantity or price.
                        modifyOrder = GetModifyOrder(resCall);
                        result = AdvMessageBox.Show("Are you sure to modify all the orders", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    }

                    // Declining the dialog ends here. For SAM calls result is still Yes, so they
                    // continue.
                    if (result != AdvMessageBox.MessageBoxResult.Yes)
                        return;

                    switch (Constants.CurrentUser)
                    {
                        case Constants.User.Ignite:
                            // Ignite SAM modifications swap Buy and Sell and record the new side
                            // in RecommendedOrderTradeType. BuySell values other than Buy and Sell
                            // raise nothing.
                            switch (modifyOrder.Item2.BuySell)
                            {
                                case BuySellType.Buy:
                                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                    {
                                        modifyOrder.Item2.BuySell = BuySellType.Sell;
                                        modifyOrder.Item2.RecommendedOrderTradeType = modifyOrder.Item2.BuySell.ToString();
                                    }
                                    RaiseOrderForTrader(modifyOrder.Item2);
                                    break;
                                case BuySellType.Sell:
                                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                    {
                                        modifyOrder.Item2.BuySell = BuySellType.Buy;
                                        modifyOrder.Item2.RecommendedOrderTradeType = modifyOrder.Item2.BuySell.ToString();
                                    }
                                    RaiseOrderForTrader(modifyOrder.Item2);
                                    break;
                            }
                            break;
                        case Constants.User.Classic:
                            // The Classic branch applies the same reversal as
                            // PlaceSimpleCallOrder's modify branch, with short sells passed on
                            // unchanged.
                            switch (modifyOrder.Item1.TradeType)
                            {
                                case Constants.OrderTradeType.BUY:
                                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                    {
                                        modifyOrder.Item1.TradeType = Constants.OrderTradeType.SELL;
                                        modifyOrder.Item1.LastTradeType = Constants.OrderTradeType.SELL;
                                        modifyOrder.Item1.RecommendedOrderTradeType = modifyOrder.Item1.TradeType.ToString();
                                        MarketWatchAction(modifyOrder.Item1, Constants.MarketWatchAction.SellStarted);
                                    }
                                    else
                                        MarketWatchAction(modifyOrder.Item1, Constants.MarketWatchAction.BuyStarted);
                                    break;
                                case Constants.OrderTradeType.SELL:
                                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                                    {
                                        modifyOrder.Item1.TradeType = Constants.OrderTradeType.BUY;
                                        modifyOrder.Item1.LastTradeType = Constants.OrderTradeType.BUY;
                                        modifyOrder.Item1.RecommendedOrderTradeType = modifyOrder.Item1.TradeType.ToString();
                                        MarketWatchAction(modifyOrder.Item1, Constants.MarketWatchAction.BuyStarted);
                                    }
                                    else
                                        MarketWatchAction(modifyOrder.Item1, Constants.MarketWatchAction.SellStarted);
                                    break;
                                case Constants.OrderTradeType.SHORTSELL:
                                    MarketWatchAction(modifyOrder.Item1, Constants.MarketWatchAction.ShortSellStarted);
                                    break;
                            }
                            break;
                    }
                }
                else if (AdvMessageBox.Show("This Call is " + resCall.BuySell.ToUpper() + ", Please Change the Market Watch Option", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                {
                    if (resCall.BuySell.ToUpper() == "BUY")
                    {
                        ResearchOrderRef.AddOrderWindow(resCall, BuySellType.Buy);
                    }
                    else if (resCall.BuySell.ToUpper() == "SELL")
                    {
                        ResearchOrderRef.AddOrderWindow(resCall, BuySellType.Sell);
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other entry points, the catch only logs, so a failing call shows no
                // message from here.
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("SimpleResearchOrderException", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Single-leg placement through the bulk event that accepts more market names than
        /// PlaceSimpleCallOrder. Every market first passes the availability and blocked-scrip
        /// checks. The listed markets also need an Active segment, now including BF, BCD and BR,
        /// and take the call's transaction type and SAM id. The leg then goes through the same SAM
        /// reversal, modification refusal and PlaceResearchOrders hand-off as the simple overload.
        /// </summary>
        internal void PlaceSamOrder(ResearchCallBaseData resCall, string market)
        {
            try
            {
                bool? isAvail = MarketWatchHelper.GetScriptAvailability(Helpers.GetExchangeId(resCall.Exchange), resCall.ScripName);
                if (isAvail == true)
                {
                    AdvMessageBox.Show("Script is already available in Market Watch.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    return;
                }

                if (IsScriptBlocked(resCall.Exchange, resCall.ScripCode))
                {
                    var messagetitle = ProcessValidationMessages(resCall.Exchange);
                    if (!Utility.IsNullOrEmpty(messagetitle))
                    {
                        AdvMessageBox.Show(messagetitle, Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    }
                    return;
                }

                // These defaults apply to markets outside the listed set.
                string transactionType = "N";
                string samCallId = "";
                // Only these market names take transaction type and SAM id from the call; other
                // markets keep "N" and an empty SAM id.
                if (market == "IGNITE" || market == "MWS" || market == "RESEARCH" || market == "PORTFOLIO" || market == "WATCHLIST" || market == "SCANNER")
                {
                    // This repeats the blocked check done above for every market, so it can only
                    // fire if scrip status changes between the two calls.
                    if (IsScriptBlocked(resCall.Exchange, resCall.ScripCode))
                    {
                        var errMsg = ProcessValidationMessages(resCall.Exchange);
                        if (!Utility.IsNullOrEmpty(errMsg))
                        {
                            AdvMessageBox.Show(errMsg, Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        }
                        return;
                    }

                    // Nine exchange codes are mapped here. BCD and BR share BseCurrencyStatus, and
                    // any other code stays NotSpecified and is refused below.
                    Constants.TradeStatus segmentStatus = Constants.TradeStatus.NotSpecified;
                    switch (resCall.Exchange)
                    {
                        case "NC":
                            segmentStatus = Constants.NseCashStatus;
                            break;
                        case "BC":
                            segmentStatus = Constants.BseCashStatus;
                            break;
                        case "RN":
                            segmentStatus = Constants.CurrencyStatus;
                            break;
                        case "NF":
                            segmentStatus = Constants.NseFoStatus;
                            break;
                        case "MX":
                            segmentStatus = Constants.McxStatus;
                            break;
                        case "NX":
                            segmentStatus = Constants.NcdexStatus;
                            break;
                        case "BF":
                            segmentStatus = Constants.BseFoStatus;
                            break;
                        case "BCD":
                        case "BR":
                            segmentStatus = Constants.BseCurrencyStatus;
                            break;
                    }

                    if (segmentStatus != Constants.TradeStatus.Active)
                    {
                        // The text comes from ProcessValidationMessages, so currency, commodity
                        // and BSE codes can get a segment-blocked text while other codes get the
                        // SameScript key.
                        string validationMessage = ProcessValidationMessages(resCall.Exchange);
                        if (!Utility.IsNullOrEmpty(validationMessage))
                        {
                            AdvMessageBox.Show(validationMessage, Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        }
                        return;
                    }
                    transactionType = resCall.TransactionType;
                    samCallId = resCall.SamCallId;
                }
                else
                {
                    transactionType = "N";
                }

                // The call-level RecommendedRequestID is the SAM id up to its first dash, as in
                // PlaceSimpleCallOrder.
                OrderInfo researchCallInfo = getResearchOrderInfo(resCall);
                // Same dash test as the simple call path: an id without a dash, including the
                // empty id kept for markets outside the listed set, makes Substring throw and the
                // order is abandoned in the catch below.
                bool isSam = samCallId.Substring(0, samCallId.IndexOf('-')) != samCallId;
                List<OrderInfo> resOrders = new List<OrderInfo>();
                OrderInfo legOrder = getResearchLegOrder(resCall);
                if (legOrder != null)
                {
                    if (isSam)
                    {
                        // This uses the same reversal table as the simple overload: the buy kinds
                        // become SELL, and every other type becomes BUY.
                        switch (legOrder.TradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                            case Constants.OrderTradeType.SAMBUY:
                                legOrder.TradeType = Constants.OrderTradeType.SELL;
                                break;
                            case Constants.OrderTradeType.SELL:
                            case Constants.OrderTradeType.SAMSELL:
                                legOrder.TradeType = Constants.OrderTradeType.BUY;
                                break;
                            default:
                                legOrder.TradeType = Constants.OrderTradeType.BUY;
                                break;
                        }
                        legOrder.Remarks = "SAM";
                    }
                    else if (transactionType.ToUpper().Trim() == "M")
                    {
                        AdvMessageBox.Show("Modification is not allowed for this Call.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }
                    resOrders.Add(legOrder);
                    // For a non-SAM N call the leg is placed with the side it was built with.
                    PlaceResearchOrders(researchCallInfo, resOrders);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("ResearchOrderException", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Multi-leg counterpart of PlaceSamOrder. It works like PlaceAdvanceCallOrder, except that
        /// the segment map also covers BF, BCD and BR, and an inactive segment shows the
        /// ProcessValidationMessages text for that leg's exchange. Leg flipping, list building, the
        /// SAM early placement and the modification refusal follow PlaceAdvanceCallOrder step for
        /// step.
        /// </summary>
        internal void PlaceAdvSamOrder(AdvancedResearchCall resCall)
        {
            try
            {
                var rCall = resCall as AdvancedResearchCall;
                if (rCall != null)
                {
                    foreach (ResearchCallBaseData item in rCall.ResearchDataList)
                    {
                        // The map lists NF before RN, unlike the other methods; order does not
                        // matter in a switch on distinct strings.
                        Constants.TradeStatus segmentStatus = Constants.TradeStatus.NotSpecified;
                        switch (item.Exchange)
                        {
                            case "NC":
                                segmentStatus = Constants.NseCashStatus;
                                break;
                            case "BC":
                                segmentStatus = Constants.BseCashStatus;
                                break;
                            case "NF":
                                segmentStatus = Constants.NseFoStatus;
                                break;
                            case "RN":
                                segmentStatus = Constants.CurrencyStatus;
                                break;
                            case "MX":
                                segmentStatus = Constants.McxStatus;
                                break;
                            case "NX":
                                segmentStatus = Constants.NcdexStatus;
                                break;
                            case "BF":
                                segmentStatus = Constants.BseFoStatus;
                                break;
                            case "BCD":
                            case "BR":
                                segmentStatus = Constants.BseCurrencyStatus;
                                break;
                        }

                        if (segmentStatus == Constants.TradeStatus.Active)
                        {
                            if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                            {
                                if (rCall.SamCallId != item.SamCallId)
                                {
                                    item.BuySell = GetReverseBuySell(item.BuySell);
                                }
                            }
                        }
                        else
                        {
                            // The failing leg's exchange is used, so the text names that leg's
                            // segment and not the first leg's.
                            string validationMessage = ProcessValidationMessages(item.Exchange);
                            if (!Utility.IsNullOrEmpty(validationMessage))
                            {
                                AdvMessageBox.Show(validationMessage, Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                            }
                            return;
                        }
                    }

                    OrderInfo researchCallInfo = getResearchOrderInfo(rCall);

                    List<OrderInfo> resOrders = getResearchOrdersList(rCall);

                    if (resOrders.Count == 0)
                    {
                        AdvMessageBox.Show("SameScript", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }

                    // As in PlaceAdvanceCallOrder, the SAM tag goes on the call-level info and not
                    // on the legs.
                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                        researchCallInfo.Remarks = "SAM";

                    if (Utility.IsNotNullOrEmpty(resCall.SamCallId))
                    {
                        PlaceResearchOrders(researchCallInfo, resOrders);
                        return;
                    }

                    if (resCall.TransactionType.ToUpper().Trim() == "M")
                    {
                        AdvMessageBox.Show("Modification is not allowed for this Call.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                        return;
                    }
                    PlaceResearchOrders(researchCallInfo, resOrders);
                }
                else
                {
                    // Reached only for a null argument, since the parameter type already matches
                    // the cast.
                    AdvMessageBox.Show("Base type is not Advance Research Call.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("PlaceAdvanceResearchCall", ex.Source, "994", ex.StackTrace));
            }
        }

        #endregion

        #region Research Order Objects

        /// <summary>
        /// Builds a single-leg order in the form the current user kind needs. Classic gets a priced
        /// OrderInfo in Item1, Ignite gets the IOrder from GetResearchIOrder in Item2, and any
        /// other kind gets two nulls. Classic pricing matches getResearchOrderObject: Market by
        /// default, and Limit at the favourable one of open and recommended price for OP, at
        /// Target1 for T1, or at StopLoss1 for SL1.
        /// </summary>
        internal Tuple<OrderInfo, IOrder> GetResearchOrder(SimpleResearchCall resCall)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                // The Classic branch returns from inside the try, so an exception leaves both
                // items null instead of returning a partly filled OrderInfo the way
                // getResearchOrderObject does.
                if (Constants.CurrentUser == Constants.User.Classic)
                {
                    orderInfo.Exchange = resCall.Exchange;
                    orderInfo.ScripName = resCall.ScripName;
                    orderInfo.ScripCode = resCall.ScripCode;
                    orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                    orderInfo.OrderType = Constants.OrderType.Regular;
                    orderInfo.TradeType = Helpers.GetTradeType(resCall.BuySell);
                    int quantity;
                    // A missing or non-numeric quantity leaves Quantity at its default instead of
                    // failing the build.
                    if (int.TryParse(resCall.Quantity, out quantity))
                    {
                        orderInfo.Quantity = quantity;
                    }
                    orderInfo.PriceType = Constants.OrderPriceType.Market;

                    // Enum.Parse throws on an unknown or empty status and on null; the catch then
                    // logs and a null/null tuple is returned, so callers reading Item1 or Item2
                    // get null.
                    var callStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resCall.CallStatus.Trim(), true);
                    if (callStatus == ResearchUtility.CloseCallStatus.OP)
                    {
                        double op, rP;
                        // A failed TryParse and a real zero are both treated as no price, so "abc"
                        // and "0" act the same.
                        if (!Double.TryParse(resCall.OpenPrice, out op))
                            op = 0;
                        if (!Double.TryParse(resCall.RecommendedPrice, out rP))
                            rP = 0;

                        // Prices default to Market and only become Limit when the call status
                        // supplies a non-zero price; T1 and SL1 with a zero price stay Market.
                        if (op != 0 && rP != 0)
                        {
                            switch (orderInfo.TradeType)
                            {
                                case Constants.OrderTradeType.BUY:
                                    // For a buy the lower of open and recommended price is taken,
                                    // for a sell the higher, e.g. open 101 and recommended 100
                                    // gives buy 100 and sell 101. The string as received is used,
                                    // not the parsed value.
                                    orderInfo.Price = (op < rP) ? resCall.OpenPrice : resCall.RecommendedPrice;
                                    break;
                                case Constants.OrderTradeType.SELL:
                                    orderInfo.Price = (op < rP) ? resCall.RecommendedPrice : resCall.OpenPrice;
                                    break;
                            }
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            // When one of the two prices is zero or unparsable the other one is
                            // used as the limit; if both are zero the recommended price string is
                            // used.
                            orderInfo.Price = (op == 0) ? resCall.RecommendedPrice : resCall.OpenPrice;
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                    }
                    else if (callStatus == ResearchUtility.CloseCallStatus.T1)
                    {
                        double tP;
                        if (!Double.TryParse(resCall.Target1, out tP))
                            tP = 0;
                        if (tP != 0)
                        {
                            orderInfo.Price = resCall.Target1;
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                    }
                    else if (callStatus == ResearchUtility.CloseCallStatus.SL1)
                    {
                        double sL1;
                        if (!Double.TryParse(resCall.StopLoss1, out sL1))
                            sL1 = 0;
                        if (sL1 != 0)
                        {
                            orderInfo.Price = resCall.StopLoss1;
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                    }

                    // Research orders are always sent with a lot of 1 by this builder.
                    orderInfo.Lot = 1;
                    orderInfo.RecommendedLoginID = Constants.LoginID;
                    // The whole SAM id is stored, without the cut at the first dash that
                    // getResearchOrderInfo(ResearchCallBaseData) makes.
                    orderInfo.RecommendedRequestID = resCall.SamCallId;
                    orderInfo.ResearchScripCode = resCall.ScripCode;
                    orderInfo.RecommendedExchangeName = resCall.Exchange;
                    // This records the call's original side. Only the modify paths of the callers
                    // overwrite it after reversing.
                    orderInfo.RecommendedOrderTradeType = Helpers.GetTradeType(resCall.BuySell).ToString();
                    orderInfo.Remarks = "Research";
                    return Tuple.Create<OrderInfo, IOrder>(orderInfo, null);
                }

                if (Constants.CurrentUser == Constants.User.Ignite)
                {
                    return Tuple.Create<OrderInfo, IOrder>(null, GetResearchIOrder(resCall));
                }
                // A user kind that is neither Classic nor Ignite gets two nulls without an error.
                return Tuple.Create<OrderInfo, IOrder>(null, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "GetResearchOrder", ex);
            }
            return Tuple.Create<OrderInfo, IOrder>(null, null);
        }

        /// <summary>
        /// Ignite counterpart of the Classic builder. It creates a normal delivery IOrder for the
        /// call's exchange and sets scrip, side, quantity and a decimal price. Prices are parsed as
        /// doubles and passed through Utility.CheckRound. The choice between open, recommended,
        /// target and stop-loss price follows the same status rules as the OrderInfo builders. A
        /// price left at zero marks the order ATP. On an exception the method returns the order
        /// built so far, or null if creating it failed.
        /// </summary>
        private IOrder GetResearchIOrder(SimpleResearchCall resCall)
        {
            IOrder order = null;
            try
            {
                // Every research IOrder starts as Normal with Delivery product type; nothing later
                // in this method changes either.
                order = Helpers.GetIOrderInstance(Helpers.GetExchange(resCall.Exchange), AdvOrderType.Normal, null, ProductType.Delivery);
                order.ScripCode = resCall.ScripCode;
                order.BuySell = Global.Utility.GetBuySellType(resCall.BuySell);
                int volume;
                if (int.TryParse(resCall.Quantity, out volume))
                {
                    order.Quantity = volume;
                }
                // The price starts at zero, so a status without a usable price ends in the ATP
                // branch below.
                order.OrderPrice = decimal.Zero;

                var callStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resCall.CallStatus.Trim(), true);
                if (callStatus == ResearchUtility.CloseCallStatus.OP)
                {
                    double op, rP;
                    if (!Double.TryParse(resCall.OpenPrice, out op))
                        op = 0;
                    if (!Double.TryParse(resCall.RecommendedPrice, out rP))
                        rP = 0;

                    if (op != 0 && rP != 0)
                    {
                        // Buy takes the lower price and sell the higher. For example, open 250 and
                        // recommended 248 give Buy 248 and Sell 250.
                        switch (order.BuySell)
                        {
                            case BuySellType.Buy:
                                order.OrderPrice = Utility.CheckRound((op < rP) ? op : rP);
                                break;
                            case BuySellType.Sell:
                                order.OrderPrice = Utility.CheckRound((op < rP) ? rP : op);
                                break;
                        }
                    }
                    else
                    {
                        // With one price missing, the other is used. With both at zero, OrderPrice
                        // stays zero and ATP is set below.
                        if (op == 0)
                            order.OrderPrice = Utility.CheckRound(rP);
                        else
                            order.OrderPrice = Utility.CheckRound(op);
                    }
                }
                else if (callStatus == ResearchUtility.CloseCallStatus.T1)
                {
                    double tP;
                    if (!Double.TryParse(resCall.Target1, out tP))
                        tP = 0;
                    // A zero or non-numeric Target1 leaves the price at zero, so the order goes
                    // out ATP.
                    if (tP != 0)
                        order.OrderPrice = Utility.CheckRound(tP);
                }
                else if (callStatus == ResearchUtility.CloseCallStatus.SL1)
                {
                    double sL1;
                    if (!Double.TryParse(resCall.StopLoss1, out sL1))
                        sL1 = 0;
                    if (sL1 != 0)
                        order.OrderPrice = Utility.CheckRound(sL1);
                }

                // A zero price after the status checks marks the order as at-the-price (ATP), so a
                // call with no usable price is not sent as a zero limit.
                if (order.OrderPrice == decimal.Zero)
                {
                    order.ATP = true;
                }
                // These fields carry the research origin, the logged-in id, the SAM id and the
                // call's side along with the order.
                order.RecommendedSource = RecommendedSource.Research;
                order.RecommendedLoginID = Constants.LoginID;
                order.RecommendedRequestID = resCall.SamCallId;
                order.ScripCode = resCall.ScripCode;
                order.RecommendedExchangeName = resCall.Exchange;
                order.RecommendedOrderTradeType = Helpers.GetTradeType(resCall.BuySell).ToString();
                order.Remarks = "Research";
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "GetResearchOrder", ex);
            }
            return order;
        }

        /// <summary>
        /// Builds the bare order used for non-SAM modifications. Classic gets exchange, scrip,
        /// segment, order type and side, and Ignite gets GetModifyIOrder's result; neither has a
        /// quantity or price. Other user kinds and exceptions give two nulls.
        /// </summary>
        private Tuple<OrderInfo, IOrder> GetModifyOrder(SimpleResearchCall resCall)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                if (Constants.CurrentUser == Constants.User.Classic)
                {
                    orderInfo.Exchange = resCall.Exchange;
                    orderInfo.ScripName = resCall.ScripName;
                    orderInfo.ScripCode = resCall.ScripCode;
                    orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                    orderInfo.OrderType = Constants.OrderType.Regular;
                    orderInfo.TradeType = Helpers.GetTradeType(resCall.BuySell);
                    return Tuple.Create<OrderInfo, IOrder>(orderInfo, null);
                }

                if (Constants.CurrentUser == Constants.User.Ignite)
                {
                    return Tuple.Create<OrderInfo, IOrder>(null, GetModifyIOrder(resCall));
                }
                return Tuple.Create<OrderInfo, IOrder>(null, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "GetModifyOrder", ex);
            }
            return Tuple.Create<OrderInfo, IOrder>(null, null);
        }

        /// <summary>
        /// Creates a normal delivery IOrder with only scrip and side set. It reads no instance
        /// state, so it is static. It returns null if creating the instance throws.
        /// </summary>
        internal static IOrder GetModifyIOrder(SimpleResearchCall resCall)
        {
            IOrder order = null;
            try
            {
                order = Helpers.GetIOrderInstance(Helpers.GetExchange(resCall.Exchange), AdvOrderType.Normal, null, ProductType.Delivery);
                order.ScripCode = resCall.ScripCode;
                order.BuySell = Global.Utility.GetBuySellType(resCall.BuySell);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "GetModifyOrder", ex);
            }
            return order;
        }

        /// <summary>
        /// Classic OrderInfo builder used by PlaceSimpleCallOrder and ProcessMarketWatch. Pricing
        /// depends on the call's status: OP takes the favourable one of open and recommended price,
        /// T1 takes Target1 and SL1 takes StopLoss1, each as Limit; any other status stays Market
        /// with no price. An exception returns the object filled so far.
        /// </summary>
        internal OrderInfo getResearchOrderObject(SimpleResearchCall resCall)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                orderInfo.Exchange = resCall.Exchange;
                orderInfo.ScripName = resCall.ScripName;
                orderInfo.ScripCode = resCall.ScripCode;
                orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                orderInfo.OrderType = Constants.OrderType.Regular;
                orderInfo.TradeType = Helpers.GetTradeType(resCall.BuySell);
                int quantity;
                if (int.TryParse(resCall.Quantity, out quantity))
                {
                    orderInfo.Quantity = quantity;
                }
                orderInfo.PriceType = Constants.OrderPriceType.Market;

                // The parse ignores case and surrounding spaces, so " op " matches OP. An unknown
                // value throws, leaving Price unset and PriceType Market in the returned object.
                var callStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resCall.CallStatus.Trim(), true);
                if (callStatus == ResearchUtility.CloseCallStatus.OP)
                {
                    double op, rP;
                    if (!Double.TryParse(resCall.OpenPrice, out op))
                        op = 0;
                    if (!Double.TryParse(resCall.RecommendedPrice, out rP))
                        rP = 0;

                    if (op != 0 && rP != 0)
                    {
                        switch (orderInfo.TradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                                orderInfo.Price = (op < rP) ? resCall.OpenPrice : resCall.RecommendedPrice;
                                break;
                            case Constants.OrderTradeType.SELL:
                                orderInfo.Price = (op < rP) ? resCall.RecommendedPrice : resCall.OpenPrice;
                                break;
                        }
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                    else
                    {
                        // For example, an unparsable OpenPrice with RecommendedPrice "99.5" gives
                        // a Limit order at "99.5". The string is copied as received.
                        orderInfo.Price = (op == 0) ? resCall.RecommendedPrice : resCall.OpenPrice;
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                }
                else if (callStatus == ResearchUtility.CloseCallStatus.T1)
                {
                    double tP;
                    if (!Double.TryParse(resCall.Target1, out tP))
                        tP = 0;
                    if (tP != 0)
                    {
                        orderInfo.Price = resCall.Target1;
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                }
                else if (callStatus == ResearchUtility.CloseCallStatus.SL1)
                {
                    double sL1;
                    if (!Double.TryParse(resCall.StopLoss1, out sL1))
                        sL1 = 0;
                    if (sL1 != 0)
                    {
                        orderInfo.Price = resCall.StopLoss1;
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                }

                orderInfo.Lot = 1;
                orderInfo.RecommendedLoginID = Constants.LoginID;
                orderInfo.RecommendedRequestID = resCall.SamCallId;
                orderInfo.ResearchScripCode = resCall.ScripCode;
                orderInfo.RecommendedExchangeName = resCall.Exchange;
                orderInfo.RecommendedOrderTradeType = Helpers.GetTradeType(resCall.BuySell).ToString();
                // Remarks "Research" is the default tag. The SAM paths overwrite it with "SAM" on
                // the built object.
                orderInfo.Remarks = "Research";
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
            return orderInfo;
        }

        /// <summary>
        /// Same pricing as the SimpleResearchCall overload, reading the base-data fields Status,
        /// Openprice, Recommendedprice and StopLoss. RecommendedRequestID comes from the
        /// remoteOrderId argument instead of the call's SAM id.
        /// </summary>
        internal OrderInfo getResearchOrderObject(ResearchCallBaseData resCall, string remoteOrderId)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                orderInfo.Exchange = resCall.Exchange;
                orderInfo.ScripName = resCall.ScripName;
                orderInfo.ScripCode = resCall.ScripCode;
                orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                orderInfo.OrderType = Constants.OrderType.Regular;
                orderInfo.TradeType = Helpers.GetTradeType(resCall.BuySell);
                int quantity;
                if (int.TryParse(resCall.Quantity, out quantity))
                {
                    orderInfo.Quantity = quantity;
                }
                orderInfo.PriceType = Constants.OrderPriceType.Market;

                // Here Status is parsed, not CallStatus, with the same case-insensitive trimmed
                // parse.
                var callStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resCall.Status.Trim(), true);
                if (callStatus == ResearchUtility.CloseCallStatus.OP)
                {
                    double op, rP;
                    if (!Double.TryParse(resCall.Openprice, out op))
                        op = 0;
                    if (!Double.TryParse(resCall.Recommendedprice, out rP))
                        rP = 0;

                    if (op != 0 && rP != 0)
                    {
                        switch (orderInfo.TradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                                orderInfo.Price = (op < rP) ? resCall.Openprice : resCall.Recommendedprice;
                                break;
                            case Constants.OrderTradeType.SELL:
                                orderInfo.Price = (op < rP) ? resCall.Recommendedprice : resCall.Openprice;
                                break;
                        }
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                    else
                    {
                        orderInfo.Price = (op == 0) ? resCall.Recommendedprice : resCall.Openprice;
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                }
                else if (callStatus == ResearchUtility.CloseCallStatus.T1)
                {
                    double tP;
                    if (!Double.TryParse(resCall.Target1, out tP))
                        tP = 0;
                    if (tP != 0)
                    {
                        orderInfo.Price = resCall.Target1;
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                }
                else if (callStatus == ResearchUtility.CloseCallStatus.SL1)
                {
                    double sL1;
                    if (!Double.TryParse(resCall.StopLoss, out sL1))
                        sL1 = 0;
                    if (sL1 != 0)
                    {
                        orderInfo.Price = resCall.StopLoss;
                        orderInfo.PriceType = Constants.OrderPriceType.Limit;
                    }
                }

                orderInfo.Lot = 1;
                orderInfo.RecommendedLoginID = Constants.LoginID;
                // The request id comes from the argument unchanged, so the caller decides whether
                // it is cut at a dash.
                orderInfo.RecommendedRequestID = remoteOrderId;
                orderInfo.ResearchScripCode = resCall.ScripCode;
                orderInfo.RecommendedExchangeName = resCall.Exchange;
                orderInfo.RecommendedOrderTradeType = Helpers.GetTradeType(resCall.BuySell).ToString();
                orderInfo.Remarks = "Research";
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
            return orderInfo;
        }

        /// <summary>
        /// Builds a bare OrderInfo for a modification: identity and side only, with no quantity,
        /// price, remarks or research ids.
        /// </summary>
        internal OrderInfo getModifyOrderObject(SimpleResearchCall resCall)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                orderInfo.Exchange = resCall.Exchange;
                orderInfo.ScripName = resCall.ScripName;
                orderInfo.ScripCode = resCall.ScripCode;
                orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                orderInfo.OrderType = Constants.OrderType.Regular;
                orderInfo.TradeType = Helpers.GetTradeType(resCall.BuySell);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
            return orderInfo;
        }

        /// <summary>
        /// Builds the call-level OrderInfo for a multi-leg call: regular type, lot 1, login id, the
        /// whole SAM id and the Research remark. Scrip, exchange and side fields stay empty; those
        /// values are on each leg instead.
        /// </summary>
        internal OrderInfo getResearchOrderInfo(AdvancedResearchCall resCall)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                orderInfo.OrderType = Constants.OrderType.Regular;
                orderInfo.Lot = 1;
                orderInfo.RecommendedLoginID = Constants.LoginID;
                orderInfo.RecommendedRequestID = resCall.SamCallId;
                orderInfo.ResearchScripCode = string.Empty;
                orderInfo.RecommendedExchangeName = string.Empty;
                orderInfo.RecommendedOrderTradeType = string.Empty;
                orderInfo.Remarks = "Research";
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
            return orderInfo;
        }

        internal OrderInfo getResearchOrderInfo(ResearchCallBaseData resCall)
        {
            OrderInfo orderInfo = new OrderInfo();
            // Set before the try, so the object keeps the Regular order type even when the SAM id
            // has no dash.
            orderInfo.OrderType = Constants.OrderType.Regular;
            try
            {
                orderInfo.Lot = 1;
                orderInfo.RecommendedLoginID = Constants.LoginID;
                string remoteOrderId = resCall.SamCallId;
                // RemoteOrderId keeps only the text before the first dash, e.g. "1234-2" becomes
                // "1234". With no dash IndexOf is -1 and Substring throws; the catch logs it and
                // the OrderInfo is returned with Lot and TerminalId set but RemoteOrderId unset.
                remoteOrderId = remoteOrderId.Substring(0, remoteOrderId.IndexOf("-"));
                orderInfo.RecommendedRequestID = remoteOrderId;
                orderInfo.ResearchScripCode = string.Empty;
                orderInfo.RecommendedExchangeName = string.Empty;
                orderInfo.RecommendedOrderTradeType = string.Empty;
                orderInfo.Remarks = "Research";
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
            return orderInfo;
        }

        /// <summary>
        /// Builds one priced OrderInfo for each eligible leg of a multi-leg call. Each leg has its
        /// own try, so a leg that fails is skipped without a log and the rest are still built.
        /// Pricing follows the single-leg rules, except that HD is priced like OP, SAMBUY like BUY,
        /// SHORTSELL and SAMSELL like SELL, and any other status gets price "0" at Market.
        /// </summary>
        internal List<OrderInfo> getResearchOrdersList(AdvancedResearchCall resCall)
        {
            List<OrderInfo> resOrders = new List<OrderInfo>();
            OrderInfo orderInfo = new OrderInfo();
            foreach (ResearchCallBaseData item in resCall.ResearchDataList)
            {
                try
                {
                    // Only normal ("N") transactions with a BUY or SELL side become legs; legs
                    // already in market watch or whose scrip is blocked are skipped silently, so
                    // the list can come back empty.
                    if (item.TransactionType.ToUpper().Trim() != "N")
                        continue;
                    if (item.BuySell.ToUpper().Trim() != "BUY" && item.BuySell.ToUpper().Trim() != "SELL")
                        continue;

                    // Each leg's availability is looked up by exchange id and scrip name, the same
                    // test the single-leg SAM paths apply to the whole call.
                    bool? isAvail = MarketWatchHelper.GetScriptAvailability(Helpers.GetExchangeId(item.Exchange), item.ScripName);
                    if (isAvail == true)
                        continue;
                    if (IsScriptBlocked(item.Exchange, item.ScripCode))
                        continue;

                    // A new object for each leg keeps the list entries distinct, so changing one
                    // leg later does not affect another.
                    orderInfo = new OrderInfo();
                    orderInfo.Exchange = item.Exchange;
                    orderInfo.ScripName = item.ScripName;
                    orderInfo.ScripCode = item.ScripCode;
                    orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                    orderInfo.OrderType = Constants.OrderType.Regular;
                    orderInfo.PriceType = Constants.OrderPriceType.Market;
                    // OrderTime is stamped when the list is built, not when the order is placed.
                    orderInfo.OrderTime = DateTime.Now;
                    orderInfo.TradeType = Helpers.GetTradeType(item.BuySell);
                    int quantity;
                    if (int.TryParse(item.Quantity, out quantity))
                    {
                        orderInfo.Quantity = quantity;
                    }
                    orderInfo.PriceType = Constants.OrderPriceType.Market;

                    // A leg whose Status does not parse throws here and is dropped by the empty
                    // catch below.
                    var callStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), item.Status.Trim(), true);
                    // HD is priced like OP only in the advanced list; the single-leg builders
                    // treat HD like any other status and leave the order at Market.
                    if (callStatus == ResearchUtility.CloseCallStatus.OP || callStatus == ResearchUtility.CloseCallStatus.HD)
                    {
                        double op, rP;
                        if (!Double.TryParse(item.Openprice, out op))
                            op = 0;
                        if (!Double.TryParse(item.Recommendedprice, out rP))
                            rP = 0;

                        if (op != 0 && rP != 0)
                        {
                            switch (orderInfo.TradeType)
                            {
                                case Constants.OrderTradeType.BUY:
                                case Constants.OrderTradeType.SAMBUY:
                                    orderInfo.Price = (op < rP) ? item.Openprice : item.Recommendedprice;
                                    break;
                                case Constants.OrderTradeType.SELL:
                                case Constants.OrderTradeType.SHORTSELL:
                                case Constants.OrderTradeType.SAMSELL:
                                    // For example, a SAMSELL leg with open 120 and recommended 118
                                    // is priced at "120", the higher of the two.
                                    orderInfo.Price = (op < rP) ? item.Recommendedprice : item.Openprice;
                                    break;
                            }
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            orderInfo.Price = (op == 0) ? item.Recommendedprice : item.Openprice;
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                    }
                    else if (callStatus == ResearchUtility.CloseCallStatus.T1)
                    {
                        double tP;
                        if (!Double.TryParse(item.Target1, out tP))
                            tP = 0;
                        if (tP != 0)
                        {
                            orderInfo.Price = item.Target1;
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                    }
                    else if (callStatus == ResearchUtility.CloseCallStatus.SL1)
                    {
                        double sL1;
                        if (!Double.TryParse(item.StopLoss, out sL1))
                            sL1 = 0;
                        if (sL1 != 0)
                        {
                            orderInfo.Price = item.StopLoss;
                            orderInfo.PriceType = Constants.OrderPriceType.Limit;
                        }
                    }
                    else
                    {
                        // Statuses other than OP, HD, T1 and SL1 send the string "0" at Market,
                        // where the single-leg builders leave Price unset.
                        orderInfo.Price = "0";
                        orderInfo.PriceType = Constants.OrderPriceType.Market;
                    }

                    orderInfo.Lot = 1;
                    orderInfo.RecommendedLoginID = Constants.LoginID;
                    orderInfo.RecommendedRequestID = item.SamCallId;
                    orderInfo.ResearchScripCode = item.ScripCode;
                    orderInfo.RecommendedExchangeName = item.Exchange;
                    orderInfo.RecommendedOrderTradeType = Helpers.GetTradeType(item.BuySell).ToString();
                    orderInfo.Remarks = "Research";
                    // The leg is added only after every field is set, so a leg that throws
                    // part-way never reaches the list.
                    resOrders.Add(orderInfo);
                }
                catch
                {
                }
            }
            return resOrders;
        }

        /// <summary>
        /// Single-leg form of the list builder's per-leg logic. It prices an N leg with a BUY or
        /// SELL side by OP, T1 or SL1; HD is not priced here. Any exception is logged and the
        /// object filled so far is returned.
        /// </summary>
        private OrderInfo getResearchLegOrder(ResearchCallBaseData resCall)
        {
            // An OrderInfo is always returned, never null; for non-"N" transactions or
            // non-BUY/SELL sides it is an empty object, so the legOrder null checks in callers
            // never skip a call.
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                if (resCall.TransactionType.ToUpper().Trim() == "N")
                {
                    if (resCall.BuySell.ToUpper().Trim() == "BUY" || resCall.BuySell.ToUpper().Trim() == "SELL")
                    {
                        orderInfo = new OrderInfo();
                        orderInfo.Exchange = resCall.Exchange;
                        orderInfo.ScripName = resCall.ScripName;
                        orderInfo.ScripCode = resCall.ScripCode;
                        orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                        orderInfo.OrderType = Constants.OrderType.Regular;
                        orderInfo.PriceType = Constants.OrderPriceType.Market;
                        orderInfo.OrderTime = DateTime.Now;
                        orderInfo.TradeType = Helpers.GetTradeType(resCall.BuySell);
                        int quantity;
                        if (int.TryParse(resCall.Quantity, out quantity))
                        {
                            orderInfo.Quantity = quantity;
                        }
                        orderInfo.PriceType = Constants.OrderPriceType.Market;

                        // A leg with an unparsable Status throws here, and the returned object
                        // keeps the fields set above it with Market pricing.
                        var callStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resCall.Status.Trim(), true);
                        if (callStatus == ResearchUtility.CloseCallStatus.OP)
                        {
                            double op, rP;
                            if (!Double.TryParse(resCall.Openprice, out op))
                                op = 0;
                            if (!Double.TryParse(resCall.Recommendedprice, out rP))
                                rP = 0;

                            if (op != 0 && rP != 0)
                            {
                                switch (orderInfo.TradeType)
                                {
                                    case Constants.OrderTradeType.BUY:
                                    case Constants.OrderTradeType.SAMBUY:
                                        orderInfo.Price = (op < rP) ? resCall.Openprice : resCall.Recommendedprice;
                                        break;
                                    case Constants.OrderTradeType.SELL:
                                    case Constants.OrderTradeType.SHORTSELL:
                                    case Constants.OrderTradeType.SAMSELL:
                                        orderInfo.Price = (op < rP) ? resCall.Recommendedprice : resCall.Openprice;
                                        break;
                                }
                                orderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                orderInfo.Price = (op == 0) ? resCall.Recommendedprice : resCall.Openprice;
                                orderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                        }
                        else if (callStatus == ResearchUtility.CloseCallStatus.T1)
                        {
                            double tP;
                            if (!Double.TryParse(resCall.Target1, out tP))
                                tP = 0;
                            if (tP != 0)
                            {
                                orderInfo.Price = resCall.Target1;
                                orderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                        }
                        else if (callStatus == ResearchUtility.CloseCallStatus.SL1)
                        {
                            double sL1;
                            if (!Double.TryParse(resCall.StopLoss, out sL1))
                                sL1 = 0;
                            if (sL1 != 0)
                            {
                                orderInfo.Price = resCall.StopLoss;
                                orderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                        }

                        orderInfo.Lot = 1;
                        orderInfo.RecommendedLoginID = Constants.LoginID;
                        orderInfo.RecommendedRequestID = resCall.SamCallId;
                        orderInfo.ResearchScripCode = resCall.ScripCode;
                        orderInfo.RecommendedExchangeName = resCall.Exchange;
                        orderInfo.RecommendedOrderTradeType = Helpers.GetTradeType(resCall.BuySell).ToString();
                        orderInfo.Remarks = "Research";
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with no source object, unlike the other builders.
                Logger.Logger.LogError(GeneralEvents.Reference, null, ex);
            }
            return orderInfo;
        }

        /// <summary>
        /// Flips a one-letter side code into the opposite full word. The SAM leg paths call it
        /// before getResearchOrdersList, which accepts only the words BUY and SELL.
        /// </summary>
        internal string GetReverseBuySell(string buySell)
        {
            string result = string.Empty;
            // Only the single letters "B" and "S" are matched, case-insensitively; any other
            // input, including the full words "BUY" or "SELL", falls to the default and becomes
            // "BUY". A null input throws at ToUpper.
            switch (buySell.ToUpper())
            {
                case "B":
                    result = "SELL";
                    break;
                case "S":
                    result = "BUY";
                    break;
                default:
                    result = "BUY";
                    break;
            }
            return result;
        }

        #endregion

        #region Script Order Tracking

        /// <summary>
        /// Opens a classic order screen for the given side with no scrip, on the NC exchange, by
        /// raising OnOrder through RaiseOnOrder. SAMBUY and SAMSELL keep their trade type but start
        /// the buy or sell screen. NONE and any other value raise nothing. MarketWatchAction's
        /// viewer and dealer rules are not applied on this path.
        /// </summary>
        internal void AddEmptyMarketWatch(Constants.OrderTradeType tradeType)
        {
            try
            {
                OrderInfo orderInfo = new OrderInfo();
                orderInfo.Exchange = "NC";
                orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                switch (tradeType)
                {
                    case Constants.OrderTradeType.BUY:
                        orderInfo.OrderType = Constants.OrderType.Regular;
                        orderInfo.TradeType = Constants.OrderTradeType.BUY;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.BuyStarted);
                        break;
                    case Constants.OrderTradeType.SELL:
                        orderInfo.OrderType = Constants.OrderType.Regular;
                        orderInfo.TradeType = Constants.OrderTradeType.SELL;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.SellStarted);
                        break;
                    case Constants.OrderTradeType.SHORTSELL:
                        orderInfo.OrderType = Constants.OrderType.Regular;
                        orderInfo.TradeType = Constants.OrderTradeType.SHORTSELL;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.ShortSellStarted);
                        break;
                    case Constants.OrderTradeType.SAMBUY:
                        orderInfo.OrderType = Constants.OrderType.Regular;
                        orderInfo.TradeType = Constants.OrderTradeType.SAMBUY;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.BuyStarted);
                        break;
                    case Constants.OrderTradeType.SAMSELL:
                        orderInfo.OrderType = Constants.OrderType.Regular;
                        orderInfo.TradeType = Constants.OrderTradeType.SAMSELL;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.SellStarted);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("AddEmptyMarketWatch", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Like AddEmptyMarketWatch, but for the call's exchange and scrip. The screen opens with
        /// no quantity or price and is raised straight through RaiseOnOrder.
        /// </summary>
        internal void AddMarketWatch(SimpleResearchCall resCall, Constants.OrderTradeType tradeType)
        {
            try
            {
                OrderInfo orderInfo = new OrderInfo();
                orderInfo.Exchange = resCall.Exchange;
                orderInfo.ScripName = resCall.ScripName;
                orderInfo.ScripCode = resCall.ScripCode;
                orderInfo.ExchangeSegment = GeneralFunctions.GetExchangeSegment(orderInfo.Exchange);
                orderInfo.OrderType = Constants.OrderType.Regular;
                switch (tradeType)
                {
                    case Constants.OrderTradeType.BUY:
                        orderInfo.TradeType = Constants.OrderTradeType.BUY;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.BuyStarted);
                        break;
                    case Constants.OrderTradeType.SELL:
                        orderInfo.TradeType = Constants.OrderTradeType.SELL;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.SellStarted);
                        break;
                    case Constants.OrderTradeType.SHORTSELL:
                        orderInfo.TradeType = Constants.OrderTradeType.SHORTSELL;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.ShortSellStarted);
                        break;
                    case Constants.OrderTradeType.SAMBUY:
                        orderInfo.TradeType = Constants.OrderTradeType.SAMBUY;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.BuyStarted);
                        break;
                    case Constants.OrderTradeType.SAMSELL:
                        orderInfo.TradeType = Constants.OrderTradeType.SAMSELL;
                        RaiseOnOrder(orderInfo, Constants.MarketWatchAction.SellStarted);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("MarketWatchSimpleResearchCall", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Ignite counterpart of AddMarketWatch. It builds a normal delivery IOrder with only scrip
        /// and side and raises it through FinalizeOrder with no tick. Unlike RaiseOrderForTrader,
        /// this path has no trader check.
        /// </summary>
        internal void AddOrderWindow(SimpleResearchCall resCall, BuySellType buySellType)
        {
            try
            {
                IOrder order = Helpers.GetIOrderInstance(Helpers.GetExchange(resCall.Exchange), AdvOrderType.Normal, null, ProductType.Delivery);
                order.ScripCode = resCall.ScripCode;
                order.BuySell = buySellType;
                FinalizeOrder(order, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "AddOrderWindow", ex);
            }
        }

        /// <summary>
        /// Raises OnOrder with no user-type check. An exception from one subscriber stops the
        /// handlers after it in the invocation list, and it is caught and logged here, so the
        /// caller carries on.
        /// </summary>
        internal void RaiseOnOrder(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                // The field is read twice, so a handler removed on another thread between the
                // check and the call can leave it null; the resulting exception is caught and
                // logged.
                if (m_OnOrder != null)
                {
                    m_OnOrder(orderInfo, mktAction);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("RaiseOnOrder", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Raises OnOrderNew for any user type and passes the tick through unchanged. Subscriber
        /// exceptions are logged here, as in RaiseOnOrder.
        /// </summary>
        internal void FinalizeOrder(IOrder order, Tick tick)
        {
            try
            {
                if (m_OnOrderNew != null)
                {
                    m_OnOrderNew(order, tick);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Switches a classic order to a new trade type and reopens the matching screen. Staying on
        /// the same side needs no prompt. Crossing between buy and sell asks the user, is skipped
        /// for viewers, and on Yes clears price and research id and reverts to Market. Orders whose
        /// current type is not BUY, SELL or SHORTSELL are left unchanged apart from the
        /// LastTradeType reset, and so are target types a branch does not list.
        /// </summary>
        internal void ChangeTradeType(OrderInfo orderInfo, Constants.OrderTradeType newTradeType)
        {
            try
            {
                // LastTradeType is reset before the switch, so it is cleared even when the change
                // is declined or not handled.
                orderInfo.LastTradeType = Constants.OrderTradeType.NONE;
                switch (orderInfo.TradeType)
                {
                    case Constants.OrderTradeType.BUY:
                        switch (newTradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                                orderInfo.TradeType = Constants.OrderTradeType.BUY;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                                break;
                            case Constants.OrderTradeType.SAMBUY:
                                orderInfo.TradeType = Constants.OrderTradeType.SAMBUY;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                                break;
                            case Constants.OrderTradeType.SELL:
                            case Constants.OrderTradeType.SHORTSELL:
                            case Constants.OrderTradeType.SAMSELL:
                                // Viewers get no prompt and no change here. For same-side changes
                                // MarketWatchAction stops them instead.
                                if (Constants.CurrentUserType != Constants.UserType.Viewer)
                                {
                                    if (AdvMessageBox.Show("Do you want to change the Buy order to Sell?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                    {
                                        // SELL, SHORTSELL and SAMSELL targets all start the sell
                                        // screen from this branch.
                                        orderInfo.TradeType = newTradeType;
                                        // Switching side clears the remote id and price and
                                        // reverts to Market, so the research price and link are
                                        // not carried to the opposite side.
                                        orderInfo.RecommendedRequestID = string.Empty;
                                        orderInfo.Price = string.Empty;
                                        orderInfo.PriceType = Constants.OrderPriceType.Market;
                                        MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                                    }
                                }
                                break;
                        }
                        break;
                    case Constants.OrderTradeType.SELL:
                        switch (newTradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                            case Constants.OrderTradeType.SAMBUY:
                                if (Constants.CurrentUserType != Constants.UserType.Viewer)
                                {
                                    if (AdvMessageBox.Show("Do you want to change the Sell order to Buy?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                    {
                                        // On the way to a buy, price and id are cleared in the
                                        // same way as for the opposite direction.
                                        orderInfo.TradeType = newTradeType;
                                        orderInfo.Price = string.Empty;
                                        orderInfo.RecommendedRequestID = string.Empty;
                                        orderInfo.PriceType = Constants.OrderPriceType.Market;
                                        MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                                    }
                                }
                                break;
                            case Constants.OrderTradeType.SELL:
                                orderInfo.TradeType = Constants.OrderTradeType.SELL;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                                break;
                            case Constants.OrderTradeType.SAMSELL:
                                orderInfo.TradeType = Constants.OrderTradeType.SAMSELL;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                                break;
                            case Constants.OrderTradeType.SHORTSELL:
                                orderInfo.TradeType = Constants.OrderTradeType.SHORTSELL;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.ShortSellStarted);
                                break;
                        }
                        break;
                    case Constants.OrderTradeType.SHORTSELL:
                        switch (newTradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                            case Constants.OrderTradeType.SAMBUY:
                                // Because the viewer test comes first in the condition, viewers
                                // never see the dialog.
                                if (Constants.CurrentUserType != Constants.UserType.Viewer && AdvMessageBox.Show("Do you want to change the Short Sell order to Buy?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                {
                                    orderInfo.TradeType = newTradeType;
                                    orderInfo.Price = string.Empty;
                                    orderInfo.RecommendedRequestID = string.Empty;
                                    orderInfo.PriceType = Constants.OrderPriceType.Market;
                                    MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                                }
                                break;
                            case Constants.OrderTradeType.SELL:
                                orderInfo.TradeType = Constants.OrderTradeType.SELL;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                                break;
                            case Constants.OrderTradeType.SAMSELL:
                                orderInfo.TradeType = Constants.OrderTradeType.SAMSELL;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                                break;
                            case Constants.OrderTradeType.SHORTSELL:
                                orderInfo.TradeType = Constants.OrderTradeType.SHORTSELL;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.ShortSellStarted);
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "ChangeTradeType", ex);
            }
        }

        /// <summary>
        /// Ignite counterpart of ChangeTradeType for an IOrder. The same side re-raises the order.
        /// The opposite side asks a non-viewer for confirmation and, on Yes, clears price and
        /// research id before raising. Every raise goes through RaiseOrderForTrader, so only
        /// traders see the window. A null order throws at the first read and is logged here.
        /// </summary>
        internal void ChangeBuySell(IOrder order, BuySellType buySellType)
        {
            try
            {
                switch (order.BuySell)
                {
                    case BuySellType.Buy:
                        switch (buySellType)
                        {
                            case BuySellType.Buy:
                                RaiseOrderForTrader(order);
                                break;
                            case BuySellType.Sell:
                                // Both the viewer test and the dialog sit in one condition, so
                                // viewers are never asked and the order is not raised.
                                if (Constants.CurrentUserType != Constants.UserType.Viewer && AdvMessageBox.Show("Do you want to change the Buy order to Sell?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                {
                                    // Side changes on the IOrder drop the sub-tip and price for
                                    // the same reason as the classic flow.
                                    order.RecommendedRequestID = string.Empty;
                                    order.OrderPrice = decimal.Zero;
                                    order.BuySell = BuySellType.Sell;
                                    RaiseOrderForTrader(order);
                                }
                                break;
                        }
                        break;
                    case BuySellType.Sell:
                        switch (buySellType)
                        {
                            case BuySellType.Buy:
                                if (Constants.CurrentUserType != Constants.UserType.Viewer)
                                {
                                    if (AdvMessageBox.Show("Do you want to change the Sell order to Buy?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                    {
                                        order.OrderPrice = decimal.Zero;
                                        order.RecommendedRequestID = string.Empty;
                                        order.BuySell = BuySellType.Buy;
                                        RaiseOrderForTrader(order);
                                    }
                                }
                                break;
                            case BuySellType.Sell:
                                RaiseOrderForTrader(order);
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "ChangeTradeType", ex);
            }
        }

        /// <summary>
        /// Raises OnOrderNew with a null tick, and only for the trader user type.
        /// </summary>
        internal void RaiseOrderForTrader(IOrder order)
        {
            try
            {
                // Only traders get the order-entry event; dealers and viewers are silently ignored
                // here.
                if (Constants.CurrentUserType == Constants.UserType.Trader)
                {
                    if (m_OnOrderNew != null)
                    {
                        m_OnOrderNew(order, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Opens an empty Ignite order window on NC for a side derived from the trade type's name.
        /// Names that GetBuySellType maps to neither Buy nor Sell raise nothing.
        /// </summary>
        internal void AddEmptyOrderWindow(Constants.OrderTradeType tradeType)
        {
            try
            {
                // The trade type is converted through its enum name, so BUY passes the string
                // "BUY". What SAMBUY or SHORTSELL give depends on GetBuySellType.
                BuySellType buySellType = Global.Utility.GetBuySellType(tradeType.ToString());
                IOrder order = Helpers.GetIOrderInstance(Helpers.GetExchange("NC"), AdvOrderType.Normal, null, ProductType.Delivery);
                switch (buySellType)
                {
                    case BuySellType.Buy:
                        order.BuySell = BuySellType.Buy;
                        FinalizeOrder(order, null);
                        break;
                    case BuySellType.Sell:
                        order.BuySell = BuySellType.Sell;
                        FinalizeOrder(order, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Variant of ChangeTradeType used by ProcessMarketWatch and written as if-chains. BUY
        /// moves to BUY or SAMBUY silently and to any sell kind after confirmation. SELL and
        /// SHORTSELL share one branch, where buy targets need confirmation and sell targets are
        /// applied directly. The prompt text depends on the current type. LastTradeType is reset to
        /// NONE first.
        /// </summary>
        internal void UpdateTradeType(OrderInfo orderInfo, Constants.OrderTradeType newTradeType)
        {
            try
            {
                orderInfo.LastTradeType = Constants.OrderTradeType.NONE;
                switch (orderInfo.TradeType)
                {
                    case Constants.OrderTradeType.BUY:
                        if (newTradeType == Constants.OrderTradeType.BUY || newTradeType == Constants.OrderTradeType.SAMBUY)
                        {
                            orderInfo.TradeType = newTradeType;
                            MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                        }
                        else if (newTradeType == Constants.OrderTradeType.SELL || newTradeType == Constants.OrderTradeType.SHORTSELL || newTradeType == Constants.OrderTradeType.SAMSELL)
                        {
                            if (Constants.CurrentUserType != Constants.UserType.Viewer
                                && AdvMessageBox.Show("Do you want to change the Buy order to Sell?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                            {
                                orderInfo.TradeType = newTradeType;
                                orderInfo.RecommendedRequestID = string.Empty;
                                orderInfo.Price = string.Empty;
                                orderInfo.PriceType = Constants.OrderPriceType.Market;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                            }
                        }
                        break;
                    case Constants.OrderTradeType.SELL:
                    case Constants.OrderTradeType.SHORTSELL:
                        if (newTradeType == Constants.OrderTradeType.BUY || newTradeType == Constants.OrderTradeType.SAMBUY)
                        {
                            // One branch serves both sell kinds, so the question names the order's
                            // current type.
                            string question = (orderInfo.TradeType == Constants.OrderTradeType.SELL)
                                ? "Do you want to change the Sell order to Buy?"
                                : "Do you want to change the Short Sell order to Buy?";
                            if (Constants.CurrentUserType != Constants.UserType.Viewer
                                && AdvMessageBox.Show(question, Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                            {
                                orderInfo.TradeType = newTradeType;
                                orderInfo.Price = string.Empty;
                                orderInfo.RecommendedRequestID = string.Empty;
                                orderInfo.PriceType = Constants.OrderPriceType.Market;
                                MarketWatchAction(orderInfo, Constants.MarketWatchAction.BuyStarted);
                            }
                        }
                        else if (newTradeType == Constants.OrderTradeType.SELL || newTradeType == Constants.OrderTradeType.SAMSELL)
                        {
                            // For example, a SHORTSELL order moved to SAMSELL becomes SAMSELL and
                            // starts the sell screen with no prompt.
                            orderInfo.TradeType = newTradeType;
                            MarketWatchAction(orderInfo, Constants.MarketWatchAction.SellStarted);
                        }
                        else if (newTradeType == Constants.OrderTradeType.SHORTSELL)
                        {
                            orderInfo.TradeType = Constants.OrderTradeType.SHORTSELL;
                            MarketWatchAction(orderInfo, Constants.MarketWatchAction.ShortSellStarted);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("UpdateTradeType", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Reports whether a trade-type change may go ahead and changes nothing itself. A change
        /// that crosses between buy and sell kinds asks the user and returns true on Yes. A
        /// same-side change returns true without asking. A declined prompt, an exception, or a
        /// current type other than BUY, SELL or SHORTSELL returns false. currentTradeType is a
        /// string converted by Helpers.GetTradeType. Unlike ChangeTradeType, it asks viewers too.
        /// </summary>
        internal bool ConfirmTradeTypeChange(string currentTradeType, Constants.OrderTradeType newTradeType)
        {
            try
            {
                switch (Helpers.GetTradeType(currentTradeType))
                {
                    case Constants.OrderTradeType.BUY:
                        switch (newTradeType)
                        {
                            case Constants.OrderTradeType.SELL:
                            case Constants.OrderTradeType.SHORTSELL:
                            case Constants.OrderTradeType.SAMSELL:
                                if (AdvMessageBox.Show("Do you want to change the Buy order to Sell?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                    return true;
                                break;
                            default:
                                return true;
                        }
                        break;
                    case Constants.OrderTradeType.SELL:
                        switch (newTradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                            case Constants.OrderTradeType.SAMBUY:
                                if (AdvMessageBox.Show("Do you want to change the Sell order to Buy?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                    return true;
                                break;
                            default:
                                return true;
                        }
                        break;
                    case Constants.OrderTradeType.SHORTSELL:
                        switch (newTradeType)
                        {
                            case Constants.OrderTradeType.BUY:
                            case Constants.OrderTradeType.SAMBUY:
                                if (AdvMessageBox.Show("Do you want to change the Short Sell order to Buy?", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                    return true;
                                break;
                            default:
                                return true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("ConfirmTradeTypeChange", ex.Source, "994", ex.StackTrace));
            }
            return false;
        }

        /// <summary>
        /// Classic entry from the market watch for a chosen trade type. For N calls with a BUY or
        /// SELL side, the order is built with getResearchOrderObject and moved by UpdateTradeType,
        /// so the research price survives only when the side does not cross. Other sides prompt the
        /// user and, on Yes, open a bare screen through AddMarketWatch. M calls ask for
        /// confirmation and then open a bare screen with no price.
        /// </summary>
        internal void ProcessMarketWatch(SimpleResearchCall resCall, Constants.OrderTradeType tradeType)
        {
            try
            {
                if (resCall.TransactionType.ToUpper().Trim() == "N")
                {
                    if (resCall.BuySell.ToUpper().Trim() == "BUY" || resCall.BuySell.ToUpper().Trim() == "SELL")
                    {
                        // The order is priced from the call first; UpdateTradeType then clears the
                        // price only if the requested type crosses sides and the user agrees.
                        OrderInfo orderInfo = getResearchOrderObject(resCall);
                        UpdateTradeType(orderInfo, tradeType);
                    }
                    else if (AdvMessageBox.Show("This Call is " + resCall.BuySell.ToUpper() + ", Please Change the Market Watch Option", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                    {
                        AddMarketWatch(resCall, tradeType);
                    }
                }
                else if (resCall.TransactionType.ToUpper().Trim() == "M")
                {
                    if (AdvMessageBox.Show("Are you sure to modify all the orders", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                    {
                        AddMarketWatch(resCall, tradeType);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("MarketWatchAdvanceResearchCall", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Order-window entry for both user kinds. N calls with a BUY or SELL side are built by
        /// GetResearchOrder and switched with ChangeBuySell for Ignite or ChangeTradeType for
        /// Classic. Other sides, and M calls the user confirms, open a bare IOrder window through
        /// AddOrderWindow for the requested side, whatever the user kind.
        /// </summary>
        internal void ProcessOrder(SimpleResearchCall resCall, BuySellType buySellType, Constants.OrderTradeType tradeType)
        {
            try
            {
                if (resCall.TransactionType.ToUpper().Trim() == "N")
                {
                    if (resCall.BuySell.ToUpper().Trim() == "BUY" || resCall.BuySell.ToUpper().Trim() == "SELL")
                    {
                        // If the builder failed it returns two nulls. ChangeBuySell or
                        // ChangeTradeType then logs the null access inside its own try.
                        Tuple<OrderInfo, IOrder> researchOrder = GetResearchOrder(resCall);
                        switch (Constants.CurrentUser)
                        {
                            case Constants.User.Ignite:
                                ChangeBuySell(researchOrder.Item2, buySellType);
                                break;
                            case Constants.User.Classic:
                                ChangeTradeType(researchOrder.Item1, tradeType);
                                break;
                        }
                        return;
                    }

                    if (AdvMessageBox.Show("This Call is " + resCall.BuySell.ToUpper() + ", Please Change the Market Watch Option", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                    {
                        // The side is converted through its name, so it follows what
                        // GetBuySellType maps that string to.
                        AddOrderWindow(resCall, Global.Utility.GetBuySellType(buySellType.ToString()));
                    }
                }
                else if (resCall.TransactionType.ToUpper().Trim() == "M")
                {
                    if (AdvMessageBox.Show("Are you sure to modify all the orders", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                    {
                        AddOrderWindow(resCall, Global.Utility.GetBuySellType(buySellType.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "ProcessOrder", ex);
            }
        }

        /// <summary>
        /// Central raise point for classic orders built from research calls. Unlike RaiseOnOrder,
        /// it applies the user-type rules before raising.
        /// </summary>
        internal void MarketWatchAction(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                // Viewers never reach an order screen. Dealers always get the bulk event with a
                // one-item list and the market-watch action is not passed on; other user types get
                // the single-order event.
                if (Constants.CurrentUserType == Constants.UserType.Viewer)
                {
                    return;
                }

                if (Constants.CurrentUserType == Constants.UserType.Dealer)
                {
                    List<OrderInfo> orders = new List<OrderInfo>();
                    orders.Add(orderInfo);
                    if (m_OnBulkOrder != null)
                    {
                        // The order is passed as both arguments, so a dealer's bulk handler gets
                        // the same object as call-level info and as the only leg.
                        m_OnBulkOrder(orderInfo, orders);
                    }
                }
                else if (m_OnOrder != null)
                {
                    m_OnOrder(orderInfo, mktAction);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("MarketWatchAction", ex.Source, "994", ex.StackTrace));
            }
        }

        /// <summary>
        /// Raises OnBulkOrder for every user type except Viewer. The list is passed as it is; the
        /// callers in this class send exactly one leg or first check that the list is not empty.
        /// </summary>
        internal void PlaceResearchOrders(OrderInfo researchCallInfo, List<OrderInfo> orders)
        {
            try
            {
                if (Constants.CurrentUserType != Constants.UserType.Viewer)
                {
                    if (m_OnBulkOrder != null)
                    {
                        m_OnBulkOrder(researchCallInfo, orders);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException("PlaceResearchOrders", ex.Source, "994", ex.StackTrace));
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Builds the IOrder for a call selected from research. initilializeOrder makes the
        /// instance, then scrip and price are copied and, when isValidOrder is true, the research
        /// tags are added. It returns null when initilializeOrder refuses or anything throws. The
        /// Tick in a non-null result is always null. isShortCut only decides whether
        /// initilializeOrder shows a message and fails or falls back to a simpler order.
        /// </summary>
        public Tuple<IOrder, Tick> InitilizeOrderInfoNew(BasicDetailsOfCall selectedCall, BuySellType buySellType, bool isValidOrder, Constants.IgOrderType orderType, bool isSam, bool isShortCut = false)
        {
            IOrder ioOrder = null;
            try
            {
                if (!this.initilializeOrder(selectedCall, buySellType, ref ioOrder, isValidOrder, orderType, isShortCut, isSam))
                {
                    // A null result means initialisation was refused, already reported to the user
                    // or skipped for an invalid plan.
                    return null;
                }

                ioOrder.ScripCode = selectedCall.ScripCode;
                // The price chosen during conversion is copied as it is; a zero price turns into
                // ATP below.
                ioOrder.OrderPrice = selectedCall.OrderPrice;

                // Zero price means at-the-price, as in the research order builder.
                if (ioOrder.OrderPrice == decimal.Zero)
                {
                    ioOrder.ATP = true;
                }

                // IsSAM is set whether or not the research fields below are applied.
                ioOrder.IsSAM = isSam;
                // When validateExchange decides the research details should not apply, the order
                // keeps only its scrip, price, side, SAM flag and product type.
                if (isValidOrder)
                {
                    ioOrder.RecommendedSource = RecommendedSource.Research;
                    ioOrder.RecommendedLoginID = Constants.LoginID;
                    ioOrder.ScripCode = selectedCall.ScripCode;
                    ioOrder.RecommendedExchangeName = selectedCall.ExchangeName;
                    ioOrder.Remarks = "Research";
                    ioOrder.RecommendedRequestID = selectedCall.SubTip;
                    // TradeType is derived from CallStatus, which holds the BUY or SELL side
                    // converted from the call, not the open or closed status.
                    ioOrder.RecommendedOrderTradeType = Helpers.GetTradeType(selectedCall.CallStatus).ToString();
                }

                return Tuple.Create<IOrder, Tick>(ioOrder, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return null;
            }
        }

        /// <summary>
        /// Creates the IOrder instance for the requested order type and sets its side and product
        /// type. SAM orders on an exchange that IsValidSamExchange rejects always fail with a
        /// message. For bracket, cover, stop-loss and plan types, a failed eligibility check either
        /// shows a message and fails for a shortcut or falls back to a simpler order. Plans use
        /// PlanManager's details when the exchange has plan instruments. Bracket and cover orders
        /// are then made intraday or commodity and, when isValidOrder is true, receive the call's
        /// stop-loss and trailing values.
        /// </summary>
        private bool initilializeOrder(BasicDetailsOfCall selectedCall, BuySellType buySellType, ref IOrder ioOrder, bool isValidOrder, Constants.IgOrderType orderType, bool isShortCut, bool isSAM)
        {
            var exchange = Helpers.GetExchange(selectedCall.ExchangeName);
            var advType = AdvOrderType.Normal;
            if (isSAM)
            {
                // The SAM check runs before any instance is created, so a refused SAM call leaves
                // ioOrder untouched.
                if (!Helpers.IsValidSamExchange(selectedCall.ExchangeName))
                {
                    AdvMessageBox.Show("This is Not Valid Call for SAM Order.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    return false;
                }
            }
            switch (orderType)
            {
                case Constants.IgOrderType.Bracket:
                case Constants.IgOrderType.BracketQuick:
                    {
                        // Bracket eligibility depends on both exchange and scrip, while the cover
                        // check below depends on the exchange alone.
                        if (!Helpers.IsValidOrderTypeForBroker(selectedCall.ExchangeName, selectedCall.ScripCode))
                        {
                            if (isShortCut)
                            {
                                AdvMessageBox.Show("Bracket Order is Not Valid.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                                return false;
                            }
                            // From a non-shortcut caller an invalid bracket falls back to a normal
                            // delivery order instead of failing; a shortcut shows the reason and
                            // stops.
                            ioOrder = Helpers.GetIOrderInstance(exchange, AdvOrderType.Normal, null, ProductType.Delivery);
                        }
                        else
                        {
                            advType = AdvOrderType.Bracket;
                            ioOrder = Helpers.GetIOrderInstance(exchange, advType, null, ProductType.Delivery);
                        }
                        break;
                    }
                case Constants.IgOrderType.Cover:
                case Constants.IgOrderType.CoverQuick:
                    {
                        if (!Helpers.IsValidCovertype(selectedCall.ExchangeName))
                        {
                            if (isShortCut)
                            {
                                AdvMessageBox.Show("Cover Order is Not Valid.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                                return false;
                            }
                            ioOrder = Helpers.GetIOrderInstance(exchange, AdvOrderType.Normal, null, ProductType.Delivery);
                        }
                        else
                        {
                            advType = AdvOrderType.Cover;
                            ioOrder = Helpers.GetIOrderInstance(exchange, advType, null, ProductType.Delivery);
                        }
                        break;
                    }
                case Constants.IgOrderType.SlQuick:
                case Constants.IgOrderType.SlmQuick:
                    {
                        // Both branches create the same normal delivery order; only the shortcut
                        // message differs. The intraday product type for these quick types is set
                        // at the end.
                        if (!Helpers.IsStopLossNeed(selectedCall.ExchangeName))
                        {
                            if (isShortCut)
                            {
                                AdvMessageBox.Show("Stop Loss Order is Not Valid.", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                                return false;
                            }
                            advType = AdvOrderType.Normal;
                            ioOrder = Helpers.GetIOrderInstance(exchange, advType, null, ProductType.Delivery);
                        }
                        else
                        {
                            advType = AdvOrderType.Normal;
                            ioOrder = Helpers.GetIOrderInstance(exchange, advType, null, ProductType.Delivery);
                        }
                        break;
                    }
                case Constants.IgOrderType.Plan:
                case Constants.IgOrderType.PlanQuick:
                    {
                        // Item1 says whether the exchange has plan instruments, and Item2 holds
                        // the message shown to a shortcut caller when it does not.
                        var plans = Helpers.HasPlanInstrument(selectedCall.ExchangeName);
                        if (!plans.Item1)
                        {
                            if (isShortCut)
                            {
                                AdvMessageBox.Show(plans.Item2, Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                                return false;
                            }
                            // Without plan instruments, a non-shortcut caller gets a bracket order
                            // if the broker allows it for this scrip, or a normal order otherwise.
                            if (Helpers.IsValidOrderTypeForBroker(selectedCall.ExchangeName, selectedCall.ScripCode))
                                ioOrder = Helpers.GetIOrderInstance(exchange, AdvOrderType.Bracket, null, ProductType.Delivery);
                            else
                                ioOrder = Helpers.GetIOrderInstance(exchange, AdvOrderType.Normal, null, ProductType.Delivery);
                        }
                        else
                        {
                            var plan = PlanManager.Instance.GetPlanDetails(exchange, null);
                            if (plan == null)
                            {
                                // A null plan, or a plan window left Selected or UnSelected
                                // without a plan, cancels the order.
                                return false;
                            }
                            // With no plan in Item1, a Null plan window still gives a plain
                            // bracket order with no plan attached.
                            if (plan.Item1 == null)
                            {
                                var planWindow = plan.Item2;
                                switch (planWindow)
                                {
                                    case PlanWindow.Null:
                                        ioOrder = Helpers.GetIOrderInstance(exchange, AdvOrderType.Bracket, null, ProductType.Delivery);
                                        break;
                                    case PlanWindow.Selected:
                                    case PlanWindow.UnSelected:
                                        return false;
                                }
                            }
                            else
                            {
                                // The plan from PlanManager is passed into the new bracket order,
                                // so the order carries that plan's settings.
                                ioOrder = Helpers.GetIOrderInstance(exchange, AdvOrderType.Bracket, plan.Item1, ProductType.Delivery);
                            }
                        }
                        break;
                    }
                // Normal types need no eligibility check and give a normal delivery order before
                // the product-type step.
                case Constants.IgOrderType.Normal:
                case Constants.IgOrderType.NormalQuick:
                    {
                        ioOrder = Helpers.GetIOrderInstance(exchange, AdvOrderType.Normal, null, ProductType.Delivery);
                        break;
                    }
                case Constants.IgOrderType.None:
                    // With None no order instance is made and the next line dereferences a null
                    // ioOrder; the caller's catch turns that into a null result.
                    break;
            }

            ioOrder.BuySell = buySellType;

            // Bracket and cover orders are intraday, or commodity on MCX and NCDEX, overriding the
            // delivery type they were created with.
            if ((ioOrder.AdvOrderType == AdvOrderType.Bracket) || (ioOrder.AdvOrderType == AdvOrderType.Cover))
            {
                if (ioOrder.Exchange == Exchange.MCX || ioOrder.Exchange == Exchange.NCDEX)
                {
                    ioOrder.ProductType = ProductType.Commodity;
                }
                else
                {
                    ioOrder.ProductType = ProductType.Intraday;
                }

                // The bracket fields are set only when the created order implements IBracketOrder;
                // any other type skips this block.
                var bracket = ioOrder as IBracketOrder;
                if (isValidOrder && bracket != null)
                {
                    switch (buySellType)
                    {
                        case BuySellType.Buy:
                            // A buy puts the call's stop-loss into BracketLoss and a sell puts it
                            // into BracketProfit; trailing factor is set for both.
                            bracket.BracketLoss = (decimal?)Utility.CheckRound(selectedCall.StopLoss.ToString());
                            // Values are converted to strings before CheckRound, so the rounding
                            // goes through the string overload.
                            bracket.BracketTrailingFactor = Utility.CheckRound(selectedCall.TrailingStopLoss.ToString());
                            break;
                        case BuySellType.Sell:
                            bracket.BracketProfit = (decimal?)Utility.CheckRound(selectedCall.StopLoss.ToString());
                            bracket.BracketTrailingFactor = Utility.CheckRound(selectedCall.TrailingStopLoss.ToString());
                            break;
                    }
                }

            }
            else
            {
                // Quick stop-loss orders are intraday; all other normal orders stay delivery.
                if (orderType == Constants.IgOrderType.SlQuick || orderType == Constants.IgOrderType.SlmQuick)
                {
                    ioOrder.ProductType = ProductType.Intraday;
                }
                else
                {
                    ioOrder.ProductType = ProductType.Delivery;
                }
            }

            return true;
        }

        /// <summary>
        /// Decides, for a shortcut order, whether to ask the user to confirm a market order and,
        /// for MODIFY calls, to confirm modifying all orders. CallStatus is read as the side. For
        /// example, a Buy call with NormalQuick shows the buy prompt and gives false/true on Yes or
        /// false/false on No, while a Buy call with Normal and a non-MODIFY transaction shows
        /// nothing and stays true/true. Any exception gives false/false.
        /// </summary>
        internal Tuple<bool, bool> validateExchange(BasicDetailsOfCall selectedCall, Constants.IgOrderType orderType)
        {
            // Item1 true means no dialog was needed and placement goes ahead; false stops
            // InitiateOrderFromShortcut. Item2 says whether the research details are applied to
            // the order.
            var result = new Tuple<bool, bool>(true, true);
            try
            {
                var msg = AdvMessageBox.MessageBoxResult.OK;
                // CallStatus holds the side string set during conversion, so it is read here as
                // Buy or Sell.
                var buySellType = Helpers.GetBuySellStringToType(selectedCall.CallStatus);
                // Buy calls confirm only for the Quick order types and sell calls only for the
                // plain types, so the prompt depends on both the side and which variant was
                // chosen.
                bool isBuyConfirm = (buySellType == BuySellType.Buy) && (orderType == Constants.IgOrderType.BracketQuick || orderType == Constants.IgOrderType.SlmQuick || orderType == Constants.IgOrderType.CoverQuick || orderType == Constants.IgOrderType.NormalQuick || orderType == Constants.IgOrderType.PlanQuick);
                bool isSellConfirm = (buySellType == BuySellType.Sell) && (orderType == Constants.IgOrderType.Bracket || orderType == Constants.IgOrderType.SlQuick || orderType == Constants.IgOrderType.Cover || orderType == Constants.IgOrderType.Normal || orderType == Constants.IgOrderType.Plan);
                if (isBuyConfirm || isSellConfirm)
                {
                    if (buySellType == BuySellType.Buy)
                    {
                        msg = AdvMessageBox.Show("Message.StringMarketBuy", "Message.StringOrderPlacement", AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    }
                    else if (buySellType == BuySellType.Sell)
                    {
                        msg = AdvMessageBox.Show("Message.StringMarketSell", "Message.StringOrderPlacement", AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    }

                    if (msg == AdvMessageBox.MessageBoxResult.Yes)
                    {
                        // "MODIFY" needs a second confirmation; declining either dialog returns
                        // false/false.
                        if (selectedCall.TransactionType == "MODIFY")
                        {
                            if (AdvMessageBox.Show("Are you sure to modify all the orders", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                                result = new Tuple<bool, bool>(false, true);
                            else
                                result = new Tuple<bool, bool>(false, false);
                        }
                        else
                            result = new Tuple<bool, bool>(false, true);
                    }
                    else
                        result = new Tuple<bool, bool>(false, false);
                }
                else if (selectedCall.TransactionType == "MODIFY")
                {
                    // Without a market-order prompt, only a MODIFY call changes the result, and
                    // both answers set Item1 to false.
                    if (AdvMessageBox.Show("Are you sure to modify all the orders", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.YesNo, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None) == AdvMessageBox.MessageBoxResult.Yes)
                        result = new Tuple<bool, bool>(false, true);
                    else
                        result = new Tuple<bool, bool>(false, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                // Any failure is treated as refused, with the research details off.
                result = new Tuple<bool, bool>(false, false);
            }
            return result;
        }

        #region IGNITE INITIATE ORDER FROM SHORTCUTS

        /// <summary>
        /// Shortcut entry for placing a research call. A null call returns at once, and Item1 false
        /// from validateExchange stops it. The order is built with isShortCut true, so an
        /// ineligible order type stops with a message instead of falling back, and FinalizeOrder
        /// raises the result.
        /// </summary>
        public void InitiateOrderFromShortcut(BasicDetailsOfCall bCall, BuySellType buySellType, Constants.IgOrderType ordTradeType, AdvOrderType advOrdType, ProductType pType, bool isIgnite, bool isSam)
        {
            bool isValidOrder = false;
            if (bCall == null)
            {
                return;
            }

            var tuple = validateExchange(bCall, ordTradeType);
            if (tuple.Item1 == false)
                return;
            // Item2 from validateExchange decides whether InitilizeOrderInfoNew adds the research
            // tags to the order.
            isValidOrder = tuple.Item2;

            var initOrder = this.InitilizeOrderInfoNew(bCall, buySellType, isValidOrder, ordTradeType, isSam, true);
            if (initOrder != null)
            {
                if ((initOrder.Item1 != null))
                {
                    this.FinalizeOrder(initOrder.Item1, initOrder.Item2);
                }
            }
        }

        #endregion

        #region RESEARCH CONVERSIONS

        /// <summary>
        /// Converts a single-leg call into BasicDetailsOfCall for the shortcut path. The blocked
        /// check comes first. OrderPrice is chosen by status with the same favourable-price rule as
        /// GetResearchIOrder, using the buySell argument instead of the call's side. Target,
        /// trailing stop-loss and stop-loss are parsed as decimals, with empty meaning zero. Any
        /// exception, such as an unknown status or a non-numeric target, is logged and returns
        /// null.
        /// </summary>
        public BasicDetailsOfCall ConvertToCallDetails(SimpleResearchCall resCall, BuySellType buySell)
        {
            try
            {
                if (IsScriptBlocked(resCall.Exchange, resCall.ScripCode))
                {
                    var confirmation = AdvMessageBox.Show("SameScript", Constants.ApplicationTitle, AdvMessageBox.MessageBoxButton.OK, AdvMessageBox.MessageBoxIcon.Information, AdvMessageBox.SetButtonFocus.None);
                    return null;
                }

                var obj = new BasicDetailsOfCall();
                obj.ExchangeName = resCall.Exchange;
                obj.ScripCode = resCall.ScripCode;
                obj.ScripName = resCall.ScripName;
                obj.Quantity = Utility.ParseIntValue(resCall.Quantity);
                // CallStatus receives the converted side, which validateExchange and
                // InitilizeOrderInfoNew later read as Buy or Sell.
                obj.CallStatus = Helpers.ResearchCallStatusConvertFrom(resCall.BuySell);

                // Statuses other than OP, T1 and SL1 leave OrderPrice at its default;
                // InitilizeOrderInfoNew marks the order ATP when that price is zero.
                switch ((ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resCall.CallStatus.Trim(), true))
                {
                    case ResearchUtility.CloseCallStatus.OP:

                        double op = 0, rP = 0;
                        if (!Double.TryParse(resCall.OpenPrice, out op))
                            op = 0;
                        if (!Double.TryParse(resCall.RecommendedPrice, out rP))
                            rP = 0;

                        if (op != 0 && rP != 0)
                        {
                            // The side comes from the argument, so for example a SELL call
                            // converted for Buy with open 50 and recommended 52 is priced at 50.
                            switch (buySell)
                            {
                                case BuySellType.Buy:
                                    (obj).OrderPrice = Utility.CheckRound((op < rP) ? op : rP);
                                    break;
                                case BuySellType.Sell:
                                    (obj).OrderPrice = Utility.CheckRound((op < rP) ? rP : op);
                                    break;
                            }
                        }
                        else
                        {
                            if (op == 0)
                                (obj).OrderPrice = Utility.CheckRound(rP);
                            else
                                (obj).OrderPrice = Utility.CheckRound(op);
                        }

                        break;

                    case ResearchUtility.CloseCallStatus.T1:
                        double tP = 0;
                        if (!Double.TryParse(resCall.Target1, out tP))
                            tP = 0;
                        if (tP != 0)
                            (obj).OrderPrice = Utility.CheckRound(tP);
                        break;

                    case ResearchUtility.CloseCallStatus.SL1:
                        double sL1 = 0;
                        if (!Double.TryParse(resCall.StopLoss1, out sL1))
                            sL1 = 0;
                        if (sL1 != 0)
                            (obj).OrderPrice = Utility.CheckRound(sL1);
                        break;
                }

                (obj).TargetOne = Utility.IsNullOrEmpty(resCall.Target1) ? decimal.Zero : decimal.Parse(resCall.Target1);
                (obj).TrailingStopLoss = Utility.IsNullOrEmpty(resCall.TrailingSl) ? decimal.Zero : decimal.Parse(resCall.TrailingSl);
                (obj).StopLoss = Utility.IsNullOrEmpty(resCall.StopLoss1) ? decimal.Zero : decimal.Parse(resCall.StopLoss1);
                (obj).CategoryType = resCall.CategoryType;
                (obj).TransactionType = Helpers.ResearchCallStatusConvertFrom(resCall.TransactionType).Trim();

                return obj;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Converttoinitialize", ex);
            }
            return null;
        }

        /// <summary>
        /// Base-data version of the conversion, reading Status and the base-data price fields.
        /// Target1, Trailingsl and StopLoss are parsed without an empty check, so an empty value
        /// throws and the method returns null. CategoryType is filled from TransactionType in this
        /// overload.
        /// </summary>
        public BasicDetailsOfCall ConvertToCallDetails(ResearchCallBaseData resCall, BuySellType buySell)
        {
            try
            {
                var obj = new BasicDetailsOfCall();
                obj.ExchangeName = resCall.Exchange;
                obj.ScripCode = resCall.ScripCode;
                obj.ScripName = resCall.ScripName;
                // The scrip is not checked against the blocked list in this overload, unlike the
                // simple call conversion.
                obj.Quantity = Utility.ParseIntValue(resCall.Quantity);
                obj.CallStatus = Helpers.ResearchCallStatusConvertFrom(resCall.BuySell);

                // An unknown Status throws here, and nothing after it is filled before the catch
                // returns null.
                switch ((ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resCall.Status.Trim(), true))
                {
                    case ResearchUtility.CloseCallStatus.OP:

                        double op = 0, rP = 0;
                        if (!Double.TryParse(resCall.Openprice, out op))
                            op = 0;
                        if (!Double.TryParse(resCall.Recommendedprice, out rP))
                            rP = 0;

                        if (op != 0 && rP != 0)
                        {
                            switch (buySell)
                            {
                                case BuySellType.Buy:
                                    (obj).OrderPrice = Utility.CheckRound((op < rP) ? op : rP);
                                    break;
                                case BuySellType.Sell:
                                    (obj).OrderPrice = Utility.CheckRound((op < rP) ? rP : op);
                                    break;
                            }
                        }
                        else
                        {
                            if (op == 0)
                                (obj).OrderPrice = Utility.CheckRound(rP);
                            else
                                (obj).OrderPrice = Utility.CheckRound(op);
                        }

                        break;

                    case ResearchUtility.CloseCallStatus.T1:
                        double tP = 0;
                        if (!Double.TryParse(resCall.Target1, out tP))
                            tP = 0;
                        if (tP != 0)
                            (obj).OrderPrice = Utility.CheckRound(tP);
                        break;

                    case ResearchUtility.CloseCallStatus.SL1:
                        double sL1 = 0;
                        if (!Double.TryParse(resCall.StopLoss, out sL1))
                            sL1 = 0;
                        if (sL1 != 0)
                            (obj).OrderPrice = Utility.CheckRound(sL1);
                        break;
                }

                (obj).TargetOne = decimal.Parse(resCall.Target1);
                (obj).TrailingStopLoss = decimal.Parse(resCall.Trailingsl);
                (obj).StopLoss = decimal.Parse(resCall.StopLoss);
                (obj).CategoryType = resCall.TransactionType;
                (obj).TransactionType = Helpers.ResearchCallStatusConvertFrom(resCall.TransactionType).Trim();

                return obj;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Converttoinitialize", ex);
            }
            return null;
        }

        #endregion
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Calls Dispose(true) and then suppresses finalization; any error is only logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException(ex));
            }
        }

        /// <summary>
        /// Holds no resources; the pattern is kept so Dispose can be called on the singleton
        /// without effect.
        /// </summary>
        public void Dispose(bool isDisposing)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, new BaseException(ex));
            }
        }

        #endregion
    }
}
