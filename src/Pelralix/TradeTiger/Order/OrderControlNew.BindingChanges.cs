/*
 * Recomputes the margin figures shown for an order whenever one of a set of property names
 * changes, picking a path from the Exchange, ProductType and BuySellType values read through the
 * UCEB.A(this) object. C(string) is the entry point: for NSECM and BSECM it builds a
 * CashMarginScrip key and fills ICashMarginCalc entries from the per-scrip cache in bk, requesting
 * data through ak when the cache has nothing yet. For NSEFO and MCXFO MIS orders it hands off to
 * F, cgo or J, or fills an IDerivativeMarginCalc itself. F fills a derivative calculator's BEEB
 * and QDEB values, and cgn supplies the extra amount F adds into BEEB. Each method catches its own
 * exceptions and logs them through MODB.A, so a failed recalculation never reaches the caller.
 */
namespace Pelralix.TradeTiger.Order
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.TS.Commodity;
    using Pelralix.TradeTiger.TS.Derivatives;
    using Pelralix.TradeTiger.TS.Equity;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class OrderControlNew : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        /// <summary>
        /// Dispatches on propertyName. Guards come first, then the cash path for NSECM/BSECM, then
        /// the derivative paths. Every branch that does its work ends with a return or falls out of
        /// the if/else chain, so only one path runs for a given call. Exceptions anywhere in the
        /// method are logged under the HODB.A(7810) entry and not rethrown.
        /// </summary>
        private void C(string propertyName)
        {
            try
            {
                // For TradeTigerPlus users, changes to this one name are ignored before any other
                // check runs; other user types still reach the cash and derivative paths for it.
                if (global::A.STDB.A() == Constants.User.TradeTigerPlus)
                {
                    if (global::A.EPDB.A(propertyName, global::A.HODB.A(7570)))
                        return;
                }
                // All later steps read their inputs through this object, so nothing is
                // recalculated when it is null.
                if (global::A.UCEB.A(this) == null)
                    return;
                if (this.aw)
                    return;
                // The cash-market path applies only to these two exchanges; names outside its set
                // fall through to the derivative checks below.
                if (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSECM || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.BSECM)
                {
                    if (global::A.EPDB.A(propertyName, global::A.HODB.A(7466)) || global::A.EPDB.A(propertyName, global::A.HODB.A(7591)) || (global::A.EPDB.A(propertyName, global::A.HODB.A(7570)) || global::A.EPDB.A(propertyName, global::A.HODB.A(7373)) || global::A.EPDB.A(propertyName, global::A.HODB.A(7610))) || (global::A.EPDB.A(propertyName, global::A.HODB.A(7627)) || global::A.EPDB.A(propertyName, global::A.HODB.A(7648))))
                    {
                        // The overload with the exchange, CZDB.A and SEEB.A values runs before the
                        // scrip code is read, so cgw sees whatever state that call leaves.
                        this.C(global::A.EZDB.A(global::A.UCEB.A(this)), global::A.CZDB.A(global::A.UCEB.A(this)), global::A.SEEB.A(this));
                        string scripCode = this.cgw();
                        // The cash margin work needs the LHEB.A value to be non-null and the
                        // IJEB.A count taken through FRDB.A to be positive; otherwise the method
                        // still returns below without touching bk.
                        if (global::A.LHEB.A(global::A.UCEB.A(this)) != null)
                        {
                            if (global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0)
                            {
                                if (!global::A.ASDB.A(scripCode) && this.ak != null)
                                {
                                    // Only TradeTigerPlus and OnlineTradeX users get the cached
                                    // margin lookup; for other user types this path ends after the
                                    // overload call above.
                                    if (global::A.STDB.A() == Constants.User.TradeTigerPlus || global::A.STDB.A() == Constants.User.OnlineTradeX)
                                    {
                                        // The key combines scrip code, exchange and the LHEB.A
                                        // value, so the same scrip under a different exchange or
                                        // LHEB.A value is cached separately in bk.
                                        CashMarginScrip cashMarginScrip = new CashMarginScrip();
                                        global::A.LKEB.A(cashMarginScrip, scripCode);
                                        global::A.KKEB.A(cashMarginScrip, global::A.EZDB.A(global::A.UCEB.A(this)));
                                        global::A.JKEB.A(cashMarginScrip, global::A.LHEB.A(global::A.UCEB.A(this)));
                                        CashMarginScrip key = cashMarginScrip;
                                        // Three cases follow: key present with a null entry, key
                                        // present with an entry, and key absent. Both cases
                                        // without an entry end by calling UJEB.A on ak.
                                        if (global::A.IKEB.A(this.bk, key))
                                        {
                                            if (global::A.ZJEB.A(this.bk, key) == null)
                                            {
                                                // A key with a null entry means a request was
                                                // already sent and nothing has been stored yet; each
                                                // qualifying change until then sends the request
                                                // again.
                                                global::A.UJEB.A(this.ak, global::A.VJEB.A(global::A.UCEB.A(this), global::A.WJEB.A(this.cr) as AdminUserInfo));
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (this.ar != null)
                                                    {
                                                        // When ar exists, one of two HODB.A entries (532 or
                                                        // 535) is passed to GKEB.A, chosen by HKEB.A on the
                                                        // cached entry.
                                                        global::A.GKEB.A(this.ar, global::A.HKEB.A(global::A.ZJEB.A(this.bk, key)) ? global::A.HODB.A(532) : global::A.HODB.A(535));
                                                    }
                                                    // A zero from XDEB.A is replaced by 1 before the
                                                    // multiplications below, so a blank quantity still
                                                    // yields a per-unit figure rather than zero. For
                                                    // example, XDEB.A returning 0 gives count 1, and 25
                                                    // gives 25.
                                                    int count = global::A.XDEB.A(global::A.UCEB.A(this)) == 0 ? 1 : global::A.XDEB.A(global::A.UCEB.A(this));
                                                    // The cached entry holds one calculator per
                                                    // ProductType, fetched with YJEB.A. The MIS and
                                                    // Intraday results are used without a null check,
                                                    // while BTST is checked; an exception from any step
                                                    // here goes to the catch below.
                                                    ICashMarginCalc cashMarginCalc = global::A.YJEB.A(global::A.ZJEB.A(this.bk, key), ProductType.MIS);
                                                    ICashMarginCalc misMarginCalc = cashMarginCalc;
                                                    // The price used throughout this block is the FIEB.A
                                                    // value, or, when AEEB.A holds for it against zero,
                                                    // the JJEB.A value of ar, or zero when ar is null.
                                                    // The MIS figure stored by DEEB.A combines the
                                                    // AKEB.A value divided through SDEB.A by 100 with
                                                    // count and price, with 2 passed to CKEB.A.
                                                    global::A.DEEB.A(misMarginCalc, global::A.CKEB.A(global::A.MQDB.A(global::A.SDEB.A(global::A.AKEB.A(misMarginCalc), 100m), global::A.MQDB.A(global::A.JIEB.A(count), global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (this.ar == null ? decimal.Zero : global::A.JJEB.A(this.ar)) : global::A.FIEB.A(global::A.UCEB.A(this)))), 2));
                                                    // The same calculator gets a second figure through
                                                    // EKEB.A, built the same way but from its DKEB.A
                                                    // value instead of AKEB.A.
                                                    global::A.EKEB.A(cashMarginCalc, global::A.CKEB.A(global::A.MQDB.A(global::A.SDEB.A(global::A.DKEB.A(cashMarginCalc), 100m), global::A.MQDB.A(global::A.JIEB.A(count), global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (this.ar == null ? decimal.Zero : global::A.JJEB.A(this.ar)) : global::A.FIEB.A(global::A.UCEB.A(this)))), 2));
                                                    ICashMarginCalc intradayCashMarginCalc = global::A.YJEB.A(global::A.ZJEB.A(this.bk, key), ProductType.Intraday);
                                                    ICashMarginCalc intraday = intradayCashMarginCalc;
                                                    global::A.DEEB.A(intraday, global::A.CKEB.A(global::A.MQDB.A(global::A.SDEB.A(global::A.AKEB.A(intraday), 100m), global::A.MQDB.A(global::A.JIEB.A(count), global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (this.ar == null ? decimal.Zero : global::A.JJEB.A(this.ar)) : global::A.FIEB.A(global::A.UCEB.A(this)))), 2));
                                                    // The price expression repeated in the lines above
                                                    // is kept once here because the Intraday limits
                                                    // below use it twice in each formula.
                                                    decimal price = global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (this.ar == null ? decimal.Zero : global::A.JJEB.A(this.ar)) : global::A.FIEB.A(global::A.UCEB.A(this));
                                                    // The Intraday calculator gets two price-based
                                                    // values, one through FKEB.A and one through MJEB.A,
                                                    // each combining price with the DKEB.A value over
                                                    // 100 times price; neither uses count.
                                                    global::A.EKEB.A(intradayCashMarginCalc, global::A.CKEB.A(global::A.FKEB.A(price, global::A.MQDB.A(global::A.SDEB.A(global::A.DKEB.A(intradayCashMarginCalc), 100m), price)), 2));
                                                    global::A.BKEB.A(intradayCashMarginCalc, global::A.CKEB.A(global::A.MJEB.A(price, global::A.MQDB.A(global::A.SDEB.A(global::A.DKEB.A(intradayCashMarginCalc), 100m), price)), 2));
                                                    ICashMarginCalc cashMarginCalc1 = global::A.YJEB.A(global::A.ZJEB.A(this.bk, key), ProductType.BTST);
                                                    // A scrip may have no BTST entry, so this figure is
                                                    // only set when one exists; unlike the MIS figure,
                                                    // it is not passed through CKEB.A.
                                                    if (cashMarginCalc1 != null)
                                                        global::A.DEEB.A(cashMarginCalc1, global::A.MQDB.A(global::A.SDEB.A(global::A.AKEB.A(cashMarginCalc1), 100m), global::A.MQDB.A(global::A.JIEB.A(count), global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (this.ar == null ? decimal.Zero : global::A.JJEB.A(this.ar)) : global::A.FIEB.A(global::A.UCEB.A(this)))));
                                                    cashMarginCalc1 = global::A.YJEB.A(global::A.ZJEB.A(this.bk, key), ProductType.CarryForward);
                                                    // The CarryForward calculator goes to the
                                                    // ICashMarginCalc overload of C without a null check
                                                    // here.
                                                    this.C(cashMarginCalc1);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failure in the calculations is logged under its
                                                    // own HODB.A(7673) entry, and the assignment below
                                                    // still runs with whatever values were set before
                                                    // the failure.
                                                    global::A.MODB.A(GeneralEvents.Reference, global::A.HODB.A(7673), global::A.KWDB.A(global::A.PODB.A(ex), global::A.HODB.A(489), global::A.OODB.A(ex)));
                                                }
                                                // The calculator matching the ProductType read
                                                // through EEEB.A is handed to LJEB.A, outside the
                                                // try, so it is assigned even if the figures above
                                                // failed part way.
                                                global::A.LJEB.A(global::A.UCEB.A(this), global::A.YJEB.A(global::A.ZJEB.A(this.bk, key), global::A.EEEB.A(global::A.UCEB.A(this))));
                                            }
                                        }
                                        else
                                        {
                                            // Storing the key with a null entry before sending the
                                            // request is what the null-entry case above relies on
                                            // to recognise a pending lookup.
                                            global::A.XJEB.A(this.bk, key, null);
                                            global::A.UJEB.A(this.ak, global::A.VJEB.A(global::A.UCEB.A(this), global::A.WJEB.A(this.cr) as AdminUserInfo));
                                        }
                                    }
                                }
                            }
                        }
                        // Returning here means a name in the cash set never reaches the derivative
                        // checks below for NSECM or BSECM, even when no cache work ran.
                        return;
                    }
                }
                // This second set of names drives the NSEFO/MCXFO derivative recalculation. Names
                // outside it are handled by the separate 7466, 7610 and 7785 checks in the else
                // branch.
                if (global::A.EPDB.A(propertyName, global::A.HODB.A(7373)) || global::A.EPDB.A(propertyName, global::A.HODB.A(706)) || (global::A.EPDB.A(propertyName, global::A.HODB.A(7627)) || global::A.EPDB.A(propertyName, global::A.HODB.A(7720)) || global::A.EPDB.A(propertyName, global::A.HODB.A(7743)) || global::A.EPDB.A(propertyName, global::A.HODB.A(7766))) || global::A.EPDB.A(propertyName, global::A.HODB.A(7570)))
                {
                    // The BUY, MIS, NSEFO/MCXFO, LHEB.A, IJEB.A and QVDB.A gate here is the same
                    // one cgn checks. When it passes, F does the whole job and the later branches
                    // are skipped.
                    if (global::A.DZDB.A(global::A.UCEB.A(this)) == BuySellType.BUY)
                    {
                        if (global::A.EEEB.A(global::A.UCEB.A(this)) == ProductType.MIS)
                        {
                            if (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSEFO || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.MCXFO)
                            {
                                if (global::A.LHEB.A(global::A.UCEB.A(this)) != null)
                                {
                                    if (global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0)
                                    {
                                        if (global::A.HJEB.A(global::A.UCEB.A(this)) != null)
                                        {
                                            if (global::A.QVDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)))
                                            {
                                                this.F();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Only the HODB.A(7627) name leads to cgo, and only under the MIS, exchange
                    // and LHEB.A/IJEB.A conditions repeated below.
                    if (global::A.QVDB.A(propertyName, global::A.HODB.A(7627)))
                    {
                        if (global::A.EEEB.A(global::A.UCEB.A(this)) == ProductType.MIS)
                        {
                            if (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSEFO || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.MCXFO)
                            {
                                if (global::A.LHEB.A(global::A.UCEB.A(this)) != null)
                                {
                                    if (global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0)
                                    {
                                        // For OnlineTradeX users with TJEB.A true and advance
                                        // orders enabled, cgo is skipped when ASDB.A holds for the
                                        // RJEB.A value.
                                        if (global::A.STDB.A() == Constants.User.OnlineTradeX)
                                        {
                                            if (global::A.TJEB.A())
                                            {
                                                if (global::A.SJEB.A().IsAdvanceOrderEnabled)
                                                {
                                                    if (global::A.ASDB.A(global::A.RJEB.A(global::A.UCEB.A(this))))
                                                        return;
                                                }
                                            }
                                        }
                                        // cgo runs when EPDB.A holds for the HJEB.A value against
                                        // the HODB.A(818) entry, or when QVDB.A holds for it on a
                                        // SELL order. BUY orders passing QVDB.A were already sent
                                        // to F above.
                                        if (global::A.EPDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)) || global::A.HJEB.A(global::A.UCEB.A(this)) != null && global::A.QVDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)) && global::A.DZDB.A(global::A.UCEB.A(this)) == BuySellType.SELL)
                                        {
                                            this.cgo();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // This check is independent of the MIS blocks above, so a CarryForward order
                    // on NSEFO or MCXFO with a positive IJEB.A count goes to J for any name in
                    // this set.
                    if (global::A.EEEB.A(global::A.UCEB.A(this)) == ProductType.CarryForward)
                    {
                        if ((global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSEFO || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.MCXFO) && (global::A.LHEB.A(global::A.UCEB.A(this)) != null && global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0))
                            this.J();
                    }
                }
                else
                {
                    if (global::A.EPDB.A(propertyName, global::A.HODB.A(7466)))
                    {
                        // DJEB.A returns a nullable bool, and PHEB.A takes it by reference, so the
                        // value in btstRequested after the call is the one PHEB.A leaves.
                        bool? btstRequested = global::A.DJEB.A(this);
                        if (global::A.PHEB.A(ref btstRequested))
                        {
                            // When PHEB.A holds on these currency and interest-rate exchanges,
                            // CJEB.A(this, false) runs before the recalculation and before BGEB.A
                            // is called on aa with the refreshed values.
                            if (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSENCDEX || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.BSENCDEX || (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSEIRD || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.BSEIRD))
                            {
                                global::A.CJEB.A(this, false);
                                this.C(global::A.EZDB.A(global::A.UCEB.A(this)), global::A.CZDB.A(global::A.UCEB.A(this)), global::A.SEEB.A(this));
                                global::A.BGEB.A(this.aa, global::A.EZDB.A(global::A.UCEB.A(this)), global::A.CZDB.A(global::A.UCEB.A(this)), global::A.EEEB.A(global::A.UCEB.A(this)), global::A.BFEB.A(global::A.UCEB.A(this)), this.cgp(), this.bq);
                            }
                            // This return runs whenever PHEB.A holds, on any exchange, so the
                            // remaining name checks are skipped for that case.
                            return;
                        }
                    }
                    // The HODB.A(7610) name recalculates the QDEB.A value of the derivative
                    // calculator from the GEEB.A text and the BEEB.A figure, separately for each
                    // side.
                    if (global::A.EPDB.A(propertyName, global::A.HODB.A(7610)))
                    {
                        if (global::A.EEEB.A(global::A.UCEB.A(this)) == ProductType.MIS)
                        {
                            if (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSEFO || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.MCXFO)
                            {
                                // This condition matches the one that leads to cgo. Unlike the
                                // checks above, HJEB.A is not tested for null before EPDB.A and
                                // QVDB.A are called on it.
                                if (global::A.EPDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)) || global::A.QVDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)) && global::A.DZDB.A(global::A.UCEB.A(this)) == BuySellType.SELL)
                                {
                                    IDerivativeMarginCalc marginCalc = global::A.PDEB.A(global::A.UCEB.A(this)) as IDerivativeMarginCalc;
                                    if (marginCalc != null)
                                    {
                                        // BEEB.A is set from the calculator's CEEB.A value
                                        // combined with XDEB.A divided by WDEB.A(this). If both
                                        // return int, that division drops any remainder.
                                        global::A.BEEB.A(marginCalc, global::A.QJEB.A(global::A.MQDB.A(global::A.CEEB.A(marginCalc), global::A.VDEB.A(global::A.XDEB.A(global::A.UCEB.A(this)) / global::A.WDEB.A(this)))));
                                        // An input that passes the ASDB.A check counts as zero;
                                        // any other is converted through KZDB.A.
                                        decimal num = global::A.ASDB.A(global::A.GEEB.A(this)) ? decimal.Zero : global::A.KZDB.A(global::A.GEEB.A(this));
                                        // The quotient is only taken when PJEB.A holds for the
                                        // input and OJEB.A holds for CEEB.A against zero;
                                        // otherwise QDEB.A is set to 0.
                                        if (global::A.PJEB.A(num, decimal.Zero) && global::A.OJEB.A(global::A.CEEB.A(marginCalc), decimal.Zero))
                                        {
                                            IDerivativeMarginCalc iderivativeMarginCalc = marginCalc;
                                            int? nullable;
                                            // When the GEEB.A input passes the ASDB.A check, the
                                            // value is set to null instead of a number, which is
                                            // different from the 0 set in the else branch.
                                            if (!global::A.ASDB.A(global::A.GEEB.A(this)))
                                                nullable = new int?(global::A.RDEB.A(global::A.SDEB.A(num, global::A.CEEB.A(marginCalc))));
                                            else
                                                nullable = new int?();
                                            global::A.QDEB.A(iderivativeMarginCalc, nullable);
                                        }
                                        else
                                        {
                                            global::A.QDEB.A(marginCalc, 0);
                                        }
                                    }
                                }
                                else if (global::A.DZDB.A(global::A.UCEB.A(this)) == BuySellType.BUY && global::A.LHEB.A(global::A.UCEB.A(this)) != null && (global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0 && global::A.QVDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818))))
                                {
                                    // The BUY path repeats F's steps inline, with a different zero
                                    // test before the quotient.
                                    IDerivativeMarginCalc derivativeMarginCalc = global::A.PDEB.A(global::A.UCEB.A(this)) as IDerivativeMarginCalc;
                                    if (derivativeMarginCalc != null)
                                    {
                                        global::A.LJEB.A(global::A.UCEB.A(this), derivativeMarginCalc);
                                        decimal priceValueForExposureSME = this.cgn();
                                        // The price here is FIEB.A, then NJEB.A, then the JJEB.A
                                        // value of KJEB.A(this), falling back to zero. BEEB.A
                                        // combines cgn's result through MJEB.A with XDEB.A times
                                        // that price.
                                        global::A.BEEB.A(derivativeMarginCalc, global::A.MJEB.A(priceValueForExposureSME, global::A.MQDB.A(global::A.JIEB.A(global::A.XDEB.A(global::A.UCEB.A(this))), global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.AEEB.A(global::A.NJEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.KJEB.A(this) != null ? global::A.JJEB.A(global::A.KJEB.A(this)) : decimal.Zero) : global::A.NJEB.A(global::A.UCEB.A(this))) : global::A.FIEB.A(global::A.UCEB.A(this)))));
                                        decimal num = global::A.ASDB.A(global::A.GEEB.A(this)) ? decimal.Zero : global::A.KZDB.A(global::A.GEEB.A(this));
                                        // QDEB.A is 0 when FIEB.A and the KJEB.A fallback both
                                        // match zero. The divisor in the else branch skips NJEB.A,
                                        // and it uses FIEB.A or the KJEB.A value times
                                        // WDEB.A(this).
                                        if (global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) && (global::A.KJEB.A(this) == null || global::A.KJEB.A(this) != null && global::A.AEEB.A(global::A.JJEB.A(global::A.KJEB.A(this)), decimal.Zero)))
                                            global::A.QDEB.A(derivativeMarginCalc, 0);
                                        else
                                            global::A.QDEB.A(derivativeMarginCalc, !global::A.ASDB.A(global::A.GEEB.A(this)) ? new int?(global::A.RDEB.A(global::A.SDEB.A(num, global::A.MQDB.A(global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.KJEB.A(this) != null ? global::A.JJEB.A(global::A.KJEB.A(this)) : decimal.Zero) : global::A.FIEB.A(global::A.UCEB.A(this)), global::A.VDEB.A(global::A.WDEB.A(this)))))) : new int?());
                                    }
                                }
                            }
                        }
                        // This runs after the MIS handling for any product-type outcome above, so
                        // a CarryForward order reaches J only if EGEB.A accepts its exchange and
                        // EPDB.A holds for the HJEB.A value.
                        if (global::A.EEEB.A(global::A.UCEB.A(this)) == ProductType.CarryForward)
                        {
                            if (global::A.EGEB.A(global::A.EZDB.A(global::A.UCEB.A(this))))
                            {
                                if (global::A.LHEB.A(global::A.UCEB.A(this)) != null)
                                {
                                    if (global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0)
                                    {
                                        if (global::A.HJEB.A(global::A.UCEB.A(this)) != null)
                                        {
                                            if (global::A.EPDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)))
                                                this.J();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (global::A.EPDB.A(propertyName, global::A.HODB.A(7785)))
                    {
                        // The HODB.A(7785) name uses the same BUY/MIS/NSEFO/MCXFO gate as the
                        // first F call and does nothing when any condition fails.
                        if (global::A.DZDB.A(global::A.UCEB.A(this)) == BuySellType.BUY)
                        {
                            if (global::A.EEEB.A(global::A.UCEB.A(this)) == ProductType.MIS)
                            {
                                if (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSEFO || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.MCXFO)
                                {
                                    if (global::A.LHEB.A(global::A.UCEB.A(this)) != null)
                                    {
                                        if (global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0)
                                        {
                                            if (global::A.HJEB.A(global::A.UCEB.A(this)) != null)
                                            {
                                                if (global::A.QVDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)))
                                                    this.F();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer handler catches failures from the guards and branches, including calls
                // to F, cgo, J and the C overloads.
                global::A.MODB.A(GeneralEvents.Reference, global::A.HODB.A(7810), global::A.KWDB.A(global::A.PODB.A(ex), global::A.HODB.A(489), global::A.OODB.A(ex)));
            }
        }

        /// <summary>
        /// Fills BEEB.A and QDEB.A on the derivative calculator. It is called from C only after the
        /// BUY, MIS and exchange gate has passed, and it relies on cgn repeating that gate.
        /// </summary>
        private void F()
        {
            try
            {
                // A calculator that is not an IDerivativeMarginCalc leaves everything unchanged;
                // only a matching one is passed on to LJEB.A.
                IDerivativeMarginCalc derivativeMarginCalc = global::A.PDEB.A(global::A.UCEB.A(this)) as IDerivativeMarginCalc;
                if (derivativeMarginCalc != null)
                {
                    global::A.LJEB.A(global::A.UCEB.A(this), derivativeMarginCalc);
                    decimal priceValueForExposureSME = this.cgn();
                    // BEEB.A is cgn's amount combined through MJEB.A with XDEB.A times price,
                    // where price is FIEB.A, then NJEB.A, then the JJEB.A value of KJEB.A(this),
                    // then zero. The XDEB.A value here is used as is, with no replacement of zero
                    // by 1.
                    global::A.BEEB.A(derivativeMarginCalc, global::A.MJEB.A(priceValueForExposureSME, global::A.MQDB.A(global::A.JIEB.A(global::A.XDEB.A(global::A.UCEB.A(this))), global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.AEEB.A(global::A.NJEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.KJEB.A(this) != null ? global::A.JJEB.A(global::A.KJEB.A(this)) : decimal.Zero) : global::A.NJEB.A(global::A.UCEB.A(this))) : global::A.FIEB.A(global::A.UCEB.A(this)))));
                    // The divisor is price times WDEB.A(this), with price taken from FIEB.A or
                    // KJEB.A only, skipping NJEB.A. When AEEB.A matches it against zero, QDEB.A is
                    // set to 0, so that value never reaches SDEB.A.
                    if (global::A.AEEB.A(global::A.MQDB.A(global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.KJEB.A(this) != null ? global::A.JJEB.A(global::A.KJEB.A(this)) : decimal.Zero) : global::A.FIEB.A(global::A.UCEB.A(this)), global::A.VDEB.A(global::A.WDEB.A(this))), decimal.Zero))
                    {
                        global::A.QDEB.A(derivativeMarginCalc, 0);
                    }
                    else
                    {
                        // An input that passes the ASDB.A check gives a null QDEB.A value below;
                        // any other input goes through KZDB.A, SDEB.A with the divisor above, and
                        // RDEB.A.
                        decimal num = global::A.ASDB.A(global::A.GEEB.A(this)) ? decimal.Zero : global::A.KZDB.A(global::A.GEEB.A(this));
                        IDerivativeMarginCalc iderivativeMarginCalc = derivativeMarginCalc;
                        int? nullable;
                        if (!global::A.ASDB.A(global::A.GEEB.A(this)))
                            nullable = new int?(global::A.RDEB.A(global::A.SDEB.A(num, global::A.MQDB.A(global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.KJEB.A(this) != null ? global::A.JJEB.A(global::A.KJEB.A(this)) : decimal.Zero) : global::A.FIEB.A(global::A.UCEB.A(this)), global::A.VDEB.A(global::A.WDEB.A(this))))));
                        else
                            nullable = new int?();
                        global::A.QDEB.A(iderivativeMarginCalc, nullable);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the HODB.A(7871) entry and leave the calculator with
                // whatever values were set before the failure.
                global::A.MODB.A(GeneralEvents.Reference, global::A.HODB.A(7871), global::A.KWDB.A(global::A.PODB.A(ex), global::A.HODB.A(489), global::A.OODB.A(ex)));
            }
        }

        /// <summary>
        /// Returns the extra amount F and the 7610 BUY path add into BEEB.A. Outside the BUY, MIS,
        /// NSEFO/MCXFO, positive IJEB.A and QVDB.A case, or when ar is null, the amount is zero.
        /// </summary>
        private decimal cgn()
        {
            try
            {
                if (global::A.DZDB.A(global::A.UCEB.A(this)) == BuySellType.BUY)
                {
                    if (global::A.EEEB.A(global::A.UCEB.A(this)) == ProductType.MIS)
                    {
                        if (global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.NSEFO || global::A.EZDB.A(global::A.UCEB.A(this)) == Exchange.MCXFO)
                        {
                            if (global::A.LHEB.A(global::A.UCEB.A(this)) != null)
                            {
                                if (global::A.IJEB.A(global::A.FRDB.A(global::A.LHEB.A(global::A.UCEB.A(this)))) > 0)
                                {
                                    if (global::A.HJEB.A(global::A.UCEB.A(this)) != null)
                                    {
                                        // The ar null check is part of the gate because both
                                        // formulas below read OKEB.A from ar.
                                        if (global::A.QVDB.A(global::A.HJEB.A(global::A.UCEB.A(this)), global::A.HODB.A(818)) && this.ar != null)
                                        {
                                            // Price falls back from FIEB.A to NJEB.A to the JJEB.A
                                            // value of ar; with ar known to be non-null here,
                                            // there is no zero fallback.
                                            decimal num1 = global::A.AEEB.A(global::A.FIEB.A(global::A.UCEB.A(this)), decimal.Zero) ? (global::A.AEEB.A(global::A.NJEB.A(global::A.UCEB.A(this)), decimal.Zero) ? global::A.JJEB.A(this.ar) : global::A.NJEB.A(global::A.UCEB.A(this))) : global::A.FIEB.A(global::A.UCEB.A(this));
                                            // num2 combines 0.5, the OKEB.A value of ar and the
                                            // price, then applies SDEB.A with 100.
                                            decimal num2 = global::A.SDEB.A(global::A.MQDB.A(global::A.MQDB.A(0.5m, global::A.OKEB.A(this.ar)), num1), 100m);
                                            // num2 is used only when PJEB.A(num2, 10m) holds;
                                            // otherwise the fixed 10 is used. It is then combined
                                            // with XDEB.A divided through SDEB.A by OKEB.A(ar),
                                            // and 2 is passed to NKEB.A.
                                            return global::A.NKEB.A(global::A.MQDB.A(global::A.PJEB.A(num2, 10m) ? num2 : 10m, global::A.SDEB.A(global::A.JIEB.A(global::A.XDEB.A(global::A.UCEB.A(this))), global::A.OKEB.A(this.ar))), 2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Zero is also what the callers add when the gate fails, so their BEEB.A value
                // then reflects only XDEB.A times price.
                return decimal.Zero;
            }
            catch (Exception ex)
            {
                // An exception is logged under the HODB.A(7938) entry and turned into zero, so the
                // caller's BEEB.A update still proceeds.
                global::A.MODB.A(GeneralEvents.Reference, global::A.HODB.A(7938), global::A.KWDB.A(global::A.PODB.A(ex), global::A.HODB.A(489), global::A.OODB.A(ex)));
                return decimal.Zero;
            }
        }
    }
}
