/*
 * Declares a chart tool's style settings: a System.Drawing color plus line style and weight.
 */
using static Pelralix.TradeTiger.Global.WPFChartConstants;
using System.Drawing;

namespace Pelralix.TradeTiger.WpfChart.Tools
{
   public interface IToolStyles
    {
        Color Color { get; set; }
        lineStyle LineStyle { get; set; }
        lineWeight LineWeight { get; set; }
    }
}
