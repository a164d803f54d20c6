/*
 * Builds the chart's news-and-events layer and the Ignite call and level menus for a chart
 * container, and turns clicks on those menus into level or call generation. Almost every entry
 * point first stores the top container from GetTopGraphContainer in the shared anz field, and the
 * private news helpers read anz without fetching it again. News goes in this order:
 * InsertNewsAndEvents makes sure a news designer is registered under the news key,
 * MoveChartNewsAndEvents copies matching items from the global holder lists into it, and
 * SortNewsAndEvents puts them in order. Each menu builder clears a drop-down and fills it with the
 * user's trade types, storing each type's integer value in the item's Tag so the click handlers
 * can cast it back to a trade ID. Every method catches its own exceptions and logs them instead of
 * throwing.
 */
using Pelralix.TradeTiger.Chart.Properties;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : 
        System.Windows.Forms.UserControl, IDisposable
    {
        #region Ignite    

        /// <summary>
        /// Returns false when IsAnyPECFPresent is false, or when IsMyPortfolioPresent or
        /// IsSOBPresent is true. In that case the user first sees an OK/Cancel error prompt with
        /// the second button focused, and the result is false whichever button is pressed. Cancel
        /// also opens the Ignite preferences tool window. Every other case returns true.
        /// </summary>
        public bool IsValidATCSettings()
        {
            try
            {
                if (!Preferences.Instance.IsAnyPECFPresent || Preferences.Instance.IsMyPortfolioPresent || Preferences.Instance.IsSOBPresent)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result;
                    result = CustomMessageBox.CustomMessageBox.ShowCustomOwnerICONSB("The Chart Time Frequency used in Call settings is not applicable for Portfolio.\n\nClick OK to set the 1 DEL interval as default for Portfolio Call otherwise the Portfolio Call won't be generated.\n\nClick CANCEL to check the Call settings.",
                        "Portfolio Call", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
                    {                    
                        // Only Cancel opens the preferences window. OK just closes the prompt, and
                        // the method still returns false below.
                        LoadToolWindow(global::Pelralix.TradeTiger.Global.Constants.ToolType.IgnitePreferences.ToString(), null);
                    }                    
                    return false;

                }
            }
            catch (Exception ex)
            {
                // A caught exception is logged and control falls through to return true, so the
                // caller goes on as if the settings were valid.
                GeneralEvents.Reference.LogException(this, Resources.Logger_GetSelectedIgniteHitList + " | " + Logger.Logger.GetExceptionDetails(ex));
            }

            return true;

        }

        /// <summary>
        /// Makes sure the news designer exists and is filled for the current scrip, then decides
        /// whether a news symbol sits at offset 0. The container is refreshed once before the
        /// region size is read and once after the symbol is chosen.
        /// </summary>
        public void InsertNewsAndEvents()
        {
            try
            {
                // MoveChartNewsAndEvents and SortNewsAndEvents read this field directly, so it has
                // to be set before they run.
                anz = (GraphContainer)this.GetTopGraphContainer();

                int count = anz.lstTools.FindIndex(o => Global.Functions.GetToolName(o.GetType()) == "News & Events");

                GraphDesigner gd = new GraphDesigner();
                if (!Functions.IsKeyExistInGraphInstContainer(anz.graphInstContainer, Resources.GraphDesigner_CN_News_Events_Key))
                {
                    // The new designer's level order is one past the sum of LevelOrder over the
                    // designers that pass IsToolExist. Example: two such designers with LevelOrder
                    // 1 and 3 give 1 + 3 + 1 = 5. Null entries and designers that fail IsToolExist
                    // add nothing.
                    int gdCount = 0;
                    foreach (GraphDesigner designer in anz.graphInstContainer.Values)
                    {
                        if (designer != null)
                        {
                            gdCount += Functions.IsToolExist(designer) ? designer.LevelOrder : 0;
                        }
                    }
                    gdCount++;
                    string levelKey = Resources.GraphDesigner_CN_News_Events_Key;

                    // The line and symbol colours come from settings as System.Drawing colours and
                    // are rebuilt with FromRgb, so only R, G and B carry over and the WPF colours
                    // are fully opaque.
                    gd = new GraphDesigner(anz, true, true, WinFormChartConstant.GraphType.NewsAndEvents, levelKey, anz.graphData, gdCount, (int)WinFormChartConstant.LevelType.HorizontalLine, null, levelKey, null, System.Windows.Media.Color.FromRgb(Settings.Default.CN_News_LineColor.R, Settings.Default.CN_News_LineColor.G, Settings.Default.CN_News_LineColor.B),
                        System.Windows.Media.Color.FromRgb(Settings.Default.CN_News_SymbolColor.R, Settings.Default.CN_News_SymbolColor.G, Settings.Default.CN_News_SymbolColor.B), true, null);
                    // Registering under the news key is what lets the later lookups by that key in
                    // this file find the designer.
                    anz.graphInstContainer.Add(levelKey, gd);
                }
                else
                {
                    // The designer already exists, so its current news list goes through
                    // SetNewsAndEventsForCN and the same designer is reused rather than replaced.
                    UtilityFunctions.SetNewsAndEventsForCN(anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key].LstAllNews);
                    gd = anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key];
                }
                // The symbol is reset before the refresh. The block further down replaces it with
                // a built symbol or null.
                gd.newsObj = new NewsSymbol();

                //Need to Refresh to see changes
                anz.Invalidate();
                anz.Refresh();

                // GraphRegion is read after the refresh so that the stored height and width match
                // the container as it was just laid out.
                Rectangle rect = gd.GraphRegion;
                gd.RegionHeight = rect.Height;
                rect = gd.GraphRegion;
                gd.RegionWidth = rect.Width;

                // Held at 0, so the check below only attaches a symbol when the last bar's offset
                // is 0 or less and some news item starts at index 0.
                int lastNewsIndex = 0;
                // Copies this scrip's items into the designer and sorts them before the container
                // rebuilds its news info and status from that list.
                MoveChartNewsAndEvents(anz.ScripInfo.AssetCode, anz.ScripInfo.AssetCodeCategory);
                anz.RebuildNewsInfo();
                anz.UpdateNewsStatus();

                #region Add New News at Last Offset
                // Example: if the last bar has Offset 0 and an item has Startindex 0, the first
                // such item is used. If the last Offset is 1, the else branch runs.
                if (anz.ChartBaseData.Count() > 0 && anz.ChartBaseData.Last().Offset <= lastNewsIndex && gd.LstAllNews.Any(o => o.Startindex == lastNewsIndex))
                {
                    ChartNewsAndEvents tmpNews = gd.LstAllNews.FirstOrDefault(o => o.Startindex == lastNewsIndex);
                    // The bar index comes from the item's date and time, not from its Startindex,
                    // and is passed to GetNewsObject as the symbol's position.
                    int newsIndex = anz.GetIndexFromNewsDate(tmpNews.DateTimeOfNews, tmpNews.NewsTime);
                    NewsSymbol newsOnLast = UtilityFunctions.GetNewsObject(tmpNews.Category, tmpNews.DscID, newsIndex, tmpNews.DateTimeOfNews, tmpNews.NewsTime, tmpNews.NewsSymbolType, tmpNews.Startindex, tmpNews.EndIndex, anz.Market);
                    UtilityFunctions.AddNewsAndEvents(newsOnLast.LstNews, tmpNews);
                    gd.newsObj = newsOnLast;
                }
                else
                {
                    // No bar sits at offset 0 or below, or no news item starts there, so no news
                    // symbol is attached at the last offset.
                    gd.newsObj = null;
                }
                #endregion
                // The second refresh draws whatever newsObj now holds.
                anz.Invalidate();
                anz.Refresh();

            }
            catch (ArgumentOutOfRangeException gc)
            {
                // All three handlers log with the same prefix. The separate catches only decide
                // which exception type is matched first.
                GeneralEvents.Reference.LogException(this, Resources.Logger_InsertNewsAndEvents + Logger.Logger.GetExceptionDetails(gc));
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_InsertNewsAndEvents + Logger.Logger.GetExceptionDetails(ex));
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_InsertNewsAndEvents + Logger.Logger.GetExceptionDetails(gc));
            }
        }
        /// <summary>
        /// Picks the global holder list whose constant matches assetCode and appends each item
        /// whose Category equals assetCode and whose DscID equals assetCodeCategory. It assumes the
        /// news designer is already registered under the news key, as InsertNewsAndEvents arranges.
        /// </summary>
        private void MoveChartNewsAndEvents(string assetCode, string assetCodeCategory)
        {
            try
            {
                // With a null code, or one that matches no case, nothing is appended, but the sort
                // below still runs.
                if (assetCode != null)
                {
                    // Each case reads a different holder list with the same two-part filter.
                    // Example: a chart whose AssetCode is NC only picks up NC-list items with
                    // Category NC and a DscID equal to its AssetCodeCategory.
                    switch (assetCode)
                    {
                        case Global.Constants.NC:
                            foreach (var tmpNews in NewsAndEventsHolder.LstNCChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.NF:
                            foreach (var tmpNews in NewsAndEventsHolder.LstNFChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.BF:
                            foreach (var tmpNews in NewsAndEventsHolder.LstBFChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.BC:
                            foreach (var tmpNews in NewsAndEventsHolder.LstBCChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.NX:
                            foreach (var tmpNews in NewsAndEventsHolder.LstNXChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.MX:
                            foreach (var tmpNews in NewsAndEventsHolder.LstMXChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.MF:
                            foreach (var tmpNews in NewsAndEventsHolder.LstMFChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.RN:
                            foreach (var tmpNews in NewsAndEventsHolder.LstRNChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                        case Global.Constants.RM:
                            foreach (var tmpNews in NewsAndEventsHolder.LstRMChartNewsAndEvents)
                            {
                                if (tmpNews.Category == assetCode)
                                {
                                    if (tmpNews.DscID == assetCodeCategory)
                                        ((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews.AddNewsAndEvents(tmpNews);
                                }
                            }
                            break;
                    }
                }

                // Runs on every call, so the list is sorted even when no new items were appended.
                SortNewsAndEvents();
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger + " MoveNewsAndEvents | " + Logger.Logger.GetExceptionDetails(gc));
            }

        }
        /// <summary>
        /// Gets the WPF default view over the news designer's list and adds a descending sort on
        /// the property named by the UniqueId column resource. The list then goes through
        /// SetNewsAndEventsForCN, and the items the sorted view yields are passed back into it
        /// through AddNewsAndEvents in that order.
        /// </summary>
        private void SortNewsAndEvents()
        {
            try
            {
                CollectionView viewNewsAndEvents = (CollectionView)CollectionViewSource.GetDefaultView(((GraphDesigner)anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key]).LstAllNews);
                // The sort is set on the view before the list is reset, so the loop below walks
                // the items in descending order of that property.
                viewNewsAndEvents.SortDescriptions.Add(new SortDescription(Resources.EquityAdvanced_Indicators_Column_UniqueId, ListSortDirection.Descending));
                UtilityFunctions.SetNewsAndEventsForCN(anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key].LstAllNews);
                // Each item goes back through AddNewsAndEvents, the same extension
                // MoveChartNewsAndEvents uses.
                foreach (var item in viewNewsAndEvents)
                {
                    ChartNewsAndEvents tmpItem = (ChartNewsAndEvents)item;
                    anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key].LstAllNews.AddNewsAndEvents(tmpItem);
                }
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger + " SortNewsAndEvents | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }
        /// <summary>
        /// Returns the news item with the largest UniqueID in the news designer's list. Example:
        /// IDs 4, 9 and 7 return the item with 9, and on a tie FirstOrDefault returns the earliest
        /// one in list order. If the lookup throws, the exception is logged and the empty object
        /// created on the first line is returned.
        /// </summary>
        public ChartNewsAndEvents GetLatestNews()
        {
            ChartNewsAndEvents latestNews = new ChartNewsAndEvents();
            try
            {
                anz = (GraphContainer)this.GetTopGraphContainer();
                // Without the news key, gd stays this freshly constructed designer rather than
                // null, so the lookup below runs against its list.
                GraphDesigner gd = new GraphDesigner();
                if (Functions.IsKeyExistInGraphInstContainer(anz.graphInstContainer, Resources.GraphDesigner_CN_News_Events_Key))
                {
                    gd = anz.graphInstContainer[Resources.GraphDesigner_CN_News_Events_Key];
                }

                if (gd != null)
                {
                    int maxUniqueID = gd.LstAllNews.Max(o => o.UniqueID);
                    latestNews = gd.LstAllNews.FirstOrDefault(tempUniqueID => tempUniqueID.UniqueID == maxUniqueID);
                }
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_GetLatestNews + Logger.Logger.GetExceptionDetails(gc));
            }

            return latestNews;
        }

        #region Generate Xlt & Level Menus   

        /// <summary>
        /// Sets the visibility of aom from the user's module map and rebuilds its drop-down from
        /// the user's call types. Net effect: aom is shown exactly when the map holds
        /// XLT_GENERATE_CALLS, and hidden otherwise.
        /// </summary>
        public void XltCallMenus()
        {
            try
            {
                if (UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.XLT_GENERATE_CALLS))
                {
                    if (!UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.XLT_GENERATE_CALLS))
                    {
                        aom.Visible = false;
                    }
                    else
                    {
                        aom.Visible = true;
                    }
                }
                else
                {
                    aom.Visible = false;
                }

                // Unlike the other builders, this one has no null check. A null set makes the loop
                // throw, and the exception is logged by the catch.
                HashSet<IgniteCallTradeType> lstIgCallTypeUser = Functions.GetIgniteCallFromUser(Global.UserInfo.UserId);

                // The drop-down is cleared before the call types are fetched and listed, so the
                // menu never keeps items from an earlier build.
                aom.DropDownItems.Clear();

                ToolStripMenuItem mnuItem = new ToolStripMenuItem();
                // Items are added in ascending numeric value of the user's call types.
                foreach (IgniteCallTradeType tmpIgCallType in lstIgCallTypeUser.OrderBy(o => (int)o))
                {
                    mnuItem = new ToolStripMenuItem(tmpIgCallType.GetIgniteCallName());
                    mnuItem.Name = tmpIgCallType.GetIgniteCallName();
                    // The Tag holds the type's integer value, which the click handler casts back
                    // to an int trade ID.
                    mnuItem.Tag = (int)tmpIgCallType;
                    int itemIndex = aom.DropDownItems.Add(mnuItem);
                    mnuItem.Click += new EventHandler(mnuXltCallsSubMenu_Click);
                }
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.GraphBaseContainer_IgniteCallMenus + " | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }
        public void IgniteCallMenus()
        {
        }
        /// <summary>
        /// Shows iGLevelsToolStripMenuItem when the user has the HITLISTS module and rebuilds its
        /// drop-down from the user's hit-list types. This method never hides the menu, so a menu
        /// made visible earlier stays visible.
        /// </summary>
        public void IgniteLevelMenus()
        {
            try
            {
                if (UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.HITLISTS))
                {
                    if (!iGLevelsToolStripMenuItem.Visible)
                        iGLevelsToolStripMenuItem.Visible = true;
                }

                HashSet<IgniteHitListTradeType> lstIgHitListType = Functions.GetIgniteHitListFromUser(Global.UserInfo.UserId);
                // Returning on a null set leaves the items from the previous build in place,
                // because the clear comes after this check.
                if (lstIgHitListType == null)
                    return;

                iGLevelsToolStripMenuItem.DropDownItems.Clear();
                ToolStripMenuItem mnuItem = new ToolStripMenuItem();
                // Same ordering rule as the call menus: the user's types in ascending numeric value.
                foreach (IgniteHitListTradeType tmpIgHitListType in lstIgHitListType.OrderBy(o => (int)o))
                {
                    // Each item's text and Name are both the display name of the hit-list type,
                    // and its Tag is the type's integer value.
                    mnuItem = new ToolStripMenuItem(tmpIgHitListType.GetIgniteHitListName());
                    mnuItem.Name = tmpIgHitListType.GetIgniteHitListName();
                    mnuItem.Tag = (int)tmpIgHitListType;
                    int itemIndex = iGLevelsToolStripMenuItem.DropDownItems.Add(mnuItem);
                    mnuItem.Click += new EventHandler(mnuIgniteLevelsSubMenu_Click);
                }
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_IgniteLevelMenu + " | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }
        /// <summary>
        /// Rebuilds the Generate XLT Call drop-down from the user's call types in ascending numeric
        /// order. Each item's Tag is the int value that tsGenerateXltCallSubMenu_Click reads back.
        /// </summary>
        public void IgniteCallGenerationMenus()
        {
            try
            {
                HashSet<IgniteCallTradeType> lstIgCallTypeUser = Functions.GetIgniteCallFromUser(Global.UserInfo.UserId);
                // A null set leaves the existing items untouched, since the clear comes after this
                // return.
                if (lstIgCallTypeUser == null)
                    return;

                tsGenerateXltCall.DropDownItems.Clear();
                ToolStripMenuItem mnuItem = new ToolStripMenuItem();
                foreach (IgniteCallTradeType tmpIgCallType in lstIgCallTypeUser.OrderBy(o => (int)o))
                {
                    mnuItem = new ToolStripMenuItem(tmpIgCallType.GetIgniteCallName());
                    mnuItem.Name = tmpIgCallType.GetIgniteCallName();
                    mnuItem.Tag = (int)tmpIgCallType;
                    int itemIndex = tsGenerateXltCall.DropDownItems.Add(mnuItem);
                    mnuItem.Click += new EventHandler(tsGenerateXltCallSubMenu_Click);
                }
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_IgniteCallGenerationMenu + " | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }       
        /// <summary>
        /// Rebuilds the Generate IG Level drop-down from the user's hit-list types in ascending
        /// numeric order. Each click goes to tsGenerateIGLevelSubMenu_Click, which reads the Tag as
        /// the trade ID.
        /// </summary>
        public void IgniteLevelGenerationMenus()
        {
            try
            {
                HashSet<IgniteHitListTradeType> lstIgHitListType = Functions.GetIgniteHitListFromUser(Global.UserInfo.UserId);
                // A null set leaves the existing items untouched, since the clear comes after this
                // return.
                if (lstIgHitListType == null)
                    return;

                tsGenerateIGLevel.DropDownItems.Clear();
                ToolStripMenuItem mnuItem = new ToolStripMenuItem();
                foreach (IgniteHitListTradeType tmpIgHitListType in lstIgHitListType.OrderBy(o => (int)o))
                {
                    mnuItem = new ToolStripMenuItem(tmpIgHitListType.GetIgniteHitListName());
                    mnuItem.Name = tmpIgHitListType.GetIgniteHitListName();
                    mnuItem.Tag = (int)tmpIgHitListType;
                    int itemIndex = tsGenerateIGLevel.DropDownItems.Add(mnuItem);
                    mnuItem.Click += new EventHandler(tsGenerateIGLevelSubMenu_Click);
                }
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_IgniteLevelGenerationMenu + " | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }

        /// <summary>
        /// Generates Ignite levels only when the chart holds at most two ZoneRectangleNew tools, at
        /// most two ArrowStateNew tools, and at least one of either kind. Example: three zones show
        /// the tool-limit message, no zones and no arrows show the select-zone message, and one
        /// zone with one arrow goes on to zone validation.
        /// </summary>
        private void tsGenerateIGLevelSubMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag was set to the trade type's int value by IgniteLevelGenerationMenus.
                int tradeID = (int)((ToolStripMenuItem)sender).Tag;
                anz = (GraphContainer)this.GetTopGraphContainer();
                if (anz.lstTools.Count(o => o is ZoneRectangleNew) <= 2 && anz.lstTools.Count(o => o is ArrowStateNew) <= 2)
                {
                    if (anz.lstTools.Count(o => o is ZoneRectangleNew) > 0 || anz.lstTools.Count(o => o is ArrowStateNew) > 0)
                    {
                        // Only the zones are validated. When the chart has arrows but no zones,
                        // the check gets an empty list.
                        if (!IsValidIgniteLevelZones(anz.lstTools.OfType<ZoneRectangleNew>().ToList()))
                        {
                            CustomMessageBox.CustomMessageBox.Show(Resources.IgniteLevel_InvalidZone);
                            // This early return skips the menu height change and refresh at the
                            // end. The other paths, including the message boxes, all reach them.
                            return;
                        }
                        anz = (GraphContainer)this.GetTopGraphContainer();
                        if (anz.ChartMode != WinFormChartConstant.Mode.IgniteLevels)
                        {
                            // The chart mode is switched to IgniteLevels before the trade ID is
                            // set and generation runs.
                            anz.ChartMode = WinFormChartConstant.Mode.IgniteLevels;
                        }
                        // The trade ID is placed on the container ahead of the generation call.
                        Functions.SetTradeIDFromIgniteCall(anz, tradeID);
                        OperateGenerateIGLevel(anz, true);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.Show(Resources.IgniteLevel_SelectZone);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.Show(Resources.IgniteLevel_ToolLimit);
                }
                // Every path that reaches this line, success or message, makes the tools strip 10
                // pixels taller before the refresh.
                toolStripChartToolsMenuVisible.Height += 10;
                Refresh();
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_IgniteLevelMenuClick + " | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }

        /// <summary>
        /// Sets the trade ID from the clicked item's Tag and runs level generation for the HITLISTS
        /// module. Unlike tsGenerateIGLevelSubMenu_Click, it does no zone or arrow count checks and
        /// does not change the chart mode.
        /// </summary>
        private void mnuIgniteHitListSubMenu_Click(object sender, EventArgs e)
        {
            try
            {
                int tradeID = (int)((ToolStripMenuItem)sender).Tag;
                anz = (GraphContainer)this.GetTopGraphContainer();
                Functions.SetTradeIDFromIgniteCall(anz, tradeID);
                OperateGenerateIGLevel(anz, true, Global.Constants.eAccessModule.HITLISTS);
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_IgniteCallMenuClick + " | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }

        /// <summary>
        /// Sets the trade ID from the clicked item's Tag, which IgniteCallGenerationMenus filled,
        /// and runs generation for the XLT_GENERATE_CALLS module. It does no tool count or zone
        /// checks.
        /// </summary>
        private void tsGenerateXltCallSubMenu_Click(object sender, EventArgs e)
        {
            try
            {
                int tradeID = (int)((ToolStripMenuItem)sender).Tag;
                anz = (GraphContainer)this.GetTopGraphContainer();
                Functions.SetTradeIDFromIgniteCall(anz, tradeID);
                OperateGenerateIGLevel(anz, true, Global.Constants.eAccessModule.XLT_GENERATE_CALLS);
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.LogException(this, Resources.Logger_XltCallMenuClick + " | " + Logger.Logger.GetExceptionDetails(gc));
            }
        }

        public void mnuIgniteCallsSubMenu_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #endregion

    }
}
