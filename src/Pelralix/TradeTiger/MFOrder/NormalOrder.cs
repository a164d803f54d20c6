using System.Windows.Controls;

namespace Pelralix.TradeTiger.MFOrder
{
    /// <summary>
    /// The mutual fund normal order screen the client keeps as oNormalOrderWindow (members as its callers use them).
    /// </summary>
    public partial class NormalOrder : UserControl
    {
    }
}
