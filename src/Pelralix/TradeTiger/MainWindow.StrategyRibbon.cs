/*
 * Ribbon click handlers for the main window's strategy tab. Each one opens a tool window, panel or
 * external launcher through helper methods declared elsewhere on MainWindow. Most handlers wrap
 * their work in try/catch and log the exception under the current method's name, so a failure does
 * not reach the dispatcher. Some order matters: the strategy tab is selected before the add-scrip
 * panel opens, and the span calculator window is created before its exchange combo is reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using System.Windows.Ink;
using System.Runtime.CompilerServices;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using System.Data.SqlClient;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;



namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region Strategy Master


        #endregion Strategy Master

        #region Advance Option Chain


        #endregion Advance Option Chain

        #region Button Event

        /// <summary>
        /// Calls the parameterless overload; no exception is caught here, unlike most handlers
        /// below.
        /// </summary>
        private void AddScriptList_click(object sender, RoutedEventArgs e)
        {
            OpenAddScripWindow();
        }


        private void OrderManagement_click(object sender, RoutedEventArgs e)
        {
            // Passes null as its only argument, and does not catch exceptions.
            DisplayOrderManagement(null);
        }

        private void StartAmiBroker_Click(object sender, RoutedEventArgs e)
        {
            // Gets the launcher's single shared instance through GetInstance before opening the
            // external program.
            AmiBrokerLauncher.GetInstance().OpenAmiBroker();
        }

        private void NewStgyMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Appends StgyMarketWatchIndex to a constant prefix, so the key changes with the
                // index; for example, index 3 yields the prefix followed by "3".
                string key = Constants.kNewStgyMarketWatch + StgyMarketWatchIndex;
                StrategyMarketWatchControl sg = NewStrategyMarketWatch(key, true);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void HomeAddScriptPanel()
        {
            try
            {
                // Uses the two-argument overload with both arguments null, which is a different
                // call from the parameterless one in AddScriptList_click.
                OpenAddScripWindow(null, null);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void HomeStgyMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selects rt in ribbonMain before opening the add-scrip panel.
                ribbonMain.SelectedItem = tabStrategy;
                HomeAddScriptPanel();
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        private void AddCombination_Click(object sender, RoutedEventArgs e)
        {
            // The constant passed here is the key used for the strategy add-scrip tool window.
            CreateStgyAddScripToolWindow(Constants.kAddStrategyScrip);
        }

        private void StrategySetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception from window creation is logged rather than rethrown.
                CreateStgySettingToolWindow(Constants.kSettings);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void StrategyMonitor_Click(object sender, RoutedEventArgs e)
        {
            DisplayStgyMonitor();
        }

        private void PortfolioGreekWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The watch opens when the advance option chain tab is not selected, or when the
                // user's module map holds an option chain entry set to true. ContainsKey runs
                // first, so the indexer never throws for a missing key. For example, if the tab is
                // selected and the entry is absent, the else branch runs.
                if (!tabAdvanceOptionChain.IsSelected || (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Enum_OptionChain) && UserInfo.DicModule[Constants.eAccessModule.Enum_OptionChain]))
                {
                    // Records that this watch was opened from the ribbon and not from a report.
                    PortFolioWatchfromReport = false;
                    string key = Constants.kPortFwatchTab + PortfwatchIndex;
                    // Keeps the created control in a field, so other members can reach the most
                    // recent portfolio watch.
                    portfwatchControl = CreateBlankPortFwatchWindow(key, true);
                }
                else
                {
                    // Shows an information box with only an OK button; the returned result is not
                    // used.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(eOYFeatureAccess.kFeatureAccessStatus, eOYFeatureAccess.kClient, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }




        private void SpanCalculator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateSpanCalculatorToolWindow(Constants.kSpanCalculator, null, false);

                // Setting -1 and then 0 makes the selection really change, so SelectionChanged
                // fires even if index 0 was already selected. Exchange-dependent state is then
                // rebuilt.
                TradeTigerClient.Reference.SpanCalculatorWindow.cmbExchange.SelectedIndex = -1;
                TradeTigerClient.Reference.SpanCalculatorWindow.cmbExchange.SelectedIndex = 0;
                // Runs after the exchange is set, so customer ID visibility reflects the newly
                // selected exchange.
                TradeTigerClient.Reference.SpanCalculatorWindow.SetCustomerIDVisibility();
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void GreeksSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateGreeksSettingsToolWindow(Constants.kGreeksSettings);
                // After the create call, this check picks the branch: an open window is shown with
                // OpenToolWindow, and otherwise the create method is called again.
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(Constants.kGreeksSettings))
                    OpenToolWindow(Constants.kGreeksSettings, true);
                else
                    CreateGreeksSettingsToolWindow(Constants.kGreeksSettings);

            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void SaveStgyScrip_Click(object sender, RoutedEventArgs e)
        {
            // Despite the handler's name, this opens the best-rate buy/sell view and saves nothing
            // itself.
            OpenBestRateBuySell();
        }
        #endregion Button Event
    }

}
