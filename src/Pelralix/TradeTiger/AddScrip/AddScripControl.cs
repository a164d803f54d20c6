/*
 * Filters and resets the lists of an add-scrip control. Predicate methods test master records
 * against search text from text boxes and against selections in combo boxes, and clear methods
 * detach list sources or empty text. The Bd predicates split matches into tiers: symbol prefix,
 * scrip-name prefix, display-name prefix, then substring. The later tiers exclude items matched by
 * earlier prefix tiers, and every tier also requires one of three Series values.
 * LoadCurrencyFilters fills cmbScripCurrency, be and bd from GlobalDictCurList and
 * GlobalDictCurListAll, with a placeholder at index 0. The currency predicates treat index 0 of
 * be, bd and cmbExpiryCurrency as no filter, so they expect LoadCurrencyFilters to have run first.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Returns true only for entries whose search text appears inside ScripName or DisplayName
        /// but at the start of neither, so it can run after prefix lookups without returning those
        /// entries again. The prefix tests ignore case, but Contains is ordinal and case-sensitive:
        /// with text "ank", "Bank" matches but "BANK" does not. With empty text StartsWith
        /// succeeds, so every entry returns false.
        /// </summary>
        private bool IsEqScripContainsMatch(KeyValuePair<string, CashScripMaster> e)
        {
            if (e.Value.ScripName.StartsWith(txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (e.Value.DisplayName.StartsWith(txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (e.Value.DisplayName.Contains(txtScrNameEq.Text))
            {
                return true;
            }
            return e.Value.ScripName.Contains(txtScrNameEq.Text);
        }

        /// <summary>
        /// Matches when Symbol starts with the txtScrNameBd text, ignoring case, and Series equals
        /// one of three values read from GeneralMethods.AdSBINE. All eight Bd predicates repeat the
        /// same three-way Series test, so a change to the accepted series must be made in each of
        /// them. Empty text matches every item in those series.
        /// </summary>
        private bool IsBdSymbolMatch(CashScripMaster e)
        {
            if (e.Symbol.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.Series == GeneralMethods.AdSBINE(3781) || e.Series == GeneralMethods.AdSBINE(3784) || e.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same Series rule on a ScripName prefix. An item can match both this and
        /// IsBdSymbolMatch, because neither test excludes the other.
        /// </summary>
        private bool IsBdScripNameMatch(CashScripMaster e)
        {
            if (e.ScripName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.Series == GeneralMethods.AdSBINE(3781) || e.Series == GeneralMethods.AdSBINE(3784) || e.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts a DisplayName prefix only when ScripName is not also a prefix, so items already
        /// returned by IsBdScripNameMatch are not returned again. Empty text never matches, because
        /// the ScripName prefix test then always succeeds.
        /// </summary>
        private bool IsBdDisplayNameMatch(CashScripMaster e)
        {
            if (!e.ScripName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && e.DisplayName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.Series == GeneralMethods.AdSBINE(3781) || e.Series == GeneralMethods.AdSBINE(3784) || e.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Last tier: a substring of DisplayName or ScripName, with both prefix tiers excluded. The
        /// substring test is case-sensitive, unlike the prefix tests: text "ban" matches "Urban"
        /// but not "URBAN". Empty text never matches.
        /// </summary>
        private bool IsBdContainsMatch(CashScripMaster e)
        {
            if (!e.ScripName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && !e.DisplayName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.DisplayName.Contains(txtScrNameBd.Text) || e.ScripName.Contains(txtScrNameBd.Text)) && (e.Series == GeneralMethods.AdSBINE(3781) || e.Series == GeneralMethods.AdSBINE(3784) || e.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Overload for dictionary entries that applies the same test to e.Value and ignores the
        /// key. It must be kept in step with the CashScripMaster version.
        /// </summary>
        private bool IsBdSymbolMatch(KeyValuePair<string, CashScripMaster> e)
        {
            if (e.Value.Symbol.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.Value.Series == GeneralMethods.AdSBINE(3781) || e.Value.Series == GeneralMethods.AdSBINE(3784) || e.Value.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dictionary-entry twin of IsBdScripNameMatch(CashScripMaster); only e.Value is read.
        /// </summary>
        private bool IsBdScripNameMatch(KeyValuePair<string, CashScripMaster> e)
        {
            if (e.Value.ScripName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.Value.Series == GeneralMethods.AdSBINE(3781) || e.Value.Series == GeneralMethods.AdSBINE(3784) || e.Value.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dictionary-entry twin of IsBdDisplayNameMatch, with the same exclusion of ScripName
        /// prefixes.
        /// </summary>
        private bool IsBdDisplayNameMatch(KeyValuePair<string, CashScripMaster> e)
        {
            if (!e.Value.ScripName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && e.Value.DisplayName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.Value.Series == GeneralMethods.AdSBINE(3781) || e.Value.Series == GeneralMethods.AdSBINE(3784) || e.Value.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        private bool IsBdContainsMatch(KeyValuePair<string, CashScripMaster> e)
        {
            // The two Contains calls appear in the other order here, which does not change the
            // result because both are plain reads.
            if (!e.Value.ScripName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && !e.Value.DisplayName.StartsWith(txtScrNameBd.Text, StringComparison.OrdinalIgnoreCase) && (e.Value.ScripName.Contains(txtScrNameBd.Text) || e.Value.DisplayName.Contains(txtScrNameBd.Text)) && (e.Value.Series == GeneralMethods.AdSBINE(3781) || e.Value.Series == GeneralMethods.AdSBINE(3784) || e.Value.Series == GeneralMethods.AdSBINE(3787)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Setting -1 first makes the final 0 a real change. As a result, any SelectionChanged
        /// handler on cmbExchangeCommodity runs even when index 0 was already selected; without the
        /// first line, that case would raise no change.
        /// </summary>
        private void ResetSelection()
        {
            cmbExchangeCommodity.SelectedIndex = -1;
            cmbExchangeCommodity.SelectedIndex = 0;
        }

        /// <summary>
        /// Case-insensitive substring test on ScripName against txtShowDer, done by upper-casing
        /// both strings with the current culture. Empty text matches every item.
        /// </summary>
        private bool IsWatchItemMatch1(MarketWatchItem e)
        {
            return e.ScripName.ToUpper().Contains(txtShowDer.Text.ToUpper());
        }

        /// <summary>
        /// Same test as IsWatchItemMatch1, reading the same text box.
        /// </summary>
        private bool IsWatchItemMatch2(MarketWatchItem e)
        {
            return e.ScripName.ToUpper().Contains(txtShowDer.Text.ToUpper());
        }

        /// <summary>
        /// Same test again; all three IsWatchItemMatch methods give equal results for the same
        /// item.
        /// </summary>
        private bool IsWatchItemMatch3(MarketWatchItem e)
        {
            return e.ScripName.ToUpper().Contains(txtShowDer.Text.ToUpper());
        }

        /// <summary>
        /// Detaches the indices list and empties its search text. The null check only skips an
        /// assignment that would change nothing.
        /// </summary>
        private void ClearIndices()
        {
            if (lvIndices.ItemsSource != null)
            {
                lvIndices.ItemsSource = null;
            }
            txtIndices.Text = string.Empty;
        }

        /// <summary>
        /// Clears only the currency combo and list; be, bd and cmbExpiryCurrency keep their items
        /// until LoadCurrencyFilters refills them.
        /// </summary>
        private void ClearCurrency()
        {
            cmbScripCurrency.ItemsSource = null;
            lvwCurrencyScrips.ItemsSource = null;
        }

        /// <summary>
        /// Clears the derivative combo and list sources together, so neither shows data left from
        /// the other.
        /// </summary>
        private void ClearDerivative()
        {
            cmbScripDerivative.ItemsSource = null;
            lvwDerivativeScrips.ItemsSource = null;
        }

        /// <summary>
        /// Empties only the equity search text; any result list bound elsewhere is left as it is.
        /// </summary>
        private void ClearEquity()
        {
            txtScrNameEq.Text = string.Empty;
        }

        /// <summary>
        /// Detaches the commodity name combo, skipping the assignment when it is already null.
        /// </summary>
        private void ClearCommodity()
        {
            if (cmbScripNameCommodity.ItemsSource != null)
            {
                cmbScripNameCommodity.ItemsSource = null;
            }
        }

        /// <summary>
        /// Empties lvCommodity; the null test only avoids a redundant assignment.
        /// </summary>
        private void ClearBd()
        {
            if (lvCommodity.ItemsSource != null)
            {
                lvCommodity.ItemsSource = null;
            }
        }

        /// <summary>
        /// Rebuilds three filter combos: cmbScripCurrency with names, be with expiry years and bd
        /// with expiry months, each with a placeholder, and then selects index 0 in all three. Any
        /// exception is caught and logged, so after a failure the combos may be left partly filled.
        /// </summary>
        private void LoadCurrencyFilters()
        {
            try
            {
                cmbScripCurrency.ItemsSource = null;
                List<string> names = new List<string>();
                // cmbExchangeCurrency index 0 uses only OPTSTK items from GlobalDictCurList, index 1 uses all of GlobalDictCurListAll, and index 2
                // uses both. Any other index leaves the list empty, apart from the placeholder.
                if (cmbExchangeCurrency.SelectedIndex == 0)
                {
                    names = this.GlobalDictCurList.Values.Where(a => a.InstrumentType == "OPTSTK").Select(a => a.Name).Distinct().ToList<string>();
                }
                else if (cmbExchangeCurrency.SelectedIndex == 1)
                {
                    names = this.GlobalDictCurListAll.Values.Select(a => a.Name).Distinct().ToList<string>();
                }
                else if (cmbExchangeCurrency.SelectedIndex == 2)
                {
                    // Index 2 joins the distinct names of each dictionary without merging them, so
                    // a name present in both appears twice in the combo.
                    names = this.GlobalDictCurList.Values.Select(a => a.Name).Distinct().ToList<string>();
                    List<string> allNames = new List<string>(names);
                    names = this.GlobalDictCurListAll.Values.Select(a => a.Name).Distinct().ToList<string>();
                    allNames.AddRange(names);
                    names = new List<string>(allNames);
                }
                if (names != null)
                {
                    // Adds the placeholder only when it is missing, at the end, so that the
                    // Reverse moves it to index 0, the entry selected below.
                    if (!names.Contains(GeneralMethods.AdSBINE(149)))
                        names.Add(GeneralMethods.AdSBINE(149));
                    names.Reverse();
                }
                cmbScripCurrency.ItemsSource = names;
                // Selects the placeholder by value; the SelectedIndex = 0 at the end selects the
                // same entry after the Reverse.
                cmbScripCurrency.SelectedItem = GeneralMethods.AdSBINE(149);
                // Expiries always come from OPTSTK items in GlobalDictCurList, whatever cmbExchangeCurrency says, sorted by the raw
                // NormalExpDate string.
                var expiries = this.GlobalDictCurList.Values.Where(a => a.InstrumentType == "OPTSTK").OrderBy(a => a.NormalExpDate).Select(a => new { ExpiryDate = a.NormalExpDate }).Distinct();
                List<string> months = new List<string>();
                if (expiries != null)
                {
                    // be is cleared and refilled in this block. Distinct on the anonymous type
                    // compares by ExpiryDate value, so repeated dates produce one pass each.
                    be.Items.Clear();
                    foreach (var expiry in expiries)
                    {
                        // Month is taken from characters 3 to 5 and year from the last four
                        // characters. For an 11-character value, that means indices 3–5 and 7–10.
                        // A value shorter than six characters throws ArgumentOutOfRangeException,
                        // which the catch below handles.
                        string month = expiry.ExpiryDate.Substring(3, 3);
                        string year = expiry.ExpiryDate.Substring(expiry.ExpiryDate.Length - 4);
                        if (!months.Contains(month))
                        {
                            months.Add(month);
                        }
                        if (!be.Items.Contains(year))
                        {
                            be.Items.Add(year);
                        }
                    }
                }
                // bd receives months in the order they appear in monthList, not in expiry order,
                // and only months found in the expiries are kept.
                string monthList = GeneralMethods.AdSBINE(229);
                bd.Items.Clear();
                int position = 0;
                // position advances by three on each pass (2, then 1), so chunks start at 0, 3, 6
                // and so on. If the length is not a multiple of three, the last Substring throws
                // and is caught below.
                while (position < monthList.Length)
                {
                    string monthName = monthList.Substring(position, 3);
                    position += 2;
                    if (months.Contains(monthName))
                    {
                        bd.Items.Add(monthName);
                    }
                    position++;
                }
                // An empty property name sorts each year item by its own value, ascending as
                // strings.
                be.Items.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
                if (bd.Items != null)
                {
                    // Puts the placeholder AdSBINE(302) at index 0, which the currency predicates
                    // read as no month filter.
                    if (!bd.Items.Contains(GeneralMethods.AdSBINE(302)))
                    {
                        bd.Items.Insert(0, GeneralMethods.AdSBINE(302));
                    }
                    else
                    {
                        bd.SelectedIndex = bd.Items.IndexOf(GeneralMethods.AdSBINE(302));
                    }
                }
                if (be.Items != null)
                {
                    // Same placeholder step for years, so be index 0 means any year.
                    if (!be.Items.Contains(GeneralMethods.AdSBINE(302)))
                    {
                        be.Items.Insert(0, GeneralMethods.AdSBINE(302));
                    }
                    else
                    {
                        be.SelectedIndex = be.Items.IndexOf(GeneralMethods.AdSBINE(302));
                    }
                }
                // Selects index 0 in all three combos, overriding the IndexOf selections made
                // above.
                bd.SelectedIndex = 0;
                be.SelectedIndex = 0;
                cmbScripCurrency.SelectedIndex = 0;
            }
            catch (InvalidOperationException ex)
            {
                // All four catch blocks log the same text: a prefix, the message, a separator and
                // the stack trace. The specific catches therefore behave exactly like the general
                // one.
                GeneralMethods.ConstructErrorMessage(Global.GeneralEvents.Reference, this, GeneralMethods.AdSBINE(2417) + ex.Message + GeneralMethods.AdSBINE(142) + ex.StackTrace);
            }
            catch (InvalidEnumArgumentException ex)
            {
                GeneralMethods.ConstructErrorMessage(Global.GeneralEvents.Reference, this, GeneralMethods.AdSBINE(2417) + ex.Message + GeneralMethods.AdSBINE(142) + ex.StackTrace);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralMethods.ConstructErrorMessage(Global.GeneralEvents.Reference, this, GeneralMethods.AdSBINE(2417) + ex.Message + GeneralMethods.AdSBINE(142) + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralMethods.ConstructErrorMessage(Global.GeneralEvents.Reference, this, GeneralMethods.AdSBINE(2417) + ex.Message + GeneralMethods.AdSBINE(142) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Accepts only items whose upper-cased InstrumentType equals one fixed value. cmbExpiryCurrency index 0
        /// means any symbol. The expiry year and month filters apply only when cmbExpiryCurrency index 4 is
        /// selected; any other index returns true once the symbol matches. Items with a null
        /// InstrumentType never match. The four IsCurrencyScripMatch methods are identical.
        /// </summary>
        private bool IsCurrencyScripMatch1(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                // Only InstrumentType is upper-cased, so the constant must already be in upper
                // case to match.
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    // Symbol is compared with the cmbExpiryCurrency item exactly and
                    // case-sensitively, and it must be non-null whenever that index is not 0.
                    if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        // be index 0 is the placeholder, so it means any year; otherwise the last
                        // four characters of NormalExpDate must equal the chosen year.
                        if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                // Compares characters 3–5 of NormalExpDate with the bd item, both
                                // upper-cased. For example, with cmbExpiryCurrency at 4, be at 0
                                // and bd at 2, only the month is checked.
                                return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                            }
                            return true;
                        }
                        return false;
                    }
                }
            }

            return false;
        }

        private bool IsCurrencyScripMatch2(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                            }
                            return true;
                        }
                        // A year mismatch returns false without reaching the month test.
                        return false;
                    }
                }
            }

            return false;
        }

        private bool IsCurrencyScripMatch3(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                // Reading bd.Items with SelectedIndex -1 throws
                                // ArgumentOutOfRangeException; LoadCurrencyFilters leaves bd at 0,
                                // which avoids this.
                                return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                            }
                            return true;
                        }
                        return false;
                    }
                }
            }

            return false;
        }

        private bool IsCurrencyScripMatch4(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    // With cmbExpiryCurrency at any index from 1 to 3, the expiry tests are
                    // skipped and a Symbol match alone returns true.
                    if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                            }
                            return true;
                        }
                        // Reached only when cmbExpiryCurrency is at 4 and the year filter rejects
                        // the item.
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Works like IsCurrencyScripMatch1, but first requires Name to equal the selected
        /// cmbScripCurrency item exactly. No index of cmbScripCurrency means any name, so while the
        /// placeholder is selected, only items whose Name equals the placeholder pass. The four
        /// IsCurrencyScripNameMatch methods have the same body.
        /// </summary>
        private bool IsCurrencyScripNameMatch1(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    // Items[SelectedIndex] throws ArgumentOutOfRangeException when nothing is
                    // selected (-1), and a null Name throws before the comparison.
                    if (e.Name.Equals(Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if (cmbExpiryCurrency.SelectedIndex != 4)
                            {
                                return true;
                            }
                            if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if (bd.SelectedIndex != 0)
                                {
                                    return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                                }
                                return true;
                            }
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        private bool IsCurrencyScripNameMatch2(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    // The Name test comes before the Symbol test, so an item with a non-matching
                    // Name is rejected even when cmbExpiryCurrency is at index 0.
                    if (e.Name.Equals(Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if (cmbExpiryCurrency.SelectedIndex != 4)
                            {
                                return true;
                            }
                            if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if (bd.SelectedIndex != 0)
                                {
                                    return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                                }
                                return true;
                            }
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        private bool IsCurrencyScripNameMatch3(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    if (e.Name.Equals(Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if (cmbExpiryCurrency.SelectedIndex != 4)
                            {
                                return true;
                            }
                            // Year filter as in the symbol-only predicates: be index 0 accepts
                            // every year, and any other index compares the last four characters of
                            // NormalExpDate.
                            if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if (bd.SelectedIndex != 0)
                                {
                                    return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                                }
                                return true;
                            }
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        private bool IsCurrencyScripNameMatch4(CurrencyScripMaster e)
        {
            if (e.InstrumentType != null)
            {
                if (e.InstrumentType.ToUpper().Equals(GeneralMethods.AdSBINE(2044)))
                {
                    if (e.Name.Equals(Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex])))
                    {
                        if (cmbExpiryCurrency.SelectedIndex == 0 || e.Symbol.Equals(Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if (cmbExpiryCurrency.SelectedIndex != 4)
                            {
                                return true;
                            }
                            if (be.SelectedIndex == 0 || e.NormalExpDate.Substring(e.NormalExpDate.Length - 4, 4).Equals(Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if (bd.SelectedIndex != 0)
                                {
                                    // Upper-casing both sides lets a lower-case month in
                                    // NormalExpDate match the bd item.
                                    return e.NormalExpDate.Substring(3, 3).ToUpper().Equals(Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper());
                                }
                                return true;
                            }
                            return false;
                        }
                    }
                }
            }

            // Returns false for a null InstrumentType, another instrument type, a different Name,
            // or a Symbol that differs from a non-zero cmbExpiryCurrency selection.
            return false;
        }
    }
}
