/*
 * Builds the ribbon drop-down menus of predefined scrips for the NSE and BSE index lists and for
 * the MCX list. Each index builder first prunes its index master of indices that have no scrip
 * whose key starts with the index alias plus an underscore. It then sorts the remaining indices by
 * name and publishes one rebuilt dictionary to both MarketData and the exchange manager. Next it
 * walks the index-group list and lays each group's indices out three per row in a Grid under an
 * uppercase group header. getPredefineScrip maps a caption to an image key for GetImageSource and
 * returns empty when no key applies.
 */
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the NSE index menu in pf. Pruning and re-sorting the index master happen before
        /// any menu item is made, so the groups see only indices that have scrips. Every failure is
        /// logged and swallowed, so the caller never sees an exception.
        /// </summary>
        public void CreateOptimizedNiftyMajorPredefinedScrip()
        {
            try
            {
                // Clearing first makes a repeat call rebuild the menu instead of appending
                // duplicate groups.
                pf.Items.Clear();
                RibbonMenuItem groupMenuItem = null;
                RibbonMenuItem indexMenuItem = null;
                // Aliases are collected and removed after the loop, because removing entries from
                // a Dictionary while enumerating its Values throws InvalidOperationException.
                List<string> list = new List<string>();
                foreach (CashIndexMaster indexMaster in MarketData.NCIndexMaster.Values)
                {
                    string scripPrefix = indexMaster.Alias + "_";
                    // For example, alias NIFTY is kept if any scrip key such as NIFTY_X exists.
                    // The match is a case-sensitive prefix test, so NIFTYBANK_X does not count for
                    // NIFTY.
                    if (!MarketData.NCScripmaster.Any(a => a.Key.StartsWith(scripPrefix)))
                    {
                        list.Add(indexMaster.Alias);
                    }
                }
                // "Nifty Bank" is kept even when it has no matching scrip. List.Remove drops only
                // the first occurrence and does nothing if the alias is absent.
                list.Remove("Nifty Bank");
                list.ForEach(alias => MarketData.NCIndexMaster.Remove(alias));
                List<CashIndexMaster> indexList = MarketData.NCIndexMaster.Values.ToList();
                indexList.Sort((a, b) => string.Compare(a.IndexName, b.IndexName));
                // After the Clear, if ToDictionary throws on a duplicate Alias, the outer catch
                // logs it and MarketData is left holding the emptied dictionary.
                MarketData.NCIndexMaster.Clear();
                // One new dictionary instance is assigned to both MarketData and the exchange, so
                // later changes through either reference are seen by both.
                ExchangeManager.GetInstance().CashExchange.NCExchange.DicCashIndexMaster = (MarketData.NCIndexMaster = indexList.ToDictionary(c => c.Alias));
                Logger.Logger.GetInstance.Info("All Indices Code " + MarketData.NCIndexMaster.Count);
                Logger.Logger.GetInstance.Info("All Exchange CashIndexMaster list " + ExchangeManager.GetInstance().CashExchange.NCExchange.DicCashIndexMaster.Count);
                RibbonMenuItem allIndicesMenuItem = new RibbonMenuItem();
                allIndicesMenuItem.Header = "Broad Market Indices";
                if (!string.IsNullOrEmpty(getPredefineScrip(allIndicesMenuItem.Header.ToString())))
                {
                    allIndicesMenuItem.ImageSource = GetImageSource(getPredefineScrip(allIndicesMenuItem.Header.ToString()));
                }
                allIndicesMenuItem.Focusable = false;
                allIndicesMenuItem.CanAddToQuickAccessToolBarDirectly = false;
                LogStatus("Indices Menu");
                // A null group list adds no groups, so pf stays empty.
                if (MarketData.ListIndexgroup != null)
                {
                    foreach (string item in MarketData.ListIndexgroup)
                    {
                        string indexGroup = item;
                        try
                        {
                            // These are not locals, so this reset is what makes each group's grid
                            // start at column 0, row 0.
                            gq = 0;
                            gs = 0;
                            Grid grid = new Grid();
                            // Three equal star-sized columns plus one auto-height first row;
                            // further rows are added as items overflow.
                            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
                            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
                            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
                            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                            // The group is excluded by an exact, case-sensitive match on this
                            // name.
                            if (indexGroup != "Broad Market Indices")
                            {
                                groupMenuItem = new RibbonMenuItem();
                                groupMenuItem.Header = indexGroup.ToUpper();
                                if (!string.IsNullOrEmpty(getPredefineScrip(indexGroup.ToUpper())))
                                {
                                    groupMenuItem.ImageSource = GetImageSource(getPredefineScrip(indexGroup.ToUpper()));
                                }
                                // The query is deferred and runs in the foreach below. It matches
                                // IndexGroup exactly and orders by IndexName.
                                IOrderedEnumerable<CashIndexMaster> groupIndices = MarketData.NCIndexMaster.Values.Where(x => x.IndexGroup == indexGroup).OrderBy(a => a.IndexName);
                                // When both lookups return a key, the icon from getIndexGroupIcon
                                // replaces the one from getPredefineScrip.
                                if (!string.IsNullOrEmpty(getIndexGroupIcon(groupMenuItem.Header.ToString())))
                                {
                                    groupMenuItem.ImageSource = GetImageSource(getIndexGroupIcon(groupMenuItem.Header.ToString()));
                                }
                                groupMenuItem.Focusable = false;
                                groupMenuItem.CanAddToQuickAccessToolBarDirectly = false;
                                foreach (CashIndexMaster item2 in groupIndices)
                                {
                                    try
                                    {
                                        indexMenuItem = new RibbonMenuItem();
                                        // The replacement also upper-cases the whole name. It
                                        // writes back to the shared CashIndexMaster object, so the
                                        // changed name persists outside this menu.
                                        if (item2.CashOptionName.ToUpper().Contains("BNNITIFTAYB"))
                                        {
                                            item2.CashOptionName = item2.CashOptionName.ToUpper().Replace("BNNITIFTAYB", "BNNITIFTAY");
                                        }
                                        indexMenuItem.Header = item2.CashOptionName;
                                        indexMenuItem.Click += r1_Click;
                                        // Traced for seven indices, the column values are 0,1,2 in
                                        // row 0, then 0,1,2 in row 1, then 0 in row 2. Reaching
                                        // three wraps to a new row, giving three rows in all.
                                        if (gq == 3)
                                        {
                                            gs++;
                                            gq = 0;
                                            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                        }
                                        Grid.SetColumn(indexMenuItem, gq++);
                                        Grid.SetRow(indexMenuItem, gs);
                                        grid.Children.Add(indexMenuItem);
                                    }
                                    catch (Exception ex9)
                                    {
                                        // A failing index, such as one whose CashOptionName is
                                        // null, is logged and skipped, and the rest of the group
                                        // is still built.
                                        Logger.Logger.GetInstance.Error(ex9.ToString());
                                    }
                                }
                                // Only groups with at least one laid-out index appear. The header
                                // and its grid are added as two separate entries in the menu.
                                if (grid.Children.Count > 0)
                                {
                                    pf.Items.Add(groupMenuItem);
                                    pf.Items.Add(grid);
                                }
                            }
                        }
                        catch (Exception ex10)
                        {
                            Logger.Logger.GetInstance.Error(ex10.ToString());
                        }
                    }
                }
            }
            catch (Exception ex11)
            {
                Logger.Logger.GetInstance.Error(ex11.ToString());
            }
        }
        /// <summary>
        /// Returns an image key for a caption, compared case-insensitively, or an empty string when
        /// no key is known. Callers check for empty before calling GetImageSource.
        /// </summary>
        private string getPredefineScrip(string indexName)
        {
            string result = string.Empty;
            // Upper-casing makes "Nifty 50" and "NIFTY 50" match the same case. A null name throws
            // here and propagates to the caller's catch.
            switch (indexName.ToUpper())
            {
                case "BROAD MARKET INDICES":
                    result = "388";
                    break;
                case "NIFTY FNO":
                    result = "404";
                    break;
                case "NIFTY 50":
                // Several captions share one key, so they get the same image.
                case "NIFTY R 1":
                    result = "416";
                    break;
                case "SECTORAL INDICES":
                    result = "430";
                    break;
                case "NIFTY MIDCAP 100":
                    result = "447";
                    break;
                case "STOCKS IN NEWS":
                    result = "464";
                    break;
                case "NIFTY VOLATILITY":
                    result = "483";
                    break;
                case "NIFTY BANK FNO":
                    result = "501";
                    break;
                case "NIFTY BANK":
                case "NIFTY R 2":
                    result = "518";
                    break;
                case "NIFTY 200":
                    result = "549";
                    break;
                case "NIFTY NEXT 50":
                    result = "579";
                    break;
                case "NIFTY 500":
                    result = "617";
                    break;
                case "NIFTY SME EMERG":
                case "NIFTY R 3":
                    result = "651";
                    break;
                case "NIFTY MICROCAP":
                    result = "685";
                    break;
                case "NIFTY SMALLCAP 100":
                case "NIFTY SMALLCAP 250":
                    result = "716";
                    break;
                // Unknown captions return empty directly, which callers treat as having no image.
                default:
                    return string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Builds the BSE index menu in pg with the same prune, sort and grid layout as the NSE
        /// builder. Unlike it, this builder keeps no alias regardless of scrips, skips no group by
        /// name, gives each index its own icon and wires a different click handler.
        /// </summary>
        public void CreateOptimizedBSEPredefinedScrip()
        {
            try
            {
                pg.Items.Clear();
                RibbonMenuItem groupMenuItem = null;
                RibbonMenuItem indexMenuItem = null;
                List<string> list = new List<string>();
                foreach (CashIndexMaster indexMaster in MarketData.BCIndexMaster.Values)
                {
                    string scripPrefix = indexMaster.Alias + "_";
                    if (!MarketData.BCScripmaster.Any(a => a.Key.StartsWith(scripPrefix)))
                    {
                        list.Add(indexMaster.Alias);
                    }
                }
                list.ForEach(alias => MarketData.BCIndexMaster.Remove(alias));
                List<CashIndexMaster> indexList = MarketData.BCIndexMaster.Values.ToList();
                indexList.Sort((a, b) => string.Compare(a.IndexName, b.IndexName));
                MarketData.BCIndexMaster.Clear();
                Logger.Logger.GetInstance.Info("BSE Indices Code " + MarketData.BCIndexMaster.Count);
                ExchangeManager.GetInstance().CashExchange.BCExchange.DicCashIndexMaster = (MarketData.BCIndexMaster = indexList.ToDictionary(c => c.Alias));
                Logger.Logger.GetInstance.Info("All Indices Code " + MarketData.BCIndexMaster.Count);
                Logger.Logger.GetInstance.Info("All Exchange CashIndexMaster list " + ExchangeManager.GetInstance().CashExchange.BCExchange.DicCashIndexMaster.Count);
                LogStatus("BSE Indices Menu");
                // There is no null check here. A null group list throws, the outer catch logs it,
                // and pg is left cleared.
                foreach (string item2 in MarketData.BCListIndexgroup)
                {
                    string indexGroup = item2;
                    try
                    {
                        gq = 0;
                        gs = 0;
                        Grid grid = new Grid();
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
                        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                        groupMenuItem = new RibbonMenuItem();
                        groupMenuItem.Header = indexGroup.ToUpper();
                        IOrderedEnumerable<CashIndexMaster> groupIndices = MarketData.BCIndexMaster.Values.Where(x => x.IndexGroup == indexGroup).OrderBy(x => x.IndexName);
                        // The group icon comes only from getPredefineScrip, which upper-cases the
                        // name itself; getIndexGroupIcon is not consulted.
                        if (!string.IsNullOrEmpty(getPredefineScrip(indexGroup)))
                        {
                            groupMenuItem.ImageSource = GetImageSource(getPredefineScrip(indexGroup));
                        }
                        groupMenuItem.Focusable = false;
                        groupMenuItem.CanAddToQuickAccessToolBarDirectly = false;
                        foreach (CashIndexMaster item in groupIndices)
                        {
                            try
                            {
                                indexMenuItem = new RibbonMenuItem();
                                if (item.CashOptionName.ToUpper().Contains("BNNITIFTAYB"))
                                {
                                    item.CashOptionName = item.CashOptionName.ToUpper().Replace("BNNITIFTAYB", "BNNITIFTAY");
                                }
                                indexMenuItem.Header = item.CashOptionName;
                                // The per-index icon is looked up with the name after the marker
                                // replacement. So a name that matched the marker is already
                                // upper-cased, which getPredefineScrip ignores anyway.
                                if (!string.IsNullOrEmpty(getPredefineScrip(item.CashOptionName)))
                                {
                                    indexMenuItem.ImageSource = GetImageSource(getPredefineScrip(item.CashOptionName));
                                }
                                indexMenuItem.Click += rmi1_Click;
                                if (gq == 3)
                                {
                                    gq = 0;
                                    gs++;
                                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                }
                                Grid.SetColumn(indexMenuItem, gq++);
                                Grid.SetRow(indexMenuItem, gs);
                                grid.Children.Add(indexMenuItem);
                            }
                            catch (Exception ex)
                            {
                                Logger.Logger.GetInstance.Error(ex.ToString());
                            }
                        }
                        if (grid.Children.Count > 0)
                        {
                            pg.Items.Add(groupMenuItem);
                            pg.Items.Add(grid);
                        }
                    }
                    catch (Exception ex2)
                    {
                        Logger.Logger.GetInstance.Error(ex2.ToString());
                    }
                }
            }
            catch (Exception ex3)
            {
                Logger.Logger.GetInstance.Error(ex3.ToString());
            }
        }
        /// <summary>
        /// Rebuilds pj with one clickable item per key of Constants.DicMCDEXPredefinedScrips, in
        /// that dictionary's enumeration order.
        /// </summary>
        public void CreateMCXPredefinedScrip()
        {
            try
            {
                pj.Items.Clear();
                RibbonMenuItem menuItem = null;
                // Each key becomes both the caption and the lookup text for the icon.
                foreach (string key in Constants.DicMCDEXPredefinedScrips.Keys)
                {
                    menuItem = new RibbonMenuItem();
                    menuItem.Header = key;
                    menuItem.Click += MCXPredefinedScrip_Click;
                    if (!string.IsNullOrEmpty(getPredefineScrip(menuItem.Header.ToString())))
                    {
                        menuItem.ImageSource = GetImageSource(getPredefineScrip(menuItem.Header.ToString()));
                    }
                    else
                    {
                        // Captions without a mapped key fall back to the "SearchCall" image, so
                        // every item here gets an image.
                        menuItem.ImageSource = GetImageSource("SearchCall");
                    }
                    pj.Items.Add(menuItem);
                }
            }
            catch (Exception ex)
            {
                // A single try wraps the whole loop, so an exception stops the remaining keys
                // while the items already added stay in pj.
                Logger.Logger.GetInstance.Error(ex.ToString());
            }
        }
    }
}
