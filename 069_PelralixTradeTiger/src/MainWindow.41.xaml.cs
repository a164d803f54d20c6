using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Order;
using System.Windows.Threading;
using System.IO;
using System.Threading;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Chart;
using Microsoft.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Indices;
using System.Speech.Synthesis;
using Microsoft.Web.WebView2.Wpf;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.Research;

using System.Windows.Forms;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Ticker;
using System.Security.Cryptography.X509Certificates;
using Pelralix.TradeTiger.MFAddScrip;
using System.Management;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Global.DFT;
using System.ServiceModel;
using Pelralix.TradeTiger.OrderServices;
using Microsoft.Web.WebView2.Core;
using static System.Net.Mime.MediaTypeNames;
using Clipboard = System.Windows.Clipboard;
using Rectangle = System.Windows.Shapes.Rectangle;
using Color = System.Windows.Media.Color;
using MenuItem = System.Windows.Controls.MenuItem;
using Password = System.Windows.Controls.PasswordBox;
using System.ServiceModel.Channels;
using CustomMessageBoxWin = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketDepth;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {



    }

}
