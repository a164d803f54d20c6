/*
 * Handles keys and focus for the order control's Place and Clear buttons and its
 * disclosed-quantity box: both buttons consume Return and Escape at the preview stage, and
 * focusing the quantity box selects its contents.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;


namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {







        private void btnPlace_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking the preview event handled stops Return from reaching the button's own
                // KeyDown handling or bubbling to its containers.
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Escape is consumed the same way.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Uses the same handling as the Place button.
        /// </summary>
        private void btnClear_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
            }
        }





        private void txtDiscQty_KeyUp(object sender, KeyEventArgs e)
        {

        }
        //Select the total text
        private void txtDiscQty_GotFocus(object sender, RoutedEventArgs e)
        {
            // Typing then replaces the previous quantity instead of adding to it.
            nmbDisclosedQuantityToBuyOrSell.SelectAll();
        }

        //Validation for paste in textbox

    }
}
