/*
 * Handles the chart container's menu commands for candlestick pattern search, line drawing tools
 * and chart-wide appearance settings. A pattern request builds an IPattern from the menu item's
 * Tag and runs it through FindPattern against the graph window. Patterns with hits are recorded in
 * DicPatternList and lstCandleStickPattern and drawn only when the centre chart is a bar chart;
 * unchecking the item removes pattern lines from the centre canvas instead. Trend, free and
 * retracement tools are only prepared and stored in CurrentTool and CurrentToolType, while
 * horizontal and vertical lines are built, styled, drawn, locked and registered at the cursor at
 * once. The Apply methods copy ChartProperties values onto chartData, the grids and every canvas
 * in DicCanvasCollection, and the two format commands share the indicatorWin field, which the
 * dialog's Closed handler clears.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml;
using System.Xaml;

using ActiproSoftware.Windows.Controls.Docking;

using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Data;

using Pelralix.TradeTiger.WpfChart.CandleStick;
using Pelralix.TradeTiger.WpfChart.Bar;
using Pelralix.TradeTiger.WpfChart.StockBar;
using Pelralix.TradeTiger.WpfChart.line;
using Pelralix.TradeTiger.WpfChart.PolyLine;


using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.WpfChart.Tools;

using System.Collections.Generic;
using System.Xml;

using Microsoft.Win32;

using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.WpfChart.Factory;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.WpfChart.Bar;
using System.Xml;
using System.Windows.Media.Imaging;



namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for Chart.xaml
    /// </summary>
    public partial class ChartContainer : UserControl
    {
        #region Methods for Tools
        /// <summary>
        /// Toggles one candlestick pattern from a menu item: a checked item searches for the
        /// pattern and draws or reports the result, and an unchecked item clears pattern lines from
        /// the centre canvas.
        /// </summary>
        public void PatternSelection_Click(System.Windows.Controls.MenuItem menuItem)
        {
            try
            {
                // Both switching on and switching off need the centre canvas to be a bar chart;
                // any other chart type shows an information box and returns before the menu item
                // is read at all.
                if (this.DicCanvasCollection[PatternFinderConstants.Resources_CenterChart].ChartType != Global.WPFChartConstants.ChartTypes.BarChart)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult ans1 = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.CANVAS_NOT_BAR_CHART, Properties.Resources.MESSAGEBOX_INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                IPattern oPattern = null;
                // A checked item means the pattern is being switched on; an unchecked item takes
                // the removal branch at the end.
                if (menuItem.IsChecked == true && menuItem != null)
                {

                    // The Tag string selects the concrete pattern class, and the matching tooltip
                    // text from ChartProperties becomes its PatternName, which later titles the
                    // no-match message box.
                    switch (menuItem.Tag.ToString())
                    {
                        case PatternFinderConstants.AbandonedBaby: oPattern = new AbandonedBabyPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_ABANDONEDBABY; break;
                        case PatternFinderConstants.ConsealingBabySwallow: oPattern = new ConsealingBabySwallowPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_CONSEALINGBABYSWALLOW; break;
                        case PatternFinderConstants.DarkCloudCover: oPattern = new DarkCloudCoverPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_DARKCLOUDCOVER; break;
                        case PatternFinderConstants.Doji: oPattern = new DojiPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_DOJI; break;
                        case PatternFinderConstants.DownsideGapThreeMethods: oPattern = new DownsideGapThreeMethodsPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_DOWNSIDEGAPTHREEMETHODS; break;
                        case PatternFinderConstants.DownsideTasukiGap: oPattern = new DownsideTasukiGapPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_DOWNSIDETASUKIGAP; break;
                        case PatternFinderConstants.TriStar: oPattern = new TriStarPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_TRISTAR; break;
                        case PatternFinderConstants.WindowsGapDown: oPattern = new WindowsGapDownPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_WINDOWSGAPDOWN; break;
                        case PatternFinderConstants.Hammer: oPattern = new HammerPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_HAMMER; break;
                        case PatternFinderConstants.EngulfingBullish: oPattern = new EngulfingBullishPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_ENGULFINGBULLISH; break;
                        case PatternFinderConstants.EngulfingBearish: oPattern = new EngulfingBearishPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_ENGULFINGBEARISH; break;
                        case PatternFinderConstants.EveningDojiStar: oPattern = new EveningDojiStarPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_EVENINGDOJISTAR; break;
                        case PatternFinderConstants.HangingMan: oPattern = new HangingManPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_HANGINGMAN; break;
                        case PatternFinderConstants.HaramiBullish: oPattern = new HaramiBullishPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_HARAMIBULLISH; break;
                        case PatternFinderConstants.HaramiBearish: oPattern = new HaramiBearishPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_HARAMIBEARISH; break;
                        case PatternFinderConstants.InSideUp: oPattern = new InSideUpPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_INSIDEUP; break;
                        case PatternFinderConstants.InSideDown: oPattern = new InSideDownPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_INSIDEDOWN; break;
                        case PatternFinderConstants.InvertedHammer: oPattern = new InvertedHammerPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_INVERTEDHAMMER; break;
                        case PatternFinderConstants.KickingBullish: oPattern = new KickingBullishPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_KICKINGBULLISH; break;
                        case PatternFinderConstants.KickingBearish: oPattern = new KickingBearishPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_KICKINGBEARISH; break;
                        case PatternFinderConstants.LongLeggedDoji: oPattern = new LongLeggedDojiPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_LONGLEGGEDDOJI; break;
                        case PatternFinderConstants.MorningDojiStar: oPattern = new MorningDojiStarPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_MORNINGDOJISTAR; break;
                        case PatternFinderConstants.PiercingPattern: oPattern = new PiercingPatternPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_PIERCINGPATTERN; break;
                        case PatternFinderConstants.Rickshawman: oPattern = new RickshawmanPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_RICKSHAWMAN; break;
                        case PatternFinderConstants.ShootingStar: oPattern = new ShootingStarPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_SHOOTINGSTAR; break;
                        case PatternFinderConstants.MorningStar: oPattern = new MorningStarPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_MORNINGSTAR; break;
                        case PatternFinderConstants.EveningStar: oPattern = new EveningStarPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_EVENINGSTAR; break;
                        case PatternFinderConstants.WindowsGapUp: oPattern = new WindowsGapUpPattern(); oPattern.PatternName = this.ChartProperties.TOOLTIP_PATTERNFINDER_WINDOWSGAPUP; break;
                    }


                    // The default style is set before the search; FindPattern then fills
                    // oPattern.Patterns, whose count decides between drawing and showing the
                    // no-match box.
                    oPattern.PatternStyle = PatternCollection.PatternStyle.Default;
                    this.FindPattern(oPattern);

                    if (oPattern.Patterns.Count > 0)
                    {
                        // Only the entry keyed cnvsCenter, compared case-insensitively, is
                        // considered, and of its chart types only BarChart reaches DrawPattern;
                        // the other cases are empty, so nothing is drawn for them.
                        foreach (System.Collections.Generic.KeyValuePair<string, cCanvasInfo> kVP in DicCanvasCollection)
                        {
                            if (kVP.Key.Equals("cnvsCenter", StringComparison.OrdinalIgnoreCase))
                            {
                                switch (kVP.Value.ChartType)
                                {
                                    case Global.WPFChartConstants.ChartTypes.LineChart:
                                        break;
                                    case Global.WPFChartConstants.ChartTypes.CandleStick:
                                        break;
                                    case Global.WPFChartConstants.ChartTypes.BarChart:
                                        DrawPattern(kVP.Value.ChartCanvas);
                                        break;
                                    case Global.WPFChartConstants.ChartTypes.StockBar:
                                        break;
                                    case Global.WPFChartConstants.ChartTypes.PolyLine:
                                        break;
                                }
                            }
                        }

                    }
                    else
                    {
                        // The message text is the pattern's display name joined directly to the
                        // PATTERN_NOTAPP resource text, and the same display name is used as the
                        // box title.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult ans2 = CustomMessageBox.CustomMessageBox.Show(oPattern.PatternName + Properties.Resources.PATTERN_NOTAPP, oPattern.PatternName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                    }
                }
                else
                {
                    // Switching off works on the canvas under the centre-chart key: the study
                    // stored in DicStudies under that canvas's UniqueId gets the current graph
                    // window, then its pattern lines are removed by canvas name, its indicator
                    // tooltips removed and the canvas info refreshed.
                    cCanvasInfo canvas = this.DicCanvasCollection[PatternFinderConstants.Resources_CenterChart];
                    IStudy Indicator= DicStudies[canvas.UniqueId];
                    Indicator.ChartGraphWindow = this.MyChartWindowContainer.mdiChart.GraphWindow;
                    chartData.ChartRemovePatternLines(canvas.Name);
                    this.RemoveIndicatorToolTip(canvas);
                    this.RefreshCanvasInfo();
                }
            }
            catch(Exception ex)
            {
                // Any exception, including a missing dictionary key, is logged with the current
                // method and swallowed, so the caller gets no sign that the toggle failed.
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Sets the item's checked state and swaps its icon. Items whose Tag equals the
        /// PATTERNFINDER resource, compared case-insensitively, use the QFMARKETLEFT and
        /// QFMARKETRIGHT pair; all other items use QFCANDLESTICK and QFCANDLESTICKRIGHT. The first
        /// image of each pair is for checked and the second for unchecked.
        /// </summary>
        public static void ChangePatternImage(System.Windows.Controls.MenuItem menuItem,bool IsChecked)
        {
            try
            {
                Image img = new Image();
                string source = string.Empty;
                if (IsChecked)
                {
                    menuItem.IsChecked = true;
                    if (menuItem.Tag.ToString().Equals(Properties.Resources.PATTERNFINDER, StringComparison.OrdinalIgnoreCase))
                    {
                        source = string.Format(Properties.Resources.QFMARKETLEFT);
                    }
                    else
                    {
                        source = string.Format(Properties.Resources.QFCANDLESTICK);
                    }
                }
                else
                {
                    menuItem.IsChecked = false;
                    if (menuItem.Tag.ToString().Equals(Properties.Resources.PATTERNFINDER, StringComparison.OrdinalIgnoreCase))
                    {
                        source = string.Format(Properties.Resources.QFMARKETRIGHT);
                    }
                    else
                    {
                        source = string.Format(Properties.Resources.QFCANDLESTICKRIGHT);
                    }
                }
                // RelativeOrAbsolute accepts the resource text as either a relative or an absolute
                // URI; if building the URI or image throws, the exception is logged after
                // IsChecked has already changed, so the icon keeps its old image.
                Uri imgPath = new Uri(source, UriKind.RelativeOrAbsolute);
                img.Source = new BitmapImage(imgPath);
                menuItem.Icon = img;
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Gives the pattern the current graph window and runs Find. A pattern with hits is stored
        /// in DicPatternList under its Name, and that Name is appended to lstCandleStickPattern; a
        /// pattern with no hits has its Name removed from that list. A null pattern does nothing.
        /// </summary>
        private void FindPattern(IPattern oPattern)
        {
            try
            {
                if (oPattern != null)
                {
                    oPattern.ChartGraphWindow = this.MyChartWindowContainer.mdiChart.GraphWindow;
                    oPattern.Find();
                    if (oPattern.Patterns.Count > 0)
                    {
                        // Entries are keyed by Name, not by the display PatternName; the list Add
                        // runs only after the dictionary Add succeeds, so a failing Add leaves
                        // lstCandleStickPattern unchanged.
                        DicPatternList.Add(oPattern.Name, oPattern);
                       lstCandleStickPattern.Add(oPattern.Name);
                    }
                    else
                    {
                        // A search with no hits only updates the list; an earlier DicPatternList
                        // entry under the same Name is not touched here.
                        lstCandleStickPattern.Remove(oPattern.Name);
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Prepares the trend-line tool without drawing anything. CheckChartTypes runs first, then
        /// PrepareTool's result becomes CurrentTool and the type is recorded. If either call
        /// throws, CurrentTool and CurrentToolType keep their earlier values because they are
        /// assigned after those calls.
        /// </summary>
        public void TrendLine()
        {
            try
            {
                CheckChartTypes();
                this.CurrentTool = PrepareTool(Global.WPFChartConstants.ToolTypes.TrendLine);
                this.CurrentToolType = Global.WPFChartConstants.ToolTypes.TrendLine;
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Same preparation sequence as TrendLine, using the FreeLine tool type for both
        /// PrepareTool and CurrentToolType.
        /// </summary>
        public void FreeLine()
        {
            try
            {
                CheckChartTypes();
                this.CurrentTool = PrepareTool(Global.WPFChartConstants.ToolTypes.FreeLine);
                this.CurrentToolType = Global.WPFChartConstants.ToolTypes.FreeLine;
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Same preparation sequence, using ToolTypes.RectracementLine for both PrepareTool and
        /// CurrentToolType; FibonacciExtension prepares the same tool type but records a different
        /// CurrentToolType.
        /// </summary>
        public void RetracementLine()
        {
            try
            {
                CheckChartTypes();
                this.CurrentTool = PrepareTool(Global.WPFChartConstants.ToolTypes.RectracementLine);
                this.CurrentToolType = Global.WPFChartConstants.ToolTypes.RectracementLine;
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Unlike the prepared tools, this builds a finished horizontal line at the cursor, sized
        /// to the target canvas's current width, and then styles, draws, locks and registers it in
        /// one call.
        /// </summary>
        public void HorizontalLine()
        {
            try
            {
                CheckChartTypes();
                // The target canvas is read from grdMain.Tag, not from DicCanvasCollection.
                cCanvasInfo canvasInfo = (cCanvasInfo)grdMain.Tag;
                Pelralix.TradeTiger.WpfChart.Tools.HorizontalLine hzTool = new Pelralix.TradeTiger.WpfChart.Tools.HorizontalLine(canvasInfo.ChartCanvas);
                // StartPointY is fixed at 0, while PointY and EndPointY read the mouse position
                // relative to grdCenter rather than the canvas; for example, a cursor 120 pixels
                // below grdCenter's top gives PointY = EndPointY = 120.
                hzTool.StartPointY = 0;
                hzTool.PointY = Mouse.GetPosition(grdCenter).Y;
                // LineLength is taken once from the canvas's ActualWidth at creation, so it
                // reflects the width at the moment the menu command runs.
                hzTool.LineLength = canvasInfo.ChartCanvas.ActualWidth;
                hzTool.EndPointY = Mouse.GetPosition(grdCenter).Y;
                this.SetPopup(hzTool);
                // UniqueId joins the tool type, the HTool resource text and the value
                // NextToolNumber returns; ParentUniqueId links the tool to the canvas taken from
                // grdMain.Tag.
                hzTool.UniqueId = hzTool.ToolType + Properties.Resources.HTool + NextToolNumber();
                hzTool.Name = Properties.Resources.HTool_Line;
                hzTool.IsReloading = true;
                hzTool.ParentUniqueId = canvasInfo.UniqueId;
                // IsReloading, the IDs and the popup are set before Refresh, and the label flag
                // and styles are applied after it but before Draw.
                hzTool.Refresh();
                hzTool.ShowLabel = this.ChartProperties.HorizontalLineShowLabel;

                // Colour, dash style and width come from the HorizontalLine chart properties and
                // are written into the tool's own Styles object before ApplyStyle and Draw.
                IToolStyles tlStyles = hzTool.Styles;
                tlStyles.Color = this.ChartProperties.HorizontalLineColor;
                tlStyles.LineStyle =  this.ChartProperties.HorizontalLineStyle;
                tlStyles.LineWeight = this.ChartProperties.HorizontalLineWidth;
                hzTool.ApplyStyle(hzTool, tlStyles);
                hzTool.Draw();

                // The tool is added to lstTools, then locked, then registered with AddTool,
                // in that order.
                this.lstTools.Add(hzTool);
                hzTool.UpdateLock(true);
                this.AddTool(hzTool);
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Builds a vertical line at the cursor's X position on the centre canvas and passes the
        /// graph window to its constructor. It then styles, draws, locks and registers the line
        /// immediately, and it also replaces currentCanvasInfo as a side effect.
        /// </summary>
        public void VerticalLine()
        {
            try
            {
                CheckChartTypes();
                // The canvas info comes from the centre canvas Tag, and it becomes
                // currentCanvasInfo.
                this.currentCanvasInfo = (cCanvasInfo)this.DicCanvasCollection[PatternFinderConstants.Resources_CenterChart].ChartCanvas.Tag;
                Pelralix.TradeTiger.WpfChart.Tools.VerticalLine oVertical = new Pelralix.TradeTiger.WpfChart.Tools.VerticalLine(this.currentCanvasInfo.ChartCanvas, this.MyChartWindowContainer.mdiChart.GraphWindow);
                oVertical.PointX = Mouse.GetPosition(grdCenter).X;
                // OffsetY is the negated grdCenter height plus 18, so a 400-pixel-high grid gives
                // -382; StartPointY is fixed at 10, and PointX and StartPointX both read the
                // cursor X relative to grdCenter.
                oVertical.OffsetY = -grdCenter.ActualHeight + 18;
                oVertical.StartPointX = Mouse.GetPosition(grdCenter).X;
                oVertical.StartPointY = 10;
                // Name takes the centre-chart key and the HTool_Line text goes to ToolName,
                // whereas HorizontalLine puts HTool_Line in Name; UniqueId is built the same way
                // as for horizontal lines, HTool text included.
                oVertical.Name = PatternFinderConstants.Resources_CenterChart;
                oVertical.IsReloading = true;
                oVertical.UniqueId = oVertical.ToolType + Properties.Resources.HTool + NextToolNumber();
                oVertical.ToolName = Properties.Resources.HTool_Line;
                this.SetPopup(oVertical);
                oVertical.ShowLabel = this.ChartProperties.VerticalLineShowLabel;
              
                // Colour, dash style and width come from the VerticalLine chart properties and are
                // applied before the tool joins lstTools and is drawn.
                IToolStyles tlStyles = oVertical.Styles;
                tlStyles.Color = this.ChartProperties.VerticalLineColor;
                tlStyles.LineStyle = this.ChartProperties.VerticalLineStyle;
                tlStyles.LineWeight = this.ChartProperties.VerticalLineWidth;
                oVertical.ApplyStyle(oVertical, tlStyles);

                // Unlike HorizontalLine, this tool joins lstTools before Draw.
                this.lstTools.Add(oVertical);
                oVertical.Draw();
                oVertical.UpdateLock(true);
                this.AddTool(oVertical);
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// CheckChartTypes and PrepareTool run before any field is changed, so if either throws,
        /// CurrentTool, mnuKeyVolume and CurrentToolType all keep their earlier values.
        /// </summary>
        public void FibonacciExtension()
        {
            try
            {
                CheckChartTypes();
                // The tool is prepared as a retracement line, but CurrentToolType is set to
                // RectFibonacciLines and mnuKeyVolume is set to true.
                this.CurrentTool = PrepareTool(Global.WPFChartConstants.ToolTypes.RectracementLine);
                mnuKeyVolume = true;
                this.CurrentToolType = Global.WPFChartConstants.ToolTypes.RectFibonacciLines;
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
      
        #endregion

        #region Chart Properties
        /// <summary>
        /// Pushes the general settings into chartData and the view. chartData.BarWidth is one more
        /// than the configured width, so a BarWidth setting of 4 gives 5, while spacing and visible
        /// bar count are copied unchanged.
        /// </summary>
        public void ApplyChartGeneralChanges()
        {
            try
            {
                this.chartData.BarWidth = this.ChartProperties.BarWidth + 1;
                this.chartData.BarWidthSpacing = this.ChartProperties.BarSpacing;
                this.chartData.VisibleBarCount = this.ChartProperties.VisibleBarCount;
                Visibility barVisibility;
                if (!this.ChartProperties.ShowBars)
                {
                    barVisibility = Visibility.Collapsed;
                }
                else
                {
                    barVisibility = Visibility.Visible;
                }
                ChartDroppableArea.DroppableVisibility = barVisibility;
                // When cursor locking is off, the lock-cursor line is Hidden rather than
                // Collapsed, so it keeps its layout space; FreezeCursorY receives the same flag.
                this.LockCursorLineVisibility = this.ChartProperties.LockCursorMovement ? Visibility.Visible : Visibility.Hidden;
                this.FreezeCursorY(this.ChartProperties.LockCursorMovement);
                foreach (System.Collections.Generic.KeyValuePair<string, cCanvasInfo> kVP in this.DicCanvasCollection)
                {
                    // Information and Y settings apply to every canvas in DicCanvasCollection.
                    kVP.Value.BorderVisibility = (this.ChartProperties.ShowInformation) ? Visibility.Visible : Visibility.Hidden;
                    // For each canvas, cnvsLeft follows ShowInformation and cnvsRight follows
                    // ShowYInformation through ShowHideAxis.
                    this.ShowHideAxis(cnvsLeft, kVP.Value, this.ChartProperties.ShowInformation);
                    kVP.Value.LabelYGridVisibility = (this.ChartProperties.ShowYInformation) ? Visibility.Visible : Visibility.Hidden;
                    // fc is visible only when Y information is shown and the data source holds
                    // tick data; every other combination collapses it. It is reassigned once per
                    // canvas with the same result each time.
                    fc.Visibility = (this.ChartProperties.ShowYInformation == true) ? (this.DataSource.DataType == Constants.GraphDataType.TickData) ? Visibility.Visible : Visibility.Collapsed : Visibility.Collapsed;
                    this.ShowHideAxis(cnvsRight, kVP.Value, this.ChartProperties.ShowYInformation);
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Converts the grid line style once and gives that one result to both the left and right
        /// grid lines; fb gets a separate conversion of the lock-cursor line style.
        /// </summary>
        public void ApplyChartStylesChanges()
        {
            try
            {
                System.Windows.Shapes.Line lnLeftLine = this.lnCnvsLeft;
                lnCnvsRight.StrokeDashArray = lnLeftLine.StrokeDashArray = this.ConvertSyleStripsString(this.ChartProperties.GridLineStyle);
                fb.StrokeDashArray = this.ConvertSyleStripsString(this.ChartProperties.LockCursorMovementLineStyle);//To freezecursorY(top)DashArray
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Applies colour settings. The centre chart back colour is reused for grdCenter, the
        /// centre canvas, cnvsTop, fa, cnvsLeft and cnvsRight, and every non-centre canvas is
        /// painted black regardless of settings.
        /// </summary>
        public void ApplyChartColorsChanges()
        {
            try
            {
                grdCenter.Background = this.ConvertBrushString(this.ChartProperties.CenterChartBackColor);
                // Only direct GridSplitter children of grdCenter get the splitter colour;
                // splitters nested deeper in the tree are not reached by this loop.
                for (int i = 0; i < grdCenter.Children.Count; i++)
                {
                    if (grdCenter.Children[i] is GridSplitter)
                    {
                        ((GridSplitter)grdCenter.Children[i]).Background = this.ConvertBrushString(this.ChartProperties.SplitterColor);
                    }
                }

                lnCnvsRight.Stroke = lnCnvsLeft.Stroke = this.ConvertBrushString(this.ChartProperties.GridLineColor);

                this.fb.Stroke = this.ConvertBrushString(this.ChartProperties.LockCursorMovementLineColor);

                foreach (System.Collections.Generic.KeyValuePair<string, cCanvasInfo> kVP in this.DicCanvasCollection)
                {
                    if (!kVP.Value.IsCenterCanvas)
                        kVP.Value.ChartCanvas.Background = Brushes.Black;
                    else
                    {
                        Canvas cnv = kVP.Value.ChartCanvas;
                        // One clone of the converted brush is shared by the centre canvas, cnvsTop
                        // and fa, so those three hold the same brush instance, which is a separate
                        // object from the one on grdCenter.
                        cnv.Background = this.cnvsTop.Background = this.fa.Background = this.ConvertBrushString(this.ChartProperties.CenterChartBackColor).Clone();
                    }
                    // Axis text, last-bar value, crosshair and tooltip colours are set on every
                    // canvas, centre or not, and each assignment converts its string again.
                    kVP.Value.LabelXGridForeground = this.ConvertBrushString(this.ChartProperties.XAxisTextColor);
                    kVP.Value.LabelYGridForeground = this.ConvertBrushString(this.ChartProperties.YAxisTextColor);
                    kVP.Value.LastBarValueForeground = this.ConvertBrushString(this.ChartProperties.LastBarValueTextColor);
                    kVP.Value.Tooltip.Background = this.ConvertBrushString(this.ChartProperties.CrossHairInfoBackColor);
                    kVP.Value.TooltipForeground = this.ConvertBrushString(this.ChartProperties.CrossHairInfoTextColor);
                    kVP.Value.TooltipBorderBrush = this.ConvertBrushString(this.ChartProperties.CrossHairInfoBorderColor);
                    kVP.Value.CrossHairBrush = this.ConvertBrushString(this.ChartProperties.CrossHairLineColor);
                }

                // Every entry in lstToolTips gets the mouse-over text colour.
                this.lstToolTips.ForEach(val => val.Foreground = this.ConvertBrushString(this.ChartProperties.MouseOverInfoTextColor));
                this.cnvsLeft.Background 
                    = this.cnvsRight.Background = this.ConvertBrushString(this.ChartProperties.CenterChartBackColor);
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Returns how many entries lstTools holds; any exception while reading it is logged and
        /// reported as 0.
        /// </summary>
        public int ToolCount()
        {
            try
            {
                return this.lstTools.Count;
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
                return (0);
            }
        }
        #endregion
     
        // Tools Format.
        public void FormatTool()
        {
            // Opens the indicator dialog in tool-format mode only when lstTools has entries. The
            // indicator option is collapsed, the format-tool option is checked and ShowDialog
            // blocks until the dialog closes; with no tools, only an information box appears.
            try
            {
                if (this.lstTools.Count > 0)
                {
                    indicatorWin = this.CreateIndicatorTool();
                    // Closed is hooked before ShowDialog so that oWndIndicator_Closed clears
                    // indicatorWin when the modal dialog ends.
                    indicatorWin.Closed+=new EventHandler(oWndIndicator_Closed);
                    indicatorWin.rdIndicator.Visibility = Visibility.Collapsed;
                    indicatorWin.rdFormatTool.IsChecked = true; 
                    indicatorWin.Title = Properties.Resources.FormatTool;
                    indicatorWin.ShowDialog();
                }
                else
                {
                      CustomMessageBox.CustomMessageBox.MessageBoxResult ans3 = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.TOOLS_CANT_FORMAT,Properties.Resources.FORMATTOOL,CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
    
        /// <summary>
        /// Opens the same dialog in indicator-format mode. The window is created before the check
        /// because the decision rests on its lstIndicatorModData count. With no entries, the window
        /// is never shown and its Closed handler is never attached, so indicatorWin keeps that
        /// unshown window.
        /// </summary>
        public void mnuFormat_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                indicatorWin = this.CreateIndicatorTool();
                if (indicatorWin.lstIndicatorModData.Count > 0)
                {
                    indicatorWin.Closed+=new EventHandler(oWndIndicator_Closed);
                    // The format-tool option is collapsed and the indicator option checked, the
                    // reverse of FormatTool's setup.
                    indicatorWin.rdFormatTool.Visibility = Visibility.Collapsed;
                    indicatorWin.rdIndicator.IsChecked = true;
                    indicatorWin.Title = Properties.Resources.FormatIndicator;
                    indicatorWin.ShowDialog();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult ans4 = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.INDICATOR_CANT_FORMAT, Properties.Resources.FORMATINDICATOR, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Clears indicatorWin when either format dialog closes.
        /// </summary>
        public void oWndIndicator_Closed(object sender, EventArgs e)
        {
            try
            {
                indicatorWin = null ;
            }
            catch(Exception ex)
            {
                Logger.Logger.Exception(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
