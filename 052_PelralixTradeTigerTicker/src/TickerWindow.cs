using System.Windows;

namespace Pelralix.TradeTiger.Ticker
{
    /// <summary>
    /// The ticker window that the main window opens for one segment and the feed updates (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class TickerWindow : Window
    {
    }
}
