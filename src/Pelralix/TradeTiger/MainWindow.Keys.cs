namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The log lines, balloon texts and lock-button labels of the reconnect and stay-signed-in handlers (MainWindow.ReconnectTradeServer
        /// and the others): each is valued by its own name, as Global's Constants values the names it holds.
        /// </summary>
        internal static class Keys
        {
            internal const string AUTOLOGINREQUESTFAILMSG = "AUTOLOGINREQUESTFAILMSG";
            internal const string CLEARSTAYLOGGEDINBACKUPSFAILMSG = "CLEARSTAYLOGGEDINBACKUPSFAILMSG";
            internal const string LDSERVERFAILMSG = "LDSERVERFAILMSG";
            internal const string LDSERVERFAILRECONNECTMSG = "LDSERVERFAILRECONNECTMSG";
            internal const string LDUNAVAILABLEMSG = "LDUNAVAILABLEMSG";
            internal const string LDUNAVAILABLEORDINARYMODE = "LDUNAVAILABLEORDINARYMODE";
            internal const string LOGGEDINNAME = "LOGGEDINNAME";
            internal const string LOGINWINDOWREQUESTMSG = "LOGINWINDOWREQUESTMSG";
            internal const string RECONNECTLIMITREACHEDMSG = "RECONNECTLIMITREACHEDMSG";
            internal const string STAYLOGGEDINORDINARYMODE = "STAYLOGGEDINORDINARYMODE";
            internal const string STAYSIGNINREQUESTFAILMSG = "STAYSIGNINREQUESTFAILMSG";
            internal const string TERMINALAUTOLOGGINGMESSAGE = "TERMINALAUTOLOGGINGMESSAGE";
            internal const string TERMINALLOCKED = "TERMINALLOCKED";
            internal const string TRADESERVERDISCONNECTEDMSG = "TRADESERVERDISCONNECTEDMSG";
            internal const string TRADESERVERDISCONNECTEDTITLE = "TRADESERVERDISCONNECTEDTITLE";
        }
    }
}
