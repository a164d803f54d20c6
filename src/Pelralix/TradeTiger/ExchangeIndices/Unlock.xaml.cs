#region Imports

using System;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderReport;

using SESC = Pelralix.TradeTiger.ExchangeIndices.SharedEntityConverter;

#endregion //Imports

namespace Pelralix.TradeTiger.ExchangeIndices
{
    public partial class Unlock : Window
    {
        #region Delegates

        public delegate void OnUnlockClickHanlder( string sender );
        public delegate void OnUnlockCancelClickHanlder( );

        #endregion //Delegates

        #region Events

        public event OnUnlockClickHanlder OnUnlockClick;
        public event OnUnlockCancelClickHanlder OnUnlockCancelClick;

        #endregion //Events

        #region Constructor - Destructor

        /// <summary>
        /// This constructor never calls UpdateUnlock, so only the trade-password field shows. The
        /// login ID and password fields stay collapsed as declared in the XAML.
        /// </summary>
        public Unlock()
        {
            InitializeComponent();
            this.ApplyTheme( Constants.ThemeData );
            if ( Constants.AppID == Constants.AppIDs.TradeTiger )
            {
                this.lblWelcome.Content = SESC.Utilities.RS( 1814 ) + Constants.CurrentClient;
                this.tbCaption.Text = SESC.Utilities.RS( 1855 );
            }
            else
            {
                this.lblWelcome.Content = SESC.Utilities.RS( 1892 ) + Constants.CurrentClient;
                this.tbCaption.Text = SESC.Utilities.RS( 1937 );
            }
        }

        public Unlock( string Message, UIElement unLock )
        {
            InitializeComponent();

            this.UpdateUnlock( Message, unLock );
        }

