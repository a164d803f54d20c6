namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using ActiproSoftware.Windows.Themes;
    using DevExpress.Xpf.Core;
    using Microsoft.Win32;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using Pelralix.TradeTiger;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.ServiceModel.Channels;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media.Media3D;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using FeedStructures;
    using Order;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Login;

    /// <summary>
    /// Market watch openers of the main window: the
    /// start, the scrip list menus and the ribbon open their market watches through them.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Method to open MWB Window
        /// </summary>
        public void CreateBlankMarketWatchWindow()
        {
            try
            {
                // Uses the current index without incrementing it, so repeated calls give the same
                // caption.
                string caption = Constants.MarketWatch + "_" + MarketWatchIndex.ToString();
                MarketWatchControl newMW = CreateBlankMarketWatchWindow(caption, true, null, null, false, false, false, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to create bull bear marketwatch
        /// </summary>
        /// <param name="caption">MarketWatch Caption</param>
        public MarketWatchControl CreateBullBearMarketWatchWindow(string caption, string toolWndKey, bool isColumnVisibilitySet)
        {
            try
            {
                // The key is marked as last focused before the window is created or found, so
                // later selection lookups use it.
                Constants.LastFocusedMarketWatch = toolWndKey;
                // An existing window with this key is focused and returned instead of a duplicate
                // being created.
                if (!this.dockSiteMain.FloatingWindows.Contains(toolWndKey))
                { 
                    return CreateBlankMarketWatchWindow(toolWndKey, caption, isColumnVisibilitySet, false, null, null, false, false, false);
                }
                bool blnResult = GlobalMethods.ManageWindowState(this, toolWndKey, true);
                return TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[toolWndKey];
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Method to create blank marketwatch control
        /// </summary>
        public MarketWatchControl CreateBlankMarketWatchWindow(string caption, bool isColumnVisibilitySet, IEnumerable<MarketWatchItem> scripList = null, string layoutName = null, bool isViaShortCut = false, bool isPredefined = false, bool isImportScrip = false, bool iscloudMarketWatch=false)
        {
            try
            {
                string key = null;

                // Cloud and normal market watches have separate counters. The key is built before
                // the counter is incremented, so with index 3 the key ends in "_3" and the next
                // window gets "_4".
                if (iscloudMarketWatch)
                {
                    key = Constants.CustomMarketWatch + "_" + CMarketWatchIndex.ToString();
                    #region
                    Constants.LastFocusedMarketWatch = key;
                    #endregion
                    CMarketWatchIndex++;
                }
                else
                {
                    key = Constants.MarketWatch + "_" + MarketWatchIndex.ToString();
                    #region
                    Constants.LastFocusedMarketWatch = key;
                    #endregion
                    MarketWatchIndex++;
                }
                return CreateBlankMarketWatchWindow(key, caption, isColumnVisibilitySet, false, scripList, layoutName, isViaShortCut, isPredefined, isImportScrip);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }
    }
}
