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
        public void CreateStgySettingToolWindow(string toolWndKey)
        {
            try
            {
                ToolWindow stgysettingToolWindow = null;
                if (TradeTigerClient.Reference.StgySettingWindow == null)
                {
                    TradeTigerClient.Reference.StgySettingWindow = new StrategySettingControl();
                    TradeTigerClient.Reference.StgySettingWindow.PreviewKeyDown += ToolWindow_KeyUp;
                    TradeTigerClient.Reference.StgySettingWindow.OnAddStgySetting += new StrategySettingControl.OnAddStgySettingHandler(TradeTigerClient.Reference.StgySettingWindow_OnAddStgySetting);
                    TradeTigerClient.Reference.StgySettingWindow.OnCloseStgySetting += new StrategySettingControl.OnCloseStgySettingHandler(TradeTigerClient.Reference.StgySettingWindow_OnCloseStgySetting);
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
                    TradeTigerClient.Reference.StgySettingWindow.SetCustomerList();
                }
                else
                {
                    stgysettingToolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    stgysettingToolWindow.Content = TradeTigerClient.Reference.StgySettingWindow;
                    stgysettingToolWindow.Focus();
                    TradeTigerClient.Reference.StgySettingWindow.SetCustomerList();
                }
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
    }
}
