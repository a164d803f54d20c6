/*
 * Creates the stock ideas research control once and routes its events into the client's shared
 * services. Market depth, order entry, charting and market watch requests from the control pass to
 * the client's common helpers. Each request is tagged with a module constant. Market depth and
 * charts also depend on the user's show settings. The control's UCStockIdeas field is shared by
 * all handlers, so InitializeStockIdeas must run before any of them can fire.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Research.Controls;
using TTMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Builds and wires the control only while the field is null, so repeated calls reuse the
        /// same instance and never subscribe the handlers a second time, which would make every
        /// event run its handler twice.
        /// </summary>
        internal void InitializeStockIdeas()
        {
            if (UCStockIdeas == null)
            {
                UCStockIdeas = new UCStockIdeas();
                UCStockIdeas.Loaded += new RoutedEventHandler(ResearchControl_Loaded);
                UCStockIdeas.OnAddScrip += new UCStockIdeas.OnAddScripHandler(StockIdeas_OnAddScrip);
                UCStockIdeas.OnAddScripAdvMktSummary += new UCStockIdeas.OnAddScripAdvMktSummaryHandler(StockIdeas_OnAddScripAdvMktSummary);
                UCStockIdeas.OnGraphView += new UCStockIdeas.OnGraphViewHandler(StockIdeas_OnGraphView);
                UCStockIdeas.OnMarketDepth += new UCStockIdeas.OnMarketDepthHandler(StockIdeas_OnMarketDepth);
                UCStockIdeas.OnStockInvestorOrderPlace += new UCStockIdeas.OnStockInvestorOrderPlaceHandler(StockIdeas_OnStockInvestorOrderPlace);
                UCStockIdeas.OnStockInvestorMarketDepath += new UCStockIdeas.OnStockInvestorMarketDepathHandler(StockIdeas_OnStockInvestorMarketDepth);
            }
        }

        /// <summary>
        /// Mirrors StockIdeas_OnMarketDepth, but tags the request with the StockInvestor module
        /// instead of Research; nothing happens when the best-five-bid display is turned off.
        /// </summary>
        private void StockIdeas_OnStockInvestorMarketDepth(object sender, OrderEventArgs e)
        {
            if (Global.UserSettings.Reference.ShowBest5Bid)
            {
                InvokeMarketDepth(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.StockInvestor);
            }
        }

        private void StockIdeas_OnStockInvestorOrderPlace(IOrder order)
        {
            PopulateOrder(order, null, OrderInvoke.None, 0);
        }

        private void StockIdeas_OnMarketDepth(object sender, OrderEventArgs e)
        {
            if (Global.UserSettings.Reference.ShowBest5Bid)
            {
                InvokeMarketDepth(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.Research);
            }
        }

        private void StockIdeas_OnGraphView(object sender, OrderEventArgs e)
        {
            bool openInNewWindow = false;
            // ModifierKeys must equal Control exactly, so only Ctrl alone opens a new window;
            // Ctrl+Shift yields a combined value that fails this test and reuses the existing
            // chart.
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
            {
                openInNewWindow = true;
            }
            else
            {
                openInNewWindow = false;
            }
            if (Global.UserSettings.Reference.ShowChart)
            {
                UCStockIdeas stockIdeas = sender as UCStockIdeas;
                string source = "";
                if (stockIdeas != null)
                {
                    source = "";
                }
                InvokeGraph(e.ExchangeName, e.ScripCode, openInNewWindow, false, false, false, source, null);
                // After the chart opens, the same exchange and scrip are passed to the graph link
                // communicator so linked views receive the change; this runs only when
                // exchange-based graph linking is enabled.
                if (Constants.isEnabledGraphLinkByExchange)
                {
                    GraphLink.Communicator.OnLinkValueChanged(new Pelralix.TradeTiger.MarketWatch.MarketDepthEventArgs(e.ExchangeName, e.ScripCode, false));
                }
            }
        }

        private void StockIdeas_OnAddScripAdvMktSummary(string action, List<MarketWatchItem> items)
        {
        }

        private void StockIdeas_OnAddScrip(string action, List<MarketWatchItem> items)
        {
            // A null action is ignored before the comparison below, so only the matched action
            // sends the items to the feed server under the Research module.
            if (action != null)
            {
                if (action == "")
                {
                    FeedServerExchanges.AddScrip(items, true, Constants.TTModules.Research);
                }
            }
        }

        /// <summary>
        /// Brings the ribbon tab that hosts a loaded research control into view, but only when that
        /// tab is visible, so loading into a hidden tab leaves the current selection alone.
        /// </summary>
        private void ResearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                UserControl control = sender as UserControl;
                if (control == null)
                {
                    return;
                }
                // Only controls whose direct parent is a RibbonTab are handled; any other host
                // returns without changing the ribbon.
                RibbonTab ribbonTab = control.Parent as RibbonTab;
                if (ribbonTab == null)
                {
                    return;
                }
                if (ribbonTab.Visibility == Visibility.Visible)
                {
                    MainWindow.Reference.ribbonMain.SelectedItem = control.Parent;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure here does not propagate out
                // of the Loaded event.
                TTLogger.Instance.LogException(ex);
            }
        }
    }
}
