/*
 * Adjusts the inputs of the control: UpdatePriceBands reads the exchange selected in cmbExchange,
 * rebuilds the choices in jq and shows or hides jp, jq, js and jt to match. When gw.OrderType is
 * CF, it also restores earlier values from gw. UpdateBSKeysPress and HandleKeyDown both set
 * iz.SelectedIndex to 0 or 1: the first from an integer code, the second from function, plus and
 * minus keys. The remaining handlers select a box's text on focus, cap the text after the
 * Strings.Get(2005) marker in three text boxes, and gate a button click behind
 * ValidateTradingAccount for one user type. Errors in UpdatePriceBands and in the KeyUp handlers
 * are logged through GeneralEvents.Reference.RaiseOnLogger and not rethrown.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl,INotifyPropertyChanged,IComponentConnector
    {
        #region functions

        /// <summary>
        /// Picks one branch by comparing the selected exchange text with localized strings. Each
        /// branch that keeps jq visible clears and refills its items and selects the first one, so
        /// an earlier choice is lost unless it is restored from gw below. Text that matches none of
        /// the branches leaves every control as it was.
        /// </summary>
        private void UpdatePriceBands()
        {
            try
            {
                // Convert.ToString turns a null SelectedItem into an empty string instead of
                // throwing.
                string text = Convert.ToString(this.cmbExchange.SelectedItem);
                if (text == Strings.Get(37216) || text == Strings.Get(37223))
                {
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(44018));
                    // The third choice is offered only for a new order whose trade type is not
                    // SQF, so an existing order or an SQF trade gets two choices.
                    if (this.gw.TradeType != Constants.OrderTradeType.SQF && this.gw.NewOrderStatus == Constants.NewOrderStatus.New)
                    {
                        this.jq.Items.Add(Strings.Get(51945));
                    }
                    this.jq.SelectedIndex = 0;
                    // For a CF order the earlier product type is reselected. When that type equals
                    // Strings.Get(44018) and a GTD date other than Strings.Get(159) is stored, js
                    // is shown holding that date.
                    if (this.gw.OrderType == Constants.OrderType.CF)
                    {
                        this.jq.SelectedItem = this.gw.ProductType;
                        if (this.gw.ProductType == Strings.Get(44018) && !string.IsNullOrEmpty(this.gw.GTDDate))
                        {
                            if (this.gw.GTDDate != Strings.Get(159))
                            {
                                this.js.Visibility = Visibility.Visible;
                                this.js.EditValue = Convert.ToDateTime(this.gw.GTDDate);
                                DateTime date = Convert.ToDateTime(this.gw.GTDDate);
                                // Sets the earliest selectable date. Example: with the exchange
                                // time on the 10th at 15:00, a stored date on the 8th becomes the
                                // minimum itself, so the shown value stays within range. A stored
                                // date on the 12th gives the 10th, the date of the exchange time
                                // plus one second.
                                if (date.Date <= Constants.ExchangeTime.Date)
                                {
                                    this.js.MinValue = Convert.ToDateTime(this.gw.GTDDate);
                                }
                                else
                                {
                                    date = Constants.ExchangeTime.AddSeconds(1.0);
                                    this.js.MinValue = date.Date;
                                }
                                // The maximum is 30 days after the exchange time and keeps its
                                // time of day.
                                this.js.MaxValue = Constants.ExchangeTime.AddDays(30.0);
                            }
                        }
                    }
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                }
                else if (text == Strings.Get(2273) || text == Strings.Get(1664))
                {
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jq.SelectedIndex = 0;
                }
                else if (text == Strings.Get(779))
                {
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    // Hides all four controls and leaves jq's items untouched.
                    this.jp.Visibility = Visibility.Collapsed;
                    this.jq.Visibility = Visibility.Collapsed;
                }
                else if (text == Strings.Get(2582))
                {
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jq.SelectedIndex = 0;
                }
                else if (text == Strings.Get(37230) || text == Strings.Get(1962))
                {
                    // This branch and the next build the same four choices and re-enable jq; they
                    // differ only in how a stored CF date is restored.
                    this.jq.IsEnabled = true;
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(2188));
                    this.jq.Items.Add(Strings.Get(52844));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.SelectedIndex = 0;
                    // Each return below ends the method early. The date range is set only for a CF
                    // order whose product type is Strings.Get(2188) and which has an instrument
                    // name and a GTD date other than Strings.Get(159).
                    if (this.gw.OrderType != Constants.OrderType.CF)
                    {
                        return;
                    }
                    this.jq.SelectedItem = this.gw.ProductType;
                    if (!(this.gw.ProductType == Strings.Get(2188)))
                    {
                        return;
                    }
                    if (string.IsNullOrEmpty(this.gw.GTDDate))
                    {
                        return;
                    }
                    if (string.IsNullOrEmpty(this.gw.InstrumentName))
                    {
                        return;
                    }
                    if (!(this.gw.GTDDate != Strings.Get(159)))
                    {
                        return;
                    }
                    // js stays collapsed in this branch; only its range and value are set.
                    this.js.MinValue = Constants.ExchangeTime.AddSeconds(1.0);
                    string[] array = this.gw.InstrumentName.Split(new char[]
                    {
                        ' '
                    });
                    // The maximum comes from the second space-separated word of the instrument
                    // name, parsed with the format Strings.Get(8109). A one-word name leaves the
                    // maximum unchanged. If parsing throws, the catch below logs it and EditValue
                    // is not set.
                    if (array.Length > 1)
                    {
                        this.js.MaxValue = DateTime.ParseExact(array[1], Strings.Get(8109), CultureInfo.InvariantCulture);
                    }
                    this.js.EditValue = Convert.ToDateTime(this.gw.GTDDate);
                }
                else if (text == Strings.Get(2598) || text == Strings.Get(37237))
                {
                    this.jq.IsEnabled = true;
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(2188));
                    this.jq.Items.Add(Strings.Get(52844));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.SelectedIndex = 0;
                    if (this.gw.OrderType != Constants.OrderType.CF)
                    {
                        return;
                    }
                    this.jq.SelectedItem = this.gw.ProductType;
                    if (!(this.gw.ProductType == Strings.Get(2188)))
                    {
                        return;
                    }
                    // Takes the part of GTDDate before the first of the characters in
                    // Strings.Get(1887), then reverses its three dash-separated fields. Example:
                    // "a-b-c" becomes "c", "b" and "a" joined by Strings.Get(33242), and the
                    // result goes to jt.SelectedItem. A null GTDDate, or a part with fewer than
                    // three fields, throws and is logged by the catch.
                    string text2 = this.gw.GTDDate.Split(Strings.Get(1887).ToCharArray())[0];
                    this.jt.SelectedItem = string.Concat(new string[]
                    {
                        text2.Split(new char[]
                        {
                            '-'
                        })[2],
                        Strings.Get(33242),
                        text2.Split(new char[]
                        {
                            '-'
                        })[1],
                        Strings.Get(33242),
                        text2.Split(new char[]
                        {
                            '-'
                        })[0]
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through RaiseOnLogger rather than thrown. A failure
                // partway through can leave the list and pickers partly updated.
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(52851), ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Maps ordertype 0 to iz index 0 and 1 to index 1, as HandleKeyDown does for keys. Other
        /// values, or a disabled iz, leave the selection unchanged.
        /// </summary>
        public void UpdateBSKeysPress(int ordertype)
        {
            bool flag = !this.iz.IsEnabled;
            if (!flag)
            {
                switch (ordertype)
                {
                    case 0:
                        this.iz.SelectedIndex = 0;
                        break;
                    case 1:
                        this.iz.SelectedIndex = 1;
                        break;
                }
            }
        }
        
		/// <summary>
		/// Does nothing unless both cmbExchange and iz are enabled. F1, numeric plus and the main
		/// plus key select iz index 0; F2, numeric minus and the main minus key select index 1.
		/// These keys are not marked handled, so they keep routing.
		/// </summary>
		private void HandleKeyDown(KeyEventArgs e)
        {
            if (!this.cmbExchange.IsEnabled || !this.iz.IsEnabled)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.F1:
                case Key.Add:
                case Key.OemPlus:
                    this.iz.SelectedIndex = 0;
                    break;
                case Key.F2:
                case Key.Subtract:
                case Key.OemMinus:
                    this.iz.SelectedIndex = 1;
                    break;
            }
            // The equality test requires Control alone, so Ctrl+E alone is marked handled and
            // hidden from handlers that skip handled events. Alt combinations arrive as Key.System
            // and are ignored here.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Key != Key.System)
                {
                    if (!this.cmbExchange.IsEnabled || !this.iz.IsEnabled)
                    {
                        return;
                    }
                    if (e.Key == Key.E)
                    {
                        e.Handled = true;
                    }
                }
            }
        }








        /// <summary>
        /// For a SEBI_POA login the click proceeds only when ValidateTradingAccount returns true;
        /// every other user type skips that check. In both paths hl is set to true before
        /// ButtonsOrderDetails runs.
        /// </summary>
        public void btnAdvPlace_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.LoginUserType == Constants.UserType.SEBI_POA)
            {
                bool flag = !this.ValidateTradingAccount();
                if (!flag)
                {
                    this.hl = true;
                    this.ButtonsOrderDetails();
                }
            }
            else
            {
                this.hl = true;
                this.ButtonsOrderDetails();
            }
        }


        /// <summary>
        /// Selects all of ko's text so typing replaces it, and stores je.EditValue in hy as an
        /// integer; a null EditValue becomes 0 through Convert.ToInt32.
        /// </summary>
        private void txtTrig_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ko.SelectAll();
            this.hy = Convert.ToInt32(this.je.EditValue);
        }


        /// <summary>
        /// Caps ko's text at the marker position p plus two characters. IndexOf gives p, and when
        /// Length - p exceeds 2 the text is cut to its first p + 3 characters. Example: with the
        /// marker at p = 2 in a six-character text, 6 - 2 = 4 &gt; 2, so five characters remain.
        /// With no marker, p is -1 and the first test fails; the non-short-circuit &amp; still
        /// evaluates both sides, but the result is false.
        /// </summary>
        private void txtTrig_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bool flag = !string.IsNullOrEmpty(this.ko.Text);
                if (flag)
                {
                    bool flag2 = this.ko.Text.IndexOf(Strings.Get(2005)) >= 0 & this.ko.Text.Length - this.ko.Text.IndexOf(Strings.Get(2005)) > 2;
                    if (flag2)
                    {
                        this.ko.Text = this.ko.Text.Substring(0, this.ko.Text.IndexOf(Strings.Get(2005)) + 3);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }


       


        /// <summary>
        /// Unlike the other two GotFocus handlers, this one only selects kp's text and leaves hy
        /// unchanged.
        /// </summary>
        private void txtLhide_GotFocus(object sender, RoutedEventArgs e)
        {
            this.kp.SelectAll();
        }

        /// <summary>
        /// Applies the same cut as txtTrig_KeyUp to kp: when more than two characters run from the
        /// marker position p, the text is trimmed to its first p + 3 characters.
        /// </summary>
        private void txtLhide_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bool flag = !string.IsNullOrEmpty(this.kp.Text);
                if (flag)
                {
                    bool flag2 = this.kp.Text.IndexOf(Strings.Get(2005)) >= 0 & this.kp.Text.Length - this.kp.Text.IndexOf(Strings.Get(2005)) > 2;
                    if (flag2)
                    {
                        this.kp.Text = this.kp.Text.Substring(0, this.kp.Text.IndexOf(Strings.Get(2005)) + 3);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }


        /// <summary>
        /// Selects kn's text and, like txtTrig_GotFocus, stores je.EditValue in hy as an integer.
        /// </summary>
        private void txthide_GotFocus(object sender, RoutedEventArgs e)
        {
            this.kn.SelectAll();
            this.hy = Convert.ToInt32(this.je.EditValue);
        }


        /// <summary>
        /// Applies the same cut as txtTrig_KeyUp to kn, and logs any exception with its full
        /// ToString text.
        /// </summary>
        private void txthide_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bool flag = !string.IsNullOrEmpty(this.kn.Text);
                if (flag)
                {
                    bool flag2 = this.kn.Text.IndexOf(Strings.Get(2005)) >= 0 & this.kn.Text.Length - this.kn.Text.IndexOf(Strings.Get(2005)) > 2;
                    if (flag2)
                    {
                        this.kn.Text = this.kn.Text.Substring(0, this.kn.Text.IndexOf(Strings.Get(2005)) + 3);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
			}
		}

        #endregion
    }
}
