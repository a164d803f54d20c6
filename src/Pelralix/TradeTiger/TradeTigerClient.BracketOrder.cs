/*
 * Builds an OrderInfo for a new order and opens the order window for it, using the last focused
 * market-watch row, a fallback built from the first active market status, or a MarketWatchItem the
 * caller supplies. Each entry point checks Constants.IsTerminalLocked and the trader connection.
 * It then builds the OrderInfo, stamps NewOrderStatus and passes it through
 * MarketWatchUtil.FillOrderInfo on trdobj. Only when that succeeds does it prepare and show the
 * window, reset trdobj's expansion state, append the result, set a title-bar status from the
 * cached order UID and notify TradeRecoveryUtil. When the terminal is locked, a lock window is
 * shown, and the same flow runs only if TerminalSession.Instance.IsUnlockSucces is set afterwards;
 * the flag is then cleared. Exceptions are logged through GlobalRecorder and never reach the
 * caller.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;
using Constants = Pelralix.TradeTiger.Global.Constants;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using OrderType = Pelralix.TradeTiger.Global.Constants.OrderType;
using OrderTradeType = Pelralix.TradeTiger.Global.Constants.OrderTradeType;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.MarketWatch;
using MF = Pelralix.TradeTiger.MFMarketWatch;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region    ***********************************ENTER,F5,ShowBktOrderWindow***********************************

        /// <summary>
        /// Copies identity fields from a market-watch row into a fresh OrderInfo, but only for
        /// trade types up to GTD or equal to GTDT. Any other trade type returns an OrderInfo with
        /// nothing copied, and callers still pass it on to FillOrderInfo.
        /// </summary>
        public OrderInfo ReturnOrderInfoFromMktWatchItem(OrderType orderType, OrderTradeType orderTradeType,
            MarketWatchItem mktItem)
        {
            // Created outside the try, so the caller gets an object back even when a step inside
            // the try throws.
            OrderInfo objOrderInfo = new OrderInfo();

            try
            {
                // Relies on the declared order of OrderTradeType values: every value at or below
                // GTD qualifies, and GTDT is added explicitly because it lies above GTD.
                if ((orderTradeType <= OrderTradeType.GTD) || (orderTradeType == OrderTradeType.GTDT))
                {
                    objOrderInfo.CommonKey = mktItem.CommonKey;
                    objOrderInfo.ScripCode = mktItem.tokenNo;

                    // A row with a null or empty Scrip gets its name looked up from its exchange
                    // and token number; otherwise the row's own name is used as is.
                    if (string.IsNullOrEmpty(mktItem.Scrip))
                    {
                        objOrderInfo.Scrip = HelperMethod.GetScripName(mktItem.Exchange, mktItem.tokenNo);
                    }
                    else
                    {
                        objOrderInfo.Scrip = mktItem.Scrip;
                    }

                    objOrderInfo.EffectiveOrderType = HelperMethod.GetEffectiveOrderType(objOrderInfo.HelperCode);
                    // OrderType and OrderTradeType are only set inside this branch, so for
                    // excluded trade types they keep OrderInfo's defaults rather than the
                    // arguments.
                    objOrderInfo.OrderType = orderType;
                    objOrderInfo.OrderTradeType = orderTradeType;

                    if (objOrderInfo.OrderTradeType == OrderTradeType.GTD)
                    {
                        objOrderInfo.NewOrderStatus = NewOrderStatus.ExpandedFast;
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and swallowed, and the partly filled object is returned;
                // a null mktItem, for example, ends here with an empty OrderInfo.
                GlobalRecorder.GetGlobalRecorderInstance().WriteException(exc);
            }

            return objOrderInfo;
        }

        /// <summary>
        /// Opens the order window from the last focused market watch, or from a status-derived
        /// fallback when no watch is focused. Unlocked and locked-then-unlocked paths run
        /// near-identical copies of the same steps, so a change to one must be mirrored in the
        /// other. A false result from FillOrderInfo shows an informational message, and a missing
        /// connection shows another.
        /// </summary>
        public void ShowBktOrderWindow(OrderType orderType, OrderTradeType orderTradeType,
            NewOrderStatus newOrderStatus)
        {
            try
            {
                // When unlocked, the flow runs directly; the else branch below prompts for unlock
                // first and then replays the flow.
                if (!Constants.IsTerminalLocked)
                {
                    if ((TraderLibraryUtil.IsTraderConnected()))
                    {
                        // A nonzero LastFocusedMarketWatch selects the row-based path; zero
                        // selects the fallback that builds the order without any market-watch row.
                        if (Constants.LastFocusedMarketWatch != 0)
                        {
                            // With no market-watch windows in the collection, nothing happens at
                            // all: no window and no message.
                            if (HelperMethod.extractMarketWatchWindowFromDictionary(this).DicMarketWatchCollection.Count > 0)
                            {
                                if (Constants.LastFocusedMarketWatch != 0)
                                {
                                    OrderInfo orderInfo = null;

                                    // Only a positive key is looked up in the collection; a
                                    // negative one passes the checks above and starts from an
                                    // empty OrderInfo.
                                    if (Constants.LastFocusedMarketWatch > 0)
                                    {
                                        // The dictionary indexer throws when the focused key is
                                        // not in the collection; that exception is caught and
                                        // logged below, and no window opens.
                                        orderInfo = HelperMethod.returnOrderInfoFromMktWatchObj(
                                            HelperMethod.extractMarketWatchWindowFromDictionary(this)
                                                .DicMarketWatchCollection[Constants.LastFocusedMarketWatch], orderType,
                                            orderTradeType);

                                        // Rows whose HelperCode equals either of these two
                                        // captions end the call silently before FillOrderInfo, so
                                        // those market types never open a window from this path. A
                                        // null HelperCode would throw here and be logged.
                                        if ((orderInfo.HelperCode.Equals(BktOrderMktWatchCaption.ExtraMarketType4ENT) ||
                                            orderInfo.HelperCode.Equals(BktOrderMktWatchCaption.ExtraMarketType4R)))
                                        {
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        orderInfo = new OrderInfo();
                                    }

                                    // Overwrites any status the helper set, so the caller's
                                    // newOrderStatus always wins.
                                    orderInfo.NewOrderStatus = newOrderStatus;

                                    // FillOrderInfo acts as the gate: nothing is shown or changed
                                    // on trdobj unless it returns true.
                                    if (MarketWatchUtil.FillOrderInfo(this.trdobj, orderInfo))
                                    {
                                        // The window is prepared before the title bar is updated
                                        // and before ensureExistOrderWindow, so both later steps
                                        // see the prepared orderInfo.
                                        prepareOrderWindow(orderInfo);
                                        TerminalSession.Instance.UpdateTitleBar(BktOrderMktWatchCaption.TradeRecovery);
                                        ensureExistOrderWindow(orderInfo);

                                        // Resets expansion state on the shared trdobj for every
                                        // new window; lastExpandedOrderType becomes Buy whatever
                                        // orderType was requested, including Sell.
                                        this.trdobj.expClicked = false;
                                        this.trdobj.lastExpandedOrderType = OrderType.Buy;
                                        OrderResultUtility.AppendResult(this.trdobj, orderInfo);

                                        // In this path six order types consult the cached order
                                        // UID. Any other type skips straight to the pre-order
                                        // check and notification, and the title bar keeps the
                                        // plain TradeRecovery caption.
                                        switch (orderType)
                                        {
                                            case (OrderType.Buy):
                                            case (OrderType.Sell):
                                            case (OrderType.Cover):
                                            case (OrderType.Release):
                                            case (OrderType.RbBuy):
                                            case (OrderType.RbSell):
                                                // The Buy check wins: a UID containing the
                                                // BuyRequest caption gets message 1, even if it also
                                                // contains the SellRequest caption. Otherwise a UID
                                                // with SellRequest gets message 2, and one with
                                                // neither, or a null UID, leaves the title bar
                                                // unchanged.
                                                var messageUID = DownloadedResponseCache.GetInstance().GetOrderUID();
                                                if (messageUID != null)
                                                {
                                                    if (!(messageUID.Contains(BktOrderMktWatchCaption.BuyRequest)))
                                                    {
                                                        if ((messageUID.Contains(BktOrderMktWatchCaption.SellRequest)))
                                                        {
                                                            // The status text is the enum name followed by the
                                                            // message, so OrderType.Sell gives "Sell"
                                                            // immediately followed by tradeRecoveryErrorMsg2,
                                                            // with no separator added.
                                                            TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                                BktOrderMktWatchCaption.TradeRecovery, 
                                                                orderType.ToString() + tradeRecoveryErrorMsg2);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                            BktOrderMktWatchCaption.TradeRecovery, 
                                                            orderType.ToString() + tradeRecoveryErrorMsg1);
                                                    }
                                                }

                                                break;
                                        }

                                        bool isPreorder = TerminalSession.Instance.IsPreOrder(
                                            BktOrderMktWatchCaption.TradeRecovery, true);
                                        // Notification comes last, after the window exists and the
                                        // title bar has been set.
                                        TradeRecoveryUtil.NotifyNewOrderStatus(this.trdobj);
                                    }
                                    else
                                    {
                                        // Reached only when FillOrderInfo returns false; the
                                        // dialog has a single OK button with the Information icon.
                                        var result = MsgBox.Show(tradeRecoveryErrorMsg3,
                                            tradeRecoveryTitleBarMsg, MsgBox.MessageBoxButton.OK,
                                            MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.CancelButton);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Fallback when no market watch is focused: the order starts empty and
                            // takes the requested type and trade type directly.
                            OrderInfo orderInfo = null;

                            orderInfo = new OrderInfo();

                            orderInfo.OrderType = orderType;
                            orderInfo.OrderTradeType = orderTradeType;

                            // While the global IsOrdTypeRb flag is set, SquareOffType is the
                            // literal "AND"; otherwise it keeps OrderInfo's default.
                            if (Constants.IsOrdTypeRb)
                            {
                                orderInfo.SquareOffType = "AND";
                            }

                            TradeStatus normalMarket = TradeStatus.Undefined;
                            string normalMarketCaption = string.Empty;

                            // Probes five market statuses in a fixed priority order: 4ENT, 4R,
                            // 5MRG, 3DF, then 2CO. The first one that is Active supplies the
                            // CommonKey. For example, if 4ENT is not Active and 4R is, the loop
                            // stops at iCount 1 and CommonKey becomes the 4R caption.
                            for (int iCount = 0; iCount < 5; iCount++)
                            {
                                switch (iCount)
                                {
                                    case 0:
                                        normalMarket = Constants.ExtraMarketType4ENT;
                                        normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType4ENT;

                                        break;

                                    case 1:
                                        normalMarket = Constants.ExtraMarketType4R;
                                        normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType4R;

                                        break;

                                    case 2:
                                        normalMarket = Constants.ExtraMarketType5MRG;
                                        normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType5MRG;

                                        break;

                                    case 3:
                                        normalMarket = Constants.ExtraMarketType3DF;
                                        normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType3DF;

                                        break;

                                    case 4:
                                        normalMarket = Constants.ExtraMarketType2CO;
                                        normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType2CO;

                                        break;
                                }

                                // If no status is Active, the loop runs all five passes and
                                // CommonKey keeps OrderInfo's default, leaving FillOrderInfo to
                                // decide whether such an order is acceptable.
                                if (normalMarket == TradeStatus.Active)
                                {
                                    orderInfo.CommonKey = normalMarketCaption;
                                    orderInfo.OrderType = orderType;
                                    orderInfo.OrderTradeType = orderTradeType;

                                    break;
                                }
                            }

                            orderInfo.NewOrderStatus = newOrderStatus;

                            // Same gate as the row-based path; on false the user gets message 3
                            // and no window.
                            if (MarketWatchUtil.FillOrderInfo(this.trdobj, orderInfo))
                            {
                                prepareOrderWindow(orderInfo);
                                TerminalSession.Instance.UpdateTitleBar(BktOrderMktWatchCaption.TradeRecovery);
                                ensureExistOrderWindow(orderInfo);

                                this.trdobj.expClicked = false;
                                this.trdobj.lastExpandedOrderType = OrderType.Buy;
                                OrderResultUtility.AppendResult(this.trdobj, orderInfo);

                                // Unlike the row-based path, only Buy, Sell and RbBuy consult the
                                // UID here, so Cover, Release and RbSell keep the plain
                                // TradeRecovery caption.
                                switch (orderType)
                                {
                                    case (OrderType.Buy):
                                    case (OrderType.Sell):
                                    case (OrderType.RbBuy):
                                        // Same precedence as above: BuyRequest gives message 1,
                                        // SellRequest gives message 2, and neither or null gives
                                        // no status text.
                                        var messageUID = DownloadedResponseCache.GetInstance().GetOrderUID();
                                        if (messageUID != null)
                                        {
                                            if (!(messageUID.Contains(BktOrderMktWatchCaption.BuyRequest)))
                                            {
                                                if ((messageUID.Contains(BktOrderMktWatchCaption.SellRequest)))
                                                {
                                                    TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                        BktOrderMktWatchCaption.TradeRecovery, 
                                                        orderType.ToString() + tradeRecoveryErrorMsg2);
                                                }
                                            }
                                            else
                                            {
                                                TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                    BktOrderMktWatchCaption.TradeRecovery, 
                                                    orderType.ToString() + tradeRecoveryErrorMsg1);
                                            }
                                        }

                                        break;
                                }

                                // This fallback notifies without the IsPreOrder call that the
                                // row-based path makes first.
                                TradeRecoveryUtil.NotifyNewOrderStatus(this.trdobj);
                            }
                            else
                            {
                                var result = MsgBox.Show(tradeRecoveryErrorMsg3,
                                    tradeRecoveryTitleBarMsg, MsgBox.MessageBoxButton.OK,
                                    MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.CancelButton);
                            }
                        }
                    }
                    else
                    {
                        // Shown for every request while the trader is disconnected, whichever
                        // market-watch state applies.
                        var result = MsgBox.Show(tradeRecoveryErrorMsg4, tradeRecoveryTitleBarMsg,
                            MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.CancelButton);
                    }
                }
                else
                {
                    // The next line reads IsUnlockSucces immediately, so the unlock outcome must
                    // already be recorded by the time ShowGretaiLockWindow returns.
                    ShowGretaiLockWindow(tradeRecoveryErrorMsg5);

                    // A failed unlock returns here and skips the reset at the end, but the flag is
                    // already false in that case. The block that follows is just a scope and runs
                    // only after a successful unlock.
                    if (!TerminalSession.Instance.IsUnlockSucces) return;
                    {
                        // Replays the unlocked flow. Unlike it, the row-based path here does not
                        // screen out 4ENT and 4R rows by HelperCode, and only Buy, Sell and RbBuy
                        // consult the cached UID.
                        if ((TraderLibraryUtil.IsTraderConnected()))
                        {
                            if (Constants.LastFocusedMarketWatch != 0)
                            {
                                if (HelperMethod.extractMarketWatchWindowFromDictionary(this).DicMarketWatchCollection
                                        .Count > 0)
                                {
                                    if (Constants.LastFocusedMarketWatch != 0)
                                    {
                                        OrderInfo orderInfo = null;

                                        // As in the unlocked path, a negative focused key falls
                                        // through to an empty OrderInfo instead of a dictionary
                                        // lookup.
                                        if (Constants.LastFocusedMarketWatch > 0)
                                        {
                                            // A focused key that is absent from the collection
                                            // throws here; the exception is logged and the unlock
                                            // flag is not cleared.
                                            orderInfo = HelperMethod.returnOrderInfoFromMktWatchObj(
                                                HelperMethod.extractMarketWatchWindowFromDictionary(this)
                                                    .DicMarketWatchCollection[Constants.LastFocusedMarketWatch],
                                                orderType, orderTradeType);
                                        }
                                        else
                                        {
                                            orderInfo =
                                                new OrderInfo();
                                        }

                                        // The caller's status again overrides whatever
                                        // returnOrderInfoFromMktWatchObj set.
                                        orderInfo.NewOrderStatus = newOrderStatus;

                                        if (MarketWatchUtil.FillOrderInfo(this.trdobj, orderInfo))
                                        {
                                            prepareOrderWindow(orderInfo);
                                            TerminalSession.Instance.UpdateTitleBar(BktOrderMktWatchCaption.TradeRecovery);
                                            ensureExistOrderWindow(orderInfo);

                                            this.trdobj.expClicked = false;
                                            this.trdobj.lastExpandedOrderType = OrderType.Buy;
                                            OrderResultUtility.AppendResult(this.trdobj, orderInfo);

                                            // Three order types here versus six in the unlocked
                                            // row-based path.
                                            switch (orderType)
                                            {
                                                case (OrderType.Buy):
                                                case (OrderType.Sell):
                                                case (OrderType.RbBuy):
                                                    // BuyRequest is checked first, so it takes
                                                    // precedence over SellRequest; a null UID leaves the
                                                    // title bar unchanged.
                                                    var messageUID = DownloadedResponseCache.GetInstance().GetOrderUID();
                                                    if (messageUID != null)
                                                    {
                                                        if (!(messageUID.Contains(BktOrderMktWatchCaption.BuyRequest)))
                                                        {
                                                            if ((messageUID.Contains(
                                                                BktOrderMktWatchCaption.SellRequest)))
                                                            {
                                                                TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                                    BktOrderMktWatchCaption.TradeRecovery, 
                                                                    orderType.ToString() + tradeRecoveryErrorMsg2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                                BktOrderMktWatchCaption.TradeRecovery, 
                                                                orderType.ToString() + tradeRecoveryErrorMsg1);
                                                        }
                                                    }

                                                    break;
                                            }

                                            // Called with the TradeRecovery caption and true
                                            // before the notification, matching the unlocked
                                            // row-based path.
                                            bool isPreorder = TerminalSession.Instance.IsPreOrder(
                                                BktOrderMktWatchCaption.TradeRecovery, true);
                                            TradeRecoveryUtil.NotifyNewOrderStatus(this.trdobj);
                                        }
                                        else
                                        {
                                            // Shown when FillOrderInfo rejects the order after a
                                            // successful unlock; no window opens.
                                            var result = MsgBox.Show(tradeRecoveryErrorMsg3,
                                                tradeRecoveryTitleBarMsg, MsgBox.MessageBoxButton.OK,
                                                MsgBox.MessageBoxIcon.Information,
                                                MsgBox.SetButtonFocus.CancelButton);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Fallback after unlock, built the same way as the unlocked
                                // fallback; unlike that one, it also calls IsPreOrder before
                                // notifying.
                                OrderInfo orderInfo = null;

                                orderInfo =
                                    new OrderInfo();

                                orderInfo.OrderType = orderType;
                                orderInfo.OrderTradeType = orderTradeType;

                                // The same global flag check applies: while IsOrdTypeRb is set,
                                // SquareOffType is "AND".
                                if (Constants.IsOrdTypeRb)
                                {
                                    orderInfo.SquareOffType = "AND";
                                }

                                TradeStatus normalMarket = TradeStatus.Undefined;
                                string normalMarketCaption = string.Empty;

                                // The same five statuses are probed in the same priority order,
                                // and the first Active one sets CommonKey. For example, if only
                                // 2CO is Active, all five passes run and the 2CO caption is used.
                                for (int iCount = 0; iCount < 5; iCount++)
                                {
                                    switch (iCount)
                                    {
                                        case 0:
                                            normalMarket = Constants.ExtraMarketType4ENT;
                                            normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType4ENT;

                                            break;

                                        case 1:
                                            normalMarket = Constants.ExtraMarketType4R;
                                            normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType4R;

                                            break;

                                        case 2:
                                            normalMarket = Constants.ExtraMarketType5MRG;
                                            normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType5MRG;

                                            break;

                                        case 3:
                                            normalMarket = Constants.ExtraMarketType3DF;
                                            normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType3DF;

                                            break;

                                        case 4:
                                            normalMarket = Constants.ExtraMarketType2CO;
                                            normalMarketCaption = BktOrderMktWatchCaption.ExtraMarketType2CO;

                                            break;
                                    }

                                    if (normalMarket == TradeStatus.Active)
                                    {
                                        orderInfo.CommonKey = normalMarketCaption;
                                        orderInfo.OrderType = orderType;
                                        orderInfo.OrderTradeType = orderTradeType;

                                        break;
                                    }
                                }

                                orderInfo.NewOrderStatus = newOrderStatus;

                                // FillOrderInfo again decides whether anything is shown.
                                if (MarketWatchUtil.FillOrderInfo(this.trdobj, orderInfo))
                                {
                                    prepareOrderWindow(orderInfo);
                                    TerminalSession.Instance.UpdateTitleBar(BktOrderMktWatchCaption.TradeRecovery);
                                    ensureExistOrderWindow(orderInfo);

                                    this.trdobj.expClicked = false;
                                    this.trdobj.lastExpandedOrderType = OrderType.Buy;
                                    OrderResultUtility.AppendResult(this.trdobj, orderInfo);

                                    // Only Buy, Sell and RbBuy take the UID-based status text.
                                    switch (orderType)
                                    {
                                        case (OrderType.Buy):
                                        case (OrderType.Sell):
                                        case (OrderType.RbBuy):
                                            // Message 1 for a BuyRequest UID, message 2 for a
                                            // SellRequest UID; otherwise no status text.
                                            var messageUID = DownloadedResponseCache.GetInstance().GetOrderUID();
                                            if (messageUID != null)
                                            {
                                                if (!(messageUID.Contains(BktOrderMktWatchCaption.BuyRequest)))
                                                {
                                                    if ((messageUID.Contains(BktOrderMktWatchCaption.SellRequest)))
                                                    {
                                                        TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                            BktOrderMktWatchCaption.TradeRecovery, 
                                                            orderType.ToString() + tradeRecoveryErrorMsg2);
                                                    }
                                                }
                                                else
                                                {
                                                    TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                        BktOrderMktWatchCaption.TradeRecovery, 
                                                        orderType.ToString() + tradeRecoveryErrorMsg1);
                                                }
                                            }

                                            break;
                                    }

                                    // Runs before the notification, so IsPreOrder sees the title
                                    // bar already set by the steps above.
                                    bool isPreorder = TerminalSession.Instance.IsPreOrder(
                                        BktOrderMktWatchCaption.TradeRecovery, true);
                                    TradeRecoveryUtil.NotifyNewOrderStatus(this.trdobj);
                                }
                                else
                                {
                                    var result = MsgBox.Show(tradeRecoveryErrorMsg3,
                                        tradeRecoveryTitleBarMsg, MsgBox.MessageBoxButton.OK,
                                        MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.CancelButton);
                                }
                            }
                        }
                        else
                        {
                            // Shown when the unlock succeeded but the trader is disconnected.
                            var result = MsgBox.Show(tradeRecoveryErrorMsg4, tradeRecoveryTitleBarMsg,
                                MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.CancelButton);
                        }
                    }

                    // Clears the unlock flag so the next locked request has to unlock again. It
                    // runs whichever inner branch was taken, including ones that only showed a
                    // message.
                    TerminalSession.Instance.IsUnlockSucces = false;
                }
            }
            catch (Exception exc)
            {
                // Any exception from the lookups, helpers or window calls is logged here and the
                // method returns normally.
                GlobalRecorder.GetGlobalRecorderInstance().WriteException(exc);
            }
        }

        /// <summary>
        /// Same flow as ShowBktOrderWindow, but driven by the market-watch row passed in, so the
        /// focused-watch checks and the status fallback do not apply. Unlike ShowBktOrderWindow, a
        /// false FillOrderInfo result here shows no message.
        /// </summary>
        public void ShowBktOrderWindowMarketWatchItem(OrderType orderType, OrderTradeType orderTradeType,
            NewOrderStatus newOrderStatus, MarketWatchItem mktItem)
        {
            try
            {
                // Declared once and shared by the unlocked and the unlocked-after-prompt branches.
                OrderInfo orderInfo = null;

                if (!Constants.IsTerminalLocked)
                {
                    if ((TraderLibraryUtil.IsTraderConnected()))
                    {
                        // For trade types outside the range ReturnOrderInfoFromMktWatchItem
                        // accepts, this is an OrderInfo with nothing copied from mktItem, and
                        // FillOrderInfo receives it anyway.
                        orderInfo = ReturnOrderInfoFromMktWatchItem(orderType, orderTradeType,
                            mktItem);
                        // The caller's status replaces the ExpandedFast value that GTD orders get
                        // from ReturnOrderInfoFromMktWatchItem.
                        orderInfo.NewOrderStatus = newOrderStatus;

                        // There is no else branch: when FillOrderInfo returns false, the call ends
                        // without a window or a message.
                        if (MarketWatchUtil.FillOrderInfo(this.trdobj, orderInfo))
                        {
                            prepareOrderWindow(orderInfo);
                            // The title bar is set after the window is prepared and before
                            // ensureExistOrderWindow, the same order as the focused-watch path.
                            TerminalSession.Instance.UpdateTitleBar(BktOrderMktWatchCaption.TradeRecovery);
                            ensureExistOrderWindow(orderInfo);

                            // Resets trdobj's expansion state exactly as the other paths do, with
                            // Buy recorded whatever orderType is.
                            this.trdobj.expClicked = false;
                            this.trdobj.lastExpandedOrderType = OrderType.Buy;
                            OrderResultUtility.AppendResult(this.trdobj, orderInfo);

                            // All six order types consult the cached UID here, in both the
                            // unlocked and the unlock-prompt branch.
                            switch (orderType)
                            {
                                case (OrderType.Buy):
                                case (OrderType.Sell):
                                case (OrderType.Cover):
                                case (OrderType.Release):
                                case (OrderType.RbBuy):
                                case (OrderType.RbSell):
                                    // The BuyRequest caption takes precedence; a UID with only
                                    // SellRequest gets message 2, and anything else leaves the
                                    // title bar as it is.
                                    var messageUID = DownloadedResponseCache.GetInstance().GetOrderUID();
                                    if (messageUID != null)
                                    {
                                        if (!(messageUID.Contains(BktOrderMktWatchCaption.BuyRequest)))
                                        {
                                            if ((messageUID.Contains(BktOrderMktWatchCaption.SellRequest)))
                                            {
                                                TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                    BktOrderMktWatchCaption.TradeRecovery, 
                                                    orderType.ToString() + tradeRecoveryErrorMsg2);
                                            }
                                        }
                                        else
                                        {
                                            TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                BktOrderMktWatchCaption.TradeRecovery, 
                                                orderType.ToString() + tradeRecoveryErrorMsg1);
                                        }
                                    }

                                    break;
                            }

                            // Runs for every successfully filled order in this method, before the
                            // notification.
                            bool isPreorder =
                                TerminalSession.Instance.IsPreOrder(BktOrderMktWatchCaption.TradeRecovery, true);
                            TradeRecoveryUtil.NotifyNewOrderStatus(this.trdobj);
                        }
                    }
                    else
                    {
                        // Disconnected traders get message 4 and no OrderInfo is built.
                        var result = MsgBox.Show(tradeRecoveryErrorMsg4, tradeRecoveryTitleBarMsg,
                            MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.CancelButton);
                    }
                }
                else
                {
                    // As in ShowBktOrderWindow, the unlock result must be recorded by the time
                    // this call returns, because the next line reads it.
                    ShowGretaiLockWindow(tradeRecoveryErrorMsg5);

                    // Returns early on a failed unlock; the flag is already false, so skipping the
                    // reset below changes nothing.
                    if (!TerminalSession.Instance.IsUnlockSucces) return;
                    {
                        if ((TraderLibraryUtil.IsTraderConnected()))
                        {
                            // Rebuilds the order from the same mktItem once the unlock has
                            // succeeded.
                            orderInfo = ReturnOrderInfoFromMktWatchItem(orderType, orderTradeType,
                            mktItem);
                            orderInfo.NewOrderStatus = newOrderStatus;

                            // As in the unlocked branch, a false result here ends silently.
                            if (MarketWatchUtil.FillOrderInfo(this.trdobj, orderInfo))
                            {
                                prepareOrderWindow(orderInfo);
                                TerminalSession.Instance.UpdateTitleBar(BktOrderMktWatchCaption.TradeRecovery);
                                ensureExistOrderWindow(orderInfo);

                                this.trdobj.expClicked = false;
                                this.trdobj.lastExpandedOrderType = OrderType.Buy;
                                OrderResultUtility.AppendResult(this.trdobj, orderInfo);

                                // The six order types match the unlocked branch of this method.
                                switch (orderType)
                                {
                                    case (OrderType.Buy):
                                    case (OrderType.Sell):
                                    case (OrderType.Cover):
                                    case (OrderType.Release):
                                    case (OrderType.RbBuy):
                                    case (OrderType.RbSell):
                                        // Message 1 for a UID containing BuyRequest, message 2 for
                                        // one containing only SellRequest; a null UID adds no
                                        // status.
                                        var messageUID = DownloadedResponseCache.GetInstance().GetOrderUID();
                                        if (messageUID != null)
                                        {
                                            if (!(messageUID.Contains(BktOrderMktWatchCaption.BuyRequest)))
                                            {
                                                if ((messageUID.Contains(BktOrderMktWatchCaption.SellRequest)))
                                                {
                                                    TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                        BktOrderMktWatchCaption.TradeRecovery, 
                                                        orderType.ToString() + tradeRecoveryErrorMsg2);
                                                }
                                            }
                                            else
                                            {
                                                TerminalSession.Instance.UpdateTitleBarNewStatus(
                                                    BktOrderMktWatchCaption.TradeRecovery, 
                                                    orderType.ToString() + tradeRecoveryErrorMsg1);
                                            }
                                        }

                                        break;
                                }

                                // Runs before the notification, matching the unlocked branch.
                                bool isPreorder = TerminalSession.Instance.IsPreOrder(
                                    BktOrderMktWatchCaption.TradeRecovery, true);
                                TradeRecoveryUtil.NotifyNewOrderStatus(this.trdobj);
                            }
                        }
                        else
                        {
                            // Shown when the unlock succeeded but the trader is disconnected.
                            var result = MsgBox.Show(tradeRecoveryErrorMsg4,
                                tradeRecoveryTitleBarMsg, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information,
                                MsgBox.SetButtonFocus.CancelButton);
                        }
                    }

                    // Clears the unlock flag so a later locked request must unlock again.
                    TerminalSession.Instance.IsUnlockSucces = false;
                }
            }
            catch (Exception exc)
            {
                // Exceptions, including those from a null mktItem on the window steps, are logged
                // and not rethrown.
                GlobalRecorder.GetGlobalRecorderInstance().WriteException(exc);
            }
        }

        #endregion
    }
}
