#region Using Directives

using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

#endregion Using Directives

#pragma warning disable 1591, 7281

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public void ToolSheruAmiMonitorr_GotFocus(object sender, System.EventArgs e)
        {
            ToolWindow tool = sender as ToolWindow;

            if (tool != null)
            {
                SheruAmiMonitorScreenIsActive(tool);
            }
        }

        /// <summary>
        /// Builds the hidden colour-picker host on the UI thread and logs the chart opening as user
        /// activity. It returns null in every path, both on success and on error.
        /// </summary>
        public GraphContainer CreateGraphToolWindow(object sender, string exCode, string scripCode, string toolWndKey, bool IsViaShortCut = false, string invokfrom = null)
        {
            #region Variable

            GraphContainer gc = null;

            #endregion Variable

            try
            {
                gc = null;
                ColorPickerControl cpCtrlForeColor = null;
                ColorPickerControl cpCtrlBackColor = null;

                // Invoke blocks until the UI thread has built these controls, because they must be
                // created on the dispatcher thread.
                this.Dispatcher.Invoke(() =>
                {
                    #region UC

                    xInvisibleUC = new InvisibleUC();
                    xvisiblityGrid = new System.Windows.Controls.Grid();
                    xvisiblityGrid.Visibility = System.Windows.Visibility.Collapsed;
                    xInvisibleUC.Content = xvisiblityGrid;
                    xvisiblityGrid.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                    xvisiblityGrid.Width = 715;

                    xvisiblityGrid.Height = 475;
                    #region Color Picker

                    cpCtrlForeColor = new ColorPickerControl();
                    cpCtrlForeColor.Color = Colors.White;
                    cpCtrlForeColor.Initialize();
                    cpCtrlForeColor.SelectedIndex = 17;

                    cpCtrlBackColor = new ColorPickerControl();
                    cpCtrlBackColor.Color = Colors.Black;
                    cpCtrlBackColor.Initialize();
                    cpCtrlBackColor.SelectedIndex = 18;
                    #endregion Color Picker
                    ((Grid)xInvisibleUC.Content).Children.Add(cpCtrlBackColor);
                    ((Grid)xInvisibleUC.Content).Children.Add(cpCtrlForeColor);

                    #endregion UC
                });

                string scriptName;
                // A scrip that cannot be found is logged with an empty name rather than failing
                // the call.
                if(ScripManager.GetScripByCode(exCode, scripCode) == null)
                {
                    scriptName = "";
                }
                else
                {
                    scriptName = ScripManager.GetDisplayName((ScripMaster)ScripManager.GetScripByCode(exCode, scripCode));
                }
                // A failure while logging the activity is recorded but does not stop the method.
                try
                {
                    Pelralix.TradeTiger.Global.UserActivity.UATChartOpen log = new Pelralix.TradeTiger.Global.UserActivity.UATChartOpen()
                    {
                        Exchange = exCode,
                        ScripName = scriptName,
                        IsShortCutUse = IsViaShortCut,
                        ChartInvokFrom=invokfrom
                    };

                    log.UpdateCommonDetails();
                    GeneralEvents.Reference.LogUserActivity(this, log.ToString());
                }
                catch(Exception ee)
                {
                    Logger.Logger.LogError(AppResourceReader.GetErrorMessage((long)156914) + ee.ToString());
                }

                return gc;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(AppResourceReader.GetErrorMessage((long)156927), ex);
                return null;
            }
        }

        /// <summary>
        /// Records the title of the clicked chart's tool window and makes that chart the last
        /// focused one.
        /// </summary>
        private void GraphWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                GraphContainer graphWindowContainer = sender as GraphContainer;
                if (graphWindowContainer == null)
                {
                    return;
                }

                ToolWindow currentToolWindow = graphWindowContainer.ParentDockSiteWindow as ToolWindow;
                if (currentToolWindow != null)
                    Constants.RecentlyOpenedGraph = currentToolWindow.Title;

                //LastFocusChart
                try
                {
                    // The indexer throws when the title is not a key in the collection. That is
                    // caught here, and LastFocusChart keeps its previous value.
                    TradeTigerClient.Reference.LastFocusChart = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                }
                catch(Exception ex)
                {
                    Logger.Logger.LogError(AppResourceReader.GetErrorMessage((long)157119) + ex);
                }
            }
            catch (Exception ex0)
            {
                Logger.Logger.LogError(AppResourceReader.GetErrorMessage((long)157138) + ex0);
            }
        }

        /// <summary>
        /// Does nothing when no hotkeys are registered for the recently opened chart.
        /// </summary>
        private void chartBaseControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (ScripManager.CountHotkeyDict(Constants.RecentlyOpenedGraph) == 0)
                return;
            try
            {
                Constants.ActionName actionToPerform = Constants.ActionName.NoAction;
                // Alt combinations arrive as Key.System with the real key in SystemKey, so the
                // lookup uses SystemKey only when it carries a real key; otherwise the plain Key
                // is used.
                if (e.SystemKey == Key.System || e.SystemKey == Key.None)
                {
                    actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                        e.KeyboardDevice.Modifiers, e.Key, Constants.TTModules.Chart);
                }
                else
                {
                    actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                        e.KeyboardDevice.Modifiers, e.SystemKey, Constants.TTModules.Chart);
                }

                // This flag is set from the first lookup, before the OemPlus, OemMinus and numpad
                // remapping below can change actionToPerform.
                if (actionToPerform == Constants.ActionName.CloseChart)
                {
                    Constants.isExitGraph = true;
                }
                else
                {
                    Constants.isExitGraph = false;
                }

                // The main-keyboard plus key is looked up as the numpad Add key. The result is
                // kept only if it is one of the two scroll-right actions; any other mapping is
                // dropped.
                if (e.Key == Key.OemPlus)
                {
                    actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                         e.KeyboardDevice.Modifiers, Key.Add, Constants.TTModules.Chart);
                    if (actionToPerform != Constants.ActionName.ScrollToRightByOneCandle && actionToPerform != Constants.ActionName.ScrollToRightByOneScreen)
                        actionToPerform = Constants.ActionName.NoAction;
                }
                else if (e.Key == Key.OemMinus)
                {
                    // The main-keyboard minus key is looked up as Subtract, with the same filter:
                    // only the two scroll-right actions survive.
                    actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                         e.KeyboardDevice.Modifiers, Key.Subtract, Constants.TTModules.Chart);
                    if (actionToPerform != Constants.ActionName.ScrollToRightByOneCandle && actionToPerform != Constants.ActionName.ScrollToRightByOneScreen)
                        actionToPerform = Constants.ActionName.NoAction;
                }
                else if (e.Key == Key.NumPad5 || e.Key == Key.Clear)
                {
                    actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                          e.KeyboardDevice.Modifiers, Key.D5, Constants.TTModules.Chart);
                    if (actionToPerform != Constants.ActionName.ChartCenterScroll)
                        actionToPerform = Constants.ActionName.NoAction;
                }
                else if (e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad4 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                {
                    Key k = keyConvert(e.Key);
                    actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                          e.KeyboardDevice.Modifiers, k, Constants.TTModules.Chart);
                }
                else if (actionToPerform == Constants.ActionName.NoAction)
                {
                    if (e.SystemKey == Key.System || e.SystemKey == Key.None)
                    {
                        actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                            e.KeyboardDevice.Modifiers, e.Key, Constants.TTModules.StrategyChart);
                    }
                    else
                    {
                        actionToPerform = KeyboardDataCollection.GetActionKey(Constants.KeyBoardMode,
                            e.KeyboardDevice.Modifiers, e.SystemKey, Constants.TTModules.StrategyChart);
                    }

                    if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.ContainsKey(Constants.RecentlyOpenedGraph))
                    {
                        // For the actions in the first switch group, the command runs here and
                        // again in the block after the switch, because actionToPerform is still
                        // not NoAction at that point.
                        e.Handled = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].ExecuteCommand(actionToPerform);
                    }

                    Action networkAction = null;
                    switch (actionToPerform)
                    {
                        case Constants.ActionName.ChangeFirstBoardSettings:
                        case Constants.ActionName.ShortSell:
                        case Constants.ActionName.Cover:
                        case Constants.ActionName.ShowQuantiyDisclosure:
                        case Constants.ActionName.BuyQuantiyDisclose:
                        case Constants.ActionName.SellQuantiyDisclose:
                        case Constants.ActionName.ShowMarketDepth:
                        case Constants.ActionName.ShowScripInfo:
                            break;

                        case Constants.ActionName.Buy:
                        case Constants.ActionName.Sell:
                            // Buy and Sell leave the whole handler without reaching the chart
                            // command when not logged in, so e.Handled keeps whatever the lookup
                            // above set.
                            if (!Pelralix.TradeTiger.Global.Constants.IsLoginForConnection)
                            {
                                return;
                            }
                            // Pronto users get QtyBroker_Click first, unless disclosed-quantity
                            // checking is per transaction.
                            if (SettingsManagerX.Reference.UserMode == Constants.User.Pronto &&
                                Constants.DisclosedQuantityCheckingOption != Constants.DisclosedQuantityCheckingOptions.PerTimeTransaction)
                            {
                                QtyBroker_Click(null, null);
                            }
                            break;

                        case Constants.ActionName.BuyMarket:
                            networkAction = () => BuyMarket_Click(null, null);
                            break;

                        case Constants.ActionName.SellMarket:
                            networkAction = () => SellMarket_Click(null, null);
                            break;

                        case Constants.ActionName.ShowOrderReport:
                            networkAction = () => OrderReport_Click(null, null);
                            break;

                        case Constants.ActionName.ShowAdvancedOrderReport:
                            networkAction = () => AdvanceOrderReport_Click(null, null);
                            break;

                        case Constants.ActionName.ShowMutualFundReport:
                            networkAction = () => MFOrderReport_Click(null, null);
                            break;

                        case Constants.ActionName.ShowTradeReport:
                            networkAction = () => TradeReport_Click(null, null);
                            break;

                        case Constants.ActionName.ShowNetPosition:
                            networkAction = () => NetPosition_Click(null, null);
                            break;

                        case Constants.ActionName.ShowPortfolio:
                            networkAction = () => Portfolio_Click(null, null);
                            break;

                        case Constants.ActionName.ShowLimitStatement:
                            networkAction = () => LimitStatement_Click(null, null);
                            break;

                        case Constants.ActionName.ShowDPHolding:
                            networkAction = () => DPHolding_Click(null, null);
                            break;

                        case Constants.ActionName.ShowGTTOrderReport:
                            networkAction = () => GTTOrderReport_Click(null, null);
                            break;

                        case Constants.ActionName.ShowTurnOverReport:
                            networkAction = () => TurnOverReport_Click(null, null);
                            break;

                        case Constants.ActionName.ShowFundTransfer:
                            networkAction = () => FundTransfer_Click(null, null);
                            break;

                        case Constants.ActionName.ShowBasketOrder:
                            networkAction = () => BasketOrder_Click(null, null);
                            break;

                        case Constants.ActionName.ShowBulkOrder:
                            networkAction = () => BulkOrder_Click(null, null);
                            break;

                        case Constants.ActionName.ShowMFOrder:
                            networkAction = () => MFOrder_Click(null, null);
                            break;

                        case Constants.ActionName.ShowMarginReport:
                            networkAction = () => MarginReport_Click(null, null);
                            break;

                        case Constants.ActionName.ShowPriceAlert:
                            networkAction = () => PriceAlert_Click(null, null);
                            break;

                        case Constants.ActionName.ShowAlertToTrade:
                            networkAction = () => AlertToTrade_Click(null, null);
                            break;

                        case Constants.ActionName.PAPopUp:
                            ga.ShowPopUpMessage(Constants.ActionName.PAPopUp);
                            break;

                        case Constants.ActionName.TestPrint:
                            PrintManager.Instance.Print();
                            break;

                        case Constants.ActionName.D3PopUp:
                            ga.ShowPopUpMessage(Constants.ActionName.D3PopUp);
                            break;

                        default:
                            actionToPerform = Constants.ActionName.NoAction;
                            break;
                    }

                    // A report or order shortcut runs only while a network interface is up.
                    // Otherwise a warning box is shown and the action is not run.
                    if (networkAction != null)
                    {
                        if (NetworkInterface.GetIsNetworkAvailable())
                        {
                            networkAction();
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.Show(AppResourceReader.GetErrorMessage((long)86242), Constants.ApplicationTitle,
                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                                CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                    }
                }
                // The lookup for the recently focused chart runs again because earlier steps may
                // have changed the collection. CloseChart is marked handled even when no matching
                // chart is found.
                if (actionToPerform != Constants.ActionName.NoAction)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.ContainsKey(Constants.RecentlyOpenedGraph))
                    {
                        e.Handled = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].ExecuteCommand(actionToPerform);
                    }

                    if (actionToPerform == Constants.ActionName.CloseChart)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(AppResourceReader.GetErrorMessage((long)157153) + ex);
            }
        }

        /// <summary>
        /// Sends a market-watch scrip request to the current feed server for the given scrip. A
        /// null scrip is ignored.
        /// </summary>
        private void BindChart(Pelralix.TradeTiger.Global.ScripData sd)
        {
            try
            {
                if (sd != null)
                {
                    FeedServerExchanges fse = FeedInformation.GetFeedServerConfiguration(FeedConnection.Instance.FeederMgr.GetFeedConnectionInfo());
                    MarketWatchItem mw = new MarketWatchItem();
                    mw.ExchangeCode = Pelralix.TradeTiger.Global.FeedsManger.GetExchCode(sd);
                    mw.ScripCode = Pelralix.TradeTiger.Global.FeedsManger.GetScriptCode(sd);
                    bool result = ScripRequest.ConstructScripRequestMsg(fse, mw, false, Constants.TTModules.MarketWatch);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(AppResourceReader.GetErrorMessage((long)157012), ex);
            }
        }

        /// <summary>
        /// Switches the linked chart windows to the given scrip.
        /// </summary>
        /// <param name="stockCode"></param>
        /// <param name="graphKey"></param>
        ///
        private void OpenGraphWindow(string stockCode, Pelralix.TradeTiger.Global.GraphKey graphKey, bool focus)
        {
            try
            {
                #region GRAPH

                if (Pelralix.TradeTiger.Global.Constants.IsObjectLinked == 0)
                {
                    return;
                }

                if (!Pelralix.TradeTiger.Global.SettingsManagerX.Reference.IsGraphLinked)
                {
                    return;
                }
                System.Collections.Generic.Dictionary<string, GraphContainer> graphs = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection;
                bool lockTaken = false;
                try
                {
                    // The collection is locked while it is read so that it cannot change during
                    // the enumeration. lockTaken ensures Exit is called only if Enter succeeded.
                    System.Threading.Monitor.Enter(graphs, ref lockTaken);
                    // Picks charts that show a different code and whose link group is linked to
                    // graphKey's group. A chart with no ScriptName passes a null group.
                    List<string> keys = graphs.Where(e => !e.Value.Code.Equals(stockCode) && LinkingManager.IsLinked(LinkingManager.LinkModule.Chart, LinkingManager.LinkModule.Chart,
                                                    e.Value.ScriptName?.GroupName, graphKey.GroupName)).Select(e => e.Value.Name).ToList();

                    // Charts are changed and then notified while the lock is still held.
                    keys.ForEach(key => OpenScrip.Instance.ChangeInstrumentSilently(key, stockCode));
                    LinkingManager.NotifyLinkedCharts();
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(graphs);
                    }
                }
                #endregion GRAPH
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(ex);
            }
        }

        private void OpenMarketWatch(string stockCode, string exCode, bool focus)
        {
            Pelralix.TradeTiger.Common.MarketWatchControl.OpenMarketWatchWindow(Constants.LoginDetails, stockCode, exCode, focus, null, Constants.TTModules.MarketWatch);
        }
    }
}
