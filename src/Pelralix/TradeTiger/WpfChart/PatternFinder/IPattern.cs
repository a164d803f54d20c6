/*
 * Declares the contract for a chart pattern: display text, a calculated index, input and result
 * lists, drawing style settings, and a Find method.
 */
#region NameSpaces
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.WPFChartConstants;
using System.Drawing;
#endregion

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    public interface IPattern
    {
        string Caption { get; set; }
        string ToolTipText { get; set; }
        int CalculatedIndex { get; set; }
        List<GraphDataItem> Data { get; set; }
        List<PatternList> ResultPatternList { get; set; }
        PatternCollection.PatternStyle PatternStyle { get; set; }
        Color Color { get; set; }
       lineStyle LineStyle { get; set; }
        lineWeight LineWeight { get; set; }
        /// <summary>
        /// Find has no parameters or return value, so anything it uses or produces must pass
        /// through other state, such as these properties.
        /// </summary>
        void Find();
    }
}
