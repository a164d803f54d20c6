using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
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
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WebLinks = Pelralix.TradeTiger.Links.WebLinks;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Creates MarketDepth ToolWindow
        /// </summary>
        /// <param name="toolWndKey">The Toolwindow Key</param>
        /// <param name="exCode">The ExchangeCode</param>
        /// <param name="scripCode">The ScripCode</param>
        public MarketDepthControl CreateMarketDepthToolWindow(string toolWndKey, string excode, string scripCode, Constants.TTModules ttModule, string layoutName = null, bool isViaShortCut = false)
        {
            try
            {
                ToolWindow toolWndMarketDepth = null;
                MarketDepthControl marketDepthControl = null;
                marketDepthControl = new MarketDepthControl();
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    ////Create a new tool window configred to dock the tool window when it is opened.    
                    toolWndMarketDepth = new ToolWindow();
                    toolWndMarketDepth.Content = marketDepthControl;
                    toolWndMarketDepth.KeyUp += ToolWindow_KeyUp;
                    // The depth window does not take activation when shown, so focus stays in the
                    // window that opened it.
                    toolWndMarketDepth.AcceptsActivation = false;
                    toolWndMarketDepth.TabText = excode + scripCode;
                    toolWndMarketDepth.Title = excode + scripCode;
                    toolWndMarketDepth.Tag = excode + scripCode;
                    toolWndMarketDepth.Key = toolWndKey;
                    toolWndMarketDepth.Name = toolWndKey;

                    KeyboardNavigation.SetTabIndex(toolWndMarketDepth, 0);
                    marketDepthControl.Tag = toolWndMarketDepth;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(toolWndMarketDepth);

                }
                else
                {
                    toolWndMarketDepth = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    toolWndMarketDepth.Content = marketDepthControl;
                    // A reused window's tag also carries the key after a colon, unlike a new
                    // window whose tag is only exchange code plus scrip code.
                    toolWndMarketDepth.Tag = excode + scripCode + ":" + toolWndKey;
                    marketDepthControl.Tag = toolWndMarketDepth;
                }
                UATMarketDepth uatMarketDepth = new UATMarketDepth();
                uatMarketDepth.LayoutName = layoutName;
                UATLogger.Log(uatMarketDepth);
                return marketDepthControl;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter("CreateMarketDepthToolWindow in MainWindow Market Depth : ", ex);
            }
            return null;
        }

    }
}
