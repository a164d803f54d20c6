using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The stock board dashboard the client opens in a tool window (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class UCStockBoard : UserControl
    {
    }
}
