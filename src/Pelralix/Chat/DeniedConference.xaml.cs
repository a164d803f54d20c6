using System.Windows;
using System.Windows.Controls;

namespace Pelralix.Chat
{
    /// <summary>The reason the user gives for turning down a conference invitation.</summary>
    public partial class DeniedConference : UserControl
    {
        public delegate void onSendHandler(string message);
        public event onSendHandler OnSendClick;

        public DeniedConference()
        {
            InitializeComponent();
        }

        void btnSend_Click(object sender, RoutedEventArgs e) { if (OnSendClick != null) OnSendClick(txtMessage.Text.Trim()); }
    }
}
