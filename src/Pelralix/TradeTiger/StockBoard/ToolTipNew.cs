using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The tool tip the chart canvas shows over its points; hidden until a point is hovered.</summary>
    public class ToolTipNew : ToolTip
    {
    }
}
