/*
 * Reacts to a mouse click on a market watch grid row and brings the main window's ribbon buttons
 * and context menus into line with the clicked scrip. The handler receives the market depth event
 * data (exchange, symbol, token, double-click and Best 5 flags) and the mouse event. A left
 * double-click can launch a chart first. Then a switch on the scrip's exchange enables or disables
 * ribbon buttons. A second switch on the mouse button either opens Best 5 or builds the
 * right-click menu from the selection, the watch's contents, per-user bracket order checks and
 * policy checks. The steps share state: the contextMenu and mktCMenu objects, the ribbon buttons,
 * UserWS and UserInfo settings, and the entry keyed by Constants.LastFocusedMarketWatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MarketWatch;


namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// function to launch Chart Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="mb"></param>
        void gridControl_Click(object sender, Pelralix.TradeTiger.MarketWatch.MarketDepthEventArgs e, MouseButtonEventArgs mb)
        {
            // Every step runs inside one try block, so any exception, such as a failed cast of the
            // sender, is passed to the error logger. Steps after the failing line are then
            // skipped.
            try
            {
                // The chart launch happens only for a left-button double-click and only when the
                // user's ShowChart setting is on. The ribbon and menu steps below still run for
                // every click, including this one.
                if (mb.ChangedButton == MouseButton.Left)
                {
                    if (e.IsDoubleClick)
                    {
                        if (UserWS.Instance().ShowChart)
                        {
                            // A chart is launched only when both the exchange and the symbol are
                            // non-empty. The token passes through as it stands, so an empty token
                            // does not stop the launch.
                            if (!string.IsNullOrEmpty(e.Exchange))
                            {
                                if (!string.IsNullOrEmpty(e.Symbol))
                                {
                                    CommunicationUtiltites.LaunchTTSChart(ApplicationInfo.Instance(), e.Exchange, e.Symbol, e.Token, false, false, false, TTConstants.CHART_LAUNCH_SOURCE, null);
                                }
                            }
                            // Linked controls are launched whenever the global link-by-exchange
                            // flag is set, even when the exchange or symbol check above stopped
                            // the chart launch.
                            if (Constants.isEnabledGraphLinkByExchange)
                                LaunchControlByExchange(e);
                        }
                    }
                }


                /// ribbon buttons are enabled according to the exchange of the clicked scrip
                switch (e.Exchange)
                {
                    // Futures on this exchange get contract info, scrip margin and research.
                    // Advance orders depend only on IsNSEFutureAdvanceOrderAllowed, with no check
                    // of a user-option key here.
                    case TTConstants.CHR_EXCHANGE_NSEFUT:
                        RibbonButton_ContractInfo.IsEnabled = true;
                        // Both branches call SetAdvanceOrdersEnabled, so the button state left by
                        // an earlier click is always replaced in this case.
                        if (IsNSEFutureAdvanceOrderAllowed())
                        {
                            SetAdvanceOrdersEnabled(true);
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(true);
                        RibbonButton_Research.IsEnabled = true;
                        break;
                    // Research is switched off first and then switched back on only when the user
                    // has the new option chain layout. For example, IsNewOptionChainLayout false
                    // leaves research disabled.
                    case TTConstants.CHR_EXCHANGE_MCXFUT:
                        if (IsMCXFutureAdvanceOrderAllowed())
                        {
                            SetAdvanceOrdersEnabled(true);
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(true);
                        RibbonButton_ContractInfo.IsEnabled = true;
                        RibbonButton_Research.IsEnabled = false;
                        if (UserWS.Instance().IsNewOptionChainLayout == true)
                        {
                            RibbonButton_Research.IsEnabled = true;
                        }
                        break;
                    // Option scrips on this exchange have contract info and scrip margin disabled.
                    // Advance orders need two things: the OPTION_NSEOPT_REQ key in the user
                    // options and IsNSEOptionAdvanceOrderAllowed returning true. If either is
                    // missing, the button is disabled.
                    case TTConstants.CHR_EXCHANGE_NSEOPT:
                        RibbonButton_ContractInfo.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_NSEOPT_REQ))
                        {
                            if (IsNSEOptionAdvanceOrderAllowed())
                            {
                                SetAdvanceOrdersEnabled(true);
                            }
                            else
                            {
                                SetAdvanceOrdersEnabled(false);
                            }
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(false);
                        RibbonButton_Research.IsEnabled = true;
                        break;
                    // Here scrip margin is disabled, unlike the NSEFUT case. Research follows the
                    // same layout rule as MCXFUT: off unless IsNewOptionChainLayout is true.
                    case TTConstants.CHR_EXCHANGE_BSEFUT:
                        RibbonButton_ContractInfo.IsEnabled = true;
                        if (IsBSEFutureAdvanceOrderAllowed())
                        {
                            SetAdvanceOrdersEnabled(true);
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(false);
                        RibbonButton_Research.IsEnabled = false;
                        if (UserWS.Instance().IsNewOptionChainLayout == true)
                        {
                            RibbonButton_Research.IsEnabled = true;
                        }
                        break;
                    // Currency futures keep contract info but have research and scrip margin
                    // disabled. Advance orders need both the OPTION_CURFUT_REQ key and
                    // IsCurrencyFutureAdvanceOrderAllowed.
                    case TTConstants.CHR_EXCHANGE_CURFUT:
                        RibbonButton_ContractInfo.IsEnabled = true;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_CURFUT_REQ))
                        {
                            if (IsCurrencyFutureAdvanceOrderAllowed())
                            {
                                SetAdvanceOrdersEnabled(true);
                            }
                            else
                            {
                                SetAdvanceOrdersEnabled(false);
                            }
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(false);
                        RibbonButton_Research.IsEnabled = false;
                        break;
                    // For this exchange, the second condition for advance orders is
                    // IsOptionChainAvailable, not an exchange-specific advance order check. The
                    // OPTION_MCXOPT_REQ key must also be present.
                    case TTConstants.CHR_EXCHANGE_MCXOPT:
                        RibbonButton_ContractInfo.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_MCXOPT_REQ))
                        {
                            if (IsOptionChainAvailable())
                            {
                                SetAdvanceOrdersEnabled(true);
                            }
                            else
                            {
                                SetAdvanceOrdersEnabled(false);
                            }
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(false);
                        RibbonButton_Research.IsEnabled = true;
                        break;
                    // Research is set on and then cleared when the layout flag is false. The end
                    // result is enabled unless IsNewOptionChainLayout is false.
                    case TTConstants.CHR_EXCHANGE_BSEOPT:
                        RibbonButton_ContractInfo.IsEnabled = false;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_BSEOPT_REQ))
                        {
                            if (IsBSEOptionAdvanceOrderAllowed())
                            {
                                SetAdvanceOrdersEnabled(true);
                            }
                            else
                            {
                                SetAdvanceOrdersEnabled(false);
                            }
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(false);
                        RibbonButton_Research.IsEnabled = true;
                        if (UserWS.Instance().IsNewOptionChainLayout == false)
                        {
                            RibbonButton_Research.IsEnabled = false;
                        }
                        break;
                    // This exchange keeps contract info enabled even though advance orders use the
                    // option chain check, as in the MCXOPT case. An exchange value that matches
                    // none of these cases, including null or empty, leaves all ribbon buttons as
                    // they were.
                    case TTConstants.CHR_EXCHANGE_CURFON:
                        RibbonButton_ContractInfo.IsEnabled = true;
                        if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_CURFON_REQ))
                        {
                            if (IsOptionChainAvailable())
                            {
                                SetAdvanceOrdersEnabled(true);
                            }
                            else
                            {
                                SetAdvanceOrdersEnabled(false);
                            }
                        }
                        else
                        {
                            SetAdvanceOrdersEnabled(false);
                        }
                        SetScripMarginEnabled(false);
                        RibbonButton_Research.IsEnabled = true;
                        break;
                }

                // The second switch is on the mouse button. Left handles Best 5, Right builds the
                // context menus, and any other button clears the chart book tag.
                switch (mb.ChangedButton)
                {
                    case MouseButton.Left:
                        // Best 5 opens only on a single click, with the ShowBest5Bid setting on
                        // and the click on the Best 5 area. A double-click has ClickCount 2, so it
                        // falls to the else branch even when the chart was launched above.
                        if (mb.ClickCount == 1 && UserWS.Instance().ShowBest5Bid && e.IsBest5Clicked)
                        {
                            CommonUtils.LaunchBest5Bid(ApplicationInfo.Instance(), e.Exchange, e.Symbol, e.Token, null, Constants.TTModules.MarketWatch);
                        }
                        else
                        {
                            // Clearing the tag means a later Add to Chart Book action on the main
                            // menu has no scrip attached until a right-click sets it again.
                            contextMenu.mnuItemAddToChartBook.Tag = null;
                        }
                        break;
                    // The right-click branch casts sender to MarketWatchControl, so the handler
                    // must only be wired to that control. Any other sender type throws
                    // InvalidCastException, which the outer catch logs.
                    case MouseButton.Right:
                        {
                            /// load MarketWatchControl
                            MarketWatchControl uiMarketWatch = (MarketWatchControl)sender;

                            /// more than one scrip has been selected
                            if (uiMarketWatch.SelectedMarketWatchItems.Count > 0)
                            {
                                ///launch menu option of market control panel
                                uiMarketWatch.grdView.ContextMenu = mktCMenu.cmMkt;
                                // The chart book tag joins exchange, separator and symbol. For
                                // example, exchange E and symbol S give E, then
                                // Constants.SCRIP_SEPARATOR, then S.
                                mktCMenu.mnuItemAddToChartBook.Tag = e.Exchange + Constants.SCRIP_SEPARATOR + e.Symbol;

                                // The flag becomes true if at least one selected item has a
                                // non-empty token. The loop does not stop early, so it checks
                                // every selected item. Selected rows with no token, such as blank
                                // rows, leave it false.
                                bool isTokenFilled = false;
                                foreach (Tick marketWatchItem in uiMarketWatch.SelectedMarketWatchItems)
                                {
                                    if (marketWatchItem.Token.Length > 0)
                                    {
                                        isTokenFilled = true;
                                    }
                                }

                                ///in case no selected item has a token, below context menu will be disabled.
                                if (!isTokenFilled)
                                {
                                    // When no selected row has a token, heat map, chart book, copy
                                    // and add-to-scheme are disabled because they act on scrips.
                                    mktCMenu.mnuchkItemHeatap.IsEnabled = false;
                                    mktCMenu.mnuItemAddToChartBook.IsEnabled = false;
                                    mktCMenu.mnuItemCopy.IsEnabled = false;
                                    mktCMenu.mnuchkItemAddScheme.IsEnabled = false;
                                }
                                else
                                {
                                    mktCMenu.mnuchkItemHeatap.IsEnabled = true;
                                    mktCMenu.mnuItemAddToChartBook.IsEnabled = true;
                                    mktCMenu.mnuItemCopy.IsEnabled = true;
                                    mktCMenu.mnuchkItemAddScheme.IsEnabled = true;
                                }

                                ///if one item is selected then unselect will visible and unselect all will collapsed and viceversa 
                                if (uiMarketWatch.SelectedMarketWatchItems != null && uiMarketWatch.SelectedMarketWatchItems.Count < 2)
                                {
                                    // With exactly one selected item, the single Unselect entry is
                                    // shown. With two or more, only Unselect All is shown.
                                    mktCMenu.mnuItemUnselectall.Visibility = Visibility.Collapsed;
                                    mktCMenu.mnuItemUnselect.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    mktCMenu.mnuItemUnselect.Visibility = Visibility.Collapsed;
                                    mktCMenu.mnuItemUnselectall.Visibility = Visibility.Visible;
                                }
                                // The selection menu is complete at this point, so the method
                                // returns. The main market watch menu setup, setAtEnd, the adorner
                                // removal and the graph-link visibility step at the end are all
                                // skipped on this path.
                                return;
                            }

                            // No item is selected, so the grid gets the full market watch context
                            // menu, which the following steps configure.
                            uiMarketWatch.grdView.ContextMenu = contextMenu.cmMarketWatch;

                            /// if market watch is empty then disable the below menu options 
                            if (uiMarketWatch.marketWatchItems.Count == 0)
                            {
                                // Adding a blank row is disabled while the watch holds no items.
                                contextMenu.mnuItemAddBlankRow.IsEnabled = false;
                            }
                            /// if market watch is not empty then enable the below menu options 
                            else
                            {
                                contextMenu.mnuItemAddBlankRow.IsEnabled = true;
                            }

                            ///below function set the background colour of market watch control 
                            setMarketWatchListBackGroundColor(contextMenu);

                            // The show/hide menu entry reads the flag from the entry for the last
                            // focused market watch, not from the clicked control. If the menu is
                            // visible, the entry offers to hide it; otherwise it offers to show
                            // it.
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].IsMenuVisibleFlag)
                            {
                                contextMenu.mnuItemShowMenu.Header = TTConstants.HIDEMENU_HEADER;
                                contextMenu.mnuItemShowMenu.Tag = TTConstants.MENU_TAG_HIDE;
                            }
                            else
                            {
                                // This inner try covers only the show-menu header and the "new"
                                // badge. If it fails, the error is logged and the gridline and
                                // later menu steps still run.
                                try
                                {
                                    contextMenu.mnuItemShowMenu.Header = TTConstants.SHOWMENU_HEADER;
                                    contextMenu.mnuItemShowMenu.Tag = TTConstants.MENU_TAG_SHOW;
                                    // The "new" badge appears only for an NSEOPT scrip for which
                                    // CommonUtils.IsIPOOpen returns true. Every other case hides
                                    // it.
                                    if (e.Exchange == TTConstants.CHR_EXCHANGE_NSEOPT)
                                    {
                                        if (CommonUtils.IsIPOOpen(e.Exchange, e.Symbol))
                                        {
                                            contextMenu.imgNew.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            contextMenu.imgNew.Visibility = Visibility.Hidden;
                                        }
                                    }
                                    else
                                    {
                                        contextMenu.imgNew.Visibility = Visibility.Hidden;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.ErrorLogger(ex);
                                }
                            }

                            // The gridline entry's header and tag toggle with the last focused
                            // watch's IsGridLineSet. The same header constant is passed to
                            // viewGridLines, so the grid view is refreshed each time the menu
                            // opens.
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].IsGridLineSet)
                            {
                                contextMenu.mnuItemShowGridLine.Header = TTConstants.GRIDLINES_OFF_HEADER;
                                contextMenu.mnuItemShowGridLine.Tag = TTConstants.MENU_TAG_HIDE;
                                CommonUtils.viewGridLines(mw_m12e, TTConstants.GRIDLINES_OFF_HEADER);
                            }
                            else
                            {
                                contextMenu.mnuItemShowGridLine.Header = TTConstants.GRIDLINES_ON_HEADER;
                                contextMenu.mnuItemShowGridLine.Tag = TTConstants.MENU_TAG_SHOW;
                                CommonUtils.viewGridLines(mw_m12e, TTConstants.GRIDLINES_ON_HEADER);
                            }
                            // Trailing stop loss and bracket order entries are reset to collapsed
                            // before the exchange checks. Only the cases below that explicitly
                            // show them can make them visible.
                            contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                            SetBracketOrderMenuVisibility(Visibility.Collapsed);

                            // An empty watch disables every scrip-dependent entry, including
                            // option chain and research, and hides the add-to-watch entries. Only
                            // layout-level actions such as rename and paste stay possible.
                            if (uiMarketWatch.marketWatchItems.Count == 0)
                            {
                                contextMenu.mnuItemRemoveScrip.IsEnabled = false;
                                contextMenu.mnuItemRemoveAllScrips.IsEnabled = false;
                                contextMenu.mnuItemSaveScripList.IsEnabled = false;
                                contextMenu.mnuItemViewGraph.IsEnabled = false;
                                contextMenu.mnuItemViewMarketDepth.IsEnabled = false;
                                contextMenu.mnuItemContractInfo.IsEnabled = false;
                                contextMenu.mnuItemScripMargin.IsEnabled = false;
                                contextMenu.mnuItemShowGridLine.IsEnabled = false;
                                contextMenu.mnuItemGraphicalView.IsEnabled = false;
                                contextMenu.mnuItem360GraphicalView.IsEnabled = false;
                                contextMenu.mnuItem360GraphicalView.Visibility = Visibility.Collapsed;
                                contextMenu.mnuItemGraphLinking.IsEnabled = false;
                                contextMenu.mnuItemGraphLinkByExchange.IsEnabled = false;
                                contextMenu.mnuItemGraphLinkByPeriod.IsEnabled = false;
                                contextMenu.mnuItemResearch.IsEnabled = false;
                                contextMenu.mnuItemOptionChain.IsEnabled = false;
                                contextMenu.mnuItemAddToGMW.Visibility = Visibility.Collapsed;
                                contextMenu.mnuItemAddToMW.Visibility = Visibility.Collapsed;

                                // For an empty but loaded watch, rename stays visible. Otherwise
                                // rename, chart book and set-as-top-bar are hidden and the chart
                                // book tag is cleared.
                                if (uiMarketWatch.isLoaded)
                                {
                                    contextMenu.mnuItemRenameGMW.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                    ///ChartBook option has been hidden in case there is no items 
                                    contextMenu.mnuItemAddToChartBook.Visibility = Visibility.Collapsed;
                                    contextMenu.mnuItemAddToChartBook.Tag = null;
                                    contextMenu.mnuItemSetAsTopBar.Visibility = Visibility.Collapsed;
                                }


                                // Paste is visible only when Globals.rcCopyItems is non-null and
                                // holds at least one copied item. A null list and an empty list
                                // both hide it.
                                if (Globals.rcCopyItems != null)
                                {
                                    if (Globals.rcCopyItems.Count > 0)
                                    {
                                        contextMenu.mnuItemPaste.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                                    }
                                }
                                else
                                {
                                    contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                                }

                            }
                            ///ChartBook option will be shown while there are scrips(items) available
                            else
                            {
                                // With at least one item, the chart book entry is shown and tagged
                                // with the clicked scrip. Most scrip actions are enabled here
                                // before the exchange-specific rules narrow them down.
                                contextMenu.mnuItemAddToChartBook.Visibility = Visibility.Visible;
                                contextMenu.mnuItemAddToChartBook.Tag = e.Exchange + Constants.SCRIP_SEPARATOR + e.Symbol;
                                contextMenu.mnuItemRemoveScrip.IsEnabled = true;
                                contextMenu.mnuItemSaveScripList.IsEnabled = true;
                                contextMenu.mnuItemRemoveAllScrips.IsEnabled = true;
                                contextMenu.mnuItemViewGraph.IsEnabled = true;
                                contextMenu.mnuItemViewMarketDepth.IsEnabled = true;
                                contextMenu.mnuItemShowGridLine.IsEnabled = true;
                                contextMenu.mnuItemGraphLinking.IsEnabled = true;
                                contextMenu.mnuItemGraphicalView.IsEnabled = true;
                                contextMenu.mnuItem360GraphicalView.IsEnabled = true;
                                // The 360 graphical view is enabled in this branch but collapsed,
                                // the same as in the empty branch, so this method never makes it
                                // visible.
                                contextMenu.mnuItem360GraphicalView.Visibility = Visibility.Collapsed;
                                contextMenu.mnuItemAddAlert.IsEnabled = true;
                                contextMenu.mnuItemSnapToExcel.IsEnabled = true;
                                contextMenu.mnuItemSaveToFile.IsEnabled = true;
                                contextMenu.mnuItemSnapToExcelOrder.IsEnabled = true;
                                contextMenu.mnuItemHeatap.IsEnabled = true;
                                contextMenu.mnuItemGraphLinkByExchange.IsEnabled = true;
                                contextMenu.mnuItemGraphLinkByPeriod.IsEnabled = true;
                                contextMenu.mnuItemSetAsTopBar.Visibility = Visibility.Visible;

                                /// In below logic first checking the market watch name,in case it has been set by the user then AddToGmw option will be visible else AddToMW option will be visible
                                if (String.Equals(uiMarketWatch.DiffMWName, TTConstants.MESSAGETYPEMARKETWATCH))
                                {
                                    // When the watch name equals the plain market-watch message
                                    // type, Add to MW is offered and Add to GMW is hidden. Rename
                                    // is shown only if the watch is loaded. All of this happens
                                    // only while the network is available; offline, the previous
                                    // visibility is kept.
                                    if (Constants.IsNetworkAvailable)
                                    {
                                        contextMenu.mnuItemAddToMW.Visibility = Visibility.Visible;
                                        if ((uiMarketWatch.isLoaded) && (Constants.IsNetworkAvailable))
                                        {
                                            contextMenu.mnuItemRenameGMW.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                        }
                                        contextMenu.mnuItemAddToGMW.Visibility = Visibility.Collapsed;
                                    }
                                }
                                else
                                {
                                    // A watch with any other name offers Add to GMW and hides Add
                                    // to MW and rename, again only while the network is available.
                                    if (Constants.IsNetworkAvailable)
                                    {
                                        contextMenu.mnuItemAddToGMW.Visibility = Visibility.Visible;
                                        contextMenu.mnuItemAddToMW.Visibility = Visibility.Collapsed;
                                        contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                    }
                                }

                                // The row used for the exchange checks comes from
                                // getMarketWatchItem. If it returns null, the method returns at
                                // once, which skips OrderPositionHandling, setAtEnd and the final
                                // adorner and graph-link steps.
                                Tick markWatch_Item = getMarketWatchItem(uiMarketWatch);
                                if (markWatch_Item == null)
                                    return;

                                // Option pricing is enabled only for option exchanges (NSEOPT,
                                // BSEOPT, MCXOPT). Currency options (CURFON) are not in this list,
                                // so the entry is disabled for them.
                                if (markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_NSEOPT || markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_BSEOPT ||
                                markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_MCXOPT)
                                {
                                    contextMenu.mnuItemOptionPricing.IsEnabled = true;
                                }
                                else
                                {
                                    contextMenu.mnuItemOptionPricing.IsEnabled = false;
                                }
                                // The chained assignment gives the research ribbon button and the
                                // option chain entry the same value from isOptionChain. This
                                // replaces the research state set by the exchange switch earlier
                                // in the method.
                                RibbonButton_Research.IsEnabled = contextMenu.mnuItemOptionChain.IsEnabled = isOptionChain(markWatch_Item);
                                // When the option chain ribbon button's tag equals
                                // Constants.ProductName, both option chain controls are forced
                                // off, whatever isOptionChain returned.
                                if (RibbonButton_Rec_OptionChain.Tag != null)
                                {
                                    if (RibbonButton_Rec_OptionChain.Tag.ToString().Equals(Constants.ProductName))
                                    {
                                        contextMenu.mnuItemOptionChain.IsEnabled = false;
                                        RibbonButton_Research.IsEnabled = false;
                                    }
                                }
                                // Contract info is switched on for futures and currency option
                                // exchanges. There is no else branch, so for other exchanges the
                                // entry keeps the state it had from a previous menu opening.
                                if (markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_BSEFUT || markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_CURFUT || markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_NSEFUT || markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_MCXFUT || markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_CURFON)
                                {
                                    contextMenu.mnuItemContractInfo.IsEnabled = true;
                                }

                                // Scrip margin is enabled only for NSEFUT and MCXFUT items. For
                                // other exchanges it is left as it was.
                                if (markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_NSEFUT || markWatch_Item.Exchange == TTConstants.CHR_EXCHANGE_MCXFUT)
                                {
                                    contextMenu.mnuItemScripMargin.IsEnabled = true;
                                }
                                // Research on the context menu is decided by token and symbol
                                // through isResearchEnabled. This is separate from the research
                                // ribbon button set two steps above.
                                contextMenu.mnuItemResearch.IsEnabled = isResearchEnabled(markWatch_Item.Token, markWatch_Item.Symbol);
                                // These defaults make advance orders enabled and Buy Max and Sell
                                // Max visible. The exchange cases below override them where
                                // needed; cases that do not touch Buy Max or Sell Max, such as the
                                // futures cases, keep them visible.
                                contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                contextMenu.mnuBuyMax.Visibility = Visibility.Visible;
                                contextMenu.mnuSellMax.Visibility = Visibility.Visible;
                                // The bracket order headers are reset to the buy and sell labels
                                // each time, so any header change made elsewhere does not carry
                                // into this menu.
                                contextMenu.mnuBracketOrder.Header = TTConstants.BRACKETORDER_BUY_HEADER;
                                contextMenu.mnuBracketOrderSell.Header = TTConstants.BRACKETORDER_SELL_HEADER;
                                // This switch is keyed on the event's exchange, while the checks
                                // above use the exchange of the item from getMarketWatchItem. The
                                // two values are expected to refer to the same scrip.
                                switch (e.Exchange)
                                {
                                    // For NSEFUT, bracket orders become visible only when
                                    // LDB_BO_Option_Window_Validity_Check passes and the future
                                    // window check for the main trading user also passes. A user
                                    // not matched by any of the three cases keeps them collapsed
                                    // from the earlier reset.
                                    case TTConstants.CHR_EXCHANGE_NSEFUT:
                                        {
                                            ///displaying bracket order according to admin setting controls 
                                            switch (UserInfo.GetMainTradingUser())
                                            {
                                                // Each user case follows the same two-step rule with
                                                // its own window check. For example, if the validity
                                                // check passes but Pelralix_Future_Window_Check
                                                // returns false, bracket orders stay collapsed.
                                                case Constants.User.Pelralix:
                                                    if (LDB_BO_Option_Window_Validity_Check())
                                                    {
                                                        if (Pelralix_Future_Window_Check())
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Visible);
                                                        }
                                                        else
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                    }
                                                    break;
                                                case Constants.User.Fortune:
                                                    if (LDB_BO_Option_Window_Validity_Check())
                                                    {
                                                        if (Fortune_Future_Window_Check())
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Visible);
                                                        }
                                                        else
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                    }
                                                    break;
                                                case Constants.User.SBTrader:
                                                    if (LDB_BO_Option_Window_Validity_Check())
                                                    {
                                                        if (SRT_Future_Window_Check())
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Visible);
                                                        }
                                                        else
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                    }
                                                    break;
                                            }
                                            contextMenu.mnuItemShortSell.IsEnabled = true;
                                            break;
                                        }
                                    // MCXFUT follows the same bracket order rule as NSEFUT, using
                                    // the MCX future window checks, and short sell is enabled.
                                    case TTConstants.CHR_EXCHANGE_MCXFUT:
                                        {
                                            ///displaying bracket order according to admin setting controls 
                                            switch (UserInfo.GetMainTradingUser())
                                            {
                                                case Constants.User.Pelralix:
                                                    if (LDB_BO_Option_Window_Validity_Check())
                                                    {
                                                        if (Pelralix_MCXFuture_Window_Check())
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Visible);
                                                        }
                                                        else
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                    }
                                                    break;
                                                case Constants.User.Fortune:
                                                    if (LDB_BO_Option_Window_Validity_Check())
                                                    {
                                                        if (Fortune_MCXFuture_Window_Check())
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Visible);
                                                        }
                                                        else
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                    }
                                                    break;
                                                case Constants.User.SBTrader:
                                                    if (LDB_BO_Option_Window_Validity_Check())
                                                    {
                                                        if (SRT_MCXFuture_Window_Check())
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Visible);
                                                        }
                                                        else
                                                        {
                                                            SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SetBracketOrderMenuVisibility(Visibility.Collapsed);
                                                    }
                                                    break;
                                            }
                                            contextMenu.mnuItemShortSell.IsEnabled = true;
                                            // setAtEnd runs here and again after the exchange
                                            // switch, so for an MCXFUT scrip it runs twice.
                                            setAtEnd();
                                            break;
                                        }
                                    // NSEOPT first hides or disables every order-type entry. Only
                                    // the two policy checks below can bring back advance orders,
                                    // Buy/Sell Max and Buy/Sell Big Trade Plus.
                                    case TTConstants.CHR_EXCHANGE_NSEOPT:
                                        {
                                            contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            contextMenu.mnuItemShortSell.IsEnabled = false;
                                            contextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuSellBigTradePlus.Visibility = Visibility.Collapsed;
                                            /// "Buy Max" and "Sell Max" will be displayed in market watch when policy is enabled
                                            if (IsMaxOrderAllowed(TTConstants.CHR_EXCHANGE_NSEOPT))
                                            {
                                                // Passing either policy check re-enables advance
                                                // orders. For example, if max orders are not allowed
                                                // but the big trade check passes, the assignment in
                                                // the second check still leaves the menu enabled.
                                                contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                                contextMenu.mnuBuyMax.Visibility = Visibility.Visible;
                                                contextMenu.mnuSellMax.Visibility = Visibility.Visible;
                                            }
                                            else
                                            {
                                                contextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                                                contextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                                            }
                                            /// this option is for Buy Big Trade + and Sell Big Trade +
                                            if (LDB_AD_Option_Window_Validity_Check(TTConstants.WEBDEALER_ADBUYBIGTRADE_SHARESP, markWatch_Item.SExpiry))
                                            {
                                                // The big trade check takes a web dealer policy key
                                                // and the item's expiry, so the same scrip can
                                                // qualify or not depending on its expiry value.
                                                contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                                contextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Visible;
                                                contextMenu.mnuSellBigTradePlus.Visibility = Visibility.Visible;
                                            }
                                            else
                                            {
                                                contextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Collapsed;
                                                contextMenu.mnuSellBigTradePlus.Visibility = Visibility.Collapsed;
                                            }
                                            // The EMF buy and sell entries are hidden in the
                                            // NSEOPT case, and no other case in this method
                                            // changes them.
                                            contextMenu.mnuBuyEMF.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuSellEMF.Visibility = Visibility.Collapsed;
                                            break;
                                        }
                                    // BSEFUT disables advance orders and short sell first. Advance
                                    // orders come back only when the ADV_ORDER_BSEFUT user option
                                    // exists and IsBSEFutureAdvanceOrderAllowed is true.
                                    case TTConstants.CHR_EXCHANGE_BSEFUT:
                                        {
                                            contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            contextMenu.mnuItemShortSell.IsEnabled = false;

                                            // This user-option key, ADV_ORDER_BSEFUT, differs from
                                            // the one the ribbon switch checks for the same
                                            // exchange. The ribbon switch tests no key here, so
                                            // the ribbon button and the menu entry can disagree.
                                            if (UserInfo.dicUserOption.ContainsKey(TTConstants.ADV_ORDER_BSEFUT))
                                            {
                                                if (IsBSEFutureAdvanceOrderAllowed())
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                                }
                                                else
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                                }

                                            }
                                            else
                                            {
                                                contextMenu.mnuAdvanceOrders.IsEnabled = false;

                                            }
                                            break;
                                        }
                                    // Currency futures use the same pattern with the
                                    // ADV_ORDER_CURFUT key and the currency future advance order
                                    // check.
                                    case TTConstants.CHR_EXCHANGE_CURFUT:
                                        {
                                            contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            contextMenu.mnuItemShortSell.IsEnabled = false;

                                            if (UserInfo.dicUserOption.ContainsKey(TTConstants.ADV_ORDER_CURFUT))
                                            {
                                                if (IsCurrencyFutureAdvanceOrderAllowed())
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                                }
                                                else
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                                }

                                            }
                                            else
                                            {
                                                contextMenu.mnuAdvanceOrders.IsEnabled = false;

                                            }
                                            break;
                                        }
                                    // MCXOPT enables advance orders only when the
                                    // OPTION_MCXOPT_REQ key exists and IsOptionChainAvailable is
                                    // true, the same conditions the ribbon switch uses.
                                    case TTConstants.CHR_EXCHANGE_MCXOPT:
                                        {
                                            contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            contextMenu.mnuItemShortSell.IsEnabled = false;
                                            if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_MCXOPT_REQ))
                                            {
                                                if (IsOptionChainAvailable())
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                                }
                                                else
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                                }
                                            }
                                            else
                                            {
                                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            }
                                            break;
                                        }
                                    // BSEOPT hides Buy/Sell Max and all bracket entries first.
                                    // Bracket orders can reappear only inside the nested checks
                                    // below.
                                    case TTConstants.CHR_EXCHANGE_BSEOPT:
                                        {
                                            contextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            contextMenu.mnuItemShortSell.IsEnabled = false;

                                            if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_BSEOPT_REQ))
                                            {
                                                if (IsBSEOptionAdvanceOrderAllowed())
                                                {
                                                    // Bracket orders for BSEOPT need four things in this
                                                    // order: the OPTION_BSEOPT_REQ key,
                                                    // IsBSEOptionAdvanceOrderAllowed, the bracket order
                                                    // validity check, and the option window check for
                                                    // the main trading user.
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                                    ///displaying menu item according to admin setting controls 
                                                    switch (UserInfo.GetMainTradingUser())
                                                    {
                                                        // Each user case shows the buy and sell bracket
                                                        // entries together when both of its checks pass.
                                                        case Constants.User.Pelralix:
                                                            if (LDB_BO_Option_Window_Validity_Check())
                                                            {
                                                                if (Pelralix_Option_Window_Check())
                                                                {
                                                                    contextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                                    contextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                                                }
                                                                else
                                                                {
                                                                    contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                                    contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                                            }
                                                            break;
                                                        case Constants.User.Fortune:
                                                            if (LDB_BO_Option_Window_Validity_Check())
                                                            {
                                                                if (Fortune_Option_Window_Check())
                                                                {
                                                                    contextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                                    contextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                                                }
                                                                else
                                                                {
                                                                    contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                                    contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                            }
                                                            break;
                                                        case Constants.User.SBTrader:
                                                            if (LDB_BO_Option_Window_Validity_Check())
                                                            {
                                                                if (SRT_Option_Window_Check())
                                                                {
                                                                    contextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                                    contextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                                                }
                                                                else
                                                                {
                                                                    contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                                    contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                                            }
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                                }
                                            }
                                            else
                                            {
                                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            }
                                            break;
                                        }
                                    // Currency options enable advance orders only when the
                                    // OPTION_CURFON_REQ key exists and IsOptionChainAvailable is
                                    // true, matching the ribbon rule for this exchange.
                                    case TTConstants.CHR_EXCHANGE_CURFON:
                                        {
                                            contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            contextMenu.mnuItemShortSell.IsEnabled = false;

                                            if (UserInfo.dicUserOption.ContainsKey(TTConstants.OPTION_CURFON_REQ))
                                            {
                                                if (IsOptionChainAvailable())
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                                }
                                                else
                                                {
                                                    contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                                }
                                            }
                                            else
                                            {
                                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                            }
                                            break;
                                        }
                                }
                                // calls Order position handler
                                OrderPositionHandling(markWatch_Item.Token);
                            }

                            // setAtEnd runs for both the empty and the non-empty main menu paths.
                            // It does not run on the selection path or when getMarketWatchItem
                            // returned null, because those paths return earlier.
                            setAtEnd();
                        }
                        break;
                    // Middle and extra mouse buttons only clear the chart book tag, so the next
                    // Add to Chart Book action has no scrip attached.
                    default:
                        contextMenu.mnuItemAddToChartBook.Tag = null;
                        break;
                }

                // Any visible scrip info adorner is taken off its layer after each handled click.
                // The removal is skipped on the paths that return early.
                if (scripInfoAdorner.Visibility == Visibility.Visible)
                {
                    scripInfoAdornerLayer.Remove(scripInfoAdorner);
                }
                // In the TTLite app the graph link by exchange entry is hidden; in every other app
                // ID it is shown. This runs after the menu setup, so it overrides nothing set
                // earlier except the entry's visibility.
                if (Constants.AppID == Constants.AppIDs.TTLite)
                {
                    contextMenu.mnuItemGraphLinkByExchange.Visibility = Visibility.Collapsed;
                }
                else
                {
                    contextMenu.mnuItemGraphLinkByExchange.Visibility = Visibility.Visible;
                }
            }
            catch (Exception e1)
            {
                // Errors are logged and not rethrown, so a failure leaves the ribbon and menus
                // partly updated instead of stopping the click.
                GeneralEvents.Reference.ErrorLogger(e1);
            }
        }
    }
}
