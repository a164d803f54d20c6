using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The research calls' performance chart the client opens in a tool window (members as its callers use them).
    /// </summary>
    public partial class PerformanceChart : UserControl
    {
    }
}
