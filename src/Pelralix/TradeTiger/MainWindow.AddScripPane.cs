using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Printing;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using NSpring.Logging;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The add-scrip pane and the open-window test of the main window: the market watch ribbon opens the pane and asks
    /// whether an indices window is open.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the add-instrument pane for the market watch, keyed by toolWndKey. A single shared
        /// AddScrip control is created on first use and reused for every window that has this key.
        /// </summary>
        public void CreateAddScripToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false)
        {
            try
            {
                ToolWindow toolWin = null;
                if (TradeTigerClient.Reference.AddScripWindow == null)
                {
                    TradeTigerClient.Reference.AddScripWindow = new Pelralix.TradeTiger.AddScrip.AddScripControl();
                    // The key handler is attached only when the control is created, so reusing the
                    // control never adds a second subscription.
                    TradeTigerClient.Reference.AddScripWindow.PreviewKeyDown += ToolWindow_KeyUp;
                    TradeTigerClient.Reference.AddScripWindow.OnAddScrip += new Pelralix.TradeTiger.AddScrip.AddScripControl.OnAddScripHandler(TradeTigerClient.Reference.AddScripControl_OnAddScrip);
                }

                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolWin = new ToolWindow();
                    toolWin.PreviewKeyDown += ToolWindow_KeyUp;
                    // The window starts collapsed and becomes visible through ActivateForm after
                    // it is added and sized.
                    toolWin.Visibility = Visibility.Collapsed;
                    toolWin.Content = TradeTigerClient.Reference.AddScripWindow;
                    toolWin.AllowClose = (true);
                    toolWin.AllowMaximize = (false);
                    toolWin.AllowMinimize = (false);
                    toolWin.IsHeaderVisible = (false);
                    toolWin.CanStayOpen = (false);
                    toolWin.IsTransparentBackgroundEnabled = (false);
                    toolWin.IsAutoHideable = false;
                    // AllowClose was set true above and is overridden here, so the pane can be
                    // hidden but not closed.
                    toolWin.AllowClose = (false);
                    toolWin.AllowCompact = false;
                    toolWin.AllowHide = (true);

                    toolWin.Key = toolWndKey;
                    toolWin.ToolTipSource = toolWndKey;
                    toolWin.State = DockingWindowState.Docked;
                    toolWin.Title = "Add Scrip";
                    dockSiteMain.ToolWindows.Add(toolWin);
                    // The window is centred as roughly 140 px left and 160 px up from the screen
                    // centre. On a 1920×1080 screen it is placed at (820, 380) with a size of
                    // 430×340.
                    ResizeControlToFitMargins(toolWin, new Point((SystemParameters.PrimaryScreenWidth / 2) - 140, (SystemParameters.PrimaryScreenHeight / 2) - 160), new Size(430, 340));
                    var isActive = ActivateForm(toolWin);
                }
                else
                {
                    // An existing window gets the shared control back as its content, since the
                    // same control may currently be hosted by another window.
                    ToolWindow currentToolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    currentToolWindow.Content = TradeTigerClient.Reference.AddScripWindow;
                    var isActive = ActivateForm(currentToolWindow);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Log("CreateAddScripToolWindow", ex);

            }
        }

        /// <summary>
        /// Returns true only when a window with this key exists and is visible. A missing key or
        /// any lookup error returns false.
        /// </summary>
        public bool IsToolWindowOpen(string toolWnd)
        {
            try
            {
                if (dockSiteMain.ToolWindows.Contains(toolWnd))
                {
                    {
                        ToolWindow currentToolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWnd);
                        if (currentToolWindow.IsVisible)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log("IsToolWindowOpen : " + ex.Message + FeedStructures.Constants.LogSeparator + ex.StackTrace);
            }
            return false;
        }
    }
}
