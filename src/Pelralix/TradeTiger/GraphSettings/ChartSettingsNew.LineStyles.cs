/*
 * Fills the window's selection lists from enum members that carry a DescriptionAttribute, and
 * handles the line style and thickness editors for each chart drawing tool. Each fill method
 * clears a list and adds one ComboBoxItem per described member, with the member's integer value in
 * Uid; some also pick a default selection or collapse related controls. Each style handler calls
 * ChartUIDLL.SavedAttributesFileWritter for its tool type, then maps the selected index to a GDI+
 * DashStyle stored in a per-tool field and in the shared tempDashStyle. Each thickness handler
 * calls ChartUIDLL.SavedAttributesValueChanged, then stores the new value in the shared
 * tempThickness. Every method catches and logs its own exceptions.
 */
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Editors;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Pelralix.TradeTiger.GraphSettings
{
  public partial class ChartSettingsNew : Window
  {
    #region Events

    /// <summary>
    /// Rebuilds ro from Constants.PriceCondition: each member with a Description becomes an item
    /// whose Content is that text and whose Uid is the member's integer value, so parsing Uid
    /// recovers the enum value. Members without a Description are skipped, so an item's index need
    /// not match its enum value: if the member valued 0 had no description, index 0 would hold the
    /// member valued 1.
    /// </summary>
    public void AddEnumCmbPC()
    {
      try
      {
        this.ro.Items.Clear();
        // Enum.GetValues returns members sorted by underlying value, so items appear in ascending
        // numeric order rather than declaration order.
        var enumerator = Enum.GetValues(typeof (Constants.PriceCondition)).GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            var getKey = (Constants.PriceCondition) enumerator.Current;
            var attributes =
              (DescriptionAttribute)
              Attribute.GetCustomAttribute(
                typeof (Constants.PriceCondition).GetField(getKey.ToString()),
                typeof (DescriptionAttribute));
            if (attributes == null) continue;
            var comboBoxItem = new ComboBoxItem {Content = attributes.Description};
            // A member whose value is 3 gets Uid "3".
            comboBoxItem.Uid = Convert.ToString((int) getKey);
            this.ro.Items.Add(comboBoxItem);
          }
        }
        finally
        {
          // This is the release step a foreach loop would perform: dispose only when the
          // enumerator implements IDisposable.
          var disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
        // After Clear the list has no selection, so this makes the first added item the default.
        if (this.ro.SelectedIndex == -1)
          this.ro.SelectedIndex = 0;
      }
      catch (Exception exception)
      {
        // A failure at any member ends the fill at that point and is only logged, so ro keeps the
        // items added before it.
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Fills ro with at most one item: the PriceCondition member whose underlying value is 1, with
    /// Uid "1". If that member has no Description the list is left empty; unlike AddEnumCmbPC, no
    /// selection is set here.
    /// </summary>
    public void AddEnumCmbPCForNoMin()
    {
      try
      {
        ro.Items.Clear();
        // Casting 1 to the enum and calling ToString gives the member name GetField needs; if no
        // member has value 1, ToString gives "1", GetField returns null and the attribute lookup
        // throws, which the catch logs.
        var attributes =
         (DescriptionAttribute)
         Attribute.GetCustomAttribute(
           typeof(Constants.PriceCondition).GetField(
             ((Constants.PriceCondition) 1).ToString()),
           typeof(DescriptionAttribute));
        if (attributes != null)
        {
          var childItem=new ComboBoxItem {Content = attributes.Description};
          childItem.Uid = Convert.ToString((int)1);
          this.ro.Items.Add(childItem);
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Rebuilds rq from Constants.ToolsCondition in the same way AddEnumCmbPC builds ro, then may
    /// collapse rr, ru, rs, rv and rw depending on rq's selection.
    /// </summary>
    public void AddEnumCmbTC()
    {
      try
      {
        this.rq.Items.Clear();
        var enumerator = Enum.GetValues(typeof(Constants.ToolsCondition)).GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            var getKey = (Constants.ToolsCondition)enumerator.Current;
            var attributes =
              (DescriptionAttribute)
              Attribute.GetCustomAttribute(
                typeof(Constants.ToolsCondition).GetField(getKey.ToString()),
                typeof(DescriptionAttribute));
            if (attributes == null) continue;
            var childItem = new ComboBoxItem { Content = attributes.Description };
            childItem.Uid = Convert.ToString((int)getKey);
            this.rq.Items.Add(childItem);
          }
        }
        finally
        {
          var disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
        // This method sets no selection itself, so the five controls are collapsed only when rq's
        // SelectedIndex already reads 0 after the refill.
        if (this.rq.SelectedIndex == 0)
        {
          rr.Visibility = Visibility.Collapsed;
          ru.Visibility = Visibility.Collapsed;
          rs.Visibility = Visibility.Collapsed;
          rv.Visibility = Visibility.Collapsed;
          rw.Visibility = Visibility.Collapsed;
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }
    /// <summary>
    /// Same as AddEnumCmbTC but over Constants.ToolsConditionWithouTouch; when the first entry is
    /// selected it also sets the widths of sw and sx to zero besides collapsing the five controls.
    /// </summary>
    public void AddEnumCmbTCWithouTouch()
    {
      try
      {
        this.rq.Items.Clear();
        var enumerator = Enum.GetValues(typeof(Constants.ToolsConditionWithouTouch)).GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            var getKey = (Constants.ToolsConditionWithouTouch)enumerator.Current;
            var attributes =
              (DescriptionAttribute)
              Attribute.GetCustomAttribute(
                typeof(Constants.ToolsConditionWithouTouch).GetField(getKey.ToString()),
                typeof(DescriptionAttribute));
            if (attributes == null) continue;
            var childItem = new ComboBoxItem { Content = attributes.Description };
            childItem.Uid = Convert.ToString((int)getKey);
            this.rq.Items.Add(childItem);
          }
        }
        finally
        {
          var disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
        if (this.rq.SelectedIndex == 0)
        {
          sw.Width = 0d;
          sx.Width = 0d;
          rr.Visibility = Visibility.Collapsed;
          ru.Visibility = Visibility.Collapsed;
          rs.Visibility = Visibility.Collapsed;
          rv.Visibility = Visibility.Collapsed;
          rw.Visibility = Visibility.Collapsed;
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Assigns Constants.ToolType.BuyZone to ro's SelectedValue, then clears ro, adds one item per
    /// described ZAlertType member, and selects the first item if none is selected.
    /// </summary>
    public void ZAddEnumCmbPC()
    {
      try
      {
        ro.SelectedValue = Constants.ToolType.BuyZone;
        // The Count check only skips Clear on a list that is already empty; the outcome is the
        // same either way.
        if (ro.Items.Count > 0)
          this.ro.Items.Clear();
        var enumerator = Enum.GetValues(typeof (Constants.ZAlertType)).GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            var getKey = (Constants.ZAlertType) enumerator.Current;
            var attributes =
              (DescriptionAttribute)
              Attribute.GetCustomAttribute(
                typeof (Constants.ZAlertType).GetField(getKey.ToString()),
                typeof (DescriptionAttribute));
            if (attributes == null) continue;
            var childItem = new ComboBoxItem {Content = attributes.Description};
            childItem.Uid = Convert.ToString((int) getKey);
            this.ro.Items.Add(childItem);
          }
        }
        finally
        {
          var disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
        if (ro.SelectedIndex == -1)
          ro.SelectedIndex = 0;
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Puts only the ZAlertType member valued 1 into ro with Uid "1"; unlike AddEnumCmbPCForNoMin
    /// it also selects index 0 when nothing is selected.
    /// </summary>
    public void ZAddEnumCmbPCForNoMin()
    {
      try
      {
        this.ro.Items.Clear();
        var attributes =
         (DescriptionAttribute)
         Attribute.GetCustomAttribute(
           typeof(Constants.ZAlertType).GetField(
             ((Constants.ZAlertType)1).ToString()),
           typeof(DescriptionAttribute));
        if (attributes != null)
        {
          var childItem = new ComboBoxItem { Content = attributes.Description };
          childItem.Uid = Convert.ToString((int)1);
          this.ro.Items.Add(childItem);
        }
        if (ro.SelectedIndex == -1)
          ro.SelectedIndex = 0;
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Fills rq with the ZAlertType members, the same enum ZAddEnumCmbPC puts into ro, and selects
    /// the first item when none is selected.
    /// </summary>
    public void ZAddEnumCmbTC()
    {
      try
      {
        this.rq.Items.Clear();
        var enumerator = Enum.GetValues(typeof(Constants.ZAlertType)).GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            var getKey = (Constants.ZAlertType)enumerator.Current;
            var attributes =
              (DescriptionAttribute)
              Attribute.GetCustomAttribute(
                typeof(Constants.ZAlertType).GetField(getKey.ToString()),
                typeof(DescriptionAttribute));
            if (attributes == null) continue;
            var comboBoxItem = new ComboBoxItem { Content = attributes.Description };
            comboBoxItem.Uid = Convert.ToString((int)getKey);
            rq.Items.Add(comboBoxItem);
          }
        }
        finally
        {
          var disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
        if (this.rq.SelectedIndex == -1)
          this.rq.SelectedIndex = 0;
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }
    /// <summary>
    /// Fills rq from Constants.ZAlertTypeWithouTouch; it sets no default selection and changes no
    /// other controls, so rq stays unselected unless something else selects an item.
    /// </summary>
    public void ZAddEnumCmbTCWithouTouch()
    {
      try
      {
        this.rq.Items.Clear();
        var enumerator = Enum.GetValues(typeof(Constants.ZAlertTypeWithouTouch)).GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            var getKey = (Constants.ZAlertTypeWithouTouch)enumerator.Current;
            var attributes =
              (DescriptionAttribute)
              Attribute.GetCustomAttribute(
                typeof(Constants.ZAlertTypeWithouTouch).GetField(getKey.ToString()),
                typeof(DescriptionAttribute));
            if (attributes == null) continue;
            var comboBoxItem = new ComboBoxItem { Content = attributes.Description };
            comboBoxItem.Uid = Convert.ToString((int)getKey);
            rq.Items.Add(comboBoxItem);
          }
        }
        finally
        {
          var disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }

      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Apply Saved Theme to Window
    /// </summary>
    public void ApplyTheme()
    {
      try
      {
        // Each call appends ThemeProvider.Instance to the merged dictionaries again; lookups
        // search merged dictionaries from the last added backwards, so the most recently added one
        // wins.
        this.Resources.MergedDictionaries.Add(ThemeProvider.Instance);
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Handles lj's selection: runs the saved-attributes writer for ResistanceLine, then maps the
    /// index to a DashStyle stored in both O and tempDashStyle: 0 Dash, 1 DashDot, 2 DashDotDot, 3
    /// Dot, and 4 or any other value, including -1 for no selection, Solid. Because the writer runs
    /// before the switch, anything it reads from O or tempDashStyle is still the previous choice.
    /// </summary>
    private void cmbTargetLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesFileWritter(this, Constants.ToolType.ResistanceLine);
        switch (lj.SelectedIndex)
        {
          case 0:
            O = System.Drawing.Drawing2D.DashStyle.Dash;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            break;
          case 1:
            O = System.Drawing.Drawing2D.DashStyle.DashDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            break;
          case 2:
            O = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            break;
          case 3:
            O = System.Drawing.Drawing2D.DashStyle.Dot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            break;
          case 4:
          default:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            O = System.Drawing.Drawing2D.DashStyle.Solid;
            break;
        }

      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Runs SavedAttributesValueChanged for ResistanceLine before converting, so it runs even when
    /// the conversion fails. A null NewValue becomes an empty string, Convert.ToSingle throws
    /// FormatException, the catch logs it and tempThickness keeps its old value.
    /// </summary>
    private void spinTargetLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.ResistanceLine);
        // The value goes through a string and is parsed with the current culture: a NewValue of
        // 2.5 becomes "2.5" and then 2.5f where '.' is the decimal separator.
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Same index-to-DashStyle mapping as the ResistanceLine handler, driven by lp, recorded for
    /// SupportLine and stored in P and the shared tempDashStyle.
    /// </summary>
    private void cmbStopLossLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesFileWritter(this, Constants.ToolType.SupportLine);
        switch (lp.SelectedIndex)
        {
          case 0:
            P = System.Drawing.Drawing2D.DashStyle.Dash;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            break;
          case 1:
            P = System.Drawing.Drawing2D.DashStyle.DashDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            break;
          case 2:
            P = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            break;
          case 3:
            P = System.Drawing.Drawing2D.DashStyle.Dot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            break;
          case 4:
          default:
            P = System.Drawing.Drawing2D.DashStyle.Solid;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            break;
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for SupportLine; tempThickness is shared with every thickness handler in
    /// this file, so it holds the value from whichever editor changed last.
    /// </summary>
    private void spinStopLossLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.SupportLine);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Entry line style from lb, written to N and tempDashStyle with the same mapping; index 3, for
    /// example, yields Dot in both.
    /// </summary>
    private void cmbEntryLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesFileWritter(this, Constants.ToolType.EntryLine);
        switch (lb.SelectedIndex)
        {
          case 0:
            N = System.Drawing.Drawing2D.DashStyle.Dash;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            break;
          case 1:
            N = System.Drawing.Drawing2D.DashStyle.DashDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            break;
          case 2:
            N = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            break;
          case 3:
            N = System.Drawing.Drawing2D.DashStyle.Dot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            break;
          case 4:
          default:
            N = System.Drawing.Drawing2D.DashStyle.Solid;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            break;
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for EntryLine, with the same order of steps and conversion as the
    /// ResistanceLine handler.
    /// </summary>
    private void spinEntryLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.EntryLine);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// HLine style from gu: besides setting D and tempDashStyle, it gives the Rectangle in tb a WPF
    /// dash pattern that matches the chosen style.
    /// </summary>
    private void cmbHLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesFileWritter(this, Constants.ToolType.HLine);
        // tb is replaced before the switch, so a previous Rectangle's dash pattern never carries
        // over; the Solid case leaves the new one without a dash pattern.
        tb = new Rectangle();
        switch (gu.SelectedIndex)
        {
          case 0:
            D = System.Drawing.Drawing2D.DashStyle.Dash;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // WPF StrokeDashArray entries are multiples of the stroke thickness, alternating dash
            // and gap: with thickness 3, {2, 2} is 6 units drawn, then 6 units of gap.
            tb.StrokeDashArray = new DoubleCollection() { 2, 2 };
            break;
          case 1:
            D = System.Drawing.Drawing2D.DashStyle.DashDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            // The 0 is a zero-length dash, so the pattern runs dash, gap, zero-length dash, gap;
            // the DashDotDot case repeats the last pair once more.
            tb.StrokeDashArray = new DoubleCollection() { 2, 2, 0, 2 };
            break;
          case 2:
            D = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            tb.StrokeDashArray = new DoubleCollection() { 2, 2, 0, 2, 0, 2 };
            break;
          case 3:
            D = System.Drawing.Drawing2D.DashStyle.Dot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            // Only zero-length dashes separated by gaps of 2.
            tb.StrokeDashArray = new DoubleCollection() { 0, 2 };
            break;
          case 4:
          default:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            D = System.Drawing.Drawing2D.DashStyle.Solid;
            break;
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Fibonacci style from et: maps the index into K and tempDashStyle, and into colorVal, a
    /// space-separated dash pattern with the same values the HLine handler uses. The pattern is
    /// applied to th, ti and tj only when te, tf and tg are all non-null.
    /// </summary>
    private void cmbFibLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Starts empty so that the Solid case, which never sets it, can be told apart below.
      var colorVal = string.Empty;
      try
      {
        ChartUIDLL.SavedAttributesFileWritter(this, Constants.ToolType.Fibonacci);
        switch (et.SelectedIndex)
        {
          case 0:
            K = System.Drawing.Drawing2D.DashStyle.Dash;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            colorVal = "2 2";
            break;
          case 1:
            K = System.Drawing.Drawing2D.DashStyle.DashDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            colorVal = "2 2 0 2";
            break;
          case 2:
            K = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            colorVal = "2 2 0 2 0 2";
            break;
          case 3:
            K = System.Drawing.Drawing2D.DashStyle.Dot;
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            colorVal = "0 2";
            break;
          case 4:
          default:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            K = System.Drawing.Drawing2D.DashStyle.Solid;
            break;
        }
        if (te != null)
        {
          if (tf != null && tg != null)
          {
            // Solid leaves colorVal empty, so th, ti and tj keep the StrokeDashArray they already
            // had.
            if (colorVal.Length > 0)
            {
              // Parsing once per line gives each of the three its own collection instead of one
              // shared instance.
              th.StrokeDashArray = DoubleCollection.Parse(colorVal);
              ti.StrokeDashArray = DoubleCollection.Parse(colorVal);
              tj.StrokeDashArray = DoubleCollection.Parse(colorVal);
            }
          }
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for Fibonacci; it reports the change before storing the converted value.
    /// </summary>
    private void spinFibThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.Fibonacci);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for HLine; the value shares tempThickness with the other tools.
    /// </summary>
    private void spHLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.HLine);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for VLine, with the same conversion and failure behaviour as the
    /// ResistanceLine handler.
    /// </summary>
    private void spVLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.VLine);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for TLine.
    /// </summary>
    private void spTLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.TLine);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for RLine.
    /// </summary>
    private void spinRThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.RLine);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// VLine style from gi, stored in ar and tempDashStyle with the same index mapping; here
    /// tempDashStyle is assigned first, which makes no difference because both get the same value.
    /// </summary>
    private void cmbVLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesFileWritter(this, Constants.ToolType.VLine);
        switch (gi.SelectedIndex)
        {
          case 0:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            ar = System.Drawing.Drawing2D.DashStyle.Dash;
            break;
          case 1:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            ar = System.Drawing.Drawing2D.DashStyle.DashDot;
            break;
          case 2:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            ar = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            break;
          case 3:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            ar = System.Drawing.Drawing2D.DashStyle.Dot;
            break;
          case 4:
          default:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            ar = System.Drawing.Drawing2D.DashStyle.Solid;
            break;
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// TLine style from fh, stored in ap and tempDashStyle; any index other than 0 to 3 gives
    /// Solid.
    /// </summary>
    private void cmbTLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesFileWritter(this, Constants.ToolType.TLine);
        switch (fh.SelectedIndex)
        {
          case 0:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            ap = System.Drawing.Drawing2D.DashStyle.Dash;
            break;
          case 1:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            ap = System.Drawing.Drawing2D.DashStyle.DashDot;
            break;
          case 2:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            ap = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            break;
          case 3:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            ap = System.Drawing.Drawing2D.DashStyle.Dot;
            break;
          case 4:
          default:
            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            ap = System.Drawing.Drawing2D.DashStyle.Solid;
            break;
        }
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    /// <summary>
    /// Thickness handler for FreeLine; like the others it reports the change for its tool type
    /// before storing the value in tempThickness.
    /// </summary>
    private void spFreeLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      try
      {
        ChartUIDLL.SavedAttributesValueChanged(this, Constants.ToolType.FreeLine);
        tempThickness = Convert.ToSingle(Convert.ToString(e.NewValue));
      }
      catch (Exception exception)
      {
        GeneralEvents.Reference.LogError(this, Convert.ToString(exception));
      }
    }

    #endregion Events
  }
}
