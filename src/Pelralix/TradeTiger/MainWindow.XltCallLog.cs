/*
 * Opens ribbon-driven windows and tool windows from the main window, and handles the close events
 * that reset the fields holding them. Most click handlers pass a window key from
 * LcDasCollection.Controls.WindowKeys to a layout or client-info helper. The XLT call log window
 * is built on the dispatcher and kept in kt until it closes. Closing it runs WndXltCallLog_Closed,
 * which clears kt so the next call builds a new one. CreateOptionSheetToolWindow uses
 * UCOptionChain.IsIntegratedInTT to choose between the option chain and option sheet controls. It
 * creates or reuses a docked tool window keyed by toolWndKey, then adds the chosen control's
 * scrips to the market watch.
 */
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using FeedStructures;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MarketDepth;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Constants = Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        //Aggregate Open Interst
        private void rbAggregateOI_Click(object sender, RoutedEventArgs e)
        {
            // Exceptions are logged and not rethrown, so a failure while opening the window does
            // not reach the ribbon click.
            try
            {
                // The AggregateOI key is tagged before ShowClientInfo is called with the same key,
                // so both calls refer to one window.
                AddTagsForUATGA(LcDasCollection.Controls.WindowKeys.AggregateOI);
                bool budress = ShowClientInfo(this, LcDasCollection.Controls.WindowKeys.AggregateOI, true);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(rbAggregateOI_Click) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }


        /// <summary>
        /// Wired as the KeyDown handler of the window created in CreateXltCallLogWindow. Closing it
        /// raises Closed, which runs WndXltCallLog_Closed and sets kt back to null.
        /// </summary>
        public void HandleCallLogEsc(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.kt.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures here go to the trace warning log, not the error log used by the click
                // handlers.
                GeneralEvents.Reference.WriteTraceWarning(nameof(MainWindow) + Constants.underscore + nameof(HandleCallLogEsc) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }
        public void CreateXltCallLogWindow(string toolWndKey, List<Pelralix.TradeTiger.Ignite.ViewModel.XltCallLogs> lstData)
        {
            // BeginInvoke queues the setup on the current thread's dispatcher and returns at once,
            // so the window is built after the caller's current work finishes.
            DispatcherOperation dummyObject = Dispatcher.FromThread(System.Threading.Thread.CurrentThread).BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The null check builds the window only once while it is open. Repeated calls
                // before it closes change nothing.
                if (this.kt == null)
                {
                    this.kt = new DevExpress.Xpf.Core.DXWindow();
                    // Setting Owner keeps the window above the main window and closes it along
                    // with the main window.
                    this.kt.Owner = this;
                    this.kt.SizeToContent = SizeToContent.WidthAndHeight;
                    this.kt.WindowStyle = WindowStyle.ToolWindow;
                    this.kt.ShowIcon = false;
                    this.kt.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // Both handlers are attached only when the window is created, so each instance
                    // gets exactly one subscription of each.
                    this.kt.KeyDown += new KeyEventHandler(HandleCallLogEsc);
                    this.kt.Closed += new EventHandler(WndXltCallLog_Closed);
                }
            }));
        }
        private void WndXltCallLog_Closed(object sender, EventArgs e)
        {
            // A closed WPF window cannot be shown again, so clearing kt makes the next
            // CreateXltCallLogWindow call build a new one.
            kt = null;
        }

        private void ToolwndXltCallGenerate_Closed(object sender, EventArgs e)
        {
            // Same reset as WndXltCallLog_Closed, applied to ku.
            this.ku = null;
        }

        private void ToolwndIgniteOddEnhancer_Closed(object sender, EventArgs e)  //Ignite Odd Enhancer Editor
        {
            // Same reset pattern, applied to kv.
            this.kv = null;
        }
        //Ignite calls Watch
        //Ignite calls performance
        //XLT calls watch
        private void ToolsXLTCallsWatch_Click(object sender, RoutedEventArgs e)
        {
            // The two XLT handlers pass the same XLTCalls access module. They differ only in which
            // helper they call and which window key they pass.
            ToolsavedLayoutSelection(this, LcDasCollection.Controls.WindowKeys.XltCallsWatch, Constants.eAccessModule.XLTCalls, "");
        }

        //XLT calls performance
        private void ToolsXLTCallPerformance_Click(object sender, RoutedEventArgs e)
        {
            ToolsavedPerformanceLayoutSelection(this, LcDasCollection.Controls.WindowKeys.XltCallPerformance, Constants.eAccessModule.XLTCalls, "");
        }

        //TradeHunter Tradeing Idea
        private void ToolsTradeHunterTradingIdea_Click(object sender, RoutedEventArgs e)
        {
            // The TradeHunter helpers take only the window key and an empty string, with no owner
            // window or access module.
            th_ToolsavedLayoutSelection(LcDasCollection.Controls.WindowKeys.TradeHunterTradingIdea, "");
        }

        //TradeHunter performance
        private void ToolsTradeHunterPerformance_Click(object sender, RoutedEventArgs e)
        {
            th_ToolsavedPerformanceLayoutSelection(LcDasCollection.Controls.WindowKeys.TradeHunterPerformance, "");
        }

        public void CreateOptionSheetToolWindow(string toolWndKey, OptionChainInfo optChainInfo, Pelralix.TradeTiger.DataModel.Tick tick= null)
        {
            try
            {
                // One title is built here and used on both the create path and the reuse path. For
                // example, it becomes " : " followed by the text of optChainInfo.
                string titleOS = " : " + optChainInfo.ToString();
                // Each later IsIntegratedInTT branch must pick the same side as this one, so that
                // the headers, the content and the scrip-adding call all apply to the same
                // control.
                if (UCOptionChain.IsIntegratedInTT)
                {
                    Pelralix.TradeTiger.Global.Constants.optionChainVM.GetOptionChainHeaders(optChainInfo);
                }
                else 
                {
                    Pelralix.TradeTiger.Global.Constants.optionChainVM.GetOptionSheetHeaders(optChainInfo);
                }

                // Market data is requested only in option sheet mode when a tick is supplied. The
                // request is a single-item list with the subscribe flag set to true.
                if (tick != null && !UCOptionChain.IsIntegratedInTT)
               {
                   FeedServerExchanges FsExh = TradeTigerClient.Reference.FeedServerExchanges;

                   MarketWatchItem mrk = new MarketWatchItem();
                   mrk.Exchange = optChainInfo.Exchange;
                   // ExchangeCode holds the string form of the same Exchange value set on the line
                   // above.
                   mrk.ExchangeCode = optChainInfo.Exchange.ToString();
                   mrk.Token = tick.Token;
                   mrk.ScripCode = tick.ScripCode;

                   bool resp = FsExh.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { mrk }, true, Pelralix.TradeTiger.Global.Constants.TTModules.DefaultView).Count > 0;//Adding for Mkt data request when called opt chain from other windows.
               }

                // toolWndKey serves as the lookup key and is also stored in Name and Tag. Because
                // of Name, the key must be a valid WPF element name.
                if (!this.dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    this.kg = new ToolWindow();
                    // The KeyUp handler is attached only when the window is created, so reusing
                    // the window does not stack duplicate handlers.
                    this.kg.KeyUp += new KeyEventHandler(ToolWindow_KeyUp);

                    if (UCOptionChain.IsIntegratedInTT)
                    {
                        kg.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UCOptionChainCntrl;
                    }
                    else
                    {
                        kg.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UcOptionSheet;
                    }
                    this.kg.CanClose = true;
                    this.kg.CanFloat = true;
                    this.kg.CanAutoHide = true;
                    this.kg.CanDockAsTabbedDocument = true;
                    this.kg.CanDockAsToolWindow = true;
                    this.kg.CanDockAsMdiDocument = false;
                    this.kg.CanTogglePinState = true;
                    this.kg.CanHide = true;
                    this.kg.Name = toolWndKey;
                    this.kg.Tag = toolWndKey;
                    this.kg.TabIndex = 0;
                    this.kg.Title = titleOS;
                    this.dockSiteMain.ToolWindows.Add(this.kg);
                    // Docking into tabbedMdiContainer as Content places the window as a tab in the main document
                    // area rather than as a side pane.
                    this.kg.Dock(this.tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    // An existing window keeps its docking settings. Only its title and content
                    // are replaced.
                    this.kg = this.dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    this.kg.Title = titleOS;
                    if (UCOptionChain.IsIntegratedInTT)
                    {
                        kg.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UCOptionChainCntrl;
                    }
                    else
                    {
                        kg.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UcOptionSheet;
                    }
                }
                this.kg.Focus();

                // Invoke at Background priority waits until pending work of higher priority on
                // this dispatcher, such as layout and rendering, has run. Only then do the scrips
                // get added.
                object dummyObject = this.Dispatcher.Invoke(DispatcherPriority.Background, ji);
                if (Pelralix.TradeTiger.OptionChain.UCOptionChain.IsIntegratedInTT)
                {
                    // Scrips are added only after the window is docked and focused.
                    Pelralix.TradeTiger.Global.Constants.optionChainVM.UCOptionChainCntrl.AddOptionChain_UIScriptsToMarketWatch(optChainInfo);
                }
                else
                {
                    Pelralix.TradeTiger.Global.Constants.optionChainVM.UcOptionSheet.AddOptionSheet_UIScriptsToMarketWatch(optChainInfo);
                }
             }
            catch (Exception ex)
            {
                // Every step, including the market data request, shares this one handler, so an
                // exception can leave the window partly set up.
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateOptionSheetToolWindow) + " : Error: ", ex);
            }
        }
    }
}
