/*
 * Predicates that decide which derivative and currency scrip master records enter the option
 * chain. They read the selected underlying from cmbunderlying, the expiry from cmbexpiry and the
 * strike window from the range_From and range_To fields. Most overloads test in a fixed order:
 * instrument type, underlying name, expiry, then strike, and return false at the first mismatch.
 * An expiry index of -1 turns off the expiry filter, and a negative bound leaves that side of the
 * strike window open. The generic overloads take a selector that pulls the scrip out of a wrapper
 * item, so the same test can run over row objects.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Interaction logic for AdvanceOptionChainControl.xaml
    /// </summary>
    public partial class AdvanceOptionChainControl : UserControl
    {
        #region Comparison or filter function

        /// <summary>
        /// Check condition for omptions filter
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InCondition(DerScripMaster e)
        {
            // The derivative overloads trim InstrumentName before comparing, so padded names still
            // match. string.Equals is ordinal and case-sensitive, so the case must match the
            // constant exactly.
            if (e.InstrumentName.Trim().Equals(Constants._optsymbol))
            {
                // An underlying must be selected, because SelectedValue is converted with ToString
                // without a null check.
                if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    // With SelectedIndex at -1 every expiry passes. Otherwise the combo item's
                    // text is compared as a string with ExpiryDate, so both must use the same date
                    // format.
                    if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                    {
                        // The strike window is half-open, from range_From inclusive to range_To
                        // exclusive. For example, with 100 and 200 a strike of 100 or 199.5 passes
                        // and 200 fails. With range_To at -1, a strike of 5000 passes as long as
                        // it is at least 100.
                        if ((range_From < 0 || e.StrikePrice >= range_From) && (range_To < 0 || e.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// condition check for option contracts
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFuture(DerScripMaster e)
        {
            // Runs the same four tests as InCondition(DerScripMaster), including the
            // Constants._optsymbol instrument match and the strike window.
            if (e.InstrumentName.Trim().Equals(Constants._optsymbol))
            {
                if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                    {
                        if ((range_From < 0 || e.StrikePrice >= range_From) && (range_To < 0 || e.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// options condition check cash segment
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionCash(DerScripMaster e)
        {
            // The chain matches InCondition(DerScripMaster) except that the instrument must equal
            // Constants._futsymbolcash. The strike window still applies.
            if (e.InstrumentName.Trim().Equals(Constants._futsymbolcash))
            {
                if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    if (cmbexpiry.SelectedIndex == -1 || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()) )
                    {
                        if ((range_From < 0 || e.StrikePrice >= range_From) && (range_To < 0 || e.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// chech conditions for only futures / cash segments
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFutureNew(DerScripMaster e)
        {
            // There is no instrument test here, so a record of any instrument type passes if its
            // underlying and expiry match. Strike price is not consulted.
            if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
            {
                if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// check for conditions for underlying and expiry
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFutureNews(DerScripMaster e)
        {
            // Gives the same result as InConditionFutureNew(DerScripMaster) for every input:
            // underlying and optional expiry only.
            if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
            {
                if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// check for conditions for futures contracts of the selected underlying
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFutureSymbol(DerScripMaster e)
        {
            // Strike range is ignored for futures; once an expiry is chosen, only contracts on the
            // F&O exchange with that expiry pass.
            if (e.InstrumentName.Trim().Equals(Constants._futsymbol))
            {
                if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    // When no expiry is selected, the exchange is not checked, so futures of this
                    // underlying from any exchange pass.
                    if (cmbexpiry.SelectedIndex != -1)
                    {
                        // The exchange is compared before the expiry. Both must match
                        // Constants._fnoex and the selected expiry item text.
                        return e.Exchange.Equals(Constants._fnoex) && e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString());
                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Check conditions for curr options
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InCondition(CurrencyScripMaster e)
        {
            // The currency overloads compare InstrumentName without Trim, so a value with
            // surrounding spaces does not match Constants._optsymbol.
            if (e.InstrumentName.Equals(Constants._optsymbol))
            {
                if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    // As with derivatives, an index of -1 accepts all expiries, and a chosen
                    // expiry must match as exact text.
                    if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                    {
                        // Same half-open window: a strike equal to range_To is excluded, and a
                        // negative bound disables its side.
                        if ((range_From < 0 || e.StrikePrice >= range_From) && (range_To < 0 || e.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// checks if the contract is OPT
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFuture(CurrencyScripMaster e)
        {
            // Same tests, in the same order, as InCondition(CurrencyScripMaster), including the
            // option instrument match and the strike window.
            if (e.InstrumentName.Equals(Constants._optsymbol))
            {
                if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                    {
                        if ((range_From < 0 || e.StrikePrice >= range_From) && (range_To < 0 || e.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }


        /// <summary>
        /// check for conditions inside currency or contract
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionCash(CurrencyScripMaster e)
        {
            // Matches Constants._futsymbolcash on the untrimmed instrument name, then applies the
            // underlying, expiry and strike checks.
            if (e.InstrumentName.Equals(Constants._futsymbolcash))
            {
                if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                    {
                        // Strike filtering applies here too, so a record outside the window fails
                        // even when its instrument, underlying and expiry match.
                        if ((range_From < 0 || e.StrikePrice >= range_From) && (range_To < 0 || e.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// check for conditions for currencies
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFutureNew(CurrencyScripMaster e)
        {
            // Without an instrument test, any currency record with the selected underlying and a
            // matching or unfiltered expiry passes.
            if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
            {
                if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// check for conditions for currencies
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFutureNews(CurrencyScripMaster e)
        {
            // Gives the same result as InConditionFutureNew(CurrencyScripMaster): underlying plus
            // optional expiry.
            if (e.Name.Equals(cmbunderlying.SelectedValue.ToString()))
            {
                if ((cmbexpiry.SelectedIndex == -1) || e.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// check for conditions for currency futures of the selected underlying
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InConditionFutureSymbol(CurrencyScripMaster e)
        {
            // Unlike the derivative version, this ignores the expiry selection and the exchange.
            // Only the untrimmed instrument name and the underlying are tested.
            if (e.InstrumentName.Equals(Constants._futsymbol))
            {
                // Returns the underlying comparison directly, so every currency future of the
                // selected underlying passes whatever its expiry.
                return e.Name.Equals(cmbunderlying.SelectedValue.ToString());
            }
            return false;
        }

        /// <summary>
        /// check for conditions options
        /// </summary>
        /// <param name="e"></param>
        /// <param name="first"></param>
        /// <returns></returns>
        private bool InCondition<T>(T e, Func<T, DerScripMaster> first)
        {
            // The selector is called once and its result is reused for every check. If it returns
            // null, the member access on the next line throws.
            DerScripMaster scrip = first(e);
            if (scrip.InstrumentName.Trim().Equals(Constants._optsymbol))
            {
                if (scrip.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    // The expiry rule is the same as in the non-generic overload: -1 means any
                    // expiry, otherwise an exact text match.
                    if ((cmbexpiry.SelectedIndex == -1) || scrip.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                    {
                        // Same half-open strike window as the other option predicates; for
                        // example, range_From 0 and range_To 50 accept a strike of 49 but not 50.
                        if ((range_From < 0 || scrip.StrikePrice >= range_From) && (range_To < 0 || scrip.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// check for conditions currency options
        /// </summary>
        /// <param name="e"></param>
        /// <param name="first"></param>
        /// <returns></returns>
        private bool InCondition<T>(T e, Func<T, CurrencyScripMaster> first)
        {
            // The currency scrip is pulled out once. As in the non-generic currency overload, its
            // instrument name is compared without trimming.
            CurrencyScripMaster scrip = first(e);
            if (scrip.InstrumentName.Equals(Constants._optsymbol))
            {
                if (scrip.Name.Equals(cmbunderlying.SelectedValue.ToString()))
                {
                    // An unselected expiry (-1) accepts all currency expiries; otherwise the
                    // selected item text must equal ExpiryDate.
                    if ((cmbexpiry.SelectedIndex == -1) || scrip.ExpiryDate.Equals(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString()))
                    {
                        // A negative range_From or range_To leaves that side open. With both
                        // negative, any strike passes.
                        if ((range_From < 0 || scrip.StrikePrice >= range_From) && (range_To < 0 || scrip.StrikePrice < range_To))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        #endregion
    }
}
