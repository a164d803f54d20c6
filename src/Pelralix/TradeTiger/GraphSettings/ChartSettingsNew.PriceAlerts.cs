/*
 * Handles the price-alert part of the chart settings window: deleting alerts, loading a selected
 * alert into the editors, rebuilding the condition combo, switching between the plain value box
 * and the expression control, and keyboard shortcuts. Both delete paths remove the alert from the
 * host's LiNewAlertListData, queue it in liDeleteAlert (one entry per AlertId), drop it from
 * liAddAlert and AlertList.SerializedAlerts, then reload the host list. On Escape or Return,
 * Window_KeyDown first clears the host's RSI alerts, then passes the queue to
 * remove_existing_indicator_alert and adds the queued alerts with an empty or RSI SelectedTefa
 * back to SerializedAlerts. Only Escape empties the queue afterwards. Exceptions in every handler
 * are caught and passed to GeneralEvents for logging.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Chart;

using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
using System.Runtime.InteropServices.WindowsRuntime;



namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        /// <summary>
        /// Returns false only when SelectedDisplayType equals "RSI" exactly, case included; a null,
        /// empty or other value returns true, so "rsi" gives true. It reads nothing but the alert
        /// passed in.
        /// </summary>
        private static bool IsValiDisplayPerc(AlertList x)
        {
            if (!string.IsNullOrEmpty(x.SelectedDisplayType))
            {
                if (x.SelectedDisplayType == "RSI")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Delete-key path for removing the selected alert; every other key is ignored.
        /// </summary>
        private void lstPriceAlert_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                AlertList ToDelete_Alert = null;

                if (e.Key == Key.Delete)
                {
                    // With no selection SelectedItem is null, so ToDelete_Alert is null and the
                    // null checks below skip the bookkeeping, but the reload still runs.
                    ToDelete_Alert = (AlertList)lstPriceAlert.SelectedItem;
                    bool ret = chartAlertHost.LiNewAlertListData.Remove(ToDelete_Alert);
                    ((CollectionView)lstPriceAlert.ItemsSource).Refresh();
                    // The RSI test ignores case. An RSI alert is queued here only while no RSI
                    // alert is queued yet. Any other alert is taken out of SerializedAlerts
                    // instead.
                    if (ToDelete_Alert != null && ToDelete_Alert.SelectedTefa != null && ToDelete_Alert.SelectedTefa.ToUpper().Equals("RSI"))
                    {
                        if (liDeleteAlert.Count(x => x.SelectedTefa != null && x.SelectedTefa.ToUpper().Equals("RSI")) == 0)
                        {
                            liDeleteAlert.Add(ToDelete_Alert);
                        }
                    }
                    else
                    {
                        bool Succ_Saved = AlertList.SerializedAlerts.Remove(ToDelete_Alert);
                    }

                    if (ToDelete_Alert != null)
                    {
                        // The queue is keyed by AlertId. An RSI alert added just above is not
                        // added a second time. If a different RSI alert was already queued, this
                        // alert is still added under its own id.
                        if (liDeleteAlert.Count(x => x.AlertId == ToDelete_Alert.AlertId) == 0)
                        {
                            liDeleteAlert.Add(ToDelete_Alert);
                        }

                        if (liAddAlert.Contains(ToDelete_Alert))
                        {
                            bool success = liAddAlert.Remove(ToDelete_Alert);
                        }

                        // Alerts with an empty or RSI SelectedTefa are removed from
                        // SerializedAlerts here. An empty one already went through the else branch
                        // above, so it meets the removal twice.
                        if (string.IsNullOrEmpty(ToDelete_Alert.SelectedTefa) || ToDelete_Alert.SelectedTefa.ToUpper().Equals("RSI"))
                        {
                            bool smp = AlertList.SerializedAlerts.Remove(ToDelete_Alert);
                        }
                    }
                    // Rebuilds the host's alert list after the removals, passing the host as its
                    // own argument.
                    chartAlertHost.Load_Prize_Alert_list(chartAlertHost);
                    // Visibility of the alert panel follows liAddAlert, not LiNewAlertListData.
                    // The panel closes once no pending additions remain, even if saved alerts are
                    // still listed.
                    if (liAddAlert.Count() == 0)
                    {
                        gr_priceAlert.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Block_and_log_exception(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Copies the selected alert into the frequency, expiry, alert-type and value editors. A
        /// null selection, for example after the list clears, returns at once.
        /// </summary>
        private void lstPriceAlert_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                AlertList SelAlert_Alert = (AlertList)lstPriceAlert.SelectedItem;
                if (SelAlert_Alert == null) return;

                if (!string.IsNullOrEmpty(SelAlert_Alert.SelectedFrequency))
                {
                    // SelectedFrequency holds three '$'-separated parts: repeat count, day tag and
                    // interval tag. For "5$2$1", txtIteration gets "5", the day combo selects the
                    // item tagged "2" and the interval combo the one tagged "1". With fewer than
                    // three parts, indexing throws and the catch logs it. With no matching tag,
                    // FirstOrDefault clears that combo.
                    string[] sp = SelAlert_Alert.SelectedFrequency.Split('$');
                    txtIteration.Text = sp[0];
                    cmbAlertFrqSeltDay.SelectedItem = cmbAlertFrqSeltDay.Items.Cast<ComboBoxItem>().Where(x => x.Tag.ToString() == sp[1]).FirstOrDefault();
                    cmbAlertFrqInterval.SelectedItem = cmbAlertFrqInterval.Items.Cast<ComboBoxItem>().Where(x => x.Tag.ToString() == sp[2]).FirstOrDefault();
                }

                if (!string.IsNullOrEmpty(SelAlert_Alert.SelectedExpiry))
                {
                    // Only a yyyyMMdd date is read here; "RSI" and the condition tags matched
                    // further down are left to the combo.
                    if (SelAlert_Alert.SelectedExpiry.Length >= 8)
                    {
                        // The first eight characters are read as four year digits, two month
                        // digits and two day digits. Non-digit text makes Convert throw. An
                        // out-of-range month or day makes the DateTime constructor throw. Either
                        // way the catch logs it and the controls after this point keep their old
                        // state.
                        int year = Convert.ToInt32(SelAlert_Alert.SelectedExpiry.Substring(0, 4));
                        int month = Convert.ToInt32(SelAlert_Alert.SelectedExpiry.Substring(4, 2));
                        int day = Convert.ToInt32(SelAlert_Alert.SelectedExpiry.Substring(6, 2));
                        DateTime dt_alert = new DateTime(year, month, day);
                        date_exp.EditValue = dt_alert;
                    }
                }

                // Value 3 checks chk_wt, 2 checks chk_m, 1 checks chk_E and 4 checks chk_mr. Any
                // other value checks none. Boxes are only ever set to true here, never cleared.
                if (Convert.ToInt32(SelAlert_Alert.AlertTypeValue) == 3)
                {
                    chk_wt.IsChecked = true;
                }
                else if (Convert.ToInt32(SelAlert_Alert.AlertTypeValue) == 2)
                {
                    chk_m.IsChecked = true;
                }
                else if (Convert.ToInt32(SelAlert_Alert.AlertTypeValue) == 1)
                {
                    chk_E.IsChecked = true;
                }
                else if (Convert.ToInt32(SelAlert_Alert.AlertTypeValue) == 4)
                {
                    chk_mr.IsChecked = true;
                }

                // Frequency prop for  selected item
                cmbPriceContion.SelectedItem = cmbPriceContion.Items.Cast<ComboBoxItem>().Where(x => x.Tag.ToString() == SelAlert_Alert.SelectedFrequency).FirstOrDefault();
                // The whole SelectedExpiry is compared with the item tags, so an alert whose
                // expiry is a date finds no item and leaves the combo with no selection.
                cmbEOACondtion.SelectedItem = cmbEOACondtion.Items.Cast<ComboBoxItem>().Where(x => x.Tag.ToString() == SelAlert_Alert.SelectedExpiry).FirstOrDefault();
                // For RSI alerts, cmbCurr selects the item tagged "RSI". Only when that item sits
                // at index 1 is the plain box hidden and the expression control filled from
                // SelectedDisplayType. Hidden keeps the layout space that Collapsed would give up.
                if (SelAlert_Alert.AlertType == "RSI")
                {
                    cmbCurr.SelectedItem = cmbCurr.Items.Cast<ComboBoxItem>().Where(x => x.Tag.ToString() == SelAlert_Alert.AlertType).FirstOrDefault();
                    if (cmbCurr.SelectedIndex == 1)
                    {
                        txtRs.Visibility = System.Windows.Visibility.Hidden;
                        comboExpressoAlertCntrl.Visibility = System.Windows.Visibility.Visible;
                        comboExpressoAlertCntrl.Load_saved_Alert(SelAlert_Alert.SelectedDisplayType);
                    }
                }
                else
                {
                    // Non-RSI alerts show their display type as plain text in txtRs.
                    comboExpressoAlertCntrl.Visibility = System.Windows.Visibility.Hidden;
                    txtRs.Visibility = System.Windows.Visibility.Visible;
                    txtRs.Text = SelAlert_Alert.SelectedDisplayType;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Block_and_log_exception(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Delete path for the button in each row. The alert comes from the button's DataContext,
        /// not from the list selection. Unlike the Delete key, it also drops the alert from
        /// liSavedAlert and does not refresh the collection view itself.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If e.Source is not a Button the cast throws and is logged. A DataContext that is
                // not an AlertList gives null, and only the reload below runs.
                AlertList ToDelete_Alert = ((Button)e.Source).DataContext as AlertList;

                if (ToDelete_Alert != null)
                {
                    bool ret = chartAlertHost.LiNewAlertListData.Remove(ToDelete_Alert);

                    if (liSavedAlert.Contains(ToDelete_Alert))
                    {
                        bool success = liSavedAlert.Remove(ToDelete_Alert);
                    }

                    if (liDeleteAlert.Count(x => x.AlertId == ToDelete_Alert.AlertId) == 0)
                    {
                        liDeleteAlert.Add(ToDelete_Alert);
                    }

                    if (liAddAlert.Contains(ToDelete_Alert))
                    {
                        bool ad = liAddAlert.Remove(ToDelete_Alert);
                    }

                    // Empty or RSI SelectedTefa values leave SerializedAlerts; other alerts stay
                    // in it on this path.
                    if (string.IsNullOrEmpty(ToDelete_Alert.SelectedTefa) || ToDelete_Alert.SelectedTefa.ToUpper().Equals("RSI"))
                    {
                        bool add = AlertList.SerializedAlerts.Remove(ToDelete_Alert);
                    }
                }
                chartAlertHost.Load_Prize_Alert_list(chartAlertHost);
                if (liAddAlert.Count() == 0)
                {
                    gr_priceAlert.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Block_and_log_exception(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// A cmbPriceContion whose Tag holds the INSTRUMENT_SEARCH tool name always takes the
        /// removal branch, whatever its index. Otherwise index 0 uses the one-zone conditions and
        /// any other index the two-zone ones. The condition combo is then reset to its first entry.
        /// </summary>
        private void cmbPriceContion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbPriceContion.Tag != null && cmbPriceContion.Tag.ToString().Equals(Constants.ToolType.INSTRUMENT_SEARCH.ToString()))
                {
                    removeEOA2ZOneCondition();
                }
                else if (cmbPriceContion.SelectedIndex == 0)
                {
                    addEOA1ZoneCondition();
                }
                else
                {
                    addEOA2ZoneCondition();
                }

                cmbEOACondtion.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Block_and_log_exception(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Rebuilds cmbEOACondtion from one of four condition enums, picked by cmbPriceContion's
        /// index 0 to 3. An index outside that range, such as -1 with nothing selected, leaves the
        /// combo empty.
        /// </summary>
        private void ZAddToolcondition()
        {
            try
            {
                // Index 0 removes the reverse condition and any other index adds it; this runs
                // before the list is rebuilt.
                if (cmbPriceContion.SelectedIndex == 0)
                {
                    removeEOA2ZReverseCondition();
                }
                else
                {
                    addEOA2ZReverseCondition();
                }

                cmbEOACondtion.SelectedIndex = 0;
                cmbEOACondtion.Items.Clear();
                switch (cmbPriceContion.SelectedIndex)
                {
                    case 0:
                        // Each enum member with a Description attribute becomes an item whose
                        // Content is that description and whose Tag is its integer value as a
                        // string. A member valued 5 gets Tag "5". Members without the attribute
                        // are skipped. These string tags are what lstPriceAlert_SelectionChanged
                        // compares against stored alert fields.
                        foreach (Constants.Alert1ZoneCondition enumvar in typeof(Constants.Alert1ZoneCondition).GetEnumValues())
                        {
                            var attributes = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(Constants.Alert1ZoneCondition).GetField(enumvar.ToString()), typeof(DescriptionAttribute));
                            if (attributes != null)
                            {
                                ComboBoxItem comb_Addscript = new ComboBoxItem();
                                comb_Addscript.Content = attributes.Description;
                                ComboBoxItem comb_item = comb_Addscript;
                                int val = (int)enumvar;
                                comb_item.Tag = val.ToString();

                                int a1 = cmbEOACondtion.Items.Add(comb_Addscript);
                            }
                        }
                        break;
                    case 1:
                        foreach (Constants.Alert2ZoneCondition enumvar in typeof(Constants.Alert2ZoneCondition).GetEnumValues())
                        {
                            var attributes = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(Constants.Alert2ZoneCondition).GetField(enumvar.ToString()), typeof(DescriptionAttribute));
                            if (attributes != null)
                            {
                                ComboBoxItem comb_Addscript = new ComboBoxItem();
                                comb_Addscript.Content = attributes.Description;
                                ComboBoxItem comb_item = comb_Addscript;
                                int val = (int)enumvar;
                                comb_item.Tag = val.ToString();
                                int a2 = cmbEOACondtion.Items.Add(comb_Addscript);
                            }
                        }
                        break;
                    case 2:
                        foreach (Constants.Alert3ZoneCondition enumvar in typeof(Constants.Alert3ZoneCondition).GetEnumValues())
                        {
                            var attributes = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(Constants.Alert3ZoneCondition).GetField(enumvar.ToString()), typeof(DescriptionAttribute));
                            if (attributes != null)
                            {
                                ComboBoxItem comb_Addscript = new ComboBoxItem();
                                comb_Addscript.Content = attributes.Description;
                                ComboBoxItem comb_item = comb_Addscript;
                                int val = (int)enumvar;
                                comb_item.Tag = val.ToString();
                                // In the three-zone list, the item tagged "18" has "Enters"
                                // replaced with "Leaves" in its text while the selected tool is
                                // INSTRUMENT_SEARCH. Its Tag stays "18", so matching by tag is
                                // unaffected.
                                if (((ComboBoxItem)comb_Addscript).Tag.ToString().Equals("18") && graphcontainer != null && graphcontainer.SelectedTool != null)
                                {
                                    if (graphcontainer.SelectedTool.ToolType == Constants.ToolType.INSTRUMENT_SEARCH)
                                    {
                                        ((ComboBoxItem)comb_Addscript).Content = ((ComboBoxItem)comb_Addscript).Content.ToString().Replace("Enters", "Leaves");
                                    }
                                }
                                int af = cmbEOACondtion.Items.Add(comb_Addscript);
                            }
                        }
                        break;
                    case 3:
                        foreach (Constants.ZBreakOut enumvar in typeof(Constants.ZBreakOut).GetEnumValues())
                        {
                            var attributes = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(Constants.ZBreakOut).GetField(enumvar.ToString()), typeof(DescriptionAttribute));
                            if (attributes != null)
                            {
                                ComboBoxItem comb_Addscript = new ComboBoxItem();
                                comb_Addscript.Content = attributes.Description;
                                ComboBoxItem comb_item = comb_Addscript;
                                int val = (int)enumvar;
                                comb_item.Tag = val.ToString();
                                int a = cmbEOACondtion.Items.Add(comb_Addscript);
                            }
                        }
                        break;
                }
                // Once items exist, index 0 gets selected, so the check below passes. The tool,
                // expression, expiry, value and currency controls are then collapsed until another
                // condition is chosen.
                cmbEOACondtion.SelectedIndex = 0;
                if (cmbEOACondtion.SelectedIndex == 0)
                {
                    tool_fl_alert.Visibility = System.Windows.Visibility.Collapsed;
                    comboExpressoAlertCntrl.Visibility = System.Windows.Visibility.Collapsed;
                    gr_exp.Visibility = System.Windows.Visibility.Collapsed;
                    txtRs.Visibility = System.Windows.Visibility.Collapsed;
                    cmbCurr.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // Unlike the handlers above, this one logs through Log_exception with the window
                // and the exception text.
                GeneralEvents.Reference.Log_exception(this, ex.ToString());
            }
        }

        /// <summary>
        /// cmbCurr index 0 shows the plain value box; any other index shows the expression control.
        /// Exactly one of the two is visible.
        /// </summary>
        private void cmbCurr_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbCurr.SelectedIndex == 0)
                {
                    comboExpressoAlertCntrl.Visibility = System.Windows.Visibility.Collapsed;
                    txtRs.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    comboExpressoAlertCntrl.Visibility = System.Windows.Visibility.Visible;
                    txtRs.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log_exception(this, ex.ToString());
            }
        }

        /// <summary>
        /// The value box's key filter gets false for INSTRUMENT_SEARCH and ARROW_MARKER tools and
        /// true for any other tool or none. A null graphcontainer throws and is logged.
        /// </summary>
        private void txtRs_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (graphcontainer.SelectedTool != null && (graphcontainer.SelectedTool.ToolType == Constants.ToolType.INSTRUMENT_SEARCH || graphcontainer.SelectedTool.ToolType == Constants.ToolType.ARROW_MARKER))
                {
                    GlobalChartSettings.TextBoxHandle(txtRs, e, false);
                }
                else
                {
                    GlobalChartSettings.TextBoxHandle(txtRs, e, true);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log_exception(this, ex.ToString());
            }
        }

        /// <summary>
        /// Window-wide keys: Escape and Return first settle queued alert deletions, then close or
        /// apply the topmost open panel.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // While PriceDragAlertedited() is true, the window ignores both Escape and Return.
                if (GlobalChartSettings.PriceDragAlertedited()) return;

                List<AlertList> ToDelete_Alert_1;

                if (e.Key == Key.Escape)
                {
                    if (chartAlertHost != null)
                    {
                        if (chartAlertHost.LiNewAlertListData != null)
                        {
                            // Here RSI alerts are picked by an exact, case-sensitive "RSI" match,
                            // while the delete handlers compare in upper case.
                            ToDelete_Alert_1 = chartAlertHost.LiNewAlertListData.Where(x => x.SelectedTefa == "RSI").ToList();
                            
                            chartAlertHost.LiNewAlertListData.ClearRsiIndicator(ToDelete_Alert_1);
                            // Queued deletions go to the host's remove_existing_indicator_alert.
                            // Those with an empty or RSI SelectedTefa are then put back into
                            // SerializedAlerts, which the delete handlers had removed them from.
                            if (liDeleteAlert.Count > 0)
                            {
                                chartAlertHost.LiNewAlertListData.remove_existing_indicator_alert(liDeleteAlert);
                                foreach (AlertList tealert in liDeleteAlert)
                                {
                                    if (string.IsNullOrEmpty(tealert.SelectedTefa) || tealert.SelectedTefa.ToUpper().Equals("RSI"))
                                    {
                                        AlertList.SerializedAlerts.Add(tealert);
                                    }
                                }
                            }
                        }
                        // The queue is emptied only on Escape and only when a host exists; Return
                        // leaves it untouched.
                        liDeleteAlert.Clear();
                    }

                    // Escape closes one layer per press: the EOP arrow panel first, then the FL
                    // alert panel, and only when neither is visible, the window. With both panels
                    // open, three presses are needed to close the window.
                    if (gr_EOPArrow.Visibility == System.Windows.Visibility.Visible)
                    {
                        gr_EOPArrow.Visibility = System.Windows.Visibility.Collapsed;
                        e.Handled = true;
                    }
                    else if (gr_priceFLAlert.Visibility == System.Windows.Visibility.Visible)
                    {
                        gr_priceFLAlert.Visibility = System.Windows.Visibility.Collapsed;
                        e.Handled = true;
                    }
                    else
                    {
                        this.Close();
                        e.Handled = true;
                    }
                }

                // Return settles the queue the same way Escape does but keeps liDeleteAlert, so a
                // later Escape or Return hands the same entries over again.
                if (e.Key == Key.Return)
                {
                    if (chartAlertHost != null)
                    {
                        if (chartAlertHost.LiNewAlertListData != null)
                        {
                            List<AlertList> ToDelete_Alert = chartAlertHost.LiNewAlertListData.Where(x => x.SelectedTefa == "RSI").ToList();
                            chartAlertHost.LiNewAlertListData.ClearRsiIndicator(ToDelete_Alert);
                            if (liDeleteAlert.Count > 0)
                            {
                                chartAlertHost.LiNewAlertListData.remove_existing_indicator_alert(liDeleteAlert);
                                foreach (AlertList tealert in liDeleteAlert)
                                {
                                    if (string.IsNullOrEmpty(tealert.SelectedTefa) || tealert.SelectedTefa.ToUpper().Equals("RSI"))
                                    {
                                        AlertList.SerializedAlerts.Add(tealert);
                                    }
                                }
                            }
                        }
                    }
                    // Return applies only the first visible panel, checked in the order EOP arrow,
                    // FL alert, Fib series, RSI bar. It calls that panel's OK handler with null
                    // arguments and then collapses it.
                    if (gr_EOPArrow.Visibility == System.Windows.Visibility.Visible)
                    {
                        OK_to_Apply_EOPArrow(null, null);
                        gr_EOPArrow.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (gr_priceFLAlert.Visibility == System.Windows.Visibility.Visible)
                    {
                        OK_to_Apply_priceFLAlert(null, null);
                        gr_priceFLAlert.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (grddFibSeries.Visibility == System.Windows.Visibility.Visible)
                    {
                        OK_to_Apply_FibSeriesAlert(null, null);
                        grddFibSeries.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (grd_rsibar.Visibility == Visibility.Visible)
                    {
                        OK_to_Apply_rsiAlert(null, null);
                        grd_rsibar.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // With no panel open, settings are saved with the key event passed on, and
                        // the value box for the selected object type is refilled.
                        DO_SaveSettings(null, e);
                        string sb = GlobalChartSettings.selectedObjectType;
                        // LEVEL fills txtOrder, TARGET fills txtTargetVal and TIMELINE fills
                        // txtBdCustTxt. Currency values use four decimals and others two, so
                        // 1.234567 shows as "1.2346" or "1.23". Any other type leaves the event
                        // unhandled.
                        switch (sb)
                        {
                            case "LEVEL":
                                if (GlobalChartSettings.isCurrency)
                                {
                                    txtOrder.Text = GlobalChartSettings.SelectedLineVal.ToString("F4");
                                }
                                else
                                {
                                    txtOrder.Text = GlobalChartSettings.SelectedLineVal.ToString("F2");
                                }
                                txtOrder.CaretIndex = 0;
                                txtOrder.ScrollToHorizontalOffset(txtOrder.Text.Length);
                                e.Handled = true;
                                break;
                            case "TARGET":
                                // TARGET and TIMELINE move focus into their box before filling it;
                                // LEVEL does not.
                                bool temp = txtTargetVal.Focus();
                                if (GlobalChartSettings.isCurrency)
                                {
                                    txtTargetVal.Text = GlobalChartSettings.SelectedLineVal.ToString("F4");
                                }
                                else
                                {
                                    txtTargetVal.Text = GlobalChartSettings.SelectedLineVal.ToString("F2");
                                }
                                txtTargetVal.CaretIndex = 0;
                                txtTargetVal.ScrollToHorizontalOffset(txtTargetVal.Text.Length);
                                e.Handled = true;
                                break;
                            case "TIMELINE":
                                bool btemp = txtBdCustTxt.Focus();
                                if (GlobalChartSettings.isCurrency)
                                {
                                    txtBdCustTxt.Text = GlobalChartSettings.SelectedLineVal.ToString("F4");
                                }
                                else
                                {
                                    txtBdCustTxt.Text = GlobalChartSettings.SelectedLineVal.ToString("F2");
                                }
                                txtBdCustTxt.CaretIndex = 0;
                                txtBdCustTxt.ScrollToHorizontalOffset(txtBdCustTxt.Text.Length);
                                e.Handled = true;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log_exception(this, ex.ToString());
            }
        }

        /// <summary>
        /// Filters keys into txtOrder whatever the sender is, allowing four decimals for currency
        /// and two otherwise. This matches the F4 and F2 formats Window_KeyDown writes into it.
        /// </summary>
        private void txtEVal_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GlobalChartSettings.isCurrency)
                {
                    GlobalChartSettings.TextBoxHandle(txtOrder, e, 4);
                }
                else
                {
                    GlobalChartSettings.TextBoxHandle(txtOrder, e, 2);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Block_and_log_exception(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void txtFibSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The flag passed to the Fib ratio box's filter turns false when the chart-type
                // text contains "12".
                bool IsFractional = true;
                if (cmbChartType.Text.Contains("12"))
                {
                    IsFractional = false;
                }
                GlobalChartSettings.TextBoxHandle(txtFibRatios, e, IsFractional);

                // Return here applies the EOP arrow panel, not the Fib series panel, and stops the
                // key from reaching Window_KeyDown.
                if (e.Key == Key.Return)
                {
                    OK_to_Apply_EOPArrow(null, null);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log_exception(this, ex.ToString());
            }
        }

        private void btn_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The same key event goes through two filters: first the txtRs filter with true, then the
        /// txtTargetVal filter with four or two decimals.
        /// </summary>
        private void txtTarVal_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                GlobalChartSettings.TextBoxHandle(txtRs, e, true);
                if (GlobalChartSettings.isCurrency)
                {
                    GlobalChartSettings.TextBoxHandle(txtTargetVal, e, 4);
                }
                else
                {
                    GlobalChartSettings.TextBoxHandle(txtTargetVal, e, 2);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log_exception(this, ex.ToString());
            }
        }

        /// <summary>
        /// Escape closes the window and Space is swallowed, both before any filtering. Ctrl and
        /// Shift keys are swallowed too.
        /// </summary>
        private void txtHorizonVal_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                    return;
                }
                else if (e.Key == Key.Space)
                {

                    e.Handled = true;
                    return;
                }

                // Return saves with null arguments but does not return, so the key still goes
                // through the modifier check and the txtCalcHeight filter below.
                if (e.Key == Key.Return)
                {
                    DO_SaveSettings(null, null);
                    e.Handled = true;
                }

                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl || e.Key == Key.RightShift
                    || e.Key == Key.LeftShift)
                {
                    e.Handled = true;
                    return;
                }

                #region preview textbox fib

                // Currency values get the four-decimal filter; otherwise the two-argument overload
                // is used.
                if (GlobalChartSettings.isCurrency)
                {
                    GlobalChartSettings.TextBoxHandle(txtCalcHeight, e, 4);
                }
                else
                {
                    GlobalChartSettings.TextBoxHandle(txtCalcHeight, e);
                }
                #endregion
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log_exception(this, ex.ToString());
            }
        }
    }
}
