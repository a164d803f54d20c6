/*
 * Handles several settings tabs of the user settings control. Handlers read checkboxes and radio
 * buttons into `_userSettings`, `UserInfo.UserSettingsAdminObserver` and
 * `UserInfo.ANSettingsObserver`, then save one named section through
 * `UserInfo.SaveUserAdminUserSetting`. The colour and font handlers only stage their choices in
 * `_userSettings`; `set_in_settingsNeventes` copies them to both observers when the News & Events
 * save runs, so picks made after the last save are not in the observers yet. Other handlers keep
 * the Currency Watch master, child and sync-colour checkboxes consistent, play a preview sound,
 * export the client list, and open the beep type picker. Most handlers route exceptions to
 * `GeneralEvents.Reference.RaiseExceptionHandler` instead of letting them reach WPF.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;
using CheckBox = System.Windows.Controls.CheckBox;
using FontDialog = System.Windows.Forms.FontDialog;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace Pelralix.TradeTiger.UserSettings
{
    public partial class UserSettingsControl : System.Windows.Controls.UserControl
    {
        #region Set in settings

        /// <summary>
        /// Copies each admin checkbox into `_userSettings` (through `tempUserSettings`, reassigned
        /// before each group) and into the global admin observer. The method has no try block, so a
        /// checkbox left indeterminate makes `IsChecked.Value` throw `InvalidOperationException` to
        /// the caller.
        /// </summary>
        private void Set_in_settings()
        {
            Pelralix.TradeTiger.Global.UserSettings tempUserSettings = _userSettings;
            tempUserSettings.ShowAllTrades = ChkShowAllTrade.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.ShowAllTrades = ChkShowAllTrade.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.ShowAllTrades = ChkShowAllTrade.IsChecked.Value;
            tempUserSettings = _userSettings;
            tempUserSettings.CustID = chkShowCustId.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.CustID = chkShowCustId.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.CustID = chkShowCustId.IsChecked.Value;
            tempUserSettings = _userSettings;
            tempUserSettings.S2kID = chkS2kID.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.S2kID = chkS2kID.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.S2kID = chkS2kID.IsChecked.Value;
            // Read before the admin observer's `IsAdvanceOrderEnabled` is overwritten below, so
            // the later comparison can see a change. For example, false before and checked now
            // gives false != true, and the event fires.
            bool previousState = UserInfo.UserSettingsAdminObserver.IsAdvanceOrderEnabled;
            tempUserSettings = _userSettings;
            tempUserSettings.IsAdvanceOrderEnabled = chkAdvanceOrder.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsAdvanceOrderEnabled = chkAdvanceOrder.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsAdvanceOrderEnabled = chkAdvanceOrder.IsChecked.Value;
            tempUserSettings = _userSettings;
            tempUserSettings.IsPreOrderEnabled = chkAdvancePreOrder.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsPreOrderEnabled = chkAdvancePreOrder.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsPreOrderEnabled = chkAdvancePreOrder.IsChecked.Value;
            tempUserSettings = _userSettings;
            tempUserSettings.IsAdminOrderEnabled = chkIsAdminOrder.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsAdminOrderEnabled = chkIsAdminOrder.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsAdminOrderEnabled = chkIsAdminOrder.IsChecked.Value;
            tempUserSettings = _userSettings;
            tempUserSettings.ShowFOTurnOverSummary = chkShowFOTurnoverSummary.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.ShowFOTurnOverSummary = chkShowFOTurnoverSummary.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.ShowFOTurnOverSummary = chkShowFOTurnoverSummary.IsChecked.Value;
            tempUserSettings = _userSettings;
            tempUserSettings.IsDynCashRptEnablePB = chkIsDynCashRptEnablePB.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsDynCashRptEnablePB = chkIsDynCashRptEnablePB.IsChecked.Value;
            UserInfo.UserSettingsAdminObserver.IsDynCashRptEnablePB = chkIsDynCashRptEnablePB.IsChecked.Value;
            // The report-visibility notification is only raised when the new report mode is on.
            if (Pelralix.TradeTiger.Global.Constants.IsNewReport == true)
            {
                if (previousState != UserInfo.UserSettingsAdminObserver.IsAdvanceOrderEnabled)
                {
                    // Guards against having no subscribers, since invoking a null delegate throws
                    // `NullReferenceException`, and nothing here would catch it.
                    if (OnReportPBClientVisibile != null)
                    {
                        OnReportPBClientVisibile();
                    }
                }
            }

            // Stamps the admin observer with the current time on every call, even if nothing
            // changed; `Convert.ToString(DateTime)` formats with the current culture.
            UserInfo.UserSettingsAdminObserver.Version = Convert.ToString(DateTime.Now);
        }

        #endregion
        #region button alert save

        /// <summary>
        /// Builds the alert values from the UI first and only then saves them under the "Alert"
        /// section name, so the stored section reflects what the user sees.
        /// </summary>
        private void btnAlertSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Set_in_settingsAlert();
                UserInfo.SaveUserAdminUserSetting("Alert");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }

        #endregion

        #region News & Event Save

        /// <summary>
        /// Copies the News &amp; Events choices, saves them under "NewsAndEvent" and only then
        /// tells `OnSettingsApplied` listeners, with `SettingsFile.NewsnEvents`, to refresh. A
        /// throwing save skips the notification. `set_in_settingsNeventes` reports its own
        /// exceptions, so a failure inside it does not stop the save.
        /// </summary>
        private void btnNewNeventsSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                set_in_settingsNeventes();
                UserInfo.SaveUserAdminUserSetting("NewsAndEvent");
                if (OnSettingsApplied != null)
                    OnSettingsApplied(this, Pelralix.TradeTiger.Global.Constants.SettingsFile.NewsnEvents);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }
        #region function save in settings

        /// <summary>
        /// Writes the three AN flags and the three FNA flags into three targets each:
        /// `_userSettings`, `ANSettingsObserver` and the admin observer. It then publishes the
        /// colours and font staged in `_userSettings` by the palette, font and Default handlers to
        /// both observers.
        /// </summary>
        private void set_in_settingsNeventes()
        {
            try
            {
                Pelralix.TradeTiger.Global.UserSettings tempUserSettings = _userSettings;
                tempUserSettings.AN_ViewbyTime = rdViewBytime.IsChecked.Value;
                tempUserSettings.AN_ViewbyPer = rdViewByPerc.IsChecked.Value;
                // `AN_Sortorder` stores whether the `rdDecendOrd` radio is selected; the FNA group
                // uses the same layout with its own radios.
                tempUserSettings.AN_Sortorder = rdDecendOrd.IsChecked.Value;
                Pelralix.TradeTiger.Global.NewsNEventsSettings tempANSettings = UserInfo.ANSettingsObserver;
                tempANSettings.AN_ViewbyTime = rdViewBytime.IsChecked.Value;
                tempANSettings.AN_ViewbyPer = rdViewByPerc.IsChecked.Value;
                tempANSettings.AN_Sortorder = rdDecendOrd.IsChecked.Value;
                tempUserSettings = UserInfo.UserSettingsAdminObserver;
                tempUserSettings.AN_ViewbyTime = rdViewBytime.IsChecked.Value;
                tempUserSettings.AN_ViewbyPer = rdViewByPerc.IsChecked.Value;
                tempUserSettings.AN_Sortorder = rdDecendOrd.IsChecked.Value;
                tempUserSettings = _userSettings;
                tempUserSettings.FNA_ViewbyTime = radioFNViewByTime.IsChecked.Value;
                tempUserSettings.FNA_ViewbyPer = rdFNViewByPerc.IsChecked.Value;
                tempUserSettings.FNA_Sortorder = rdFNDecendOrd.IsChecked.Value;
                tempANSettings = UserInfo.ANSettingsObserver;
                tempANSettings.FNA_ViewbyTime = radioFNViewByTime.IsChecked.Value;
                tempANSettings.FNA_ViewbyPer = rdFNViewByPerc.IsChecked.Value;
                tempANSettings.FNA_Sortorder = rdFNDecendOrd.IsChecked.Value;
                tempUserSettings = UserInfo.UserSettingsAdminObserver;
                tempUserSettings.FNA_ViewbyTime = radioFNViewByTime.IsChecked.Value;
                tempUserSettings.FNA_ViewbyPer = rdFNViewByPerc.IsChecked.Value;
                tempUserSettings.FNA_Sortorder = rdFNDecendOrd.IsChecked.Value;

                // From here on `_userSettings` is the source. Colours and the font picked since
                // the last save reach the observers only at this point.
                UserInfo.ANSettingsObserver.ANTextColor = _userSettings.ANTextColor;
                UserInfo.UserSettingsAdminObserver.ANTextColor = _userSettings.ANTextColor;

                UserInfo.ANSettingsObserver.ANUPColor = _userSettings.ANUPColor;
                UserInfo.UserSettingsAdminObserver.ANUPColor = _userSettings.ANUPColor;
                // Converts the `System.Drawing.Color` channels into a WPF brush. For example,
                // `ANUPColor` A=255, R=0, G=128, B=0 yields a `SolidColorBrush` of #FF008000. A
                // separate brush instance is built for each of the three holders.
                _userSettings.ANUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_userSettings.ANUPColor.A, _userSettings.ANUPColor.R, _userSettings.ANUPColor.G, _userSettings.ANUPColor.B));
                UserInfo.ANSettingsObserver.ANUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_userSettings.ANUPColor.A, _userSettings.ANUPColor.R, _userSettings.ANUPColor.G, _userSettings.ANUPColor.B));
                UserInfo.UserSettingsAdminObserver.ANUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_userSettings.ANUPColor.A, _userSettings.ANUPColor.R, _userSettings.ANUPColor.G, _userSettings.ANUPColor.B));
                UserInfo.ANSettingsObserver.ANDownColor = _userSettings.ANDownColor;
                UserInfo.UserSettingsAdminObserver.ANDownColor = _userSettings.ANDownColor;
                _userSettings.ANDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_userSettings.ANDownColor.A, _userSettings.ANDownColor.R, _userSettings.ANDownColor.G, _userSettings.ANDownColor.B));
                UserInfo.ANSettingsObserver.ANDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_userSettings.ANDownColor.A, _userSettings.ANDownColor.R, _userSettings.ANDownColor.G, _userSettings.ANDownColor.B));
                UserInfo.UserSettingsAdminObserver.ANDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_userSettings.ANDownColor.A, _userSettings.ANDownColor.R, _userSettings.ANDownColor.G, _userSettings.ANDownColor.B));
                // Background and text colours are copied as colours only; only the up and down
                // colours get brushes here.
                UserInfo.ANSettingsObserver.ANBackgroundColor = _userSettings.ANBackgroundColor;
                UserInfo.UserSettingsAdminObserver.ANBackgroundColor = _userSettings.ANBackgroundColor;
                UserInfo.ANSettingsObserver.ANTextFont = _userSettings.ANTextFont;
                UserInfo.UserSettingsAdminObserver.ANTextFont = _userSettings.ANTextFont;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }
        #endregion

        #endregion

        #region Button News Default
        /// <summary>
        /// set for showing default values
        /// </summary>
        private void btnNewNeventsDefault_Click(object sender, RoutedEventArgs e)
        {
            // Default resets the six view and sort flags directly in `ANSettingsObserver`, so they
            // take effect there at once. The colours and font below go only into `_userSettings`
            // and reach the observers on the next save.
            UserInfo.ANSettingsObserver.AN_ViewbyTime = true;
            UserInfo.ANSettingsObserver.AN_ViewbyPer = false;
            UserInfo.ANSettingsObserver.AN_Sortorder = false;

            UserInfo.ANSettingsObserver.FNA_ViewbyTime = true;
            UserInfo.ANSettingsObserver.FNA_ViewbyPer = false;
            UserInfo.ANSettingsObserver.FNA_Sortorder = false;
            // Must run after the flag writes above, because it reads the radio states back from
            // `ANSettingsObserver`.
            show_settings_NEvent();
            _userSettings.ANBackgroundColor = XMLUtility.GetYellow();
            _userSettings.ANTextColor = XMLUtility.GetRed();
            _userSettings.ANUPColor = XMLUtility.GetGreen();
            _userSettings.ANDownColor = XMLUtility.GetRed();
            // Default font is 11-point Regular in the resource-named font family.
            _userSettings.ANTextFont = XMLUtility.LoadFont(Pelralix.TradeTiger.Global.Constants.IResources.Notification_News_GlobalFontName, 11f, System.Drawing.FontStyle.Regular);

            // Repaints the swatch borders so they show the default colours just set.
            set_colorBn();
        }

        #endregion

        #region show settings

        /// <summary>
        /// Loads the radios from `ANSettingsObserver`. `chkShowNews` and `chkShowFn` are forced
        /// checked whatever is stored.
        /// </summary>
        private void show_settings_NEvent()
        {
            try
            {
                rdViewBytime.IsChecked = UserInfo.ANSettingsObserver.AN_ViewbyTime;
                rdViewByPerc.IsChecked = UserInfo.ANSettingsObserver.AN_ViewbyPer;
                rdDecendOrd.IsChecked = UserInfo.ANSettingsObserver.AN_Sortorder;
                chkShowNews.IsChecked = true;

                radioFNViewByTime.IsChecked = UserInfo.ANSettingsObserver.FNA_ViewbyTime;
                rdFNViewByPerc.IsChecked = UserInfo.ANSettingsObserver.FNA_ViewbyPer;
                rdFNDecendOrd.IsChecked = UserInfo.ANSettingsObserver.FNA_Sortorder;
                chkShowFn.IsChecked = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }

        #endregion

        #region Set Color Button

        /// <summary>
        /// Paints the four swatch borders from the staged colours: `brdrTColor` gets the background
        /// colour, `brdrBColor` the text colour, and the other two the down and up colours.
        /// </summary>
        private void set_colorBn()
        {
            try
            {
                ApplyBorderColor(brdrTColor, ConvertColor(_userSettings.ANBackgroundColor));
                ApplyBorderColor(brdrBColor, ConvertColor(_userSettings.ANTextColor));
                ApplyBorderColor(brdrDownPColor, ConvertColor(_userSettings.ANDownColor));
                ApplyBorderColor(brdrUpPColor, ConvertColor(_userSettings.ANUPColor));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }

        #endregion

        #region button Color

        /// <summary>
        /// Palette click: the clicked `Border`'s background is turned back into a drawing colour by
        /// `GetSelectedPaletteColor` and repainted onto the border. The border's `Tag` then picks
        /// which staged colour receives it. A cast failure when the sender isn't a `Border` is
        /// reported, not thrown.
        /// </summary>
        private void btnANColor_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                System.Windows.Controls.Border btn = (System.Windows.Controls.Border)sender;
                ApplyBorderColor(btn, ConvertColor(GetSelectedPaletteColor(btn.Background)));
                string color = Convert.ToString(btn.Tag);
                if (color != null)
                {
                    // Exact, case-sensitive matches on the `Tag` text. For example, `Tag`
                    // "DownColor" updates `ANDownColor`; a `Tag` matching none of the four only
                    // repaints the border and stores nothing.
                    if (string.Compare(color, "UPColor") == 0)
                    {
                        _userSettings.ANUPColor = GetSelectedPaletteColor(btn.Background);
                    }
                    else if (string.Compare(color, "DownColor") == 0)
                    {
                        _userSettings.ANDownColor = GetSelectedPaletteColor(btn.Background);
                    }
                    else if (string.Compare(color, "TextColor") == 0)
                    {
                        _userSettings.ANTextColor = GetSelectedPaletteColor(btn.Background);
                    }
                    else if (string.Compare(color, "BgColor") == 0)
                    {
                        _userSettings.ANBackgroundColor = GetSelectedPaletteColor(btn.Background);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }
        #endregion

        #region button to change font

        private void btnANFont_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Seeds the dialog with the current staged font; only OK replaces it. The new font
                // stays in `_userSettings` until the News & Events save publishes it.
                System.Windows.Forms.FontDialog FontSaveDialog = new System.Windows.Forms.FontDialog();
                FontSaveDialog.ShowApply = false;
                // Caps the point size at 25, as the other font dialogs do; smaller sizes such
                // as the 11-point font from the Default button can be kept.
                FontSaveDialog.MaxSize = 25;
                FontSaveDialog.Font = _userSettings.ANTextFont;
                if (FontSaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _userSettings.ANTextFont = FontSaveDialog.Font;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }
        #endregion

        #region Sound events
        private void btnSound_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows an Open dialog limited to .wav files, starting in the sound-on-event
                // folder.
                OpenFileDialog sndPlayerOpenSndDlg = new OpenFileDialog();
                sndPlayerOpenSndDlg.Title = "Open Sound File";
                sndPlayerOpenSndDlg.InitialDirectory = Pelralix.TradeTiger.Links.ConfigPath.Folder_SoundOnEvent + "\\";
                sndPlayerOpenSndDlg.Filter = "Wav Files|*.wav";
                System.Windows.Forms.DialogResult result = sndPlayerOpenSndDlg.ShowDialog();
            }
            catch (Exception ex)
            {
                // Reported with a fixed source text rather than the control instance.
                GeneralEvents.Reference.RaiseExceptionHandler("Pelralix.TradeTiger.UserSettings Control : Browse button for Sound", Convert.ToString(ex));
            }
        }
         
        /// <summary>
        /// Preview when the sound option is checked: plays OnLogin.Wav from the sound-on-event
        /// folder if it exists, otherwise stays silent. `SoundPlayer.Play` returns without waiting
        /// for playback to end.
        /// </summary>
        private void chkSound_Checked(object sender, RoutedEventArgs e)
        {
            // For example, a folder value of D:\Snd gives D:\Snd\OnLogin.Wav.
            string file = ConfigPath.Folder_SoundOnEvent + "\\" + "OnLogin" + ".Wav";
         try
         {
                if (Utils.FileExists(file))
                {
                    System.Media.SoundPlayer player = new System.Media.SoundPlayer(file);
                    player.Play();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler("Pelralix.TradeTiger.UserSettings Control : Browse button for Sound", Convert.ToString(ex));
            }
        }

        private void chkBeepsOnTrade_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void chkBeepsOnTrade_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Beep_Checked(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region Selection chk event

        /// <summary>
        /// Master Currency Watch click: sets every `CheckBox` child of `grdCurrencyWatch` to the
        /// master's state. Unchecking the master turns sync colour off with a hint tooltip.
        /// </summary>
        private void chkCurrMain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (var ctrl in grdCurrencyWatch.Children)
                {
                    var chk = ctrl as CheckBox;
                    if (chk != null)
                    {
                        chk.IsChecked = chkCurrencyWatch.IsChecked.Value;
                    }
                }
                if (chkCurrencyWatch.IsChecked.Value == false)
                {
                    chkSyncColor.IsChecked = false;
                    chkSyncColor.ToolTip = "Please select all other checkboxes of Currency Watch Settings";
                }
                else
                {
                    // Sync colour is only switched on when the set required for the user type is
                    // all checked. Clients need Order, DisableUser, OpenNLNP and Trades; other
                    // users need Order, UserLogin and OpenNLNP. If the set is incomplete, sync
                    // colour keeps its current state.
                    if (Pelralix.TradeTiger.Global.UserInfo.UserType == Pelralix.TradeTiger.Global.Constants.UserType.Client)
                    {
                        if (chkShowOrderCurrencyWatch.IsChecked.Value == true &&
                            chkShowDisableUserCurrencyWatch.IsChecked.Value == true &&
                            chkShowOpenNLNPCurrencyWatch.IsChecked.Value == true &&
                            chkShowTradesCurrencyWatch.IsChecked.Value == true &&
                            chkCurrencyWatch.IsChecked.Value == true)
                        {
                            chkSyncColor.IsChecked = true;
                            chkSyncColor.ToolTip = "";
                        }
                    }
                    else
                    {
                        if (chkShowOrderCurrencyWatch.IsChecked.Value == true &&
                            chkShowUserLoginCurrencyWatch.IsChecked.Value == true &&
                            chkShowOpenNLNPCurrencyWatch.IsChecked.Value == true &&
                            chkCurrencyWatch.IsChecked.Value == true)
                        {
                            chkSyncColor.IsChecked = true;
                            chkSyncColor.ToolTip = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Child Currency Watch click, with the clicked box passed as `sender`. Checking a box
        /// rechecks the master only if every other `CheckBox` in the grid is checked. Unchecking
        /// any box clears both the master and sync colour.
        /// </summary>
        private void chkCurrencyWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.CheckBox chkBox = sender as System.Windows.Controls.CheckBox;
                if (chkBox == null)
                    return;
                if (chkBox.IsChecked.Value == true)
                {
                    bool allChecked = true;
                    foreach (var ctrl in grdCurrencyWatch.Children)
                    {
                        var chk = ctrl as System.Windows.Controls.CheckBox;
                        if (chk != null)
                        {
                            // Skips the clicked box by name. The loop stops at the first other
                            // unchecked box. For example, with children A, B and C, checking A
                            // while C is unchecked gives `allChecked` = false.
                            if (string.Compare(chkBox.Name, chk.Name) != 0)
                            {
                                if (chk.IsChecked.Value == false)
                                {
                                    allChecked = false;
                                    break;
                                }
                            }
                        }
                    }
                    // Because the master is set from `allChecked` just above, the sync-colour
                    // checks below can only pass when every grid child is checked.
                    chkCurrencyWatch.IsChecked = allChecked;

                    // Client users also need Trades checked. Both branches require Order,
                    // UserLogin, DisableUser and OpenNLNP; otherwise sync colour is left as it
                    // was.
                    if (Pelralix.TradeTiger.Global.UserInfo.UserType == Pelralix.TradeTiger.Global.Constants.UserType.Client)
                    {
                        if (chkShowOrderCurrencyWatch.IsChecked.Value == true &&
                            chkShowUserLoginCurrencyWatch.IsChecked.Value == true &&
                            chkShowDisableUserCurrencyWatch.IsChecked.Value == true &&
                            chkShowOpenNLNPCurrencyWatch.IsChecked.Value == true &&
                            chkShowTradesCurrencyWatch.IsChecked.Value == true &&
                            chkCurrencyWatch.IsChecked.Value == true)
                        {
                            chkSyncColor.IsChecked = true;
                            chkSyncColor.ToolTip = "";
                        }
                    }
                    else
                    {
                        if (chkShowOrderCurrencyWatch.IsChecked.Value == true &&
                            chkShowUserLoginCurrencyWatch.IsChecked.Value == true &&
                            chkShowDisableUserCurrencyWatch.IsChecked.Value == true &&
                            chkShowOpenNLNPCurrencyWatch.IsChecked.Value == true &&
                            chkCurrencyWatch.IsChecked.Value == true)
                        {
                            chkSyncColor.IsChecked = true;
                            chkSyncColor.ToolTip = "";
                        }
                    }
                }
                else
                {
                    chkCurrencyWatch.IsChecked = false;

                    chkSyncColor.IsChecked = false;
                    chkSyncColor.ToolTip = "Please select all other checkboxes of Currency Watch Settings";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }

        #endregion

        #region Generate List
        /// <summary>
        /// Hidden export that runs only while Ctrl+Shift is held. It writes `ClientCode`,
        /// `CustName` and `Branch` for each entry of `ClientListObserver` to the file chosen in the
        /// save dialog.
        /// </summary>
        private void mnuGenerateList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Exact equality on the modifier flags, so Ctrl+Shift+Alt or Ctrl alone falls
                // through to "Invalid Operation".
                if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift))
                {
                    System.Windows.Forms.SaveFileDialog GenerateListSaveDialog = new System.Windows.Forms.SaveFileDialog();
                    System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ScripMasterFolderPath);
                    // Creates the scrip master folder if needed, since the dialog opens there.
                    if (!dir.Exists)
                    {
                        dir.Create();
                    }
                    GenerateListSaveDialog.InitialDirectory = Pelralix.TradeTiger.Tools.FoldersPath.Reference.ScripMasterFolderPath;
                    GenerateListSaveDialog.Title = "Save a Generated List";
                    GenerateListSaveDialog.Filter = "xls files (*.xls)|*.xls";
                    GenerateListSaveDialog.DefaultExt = "xls";
                    if (GenerateListSaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        //Save the file as a csv
                        if (Utility.GenerateCsv(((IEnumerable<AdminUserInfo>)UserInfo.ClientListObserver).ToList(), GenerateListSaveDialog.FileName, new string[] { "ClientCode", "CustName", "Branch" }))
                        {
                            var confirm = CustomMessageBox.CustomMessageBox.Show("List successfully save on the desktop.", Constants.MessageBoxCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        }
                        else
                        {
                            var confirm = CustomMessageBox.CustomMessageBox.Show("Generation of list failed", Constants.MessageBoxCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    var confirm = CustomMessageBox.CustomMessageBox.Show("Invalid Operation", Constants.MessageBoxCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionHandler(this, Convert.ToString(ex));
            }
        }
        #endregion Generate List

        #region view PBTrade
        /// <summary>
        /// Checking the advance order option clears and disables the `IsDynCashRptEnablePB`
        /// checkbox, so `Set_in_settings` stores it as false.
        /// </summary>
        private void chkAdvanceOrder_Checked(object sender, RoutedEventArgs e)
        {
            chkIsDynCashRptEnablePB.IsChecked = false;
            chkIsDynCashRptEnablePB.IsEnabled = false;
        }

        /// <summary>
        /// Unchecking re-enables that checkbox and sets it checked, rather than restoring whatever
        /// it held before.
        /// </summary>
        private void chkAdvanceOrder_Unchecked(object sender, RoutedEventArgs e)
        {
            chkIsDynCashRptEnablePB.IsEnabled = true;
            chkIsDynCashRptEnablePB.IsChecked = true;
        }
        #endregion

        private void chkXltDisableAllPopup_Click(object sender, RoutedEventArgs e)
        {

        }

        private void chkFocusUch_click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Beep browse: the button's `Tag` carries a `SoundBeepType`. Its current selection seeds a
        /// modal `WndBeepType`, and the window's `selectedRadiobtn` is written back to that `Tag`
        /// object once `ShowDialog` returns. A `Tag` of another type does nothing.
        /// </summary>
        private void btnBeepBrowse_Click(object sender, RoutedEventArgs e)
        {
            //Browse button for Beep Trade
            System.Windows.Controls.Button btnBrows = (System.Windows.Controls.Button)sender;
            if ((btnBrows.Tag as SoundBeepType) != null)
            {
                SoundBeepType BeeptTradeType = (SoundBeepType)btnBrows.Tag;
                WndBeepType subWindow = new WndBeepType(BeeptTradeType.SelectedBeepType);
                subWindow.blIsInUCH = false;

                // Owner is the parent only when the parent is a `Window`; otherwise the `as` cast
                // leaves Owner null.
                subWindow.Owner = ((System.Windows.Controls.UserControl)this).Parent as Window;

                // Escape closes the modal by setting `DialogResult` to false.
                subWindow.PreviewKeyDown += (s, k) =>
                {
                    if (k.Key == Key.Escape)
                    {
                        subWindow.DialogResult = false;
                    }
                };
                bool? result = subWindow.ShowDialog();


                BeeptTradeType.SelectedBeepType = subWindow.selectedRadiobtn;
            }
        }

        /// <summary>
        /// `SelectionChanged` bubbles, so marking it handled keeps containing selectors from
        /// reacting to list selection changes.
        /// </summary>
        private void lstBeepList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
        }
    }
}
