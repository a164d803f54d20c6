/*
 * Rebuilds the ribbon menu `pf` from the cash index master. It first logs index names that have no
 * matching NSE cash EQ scrip. It then replaces `NCIndexMaster` with a copy keyed by name and walks
 * `ListIndexgroup`, where each recognised group name adds a header item and a two-column grid of
 * index items, all wired to `r1_Click`. The fields `gq` and `gs` act as the column and row cursors
 * for placing items and are reset for every group. Failures are caught and logged per item, per
 * group and for the whole method, so the menu can end up partly built.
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
    public partial class MainWindow
    {
        #region CreateNiftyMajorPredefinedScrip
        /// <summary>
        /// Clears `pf` and rebuilds it from scratch on each call. Because it clears and fills the
        /// WPF items of `pf`, it has to run on the thread that owns `pf`.
        /// </summary>
        public void CreateNiftyMajorPredefinedScrip()
        {
            try
            {
                // Clearing first keeps repeated calls from stacking duplicate groups. It also
                // means an exception later in the method leaves the menu empty or partial, not in
                // its previous state.
                pf.Items.Clear();
                // The header variables stay null until their group's case runs. `sectoralMenu` is
                // read in the "Sectoral Indices" case, and `sectoralIndicesMenu` is checked after
                // the loop to decide whether that group is appended.
                RibbonMenuItem sectoralMenu = null;
                RibbonMenuItem indexItem = null;
                RibbonMenuItem sectoralIndicesMenu = null;
                RibbonMenuItem broadBasedMenu = null;
                RibbonMenuItem strategyMenu = null;
                RibbonMenuItem themeMenu = null;

                // Builds a grid with two equal star-width columns, which is why the placement code
                // wraps to a new row after column 1. Passing true also adds one auto-height row
                // for row 0.
                Func<bool, Grid> createIndexGrid = withRow =>
                {
                    Grid grid = new Grid();
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    if (withRow)
                    {
                        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    }
                    return grid;
                };
                // One grid is made per known group, even for groups absent from `ListIndexgroup`.
                // A grid whose case never runs is never added to `pf`.
                Grid sectoralGrid = createIndexGrid(true);
                Grid sectoralIndicesGrid = createIndexGrid(true);
                Grid broadBasedGrid = createIndexGrid(true);
                // `nseGrid` starts with no row definition, unlike the others. A WPF Grid with no
                // RowDefinitions still lays out a single implicit row, so items placed at row 0
                // display.
                Grid nseGrid = createIndexGrid(false);
                Grid strategyGrid = createIndexGrid(true);
                Grid themeGrid = createIndexGrid(true);

                // These names are only logged below. They are not removed from the master and
                // still get menu items if their group matches.
                List<string> FnonExistIndex = new List<string>();
                foreach (var NCindex in Global.MarketData.NCIndexMaster.Values)
                {
                    // Uppercases the index name and compares it exactly against `TRADSYMB` of NSE
                    // ("N"), cash ("C"), "EQ" scrips. Every index scans the whole scrip master, so
                    // the cost grows with indexes times scrips. A match does nothing, and a miss
                    // records the original-case name.
                    string exInstrument = NCindex.CIDXNM.ToUpper(); if (Global.MarketData.NCScripmaster.Any(a => a.Value.EXCH == "N" && a.Value.EXCHTYPE == "C" && a.Value.SERIES == "EQ" && a.Value.TRADSYMB == exInstrument)) { }
                    else { FnonExistIndex.Add(NCindex.CIDXNM); }
                }

                FnonExistIndex.ForEach(index => 
                {
                    try
                    {
                        // Each missing name gets its own log line. The per-name try means one
                        // failed write does not stop the rest.
                        Logging.TTtoLogString("Index : " + index + "scrip Not Found in Data Scrip Master. In Predefined Scrip List");
                    }
                    catch (Exception ex)
                    {
                        // A failure here goes to both the exception log and the text log, and the
                        // next name is still processed.
                        Logger.Logger.LogException(EXCEPTION_FOLDER, EXCEPTION_LOG_PATH, CLASS_NAME, "CreateNiftyMajorPredefinedScrip", ex);
                        Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex);
                    }
                });

                // `string.CompareTo` is culture-sensitive, so this order follows the current
                // culture's collation, not ordinal character codes.
                List<Global.CashIndexMaster> orderedList = Global.MarketData.NCIndexMaster.Values.ToList(); orderedList.Sort((index1, index2) => index1.CIDXNM.CompareTo(index2.CIDXNM));
                // The master is replaced by a dictionary keyed on `CIDXNM` and filled in sorted
                // order. When two entries share a name, only the first in sorted order is kept.
                var sortedMaster = orderedList.GroupBy(index => index.CIDXNM).ToDictionary(g => g.Key, g => g.First());
                // `Clear` empties the old dictionary instance before the field is pointed at the
                // new one. Any other code still holding the old instance sees it empty, not with
                // its former contents.
                Global.MarketData.NCIndexMaster.Clear();
                Global.MarketData.NCIndexMaster = sortedMaster;

                NavigateUltraWhitePanel(Constants.PredefinedScipMenu);
                // When the group list is null, no groups are built and `pf` stays empty after the
                // clear above.
                if (Global.MarketData.ListIndexgroup != null)
                {
                    foreach (var key in Global.MarketData.ListIndexgroup)
                    {
                        #region Creating Submenu
                        try
                        { 
                        // Both cursors restart for each group, so every grid fills from column 0,
                        // row 0. `gq` counts columns 0–1 and `gs` counts rows.
                        gq = 0;
                        gs = 0;
                        // Only keys containing `Constants.Sector` reach the switch; others add
                        // nothing.
                        if (key.Contains(Constants.Sector))
                        { 
                            // Cases match the trimmed key exactly and case-sensitively. A key such
                            // as "sectoral" would fall through to `default` and add nothing.
                            switch (key.Trim())
                            {
                                #region SectorIndices
                                case "Sectoral":
                                sectoralMenu = new RibbonMenuItem();
                                sectoralMenu.Header = key.Trim();
                                // `I_MG_NM` must equal "SECTORAL" exactly, with no trimming or
                                // case folding. `OrderBy` re-sorts here, so the display order does
                                // not depend on dictionary enumeration order.
                                var sectoralList = Global.MarketData.NCIndexMaster.Values.Where(a => a.I_MG_NM == "SECTORAL").OrderBy(a => a.CIDXNM);
                                // A style is applied only when `owl` returns a non-empty key.
                                // `TryFindResource` returns null when no resource is found, and
                                // `as Style` yields null for a non-Style resource, so the item
                                // keeps its default look in either case. `owl` is evaluated twice
                                // per lookup.
                                if (!string.IsNullOrEmpty(owl(sectoralMenu.Header.ToString())))
                                    sectoralMenu.Style = this.TryFindResource(owl(sectoralMenu.Header.ToString())) as Style;
                                sectoralMenu.IsChecked = false;
                                sectoralMenu.IsCheckable = false;
                                // The header is added before its grid, so in `pf` each grid sits
                                // directly after its own header.
                                pf.Items.Add(sectoralMenu);
                                foreach (Global.CashIndexMaster item in sectoralList)
                                {
                                    try
                                    {
                                        indexItem = new RibbonMenuItem();
                                        // This writes the stripped name back into the shared
                                        // master entry, not just the menu header. Later groups and
                                        // later calls therefore see the shortened name, while the
                                        // dictionary key keeps the old one. When
                                        // `Constants.INDICES` is absent, the name is used
                                        // untrimmed.
                                        if (item.CIDXNM.Trim().Contains(Constants.INDICES))
                                        {
                                            item.CIDXNM = item.CIDXNM.Trim().Replace(Constants.INDICES, Constants.EMPTY);
                                        }
                                        indexItem.Header = item.CIDXNM;
                                        if (!string.IsNullOrEmpty(owl(item.CIDXNM)))
                                            indexItem.Style = this.TryFindResource(owl(item.CIDXNM)) as Style;
                                        // Every index item across all groups uses the same
                                        // `r1_Click` handler.
                                        indexItem.Click += r1_Click;
                                        // Wraps after two columns. For example, with three items,
                                        // item 1 goes to (0,0) and gq becomes 1; item 2 goes to
                                        // (1,0) and gq becomes 2; item 3 sees gq == 2, so gs
                                        // becomes 1, gq resets to 0, a row is added, and it lands
                                        // at (0,1).
                                        if (gq == 2)
                                        {
                                            gs++;
                                            gq = 0;
                                            sectoralGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                        }
                                        // The postfix `gq++` places the item at the current column
                                        // and then advances, so gq is 2 after a full row.
                                        indexItem.SetValue(Grid.ColumnProperty, gq++);
                                        indexItem.SetValue(Grid.RowProperty, gs);
                                        sectoralGrid.Children.Add(indexItem);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failing item is logged and skipped while the rest of
                                        // the group continues. Depending on where it failed, the
                                        // cursors may or may not have advanced, so later items can
                                        // shift.
                                        Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex);
                                    }
                                }
                                // The grid is added after all its items are placed, right after
                                // the header added above.
                                pf.Items.Add(sectoralGrid);
                                break;
                                #endregion
                                #region SecIndices
                                case "Sectoral Indices":
                                sectoralIndicesMenu = new RibbonMenuItem();
                                sectoralIndicesMenu.Header = key.Trim();
                                // This uses the same "SECTORAL" filter as the "Sectoral" case, so
                                // both groups list the same indexes.
                                var sectoralIndicesList = Global.MarketData.NCIndexMaster.Values.Where(a => a.I_MG_NM == "SECTORAL").OrderBy(a => a.CIDXNM);
                                // The style is taken from the "Sectoral" header's resource, and
                                // only when that case has already run earlier in the list, because
                                // `sectoralMenu` is null otherwise.
                                if (sectoralMenu != null && !string.IsNullOrEmpty(owl(sectoralMenu.Header.ToString())))
                                    sectoralIndicesMenu.Style = this.TryFindResource(owl(sectoralMenu.Header.ToString())) as Style;
                                sectoralIndicesMenu.IsChecked = false;
                                sectoralIndicesMenu.IsCheckable = false;
                                foreach (Global.CashIndexMaster item in sectoralIndicesList)
                                {
                                    try
                                    {
                                        indexItem = new RibbonMenuItem();
                                        // If the "Sectoral" case ran first, these shared entries
                                        // were already stripped, so this check no longer matches
                                        // for them.
                                        if (item.CIDXNM.Trim().Contains(Constants.INDICES))
                                        {
                                            item.CIDXNM = item.CIDXNM.Trim().Replace(Constants.INDICES, Constants.EMPTY);
                                        }
                                        indexItem.Header = item.CIDXNM;
                                        indexItem.Click += r1_Click;
                                        if (!string.IsNullOrEmpty(owl(item.CIDXNM)))
                                            indexItem.Style = this.TryFindResource(owl(item.CIDXNM)) as Style;
                                        if (gq == 2)
                                        {
                                            gq = 0;
                                            gs++;
                                            sectoralIndicesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                        }
                                        indexItem.SetValue(Grid.ColumnProperty, gq++);
                                        indexItem.SetValue(Grid.RowProperty, gs);
                                        sectoralIndicesGrid.Children.Add(indexItem);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex);
                                    }
                                }
                                // Unlike the other groups, nothing is added to `pf` here. Both the
                                // header and the grid are appended after the loop.
                                break;
                                #endregion
                                #region BoardIndices
                                case "Broad Based Indices" :
                                broadBasedMenu = new RibbonMenuItem();
                                broadBasedMenu.Header = key.Trim();
                                // Picks entries whose group is exactly "BROAD BASED INDICES".
                                var broadBasedList = Global.MarketData.NCIndexMaster.Values.Where(a => a.I_MG_NM == "BROAD BASED INDICES").OrderBy(a => a.CIDXNM);
                                if (!string.IsNullOrEmpty(owl(broadBasedMenu.Header.ToString())))
                                    broadBasedMenu.Style = this.TryFindResource(owl(broadBasedMenu.Header.ToString())) as Style;
                                broadBasedMenu.IsChecked = false;
                                broadBasedMenu.IsCheckable = false;
                                pf.Items.Add(broadBasedMenu);
                                foreach (Global.CashIndexMaster item in broadBasedList)
                                {
                                    try
                                    {
                                        indexItem = new RibbonMenuItem();
                                        if (item.CIDXNM.Trim().Contains(Constants.INDICES))
                                        {
                                            item.CIDXNM = item.CIDXNM.Trim().Replace(Constants.INDICES, Constants.EMPTY);
                                        }
                                        indexItem.Header = item.CIDXNM;
                                        if (!string.IsNullOrEmpty(owl(item.CIDXNM)))
                                            indexItem.Style = this.TryFindResource(owl(item.CIDXNM)) as Style;
                                        indexItem.Click += r1_Click;
                                        if (gq == 2)
                                        {
                                            gs++;
                                            gq = 0;
                                            broadBasedGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                        }
                                        indexItem.SetValue(Grid.ColumnProperty, gq++);
                                        indexItem.SetValue(Grid.RowProperty, gs);
                                        broadBasedGrid.Children.Add(indexItem);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex);
                                    }
                                }
                                // The header was added before its items, so this grid follows it
                                // directly.
                                pf.Items.Add(broadBasedGrid);
                                break;
                                #endregion
                                #region STRVIndices
                                case "Strategy Indices":
                                strategyMenu = new RibbonMenuItem();
                                strategyMenu.Header = key.Trim();
                                // Picks entries whose group is exactly "STRATEGY INDICES".
                                var strategyList = Global.MarketData.NCIndexMaster.Values.Where(a => a.I_MG_NM == "STRATEGY INDICES").OrderBy(a => a.CIDXNM);
                                if (!string.IsNullOrEmpty(owl(strategyMenu.Header.ToString())))
                                    strategyMenu.Style = this.TryFindResource(owl(strategyMenu.Header.ToString())) as Style;
                                strategyMenu.IsChecked = false;
                                strategyMenu.IsCheckable = false;
                                pf.Items.Add(strategyMenu);
                                foreach (Global.CashIndexMaster item in strategyList)
                                {
                                    try
                                    {
                                        indexItem = new RibbonMenuItem();
                                        if (item.CIDXNM.Trim().Contains(Constants.INDICES))
                                        {
                                            item.CIDXNM = item.CIDXNM.Trim().Replace(Constants.INDICES, Constants.EMPTY);
                                        }
                                        indexItem.Header = item.CIDXNM;
                                        if (!string.IsNullOrEmpty(owl(item.CIDXNM)))
                                            indexItem.Style = this.TryFindResource(owl(item.CIDXNM)) as Style;
                                        indexItem.Click += r1_Click;
                                        if (gq == 2)
                                        {
                                            gs++;
                                            gq = 0;
                                            strategyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                        }
                                        indexItem.SetValue(Grid.ColumnProperty, gq++);
                                        indexItem.SetValue(Grid.RowProperty, gs);
                                        strategyGrid.Children.Add(indexItem);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex);
                                    }
                                }
                                pf.Items.Add(strategyGrid);
                                break;
                                #endregion
                                #region NSEDefIndices
                                case "NSE Indices":
                                // This group has no header item; only its grid is added to `pf`.
                                var nseList = Global.MarketData.NCIndexMaster.Values.Where(a => a.I_MG_NM == "NSE INDICES").OrderBy(a => a.CIDXNM);
                                // "SENSEX" is a fixed first item and does not come from the
                                // master. Because gq was just reset, it always lands at (0,0). It
                                // sits outside the per-item try, so a failure here goes to the
                                // group catch and skips the whole NSE grid.
                                indexItem = new RibbonMenuItem();
                                indexItem.Header = "SENSEX";
                                if (!string.IsNullOrEmpty(owl("SENSEX")))
                                    indexItem.Style = this.TryFindResource(owl("SENSEX")) as Style;
                                indexItem.Click += r1_Click;
                                // gq is 0 at this point, so this wrap never fires for the SENSEX
                                // item.
                                if (gq == 2)
                                {
                                    gs++;
                                    gq = 0;
                                    nseGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                }
                                indexItem.SetValue(Grid.ColumnProperty, gq++);
                                indexItem.SetValue(Grid.RowProperty, gs);
                                nseGrid.Children.Add(indexItem);
                                foreach (Global.CashIndexMaster item in nseList)
                                {
                                    try
                                    {
                                        indexItem = new RibbonMenuItem();
                                        if (item.CIDXNM.Trim().Contains(Constants.INDICES))
                                        {
                                            item.CIDXNM = item.CIDXNM.Trim().Replace(Constants.INDICES, Constants.EMPTY);
                                        }
                                        indexItem.Header = item.CIDXNM;
                                        if (!string.IsNullOrEmpty(owl(item.CIDXNM)))
                                            indexItem.Style = this.TryFindResource(owl(item.CIDXNM)) as Style;
                                        indexItem.Click += r1_Click;
                                        if (gq == 2)
                                        {
                                            gs++;
                                            gq = 0;
                                            nseGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                        }
                                        indexItem.SetValue(Grid.ColumnProperty, gq++);
                                        indexItem.SetValue(Grid.RowProperty, gs);
                                        nseGrid.Children.Add(indexItem);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex);
                                    }
                                }
                                pf.Items.Add(nseGrid);
                                break;
                                #endregion
                                #region ThemeIndices
                                case "Theme Based Indices":
                                themeMenu = new RibbonMenuItem();
                                themeMenu.Header = key.Trim();
                                // Picks entries whose group is exactly "THEMATIC INDICES".
                                var themeList = Global.MarketData.NCIndexMaster.Values.Where(a => a.I_MG_NM == "THEMATIC INDICES").OrderBy(a => a.CIDXNM);
                                if (!string.IsNullOrEmpty(owl(themeMenu.Header.ToString())))
                                    themeMenu.Style = this.TryFindResource(owl(themeMenu.Header.ToString())) as Style;
                                themeMenu.IsChecked = false;
                                themeMenu.IsCheckable = false;
                                pf.Items.Add(themeMenu);
                                foreach (Global.CashIndexMaster item in themeList)
                                {
                                    try
                                    {
                                        indexItem = new RibbonMenuItem();
                                        if (item.CIDXNM.Trim().Contains(Constants.INDICES))
                                        {
                                            item.CIDXNM = item.CIDXNM.Trim().Replace(Constants.INDICES, Constants.EMPTY);
                                        }
                                        indexItem.Header = item.CIDXNM;
                                        if (!string.IsNullOrEmpty(owl(item.CIDXNM)))
                                            indexItem.Style = this.TryFindResource(owl(item.CIDXNM)) as Style;
                                        indexItem.Click += r1_Click;
                                        if (gq == 2)
                                        {
                                            gs++;
                                            gq = 0;
                                            themeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                        }
                                        indexItem.SetValue(Grid.ColumnProperty, gq++);
                                        indexItem.SetValue(Grid.RowProperty, gs);
                                        themeGrid.Children.Add(indexItem);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex);
                                    }
                                }
                                pf.Items.Add(themeGrid);
                                break;
                                #endregion
                                // Keys containing `Constants.Sector` that match no case are
                                // ignored.
                                default:
                                break;
                            }
                        }
                    }
                    catch (Exception ex) {
                    // A group failure is logged and the loop moves on to the next key. A header
                    // already added to `pf` can remain without its grid.
                    Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex); }
                    #endregion
                }
            }
                // The "Sectoral Indices" header and grid are appended last, after every other
                // group, and only when that group was in `ListIndexgroup`.
                if (sectoralIndicesMenu != null)
                {
                    // The header goes in before its grid so the pair keeps the same
                    // header-then-grid order as the other groups.
                    pf.Items.Add(sectoralIndicesMenu);
                    pf.Items.Add(sectoralIndicesGrid);
                }
        }
        catch (Exception ex)
        {
                // Errors outside the per-group handling, such as a null master or scrip
                // collection, end up here. They are logged only, and `pf` keeps whatever was added
                // before the failure.
                Logging.TTtoLogString("Exception Occureded in : " + CLASS_NAME + " Method : CreateNiftyMajorPredefinedScrip - " + ex); }
        }
        #endregion
    }
}
