using System;
using System.Windows;
using Pelralix.Chat;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Messenger
{
    /// <summary>
    /// A conference invitation: joining answers Y and opens the conference with the inviter;
    /// declining asks for a reason and answers N with it.
    /// </summary>
    public partial class WndConfirmConference : Window
    {
        public delegate void OnJoinHandler(string conferenceId, string contacttoadd);
        public delegate void OnSendReqHandler(string request);
        public delegate void OnRaiseErrorHandler(string message);
        public event OnJoinHandler OnJoinClick;
        public event OnSendReqHandler OnSendReq;
        public event OnRaiseErrorHandler OnRaiseError;

        string from;

        public WndConfirmConference()
        {
            InitializeComponent();
            confirmConference1.OnAcceptDenied += confirmConference1_OnAcceptDenied;
            confirmConference1.OnRaiseError += RaiseError;
        }

        public string ConfID { get; set; }
        /// <summary>The reason given for declining.</summary>
        public string Message { get; set; }
        public string SetFrom { set { from = value; confirmConference1.txtFrom.Text = value; } }
        public string SetTo { set { confirmConference1.txtTo.Text = value; } }
        public string SetMessage { set { confirmConference1.txtMessage.Text = value; } }

        void RaiseError(string message)
        {
            if (OnRaiseError != null) OnRaiseError(message);
        }

        void confirmConference1_OnAcceptDenied(string confStatus)
        {
            try
            {
                if (confStatus != "Y")
                {
                    new WndDeniedConference { Owner = this }.ShowDialog();
                }
                MessengerConfAcceptDenied answer = new MessengerConfAcceptDenied
                {
                    Header = MessengerRequest.CreateHeader(((int)Constants.TradeRequestTranCode.ABOUT_TO_INVITE_CONFERENCE_ACCEPT_DENIED).ToString()),
                    ToLoginId = from, FromLoginId = UserInfo.LoginID, ConfID = ConfID, Option = confStatus,
                    Msg = confStatus == "Y" ? UserInfo.LoginID + " joined the conference" : Message ?? UserInfo.LoginID + " declined the invitation"
                };
                if (OnSendReq != null) OnSendReq(answer.ToString());
                if (confStatus == "Y" && OnJoinClick != null) OnJoinClick(ConfID, from);
                Close();
            }
            catch (Exception ex)
            {
                RaiseError("WndConfirmConference: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
