/*
 * Shows a modal prompt that asks whether a market watch window should open as "Global" or "Local"
 * and hands the answer back through OpenWindow once ShowDialog returns true. Window_Loaded
 * restores the previous choice from the shared Constants.isSetForGMW flag, and btnOk_Click writes
 * it back. The caller sets Count before showing the dialog: above 4, the local option is disabled
 * and only btnOpenAsLocal is offered.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for AlertMessageForMW.xaml
    /// </summary>
    public partial class AlertMessageForMW : Window
    {

        /// <summary>
        /// Set by the caller before showing; Window_Loaded compares it against 4.
        /// </summary>
        int count;
        /// <summary>
        /// Stays null if the dialog is cancelled, since only the two accept handlers assign it.
        /// </summary>
        string openWindow = null;

        public AlertMessageForMW()
        {
            InitializeComponent();
        }

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public string OpenWindow
        {
            get { return openWindow; }
            set { openWindow = value; }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The flag is static, so the next dialog's Window_Loaded preselects localMW when it is
            // true.
            if (this.localMW.IsChecked == true)
            {
                Constants.isSetForGMW = true;
            }
            else
            {
                Constants.isSetForGMW = false;
            }
            this.OpenWindow = this.globMW.IsChecked == true ? "Global" : "Local";
            // Setting DialogResult closes the modal dialog and makes ShowDialog return true.
            DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Restores the last accepted choice before the limit check below can override it.
                if (Constants.isSetForGMW)
                {
                    this.localMW.IsChecked = true;
                    bool isCheck = this.localMW.Focus();
                }
                else
                {
                    this.globMW.IsChecked = true;
                    bool isCheck = this.globMW.Focus();
                }

                // Count 5 takes this branch; Count 4 takes the normal one.
                if (this.Count > 4)
                {
                    this.localMW.IsEnabled = false;
                    this.globMW.IsChecked = true;
                    btnOk.Visibility = Visibility.Collapsed;
                    btnOpenAsLocal.Visibility = Visibility.Visible;

                    btnOk.IsEnabled = false;
                    btnOpenAsLocal.IsEnabled = true;
                    chkDontRepeat.Visibility = Visibility.Visible;
                    lblcmbCount.Text = "Maximum 5 windows are allowed.Close a window or upgrade your account to open unlimited windows.";
                    if (this.globMW.IsChecked == true)
                    {
                        bool isCheck = this.globMW.Focus();
                    }
                    else
                    {
                        bool isCheck = this.localMW.Focus();
                    }
                }
                else
                {
                    this.localMW.IsEnabled = true;
                    btnOk.Visibility = Visibility.Visible;
                    btnOpenAsLocal.Visibility = Visibility.Collapsed;
                    chkDontRepeat.Visibility = Visibility.Collapsed;

                    btnOk.IsEnabled = true;
                    btnOpenAsLocal.IsEnabled = false;
                    lblcmbCount.Text = "Select 'Market Watch' to open this window in   ";
                }
                
            }
            catch (Exception ex)
            {
                // The dialog still shows, in whatever state was reached before the error.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, "AlertMessage.Window_Loaded: Error is:", ex);
            }
        }

        private void btnOpenAsLocal_Click(object sender, RoutedEventArgs e)
        {
            // Reports "Global" whatever the radio buttons show.
            this.OpenWindow = "Global";
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Without DialogResult set, ShowDialog returns false and OpenWindow is left unchanged.
            Close();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
