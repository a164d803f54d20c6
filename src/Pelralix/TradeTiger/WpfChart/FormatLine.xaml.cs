/*
 * Runs a WPF dialog in one of two modes, chosen by whether the constructor gets a drawing tool.
 * With a tool, the tool is cloned and the clone goes to two property grids. A preview line on
 * canvasFormatLine follows style edits. Edits to dates and labels are checked against the
 * container's candle list and rolled back when no candle matches. OnOk then copies prices and
 * pixel coordinates onto the original tool and restyles it. Without a tool, the dialog edits
 * pattern colours through border brushes and enabled patterns through checkboxes, and OnOk writes
 * both back to the chart container.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.WpfChart
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.WpfChart.Tools;
    using System.Windows.Input;
    using Tools;
    using PatternFinder;
    using WPFChartConstants = Pelralix.TradeTiger.Global.WPFChartConstants;

    #endregion

    /// <summary>
    /// Interaction logic for FormatLine.xaml
    /// </summary>
    #region Format Line
    public partial class FormatLine : System.Windows.Window
    {
        #region Members
        /// <summary>
        /// Placeholder put into empty label fields so the grid never shows a blank label. OnOk
        /// turns it back into an empty string before any candle lookup, so it can never match a
        /// real candle label.
        /// </summary>
        private const string DefaultText = "Text";
        /// <summary>
        /// Created only when a tool is passed in. Every handler that moves or restyles it therefore
        /// assumes the edit mode.
        /// </summary>
        public System.Windows.Shapes.Line previewline;
        /// <summary>
        /// The tool the user clicked on. It is written only in OnOk. The label and YValue handlers
        /// also read it as the value to roll back to.
        /// </summary>
        private ITools _tool;
        /// <summary>
        /// Whatever tool.Clone() returned. pgInputs edits this object and pgStyle edits its
        /// oIToolStyles, and OnOk reads back from it.
        /// </summary>
        private object _toolObj;
        private ChartContainer _chartContainer;
        private ChartDataHolder _selectedChart;
        private Constants.GraphDataType _graphType;
        private WPFChartConstants.ChartTypes _chartType;
        /// <summary>
        /// Candle list searched two ways: by exact label, or by ITime against an integer built from
        /// year, two-digit month and two-digit day.
        /// </summary>
        private List<GraphDataItem> _candleData;
        /// <summary>
        /// OnOk fills _lineS from FindPrice for the end point and _lineE with the pixel Y of that
        /// point. They stay as fields between calls, so an empty lookup leaves an earlier value or
        /// zero in place.
        /// </summary>
        private double _lineS;
        private double _lineE;
        /// <summary>
        /// Start-point pair: _ycord1 takes the FindPrice result and _ycord2 the pixel Y. Together
        /// with _lineS and _lineE they are passed to setStyles in that order.
        /// </summary>
        private double _ycord1, _ycord2;
        /// <summary>
        /// Mid-point pair used only for FibonacciExtension: _lbry1 is the pixel Y and _lbry2 the
        /// FindPrice result. The argument order is reversed when they go to setFibValues.
        /// </summary>
        private double _lbry1, _lbry2;
        /// <summary>
        /// Stays null when DicCanvasCollection had to be created here. The HorizontalLine range checks
        /// read _canvasInfo.PanelTitle, and those paths then fall into OnOk's catch block or throw
        /// from the grid handler.
        /// </summary>
        private cCanvasInfo _canvasInfo;
        private System.Globalization.NumberFormatInfo _numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
        #endregion
        #region New Format Line
        /// <summary>
        /// A non-null tool opens the editor for that tool. Null opens the global pattern settings.
        /// The two paths show different tabs and fill different controls.
        /// </summary>
        public FormatLine(ITools tool, ChartContainer chartContainer)
        {
            // Must run first, because every named control used below is created by the XAML load.
            InitializeComponent();

            _chartContainer = chartContainer;
            _selectedChart = chartContainer.chartData;
            // Pulls the application's resources into the window so shared styles resolve here.
            this.InitializeRessourceDictionary(System.Windows.Application.Current.Resources);
            if (tool != null)//then existing object has been clicked
            {

                // The grids use Visible rather than Visibility, which fits the Windows Forms
                // PropertyGrid type that the grid event handlers take arguments from.
                pgInputs.Visible = pgStyle.Visible = false;
                // Horizontal sample line across the middle of the canvas with a 40-pixel margin on
                // each side. The ray handlers use the same 40 when they switch an end back off.
                previewline = new System.Windows.Shapes.Line()
                {
                    X1 = 40,
                    Y1 = canvasFormatLine.Height / 2,
                    X2 = canvasFormatLine.ActualWidth - 40,
                    Y2 = canvasFormatLine.Height / 2
                };
                this.canvasFormatLine.Background = _chartContainer.ChartBackground;
                canvasFormatLine.Children.Add(previewline);

                _tool = tool;
                // Clears the four editing flags on the original tool before the dialog works with
                // it.
                _tool.isEditOn = false;
                _tool.isToolEdit = false;
                _tool.isColorEdit = false;
                _tool.isSizeEdit = false;

                // Chart state copied once here. SetPattern, SetProperties, the date checks and
                // OnOk read these fields, not the container.
                _graphType = _chartContainer.graphType;
                _chartType = _chartContainer.oChartType;
                _candleData = _chartContainer.sourceCndlData;
                // The dictionary is keyed by PanelTitle. If it exists but lacks this panel, the
                // indexer throws KeyNotFoundException out of the constructor.
                if (_chartContainer.DicCanvasCollection == null)
                    _chartContainer.DicCanvasCollection = new Dictionary<string, cCanvasInfo> { { _chartContainer.PanelTitle, _tool.canvasInfo } };
                else
                    _canvasInfo = _chartContainer.DicCanvasCollection[_chartContainer.PanelTitle];
                // The grids are bound to this clone, so grid edits do not reach _tool until OnOk
                // copies values across.
                _toolObj = tool.Clone();

                pgInputs.SelectedObject = _toolObj;
                pgStyle.SelectedObject = ((ITools)_toolObj).oIToolStyles;

                // Order matters. SetPattern turns the clone's stored times into dates and fills
                // empty labels. SetProperties then decides which grid rows show. ShowToolValues
                // copies the clone's line look to the preview.
                SetPattern();
                SetProperties();
                ShowToolValues();

                // In edit mode the pattern tabs are hidden and the Default button becomes visible.
                tbgSetPatterns.Visibility = Visibility.Collapsed;
                tbgPatternBear.Visibility = Visibility.Collapsed;
                btnDefault.Visibility = Visibility.Visible;


            }
            else//new object has to be created
            {

                // Create mode hides the tool tabs and selects the third tab, which holds the bull
                // and bear pattern controls filled by setPatterns.
                tbgMain.Visibility = Visibility.Collapsed;
                tbgEdit.Visibility = Visibility.Collapsed;
                tbgStyle.Visibility = Visibility.Collapsed;
                pbctnProperties.Visibility = Visibility.Collapsed;
                tabMenu.SelectedIndex = 2;
                tbgSetPatterns.Visibility = Visibility.Visible;
                tbgPatternBear.Visibility = Visibility.Visible;
                btnDefault.Visibility = Visibility.Collapsed;
                setPatterns();


            }
        }
        #endregion
        #region Private Method ( Set Patterns )
        /// <summary>
        /// Loads the pattern tabs from the container. Each PatternColors entry becomes a solid
        /// brush on its border, and each key in DicPatternList ticks one checkbox. The border order
        /// here is the same order that OnOk reads back and the two picker handlers index by. Any
        /// exception ends the method silently, so borders not reached keep their XAML look.
        /// </summary>
        private void setPatterns()
        {
            try
            {

                brdPatternBull.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.BigArrowBullColor);
                brdPatternBullSeven.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.SmallBullColor);

                brdPatternBulleight.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.TriangleBullColor);
                brdPatternBullnine.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.RectangleBullColor);
                brdPatternBullten.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.BatBullColor);
                brdPatternBulleleven.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.PointBullColor);

                brdPatternBulltwelve.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.GartleyBullColor);
                brdPatternBullthirteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.ButterFlyBullColor);
                brdPatternBullfourteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.HeadBullColor);
                brdPatternBullfifteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.AbcdBullColor);
                brdPatternBullsixteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.DoubleBullColor);
                brdPatternBullseventeen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.Pattern12BullColor);
                brdPatternBulleighteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.Pattern13BullColor);


                brdPatternBear.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.BigArrowBearishColor);
                brdPatternBearSeven.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.SmallBearishColor);

                brdPatternBearEight.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.TriAngleBearishColor);
                brdPatternBearNine.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.RectangleBearishColor);
                brdPatternBearTen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.BatBearishColor);
                brdPatternBearEleven.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.PointBearishColor);

                brdPatternBearTweleve.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.GartleyBearishColor);
                brdPatternBearThirteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.ButterFlyBearishColor);
                brdPatternBearFourteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.HeadBearishColor);
                brdPatternBearFifteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.AbcdBearishColor);
                brdPatternBearSixteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.DoubleBearishColor);
                brdPatternBearSeventeen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.Pattern12BearishColor);
                brdPatternBearEighteen.Background = new System.Windows.Media.SolidColorBrush(_chartContainer.PatternColors.Pattern13BearishColor);



                // Only ticks boxes, never clears them, so a pattern absent from the dictionary
                // keeps its XAML default. Keys are matched exactly and case-sensitively, and an
                // unknown key matches no case and is ignored.
                foreach (KeyValuePair<string, IPattern> item in _chartContainer.DicPatternList)
                {
                    switch (item.Key)
                    {
                        case "Bull_Big_Arrows":
                            chkPatternBull.IsChecked = true;
                            break;
                        case "Bull_Small_Arrows":
                            chkPatternBullSeven.IsChecked = true;
                            break;
                        case "Bull_Triangle":
                            chkPatternBuleight.IsChecked = true;
                            break;
                        case "Bull_Rectangle":
                            chkPatternBullnine.IsChecked = true;
                            break;
                        case "Bull_Bat":
                            chkPatternBullten.IsChecked = true;
                            break;
                        case "Bull_Point":
                            chkPatternBulleleven.IsChecked = true;
                            break;
                        case "Bull_Gartley":
                            chkPatternBulltwelve.IsChecked = true;
                            break;
                        case "Bull_Butterfly":
                            chkPatternBullthirteen.IsChecked = true;
                            break;
                        case "Bull_Head_And_Shoulders":
                            chkPatternBullfourteen.IsChecked = true;
                            break;
                        case "Bull_Abcd":
                            chkPatternBullfifteen.IsChecked = true;
                            break;
                        case "Bull_Double_Top_Bottom":
                            chkPatternBullsixteen.IsChecked = true;
                            break;
                        case "Bull_Pattern_12":
                            chkPatternBullseventeen.IsChecked = true;
                            break;
                        case "Bull_Pattern_13":
                            chkPatternBulleighteen.IsChecked = true;
                            break;
                        case "Bear_Big_Arrows":
                            chkPatternBear.IsChecked = true;
                            break;
                        case "Bear_Small_Arrows":
                            chkPatternBearSeven.IsChecked = true;
                            break;
                        case "Bear_Triangle":
                            chkPatternBearEight.IsChecked = true;
                            break;
                        case "Bear_Rectangle":
                            chkPatternBearNine.IsChecked = true;
                            break;
                        case "Bear_Bat":
                            chkPatternBearTen.IsChecked = true;
                            break;
                        case "Bear_Point":
                            chkPatternBearEleven.IsChecked = true;
                            break;
                        case "Bear_Gartley":
                            chkPatternBearTweleve.IsChecked = true;
                            break;
                        case "Bear_Butterfly":
                            chkPatternBearThirteen.IsChecked = true;
                            break;
                        case "Bear_Head_And_Shoulders":
                            chkPatternBearFourteen.IsChecked = true;
                            break;
                        case "Bear_Abcd":
                            chkPatternBearFifteen.IsChecked = true;
                            break;
                        case "Bear_Double_Top_Bottom":
                            chkPatternBearSixteen.IsChecked = true;
                            break;
                        case "Bear_Pattern_12":
                            chkPatternBearSeventeen.IsChecked = true;
                            break;
                        case "Bear_Pattern_13":
                            chkPatternBearEighteen.IsChecked = true;
                            break;
                    };
                }
            }
            catch (Exception)
            {
            }

        }
        #endregion
        #region Private Method ( Window_PreviewKeyDown )
        /// <summary>
        /// Escape closes without applying. Return runs the same path as OK, passing null event
        /// args, which btnOk_Click never reads.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
            if (e.Key == Key.Return)
                btnOk_Click(sender, null);
        }
        #endregion
        #region Private Method (  SetPattern )
        /// <summary>
        /// Prepares the clone for editing. Line tools get the preview extended for any rays, stored
        /// times turned into dates, prices rounded and empty labels filled. VerticalLine hands the
        /// chart and graph types to setVerticalInputData. Failures are logged, not thrown.
        /// </summary>
        private void SetPattern()
        {
            try
            {
                // Tool types not listed here, HorizontalLine included, pass through untouched.
                switch (_tool.toolType)
                {
                    case WPFChartConstants.ToolTypes.TrendLine:
                    case WPFChartConstants.ToolTypes.FreeLine:
                    case WPFChartConstants.ToolTypes.RayLine:
                    case WPFChartConstants.ToolTypes.FibonacciExtension:
                        // Only TrendLine and FreeLine carry ray flags here. They are read from the
                        // original tool, while everything below writes to the clone.
                        if (_tool.toolType == WPFChartConstants.ToolTypes.TrendLine)
                        {
                            if (((TrendLine)_tool).isRaysOnLeft)
                                previewline.X1 = 0;
                            if (((TrendLine)_tool).isRaysOnRight)
                                previewline.X2 = canvasFormatLine.ActualWidth;
                        }
                        if (_tool.toolType == WPFChartConstants.ToolTypes.FreeLine)
                        {
                            if (((FreeLine)_tool).isRaysOnLeft)
                                previewline.X1 = 0;
                            if (((FreeLine)_tool).isRaysOnRight)
                                previewline.X2 = canvasFormatLine.ActualWidth;
                        }

                        ITools tool = (ITools)_toolObj;
                        // The stored times are numeric strings of year, two-digit month and
                        // two-digit day. An empty or non-numeric time makes int.Parse throw, which
                        // skips the rounding and label defaults below.
                        tool.EndDate = int.Parse(tool.EndTime).CandleToDateTime();
                        tool.StartDate = int.Parse(tool.StartTime).CandleToDateTime();
                        // Rounds to two places for display in the grid; for example 101.456
                        // becomes 101.46.
                        tool.leftValue = Math.Round(tool.leftValue, 2);
                        tool.rightValue = Math.Round(tool.rightValue, 2);

                        if (string.IsNullOrEmpty(tool.fLabel))
                            tool.fLabel = DefaultText;
                        if (string.IsNullOrEmpty(tool.sLabel))
                            tool.sLabel = DefaultText;

                        // FibonacciExtension has a third point. Its midTime and tLabel get the
                        // same date conversion, rounding and placeholder as the two end points.
                        if (_tool.toolType == WPFChartConstants.ToolTypes.FibonacciExtension)
                        {
                            var ftool = (FibonacciExtension)_toolObj;
                            ftool.lblDt = int.Parse(ftool.midTime).CandleToDateTime();
                            ftool.midValue = Math.Round(ftool.midValue, 2);
                            if (string.IsNullOrEmpty(ftool.tLabel))
                            {
                                ftool.tLabel = DefaultText;
                            }
                        }
                        break;
                    // Called on the original tool, not on the clone bound to the grid.
                    case WPFChartConstants.ToolTypes.VerticalLine:
                        ((VerticalLine)_tool).setVerticalInputData(_chartType, _graphType);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(
                    GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion
        #region Private Method(  Window Smk  )
        /// <summary>
        /// Clears first so that calling this again would not stack a second copy of the same
        /// dictionary.
        /// </summary>
        private void InitializeRessourceDictionary(System.Windows.ResourceDictionary res)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(res);
        }
        #endregion
        #region Private Method ( btn Ok On Click )
        /// <summary>
        /// OnOk logs its own exceptions, so the window closes even when applying the changes failed
        /// partway.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.OnOk();
            this.Close();
        }
        #endregion
        #region Private Method ( Close  btncancel OnClick )
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
        #region Private Method (  btnDefault OnClick )
        /// <summary>
        /// Does nothing in pattern mode. In edit mode it rebinds the grids to the existing clone
        /// and reruns the three setup steps. It does not clone _tool again, so the grids and
        /// preview are rebuilt from the clone's current values.
        /// </summary>
        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            if (_tool != null)
            {
                var tool = (ITools)_toolObj;
                pgInputs.SelectedObject = tool;
                pgStyle.SelectedObject = tool.oIToolStyles;

                SetPattern();
                SetProperties();
                ShowToolValues();
            }
        }
        #endregion
        #region Private Method ( Show Tool Values )
        /// <summary>
        /// Fills the title from the tool type and the three text boxes from the clone's text
        /// fields. It also copies stroke, thickness and dash pattern from the clone's line to the
        /// preview. Finally it sets the style object's colour, line style and weight from that same
        /// line so that pgStyle opens on matching values.
        /// </summary>
        private void ShowToolValues()
        {
            try
            {
                ITools tool = (ITools)_toolObj;
                this.Title = tool.toolType.ToString();
                tbxTlineLeftValue.Text = tool.leftText;
                tbxTlineRightValue.Text = tool.rightText;
                tbxTlineTime.Text = tool.time;
                previewline.Stroke = tool.line.Stroke;
                previewline.StrokeThickness = tool.line.StrokeThickness;
                previewline.StrokeDashArray = tool.line.StrokeDashArray;
                // Seeds the style object with the tool's own colour before the grid shows it.
                tool.oIToolStyles.Color = tool.color;

                // The dash pattern's string form is compared with the style names. A null dash
                // array, or a string that matches none of them, gives None.
                if (tool.line.StrokeDashArray != null)
                {
                    string style = tool.line.StrokeDashArray.ToString();
                    if (style == "Solid_1")
                    {
                        tool.oIToolStyles.LineStyle = WPFChartConstants.lineStyle.Solid_1;
                    }
                    else if (style == "Dash_22")
                    {
                        tool.oIToolStyles.LineStyle = WPFChartConstants.lineStyle.Dash_22;
                    }
                    else if (style == "Dash_2")
                    {
                        tool.oIToolStyles.LineStyle = WPFChartConstants.lineStyle.Dash_2;
                    }
                    else if (style == "Dash_4")
                    {
                        tool.oIToolStyles.LineStyle = WPFChartConstants.lineStyle.Dash_4;
                    }
                    else if (style == "Dash_6")
                    {
                        tool.oIToolStyles.LineStyle = WPFChartConstants.lineStyle.Dash_6;
                    }
                    else
                    {
                        tool.oIToolStyles.LineStyle = WPFChartConstants.lineStyle.None;
                    }
                }
                else
                {
                    tool.oIToolStyles.LineStyle = WPFChartConstants.lineStyle.None;
                }

                // The thickness's string form is compared with the weight names. If none matches,
                // LineWeight keeps whatever value it already had.
                string length = tool.line.StrokeThickness.ToString();
                switch (length)
                {
                    case "One":
                        tool.oIToolStyles.LineWeight = WPFChartConstants.lineWeight.One;
                        break;
                    case "Two":
                        tool.oIToolStyles.LineWeight = WPFChartConstants.lineWeight.Two;
                        break;
                    case "Three":
                        tool.oIToolStyles.LineWeight = WPFChartConstants.lineWeight.Three;
                        break;
                    case "Four":
                        tool.oIToolStyles.LineWeight = WPFChartConstants.lineWeight.Four;
                        break;
                    case "Five":
                        tool.oIToolStyles.LineWeight = WPFChartConstants.lineWeight.Five;
                        break;
                    case "Six":
                        tool.oIToolStyles.LineWeight = WPFChartConstants.lineWeight.Six;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(
                    GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion
        #region Public Method ( Set Properties )
        /// <summary>
        /// Chooses which rows pgInputs shows by calling SetBrowsable on the tool now in the grid,
        /// then Refresh redraws the grid. It must run after the grid is bound. Horizontal and
        /// vertical lines are skipped. For example, live data on a Candlestick chart with
        /// isYValueOn set shows the dates and the open, high and low labels, and hides the time
        /// rows and all three label rows.
        /// </summary>
        public void SetProperties()
        {
            var tool = (ITools)pgInputs.SelectedObject;
            // All three flags start false on every call, so each call decides visibility from the
            // current chart and tool alone.
            bool time_is_not_date = false;
            bool has_ohlc_for_tool = false;
            bool time_is_date = false;
            try
            {
                if (tool.toolType != WPFChartConstants.ToolTypes.VerticalLine &&
                    tool.toolType != WPFChartConstants.ToolTypes.HorizontalLine)
                {
                    // Stockdata hides startDate, endDate and lblDt, and every other graph type
                    // shows them.
                    if (_graphType == Constants.GraphDataType.Stockdata)
                        time_is_date = true;
                    tool.SetBrowsable("startDate", !time_is_date);
                    tool.SetBrowsable("endDate", !time_is_date);
                    tool.SetBrowsable("lblDt", !time_is_date);
                    if (tool.isYValueOn)
                    {
                        // The open, high and low label rows appear only when the tool uses Y
                        // values and the chart is Candlestick or Stock.
                        if (_chartContainer.oChartType == WPFChartConstants.ChartTypes.Candlestick
                            || _chartContainer.oChartType == WPFChartConstants.ChartTypes.Stock)
                        {
                            has_ohlc_for_tool = true;
                        }
                    }
                    tool.SetBrowsable("labelOpen", has_ohlc_for_tool);
                    tool.SetBrowsable("labelHigh", has_ohlc_for_tool);
                    tool.SetBrowsable("labelLow", has_ohlc_for_tool);
                    if (tool.isYValueOn)
                    {
                        time_is_not_date = true;
                    }
                    tool.SetBrowsable("time", !time_is_not_date);
                    tool.SetBrowsable("lblTime", !time_is_not_date);
                    tool.SetBrowsable("timeColor", !time_is_not_date);
                    // Live data hides the label rows. That matches OnOk, which in live mode finds
                    // candles by time instead of by label.
                    if (_graphType == Constants.GraphDataType.Livedata)
                    {
                        tool.SetBrowsable("fLabel", false);
                        tool.SetBrowsable("sLabel", false);
                        tool.SetBrowsable("tLabel", false);
                    }
                    else
                    {
                        tool.SetBrowsable("fLabel", true);
                        tool.SetBrowsable("sLabel", true);
                        tool.SetBrowsable("tLabel", true);
                    }
                    pgInputs.Refresh();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(
                    GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

        }
        #endregion
        #region Private Method ( pgStyle Property Changed  )
        /// <summary>
        /// Keeps the preview line in step with pgStyle. The property name picks dash pattern,
        /// weight or colour, and any other name changes nothing. Only the preview is touched here,
        /// because the style object itself is edited by the grid.
        /// </summary>
        private void pgStyle_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            switch (e.ChangedItem.PropertyDescriptor.Name)
            {
                case "style":
                    // WPF dash values are multiples of StrokeThickness. For example, Dash_6 at
                    // thickness 2 draws 10-pixel dashes with 2-pixel gaps.
                    switch (e.ChangedItem.Value.ToString())
                    {
                        case "None":
                            previewline.StrokeDashArray = null;
                            break;
                        case "Solid_1":
                            previewline.StrokeDashArray = new System.Windows.Media.DoubleCollection();
                            previewline.StrokeDashArray.Add(1);
                            previewline.StrokeDashArray.Add(1);
                            previewline.StrokeDashArray.Add(3);
                            break;
                        case "Dash_22":
                            previewline.StrokeDashArray = new System.Windows.Media.DoubleCollection();
                            previewline.StrokeDashArray.Add(7);
                            previewline.StrokeDashArray.Add(1);
                            previewline.StrokeDashArray.Add(1);
                            break;
                        case "Dash_2":
                            previewline.StrokeDashArray = new System.Windows.Media.DoubleCollection();
                            previewline.StrokeDashArray.Add(1);
                            previewline.StrokeDashArray.Add(0);
                            previewline.StrokeDashArray.Add(0);
                            break;
                        case "Dash_4":
                            previewline.StrokeDashArray = new System.Windows.Media.DoubleCollection();
                            previewline.StrokeDashArray.Add(3);
                            previewline.StrokeDashArray.Add(0);
                            previewline.StrokeDashArray.Add(0);
                            break;
                        case "Dash_6":
                            previewline.StrokeDashArray = new System.Windows.Media.DoubleCollection();
                            previewline.StrokeDashArray.Add(5);
                            previewline.StrokeDashArray.Add(1);
                            previewline.StrokeDashArray.Add(5);
                            break;
                    }
                    break;
                case "weight":
                    // Weight names do not map to equal pixels beyond Two; for example Three gives
                    // 4 and Six gives 10.
                    switch (e.ChangedItem.Value.ToString())
                    {
                        case "One":
                            previewline.StrokeThickness = 1;
                            break;
                        case "Two":
                            previewline.StrokeThickness = 2;
                            break;
                        case "Three":
                            previewline.StrokeThickness = 4;
                            break;
                        case "Four":
                            previewline.StrokeThickness = 6;
                            break;
                        case "Five":
                            previewline.StrokeThickness = 8;
                            break;
                        case "Six":
                            previewline.StrokeThickness = 10;
                            break;
                    }
                    break;
                case "color":
                    // The grid edits a System.Drawing.Color. It is rebuilt channel by channel,
                    // alpha included, as a WPF colour for the preview brush.
                    System.Drawing.Color color = (System.Drawing.Color)e.ChangedItem.Value;
                    previewline.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A,
                                color.R,
                                color.G,
                                color.B));

                    break;
            }
        }
        #endregion
        #region Public Method( pgInput property changed  )
        /// <summary>
        /// Checks each pgInputs edit against the chart. An out-of-range price or a date or label
        /// with no matching candle is rolled back, and a message box is shown. A valid date also
        /// updates the matching stored time string. Changes to rays and default parameters only
        /// refresh the preview or the row visibility.
        /// </summary>
        public void pgInputs_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            var tool = pgInputs.SelectedObject as ITools;

            switch (e.ChangedItem.PropertyDescriptor.Name)
            {
                case "Default parameters":
                    // Visibility depends on tool settings such as isYValueOn, so the rules are
                    // recomputed after this edit.
                    SetProperties();
                    break;
                case "Extend points":
                    // Both bounds are inclusive, like OnOk's check. With low 100 and high 110, a
                    // value of 110 stays and 110.01 is rolled back to the original tool's YValue.
                    if (tool.toolType == WPFChartConstants.ToolTypes.HorizontalLine)
                    {
                        var htl = tool as HorizontalLine;
                        if ((_chartContainer.DicICharts[_canvasInfo.PanelTitle].low > htl.YValue) || (_chartContainer.DicICharts[_canvasInfo.PanelTitle].high < htl.YValue))
                        {
                            htl.YValue = ((HorizontalLine)_tool).YValue;
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Value is out of range", "Title");
                        }
                    }
                    break;
                case "Left ray can start/end":
                    {
                        // Only the exact strings On and Off move the preview. On reaches the
                        // canvas edge, and Off restores the 40-pixel margin.
                        string leftRay = e.ChangedItem.Value.ToString();
                        if (leftRay == "On")
                            previewline.X1 = 0;
                        else if (leftRay == "Off")
                            previewline.X1 = 40;
                        break;
                    }
                case "Right ray can start/end":
                    {
                        string rightRay = e.ChangedItem.Value.ToString();
                        if (rightRay == "On")
                            previewline.X2 = canvasFormatLine.ActualWidth;
                        else if (rightRay == "Off")
                            previewline.X2 = canvasFormatLine.ActualWidth - 40;
                        break;
                    }
                case "X value":
                    if (tool.toolType == WPFChartConstants.ToolTypes.VerticalLine)
                    {
                        var vlt = tool as VerticalLine;
                        // Only year, month and day go into the key, so two edits on the same day
                        // give the same candle match.
                        DateTime oldDate = (DateTime)e.OldValue;
                        string oldTime = oldDate.Year.ToString() + oldDate.Month.ToString("00") + oldDate.Day.ToString("00");
                        string newTime = vlt.timeInDtFormat.Year.ToString() + vlt.timeInDtFormat.Month.ToString("00") + vlt.timeInDtFormat.Day.ToString("00");
                        var lstTime = _candleData.Where(x => x.ITime == int.Parse(newTime)).ToList();
                        // No candle on that day means the date and EndTime go back to the old
                        // value before the message box.
                        if (lstTime.Count == 0)
                        {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Exceeding Data", "Title");
                            vlt.timeInDtFormat = int.Parse(oldTime).CandleToDateTime();
                            tool.EndTime = oldTime;
                            break;
                        }
                        tool.EndTime = newTime;
                    }
                    break;
                case "endDate":
                    {
                        // Same check as for X value, but it writes EndTime through the tool's own
                        // EndDate instead of a VerticalLine field.
                        DateTime oldDate = (DateTime)e.OldValue;
                        string oldTime = oldDate.Year.ToString() + oldDate.Month.ToString("00") + oldDate.Day.ToString("00");
                        string newTime = tool.EndDate.Year.ToString() + tool.EndDate.Month.ToString("00") + tool.EndDate.Day.ToString("00");
                        var lstTime = _candleData.Where(x => x.ITime == int.Parse(newTime)).ToList();
                        if (lstTime.Count == 0)
                        {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Exceeding Data", "Title");
                            tool.EndDate = int.Parse(oldTime).CandleToDateTime();
                            tool.EndTime = oldTime;
                            break;
                        }
                        tool.EndTime = newTime;
                        break;
                    }
                case "startDate":
                    {
                        // The start point mirrors endDate. A date with no candle restores
                        // StartDate and StartTime, and a good one updates StartTime.
                        DateTime oldDate = (DateTime)e.OldValue;
                        string oldTime = oldDate.Year.ToString() + oldDate.Month.ToString("00") + oldDate.Day.ToString("00");
                        string newTime = tool.StartDate.Year.ToString() + tool.StartDate.Month.ToString("00") + tool.StartDate.Day.ToString("00");
                        var lstTime = _candleData.Where(x => x.ITime == int.Parse(newTime)).ToList();
                        if (lstTime.Count == 0)
                        {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Exceeding Data", "Title");
                            tool.StartDate = int.Parse(oldTime).CandleToDateTime();
                            tool.StartTime = oldTime;
                            break;
                        }
                        tool.StartTime = newTime;
                        break;
                    }
                case "lblDt":
                    {
                        // Casts straight to FibonacciExtension, since lblDt is a row on that tool.
                        // The checked date becomes midTime.
                        DateTime oldDate = (DateTime)e.OldValue;
                        string oldTime = oldDate.Year.ToString() + oldDate.Month.ToString("00") + oldDate.Day.ToString("00");
                        var fTool = (FibonacciExtension)tool;
                        string newTime = fTool.lblDt.Year.ToString() + fTool.lblDt.Month.ToString("00") + fTool.lblDt.Day.ToString("00");
                        var lstTime = _candleData.Where(x => x.ITime == int.Parse(newTime)).ToList();
                        if (lstTime.Count == 0)
                        {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Exceeding Data", "Title");
                            fTool.lblDt = int.Parse(oldTime).CandleToDateTime();
                            fTool.midTime = oldTime;
                            break;
                        }
                        fTool.midTime = newTime;
                        break;
                    }
                case "fLabel":
                    {
                        // An emptied label becomes the placeholder and skips the lookup. Any other
                        // text must equal some candle's label exactly.
                        if (string.IsNullOrEmpty(e.ChangedItem.Value.ToString()))
                        {
                            tool.fLabel = DefaultText;
                            break;
                        }
                        var lstTime = _candleData.Where(x => x.label == e.ChangedItem.Value.ToString()).ToList();
                        if (lstTime.Count == 0)
                        {
                            // The rollback takes the original tool's label, not the value the grid
                            // held just before this edit.
                            tool.fLabel = _tool.fLabel;
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Exceeding Data", "Title");
                        }
                        break;
                    }
                case "sLabel":
                    {
                        if (string.IsNullOrEmpty(e.ChangedItem.Value.ToString()))
                        {
                            tool.sLabel = DefaultText;
                            break;
                        }
                        var lstTime = _candleData.Where(x => x.label == e.ChangedItem.Value.ToString()).ToList();
                        if (lstTime.Count == 0)
                        {
                            tool.sLabel = _tool.sLabel;
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Exceeding Data", "Title");
                        }
                        break;
                    }
                case "tLabel":
                    {
                        // Same rule as fLabel and sLabel, applied to the third label on a
                        // FibonacciExtension.
                        var fTool = tool as FibonacciExtension;
                        if (string.IsNullOrEmpty(e.ChangedItem.Value.ToString()))
                        {
                            fTool.tLabel = DefaultText;
                            break;
                        }
                        var lstTime = _candleData.Where(x => x.label == e.ChangedItem.Value.ToString()).ToList();
                        if (lstTime.Count == 0)
                        {
                            fTool.tLabel = ((FibonacciExtension)_tool).tLabel;
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Exceeding Data", "Title");
                        }
                        break;
                    }
            }
        }
        #endregion
        #region Public Method ( OnOk )
        /// <summary>
        /// Applies the dialog. In edit mode the text boxes go into the grid's tool, and
        /// type-specific steps copy positions onto _tool. When isModified reports a change, _tool
        /// is restyled. In pattern mode the colours and checkbox states go back to the container.
        /// An exception at any step is logged, and writes already made stay in place.
        /// </summary>
        public void OnOk()
        {
            try
            {
                if (_tool != null)
                {
                    var tool = (ITools)pgInputs.SelectedObject;
                    var pStyles = (IToolStyles)pgStyle.SelectedObject;

                    // Copied before isModified runs, so text-only changes count as changes.
                    tool.leftText = tbxTlineLeftValue.Text;
                    tool.rightText = tbxTlineRightValue.Text;
                    tool.time = tbxTlineTime.Text;

                    FibonacciExtension fibTool = null;
                    bool is_fibext = false;
                    if (tool.toolType == WPFChartConstants.ToolTypes.FibonacciExtension)
                    {
                        is_fibext = true;
                        fibTool = tool as FibonacciExtension;
                    }

                    switch (tool.toolType)
                    {
                        // If YValue lies within the panel's low and high, both ends of the
                        // original line move to the same pixel row. The price label shows the
                        // original's YValue to two places, for example 101.5 as 101.50. An
                        // out-of-range value leaves the line where it was.
                        case WPFChartConstants.ToolTypes.HorizontalLine:
                            var htl = tool as HorizontalLine;
                            double yValue = htl.YValue;
                            if ((_chartContainer.DicICharts[_canvasInfo.PanelTitle].low <= yValue) && (_chartContainer.DicICharts[_canvasInfo.PanelTitle].high >= yValue))
                            {
                                _tool.Y1 = _chartContainer.PriceToPixel((float)htl.YValue, _canvasInfo);
                                _tool.Y2 = _tool.Y1;
                                ((HorizontalLine)_tool).lblShowHLinePrice.Text = ((HorizontalLine)_tool).YValue.ToString("0.00");
                            }
                            break;
                        case WPFChartConstants.ToolTypes.VerticalLine:
                            {
                                var vtl = tool as VerticalLine;
                                // Outside live data the candle is found by timeLabel, and each
                                // match copies that label and a looked-up price to the original,
                                // so the last match wins. In live data the match is by day, and
                                // EndTime, the date and the price are set from it.
                                if (_graphType != Constants.GraphDataType.Livedata)
                                {
                                    vtl.lastPriceLabel = vtl.priceLabel;
                                    var usableCls = _candleData.Where(x => x.label == vtl.timeLabel).ToList();

                                    if (usableCls.Count > 0)
                                    {
                                        usableCls.ForEach(x =>
                                        {
                                            ((VerticalLine)_tool).timeLabel = vtl.timeLabel;
                                            _tool.price = _chartContainer.FindPrice(x.time.ToString(), vtl.priceLabel, _candleData);
                                        });
                                    }
                                }
                                else
                                {
                                    var dtLineDate = vtl.timeInDtFormat;
                                    string dateTime = dtLineDate.Year.ToString() + dtLineDate.Month.ToString("00") + dtLineDate.Day.ToString("00");
                                    var lstDate = _candleData.Where(x => x.ITime == int.Parse(dateTime)).ToList();

                                    if (lstDate.Count > 0)
                                    {
                                        lstDate.ForEach(x =>
                                        {
                                            _tool.EndTime = dateTime;
                                            ((VerticalLine)_tool).timeInDtFormat = int.Parse(dateTime).CandleToDateTime();
                                            _tool.price = _chartContainer.FindPrice(dateTime, x.label, _candleData);
                                        });
                                    }
                                }
                                // Runs whether or not a candle matched, so lastPrice then equals
                                // whatever price the original tool holds.
                                _tool.lastPrice = _tool.price;
                                break;
                            }
                        case WPFChartConstants.ToolTypes.TrendLine:
                        case WPFChartConstants.ToolTypes.RayLine:
                        case WPFChartConstants.ToolTypes.FreeLine:
                        case WPFChartConstants.ToolTypes.FibonacciExtension:
                            {
                                // Placeholders are cleared first so that they cannot match a
                                // candle label in the lookups below.
                                if (tool.fLabel == DefaultText)
                                    tool.fLabel = string.Empty;
                                if (tool.sLabel == DefaultText)
                                    tool.sLabel = string.Empty;
                                if (is_fibext)
                                {
                                    if (fibTool.tLabel == DefaultText)
                                    {
                                        fibTool.tLabel = string.Empty;
                                    }
                                }


                                var lstTime = new List<GraphDataItem>();
                                var lstTimeSft1 = new List<GraphDataItem>();
                                var lstTimeSft2 = new List<GraphDataItem>();

                                // In live data the label rows are hidden, so the points are found
                                // by their stored times. Other graph types match candles by label.
                                if (_graphType != Constants.GraphDataType.Livedata)
                                {
                                    lstTime = _candleData.Where(x => x.label == tool.fLabel).ToList();
                                    lstTimeSft1 = _candleData.Where(x => x.label == tool.sLabel).ToList();
                                    if (is_fibext)
                                    {
                                        lstTimeSft2 = _candleData.Where(x => x.label == fibTool.tLabel).ToList();
                                    }
                                }
                                else
                                {
                                    lstTime = _candleData.Where(x => x.ITime == int.Parse(tool.EndTime)).ToList();
                                    lstTimeSft1 = _candleData.Where(x => x.ITime == int.Parse(tool.StartTime)).ToList();
                                    if (is_fibext)
                                    {
                                        lstTimeSft2 = _candleData.Where(x => x.ITime == int.Parse(fibTool.midTime)).ToList();
                                    }
                                }

                                // True for Stock and Candlestick charts. There the pixel Y comes
                                // from the candle price field named by the tool, and on other
                                // chart types from the candle's Close.
                                bool chart_type_is_hollow = false;
                                if (_chartType == WPFChartConstants.ChartTypes.Stock || _chartType == WPFChartConstants.ChartTypes.Candlestick)
                                {
                                    chart_type_is_hollow = true;
                                }

                                // With isYValueOn the points snap to prices taken from the matched
                                // candles. Without it, the tool's own left, right and mid prices
                                // become pixels. The FindPrice results are filled in either way.
                                if (tool.isYValueOn)
                                {
                                    // Each ForEach overwrites the field, so with several matches
                                    // the last candle decides. With none, the field keeps its
                                    // earlier value.
                                    lstTime.ForEach(x =>
                                    {
                                        if (chart_type_is_hollow)
                                            _lineE = _chartContainer.GetPricePixel(tool.leftPriceField.ToString(), x);
                                        else
                                            _lineE = _chartContainer.PriceToPixel(x.Close, _canvasInfo);
                                        _lineS = _chartContainer.FindPrice(tool.EndTime, tool.fLabel, _candleData);
                                    });
                                    lstTimeSft1.ForEach(x =>
                                    {
                                        if (chart_type_is_hollow)
                                            _ycord2 = _chartContainer.GetPricePixel(tool.rightPriceField.ToString(), x);
                                        else
                                            _ycord2 = _chartContainer.PriceToPixel(x.Close, _canvasInfo);
                                        _ycord1 = _chartContainer.FindPrice(tool.StartTime, tool.sLabel, _candleData);
                                    });
                                    if (is_fibext)
                                    {
                                        lstTimeSft2.ForEach(x =>
                                        {
                                            if (chart_type_is_hollow)
                                                _lbry1 = _chartContainer.GetPricePixel(fibTool.midPriceField.ToString(), x);
                                            else
                                                _lbry1 = _chartContainer.PriceToPixel(x.Close, _canvasInfo);
                                            _lbry2 = _chartContainer.FindPrice(fibTool.midTime, fibTool.tLabel, _candleData);
                                        });
                                    }
                                }
                                else
                                {
                                    lstTime.ForEach(x =>
                                    {
                                        _lineS = _chartContainer.FindPrice(tool.EndTime, tool.fLabel, _candleData);
                                    });
                                    lstTimeSft1.ForEach(x =>
                                    {
                                        _ycord1 = _chartContainer.FindPrice(tool.StartTime, tool.sLabel, _candleData);
                                    });
                                    _lineE = _chartContainer.PriceToPixel((float)tool.leftPrice, _canvasInfo);
                                    _ycord2 = _chartContainer.PriceToPixel((float)tool.rightPrice, _canvasInfo);
                                    if (is_fibext)
                                    {
                                        lstTimeSft2.ForEach(x =>
                                        {
                                            _lbry2 = _chartContainer.FindPrice(fibTool.midTime, fibTool.tLabel, _candleData);
                                        });
                                        _lbry1 = _chartContainer.PriceToPixel((float)fibTool.midPrice, _canvasInfo);
                                    }
                                }

                                // Converts the final pixel rows back into prices, so the stored
                                // prices match where the line is drawn. In the snap case they
                                // become the candle prices the points landed on.
                                tool.leftPrice = _chartContainer.PixelToPrice(_lineE, _canvasInfo);
                                tool.rightPrice = _chartContainer.PixelToPrice(_ycord2, _canvasInfo);
                                if (is_fibext)
                                {
                                    fibTool.midPrice = _chartContainer.PixelToPrice(_lbry1, _canvasInfo);
                                }

                                break;
                            }
                    }

                    // Restyling only happens when isModified finds a difference. Horizontal and
                    // vertical lines use the overload without arguments. Other lines also get the
                    // style object and the two coordinate pairs worked out above.
                    if (_tool.isModified(tool, pStyles))
                    {
                        if (_tool.toolType == WPFChartConstants.ToolTypes.HorizontalLine ||
                            _tool.toolType == WPFChartConstants.ToolTypes.VerticalLine)
                        {
                            _tool.setStyles();
                        }
                        else
                        {
                            _tool.setStyles(_tool.oIToolStyles, _lineS, _lineE, _ycord1, _ycord2);
                        }
                    }

                    // These calls sit outside the isModified check, so they run on every OK for
                    // this tool type. Each pair passes the FindPrice result first and the pixel Y
                    // second.
                    if (is_fibext)
                    {
                        fibTool.setFibValues(_ycord1, _ycord2, 'M');
                        fibTool.setFibValues(_lbry2, _lbry1, 'L');
                    }
                }
                else
                {
                    // Global pattern setting
                    _chartContainer.PatternColors.BigArrowBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBull.Background).Color;
                    // The border brushes hold the working colours. setPatterns and the two picker
                    // handlers write them, and this block reads them back in the same order.
                    _chartContainer.PatternColors.SmallBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullSeven.Background).Color;
                    _chartContainer.PatternColors.TriangleBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBulleight.Background).Color;
                    _chartContainer.PatternColors.RectangleBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullnine.Background).Color;
                    _chartContainer.PatternColors.BatBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullten.Background).Color;
                    _chartContainer.PatternColors.PointBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBulleleven.Background).Color;
                    _chartContainer.PatternColors.GartleyBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBulltwelve.Background).Color;
                    _chartContainer.PatternColors.ButterFlyBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullthirteen.Background).Color;
                    _chartContainer.PatternColors.HeadBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullfourteen.Background).Color;
                    _chartContainer.PatternColors.AbcdBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullfifteen.Background).Color;
                    _chartContainer.PatternColors.DoubleBullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullsixteen.Background).Color;
                    _chartContainer.PatternColors.Pattern12BullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBullseventeen.Background).Color;
                    _chartContainer.PatternColors.Pattern13BullColor = ((System.Windows.Media.SolidColorBrush)brdPatternBulleighteen.Background).Color;

                    _chartContainer.PatternColors.BigArrowBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBear.Background).Color;
                    _chartContainer.PatternColors.SmallBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearSeven.Background).Color;
                    _chartContainer.PatternColors.TriAngleBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearEight.Background).Color;
                    _chartContainer.PatternColors.RectangleBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearNine.Background).Color;
                    _chartContainer.PatternColors.BatBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearTen.Background).Color;
                    _chartContainer.PatternColors.PointBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearEleven.Background).Color;
                    _chartContainer.PatternColors.GartleyBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearTweleve.Background).Color;
                    _chartContainer.PatternColors.ButterFlyBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearThirteen.Background).Color;
                    _chartContainer.PatternColors.HeadBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearFourteen.Background).Color;
                    _chartContainer.PatternColors.AbcdBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearFifteen.Background).Color;
                    _chartContainer.PatternColors.DoubleBearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearSixteen.Background).Color;
                    _chartContainer.PatternColors.Pattern12BearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearSeventeen.Background).Color;
                    _chartContainer.PatternColors.Pattern13BearishColor = ((System.Windows.Media.SolidColorBrush)brdPatternBearEighteen.Background).Color;

                    // Slots 0 to 12 are the bull checkboxes and 13 to 25 the bear ones, in the
                    // same order as setPatterns' keys. A null IsChecked makes the bool cast throw,
                    // which skips setPatternList.
                    bool[] patternList = new bool[26];
                    patternList[0] = (bool)chkPatternBull.IsChecked;
                    patternList[1] = (bool)chkPatternBullSeven.IsChecked;
                    patternList[2] = (bool)chkPatternBuleight.IsChecked;
                    patternList[3] = (bool)chkPatternBullnine.IsChecked;
                    patternList[4] = (bool)chkPatternBullten.IsChecked;
                    patternList[5] = (bool)chkPatternBulleleven.IsChecked;
                    patternList[6] = (bool)chkPatternBulltwelve.IsChecked;
                    patternList[7] = (bool)chkPatternBullthirteen.IsChecked;
                    patternList[8] = (bool)chkPatternBullfourteen.IsChecked;
                    patternList[9] = (bool)chkPatternBullfifteen.IsChecked;
                    patternList[10] = (bool)chkPatternBullsixteen.IsChecked;
                    patternList[11] = (bool)chkPatternBullseventeen.IsChecked;
                    patternList[12] = (bool)chkPatternBulleighteen.IsChecked;

                    patternList[13] = (bool)chkPatternBear.IsChecked;
                    patternList[14] = (bool)chkPatternBearSeven.IsChecked;
                    patternList[15] = (bool)chkPatternBearEight.IsChecked;
                    patternList[16] = (bool)chkPatternBearNine.IsChecked;
                    patternList[17] = (bool)chkPatternBearTen.IsChecked;
                    patternList[18] = (bool)chkPatternBearEleven.IsChecked;
                    patternList[19] = (bool)chkPatternBearTweleve.IsChecked;
                    patternList[20] = (bool)chkPatternBearThirteen.IsChecked;
                    patternList[21] = (bool)chkPatternBearFourteen.IsChecked;
                    patternList[22] = (bool)chkPatternBearFifteen.IsChecked;
                    patternList[23] = (bool)chkPatternBearSixteen.IsChecked;
                    patternList[24] = (bool)chkPatternBearSeventeen.IsChecked;
                    patternList[25] = (bool)chkPatternBearEighteen.IsChecked;

                    // The index meaning of every slot is shared with setPatternList, so the
                    // checkbox order here must not change on its own.
                    _chartContainer.setPatternList(patternList);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(
                    GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion
        #region Private Color Picker For Live Data PreviewMouseLeftButtonUp
        /// <summary>
        /// Paints the selected bull border with the picker's current colour when the mouse is
        /// released. The list index uses the same order as slots 0 to 12. An index of -1, when
        /// nothing is selected, or above 12 matches no case and changes nothing.
        /// </summary>
        private void ForeBullColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color selectedColor = cmbBullColor.SelectedColor;
            System.Windows.Media.SolidColorBrush currentColor = new System.Windows.Media.SolidColorBrush(selectedColor);
            switch (lstBullPatterns.SelectedIndex)
            {
                case 0:
                    brdPatternBull.Background = currentColor;
                    break;
                case 1:
                    brdPatternBullSeven.Background = currentColor;
                    break;
                case 2:
                    brdPatternBulleight.Background = currentColor;
                    break;
                case 3:
                    brdPatternBullnine.Background = currentColor;
                    break;
                case 4:
                    brdPatternBullten.Background = currentColor;
                    break;
                case 5:
                    brdPatternBulleleven.Background = currentColor;
                    break;
                case 6:
                    brdPatternBulltwelve.Background = currentColor;
                    break;
                case 7:
                    brdPatternBullthirteen.Background = currentColor;
                    break;
                case 8:
                    brdPatternBullfourteen.Background = currentColor;
                    break;
                case 9:
                    brdPatternBullfifteen.Background = currentColor;
                    break;
                case 10:
                    brdPatternBullsixteen.Background = currentColor;
                    break;
                case 11:
                    brdPatternBullseventeen.Background = currentColor;
                    break;
                case 12:
                    brdPatternBulleighteen.Background = currentColor;
                    break;
            }
        }
        #endregion
        #region Private color picker For Live Data  SelectedColorChanged
        private void cmbBullColor_ColorChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {
        }
        #endregion
        #region Private Color Picker For Live Data PreviewMouseLeftButtonUp
        /// <summary>
        /// Bear version of the bull handler. List indexes 0 to 12 here stand for pattern slots 13
        /// to 25 in OnOk.
        /// </summary>
        private void ForeBearishColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color selectedColor = cmbBearColor.SelectedColor;
            System.Windows.Media.SolidColorBrush currentColor = new System.Windows.Media.SolidColorBrush(selectedColor);

            switch (lstBearPatterns.SelectedIndex)
            {
                case 0:
                    brdPatternBear.Background = currentColor;
                    break;
                case 1:
                    brdPatternBearSeven.Background = currentColor;
                    break;
                case 2:
                    brdPatternBearEight.Background = currentColor;
                    break;
                case 3:
                    brdPatternBearNine.Background = currentColor;
                    break;
                case 4:
                    brdPatternBearTen.Background = currentColor;
                    break;
                case 5:
                    brdPatternBearEleven.Background = currentColor;
                    break;
                case 6:
                    brdPatternBearTweleve.Background = currentColor;
                    break;
                case 7:
                    brdPatternBearThirteen.Background = currentColor;
                    break;
                case 8:
                    brdPatternBearFourteen.Background = currentColor;
                    break;
                case 9:
                    brdPatternBearFifteen.Background = currentColor;
                    break;
                case 10:
                    brdPatternBearSixteen.Background = currentColor;
                    break;
                case 11:
                    brdPatternBearSeventeen.Background = currentColor;
                    break;
                case 12:
                    brdPatternBearEighteen.Background = currentColor;
                    break;
            }
        }
        #endregion
        #region Private color picker For Live Data  SelectedColorChanged
        private void cmbBearishColor_ColorChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {
        }
        #endregion



    }
    #endregion
}
#pragma warning restore 1591
