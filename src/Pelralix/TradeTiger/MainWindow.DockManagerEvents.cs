using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Linq;

using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Threading;
using System.Net;
using Microsoft.Win32;
using System.Data.SqlClient;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using ActiproSoftware.Windows.Controls.Docking;
using System.Web;
using Pelralix.TradeTiger.Global;
using System.ServiceModel;
using System.Net.NetworkInformation;
using System.Web.UI;
using System.Diagnostics.Eventing.Reader;

using Pelralix.TradeTiger.Global.DFT;

using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        public void CreateDockManagerEvents()
        {
            this.dockSiteMain.DockingWindowClosed += new EventHandler<DockingWindowEventArgs>(dockManager_WindowClosed);
            this.dockSiteMain.DockingWindowActivated += new EventHandler<DockingWindowEventArgs>(dockManager_WindowActivated);
            this.dockSiteMain.GotFocus += new RoutedEventHandler(dockManager_GotFocus);
        }
    }
}
