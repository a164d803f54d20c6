using System;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFMarketWatch;
using CustomMessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        /// <summary>
        /// Opens the order-entry window. When the terminal is unlocked, the window is filled from
        /// the focused market-watch row, or from a default order on the first open exchange when no
        /// watch has focus. When the terminal is locked, it acts only right after a successful
        /// unlock. Errors are logged and never propagated.
        /// </summary>
        [Modifications("2014-01-06", "Check condition for cash segment clearIgnite Msg window", "2.4.0.7"), ]
        public void ShowOrderWindow(Constants.OrderType orderType, Constants.OrderTradeType orderTradeType, Constants.NewOrderStatus Ignite)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (TradeTigerClient.ValidationHelper.IsValidateAccount())
                    {
                        if (!String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                        {
                            if (lstMarketwatch.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                            {
                                OrderInfo order = TradeTigerClient.UiHelper.GetNewOrderWindowData(lstMarketwatch[Constants.LastFocusedMarketWatch], orderType, orderTradeType, Ignite);
                                // A null order means the focused row could not produce order data.
                                // The user is told and nothing is opened.
                                if (order == null)
                                {
                                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                    return;
                                }
                                else
                                {
                                    if (!TradeTigerClient.BusinessHelper.IsValidOrderInfo(order))
                                        return;
                                }

                                // The client id is always taken from the Equity segment of the
                                // selected account, even when the order is on another segment.
                                order.CustomerID = TradeTigerClient.OrdersHelper.GetClientId(MainWindow.Reference.SelectedAccount, Constants.SegmentType.Equity);

                                if (TradeTigerClient.PlaceOrderHelper.IsValidToPlaceOrder(this, order))
                                {
                                    // The token is added before the tool window is created. The
                                    // update preparation then runs against the new token.
                                    this.AddNewToken(order);
                                    MainWindow.Reference.CreateToolWindow(LanguageManager.GetLocalStringValue(19691));
                                    this.OrderUpdatePreprationAfterCreatinToken(order);
                                    this.expClicked = false;
                                    // The remembered last order type is reset to Market whatever
                                    // orderType was requested.
                                    TradeTigerClient.PlaceOrderHelper.SetLastOrderType(this, Constants.OrderType.Market);
                                    TradeTigerClient.PlaceOrderHelper.SetPnL(this, order);
                                    // Only these six order types get the trade-status suffix on
                                    // the window text. Any other type opens the window without it.
                                    switch (orderType)
                                    {
                                        case Constants.OrderType.Market:
                                        case Constants.OrderType.Limit:
                                        case Constants.OrderType.StopLoss:
                                        case Constants.OrderType.MarketOnOpen:
                                        case Constants.OrderType.MarketOnClose:
                                        case Constants.OrderType.LimitOnOpen:
                                            string tradeStatus = TradeHelper.GetTradeStatusValue();
                                            if (tradeStatus == LanguageManager.GetLocalStringValue(13950))
                                            {
                                                MainWindow.Reference.SetStaticText(LanguageManager.GetLocalStringValue(19691), orderType.ToString() + LanguageManager.GetLocalStringValue(19702));
                                            }
                                            else if (tradeStatus == LanguageManager.GetLocalStringValue(19682))
                                            {
                                                MainWindow.Reference.SetStaticText(LanguageManager.GetLocalStringValue(19691), orderType.ToString() + LanguageManager.GetLocalStringValue(19751));
                                            }
                                            break;
                                    }

                                    bool _isActiveTool = MainWindow.Reference.SetActiveToolWindow(LanguageManager.GetLocalStringValue(19691), true);
                                    TradeTigerClient.PlaceOrderHelper.SetOrderPrice(this);
                                }
                                else
                                {
                                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19764), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                }
                            }
                        }
                        else
                        {
                            // With no focused market watch, a default order is built and its
                            // exchange is chosen from whichever exchange is open.
                            OrderInfo order = TradeTigerClient.UiHelper.CreateNewOrder();
                            order.OrderType = orderType;
                            order.OrderTradeType = orderTradeType;
                            if (Constants.IsOrdTypeRb)
                            {
                                order.OrderTypeName = LanguageManager.GetLocalStringValue(19920);
                            }

                            // Tries the primary exchange first (i = 0) and then the secondary (i =
                            // 1). The first one reported Open becomes the order's exchange. If
                            // neither is open, ExchangeName stays as CreateNewOrder left it, and
                            // IsValidOrderInfo below decides.
                            for (int i = 0; i < 2; i++)
                            {
                                Constants.TradeStatus exchangeStatus;
                                string exchangeName;
                                if (i == 0)
                                {
                                    exchangeStatus = TradeHelper.GetPrimaryExchangeStatus();
                                    exchangeName = LanguageManager.GetLocalStringValue(13543);
                                }
                                else
                                {
                                    exchangeStatus = TradeHelper.GetSecondaryExchangeStatus();
                                    exchangeName = LanguageManager.GetLocalStringValue(13550);
                                }
                                if (exchangeStatus == Constants.TradeStatus.Open)
                                {
                                    order.ExchangeName = exchangeName;
                                    order.OrderType = orderType;
                                    order.OrderTradeType = orderTradeType;
                                    break;
                                }
                            }

                            order.NewOrderStatus = Constants.NewOrderStatus.Default;
                            if (!TradeTigerClient.BusinessHelper.IsValidOrderInfo(order))
                                return;

                            order.CustomerID = TradeTigerClient.OrdersHelper.GetClientId(MainWindow.Reference.SelectedAccount, Constants.SegmentType.Equity);

                            if (TradeTigerClient.PlaceOrderHelper.IsValidToPlaceOrder(this, order))
                            {
                                this.AddNewToken(order);
                                MainWindow.Reference.CreateToolWindow(LanguageManager.GetLocalStringValue(19691));
                                this.OrderUpdatePreprationAfterCreatinToken(order);
                                this.expClicked = false;
                                TradeTigerClient.PlaceOrderHelper.SetLastOrderType(this, Constants.OrderType.Market);
                                TradeTigerClient.PlaceOrderHelper.SetPnL(this, order);
                                // On this path and in the unlock path, only Market, Limit and
                                // MarketOnClose get the status suffix.
                                if (orderType == Constants.OrderType.Market || orderType == Constants.OrderType.Limit || orderType == Constants.OrderType.MarketOnClose)
                                {
                                    string tradeStatus = TradeHelper.GetTradeStatusValue();
                                    if (tradeStatus == LanguageManager.GetLocalStringValue(13950))
                                    {
                                        MainWindow.Reference.SetStaticText(LanguageManager.GetLocalStringValue(19691), orderType.ToString() + LanguageManager.GetLocalStringValue(19702));
                                    }
                                    else if (tradeStatus == LanguageManager.GetLocalStringValue(19682))
                                    {
                                        MainWindow.Reference.SetStaticText(LanguageManager.GetLocalStringValue(19691), orderType.ToString() + LanguageManager.GetLocalStringValue(19751));
                                    }
                                }
                            }
                            else
                            {
                                CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19764), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                MessageBoxIcon.Information, SetButtonFocus.None);
                            }
                        }
                    }
                    else
                    {
                        CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                      MessageBoxIcon.Information, SetButtonFocus.None);
                    }
                }
                else
                {
                    GeneralEvents.Reference.WriteLog(LanguageManager.GetLocalStringValue(10787));
                    //UnLocked succesfully
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        if (TradeTigerClient.ValidationHelper.IsValidateAccount())
                        {
                            if (!String.IsNullOrEmpty(Constants.LastFocusedMarketWatch) && (lstMarketwatch.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch)))
                            {
                                OrderInfo order = null;

                                if (!String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                                {
                                    order = TradeTigerClient.UiHelper.GetNewOrderWindowData(lstMarketwatch[Constants.LastFocusedMarketWatch], orderType, orderTradeType, Ignite);

                                    if (order == null)
                                    {
                                        CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                        MessageBoxIcon.Information, SetButtonFocus.None);
                                    }
                                    else
                                    {
                                        if (!TradeTigerClient.BusinessHelper.IsValidOrderInfo(order))
                                            return;
                                    }
                                }
                                else
                                {
                                    order = TradeTigerClient.UiHelper.CreateNewOrder();
                                }

                                if (TradeTigerClient.PlaceOrderHelper.IsValidToPlaceOrder(this, order))
                                {
                                    this.AddNewToken(order);
                                    MainWindow.Reference.CreateToolWindow(LanguageManager.GetLocalStringValue(19691));
                                    this.OrderUpdatePreprationAfterCreatinToken(order);
                                    this.expClicked = false;
                                    TradeTigerClient.PlaceOrderHelper.SetLastOrderType(this, Constants.OrderType.Market);
                                    TradeTigerClient.PlaceOrderHelper.SetPnL(this, order);

                                    if (orderType == Constants.OrderType.Market || orderType == Constants.OrderType.Limit || orderType == Constants.OrderType.MarketOnClose)
                                    {
                                        string tradeStatus = TradeHelper.GetTradeStatusValue();
                                        if (tradeStatus == LanguageManager.GetLocalStringValue(13950))
                                        {
                                            MainWindow.Reference.SetStaticText(LanguageManager.GetLocalStringValue(19691), orderType.ToString() + LanguageManager.GetLocalStringValue(19702));
                                        }
                                        else if (tradeStatus == LanguageManager.GetLocalStringValue(19682))
                                        {
                                            MainWindow.Reference.SetStaticText(LanguageManager.GetLocalStringValue(19691), orderType.ToString() + LanguageManager.GetLocalStringValue(19751));
                                        }
                                    }

                                    bool _isActiveTool = MainWindow.Reference.SetActiveToolWindow(LanguageManager.GetLocalStringValue(19691), true);
                                    TradeTigerClient.PlaceOrderHelper.SetOrderPrice(this);
                                }
                                else
                                {
                                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19764), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                }
                            }
                        }
                        else
                        {
                            CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                            MessageBoxIcon.Information, SetButtonFocus.None);
                        }
                        // The unlock flag is consumed by one call. The next call while the
                        // terminal is still locked does nothing until another unlock sets it
                        // again.
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogError(ex);
            }
        }

        /// <summary>
        /// Returns true only for a non-null order whose exchange is enabled and whose scrip token,
        /// if present, is known for that exchange. Any failure after the row check shows one
        /// message.
        /// </summary>
        public bool IsValidPlaceOrder(IOrder order, int rowId = 0)
        {
            try
            {
                // A null order is rejected without showing a message.
                if (order == null)
                {
                    return false;
                }

                // The row-level check comes first, so its failure returns before the exchange
                // lists are loaded.
                if (!TradeTigerClient.BusinessHelper.IsValidToPlaceOrder(MainWindow.Reference, rowId))
                    return false;

                bool _result = true;

                // The exchange list is loaded on first use. If the enabled/disabled lookup throws,
                // the error is only logged and validation goes on with whatever LoadExchangeSeg
                // filled in. If the list is still empty, IsValidExchange decides.
                if (Constants.lstExchange.Count == 0)
                {
                    TradeTigerClient.BusinessHelper.LoadExchangeSeg();
                    try
                    {
                        TradeTigerClient.BusinessHelper.GetExchangeEnabledDisabled();
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.GetInstance().LogError(ex);
                    }
                }

                _result = TradeTigerClient.BusinessHelper.IsValidExchange(Constants.lstExchange, TradeTigerClient.OrdersHelper.GetOrderExchange(order));

                if (_result)
                {
                    // An empty scrip token counts as valid and skips the per-exchange lookup. A
                    // non-empty token starts as invalid and passes only if it is found in that
                    // exchange's list. An exchange with no case below (MCX other than
                    // MCXFO/MCXCURR, NCDEX other than NCDEXFO, BFX) keeps false, so the order is
                    // rejected.
                    _result = String.IsNullOrEmpty(TradeTigerClient.OrdersHelper.GetScripToken(order));
                    if (!_result)
                    {
                        switch (TradeTigerClient.OrdersHelper.GetOrderExchange(order))
                        {
                            case Exchange.BSE:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstBSE, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.BSEFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstBSEFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.MCXFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstMCXFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.MCXCURR:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstMCXCURR, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NCDEXFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNCDEXFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NSE:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNSE, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NSECUR:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNSECUR, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                            case Exchange.NSEFO:
                                _result = TradeTigerClient.BusinessHelper.IsValidInList(Constants.lstNSEFO, TradeTigerClient.OrdersHelper.GetScripToken(order));
                                break;
                        }
                    }
                }
                // Both an unknown exchange and a token missing from its exchange list end in the
                // same message.
                if (!_result)
                {
                    CustomMessageBoxResult _messageReuslt = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20131), Constants.MessageBoxCaption, MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as "cannot place".
                ErrorLogger.GetInstance().LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks that the client window is available, the terminal is usable, a session exists
        /// and, for rowId 0, the account is valid.
        /// </summary>
        public bool CanProcessOrder(int rowId = 0)
        {
            try
            {

                // If the client window check fails, the method returns false without any message.
                if (TradeTigerClient.WindowsHelper.IsTradeTigerClientWindowOpenNotOpen(this) == false)
                    return false;

                // A locked terminal is logged on every call. Processing goes on only if an unlock
                // has succeeded. The flag is not cleared here.
                if (Constants.IsTerminalLocked)
                {
                    GeneralEvents.Reference.WriteLog(LanguageManager.GetLocalStringValue(10787));
                    if (!MainWindow.Reference.IsUnlockSucces)
                        return false;
                }

                // A session id of zero blocks any order processing and shows a message.
                if (!(Constants.SessionID != 0))
                {
                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20363), LanguageManager.GetLocalStringValue(20422), MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return false;
                }
                // The account is checked only when rowId is 0. Calls for a specific row skip this
                // check.
                if (rowId == 0)
                {
                    if (!TradeTigerClient.ValidationHelper.IsValidateAccount())
                    {
                        CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                        MessageBoxIcon.Information, SetButtonFocus.None);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogError(ex);
                // Any exception is logged and treated as "cannot process".
                return false;
            }
        }

        /// <summary>
        /// Builds an order from the focused market-watch row or from exchange defaults, applies
        /// buy/sell, SAM and product rules, and opens it in the order window.
        /// </summary>
        public void MarketWatchOrder(AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, bool IsIgnite = false, bool isSAM = false, bool isMarketOrder = false)
        {
            try
            {
                if (!TradeTigerClient.ValidationHelper.IsValidTradeTigerClient(this))
                    return;

                if (!TradeTigerClient.ValidationHelper.IsValidateAccount())
                {
                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return;
                }
                IOrder order = null;
                Tick token = null;
                IPlan plan = null;
                // Builds the order from the selected row of the focused market watch. If no watch
                // is focused, a default order is built from the first selected segment instead.
                if (lstMarketwatch.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                {
                    if (lstMarketwatch.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                    {
                        if (IsIgnite == true)
                        {
                            MarketWatchItem objMarketWatchItem = TradeTigerClient.RowDetails.GetSelectedRow(lstMarketwatch[Constants.LastFocusedMarketWatch]);
                            Exchange selectedExchange;
                            // A row without an exchange falls back to the first selected segment.
                            // If no exchanges are loaded at all, the method returns with no
                            // message.
                            if (String.IsNullOrEmpty(objMarketWatchItem.Exchange))
                            {
                                if (Constants.lstExchange.Count > 0)
                                {
                                    selectedExchange = TradeTigerClient.ExchangeHelper.GetExchangeForSelectedSegments(Constants.lstExchange, 0);
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                selectedExchange = TradeTigerClient.EnumsHelper.GetTradeTigerClientEnumsExchange(objMarketWatchItem.Exchange);
                            }
                            // Ignite plans are offered only for NSE and BSE. Any other exchange
                            // shows a message and stops.
                            switch (selectedExchange)
                            {
                                case Exchange.NSE:
                                case Exchange.BSE: plan = TradeTigerClient.HandlingOrderPlan.GetAllowedOrderPlan(TradeManager.GetInstance(), selectedExchange);
                                    break;
                                default:
                                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                    return;
                            }
                            // With no allowed plan, the user is asked whether to create one.
                            // NotSet or False aborts. Any other answer continues with a null plan.
                            if (plan == null)
                            {
                                PlanWindow planWindow = TradeTigerClient.HandlingOrderPlan.GetPlanCreationAction(selectedExchange, null);
                                switch (planWindow)
                                {
                                    case PlanWindow.NotSet:
                                    case PlanWindow.False:
                                        return;
                                }
                            }

                        }
                        order = TradeTigerClient.HandlingMarketWatchByRefactor.GetGeneratedOrderByRefactor(lstMarketwatch[Constants.LastFocusedMarketWatch],
                                        advOrderType, buySellType, plan, productType, ref token);
                    }
                }
                else
                {
                    // If no exchange is loaded and no watch is focused, order stays null and
                    // nothing is shown.
                    if (Constants.lstExchange.Count > 0)
                    {
                        if (IsIgnite == true)
                        {
                            Exchange selectedExchange = TradeTigerClient.ExchangeHelper.GetExchangeForSelectedSegments(Constants.lstExchange, 0);
                            switch (selectedExchange)
                            {
                                case Exchange.NSE:
                                case Exchange.BSE:
                                    plan = TradeTigerClient.HandlingOrderPlan.GetAllowedOrderPlan(TradeManager.GetInstance(), TradeTigerClient.ExchangeHelper.GetExchangeForSelectedSegments(Constants.lstExchange, 0));
                                    break;
                                default:
                                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                    return;
                            }

                            if (plan == null)
                            {
                                PlanWindow planWindow = TradeTigerClient.HandlingOrderPlan.GetPlanCreationAction(TradeTigerClient.ExchangeHelper.GetExchangeForSelectedSegments(Constants.lstExchange, 0), null);
                                switch (planWindow)
                                {
                                    case PlanWindow.NotSet:
                                    case PlanWindow.False:
                                        return;
                                    // Confirming plan creation builds an SL_Limit Normal order
                                    // with no plan, regardless of the advOrderType passed in.
                                    case PlanWindow.True:
                                        order = TradeTigerClient.HandlingMarketWatchByRefactor.GetNormalOrderByRefactor(TradeTigerClient.ExchangeHelper.GetExchangeForSelectedSegments(Constants.lstExchange, 0),
                                            AdvOrderType.SL_Limit, null, ProductType.Normal);
                                        break;
                                }
                            }
                            else
                            {
                                order = TradeTigerClient.HandlingMarketWatchByRefactor.GetNormalOrderByRefactor(TradeTigerClient.ExchangeHelper.GetExchangeForSelectedSegments(Constants.lstExchange, 0),
                                    advOrderType, plan, ProductType.Normal);
                            }
                        }
                        else
                        {
                            // Outside Ignite the plan is always null here.
                            order = TradeTigerClient.HandlingMarketWatchByRefactor.GetNormalOrderByRefactor(TradeTigerClient.ExchangeHelper.GetExchangeForSelectedSegments(Constants.lstExchange, 0),
                                    advOrderType, plan, ProductType.Normal);
                        }
                    }
                }
                if (order != null)
                {
                    TradeTigerClient.ProductHelper.SetMWOrderBuySell(order, buySellType);
                    TradeTigerClient.ProductHelper.SetSAMForOrderPlan(order, isSAM);
                    // For BSEFO and NSEFO stop-loss orders, both limit and market, the price is
                    // cleared and the product is forced to CarryForward, whatever productType the
                    // caller asked for. Every other exchange or order type keeps the caller's
                    // product.
                    if (TradeTigerClient.OrdersHelper.GetOrderExchange(order) == Exchange.BSEFO || TradeTigerClient.OrdersHelper.GetOrderExchange(order) == Exchange.NSEFO)
                    {
                        if (TradeTigerClient.HandlingMarketWatchByRefactor.GetOrderAdvanceType(order) == AdvOrderType.SL_Limit
                            || TradeTigerClient.HandlingMarketWatchByRefactor.GetOrderAdvanceType(order) == AdvOrderType.SL_Market)
                        {
                            TradeTigerClient.OrdersHelper.MakePriceZero(order);
                            TradeTigerClient.ProductHelper.SetMWOrderCustomProductType(order, ProductType.CarryForward);
                        }
                        else
                        {
                            TradeTigerClient.ProductHelper.SetMWOrderCustomProductType(order, productType);
                        }
                    }
                    else
                    {
                        TradeTigerClient.ProductHelper.SetMWOrderCustomProductType(order, productType);
                    }
                    PopulateOrder(order, token);
                    // The price is zeroed only after PopulateOrder has run. PopulateOrder
                    // therefore sees the order with the price it was built with, and only the
                    // order object is changed afterwards.
                    if (isMarketOrder == true)
                    {
                        TradeTigerClient.OrdersHelper.MakePriceZero(order);
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogError(ex);
            }
        }

        /// <summary>
        /// Tries a bracket/cover order from the focused market watch first. Otherwise it falls back
        /// to the plain market-watch order.
        /// </summary>
        public void MarketWatchOrder(AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, Constants.IgOrderType ignOrdType, bool IsIgnite = false, bool isSAM = false, bool isMarketOrder = false)
        {
            try
            {
                if (!TradeTigerClient.ValidationHelper.IsValidTradeTigerClient(this))
                    return;

                if (!TradeTigerClient.ValidationHelper.IsValidateAccount())
                {
                    CustomMessageBoxResult _result = ProgressMessageBox.MessageBox.ShowCustomWindow(LanguageManager.GetLocalStringValue(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return;
                }

                if (lstMarketwatch.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                {
                    // The focused watch must contain at least one item before the bracket/cover
                    // order is tried.
                    if (lstMarketwatch.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch) &&
                        lstMarketwatch[Constants.LastFocusedMarketWatch].marketWatchItems.Count > 0)
                    {
                        // The bracket/cover path runs only when GetCurrentOrderStatus returns
                        // false for the focused watch. Once taken, the method returns even when
                        // the tuple or its order is null, so nothing falls through to the plain
                        // overload.
                        if (TradeTigerClient.OrderHelper.GetCurrentOrderStatus(lstMarketwatch[Constants.LastFocusedMarketWatch]) == false)
                        {
                            Tuple<IOrder, Tick> objTuple = TradeTigerClient.HandlingMarketWatchByRefactor.GetGeneratedOrderByBOCO(lstMarketwatch[Constants.LastFocusedMarketWatch],
                                buySellType, ignOrdType, isSAM);
                            if (objTuple != null)
                            {
                                if (objTuple.Item1 != null)
                                {
                                    // SAM is set only when it is true. It is never explicitly
                                    // cleared on this path.
                                    if (isSAM == true)
                                    {
                                        TradeTigerClient.ProductHelper.SetSAMForOrderPlan(objTuple.Item1, isSAM);
                                    }
                                    if (isMarketOrder == true)
                                    {
                                        TradeTigerClient.OrdersHelper.MakePriceZero(objTuple.Item1);
                                    }
                                    PopulateOrder(objTuple.Item1, objTuple.Item2);
                                }
                            }
                            return;
                        }
                    }
                }
                // This fallback is reached when the watch is empty, unfocused, or the status check
                // is true. isMarketOrder is not passed on, so the plain overload always runs here
                // with its default of false and the price is never zeroed on this route.
                MarketWatchOrder(advOrderType, buySellType, productType, IsIgnite, isSAM);
            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogError(ex);
            }
        }
    }
}
