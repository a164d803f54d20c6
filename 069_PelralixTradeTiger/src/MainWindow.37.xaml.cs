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
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
    }
}
