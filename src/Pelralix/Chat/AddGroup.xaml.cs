using System.Windows;
using System.Windows.Controls;

namespace Pelralix.Chat
{
    /// <summary>The name of a new group of one service, or the new name of a group.</summary>
    public partial class AddGroup : UserControl
    {
        public delegate void OnAddHandler(string im, string groupName);
        public delegate void OnCloseHandler();
        public event OnAddHandler OnAddClick;
        public event OnCloseHandler OnClose;

        public AddGroup()
        {
            InitializeComponent();
        }

        public string ServiceShortName { get; set; }
        public string ServiceName { set { lblService.Text = value; } }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (txtGroupName.Text.Trim().Length == 0) { txtGroupName.Focus(); return; }
            if (OnAddClick != null) OnAddClick(ServiceShortName, txtGroupName.Text.Trim());
        }

        void btnCancel_Click(object sender, RoutedEventArgs e) { if (OnClose != null) OnClose(); }
    }
}
