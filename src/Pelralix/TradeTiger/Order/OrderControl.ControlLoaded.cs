/*
 * Clears PressedKey on the customer combo box cmbPBCustID whenever the box loses focus or gets a
 * mouse press, so it holds an empty string after either event. The control's Loaded handler and
 * its numeric up-down key handlers perform no action.
 */
using A;
using Pelralix.TradeTiger.Global;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Keys = System.Windows.Forms.Keys;
using MessageBoxes = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged, IComponentConnector
    {

        private void cmbPBCustID_LostFocus(object sender, RoutedEventArgs e)
        {
            this.cmbPBCustID.PressedKey = string.Empty;
        }

        /// <summary>
        /// Same reset as the focus-loss handler, applied when the box is clicked.
        /// </summary>
        private void cmbPBCustID_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.cmbPBCustID.PressedKey = string.Empty;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void NumericUpDown_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void NumericUpDown_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
