using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The research calls' performance chart the client opens in a tool window (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class PerformanceChart : UserControl
    {
    }
}
