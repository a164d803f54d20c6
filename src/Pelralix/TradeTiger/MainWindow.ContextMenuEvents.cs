/*
 * Wires the main window's market watch, scheme and strategy-market-watch context menus to their
 * click handlers, and implements a few of those handlers. InitializeContextMenuEvents must run
 * after contextMenu and mktCMenu exist. Each call to it adds another set of subscriptions, so
 * calling it twice would make every handler fire twice per click. The handlers shown read the
 * watch stored under Constants.LastFocusedMarketWatch in the shared
 * FeedServerExchanges.DicMarketWatchCollection. They then use its focused row as a top bar, match
 * it to an open chart, or turn its rows into MarketWatchItem values for another window. Some
 * handlers serve items on both menus, so they must work whichever menu raised the click.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        #region MarketWatch Context Menu

        /// <summary>
        /// Every line uses += on a fresh delegate, and nothing guards against a repeat call, so
        /// handlers accumulate if this runs more than once. If any menu item referenced here is
        /// null, a NullReferenceException stops the wiring at that line, and every item after it is
        /// left without a handler.
        /// </summary>
        public void InitializeContextMenuEvents()
        {
            contextMenu.mnuItemAddScrip.Click += new System.Windows.RoutedEventHandler(mnuItemAddScrip_Click);
            contextMenu.mnuItemBuy.Click += new System.Windows.RoutedEventHandler(mnuItemBuy_Click);
            contextMenu.mnuItemContractInfo.Click += new System.Windows.RoutedEventHandler(mnuItemContractInfo_Click);
            contextMenu.mnuItemScripMargin.Click += new System.Windows.RoutedEventHandler(mnuItemScripMargin_Click);
            contextMenu.mnuItemLoadScripList.Click += new System.Windows.RoutedEventHandler(mnuItemLoadScripList_Click);
            contextMenu.mnuItemSetAsTopBar.Click += new System.Windows.RoutedEventHandler(mnuItemSetAsTopBar_Click);
            contextMenu.mnuItemImport.Click += new System.Windows.RoutedEventHandler(mnuItemImport_Click);

            contextMenu.mnuItemOptionPricing.Click += new System.Windows.RoutedEventHandler(mnuItemOptionPricing_Click);

            contextMenu.mnuItemHeatap.Click += new System.Windows.RoutedEventHandler(mnuItemHeatap_Click);
            contextMenu.mnuItemRemoveAllScrips.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveAllScrips_Click);
            contextMenu.mnuItemRemoveScrip.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveScrip_Click);
            contextMenu.mnuItemSaveScripList.Click += new System.Windows.RoutedEventHandler(mnuItemSaveScripList_Click);
            contextMenu.mnuItemSaveToFile.Click += new System.Windows.RoutedEventHandler(mnuItemSaveToFile_Click);
            contextMenu.mnuItemSell.Click += new System.Windows.RoutedEventHandler(mnuItemSell_Click);
            contextMenu.mnuItemShortSell.Click += new System.Windows.RoutedEventHandler(mnuItemShortSell_Click);
            contextMenu.mnuItemResearch.Click += new System.Windows.RoutedEventHandler(mnuItemResearch_Click);
            contextMenu.mnuItemOptionChain.Click += new System.Windows.RoutedEventHandler(mnuItemOptionChain_Click);

            contextMenu.mnuBuyMax.Click += new System.Windows.RoutedEventHandler(mnuBuyMax_Click);
            contextMenu.mnuSellMax.Click += new System.Windows.RoutedEventHandler(mnuSellMax_Click);

            contextMenu.mnuBuyEMF.Click += new System.Windows.RoutedEventHandler(mnuBuyEMF_Click);
            contextMenu.mnuSellEMF.Click += new System.Windows.RoutedEventHandler(mnuSellEMF_Click);
            contextMenu.mnuBuyBigTradePlus.Click += new System.Windows.RoutedEventHandler(mnuBuyBigTradePlus_Click);
            contextMenu.mnuSellBigTradePlus.Click += new System.Windows.RoutedEventHandler(mnuSellBigTradePlus_Click);
            contextMenu.mnuBuyBigTradePlusTSL.Click += new System.Windows.RoutedEventHandler(mnuBuyBigTradePlusTSL_Click);
            contextMenu.mnuSellBigTradePlusTSL.Click += new System.Windows.RoutedEventHandler(mnuSellBigTradePlusTSL_Click);
            contextMenu.mnuTrailingSL.Click += new System.Windows.RoutedEventHandler(mnuTrailingSL_Click);

            contextMenu.mnuBracketOrder.Click += new System.Windows.RoutedEventHandler(mnuBracketOrder_Click);
            contextMenu.mnuBracketOrderSell.Click += new RoutedEventHandler(mnuBracketSellOrder_click);
            contextMenu.mnuBktTSLOrderBuy.Click += new System.Windows.RoutedEventHandler(mnuBktTSLOrderBuy_Click);
            contextMenu.mnuBktTSLOrderSell.Click += new System.Windows.RoutedEventHandler(mnuBktTSLOrderSell_Click);

            contextMenu.mnuItemShowGridLine.Click += new System.Windows.RoutedEventHandler(mnuItemShowGridLine_Click);
            contextMenu.mnuItemShowMenu.Click += new System.Windows.RoutedEventHandler(mnuItemShowMenu_Click);
            contextMenu.mnuItemViewMarketDepth.Click += new System.Windows.RoutedEventHandler(mnuItemViewMarketDepth_Click);
            contextMenu.mnuItemViewGraph.Click += new System.Windows.RoutedEventHandler(mnuItemViewGraph_Click);
            contextMenu.mnuItemAddAlert.Click += new System.Windows.RoutedEventHandler(mnuItemAddAlert_Click);
            contextMenu.mnuItemProperties.Click += new System.Windows.RoutedEventHandler(mnuItemProperties_Click);

            contextMenu.mnuItemNewSnap.Click += new System.Windows.RoutedEventHandler(mnuItemNewSnap_Click);
            contextMenu.mnuItemLoadSnap.Click += new System.Windows.RoutedEventHandler(mnuItemLoadSnap_Click);
            contextMenu.mnuItemGraphicalView.Click += new System.Windows.RoutedEventHandler(mnuItemGraphicalView_Click);

            contextMenu.mnuItemNewSnapOrder.Click += new System.Windows.RoutedEventHandler(mnuItemNewSnapOrder_Click);
            contextMenu.mnuItemLoadSnapOrder.Click += new System.Windows.RoutedEventHandler(mnuItemLoadSnapOrder_Click);
            contextMenu.mnuItem360GraphicalView.Click += new System.Windows.RoutedEventHandler(mnuItem360GraphicalView_Click);
            contextMenu.mnuItemGraphLinkByExchange.Click += new System.Windows.RoutedEventHandler(mnuItemGraphLinkByExchange_Click);
            contextMenu.mnuItemGraphLinkByPeriod.Click += new System.Windows.RoutedEventHandler(mnuItemGraphLinkByPeriod_Click);
            contextMenu.mnuItemGraphLinkByScrip.Click += new System.Windows.RoutedEventHandler(mnuItemGraphLinkByScrip_Click);

            // This is a visibility subscription on the menu itself rather than a click, so its
            // handler runs when the market watch menu opens and again when it closes.
            contextMenu.cmMarketWatch.IsVisibleChanged += new DependencyPropertyChangedEventHandler(cmMarketWatch_IsVisibleChanged);
            contextMenu.mnuItemAddToMW.Click += new System.Windows.RoutedEventHandler(mnuItemAddToMW_Click);
            contextMenu.mnuItemAddToGMW.Click += new System.Windows.RoutedEventHandler(mnuItemAddToGMW_Click);
            contextMenu.mnuItemRenameGMW.Click += new System.Windows.RoutedEventHandler(mnuItemRenameGMW_Click);
            contextMenu.mnuItemAddToChartBook.Click += new System.Windows.RoutedEventHandler(mnuItemAddToChartBook_Click);

            contextMenu.mnuItemAddBlankRow.Click += new System.Windows.RoutedEventHandler(mnuItemAddBlankRow_Click);
            contextMenu.mnuItemPaste.Click += new System.Windows.RoutedEventHandler(mnuItemPaste_Click);
            contextMenu.mnuItemAddBulkOrder.Click += new System.Windows.RoutedEventHandler(mnuItemAddBulkOrder_Click);

            //Start
            contextMenu.mnuItemBuyScheme.Click += new System.Windows.RoutedEventHandler(mnuItemBuyScheme_Click);
            contextMenu.mnuItemSIP.Click += new System.Windows.RoutedEventHandler(mnuItemSIP_Click);
            contextMenu.mnuItemFlexiSIP.Click += new System.Windows.RoutedEventHandler(mnuItemFlexiSIP_Click);
            contextMenu.mnuItemAddScheme.Click += new System.Windows.RoutedEventHandler(mnuItemAddScheme_Click);
            
            contextMenu.mnuItemRemoveScheme.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveScheme_Click);
            contextMenu.mnuItemRemoveAllScheme.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveAllScheme_Click);
            contextMenu.mnuItemSaveSchemeList.Click += new System.Windows.RoutedEventHandler(mnuItemSaveSchemeList_Click);
            contextMenu.mnuItemLoadSchemeList.Click += new System.Windows.RoutedEventHandler(mnuItemLoadSchemeList_Click);
            contextMenu.mnuItemSaveDataToFile.Click += new System.Windows.RoutedEventHandler(mnuItemSaveDataToFile_Click);


            contextMenu.mnuItemMFShowGridLine.Click += new System.Windows.RoutedEventHandler(mnuItemMFShowGridLine_Click);
            contextMenu.mnuItemMFHideUnHide.Click += new System.Windows.RoutedEventHandler(mnuItemMFHideUnHide_Click);
            //End

            InitializeContextMenuEventsForStrategyMarketWatch();
            // mktCMenu reuses several contextMenu handlers (remove scrip, heat map, add to chart
            // book, add blank row, add scrip, add bulk order), so those handlers receive an item
            // from either menu as sender.
            mktCMenu.mnuItemCopy.Click += new System.Windows.RoutedEventHandler(mnuItemCopy_Click);
            mktCMenu.mnuchkItemBuy.Click += new RoutedEventHandler(mnuchkItemBuy_Click);
            mktCMenu.mnuchkItemSell.Click += new RoutedEventHandler(mnuchkItemSell_Click);
            mktCMenu.mnuItemRemoveScrip.Click += new RoutedEventHandler(mnuItemRemoveScrip_Click);
            mktCMenu.mnuchkItemHeatap.Click += new RoutedEventHandler(mnuItemHeatap_Click);

            mktCMenu.mnuItemAddToChartBook.Click += new System.Windows.RoutedEventHandler(mnuItemAddToChartBook_Click);
            mktCMenu.mnuchkItemAddScheme.Click += new System.Windows.RoutedEventHandler(mnuchkItemAddScheme_Click);
            mktCMenu.mnuItemUnselectall.Click += new System.Windows.RoutedEventHandler(mnuItemUnselectall_Click);
            mktCMenu.mnuItemAddBlankRow.Click += new System.Windows.RoutedEventHandler(mnuItemAddBlankRow_Click);
            mktCMenu.mnuItemAddScrip.Click += new System.Windows.RoutedEventHandler(mnuItemAddScrip_Click);
            // mnuItemUnselect is routed to the same handler as mnuItemUnselectall, so both items
            // run that one handler.
            mktCMenu.mnuItemUnselect.Click += new System.Windows.RoutedEventHandler(mnuItemUnselectall_Click);
            mktCMenu.mnuItemAddBulkOrder.Click += new System.Windows.RoutedEventHandler(mnuItemAddBulkOrder_Click);
        }
        /// <summary>
        /// Makes the focused row of the last focused market watch the top bar.
        /// </summary>
        private void mnuItemSetAsTopBar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A click whose sender is not a MenuItem does nothing, and no exception is raised
                // for it.
                if (sender is MenuItem)
                {
                    // The dictionary indexer throws when no watch is stored under the last focused
                    // key; the catch below logs that and the click does nothing. The scrip is the
                    // watch's focused row.
                    MarketWatchItem mItem = Globals.LoadedApplicationInstance.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                    // SetAsTopBar is handed whatever SelectedMWItem holds at the moment of the
                    // click.
                    SetAsTopBar(mItem);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its message and stack trace at Info level and then
                // swallowed, so a failed lookup never leaves this handler.
                _log.Info("mnuItemSetAsTopBar_Click() Exception in getting MarketData : " + ex.Message + "   " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Opens a chart book for the focused watch and tells RunProject whether a chart linked to
        /// that watch already exists. Every chart in DicGraphCollection is scanned. The first one
        /// whose linked watch key and host caption both match becomes RecentlyOpenedGraph and
        /// LastFocusChart. Only in that case is blankgraph false.
        /// </summary>
        private void mnuItemAddToChartBook_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem TheMenuItem = sender as MenuItem;
                if (TheMenuItem != null)
                {
                    if (!string.IsNullOrEmpty(TheMenuItem.Tag.ToString()))
                    {
                        // The tag must contain '_' for anything to happen, but it is split on '$'.
                        // The label is the text before the first '$' and the name is the text
                        // between the first and second '$'. For example, "Book_A$Daily" gives the
                        // label "Book_A" and the name "Daily". A tag with '_' but no '$' makes
                        // index [1] throw, and the outer catch logs it.
                        if (TheMenuItem.Tag.ToString().Contains("_"))
                        {
                            string chartBookLabel = TheMenuItem.Tag.ToString().Split('$')[0];
                            string chartBookName = TheMenuItem.Tag.ToString().Split('$')[1];
                            bool blankgraph = true;
                            // The indexer throws if no watch is stored under the focused key, and
                            // the outer catch ends the click.
                            string markerWatch_Key = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].ToolWindowKey;
                            string markerWatch_Caption = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].Caption;
                            // The caption taken from the collection is replaced by the caption of
                            // the docked window, because the match below compares against the
                            // caption of the chart's tool window.
                            markerWatch_Caption = dockSiteMain.FindDockSiteChild(Constants.LastFocusedMarketWatch).Caption.ToString();
                            // The loop breaks at the first match, so counter ends as either 0 or
                            // 1.
                            int counter = 0;
                            foreach (var chartView in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values)
                            {

                                Pelralix.TradeTiger.Chart.GraphBaseContainer contgraph = null;
                                // chartView uses the Windows Forms InvokeRequired/Invoke pair.
                                // When the current thread is not the chart's thread, the parent
                                // chain is read through Invoke, which waits until the delegate has
                                // run, so contgraph is set before the check below.
                                if (chartView.InvokeRequired)
                                {                                   
                                    chartView.Invoke(new System.Windows.Forms.MethodInvoker(delegate()
                                    {
                                        // The container sits three Parent levels up. If that
                                        // ancestor is of another type, the as cast yields null and
                                        // the chart is skipped by the check that follows.
                                        contgraph = chartView.Parent.Parent.Parent as Pelralix.TradeTiger.Chart.GraphBaseContainer;
                                    }));
                                }
                                else
                                {
                                    contgraph = chartView.Parent.Parent.Parent as Pelralix.TradeTiger.Chart.GraphBaseContainer;
                                }
                               
                                // A chart matches only when the watch key it is linked to equals the
                                // watch key and its tool window's caption equals the watch's dock caption.
                                if (chartView.MWToolWindowKey == markerWatch_Key && contgraph != null)
                                {
                                    if (((ActiproSoftware.Windows.Controls.Docking.ToolWindow)chartView.HostWindow).Caption.ToString() == markerWatch_Caption)
                                    {

                                        // The host window's key is used as the chart's key in
                                        // DicGraphCollection. If that key is absent, the inner
                                        // catch logs the error, but the match still counts and
                                        // blankgraph still ends false.
                                        Constants.RecentlyOpenedGraph = ((ActiproSoftware.Windows.Controls.Docking.ToolWindow)chartView.HostWindow).Key;
                                        try
                                        {
                                            TradeTigerClient.Reference.LastFocusChart = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                                        }
                                        catch (Exception ex)
                                        {
                                            _log.Info("Exception while Getting LastFocusChart:" + ex?.ToString());
                                        }
                                        counter++;
                                        break;
                                    }
                                }
                            }
                            // No charts at all, or no matching chart, gives true; a match gives
                            // false. For example, with three open charts where one is linked to
                            // the focused watch under the same caption, counter is 1 and
                            // blankgraph is false.
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count == 0)
                            {
                                blankgraph = true;
                            }
                            else if (counter == 0)
                            {
                                blankgraph = true;
                            }
                            else
                            {
                                blankgraph = false;
                            }
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count == 0)
                            {
                                blankgraph = true;
                            }
                            RunProject.SwitchToRunProjectNew(TradeTigerClient.Reference, chartBookLabel, chartBookName, blankgraph, false, false, false, "Menu Item Add to ChartBook Clicked",null);


                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the stack trace.
                _log.Info("mnuItemAddToChartBook_Click() Exception in getting MarketData : " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the focused watch's scrips into a new global market watch window. The copy is
        /// limited by the number of open global watches and by a cap of 50 scrips. This handler has
        /// no try/catch, unlike the handlers around it, so an exception thrown here leaves the
        /// handler.
        /// </summary>
        private void mnuItemAddToGMW_Click(object sender, RoutedEventArgs e)
        {

            // The key is checked before the indexer is used, so a missing or closed watch makes
            // the click do nothing instead of throwing.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Keys.Contains(Constants.LastFocusedMarketWatch))
            {
                // Each row's tick is turned back into a MarketWatchItem (its exchange and scrip
                // code) before the scrips are restored.
                var marketWatchItems = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].marketWatchItems.Select(tick => new Pelralix.TradeTiger.Global.MarketWatchItem { Exchange = tick.ExchangeName, ScripCode = tick.ScripCode, Token = tick.ScripCode }).ToList();
                if (marketWatchItems != null)
                {
                    if (marketWatchItems.Count > 0)
                    {
                        // More than 4 global watches means 5 are already open, so no new watch
                        // is created. e.Handled stops the click from routing any further.
                        if (ClientDataHelper.GetGlobalMarketWatchCount(TradeTigerClient.Reference) > 4)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("Already 5 Market Watches Are open");
                            e.Handled = true;
                            return;
                        }
                        else
                        {
                            // Exactly 50 scrips are accepted. With 57 rows, expectedNoOfScrips is
                            // 7 and the message asks the user to remove 7 scrips, and no window is
                            // created.
                            if (marketWatchItems.Count <= 50)
                            {
                                // The new window's key is the market watch key prefix followed by
                                // CMarketWatchIndex; this handler reads that index and does not
                                // change it.
                                string watch_Key = Constants.ToolWindow_Key_MarketWatch + Convert.ToString(CMarketWatchIndex);
                                Pelralix.TradeTiger.MarketWatch.MarketWatchControl customControl = CreateBlankMarketWatchWindow(watch_Key, true, null, null, false, false, false, true);
                                // Scrips are added to the new window one at a time by exchange and
                                // token. Token was filled from ScripCode above, so the scrip code
                                // is what each add receives.
                                marketWatchItems.ForEach(item => customControl.RaiseOnSingleScripAdded(item.Exchange, item.Token));
                            }
                            else
                            {
                                int expectedNoOfScrips = marketWatchItems.Count - 50;
                                CustomMessageBox.CustomMessageBox.MessageBoxResult msg = CustomMessageBox.CustomMessageBox.Show("Please Remove " + expectedNoOfScrips + " Scrip(s) In Current Market Watch", "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            }
                        }
                    }
                }
            }
        }

        private void mnuItemRenameGMW_Click(object sender, RoutedEventArgs e)
        {
            CommonMethods.RenameMW(this);
        }

        /// <summary>
        /// Sends the focused watch's rows to the add-scrip flow. The add-scrip window is docked
        /// first, and then RunProject.RestoreScrip receives the list tagged with the MarketWatch
        /// module.
        /// </summary>
        private void mnuItemAddToMW_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Keys.Contains(Constants.LastFocusedMarketWatch))
                {
                    var marketWatchItems = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].marketWatchItems.Select(tick => new Pelralix.TradeTiger.Global.MarketWatchItem { Exchange = tick.ExchangeName, ScripCode = tick.ScripCode, Token = tick.ScripCode }).ToList();
                    
                    if (marketWatchItems != null)
                    {
                        // An empty watch returns here, before the add-scrip window is docked, so
                        // nothing opens for it.
                        if (marketWatchItems.Count <= 0)
                        {
                            return;
                        }

                        CommonMethods.DockAddScripWindow(this);

                        RunProject.RestoreScrip(TradeTigerClient.Reference, marketWatchItems, true, Constants.TTModules.MarketWatch);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged at Error level and swallowed, so a failure in
                // docking or restoring ends only this click.
                _log.Error(ex);
            }
        }


        private void mnuItemScripMargin_Click(object sender, RoutedEventArgs e)
        {
            // The clicked menu item is forwarded as the sender, with null as the third argument,
            // and the choice of what to show is left to ShowScripInfo.
            ShowScripInfo(this, sender, null);
        }

        /// <summary>
        /// Turns the charts' graphical view on or off, its menu item checked while it is on (the 360 view turns it on with
        /// its own; closing the last graphical view chart turns it off).
        /// </summary>
        private void mnuItemGraphicalView_Click(object sender, RoutedEventArgs e)
        {
            // The chained assignment flips the static flag and copies its new value into
            // IsChecked, so the check mark and the flag stay in step after every click. For
            // example, false becomes true and the item then shows checked.
            contextMenu.mnuItemGraphicalView.IsChecked = Constants.isGraphicalView = !Constants.isGraphicalView;
        }

        /// <summary>
        /// The imported-files window it opens (AddImportedFilesWindow) is the ribbon's import scrip list, Import_click.
        /// </summary>
        void mnuItemImport_Click(object sender, RoutedEventArgs e)
        {
            // Both arguments are null, so when Import_click is reached from this menu it gets no
            // sender or event data.
            Import_click(null, null);
        }


        #endregion
    }
}
