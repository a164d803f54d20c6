using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// The greeks settings screen the main window opens in a tool window (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class GreeksSettings : UserControl
    {
    }
}
