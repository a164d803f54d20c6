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

        private void AddScriptList_click(object sender, RoutedEventArgs e)
        {
            OpenAddScripWindow();
        }


        private void OrderManagement_click(object sender, RoutedEventArgs e)
        {
            DisplayOrderManagement(null);
        }

        private void StartAmiBroker_Click(object sender, RoutedEventArgs e)
        {
            AmiBrokerLauncher.GetInstance().OpenAmiBroker();
        }

        private void NewStgyMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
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
                OpenAddScripWindow(null, null);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        public void CreateStgySettingToolWindow(string toolWndKey)
        {
            try
            {
                ToolWindow stgysettingToolWindow = null;
                if (TradeTigerClient.Reference.StgySettingWindow == null)
                {
                    TradeTigerClient.Reference.StgySettingWindow = new StrategySettingControl();
                    TradeTigerClient.Reference.StgySettingWindow.PreviewKeyDown += ToolWindow_KeyUp;
                }
                if (!dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey))
                {
                    stgysettingToolWindow = new ToolWindow();

                    stgysettingToolWindow.PreviewKeyDown += ToolWindow_KeyUp;
                    stgysettingToolWindow.Visibility = Visibility.Collapsed;
                    stgysettingToolWindow.Content = TradeTigerClient.Reference.StgySettingWindow;
                    stgysettingToolWindow.CanAttach = true;
                    stgysettingToolWindow.CanAutoHide = false;
                    stgysettingToolWindow.CanBecomeDocument = false;
                    stgysettingToolWindow.CanDockBottom = false;
                    stgysettingToolWindow.CanDockLeft = false;
                    stgysettingToolWindow.CanDockRight = false;
                    stgysettingToolWindow.CanDockTop = false;
                    stgysettingToolWindow.CanAttach = false;
                    stgysettingToolWindow.CanDrag = false;
                    stgysettingToolWindow.CanClose = true;
                    stgysettingToolWindow.Key = toolWndKey;
                    stgysettingToolWindow.SerializationKey = toolWndKey;
                    stgysettingToolWindow.ContextMenuCommandID = 0;
                    stgysettingToolWindow.Caption = Constants.kSettings;
                    dockSiteMain.ToolWindows.Add(stgysettingToolWindow);
                    stgysettingToolWindow.Float(new Point(SystemParameters.PrimaryScreenWidth / 2d - 140d, SystemParameters.PrimaryScreenHeight / 2d - 160d), new Size(730d, 600d));
                    stgysettingToolWindow.Focus();
                    // Menus are rebuilt every time the window is shown, whether it was just
                    // created or already open.
                    TradeTigerClient.Reference.StgySettingWindow.CreateMenus();
                }
                else
                {
                    stgysettingToolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    stgysettingToolWindow.Content = TradeTigerClient.Reference.StgySettingWindow;
                    stgysettingToolWindow.Focus();
                    TradeTigerClient.Reference.StgySettingWindow.CreateMenus();
                }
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
            DisplayCombinationControl();
        }

        private void StrategySetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DisplayStrategySettingControl();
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
                if (!tabAdvanceOptionChain.IsSelected || (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Enum_OptionChain) && UserInfo.DicModule[Constants.eAccessModule.Enum_OptionChain]))
                {
                    // Marks the portfolio watch as opened from the ribbon rather than from a
                    // report.
                    PortFolioWatchfromReport = false;
                    string key = Constants.kPortFwatchTab + PortfwatchIndex;
                    portfwatchControl = CreateBlankPortFwatchWindow(key, true);
                }
                else
                {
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
                SpanCalcFunctionality(Constants.kSpanCalculator, null, false);

                // Setting the index to -1 and then 0 forces a selection change even when 0 was
                // already selected, so the exchange-dependent view is refreshed.
                TradeTigerClient.Reference.spanControl.cmbExchange.SelectedIndex = -1;
                TradeTigerClient.Reference.spanControl.cmbExchange.SelectedIndex = 0;
                TradeTigerClient.Reference.spanControl.UpdateSpanCalculatorVisiblity();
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
                // The greeks window is created first. If it is then open, it is shown through
                // OpenToolWindow; otherwise creation is tried once more.
                CascadeToolWindowCreation(Constants.kGreeksSettings);
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(Constants.kGreeksSettings))
                    OpenToolWindow(Constants.kGreeksSettings, true);
                else
                    CascadeToolWindowCreation(Constants.kGreeksSettings);

            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        public void CreateGreeksSettingsToolWindow(string toolWndKey)
        {
            try
            {
                ToolWindow greeksSettingsToolWindow = null;
                // The greeks settings control is created once, and its close handler is attached
                // only at that time, so the handler is never attached twice.
                if (TradeTigerClient.Reference.greeksSettings == null)
                {
                    TradeTigerClient.Reference.greeksSettings = new GreeksSettings();
                    TradeTigerClient.Reference.greeksSettings.OnCloseAction += GreeksSettingControlOnCloseAction;
                }
                if (!dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey))
                {
                    greeksSettingsToolWindow = new ToolWindow();
                    greeksSettingsToolWindow.Visibility = Visibility.Collapsed;
                    greeksSettingsToolWindow.Content = TradeTigerClient.Reference.greeksSettings;
                    greeksSettingsToolWindow.CanAttach = true;
                    greeksSettingsToolWindow.CanAutoHide = false;
                    greeksSettingsToolWindow.CanBecomeDocument = false;
                    greeksSettingsToolWindow.CanDockBottom = false;
                    greeksSettingsToolWindow.CanDockLeft = false;
                    greeksSettingsToolWindow.CanDockRight = false;
                    greeksSettingsToolWindow.CanDockTop = false;
                    greeksSettingsToolWindow.CanAttach = false;
                    greeksSettingsToolWindow.CanDrag = false;
                    greeksSettingsToolWindow.CanClose = true;
                    greeksSettingsToolWindow.Key = toolWndKey;
                    greeksSettingsToolWindow.SerializationKey = toolWndKey;
                    greeksSettingsToolWindow.ContextMenuCommandID = 0;
                    greeksSettingsToolWindow.Caption = Constants.kGreeksSettings;
                    dockSiteMain.ToolWindows.Add(greeksSettingsToolWindow);
                    greeksSettingsToolWindow.Float(new Point(SystemParameters.PrimaryScreenWidth / 2d - 140d, SystemParameters.PrimaryScreenHeight / 2d - 160d), new Size(500d, 200d));
                    greeksSettingsToolWindow.Focus();
                }
                else
                {
                    greeksSettingsToolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    greeksSettingsToolWindow.Content = TradeTigerClient.Reference.greeksSettings;
                    greeksSettingsToolWindow.Focus();
                }
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);

            }
        }
        private void GreeksSettingControlOnCloseAction()
        {
            try
            {
                // Closing from inside the control hides the window through OpenToolWindow with
                // false.
                OpenToolWindow(Constants.kGreeksSettings, false);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void SaveStgyScrip_Click(object sender, RoutedEventArgs e)
        {
            OpenBestRateBuySell();
        }
        #endregion Button Event
    }

}
