/*
 * Code-behind for a settings dialog in which a tab control works like a wizard, editing strategy
 * parameters and display settings held in a StrategySettingsVM. The constructor loads the current
 * display settings from ClientPage into the view model, paints the colour and font previews and
 * binds the window to the view model. The colour and font pickers write their results straight
 * into that DisplaySettings object. On load, rows of the left grid are shown or hidden by
 * permission checks read from each row's Tag. The Next/Save button moves through the tabs and, on
 * the last tab, validates, pushes the checkbox bindings, collects every strategy's settings,
 * raises OnSaveClick, serializes the display settings and closes with a true DialogResult.
 */
namespace Pelralix.TradeTiger.StrategyRepository.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Reflection;
    using System.ComponentModel;

    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    /// <summary>
    /// Interaction logic for StrategySettings.xaml
    /// </summary>
    public partial class StrategySettings : Window
    {
        /// <summary>
        /// View model shared with the XAML bindings; its DisplaySetting is replaced in the
        /// constructor, changed by the colour and font handlers and serialized on save.
        /// </summary>
        StrategySettingsVM strategySettingVM = null;
        /// <summary>
        /// Raised by CopyStrategyParams with the joined strategy text, the summed slot count and
        /// the per-strategy slot text, and only when something changed.
        /// </summary>
        public event OnStrategyCallSaveArgs OnSaveClick;
        FontChooser fontChooser = null;
        /// <summary>
        /// Tab index to select; kept here because the selection is applied in Window_Loaded, not in
        /// the constructor.
        /// </summary>
        short displayTab;

        public StrategySettings(StrategySettingsVM strategySettingsVM, short displayTab)
        {
            InitializeComponent();
            this.strategySettingVM = strategySettingsVM;
            // Must be assigned before LoadFontSettings, which reads its colour and font fields,
            // and before DataContext is set, so the bindings see this object.
            this.strategySettingVM.DisplaySetting = ClientPage.Instance.GetDisplaySettings();

            LoadFontSettings();
            this.DataContext = this.strategySettingVM;

            this.displayTab = displayTab;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With three tabs, index 2 is the last one: the button becomes "Save" and the
                // default button, so Enter triggers it; any other index shows "Next".
                if (this.TabControl.SelectedIndex == this.TabControl.Items.Count - 1)
                {
                    this.btnNextSave.IsDefault = true;
                    this.btnNextSave.Content = "Save";
                }
                else
                {
                    this.btnNextSave.IsDefault = false;
                    this.btnNextSave.Content = "Next";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        private void btnNextSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same last-tab test as the selection handler. Setting DialogResult to true
                // closes a window shown with ShowDialog, so the dialog stays open when validation
                // fails. On other tabs, raising SelectedIndex fires SelectionChanged, which
                // relabels the button.
                if (this.TabControl.SelectedIndex == this.TabControl.Items.Count - 1)
                {
                    if (CheckSaveValidation())
                        this.DialogResult = true;
                }
                else
                {
                    this.TabControl.SelectedIndex++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }


        }

        private void btnApplytoAllStrategy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The copy is done by the view model; any exception is only logged and the dialog
                // stays open.
                strategySettingVM.copySettings();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {

        }

        private void btnFont_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectFont();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        private void LoadFontSettings()
        {
            try
            {
                // The swatches are rebuilt from the four stored channel bytes, e.g. A=255, R=0,
                // G=0, B=0 gives an opaque black swatch.
                btnForeground.Background = new SolidColorBrush(Color.FromArgb(strategySettingVM.DisplaySetting.ForegroundA, strategySettingVM.DisplaySetting.ForegroundR, strategySettingVM.DisplaySetting.ForegroundG, strategySettingVM.DisplaySetting.ForegroundB));
                btnBackground.Background = new SolidColorBrush(Color.FromArgb(strategySettingVM.DisplaySetting.BackgroundA, strategySettingVM.DisplaySetting.BackgroundR, strategySettingVM.DisplaySetting.BackgroundG, strategySettingVM.DisplaySetting.BackgroundB));

                // Null family and zero size fall back to Verdana and 9 for display only, e.g.
                // "Font : Verdana, Size : 9"; the stored DisplaySetting values are not changed.
                tbFontSettings.Text = "Font : " + (strategySettingVM.DisplaySetting.FontFamily == null ? "Verdana" : strategySettingVM.DisplaySetting.FontFamily) + ", Size : " + (strategySettingVM.DisplaySetting.FontSize == 0.0 ? 9.0 : strategySettingVM.DisplaySetting.FontSize).ToString() + ",  >> Click Here For More Setting. ";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        private void btnForeground_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A fresh dialog is opened on each click; the swatch and the four foreground bytes
                // are written only when ShowDialog returns true, so Cancel leaves both as they
                // were.
                ColorDialog colorDialog = new ColorDialog();
                if (colorDialog.ShowDialog() == true)
                {
                    btnForeground.Background = new SolidColorBrush(colorDialog.clrPicker.SelectedColor);
                    this.strategySettingVM.DisplaySetting.ForegroundA = colorDialog.clrPicker.SelectedColor.A;
                    this.strategySettingVM.DisplaySetting.ForegroundR = colorDialog.clrPicker.SelectedColor.R;
                    this.strategySettingVM.DisplaySetting.ForegroundG = colorDialog.clrPicker.SelectedColor.G;
                    this.strategySettingVM.DisplaySetting.ForegroundB = colorDialog.clrPicker.SelectedColor.B;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        private void btnBackground_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the foreground handler, but it writes the four background channel bytes.
                ColorDialog colorDialog = new ColorDialog();
                if (colorDialog.ShowDialog() == true)
                {
                    btnBackground.Background = new SolidColorBrush(colorDialog.clrPicker.SelectedColor);
                    this.strategySettingVM.DisplaySetting.BackgroundA = colorDialog.clrPicker.SelectedColor.A;
                    this.strategySettingVM.DisplaySetting.BackgroundR = colorDialog.clrPicker.SelectedColor.R;
                    this.strategySettingVM.DisplaySetting.BackgroundG = colorDialog.clrPicker.SelectedColor.G;
                    this.strategySettingVM.DisplaySetting.BackgroundB = colorDialog.clrPicker.SelectedColor.B;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        // select the row on pressing space key
        private void cell_KeyUp(object sender, KeyEventArgs e)
        {
            // Space toggles Is_Selected on the view model's current item; nothing happens when no
            // item is selected.
            if (e.Key == Key.Space)
            {
                if (strategySettingVM.SelectedIndex != null)
                {

                    strategySettingVM.SelectedIndex.Is_Selected = strategySettingVM.SelectedIndex.Is_Selected == false;

                }
            }
        }

        // select the row on pressing space key
        private void Selectedscrip_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {

                // Same toggle as cell_KeyUp, applied to the selected scrip; a null selection is
                // ignored.
                if (strategySettingVM.SelectedScrip != null)
                {

                    strategySettingVM.SelectedScrip.Is_Selected = strategySettingVM.SelectedScrip.Is_Selected == false;

                }
            }

        }

        private void tvItem_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void tvItemMain_KeyUp(object sender, KeyEventArgs e)
        {

        }

        #region Font Related

        private void SelectFont()
        {
            try
            {
                // A new chooser is built on each call and stored in the field. It is seeded with
                // the same Verdana and 9 fallbacks as LoadFontSettings; a null style seeds Italic,
                // and a null weight maps to ExtraBlack through ConvertStringToWeight.
                fontChooser = new FontChooser();
                fontChooser.FontFamily = new FontFamily(strategySettingVM.DisplaySetting.FontFamily == null ? "Verdana" : strategySettingVM.DisplaySetting.FontFamily);
                fontChooser.FontSizeText = (strategySettingVM.DisplaySetting.FontSize == 0.0 ? 9.0 : strategySettingVM.DisplaySetting.FontSize).ToString();
                fontChooser.FontStyle = ConvertStringToStyle(strategySettingVM.DisplaySetting.FontStyle == null ? FontStyles.Italic.ToString() : strategySettingVM.DisplaySetting.FontStyle);
                fontChooser.FontWeight = ConvertStringToWeight(strategySettingVM.DisplaySetting.FontWeight);

                fontChooser.Title = "Font";

                // ShowDialog returns bool?, so only an explicit true is accepted. Weight, style
                // and stretch are stored as their ToString names, which the Convert methods below
                // map back by name.
                Nullable<bool> dc = fontChooser.ShowDialog();
                if (dc.HasValue && dc.Value)
                {
                    this.strategySettingVM.DisplaySetting.FontFamily = fontChooser.FontFamily.ToString();
                    this.strategySettingVM.DisplaySetting.FontWeight = fontChooser.FontWeight.ToString();
                    this.strategySettingVM.DisplaySetting.FontStyle = fontChooser.FontStyle.ToString();
                    this.strategySettingVM.DisplaySetting.FontSize = fontChooser.FontSize;
                    this.strategySettingVM.DisplaySetting.FontStretch = fontChooser.FontStretch.ToString();

                    // No fallbacks are needed here because the chooser always supplies a family
                    // and a size.
                    this.tbFontSettings.Text = "Font : " + strategySettingVM.DisplaySetting.FontFamily + ", Size : " + strategySettingVM.DisplaySetting.FontSize + ",  >> Click Here For More Setting. ";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// The style name is looked up case-insensitively among the public static properties of
        /// FontStyles, so "italic" resolves to FontStyles.Italic. An unknown name makes GetProperty
        /// return null, and GetValue then throws; the catch logs it and returns null. Family and
        /// size are applied only when they are non-null and non-zero.
        /// </summary>
        private FontChooser BuildFontChooser(DisplaySettings newFontSettings)
        {
            try
            {
                FontChooser fontChooser = new FontChooser();

                if (newFontSettings.FontStyle != null)
                {
                    PropertyInfo fontStyleProperty = typeof(FontStyles).GetProperty(newFontSettings.FontStyle, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
                    fontChooser.FontStyle = (FontStyle)fontStyleProperty.GetValue(null, null);
                }

                if (newFontSettings.FontFamily != null) fontChooser.FontFamily = new FontFamily(newFontSettings.FontFamily);

                if (newFontSettings.FontSize != 0.0) fontChooser.FontSize = newFontSettings.FontSize;

                return fontChooser;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
                return null;
            }
        }
        #endregion





        #region Validation
        private bool CheckSaveValidation()
        {
            try
            {
                bool status = false;

                // If validation fails, the method returns before any binding is pushed or anything
                // is saved, so the user stays in the dialog.
                status = CheckValidationParams();

                if (!status)
                    return status;

                // setFocus does not move focus; it writes each checkbox's current IsChecked value
                // into its bound source. This has to happen before CopyStrategyParams so the
                // collected settings reflect the screen.
                setFocus(chkEntrySwitch);
                setFocus(chkExitSwitch);
                setFocus(chkEnableStoploss);
                setFocus(chkEnableTarget);
                setFocus(chkAutoExitSwitch);
                setFocus(chkLongShort);

                // The returned status comes only from the validation step; after the params are
                // copied, the display settings are written to the "DisplaySettings" strategy path.
                bool copy = CopyStrategyParams();
                bool isSaved = Serializer.Serialize<DisplaySettings>(strategySettingVM.DisplaySetting, SerializeDateProvider.GetStrategyPath("DisplaySettings"));


                return status;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
                return false;
            }
        }

        private void setFocus(CheckBox chkName)
        {
            try
            {
                // GetBindingExpression returns null for an unbound checkbox; the resulting
                // exception is caught and logged, and the other checkboxes are still pushed.
                BindingExpression chkEntrySwitchBe = chkName.GetBindingExpression(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);
                chkEntrySwitchBe.UpdateSource();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        private bool CheckValidationParams()
        {
            try
            {
                bool status = true;

                // IsChecked is bool?, so an indeterminate (null) state counts as unchecked; at
                // least one of entry or exit must be true.
                if (!(chkEntrySwitch.IsChecked == true || chkExitSwitch.IsChecked == true))
                {
                    CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Atleast one validation is required.", "Form Validation", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning);

                    status = false;
                }

                return status;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
                return false;
            }
        }

        // Collect the strategy params and raise the save event.
        private bool CopyStrategyParams()
        {
            int slots = 0;

            try
            {
                string sbStrategies = string.Empty;
                string sbDefaultParams = string.Empty;
                StringBuilder strategySlots = new StringBuilder();
                // Each node in every group contributes its settings tuple: Item1 is appended to
                // the strategy text, Item2 is added to the slot total, Item3 is appended to the
                // default params, and a non-empty Item4 adds "Name:Item4" followed by the first
                // record delimiter. For example, strategy "A" with Item4 "x" adds "A:x" plus the
                // delimiter.
                foreach (StrategyGroup sg in strategySettingVM.StrategyStorageVM)
                {
                    foreach (CheckItemBase cib in sg.StrategyGroupNodes)
                    {
                        Strategy stg = cib as Strategy;
                        Tuple<string, int, string, string> stgTuple = stg.GetStrategySettingsTuple();
                        sbStrategies += stgTuple.Item1;
                        slots += stgTuple.Item2;
                        sbDefaultParams += stgTuple.Item3;
                        if (stgTuple.Item4.Length > 0)
                        {
                            strategySlots.Append(stg.Name).Append(@":");
                            strategySlots.Append(stgTuple.Item4).Append(Constants.RecordDelimiter[0]);
                        }
                    }
                }
                // TrimEnd removes any trailing run of the characters in the first delimiter
                // string, not just one whole delimiter.
                sbStrategies = sbStrategies.TrimEnd(Constants.RecordDelimiter[0].ToCharArray());
                sbDefaultParams = sbDefaultParams.TrimEnd(Constants.RecordDelimiter[0].ToCharArray());

                // Default params are applied and the UI rebuilt only when there is some text; the
                // text is split back into records on the delimiters.
                if (sbDefaultParams.Length > 0)
                {
                    string[] applySelectedStrategies = sbDefaultParams.Split(Constants.RecordDelimiter, StringSplitOptions.None);

                    ClientPage.Instance.applyParameterToStrategies(applySelectedStrategies.ToList<string>(), false);
                    ClientPage.Instance.MakeObjectAndUpdateInUI();
                }
                string letterString = string.Empty;
                if (strategySlots.Length > 0)
                {
                    letterString = strategySlots.ToString().TrimEnd(Constants.RecordDelimiter[0].ToCharArray());
                }
                // The event and the restart happen only when there is strategy text or slot text,
                // or when the edited display settings differ from ClientPage's current ones as
                // judged by DisplaySettings.Equals.
                if (sbStrategies.Length > 0 || letterString.Length > 0 || !strategySettingVM.DisplaySetting.Equals(ClientPage.Instance.DisplaySettings))
                {
                    if (OnSaveClick != null)
                        OnSaveClick.Invoke(sbStrategies, slots, letterString);

                    ClientPage.Instance.RestartScripWiseStrategy();
                }
                
                // The dirty flag is cleared whether or not anything changed; the method returns
                // true only when the summed slots are non-zero.
                strategySettingVM.IsFormDirty = false;
                return slots != 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
                return false;
            }
        }

        #endregion
        /// <summary>
        /// Matching is exact and case-sensitive; a null or unknown name returns ExtraBlack, and the
        /// exception path returns default(FontWeight).
        /// </summary>
        public FontWeight ConvertStringToWeight(string fontWeight)
        {
            try
            {
                if (fontWeight != null)
                {
                    switch (fontWeight)
                    {
                        case "Black":
                            return FontWeights.Black;
                        case "Bold":
                            return FontWeights.Bold;
                        case "DemiBold":
                            return FontWeights.DemiBold;
                        case "ExtraBlack":
                            return FontWeights.ExtraBlack;
                        case "ExtraBold":
                            return FontWeights.ExtraBold;
                        case "ExtraLight":
                            return FontWeights.ExtraLight;
                        case "Heavy":
                            return FontWeights.Heavy;
                        case "Light":
                            return FontWeights.Light;
                        case "Medium":
                            return FontWeights.Medium;
                        case "Normal":
                            return FontWeights.Normal;
                        case "Regular":
                            return FontWeights.Regular;
                        case "Semibold":
                            return FontWeights.SemiBold;
                        case "Thin":
                            return FontWeights.Thin;
                        default:
                            return FontWeights.ExtraBlack;
                    }
                }
                else
                {
                    return FontWeights.ExtraBlack;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
                return default(FontWeight);
            }

        }

        //Convert font style
        public System.Windows.FontStyle ConvertStringToStyle(string style)
        {
            try
            {
                // A null, unknown or differently cased name all yield Normal, and so does the
                // exception path.
                if (style != null)
                {
                    switch (style)
                    {

                        case "Normal":
                            return FontStyles.Normal;

                        case "Italic":
                            return FontStyles.Italic;
                        case "Oblique":
                            return FontStyles.Oblique;
                        default:
                            return FontStyles.Normal;
                    }
                }
                else
                {
                    return FontStyles.Normal;
                }
            }
            catch (Exception)
            {
                return FontStyles.Normal;
            }
        }

        //Convert font stretch
        public System.Windows.FontStretch ConvertStringToStretch(string fontStretch)
        {
            try
            {
                // Names that match no case fall through the switch to Normal; only the exception
                // path returns default(FontStretch).
                if (fontStretch != null)
                {
                    switch (fontStretch)
                    {
                        case "Condensed":
                            return FontStretches.Condensed;
                        case "Expanded":
                            return FontStretches.Expanded;
                        case "ExtraCondensed":
                            return FontStretches.ExtraCondensed;
                        case "ExtraExpanded":
                            return FontStretches.ExtraExpanded;
                        case "Medium":
                            return FontStretches.Medium;
                        case "Normal":
                            return FontStretches.Normal;
                        case "SemiCondensed":
                            return FontStretches.SemiCondensed;
                        case "SemiExpanded":
                            return FontStretches.SemiExpanded;
                        case "UltraCondensed":
                            return FontStretches.UltraCondensed;
                    }
                }
                return FontStretches.Normal;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
                return default(FontStretch);
            }

        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false to the caller.
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each grid row carries a Tag of the form "X,Y", and the first visual child found
                // in column 0 of that row is taken as its checkbox. Rows tagged "A,13" and "A,16"
                // are skipped and keep their XAML height and checkbox state.
                for (int i = 0; i < this.LeftContentGrid.RowDefinitions.Count; i++)
                {
                    RowDefinition rowDef = this.LeftContentGrid.RowDefinitions[i];
                    IEnumerable<DependencyObject> visuals = LeftContentGrid.FindVisualChildren<DependencyObject>(i, 0);


                    CheckBox chk = visuals.ElementAt<DependencyObject>(0) as CheckBox;

                    if (rowDef.Tag.ToString() == "A,13" || rowDef.Tag.ToString() == "A,16")
                    {
                        continue;
                    }

                    string[] gridProperty = rowDef.Tag.ToString().Split(',');

                    // A row whose first tag part is not allowed is collapsed to zero height and
                    // unchecked, so a hidden option is not left active. For Tag "A,5", the row is
                    // also hidden when neither "A" nor "5" is enabled; otherwise it is shown at a
                    // height of 22. A Tag without a comma makes gridProperty[1] throw, which ends
                    // the loop and skips the tab selection below.
                    if (!ClientPage.Instance.IsSettingAllowed(gridProperty[0]))
                    {
                        rowDef.Height = new GridLength(0);
                        chk.IsChecked = false;
                    }
                    else if (!ClientPage.IsSettingEnabled(gridProperty[0]) && !ClientPage.IsSettingEnabled(gridProperty[1]))
                    {

                        rowDef.Height = new GridLength(0);
                        chk.IsChecked = false;
                    }
                    else
                    {
                        rowDef.Height = new GridLength(22);
                    }
                }
                // The tab is selected after the rows are sized; the selection change runs
                // TabControl_SelectionChanged, which sets the Next/Save label for the starting
                // tab.
                bool re = tvItemMain.Focus();
                TabControl.SelectedIndex = displayTab;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessage(this, ex.ToString());
            }
        }

        private void tbNoteLink_Click(object sender, RoutedEventArgs e)
        {
            // Shows a note only; no settings are changed.
            CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Strategy tree setting is not applicable for this copy strategy setting, all strategies are selected by default.", "Note", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);

        }
    }
}
