using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TradeTigerLayer;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        private void UpdateConnectionStatusBar(bool connect, bool isFeedConnected)
        {
            try
            {
                if (connect)
                {
                    if (string.Equals(UserInfo.LoginDetails.LoginMode, "LOGIN_MODE"))
                    {
                        SetStatusBarMessage("LoginMode", "Restricted Login", new SolidColorBrush(Color.FromArgb(0xFF, 0xF2, 0x2B, 0x2B)));
                    }
                    else if (Constants.WatchWindow.IsMarketOpen)
                    {
                        SetStatusBarMessage("Market", "Market Open", UI_Constants.SuccessBrush);
                    }
                    if (isFeedConnected)
                    {
                        SetStatusBarMessage("Feed", "Feed Connected", UI_Constants.InfoBrush);
                    }
                    if (UserInfo.LoginUserType == Constants.UserType.Admin)
                    {
                        txtStatusUserName.Text = UserInfo.AdminName;
                        txtStatusUserName.ToolTip = "User Name : " + txtStatusUserName.Text;
                        txtStatusUserDetails.Text = UserInfo.AdminId + " - " + UserInfo.BranchCode + " - " + UserInfo.BranchName;
                        txtStatusUserDetails.ToolTip = "User Details : " + txtStatusUserDetails.Text;
                    }
                    else if (UserInfo.UserCategory == Constants.User.PartnerBranch && UserInfo.IsAlgoUser && Preference.Current.IsAdvanceOrderEnabled)
                    {
                        txtStatusUserName.Text = string.Empty;
                        txtStatusUserDetails.Text = string.Empty;
                    }
                    else
                    {
                        txtStatusUserName.Text = UserInfo.UserName;
                        txtStatusUserName.ToolTip = "User Name : " + txtStatusUserName.Text;
                        txtStatusUserDetails.Text = UserInfo.ClientCode;
                        txtStatusUserDetails.ToolTip = "User Details : " + txtStatusUserDetails.Text;
                    }

                    txtExchangeDate.Text = Constants.ExchangeTime.ToString("dd-MMM-yyyy");
                    DateTime exchangeTime = Constants.ExchangeTime.AddSeconds(Constants.WatchWindow.ExchangeClock.TimeCounter);
                    txtExchangeTime.Text = exchangeTime.TimeOfDay.ToString();
                    exchangeTime = Constants.ExchangeTime.AddSeconds(Constants.WatchWindow.ExchangeClock.TimeCounter);
                    txtClockTime.Text = exchangeTime.TimeOfDay.ToString();

                    if (Preference.IsShowConnectionMode)
                    {
                        if (Constants.IsLDAvailable)
                        {
                            txtServerName.Text = Constants.IsSecureConnection ? Constants.ServerDisplayName + " (Secure)" : Constants.ServerDisplayName;
                        }
                        else
                        {
                            txtServerName.Text = Constants.IsSecureConnection ? Constants.ServerName + " (Secure)" : Constants.ServerName;
                        }
                    }
                    else if (Constants.IsLDAvailable)
                    {
                        txtServerName.Text = Constants.ServerDisplayName;
                    }
                    else
                    {
                        txtServerName.Text = Constants.ServerName;
                    }
                    txtServerName.ToolTip = "Server : " + txtServerName.Text;
                }
                else if (isFeedConnected)
                {
                    ShowFeedStatus(true);
                }
                else
                {
                    ShowFeedStatus(false);
                }
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog("MainWindow -> UpdateConnectionStatusBar() " + ex);
            }
        }

        private void ShowClientSelection(Constants.User user)
        {
            try
            {
                if (user == Constants.User.Dealer)
                {
                    cmbPBClientList.Visibility = Visibility.Collapsed;
                    txtClientCode.Visibility = Visibility.Visible;
                    if (!string.IsNullOrEmpty(UserInfo.SelectedClientId))
                    {
                        UserInfo.RefreshClientDetails();
                        txtClientCode.Text = UserInfo.ClientCode + " [ " + UserInfo.UserName + " ] ";
                        UserInfo.SelectedClientId = string.Empty;
                        CommonFunctions.WriteAuditLog("Client selected : " + UserInfo.ClientCode, UserInfo.SessionId);
                    }
                    else
                    {
                        txtClientCode.Text = "Select Client";
                    }
                    txtClientCode.Focus();
                }
                else if (user == Constants.User.PartnerBranch)
                {
                    cmbPBClientList.Visibility = Visibility.Visible;
                    txtClientCode.Visibility = Visibility.Collapsed;
                }
                else
                {
                    cmbPBClientList.Visibility = Visibility.Collapsed;
                    txtClientCode.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog("MainWindow -> ShowClientSelection() " + ex);
            }
        }

        private void SetLearningMenuVisibility(Visibility visibility)
        {
            mnuLearnMarket.Visibility = visibility;
            mnuLearnResearch.Visibility = visibility;
            AmibLearn.Visibility = visibility;
            RGAOCLearn.Visibility = visibility;
            RGLearnRpts.Visibility = visibility;
            RGNewsLearn.Visibility = visibility;
            RGSLearn.Visibility = visibility;
            mnuLearnStrategy.Visibility = visibility;
            rbnHelpLearn.Visibility = visibility;
            mnuLearnVideos.Visibility = visibility;
        }

        private static bool IsSameScrip(MarketWatchItem item, Tick tick)
        {
            return item.Exchange == tick.Exchange && item.Token == tick.Token;
        }

        /// <summary>
        /// This method s responsible for drawing the shapes on chart window
        /// </summary>
        private void ChartDrawing(object sender)
        {
            try
            {                
                if (ChartDrawingTemplatePath.IsLoginSecPathExist())
                {
                    GraphLayout graphOptions = null;
                    using (Stream stream = new FileStream(ChartDrawingTemplatePath, FileMode.Open, FileAccess.Read))
                    {
                        graphOptions = new BinaryFormatter().Deserialize(stream) as GraphLayout;
                    }

                    if (graphOptions is null)
                        return;

                    /* Settings the Number for new generation for the each and every chart as we are processing all the chart layout
                       to update appropriate values */
                    if (graphOptions.graphLayout.Count > 0)
                    {
                        Constants.TWGraph = graphOptions.graphLayout.Select(GRAPH => GRAPH.Value.MarketId).Max() + 1;
                    }

                    foreach (KeyValuePair<string, XGraphTemplate> GRAPH in graphOptions.graphLayout)
                    {
                        try
                        {
                            string graphKey = GRAPH.Key;
                            if (string.IsNullOrEmpty(graphKey)) continue;

                            if (GRAPH.Value.GraphKey.DataType == Constants.GraphDataType.Ltp)
                            {
                                GRAPH.Value.ViewData.LastBuildTime = 0L;
                                GRAPH.Value.ViewData.Period = DateTimeExtension.GetExchangeStartTime(GRAPH.Value.GraphKey.Exchange, 1, false);
                            }

                            if (GRAPH.Value.GraphKey.Exchange.GetScripByScripName(GRAPH.Value.GraphKey.Symbol) is null)
                            {
                                GRAPH.Value.GraphKey.Symbol = "ONGC";
                                GRAPH.Value.GraphKey.ScripName = "ONGC-EQ";
                            }

                            if (GRAPH.Value.GraphKey.ChartSettings == null)
                            {
                                GRAPH.Value.GraphKey.ChartSettings = GRAPH.Value.GraphTemplate.ChartSettings;
                            }

                            if (UserInfo.DicModule.Check_Acces_Permission_Exists(Constants.eAccessModule.OptionCalculator))
                            {
                                if (!UserInfo.DicModule.Check_Acces_Permission_With_Client_WS(Constants.eAccessModule.OptionCalculator))
                                {
                                    if (Constants.AppID == Constants.AppIDs.MF_IOB && (GRAPH.Value.GraphKey.Exchange == "NSEOP" || GRAPH.Value.GraphKey.Exchange == "NSEFO"))
                                    {
                                        GRAPH.Value.GraphKey.Symbol = "ONGC";
                                        GRAPH.Value.GraphKey.ScripName = "ONGC-EQ";
                                    }
                                    else if (Constants.AppID == Constants.AppIDs.TS_IOB)
                                    {
                                        if (GRAPH.Value.GraphKey.Exchange != "NSEOP")
                                        {
                                            if (GRAPH.Value.GraphKey.Exchange != "NSEFO")
                                            {
                                                GRAPH.Value.GraphKey.Symbol = "NSEOP";
                                                GRAPH.Value.GraphKey.ScripName = "NIFTY-I";
                                            }
                                        }
                                    }

                                    foreach (GraphObject graphObject in GRAPH.Value.GraphTemplate.arr_New)
                                    {
                                        if (graphObject.LineOpacity == 0)
                                        {
                                            if (graphObject.LineColor.A > 0)
                                            {
                                                graphObject.LineOpacity = Convert.ToInt32(graphObject.LineColor.A.ToString());
                                            }
                                        }
                                        if (graphObject.FillOpacity == 0)
                                        {
                                            if (graphObject.FillColor.A > 0)
                                            {
                                                graphObject.FillOpacity = Convert.ToInt32(graphObject.FillColor.A.ToString());
                                            }
                                        }
                                        if (graphObject.TextOpacity == 0)
                                        {
                                            if (graphObject.TextColor.HasValue)
                                            {
                                                if (graphObject.TextColor.Value.A > 0)
                                                {
                                                    graphObject.TextOpacity = Convert.ToInt32(graphObject.TextColor.Value.A.ToString());
                                                }
                                            }
                                        }
                                    }

                                    ChartProperties.CreateChart(Constants.WatchWindow, GRAPH.Value.GraphKey.Exchange, GRAPH.Value.GraphKey.Symbol, true, graphKey,
                                        GRAPH.Value.GraphKey, GRAPH.Value.ViewData, false, false, false, null, GRAPH.Value.GraphTemplate.ChartType, false, null, true);

                                    GraphContainer graphContainer = Constants.WatchWindow.ChartManager.DicGraphCollection.ContainsKey(graphKey)
                                        ? Constants.WatchWindow.ChartManager.DicGraphCollection[graphKey]
                                        : null;
                                    if (graphContainer != null)
                                    {
                                        if (graphContainer.oCandleStick == null)
                                        {
                                            graphContainer.oCandleStick = new CandleStick(graphContainer);
                                        }
                                        graphContainer.oCandleStick.dicSelectedPattern = GRAPH.Value.GraphTemplate.dicSelectedPatternTemp;
                                        ChartProperties.AssignGraphEnableSetting(graphContainer, GRAPH.Value.GraphTemplate);
                                        if (Preference.IsChartWindowTiled)
                                        {
                                            GraphBaseContainer baseContainer = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(graphContainer))) as GraphBaseContainer;
                                            if (baseContainer != null)
                                            {
                                                baseContainer.RefreshLayout();
                                            }
                                        }
                                        Constants.WatchWindow.ActivateChart(graphContainer);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _log.WriteFeedErrorLog(ex);
                        }
                    }
                }
            }
            catch (SerializationException serEx)
            {
                _log.WriteFeedErrorLog(serEx.Message + " Stack : " + serEx.StackTrace);
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(NotifyChartLayoutLoadFailed));
            }
            catch (ArgumentException argEx)
            {
                _log.WriteFeedErrorLog(argEx.Message + " Stack : " + argEx.StackTrace);
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(NotifyChartLayoutLoadFailed));
            }
            catch (FileNotFoundException fnfEx)
            {
                _log.WriteFeedErrorLog(fnfEx.Message + " Stack : " + fnfEx.StackTrace);
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(NotifyChartLayoutLoadFailed));
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog(ex.Message + " Stack : " + ex.StackTrace);
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(NotifyChartLayoutLoadFailed));
            }
        }

        private RoutedEventHandler CreateBrowserLoadedHandler(WebBrowser browser, bool isSecure)
        {
            return (sender, e) => NavigateHelpBrowser(browser, isSecure);
        }

        private void EnableWatchMenus(bool enable)
        {
            try
            {
                rbnAddAlert.IsEnabled = enable;
                rbnSnapToExcel.IsEnabled = enable;
                rbnSaveToFile.IsEnabled = enable;
                rbnSnapToExcelOrder.IsEnabled = enable;
                rbnHeatmap.IsEnabled = enable;
                rbnPrintWatch.IsEnabled = enable;
                rbnExportWatch.IsEnabled = enable;
                rbnImportWatch.IsEnabled = enable;
                rbnSortScrips.IsEnabled = enable;
                contextMenu.mnuItemAddAlert.IsEnabled = enable;
                contextMenu.mnuItemSnapToExcel.IsEnabled = enable;
                contextMenu.mnuItemSaveToFile.IsEnabled = enable;
                contextMenu.mnuItemSnapToExcelOrder.IsEnabled = enable;
                contextMenu.mnuItemHeatap.IsEnabled = enable;
                rbnAdvanceWatch.IsEnabled = enable;
                if (enable)
                {
                    rbnAdvanceWatchLocked.Visibility = Visibility.Collapsed;
                    rbnAdvanceWatch.Visibility = Visibility.Visible;
                }
                else
                {
                    rbnAdvanceWatchLocked.Visibility = Visibility.Visible;
                    rbnAdvanceWatch.Visibility = Visibility.Collapsed;
                }
                rbnAdvanceWatch.Visibility = UserInfo.DicModule.Check_Acces_Permission_With_Client_WS(Constants.eAccessModule.AdvanceWatch) ? Visibility.Visible : Visibility.Collapsed;
                rbnAdvanceWatchLocked.Visibility = UserInfo.DicModule.Check_Acces_Permission_With_Client_WS(Constants.eAccessModule.AdvanceWatch) ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog("MainWindow -> EnableWatchMenus() " + ex);
            }
        }

        private void EnableStrategyMenus(bool enable)
        {
            try
            {
                rbnStgyRemove.IsEnabled = enable;
                rbnStgySave.IsEnabled = enable;
                rbnStgyExport.IsEnabled = enable;
                stgycontextMenu.mnuItemRemove.IsEnabled = enable;
                stgycontextMenu.mnuItemSaveStgyScripList.IsEnabled = enable;
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog("MainWindow -> EnableStrategyMenus() " + ex);
            }
        }

        private static RoutedEventHandler CreateRibbonClickHandler(RibbonButton button)
        {
            return (sender, e) => CommonFunctions.TrackRibbonClick(button, e);
        }

        private static RoutedEventHandler CreateRibbonClickHandler(RibbonSplitButton button)
        {
            return (sender, e) => CommonFunctions.TrackRibbonClick(button, e);
        }

        private static RoutedEventHandler CreateRibbonClickHandler(RibbonMenuItem menuItem)
        {
            return (sender, e) => CommonFunctions.TrackRibbonClick(menuItem, e);
        }

        private static RoutedPropertyChangedEventHandler<object> CreateRibbonSelectionHandler(RibbonGallery gallery)
        {
            return (sender, e) => CommonFunctions.TrackRibbonClick(gallery, e);
        }

        private void InvokeHeaderChanged(bool connect)
        {
            try
            {
                HeaderChanged(connect);
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog("MainWindow -> HeaderChanged() " + ex);
            }
        }

        private void SetConnectionIcon(bool connected)
        {
            try
            {
                if (connected)
                {
                    imgConnected.Visibility = Visibility.Visible;
                    imgDisconnected.Visibility = Visibility.Collapsed;
                }
                else
                {
                    imgConnected.Visibility = Visibility.Collapsed;
                    imgDisconnected.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog("MainWindow -> SetConnectionIcon() " + ex);
            }
        }

        private void PlaceAlgoCommodityBulkOrder(BulkOrderRequestCommodity request)
        {
            TTAPIBulkOrder bulkOrder = new TTAPIBulkOrder();
            bulkOrder.OrderSource = "Algo";
            bulkOrder.IsAlgoProcess = true;
            bulkOrder.CommodityRequest = request;
            PlaceBulkOrder(bulkOrder);
        }

        private static void ShowBulkOrder(TTAPIBulkOrder bulkOrder)
        {
            bulkOrder.InitializeOrders();
            bulkOrder.ShowDialog();
        }
    }
}
