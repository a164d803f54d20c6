using System.Windows.Controls;

namespace Pelralix.TradeTiger.Indices
{
    /// <summary>
    /// The world indices screen the client opens in a tool window (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class WorldIndicesControl : UserControl
    {
    }
}
