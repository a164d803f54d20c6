/*
 * Extends the main window class with a method that takes a tool window key, an optional layout
 * name and a shortcut flag, and with a handler that passes an order and its invocation value to
 * the shared client reference. The handler keeps no state of its own, so any effect comes from the
 * call it forwards to.
 */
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





/// <summary>
/// Callers can pass just the key, because layoutName defaults to null and isViaShortCut defaults to
/// false.
/// </summary>
public void CreateTickQueryToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false)
{
}

/// <summary>
/// Having no access modifier makes this handler private to the window. It passes the order object
/// and the invocation value through unchanged, so any change to the order comes from PopulateOrder.
/// </summary>
void OnPreOrderInvoke(Pelralix.TradeTiger.OrderServices.IOrder order, OrderInvoke orderInvoke)
{
// The second and fourth arguments are fixed at null and 0, so every call sends the same values in
// those places whatever order is passed.
TradeTigerClient.Reference.PopulateOrder(order, null, orderInvoke, 0);
}




}
}
