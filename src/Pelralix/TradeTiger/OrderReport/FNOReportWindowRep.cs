/*
 * Turns rows of an F&O bracket-order report into order objects, and keeps two static child tables
 * in step with incoming report rows. Both SetData overloads find the child row in
 * dtNFOrderReportChild_Single by the parent's client order ID. They reject orders whose child
 * status is no longer open, then fill an Order and its IBracketOrder view from the parent and
 * child rows. AddChild stores the raw incoming row in dtNFOrderReportChild_Single and then derives
 * a pair of display rows for dtNFOrderReportChild; AddChildbyParentRow derives only the pair.
 * SetData finds nothing for a parent until a row with that ParentOrderId is in the Single table,
 * which AddChild supplies. Each method catches its own exceptions, logs them through
 * DataConnectionManager.WriteError, and then returns null or simply returns.
 */
using System.Windows.Controls;
using System;
using System.Data;
using System.Windows;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {
        /// <summary>
        /// Builds the modify-order object for one parent row and shows a warning when the child
        /// order is no longer open, unless silent is true. A call that passes only three arguments
        /// binds to the overload below, because C# prefers the candidate that needs no default
        /// values, so this body runs only when silent is passed explicitly. Returns null when there
        /// is no child row, when the child status is not open, or when any step throws.
        /// </summary>
        private IOrder SetData(OrderType orderType, bool resetPrices, DataRow row, bool silent = false)
        {
            IOrder order = null;
            try
            {
                // Quotes in the client order ID are doubled so the value stays one string literal
                // in the filter. No wildcard is added, so LIKE acts as an exact match unless the
                // ID itself contains * or %. Only the first matching row is used.
                DataRow[] rows = dtNFOrderReportChild_Single.Select("ParentOrderId Like '" + (row[OrderReportRecord.ClientOrderID] + "").Replace("'", "''") + "'");

                if (rows.Length == 0)
                {
                    return null;
                }

                DataRow childRow = rows[0];
                // The status is read from the child row, not the parent. Enum.Parse throws on text
                // that names no OrderCurrentStatus member, which lands in the catch and yields
                // null.
                OrderCurrentStatus status = ((OrderCurrentStatus)Enum.Parse(typeof(OrderCurrentStatus), Convert.ToString(childRow[OrderReportRecord.CurrentStatus])));
                // Only these five states count as open and modifiable; any other state ends the
                // method with null before an order is built.
                if ((status != OrderCurrentStatus.Queued) && (status != OrderCurrentStatus.SentToExchange) && (status != OrderCurrentStatus.PartiallyTraded) && (status != OrderCurrentStatus.OpenNotTraded)
                   && (status != OrderCurrentStatus.PartiallyTradedPending))
                {
                    if (!silent)
                    {
                        string message = string.Empty;
                        // The warning text is CONSTANTS.OrderChange only for an AtMarket request;
                        // for any other order type the box is shown with an empty message.
                        if (orderType == OrderType.AtMarket)
                        {
                            message = CONSTANTS.OrderChange;
                        }
                        CustomMessageBox.CustomMessageBox.Show(message, "Order Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        // Focus is put back on the report grid after the box so keyboard work in
                        // the grid can continue.
                        gvFno.Focus();
                    }
                    return null;
                }

                AdvOrderType advOrderType
                   = AdvOrderType.MarketIfTouched;

                // The side comes from the parent row and decides which child price is the stop
                // loss: LowerPrice for BUY, UpperPrice for any other side.
                BuySellType buySell = ((BuySellType)Enum.Parse(typeof(BuySellType), Convert.ToString(row[OrderReportRecord.BuySell])));

                decimal slPrice = 0;

                if (buySell == BuySellType.BUY)
                {
                    slPrice = Convert.ToDecimal(childRow[OrderReportRecord.LowerPrice]);
                }
                else
                {
                    slPrice = Convert.ToDecimal(childRow[OrderReportRecord.UpperPrice]);
                }
                advOrderType = AdvOrderType.StopLossLimit;


                // A child Exchange value of exactly "BSEFO" selects BSE. Any other value,
                // including null or a non-string, selects NSE, because the as cast yields null for
                // non-strings.
                if ((childRow["Exchange"] as string) == "BSEFO")
                {
                   order = new Pelralix.TradeTiger.OrderServices.Order(Exchange.BSE, advOrderType, null);
                }
                else
                {
                   order = new Pelralix.TradeTiger.OrderServices.Order(Exchange.NSE, advOrderType, null);
                }
                // The parent row supplies side, status, lot quantity, reserved flag, trigger price
                // and, further down, the order price; the child row supplies exchange order
                // number, good-till date, minimum quantity, token, IDs and open quantity. Parent
                // values are used as stored, while child prices are divided by 100 further down.
                order.BuySell = buySell;
                order.CurrentOrderStatus = ((OrderCurrentStatus)Enum.Parse(typeof(OrderCurrentStatus), Convert.ToString(row[OrderReportRecord.CurrentStatus])));
                order.QuantityInLots = Convert.ToString(row[OrderReportRecord.Quantity]);
                order.OrderReserved = Convert.ToString(row[OrderReportRecord.OrdReserved]);
                order.TriggerPrice = Convert.ToDecimal(row[OrderReportRecord.TriggerPrice]);
                order.RemoteOrderId = Convert.ToString(childRow["ExchOrderNumber"]);
                order.ClientId = null;
                order.GoodTillDate = Convert.ToString(childRow["GoodTillDate"]);
                order.OrderType = OrderType.AtMarket;
                order.ProductType = ProductType.NRML;
                order.MinOrderQty = Convert.ToInt32(childRow["MinOrderQty"]);
                order.RecommendedSource = (RecommendedSource)(-1);
                // The scrip is looked up by the child's token on the order's exchange. If the
                // lookup gives null, the next line throws, and the catch turns that into a null
                // order.
                var scrip = ((ScripMaster)(order.Exchange.GetScripMaster(Convert.ToString(childRow[OrderReportRecord.Token]))));
                order.Underlying = scrip.Symbol;
                order.ExpiryDate = scrip.ExpiryDate;
                order.UserId = Convert.ToString(childRow[OrderReportRecord.ClientOrderID]);
                order.Validity = OrderValidity.Day;
                order.OriginalOrderId = Convert.ToString(childRow["BookingID"]);
                order.QuantityLeft = Convert.ToInt32(childRow[OrderReportRecord.Openqty]);

                // The as cast gives null if the order does not implement IBracketOrder; the next
                // line would then throw and the catch would return null.
                IBracketOrder bracketOrder = order as IBracketOrder;
                // The disclosed quantity is the child's full quantity, whereas QuantityLeft above
                // holds the child's open quantity.
                bracketOrder.Disclosedquantity = Convert.ToDecimal(childRow[OrderReportRecord.Quantity]);
                bracketOrder.OrderType = OrderType.AtMarket;

                // The bracket side is parsed from the child row, while order.BuySell above came
                // from the parent row.
                bracketOrder.BuySell = ((BuySellType)Enum.Parse(typeof(BuySellType), Convert.ToString(childRow[OrderReportRecord.BuySell])));
                // In this overload resetPrices clears only the profit price; the stop-loss and
                // trailing values below are set either way.
                if (resetPrices)
                {
                    order.ProfitPrice = 0;
                }
                else
                {
                    order.ProfitPrice = Convert.ToDecimal(row[OrderReportRecord.OrderPrice]);
                }

                // Child prices are stored in hundredths, so a LowerPrice of 12550 on a BUY gives
                // LongLossPrice 125.50. Only the property for the order's side is set; the other
                // one is not assigned here.
                if (buySell == BuySellType.BUY)
                {
                    bracketOrder.LongLossPrice = slPrice / 100;
                }
                else
                {
                    bracketOrder.ShortLossPrice = slPrice / 100;
                }
                // The trailing stop loss goes into LongTrailingSL for either side and is scaled by
                // 100 in the same way, so 250 becomes 2.50.
                bracketOrder.LongTrailingSL = Convert.ToDecimal(childRow["TrailingSL"]) / 100;

                // The scrip is cast again to the type each exchange expects; a scrip of another
                // type throws InvalidCastException, which the catch turns into null. For BSE and
                // MCOMDTY only CommScript is set, and option type and strike are left unassigned.
                switch (order.Exchange)
                {
                    case Exchange.NSE:
                    case Exchange.NSECDS:
                        order.OptionType = (((DerScripMaster)(object)scrip).OptionType);
                        order.StrikePrice = (((DerScripMaster)(object)scrip).StrikePrice);
                        order.CommScript = ((DerScripMaster)(object)scrip);
                        break;
                    case Exchange.BSE:
                    case Exchange.MCOMDTY:
                        order.CommScript = ((CommScripMaster)(object)scrip);
                        break;
                    case Exchange.NCOMCDS:
                    case Exchange.MCXCDS:
                        order.OptionType = (((CurrencyScripMaster)(object)scrip).OptionType);
                        order.StrikePrice = (((CurrencyScripMaster)(object)scrip).StrikePrice);
                        order.CommScript = ((CurrencyScripMaster)(object)scrip);
                        break;
                }
            }
            catch (Exception ex)
            {
                DataConnectionManager.WriteError(GeneralEvents.Reference, "----Error in FnoWindowRep.cs SetData 697------", ex);
                // The order is reset so that an object partly filled before the failure is never
                // returned.
                order = null;
            }

            return order;
        }

        /// <summary>
        /// Same lookup and open-status check as the overload above, but silent: a child that is not
        /// open just yields null with no message, and orderType is not read. The order is always
        /// built for NSE, and resetPrices here clears the trailing stop, profit price and
        /// LongLossPrice together.
        /// </summary>
        private IOrder SetData(OrderType orderType, bool resetPrices, DataRow row)
        {
            IOrder order = null;
            try
            {
                var rows = dtNFOrderReportChild_Single.Select("ParentOrderId Like '" + (row[OrderReportRecord.ClientOrderID] + "").Replace("'", "''") + "'");

                if (rows.Length == 0)
                {
                    return null;
                }

                DataRow childRow = rows[0];
                OrderCurrentStatus status = ((OrderCurrentStatus)Enum.Parse(typeof(OrderCurrentStatus), Convert.ToString(childRow[OrderReportRecord.CurrentStatus])));
                if ((status != OrderCurrentStatus.Queued) && (status != OrderCurrentStatus.SentToExchange) && (status != OrderCurrentStatus.PartiallyTraded) && (status != OrderCurrentStatus.OpenNotTraded)
                    && (status != OrderCurrentStatus.PartiallyTradedPending))
                {
                    return null;
                }

                AdvOrderType advOrderType
                    = AdvOrderType.MarketIfTouched;

                BuySellType buySell = ((BuySellType)Enum.Parse(typeof(BuySellType), Convert.ToString(row[OrderReportRecord.BuySell])));

                decimal slPrice = 0;
                if (buySell == BuySellType.BUY)
                {
                    slPrice = Convert.ToDecimal(childRow[OrderReportRecord.LowerPrice]);
                }
                else
                {
                    slPrice = Convert.ToDecimal(childRow[OrderReportRecord.UpperPrice]);
                }
                advOrderType = AdvOrderType.StopLossLimit;

                // The exchange is fixed to NSE here and the child's Exchange column is not read,
                // so the scrip lookup below runs against the NSE master.
                order = new Pelralix.TradeTiger.OrderServices.Order(Exchange.NSE, advOrderType, null);
                order.BuySell = buySell;
                order.CurrentOrderStatus = ((OrderCurrentStatus)Enum.Parse(typeof(OrderCurrentStatus), Convert.ToString(row[OrderReportRecord.CurrentStatus])));
                order.QuantityInLots = Convert.ToString(row[OrderReportRecord.Quantity]);
                order.OrderReserved = Convert.ToString(row[OrderReportRecord.OrdReserved]);
                order.RemoteOrderId = Convert.ToString(childRow["ExchOrderNumber"]);
                order.ClientId = null;
                order.TriggerPrice = Convert.ToDecimal(row[OrderReportRecord.TriggerPrice]);
                order.GoodTillDate = Convert.ToString(childRow["GoodTillDate"]);
                order.OrderType = OrderType.AtMarket;
                order.ProductType = ProductType.NRML;
                order.MinOrderQty = Convert.ToInt32(childRow["MinOrderQty"]);
                order.RecommendedSource = (RecommendedSource)(-1);
                var scrip = ((ScripMaster)(order.Exchange.GetScripMaster(Convert.ToString(childRow[OrderReportRecord.Token]))));
                order.ExpiryDate = scrip.ExpiryDate;
                order.Underlying = scrip.Symbol;
                order.UserId = Convert.ToString(childRow[OrderReportRecord.ClientOrderID]);
                order.Validity = OrderValidity.Day;
                order.OriginalOrderId = Convert.ToString(childRow["BookingID"]);
                order.QuantityLeft = Convert.ToInt32(childRow[OrderReportRecord.Openqty]);

                IBracketOrder bracketOrder = order as IBracketOrder;
                bracketOrder.Disclosedquantity = Convert.ToDecimal(childRow[OrderReportRecord.Quantity]);
                bracketOrder.OrderType = OrderType.AtMarket;

                bracketOrder.BuySell = ((BuySellType)Enum.Parse(typeof(BuySellType), Convert.ToString(childRow[OrderReportRecord.BuySell])));
                // With resetPrices, LongLossPrice is zeroed but ShortLossPrice is not assigned at
                // all. Without it, a SELL child with UpperPrice 9800 gives ShortLossPrice 98, and
                // the order price and trailing stop are copied as in the overload above.
                if (resetPrices)
                {
                    bracketOrder.LongTrailingSL = 0;

                    order.ProfitPrice = 0;
                    bracketOrder.LongLossPrice = 0;
                }
                else
                {
                    if (buySell == BuySellType.BUY)
                    {
                        bracketOrder.LongLossPrice = slPrice / 100;
                    }
                    else
                    {
                        bracketOrder.ShortLossPrice = slPrice / 100;
                    }
                    order.ProfitPrice = Convert.ToDecimal(row[OrderReportRecord.OrderPrice]);
                    bracketOrder.LongTrailingSL = Convert.ToDecimal(childRow["TrailingSL"]) / 100;
                }

                // Same per-exchange scrip cast as above; a type mismatch throws and the method
                // returns null.
                switch (order.Exchange)
                {
                    case Exchange.NSE:
                    case Exchange.NSECDS:
                        order.OptionType = (((DerScripMaster)(object)scrip).OptionType);
                        order.StrikePrice = (((DerScripMaster)(object)scrip).StrikePrice);
                        order.CommScript = ((DerScripMaster)(object)scrip);
                        break;
                    case Exchange.BSE:
                    case Exchange.MCOMDTY:
                        order.CommScript = ((CommScripMaster)(object)scrip);
                        break;
                    case Exchange.NCOMCDS:
                    case Exchange.MCXCDS:
                        order.OptionType = (((CurrencyScripMaster)(object)scrip).OptionType);
                        order.StrikePrice = (((CurrencyScripMaster)(object)scrip).StrikePrice);
                        order.CommScript = ((CurrencyScripMaster)(object)scrip);
                        break;
                }
            }
            catch (Exception ex)
            {
                DataConnectionManager.WriteError(GeneralEvents.Reference, "----Error in FnoWindowRep.cs SetData 697------", ex);
                order = null;
            }
            return order;
        }

        /// <summary>
        /// Records one incoming F&amp;O report row. It stores the row as the parent's single child
        /// row, derives two display rows whose column 60 holds "true" for the first and "false" for
        /// the second, and puts them in place of the parent's rows in dtNFOrderReportChild. Columns
        /// are addressed by fixed index, so obj needs at least 61 elements, each a string or null,
        /// because Array.Copy into a string array throws on any other element type. Failures are
        /// logged and swallowed, and the Single table may already be updated when a later step
        /// throws.
        /// </summary>
        public static void AddChild(object[] obj)
        {
            try
            {
                FOColumns fo = default(FOColumns);
                // fo supplies the parsed fields used below (parent ID, status, side, prices, SL
                // flag), while the arrays keep the raw strings for the output rows.
                FillTheFnOValues(ref fo, obj);

                // Both children start as full copies of obj, so every column not overwritten below
                // keeps the incoming value.
                string[] firstChild = new string[obj.Length];
                Array.Copy(obj, firstChild, firstChild.Length);
                string[] secondChild = new string[obj.Length];
                Array.Copy(obj, secondChild, secondChild.Length);
                // Only the first existing Single row for the parent is removed before obj is
                // added, so repeated updates keep one row per parent while this is the only
                // writer.
                DataRow[] rows = dtNFOrderReportChild_Single.Select("ParentOrderId Like '" + (fo.parentOrderId + "").Replace("'", "''") + "'");
                if (rows.Length > 0)
                {
                    dtNFOrderReportChild_Single.Rows.Remove(rows[0]);
                }
                // The unmodified obj is stored, so SetData later reads the original statuses and
                // prices, not the rewritten display values.
                dtNFOrderReportChild_Single.Rows.Add(obj);

                firstChild[60] = "true";
                secondChild[60] = "false";

                // Normalizes the status text in column 10 of both children: CONSTANTS.Queued
                // becomes "Queued", "Partially Filled" becomes CONSTANTS.PartialFilled, and
                // CONSTANTS.OrderPending becomes "Pending"; other statuses stay as copied.
                // Appending "" turns a null status into an empty string, which matches none of
                // these.
                if (fo.orderStatus + "" == CONSTANTS.Queued)
                {
                    firstChild[10] = "Queued";
                    secondChild[10] = "Queued";
                }
                else if (fo.orderStatus + "" == "Partially Filled")
                {
                    firstChild[10] = CONSTANTS.PartialFilled;
                    secondChild[10] = CONSTANTS.PartialFilled;
                }
                else if (fo.orderStatus + "" == CONSTANTS.OrderPending)
                {
                    firstChild[10] = "Pending";
                    secondChild[10] = "Pending";
                }

                // When the SL-executed flag is "1", column 1 gets "132" in the first child and
                // fo.orderId in the second, and the status adjustments below apply to the first
                // child. Any other value, including null, takes the else branch, where the second
                // child is the one adjusted.
                if (fo.isSLExecuted + "" == "1")
                {
                    firstChild[1] = "132";
                    secondChild[1] = fo.orderId;
                    // For BUY, the second child holds the lower then the upper price in columns 47
                    // and 48, and the first child the reverse. Prices are divided by 100, so
                    // lowerPrice 10000 and upperPrice 12000 give "100" and "120". Column 49 holds
                    // childSLPrice/100 in the first child and the literal "132" in the second. Any
                    // side other than "BUY" gets the mirrored layout. ToString formats with the
                    // current culture.
                    if (fo.buySellType + "" == "BUY")
                    {
                        secondChild[47] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                        secondChild[48] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                        firstChild[47] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                        firstChild[48] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                        firstChild[49] = (Convert.ToDecimal(fo.childSLPrice) / 100).ToString("");
                        secondChild[49] = "132";
                    }
                    else
                    {
                        secondChild[47] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                        secondChild[48] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                        firstChild[47] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                        firstChild[48] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                        firstChild[49] = (Convert.ToDecimal(fo.childSLPrice) / 100).ToString("");
                        secondChild[49] = "132";
                    }
                    // This runs only for statuses outside the three normalized above. Complete
                    // clears the first child's columns 7, 9, 14 and 15 and shows
                    // CONSTANTS.PartialFilled. "Cancelled" makes the first child "Pending" and
                    // keeps its SL price. Any other status sets both children to "Pending" and
                    // clears column 49 and columns 9, 14 and 15 on both.
                    if (fo.orderStatus + "" != CONSTANTS.Queued)
                    {
                        if (fo.orderStatus + "" != "Partially Filled")
                        {
                            if (fo.orderStatus + "" != CONSTANTS.OrderPending)
                            {
                                if (fo.orderStatus + "" == CONSTANTS.Complete)
                                {
                                    firstChild[7] = "";
                                    firstChild[10] = CONSTANTS.PartialFilled;
                                    firstChild[9] = "";
                                    firstChild[14] = "";
                                    firstChild[15] = "";
                                }
                                else if (fo.orderStatus + "" == "Cancelled")
                                {
                                    firstChild[10] = "Pending";
                                    firstChild[49] = (Convert.ToDecimal(fo.childSLPrice) / 100).ToString("");
                                    firstChild[9] = "";
                                    firstChild[14] = "";
                                    firstChild[15] = "";
                                }
                                else
                                {
                                    firstChild[10] = "Pending";
                                    secondChild[10] = "Pending";
                                    firstChild[49] = "";
                                    secondChild[49] = "";
                                    firstChild[9] = "";
                                    firstChild[14] = "";
                                    firstChild[15] = "";
                                    secondChild[9] = "";
                                    secondChild[14] = "";
                                    secondChild[15] = "";
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In this case the first child gets "132" in column 47 and keeps its incoming
                    // column 48; only the second child's columns 47 and 48 are rewritten by side.
                    secondChild[1] = "132";
                    firstChild[47] = "132";
                    if (fo.buySellType + "" == "BUY")
                    {
                        secondChild[47] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                        secondChild[48] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                    }
                    else
                    {
                        secondChild[47] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                        secondChild[48] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                    }
                    firstChild[49] = (Convert.ToDecimal(fo.childSLPrice) / 100).ToString("");
                    secondChild[49] = "132";

                    // The same status cascade as above, but aimed at the second child. Complete
                    // clears its columns 7, 9, 14 and 15 and shows PartialFilled. "Cancelled"
                    // shows "Pending" and clears its column 49. Any other status sets both
                    // children to "Pending" and clears 49, 9, 14 and 15 on both.
                    if (fo.orderStatus + "" != CONSTANTS.Queued)
                    {
                        if (fo.orderStatus + "" != "Partially Filled")
                        {
                            if (fo.orderStatus + "" != CONSTANTS.OrderPending)
                            {
                                if (fo.orderStatus + "" == CONSTANTS.Complete)
                                {
                                    secondChild[7] = "";
                                    secondChild[10] = CONSTANTS.PartialFilled;
                                    secondChild[9] = "";
                                    secondChild[14] = "";
                                    secondChild[15] = "";
                                }
                                else if (fo.orderStatus + "" == "Cancelled")
                                {
                                    secondChild[10] = "Pending";
                                    secondChild[49] = "";
                                    secondChild[9] = "";
                                    secondChild[14] = "";
                                    secondChild[15] = "";
                                }
                                else
                                {
                                    firstChild[10] = "Pending";
                                    secondChild[10] = "Pending";
                                    firstChild[49] = "";
                                    secondChild[49] = "";
                                    firstChild[9] = "";
                                    firstChild[14] = "";
                                    firstChild[15] = "";
                                    secondChild[9] = "";
                                    secondChild[14] = "";
                                    secondChild[15] = "";
                                }
                            }
                        }
                    }
                }

                // At most two existing rows for the parent are removed, matching the two added
                // below. The match array is taken before removal, so removing the first row does
                // not shift the second.
                DataRow[] childRows = dtNFOrderReportChild.Select("ParentOrderId Like '" + (fo.parentOrderId + "").Replace("'", "''") + "'");
                if (childRows.Length > 0)
                {
                    dtNFOrderReportChild.Rows.Remove(childRows[0]);
                    if (childRows.Length > 1)
                    {
                        dtNFOrderReportChild.Rows.Remove(childRows[1]);
                    }
                }
                // The first child is appended before the second, so the pair sits in that order in
                // the table.
                dtNFOrderReportChild.Rows.Add(firstChild);

                dtNFOrderReportChild.Rows.Add(secondChild);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers get no signal that the
                // child tables were left partly updated.
                DataConnectionManager.WriteError(GeneralEvents.Reference, "----Error in FnoWindowRep.cs AddChild------", ex);

            }
        }

        /// <summary>
        /// Builds the two display rows for a parent directly, without touching
        /// dtNFOrderReportChild_Single and without AddChild's status cascade. Both children always
        /// end up "Pending" with columns 9, 14 and 15 cleared. obj must meet the same length and
        /// string-element rules as in AddChild.
        /// </summary>
        public static void AddChildbyParentRow(object[] obj)
        {
            try
            {
                FOColumns fo = default(FOColumns);
                FillTheFnOValues(ref fo, obj);

                string[] firstChild = new string[obj.Length];
                Array.Copy(obj, firstChild, firstChild.Length);
                string[] secondChild = new string[obj.Length];
                Array.Copy(obj, secondChild, secondChild.Length);
                firstChild[60] = "true";
                secondChild[60] = "false";
                // Column 44 of both children gets the parent's column 1 value as text;
                // Convert.ToString turns null into an empty string.
                firstChild[44] = Convert.ToString(obj[1]);
                secondChild[44] = Convert.ToString(obj[1]);
                // Column 5 of both children is set to the literal "S" when the parent side is
                // "BUY" and to "BUY" otherwise. The price layout matches AddChild's SL-executed
                // branch: lowerPrice 10000 and upperPrice 12000 on a BUY give the second child
                // "100"/"120" and the first "120"/"100".
                if (fo.buySellType + "" == "BUY")
                {
                    secondChild[5] = "S";
                    firstChild[5] = "S";
                    secondChild[47] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                    secondChild[48] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                    firstChild[47] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                    firstChild[48] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                    firstChild[49] = (Convert.ToDecimal(fo.childSLPrice) / 100).ToString("");
                    secondChild[49] = "132";
                }
                else
                {
                    secondChild[5] = "BUY";
                    firstChild[5] = "BUY";
                    secondChild[47] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                    secondChild[48] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                    firstChild[47] = (Convert.ToDecimal(fo.lowerPrice) / 100).ToString("");
                    firstChild[48] = (Convert.ToDecimal(fo.upperPrice) / 100).ToString("");
                    firstChild[49] = (Convert.ToDecimal(fo.childSLPrice) / 100).ToString("");
                    secondChild[49] = "132";
                }
                firstChild[10] = "Pending";
                secondChild[10] = "Pending";
                firstChild[9] = "";
                firstChild[14] = "";
                firstChild[15] = "";
                secondChild[9] = "";
                secondChild[14] = "";
                secondChild[15] = "";
                // The parent's existing rows in dtNFOrderReportChild are replaced the same way as
                // in AddChild: up to two matches are removed before the pair is added.
                DataRow[] childRows = dtNFOrderReportChild.Select("ParentOrderId Like '" + (fo.parentOrderId + "").Replace("'", "''") + "'");
                if (childRows.Length > 0)
                {
                    dtNFOrderReportChild.Rows.Remove(childRows[0]);
                    if (childRows.Length > 1)
                    {
                        dtNFOrderReportChild.Rows.Remove(childRows[1]);
                    }
                }
                dtNFOrderReportChild.Rows.Add(firstChild);
                dtNFOrderReportChild.Rows.Add(secondChild);
            }
            catch (Exception ex)
            {
                DataConnectionManager.WriteError(GeneralEvents.Reference, "----Error in FnoWindowRep.cs AddChild------", ex);

            }
        }
    }
}
