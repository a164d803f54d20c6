/*
 * Builds and reuses the docked Relative Strength tool window for the main window and handles
 * sizing callbacks from the research call window. CreateRelativeStrengthToolWindow prepares the
 * client's shared Relative Strength control. It then either registers a new floating tool window
 * under the given key or rebinds the toolRsHistogram field to the existing one. After either path
 * it logs an open event carrying the layout name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TraderLibrary;
using Microsoft.Web.WebView2.Core;
using Application = System.Windows.Application;
using ProgressBar = System.Windows.Controls.ProgressBar;

using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Ticker;


#region AddingTabItmesToRibbonFromConstants
namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region CreateIgnitePerformanceWindow


        #endregion CreateIgnitePerformanceWindow

        #region CreateIgnitePerformanceChart

        #endregion CreateIgnitePerformanceChart

        #region CreateResearchStockIdeaToolWindow

        #endregion
        #region CreateCloseResCallToolWindow


        /// <summary>
        /// The width and height arguments are not read; the research call window instead sizes
        /// itself to its content whenever it floats.
        /// </summary>
        public void OnResearchWindowSize(int width, int height)
        {

            toolResearchCallCentral.FloatSizingBehavior = FloatSizingBehavior.ToContent;
        }

        public void OnResearchWindowCaption(string caption)
        {

        }

        #endregion CreateCloseResCallToolWindow

        #region CreateIgniteHitListWatchToolWindow

        #endregion CreateIgniteHitListWatchToolWindow




        #region CreateOptionChainWindow

        #endregion CreateOptionChainWindow


        #region CreateRelativeStrengthToolWindow
        /// <summary>
        /// toolWndKey is both the dock-site lookup key and the window's Key and Name, so calling
        /// again with the same key reuses one window instead of opening a second.
        /// </summary>
        public void CreateRelativeStrengthToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                // Receives the main window itself; the limit check runs before any control or
                // window is created.
                TradeTigerClient.Reference.GetMaxRelativeStrengthToolWindowLimit(this);
                TradeTigerClient.Reference.InitializeRelativeStrength();

                // The initializer runs a second time if the shared control is still null after the
                // first call.
                if (TradeTigerClient.Reference.UcRelativeStrength == null)
                    TradeTigerClient.Reference.InitializeRelativeStrength();

                // A new window is built only when no tool window is registered under this key.
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolRsHistogram = new ToolWindow();
                    toolRsHistogram.KeyUp += ToolWindow_KeyUp;
                    toolRsHistogram.Content = TradeTigerClient.Reference.UcRelativeStrength;
                    toolRsHistogram.CanClose = true;
                    toolRsHistogram.CanDockInDocumentHost = true;
                    toolRsHistogram.CanFloat = true;
                    toolRsHistogram.CanDrag = true;
                    toolRsHistogram.CanDockAsTabbedDocument = true;
                    // Tool hosts are excluded, so the window can float, auto-hide or sit in the
                    // document host as a tabbed document.
                    toolRsHistogram.CanDockInToolHosts = false;
                    toolRsHistogram.CanAutoHide = true;
                    toolRsHistogram.CanMove = true;
                    toolRsHistogram.Key = toolWndKey;
                    toolRsHistogram.Name = toolWndKey;
                    toolRsHistogram.AreTabsVisible = false;
                    toolRsHistogram.Title = Constants.APP_TOOLBTN_RELATIVESTRENGTH_TITLE;
                    dockSiteMain.ToolWindows.Add(toolRsHistogram);
                    // The window is added to the dock site before Float is called, then opens at
                    // point (200, 200) with a 1150 by 600 size.
                    toolRsHistogram.Float(new Point(200, 200), new System.Windows.Size(1150, 600d));

                }
                else
                {
                    // On reuse the shared control is refreshed first and then set again as the
                    // content of the existing window.
                    TradeTigerClient.Reference.UcRelativeStrength.Refresh();
                    // Rebinding the field means later code acts on the live registered window.
                    toolRsHistogram = dockSiteMain.ToolWindows[toolWndKey];
                    toolRsHistogram.Title = Constants.APP_TOOLBTN_RELATIVESTRENGTH_TITLE;
                    toolRsHistogram.Content = TradeTigerClient.Reference.UcRelativeStrength;
                }

                // The layout name defaults to an empty string when the window is not opened from a
                // layout.
                Pelralix.TradeTiger.Global.UAT.UATRSOpen uat = new Pelralix.TradeTiger.Global.UAT.UATRSOpen();
                uat.LayoutName = layoutName;
                Pelralix.TradeTiger.Global.UAT.UATLogger.Log(uat);
            }
            catch (Exception ex)
            {
                // Any failure is logged under the main window module and not rethrown, so the
                // caller carries on.
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
        #endregion CreateRelativeStrengthToolWindow

        #region CreateTradeCalculatorToolWindow
        #endregion CreateTradeCalculatorToolWindow
    }
}
#endregion
