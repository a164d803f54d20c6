using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Messages that came while the user was away. Reply hands on the sender of the chosen
    /// message; a double click hands on its tag (the call an order message points at).
    /// </summary>
    public partial class WndOfflineMessages : Window
    {
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnMouseDblClickHandler(string IM, string message);
        public delegate void OnMouseClickHandler(string IM, string loginId);
        public event OnRaiseErrorHandler OnRaiseError;
        public event OnMouseDblClickHandler OnMouseDblClick;
        public event OnMouseClickHandler OnMouseClick;

        public WndOfflineMessages()
        {
            InitializeComponent();
        }

        public List<COfflineMsgs> lstOffmsg { get; set; }
        public string IMCode { get; set; }

        COfflineMsgs Selected { get { return lvwMessages.SelectedItem as COfflineMsgs; } }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lvwMessages.ItemsSource = lstOffmsg;
        }

        void lvwMessages_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Selected != null && OnMouseDblClick != null) OnMouseDblClick(IMCode, Selected.MessageTag);
        }

        void btnReply_Click(object sender, RoutedEventArgs e)
        {
            if (Selected != null && OnMouseClick != null) OnMouseClick(IMCode, Selected.LoginName);
        }

        void btnClose_Click(object sender, RoutedEventArgs e) { Close(); }
    }
}
