using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Login;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The single instance, its feed exchanges and its trading server link, which the other parts and the
    /// main window reach through it.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// This holds the single instance. The constructor is private, so instances can only be
        /// created from inside this class.
        /// </summary>
        private static TradeTigerClient _oTTClient;
        private FeedServerExchanges _objFeedServerExchange;
        private TradingServer _objTradingServer;

        /// <summary>
        /// Created on first access. Nothing here locks, so the first call should come from one
        /// thread.
        /// </summary>
        public static TradeTigerClient Reference
        {
            get
            {
                if (_oTTClient != null)
                    return _oTTClient;

                return _oTTClient = new TradeTigerClient();
            }
        }
        public FeedServerExchanges FeedServerExchanges
        {
            get { return _objFeedServerExchange; }
            private set { _objFeedServerExchange = value; }
        }
        public TradingServer TradingServer
        {
            get { return _objTradingServer; }
            private set { _objTradingServer = value; }
        }
        /// <summary>
        /// The log-in window, which the main window holds.
        /// </summary>
        public LoginNew LoginWindow
        {
            get { return MainWindow.Reference.LoginWindow; }
        }

        /// <summary>
        /// The login request is sent on a thread-pool thread so the UI thread is not blocked.
        /// </summary>
        public void LoginCallBackThreadPool()
        {
            bool isQueued = ThreadPool.QueueUserWorkItem(new WaitCallback(TradeTigerClient.Reference.LoginRequestCallBack));
        }

        public void LoginRequestCallBack(object obj)
        {
            LoginWindow.SendLoginRequest();
            // The login-clicked flag is cleared only after SendLoginRequest returns. If it throws,
            // the flag stays set.
            Constants.IsLoginClicked = false;
        }
    }
}
