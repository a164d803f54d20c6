/*
 * Lets the user edit proxy settings in a window and keeps them in one shared ProxyData instance,
 * which is saved to and loaded from a binary file in the all-users folder. DeserializeProxyData
 * reads that file, allows only ProxyData to be bound, and copies the result into
 * ProxyData.Reference. The window binds to the same instance, but it fills the password box only
 * once, in its constructor. The file must therefore be read before the window is built for the
 * saved password to appear. On OK the window checks the fields required by the chosen mode, writes
 * the inputs into the shared instance and overwrites the file. ProxyData keeps the password only
 * in the form produced by CXceed.ProtectForUser.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.PingUtility
{
    /// <summary>
    /// Provides the window for editing the proxy settings
    /// </summary>
    public partial class ProxyWindow : Window
    {
        public ProxyWindow()
        {
            InitializeComponent();
            // Bindings resolve against the shared instance itself, not a copy.
            this.DataContext = ProxyData.Reference;

            // PasswordBox.Password is not a dependency property and cannot be bound, so the
            // password is copied in by hand. The getter returns the unprotected value.
            txtProxyPwd.Password = ProxyData.Reference.Kadavusol;

            // Focus goes to the first field the chosen mode still lacks: the user name for the
            // default proxy, the address for a custom one. Otherwise no field is focused here.
            if ((ProxyData.Reference.IsDefaultProxy == true) && (string.IsNullOrEmpty(ProxyData.Reference.UserName)))
            {
                txtProxyUName.Focus();
            }
            else if ((ProxyData.Reference.IsCustomProxy == true) && (string.IsNullOrEmpty(ProxyData.Reference.ProxyAddress)))
            {
                this.txtProxyAdd.Focus();
            }
            // Attached to KeyDown despite the handler's name, so it runs as the event bubbles up
            // from the focused control.
            KeyDown += new System.Windows.Input.KeyEventHandler(ProxyWindow_PreviewKeyDown);
        }

        void ProxyWindow_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }

            // Every key that reaches the window is marked handled, not only Escape.
            e.Handled = true;
        }

        /// <summary>
        /// Desrialize the data from the file and assigns to the static instance
        /// </summary>
        /// <returns></returns>
        public static ProxyData DeserializeProxyData()
        {
            try
            {
                // A missing file is not an error; the shared instance keeps its current values.
                if (File.Exists(Constants.AllUsersPath + CommonResource.GetConstValue(CommonID.PROXY_FILE_NAME)))
                {
                    // Deserialize the data
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder rejects any type name other than ProxyData's. A file naming other
                    // types therefore fails with a SerializationException, which the catch logs.
                    formatter.Binder = new ProxyDataBinder();
                    using (FileStream stream = new FileStream(Constants.AllUsersPath + CommonResource.GetConstValue(CommonID.PROXY_FILE_NAME), FileMode.Open))
                    {
                        // Deserialize builds a separate object without running the private
                        // constructor. UpdateSettings copies its values into the shared instance,
                        // so existing bindings and references keep working and receive change
                        // notifications.
                        ProxyData.Reference.UpdateSettings(formatter.Deserialize(stream) as ProxyData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged rather than thrown, and the method still returns the
                // shared instance.
                GeneralEvents.Reference.RaiseMessageLog(LogFileTypes.Exception, null, CommonResource.GetConstValue(CommonID.EXCEPTION_FORMAT) + ex.Message + CommonResource.GetConstValue(CommonID.STACK_TRACE_MSG) + ex.StackTrace);
            }

            // The same shared instance is returned whether or not the file was read.
            return ProxyData.Reference;
        }

        /// <summary>
        /// autofills proxy address, port from system proxy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProxyFill_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reads the system's default proxy settings. Only the host and port of its address
                // are used.
                System.Net.WebProxy systemProxy = WebProxy.GetDefaultProxy();

                // When no proxy address is configured, the address, port and user name fields are
                // cleared. The password box is left as it is.
                if ((systemProxy != null) && ((systemProxy as WebProxy).Address != null))
                {
                    txtProxyAdd.Text = (systemProxy as WebProxy).Address.Host;
                    txtProxyPort.Text = (systemProxy as WebProxy).Address.Port.ToString();
                }
                else
                {
                    txtProxyAdd.Text = string.Empty;
                    txtProxyPort.Text = string.Empty;
                    txtProxyUName.Text = string.Empty;
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.RaiseMessageLog(LogFileTypes.Exception, this, CommonResource.GetConstValue(CommonID.PROXY_IE_FETCH_MSG) + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves the proxy details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String sMessage = string.Empty;
                int PPort;

                // An empty or non-numeric port leaves PPort at 0. That 0 is what gets saved in
                // default mode, because the port is only checked in custom mode.
                Int32.TryParse(txtProxyPort.Text, out PPort);

                // Default mode needs no address or port. Only the credentials are checked, and
                // only when authentication is ticked.
                if (rbDefaultProxy.IsChecked == true)
                {
                    if (chkAuthReq.IsChecked == true)
                    {
                        if (string.IsNullOrEmpty(txtProxyPwd.Password) || string.IsNullOrEmpty(txtProxyUName.Text))
                        {
                            // Only one problem is reported in this mode: the user name if it is
                            // empty, otherwise the password.
                            if (string.IsNullOrEmpty(txtProxyUName.Text))
                            {
                                sMessage = CommonResource.GetConstValue(CommonID.PROXY_UNAME_LABE_MSG); ;
                                txtProxyUName.Focus();
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(sMessage))
                                {
                                    sMessage = CommonResource.GetConstValue(CommonID.PROXY_PPWORD_LABE_MSG);
                                }
                                else
                                {
                                    sMessage = sMessage + CommonResource.GetConstValue(CommonID.PROXY_PASSWORD_AND_MSG);
                                }

                                txtProxyPwd.Focus();
                            }

                            // The warning is modal and its result is not used. After it the method
                            // returns, so nothing is saved.
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(CommonResource.GetConstValue(CommonID.PROXY_SAVE_MSG_TITLE) + sMessage, CommonResource.GetConstValue(CommonID.PROXY_WARN_TEXT), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                            sMessage = string.Empty;

                            return;
                        }
                    }
                }

                // First custom-mode check. It runs when the address is empty, or when the port is
                // empty or fails the REGEX_ALL_NUMBERS pattern.
                if (rbCustomProxy.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(txtProxyPort.Text) || (Regex.IsMatch(txtProxyPort.Text, CommonResource.GetConstValue(CommonID.REGEX_ALL_NUMBERS)) == false) || string.IsNullOrEmpty(txtProxyAdd.Text))
                    {
                        // Address and port problems are exclusive here: with an empty address, a
                        // bad port is not added to the message.
                        if (string.IsNullOrEmpty(txtProxyAdd.Text))
                        {
                            sMessage = CommonResource.GetConstValue(CommonID.PROXY_ADDRESS_LABE_MSG);
                            txtProxyAdd.Focus();
                        }
                        else if ((string.IsNullOrEmpty(txtProxyPort.Text)) || (Regex.IsMatch(txtProxyPort.Text, CommonResource.GetConstValue(CommonID.REGEX_ALL_NUMBERS)) == false))
                        {
                            if (string.IsNullOrEmpty(sMessage))
                            {
                                sMessage = CommonResource.GetConstValue(CommonID.PROXY_PORT_LABLE_MSG);
                            }
                            else
                            {
                                sMessage = sMessage + CommonResource.GetConstValue(CommonID.PROXY_PORT_AND_LABLE_MSG);
                            }
                            txtProxyPort.Focus();
                        }

                        // Credential problems are appended to the same message, so one warning
                        // lists everything found. Each Focus call overrides the previous one, so
                        // the last failing field ends up focused; for example, a bad port with an
                        // empty password focuses the password box.
                        if (chkAuthReq.IsChecked == true)
                        {
                            if (string.IsNullOrEmpty(txtProxyUName.Text))
                            {
                                if (string.IsNullOrEmpty(sMessage))
                                {
                                    sMessage = CommonResource.GetConstValue(CommonID.PROXY_UNAME_LABE_MSG);
                                }
                                else
                                {
                                    sMessage = sMessage + CommonResource.GetConstValue(CommonID.PROXY_UNAME_AND_LABE_MSG);
                                }

                                txtProxyUName.Focus();
                            }

                            if (string.IsNullOrEmpty(txtProxyPwd.Password))
                            {
                                if (string.IsNullOrEmpty(sMessage))
                                {
                                    sMessage = CommonResource.GetConstValue(CommonID.PROXY_PPWORD_LABE_MSG);
                                }
                                else
                                {
                                    sMessage = sMessage + CommonResource.GetConstValue(CommonID.PROXY_PPWORD_AND_LABE_MSG);
                                }

                                txtProxyPwd.Focus();
                            }
                        }

                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(CommonResource.GetConstValue(CommonID.PROXY_SAVE_MSG_TITLE) + sMessage, CommonResource.GetConstValue(CommonID.PROXY_WARN_TEXT), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                        sMessage = string.Empty;

                        return;
                    }
                }

                // Second custom-mode check, reached only when the address and port have passed. It
                // catches missing credentials on their own.
                if (rbCustomProxy.IsChecked == true)
                {
                    if (chkAuthReq.IsChecked == true)
                    {
                        // If authentication is ticked and both fields are empty, the message names
                        // the user name and then appends the password text, and focus ends on the
                        // password box.
                        if (string.IsNullOrEmpty(txtProxyPwd.Password) || string.IsNullOrEmpty(txtProxyUName.Text))
                        {
                            if (string.IsNullOrEmpty(txtProxyUName.Text))
                            {
                                if (string.IsNullOrEmpty(sMessage))
                                {
                                    sMessage = CommonResource.GetConstValue(CommonID.PROXY_UNAME_LABE_MSG);
                                }
                                else
                                {
                                    sMessage = sMessage + CommonResource.GetConstValue(CommonID.PROXY_UNAME_AND_LABE_MSG);
                                }

                                txtProxyUName.Focus();
                            }

                            if (string.IsNullOrEmpty(txtProxyPwd.Password))
                            {
                                if (string.IsNullOrEmpty(sMessage))
                                {
                                    sMessage = CommonResource.GetConstValue(CommonID.PROXY_PPWORD_LABE_MSG);
                                }
                                else
                                {
                                    sMessage = sMessage + CommonResource.GetConstValue(CommonID.PROXY_PPWORD_AND_LABE_MSG);
                                }

                                txtProxyPwd.Focus();
                            }

                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(CommonResource.GetConstValue(CommonID.PROXY_SAVE_MSG_TITLE) + sMessage, CommonResource.GetConstValue(CommonID.PROXY_WARN_TEXT), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                            sMessage = string.Empty;

                            return;
                        }
                    }
                }

                // The shared instance is updated only after every check passes. Both flags come
                // from the radio buttons, and a null IsChecked counts as false.
                ProxyData.Reference.IsDefaultProxy = rbDefaultProxy.IsChecked == true;
                ProxyData.Reference.IsCustomProxy = rbCustomProxy.IsChecked == true;
                ProxyData.Reference.ProxyAddress = txtProxyAdd.Text;
                ProxyData.Reference.ProxyPort = PPort;
                // Assigning through the property stores the protected form of the typed password.
                ProxyData.Reference.Kadavusol = txtProxyPwd.Password;
                ProxyData.Reference.UserName = txtProxyUName.Text;
                ProxyData.Reference.IsAuthentRequired = chkAuthReq.IsChecked == true;

                // serialize object here
                BinaryFormatter formatter = new BinaryFormatter();
                // FileMode.Create overwrites any earlier file. The whole shared instance is
                // written, including the protected password field.
                using (FileStream stream = new FileStream(Constants.AllUsersPath + CommonResource.GetConstValue(CommonID.PROXY_FILE_NAME), FileMode.Create))
                {
                    formatter.Serialize(stream, ProxyData.Reference);
                }

                // The window closes only after a successful write. On failure the window stays
                // open, and the shared instance has already been updated.
                this.Close();
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.RaiseMessageLog(LogFileTypes.Exception, this, exp);
            }
        }

        /// <summary>
        /// Cancels the operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void rbCustomProxy_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Restricts the deserialization of the proxy file to the proxy settings type.
        /// </summary>
        private sealed class ProxyDataBinder : SerializationBinder
        {
            /// <summary>
            /// Only the full type name is compared; the assembly name is ignored.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(ProxyData).FullName)
                {
                    return typeof(ProxyData);
                }

                // Any other type stops deserialization, and the rejected type name becomes the
                // exception message.
                throw new SerializationException(typeName);
            }
        }
    }

    /// <summary>
    /// Stores the defaults for the Windows Proxy Settings.
    /// </summary>
    [Serializable()]
    public class ProxyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The single shared instance. The private constructor means other code cannot create
        /// instances with new, though deserialization still creates temporary ones.
        /// </summary>
        public static readonly ProxyData Reference = new ProxyData();

        /// <summary>
        /// A new instance starts in default-proxy mode with no custom proxy and no authentication.
        /// </summary>
        private bool isDefaultProxy = true, isCustomProxy;
        private string proxyAddress;
        private int proxyPort;
        private bool isAuthentRequired;
        private string userName;
        /// <summary>
        /// Holds the value returned by CXceed.ProtectForUser, never the typed text, and this form
        /// is what gets serialized.
        /// </summary>
        private string kadavusol;

        private ProxyData()
        {
        }

        /// <summary>
        /// Method is used to update the proxy setting details.
        /// </summary>
        /// <param name="prxyData"></param>
        public void UpdateSettings(ProxyData prxyData)
        {
            // Each value is copied through the property setter, so every property raises
            // PropertyChanged and bound controls refresh.
            this.IsDefaultProxy = prxyData.IsDefaultProxy;
            this.IsCustomProxy = prxyData.IsCustomProxy;
            this.ProxyAddress = prxyData.ProxyAddress;
            this.ProxyPort = prxyData.ProxyPort;
            this.IsAuthentRequired = prxyData.IsAuthentRequired;
            this.UserName = prxyData.UserName;
            // Reading the source property unprotects the value and the setter protects it again,
            // so the stored form is regenerated rather than copied.
            this.Kadavusol = prxyData.Kadavusol;
        }

        public bool IsDefaultProxy
        {
            get { return this.isDefaultProxy; }
            set
            {
                this.isDefaultProxy = value;
                // The notification names come from CommonResource, and a WPF binding refreshes
                // only when the raised name matches its property path.
                OnPropertyChanged(CommonResource.GetConstValue(CommonID.PROXY_ISDEFAULTPROXY_VALUE));
            }
        }

        public bool IsCustomProxy
        {
            get { return this.isCustomProxy; }
            set
            {
                this.isCustomProxy = value;
                OnPropertyChanged(CommonResource.GetConstValue(CommonID.PROXY_ISCUSTOMPROXY_VALUE));
            }
        }

        public string ProxyAddress
        {
            get { return this.proxyAddress; }
            set
            {
                this.proxyAddress = value;
                OnPropertyChanged("ProxyAddress");
            }
        }

        public int ProxyPort
        {
            get { return this.proxyPort; }
            set
            {
                this.proxyPort = value;
                OnPropertyChanged(CommonResource.GetConstValue(CommonID.PROXY_PROXYPORT_VALUE));
            }
        }

        public bool IsAuthentRequired
        {
            get { return this.isAuthentRequired; }
            set
            {
                this.isAuthentRequired = value;
                OnPropertyChanged(CommonResource.GetConstValue(CommonID.PROXY_ISAUTHENTREQ_VALUE));
            }
        }

        public string UserName
        {
            get { return this.userName; }
            set
            {
                this.userName = value;
                OnPropertyChanged(CommonResource.GetConstValue(CommonID.PROXY_UNAME_LABE_MSG));
            }
        }

        public string Kadavusol
        {
            // The stored value is unprotected on every read.
            get { return CXceed.UnprotectForUser(this.kadavusol); }
            set
            {
                this.kadavusol = CXceed.ProtectForUser(value);
                OnPropertyChanged(CommonResource.GetConstValue(CommonID.PROXY_KADAVUSOL_VALUE));
            }
        }

        /// <summary>
        /// PropertyChangedEventHandler
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes when the properties are changed.
        /// </summary>
        /// <param name="name"></param>
        private void OnPropertyChanged(String name)
        {
            // Raises nothing when no handler is attached. The event's backing field is excluded
            // from serialization, so handlers are not written to the file and a deserialized copy
            // starts with none.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
