/*
 * Handles the chart settings window's input and alert behaviour: key filters for text boxes, tab
 * switching, alert validation, line style selection and resending alerts. The tab handler sets the
 * alert time filter range and the visibility of the buy/sell controls from the selected tool, the
 * chart data type, App.CheckAppOrUpdateNess and the login state, then calls
 * MapConditionsAsPerAlertCondition to enable alert-condition items that have matching tools.
 * ISValidateAlert runs a chain of checks on tradeAlert and the '$'-separated GraphKeys, showing a
 * message on the Dispatcher and returning false at the first failure. The line-style handlers turn
 * a combo index into a System.Drawing DashStyle stored in a per-line field and in the shared
 * tempDashStyle field. Most handlers catch every exception and log it, so errors do not escape
 * into WPF event dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using Microsoft.Win32;

using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Editors;
namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml 
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        /// <summary>
        /// Filters keys for the stop-loss value box through Calculations.CanValueBeEntered, passing
        /// 4 as the last argument when GlobalChartSettings.isCurrency is set and 2 otherwise. The
        /// flag is read on every key press, so changing it takes effect from the next key.
        /// </summary>
        private void txtSLVal_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GlobalChartSettings.isCurrency)
                    Calculations.CanValueBeEntered(txtSLVal, e, 4);
                else
                    Calculations.CanValueBeEntered(txtSLVal, e, 2);

                
            }
            catch (Exception Expp)
            {
                // Any exception from the filter is logged with this window as the source and then
                // swallowed, so one bad key press cannot close the dialog.
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
        /// <summary>
        /// The code is called when the selection move to teh next tab and on the perticular tab some actions needed to be performed.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try 
            {
                // The sender is cast rather than trusted. A null cast result, or a tab control
                // with nothing selected, ends the handler before any state changes.
                TabControl tab = sender as TabControl;
                if (tab == null || tab.SelectedItem == null) return;
                //if tabChart is selected than for user default color and style tabChart the refresh button
                TabItem tabSelectedItem = tab.SelectedItem as TabItem;
                // The selected tab is matched by its Name against TabSettings. Refresh is disabled
                // only on that tab and enabled on every other tab, including when the selected
                // item is not a TabItem.
                if (tabSelectedItem != null && tabSelectedItem.Name == TabSettings)
                    btnRefresh.IsEnabled = false;
                else
                    btnRefresh.IsEnabled = true;
                // Alert and trade setup happens only when a chart container exists and has a
                // selected tool. Otherwise control goes straight to
                // MapConditionsAsPerAlertCondition.
                if (graphcontainer != null && graphcontainer.SelectedTool != null)
                {
                    // Cross-currency and instrument-comparison tools get the alert time window and
                    // trade controls set up here. Every other tool type only goes through the
                    // login check below.
                    if (graphcontainer.SelectedTool.ToolType == Constants.ToolType.CrossCurrenceTool || graphcontainer.SelectedTool.ToolType == Constants.ToolType.InstrumentComparisonTool)
                    {
                        // For any chart data type other than Minute, the time filter is limited to
                        // a 15-second window that starts at Constants.ExchangeTime.
                        if (graphcontainer.GetChartDataType() != Constants.GraphDataType.Minute)
                        {
                            // Worked example: with ExchangeTime at 10:00:00, MinValue is 10:00:00,
                            // MaxValue is 10:00:15, and EditValue is also 10:00:15. The slider is
                            // reset to 0 only in this branch.
                            dtpAlertInTimeFilter.MinValue = Constants.ExchangeTime;
                            dtpAlertInTimeFilter.MaxValue = Constants.ExchangeTime.AddSeconds(15);
                            sldAlertInTime.Value = 0;
                            dtpAlertInTimeFilter.EditValue = Constants.ExchangeTime.AddSeconds(15);
                        }
                        else
                        {
                            // For Minute data the window is three months wide and defaults to one
                            // month ahead. For example, an ExchangeTime of 10 March gives a range
                            // up to 10 June with 10 April selected. The slider is left unchanged.
                            dtpAlertInTimeFilter.MinValue = Constants.ExchangeTime;
                            dtpAlertInTimeFilter.MaxValue = Constants.ExchangeTime.AddMonths(3);
                            dtpAlertInTimeFilter.EditValue = Constants.ExchangeTime.AddMonths(1);
                        }

                        // CheckAppOrUpdateNess is called once or twice. A positive result shows
                        // both the buy/sell button and the alert-to-trade check box. Zero goes
                        // into the chart-mode branch. A negative result changes neither control's
                        // visibility.
                        if (App.CheckAppOrUpdateNess() > 0)
                        {
                            btnBuySell.Visibility = Visibility.Visible;
                            chkAlertToTrade.Visibility = Visibility.Visible;
                        }
                        else
                            if (App.CheckAppOrUpdateNess() == 0)
                            {
                                // Only Minute and Hour chart modes keep the buy/sell button
                                // visible when the check result is zero. Other modes collapse it.
                                if (graphcontainer.ChartMode == WinFormChartConstant.Mode.Minute || graphcontainer.ChartMode == WinFormChartConstant.Mode.Hour)
                                {
                                    btnBuySell.Visibility = Visibility.Visible;
                                    // A user who is not logged in gets focus moved to the buy/sell
                                    // button, and the handler returns early. That skips the alert
                                    // menu call and MapConditionsAsPerAlertCondition.
                                    if (!Helper.IsTradetigerLogedIn(this))
                                    {
                                        bool isFocused = btnBuySell.Focus();
                                        return;
                                    }
                                    btnBuySell.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    // In non-intraday modes the button is collapsed. The login
                                    // check then decides between resetting alert-to-trade and
                                    // focusing the check box.
                                    btnBuySell.Visibility = Visibility.Collapsed;
                                    if (!Helper.IsTradetigerLogedIn(this))
                                    {
                                        // ResetAlertToTrade runs before the early return, so a
                                        // logged-out user in this mode leaves the tab with
                                        // alert-to-trade reset. The alert menu call and condition
                                        // mapping are skipped.
                                        ResetAlertToTrade();
                                        return;
                                    }
                                    bool isFocused = chkAlertToTrade.Focus();
                                }
                            }

                        // The alert menu handler is called directly with the tab control as sender
                        // and null event args. It runs for the positive and zero check results
                        // whenever the login checks above pass, and also for negative results.
                        mnuAlertsAlert_Click(sender, null);
                    }
                    else if (!Helper.IsTradetigerLogedIn(this))
                    {
                        // For tool types outside the two handled above, a logged-out user only
                        // gets focus moved to the buy/sell button. The return skips condition
                        // mapping.
                        bool isFocused = btnBuySell.Focus();
                        return;
                    }
                }

                // Reached when there is no selected tool, after the cross-currency and comparison
                // setup finishes, or when a user with another tool type is logged in.
                MapConditionsAsPerAlertCondition();

            }
            catch (System.InvalidOperationException i)
            {
                // InvalidOperationException and all other exceptions are logged the same way
                // through ErrorLogger. Either way, anything set before the failure stays in place.
                ErrorLogger.Log(GeneralEvents.Reference, Events.Cs, i);
            }
            catch (Exception i)
            {
                ErrorLogger.Log(GeneralEvents.Reference, Events.Cs, i);
            }
        }
        /// <summary>
        /// Enables or disables the Above, Between and Below items of cmbAlertCondition, depending
        /// on whether any tool on the chart for the current alert view key carries that condition.
        /// It runs only when tradeAlert exists, its ALERTCONDITIONAL is "and" and a chart container
        /// is present. In every other case the items keep their current enabled state.
        /// </summary>
        private void MapConditionsAsPerAlertCondition()
        {
            try
            {
                if (tradeAlert != null)
                {
                    // ToLower makes the match case-insensitive, so "AND" and "And" also qualify. A
                    // null ALERTCONDITIONAL throws and is logged by the catch blocks below.
                    if (tradeAlert.ALERTCONDITIONAL.ToLower() == "and")
                    {
                        if (graphcontainer != null)
                        {
                            // The alert view key is fetched once and compared against each tool's
                            // QSName, so only tools on the same instrument are counted.
                            string symbol = graphcontainer.GetAlertViewKey();
                            int intAbove = 0;
                            int intBelow = 0;
                            int intBetween = 0;
                            // Tools with no AlertCondition are skipped. The three checks are
                            // separate ifs, so each tool is tested against all three conditions.
                            foreach (ITool tool in graphcontainer.oToolHolder)
                            {
                                if (tool.AlertCondition != null)
                                {
                                    if (tool.AlertCondition.Equals(Constants.IndicatorConditionAbove))
                                    {
                                        // The tool is cast with 'as' to Target1New before QSName
                                        // is read, so the count depends on the tool being of that
                                        // type.
                                        if ((tool as Target1New).QSName == symbol)
                                            intAbove += 1;
                                    }

                                    if (tool.AlertCondition.Equals(Constants.IndicatorConditionBelow))
                                    {
                                        if ((tool as Target1New).QSName == symbol)
                                            intBelow += 1;

                                    }
                                    if (tool.AlertCondition.Equals(Constants.IndicatorConditionBetween))
                                    {
                                        if ((tool as Target1New).QSName == symbol)
                                            intBetween += 1;
                                    }
                                }

                            }
                            // Cast throws InvalidCastException on the first item that is not a
                            // ComboBoxEditItem. Items before it have already been updated when the
                            // general catch logs the error.
                            foreach (object item in cmbAlertCondition.Items.Cast<ComboBoxEditItem>())
                            {
                                var itmCondition = item as ComboBoxEditItem;
                                string itemCondition = itmCondition.Name;
                                if (itemCondition != null)
                                {
                                    // Items are matched by Name. Above and Below items are
                                    // compared with the AlertCondition constants, while the
                                    // Between item is compared with the same
                                    // IndicatorConditionBetween constant used for counting tools.
                                    // Items with other names are left unchanged.
                                    if (itemCondition == Constants.AlertConditionAbove)
                                    {
                                        // Only whether a count is above zero matters. Example: two
                                        // Above tools and no Below tools on the symbol enable the
                                        // Above item and disable the Below item.
                                        if (intAbove > 0)
                                            itmCondition.IsEnabled = true;
                                        else
                                            itmCondition.IsEnabled = false;
                                    }
                                    else if (itemCondition == Constants.IndicatorConditionBetween)
                                    {
                                        if (intBetween > 0)
                                            itmCondition.IsEnabled = true;
                                        else
                                            itmCondition.IsEnabled = false;
                                    }
                                    else if (itemCondition == Constants.AlertConditionBelow)
                                    {
                                        if (intBelow > 0)
                                            itmCondition.IsEnabled = true;
                                        else
                                            itmCondition.IsEnabled = false;
                                    }

                                }
                            }

                        }
                    }
                }
            }
            catch (System.InvalidOperationException i)
            {
                ErrorLogger.Log(GeneralEvents.Reference, Events.Cs, i);
            }
            catch (Exception i)
            {
                ErrorLogger.Log(GeneralEvents.Reference, Events.Cs, i);
            }
        }
        /// <summary>
        /// To check previous limit and alli order
        /// </summary>
        private bool ISValidateAlert()
        {
            // Returns true when the alert may be saved and false after showing the reason. The
            // first failing check wins, and later checks are not run. tradeAlert is cast to both
            // ITradeAlertNew and Indicator, so the checks that use those casts need it to
            // implement both.
            try
            {
                if (chkAlertToTrade != null)
                {
                    // When the alert-to-trade check box exists but is disabled, the false case
                    // breaks out and the method returns true without any trade checks.
                    switch (chkAlertToTrade.IsEnabled)
                    {
                        case true:
                            // With the check box enabled, a missing tradeAlert or Dispatcher goes
                            // to the else branch below, which asks the user to choose buy or sell
                            // and returns false.
                            if (tradeAlert != null && this.Dispatcher != null)
                            {
                                // When no POL controller is set on a cross-currency or comparison
                                // tool, AddIndicatorInstrument is called before any validation, as
                                // the existing comment describes.
                                if (((ITradeAlertNew)tradeAlert).POLcontroller == null)
                                {
                                    //If tool is indicator than add indicator`s instrument in view list to load data for indicator. 
                                    if (((ITradeAlertNew)tradeAlert).ToolType == Constants.ToolType.CrossCurrenceTool || ((ITradeAlertNew)tradeAlert).ToolType == Constants.ToolType.InstrumentComparisonTool)
                                    {
                                        ((ITradeAlertNew)tradeAlert).AddIndicatorInstrument("");
                                    }
                                }

                                // If either the version check or the installation check fails,
                                // validation stops with an update message, except when
                                // Constants.AppID is the one app ID excluded here. For that app
                                // ID, validation continues.
                                if (!Helper.IsTadetigerVersion() || !Helper.IsTradetigerInstalled())
                                {
                                    if (Constants.AppID != Constants.AppIDs.IndiaBulls)
                                    {
                                        // Dispatcher.Invoke runs the message box synchronously on
                                        // the window's thread, so the return false below happens
                                        // only after the user closes the box.
                                        this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.ALERT_UPDATE_BROWSER, "Alert Option", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                        }));
                                        return false;
                                    }
                                }
                                // Any POLcontroller value other than an empty string stops
                                // validation. The message shows that value between two resource
                                // strings.
                                if (((ITradeAlertNew)tradeAlert).POLcontroller != "")
                                {
                                    this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.ALERT_NO_PLACED_ORDER1 + ((ITradeAlertNew)tradeAlert).POLcontroller + Properties.Resources.ALERT_NO_PLACED_ORDER2, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    }));

                                    return false;
                                }

                                if (this.chkAlertToTrade != null)
                                {
                                    // GraphKeys is split on '$'. Position 0 is checked against the
                                    // allowed exchanges and passed with position 1 to
                                    // IsMarketOrderOnly, position 2 is parsed as an integer, and
                                    // positions 3 and 4 are compared with order-type constants.
                                    string[] strArray = GraphKeys.ToString().Split('$');
                                    // An exchange missing from LstExchangesForAlertToTrade blocks
                                    // alert-to-trade for the symbol.
                                    if (!Constants.LstExchangesForAlertToTrade.Contains(strArray[0]))
                                    {
                                        this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_FOR_SELECTED_SYMBOL, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                        }));
                                        return false;

                                    }

                                    // A null or true result disables the market order check box.
                                    // This method never re-enables it, so it stays disabled for
                                    // later calls too.
                                    bool? isMarketOrderOnly = Helper.IsMarketOrderOnly(strArray[0], strArray[1]);
                                    if (isMarketOrderOnly == null || isMarketOrderOnly == true)
                                        chkMarketOrder.IsEnabled = false;

                                    // Convert.ToInt32 throws FormatException on a non-numeric
                                    // third field. The general catch logs it and returns false.
                                    if (Convert.ToInt32(strArray[2]) == 2 || Convert.ToInt32(strArray[2]) == 0)
                                    {
                                        // Values 0 and 2 need Place Order to be checked, except
                                        // for the excluded app ID, which skips that requirement.
                                        if (chkPlaceOrder.IsChecked == true || Constants.AppID == Constants.AppIDs.IndiaBulls)
                                        {
                                            // The fourth field must be one of these seven
                                            // order-type constants. Any other value falls to the
                                            // else branch, which appends that value to the
                                            // message.
                                            if (strArray[3] == Constants.MarketSLMORder || strArray[3] == Constants.LimitOrder || strArray[3] == Constants.MarketOrder || strArray[3] == Constants.StopLossOrder || strArray[3] == Constants.StopLossMarketOrder || strArray[3] == Constants.CoverOrder || strArray[3] == Constants.BracketOrder)
                                            {
                                                // Worked example: with the third field "2" and an
                                                // accepted fourth field, the fifth field must equal
                                                // Constants.MarketSLMORder. With "0" this check is
                                                // skipped.
                                                if (Convert.ToInt32(strArray[2]) != 0)
                                                {
                                                    if (strArray[4] != Constants.MarketSLMORder)
                                                    {
                                                        this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                                        {
                                                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_SLMORDER_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                                        }));
                                                        return false;
                                                    }
                                                }
                                                // Comparing IsChecked with false rejects only an
                                                // explicitly unchecked Buyback box. A null,
                                                // indeterminate state passes.
                                                if (((Indicator)tradeAlert).toolType == Constants.ToolType.TrailingStopLoss && chkBuyback.IsChecked == false)
                                                {
                                                    this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                                    {
                                                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_TRAILING_STOPLOSS_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                                    }));
                                                    return false;
                                                }
                                                // Partial book profit needs Apply Cost to be
                                                // checked. As with Buyback, a null IsChecked passes.
                                                if (((Indicator)tradeAlert).toolType == Constants.ToolType.PartialBookProfit && chkApplyCost.IsChecked == false)
                                                {
                                                    this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                                    {
                                                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_PARTIAL_BOOK_PROFIT_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                                    }));
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                // Reached when the fourth field is not one of the
                                                // seven accepted order types.
                                                this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                                {
                                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_ORDER_TYPE_MESSAGE + strArray[3], Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                                }));
                                                return false;
                                            }
                                        }
                                        else if (Constants.AppID != Constants.AppIDs.IndiaBulls)
                                        {
                                            // When Place Order is unchecked and the app ID is not
                                            // the excluded one, validation fails. For the excluded
                                            // app ID, this branch cannot be reached.
                                            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_PLACEORDER_MERKET_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                            }));
                                            return false;
                                        }
                                    }
                                    else if (strArray[4] != Constants.MarketSLMORder && Constants.AppID != Constants.AppIDs.IndiaBulls)
                                    {
                                        // Third-field values other than 0 and 2 need the fifth
                                        // field to equal MarketSLMORder, except for the excluded
                                        // app ID.
                                        this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_SLMORDER_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);

                                        }));
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                // Shown when tradeAlert or the Dispatcher is null while
                                // alert-to-trade is enabled.
                                this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_SELECT_BUY_SELL_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);

                                }));
                                return false;
                            }
                            // Reaching this break means every check passed, and the method returns
                            // true.
                            break;
                        case false:
                            break;
                    }
                }
                else if (btnBuySell.IsEnabled)
                {
                    // This branch runs only when chkAlertToTrade is null and the buy/sell button
                    // is enabled. If chkAlertToTrade is null and the button is disabled, the
                    // method returns true.
                    if (((Indicator)tradeAlert).toolType == Constants.ToolType.TrailingStopLoss && chkBuyback.IsChecked == false)
                    {
                        // The trailing stop-loss and partial book profit messages appear only when
                        // liAddAlert holds at least one entry. With an empty list nothing is
                        // shown.
                        if (liAddAlert.Count > 0)
                        {
                            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_DIVERGENCE_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                            }));
                            return false;
                        }
                    }
                    if (((Indicator)tradeAlert).toolType == Constants.ToolType.PartialBookProfit && chkApplyCost.IsChecked == false)
                    {
                        if (liAddAlert.Count > 0)
                        {
                            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(this, Properties.Resources.ALERT_INDICATOR_COMPARE_MESSAGE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                            }));
                            return false;
                        }
                    }

                    // Every path through the buy/sell branch returns false, whether or not a
                    // message was shown.
                    return false;
                }
                return true;
            }
            catch (System.InvalidOperationException o)
            {
                ErrorLogger.Log(GeneralEvents.Reference, Events.Cs, o);
                // Any exception, including parse failures and invalid casts of tradeAlert, makes
                // validation fail rather than pass.
                return false;
            }
            catch (Exception o)
            {
                ErrorLogger.Log(GeneralEvents.Reference, Events.Cs, o);
                return false;
            }
        }

        private void txtNoOfTicksOnDisp_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus handling for the ticks-on-display box is delegated entirely to
                // Helper.TextBoxGotFocus.
                Helper.TextBoxGotFocus(txtNoOfTicksOnDisp);
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }

        private void chkShowAvgLine_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Maps the tick average line style combo index to a DashStyle: 0 Dash, 2 DashDotDot, 3
        /// Dot, 4 Solid, and any other index, including 1, DashDot.
        /// </summary>
        private void cmbTickAvgLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            try
            {
                // Helper.ChangeMarketWt is called with ToolType.Unknown before the style is
                // chosen, and it runs on every selection change.
                Helper.ChangeMarketWt(this, Constants.ToolType.Unknown);
                switch (cmbTickAvgLineStyle.SelectedIndex)
                {
                    case 0:

                        tickAvgLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        // tempDashStyle is shared by all five line-style handlers, so it holds the
                        // style from whichever combo changed last.
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;

                    case 2:

                        tickAvgLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;

                    case 3:

                        tickAvgLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;

                    case 4:

                        tickAvgLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;

                    default:

                        // Out-of-range indexes differ between handlers. SelectedIndex -1, meaning
                        // no selection, gives DashDot here but Dash in the previous-close, open,
                        // high and low handlers.
                        tickAvgLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;

                }
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }

        /// <summary>
        /// Maps the previous close line combo index to a DashStyle with the same index-to-style
        /// mapping as the tick handler for indexes 0 to 4. Any other index falls to Dash.
        /// </summary>
        private void cmbPrevCloseLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Helper.ChangeMarketWt(this, Constants.ToolType.Unknown);
                switch (cmbPrevCloseLineStyle.SelectedIndex)
                {
                    case 1:

                        prevCloseLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;

                    case 2:

                        prevCloseLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;

                    case 4:

                        prevCloseLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;

                    case 3:

                        prevCloseLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;

                    // Index 0 has no body of its own and falls through to the default, so 0 and
                    // any unlisted index both give Dash.
                    case 0:

                    default:

                        prevCloseLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                }
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
        /// <summary>
        /// Same mapping as the previous close handler, written to prevOpenLineStyle and
        /// tempDashStyle.
        /// </summary>
        private void cmbPrevOpenLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Helper.ChangeMarketWt(this, Constants.ToolType.Unknown);
                switch (cmbPrevOpenLineStyle.SelectedIndex)
                {
                    case 1:

                        prevOpenLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;

                    case 2:

                        prevOpenLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;

                    case 4:

                        prevOpenLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;

                    case 3:

                        prevOpenLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;

                    case 0:

                    default:

                        prevOpenLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                }

            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
        /// <summary>
        /// Same mapping as the previous close handler, written to prevHighLineStyle and
        /// tempDashStyle.
        /// </summary>
        private void cmbPrevHighLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Helper.ChangeMarketWt(this, Constants.ToolType.Unknown);
                switch (cmbPrevHighLineStyle.SelectedIndex)
                {
                    case 1:

                        prevHighLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;

                    case 2:

                        prevHighLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;

                    case 4:

                        prevHighLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;

                    case 3:

                        prevHighLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;

                    case 0:

                    default:

                        prevHighLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                }
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
        /// <summary>
        /// Same mapping as the previous close handler, written to prevLowLineStyle and
        /// tempDashStyle.
        /// </summary>
        private void cmbPrevLowLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Helper.ChangeMarketWt(this, Constants.ToolType.Unknown);
                switch (cmbPrevLowLineStyle.SelectedIndex)
                {
                    case 1:
                        prevLowLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;

                    case 2:
                        prevLowLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;

                    case 4:
                        prevLowLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;

                    case 3:

                        prevLowLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;

                    case 0:

                    default:

                        prevLowLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                }

            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }

        /// <summary>
        /// The Resend menu item is visible only when the selected alert's MessageType is exactly
        /// "OK". With no selection, or any other value, it is collapsed.
        /// </summary>
        private void cmAlertStatus_Opened(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((AlertList)lbxAlerts.SelectedItem != null)
                {
                    if (((AlertList)lbxAlerts.SelectedItem).MessageType == "OK")
                        mnuResend.Visibility = Visibility.Visible;
                    else
                        mnuResend.Visibility = Visibility.Collapsed;
                }
                else
                    mnuResend.Visibility = Visibility.Collapsed;
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
        private void mnuResend_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selected list item is cast directly to AlertList, so this handler relies on
                // the menu being opened over an alert entry.
                AlertList alertlist = (AlertList)lbxAlerts.SelectedItem;
                int reSendFlag = 0;
                // reSendOrder is "0" only while SendSingleAlert runs, and it is set back to "1"
                // afterwards.
                alertlist.reSendOrder = reSendFlag.ToString();

                List<AlertList> lst = new List<AlertList>();
                lst.Add(alertlist);
                // The alert is sent only when both an alert sender and a chart container exist. It
                // is sent as a one-item list, together with tradeAlert and GraphKeys.
                if (alertSender != null)
                {
                    if (graphcontainer != null)
                    {
                        bool isAdded = this.alertSender.SendSingleAlert(this, lst, tradeAlert, GraphKeys, graphcontainer);
                    }
                }
                // The flag is set to "1" and alertResent is raised even when nothing was sent
                // because the sender or container was null.
                reSendFlag = 1;
                alertlist.reSendOrder = reSendFlag.ToString();
                if (alertResent != null)
                    alertResent();
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }

        private void btnAdvanceSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a Button sender is handled. Any other sender returns without opening the
                // dialog.
                Button btn = sender as Button;
                if (btn == null) return;

                CustomIntervals customanceSettings = new CustomIntervals();
                // The button's Tag becomes the dialog's Text. A null Tag throws here, and the
                // catch logs it.
                customanceSettings.Text = btn.Tag.ToString();
                // Keyboard focus is requested on txtInterval before the dialog is shown.
                Keyboard.Focus(customanceSettings.txtInterval);
                customanceSettings.txtInterval.Focus();
                // ShowDialog blocks this handler until the modal dialog closes. The result is not
                // used afterwards.
                bool? dialogResult = customanceSettings.ShowDialog();
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
        private void txtEntryType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Filters keys for the entry type box through Calculations.CanValueBeEntered,
                // passing the current text, 0, the key event, 1 and 4.
                Calculations.CanValueBeEntered(txtEntryType.Text, 0, e, 1, 4);
            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
        private void txtHorName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Once the name is longer than 99 characters, every key except Delete, Backspace
                // and the navigation keys is blocked with a message.
                if (txtHorName.Text.Length > 99)
                {
                    // The check runs before the key is applied. Worked example: at 99 characters a
                    // letter is still accepted and makes 100, and at 100 the next letter is
                    // blocked. Tab and the navigation keys pass so the user can leave or edit the
                    // field.
                    if (e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Up && e.Key != Key.Down && e.Key != Key.Home && e.Key != Key.End && e.Key != Key.Tab)
                    {
                        // The message box appears for each blocked key press, and setting
                        // e.Handled stops the key from reaching the text box.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.HORIZLINENAME_TEXT_MSG);
                        e.Handled = true;
                    }

                }

            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }

    }
}
