using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// The currency technical research watch the client opens in a tool window (members as its callers use them).
    /// </summary>
    public partial class UCCurrTechnicalWatch : UserControl
    {
    }
}
