/*
 * Builds the market-watch grid's row style from the saved text and colour settings, and applies
 * the saved column layout to the grid. It also reacts to the grid's column events and to item-list
 * changes, passing them on to the snapshot-to-Excel list when one is set. The handlers share two
 * fields, oSnapToExcel and K. SetColumnVisibility sets K to true for its whole run, so the
 * visibility handler skips its column check while the columns are being reset. Its finally block
 * then runs that check once.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace Pelralix.TradeTiger.MarketWatch
{
  public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
  {
    /// <summary>
    /// The style is based on grdView.RowStyle, so that style's setters are inherited and the
    /// setters added here take precedence over them. Any exception is reported, and the caller gets
    /// null instead of a style.
    /// </summary>
    private Style CreateRowStyle()
    {
      try
      {
        Style style = null;
        style = new Style(typeof (RowControl), this.grdView.RowStyle);
        Setter backgroundSetter = new Setter();
        backgroundSetter.Property = Border.BackgroundProperty;
        // Each channel of the saved colour is copied into a WPF colour, so alpha carries over too;
        // for example A=128, R=255, G=0, B=0 gives a half-transparent red brush.
        backgroundSetter.Value = new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.BackgroundColor.A, MKTSettings.Reference.BackgroundColor.R, MKTSettings.Reference.BackgroundColor.G, MKTSettings.Reference.BackgroundColor.B));
        style.Setters.Add(backgroundSetter);
        Setter foregroundSetter = new Setter();
        foregroundSetter.Property = TextBlock.ForegroundProperty;
        foregroundSetter.Value = new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.TextColor.A, MKTSettings.Reference.TextColor.R, MKTSettings.Reference.TextColor.G, MKTSettings.Reference.TextColor.B));
        style.Setters.Add(foregroundSetter);
        Setter fontSizeSetter = new Setter();
        fontSizeSetter.Property = TextElement.FontSizeProperty;
        // The font size comes from textFontSize, not from the saved font, so the font object's own size is
        // never used here.
        fontSizeSetter.Value = (double) this.textFontSize;
        style.Setters.Add(fontSizeSetter);
        Setter fontFamilySetter = new Setter();
        fontFamilySetter.Property = TextElement.FontFamilyProperty;
        fontFamilySetter.Value = new FontFamily(MKTSettings.Reference.TextFont.Name);
        style.Setters.Add(fontFamilySetter);
        // These branches set weight and style together: Bold alone gives Bold weight and Normal
        // style, and Italic alone gives Italic style and Normal weight. When the font is neither
        // bold nor italic, Normal weight is added only if Style equals Regular, so a font that is
        // only underlined or struck out adds no weight or style setter and keeps the based-on
        // values.
        if (MKTSettings.Reference.TextFont.Bold)
        {
          Setter boldSetter = new Setter();
          boldSetter.Property = TextElement.FontWeightProperty;
          boldSetter.Value = FontWeights.Bold;
          style.Setters.Add(boldSetter);
          if (MKTSettings.Reference.TextFont.Italic)
          {
            Setter italicSetter = new Setter();
            italicSetter.Property = TextElement.FontStyleProperty;
            italicSetter.Value = FontStyles.Italic;
            style.Setters.Add(italicSetter);
          }
          else
          {
            Setter normalStyleSetter = new Setter();
            normalStyleSetter.Property = TextElement.FontStyleProperty;
            normalStyleSetter.Value = FontStyles.Normal;
            style.Setters.Add(normalStyleSetter);
          }
        }
        else if (MKTSettings.Reference.TextFont.Italic)
        {
          Setter italicSetter = new Setter();
          italicSetter.Property = TextElement.FontStyleProperty;
          italicSetter.Value = FontStyles.Italic;
          style.Setters.Add(italicSetter);
          if (MKTSettings.Reference.TextFont.Bold)
          {
            Setter boldSetter = new Setter();
            boldSetter.Property = TextElement.FontWeightProperty;
            boldSetter.Value = FontWeights.Bold;
            style.Setters.Add(boldSetter);
          }
          else
          {
            Setter normalWeightSetter = new Setter();
            normalWeightSetter.Property = TextElement.FontWeightProperty;
            normalWeightSetter.Value = FontWeights.Normal;
            style.Setters.Add(normalWeightSetter);
          }
        }
        else if (MKTSettings.Reference.TextFont.Style == System.Drawing.FontStyle.Regular)
        {
          Setter normalWeightSetter = new Setter();
          normalWeightSetter.Property = TextElement.FontWeightProperty;
          normalWeightSetter.Value = FontWeights.Normal;
          style.Setters.Add(normalWeightSetter);
        }
        // With neither strikeout nor underline, TextDecorations is set to null so that the row
        // shows no decoration even if the based-on style sets one.
        if (MKTSettings.Reference.TextFont.Strikeout)
        {
          Setter strikeoutSetter = new Setter();
          strikeoutSetter.Property = TextBlock.TextDecorationsProperty;
          strikeoutSetter.Value = TextDecorations.Strikethrough;
          style.Setters.Add(strikeoutSetter);
          if (MKTSettings.Reference.TextFont.Underline)
          {
            Setter underlineSetter = new Setter();
            underlineSetter.Property = TextBlock.TextDecorationsProperty;
            underlineSetter.Value = TextDecorations.Underline;
            style.Setters.Add(underlineSetter);
          }
        }
        else if (MKTSettings.Reference.TextFont.Underline)
        {
          Setter underlineSetter = new Setter();
          underlineSetter.Property = TextBlock.TextDecorationsProperty;
          underlineSetter.Value = TextDecorations.Underline;
          style.Setters.Add(underlineSetter);
          if (MKTSettings.Reference.TextFont.Strikeout)
          {
            Setter strikeoutSetter = new Setter();
            strikeoutSetter.Property = TextBlock.TextDecorationsProperty;
            strikeoutSetter.Value = TextDecorations.Strikethrough;
            style.Setters.Add(strikeoutSetter);
          }
        }
        else
        {
          Setter noDecorationSetter = new Setter();
          noDecorationSetter.Property = TextBlock.TextDecorationsProperty;
          noDecorationSetter.Value = null;
          style.Setters.Add(noDecorationSetter);
        }
        return style;
      }
      catch (Exception ex)
      {
        // The report is the CallEnded text followed by the exception's string.
        GeneralEvents.Reference.PopulateException(this, StringEnum.GetStringValue(ExceptionENUM.CallEnded) + ex);
        return null;
      }
    }

    /// <summary>
    /// Assigning null only clears the field. Assigning a list also stamps its ActualTimeSnapToExcel
    /// with Constants.ExchangeTime.
    /// </summary>
    public SnapToExcelList SnapToExcel
    {
      get
      {
        return this.oSnapToExcel;
      }
      set
      {
        this.oSnapToExcel = value;
        if (value == null)
          return;
        this.oSnapToExcel.ActualTimeSnapToExcel = Constants.ExchangeTime;
      }
    }

    /// <summary>
    /// OnPropertyChanged(true) is always raised first. The column check then runs only when a
    /// snapshot list exists and K is false. SetColumnVisibility holds K true, which stops this
    /// check from running during its bulk update.
    /// </summary>
    private void View_VisibleColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        this.OnPropertyChanged(true);
        if (this.oSnapToExcel == null)
          return;
        if (this.K)
          return;
        this.oSnapToExcel.CheckForColumnUpdates();
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.PopulateException(this, ex.ToString());
      }
    }

    /// <summary>
    /// Sort-order, width and index changes only raise the property-change notification and leave
    /// the snapshot list alone.
    /// </summary>
    private void View_SortOrderColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        this.OnPropertyChanged(true);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.PopulateException(this, ex.ToString());
      }
    }

    private void View_ActualWidthColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        this.OnPropertyChanged(true);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.PopulateException(this, ex.ToString());
      }
    }

    private void View_VisibleIndexColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        this.OnPropertyChanged(true);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.PopulateException(this, ex.ToString());
      }
    }

    /// <summary>
    /// The change is forwarded together with the current ScripCode. Without a snapshot list, the
    /// change is ignored.
    /// </summary>
    private void marketWatchItems_ListChanged(object sender, ListChangedEventArgs e)
    {
      if (this.oSnapToExcel == null)
        return;
      this.oSnapToExcel.marketWatchItems_ListChanged(e, this.ScripCode);
    }

    /// <summary>
    /// Every column is first hidden with VisibleIndex -1, and then the symbol column is made
    /// visible. Its index stays -1 unless the settings list places it. Visible entries get
    /// consecutive indexes starting at 1 in settings order: [A shown, B hidden, C shown] gives A=1
    /// and C=2, and B stays hidden.
    /// </summary>
    public void SetColumnVisibility()
    {
      try
      {
        this.K = true;
        foreach (GridColumn gridColumn in this.gridControl.Columns)
        {
          gridColumn.Visible = false;
          gridColumn.VisibleIndex = -1;
        }
        this.gridControl.Columns[StringEnum.GetStringValue(MktColumnENUM.COL_SYMBOL)].Visible = true;
        int index = 1;
        foreach (MktWatchColumn column in MKTSettings.Reference.MktColumnCollection)
        {
          try
          {
            // Entries are matched by FieldName. If no column matches an entry, that entry changes
            // nothing. If several columns match, only the first is updated.
            GridColumn gridColumn = this.gridControl.Columns.FirstOrDefault<GridColumn>(c => c.FieldName == column.FieldName);
            if (gridColumn != null)
            {
              if (column.IsVisible)
              {
                gridColumn.VisibleIndex = index;
                // ActualWidth is reset to the column's Width each time the layout is applied.
                gridColumn.ActualWidth = gridColumn.Width;
                ++index;
              }
              gridColumn.Visible = column.IsVisible;
            }
            // This check runs once per settings entry and sets the same fixed values every time,
            // overriding what the settings gave those columns. If the settings list is empty, it
            // never runs.
            if (Constants.AppID == Constants.AppIDs.TradeTigerExchanges)
            {
              grdColSector.Visible = false;
              grdColNewsSymbol.Visible = false;
              grdColNewsSymbol.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
              grdColSector.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
              X.Visible = true;
              Y.Visible = true;
              ht.Visible = false;
              ht.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
            }
          }
          catch (Exception ex)
          {
            // A failure on one entry is reported, and the loop goes on with the next entry.
            GeneralEvents.Reference.PopulateException(this, ex.ToString());
          }
        }
        // When LayoutIsFilled is false, EC is hidden and made read-only after the loop, overriding
        // any visibility the settings gave it.
        if (!MKTSettings.LayoutIsFilled)
          { this.EC.Visible = false; this.EC.AllowEditing = DevExpress.Utils.DefaultBoolean.False; }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.PopulateException(this, ex.ToString());
      }
      finally
      {
        // K is cleared even if the update threw. Then a single column check reflects the final
        // layout.
        this.K = false;
        if (this.oSnapToExcel != null)
          this.oSnapToExcel.CheckForColumnUpdates();
      }
    }

    private void grdView_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    public void ScripListLoad()
    {
      this.gf(this);
    }

    public void ScripListSave()
    {
      this.gq(this);
    }
  }
}
