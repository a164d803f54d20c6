using System.Windows.Controls;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// The option call generation screen the client opens for a new or an edited call (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class OptionCallGeneration : UserControl
    {
    }
}
