/*
 * Turns rows of the order-report DataTables into IOrder objects for modify, cancel and square-off
 * requests, and hands them to subscribers through delegates. Execute dispatches on rptCommand to
 * one of four paths: a bulk modify over CurrentRows, a bulk cancel of pending orders filtered by
 * login type, a single leg cancel through ModifyCancelOrder, or a single modify built by
 * CreateOrder from CurrentRow. Errors arrive as a tuple whose first item is true, with a message
 * and a null order; successes carry false, an empty message and the order. rptCommand, orderType
 * and the row properties must be set before Execute, and the parent, child and temporary child
 * tables are read from the shared RequestUtilityNew.ObjRequestUtilityNew.oNCOrder instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Constants = Pelralix.TradeTiger.Global.Constants;
using OrderType = Pelralix.TradeTiger.Global.OrderType;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RptModifyCancelOrder : IExecute
    {
        /// <summary>
        /// Selects the branch Execute runs. ModifyLimit_SL and CancelPendingOrder are bulk paths,
        /// CancelCOPOrder and CancelCOLOrder go to the leg builders, and any other value is treated
        /// as a single modify of CurrentRow.
        /// </summary>
        public ReportOptions rptCommand { get; set; }
        /// <summary>
        /// Action handed to the builders from Execute, IS_BY_BTS_VIOLATION and oSqOff_CnlOrder. Leg
        /// redirects use this property rather than the action their own caller received.
        /// </summary>
        public OrderType orderType { get; set; }
        /// <summary>
        /// Row acted on by the single-order paths. IS_BY_BTS_VIOLATION reads its Order No to find
        /// bracket legs, and CreateOrder skips its status checks when this is null.
        /// </summary>
        public DataRow CurrentRow { get; set; }
        /// <summary>
        /// Rows scanned by ModifyAllOrder. An empty array returns with no message, and a null array
        /// throws inside the try there, where it is logged.
        /// </summary>
        public DataRow[] CurrentRows { get; set; }
        /// <summary>
        /// Passed by Execute to ModifyCancelOrder as its child-order flag for CancelCOPOrder and
        /// CancelCOLOrder. IS_BY_BTS_VIOLATION sets it to true when it searches the temporary child
        /// table, and nothing in this class sets it back to false.
        /// </summary>
        public bool IsChildRowGnerated { get; set; } = false;
        /// <summary>
        /// Chooses the builder in ModifyCancelOrder: true uses CreateBracketOrder and false uses
        /// CreateChildOrder.
        /// </summary>
        public bool IsBTP { get; set; } = false;
        /// <summary>
        /// Receives every single result and every error. Item1 is true for an error, which comes
        /// with a message and a null order, and false for a ready order, which comes with an empty
        /// message.
        /// </summary>
        public Action<Tuple<bool, string, IOrder>> OnModifyCancelOrder;
        /// <summary>
        /// Confirmation hook for the bulk cancel. It gets the scope text (LINKED or ALL) and a
        /// prompt, and returning false aborts. When no hook is set, the cancel proceeds without
        /// asking.
        /// </summary>
        public Func<string, string, bool> OnSqAllBktOrder;
        /// <summary>
        /// Receives the batch built by the bulk paths. When no handler is set, the list is still
        /// built but neither the batch nor the empty-list message is raised.
        /// </summary>
        public Action<List<IOrder>, OrderType, OrderInvoke> OnProcessCancelSqOffAllOrder;
        /// <summary>
        /// Entry point for every command. An exception escaping the chosen path is logged here and
        /// not rethrown, so the caller then gets neither an order nor an error tuple.
        /// </summary>
        public void Execute()
        {
            try
            {
                if (rptCommand == ReportOptions.ModifyLimit_SL)
                {
                    ModifyAllOrder();
                }
                else if (rptCommand == ReportOptions.CancelPendingOrder)
                {
                    // Bulk cancel works on the parent table and the child table held by the shared
                    // oNCOrder instance. Both tables are passed into oSqOff_CnlOrder rather than
                    // read again there.
                    DataTable dtOrder = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport;
                    DataTable dtChild = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChild;

                    // A Private login with mapped clients cancels only LINKED orders and returns
                    // here. With no mapped clients it falls through to the OptionFut check below.
                    if (UserInfo.UserId == Constants.User.Private)
                    {
                        if (Utility.MappedClientCount > 0)
                        {
                            oSqOff_CnlOrder(1, dtOrder, dtChild, Constants.OrderType.Cancel);
                            return;
                        }
                    }

                    // An OptionFut login cancels every pending active order that is not LINKED.
                    // Any login that reaches the else gets the not-available error through
                    // OnModifyCancelOrder.
                    if (UserInfo.UserId == Constants.User.OptionFut)
                    {
                        oSqOff_CnlOrder(0, dtOrder, dtChild, Constants.OrderType.Cancel);
                    }
                    else
                    {
                        Tuple<bool, string, IOrder> errorMessage = new Tuple<bool, string, IOrder>(true, "Cancel all is not available for this login.", null);
                        OnModifyCancelOrder?.Invoke(errorMessage);
                    }
                }
                else if (rptCommand == ReportOptions.CancelCOPOrder || rptCommand == ReportOptions.CancelCOLOrder)
                {
                    // IsChildRowGnerated is passed as the flag, which ModifyCancelOrder forwards
                    // to CreateBracketOrder as isTempRow when IsBTP is set.
                    ModifyCancelOrder(CurrentRow, orderType, IsChildRowGnerated);
                }
                else
                {
                    // Fallback for any other command: a modify of CurrentRow using orderType as
                    // the action. A null result means CreateOrder has already reported an error,
                    // handed a leg on, or logged an exception, so nothing more is raised here.
                    IOrder gOrder = CreateOrder(CurrentRow, orderType, OrderInvoke.Modify);
                    if (gOrder != null)
                        OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(false, "", gOrder));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.Execute", ex.Message + " : " + ex.StackTrace);
            }
        }

        #region Modify Cancel Order
        /// <summary>
        /// Builds one IOrder from a report row in one of four modes: a CNC sell image order, a
        /// square-off of the net position (MultpleOrder), a zero-quantity order whose side follows
        /// the sign of the net position (CancelOrder), or a copy of an existing order sent back
        /// with p_enuOrderType as its action (Modify). In Modify mode the row status is checked
        /// first and may be redirected to a bracket leg through IS_BY_BTS_VIOLATION. Every
        /// rejection and exception returns null; rejections raise OnModifyCancelOrder, while
        /// exceptions are only logged.
        /// </summary>
        private IOrder CreateOrder(DataRow Currentrow, OrderType p_enuOrderType, OrderInvoke invokeMode = OrderInvoke.Modify)
        {
            try
            {
                // These defaults stand when the row check below is skipped. TrackingStatus then
                // stays Invalid and later feeds the cancel-quantity rule.
                OrderCurrentStatus CurrentOrderStatus = OrderCurrentStatus.PartiallyExecuting;
                AdvOrderType CurrentOrderType = AdvOrderType.Regular;
                OrderTrackStatus TrackingStatus = OrderTrackStatus.Invalid;
                // Status checks run only in Modify mode. The square-off and image modes go
                // straight to construction.
                if (invokeMode == OrderInvoke.Modify)
                {
                    #region CheckForModifyCancel conditions
                    if (CurrentRow != null)
                    {
                        Exchange CurrentMarket = Utility.GetExchangeByCode(Currentrow["Exch"].ToString());
                        ProductType productType = Utility.GetProductType(Currentrow["PrdtTyp"].ToString(), CurrentMarket, false);
                        CurrentOrderStatus = Utility.GetOrdertatus(Currentrow["BSEStatus"].ToString());
                        CurrentOrderType = Utility.GetAdvOrderTradeType(Currentrow, true);
                        // Status, advanced type and tracking status come from lookups on the row's
                        // text columns. The tracking text is upper-cased before its lookup.
                        TrackingStatus = Utility.GetOrderTrackStatus(Currentrow["TrackingStatus"].ToString().ToUpper());
                        // A BTST bracket order in the Orderconfirmation or Pending state is never
                        // rebuilt here. Either IS_BY_BTS_VIOLATION finds a live leg and handles
                        // it, or an error is raised; both cases return null. Because productType
                        // is BTST at this point, the flag passed is true, so the temporary child
                        // table is searched first.
                        if (CurrentOrderStatus == OrderCurrentStatus.Orderconfirmation || CurrentOrderStatus == OrderCurrentStatus.Pending)
                        {
                            if (CurrentOrderType == AdvOrderType.BracketOrder || CurrentOrderType == AdvOrderType.BracketTSL_Order)
                            {
                                if (productType == ProductType.BTST)
                                {
                                    switch (p_enuOrderType)
                                    {
                                        case OrderType.Cancel:
                                            if (IS_BY_BTS_VIOLATION(productType == ProductType.BTST))
                                                return null;
                                            OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This order cannot be cancelled in its current status.", null));
                                            break;
                                        case OrderType.Modify:
                                            if (IS_BY_BTS_VIOLATION(true))
                                                return null;
                                            OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This bracket order cannot be modified in its current status.", null));
                                            break;
                                    }
                                    return null;
                                }
                            }
                        }
                        // The workable statuses are PartiallyExecuting, Partially_Executed,
                        // OrderConfirmAtExchange and OrderPendingAtExchange. This branch covers
                        // any non-Pending status, and also Pending orders whose tracking status is
                        // Pending or Open. Any status outside the four is rejected here, whatever
                        // the advanced type.
                        if (CurrentOrderStatus != OrderCurrentStatus.Pending || TrackingStatus == OrderTrackStatus.Pending || TrackingStatus == OrderTrackStatus.Open)
                        {
                            if (CurrentOrderStatus != OrderCurrentStatus.PartiallyExecuting && CurrentOrderStatus != OrderCurrentStatus.Partially_Executed && CurrentOrderStatus != OrderCurrentStatus.OrderConfirmAtExchange &&
                                                                                                                 CurrentOrderStatus != OrderCurrentStatus.OrderPendingAtExchange)
                            {
                                switch (p_enuOrderType)
                                {
                                    case OrderType.Cancel:
                                        // Suspended, on-hold and exchange-cancelled statuses skip
                                        // the leg redirect and go straight to the error. Other
                                        // statuses first try IS_BY_BTS_VIOLATION, with a true flag
                                        // only for BTST products. A true result means a leg was
                                        // handed on or rejected, so null is returned without this
                                        // error.
                                        if (!(CurrentOrderStatus == OrderCurrentStatus.OrderSuspendedInsufficientBalance || CurrentOrderStatus == OrderCurrentStatus.OrderSuspendedInsufficientQuantity || CurrentOrderStatus == OrderCurrentStatus.OrderConfirmPutOnHold || CurrentOrderStatus == OrderCurrentStatus.OrderCancelledAtExchange))
                                        {
                                            if (IS_BY_BTS_VIOLATION(productType == ProductType.BTST))
                                            {
                                                return null;
                                            }
                                        }
                                        OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This order cannot be cancelled in its current status.", null));
                                        break;

                                    case OrderType.Modify:
                                        if (!(CurrentOrderStatus == OrderCurrentStatus.OrderSuspendedInsufficientBalance || CurrentOrderStatus == OrderCurrentStatus.OrderSuspendedInsufficientQuantity || CurrentOrderStatus == OrderCurrentStatus.OrderConfirmPutOnHold || CurrentOrderStatus == OrderCurrentStatus.OrderCancelledAtExchange))
                                        {
                                            if (IS_BY_BTS_VIOLATION(productType == ProductType.BTST))
                                            {
                                                return null;
                                            }
                                        }
                                        OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This order cannot be modified in its current status.", null));
                                        break;
                                }
                                return null;
                            }
                        }
                        else if (CurrentOrderType == AdvOrderType.TSL_Order || CurrentOrderType == AdvOrderType.Regular)
                        {
                            if (CurrentOrderStatus != OrderCurrentStatus.PartiallyExecuting && CurrentOrderStatus != OrderCurrentStatus.Partially_Executed && CurrentOrderStatus != OrderCurrentStatus.OrderConfirmAtExchange &&
                                                                                                                 CurrentOrderStatus != OrderCurrentStatus.OrderPendingAtExchange)
                            {
                                switch (p_enuOrderType)
                                {
                                    case OrderType.Cancel:
                                        OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This order cannot be cancelled in its current status.", null));
                                        break;

                                    case OrderType.Modify:
                                        OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This order cannot be modified in its current status.", null));
                                        break;
                                }
                                return null;
                            }
                        }
                    }
                    #endregion
                }
                // Inner try: an exception while reading columns or building the object is logged,
                // and control reaches the return null after this block. Possible causes are a
                // missing column, a bad number or a failed cast.
                IOrder gOrder = null;
                try
                {
                    // Locals shared by the switch sections; each case assigns only the ones it
                    // uses.
                    int netQuantity;
                    IPlan plan;
                    bool isPlanUser;
                    Exchange nMarketType;
                    ProductType chainType;
                    switch (invokeMode)
                    {
                        #region CreateScripSquareOffObject
                        // Image order: a CNC Regular sell for the absolute row quantity, with
                        // customer and trader taken from the row. The symbol comes from casting
                        // the fetched scrip to CashScripMaster, so a scrip of another type throws
                        // and is logged by the inner catch.
                        case OrderInvoke.ModifyImageOrder:
                            gOrder = OrderFactory.GetOrderObject(Utility.GetExchangeByCode(Currentrow["Exch"].ToString()), AdvOrderType.Regular, null, ProductType.CNC);
                            gOrder.SetScripName(MarketData.GetScripName(gOrder.Exchange.ToString(), Currentrow["ScripCode"].ToString()));
                            if (string.IsNullOrEmpty(gOrder.ScripCode))
                            {
                                OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "Scrip details are not available for this position.", null));
                            }
                            gOrder.CustomerID = Currentrow["Cln Code"].ToString();
                            gOrder.TraderID = Currentrow["User Id"].ToString();
                            gOrder.Quantity = Math.Abs(Convert.ToInt32(Currentrow["Quantity"].ToString()));
                            gOrder.BuySell = BuySellType.Sell;
                            gOrder.InstrumentIdentifier = ((CashScripMaster)MarketData.FetchScrip(gOrder.Exchange.ToString(), gOrder.ScripCode)).Symbol;
                            return gOrder;
                        #endregion
                        #region CreateSquareOffObject
                        // Both square-off modes stamp the logged-in user's client code and login
                        // rather than the row's. They create a Day-validity Regular new order, and
                        // its product is then replaced by the lookup on the row's Product column.
                        case OrderInvoke.MultpleOrder:
                        case OrderInvoke.CancelOrder:
                            gOrder = OrderFactory.GetOrderObject(Utility.GetExchangeByCode(Currentrow["Exch"].ToString()), AdvOrderType.Regular, null, ProductType.CNC);
                            gOrder.SetScripName(MarketData.GetScripName(gOrder.Exchange.ToString(), Currentrow["Scrip Code"].ToString()));
                            gOrder.InstrumentIdentifier = Currentrow["Symbol"].ToString();
                            gOrder.CustomerID = UserInfo.ClientCode;
                            gOrder.TraderID = UserInfo.LoginID;
                            gOrder.OrderType = OrderType.NewOrder;
                            netQuantity = Convert.ToInt32(Currentrow["NetQty"].ToString());
                            // MultpleOrder reverses the net position: NetQty 50 gives Sell 50 and
                            // NetQty -20 gives Buy 20. NetQty 0 is rejected with a message and
                            // returns null.
                            if (invokeMode == OrderInvoke.MultpleOrder)
                            {
                                gOrder.Quantity = Math.Abs(netQuantity);
                                if (gOrder.Quantity == 0)
                                {
                                    OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "Net quantity is zero, there is nothing to square off.", null));
                                    return null;
                                }
                                if (netQuantity > 0)
                                    gOrder.BuySell = BuySellType.Sell;
                                else
                                    gOrder.BuySell = BuySellType.Buy;
                            }
                            else if (invokeMode == OrderInvoke.CancelOrder)
                            {
                                // CancelOrder keeps quantity 0 and picks the side from the sign of
                                // the net position: NetQty 0 or above gives Buy, and a negative
                                // value gives Sell.
                                if (netQuantity >= 0)
                                    gOrder.BuySell = BuySellType.Buy;
                                else
                                    gOrder.BuySell = BuySellType.Sell;
                                gOrder.Quantity = 0;
                            }
                            gOrder.ProductType = Utility.GetProductType(Currentrow["Product"].ToString(), gOrder.Exchange, false);
                            // These orders get a single-space GTD date, not the hyphen used by the
                            // other builders.
                            gOrder.GTDDate = " ";
                            gOrder.Validity = OrderValidity.DayOrder;
                            // BoardLot is copied only when the column text is non-empty; otherwise
                            // the value set by OrderFactory stays.
                            if (!string.IsNullOrEmpty(Currentrow["BoardLot"].ToString()))
                            {
                                gOrder.BoardLot = Convert.ToInt32(Currentrow["BoardLot"].ToString());
                            }
                            // Dealer logins also stamp their own dealer code and id on the
                            // square-off order.
                            if (UserInfo.UserId == Constants.User.Dealer)
                            {
                                gOrder.DealerCode = UserInfo.DealerCode;
                                gOrder.DealerId = UserInfo.DealerId;
                            }
                            return gOrder;
                        #endregion
                        #region CreateModifyOrdrObj
                        // Modify mode rebuilds an existing order from its row so that it can be
                        // sent back as a modify or a cancel.
                        case OrderInvoke.Modify:
                            {
                                plan = null;
                                isPlanUser = false;
                                // Plan orders are those whose ChannelUser contains PLAN, and the
                                // plan is looked up from the row. A plan user is flagged as one.
                                // Any other user is blocked from cancelling an order whose
                                // OrderFlag is LOCKED, but still gets the plan for modify or for
                                // unlocked orders.
                                if (Currentrow["ChannelUser"].ToString().Contains("PLAN"))
                                {
                                    if (Constants.CurrentUserType == Constants.UserType.PlanUser)
                                    {
                                        plan = PlanHandler.GetInstance().GetPlan(Currentrow);
                                        isPlanUser = true;
                                    }
                                    else
                                    {
                                        if (p_enuOrderType == OrderType.Cancel)
                                        {
                                            if (Currentrow["OrderFlag"].ToString() == "LOCKED")
                                            {
                                                OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "You cannot " + p_enuOrderType.ToString() + " this plan order.", null));
                                                return null;
                                            }
                                        }
                                        plan = PlanHandler.GetInstance().GetPlan(Currentrow);
                                    }
                                }
                                nMarketType = Utility.GetExchangeByCode(Currentrow["Exch"].ToString());
                                chainType = Utility.GetProductType(Currentrow["PrdtTyp"].ToString(), nMarketType, false);
                                CurrentOrderStatus = Utility.GetOrdertatus(Currentrow["BSEStatus"].ToString());
                                CurrentOrderType = Utility.GetAdvOrderTradeType(Currentrow, true);
                                // The concrete object follows the exchange, advanced type, plan
                                // and product. The later casts to ITSLOrder, IBracketOrder and
                                // IBracketTSLOrder depend on it, and each block is skipped when
                                // its cast gives null.
                                gOrder = OrderFactory.GetOrderObject(nMarketType, CurrentOrderType, plan, chainType);
                                // ReferenceNo is copied only when the table has that column and
                                // its value starts with REF.
                                if (Currentrow.Table.Columns.Contains("ReferenceNo"))
                                {
                                    if (Currentrow["ReferenceNo"].ToString().StartsWith("REF"))
                                    {
                                        gOrder.ReferenceNo = Currentrow["ReferenceNo"].ToString();
                                    }
                                }
                                if (isPlanUser)
                                {
                                    gOrder.RecommendedSource = RecommendedSource.Plan;
                                }
                                gOrder.OrderType = p_enuOrderType;
                                gOrder.OriginalQuantity = Convert.ToInt32(Currentrow["Qty"].ToString());
                                gOrder.ChannelCode = Currentrow["ChannelUser"].ToString();
                                gOrder.SetScripName(MarketData.GetScripName(gOrder.Exchange.ToString(), Currentrow["ScripCode"].ToString()));
                                gOrder.CustomerID = Currentrow["Cln Code"].ToString();
                                gOrder.TraderID = Currentrow["User Id"].ToString();
                                gOrder.BuySell = Utility.GetBuySellType(Currentrow["PrdtTyp"].ToString());
                                gOrder.ProductName = Common.GetProductName(Currentrow["PrdtTyp"].ToString());
                                gOrder.InstrumentIdentifier = Currentrow["Symbol"].ToString();
                                gOrder.OrderPrice = Convert.ToDecimal(Currentrow["Rate"].ToString());
                                // VolDisc is unboxed straight to int, so the column must hold an
                                // Int32. Any other stored type throws, and the inner catch logs
                                // it.
                                gOrder.DisclosedQty = (int)Currentrow["VolDisc"];
                                gOrder.PourSPrice = Currentrow["PourSPrice"].ToString();
                                gOrder.ExecutedQty = Currentrow["TraQty"].ToString();
                                gOrder.TriggerPrice = Convert.ToDecimal(Currentrow["Trig Price"].ToString());
                                gOrder.ExchangeOrderNumber = Currentrow["Exchange Order No."].ToString();
                                gOrder.ShareOrdID = Currentrow["Order No"].ToString();
                                gOrder.Validity = Utility.GetOrderValidity(Currentrow["Validity"].ToString());
                                // GTDDate becomes a hyphen when the column is null, empty or a
                                // hyphen, or when validity is DayOrder or NoCheck. Otherwise the
                                // dd/MM/yyyy text is parsed and rewritten with DateTime.ToString
                                // in the current culture, and unparseable text throws into the
                                // inner catch.
                                if (Currentrow["GTODate"] == null || (Currentrow["GTODate"].ToString() == "" || Currentrow["GTODate"].ToString() == "-"))
                                {
                                    gOrder.GTDDate = "-";
                                }
                                else if (gOrder.Validity == OrderValidity.DayOrder || gOrder.Validity == OrderValidity.NoCheck)
                                {
                                    gOrder.GTDDate = "-";
                                }
                                else
                                {
                                    gOrder.GTDDate = DateTime.ParseExact(Currentrow["GTODate"].ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString();
                                }

                                // TSL orders use TriggrePrice for both the trailing and the
                                // trigger price, and TrailingSL for the gap. A positive trailing
                                // price selects GreaterThan; zero or a negative price selects
                                // LesserThan.
                                if (gOrder.AdvOrderType == AdvOrderType.TSL_Order)
                                {
                                    ITSLOrder sltsl = gOrder as ITSLOrder;
                                    if (sltsl != null)
                                    {
                                        sltsl.TrailingPrice = sltsl.TSLTriggerPrice = Convert.ToDecimal(Currentrow["TriggrePrice"].ToString());
                                        sltsl.TrailingGap = Convert.ToDecimal(Currentrow["TrailingSL"].ToString());
                                        if (sltsl.TrailingPrice > 0)
                                            sltsl.TSLStatergy = TSLStatergy.GreaterThan;
                                        else
                                            sltsl.TSLStatergy = TSLStatergy.LesserThan;
                                    }
                                }
                                else
                                {
                                    // Only non-TSL orders get the bracket fields and the plan and
                                    // advisory channel handling below. TSL orders skip both and
                                    // keep the channel code copied from the row.
                                    if (gOrder.AdvOrderType == AdvOrderType.BracketOrder || gOrder.AdvOrderType == AdvOrderType.BracketTSL_Order)
                                    {
                                        IBracketOrder bracketOrder = gOrder as IBracketOrder;
                                        if (gOrder.ProductType == ProductType.BTST)
                                        {
                                            // A partially executed BTST modify keeps only the
                                            // stop-loss of the order's own side. A Buy takes Buy
                                            // SL and sets SellSLRate to 0, and a Sell does the
                                            // reverse.
                                            if (CurrentOrderStatus == OrderCurrentStatus.Partially_Executed && gOrder.OrderType == OrderType.Modify)
                                            {
                                                decimal slRate = default(decimal);
                                                if (gOrder.BuySell == BuySellType.Buy)
                                                {
                                                    if (bracketOrder != null)
                                                    {
                                                        slRate = decimal.Parse(Currentrow["Buy SL"].ToString());
                                                        bracketOrder.BuySLRate = slRate;
                                                        bracketOrder.SellSLRate = 0m;
                                                    }
                                                }
                                                else if (bracketOrder != null)
                                                {
                                                    slRate = decimal.Parse(Currentrow["Sell SL"].ToString());
                                                    bracketOrder.SellSLRate = slRate;
                                                    bracketOrder.BuySLRate = 0m;
                                                }
                                            }
                                            else if (bracketOrder != null)
                                            {
                                                decimal buySLRate = Convert.ToDecimal(Currentrow["Buy SL"].ToString());
                                                decimal sellSLRate = Convert.ToDecimal(Currentrow["Sell SL"].ToString());
                                                // A stored zero becomes null. For example, Buy SL 0
                                                // and Sell SL 95.5 give BuySLRate null and
                                                // SellSLRate 95.5.
                                                bracketOrder.BuySLRate = buySLRate == decimal.Zero ? (decimal?)null : buySLRate;
                                                bracketOrder.SellSLRate = sellSLRate == decimal.Zero ? (decimal?)null : sellSLRate;
                                            }
                                        }
                                        else if (bracketOrder != null)
                                        {
                                            // Non-BTST brackets keep both stop-loss rates as read,
                                            // zeros included.
                                            bracketOrder.BuySLRate = Convert.ToDecimal(Currentrow["Buy SL"].ToString());
                                            bracketOrder.SellSLRate = Convert.ToDecimal(Currentrow["Sell SL"].ToString());
                                        }
                                        if (bracketOrder != null)
                                        {
                                            bracketOrder.TargetPrice = Convert.ToDecimal(Currentrow["Trgt Rate"].ToString());
                                        }
                                        // In Modify mode CurrentStatus is stamped only for bracket
                                        // orders.
                                        gOrder.CurrentStatus = CurrentOrderStatus;
                                        if (gOrder.AdvOrderType == AdvOrderType.BracketTSL_Order)
                                        {
                                            IBracketTSLOrder bracketTslOrder = gOrder as IBracketTSLOrder;
                                            if (bracketTslOrder != null)
                                            {
                                                // Bracket TSL orders take their trailing price from
                                                // the TSL Value column, and its sign picks the
                                                // strategy as for TSL orders.
                                                bracketTslOrder.TrailingPrice = Convert.ToDecimal(Currentrow["TSL Value"].ToString());
                                                if (bracketTslOrder.TrailingPrice > 0)
                                                    bracketTslOrder.TSLStatergy = TSLStatergy.GreaterThan;
                                                else
                                                    bracketTslOrder.TSLStatergy = TSLStatergy.LesserThan;
                                            }
                                        }
                                    }
                                    // Plan channels other than PLAN-SELF are handled here. Plan
                                    // users attach the plan with a locked flag that is true only
                                    // when OrderFlag is LOCKED. Other users cannot cancel LOCKED
                                    // orders; an exact PLAN channel is replaced by
                                    // IgniteChannelCode, and any other PLAN channel attaches the
                                    // plan unlocked.
                                    if (Currentrow["ChannelUser"].ToString().Contains("PLAN") && Currentrow["ChannelUser"].ToString() != "PLAN-SELF")
                                    {
                                        if (Constants.CurrentUserType == Constants.UserType.PlanUser)
                                        {
                                            if (Currentrow["OrderFlag"].ToString() == "LOCKED")
                                            {
                                                PlanHandler.GetInstance().AttachPlan(gOrder, true, Currentrow["ChannelUser"].ToString());
                                            }
                                            else
                                            {
                                                PlanHandler.GetInstance().AttachPlan(gOrder, false, Currentrow["ChannelUser"].ToString());
                                            }
                                        }
                                        else
                                        {
                                            if (p_enuOrderType == OrderType.Cancel)
                                            {
                                                if (Currentrow["OrderFlag"].ToString() == "LOCKED")
                                                {
                                                    OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "You cannot " + p_enuOrderType.ToString() + " this plan order.", null));
                                                    return null;
                                                }
                                            }
                                            if (Currentrow["ChannelUser"].ToString() == "PLAN")
                                            {
                                                gOrder.ChannelCode = Constants.IgniteChannelCode;
                                            }
                                            else if (Currentrow["ChannelUser"].ToString().Contains("PLAN"))
                                            {
                                                if (Currentrow["ChannelUser"].ToString() != "PLAN-SELF")
                                                {
                                                    PlanHandler.GetInstance().AttachPlan(gOrder, false, Currentrow["ChannelUser"].ToString());
                                                }
                                            }
                                        }
                                        // RecommendedSource ends as Plan only for plan users. For
                                        // everyone else it is set to None after the plan
                                        // attachment.
                                        if (Constants.CurrentUserType == Constants.UserType.PlanUser)
                                            gOrder.RecommendedSource = RecommendedSource.Plan;
                                        else
                                            gOrder.RecommendedSource = RecommendedSource.None;
                                    }
                                    else if (Currentrow["ChannelUser"].ToString().Contains("ADV"))
                                    {
                                        string advisoryTag = string.Empty;
                                        if (UserInfo.UserId == Constants.User.OptionFut)
                                        {
                                            if (gOrder.AdvOrderType == AdvOrderType.BracketOrder)
                                            {
                                                if (CurrentOrderStatus == OrderCurrentStatus.Pending)
                                                {
                                                    advisoryTag = "AUTO";
                                                }
                                                else
                                                {
                                                    gOrder.RecommendedSource = RecommendedSource.Advisory;
                                                    advisoryTag = "ADV";
                                                }
                                            }
                                            else
                                            {
                                                advisoryTag = "REGULAR";
                                                gOrder.RecommendedSource = RecommendedSource.None;
                                            }
                                            if (advisoryTag != "AUTO")
                                            {
                                                gOrder.OrderNote = gOrder.OrderNote + "|" + Currentrow["ChannelUser"].ToString() + "|ADV";
                                            }
                                        }
                                        else
                                        {
                                            gOrder.RecommendedSource = RecommendedSource.Advisory;
                                            gOrder.OrderNote = gOrder.OrderNote + "|" + Currentrow["ChannelUser"].ToString() + "|ADV";
                                        }
                                    }
                                }

                                // Cancel sends the unfilled remainder (Qty minus TraQty) unless
                                // the order is Pending, in which case it sends the full Qty. For
                                // example, Qty 100 with TraQty 40 gives 60, while a Pending order
                                // gives 100.
                                if (p_enuOrderType == OrderType.Cancel)
                                {
                                    if (CurrentOrderStatus != OrderCurrentStatus.Pending)
                                    {
                                        gOrder.Quantity = Convert.ToInt32(Currentrow["Qty"].ToString()) - Convert.ToInt32(Currentrow["TraQty"].ToString());
                                    }
                                    else
                                    {
                                        gOrder.Quantity = Convert.ToInt32(Currentrow["Qty"].ToString());
                                    }
                                    // The first group of conditions holds whenever the second
                                    // does, so this override runs only for BracketOrder and
                                    // BracketTSL_Order. For those it sends the remainder while
                                    // partially executing or executed, and the full Qty otherwise.
                                    if ((TrackingStatus == OrderTrackStatus.Invalid || gOrder.AdvOrderType == AdvOrderType.BracketOrder || gOrder.AdvOrderType == AdvOrderType.BracketTSL_Order || gOrder.AdvOrderType == AdvOrderType.TSL_Order)
                                        && (gOrder.AdvOrderType == AdvOrderType.BracketOrder || gOrder.AdvOrderType == AdvOrderType.BracketTSL_Order))
                                    {
                                        if (CurrentOrderStatus == OrderCurrentStatus.PartiallyExecuting || CurrentOrderStatus == OrderCurrentStatus.Partially_Executed)
                                        {
                                            gOrder.Quantity = Convert.ToInt32(Currentrow["Qty"].ToString()) - Convert.ToInt32(Currentrow["TraQty"].ToString());
                                        }
                                        else
                                        {
                                            gOrder.Quantity = Convert.ToInt32(Currentrow["Qty"].ToString());
                                        }
                                    }
                                }
                                else if (p_enuOrderType == OrderType.Modify)
                                {
                                    // Modify of a BracketOrder sends the full Qty. Every other
                                    // type, BracketTSL_Order included, sends the unfilled
                                    // remainder.
                                    if (gOrder.AdvOrderType == AdvOrderType.BracketOrder)
                                    {
                                        gOrder.Quantity = Convert.ToInt32(Currentrow["Qty"].ToString());
                                    }
                                    else
                                    {
                                        gOrder.Quantity = Convert.ToInt32(Currentrow["Qty"].ToString()) - Convert.ToInt32(Currentrow["TraQty"].ToString());
                                    }
                                }
                                else
                                {
                                    // Any other action is only logged: Quantity keeps the value
                                    // OrderFactory gave it, and the order still goes through the
                                    // exchange check below.
                                    Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.CreateOrder invalid order type", " : " + p_enuOrderType.ToString());
                                }

                                // Final gate: the advanced order type must be allowed on the
                                // order's exchange; otherwise the caller gets an error and null.
                                if (Common.IsAdvOrderTypeAllowed(gOrder.AdvOrderType, gOrder.Exchange))
                                {
                                    return gOrder;
                                }
                                OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This order type is not allowed for the selected exchange.", null));
                                return null;
                            }
                        #endregion
                    }
                }
                catch (Exception objException)
                {
                    Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.CreateOrder object", objException.Message + " : " + objException.StackTrace);
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.CreateOrder", ex.Message + " : " + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Looks for a live leg of CurrentRow's bracket order and hands it to ModifyCancelOrder
        /// with the instance's orderType. True means a leg was handled or an error raised, so the
        /// caller returns; false means nothing matched, and the caller raises its own status error.
        /// With the flag false only dtReportChild legs are scanned. With it true, dtReportChildTemp
        /// is checked by MainOrderNo first, falling back to the dtReportChild scan.
        /// </summary>
        private bool IS_BY_BTS_VIOLATION(bool isChildRowGenerated = false)
        {
            DataTable dtChild = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChild;
            string filterExpress = "ParentOrderNo = '";
            object oOrderNo = CurrentRow["Order No"];
            string orderNo;
            if (oOrderNo == null)
            {
                orderNo = null;
            }
            else
            {
                orderNo = oOrderNo.ToString();
            }
            // When the parent does not have exactly two legs in dtReportChild, CreateBKTRows is
            // called with its order number before the scans below.
            if (dtChild.Select(filterExpress + orderNo + "'").Length != 2)
            {
                DataView bracketOrder = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.CreateBKTRows(CurrentRow["Order No"].ToString());
            }
            if (!isChildRowGenerated)
            {
                DataTable dtChild2 = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChild;
                string eText = "ParentOrderNo = '";
                object oOrderNo2 = CurrentRow["Order No"];
                string childFilterExp;
                if (oOrderNo2 == null)
                {
                    childFilterExp = null;
                }
                else
                {
                    childFilterExp = oOrderNo2.ToString();
                }
                // The first leg in one of the four workable statuses is handed on as a
                // non-temporary row and ends the search; legs in other statuses are passed over.
                foreach (DataRow childRow in dtChild2.Select(eText + childFilterExp + "'"))
                {
                    OrderCurrentStatus currentOrderStatus = Utility.GetOrdertatus(childRow["BSEStatus"].ToString());
                    switch (currentOrderStatus)
                    {
                        case OrderCurrentStatus.PartiallyExecuting:
                        case OrderCurrentStatus.Partially_Executed:
                        case OrderCurrentStatus.OrderConfirmAtExchange:
                        case OrderCurrentStatus.OrderPendingAtExchange:
                            ModifyCancelOrder(childRow, orderType, false);
                            return true;
                    }
                }
            }
            else
            {
                // Setting this property makes a later Execute with CancelCOPOrder or
                // CancelCOLOrder pass true as the child flag.
                IsChildRowGnerated = true;
                DataTable dtChildTemp = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChildTemp;
                string eText = "MainOrderNo = '";
                object oOrderNoTemp = CurrentRow["Order No"];
                string childFilterExp;
                if (oOrderNoTemp == null)
                {
                    childFilterExp = null;
                }
                else
                {
                    childFilterExp = oOrderNoTemp.ToString();
                }
                DataRow[] rows = dtChildTemp.Select(eText + childFilterExp + "'");
                // With no temporary row, dtReportChild legs are scanned as in the other branch,
                // here also accepting PartiallyExecuted.
                if (rows.Length == 0)
                {
                    DataTable dtChild2 = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChild;
                    string eText2 = "ParentOrderNo = '";
                    object oOrderNo2 = CurrentRow["Order No"];
                    string childFilterExp2;
                    if (oOrderNo2 == null)
                    {
                        childFilterExp2 = null;
                    }
                    else
                    {
                        childFilterExp2 = oOrderNo2.ToString();
                    }
                    foreach (DataRow childRow in dtChild2.Select(eText2 + childFilterExp2 + "'"))
                    {
                        OrderCurrentStatus currentOrderStatus2 = Utility.GetOrdertatus(childRow["BSEStatus"].ToString());
                        switch (currentOrderStatus2)
                        {
                            case OrderCurrentStatus.PartiallyExecuting:
                            case OrderCurrentStatus.Partially_Executed:
                            case OrderCurrentStatus.OrderConfirmAtExchange:
                            case OrderCurrentStatus.OrderPendingAtExchange:
                            case OrderCurrentStatus.PartiallyExecuted:
                                ModifyCancelOrder(childRow, orderType, false);
                                return true;
                        }
                    }
                }
                else
                {
                    // Only the first temporary row is examined. It is used while
                    // PartiallyExecuting, OrderConfirmAtExchange or OrderPendingAtExchange, but a
                    // zero Trig Price stops it with an error. Otherwise it is passed with the
                    // child flag true, which CreateBracketOrder uses as isTempRow when IsBTP is
                    // set. Any other status falls through to false.
                    OrderCurrentStatus currentOrderStatus3 = Utility.GetOrdertatus(rows[0]["BSEStatus"].ToString());
                    switch (currentOrderStatus3)
                    {
                        case OrderCurrentStatus.PartiallyExecuting:
                        case OrderCurrentStatus.OrderConfirmAtExchange:
                        case OrderCurrentStatus.OrderPendingAtExchange:
                            if (decimal.Parse(rows[0]["Trig Price"].ToString()) == decimal.Zero)
                            {
                                OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "This order cannot be modified as the trigger price is not available.", null));
                                return true;
                            }
                            ModifyCancelOrder(rows[0], orderType, true);
                            return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Bulk modify over CurrentRows: each non-null row yields at most one order, and the
        /// non-null results are sent together as one Modify batch. A row that gives null is
        /// dropped, though CreateOrder may still raise an error for it.
        /// </summary>
        private void ModifyAllOrder()
        {
            try
            {
                if (CurrentRows.Length == 0)
                {
                    return;
                }

                List<IOrder> listOrders = new List<IOrder>();

                foreach (DataRow dRows in CurrentRows)
                {
                    if (dRows != null)
                    {
                        string strOrderClassification = dRows["OrderClassification"].ToString();
                        string strOrderStatus = dRows["BSEStatus"].ToString().ToUpper();

                        IOrder updatedOrder = null;
                        // Both sides of the status test are upper-cased, so the match ignores
                        // case. AUTO or AUTO QUEUED orders pending at the broker are modified
                        // through their first active leg in dtReportChild, and such an order with
                        // no active leg is skipped.
                        if ((strOrderClassification == "AUTO" || strOrderClassification == "AUTO QUEUED") && strOrderStatus == "Auto Pending At Broker".ToUpperInvariant())
                        {
                            StringBuilder expression = new StringBuilder();
                            expression.Append("[ParentOrderNo] = '").Append(dRows["Order No"]);
                            expression.Append("' AND ActiveStatus = 'ACTIVE'");
                            DataRow[] rowChild = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChild.Select(expression.ToString());
                            if (rowChild.Length == 0)
                            {
                                continue;
                            }
                            // BO BUY and BO SELL legs go to the bracket builder and other legs to
                            // the child builder, both in silent mode, so their status rejections
                            // raise no message here.
                            if (rowChild[0]["PrdtTyp"].ToString().ToUpper() == "BO BUY" || rowChild[0]["PrdtTyp"].ToString().ToUpper() == "BO SELL")
                            {
                                updatedOrder = CreateBracketOrder(rowChild[0], OrderType.Modify, true, false);
                            }
                            else
                            {
                                updatedOrder = CreateChildOrder(rowChild[0], OrderType.Modify, true);
                            }
                        }
                        else if (strOrderStatus == "Order Confirmed At Exchange".ToUpperInvariant() || strOrderStatus == "Pending At Exchange".ToUpperInvariant()
                            || strOrderStatus == "Partially Executed".ToUpperInvariant() || strOrderStatus == "Trigger Pending".ToUpperInvariant())
                        {
                            updatedOrder = CreateOrder(dRows, OrderType.Modify, OrderInvoke.Modify);
                        }

                        if (updatedOrder != null)
                        {
                            listOrders.Add(updatedOrder);
                        }
                    }
                }

                // An empty result list gives a single no-orders message instead of an empty batch.
                if (OnProcessCancelSqOffAllOrder != null)
                {
                    if (listOrders.Count > 0)
                    {
                        OnProcessCancelSqOffAllOrder(listOrders, OrderType.Modify, OrderInvoke.Modify);
                    }
                    else
                    {
                        OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "No orders are available to modify.", null));
                    }
                }
            }
            catch (Exception objException)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.ModifyAllOrder", objException.Message + " : " + objException.StackTrace);
            }
        }
        #endregion

        #region Bracket Order
        /// <summary>
        /// Builds the order for one bracket leg from the leg row and its parent in dtOrderReport.
        /// isTempRow finds the parent by MainOrderNo (dtReportChildTemp rows); otherwise
        /// ParentOrderNo is used. A PartiallyExecuted parent is rebuilt from its own row. Otherwise
        /// the order comes from the leg, with BTST mixing parent price and side with leg stop
        /// values. Null is returned on rejection or exception. isSilent hides status and modify
        /// messages only, not LOCKED plan errors.
        /// </summary>
        private IOrder CreateBracketOrder(DataRow row, OrderType pOrderType, bool isSilent = false, bool isTempRow = false)
        {
            OrderCurrentStatus orderStatus;
            bool isValid;
            IOrder order;
            DataRow[] parentRows;
            DataRow parentRow;
            bool isConfirmed;
            IPlan plan;
            bool isPlanUser;
            try
            {
                orderStatus = Utility.GetOrdertatus(row["BSEStatus"].ToString());
                isValid = IsValidOrderStatus(orderStatus, pOrderType, isSilent, false);
                // A leg typed BO BUY or BO SELL, compared case-insensitively, cannot be modified
                // here; only a cancel continues for such legs.
                if (pOrderType == OrderType.Modify)
                {
                    if (row["PrdtTyp"].ToString().ToUpper() == "BO BUY" || row["PrdtTyp"].ToString().ToUpper() == "BO SELL")
                    {
                        if (!isSilent)
                        {
                            OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "Bracket orders cannot be modified from the order book.", null));
                        }
                        return null;
                    }
                }
                if (!isValid)
                {
                    return null;
                }
                order = null;
                if (isTempRow)
                {
                    parentRows = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("[Order No] = '" + row["MainOrderNo"].ToString() + "'");
                }
                else
                {
                    parentRows = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("[Order No] = '" + row["ParentOrderNo"].ToString() + "'");
                }
                // A leg whose parent is not in dtOrderReport gives null with no message.
                if (parentRows.Length == 0)
                {
                    return null;
                }
                parentRow = parentRows[0];
                orderStatus = Utility.GetOrdertatus(parentRow["BSEStatus"].ToString());
                isValid = IsValidOrderStatus(orderStatus, pOrderType, isSilent, true);
                // From here on orderStatus holds the parent's status. isConfirmed is true when the
                // parent is Pending, or in Orderconfirmation with more than zero traded quantity,
                // and it is copied only in the leg-based branch.
                isConfirmed = orderStatus == OrderCurrentStatus.Pending || (orderStatus == OrderCurrentStatus.Orderconfirmation && Convert.ToInt64(parentRow["TraQty"].ToString()) > 0L);
                if (!isValid)
                {
                    return null;
                }
                plan = null;
                isPlanUser = false;
                // Plan handling follows CreateOrder but reads the parent row, including the LOCKED
                // cancel block for non-plan users.
                if (parentRow["ChannelUser"].ToString().Contains("PLAN"))
                {
                    if (Constants.CurrentUserType == Constants.UserType.PlanUser)
                    {
                        plan = PlanHandler.GetInstance().GetPlan(parentRow);
                        isPlanUser = true;
                    }
                    else
                    {
                        if (pOrderType == OrderType.Cancel)
                        {
                            if (parentRow["OrderFlag"].ToString() == "LOCKED")
                            {
                                OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "You cannot " + pOrderType.ToString() + " this plan order.", null));
                                return null;
                            }
                        }
                        plan = PlanHandler.GetInstance().GetPlan(parentRow);
                    }
                }
                // PartiallyExecuted parent: the order copies the parent's number, type, side,
                // product, trigger, validity and price, with DisclosedQty 0. Afterwards only the
                // status, scrip, customer, trader and symbol come from the leg.
                if (orderStatus == OrderCurrentStatus.PartiallyExecuted)
                {
                    AdvOrderType advOrderType = Utility.GetAdvOrderTradeType(parentRow, true);
                    order = OrderFactory.GetOrderObject(Utility.GetExchangeByCode(parentRow["Exch"].ToString()), advOrderType, plan, ProductType.CNC);
                    order.ShareOrdID = parentRow["Order No"].ToString();
                    if (isPlanUser)
                    {
                        order.RecommendedSource = RecommendedSource.Plan;
                    }
                    orderStatus = Utility.GetOrdertatus(parentRow["BSEStatus"].ToString());
                    if (orderStatus == OrderCurrentStatus.Partially_Executed)
                    {
                        order.Quantity = Convert.ToInt32(parentRows[0]["Qty"].ToString()) - Convert.ToInt32(parentRows[0]["TraQty"].ToString());
                    }
                    else
                    {
                        order.Quantity = Convert.ToInt32(parentRows[0]["Qty"].ToString());
                    }
                    order.DisclosedQty = 0;
                    order.BuySell = Utility.GetBuySellType(parentRow["PrdtTyp"].ToString());
                    order.ProductType = Utility.GetProductType(parentRow["PrdtTyp"].ToString(), order.Exchange, false);
                    order.ProductName = Common.GetProductName(parentRow["PrdtTyp"].ToString());
                    order.TriggerPrice = Convert.ToDecimal(parentRow["Trig Price"].ToString());
                    if (order.AdvOrderType == AdvOrderType.TSL_Order)
                    {
                        ITSLOrder sltsl = order as ITSLOrder;
                        if (sltsl != null)
                        {
                            sltsl.TrailingPrice = sltsl.TSLTriggerPrice = Convert.ToDecimal(parentRow["TriggrePrice"].ToString());
                            sltsl.TrailingGap = Convert.ToDecimal(parentRow["TrailingSL"].ToString());
                            if (sltsl.TrailingPrice > 0)
                                sltsl.TSLStatergy = TSLStatergy.GreaterThan;
                            else
                                sltsl.TSLStatergy = TSLStatergy.LesserThan;
                        }
                    }
                    else
                    {
                        if (order.AdvOrderType == AdvOrderType.BracketOrder || order.AdvOrderType == AdvOrderType.BracketTSL_Order)
                        {
                            IBracketOrder bracketOrder = order as IBracketOrder;
                            if (bracketOrder != null)
                            {
                                // BTST parents turn a zero stop-loss rate into null; other
                                // products copy both rates as read.
                                if (order.ProductType == ProductType.BTST)
                                {
                                    decimal buySLRate = Convert.ToDecimal(parentRow["Buy SL"].ToString());
                                    decimal sellSLRate = Convert.ToDecimal(parentRow["Sell SL"].ToString());
                                    bracketOrder.BuySLRate = buySLRate == decimal.Zero ? (decimal?)null : buySLRate;
                                    bracketOrder.SellSLRate = sellSLRate == decimal.Zero ? (decimal?)null : sellSLRate;
                                }
                                else
                                {
                                    bracketOrder.BuySLRate = Convert.ToDecimal(parentRow["Buy SL"].ToString());
                                    bracketOrder.SellSLRate = Convert.ToDecimal(parentRow["Sell SL"].ToString());
                                }
                                bracketOrder.TargetPrice = Convert.ToDecimal(parentRow["Trgt Rate"].ToString());
                            }
                            order.CurrentStatus = orderStatus;
                            if (order.AdvOrderType == AdvOrderType.BracketTSL_Order)
                            {
                                ITSLOrder tslOrder = order as ITSLOrder;
                                if (tslOrder != null)
                                {
                                    // Bracket TSL here takes the trigger from the leg's
                                    // TriggrePrice and sets the trailing price to PriceorStopPrice
                                    // minus it, or to zero when the order is not an IBracketOrder.
                                    // For example, 250 and 4 give 246, which selects GreaterThan.
                                    tslOrder.TSLTriggerPrice = Convert.ToDecimal(row["TriggrePrice"].ToString());
                                    tslOrder.TrailingPrice = bracketOrder == null ? decimal.Zero : bracketOrder.PriceorStopPrice - tslOrder.TSLTriggerPrice;
                                    if (tslOrder.TrailingPrice > 0)
                                        tslOrder.TSLStatergy = TSLStatergy.GreaterThan;
                                    else
                                        tslOrder.TSLStatergy = TSLStatergy.LesserThan;
                                }
                            }
                        }
                        // Advisory parents get the |channel|ADV note, and the tail of this method
                        // splits that note to read the channel code.
                        if (parentRow["ChannelUser"].ToString().Contains("ADV"))
                        {
                            order.RecommendedSource = RecommendedSource.Advisory;
                            order.OrderNote = order.OrderNote + "|" + parentRow["ChannelUser"].ToString() + "|ADV";
                        }
                    }
                    // A parent GTO date that is null, empty or a hyphen maps to a hyphen; any
                    // other text must be dd/MM/yyyy, or the parse throws into the catch.
                    if (parentRow["GTODate"] == null || (parentRow["GTODate"].ToString() == "" || parentRow["GTODate"].ToString() == "-"))
                    {
                        order.GTDDate = "-";
                    }
                    else
                    {
                        order.GTDDate = DateTime.ParseExact(parentRow["GTODate"].ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString();
                    }
                    order.Validity = Utility.GetOrderValidity(parentRow["Validity"].ToString());
                    order.OrderPrice = Convert.ToDecimal(parentRow["Rate"].ToString());
                    order.ExchangeOrderNumber = parentRow["Exchange Order No."].ToString();
                    order.ExecutedQty = parentRow["TraQty"].ToString();
                }
                else
                {
                    // Leg-based branch. The type comes from the leg's exact, case-sensitive BO BUY
                    // or BO SELL text: a TRAILING parent gives BracketTSL_Order, a plan-free one
                    // gives BracketOrder, and one with a plan gives the parent's derived type. Any
                    // other leg type stays Regular.
                    AdvOrderType advOrderType = AdvOrderType.Regular;
                    if (row["PrdtTyp"].ToString() == "BO BUY" || row["PrdtTyp"].ToString() == "BO SELL")
                    {
                        if (parentRow["OrderFlag"].ToString() == "TRAILING")
                        {
                            advOrderType = AdvOrderType.BracketTSL_Order;
                        }
                        else if (plan == null)
                        {
                            advOrderType = AdvOrderType.BracketOrder;
                        }
                        else
                        {
                            advOrderType = Utility.GetAdvOrderTradeType(parentRow, true);
                        }
                    }
                    Exchange exchange = Utility.GetExchangeByCode(row["Exch"].ToString());
                    ProductType productType = Utility.GetProductType(row["PrdtTyp"].ToString(), exchange, false);
                    order = OrderFactory.GetOrderObject(exchange, advOrderType, plan, productType);
                    order.IsConfirmed = isConfirmed;
                    order.ShareOrdID = row["Order No"].ToString();
                    // Quantity is the leg's unfilled remainder; for example, Qty 75 with TraQty 25
                    // gives 50.
                    order.Quantity = Convert.ToInt32(row["Qty"].ToString()) - Convert.ToInt32(row["TraQty"].ToString());
                    order.DisclosedQty = Convert.ToInt32(row["VolDisc"].ToString());
                    order.Validity = Utility.GetOrderValidity(row["Validity"].ToString());
                    // Empty or hyphen text maps to a hyphen; any other text must be dd/MM/yyyy, or
                    // the parse throws into the catch.
                    if (row["GTODate"].ToString() == null || (row["GTODate"].ToString() == "" || row["GTODate"].ToString() == "-"))
                    {
                        order.GTDDate = "-";
                    }
                    else
                    {
                        order.GTDDate = DateTime.ParseExact(row["GTODate"].ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString();
                    }
                    order.PourSPrice = parentRow["PourSPrice"].ToString();
                    order.ExecutedQty = row["TraQty"].ToString();
                    order.OrderType = pOrderType;
                    order.ExchangeOrderNumber = parentRow["Exchange Order No."].ToString();
                    // BTST: side, price and trigger come from the parent, while BracketBuySell is
                    // the leg's own side.
                    if (order.ProductType == ProductType.BTST)
                    {
                        order.BuySell = Utility.GetBuySellType(parentRow["PrdtTyp"].ToString());
                        order.OrderPrice = Convert.ToDecimal(parentRow["Rate"].ToString());
                        order.TriggerPrice = Convert.ToDecimal(parentRow["Trig Price"].ToString());
                        IBracketOrder bracketOrder = order as IBracketOrder;
                        if (bracketOrder != null)
                        {
                            bracketOrder.BracketBuySell = Utility.GetBuySellType(row["PrdtTyp"].ToString());
                        }
                        // Temporary rows carry the open leg's values. Trig Price becomes the
                        // target and PourSPrice the stop price. TrailingSL becomes the stop-loss
                        // on the side opposite BracketBuySell, so a Buy leg sets SellSLRate, with
                        // zero meaning null.
                        if (isTempRow)
                        {
                            if (bracketOrder != null)
                            {
                                bracketOrder.TargetPrice = Convert.ToDecimal(row["Trig Price"].ToString());
                                decimal trailingSL = Convert.ToDecimal(row["TrailingSL"].ToString());
                                if (bracketOrder.BracketBuySell == BuySellType.Buy)
                                {
                                    bracketOrder.SellSLRate = trailingSL == decimal.Zero ? (decimal?)null : trailingSL;
                                }
                                else
                                {
                                    bracketOrder.BuySLRate = trailingSL == decimal.Zero ? (decimal?)null : trailingSL;
                                }
                                bracketOrder.PriceorStopPrice = Convert.ToDecimal(row["PourSPrice"].ToString());
                                bracketOrder.BracketBuySell = Utility.GetBuySellType(row["PrdtTyp"].ToString());
                            }
                        }
                        else if (order.AdvOrderType == AdvOrderType.BracketOrder && orderStatus == OrderCurrentStatus.Partially_Executed)
                        {
                            order.ShareOrdID = parentRow["Order No"].ToString();
                            order.OrderType = OrderType.Modify;
                            order.ExchangeOrderNumber = parentRow["Exchange Order No."].ToString();
                            order.OrderPrice = decimal.Zero;
                            order.ExecutedQty = parentRow["TraQty"].ToString();
                            order.Quantity = Convert.ToInt32(parentRow["Qty"].ToString()) - Convert.ToInt32(parentRow["TraQty"].ToString());
                            IBracketOrder modifyBracketOrder = order as IBracketOrder;
                            if (modifyBracketOrder != null)
                            {
                                modifyBracketOrder.TargetPrice = decimal.Zero;
                            }
                            decimal slRate = default(decimal);
                            if (modifyBracketOrder != null)
                            {
                                if (order.BuySell == BuySellType.Buy)
                                {
                                    slRate = decimal.Parse(parentRow["Buy SL"].ToString());
                                    modifyBracketOrder.BuySLRate = slRate;
                                    modifyBracketOrder.SellSLRate = 0m;
                                }
                                else
                                {
                                    slRate = decimal.Parse(parentRow["Sell SL"].ToString());
                                    modifyBracketOrder.SellSLRate = slRate;
                                    modifyBracketOrder.BuySLRate = 0m;
                                }
                            }
                        }
                        else if (bracketOrder != null)
                        {
                            bracketOrder.TargetPrice = Convert.ToDecimal(parentRow["Trgt Rate"].ToString());
                            if (row["PrdtTyp"].ToString() == "BO BUY")
                            {
                                decimal buySLRate = Convert.ToDecimal(parentRow["Buy SL"].ToString());
                                bracketOrder.BuySLRate = buySLRate == decimal.Zero ? (decimal?)null : buySLRate;
                            }
                            else
                            {
                                decimal sellSLRate = Convert.ToDecimal(parentRow["Sell SL"].ToString());
                                bracketOrder.SellSLRate = sellSLRate == decimal.Zero ? (decimal?)null : sellSLRate;
                            }
                        }
                        if (bracketOrder != null)
                        {
                            // Every BTST bracket built here marks its child action as Cancel,
                            // whatever pOrderType is.
                            bracketOrder.ChildOrderType = OrderType.Cancel;
                        }
                        // The bracket TSL trailing price is the stop price plus the leg's trigger
                        // for Sell orders, and minus it for Buy orders. For example, stop 120 with
                        // trigger 3 gives 123 for Sell and 117 for Buy. A positive result selects
                        // GreaterThan; otherwise LesserThan is used.
                        if (order.AdvOrderType == AdvOrderType.BracketTSL_Order)
                        {
                            IBracketTSLOrder bracketTslOrder = order as IBracketTSLOrder;
                            if (bracketTslOrder != null)
                            {
                                bracketTslOrder.TSLTriggerPrice = Convert.ToDecimal(row["TriggrePrice"].ToString());
                                if (order.BuySell == BuySellType.Sell)
                                {
                                    bracketTslOrder.TrailingPrice = bracketTslOrder.PriceorStopPrice + bracketTslOrder.TSLTriggerPrice;
                                }
                                else
                                {
                                    bracketTslOrder.TrailingPrice = bracketTslOrder.PriceorStopPrice - bracketTslOrder.TSLTriggerPrice;
                                }
                                if (bracketTslOrder.TrailingPrice > 0)
                                    bracketTslOrder.TSLStatergy = TSLStatergy.GreaterThan;
                                else
                                    bracketTslOrder.TSLStatergy = TSLStatergy.LesserThan;
                            }
                        }
                    }
                    else
                    {
                        // Non-BTST legs take side, price and trigger from the leg row.
                        order.BuySell = Utility.GetBuySellType(row["PrdtTyp"].ToString());
                        order.OrderPrice = Convert.ToDecimal(row["Rate"].ToString());
                        order.TriggerPrice = Convert.ToDecimal(row["Trig Price"].ToString());
                    }
                }
                // orderStatus was replaced by the parent's status earlier, so CurrentStatus is the
                // parent's in both branches. Scrip, customer, trader and symbol always come from
                // the leg row.
                order.CurrentStatus = orderStatus;
                order.SetScripName(MarketData.GetScripName(order.Exchange.ToString(), row["ScripCode"].ToString()));
                order.CustomerID = row["Cln Code"].ToString();
                order.TraderID = row["User Id"].ToString();
                order.InstrumentIdentifier = row["Symbol"].ToString();
                // Non-plan orders get a channel code. Advisory ones take the second |-separated
                // field of OrderNote, which is the channel when the note was empty before the
                // suffix was added: "|ADV-X|ADV" gives ADV-X. All others get NA.
                if (order.RecommendedSource != RecommendedSource.Plan)
                {
                    if (order.RecommendedSource == RecommendedSource.Advisory)
                        order.ChannelCode = order.OrderNote.Split(new char[] { '|' })[1];
                    else
                        order.ChannelCode = "NA";
                }
                return order;
            }
            catch (Exception objException)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.CreateChildOrder", objException.Message + " : " + objException.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Builds a cancel or modify for a non-bracket leg. Only five leg statuses are accepted. A
        /// PartiallyExecuted leg is replaced by an order for its parent from dtOrderReport; any
        /// other accepted leg becomes a Regular order built from the leg itself. Null is returned
        /// on rejection or exception.
        /// </summary>
        private IOrder CreateChildOrder(DataRow row, OrderType pOrderType, bool isSilent = false)
        {
            try
            {
                OrderCurrentStatus orderStatus = Utility.GetOrdertatus(row["BSEStatus"].ToString());
                IOrder order;
                switch (orderStatus)
                {
                    case OrderCurrentStatus.PartiallyExecuting:
                    case OrderCurrentStatus.Partially_Executed:
                    case OrderCurrentStatus.OrderConfirmAtExchange:
                    case OrderCurrentStatus.OrderPendingAtExchange:
                    case OrderCurrentStatus.PartiallyExecuted:
                        break;
                    default:
                        // Rejected statuses raise an error unless isSilent is set. A NewOrder
                        // action still raises the error, but with an empty message.
                        if (!isSilent)
                        {
                            string message = string.Empty;
                            switch (pOrderType)
                            {
                                case OrderType.Modify:
                                    message = "This order cannot be modified in its current status.";
                                    break;
                                case OrderType.Cancel:
                                    message = "This order cannot be cancelled in its current status.";
                                    break;
                                case OrderType.NewOrder:
                                    break;
                            }
                            OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, message, null));
                        }
                        return null;
                }
                order = null;
                // PartiallyExecuted leg: the order is rebuilt from the parent row with its plan,
                // advanced type and prices. Quantity is the parent's remainder while it is
                // partially executing or executed, and its full Qty otherwise; for example, Qty
                // 200 with TraQty 150 gives 50.
                if (orderStatus == OrderCurrentStatus.PartiallyExecuted)
                {
                    DataRow[] parentRows = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("[Order No] = '" + row["ParentOrderNo"].ToString() + "'");
                    // A missing parent gives null with no message.
                    if (parentRows.Count() == 0)
                    {
                        return null;
                    }
                    DataRow parentRow = parentRows[0];
                    IPlan plan = null;
                    AdvOrderType advOrderType = Utility.GetAdvOrderTradeType(parentRow, true);
                    bool isPlanUser = false;
                    if (parentRow["ChannelUser"].ToString().Contains("PLAN"))
                    {
                        if (Constants.CurrentUserType == Constants.UserType.PlanUser)
                        {
                            plan = PlanHandler.GetInstance().GetPlan(parentRow);
                            isPlanUser = true;
                        }
                        else
                        {
                            if (pOrderType == OrderType.Cancel)
                            {
                                if (parentRow["OrderFlag"].ToString() == "LOCKED")
                                {
                                    OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "You cannot " + pOrderType.ToString() + " this plan order.", null));
                                    return null;
                                }
                            }
                            plan = PlanHandler.GetInstance().GetPlan(parentRow);
                        }
                    }
                    order = OrderFactory.GetOrderObject(Utility.GetExchangeByCode(parentRow["Exch"].ToString()), advOrderType, plan, ProductType.CNC);
                    order.ShareOrdID = parentRow["Order No"].ToString();
                    if (isPlanUser)
                    {
                        order.RecommendedSource = RecommendedSource.Plan;
                    }
                    orderStatus = Utility.GetOrdertatus(parentRow["BSEStatus"].ToString());
                    if (orderStatus == OrderCurrentStatus.PartiallyExecuting || orderStatus == OrderCurrentStatus.Partially_Executed)
                    {
                        order.Quantity = Convert.ToInt32(parentRows[0]["Qty"].ToString()) - Convert.ToInt32(parentRows[0]["TraQty"].ToString());
                    }
                    else
                    {
                        order.Quantity = Convert.ToInt32(parentRows[0]["Qty"].ToString());
                    }
                    order.DisclosedQty = Convert.ToInt32(parentRows[0]["VolDisc"].ToString());
                    order.BuySell = Utility.GetBuySellType(parentRow["PrdtTyp"].ToString());
                    order.ProductType = Utility.GetProductType(parentRow["PrdtTyp"].ToString(), order.Exchange, false);
                    order.ProductName = Common.GetProductName(parentRow["PrdtTyp"].ToString());
                    order.TriggerPrice = Convert.ToDecimal(parentRow["Trig Price"].ToString());
                    if (order.AdvOrderType == AdvOrderType.TSL_Order)
                    {
                        ITSLOrder sltsl = order as ITSLOrder;
                        if (sltsl != null)
                        {
                            sltsl.TrailingPrice = sltsl.TSLTriggerPrice = Convert.ToDecimal(parentRow["TriggrePrice"].ToString());
                            sltsl.TrailingGap = Convert.ToDecimal(parentRow["TrailingSL"].ToString());
                            if (sltsl.TrailingPrice > 0)
                                sltsl.TSLStatergy = TSLStatergy.GreaterThan;
                            else
                                sltsl.TSLStatergy = TSLStatergy.LesserThan;
                        }
                    }
                    else
                    {
                        if (order.AdvOrderType == AdvOrderType.BracketOrder || order.AdvOrderType == AdvOrderType.BracketTSL_Order)
                        {
                            IBracketOrder bracketOrder = order as IBracketOrder;
                            if (bracketOrder != null)
                            {
                                bracketOrder.BuySLRate = Convert.ToDecimal(parentRow["Buy SL"].ToString());
                                bracketOrder.SellSLRate = Convert.ToDecimal(parentRow["Sell SL"].ToString());
                                bracketOrder.TargetPrice = Convert.ToDecimal(parentRow["Trgt Rate"].ToString());
                            }
                            order.CurrentStatus = orderStatus;
                            if (order.AdvOrderType == AdvOrderType.BracketTSL_Order)
                            {
                                IBracketTSLOrder bracketTslOrder = order as IBracketTSLOrder;
                                if (bracketTslOrder != null)
                                {
                                    // Here the bracket TSL trailing price is the parent's TSL
                                    // Value, not the stop-minus-trigger rule used in
                                    // CreateBracketOrder.
                                    bracketTslOrder.TrailingPrice = Convert.ToDecimal(parentRow["TSL Value"].ToString());
                                    if (bracketTslOrder.TrailingPrice > 0)
                                        bracketTslOrder.TSLStatergy = TSLStatergy.GreaterThan;
                                    else
                                        bracketTslOrder.TSLStatergy = TSLStatergy.LesserThan;
                                }
                            }
                        }
                        if (parentRow["ChannelUser"].ToString().Contains("ADV"))
                        {
                            order.RecommendedSource = RecommendedSource.Advisory;
                            order.OrderNote = order.OrderNote + "|" + parentRow["ChannelUser"].ToString() + "|ADV";
                        }
                    }
                    // Same GTD rule as the other builders: a hyphen for null, empty or hyphen
                    // text, otherwise parsed dd/MM/yyyy.
                    if (parentRow["GTODate"] == null || (parentRow["GTODate"].ToString() == "" || parentRow["GTODate"].ToString() == "-"))
                    {
                        order.GTDDate = "-";
                    }
                    else
                    {
                        order.GTDDate = DateTime.ParseExact(parentRow["GTODate"].ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString();
                    }
                    order.Validity = Utility.GetOrderValidity(parentRow["Validity"].ToString());
                    order.OrderPrice = Convert.ToDecimal(parentRow["Rate"].ToString());
                    order.ExchangeOrderNumber = parentRow["Exchange Order No."].ToString();
                    order.ExecutedQty = parentRow["TraQty"].ToString();
                }
                else
                {
                    // Other accepted legs become a Regular order whose product comes from the
                    // leg's PrdtTyp and whose quantity is the leg's unfilled remainder. The plan
                    // and advisory handling above is not applied here.
                    order = OrderFactory.GetOrderObject(Utility.GetExchangeByCode(row["Exch"].ToString()), AdvOrderType.Regular, null, ProductType.CNC);
                    if (row["GTODate"].ToString() == null || (row["GTODate"].ToString() == "" || row["GTODate"].ToString() == "-"))
                    {
                        order.GTDDate = "-";
                    }
                    else
                    {
                        order.GTDDate = DateTime.ParseExact(row["GTODate"].ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString();
                    }
                    order.Validity = Utility.GetOrderValidity(row["Validity"].ToString());
                    order.BuySell = Utility.GetBuySellType(row["PrdtTyp"].ToString());
                    order.ProductType = Utility.GetProductType(row["PrdtTyp"].ToString(), order.Exchange, false);
                    order.ExchangeOrderNumber = row["Exchange Order No."].ToString();
                    order.OrderPrice = Convert.ToDecimal(row["Rate"].ToString());
                    order.DisclosedQty = Convert.ToInt32(row["VolDisc"].ToString());
                    order.PourSPrice = row["PourSPrice"].ToString();
                    order.ExecutedQty = row["TraQty"].ToString();
                    order.TriggerPrice = Convert.ToDecimal(row["Trig Price"].ToString());
                    order.ShareOrdID = row["Order No"].ToString();
                    order.Quantity = Convert.ToInt32(row["Qty"].ToString()) - Convert.ToInt32(row["TraQty"].ToString());
                }
                order.CurrentStatus = orderStatus;
                order.SetScripName(MarketData.GetScripName(order.Exchange.ToString(), row["ScripCode"].ToString()));
                order.CustomerID = row["Cln Code"].ToString();
                order.TraderID = row["User Id"].ToString();
                // OrderType is taken from pOrderType for both branches.
                order.OrderType = pOrderType;
                order.InstrumentIdentifier = row["Symbol"].ToString();
                // The channel code rule is the same as in CreateBracketOrder.
                if (order.RecommendedSource != RecommendedSource.Plan)
                {
                    if (order.RecommendedSource == RecommendedSource.Advisory)
                        order.ChannelCode = order.OrderNote.Split(new char[] { '|' })[1];
                    else
                        order.ChannelCode = "NA";
                }
                return order;
            }
            catch (Exception objException)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.CreateChildOrder", objException.Message + " : " + objException.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Called by CreateBracketOrder for the leg (isParent false) and for the parent (isParent
        /// true). Any exception is logged and reported as not valid.
        /// </summary>
        private bool IsValidOrderStatus(OrderCurrentStatus orderStatus, OrderType pOrderType, bool isSilent, bool isParent)
        {
            try
            {
                if (isParent)
                {
                    if (orderStatus != OrderCurrentStatus.Pending && !isParent && orderStatus != OrderCurrentStatus.PartiallyExecuting && orderStatus != OrderCurrentStatus.Partially_Executed
                        && orderStatus != OrderCurrentStatus.OrderConfirmAtExchange && orderStatus != OrderCurrentStatus.OrderPendingAtExchange && orderStatus != OrderCurrentStatus.PartiallyExecuted)
                    {
                        if (!isSilent)
                        {
                            string message = string.Empty;
                            // The message follows the action; NewOrder leaves it empty, but the
                            // callback still fires.
                            switch (pOrderType)
                            {
                                case OrderType.Modify:
                                    message = "This order cannot be modified in its current status.";
                                    break;
                                case OrderType.Cancel:
                                    message = "This order cannot be cancelled in its current status.";
                                    break;
                                case OrderType.NewOrder:
                                    break;
                            }
                            OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, message, null));
                        }
                        return false;
                    }
                }
            }
            catch (Exception objException)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.IsValidOrderStatus", objException.Message + " : " + objException.StackTrace);
                return false;
            }
            return true;
        }
        #endregion

        #region Execute Help Functions
        /// <summary>
        /// Bulk cancel of PENDING, ACTIVE parent orders in dtOrder. intConditon 1 selects only
        /// LINKED orders, and any other value selects every non-LINKED one. After an optional
        /// confirmation, each parent is cancelled through its first active leg: bracket legs
        /// through CreateBracketOrder, others by building the cancel here. All built orders go out
        /// as one Cancel batch tagged MultpleOrder.
        /// </summary>
        private void oSqOff_CnlOrder(int intConditon, DataTable dtOrder, DataTable dtChild, Constants.OrderType pOrderType)
        {
            try
            {
                StringBuilder expression = new StringBuilder();
                string exp = string.Empty;
                // exp is the scope text shown to the confirmation hook.
                if (intConditon == 1)
                {
                    exp = "LINKED";
                    expression.Append("UserType = 'LINKED' AND BSEStatus = '").Append("PENDING").Append("'");
                    expression.Append(" AND ActiveStatus = 'ACTIVE'");
                }
                else
                {
                    exp = "ALL";
                    expression.Append("BSEStatus = '").Append("PENDING").Append("'");
                    expression.Append(" AND ActiveStatus = 'ACTIVE' AND UserType <> 'LINKED'");
                }
                DataRow[] rowsOrder = dtOrder.Select(expression.ToString());
                // When no parent matches, a message is raised before any confirmation is asked.
                if (rowsOrder.Length == 0)
                {
                    OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "No pending orders are available to cancel.", null));
                    return;
                }

                // Without a confirmation hook the cancel runs without asking. A false answer
                // returns before any order is built.
                if (OnSqAllBktOrder != null)
                {
                    if (!OnSqAllBktOrder(exp, "Do you want to cancel all pending orders?"))
                    {
                        return;
                    }
                }

                List<IOrder> listOrders = new List<IOrder>();

                for (int i = 0; i < rowsOrder.Length; i++)
                {
                    DataRow rowOrder = rowsOrder[i];
                    string orderStatus = string.Empty;
                    // The same builder is cleared and reused for each parent's leg filter.
                    expression.Clear();
                    expression.Append("[ParentOrderNo] = '").Append(rowOrder["Order No"]);
                    expression.Append("' AND ActiveStatus = 'ACTIVE'");
                    DataRow[] rowChild = dtChild.Select(expression.ToString());

                    // A parent with no active leg is skipped silently.
                    if (rowChild.Length == 0)
                    {
                        continue;
                    }

                    if (rowChild[0]["PrdtTyp"].ToString().ToUpper() == "BO BUY" || rowChild[0]["PrdtTyp"].ToString().ToUpper() == "BO SELL")
                    {
                        // Bracket legs: with no open row in dtReportChildTemp, the leg itself is
                        // cancelled with messages enabled. With an open row, that row is used as a
                        // temporary row, but only when the leg's Trig Price is non-zero; otherwise
                        // the parent is skipped. orderType here is the instance property.
                        DataRow[] rowTemp = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChildTemp.Select("MainOrderNo = '" + rowOrder["Order No"].ToString() + "' AND TrackingStatus = 'Open'");

                        if (rowTemp.Length == 0)
                        {
                            IOrder gOrder = CreateBracketOrder(rowChild[0], orderType, false, false);
                            if (gOrder != null)
                            {
                                listOrders.Add(gOrder);
                            }
                        }
                        else if (!(decimal.Parse(rowChild[0]["Trig Price"].ToString()) == decimal.Zero))
                        {
                            IOrder gOrder = CreateBracketOrder(rowTemp[0], orderType, false, true);
                            if (gOrder != null)
                            {
                                listOrders.Add(gOrder);
                            }
                        }
                    }
                    else
                    {
                        // Non-bracket legs: the cancel order is created directly from the parent's
                        // exchange, advanced type and product, with no plan object.
                        Exchange exchange = Utility.GetExchangeByCode(rowOrder["Exch"].ToString());
                        AdvOrderType advOrderType = Utility.GetAdvOrderTradeType(rowOrder, true);
                        ProductType productType = Utility.GetProductType(rowOrder["PrdtTyp"].ToString(), exchange, false);
                        IOrder cancelOrder = OrderFactory.GetOrderObject(exchange, advOrderType, null, productType);
                        cancelOrder.BuySell = Utility.GetBuySellType(rowOrder["PrdtTyp"].ToString());
                        // CurrentStatus maps a CONFIRMED leg to the confirmed-at-exchange status
                        // and any other leg to pending-at-exchange, by passing the description
                        // from GetStatusDescription through Utility.GetOrdertatus.
                        cancelOrder.CurrentStatus = Utility.GetOrdertatus(GetStatusDescription(rowChild[0]["BSEStatus"].ToString().ToUpper() == "CONFIRMED" ? "Order Confirmed At Exchange" : "Order Pending At Exchange"));
                        string childStatus = rowChild[0]["BSEStatus"].ToString().ToUpper();
                        // A confirmed or partly executed leg replaces the parent as the data
                        // source for the rest of the order, its ParentOrderNo becomes the order
                        // number, and the source is None. Otherwise the parent row stays the
                        // source, with its Order No and source Plan.
                        switch (childStatus)
                        {
                            case "CONFIRMED":
                            case "PART EXECUTED":
                            case "PARTIALLY EXECUTED":
                                cancelOrder.RecommendedSource = RecommendedSource.None;
                                rowOrder = rowChild[0];
                                cancelOrder.ShareOrdID = rowOrder["ParentOrderNo"].ToString();
                                break;
                            default:
                                cancelOrder.RecommendedSource = RecommendedSource.Plan;
                                cancelOrder.ShareOrdID = rowOrder["Order No"].ToString();
                                break;
                        }
                        // Per-order try: a bad value in one row is logged and that order dropped,
                        // while the loop carries on with the next parent.
                        try
                        {
                            // Channel code: for OptionFut logins and for every channel except an
                            // exact PLAN, ChannelUser is copied as is; an exact PLAN is replaced
                            // by IgniteChannelCode.
                            if (UserInfo.UserId == Constants.User.OptionFut)
                            {
                                cancelOrder.ChannelCode = rowOrder["ChannelUser"].ToString();
                            }
                            else if (rowOrder["ChannelUser"].ToString() == "PLAN")
                            {
                                cancelOrder.ChannelCode = Constants.IgniteChannelCode;
                            }
                            else if (rowOrder["ChannelUser"].ToString().Contains("PLAN") && rowOrder["ChannelUser"].ToString() != "PLAN-SELF")
                            {
                                cancelOrder.ChannelCode = rowOrder["ChannelUser"].ToString();
                            }
                            else
                            {
                                cancelOrder.ChannelCode = rowOrder["ChannelUser"].ToString();
                            }
                            if (rowOrder["ChannelUser"].ToString().Contains("ADV"))
                            {
                                cancelOrder.RecommendedSource = RecommendedSource.Advisory;
                                cancelOrder.OrderNote = cancelOrder.OrderNote + "|" + rowOrder["ChannelUser"].ToString() + "|ADV";
                            }
                            // orderStatus is read after the possible switch to the leg row, so in
                            // that case it is the leg's status.
                            orderStatus = rowOrder["BSEStatus"].ToString().ToUpper();
                            cancelOrder.CustomerID = rowOrder["Cln Code"].ToString();
                            cancelOrder.TraderID = rowOrder["User Id"].ToString();
                            cancelOrder.SetScripName(MarketData.GetScripName(cancelOrder.Exchange.ToString(), rowOrder["ScripCode"].ToString()));
                            cancelOrder.OrderType = OrderType.Cancel;
                            cancelOrder.InstrumentIdentifier = rowOrder["Symbol"].ToString();
                            cancelOrder.OrderPrice = decimal.Parse(rowOrder["Rate"].ToString());
                            cancelOrder.DisclosedQty = (int)rowOrder["VolDisc"];
                            cancelOrder.PourSPrice = rowOrder["PourSPrice"].ToString();
                            cancelOrder.ExecutedQty = rowOrder["TraQty"].ToString();
                            cancelOrder.TriggerPrice = decimal.Parse(rowOrder["Trig Price"].ToString());
                            cancelOrder.ExchangeOrderNumber = rowOrder["Exchange Order No."].ToString();
                            cancelOrder.Validity = Utility.GetOrderValidity(rowOrder["Validity"].ToString());
                            // IOC validity is sent as DayOrder with a hyphen GTD date. Otherwise
                            // null, empty or hyphen text maps to a hyphen and other text is parsed
                            // as dd/MM/yyyy, and any empty result is then set to a hyphen.
                            if (cancelOrder.Validity == OrderValidity.IOC)
                            {
                                cancelOrder.Validity = OrderValidity.DayOrder;
                                cancelOrder.GTDDate = "-";
                            }
                            else if (rowOrder["GTODate"] == null || (rowOrder["GTODate"].ToString() == "" || rowOrder["GTODate"].ToString() == "-"))
                            {
                                cancelOrder.GTDDate = "-";
                            }
                            else
                            {
                                cancelOrder.GTDDate = DateTime.ParseExact(rowOrder["GTODate"].ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString();
                            }
                            if (string.IsNullOrEmpty(cancelOrder.GTDDate))
                            {
                                cancelOrder.GTDDate = "-";
                            }
                            // Quantity defaults to the full Qty, which PENDING and OPEN keep.
                            // PARTIALLY EXECUTED, PART EXECUTED and CONFIRMED send the remainder
                            // with price zero; for example, Qty 100 with TraQty 30 gives 70. Any
                            // other status keeps the full Qty.
                            cancelOrder.Quantity = Convert.ToInt32(rowOrder["Qty"].ToString());
                            switch (orderStatus)
                            {
                                case "PENDING":
                                case "OPEN":
                                    cancelOrder.Quantity = Convert.ToInt32(rowOrder["Qty"].ToString());
                                    break;
                                case "PARTIALLY EXECUTED":
                                case "PART EXECUTED":
                                case "CONFIRMED":
                                    cancelOrder.OrderPrice = decimal.Zero;
                                    cancelOrder.Quantity = Convert.ToInt32(rowOrder["Qty"].ToString()) - Convert.ToInt32(rowOrder["TraQty"].ToString());
                                    break;
                            }
                            listOrders.Add(cancelOrder);
                        }
                        catch (Exception objException)
                        {
                            Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.oSqOff_CnlOrder order", objException.Message + " : " + objException.StackTrace);
                        }
                    }
                }

                // An empty list after the loop means every parent was skipped or failed, and it
                // raises the same no-pending message.
                if (OnProcessCancelSqOffAllOrder != null)
                {
                    if (listOrders.Count > 0)
                    {
                        OnProcessCancelSqOffAllOrder(listOrders, OrderType.Cancel, OrderInvoke.MultpleOrder);
                    }
                    else
                    {
                        OnModifyCancelOrder?.Invoke(new Tuple<bool, string, IOrder>(true, "No pending orders are available to cancel.", null));
                    }
                }
            }
            catch (Exception objException)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.oSqOff_CnlOrder", objException.Message + " : " + objException.StackTrace);
            }
        }
        /// <summary>
        /// Maps status text to the Description of the matching Constants.OrderCurrentType member.
        /// Spaces are removed and the name is parsed case-sensitively; for example, "Order Pending
        /// At Exchange" looks up OrderPendingAtExchange. A member without a Description returns its
        /// own name, and an unknown name is logged and gives an empty string.
        /// </summary>
        private static string GetStatusDescription(string status)
        {
            try
            {
                Enum value = (Constants.OrderCurrentType)Enum.Parse(typeof(Constants.OrderCurrentType), status.Replace(" ", ""));
                DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length != 0)
                {
                    return attributes[0].Description;
                }
                return value.ToString();
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.GetStatusDescription", ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Builds one order for a leg row and publishes it as a success. IsBTP chooses
        /// CreateBracketOrder, with IS_CHILD_ORDER as its isTempRow, or CreateChildOrder; neither
        /// runs silently.
        /// </summary>
        private void ModifyCancelOrder(DataRow row, OrderType p_enuOrderType, bool IS_CHILD_ORDER = false)
        {
            try
            {
                IOrder gOrder = null;

                if (IsBTP)
                {
                    gOrder = CreateBracketOrder(row, p_enuOrderType, false, IS_CHILD_ORDER);
                }
                else
                    gOrder = CreateChildOrder(row, p_enuOrderType, false);

                // Success is raised only when a handler exists and the builder returned an order.
                // Rejections have already been raised by the builder, and exceptions there only
                // logged.
                if (OnModifyCancelOrder != null && gOrder != null)
                {
                    OnModifyCancelOrder(new Tuple<bool, string, IOrder>(false, "", gOrder));
                }
            }
            catch (Exception objException)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.ModifyCancelOrder", objException.Message + " : " + objException.StackTrace);
            }
        }
        #endregion
    }
}
