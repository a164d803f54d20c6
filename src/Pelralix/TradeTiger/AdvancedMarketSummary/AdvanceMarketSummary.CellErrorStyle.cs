using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
  public partial class AdvanceMarketSummary : UserControl
  {
    /// <summary>
    /// Builds a style for LightweightCellEditor that sets only the text foreground to the given
    /// brush, despite the parameter name; returns null if building the style throws, so callers
    /// must handle a null style.
    /// </summary>
    private Style CellErrorStyle(Brush backGround)
    {
      try
      {
        System.Windows.Style style = new System.Windows.Style(typeof (LightweightCellEditor));
        SetterBaseCollection setters = style.Setters;
        Setter setter = new Setter();
        setter.Property = TextBlock.ForegroundProperty;
        setter.Value = backGround;
        setters.Add(setter);
        return style;
      }
      catch (Exception)
      {
        return (Style) null;
      }
    }
    }
}
