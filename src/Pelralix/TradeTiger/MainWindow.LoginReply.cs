using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The trading server's answer to the sign-in (LoginNew.SendLoginRequest): GETExchange.ParseData hands the log-in
    /// replies (FO_LoginSubResp, CustomerInformationJava, NewUserInformation) to TradingManager's LoginResponse, which
    /// brings them here; and the end of that session at the log-off.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Takes a log-in reply, on the parser's thread. Its fields are the Name=Value pairs of the trading header layout
        /// (OrderReportHeader): StatusCode 0 grants the log-in, as the stand-in server's LoginResponse does (StatusCode 0,
        /// the user its one client); any other status, or none, refuses it and its Message is shown. A granted reply
        /// sets the session (SessionId, or the one its header gave for a new user), the user's log-in data
        /// (UserInfo.UpdateLoginInfo) and the session flags, then the window's post-log-in steps run (StartSession).
        /// </summary>
        internal void OnLoginReply(string[] data, string sessionId)
        {
            OrderReportHeader reply = new OrderReportHeader(data);
            if (reply.StatusCode == null || reply.StatusCode.Trim() != "0")
            {
                string message = !string.IsNullOrEmpty(reply.Message) ? reply.Message : !string.IsNullOrEmpty(reply.ErrorMessage) ? reply.ErrorMessage : "Log-in refused (status " + reply.StatusCode + ").";
                Dispatcher.BeginInvoke(new Action(() => RefuseLogin(message)));
                return;
            }
            int session;
            if (int.TryParse(sessionId ?? reply.SessionId ?? reply.SessionID, out session))
            {
                Constants.SessionID = session;
            }
            UserInfo.UpdateLoginInfo(data);
            Constants.IsLoggedIn = true;
            Constants.IsTSSessionConnected = true;
            Constants.IsServerReady = true;
            TradeTigerClient.Reference.IsLoggedIn = true;
            Dispatcher.BeginInvoke(new Action(StartSession));
        }

        /// <summary>
        /// The post-log-in steps, on the window's thread: the log-in window is hidden, the ribbon, its home tab and the
        /// home watch list buttons that the start-up keeps off until the log-in are enabled, the log-in button gives way
        /// to the log-off button, the trading and feed heartbeats start with their disconnect counts at zero, and the
        /// trading links of the segments the user may trade are opened (TradingServerExchanges.EnableSegments), the research
        /// data is asked for when research is on (FeedServerExchanges.LoadResearchDataFromDB) and the scrip search list (the
        /// smart search window) opens.
        /// </summary>
        private void StartSession()
        {
            HideLoginwindow();
            SetLDHomeWatchLists(true);
            IsUIEnabled(true);
            EnableHomeTabs(true);
            btnLogIn.IsEnabled = false;
            btnLogOff.IsEnabled = true;
            CounterTSDisconnected = 0;
            CounterFSDisconnected = 0;
            StartHeartBeatTS();
            StartHeartBeatFS();
            TradeTigerClient.Reference.TradingServerExchanges?.EnableSegments(TradeTigerClient.Reference.FeedServerExchanges);
            if (Global.UserSettings.Reference.EnableResearch)
            {
                TradeTigerClient.Reference.FeedServerExchanges.LoadResearchDataFromDB();
            }
            OpenScripComboLbxList(this, null);
        }

        /// <summary>
        /// A refused log-in, on the window's thread: its message goes on the message board and over the log-in window,
        /// which stays open; the user stays logged out and the log-in button is enabled again.
        /// </summary>
        private void RefuseLogin(string message)
        {
            MessageBoard.InsertInOrderConfirmationBoard(message, Constants.DisConnectRedCOLOR);
            if (LoginWindow != null && LoginWindow.IsVisible)
            {
                System.Windows.MessageBox.Show(LoginWindow, message, Constants.AppTitle);
            }
            btnLogIn.IsEnabled = true;
        }

        /// <summary>
        /// Ends the signed-in session at the log-off: the session flags are cleared and the client gives up its
        /// session (TradeTigerClient.ResetSession).
        /// </summary>
        private void EndSession()
        {
            Constants.IsLoggedIn = false;
            Constants.IsTSSessionConnected = false;
            Constants.IsServerReady = false;
            TradeTigerClient.Reference.ResetSession();
        }
    }
}
