using System.Windows;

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
    }
}
