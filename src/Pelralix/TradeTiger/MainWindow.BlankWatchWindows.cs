using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of the main window through which the market watch context menu's helper (ModuleCommunicationHelper) opens
    /// the mutual fund watch, and through which the start's, the scrip list's and the ribbon's market watches are opened
    /// (CreateBlankMarketWatchWindow).
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns null when any step throws. Callers must treat null as "no window created".
        /// </summary>
        public MarketWatchControl CreateBlankMarketWatchWindow(string key, string caption, bool isColumnVisibilitySet, bool IsLayout, IEnumerable<MarketWatchItem> scripList = null, string layoutName = null, bool isViaShortCut = false, bool isPredefined = false, bool isImportScrip = false)
        {
            try
            {
                MarketWatchControl marketWatch = new MarketWatchControl();
                marketWatch.editorVisibility = true;
                if (isColumnVisibilitySet)
                    marketWatch.SetColumnVisibility();
                marketWatch.BindCommands();
                marketWatch.OnMouseUpOnMarketWatch += MarketWatch1_OnRowDoubleClickedMarketWatch;
                marketWatch.OnSingleScripRemoved += MarketWatch1_OnSingleScripRemoved;
                marketWatch.OnMultipleScripRemoved += MarketWatch1_OnMultipleScripRemoved;
                marketWatch.OnMarketWatchAction += MarketWatch1_OnMarketWatchBuySellNew;
                marketWatch.OnAddInMarketWatch += MarketWatch1_OnAddInMarketWatch;
                marketWatch.OnSingleScripAdded += MarketWatch1_OnSingleScripAdded;
                marketWatch.OnKeyPressedOnMarketWatch += MarketWatch1_OnKeyPressedOnMarketWatch;
                marketWatch.OnScripListSaved += MarketWatch1_OnScripListSaved;
                marketWatch.OnLoadScripShortCut += MarketWatch1_OnLoadScripShortCut;
                marketWatch.OnSaveScriplistShortcut += MarketWatch1_OnSaveScripListShortCut;
                marketWatch.OnEnableDisableOnMarketWatch += status => MarketWatch1_enableDisableOnMarketWatch(status, marketWatch.Caption);
                marketWatch.OnMarketWatchActionNew += new MarketWatchControl.OnMarketWatchBuySellHanlderNew(marketWatch_OnMarketWatchBuySellNew);
                marketWatch.OnScripAddedAfterSorting += MarketWatch1_OnScripAddedAfterSorting;
                marketWatch.OnOpenNewsWindow += MarketWatch1_OnStreamTitle;
                marketWatch.OnRemoveInvisibleMarketWatchScrips += MarketWatch1_OnRemoveInvisibleMarketWatchScrips;
                marketWatch.OnExportToExcelGraphHeadReqt += MarketWatch1_OnExportToExcelGraphHeadReqt;
                marketWatch.OnExcelOrderPush += MarketWatch1_OnExcelOrder;
                marketWatch.ToolWindowKey = key;
                marketWatch.MWName = key;
                marketWatch.DiffMWName = key;
                marketWatch.Caption = caption;
                marketWatch.grdView.ContextMenu = contextMenu.cmMarketWatch;
                marketWatch.isPreDefine = isPredefined;
                // A saved grid layout is applied only when both MarketWatch.lay and its .xml
                // sibling exist under the folder named by the caption.
                if (IsLayout)
                {
                    //CHECK LAYOUT EXISTS?
                    string pathOfMarketWatchLayouts = FoldersPath.Reference.MarketWatchLayoutsPath + marketWatch.Caption + "\\MarketWatch.lay";

                    if (File.Exists(pathOfMarketWatchLayouts))
                    {
                        string layoutXmlPath = Path.ChangeExtension(pathOfMarketWatchLayouts, Constants.XML);
                        if (File.Exists(layoutXmlPath))
                        {
                            try
                            {
                                marketWatch.gridControl.RestoreLayoutFromXml(layoutXmlPath);
                                // The issue_capital column is dropped after every restore, so an
                                // older saved layout cannot bring it back.
                                if (marketWatch.gridControl.Columns[ResclsNeedCols.issue_capital] != null)
                                {
                                    bool isRemoved = marketWatch.gridControl.Columns.Remove(marketWatch.gridControl.Columns[ResclsNeedCols.issue_capital]);
                                }
                            }
                            catch (Exception exFileIO)
                            {
                                Logger.Logger.LogInfo("Exception while saving marketwatch layout :");
                                GeneralEvents.Reference.SaveLog(exFileIO.StackTrace);
                                // If the restore fails, the .lay file is renamed, so the existence
                                // check above fails on later opens and the broken layout is not
                                // retried. If that target name already exists, File.Move throws,
                                // and the outer catch returns null.
                                string pathOfERRMarketWatchLayouts = FoldersPath.Reference.MarketWatchLayoutsPath + marketWatch.Caption + "\\Error_MarketWatch.xml";
                                File.Move(pathOfMarketWatchLayouts, pathOfERRMarketWatchLayouts);
                            }
                        }
                    }
                }
                // The pane becomes the last-focused watch and is registered under its key before
                // its tool window is created.
                Constants.LastFocusedMarketWatch = key;
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Add(key, marketWatch);

                // editorVisibility stays true only while the control is being set up.
                marketWatch.editorVisibility = false;

                ToolWindow ToolWndMarketWatch = CreateToolWindow(marketWatch, key, caption, scripList, layoutName, isViaShortCut, isPredefined, isImportScrip);
                ToolWndMarketWatch.ToolTip = caption;

                if (marketWatch.DiffMWName == "ADDSCRIP")
                {
                    ToolWndMarketWatch.ToolTip = "Add Scrip_" + caption;
                }

                // The busy flag is cleared only on this success path. After an exception it keeps
                // its earlier value.
                IsMarketWatchBusy = false;
                return marketWatch;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
            return null;
        }

        private void MarketWatch1_OnSaveScripListShortCut()
        {
            SaveScrip_Click(this, null);
        }

        private void MarketWatch1_enableDisableOnMarketWatch(bool status, string tabName)
        {
            try
            {
                IsMarketWatchBusy = status;
                // This handler enables or disables controls by the active tab. An empty tab name
                // disables pu and leaves pr and ps as they were.
                if (!string.IsNullOrEmpty(tabName) && (tabName == Constants.NCOM || tabName == Constants.NCOMC || tabName == Constants.NSE || tabName == Constants.BSE || tabName == Constants.F_AddScrip))
                    pu.IsEnabled = true;
                else
                    pu.IsEnabled = false;

                if (!string.IsNullOrEmpty(tabName))
                {
                    pr.IsEnabled = true;
                    ps.IsEnabled = true;
                    btnOptionChain.IsEnabled = true;
                }

                // pn is enabled for any non-empty tab above but disabled again here for every tab
                // except NSE and BSE. So pn ends up enabled only for those two.
                if (!string.IsNullOrEmpty(tabName) && (tabName == Constants.NSE || tabName == Constants.BSE))
                {
                    pv.IsEnabled = true;
                    yb.IsEnabled = true;
                    wj.IsEnabled = true;
                    nd.IsEnabled = true;
                    qm.IsEnabled = true;
                    aeb.IsEnabled = true;
                    agf.IsEnabled = true;
                    yb.IsEnabled = true;
                    acp.IsEnabled = true;
                    qm.IsEnabled = true;
                    ajk.IsEnabled = true;
                }
                else
                {
                    pv.IsEnabled = false;
                    yb.IsEnabled = false;
                    wj.IsEnabled = false;
                    nd.IsEnabled = false;
                    aeb.IsEnabled = false;
                    agf.IsEnabled = false;
                    yb.IsEnabled = false;
                    acp.IsEnabled = false;
                    ajk.IsEnabled = false;
                    btnOptionChain.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }

        }

        /// <summary>
        /// Tool windows are looked up by key. If one already exists, only its content is replaced;
        /// its title, tooltip and dock position are kept. A new window is docked into tabbedMdiContainer as
        /// content and activated.
        /// </summary>
        private void CreateMFMarketWatchWindow(MFMarketWatchControl mfMarketWatch, string key, string caption)
        {
            try
            {
                Constants.LastFocusedMFMarketWatch = key;
                ToolWindow toolWndMFMarketWatch = null;
                if (mfMarketWatch == null)
                {
                    mfMarketWatch = new MFMarketWatchControl();
                }
                if (!dockSiteMain.ToolWindows.Contains(key))
                {
                    toolWndMFMarketWatch = new ToolWindow();
                    toolWndMFMarketWatch.Title = key;
                    toolWndMFMarketWatch.CanClose = true;
                    toolWndMFMarketWatch.Name = key;
                    toolWndMFMarketWatch.TabIndex = 0;
                    toolWndMFMarketWatch.ToolTip = caption;
                    toolWndMFMarketWatch.Content = mfMarketWatch;
                    toolWndMFMarketWatch.GotFocus += new RoutedEventHandler(ToolWndMarketWatch_GotFocus);
                    dockSiteMain.ToolWindows.Add(toolWndMFMarketWatch);
                    toolWndMFMarketWatch.Dock(tabbedMdiContainer, Direction.Content);
                    toolWndMFMarketWatch.Activate();
                }
                else
                {
                    toolWndMFMarketWatch = dockSiteMain.ToolWindows[key];
                    toolWndMFMarketWatch.Content = mfMarketWatch;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(ex);
            }
        }
    }
}
