/*
 * Handles the general side of the chart settings window. Choosing a tree node passes its header
 * text to SetSettingTabVisibility. That method collapses every settings panel, shows the one
 * matching the header, records the header in Constants.CurrentGeneralSettingsTab and selects the
 * matching tree node. The other handlers copy check states into fields, pick template and sound
 * files through Windows Forms dialogs, configure Soundeffectplayer, and store picked colors in the
 * clicked button's background. Most methods catch their own exceptions and report them through
 * GeneralEvents.Reference.Error instead of letting them propagate.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettings.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        #region "Properties"
        /// <summary>
        /// Copies the ARGB channels of a SolidColorBrush into a Color. Any other brush type fails
        /// the cast, and a null brush fails when brush.Color is read. Both cases are logged and
        /// return opaque near-white (250, 250, 250), so the caller still gets a color to work with.
        /// </summary>
        static System.Windows.Media.Color ConvertBrushToColor(Brush brushIns)
        {
            System.Windows.Media.Color chartbackcolor;
            try
            {
                SolidColorBrush brush = (SolidColorBrush)brushIns;
                chartbackcolor = System.Windows.Media.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, ex.ToString());
                chartbackcolor = System.Windows.Media.Color.FromRgb(250, 250, 250);
            }
            return chartbackcolor;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Lets the user pick a template file, but only while dj.IsChecked is exactly true; false
        /// or null returns at once.
        /// </summary>
        private void BrowseTemplatePath()
        {
            
            try
            {
               
                if (dj.IsChecked != true)
                    return;
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.Title = "Select the Template Path";
                // The template folder from FoldersPath is created when missing, so the dialog can
                // open inside it.
                System.IO.DirectoryInfo filePathName = new System.IO.DirectoryInfo(FoldersPath.Reference.GraphTemplateFolderPath.ToString());
                if (!filePathName.Exists)
                {
                    filePathName.Create();
                }
                fileDialog.InitialDirectory = filePathName.FullName;
                fileDialog.FileName = "Select Template File";
                // A confirmed choice writes the full path into dk.Text. A cancel keeps any
                // existing path. Only when dk.Text is still empty is dj unchecked and dl disabled,
                // so a cancel with no path leaves dj off.
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dk.Text = fileDialog.FileName;
                }
                else if (dk.Text.Length == 0)
                {
                    dj.IsChecked = false;
                    dl.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }

        private void rdoDefaultTemplate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When dj becomes checked with no path yet, the browse dialog opens first.
                if (dj.IsChecked == true)
                {
                    if (dk.Text.Length == 0)
                        BrowseTemplatePath();
                    // dj is read again after the browse call, because a cancelled browse with an
                    // empty path unchecks dj. dl then stays disabled.
                    dl.IsEnabled = dj.IsChecked == true;
                }
                else
                {
                    // Unchecking makes dk read-only and disables dl, but keeps whatever text dk
                    // already holds.
                    dk.IsReadOnly = true;
                    dl.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }
        private void chkSAdjustwithMarkethours_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The cast from bool? throws when IsChecked is null. The exception is logged and
                // adjustMktHours keeps its previous value.
                adjustMktHours = (bool)dq.IsChecked;


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }
        /// <summary>
        /// Forwards an alert to subscribers of onAlertToTradeHandler, and nothing happens when none
        /// are attached. The handler takes its arguments in a different order from this method:
        /// sender, data, reqId, transCode. Exceptions thrown by a subscriber are caught and logged
        /// here.
        /// </summary>
        public void RaiseOnAlertToTrade(string reqId, string[] data, string transCode)
        {
            try
            {
                if (onAlertToTradeHandler != null)
                    onAlertToTradeHandler(this, data, reqId, transCode);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }
        private void cmbRemind_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Index 0 disables sa and every other index enables it.
                if (sc.SelectedIndex == 0 && sa != null)
                {
                    sa.IsEnabled = false;
                }
                else
                    sa.IsEnabled = true;
                // Marking the routed event handled stops this SelectionChanged from bubbling on to
                // handlers on ancestor elements.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }

        private void chkSound_Checked(object sender, RoutedEventArgs e)
        {
            // The four controls are enabled and ry shows the default name Alert.wav even when that
            // file is absent.
            rz.IsEnabled = true;
            sc.IsEnabled = true;
            sa.IsEnabled = true;
            string soundFilePath = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, @"Settings\TradeTigerSoundAlerts"), "Alert.wav");
            ry.IsEnabled = true;
            ry.Text = "Alert.wav";
            try
            {
                // The player is configured only when Alert.wav exists in
                // Settings\TradeTigerSoundAlerts under the application's startup folder. Otherwise
                // it is left untouched while ry still shows the name.
                if (File.Exists(soundFilePath))
                {
                    Soundeffectplayer.soundEffectPlayerSetting(Path.GetFullPath(soundFilePath));
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                GeneralEvents.Reference.Error(null, "chkSound_Checked: Cannot Abort.");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error("Soundeffectplayer:", ex.ToString());
            }
        }

        /// <summary>
        /// Reverses chkSound_Checked by clearing the shown file name and disabling the same four
        /// controls. Soundeffectplayer is not called here, so it is not reconfigured on uncheck.
        /// </summary>
        private void chkSound_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ry.Text = string.Empty;
                ry.IsEnabled = false;
                rz.IsEnabled = false;
                sc.IsEnabled = false;
                sa.IsEnabled = false;

            }
            catch (Exception ex) { GeneralEvents.Reference.Error("Unknown Issue:", ex.ToString()); }

        }

        private void btnSound_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.Title = "Select the Sound File";
                // Opens in the same sound alerts folder that chkSound_Checked reads its default
                // file from.
                fileDialog.InitialDirectory = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Settings\TradeTigerSoundAlerts");
                fileDialog.FileName = "Sound File";
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The name is upper-cased before the test, so "Bell.Wav" passes. Any other
                    // name shows a warning and returns, leaving ry and the player unchanged.
                    if (fileDialog.FileName.ToUpper().EndsWith("WAV") == false)
                    {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult tempResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please select .wav file", "Chart Settings", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                        return;
                    }
                    // ry shows only the file name (SafeFileName), while the player is given the
                    // full path.
                    ry.Text = fileDialog.SafeFileName;
                    Soundeffectplayer.soundEffectPlayerSetting(Path.GetFullPath(fileDialog.FileName));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error("Unknown Issue:", ex.ToString());
            }
        }
        private void chkDividerline_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Same rule as for adjustMktHours: a null check state throws on the cast, is
                // logged, and dividerLine keeps its value.
                dividerLine = (bool)OC.IsChecked;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }
		/// <summary>
		/// To Pick the Color using ColorPicker Control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        #region "Colour Settings Items Click.."
        private void btnClrPicker_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button's Background is both read and written. One handler can
                // therefore serve several color buttons, each holding its own color, and the
                // picker opens showing that button's current color.
                System.Windows.Controls.Button buttonSender = (System.Windows.Controls.Button)sender;
                Pelralix.TradeTiger.GraphicSettings.ColorPicker colorPickerDrawingTool = new Pelralix.TradeTiger.GraphicSettings.ColorPicker();
                colorPickerDrawingTool.foreVerticalColorPicker.SelectedColor = ConvertBrushToColor(buttonSender.Background);
                Nullable<bool> result = colorPickerDrawingTool.ShowDialog();

                // Unless the picker reports isApply or C is true, the dialog's outcome is dropped
                // and the button keeps its color.
                if (!colorPickerDrawingTool.isApply && !C)
                    return;
                System.Windows.Media.BrushConverter brushIns = new System.Windows.Media.BrushConverter();
                // The selected color passes through its text form into a new brush. tempColor is
                // then parsed from that brush's text as a System.Drawing.Color, so it must come
                // after this assignment.
                buttonSender.Background = (Brush)brushIns.ConvertFromString(colorPickerDrawingTool.foreVerticalColorPicker.SelectedColor.ToString());
                tempColor = (System.Drawing.Color)System.Drawing.ColorTranslator.FromHtml(buttonSender.Background.ToString());


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }
        #endregion
        #endregion
        #region "Method"

        /// <summary>
        /// Builds one request message: six fields joined by Constants.RequestSplit and ended by
        /// Constants.RequestEnd. In order they are "T=T", the session id, 3031, reqID, "T" and the
        /// exchange. With reqID "12", exchange "NSE" and RS shown as '|', the text is
        /// "T=T|&lt;session&gt;|3031|12|T|NSE" followed by ET. If building fails, the error is
        /// logged and whatever was appended so far is returned.
        /// </summary>
        private static string BuiltRequestString(String reqID, String exchange)
        {
            StringBuilder buffer = new StringBuilder();


            try
            {

                buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
                buffer.Append(3031.ToString()).Append(Constants.RequestSplit).Append(reqID).Append(Constants.RequestSplit);
                buffer.Append("T").Append(Constants.RequestSplit);
                buffer.Append(exchange).Append(Constants.RequestEnd);


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error("cpMWList_OnSynapseMessageComeProc: formation of message", ex);
            }

            return buffer.ToString();
        }
        #endregion

        private void trSettings_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                // The node's header text is the key that SetSettingTabVisibility matches against
                // its case labels. A renamed node header must equal one of them exactly, or no
                // panel is shown. If NewValue is null or not a TreeViewItem, the cast or the
                // Header access throws and is logged.
                TreeViewItem item = (TreeViewItem)(e.NewValue);
                SetSettingTabVisibility(item.Header.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }

        /// <summary>
        /// This method will handle what type of settingTab should show in ChartSettings screen
        /// </summary>
        /// <param name="settingHeader"></param>
        public void SetSettingTabVisibility(string settingHeader)
        {
            try
            {
                // Lets a match found in the inner loop also end the outer loop.
                bool Is_Done = false;
                // ta is shown and tk is collapsed on every call, before any panel is chosen.
                ta.Visibility = System.Windows.Visibility.Visible;
                tk.Visibility = System.Windows.Visibility.Collapsed;
                // Example: "Sound" sets cs.Header to "Sound Settings" and stores "Sound" in
                // Constants.CurrentGeneralSettingsTab. After every panel is collapsed, only dy is
                // shown again.
                cs.Header = settingHeader + " Settings";
                Constants.CurrentGeneralSettingsTab = settingHeader;
                // Every panel is collapsed first, so at most one is visible after the switch. A
                // panel added to the switch must also be collapsed here, or it stays visible after
                // the user moves to another header.
                rl.Visibility = System.Windows.Visibility.Collapsed;
                ct.Visibility = System.Windows.Visibility.Collapsed;
                gg.Visibility = System.Windows.Visibility.Collapsed;
                eg.Visibility = System.Windows.Visibility.Collapsed;
                fd.Visibility = System.Windows.Visibility.Collapsed;
                gs.Visibility = System.Windows.Visibility.Collapsed;
                hh.Visibility = System.Windows.Visibility.Collapsed;
                hn.Visibility = System.Windows.Visibility.Collapsed;
                mr.Visibility = System.Windows.Visibility.Collapsed;
                iq.Visibility = System.Windows.Visibility.Collapsed;
                ly.Visibility = System.Windows.Visibility.Collapsed;
                md.Visibility = System.Windows.Visibility.Collapsed;
                fr.Visibility = System.Windows.Visibility.Collapsed;
                kf.Visibility = System.Windows.Visibility.Collapsed;
                kz.Visibility = System.Windows.Visibility.Collapsed;
                ln.Visibility = System.Windows.Visibility.Collapsed;
                lh.Visibility = System.Windows.Visibility.Collapsed;
                kp.Visibility = System.Windows.Visibility.Collapsed;
                mi.Visibility = System.Windows.Visibility.Collapsed;
                ir.Visibility = System.Windows.Visibility.Collapsed;
                jd.Visibility = System.Windows.Visibility.Collapsed;
                qk.Visibility = System.Windows.Visibility.Collapsed;
                ql.Visibility = System.Windows.Visibility.Collapsed;
                qy.Visibility = System.Windows.Visibility.Collapsed;
                jr.Visibility = System.Windows.Visibility.Collapsed;
                jy.Visibility = System.Windows.Visibility.Collapsed;
                jk.Visibility = System.Windows.Visibility.Collapsed;
                dm.Visibility = System.Windows.Visibility.Collapsed;
                nj.Visibility = System.Windows.Visibility.Collapsed;
                ov.Visibility = System.Windows.Visibility.Collapsed;
                ob.Visibility = System.Windows.Visibility.Collapsed;
                dy.Visibility = System.Windows.Visibility.Collapsed;
                ia.Visibility = System.Windows.Visibility.Collapsed;
                pg.Visibility = System.Windows.Visibility.Collapsed;
                py.Visibility = System.Windows.Visibility.Collapsed;
                switch (settingHeader)
                {
                    case "DefaultPath": { ia.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GraphColor": { qy.Visibility = System.Windows.Visibility.Visible; break; }
                    case "Sound": { dy.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GraphYAxis": { dm.Visibility = System.Windows.Visibility.Visible; break; }
                    case "Attributes": { qk.Visibility = System.Windows.Visibility.Visible; break; }
                    case "IndexNews": { eg.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GraphPivotLine": { gs.Visibility = System.Windows.Visibility.Visible; break; }
                    case "DrawingTool": { hn.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GeneralSetting": { hh.Visibility = System.Windows.Visibility.Visible; break; }
                    case "TradeDrawingTool": { mr.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GridOrderLine": { nj.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GridProfitStopLossLine": { ob.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GridPictureInPicture": { ov.Visibility = System.Windows.Visibility.Visible; break; }
                    case "TradeLevels": { gg.Visibility = System.Windows.Visibility.Visible; break; }
                    case "TradeAlertSound": { iq.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GraphXAxis": { ct.Visibility = System.Windows.Visibility.Visible; break; }
                    // These four headers, and any header without a case, leave every panel
                    // collapsed, so only the group header text and the stored tab name change.
                    case "Dates":
                    case "MarketTime":
                    case "LocationArea":
                    case "Brokerage":
                        break;
                    case "VolumeArea": { fd.Visibility = System.Windows.Visibility.Visible; break; }
                    case "MultipleTimeFrame": { fr.Visibility = System.Windows.Visibility.Visible; break; }
                    case "GraphAlignment": { ly.Visibility = System.Windows.Visibility.Visible; break; }
                    case "ChartPattern": { md.Visibility = System.Windows.Visibility.Visible; break; }
                    case "DataSeriesStyle": { kf.Visibility = System.Windows.Visibility.Visible; break; }
                    case "Background": { kp.Visibility = System.Windows.Visibility.Visible; break; }
                    case "ChartAppearance": { kz.Visibility = System.Windows.Visibility.Visible; break; }
                    case "MarketDepth": { lh.Visibility = System.Windows.Visibility.Visible; break; }
                    case "TimeInterval": { ln.Visibility = System.Windows.Visibility.Visible; break; }
                    case "DocumentPath": { mi.Visibility = System.Windows.Visibility.Visible; break; }
                    case "LastTickLine": { ir.Visibility = System.Windows.Visibility.Visible; break; }
                    case "PreviousCloseLine": { jd.Visibility = System.Windows.Visibility.Visible; break; }
                    case "PreviousDayRangeLine": { jk.Visibility = System.Windows.Visibility.Visible; break; }
                    case "PriceHighLowLine": { jr.Visibility = System.Windows.Visibility.Visible; break; }
                    case "InvalidDataAreaBackground": { jy.Visibility = System.Windows.Visibility.Visible; break; }
                    case "SelectedIndicator": { ql.Visibility = System.Windows.Visibility.Visible; break; }
                    case "ApplyOnAllCharts": { pg.Visibility = System.Windows.Visibility.Visible; break; }
                    case "Group": { py.Visibility = System.Windows.Visibility.Visible; break; }
                }
                // These five are collapsed on every call, whichever header was chosen.
                mw.Visibility = System.Windows.Visibility.Collapsed;
                el.Visibility = System.Windows.Visibility.Collapsed;
                og.Visibility = System.Windows.Visibility.Collapsed;
                no.Visibility = System.Windows.Visibility.Collapsed;
                pl.Visibility = System.Windows.Visibility.Collapsed;
                #region "Main Parent Node Coloapse and Select Header Node to switch from one tab to another"
                // Searches only the top-level items of bp and their direct children, and selects
                // the first whose header equals settingHeader; deeper nodes are never examined. A
                // top-level match breaks at once. A child match sets Is_Done, so the outer loop
                // stops on its next pass. An item that is not a TreeViewItem fails the foreach
                // cast and is logged.
                foreach (TreeViewItem item in bp.Items)
                {
                    if (Is_Done)
                        break;
                    if (item.Header.ToString() == settingHeader)
                    {
                        item.IsSelected = true;
                        break;
                    }
                    else
                    {
                        if (item.Items.Count > 0)
                        {
                            foreach (TreeViewItem chilcItem in item.Items)
                            {
                                if (chilcItem.Header.ToString() == settingHeader)
                                {
                                    chilcItem.IsSelected = true;
                                    Is_Done = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }
        private void btnFont_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // dd.Text is rebuilt from fontDialog.Font whatever the dialog returns. Example:
                // Arial, Bold and Italic, 10.5 pt gives "Arial Bold, Italic 10", since Math.Round
                // rounds a half to the even neighbour.
                System.Windows.Forms.DialogResult lobjDialogResult = fontDialog.ShowDialog();
                this.dd.Text = fontDialog.Font.Name + " " + fontDialog.Font.Style.ToString() + " "+ Math.Round(fontDialog.Font.Size).ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }

        private void sldDaySeparator_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // The cast truncates toward zero, so 3.7 becomes 3.
                int Value = (int)e.NewValue;
                // The null check skips the update while mh is not yet assigned.
                if (mh != null)
                {
                    mh.Text = Value.ToString();
                    // mg's tooltip mirrors the same integer text written into mh.
                    mg.ToolTip = mh.Text;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error("sldDaySeparator_ValueChanged:", ex);
            }
        }
    }
}
