using System.Windows;
using System.Windows.Controls;

namespace Pelralix.Chat
{
    /// <summary>The text of an SMS to the selected contacts.</summary>
    public partial class MobileNo : UserControl
    {
        public delegate void OnOkHandler(string message);
        public delegate void OnCancelHandler();
        public event OnOkHandler OnOkClick;
        public event OnCancelHandler OnCancelClick;

        public MobileNo()
        {
            InitializeComponent();
        }

        void btnOk_Click(object sender, RoutedEventArgs e) { if (OnOkClick != null) OnOkClick(txtMessage.Text.Trim()); }
        void btnCancel_Click(object sender, RoutedEventArgs e) { if (OnCancelClick != null) OnCancelClick(); }
    }
}