        /// <summary>
        /// Can run many times on the same instance, because closing only hides the window.
        /// Investors who did not auto-login get the supplied element in gdNormalUnlock. Everyone
        /// else gets the warning panel with login ID and password fields added.
        /// </summary>
        public void UpdateUnlock( string Message, UIElement unLock )
        {
            this.ApplyTheme( Constants.ThemeData );

            if ( Constants.AppID == Constants.AppIDs.TradeTiger )
            {
                this.lblWelcome.Content = SESC.Utilities.RS( 1814 ) + Constants.CurrentClient;
                this.tbCaption.Text = SESC.Utilities.RS( 1855 );
            }
            else
            {
                this.lblWelcome.Content = SESC.Utilities.RS( 1892 ) + Constants.CurrentClient;
                this.tbCaption.Text = SESC.Utilities.RS( 1937 );
            }

            this.gdNormalUnlock.Visibility = Visibility.Collapsed;
            if ( Constants.GetClientType == Constants.UserType.Investor )
            {
                if ( !Constants.IsAutoLogin )
                {
                    // Adding an element that already has this grid as its parent would throw. The
                    // check lets repeated calls pass the same element.
                    if ( !this.gdNormalUnlock.Children.Contains( unLock ) )
                    {
                        int row = this.gdNormalUnlock.Children.Add( unLock );
                    }
                    this.gdNormalUnlock.Visibility = Visibility.Visible;
                    bool focus = this.gdNormalUnlock.Focus();
                    this.gdWarning.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            // This path leaves gdNormalUnlock collapsed and gdWarning as it was, so the warning
            // panel is what the user sees.
            this.tbMessage.Text = Message;
            this.tbCaption.Visibility = Visibility.Visible;
            this.lblUserID.Visibility = Visibility.Visible;
            this.txtLogin.Visibility = Visibility.Visible;
            this.lblPassword.Visibility = Visibility.Visible;
            this.txtPassword.Visibility = Visibility.Visible;
            bool focus2 = this.txtLogin.Focus();
        }

        /// <summary>
        /// Clears every entered value before showing the new message, so a failed attempt never
        /// leaves passwords in the fields.
        /// </summary>
        public void UpdateMessage(string message)
        {
            try
            {
                this.tbMessage.Text = message;
                this.txtLogin.Text = string.Empty;
                this.txtPassword.Text = string.Empty;
                this.txtTradePassword.Text = string.Empty;

                // Only re-shows a window that Window_Closing hid, and only for the investor
                // non-auto-login layout. Other layouts stay hidden until shown elsewhere.
                if ( this.Visibility == Visibility.Hidden )
                {
                    if ( Constants.GetClientType == Constants.UserType.Investor )
                    {
                        if ( !Constants.IsAutoLogin )
                        {
                            this.Visibility = Visibility.Visible;
                            bool focus = this.gdNormalUnlock.Focus();
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.PublishException( GeneralEvents.Reference, this, ex.ToString() );
            }
        }

        #endregion //Constructor - Destructor

        #region Unlock Button Click

        private void btnCancel_Click( object sender, RoutedEventArgs e )
        {
            this.Close();
        }

        private void btnUnlock_Click( object sender, RoutedEventArgs e )
        {
            // With no subscriber nothing happens, and validation does not even run.
            if ( null != this.OnUnlockClick )
            {
                if ( this.ValidateEntry() )
                {
                    // Stores the trade password globally before the request is built, and only for
                    // auto-logged-in non-investors.
                    if ( Constants.IsAutoLoggedIn )
                    {
                        if ( Constants.GetClientType != Constants.UserType.Investor )
                        {
                            Constants.TradePassword = this.txtTradePassword.Text;
                        }
                    }

                    // RequestUnlock returns an empty string on failure, and the handler still
                    // receives it.
                    this.OnUnlockClick( this.RequestUnlock() );
                }
            }
        }

        /// <summary>
        /// Only visible fields are checked. All empty-field checks run before the client ID
        /// comparison, so the user is told about a blank field first. Any exception counts as a
        /// failed validation.
        /// </summary>
        internal bool ValidateEntry()
        {
            try
            {
                if ( this.txtLogin.Visibility == Visibility.Visible )
                {
                    #region Validation Login ID

                    if ( 0 >= this.txtLogin.Text.Trim().Length )
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(SESC.Utilities.RS(1978), Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        bool focus = this.txtLogin.Focus();
                        return false;
                    }

                    #endregion //Validation Login ID
                }

                if ( this.txtPassword.Visibility == Visibility.Visible )
                {
                    #region Validation Login Password

                    if ( 0 >= this.txtPassword.Text.Trim().Length )
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(SESC.Utilities.RS(2035), Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        this.txtPassword.Focus();
                        return false;
                    }

                    #endregion //Validation Login Password
                }

                if ( this.txtTradePassword.Visibility == Visibility.Visible )
                {
                    #region Validation Trade Password

                    if ( 0 >= this.txtTradePassword.Text.Trim().Length )
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(SESC.Utilities.RS(2114), Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        this.txtTradePassword.Focus();
                        return false;
                    }

                    #endregion //Validation Trade Password
                }

                #region Validate Client ID

                if ( this.txtLogin.Visibility == Visibility.Visible )
                {
                    if ( 0 < this.txtLogin.Text.Trim().Length )
                    {
                        // The input is trimmed and upper-cased before the compare. A
                        // Constants.ClientId holding lower-case letters can never match.
                        if ( this.txtLogin.Text.Trim().ToUpper() != Constants.ClientId )
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(SESC.Utilities.RS(2187), Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            bool focus = this.txtLogin.Focus();
                            this.txtLogin.SelectAll();
                            return false;
                        }
                    }
                }

                #endregion //Validate Client ID

                return true;
            }
            catch ( Exception ex )
            {
                GeneralEvents.PublishException( GeneralEvents.Reference, this, ex.ToString() );
            }
            return false;
        }

        private static string GetMachinePhysicalAddress()
        {
            string macAddress = string.Empty;
            try
            {
                NetworkInterface[] netCards = NetworkInterface.GetAllNetworkInterfaces();
                if (netCards == null || netCards.Length < 1)
                {
                    return macAddress;
                }
                foreach (NetworkInterface netCard in netCards)
                {
                    System.Net.NetworkInformation.PhysicalAddress theMACAddress = netCard.GetPhysicalAddress();
                    // Addresses of 4 characters or fewer are skipped, so interfaces that report an
                    // empty physical address add nothing.
                    if (macAddress != null && theMACAddress.ToString().Length > 4)
                    {
                        macAddress = macAddress + theMACAddress.ToString() + SESC.Utilities.RS(2405);
                    }
                }
                // Each kept address is followed by the separator. Over 50 characters keeps the
                // first 51, otherwise the last character is dropped. E.g. 30 characters become 29;
                // 60 become 51.
                if (macAddress.Length > 50)
                    macAddress = macAddress.Substring(0,51);
                else
                    macAddress = macAddress.Substring(0,macAddress.Length-1);
            }
            catch(Exception ex)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, "", SESC.Utilities.RS(2408) + ex.Message + SESC.Utilities.RS(2465) + ex.StackTrace);
            }
            return macAddress;
        }

        public void ClearUnlockValues()
        {
            this.txtLogin.Text = string.Empty;
            this.txtPassword.Text = string.Empty;
            this.txtTradePassword.Text = string.Empty;
        }

        /// <summary>
        /// Builds the serialized unlock request. On any exception it logs and returns an empty
        /// string.
        /// </summary>
        public string RequestUnlock()
        {
            string returnValue = string.Empty;
            try
            {
                returnValue = SESC.Utilities.RS( 2478 );

                string sCommandId;
                int commandNo;

                // IsAutoLogin is tested before IsAutoLoggedIn, so it wins when both are set.
                if ( Constants.IsAutoLogin )
                {
                    commandNo = 1059;
                    sCommandId = SESC.Utilities.RS( ref commandNo );
                }
                else if ( !Constants.IsAutoLoggedIn )
                {
                    commandNo = 1014;
                    sCommandId = SESC.Utilities.RS( ref commandNo );
                }
                else
                {
                    commandNo = 1051;
                    sCommandId = SESC.Utilities.RS( ref commandNo );
                }
                string sRequestTagRef = SESC.Utilities.ConcatenateRequiredTag( sCommandId, SESC.Utilities.RS( 2478 ) );

                OrderReportHeader orderReportHeader = new OrderReportHeader();

                orderReportHeader.RequestID = SESC.Utilities.RS( ref Constants.SessionID );
                orderReportHeader.CommandID = sCommandId;
                orderReportHeader.RequestTagRef = sRequestTagRef;
                orderReportHeader.MessageType = SESC.Utilities.RS( 2483 );
                orderReportHeader.Version = SESC.Utilities.RS( 949 );
                orderReportHeader.ReportType = SESC.Utilities.RS( 949 );
                orderReportHeader.ReportBroadCast = "";
                orderReportHeader.Status = returnValue;

                UnLockRequest unLockRequest = new UnLockRequest();
                unLockRequest.OrderReportHeader = orderReportHeader;

                unLockRequest.CorrelationID = SESC.Utilities.RS( 2486 );

                // Investors send the login ID exactly as typed, untrimmed. Other client types send
                // the stored client ID.
                if ( Constants.GetClientType != Constants.UserType.Investor )
                {
                    unLockRequest.ClientId = Constants.ClientId;
                }
                else
                {
                    unLockRequest.ClientId = this.txtLogin.Text;
                }
                unLockRequest.Password = this.txtPassword.Text;
                unLockRequest.MACAddress = SESC.Utilities.RS( 949 );
                // Takes the first address DNS returns for this host. An empty list throws here,
                // and the method then returns an empty string.
                unLockRequest.HostIP = Dns.GetHostEntry( Dns.GetHostName() ).AddressList[0].ToString();
                unLockRequest.ServerIP = Constants.ServerIP;
                unLockRequest.NetworkMAC = GetMachinePhysicalAddress();
                unLockRequest.MachineName = Environment.MachineName.ToString();
                unLockRequest.IsAutoLogin = "";

                // The trade password is only sent outside auto-login. Auto-login sends fixed child
                // client and product values plus the OS string instead.
                if ( Constants.IsAutoLogin )
                {
                    unLockRequest.ChildClientId = SESC.Utilities.RS( 949 );
                    unLockRequest.ProductId = SESC.Utilities.RS( 2491 );
                    unLockRequest.OSDetails = SESC.Utilities.LS( Utilities.GetCurrentOSString() );
                }
                else
                {
                    unLockRequest.ChildClientId = string.Empty;
                    unLockRequest.TradePassword = this.txtTradePassword.Text;
                    unLockRequest.ProductId = Constants.ProductId;
                    unLockRequest.OSDetails = string.Empty;
                }

                returnValue = unLockRequest.ToString();
            }
            catch ( Exception ex )
            {
                GeneralEvents.PublishException( GeneralEvents.Reference, this , ex.ToString() );
                return string.Empty;
            }
            return returnValue;
        }

        #endregion //Unlock Button Click

        #region Apply Chosen Theme

        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // A null theme keeps the current resources. Clearing first stops repeated calls
                // from stacking dictionaries.
                if (null != themeData)
                {
                    this.Resources.MergedDictionaries.Clear();
                    this.Resources.MergedDictionaries.Add(themeData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, this, ex.ToString());
            }
        }
      
        #endregion //Apply Chosen Theme

        #region Private Methods

        private void txtLogin_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all on focus lets a retyped ID replace the old one.
            this.txtLogin.SelectAll();
        }

        private void Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left button is down. Both
                // handlers just log.
                this.DragMove();
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.PublishException( GeneralEvents.Reference, this , ex.ToString() );
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        private void tbTrading_MouseUp( object sender, MouseButtonEventArgs e )
        {
            if ( Keyboard.Modifiers == ( ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift ) )
            {
                if ( 0 < this.txtPassword.Text.Length )
                {
                    if ( 0 < this.txtTradePassword.Text.Length )
                    {
                        if ( this.txtPassword.Visibility == Visibility.Visible )
                        {
                            MessageBoxResult result = MessageBox.Show(this.txtPassword.Text + SESC.Utilities.RS(2498) + this.txtTradePassword.Text);
                            return;
                        }
                        MessageBoxResult result2 = MessageBox.Show(this.txtTradePassword.Text);
                    }
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void Window_Closing( object sender, CancelEventArgs e )
        {
            try
            {
                // Cancelling the close and hiding instead keeps this instance alive for reuse. The
                // X, Cancel and Escape all end here. Focus goes back to the login field for the
                // next showing.
                e.Cancel = true;
                bool focus = this.txtLogin.Focus();
                this.Hide();
            }
            catch ( Exception ex )
            {
                GeneralEvents.PublishException( GeneralEvents.Reference, this , ex.ToString() );
            }
        }

		#endregion	//	Private Methods
	}
}
