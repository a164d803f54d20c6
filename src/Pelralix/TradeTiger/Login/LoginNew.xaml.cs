using System;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Login
{
    /// <summary>
    /// The log-in window: the log-in button hands the sign-in to TradeTigerClient's pool thread, which calls
    /// SendLoginRequest; the server's answer decides the log-in.
    /// </summary>
    public partial class LoginNew : Window
    {
        public LoginNew()
        {
            InitializeComponent();
        }

        /// <summary>Whether the server is picked without the user (set where a list of servers is at hand).</summary>
        public bool IsAutoServerSelection { get; set; }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            Constants.IsLoginClicked = true;
            TradeTigerClient.Reference.LoginCallBackThreadPool();
        }

        /// <summary>
        /// Sends the sign-in request (code LoginNew) of the user ID and password typed on the trade link, then the same
        /// sign-in on the feed link (FeedRequest.Signin), as the stay-signed-in log-in sends both; called off the UI thread.
        /// </summary>
        public void SendLoginRequest()
        {
            LoginRequestNew request = null;
            Dispatcher.Invoke(new Action(() =>
            {
                var header = new OrderReportHeader { PasswordChangeFlag = ((int)Constants.TradeRequestTranCode.LoginNew).ToString() };
                request = new LoginRequestNew
                {
                    SessionManager = header,
                    UserID = txtUserID.Text.Trim(),
                    LoginPassword = txtPassword.Password,
                    LocalIPAddress = Constants.ClientIP,
                    AppVersionNo = Convert.ToString(Constants.tradetigerVersion),
                    RequestTime = DateTime.Now.ToString()
                };
                request.ClientCode = request.DefaultClientCode;
            }));
            Constants.LoginID = request.UserID;
            MainWindow.Reference.ConnectClient(Constants.TradeRequest.SignIn, request.ToString());
            MainWindow.Reference.ConnectClient(Constants.FeedRequest.Signin, request.ToString());
        }
    }
}
