/*
 * Turns the buy, stop-loss and target lines drawn on a chart into order data and passes the result
 * on from the chart. OnIgniteOrderWindowOpenNew finds the three lines by an identifier built from
 * Segment and Exchange. Depending on ChartMode, it then either builds an IgniteCall and Tick from
 * those lines through CreateOrderData and CommonFunctions.PastAndToCall, or takes its input from
 * the GraphBaseContainer three parents up. The CreateOrderData overloads infer trade direction
 * from where the stop-loss and target sit relative to the entry, and the target decides when both
 * are drawn. OnIgniteBuyWindowOpen and OnIgniteSellWindowOpen run the same lookup and report
 * whether the lines fit a buy or a sell. Order building reads the last point of graphDataList as
 * the last traded price, along with the control's BuyPrice and SellPrice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Opens an order from the chart. The source of the order depends on ChartMode: drawn lines
        /// for MyAnalysis, IgniteLevels, StockInvestor and TradeHunterLevelCalls; the parent's XLT
        /// grid for XLT and XLTCalls; thUpdateCalls for TradeHunterCalls; and the option data
        /// helper, feeding a basket, for XLTOption. For any other mode, the method only looks up
        /// the lines and does nothing else. The method returns nothing, so callers learn of
        /// failures only through the reported exception or a popup.
        /// </summary>
        public void OnIgniteOrderWindowOpenNew(AdvOrderType advOrderType, BuySellType buySellType,
                                      ProductType productType, bool IsIgnite = false, bool isSAM = false, RecommendedSource recommendedSource = RecommendedSource.Default, bool isShortCut = true)
        {
            try
            {
                // While the chart container is still loading, the call is ignored with no message.
                if (IsLoadChartContainer) return;
                // If IgniteUtil.CheckSlippage rejects this combination of order type and SAM and
                // Ignite flags, the method stops here, and nothing is shown or reported from this
                // method.
                if (!IgniteUtil.CheckSlippage(advOrderType, isSAM, IsIgnite)) return;
                // Each of the three lines stays null when no drawn tool carries the matching
                // identifier. Later steps treat null as "line not drawn".
                Target1New buy = null;
                Target1New sl = null;
                Target1New target = null;

                // In MyAnalysis and StockInvestor modes the drawn lines live in oToolHolder. Every
                // other mode, including IgniteLevels and TradeHunterLevelCalls, reads lstTools.
                // The buy and sell validity checks below special-case only MyAnalysis, so a
                // StockInvestor chart searches different holders in those methods.
                if (this.ChartMode != WinFormChartConstant.Mode.MyAnalysis && this.ChartMode != WinFormChartConstant.Mode.StockInvestor)
                {
                    // The identifier comes from the first matching Segment/Exchange pair. Every
                    // other pair, such as FO on NSE, EQ on MCX or CO on BSE, falls back to
                    // "Chart_Buy_NSE_FO". For example, Segment CO with Exchange MCX gives
                    // "Chart_Buy_MCX_CO". The direct cast throws InvalidCastException if the
                    // matched tool is not a Target1New, and the catch at the end reports it.
                    buy = (Target1New)lstTools.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE
                                                                        ? "Chart_Buy_BSE_EQ"
                                                                        : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                            ? "Chart_Buy_NSE_EQ"
                                                                            : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                ? "Chart_Buy_BSE_FO"
                                                                                : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                    ? "Chart_Buy_MCX_FO"
                                                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                        ? "Chart_Buy_MCX_CO"
                                                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_Buy_NSE_CO"
                                                                                                : "Chart_Buy_NSE_FO"));

                    // The stop-loss lookup uses the same Segment/Exchange mapping with the
                    // "Chart_SL_" prefix. The three mappings must stay in step so that buy,
                    // stop-loss and target are found for the same instrument.
                    sl = (Target1New)lstTools.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE
                                                                        ? "Chart_SL_BSE_EQ"
                                                                        : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                            ? "Chart_SL_NSE_EQ"
                                                                            : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                ? "Chart_SL_BSE_FO"
                                                                                : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                    ? "Chart_SL_MCX_FO"
                                                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                        ? "Chart_SL_MCX_CO"
                                                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_SL_NSE_CO"
                                                                                                : "Chart_SL_NSE_FO"));

                    // The target lookup uses the same mapping with the "Chart_Tgt_" prefix and the
                    // same NSE_FO fallback.
                    target = (Target1New)lstTools.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE
                                                                        ? "Chart_Tgt_BSE_EQ"
                                                                        : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                            ? "Chart_Tgt_NSE_EQ"
                                                                            : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                ? "Chart_Tgt_BSE_FO"
                                                                                : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                    ? "Chart_Tgt_MCX_FO"
                                                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                        ? "Chart_Tgt_MCX_CO"
                                                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_Tgt_NSE_CO"
                                                                                                : "Chart_Tgt_NSE_FO"));
                }
                else
                {
                    // These are the same three lookups as above, run against oToolHolder instead
                    // of lstTools.
                    buy = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE
                                                                        ? "Chart_Buy_BSE_EQ"
                                                                        : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                            ? "Chart_Buy_NSE_EQ"
                                                                            : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                ? "Chart_Buy_BSE_FO"
                                                                                : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                    ? "Chart_Buy_MCX_FO"
                                                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                        ? "Chart_Buy_MCX_CO"
                                                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_Buy_NSE_CO"
                                                                                                : "Chart_Buy_NSE_FO"));

                    sl = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE
                                                                        ? "Chart_SL_BSE_EQ"
                                                                        : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                            ? "Chart_SL_NSE_EQ"
                                                                            : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                ? "Chart_SL_BSE_FO"
                                                                                : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                    ? "Chart_SL_MCX_FO"
                                                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                        ? "Chart_SL_MCX_CO"
                                                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_SL_NSE_CO"
                                                                                                : "Chart_SL_NSE_FO"));

                    target = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE
                                                                        ? "Chart_Tgt_BSE_EQ"
                                                                        : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                            ? "Chart_Tgt_NSE_EQ"
                                                                            : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                ? "Chart_Tgt_BSE_FO"
                                                                                : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                    ? "Chart_Tgt_MCX_FO"
                                                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                        ? "Chart_Tgt_MCX_CO"
                                                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_Tgt_NSE_CO"
                                                                                                : "Chart_Tgt_NSE_FO"));
                }

                // This stays null unless one of the drawn-lines, XLT or TradeHunter branches
                // builds it.
                Tuple<IOrder, Tick> callAndTick = null;
                Control control = this.Parent.Parent.Parent;
                // These modes build the call from the drawn lines. The XLT, TradeHunterCalls and
                // XLTOption modes take their data from the parent GraphBaseContainer instead.
                if (this.ChartMode == WinFormChartConstant.Mode.MyAnalysis || this.ChartMode == WinFormChartConstant.Mode.IgniteLevels || this.ChartMode == WinFormChartConstant.Mode.StockInvestor || this.ChartMode == WinFormChartConstant.Mode.TradeHunterLevelCalls)
                {
                    // When the window is not opened by a shortcut, the caller's product type, and
                    // sometimes its order type, are replaced with values based on the chart's data
                    // type. Shortcut calls keep the arguments as passed.
                    if (!isShortCut)
                    {
                        Constants.GraphDataType dataType = this.GraphKey.DataType;
                        // Eod and Hod charts map to longer-held products. Every other data type
                        // becomes Intraday.
                        if (dataType == Constants.GraphDataType.Eod || dataType == Constants.GraphDataType.Hod)
                        {
                            // MCX and BSECD become Delivery, and advOrderType is left as passed.
                            if (this.Exchange == Exchange.MCX || this.Exchange == Exchange.BSECD)
                            {

                                productType = ProductType.Delivery;
                            }
                            else
                            {
                                // Other exchanges get Positional and also switch the order type to
                                // Co. For example, an NSE Eod chart opened with AdvOrderType.New
                                // ends up as Positional with Co.
                                productType = ProductType.Positional;
                                advOrderType = AdvOrderType.Co;
                            }
                        }
                        else
                        {
                            // Non-Eod/Hod charts become Intraday, and advOrderType is left as
                            // passed.
                            productType = ProductType.Intraday;
                        }

                    }

                    // With four arguments this resolves to the Tuple<IgniteCall, Tick> overload.
                    // That overload reports its own exceptions and returns (null, null), so a null
                    // Item1 ends this branch without a popup.
                    var call = CreateOrderData(buy, sl, target, buySellType);
                    if (call.Item1 != null)
                    {
                        // The Ignite order type is derived after the overrides above, so it
                        // reflects the possibly replaced advOrderType and productType, together
                        // with this chart's exchange.
                        Constants.IgOrderType igOrderType = CommonFunctions.SetOrderTypeIG(advOrderType,
                                                                        buySellType,
                                                                        productType, IsIgnite, this.Exchange);
                        // Converts the line-based call and tick into an order and tick pair,
                        // passing along the shortcut and SAM flags.
                        callAndTick = CommonFunctions.PastAndToCall(call.Item1, call.Item2, igOrderType, isShortCut, isSAM);

                        // The order is handed on only when aty is set and PastAndToCall produced
                        // an order in Item1.
                        if (aty != null && callAndTick.Item1 != null)
                        {
                            // The product type is forced back onto the order only when the user
                            // has none of the four listed access modules, the flow is not a
                            // shortcut, and the order's IOrderType differs from the productType
                            // chosen above. Users with any of those modules keep whatever
                            // PastAndToCall set.
                            if (!AccessChecker.IsModuleAvailablePresent(UserInfo.DicModule, Constants.eAccessModule.Conditional_Trading) &&
                            !AccessChecker.IsModuleAvailablePresent(UserInfo.DicModule, Constants.eAccessModule.Algo_Trading) &&
                            !AccessChecker.IsModuleAvailablePresent(UserInfo.DicModule, Constants.eAccessModule.Technical_Model_Algo) &&
                            !AccessChecker.IsModuleAvailablePresent(UserInfo.DicModule, Constants.eAccessModule.Intraday_MPP) && 
                            (productType != callAndTick.Item1.IOrderType && !isShortCut))
                            {

                                callAndTick.Item1.IOrderType = productType;
                            }
                            // Calls from MyAnalysis charts are sent as not recommended.
                            if (this.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                            {
                                callAndTick.Item1.IsRecommended = false;
                            }
                            // On StockInvestor charts, only a New, Intraday, Buy order gets the
                            // adjustments below. Any other combination is dispatched unchanged.
                            if (this.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                            {
                                if (buySellType == BuySellType.Buy && advOrderType == AdvOrderType.New && productType == ProductType.Intraday)
                                {
                                    // Resets the Ignite, SAM and recommended-source arguments to
                                    // their defaults within this method.
                                    IsIgnite = false;
                                    isSAM = false;
                                    recommendedSource = RecommendedSource.Default;

                                    // Validity is chosen by the order's own exchange: Day for
                                    // NSE/BSE, GTD for BSECD/NSECD, and IOC for MCX/MCXSX. Other
                                    // exchanges, such as NCDEX, keep the validity the order
                                    // already had.
                                    if (callAndTick.Item1.Exchange == Exchange.NSE || callAndTick.Item1.Exchange == Exchange.BSE)
                                        callAndTick.Item1.OValidity = OrderValidity.Day;
                                    else if (callAndTick.Item1.Exchange == Exchange.BSECD || callAndTick.Item1.Exchange == Exchange.NSECD)
                                        callAndTick.Item1.OValidity = OrderValidity.GTD;
                                    else if (callAndTick.Item1.Exchange == Exchange.MCX || callAndTick.Item1.Exchange == Exchange.MCXSX)
                                        callAndTick.Item1.OValidity = OrderValidity.IOC;
                                }
                            }
                            // Dispatches the order and its tick, tagged as coming from the chart.
                            atz(callAndTick.Item1, callAndTick.Item2, OrderInvoke.FromChart);
                        }
                    }
                }
                //XLT
                else if (this.ChartMode == WinFormChartConstant.Mode.XLT || this.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                {
                    // `as` yields null when the third parent is not a GraphBaseContainer, and the
                    // check below then shows the popup. A missing intermediate parent throws
                    // instead, and the catch reports it.
                    var graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;

                    // The grid must exist with RefreshData equal to 0. Any other value leads to
                    // the incorrect-parameter popup and no order.
                    if (graphBaseContainer != null && graphBaseContainer.oXLTGrid.RefreshData == 0)
                    {
                        // Builds the tick from live chart values. OLastTraded is the last plotted
                        // price, OPriceLastTrade takes SellPrice, and ODayHigh takes BuyPrice. The
                        // TradeHunter branch and the tuple CreateOrderData use the same field
                        // mapping, so change all three together.
                        Tick tick = CommonFunctions.getTickObject(this, this.Exchange);
                        // graphDataList.Last() throws on an empty list, and that exception is
                        // reported by the catch below.
                        tick.OLastTraded = Convert.ToDouble(graphDataList.Last()._price);
                        tick.OPriceLastTrade = this.SellPrice;
                        tick.ODayHigh = this.BuyPrice;
                        // For MCX and BSECD, Positional is mapped to Delivery. Unlike the
                        // drawn-lines branch, this branch applies no data-type mapping, so the
                        // caller's product type is otherwise kept.
                        if (this.Exchange == Exchange.MCX || this.Exchange == Exchange.BSECD)
                        {
                            if (productType == ProductType.Positional)
                                productType = ProductType.Delivery;
                        }

                        // Computed with this chart's exchange, as in the drawn-lines branch.
                        Constants.IgOrderType igOrderType = CommonFunctions.SetOrderTypeIG(advOrderType,
                                                                                 buySellType,
                                                                                 productType, IsIgnite, this.Exchange);
                        // Builds the order from the XLT grid's current values and the tick built
                        // above, rather than from drawn lines.
                        callAndTick = CommonFunctions.PastAndToCall(graphBaseContainer.oXLTGrid,
                                                                        tick, igOrderType, isShortCut, isSAM);
                        // The grid path checks the tuple itself for null before dispatching.
                        if (aty != null && callAndTick != null)
                        {
                            atz(callAndTick.Item1, callAndTick.Item2, OrderInvoke.FromChart);
                        }
                    }
                    else
                    {
                        // Tells the user the parameters are not ready, and no order is built.
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result =
                                 GeneralFunctions.MessageBoxNotConditionalParamsChange(MessageResources.IncorrectParameterPopup);
                    }
                    // This flag is set whether an order was dispatched or the popup shown. It is
                    // not set if an exception is thrown earlier in the branch.
                    isActedOnATCCall = true;
                    
                }
                else if (this.ChartMode == WinFormChartConstant.Mode.TradeHunterCalls)
                {
                    // TradeHunterCalls reads the same parent container, but from its thUpdateCalls
                    // data.
                    var graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                    // This branch needs only a non-null thUpdateCalls. It has no RefreshData check
                    // and no MCX/BSECD product mapping, so the caller's productType is used as
                    // given.
                    if (graphBaseContainer != null && graphBaseContainer.thUpdateCalls != null)
                    {
                        // Same tick construction as the XLT branch: last plotted price, SellPrice
                        // into OPriceLastTrade, BuyPrice into ODayHigh.
                        Tick tick = CommonFunctions.getTickObject(this, this.Exchange);

                        tick.OLastTraded = Convert.ToDouble(graphDataList.Last()._price);
                        tick.OPriceLastTrade = this.SellPrice;
                        tick.ODayHigh = this.BuyPrice;

                        Constants.IgOrderType igOrderType = CommonFunctions.SetOrderTypeIG(advOrderType,
                                                                                 buySellType,
                                                                                 productType, IsIgnite, this.Exchange);
                        // Builds the order from thUpdateCalls and the tick, then dispatches it
                        // with the same aty and null checks as the XLT path.
                        callAndTick = CommonFunctions.PastAndToCall(graphBaseContainer.thUpdateCalls,
                                                                        tick, igOrderType, isShortCut, isSAM);
                        if (aty != null && callAndTick != null)
                        {
                            atz(callAndTick.Item1, callAndTick.Item2, OrderInvoke.FromChart);
                        }
                    }
                    else
                    {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result =
                                 GeneralFunctions.MessageBoxNotConditionalParamsChange(MessageResources.IncorrectParameterPopup);
                    }
                    // Marks the call as acted on in both the dispatch and the popup outcomes.
                    isActedOnATCCall = true;

                }


                else if (this.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    // XLTOption does not place an order directly. It fills a PriceDetails object
                    // and hands it to the basket.
                    var graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;

                    // The data helper must exist and have RefreshData equal to 0. Otherwise the
                    // popup is shown.
                    if (graphBaseContainer != null && graphBaseContainer.oDataHelper != null && graphBaseContainer.oDataHelper.RefreshData == 0)
                    {
                        // Unlike the other branches, SetOrderTypeIG is called here without the
                        // exchange argument.
                        Constants.IgOrderType igOrderType = CommonFunctions.SetOrderTypeIG(advOrderType,
                                                                                 buySellType,
                                                                                 productType, IsIgnite);
                        // If no price object is returned, nothing further happens and no popup
                        // appears, but the flag below is still set.
                        PriceDetails priceDetails = CommonFunctions.GetPriceObject();
                        if (priceDetails != null)
                        {
                            // The segment comes from the graph key, while Exchange and RPE come
                            // from the option data helper. cmCode is resolved from the graph key
                            // through GetScripCode.
                            priceDetails.ExchangeSegment = this.GraphKey.Exchange;
                            priceDetails.OrderType = buySellType;
                            priceDetails.cmCode = this.GetScripCode(this.GraphKey);
                            priceDetails.Exchange = graphBaseContainer.oDataHelper.Exchange;
                            priceDetails.RPE = graphBaseContainer.oDataHelper.RPE;
                            priceDetails.isFrmChart = true;

                            // Passes the price details, side and Ignite order type to
                            // PrepareBasket with its final flag set to false.
                            CommonFunctions.PrepareBasket(priceDetails, buySellType, igOrderType, false);
                        }
                    }
                    else
                    {
                        // Shows the same incorrect-parameter popup as the other parent-driven
                        // branches.
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result =
                             GeneralFunctions.MessageBoxNotConditionalParamsChange(MessageResources.IncorrectParameterPopup);
                    }
                    // Set in both outcomes of the XLTOption branch.
                    isActedOnATCCall = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the whole flow is reported with this method's name, taken by
                // reflection, plus a user report of the exception. It is not rethrown.
                GeneralEvents.Reference.ReportException(this, String.Format(MessageResources.UnHandledExceptiononOf, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.ToUserReport()));
            }


        }

        /// <summary>
        /// Fills an OrderData with string prices taken from the drawn lines and sets its "B"/"S"
        /// side. The incoming isBuySellTypeBuy is only a default: a drawn stop-loss or target
        /// overrides it, and the target check runs last, so the target decides when both are drawn.
        /// The caller's OrderData is mutated and returned. There is no try/catch, so exceptions
        /// reach the caller.
        /// </summary>
        private OrderData CreateOrderData(Target1New buy, Target1New sl, Target1New target, OrderData newCall, bool isBuySellTypeBuy)
        {
            // Exchange and scrip code are written as the control's Exchange name and SymbolName.
            newCall.ExchangeName = this.Exchange.ToString();
            newCall.ScripCode = this.SymbolName;
            // The last plotted price is narrowed to float before being turned to a string. The
            // same float temp is reused for every price below, so all of them share float
            // precision and current-culture formatting.
            var tempLTP = Convert.ToSingle(graphDataList.Last()._price);
            newCall.LTP = tempLTP.ToString();
            // A drawn stop-loss requires a drawn buy line, because buy.YValue is read without a
            // null check.
            if (sl != null)
            {
                // A stop-loss above the entry means a sell and one at or below it means a buy. For
                // example, entry 100 with stop-loss 95 is a buy, and entry 100 with stop-loss 105
                // is a sell.
                if (buy.YValue < sl.YValue)
                    isBuySellTypeBuy = false;
                else
                    isBuySellTypeBuy = true;

                tempLTP = Convert.ToSingle(sl.YValue);
                newCall.StopLoss = tempLTP.ToString();
            }
            else
            {
                // "-" marks a missing stop-loss in the string fields.
                newCall.StopLoss = "-";
            }

            // A drawn target also requires a drawn buy line, because buy.YValue is read here.
            if (target != null)
            {
                // A target below the entry means a sell, and it overrides the stop-loss result.
                // For example, entry 100, stop-loss 95 and target 90 gives a buy from the
                // stop-loss and then a sell from the target, so the result is "S".
                if (buy.YValue > target.YValue)
                    isBuySellTypeBuy = false;
                else
                    isBuySellTypeBuy = true;
                tempLTP = Convert.ToSingle(target.YValue);
                newCall.TargetOne = tempLTP.ToString();
            }
            else
            {
                newCall.TargetOne = "-";
            }

            // Without a buy line, the order price falls back to the LTP string built above.
            if (buy != null)
            {
                tempLTP = Convert.ToSingle(buy.YValue);
                newCall.OrderPrice = tempLTP.ToString();
            }
            else
            {
                newCall.OrderPrice = newCall.LTP;
            }

            // BidPrice takes BuyPrice and OfferPrice takes SellPrice.
            tempLTP = this.BuyPrice;
            newCall.BidPrice = tempLTP.ToString();
            tempLTP = this.SellPrice;
            newCall.OfferPrice = tempLTP.ToString();

            // The side is encoded as the single-letter strings "B" or "S".
            if (isBuySellTypeBuy)
                newCall.BuySellType = ("B");
            else
                newCall.BuySellType = ("S");

            return newCall;

        }

        /// <summary>
        /// Builds an IgniteCall and a matching Tick from the drawn lines. AlgoOption starts at the
        /// sentinel 2, meaning undecided. A stop-loss above the reference price, or a target below
        /// it, sets 1, which is the sell side. Otherwise a drawn stop-loss or target sets 0, the
        /// buy side. The target is checked last and wins. The reference is the buy line, or the
        /// last plotted price when no buy line exists. On any exception the error is reported and
        /// (null, null) is returned.
        /// </summary>
        private Tuple<IgniteCall, Tick> CreateOrderData(Target1New buy, Target1New sl, Target1New target, BuySellType isBuySellTypeBuy)
        {
            try
            {
                // A fresh call object comes from CallFactory, so fields not set below keep the
                // factory's values.
                var newIgCall = CallFactory.GetNewCallObject();

                // The expiry is set to the market end time for this exchange and symbol.
                newIgCall.ExpiryTime = this.GetMarketEndTime(this.Exchange, this.SymbolName);
                newIgCall.Instrument = this.SymbolName.Trim();
                newIgCall.LTP = Convert.ToSingle(graphDataList.Last()._price);
                newIgCall.Exchange = this.Exchange.ToString();
                // 2 is the "no line decided it" marker, resolved from the requested side further
                // down.
                newIgCall.AlgoOption = 2;
                if (sl != null)
                {
                    // Without a buy line, the last price is used as the reference. For example,
                    // with LTP 250 and stop-loss 240, 250 < 240 is false, so the result is 0 (buy
                    // side). The stop-loss price is stored as a float.
                    if ((buy != null ? buy.YValue : newIgCall.LTP) < sl.YValue)
                        newIgCall.AlgoOption = 1;
                    else
                        newIgCall.AlgoOption = 0;
                    newIgCall.StopLossPrice = Convert.ToSingle(sl.YValue);
                }
                // Example: entry 100 with target 90 gives 1 (sell side), and entry 100 with target
                // 110 gives 0. This result replaces the stop-loss result.
                if (target != null)
                {
                    if ((buy != null ? buy.YValue : newIgCall.LTP) > target.YValue)
                        newIgCall.AlgoOption = 1;
                    else
                        newIgCall.AlgoOption = 0;
                    newIgCall.TargetPrice = Convert.ToSingle(target.YValue);
                }
                else
                {
                    // A missing target is stored as 0. A missing stop-loss leaves StopLossPrice at
                    // whatever the factory object held.
                    newIgCall.TargetPrice = 0;
                }

                // OrderPrice is set only when a buy line exists. It is formatted from the raw
                // YValue, not the float conversion used for LTP and the other prices.
                if (buy != null)
                    newIgCall.OrderPrice = buy.YValue.ToString();
                // If neither a stop-loss nor a target was drawn, the requested side decides: Buy
                // gives 0, and anything else gives 1.
                if (newIgCall.AlgoOption == 2)
                {
                    if (isBuySellTypeBuy == BuySellType.Buy)
                        newIgCall.AlgoOption = 0;
                    else
                        newIgCall.AlgoOption = 1;
                }
                // The rule id is always reset to 0 for calls built from drawn lines.
                newIgCall.HT_RuleId = 0;

                // The tick uses the same field mapping as the XLT and TradeHunter branches: last
                // plotted price, then SellPrice into OPriceLastTrade and BuyPrice into ODayHigh.
                Tick tick = CommonFunctions.getTickObject(this, this.Exchange);

                tick.OLastTraded = Convert.ToDouble(graphDataList.Last()._price);
                tick.OPriceLastTrade = this.SellPrice;
                tick.ODayHigh = this.BuyPrice;

                // Item1 is the call and Item2 is the tick. The caller checks only Item1 before
                // continuing.
                return new Tuple<IgniteCall, Tick>(newIgCall, tick);
            }
            catch (Exception ex)
            {
                // Reports the failure with this method's name. The (null, null) tuple lets the
                // caller skip the order without a second report.
                GeneralEvents.Reference.ReportException(this, String.Format(MessageResources.UnHandledExceptiononOf, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.ToUserReport()));
                return new Tuple<IgniteCall, Tick>(null, null);
            }
        }

        /// <summary>
        /// Returns a new exchange-specific Tick from CallFactory for the eight listed exchanges.
        /// Any other Exchange value falls through to null, so callers must handle a null result.
        /// </summary>
        public Tick GetTickObj(Exchange exchange)
        {
            switch (exchange)
            {
                case Exchange.BSE:
                    {
                        return CallFactory.GetNewBseTickObject();
                    }
                case Exchange.BSECD:
                    {
                        return CallFactory.GetNewBseCdTickObject();
                    }
                case Exchange.MCX:
                    {
                        return CallFactory.GetNewMcxTickObject();
                    }
                case Exchange.MCXSX:
                    {
                        return CallFactory.GetNewMcxSxTickObject();
                    }
                case Exchange.NCDEX:
                    {
                        return CallFactory.GetNewNcdexTickObject();
                    }
                case Exchange.NCO:
                    {
                        return CallFactory.GetNewNcoTickObject();
                    }
                case Exchange.NSECD:
                    {
                        return CallFactory.GetNewNsecdTickObject();
                    }
                case Exchange.NSE:
                    {
                        return CallFactory.GetNewNseTickObject();
                    }
            }
            // Reached only for exchanges without a case above.
            return null;
        }


        /// <summary>
        /// Same filling as the bool overload, but the side is carried as a BuySellType. The
        /// stop-loss sets it first and the target overrides it, again reading buy.YValue, so a buy
        /// line is required whenever either of them is drawn. If neither line exists and the
        /// incoming value is neither Buy nor Sell, the switch below leaves newCall.BuySellType
        /// unchanged.
        /// </summary>
        private OrderData CreateOrderData(Target1New buy, Target1New sl, Target1New target, OrderData newCall, BuySellType newBuySellType)
        {
            newCall.ExchangeName = this.Exchange.ToString();
            newCall.ScripCode = this.SymbolName;
            var tempLTP = Convert.ToSingle(graphDataList.Last()._price);
            newCall.LTP = tempLTP.ToString();
            // A stop-loss above the entry makes the side Sell, and otherwise Buy. For example,
            // entry 100 with stop-loss 105 gives Sell.
            if (sl != null)
            {
                if (buy.YValue < sl.YValue)
                    newBuySellType = BuySellType.Sell;
                else
                    newBuySellType = BuySellType.Buy;

                tempLTP = Convert.ToSingle(sl.YValue);
                newCall.StopLoss = tempLTP.ToString();
            }
            else
            {
                newCall.StopLoss = "-";
            }

            // A target below the entry makes the side Sell, and otherwise Buy. This runs after the
            // stop-loss check, so the target result wins.
            if (target != null)
            {
                if (buy.YValue > target.YValue)
                    newBuySellType = BuySellType.Sell;
                else
                    newBuySellType = BuySellType.Buy;
                tempLTP = Convert.ToSingle(target.YValue);
                newCall.TargetOne = tempLTP.ToString();
            }
            else
            {
                newCall.TargetOne = "-";
            }

            if (buy != null)
            {
                tempLTP = Convert.ToSingle(buy.YValue);
                newCall.OrderPrice = tempLTP.ToString();
            }
            else
            {
                newCall.OrderPrice = newCall.LTP;
            }

            tempLTP = this.BuyPrice;
            newCall.BidPrice = tempLTP.ToString();
            tempLTP = this.SellPrice;
            newCall.OfferPrice = tempLTP.ToString();

            // Only Buy and Sell are mapped to "B" and "S". Other values write nothing.
            switch (newBuySellType)
            {
                case BuySellType.Buy:
                    newCall.BuySellType = ("B");
                    break;
                case BuySellType.Sell:
                    newCall.BuySellType = ("S");
                    break;

            }

            return newCall;

        }

        /// <summary>
        /// Reports whether the drawn lines are consistent with a buy. The method returns true when
        /// there is no buy line, or when neither a stop-loss nor a target is drawn. With a target,
        /// only the target is checked and it must be above the entry. With only a stop-loss, it
        /// must not be above the entry. Any exception is reported and yields false.
        /// </summary>
        public bool OnIgniteBuyWindowOpen()
        {
            try
            {
                Target1New buy = null;
                Target1New sl = null;
                Target1New target = null;
                // Only MyAnalysis reads oToolHolder here. StockInvestor charts use lstTools in
                // this method, unlike OnIgniteOrderWindowOpenNew.
                if (this.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                {
                    buy =
                        (Target1New)
                        this.lstTools.FirstOrDefault(
                            item =>
                            item.UniqueIdentification ==
                            (this.Segment == Segment.EQ && this.Exchange == Exchange.BSE
                                 ? "Chart_Buy_BSE_EQ"
                                 : this.Segment == Segment.EQ && this.Exchange == Exchange.NSE
                                       ? "Chart_Buy_NSE_EQ"
                                       : this.Segment == Segment.FO && this.Exchange == Exchange.BSE
                                             ? "Chart_Buy_BSE_FO"
                                             : this.Segment == Segment.FO && this.Exchange == Exchange.MCX
                                                    ? "Chart_Buy_MCX_FO"
                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                        ? "Chart_Buy_MCX_CO"                                                        
                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                ? "Chart_Buy_NSE_CO"
                                                        : "Chart_Buy_NSE_FO"));

                    sl =
                        (Target1New)
                        this.lstTools.FirstOrDefault(
                            item =>
                            item.UniqueIdentification ==
                            (this.Segment == Segment.EQ && this.Exchange == Exchange.BSE
                                 ? "Chart_SL_BSE_EQ"
                                 : this.Segment == Segment.EQ && this.Exchange == Exchange.NSE
                                       ? "Chart_SL_NSE_EQ"
                                       : this.Segment == Segment.FO && this.Exchange == Exchange.BSE
                                             ? "Chart_SL_BSE_FO"
                                             : this.Segment == Segment.FO && this.Exchange == Exchange.MCX
                                                    ? "Chart_SL_MCX_FO"
                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                        ? "Chart_SL_MCX_CO"
                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                ? "Chart_SL_NSE_CO"
                                                        : "Chart_SL_NSE_FO"));

                    target =
                        (Target1New)
                        this.lstTools.FirstOrDefault(
                            item =>
                            item.UniqueIdentification ==
                            (this.Segment == Segment.EQ && this.Exchange == Exchange.BSE
                                 ? "Chart_Tgt_BSE_EQ"
                                 : this.Segment == Segment.EQ && this.Exchange == Exchange.NSE
                                       ? "Chart_Tgt_NSE_EQ"
                                       : this.Segment == Segment.FO && this.Exchange == Exchange.BSE
                                             ? "Chart_Tgt_BSE_FO"
                                             : this.Segment == Segment.FO && this.Exchange == Exchange.MCX
                                                    ? "Chart_Tgt_MCX_FO"
                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                        ? "Chart_Tgt_MCX_CO"
                                                        : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                ? "Chart_Tgt_NSE_CO"
                                                        : "Chart_Tgt_NSE_FO"));
                }
                else
                {
                    
                     // These are the same buy, stop-loss and target identifier mappings as above,
                     // searched in oToolHolder.
                     buy = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE 
                                                                         ? "Chart_Buy_BSE_EQ"
                                                                         : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                             ? "Chart_Buy_NSE_EQ"
                                                                             : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                 ? "Chart_Buy_BSE_FO"
                                                                                 : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                     ? "Chart_Buy_MCX_FO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                            ? "Chart_Buy_MCX_CO"
                                                                                            : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_Buy_NSE_CO"
                                                                                             : "Chart_Buy_NSE_FO"));
                     sl = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE
                                                                         ? "Chart_SL_BSE_EQ"
                                                                         : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                             ? "Chart_SL_NSE_EQ"
                                                                             : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                 ? "Chart_SL_BSE_FO"
                                                                                 : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                     ? "Chart_SL_MCX_FO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                            ? "Chart_SL_MCX_CO"
                                                                                            : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_SL_NSE_CO"
                                                                                             : "Chart_SL_NSE_FO"));

                     target = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE 
                                                                         ? "Chart_Tgt_BSE_EQ"
                                                                         : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                             ? "Chart_Tgt_NSE_EQ"
                                                                             : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                 ? "Chart_Tgt_BSE_FO"
                                                                                 : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                     ? "Chart_Tgt_MCX_FO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                            ? "Chart_Tgt_MCX_CO"
                                                                                            : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_Tgt_NSE_CO"
                                                                                             : "Chart_Tgt_NSE_FO"));
                }

                // Without a buy line there is nothing to compare, and the method falls through to
                // true.
                if (buy != null)
                {
                    // Example with entry 100: target 110 gives true; target 100 gives false,
                    // because equality fails; stop-loss 95 or 100 gives true; stop-loss 105 gives
                    // false. When both are drawn, only the target matters, so entry 100, target
                    // 110 and stop-loss 105 gives true.
                    if (sl == null && target == null)
                        return true;
                    else if (target != null && sl == null)
                        return target.YValue > buy.YValue;
                    else if (sl != null && target == null)
                        return !(sl.YValue > buy.YValue);
                    else if (buy != null && target != null && sl != null)
                        return target.YValue > buy.YValue;
                }
                // Reached when no buy line was found.
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(this, String.Format(MessageResources.UnHandledExceptiononOf, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.ToUserReport()));
                // The failure is reported and the check counts as not passed.
                return false;
            }
        }

        /// <summary>
        /// Mirror of OnIgniteBuyWindowOpen for a sell. With a target, only the target is checked
        /// and it must not be above the entry. With only a stop-loss, it must be strictly above the
        /// entry. The method returns true when there is no buy line or no other line, and false
        /// after reporting an exception.
        /// </summary>
        public bool OnIgniteSellWindowOpen()
        {
            try
            {
                Target1New buy = null;
                Target1New sl = null;
                Target1New target = null;
                // As in the buy check, only MyAnalysis uses oToolHolder, and every other mode
                // reads lstTools.
                if (this.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                {
                    buy =
                        (Target1New)
                        this.lstTools.FirstOrDefault(
                            item =>
                            item.UniqueIdentification ==
                            (this.Segment == Segment.EQ && this.Exchange == Exchange.BSE
                                 ? "Chart_Buy_BSE_EQ"
                                 : this.Segment == Segment.EQ && this.Exchange == Exchange.NSE
                                       ? "Chart_Buy_NSE_EQ"
                                       : this.Segment == Segment.FO && this.Exchange == Exchange.BSE
                                             ? "Chart_Buy_BSE_FO"
                                             : this.Segment == Segment.FO && this.Exchange == Exchange.MCX
                                                    ? "Chart_Buy_MCX_FO"
                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                            ? "Chart_Buy_MCX_CO"
                                                            : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                ? "Chart_Buy_NSE_CO"
                                                        : "Chart_Buy_NSE_FO"));

                    sl =
                        (Target1New)
                        this.lstTools.FirstOrDefault(
                            item =>
                            item.UniqueIdentification ==
                            (this.Segment == Segment.EQ && this.Exchange == Exchange.BSE
                                 ? "Chart_SL_BSE_EQ"
                                 : this.Segment == Segment.EQ && this.Exchange == Exchange.NSE
                                       ? "Chart_SL_NSE_EQ"
                                       : this.Segment == Segment.FO && this.Exchange == Exchange.BSE
                                             ? "Chart_SL_BSE_FO"
                                             : this.Segment == Segment.FO && this.Exchange == Exchange.MCX
                                                    ? "Chart_SL_MCX_FO"
                                                    : Segment == Segment.CO && Exchange == Exchange.MCX
                                                            ? "Chart_SL_MCX_CO"
                                                            : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                ? "Chart_SL_NSE_CO"
                                                        : "Chart_SL_NSE_FO"));

                    target =
                        (Target1New)
                        this.lstTools.FirstOrDefault(
                            item =>
                            item.UniqueIdentification ==
                            (this.Segment == Segment.EQ && this.Exchange == Exchange.BSE
                                 ? "Chart_Tgt_BSE_EQ"
                                 : this.Segment == Segment.EQ && this.Exchange == Exchange.NSE
                                       ? "Chart_Tgt_NSE_EQ"
                                       : this.Segment == Segment.FO && this.Exchange == Exchange.BSE
                                             ? "Chart_Tgt_BSE_FO"
                                             : this.Segment == Segment.FO && this.Exchange == Exchange.MCX
                                                    ? "Chart_Tgt_MCX_FO"
                                                        : Segment == Segment.CO && Exchange == Exchange.MCX
                                                            ? "Chart_Tgt_MCX_CO"
                                                            : Segment == Segment.CO && Exchange == Exchange.NSE
                                                        ? "Chart_Tgt_NSE_CO"
                                                        : "Chart_Tgt_NSE_FO"));
                }
                else
                {

                    buy = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE 
                                                                         ? "Chart_Buy_BSE_EQ"
                                                                         : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                             ? "Chart_Buy_NSE_EQ"
                                                                             : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                 ? "Chart_Buy_BSE_FO"
                                                                                 : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                     ? "Chart_Buy_MCX_FO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                     ? "Chart_Buy_MCX_CO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_Buy_NSE_CO"
                                                                                     : "Chart_Buy_NSE_FO"));


                    sl = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE 
                                                                         ? "Chart_SL_BSE_EQ"
                                                                         : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                             ? "Chart_SL_NSE_EQ"
                                                                             : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                 ? "Chart_SL_BSE_FO"
                                                                                 : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                     ? "Chart_SL_MCX_FO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                     ? "Chart_SL_MCX_CO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                                ? "Chart_SL_NSE_CO"
                                                                                             : "Chart_SL_NSE_FO"));

                    target = (Target1New)oToolHolder.FirstOrDefault(item => item.UniqueIdentification == (Segment == Segment.EQ && Exchange == Exchange.BSE 
                                                                         ? "Chart_Tgt_BSE_EQ"
                                                                         : Segment == Segment.EQ && Exchange == Exchange.NSE
                                                                             ? "Chart_Tgt_NSE_EQ"
                                                                             : Segment == Segment.FO && Exchange == Exchange.BSE
                                                                                 ? "Chart_Tgt_BSE_FO"
                                                                                 : Segment == Segment.FO && Exchange == Exchange.MCX
                                                                                     ? "Chart_Tgt_MCX_FO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.MCX
                                                                                     ? "Chart_Tgt_MCX_CO"
                                                                                     : Segment == Segment.CO && Exchange == Exchange.NSE
                                                                                            ? "Chart_Tgt_NSE_CO"
                                                                                            : "Chart_Tgt_NSE_FO"));
                }


                // A missing buy line skips all comparisons and the method returns true.
                if (buy != null)
                {

                    // Example with entry 100: target 90 or 100 gives true; target 110 gives false;
                    // stop-loss 105 gives true; stop-loss 100 gives false, because equality fails.
                    // When both are drawn, the stop-loss is not consulted. Equal values split the
                    // two checks: target equal to entry passes sell and fails buy, while stop-loss
                    // equal to entry passes buy and fails sell.
                    if (sl == null && target == null)
                        return true;
                    else if (target != null && sl == null)
                        return !(target.YValue > buy.YValue);
                    else if (sl != null && target == null)
                        return sl.YValue > buy.YValue;
                    else if (buy != null && target != null && sl != null)
                        return !(target.YValue > buy.YValue);
                }
                // Reached when no buy line was found.
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(this, String.Format(MessageResources.UnHandledExceptiononOf, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.ToUserReport()));
                // The failure is reported and the sell check counts as not passed.
                return false;
            }
        }

    }
}
