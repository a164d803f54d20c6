/*
 * Refreshes the market watch context menu and related ribbon controls each time that menu's
 * visibility changes, working from the last focused market watch and the row focused in its grid.
 * The handler finds the market watch under Constants.LastFocusedMarketWatch in the shared
 * DicMarketWatchCollection and reads the focused row's ExchSegment cell. It then runs two switches
 * on that value. The first sets pu, pn, the exchange file control and the refresh control. The
 * second sets the advance order, bracket order, max and big trade items. Between the two switches
 * it keeps the show/hide labels in step with the market watch's flags, and it enables
 * scrip-dependent items according to whether the watch holds any scrips. Every permission answer
 * comes from UserInfo; this code only turns those answers into IsEnabled and Visibility values.
 */
using System.Data;
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        #region Events
        /// <summary>
        /// WPF raises IsVisibleChanged both when the menu appears and when it disappears, and
        /// e.NewValue is not read, so the whole pass runs on both transitions.
        /// </summary>
        private void cmMarketWatch_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The key check comes first so that the lookup below only runs for a key that is
            // present. With no entry, nothing is touched and the menu keeps the state set by the
            // previous pass.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
            {
                var mw =
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                // A key can map to a null market watch; in that case the handler leaves the menu
                // as it was.
                if (mw == null)
                    return;

                // A negative focused row handle ends the pass before any item changes, and so does
                // a handle above 10000. Either way the menu keeps whatever the last completed pass
                // set.
                if (mw.grdView.FocusedRowHandle < 0 || mw.grdView.FocusedRowHandle > 10000)
                {
                    return;
                }
                // GetCellValue is called twice, once for the null test and once for the value. A
                // non-null value becomes a trimmed, upper-case string, so a cell holding 3 and a
                // cell holding " 3 " both give "3".
                var segment = mw.gridControl.GetCellValue(mw.grdView.FocusedRowHandle, "ExchSegment") == null
                 ? null
                 : mw.gridControl.GetCellValue(mw.grdView.FocusedRowHandle, "ExchSegment").ToString().Trim().ToUpper();
                // Only the menu updates are inside the try. An exception thrown by any permission
                // call is logged, and every item after that point is skipped, leaving the menu
                // partly updated.
                try
                {
                    // Only the first switch sits under this null test. The second switch also runs
                    // when segment is null; a null string matches none of its cases, so it changes
                    // nothing.
                    if (segment != null)
                    {

                        // Each case sets pu.IsEnabled and pn.IsEnabled, and passes the result of a
                        // per-segment UserInfo check to OpenExchangeFileControl. Only "1" and "10"
                        // pass true to ShowRefreshControl. A value matching no case, for example
                        // "2", leaves pu, pn and both controls as the last pass set them.
                        switch (segment)
                        {
                            case "1":
                                pu.IsEnabled = true;
                                // The if/else passes the check's result straight through, so it
                                // behaves the same as
                                // OpenExchangeFileControl(UserInfo.IsBSEExchangeAvailable()). The
                                // other cases follow the same pattern.
                                if (UserInfo.IsBSEExchangeAvailable())
                                    OpenExchangeFileControl(true);
                                else
                                    OpenExchangeFileControl(false);

                                ShowRefreshControl(true);
                                pn.IsEnabled = true;
                                break;
                            // Segment "10" differs from "1" only in its availability check and in
                            // leaving pn disabled.
                            case "10":
                                if (UserInfo.IsNSEExchangeAvailable())
                                    OpenExchangeFileControl(true);
                                else
                                    OpenExchangeFileControl(false);

                                ShowRefreshControl(true);
                                pu.IsEnabled = true;
                                pn.IsEnabled = false;
                                break;
                            case "3":
                                pu.IsEnabled = false;
                                // The FNO check runs only when dicUserOption has the
                                // FNO_EXCHANGE_ACCESS key. Without the key the control opens with
                                // false, whatever IsFNOExchangeAvailable would return. The control
                                // gets true only when the key is present and the check returns
                                // true.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.FNO_EXCHANGE_ACCESS))
                                {
                                    if (UserInfo.IsFNOExchangeAvailable())
                                        OpenExchangeFileControl(true);
                                    else
                                        OpenExchangeFileControl(false);
                                }
                                else
                                    OpenExchangeFileControl(false);
                                ShowRefreshControl(false);
                                pn.IsEnabled = true;
                                break;
                            // Segment "9" has no option-key gate in front of its availability
                            // check, unlike "3" and "7".
                            case "9":
                                pu.IsEnabled = true;
                                if (UserInfo.IsNCDExchangeAvailable())
                                    OpenExchangeFileControl(true);
                                else
                                    OpenExchangeFileControl(false);
                                ShowRefreshControl(false);
                                pn.IsEnabled = false;
                                break;
                            case "7":
                                pu.IsEnabled = true;
                                // This uses the same two-step gate as "3": the CD_EXCHANGE_ACCESS
                                // key must be present, and then IsCDXExchangeAvailable must return
                                // true.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.CD_EXCHANGE_ACCESS))
                                {
                                    if (UserInfo.IsCDXExchangeAvailable())
                                        OpenExchangeFileControl(true);
                                    else
                                        OpenExchangeFileControl(false);
                                }
                                else
                                    OpenExchangeFileControl(false);
                                ShowRefreshControl(false);
                                pn.IsEnabled = false;
                                break;
                            case "4":
                                pu.IsEnabled = false;
                                // Segment "4" is gated on OPTION_BIG_TRADE_ACCESS followed by
                                // IsBuyMarketAdvanceOrderPermitted. The second switch's "4" case
                                // uses this same pair.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.OPTION_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsBuyMarketAdvanceOrderPermitted())
                                        OpenExchangeFileControl(true);
                                    else
                                        OpenExchangeFileControl(false);
                                }
                                else
                                    OpenExchangeFileControl(false);
                                ShowRefreshControl(false);
                                pn.IsEnabled = true;
                                break;
                            case "6":
                                pu.IsEnabled = false;
                                // Segment "6" is gated on MCX_BIG_TRADE_ACCESS and
                                // IsMCXExchangeAvailable. The second switch checks this same pair
                                // again for the advance orders menu.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.MCX_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsMCXExchangeAvailable())
                                        OpenExchangeFileControl(true);
                                    else
                                        OpenExchangeFileControl(false);
                                }
                                else
                                    OpenExchangeFileControl(false);
                                ShowRefreshControl(false);
                                pn.IsEnabled = true;
                                break;
                            case "8":
                                pu.IsEnabled = true;
                                // Segment "8" uses the same check as "4" behind its own key,
                                // BD_BIG_TRADE_ACCESS, but it enables pu where "4" disables it.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.BD_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsBuyMarketAdvanceOrderPermitted())
                                        OpenExchangeFileControl(true);
                                    else
                                        OpenExchangeFileControl(false);
                                }
                                else
                                    OpenExchangeFileControl(false);
                                ShowRefreshControl(false);
                                pn.IsEnabled = true;
                                break;
                        }

                    }

                    // Reads IsMenuVisibleFlag from the same dictionary entry as mw. The header is
                    // built by concatenation, for example Constants.Hide followed by
                    // Constants.MENU. The icon is a file name appended to Constants.IconPath.
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].IsMenuVisibleFlag)
                    {
                        // When the menu is visible, the item offers to hide it and shows the
                        // collapse icon; otherwise it offers to show it with the expand icon.
                        contextMenu.mnuItemShowMenu.Header = Constants.Hide + Constants.MENU;
                        contextMenu.mnuItemShowMenu.Icon = Constants.IconPath + "CollapseMenu.png";
                    }
                    else
                    {
                        contextMenu.mnuItemShowMenu.Header = Constants.Show + Constants.MENU;
                        contextMenu.mnuItemShowMenu.Icon = Constants.IconPath + "ExpandMenu.png";
                    }
                    #region context menu gridlines
                    // The context-menu item and the ribbon's grid line label are kept in step, so both
                    // always show the same Show or Hide text.
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].IsHorizontalLineVisible)
                    {
                        contextMenu.mnuItemShowGridLine.Header = Constants.HIDE_GRID_LINES;
                        // The grid line item uses the same collapse and expand icons as the menu
                        // item above, chosen by IsHorizontalLineVisible.
                        contextMenu.mnuItemShowGridLine.Icon = Constants.IconPath + "CollapseMenu.png";
                        btnGridLine.Label = Constants.HIDE_GRID_LINES;
                    }
                    else
                    {
                        contextMenu.mnuItemShowGridLine.Header = Constants.SHOW_GRID_LINES;
                        contextMenu.mnuItemShowGridLine.Icon = Constants.IconPath + "ExpandMenu.png";
                        btnGridLine.Label = Constants.SHOW_GRID_LINES;
                    }

                    // Both items are collapsed on each pass that reaches this point. Of the lines
                    // below, only the "6" case of the second switch sets bracket order items back
                    // to Visible directly.
                    contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                    contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                    #endregion
                    // An empty watch disables every scrip-dependent item. That includes Research,
                    // Option Chain, Contract Info and Scrip Margin, which the non-empty branch
                    // sets from checks on the active scrip.
                    if (mw.marketWatchItems.Count == 0)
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

                        // The 360 view item is collapsed in both branches, so only its IsEnabled
                        // differs between them.
                        contextMenu.mnuItem360GraphicalView.IsEnabled = false;
                        contextMenu.mnuItem360GraphicalView.Visibility = Visibility.Collapsed;

                        contextMenu.mnuItemGraphLinking.IsEnabled = false;
                        contextMenu.mnuItemGraphLinkByExchange.IsEnabled = false;
                        contextMenu.mnuItemGraphLinkByPeriod.IsEnabled = false;

                        contextMenu.mnuItemResearch.IsEnabled = false;
                        contextMenu.mnuItemOptionChain.IsEnabled = false;
                    }
                    else
                    {
                        // These items come on for any non-empty watch. Research, Option Chain,
                        // Contract Info, Scrip Margin and Option Pricing are left to the checks on
                        // the active scrip below.
                        contextMenu.mnuItemRemoveScrip.IsEnabled = true;
                        contextMenu.mnuItemSaveScripList.IsEnabled = true;
                        contextMenu.mnuItemRemoveAllScrips.IsEnabled = true;
                        contextMenu.mnuItemViewGraph.IsEnabled = true;
                        contextMenu.mnuItemViewMarketDepth.IsEnabled = true;
                        contextMenu.mnuItemShowGridLine.IsEnabled = true;
                        contextMenu.mnuItemGraphLinking.IsEnabled = true;
                        contextMenu.mnuItemGraphicalView.IsEnabled = true;

                        contextMenu.mnuItem360GraphicalView.IsEnabled = true;
                        contextMenu.mnuItem360GraphicalView.Visibility = Visibility.Collapsed;

                        contextMenu.mnuItemGraphLinkByExchange.IsEnabled = true;
                        contextMenu.mnuItemGraphLinkByPeriod.IsEnabled = true;

                        // A null active scrip ends the handler here. By then the common items are
                        // already enabled, but option pricing, option chain and every advance
                        // order item are still as the previous pass left them.
                        var tick = UIHelper.GetActiveScrip(mw);
                        if (tick == null)
                            return;
                        // Option pricing is enabled for segments "3", "6" and "4" of the active
                        // scrip, and disabled for any other value.
                        if (tick.Segment == "3" ||
                            tick.Segment == "6" ||
                            tick.Segment == "4")
                        {
                            contextMenu.mnuItemOptionPricing.IsEnabled = true;
                        }
                        else
                        {
                            contextMenu.mnuItemOptionPricing.IsEnabled = false;
                        }
                        // The chained assignment sets both pn and the option chain item to
                        // IsOptionChain(tick). This replaces the pn value set by the first switch.
                        pn.IsEnabled = contextMenu.mnuItemOptionChain.IsEnabled = IsOptionChain(tick);

                        // When the active docked window is named OrderReportControl, both are
                        // forced off. This must come after the assignment above; done the other
                        // way round, IsOptionChain could enable them again.
                        if (dockSiteMain.ActiveWindow != null)
                        {
                            if (dockSiteMain.ActiveWindow.Name.Equals("OrderReportControl"))
                            {
                                contextMenu.mnuItemOptionChain.IsEnabled = false;
                                pn.IsEnabled = false;
                            }
                        }
                        // Contract info is switched on for "9", "7", "1" and "10", but nothing in
                        // this branch switches it off. For "3", for example, it keeps the value
                        // from an earlier pass, and the empty-watch branch sets that value to
                        // false.
                        if (tick.Segment == "9" ||
                            tick.Segment == "7" ||
                            tick.Segment == "1" ||
                            tick.Segment == "10")
                        {
                            contextMenu.mnuItemContractInfo.IsEnabled = true;
                        }
                        // "1" and "10" are a subset of the contract-info segments, so any scrip
                        // that gets the margin item also gets contract info.
                        if (tick.Segment == "1" ||
                            tick.Segment == "10")
                        {
                            contextMenu.mnuItemScripMargin.IsEnabled = true;
                        }

                        // ShowResearchMenu receives the scrip's symbol and null; its result
                        // becomes the Research item's IsEnabled.
                        contextMenu.mnuItemResearch.IsEnabled = ShowResearchMenu(tick.Symbol, null);
                        // As a default, the advance orders menu is enabled and its items are
                        // collapsed; the segment switch below may then disable the menu or show
                        // items. A segment matching no case, including null, keeps this default.
                        contextMenu.mnuAdvanceOrders.IsEnabled = true;
                        AdvanceOrderVisibility(Visibility.Collapsed);

                        #region Advance Order Permission

                        // This switches on the row's ExchSegment value, not tick.Segment. Both
                        // come from the focused scrip, but they are read separately.
                        switch (segment)
                        {
                            // For "1", the items become visible only when three things hold:
                            // UserId is Master, Branch or SubBroker;
                            // IsClientControlAllAdvanceOrder is true; and that role's BSE check is
                            // true. Any other UserId matches no case and keeps the collapsed
                            // default.
                            case "1":  //Equity

                                switch (UserInfo.UserId)
                                {
                                    // The three role cases have the same shape; only the final
                                    // permission call differs by role.
                                    case Constants.User.Master:
                                        if (UserInfo.IsClientControlAllAdvanceOrder())
                                        {
                                            if (UserInfo.IsBSEAdvanceOrderPermittedForMaster())
                                            {
                                                AdvanceOrderVisibility(Visibility.Visible);
                                            }
                                            else
                                            {
                                                AdvanceOrderVisibility(Visibility.Collapsed);
                                            }
                                        }
                                        else
                                        {
                                            AdvanceOrderVisibility(Visibility.Collapsed);
                                        }
                                        break;
                                    case Constants.User.Branch:
                                        if (UserInfo.IsClientControlAllAdvanceOrder())
                                        {
                                            if (UserInfo.IsBSEAdvanceOrderPermittedForBranch())
                                            {
                                                AdvanceOrderVisibility(Visibility.Visible);
                                            }
                                            else
                                            {
                                                AdvanceOrderVisibility(Visibility.Collapsed);
                                            }
                                        }
                                        else
                                        {
                                            AdvanceOrderVisibility(Visibility.Collapsed);
                                        }
                                        break;
                                    case Constants.User.SubBroker:
                                        if (UserInfo.IsClientControlAllAdvanceOrder())
                                        {
                                            if (UserInfo.IsBSEAdvanceOrderPermittedForSubBroker())
                                            {
                                                AdvanceOrderVisibility(Visibility.Visible);
                                            }
                                            else
                                            {
                                                AdvanceOrderVisibility(Visibility.Collapsed);
                                            }
                                        }
                                        else
                                        {
                                            AdvanceOrderVisibility(Visibility.Collapsed);
                                        }
                                        break;
                                }
                                // Short sell is enabled and ShowBigTrade runs for "1" whatever the
                                // role checks decided.
                                contextMenu.mnuItemShortSell.IsEnabled = true;
                                ShowBigTrade();
                                break;
                            // "10" mirrors "1", using the NSE permission calls in place of the BSE
                            // ones.
                            case "10":  //NSE Equity

                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.Master:
                                        if (UserInfo.IsClientControlAllAdvanceOrder())
                                        {
                                            if (UserInfo.IsNSEAdvanceOrderPermittedForMaster())
                                            {
                                                AdvanceOrderVisibility(Visibility.Visible);
                                            }
                                            else
                                            {
                                                AdvanceOrderVisibility(Visibility.Collapsed);
                                            }
                                        }
                                        else
                                        {
                                            AdvanceOrderVisibility(Visibility.Collapsed);
                                        }
                                        break;
                                    case Constants.User.Branch:
                                        if (UserInfo.IsClientControlAllAdvanceOrder())
                                        {
                                            if (UserInfo.IsNSEAdvanceOrderPermittedForBranch())
                                            {
                                                AdvanceOrderVisibility(Visibility.Visible);
                                            }
                                            else
                                            {
                                                AdvanceOrderVisibility(Visibility.Collapsed);
                                            }
                                        }
                                        else
                                        {
                                            AdvanceOrderVisibility(Visibility.Collapsed);
                                        }
                                        break;
                                    case Constants.User.SubBroker:
                                        if (UserInfo.IsClientControlAllAdvanceOrder())
                                        {
                                            if (UserInfo.IsNSEAdvanceOrderPermittedForSubBroker())
                                            {
                                                AdvanceOrderVisibility(Visibility.Visible);
                                            }
                                            else
                                            {
                                                AdvanceOrderVisibility(Visibility.Collapsed);
                                            }
                                        }
                                        else
                                        {
                                            AdvanceOrderVisibility(Visibility.Collapsed);
                                        }
                                        break;
                                }
                                contextMenu.mnuItemShortSell.IsEnabled = true;
                                ShowBigTrade();
                                break;
                            case "3":  //Future

                                // First disables the advance orders menu and collapses its items.
                                // The max check and the big trade check can each enable the menu
                                // again, so it ends enabled if either passes. For example, max not
                                // permitted but FNO_BIG_TRADE_ACCESS permitted for
                                // tick.ExchangeCode gives an enabled menu showing only the
                                // BigTradePlus pair.
                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                contextMenu.mnuItemShortSell.IsEnabled = false;
                                contextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                                contextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                                contextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Collapsed;
                                contextMenu.mnuSellBigTradePlus.Visibility = Visibility.Collapsed;
                                // IsMaxOrderPermittedInABarrelExch is passed the literal "3", not
                                // tick.Segment.
                                if (UserInfo.IsMaxOrderPermittedInABarrelExch("3"))
                                {
                                    contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                    contextMenu.mnuBuyMax.Visibility = Visibility.Visible;
                                    contextMenu.mnuSellMax.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    contextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                                    contextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                                }
                                // This permission is checked per exchange through
                                // tick.ExchangeCode, where the other cases check only a
                                // dicUserOption key.
                                if (UserInfo.IsUserOptionPermitted(Constants.FNO_BIG_TRADE_ACCESS, tick.ExchangeCode))
                                {
                                    contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                    contextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Visible;
                                    contextMenu.mnuSellBigTradePlus.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    contextMenu.mnuBuyBigTradePlus.Visibility = Visibility.Collapsed;
                                    contextMenu.mnuSellBigTradePlus.Visibility = Visibility.Collapsed;
                                }
                                break;
                            case "9":  //NCD

                                // "9", "7", "4" and "8" share one pattern. Each collapses the
                                // bracket and trailing items and disables advance orders and short
                                // sell. Each then enables advance orders again only when its key
                                // is in dicUserOption and the paired check returns true. The max
                                // and BigTradePlus items are not touched in these cases.
                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                contextMenu.mnuItemShortSell.IsEnabled = false;

                                // The gate here is ND_BIG_TRADE_ACCESS, while the first switch's
                                // "9" case checks IsNCDExchangeAvailable with no key gate.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.ND_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsNCDExchangeAvailable())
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
                            case "7":  //CDX

                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                contextMenu.mnuItemShortSell.IsEnabled = false;

                                // The key here is CD_BIG_TRADE_ACCESS, while the first switch's
                                // "7" case gates on CD_EXCHANGE_ACCESS; the availability check is
                                // the same.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.CD_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsCDXExchangeAvailable())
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
                            case "4": //Option

                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                contextMenu.mnuItemShortSell.IsEnabled = false;

                                // This uses the same key and check as the first switch's "4" case,
                                // so the exchange file control and the advance orders menu get the
                                // same answer for this segment.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.OPTION_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsBuyMarketAdvanceOrderPermitted())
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
                            case "6":  //Commodity

                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                contextMenu.mnuItemShortSell.IsEnabled = false;
                                // The max items are collapsed, and unlike in "3" nothing in this
                                // case shows them again; the BigTradePlus items are not touched.
                                contextMenu.mnuBuyMax.Visibility = Visibility.Collapsed;
                                contextMenu.mnuSellMax.Visibility = Visibility.Collapsed;
                                if (UserInfo.dicUserOption.ContainsKey(Constants.MCX_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsMCXExchangeAvailable())
                                    {
                                        contextMenu.mnuAdvanceOrders.IsEnabled = true;
                                        // The UserType tests run in order, and a passing bracket
                                        // permission breaks out at once, skipping the collapse at
                                        // the end. A failed test falls through to the next one.
                                        // For example, a BRANCH user without
                                        // IsBracketOrderPermitted meets the RM and SUBBROKER
                                        // tests, which fail on type, so the bracket items end
                                        // collapsed.
                                        if (UserInfo.UserType == Constants.UserType.BRANCH)
                                        {
                                            if (UserInfo.IsBracketOrderPermitted())
                                            {
                                                contextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                                // In C#, break leaves the enclosing switch, so this
                                                // ends the whole "6" case, not just the if.
                                                break;
                                            }
                                        }
                                        if (UserInfo.UserType == Constants.UserType.RM)
                                        {
                                            if (UserInfo.IsBracketOrderPermittedForRM())
                                            {
                                                contextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                                break;
                                            }
                                        }
                                        if (UserInfo.UserType == Constants.UserType.SUBBROKER)
                                        {
                                            if (UserInfo.IsBracketOrderPermittedForSB())
                                            {
                                                contextMenu.mnuBracketOrder.Visibility = Visibility.Visible;
                                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Visible;
                                                break;
                                            }
                                        }
                                        // Reached only when no role check passed. The items were
                                        // already collapsed at the top of the case, so this keeps
                                        // them collapsed.
                                        contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                        contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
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
                            case "8":  //BCD

                                contextMenu.mnuBracketOrder.Visibility = Visibility.Collapsed;
                                contextMenu.mnuBracketOrderSell.Visibility = Visibility.Collapsed;
                                contextMenu.mnuTrailingSL.Visibility = Visibility.Collapsed;
                                contextMenu.mnuAdvanceOrders.IsEnabled = false;
                                contextMenu.mnuItemShortSell.IsEnabled = false;

                                // The first switch's "8" case uses this same key and check, so
                                // both places agree for this segment.
                                if (UserInfo.dicUserOption.ContainsKey(Constants.BD_BIG_TRADE_ACCESS))
                                {
                                    if (UserInfo.IsBuyMarketAdvanceOrderPermitted())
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
                        #endregion
                        // Runs for every non-empty watch with an active scrip, after the segment
                        // switch, and passes the scrip's symbol.
                        DockCaptionCollapseSplitButtonForNetrtionWFM(tick.Symbol);
                    }
                    // The ribbon selection is reset to the market watch tab on every successful pass, except when
                    // the early return on a missing active scrip skips it.
                    ribbonMain.SelectedItem = tabMarketWatch;
                }
                catch (Exception ex)
                {
                    // Logging is the only handling. The items updated before the exception keep
                    // their new values, and the rest keep their old ones.
                    Logger.Logger.LogError(ex);
                }
            }
        }
        #endregion
    }
}
