using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// When isVisible is true, this applies the post-login layout for the current user type,
        /// app ID and module rights. When false, it returns the menus and ribbons to the signed-out
        /// layout. Several groups are set only in one branch, so they keep whatever state they had
        /// before.
        /// </summary>
        private void OnVisibilityChanged(bool isVisible)
        {

            if (isVisible)
            {
                LoginControl.Visibility = Visibility.Collapsed;
                GridTradeTiger.Visibility = Visibility.Visible;

                menuLogin.Visibility = Visibility.Visible;
                btnLogOff.Visibility = Visibility.Visible;
                stackUserDetails.Visibility = Visibility.Visible;

                // Branch users and branch admins never get the lock controls. Nothing in the
                // visible branch makes them visible again for other users; the signed-out branch
                // makes menuLock, menuItemUnlock and HideUnHide visible.
                if (UserInfo.UserType == Constants.UserType.BranchAdmin || UserInfo.UserType == Constants.UserType.BranchUser)
                {
                    menuLock.Visibility = Visibility.Collapsed;
                    menuItemUnlock.Visibility = Visibility.Collapsed;
                    btnHideUnHide.Visibility = Visibility.Collapsed;
                    stackLock.Visibility = Visibility.Collapsed;
                }


                // Export, tools and window toggles are managed only when the app is not Ignite.
                // For Ignite, these controls keep their existing state.
                if (Constants.AppID != Constants.AppIDs.Ignite)
                {
                    menuItemExportCSV.Visibility = Visibility.Visible;
                    if (UserInfo.UserType != Constants.UserType.BranchUser)
                    {
                        MarketWatchExportCSV.Visibility = Visibility.Visible;
                        menuItemExportCSV1.Visibility = Visibility.Visible;
                        menuItemTools.Visibility = Visibility.Visible;
                        menuItemExportFunds.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        MarketWatchExportCSV.Visibility = Visibility.Collapsed;
                        menuItemExportCSV1.Visibility = Visibility.Collapsed;
                        menuItemTools.Visibility = Visibility.Collapsed;
                        // Funds export stays visible for branch users even though the other export
                        // entries are hidden.
                        menuItemExportFunds.Visibility = Visibility.Visible;
                    }

                    if (UserInfo.UserType != Constants.UserType.BranchUser)
                    {
                        // If the module is absent, or the tooltip window spec is off, the result
                        // is the same as view status true: menuItemIndices is hidden and the
                        // show/hide button is shown.
                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IndicesLimitOrder))
                        {
                            if (Specifications.IsToolTipWindowVisible())
                            {
                                // GetViewStatus(...) == false shows the open entry and hides its
                                // hide counterpart. Otherwise the pair is swapped. The same
                                // pattern repeats for SnapToExcel, StockBoard and TS below.
                                if (GetViewStatus(UserInfo.DicModule[Constants.eAccessModule.IndicesLimitOrder]) == false)
                                {
                                    menuItemIndices.Visibility = Visibility.Visible;
                                    ribbonBtnShowHide.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    menuItemIndices.Visibility = Visibility.Collapsed;
                                    ribbonBtnShowHide.Visibility = Visibility.Visible;
                                }
                            }
                            else
                            {
                                menuItemIndices.Visibility = Visibility.Collapsed;
                                ribbonBtnShowHide.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            menuItemIndices.Visibility = Visibility.Collapsed;
                            ribbonBtnShowHide.Visibility = Visibility.Visible;
                        }
                    }

                    if (UserInfo.UserType != Constants.UserType.BranchUser)
                    {
                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.SnapToExcel))
                        {
                            if (GetViewStatus(UserInfo.DicModule[Constants.eAccessModule.SnapToExcel]) == false)
                            {
                                menuItemMFOrder.Visibility = Visibility.Visible;
                                menuItemHideMFOrderWindow.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                menuItemMFOrder.Visibility = Visibility.Collapsed;
                                menuItemHideMFOrderWindow.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            menuItemMFOrder.Visibility = Visibility.Collapsed;
                            menuItemHideMFOrderWindow.Visibility = Visibility.Visible;
                        }


                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.StockBoard))
                        {
                            if (GetViewStatus(UserInfo.DicModule[Constants.eAccessModule.StockBoard]) == false)
                            {
                                menuItemStockBoard.Visibility = Visibility.Visible;
                                menuItemHideStockBoardWindow.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                menuItemStockBoard.Visibility = Visibility.Collapsed;
                                menuItemHideStockBoardWindow.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            menuItemStockBoard.Visibility = Visibility.Collapsed;
                            menuItemHideStockBoardWindow.Visibility = Visibility.Visible;
                        }

                    }

                    // This TS check also runs for branch users, unlike the Indices, SnapToExcel
                    // and StockBoard checks above.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TS))
                    {
                        if (GetViewStatus(UserInfo.DicModule[Constants.eAccessModule.TS]) == false)
                        {
                            ToolTradeWisely.Visibility = Visibility.Visible;
                            MenuTradeWisely.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            ToolTradeWisely.Visibility = Visibility.Collapsed;
                            MenuTradeWisely.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        ToolTradeWisely.Visibility = Visibility.Collapsed;
                        MenuTradeWisely.Visibility = Visibility.Visible;
                    }
                }
                // Only MF-only logins turn this browser button on here. It is turned off only in
                // the signed-out branch.
                if (Constants.UserInfo.IsMFOnlyUserLogin())
                {
                    btnMFOrderBrowser.Visibility = Visibility.Visible;
                }
            }
            else
            {

                LoginControl.Visibility = Visibility.Visible;
                GridTradeTiger.Visibility = Visibility.Collapsed;

                menuLogin.Visibility = Visibility.Collapsed;
                btnLogOff.Visibility = Visibility.Collapsed;

                if (EODDated.Visibility == Visibility.Visible)
                {
                    EODDated.Visibility = Visibility.Collapsed;
                }
                if (Excelone.Visibility == Visibility.Visible)
                {
                    Excelone.Visibility = Visibility.Collapsed;
                }
                if (Algoone.Visibility == Visibility.Visible)
                {
                    Algoone.Visibility = Visibility.Collapsed;
                }
                if (RuleBasedOrder.Visibility == Visibility.Visible)
                {
                    RuleBasedOrder.Visibility = Visibility.Collapsed;
                }
                if (OptionChainChart.Visibility == Visibility.Visible)
                {
                    OptionChainChart.Visibility = Visibility.Collapsed;
                }
                if (TechChart.Visibility == Visibility.Visible)
                {
                    TechChart.Visibility = Visibility.Collapsed;
                }
                if (OptionstratergyBuilder.Visibility == Visibility.Visible)
                {
                    OptionstratergyBuilder.Visibility = Visibility.Collapsed;
                }
                // The builder's items are cleared on sign-out so its contents are rebuilt on the
                // next login.
                OptionstratergyBuilder.Items.Clear();
                RGCustomerAnalytics.Visibility = Visibility.Collapsed;

                menuLock.Visibility = Visibility.Visible;
                menuItemUnlock.Visibility = Visibility.Visible;
                btnHideUnHide.Visibility = Visibility.Visible;
                if (Constants.AppID != Constants.AppIDs.Ignite)
                {
                    menuItemExportCSV.Visibility = Visibility.Visible;
                    MarketWatchExportCSV.Visibility = Visibility.Visible;
                    menuItemExportCSV1.Visibility = Visibility.Visible;
                    menuItemTools.Visibility = Visibility.Visible;
                    menuItemExportFunds.Visibility = Visibility.Visible;
                    menuItemIndices.Visibility = Visibility.Collapsed;
                    ribbonBtnShowHide.Visibility = Visibility.Visible;
                    menuItemMFOrder.Visibility = Visibility.Collapsed;
                    menuItemHideMFOrderWindow.Visibility = Visibility.Visible;
                    menuItemStockBoard.Visibility = Visibility.Collapsed;
                    menuItemHideStockBoardWindow.Visibility = Visibility.Visible;
                    ToolTradeWisely.Visibility = Visibility.Collapsed;
                    MenuTradeWisely.Visibility = Visibility.Visible;
                }
                ribbonIndicesLimitOrder.Visibility = Visibility.Collapsed;
                bdrConnectors.Visibility = Visibility.Collapsed;
                btnMFOrderBrowser.Visibility = Visibility.Collapsed;
                stackLock.Visibility = Visibility.Collapsed;

            }

            // ribbonAdmin follows isVisible for every product. The four ribbons below follow it
            // only when the product type is Ignite.
            Utility.SetTradeOption(ribbonAdmin, isVisible);
            if (Constants.TTProductType == Constants.ProductType.Ignite)
            {
                Utility.SetTradeOption(ribbonAlerts, isVisible);
                Utility.SetTradeOption(ribbonEODDataModuleOptios, isVisible);
                Utility.SetTradeOption(ribbonAlgo, isVisible);
                Utility.SetTradeOption(ribbonIgniteScanner, isVisible);
                if (isVisible == true)
                {
                    ribbonAlerts.Visibility = Visibility.Visible;
                    ribbonEODDataModuleOptios.Visibility = Visibility.Visible;
                    ribbonAlgo.Visibility = Visibility.Visible;
                    ribbonIgniteScanner.Visibility = Visibility.Visible;

                }
                else
                {
                    ribbonAlerts.Visibility = Visibility.Collapsed;
                    ribbonEODDataModuleOptios.Visibility = Visibility.Collapsed;
                    ribbonAlgo.Visibility = Visibility.Collapsed;
                    ribbonIgniteScanner.Visibility = Visibility.Collapsed;

                }
            }

            if (isVisible)
            {
                // A branch user with advance orders enabled gets neither control, and the else
                // branch collapses both. A branch admin gets the span calculator, but the client
                // list is not touched.
                if (UserInfo.UserType == Constants.UserType.BranchUser && !UserInfo.TradePreferance.IsAdvanceOrderEnabled)
                {
                    cmbPBClientList.Visibility = Visibility.Visible;
                }
                else if (UserInfo.UserType == Constants.UserType.BranchAdmin)
                {
                    RGSpanCalculator.Visibility = Visibility.Visible;
                }
                else
                {
                    cmbPBClientList.Visibility = Visibility.Collapsed;
                    RGSpanCalculator.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                cmbPBClientList.Visibility = Visibility.Collapsed;
                RGSpanCalculator.Visibility = Visibility.Collapsed;
            }
            if (isVisible)
            {

                ribbonTabHome.Visibility = Visibility.Visible;
                if (Constants.AppID != Constants.AppIDs.Ignite)
                {
                    // The services menu is not shown while trading status is SHIFTING. Nothing in
                    // this method hides it while signed in.
                    if (Constants.TradeStatusNow != Constants.TradeStatus.SHIFTING)
                    {
                        menuItemServices.Visibility = Visibility.Visible;
                    }

                }
                EnableRNMBtn.Visibility = Visibility.Visible;
                BtnViewPortfolio.Visibility = Visibility.Visible;
                MainRibbon.Visibility = Visibility.Visible;
                ChangeCopyWindowVisibility(isVisible);
                // Unlike the blocks above, this uses GetValue without IsKeyExist. It relies on
                // DicModule returning a value for these keys.
                Tools.Visibility = UserInfo.DicModule[Constants.eAccessModule.MF] ? Visibility.Visible : Visibility.Collapsed;
                ribbonBtnQuotes.Visibility = UserInfo.DicModule[Constants.eAccessModule.TS] ? Visibility.Visible : Visibility.Collapsed;
                ribbonBtnChart.Visibility = UserInfo.DicModule[Constants.eAccessModule.StockBoard] ? Visibility.Visible : Visibility.Collapsed;
                contextMenu.mnuItemSnapToExcelOrder.Visibility = UserInfo.DicModule[Constants.eAccessModule.SnapToExcel] ? Visibility.Visible : Visibility.Collapsed;
                ribbonSnapToExcel.Visibility = UserInfo.DicModule[Constants.eAccessModule.SnapToExcel] ? Visibility.Visible : Visibility.Collapsed;
                // The Excel button is the inverse of the SnapToExcel right: it is visible when the
                // right is absent, and also when signed out.
                Excel.Visibility = UserInfo.DicModule[Constants.eAccessModule.SnapToExcel] ? Visibility.Collapsed : Visibility.Visible;

            }
            else
            {
                ribbonTabHome.Visibility = Visibility.Collapsed;
                TaskbarRibbon.Visibility = Visibility.Collapsed;
                EnableRNMBtn.Visibility = Visibility.Collapsed;
                BtnViewPortfolio.Visibility = Visibility.Collapsed;
                MainRibbon.Visibility = Visibility.Collapsed;
                menuItemServices.Visibility = Visibility.Collapsed;
                ResearchTab.Visibility = Visibility.Collapsed;
                EODDated.Visibility = Visibility.Collapsed;
                Algoone.Visibility = Visibility.Collapsed;
                RuleBasedOrder.Visibility = Visibility.Collapsed;
                Excelone.Visibility = Visibility.Collapsed;
                OptionstratergyBuilder.Visibility = Visibility.Collapsed;
                OptionstratergyBuilder.Items.Clear();
                TechChart.Visibility = Visibility.Collapsed;
                Tools.Visibility = Visibility.Collapsed;
                ribbonBtnQuotes.Visibility = Visibility.Collapsed;
                ribbonBtnChart.Visibility = Visibility.Collapsed;
                contextMenu.mnuItemSnapToExcelOrder.Visibility = Visibility.Collapsed;
                ribbonIndicesLimitOrder.Visibility = Visibility.Collapsed;
                ribbonSnapToExcel.Visibility = Visibility.Collapsed;
                Excel.Visibility = Visibility.Visible;
            }
            // The taskbar order summary is collapsed on both login and logout.
            ucTaskbarOrderSummary.Visibility = Visibility.Collapsed;

            Utility.SetTradeOption(ribbonTrading, isVisible);
            Utility.SetTradeOption(ribbonSmartorder, isVisible);
            Utility.SetTradeOption(btnUnlock, isVisible);
            Utility.SetTradeOption(ribbonGlobalorder, isVisible);
            Utility.SetTradeOption(ribbonPortfolioMF, isVisible);
            Utility.SetTradeOption(ribbonPortfolioEquity, isVisible);
            Utility.SetTradeOption(ribbonMarketWatchPriceStreamer, isVisible);


            RefreshMarketWatchMenus();

            if (UserInfo.UserType == Constants.UserType.RM)
            {
                if (!Constants.IsTOTP2FAAuthanticationEnabled)
                {
                    generateToken.Visibility = Visibility.Visible;
                    // The PIN group is shown only to the RM whose user name matches
                    // CORPORATECLIENTCODE, only while signed in, and only without TOTP 2FA.
                    // generateToken does not depend on isVisible here.
                    if (UserInfo.UserName.IsEqual(Constants.CORPORATECLIENTCODE))
                    {
                        if (isVisible)
                            RGGeneratePin.Visibility = Visibility.Visible;
                        else
                            RGGeneratePin.Visibility = Visibility.Collapsed;
                    }
                    else
                        RGGeneratePin.Visibility = Visibility.Collapsed;
                }
                else
                {
                    generateToken.Visibility = Visibility.Collapsed;
                    RGGeneratePin.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                generateToken.Visibility = Visibility.Collapsed;
                RGGeneratePin.Visibility = Visibility.Collapsed;
            }

            RoLixRules.SetRoLixMenuVisibility(isVisible);

            //Trusted TOTP
            if (isVisible)
            {
                if (UserInfo.UserType == Constants.UserType.RM)
                {
                    if (!Constants.IsTrustedTOTPDisabled)
                    {
                        RadioButtonNoti.Visibility = Visibility.Visible;

                        // Registered and UnSubscribed users both get the Unsubscribe label. Every
                        // other registration state gets Subscribe.
                        if (Constants.RMTrustedTOTPFlag == Constants.TOTPRegistration.Registered || Constants.RMTrustedTOTPFlag == Constants.TOTPRegistration.UnSubscribed)
                        {
                            MenuHelp.LoadMenuItemDisplayName(menuItemTrustedTOTP, Pelralix.TradeTiger.Global.MessageInfo.TOTPUnsubscribe);
                        }
                        else
                            MenuHelp.LoadMenuItemDisplayName(menuItemTrustedTOTP, Pelralix.TradeTiger.Global.MessageInfo.TOTPSubscribe);
                    }
                    else
                    {
                        RadioButtonNoti.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    RadioButtonNoti.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                RadioButtonNoti.Visibility = Visibility.Collapsed;
            }



            //Advanced Bulk Orders

            if (!Constants.IsAdvBulkEnabled)
            {
                btnBulkOrder.Visibility = Visibility.Collapsed;
                contextMenu.mnuItemAddBulkOrder.Visibility = Visibility.Collapsed;
                mktCMenu.mnuItemAddBulkOrder.Visibility = Visibility.Collapsed;
            }
            //RL Portfolio Var
            if (isVisible)
            {
                if (UserInfo.UserType == Constants.UserType.RM)
                {
                    // The portfolio VaR button appears only for an RM who is not in portfolio-VaR
                    // login mode and is allowed RL risk.
                    if (!SpecificationRMClientLogin.IsRLLoginWithPortfolioVar())
                    {
                        if (SpecificationRMClientLogin.IsRLRiskAllowToUser())
                        {
                            btnRLPortfolioVar.Visibility = Visibility.Visible;
                            MenuHelp.LoadMenuItemDisplayName(menuItemPortfolioVarInRoLix, WebLinks.MENUROLIXPORTFOLIOVAR);
                        }
                        else
                        {
                            btnRLPortfolioVar.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        btnRLPortfolioVar.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    btnRLPortfolioVar.Visibility = Visibility.Collapsed;
                }

            }
            else
            {
                btnRLPortfolioVar.Visibility = Visibility.Collapsed;
            }


            MenuMFReport.Visibility = isVisible == true ? Visibility.Visible : Visibility.Collapsed;
            if (isVisible)
            {
                if (UserInfo.UserType == Constants.UserType.RM)
                {
                    if (SpecificationRMClientLogin.IsMFOpenWebApiLoginAllowed())
                    {
                        RadioButtonNotiMFwebapi.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        RadioButtonNotiMFwebapi.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    RadioButtonNotiMFwebapi.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                RadioButtonNotiMFwebapi.Visibility = Visibility.Collapsed;
            }

            if (isVisible)
            {
                if (UserInfo.UserType == Constants.UserType.RM)
                {
                    // The client services group starts collapsed for an RM. It is shown if either
                    // segment activation or client services and modification are allowed.
                    RGClientServices.Visibility = Visibility.Collapsed;
                    // Segment activation also needs at least one of the five segments to be OPEN.
                    if ((Constants.TradeStatusNSECash == Constants.TradeStatus.OPEN
                        || Constants.TradeStatusNSEFO == Constants.TradeStatus.OPEN
                        || Constants.TradeStatusBSECash == Constants.TradeStatus.OPEN
                        || Constants.TradeStatusCurrency == Constants.TradeStatus.OPEN
                        || Constants.TradeStatusCommodity == Constants.TradeStatus.OPEN)
                        && SpecificationRMClientLogin.IsSegmentActivationAllowed())
                    {
                        btnSegmentActivation.Visibility = Visibility.Visible;
                        RGClientServices.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btnSegmentActivation.Visibility = Visibility.Collapsed;
                    }

                    if (SpecificationRMClientLogin.IsClientServiceAllowed() || SpecificationRMClientLogin.IsClientModificationAllowed())
                    {
                        btnClientServices.Visibility = Visibility.Visible;
                        RGClientServices.Visibility = Visibility.Visible;
                    }
                }
                else if (UserInfo.UserType == Constants.UserType.BranchUser)
                {
                    btnSegmentActivation.Visibility = Visibility.Collapsed;
                    if (Constants.IsNewKYC)
                    {
                        btnNewKYC.Visibility = Visibility.Visible;
                        RGClientServices.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btnNewKYC.Visibility = Visibility.Collapsed;
                        RGClientServices.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    RGClientServices.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                btnSegmentActivation.Visibility = Visibility.Collapsed;
                btnNewKYC.Visibility = Visibility.Collapsed;
                RGClientServices.Visibility = Visibility.Collapsed;
                btnClientServices.Visibility = Visibility.Collapsed;
            }

        }

        public void LoginMenusVisibility(bool isVisible)
        {
            try
            {
                // When called off the UI thread, the call is re-queued onto the dispatcher and the
                // method returns without waiting. Any changes happen later, on the UI thread.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    DispatcherOperation operation = Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => LoginMenusVisibility(isVisible)));
                }
                else if (isVisible)
                {
                    LoginControl.Visibility = Visibility.Visible;
                    GridTradeTiger.Visibility = Visibility.Collapsed;
                }
                else
                {
                    LoginControl.Visibility = Visibility.Collapsed;
                    GridTradeTiger.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// This builds the report request header for request type 1953, with a checksum of that
        /// type against HeaderLoginName. It returns the encoded header string, or an empty string
        /// on any failure, so callers must handle an empty result.
        /// </summary>
        private string getHeader()
        {
            try
            {
                OrderReportHeader header = new OrderReportHeader();
                header.sessionID = Constants.SessionID.ToString();
                int requestType = 1953;
                header.requestType = requestType.ToString();
                header.bFlagPinAuth = UtilityFunctions.GetChecksum(requestType.ToString(), Constants.HeaderLoginName);
                header.version = Constants.HeaderVersion;
                header.clientCode = Constants.HeaderClientCode;
                header.userID = Constants.HeaderClientCode;
                // An empty responseType is sent as a blank field, not omitted.
                header.responseType = "";
                header.LoginName = Constants.HeaderLoginName;
                return Juggad.EncodeString(header.ToString(), Constants.CALLERJUGGAD, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// This builds the query string from fixed prefix and suffix constants, joined with
        /// '&amp;'. The checksum covers the literal 5556 and the login name.
        /// </summary>
        private string getQueryString()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                int clientCode = 5556;
                sb.Append(Constants.QueryPrefix)
                    .Append("&")
                    .Append(Constants.SessionID)
                    .Append("&")
                    .Append(clientCode)
                    .Append("&")
                    .Append(UtilityFunctions.GetChecksum(clientCode.ToString(), Constants.HeaderLoginName))
                    .Append("&")
                    .Append(Constants.HeaderVersion)
                    .Append("&")
                    .Append(Constants.HeaderLoginName)
                    .Append(Constants.QueryFieldSeparator)
                    .Append(Constants.QueryLastFetchedTime);
                DateTime dateTime = DateTime.Now;
                // The timestamp is local time formatted as day-month-year, for example
                // 05-03-2024T14:07:09, which is not ISO order.
                sb.Append(dateTime.ToString("dd-MM-yyyyTHH:mm:ss"))
                    .Append("&")
                    .Append(Constants.QuerySuffix);
                // The whole string comes back as it is, with no URL encoding of any of its fields.
                return sb.ToString();

            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
                return string.Empty;
            }

        }
    }
}
