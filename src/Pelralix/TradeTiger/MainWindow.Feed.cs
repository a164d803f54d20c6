using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Imaging;
using System.Collections.Concurrent;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Threading;
using System.Security.Cryptography;
using System.Net.WebSockets;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global.UAT;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
/// <summary>
/// Opens the price alert panel, or reuses the panel already registered under toolWndKey. The alert
/// view is created once and shared by every call.
/// </summary>
public void CreatePriceAlertToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false)
{
try
{
ToolWindow priceAlertToolWnd = null;
if (TradeTigerClient.Reference.PriceAlertWindow == null)
{
TradeTigerClient.Reference.InitPriceAlarm();
}

// A new panel floats centred on the primary screen at 680 x 250. On a 1920 x 1080 screen its
// corner is (960 - 300, 540 - 125) = (660, 415).
if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
{
priceAlertToolWnd = new ToolWindow();
priceAlertToolWnd.PreviewKeyDown += ToolWindow_KeyUp;
priceAlertToolWnd.Content = TradeTigerClient.Reference.PriceAlertWindow;
priceAlertToolWnd.CanRaft = false;
priceAlertToolWnd.Title = toolWndKey;
priceAlertToolWnd.Name = toolWndKey;
priceAlertToolWnd.TabIndex = 0;
priceAlertToolWnd.Tag = "PriceAlert";
dockSiteMain.ToolWindows.Add(priceAlertToolWnd);
priceAlertToolWnd.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 300, (SystemParameters.PrimaryScreenHeight / 2) - 125), new Size(680, 250));
}
else
{
priceAlertToolWnd = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);

// A reused panel gets a refresh first, so it does not show the alerts from when it was last open.
TradeTigerClient.Reference.PriceAlertWindow.RefreshView("Refresh", null);
priceAlertToolWnd.Content = TradeTigerClient.Reference.PriceAlertWindow;
}
System.Windows.Controls.Primitives.ButtonBase button = this.AddLearnIconInHeader(priceAlertToolWnd, "STT_Src_guide_02", "STT_Src_guide_title");
// A UAT record is logged on every call, whether the panel is new or reused.
// LayoutName may be null when no layout is given.
var uATPriceAlert = new Pelralix.TradeTiger.Global.UAT.UATPriceAlert();
uATPriceAlert.LayoutName = layoutName;
UATLogger.Log(uATPriceAlert);

}
catch (Exception ex)
{
TTLogger.Logger.Error("CreatePriceAlertToolWindow", ex);
}
}
    }
}
