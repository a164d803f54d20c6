using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of the main window moved unchanged out of MainWindow.35.xaml.cs (which stays out of the build) because
    /// the market watch context menu's helper (MainWindow.ModuleCommunication.cs) opens the mutual fund watch through them.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Tool windows are looked up by key. If one already exists, only its content is replaced;
        /// its title, tooltip and dock position are kept. A new window is docked into tabbedMdiContainer as
        /// content and activated.
        /// </summary>
        private void CreateMFMarketWatchWindow(MFMarketWatchControl mfMarketWatch, string key, string caption)
        {
            try
            {
                Constants.LastFocusedMFMarketWatch = key;
                ToolWindow toolWndMFMarketWatch = null;
                if (mfMarketWatch == null)
                {
                    mfMarketWatch = new MFMarketWatchControl();
                }
                if (!dockSiteMain.ToolWindows.Contains(key))
                {
                    toolWndMFMarketWatch = new ToolWindow();
                    toolWndMFMarketWatch.Title = key;
                    toolWndMFMarketWatch.CanClose = true;
                    toolWndMFMarketWatch.Name = key;
                    toolWndMFMarketWatch.TabIndex = 0;
                    toolWndMFMarketWatch.ToolTip = caption;
                    toolWndMFMarketWatch.Content = mfMarketWatch;
                    toolWndMFMarketWatch.GotFocus += new RoutedEventHandler(ToolWndMarketWatch_GotFocus);
                    dockSiteMain.ToolWindows.Add(toolWndMFMarketWatch);
                    toolWndMFMarketWatch.Dock(tabbedMdiContainer, Direction.Content);
                    toolWndMFMarketWatch.Activate();
                }
                else
                {
                    toolWndMFMarketWatch = dockSiteMain.ToolWindows[key];
                    toolWndMFMarketWatch.Content = mfMarketWatch;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(ex);
            }
        }
    }
}
