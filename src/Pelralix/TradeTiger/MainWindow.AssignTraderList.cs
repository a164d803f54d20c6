using System.Windows;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The management dashboard's assign-trader list window, closed with the dashboard's Escape; nothing in the
        /// program opens one, so it stays null.
        /// </summary>
        internal Window CAassignTraderList;
    }
}
