/*
 * Shows a WPF settings dialog for chart appearance and chart drawing objects, loads the shared
 * GlobalChartSettings.ChartSettingValues into its controls, and writes the user's choices back
 * when OK is pressed. GlobalChartSettings.selectedObjectType picks the mode. "General" shows every
 * tab and saves the whole settings object to disk. Each single-object type shows one tab and hands
 * its values to GlobalChartSettings' Selected… fields. While the dialog is open, edits go into
 * temp fields, working lists and the colored borders, and nothing shared changes until btnOK_Click
 * reads them. After applying, the dialog raises OnObjectAppearenceChanged for SelectedObject, and
 * raises OnShowPreOpenDataChanged when that flag changed.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
	/// <summary>
	/// Interaction logic for GraphSettingsControl.xaml
	/// </summary>
	public partial class GraphSettingsControl : Window
	{
        /// <summary>
        /// Mode of the retracement level editor: "Edit" makes btnRetSeriesOK_Click replace the
        /// selected level, "NoEdit" makes it append a new one; no other value is assigned anywhere
        /// in this class.
        /// </summary>
        private string reltemp = "NoEdit";
        /// <summary>
        /// Same two-state mode as reltemp, but for the Fibonacci level editor driven by
        /// btnFibSeriesOK_Click.
        /// </summary>
        private string relFiboTemp = "NoEdit";
        /// <summary>
        /// Static, so all instances of the dialog share one generator; only CreateChartBall draws
        /// from it.
        /// </summary>
        private static Random random = new Random();
        /// <summary>
        /// Working list of Fibonacci levels bound to lbFiboLevel1; additions, edits and deletes
        /// happen here, and only btnOK_Click or SaveGraphSettingValues hand it on.
        /// </summary>
        public System.Collections.Generic.List<float> tempFiboSeries;
        public bool tempFibSnapToPrice;
        public bool tempFibShowPrice;
        public bool tempFibShowPercent;
        public bool tempFibShowLabel;

        /// <summary>
        /// Working list of retracement levels bound to lbRetSeries, edited the same way as
        /// tempFiboSeries.
        /// </summary>
        public System.Collections.Generic.List<float> tempRetSeries;
        public bool tempRetSnapToPrice;
        public bool tempRetShowPrice;
        public bool tempRetShowPercent;
        public bool tempRetShowLabel;
        /// <summary>
        /// Working trend-line snap flag, filled from settings during initialisation and then
        /// updated by its checkbox click handler.
        /// </summary>
        public bool tempTrendSnapToPrice;

        public GraphSettingsControl()
        {
            // Must run first, because every named control used below is created here.
            InitializeComponent();

            // Window.GetWindow(this) resolves to this window itself, so the theme colour becomes
            // the dialog background.
            this.ApplyTheme();
            CreateChartBall();

            // Runs last, so that the tabs, pickers and lists it fills already exist.
            InitilizeDefaultSettings();
        }

        /// <summary>
        /// Raised once by btnOK_Click after the values are applied, and only when SelectedObject is
        /// not null; the sender argument is that object.
        /// </summary>
        public event GraphObjectAppearenceHandler OnObjectAppearenceChanged;
        public delegate void GraphObjectAppearenceHandler(object sender);
        /// <summary>
        /// Raised by btnOK_Click only when ShowPreOpenData differs from the value it had before
        /// applying, and it carries the new value.
        /// </summary>
        public event OnShowPreOpenDataChangedHandler OnShowPreOpenDataChanged;
        public delegate void OnShowPreOpenDataChangedHandler(bool showPreOpenData);

        object thisObject = null;
        /// <summary>
        /// The chart object the dialog edits; the dialog never reads it except to pass it to
        /// OnObjectAppearenceChanged.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return thisObject;
            }
            set
            {
                thisObject = value;
            }
        }

        /// <summary>
        /// Copies the shared settings into the controls and temp fields for the current
        /// selectedObjectType. "General" fills every tab, and each single-object type fills only
        /// its own tab and seeds tempColor. Any exception stops filling at that point and is
        /// swallowed, so later controls keep whatever they held before. btnDefault_Click calls this
        /// again to reload the General view.
        /// </summary>
        public void InitilizeDefaultSettings()
        {
            try
            {
                // A reference to the shared settings object; nothing here writes to it, since
                // saving happens in SaveGraphSettingValues.
                Pelralix.TradeTiger.Global.ChartSettings settings = Pelralix.TradeTiger.Global.GlobalChartSettings.ChartSettingValues;

                // An unknown selectedObjectType matches no branch, so no tab is filtered and no
                // control is filled.
                if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "General")
                {
                    tbGeneral.Visibility = System.Windows.Visibility.Visible;
                    tbSymbol.Visibility = System.Windows.Visibility.Visible;
                    tbText.Visibility = System.Windows.Visibility.Visible;
                    tbFibonacci.Visibility = System.Windows.Visibility.Visible;
                    tbRetracement.Visibility = System.Windows.Visibility.Visible;
                    tbHorizontalLine.Visibility = System.Windows.Visibility.Visible;
                    tbVerticalLine.Visibility = System.Windows.Visibility.Visible;
                    tbTrendLine.Visibility = System.Windows.Visibility.Visible;

                    tbSettings.SelectedItem = tbGeneral;

                    // The picker combo shows the colour, but the border's brush is what
                    // SaveGraphSettingValues reads back, so both have to be set.
                    GeneralCmbBackColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.ChartBackColor.A, settings.ChartBackColor.R, settings.ChartBackColor.G, settings.ChartBackColor.B);
                    bdrGeneralBackColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.ChartBackColor.A, settings.ChartBackColor.R, settings.ChartBackColor.G, settings.ChartBackColor.B));
                    // Overwrites the picker again with the colour read back from the border brush,
                    // which equals the value set two lines earlier.
                    GeneralCmbBackColorPicker.BackColor = ConvertToColor(bdrGeneralBackColor.Background);
                    GeneralcmbForeColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.ChartForeColor.A, settings.ChartForeColor.R, settings.ChartForeColor.G, settings.ChartForeColor.B);
                    bdrGeneralForeColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.ChartForeColor.A, settings.ChartForeColor.R, settings.ChartForeColor.G, settings.ChartForeColor.B));
                    GeneralCmbGridColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.ChartGridColor.A, settings.ChartGridColor.R, settings.ChartGridColor.G, settings.ChartGridColor.B);
                    bdrGeneralGridColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.ChartGridColor.A, settings.ChartGridColor.R, settings.ChartGridColor.G, settings.ChartGridColor.B));
                    GeneralCmbMarkerClorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.ChartMarkerColor.A, settings.ChartMarkerColor.R, settings.ChartMarkerColor.G, settings.ChartMarkerColor.B);
                    bdrGeneralMarkersColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.ChartMarkerColor.A, settings.ChartMarkerColor.R, settings.ChartMarkerColor.G, settings.ChartMarkerColor.B));
                    // The combo box must hold an item matching these values, or it is left without
                    // a selection.
                    cmbGeneralFontType.SelectedValue = settings.GlobalFontName;

                    // Enum.GetName returns a single member name, such as "Bold" for
                    // FontStyle.Bold; a combined value such as Bold|Italic has no single name and
                    // yields null.
                    cmbGeneralFontStyle.SelectedValue = Enum.GetName(typeof(System.Drawing.FontStyle), settings.GlobalFontStyle);
                    // The float's string form, e.g. 10f becomes "10", must match an item of the
                    // size combo.
                    cmbGeneralFontSize.SelectedValue = settings.GlobalFontSize.ToString();
                    txtTemplate.Text = settings.ChartTemplate;
                    rdoDefaultTemplate.IsChecked = settings.SaveChartWithDefaultTemplate;
                    rdoSavedSettings.IsChecked = settings.SaveChartWithChartTemplate;
                    chkShowPreOpenData.IsChecked = settings.ShowPreOpenData;

                    cmbFiboColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.FibonacciColor.A, settings.FibonacciColor.R, settings.FibonacciColor.G, settings.FibonacciColor.B);
                    // Each chained assignment seeds both the checkbox and its temp field, so
                    // btnOK_Click has correct values even if the user never clicks the box.
                    chkFiboShowLabel.IsChecked = tempFibShowLabel = settings.FibShowLabel;
                    chkFiboShowPercent.IsChecked = tempFibShowPercent = settings.FibShowPercentage;
                    chkFiboShowPrice.IsChecked = tempFibShowPrice = settings.FibShowPrice;
                    chkFiboSnap2Price.IsChecked = tempFibSnapToPrice = settings.FibSnapToPrice;
                    // The list is copied so that edits in the dialog leave settings.FiboSeries
                    // untouched until SaveGraphSettingValues assigns the working list back; a null
                    // series binds no items.
                    lbFiboLevel1.ItemsSource = tempFiboSeries = settings.FiboSeries == null ? null : new System.Collections.Generic.List<float>(settings.FiboSeries);

                    cmbRetColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.RetracementColor.A, settings.RetracementColor.R, settings.RetracementColor.G, settings.RetracementColor.B);
                    chkSnap2Price.IsChecked = tempRetSnapToPrice = settings.SnapToPrice;
                    chkShowLabel.IsChecked = tempRetShowLabel = settings.ShowLabel;
                    chkShowPercent.IsChecked = tempRetShowPercent = settings.ShowPercentage;
                    chkShowPrice.IsChecked = tempRetShowPrice = settings.ShowPrice;
                    // Copied for the same reason as the Fibonacci series, and a null series
                    // likewise leaves the list empty.
                    lbRetSeries.ItemsSource = tempRetSeries = settings.RetSeries == null ? null : new System.Collections.Generic.List<float>(settings.RetSeries);

                    cmbHorizontalColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.HorizontalLineColor.A, settings.HorizontalLineColor.R, settings.HorizontalLineColor.G, settings.HorizontalLineColor.B);
                    bdrHorizontalColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.HorizontalLineColor.A, settings.HorizontalLineColor.R, settings.HorizontalLineColor.G, settings.HorizontalLineColor.B));
                    bdrVerticalColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.VerticalLineColor.A, settings.VerticalLineColor.R, settings.VerticalLineColor.G, settings.VerticalLineColor.B));
                    cmbVerticalColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.VerticalLineColor.A, settings.VerticalLineColor.R, settings.VerticalLineColor.G, settings.VerticalLineColor.B);

                    cmbTLineColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.TrendLineColor.A, settings.TrendLineColor.R, settings.TrendLineColor.G, settings.TrendLineColor.B);
                    bdrTrendColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.TrendLineColor.A, settings.TrendLineColor.R, settings.TrendLineColor.G, settings.TrendLineColor.B));
                    // The trend-line extension flags are seeded the same way, into tempTLeftExt
                    // and tempTRightExt.
                    chkTLeftExt.IsChecked = tempTLeftExt = settings.IsTLineLeftExtended;
                    chkTRightExt.IsChecked = tempTRightExt = settings.IsTLineRightExtended;
                    chkTrendSnapToPrice.IsChecked = tempTrendSnapToPrice = settings.IsTLineSnapToPrice;

                    cmbTextFontFamily.SelectedValue = settings.TextFontName;
                    cmbTextFontStyle.SelectedValue = Enum.GetName(typeof(System.Drawing.FontStyle), settings.TextFontStyle);
                    cmbTextFontSize.SelectedValue = settings.TextFontSize.ToString();
                    cmbTextColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.TextColor.A, settings.TextColor.R, settings.TextColor.G, settings.TextColor.B);
                    bdrTextColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.TextColor.A, settings.TextColor.R, settings.TextColor.G, settings.TextColor.B));

                    bdrSymbolColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.SymbolColor.A, settings.SymbolColor.R, settings.SymbolColor.G, settings.SymbolColor.B));
                    cmbSymbolColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.SymbolColor.A, settings.SymbolColor.R, settings.SymbolColor.G, settings.SymbolColor.B);
                }
                else if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "HorizontalLine")
                {
                    // Single-object modes hide every other tab, so only this object's values are
                    // edited and applied.
                    ShowOnlyTab(tbHorizontalLine);

                    // Seeds tempColor with the object's current colour, so pressing OK without
                    // picking a colour applies that same value.
                    tempColor = settings.HorizontalLineColor;
                    cmbHorizontalColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.HorizontalLineColor.A, settings.HorizontalLineColor.R, settings.HorizontalLineColor.G, settings.HorizontalLineColor.B);
                    bdrHorizontalColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.HorizontalLineColor.A, settings.HorizontalLineColor.R, settings.HorizontalLineColor.G, settings.HorizontalLineColor.B));
                    // Selecting item 0 fires lvHorizontalColorPicker_SelectionChanged, which loads
                    // the border colour into the colour picker.
                    lbHorizontalLevel1.SelectedIndex = 0;
                }
                else if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "VerticalLine")
                {
                    ShowOnlyTab(tbVerticalLine);

                    tempColor = settings.VerticalLineColor;
                    bdrVerticalColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.VerticalLineColor.A, settings.VerticalLineColor.R, settings.VerticalLineColor.G, settings.VerticalLineColor.B));
                    cmbVerticalColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.VerticalLineColor.A, settings.VerticalLineColor.R, settings.VerticalLineColor.G, settings.VerticalLineColor.B);
                    lbVerticalLevel1.SelectedIndex = 0;
                }
                else if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "Retracement")
                {
                    // Shows only the retracement tab, then seeds its colour, flags and working
                    // level list from the shared settings.
                    ShowOnlyTab(tbRetracement);

                    // This assignment is superseded by the one a few lines below. The first stores
                    // a reference to the settings list, the second a copy of it.
                    tempRetSeries = Pelralix.TradeTiger.Global.GlobalChartSettings.ChartSettingValues.RetSeries;
                    cmbRetColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.RetracementColor.A, settings.RetracementColor.R, settings.RetracementColor.G, settings.RetracementColor.B);
                    tempColor = settings.RetracementColor;
                    chkSnap2Price.IsChecked = tempRetSnapToPrice = settings.SnapToPrice;
                    chkShowLabel.IsChecked = tempRetShowLabel = settings.ShowLabel;
                    chkShowPercent.IsChecked = tempRetShowPercent = settings.ShowPercentage;
                    chkShowPrice.IsChecked = tempRetShowPrice = settings.ShowPrice;
                    // A null RetSeries leaves tempRetSeries null here too, so adding a level
                    // afterwards has no list to add to.
                    lbRetSeries.ItemsSource = tempRetSeries = settings.RetSeries == null ? null : new System.Collections.Generic.List<float>(settings.RetSeries);
                }
                else if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "Fibonacci")
                {
                    // Shows only the Fibonacci tab and seeds its colour, flags and copied level
                    // list the way the General branch does.
                    ShowOnlyTab(tbFibonacci);

                    tempColor = settings.FibonacciColor;
                    cmbFiboColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.FibonacciColor.A, settings.FibonacciColor.R, settings.FibonacciColor.G, settings.FibonacciColor.B);
                    chkFiboShowLabel.IsChecked = tempFibShowLabel = settings.FibShowLabel;
                    chkFiboShowPercent.IsChecked = tempFibShowPercent = settings.FibShowPercentage;
                    chkFiboShowPrice.IsChecked = tempFibShowPrice = settings.FibShowPrice;
                    chkFiboSnap2Price.IsChecked = tempFibSnapToPrice = settings.FibSnapToPrice;
                    lbFiboLevel1.ItemsSource = tempFiboSeries = settings.FiboSeries == null ? null : new System.Collections.Generic.List<float>(settings.FiboSeries);
                }
                else if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "TrendLine")
                {
                    // Shows only the trend-line tab and seeds its colour, both extension flags and
                    // the snap flag.
                    ShowOnlyTab(tbTrendLine);

                    tempColor = settings.TrendLineColor;
                    cmbTLineColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.TrendLineColor.A, settings.TrendLineColor.R, settings.TrendLineColor.G, settings.TrendLineColor.B);
                    bdrTrendColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.TrendLineColor.A, settings.TrendLineColor.R, settings.TrendLineColor.G, settings.TrendLineColor.B));
                    chkTLeftExt.IsChecked = tempTLeftExt = settings.IsTLineLeftExtended;
                    chkTRightExt.IsChecked = tempTRightExt = settings.IsTLineRightExtended;
                    chkTrendSnapToPrice.IsChecked = tempTrendSnapToPrice = settings.IsTLineSnapToPrice;
                    // As with the other single-colour tabs, selecting item 0 copies the border
                    // colour into TLineColorPicker.
                    lbTrendLevel1.SelectedIndex = 0;
                }
                else if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "Text")
                {
                    // Shows only the text tab; font family, style and size go into combos that
                    // btnOK_Click reads directly.
                    ShowOnlyTab(tbText);

                    tempColor = settings.TextColor;
                    cmbTextFontFamily.SelectedValue = settings.TextFontName;
                    cmbTextFontStyle.SelectedValue = Enum.GetName(typeof(System.Drawing.FontStyle), settings.TextFontStyle);
                    cmbTextFontSize.SelectedValue = settings.TextFontSize.ToString();
                    cmbTextColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.TextColor.A, settings.TextColor.R, settings.TextColor.G, settings.TextColor.B);
                    bdrTextColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.TextColor.A, settings.TextColor.R, settings.TextColor.G, settings.TextColor.B));
                    // Selecting item 0 fires lvTextColorPicker_SelectionChanged, which syncs
                    // textcolorPicker with bdrTextColor.
                    lbTextLevel1.SelectedIndex = 0;
                }
                else if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "Symbol")
                {
                    // Shows only the symbol tab and seeds tempColor and the symbol border from
                    // SymbolColor.
                    ShowOnlyTab(tbSymbol);

                    tempColor = settings.SymbolColor;
                    bdrSymbolColor.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(settings.SymbolColor.A, settings.SymbolColor.R, settings.SymbolColor.G, settings.SymbolColor.B));
                    cmbSymbolColorPicker.BackColor = System.Windows.Media.Color.FromArgb(settings.SymbolColor.A, settings.SymbolColor.R, settings.SymbolColor.G, settings.SymbolColor.B);
                    // Selecting item 0 fires lvSymbolColorPicker_SelectionChanged, which syncs
                    // symbolColorPicker with bdrSymbolColor.
                    lbSymbolLevel1.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Collapses all eight settings tabs, then makes the given tab visible and selected, so the
        /// window shows one page only.
        /// </summary>
        private void ShowOnlyTab(TabItem tab)
        {
            tbGeneral.Visibility = System.Windows.Visibility.Collapsed;
            tbHorizontalLine.Visibility = System.Windows.Visibility.Collapsed;
            tbRetracement.Visibility = System.Windows.Visibility.Collapsed;
            tbSymbol.Visibility = System.Windows.Visibility.Collapsed;
            tbVerticalLine.Visibility = System.Windows.Visibility.Collapsed;
            tbText.Visibility = System.Windows.Visibility.Collapsed;
            tbTrendLine.Visibility = System.Windows.Visibility.Collapsed;
            tbFibonacci.Visibility = System.Windows.Visibility.Collapsed;

            // The tab is both set as the control's SelectedItem and flagged IsSelected, so it is
            // the active page whichever property the control honours.
            tbSettings.SelectedItem = tab;
            tab.Visibility = System.Windows.Visibility.Visible;
            tab.IsSelected = true;
        }

        #region "General Settings"

        public void ApplyTheme()
        {
            // The theme service supplies the brush; the dialog only assigns it.
            Window.GetWindow(this).Background = Services.ThemeEngineRepository.getInstance().GetThemeColor();
        }

        // Color Picker Event
        private void lvColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each single-colour tab lists one slot at index 0. Selecting it copies the border's
            // stored colour into the picker, so the picker opens on the current value.
            if (lbTrendLevel1.SelectedIndex == 0)
            {
                TLineColorPicker.SelectedColor = ConvertToColor(bdrTrendColor.Background);
            }
        }

        /// <summary>
        /// Same sync as the trend-line handler, for the symbol colour.
        /// </summary>
        private void lvSymbolColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbSymbolLevel1.SelectedIndex == 0)
            {
                symbolColorPicker.SelectedColor = ConvertToColor(bdrSymbolColor.Background);
            }
        }

        /// <summary>
        /// Same sync for the vertical line colour.
        /// </summary>
        private void lvVerticalColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbVerticalLevel1.SelectedIndex == 0)
            {
                verticalColorPicker.SelectedColor = ConvertToColor(bdrVerticalColor.Background);
            }
        }

        /// <summary>
        /// Same sync for the horizontal line colour.
        /// </summary>
        private void lvHorizontalColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbHorizontalLevel1.SelectedIndex == 0)
            {
                horizontalColorPicker.SelectedColor = ConvertToColor(bdrHorizontalColor.Background);
            }
        }
        /// <summary>
        /// Same sync for the text colour.
        /// </summary>
        private void lvTextColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbTextLevel1.SelectedIndex == 0)
            {
                textcolorPicker.SelectedColor = ConvertToColor(bdrTextColor.Background);
            }
        }

        /// <summary>
        /// The General list has four slots that share one picker: 0 back colour, 1 fore colour, 2
        /// grid colour, 3 marker colour. foreGeneralColorPicker_PreviewMouseLeftButtonUp uses the
        /// same index order to write the choice back.
        /// </summary>
        private void lvGeneralColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbGeneralLevel1.SelectedIndex == 0)
            {
                foreGeneralColorPicker.SelectedColor = ConvertToColor(bdrGeneralBackColor.Background);
            }
            else if (lbGeneralLevel1.SelectedIndex == 1)
            {
                foreGeneralColorPicker.SelectedColor = ConvertToColor(bdrGeneralForeColor.Background);
            }
            else if (lbGeneralLevel1.SelectedIndex == 2)
            {
                foreGeneralColorPicker.SelectedColor = ConvertToColor(bdrGeneralGridColor.Background);
            }
            else if (lbGeneralLevel1.SelectedIndex == 3)
            {
                foreGeneralColorPicker.SelectedColor = ConvertToColor(bdrGeneralMarkersColor.Background);
            }
        }

        /// <summary>
        /// Opens the editor on the clicked level in edit mode. When the selection is cleared, for
        /// example after ItemsSource is reset, SelectedValue is null and ToString throws. The catch
        /// then clears and hides the editor, and reltemp stays "Edit".
        /// </summary>
        private void lvRetSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set before the try, so even a cleared selection leaves the mode at "Edit" until OK,
            // Cancel or Add resets it.
            reltemp = "Edit";
            try
            {
                // The header shows the old value, and the text box starts with it so it can be
                // overwritten.
                txtRetSeries.Text = lbRetSeries.SelectedValue.ToString();
                grpAddRetSeries.Header = string.Concat("Modify Level", " : ", lbRetSeries.SelectedValue.ToString());
                grpAddRetSeries.Visibility = System.Windows.Visibility.Visible;
                txtRetSeries.Focus();
            }
            catch
            {
                txtRetSeries.Text = string.Empty;
                grpAddRetSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fibonacci counterpart of lvRetSeries_SelectionChanged, with the same mode and
        /// null-selection behaviour on relFiboTemp.
        /// </summary>
        private void lvFibSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            relFiboTemp = "Edit";
            try
            {
                txtFibSeries.Text = lbFiboLevel1.SelectedValue.ToString();
                grpAddFibSeries.Header = string.Concat("Modify Level", " : ", lbFiboLevel1.SelectedValue.ToString());
                grpAddFibSeries.Visibility = System.Windows.Visibility.Visible;
                txtFibSeries.Focus();
            }
            catch
            {
                txtFibSeries.Text = string.Empty;
                grpAddFibSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Updates only the showPreOpenData field. The value that is saved comes from
        /// chkShowPreOpenData itself in SaveGraphSettingValues.
        /// </summary>
        private void chkShowPreOpenData_Click(object sender, RoutedEventArgs e)
        {
            showPreOpenData = chkShowPreOpenData.IsChecked.Value;
        }

        public bool showPreOpenData = false;

        #endregion

        #region "Trend Line Events"

        /// <summary>
        /// The trend-line click handlers mirror their checkbox states into the temp fields that
        /// btnOK_Click applies for "TrendLine".
        /// </summary>
        private void chkTrendSnapToPrice_Click(object sender, RoutedEventArgs e)
        {
            tempTrendSnapToPrice = chkTrendSnapToPrice.IsChecked.Value;
        }

        private void chkTRightExt_Click(object sender, RoutedEventArgs e)
        {
            tempTRightExt = chkTRightExt.IsChecked.Value;
        }

        private void chkTLeftExt_Click(object sender, RoutedEventArgs e)
        {
            tempTLeftExt = chkTLeftExt.IsChecked.Value;
        }
        /// <summary>
        /// Seeded during initialisation from IsTLineLeftExtended and IsTLineRightExtended, then
        /// changed only by the two click handlers above.
        /// </summary>
        public bool tempTLeftExt;
        public bool tempTRightExt;
        #endregion

        #region "Retracement Events"

        /// <summary>
        /// The retracement click handlers keep the tempRet… fields in step with their checkboxes
        /// for the "Retracement" branch of btnOK_Click.
        /// </summary>
        private void chkSnap2Price_Click(object sender, RoutedEventArgs e)
        {
            tempRetSnapToPrice = chkSnap2Price.IsChecked.Value;
        }

        private void chkShowPrice_Click(object sender, RoutedEventArgs e)
        {
            tempRetShowPrice = chkShowPrice.IsChecked.Value;
        }

        private void chkShowPercent_Click(object sender, RoutedEventArgs e)
        {
            tempRetShowPercent = chkShowPercent.IsChecked.Value;
        }

        private void chkShowLabel_Click(object sender, RoutedEventArgs e)
        {
            tempRetShowLabel = chkShowLabel.IsChecked.Value;
        }
        #endregion

        #region "Fibonacci Events"

        /// <summary>
        /// The Fibonacci click handlers keep the tempFib… fields in step with their checkboxes for
        /// the "Fibonacci" branch of btnOK_Click.
        /// </summary>
        private void chkFiboShowPercent_Click(object sender, RoutedEventArgs e)
        {
            tempFibShowPercent = chkFiboShowPercent.IsChecked.Value;
        }

        private void chkFiboShowPrice_Click(object sender, RoutedEventArgs e)
        {
            tempFibShowPrice = chkFiboShowPrice.IsChecked.Value;
        }

        private void chkFiboShowLabel_Click(object sender, RoutedEventArgs e)
        {
            tempFibShowLabel = chkFiboShowLabel.IsChecked.Value;
        }

        private void chkFiboSnap2Price_Click(object sender, RoutedEventArgs e)
        {
            tempFibSnapToPrice = chkFiboSnap2Price.IsChecked.Value;
        }

        #endregion

        #region "Generic Function"

        /// <summary>
        /// Keyboard shortcuts: Escape closes without applying and Return applies through
        /// btnOK_Click. Both are skipped while a listed drop-down is open, so those keys go to the
        /// open list instead.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (IsOtherComboBoxOpen())
            {
                return;
            }

            if (e.Key == Key.Escape)
            {
                this.Close();
            }

            // Checked even after an Escape close, but one key event carries only one Key, so at
            // most one branch runs.
            if (e.Key == Key.Return)
            {
                // btnOK_Click never reads sender or event args, so passing nulls is enough.
                this.btnOK_Click(null, null);
            }
        }

        /// <summary>
        /// Returns true if any font combo or the Fibonacci or retracement colour picker's inner
        /// ComboBox has its drop-down open. Other colour pickers are not checked.
        /// </summary>
        private bool IsOtherComboBoxOpen()
        {
            if (cmbGeneralFontType.IsDropDownOpen || cmbGeneralFontSize.IsDropDownOpen || cmbGeneralFontStyle.IsDropDownOpen ||
                cmbTextFontFamily.IsDropDownOpen || cmbTextFontSize.IsDropDownOpen || cmbTextFontStyle.IsDropDownOpen ||
                (cmbFiboColorPicker.ComboMenu as System.Windows.Controls.ComboBox).IsDropDownOpen ||
                (cmbRetColorPicker.ComboMenu as System.Windows.Controls.ComboBox).IsDropDownOpen)
                return true;

            return false;
        }

        /// <summary>
        /// Removes the selected retracement level from the working list. With no selection,
        /// SelectedIndex is -1, RemoveAt throws ArgumentOutOfRangeException, and the catch makes
        /// the click do nothing.
        /// </summary>
        private void btnDelRetSeries_Click(object sender, RoutedEventArgs e)
        {
            if (lbRetSeries.ItemsSource != null)
            {
                try
                {
                    // tempRetSeries is a copy of settings.RetSeries made during initialisation,
                    // so deleting here reaches the stored settings only when the dialog is applied.
                    tempRetSeries.RemoveAt(lbRetSeries.SelectedIndex);
                    // List<float> raises no change notifications, so the ListBox is rebound
                    // through null to show the new contents. The rebind also clears the selection,
                    // which fires lvRetSeries_SelectionChanged.
                    lbRetSeries.ItemsSource = null;
                    lbRetSeries.ItemsSource = tempRetSeries;
                    txtRetSeries.Text = string.Empty;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Puts the default retracement levels back in the list (a copy, so later deletes leave
        /// the defaults as they are).
        /// </summary>
        private void btnDefaultRetSeries_Click(object sender, RoutedEventArgs e)
        {
            // A null default series yields an empty list rather than null, so later Add and
            // RemoveAt calls have a list to work on.
            tempRetSeries = GlobalChartSettings.DefaultRetSeries == null ? new System.Collections.Generic.List<float>() : new System.Collections.Generic.List<float>(GlobalChartSettings.DefaultRetSeries);
            lbRetSeries.ItemsSource = tempRetSeries;
            txtRetSeries.Text = string.Empty;
        }

        /// <summary>
        /// Puts the default Fibonacci levels back in the list, as btnDefaultRetSeries_Click does
        /// for the retracement levels.
        /// </summary>
        private void btnDefaultFibSeries_Click(object sender, RoutedEventArgs e)
        {
            // The same null-to-empty rule as the retracement defaults applies here.
            tempFiboSeries = GlobalChartSettings.DefaultFiboSeries == null ? new System.Collections.Generic.List<float>() : new System.Collections.Generic.List<float>(GlobalChartSettings.DefaultFiboSeries);
            lbFiboLevel1.ItemsSource = tempFiboSeries;
            txtFibSeries.Text = string.Empty;
        }

        /// <summary>
        /// Fibonacci counterpart of btnDelRetSeries_Click, with the same no-selection behaviour and
        /// rebinding.
        /// </summary>
        private void btnDelFibSeries_Click(object sender, RoutedEventArgs e)
        {
            if (lbFiboLevel1.ItemsSource != null)
            {
                try
                {
                    // tempFiboSeries is a copy of settings.FiboSeries, as tempRetSeries is of
                    // RetSeries, so removal reaches the settings only when the dialog is applied.
                    tempFiboSeries.RemoveAt(lbFiboLevel1.SelectedIndex);
                    lbFiboLevel1.ItemsSource = null;
                    lbFiboLevel1.ItemsSource = tempFiboSeries;
                    txtFibSeries.Text = string.Empty;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Commits the level editor. In "Edit" mode it replaces the selected level with the parsed
        /// value. In "NoEdit" mode it appends the typed value. Both keep the list sorted and rebind
        /// the ListBox.
        /// </summary>
        private void btnRetSeriesOK_Click(object sender, RoutedEventArgs e)
        {
            if (reltemp == "Edit")
            {
                double retValue;
                // Needs a selected row and parseable text; otherwise nothing changes and the
                // editor stays open.
                if (lbRetSeries.SelectedIndex > -1 && double.TryParse(txtRetSeries.Text, out retValue))
                {
                    // The double is cast to float to match the list's element type, which can
                    // round away digits beyond float precision.
                    tempRetSeries[lbRetSeries.SelectedIndex] = (float)retValue;
                    // Sorting moves the edited level to its ordered place. Editing 0.236 to 0.6 in
                    // [0.236, 0.382, 0.5] gives [0.382, 0.5, 0.6].
                    tempRetSeries.Sort();

                    // Rebinding clears the selection, which runs lvRetSeries_SelectionChanged and
                    // sets reltemp to "Edit" again, so the reset to "NoEdit" below must come after
                    // it.
                    lbRetSeries.ItemsSource = null;
                    lbRetSeries.ItemsSource = tempRetSeries;
                    txtRetSeries.Text = string.Empty;
                    grpAddRetSeries.Header = "";
                    grpAddRetSeries.Visibility = System.Windows.Visibility.Collapsed;
                    reltemp = "NoEdit";
                }
            }
            else if (reltemp == "NoEdit")
            {
                // Empty or whitespace-only text is ignored in add mode, and the editor stays open.
                if (txtRetSeries.Text.Trim().Length != 0)
                {
                    // Appended, then sorted, so a new 0.3 lands between 0.236 and 0.382.
                    tempRetSeries.Add((float)Convert.ToDouble(txtRetSeries.Text));
                    tempRetSeries.Sort();
                    lbRetSeries.ItemsSource = null;
                    lbRetSeries.ItemsSource = tempRetSeries;
                    txtRetSeries.Text = string.Empty;
                    grpAddRetSeries.Header = "";
                    grpAddRetSeries.Visibility = System.Windows.Visibility.Collapsed;
                    reltemp = "NoEdit";
                }
            }
        }

        /// <summary>
        /// Fibonacci counterpart of btnRetSeriesOK_Click, editing tempFiboSeries with relFiboTemp
        /// as the mode.
        /// </summary>
        private void btnFibSeriesOK_Click(object sender, RoutedEventArgs e)
        {
            if (relFiboTemp == "Edit")
            {
                double fibValue;
                if (lbFiboLevel1.SelectedIndex > -1 && double.TryParse(txtFibSeries.Text, out fibValue))
                {
                    // The level is replaced, then sorted. Rebinding clears the selection and sets
                    // relFiboTemp back to "Edit", so the final reset to "NoEdit" must come last.
                    tempFiboSeries[lbFiboLevel1.SelectedIndex] = (float)fibValue;
                    tempFiboSeries.Sort();
                    lbFiboLevel1.ItemsSource = null;
                    lbFiboLevel1.ItemsSource = tempFiboSeries;
                    txtFibSeries.Text = string.Empty;
                    grpAddFibSeries.Header = "";
                    grpAddFibSeries.Visibility = System.Windows.Visibility.Collapsed;
                    relFiboTemp = "NoEdit";
                }
            }
            else if (relFiboTemp == "NoEdit")
            {
                if (txtFibSeries.Text.Trim().Length != 0)
                {

                    tempFiboSeries.Add((float)Convert.ToDouble(txtFibSeries.Text));
                    tempFiboSeries.Sort();
                    lbFiboLevel1.ItemsSource = null;
                    lbFiboLevel1.ItemsSource = tempFiboSeries;
                    txtFibSeries.Text = string.Empty;
                    grpAddFibSeries.Header = "";
                    grpAddFibSeries.Visibility = System.Windows.Visibility.Collapsed;
                    relFiboTemp = "NoEdit";

                }
            }
        }

        /// <summary>
        /// Switches the editor to add mode with empty text, so the next OK appends instead of
        /// replacing.
        /// </summary>
        private void btnAddRetSeries_Click(object sender, RoutedEventArgs e)
        {
            reltemp = "NoEdit";
            txtRetSeries.Text = string.Empty;
            grpAddRetSeries.Header = "Add New Level";
            grpAddRetSeries.Visibility = System.Windows.Visibility.Visible;
            txtRetSeries.Focus();
        }

        /// <summary>
        /// Same add-mode setup for the Fibonacci editor.
        /// </summary>
        private void btnAddFibSeries_Click(object sender, RoutedEventArgs e)
        {
            relFiboTemp = "NoEdit";
            txtFibSeries.Text = string.Empty;
            grpAddFibSeries.Header = "Add New Level";
            grpAddFibSeries.Visibility = System.Windows.Visibility.Visible;

            txtFibSeries.Focus();
        }

        /// <summary>
        /// OpenDirectory shows the file dialog only while the default-template radio button is
        /// checked.
        /// </summary>
        private void btnBrowseTemplate_Click(object sender, RoutedEventArgs e)
        {
            OpenDirectory();
        }

        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            // Applies the ChartSettings' own ChangeColors to the shared settings object before
            // they are reloaded.
            Global.GlobalChartSettings.ChartSettingValues.ChangeColors();

            // Only the General view reloads its controls from the changed settings. Single-object
            // views close without applying anything.
            if (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType == "General")
            {
                InitilizeDefaultSettings();
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Applies the dialog for the current selectedObjectType. "General" stores every control
        /// into the shared settings and saves them to disk. Each single-object type copies its temp
        /// values into GlobalChartSettings' Selected… fields. Then both events are raised as needed
        /// and the window closes; on an exception it reports the error through GeneralEvents.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Captured before applying, so the comparison below can tell whether the save
                // changed the flag; only the General branch writes ShowPreOpenData in this class.
                var prevShowPreOpenData = GlobalChartSettings.ChartSettingValues.ShowPreOpenData;

                switch (Pelralix.TradeTiger.Global.GlobalChartSettings.selectedObjectType)
                {
                    case "General":
                        // Its bool result is ignored here; a save failure is reported inside
                        // SaveGraphSettingValues itself.
                        SaveGraphSettingValues();
                        break;
                    case "Retracement":
                        {
                            // Hands over the working list itself, not a copy.
                            Global.GlobalChartSettings.SelectedRetSeries = tempRetSeries;
                            Global.GlobalChartSettings.SelectedObjectColor = tempColor;
                            Global.GlobalChartSettings.ShowLabel = tempRetShowLabel;
                            Global.GlobalChartSettings.ShowPercentage = tempRetShowPercent;
                            Global.GlobalChartSettings.ShowPrice = tempRetShowPrice;
                            Global.GlobalChartSettings.SnapToPrice = tempRetSnapToPrice;
                            break;
                        }
                    case "Fibonacci":
                        {
                            // Same handover for the Fibonacci levels, together with its colour and
                            // display flags.
                            Global.GlobalChartSettings.SelectedFiboSeries = tempFiboSeries;
                            Global.GlobalChartSettings.SelectedObjectColor = tempColor;
                            Global.GlobalChartSettings.FibShowLabel = tempFibShowLabel;
                            Global.GlobalChartSettings.FibShowPercentage = tempFibShowPercent;
                            Global.GlobalChartSettings.FibShowPrice = tempFibShowPrice;
                            Global.GlobalChartSettings.FibSnapToPrice = tempFibSnapToPrice;
                            break;
                        }
                    case "VerticalLine":
                        {
                            Global.GlobalChartSettings.SelectedObjectColor = tempColor;
                            break;
                        }
                    case "HorizontalLine":
                        {
                            Global.GlobalChartSettings.SelectedObjectColor = tempColor;
                            break;
                        }
                    case "TrendLine":
                        {
                            Global.GlobalChartSettings.SelectedObjectColor = tempColor;
                            Global.GlobalChartSettings.IsTLineLeftExtended = tempTLeftExt;
                            Global.GlobalChartSettings.IsTLineRightExtended = tempTRightExt;
                            Global.GlobalChartSettings.IsTLineSnapToPrice = tempTrendSnapToPrice;
                            break;
                        }
                    case "Text":
                        {
                            Global.GlobalChartSettings.SelectedObjectColor = tempColor;
                            // Reads size from the combo's text and style from its index through
                            // GetFontStyle. A size text that is not a number makes
                            // Convert.ToSingle throw, which lands in the catch below.
                            Global.GlobalChartSettings.TextFont = new System.Drawing.Font(cmbTextFontFamily.SelectedValue.ToString(), Convert.ToSingle(cmbTextFontSize.Text), GetFontStyle(cmbTextFontStyle.SelectedIndex));
                            break;
                        }
                    case "Symbol":
                        {
                            Global.GlobalChartSettings.SelectedObjectColor = tempColor;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                // Raised only when a handler is attached and an object was assigned, so a
                // General-only use can leave SelectedObject null.
                if (OnObjectAppearenceChanged != null)
                {
                    if (SelectedObject != null)
                    {
                        OnObjectAppearenceChanged(SelectedObject);
                    }
                }

                // Equals on the two bools: the event fires only when the flag actually changed,
                // e.g. false before and true after saving.
                if (!prevShowPreOpenData.Equals(GlobalChartSettings.ChartSettingValues.ShowPreOpenData))
                {
                    if (OnShowPreOpenDataChanged != null)
                        OnShowPreOpenDataChanged(GlobalChartSettings.ChartSettingValues.ShowPreOpenData);
                }

                this.Close();
            }
            catch (Exception ex)
            {
                // On failure the window closes, ChangeColors runs on the shared settings, and the
                // message and source go to the application-wide exception event.
                this.Close();
                GlobalChartSettings.ChartSettingValues.ChangeColors();
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.Exception(null, string.Format("Apply Object Settings : {0} {1}", ex.Message, ex.Source));
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Closing without OK leaves every shared setting as it was, because edits live only in
        /// controls and temp fields.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Abandons the current add or edit and returns the editor to add mode.
        /// </summary>
        private void btnRetSeriesCancel_Click(object sender, RoutedEventArgs e)
        {
            txtRetSeries.Text = string.Empty;
            reltemp = "NoEdit";
            grpAddRetSeries.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Same reset for the Fibonacci level editor.
        /// </summary>
        private void btnFibSeriesCancel_Click(object sender, RoutedEventArgs e)
        {
            txtFibSeries.Text = string.Empty;
            relFiboTemp = "NoEdit";
            grpAddFibSeries.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Colour applied by btnOK_Click for single-object types. It is seeded during
        /// initialisation and replaced by SelectedObjectColorChanged whenever a bound picker
        /// reports a new colour.
        /// </summary>
        public System.Drawing.Color tempColor = new System.Drawing.Color();
        /// <summary>
        /// While true, SelectedObjectColorChanged ignores picker changes and leaves tempColor
        /// unchanged.
        /// </summary>
        private bool saveSettings;

        /// <summary>
        /// Converts a WPF Color from a picker's change event into the System.Drawing.Color that
        /// GlobalChartSettings stores, keeping alpha and all three channels.
        /// </summary>
        private void SelectedObjectColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {
            if (saveSettings)
            {
                return;
            }

            var tempBackColor = e.NewValue;

            tempColor = System.Drawing.Color.FromArgb(tempBackColor.A, tempBackColor.R, tempBackColor.G, tempBackColor.B);
        }

        /// <summary>
        /// Draws two decorative random polylines on the same points. chartBallPrimary strokes only
        /// the segments where the value falls, and chartBallSecondary only the segments where it
        /// rises.
        /// </summary>
        private void CreateChartBall()
        {
            PathGeometry pathGeometry = new PathGeometry();
            PathGeometry pathGeometry2 = new PathGeometry();

            PathFigure pathFigure = new PathFigure();
            PathFigure pathFigure2 = new PathFigure();

            // Previous Y, starting at 0, so the first point always counts as a rise unless it is
            // 0.
            int old = 0;

            // Steps by 2 from 0 to 198, giving 100 points.
            for (int i = 0; i < 200; i = i + 2)
            {
                Point newPoint = new Point();

                newPoint.X = i;
                // Random.Next(1000) returns 0 to 999.
                newPoint.Y = random.Next(1000);

                LineSegment newLigneFigure = new LineSegment();
                LineSegment newLigneFigure2 = new LineSegment();

                newLigneFigure.Point = newPoint;
                newLigneFigure2.Point = newPoint;

                // Example: old 0, Y 500 gives a rise, so only the secondary line is drawn; next Y
                // 300 is below 500, so only the primary line is drawn. An equal Y sets neither,
                // and both segments keep WPF's default IsStroked of true.
                if (newPoint.Y > old)
                {
                    newLigneFigure.IsStroked = false;
                    newLigneFigure2.IsStroked = true;
                }
                else if (newPoint.Y < old)
                {
                    newLigneFigure.IsStroked = true;
                    newLigneFigure2.IsStroked = false;
                }

                pathFigure.Segments.Add(newLigneFigure);
                pathFigure2.Segments.Add(newLigneFigure2);

                // Y is a whole number from Random.Next, so the cast to int loses nothing.
                old = (int)newPoint.Y;

            }

            // Neither figure sets a StartPoint, so both begin at WPF's default (0,0).
            pathGeometry.Figures.Add(pathFigure);
            chartBallPrimary.Data = pathGeometry;

            pathGeometry2.Figures.Add(pathFigure2);
            chartBallSecondary.Data = pathGeometry2;

        }

        /// <summary>
        /// Maps a style combo's SelectedIndex to a FontStyle: 0 Regular, 1 Bold, 2 Italic, 3
        /// Underline, 4 Strikeout. Any other index, including -1 for no selection, gives Regular.
        /// </summary>
        private System.Drawing.FontStyle GetFontStyle(int index)
        {
            switch (index)
            {
                case 0:
                    return System.Drawing.FontStyle.Regular;
                case 1:
                    return System.Drawing.FontStyle.Bold;
                case 2:
                    return System.Drawing.FontStyle.Italic;
                case 3:
                    return System.Drawing.FontStyle.Underline;
                case 4:
                    return System.Drawing.FontStyle.Strikeout;

                default:
                    return System.Drawing.FontStyle.Regular;
            }
        }

        /// <summary>
        /// Writes every tab's control values into the shared settings object in place and marks it
        /// modified, then saves a clone through SaveTemplate and returns its result. An exception
        /// part way leaves the fields assigned before it changed, reports the error and returns
        /// false.
        /// </summary>
        public bool SaveGraphSettingValues()
        {
            try
            {
                // The same shared instance that initialisation read, so these assignments take
                // effect immediately, before anything is saved.
                Pelralix.TradeTiger.Global.ChartSettings settings = GlobalChartSettings.ChartSettingValues;

                // Most colours are read back from the border brushes, which the picker handlers
                // update.
                var backColor = ConvertToColor(bdrGeneralBackColor.Background);
                settings.ChartBackColor = System.Drawing.Color.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B);
                var foreColor = ConvertToColor(bdrGeneralForeColor.Background);
                settings.ChartForeColor = System.Drawing.Color.FromArgb(foreColor.A, foreColor.R, foreColor.G, foreColor.B);
                var gridColor = ConvertToColor(bdrGeneralGridColor.Background);
                settings.ChartGridColor = System.Drawing.Color.FromArgb(gridColor.A, gridColor.R, gridColor.G, gridColor.B);
                var markerColor = ConvertToColor(bdrGeneralMarkersColor.Background);
                settings.ChartMarkerColor = System.Drawing.Color.FromArgb(markerColor.A, markerColor.R, markerColor.G, markerColor.B);
                // A combo without a selection has a null SelectedValue, and ToString throws into
                // the catch.
                settings.GlobalFontName = cmbGeneralFontType.SelectedValue.ToString();
                // Parses the displayed text, e.g. "10" becomes 10f; text that is not a number
                // throws into the catch.
                settings.GlobalFontSize = Convert.ToSingle(cmbGeneralFontSize.Text);
                switch (cmbGeneralFontStyle.SelectedIndex)
                {
                    case 0:
                        settings.GlobalFontStyle = System.Drawing.FontStyle.Bold;
                        break;
                    case 1:
                        settings.GlobalFontStyle = System.Drawing.FontStyle.Italic;
                        break;
                    case 2:
                        settings.GlobalFontStyle = System.Drawing.FontStyle.Regular;
                        break;
                    case 3:
                        settings.GlobalFontStyle = System.Drawing.FontStyle.Strikeout;
                        break;
                    case 4:
                        settings.GlobalFontStyle = System.Drawing.FontStyle.Underline;
                        break;
                }

                // Fibonacci and retracement colours are taken from the picker combos themselves,
                // because those tabs have no border brushes here.
                var fiboColor = cmbFiboColorPicker.BackColor;
                settings.FibonacciColor = System.Drawing.Color.FromArgb(fiboColor.A, fiboColor.R, fiboColor.G, fiboColor.B);
                settings.FibSnapToPrice = chkFiboSnap2Price.IsChecked.Value;
                settings.FibShowPrice = chkFiboShowPrice.IsChecked.Value;
                settings.FibShowLabel = chkFiboShowLabel.IsChecked.Value;
                settings.FibShowPercentage = chkFiboShowPercent.IsChecked.Value;
                // The settings now reference the dialog's working list directly.
                settings.FiboSeries = tempFiboSeries;

                var horColor = ConvertToColor(bdrHorizontalColor.Background);
                settings.HorizontalLineColor = System.Drawing.Color.FromArgb(horColor.A, horColor.R, horColor.G, horColor.B);

                var verColor = ConvertToColor(bdrVerticalColor.Background);
                settings.VerticalLineColor = System.Drawing.Color.FromArgb(verColor.A, verColor.R, verColor.G, verColor.B);

                var color = ConvertToColor(bdrTrendColor.Background);
                settings.TrendLineColor = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);

                var retColor = cmbRetColorPicker.BackColor;
                settings.RetracementColor = System.Drawing.Color.FromArgb(retColor.A, retColor.R, retColor.G, retColor.B);
                // Same direct handover for the retracement levels.
                settings.RetSeries = tempRetSeries;

                settings.ChartTemplate = txtTemplate.Text;
                settings.SaveChartWithDefaultTemplate = rdoDefaultTemplate.IsChecked.Value;
                settings.SaveChartWithChartTemplate = rdoSavedSettings.IsChecked.Value;
                settings.SnapToPrice = chkSnap2Price.IsChecked.Value;
                settings.ShowPrice = chkShowPrice.IsChecked.Value;
                settings.ShowLabel = chkShowLabel.IsChecked.Value;
                settings.ShowPercentage = chkShowPercent.IsChecked.Value;
                settings.IsTLineRightExtended = chkTRightExt.IsChecked.Value;
                settings.IsTLineLeftExtended = chkTLeftExt.IsChecked.Value;
                settings.IsTLineSnapToPrice = chkTrendSnapToPrice.IsChecked.Value;

                var textColor = ConvertToColor(bdrTextColor.Background);
                settings.TextColor = System.Drawing.Color.FromArgb(textColor.A, textColor.R, textColor.G, textColor.B);
                settings.TextFontName = cmbTextFontFamily.SelectedValue.ToString();
                settings.TextFontSize = Convert.ToSingle(cmbTextFontSize.Text);
                settings.TextFontStyle = GetFontStyle(cmbTextFontStyle.SelectedIndex);

                var symColor = ConvertToColor(bdrSymbolColor.Background);
                settings.SymbolColor = System.Drawing.Color.FromArgb(symColor.A, symColor.R, symColor.G, symColor.B);

                // Set on every save, whether or not any value differs.
                settings.IsModified = true;
                settings.ShowPreOpenData = chkShowPreOpenData.IsChecked.Value;

                // The clone is what gets stored and written, so the instance edited above is not
                // the one serialised.
                return SaveTemplate((Global.ChartSettings)GlobalChartSettings.ChartSettingValues.Clone());
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.Exception(this, string.Concat("Save Graph Setting File", ex.Message, ex.Source));
                return false;
            }
        }

        /// <summary>
        /// Replaces the static chartSettingValues with the given object, then serialises it with
        /// BinaryFormatter to GlobalChartSettings.aff in the current working directory. Returns
        /// false and reports the error on failure; by then the in-memory replacement has already
        /// happened.
        /// </summary>
        private bool SaveTemplate(Global.ChartSettings chartSettings)
        {
            try
            {
                GlobalChartSettings.chartSettingValues = chartSettings;

                // FileMode.Create makes a new file or truncates an existing one, so each save
                // overwrites the last.
                Stream stream = File.Open(Path.Combine(System.IO.Directory.GetCurrentDirectory(), "GlobalChartSettings.aff"), FileMode.Create);
                BinaryFormatter bformatter = new BinaryFormatter();
                bformatter.Serialize(stream, chartSettings);
                stream.Close();
                return true;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.Exception(this, string.Concat("Save Graph Setting File", ex.Message, "Invalid Location : ", ex.Source));
                return false;
            }
        }

        /// <summary>
        /// Writes the picker's colour into the slot selected in the list. The border brush is the
        /// stored value and the combo shows it; with no slot selected, nothing changes.
        /// </summary>
        private void foreColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color c = TLineColorPicker.SelectedColor;
            var brush = new System.Windows.Media.SolidColorBrush(c);

            switch (lbTrendLevel1.SelectedIndex)
            {
                case 0:
                    bdrTrendColor.Background = brush;
                    cmbTLineColorPicker.BackColor = c;
                    break;
            }
        }

        /// <summary>
        /// Symbol counterpart: a click on the picker stores its colour in bdrSymbolColor and
        /// cmbSymbolColorPicker when slot 0 is selected.
        /// </summary>
        private void foreSymbolColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color newColor = symbolColorPicker.SelectedColor;

            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(newColor);

            switch (lbSymbolLevel1.SelectedIndex)
            {
                case 0:
                    bdrSymbolColor.Background = brush;
                    cmbSymbolColorPicker.BackColor = newColor;
                    break;
            }
        }

        /// <summary>
        /// Vertical line counterpart, storing into bdrVerticalColor and cmbVerticalColorPicker.
        /// </summary>
        private void foreVerticalColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color c = verticalColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(c);

            switch (lbVerticalLevel1.SelectedIndex)
            {
                case 0:
                    bdrVerticalColor.Background = brush;
                    cmbVerticalColorPicker.BackColor = c;
                    break;
            }
        }

        /// <summary>
        /// Horizontal line counterpart, storing into bdrHorizontalColor and
        /// cmbHorizontalColorPicker.
        /// </summary>
        private void foreorizontalColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color c = horizontalColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(c);

            switch (lbHorizontalLevel1.SelectedIndex)
            {
                case 0:
                    bdrHorizontalColor.Background = brush;
                    cmbHorizontalColorPicker.BackColor = c;
                    break;
            }
        }

        /// <summary>
        /// Text counterpart, storing into bdrTextColor and cmbTextColorPicker.
        /// </summary>
        private void foreTextColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color c = textcolorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(c);

            switch (lbTextLevel1.SelectedIndex)
            {
                case 0:
                    bdrTextColor.Background = brush;
                    cmbTextColorPicker.BackColor = c;
                    break;
            }
        }

        private void foreGeneralColorPicker_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Color c = foreGeneralColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(c);

            // Uses the same slot order as lvGeneralColorPicker_SelectionChanged: 0 back, 1 fore, 2
            // grid, 3 markers. Any other index writes nothing.
            switch (lbGeneralLevel1.SelectedIndex)
            {
                case 0:
                    bdrGeneralBackColor.Background = brush;
                    GeneralCmbBackColorPicker.BackColor = c;
                    break;
                case 1:
                    bdrGeneralForeColor.Background = brush;
                    GeneralcmbForeColorPicker.BackColor = c;
                    break;
                case 2:
                    bdrGeneralGridColor.Background = brush;
                    GeneralCmbGridColorPicker.BackColor = c;
                    break;
                case 3:
                    bdrGeneralMarkersColor.Background = brush;
                    GeneralCmbMarkerClorPicker.BackColor = c;
                    break;
            }
        }

        /// <summary>
        /// Reads the colour out of a brush. The cast requires a SolidColorBrush: another brush type
        /// throws InvalidCastException, and a null brush casts to null, so reading its Color throws
        /// NullReferenceException.
        /// </summary>
        private static System.Windows.Media.Color ConvertToColor(System.Windows.Media.Brush color)
        {
            // Every border brush this class assigns is a SolidColorBrush, so these borders always
            // satisfy the cast.
            System.Windows.Media.SolidColorBrush brush = (System.Windows.Media.SolidColorBrush)color;
            return System.Windows.Media.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
        }

        /// <summary>
        /// Lets the user pick an .aff template file and puts its full path into txtTemplate, and
        /// only while "default template" is chosen. Cancelling the dialog leaves the text as it
        /// was.
        /// </summary>
        private void OpenDirectory()
        {
            if (rdoDefaultTemplate.IsChecked.Value != true)
            {
                return;
            }

            System.Windows.Forms.OpenFileDialog newTemp = new System.Windows.Forms.OpenFileDialog();
            newTemp.DefaultExt = "*.aff";

            // The Config Files folder is created under the working directory if missing, so the
            // dialog always has an existing starting folder.
            var defaultPath = Path.Combine(Directory.GetCurrentDirectory(), "Config Files");
            var dirInfo = new DirectoryInfo(defaultPath);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            newTemp.InitialDirectory = dirInfo.FullName;
            newTemp.Filter = "AFF (.aff)|*.aff";

            // The Windows Forms dialog runs modally on top of this WPF window.
            if (newTemp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtTemplate.Text = newTemp.FileName;
            }
        }

        /// <summary>
        /// Both level inputs filter their keys to a decimal number.
        /// </summary>
        private void txtRetSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            txtRetSeries.IsNumericKey(e, true);
        }

        private void txtFibSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            txtFibSeries.IsNumericKey(e, true);
        }

        /// <summary>
        /// The two radio buttons are kept exclusive by hand. Checking this one clears the other and
        /// asks for a file at once; unchecking it empties the template path.
        /// </summary>
        private void rdoDefaultTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (rdoDefaultTemplate.IsChecked == true)
            {
                rdoSavedSettings.IsChecked = false;
                OpenDirectory();
            }
            else
            {
                txtTemplate.Text = string.Empty;
            }
        }

        /// <summary>
        /// Choosing the saved-settings option clears the other radio button and empties the
        /// template path, since no file applies in that mode.
        /// </summary>
        private void rdoSavedSettings_Click(object sender, RoutedEventArgs e)
        {
            if (rdoSavedSettings.IsChecked == true)
            {
                rdoDefaultTemplate.IsChecked = false;
                txtTemplate.Text = "";
            }
        }

        #endregion

    }

}
