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
    /// <summary>
    /// Members of the main window through which the ribbon's Advance Option Chain button and the scanner's option chain
    /// (MainWindow.OpenAdvanceOptionChain) open the advance option chain.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Creates and docks a tool window for a chain control, or reuses the open window with the
        /// same key and swaps in the new content. Returns null if creation fails.
        /// </summary>
        public ToolWindow CreateAdvanceOptionChainToolWindow(AdvanceOptionChainControl AdvOptionChainControl, string toolWndKey)
        {
            try
            {
                ToolWindow advOptionChainToolWindow;
                if (!dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey))
                {
                    advOptionChainToolWindow = new ToolWindow();
                    advOptionChainToolWindow.Content = AdvOptionChainControl;
                    advOptionChainToolWindow.Key = toolWndKey;
                    advOptionChainToolWindow.SerializationKey = toolWndKey;
                    advOptionChainToolWindow.ContextMenuCommandID = 0;
                    advOptionChainToolWindow.Caption = toolWndKey;
                    advOptionChainToolWindow.ToolTip = toolWndKey;
                    advOptionChainToolWindow.MouseMove += ToolWndAdvOptionChain_MouseMove;
                    advOptionChainToolWindow.PreviewKeyDown += ToolWndAdvOptionChain_KeyDown;
                    dockSiteMain.ToolWindows.Add(advOptionChainToolWindow);
                    // The window is added to the dock site before Dock is called. Docking uses the
                    // window's Key, which is already set above.
                    advOptionChainToolWindow.Dock(tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                    advOptionChainToolWindow.Activate();
                }
                else
                {
                    advOptionChainToolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    advOptionChainToolWindow.Content = AdvOptionChainControl;
                }
                return advOptionChainToolWindow;
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
                return null;
            }
        }

        public AdvanceOptionChainControl CreateBlankAdvanceOptionChainWindow(string caption, bool isColumnVisibilitySet)
        {
            try
            {
                // The index is read for the key and then incremented, so the next chain gets a new
                // key. For example, an index of 3 gives kAdvOptionChainKey + "3" and leaves the
                // index at 4.
                string key = Constants.kAdvOptionChainKey + AdvOptionChainIndex;
                Constants.LastFocusedAdvanceOptionChain = key;
                AdvOptionChainIndex++;
                return CreateBlankAdvanceOptionChainWindow(key, caption, isColumnVisibilitySet, false);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        public AdvanceOptionChainControl CreateBlankAdvanceOptionChainWindow(string key, string caption, bool isColumnVisibilitySet, bool IsLayout)
        {
            try
            {
                AdvanceOptionChainControl advOptionChainControl = new AdvanceOptionChainControl();
                advOptionChainControl.OnAddInAdvanceOptionChain += AdvOptionChain_AddIn;
                advOptionChainControl.OnMultipleScripRemoved += AdvOptionChain_MultipleScripRemoved;
                advOptionChainControl.OnLoadAddscrip += AdvOptionChain_LoadAddScrip;
                advOptionChainControl.OnLoadScripShortCut += AdvOptionChain_LoadScripShortCut;
                advOptionChainControl.OnSendOrder += AdvOptionChain_SendOrder;
                advOptionChainControl.OnSingleScripAdded += AdvOptionChain_SingleScripAdded;
                advOptionChainControl.OnFillExchangeCombo += AdvOptionChain_FillExchangeCombo;
                advOptionChainControl.OnMnuClickSendSingleOrder += AdvOptionChain_MnuClickSendSingleOrder;
                advOptionChainControl.ToolWindowKey = key;
                advOptionChainControl.Caption = caption;
                Constants.LastFocusedAdvanceOptionChain = key;
                // The control is registered under its key before the tool window is created.
                // Dictionary.Add throws on a duplicate key, so each key must be unique.
                // AdvOptionChainIndex supplies that uniqueness.
                TradeTigerClient.Reference.FeedServerExchanges.DicAdvOptionChainCollection.Add(key, advOptionChainControl);
                // AdvOptionChain_Excahnge builds a fresh list on every call and returns null on
                // error. A null result here throws on Count and is caught below.
                if (AdvOptionChain_Excahnge().Count != 0)
                {
                    ArrayList exchangeList = AdvOptionChain_Excahnge();
                    advOptionChainControl.FillExchange(exchangeList);
                }
                // If window creation fails, CreateAdvanceOptionChainToolWindow returns null.
                // Setting the caption then throws, and null is returned even though the control
                // stays registered.
                ToolWindow advOptionChainToolWindow = CreateAdvanceOptionChainToolWindow(advOptionChainControl, key);
                advOptionChainToolWindow.Caption = caption;
                advOptionChainToolWindow.ToolTip = caption;
                return advOptionChainControl;
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        private void AdvOptionChain_SingleScripAdded(object sender, string exchange, string scripCode)
        {
            try
            {
                FeedServerExchanges feedServerExchanges = TradeTigerClient.Reference.FeedServerExchanges;
                List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>
                {
                    new MarketWatchItem { ExchangeCode = exchange, Exchange = exchange, ScripCode = scripCode }
                };
                // The chain takes the scrip's ticks (its underlying's future or cash price).
                feedServerExchanges.FeedExchangeOf(exchange).AddRemoveAdvanceOptionChainList(scripCode, ((AdvanceOptionChainControl)sender).ToolWindowKey, true);
                // Only the single scrip just added is subscribed, wrapped as a one-item list with
                // the exchange and scrip code given by the control.
                feedServerExchanges.SubscribeUnsubscribeScrip(marketWatchItems, true, Constants.TTModules.AdvanceOptionChain);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void AdvOptionChain_MnuClickSendSingleOrder(IOrder order)
        {
            try
            {
                // A single order from the chain's context menu is sent with default invocation and
                // no secondary argument.
                TradeTigerClient.Reference.PopulateOrder(order, null, OrderInvoke.Default, 0);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        public ArrayList AdvOptionChain_Excahnge()
        {
            try
            {
                // Only exchanges whose scrip master has loaded are offered. If neither RN nor NF
                // has scrips, the list is empty, and callers skip FillExchange in that case.
                ArrayList exchangeList = new ArrayList();
                if (TradeTigerClient.Reference.FeedServerExchanges.RNExchange.DicScripMaster.Count != 0)
                {
                    exchangeList.Add(Constants.kExchangeRN);
                }
                if (TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Count != 0)
                {
                    exchangeList.Add(Constants.kExchangeNF);
                }
                return exchangeList;
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
                return null;
            }
        }

        private void AdvOptionChain_FillExchangeCombo(ComboBox comboBox, string exchange)
        {
            try
            {
                // This handler ignores the combo box passed in. It fills whichever chain was
                // focused most recently, looked up through
                // Constants.LastFocusedAdvanceOptionChain, so that key must point at a registered
                // chain. Otherwise the dictionary indexer throws and the exception is only logged.
                // NC is handled here although AdvOptionChain_Excahnge never offers it.
                AdvanceOptionChainControl advOptionChainControl = TradeTigerClient.Reference.FeedServerExchanges.DicAdvOptionChainCollection[Constants.LastFocusedAdvanceOptionChain];
                if (exchange == Constants.kExchangeRN)
                {
                    advOptionChainControl.GetExchangeObject(TradeTigerClient.Reference.FeedServerExchanges.RNExchange.DicScripMaster);
                }
                else if (exchange == Constants.kExchangeNF)
                {
                    advOptionChainControl.GetExchangeObject(TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster);
                }
                else if (exchange == Constants.kExchangeNC)
                {
                    advOptionChainControl.GetExchangeObject(TradeTigerClient.Reference.FeedServerExchanges.NCExchange.DicScripMaster);
                }
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void AdvOptionChain_SendOrder(List<OrderInfo> orders, bool isBasket)
        {
            try
            {
                // The first order in the list is passed as the lead order. An empty list throws
                // ArgumentOutOfRangeException, which is logged and nothing is sent.
                TradeTigerClient.Reference.ShowBulkOrderWindow(orders[0], orders, isBasket, false, false, OrderInvoke.Default);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void AdvOptionChain_AddIn(AdvanceOptionChainControl advOptionChainControl, List<MarketWatchItem> marketWatchItems, string caption)
        {
            try
            {
                // Scrips are added to the chain before the caption changes. That way the window
                // title only reflects a chain that has already been populated.
                TradeTigerClient.Reference.FeedServerExchanges.AddRemoveScripsInAdvanceOptionChain(advOptionChainControl, marketWatchItems, true);
                // Tool window properties may only be set from the dispatcher thread. This handler
                // can be raised from a feed or worker thread, so the thread is checked first.
                if (Thread.CurrentThread == this.Dispatcher.Thread)
                {
                    if (dockSiteMain.ToolWindows.GetToolWindow(advOptionChainControl.ToolWindowKey) != null)
                    {
                        dockSiteMain.ToolWindows.GetToolWindow(advOptionChainControl.ToolWindowKey).Caption = caption;
                        dockSiteMain.ToolWindows.GetToolWindow(advOptionChainControl.ToolWindowKey).ToolTip = caption;
                    }
                }
                else
                {
                    // Marshals the caption update to the UI thread with BeginInvoke, so the caller
                    // does not wait for it. The scrips are already added to the chain before the
                    // caption changes.
                    DispatcherOperation operation = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (dockSiteMain.ToolWindows.GetToolWindow(advOptionChainControl.ToolWindowKey) != null)
                        {
                            dockSiteMain.ToolWindows.GetToolWindow(advOptionChainControl.ToolWindowKey).Caption = caption;
                            dockSiteMain.ToolWindows.GetToolWindow(advOptionChainControl.ToolWindowKey).ToolTip = caption;
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void AdvOptionChain_LoadScripShortCut(object sender)
        {
        }

        private void AdvOptionChain_MultipleScripRemoved(object sender, string exchange, List<MarketWatchItem> marketWatchItems)
        {
            try
            {
                List<MarketWatchItem> removedItems = new List<MarketWatchItem>();
                // Every removed item gets the exchange passed to the handler, whatever
                // ExchangeCode the incoming items carried.
                marketWatchItems.ForEach(item => removedItems.Add(new MarketWatchItem { ExchangeCode = exchange, ScripCode = item.ScripCode }));
                // An empty removal list makes no unsubscribe call.
                if (removedItems.Count > 0)
                {
                    // Unsubscribing is tagged with the AdvanceOptionChain module, and the result
                    // is not used.
                    List<MarketWatchItem> unsubscribedItems = TradeTigerClient.Reference.FeedServerExchanges.SubscribeUnsubscribeScrip(removedItems, false, Constants.TTModules.AdvanceOptionChain);
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void AdvOptionChain_LoadAddScrip(object sender)
        {
        }

        private void AdvanceOptionChain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The access check applies only while so is selected. In that case the client
                // needs the OptionChain module present and set to true, and otherwise sees an
                // access message. The same rule gates the portfolio greeks watch.
                if (!tabAdvanceOptionChain.IsSelected || (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Enum_OptionChain) && UserInfo.DicModule[Constants.eAccessModule.Enum_OptionChain]))
                {
                    string key = Constants.kNewAdvOptionChainItem + AdvOptionChainIndex;
                    AdvanceOptionChainControl AdvOptionControl = CreateBlankAdvanceOptionChainWindow(key, true);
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

        private void ToolWndAdvOptionChain_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // On Escape, only a floating active window is closed, so docked chain windows
                    // are kept. The active window is not null-checked on this branch.
                    if (dockSiteMain.ActiveWindow.State == ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Floating)
                    {
                        dockSiteMain.ActiveWindow.Close();
                    }
                }
                else if (dockSiteMain.ActiveWindow != null)
                {
                    if (dockSiteMain.ActiveWindow.State == ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Floating)
                    {
                        if (Keyboard.FocusedElement != null)
                        {
                            // Keys typed into a TextBox are not forwarded, so text entry is not
                            // taken as a shortcut.
                            if (Keyboard.FocusedElement.GetType() != typeof(TextBox))
                            {
                                ToolWindow_KeyUp(this, e);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void ToolWndAdvOptionChain_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement over the chain window resets the idle counter.
            Constants.CounterTerminalLock = 0;
        }
    }
}
