using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Markup;
using System.Windows.Controls;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using Pelralix.TradeTiger.TradeTigerLayer;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.CustomMessageBox;
using System.ServiceModel;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MFOrder;
using System.Windows.Input;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Chart;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region Method - OrderTitleIcon_Click

        //Ref - Proc - ource 1.2
        //Title Icon
        //Proc Code - OrderTitleIcon_Click

        private void OrderTitleIcon_Click(object sender, RoutedEventArgs e)
        {
            // Every failure in this handler is only written to the trace log, so a bad Tag or
            // missing symbol shows nothing to the user.
            try
            {
                TitleBarButton titleBarButton = sender as TitleBarButton;
                if (titleBarButton == null)
                    return;
                // Tag.ToString() throws when a TitleBarButton has no Tag; that exception ends in
                // the catch below and is only logged, so every title button needs a Tag matching
                // one of the cases.
                switch (titleBarButton.Tag.ToString())
                {
                    case Constants.IconSettings:
                        OrdSettingRoutedEventArgs routedEventargs = new OrdSettingRoutedEventArgs();
                        routedEventargs.SettingsRoute = SettingsInvoke.Order;
                        Setting_Request(null, routedEventargs);
                        break;
                    case Constants.IconIndex:
                        {
                            // The order form opens only when a symbol with a tick is selected;
                            // otherwise the button does nothing.
                            if (PelralixClient.SelectedSymbol != null && PelralixClient.SelectedSymbol.Tick != null)
                            {
                                Open_WindowSettings(PelralixClient.SelectedSymbol.Tick);
                            }
                            break;
                        }
                    case Constants.IconBidLock:
                        {
                            // A locked terminal ignores the bid-lock button and shows no message.
                            if (Constants.IsTerminalLocked)
                                return;
                            if (Constants.UserReference != Constants.UserType.Dealer)
                            {
                                // The verify request and the lock-file check run only when own()
                                // is true; the order request is sent first, then the lock details
                                // file is verified on the same route.
                                if (own())
                                {
                                    PelralixClient.Order_Request(this, new OrderEventArgs(string.Empty, string.Empty, Constants.ROUTE_VERIFY));
                                    GeneralEvents.Reference.VerifyLockDetailsFile(this, Constants.ROUTE_VERIFY, true);
                                }

                            }
                            else
                            {
                                // Dealers get only a warning box; the result is not used.
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(Constants.Msg_IsLocked, Constants.TT_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                            }

                            break;
                        }
                    case Constants.IconCash:
                        {
                            // The cash button does nothing at all in the Apex build.
                            if (Constants.AppID == Constants.AppIDs.Apex)
                                return;
                            if (PelralixClient.SelectedSymbol != null)
                            {
                                // Orders opened for derivatives keep their side; the check reads
                                // SelectedSymbol, so it must stay after the null test above.
                                if (IsDerivativeOrderInvoke())
                                    return;
                                // Tick is read without a null check here, unlike the IconIndex
                                // case, so a symbol with no tick fails on the next line and is
                                // only logged.
                                IOrder order = PelralixClient.SelectedSymbol.Tick;

                                // Cover stop-loss orders keep their side, so the cash button does
                                // nothing for them.
                                if (order.AdvOrderType == AdvOrderType.Cover_StopLossOrder)
                                    return;

                                // MCD and NCD orders are never switched by this button.
                                if (order.Exchange == Exchange.MCD || order.Exchange == Exchange.NCD)
                                    return;

                                // On NSE and BSE only the Admin login may switch sides; every
                                // other user returns here without change.
                                if ((order.Exchange == Exchange.NSE || order.Exchange == Exchange.BSE) && Constants.LoggedInUser != Constants.User.Admin)
                                    return;

                                // Flipping IsBuy before SetConnectUi is what turns the open order
                                // form from buy to sell or back; reversing these two lines would
                                // redraw the form with the old side.
                                PelralixClient.SelectedSymbol.IsBuy = !PelralixClient.SelectedSymbol.IsBuy;
                                PelralixClient.SetConnectUi(order.Exchange, order.AdvOrderType, order.ProductType, order.IsCoverEnabled, PelralixClient.SelectedSymbol.IsBuy.Value, 0);
                            }


                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {

                Logger.Logger.Log(ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion

        #region Method - OrderTitleLtp_Click

        /// <expdoc>
        /// <para>OrderTitleLtp_Click method is used to Event for a selected symbol when we click in LTP in the Title bar</para> 
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //LTP Change
        //Proc Code - OrderTitleLtp_Click
        private void OrderTitleLtp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hyperlink hyperlink = sender as Hyperlink;
                if (hyperlink == null || hyperlink.Tag == null)
                    return;

                string orderConstant = hyperlink.Tag as string;
                if (!string.IsNullOrEmpty(orderConstant))
                {
                    Tick tick = null;
                    // The Tag "LTPB" picks the best buy tick; any other non-empty Tag picks the
                    // best sell tick, so a new tag value silently maps to sell.
                    if (orderConstant == "LTPB")
                        tick = PelralixClient.SelectedSymbol.BestBuy;
                    else
                        tick = PelralixClient.SelectedSymbol.BestSell;

                    if (tick != null)
                    {
                        // The exchange name goes through GetDescription and Trim, while
                        // Open_WindowSettings passes Exchange.ToString(); both feed the same order
                        // route.
                        OrderEventArgs routedEventargs = new OrderEventArgs(tick.Exchange.GetDescription().Trim(), tick.WindowTitle, OrderEvent.StockOrderRoute);
                        PelralixClient.Order_Request(this, routedEventargs);
                    }

                }
            }
            catch (Exception ex)
            {

                Logger.Logger.Log(Constants.Cannot_Connect_Order + ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion

        #region Method - IsDerivativeOrderInvoke

        //Ref - Proc - ource 1.2
        //Checks whether the selected order is invoked for derivatives

        private bool IsDerivativeOrderInvoke()
        {
            // Reads SelectedSymbol without a null check, so callers must test it first, as the
            // IconCash case does.
            OrderInvoke orderInvoke = PelralixClient.SelectedSymbol.OrderInvoke;
            // Only EquityDerivative and OnlyDerivative count; every other OrderInvoke value
            // returns false.
            return (orderInvoke == OrderInvoke.EquityDerivative || orderInvoke == OrderInvoke.OnlyDerivative) ? true : false;
        }
        #endregion

        #region Open_WindowSettings
        /// <expdoc>
        /// <para>Open_WindowSettings method us used to open the order window of the given order's exchange.</para>
        /// </expdoc>
        /// <param name="e">(IOrder ) - IOrder object is passed</param>
        /// <returns>Returns void</returns>
        //Ref - Proc - ource 1.2 
        // Refer the Open_WindowSettings Method defination


        private void Open_WindowSettings(IOrder order)
        {
            try
            {
                string windowTitle = null;

                // The key used to name the order form depends on the exchange: NFO uses the
                // exchange token, BFO the scrip code, and every other exchange the symbol.
                if (order.Exchange == Exchange.NFO)
                {
                    if (!string.IsNullOrEmpty(order.ScriptExchangeToken))
                    {
                        windowTitle = Common.GetOrderFormName(order.Exchange.ToString(), order.ScriptExchangeToken);
                    }
                    else
                    {
                        // With no key there is no form name, so nothing is opened and nothing is
                        // logged.
                        return;
                    }
                }
                else if (order.Exchange == Exchange.BFO)
                {
                    if (!string.IsNullOrEmpty(order.ScripCode))
                    {
                        windowTitle = Common.GetOrderFormName(order.Exchange.ToString(), order.ScripCode);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(order.Symbol))
                    {
                        windowTitle = Common.GetOrderFormName(order.Exchange.ToString(), order.Symbol);
                    }
                    else
                    {
                        return;
                    }
                }
                Exchange exchange = order.Exchange;
                OrderEventArgs routedEventargs = new OrderEventArgs(exchange.ToString(), windowTitle, OrderEvent.StockOrderRoute);
                PelralixClient.Order_Request(this, routedEventargs);
            }
            catch (Exception ex)
            {

                Logger.Logger.Log(ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion

        #region Method - HideMarketMenu
        /// <expdoc>
        /// <para>HideMarketMenu method is used to release closed market watch windows and keep the open ones selected</para>
        /// </expdoc>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 

        private void HideMarketMenu()
        {
            try
            {

                // Going backwards is avoided by hand: after Remove, i-- keeps the loop on the item
                // that moved into the freed slot, so no entry is skipped.
                for (int i = 0; i < hm.Count; i++)
                {
                    if (!string.IsNullOrEmpty(hm[i].Title))
                    {
                        // Only closed panes that are still known market watches are deselected and
                        // dropped; closed panes with other names stay in hm.
                        if (!hm[i].IsOpen)
                        {
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(hm[i].Name))
                            {
                                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[hm[i].Name].Deselect();
                                hm.Remove(hm[i]);
                                i--;
                            }


                        }
                    }
                }

                // This second pass runs after the removals so panes just dropped as closed are not
                // added again; only open ones are re-selected.
                foreach (ToolWindow dockMarket in dockSiteMain.ToolWindows)
                {
                    if (!hm.Contains(dockMarket))
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(dockMarket.Name))
                        {
                            if (dockMarket.IsOpen)
                            {
                                // A pane qualifies by its watch-list or other market-watch name,
                                // or by a DiffMWName holding the market-depth name; the dictionary
                                // lookup here needs the ContainsKey test above it.
                                if (dockMarket.Name.Contains(Constants.DOCNameWatchList) || dockMarket.Name.Contains(Constants.DOCNameDiffMWName) || TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[dockMarket.Name].DiffMWName.Contains(Constants.DOCMarketDepth))
                                {
                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(dockMarket.Name))
                                    {
                                        hm.Add(dockMarket);
                                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[dockMarket.Name].IsSelected = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log("Error Happeneded while hiding Marketwatch" + ex);
            }
        }
        #endregion
        #region HardshowDOCF
        /// <expdoc>
        /// <para>HardshowDOCF is used to keep the open market watch windows selected when another tab is selected</para>
        /// </expdoc>
        /// <param name="docGroup">(string ) - document name</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2

        private void HardshowDOCF(string docGroup)
        {
            try
            {
                // Only the watch-list and other market-watch group names do anything; every other
                // group, or null, leaves hm as it is.
                if (docGroup != null)
                {
                    if (docGroup == Constants.DOCNameWatchList || docGroup == Constants.DOCNameDiffMWName)
                    {
                        try
                        {
                            foreach (ToolWindow dockMarket in MainWindow.Reference.dockSiteMain.ToolWindows)
                            {
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(dockMarket.Name))
                                {
                                    if (dockMarket.Name.Contains(Constants.DOCNameWatchList) || dockMarket.Name.Contains(Constants.DOCNameDiffMWName) || TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[dockMarket.Name].DiffMWName.Contains(Constants.DOCMarketDepth))
                                    {
                                        if (dockMarket.IsOpen)
                                        {
                                            // Both branches add the pane and set IsSelected; the
                                            // Contains test in the second just keeps hm free of
                                            // duplicates.
                                            if (hm.Count == 0)
                                            {
                                                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(dockMarket.Name))
                                                {
                                                    hm.Add(dockMarket);
                                                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[dockMarket.Name].IsSelected = true;
                                                }
                                            }

                                            else if (hm.Count > 0)
                                            {
                                                if (!(hm.Contains(dockMarket)))
                                                {
                                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(dockMarket.Name))
                                                    {
                                                        hm.Add(dockMarket);
                                                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[dockMarket.Name].IsSelected = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Log("Error Happeneded while creating Marketwatch to Focus" + ex);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log("Error Happeneded while creating Marketwatch to Focus" + ex);
            }
        }

        #region  Ref - Proc - ource 1.2

        //Hide Unhide Ribbon menus for Advanced Option Chain/AmiBroker Bridge/API
        //HideUnhideRibbonMenusForComoditySepration
        //Proc Code - HideUnhideRibbonMenusForComoditySepration
        public void HideUnhideRibbonMenusForComoditySepration()
        {
            try
            {
                // The library step always runs first; the Apex and TradeTouch builds then run
                // their own bridge step, and other builds stop here.
                LibraryActivation();
                if (Constants.AppID == Constants.AppIDs.Apex)
                {
                    AMealABridgeActivation();
                }
                else if (Constants.AppID == Constants.AppIDs.TradeTouch)
                {
                    ApiBridgeActivation();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }


        private void ApiBridgeActivation()
        {
            try
            {
                // Dispatcher.Invoke blocks the caller until the work has run on the window's
                // thread, so this is safe to call from a background thread but waits for the UI.
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(BE));
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        private void AMealABridgeActivation()
        {
            try
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(CE));
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }

        private void LibraryActivation()
        {
            try
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(DE));
            }

            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion
        #endregion
    }
}
