/*
 * Loads the stored chart-drawing settings into this settings window's controls, and writes the
 * Fibonacci fan controls back into those settings. InitilizeDefaultSettings takes the settings
 * object from ChartSettingZoomer.GetChartSettingOBJ() and switches on
 * GlobalChartSettings.selectedObjectType. The chosen case decides which tabs are shown or selected
 * and which controls are filled, and it copies the object's colour, dash style, thickness and
 * flags into temp fields that outlive the call. Unless an exception ends it early, it then fills
 * the listing font and the period separator and ruler colours for every object type.
 * SaveFibFanSettings copies the fan controls, and the tempFibFanSeries field filled by the
 * "fibfan" case, back through the same accessor. Both methods log any exception through
 * GeneralEvents.Reference.GetFunctionHistory instead of letting it escape.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Drawing;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
     
        /// <summary>
        /// Fills the dialog from the current chart settings and has no return value. A null
        /// selectedObjectType, or a string that matches no case, skips the switch entirely, so only
        /// the listing font and the period separator and ruler colours are set.
        /// </summary>
        public void InitilizeDefaultSettings()
        {
         
            // One try block covers every step, so an exception in any case skips all the steps
            // after it, including the listing font and the ruler and separator brushes.
            try
            {
                // The settings are fetched once into cs and every case reads from it. The save
                // method below writes to the same accessor instead.
                ChartSettings cs = ChartSettingZoomer.GetChartSettingOBJ();
                if (GlobalChartSettings.selectedObjectType != null)
                {
                    // The cases compare exact, case-sensitive strings, so a value such as "FibArc"
                    // would match none of them and leave every tab as it was.
                    switch (GlobalChartSettings.selectedObjectType)
                    {
                        case "fibonacci":
                            // Only this case makes all nine Fibonacci tabs visible at once before
                            // selecting the main one. The other cases rely on
                            // Utility.setVisibility or on the tab already being visible.
                            FibonacciSettingsTab.Visibility = Visibility.Visible;
                            FibExtensionSettingsTab.Visibility = Visibility.Visible;
                            RANewSettingsTab.Visibility = Visibility.Visible;
                            FibLineSettingsTab.Visibility = Visibility.Visible;
                            FibRetraceSettingsTab.Visibility = Visibility.Visible;
                            FibRetExtSettingsTab.Visibility = Visibility.Visible;
                            TrendLineSettingsTab.Visibility = Visibility.Visible;
                            FibTableSettingsTab.Visibility = Visibility.Visible;
                            FibPitchforkSettingsTab.Visibility = Visibility.Visible;
                            Utility.setSelectedTab(this, FibonacciSettingsTab);
                            // Each colour is rebuilt channel by channel as a WPF colour for the
                            // border brush. For example, A=255, R=0, G=128, B=255 gives an opaque
                            // blue brush, and A=0 gives a fully transparent swatch.
                            borderFibLevelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibLevelColor.A, cs.fibLevelColor.R, cs.fibLevelColor.G, cs.fibLevelColor.B));
                            borderTrendLineColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibTrendColor.A, cs.fibTrendColor.R, cs.fibTrendColor.G, cs.fibTrendColor.B));
                            borderFibZoneColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibZoneColor.A, cs.fibZoneColor.R, cs.fibZoneColor.G, cs.fibZoneColor.B));
                            borderFibBandColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibBandColor.A, cs.fibBandColor.R, cs.fibBandColor.G, cs.fibBandColor.B));
                            borderFibGridColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibGridColor.A, cs.fibGridColor.R, cs.fibGridColor.G, cs.fibGridColor.B));

                            // The font is built from the stored name, size and style. Its Name,
                            // Style and Size are then read back from the resulting font, so the
                            // text below shows what the font actually resolved to, not the raw
                            // stored values.
                            fibTimesFontDialog.Font = new System.Drawing.Font(cs.fibTimesFontName, cs.fibTimesFontSize, cs.fibTimesFontStyle);
                            // Formats the summary as "name , style , size" with spaces around the
                            // commas. A 9.75-point regular font reads "... , Regular , 9.75"
                            // because Size is widened to double before being turned into text.
                            FontSettingsArea.Text = fibTimesFontDialog.Font.Name + " , " + fibTimesFontDialog.Font.Style.ToString() + " , " + Convert.ToDouble(fibTimesFontDialog.Font.Size).ToString();
                            txtFibTableBackgroundColor.Text = cs.fibTableBackColor;
                            chkFibTimesShowLabel.IsChecked = cs.fibTimesShowLabel;
                            chkFibTimesShowPercent.IsChecked = cs.fibTimesShowPercent;
                            chkFibTimesShowPrice.IsChecked = cs.fibTimesShowPrice;
                            chkFibTimesSnapToPrice.IsChecked = cs.fibTimesSnapToPrice;
                            chkFibTimesShowTime.IsChecked = cs.fibTimesShowTime;
                            // The numeric settings go through a string before becoming a decimal
                            // for the spinner, so 2.5 becomes "2.5" and then 2.5m. The round trip
                            // relies on the same culture for both conversions.
                            spnFibTimesSize.Value = Convert.ToDecimal(cs.fibTimesSize.ToString());
                            spnFibTimesWidth.Value = Convert.ToDecimal(cs.fibTimesWidth.ToString());
                            break;
                        case "fibretracement":
                            {
                                Utility.setSelectedTab(this, FibRetraceSettingsTab);
                                // These three fields hold the selected object's colour, dash style
                                // and thickness as instance state. Each case that sets them
                                // overwrites the values left by any earlier call.
                                tempColor = cs.fibRetColorStyle;
                                tempDashStyle = cs.fibRetDashStyle;
                                tempThickness = cs.fibRetThickness;

                                this.borderFibRetColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibRetColorStyle.A, cs.fibRetColorStyle.R, cs.fibRetColorStyle.G, cs.fibRetColorStyle.B));
                                FibRetThickness.Value = Convert.ToDecimal(cs.fibRetThickness.ToString());
                                // The dash style is shown by its enum name, for example "Dash",
                                // not by its number.
                                FibRetDashstyle.Text = cs.fibRetDashStyle.ToString();
                                break;
                            }
                        case "extensionline":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                // Fibonacci access counts as granted only if the module key exists
                                // and its value is true. ContainsKey runs first, so a user with no
                                // entry gets the colour tab instead of a KeyNotFoundException. The
                                // same check recurs in the cases below.
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                Utility.setSelectedTab(this, FibExtensionSettingsTab);
                                tempColor = cs.fibExtColorStyle;
                                tempDashStyle = cs.fibExtDashStyle;
                                tempThickness = cs.fibExtThickness;

                                this.borderFibExtColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibExtColorStyle.A, cs.fibExtColorStyle.R, cs.fibExtColorStyle.G, cs.fibExtColorStyle.B));
                                FibExtDashstyle.Text = cs.fibExtDashStyle.ToString();
                                FibExtThickness.Value = Convert.ToDecimal(cs.fibExtThickness.ToString());
                                break;
                            }
                        case "rasetting":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                Utility.setSelectedTab(this, RANewSettingsTab);
                                // tempRetSeries first receives the table series, and the series
                                // assignment at the end of this case replaces it with cs.raSeries.
                                tempRetSeries = cs.fibTableSeries;

                                tempColor = cs.raColorStyle;
                                tempDashStyle = cs.raDashStyle;
                                tempThickness = cs.raThickness;

                                RANewDashstyle.Text = cs.raDashStyle.ToString();
                                RANewThickness.Value = Convert.ToDecimal(cs.raThickness.ToString());

                                // Each chained assignment stores the flag in its temp field and in
                                // the checkbox from the same source value, so the two start out
                                // equal.
                                chkRANewObjectSnapToPrice.IsChecked = tempRetSnapToPrice =
                                    cs.raSnapToPrice;
                                chkRANewObjectShowPercentage.IsChecked = tempRetShowPercent =
                                    cs.raShowPercentage;
                                chkRANewObjectShowPrice.IsChecked = tempRetShowPrice =
                                    cs.raShowPrice;
                                // SelectedItem is set to the stored series object. A selector
                                // normally leaves nothing selected when that value is not among
                                // its items.
                                cmbRANewSeries.SelectedItem = tempRetSeries = cs.raSeries;
                                break;
                            }
                        case "fibfan":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                Utility.setSelectedTab(this, FibFanSettingsTab);
                                // The fan series is copied here and again at the end of this case.
                                // SaveFibFanSettings later writes tempFibFanSeries back into the
                                // settings.
                                tempFibFanSeries = cs.fibFanSeries;

                                tempColor = cs.fibFanColorStyle;
                                tempDashStyle = cs.fibFanDashStyle;
                                tempThickness = cs.fibFanThickness;

                                FibFanDashstyle.Text = cs.fibFanDashStyle.ToString();
                                FibFanThickness.Value = Convert.ToDecimal(cs.fibFanThickness.ToString());

                                FibFanObjectSnapToPrice.IsChecked = tempFibFanSnapToPrice = cs.fanSnapToPrice;
                                FibFanObjectShowPercentage.IsChecked = tempFibFanShowPercent = cs.fanShowPercentage;
                                FibFanObjectShowPrice.IsChecked = tempFibFanShowPrice = cs.fanShowPrice;
                                // The direction flag goes straight to its checkbox without a temp
                                // field, unlike the snap, percentage and price flags above it.
                                FibFanShowDirection.IsChecked = cs.showFibFanDirection;

                                cmbFibFanSeries.SelectedItem = tempFibFanSeries = cs.fibFanSeries;
                                
                                break;
                            }
                        case "fibarc":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                Utility.setSelectedTab(this, FibArcSettingsTab);
                                // The arc case follows the fan case step for step, with the
                                // arc-specific setting fields and controls.
                                tempFibArcSeries = cs.fibArcSeries;

                                tempColor = cs.fibArcColorStyle;
                                tempDashStyle = cs.fibArcDashStyle;
                                tempThickness = cs.fibArcThickness;

                                FibArcDashstyle.Text = cs.fibArcDashStyle.ToString();
                                FibArcThickness.Value = Convert.ToDecimal(cs.fibArcThickness.ToString());

                                FibArcObjectSnapToPrice.IsChecked = tempFibArcSnapToPrice = cs.fibArcSnapToPrice;
                                FibArcObjectShowPercentage.IsChecked = tempFibArcShowPercent = cs.fibArcShowPercentage;
                                FibArcObjectShowPrice.IsChecked = tempFibArcShowPrice = cs.fibArcShowPrice;
                                FibArcShowDirection.IsChecked = cs.showFibArcDirection;

                                cmbFibArcSeries.SelectedItem = tempFibArcSeries = cs.fibArcSeries;
                                break;
                            }
                        case "pitchfork":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                // This case selects no tab. It only fills the pitchfork controls
                                // on whichever tab is already showing.
                                tempColor = cs.fibPitchforkColorStyle;
                                tempDashStyle = cs.fibPitchforkDashStyle;
                                tempThickness = cs.fibPitchforkThickness;

                                FibPitchforkDashstyle.Text = cs.fibPitchforkDashStyle.ToString();
                                FibPitchforkThickness.Value = Convert.ToDecimal(cs.fibPitchforkThickness.ToString());
                                SharkSnapToPrice.IsChecked = cs.fibPitchforkSnapToPrice;
                                // sharkPitchMode is converted to decimal directly, without the
                                // string round trip used for the thicknesses.
                                SharkPitchMode.Value = Convert.ToDecimal(cs.sharkPitchMode);
                                // This reads the retracement snap flag (raSnapToPrice), not the
                                // pitchfork one set on the line above, and also stores it in
                                // tempRetSnapToPrice.
                                FibRetSnapToPrice.IsChecked = tempRetSnapToPrice = cs.raSnapToPrice;
                                break;
                            }
                        case "UNREADABLE_OBJECT_TYPE_1":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                Utility.setSelectedTab(this, FibTableSettingsTab);
                                // Only the colour is cached here. tempDashStyle and tempThickness
                                // keep whatever a previous call left in them.
                                tempColor = cs.fibTableColorStyle;

                                chkFibTableShowLabel.IsChecked = tempFibShowLabel = cs.fibTableShowLabel;
                                chkFibTableShowPercent.IsChecked = tempFibShowPercent = cs.fibTableShowPercent;
                                chkFibTableShowPrice.IsChecked = tempFibShowPrice = cs.fibTableShowPrice;
                                chkFibTableSnapToPrice.IsChecked = tempFibSnapToPrice = cs.fibTableSnapToPrice;
                                // The series goes into tempFiboSeries, a different field from
                                // tempRetSeries used by the "rasetting" case.
                                cmbFibTableSeries.SelectedItem = tempFiboSeries = cs.fibTableSeries;
                                spnFibTableSize.Value = Convert.ToDecimal(cs.fibTableFontSize.ToString());
                                // The same font size is shown in two controls: as a spinner value
                                // and as the combo box text.
                                cmbFibTableFontSize.Text = cs.fibTableFontSize.ToString();
                                break;
                            }
                        case "UNREADABLE_OBJECT_TYPE_2":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                Utility.setSelectedTab(this, TrendLineSettingsTab);
                                tempColor = cs.trendLineColorStyle;
                                tempDashStyle = cs.trendLineDashStyle;
                                tempThickness = cs.trendLineThickness;

                                TrendLineDashstyle.Text = cs.trendLineDashStyle.ToString();
                                TrendLineThickness.Value = Convert.ToDecimal(cs.trendLineThickness.ToString());
                                // This case sets borderTrendLineColor from trendLineColorStyle.
                                // The "fibonacci" case sets the same border from fibTrendColor, so
                                // the swatch depends on which case last ran.
                                borderTrendLineColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.trendLineColorStyle.A, cs.trendLineColorStyle.R, cs.trendLineColorStyle.G, cs.trendLineColorStyle.B));
                                // The left and right extension flags are cached in tempTLeftExt
                                // and tempTRightExt alongside their checkboxes.
                                chkTrendLineLeftExtension.IsChecked = tempTLeftExt = cs.trendLineLeftExtension;
                                chkTrendLineRightExtension.IsChecked = tempTRightExt = cs.trendLineRightExtension;
                                break;
                            }
                        case "fibretracementextension":
                            {
                                Utility.setSelectedTab(this, FibRetExtSettingsTab);
                                tempColor = cs.fibColorStyle;

                                this.FibonacciFontcolor.Text = cs.fibFontName;
                                // Enum.GetName returns a name only for a single defined FontStyle
                                // value. A combined value such as Bold|Italic (3) has no defined
                                // name, so null is passed on.
                                this.FibonacciFontStyle.Text = Enum.GetName(typeof(System.Drawing.FontStyle), cs.fibFontStyle);
                                this.FibonacciFontSize.Value = Convert.ToDecimal(cs.fibFontSize.ToString());
                                this.borderFibColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibColorStyle.A, cs.fibColorStyle.R, cs.fibColorStyle.G, cs.fibColorStyle.B));
                                // The label checkbox is always cleared here, not loaded from the
                                // stored settings.
                                this.FibonacciShowLabel.IsChecked = false;
                                this.borderFibRetExtColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibRetExtColorStyle.A, cs.fibRetExtColorStyle.R, cs.fibRetExtColorStyle.G, cs.fibRetExtColorStyle.B));
                                break;
                            }
                        case "UNREADABLE_OBJECT_TYPE_3":
                            {
                                // Only the tab selection, the colour cache and one colour swatch
                                // are set for this type.
                                Utility.setSelectedTab(this, FibLineSettingsTab);
                                tempColor = cs.fibLineColorStyle;

                                this.borderFibLineColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cs.fibLineColorStyle.A, cs.fibLineColorStyle.R, cs.fibLineColorStyle.G, cs.fibLineColorStyle.B));
                                break;
                            }
                        case "timecycle":
                            {
                                Global.Constants.eAccessModule module = Global.Constants.eAccessModule.Fibonacci;
                                if (UserInfo.DicModule.ContainsKey(module) && UserInfo.DicModule[module])
                                {
                                    Utility.setVisibility(this, FibonacciToolsTab);
                                }
                                else
                                    Utility.setVisibility(this, ColorSettingsTab);

                                Utility.setSelectedTab(this, FibTimeSettingsTab);
                                // Like the fan series, the time-cycle series is copied before and
                                // after the style fields, and the second copy comes from the same
                                // cs.fibTimeSeries.
                                tempFibTimeSeries = cs.fibTimeSeries;

                                tempColor = cs.fibTimeColorStyle;
                                tempDashStyle = cs.fibTimeDashStyle;
                                tempThickness = cs.fibTimeThickness;

                                FibTimeDashstyle.Text = cs.fibTimeDashStyle.ToString();
                                FibTimeThickness.Value = Convert.ToDecimal(cs.fibTimeThickness.ToString());

                                // The snap flag is shown in the checkbox only and is not copied
                                // into any temp field.
                                FibTimeObjectSnapToPrice.IsChecked = cs.fibTimeSnapToPrice;

                                cmbFibTimeSeries.SelectedItem = tempFibTimeSeries = cs.fibTimeSeries;
                                break;
                            }
                        case "UNREADABLE_OBJECT_TYPE_4":
                            {
                                // This type always shows the generic colour tab, with no module
                                // access check.
                                Utility.setVisibility(this, ColorSettingsTab);

                                tempColor = cs.objColorStyle;
                                tempDashStyle = cs.objDashStyle;
                                tempThickness = cs.objThickness;
                                
                                LineDashstyle.Text = cs.objDashStyle.ToString();
                                LineThicknessColorsetting.Value = Convert.ToDecimal(cs.objThickness.ToString());
                                ObjectSnapToPrice.IsChecked = cs.objSnapToPrice;
                                // The font size is converted straight to decimal for the spinner,
                                // unlike the thicknesses above.
                                spnObjectFontSize.Value = Convert.ToDecimal(cs.objFontSize);
                                chkObjectShowLabel.IsChecked = cs.objShowLabel;
                                break;
                            }
                    }
                }

                // From here on, every object type runs the same steps, including a null or
                // unmatched one.
                listingFontDialog.Font = Constants.GetListingFont(cs.myDataListingStyle);
                // This summary joins name, style and size with bare commas, unlike the spaced " ,
                // " format used for the Fibonacci times font.
                ListStyle.Text = listingFontDialog.Font.Name + "," + listingFontDialog.Font.Style.ToString() + "," + listingFontDialog.Font.Size.ToString();

                // Both button brushes are built by Utility.CreateSolidColorBrush from the stored
                // colours, not by the FromArgb channel copy used for the borders.
                btnPeriodSep.Background = Utility.CreateSolidColorBrush(cs.periodSepColor);
                btnRuler.Background = Utility.CreateSolidColorBrush(cs.rulerColor);
             
            }
            catch (Exception ex)
            {
                // Logs ex.ToString(), which includes the exception type and stack trace. The
                // window stays open, with whatever controls were already filled.
                GeneralEvents.Reference.GetFunctionHistory(this, ex.ToString());

            }
        }
        //FibFan Color Settings
        private void SaveFibFanSettings()
        {
            // Every setting is written through a new GetChartSettingOBJ() call, in order. If a
            // later step throws, the settings written before it stay changed and those after it do
            // not.
            try
            {
                ChartSettingZoomer.GetChartSettingOBJ().fibFanThickness = Convert.ToSingle(FibFanThickness.Value.ToString());
                // Casting IsChecked to bool throws InvalidOperationException when the checkbox is
                // in its null state. That sends control to the catch block with only the thickness
                // already saved.
                ChartSettingZoomer.GetChartSettingOBJ().showFibFanDirection = (bool)FibFanShowDirection.IsChecked;
                ChartSettingZoomer.GetChartSettingOBJ().fanFontSetting = fibFanFont;

                // FibFanSeries1 being checked chooses its Tag as the series type. Anything else,
                // including a null IsChecked, falls to FibFanSeries2.
                if (this.FibFanSeries1.IsChecked == true)
                {
                    ChartSettingZoomer.GetChartSettingOBJ().fanSeriesType = this.FibFanSeries1.Tag.ToString();
                }
                else
                {
                    ChartSettingZoomer.GetChartSettingOBJ().fanSeriesType = this.FibFanSeries2.Tag.ToString();
                    // Only in the second series mode are the stored fan levels trimmed, and only
                    // when they are not null. For example, " 0.382,0.618 " becomes "0.382,0.618".
                    if (ChartSettingZoomer.GetChartSettingOBJ().fanLevels != null)
                        ChartSettingZoomer.GetChartSettingOBJ().fanLevels = ChartSettingZoomer.GetChartSettingOBJ().fanLevels.Trim();
                }

                ChartSettingZoomer.GetChartSettingOBJ().fanShowLabel = (bool)FibFanObjectShowLabel.IsChecked;
                ChartSettingZoomer.GetChartSettingOBJ().fanSnapToPrice = (bool)FibFanObjectSnapToPrice.IsChecked;
                ChartSettingZoomer.GetChartSettingOBJ().fanShowPrice = (bool)FibFanObjectShowPrice.IsChecked;
                ChartSettingZoomer.GetChartSettingOBJ().fanShowPercentage = (bool)FibFanObjectShowPercentage.IsChecked;

                // The background text is turned into a colour, and its channels are then packed
                // into one integer for fanFontBackColor. The argument order is R, G, B, A.
                System.Windows.Media.Color sBackColor = Constants.ColorToHex(txtFibFanBackgroundColor.Text);
                ChartSettingZoomer.GetChartSettingOBJ().fanFontBackColor = Constants.IntegerFromRGB(sBackColor.R, sBackColor.G, sBackColor.B, sBackColor.A);
                // The series is saved from the field filled by the "fibfan" case, not read from
                // cmbFibFanSeries at save time.
                ChartSettingZoomer.GetChartSettingOBJ().fibFanSeries = tempFibFanSeries;
               
            }
            catch (Exception ex)
            {
                // A bad entry, such as text that does not parse as a colour, ends the save here.
                // The message and inner exception are logged and the user is told to correct the
                // inputs.
                GeneralEvents.Reference.GetFunctionHistory(this, "The valus given are in Invalid format, Please give the valid inputs!" + "\n\n" + ex.Message + "" + ex.InnerException);
                // The message box is owned by this window, so it appears over the dialog and must
                // be closed before the user can return to it.
                MessageBox.Show(this, "The valus given are in Invalid format, Please give the valid inputs!" + "\n\n" + ex.Message);
            }
        }
    }
}
