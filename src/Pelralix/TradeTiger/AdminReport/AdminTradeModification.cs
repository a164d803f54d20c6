using System.Windows;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The trade modification dialog the admin report creates, owned by the main window.
    /// </summary>
    public class AdminTradeModification : Window
    {
    }
}
