/*
 * Turns one leg of a two-leg order into an OrderInfo, places single or batched orders, and formats
 * single-leg order details into a text line. InitializeOrder reads the shared client list under a
 * lock to fill broker identity, or falls back to this instance's BrokerID, BrokerBranch and UserID
 * when the list is empty. It then looks up the scrip master to fill the leg's symbol and segment.
 * The OrderAction overloads pick an IOrderOld handler from the product type, place the order, pass
 * the result string to CommonFunction and write a user-tracking record per order. Every method
 * catches exceptions and hands them to LogException instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class ProcessOrder
    {
        #region private OrderInfo --> InitializeOrder
        /// <summary>
        /// Builds the order for the first or the second leg.
        /// </summary>
        /// <param name="objOrder">The two leg order.</param>
        /// <param name="OneClickTrade">1 for the first leg, otherwise the second leg.</param>
        /// <returns></returns>
        private OrderInfo InitializeOrder(Order2Leg objOrder, int OneClickTrade)
        {
            // Created before the try block, so if anything below throws, the partly filled order
            // is still returned rather than null.
            OrderInfo Order = new OrderInfo();
            #region Construct Order
            try
            {
                // Only the value 1 builds the first leg; any other value, such as 0 or 2, builds
                // the second leg from the SecondLeg fields.
                if (OneClickTrade == 1)
                {
                    #region One Click Order
                    // ClientList is shared, so it is locked while it is enumerated; a change from
                    // another thread during the foreach would otherwise make enumeration throw.
                    lock (UserInfo.ClientList)
                    {
                        if (UserInfo.ClientList.Count > 0)
                        {
                            // The loop never breaks, so when several clients share the order's
                            // BrokerCode the last match wins. When the list is non-empty but
                            // nothing matches, the broker fields keep whatever new OrderInfo gives
                            // them.
                            foreach (AdminUserInfo objUser in UserInfo.ClientList)
                            {
                                if (objUser.BrokerName == objOrder.BrokerCode.ToString())
                                {
                                    Order.BrokerID = objUser.iBrokerID;
                                    Order.BrokerName = objUser.BrokerName;
                                    Order.BrokerBranch = objUser.BranchID;//branchid
                                    Order.UserID = objUser.vUserID.ToString();
                                    Order.RMSOpLydRecPath = "";
                                }
                            }
                        }
                        else
                        {
                            // With no clients loaded, broker identity comes from this instance's
                            // BrokerID, BrokerBranch and UserID members. The broker name is always
                            // Constants.RMSBroker.
                            Order.BrokerID = utils.BrokerID(Constants.RMSBroker.ToString(), BrokerID, Constants.RMSDefaultBroker);
                            Order.BrokerName = Constants.RMSBroker;
                            Order.BrokerBranch = BrokerBranch; //Broker Branch ID
                            Order.UserID = UserID;
                            Order.RMSOpLydRecPath = "";
                        }
                    }

                    //Product Level Details
                    Order.MCXSegmentStatus = "";
                    Order.CurrencySegmentStatus = "";
                    Order.CashSegmentStatus = "";
                    Order.DerivativeSegmentStatus = "";
                    Order.SymbolName = "";
                    Order.Series = "";
                    Order.Validity = Constants.OrderValidity;
                    Order.OrigTradeType = Constants.OrderTradeType.NA;
                    Order.SubProduct = Constants.SubProduct.DayTrading;
                    // The leg's product type drives the switch below and, later, which branch
                    // OrderAction takes when placing the order.
                    Order.ProductType = objOrder.FirstLegProductType;
                    // An SBFlag of 1 means buy; every other value, including 0 or 2, produces a
                    // sell.
                    Order.TradeType = objOrder.FirstLegSBFlag == 1 ? Constants.OrderTradeType.BY : Constants.OrderTradeType.SL;
                    // A price of exactly zero sends a market order; any other value, negative
                    // included, sends a limit order at that price.
                    if (objOrder.FirstLegPrice == 0)
                    {
                        Order.PriceType = Constants.OrderPriceType.MKT;
                    }
                    else
                    {
                        Order.PriceType = Constants.OrderPriceType.LMT;
                    }
                    // Each case fetches the scrip master by segment name and token and writes its
                    // Symbol back into the caller's objOrder. It also sets SegmentName and
                    // ProductID. An unlisted product type matches no case, so SegmentName stays
                    // unset and the symbol is left as it was. A lookup that returns another master
                    // type throws an InvalidCastException at the cast, and that is caught below.
                    switch (Order.ProductType)
                    {
                        case "Cash":
                        // Two labels share this branch: the literal "Cash" and
                        // Constants.CashProduct. A string switch needs Constants.CashProduct to be
                        // a const, so it may not equal "Cash".
                        case Constants.CashProduct:
                            CashScripMaster objCashScrip = (CashScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.FirstLegProductType), objOrder.FirstLegScripToken.ToString());
                            objOrder.FirstLegSymbol = objCashScrip.Symbol;
                            Order.SegmentName = objOrder.FirstLegSegmentExg;
                            // Only the cash branch sets Version, and only the commodity branch
                            // sets RuleVersion. Other product types leave both fields untouched.
                            Order.Version = Constants.CF;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "Derivative":
                            DerScripMaster objDerScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.FirstLegProductType), objOrder.FirstLegScripToken.ToString());
                            objOrder.FirstLegSymbol = objDerScrip.Symbol;
                            Order.SegmentName = objOrder.FirstLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "FutCurrency":
                            DerScripMaster objFutCurrencyScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.FirstLegProductType), objOrder.FirstLegScripToken.ToString());
                            objOrder.FirstLegSymbol = objFutCurrencyScrip.Symbol;
                            Order.SegmentName = objOrder.FirstLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;

                        // Commodity and FutCommodity are cast to CommScripMaster, while
                        // OptCommodity, further down, is cast to DerScripMaster.
                        case "Commodity":
                        case "FutCommodity":
                            CommScripMaster objcommScrip = (CommScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.FirstLegProductType), objOrder.FirstLegScripToken.ToString());
                            objOrder.FirstLegSymbol = objcommScrip.Symbol;
                            Order.SegmentName = objOrder.FirstLegSegmentExg;
                            Order.RuleVersion = Constants.DayTradingCF;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "OptCurrency":
                            DerScripMaster objOptCurrencyScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.FirstLegProductType), objOrder.FirstLegScripToken.ToString());
                            objOrder.FirstLegSymbol = objOptCurrencyScrip.Symbol;
                            Order.SegmentName = objOrder.FirstLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "OptCommodity":
                            DerScripMaster objOptComScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.FirstLegProductType), objOrder.FirstLegScripToken.ToString());
                            objOrder.FirstLegSymbol = objOptComScrip.Symbol;
                            Order.SegmentName = objOrder.FirstLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                    }

                    Order.ScripCode = objOrder.FirstLegScripToken.ToString();
                    // The price passes through utils.RoundTicSize with a second argument of 2
                    // before it becomes a string. A zero price therefore goes out as the rounded
                    // zero next to the MKT price type.
                    Order.Price = utils.RoundTicSize(objOrder.FirstLegPrice, 2).ToString();
                    Order.Exchange = "";
                    Order.OrigOnlyQty = 0;
                    Order.BookName = objOrder.FirstLegBookName;
                    // These checks replace null or empty values with defaults. IP, LocationName
                    // and CliOrderPath are never assigned earlier in this method, so the checks
                    // see whatever OrderInfo's constructor left. An unset CliOrderPath becomes
                    // Constants.VenetianOrderSaveLoc.
                    if (utils.checkNull(Order.BookName))
                        Order.BookName = "";
                    if (utils.checkNull(Order.IP))
                        Order.IP = "";
                    if (utils.checkNull(Order.LocationName))
                        Order.LocationName = "";
                    if (utils.checkNull(Order.CliOrderPath))
                        Order.CliOrderPath = Constants.VenetianOrderSaveLoc;
                    // Modifyid carries the two-leg order's OrderID, so both legs built from one
                    // Order2Leg share the same value.
                    Order.Modifyid = objOrder.OrderID;
                    Order.OrderRefType = Constants.OrderRefType.OneClick;
                    #endregion

                }
                else
                {
                    // The second leg resolves the broker with the same lock, the same
                    // last-match-wins scan and the same empty-list fallback as the first leg.
                    lock (UserInfo.ClientList)
                    {
                        if (UserInfo.ClientList.Count > 0)
                        {
                            foreach (AdminUserInfo objUser in UserInfo.ClientList)
                            {
                                if (objUser.BrokerName == objOrder.BrokerCode.ToString())
                                {
                                    Order.BrokerID = objUser.iBrokerID;
                                    Order.BrokerName = objUser.BrokerName;
                                    Order.BrokerBranch = objUser.BranchID;//branchid
                                    Order.UserID = objUser.vUserID.ToString();
                                    Order.RMSOpLydRecPath = "";
                                }
                            }
                        }
                        else
                        {
                            Order.BrokerID = utils.BrokerID(Constants.RMSBroker.ToString(), BrokerID, Constants.RMSDefaultBroker);
                            Order.BrokerName = Constants.RMSBroker;
                            Order.BrokerBranch = BrokerBranch; //Broker Branch ID
                            Order.UserID = UserID;
                            Order.RMSOpLydRecPath = "";
                        }
                    }

                    #region Product Level Details
                    Order.MCXSegmentStatus = "";
                    Order.CurrencySegmentStatus = "";
                    Order.CashSegmentStatus = "";
                    Order.DerivativeSegmentStatus = "";
                    Order.SymbolName = "";
                    Order.Series = "";
                    Order.Validity = Constants.OrderValidity;
                    Order.OrigTradeType = Constants.OrderTradeType.NA;
                    Order.SubProduct = Constants.SubProduct.DayTrading;
                    // Everything from here on reads the SecondLeg fields; the first leg's product
                    // type, price and token play no part.
                    Order.ProductType = objOrder.SecondLegProductType;
                    #endregion
                    #region Order level Details
                    // The same rule applies as for the first leg: a SecondLegSBFlag of 1 buys, and
                    // anything else sells.
                    Order.TradeType = objOrder.SecondLegSBFlag == 1 ? Constants.OrderTradeType.BY : Constants.OrderTradeType.SL;
                    if (objOrder.SecondLegPrice == 0)
                    {
                        Order.PriceType = Constants.OrderPriceType.MKT;
                    }
                    else
                    {
                        Order.PriceType = Constants.OrderPriceType.LMT;
                    }
                    // The mapping matches the first leg, but the symbol is written into
                    // objOrder.SecondLegSymbol, so each call updates only its own leg on the
                    // shared object.
                    switch (Order.ProductType)
                    {
                        case "Cash":
                        case Constants.CashProduct:
                            CashScripMaster objCashScrip = (CashScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.SecondLegProductType), objOrder.SecondLegScripToken.ToString());
                            objOrder.SecondLegSymbol = objCashScrip.Symbol;
                            Order.SegmentName = objOrder.SecondLegSegmentExg;
                            Order.Version = Constants.CF;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "Derivative":
                            DerScripMaster objDerScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.SecondLegProductType), objOrder.SecondLegScripToken.ToString());
                            objOrder.SecondLegSymbol = objDerScrip.Symbol;
                            Order.SegmentName = objOrder.SecondLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "FutCurrency":
                            DerScripMaster objFutCurrencyScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.SecondLegProductType), objOrder.SecondLegScripToken.ToString());
                            objOrder.SecondLegSymbol = objFutCurrencyScrip.Symbol;
                            Order.SegmentName = objOrder.SecondLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;

                        case "Commodity":
                        case "FutCommodity":
                            CommScripMaster objcommScrip = (CommScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.SecondLegProductType), objOrder.SecondLegScripToken.ToString());
                            objOrder.SecondLegSymbol = objcommScrip.Symbol;
                            Order.SegmentName = objOrder.SecondLegSegmentExg;
                            Order.RuleVersion = Constants.DayTradingCF;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "OptCurrency":
                            DerScripMaster objOptCurrencyScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.SecondLegProductType), objOrder.SecondLegScripToken.ToString());
                            objOrder.SecondLegSymbol = objOptCurrencyScrip.Symbol;
                            Order.SegmentName = objOrder.SecondLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                        case "OptCommodity":
                            DerScripMaster objOptComScrip = (DerScripMaster)CashScripsList.GetScripDetails(utils.SegmentName(objOrder.SecondLegProductType), objOrder.SecondLegScripToken.ToString());
                            objOrder.SecondLegSymbol = objOptComScrip.Symbol;
                            Order.SegmentName = objOrder.SecondLegSegmentExg;
                            Order.ProductID = Constants.DayTradingCF;
                            break;
                    }
                    Order.ScripCode = objOrder.SecondLegScripToken.ToString();
                    Order.Price = utils.RoundTicSize(objOrder.SecondLegPrice, 2).ToString();
                    Order.Exchange = "";
                    Order.OrigOnlyQty = 0;
                    Order.BookName = objOrder.SecondLegBookName;
                    if (utils.checkNull(Order.BookName))
                        Order.BookName = "";
                    if (utils.checkNull(Order.IP))
                        Order.IP = "";
                    if (utils.checkNull(Order.LocationName))
                        Order.LocationName = "";
                    if (utils.checkNull(Order.CliOrderPath))
                        Order.CliOrderPath = Constants.VenetianOrderSaveLoc;
                    // OrderRefType is OneClick for the second leg too, even though only the
                    // OneClickTrade == 1 path is labelled as the one-click order.
                    Order.Modifyid = objOrder.OrderID;
                    Order.OrderRefType = Constants.OrderRefType.OneClick;
                    #endregion

                }
            }
            catch (Exception ex)
            {
                // After logging, control falls through to return Order. A failure part-way, such
                // as a bad scrip cast, gives the caller an order that has broker fields but may
                // lack segment and symbol.
                LogException(ex, "InitializeOrder");
            }

            #endregion
            return Order;
        }
        #endregion

        #region private string --> OrderAction
        /// <summary>
        /// Orders the action.
        /// </summary>
        /// <param name="Order">The initialized order.</param>
        private string OrderAction(OrderInfo Order)
        {
            IOrderOld tie = null;
            string Function = "";

            try
            {
                // The handler is chosen by passing the action code of the order's product type to
                // GetKoshaAction. If that returns null, the PlaceOrder call below throws and is
                // caught.
                tie = GetKoshaAction(utils.ActionCode(Order.ProductType));

                // Both branches make the same PlaceOrder call. A product type outside these eight
                // values skips placement, so Function stays "" but is still passed to
                // CommonFunction and still tracked.
                if (Order.ProductType == "Cash" || Order.ProductType == Constants.CashProduct || Order.ProductType == "Derivative" || Order.ProductType == "FutCurrency" || Order.ProductType == "OptCurrency")
                {
                    Function = tie.PlaceOrder(Order);
                }
                else if (Order.ProductType == "Commodity" || Order.ProductType == "FutCommodity" || Order.ProductType == "OptCommodity")
                {
                    Function = tie.PlaceOrder(Order);
                }
                // CommonFunction receives the raw string from PlaceOrder, or "" when no branch
                // ran, before tracking is written.
                CommonFunction(Function);


                // A tracking record is filled in and logged for this order, keyed by
                // Order.Orderid. Orderid is not set in InitializeOrder, so it holds whatever the
                // order had when it was passed in or after PlaceOrder.
                Pelralix.TradeTiger.Global.UAT.UATOAlertOrders UATOrders = Utilities.UserTrackLog.UATOAlertOrders();
                UATOrders.RequestID = Order.Orderid.ToString();
                UATOrders.ModuleName = Pelralix.TradeTiger.Global.TTUserTracking.Normal_Order_Entry;
                // The module name and the transcode 15005 are the same fixed values used in the
                // list overload below.
                UATOrders.ModuleTranscode = 15005;
                Utilities.UserTrackLog.UATOAlertLog(UATOrders);
                return Function;
            }
            catch (Exception ex)
            {
                // Any exception, from handler lookup, placement or tracking, yields "". If
                // placement succeeded before a later step threw, the caller gets "" even though
                // the order was sent.
                LogException(ex, "OrderAction");
                return "";
            }

        }
        /// <summary>
        /// OrderAction
        /// </summary>
        /// <param name="lsTieinfo"></param>
        private string OrderAction(List<OrderInfo> lsTieinfo)
        {
            IOrderOld tie = null;
            string Function = "";
            try
            {
                // Only the first element decides the handler and the branch, so every order in the
                // batch is placed through the first order's product type. An empty list throws
                // ArgumentOutOfRangeException here, which is caught and returns "".
                tie = GetKoshaAction(utils.ActionCode(lsTieinfo[0].ProductType));
                if (lsTieinfo[0].ProductType == "Cash" || lsTieinfo[0].ProductType == Constants.CashProduct || lsTieinfo[0].ProductType == "Derivative" || lsTieinfo[0].ProductType == "FutCurrency" || lsTieinfo[0].ProductType == "OptCurrency")
                {
                    // The whole list goes to PlaceOrder in one call, and the single returned
                    // string stands for the batch.
                    Function = tie.PlaceOrder(lsTieinfo);
                }
                else if (lsTieinfo[0].ProductType == "Commodity" || lsTieinfo[0].ProductType == "FutCommodity" || lsTieinfo[0].ProductType == "OptCommodity")
                {
                    Function = tie.PlaceOrder(lsTieinfo);
                }
                CommonFunction(Function);

                // Tracking runs after the single batch placement, one record per order. A failure
                // on one record stops the loop and the method returns "".
                foreach (OrderInfo order in lsTieinfo)
                {
                    Pelralix.TradeTiger.Global.UAT.UATOAlertOrders UATOrders = Utilities.UserTrackLog.UATOAlertOrders();
                    UATOrders.RequestID = order.Orderid.ToString();
                    UATOrders.ModuleName = Pelralix.TradeTiger.Global.TTUserTracking.Normal_Order_Entry;
                    UATOrders.ModuleTranscode = 15005;
                    Utilities.UserTrackLog.UATOAlertLog(UATOrders);
                }

                return Function;
            }
            catch (Exception ex)
            {
                LogException(ex, "OrderAction");
                return "";
            }

        }
        #endregion
         
        #region OrderDetails
        /// <summary>
        /// Builds one line of "Label:value |" pairs from an Order1Leg and passes it to
        /// CommonFunction. Nothing is sent if any step throws.
        /// </summary>
        public void Log1LOrder(Order1Leg objOrder)
        {

            try
            {
                StringBuilder sbStrOrder = new StringBuilder();
                // The indexer on dicUserIDvs2LStgyId throws KeyNotFoundException when
                // objOrder.UserID is not a key. That exception is caught below, so the whole line
                // is dropped, not only this field.
                sbStrOrder.Append("1LTieSeries:" + Constants.Instance.dicUserIDvs2LStgyId[objOrder.UserID] + " |");
                sbStrOrder.Append("UserID:" + objOrder.UserID + " |");
                sbStrOrder.Append("Trader:" + objOrder.TraderID + " |");
                sbStrOrder.Append("Region:" + objOrder.Region + " |");
                sbStrOrder.Append("Symbol:" + objOrder.Symbol + " |");
                sbStrOrder.Append("B/S:" + objOrder.SBFlag + " |");
                sbStrOrder.Append("Segment:" + objOrder.SelectedProduct + " |");
                sbStrOrder.Append("BrokerName:" + objOrder.BrokerName + " |");
                sbStrOrder.Append("Qty:" + objOrder.Qty + " |");
                sbStrOrder.Append("ScripToken:" + objOrder.ScripToken + " |");
                sbStrOrder.Append("Tag:" + objOrder.Tag + " |");
                sbStrOrder.Append("VenetianOrderType:" + objOrder.APIOrdertype + " |");
                // Several labels differ from the fields they print: Price shows TriggerPrice,
                // NiceName shows DayTrading_UserID, Percentage shows DipPer, PreOrderID shows
                // bPreviousPositionOrder, and OrderId shows ErrorCode. Search by field name, not
                // by label, when matching log text to code.
                sbStrOrder.Append("Price:" + objOrder.TriggerPrice + " |");
                sbStrOrder.Append("isDipOrder:" + objOrder.isDipOrder + " |");
                sbStrOrder.Append("ProLevelClientID:" + objOrder.ProLevelClientID + " |");
                sbStrOrder.Append("IP:" + objOrder.IP + " |");
                sbStrOrder.Append("LocationName:" + objOrder.LocationName + " |");
                sbStrOrder.Append("CovOrderID:" + objOrder.CovOrderID + " |");
                sbStrOrder.Append("Currency:" + objOrder.Currency + " |");
                sbStrOrder.Append("NiceName:" + objOrder.DayTrading_UserID + " |");
                sbStrOrder.Append("Percentage:" + objOrder.DipPer + " |");
                sbStrOrder.Append("RisePer:" + objOrder.RisePer + " |");
                sbStrOrder.Append("StrategyID:" + objOrder.StrategyID + " |");
                sbStrOrder.Append("LotSize:" + objOrder.LotSize + " |");
                sbStrOrder.Append("Exchange:" + objOrder.Exchange + " |");
                sbStrOrder.Append("IsBasketOrder:" + objOrder.bIsBasketOrder + " |");
                sbStrOrder.Append("PreOrderID:" + objOrder.bPreviousPositionOrder + " |");
                sbStrOrder.Append("IsSquareOff:" + objOrder.IsSquareOff + " |");
                sbStrOrder.Append("OrderId:" + objOrder.ErrorCode + " |");
                #region inform to logger
                // The full string is built first and passed to CommonFunction once, so an
                // exception while building it means nothing reaches CommonFunction.
                CommonFunction(sbStrOrder.ToString());
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions are logged under the method name and swallowed; callers get no sign
                // that the details were not passed on.
                LogException(ex, "Log1LOrder");
            }


        }


        #endregion
    }
}
