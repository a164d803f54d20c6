/*
 * Handles the drawing-tool and series-editing controls of the chart settings window. Combo,
 * check-box and text-box events copy the user's choices into temporary fields and lists of the
 * window. The dash-style combos map the selected index to a DashStyle, and the retracement combo
 * also pushes a numeric pattern string onto three line objects. The retracement and Fibonacci
 * series lists are edited through a mode string, "ADD" or "EDIT": list selection and the Add
 * buttons set it, and the OK buttons read it, so one of those must run before OK. Each list change
 * rebinds ItemsSource through null so the views show the new contents. Deleting a retracement
 * level also removes the trade alerts drawn on it and reports each one through deleteAlertHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using System.Text;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Resources;
using Pelralix.TradeTiger.Login;
using MessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        /// <summary>
        /// Index 0 to 4 pick Dash, DashDot, DashDotDot, Dot and Solid. Any other index, including
        /// -1 when nothing is selected, falls back to Solid. tempDashStyle and FreelineDashStyle
        /// always receive the same value.
        /// </summary>
        private void cmbFreeLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                this.RefreshDataContext(Constants.ToolType.FreeLine);

                switch (cmbFreeLineStyle.SelectedIndex)
                {
                    case 0:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        FreelineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case 1:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        FreelineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                    case 2:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        FreelineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;
                    case 3:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        FreelineDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    case 4:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        FreelineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    default:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        FreelineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception text goes to the shared exception event and is not rethrown, so
                // the window stays usable after a failure.
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// The index-to-style mapping matches the free-line combo. The retracement handler also
        /// chooses a numeric pattern string for the first four styles, which is converted with
        /// GetDWordArray and applied to the retracement line objects.
        /// </summary>
        private void cmbRLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // strValue stays empty for Solid and for out-of-range indexes, so the length check
            // below leaves the existing DashPattern of the line objects unchanged in those cases.
            string strValue = string.Empty;
            try
            {
                this.RefreshDataContext(Constants.ToolType.Retracement);

                switch (cmbRLineStyle.SelectedIndex)
                {
                    case 0:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        RetracementLineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        strValue = "122444546634534563";
                        break;
                    case 1:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        RetracementLineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        strValue = "16382782534514564565705874";
                        break;
                    case 2:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        RetracementLineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        strValue = "16385829196516846017107472317819";
                        break;
                    case 3:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        RetracementLineDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        strValue = "163968234096364376490548";
                        break;
                    case 4:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        RetracementLineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    default:
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        RetracementLineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                }
                // The pattern is applied only when tlRetracement, pRetStst and wRetStst are all
                // non-null and a pattern was chosen. If any of the three is null, none of them is
                // updated. Each object gets its own result from a separate GetDWordArray call.
                if (tlRetracement != null)
                {
                    if (pRetStst != null && wRetStst != null)
                    {
                        if (strValue.Length > 0)
                        {
                            tlRetracement.DashPattern = strValue.GetDWordArray();
                            pRetStst.DashPattern = strValue.GetDWordArray();
                            wRetStst.DashPattern = strValue.GetDWordArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// Selecting a retracement level puts the editor in EDIT mode and loads the selected value
        /// into txtRetVal, with a caption naming it. The mode is set before the try, so it changes
        /// even if loading the value fails.
        /// </summary>
        private void lvRetSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            tempRetType = "EDIT";
            try
            {
                txtRetVal.Text = Convert.ToString(lvRetSeries.SelectedValue);
                txtlblRetSeriesVal.Text = string.Concat("Edit Series Value", " - ", Convert.ToString(lvRetSeries.SelectedValue));
                txtlblRetSeriesVal.Visibility = Visibility.Visible;
                // Focus moves to the value box so the user can type the replacement at once. The
                // returned flag is not read.
                bool flag = txtRetVal.Focus();
            }
            catch
            {
                // A failure clears the box and hides the caption, but tempRetType stays "EDIT".
                txtRetVal.Text = "";
                txtlblRetSeriesVal.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// This handler reads e.AddedItems rather than SelectedValue. A pure deselection, with no
        /// added item, returns early; by then the mode is already "EDIT" and the box is untouched.
        /// </summary>
        private void lvFibSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            tempFibType = "EDIT";
            string strFib = string.Empty;
            try
            {
                if (e.AddedItems.Count == 0)
                    return;

                string strValue = Convert.ToString(e.AddedItems[0]);

                // For a projection entry, the text after the first colon is used, and anything
                // after a second colon is dropped. For example, "Projection Series - A:1.5" yields
                // "1.5". An entry with the prefix but no colon makes Split(':')[1] throw, and the
                // catch below then clears the editor.
                if (strValue.Contains("Projection Series - "))
                {
                    strFib = strValue.Split(':')[1];
                }
                else
                {
                    strFib = strValue;
                }

                if (strFib != null)
                {
                    txtFibVal.Text = strFib;
                    txtlblFibSeriesVal.Text = string.Concat("Edit Series Value", " - ", strFib);
                    txtlblFibSeriesVal.Visibility = Visibility.Visible;
                    bool flag = txtFibVal.Focus();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
                txtFibVal.Text = "";
                txtlblFibSeriesVal.Visibility = Visibility.Collapsed;
            }
        }

        #region ::::::::::  Chart Settings  ::::::::::

        #region Inline Functions

        /// <summary>
        /// An indeterminate check state reads as false through GetValueOrDefault. This holds for
        /// every click handler here that copies a box into a field.
        /// </summary>
        private void chkShowPreOpenData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                showPreOpenData = chkShowPreOpenData.IsChecked.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        private void chkShowPostCloseData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                showPostCloseData = chkShowPostCloseData.IsChecked.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// Unchecking right extension does not stay in effect while trade alerts exist. If
        /// liAddAlert holds any alert, a message shows and the box is re-checked. Separately, if
        /// the chart holds trade alerts and DeleteAlert reports true, the same message shows and
        /// the box is re-checked. The two checks run independently, so the message can appear
        /// twice.
        /// </summary>
        private void chkTRightExt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (chkTRightExt.IsChecked == false)
                {
                    if (liAddAlert.Count > 0)
                    {
                        MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("Existing Tradealert deleted", "Information", MessageBoxButton.OK, MessageBoxIcon.Information);
                        chkTRightExt.IsChecked = true;
                        bool flag = btnOK.Focus();
                    }
                    if (ChartMain != null)
                    {
                        // The cast throws InvalidCastException when ChartMain does not implement
                        // ITradeAlertNew; the catch below handles it.
                        if (((ITradeAlertNew)ChartMain).TradeAlert.Count() > 0)
                        {
                            if (((ITradeAlertNew)ChartMain).DeleteAlert())
                            {
                                MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("Existing Tradealert deleted", "Information", MessageBoxButton.OK, MessageBoxIcon.Information);
                                chkTRightExt.IsChecked = true;
                                bool flag = btnOK.Focus();
                            }
                        }
                    }
                }

                // The field is read after the branches above, so it is true whenever either branch
                // re-checked the box.
                this.tempTRightExt = chkTRightExt.IsChecked.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        private void chkTLeftExt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.tempTLeftExt = chkTLeftExt.IsChecked.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// The logic matches chkTRightExt_Click, but this handler has no try/catch, so an exception
        /// here propagates out of the event handler.
        /// </summary>
        private void chkFreeLineRightExt_Click(object sender, RoutedEventArgs e)
        {
            if (chkFreeLineRightExt.IsChecked == false)
            {
                if (liAddAlert.Count > 0)
                {
                    MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("Existing Tradealert deleted", "Information", MessageBoxButton.OK, MessageBoxIcon.Information);
                    chkFreeLineRightExt.IsChecked = true;
                    bool flag = btnOK.Focus();
                }
                if (ChartMain != null)
                {
                    if (((ITradeAlertNew)ChartMain).TradeAlert.Count() > 0)
                    {
                        if (((ITradeAlertNew)ChartMain).DeleteAlert())
                        {
                            MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("Existing Tradealert deleted", "Information", MessageBoxButton.OK, MessageBoxIcon.Information);
                            chkFreeLineRightExt.IsChecked = true;
                            bool flag = btnOK.Focus();
                        }
                    }
                }
            }

            this.tempFreeLineRightExt = chkFreeLineRightExt.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// The left-extension, snap, price and percent handlers each copy only their box state into
        /// the matching temp field, with no other checks.
        /// </summary>
        private void chkFreeLineLeftExt_Click(object sender, RoutedEventArgs e)
        {
            this.tempFreeLineLeftExt = chkFreeLineLeftExt.IsChecked.GetValueOrDefault();
        }

        private void chkSnap2Price_Click(object sender, RoutedEventArgs e)
        {
            this.tempRetSnapToPrice = chkSnap2Price.IsChecked.GetValueOrDefault();
        }

        private void chkShowPrice_Click(object sender, RoutedEventArgs e)
        {
            this.tempRetShowPrice = chkShowPrice.IsChecked.GetValueOrDefault();
        }

        private void chkShowPercent_Click(object sender, RoutedEventArgs e)
        {
            this.tempRetShowPercent = chkShowPercent.IsChecked.GetValueOrDefault();
        }

        private void chkFiboShowPercent_Click(object sender, RoutedEventArgs e)
        {
            this.tempFibShowPercent = chkFiboShowPercent.IsChecked.GetValueOrDefault();
        }

        private void chkFiboShowPrice_Click(object sender, RoutedEventArgs e)
        {
            this.tempFibShowPrice = chkFiboShowPrice.IsChecked.GetValueOrDefault();
        }

        private void chkFiboSnap2Price_Click(object sender, RoutedEventArgs e)
        {
            this.tempFibSnapToPrice = chkFiboSnap2Price.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Only the numeric keypad Decimal key is skipped. It returns before HandleNumeric without
        /// setting e.Handled, so the key still reaches the box. Every other key, including the
        /// main-keyboard period, goes through HandleNumeric with argument 0.
        /// </summary>
        private void txtNoOfTicksOnDisp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Decimal)
                    return;

                txtNoOfTicksOnDisp.HandleNumeric(e, 0);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// A non-empty box has all its text selected on focus, so typing replaces the old value.
        /// The sender cast assumes the handler is attached only to TextBoxes; any other sender
        /// throws InvalidCastException, which the catch reports.
        /// </summary>
        private void txtEVal_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox txtCurrentTextBox = (TextBox)sender;
                if (txtCurrentTextBox.Text.ToNotNullString() == "")
                    return;

                txtCurrentTextBox.SelectAll();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        private static bool isAnyComboOpen()
        {
            return false;
        }
        #endregion

        #region Button Events
        /// <summary>
        /// The font dialog hides colour choice and caps the size at 25. When
        /// ChartSettings.IsDefaultClicked is set, the dialog is preset to Arial 12 regular. On OK
        /// the flag is cleared and the font is stored in dataListingStyle.
        /// </summary>
        private void btnDataListingSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                fontDialog.ShowColor = false;
                fontDialog.MaxSize = 25;

                if (ChartSettings.IsDefaultClicked == true)
                {
                    fontDialog.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular);
                }

                if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ChartSettings.IsDefaultClicked = false;
                    dataListingStyle.Font = fontDialog.Font;
                }
                // The caption is rewritten even when the dialog is cancelled, and shows whatever
                // font the dialog holds. For the Arial preset it reads "Arial , Regular , 12".
                txtFontVariable.Text = fontDialog.Font.Name + " , " + fontDialog.Font.Style.ToString() + " , " + fontDialog.Font.Size.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// A retracement level is removed only while more than two remain. When some chart alerts
        /// are not series-enabled and an alert sits on the selected level, the user must confirm.
        /// On Yes, the level and its alerts are removed. On No, nothing changes.
        /// </summary>
        private void btnDelRetSeries_Click(object sender, RoutedEventArgs e)
        {
            if (lvRetSeries.SelectedItem != null)
            {
                StringBuilder displayString = null;
                // The old index is kept so the selection can be restored after the list is
                // rebound.
                int intTemp = lvRetSeries.SelectedIndex;
                try
                {
                    if (lvRetSeries.Items.Count > 2)
                    {
                        bool blnRemoveSeries = true;
                        if (ChartMain != null)
                        {
                            // The alert check runs only when the number of series-enabled alerts
                            // is below the total, meaning at least one alert is not
                            // series-enabled.
                            if (((ITradeAlertNew)ChartMain).TradeAlert.Count(x => x.TT_SeriesEnabled == true) < ((ITradeAlertNew)ChartMain).TradeAlert.Count())
                            {
                                // SelectedItem is cast to float, so this relies on the list
                                // holding boxed floats. Matching is exact float equality against
                                // TT_Series.
                                var sev = ((ITradeAlertNew)ChartMain).TradeAlert.Where(x => x.TT_Series == (float)lvRetSeries.SelectedItem);
                                if (sev != null)
                                {
                                    if (sev.Count() > 0)
                                    {
                                        blnRemoveSeries = false;
                                        MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("The selected series \n" + lvRetSeries.SelectedItem + " % is used for draw tradealert.\nIf you delete this series then alert will be adjusted with nearest series.\nAre you want to continue ? (Previous settings will be removed.)", Constants.CustomMessageBoxCaption, MessageBoxButton.YesNo, MessageBoxIcon.Question);
                                        if (msg == MessageBoxResult.Yes)
                                        {
                                            List<AlertList> liAlert = new List<AlertList>();
                                            if (((ITradeAlertNew)ChartMain).TradeAlert.Count() > 0)
                                            {
                                                // Only alerts on this level are copied into liAlert,
                                                // so the loop after this one removes just the
                                                // matched trade alerts from the chart.
                                                foreach (AlertList objAlert in ((ITradeAlertNew)ChartMain).TradeAlert)
                                                {
                                                    if (objAlert.TT_Series == (float)lvRetSeries.SelectedItem)
                                                    {
                                                        liAlert.Add(objAlert);
                                                        // Constants.ExchangeTime is parsed and reduced to
                                                        // hours and minutes, for example "14:05".
                                                        DateTime chartTime = Convert.ToDateTime(Constants.ExchangeTime);
                                                        string sTime = chartTime.ToString("HH:mm");
                                                        displayString = new StringBuilder();
                                                        // The message starts with the client ID followed by
                                                        // the first '$'-separated field of GraphKeys.
                                                        displayString.Append(string.Concat(UserDetails.ClientID, Convert.ToString(GraphKeys).Split('$').First()));
                                                        // When the fifth '$' field of GraphKeys is "0", the
                                                        // alert receives a copy of the keys with that field
                                                        // set to "1". For example, "A$B$C$D$0$E" becomes
                                                        // "A$B$C$D$1$E". Otherwise it receives GraphKeys
                                                        // unchanged. Keys with fewer than five fields throw
                                                        // here, and the outer catch reports it.
                                                        if (Convert.ToString(GraphKeys).Split('$')[4] == "0")
                                                        {
                                                            string[] arrKeys = Convert.ToString(GraphKeys).Split('$');
                                                            arrKeys[4] = arrKeys[4].Replace('0', '1');
                                                            objAlert.GraphKeys = string.Join("$", arrKeys);
                                                        }
                                                        else
                                                        {
                                                            objAlert.GraphKeys = Convert.ToString(GraphKeys);
                                                        }
                                                        // The remaining parts are joined with "~": the
                                                        // DateTimeHelper.SpecialCharForTradeColonSec value,
                                                        // the literal 3, the scrip code, the time and the
                                                        // alert ID, followed by "|#". With client "C1",
                                                        // first key field "K", scrip "S" and ID 7, the
                                                        // result is "C1K", then that value, then
                                                        // "~3~S~14:05~7|#".
                                                        displayString.Append(DateTimeHelper.SpecialCharForTradeColonSec).Append("~");
                                                        displayString.Append(3.ToString()).Append("~");
                                                        displayString.Append(objAlert.ScripCode).Append("~");
                                                        displayString.Append(sTime).Append("~");
                                                        displayString.Append(objAlert.AlertID).Append('|').Append("#");
                                                        // The handler is raised once per matched alert, and
                                                        // only when it is subscribed.
                                                        if (deleteAlertHandler != null)
                                                        {
                                                            deleteAlertHandler(this, displayString.ToString());
                                                        }
                                                    }
                                                }
                                                // The level is removed once, after every alert on it
                                                // has been handled.
                                                if (liAlert.Count > 0)
                                                {
                                                    // SelectedIndex still points at the level being
                                                    // deleted here, because the list has not been
                                                    // rebound yet.
                                                    tempRetSeries.RemoveAt(lvRetSeries.SelectedIndex);
                                                    // The source is reset to null before being
                                                    // reassigned, because assigning the same list
                                                    // instance again would not register as a change and
                                                    // the view would not refresh.
                                                    lvRetSeries.ItemsSource = null;
                                                    lvRetSeries.ItemsSource = tempRetSeries;
                                                    // RetSeriesData is bound to the same list and is
                                                    // refreshed the same way.
                                                    RetSeriesData.ItemsSource = null;
                                                    RetSeriesData.ItemsSource = tempRetSeries;
                                                    txtRetVal.Text = "";
                                                }
                                                // Removal from the chart's alert collection happens
                                                // in its own loop, because changing a standard
                                                // collection while a foreach enumerates it throws.
                                                foreach (AlertList objRemove in liAlert)
                                                {
                                                    bool blnRemoved = ((ITradeAlertNew)ChartMain).TradeAlert.Remove(objRemove);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The flag stays true when no alert check ran or no alert matched. After
                        // the confirmation prompt it is false: on Yes the removal already happened
                        // above, and on No nothing is removed.
                        if (blnRemoveSeries)
                        {
                            tempRetSeries.RemoveAt(lvRetSeries.SelectedIndex);
                            lvRetSeries.ItemsSource = null;
                            lvRetSeries.ItemsSource = tempRetSeries;
                            RetSeriesData.ItemsSource = null;
                            RetSeriesData.ItemsSource = tempRetSeries;
                            txtRetVal.Text = "";
                        }
                    }
                    else
                    {
                        // With two or fewer levels, only the message shows and the list is left as
                        // it is.
                        MessageBoxResult mssg = CustomMessageBox.CustomMessageBox.Show("Minimum 2 sets should be left");
                    }

                    // When the last item was deleted, the old index equals the new count, so the
                    // previous item is selected. For example, with 5 items, deleting index 4
                    // leaves 4 items and selects index 3. Otherwise the same index is selected,
                    // which is now the following item. A selection change raises
                    // lvRetSeries_SelectionChanged, which puts the editor back in EDIT mode.
                    if (intTemp == lvRetSeries.Items.Count)
                    {
                        lvRetSeries.SelectedIndex = intTemp - 1;
                    }
                    else
                    {
                        lvRetSeries.SelectedIndex = intTemp;
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Fibonacci levels follow the same two-level minimum but get no alert check. RetSeriesData
        /// is rebound to tempFiboSeries, so after a delete that control shows the Fibonacci list.
        /// </summary>
        private void btnDelFibSeries_Click(object sender, RoutedEventArgs e)
        {
            if (lvFibSeries.SelectedItem != null)
            {
                try
                {
                    int intTemp = lvFibSeries.SelectedIndex;
                    if (lvFibSeries.Items.Count > 2)
                    {
                        tempFiboSeries.RemoveAt(lvFibSeries.SelectedIndex);
                        lvFibSeries.ItemsSource = null;
                        lvFibSeries.ItemsSource = tempFiboSeries;
                        RetSeriesData.ItemsSource = null;
                        RetSeriesData.ItemsSource = tempFiboSeries;
                        txtFibVal.Text = "";
                        bool flag = lvFibSeries.Focus();
                    }
                    else
                    {
                        MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("Minimum 2 sets should be left");
                    }

                    // Selection is restored with the same rule as for retracement levels: the
                    // previous item after deleting the last one, otherwise the same index.
                    if (intTemp == lvFibSeries.Items.Count)
                    {
                        lvFibSeries.SelectedIndex = intTemp - 1;
                    }
                    else
                    {
                        lvFibSeries.SelectedIndex = intTemp;
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
                }
            }
        }

        /// <summary>
        /// In EDIT mode with a selection, the selected level is replaced when the new value is not
        /// already present. Editing a level to its own value therefore reports "already exists".
        /// Either way the editor is cleared and returns to ADD mode. With no selection, EDIT mode
        /// does nothing.
        /// </summary>
        private void btnRetSeriesOK_Click(object sender, RoutedEventArgs e)
        {
            float valRet = 0;
            try
            {
                if (tempRetType.EqualsIgnoreCase("EDIT"))
                {
                    if (lvRetSeries.SelectedIndex > -1)
                    {
                        // Non-numeric text makes Convert.ToSingle throw FormatException. The catch
                        // reports it, the box keeps its text and the mode stays "EDIT".
                        if (!tempRetSeries.Contains(Convert.ToSingle(txtRetVal.Text)))
                        {
                            tempRetSeries[lvRetSeries.SelectedIndex] = (float)Convert.ToDouble(txtRetVal.Text);
                            tempRetSeries.Distinct();
                            lvRetSeries.ItemsSource = null;
                            lvRetSeries.Items.Clear();
                            lvRetSeries.ItemsSource = tempRetSeries;
                            RetSeriesData.ItemsSource = null;
                            RetSeriesData.ItemsSource = tempRetSeries;
                        }
                        else
                        {
                            MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("(Value already exists !!!)");
                        }

                        txtRetVal.Text = "";
                        txtlblRetSeriesVal.Text = "";
                        txtlblRetSeriesVal.Visibility = Visibility.Collapsed;
                        tempRetType = "ADD";
                    }
                }
                else if (tempRetType.EqualsIgnoreCase("ADD"))
                {
                    // In ADD mode, TryParse runs first, so text that does not parse is only
                    // selected for retyping and no exception is raised. A new level is appended at
                    // the end of the list, so it shows last.
                    if (float.TryParse(txtRetVal.Text, out valRet))
                    {
                        if (txtRetVal.Text.Trim().Length != 0)
                        {
                            if (!tempRetSeries.Contains(Convert.ToSingle(txtRetVal.Text)))
                            {
                                tempRetSeries.Add(Convert.ToSingle(txtRetVal.Text));
                                tempRetSeries.Distinct();
                                lvRetSeries.ItemsSource = null;
                                lvRetSeries.ItemsSource = tempRetSeries;
                                RetSeriesData.ItemsSource = null;
                                RetSeriesData.ItemsSource = tempRetSeries;
                            }
                            else
                            {
                                MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("(Value already exists !!!)");
                            }

                            txtRetVal.Text = "";
                            txtlblRetSeriesVal.Text = "";
                            txtlblRetSeriesVal.Visibility = Visibility.Collapsed;
                            tempRetType = "ADD";
                        }
                    }
                    else
                    {
                        // The rejected text is selected so the next keystroke replaces it.
                        txtRetVal.SelectAll();
                    }
                }
            }
            catch (FormatException ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// The EDIT path mirrors btnRetSeriesOK_Click but stores the value with Convert.ToSingle.
        /// The ADD path has no TryParse, so non-numeric text throws FormatException into the
        /// general catch and the box keeps its text.
        /// </summary>
        private void btnFibSeriesOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int intSelected = lvFibSeries.SelectedIndex;
                if (tempFibType.EqualsIgnoreCase("EDIT"))
                {
                    if (intSelected > -1)
                    {
                        if (!tempFiboSeries.Contains(Convert.ToSingle(txtFibVal.Text)))
                        {
                            // intSelected was read before the mode check, so the stored index is
                            // the selection at the moment OK was pressed.
                            tempFiboSeries[intSelected] = Convert.ToSingle(txtFibVal.Text);
                            tempFiboSeries.Distinct();
                            lvFibSeries.ItemsSource = null;
                            lvFibSeries.Items.Clear();
                            lvFibSeries.ItemsSource = tempFiboSeries;
                            RetSeriesData.ItemsSource = null;
                            RetSeriesData.ItemsSource = tempFiboSeries;
                        }
                        else
                        {
                            MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("(Value already exists !!!)");
                        }

                        txtFibVal.Text = "";
                        txtlblFibSeriesVal.Text = "";
                        txtlblFibSeriesVal.Visibility = Visibility.Collapsed;
                        tempFibType = "ADD";
                    }
                }
                else if (tempFibType.EqualsIgnoreCase("ADD"))
                {
                    // Whitespace-only text is ignored without a message, and the mode and box are
                    // left as they are.
                    if (txtFibVal.Text.Trim().Length != 0)
                    {
                        if (!tempFiboSeries.Contains(Convert.ToSingle(txtFibVal.Text)))
                        {
                            tempFiboSeries.Add(float.Parse(txtFibVal.Text));
                            tempFiboSeries.Distinct();
                            lvFibSeries.ItemsSource = null;
                            lvFibSeries.Items.Clear();
                            lvFibSeries.ItemsSource = tempFiboSeries;
                            RetSeriesData.ItemsSource = null;
                            RetSeriesData.ItemsSource = tempFiboSeries;
                        }
                        else
                        {
                            MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("(Value already exists !!!)");
                        }

                        txtFibVal.Text = "";
                        txtlblFibSeriesVal.Text = "";
                        txtlblFibSeriesVal.Visibility = Visibility.Collapsed;
                        tempFibType = "ADD";

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// The Add button always switches the editor to ADD mode, clears the value box, shows the
        /// range caption and focuses the box. Any pending edit of a selected level is dropped.
        /// </summary>
        private void btnAddRetSeries_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tempRetType = "ADD";
                txtRetVal.Text = "";
                txtlblRetSeriesVal.Text = "Enter Series Value (0-10000)";
                txtlblRetSeriesVal.Visibility = Visibility.Visible;
                bool flag = txtRetVal.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }

        /// <summary>
        /// The Fibonacci Add button resets the editor the same way as btnAddRetSeries_Click, using
        /// the Fibonacci fields.
        /// </summary>
        private void btnAddFibSeries_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tempFibType = "ADD";
                txtFibVal.Text = "";
                txtlblFibSeriesVal.Text = "Enter Series Value (0-10000)";
                txtlblFibSeriesVal.Visibility = Visibility.Visible;
                bool flag = txtFibVal.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, ex.ToString());
            }
        }
        #endregion
        #endregion
    }
}
