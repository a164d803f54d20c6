using Microsoft.Win32;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Shell;
using System.Windows.Markup;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Downloader;
using ActiproSoftware.Windows.Controls.Docking;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using System.ServiceModel;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Automation;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TradeTigerLayer;
using Page = System.Windows.Controls.Page;
using ToolWindow = ActiproSoftware.Windows.Controls.Docking.ToolWindow;
namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Returns null on any failure; callers must check before using the result. The key must be
        /// unique, because Dictionary.Add throws on a duplicate key, which also makes this return
        /// null.
        /// </summary>
        public MFMarketWatchControl CreateBlankMFMarketWatchWindow(string key, string caption, bool isColumnVisibilitySet)
        {
            MFMarketWatchControl tradeTigerMFMarketWatch;
            try
            {
                tradeTigerMFMarketWatch = new MFMarketWatchControl();
                tradeTigerMFMarketWatch.Caption = caption;
                // The new watch becomes the last focused one before any handler runs, so the
                // menu-state checks in the scrip handlers look at this window.
                Constants.LastFocusedMFMarketWatch = key;
                tradeTigerMFMarketWatch.Key = key;
                // All handlers are wired before the control is registered, so no add or remove
                // event can escape the shared scrip-to-watch map.
                tradeTigerMFMarketWatch.GotFocusonScrip += new MFMarketWatchControl.MouseUpOnMFMarketWatchHandler(tradeTigerMFMarketWatch_GotFocusonScrip);
                tradeTigerMFMarketWatch.OnMultipleScripAdded += new MFMarketWatchControl.OnMultipleScripAddedHanlder(tradeTigerMFMarketWatch_OnMultipleScripAdded);
                tradeTigerMFMarketWatch.OnSingleScripRemoved += new MFMarketWatchControl.OnSingleScripRemovedHanlder(tradeTigerMFMarketWatch_OnSingleScripRemoved);
                tradeTigerMFMarketWatch.OnMultipleScripRemoved += (s, k, l) => tradeTigerMFMarketWatch_OnMultipleScripRemoved(s, k, l, true);
                tradeTigerMFMarketWatch.OnShemeListSaved += new MFMarketWatchControl.OnShemeListSavedHanlder(tradeTigerMFMarketWatch_OnShemeListSaved);
                tradeTigerMFMarketWatch.EnableDisableMenu += new MFMarketWatchControl.EnableDisableOnMFMarketWatch(EnableDisableMFMenu);
                tradeTigerMFMarketWatch.GotFocusonMFWatch += new MFMarketWatchControl.MouseUpOnMFMWatchHandler(tradeTigerMFMarketWatch_GotFocusonMFWatch);

                // Fires the focus handler once by hand, as if the user had clicked the new watch.
                tradeTigerMFMarketWatch_GotFocusonScrip(tradeTigerMFMarketWatch, null, null);

                // Registration comes after wiring. If Add throws on a duplicate key, the control
                // is left with handlers attached but is never registered.
                TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.Add(key, tradeTigerMFMarketWatch);
                tradeTigerMFMarketWatch.gridView1.ContextMenu = contextMenu.cmMFMarketWatch;


                // A new watch starts empty, so the remove, save and export menus start disabled.
                EnableDisableMFMktWatchMenus(false);

                // A docked window for this key may already exist; its title is kept in step with
                // the caption.
                ToolWindow w = DockSite.GetToolWindow(dockSiteMain, key);
                if (w != null)
                {
                    w.Title = caption;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
                return null;
            }
            return tradeTigerMFMarketWatch;
        }

        /// <summary>
        /// Relay for the watch control's EnableDisableMenu event, so the control can switch the
        /// shared menus itself.
        /// </summary>
        private void EnableDisableMFMenu(bool flag)
        {

            EnableDisableMFMktWatchMenus(flag);
        }

        /// <summary>
        /// Enables or disables the ribbon and context menus of the MF market watch
        /// </summary>
        /// <param name="value">true to enable the menus</param>
        public void EnableDisableMFMktWatchMenus(bool value)
        {
            try
            {
                // Each ribbon and context-menu item listed here must be kept in step; any item
                // left out stays in its old state when the watch empties or fills.
                sbtnMfRemove.IsEnabled = value;
                btnMfSave.IsEnabled = value;
                contextMenu.mnuItemRemoveScheme.IsEnabled = value;
                contextMenu.mnuItemRemoveAllScheme.IsEnabled = value;
                contextMenu.mnuItemSaveSchemeList.IsEnabled = value;
                contextMenu.mnuItemSaveDataToFile.IsEnabled = value;
                contextMenu.mnuItemMFShowGridLine.IsEnabled = value;
                btnMfExport.IsEnabled = value;
                btnMfChart.IsEnabled = value;
                btnMfExport.IsEnabled = value;
                btnMfGridLines.IsEnabled = value;
                btnMfColumnSettings.IsEnabled = value;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Handler Method of saving the scheme list of a MF market watch
        /// </summary>
        /// <param name="key">key of marketwatch</param>
        /// <param name="scrip">caption of the saved scheme list</param>
        internal void tradeTigerMFMarketWatch_OnShemeListSaved(string key, string scrip)
        {

            try
            {

                // Only the caption is passed on; the key argument is not used here.
                SaveMarketWatchScripSinglewithCaption(scrip);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Creates the open and delete menu items of a user defined MF market watch
        /// </summary>
        /// <param name="caption">caption of the saved market watch</param>
        internal void SaveMarketWatchScripSinglewithCaption(string caption)
        {
            try
            {
                // Builds an open item and a delete item that share the caption as header. Both
                // click handlers rebuild the file name from that header, so the header must equal
                // the saved file name without ".xml".
                System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
                System.Windows.Controls.MenuItem deleteMenuItem = new System.Windows.Controls.MenuItem();
                menuItem.Header = caption;
                deleteMenuItem.Header = caption;
                menuItem.Click += new RoutedEventHandler(mnuitemMFUsrDefined_Click);
                deleteMenuItem.Click += new RoutedEventHandler(mnuitemMFUsrDefinedDel_Click);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

        private void mnuitemMFUsrDefinedDel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.MenuItem menuItem = (System.Windows.Controls.MenuItem)sender;
                // The file name is folder + header + ".xml". With a null header the name becomes
                // just folder + ".xml".
                string watchFile = FoldersPath.Reference.MFMarketWatchFolder + (menuItem.Header == null ? null : menuItem.Header.ToString()) + ".xml";
                if (File.Exists(watchFile))
                {
                    // The "_Col.xml" companion file is removed only when the main ".xml" file
                    // existed. An orphan column file with no main file is left in place.
                    File.Delete(FoldersPath.Reference.MFMarketWatchFolder + (menuItem.Header == null ? null : menuItem.Header.ToString()) + ".xml");
                    if (File.Exists(FoldersPath.Reference.MFMarketWatchFolder + (menuItem.Header == null ? null : menuItem.Header.ToString()) + "_Col.xml"))
                    {
                        File.Delete(FoldersPath.Reference.MFMarketWatchFolder + (menuItem.Header == null ? null : menuItem.Header.ToString()) + "_Col.xml");
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(ex);
            }
        }

        private void mnuitemMFUsrDefined_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.MenuItem menuItem = (System.Windows.Controls.MenuItem)sender;
                string watchFile = FoldersPath.Reference.MFMarketWatchFolder + (menuItem.Header == null ? null : menuItem.Header.ToString()) + ".xml";
                // The key and caption come from the running index, and the index is bumped before
                // the panel is added. So even if adding fails, the next watch gets a new key and
                // avoids a duplicate dictionary key.
                string key = "MFWatch" + MFMarketWatchIndex.ToString();
                string caption = "MF Watch " + MFMarketWatchIndex.ToString();
                MFMarketWatchIndex++;
                // Opening a saved list always creates a new watch panel; it never reuses one
                // already showing this file.
                ModuleCommunicationHelper.ShowOrCreateMFMarketWatchWithName(this, key, caption, true).LoadSchemeList(watchFile);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Handler Method of adding multiple scrip to marketwatch
        /// </summary>
        /// <param name="key">key of marketwatch</param>
        /// <param name="scripskey">list of MarketWatchItem that need to be added in market watch</param>
        internal void tradeTigerMFMarketWatch_OnMultipleScripAdded(object sender, string key, List<MarketWatchItem> scripskey)
        {
            try
            {
                foreach (MarketWatchItem item in scripskey)
                {
                    // A token entry is created on first sight, so the key can always be appended
                    // afterwards.
                    if (!TradeTigerClient.Reference.FeedServerExchanges.MFExchange.ScripInMarketWatch.ContainsKey(GetMarketWatchItem(item)))
                    {
                        TradeTigerClient.Reference.FeedServerExchanges.MFExchange.ScripInMarketWatch.Add(GetMarketWatchItem(item), new List<string>());
                    }
                    // The same watch key can be added twice if the same scheme is added again,
                    // unless SafeAdd prevents it.
                    TradeTigerClient.Reference.FeedServerExchanges.MFExchange.ScripInMarketWatch[GetMarketWatchItem(item)].Add(key);
                }
                // The map is updated before subscribing, so entries already exist for these tokens
                // when the subscription starts.
                TTApplicationService.Reference.SubscribeMFScrips(scripskey);
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].gridControl1.VisibleRowCount > 0)
                    {
                        EnableDisableMFMktWatchMenus(true);
                    }
                    else
                    {
                        EnableDisableMFMktWatchMenus(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error while adding multiple scrips!" + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Handler Method of Removing a single scrip from marketwatch
        /// </summary>
        /// <param name="key">key of marketwatch</param>
        /// <param name="caption">caption of marketwatch</param>
        /// <param name="scrip">scrip that was removed from the market watch</param>
        internal void tradeTigerMFMarketWatch_OnSingleScripRemoved(object sender, string key, string caption, string scrip)
        {
            try
            {
                // Here the scrip string is used directly as the map key, while the list handlers
                // convert each item with GetMarketWatchItem first. Callers must pass the already
                // converted token key.
                if (TradeTigerClient.Reference.FeedServerExchanges.MFExchange.ScripInMarketWatch.ContainsKey(scrip))
                {
                    TradeTigerClient.Reference.FeedServerExchanges.MFExchange.ScripInMarketWatch[scrip].Remove(key);
                }
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].gridControl1.VisibleRowCount > 0)
                    {
                        EnableDisableMFMktWatchMenus(true);
                    }
                    else
                    {
                        EnableDisableMFMktWatchMenus(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Handler Method of Removing multiple scrip to marketwatch
        /// </summary>
        /// <param name="key">key of marketwatch</param>
        /// <param name="scripskey">list of MarketWatchItem that need to be Removed in market watch</param>
        /// <param name="isDeletingmultipleScrip">true when several scrips are deleted at once</param>
        internal void tradeTigerMFMarketWatch_OnMultipleScripRemoved(object sender, string key, List<MarketWatchItem> scripskey, bool isDeletingmultipleScrip)
        {
            // Both branches do the same work, so the flag does not change the outcome.
            if (isDeletingmultipleScrip)
            {
                try
                {
                    List<string> selectedTokenKeys = new List<string>();
                    scripskey.ForEach(item =>
                    {
                        // Tokens are converted the same way as in the add handler so they match
                        // the map keys.
                        selectedTokenKeys.Add(GetMarketWatchItem(item));
                    });
                    // An empty list makes no removal call.
                    if (selectedTokenKeys.Count > 0)
                    {
                        TTApplicationService.Reference.RemoveMBOScripsFromMW(selectedTokenKeys, false, Constants.TTModules.MarketWatch);
                    }
                }
                catch (ArgumentOutOfRangeException ae)
                {
                    Logger.Logger.Error("Error while Removing multiple scrips!" + ae.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error("Error while Removing multiple scrips!" + ex.ToString());
                }
            }
            else
            {
                try
                {
                    List<string> selectedTokenKeys = new List<string>();
                    scripskey.ForEach(item =>
                    {
                        selectedTokenKeys.Add(GetMarketWatchItem(item));
                    });
                    if (selectedTokenKeys.Count > 0)
                    {
                        TTApplicationService.Reference.RemoveMBOScripsFromMW(selectedTokenKeys, false, Constants.TTModules.MarketWatch);
                    }
                }
                catch (ArgumentOutOfRangeException ae)
                {
                    Logger.Logger.Error("Error while Removing multiple scrips!" + ae.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error("Error while Removing multiple scrips!" + ex.ToString());
                }
            }
        }
    }
}
