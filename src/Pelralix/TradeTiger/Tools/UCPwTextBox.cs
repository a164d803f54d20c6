using System.Windows.Controls;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// A password entry: the typed text stays masked and is read or cleared through Text.
    /// </summary>
    public class UCPwTextBox : UserControl
    {
        private readonly PasswordBox passwordBox = new PasswordBox();

        public UCPwTextBox()
        {
            Content = passwordBox;
        }

        public string Text
        {
            get { return passwordBox.Password; }
            set { passwordBox.Password = value; }
        }

        public new bool Focus()
        {
            return passwordBox.Focus();
        }
    }
}
