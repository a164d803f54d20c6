using System.Windows;
using Pelralix.TradeTiger.Login;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The main window's instance, which the client and the other screens reach it by.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Main Window Refrance.
        /// </summary>
        internal static MainWindow mainWindow;

        /// <summary>
        /// Main Window Refrance.
        /// </summary>
        public static MainWindow Reference
        {
            get { return mainWindow; }
        }

        private LoginNew io;

        public LoginNew LoginWindow
        {
            get { return io; }
            set { io = value; }
        }

        /// <summary>
        /// Makes the log-in window, which LogIn_Click (and the start's connection paths) then shows.
        /// </summary>
        private void OpenLoginWindow(object sender, RoutedEventArgs e)
        {
            LoginWindow = new LoginNew();
        }
    }
}
