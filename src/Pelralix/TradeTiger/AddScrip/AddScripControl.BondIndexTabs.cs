/*
 * Drives the currency, bond and index tabs of AddScripControl: text handlers filter or rebuild
 * each list view from scrip dictionaries, and selection handlers copy each list's selection onto
 * its select-all check box and enable btnAdd when any list has a selection. Writes to a check box
 * from a selection handler are wrapped in the flags j, k or l. Those flags make the check box
 * handlers return early instead of calling SelectAll or UnselectAll, which would change the
 * selection again. The bond and index select-all boxes are captured into n and o by their Loaded
 * handlers for later use. The cash radio handlers raise an instrument-change event, the bond
 * combo's handler raises a scrip-type event, and the index combo's handler resets the index
 * search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip
{
    /// <summary>
    /// Interaction logic for AddScripControl.xaml
    /// </summary>
    public partial class AddScripControl : UserControl
    {
        /// <summary>
        /// Narrows the currency list to rows whose chosen field starts with the typed text. The
        /// query runs over whatever ItemsSource holds now, and after the first keystroke that is
        /// the previous filtered result, so each call narrows that result rather than a full list.
        /// The query is deferred and first runs when Items.Count is read below, still inside the
        /// try, so a failure from a null field ends in the catch blocks.
        /// </summary>
        private void txtShowCur_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Nothing has been bound to the currency list yet, so there is nothing to filter.
                if (lvwCurrencyScrips.ItemsSource == null) return;

                IEnumerable<MarketWatchItem> items = null;
                if (cmbExchangeCurrency.SelectedIndex == 0)
                {
                    // Which field is matched follows the mode in cmbExchangeCurrency: 0 is SymbolName, 1 is
                    // UnderLying, 2 is Symbol. Spaces are removed and case is ignored on both
                    // sides. Any other index leaves items null, which empties the list.
                    items = (from r in (IEnumerable<MarketWatchItem>)lvwCurrencyScrips.ItemsSource
                             where (r.ScripName.Replace(" ", "").ToUpper().
                                StartsWith(txtShowCur.Text.Replace(" ", "").ToUpper()))
                             orderby r.ScripName
                             select r);
                }
                else if (cmbExchangeCurrency.SelectedIndex == 1)
                {
                    items = (from r in (IEnumerable<MarketWatchItem>)lvwCurrencyScrips.ItemsSource
                             where (r.Product.Replace(" ", "").ToUpper().StartsWith(txtShowCur.Text.Replace(" ", "").ToUpper()))
                             orderby r.Product
                             select r);
                }
                else if (cmbExchangeCurrency.SelectedIndex == 2)
                {
                    items = (from r in (IEnumerable<MarketWatchItem>)lvwCurrencyScrips.ItemsSource
                             where (r.Symbol.Replace(" ", "").ToUpper().
                                StartsWith(txtShowCur.Text.Replace(" ", "").ToUpper()))
                             orderby r.Symbol
                             select r);
                }

                // Reading Items.Count below enumerates the new query. With exactly one match that
                // row is selected, which lets Add be used at once. Otherwise the select-all box is
                // cleared; because j is false here, a box that was checked fires
                // ChkSelectAllCur_Unchecked and drops the whole selection.
                lvwCurrencyScrips.ItemsSource = items;
                if (lvwCurrencyScrips.Items.Count == 1)
                {
                    lvwCurrencyScrips.SelectAll();

                }
                else
                {
                    ChkSelectAllCur.IsChecked = false;

                }

            }
            catch (NotSupportedException obj)
            {

                GeneralEvents.Reference.OnError(this, "Error in txtShowCur_TextChanged() " + obj.Message + " ErrCode=3050 " + obj.StackTrace);
            }
            catch (ArgumentNullException obj)
            {

                GeneralEvents.Reference.OnError(this, "Error in txtShowCur_TextChanged() " + obj.Message + " ErrCode=3050 " + obj.StackTrace);
            }
            catch (Exception obj)
            {

                GeneralEvents.Reference.OnError(this, "Error in txtShowCur_TextChanged() " + obj.Message + " ErrCode=3050 " + obj.StackTrace);
            }

        }

        /// <summary>
        /// Selecting the whole text on focus lets the next keystroke replace the old filter.
        /// </summary>
        private void txtShowCur_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtShowCur.SelectAll();
        }
        /// <summary>
        /// Keeps ChkSelectAllCur in step with the currency selection, and enables btnAdd while the
        /// equity, derivative, currency, commodity or bond list has a selection. j is raised around
        /// each IsChecked write so the check box handlers do not select or clear rows in response.
        /// An empty selection leaves the check box as it is.
        /// </summary>
        private void lvwCurrencyScrip_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (lvwCurrencyScrips.SelectedItems.Count != 0)
                {
                    if (lvwCurrencyScrips.SelectedItems.Count == lvwCurrencyScrips.Items.Count)
                    {
                        j = true;
                        ChkSelectAllCur.IsChecked = true;
                        j = false;
                    }
                    else
                    {
                        j = true;
                        ChkSelectAllCur.IsChecked = false;
                        j = false;
                    }
                }
                if (lvEquity.SelectedItems.Count > 0 || lvwDerivativeScrips.SelectedItems.Count > 0
                    || lvwCurrencyScrips.SelectedItems.Count > 0 || lvCommodity.SelectedItems.Count > 0
                    || lvBond.SelectedItems.Count > 0)
                {
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }
            }
            catch (ArgumentException exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
        }



        /// <summary>
        /// Clears the currency selection only when the user unchecks the box; j set means
        /// lvwCurrencyScrip_SelectionChanged is merely mirroring the selection.
        /// </summary>
        private void ChkSelectAllCur_Unchecked(object sender, RoutedEventArgs e)
        {
            if (j)
                return;

            lvwCurrencyScrips.UnselectAll();


        }

        /// <summary>
        /// Returns early under j for the same reason as the Unchecked handler, so only a user's
        /// click selects every row.
        /// </summary>
        private void ChkSelectAllCur_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (j)
                    return;

                lvwCurrencyScrips.SelectAll();
            }
            catch (ArgumentException exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
            catch (NotSupportedException exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
        }

        /// <summary>
        /// Any change of bond exchange, including those made by the bond radio handlers, raises the
        /// scrip-type change event, passing this control twice and null.
        /// </summary>
        private void cmbExchangeBd_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GeneralEvents.OnScripTypeChange(this, this, null);
        }
        #region valid symbol

        /// <summary>
        /// Rebuilds lvBond from the bond exchange's scrip dictionaries as the name is typed.
        /// Whitespace-only text empties the list. A search runs only when the raw text is at least
        /// two characters long, so a single character leaves the last list showing. Example: " a"
        /// has length 2 and trimmed length 1, so it searches.
        /// </summary>
        private void txtScrNameBd_TextChanged(object sender, TextChangedEventArgs e)
        {
            // n is null until chkSelectAllBond_Loaded has run. Unchecking it while k is false
            // fires chkSelectAllBond_Unchecked, so a select-all from earlier text is dropped
            // before the list changes.
            if (n != null)
                n.IsChecked = false;

            List<CashScripMaster> sortbyname = null;

            if (txtScrNameBd.Text.Trim().Length == 0)
            {
                lvBond.ItemsSource = null;
            }
            if (txtScrNameBd.Text.Trim().Length > 0)
            {
                if (txtScrNameBd.Text.Length >= 2)
                {
                    // Cleared before the lookup, so an early return for a missing dictionary
                    // leaves the list empty instead of showing results for the previous text.
                    lvBond.ItemsSource = null;
                    // Index mapping for cmbExchangeBd: 1 is NSE, 0 is BSE, 2 is both. The bond exchange radio
                    // handlers set the same values.
                    if (cmbExchangeBd.SelectedIndex == 1)//nse
                    {
                        if (GlobalDictCashListNC == null) return;
                        sortbyname = StartSymbolName(GlobalDictCashListNC);
                        lvBond.ItemsSource = sortbyname;
                    }
                    else if (cmbExchangeBd.SelectedIndex == 0)//bse
                    {
                        if (GlobalDictCashList == null) return;
                        sortbyname = StartSymbolName(GlobalDictCashList);
                        lvBond.ItemsSource = sortbyname;
                    }
                    else if (cmbExchangeBd.SelectedIndex == 2)//both
                    {
                        sortbyname = CashBondStartSymbolName(GlobalDictCashListNC, GlobalDictCashList);
                        lvBond.ItemsSource = sortbyname;
                    }

                    // A single match is selected at once. Through lvBond_SelectionChanged this
                    // also checks the select-all box, since 1 == 1, and enables btnAdd.
                    if (lvBond.Items.Count == 1)
                    {
                        lvBond.SelectAll();
                    }
                }
            }

        }

        private void txtScrNameBd_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtScrNameBd.SelectAll();
        }

        #endregion valid symbol

        /// <summary>
        /// Same pattern as the currency handler, with k guarding chkSelectAllBond. The btnAdd test
        /// here covers the equity, derivative, commodity, bond and index lists.
        /// </summary>
        private void lvBond_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (lvBond.SelectedItems.Count != 0)
                {
                    if (lvBond.SelectedItems.Count == lvBond.Items.Count)
                    {
                        k = true;
                        chkSelectAllBond.IsChecked = true;
                        k = false;
                    }
                    else
                    {
                        k = true;
                        chkSelectAllBond.IsChecked = false;
                        k = false;
                    }
                }
                if (lvEquity.SelectedItems.Count > 0 || lvwDerivativeScrips.SelectedItems.Count > 0
                    || lvCommodity.SelectedItems.Count > 0 || lvBond.SelectedItems.Count > 0
                    || lvIndices.SelectedItems.Count > 0)
                {
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }
            }
            catch (InvalidOperationException exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
        }

        /// <summary>
        /// Puts the index exchange combo back on its first entry. If that changes the selection,
        /// cmbExchangeIndices_SelectionChanged clears the index list and search text.
        /// </summary>
        public void SetDefaultIndex()
        {
            try
            {
                cmbExchangeIndices.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnError(this, ExceptionUtility.FormatException(exp));
            }
        }

        /// <summary>
        /// k set means the uncheck came from lvBond_SelectionChanged, not from the user, so the
        /// selection is kept.
        /// </summary>
        private void chkSelectAllBond_Unchecked(object sender, RoutedEventArgs e)
        {
            if (k)
                return;
            lvBond.UnselectAll();
        }

        private void chkSelectAllBond_Checked(object sender, RoutedEventArgs e)
        {
            if (k)
                return;
            lvBond.SelectAll();
        }

        /// <summary>
        /// Stores the bond select-all box in n, which txtScrNameBd_TextChanged unchecks on every
        /// edit.
        /// </summary>
        private void chkSelectAllBond_Loaded(object sender, RoutedEventArgs e)
        {
            n = sender as CheckBox;
        }
        #region Cash-Options-bothexch radiobutton
        private void ncExch_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can fire while the XAML is still loading, before cmbExchange exists, so the handler
            // does nothing then.
            if (cmbExchange != null)
            {
                // Mapping for cmbExchange: 0 is NSE, 1 is BSE, 2 is both, matching the instrument value
                // raised next.
                cmbExchange.SelectedIndex = 0;

                GeneralEvents.OnInstrumentChange(this, Constants.NSE);
                // The select-all box is set from the equity counts after the instrument event. An
                // empty list gives 0 == 0 and so checks the box.
                if (lvEquity.SelectedItems.Count == lvEquity.Items.Count)
                {
                    chkSelectAllEquity.IsChecked = true;
                }
                else
                {
                    chkSelectAllEquity.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Same steps as ncExch_Checked, with combo index 1 and the BSE instrument.
        /// </summary>
        private void bcExch_Checked(object sender, RoutedEventArgs e)
        {
            if (cmbExchange != null)
            {
                cmbExchange.SelectedIndex = 1;

                GeneralEvents.OnInstrumentChange(this, Constants.BSE);
                if (lvEquity.SelectedItems.Count == lvEquity.Items.Count)
                {
                    chkSelectAllEquity.IsChecked = true;
                }
                else
                {
                    chkSelectAllEquity.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Same steps as ncExch_Checked, with combo index 2 and the BOTH instrument.
        /// </summary>
        private void bothExch_Checked(object sender, RoutedEventArgs e)
        {
            if (cmbExchange != null)
            {
                cmbExchange.SelectedIndex = 2;

                GeneralEvents.OnInstrumentChange(this, Constants.BOTH);
                if (lvEquity.SelectedItems.Count == lvEquity.Items.Count)
                {
                    chkSelectAllEquity.IsChecked = true;
                }
                else
                {
                    chkSelectAllEquity.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Bond radios only move cmbExchangeBd. The combo's handler raises the scrip-type event,
        /// and lvBond is rebuilt on the next edit of txtScrNameBd.
        /// </summary>
        private void ncExchBond_Checked(object sender, RoutedEventArgs e)
        {
            if (cmbExchangeBd != null)
            {
                cmbExchangeBd.SelectedIndex = 1;
            }
        }

        private void bcExchBond_Checked(object sender, RoutedEventArgs e)
        {
            if (cmbExchangeBd != null)
            {
                cmbExchangeBd.SelectedIndex = 0;
            }
        }
        private void bothExchBond_Checked(object sender, RoutedEventArgs e)
        {
            if (cmbExchangeBd != null)
            {
                cmbExchangeBd.SelectedIndex = 2;
            }

        }
        #endregion

        #region BOND TOP VALID SYMBOL FUN
        private bool StartSymbolData(string SymbolName, string name)
        {
            // Both strings must be non-empty, and SymbolName must not end in a space; otherwise
            // the indexing here and below throws IndexOutOfRangeException.
            if (SymbolName[0] != name[0])
                return false;
            int NameIndex = 1;
            for (int i = 0; i < SymbolName.Length; i++)
            {
                if (SymbolName[i] == ' ')
                {
                    if (name.Length == NameIndex)
                        return false;
                    if (SymbolName[i + 1] != name[NameIndex])
                        return false;
                    else
                    {
                        NameIndex++;
                    }

                }

            }
            if (name.Length != NameIndex)
                return false;

            return true;
        }

        /// <summary>
        /// Tells whether name shares its first minIndex characters with SymbolName and its
        /// remaining characters occur in SymbolName in order, not necessarily adjacent, compared
        /// case-sensitively. The scan starts at position 0, so characters of the prefix can be
        /// matched again. Example: "ABCDEF", "ABD", minIndex 2: "AB" matches, D is found at
        /// position 3, NameIndex reaches 3, so true; "ABG" never finds G and is false.
        /// </summary>
        private bool StartSymbolName(string SymbolName, string name, int minIndex)
        {

            // A string shorter than minIndex fails here before Substring could throw, and minIndex
            // 0 makes the prefix test pass for any input.
            if (name.Length < minIndex || SymbolName.Length < minIndex || SymbolName.Substring(0, minIndex) != name.Substring(0, minIndex))
                return false;
            int NameIndex = minIndex;
            for (int i = 0; i < SymbolName.Length; i++)
            {
                // Stops once all of name is matched, so name[NameIndex] is never read past its
                // end.
                if (name.Length == NameIndex)//for each name for backmatch
                    break;
                if (SymbolName[i] == name[NameIndex])
                    NameIndex++;
            }
            if (name.Length != NameIndex)
                return false;
            return true;
        }
        #endregion
        #region index fun
        /// <summary>
        /// Copies the index selection onto the select-all box o, with l as the guard. Unlike the
        /// currency and bond handlers, it also unchecks the box when nothing is selected. o is set
        /// by chkSelectAllIndices_Loaded.
        /// </summary>
        private void lvIndices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (lvIndices.SelectedItems.Count != 0)
                {
                    if (lvIndices.SelectedItems.Count == lvIndices.Items.Count)
                    {
                        l = true;
                        o.IsChecked = true;
                        l = false;
                    }
                    else
                    {
                        l = true;
                        o.IsChecked = false;
                        l = false;
                    }
                }
                else
                {
                    l = true;
                    o.IsChecked = false;
                    l = false;
                }
                if (lvEquity.SelectedItems.Count > 0 || lvwDerivativeScrips.SelectedItems.Count > 0
                    || lvCommodity.SelectedItems.Count > 0 || lvBond.SelectedItems.Count > 0
                    || lvIndices.SelectedItems.Count > 0)
                {
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "Error in lvIndices_SelectionChanged" + ex.Message + "ErrorCode=601" + ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// l set means lvIndices_SelectionChanged is only mirroring the selection, so the rows are
        /// left alone.
        /// </summary>
        private void chkSelectAllIndices_Unchecked(object sender, RoutedEventArgs e)
        {
            if (l)
                return;
            lvIndices.UnselectAll();

        }

        private void chkSelectAllIndices_Checked(object sender, RoutedEventArgs e)
        {
            if (l)
                return;
            lvIndices.SelectAll();
        }

        /// <summary>
        /// find index in list for typed name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtIndices_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The earlier selection is cleared first, so a key that leaves the text empty
                // still drops the selection while keeping the list.
                lvIndices.UnselectAll();
                // Convert.ToString gives an empty string, not null, when nothing is selected.
                string exchange = Convert.ToString(cmbExchangeIndices.SelectedItem);
                if (string.IsNullOrEmpty(txtIndices.Text)) return;

                if (exchange != null)
                {
                    if (exchange.EqualsIgnoreCase(Constants.NSE))//nse
                    {
                        // NSE and BSE search the cash dictionaries, while BCS and NCS search the
                        // MarketData scrip masters. Only the NCS result is passed through
                        // Distinct.
                        lvIndices.ItemsSource = StartSymbolData(GlobalDictCashListNC);
                    }
                    else if (exchange.EqualsIgnoreCase(Constants.BSE))//bse
                    {
                        lvIndices.ItemsSource = StartSymbolData(GlobalDictCashList);
                    }
                    else if (exchange.EqualsIgnoreCase(Constants.BCS))//BCS
                    {
                        lvIndices.ItemsSource = StartSymbolData(MarketData.BCScripmaster);
                    }
                    else if (exchange.EqualsIgnoreCase(Constants.NCS))//NCS
                    {
                        lvIndices.ItemsSource = StartSymbolData(MarketData.NRScripmaster).Distinct();
                    }

                }
                // One row is selected outright. After that, the first row whose trimmed symbol
                // equals the typed text, ignoring case, becomes the single selection. Rows can
                // repeat, and IndexOf returns the first copy. Example: typing NIFTY over rows
                // NIFTY and NIFTY BANK selects NIFTY.
                if (lvIndices.Items.Count == 1)
                {
                    lvIndices.SelectAll();
                }
                int selIndex = -1;
                // Each row is cast to CashScripMaster; a row of another type throws
                // InvalidCastException, which the catch below reports.
                foreach (CashScripMaster item in lvIndices.Items)
                {
                    if ((item.Symbol.Trim().ToUpper()).EqualsIgnoreCase(txtIndices.Text))
                    {
                        selIndex = lvIndices.Items.IndexOf(item);
                        break;
                    }
                }
                if (selIndex >= 0)
                {
                    lvIndices.SelectedIndex = selIndex;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, ex.Message + "ErrorCode=601" + ExceptionUtility.FormatException(ex));
            }

        }

        /// <summary>
        /// all best instrument names for index grid
        /// </summary>
        private List<CashScripMaster> StartSymbolData(Dictionary<string, CashScripMaster> objDocDict)
        {
            // Concatenates four case-insensitive searches on the current txtIndices text: symbol
            // prefix, scrip-name prefix, symbol prefix with spaces removed on both sides, and
            // symbol containing the text. Nothing removes repeats. For the text "NIF", a symbol
            // "NIFTY" is added by the first, third and fourth passes, and by the second too if its
            // scrip name starts with NIF. The first three passes are sorted; the last keeps
            // dictionary order.
            var objDocuments = (from n in objDocDict.Values
                                where (n.Symbol.ToUpper().StartsWith(txtIndices.Text.Trim().ToUpper()))
                                orderby n.Symbol.ToUpper() select n).ToList();
            objDocuments.AddRange((from n in objDocDict.Values
                                   where (n.ScripName.ToUpper().StartsWith(txtIndices.Text.Trim().ToUpper()))
                                   orderby n.ScripName.ToUpper() select n).ToList());//for Ticker Association
            objDocuments.AddRange((from n in objDocDict.Values
                                   where (n.Symbol.Replace(" ", "").ToUpper().StartsWith(txtIndices.Text.Replace(" ", "").Trim().ToUpper()))
                                   orderby n.Symbol.ToUpper() select n).ToList());
            objDocuments.AddRange((from n in objDocDict.Values
                                   where (n.Symbol.ToUpper().Contains(txtIndices.Text.Trim().ToUpper()))
                                   select n).ToList());

            return objDocuments;

        }
        /// <summary>
        /// Commodity version of the search without the scrip-name pass. Each later pass skips
        /// scrips that objDocuments.Contains already reports, so a scrip found by the first pass is
        /// not added again. Each pass is materialised by ToList before its AddRange.
        /// </summary>
        List<CommScripMaster> StartSymbolData(Dictionary<string, CommScripMaster> objDocDict)
        {
            var objDocuments = (from n in objDocDict.Values
                                where (n.Symbol.ToUpper().StartsWith(txtIndices.Text.Trim().ToUpper()))
                                orderby n.Symbol.ToUpper() select n).ToList();
            objDocuments.AddRange((from n in objDocDict.Values
                                   where (n.Symbol.Replace(" ", "").ToUpper().StartsWith(txtIndices.Text.Replace(" ", "").Trim().ToUpper()))
                                         && !objDocuments.Contains(n)
                                   orderby n.Symbol.ToUpper() select n).ToList());
            objDocuments.AddRange((from n in objDocDict.Values
                                   where (n.Symbol.ToUpper().Contains(txtIndices.Text.Trim().ToUpper()))
                                         && !objDocuments.Contains(n)
                                   orderby n.Symbol.ToUpper() select n).ToList());

            return objDocuments;

        }

        /// <summary>
        /// Currency version with only the plain and space-free prefix passes and no repeat check. A
        /// symbol without spaces that the first pass finds is therefore listed twice, e.g. "USDINR"
        /// for "USD".
        /// </summary>
        List<CurrencyScripMaster> StartSymbolData(Dictionary<string, CurrencyScripMaster> objDocDict)
        {
            var objDocuments = (from n in objDocDict.Values
                                where (n.Symbol.ToUpper().StartsWith(txtIndices.Text.Trim().ToUpper()))
                                orderby n.Symbol.ToUpper() select n).ToList();
            objDocuments.AddRange((from n in objDocDict.Values
                                   where (n.Symbol.Replace(" ", "").ToUpper().StartsWith(txtIndices.Text.Replace(" ", "").Trim().ToUpper()))
                                   orderby n.Symbol.ToUpper() select n).ToList());
            return objDocuments;
        }

        /// <summary>
        /// Stores the index select-all box in o for lvIndices_SelectionChanged.
        /// </summary>
        private void chkSelectAllIndices_Loaded(object sender, RoutedEventArgs e)
        {
            o = sender as CheckBox;
        }

        /// <summary>
        /// index instrument  names by Exchage combobox selection chnage 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbExchangeIndices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // ItemsSource must be null before Items.Clear, because clearing Items while a source
            // is bound throws InvalidOperationException. Setting Text in code raises no KeyUp, so
            // no search runs until the user types again.
            lvIndices.ItemsSource = null;
            txtIndices.Text = "";
            lvIndices.Items.Clear();
        }
        #endregion

    }
}
