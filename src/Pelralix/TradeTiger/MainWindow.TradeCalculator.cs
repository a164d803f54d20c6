using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TraderLibrary;
using Microsoft.Web.WebView2.Core;
using Application = System.Windows.Application;
using ProgressBar = System.Windows.Controls.ProgressBar;

using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Ticker;


namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        public void CreateTradeCalculatorToolWindow(string toolWndKey)
        {
            try
            {
                // The trade-calculator control is created once and then reused, while its title
                // always comes from APP_OPTION_CALCULATOR_TITLE.
                if (TradeTigerClient.Reference.UCTradeCalculator == null)
                    TradeTigerClient.Reference.InitializeTradeCalculator();

                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolTradeCalculator = new ToolWindow();
                    toolTradeCalculator.KeyUp += ToolWindow_KeyUp;
                    toolTradeCalculator.Content = TradeTigerClient.Reference.UCTradeCalculator;
                    toolTradeCalculator.CanClose = true;
                    toolTradeCalculator.CanDockInDocumentHost = true;
                    toolTradeCalculator.CanFloat = true;
                    toolTradeCalculator.CanDrag = true;
                    toolTradeCalculator.CanDockAsTabbedDocument = false;
                    toolTradeCalculator.CanDockInToolHosts = false;
                    toolTradeCalculator.CanAutoHide = true;
                    toolTradeCalculator.CanMove = true;
                    toolTradeCalculator.Key = toolWndKey;
                    toolTradeCalculator.Name = toolWndKey;
                    toolTradeCalculator.AreTabsVisible = false;
                    toolTradeCalculator.Title = Constants.APP_OPTION_CALCULATOR_TITLE;
                    dockSiteMain.ToolWindows.Add(toolTradeCalculator);
                    toolTradeCalculator.Dock(tabbedMdiContainer, Direction.Content);
                    // A new calculator panel is docked into the tabbed container before it is
                    // shown, and a reused panel keeps wherever it was last placed.
                    toolTradeCalculator.Show();
                }
                else
                {
                    toolTradeCalculator = dockSiteMain.ToolWindows[toolWndKey];
                    toolTradeCalculator.Title = Constants.APP_OPTION_CALCULATOR_TITLE;
                    toolTradeCalculator.Content = TradeTigerClient.Reference.UCTradeCalculator;

                    toolTradeCalculator.Show();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
    }
}
