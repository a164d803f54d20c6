/*
 * Provides private helpers for an order-entry control that react to the selected exchange string.
 * One helper moves focus, one loads a symbol, and one fills the jn list with "Starts with" and/or
 * "Ends with" entries based on UserInfo flags and, for dealers, on the order held in gw. Other
 * helpers fill the jt list with entries from Constants.GTDDates that fall on or before an expiry
 * date, and append recent "-EQ" symbols from UserInfo to a caller's list. Most methods catch every
 * exception and send it to RaiseOnLogger, so a failure leaves the controls partly updated instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order 
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        #region Private Methods

        /// <summary>
        /// Moves keyboard focus for the exchange in cmbExchange: jb for NSEFNO, jc for BSEFNO, and
        /// ja for the cash and commodity exchanges listed. NSECurr, BSECurr and any other value
        /// match no case, so focus stays where it is.
        /// </summary>
        private void CmbSymbol1_RegToPIChngEvntHndlr()
        {
            try
            {
                // A null SelectedValue throws NullReferenceException here; the catch below logs it
                // and focus is left unchanged.
                switch (cmbExchange.SelectedValue.ToString())
                {
                    case Constants.NSEFNO:
                        jb.Focus();
                        break;
                    case Constants.BSEFNO:
                        jc.Focus();
                        break;
                    case string bse when bse == Constants.BSE:
                    case string nse when nse == Constants.NSE:
                    case Constants.NCDEX:
                    case Constants.NCDEXFNO:
                    case string mcx when mcx == Constants.MCX:
                    case Constants.MCXFNO:
                        ja.Focus();
                        break;
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function CmbSymbol1_RegToPIChngEvntHndlr : " + exception.ToString());
            }
        }

        /// <summary>
        /// Uses the symbol stored in gw. The overload it calls already catches and logs its own
        /// exceptions.
        /// </summary>
        private void SetOrderSymbol(string exchange)
        {
            try
            {
                SetOrderSymbol(exchange, gw.Symbol);
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function SetOrderSymbol : " + exception.ToString());
            }
        }

        /// <summary>
        /// Loads a symbol into ja, jb or jc for the given exchange. It accepts the symbol only if
        /// the collection checked for that exchange contains it, so an unknown symbol leaves the
        /// control empty. An exchange that matches no case changes nothing.
        /// </summary>
        private void SetOrderSymbol(string exchange, string symbol)
        {
            try
            {
                switch (exchange)
                {
                    case string nse when nse == Constants.NSE:
                        // With no symbol passed in, the text already in ja is reused, so a call
                        // with an empty symbol checks the current entry against gy again.
                        if (string.IsNullOrEmpty(symbol))
                        {
                            if (ja.EditValue != null)
                            {
                                if (!string.IsNullOrEmpty(ja.EditValue.ToString()))
                                    symbol = ja.EditValue.ToString();
                            }
                        }
                        // Cleared before the membership test so that a symbol not found in gy
                        // leaves ja empty and does not keep the old value.
                        ja.EditValue = null;
                        if (gy.Contains(symbol))
                            ja.EditValue = symbol;
                        break;
                    case string bse when bse == Constants.BSE:
                        // Same fallback as the NSE branch, but the value is checked against gz.
                        if (string.IsNullOrEmpty(symbol))
                        {
                            if (ja.EditValue != null)
                            {
                                if (!string.IsNullOrEmpty(ja.EditValue.ToString()))
                                    symbol = ja.EditValue.ToString();
                            }
                        }
                        ja.EditValue = null;
                        if (gz.Contains(symbol))
                            ja.EditValue = symbol;
                        break;
                    // The FNO branches have no fallback to the current text. An empty symbol
                    // clears jb and keeps it empty unless ha contains that empty value.
                    case Constants.NSEFNO:
                        jb.EditValue = null;
                        if (ha.Contains(symbol))
                            jb.EditValue = symbol;
                        break;
                    case Constants.BSEFNO:
                        jc.EditValue = null;
                        if (hb.Contains(symbol))
                            jc.EditValue = symbol;
                        break;
                    case Constants.NCDEX:
                    case Constants.NCDEXFNO:
                        // With no symbol passed in but text in ja, this branch does a prefix match
                        // in place of the exact match below. For example, if ja holds "AB" and hc
                        // holds "ABX" and "ABY" in that order, ja becomes "ABX". If nothing
                        // matches, FirstOrDefault gives null and ja ends up empty.
                        if (string.IsNullOrEmpty(symbol))
                        {
                            if (ja.EditValue != null)
                            {
                                if (!string.IsNullOrEmpty(ja.EditValue.ToString()))
                                {
                                    symbol = ja.EditValue.ToString();
                                    // Where is lazy, but symbol was already copied from ja, so
                                    // clearing ja before FirstOrDefault runs does not change the
                                    // match. StartsWith(string) compares using the current
                                    // culture.
                                    IEnumerable<string> matches = hc.Where(item => item.StartsWith(symbol));
                                    ja.EditValue = null;
                                    ja.EditValue = matches.FirstOrDefault();
                                    // This break leaves the switch, so the exact-match step below
                                    // is skipped once a prefix match has been tried.
                                    break;
                                }
                            }
                        }
                        // Reached when a symbol was passed in or ja had no text. Only an exact
                        // member of hc is accepted.
                        ja.EditValue = null;
                        if (hc.Contains(symbol))
                            ja.EditValue = symbol;
                        break;
                    case string mcx when mcx == Constants.MCX:
                    case Constants.MCXFNO:
                        // Same prefix-then-exact logic as the NCDEX branch, using hd.
                        if (string.IsNullOrEmpty(symbol))
                        {
                            if (ja.EditValue != null)
                            {
                                if (!string.IsNullOrEmpty(ja.EditValue.ToString()))
                                {
                                    symbol = ja.EditValue.ToString();
                                    IEnumerable<string> matches = hd.Where(item => item.StartsWith(symbol));
                                    ja.EditValue = null;
                                    ja.EditValue = matches.FirstOrDefault();
                                    break;
                                }
                            }
                        }
                        ja.EditValue = null;
                        if (hd.Contains(symbol))
                            ja.EditValue = symbol;
                        break;
                    case Constants.NSECurr:
                        // Same prefix-then-exact logic, using he.
                        if (string.IsNullOrEmpty(symbol))
                        {
                            if (ja.EditValue != null)
                            {
                                if (!string.IsNullOrEmpty(ja.EditValue.ToString()))
                                {
                                    symbol = ja.EditValue.ToString();
                                    IEnumerable<string> matches = he.Where(item => item.StartsWith(symbol));
                                    ja.EditValue = null;
                                    ja.EditValue = matches.FirstOrDefault();
                                    break;
                                }
                            }
                        }
                        ja.EditValue = null;
                        if (he.Contains(symbol))
                            ja.EditValue = symbol;
                        break;
                    case Constants.BSECurr:
                        // Same prefix-then-exact logic, using hf.
                        if (string.IsNullOrEmpty(symbol))
                        {
                            if (ja.EditValue != null)
                            {
                                if (!string.IsNullOrEmpty(ja.EditValue.ToString()))
                                {
                                    symbol = ja.EditValue.ToString();
                                    IEnumerable<string> matches = hf.Where(item => item.StartsWith(symbol));
                                    ja.EditValue = null;
                                    ja.EditValue = matches.FirstOrDefault();
                                    break;
                                }
                            }
                        }
                        ja.EditValue = null;
                        if (hf.Contains(symbol))
                            ja.EditValue = symbol;
                        break;
                }
            }
            catch (Exception exception)
            {
                // This overload logs Message and StackTrace; the other two methods above log
                // exception.ToString().
                RaiseOnLogger(this, "Function SetOrderSymbol : " + exception.Message + " " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the jn entries for an exchange and shows or hides jm and jn. Both are made
        /// visible first, and the FNO, commodity and currency branches collapse them again when
        /// UserInfo.dicUserOption lacks that exchange's GTD option key. When they stay visible, the
        /// matching IsGTDAllowed flag gives both entries, and otherwise only "Starts with".
        /// </summary>
        private void BindSymbols(string exchange)
        {
            try
            {
                jm.Visibility = Visibility.Visible;
                jn.Visibility = Visibility.Visible;
                jn.Items.Clear();

                switch (exchange)
                {
                    case string nse when nse == Constants.NSE:
                        // Dealers on NSE and BSE get their entries from BindTagsForDealer, which
                        // also uses the order type and status in gw. Non-dealers depend only on
                        // the exchange flag.
                        if (UserInfo.UserType == Constants.UserType.Dealer)
                        {
                            BindTagsForDealer(UserInfo.IsGTDAllowedNSE);
                            break;
                        }
                        if (UserInfo.IsGTDAllowedNSE)
                        {
                            jn.Items.Add("Starts with");
                            jn.Items.Add("Ends with");
                            break;
                        }
                        jn.Items.Add("Starts with");
                        break;
                    case string bse when bse == Constants.BSE:
                        if (UserInfo.UserType == Constants.UserType.Dealer)
                        {
                            BindTagsForDealer(UserInfo.IsGTDAllowedBSE);
                            break;
                        }
                        if (UserInfo.IsGTDAllowedBSE)
                        {
                            jn.Items.Add("Starts with");
                            jn.Items.Add("Ends with");
                            break;
                        }
                        jn.Items.Add("Starts with");
                        break;
                    case Constants.NSEFNO:
                        // This repeats the Clear already done before the switch, so the entry list
                        // is empty either way.
                        jn.Items.Clear();
                        if (UserInfo.dicUserOption.ContainsKey(Constants.GTDOptionNSEFNO))
                        {
                            if (UserInfo.IsGTDAllowedNSEFNO)
                            {
                                jn.Items.Add("Starts with");
                                jn.Items.Add("Ends with");
                                break;
                            }
                            jn.Items.Add("Starts with");
                            break;
                        }
                        // Without the option key, jm and jn are hidden and jn is left with no
                        // entries.
                        jm.Visibility = Visibility.Collapsed;
                        jn.Visibility = Visibility.Collapsed;
                        break;
                    case Constants.BSEFNO:
                        jn.Items.Clear();
                        if (UserInfo.dicUserOption.ContainsKey(Constants.GTDOptionBSEFNO))
                        {
                            if (UserInfo.IsGTDAllowedBSEFNO)
                            {
                                jn.Items.Add("Starts with");
                                jn.Items.Add("Ends with");
                                break;
                            }
                            jn.Items.Add("Starts with");
                            break;
                        }
                        jm.Visibility = Visibility.Collapsed;
                        jn.Visibility = Visibility.Collapsed;
                        break;
                    case Constants.NCDEX:
                    case Constants.NCDEXFNO:
                        if (UserInfo.dicUserOption.ContainsKey(Constants.GTDOptionNCDEX))
                        {
                            if (UserInfo.IsGTDAllowedNCDEX)
                            {
                                jn.Items.Add("Starts with");
                                jn.Items.Add("Ends with");
                                break;
                            }
                            jn.Items.Add("Starts with");
                            break;
                        }
                        jm.Visibility = Visibility.Collapsed;
                        jn.Visibility = Visibility.Collapsed;
                        break;
                    case string mcx when mcx == Constants.MCX:
                    case Constants.MCXFNO:
                        if (UserInfo.dicUserOption.ContainsKey(Constants.GTDOptionMCX))
                        {
                            if (UserInfo.IsGTDAllowedMCX)
                            {
                                jn.Items.Add("Starts with");
                                jn.Items.Add("Ends with");
                                break;
                            }
                            jn.Items.Add("Starts with");
                            break;
                        }
                        jm.Visibility = Visibility.Collapsed;
                        jn.Visibility = Visibility.Collapsed;
                        break;
                    case Constants.NSECurr:
                        if (UserInfo.dicUserOption.ContainsKey(Constants.GTDOptionNSECurr))
                        {
                            if (UserInfo.IsGTDAllowedNSECurr)
                            {
                                jn.Items.Add("Starts with");
                                jn.Items.Add("Ends with");
                                break;
                            }
                            jn.Items.Add("Starts with");
                            break;
                        }
                        jm.Visibility = Visibility.Collapsed;
                        jn.Visibility = Visibility.Collapsed;
                        break;
                    // Uses if/else instead of early breaks, but the outcome matches the other
                    // exchange branches.
                    case Constants.BSECurr:
                        if (UserInfo.dicUserOption.ContainsKey(Constants.GTDOptionBSECurr))
                        {
                            if (UserInfo.IsGTDAllowedBSECurr)
                            {
                                jn.Items.Add("Starts with");
                                jn.Items.Add("Ends with");
                            }
                            else
                            {
                                jn.Items.Add("Starts with");
                            }
                        }
                        else
                        {
                            jm.Visibility = Visibility.Collapsed;
                            jn.Visibility = Visibility.Collapsed;
                        }
                        break;
                }

                // Runs after every branch, including the dealer branch. So a Modify order still
                // has its first entry selected here, although BindTagsForDealer leaves the
                // selection alone in that case.
                jn.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function BindSymbols : " + exception.Message + " " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Picks the jn entries for a dealer from allowBoth and the order in gw. If allowBoth is
        /// true or the order is a Modify, Fresh, Reorder and Modify orders get both entries and any
        /// other status gets only "Ends with". If allowBoth is false and the order is not a Modify,
        /// Fresh or Reorder gets "Starts with" and any other status gets "Ends with".
        /// </summary>
        private void BindTagsForDealer(bool allowBoth)
        {
            // Non-dealers return here before the list is touched, so their existing entries stay
            // as they are.
            if (UserInfo.UserType != Constants.UserType.Dealer)
                return;

            jn.Items.Clear();

            if (allowBoth || gw.OrderType == Constants.OrderType.Modify)
            {
                // When the order is a Modify this condition is always true, so the else branch
                // below is reached only when allowBoth is true for a non-Modify order whose status
                // is neither Fresh nor Reorder.
                if (gw.OrderStatus == Constants.NewOrderStatus.Fresh || (gw.OrderType == Constants.OrderType.Modify || gw.OrderStatus == Constants.NewOrderStatus.Reorder))
                {
                    jn.Items.Add("Starts with");
                    jn.Items.Add("Ends with");
                }
                else
                {
                    jn.Items.Add("Ends with");
                }
            }
            else if (gw.OrderStatus == Constants.NewOrderStatus.Fresh || gw.OrderStatus == Constants.NewOrderStatus.Reorder)
            {
                jn.Items.Add("Starts with");
            }
            else
            {
                jn.Items.Add("Ends with");
            }

            // For a Modify order the current selection is not reset here.
            if (gw.OrderType != Constants.OrderType.Modify)
                jn.SelectedIndex = 0;
        }

        /// <summary>
        /// Takes the second space-separated part of gw.InstrumentName as the expiry date and fills
        /// jt with the GTD dates that fall on or before it. For a Modify order with GTD validity,
        /// it also writes the stored GTD date into jt's text.
        /// </summary>
        private void BindGTDDates()
        {
            try
            {
                string[] contractParts = gw.InstrumentName.Split(new char[] { ' ' });
                // An instrument name with no space has no expiry part. The method returns before
                // clearing jt, so earlier entries remain.
                if (contractParts.Count() <= 1)
                    return;

                string expiryDate = contractParts[1];
                jt.Items.Clear();

                // Reads indexes 1 to 7 of Constants.GTDDates and never index 0, so the collection
                // needs at least eight entries. With fewer, the index error is caught and logged,
                // and jt keeps only the dates added so far.
                for (int i = 1; i <= 7; i++)
                {
                    string[] dateParts = Constants.GTDDates[i].Split(new char[] { '/' });
                    // Each entry is read as day/month/year split on '/', with parts 2, 1 and 0
                    // passed as year, month and day.
                    DateTime gtdDate = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[0]));
                    // The expiry text is parsed with Convert.ToDateTime under the current culture.
                    // Text that cannot be parsed throws, which the catch logs, leaving jt cleared
                    // or only partly filled.
                    if (gtdDate.Date <= Convert.ToDateTime(expiryDate).Date)
                        jt.Items.Add(gtdDate.ToString(Constants.GTDDateFormat));
                }

                if (gw.OrderType == Constants.OrderType.Modify)
                {
                    if (gw.Validity == Constants.GTD)
                    {
                        // Keeps the part of gw.GTDDate before the first
                        // Constants.DateTimeSeparator character and treats it as year-month-day
                        // split on '-'.
                        string validityDate = gw.GTDDate.Split(Constants.DateTimeSeparator.ToCharArray())[0];
                        // Reverses that order: year-month-day text becomes day, month and year
                        // joined by Constants.DateSeparator. A date part with fewer than three '-'
                        // pieces throws and is logged, and jt's text is left unchanged.
                        jt.Text = validityDate.Split(new char[] { '-' })[2] + Constants.DateSeparator + validityDate.Split(new char[] { '-' })[1] + Constants.DateSeparator + validityDate.Split(new char[] { '-' })[0];
                    }
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function BindGTDDates : " + exception.Message + " " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Same date filtering as the overload above, but the caller supplies the expiry date and
        /// no Modify text is restored.
        /// </summary>
        private void BindGTDDates(string expiryDate)
        {
            try
            {
                // An empty or null expiry returns before jt is cleared, so the previous entries
                // stay.
                if (string.IsNullOrEmpty(expiryDate))
                    return;

                jt.Items.Clear();

                for (int i = 1; i <= 7; i++)
                {
                    string[] dateParts = Constants.GTDDates[i].Split(new char[] { '/' });
                    DateTime gtdDate = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[0]));
                    if (gtdDate.Date <= Convert.ToDateTime(expiryDate).Date)
                        jt.Items.Add(gtdDate.ToString(Constants.GTDDateFormat));
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function BindGTDDates : " + exception.Message + " " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Appends UserInfo.SymbolNameEx1 to SymbolNameEx5, in that order, to the caller's list. A
        /// name is added only if it is non-empty, not already in the list and ends with "-EQ", so
        /// calling this twice adds nothing new.
        /// </summary>
        private void AddRecentSymbols(List<string> symbols)
        {
            try
            {
                // Contains is checked before the name is added, so a name repeated across the five
                // fields is added once. EndsWith(string) compares using the current culture.
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx1)) { if (!symbols.Contains(UserInfo.SymbolNameEx1)) { if (UserInfo.SymbolNameEx1.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx1); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx2)) { if (!symbols.Contains(UserInfo.SymbolNameEx2)) { if (UserInfo.SymbolNameEx2.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx2); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx3)) { if (!symbols.Contains(UserInfo.SymbolNameEx3)) { if (UserInfo.SymbolNameEx3.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx3); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx4)) { if (!symbols.Contains(UserInfo.SymbolNameEx4)) { if (UserInfo.SymbolNameEx4.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx4); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx5)) { if (!symbols.Contains(UserInfo.SymbolNameEx5)) { if (UserInfo.SymbolNameEx5.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx5); } } }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function AddRecentSymbols : " + exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Same rules as AddRecentSymbols, applied to SymbolNameEx6 to SymbolNameEx10. Calling both
        /// methods covers all ten fields without adding duplicates.
        /// </summary>
        private void AddRecentSymbolsEx(List<string> symbols)
        {
            try
            {
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx6)) { if (!symbols.Contains(UserInfo.SymbolNameEx6)) { if (UserInfo.SymbolNameEx6.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx6); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx7)) { if (!symbols.Contains(UserInfo.SymbolNameEx7)) { if (UserInfo.SymbolNameEx7.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx7); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx8)) { if (!symbols.Contains(UserInfo.SymbolNameEx8)) { if (UserInfo.SymbolNameEx8.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx8); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx9)) { if (!symbols.Contains(UserInfo.SymbolNameEx9)) { if (UserInfo.SymbolNameEx9.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx9); } } }
                if (!string.IsNullOrEmpty(UserInfo.SymbolNameEx10)) { if (!symbols.Contains(UserInfo.SymbolNameEx10)) { if (UserInfo.SymbolNameEx10.EndsWith("-EQ")) { symbols.Add(UserInfo.SymbolNameEx10); } } }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function AddRecentSymbolsEx : " + exception.Message + exception.StackTrace);
            }
        }

        #endregion
    }
}
