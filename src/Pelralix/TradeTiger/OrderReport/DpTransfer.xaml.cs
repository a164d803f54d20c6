namespace Pelralix.TradeTiger.OrderReport
{
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AdminReport;
    
    /// <summary>
    /// Interaction logic for DpTransfer.xaml
    /// </summary>
    public partial class DpTransfer : Window
    {
        /// <summary>
        /// Text box setup runs after the window is built, so both boxes exist when it is called.
        /// </summary>
        public DpTransfer()
        {
            global::A.FFIB.A(this);
            this.InitializeTextBoxes();
        }

        private void InitializeTextBoxes()
        {
            global::A.GFIB.A(this.txtDp, global::A.NEGB.A(1023));
            global::A.GFIB.A(this.txtDPMargin, global::A.NEGB.A(1023));
        }
        
        public void SetData(DpTransferExchange oDpTransferExchange)
        {
            // The whole grid takes the data object as its source, so every binding in the XAML
            // reads from it.
            global::A.ZRHB.B(this.grdMain, oDpTransferExchange);
        }
        
        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            if (this.IsValid())
            {
                // Closes the dialog with a true result only after every check passes; an invalid
                // entry keeps it open.
                global::A.VPHB.A(this, true);
            }
        }
        
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            global::A.HFIB.A(this);
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // When called off the window's dispatcher thread, focus is posted to that
                // dispatcher, since WPF controls may only be touched on their own thread.
                if (global::A.CYHB.A(global::A.ZXGB.B(this)) != global::A.BYHB.A())
                {
                    global::A.JFIB.A(global::A.ZXGB.B(this), DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        global::A.IFIB.A(this.txtDp);
                        global::A.WPHB.A(this.txtDp);
                    }));
                }
                else
                {
                    global::A.IFIB.A(this.txtDp);
                    global::A.WPHB.A(this.txtDp);
                }
            }
            catch (global::System.Exception ex)
            {
                global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, global::A.UEGB.A(ex));
            }
        }
        
        private bool IsValid()
        {
            // Both quantities being zero is rejected, so at least one of them must be entered; the
            // non-short-circuit & checks both boxes.
            if (global::A.HRGB.A(global::A.GQHB.A(this.txtDp)) == 0L & global::A.HRGB.A(global::A.GQHB.A(this.txtDPMargin)) == 0L)
            {
                global::A.XIHB.A("Please enter DP Qty OR DP Margin Qty.", "Transfer To Other Exchange", global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                global::A.WPHB.A(this.txtDp);
                return false;
            }
            // Each entered amount is limited to its own eligible amount, for example 50 against 40
            // is refused, and focus returns to the box in error.
            if (global::A.HRGB.A(global::A.GQHB.A(this.txtDp)) > global::A.HRGB.A(global::A.GQHB.A(this.txtEligibleDp)))
            {
                global::A.XIHB.A("Entered DP Qty. as higher than eligible for transfer", "Transfer To Other Exchange", global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                global::A.WPHB.A(this.txtDp);
                return false;
            }
            if (global::A.HRGB.A(global::A.GQHB.A(this.txtDPMargin)) > global::A.HRGB.A(global::A.GQHB.A(this.txtEligibleDPMargin)))
            {
                global::A.XIHB.A("Entered DP Margin Qty. as higher than eligible for transfer", "Transfer To Other Exchange", global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                global::A.WPHB.A(this.txtDPMargin);
                return false;
            }
            return true;
        }
        
        private void txtDp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Both quantity boxes filter keys through the same helper, given their current text
            // and a second value taken from the box.
            global::A.HQHB.A(global::A.GQHB.A(this.txtDp), global::A.IQHB.A(this.txtDp), e);
        }
        
        private void txtDPMargin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            global::A.HQHB.A(global::A.GQHB.A(this.txtDPMargin), global::A.IQHB.A(this.txtDPMargin), e);
        }
        
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the dialog the same way Cancel does.
            if (global::A.JQHB.A(e) == Key.Escape)
            {
                global::A.HFIB.A(this);
            }
        }
    }
}
