using System;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.Chat
{
    /// <summary>
    /// One message to several groups and contacts at once: through the house messenger ("sski")
    /// as OnSendClick, through an outside service as OnSendIMClick.
    /// </summary>
    public partial class SendMessageList : UserControl
    {
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnCloseHandler();
        public delegate void OnSendHandler(string group, string contact, string message);
        public delegate void OnSendasNormalHandler();
        public delegate void OnSendOrderHandler(string message);
        public delegate void OnSendIMHandler(string group, string contact, string message);

        public event OnRaiseErrorHandler OnRaiseError;
        public event OnCloseHandler OnClose;
        public event OnSendHandler OnSendClick;
        public event OnSendasNormalHandler OnNormalMsgSend;
        public event OnSendOrderHandler OnSendOrderMsg;
        public event OnSendIMHandler OnSendIMClick;

        public SendMessageList()
        {
            InitializeComponent();
        }

        public string ContactName { get; set; }
        public string GroupName { get; set; }
        public string IMCode { get; set; }

        public void SendasNormalMsg()
        {
            try
            {
                string message = ChatMessageText.FromDocument(txtMessage.Document);
                if (message.Length == 0) return;
                if (string.Equals(IMCode, "sski", StringComparison.OrdinalIgnoreCase)) { if (OnSendClick != null) OnSendClick(GroupName ?? string.Empty, ContactName ?? string.Empty, message); }
                else if (OnSendIMClick != null) OnSendIMClick(GroupName ?? string.Empty, ContactName ?? string.Empty, message);
            }
            catch (Exception ex)
            {
                if (OnRaiseError != null) OnRaiseError("SendMessageList: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        void btnSend_Click(object sender, RoutedEventArgs e) { SendasNormalMsg(); }
        void btnClose_Click(object sender, RoutedEventArgs e) { if (OnClose != null) OnClose(); }
    }
}
