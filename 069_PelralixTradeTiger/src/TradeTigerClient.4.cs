using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.OrderReport.UserControls;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;

using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.BulkOrder;

using System.Windows.Controls.Primitives;

using System.Windows.Interop;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region OrderWindow methods

        void AttachOrderEvents()
        {
            try
            {
                // A new OrderControl is created on every call with nothing checking first. Calling
                // this again replaces OrderControlObj, and the handlers on the earlier instance
                // are left attached to it.
                OrderControlObj = new Order.OrderControl();
                OrderControlObj.OnLoadScripForOrder += OrderControlObj_OnLoadScripForOrder;
                OrderControlObj.OnReqForOrder += OnReqForOrder;
                OrderControlObj.OnTickReqForOrder += OrderControlObj_OnTickReqForOrder;
                OrderControlObj.OnResearchSqrOff += OrderControlObj_OnResearchSqrOff;
                OrderControlObj.OnOrderTradeConfirmation += OrderControlObj_OnOrderTradeConfirmation;
                OrderControlObj.OnAction += OrderControl_OnAction;

                OrderControlObj.OnToolWindowSize += OrderControlObj_OnToolWindowSize;
                OrderControlObj.OnOpenLink += OrderControl_OnOpenLink;
                OrderControlObj.OnUnLock += OrderControlObj_OnUnLock;
                OrderControlObj.OnLogger += OrderControl_OnLogger;



            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void AttachOrderWindowEvents()
        {
            try
            {
                // The order window and its handlers are built only once. A second call returns
                // early, so the handlers, including the IgniteUtility pop-up subscription, are
                // never attached twice.
                if (OrderWindow != null)
                {
                    return;
                }
                OrderWindow = new OrderControlNew();
                OrderWindow.OnLoadScripForOrder += OrderWindowNew_OnLoadScripForOrder;
                OrderWindow.OnReqForOrder += OrderWindowNew_OnReqForOrder;
                OrderWindow.OnTickReqForOrder += OrderWindowNew_OnTickReqForOrder;
                OrderWindow.OnOrderTradeConfirmation += OrderWindowNew_OnOrderTradeConfirmation;
                OrderWindow.OnToolWindowSize += OrderWindowNew_OnToolWindowSize;
                OrderWindow.OnUnLock += OrderControlObj_OnUnLock;
                IgniteUtility.Reference.OnPopUpOrder += IgniteUtility_OnPopUpOrder;
                OrderWindow.OnOpenLink += OrderWindowNew_OnOpenLink;
                OrderWindow.OnBigTradeReqForOrder += new OnBigTradeReqForOrderHandler(OrderWindowNew_OnBigTradeReqForOrder);
                OrderWindow.OnShowBTPlusTnC += OrderWindow_OnShowBTPlusTnC;
                // The handlers assigned with "=" replace any earlier delegate rather than adding
                // to it. The window therefore holds a single target for each of them.
                OrderWindow.OnOpenBigTradeTnC = OrderWindow_OnOpenBigTradeTnC;
                OrderWindow.OnSpanRequest += OrderWindow_OnSpanRequest;
                // The cash-margin request uses the same handler as the SPAN request, so both go
                // through OrderWindowSpanRequest.
                OrderWindow.OnCashMarginRequest += OrderWindow_OnSpanRequest;
                OrderWindow.OnCashMarginEnableChanged += OrderWindow_OnCashMarginEnableChanged;
                OrderWindow.OnMarginRequest += OrderWindow_OnMarginRequest;
                OrderWindow.OnShowKYCMsg = ShowKYCMsg;
                OrderWindow.OnPushToBulkOrder = OrderWindow_OnPushToBulkOrder;
                OrderWindow.OnShowDDPILink = ShowDDPILink;
                OrderWindow.OnUpdatePriceInTitleBarEvent += OrderWindowNew_OnUpdatePriceInTitleBarEvent;
                OrderWindow.OnShowEDisLink = OrderWindow_OnShowEDisLink;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }

        }

        private void OrderWindow_OnShowEDisLink(BrowserOptions browserOption)
        {
            try
            {
                Reference_ShowBrokerageBrowser(browserOption);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + EventArgs.Empty + Logger.Logger.GetExceptionDetails(ex));
            }
        }


        private void OrderWindow_OnPushToBulkOrder(List<IOrder> lstOrders, int type)
        {
            try
            {
                AdvanceBulkOrder.Instance.OpenWindow(AdvanceBulkOrderWindow, lstOrders, type);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }


        void OrderWindow_OnMarginRequest(string orderNumber)
        {
            this.MarginRequest.OrderWindowMarginRequest(orderNumber, false);
        }

        void OrderWindowNew_OnUpdatePriceInTitleBarEvent(Pelralix.TradeTiger.DataModel.Tick nfTick)
        {
            try
            {
                if (MainWindow.Reference.ToolWndOrderNew == null)
                {
                    return;
                }
                ToolWindowContainer toolWindowContainer = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                if (toolWindowContainer == null)
                {
                    Logger.Logger.Instance.LogError("OrderUpperBar_OnToolWindowSize:toolWindowContainer is null");
                    return;
                }
                DockPanel topbar = toolWindowContainer.GetFirstDescendant("DP_Window_Top", toolWindowContainer) as DockPanel;
                if (topbar == null)
                {
                    return;
                }
                // Children are keyed by name, so two StackPanels with the same name in the top bar
                // would make Add throw. The exception is only logged and the title is not updated.
                Dictionary<string, UIElement> frameworkElements = new Dictionary<string, UIElement>();
                foreach (var item in topbar.Children)
                {
                    if (item is StackPanel)
                    {
                        FrameworkElement _f = item as FrameworkElement;
                        if (_f != null)
                            frameworkElements.Add(_f.Name, item as UIElement);
                    }
                }
                if (frameworkElements.ContainsKey("SP_Title"))
                {
                    OrderControlNew order = MainWindow.Reference.ToolWndOrderNew.Content as OrderControlNew;
                    if (order != null)
                    {
                        if (order.MaxProperties != null)
                        {
                            TradeTigerClient.Reference.SetTitle(frameworkElements["SP_Title"] as StackPanel, order.MaxProperties.FuturePlace);
                            TradeTigerClient.Reference.SetTitle(order.MaxProperties);

                            if (nfTick != null)
                            {
                                // A tick updates the CMP of the current symbol first. Only when it
                                // does not match does the code check it against the user-defined
                                // scrip.
                                if (OrderWindow.CurrentTradingSymbol != null && nfTick.ScripCode == OrderWindow.CurrentTradingSymbol.ScripCode)
                                {
                                    OrderWindow.UpdateCmp(nfTick);
                                }
                                else if (OrderWindow.UserDefined != null && nfTick.ScripCode == OrderWindow.UserDefined.ScripCode)
                                {
                                    OrderWindow.UpdateUserDefinedCmp(nfTick);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        void OrderWindow_OnCashMarginEnableChanged()
        {
            try
            {
                if (MainWindow.Reference.ToolWndOrderNew == null)
                {
                    return;
                }
                ToolWindowContainer toolWindowContainer = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                if (toolWindowContainer == null)
                {
                    Logger.Logger.Instance.LogError("OrderUpperBar_OnToolWindowSize:toolWindowContainer is null");
                    return;
                }
                DockPanel topbar = toolWindowContainer.GetFirstDescendant("DP_Window_Top", toolWindowContainer) as DockPanel;
                if (topbar == null)
                {
                    // If the top bar cannot be found, the tool window is switched to auto-size and
                    // the button state is left unchanged.
                    MainWindow.Reference.ToolWndOrderNew.FloatSizingBehavior = FloatSizingBehavior.AutoSize;
                    return;
                }
                Dictionary<string, UIElement> frameworkElements = new Dictionary<string, UIElement>();
                foreach (var item in topbar.Children)
                {
                    if (item is TitleBarButton)
                    {
                        FrameworkElement _f = item as FrameworkElement;
                        if (_f != null)
                            frameworkElements.Add(_f.Name, item as UIElement);
                    }
                }

                if (frameworkElements.ContainsKey("BT_CashOrderEnable"))
                {
                    OrderControlNew order = MainWindow.Reference.ToolWndOrderNew.Content as OrderControlNew;
                    if (order != null)
                    {
                        ((TitleBarButton)frameworkElements["BT_CashOrderEnable"]).IsEnabled = !order.IsCashMargin;
                    }
                    // The enabled-cash icon is loaded only when the button becomes disabled.
                    // Clearing Source first forces the image to be replaced.
                    if (!((TitleBarButton)frameworkElements["BT_CashOrderEnable"]).IsEnabled)
                    {
                        Image cashOrderImage = ((TitleBarButton)frameworkElements["BT_CashOrderEnable"]).Content as Image;
                        if (cashOrderImage != null)
                        {
                            cashOrderImage.Source = null;
                            Uri oUri = new Uri("pack://application:,,,/ThemeResources;component/Images/tooltbar_icon_cash_enabled.png");
                            BitmapImage logoImage = new BitmapImage();
                            logoImage.BeginInit();
                            logoImage.UriSource = oUri;
                            logoImage.EndInit();
                            cashOrderImage.Stretch = Stretch.Fill;
                            cashOrderImage.Source = (ImageSource)logoImage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        void OrderWindow_OnSpanRequest(string orderNumber)
        {
            try
            {
                // An empty or null order number sends no SPAN request.
                if (string.IsNullOrEmpty(orderNumber))
                {
                    return;
                }
                this.SPANRequest.OrderWindowSpanRequest(orderNumber, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        private void OrderWindow_OnShowBTPlusTnC(ProductType productType, Tuple<List<IOrder>, List<string>, string> orderDetails)
        {
            try
            {
                BTPlusTnC tncWindow = new BTPlusTnC(productType);
                tncWindow.Owner = TradeTigerClient.Reference;
                tncWindow.OnAgree += btPlus_Agree;
                bool? dialogResult = tncWindow.ShowDialog();
                // Orders are placed only when the dialog is accepted and the product chosen in the
                // dialog is BigTradePlus. Other products, or a cancel, place nothing.
                if (dialogResult == true)
                {
                    if (tncWindow.ProductType == ProductType.BigTradePlus)
                    {
                        OrderWindow.PlaceBTPlusOrders(true, orderDetails);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + "|" + Logger.Logger.GetExceptionDetails(ex));
            }
        }

        private void OrderWindow_OnOpenBigTradeTnC(ProductType productType)
        {
            try
            {
                // BigTrade opens the commodity terms link for the commodity app and the general
                // link for any other app. Any other product type opens nothing.
                if (productType == ProductType.BigTrade)
                {
                    if (Constants.AppID == Constants.AppIDs.BlackGoldCommodity)
                    {
                        Process.Start(WebLinks.CommBigTradeTnC);
                    }
                    else
                    {
                        Process.Start(WebLinks.BigTradeTnC);
                    }
                }
                else if (productType == ProductType.BigTradePlus)
                {
                    Process.Start(WebLinks.BigTradePlusTnC);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        private void btPlus_Agree()
        {
            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.BTPlusIntraCheckBoxMsg, CaptionInfoMFO.ConnectionnError, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
        }

        /// <summary>
        /// This is the financial control for checking big trade request or else 
        /// </summary>
        /// <param name="nfTick"></param>
        /// <param name="updateMarket"></param>
        public void OrderWindowNew_OnBigTradeReqForOrder(Pelralix.TradeTiger.DataModel.Tick nfTick, short updateMarket)
        {
            try
            {
                // An updateMarket of 1 passes the tick as big-trade data and 2 passes it as offer
                // rates. Any other value is ignored.
                if (updateMarket == 1 && OrderWindow != null)
                {
                    OrderWindow.OnBigTrade(nfTick);
                }

                else if (updateMarket == 2)
                {
                    if (OrderWindow != null)
                    {
                        OrderWindow.OfferRates(nfTick);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void OrderWindowNew_OnTickReqForOrder(string exchange, string scripCode)
        {
            try
            {
                OrderWindow.OnBigTrade(GetTick(exchange, scripCode, Constants.RequestTranCode.TouchLine));
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void OrderWindowNew_OnReqForOrder(string orderNumber)
        {
            this.SPANRequest.OrderWindowSpanRequest(orderNumber, false);
        }

        /// <summary>
        /// This is the event gets fired from the Order Control for setting the TootWindow Size
        /// </summary>
        /// <param name="exchange">Exchange </param>
        /// <param name="advOrderType">AdvOrderType</param>

        public void OrderWindowNew_OnToolWindowSize(Exchange exchange, AdvOrderType advOrderType, ProductType productType, bool isPlanExists, bool isRiskMarginOpen, int RowId = 0)
        {

            // Futures, BigTrade and BigTradePlus are each turned into a flag once, because both
            // sizing branches use them.
            bool isfuturePlace = productType == ProductType.Futures;
            bool isBigTrade = productType == ProductType.BigTrade;
            bool isBigTradePlus = productType == ProductType.BigTradePlus;

            RaftingWindow raftingWindow = null;

            try
            {
                if (MainWindow.Reference.ToolWndOrderNew != null)
                {
                    ToolWindowContainer toolWinMax = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                    // This branch runs only while the window is docked, meaning its container is
                    // not hosted in a RaftingHost. A window that already floats is resized through
                    // its RaftingWindow below, so its position is kept.
                    if (toolWinMax != null && !(toolWinMax.Parent is RaftingHost))
                    {
                        try
                        {
                            Size ordWindowSize = new Size();

                            // Observer users get the wider 900-pixel layout when advance orders
                            // are enabled or when a RowId is passed. Everyone else gets 738. The
                            // rafting branch below repeats the same rule.
                            if (Constants.LoggedInUser == Constants.User.Observer && (UserSignonInfo.Instance.IsAdvanceOrderEnabled || RowId != 0))
                                ordWindowSize.Width = 900;
                            else
                                ordWindowSize.Width = 738;

                            // These heights are for the docked-to-float case. Several of them
                            // differ from the rafting branch for the same inputs. For example, a
                            // commodity exchange with a plan on BigTradePlus gives 297 here and
                            // 320 there. The two tables must be edited separately.
                            switch (advOrderType)
                            {
                                case AdvOrderType.Normal:

                                    if (isPlanExists)
                                        ordWindowSize.Height = 200;
                                    else
                                        ordWindowSize.Height = 153;
                                    // Futures and Options each add 25 pixels and BigTrade adds 50.
                                    // Because productType holds only one value, at most one of
                                    // these increments applies.
                                    if (isfuturePlace || productType == ProductType.Options)
                                        ordWindowSize.Height = ordWindowSize.Height + 25;
                                    if (isBigTrade)
                                        ordWindowSize.Height = ordWindowSize.Height + 50;
                                    break;
                                case AdvOrderType.OCO:
                                case AdvOrderType.AMO:
                                case AdvOrderType.GTT_GTC:
                                    if (Constants.IsCommodityExchange(exchange))
                                    {
                                        if (isPlanExists && isBigTradePlus)
                                            ordWindowSize.Height = 297;
                                        else if (isPlanExists && !isBigTradePlus)
                                            ordWindowSize.Height = 330;
                                        else if (!isPlanExists && isBigTradePlus && advOrderType == AdvOrderType.AMO)
                                            ordWindowSize.Height = 280;
                                        else if (!isPlanExists && isBigTradePlus)
                                            ordWindowSize.Height = 278;
                                        else
                                            ordWindowSize.Height = 308;
                                    }
                                    else
                                    {
                                        if (isPlanExists)
                                            ordWindowSize.Height = 301;
                                        else
                                            ordWindowSize.Height = 254;

                                    }
                                    break;
                                case AdvOrderType.OTO:

                                    ordWindowSize.Height = 308;
                                    break;
                                default:

                                    ordWindowSize.Height = 153;

                                    break;
                            }

                            // Docks the window at 20% of the primary screen width and 50% of its
                            // height from the top-left. On a 1920x1080 screen that is (384, 540).
                            // The size computed above is applied in the same call, so the height
                            // switch must finish before this line.
                            MainWindow.Reference.ToolWndOrderNew.Float(new Point(SystemParameters.PrimaryScreenWidth - (SystemParameters.PrimaryScreenWidth * 0.8), SystemParameters.PrimaryScreenHeight - (SystemParameters.PrimaryScreenHeight * 0.50)), ordWindowSize);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Instance.LogError(ex);
                        }
                    }
                    // The parent is read again because Float in the block above can move the
                    // container under a RaftingHost. The rafting window is then found through
                    // RaftingHost and RaftingWindow so that an already floating window is resized
                    // directly.
                    toolWinMax = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                    if (toolWinMax != null)
                    {
                        RaftingHost host = toolWinMax.Parent as RaftingHost;
                        if (host != null)
                        {
                            raftingWindow = host.Parent as RaftingWindow;
                        }
                    }

                    if (raftingWindow != null)
                    {
                        if (Constants.LoggedInUser == Constants.User.Observer && (UserSignonInfo.Instance.IsAdvanceOrderEnabled || RowId != 0))
                            raftingWindow.Width = 900;
                        else
                            raftingWindow.Width = 738;

                        switch (advOrderType)
                        {
                            case AdvOrderType.Normal:
                                if (isPlanExists)
                                    raftingWindow.Height = 200;
                                else
                                    raftingWindow.Height = 153;
                                if (isfuturePlace || productType == ProductType.Options)
                                    raftingWindow.Height = raftingWindow.Height + 25;
                                if (isBigTrade)
                                    raftingWindow.Height = raftingWindow.Height + 50;
                                break;
                            case AdvOrderType.OCO:
                            case AdvOrderType.AMO:
                            case AdvOrderType.GTT_GTC:
                                if (Constants.IsCommodityExchange(exchange))
                                {
                                    if (isPlanExists && isBigTradePlus)
                                        raftingWindow.Height = 320;
                                    else if (isPlanExists && !isBigTradePlus)
                                        raftingWindow.Height = 350;
                                    else if (!isPlanExists && isBigTradePlus && advOrderType == AdvOrderType.AMO)
                                        raftingWindow.Height = 280;
                                    else if (!isPlanExists && isBigTradePlus)
                                        raftingWindow.Height = 280;
                                    else
                                        raftingWindow.Height = 308;
                                }
                                else
                                {
                                    if (isPlanExists)
                                        raftingWindow.Height = 320;
                                    else
                                        raftingWindow.Height = 280;
                                }
                                break;
                            case AdvOrderType.OTO:
                                raftingWindow.Height = 308;
                                break;
                            default:
                                raftingWindow.Height = 153;
                                break;
                        }
                        // One pixel is added after the height is set. For a Normal order with no
                        // plan on the Futures product the height ends at 153 + 25 + 1 = 179.
                        raftingWindow.Height = raftingWindow.Height + 1;
                    }
                }
                // This step is skipped when the window is docked and no rafting window was found,
                // so the risk-margin height is applied only to a floating window.
                if (isRiskMarginOpen && raftingWindow != null)
                {
                    // The risk-margin panel needs another 50 pixels. Subtracting one pixel after
                    // that leaves the height changed twice, not once, and the net gain is 49. For
                    // example, 179 becomes 229 and then 228.
                    raftingWindow.Height = raftingWindow.Height + 50;
                    raftingWindow.Height = raftingWindow.Height - 1;
                }
                // The maximised title is refreshed even when no size change happened. OrderWindow
                // must already exist here, because a null OrderWindow throws and the exception is
                // only logged.
                TradeTigerClient.Reference.SetMaxTitle(MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer, advOrderType, OrderWindow.MaxProperties);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void OrderWindow_OnAction(IOrder order)
        {
            Reference_OnAction(order);
        }
        #endregion

        #region Modify oginal trade method

        /// <summary>
        /// The original trade is modified only for the exchanges listed below, and only when that
        /// exchange's reverse scrip master has entries. An empty master, or any other exchange,
        /// does nothing.
        /// </summary>
        private void ModifyOrderControl_ModifyOriginalTrade(Exchange exchange)
        {
            try
            {
                switch (exchange)
                {
                    case Exchange.BSE_CURRENCY:

                        if (this.FeedServerExchanges.BCExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickBSECurrency, this.FeedServerExchanges.BCExchange.ReverseScripMaster);
                        }
                        break;
                    // MCX uses the BF scrip master and the TickBFuture tick.
                    case Exchange.MCX:

                        if (this.FeedServerExchanges.BFExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickBFuture, this.FeedServerExchanges.BFExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.MX_CURRENCY:

                        if (this.FeedServerExchanges.MXExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickMXCurrency, this.FeedServerExchanges.MXExchange.ReverseScripMaster);
                        }
                        break;
                    // NONAME_F is matched with the RM scrip master.
                    case Exchange.NONAME_F:

                        if (this.FeedServerExchanges.RMExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickRMFuture, this.FeedServerExchanges.RMExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.NCDEX:
                        if (this.FeedServerExchanges.NXExchange.ReverseScripMaster.Count > 0)
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickNXFuture, this.FeedServerExchanges.NXExchange.ReverseScripMaster);
                        break;
                    case Exchange.NSE_CURRENCY:
                        if (this.FeedServerExchanges.NCExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickNSECurrency, this.FeedServerExchanges.NCExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.RACX_CDS:
                        if (this.FeedServerExchanges.RNExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickRACurrency, this.FeedServerExchanges.RNExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.NSE_FO:
                        if (this.FeedServerExchanges.NFExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickNSEFuture, this.FeedServerExchanges.NFExchange.ReverseScripMaster);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }
        #endregion

    }

}
