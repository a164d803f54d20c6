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
    public partial class MainWindow
    {
        public void CreateStgyAddScripToolWindow(string toolWndKey)
        {
            try
            {

                ToolWindow stgyAddscripToolWindow = null;
                // The add-strategy-scrip control is created once and kept on the client.
                // Reopening the window reuses it, so its state carries over.
                if (TradeTigerClient.Reference.AddStgyScripWindow == null)
                {
                    TradeTigerClient.Reference.AddStgyScripWindow = new AddStgyScripControl();
                    TradeTigerClient.Reference.AddStgyScripWindow.PreviewKeyDown += ToolWindow_KeyUp;
                }
                if (!dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey))
                {
                    stgyAddscripToolWindow = new ToolWindow();

                    stgyAddscripToolWindow.PreviewKeyDown += ToolWindow_KeyUp;
                    // The window starts collapsed. Float below shows it as a fixed dialog that
                    // cannot be docked, dragged or attached. CanAttach is set twice, and the later
                    // false value is the one that applies.
                    stgyAddscripToolWindow.Visibility = Visibility.Collapsed;
                    stgyAddscripToolWindow.Content = TradeTigerClient.Reference.AddStgyScripWindow;
                    stgyAddscripToolWindow.CanAttach = true;
                    stgyAddscripToolWindow.CanAutoHide = false;
                    stgyAddscripToolWindow.CanBecomeDocument = false;
                    stgyAddscripToolWindow.CanDockBottom = false;
                    stgyAddscripToolWindow.CanDockLeft = false;
                    stgyAddscripToolWindow.CanDockRight = false;
                    stgyAddscripToolWindow.CanDockTop = false;
                    stgyAddscripToolWindow.CanAttach = false;
                    stgyAddscripToolWindow.CanDrag = false;
                    stgyAddscripToolWindow.CanClose = true;
                    stgyAddscripToolWindow.Key = toolWndKey;
                    stgyAddscripToolWindow.SerializationKey = toolWndKey;
                    stgyAddscripToolWindow.ContextMenuCommandID = 0;

                    stgyAddscripToolWindow.Caption = Constants.kAddStrategyScrip;

                    dockSiteMain.ToolWindows.Add(stgyAddscripToolWindow);
                    // Floats the window near the screen centre. For example, on a 1920x1080 screen
                    // the top-left corner lands at (820, 380).
                    stgyAddscripToolWindow.Float(new Point(SystemParameters.PrimaryScreenWidth / 2d - 140d, SystemParameters.PrimaryScreenHeight / 2d - 160d), new Size(300d, 230d));
                    stgyAddscripToolWindow.Focus();
                }
                else
                {
                    stgyAddscripToolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    stgyAddscripToolWindow.Content = TradeTigerClient.Reference.AddStgyScripWindow;
                    stgyAddscripToolWindow.Focus();
                }
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
