using System.Windows.Controls;

namespace Pelralix.TradeTiger.Indices
{
    /// <summary>
    /// The world indices screen the client opens in a tool window (members as its callers use them).
    /// </summary>
    public partial class WorldIndicesControl : UserControl
    {
    }
}
