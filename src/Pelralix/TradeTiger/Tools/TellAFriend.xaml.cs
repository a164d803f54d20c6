/*
 * Collects friend e-mail addresses typed into a rich text box, checks them, and asks a mail
 * service to send them a product message on behalf of the current customer. The customer name and
 * sender address come from the constructor or, when empty, from the logged-in user's info, and are
 * stored in fields so later sends reuse them. Before sending, proxy settings are taken from the
 * per-user Internet settings in the registry or from a custom proxy, and the user may be prompted
 * with ProxyWindow for credentials. Service faults are logged and reported in a message box, and a
 * successful send closes the window and writes a UAT record.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Microsoft.Win32;
using System.ServiceModel;
using System.Windows.Controls;
using Pelralix.TradeTiger.PingUtility;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Linq;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for TellAFriend.xaml
    /// </summary>
    public partial class TellAFriend : Window
    {
        #region Member Variables

        ProxyWindow proxy;
        string emailId;
        string customerName;

        #endregion Member Variables

        public TellAFriend()
        {
            InitializeComponent();
            // Pastes into the recipient box go through OnPaste, which blocks anything that cannot
            // be read as text.
            rchtxtReceipient.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(OnPaste));
            // Swaps the TellAFriendInstructions token in the XAML text for the product name.
            lblInstructions.Text = lblInstructions.Text.Replace(StringResources.TellAFriendInstructions, Global.Constants.ProductName);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the paste handler and instructions are set
        /// first; a null or empty argument is resolved from user info at send time.
        /// </summary>
        public TellAFriend(string customerName, string emailId)
            : this()
        {
            this.emailId = emailId;
            this.customerName = customerName;
        }

        /// <summary>
        /// Handle copy paste event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // autoConvert is true, so any format convertible to text is accepted; other data is
            // cancelled and marked handled.
            bool isText = e.SourceDataObject.GetDataPresent(DataFormats.Text, true);

            // Check if the data being pasted can be converted to text
            if (!isText)
            {
                e.CancelCommand();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Send Mail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTell_Click(object sender, RoutedEventArgs e)
        {
            // Disabled while the send runs; every return path below enables it again.
            btnTell.IsEnabled = false;
            // Takes the whole document as plain text; paragraph breaks come through as line breaks
            // and are stripped next.
            string email = new TextRange(rchtxtReceipient.Document.ContentStart, rchtxtReceipient.Document.ContentEnd).Text;
            email = email.Replace(Global.Constants.Enter, "");
            email = email.Replace("\r", "");
            email = email.Trim();
            if (email.EndsWith(Constants.SemiColonSeprator))
            {
                email = email.Substring(0, (email.Length - 1));
            }
            string[] emails = email.Replace(Constants.WhiteSpace, "").Split(';');
            foreach (string em in emails)
            {
                // Any entry holding more than one '@' rejects the whole list with COR659.
                if (em.Count(m => (m == '@')) > 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR659, Global.Utility.GetMessagingSystemsResources(),
                                                  CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    btnTell.IsEnabled = true;
                    return;
                }
            }
            if (emails.Count() != emails.Distinct().Count())
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR660, Global.Utility.GetMessagingSystemsResources(),
                                                   CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                btnTell.IsEnabled = true;
                return;

            }
            // A blank box gives a single empty entry after the split and shows COR661; empty
            // entries among several others get past this check.
            if (emails.Length == 1)
            {
                if (string.IsNullOrEmpty(emails[0]))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR661, Global.Utility.GetMessagingSystemsResources(),
                                                      CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    btnTell.IsEnabled = true;
                    return;

                }
            }
            // Empty entries are skipped by the check, and one non-matching entry fails the list
            // with COR666.
            if (IsValidEmailAddress(emails))
            {
                MailServiceClient client = null;
                try
                {
                    // Obtained before the name and address checks, so the early returns inside
                    // this try still reach the finally block that closes it.
                    client = Global.Utility.GetMailServiceClient();
                    // Built from the logged-in user's name, client code and trading system ID;
                    // with UserType None there is nobody to send from and COR662 is shown.
                    if (string.IsNullOrEmpty(customerName))
                    {
                        if (Global.UserInfo.UserType != Global.Constants.UserType.None)
                        {
                            customerName = string.Concat(Global.UserInfo.ClientCustName, Constants.WhiteSpace, Global.UserInfo.ClientCode, Constants.WhiteSpace, Global.UserInfo.TradingSystemClientId); //Set Client name
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR662, Global.Utility.GetMessagingSystemsResources(),
                                                      CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            btnTell.IsEnabled = true;
                            return;
                        }
                    }
                    // The sender address needs a logged-in user, an EmailID key in dicUserInfo and
                    // a non-empty Emailid; each of the three failures shows the same COR663.
                    if (string.IsNullOrEmpty(emailId))
                    {
                        if (Global.UserInfo.UserType != Global.Constants.UserType.None)
                        {
                            if (UserInfo.dicUserInfo.ContainsKey(StringResources.EmailID))
                            {
                                if (!string.IsNullOrEmpty(UserInfo.Emailid))
                                {
                                    emailId = UserInfo.Emailid;
                                }
                                else
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR663, Global.Utility.GetMessagingSystemsResources(),
                                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    btnTell.IsEnabled = true;
                                    return;
                                }
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR663, Global.Utility.GetMessagingSystemsResources(),
                                                   CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                btnTell.IsEnabled = true;
                                return;
                            }
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR663, Global.Utility.GetMessagingSystemsResources(),
                                               CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            btnTell.IsEnabled = true;
                            return;
                        }
                    }

                    //If proxy values are not entered take them from IE.
                    RegistryKey regKey = Registry.CurrentUser;
                    // Reads the per-user Internet settings key named by
                    // InternetSettingRegistryPath.
                    regKey = regKey.OpenSubKey(Constants.InternetSettingRegistryPath);
                    // Used only when the default proxy is selected and a ProxyEnable value exists;
                    // credentials are applied only when that value equals Constants.Axe.
                    if (ProxyData.Reference.IsDefaultProxy && (regKey.GetValue(Constants.ProxyEnable)) != null)
                    {
                        object regKeyValue = regKey.GetValue(Constants.ProxyEnable);
                        if (regKeyValue != null)
                        {
                            if (Convert.ToString(regKeyValue) == Constants.Axe)
                            {
                                // With no user name and no Kadavusol stored, the user is told and
                                // ProxyWindow opens modally; its result is not checked and the
                                // credentials are read from ProxyData afterwards.
                                if (string.IsNullOrEmpty(ProxyData.Reference.UserName) && string.IsNullOrEmpty(ProxyData.Reference.Kadavusol))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR1021, Global.Utility.GetMessagingSystemsResources(),
                                                                             CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                                    proxy = new ProxyWindow();
                                    bool? clickedOK = proxy.ShowDialog();
                                }
                                // Sets credentials on the process-wide default proxy, which
                                // affects later web requests as well.
                                WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(ProxyData.Reference.UserName, ProxyData.Reference.Kadavusol);
                            }
                        }
                    }
                    else if (ProxyData.Reference.IsCustomProxy)
                    {
                        // The prompt appears only when the address is empty, the port is 0 and
                        // both credentials are empty; any one filled value skips it.
                        if (string.IsNullOrEmpty(ProxyData.Reference.ProxyAddress) && ProxyData.Reference.ProxyPort == 0)
                        {
                            if (string.IsNullOrEmpty(ProxyData.Reference.Kadavusol) && string.IsNullOrEmpty(ProxyData.Reference.UserName))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult cutomResponse = CustomMessageBox.CustomMessageBox.Show(StringResources.COR1021, Global.Utility.GetMessagingSystemsResources(),
                                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                                proxy = new ProxyWindow();
                                bool? clickedOK = proxy.ShowDialog();
                            }
                        }
                        // Replaces the process-wide default proxy with one built from the stored
                        // address, port and credentials.
                        WebProxy wp = new WebProxy(ProxyData.Reference.ProxyAddress, ProxyData.Reference.ProxyPort);
                        wp.Credentials = new NetworkCredential(ProxyData.Reference.UserName, ProxyData.Reference.Kadavusol);
                        WebRequest.DefaultWebProxy = wp;
                    }
                    // Passes the whole split array, including any empty entries, with the resolved
                    // name, sender address and application version.
                    client.SendFeaturesToFriendNew(emails, customerName, emailId, Global.Constants.ApplicationVersion);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR664, Global.Utility.GetMessagingSystemsResources(),
                                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information );
                    btnTell.IsEnabled = true;
                    Global.Utility.CloseMailServiceClient(client);
                    // After the window closes, the recipient text is logged as a UAT record; it is
                    // the string with line breaks removed and trimmed, but still holding its
                    // whitespace.
                    this.Close();
                    Global.UAT.UATTellAFriend UATObj = new Global.UAT.UATTellAFriend();
                    UATObj.MailIDs = email;
                    GlobalLogger.LogUAT(UATObj);
                }
                catch (EndpointNotFoundException ex)
                {
                    // These WCF failures are each logged and reported with the same COR665
                    // message; the window stays open for another try.
                    Global.GeneralEvents.Reference.LogException(this, ex);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR665, Global.Utility.GetMessagingSystemsResources(),
                                                 CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
                catch (CommunicationObjectFaultedException ex)
                {
                    Global.GeneralEvents.Reference.LogException(this, ex);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR665, Global.Utility.GetMessagingSystemsResources(),
                                                               CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
                catch (TimeoutException ex)
                {
                    Global.GeneralEvents.Reference.LogException(this, ex);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR665, Global.Utility.GetMessagingSystemsResources(),
                                                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
                catch (ChannelTerminatedException ex)
                {
                    Global.GeneralEvents.Reference.LogException(this, ex);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR665, Global.Utility.GetMessagingSystemsResources(),
                                                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
                catch (ServerTooBusyException ex)
                {
                    Global.GeneralEvents.Reference.LogException(this, ex);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR665, Global.Utility.GetMessagingSystemsResources(),
                                                               CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
                catch (ProtocolException ex)
                {
                    // ProtocolException dialogs are queued at Normal priority, so they appear
                    // after this handler and its finally block have finished; a message equal to
                    // MsgTooLarge gets COR667 through ShowMessage.
                    if (ex.Message == Constants.MsgTooLarge)
                    {
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(ShowMessage));
                    }
                    else
                    {
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                        {
                            Global.GeneralEvents.Reference.LogException(this, ex);
                            CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR665, Global.Utility.GetMessagingSystemsResources(),
                                                      CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            btnTell.IsEnabled = true;
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Global.GeneralEvents.Reference.LogException(this, ex);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR665, Global.Utility.GetMessagingSystemsResources(),
                                                                 CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
                finally
                {
                    // Runs after every path through the try, including the early returns, so the
                    // button is enabled and the client is closed even on failure.
                    btnTell.IsEnabled = true;
                    Global.Utility.CloseMailServiceClient(client);
                }
            }
            else
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR666, Global.Utility.GetMessagingSystemsResources(),
                                              CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                btnTell.IsEnabled = true;
            }
        }

        /// <summary>
        /// Handle Cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Is valid email address
        /// </summary>
        /// <param name="strIn"></param>
        /// <returns></returns>
        public static bool IsValidEmailAddress(string[] strIn)
        {
            // Returns true for an empty array or one holding only empty entries; otherwise returns
            // false at the first entry that does not match the Characters pattern.
            for (int i = 0; i < strIn.Length; i++)
			{
			    if(!string.IsNullOrEmpty(strIn[i]))
			    {
			        if (!System.Text.RegularExpressions.Regex.IsMatch(strIn[i], Constants.Characters))
                    {
			            return false;
                    }
			    }
			}
            return true;
        }

        /// <summary>
        /// Handle Windows activated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Activated(object sender, EventArgs e)
        {
            var x = FocusManager.GetFocusedElement(this);
        }

        /// <summary>
        /// Handle Window key downs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes the window without sending.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handle proxy Settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hpproxySettings_Click(object sender, RoutedEventArgs e)
        {
            // Opens the proxy dialog modally on demand; the send path reads ProxyData again each
            // time it runs.
            proxy = new ProxyWindow();
            bool? clickedOK = proxy.ShowDialog();
        }

        /// <summary>
        /// Show Message
        /// </summary>
        private void ShowMessage()
        {
            // Reached through the dispatcher when the service rejects the message as too large; it
            // also enables the send button again.
            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(StringResources.COR667, Global.Utility.GetMessagingSystemsResources(),
                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
            btnTell.IsEnabled = true;
        }

        
    }
}
