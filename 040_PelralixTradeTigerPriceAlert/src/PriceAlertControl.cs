using System.Windows.Controls;

namespace Pelralix.TradeTiger.PriceAlert
{
    /// <summary>
    /// The price alert screen the client opens in a tool window (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class PriceAlertControl : UserControl
    {
    }
}
