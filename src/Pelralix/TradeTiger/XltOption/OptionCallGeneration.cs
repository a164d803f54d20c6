using System.Windows.Controls;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// The option call generation screen the client opens for a new or an edited call (members as its callers use them).
    /// </summary>
    public partial class OptionCallGeneration : UserControl
    {
    }
}
