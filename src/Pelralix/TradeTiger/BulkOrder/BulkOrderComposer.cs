/*
 * Checks one order row, passed as e, and returns true only when every check passes. The checks run
 * in a fixed order: the session, then the text format of each field, then rules picked by the
 * order type in e.A, then checks shared by all rows on the limit price, EQ quantities and the IOC
 * close price. The first check that fails shows a warning, sometimes moves the grid's focused
 * column to the field at fault, and returns false, so no later check runs. Exceptions raised while
 * converting text or looking up scrip data are caught and also give false.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using A;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// Returns false on the first rule that e breaks and true only after all of them pass.
        /// Nothing in e is changed; the only other side effects are the warning shown, the grid
        /// focus and one cell write.
        /// </summary>
        private bool C(ZTE e)
        {
            // Everything sits inside this try, so any failed conversion, bad cast or null field
            // ends in one of the catch blocks below and the row counts as invalid.
            try
            {
                // The first pattern accepts a whole number that does not start with zero, such as
                // "1", "25" or "100". It rejects "0", "07", "1.5", "-3" and the empty string.
                Regex regex = new Regex("^[1-9][0-9]*$");
                // The second pattern accepts an optional leading 1-9, any digits, then an optional
                // dot with at most two decimals. "125.50", "0.5" and ".5" match, "12.345" and "-1"
                // do not, and because every part is optional the empty string also matches.
                Regex regex2 = new Regex("^([1-9])?[0-9]*(?:\\.[0-9]{0,2})?$");
                // A zero SessionID stops validation before any field of e is read.
                if (Constants.SessionID == 0)
                {
                    CustomMessageBox.CustomMessageBox.Show("Invalid Session", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return false;
                }
                // An empty traded quantity makes the code write "0" into the Quantity cell of the
                // grid's focused row. That write does not end validation, and the checks below
                // still read e.E itself.
                if (e.E.Length == 0)
                {
                    gcBulkOrder.SetCellValue(gvBulkOrder.FocusedRowHandle, "Quantity", "0");
                }
                // e.D must be a positive whole number in the first pattern's form. For example,
                // "150" passes while "0" and "1.5" are rejected.
                if (e.D.Length == 0 || !regex.IsMatch(e.D))
                {
                    CustomMessageBox.CustomMessageBox.Show("Invalid Open Quantity", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return false;
                }
                // e.O gets no length test, so an empty open price passes here because the second
                // pattern matches "".
                if (!regex2.IsMatch(e.O))
                {
                    CustomMessageBox.CustomMessageBox.Show("Invalid Open Price", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return false;
                }
                // The explicit length test is needed because the second pattern alone would accept
                // an empty limit price.
                if (e.F.Length == 0 || !regex2.IsMatch(e.F))
                {
                    CustomMessageBox.CustomMessageBox.Show("Invalid Limit Price", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return false;
                }
                // e.E must match the first pattern, so a traded quantity of "0" or an empty one is
                // rejected here.
                if (!regex.IsMatch(e.E))
                {
                    CustomMessageBox.CustomMessageBox.Show("Invalid Traded Quantity", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return false;
                }
                // The row passes this check when L or N has text, and also when both do; it fails
                // only when both are empty.
                if (e.L.Length == 0 && e.N.Length == 0)
                {
                    CustomMessageBox.CustomMessageBox.Show("Please enter Disc Quantity OR Disc Percent", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return false;
                }

                // Exactly one branch runs, picked by comparing e.A with the order-type constants.
                // A value that matches none of them skips straight to the shared checks after the
                // chain.
                string orderType = e.A;
                if (orderType == Constants.SV_XX)
                {
                    // Each branch opens with its own status call, and any result other than
                    // TradeStatus.Allowed rejects the row. Unlike the other branches, this one
                    // leaves the grid focus where it is on that failure.
                    if (CCF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        return false;
                    }
                    // Each branch then checks the product type in e.C against its own collection
                    // with Contains. On failure, focus moves to the OrderType column so the user
                    // can pick a different type.
                    if (!g.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                }
                else if (orderType == Constants.SV_XXBUY)
                {
                    // This branch uses the same two steps as the one above, with its own status
                    // call, message and product-type collection.
                    if (BCF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED_BUY, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    if (!h.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                }
                else if (orderType == Constants.SV_XXSELL)
                {
                    // Apart from the status and product checks, this branch also looks up
                    // derivative scrip data for e.B and applies lot-size and side rules when that
                    // data is found.
                    if (ACF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED_SELL, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    if (!i.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    // The direct cast throws InvalidCastException if the lookup returns another
                    // type, and the general catch turns that into false. A null result skips both
                    // checks below.
                    var derScripMaster = (DerScripMaster)EAF.A(Constants.DERIVATIVES, e.B);
                    if (derScripMaster != null)
                    {
                        // Convert.ToInt64(e.F) must be an exact multiple of the lot size. With a
                        // lot size of 50, "150" leaves 0 and passes, while "160" leaves 10 and is
                        // rejected.
                        if (Convert.ToInt64(e.F) % derScripMaster.LotSize != 0L)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.OPEN_PRICE + " Should be Multiple of " + derScripMaster.LotSize, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            return false;
                        }
                        // The scrip's BuyOrSell value feeds the case-insensitive "S" test below,
                        // because the third argument of string.Compare is true.
                        var text = string.Empty;
                        text = derScripMaster.BuyOrSell;
                        // The four comparisons are joined by OR, and any text that sorts after
                        // "4", "5" or "6" also sorts after "3". So the first comparison decides
                        // the group: "4" passes while "3" and "2" do not. The row is rejected only
                        // when that group holds, the NXE.A(CWE.A(cr)) result equals zero and the
                        // scrip side is "S".
                        if ((string.Compare(RWE.A(cj).ToString(), "3") > 0 || string.Compare(RWE.A(cj).ToString(), "4") > 0 || string.Compare(RWE.A(cj).ToString(), "5") > 0 || string.Compare(RWE.A(cj).ToString(), "6") > 0) && NXE.A(CWE.A(cr)) == 0d && string.Compare(text, "S", true) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.OPEN_PRICE + " Should be Multiple of " + derScripMaster.LotSize, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            return false;
                        }
                    }
                }
                else if (orderType == Constants.SV_XXSXFF)
                {
                    // This branch applies the same lot-size and side rules as the branch above,
                    // using its own status call and product-type collection.
                    if (ZBF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED_DSX, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    if (!l.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    // The lookup, cast and null handling here work just as in the earlier
                    // derivative branch.
                    var derScripMaster = (DerScripMaster)EAF.A(Constants.DERIVATIVES, e.B);
                    if (derScripMaster != null)
                    {
                        if (Convert.ToInt64(e.F) % derScripMaster.LotSize != 0L)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.OPEN_PRICE + " Should be Multiple of " + derScripMaster.LotSize, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            return false;
                        }
                        var text2 = string.Empty;
                        text2 = derScripMaster.BuyOrSell;
                        if ((string.Compare(RWE.A(cj).ToString(), "3") > 0 || string.Compare(RWE.A(cj).ToString(), "4") > 0 || string.Compare(RWE.A(cj).ToString(), "5") > 0 || string.Compare(RWE.A(cj).ToString(), "6") > 0) && NXE.A(CWE.A(cr)) == 0d && string.Compare(text2, "S", true) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.OPEN_PRICE + " Should be Multiple of " + derScripMaster.LotSize, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            return false;
                        }
                    }
                }
                else if (orderType == Constants.SV_XXSXSL)
                {
                    // This branch adds trigger-price rules that depend on e.R, then a tick-size
                    // check against commodity scrip data.
                    if (WBF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED_SLX, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    if (!j.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    // When e.R equals SL_STOPLOSS, a trigger price in e.S is required. For any
                    // other e.R, the type text must be present and e.S must be empty.
                    if (e.R == Constants.SL_STOPLOSS)
                    {
                        if (e.S.Length <= 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.TRIGGER_PRICE + " Not Entered", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["TriggerPrice"];
                            return false;
                        }
                    }
                    else
                    {
                        // ToString on a string returns the same text, so this is an emptiness test
                        // on e.R. A null e.R throws here and is caught below.
                        if (e.R.ToString().Length <= 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Stop Loss Type Not Entered", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["TriggerPrice"];
                            return false;
                        }
                        if (e.S.ToString().Length > 0)
                        {
                            // The message quotes the trimmed stop-loss type, so the user sees
                            // which type made the trigger price unwanted.
                            CustomMessageBox.CustomMessageBox.Show(e.R.Trim().ToString() + " Order does not require Trigger Price", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["TriggerPrice"];
                            return false;
                        }
                    }
                    // Convert.ToInt64(e.F) must be a multiple of the commodity tick size. With a
                    // tick of 5, "105" passes and "103" is rejected; a null lookup skips the
                    // check.
                    var commScripMaster = (CommScripMaster)EAF.A(Constants.COMMODITY, e.B);
                    if (commScripMaster != null && Convert.ToInt64(e.F) % commScripMaster.TickSize != 0L)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.OPEN_PRICE + " Should be Multiple of " + commScripMaster.TickSize, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        return false;
                    }
                }
                else if (orderType == Constants.SV_XXCO)
                {
                    // This branch runs the same status, product and trigger-price sequence as the
                    // one above, with messages worded for this order type, and adds a rule linking
                    // e.G to e.F before the tick check.
                    if (VBF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED_SLX, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    if (!k.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE_COVER, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    // The trigger-price rules here match the previous branch; only the message
                    // text differs.
                    if (e.R == Constants.SL_STOPLOSS)
                    {
                        if (e.S.Length <= 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.TRIGGER_PRICE + " Not Entered for Cover Order", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["TriggerPrice"];
                            return false;
                        }
                    }
                    else
                    {
                        if (e.R.ToString().Length <= 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Stop Loss Type Not Entered for Cover Order", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["TriggerPrice"];
                            return false;
                        }
                        if (e.S.ToString().Length > 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(e.R.Trim().ToString() + " Order does not require Trigger Price", UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["TriggerPrice"];
                            return false;
                        }
                    }
                    // The text "0" exempts the row from the rule below. Any other text, including
                    // "00", goes through it.
                    if (e.G != "0")
                    {
                        // For a positive e.F, a positive e.G passes only when it equals e.F. With
                        // F=100: G=100 gives 10>100 false, 100%100=0 and 100>100 false, so it
                        // passes; G=50 leaves a remainder of 50 and fails; G=200 fails because
                        // 200>100. A zero e.F makes the modulo throw, and the catch turns that
                        // into false.
                        if (Convert.ToInt64(e.F) / 10 > Convert.ToInt64(e.G) || Convert.ToInt32(e.G) % Convert.ToInt64(e.F) > 0 || Convert.ToInt64(e.G) > Convert.ToInt64(e.F))
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.INVALID_OPEN_PRICE_FOR_STOPLOSS_MARKET, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OpenPrice"];
                            return false;
                        }
                    }
                    // This tick-size check is the same as in the previous branch and runs only
                    // after the e.G rule passes.
                    var commScripMaster = (CommScripMaster)EAF.A(Constants.COMMODITY, e.B);
                    if (commScripMaster != null && Convert.ToInt64(e.F) % commScripMaster.TickSize != 0L)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.OPEN_PRICE + " Should be Multiple of " + commScripMaster.TickSize, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        return false;
                    }
                }
                else if (orderType == Constants.SV_XXSLTM || orderType == Constants.SV_XXSLM)
                {
                    // The two order types in this branch share one status call and one
                    // product-type collection, and no price-multiple checks run for them.
                    if (SBF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED_SLM, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    if (!m.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE_SLM, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                }
                else if (orderType == Constants.SV_XXSLT)
                {
                    // This branch checks only status and product type, and reuses the product-type
                    // message of the branch above.
                    if (RBF.A() != Constants.TradeStatus.Allowed)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ORDER_ENTRY_NOT_ALLOWED_TRAIL, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                    if (!n.Contains(e.C))
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.ADD_EQT_PRODUCT_TYPE_SLM, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OrderType"];
                        return false;
                    }
                }

                // This applies to every order type. The limit price is read as a decimal, so a
                // value with a fractional part such as "125.50" is compared here as well.
                if (Convert.ToDecimal(e.F) == decimal.Zero)
                {
                    CustomMessageBox.CustomMessageBox.Show(Constants.INVALID_EMPTY_ORDERS, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["TradeLimitPrice"];
                    return false;
                }
                // e.K is trimmed and then compared case-sensitively, so " EQ " matches but "eq"
                // does not.
                if (e.K.Trim() == "EQ")
                {
                    // Convert.ToSingle parses e.D as a float, so text that is zero in value is
                    // treated the same as empty text.
                    if (e.D.Length == 0 || Convert.ToSingle(e.D) == 0f)
                    {
                        CustomMessageBox.CustomMessageBox.Show(Constants.INVALID_DISC_QUANTITY_ZERO, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["OpenQuantity"];
                        return false;
                    }
                }
                // The outer guard calls the two-argument C overload with e.G as both arguments.
                // The upper bound on e.E below applies only when that call returns true.
                if (C(e.G, e.G))
                {
                    if (e.E.Length != 0)
                    {
                        // The exchange name must match exactly and case-sensitively. Together with
                        // the block below, for "Pelralix" EQ rows with a positive quantity, that
                        // quantity must equal e.D exactly: the block above rejects anything larger
                        // and the block below rejects anything smaller.
                        if (e.H.Trim() == "Pelralix")
                        {
                            if (e.K.Trim() == "EQ")
                            {
                                // Only a positive traded quantity is compared with e.D. This
                                // message uses the Asterisk icon, where the earlier checks use
                                // Warning.
                                if (Convert.ToDecimal(e.E) > decimal.Zero)
                                {
                                    if (Convert.ToDecimal(e.E) > Convert.ToDecimal(e.D))
                                    {
                                        CustomMessageBox.CustomMessageBox.Show(Constants.INVALID_QUANTITY, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Asterisk, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                        gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["Quantity"];
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                // This lower bound runs whatever the guard above returned, and it covers "Bank" as
                // well as "Pelralix". For example, with e.D "100", a quantity of "50" is rejected
                // here, while "150" passes this check.
                if (e.E.Length != 0)
                {
                    // Both exchange names are matched exactly after trimming, and the match is
                    // case-sensitive.
                    if (e.H.Trim() == "Pelralix" || e.H.Trim() == "Bank")
                    {
                        if (e.K.Trim() == "EQ")
                        {
                            if (Convert.ToDecimal(e.E) > decimal.Zero)
                            {
                                if (Convert.ToDecimal(e.E) < Convert.ToDecimal(e.D))
                                {
                                    CustomMessageBox.CustomMessageBox.Show(Constants.INVALID_QUANTITY_LTZ, UXE.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Asterisk, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                    gvBulkOrder.FocusedColumn = gcBulkOrder.Columns["Quantity"];
                                    return false;
                                }
                            }
                        }
                    }
                }
                // Only the two exact IOC labels, after trimming, require a close price in e.J.
                if (e.I.Trim() == "Buy IOC" || e.I.Trim() == "Sell IOC")
                {
                    if (e.J.Length == 0)
                    {
                        // This failure is reported through HBF.A with GeneralEvents.Reference and
                        // this, not through a message box, and the grid focus is left unchanged.
                        HBF.A(GeneralEvents.Reference, this, "Please enter Close Price");
                        return false;
                    }
                }
                // Reaching this line means no earlier check returned false.
                return true;
            }
            catch (FormatException ex)
            {
                // A FormatException comes from a Convert call on text it cannot parse. The
                // exception text goes to the one-argument C overload, and the row is rejected.
                C(ex.ToString());
                return false;
            }
            catch (Exception ex2)
            {
                // Any other exception ends up here, such as an InvalidCastException from a scrip
                // cast, a division by zero, an overflow in Convert or a null field. It is handled
                // the same way as a FormatException.
                C(ex2.ToString());
                return false;
            }
        }
    }
}
