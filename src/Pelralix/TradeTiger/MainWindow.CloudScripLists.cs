using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Indices;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// CreateLoadRemoveScripListForCMW
        /// </summary>
        /// <param name="mktWatchName"></param>
        /// <param name="oldMktWatchName"></param>
        /// <param name="rb"></param>
        public void CreateLoadRemoveScripListForCMW(string mktWatchName, string oldMktWatchName, MenuItem rb)
        {
            try
            {
                ModuleCommunicationHelper.AddLoadAdvLoad_LoadOldAdvLoadScripListInMW(this, Constants.ALERTWINDOW, mktWatchName, oldMktWatchName, rb);
                // Cleared after the load so later list operations do not repopulate from this
                // request.
                IsPopulateToList = false;

            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        ///  RenameForCMW
        /// </summary>
        public void RenameForCMW()
        {

            // The dictionary indexer throws KeyNotFoundException if the last-focused key is
            // missing, and this lookup sits outside the try block, so that exception reaches the
            // caller.
            MarketWatchControl oMktWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
            oMktWatch.Tag = this;
            // The caption is captured before the title change below so the window can still be
            // matched by its old title.
            jk = oMktWatch.Caption;
            string lastFocusedMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].MarketWatchName;

            try
            {
                if (!string.IsNullOrEmpty(lastFocusedMarketWatch))
                {
                    // The tool window is found by its fixed search-watch Guid first, and only if
                    // that fails by the caption saved in jk before the rename.
                    ToolWindow searchMarketWatchToolWindow = dockSiteMain.ToolWindows.FirstOrDefault(tw => tw.Guid.ToString() == Constants.SearchMarketWatchId);

                    if (searchMarketWatchToolWindow == null)
                    {
                        searchMarketWatchToolWindow = dockSiteMain.ToolWindows.FirstOrDefault(tw => tw.Title == jk);
                    }

                    if (searchMarketWatchToolWindow != null)
                    {
                        string title;
                        // The new title is the watch name without any file extension, prefixed
                        // with "MW - "; a watch named "Nifty.txt" becomes "MW - Nifty".
                        searchMarketWatchToolWindow.Title = title = "MW - " + Path.GetFileNameWithoutExtension(lastFocusedMarketWatch);
                        searchMarketWatchToolWindow.TabText = title;
                    }
                    ModuleCommunicationHelper.ShowRenameWindow(this, lastFocusedMarketWatch, jk, RbnmnuitmMain);
                }
                else
                {
                    // With no name on the last-focused watch there is nothing to rename, so the
                    // watch window is shown or created instead.
                    bool showOrCreateMarketWatch = ModuleCommunicationHelper.ShowOrCreateWindow(this, Constants.LastFocusedMarketWatch, true);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Pastes through PasteScrips, while the paste menu item uses PasteScripList; both then
        /// refresh the menu state the same way.
        /// </summary>
        private void PasteCopiedScrips()
        {
            try
            {
                MarketWatchControl currentTabMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];

                currentTabMarketWatch.PasteScrips();

                if (currentTabMarketWatch.gridControl.VisibleRowCount == 0)
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, false);
                }
                else
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, true);
                }
                currentTabMarketWatch.UpdateMenuState(true);
            }
            catch (Exception ex)
            {
                _log.Error("MarketWatch Paste Exception - " + Convert.ToString(ex));
            }
        }
    }
}
