/*
 * Decides, one CurrencyScripMaster at a time, whether a scrip passes the filters currently chosen
 * in the control's combo boxes, returning true or false and changing nothing. Every method first
 * tests Currency, uppercased with the current culture, against a fixed set: USD or JPY, EUR or
 * GBP, or all four together. The CurrencyFilter methods then require Name to equal the
 * cmbScripCurrency selection. All methods next match UnderType against cmbExpiryCurrency, and only
 * when that combo sits at index 4 do they go on to slice Tag and compare the slices with the be
 * and bd selections. The combo boxes are the only shared state and are read fresh on every call,
 * so a result holds only for the selections at that moment.
 */
namespace Pelralix.TradeTiger.AddScrip
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;

    using Pelralix.TradeTiger.Global;

    public partial class AddScripControl : UserControl
    {
        /// <summary>
        /// Accepts a scrip whose Currency is USD or JPY and which passes the cmbExpiryCurrency, be and bd
        /// selections. Any other currency, including null, returns false.
        /// </summary>
        private bool MatchUsdJpyFilter1(CurrencyScripMaster scrip)
        {
            // Currency is uppercased before each compare, so "usd", "Usd" and "USD" all pass. The
            // null test in the second half repeats the first and changes no result. A null
            // Currency fails both halves before ToUpper is reached.
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                // Index 0 of cmbExpiryCurrency accepts any UnderType, and short-circuiting means cmbExpiryCurrency.Items is not
                // indexed then. Any other position needs UnderType to equal the string form of the
                // selected item exactly, with case counting. A SelectedIndex of -1 is not treated
                // as match-all.
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    // Index 4 of cmbExpiryCurrency is the only position that switches on the Tag checks below.
                    // Every other accepted position, including 0, returns true here and never
                    // reads Tag, so Tag may be null or short for those scrips.
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        // Example: with cmbExpiryCurrency at index 2 and UnderType equal to that
                        // item's text, the scrip is accepted here, and neither be nor bd is looked
                        // at.
                        return true;
                    }
                    else
                    {
                        // Only reached when cmbExpiryCurrency's index is 4. This reads the last four characters
                        // of Tag, so Tag must be non-null and at least 4 characters long or
                        // Substring throws. For a 10-character Tag the slice starts at index 6.
                        // Index 0 of be skips this test and accepts any Tag.
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            // At bd index 0, any characters at Tag positions 3 to 5 are accepted.
                            // Any other index turns on the three-character compare below.
                            if ((bd.SelectedIndex != 0))
                            {
                                // Characters 3, 4 and 5 of Tag are compared with the bd item, with
                                // both sides uppercased, so case does not count here, unlike the
                                // be test. Tag needs at least 6 characters for this slice.
                                // Example: for a 10-character Tag the last-four slice takes
                                // indices 6 to 9 and this slice takes 3 to 5, so the two do not
                                // overlap. For a 6-character Tag the last four start at index 2
                                // and share indices 3 to 5 with this slice.
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                // With bd at index 0, a scrip that passed the be test is accepted
                                // with no further check on Tag.
                                return true;
                            }
                        }
                        else
                        {
                            // The last four characters of Tag differ from the be selection,
                            // compared with case counting, so the scrip fails whatever bd holds.
                            return false;
                        }
                    }
                }
            }

            // Reached when Currency is null or is neither USD nor JPY, or when UnderType does not
            // match a non-zero cmbExpiryCurrency selection.
            return false;
        }

        /// <summary>
        /// Runs the same checks in the same order as MatchUsdJpyFilter1, so for any scrip and any
        /// combo selections the two return the same value. A change to the filtering rules has to
        /// be made in each of these methods to keep their results in step.
        /// </summary>
        private bool MatchUsdJpyFilter2(CurrencyScripMaster scrip)
        {
            // Only USD and JPY get past this test. A scrip in EUR or GBP returns false at the end
            // of the method without any combo box being read.
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                // This runs only after the currency test, so cmbExpiryCurrency.Items is indexed
                // only for USD or JPY scrips and only when SelectedIndex is not 0. UnderType is
                // compared exactly, so "abc" and "ABC" differ.
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    // Any accepted position other than 4 returns true as soon as UnderType
                    // matches, leaving Tag unread.
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        return true;
                    }
                    else
                    {
                        // When be is at index 0, the Substring call is skipped, so a Tag shorter
                        // than 4 characters throws here only for other be positions.
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if ((bd.SelectedIndex != 0))
                            {
                                // The bd compare ignores case on both sides, while the be compare
                                // above is case-sensitive.
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // A be mismatch ends the check as false, even when bd is at index 0.
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Repeats the steps of MatchUsdJpyFilter1: currency, then cmbExpiryCurrency, then, only at
        /// index 4, the be and bd slices of Tag. For equal inputs it returns the same value.
        /// </summary>
        private bool MatchUsdJpyFilter3(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                // cmbExpiryCurrency index 0 matches every UnderType, including null, because the
                // compare is never made.
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        return true;
                    }
                    else
                    {
                        // be compares the last four characters of Tag exactly, so a Tag of 8
                        // characters is sliced from index 4.
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if ((bd.SelectedIndex != 0))
                            {
                                // This needs Tag to be at least 6 characters long, because the
                                // slice starts at index 3 and takes 3 characters.
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Repeats MatchUsdJpyFilter1 step for step, with the same USD or JPY test and the same
        /// order of combo box reads.
        /// </summary>
        private bool MatchUsdJpyFilter4(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    // cmbExpiryCurrency index 4 is the only way into the Tag slicing below. Moving
                    // that check to another index changes which scrips need a well-formed Tag.
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        return true;
                    }
                    else
                    {
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if ((bd.SelectedIndex != 0))
                            {
                                // Example: a bd item "abc" and Tag characters 3 to 5 of "ABC"
                                // match, because both sides are uppercased with the current
                                // culture.
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Like MatchUsdJpyFilter1, but the scrip's Name must also equal the selected
        /// cmbScripCurrency entry. That test comes before the cmbExpiryCurrency test, so a Name mismatch returns
        /// false whatever cmbExpiryCurrency, be and bd hold.
        /// </summary>
        private bool MatchUsdJpyCurrencyFilter1(CurrencyScripMaster scrip)
        {
            // Currency is the first gate. A null Currency or one other than USD or JPY returns
            // false before cmbScripCurrency is read, so its selection is not needed for such
            // scrips.
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                // It runs only after the currency test passes. cmbScripCurrency must have a
                // selection, because its Items are indexed by SelectedIndex directly. Name must
                // match exactly, with case counting.
                if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                {
                    // This is reached only when Name matched, so a Name mismatch never indexes
                    // cmbExpiryCurrency.Items.
                    if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex != 4))
                        {
                            // Example: Name equals the cmbScripCurrency item, cmbExpiryCurrency is
                            // at 0, and the scrip is accepted here with Tag unread.
                            return true;
                        }
                        else
                        {
                            if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if ((bd.SelectedIndex != 0))
                                {
                                    // With bd off index 0, Tag must have at least 6 characters,
                                    // and positions 3 to 5 must equal the bd text, ignoring case.
                                    return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Repeats the checks of MatchUsdJpyCurrencyFilter1 in the same order: currency, Name
        /// against cmbScripCurrency, UnderType against cmbExpiryCurrency, then the be and bd slices
        /// of Tag when cmbExpiryCurrency is at index 4.
        /// </summary>
        private bool MatchUsdJpyCurrencyFilter2(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                // cmbScripCurrency.Items is indexed only for USD or JPY scrips, so an empty
                // selection shows up only when such a scrip is tested.
                if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                {
                    if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex != 4))
                        {
                            return true;
                        }
                        else
                        {
                            // The be slice starts at Tag.Length - 4, so a 5-character Tag is
                            // compared from index 1.
                            if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if ((bd.SelectedIndex != 0))
                                {
                                    return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the same value as MatchUsdJpyCurrencyFilter1 for the same scrip and selections,
        /// because it runs the same tests in the same order.
        /// </summary>
        private bool MatchUsdJpyCurrencyFilter3(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                // Name is compared exactly, with case counting, so a Name that differs only in
                // case from the selected item fails.
                if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                {
                    if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex != 4))
                        {
                            return true;
                        }
                        else
                        {
                            if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if ((bd.SelectedIndex != 0))
                                {
                                    // The bd compare uppercases both the Tag slice and the combo
                                    // text, so only the letters count, not their case.
                                    return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the same USD or JPY, Name, cmbExpiryCurrency, be and bd tests, in the same
        /// order, as the other MatchUsdJpyCurrencyFilter methods.
        /// </summary>
        private bool MatchUsdJpyCurrencyFilter4(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY"))
            {
                if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                {
                    if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex != 4))
                        {
                            // Every cmbExpiryCurrency position except 4 ends the check here once
                            // UnderType matches.
                            return true;
                        }
                        else
                        {
                            if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if ((bd.SelectedIndex != 0))
                                {
                                    return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the steps of MatchUsdJpyFilter1 with the currency set changed to EUR or GBP. A USD
        /// or JPY scrip returns false at once.
        /// </summary>
        private bool MatchEurGbpFilter1(CurrencyScripMaster scrip)
        {
            // Example: Currency "gbp" uppercases to "GBP" and passes. "USD" fails both halves and
            // drops to the final return false.
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
            {
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        return true;
                    }
                    else
                    {
                        // Only reached at cmbExpiryCurrency index 4. The be index 0 skips the
                        // Substring call and so accepts any Tag, even a short one.
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if ((bd.SelectedIndex != 0))
                            {
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Repeats MatchEurGbpFilter1 step for step. For the same scrip and selections the two give
        /// the same result.
        /// </summary>
        private bool MatchEurGbpFilter2(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
            {
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        return true;
                    }
                    else
                    {
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if ((bd.SelectedIndex != 0))
                            {
                                // The bd test needs Tag length of at least 6 and compares
                                // positions 3 to 5 with case ignored.
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the same EUR or GBP currency test and the same cmbExpiryCurrency, be and bd
        /// rules as MatchEurGbpFilter1.
        /// </summary>
        private bool MatchEurGbpFilter3(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
            {
                // UnderType must equal the cmbExpiryCurrency text exactly unless that combo is at
                // index 0.
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        return true;
                    }
                    else
                    {
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if ((bd.SelectedIndex != 0))
                            {
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Repeats the MatchEurGbpFilter1 checks in the same order, reading only cmbExpiryCurrency,
        /// be and bd.
        /// </summary>
        private bool MatchEurGbpFilter4(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
            {
                if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                {
                    if ((cmbExpiryCurrency.SelectedIndex != 4))
                    {
                        return true;
                    }
                    else
                    {
                        if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                        {
                            if ((bd.SelectedIndex != 0))
                            {
                                // Example: Tag "XXXEURYYYY" gives "EUR" from indices 3 to 5 and
                                // "YYYY" from the last four, so be must show "YYYY" and bd "eur"
                                // or "EUR".
                                return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Like MatchEurGbpFilter1, plus the scrip's Name must equal the selected cmbScripCurrency
        /// entry, checked before cmbExpiryCurrency.
        /// </summary>
        private bool MatchEurGbpCurrencyFilter1(CurrencyScripMaster scrip)
        {
            // The outer null test guards the ToUpper call on the next line. The null test inside
            // that line repeats it and alters nothing.
            if ((scrip.Currency != null))
            {
                // Only EUR or GBP, in any case, reach the Name check. Every other Currency falls
                // through to the final return false.
                if ((scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
                {
                    // cmbScripCurrency needs
                    // a selected item, because Items is indexed by SelectedIndex directly.
                    if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                    {
                        // This runs after Name matched. Index 0 of cmbExpiryCurrency skips the
                        // UnderType compare entirely.
                        if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if ((cmbExpiryCurrency.SelectedIndex != 4))
                            {
                                return true;
                            }
                            else
                            {
                                if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                                {
                                    if ((bd.SelectedIndex != 0))
                                    {
                                        // This three-character compare ignores case, while the be
                                        // compare just above it does not.
                                        return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the same value as MatchEurGbpCurrencyFilter1 for the same scrip and selections,
        /// checking null Currency first, then EUR or GBP, then Name, UnderType and Tag.
        /// </summary>
        private bool MatchEurGbpCurrencyFilter2(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null))
            {
                if ((scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
                {
                    // cmbScripCurrency.Items is read only for EUR or GBP scrips, so its selection
                    // matters only for those.
                    if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if ((cmbExpiryCurrency.SelectedIndex != 4))
                            {
                                return true;
                            }
                            else
                            {
                                if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                                {
                                    if ((bd.SelectedIndex != 0))
                                    {
                                        return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the same nested tests as MatchEurGbpCurrencyFilter1, in the same order.
        /// </summary>
        private bool MatchEurGbpCurrencyFilter3(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null))
            {
                if ((scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
                {
                    if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if ((cmbExpiryCurrency.SelectedIndex != 4))
                            {
                                return true;
                            }
                            else
                            {
                                // With be off index 0, a Tag shorter than 4 characters throws
                                // here, because Tag.Length - 4 would be negative.
                                if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                                {
                                    if ((bd.SelectedIndex != 0))
                                    {
                                        return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the MatchEurGbpCurrencyFilter1 checks in the same order, so a Name mismatch returns
        /// false before any Tag slice is taken.
        /// </summary>
        private bool MatchEurGbpCurrencyFilter4(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null))
            {
                if ((scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
                {
                    if (scrip.Name == Convert.ToString(cmbScripCurrency.Items[cmbScripCurrency.SelectedIndex]))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                        {
                            if ((cmbExpiryCurrency.SelectedIndex != 4))
                            {
                                return true;
                            }
                            else
                            {
                                if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                                {
                                    if ((bd.SelectedIndex != 0))
                                    {
                                        // Requires Tag positions 3 to 5 to equal the bd text,
                                        // ignoring case, once bd is off index 0.
                                        return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts USD, JPY, EUR or GBP, the union of the two pair filters, with the same cmbExpiryCurrency, be
        /// and bd rules. There is no Name check, so cmbScripCurrency is not read and no cast is
        /// made.
        /// </summary>
        private bool MatchAllPairsFilter1(CurrencyScripMaster scrip)
        {
            // Currency must be non-null before any ToUpper call below. A null Currency returns
            // false without reading any combo box.
            if ((scrip.Currency != null))
            {
                // Example: "Eur" uppercases to "EUR" and passes, while "CHF" fails all four tests
                // and falls to the final return false.
                if ((scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
                {
                    if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        // As in the single-pair filters, only cmbExpiryCurrency index 4 goes on to read Tag.
                        if ((cmbExpiryCurrency.SelectedIndex != 4))
                        {
                            return true;
                        }
                        else
                        {
                            // The be test is made only at cmbExpiryCurrency index 4. It compares
                            // the last four Tag characters exactly, or accepts any Tag at be index
                            // 0.
                            if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if ((bd.SelectedIndex != 0))
                                {
                                    return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // Reached for an unlisted currency or an UnderType that does not match cmbExpiryCurrency's selection.
            return false;
        }

        /// <summary>
        /// Repeats MatchAllPairsFilter1 step for step, accepting the four currencies with the same
        /// cmbExpiryCurrency, be and bd rules.
        /// </summary>
        private bool MatchAllPairsFilter2(CurrencyScripMaster scrip)
        {
            if ((scrip.Currency != null))
            {
                if ((scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "USD") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "JPY") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "EUR") || (scrip.Currency != null && scrip.Currency.ToUpper(CultureInfo.CurrentCulture) == "GBP"))
                {
                    if ((cmbExpiryCurrency.SelectedIndex == 0 || scrip.UnderType == Convert.ToString(cmbExpiryCurrency.Items[cmbExpiryCurrency.SelectedIndex])))
                    {
                        if ((cmbExpiryCurrency.SelectedIndex != 4))
                        {
                            return true;
                        }
                        else
                        {
                            if ((be.SelectedIndex == 0 || scrip.Tag.Substring(scrip.Tag.Length - 4, 4) == Convert.ToString(be.Items[be.SelectedIndex])))
                            {
                                if ((bd.SelectedIndex != 0))
                                {
                                    // bd off index 0 needs at least 6 characters in Tag and
                                    // compares indices 3 to 5 with case ignored.
                                    return (scrip.Tag.Substring(3, 3).ToUpper(CultureInfo.CurrentCulture) == Convert.ToString(bd.Items[bd.SelectedIndex]).ToUpper(CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // Reached for a null or unlisted Currency, or when UnderType misses a non-zero
            // cmbExpiryCurrency selection.
            return false;
        }
    }
}
