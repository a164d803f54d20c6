/*
 * Handles the chart settings window's Default button. Depending on which kind of chart object is
 * selected in GlobalChartSettings, it either resets the whole form to fixed values or reloads one
 * drawing tool's panel from the stored settings. The selected object type is compared, branch by
 * branch, against resource strings, and the first match wins. The fixed-value branch also writes
 * axis sizes into GlobalChartSettings, reapplies the default layout through OnLayoutChanged and
 * reselects chart booklets. Any path that completes without an exception ends in RefreshPreview so
 * the preview matches the new control values, and failures are logged rather than raised.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew : System.Windows.Window
    {
        /// <summary>
        /// The sender and event arguments are never read, so the body behaves the same however it
        /// is called. Nearly all the work lands on this window's controls. The only writes into
        /// GlobalChartSettings are the axis sizes in the first branch and the shared dash-array
        /// slots in the per-object branches. It must run on the thread that owns the window's
        /// controls.
        /// </summary>
        private void btnDefault_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // One try block covers everything, including the final RefreshPreview. If an exception
            // is thrown part way through, the controls already assigned keep their new values, the
            // rest of the branch and the preview refresh are skipped, and the error is only
            // logged.
            try
            {
                // The flag is raised before any control is touched, so a change handler triggered
                // by the assignments below can already see it set. This method never clears it
                // again.
                this.IsDefaultSetting = true;
                // The type is read once into a local and every branch test compares this snapshot,
                // so a change to the global during the method can't switch branches. A type that
                // equals none of the keys falls through every branch, leaving only the flag, the
                // QuickChart box and the preview refresh affected.
                string objectType = GlobalChartSettings.selectedObjectType;
                bool? quickChartChecked = this.QuickChart.IsChecked;
                // IsChecked is a nullable bool. Comparing it with true clears the box only when it
                // is actually checked, and leaves an unchecked or indeterminate (null) state as it
                // was.
                if (quickChartChecked == true)
                {
                    this.QuickChart.IsChecked = false;
                }
                // First branch: these three keys select a full reset of every tab to fixed values,
                // while the later branches reload a single tool's panel from stored settings.
                // Matching is ordinary string equality, so the selected type must equal the
                // resource text exactly, including case.
                if (objectType == ResourceStrings.Get(1834) || objectType == ResourceStrings.Get(1412) || objectType == ResourceStrings.Get(1885))
                {
                    this.spinRightSpace.Value = 25m;
                    // Colour buttons carry their colour as the Background brush. Each gets its own
                    // new SolidColorBrush rather than a shared instance, so changing one button's
                    // brush later can't alter another button's colour.
                    this.btnChartBackColor.Background = new SolidColorBrush(Colors.Black);
                    this.btnGridColor.Background = new SolidColorBrush(Colors.DimGray);
                    this.btnAxisTextColor.Background = new SolidColorBrush(Colors.White);
                    this.btnUpColor.Background = new SolidColorBrush(Colors.Green);
                    this.btnDownColor.Background = new SolidColorBrush(Colors.Red);
                    // The date format, and the time format further down, are placed in their text
                    // boxes straight from resource strings. Nothing here checks that they are
                    // valid format patterns.
                    this.txtDateFormat.Text = ResourceStrings.Get(3431);
                    // The font dialog is given a System.Drawing (GDI+) font, not a WPF one: family
                    // from a resource string, 10 points, regular style. GDI+ substitutes a default
                    // family if the named one isn't installed, so an unknown name does not throw
                    // here.
                    System.Drawing.Font chartFont = new System.Drawing.Font(ResourceStrings.Get(1489), 10f, System.Drawing.FontStyle.Regular);
                    this.chartFontDialog.Font = chartFont;
                    this.txtWatermarkText.Text = string.Empty;
                    this.btnWatermarkFont.IsEnabled = false;
                    // Grid lines are off; volume, last price, crosshair and tooltip are on; open
                    // interest and log scale are off. A box whose state actually changes raises
                    // its Checked or Unchecked event, so attached handlers run during this reset.
                    this.chkHorizontalGrid.IsChecked = false;
                    this.chkVerticalGrid.IsChecked = false;
                    this.chkShowVolume.IsChecked = true;
                    this.chkShowOpenInterest.IsChecked = false;
                    this.chkShowLastPrice.IsChecked = true;
                    this.chkShowCrossHair.IsChecked = true;
                    this.chkShowToolTip.IsChecked = true;
                    this.chkLogScale.IsChecked = false;
                    this.btnArrowColor.Background = new SolidColorBrush(Colors.White);
                    this.btnRayColor.Background = new SolidColorBrush(Colors.Orange);
                    this.chkEllipseSnap.IsChecked = true;
                    this.chkRectangleSnap.IsChecked = true;
                    this.txtTimeFormat.Text = ResourceStrings.Get(3470);
                    this.chkShowHighLow.IsChecked = true;
                    this.chkShowScale.IsChecked = true;
                    this.chkShowTimeScale.IsChecked = true;
                    this.chkShowPriceScale.IsChecked = true;
                    this.chkShowPrevClose.IsChecked = false;
                    this.chkRayShowValue.IsChecked = false;
                    this.chkRayExtend.IsChecked = true;
                    // Combo selections use fixed positions in each box's item list, and index 4 is
                    // used for most of the line-style boxes in this branch. The values depend on
                    // the order of the items in each combo, so reordering a combo's items changes
                    // what these defaults select.
                    this.cboRayStyle.SelectedIndex = 4;
                    this.spinRayWidth.Value = 1m;
                    this.chkRayLock.IsChecked = true;
                    this.chkAutoScroll.IsChecked = true;
                    // Up and down transparency both return to 3, the same value the volume
                    // transparency gets a few lines below.
                    this.spinUpTransparency.Value = 3m;
                    this.spinDownTransparency.Value = 3m;
                    this.chkShowWatermark.IsChecked = true;
                    this.btnWatermarkColor.Background = new SolidColorBrush(Colors.Yellow);
                    this.chkShowSymbolName.IsChecked = true;
                    // The symbol-name box has its caption text reset from resources as well as its
                    // check state.
                    this.chkShowSymbolName.Content = ResourceStrings.Get(1529);
                    this.btnVolumeColor.Background = new SolidColorBrush(Colors.Black);
                    this.btnVolumeUpColor.Background = new SolidColorBrush(Colors.Gray);
                    this.btnVolumeDownColor.Background = new SolidColorBrush(Colors.Red);
                    // Volume colours and transparency are reset together with the volume-bars
                    // flag.
                    this.spinVolumeTransparency.Value = 3m;
                    this.chkShowVolumeBars.IsChecked = true;
                    string chartTypeName;
                    // Axis sizes depend on the chart type. With a container present, its
                    // ChartType's text is compared with two resource keys. A match gives price
                    // axis width 180 and time axis height 70, and any other type gives 140 and 62.
                    // A null graphcontainer skips the comparison and also gets 140 and 62.
                    if (this.graphcontainer != null)
                    {
                        // The comparison works on the text form of ChartType, so it only matches
                        // when that text equals one of the two resource strings exactly.
                        chartTypeName = this.graphcontainer.ChartType.ToString();
                        if (chartTypeName == ResourceStrings.Get(3477) || chartTypeName == ResourceStrings.Get(3482))
                        {
                            // These sizes go into the shared GlobalChartSettings, not just into
                            // this form, so any other code reading them sees the new values as
                            // soon as this line runs.
                            GlobalChartSettings.PriceAxisWidth = 180;
                            GlobalChartSettings.TimeAxisHeight = 70;
                        }
                        else
                        {
                            GlobalChartSettings.PriceAxisWidth = 140;
                            GlobalChartSettings.TimeAxisHeight = 62;
                        }
                    }
                    else
                    {
                        GlobalChartSettings.PriceAxisWidth = 140;
                        GlobalChartSettings.TimeAxisHeight = 62;
                    }
                    // Only the price axis width is mirrored into a text box; the time axis height
                    // lives in the global alone.
                    int axisWidth = GlobalChartSettings.PriceAxisWidth;
                    this.txtPriceAxisWidth.Text = axisWidth.ToString();
                    // The default layout panel is shown and the custom one hidden before both
                    // layout combos return to their first entries.
                    this.pnlCustomLayout.Visibility = Visibility.Collapsed;
                    this.pnlDefaultLayout.Visibility = Visibility.Visible;
                    this.cboLayout.SelectedIndex = 0;
                    this.cboLayoutSize.SelectedIndex = 0;
                    // OnLayoutChanged is called directly, with null sender and arguments, so its
                    // layout logic runs now for the new selections instead of waiting on a
                    // selection-change event. It therefore must not rely on its parameters. It
                    // comes after both combos are at index 0 so it sees their final selection.
                    this.OnLayoutChanged(null, null);
                    // Auto-save is switched on with a 15-minute interval.
                    this.chkAutoSave.IsChecked = true;
                    this.spinAutoSaveMinutes.Value = 15m;
                    // Selects the first three booklets in the order octmpChartBooks yields them
                    // and deselects every later one. With five booklets, positions 0, 1 and 2 are
                    // selected and 3 and 4 deselected. With two, both are selected. An empty
                    // collection changes nothing.
                    int bookletIndex = 0;
                    foreach (ChartBooklet booklet in this.octmpChartBooks)
                    {
                        // bookletIndex counts the booklets already visited, so this test holds for
                        // exactly the first three.
                        if (bookletIndex < 3)
                        {
                            booklet.IsSelected = true;
                        }
                        else
                        {
                            booklet.IsSelected = false;
                        }
                        bookletIndex++;
                    }
                    // Date separator and time format combos return to their first entries. The
                    // time format text box was already filled earlier in this branch.
                    this.cboDateSeparator.SelectedIndex = 0;
                    this.cboTimeFormat.SelectedIndex = 0;
                    // Per-tool defaults follow, one block per drawing tool: colour brush, line
                    // style index, width 1, and that tool's show, extend and lock flags.
                    this.btnHorizontalLineColor.Background = new SolidColorBrush(Colors.Yellow);
                    this.cboHorizontalLineStyle.SelectedIndex = 4;
                    this.spinHorizontalLineWidth.Value = 1m;
                    this.chkHorizontalLineShowValue.IsChecked = true;
                    this.btnVerticalLineColor.Background = new SolidColorBrush(Colors.White);
                    this.cboVerticalLineStyle.SelectedIndex = 4;
                    this.spinVerticalLineWidth.Value = 1m;
                    this.chkVerticalLineLock.IsChecked = true;
                    this.btnTrendLineColor.Background = new SolidColorBrush(Colors.Orange);
                    this.chkTrendLineShowValue.IsChecked = false;
                    this.chkTrendLineExtendLeft.IsChecked = true;
                    this.chkTrendLineExtendRight.IsChecked = true;
                    this.cboTrendLineStyle.SelectedIndex = 4;
                    this.spinTrendLineWidth.Value = 1m;
                    this.chkTrendLineLock.IsChecked = true;
                    // Channel defaults: DodgerBlue, both extend flags on, width 1, style index 4,
                    // levels shown, Red scale and locked. Regression, Fibonacci time, Gann fan,
                    // pitchfork and arc below start from the same DodgerBlue colour.
                    this.btnChannelColor.Background = new SolidColorBrush(Colors.DodgerBlue);
                    this.chkTrendLineExtendRight.IsChecked = true;
                    this.chkChannelExtendLeft.IsChecked = true;
                    this.chkChannelExtendRight.IsChecked = true;
                    this.spinChannelWidth.Value = 1m;
                    this.cboChannelStyle.SelectedIndex = 4;
                    this.chkChannelShowLevels.IsChecked = true;
                    // Scale-colour radios: this branch always picks the Red button of each pair.
                    // The per-object branches choose Red or Green from the stored scale colour
                    // string.
                    this.rdoChannelScaleRed.IsChecked = true;
                    this.chkChannelLock.IsChecked = true;
                    this.btnRegressionColor.Background = new SolidColorBrush(Colors.DodgerBlue);
                    this.chkRegressionShowValue.IsChecked = true;
                    this.chkRegressionExtendLeft.IsChecked = true;
                    this.chkRegressionExtendRight.IsChecked = true;
                    this.spinRegressionWidth.Value = 1m;
                    this.cboRegressionStyle.SelectedIndex = 4;
                    this.chkRegressionShowLevels.IsChecked = true;
                    this.rdoRegressionScaleRed.IsChecked = true;
                    this.chkRegressionLock.IsChecked = true;
                    this.btnFibTimeColor.Background = new SolidColorBrush(Colors.DodgerBlue);
                    this.chkFibTimeShowValue.IsChecked = true;
                    this.chkFibTimeExtendLeft.IsChecked = true;
                    this.chkFibTimeExtendRight.IsChecked = true;
                    this.spinFibTimeWidth.Value = 1m;
                    this.cboFibTimeStyle.SelectedIndex = 4;
                    this.chkFibTimeShowLevels.IsChecked = true;
                    this.rdoFibTimeScaleRed.IsChecked = true;
                    this.chkFibTimeLock.IsChecked = true;
                    this.btnGannFanColor.Background = new SolidColorBrush(Colors.DodgerBlue);
                    this.chkGannFanShowValue.IsChecked = true;
                    this.spinGannFanWidth.Value = 1m;
                    this.cboGannFanStyle.SelectedIndex = 4;
                    // Gann fan levels are filled through Text from a resource string here. The
                    // Gann fan branch below writes the stored integer level count into the same
                    // Text property instead.
                    this.spinGannFanLevels.Text = ResourceStrings.Get(3487);
                    this.chkGannFanShowLevels.IsChecked = true;
                    this.chkGannFanLock.IsChecked = true;
                    this.btnPitchforkColor.Background = new SolidColorBrush(Colors.DodgerBlue);
                    this.chkPitchforkShowValue.IsChecked = true;
                    this.chkPitchforkExtendLeft.IsChecked = true;
                    this.chkPitchforkExtendRight.IsChecked = true;
                    this.cboPitchforkStyle.SelectedIndex = 4;
                    this.spinPitchforkWidth.Value = 1m;
                    this.chkPitchforkShowLevels.IsChecked = true;
                    this.rdoPitchforkScaleRed.IsChecked = true;
                    this.chkPitchforkLock.IsChecked = true;
                    this.btnArcColor.Background = new SolidColorBrush(Colors.DodgerBlue);
                    this.cboArcStyle.SelectedIndex = 4;
                    this.chkArcShowLevels.IsChecked = true;
                    this.spinArcWidth.Value = 1m;
                    this.rdoArcScaleRed.IsChecked = true;
                    this.chkArcShowValue.IsChecked = true;
                    this.chkArcExtend.IsChecked = true;
                    this.btnTextColor.Background = new SolidColorBrush(Colors.White);
                    // Text tool font family uses the same resource name as the chart fonts. The
                    // style combo is set through Text rather than an index, so it lands on an item
                    // only when the text matches one of the combo's entries.
                    this.cboTextFont.Text = ResourceStrings.Get(1489);
                    this.cboTextStyle.Text = ResourceStrings.Get(3492);
                    // Text size 10 matches the point size of the GDI+ fonts built in this branch;
                    // the text background starts off, with a White background colour ready.
                    this.spinTextSize.Value = 10m;
                    this.chkTextBackground.IsChecked = false;
                    this.btnTextBackColor.Background = new SolidColorBrush(Colors.White);
                    // Key spot defaults: label and value shown, White text and back colours, style
                    // index 4, size 25, transparency 1 and Red scale.
                    this.chkKeySpotShowLabel.IsChecked = true;
                    this.btnKeySpotTextColor.Background = new SolidColorBrush(Colors.White);
                    this.btnKeySpotBackColor.Background = new SolidColorBrush(Colors.White);
                    this.cboKeySpotStyle.SelectedIndex = 4;
                    this.spinKeySpotSize.Value = 25m;
                    this.spinKeySpotTransparency.Value = 1m;
                    this.rdoKeySpotScaleRed.IsChecked = true;
                    this.chkKeySpotShowValue.IsChecked = true;
                    this.txtNumberFormat.Text = ResourceStrings.Get(1448);
                    // Two more font holders each get their own new Font with the same family, 10
                    // points and regular style, so the three font settings are separate objects
                    // from the start.
                    this.dataListingStyle.Font = new System.Drawing.Font(ResourceStrings.Get(1489), 10f, System.Drawing.FontStyle.Regular);
                    this.labelFontDialog.Font = new System.Drawing.Font(ResourceStrings.Get(1489), 10f, System.Drawing.FontStyle.Regular);
                    // Crosshair defaults: Yellow line, Black text, first style entry, width 1 and
                    // slider transparency 4.
                    this.btnCrossHairColor.Background = new SolidColorBrush(Colors.Yellow);
                    this.btnCrossHairTextColor.Background = new SolidColorBrush(Colors.Black);
                    this.cboCrossHairStyle.SelectedIndex = 0;
                    this.spinCrossHairWidth.Value = 1m;
                    // Slider transparencies default to 4 on the 0 to 10 scale that the rectangle,
                    // ellipse and Fibonacci retracement branches produce when they convert stored
                    // alpha values.
                    this.sliderCrossHairTransparency.Value = 4d;
                    this.btnRectangleFillColor.Background = new SolidColorBrush(Colors.LightBlue);
                    this.sliderRectangleTransparency.Value = 4d;
                    // The text box is filled from the slider after it was set, so it shows the
                    // value the slider actually holds, rounded to a whole number. With the default
                    // 4 it reads 4.
                    double transparency = Math.Round(this.sliderRectangleTransparency.Value);
                    this.txtRectangleTransparency.Text = transparency.ToString();
                    this.spinRectangleWidth.Value = 1m;
                    this.cboRectangleStyle.SelectedIndex = 4;
                    this.chkRectangleFill.IsChecked = true;
                    this.chkRectangleShowValue.IsChecked = false;
                    this.cboRectangleStyle.SelectedIndex = 4;
                    this.btnRectangleBorderColor.Background = new SolidColorBrush(Colors.Yellow);
                    this.chkRectangleExtend.IsChecked = true;
                    // Ellipse defaults mirror the rectangle block: fill on, show-value off, width
                    // 1, style index 4, Yellow border, extend on, and transparency 4 mirrored into
                    // its text box. Only the fill colour differs: Red here, LightBlue for the
                    // rectangle.
                    this.btnEllipseFillColor.Background = new SolidColorBrush(Colors.Red);
                    this.sliderEllipseTransparency.Value = 4d;
                    transparency = Math.Round(this.sliderEllipseTransparency.Value);
                    this.txtEllipseTransparency.Text = transparency.ToString();
                    this.spinEllipseWidth.Value = 1m;
                    this.cboEllipseStyle.SelectedIndex = 4;
                    this.chkEllipseFill.IsChecked = true;
                    this.chkEllipseShowValue.IsChecked = false;
                    this.cboEllipseStyle.SelectedIndex = 4;
                    this.btnEllipseBorderColor.Background = new SolidColorBrush(Colors.Yellow);
                    this.chkEllipseExtend.IsChecked = true;
                    // Price label, price range and price line defaults: style index 4 each, width
                    // 3 for the label and 1 for the other two.
                    this.btnPriceLabelColor.Background = new SolidColorBrush(Colors.White);
                    this.cboPriceLabelStyle.SelectedIndex = 4;
                    this.spinPriceLabelWidth.Value = 3m;
                    this.txtPercentageGainLoss.Text = ResourceStrings.Get(3507);
                    this.btnPriceRangeColor.Background = new SolidColorBrush(Colors.Red);
                    this.cboPriceRangeStyle.SelectedIndex = 4;
                    this.spinPriceRangeWidth.Value = 1m;
                    this.btnPriceLineColor.Background = new SolidColorBrush(Colors.DimGray);
                    this.cboPriceLineStyle.SelectedIndex = 4;
                    this.spinPriceLineWidth.Value = 1m;
                    // Five series blocks share one pattern: show value, label, line and marker
                    // set, dotted and dashed off, width 1 and visible. Colours are Yellow, Yellow,
                    // Magenta, Cyan and Purple. Show-value is on only for series 1 and 2. The
                    // style index is 1 for series 1 and 0 for the other four.
                    this.btnSeries1Color.Background = new SolidColorBrush(Colors.Yellow);
                    this.chkSeries1ShowValue.IsChecked = true;
                    this.chkSeries1ShowLabel.IsChecked = true;
                    this.chkSeries1ShowLine.IsChecked = true;
                    this.chkSeries1ShowMarker.IsChecked = true;
                    this.chkSeries1Dotted.IsChecked = false;
                    this.chkSeries1Dashed.IsChecked = false;
                    this.spinSeries1Width.Value = 1m;
                    this.cboSeries1Style.SelectedIndex = 1;
                    this.chkSeries1Visible.IsChecked = true;
                    this.btnSeries2Color.Background = new SolidColorBrush(Colors.Yellow);
                    this.chkSeries2ShowValue.IsChecked = true;
                    this.chkSeries2ShowLabel.IsChecked = true;
                    this.chkSeries2ShowLine.IsChecked = true;
                    this.chkSeries2ShowMarker.IsChecked = true;
                    this.chkSeries2Dotted.IsChecked = false;
                    this.chkSeries2Dashed.IsChecked = false;
                    this.spinSeries2Width.Value = 1m;
                    this.cboSeries2Style.SelectedIndex = 0;
                    this.chkSeries2Visible.IsChecked = true;
                    this.btnSeries3Color.Background = new SolidColorBrush(Colors.Magenta);
                    this.chkSeries3ShowValue.IsChecked = false;
                    this.chkSeries3ShowLabel.IsChecked = true;
                    this.chkSeries3ShowLine.IsChecked = true;
                    this.chkSeries3ShowMarker.IsChecked = true;
                    this.chkSeries3Dotted.IsChecked = false;
                    this.chkSeries3Dashed.IsChecked = false;
                    this.spinSeries3Width.Value = 1m;
                    this.cboSeries3Style.SelectedIndex = 0;
                    this.chkSeries3Visible.IsChecked = true;
                    this.btnSeries4Color.Background = new SolidColorBrush(Colors.Cyan);
                    this.chkSeries4ShowValue.IsChecked = false;
                    this.chkSeries4ShowLabel.IsChecked = true;
                    this.chkSeries4ShowLine.IsChecked = true;
                    this.chkSeries4ShowMarker.IsChecked = true;
                    this.chkSeries4Dotted.IsChecked = false;
                    this.chkSeries4Dashed.IsChecked = false;
                    this.spinSeries4Width.Value = 1m;
                    this.cboSeries4Style.SelectedIndex = 0;
                    this.chkSeries4Visible.IsChecked = true;
                    this.btnSeries5Color.Background = new SolidColorBrush(Colors.Purple);
                    this.chkSeries5ShowValue.IsChecked = false;
                    this.chkSeries5ShowLabel.IsChecked = true;
                    this.chkSeries5ShowLine.IsChecked = true;
                    this.chkSeries5ShowMarker.IsChecked = true;
                    this.chkSeries5Dotted.IsChecked = false;
                    this.chkSeries5Dashed.IsChecked = false;
                    this.spinSeries5Width.Value = 1m;
                    this.cboSeries5Style.SelectedIndex = 0;
                    this.chkSeries5Visible.IsChecked = true;
                    // Retest defaults: chkRetest1_382 and chkRetest5 on, chkRetest1_618 off.
                    this.chkRetest1_382.IsChecked = true;
                    this.chkRetest1_618.IsChecked = false;
                    this.chkRetest5.IsChecked = true;
                    this.chkFibRetracementFill.IsChecked = false;
                    // Fibonacci retracement fill and border start with one colour built from ARGB
                    // components with alpha 255, so it is fully opaque. The fill flag itself
                    // starts off.
                    this.btnFibRetracementFillColor.Background = new SolidColorBrush(Color.FromArgb(255, 22, 134, 176));
                    this.btnFibRetracementBorderColor.Background = new SolidColorBrush(Color.FromArgb(255, 22, 134, 176));
                    this.sliderFibRetracementTransparency.Value = 4d;
                    // The levels and labels combos receive the same resource text.
                    this.cboFibRetracementLevels.Text = ResourceStrings.Get(1821);
                    this.cboFibRetracementLabels.Text = ResourceStrings.Get(1821);
                    this.cboFibRetracementStyle.SelectedIndex = 4;
                    this.spinFibRetracementWidth.Value = 3m;
                    // The last block of this branch turns on each tool's show-price, show-value or
                    // show-scale flag, checks its Red scale radio, and checks the White retest
                    // box.
                    this.chkHorizontalLineExtend.IsChecked = true;
                    this.rdoHorizontalLineScaleRed.IsChecked = true;
                    this.chkVerticalLineShowPrice.IsChecked = true;
                    this.rdoVerticalLineScaleRed.IsChecked = true;
                    this.chkTrendLineShowPrice.IsChecked = true;
                    this.rdoTrendLineScaleRed.IsChecked = true;
                    this.chkRayShowPrice.IsChecked = true;
                    this.rdoRayScaleRed.IsChecked = true;
                    this.chkChannelShowLevels.IsChecked = true;
                    this.rdoChannelScaleRed.IsChecked = true;
                    this.chkArrowShowValue.IsChecked = true;
                    this.rdoArrowScaleRed.IsChecked = true;
                    this.chkTextShowValue.IsChecked = true;
                    this.rdoTextScaleRed.IsChecked = true;
                    this.chkRectangleShowScale.IsChecked = true;
                    this.rdoRectangleScaleRed.IsChecked = true;
                    this.chkEllipseShowScale.IsChecked = true;
                    this.rdoEllipseScaleRed.IsChecked = true;
                    this.chkPitchforkShowLevels.IsChecked = true;
                    this.rdoPitchforkScaleRed.IsChecked = true;
                    this.chkRetestExtend.IsChecked = true;
                    this.chkRetestWhite.IsChecked = true;
                    this.chkFibRetracementShowPrice.IsChecked = true;
                    this.rdoFibRetracementScaleRed.IsChecked = true;
                }
                else if (objectType == ResourceStrings.Get(1290))
                {
                    // Horizontal line branch: reloads this tool's panel from stored settings
                    // instead of fixed values. Colour, style and width come from
                    // chartSettingValues; flags, scale colour and dash array come from
                    // DrawingSettings.
                    this.btnHorizontalLineColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.HorizontalLineColor);
                    // This style combo, like the style combos in every later branch, is set
                    // through the text form of the stored style. It selects an item only when that
                    // text equals one of the combo's entries.
                    this.cboHorizontalLineStyle.Text = GlobalChartSettings.chartSettingValues.HorizontalLineStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.HorizontalLineWidth;
                    // Width goes from float to text to decimal. float.ToString and
                    // Convert.ToDecimal both use the current culture, so a stored 2 becomes "2"
                    // and then 2m, and 1.5 becomes "1.5" then 1.5m. A float small enough to print
                    // in exponent form, such as 1E-05, would not parse, ending the method in the
                    // catch. Every width and font size below uses the same conversion.
                    this.spinHorizontalLineWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    // isCurrency chooses between two numeric format strings for the selected
                    // value's text. The price label, price line and price range branches use the
                    // same switch.
                    if (GlobalChartSettings.isCurrency)
                    {
                        this.txtHoriZontalLineVal.Text = GlobalChartSettings.SelectedHoriZontalVal.ToString(ResourceStrings.Get(1740));
                    }
                    else
                    {
                        this.txtHoriZontalLineVal.Text = GlobalChartSettings.SelectedHoriZontalVal.ToString(ResourceStrings.Get(1753));
                    }
                    // The selected object is cast to HorizontalLineNew. If it is another type the
                    // cast throws, and if it is null the property read throws. Either way the
                    // catch logs the error and the rest of this branch and the preview refresh are
                    // skipped.
                    this.chkHorizontalLineShowValue.IsChecked = ((HorizontalLineNew)GlobalChartSettings.selectedObject).ShowLineValue;
                    this.chkHorizontalLineExtend.IsChecked = GlobalChartSettings.DrawingSettings.HorizontalLineExtend;
                    // The scale colour is stored as a string. An exact match with the resource key
                    // checks the Red radio. Any other value, including null, checks Green.
                    if (GlobalChartSettings.DrawingSettings.HorizontalLineScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoHorizontalLineScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoHorizontalLineScaleGreen.IsChecked = true;
                    }
                    // The shared DashArray is replaced, with the result of Clone on the tool's
                    // array, only when that array is non-null. Otherwise DashArray keeps whatever
                    // an earlier object or call left in it. Every later branch follows the same
                    // rule for its own array.
                    if (GlobalChartSettings.DrawingSettings.HorizontalLineDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.HorizontalLineDashArray.Clone();
                    }
                    this.chkHorizontalLineShowValue.IsChecked = GlobalChartSettings.DrawingSettings.HorizontalLineShowValue;
                    // This branch also reloads the lock flags of the trend line, ray, pitchfork,
                    // vertical line and channel tools from DrawingSettings.
                    this.chkTrendLineLock.IsChecked = GlobalChartSettings.DrawingSettings.LockTrendLine;
                    this.chkRayLock.IsChecked = GlobalChartSettings.DrawingSettings.LockRay;
                    this.chkPitchforkLock.IsChecked = GlobalChartSettings.DrawingSettings.PitchforkLock;
                    this.chkVerticalLineLock.IsChecked = GlobalChartSettings.DrawingSettings.LockVerticalLine;
                    this.chkChannelLock.IsChecked = GlobalChartSettings.DrawingSettings.LockChannel;
                }
                else if (objectType == ResourceStrings.Get(1923))
                {
                    // Vertical line branch: same steps as the horizontal line, but with a
                    // show-price flag instead of a value text box, and only its own lock flag.
                    this.btnVerticalLineColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.VerticalLineColor);
                    this.cboVerticalLineStyle.Text = GlobalChartSettings.chartSettingValues.VerticalLineStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.VerticalLineWidth;
                    this.spinVerticalLineWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.chkVerticalLineShowPrice.IsChecked = GlobalChartSettings.DrawingSettings.VerticalLineShowPrice;
                    if (GlobalChartSettings.DrawingSettings.VerticalLineScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoVerticalLineScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoVerticalLineScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.VerticalLineDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.VerticalLineDashArray.Clone();
                    }
                    this.chkVerticalLineLock.IsChecked = GlobalChartSettings.DrawingSettings.LockVerticalLine;
                }
                else if (objectType == ResourceStrings.Get(1311))
                {
                    // Trend line branch: show-value and both extend flags come from
                    // chartSettingValues. Show-price, scale colour, dash array and lock come from
                    // DrawingSettings.
                    this.btnTrendLineColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.TrendLineColor);
                    this.chkTrendLineShowValue.IsChecked = GlobalChartSettings.chartSettingValues.TrendLineShowValue;
                    this.chkTrendLineExtendLeft.IsChecked = GlobalChartSettings.chartSettingValues.TrendLineExtendLeft;
                    this.chkTrendLineExtendRight.IsChecked = GlobalChartSettings.chartSettingValues.TrendLineExtendRight;
                    this.cboTrendLineStyle.Text = GlobalChartSettings.chartSettingValues.TrendLineStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.TrendLineWidth;
                    this.spinTrendLineWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.chkTrendLineShowPrice.IsChecked = GlobalChartSettings.DrawingSettings.TrendLineShowPrice;
                    if (GlobalChartSettings.DrawingSettings.TrendLineScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoTrendLineScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoTrendLineScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.TrendLineDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.TrendLineDashArray.Clone();
                    }
                    this.chkTrendLineLock.IsChecked = GlobalChartSettings.DrawingSettings.LockTrendLine;
                }
                else if (objectType == ResourceStrings.Get(1330))
                {
                    // Ray branch follows the trend line steps with a single extend flag.
                    this.btnRayColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.RayColor);
                    this.chkRayShowValue.IsChecked = GlobalChartSettings.chartSettingValues.RayShowValue;
                    this.chkRayExtend.IsChecked = GlobalChartSettings.chartSettingValues.RayExtend;
                    this.cboRayStyle.Text = GlobalChartSettings.chartSettingValues.RayStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.RayWidth;
                    this.spinRayWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.chkRayShowPrice.IsChecked = GlobalChartSettings.DrawingSettings.RayShowPrice;
                    if (GlobalChartSettings.DrawingSettings.RayScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoRayScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoRayScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.RayDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.RayDashArray.Clone();
                    }
                    this.chkRayLock.IsChecked = GlobalChartSettings.DrawingSettings.LockRay;
                }
                else if (objectType == ResourceStrings.Get(1347))
                {
                    // Channel branch: colour, extend flags, width and style come from
                    // chartSettingValues. Show-levels, scale colour, dash array and lock come from
                    // DrawingSettings.
                    this.btnChannelColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.ChannelColor);
                    this.chkTrendLineExtendRight.IsChecked = GlobalChartSettings.chartSettingValues.ChannelShowValue;
                    this.chkChannelExtendLeft.IsChecked = GlobalChartSettings.chartSettingValues.ChannelExtendLeft;
                    this.chkChannelExtendRight.IsChecked = GlobalChartSettings.chartSettingValues.ChannelExtendRight;
                    float lineWidth = GlobalChartSettings.chartSettingValues.ChannelWidth;
                    this.spinChannelWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.cboChannelStyle.Text = GlobalChartSettings.chartSettingValues.ChannelStyle.ToString();
                    this.chkChannelShowLevels.IsChecked = GlobalChartSettings.DrawingSettings.ChannelShowLevels;
                    if (GlobalChartSettings.DrawingSettings.ChannelScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoChannelScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoChannelScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.ChannelDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.ChannelDashArray.Clone();
                    }
                    this.chkChannelLock.IsChecked = GlobalChartSettings.DrawingSettings.LockChannel;
                }
                else if (objectType == ResourceStrings.Get(1940))
                {
                    // Regression branch: same shape as the channel branch, with the regression
                    // colour, flags, width, style, dash array and lock.
                    this.btnRegressionColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.RegressionColor);
                    this.chkRegressionShowValue.IsChecked = GlobalChartSettings.chartSettingValues.RegressionShowValue;
                    this.chkRegressionExtendLeft.IsChecked = GlobalChartSettings.chartSettingValues.RegressionExtendLeft;
                    this.chkRegressionExtendRight.IsChecked = GlobalChartSettings.chartSettingValues.RegressionExtendRight;
                    float lineWidth = GlobalChartSettings.chartSettingValues.RegressionWidth;
                    this.spinRegressionWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.cboRegressionStyle.Text = GlobalChartSettings.chartSettingValues.RegressionStyle.ToString();
                    this.chkRegressionShowLevels.IsChecked = GlobalChartSettings.DrawingSettings.RegressionShowLevels;
                    if (GlobalChartSettings.DrawingSettings.ChannelScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoRegressionScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoRegressionScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.RegressionDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.RegressionDashArray.Clone();
                    }
                    this.chkRegressionLock.IsChecked = GlobalChartSettings.DrawingSettings.LockRegression;
                }
                else if (objectType == ResourceStrings.Get(1967))
                {
                    // Fibonacci time branch: same shape as the regression branch, with the
                    // Fibonacci time fields.
                    this.btnFibTimeColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.FibTimeColor);
                    this.chkFibTimeShowValue.IsChecked = GlobalChartSettings.chartSettingValues.FibTimeShowValue;
                    this.chkFibTimeExtendLeft.IsChecked = GlobalChartSettings.chartSettingValues.FibTimeExtendLeft;
                    this.chkFibTimeExtendRight.IsChecked = GlobalChartSettings.chartSettingValues.FibTimeExtendRight;
                    float lineWidth = GlobalChartSettings.chartSettingValues.FibTimeWidth;
                    this.spinFibTimeWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.cboFibTimeStyle.Text = GlobalChartSettings.chartSettingValues.FibTimeStyle.ToString();
                    this.chkFibTimeShowLevels.IsChecked = GlobalChartSettings.DrawingSettings.FibTimeShowLevels;
                    if (GlobalChartSettings.DrawingSettings.ChannelScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoFibTimeScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoFibTimeScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.FibTimeDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.FibTimeDashArray.Clone();
                    }
                    this.chkFibTimeLock.IsChecked = GlobalChartSettings.DrawingSettings.LockFibTime;
                }
                else if (objectType == ResourceStrings.Get(2050))
                {
                    // Gann fan branch: the integer level count is shown as text. Its dash array
                    // goes into LevelDashArray rather than DashArray, so DashArray is left
                    // unchanged on this path.
                    this.btnGannFanColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.GannFanColor);
                    int levels = GlobalChartSettings.chartSettingValues.GannFanLevels;
                    this.spinGannFanLevels.Text = levels.ToString();
                    this.chkGannFanShowValue.IsChecked = GlobalChartSettings.chartSettingValues.GannFanShowValue;
                    float lineWidth = GlobalChartSettings.chartSettingValues.GannFanWidth;
                    this.spinGannFanWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.cboGannFanStyle.Text = GlobalChartSettings.chartSettingValues.GannFanStyle.ToString();
                    this.chkGannFanShowLevels.IsChecked = GlobalChartSettings.DrawingSettings.GannFanShowLevels;
                    if (GlobalChartSettings.DrawingSettings.GannFanScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoGannFanScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoGannFanScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.GannFanDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.LevelDashArray = GlobalChartSettings.DrawingSettings.GannFanDashArray.Clone();
                    }
                    this.chkGannFanLock.IsChecked = GlobalChartSettings.DrawingSettings.LockGannFan;
                }
                else if (objectType == ResourceStrings.Get(1994))
                {
                    // Arc branch: loads colour, width, style, levels, scale colour and dash array,
                    // and reads the show-value and extend flags last from chartSettingValues. No
                    // lock box is touched.
                    this.btnArcColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.ArcColor);
                    float lineWidth = GlobalChartSettings.chartSettingValues.ArcWidth;
                    this.spinArcWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.cboArcStyle.Text = GlobalChartSettings.chartSettingValues.ArcStyle.ToString();
                    this.chkArcShowLevels.IsChecked = GlobalChartSettings.DrawingSettings.ArcShowLevels;
                    if (GlobalChartSettings.DrawingSettings.ArcScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoArcScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoArcScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.ArcDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.ArcDashArray.Clone();
                    }
                    this.chkArcShowValue.IsChecked = GlobalChartSettings.chartSettingValues.ArcShowValue;
                    this.chkArcExtend.IsChecked = GlobalChartSettings.chartSettingValues.ArcExtend;
                }
                else if (objectType == ResourceStrings.Get(2075))
                {
                    // Pitchfork branch: same steps as the trend line, with show-levels in place of
                    // show-price.
                    this.btnPitchforkColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.PitchforkColor);
                    this.chkPitchforkShowValue.IsChecked = GlobalChartSettings.chartSettingValues.PitchforkShowValue;
                    this.chkPitchforkExtendLeft.IsChecked = GlobalChartSettings.chartSettingValues.PitchforkExtendLeft;
                    this.chkPitchforkExtendRight.IsChecked = GlobalChartSettings.chartSettingValues.PitchforkExtendRight;
                    this.cboPitchforkStyle.Text = GlobalChartSettings.chartSettingValues.PitchforkStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.PitchforkWidth;
                    this.spinPitchforkWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.chkPitchforkShowLevels.IsChecked = GlobalChartSettings.DrawingSettings.PitchforkShowLevels;
                    if (GlobalChartSettings.DrawingSettings.PitchforkScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoPitchforkScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoPitchforkScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.PitchforkDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.PitchforkDashArray.Clone();
                    }
                    this.chkPitchforkLock.IsChecked = GlobalChartSettings.chartSettingValues.PitchforkLock;
                }
                else if (objectType == ResourceStrings.Get(3418) || objectType == ResourceStrings.Get(2094))
                {
                    // Text branch, reached by two object type keys. The font name goes into its
                    // combo as text, the style as its text form, and the size through the
                    // float-to-decimal conversion. The background flag and background colour
                    // follow.
                    this.btnTextColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.TextColor);
                    this.cboTextFont.Text = GlobalChartSettings.chartSettingValues.TextFontName;
                    this.cboTextStyle.Text = GlobalChartSettings.chartSettingValues.TextFontStyle.ToString();
                    float fontSize = GlobalChartSettings.chartSettingValues.TextFontSize;
                    this.spinTextSize.Value = Convert.ToDecimal(fontSize.ToString());
                    this.chkTextShowValue.IsChecked = GlobalChartSettings.DrawingSettings.TextShowValue;
                    if (GlobalChartSettings.DrawingSettings.TextScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoTextScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoTextScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.TextDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.TextDashArray.Clone();
                    }
                    this.chkTextBackground.IsChecked = GlobalChartSettings.chartSettingValues.TextBackground;
                    this.btnTextBackColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.TextBackColor);
                }
                else if (objectType == ResourceStrings.Get(2103))
                {
                    // Arrow branch: only colour, show-value, scale colour and dash array are
                    // reloaded.
                    this.btnArrowColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.ArrowColor);
                    this.chkArrowShowValue.IsChecked = GlobalChartSettings.DrawingSettings.ArrowShowValue;
                    if (GlobalChartSettings.DrawingSettings.ArrowScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoArrowScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoArrowScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.ArrowDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.ArrowDashArray.Clone();
                    }
                }
                else if (objectType == ResourceStrings.Get(1370))
                {
                    // Rectangle branch: every value here comes from DrawingSettings, none from
                    // chartSettingValues.
                    this.btnRectangleFillColor.Background = new SolidColorBrush(GlobalChartSettings.DrawingSettings.RectangleFillColor);
                    // Stored alpha (0 to 255) is mapped onto the 0 to 10 slider scale as alpha /
                    // 255 × 10, then rounded. Alpha 102 gives 4.0, so 4. Alpha 128 gives about
                    // 5.02, so 5. Alpha 255 gives 10 and alpha 0 gives 0.
                    this.sliderRectangleTransparency.Value = Math.Round(GlobalChartSettings.DrawingSettings.RectangleAlpha / 255f * 10f);
                    // The text box is filled from the slider after the assignment, so it shows the
                    // slider's own value, rounded.
                    double transparency = Math.Round(this.sliderRectangleTransparency.Value);
                    this.txtRectangleTransparency.Text = transparency.ToString();
                    this.chkRectangleFill.IsChecked = GlobalChartSettings.DrawingSettings.RectangleFill;
                    this.cboRectangleStyle.Text = GlobalChartSettings.DrawingSettings.RectangleStyle.ToString();
                    float lineWidth = GlobalChartSettings.DrawingSettings.RectangleWidth;
                    this.spinRectangleWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.chkRectangleShowValue.IsChecked = GlobalChartSettings.DrawingSettings.RectangleShowValue;
                    this.btnRectangleBorderColor.Background = new SolidColorBrush(GlobalChartSettings.DrawingSettings.RectangleBorderColor);
                    this.chkRectangleExtend.IsChecked = GlobalChartSettings.DrawingSettings.RectangleExtend;
                    // Snap uses the single SnapToPrice setting, which the ellipse branch also
                    // reads, so both snap boxes reflect one stored value.
                    this.chkRectangleSnap.IsChecked = GlobalChartSettings.DrawingSettings.SnapToPrice;
                    this.chkRectangleExtend.IsChecked = GlobalChartSettings.DrawingSettings.RectangleExtend;
                    this.chkRectangleShowScale.IsChecked = GlobalChartSettings.DrawingSettings.RectangleShowScale;
                    if (GlobalChartSettings.DrawingSettings.RectangleScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoRectangleScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoRectangleScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.RectangleDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.RectangleDashArray.Clone();
                    }
                }
                else if (objectType == ResourceStrings.Get(1391))
                {
                    // Ellipse branch: same steps as the rectangle branch using the ellipse fields,
                    // including the alpha-to-slider mapping and the rounded text mirror.
                    this.btnEllipseFillColor.Background = new SolidColorBrush(GlobalChartSettings.DrawingSettings.EllipseFillColor);
                    this.sliderEllipseTransparency.Value = Math.Round(GlobalChartSettings.DrawingSettings.EllipseAlpha / 255f * 10f);
                    double transparency = Math.Round(this.sliderEllipseTransparency.Value);
                    this.txtEllipseTransparency.Text = transparency.ToString();
                    this.chkEllipseFill.IsChecked = GlobalChartSettings.DrawingSettings.EllipseFill;
                    this.cboEllipseStyle.Text = GlobalChartSettings.DrawingSettings.EllipseStyle.ToString();
                    float lineWidth = GlobalChartSettings.DrawingSettings.EllipseWidth;
                    this.spinEllipseWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.chkEllipseShowValue.IsChecked = GlobalChartSettings.DrawingSettings.EllipseShowValue;
                    this.btnEllipseBorderColor.Background = new SolidColorBrush(GlobalChartSettings.DrawingSettings.EllipseBorderColor);
                    this.chkEllipseSnap.IsChecked = GlobalChartSettings.DrawingSettings.SnapToPrice;
                    this.chkEllipseExtend.IsChecked = GlobalChartSettings.DrawingSettings.EllipseExtend;
                    this.chkEllipseShowScale.IsChecked = GlobalChartSettings.DrawingSettings.EllipseShowScale;
                    if (GlobalChartSettings.DrawingSettings.EllipseScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoEllipseScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoEllipseScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.EllipseDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.EllipseDashArray.Clone();
                    }
                }
                else if (objectType == ResourceStrings.Get(2116))
                {
                    // Price label branch: after colour, style and width, the selected line value
                    // is formatted into PriceLabelText and the stored percentage text is restored.
                    this.btnPriceLabelColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.PriceLabelColor);
                    this.cboPriceLabelStyle.Text = GlobalChartSettings.chartSettingValues.PriceLabelStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.PriceLabelWidth;
                    this.spinPriceLabelWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    if (GlobalChartSettings.isCurrency)
                    {
                        this.PriceLabelText.Text = GlobalChartSettings.SelectedLineVal.ToString(ResourceStrings.Get(1740));
                    }
                    else
                    {
                        this.PriceLabelText.Text = GlobalChartSettings.SelectedLineVal.ToString(ResourceStrings.Get(1753));
                    }
                    this.txtPercentageGainLoss.Text = GlobalChartSettings.DrawingSettings.PriceLabelPercentage;
                }
                else if (objectType == ResourceStrings.Get(2152))
                {
                    // Price line branch: the value text box shows SelectedLineVal, the same global
                    // that the price label and price range branches format.
                    this.btnPriceLineColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.PriceLineColor);
                    this.cboPriceLineStyle.Text = GlobalChartSettings.chartSettingValues.PriceLineStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.PriceLineWidth;
                    this.spinPriceLineWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    if (GlobalChartSettings.isCurrency)
                    {
                        this.txtPriceLineValue.Text = GlobalChartSettings.SelectedLineVal.ToString(ResourceStrings.Get(1740));
                    }
                    else
                    {
                        this.txtPriceLineValue.Text = GlobalChartSettings.SelectedLineVal.ToString(ResourceStrings.Get(1753));
                    }
                }
                else if (objectType == ResourceStrings.Get(2135))
                {
                    // Price range branch: same steps as the price line branch, applied to its own
                    // controls.
                    this.btnPriceRangeColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.PriceRangeColor);
                    this.cboPriceRangeStyle.Text = GlobalChartSettings.chartSettingValues.PriceRangeStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.PriceRangeWidth;
                    this.spinPriceRangeWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    if (GlobalChartSettings.isCurrency)
                    {
                        this.txtPriceRangeValue.Text = GlobalChartSettings.SelectedLineVal.ToString(ResourceStrings.Get(1740));
                    }
                    else
                    {
                        this.txtPriceRangeValue.Text = GlobalChartSettings.SelectedLineVal.ToString(ResourceStrings.Get(1753));
                    }
                }
                else if (objectType == ResourceStrings.Get(1904))
                {
                    // Retest branch: the three level boxes and the extend flag come straight from
                    // DrawingSettings. The colour string checks the White box on a match with the
                    // resource key and the Black box otherwise.
                    this.chkRetest1_382.IsChecked = GlobalChartSettings.DrawingSettings.Retest1_382;
                    this.chkRetest1_618.IsChecked = GlobalChartSettings.DrawingSettings.Retest1_618;
                    this.chkRetest5.IsChecked = GlobalChartSettings.DrawingSettings.Retest5;
                    this.chkRetestExtend.IsChecked = GlobalChartSettings.DrawingSettings.RetestExtend;
                    if (GlobalChartSettings.DrawingSettings.RetestColor == ResourceStrings.Get(3510))
                    {
                        this.chkRetestWhite.IsChecked = true;
                    }
                    else
                    {
                        this.chkRetestBlack.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.RetestDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.RetestDashArray.Clone();
                    }
                }
                else if (objectType == ResourceStrings.Get(1849))
                {
                    // Fibonacci retracement branch: fill flag, levels and labels come from
                    // DrawingSettings, while colours, style and width come from
                    // chartSettingValues. Alpha uses the same 0 to 10 mapping as the rectangle
                    // branch. For example, alpha 255 puts the slider at 10.
                    this.chkFibRetracementFill.IsChecked = GlobalChartSettings.DrawingSettings.FibRetracementFill;
                    this.btnFibRetracementFillColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.FibRetracementFillColor);
                    this.btnFibRetracementBorderColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.FibRetracementBorderColor);
                    this.sliderFibRetracementTransparency.Value = Math.Round(GlobalChartSettings.DrawingSettings.FibRetracementAlpha / 255f * 10f);
                    this.cboFibRetracementLevels.Text = GlobalChartSettings.DrawingSettings.FibRetracementLevels;
                    this.cboFibRetracementLabels.Text = GlobalChartSettings.DrawingSettings.FibRetracementLabels;
                    this.cboFibRetracementStyle.Text = GlobalChartSettings.chartSettingValues.FibRetracementStyle.ToString();
                    float lineWidth = GlobalChartSettings.chartSettingValues.FibRetracementWidth;
                    this.spinFibRetracementWidth.Value = Convert.ToDecimal(lineWidth.ToString());
                    this.chkTextShowValue.IsChecked = GlobalChartSettings.DrawingSettings.TextShowValue;
                    this.chkFibRetracementShowPrice.IsChecked = GlobalChartSettings.DrawingSettings.FibRetracementShowPrice;
                    if (GlobalChartSettings.DrawingSettings.TextScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoFibRetracementScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoFibRetracementScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.FibRetracementDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.DashArray = GlobalChartSettings.DrawingSettings.FibRetracementDashArray.Clone();
                    }
                }
                else if (objectType == ResourceStrings.Get(2023))
                {
                    // Key spot branch: size is converted with Convert.ToDecimal straight from the
                    // stored value, not through text, while transparency is written as text into
                    // the spin control's Text. Its dash array goes into KeySpotLineDashArray,
                    // leaving DashArray unchanged.
                    this.chkKeySpotShowLabel.IsChecked = GlobalChartSettings.DrawingSettings.KeySpotShowLabel;
                    this.btnKeySpotTextColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.KeySpotTextColor);
                    this.btnKeySpotBackColor.Background = new SolidColorBrush(GlobalChartSettings.chartSettingValues.KeySpotBackColor);
                    this.cboKeySpotStyle.Text = GlobalChartSettings.chartSettingValues.KeySpotStyle.ToString();
                    this.spinKeySpotSize.Value = Convert.ToDecimal(GlobalChartSettings.chartSettingValues.KeySpotSize);
                    float keySpotTransparency = GlobalChartSettings.chartSettingValues.KeySpotTransparency;
                    this.spinKeySpotTransparency.Text = keySpotTransparency.ToString();
                    if (GlobalChartSettings.DrawingSettings.KeySpotScaleColor == ResourceStrings.Get(3510))
                    {
                        this.rdoKeySpotScaleRed.IsChecked = true;
                    }
                    else
                    {
                        this.rdoKeySpotScaleGreen.IsChecked = true;
                    }
                    if (GlobalChartSettings.DrawingSettings.KeySpotDashArray != null)
                    {
                        GlobalChartSettings.DrawingSettings.KeySpotLineDashArray = GlobalChartSettings.DrawingSettings.KeySpotDashArray.Clone();
                    }
                    this.chkKeySpotShowValue.IsChecked = GlobalChartSettings.chartSettingValues.KeySpotShowValue;
                    this.chkKeySpotExtend.IsChecked = GlobalChartSettings.chartSettingValues.KeySpotExtend;
                }
                // Runs after whichever branch matched, or after none, so the preview reflects the
                // controls as they now stand. Because it receives null arguments, RefreshPreview
                // must not read its parameters. An exception anywhere above skips this call.
                this.RefreshPreview(null, null);
            }
            catch (Exception ex)
            {
                // Only the exception message is passed on, with this window as the source. The
                // exception type and stack trace are not included in this call.
                GeneralEvents.Reference.LogError(this, ex.Message);
            }
        }
    }
}
