/*
 * Checks an order before it is placed and returns true when it passes, or false with a localized
 * message in outMessage. Checks run in a fixed order and the first failure returns. The order is:
 * session, exchange market status, order quantity, trade status per instrument, scrip row,
 * disclosed-quantity limits, lot multiples, pro-rata against minimum-fill rules by validity type,
 * and contract expiry. Instrument may arrive as string-table text or as a short code, and some
 * branches rewrite it to the code so later checks can compare against it. Any exception is logged
 * and reported as a generic failure.
 */
using System;
using System.Windows;
using System.Dynamic;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// TT Server
    /// </summary>
    public partial class TTServer
    {
        /// <summary>
        /// Instrument selects both the trade-status check and the type that rowView is cast to, so
        /// the row passed in must match the instrument. TransactionType is matched exactly and
        /// case-sensitively against the validity codes further down.
        /// </summary>
        private bool PlaceOrderValidator(out string outMessage, OrderItem orderItem, string Instrument, string TransactionType, object rowView)
        {
            try
            {
                // outMessage stays empty on every path that returns true, so callers only read it
                // after a false result.
                outMessage = String.Empty;
                if (orderItem.DisclosedQty == 0)
                    orderItem.DisclosedQty = 0;

                // A session ID of zero rejects the order before any market data is consulted.
                if (Pelralix.TradeTiger.Global.Constants.SessionID == 0)
                {
                    outMessage = global::TradeTiger.StringTable.Get(27975);
                    return false;
                }

                // Market status is only checked when the table has an entry for this exchange
                // code. With no entry, the order passes this step.
                if (Pelralix.TradeTiger.Global.MarketData.MarketStatus.ContainsKey(Utility.GetExchangeCode(Instrument)))
                {
                    switch (Pelralix.TradeTiger.Global.MarketData.MarketStatus[Utility.GetExchangeCode(Instrument)])
                    {
                        case Pelralix.TradeTiger.Global.Constants.Status.OPEN:
                            break;
                        // On WEEKEND and HOLIDAY, only the NSECM and NSECOMDEX exchange codes
                        // continue. Every other code gets the same message as CLOSE.
                        case Pelralix.TradeTiger.Global.Constants.Status.WEEKEND:
                            if((Utility.GetExchangeCode(Instrument) != Pelralix.TradeTiger.Global.Constants.ExCode.NSECM)) {
                                if((Utility.GetExchangeCode(Instrument) != Pelralix.TradeTiger.Global.Constants.ExCode.NSECOMDEX)) {
                                    outMessage = global::TradeTiger.StringTable.Get(28034);
                                    return false;
                                }
                            }

                            break;
                        case Pelralix.TradeTiger.Global.Constants.Status.CLOSE:
                            outMessage = global::TradeTiger.StringTable.Get(28034);
                            return false;
                        case Pelralix.TradeTiger.Global.Constants.Status.HOLIDAY:
                            if((Utility.GetExchangeCode(Instrument) != Pelralix.TradeTiger.Global.Constants.ExCode.NSECM)) {
                                if((Utility.GetExchangeCode(Instrument) != Pelralix.TradeTiger.Global.Constants.ExCode.NSECOMDEX)) {
                                    outMessage = global::TradeTiger.StringTable.Get(28034);
                                    return false;
                                }
                            }

                            break;
                        // Any status not listed above is treated like CLOSE.
                        default:
                            outMessage = global::TradeTiger.StringTable.Get(28034);
                            return false;
                    }
                }

                // A zero quantity is rejected here, so every OrderQty != 0 test further down is
                // already satisfied by the time it runs.
                if (orderItem.OrderQty == 0)
                {
                    outMessage = global::TradeTiger.StringTable.Get(28139);
                    return false;
                }

                CommScripMaster obCommScripMaster = null;
                DerScripMaster obDerScripMaster = null;

                // Each branch accepts either the string-table text or the literal code, and
                // requires the matching trade-status check to report OPEN. Only the NSEFO, NSECDX
                // and BSECOMDEX branches rewrite Instrument to the code. The other branches keep
                // the value exactly as it was passed in.
                if (Instrument == "NSECM" || Instrument == global::TradeTiger.StringTable.Get(19478))
                {
                    if (Pelralix.TradeTiger.Global.Constants.TradeStatus.OPEN == CheckTradeValidity_NSECM())
                    {
                    }
                    else
                    {
                        outMessage = global::TradeTiger.StringTable.Get(28210);
                        return false;
                    }
                }
                else if (Instrument == global::TradeTiger.StringTable.Get(19485) || Instrument == "BSECM")
                {
                    if (Pelralix.TradeTiger.Global.Constants.TradeStatus.OPEN == CheckTradeValidity_NSEFO())
                    {
                    }
                    else
                    {
                        outMessage = global::TradeTiger.StringTable.Get(28358);
                        return false;
                    }
                }
                else if (Instrument == global::TradeTiger.StringTable.Get(19492) || Instrument == "NSEFO")
                {
                    if (Pelralix.TradeTiger.Global.Constants.TradeStatus.OPEN == CheckTradeValidity_NSEFO())
                    {
                        Instrument = "NSEFO";
                    }
                    else
                    {
                        outMessage = global::TradeTiger.StringTable.Get(28506);
                        return false;
                    }
                }
                else if (Instrument == global::TradeTiger.StringTable.Get(28192) || Instrument == "NSECDX")
                {
                    if (Pelralix.TradeTiger.Global.Constants.TradeStatus.OPEN == CheckTradeValidity_NSECDX())
                    {
                        Instrument = "NSECDX";
                    }
                    else
                    {
                        outMessage = global::TradeTiger.StringTable.Get(28650);
                        return false;
                    }
                }
                else if (Instrument == global::TradeTiger.StringTable.Get(28199) || Instrument == "BSECOMDEX")
                {
                    if (Pelralix.TradeTiger.Global.Constants.TradeStatus.OPEN == CheckTradeValidity_IDEX())
                    {
                        Instrument = "BSECOMDEX";
                    }
                    else
                    {
                        outMessage = global::TradeTiger.StringTable.Get(28806);
                        return false;
                    }
                }
                else if (Instrument == global::TradeTiger.StringTable.Get(19531) || Instrument == "MCXCOMM")
                {
                    if (Pelralix.TradeTiger.Global.Constants.TradeStatus.OPEN == CheckTradeValidity_MCXCOMM())
                    {
                    }
                    else
                    {
                        outMessage = global::TradeTiger.StringTable.Get(28966);
                        return false;
                    }
                }
                else if (Instrument == global::TradeTiger.StringTable.Get(19518) || Instrument == global::TradeTiger.StringTable.Get(19503) || Instrument == "NCDEX")
                {
                    if (Pelralix.TradeTiger.Global.Constants.TradeStatus.OPEN == CheckTradeValidity_NCDEX())
                    {
                    }
                    else
                    {
                        outMessage = global::TradeTiger.StringTable.Get(29132);
                        return false;
                    }
                }
                else
                {
                    // An instrument that matches no branch is rejected, with its name put in front
                    // of the message.
                    outMessage = Instrument + global::TradeTiger.StringTable.Get(22919);
                    return false;
                }

                obCommScripMaster = null;
                obDerScripMaster = null;
                // Only the derivative and commodity rows are kept for the checks below; the cash
                // and currency casts are local only. A row of the wrong type throws
                // InvalidCastException, which the catch block turns into the generic failure.
                if (rowView != null)
                {
                    if ((Convert.ToString(Instrument) == "NSECM") || (Convert.ToString(Instrument) == "BSECM"))
                    {
                        CashScripMaster _objCashScripMaster = (CashScripMaster)rowView;
                    }
                    else if (Convert.ToString(Instrument) == "NSEFO")
                    {
                        obDerScripMaster = (DerScripMaster)rowView;
                    }
                    else if ((Convert.ToString(Instrument) == "NSECDX") || (Convert.ToString(Instrument) == "BSECOMDEX"))
                    {
                        obCommScripMaster = (CommScripMaster)rowView;
                    }
                    else if ((Convert.ToString(Instrument) == "MCXCOMM") || (Convert.ToString(Instrument) == "NCDEX"))
                    {
                        CurrencyScripMaster _objCurSc = (CurrencyScripMaster)rowView;
                    }
                }
                else
                {
                    // A missing scrip row is rejected for every instrument.
                    outMessage = global::TradeTiger.StringTable.Get(29298);
                    return false;
                }

                if ((orderItem.OrderQty != 0))
                {
                    // A non-zero disclosed quantity must be at least a tenth of the order
                    // quantity. For example, an order of 100 with 9 disclosed fails, while 10
                    // disclosed passes. A disclosed quantity of zero skips the check.
                    if ((orderItem.DisclosedQty != 0) && (orderItem.OrderQty / 10 > orderItem.DisclosedQty))
                    {
                        outMessage = global::TradeTiger.StringTable.Get(29385);
                        return false;
                    }
                }
                if ((obDerScripMaster != null))
                {
                    if ((orderItem.OrderQty != 0))
                    {
                        if ((string.Compare(Convert.ToString(Instrument), "NSEFO", true) == 0))
                        {
                            // For NSEFO, the disclosed quantity must also be a multiple of the
                            // board lot and must not exceed the order. For example, with a board
                            // lot of 50 and an order of 500, disclosing 75 fails because 75 % 50 =
                            // 25, while disclosing 100 passes.
                            if ((orderItem.DisclosedQty != 0) && ((orderItem.OrderQty / 10 > orderItem.DisclosedQty) || (orderItem.DisclosedQty % obDerScripMaster.BoardLot > 0) || (orderItem.DisclosedQty > orderItem.OrderQty)))
                            {
                                outMessage = global::TradeTiger.StringTable.Get(29498);
                                return false;
                            }
                        }
                    }
                }

                if ((orderItem.OrderQty != 0))
                {
                    // This runs for every instrument and adds the rule that the disclosed quantity
                    // may not exceed the order. For example, an order of 100 with 150 disclosed
                    // fails here.
                    if ((orderItem.DisclosedQty != 0) && ((orderItem.OrderQty / 10 > orderItem.DisclosedQty) || (orderItem.DisclosedQty > orderItem.OrderQty)))
                    {
                        outMessage = global::TradeTiger.StringTable.Get(29724);
                        return false;
                    }
                }


                if ((orderItem.OrderQty != 0))
                {
                    // For NSECDX and BSECOMDEX commodity rows, the order quantity must be a whole
                    // multiple of the quantity Utility.GetOrderQty reports for the row. That value
                    // is appended to the message so the user sees the required step.
                    if (((string.Compare(Convert.ToString(Instrument), "BSECOMDEX", true) == 0)) || ((string.Compare(Convert.ToString(Instrument), "NSECDX", true) == 0)))
                    {
                        if ((obCommScripMaster != null))
                        {
                            if (orderItem.OrderQty % Utility.GetOrderQty(obCommScripMaster) != 0)
                            {
                                outMessage = global::TradeTiger.StringTable.Get(29888) + Convert.ToString((Utility.GetOrderQty(obCommScripMaster)));
                                return false;
                            }
                        }
                    }
                }
                // For GTC and GTD, when both values are set and the minimum fill is positive, the
                // pro-rata quantity may not be below the minimum fill. For example, a minimum fill
                // of 20 with a pro-rata of 10 fails.
                if (Convert.ToString(TransactionType) == "GTC" || Convert.ToString(TransactionType) == "GTD")
                {
                    if ((OrderItem.GetProRataQty(orderItem) != 0))
                    {
                        if ((OrderItem.GetMinimumFillQty(orderItem) != 0))
                        {
                            if ((OrderItem.GetMinimumFillQty(orderItem) > 0))
                            {
                                if ((OrderItem.GetProRataQty(orderItem) < OrderItem.GetMinimumFillQty(orderItem)))
                                {
                                    outMessage = global::TradeTiger.StringTable.Get(29989);
                                    return false;
                                }
                            }
                        }
                    }
                }

                // For IOC, FOK and DAY the rule is the reverse: the pro-rata quantity may not
                // exceed the minimum fill. For example, a minimum fill of 20 with a pro-rata of 30
                // fails. Any other validity type skips both pro-rata checks.
                if (Convert.ToString(TransactionType) == "IOC" || (Convert.ToString(TransactionType) == "FOK" || Convert.ToString(TransactionType) == "DAY"))
                {
                    if ((OrderItem.GetProRataQty(orderItem) != 0))
                    {
                        if ((OrderItem.GetMinimumFillQty(orderItem) != 0))
                        {
                            if ((OrderItem.GetMinimumFillQty(orderItem) > 0))
                            {
                                if ((OrderItem.GetProRataQty(orderItem) > OrderItem.GetMinimumFillQty(orderItem)))
                                {
                                    outMessage = global::TradeTiger.StringTable.Get(30132);
                                    return false;
                                }
                            }
                        }
                    }
                }

                // The expiry check only applies to the two commodity codes that Instrument was
                // rewritten to above.
                if ((Convert.ToString(Instrument) == "NSECDX") || (Convert.ToString(Instrument) == "BSECOMDEX"))
                {
                    if (!string.IsNullOrEmpty(OrderItem.GetExpiryDate(orderItem)))
                    {
                        string[] _arrDteExpdt;

                        // The expiry text is split on '/' and its three parts are passed to
                        // Util.GetMonthDigit in reverse order. The result is parsed as a double
                        // for the expiry test. Text with fewer than three parts, or a result that
                        // is not numeric, throws and ends in the catch block.
                        _arrDteExpdt = OrderItem.GetExpiryDate(orderItem).Split('/');
                        string strDteExpdt = Util.GetMonthDigit(_arrDteExpdt[2], _arrDteExpdt[1], _arrDteExpdt[0]);

                        if (Utility.CheckBoolExpired(Convert.ToString(Instrument), Convert.ToDouble(strDteExpdt)))
                        {
                            outMessage = global::TradeTiger.StringTable.Get(30286);
                            return false;
                        }
                    }
                    else
                    {
                        // An empty expiry is accepted without the expiry test.
                        return true;
                    }
                }

                return true;
            }
            catch (Exception er)
            {
                // Every unexpected error is logged with its details, and the caller gets a single
                // generic message instead of the exception.
                Util.LogError(Util.CreateLogMessage(), Util.CreateLogMessage(er));
                outMessage = global::TradeTiger.StringTable.Get(30413);
                return false;
            }
        }
    }
}
