using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Messenger
{
    /// <summary>
    /// How the messenger reaches its servers: directly or through a proxy, saved in the
    /// messenger connection settings (the password kept compressed).
    /// </summary>
    public partial class WndConnectionPreference : Window
    {
        public WndConnectionPreference()
        {
            InitializeComponent();
        }

        /// <summary>Whether the IM sign-in window opened this one, for the service IM.</summary>
        public bool IsOpenfrom { get; set; }
        public string IM { get; set; }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MessengerConnection connection = MessengerConnection.GetRef();
            rdoProxy.IsChecked = !connection.IsDirectConnect;
            txtServer.Text = connection.ServerName;
            txtPort.Text = connection.Port;
            txtUserID.Text = connection.UserID;
            txtPassword.Password = connection.kadavusol;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            MessengerConnection connection = MessengerConnection.GetRef();
            connection.IsDirectConnect = rdoDirect.IsChecked == true;
            connection.ServerName = txtServer.Text.Trim();
            connection.Port = txtPort.Text.Trim();
            connection.UserID = txtUserID.Text.Trim();
            connection.kadavusol = txtPassword.Password;
            connection.CompressPassword = new CXceed().Compress(txtPassword.Password);
            MessengerConnection.SaveConfiguration();
            DialogResult = true;
        }
    }
}
