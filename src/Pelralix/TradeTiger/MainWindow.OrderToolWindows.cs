using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WebLinks = Pelralix.TradeTiger.Links.WebLinks;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        public void MFOrderWindow()
        {
            try
            {
                if (LoginData.IsUserAuthenticated)
                {
                    if (UserLoginInfo.Instance.isDrvUser)
                    {
                        if (AppSetting.Instance.IsAdvanceOrderEnabled)
                        {
                            if (CurrentUserSetting.Instance.userType == Constants.User.Dealer)
                            {
                                // A derivatives dealer with advance order enabled is blocked from
                                // mutual-fund orders; every other combination falls through to the
                                // token check.
                                var result = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.FunctionalityDisabled, Properties.Resources.WindowHeaderInformation, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                return;
                            }
                        }
                    }

                    // The token is looked up by user name; an empty or null result means no
                    // mutual-fund holder id exists for this user and the screen is not opened.
                    ix = LoginData.GetToken(CurrentUserSetting.Instance.UserName);

                    if (string.IsNullOrEmpty(ix))
                    {
                        var result = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.HolderIdNotFound, Properties.Resources.WindowHeaderInformation, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                        return;
                    }

                    if (!JAConstant.Instance.dicMFAuthHolder.ContainsKey(ix))
                    {
                        JAConstant.Instance.dicMFAuthHolder.Add(ix, new MFAuthentication());
                        // The holder entry and the UCC-to-holder mapping are added together, only
                        // the first time this holder id is seen, so later opens reuse the same
                        // MFAuthentication object instead of replacing it.
                        LoginData.AddMappingForUCCHolderId(CurrentUserSetting.Instance.UserName, ix);
                    }

                    // Read back from the dictionary rather than using a fresh object, so the order
                    // screen always works with the one authentication instance cached for this
                    // holder id.
                    objMFAuthentication = JAConstant.Instance.dicMFAuthHolder[ix];

                    // Order data must be set before the screen opens, since the screen is opened
                    // only by key and receives no data of its own.
                    OrderFactory.SetOrderData(objMFAuthentication, MFAccessInvoke.CreateOrder);
                    WindowManager.OpenMFOrderScreen(this, Constants.CreateMFOrderWindowKey);
                }
                else
                {
                    // Reached only when the user is not authenticated; the message treats that
                    // case as the feature being outside the subscription.
                    var result = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.FeatureNotInSubscriptionList, Properties.Resources.WindowHeaderInformation, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a caller never sees an exception from
                // opening the mutual-fund order screen.
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "MFOrderWindow", ex);
            }
        }

        /// <summary>
        /// Hovering the new order window marks bulk orders as coming from the order screen.
        /// </summary>
        private void ToolWndCashReport_MouseEnter(object sender, MouseEventArgs e)
        {
            Data.Instance.SetBulkOrderType(Constants.BulkOrderType.OrderScreen);
        }

        private void CashReportWindow_GotFocus(object sender, RoutedEventArgs e)
        {
            // Opens the ribbon tab only when it is not already selected, so refocusing the report
            // does not reselect it.
            if (!ta.IsSelected)
            {
                CommonFunctions.OpenRibbonTab(ribbonMain, ta);
            }
        }

        /// <summary>
        /// Unlike the cash report, this opens the ribbon tab on every focus without checking
        /// whether it is already selected.
        /// </summary>
        void FNOReportWindow_GotFocus(object sender, RoutedEventArgs e)
        {
            CommonFunctions.OpenRibbonTab(ribbonMain, ta);
        }

        /// <summary>
        /// Fills the option calculator from the selected market watch row; for a non-option row or
        /// no selection it only fills scrip details and syncs the workspace.
        /// </summary>
        public void OptionCalc()
        {
            Tick selectedTick = null;
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    selectedTick = GlobalData.Instance.GetSelectedRow(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].View);
                }
                if (selectedTick != null)
                {
                    if (selectedTick.InstrumentType.Equals("OPTSTK") || selectedTick.InstrumentType.Equals("OPTIDX") || selectedTick.InstrumentType.Equals("OPTCUR"))
                    {
                        CommonFunctions.FillScripDetails(this, Constants.OptionsOfCalculator, null, false);
                        var data = CommonFunctions.IsWorkSpaceSynchronized(this, Constants.OptionsOfCalculator, true);
                        // Calculation runs only if at least one option field converts to a
                        // positive number; otherwise the details are filled and nothing is
                        // calculated.
                        if (CommonFunctions.ConvertToLong(selectedTick.ExpiryDate) > 0 || CommonFunctions.ConvertToLong(selectedTick.ExpiryDateYear) > 0 || CommonFunctions.ConvertToLong(selectedTick.StrikePrice) > 0 || CommonFunctions.ConvertToLong(selectedTick.OptionType) > 0)
                        {
                            // The ticker is split by the ticker separator; element 1 is read as
                            // the expiry and element 3 as the token, so the ticker needs at least
                            // four parts or this throws into the catch.
                            string[] _locTickerArr = selectedTick.Ticker.Split(TickerArr.token_Separator.ToCharArray());
                            string _locSid = _locTickerArr[1];
                            string _locToken = _locTickerArr[3].ToString();
                            DateTime expiryDate = new DateTime();
                            expiryDate = new DateTime(1990, 1, 1);
                            int numberOfDaysRemaining;
                            // A non-positive expiry falls back to one day remaining, so the
                            // calculator is never given zero from a missing expiry.
                            if (Utility.ConvertToInt(_locSid.Trim()) > 0)
                            {
                                expiryDate = CommonFunctions.ConvertToDateTime(_locSid);
                                // Days are counted from today's date at midnight; an expiry three
                                // days ahead gives 3.
                                TimeSpan time = expiryDate - CommonFunctions.GetDateWithoutTime();
                                numberOfDaysRemaining = time.Days;
                            }
                            else
                            {
                                numberOfDaysRemaining = 1;
                            }
                            string strightForwardFuture = string.Empty;
                            // Currency options format the strike with the future-value resource;
                            // other options are rounded to two decimals, so a strike of 1250.5
                            // becomes "1250.50".
                            if (selectedTick.InstrumentType.Equals("OPTCUR"))
                            {
                                strightForwardFuture = string.Format(Properties.Resources.FutureValue, Convert.ToDecimal(selectedTick.Strike));

                            }
                            else
                            {
                                var data1 = selectedTick.Strike;
                                strightForwardFuture = CommonFunctions.ConvertToStringWith2DecimalPoint(ref data1);
                            }
                            GlobalData.Instance.OptionCalculatorControl.Calculate(strightForwardFuture, _locToken, numberOfDaysRemaining.ToString());
                        }
                        // Returns so the generic fill below does not run a second time for an
                        // option row.
                        return;
                    }
                }
                CommonFunctions.FillScripDetails(this, Constants.OptionsOfCalculator, null, false);
                var result = CommonFunctions.IsWorkSpaceSynchronized(this, Constants.OptionsOfCalculator, true);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter(ex);
            }
        }

        public void CreateOptionCalcToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false)
        {
            try
            {
                if (GlobalData.Instance.OptionCalculatorControl == null)
                {
                    GlobalData.Instance.CreateOptionCalculatorControl();
                }
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    //Create a new tool window configred to dock the tool window when it is opened.    
                    jn = XBlock.CreateToolWindow();
                    jn.KeyUp += ToolWindow_KeyUp;
                    jn.AcceptsActivation = false;

                    jn.Content = GlobalData.Instance.OptionCalculatorControl;
                    jn.Key = toolWndKey;
                    jn.Name = toolWndKey;
                    KeyboardNavigation.SetTabIndex(jn, 0);
                    jn.Title = Properties.Resources.WindowHeaderOptionCalculator;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(jn);

                    // Centres the floating window on the primary screen: the offsets are half the
                    // 700 by 210 size.
                    jn.FloatingLocation = new System.Windows.Point(SystemParameters.FullPrimaryScreenWidth / 2 - 350, SystemParameters.FullPrimaryScreenHeight / 2 - 105);
                    jn.FloatingSize = new Size(700, 210);

                }
                else
                {
                    jn = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    jn.Content = GlobalData.Instance.OptionCalculatorControl;
                }

                // The help icon is added on both new and reused windows.
                var guideIcon = this.AddLearnIconInHeader(jn, Constants.OptionCalculator, string.Empty);
                UATOptionCalc OptionCalcUAT = Pelralix.TradeTiger.Global.UAT.UATHelper.InitOptionCalcUAT();
                OptionCalcUAT.LayoutName = layoutName;
                UATLogger.Log(OptionCalcUAT);

            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter("CreateOptionCalcToolWindow in MainWindow Market Depth : ", ex);
            }
        }

        public void CreateOrderToolWindow(string toolWndKey)
        {
            try
            {
                if (GlobalData.Instance.OrderControl == null)
                {
                    GlobalData.Instance.CreateOrderControl();
                }
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    ToolWndOrder = XBlock.CreateToolWindow();
                    ToolWndOrder.KeyUp += ToolWindow_KeyUp;
                    // The order window can only float; every docking option is turned off and it
                    // is kept out of the windows menu.
                    ToolWndOrder.ShowInWindowsMenu = false;
                    ToolWndOrder.AllowFloat = true;
                    ToolWndOrder.AllowDockBottom = false;
                    ToolWndOrder.AllowDockLeft = false;
                    ToolWndOrder.AllowDockRight = false;
                    ToolWndOrder.AllowDockTabbed = false;
                    ToolWndOrder.AllowDockTop = false;
                    ToolWndOrder.AcceptsActivation = false;
                    ToolWndOrder.CanSplitWhenDockedInToolWindowHost = false;
                    ToolWndOrder.Key = toolWndKey;
                    ToolWndOrder.Name = toolWndKey;
                    KeyboardNavigation.SetTabIndex(ToolWndOrder, 0);
                    ToolWndOrder.Content = GlobalData.Instance.OrderControl;
                    ToolWndOrder.Title = Properties.Resources.WindowHeaderOrder;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(ToolWndOrder);

                    // The Loaded handler is called directly with null arguments so the shared
                    // order control initialises as soon as its window is first created.
                    GlobalData.Instance.OrderControl.OrderControl_Loaded(null, null);
                    // Offsets of 375 and 67 place it roughly centred; its size then follows its
                    // content.
                    ToolWndOrder.FloatingLocation = new System.Windows.Point(SystemParameters.FullPrimaryScreenWidth / 2 - 375, SystemParameters.FullPrimaryScreenHeight / 2 - 67);
                    ToolWndOrder.FloatingSizingBehavior = FloatSizingBehavior.DynamicallySizeWithContent;
                }
                else
                {
                    ToolWndOrder = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    ToolWndOrder.Content = GlobalData.Instance.OrderControl;
                    ToolWndOrder.FloatingSizingBehavior = FloatSizingBehavior.DynamicallySizeWithContent;
                }
                // Focus goes to the container holding the window; if the parent is not a
                // ToolWindowContainer, null is passed.
                GlobalData.SetFocus(this, ToolWndOrder.Parent as ToolWindowContainer);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter("CreateOrderToolWindow in MainWindow Order : ", ex);
            }
        }

        public void CreateOrderToolWindowNew(string toolWndKey)
        {
            try
            {
                if (GlobalData.Instance.OrderControlNew1 == null)
                {
                    GlobalData.Instance.CreateOrderControlNew();
                }
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    ToolWndOrderNew = XBlock.CreateToolWindow();
                    ToolWndOrderNew.KeyUp += ToolWindow_KeyUp;
                    ToolWndOrderNew.MouseEnter += ToolWndCashReport_MouseEnter;
                    ToolWndOrderNew.ShowInWindowsMenu = false;
                    ToolWndOrderNew.AllowFloat = true;
                    ToolWndOrderNew.AllowDockBottom = false;
                    ToolWndOrderNew.AllowDockLeft = false;
                    ToolWndOrderNew.AllowDockRight = false;
                    ToolWndOrderNew.AllowDockTabbed = false;
                    ToolWndOrderNew.AllowDockTop = false;
                    ToolWndOrderNew.AcceptsActivation = false;
                    ToolWndOrderNew.CanSplitWhenDockedInToolWindowHost = false;
                    ToolWndOrderNew.Key = toolWndKey;
                    ToolWndOrderNew.Name = toolWndKey;
                    KeyboardNavigation.SetTabIndex(ToolWndOrderNew, 0);
                    ToolWndOrderNew.Content = GlobalData.Instance.OrderControlNew1;
                    ToolWndOrderNew.Title = Properties.Resources.WindowHeaderOrder;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(ToolWndOrderNew);
                    // Places the window 20% of the screen width from the left and half the screen
                    // height from the top; on a 1920 by 1080 screen that is (384, 540).
                    ToolWndOrderNew.DockedLocation = new System.Windows.Point((SystemParameters.FullPrimaryScreenWidth - (SystemParameters.FullPrimaryScreenWidth * .8)), (SystemParameters.FullPrimaryScreenHeight - SystemParameters.FullPrimaryScreenHeight * .5));
                }
                else
                {
                    ToolWndOrderNew = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // Activation is turned off again on reuse before the window is activated
                    // below.
                    ToolWndOrderNew.AcceptsActivation = false;
                    ToolWndOrderNew.Content = GlobalData.Instance.OrderControlNew1;
                }
                ToolWndOrderNew.Activate(true);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter("CreateOrderToolWindowNew in MainWindow Order : ", ex);
            }
        }
    }
}
