/*
 * Filters typing in the scrip combo, reacts to exchange and expiry selection changes, and reloads
 * scrip data on request. A key in the scrip combo gets through only while the text before the
 * caret plus that key still starts some item; Enter on a candidate that matches nothing falls back
 * to the exchange selection handler. An exchange change enables the instrument combo, reloads
 * filters, clears the scrip list and raises a shared event. The refresh button needs an OK
 * confirmation before it reloads one or both exchanges through OnRefreshAddScrip. Exceptions in
 * the handlers that have a try block are logged, not rethrown.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using MessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl : UserControl
    {
        #region GUI events

        private void cmbScripCurrency_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                XComboBox chk = (XComboBox)sender;
                // Editing and navigation keys are never filtered, so the user can always delete
                // text or leave the combo.
                if (e.Key != Key.Back && e.Key != Key.Delete && (e.Key != Key.Tab && e.Key != Key.Escape))
                {
                    // With empty text any key passes, so the first character typed is never
                    // blocked.
                    if (chk.Text.Length > 0)
                    {
                        int keyCode = (int)e.Key;
                        string jkKey;
                        Key pKey = e.Key;
                        jkKey = pKey.ToString();
                        int digit;
                        // Two ranges of ten key codes each become the digit text 0 to 9, so code
                        // 36 and code 76 both give "2". Any other key keeps its enum name, so a
                        // letter key gives its own letter.
                        if (keyCode >= 34 && keyCode <= 43)
                        {
                            digit = keyCode - 34;
                            jkKey = digit.ToString(CultureInfo.InvariantCulture);
                        }
                        else if (keyCode >= 74 && keyCode <= 83)
                        {
                            digit = keyCode - 74;
                            jkKey = digit.ToString(CultureInfo.InvariantCulture);
                        }
                        // Only the text before the caret is kept; selected or trailing text is
                        // dropped. For example, text "EU" with the caret at 2 and key R gives
                        // "EUR", which passes if some item starts with "eur" in any case.
                        string wsKeyBoard = chk.Text.Substring(0, chk.SelectionStart) + jkKey;
                        // The key is let through only when the candidate is the start of an item,
                        // ignoring case. Any other key is swallowed below.
                        foreach (string item in chk.Items)
                        {
                            if (item.StartsWith(wsKeyBoard, StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                        }
                        if (e.Key == Key.Return)
                        {
                            // Enter's candidate ends in its enum name, so it rarely matches; the
                            // exchange handler ignores its arguments, so passing nulls is enough.
                            cmbExchangeCurrency_SelectionChanged(null, null);
                        }
                        // Marking the key handled stops it from reaching the combo's text.
                        e.Handled = true;
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                // All three handlers log the full exception text. The more specific types must
                // stay before Exception, since C# rejects a catch that follows one for its base
                // type.
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        private void cmbExchangeCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The exchange change enables the instrument combo and clears lvwCurrencyScrips before raising the
            // scrip controls event.
            cmbInstrumentCurrency.IsEnabled = true;
            LoadCurrencyFilters();
            lvwCurrencyScrips.ItemsSource = null;
            // Both arguments are null, so subscribers get no event data.
            Events.Instance.OnAddControlsOnScrip(this, null);
        }

        private void cmbExpiryCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // If cmbExpiryCurrency has no selection, the exception goes to the general catch and is logged,
                // and the field states stay as they were.
                if (cmbExpiryCurrency.SelectedItem.ToString().Equals(Constants.e))
                {
                    bd.IsEnabled = true;
                    be.IsEnabled = true;
                    // If Constants.f is not among the items, IndexOf returns -1 and the selection
                    // is cleared.
                    be.SelectedIndex = be.Items.IndexOf(Constants.f);
                }
                else
                {
                    // Index 0 is reset before disabling, so the disabled fields show their first
                    // item.
                    bd.SelectedIndex = 0;
                    bd.IsEnabled = false;
                    be.SelectedIndex = 0;
                    be.IsEnabled = false;

                }
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, Constants.gq + ex.Message + Constants.hq + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, Constants.gq + ex.Message + Constants.hq + ex.StackTrace);
            }
        }

        private void BtnRefreshCur_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Any result other than OK, including closing the box, cancels the refresh.
                if (CustomMessageBox.CustomMessageBox.Show(Constants.iq, Constants.m, MessageBoxButton.OKCancel, MessageBoxIcon.Warning, SetButtonFocus.Second) != MessageBoxResult.OK)
                {
                    return;
                }
                // When OnRefreshAddScrip is unset, nothing is reloaded and no confirmation message is shown.
                if (OnRefreshAddScrip != null)
                {
                    // Index 0 reloads only BSE and index 1 only NSE; any other index, including -1
                    // for no selection, reloads both.
                    if (cmbExchangeCurrency.SelectedIndex == 0)
                    {
                        OnRefreshAddScrip(Constants.ExCode.BSE);
                        // Resetting the scrip combo to its first item follows the reload, so the
                        // selection is made against the refreshed data.
                        cmbScripCurrency.SelectedIndex = 0;
                        MessageBoxResult dictStatusMsg = CustomMessageBox.CustomMessageBox.Show(Constants.jqMessage, Constants.m, MessageBoxButton.OK, MessageBoxIcon.Information, SetButtonFocus.First);
                    }
                    else if (cmbExchangeCurrency.SelectedIndex == 1)
                    {
                        OnRefreshAddScrip(Constants.ExCode.NSE);
                        cmbScripCurrency.SelectedIndex = 0;
                        MessageBoxResult dictStatusMsg = CustomMessageBox.CustomMessageBox.Show(Constants.kq, Constants.m, MessageBoxButton.OK, MessageBoxIcon.Information, SetButtonFocus.First);
                    }
                    else
                    {
                        // In the both-exchanges case, the scrip combo selection is left unchanged.
                        OnRefreshAddScrip(Constants.ExCode.BSE);
                        OnRefreshAddScrip(Constants.ExCode.NSE);
                        MessageBoxResult dictStatusMsg = CustomMessageBox.CustomMessageBox.Show(Constants.lq, Constants.m, MessageBoxButton.OK, MessageBoxIcon.Information, SetButtonFocus.First);
                    }
                }
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, ex.ToString());

            }
            catch (Exception ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, ex.ToString());

            }
        }

        #endregion GUI events
    }
}
