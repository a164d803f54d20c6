using System.Windows;
using System.Windows.Controls;

namespace Pelralix.Chat
{
    /// <summary>Tells the user that a contact turned down the request to be added.</summary>
    public partial class ConatctDenied : UserControl
    {
        public delegate void OnFinishHandler();
        public delegate void OnRaiseErrorHandler(string message);
        public event OnFinishHandler OnFinish;
        public event OnRaiseErrorHandler OnRaiseError;

        public ConatctDenied()
        {
            InitializeComponent();
        }

        public string DeniedID { get { return lblDeniedID.Text; } set { lblDeniedID.Text = value; } }
        public string Message { get { return lblMessage.Text; } set { lblMessage.Text = value; } }

        void btnFinish_Click(object sender, RoutedEventArgs e) { if (OnFinish != null) OnFinish(); }
    }
}
