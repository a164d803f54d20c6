using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Themes;
using System.Net.Sockets;
using Pelralix.RawSocket;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System.Windows.Input;
using Microsoft.Web.WebView2;
using Microsoft.Web.WebView2.Core;
using System.Security.Cryptography;
using Microsoft.Win32;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.PriceAlert;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        public void CreateHeatMapToolWindow(string toolWndKey, string title, List<MarketWatchItem> mktItems, int gridlen, HeatMapTemplate ObjHM)
        {
            ToolWindow tlWindow = null;
            try
            {
                
                if (mktItems != null)
                    Logger.Logger.Instance.Debug(" HeatMapMktWatchItems:" + mktItems.Count);
                // A new heatmap control is built on every call. Its handlers are wired before it
                // is registered and loaded, so subscription requests raised during loading reach
                // the feed.
                hitMap = new NewHitMap(null, gridlen);
                hitMap.OnScripSubscription += fnSocketSubscriptionHM;
                hitMap.OnClick += hitMap_OnClick;
                hitMap.OnDoubleClick += hitMap_OnHMClick;
                // The same handler is attached to two events. It is the overload that takes an
                // order object, so both events open the normal order window.
                hitMap.OnBuySellClick += hitMap_OnClick;
                hitMap.MarketWatchHitMapHandler += fnHMSocketSubscrption;

                // The heatmap is registered in the feed under the tool window key, so the feed can
                // reach it by that key. Registering again under the same key replaces the earlier
                // heatmap.
                TradeTigerClient.Reference.FeedServerExchanges.HitMapCollection.AddOrUpdate(toolWndKey, hitMap);
                List<MarketWatchItem> hmItems = Global.Utility.GetDefaultScripList();

                // A gridlen of zero means the rows come from the watchlist items passed in. Any
                // other value leaves the rows unloaded here, and the grid length given to the
                // constructor decides the layout.
                if (gridlen == 0)
                {
                    hitMap.AddItemsInHitmap(mktItems);
                }
                if (mktItems != null)
                    Logger.Logger.Instance.Debug(" HeatMapMktWatchItems:" + mktItems.Count);
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    tlWindow = CreateWindowTool(dockSiteMain, toolWndKey, toolWndKey, null, hitMap);
                    tlWindow.KeyUp += ToolWindow_KeyUp;
                    // This centres a 1015 x 450 window on the primary screen, offset from the
                    // centre by 500 across and 200 down. For example, a 1920 x 1080 screen puts it
                    // at (460, 340).
                    tlWindow.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 500, (SystemParameters.PrimaryScreenHeight / 2) - 200), new Size(1015, 450));
                    tlWindow.TabText = toolWndKey;
                    tlWindow.Tag = toolWndKey;
                    tlWindow.TabIndex = 0;
                    // The watchlist caption goes into the title only when items were given.
                    // Otherwise the title is just "HEATMAP".
                    if (mktItems != null)
                        tlWindow.Title = "HEATMAP-" + title;
                    else
                        tlWindow.Title = "HEATMAP";
                }
                else
                {
                    // An existing window with this key is reused. It is made visible again and its
                    // content is swapped for the new heatmap, so the earlier heatmap control is no
                    // longer shown in it.
                    tlWindow = dockSiteMain.ToolWindows[toolWndKey];
                    tlWindow.Visibility = System.Windows.Visibility.Visible;
                    tlWindow.Content = hitMap;
                    // The title and template are applied only when a template is supplied.
                    // Otherwise the reused window keeps its earlier title.
                    if (ObjHM != null)
                    {
                        tlWindow.Title = title;
                        hitMap.AddItemsInHitmapForLayout(ObjHM);
                    }
                }

                ButtonBase lblIcon = AddLearnIconInHeader<ToolWindow>(tlWindow, AppConstants.LINK_HEATMAP_TTSTOCK, LearnResources.Learnheatmap);
                // Usage is logged only for the watchlist-driven heatmap (gridlen zero), and it
                // carries a copy of the item list.
                if (gridlen == 0)
                {
                    UATHeatMap obj = new UATHeatMap()
                    {
                        lstMKTItems = mktItems.ToList(),
                    };
                    UATLogger.Log(obj);
                }

            }
            catch (Exception ex)
            {

                Logger.Logger.Error("CreateHeatMapToolWindow", ex);
            }
        }
    }
}
