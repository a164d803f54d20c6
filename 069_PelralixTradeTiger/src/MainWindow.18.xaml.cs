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
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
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
        #region HeatMap_Click
        /// <summary>
        /// <para>HeatMap_Click method us used to Equity Outline</para>
        /// </summary>
        /// <param name="sender">(object) - Sender</param>
        /// <param name="e">(RoutedEventArgs) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// *
        //Ref - Proc - ource 1.2
        //Heat Map form open
        //Proc Code - HeatMap_Click

        private void HeatMap_Click(object sender, RoutedEventArgs e)
        {
            // The post-increment gives each heat map its own name: with HeatmapCount at 4 this
            // pane is "Heat_Chart-4" and the count becomes 5, so two panes never share a name
            // while the count only grows.
            OpenDockForm(string.Format(@"Heat_Chart-{0}", (TradeTigerClient.Reference.FeedServerExchanges.HeatmapCount++)), Constants.FormEquityHeatMaps, null, 30, null);
            // Marks the click handled so the routed event does not bubble up to parent ribbon
            // items.
            e.Handled = true;
        }
        #endregion
        #region Method - Load_DropDownOpened

        /// <expdoc>
        /// <para>Load_DropDownOpened method is used to fill the layout menus with the saved layouts</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(EventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //load menu name Function
        //Proc Code - Load_DropDownOpened

        private void Load_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                // The split button must hold at least three RibbonMenuItem children; item 0 is
                // cleared but never refilled here, item 1 gets load entries and item 2 gets remove
                // entries.
                RibbonSplitButton rsb = (RibbonSplitButton)sender;
                string folderFiles = FoldersPath.Reference.LayoutUserDefinedFolderPath;
                ((RibbonMenuItem)rsb.Items[0]).Items.Clear();
                ((RibbonMenuItem)rsb.Items[1]).Items.Clear();
                ((RibbonMenuItem)rsb.Items[2]).Items.Clear();
                if (Directory.Exists(folderFiles))
                {
                    // Every file in the layout folder becomes a menu entry whatever its extension;
                    // a missing folder leaves all three lists empty.
                    foreach (string name in Directory.GetFiles(folderFiles))
                    {
                        RibbonMenuItem rmi = new RibbonMenuItem();
                        // Strips the path at the last backslash, so "C:\\L\\Day.xml" gives
                        // "Day.xml".
                        string name_1 = name.Substring(name.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                        // Only the text before the first dot is shown, so "Day.v2.xml" appears as
                        // "Day"; two files that share that part appear under the same name.
                        rmi.Header = name_1.Split('.')[0];
                        // The Tag holds the full path; rb_Click loads from it and rbRemove_Click
                        // deletes it.
                        rmi.Tag = name;
                        rmi.Click += rb_Click;
                        ((RibbonMenuItem)rsb.Items[1]).Items.Add(rmi);

                        RibbonMenuItem rbtnLoadSetting = new RibbonMenuItem();
                        rbtnLoadSetting.Header = name_1.Split('.')[0];
                        rbtnLoadSetting.Tag = name;
                        rbtnLoadSetting.Click += rbRemove_Click;
                        ((RibbonMenuItem)rsb.Items[2]).Items.Add(rbtnLoadSetting);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion
        #region Method - rb_Click

        /// <expdoc>
        /// <para>rb_Click is used to load the layout of the clicked menu item.</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //click event  
        //Proc Code - rb_Click

        private void rb_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RibbonMenuItem item = (RibbonMenuItem)sender;
                // The parent menu item's Name is passed as the header for the new pane, so each
                // parent item needs a Name.
                RibbonMenuItem ritem = (RibbonMenuItem)item.Parent;
                LibTT_Mdi(item.Tag.ToString(), ritem.Name);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion
        #region Method - LibTT_Mdi

        /// <expdoc>
        /// <para>LibTT_Mdi is used to Method for Floting window on anywhere.</para>
        /// </expdoc>
        /// <param name="fileName">(string ) - File Name takes as a paramete</param>
        /// <param name="headerName">(string ) - Header name takes as a paramete</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Method defination  
        //Proc Code - LibTT_Mdi

        private void LibTT_Mdi(string fileName, string headerName)
        {
            // The post-increment on TWDOCF gives every loaded layout pane a new name, even when
            // the same file is loaded twice.
            string docName = string.Format(Constants.DOCLibrarryTradeTiger + "-{0}", Constants.TWDOCF++);
            OpenDockForm(docName, headerName, null, false, fileName, "", null);
            // FocusedDOCFView is set before focusing, so the new pane is the one recorded as
            // focused.
            Constants.FocusedDOCFView = docName;
            FocusDockForm(docName, true);
        }
        #endregion
        #region Method - mnuHeinkinAshi_Click

        /// <expdoc>
        /// <para>mnuHeinkinAshi_Click is used to mnuHeinkinAshi_Click method to open the Heinkin Ashi Chart docForm</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - RoutedEventArgs Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Heikin Ashi Chart Open

        private void mnuHeinkinAshi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PelralixClient.SChart.OpenHeikinAshiChartFormFromMarketWatchGrid(null, null);
                // The chart window is looked up by ChartCount read after the open call, so the
                // open must have updated the count first for the new chart to be activated.
                ActivateChartWindow(PelralixClient.SChart.ChartCount.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion


        #region mnuRenkoChart_Click


        private void mnuRenkoChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PelralixClient.SChart.OpenHeikinRenkoChartFormFromMarketWatchGrid(null, null);
                ActivateChartWindow(PelralixClient.SChart.ChartCount.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }


        #endregion

        #region Method - rbRemove_Click

        /// <expdoc>
        /// <para>rbRemove_Click method is used to Remove layout from layout list</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Remove menu click
        //Proc Code - rbRemove_Click

        private void rbRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Tag must hold the full file path set in Load_DropDownOpened; the text after
                // the last backslash is used only in the question shown.
                string tag = ((RibbonMenuItem)sender).Tag.ToString();
                string layoutName = tag.Substring(tag.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                // Both branches ask the same question and delete the same file; only the caption
                // differs between the Apex build and the others.
                if (Constants.AppID == Constants.AppIDs.Apex)
                {
                    if (CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Language.Language.RemoveLayout + layoutName + Pelralix.TradeTiger.Language.Language.LayoutQMark, Constants.TT_APEX, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        File.Delete(tag);
                    }
                }
                else
                    if (CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Language.Language.RemoveLayout + layoutName + Pelralix.TradeTiger.Language.Language.LayoutQMark, Constants.TT_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    File.Delete(tag);
                }
                // The ribbon state is refreshed whether or not the user agreed, so it always
                // matches the folder afterwards.
                this.EnableDisableLoadRemoveSettings();
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion


        #region Method - EnableDisableLoadRemoveSettings
        /// <expdoc>
        /// <para>EnableDisableLoadRemoveSettings is used to EnableDisableLoadRemoveSettings based on conditions</para>
        /// </expdoc>
        /// <param name="none"></param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        // Method Definition
        public void EnableDisableLoadRemoveSettings()
        {
            string folderFiles = FoldersPath.Reference.LayoutUserDefinedFolderPath;
            bool isLayoutSaved = false;
            // A missing folder counts the same as an empty one: all six controls are disabled.
            if (Directory.Exists(folderFiles))
            {
                if (Directory.GetFiles(folderFiles).Count() > 0)
                {
                    isLayoutSaved = true;
                }
                else
                {
                    isLayoutSaved = false;
                }
            }
            // All six controls share one flag, so they are always enabled or disabled together.
            DG.IsEnabled = isLayoutSaved;
            EG.IsEnabled = isLayoutSaved;
            GG.IsEnabled = isLayoutSaved;
            HG.IsEnabled = isLayoutSaved;
            JG.IsEnabled = isLayoutSaved;
            KG.IsEnabled = isLayoutSaved;
        }
        #endregion
        #region Method - mnuPitchFork_Click

        /// <expdoc>
        /// <para>mnuPitchFork_Click method is used to mouse click event of Pitchfork menu item using RibbonControlEventHandler event handler </para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Pitch Chart Open
        //Proc Code - mnuPitchFork_Click

        private void mnuPitchFork_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PelralixClient.SChart.OpenPitchForkchartFormFromMarketWatchGrid(null, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion
        #region Method - rbtWhatsNew_Click
        /// <expdoc>
        /// <para>rbtWhatsNew_Click method is used to open the What's New window</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        private void rbtWhatsNew_Click(object sender, RoutedEventArgs e)
        {
            OpenWhatsNew();
        }

        private void OpenWhatsNew()
        {
            try
            {
                // Only one pane with this title is kept: an open one is brought forward instead of
                // opening a second browser pane.
                foreach (ToolWindow window in MainWindow.Reference.dockSiteMain.ToolWindows)
                {
                    if (!string.IsNullOrEmpty(window.Title))
                    {
                        if (window.Title.Contains(Constants.DOCNameAdvanceStgySet))
                        {
                            window.Activate();
                            return;
                        }
                    }
                }
                Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.WhatsNewLink, Constants.DOCNameAdvanceStgySet, Links.WebLinks.OpenSecure);
            }
            catch (Exception ex)
            {

                Logger.Logger.Log(ex);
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
        #region Method - rbtnApiActivation_Click

        /// <expdoc>
        /// <para>rbtnApiActivation_Click is used to API Library Mouse click event </para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Libaray of TradeTouch and TFE

        private void rbtnApiActivation_Click(object sender, RoutedEventArgs e)
        {


            implementALibrayActivation(Constants.StrAPIActivation);
        }

        private void rbtnTFExActivation_Click(object sender, RoutedEventArgs e)
        {
            implementALibrayActivation(Constants.StrLibActivation);
        }

        private void rbtnAmbActivation_Click(object sender, RoutedEventArgs e)
        {
            implementALibrayActivation(Constants.StrAMIBrokerActivation);
        }

        private void rbtnAOCActivation_Click(object sender, RoutedEventArgs e)
        {
            implementALibrayActivation(Constants.StrAOCActivation);
        }



        private void implementALibrayActivation(string strActivation)
        {
            // Nothing opens before login; the user is told to log in and the request is dropped.
            if (!TradeTigerClient.Reference.IsLoggedIn)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Please login to activate this service.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                return;
            }
            if (strActivation != null)
            {
                switch (strActivation)
                {
                    case Constants.StrAPIActivation:
                        // Admin users get the demo parameter and all others the new-user one; the
                        // same rule holds in each case below, and only the first argument differs.
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_RapiActivation", (Constants.UserReference == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    case Constants.StrLibActivation:
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_MEExcelActivation", (Constants.UserReference == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    case Constants.StrAMIBrokerActivation:
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_AMIBridgeActivation", (Constants.UserReference == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    case Constants.StrAOCActivation:
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_AOCActivation", (Constants.UserReference == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    // An unknown activation name is ignored without a message.
                    default:
                        break;

                }
            }
        }

        #endregion
        #region Method - rmnuitmAPIHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmAPIHelpInfo_Click is used to mouse click event of API Forum menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Click event
        //Proc Code - rmnuitmAPIHelpInfo_Click

        private void rmnuitmAPIHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAPIForumInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmAPIHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmAPIHelpDemo_Click is used to mouse click event of API Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Proc Code - rmnuitmAPIHelpDemo_Click

        private void rmnuitmAPIHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAPIdemo, "", "");
        }
        #endregion
        #region Method - rmnuitmExlHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmExlHelpInfo_Click is used to mouse click event of Library Info menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Proc Code - rmnuitmExlHelpInfo_Click
        private void rmnuitmExlHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkSnap2ExcelInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmExlHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmExlHelpDemo_Click is used to mouse click event of Library Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rmnuitmExlHelpDemo_Click

        private void rmnuitmExlHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkSnap2Exceldemo, "", "");
        }
        #endregion
        #region Method - rmnuitmAmibrokerHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmAmibrokerHelpInfo_Click is used to mouse click event of AmiBroker Info menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Proc Code - rmnuitmAmibrokerHelpInfo_Click
        private void rmnuitmAmibrokerHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAMIBridgeInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmAmibrokerHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmAmibrokerHelpDemo_Click is used to mouse click event of AmiBroker Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rmnuitmAmibrokerHelpDemo_Click

        private void rmnuitmAmibrokerHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAMIBridgeVDemo, "", "");
        }
        #endregion

        #region Method - rmnuitmAOCHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmAOCHelpInfo_Click is used to mouse click event of Advanced Option Chain Info menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Proc Code - rmnuitmAOCHelpInfo_Click
        private void rmnuitmAOCHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAOCInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmAOCHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmAOCHelpDemo_Click is used to mouse click event of Advanced Option Chain Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rmnuitmAOCHelpDemo_Click

        private void rmnuitmAOCHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAOCViewDemo, "", "");
        }
        #endregion


        #region Method - rbtnTFE_Click

        /// <expdoc>
        /// <para>rbtnTFE_Click method is used to select the TFE ribbon tab</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rbtnTFE_Click

        private void rbtnTFE_Click(object sender, RoutedEventArgs e)
        {
            // The TFE tab is selected without a visibility check, unlike the other tab buttons.
            ribbonMain.SelectedItem = ou;
        }
        #endregion
        #region Method - rbtnApi_Click

        /// <expdoc>
        /// <para>rbtnApi_Click method is used to select the API ribbon tab when it is visible</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rbtnApi_Click
        private void rbtnApi_Click(object sender, RoutedEventArgs e)
        {

            // A tab is selected only when it is visible, so a hidden tab is never brought forward
            // by these buttons.
            if (aja.Visibility == Visibility.Visible)
            {
                ribbonMain.SelectedItem = aja;
            }
        }

        #endregion
        #region Method - rbtnAmb_Click

        /// <expdoc>
        /// <para>rbtnAmb_Click method is used to select the Amibroker Bridge ribbon tab when it is visible</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Proc Code - rbtnAmb_Click
        private void rbtnAmb_Click(object sender, RoutedEventArgs e)
        {
            if (sd.Visibility == Visibility.Visible)
            {
                ribbonMain.SelectedItem = sd;
            }
        }

        #endregion
        #region Method - rbtnAOC_Click

        /// <expdoc>
        /// <para>rbtnAOC_Click method is used to select the Advanced Option Chain ribbon tab when it is visible</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //AOC click 
        //Proc Code - rbtnAOC_Click

        private void rbtnAOC_Click(object sender, RoutedEventArgs e)
        {
            if (so.Visibility == Visibility.Visible)
            {
                ribbonMain.SelectedItem = so;
            }
        }
        #endregion
        #region Method - AdvanceOption_Help_FAQ_Click

        /// <expdoc>
        /// <para>AdvanceOption_Help_FAQ_Click method is used to AOC frequently Asked Question's</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - AdvanceOption_Help_FAQ_Click
        private void AdvanceOption_Help_FAQ_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAdvanceOptionChainHelp, "", "");
        }

        #endregion
        #region Method - AmiBrokerBridge_Help_FAQ_Click

        /// <expdoc>
        /// <para>AmiBrokerBridge_Help_FAQ_Click method is used to AmiBroker frequently Asked Question's</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - AmiBrokerBridge_Help_FAQ_Click
        private void AmiBrokerBridge_Help_FAQ_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAmibrokerBridgeHelp, "", "");
        }

        #endregion
        #region Method - rmnuitmAmibrokerHowTAddStgy_Click

        /// <expdoc>
        /// <para>rmnuitmAmibrokerHowTAddStgy_Click method is used to AmiBroker Add Stratedy Video</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Proc Code - rmnuitmAmibrokerHowTAddStgy_Click

        private void rmnuitmAmibrokerHowTAddStgy_Click(object sender, RoutedEventArgs e)
        {

            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAMIBridgeHTAddStgyDemo, "", "");
        }
        #endregion

    }
}
