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
/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
public void AddSettingButtonOld(ToolWindowContainer toolWnd1)
{
try
{
if (toolWnd1 == null)
{
TTLogger.Logger.LogFatal("NULL Found");
return;
}
// FindName returns null when the template has no panel of that name or of another type; the next
// line then throws and the catch below only logs it.
DockPanel titleBarPanel = toolWnd1.Template.FindName("PART_TabPanelGrid", toolWnd1) as DockPanel;
UIElementCollection childrens = titleBarPanel.Children;

// Buttons are keyed by Name. Two title-bar buttons with the same name make Add throw, and the
// method stops before any button is added.
Dictionary<string, UIElement> titleButtonDicti = new Dictionary<string, UIElement>();
foreach (var child in childrens)
{
if (child is TitleBarButton)
{
FrameworkElement fe = child as FrameworkElement;
if (fe != null)
{
titleButtonDicti.Add(fe.Name, child as UIElement);
}
}
}

// The alert button is taken out of this title bar, so this panel shows the orders button in its
// place.
if (titleButtonDicti.ContainsKey("AlertTitleButton"))
{
titleBarPanel.Children.Remove(titleButtonDicti["AlertTitleButton"]);
}

// The check makes repeat calls on the same container add the orders button only once.
if (!titleButtonDicti.ContainsKey("OrderTitleButton"))
{
Image image = new Image();
image.Width = image.Height = 14;

BitmapImage bitmap = new BitmapImage();
bitmap.BeginInit();
bitmap.UriSource = new Uri("images/visible_eye.ico", UriKind.Relative);
bitmap.EndInit();
image.Stretch = Stretch.Fill;
image.Source = bitmap;
TitleBarButton titleBarButton = new TitleBarButton();
titleBarButton.Content = image;
titleBarButton.VerticalAlignment = VerticalAlignment.Center;
titleBarButton.HorizontalAlignment = HorizontalAlignment.Center;
titleBarButton.Name = "OrderTitleButton";
titleBarButton.ToolTip = "Orders";
titleBarButton.Uid = "OrderTitleButton";
titleBarButton.Click += OrderTitleIcon_Click;
// Inserting at Count - 1 keeps the panel's last child at the end and puts the new button just
// before it.
titleBarPanel.Children.Insert(titleBarPanel.Children.Count - 1, titleBarButton);
DockPanel.SetDock(titleBarButton, Dock.Right);
}

// The width is set only when the template holds a TextBlock of this name; otherwise nothing
// changes.
TextBlock textBlock = toolWnd1.Template.FindName("PART_SelfHidingTabsGrid", toolWnd1) as TextBlock;
if (textBlock != null)
textBlock.Width = 150;
}
catch (Exception ex)
{
TTLogger.Logger.Error("AddSettingButton", ex);
}
}
/// <summary>
/// Rebuilds the pre-orders view for the current trade window. Returns false when there is no
/// current window (after showing an alert) or when loading throws.
/// </summary>
private bool LoadPreOrdersView()
{
try
{
if (TradeTigerClient.Reference.MainTradeWindow.CurrentWindow != null)
{
jo = new PreOrders(Window.GetWindow(TradeTigerClient.Reference.MainTradeWindow.CurrentWindow));
jo.PreWindowLoadNew += new PreOrders.PreWindowLoadNewHandler(OnPreOrderInvoke);
// Clearing before re-adding every ManualSO order stops entries from a previous load from showing
// twice.
jo.ClearOrders();
foreach (Pelralix.TradeTiger.OrderServices.IOrder order in staticorder.ManualSO)
{
jo.SaveChanges(order);
}
return true;
}
else
{
CustomMessageBox.CustomMessageBox.MessageBoxResult re = CustomMessageBox.CustomMessageBox.Show("Error ! Can not Load Orders.", "Alert", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
return false;
}
}
catch (Exception ex)
{
TTLogger.Logger.LogFatal(ex.ToString());
}
return false;
}
/// <summary>
/// CanClose and Tag are each set twice below. The later value wins, so the panel ends up not
/// closable and tagged "PreOrders".
/// </summary>
public void CreatePreOrdersToolWindow(string toolWndKey)
{
try
{
ToolWindow preorderToolWnd = null;
TradeTigerClient.Reference.PelraLixTradeWindow.PreOrdersViewLoad();
if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
{
preorderToolWnd = new ToolWindow();
preorderToolWnd.CanClose = true;
preorderToolWnd.CanAutoHide = false;
preorderToolWnd.CanAttach = true;
preorderToolWnd.CanBecomeDocument = true;
preorderToolWnd.CanMaximize = true;
preorderToolWnd.CanRaft = true;
preorderToolWnd.CanDrag = false;
preorderToolWnd.CanClose = false;
preorderToolWnd.CanDockTop = false;
preorderToolWnd.CanDockLeft = true;
preorderToolWnd.Content = TradeTigerClient.Reference.PelraLixTradeWindow.PreOrders;
preorderToolWnd.Tag = toolWndKey;
preorderToolWnd.Title = toolWndKey;
preorderToolWnd.Name = toolWndKey;
preorderToolWnd.TabIndex = 0;
preorderToolWnd.Tag = "PreOrders";
dockSiteMain.ToolWindows.Add(preorderToolWnd);
// The corner sits 10 px left of screen centre, so the 480 x 200 panel lies mostly to the right of
// and below the centre.
preorderToolWnd.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 10, (SystemParameters.PrimaryScreenHeight / 2) - 0), new Size(480, 200));
}
else
{
preorderToolWnd = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
preorderToolWnd.Content = TradeTigerClient.Reference.PelraLixTradeWindow.PreOrders;
}
}
catch (Exception ex)
{
TTLogger.Logger.Error("CreatePreOrdersToolWindow", ex);
}
}
/// <summary>
/// Same as CreatePreOrdersToolWindow, but it shows the view built by LoadPreOrdersView.
/// </summary>
public void CreatePreOrdersToolWindowNew(string toolWndKey)
{
try
{
ToolWindow preorderToolWnd = null;
// When loading fails, no panel is created or updated, so an empty view is never shown.
if (LoadPreOrdersView() == false)
{
return;
}
if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
{
preorderToolWnd = new ToolWindow();
preorderToolWnd.CanClose = true;
preorderToolWnd.CanAutoHide = false;
preorderToolWnd.CanAttach = true;
preorderToolWnd.CanBecomeDocument = true;
preorderToolWnd.CanMaximize = true;
preorderToolWnd.CanRaft = true;
preorderToolWnd.CanDrag = false;
preorderToolWnd.CanClose = false;
preorderToolWnd.CanDockTop = false;
preorderToolWnd.CanDockLeft = true;
preorderToolWnd.Content = jo;
preorderToolWnd.Tag = toolWndKey;
preorderToolWnd.Title = toolWndKey;
preorderToolWnd.Name = toolWndKey;
preorderToolWnd.TabIndex = 0;
preorderToolWnd.Tag = "PreOrders";
dockSiteMain.ToolWindows.Add(preorderToolWnd);
preorderToolWnd.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 10, (SystemParameters.PrimaryScreenHeight / 2) - 0), new Size(480, 200));
}
else
{
preorderToolWnd = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
preorderToolWnd.Content = jo;
}
}
catch (Exception ex)
{
TTLogger.Logger.Error("CreatePreOrdersToolWindow", ex);
}
}
/// <summary>
/// Sets the global selected object type and the dialog title for the tool. On first use it builds
/// the settings dialog and shows it modally; later calls only retarget it.
/// </summary>
public void CreateGraphSettingsWindow(Pelralix.TradeTiger.Global.Constants.ToolType tt, string toolWndKey, object sender, string key, string selectedSettting = null, GraphContainer gc = null)
{
try
{
string orderTypeText = string.Empty;
string planeTypeToolTip = TTResources.IndicatorMenuItemToolTip;
switch (tt)
{
case Pelralix.TradeTiger.Global.Constants.ToolType.RSI:
GlobalChartSettings.selectedObjectType = TTResources.RsiSettExview;
planeTypeToolTip = TTResources.RsiToolTip;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.BollingerBands:
GlobalChartSettings.selectedObjectType = TTResources.BBSettExview;
planeTypeToolTip = TTResources.BollingerBandsToolTip;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.CentralPivotRange:
GlobalChartSettings.selectedObjectType = TTResources.SettingCentralPivotRangeObject;
planeTypeToolTip = TTResources.SettingCentralPivotRange;
string bitamsec = TTResources.Text;
// sender must be a HorizontalLineNew here. Any other sender makes this throw, and the catch only
// logs it. decimal.Round with two places uses banker's rounding, so 101.125 becomes 101.12.
var price = decimal.Round(GlobalDataManager.GetLTPrice((sender as HorizontalLineNew).instrumentIdentifier), 2);
string lastPrice = price.ToString();
string scripName = (sender as HorizontalLineNew).scriptName;
// The text reads "<tool number>-<scrip>-<Text resource>-<price>", for example "N-NIFTY-x-101.12".
orderTypeText = ((int)Pelralix.TradeTiger.Global.Constants.ToolType.CentralPivotRange).ToString() + "-" + scripName + "-" + bitamsec + "-" + lastPrice;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.Marker:
GlobalChartSettings.selectedObjectType = TTResources.MarkerObject;
planeTypeToolTip = TTResources.MarkerToolTip;

break;
case Pelralix.TradeTiger.Global.Constants.ToolType.FixedRangeVolume:
GlobalChartSettings.selectedObjectType = TTResources.FixedRangeVolumeObject;
planeTypeToolTip = TTResources.FixeRangeVolumeToolTip;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.SimpleChannel:
GlobalChartSettings.selectedObjectType = TTResources.SettingSimpleChannelObject;
planeTypeToolTip = TTResources.SettingSimpleChannel;
break;

case Pelralix.TradeTiger.Global.Constants.ToolType.Cycle:
GlobalChartSettings.selectedObjectType = TTResources.SettingCycleObject;
planeTypeToolTip = TTResources.SettingCycle;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.TimeCycle:
GlobalChartSettings.selectedObjectType = TTResources.Settingtimecycle;
planeTypeToolTip = TTResources.SettingTimeCycleToolTip;
break;
// Both tool types cast sender to TTTrendLineNew. For a non-arc line the object type set above is
// replaced.
case Pelralix.TradeTiger.Global.Constants.ToolType.RetraceMentTrendLine:
case Pelralix.TradeTiger.Global.Constants.ToolType.OutSideFibonanchiTime:
GlobalChartSettings.selectedObjectType = TTResources.SettingRetrace;
if ((sender as TTTrendLineNew).isArc == true)
{
planeTypeToolTip = TTResources.ArcToolTip;
}
else
{
planeTypeToolTip = TTResources.RetraceMentTrendLineToolTip;
GlobalChartSettings.selectedObjectType = TTResources.Retraceeeee;
}
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.TrendLine:
GlobalChartSettings.selectedObjectType =TTResources.SettingTrendLine;
planeTypeToolTip = TTResources.IndicatorMenuItemToolTip;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.EquallySpacedPriceChannel:
GlobalChartSettings.selectedObjectType = TTResources.EquallySpacedPriceChannelSett;
planeTypeToolTip = TTResources.EquallySpacedPriceChannel;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.RegressionChannel:
GlobalChartSettings.selectedObjectType = TTResources.RegressionChannelSett;
planeTypeToolTip = TTResources.RegressioChannelLine;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.LinearRegressionChannel:
GlobalChartSettings.selectedObjectType = TTResources.SettinglinearRegression;
planeTypeToolTip = TTResources.LinearRegression;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.LinearRegressionCurve:
GlobalChartSettings.selectedObjectType = TTResources.SettinglinearRegressionCurveObject;
planeTypeToolTip = TTResources.SettingLinearRegressionCurve;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.StdDevChannel:
GlobalChartSettings.selectedObjectType = TTResources.StdDevChannelObject;
planeTypeToolTip = TTResources.StdDevChannelToolTip;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.FibonacciFan:
GlobalChartSettings.selectedObjectType = TTResources.SettingFibonacciFanObject;
planeTypeToolTip = TTResources.SettingFibonacciFan;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.Arc:
GlobalChartSettings.selectedObjectType = TTResources.SettingArcObject;
planeTypeToolTip = TTResources.SettingArc;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.FibonacciChannelLine:
GlobalChartSettings.selectedObjectType = TTResources.SettingFibonanchiChanelObject;
planeTypeToolTip = TTResources.SettingFibonanchiChanel;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.FibunicciCircle:
GlobalChartSettings.selectedObjectType = TTResources.SettingFibonanchiCircleObject;
planeTypeToolTip = TTResources.SettingFibonanchiCircle;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.FibunicciWedge:
GlobalChartSettings.selectedObjectType = TTResources.SettingFibonanchiWedgeObject;
planeTypeToolTip = TTResources.SettingFibonanchiWedge;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.FibunicciSpeedFans:
GlobalChartSettings.selectedObjectType = TTResources.SettingFibonanchSpeedFanObject;
planeTypeToolTip = TTResources.SettingFibonanchSpeedFan;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.FibunicciProjection:
GlobalChartSettings.selectedObjectType = TTResources.SettingFibonanchProjectionObject;
planeTypeToolTip = TTResources.SettingFibonanchProjection;
break;
case Pelralix.TradeTiger.Global.Constants.ToolType.ArrowUp:
GlobalChartSettings.selectedObjectType = TTResources.ArrowUpObject;
planeTypeToolTip = TTResources.ArrowUp;
// A tool type with no case keeps the indicator tooltip and the earlier selectedObjectType.
break;
}

if (TradeTigerClient.Reference.SettingsWindow == null)
{
if (sender != null)
{
// For a Marker, sender is also cast to ReTracementLineNew to pass its line prices. Any other
// marker type throws and the error is logged.
if (((Pelralix.TradeTiger.Chart.Indicator)sender).toolType == Pelralix.TradeTiger.Global.Constants.ToolType.Marker)
{
TradeTigerClient.Reference.CreateGraphSetttingView(sender, key, orderTypeText, ((Pelralix.TradeTiger.Chart.ReTracementLineNew)sender).hRTLinePrices, gc);
}
else
{
TradeTigerClient.Reference.CreateGraphSetttingView(sender, key, orderTypeText, null, gc);
}
}
else
{
TradeTigerClient.Reference.CreateGraphSetttingView(sender, key, orderTypeText, null, gc);
}
// These run after the dialog is built and before ShowDialog, so the dialog opens with them set.
TradeTigerClient.Reference.SettingsWindow.Setting = sender;
TradeTigerClient.Reference.SettingsWindow.GraphKeys = key;
TradeTigerClient.Reference.SettingsWindow.Title = planeTypeToolTip;
TradeTigerClient.Reference.SettingsWindow.Owner = this;
if (gc != null)
{
TradeTigerClient.Reference.SettingsWindow.graphcontainer = gc;
}
else
{
// The fallback takes the first graph whose panel equals key. The result is null when there is no
// match.
TradeTigerClient.Reference.SettingsWindow.graphcontainer = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values.FirstOrDefault(g => g.graphPanel == key);
}
if (!string.IsNullOrEmpty(selectedSettting))
{
TradeTigerClient.Reference.SettingsWindow.selectedSetting = selectedSettting;
}
// ShowDialog blocks this method until the dialog closes.
TradeTigerClient.Reference.SettingsWindow.ShowDialog();
}
else
{
// When the dialog already exists, only Setting and the graph container change. The title, keys and
// selectedSettting stay as they were, and no dialog is shown.
TradeTigerClient.Reference.SettingsWindow.Setting = sender;
if (gc != null)
{
TradeTigerClient.Reference.SettingsWindow.graphcontainer = gc;
}
else
{
TradeTigerClient.Reference.SettingsWindow.graphcontainer = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values.FirstOrDefault(g => g.graphPanel == key);
}
}
}
catch (Exception ex)
{
TTLogger.Logger.Error("CreateSettingsToolWindow", ex);
}
}
}
}
