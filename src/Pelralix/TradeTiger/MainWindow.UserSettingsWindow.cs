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
public partial class MainWindow : Window
{
/// <summary>
/// The first call creates and initialises the settings view. Later calls refresh the existing one.
/// LoadSettings runs on both paths.
/// </summary>
public void CreateUserSettingsToolWindow(string toolWndKey)
{
try
{
ToolWindow userSettingsToolWnd = null;
if (TradeTigerClient.Reference.UserSettingsWindow == null)
{
TradeTigerClient.Reference.InitializeUserSettingsControl();
TradeTigerClient.Reference.InitUserSettingView();
}
else
{
TradeTigerClient.Reference.UserSettingsWindow.RefreshSettings();
}

TradeTigerClient.Reference.UserSettingsWindow.LoadSettings();
if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
{
userSettingsToolWnd = new ToolWindow();
userSettingsToolWnd.PreviewKeyDown += ToolWindow_KeyUp;
userSettingsToolWnd.CanClose = true;
userSettingsToolWnd.CanAutoHide = false;
userSettingsToolWnd.CanAttach = false;
userSettingsToolWnd.CanBecomeDocument = false;
userSettingsToolWnd.CanMaximize = false;
userSettingsToolWnd.CanRaft = false;
userSettingsToolWnd.CanDrag = false;
userSettingsToolWnd.CanClose = false;
userSettingsToolWnd.CanDockTop = false;
userSettingsToolWnd.CanDockLeft = true;
userSettingsToolWnd.Content = TradeTigerClient.Reference.UserSettingsWindow;
userSettingsToolWnd.Title = toolWndKey;
userSettingsToolWnd.Name = toolWndKey;
userSettingsToolWnd.TabIndex = 0;
userSettingsToolWnd.Tag = "Settings";
dockSiteMain.ToolWindows.Add(userSettingsToolWnd);
// The offsets are not half of 650 x 700. On 1920 x 1080 the corner is (699, 263).
userSettingsToolWnd.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 261, (SystemParameters.PrimaryScreenHeight / 2) - 277), new Size(650, 700));
// Runs on both the new and reused paths, after the view is set as content.
GUI.WindowSetting.CheckForToolwindowSetting(TradeTigerClient.Reference.UserSettingsWindow);
}
else
{
userSettingsToolWnd = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
userSettingsToolWnd.Content = TradeTigerClient.Reference.UserSettingsWindow;
GUI.WindowSetting.CheckForToolwindowSetting(TradeTigerClient.Reference.UserSettingsWindow);
}
}
catch (Exception ex)
{
TTLogger.Logger.Error("CreateUserSettingsToolWindow", ex);
}
}

/// <summary>
/// Opens the span calculator panel or reuses the one under toolWndKey. The view is created only on
/// first use.
/// </summary>
public void CreateSpanCalculatorToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false)
{
try
{
ToolWindow spanCalcToolWnd = null;

if (TradeTigerClient.Reference.SpanCalculatorWindow == null)
{
TradeTigerClient.Reference.InitSpanCalculator();
}

if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
{
spanCalcToolWnd = new ToolWindow();
spanCalcToolWnd.PreviewKeyDown += ToolWindow_KeyUp;
spanCalcToolWnd.CanClose = true;
spanCalcToolWnd.Content = TradeTigerClient.Reference.SpanCalculatorWindow;
spanCalcToolWnd.CanRaft = true;
spanCalcToolWnd.Title = toolWndKey;
spanCalcToolWnd.Name = toolWndKey;
spanCalcToolWnd.TabIndex = 0;
spanCalcToolWnd.Tag = "SpanCal";
dockSiteMain.ToolWindows.Add(spanCalcToolWnd);
// The offsets are half of 585 x 430, so the panel is centred. On 1920 x 1080 its corner is (668,
// 325).
spanCalcToolWnd.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 292, (SystemParameters.PrimaryScreenHeight / 2) - 215), new Size(585, 430));
spanCalcToolWnd.Activate();
}
else
{
spanCalcToolWnd = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
spanCalcToolWnd.Content = TradeTigerClient.Reference.SpanCalculatorWindow;
}
System.Windows.Controls.Primitives.ButtonBase bb = this.AddLearnIconInHeader(spanCalcToolWnd, "STT_Src_guide_02", "STT_Src_guide_title");
var uATSpanCalc = new Pelralix.TradeTiger.Global.UAT.UATSpanCalc();
uATSpanCalc.LayoutName = layoutName;
UATLogger.Log(uATSpanCalc);

}
catch (Exception ex)
{
TTLogger.Logger.Error("CreateSettingsToolWindow", ex);
}
}
}
}
