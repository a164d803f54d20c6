using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;
using System.Runtime.Versioning;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using Pelralix.TradeTiger.TS.Equity;
using A;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The stock board's tool window (the stock view's list panel): the
    /// client's obfuscated XC, which makes the board before the pane shows it, is its InitSetViewDashBoard.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the stock view dashboard under toolWndKey, or reuses the open panel with that key.
        /// </summary>
        public void CreateStockViewToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                CHU.A().InitSetViewDashBoard();
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    kn = new ToolWindow();

                    kn.KeyUp += ToolWindow_KeyUp;
                    kn.Content = CHU.A().UcStockViewDashBoard;
                    kn.CanClose = true;
                    kn.AllowHide = true;
                    kn.AllowFloat = true;
                    kn.AllowDock = true;
                    kn.AllowMaximize = false;
                    kn.CanAutoHide = false;
                    kn.CanPin = true;
                    kn.AllowMinimize = true;
                    kn.Key = toolWndKey;
                    kn.Tag = toolWndKey;
                    kn.ConsistentDimensionToken = 0;
                    // This panel has no title bar, so AddLearnIconInHeader has no header to add a
                    // button to for it.
                    kn.HasTitleBar = false;
                    dockSiteMain.ToolWindows.Add(kn);
                    kn.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    kn = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    kn.Content = CHU.A().UcStockViewDashBoard;
                }
                // The title is overwritten with the key on both paths.
                kn.Title = toolWndKey;
                // Initialization runs only on the first call; UpdateUI runs on every open or
                // reuse.
                CHU.A().UcStockViewDashBoard.InitializeIfFirstTime();
                CHU.A().UcStockViewDashBoard.UpdateUI();
                // Usage is logged with report type StockView.
                UATResearch_Open data = new UATResearch_Open(3);
                data.LayoutName = layoutName;
                data.ReportType = TTModules.StockView;
                UATLogger.Log(data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("CreateStockView/CreateToolWindow", ex);
            }
        }
    }
}
