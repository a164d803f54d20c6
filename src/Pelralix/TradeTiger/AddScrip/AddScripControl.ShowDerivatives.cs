/*
 * Fills the derivative list view with contracts chosen through the derivative combo boxes when the
 * show button is clicked. BtnShow_Click reads the instrument type from cmbInstrumentDerivative and
 * the futures/options choice from cmbFutureOption. It then filters, sorts and wraps entries from
 * _processedDerFutScrips (futures) and _processedDerOptScrips (options) into MarketWatchItem rows.
 * A combined choice lists all futures first, then all options. The result replaces the ItemsSource
 * of lvwDerivativeScrips, a single resulting row is selected, and exceptions are logged rather
 * than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using CC = Pelralix.TradeTiger.Global.Constants.BCGeneralSubject;
using CF = Pelralix.TradeTiger.Global.Constants.BCFILE;
namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl : UserControl
    {
        /// <summary>
        /// Builds the row list for the current combo selections and binds it. list starts null and
        /// stays null when a derivative selection is missing, when the instrument type matches no
        /// case, or when the cmbFutureOption index is outside 0 to 2. Binding null then empties the
        /// view. Nothing is returned, and failures show only in the log.
        /// </summary>
        private void BtnShow_Click(Object sender, RoutedEventArgs e)
        {
            // The deferred LINQ queries run inside this try, as does the binding that reads them.
            // A throw anywhere therefore ends the handler after logging instead of propagating out
            // of the click event.
            try
            {
                // The select-all checkbox is cleared before anything else, so it ends unchecked
                // even if building the list fails further down.
                ChkSelctAllDer.IsChecked = false;

                // Stays null unless a case below assigns it. Branches for a single kind leave an
                // unevaluated query here. Combined branches end with a List when both dictionaries
                // are present.
                IEnumerable<MarketWatchItem> list = null;
                // Defaults to the Units coupling value. It becomes the text of the selected
                // cmbInstrument entry only when that combo is visible and has a selection; a
                // hidden or empty combo keeps the default.
                String stype = Constants.BCInstrumentCoupling.Units;
                if (cmbInstrument.Visibility == Visibility.Visible)
                {
                    if (null != cmbInstrument.SelectedItem)
                        stype = cmbInstrument.SelectedItem.ToString();
                }
                // Both derivative combos need a selection. If either is empty, the switch is
                // skipped and the view is bound to null, which clears it.
                if (null != cmbScripDerivative.SelectedItem && null != cmbInstrumentDerivative.SelectedItem)
                {
                    // This indexes Items with SelectedIndex, which the test above keeps at a
                    // selected entry, so the lookup does not go out of range. Upper-casing with
                    // the invariant culture makes the match against the constants case-insensitive
                    // and independent of the user's locale.
                    var instType = cmbInstrumentDerivative.Items[cmbInstrumentDerivative.SelectedIndex].ToString().ToUpper(CultureInfo.InvariantCulture);

                    // The upper-cased text is matched against the BCInstrument constants. Text
                    // that matches none of them reaches default, which leaves list null. Every
                    // case then branches on the cmbScripDerivative text and the cmbFutureOption
                    // index.
                    switch (instType)
                    {
                        // Plain futures are sorted by Name, then by ExpiryDate only. For example,
                        // entries A with expiry 2, B with expiry 1 and A with expiry 1 come out as
                        // A-1, A-2, B-1.
                        case Constants.BCInstrument.Futures:

                            // This is an exact, case-sensitive string comparison of the selected
                            // entry's text. Any other text, including one differing only in case,
                            // goes to the else branch.
                            if (cmbScripDerivative.SelectedItem.ToString() == Constants.BCInstrumentCoupling.Units)
                            {
                                // SelectedIndex is -1 when nothing is chosen. Neither -1 nor an
                                // index above 2 matches a branch, so list stays null and the view
                                // is cleared.
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    // Where keeps only values whose Instrument equals Futures. The
                                    // query is deferred: the dictionary is not read until the list
                                    // view enumerates list. If _processedDerFutScrips is null,
                                    // reading Values throws, the general catch logs it, and the
                                    // view keeps its previous rows.
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Futures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    // Options come from the separate _processedDerOptScrips
                                    // dictionary and are filtered on the Options constant. They
                                    // use the same Name-then-ExpiryDate order as the futures.
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Options).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    // Holds the futures half so the options half can be appended
                                    // to it. It stays null if the futures dictionary is null.
                                    List<MarketWatchItem> listForFuture = null;
                                    // Unlike the single-kind branches, the combined branch checks
                                    // each dictionary for null and skips a null one instead of
                                    // throwing.
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Futures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                        // ToList runs the futures query now and copies its rows
                                        // into a new List that AddRange can extend. This is needed
                                        // because list is reassigned to the options query just
                                        // below.
                                        listForFuture = list.ToList();
                                    }
                                    // If the options dictionary is null, list still holds the
                                    // futures query, and the view shows futures only.
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Options).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                        // If the futures dictionary was null, listForFuture is
                                        // still null. list then stays as the options query alone.
                                        if (listForFuture != null)
                                        {
                                            // AddRange enumerates the options query and appends
                                            // its rows after every futures row. The two halves are
                                            // sorted separately, not merged: futures A, B plus
                                            // options A, B gives A, B, A, B.
                                            listForFuture.AddRange(list);
                                            // From here list refers to the combined List, not a
                                            // query, so later enumerations do not re-run the
                                            // filters.
                                            list = listForFuture;
                                        }
                                    }
                                }

                            }
                            else //for other instruments
                            {
                                // Any cmbScripDerivative text other than Units arrives here. For
                                // plain futures, these queries use the same filters and the same
                                // Name-then-ExpiryDate order as the Units branch above.
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Futures).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Options).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    List<MarketWatchItem> listForFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Futures).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                        // The futures half is materialised before list is
                                        // overwritten, just as in the Units branch.
                                        listForFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Options).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate).Select(m => new MarketWatchItem(m));
                                        if (listForFuture != null)
                                        {
                                            // The options follow the futures in one List. An empty
                                            // options half leaves the futures unchanged.
                                            listForFuture.AddRange(list);
                                            list = listForFuture;
                                        }
                                    }
                                }
                            }
                            break;
                        // Equity adds StrikePrice as a third sort key. Rows sharing a name and an
                        // expiry are then ordered by strike ascending, so strikes 110, 90 and 100
                        // come out as 90, 100, 110.
                        case Constants.BCInstrument.Equity:
                            if (cmbScripDerivative.SelectedItem.ToString() == Constants.BCInstrumentCoupling.Units)
                            {
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    // Keeps entries in the futures dictionary whose Instrument
                                    // equals the Equity constant.
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Equity).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    // Uses the same three-key order as the futures query, applied
                                    // to the options dictionary.
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Indice).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    List<MarketWatchItem> listForFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Equity).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        // The futures rows are copied into a List so the options
                                        // rows can be appended after them.
                                        listForFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Indice).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        if (listForFuture != null)
                                        {
                                            listForFuture.AddRange(list);
                                            list = listForFuture;
                                        }
                                    }
                                }

                            }
                            else //for other instruments
                            {
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    // In the other-instrument branch, the three sort keys are the
                                    // same as in the Units branch for this case.
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Equity).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Indice).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    List<MarketWatchItem> listForFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Equity).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        listForFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.Indice).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        if (listForFuture != null)
                                        {
                                            listForFuture.AddRange(list);
                                            list = listForFuture;
                                        }
                                    }
                                }
                            }
                            break;
                        // For commodities, futures are filtered on CommodityFutures and options on
                        // CommodityOptions. Each is sorted by Name, ExpiryDate and StrikePrice.
                        case Constants.BCInstrument.CommodityFutures:
                            if (cmbScripDerivative.SelectedItem.ToString() == Constants.BCInstrumentCoupling.Units)
                            {
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityFutures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityOptions).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    // listForCFuture plays the same role as listForFuture in the
                                    // earlier cases. It stays null when the futures dictionary is
                                    // null.
                                    List<MarketWatchItem> listForCFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityFutures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        listForCFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityOptions).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        // If the futures dictionary was null, only the options
                                        // query reaches the view.
                                        if (listForCFuture != null)
                                        {
                                            listForCFuture.AddRange(list);
                                            list = listForCFuture;
                                        }
                                    }
                                }

                            }
                            else //for other instruments
                            {
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityFutures).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityOptions).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    // The combined commodity list again has all futures first,
                                    // then all options.
                                    List<MarketWatchItem> listForCFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityFutures).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        listForCFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CommodityOptions).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                        if (listForCFuture != null)
                                        {
                                            listForCFuture.AddRange(list);
                                            list = listForCFuture;
                                        }
                                    }
                                }
                            }
                            break;
                        // For currency, OptionType is a fourth sort key. Entries alike in name,
                        // expiry and strike are ordered by the default comparison of OptionType.
                        // Entries tied on all four keys keep their dictionary enumeration order,
                        // because OrderBy and ThenBy sort stably.
                        case Constants.BCInstrument.CurrencyFutures:
                            if (cmbScripDerivative.SelectedItem.ToString() == Constants.BCInstrumentCoupling.Units)
                            {
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyFutures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    // Filters the options dictionary on CurrencyOptions, using the
                                    // same four-key order as the currency futures.
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyOptions).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    List<MarketWatchItem> listForCurrFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyFutures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        // Copies the currency futures into a List so they can be
                                        // extended with the options.
                                        listForCurrFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyOptions).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        if (listForCurrFuture != null)
                                        {
                                            listForCurrFuture.AddRange(list);
                                            list = listForCurrFuture;
                                        }
                                    }
                                }

                            }
                            else //for other instruments
                            {
                                // For currency, the other-instrument branch builds the same
                                // four-key queries as the Units branch.
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyFutures).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice)
                                        .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyOptions).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice)
                                        .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    List<MarketWatchItem> listForCurrFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyFutures).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice)
                                            .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        listForCurrFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.CurrencyOptions).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice)
                                            .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        if (listForCurrFuture != null)
                                        {
                                            listForCurrFuture.AddRange(list);
                                            list = listForCurrFuture;
                                        }
                                    }
                                }
                            }
                            break;
                        // This case lists interest-rate contracts.
                        case Constants.BCInstrument.InterestRateFutures:
                            // Under Units, the futures-only query here stops at StrikePrice. The
                            // combined futures half and every query in the else branch also sort
                            // by OptionType.
                            if (cmbScripDerivative.SelectedItem.ToString() == Constants.BCInstrumentCoupling.Units)
                            {
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateFutures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    // Interest-rate options are sorted by Name, ExpiryDate,
                                    // StrikePrice and then OptionType.
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateOptions).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    List<MarketWatchItem> listForIRFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        // This futures half includes the OptionType key, which the
                                        // futures-only query above does not use.
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateFutures).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        listForIRFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateOptions).OrderBy(m => m.Name).ThenBy(m => m.ExpiryDate).ThenBy(m => m.StrikePrice).ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        if (listForIRFuture != null)
                                        {
                                            listForIRFuture.AddRange(list);
                                            list = listForIRFuture;
                                        }
                                    }
                                }

                            }
                            else //for other instruments
                            {
                                // In the else branch, every interest-rate query sorts on all four
                                // keys.
                                if (cmbFutureOption.SelectedIndex == 0) // only future select
                                {
                                    list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateFutures).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice)
                                        .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 1) // only Option select
                                {
                                    list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateOptions).OrderBy(m => m.Name)
                                        .ThenBy(m => m.ExpiryDate)
                                        .ThenBy(m => m.StrikePrice)
                                        .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                }
                                else if (cmbFutureOption.SelectedIndex == 2) // both future & Option 
                                {
                                    List<MarketWatchItem> listForIRFuture = null;
                                    if (_processedDerFutScrips != null)
                                    {
                                        list = _processedDerFutScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateFutures).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice)
                                            .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        listForIRFuture = list.ToList();
                                    }
                                    if (_processedDerOptScrips != null)
                                    {
                                        list = _processedDerOptScrips.Values.Where(m => m.Instrument == Constants.BCInstrument.InterestRateOptions).OrderBy(m => m.Name)
                                            .ThenBy(m => m.ExpiryDate)
                                            .ThenBy(m => m.StrikePrice)
                                            .ThenBy(m => m.OptionType).Select(m => new MarketWatchItem(m));
                                        if (listForIRFuture != null)
                                        {
                                            listForIRFuture.AddRange(list);
                                            list = listForIRFuture;
                                        }
                                    }
                                }
                            }
                            break;
                        // An unmatched instrument type leaves list null, so the view is emptied
                        // below.
                        default:

                            break;
                    }

                }

                // Setting the source to null first detaches the previous collection before the new
                // one is attached.
                lvwDerivativeScrips.ItemsSource = null;
                // Any deferred query runs no later than when Items.Count is read below. An
                // exception from the filter, the sort or a MarketWatchItem constructor therefore
                // surfaces inside the try and is logged.
                lvwDerivativeScrips.ItemsSource = list;
                // Exactly one row is selected automatically. With zero rows, including a null
                // source, or with several rows, nothing is selected here.
                if (lvwDerivativeScrips.Items.Count == 1)
                {
                    lvwDerivativeScrips.SelectAll();
                }
                // The text box is cleared only after binding succeeds. If anything above throws,
                // txtShowDer keeps its text.
                txtShowDer.Text = string.Empty;

            }
            catch (ArgumentNullException et)
            {
                // C# requires this more specific handler to come before the general Exception one.
                // The logged string joins the subject constant, the full exception text,
                // CF.Separator and the inner exception. A null inner exception adds nothing,
                // because string.Concat treats null arguments as empty.
                Logger.Logger.Log(GeneralEvents.Reference, this, string.Concat(Constants.BCGeneralSubject.AddScripBtnShowArgument, et.ToString(), CF.Separator, et.InnerException));
            }
            catch (Exception et)
            {
                // Any other exception is logged in the same format and then swallowed. The
                // checkbox stays cleared, and the list view keeps whatever state the try reached
                // before the throw.
                Logger.Logger.Log(GeneralEvents.Reference, this, string.Concat(Constants.BCGeneralSubject.AddScripBtnShowArgument, et.ToString(), CF.Separator, et.InnerException));
            }

        } 
    }
}
