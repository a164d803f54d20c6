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
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Sets ribbon groups, buttons and menus from the user's module rights, user type and
        /// licence. Later steps overwrite earlier ones for the same control, so the order of the
        /// blocks decides the final state. Examples are btnWebOpt, grPelralixPro, btnPriceAlert
        /// and mnuBtnMktDepth. Any exception stops the remaining steps and is only logged, so
        /// controls after the failing step keep whatever visibility they had.
        /// </summary>
        public void SetVisibilityAdvancedModules()
        {
            try
            {
                // Market depth needs three things: the module key present, depth enabled by
                // Segregation, and an app other than Sherukhan. Whatever branch is taken,
                // mnuBtnMktDepth ends collapsed.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MarketWatchDepth)
                    && Segregation.IsMarketDepthEnabled && Constants.AppID != Constants.AppIDs.Sherukhan)
                {
                    // The group follows the module's stored flag, so a present key with a false
                    // value still collapses the group.
                    grpMarketDepth.Visibility = bool2VisConvertor(UserInfo.DicModule[Constants.eAccessModule.MarketWatchDepth]);
                    mnuBtnMktDepth.Visibility = Visibility.Collapsed;
                }
                else if (Constants.AppID == Constants.AppIDs.Sherukhan)
                {
                    mnuBtnMktDepth.Visibility = Visibility.Collapsed;
                }
                else
                {
                    mnuBtnMktDepth.Visibility = Visibility.Collapsed;
                }
                // When the RiskManagement key is missing, grpIgniteGraph keeps the visibility it
                // already had.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.RiskManagement))
                {
                    // The flag is inverted: the graph group is shown only when RiskManagement is
                    // false.
                    grpIgniteGraph.Visibility = bool2VisConvertor(!UserInfo.DicModule[Constants.eAccessModule.RiskManagement]);
                }

                // This flag decides further down whether the option-apps group replaces the Ignite
                // position chart.
                bool isDerivativeAlertValid = false;
                if (Constants.AppID != Constants.AppIDs.Sherukhan)
                {
                    // This value is provisional. The MarketWatch and OptionStrategy branches below
                    // can collapse btnWebOpt, and the price-alert block later sets it again in
                    // every path.
                    btnWebOpt.Visibility = Visibility.Visible;
                }
                if (Segregation.IsModuleEnabled(Constants.eAccessModule.MarketWatch))
                {
                    isDerivativeAlertValid = true;
                    grOptionApps.Header = LanguageConstant.StockSense;
                    btnWebOpt.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (Segregation.IsModuleEnabled(Constants.eAccessModule.OptionStrategy) && !isDerivativeAlertValid)
                {
                    isDerivativeAlertValid = true;
                    grOptionApps.Header = UL.GetMarketText(BaseCore.MarketSegment, LanguageConstant.StockStrategyAnalytics);
                    btnWebOpt.Visibility = System.Windows.Visibility.Collapsed;
                }

                // This uses UserInfo.IsModuleActive, while the branches above use
                // Segregation.IsModuleEnabled for the same module. The two checks are separate and
                // need not agree.
                if (UserInfo.IsModuleActive(Constants.eAccessModule.MarketWatch))
                {
                    btnImpliedVolatility.Visibility = Visibility.Visible;
                    btnintradayOptionChain.Visibility = Visibility.Visible;
                    // When MarketWatch is also enabled by Segregation, the option-chain group
                    // stays hidden even though its buttons are shown.
                    if (Segregation.IsModuleEnabled(Constants.eAccessModule.MarketWatch))
                    {
                        grpOptionChain.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        grpOptionChain.Visibility = Visibility.Visible;
                    }
                    btnAdvanceOptionChain.Visibility = Visibility.Visible;
                }
                else
                {
                    btnImpliedVolatility.Visibility = Visibility.Collapsed;
                    btnintradayOptionChain.Visibility = Visibility.Collapsed;
                    grpOptionChain.Visibility = Visibility.Collapsed;
                    btnAdvanceOptionChain.Visibility = Visibility.Collapsed;
                }
                // When an option app is available it takes the place of the Ignite position chart.
                // Otherwise the chart is shown and fed data unconditionally.
                if (isDerivativeAlertValid)
                {
                    grOptionApps.Visibility = Visibility.Visible;
                    grdIgnitePosChart.Visibility = Visibility.Collapsed;
                    // Ignite data and console controls are set up here only when
                    // Constants.IgniteReq is false. When it is true, the option-apps group is
                    // shown and nothing else in this block runs.
                    if (!Constants.IgniteReq)
                    {
                        IgniteUI.SetDataCache(Constants.IgniteLoginData);
                        IgniteUI.SetPositionData(DataCacheHandler.Instance.IgniteRiskPosition);
                        // External customers get the Ignite console only through MarketWatch with
                        // Ignite enabled, or through AdvancedMMI. The console sub-items need the
                        // MarketWatch flag itself to be true.
                        if (UserProperty.User == Constants.User.Customer) //External Customer
                        {
                            if ((Segregation.IsModuleEnabled(Constants.eAccessModule.MarketWatch) && Segregation.IsIgniteEnabled) ||
                                (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvancedMMI)
                                    && UserInfo.DicModule[Constants.eAccessModule.AdvancedMMI]))
                            {
                                grdIgniteConsole.Visibility = Visibility.Visible;
                                RGIgniteBlank.Visibility = Visibility.Visible;
                                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MarketWatch))
                                {
                                    if (UserInfo.DicModule[Constants.eAccessModule.MarketWatch])
                                    {
                                        grdIgniteLiveMargin.Visibility = Visibility.Visible;
                                        grdIgniteConnectAlert.Visibility = Visibility.Visible;
                                        grdIgniteManageOrder.Visibility = Visibility.Visible;
                                        grdServiceController.Visibility = Visibility.Visible;
                                        grdIgniteMenu.Visibility = Visibility.Visible;
                                        grdIgniteMenu.ToolTip = LanguageConstant.IgniteConsoleCapsLock + Environment.NewLine + LanguageConstant.IgniteConsoleAlertsCapsLock;
                                        rbtnIgniteRisk.Visibility = Visibility.Visible;
                                        rbtnIgniteGraph.Visibility = Visibility.Visible;
                                        rbtnIgniteConsole.ToolTip = LanguageConstant.IgniteRiskCapsLock;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For non-customers, the RM alert report is downloaded here only when
                            // notifications are pending. It is downloaded again unconditionally
                            // near the end of this method.
                            if (BaseCore.NOTIFICATION_COUNT > 0)
                            {
                                WSNotification.DownloadNotificationReport(TradeTigerClient.Reference,
                                    Constants.TradeRequestTranCode.RMAlert);
                            }
                            RGIgniteBlank.Visibility = Visibility.Collapsed;
                            grdIgniteLiveMargin.Visibility = Visibility.Collapsed;
                            grdIgniteConnectAlert.Visibility = Visibility.Collapsed;
                            rbtnIgniteRisk.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else
                {
                    grdIgnitePosChart.Visibility = Visibility.Visible;
                    IgniteUI.SetDataCache(Constants.IgniteLoginData);
                    IgniteUI.SetPositionData(DataCacheHandler.Instance.IgniteRiskPosition);
                }

                // The Pro group needs ProAccess set to true. The unauthorised-order sub-groups
                // each depend on their own module flag, and a missing key counts as false.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ProAccess)
                    && UserInfo.DicModule[Constants.eAccessModule.ProAccess])
                {
                    grPelralixPro.Visibility = Visibility.Visible;
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.SProUnAuthBasketOrders) && UserInfo.DicModule[Constants.eAccessModule.SProUnAuthBasketOrders]
                        || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.SProUnAuthSingleStock) && UserInfo.DicModule[Constants.eAccessModule.SProUnAuthSingleStock])
                    {
                        grdSProUnAuthOrders.Visibility = Visibility.Visible;
                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.SProUnAuthBasketOrders)
                            && UserInfo.DicModule[Constants.eAccessModule.SProUnAuthBasketOrders])
                        {
                            grdSProNewBasket.Visibility = Visibility.Visible;
                            // The basket menu item also needs ProAccess active according to
                            // UserInfo.IsModuleActive, not just present in the module dictionary.
                            if (UserInfo.IsModuleActive(Constants.eAccessModule.ProAccess))
                            {
                                mnuBtnNewSproBasket.Visibility = Visibility.Visible;
                            }
                            else
                                mnuBtnNewSproBasket.Visibility = Visibility.Collapsed;
                        }
                        else
                            grdSProNewBasket.Visibility = Visibility.Collapsed;
                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.SProUnAuthSingleStock)
                            && UserInfo.DicModule[Constants.eAccessModule.SProUnAuthSingleStock])
                        {
                            grdSProNewOrder.Visibility = Visibility.Visible;
                        }
                        else
                            grdSProNewOrder.Visibility = Visibility.Collapsed;
                    }
                    else
                        grdSProUnAuthOrders.Visibility = Visibility.Collapsed;
                }
                else
                {
                    grPelralixPro.Visibility = Visibility.Collapsed;
                }
                // The payin/payout group is shown for AdvancedMMI or AdvancedOI. Only AdvancedMMI
                // adds pay-in/out and centralised margin.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvancedMMI) && UserInfo.DicModule[Constants.eAccessModule.AdvancedMMI]
                    || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvancedOI) && UserInfo.DicModule[Constants.eAccessModule.AdvancedOI])
                {
                    grMasterPayinPayout.Visibility = Visibility.Visible;
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvancedMMI)
                        && UserInfo.DicModule[Constants.eAccessModule.AdvancedMMI])
                    {
                        grdPayInOut.Visibility = Visibility.Visible;
                        grdCentralizeMargin.Visibility = Visibility.Visible;
                        // The loan payment tracker is never collapsed in the else branch, so it
                        // keeps its earlier state for users with AdvancedOI only.
                        grdLaonPaymentTracker.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        grdPayInOut.Visibility = Visibility.Collapsed;
                        grdCentralizeMargin.Visibility = Visibility.Collapsed;
                    }

                    #region CAMC

                    // CAMC has its own enablement check, separate from the module dictionary, and
                    // is evaluated only inside the payin/payout block. Outside that block grCAMC
                    // keeps its earlier state.
                    if (SProApplicationCheck.IsCamcEnabled(Constants.eAccessModule.AdvancedMMI) ||
                        SProApplicationCheck.IsCamcEnabled(Constants.eAccessModule.AdvancedOI))
                    {
                        grCAMC.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        grCAMC.Visibility = Visibility.Collapsed;
                    }

                    #endregion
                }
                else
                    grMasterPayinPayout.Visibility = Visibility.Collapsed;

                if (UserProperty.Type == Constants.UserType.COUser)
                {
                    RGCustomerAnalytics.Visibility = Visibility.Visible;
                }
                else
                {
                    RGCustomerAnalytics.Visibility = Visibility.Collapsed;
                }
                // A missing StrategyTradebook key shows the menu. Only an explicit false hides it.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.StrategyTradebook))
                {
                    if (UserInfo.DicModule[Constants.eAccessModule.StrategyTradebook])
                        mainMenuStrategerTradebook.Visibility = Visibility.Visible;
                    else
                        mainMenuStrategerTradebook.Visibility = Visibility.Collapsed;
                }
                else
                    mainMenuStrategerTradebook.Visibility = Visibility.Visible;

                UIHelper.SetMarketWatchJumpButtonvisibility(ribbon);

                // ManagerView works the same way: a missing key counts as allowed. In every case
                // the Sherukhan app hides the button.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ManagerView))
                {
                    if (!UserInfo.DicModule[Constants.eAccessModule.ManagerView])
                        BtnManagerView.Visibility = Visibility.Collapsed;
                    else
                    {
                        if (Constants.AppID != Constants.AppIDs.Sherukhan)
                        {
                            BtnManagerView.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            BtnManagerView.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else
                {
                    if (Constants.AppID != Constants.AppIDs.Sherukhan)
                    {
                        BtnManagerView.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BtnManagerView.Visibility = Visibility.Collapsed;
                    }
                }

                NSE_CO_FileMappings.GetMarketLotSize(TradeTigerClient.Reference);

                // The revision-request menu reference is set to null for customers, so code that
                // uses mainMenuRevisionRequest later must handle null.
                if (UserProperty.User == Constants.User.Customer)
                {
                    mainMenuRevisionRequest = null;
                    btnRevisionRequest.Visibility = Visibility.Visible;
                }
                else
                {
                    btnRevisionRequest.Visibility = Visibility.Collapsed;
                }

                // This is the last unconditional setting of btnWebOpt, and it overrides the
                // earlier settings from the AppID and option-app checks. Price alert and web
                // options are shown as alternatives here, and an external notification window
                // hides both.
                if (!BaseCore.ExternalNotificationWindow)
                {
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.PriceAlert)
                        && UserInfo.DicModule[Constants.eAccessModule.PriceAlert])
                    {
                        btnWebOpt.Visibility = Visibility.Collapsed;
                        btnPriceAlert.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btnPriceAlert.Visibility = Visibility.Collapsed;
                        btnWebOpt.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    btnPriceAlert.Visibility = Visibility.Collapsed;
                    btnWebOpt.Visibility = Visibility.Collapsed;
                }

                #region Pelralix PRO Licence Check

                // With a Pro licence the trade pad is disabled and controlled-trade rights are
                // turned off globally through Constants. Quick orders and the data groups are
                // enabled instead.
                if (Constants.HasProLicence)
                {
                    btnTradePad.ToolTip = LanguageConstant.IgniteConsoleCapsLock + Environment.NewLine + LanguageConstant.IgniteConsoleAlertsCapsLock + Environment.NewLine + LanguageConstant.IgniteRiskCapsLock;
                    btnTradePad.IsEnabled = false;
                    Constants.IsControlledTradesRights = false;
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.StopLossAlert)
                        && UserInfo.DicModule[Constants.eAccessModule.StopLossAlert])
                    {
                        // One module flag controls three buttons. When StopLossAlert is missing or
                        // false, they keep their current visibility.
                        btnStopLossAlert.Visibility = btnStopProfitAlert.Visibility = btnBasketBox.Visibility = Visibility.Visible;
                    }

                    tsBtnQuickOrders.Visibility = Visibility.Visible;
                    grpQuickOrder.IsEnabled = grpSymbolData.IsEnabled = grpOptionQuote.IsEnabled = grpFundAndLedger.IsEnabled = grpReports.IsEnabled = true;
                    // When price alert is granted under a Pro licence, both the price-alert and
                    // web-option buttons are hidden. This reverses the choice made in the
                    // notification-window block above.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.PriceAlert)
                        && UserInfo.DicModule[Constants.eAccessModule.PriceAlert])
                    {
                        btnPriceAlert.Visibility = Visibility.Collapsed;
                        btnWebOpt.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    tsBtnQuickOrders.Visibility = Visibility.Collapsed;
                }

                #endregion

                // Both RM message and RM alert reports are requested on every call. The alert
                // report may already have been requested above for non-customers.
                WSNotification.DownloadNotificationReport(TradeTigerClient.Reference, Constants.TradeRequestTranCode.RMMessage);
                WSNotification.DownloadNotificationReport(TradeTigerClient.Reference, Constants.TradeRequestTranCode.RMAlert);

                // The EarliestFuture and LiquidityBooster checks run last and can show
                // grPelralixPro even when ProAccess hid it earlier. They never hide it.
                if (Segregation.IsModuleEnabled(Constants.eAccessModule.EarliestFuture))
                {
                    grpFutures.Visibility = Visibility.Visible;
                    grPelralixPro.Visibility = Visibility.Visible;
                }
                else
                {
                    grpFutures.Visibility = Visibility.Collapsed;
                }

                if (Segregation.IsModuleEnabled(Constants.eAccessModule.LiquidityBooster))
                {
                    grdliquidityBooster.Visibility = Visibility.Visible;
                    grPelralixPro.Visibility = Visibility.Visible;
                }
                else
                {
                    grdliquidityBooster.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(LanguageConstant.SetVisibilityAvailableFromLicenceFile + ex.ToString());
            }
        }
        /// <summary>
        /// Marshals onto the UI thread when called from another thread. The call is queued at
        /// Background priority, and the method returns at once without waiting for it.
        /// </summary>
        public void SetVisibilityToAdvModules()
        {
            if (Thread.CurrentThread != this.Dispatcher.Thread)
            {
                DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)(() => SetVisibilityToAdvModules()));
                return;
            }

            UIHelper.SetToStandard(this);
        }

        /// <summary>
        /// Fixes a standard ribbon layout: most items collapsed, and basket, order-file, stock and
        /// zoom buttons shown. The value parameter and the current state are not consulted.
        /// </summary>
        public void EnableDisableRibbonItems()
        {
            try
            {
                BtnMyPortFolio.Visibility = Visibility.Collapsed;
                btnViewHoldings.Visibility = Visibility.Collapsed;
                btnviewPendingOrder.Visibility = Visibility.Collapsed;
                btnAddToFavourites.Visibility = Visibility.Collapsed;
                btnRemFromFavourites.Visibility = Visibility.Collapsed;
                btnSharablegraph.Visibility = Visibility.Collapsed;
                btncancelorderfromfav.Visibility = Visibility.Collapsed;
                btnDataCache.Visibility = Visibility.Collapsed;
                btnStrategicbuyOrder.Visibility = Visibility.Collapsed;
                btnConditional.Visibility = Visibility.Collapsed;
                btnConditional.Visibility = Visibility.Collapsed;
                btnStrategicsellOrder.Visibility = Visibility.Collapsed;
                btnCreateportfolio.Visibility = Visibility.Collapsed;
                btnPortfolioOrder.Visibility = Visibility.Collapsed;
                btnDataCache.Visibility = Visibility.Collapsed;
                mnuBtnBasketBoxText.Visibility = Visibility.Collapsed;
                btnconditionalorder.Visibility = Visibility.Collapsed;
                btnOpenBasketBox.Visibility = Visibility.Visible;
                btnUploadOrderFile.Visibility = Visibility.Visible;
                btnDownloadOrderFile.Visibility = Visibility.Visible;
                mnubtnSquareOff.Visibility = Visibility.Collapsed;
                btnOpenStock.Visibility = Visibility.Visible;
                btnIminus.Visibility = Visibility.Visible;
                btnIplus.Visibility = Visibility.Visible;
                btnEREmailedReports.Visibility = Visibility.Collapsed;
                grPortfolio.Visibility = Visibility.Collapsed;
                btnUndo.Visibility = Visibility.Collapsed;
                btnRedo.Visibility = Visibility.Collapsed;
                btnPrintList.Visibility = Visibility.Collapsed;
                btnCreateStrategy.Visibility = Visibility.Collapsed;
                mnuBtnResetWatch.Visibility = Visibility.Collapsed;
                btndeletegenericitem.Visibility = Visibility.Collapsed;
                btnsavegenericitems.Visibility = Visibility.Collapsed;
            }
            catch (Exception e)
            {
                Logger.Logger.Log(e.ToString());
            }
        }

        /// <summary>
        /// Unlike the market-watch version, this call is queued asynchronously. An exception thrown
        /// inside the delegate is not caught by this try block. The value argument is ignored.
        /// </summary>
        public void EnableDisableStrategyWatchMenus(bool value)
        {
            try
            {
                var result = rbStrategyWatch.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
               {
                   mnuBtnshowquantity1.Visibility = Visibility.Visible;
                   mnuBtnShowValue1.Visibility = Visibility.Visible;
                   btnManageStrategyAlert.Visibility = Visibility.Collapsed;
                   btnOIChart.Visibility = Visibility.Collapsed;
                   btnMergeToWatch.Visibility = Visibility.Collapsed;
               });
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(LanguageConstant.EnableDisableStrategyWatchMenusExceptionMessage + ex.ToString());
            }
        }

        /// <summary>
        /// Same pattern for the relative-strength calculator's add-instrument pane. The add and
        /// close events are wired once, when the shared control is created.
        /// </summary>
        public void CreateAddRSScripToolWindow(string toolWndKey)
        {
            try
            {
                ToolWindow toolWin = null;
                if (TradeTigerClient.Reference.UCTCAddScrip == null)
                {
                    TradeTigerClient.Reference.UCTCAddScrip = new Pelralix.TradeTiger.RelativeStrength.AddScripRS();
                    TradeTigerClient.Reference.UCTCAddScrip.PreviewKeyDown += ToolWindow_KeyUp;
                    TradeTigerClient.Reference.UCTCAddScrip.OnAddScrip += new Pelralix.TradeTiger.RelativeStrength.AddScripRS.OnAddScripHandler(OnAddScripClick);
                    TradeTigerClient.Reference.UCTCAddScrip.OnCloseAddScrip += new Pelralix.TradeTiger.RelativeStrength.AddScripRS.OnCloseAddScripHandler(OnAddScripClose);
                }

                if (!DockHelper.Find(rootToolWindowManager.ToolWindows, toolWndKey))
                {
                    toolWin = new ToolWindow();
                    toolWin.PreviewKeyDown += ToolWindow_KeyUp;
                    toolWin.Visibility = Visibility.Collapsed;
                    toolWin.Content = TradeTigerClient.Reference.UCTCAddScrip;
                    toolWin.AllowClose = (true);
                    toolWin.AllowMaximize = (false);
                    toolWin.AllowMinimize = (false);
                    toolWin.IsHeaderVisible = (false);
                    toolWin.CanStayOpen = (false);
                    toolWin.IsTransparentBackgroundEnabled = (false);
                    toolWin.IsAutoHideable = false;
                    toolWin.AllowClose = (false);
                    toolWin.AllowCompact = false;
                    toolWin.AllowHide = (true);
                    toolWin.Key = toolWndKey;
                    toolWin.ToolTipSource = toolWndKey;
                    toolWin.State = ToolWindowState.Docked;
                    toolWin.Title = LanguageConstant.AddScripsTrnCalculator;
                    rootToolWindowManager.ToolWindows.Add(toolWin);
                    ResizeControlToFitMargins(toolWin, new Point((SystemParameters.PrimaryScreenWidth / 2) - 140, (SystemParameters.PrimaryScreenHeight / 2) - 160), new Size(365, 335));
                    var isActive = ActivateForm(toolWin);
                }
                else
                {
                    ToolWindow currentToolWindow = rootToolWindowManager.ToolWindows.GetToolWindow(toolWndKey);
                    currentToolWindow.Content = TradeTigerClient.Reference.UCTCAddScrip;
                    // Unlike the market-watch pane, an existing window is also resized and
                    // recentred to 365×335 every time it is reopened.
                    ResizeControlToFitMargins(currentToolWindow, new Point((SystemParameters.PrimaryScreenWidth / 2) - 140, (SystemParameters.PrimaryScreenHeight / 2) - 160), new Size(365, 335));
                    var isActive = ActivateForm(currentToolWindow);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(LanguageConstant.CreateAddscripToolWindow, ex);

            }
        }

        /// <summary>
        /// Tells the research tools that the add-instrument pane was closed. The returned handled
        /// flag is not used.
        /// </summary>
        private void OnAddScripClose()
        {
            bool handled = ResearchToolUtility.CallBackUpdateAddScripClicked(this, Constants.RSClosed, false);
            return;
        }
    }
}
