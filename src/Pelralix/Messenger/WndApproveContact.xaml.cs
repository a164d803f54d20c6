using System;
using System.Windows;
using Pelralix.Chat;
using Pelralix.TradeTiger.Global;
using FriendShipType = Pelralix.AllInOneMessenger.Constants.FriendShipType;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Someone (RequestID) asks to add the user as a contact: the answer goes back through the
    /// house messenger for "sski", through the outside service otherwise.
    /// </summary>
    public partial class WndApproveContact : Window
    {
        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;

        public WndApproveContact()
        {
            InitializeComponent();
        }

        public string IMCode { get; set; }
        public string LoginName { get; set; }
        public string RequestID { get; set; }
        public string Description { get; set; }
        public string OnlineStatus { get; set; }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblRequest.Text = RequestID + " wants to add you (" + LoginName + ") to their contact list.";
            lblDescription.Text = Description;
        }

        void Answer(bool accept)
        {
            try
            {
                Messenger owner = (Messenger)Owner;
                if (string.Equals(IMCode, "sski", StringComparison.OrdinalIgnoreCase))
                {
                    MessengerConfirmFriend answer = new MessengerConfirmFriend
                    {
                        Header = MessengerRequest.CreateHeader(((int)Constants.TradeRequestTranCode.ABOUT_TO_CONFIRM_FRIEND).ToString()),
                        LoginId = UserInfo.LoginID, FriendId = RequestID, Accepted = accept ? "Y" : "R"
                    };
                    owner.SendApproveReq(answer.ToString());
                }
                else
                    owner.msgrProc.AddFriend(Pelralix.AllInOneMessenger.Utility.GetIM(IMCode), LoginName, RequestID, accept ? FriendShipType.Accepted : FriendShipType.Remove, "", "");
                Close();
            }
            catch (Exception ex)
            {
                if (OnRaiseError != null) OnRaiseError("WndApproveContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        void btnAccept_Click(object sender, RoutedEventArgs e) { Answer(true); }
        void btnDeny_Click(object sender, RoutedEventArgs e) { Answer(false); }
    }
}
