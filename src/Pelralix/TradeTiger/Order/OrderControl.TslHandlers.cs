namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Windows.Markup;

    #region Third Party References

    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;


    #endregion

    #region SK References
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.Global;
    using PelralixDataModel = Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using TradeTigerEquity = Pelralix.TradeTiger.TS.Equity;
    using TradeTigerCommodity = Pelralix.TradeTiger.TS.Commodity;
    using TradeTigerDerivatives = Pelralix.TradeTiger.TS.Derivatives;
    #endregion

    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Handles the Unchecked event of the AdvTSL control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void AdvTSL_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Handles the GotFocus event of the txtTrailingPrice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void txtTrailingPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtTrailingPrice.SelectAll();
        }

        /// <summary>
        /// Handles the GotFocus event of the txtBookExitPrice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void txtBookExitPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtBookExitPrice.SelectAll();
        }

        /// <summary>
        /// Handles the KeyDown event of the cmbLookUpEditScripBF control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void cmbLookUpEditScripBF_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Handles the MouseDown event of the txtMax control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void txtMax_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Handles the Click event of the mkMax control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void mkMax_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process proc = System.Diagnostics.Process.Start(@"shell:mkMax");
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmbTSLStatergy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cmbTSLStatergy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each strategy change puts NA into the trailing price. The strategy at index 0 locks
            // the field, and any other strategy lets the user type a value.
            this.txtTrailingPrice.Text = LocalConstants.strValueNA;
            if (this.cmbTSLStatergy.SelectedIndex == 0)
            {
                this.txtTrailingPrice.IsEnabled = false;
            }
            else
            {
                this.txtTrailingPrice.IsEnabled = true;
            }
        }

        /// <summary>
        /// Handles the GotFocus event of the txtTrailByAmt control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void txtTrailByAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtTrailByAmt.SelectAll();
        }

    }
}
