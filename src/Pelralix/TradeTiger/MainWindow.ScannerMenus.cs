/*
 * Keeps the ribbon menus that list scanner condition sets in step with the condition set held in
 * cfe. UpdateScannerMenus finds or creates a top-level menu item for that set in up to three
 * menus, chosen by cff flags and the user's modules. Then, depending on cfg, it either adds one
 * child item per condition collection with a click handler or removes one child that is no longer
 * in the set. IsSameConditionSet is the predicate that finds the matching saved set in
 * ScannerConditionDetWnd.igMain. Every step reads shared fields of the enclosing class and edits
 * the menus in place, and any exception is logged and ends the update where it stopped.
 */
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// It is use for View scanner into ribbon
        /// </summary>
        private sealed partial class BAU
        {
            /// <summary>
            /// Works in two phases. First it resolves the parent menu items for the current set
            /// (ribbonMenuItem for the scanner menu, ribbonMenuItem2 for the buy finger menu,
            /// ribbonMenuItem3 for the desk ignite menu). Then it syncs their children against
            /// cfe.ListConditionCollection. Both cfg branches are plain ifs, so a value matching
            /// neither string only ensures the parents exist. All header comparisons trim and
            /// upper-case both sides, so a header " Breakout " matches the name "BREAKOUT".
            /// </summary>
            internal void UpdateScannerMenus()
            {
                // Any failure, such as a null Header or a menu entry that is not a RibbonMenuItem
                // in one of the casting foreach loops, is caught below. Menus already changed stay
                // changed.
                try
                {
                    // Stays null unless the scanner branch below assigns it. The LAUNCH_TYPE_1 and
                    // LAUNCH_TYPE_2 blocks check for null before touching its children.
                    RibbonMenuItem ribbonMenuItem = null;
                    // Assigned only when the user has the IgniteBuyFinger module, so it stays null
                    // for other users.
                    RibbonMenuItem ribbonMenuItem2 = null;
                    // Assigned only when cff.IsStgyTTPlus is false.
                    RibbonMenuItem ribbonMenuItem3 = null;
                    // With no saved set list, nothing is added or removed and the method returns
                    // quietly.
                    if (ScannerConditionDetWnd.igMain != null)
                    {
                        // Takes the first saved set whose name exactly equals cfe's name, by
                        // ordinal comparison. With no match, cs is null and the parent items are
                        // created without first looking for an existing header.
                        ConditionSet cs = (from e in ScannerConditionDetWnd.igMain.ToList<ConditionSet>()
                        where IsSameConditionSet(e)
                        select e).FirstOrDefault<ConditionSet>();
                        // Exactly one of two menus gets the set's parent item: itmScannerCdtSet
                        // when cff.IsIgnite is false, igCdtSmall when it is true. Both branches
                        // resolve into ribbonMenuItem.
                        if (!cff.IsIgnite)
                        {
                            // A known set may already have a parent item, so the menu is searched
                            // by header before adding one. This keeps repeated calls from stacking
                            // duplicate entries.
                            if (cs != null)
                            {
                                bool flag = false;
                                foreach (RibbonMenuItem ribbonMenuItem4 in cff.itmScannerCdtSet.Items)
                                {
                                    // Matches on cs's name, which equals cfe's name by the query
                                    // above. The trimmed, upper-cased comparison also catches
                                    // headers that differ only in spacing or case.
                                    if (ribbonMenuItem4.Header.ToString().Trim().ToUpper().Equals(cs.ConditionSetName.Trim().ToUpper()))
                                    {
                                        ribbonMenuItem = ribbonMenuItem4;
                                        flag = true;
                                        break;
                                    }
                                }
                                // No header matched, so a new parent is added. Its Tag here is the
                                // condition set code, while the buy finger and desk ignite menus
                                // below store the set name in Tag.
                                if (!flag)
                                {
                                    ribbonMenuItem = new RibbonMenuItem();
                                    ribbonMenuItem.Header = cfe.ConditionSetName;
                                    ribbonMenuItem.Tag = cfe.ConditionSetCode;
                                    cff.itmScannerCdtSet.Items.Add(ribbonMenuItem);
                                }
                            }
                            else
                            {
                                // A set not yet in igMain gets a fresh parent item on every call,
                                // without any header search.
                                ribbonMenuItem = new RibbonMenuItem();
                                ribbonMenuItem.Header = cfe.ConditionSetName;
                                ribbonMenuItem.Tag = cfe.ConditionSetCode;
                                cff.itmScannerCdtSet.Items.Add(ribbonMenuItem);
                            }
                            // Reached only after one of the branches above has assigned
                            // ribbonMenuItem and, apart from a header match, added it. So the menu
                            // normally holds at least one item by now.
                            if (cff.itmScannerCdtSet.Items.Count <= 0)
                            {
                                ribbonMenuItem = new RibbonMenuItem();
                                ribbonMenuItem.Header = cfe.ConditionSetName;
                                ribbonMenuItem.Tag = cfe.ConditionSetCode;
                                cff.itmScannerCdtSet.Items.Add(ribbonMenuItem);
                            }
                        }
                        else
                        {
                            // Same find-or-add logic as the branch above, applied to igCdtSmall.
                            if (cs != null)
                            {
                                bool flag2 = false;
                                foreach (RibbonMenuItem ribbonMenuItem5 in cff.igCdtSmall.Items)
                                {
                                    if (ribbonMenuItem5.Header.ToString().Trim().ToUpper().Equals(cs.ConditionSetName.Trim().ToUpper()))
                                    {
                                        ribbonMenuItem = ribbonMenuItem5;
                                        flag2 = true;
                                        break;
                                    }
                                }
                                if (!flag2)
                                {
                                    ribbonMenuItem = new RibbonMenuItem();
                                    ribbonMenuItem.Header = cfe.ConditionSetName;
                                    ribbonMenuItem.Tag = cfe.ConditionSetCode;
                                    cff.igCdtSmall.Items.Add(ribbonMenuItem);
                                }
                            }
                            else
                            {
                                ribbonMenuItem = new RibbonMenuItem();
                                ribbonMenuItem.Header = cfe.ConditionSetName;
                                ribbonMenuItem.Tag = cfe.ConditionSetCode;
                                cff.igCdtSmall.Items.Add(ribbonMenuItem);
                            }
                            if (cff.igCdtSmall.Items.Count <= 0)
                            {
                                ribbonMenuItem = new RibbonMenuItem();
                                ribbonMenuItem.Header = cfe.ConditionSetName;
                                ribbonMenuItem.Tag = cfe.ConditionSetCode;
                                cff.igCdtSmall.Items.Add(ribbonMenuItem);
                            }
                        }
                        // The buy finger menu is kept only for users whose module dictionary
                        // contains IgniteBuyFinger. Its parent item stores the set name, not the
                        // code, in Tag.
                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IgniteBuyFinger))
                        {
                            // Searches itmBuyFingerCdtSet by header first so an existing parent is
                            // reused rather than duplicated.
                            if (cs != null)
                            {
                                bool flag4 = false;
                                foreach (RibbonMenuItem ribbonMenuItem7 in cff.itmBuyFingerCdtSet.Items)
                                {
                                    if (ribbonMenuItem7.Header.ToString().Trim().ToUpper().Equals(cs.ConditionSetName.Trim().ToUpper()))
                                    {
                                        ribbonMenuItem2 = ribbonMenuItem7;
                                        flag4 = true;
                                        break;
                                    }
                                }
                                if (!flag4)
                                {
                                    ribbonMenuItem2 = new RibbonMenuItem();
                                    ribbonMenuItem2.Header = cfe.ConditionSetName;
                                    ribbonMenuItem2.Tag = cfe.ConditionSetName;
                                    cff.itmBuyFingerCdtSet.Items.Add(ribbonMenuItem2);
                                }
                            }
                            else
                            {
                                ribbonMenuItem2 = new RibbonMenuItem();
                                ribbonMenuItem2.Header = cfe.ConditionSetName;
                                ribbonMenuItem2.Tag = cfe.ConditionSetName;
                                cff.itmBuyFingerCdtSet.Items.Add(ribbonMenuItem2);
                            }
                            if (cff.itmBuyFingerCdtSet.Items.Count <= 0)
                            {
                                ribbonMenuItem2 = new RibbonMenuItem();
                                ribbonMenuItem2.Header = cfe.ConditionSetName;
                                ribbonMenuItem2.Tag = cfe.ConditionSetName;
                                cff.itmBuyFingerCdtSet.Items.Add(ribbonMenuItem2);
                            }
                        }
                        // The desk ignite menu is handled only when cff.IsStgyTTPlus is false. The
                        // same flag guards its child updates further down.
                        if (!cff.IsStgyTTPlus)
                        {
                            if (cs != null)
                            {
                                bool flag5 = false;
                                // This placeholder is replaced on every path below, by the
                                // matching existing item or by a newly added one.
                                ribbonMenuItem3 = new RibbonMenuItem();
                                foreach (RibbonMenuItem ribbonMenuItem8 in cff.itmDeskIgniteCondition.Items)
                                {
                                    if (ribbonMenuItem8.Header.ToString().Trim().ToUpper().Equals(cs.ConditionSetName.Trim().ToUpper()))
                                    {
                                        ribbonMenuItem3 = ribbonMenuItem8;
                                        flag5 = true;
                                        break;
                                    }
                                }
                                if (!flag5)
                                {
                                    ribbonMenuItem3 = new RibbonMenuItem();
                                    ribbonMenuItem3.Header = cfe.ConditionSetName;
                                    ribbonMenuItem3.Tag = cfe.ConditionSetName;
                                    cff.itmDeskIgniteCondition.Items.Add(ribbonMenuItem3);
                                }
                            }
                            else
                            {
                                ribbonMenuItem3 = new RibbonMenuItem();
                                ribbonMenuItem3.Header = cfe.ConditionSetName;
                                ribbonMenuItem3.Tag = cfe.ConditionSetName;
                                cff.itmDeskIgniteCondition.Items.Add(ribbonMenuItem3);
                            }
                            // As with the other menus, this runs after an item has normally been
                            // found or added, so the menu is seldom empty here.
                            if (cff.itmDeskIgniteCondition.Items.Count <= 0)
                            {
                                ribbonMenuItem3 = new RibbonMenuItem();
                                ribbonMenuItem3.Header = cfe.ConditionSetName;
                                ribbonMenuItem3.Tag = cfe.ConditionSetName;
                                cff.itmDeskIgniteCondition.Items.Add(ribbonMenuItem3);
                            }
                        }
                        // Add phase: every condition collection in cfe gets a child under each
                        // resolved parent, unless a child with the same trimmed, case-insensitive
                        // name is already there.
                        if (string.Equals(cfg, "LAUNCH_TYPE_1"))
                        {
                            // Scanner children are built only for users with the AnalyzerChart
                            // module. Their Tag holds the collection's DisplayOnGraphic value.
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AnalyzerChart) && ribbonMenuItem != null)
                            {
                                foreach (ConditionCollection conditionCollection in cfe.ListConditionCollection)
                                {
                                    // Reset for each collection. It becomes true when any existing
                                    // child header matches the collection name.
                                    bool flag6 = false;
                                    foreach (RibbonMenuItem ribbonMenuItem9 in ribbonMenuItem.Items)
                                    {
                                        if (ribbonMenuItem9.Header.ToString().Trim().ToUpper().Equals(conditionCollection.ConditionCollName.Trim().ToUpper()))
                                        {
                                            flag6 = true;
                                            break;
                                        }
                                    }
                                    if (!flag6)
                                    {
                                        RibbonMenuItem item = new RibbonMenuItem
                                        {
                                            Header = conditionCollection.ConditionCollName,
                                            Tag = conditionCollection.DisplayOnGraphic
                                        };
                                        // The handler delegate is created once and cached in cfh,
                                        // so every child added on this or a later call shares the
                                        // same delegate instance.
                                        item.Click += cfh ?? (cfh = new RoutedEventHandler(ScanItem_Click));
                                        ribbonMenuItem.Items.Add(item);
                                    }
                                }
                            }
                            // Buy finger children mirror the scanner children, but clicks route to
                            // BuyFingerAnalyzerScanClick through the cached cfi delegate.
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IgniteBuyFinger) && ribbonMenuItem2 != null)
                            {
                                foreach (ConditionCollection conditionCollection2 in cfe.ListConditionCollection)
                                {
                                    bool flag7 = false;
                                    foreach (RibbonMenuItem ribbonMenuItem10 in ribbonMenuItem2.Items)
                                    {
                                        if (ribbonMenuItem10.Header.ToString().Trim().ToUpper().Equals(conditionCollection2.ConditionCollName.Trim().ToUpper()))
                                        {
                                            flag7 = true;
                                            break;
                                        }
                                    }
                                    if (!flag7)
                                    {
                                        RibbonMenuItem item2 = new RibbonMenuItem
                                        {
                                            Header = conditionCollection2.ConditionCollName,
                                            Tag = conditionCollection2.DisplayOnGraphic
                                        };
                                        item2.Click += cfi ?? (cfi = new RoutedEventHandler(BuyFingerAnalyzerScanClick));
                                        ribbonMenuItem2.Items.Add(item2);
                                    }
                                }
                            }
                            // Desk ignite children store the collection name in Tag instead of
                            // DisplayOnGraphic, and clicks go to AnalyzerScanItem_Click.
                            if (!cff.IsStgyTTPlus && ribbonMenuItem3 != null)
                            {
                                foreach (ConditionCollection conditionCollection3 in cfe.ListConditionCollection)
                                {
                                    bool flag8 = false;
                                    foreach (RibbonMenuItem ribbonMenuItem11 in ribbonMenuItem3.Items)
                                    {
                                        if (ribbonMenuItem11.Header.ToString().Trim().ToUpper().Equals(conditionCollection3.ConditionCollName.Trim().ToUpper()))
                                        {
                                            flag8 = true;
                                            break;
                                        }
                                    }
                                    if (!flag8)
                                    {
                                        RibbonMenuItem item3 = new RibbonMenuItem
                                        {
                                            Header = conditionCollection3.ConditionCollName,
                                            Tag = conditionCollection3.ConditionCollName
                                        };
                                        item3.Click += cfj ?? (cfj = new RoutedEventHandler(AnalyzerScanItem_Click));
                                        ribbonMenuItem3.Items.Add(item3);
                                    }
                                }
                            }
                            // Users with neither AnalyzerChart nor IgniteBuyFinger get flat
                            // advance analyzer menus instead of nested children. Collections are
                            // split between cmbAdvanceAnalyzer2 and itmAdvanceAnalyzer by
                            // ConditionCollType.
                            if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AnalyzerChart) && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IgniteBuyFinger))
                            {
                                foreach (ConditionCollection conditionCollection4 in cfe.ListConditionCollection)
                                {
                                    // This writes back into the collection objects held by cfe. A
                                    // collection of type SCANNER is forced to ScannerName
                                    // "SCANNER1", and any other type is forced to "SCANNER2".
                                    if (conditionCollection4.ConditionCollType == "SCANNER")
                                    {
                                        if (conditionCollection4.ScannerName != "SCANNER1")
                                        {
                                            conditionCollection4.ScannerName = "SCANNER1";
                                        }
                                    }
                                    else
                                    {
                                        conditionCollection4.ScannerName = "SCANNER2";
                                    }
                                    // Set only by the two loops below. A name match counts as
                                    // already present only when the collection's type fits the
                                    // menu being searched.
                                    bool flag9 = false;
                                    // A header match in cmbAdvanceAnalyzer2 counts only for type
                                    // SCANNER. A SCANNER_TYPE_2 collection with the same name is
                                    // still treated as absent here.
                                    foreach (RibbonMenuItem advanceItem in cff.cmbAdvanceAnalyzer2.Items)
                                    {
                                        if (advanceItem.Header.ToString().Trim().ToUpper().Equals(conditionCollection4.ConditionCollName.Trim().ToUpper()))
                                        {
                                            if (conditionCollection4.ConditionCollType == "SCANNER")
                                            {
                                                flag9 = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Searched even when flag9 is already true. A match here
                                    // counts only for type SCANNER_TYPE_2, so a collection of any
                                    // other type is never marked present by either loop.
                                    foreach (RibbonMenuItem advanceItem in cff.itmAdvanceAnalyzer.Items)
                                    {
                                        if (advanceItem.Header.ToString().Trim().ToUpper().Equals(conditionCollection4.ConditionCollName.Trim().ToUpper()))
                                        {
                                            if (conditionCollection4.ConditionCollType == "SCANNER_TYPE_2")
                                            {
                                                flag9 = true;
                                                break;
                                            }
                                        }
                                    }
                                    // The new item goes to cmbAdvanceAnalyzer2 for type SCANNER
                                    // and to itmAdvanceAnalyzer for every other type, including
                                    // types other than SCANNER_TYPE_2.
                                    if (!flag9)
                                    {
                                        RibbonMenuItem ribbonMenuItem12 = new RibbonMenuItem();
                                        ribbonMenuItem12.Header = conditionCollection4.ConditionCollName;
                                        ribbonMenuItem12.Tag = conditionCollection4.DisplayOnGraphic;
                                        // Shares one cached handler in cfk across all advance
                                        // analyzer items.
                                        ribbonMenuItem12.Click += cfk ?? (cfk = new RoutedEventHandler(AdvanceAnalyzerScanItem_Click));
                                        if (conditionCollection4.ConditionCollType == "SCANNER")
                                        {
                                            cff.cmbAdvanceAnalyzer2.Items.Add(ribbonMenuItem12);
                                        }
                                        else
                                        {
                                            cff.itmAdvanceAnalyzer.Items.Add(ribbonMenuItem12);
                                        }
                                    }
                                }
                            }
                        }
                        // Remove phase: each parent loses at most one child per call, namely the
                        // first one whose header matches no collection in cfe. Several stale
                        // children therefore take several calls to clear.
                        if (string.Equals(cfg, "LAUNCH_TYPE_2"))
                        {
                            // AnalyzerChart users prune the nested scanner children. Everyone else
                            // prunes one of the two flat advance analyzer menus.
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AnalyzerChart))
                            {
                                if (ribbonMenuItem != null)
                                {
                                    // For example, with children A, B, C and collections A and C,
                                    // the loop keeps A, flags B, removes it and stops before
                                    // reaching C.
                                    for (int i = 0; i < ribbonMenuItem.Items.Count; i++)
                                    {
                                        RibbonMenuItem ribbonMenuItem13 = (RibbonMenuItem)ribbonMenuItem.Items[i];
                                        bool flag10 = true;
                                        foreach (ConditionCollection collection in cfe.ListConditionCollection)
                                        {
                                            if (ribbonMenuItem13.Header.ToString().Trim().ToUpper().Equals(collection.ConditionCollName.Trim().ToUpper()))
                                            {
                                                flag10 = false;
                                            }
                                        }
                                        // The break right after the removal keeps the loop from
                                        // going on over a list that has just shrunk.
                                        if (flag10)
                                        {
                                            ribbonMenuItem.Items.Remove(ribbonMenuItem.Items[i]);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The upper-cased set name picks the flat menu to prune. Any name
                                // other than CONDITION_SET_NAME prunes itmAdvanceAnalyzer, against
                                // SCANNER_TYPE_2 collections. That exact name prunes
                                // cmbAdvanceAnalyzer2, against SCANNER collections.
                                if (cfe.ConditionSetName.ToUpper() != "CONDITION_SET_NAME")
                                {
                                    // Headers are copied into a list first, and the matching menu
                                    // item is then looked up again by that header text.
                                    List<string> listCollection = new List<string>();
                                    for (int j = 0; j < cff.itmAdvanceAnalyzer.Items.Count; j++)
                                    {
                                        listCollection.Add(((RibbonMenuItem)cff.itmAdvanceAnalyzer.Items[j]).Header.ToString());
                                    }
                                    // A header stays only if some collection with that name has
                                    // type SCANNER_TYPE_2. A same-named collection of another type
                                    // does not keep it.
                                    for (int i = 0; i < listCollection.Count; i++)
                                    {
                                        bool flag11 = true;
                                        foreach (ConditionCollection lst in cfe.ListConditionCollection)
                                        {
                                            if (listCollection[i].ToString().Trim().ToUpper().Equals(lst.ConditionCollName.Trim().ToUpper()))
                                            {
                                                if (lst.ConditionCollType == "SCANNER_TYPE_2")
                                                {
                                                    flag11 = false;
                                                }
                                            }
                                        }
                                        if (flag11)
                                        {
                                            // The lookup uses exact, untrimmed, case-sensitive
                                            // header equality, unlike the trimmed comparison used
                                            // to flag the stale entry. It returns the first item
                                            // with that header.
                                            RibbonMenuItem ribbonMenuItem14 = cff.itmAdvanceAnalyzer.Items.OfType<RibbonMenuItem>().FirstOrDefault((RibbonMenuItem e) => listCollection[i].Equals(e.Header.ToString()));
                                            cff.itmAdvanceAnalyzer.Items.Remove(ribbonMenuItem14);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Same pruning as above, but for cmbAdvanceAnalyzer2. Here a
                                    // header is kept only by a same-named collection of type
                                    // SCANNER.
                                    List<string> listCollection = new List<string>();
                                    for (int k = 0; k < cff.cmbAdvanceAnalyzer2.Items.Count; k++)
                                    {
                                        listCollection.Add(((RibbonMenuItem)cff.cmbAdvanceAnalyzer2.Items[k]).Header.ToString());
                                    }
                                    for (int i = 0; i < listCollection.Count; i++)
                                    {
                                        bool flag13 = true;
                                        foreach (ConditionCollection lst in cfe.ListConditionCollection)
                                        {
                                            if (listCollection[i].ToString().Trim().ToUpper().Equals(lst.ConditionCollName.Trim().ToUpper()))
                                            {
                                                if (lst.ConditionCollType == "SCANNER")
                                                {
                                                    flag13 = false;
                                                }
                                            }
                                        }
                                        if (flag13)
                                        {
                                            RibbonMenuItem ribbonMenuItem16 = cff.cmbAdvanceAnalyzer2.Items.OfType<RibbonMenuItem>().FirstOrDefault((RibbonMenuItem e) => listCollection[i].Equals(e.Header.ToString()));
                                            cff.cmbAdvanceAnalyzer2.Items.Remove(ribbonMenuItem16);
                                            break;
                                        }
                                    }
                                }
                            }
                            // Buy finger pruning runs only when the parent was resolved in the
                            // first phase. It keeps any child whose name matches a collection of
                            // any type.
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IgniteBuyFinger) && ribbonMenuItem2 != null)
                            {
                                for (int l = 0; l < ribbonMenuItem2.Items.Count; l++)
                                {
                                    RibbonMenuItem ribbonMenuItem17 = (RibbonMenuItem)ribbonMenuItem2.Items[l];
                                    bool flag14 = true;
                                    foreach (ConditionCollection collection in cfe.ListConditionCollection)
                                    {
                                        if (ribbonMenuItem17.Header.ToString().Trim().ToUpper().Equals(collection.ConditionCollName.Trim().ToUpper()))
                                        {
                                            flag14 = false;
                                        }
                                    }
                                    if (flag14)
                                    {
                                        ribbonMenuItem2.Items.Remove(ribbonMenuItem2.Items[l]);
                                        break;
                                    }
                                }
                            }
                            // Desk ignite pruning follows the same one-removal-per-call rule under
                            // the IsStgyTTPlus guard used when the parent was resolved.
                            if (!cff.IsStgyTTPlus && ribbonMenuItem3 != null)
                            {
                                for (int m = 0; m < ribbonMenuItem3.Items.Count; m++)
                                {
                                    RibbonMenuItem ribbonMenuItem18 = (RibbonMenuItem)ribbonMenuItem3.Items[m];
                                    bool flag15 = true;
                                    foreach (ConditionCollection collection in cfe.ListConditionCollection)
                                    {
                                        if (ribbonMenuItem18.Header.ToString().Trim().ToUpper().Equals(collection.ConditionCollName.Trim().ToUpper()))
                                        {
                                            flag15 = false;
                                        }
                                    }
                                    if (flag15)
                                    {
                                        ribbonMenuItem3.Items.Remove(ribbonMenuItem3.Items[m]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // The error is logged with the current method's metadata and then swallowed,
                    // so callers never see the failure and the menus may be left partly updated.
                    TTExceptionHandler.LogToMongoDB(MethodBase.GetCurrentMethod(), exception);
                }
            }

            /// <summary>
            /// Used as the Where predicate when looking up the current set in igMain.
            /// </summary>
            internal bool IsSameConditionSet(ConditionSet e)
            {
                // Uses ordinal, case-sensitive string equality with no trimming, so "Breakout" and
                // "BREAKOUT" count as different sets here even though the menu header checks treat
                // them as equal. Two null names compare equal.
                return e.ConditionSetName == cfe.ConditionSetName;
            }
        }
    }
}
