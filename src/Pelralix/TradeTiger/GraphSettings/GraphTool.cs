/*
 * Lists the chart drawing tools, each member carrying a Description attribute that holds its
 * readable name.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.GraphSettings
{
  public enum GraphTool
  {
    /// <summary>
    /// General is declared first, so it has value zero and is the default for any unset GraphTool.
    /// </summary>
    [Description("General")]
    General,
    [Description("Fibonacci Extension")]
    FibonacciExtension,
    [Description("Trend Line")]
    TrendLine,
    [Description("Symbol")]
    Symbol,
    [Description("Text")]
    Text,
    [Description("Horizontal Line")]
    HorizontalLine,
    [Description("Vertical Line")]
    VerticalLine,
    [Description("Retracement")]
    Retracement,
  }
}
