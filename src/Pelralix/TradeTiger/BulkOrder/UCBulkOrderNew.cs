using System.Windows.Controls;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The advance bulk order screen the client opens in a tool window (members as its callers use them).
    /// </summary>
    public partial class UCBulkOrderNew : UserControl
    {
    }
}
